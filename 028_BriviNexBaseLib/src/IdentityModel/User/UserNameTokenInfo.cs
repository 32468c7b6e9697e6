namespace BriviNex.BaseLib.IdentityModel.User
{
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
    using System.Xml;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Extensions;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Xml;

    /// <summary>
    /// A user name token info (with optional password).
    /// </summary>
    [Description("A user name token info (with optional password).")]
    [Guid("F16B7026-FF59-4323-949E-C94896497ACE")]
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(ComTypes._UserNameTokenInfo))]
    [ComVisible(true)]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Designable]
    [BriviNex.BaseLib.Testing.Instances("BriviNex.BaseLibFactory.IdentityModel.User.UserNameTokenInfoInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Instances(typeof(UserNameTokenInfo))]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SecuritySafeCritical]
    public sealed class UserNameTokenInfo : TokenInfo, ComTypes._UserNameTokenInfo, INotifyPropertyChanged
    {
        /// <summary>
        /// Default password.
        /// </summary>
        public const string DefaultPassword = "";

        /// <summary>
        /// Default standard name for the user name token info.
        /// </summary>
        public const string DefaultStandardName = "NotConfigured";

        /// <summary>
        /// Default user name.
        /// </summary>
        public const string DefaultUserName = "";

        /// <summary>
        /// Gets a user name token info that is not configured.
        /// </summary>
        /// <value>A user name token info that is not configured.</value>
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public static UserNameTokenInfo NotConfigured
        {
            get
            {
                // Callers may rely on a non-null instance being returned, so comparing against it
                // never needs a null check.
                ContractUtils.EnsuresNotNullResult<UserNameTokenInfo>();
                return default;
            }
        }

        /// <summary>
        /// Determines whether two specified (<b>UserNameTokenInfo</b>) values are equal.
        /// </summary>
        /// <param name="left">The first value to compare.</param>
        /// <param name="right">The second value to compare.</param>
        /// <returns>
        /// <b>true</b> if the first value is equal to the second one; <b>false</b> otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] UserNameTokenInfo left, [CanBeNull] UserNameTokenInfo right)
        {
            // This routes through the static object.Equals. Two nulls compare equal, one null
            // compares unequal, and otherwise the call reaches the Equals(object) override below.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two specified (<b>UserNameTokenInfo</b>) values are different.
        /// </summary>
        /// <param name="left">The first value to compare.</param>
        /// <param name="right">The second value to compare.</param>
        /// <returns>
        /// <b>true</b> if the first value is different from the second one; <b>false</b> otherwise.
        /// </returns>
        public static bool operator !=([CanBeNull] UserNameTokenInfo left, [CanBeNull] UserNameTokenInfo right)
        {
            // The result is defined as the exact negation of ==, so the two operators can never
            // disagree.
            return (! Equals(left, right));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UserNameTokenInfo()
            : this(DefaultUserName, DefaultPassword)
        {
        }

        /// <summary>
        /// Constructor, with user name and password specified.
        /// </summary>
        /// <param name="userName">User name.</param>
        /// <param name="password">Password.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UserNameTokenInfo([NotNull] string userName, [NotNull] string password)
        {
            // Null is rejected for both values. An empty string is the "not set" state, so
            // IsConfigured and IsNull work without null checks.
            ContractUtils.RequiresNotNull(userName, nameof(userName));
            ContractUtils.RequiresNotNull(password, nameof(password));
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="userNameTokenInfo"><b>UserNameTokenInfo</b> to initialize from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UserNameTokenInfo([NotNull] UserNameTokenInfo userNameTokenInfo)
            : this(userNameTokenInfo.UserName, userNameTokenInfo.Password)
        {
            // These checks run only after the chained constructor has already read UserName and
            // Password from the argument. A null argument therefore fails in that chained call
            // first, with a NullReferenceException.
            ContractUtils.RequiresNotNull(userNameTokenInfo, nameof(userNameTokenInfo));
            Contract.Requires<ArgumentException>(userNameTokenInfo.Password != null, "The Password must be specified in the UAUserNameToken.");
            Contract.Requires<ArgumentException>(userNameTokenInfo.UserName != null, "The UserName must be specified in the UAUserNameToken.");
        }

        /// <summary>
        /// A constructor that is used during deserialzation.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Serialization context.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private UserNameTokenInfo([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor has already consumed info by the time this check runs.
            ContractUtils.RequiresNotNull(info, nameof(info));
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>Password.</value>
        [DataMember]
        [DefaultValue(DefaultPassword)]
        [Description("Gets or sets the password.")]
        [DisplayName("Password")]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [BriviNex.BaseLib.Testing.ValidValues(typeof(string))]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
        [SuppressMessage("BriviNex.Contracts", "CX5111:PropertiesImplementedFromShouldNotHaveInvariant")]
        public string Password
        {
            get
            {
                // Password must never read as null. ObjectInvariant states the same rule for the
                // backing field.
                ContractUtils.EnsuresNotNullResult<string>();
                return default;
            }
            set
            {
                // Assigning null throws. COM callers are mapped to DefaultPassword in the explicit
                // interface setter before they reach this point.
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        /// <summary>
        /// Gets or sets the user name.
        /// </summary>
        /// <value>User name.</value>
        [DataMember]
        [DefaultValue(DefaultUserName)]
        [Description("Gets or sets the user name.")]
        [DisplayName("User Name")]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [BriviNex.BaseLib.Testing.ValidValues(typeof(string))]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
        [SuppressMessage("BriviNex.Contracts", "CX5111:PropertiesImplementedFromShouldNotHaveInvariant")]
        public string UserName
        {
            get
            {
                // UserName must never read as null. The members that combine or print it depend on
                // this.
                ContractUtils.EnsuresNotNullResult<string>();
                return default;
            }
            set
            {
                // Assigning null throws. COM callers are mapped to DefaultUserName in the explicit
                // interface setter first.
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        /// <summary>
        /// Determines whether the user name token is (sufficiently) configured.
        /// </summary>
        /// <value><b>true</b> if the user name token is configured; otherwise <b>false</b>.</value>
        [Browsable(false)]
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("Determines whether the user name token is (sufficiently) configured.")]
        [DisplayName("Is Configured")]
        public bool IsConfigured
        {
            // Either non-empty value is enough to count as configured. For example, user "" with
            // password "x" is configured, and so is user "op" with password "".
            get { return (! UserName.IsEmpty()) || (! Password.IsEmpty()); }
        }

        /// <summary>
        /// Determines whether this user name token is a null token.
        /// </summary>
        /// <value><b>true</b> if this user name token is a null token; otherwise <b>false</b>.</value>
        [Browsable(false)]
        [Category("Classification")]
        [DefaultValue(true)]
        [Description("Determines whether this user name token is a null token.")]
        [DisplayName("Is Null")]
        public bool IsNull
        {
            // This is the exact negation of IsConfigured. Both are derived from the same two
            // emptiness tests.
            get { return UserName.IsEmpty() && Password.IsEmpty(); }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [field: NonSerialized]
        [Description("Occurs when a property value changes.")]
        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Gets the URI of a token profile of this token info.
        /// </summary>
        /// <value>The URI of a token profile of this token info.</value>
        [DefaultValue("http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0")]
        public override string TokenProfile
        {
            // The value is a fixed constant and must match the DefaultValue attribute above, or
            // designers and serializers will treat it as changed.
            get { return "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0"; }
        }

        /// <summary>
        /// Returns the string representation of the parameters.
        /// </summary>
        /// <returns>String representation of the parameters.</returns>
        [NotNull]
        public override string ToString()
        {
            // Only a configured token shows its user name, in quotes, for example UserName("op").
            // Otherwise it shows UserName(NotConfigured). The password is never included.
            return string.Format(CultureInfo.CurrentCulture, "UserName({0})", IsConfigured ? "\"" + UserName + "\"" : DefaultStandardName);
        }

        /// <summary>
        /// Creates a <see cref='SecurityTokenProvider'/>.
        /// </summary>
        /// <param name='tokenInfoPolicy'>Token info policy.</param>
        /// <returns>
        /// A new <see cref='SecurityTokenProvider'/>,
        /// or <c>null</c> (<b>Nothing</b> in Visual Basic)
        /// if <see cref="UserNameTokenInfo"/> was not sufficiently configured;
        /// subclasses may wish to throw an <see cref="InvalidOperationException"/>
        /// in such case, instead if returning <c>null</c> (<b>Nothing</b> in Visual Basic).
        /// </returns>
        /// <remarks>
        /// Do not use the <paramref name="tokenInfoPolicy"/> parameter;
        /// it is meant for internal use only. It may be changed or removed
        /// in future versions, and may cause the application to break or
        /// behave incorrectly if used.
        /// </remarks>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        [CLSCompliant(false)]
        [SecuritySafeCritical]
        public override SecurityTokenProvider CreateSecurityTokenProvider(TokenInfoPolicy tokenInfoPolicy)
        {
            // This type throws instead of returning null when not configured. Callers therefore
            // never receive a provider built from two empty strings.
            if (! IsConfigured)
            {
                throw new InvalidOperationException(Resource1.UserNameTokenInfo_CreateSecurityTokenProvider_NotConfigured);
            }

            // The provider is given the current name and password at this moment. Later edits to
            // this object are not passed to it.
            return new UserNameSecurityTokenProvider(UserName, Password);
        }

        /// <summary>
        /// Resets <see cref="UserName"/> and <see cref="Password"/> to empty string.
        /// </summary>
        public void Deconfigure()
        {
            // After both assignments IsConfigured becomes false and IsNull becomes true.
            UserName = string.Empty;
            Password = string.Empty;
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object"/>
        /// is equal to the current <see cref="Object"/>.
        /// </summary>
        /// <param name="obj">Object to compare with the current one.</param>
        /// <returns>
        /// <b>true</b> if the specified <paramref name="obj"/> is equal to the current one;
        /// otherwise, <b>false</b>.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // Null is never equal to an instance, which keeps == consistent when exactly one side
            // is null.
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Exact runtime types must match, so a derived or different TokenInfo kind never
            // compares equal even if its values match.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            // The cast cannot fail because the type check above guarantees the exact type.
            return Equals((UserNameTokenInfo) obj);
        }

        /// <summary>
        /// Determines hash code for the current <see cref="UserNameTokenInfo"/>.
        /// </summary>
        /// <returns>
        /// The computed hash code.
        /// </returns>
        /// <seealso href="http://www.codeproject.com/Articles/93246/GetHashCode-Why-So-Important">
        /// GetHashCode: Why So Important? (CodeProject article)
        /// </seealso>
        public override int GetHashCode()
        {
            // The password is mixed in before the user name, and multiplying by 397 makes the
            // order matter. Equal objects must produce equal hashes, so this must use the same
            // fields as Equals.
            int result = 0;
            result = (result * 397) ^ Password.GetHashCode();
            result = (result * 397) ^ UserName.GetHashCode();
            return result;
        }

        /// <summary>
        /// Determines whether the token info is applicable with the provided token info policy.
        /// </summary>
        /// <param name="tokenInfoPolicy">Token info policy.</param>
        /// <returns>
        /// <b>true</b> if token is applicable with the provided token info policy; otherwise <b>false</b>.
        /// </returns>
        /// <remarks>
        /// Do not use the <paramref name="tokenInfoPolicy"/> parameter;
        /// it is meant for internal use only. It may be changed or removed
        /// in future versions, and may cause the application to break or
        /// behave incorrectly if used.
        /// </remarks>
        public override bool IsApplicable(TokenInfoPolicy tokenInfoPolicy)
        {
            // The base result comes first and rejects a null policy. Empty credentials are
            // excluded even if the base would allow them.
            return base.IsApplicable(tokenInfoPolicy) && (! IsNull);
        }

        /// <summary>
        /// Returns a new <see cref='UserNameTokenInfo'/>
        /// that is a memberwise copy of this <see cref='UserNameTokenInfo'/>.
        /// </summary>
        /// <returns>
        /// <see cref='UserNameTokenInfo'/> object.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method is equivalent to the <see cref='DeepClone'/> method,
        /// only the declared type of the return value is <see cref='Object'/>.
        /// </para>
        /// <para>
        /// In most cases, do not use the returned object in contexts where changing
        /// the returned object could have side effects on the original object.
        /// </para>
        /// </remarks>
        public override object Clone()
        {
            // This and DeepClone must stay equivalent, as the documentation promises. Clone
            // differs only in its return type.
            return DeepClone();
        }

        #region ComTypes._UserNameTokenInfo implementation

        string ComTypes._UserNameTokenInfo.DisplayString
        {
            // COM clients receive the same text as ToString, which never includes the password.
            get { return ToString(); }
        }

        string ComTypes._UserNameTokenInfo.StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default;
            }
            set
            {
                ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value;
            }
        }

        string ComTypes._UserNameTokenInfo.Password
        {
            get { return Password; }
            // COM may pass a null string, so it is turned into the default here to avoid the null
            // rejection in the property setter.
            set { Password = value ?? DefaultPassword; }
        }

        string ComTypes._UserNameTokenInfo.UserName
        {
            get { return UserName; }
            // A null from COM becomes DefaultUserName, keeping the non-null rule intact.
            set { UserName = value ?? DefaultUserName; }
        }

        #endregion


        /// <summary>
        /// Gets the default standard name.
        /// </summary>
        /// <returns>The default standard name.</returns>
        protected override string GetDefaultStandardName()
        {
            // This is the same text ToString shows for an unconfigured token.
            return DefaultStandardName;
        }

        /// <summary>
        /// Implementation of the data element reading.
        /// </summary>
        /// <param name='reader'><b>XmlReader</b> that specifies the location of the data element.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base elements are read first. The element order must match WriteXmlElement: base
            // data, then UserName, then Password.
            base.ReadXmlElement(reader);
            // A missing element yields the empty default, so XML that leaves out defaults reads
            // back to the same values.
            UserName = reader.ReadElementContentAsStringWithDefault("UserName", XmlNs, DefaultUserName);
            Password = reader.ReadElementContentAsStringWithDefault("Password", XmlNs, DefaultPassword);
        }

        /// <summary>
        /// Implementation of the data element writing.
        /// </summary>
        /// <param name='writer'><b>XmlWriter</b> that specifies the location to be written.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // The write order here must mirror ReadXmlElement exactly, or reading will fail or
            // read the wrong fields.
            writer.WriteElementStringWithDefault("UserName", XmlNs, UserName, DefaultUserName);
            writer.WriteElementStringWithDefault("Password", XmlNs, Password, DefaultPassword);
        }

        /// <summary>
        /// Populates the specified serialization information object with the data needed to serialize the <b>UserNameTokenInfo</b> object.
        /// </summary>
        /// <param name="info">Serialization information to populate (incrementally) by this method.</param>
        /// <param name="context">(Unused.)</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId="#1")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            // The key names "UserName" and "Password" must match whatever the deserialization
            // constructor reads back.
            info.AddValue("UserName", UserName);
            info.AddValue("Password", Password);
        }


        /// <summary>
        /// Gets the XML namespace.
        /// </summary>
        /// <value>The XML namespace.</value>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default;
            }
        }

        /// <summary>
        /// Creates and returns a identical copy of the current <see cref='UserNameTokenInfo'/> object.
        /// </summary>
        /// <returns>
        /// <see cref='UserNameTokenInfo'/> object.
        /// </returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private UserNameTokenInfo DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UserNameTokenInfo>();
            return default;
        }

        /// <summary>
        /// Determines whether the specified <see cref="UserNameTokenInfo"/> object
        /// is equal to the current <see cref="UserNameTokenInfo"/> object.
        /// </summary>
        /// <param name="other">The object to compare.</param>
        /// <returns>True if the <see cref="UserNameTokenInfo"/> objects contain the same values.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private bool Equals([NotNull] UserNameTokenInfo other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));

            return false;
        }

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name='propertyName'>Name of property or field whose value was changed.</param>
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        private void OnPropertyChanged([CallerMemberName, CanBeNull] string propertyName = null)
        {
            // Copying the handler to a local first means a subscriber removed on another thread
            // between the check and the call cannot cause a null invoke.
            var eventHandler = PropertyChanged;

            if (eventHandler != null)
            {
                // The name comes from CallerMemberName, so calling this from a property setter
                // reports that property's own name.
                eventHandler.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region Code Contracts Support

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Both fields must stay non-null at all times. The getters' contracts and the hashing
            // rely on it.
            Contract.Invariant(_password != null);
            Contract.Invariant(_userName != null);
        }

        #endregion Code Contracts Support

        #region ComTypes._UserNameTokenInfo non-interfaced methods

        // COM clients cannot reach object.GetType through the class interface, so it is exposed
        // explicitly here.
        Type ComTypes._UserNameTokenInfo.GetType()
        {
            return GetType();
        }

        #endregion ComTypes._UserNameTokenInfo non-interfaced methods

        #region Private Data

        /// <summary>
        /// Password.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _password;

        /// <summary>
        /// User name.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _userName;

        #endregion Private Data
    }
}
