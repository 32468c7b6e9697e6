/*
 * Models an anonymous credential choice in the token-info hierarchy, whose only own state is the
 * IsConfigured flag. That flag drives equality, hashing, ToString and applicability (IsNull is its
 * negation). It also decides whether CreateSecurityTokenProvider throws or returns null. The flag
 * round-trips through three paths: the copy constructor used by Clone; GetObjectData paired with
 * the private deserialization constructor under the key "IsConfigured"; and
 * ReadXmlElement/WriteXmlElement, which each handle base state first and then one element in the
 * XmlNs namespace. COM clients reach StandardName, DisplayString and GetType through the
 * explicitly implemented _AnonymousTokenInfo interface.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IdentityModel.Selectors;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.IdentityModel.User.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

#pragma warning disable 618  // Can be used internally, disable the warnings

namespace BriviNex.BaseLib.IdentityModel.User
{
    #region Class AnonymousTokenInfo

    /// <summary>
    /// An anonymous token info.
    /// </summary>
    [Designable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_AnonymousTokenInfo))]
    [Description("An anonymous token info.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Serializable]
    [Guid("64D7A89F-8DA0-4339-8C65-A27474C547B6")]
    [ComVisible(true)]
    [SecuritySafeCritical]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [Testing.Instances("BriviNex.BaseLibFactory.IdentityModel.User.AnonymousTokenInfoInstances, BriviNex.BaseLibFactory, Version=" + BuildInfo.PackageVersion + ", Culture=neutral, PublicKeyToken=" + PackageInfo.BriviNexPublicKeyToken)]
    [Testing.Instances(typeof(AnonymousTokenInfo))]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=" + BuildInfo.PackageVersion + ", Culture=neutral, PublicKeyToken=" + PackageInfo.BriviNexPublicKeyToken)]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=" + BuildInfo.PackageVersion + ", Culture=neutral, PublicKeyToken=" + PackageInfo.BriviNexPublicKeyToken)]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=" + BuildInfo.PackageVersion + ", Culture=neutral, PublicKeyToken=" + PackageInfo.BriviNexPublicKeyToken)]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=" + BuildInfo.PackageVersion + ", Culture=neutral, PublicKeyToken=" + PackageInfo.BriviNexPublicKeyToken)]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=" + BuildInfo.PackageVersion + ", Culture=neutral, PublicKeyToken=" + PackageInfo.BriviNexPublicKeyToken)]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=" + BuildInfo.PackageVersion + ", Culture=neutral, PublicKeyToken=" + PackageInfo.BriviNexPublicKeyToken)]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=" + BuildInfo.PackageVersion + ", Culture=neutral, PublicKeyToken=" + PackageInfo.BriviNexPublicKeyToken)]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=" + BuildInfo.PackageVersion + ", Culture=neutral, PublicKeyToken=" + PackageInfo.BriviNexPublicKeyToken)]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=" + BuildInfo.PackageVersion + ", Culture=neutral, PublicKeyToken=" + PackageInfo.BriviNexPublicKeyToken)]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    public sealed class AnonymousTokenInfo : TokenInfo, _AnonymousTokenInfo
    {
        // Chains to the Boolean constructor with true, so a default-constructed instance has the
        // same flag as DefaultIsConfigured and the DefaultValue attribute on IsConfigured.
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AnonymousTokenInfo()
            : this(true)
        {
        }

        // Copy constructor used by DeepClone; it copies only IsConfigured, the one value this
        // class adds and the only one its Equals compares.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AnonymousTokenInfo([NotNull] AnonymousTokenInfo anonymousTokenInfo)
        {
            // Contract
            // ReSharper disable HeuristicUnreachableCode
            ContractUtils.RequiresNotNull(anonymousTokenInfo, "anonymousTokenInfo");
            // ReSharper restore HeuristicUnreachableCode

            IsConfigured = anonymousTokenInfo.IsConfigured;
        }

        // True gives a usable anonymous identity. False gives a null token that IsApplicable
        // rejects and for which CreateSecurityTokenProvider throws.
        public AnonymousTokenInfo(bool isConfigured)
        {
            // ReSharper disable DoNotCallOverridableMethodsInConstructor
            IsConfigured = isConfigured;
            // ReSharper restore DoNotCallOverridableMethodsInConstructor
        }

        // Binary deserialization constructor; the base constructor restores the inherited state,
        // and the "IsConfigured" value that GetObjectData writes is read back here.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private AnonymousTokenInfo([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Contract
            // ReSharper disable HeuristicUnreachableCode
            ContractUtils.RequiresNotNull(info, "info");
            // ReSharper restore HeuristicUnreachableCode

            IsConfigured = info.GetBoolean("IsConfigured");
        }

        /// <summary>
        /// Singleton value representing a configured (non-default) anonymous token.
        /// </summary>
        [NotNull]
        public static AnonymousTokenInfo Configured
        {
            get
            {
                // A new instance is built on every read, so two reads are equal by Equals and ==
                // but are distinct objects, and changing one leaves the other alone.
                ContractUtils.EnsuresNotNullResult<AnonymousTokenInfo>();
                // ReSharper disable HeuristicUnreachableCode
                return new AnonymousTokenInfo(true);
                // ReSharper restore HeuristicUnreachableCode
            }
        }

        /// <summary>
        /// Singleton value representing a non-configured anonymous token.
        /// </summary>
        [NotNull]
        public static AnonymousTokenInfo NotConfigured
        {
            get
            {
                // Same pattern as Configured with the flag false, so IsNull is true for the
                // result.
                ContractUtils.EnsuresNotNullResult<AnonymousTokenInfo>();
                // ReSharper disable HeuristicUnreachableCode
                return new AnonymousTokenInfo(false);
                // ReSharper restore HeuristicUnreachableCode
            }
        }

        // ReSharper disable MemberHidesStaticFromOuterClass
        public const string DefaultStandardName = @"Configured";
        // ReSharper restore MemberHidesStaticFromOuterClass
        public const bool DefaultIsConfigured = true;

        // object.Equals handles nulls before calling the override: two nulls give true, exactly
        // one null gives false, and otherwise left.Equals(right) compares the flags.
        public static bool operator ==([CanBeNull] AnonymousTokenInfo left, [CanBeNull] AnonymousTokenInfo right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=([CanBeNull] AnonymousTokenInfo left, [CanBeNull] AnonymousTokenInfo right)
        {
            return !object.Equals(left, right);
        }

        // The DataMember attribute makes this the member written by data-contract serialization.
        // RefreshProperties.All makes a property grid re-read every property, including IsNull,
        // after a change.
        [Category("Classification")]
        [DefaultValue(DefaultIsConfigured)]
        [Description("Determines whether the anonymous token is configured and can be used as user identity.")]
        [DisplayName("Is Configured")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [DataMember]
        public bool IsConfigured { get; set; }

        [Browsable(false)]
        [Category("Classification")]
        [DefaultValue(true)]
        [Description("Determines whether this anonymous token is a null token.")]
        [DisplayName("Is Null")]
        public bool IsNull
        {
            // Derived, not stored: a true flag gives false and a false flag gives true, so nothing
            // else needs updating when the flag changes.
            get { return (!(IsConfigured)); }
        }

        #region Overrides of TokenInfo

        // The policy argument is not read here; only the flag decides the outcome.
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [CLSCompliant(false)]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods"), SecuritySafeCritical]
        public override SecurityTokenProvider CreateSecurityTokenProvider(TokenInfoPolicy tokenInfoPolicy)
        {
            // A non-configured anonymous token cannot serve as an identity, so asking it for a
            // provider is treated as an invalid state rather than returning null.
            if (!IsConfigured)
            {
                throw new InvalidOperationException(Resource1.AnonymousTokenInfo_CreateSecurityTokenProvider_NotConfigured);
            }

            // Return null, thereby indicating an anonymous token
            return null;
        }

        #endregion

        #region Overrides of TokenInfo

        // Equality needs the exact same runtime type and then defers to the private typed Equals,
        // which compares only IsConfigured; base-class state does not take part.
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

            // Any other TokenInfo subclass is never equal to this one, even if its base state
            // matches.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return Equals((AnonymousTokenInfo)obj);
        }

        // Reports DefaultStandardName ("Configured") as this type's default standard name,
        // whatever the flag's value.
        protected override string GetDefaultStandardName()
        {
            return DefaultStandardName;
        }

        public override int GetHashCode()
        {
            // Hashes only the flag, matching Equals: equal instances share a flag and so a hash,
            // and all instances fall into just two hash values.
            return IsConfigured.GetHashCode();
        }

        public override bool IsApplicable(TokenInfoPolicy tokenInfoPolicy)
        {
            // Adds a non-null requirement to the base check; for example, NotConfigured fails here
            // even when the base check passes.
            return base.IsApplicable(tokenInfoPolicy) && (!IsNull);
        }

        [DefaultValue("")]
        public override string TokenProfile
        {
            // Anonymous tokens carry no token profile, so the empty string is returned, matching
            // the DefaultValue attribute.
            get { return ""; }
        }

        [NotNull]
        public override string ToString()
        {
            // Gives "Anonymous(Configured)" for a true flag and "Anonymous(NotConfigured)" for
            // false.
            return string.Format(CultureInfo.CurrentCulture, "Anonymous({0})", IsConfigured ? DefaultStandardName : "NotConfigured");
        }

        string _AnonymousTokenInfo.StandardName
        {
            get
            {
                // Returns Naming.Standard as it is, with no fallback. The setter routes through
                // the explicit _Parameters StandardName instead of storing anything here.
                ContractUtils.EnsuresNotNullResult<string>();
                // ReSharper disable HeuristicUnreachableCode
                return Naming.Standard;
                // ReSharper restore HeuristicUnreachableCode
            }
            set { ((_Parameters)this).StandardName = value; }
        }

        string _AnonymousTokenInfo.DisplayString
        {
            // COM display text is exactly the ToString result.
            get { return ToString(); }
        }

        public override object Clone()
        {
            // Returns the deep copy from DeepClone, typed as object.
            return DeepClone();
        }

        // Writes the base state first and then the flag under "IsConfigured", the key the private
        // deserialization constructor reads; renaming either side breaks binary round-tripping.
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Contract
            // ReSharper disable HeuristicUnreachableCode
            NoContract.RequiresNotNull(info, "info");
            // ReSharper restore HeuristicUnreachableCode

            base.GetObjectData(info, context);
            info.AddValue("IsConfigured", IsConfigured);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            // NOTE: Always use Deserialize methods with default, in order to support versioning

            base.ReadXmlElement(reader);
            // Reads the base elements first, mirroring WriteXmlElement's order. It then reads the
            // flag element in XmlNs, passing DefaultIsConfigured (true) as this element's
            // fallback.
            IsConfigured = reader.ReadElementContentAsBooleanWithDefault("IsConfigured", XmlNs, DefaultIsConfigured);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // NOTE: Always use SerializeWithDefault methods, in order to support versioning

            base.WriteXmlElement(writer);
            // Passes the current flag and DefaultIsConfigured as the default; the element name and
            // namespace must stay the same as those ReadXmlElement uses.
            writer.WriteElementStringAsBooleanWithDefault("IsConfigured", XmlNs, IsConfigured, DefaultIsConfigured);
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                // The namespace comes from the latest anonymous-token serialization format and is
                // shared by reading and writing.
                ContractUtils.EnsuresNotNullResult<string>();
                // ReSharper disable HeuristicUnreachableCode
                return AnonymousTokenInfoSerializationFormat.Latest.LatestXmlNamespace;
                // ReSharper restore HeuristicUnreachableCode
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private AnonymousTokenInfo DeepClone()
        {
            // The result is a new instance with the same flag, so changing the clone leaves this
            // one unchanged.
            ContractUtils.EnsuresNotNullResult<AnonymousTokenInfo>();
            // ReSharper disable HeuristicUnreachableCode
            return new AnonymousTokenInfo(this);
            // ReSharper restore HeuristicUnreachableCode
        }

        // Reached only after Equals(object) has ruled out null and other types; compares the flag
        // alone.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private bool Equals([NotNull] AnonymousTokenInfo other)
        {
            // Contract
            // ReSharper disable HeuristicUnreachableCode
            ContractUtils.RequiresNotNull(other, "other");
            // ReSharper restore HeuristicUnreachableCode

            return
                IsConfigured == other.IsConfigured;
        }

        #endregion

        #region Explicit implementation of _TokenInfo

        // Exposes the runtime type to COM clients through the interface.
        Type _AnonymousTokenInfo.GetType()
        {
            return GetType();
        }

        #endregion

    }

    #endregion

}
