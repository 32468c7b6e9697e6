using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Net.ComTypes;
using BriviNex.BaseLib.Networking.ValueDomains;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.Net
{
    /// <summary>
    /// Provides credentials for password-based authentication schemes such as basic, digest, NTLM and Kerberos.
    /// </summary>
    [Serializable]
    [ComDefaultInterface(typeof(_NetworkCredential2))]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [Guid("478DE0DC-1702-4918-A755-8CD1488CBB2E")]
    [ComVisible(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    [DisplayName("Network Credential 2")]
    [Description("Provides credentials for password-based authentication schemes such as basic, digest, NTLM and Kerberos.")]
    [Instances(typeof(NetworkCredential2))]
    [Instances("BriviNex.BaseLibFactory.Net.NetworkCredential2Instances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    // ReSharper disable once InconsistentNaming
    public class NetworkCredential2 : NetworkCredential, _NetworkCredential2, INotifyPropertyChanged,
        ISerializable, IXmlSerializable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkCredential2"/> class.
        /// </summary>
        public NetworkCredential2()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkCredential2"/> class, based on another instance.
        /// </summary>
        /// <param name="networkCredential2">The instance to use as a source for new instance.</param>
        public NetworkCredential2([NotNull] NetworkCredential2 networkCredential2) :
            this((NetworkCredential) Always.PassThroughNonNull(networkCredential2, nameof(networkCredential2)))
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkCredential2"/> class, based on
        /// a <see cref="System.Net.NetworkCredential"/> instance.
        /// </summary>
        /// <param name="networkCredential">The instance to use as a source for new instance.</param>
        public NetworkCredential2([NotNull] NetworkCredential networkCredential) :
            this(Always.PassThroughNonNull(networkCredential, nameof(networkCredential)).UserName,
            Always.PassThroughNonNull(networkCredential, nameof(networkCredential)).Password,
            Always.PassThroughNonNull(networkCredential, nameof(networkCredential)).Domain)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkCredential2"/> class, representing a username/password combination.
        /// </summary>
        /// <param name="userName">The name of the user associated with the credentials.</param>
        /// <param name="password">The password for the user name.</param>
        public NetworkCredential2([CanBeNull] string userName, [CanBeNull] string password) : base(userName, password)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkCredential2"/> class, representing a user name/password combination.
        /// </summary>
        /// <param name="userName">The name of the user associated with the credentials.</param>
        /// <param name="password">The password that is associated with the credentials used to gain access to the network resource.</param>
        public NetworkCredential2([CanBeNull] string userName, [CanBeNull] SecureString password) : base(userName, password)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkCredential2"/> class, representing a user name/password combination.
        /// </summary>
        /// <param name="userName">The name of the user associated with the credentials.</param>
        /// <param name="password">The password that is associated with the credentials used to gain access to the network resource.</param>
        /// <param name="domain">The network domain that verifies the credentials.</param>
        public NetworkCredential2([CanBeNull] string userName, [CanBeNull] string password, [CanBeNull] string domain) :
            base(userName, password, domain)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkCredential2"/> class, representing a user name/password combination.
        /// </summary>
        /// <param name="userName">The name of the user associated with the credentials.</param>
        /// <param name="password">The password that is associated with the credentials used to gain access to the network resource.</param>
        /// <param name="domain">The network domain that verifies the credentials.</param>
        public NetworkCredential2([CanBeNull] string userName, [CanBeNull] SecureString password, [CanBeNull] string domain) :
            base(userName, password, domain)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkCredential2"/> class from serialized data.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        protected NetworkCredential2([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Each key is read as a string and may be null, matching what GetObjectData wrote.
            Always.RequiresNotNull(info, nameof(info));
            UserName = info.GetString("UserName");
            Password = info.GetString("Password");
            Domain = info.GetString("Domain");
        }

        #region Public static properties

        /// <summary>
        /// Gets a new blank instance of the <see cref="NetworkCredential2"/> class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        // ReSharper disable once UnusedMember.Global
        public static NetworkCredential2 Empty => new NetworkCredential2();

        #endregion

        #region Public static operators

        /// <summary>
        /// Checks two instances for equality.
        /// </summary>
        /// <param name="left">Instance on the left side.</param>
        /// <param name="right">Instance on the right side.</param>
        public static bool operator ==(NetworkCredential2? left, NetworkCredential2? right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Checks two instances for inequality.
        /// </summary>
        /// <param name="left">Instance on the left side.</param>
        /// <param name="right">Instance on the right side.</param>
        public static bool operator !=(NetworkCredential2? left, NetworkCredential2? right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Private static methods

        [NotNull]
        private static string MakeUserString([NotNull] string domain, [NotNull] string userName)
        {
            if (!domain.IsEmpty())
            {
                return domain + @"\" + userName;
            }

            return userName;
        }

        #endregion

        #region Public instance properties

        /// <summary>
        /// Gets or sets the network domain that verifies the credentials.
        /// </summary>
        /// <value>The name of the domain.</value>
        [DataMember]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue("")]
        [Description("The machine name that verifies the credentials. Usually this is the host machine.")]
        [DisplayName("Domain")]
        [PropertyBehavior(false)]
        [ValidValue(null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public new string Domain
        {
            get => base.Domain;
            set
            {
                // Assigning an equal value raises no PropertyChanged, so listeners only see real
                // changes.
                if (value == base.Domain)
                { return; }
                base.Domain = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the password for the user name.
        /// </summary>
        /// <value>The password.</value>
        [DataMember]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue("")]
        [Description("The password for the user name.")]
        [DisplayName("Password")]
        [PropertyBehavior(false)]
        [ValidValue(null)]
        [ValidValue("TestPassword")]
        [ValidValues(typeof(string))]
        public new string Password
        {
            get => base.Password;
            set
            {
                // Password is compared as plain text, so setting the same string raises no event.
                if (value == base.Password)
                { return; }
                base.Password = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the secure password for the user name.
        /// </summary>
        /// <value>The password.</value>
        [CLSCompliant(false)]
        // ReSharper disable once RedundantAttributeUsageProperty
        [Browsable(false)]
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("The password for the user name.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Secure Password")]
        [PropertyBehavior(false)]
        [ValidValue(null)]
        [XmlIgnore]
        public new SecureString? SecurePassword
        {
            get => base.SecurePassword;
            set
            {
                // SecureString is compared by reference, so a new instance with the same
                // characters still counts as a change.
                if (value == base.SecurePassword)
                { return; }

                base.SecurePassword = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the user name.
        /// </summary>
        /// <value>The username.</value>
        [DataMember]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue("")]
        [Description("The user name associated with this credential.")]
        [DisplayName("User Name")]
        [PropertyBehavior(false)]
        [ValidValue(null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public new string UserName
        {
            get => base.UserName;
            set
            {
                if (value == base.UserName)
                { return; }

                base.UserName = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Public instance methods

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">Object to compare the current instance to.</param>
        /// <returns>
        /// <c>true</c> if the specified object is equal to the current object, <c>false</c> otherwise.
        /// </returns>
        [MustUseReturnValue]
        public override bool Equals([NotNullWhen(true)] object? obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Exact type match keeps equality symmetric between this class and derived types.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((NetworkCredential2) obj);
        }

        /// <summary>
        /// Returns the hash code.
        /// </summary>
        /// <returns>
        /// Hash code.
        /// </returns>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            // Unchecked lets the 397 multiplier wrap on overflow instead of throwing; null members
            // add 0.
            unchecked
            {
                int hashCode = 0;
                // Null and empty strings hash differently here while Equals treats them as equal,
                // so such pairs can break the hash contract.
                hashCode = (hashCode * 397) ^ (UserName?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (Password?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (Domain?.GetHashCode() ?? 0);
                return hashCode;
            }
        }

        /// <summary>
        /// Returns a string representation of this object.
        /// </summary>
        /// <returns>
        /// String representation of this instance.
        /// </returns>
        [MustUseReturnValue]
        public override string ToString()
        {
            // Null domain and user name are shown as empty, so a blank credential prints as an
            // empty string.
            return MakeUserString(Domain ?? "", UserName ?? "");
        }

        #endregion

        #region Public events

        // http://msdn.microsoft.com/en-us/library/system.componentmodel.inotifypropertychanged.aspx

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [Description("Occurs when a property value changes.")]
        [DisplayName("Property Changed")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler? PropertyChanged;

        #endregion

        #region ISerializable members

        /// <summary>
        /// Implements <see cref="ISerializable.GetObjectData"/> method.
        /// </summary>
        // ReSharper disable once UnusedParameter.Global
        public virtual void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            // Keys must match those read by the serialization constructor.
            info.AddValue("UserName", UserName);
            info.AddValue("Password", Password);
            info.AddValue("Domain", Domain);
        }

        #endregion ISerializable implementation

        #region IXmlSerializable implementation

        /// <summary>
        /// This method is reserved and should not be used.
        /// </summary>
        [ComVisible(false)]
        public XmlSchema? GetSchema() => null;

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader">The stream from which the object is deserialized.</param>
        [ComVisible(false)]
        public void ReadXml(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            reader.MoveToContent();
            // The wrapper element is consumed without checking its name or namespace, so the
            // element name is chosen by the caller.
            reader.ReadStartElement(/* No name check, use no namespace check */);
            // Elements are read in order UserName, Password, Domain; this must stay aligned with
            // WriteXml.
            UserName = reader.ReadElementContentAsStringIfPresent("UserName", XmlNs);
            Password = reader.ReadElementContentAsStringIfPresent("Password", XmlNs);
            Domain = reader.ReadElementContentAsStringIfPresent("Domain", XmlNs);
            reader.ReadEndElement();
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The stream to which the object is serialized.</param>
        [ComVisible(false)]
        public void WriteXml(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            // Null members are left out entirely, and ReadXml takes a missing element as absent.
            writer.WriteElementStringIfNotNull("UserName", XmlNs, UserName);
            writer.WriteElementStringIfNotNull("Password", XmlNs, Password);
            writer.WriteElementStringIfNotNull("Domain", XmlNs, Domain);
        }
        #endregion

        /// <summary>
        /// Returns a <see cref="System.Net.NetworkCredential"/> object that is valid for the specified URI and authentication type.
        /// </summary>
        /// <param name="uriString">The URI that the client is providing authentication for.</param>
        /// <param name="authType">The authentication scheme used by the server.</param>
        public NetworkCredential2 GetCredential(string uriString, string authType)
        {
            // A null uriString becomes an empty string, which Uri rejects with an exception.
            NetworkCredential networkCredential = base.GetCredential(new Uri(uriString ?? ""), authType);
            // The base result is wrapped again so callers get the observable, serializable type.
            return new NetworkCredential2(networkCredential.UserName, networkCredential.SecurePassword, networkCredential.Domain);
        }

        /// <summary>
        /// Returns a <see cref="System.Net.NetworkCredential"/> object that is associated with the specified host computer name, TCP/IP port number,
        /// and authentication protocol.
        /// </summary>
        /// <param name="host">The host computer name the client is providing authentication for.</param>
        /// <param name="port">The port on the host.</param>
        /// <param name="authenticationType">The authentication scheme used.</param>
        public NetworkCredential2 GetCredentialByHost([ValueDomain(typeof(DnsComputerNameValueDomain))]
            string host, int port, string authenticationType)
        {
            // Result is copied into a new instance in the same way as GetCredential.
            NetworkCredential networkCredential = base.GetCredential(host, port, authenticationType);
            return new NetworkCredential2(networkCredential.UserName, networkCredential.SecurePassword, networkCredential.Domain);
        }

        #region ComTypes._NetworkCredential2

        /// <summary>
        /// Gets the display string.
        /// </summary>
        /// <value>
        /// The display string.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        // ReSharper disable once InconsistentNaming
        string _NetworkCredential2.DisplayString => this.ToString();

        /// <summary>
        /// Gets the type.
        /// </summary>
        // ReSharper disable once InconsistentNaming
        Type _NetworkCredential2.GetType()
        {
            // Explicit implementation for COM clients, which cannot call the inherited GetType
            // directly.
            return GetType();
        }
        #endregion

        /// <summary>
        /// Determines whether the specified <see cref="NetworkCredential2" />, is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="NetworkCredential2" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="NetworkCredential2" /> is equal to
        /// this instance; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">other</exception>
        [MustUseReturnValue]
        protected bool Equals([NotNull] NetworkCredential2 other)
        {
            Always.RequiresNotNull(other, nameof(other));
            // Null and empty are treated as equal for every member, and comparison is ordinal and
            // case-sensitive.
            return string.Equals(UserName ?? "", other.UserName ?? "") && string.Equals(Password ?? "", other.Password ?? "") &&
                   string.Equals(Domain ?? "", other.Domain ?? "");
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">The name of the property that has changed.</param>
        protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            // CallerMemberName fills in the name of the calling property setter.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool IsEmpty => string.IsNullOrEmpty(UserName) && string.IsNullOrEmpty(Password) && string.IsNullOrEmpty(Domain);

        #region Private properties

        /// <summary>
        /// Gets the namespace used by the data contract serializer.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace<NetworkCredential2>(this);

        #endregion
    }
}
