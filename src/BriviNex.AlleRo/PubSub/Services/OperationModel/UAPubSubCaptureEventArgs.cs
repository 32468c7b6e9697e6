using System.Diagnostics;
using System.Text;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Text.Extensions;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.Implementation.NetSdk.PubSub;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;
using BriviNex.BaseLib.Testing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.Services.OperationModel
{
    /// <summary>
    /// Provides information about a capture that has been received.
    /// </summary>
    [Serializable]
    [DisplayName("OPC-UA PubSub Capture Event Arguments")]
    [ComVisible(false)]
    public partial class UAPubSubCaptureEventArgs : EasyUAPubSubMessageEventArgs
    {
        /// <summary>
        /// Backing field for the <see cref="Arguments"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
#pragma warning disable CA2235 // Mark all non-serializable fields as serializable.
        [NotNull]
        private UAPubSubSubscribeCaptureArguments _arguments;
#pragma warning restore CA2235 // Mark all non-serializable fields as serializable.

        /// <summary>
        /// Backing field for the <see cref="DateTime"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _dateTime;

        /// <summary>
        /// Backing field for the <see cref="Tick"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _tick;

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="tick">The <see cref="Tick"/> property value.</param>
        /// <param name="dateTime">The <see cref="DateTime"/> property value.</param>
        /// <param name="operationResult">The operation result property value.</param>
        /// <param name="subscribeCaptureArguments">The received capture data.</param>
        /// <param name="resolvedDataSetSubscriptionDescriptor">Fully resolved information about the capture source.</param>
        /// <param name="captureHeader">Contains header information of the received PubSub capture.</param>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="tick"/> is invalid.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="dateTime"/> is invalid.</exception>
        /// <exception cref="ArgumentNullException">One of the arguments is <b>null</b>.</exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ArgumentNullException))]
        public UAPubSubCaptureEventArgs(long tick, DateTime dateTime, [NotNull] OperationResult operationResult,
            [NotNull] UAPubSubSubscribeCaptureArguments subscribeCaptureArguments,
            [CanBeNull] UADataSetSubscriptionDescriptor resolvedDataSetSubscriptionDescriptor,
            [NotNull] UACaptureHeader captureHeader
        ) :
            base(Always.PassThroughNonNull(operationResult, nameof(operationResult)), resolvedDataSetSubscriptionDescriptor, Always.PassThroughNonNull(captureHeader, nameof(captureHeader)))
        {
            // Tick is a system tick count, so a negative value is rejected here and by the Tick
            // setter, matching the ValueLimits of 0 to long.MaxValue.
            Always.Requires(tick >= 0, nameof(tick));
            UAUtilities.ValidateTime(dateTime, nameof(dateTime));
            // The captured arguments are not copied here, so the event shares the instance
            // supplied by the caller; the copy constructor below does copy them.
            Always.RequiresNotNull(subscribeCaptureArguments, nameof(subscribeCaptureArguments));

            _arguments = subscribeCaptureArguments;
            _dateTime = dateTime;
            _tick = tick;
        }

        /// <summary>
        /// A copy constructor.
        /// </summary>
        /// <param name="pubSubCaptureEventArgs">Source object to copy the values from.</param>
        /// <exception cref="ArgumentNullException"><paramref name="pubSubCaptureEventArgs"/> is <b>null</b>.</exception>
        public UAPubSubCaptureEventArgs([NotNull] UAPubSubCaptureEventArgs pubSubCaptureEventArgs)
            : base(Always.PassThroughNonNull(pubSubCaptureEventArgs, nameof(pubSubCaptureEventArgs)))
        {
            // The arguments and the raw capture data are copied so the clone does not share them
            // with the source.
            _arguments = new UAPubSubSubscribeCaptureArguments(pubSubCaptureEventArgs.Arguments);
            _dateTime = pubSubCaptureEventArgs.DateTime;
            _tick = pubSubCaptureEventArgs.Tick;
            RawCaptureData = (byte[]?)pubSubCaptureEventArgs.RawCaptureData?.Clone();
        }

        /// <summary>
        /// This internal constructor reads the arguments and the resolved descriptor from the
        /// subscription entry; the descriptor may be null and is handed on as such.
        /// </summary>
        internal UAPubSubCaptureEventArgs(long tick, DateTime dateTime, [NotNull] OperationResult operationResult,
            [NotNull] UACaptureSubscriptionEntry captureSubscriptionEntry, [NotNull] UACaptureHeader captureHeader
        ) : this(tick, dateTime, Check.PassThroughNonNull(operationResult, nameof(operationResult)),
            Check.PassThroughNonNull(captureSubscriptionEntry, nameof(captureSubscriptionEntry)).SubscribeCaptureArguments,
            Check.PassThroughNonNull(captureSubscriptionEntry, nameof(captureSubscriptionEntry)).ResolvedDataSetSubscriptionDescriptor,
            Check.PassThroughNonNull(captureHeader, nameof(captureHeader)))
        {
        }

        /// <summary>
        /// Determines whether the specified object instances are considered equal.
        /// </summary>
        /// <param name="left">The left-hand-side operand.</param>
        /// <param name="right">The right-hand-side operand.</param>
        /// <returns>
        /// <b>true</b> if &lt;see cref="Object.ReferenceEquals"&gt;reference-equal&lt;/see&gt; or equivalent; otherwise, <b>false</b>.
        /// </returns>
        public static bool operator ==([CanBeNull] UAPubSubCaptureEventArgs left, [CanBeNull] UAPubSubCaptureEventArgs right)
        {
            // Static Object.Equals handles null on either side and then calls the virtual Equals,
            // so the comparison follows the exact-type rule below.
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
        public static bool operator !=([CanBeNull] UAPubSubCaptureEventArgs left, [CanBeNull] UAPubSubCaptureEventArgs right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Contains the data received.
        /// </summary>
        [Description("Holds arguments that were used to subscribe to the capture.")]
        [DisplayName("Arguments")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1721:Property names should not match get methods")]
        [PropertyBehavior(true)]
        [NotNull]
        public UAPubSubSubscribeCaptureArguments Arguments
        {
            [Pure]
            get => _arguments;
            // Null is rejected so that Equals and GetHashCode can use _arguments without a null
            // check.
            set => _arguments = Always.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>
        /// The capture data, converted to the form appropriate for the message mapping used.
        /// </summary>
        /// <remarks>
        /// <para>If the MessageMapping used to receive the capture is the JSON one.</para>
        /// </remarks>
        [DefaultValue(null)]
        [Description("The capture data, converted to the form appropriate for the message mapping used.")]
        [DisplayName("Capture Data")]
        [CanBeNull]
        public object CaptureData
        {
            get
            {
                // With no raw data there is nothing to decode, whatever the message mapping.
                if (RawCaptureData is null)
                {
                    return null;
                }

                // For every mapping other than Json the byte array itself is returned, not a copy.
                object data = RawCaptureData;

                // If the message mapping is the Json one, decode the byte array data as a Json string.
                if (CaptureHeader.MessageMappingName == "Json")
                {
                    data = Encoding.UTF8.SafeGetString(RawCaptureData);
                }

                return data;
            }
        }

        /// <summary>
        /// Contains header information of the received PubSub capture.
        /// </summary>
        [Description("Contains header information of the received PubSub capture.")]
        [DisplayName("Capture Header")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [NotNull]
        public UACaptureHeader CaptureHeader
        {
            // The header is stored in the base class's PubSubLocators; ValidatePubSubLocators only
            // accepts a UACaptureHeader there, which keeps this cast from failing.
            get => (UACaptureHeader)PubSubLocators;
            // ReSharper disable once MemberCanBeProtected.Global
            set => PubSubLocators = Always.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>
        /// The date and time when the capture was received. In UTC.
        /// </summary>
        /// <remarks>
        /// <para>Always expressed using <see cref="DateTimeKind.Utc"/> in the range of 1601-01-01 to 9999-12-31.</para>
        /// </remarks>
        [Description("The date and time when the capture was received. In UTC.")]
        [DisplayName("Date&Time")]
        [PropertyBehavior(true)]
        // ReSharper disable once ExceptionNotDocumented
        public DateTime DateTime
        {
            get => _dateTime;
            set
            {
                // The same validation as in the constructor applies, so a DateTime that fails it
                // is rejected here too.
                UAUtilities.ValidateTime(value, nameof(value));
                _dateTime = value;
            }
        }

        #region DateTimeDouble

        /// <summary>
        /// The date and time when the capture was received. In UTC, as double-precision floating-point number that contains an OLE Automation date.
        /// </summary>
        /// <remarks>
        /// <para>Always expressed using <see cref="DateTimeKind.Utc"/>.</para>
        /// <para>Always in the range {-657434.00000000, +2958465.99999999}.</para>
        /// </remarks>
        [Description("The date and time when the capture was received. In UTC, as double-precision floating-point number that contains an OLE Automation date.")]
        [DisplayName("Date&Time Double")]
        [PropertyBehavior(true)]
        // ReSharper disable once ExceptionNotDocumented
        public double DateTimeDouble
        {
            // The OLE Automation date counts days from 1899-12-30; for example, noon on 1900-01-01
            // UTC gives 2.5.
            get => DateTime.ToOADate();
            // FromOADate returns a DateTime of Unspecified kind, so it is marked UTC before the
            // DateTime setter validates it.
            set => DateTime = DateTime.SpecifyKind(DateTime.FromOADate(value), DateTimeKind.Utc);
        }

        #endregion

        /// <summary>
        /// The date and time when the capture was received. In local time.
        /// </summary>
        /// <remarks>
        /// <para>Always expressed using <see cref="DateTimeKind.Local"/>.</para>
        /// </remarks>
        [Description("The date and time when the capture was received. In local time.")]
        [DisplayName("Date&Time Local")]
        [PropertyBehavior(true)]
        // ReSharper disable once ExceptionNotDocumented
        public DateTime DateTimeLocal
        {
            // The conversion keeps DateTime.MinValue and MaxValue at the limits rather than
            // overflowing when the local offset is applied.
            get => DateTime.ToLocalTimePreservingLimits();
            set
            {
                // The value is validated as local time before the UTC conversion, and the
                // converted result is checked again by the DateTime setter.
                UAUtilities.ValidateTimeLocal(value, nameof(value));
                // Only the UTC value is stored; DateTimeLocal and its double form are always
                // derived from it.
                DateTime = value.ToUniversalTimePreservingLimits();
            }
        }

        #region DateTimeLocalDouble

        /// <summary>
        /// The date and time when the capture was received. In local time, as double-precision floating-point number that contains an OLE Automation date.
        /// </summary>
        /// <remarks>
        /// <para>Always expressed using <see cref="DateTimeKind.Local"/>.</para>
        /// <para>Always in the range {-657435.37500000, +2958465.37499999}.</para>
        /// </remarks>
        [Description("The date and time when the capture was received. In local time, as double-precision floating-point number that contains an OLE Automation date.")]
        [DisplayName("Date&Time Local Double")]
        [PropertyBehavior(true)]
        // ReSharper disable once ExceptionNotDocumented
        public double DateTimeLocalDouble
        {
            get => DateTimeLocal.ToOADate();
            // The OLE value is converted as a local time here, unlike DateTimeDouble, which treats
            // it as UTC.
            set => DateTimeLocal = DateTime.SpecifyKind(DateTime.FromOADate(value), DateTimeKind.Local);
        }

        #endregion

        /// <summary>
        /// The original message data, as received from the transport.
        /// </summary>
        [DefaultValue(null)]
        [Description("The original message data, as received from the transport.")]
        [DisplayName("Raw Capture Data")]
        [PropertyBehavior(true)]
        [CanBeNull]
        public byte[]? RawCaptureData { get; set; }

        /// <summary>
        /// Obtains the tick count.
        /// </summary>
        [DefaultValue(0L)]
        [Description("The system tick when the capture was received.")]
        [DisplayName("Tick")]
        [PropertyBehavior(true)]
        [ValueLimits(0L, long.MaxValue)]
        public long Tick
        {
            get => _tick;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // A negative tick is rejected with ArgumentOutOfRangeException, as in the
                // constructor.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
                _tick = value;
            }
        }

        #region Equals, GetHashCode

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

            // The exact runtime type has to match, so an instance of a derived class never equals
            // a base instance, even with equal data.
            return obj.GetType() == GetType() && Equals((UAPubSubCaptureEventArgs)obj);
        }

        /// <summary>
        /// Serves as a hash function for this type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <c>Object</c>.
        /// </returns>
        public override int GetHashCode() => base.GetHashCode() * 397 ^ _arguments.GetHashCode();

        /// <summary>
        /// Determines whether the specified <see cref="UAPubSubCaptureEventArgs"/> instance is considered equal to another instance.
        /// </summary>
        /// <param name="other">The instance to compare to this instance.</param>
        /// <returns>
        /// <b>true</b> if both instances are considered equal; otherwise, <b>false</b>.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="other"/> is <b>null</b>.</exception>
        protected bool Equals([NotNull] UAPubSubCaptureEventArgs other)
        {
            Always.RequiresNotNull(other, nameof(other));
            // ReSharper restore AssignNullToNotNullAttribute
            return base.Equals(other) && _arguments.Equals(other._arguments) &&
                _dateTime.Equals(other._dateTime) &&
                EnumerableUtilities.SequenceEqual(RawCaptureData, other.RawCaptureData) &&
                _tick == other._tick;
        }

        #endregion

        /// <summary>
        /// Resets the <see cref="Arguments"/> property value to the default.
        /// </summary>
        protected void ResetArguments()
        {
            // Default is a new instance on every read, so resetting never shares an instance
            // between events.
            Arguments = UAPubSubSubscribeCaptureArguments.Default;
        }

        /// <summary>
        /// Determines whether the <see cref="Arguments"/> property value needs to be serialized.
        /// </summary>
        /// <returns><b>true</b> if the property value needs to be serialized, <b>false</b> otherwise.</returns>
        protected bool ShouldSerializeArguments()
        {
            // The comparison is by value, since operator != uses Equals; a reference comparison
            // with a fresh Default would always be unequal.
            return Arguments != UAPubSubSubscribeCaptureArguments.Default;
        }

        /// <summary>
        /// Resets the <see cref="CaptureHeader"/> property value to the default.
        /// </summary>
        protected void ResetCaptureHeader()
        {
            CaptureHeader = UACaptureHeader.Null;
        }

        /// <summary>
        /// Determines whether the <see cref="CaptureHeader"/> property value needs to be serialized.
        /// </summary>
        /// <returns><b>true</b> if the property value needs to be serialized, <b>false</b> otherwise.</returns>
        protected bool ShouldSerializeCaptureHeader()
        {
            return CaptureHeader != UACaptureHeader.Null;
        }

        /// <summary>
        /// Resets the <see cref="DateTime"/> property value to the default.
        /// </summary>
        protected void ResetDateTime()
        {
            // The DateTime property, DateTimeDouble and the two local forms all share the one
            // _dateTime field, so resetting any of them resets all of them.
            DateTime = DateTimeUtilities.MinValueUtc;
        }

        /// <summary>
        /// Determines whether the <see cref="DateTime"/> property value needs to be serialized.
        /// </summary>
        /// <returns><b>true</b> if the property value needs to be serialized, <b>false</b> otherwise.</returns>
        protected bool ShouldSerializeDateTime()
        {
            return DateTime != DateTimeUtilities.MinValueUtc;
        }

        /// <summary>
        /// Resets the <see cref="DateTimeDouble"/> property value to the default.
        /// </summary>
        protected void ResetDateTimeDouble()
        {
            DateTime = DateTimeUtilities.MinValueUtc;
        }

        /// <summary>
        /// Determines whether the <see cref="DateTimeDouble"/> property value needs to be serialized.
        /// </summary>
        /// <returns><b>true</b> if the property value needs to be serialized, <b>false</b> otherwise.</returns>
        protected bool ShouldSerializeDateTimeDouble()
        {
            return DateTime != DateTimeUtilities.MinValueUtc;
        }

        /// <summary>
        /// Resets the <see cref="DateTimeLocal"/> property value to the default.
        /// </summary>
        protected void ResetDateTimeLocal()
        {
            // The local minimum goes through ToUniversalTimePreservingLimits, so it is stored as
            // the UTC minimum again.
            DateTimeLocal = DateTimeUtilities.MinValueLocal;
        }

        /// <summary>
        /// Determines whether the <see cref="DateTimeLocal"/> property value needs to be serialized.
        /// </summary>
        /// <returns><b>true</b> if the property value needs to be serialized, <b>false</b> otherwise.</returns>
        protected bool ShouldSerializeDateTimeLocal()
        {
            return DateTimeLocal != DateTimeUtilities.MinValueLocal;
        }

        /// <summary>
        /// Resets the <see cref="DateTimeLocalDouble"/> property value to the default.
        /// </summary>
        protected void ResetDateTimeLocalDouble()
        {
            DateTimeLocal = DateTimeUtilities.MinValueLocal;
        }

        /// <summary>
        /// Determines whether the <see cref="DateTimeLocalDouble"/> property value needs to be serialized.
        /// </summary>
        /// <returns><b>true</b> if the property value needs to be serialized, <b>false</b> otherwise.</returns>
        protected bool ShouldSerializeDateTimeLocalDouble()
        {
            return DateTimeLocal != DateTimeUtilities.MinValueLocal;
        }

        /// <summary>
        /// Generates a shallow copy of the instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        [NotNull]
        [ThrowsNothing]
        private UAPubSubCaptureEventArgs DeepClone() => new UAPubSubCaptureEventArgs(this);
    }
}
