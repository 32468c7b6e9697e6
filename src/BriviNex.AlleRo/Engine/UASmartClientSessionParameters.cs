using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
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
    /// User-configurable parameters for a smart client-side session.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UASmartClientSessionParameters))]
    [ComVisible(true)]
    [Description("Contains parameters that influence the behavior of the component on the smart session level.")]
    [Designable]
    [DisplayName("OPC-UA Smart Client Session Parameters")]
    [Guid("C1B2536E-266B-49F2-81F4-7FB0613BAD2E")]
    [Instances("BriviNex.EasyOpcFactory.UA.Engine.UASmartClientSessionParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(UASmartClientSessionParameters))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class UASmartClientSessionParameters : UAEnhancedClientSessionParameters, ComTypes._UASmartClientSessionParameters
    {
        // ------------------------------------------------------------------------
        // Constants
        // ------------------------------------------------------------------------

        public const long DefaultDormancyPeriod = 10 * 24 * 60 * 60 * 1000L; // ten days

        /// <summary>
        /// Five seconds, kept in an int because HoldPeriod is an int: 5 * 1000 = 5000 ms.
        /// </summary>
        public const int DefaultHoldPeriod = 5 * 1000; // five seconds

        // ------------------------------------------------------------------------
        // Value members
        // ------------------------------------------------------------------------

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _dormancyPeriod = DefaultDormancyPeriod;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _holdPeriod = DefaultHoldPeriod;

        // ------------------------------------------------------------------------
        // Constructors
        // ------------------------------------------------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="UASmartClientSessionParameters"/> class.
        /// </summary>
        public UASmartClientSessionParameters()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UASmartClientSessionParameters"/> class
        /// with the settings being copied from an existing instance.
        /// </summary>
        /// <param name="enhancedSessionParameters">The parameters to copy the settings from.</param>
        public UASmartClientSessionParameters([NotNull] UAEnhancedClientSessionParameters enhancedSessionParameters)
            : base(Always.PassThroughNonNull(enhancedSessionParameters, nameof(enhancedSessionParameters)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UASmartClientSessionParameters"/> class
        /// with the settings being copied from an existing instance.
        /// </summary>
        /// <param name="smartSessionParameters">The parameters to copy the settings from.</param>
        public UASmartClientSessionParameters([NotNull] UASmartClientSessionParameters smartSessionParameters)
            : base(Always.PassThroughNonNull(smartSessionParameters, nameof(smartSessionParameters)))
        {
            // Only here are the smart-session values copied. The constructor taking the base
            // parameters type copies only the inherited settings.
            DormancyPeriod = smartSessionParameters.DormancyPeriod;
            HoldPeriod = smartSessionParameters.HoldPeriod;
        }

        // ------------------------------------------------------------------------
        // Constructors for serialization/deserialization
        // ------------------------------------------------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="UASmartClientSessionParameters"/> class
        /// with values specified from a <see cref="SerializationInfo"/> structure and a <see cref="StreamingContext"/>.
        /// </summary>
        /// <param name="info">
        /// The <see cref="SerializationInfo"/> that holds the serialized object data.
        /// </param>
        /// <param name="context">
        /// The <see cref="StreamingContext"/> structure that contains the source and destination of the serialized stream
        /// associated with the object.
        /// </param>
        protected UASmartClientSessionParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The base constructor has already checked info. This second check keeps the method's
            // own precondition explicit before info is read.
            Always.RequiresNotNull(info, nameof(info));

            // The keys must match those written in GetObjectData. A missing key makes GetInt64 or
            // GetInt32 throw SerializationException. Stored values pass through the validating
            // setters, so a negative value throws ArgumentOutOfRangeException.
            DormancyPeriod = info.GetInt64("DormancyPeriod");
            HoldPeriod = info.GetInt32("HoldPeriod");
        }

        // ------------------------------------------------------------------------
        // Interface
        // ------------------------------------------------------------------------

        /// <summary>
        /// Gets an instance with the default values.
        /// </summary>
        /// <value>
        /// Instance with the default values.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UASmartClientSessionParameters Default
        {
            // A new instance is built on every read, so callers may change the result without
            // affecting other users of Default.
            get { return new UASmartClientSessionParameters(); }
        }

        /// <summary>
        /// Gets an instance that corresponds to the mode specified in the OPC Unified Architecture specification by OPC Foundation.
        /// </summary>
        /// <value>
        /// Instance with the OPC-compliant settings.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UASmartClientSessionParameters OpcCompliance
        {
            get
            {
                // Only the listed checks and policies are set here. Every other setting, including
                // DormancyPeriod and HoldPeriod, keeps the value a default-constructed instance
                // has.
                return new UASmartClientSessionParameters
                {
                    CheckAvailableSequenceNumbers = true,
                    CheckBrowseResults = true,
                    CheckEndpointDomain = true,
                    CheckNotificationMessage = true,
                    CheckSessionId = true,
                    EndpointDescriptionChecks = UAEndpointDescriptionChecks.OpcCompliance,
                    EndpointSelectionPolicy = UAEndpointSelectionPolicy.OpcCompliance,
                    RequireServerEndpointsMatchDiscovery = true,
                    RequireUniqueAuthenticationToken = true,
                    RequireUniqueServerNonce = true,
                    RequireValidAuthenticationToken = true,
                    RequireValidServerNonce = true,
                    SanitizeReferenceDescriptions = true,
                    ShortestAllowedRevisedSessionTimeout = 500.0,
                };
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="UASmartClientSessionParameters">parameter sets</see> are equivalent.
        /// </summary>
        /// <param name="left">Parameter set to the left of the equality operator.</param>
        /// <param name="right">Parameter set to the right of the equality operator.</param>
        public static bool operator ==([CanBeNull] UASmartClientSessionParameters left, [CanBeNull] UASmartClientSessionParameters right)
        {
            // This calls the static object.Equals, which handles null on either side: two nulls
            // are equal and one null is unequal. Otherwise it goes on to the virtual Equals
            // override.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified <see cref="UASmartClientSessionParameters">parameter sets</see> are not equivalent.
        /// </summary>
        /// <param name="left">Parameter set to the left of the operator.</param>
        /// <param name="right">Parameter set to the right of the operator.</param>
        public static bool operator !=([CanBeNull] UASmartClientSessionParameters left, [CanBeNull] UASmartClientSessionParameters right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// After a session object is disconnected, its data will be maintained in memory at least for the time
        /// period specified here.
        /// </summary>
        /// <value>
        /// Dormancy period, in milliseconds.
        /// </value>
        [DefaultValue(DefaultDormancyPeriod)]
        [Description("After a session object is disconnected, its data will be maintained in memory at least for the time period specified here. In milliseconds.")]
        [DisplayName("Dormancy Period")]
        [Editor("BriviNex.BaseLib.Forms.Design.MillisecondsInt64Editor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [UnitOfMeasure("ms")]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(Int64.MaxValue)]
        [ValueLimits(0L, Int64.MaxValue)]
        public long DormancyPeriod
        {
            get { return _dormancyPeriod; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Zero is accepted, so a disconnected session's data need not be held at all. Only
                // negative values are rejected.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
                _dormancyPeriod = value;
            }
        }

        /// <summary>
        /// After a session object is disconnected, its data will be maintained in memory at least for the time
        /// period specified here. Expressed as a double.
        /// </summary>
        /// <value>
        /// Dormancy period, in milliseconds.
        /// </value>
        [Browsable(false)]
        [DefaultValue((double)DefaultDormancyPeriod)]
        [Description("After a session object is disconnected, its data will be maintained in memory at least for the time period specified here. In milliseconds. Expressed as Double.")]
        [DisplayName("Dormancy Period Double")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [XmlIgnore]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(1e40, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [UnitOfMeasure("ms")]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(Int64.MaxValue)]
        [ValueLimits(0d, (double)Int64.MaxValue)]
        public double DormancyPeriodDouble
        {
            [ThrowsNothing]
            get { return DormancyPeriod; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // A NaN value fails both comparisons and is rejected. Accepted values are
                // truncated toward zero by the cast, so 1.9 becomes 1 ms. Range validation is then
                // repeated by DormancyPeriod.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0 && value <= Int64.MaxValue, nameof(value));
                DormancyPeriod = (long)value;
            }
        }

        /// <summary>
        /// After a session object is released, it will be maintained at least for the time
        /// period specified here.
        /// </summary>
        /// <value>
        /// Hold period, in milliseconds.
        /// </value>
        [DefaultValue(DefaultHoldPeriod)]
        [Description("After a session object is released, it will be maintained at least for the time period specified here. In milliseconds.")]
        [DisplayName("Hold Period")]
        [Editor("BriviNex.BaseLib.Forms.Design.MillisecondsInt32Editor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [UnitOfMeasure("ms")]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(Int32.MaxValue)]
        [ValueLimits(0, Int32.MaxValue)]
        public int HoldPeriod
        {
            get { return _holdPeriod; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // As with DormancyPeriod, zero is allowed and only negative values throw.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
                _holdPeriod = value;
            }
        }

        /// <inheritdoc/>
        public override bool Equals([CanBeNull] object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Comparing exact runtime types keeps equality symmetric. An instance of a derived
            // type never equals an instance of this type, even when every shared field matches.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return Equals((UASmartClientSessionParameters)obj);
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            unchecked
            {
                // The hash uses only fields that Equals also compares, so equal instances always
                // hash equally. The multiplication wraps silently inside unchecked instead of
                // throwing on overflow.
                return base.GetHashCode() * 397 ^ HoldPeriod;
            }
        }

        /// <inheritdoc/>
        public override void Reset()
        {
            // The base values are restored first, and then the two values this class adds.
            base.Reset();
            DormancyPeriod = DefaultDormancyPeriod;
            HoldPeriod = DefaultHoldPeriod;
        }

        /// <inheritdoc/>
        public override object Clone()
        {
            // The copy constructor copies both the inherited and the smart-session values, so the
            // clone compares equal to this instance.
            return DeepClone();
        }

        #region ISerialization
        /// <inheritdoc/>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // The base data is written before this class's keys, and the names used here are the
            // ones the serialization constructor reads back.
            base.GetObjectData(info, context);
            info.AddValue("DormancyPeriod", DormancyPeriod);
            info.AddValue("HoldPeriod", HoldPeriod);
        }
        #endregion

        #region _Parameters
        /// <inheritdoc/>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UASmartClientSessionParameters.DisplayString
        {
            get { return ToString(); }
        }

        /// <inheritdoc/>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string ComTypes._UASmartClientSessionParameters.StandardName
        {
            // The call is forwarded through the base COM interface, so both interfaces share a
            // single StandardName value.
            get { return ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName; }
            set { ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value; }
        }
        #endregion

        [SuppressMessage("JetBrains.ReSharper.Psi.CodeAnnotations", "ParameterOnlyUsedForPreconditionCheckingInspection", Justification = AttributeReason.NotYetChecked)]
        [SuppressMessage("ReSharper", "ParameterOnlyUsedForPreconditionCheckingInspection")]
        protected bool Equals([NotNull] UASmartClientSessionParameters other)
        {
            // Both callers pass a non-null instance of the exact same type. The check guards
            // direct calls from derived types.
            Always.RequiresNotNull(other, nameof(other));
            if (!base.Equals(other))
            {
                return false;
            }

            // Base equality is checked first, so the cheap field comparisons run only when the
            // inherited settings match.
            return DormancyPeriod == other.DormancyPeriod && HoldPeriod == other.HoldPeriod;
        }

        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));
            // Elements are read in sequence, so this order must match WriteXmlElement: base
            // elements first, then DormancyPeriod, then HoldPeriod.
            base.ReadXmlElement(reader);
            // When an element is absent the default is used, so documents written without these
            // values still load.
            DormancyPeriod = reader.ReadElementContentAsLongWithDefault("DormancyPeriod", XmlNs, DefaultDormancyPeriod);
            HoldPeriod = reader.ReadElementContentAsIntWithDefault("HoldPeriod", XmlNs, DefaultHoldPeriod);
        }

        protected override void WriteXmlElement(System.Xml.XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));
            base.WriteXmlElement(writer);
            // Writing follows the same order that ReadXmlElement expects. Changing it breaks the
            // round trip.
            writer.WriteElementStringAsLongWithDefault("DormancyPeriod", XmlNs, DormancyPeriod, DefaultDormancyPeriod);
            writer.WriteElementStringAsIntWithDefault("HoldPeriod", XmlNs, HoldPeriod, DefaultHoldPeriod);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // The namespace comes from this type's data contract, so the element names are
            // qualified the same way on read and write.
            get { return ObjectUtilities.DataContractStaticNamespace<UASmartClientSessionParameters>(this); }
        }

        [NotNull]
        private UASmartClientSessionParameters DeepClone()
        {
            // The copy constructor for this exact type is used, so the smart-session values are
            // copied as well.
            return new UASmartClientSessionParameters(this);
        }

        Type ComTypes._UASmartClientSessionParameters.GetType()
        {
            // This returns the runtime type of the instance, not the interface type.
            return base.GetType();
        }
    }
}
