/*
 * Describes a client credential backed by an X.509 certificate file, made of a file name, a
 * password and key storage flags. CreateSecurityTokenProvider loads these into an X509Certificate2
 * and wraps it in an X509SecurityTokenProvider. IsConfigured and IsNull are derived from FileName
 * and Password; they gate provider creation, policy applicability and the ToString text. The same
 * state is exposed to COM through explicit _X509CertificateTokenInfo members, which turn null
 * strings into empty ones. Instances persist through binary serialization, data contracts and XML,
 * and raise PropertyChanged when KeyStorageFlags changes.
 */
namespace BriviNex.BaseLib.IdentityModel.User
{
    // --------------------------------------------------------------------------------
    // Imports
    // --------------------------------------------------------------------------------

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
    using System.Security.Cryptography.X509Certificates;
    using System.Xml;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.ComTypes;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Extensions;
    using BriviNex.BaseLib.IdentityModel.User.ComTypes;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Xml;

    [Serializable]
    [Guid("0734BCFD-6F75-4F91-94C7-77E234800148")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_X509CertificateTokenInfo))]
    [Designable]
    [Description("A token info represented by an X.509 certificate.")]
    [Instances(typeof(X509CertificateTokenInfo))]
    [Instances("BriviNex.BaseLibFactory.IdentityModel.User.X509CertificateTokenInfoInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [KnownType(typeof(X509KeyStorageFlags))]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SecuritySafeCritical]
    public sealed class X509CertificateTokenInfo : TokenInfo, _X509CertificateTokenInfo, INotifyPropertyChanged
    {
        // Default for FileName, shared by the parameterless constructor, both XML methods and the
        // DefaultValue attribute on FileName.
        public const string DefaultFileName = "";
        // The private key goes to the machine key store and is marked exportable. The
        // parameterless constructor assigns this value, and KeyStorageFlags advertises it as its
        // DefaultValue.
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
        public const X509KeyStorageFlags DefaultKeyStorageFlags = X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable;
        // Default for Password, shared by the parameterless constructor and both XML methods.
        public const string DefaultPassword = "";
        // Text returned by GetDefaultStandardName and shown by ToString in place of a file name
        // when the instance is not configured.
        public const string DefaultStandardName = "NotConfigured";

        // Backing store for FileName; ObjectInvariant requires it to be non-null, as it does
        // _password below.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _fileName;

        // Backing store for KeyStorageFlags, handed to the X509Certificate2 constructor when a
        // provider is created.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private X509KeyStorageFlags _keyStorageFlags;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _password;
        // Chains to the two-argument constructor with DefaultFileName and DefaultPassword, then
        // sets the flags to DefaultKeyStorageFlags.
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public X509CertificateTokenInfo()
            : this(fileName: DefaultFileName, password: DefaultPassword)
        {
            this._keyStorageFlags = DefaultKeyStorageFlags;
        }
        // Both arguments are checked with ContractUtils.RequiresNotNull.
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public X509CertificateTokenInfo([NotNull] string fileName, [NotNull] string password)
        {
            ContractUtils.RequiresNotNull(fileName, "fileName");
            ContractUtils.RequiresNotNull(password, "password");
        }

        // The source's FileName and Password are read for the chained two-argument call, which
        // runs before this body. The body then states that the source and both of its values are
        // non-null, and the value checks fail with ArgumentException.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "x")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public X509CertificateTokenInfo([NotNull] X509CertificateTokenInfo x509CertificateTokenInfo)
            : this(x509CertificateTokenInfo.FileName, x509CertificateTokenInfo.Password)
        {
            ContractUtils.RequiresNotNull(x509CertificateTokenInfo, "x509CertificateTokenInfo");
            Contract.Requires<ArgumentException>(x509CertificateTokenInfo.FileName != null,
                "The FileName must be specified in the UAX509CertificateToken.");
            Contract.Requires<ArgumentException>(x509CertificateTokenInfo.Password != null,
                "The Password must be specified in the UAX509CertificateToken.");
        }

        // Deserialization constructor for the ISerializable pattern and counterpart of
        // GetObjectData. It hands info and context to the TokenInfo base constructor.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private X509CertificateTokenInfo([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
        }

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public static X509CertificateTokenInfo NotConfigured
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<X509CertificateTokenInfo>();

                return default(X509CertificateTokenInfo);
            }
        }

        // Delegates to the static Object.Equals: two nulls compare equal and a single null
        // compares unequal. Otherwise the Equals(object) override decides, which for two distinct
        // instances ends in the private typed Equals.
        public static bool operator ==([CanBeNull] X509CertificateTokenInfo left,
            [CanBeNull] X509CertificateTokenInfo right)
        {
            return Equals(left, right);
        }

        // Exact negation of ==, so for any pair exactly one of the two operators is true.
        public static bool operator !=([CanBeNull] X509CertificateTokenInfo left,
            [CanBeNull] X509CertificateTokenInfo right)
        {
            return !Equals(left, right);
        }

        // Path of the certificate file loaded by CreateSecurityTokenProvider. IsConfigured and
        // IsNull derive from it, so RefreshProperties.All makes designers re-read them after an
        // edit.
        [DataMember]
        [DefaultValue(DefaultFileName)]
        [Description("The name of a certificate file.")]
        [DisplayName("File Name")]
        [Editor("System.Windows.Forms.Design.FileNameEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string FileName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return default(string);
            }
            // Null is not allowed. COM callers reach this setter through the explicit interface
            // member, which first turns null into an empty string.
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        // Computed from FileName alone, so Password has no influence. While this is false,
        // CreateSecurityTokenProvider throws and ToString shows DefaultStandardName.
        [Browsable(false)]
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("Determines whether the token info is (sufficiently) configured.")]
        [DisplayName("Is Configured")]
        public bool IsConfigured
        {
            get { return !this.FileName.IsEmpty(); }
        }

        // Requires both FileName and Password to be empty by IsEmpty. A password without a file
        // therefore leaves the instance neither configured nor null. IsApplicable rejects null
        // instances.
        [DefaultValue(true)]
        [Category("Classification")]
        [Description("Determines whether the token info is a null token info.")]
        [DisplayName("Is Null")]
        public bool IsNull
        {
            get { return this.FileName.IsEmpty() && this.Password.IsEmpty(); }
        }
        // Flags passed to X509Certificate2 when the certificate file is loaded; the
        // FlagsEnumEditor lets designers combine values.
        [DataMember]
        [Description("Defines the location and export options of the private key of the X.509 certificate.")]
        [DefaultValue(DefaultKeyStorageFlags)]
        [DisplayName("Key Storage Flags")]
        [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [PropertyBehavior(true)]
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [ValidValues(typeof(X509KeyStorageFlags))]
        public X509KeyStorageFlags KeyStorageFlags
        {
            get { return this._keyStorageFlags; }
            set
            {
                // Assigning the current value returns early, so PropertyChanged fires only on a
                // real change.
                if (value == this._keyStorageFlags)
                {
                    return;
                }
                this._keyStorageFlags = value;
                // CallerMemberName supplies "KeyStorageFlags" as the property name.
                this.OnPropertyChanged();
            }
        }

        // Password for the certificate file. It is passed to X509Certificate2 and included in
        // hashing, binary serialization and XML output.
        [DataMember]
        [DefaultValue(DefaultPassword)]
        [Description("The password required to access the X.509 certificate data.")]
        [DisplayName("Password")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string Password
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return default(string);
            }
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        // Builds a security token provider from the certificate file. An unconfigured instance
        // throws InvalidOperationException before any file is touched.
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public override SecurityTokenProvider CreateSecurityTokenProvider(TokenInfoPolicy tokenInfoPolicy)
        {
            if (!this.IsConfigured)
            {
                throw new InvalidOperationException(Resource1.X509CertificateTokenInfo_CreateSecurityTokenProvider_NotConfigured);
            }
            // Loads the certificate and its private key from FileName, using Password and
            // KeyStorageFlags. A missing file or a wrong password surfaces here as an exception
            // from X509Certificate2.
            X509Certificate2 cert = new X509Certificate2(fileName: this.FileName, password: this.Password,
                keyStorageFlags: this.KeyStorageFlags);
            return new X509SecurityTokenProvider(cert);
        }

        // Resets both strings to string.Empty through the public setters, so IsConfigured and
        // IsNull then see two empty strings. KeyStorageFlags is left unchanged.
        public void Deconfigure()
        {
            this.FileName = string.Empty;
            this.Password = string.Empty;
        }

        // Null gives false, the same reference gives true and a different runtime type gives
        // false. Only then does the cast to the private typed overload run, so the cast cannot
        // throw.
        public override bool Equals([CanBeNull] object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return this.Equals((X509CertificateTokenInfo) obj);
        }

        // Combines FileName and Password only; KeyStorageFlags is not mixed in, so instances that
        // differ only in flags share a hash.
        public override int GetHashCode()
        {
            // unchecked lets the multiplication wrap on overflow instead of throwing in a checked
            // build.
            unchecked
            {
                int result = 0;
                // Worked case: with FileName hashing to 1 and Password to 2, this step gives 0*397
                // ^ 1 = 1 and the next gives 1*397 ^ 2 = 399.
                result = result*397 ^ this.FileName.GetHashCode();
                result = result*397 ^ this.Password.GetHashCode();
                return result;
            }
        }

        // Adds to the base policy check that the instance is not null in the IsNull sense, so an
        // instance with both strings empty never applies.
        public override bool IsApplicable(TokenInfoPolicy tokenInfoPolicy)
        {
            return base.IsApplicable(tokenInfoPolicy) && !this.IsNull;
        }

        #region _X509CertificateTokenInfo Members

        // COM view of the instance, with the same text as ToString, e.g.
        // X509Certificate("cert.pfx").
        string _X509CertificateTokenInfo.DisplayString
        {
            get { return this.ToString(); }
        }

        // The getter carries a non-null postcondition. The setter forwards to StandardName on the
        // _Parameters interface this type inherits through its base.
        string _X509CertificateTokenInfo.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return default(string);
            }
            set { ((_Parameters)this).StandardName = value; }
        }

        string _X509CertificateTokenInfo.FileName
        {
            get { return this.FileName; }
            // COM callers may pass null; it is stored as an empty string so that FileName's
            // non-null requirement holds.
            set { this.FileName = value ?? ""; }
        }

        string _X509CertificateTokenInfo.Password
        {
            get { return this.Password; }
            // Same null-to-empty mapping as FileName, keeping Password non-null.
            set { this.Password = value ?? ""; }
        }

        #endregion

        // Identifies the WS-Security X.509 token profile. The value is the same for every
        // instance, and the DefaultValue attribute repeats it exactly.
        [DefaultValue("http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0")]
        public override string TokenProfile
        {
            get { return "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0"; }
        }

        [NotNull]
        public override string ToString()
        {
            // A configured instance shows its file name in quotes, e.g.
            // X509Certificate("cert.pfx"). Otherwise DefaultStandardName appears unquoted, giving
            // X509Certificate(NotConfigured).
            return string.Format(CultureInfo.CurrentCulture, "X509Certificate({0})",
                this.IsConfigured
                    ? string.Format(CultureInfo.CurrentCulture, "\"{0}\"", this.FileName)
                    : DefaultStandardName);
        }

        // this.GetType() here resolves to Object.GetType, not to this explicit member, so there is
        // no recursion.
        Type _X509CertificateTokenInfo.GetType()
        {
            return this.GetType();
        }

        // Delegates to the private DeepClone.
        public override object Clone()
        {
            return this.DeepClone();
        }

        // NonSerialized on the backing field keeps subscribers out of binary serialization, so
        // deserialized copies start with no handlers.
        [Description("Occurs when a property value changes.")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        // Writes the binary serialization state: the base data first, then FileName,
        // KeyStorageFlags and Password under those exact keys. Any reader must use the same key
        // strings.
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
            info.AddValue("FileName", this.FileName);
            info.AddValue("KeyStorageFlags", this.KeyStorageFlags);
            info.AddValue("Password", this.Password);
        }

        // Supplies DefaultStandardName to the base; ToString shows the same text for an
        // unconfigured instance.
        protected override string GetDefaultStandardName()
        {
            return DefaultStandardName;
        }

        // Reads this type's XML elements after the base ones. Because the reader moves forward
        // only, the order must match WriteXmlElement: base first, then FileName, then Password.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement([NotNull] XmlReader reader)
        {
            base.ReadXmlElement(reader);

            // DefaultFileName is passed here as the default, the same constant the write side
            // passes for this element.
            this.FileName = reader.ReadElementContentAsStringWithDefault("FileName", this.XmlNs,
                DefaultFileName);
            this.Password = reader.ReadElementContentAsStringWithDefault("Password", this.XmlNs,
                DefaultPassword);
        }

        // Writes the base elements, then FileName and Password, in the order ReadXmlElement
        // expects. Changing the order on one side breaks reading on the other.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement([NotNull] XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            writer.WriteElementStringWithDefault("FileName", this.XmlNs, this.FileName,
                DefaultFileName);
            writer.WriteElementStringWithDefault("Password", this.XmlNs, this.Password,
                DefaultPassword);
        }

        // XML namespace shared by the FileName and Password elements on both read and write; the
        // getter carries a non-null postcondition.
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return default(string);
            }
        }

        // Backs Clone and carries a non-null postcondition on its result.
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private X509CertificateTokenInfo DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<X509CertificateTokenInfo>();

            return default(X509CertificateTokenInfo);
        }

        // Typed comparison, reached from Equals(object) only after the null, reference and type
        // checks; its argument must be non-null.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private bool Equals([NotNull] X509CertificateTokenInfo other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            return default(bool);
        }

        // Code Contracts invariant: with runtime checking enabled, both backing strings must be
        // non-null after each public member call.
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(this._fileName != null);
            Contract.Invariant(this._password != null);
        }

        // Raises PropertyChanged. When the argument is omitted, CallerMemberName fills
        // propertyName with the calling member's name.
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        private void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null)
        {
            // Copies the delegate to a local, so a handler removed on another thread between the
            // null check and the call cannot cause a NullReferenceException.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
