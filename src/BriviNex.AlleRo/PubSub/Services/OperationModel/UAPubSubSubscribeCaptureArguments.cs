using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;
using BriviNex.BaseLib.Testing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Services.OperationModel
{
    /// <summary>
    /// Provides arguments for subscribing to captures.
    /// </summary>
    [Serializable]
    [DisplayName("OPC-UA PubSub Subscribe Capture Arguments")]
    [ComVisible(false)]
    public partial class UAPubSubSubscribeCaptureArguments : UASubscribeDataSetArguments
    {
        /// <summary>
        /// A default value for the <see cref="CaptureTypes"/> property.
        /// </summary>
        public const UAPubSubCaptureTypes DefaultCaptureTypes = UAPubSubCaptureTypes.All;

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public UAPubSubSubscribeCaptureArguments()
        {
            // This is the same value as DefaultCaptureTypes, on which the DefaultValue attribute
            // of CaptureTypes relies.
            CaptureTypes = UAPubSubCaptureTypes.All;
        }

        /// <summary>
        /// A copy constructor.
        /// </summary>
        /// <param name="subscribeCaptureArguments">Source object to copy the values from.</param>
        /// <exception cref="ArgumentNullException"><paramref name="subscribeCaptureArguments"/> is <b>null</b>.</exception>
        public UAPubSubSubscribeCaptureArguments([NotNull] UAPubSubSubscribeCaptureArguments subscribeCaptureArguments) :
            base(Always.PassThroughNonNull(subscribeCaptureArguments, nameof(subscribeCaptureArguments)))
        {
            // The callback delegate is shared with the source rather than copied, so both
            // instances invoke the same handler.
            Callback = subscribeCaptureArguments.Callback;
            CaptureTypes = subscribeCaptureArguments.CaptureTypes;
        }


        /// <summary>
        /// A constructor initializing the properties only those usually used.
        /// </summary>
        /// <param name="callback">A callback method to be invoked for each capture received.</param>
        /// <param name="subscribeDataSetArguments">Arguments that control publishing of a data set.</param>
        /// <exception cref="ArgumentNullException"><paramref name="subscribeDataSetArguments"/> is <b>null</b>.</exception>
        public UAPubSubSubscribeCaptureArguments(UAPubSubCaptureEventHandler? callback, [NotNull] UASubscribeDataSetArguments subscribeDataSetArguments)
            : this(callback, Always.PassThroughNonNull(subscribeDataSetArguments, nameof(subscribeDataSetArguments)),
                DefaultCaptureTypes)
        {
        }

        /// <summary>
        /// A constructor initializing the properties only those usually used.
        /// </summary>
        /// <param name="callback">A callback method to be invoked for each capture received.</param>
        /// <param name="subscribeDataSetArguments">Arguments that control publishing of a data set.</param>
        /// <param name="captureTypes">The types of captures (or their groupings) to subscribe to.</param>
        /// <exception cref="ArgumentNullException"><paramref name="subscribeDataSetArguments"/> is <b>null</b>.</exception>
        public UAPubSubSubscribeCaptureArguments(
            UAPubSubCaptureEventHandler? callback, [NotNull] UASubscribeDataSetArguments subscribeDataSetArguments,
            UAPubSubCaptureTypes captureTypes) :
            base(Always.PassThroughNonNull(subscribeDataSetArguments, nameof(subscribeDataSetArguments)))
        {
            // The callback may be null; the subscription is then seen only through the sniffer's
            // Capture event.
            Callback = callback;
            CaptureTypes = captureTypes;
        }

        #endregion

        #region Static Properties

        /// <summary>
        /// Gets a default instance of the structure.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAPubSubSubscribeCaptureArguments Default => new UAPubSubSubscribeCaptureArguments();
        #endregion

        /// <summary>
        /// Determines whether the specified object instances are considered equal.
        /// </summary>
        /// <param name="left">The left-hand-side operand.</param>
        /// <param name="right">The right-hand-side operand.</param>
        /// <returns>
        /// <b>true</b> if &lt;see cref="Object.ReferenceEquals"&gt;reference-equal&lt;/see&gt; or equivalent; otherwise, <b>false</b>.
        /// </returns>
        public static bool operator ==([CanBeNull] UAPubSubSubscribeCaptureArguments left, [CanBeNull] UAPubSubSubscribeCaptureArguments right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified object instances are considered not equal.
        /// </summary>
        /// <param name="left">The left-hand-side operand.</param>
        /// <param name="right">The right-hand-side operand.</param>
        /// <returns>
        /// <b>true</b> if &lt;see cref="Object.ReferenceEquals"&gt;reference-distinct&lt;/see&gt; or not equivalent; otherwise, <b>false</b>.
        /// </returns>
        public static bool operator !=([CanBeNull] UAPubSubSubscribeCaptureArguments left, [CanBeNull] UAPubSubSubscribeCaptureArguments right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// A callback method to be invoked for each capture received.
        /// </summary>
        /// <remarks>
        /// <para>Signature of the callback method must match the <see cref="UAPubSubCaptureEventHandler"/>.</para>
        /// <para>The callback is executed only if the capture conforms to the combined treatment of subscription arguments and
        /// settings configured using all of &quot;Reader...&quot; parameters.</para>
        /// </remarks>
        /// <seealso cref="UAPubSubCaptureEventHandler"/>
        /// <seealso cref="CaptureTypes"/>
        [DefaultValue(null)]
        [Description("A callback method to be invoked for each capture received.")]
        [DisplayName("Callback")]
        [PropertyBehavior(true)]
        [XmlIgnore]
        [ValidValue(null)]
        [CanBeNull]
        public UAPubSubCaptureEventHandler? Callback { get; set; }

        /// <summary>
        /// The types of captures (or their groupings) to subscribe to.
        /// </summary>
        /// <remarks>
        /// <para>The general significance of <see cref="UAPubSubCaptureTypes.Groups"/> flags (the values in the second column of the table)
        /// is that either all flags in the group must be set, or none within the group.
        /// </para>
        /// </remarks>
        /// <seealso cref="DefaultCaptureTypes"/>
        [DefaultValue(DefaultCaptureTypes)]
        [Description("The types of captures (or their groupings) to subscribe to.")]
        [DisplayName("Capture Types")]
        [PropertyBehavior(true)]
        public UAPubSubCaptureTypes CaptureTypes { get; set; }

        /// <summary>
        /// Determines whether the specified <c>Object</c> is equal to the current <c>Object</c>.
        /// </summary>
        /// <param name="obj">The <c>Object</c> to compare with the current <c>Object</c>.</param>
        /// <returns>
        /// <b>true</b> if the specified <c>Object</c> is equal to the current <c>Object,</c> otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The exact runtime type has to match, so a UAPubSubSubscribeCaptureArguments never
            // equals a plain UASubscribeDataSetArguments with the same settings.
            return obj.GetType() == GetType() && Equals((UAPubSubSubscribeCaptureArguments)obj);
        }

        /// <summary>
        /// Serves as a hash function for this type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <c>Object</c>.
        /// </returns>
        public override int GetHashCode() => base.GetHashCode() * 397 ^ (int)CaptureTypes;

        /// <summary>
        /// Generates a shallow copy of the instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone() => DeepClone();

        #region GetObjectData

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
        [Throws(typeof(ArgumentNullException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            // The delegate itself is not serialized; only an empty placeholder is written for it.
            info.AddValue("Callback", null, typeof(UAPubSubCaptureEventHandler));
            info.AddValue("CaptureTypes", CaptureTypes);
        }

        #endregion

        /// <summary>
        /// Determines whether the specified <see cref="UAPubSubSubscribeCaptureArguments"/> instance is considered equal to another instance.
        /// </summary>
        /// <param name="other">The instance to compare to this instance.</param>
        /// <returns>
        /// <b>true</b> if both instances are considered equal; otherwise, <b>false</b>.
        /// </returns>
        protected bool Equals([NotNull] UAPubSubSubscribeCaptureArguments other)
        {
            Always.RequiresNotNull(other, nameof(other));
            // The delegates are compared by value, so two delegates for the same method on the
            // same target count as equal.
            return base.Equals(other) && Equals(Callback, other.Callback) && CaptureTypes == other.CaptureTypes;
        }

        /// <summary>
        /// Generates a shallow copy of the instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        [NotNull]
        [ThrowsNothing]
        private UAPubSubSubscribeCaptureArguments DeepClone() => new UAPubSubSubscribeCaptureArguments(this);
    }
}
