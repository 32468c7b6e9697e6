/*
 * Holds ten boolean switches that select which parts of an OPC UA endpoint description get
 * checked, and how strictly URLs and host names are matched. It also copies, compares and persists
 * these switches. A new instance starts with every switch false, and the OpcCompliance preset
 * turns on only RequireValidDiscoveryUrls and UseStrictUrlMatch. Equality and hashing look at the
 * ten switches alone. Clone goes through DeepClone to the copy constructor. Binary serialization
 * (GetObjectData and the private constructor) and XML persistence (WriteXmlElement and
 * ReadXmlElement) both let the base class handle its state first, then handle the switches under
 * their property names.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Comparing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.Engine.ComTypes;

namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    /// Configures checks on an endpoint description.
    /// </summary>
    [Description("Configures checks on an endpoint description.")]
    [Guid("3681B3FF-FF83-4886-8454-92A274C07191")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof (_UAEndpointDescriptionChecks))]
    [Serializable]
    [Designable]
    [Instances(typeof (UAEndpointDescriptionChecks))]
    [Instances("BriviNex.EasyOpcFactory.UA.Engine.UAEndpointDescriptionChecksInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class UAEndpointDescriptionChecks : Parameters, _UAEndpointDescriptionChecks
    {
        /// <summary>
        /// All ten switches follow the same pattern: an auto-property whose DefaultValue attribute
        /// points at the matching Default constant below, and whose ValidValue attributes list both
        /// false and true. RefreshProperties.All asks a property grid to redraw every property when
        /// this one changes. The DataMember attribute includes the switch in data-contract
        /// serialization.
        /// </summary>
        [DataMember, DisplayName("Check Endpoint URL"), DefaultValue(DefaultCheckEndpointUrl),
         Description("Check the endpoint URL."),
         RefreshProperties(RefreshProperties.All), PropertyBehavior(true), ValidValue(false), ValidValue(true)]
        public bool CheckEndpointUrl { get; set; }

        [DataMember, DisplayName("Check Server Application"), DefaultValue(DefaultCheckServerApplication),
         Description("Check the server application description."),
         RefreshProperties(RefreshProperties.All), PropertyBehavior(true), ValidValue(false), ValidValue(true)]
        public bool CheckServerApplication { get; set; }

        [DataMember, DisplayName("Check Server Certificate"), DefaultValue(DefaultCheckServerCertificate),
         Description("Check the server certificate."),
         RefreshProperties(RefreshProperties.All), PropertyBehavior(true), ValidValue(false), ValidValue(true)]
        public bool CheckServerCertificate { get; set; }

        [DataMember, DisplayName("Check Security Mode"), DefaultValue(DefaultCheckSecurityMode),
         Description("Check the security mode."),
         RefreshProperties(RefreshProperties.All), PropertyBehavior(true), ValidValue(false), ValidValue(true)]
        public bool CheckSecurityMode { get; set; }

        [DataMember, DisplayName("Check Security Policy URI"), DefaultValue(DefaultCheckSecurityPolicyUri),
         Description("Check the security policy URI."),
         RefreshProperties(RefreshProperties.All), PropertyBehavior(true), ValidValue(false), ValidValue(true)]
        public bool CheckSecurityPolicyUri { get; set; }

        [DataMember, DisplayName("Check User Identity Tokens"), DefaultValue(DefaultCheckUserIdentityTokens),
         Description("Check the user identity tokens."),
         RefreshProperties(RefreshProperties.All), PropertyBehavior(true), ValidValue(false), ValidValue(true)]
        public bool CheckUserIdentityTokens { get; set; }

        [DataMember, DisplayName("Check Transport Profile URI"), DefaultValue(DefaultCheckTransportProfileUri),
         Description("Check the transport profile URI."),
         RefreshProperties(RefreshProperties.All), PropertyBehavior(true), ValidValue(false), ValidValue(true)]
        public bool CheckTransportProfileUri { get; set; }

        /// <summary>
        /// This property is still compared in Equals, hashed, copied, serialized and reset like the
        /// other nine, so renaming it means updating every key string that spells
        /// "RequireValidDiscoveryUrls".
        /// </summary>
        [DataMember, DisplayName("Rqeuire Valid Discovery URLs"), DefaultValue(DefaultRequireValidDiscoveryUrls),
         Description("Enforce that the server provides a valid server nonce."),
         RefreshProperties(RefreshProperties.All), PropertyBehavior(true), ValidValue(false), ValidValue(true)]
        public bool RequireValidDiscoveryUrls { get; set; }

        [DataMember, DisplayName("Use Strict URL Match"), DefaultValue(DefaultUseStrictUrlMatch),
         Description("Match URLs strictly."),
         RefreshProperties(RefreshProperties.All), PropertyBehavior(true), ValidValue(false), ValidValue(true)]
        public bool UseStrictUrlMatch { get; set; }

        [DataMember, DisplayName("Require Host Match Certificate"), DefaultValue(DefaultRequireHostMatchCertificate),
         Description("Enforces that the host name in the endpoint URL returned by the server must match with the domain names in the server certificate."),
         RefreshProperties(RefreshProperties.All), PropertyBehavior(true), ValidValue(false), ValidValue(true)]
        public bool RequireHostMatchCertificate { get; set; }

        /// <summary>
        /// Every Default constant is false, which is why Reset's literal false values and the
        /// parameterless constructor agree with these constants. The constants also feed the
        /// DefaultValue attributes and serve as the fallback and default arguments in the XML read
        /// and write methods. Changing one here changes all of those uses, but not Reset or
        /// OpcCompliance, which set literals.
        /// </summary>
        public const bool DefaultCheckEndpointUrl = false;
        public const bool DefaultCheckServerApplication = false;
        public const bool DefaultCheckServerCertificate = false;
        public const bool DefaultCheckSecurityMode = false; 
        public const bool DefaultCheckSecurityPolicyUri = false; 
        public const bool DefaultCheckUserIdentityTokens = false; 
        public const bool DefaultCheckTransportProfileUri = false; 
        public const bool DefaultRequireValidDiscoveryUrls = false;
        public const bool DefaultUseStrictUrlMatch = false; 
        public const bool DefaultRequireHostMatchCertificate = false; 

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAEndpointDescriptionChecks()
        {
            // Puts every switch to false. The auto-properties already start false, so a new
            // instance equals Default and hashes to 0.
            Reset();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAEndpointDescriptionChecks([NotNull] UAEndpointDescriptionChecks endpointDescriptionChecks)
        {
            // If the contract check does not throw on null, the guard below returns before any
            // copy, leaving every switch false. Base-class state is not copied: the base is built
            // by its parameterless constructor, so a clone matches its source only in these ten
            // switches.
            ContractUtils.RequiresNotNull(endpointDescriptionChecks, "endpointDescriptionChecks");
            if (ReferenceEquals(endpointDescriptionChecks, null))
                return;
            CheckEndpointUrl = endpointDescriptionChecks.CheckEndpointUrl;
            CheckServerApplication = endpointDescriptionChecks.CheckServerApplication;
            CheckServerCertificate = endpointDescriptionChecks.CheckServerCertificate;
            CheckSecurityMode = endpointDescriptionChecks.CheckSecurityMode;
            CheckSecurityPolicyUri = endpointDescriptionChecks.CheckSecurityPolicyUri;
            CheckUserIdentityTokens = endpointDescriptionChecks.CheckUserIdentityTokens;
            CheckTransportProfileUri = endpointDescriptionChecks.CheckTransportProfileUri;
            RequireValidDiscoveryUrls = endpointDescriptionChecks.RequireValidDiscoveryUrls;
            UseStrictUrlMatch = endpointDescriptionChecks.UseStrictUrlMatch;
            RequireHostMatchCertificate = endpointDescriptionChecks.RequireHostMatchCertificate;
        }


        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        private UAEndpointDescriptionChecks([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Here the base class restores its own serialized state from info, and this class's
            // flags are read below.
            ContractUtils.RequiresNotNull(info, "info");
            // The key strings must be the same as those written by GetObjectData.
            // SerializationInfo.GetBoolean throws when a key is absent, so data written without
            // one of these keys cannot be read back.
            CheckEndpointUrl = info.GetBoolean("CheckEndpointUrl");
            CheckSecurityMode = info.GetBoolean("CheckSecurityMode");
            CheckSecurityPolicyUri = info.GetBoolean("CheckSecurityPolicyUri");
            CheckServerApplication = info.GetBoolean("CheckServerApplication");
            CheckServerCertificate = info.GetBoolean("CheckServerCertificate");
            CheckTransportProfileUri = info.GetBoolean("CheckTransportProfileUri");
            CheckUserIdentityTokens = info.GetBoolean("CheckUserIdentityTokens");
            RequireHostMatchCertificate = info.GetBoolean("RequireHostMatchCertificate");
            RequireValidDiscoveryUrls = info.GetBoolean("RequireValidDiscoveryUrls");
            UseStrictUrlMatch = info.GetBoolean("UseStrictUrlMatch");
        }

        [NotNull]
        public static UAEndpointDescriptionChecks OpcCompliance
        {
            get
            {
                // Each read of this property builds a fresh instance, so a caller that edits the
                // returned preset does not change what later callers get.
                ContractUtils.EnsuresNotNullResult<UAEndpointDescriptionChecks>();

                // The two true switches make this preset differ from Default. By the hash steps in
                // GetHashCode it hashes to 396: the first eight switches leave 0,
                // RequireValidDiscoveryUrls gives 0*397^1=1, and UseStrictUrlMatch gives
                // 1*397^1=396.
                return new UAEndpointDescriptionChecks()
                {
                    CheckEndpointUrl = false,
                    CheckSecurityMode = false,
                    CheckSecurityPolicyUri = false,
                    CheckServerApplication = false,
                    CheckServerCertificate = false,
                    CheckTransportProfileUri = false,
                    CheckUserIdentityTokens = false,
                    RequireValidDiscoveryUrls = true,
                    UseStrictUrlMatch = true,
                    RequireHostMatchCertificate = false
                };
            }
        }

        [NotNull]
        public static UAEndpointDescriptionChecks Default
        {
            get
            {
                // Like OpcCompliance, this returns a new all-false instance on each read rather
                // than a shared one.
                ContractUtils.EnsuresNotNullResult<UAEndpointDescriptionChecks>();

                return new UAEndpointDescriptionChecks();
            }
        }


        public static bool operator ==([CanBeNull] UAEndpointDescriptionChecks left,
            [CanBeNull] UAEndpointDescriptionChecks right)
        {
            // The static object.Equals returns true when both sides are null and false when only
            // one is. Otherwise it calls the virtual Equals(object) override below, so the
            // operators compare by value and not by reference.
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] UAEndpointDescriptionChecks left,
            [CanBeNull] UAEndpointDescriptionChecks right)
        {
            return !Equals(left, right);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The class is sealed, so this exact-type test accepts only
            // UAEndpointDescriptionChecks instances before the cast to the typed overload.
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAEndpointDescriptionChecks) obj);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public bool Equals([CanBeNull] UAEndpointDescriptionChecks other)
        {
            // Only the ten switches are compared, so two instances that differ only in state held
            // by the base class, such as StandardName, count as equal. The && chain stops at the
            // first switch that differs.
            if (ReferenceEquals(other, null))
                return false;
            return
                (CheckEndpointUrl == other.CheckEndpointUrl) &&
                (CheckSecurityMode == other.CheckSecurityMode) &&
                (CheckSecurityPolicyUri == other.CheckSecurityPolicyUri) &&
                (CheckServerApplication == other.CheckServerApplication) &&
                (CheckServerCertificate == other.CheckServerCertificate) &&
                (CheckTransportProfileUri == other.CheckTransportProfileUri) &&
                (CheckUserIdentityTokens == other.CheckUserIdentityTokens) &&
                (RequireHostMatchCertificate == other.RequireHostMatchCertificate) &&
                (RequireValidDiscoveryUrls == other.RequireValidDiscoveryUrls) &&
                (UseStrictUrlMatch == other.UseStrictUrlMatch);
        }

        public override int GetHashCode()
        {
            // Folds the switches in a fixed order by multiplying by 397 and XOR-ing in
            // bool.GetHashCode, which is 1 for true and 0 for false. The order matters: with only
            // UseStrictUrlMatch true the result is 1, but with only RequireValidDiscoveryUrls true
            // it is 1*397^0=397. Base-class state is left out, in line with Equals.
            int hashCode = 0;
            hashCode = (hashCode*397) ^ CheckEndpointUrl.GetHashCode();
            hashCode = (hashCode*397) ^ CheckSecurityMode.GetHashCode();
            hashCode = (hashCode*397) ^ CheckSecurityPolicyUri.GetHashCode();
            hashCode = (hashCode*397) ^ CheckServerApplication.GetHashCode();
            hashCode = (hashCode*397) ^ CheckServerCertificate.GetHashCode();
            hashCode = (hashCode*397) ^ CheckTransportProfileUri.GetHashCode();
            hashCode = (hashCode*397) ^ CheckUserIdentityTokens.GetHashCode();
            hashCode = (hashCode*397) ^ RequireHostMatchCertificate.GetHashCode();
            hashCode = (hashCode*397) ^ RequireValidDiscoveryUrls.GetHashCode();
            hashCode = (hashCode*397) ^ UseStrictUrlMatch.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Assigns false to all ten switches, the same values as the Default constants, and leaves
        /// base-class state unchanged.
        /// </summary>
        public void Reset()
        {
            CheckEndpointUrl = false;
            CheckServerApplication = false;
            CheckServerCertificate = false;
            CheckSecurityMode = false;
            CheckSecurityPolicyUri = false;
            CheckUserIdentityTokens = false;
            CheckTransportProfileUri = false;
            RequireValidDiscoveryUrls = false;
            UseStrictUrlMatch = false;
            RequireHostMatchCertificate = false;
        }

        [NotNull]
        public override string ToString()
        {
            // Text comes entirely from the base class. It is also what the COM-facing
            // DisplayString returns.
            return base.ToString();
        }

        public override object Clone()
        {
            // The copy is built by the copy constructor, so it carries the ten switches and a
            // freshly built base part.
            return DeepClone();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SecurityCritical]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            // The base writes its entries before the switches. The ten keys written here are the
            // same ones the serialization constructor reads back.
            base.GetObjectData(info, context);
            info.AddValue("CheckEndpointUrl", CheckEndpointUrl);
            info.AddValue("CheckSecurityMode", CheckSecurityMode);
            info.AddValue("CheckSecurityPolicyUri", CheckSecurityPolicyUri);
            info.AddValue("CheckServerApplication", CheckServerApplication);
            info.AddValue("CheckServerCertificate", CheckServerCertificate);
            info.AddValue("CheckTransportProfileUri", CheckTransportProfileUri);
            info.AddValue("CheckUserIdentityTokens", CheckUserIdentityTokens);
            info.AddValue("RequireHostMatchCertificate", RequireHostMatchCertificate);
            info.AddValue("RequireValidDiscoveryUrls", RequireValidDiscoveryUrls);
            info.AddValue("UseStrictUrlMatch", UseStrictUrlMatch);
        }

        string _UAEndpointDescriptionChecks.DisplayString
        {
            // The COM interface gets the same text as ToString.
            get { return ToString(); }
        }

        string _UAEndpointDescriptionChecks.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                // Casting to _Parameters sends both get and set to the base class's implementation
                // of that interface. The name is kept there, and not in this class.
                return ((_Parameters)this).StandardName;
            }
            set { ((_Parameters)this).StandardName = value; }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base elements come first, then the switches in the same order that
            // WriteXmlElement emits them. An XmlReader moves forward only, so reordering one
            // method without the other can misalign the elements. Each read is passed the matching
            // Default constant as its fallback.
            base.ReadXmlElement(reader);
            CheckEndpointUrl = reader.ReadElementContentAsBooleanWithDefault("CheckEndpointUrl", XmlNs, DefaultCheckEndpointUrl);
            CheckSecurityMode = reader.ReadElementContentAsBooleanWithDefault("CheckSecurityMode", XmlNs, DefaultCheckSecurityMode);
            CheckSecurityPolicyUri = reader.ReadElementContentAsBooleanWithDefault("CheckSecurityPolicyUri", XmlNs, DefaultCheckSecurityPolicyUri);
            CheckServerApplication = reader.ReadElementContentAsBooleanWithDefault("CheckServerApplication", XmlNs, DefaultCheckServerApplication);
            CheckServerCertificate = reader.ReadElementContentAsBooleanWithDefault("CheckServerCertificate", XmlNs, DefaultCheckServerCertificate);
            CheckTransportProfileUri = reader.ReadElementContentAsBooleanWithDefault("CheckTransportProfileUri", XmlNs, DefaultCheckTransportProfileUri);
            CheckUserIdentityTokens = reader.ReadElementContentAsBooleanWithDefault("CheckUserIdentityTokens", XmlNs, DefaultCheckUserIdentityTokens);
            RequireHostMatchCertificate = reader.ReadElementContentAsBooleanWithDefault("RequireHostMatchCertificate", XmlNs, DefaultRequireHostMatchCertificate);
            RequireValidDiscoveryUrls = reader.ReadElementContentAsBooleanWithDefault("RequireValidDiscoveryUrls", XmlNs, DefaultRequireValidDiscoveryUrls);
            UseStrictUrlMatch = reader.ReadElementContentAsBooleanWithDefault("UseStrictUrlMatch", XmlNs, DefaultUseStrictUrlMatch);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Writes base elements first, then each switch with its current value and its default,
            // in the order ReadXmlElement expects.
            base.WriteXmlElement(writer);
            writer.WriteElementStringAsBooleanWithDefault("CheckEndpointUrl", XmlNs, CheckEndpointUrl, DefaultCheckEndpointUrl);
            writer.WriteElementStringAsBooleanWithDefault("CheckSecurityMode", XmlNs, CheckSecurityMode, DefaultCheckSecurityMode);
            writer.WriteElementStringAsBooleanWithDefault("CheckSecurityPolicyUri", XmlNs, CheckSecurityPolicyUri, DefaultCheckSecurityPolicyUri);
            writer.WriteElementStringAsBooleanWithDefault("CheckServerApplication", XmlNs, CheckServerApplication, DefaultCheckServerApplication);
            writer.WriteElementStringAsBooleanWithDefault("CheckServerCertificate", XmlNs, CheckServerCertificate, DefaultCheckServerCertificate);
            writer.WriteElementStringAsBooleanWithDefault("CheckTransportProfileUri", XmlNs, CheckTransportProfileUri, DefaultCheckTransportProfileUri);
            writer.WriteElementStringAsBooleanWithDefault("CheckUserIdentityTokens", XmlNs, CheckUserIdentityTokens, DefaultCheckUserIdentityTokens);
            writer.WriteElementStringAsBooleanWithDefault("RequireHostMatchCertificate", XmlNs, RequireHostMatchCertificate, DefaultRequireHostMatchCertificate);
            writer.WriteElementStringAsBooleanWithDefault("RequireValidDiscoveryUrls", XmlNs, RequireValidDiscoveryUrls, DefaultRequireValidDiscoveryUrls);
            writer.WriteElementStringAsBooleanWithDefault("UseStrictUrlMatch", XmlNs, UseStrictUrlMatch, DefaultUseStrictUrlMatch);
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                // Every switch element is read and written in the namespace held by
                // Constants.XmlNs.
                return Constants.XmlNs;
            }
        }


        [NotNull]
        private UAEndpointDescriptionChecks DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UAEndpointDescriptionChecks>();

            // Copying goes through the public copy constructor, so Clone and that constructor
            // always produce the same result.
            return new UAEndpointDescriptionChecks(this);
        }

        /// <summary>
        /// No invariant is stated here, so any combination of the ten switches is accepted.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #region _AutomationObject Members

        Type _UAEndpointDescriptionChecks.GetType()
        {
            // Gives COM clients the runtime type through the interface. It returns the same result
            // as the ordinary GetType.
            return GetType();
        }

        #endregion
    }
}
