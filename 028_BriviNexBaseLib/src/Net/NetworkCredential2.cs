/*
 * Extends NetworkCredential with property-change notification, value equality and three
 * serialization routes: ISerializable, IXmlSerializable and data-contract members. The new
 * UserName, Password, Domain and SecurePassword properties hide the base ones and forward to them.
 * Each setter raises PropertyChanged only when the value really changes. Because the properties
 * are hidden rather than overridden, code that holds the object as a plain NetworkCredential sets
 * the base properties and raises no event. Equality, hashing and all serialization use only the
 * UserName, Password and Domain strings, and the copy constructors carry over those same three
 * strings.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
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
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Net.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.BaseLib.Net
{
    /// <summary>
    /// Provides credentials for password-based authentication schemes such as
    /// basic, digest, NTLM and Kerberos.
    /// </summary>
    [Serializable]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [CLSCompliant(true), ComVisible(true), Guid("478DE0DC-1702-4918-A755-8CD1488CBB2E"),
    ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(_NetworkCredential2))]
    [Designable, Description("Provides credentials for password-based authentication schemes such as basic, digest, NTLM and Kerberos.")]
    [Instances(typeof(NetworkCredential2))]
    [Instances("BriviNex.BaseLibFactory.Net.NetworkCredential2Instances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class NetworkCredential2 : NetworkCredential, _NetworkCredential2, INotifyPropertyChanged, ISerializable, IXmlSerializable
    {
        // Sets no values itself; all three properties keep whatever the base default constructor
        // gives them.
        public NetworkCredential2()
        {
        }

        // The cast selects the NetworkCredential overload, so the three strings are copied there;
        // without the cast the call would bind to this constructor again.
        public NetworkCredential2([NotNull] NetworkCredential2 networkCredential2)
            : this((NetworkCredential) networkCredential2)
        {
            #region Contract
            ContractUtils.RequiresNotNull(networkCredential2, nameof(networkCredential2));
            #endregion // Contract
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public NetworkCredential2([NotNull] NetworkCredential networkCredential) : this(networkCredential.UserName, networkCredential.Password, networkCredential.Domain)
        {
            #region Contract
            ContractUtils.RequiresNotNull(networkCredential, nameof(networkCredential));
            #endregion // Contract
        }

        // These overloads hand their values straight to the base constructor. That sets the base
        // properties directly, so no PropertyChanged is raised during construction.
        public NetworkCredential2([CanBeNull] string userName, [CanBeNull] string password)
            : base(userName, password)
        {
        }

        public NetworkCredential2([CanBeNull] string userName, [CanBeNull] SecureString password)
            : base(userName, password)
        {
        }

        public NetworkCredential2([CanBeNull] string userName, [CanBeNull] string password, [CanBeNull] string domain)
            : base(userName, password, domain)
        {
        }

        public NetworkCredential2([CanBeNull] string userName, [CanBeNull] SecureString password, [CanBeNull] string domain)
            : base(userName, password, domain)
        {
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Security", "CA2116:AptcaMethodsShouldOnlyCallAptcaMethods")]
        protected NetworkCredential2([NotNull] SerializationInfo info, StreamingContext context)
        {
            #region Contract
            ContractUtils.RequiresNotNull(info, nameof(info));
            #endregion // Contract
            // These assignments go through the new setters, which call the virtual
            // OnPropertyChanged. No handler can be attached yet, but an override in a derived
            // class runs here before the derived constructor body.
            UserName = info.GetString(nameof(UserName));
            Password = info.GetString(nameof(Password));
            Domain = info.GetString(nameof(Domain));
        }

        /// <summary>
        /// Gets a credential object that is empty.
        /// </summary>
        [NotNull]
        public static NetworkCredential2 Empty
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<NetworkCredential2>();
                #region Epilogue
                // A new instance is built on every access, so changes made to one returned object
                // never show up in the next.
                var result = new NetworkCredential2();
                return result;
                #endregion // Epilogue
            }
        }

        [NotNull]
        private static string MakeUserString([NotNull] string domain, [NotNull] string userName)
        {
            #region Contract
            ContractUtils.RequiresNotNull(domain, nameof(domain));
            ContractUtils.RequiresNotNull(userName, nameof(userName));
            ContractUtils.EnsuresNotNullResult<string>();
            #endregion // Contract

            #region Epilogue
            // A domain of exactly "." drops the prefix. For example, domain "." and user "alice"
            // give "alice", domain "CORP" gives "CORP\alice", and an empty domain gives "\alice".
            var result = string.CompareOrdinal(domain, @".") == 0 ? userName : domain + @"\" + userName;
            return result;
            #endregion // Epilogue
        }

        /// <summary>
        /// Gets or sets the host or machine that verifies the credentials.
        /// </summary>
        [Description("The machine name that verifies the credentials. Usually this is the host machine.")]
        [DisplayName("Domain")]
        [DataMember, DefaultValue("")]
        [PropertyBehavior(false), ValidValue(null), ValidValues(typeof(string)), ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public new string Domain
        {
            get { return base.Domain; }
            set
            {
                // String == compares by value, so assigning equal text raises no event; null and
                // "" count as different.
                if (value == base.Domain) return;
                base.Domain = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the password for the user name.
        /// </summary>
        [Description("The password for the user name.")]
        [DisplayName("Password")]
        [DataMember, DefaultValue("")]
        [PropertyBehavior(false), ValidValue(null), ValidValue("TestPassword"), ValidValues(typeof(string))]
        public new string Password
        {
            get { return base.Password; }
            set
            {
                if (value == base.Password) return;
                base.Password = value;
                OnPropertyChanged();
            }
        }

        [XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        [CanBeNull]
        [Description("The password for the user name.")]
        [DisplayName("Secure Password")]
        [CLSCompliant(false)]
        [PropertyBehavior(false), ValidValue(null)]
        public new SecureString SecurePassword
        {
            get { return base.SecurePassword; }
            set
            {
                // SecureString has no value equality, so the check is by reference: any other
                // instance raises the event, even if its content is the same. Only a
                // SecurePassword notification is raised here, although the base class also derives
                // Password from this value.
                if (ReferenceEquals(value, base.SecurePassword)) return;
                base.SecurePassword = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the user name associated with this credential.
        /// </summary>
        [Description("The user name associated with this credential.")]
        [DisplayName("User Name")]
        [DataMember, DefaultValue("")]
        [PropertyBehavior(false), ValidValue(null), ValidValues(typeof(string)), ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public new string UserName
        {
            get { return base.UserName; }
            set
            {
                if (value == base.UserName) return;
                base.UserName = value;
                OnPropertyChanged();
            }
        }

        public static bool operator ==([CanBeNull] NetworkCredential2 left, [CanBeNull] NetworkCredential2 right)
        {
            // The static object.Equals returns true when both are null and false when only one is
            // null; otherwise it calls the Equals(object) override below.
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] NetworkCredential2 left, [CanBeNull] NetworkCredential2 right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to the current <see cref="object"/>.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="object"/> is equal to the current <see cref="object"/>; otherwise, <c>false</c>.
        /// </returns>
        /// <remarks>
        /// Necessary for proper functioning of collections that determine
        /// equality of items via the <see cref="object.Equals(object)"/> method.
        /// </remarks>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The runtime types must match exactly, so a derived-class instance with the same
            // strings is not equal; this keeps equality symmetric.
            if (obj.GetType() != GetType()) return false;
            return Equals((NetworkCredential2) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var result = 0;
                // Each null string adds 0, so an all-null credential hashes to 0. The hash uses
                // the same three strings as Equals, which keeps equal objects at equal hashes.
                // Since the properties can change, an instance stored in a hash-based collection
                // must not be altered while it is there.
                result = (result * 397) ^ (UserName?.GetHashCode() ?? 0);
                result = (result * 397) ^ (Password?.GetHashCode() ?? 0);
                result = (result * 397) ^ (Domain?.GetHashCode() ?? 0);
                return result;
            }
        }

        /// <summary>
        /// Returns a <see cref="string"/> that represents the current <see cref="object"/>.
        /// </summary>
        /// <returns>A <see cref="string"/> that represents the current <see cref="object"/>.</returns>
        public override string ToString()
        {
            // Nulls become empty strings because MakeUserString requires non-null arguments; a
            // null domain and user "bob" give "\bob".
            return MakeUserString(Domain ?? @"", UserName ?? @"");
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [field: NonSerialized]
        [Description("Occurs when a property value changes.")]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Obtains a network credential for the specified Uniform Resource Identifier (URI) and authentication protocol.
        /// </summary>
        /// <param name="uriString">The Uniform Resource Identifier (URI) that the client is providing authentication for.</param>
        /// <param name="authType">The authentication protocol.</param>
        /// <returns>
        /// A <see cref="NetworkCredential2"/> object or a null reference (Nothing in Visual Basic) if there are no credentials for the supplied URI prefix and authentication type.
        /// </returns>
        public NetworkCredential2 GetCredential(string uriString, string authType)
        {
            // A null uriString becomes new Uri(""), which throws UriFormatException. The base
            // result is copied into a new NetworkCredential2, so callers get this type and not a
            // base NetworkCredential.
            var networkCredential = base.GetCredential(new Uri(uriString ?? @""), authType);
            return new NetworkCredential2(networkCredential.UserName, networkCredential.SecurePassword, networkCredential.Domain);
        }

        public NetworkCredential2 GetCredentialByHost(string host, int port, string authenticationType)
        {
            // The same copy step as GetCredential, but the base credential is looked up by host,
            // port and authentication type instead of by URI.
            var networkCredential = base.GetCredential(host, port, authenticationType);
            return new NetworkCredential2(networkCredential.UserName, networkCredential.SecurePassword, networkCredential.Domain);
        }

        #region _NetworkCredential2 Members

        string _NetworkCredential2.DisplayString
        {
            // Gives COM clients the same text as ToString.
            get { return ToString(); }
        }

        #endregion // _NetworkCredential2 Members

        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        public virtual void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            #region Contract
            NoContract.RequiresNotNull(info, nameof(info));
            #endregion // Contract
            // The keys come from nameof, so renaming a property changes its key. Data written
            // before the rename would then no longer match what the deserialization constructor
            // reads.
            info.AddValue(nameof(UserName), UserName);
            info.AddValue(nameof(Password), Password);
            info.AddValue(nameof(Domain), Domain);
        }

        // IXmlSerializable expects null here; the XML layout is defined only by ReadXml and
        // WriteXml.
        public XmlSchema GetSchema()
        {
            // Reserved.
            return null;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public void ReadXml(XmlReader reader)
        {
            #region Contract
            NoContract.RequiresNotNull(reader, nameof(reader));
            #endregion // Contract
            // MoveToContent skips declarations and whitespace, then ReadStartElement consumes the
            // wrapper element that the serializer wrote around the content of WriteXml.
            reader.MoveToContent();
            reader.ReadStartElement();
            // The three elements are read in the same order WriteXml writes them, in the namespace
            // given by XmlNs. Any change to the order or the names must be made in both methods.
            UserName = reader.ReadElementContentAsStringIfPresent(@"UserName", XmlNs);
            Password = reader.ReadElementContentAsStringIfPresent(@"Password", XmlNs);
            Domain = reader.ReadElementContentAsStringIfPresent(@"Domain", XmlNs);
            // Consumes the wrapper's end tag, so the reader is left just after this object, as
            // IXmlSerializable requires.
            reader.ReadEndElement();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public void WriteXml(XmlWriter writer)
        {
            #region Contract
            NoContract.RequiresNotNull(writer, nameof(writer));
            #endregion // Contract
            // Writes only the child elements; the serializer writes the wrapper element. The
            // element names match the strings ReadXml looks for.
            writer.WriteElementStringIfNotNull(@"UserName", XmlNs, UserName);
            writer.WriteElementStringIfNotNull(@"Password", XmlNs, Password);
            writer.WriteElementStringIfNotNull(@"Domain", XmlNs, Domain);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] NetworkCredential2 other)
        {
            #region Contract
            ContractUtils.RequiresNotNull(other, nameof(other));
            #endregion // Contract
            // Ordinal string comparison of the three strings; SecurePassword is compared only
            // through Password, which the base class derives from it.
            return UserName == other.UserName && Password == other.Password && Domain == other.Domain;
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">Name of the property that has changed.</param>
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        protected virtual void OnPropertyChanged([CallerMemberName, CanBeNull] string propertyName = null)
        {
            // With CallerMemberName, a setter that calls without an argument passes its own name,
            // for example "Domain".
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                #region Epilogue
                // The cast to the interface calls its GetType member, which returns the runtime
                // type. The namespace is therefore the simple type name, "NetworkCredential2"
                // here, and XML written by a derived class uses that class's name instead.
                var result = ((_NetworkCredential2)(object)this).GetType().Name;
                return result;
                #endregion // Epilogue
            }
        }

        #region _NetworkCredential2 Members (generated code)

        Type _NetworkCredential2.GetType()
        {
            // Returns the runtime type. This lets COM callers reach it and lets XmlNs use it.
            return GetType();
        }

        #endregion // _NetworkCredential2 Members (generated code)
    }
}
