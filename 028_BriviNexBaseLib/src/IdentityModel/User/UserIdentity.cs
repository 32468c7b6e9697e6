/*
 * Holds a user identity as four token infos (anonymous, Kerberos, user name and X.509
 * certificate), none of them ever null, and lets callers build, compare, copy and persist that
 * set. Instances come from the constructors or the static factories. Each factory fills one token
 * with a real value and sets the other three to their Empty values. Every property setter rejects
 * null and raises PropertyChanged only when a different instance is assigned, so designers and
 * bindings can track edits. The same four tokens are written and read in a fixed order by binary
 * serialization (GetObjectData and the protected constructor) and by the XML overrides, which also
 * run the base Parameters state first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Net;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.BaseLib.IdentityModel.User
{
    /// <summary>
    /// Specifies user's identity, using one or more token infos, such as anonymous, user name, Kerberos, or X.509 certificate.
    /// </summary>
    [Serializable]
    [Designable, Editor("BriviNex.BaseLib.Design.UserIdentityEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UserIdentity))]
    [Guid("191B5A33-48BC-4BDA-873C-12922E2DBE3E")]
    [ComVisible(true)]
    [MembersFrom(typeof(BaseLib.ComTypes._Parameters)), CLSCompliant(true)]
    [Instances("BriviNex.BaseLibFactory.IdentityModel.User.UserIdentityInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(UserIdentity))]
    [KnownType(typeof(AnonymousTokenInfo))]
    [KnownType(typeof(KerberosTokenInfo))]
    [KnownType(typeof(UserNameTokenInfo))]
    [KnownType(typeof(X509CertificateTokenInfo))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_infos")]
    [Description("Specifies user's identity, using one or more token infos, such as anonymous, user name, Kerberos, or X.509 certificate.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class UserIdentity : Parameters, ComTypes._UserIdentity, INotifyPropertyChanged
    {
        #region Construction

        // Builds the same configuration as CreateAnonymousIdentity: the default anonymous token
        // plus empty Kerberos, user name and certificate tokens. It does this by passing the
        // private Default* getters to the four-argument constructor.
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UserIdentity()
            : this(DefaultAnonymousTokenInfo, DefaultKerberosTokenInfo, DefaultUserNameTokenInfo, DefaultX509CertificateTokenInfo)
        {
        }

        // ReSharper disable VirtualMemberCallInContructor

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UserIdentity([NotNull] UserIdentity userIdentity)
            : this(new AnonymousTokenInfo(userIdentity.AnonymousTokenInfo),
                new KerberosTokenInfo(userIdentity.KerberosTokenInfo), new UserNameTokenInfo(userIdentity.UserNameTokenInfo),
                    new X509CertificateTokenInfo(userIdentity.X509CertificateTokenInfo))
        {
            // The arguments to the chained constructor are evaluated before this body runs, so
            // each token is already copied through its own copy constructor by the time these
            // checks run. The identity built here holds new token instances and none of the source
            // identity's token objects.
            ContractUtils.RequiresNotNull(userIdentity, "userIdentity");
            Contract.Requires<ArgumentException>(userIdentity.AnonymousTokenInfo != null,
                "The AnonymousToken must be specified in the UserIdentity.", "userIdentity.AnonymousTokenInfo != null");
        }

        // Serialization constructor. It hands info to the base class, then reads back the four
        // token info entries written by GetObjectData.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UserIdentity([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The fields are assigned directly instead of through the setters, so deserialization
            // raises no PropertyChanged events. The four keys must stay identical to the names
            // GetObjectData adds, or GetValue will not find the entries.
            ContractUtils.RequiresNotNull(info, "info");
            _anonymousTokenInfo = (AnonymousTokenInfo)info.GetValue("AnonymousTokenInfo", typeof(AnonymousTokenInfo));
            _kerberosTokenInfo = (KerberosTokenInfo)info.GetValue("KerberosTokenInfo", typeof(KerberosTokenInfo));
            _userNameTokenInfo = (UserNameTokenInfo)info.GetValue("UserNameTokenInfo", typeof(UserNameTokenInfo));
            _x509CertificateTokenInfo = (X509CertificateTokenInfo)info.GetValue("X509CertificateTokenInfo", typeof(X509CertificateTokenInfo));
        }

        // Every other construction path ends here except deserialization. Each argument is checked
        // for null before anything is stored, so a failing check leaves no half-built identity in
        // use. The tokens are stored through the public setters, which means the virtual
        // OnPropertyChanged runs during construction; a derived override would run before the
        // derived constructor body has set its own fields.
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private UserIdentity([NotNull] AnonymousTokenInfo anonymousTokenInfo,
                [NotNull] KerberosTokenInfo kerberosTokenInfo,
                [NotNull] UserNameTokenInfo userNameTokenInfo,
                [NotNull] X509CertificateTokenInfo x509CertificateTokenInfo)
        {
            // Null checks come first so that the invariant in ObjectInvariant, four non-null
            // tokens, holds from the moment any assignment is made.
            ContractUtils.RequiresNotNull(anonymousTokenInfo, "anonymousTokenInfo");
            ContractUtils.RequiresNotNull(kerberosTokenInfo, "kerberosTokenInfo");
            ContractUtils.RequiresNotNull(userNameTokenInfo, "userNameTokenInfo");
            ContractUtils.RequiresNotNull(x509CertificateTokenInfo, "x509CertificateTokenInfo");

            AnonymousTokenInfo = anonymousTokenInfo;
            KerberosTokenInfo = kerberosTokenInfo;
            UserNameTokenInfo = userNameTokenInfo;
            X509CertificateTokenInfo = x509CertificateTokenInfo;
        }

        // ReSharper restore VirtualMemberCallInContructor

        #endregion

        public static bool operator ==([CanBeNull] UserIdentity left, [CanBeNull] UserIdentity right)
        {
            // The static object.Equals returns true for two nulls or the same reference and false
            // when only one side is null. Otherwise it calls the Equals(object) override, so this
            // operator never throws on null operands.
            return Equals(left, right);
        }

        // Negates exactly the same test as operator ==, so the two operators always give opposite
        // answers for the same pair.
        public static bool operator !=([CanBeNull] UserIdentity left, [CanBeNull] UserIdentity right)
        {
            return !Equals(left, right);
        }

        // Produces the same token layout as the default constructor, but it reads the token values
        // from the static properties directly instead of from the private Default* getters.
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static UserIdentity CreateAnonymousIdentity()
        {
            Contract.Ensures(Contract.Result<UserIdentity>() != null);

            return new UserIdentity(AnonymousTokenInfo.Default, KerberosTokenInfo.Empty, UserNameTokenInfo.Empty, X509CertificateTokenInfo.Empty);
        }

        // Uses KerberosTokenInfo.Default with no credentials supplied, while the overload below
        // builds a Kerberos token from an explicit user name, password and domain.
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static UserIdentity CreateKerberosIdentity()
        {
            Contract.Ensures(Contract.Result<UserIdentity>() != null);

            return new UserIdentity(AnonymousTokenInfo.Empty, KerberosTokenInfo.Default, UserNameTokenInfo.Empty, X509CertificateTokenInfo.Empty);
        }

        // Copies only UserName, Password and Domain from the credential into a new
        // KerberosTokenInfo. The credential object itself is not kept by the identity.
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static UserIdentity CreateKerberosIdentity([NotNull] NetworkCredential2 networkCredential)
        {
            ContractUtils.RequiresNotNull(networkCredential, "networkCredential");
            // The user name must be non-empty, but the password and domain are passed on as given,
            // so both may be empty.
            Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(networkCredential.UserName),
                "The user name must not be empty for a configured Kerberos user token.", "!String.IsNullOrEmpty(networkCredential.UserName)");
            Contract.Ensures(Contract.Result<UserIdentity>() != null);

            return new UserIdentity(AnonymousTokenInfo.Empty, new KerberosTokenInfo(networkCredential.UserName,
                networkCredential.Password, networkCredential.Domain), UserNameTokenInfo.Empty,
                X509CertificateTokenInfo.Empty);
        }

        // Both arguments must be non-null, and at least one of them must be non-empty. For
        // example, ("", "secret") passes, ("alice", "") passes, and ("", "") fails with
        // ArgumentException.
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static UserIdentity CreateUserNameIdentity(
                [NotNull] string userName,
                [NotNull] string password)
        {
            ContractUtils.RequiresNotNull(userName, "userName");
            ContractUtils.RequiresNotNull(password, "password");
            Contract.Requires<ArgumentException>(
                (!String.IsNullOrEmpty(userName)) || (!String.IsNullOrEmpty(password)),
                "Either the user name, or the password (or both) must not be empty for a configured user name identity.", @"
                (!String.IsNullOrEmpty(userName)) || (!String.IsNullOrEmpty(password))");
            Contract.Ensures(Contract.Result<UserIdentity>() != null);

            return new UserIdentity(AnonymousTokenInfo.Empty, KerberosTokenInfo.Empty,
                new UserNameTokenInfo(userName, password), X509CertificateTokenInfo.Empty);
        }

        // Only the file name must be non-empty. The password only has to be non-null, so an empty
        // password is accepted for the certificate token.
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static UserIdentity CreateX509CertificateIdentity(
                [NotNull] string fileName,
                [NotNull] string password)
        {
            ContractUtils.RequiresNotNull(fileName, "fileName");
            ContractUtils.RequiresNotNull(password, "password");
            Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(fileName),
                "The name of a certificate file must not be empty for a configured X509 certificate token.", "!String.IsNullOrEmpty(fileName)");
            Contract.Ensures(Contract.Result<UserIdentity>() != null);

            return new UserIdentity(AnonymousTokenInfo.Empty, KerberosTokenInfo.Empty,
                UserNameTokenInfo.Empty, new X509CertificateTokenInfo(fileName, password));
        }

        // Each read calls CreateAnonymousIdentity and so returns a new instance. Changing the
        // identity returned by one read has no effect on what the next read returns.
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public static UserIdentity Default
        {
            get
            {
                Contract.Ensures(Contract.Result<UserIdentity>() != null);

                return CreateAnonymousIdentity();
            }
        }

        // Returns the same configuration as Default, an anonymous identity, and is also a new
        // instance on each read.
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public static UserIdentity Empty
        {
            get
            {
                Contract.Ensures(Contract.Result<UserIdentity>() != null);

                return Default;
            }
        }

        // The four private Default* getters define the baseline value of each token. The default
        // constructor, the Reset* methods, the ShouldSerialize* methods and both XML methods all
        // compare against or fall back to these values, so changing one getter changes all of
        // those paths together.
        [NotNull]
        private static AnonymousTokenInfo DefaultAnonymousTokenInfo
        {
            get
            {
                Contract.Ensures(Contract.Result<AnonymousTokenInfo>() != null);

                return AnonymousTokenInfo.Default;
            }
        }

        [NotNull]
        private static KerberosTokenInfo DefaultKerberosTokenInfo
        {
            get
            {
                Contract.Ensures(Contract.Result<KerberosTokenInfo>() != null);

                return KerberosTokenInfo.Empty;
            }
        }

        [NotNull]
        private static UserNameTokenInfo DefaultUserNameTokenInfo
        {
            get
            {
                Contract.Ensures(Contract.Result<UserNameTokenInfo>() != null);

                return UserNameTokenInfo.Empty;
            }
        }

        [NotNull]
        private static X509CertificateTokenInfo DefaultX509CertificateTokenInfo
        {
            get
            {
                Contract.Ensures(Contract.Result<X509CertificateTokenInfo>() != null);

                return X509CertificateTokenInfo.Empty;
            }
        }

        // True when at least one of the four tokens differs from its baseline value. The ||
        // operator stops at the first token that differs.
        private bool ShouldSerializeTokenInfos()
        {
            return ShouldSerializeAnonymousTokenInfo() || ShouldSerializeKerberosTokenInfo() ||
                ShouldSerializeUserNameTokenInfo() || ShouldSerializeX509CertificateTokenInfo();
        }

        /// <summary>
        /// <para xml:lang="en">
        /// Gets or sets the anonymous token information.
        /// </para>
        /// </summary>
        /// <value>
        /// <para xml:lang="en">
        /// The anonymous token information.
        /// </para>
        /// </value>
        [DataMember, RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.IdentityModel.User.AnonymousTokenInfoInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(AnonymousTokenInfo))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Anonymous Token Info")]
        [Description("An anonymous token info.")]
        public AnonymousTokenInfo AnonymousTokenInfo
        {
            // Returns the stored instance itself and not a copy, so changes made to the returned
            // token act on this identity's token.
            get
            {
                return _anonymousTokenInfo;
            }
            set
            {
                // Null is rejected with an exception before anything changes, which keeps the
                // non-null invariant on _anonymousTokenInfo.
                ContractUtils.RequiresNotNull(value, "value");
                // The check is by reference: assigning the same instance again is ignored, while
                // an equal but distinct instance replaces the old one and still raises
                // PropertyChanged.
                if (ReferenceEquals(value, _anonymousTokenInfo))
                    return;
                _anonymousTokenInfo = value;
                OnPropertyChanged("AnonymousTokenInfo");
            }
        }

        // Follows the ComponentModel ResetX naming pattern that designers find by reflection. It
        // assigns through the setter, so it raises PropertyChanged unless the token already holds
        // the same instance.
        private void ResetAnonymousTokenInfo()
        {
            // ReSharper disable ExplicitCallerInfoArgument
            AnonymousTokenInfo = DefaultAnonymousTokenInfo;
            // ReSharper restore ExplicitCallerInfoArgument
        }

        // Follows the ShouldSerializeX naming pattern. It compares the token to the baseline with
        // the token type's != operator.
        private bool ShouldSerializeAnonymousTokenInfo()
        {
            return AnonymousTokenInfo != DefaultAnonymousTokenInfo;
        }

        /// <summary>
        /// <para xml:lang="en">
        /// Gets or sets the Kerberos (issued) token information.
        /// </para>
        /// </summary>
        /// <value>
        /// <para xml:lang="en">
        /// The Kerberos (issued) token information.
        /// </para>
        /// </value>
        [DataMember, RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.IdentityModel.User.KerberosTokenInfoInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(KerberosTokenInfo))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [CLSCompliant(false)]
        [DisplayName("Kerberos Token Info")]
        [Description("A Kerberos (issued) token info.")]
        public KerberosTokenInfo KerberosTokenInfo
        {
            get
            {
                return _kerberosTokenInfo;
            }
            // Same rules as the anonymous setter: null throws, reassigning the same instance is
            // ignored, and any other instance is stored and announced.
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                if (ReferenceEquals(value, _kerberosTokenInfo))
                    return;
                _kerberosTokenInfo = value;
                OnPropertyChanged("KerberosTokenInfo");
            }
        }

        // Restores KerberosTokenInfo.Empty through the setter, so change notification happens the
        // same way as for any other assignment.
        private void ResetKerberosTokenInfo()
        {
            // ReSharper disable ExplicitCallerInfoArgument
            KerberosTokenInfo = DefaultKerberosTokenInfo;
            // ReSharper restore ExplicitCallerInfoArgument
        }

        // A Kerberos token that still equals the empty baseline is treated as not worth
        // persisting.
        private bool ShouldSerializeKerberosTokenInfo()
        {
            return KerberosTokenInfo != DefaultKerberosTokenInfo;
        }

        /// <summary>
        /// <para xml:lang="en">
        /// Gets or sets the user name token information.
        /// </para>
        /// </summary>
        /// <value>
        /// <para xml:lang="en">
        /// The user name token information.
        /// </para>
        /// </value>
        [DataMember, RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.IdentityModel.User.UserNameTokenInfoInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(UserNameTokenInfo))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("User Name Token Info")]
        [Description("A user name token info (with optional password).")]
        public UserNameTokenInfo UserNameTokenInfo
        {
            get
            {
                return _userNameTokenInfo;
            }
            // Same null check, reference test and notification order as the other three token
            // setters.
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                if (ReferenceEquals(value, _userNameTokenInfo))
                    return;
                _userNameTokenInfo = value;
                OnPropertyChanged("UserNameTokenInfo");
            }
        }

        // Restores the empty user name token through the setter, so PropertyChanged is raised if
        // the instance changes.
        private void ResetUserNameTokenInfo()
        {
            // ReSharper disable ExplicitCallerInfoArgument
            UserNameTokenInfo = DefaultUserNameTokenInfo;
            // ReSharper restore ExplicitCallerInfoArgument
        }

        // A user name token that still equals UserNameTokenInfo.Empty is treated as not worth
        // persisting.
        private bool ShouldSerializeUserNameTokenInfo()
        {
            return UserNameTokenInfo != DefaultUserNameTokenInfo;
        }

        /// <summary>
        /// <para xml:lang="en">
        /// Gets or sets the X.509 certificate token information.
        /// </para>
        /// </summary>
        /// <value>
        /// <para xml:lang="en">
        /// The X.509 certificate token information.
        /// </para>
        /// </value>
        [DataMember, RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.IdentityModel.User.X509CertificateTokenInfoInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [ValidValues(typeof(X509CertificateTokenInfo))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("X509 Certificate Token Info")]
        [Description("A token info represented by an X.509 certificate.")]
        public X509CertificateTokenInfo X509CertificateTokenInfo
        {
            get
            {
                return _x509CertificateTokenInfo;
            }
            // Same null check, reference test and notification order as the other three token
            // setters.
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                if (ReferenceEquals(value, _x509CertificateTokenInfo))
                    return;
                _x509CertificateTokenInfo = value;
                OnPropertyChanged("X509CertificateTokenInfo");
            }
        }

        // Restores the empty certificate token through the setter, so PropertyChanged is raised if
        // the instance changes.
        private void ResetX509CertificateTokenInfo()
        {
            // ReSharper disable ExplicitCallerInfoArgument
            X509CertificateTokenInfo = DefaultX509CertificateTokenInfo;
            // ReSharper restore ExplicitCallerInfoArgument
        }

        // A certificate token that still equals X509CertificateTokenInfo.Empty is treated as not
        // worth persisting.
        private bool ShouldSerializeX509CertificateTokenInfo()
        {
            return X509CertificateTokenInfo != DefaultX509CertificateTokenInfo;
        }

        // Handles null and same-reference cases first, then requires the exact same runtime type
        // before comparing tokens. Because of the exact type check, an instance of a derived class
        // never equals a plain UserIdentity, even when all four tokens match.
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // Comparing GetType() results rather than using an "is" test keeps equality symmetric
            // between base and derived instances.
            if (obj.GetType() != GetType())
                return false;

            return Equals((UserIdentity) obj);
        }

        // Combines the four token hashes in the same order that Equals compares them, so equal
        // identities get equal hash codes. In the default unchecked context the multiplication
        // wraps on overflow instead of throwing.
        public override int GetHashCode()
        {
            int hashCode = AnonymousTokenInfo.GetHashCode();
            // Worked example: if the four token hashes are 1, 2, 3 and 4, the steps give 397 XOR 2
            // = 399, then 158403 XOR 3 = 158400, then 62884800 XOR 4 = 62884804.
            hashCode = (hashCode*397) ^ KerberosTokenInfo.GetHashCode();
            hashCode = (hashCode*397) ^ UserNameTokenInfo.GetHashCode();
            hashCode = (hashCode*397) ^ X509CertificateTokenInfo.GetHashCode();

            return hashCode;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void OverrideBy([NotNull] UserIdentity other)
        {
            ContractUtils.RequiresNotNull(other, "other");
        }

        // Lists each token whose IsConfigured is true, in a fixed order. For example, with the
        // anonymous and user name tokens configured the result is "(Anonymous, UserName)", and
        // with none configured it is "()".
        [NotNull]
        public override string ToString()
        {
            List<string> specifiedList = new List<string>();

            if (AnonymousTokenInfo.IsConfigured)
                specifiedList.Add("Anonymous");
            if (KerberosTokenInfo.IsConfigured)
                specifiedList.Add("Kerberos");
            if (UserNameTokenInfo.IsConfigured)
                specifiedList.Add("UserName");
            if (X509CertificateTokenInfo.IsConfigured)
                specifiedList.Add("X509Certificate");

            // The invariant culture keeps the text the same on every machine.
            return String.Format(CultureInfo.InvariantCulture, "({0})",
                String.Join(", ", specifiedList));
        }

        // Returns a new UserIdentity built from copies of the four tokens, made by DeepClone.
        public override object Clone()
        {
            return DeepClone();
        }

        // ReSharper disable InconsistentNaming

        Type ComTypes._UserIdentity.GetType()
        {
            // This explicit implementation gives COM clients the runtime type of the object, so
            // for a derived instance it returns the derived type.
            return GetType();
        }
        // ReSharper restore InconsistentNaming

        #region Protected members

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UserIdentity other)
        {
            // Compares the tokens in a fixed order and stops at the first mismatch. It relies on
            // each token type's own Equals, and none of the tokens can be null here because of the
            // class invariant.
            ContractUtils.RequiresNotNull(other, "other");
            return AnonymousTokenInfo.Equals(other.AnonymousTokenInfo) &&
                KerberosTokenInfo.Equals(other.KerberosTokenInfo) &&
                UserNameTokenInfo.Equals(other.UserNameTokenInfo) &&
                X509CertificateTokenInfo.Equals(other.X509CertificateTokenInfo);
        }

        #endregion

        #region INotifyPropertyChanged Members

        // Marked NonSerialized on the backing field, so subscribers are not saved with the object.
        // After binary deserialization the event has no subscribers.
        [Description("Occurs when a property value changes.")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        // CallerMemberName fills the name automatically when a setter calls this without an
        // argument. The setters here pass the name explicitly.
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        protected virtual void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null)
        {
            // The handler is read into a local so that a subscriber removed between the null check
            // and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        // Writes the base Parameters data first, then the four tokens under fixed keys. The
        // protected serialization constructor reads those same keys back, so both lists must
        // change together.
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId="#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId="#0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            base.GetObjectData(info, context);

            info.AddValue("AnonymousTokenInfo", AnonymousTokenInfo);
            info.AddValue("KerberosTokenInfo", KerberosTokenInfo);
            info.AddValue("UserNameTokenInfo", UserNameTokenInfo);
            info.AddValue("X509CertificateTokenInfo", X509CertificateTokenInfo);
        }

        #region ComTypes.IUserIdentity Members

        // COM clients get the same summary as ToString, such as "(Kerberos)".
        string ComTypes._UserIdentity.DisplayString
        {
            get
            {
                return ToString();
            }
        }

        // Both accessors cast this to the base _Parameters interface and forward to it, so the
        // name is stored by Parameters and not by this class.
        string ComTypes._UserIdentity.StandardName
        {
            get
            {
                Contract.Ensures(Contract.Result<string>() != null);

                return ((BaseLib.ComTypes._Parameters)this).StandardName;
            }
            set
            {
                ((BaseLib.ComTypes._Parameters)this).StandardName = value;
            }
        }

        #endregion

        #region Xml serialization/deserialization

        // Reads the base content first and then the four elements in the same order that
        // WriteXmlElement writes them. Each value goes through its setter, so the null check and
        // change notification apply to XML input as well.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);

            // Each element is read with the same default that the ShouldSerialize* methods compare
            // against, which pairs it with the writer's use of that default.
            AnonymousTokenInfo = reader.DeserializeWithDefault("AnonymousTokenInfo", XmlNs, DefaultAnonymousTokenInfo);
            KerberosTokenInfo = reader.DeserializeWithDefault("KerberosTokenInfo", XmlNs, DefaultKerberosTokenInfo);
            UserNameTokenInfo = reader.DeserializeWithDefault("UserNameTokenInfo", XmlNs, DefaultUserNameTokenInfo);
            X509CertificateTokenInfo = reader.DeserializeWithDefault("X509CertificateTokenInfo", XmlNs, DefaultX509CertificateTokenInfo);
        }

        // Writes the base content first, then each token together with its default. The element
        // names, order and namespace must match ReadXmlElement.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            writer.SerializeWithDefault("AnonymousTokenInfo", XmlNs, AnonymousTokenInfo, DefaultAnonymousTokenInfo);
            writer.SerializeWithDefault("KerberosTokenInfo", XmlNs, KerberosTokenInfo, DefaultKerberosTokenInfo);
            writer.SerializeWithDefault("UserNameTokenInfo", XmlNs, UserNameTokenInfo, DefaultUserNameTokenInfo);
            writer.SerializeWithDefault("X509CertificateTokenInfo", XmlNs, X509CertificateTokenInfo, DefaultX509CertificateTokenInfo);
        }

        // ReSharper disable ConvertPropertyToExpressionBody

        [NotNull]
        private string XmlNs
        {
            // A single namespace shared by reading and writing. Changing it here changes both
            // sides at once, and XML written with the old value would no longer match the element
            // names being read.
            get
            {
                Contract.Ensures(Contract.Result<string>() != null);

                return @"urn:BriviNex/BaseLib/IdentityModel/User";
            }
        }

        // ReSharper restore ConvertPropertyToExpressionBody
        #endregion

        #region Cloning/copying support

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private UserIdentity DeepClone()
        {
            // Builds each token through its own copy constructor and passes the copies to the
            // private constructor, so the clone shares no token instances with this identity.
            Contract.Ensures(Contract.Result<UserIdentity>() != null);

            return new UserIdentity(new AnonymousTokenInfo(AnonymousTokenInfo), new KerberosTokenInfo(KerberosTokenInfo), new UserNameTokenInfo(UserNameTokenInfo), new X509CertificateTokenInfo(X509CertificateTokenInfo));
        }

        #endregion

        #region Contract invariant

        // States the rule every constructor and setter keeps: none of the four token fields is
        // ever null.
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_anonymousTokenInfo != null);
            Contract.Invariant(_kerberosTokenInfo != null);
            Contract.Invariant(_userNameTokenInfo != null);
            Contract.Invariant(_x509CertificateTokenInfo != null);
        }

        #endregion

        #region Underlying storage

        // The backing fields are hidden from the debugger, so debugger views show the public
        // properties instead. Only the setters, the serialization constructor and the private
        // constructor write to them.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private AnonymousTokenInfo _anonymousTokenInfo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private KerberosTokenInfo _kerberosTokenInfo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private UserNameTokenInfo _userNameTokenInfo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private X509CertificateTokenInfo _x509CertificateTokenInfo;

        #endregion
    }
}
