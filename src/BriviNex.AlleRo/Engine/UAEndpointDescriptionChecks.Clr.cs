/*
 * Holds ten boolean switches that configure checks on an endpoint description, plus stricter
 * matching rules applied during those checks. A new instance starts with every switch false
 * through Reset, and the static presets build fresh objects on each access. Each switch passes
 * through the same set of paths: the copy constructor, binary serialization (GetObjectData paired
 * with the private deserializing constructor), XML reading and writing, and equality and hashing.
 * Every path calls into the Parameters base first and then handles the flags, so adding a switch
 * means updating each of these paths with the same name key.
 */
namespace BriviNex.EasyOpc.UA.Engine
{
    #region Using Directives

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Testing;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Xml;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Utilities.Internal;
    using BriviNex.BaseLib.Xml.Extensions;

    #endregion

    /// <summary>
    /// Sealed so that Equals can compare exact runtime types without breaking symmetry.
    /// ClassInterfaceType.None with ComDefaultInterface means COM clients see only the
    /// _UAEndpointDescriptionChecks members. The ExpandableObjectConverter lets a property grid
    /// expand the object to show each flag. Serializable works together with the private
    /// SerializationInfo constructor and the GetObjectData override.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(ComTypes._UAEndpointDescriptionChecks))]
    [ComVisible(true)]
    [Description("Configures checks on an endpoint description.")]
    [DesignableAttribute]
    [DisplayName("OPC-UA Endpoint Description Checks")]
    [Guid("3681B3FF-FF83-4886-8454-92A274C07191")]
    [Instances(typeof(UAEndpointDescriptionChecks))]
    [Instances("BriviNex.EasyOpcFactory.UA.Engine.UAEndpointDescriptionChecksInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Serializable]
    public sealed class UAEndpointDescriptionChecks :
        Parameters,
        ComTypes._UAEndpointDescriptionChecks
    {
        #region Declaration of properties - checks
        /// <summary>
        /// The DefaultValue attribute reads the same constant that Reset assigns and that
        /// ReadXmlElement falls back to. Changing a default therefore only needs the constant
        /// changed. The two ValidValue attributes list both possible values of the flag.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.Description("Check the endpoint URL.")]
        [System.ComponentModel.DisplayName("Check Endpoint URL")]
        [PropertyBehavior(true)]
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        [DefaultValue(DefaultCheckEndpointUrl)]
        public bool CheckEndpointUrl { get; set; }

        /// <summary>
        /// Set to true by the OpcCompliance preset and false by Reset, like the other Check flags.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.Description("Check the server application description.")]
        [System.ComponentModel.DisplayName("Check Server Application")]
        [PropertyBehavior(true)]
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        [DefaultValue(DefaultCheckServerApplication)]
        public bool CheckServerApplication { get; set; }

        /// <summary>
        /// Like every flag here, it is copied, serialized, compared and hashed under its property
        /// name. Renaming it changes the SerializationInfo key and the XML element name.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.Description("Check the server certificate.")]
        [System.ComponentModel.DisplayName("Check Server Certificate")]
        [PropertyBehavior(true)]
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        [DefaultValue(DefaultCheckServerCertificate)]
        public bool CheckServerCertificate { get; set; }

        /// <summary>
        /// Set by OpcCompliance. Its default constant is false, so a plain new instance leaves it
        /// off.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.Description("Check the security mode.")]
        [System.ComponentModel.DisplayName("Check Security Mode")]
        [PropertyBehavior(true)]
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        [DefaultValue(DefaultCheckSecurityMode)]
        public bool CheckSecurityMode { get; set; }

        /// <summary>
        /// Set by OpcCompliance. Read and written in XML third, right after CheckSecurityMode.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.Description("Check the security policy URI.")]
        [System.ComponentModel.DisplayName("Check Security Policy URI")]
        [PropertyBehavior(true)]
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        [DefaultValue(DefaultCheckSecurityPolicyUri)]
        public bool CheckSecurityPolicyUri { get; set; }

        /// <summary>
        /// Set by OpcCompliance. Read and written in XML seventh, just before the two Require
        /// flags.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.Description("Check the user identity tokens.")]
        [System.ComponentModel.DisplayName("Check User Identity Tokens")]
        [PropertyBehavior(true)]
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        [DefaultValue(DefaultCheckUserIdentityTokens)]
        public bool CheckUserIdentityTokens { get; set; }

        /// <summary>
        /// Set by OpcCompliance. Read and written in XML sixth, after CheckServerCertificate.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.Description("Check the transport profile URI.")]
        [System.ComponentModel.DisplayName("Check Transport Profile URI")]
        [PropertyBehavior(true)]
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        [DefaultValue(DefaultCheckTransportProfileUri)]
        public bool CheckTransportProfileUri { get; set; }

        /// <summary>
        /// Not set by the OpcCompliance preset, so it stays false there unless a caller turns it
        /// on.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.Description("Enforces that the host name in the endpoint URL returned by the server must match with the domain names in the server certificate.")]
        [System.ComponentModel.DisplayName("Require Host Match Certificate")]
        [PropertyBehavior(true)]
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        [DefaultValue(DefaultRequireHostMatchCertificate)]
        public bool RequireHostMatchCertificate { get; set; }

        /// <summary>
        /// Unlike RequireHostMatchCertificate, the OpcCompliance preset turns this flag on.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.Description("Enforce that the server provides a valid server nonce.")]
        [System.ComponentModel.DisplayName("Require Valid Discovery URLs")]
        [PropertyBehavior(true)]
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        [DefaultValue(DefaultRequireValidDiscoveryUrls)]
        public bool RequireValidDiscoveryUrls { get; set; }

        /// <summary>
        /// Left false by both presets. It is the last flag in every serialization, equality and
        /// hash sequence, so it is mixed into the hash without a final multiply.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.Description("Match URLs strictly.")]
        [System.ComponentModel.DisplayName("Use Strict URL Match")]
        [PropertyBehavior(true)]
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [ValidValue(false)]
        [ValidValue(true)]
        [DefaultValue(DefaultUseStrictUrlMatch)]
        public bool UseStrictUrlMatch { get; set; }

        #endregion

        #region Declaration of static convenience properties

        /// <summary>
        /// Gets an object with default property values.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAEndpointDescriptionChecks Default { get { return new UAEndpointDescriptionChecks(); } }

        /// <summary>
        /// A new object is built on every access, so a caller can change the returned flags without
        /// affecting later callers. The constructor's Reset first sets all ten flags false, and the
        /// initializer then turns eight of them on. RequireHostMatchCertificate and
        /// UseStrictUrlMatch stay false.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAEndpointDescriptionChecks OpcCompliance { get { return new UAEndpointDescriptionChecks() { CheckEndpointUrl = true, CheckSecurityMode = true, CheckSecurityPolicyUri = true, CheckServerApplication = true, CheckServerCertificate = true, CheckTransportProfileUri = true, CheckUserIdentityTokens = true, RequireValidDiscoveryUrls = true }; } }

        #endregion

        #region Declaration of constructors
        /// <summary>
        /// Initializes a new <see cref="UAEndpointDescriptionChecks"/> with default properties.
        /// </summary>
        public UAEndpointDescriptionChecks()
        {
            // Only the ten flags are set here. Any base Parameters state comes from the base
            // default constructor.
            Reset();
        }

        /// <summary>
        /// Copy constructor. It copies the base state and all ten flags, and throws when the source
        /// is null. DeepClone relies on it, so a new flag must be added here too.
        /// </summary>
        public UAEndpointDescriptionChecks([NotNull] UAEndpointDescriptionChecks endpointDescriptionChecks)
            : base(Always.PassThroughNonNull(endpointDescriptionChecks, nameof(endpointDescriptionChecks)))
        {
            Always.RequiresNotNull(endpointDescriptionChecks, nameof(endpointDescriptionChecks));

            // All flags are plain bools, so this per-field copy gives a fully independent object.
            // The copy constructor therefore serves as the deep clone.
            CheckEndpointUrl = endpointDescriptionChecks.CheckEndpointUrl;
            CheckServerApplication = endpointDescriptionChecks.CheckServerApplication;
            CheckSecurityMode = endpointDescriptionChecks.CheckSecurityMode;
            CheckSecurityPolicyUri = endpointDescriptionChecks.CheckSecurityPolicyUri;
            CheckServerCertificate = endpointDescriptionChecks.CheckServerCertificate;
            CheckTransportProfileUri = endpointDescriptionChecks.CheckTransportProfileUri;
            CheckUserIdentityTokens = endpointDescriptionChecks.CheckUserIdentityTokens;
            RequireHostMatchCertificate = endpointDescriptionChecks.RequireHostMatchCertificate;
            RequireValidDiscoveryUrls = endpointDescriptionChecks.RequireValidDiscoveryUrls;
            UseStrictUrlMatch = endpointDescriptionChecks.UseStrictUrlMatch;
        }

        /// <summary>
        /// Called by the binary formatter to rebuild an instance. Each key is the nameof string
        /// that GetObjectData wrote. SerializationInfo.GetBoolean throws when a key is absent, so a
        /// stream written without one of these ten entries cannot be read back.
        /// </summary>
        private UAEndpointDescriptionChecks([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            CheckEndpointUrl = info.GetBoolean(nameof(CheckEndpointUrl));
            CheckServerApplication = info.GetBoolean(nameof(CheckServerApplication));
            CheckSecurityMode = info.GetBoolean(nameof(CheckSecurityMode));
            CheckSecurityPolicyUri = info.GetBoolean(nameof(CheckSecurityPolicyUri));
            CheckServerCertificate = info.GetBoolean(nameof(CheckServerCertificate));
            CheckTransportProfileUri = info.GetBoolean(nameof(CheckTransportProfileUri));
            CheckUserIdentityTokens = info.GetBoolean(nameof(CheckUserIdentityTokens));
            RequireHostMatchCertificate = info.GetBoolean(nameof(RequireHostMatchCertificate));
            RequireValidDiscoveryUrls = info.GetBoolean(nameof(RequireValidDiscoveryUrls));
            UseStrictUrlMatch = info.GetBoolean(nameof(UseStrictUrlMatch));
        }
        #endregion

        #region Declaration of default values of properties
        /// <summary>
        /// These are public const fields, so their values are compiled into any calling assembly.
        /// Changing one requires rebuilding the callers as well as this class.
        /// </summary>
        public const bool DefaultCheckEndpointUrl = false;

        public const bool DefaultCheckServerApplication = false;

        public const bool DefaultCheckServerCertificate = false;

        public const bool DefaultCheckSecurityMode = false;

        public const bool DefaultCheckSecurityPolicyUri = false;

        public const bool DefaultCheckUserIdentityTokens = false;

        public const bool DefaultCheckTransportProfileUri = false;

        public const bool DefaultRequireHostMatchCertificate = false;

        public const bool DefaultRequireValidDiscoveryUrls = false;

        public const bool DefaultUseStrictUrlMatch = false;

        #endregion

        #region Declaration of operators
        /// <summary>
        /// The static object.Equals used here returns true for two nulls and false when only one
        /// side is null. Otherwise it calls the virtual Equals override below, so the operator
        /// never dereferences null.
        /// </summary>
        public static bool operator ==([CanBeNull] UAEndpointDescriptionChecks left, [CanBeNull] UAEndpointDescriptionChecks right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Defined as the exact negation of operator ==, so the two can never disagree.
        /// </summary>
        public static bool operator !=([CanBeNull] UAEndpointDescriptionChecks left, [CanBeNull] UAEndpointDescriptionChecks right)
        {
            return !Equals(left, right);
        }
        #endregion

        #region Implementation of standard interfaces
        #region System.Object overrides
        /// <summary>
        /// Handles null and identity first, then requires the exact same runtime type before
        /// delegating to the typed overload.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, null))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;

            return Equals((UAEndpointDescriptionChecks)obj);
        }

        /// <summary>
        /// The typed overload does not check for reference identity. Comparing an instance with
        /// itself therefore runs the full base and flag comparison, which still returns true.
        /// </summary>
        public bool Equals([CanBeNull] UAEndpointDescriptionChecks other)
        {
            if (ReferenceEquals(other, null))
                return false;

            // Compares the base state and the ten flags. GetHashCode also mixes in the base hash,
            // so keep the two methods in step when adding a flag.
            return base.Equals(other)
            && CheckEndpointUrl == other.CheckEndpointUrl
            && CheckSecurityMode == other.CheckSecurityMode
            && CheckSecurityPolicyUri == other.CheckSecurityPolicyUri
            && CheckServerApplication == other.CheckServerApplication
            && CheckServerCertificate == other.CheckServerCertificate
            && CheckTransportProfileUri == other.CheckTransportProfileUri
            && CheckUserIdentityTokens == other.CheckUserIdentityTokens
            && RequireHostMatchCertificate == other.RequireHostMatchCertificate
            && RequireValidDiscoveryUrls == other.RequireValidDiscoveryUrls
            && UseStrictUrlMatch == other.UseStrictUrlMatch;

        }

        /// <summary>
        /// Starts from the base hash and, for each flag in turn, multiplies the running value by
        /// 397 and XORs in the flag's hash. The flag hash is 1 for true and 0 for false. For
        /// example, with a base hash of 0 and only RequireValidDiscoveryUrls true, the value
        /// becomes 1, then 397 after the final multiply, then 397 ^ 0 = 397. With only
        /// UseStrictUrlMatch true the result is 1, so different flag positions give different
        /// hashes. Overflow wraps around in the default unchecked context.
        /// </summary>
        public override int GetHashCode()
        {
            return ((((((((((
            ((((((((((
            base.GetHashCode() * 397)
                ^ CheckEndpointUrl.GetHashCode()) * 397)
                ^ CheckSecurityMode.GetHashCode()) * 397)
                ^ CheckSecurityPolicyUri.GetHashCode()) * 397)
                ^ CheckServerApplication.GetHashCode()) * 397)
                ^ CheckServerCertificate.GetHashCode()) * 397)
                ^ CheckTransportProfileUri.GetHashCode()) * 397)
                ^ CheckUserIdentityTokens.GetHashCode()) * 397)
                ^ RequireHostMatchCertificate.GetHashCode()) * 397)
                ^ RequireValidDiscoveryUrls.GetHashCode()) * 397)
                ^ UseStrictUrlMatch.GetHashCode());
        }
        #endregion

        #region Resetting
        /// <summary>
        /// Resets all properties so that they return default values.
        /// </summary>
        public void Reset()
        {
            // Touches only the ten flags. Base Parameters state is left as it was, so calling
            // Reset on a configured instance does not clear the base properties.
            CheckEndpointUrl = DefaultCheckEndpointUrl;
            CheckSecurityMode = DefaultCheckSecurityMode;
            CheckSecurityPolicyUri = DefaultCheckSecurityPolicyUri;
            CheckServerApplication = DefaultCheckServerApplication;
            CheckServerCertificate = DefaultCheckServerCertificate;
            CheckTransportProfileUri = DefaultCheckTransportProfileUri;
            CheckUserIdentityTokens = DefaultCheckUserIdentityTokens;
            RequireHostMatchCertificate = DefaultRequireHostMatchCertificate;
            RequireValidDiscoveryUrls = DefaultRequireValidDiscoveryUrls;
            UseStrictUrlMatch = DefaultUseStrictUrlMatch;
        }
        #endregion

        #region System.Object overrides
        /// <summary>
        /// Gives no flag details of its own. The COM DisplayString below returns this same text.
        /// </summary>
        [NotNull]
        public override string ToString()
        {
            return base.ToString();
        }
        #endregion

        #region System.ICloneable implementation
        /// <summary>
        /// Goes through the copy constructor, so the clone carries both the base state and all ten
        /// flags.
        /// </summary>
        public override object Clone()
        {
            return DeepClone();
        }
        #endregion

        #region System.Runtime.Serialization.ISerializable implementation
        /// <summary>
        /// Writes the base state first, then one entry per flag keyed by its property name. The
        /// private constructor reads each entry back by the same key. The write order differs from
        /// the read order, but that is harmless because SerializationInfo looks values up by name.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);

            info.AddValue(nameof(CheckEndpointUrl), CheckEndpointUrl);
            info.AddValue(nameof(CheckSecurityMode), CheckSecurityMode);
            info.AddValue(nameof(CheckSecurityPolicyUri), CheckSecurityPolicyUri);
            info.AddValue(nameof(CheckServerApplication), CheckServerApplication);
            info.AddValue(nameof(CheckServerCertificate), CheckServerCertificate);
            info.AddValue(nameof(CheckTransportProfileUri), CheckTransportProfileUri);
            info.AddValue(nameof(CheckUserIdentityTokens), CheckUserIdentityTokens);
            info.AddValue(nameof(RequireHostMatchCertificate), RequireHostMatchCertificate);
            info.AddValue(nameof(RequireValidDiscoveryUrls), RequireValidDiscoveryUrls);
            info.AddValue(nameof(UseStrictUrlMatch), UseStrictUrlMatch);
        }
        #endregion

        #region COM-visible Interface Implementations

        /// <summary>
        /// Gives COM clients the same text as ToString.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UAEndpointDescriptionChecks.DisplayString => ToString();

        /// <summary>
        /// Forwards to the base class's explicit _Parameters implementation, so both COM interfaces
        /// read and write the same value. IgnoreDataMember keeps it out of data-contract
        /// serialization.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string ComTypes._UAEndpointDescriptionChecks.StandardName
        {
            get { return ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName; }
            set { ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value; }
        }

        /// <summary>
        /// Returns the runtime type, which is always UAEndpointDescriptionChecks because the class
        /// is sealed.
        /// </summary>
        Type ComTypes._UAEndpointDescriptionChecks.GetType()
        {
            return base.GetType();
        }

        #endregion
        #endregion

        #region Implementation

        /// <summary>
        /// Reads the base element content first, then the ten flags in the same order that
        /// WriteXmlElement writes them, all in the XmlNs namespace. Each call is given the matching
        /// default constant as its fallback value. Keep this list and the writer's list in the same
        /// sequence and under the same names.
        /// </summary>
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            CheckEndpointUrl = reader.ReadElementContentAsBooleanWithDefault(nameof(CheckEndpointUrl), XmlNs, DefaultCheckEndpointUrl);
            CheckSecurityMode = reader.ReadElementContentAsBooleanWithDefault(nameof(CheckSecurityMode), XmlNs, DefaultCheckSecurityMode);
            CheckSecurityPolicyUri = reader.ReadElementContentAsBooleanWithDefault(nameof(CheckSecurityPolicyUri), XmlNs, DefaultCheckSecurityPolicyUri);
            CheckServerApplication = reader.ReadElementContentAsBooleanWithDefault(nameof(CheckServerApplication), XmlNs, DefaultCheckServerApplication);
            CheckServerCertificate = reader.ReadElementContentAsBooleanWithDefault(nameof(CheckServerCertificate), XmlNs, DefaultCheckServerCertificate);
            CheckTransportProfileUri = reader.ReadElementContentAsBooleanWithDefault(nameof(CheckTransportProfileUri), XmlNs, DefaultCheckTransportProfileUri);
            CheckUserIdentityTokens = reader.ReadElementContentAsBooleanWithDefault(nameof(CheckUserIdentityTokens), XmlNs, DefaultCheckUserIdentityTokens);
            RequireHostMatchCertificate = reader.ReadElementContentAsBooleanWithDefault(nameof(RequireHostMatchCertificate), XmlNs, DefaultRequireHostMatchCertificate);
            RequireValidDiscoveryUrls = reader.ReadElementContentAsBooleanWithDefault(nameof(RequireValidDiscoveryUrls), XmlNs, DefaultRequireValidDiscoveryUrls);
            UseStrictUrlMatch = reader.ReadElementContentAsBooleanWithDefault(nameof(UseStrictUrlMatch), XmlNs, DefaultUseStrictUrlMatch);
        }

        /// <summary>
        /// Writes the base content first, then the ten flags in the order ReadXmlElement expects,
        /// passing each flag's default constant alongside its current value.
        /// </summary>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            writer.WriteElementStringAsBooleanWithDefault(nameof(CheckEndpointUrl), XmlNs, CheckEndpointUrl, DefaultCheckEndpointUrl);
            writer.WriteElementStringAsBooleanWithDefault(nameof(CheckSecurityMode), XmlNs, CheckSecurityMode, DefaultCheckSecurityMode);
            writer.WriteElementStringAsBooleanWithDefault(nameof(CheckSecurityPolicyUri), XmlNs, CheckSecurityPolicyUri, DefaultCheckSecurityPolicyUri);
            writer.WriteElementStringAsBooleanWithDefault(nameof(CheckServerApplication), XmlNs, CheckServerApplication, DefaultCheckServerApplication);
            writer.WriteElementStringAsBooleanWithDefault(nameof(CheckServerCertificate), XmlNs, CheckServerCertificate, DefaultCheckServerCertificate);
            writer.WriteElementStringAsBooleanWithDefault(nameof(CheckTransportProfileUri), XmlNs, CheckTransportProfileUri, DefaultCheckTransportProfileUri);
            writer.WriteElementStringAsBooleanWithDefault(nameof(CheckUserIdentityTokens), XmlNs, CheckUserIdentityTokens, DefaultCheckUserIdentityTokens);
            writer.WriteElementStringAsBooleanWithDefault(nameof(RequireHostMatchCertificate), XmlNs, RequireHostMatchCertificate, DefaultRequireHostMatchCertificate);
            writer.WriteElementStringAsBooleanWithDefault(nameof(RequireValidDiscoveryUrls), XmlNs, RequireValidDiscoveryUrls, DefaultRequireValidDiscoveryUrls);
            writer.WriteElementStringAsBooleanWithDefault(nameof(UseStrictUrlMatch), XmlNs, UseStrictUrlMatch, DefaultUseStrictUrlMatch);
        }

        /// <summary>
        /// Recomputed on each access from the object's data-contract namespace. Reading and writing
        /// both use it, so elements written by this class are looked up under the same namespace
        /// when read back.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

        /// <summary>
        /// Private and used only by Clone. Because it goes through the copy constructor, any new
        /// flag must also be copied there for clones to carry it.
        /// </summary>
        [NotNull]
        private UAEndpointDescriptionChecks DeepClone()
        {
            return new UAEndpointDescriptionChecks(this);
        }

        #endregion
    }
}
