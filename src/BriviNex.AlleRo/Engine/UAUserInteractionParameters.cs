/*
 * Holds the settings for how the component interacts with the user; the only value kept here is
 * AcceptNotificationTimeout, a strictly positive number of milliseconds that starts at 30000. The
 * class hooks into the Parameters base for equality, hashing, cloning, binary serialization and
 * XML reading and writing. Each of these handles the base part first and then this one field. The
 * same key and element name, "AcceptNotificationTimeout", links the serialization constructor to
 * GetObjectData and ReadXmlElement to WriteXmlElement.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using ComTypes = BriviNex.EasyOpc.UA.Engine.ComTypes;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    /// User-configurable parameters for user interaction.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UAUserInteractionParameters))]
    [ComVisible(true)]
    [Description("Contains parameters that influence the interaction of the component with the user.")]
    [Designable]
    [DisplayName("OPC-UA User Interaction Parameters")]
    [Guid("61BBC839-F826-4A00-A6D3-8C1E86B28580")]
    [Instances("BriviNex.EasyOpcFactory.UA.Engine.UAUserInteractionParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(UAUserInteractionParameters))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class UAUserInteractionParameters : Parameters, ComTypes._UAUserInteractionParameters
    {
        // ------------------------------------------------------------------------
        // Constants
        // ------------------------------------------------------------------------

        public const int DefaultAcceptNotificationTimeout = 30 * 1000;  // 30 seconds

        // ------------------------------------------------------------------------
        // Value members
        // ------------------------------------------------------------------------

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _acceptNotificationTimeout;

        // ------------------------------------------------------------------------
        // Constructors
        // ------------------------------------------------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="UAUserInteractionParameters"/>
        /// class.
        /// </summary>
        [ThrowsNothing]
        public UAUserInteractionParameters()
        {
            // Reset puts the default into the field. Without it the field would stay at 0, a value
            // the setter itself rejects, so every new instance starts at 30000 ms instead.
            Reset();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAUserInteractionParameters"/> class
        /// with the settings being copied from an existing instance.
        /// </summary>
        /// <param name="userInteractionParameters">The parameters to copy the settings from.</param>
        [Throws(typeof(ArgumentNullException))]
        public UAUserInteractionParameters([NotNull] UAUserInteractionParameters userInteractionParameters)
            : base(Always.PassThroughNonNull(userInteractionParameters, nameof(userInteractionParameters)))
        {
            // Reset runs first, and the next assignment then replaces the default with the
            // source's value. The copy's timeout therefore always equals the source's timeout, and
            // the base copy constructor copies the base part.
            Always.RequiresNotNull(userInteractionParameters, nameof(userInteractionParameters));
            Reset();
            AcceptNotificationTimeout = userInteractionParameters.AcceptNotificationTimeout;
        }

        // ------------------------------------------------------------------------
        // Constructors for serialization/deserialization
        // ------------------------------------------------------------------------

#pragma warning disable CA2229
        /// <summary>
        /// Initializes a new instance of the <see cref="UAUserInteractionParameters"/> class
        /// with values specified from a <see cref="SerializationInfo"/> structure and a <see cref="StreamingContext"/>.
        /// </summary>
        /// <param name="info">
        /// The <see cref="SerializationInfo"/> that holds the serialized object data.
        /// </param>
        /// <param name="context">
        /// The <see cref="StreamingContext"/> structure that contains the source and destination of the serialized stream
        /// associated with the object.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected UAUserInteractionParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // Reads the key written by GetObjectData. Reset is not called here, so the field comes
            // only from the stream. The setter rejects a stored value of zero or below with
            // ArgumentOutOfRangeException, and SerializationInfo.GetInt32 throws
            // SerializationException if the key is missing.
            AcceptNotificationTimeout = info.GetInt32("AcceptNotificationTimeout");
        }
#pragma warning restore

        // ------------------------------------------------------------------------
        // Interface
        // ------------------------------------------------------------------------

        /// <summary>
        /// Determines whether the specified <see cref="UAUserInteractionParameters">parameter sets</see> are equivalent.
        /// </summary>
        /// <param name="left">Parameter set to the left of the equality operator.</param>
        /// <param name="right">Parameter set to the right of the equality operator.</param>
        [ThrowsNothing]
        public static bool operator ==(
            [CanBeNull] UAUserInteractionParameters left, [CanBeNull] UAUserInteractionParameters right)
        {
            // This is the static object.Equals. Two nulls give true and one null gives false;
            // otherwise it calls the virtual Equals(object) override on left, so reference and
            // runtime type checks apply.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified <see cref="UAUserInteractionParameters">parameter sets</see> are not equivalent.
        /// </summary>
        /// <param name="left">Parameter set to the left of the operator.</param>
        /// <param name="right">Parameter set to the right of the operator.</param>
        [ThrowsNothing]
        public static bool operator !=(
            [CanBeNull] UAUserInteractionParameters left, [CanBeNull] UAUserInteractionParameters right)
        {
            // Negates the same comparison, so != is always the exact opposite of ==, null cases
            // included.
            return !Equals(left, right);
        }

        /// <summary>
        /// Gets an instance with the default values.
        /// </summary>
        /// <value>
        /// Instance with the default values.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAUserInteractionParameters Default
        {
            // Each access builds a new instance, so a caller that changes the returned object does
            // not affect anyone else who reads Default.
            [ThrowsNothing]
            get { return new UAUserInteractionParameters(); }
        }

        /// <summary>
        /// Time the user is given to respond to notifications requiring acceptance of a condition.
        /// </summary>
        /// <value>
        /// Accepting notification timeout, in milliseconds.
        /// </value>
        [DataMember]
        [DefaultValue(DefaultAcceptNotificationTimeout)]
        [Description("The time the user is given to respond to notifications requiring acceptance of a condition (in milliseconds).")]
        [DisplayName("Accept Notification Timeout")]
        [Editor("BriviNex.BaseLib.Forms.Design.NonZeroMillisecondsInt32Editor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [UnitOfMeasure("ms")]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(Int32.MaxValue)]
        [ValueLimits(1, Int32.MaxValue)]
        public int AcceptNotificationTimeout
        {
            [Pure]
            [ThrowsNothing]
            get { return _acceptNotificationTimeout; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Zero is rejected as well as negatives: 1 and Int32.MaxValue are accepted, while
                // 0 and -1 throw ArgumentOutOfRangeException and leave the field unchanged.
                Always.Requires<ArgumentOutOfRangeException>(value > 0, nameof(value));
                _acceptNotificationTimeout = value;
            }
        }

        /// <inheritdoc/>
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            // A null argument is never equal, and the same reference is always equal without
            // comparing any fields.
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The runtime types must match exactly. A derived instance therefore never equals a
            // plain UAUserInteractionParameters with the same timeout, which keeps the comparison
            // symmetric.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return Equals((UAUserInteractionParameters)obj);
        }

        /// <inheritdoc/>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            unchecked
            {
                // The multiplication binds tighter than the XOR and wraps on overflow inside
                // unchecked. Int32.GetHashCode returns the value itself, so with a base hash of 1
                // and the default timeout the result is (1 * 397) ^ 30000 = 29885. Instances that
                // are equal under Equals give the same hash because both use the base result and
                // the timeout.
                return base.GetHashCode() * 397 ^ AcceptNotificationTimeout.GetHashCode();
            }
        }

        /// <inheritdoc/>
        [ThrowsNothing]
        public virtual void Reset()
        {
            // Only this class's timeout goes back to 30000. This method does not call any base
            // reset, so base values are left as they are.
            AcceptNotificationTimeout = DefaultAcceptNotificationTimeout;
        }

        /// <inheritdoc/>
        [ThrowsNothing]
        public override object Clone()
        {
            // Clone goes through DeepClone and the copy constructor, so the result is a new
            // instance that compares equal to this one.
            return DeepClone();
        }

        #region ISerialization
        /// <inheritdoc/>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base values are written first, then the timeout under the key that the
            // serialization constructor reads back.
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            info.AddValue("AcceptNotificationTimeout", AcceptNotificationTimeout);
        }
        #endregion

        #region _Parameters
        /// <inheritdoc/>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string ComTypes._UAUserInteractionParameters.DisplayString
        {
            get { return ToString(); }
        }

        /// <inheritdoc/>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string ComTypes._UAUserInteractionParameters.StandardName
        {
            // Both accessors forward to the base COM interface's StandardName, so this interface
            // shows the same value as the base one.
            [ThrowsNothing]
            get { return ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName; }
            [Throws(typeof(ArgumentException))]
            set { ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value; }
        }
        #endregion

        [SuppressMessage("JetBrains.ReSharper.Psi.CodeAnnotations", "ParameterOnlyUsedForPreconditionCheckingInspection", Justification = AttributeReason.NotYetChecked)]
        [SuppressMessage("ReSharper", "ParameterOnlyUsedForPreconditionCheckingInspection")]
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] UAUserInteractionParameters other)
        {
            // The base fields are compared first, and the timeout is compared only if they match.
            Always.RequiresNotNull(other, nameof(other));

            return
                base.Equals(other)
                && AcceptNotificationTimeout == other.AcceptNotificationTimeout;
        }

        [Throws(typeof(ArgumentException), typeof(ArgumentNullException), typeof(InvalidOperationException))]
        [Throws(typeof(System.Xml.XmlException))]
        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));
            // The XML read order has to match WriteXmlElement, base elements first and then
            // AcceptNotificationTimeout, because the reader moves forward through the elements in
            // sequence.
            base.ReadXmlElement(reader);
            // DefaultAcceptNotificationTimeout is passed to the helper as the fallback value. The
            // result goes through the setter, so a non-positive number in the XML throws.
            AcceptNotificationTimeout = reader.ReadElementContentAsIntWithDefault(
                "AcceptNotificationTimeout", XmlNs, DefaultAcceptNotificationTimeout);
            // The result is thrown away. The call only moves the reader past this element when it
            // is present, so older documents that still contain it read correctly.
            reader.ReadElementContentAsBooleanIfPresent("UseParallelNotifier", XmlNs);  // Obsolete property, needed for backward deserialization compatibility
        }

        [Throws(typeof(ArgumentNullException), typeof(InvalidOperationException))]
        protected override void WriteXmlElement(System.Xml.XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));
            base.WriteXmlElement(writer);
            // The current value and the default are both passed to the helper, in the same
            // position in the sequence that ReadXmlElement expects.
            writer.WriteElementStringAsIntWithDefault(
                "AcceptNotificationTimeout", XmlNs, AcceptNotificationTimeout, DefaultAcceptNotificationTimeout);
        }

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string XmlNs
        {
            // Reading and writing both use this namespace, which comes from this type's data
            // contract, so the element names they look for and produce match.
            [ThrowsNothing]
            get { return ObjectUtilities.DataContractStaticNamespace<UAUserInteractionParameters>(this); }
        }

        [NotNull]
        [ThrowsNothing]
        private UAUserInteractionParameters DeepClone()
        {
            // The copy constructor copies the base part and the timeout, so the clone does not
            // share any state held in this class.
            return new UAUserInteractionParameters(this);
        }

        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        Type ComTypes._UAUserInteractionParameters.GetType()
        {
            // Gives COM callers the object's runtime type through the object.GetType
            // implementation.
            return base.GetType();
        }
    }
}
