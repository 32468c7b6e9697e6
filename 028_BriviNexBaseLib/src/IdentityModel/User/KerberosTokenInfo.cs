/*
 * Models a Kerberos credential choice whose whole state is one NetworkSecurity object held in
 * _networkSecurity, which the invariant requires to be non-null. Configuration, null-ness,
 * equality, hashing and ToString all delegate to that object. CreateSecurityTokenProvider combines
 * it with the policy's service principal name to build a WCF KerberosSecurityTokenProvider.
 * Replacing the object through the NetworkSecurity property raises PropertyChanged, while
 * Deconfigure changes it in place. The object round-trips through the copy constructor behind
 * Clone, through GetObjectData paired with the private deserialization constructor under the key
 * "NetworkSecurity", and through the XML read/write pair, with DefaultNetworkSecurity as the
 * fallback and as the designer Reset/ShouldSerialize reference.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.IdentityModel.Selectors;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using System.Security.Principal;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.IdentityModel.User.ComTypes;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using Contract = System.Diagnostics.Contracts.Contract;

#pragma warning disable 618  // Can be used internally, disable the warnings

namespace BriviNex.BaseLib.IdentityModel.User
{

    #region Class KerberosTokenInfo

    /// <summary>
    /// A Kerberos (issued) token info.
    /// </summary>
    [Designable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_KerberosTokenInfo))]
    [Description("A Kerberos (issued) token info.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Serializable]
    [KnownType(typeof(NetworkSecurity))]
    [Guid("8D78F8AD-55CD-418A-B0D9-1F0F563181CD")]
    [ComVisible(true)]
    [SecuritySafeCritical]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [Testing.Instances("BriviNex.BaseLibFactory.IdentityModel.User.KerberosTokenInfoInstances, BriviNex.BaseLibFactory, Version=" + BuildInfo.PackageVersion + ", Culture=neutral, PublicKeyToken=" + PackageInfo.BriviNexPublicKeyToken)]
    [Testing.Instances(typeof(AnonymousTokenInfo))]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=" + BuildInfo.PackageVersion + ", Culture=neutral, PublicKeyToken=" + PackageInfo.BriviNexPublicKeyToken)]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=" + BuildInfo.PackageVersion + ", Culture=neutral, PublicKeyToken=" + PackageInfo.BriviNexPublicKeyToken)]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=" + BuildInfo.PackageVersion + ", Culture=neutral, PublicKeyToken=" + PackageInfo.BriviNexPublicKeyToken)]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=" + BuildInfo.PackageVersion + ", Culture=neutral, PublicKeyToken=" + PackageInfo.BriviNexPublicKeyToken)]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=" + BuildInfo.PackageVersion + ", Culture=neutral, PublicKeyToken=" + PackageInfo.BriviNexPublicKeyToken)]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=" + BuildInfo.PackageVersion + ", Culture=neutral, PublicKeyToken=" + PackageInfo.BriviNexPublicKeyToken)]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=" + BuildInfo.PackageVersion + ", Culture=neutral, PublicKeyToken=" + PackageInfo.BriviNexPublicKeyToken)]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=" + BuildInfo.PackageVersion + ", Culture=neutral, PublicKeyToken=" + PackageInfo.BriviNexPublicKeyToken)]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=" + BuildInfo.PackageVersion + ", Culture=neutral, PublicKeyToken=" + PackageInfo.BriviNexPublicKeyToken)]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=" + BuildInfo.PackageVersion + ", Culture=neutral, PublicKeyToken=" + PackageInfo.BriviNexPublicKeyToken)]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [CLSCompliant(false)]
    public sealed class KerberosTokenInfo : TokenInfo, _KerberosTokenInfo, INotifyPropertyChanged
    {
        // Chains with a freshly built DefaultNetworkSecurity, so every default instance owns its
        // own settings object.
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public KerberosTokenInfo()
            : this(DefaultNetworkSecurity)
        {
        }

        // Stores the given object itself, not a copy, and raises no PropertyChanged. Later changes
        // the caller makes to that object are therefore seen by this token.
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public KerberosTokenInfo([NotNull] NetworkSecurity networkSecurity)
        {
            // Contract
            // ReSharper disable HeuristicUnreachableCode
            ContractUtils.RequiresNotNull(networkSecurity, "networkSecurity");
            // ReSharper restore HeuristicUnreachableCode

            _networkSecurity = networkSecurity;
        }

        // Copy constructor: it builds a new NetworkSecurity from the source's one through
        // NetworkSecurity's own copy constructor, so the copy and the original do not share a
        // settings object.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public KerberosTokenInfo([NotNull] KerberosTokenInfo kerberosTokenInfo)
            : this(new NetworkSecurity(kerberosTokenInfo.NetworkSecurity))
        {
            // Contract
            // ReSharper disable HeuristicUnreachableCode
            ContractUtils.RequiresNotNull(kerberosTokenInfo, "kerberosTokenInfo");
            // ReSharper restore HeuristicUnreachableCode
        }

        // Binary deserialization constructor; restores the base state and the NetworkSecurity
        // that GetObjectData writes.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private KerberosTokenInfo([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Contract
            // ReSharper disable HeuristicUnreachableCode
            ContractUtils.RequiresNotNull(info, "info");
            // ReSharper restore HeuristicUnreachableCode

            _networkSecurity = (NetworkSecurity)info.GetValue("NetworkSecurity", typeof(NetworkSecurity));
        }

        [NotNull]
        public static NetworkSecurity DefaultNetworkSecurity
        {
            get
            {
                // Each read returns a new NetworkSecurity whose StandardName is the text of
                // WsTrustKnownSecurityKey.KrbToken, so callers can change the result without
                // affecting later reads.
                ContractUtils.EnsuresNotNullResult<NetworkSecurity>();
                // ReSharper disable HeuristicUnreachableCode
                return new NetworkSecurity { StandardName = WsTrustKnownSecurityKey.KrbToken.ToString() };
                // ReSharper restore HeuristicUnreachableCode
            }
        }

        /// <summary>
        /// Singleton value representing a non-configured Kerberos token.
        /// </summary>
        [NotNull]
        public static KerberosTokenInfo NotConfigured
        {
            get
            {
                // Each read builds a new token around a fresh DefaultNetworkSecurity; whether that
                // token reports IsConfigured depends on NetworkSecurity's own rules.
                ContractUtils.EnsuresNotNullResult<KerberosTokenInfo>();
                // ReSharper disable HeuristicUnreachableCode
                return new KerberosTokenInfo();
                // ReSharper restore HeuristicUnreachableCode
            }
        }

        // ReSharper disable MemberHidesStaticFromOuterClass
        public const string DefaultStandardName = @"NotConfigured";
        // ReSharper restore MemberHidesStaticFromOuterClass

        /// <summary>
        /// Called when a property value changes. 
        /// </summary>
        [Description("Occurs when a property value changes.")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        // Uses the same null rules as object.Equals: two nulls are equal and one null is not.
        // Otherwise the NetworkSecurity values are compared through Equals.
        public static bool operator ==([CanBeNull] KerberosTokenInfo left, [CanBeNull] KerberosTokenInfo right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=([CanBeNull] KerberosTokenInfo left, [CanBeNull] KerberosTokenInfo right)
        {
            return !object.Equals(left, right);
        }

        #region Property accessors

        [Browsable(false)]
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("Determines whether Kerberos token is (sufficiently) configured.")]
        [DisplayName("Is Configured")]
        public bool IsConfigured
        {
            // This token holds no flag of its own: configuration is whatever the held
            // NetworkSecurity reports, so Deconfigure changes this value without any assignment in
            // this class.
            get { return NetworkSecurity.IsConfigured; }
        }

        [Browsable(false)]
        [Category("Classification")]
        [DefaultValue(true)]
        [Description("Determines whether this Kerberos token is a null token.")]
        [DisplayName("Is Null")]
        public bool IsNull
        {
            // Read straight from NetworkSecurity as well; IsApplicable rejects the token when this
            // is true.
            get { return (NetworkSecurity.IsNull); }
        }

        [Description("Security settings representing the identity of the token.")]
        [DisplayName("Network Security")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(NetworkSecurity))]
        [ValidValues("BriviNex.BaseLibFactory.Security.NetworkSecurityInstances, BriviNex.BaseLibFactory, Version=" + BuildInfo.PackageVersion + ", Culture=neutral, PublicKeyToken=" + PackageInfo.BriviNexPublicKeyToken)]
        [SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
        [SuppressMessage("BriviNex.Contracts", "CX5111:PropertiesImplementedFromShouldNotHaveInvariant")]
        [DataMember]
        public NetworkSecurity NetworkSecurity
        {
            get
            {
                return _networkSecurity;
            }
            set
            {
                // Assigning the same reference does nothing and raises nothing. A different object
                // that is equal by value is still stored and still raises PropertyChanged.
                if (ReferenceEquals(value,_networkSecurity))
                {
                    return;
                }
                _networkSecurity = value;
                // CallerMemberName fills in "NetworkSecurity" as the property name that
                // subscribers receive.
                OnPropertyChanged();
            }
        }
        [DefaultValue("http://docs.oasis-open.org/wss/oasis-wss-kerberos-token-profile-1.1")]
        [DisplayName("Token Profile")]
        public override string TokenProfile
        {
            // A fixed Kerberos token profile identifier, identical to the DefaultValue attribute
            // so designers treat it as unchanged.
            get { return "http://docs.oasis-open.org/wss/oasis-wss-kerberos-token-profile-1.1"; }
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [CLSCompliant(false)]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SecuritySafeCritical]
        public override SecurityTokenProvider CreateSecurityTokenProvider(TokenInfoPolicy tokenInfoPolicy)
        {
            // Refuses to build a provider while NetworkSecurity reports the token as not
            // configured.
            if (!IsConfigured)
            {
                throw new InvalidOperationException(Resource1.KerberosTokenInfo_CreateSecurityTokenProvider_NotConfigured);
            }

            // The policy is dereferenced here, so a null policy fails at this line; its service
            // principal name identifies the target service for the Kerberos ticket.
            string servicePrincipalName = tokenInfoPolicy.ServicePrincipalName;
            // When the custom-credential flag is set, the provider receives
            // NetworkSecurity.NetworkCredential. Otherwise the two-argument constructor is used
            // with no explicit credential. Both paths request impersonation-level tokens.
            if (NetworkSecurity.CustomNetworkCredential)
            {
                return new KerberosSecurityTokenProvider(servicePrincipalName, TokenImpersonationLevel.Impersonation,
                    NetworkSecurity.NetworkCredential);
            }
            return new KerberosSecurityTokenProvider(servicePrincipalName, TokenImpersonationLevel.Impersonation);
        }

        #endregion

        #region Public methods

        public void Deconfigure()
        {
             // Changes the held object in place. The reference is unchanged, so the
             // NetworkSecurity setter is not involved and this class raises no PropertyChanged.
             NetworkSecurity.Deconfigure();
        }
        #endregion

        #region Overrides of TokenInfo

        // Exact-type match followed by comparison of the NetworkSecurity values; base-class state
        // does not take part.
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return Equals((KerberosTokenInfo)obj);
        }

        public override int GetHashCode()
        {
            int result = 0;
            // With result starting at 0, 0 * 397 is 0 and 0 ^ h is h, so the hash equals
            // NetworkSecurity.GetHashCode(). This stays consistent with the typed Equals, which
            // compares the same object.
            result = (result * 397) ^ NetworkSecurity.GetHashCode();
            return result;
        }

        public override bool IsApplicable(TokenInfoPolicy tokenInfoPolicy)
        {
            // Requires both the base check and a NetworkSecurity that is not null-valued.
            return base.IsApplicable(tokenInfoPolicy) && (!IsNull);
        }

        public override string ToString()
        {
            // Gives "Kerberos(NetworkSecurity=...)" with the settings' own ToString text when
            // configured, and "Kerberos(NotConfigured)" otherwise.
            return string.Format(CultureInfo.CurrentCulture, "Kerberos({0})", IsConfigured ? "NetworkSecurity=" + NetworkSecurity : DefaultStandardName);
        }

        string _KerberosTokenInfo.DisplayString
        {
            // COM display text is exactly the ToString result.
            get { return ToString(); }
        }

        string _KerberosTokenInfo.StandardName
        {
            get
            {
                // Falls back to DefaultStandardName ("NotConfigured") when Naming.Standard is
                // null, so COM callers always get a string. The setter routes through the explicit
                // _Parameters StandardName.
                ContractUtils.EnsuresNotNullResult<string>();
                // ReSharper disable HeuristicUnreachableCode
                return Naming.Standard ?? DefaultStandardName;
                // ReSharper restore HeuristicUnreachableCode
            }
            set { ((_Parameters)this).StandardName = value; }
        }

        public override object Clone()
        {
            // Returns the copy from DeepClone, which has its own NetworkSecurity object.
            return DeepClone();
        }

        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Contract
            // ReSharper disable HeuristicUnreachableCode
            NoContract.RequiresNotNull(info, "info");
            // ReSharper restore HeuristicUnreachableCode

            base.GetObjectData(info, context);
            // Writes the base state first and then the settings object under "NetworkSecurity",
            // the key the deserialization constructor reads back and casts. For binary
            // serialization to succeed, the NetworkSecurity object must itself be serializable.
            info.AddValue("NetworkSecurity", NetworkSecurity);
        }

        protected override string GetDefaultStandardName()
        {
            // Reports "NotConfigured" as this type's default standard name.
            return DefaultStandardName;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            // NOTE: Always use Deserialize methods with default, in order to support versioning

            base.ReadXmlElement(reader);
            // Reads the base elements first, matching the write order. It then assigns through the
            // property with a fresh DefaultNetworkSecurity as the fallback, so PropertyChanged
            // subscribers see the loaded value.
            NetworkSecurity = reader.DeserializeWithDefault<NetworkSecurity>("NetworkSecurity", XmlNs, DefaultNetworkSecurity);
        }  

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // NOTE: Always use SerializeWithDefault methods, in order to support versioning

            base.WriteXmlElement(writer);
            // The element name and namespace must stay the same as those ReadXmlElement reads; a
            // fresh DefaultNetworkSecurity is passed as the default.
            writer.SerializeWithDefault("NetworkSecurity", XmlNs, NetworkSecurity, DefaultNetworkSecurity);
        }  

        [NotNull]
        private string XmlNs
        {
            get
            {
                // The namespace comes from the latest Kerberos serialization format and is shared
                // by reading and writing.
                ContractUtils.EnsuresNotNullResult<string>();
                // ReSharper disable HeuristicUnreachableCode
                return KerberosTokenInfoSerializationFormat.Latest.LatestXmlNamespace;
                // ReSharper restore HeuristicUnreachableCode
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private KerberosTokenInfo DeepClone()
        {
            // Built through the copy constructor, so the clone and this token hold separate
            // NetworkSecurity objects.
            ContractUtils.EnsuresNotNullResult<KerberosTokenInfo>();
            // ReSharper disable HeuristicUnreachableCode
            return new KerberosTokenInfo(this);
            // ReSharper restore HeuristicUnreachableCode
        }

        // Compares the settings with object.Equals, so equality rests on NetworkSecurity's own
        // Equals; Equals(object) has already ruled out null and type mismatch.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private bool Equals([NotNull] KerberosTokenInfo other)
        {
            // Contract
            // ReSharper disable HeuristicUnreachableCode
            ContractUtils.RequiresNotNull(other, "other");
            // ReSharper restore HeuristicUnreachableCode

            return
                object.Equals(NetworkSecurity, other.NetworkSecurity);
        }

        #endregion

        #region Private methods

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Code Contracts invariant stating that the backing field is non-null whenever a
            // public member of this object returns, when invariant checking is enabled.
            Contract.Invariant(_networkSecurity != null);
        }

        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        private void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null)
        {
            // Copying the delegate to a local first means that a handler removed on another thread
            // between the null check and the call cannot cause a NullReferenceException.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        // Designer tooling finds this by its Reset-plus-property name to restore the default;
        // assigning through the property raises PropertyChanged.
        private void ResetNetworkSecurity()
        {
            NetworkSecurity = DefaultNetworkSecurity;
        }

        private bool ShouldSerializeNetworkSecurity()
        {
            // Found by name alongside ResetNetworkSecurity; it compares the current value with a
            // newly built default, and a true result tells the designer to persist the property.
            return (NetworkSecurity != DefaultNetworkSecurity);
        }

        #endregion

        #region Fields

        // Backing store for the NetworkSecurity property, hidden from the debugger so the value
        // appears only once, under the property.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private NetworkSecurity _networkSecurity;

        #endregion

        #region Explicit implementation of _KerberosTokenInfo

        Type _KerberosTokenInfo.GetType()
        {
            // Exposes the runtime type to COM clients through the interface.
            return GetType();
        }

        #endregion

    }

    #endregion

}
