using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.Engine.ComTypes;

namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    /// Contains values for determining certain OPC-UA parameters heuristically.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_EasyUAEngineParameters))]
    [ComVisible(true)]
    [Description("Contains values for determining certain OPC-UA parameters heuristically.")]
    [Designable]
    [Guid("06C9F127-61C2-4959-97FB-2BB3520DAAA8")]
    [Instances("BriviNex.EasyOpcFactory.UA.Engine.EasyUAEngineParametersInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyUAEngineParameters))]
    [MembersFrom(typeof(_UASmartEngineParameters))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class EasyUAEngineParameters : UASmartEngineParameters, _EasyUAEngineParameters
    {
        /// <summary>
        /// The default value for the <see cref="AutomaticPublishingFactor" /> property.
        /// </summary>
        public const float DefaultAutomaticPublishingFactor = 2;
    
        /// <summary>
        /// The default value for the <see cref="FastestAutomaticPublishingInterval" /> property.
        /// </summary>
        public const int DefaultFastestAutomaticPublishingInterval = 20;
    
        /// <summary>
        /// The default value for the <see cref="RestrictToSupportedTypes" /> property.
        /// </summary>
        public const bool DefaultRestrictToSupportedTypes = false;

        /// <summary>
        /// Backing field for RestrictToSupportedTypes; the other two settings are auto-properties.
        /// </summary>
        private bool _restrictToSupportedTypes;
            
        /// <summary>
        /// No explicit reset here; the defaults come from whatever construction path the base class
        /// runs.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAEngineParameters()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAEngineParameters" /> class.
        /// </summary>
        public EasyUAEngineParameters([NotNull] UASmartEngineParameters smartEngineParameters) : base(smartEngineParameters)
        {
            // Copies only the members that UASmartEngineParameters defines; the three settings
            // declared in this class are not set by this constructor.
            ContractUtils.RequiresNotNull(smartEngineParameters, nameof(smartEngineParameters));
        }

        // Copy constructor.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyUAEngineParameters([NotNull] EasyUAEngineParameters easyUAEngineParameters) : base(easyUAEngineParameters)
        {
            // The base copy constructor gets the source; the source must not be null.
            ContractUtils.RequiresNotNull(easyUAEngineParameters, nameof(easyUAEngineParameters));
            AutomaticPublishingFactor = easyUAEngineParameters.AutomaticPublishingFactor;
            FastestAutomaticPublishingInterval = easyUAEngineParameters.FastestAutomaticPublishingInterval;
            RestrictToSupportedTypes = easyUAEngineParameters.RestrictToSupportedTypes;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private EasyUAEngineParameters([NotNull] SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Binary deserialization entry point; the keys read must match the names written in
            // GetObjectData.
            ContractUtils.RequiresNotNull(info, nameof(info));
            AutomaticPublishingFactor = info.GetSingle("AutomaticPublishingFactor");
            FastestAutomaticPublishingInterval = info.GetInt32("FastestAutomaticPublishingInterval");
            RestrictToSupportedTypes = info.GetBoolean("RestrictToSupportedTypes");
        }

        /// <summary>
        /// Gets a standard, i.e., default parameters.
        /// </summary>
        [NotNull]
        public static EasyUAEngineParameters Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyUAEngineParameters>();
                return default(EasyUAEngineParameters);
            }
        }

        [NotNull]
        public static EasyUAEngineParameters OpcCompliance
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyUAEngineParameters>();
                return default(EasyUAEngineParameters);
            }
        }

        /// <summary>
        /// Equality operator implemented for better code readability.
        /// </summary>
        public static bool operator ==([CanBeNull] EasyUAEngineParameters left, [CanBeNull] EasyUAEngineParameters right)
        {
            // Goes through object.Equals, so null operands are handled before the instance
            // comparison runs.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator implemented for better code readability.
        /// </summary>
        public static bool operator !=([CanBeNull] EasyUAEngineParameters left, [CanBeNull] EasyUAEngineParameters right)
        {
            // Always the exact negation of ==, so the two operators never disagree.
            return !Equals(left, right);
        }

        /// <summary>
        /// Automatic publishing factor that the component uses to determine the publishing interval.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultAutomaticPublishingFactor)]
        [Description("Automatic publishing factor that the component uses to determine the publishing interval.")]
        [DisplayName("Automatic Publishing Factor")]
        [InvalidValue(float.NaN, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(float.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(float.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(float.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-3333f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1f, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(- float.Epsilon, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0f, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(float.Epsilon)]
        [ValidValue(.01f)]
        [ValidValue(1f)]
        [ValidValue(DefaultAutomaticPublishingFactor)]
        [ValidValue(3333f)]
        [ValidValue(float.MaxValue)]
        public float AutomaticPublishingFactor { get; set; }

        /// <summary>
        /// Fastest publishing interval that the component will use when calculating it.
        /// </summary>
        [DataMember]
        [DefaultValue(DefaultFastestAutomaticPublishingInterval)]
        [Description("Fastest publishing interval that the component will use when calculating it.")]
        [DisplayName("Fastest Automatic Publishing Interval")]
        [Editor("BriviNex.BaseLib.Design.NonZeroMillisecondsInt32Editor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof (UITypeEditor))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(int.MaxValue)]
        public int FastestAutomaticPublishingInterval { get; set; }

        /// <summary>
        /// Return error for operations with data types that are not fully supported.
        /// </summary>
        [DefaultValue(DefaultRestrictToSupportedTypes)]
        [Description("Return error for operations with data types that are not fully supported.")]
        [DisplayName("Restrict To Supported Types")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool RestrictToSupportedTypes { [System.Diagnostics.Contracts.Pure] [JetBrains.Annotations.Pure] get { return _restrictToSupportedTypes; } set { _restrictToSupportedTypes = value; } }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> object with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext" />) for this serialization.</param>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only info is checked; context is passed on to the base unchanged.
            NoContract.RequiresNotNull(info, "info");

            base.GetObjectData(info, context);
            // These key names must stay the same across releases, or data serialized earlier will
            // no longer deserialize.
            info.AddValue("AutomaticPublishingFactor", AutomaticPublishingFactor);
            info.AddValue("FastestAutomaticPublishingInterval", FastestAutomaticPublishingInterval);
            info.AddValue("RestrictToSupportedTypes", RestrictToSupportedTypes);
        }

        string _EasyUAEngineParameters.DisplayString
        {
            get { return ToString(); }
        }

        /// <summary> 
        ///   Determines whether the specified <see cref="EasyUAEngineParameters" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The instance to compare with the current instance.</param>
        /// <returns>
        ///   <b>true</b> if the instances are equal; otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type check keeps equality symmetric between this sealed type and its base
            // type.
            if (obj.GetType() != GetType()) return false;
            return Equals((EasyUAEngineParameters) obj);
        }

        /// <summary>
        /// Determines whether the specified <see cref="EasyUAEngineParameters" /> is equal to this instance.
        /// </summary>
        /// <param name="other">The instance to compare with the current instance.</param>
        /// <returns>
        ///   <b>true</b> if the instances are equal; otherwise, <b>false</b>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] EasyUAEngineParameters other)
        {
            if (other == null) return false;
            // float.Equals treats NaN as equal to NaN, unlike ==, so two NaN factors still compare
            // equal and hashing stays consistent with it.
            return base.Equals(other) 
                   && AutomaticPublishingFactor.Equals(other.AutomaticPublishingFactor)
                   && FastestAutomaticPublishingInterval == other.FastestAutomaticPublishingInterval
                   && RestrictToSupportedTypes == other.RestrictToSupportedTypes;
        }

        /// <summary>
        ///   Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns> 
        ///   A hash code for the current <see cref="EasyUAEngineParameters" />. 
        /// </returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // The hash builds on the base hash, the same way Equals includes base.Equals, so
                // equal objects give equal hashes.
                var hashCode = base.GetHashCode();
                hashCode = (hashCode * 397) ^ AutomaticPublishingFactor.GetHashCode();
                // The int interval is mixed in directly as its own hash. With a zero base hash,
                // the default values give ((0*397 ^ h(2f))*397 ^ 20)*397 ^ 0.
                hashCode = (hashCode * 397) ^ FastestAutomaticPublishingInterval;
                hashCode = (hashCode * 397) ^ RestrictToSupportedTypes.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        ///   Resets all members to their default values.
        /// </summary>
        public override void Reset()
        {
            // The values set here are the same constants named in the DefaultValue attributes, so
            // designers and XML writers see these as unchanged values.
            AutomaticPublishingFactor = DefaultAutomaticPublishingFactor ;
            FastestAutomaticPublishingInterval = DefaultFastestAutomaticPublishingInterval ;
            RestrictToSupportedTypes = DefaultRestrictToSupportedTypes ;
            // The base reset runs last, after this class has set its own members.
            base.Reset();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);

            // ReSharper disable RedundantBaseQualifier
            AutomaticPublishingFactor = reader.ReadElementContentAsFloatWithDefault("AutomaticPublishingFactor", XmlNs, DefaultAutomaticPublishingFactor);
            // Each element is optional in the XML; a missing one falls back to the same default
            // that the writer leaves out.
            FastestAutomaticPublishingInterval = reader.ReadElementContentAsIntWithDefault("FastestAutomaticPublishingInterval", XmlNs, DefaultFastestAutomaticPublishingInterval);
            // Elements are read in the order they are written, since an XmlReader moves forward
            // only.
            RestrictToSupportedTypes = reader.ReadElementContentAsBooleanWithDefault("RestrictToSupportedTypes", XmlNs, DefaultRestrictToSupportedTypes);
            // ReSharper restore RedundantBaseQualifier
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            // ReSharper disable RedundantBaseQualifier
            writer.WriteElementStringAsFloatWithDefault("AutomaticPublishingFactor", XmlNs, AutomaticPublishingFactor, DefaultAutomaticPublishingFactor);
            // The element is left out when the value equals the default; the order must match
            // ReadXmlElement.
            writer.WriteElementStringAsIntWithDefault("FastestAutomaticPublishingInterval", XmlNs, FastestAutomaticPublishingInterval, DefaultFastestAutomaticPublishingInterval);
            writer.WriteElementStringAsBooleanWithDefault("RestrictToSupportedTypes", XmlNs, RestrictToSupportedTypes, DefaultRestrictToSupportedTypes);
            // ReSharper restore RedundantBaseQualifier
        }

        // XML namespace
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        [NotNull]
        private EasyUAEngineParameters DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<EasyUAEngineParameters>();
            return default(EasyUAEngineParameters);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        Type _EasyUAEngineParameters.GetType()
        {
            // Exposes the runtime type to COM clients through the interface.
            return base.GetType();
        }
    }
}
