using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using ComTypes = BriviNex.EasyOpc.UA.Engine.ComTypes;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    /// Contains parameters that influence the behavior of the client component on the application level.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UAClientEngineParameters))]
    [Guid("2128889E-747F-44F3-807F-874BA51887DC")]
    [ComVisible(true)]
    [BriviNex.BaseLib.Testing.Instances(typeof(UAClientEngineParameters))]
    [BriviNex.BaseLib.Testing.Instances(
        "BriviNex.EasyOpcFactory.UA.Engine.UAClientEngineParametersInstances, " + AssemblyRef.BriviNex_EasyOpcFactory)]
    [Description("Contains parameters that influence the behavior of the client component on the application level.")]
    [DisplayName("OPC-UA Client Engine Parameters")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, " + AssemblyRef.BriviNex_UnitTestLib)]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, " + AssemblyRef.BriviNex_UnitTestLib)]
    [Designable]
    public class UAClientEngineParameters : UAClientServerEngineParameters, ComTypes._UAClientEngineParameters
    {
        // --- Property defaults ---

        /// <summary>
        /// Default value of the <see cref="UseCustomHttpsCertificateValidation"/> property argument.
        /// </summary>
        public const bool DefaultUseCustomHttpsCertificateValidation = true;

        // --- Constructors ---

        /// <summary>
        /// Constructor.
        /// </summary>
        [ThrowsNothing]
        public UAClientEngineParameters()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="clientEngineParameters">Object to use as a source for the content of the new one.</param>
        [Throws(typeof(ArgumentNullException))]
        public UAClientEngineParameters([NotNull] UAClientEngineParameters clientEngineParameters)
            : base(Always.PassThroughNonNull(clientEngineParameters, nameof(clientEngineParameters)))
        {
            // The policy is copied rather than shared, so changing the copy's policy cannot alter
            // the source. A null policy stays null instead of being passed to the copy
            // constructor.
            HttpsCertificateAcceptancePolicy = clientEngineParameters.HttpsCertificateAcceptancePolicy == null
                ? null
                : new UACertificateAcceptancePolicy(clientEngineParameters.HttpsCertificateAcceptancePolicy);
            UseCustomHttpsCertificateValidation = clientEngineParameters.UseCustomHttpsCertificateValidation;
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected UAClientEngineParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The key names must match those written in GetObjectData. Renaming either property
            // without keeping the old key breaks reading previously serialized data.
            HttpsCertificateAcceptancePolicy = info.GetObject<UACertificateAcceptancePolicy>(
                nameof(HttpsCertificateAcceptancePolicy));
            // GetBoolean has no fallback, so a stream without this key raises
            // SerializationException and the property default is not used.
            UseCustomHttpsCertificateValidation = info.GetBoolean(nameof(UseCustomHttpsCertificateValidation));
        }

        // --- Operators ---

        /// <summary>
        /// Returns whether the specified <see cref="UAClientEngineParameters"/>s are equal.
        /// </summary>
        /// <returns>True if they are equal, false if they are not.</returns>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] UAClientEngineParameters left, [CanBeNull] UAClientEngineParameters right)
        {
            // The static object.Equals returns true for two nulls and false for one null.
            // Otherwise it calls the virtual Equals above.
            return Equals(left, right);
        }

        /// <summary>
        /// Returns whether the specified <see cref="UAClientEngineParameters"/>s are unequal.
        /// </summary>
        /// <returns>True if they are unequal, false if they are equal.</returns>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UAClientEngineParameters left, [CanBeNull] UAClientEngineParameters right)
        {
            return !Equals(left, right);
        }

        // --- Static properties ---

        /// <summary>
        /// Returns the default <see cref="UAClientEngineParameters"/>.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        public static UAClientEngineParameters Default => new();

        /// <summary>
        /// Returns a <see cref="UAClientEngineParameters"/> object that is compliant with the OPC UA specification.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        public static UAClientEngineParameters OpcCompliance => new();

        // --- Properties ---

        /// <summary>
        /// Determines which HTTPS server certificates are accepted.
        /// </summary>
        [Description("Determines which HTTPS server certificates are accepted.")]
        [DisplayName("HTTPS Certificate Acceptance Policy")]
        [DefaultValue(null)]
        [ValidValues(typeof(UACertificateAcceptancePolicy))]
        [ValidValues(
            "BriviNex.EasyOpcFactory.UA.Engine.UACertificateAcceptancePolicyInstances, " + AssemblyRef.BriviNex_EasyOpcFactory)]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [NullableData]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        public UACertificateAcceptancePolicy? HttpsCertificateAcceptancePolicy { get; set; }

        /// <summary>
        /// Determines whether the certificates used for HTTPS communication will be validated by the component,
        /// or using the system default rules.
        /// </summary>
        [Description("Determines whether the certificates used for HTTPS communication " +
                     "will be validated by the component, or using the system default rules.")]
        [DisplayName("Use Custom HTTPS Certificate Validation")]
        [DefaultValue(DefaultUseCustomHttpsCertificateValidation)]
        [BriviNex.BaseLib.Testing.ValidValue(false)]
        [BriviNex.BaseLib.Testing.ValidValue(true)]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [DataMember]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        public bool UseCustomHttpsCertificateValidation { get; set; } = DefaultUseCustomHttpsCertificateValidation;

        // --- Methods ---

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>true if the specified <see cref="System.Object"/> is equal to this instance; otherwise, false.</returns>
        [ThrowsNothing]
        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The runtime types must match exactly, so a derived instance never equals a base
            // instance with the same values. This keeps Equals symmetric across the hierarchy.
            if (!(obj.GetType() == GetType()))
            {
                return false;
            }

            // The cast cannot fail because the type check above has passed and obj is known to be
            // non-null.
            return Equals((UAClientEngineParameters) obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // The hash comes only from base state. Objects equal under Equals also pass
            // base.Equals, so their hashes still agree, but instances that differ only in the two
            // properties declared here will collide.
            return base.GetHashCode();
        }

        /// <summary>
        /// Sets all the client engine parameter values to their defaults.
        /// </summary>
        [ThrowsNothing]
        public override void Reset()
        {
            base.Reset();
            // For this reference type, default is null, which agrees with the DefaultValue(null)
            // attribute on the property.
            HttpsCertificateAcceptancePolicy = default;
            // Reset has to restore the same values a new instance gets from its initializers, or
            // Default and a reset object would stop comparing equal.
            UseCustomHttpsCertificateValidation = DefaultUseCustomHttpsCertificateValidation;
        }

        /// <summary>
        /// Creates an object, and copies (deep) current properties of the current object to the new one.
        /// Used for arguments (e.g., <see cref="UAClientEngine.ClientEngineParameters"/>) where
        /// the object containing the parameters needs to be copyable.
        /// </summary>
        /// <returns>
        /// Created <see cref="UAClientEngineParameters"/> object.
        /// </returns>
        [ThrowsNothing]
        public override object Clone()
        {
            // Clone goes through the copy constructor, so the result is always a
            // UAClientEngineParameters. A derived class that does not override Clone gets an
            // instance of this class, not its own type.
            return DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize
        /// the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.
        /// It must not be null.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Checking info here gives ArgumentNullException before the base or AddValue touch it.
            Always.RequiresNotNull(info, nameof(info));

            // The base writes its values first. The deserialization constructor likewise passes
            // info to the base before reading the keys added here.
            base.GetObjectData(info, context);

            // --- Custom serialization code ---
            info.AddValue(nameof(HttpsCertificateAcceptancePolicy), HttpsCertificateAcceptancePolicy);
            info.AddValue(nameof(UseCustomHttpsCertificateValidation), UseCustomHttpsCertificateValidation);
        }

        // --- Implementation of ComTypes._UAClientEngineParameters interface (.NET-COM interoperability) ---

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string? ComTypes._UAClientEngineParameters.StandardName
        {
            // The COM members forward to the _Parameters implementation, so COM and .NET callers
            // read and write the same StandardName.
            [NotNull]
            [ThrowsNothing]
            get => ((BaseLib.ComTypes._Parameters) this).StandardName;
            // The setter inherits the validation of _Parameters.StandardName and can throw
            // ArgumentException for a value it rejects.
            [Throws(typeof(ArgumentException))]
            set => ((BaseLib.ComTypes._Parameters) this).StandardName = value;
        }

        /// <summary>
        /// base.GetType() is object.GetType and returns the runtime type of the instance, which for
        /// a derived object is not UAClientEngineParameters.
        /// </summary>
        Type ComTypes._UAClientEngineParameters.GetType()
        {
            return base.GetType();
        }

        /// <summary>
        /// COM clients get the same text as ToString through this property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string? ComTypes._UAClientEngineParameters.DisplayString => ToString();

        // --- Implementation ---

        /// <summary>
        /// Determines whether the specified <see cref="BriviNex.EasyOpc.UA.Engine.UAClientEngineParameters" /> is
        /// equal to the current <see cref="System.Object" />.
        /// </summary>
        /// <param name="other">The object to compare with the current object.</param>
        /// <returns>
        /// true if the specified <see cref="BriviNex.EasyOpc.UA.Engine.UAClientEngineParameters" /> is equal to the current
        /// <see cref="System.Object" />; otherwise, false.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] UAClientEngineParameters other)
        {
            // Only the overridden Equals calls this, after it has excluded null. Derived callers
            // must also pass a non-null value.
            Always.RequiresNotNull(other, nameof(other));

            // Base state is compared first, so the property comparisons run only when the
            // inherited parameters already match. The policy is compared with the == operator of
            // UACertificateAcceptancePolicy.
            return base.Equals(other) &&
                HttpsCertificateAcceptancePolicy == other.HttpsCertificateAcceptancePolicy &&
                UseCustomHttpsCertificateValidation == other.UseCustomHttpsCertificateValidation;
        }

        /// <summary>
        /// Deserializes/reads the element, derived class should override and call the base.
        /// </summary>
        /// <param name="reader">The <see cref="XmlReader" /> to read the XML data from.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(XmlException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(ArgumentException))]
        protected override void ReadXmlElement([NotNull] XmlReader reader)
        {
            // Checking reader here gives ArgumentNullException before any part of the element is
            // consumed.
            Always.RequiresNotNull(reader, nameof(reader));

            // The base elements are read first. The XmlReader only moves forward, so this order
            // must match the write order in WriteXmlElement.
            base.ReadXmlElement(reader);
            // This mirrors SerializeIfNotNull in WriteXmlElement, where a null policy writes no
            // element at all.
            HttpsCertificateAcceptancePolicy = reader.DeserializeIfPresent<UACertificateAcceptancePolicy>(
                nameof(HttpsCertificateAcceptancePolicy),
                XmlNs);
            // The literal true must equal DefaultUseCustomHttpsCertificateValidation and the
            // default passed when writing. If they differ, a value that is omitted on write reads
            // back wrong.
            UseCustomHttpsCertificateValidation =
                reader.ReadElementContentAsBooleanWithDefault(nameof(UseCustomHttpsCertificateValidation), XmlNs, true);
        }

        /// <summary>
        /// Serializes/writes the element, derived class should override and call the base.
        /// </summary>
        /// <param name="writer">The <see cref="XmlWriter" /> to which you want to write.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement([NotNull] XmlWriter writer)
        {
            // Checking writer here gives ArgumentNullException before anything is written.
            Always.RequiresNotNull(writer, nameof(writer));

            // Base elements are written before the elements of this class so they come back in the
            // order ReadXmlElement expects.
            base.WriteXmlElement(writer);
            writer.SerializeIfNotNull(
                nameof(HttpsCertificateAcceptancePolicy),
                XmlNs,
                HttpsCertificateAcceptancePolicy);
            // This true must stay equal to the default used when reading and to
            // DefaultUseCustomHttpsCertificateValidation.
            writer.WriteElementStringAsBooleanWithDefault(
                nameof(UseCustomHttpsCertificateValidation),
                XmlNs,
                UseCustomHttpsCertificateValidation,
                true);
        }

        /// <summary>
        /// XML Namespace to be used for XML representation.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace<UAClientEngineParameters>(this);

        /// <summary>
        /// Creates an object, and copies (deep) all properties of the current object to the new one.
        /// Used for arguments (e.g., <see cref="UAClientEngineParameters.HttpsCertificateAcceptancePolicy"/>)
        /// where you would otherwise need to call <see cref="Clone"/> but the declared return type of
        /// <see cref="Clone"/> is not the same as the cloned object is.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private UAClientEngineParameters DeepClone()
        {
            // The copy constructor does the deep copy of the policy, so cloning and copying cannot
            // drift apart.
            return new UAClientEngineParameters(this);
        }
    }
}
