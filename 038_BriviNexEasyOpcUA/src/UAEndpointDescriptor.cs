using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.IdentityModel.User;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.ComTypes;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Internal;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Contains data defining a connection to the OPC-UA Server (mainly, its URL string).
    /// </summary>
    /// <remarks>
    /// This is an instantiable public class, with design-time support,
    /// with XML serialization and binary serialization.<br />
    /// </remarks>
    /// <threadsafety static="true" instance="true" />
    [ComDefaultInterface(typeof(_UAEndpointDescriptor))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("F4773A26-7A58-4349-8326-873629FC483F")]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Serializable]
    [Designable]
    [Instances("BriviNex.EasyOpcFactory.UA.UAEndpointDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(UAEndpointDescriptor))]
    [KnownType(typeof(UserIdentity))]
    [SecuritySafeCritical]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(UAEndpointDescriptorConverter))]
    [Editor("BriviNex.EasyOpc.UA.Design.UAEndpointDescriptorEditor, BriviNex.EasyOpcVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [Description("Contains data defining a connection to the OPC-UA Server (mainly, its URL string).")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase", Justification = "The EndpointDescriptor base class does not have an public accessible default constructor.")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface",
        Justification = "Share ComTypes METHODS between this class and UAServerTypeDescriptor.")]
    public sealed class UAEndpointDescriptor : EndpointDescriptor, _UAEndpointDescriptor
    {
        /// <summary>
        /// Default authority.
        /// </summary>
        /// <remarks>
        /// An authority component (host:port) of the endpoint URL.
        /// </remarks>
        public const string DefaultAuthority = "";

        /// <summary>
        /// Default fragment.
        /// </summary>
        /// <remarks>
        /// A fragment component of the endpoint URL.
        /// </remarks>
        public const string DefaultFragment = "";

        /// <summary>
        /// Default host.
        /// </summary>
        /// <remarks>
        /// A host component of the endpoint URL.
        /// </remarks>
        public const string DefaultHost = "";

        /// <summary>
        /// Default password.
        /// </summary>
        /// <remarks>
        /// A password component (userName:password) of the endpoint URL.
        /// </remarks>
        public const string DefaultPassword = "";

        /// <summary>
        /// Default path.
        /// </summary>
        /// <remarks>
        /// A path component of the endpoint URL.
        /// </remarks>
        public const string DefaultPath = "";

        /// <summary>
        /// Default path and query.
        /// </summary>
        /// <remarks>
        /// A path component + query component of the endpoint URL.
        /// </remarks>
        public const string DefaultPathAndQuery = "";

        /// <summary>
        /// Default query.
        /// </summary>
        /// <remarks>
        /// A query component of the endpoint URL.
        /// </remarks>
        public const string DefaultQuery = "";

        /// <summary>
        /// Default scheme name.
        /// </summary>
        public const string DefaultScheme = "opc.tcp";

        /// <summary>
        /// Default URL string.
        /// </summary>
        public const string DefaultUrlString = DefaultScheme + ":";

        /// <summary>
        /// Default user info.
        /// </summary>
        /// <remarks>
        /// A user info component (userName:password) of the endpoint URL.
        /// </remarks>
        public const string DefaultUserInfo = "";

        /// <summary>
        /// Default user name.
        /// </summary>
        /// <remarks>
        /// A user name component (userName:password) of the endpoint URL.
        /// </remarks>
        public const string DefaultUserName = "";

        // Fields
        private UserIdentity userIdentity;



        // Constructors and destructors

        /// <summary>
        /// Private constructor for deserialization.
        /// </summary>
        /// <param name="info">
        /// The object that holds the serialized object data.
        /// </param>
        /// <param name="context">
        /// The contextual information about the source or destination.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private UAEndpointDescriptor([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor has already read the serialized URL parts by the time this
            // check runs. The user identity is restored here.
            ContractUtils.RequiresNotNull(info, nameof(info));
            UserIdentity = (UserIdentity)info.GetValue("UserIdentity", typeof(UserIdentity));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAEndpointDescriptor"/> class,
        /// specifying the URL string of the endpoint.
        /// </summary>
        /// <param name="descriptorString">
        /// The OPC-UA endpoint URL string of the UAEndpointDescriptor descriptor string. Examples: http://www.opcfoundation.org/, http://127.0.0.1:8080/OPCUA.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1057:StringUriOverloadsCallSystemUriOverloads",
            Justification = "Intended usage with strings.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string",
            Justification = "Intended usage with strings.")]
        [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings", MessageId = "2#",
            Justification = "It exactly resembles the Uri class.")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Inherited class should not override any of these members.")]
        public UAEndpointDescriptor([NotNull] string descriptorString)
            : base(descriptorString)
        {
            // The string goes to the base constructor before this check runs, so the base has to
            // cope with null on its own.
            ContractUtils.RequiresNotNull(descriptorString, nameof(descriptorString));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAEndpointDescriptor"/> class,
        /// specifying the URL string of the endpoint contained in the <see cref="IUAApplicationElement"/>.
        /// </summary>
        /// <param name="applicationElement">
        /// The application element describing the endpoint.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings", MessageId = "2#",
            Justification = "It exactly resembles the Uri class.")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UAEndpointDescriptor([NotNull] IUAApplicationElement applicationElement)
            : this(applicationElement.DiscoveryUriString)
        {
            // The base constructor reads applicationElement.DiscoveryUriString before this check
            // runs. A null element therefore fails on that access, not here.
            ContractUtils.RequiresNotNull(applicationElement, nameof(applicationElement));
            // The discovery URI must be non-null, because the string constructor requires it.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(applicationElement.DiscoveryUriString != null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAEndpointDescriptor"/> class,
        /// specifying the URL string of the endpoint.
        /// </summary>
        /// <param name="endpointUri">
        /// The endpoint Uri.
        /// </param>
        public UAEndpointDescriptor([CanBeNull] Uri endpointUri)
            // See also the static FromUri() method below.
            : this((endpointUri == null) ? "" : endpointUri.AbsoluteUri)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAEndpointDescriptor"/> class
        /// by copying a given object.
        /// </summary>
        /// <param name="endpointDescriptor">
        /// An instance of <see cref="UAEndpointDescriptor"/> to be copied.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Inherited class should not override any of these members.")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings")]
        public UAEndpointDescriptor([NotNull] UAEndpointDescriptor endpointDescriptor)
            : base(endpointDescriptor)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
        }



        // Properties

        /// <summary>
        /// Gets a default instance of the UAEndpointDescriptor class.
        /// </summary>
        [NotNull]
        public static UAEndpointDescriptor Null
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAEndpointDescriptor>();
                return null;
            }
        }

        /// <summary>
        /// Gets the default (null) value for the userIdentity field.
        /// </summary>
        [NotNull]
        private static UserIdentity DefaultUserIdentity
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UserIdentity>();
                return null;
            }
        }



        // Operators

        /// <summary>
        /// Indicates whether <see cref="UAEndpointDescriptor"/> objects are the same.
        /// </summary>
        /// <param name="endpointDescriptor1">
        /// One of the <see cref="UAEndpointDescriptor"/> objects to compare. May be null.
        /// </param>
        /// <param name="endpointDescriptor2">
        /// The other of the <see cref="EndpointDescriptor"/> objects to compare. May be null.
        /// </param>
        /// <returns>
        /// True if the objects are the same; false otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] UAEndpointDescriptor endpointDescriptor1, [CanBeNull] UAEndpointDescriptor endpointDescriptor2)
        {
            // Same reference, including both null, counts as equal. This check also keeps the null
            // checks below from being reached with two nulls.
            if (ReferenceEquals(endpointDescriptor1, endpointDescriptor2))
                return true;
            // The operands are cast to object so the test does not call this operator again and
            // recurse.
            if (((object)endpointDescriptor1 == null) || ((object)endpointDescriptor2 == null))
                return false;
            // Both operands are non-null here, so the comparison goes to the typed Equals.
            return endpointDescriptor1.Equals(endpointDescriptor2);
        }

        /// <summary>
        /// Indicates whether <see cref="UAEndpointDescriptor"/> objects are different.
        /// </summary>
        /// <param name="endpointDescriptor1">
        /// One of the <see cref="UAEndpointDescriptor"/> objects to compare.
        /// </param>
        /// <param name="endpointDescriptor2">
        /// The other of the <see cref="UAEndpointDescriptor"/> objects to compare.
        /// </param>
        /// <returns>
        /// True if the objects are different; false otherwise.
        /// </returns>
        public static bool operator !=([CanBeNull] UAEndpointDescriptor endpointDescriptor1, [CanBeNull] UAEndpointDescriptor endpointDescriptor2)
        {
            // Defined through == so the two operators cannot disagree.
            return !(endpointDescriptor1 == endpointDescriptor2);
        }


        /// <summary>
        /// Returns a <see cref="UAEndpointDescriptor"/> object, initialized from
        /// a <see cref="string"/>.
        /// </summary>
        /// <param name="endpointDescriptorString">
        /// A <see cref="string"/> to convert to a <see cref="UAEndpointDescriptor"/>.
        /// </param>
        /// <returns>
        /// A <see cref="UAEndpointDescriptor"/> object.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1057:StringUriOverloadsCallSystemUriOverloads",
            Justification = "Intended usage with strings.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames",
            Justification = "Intended usage with strings.")]
        [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings",
            Justification = "It exactly resembles the Uri class.")]
        public static implicit operator UAEndpointDescriptor([CanBeNull] string endpointDescriptorString)
        {
            ContractUtils.EnsuresNotNullResult<UAEndpointDescriptor>();
            return null;
        }

        /// <summary>
        /// Returns a <see cref="UAEndpointDescriptor"/> object, initialized from
        /// a <see cref="Uri"/>.
        /// </summary>
        /// <param name="endpointUri">
        /// The endpoint URI.
        /// </param>
        /// <returns>
        /// A <see cref="UAEndpointDescriptor"/> object.
        /// </returns>
        /// <example>
        /// <para>The following C# example converts a URI "opc.tcp://127.0.0.1:8080/OPCUA" to <see cref="UAEndpointDescriptor"/>.
        /// </para>
        /// <code language="cs">UAEndpointDescriptor descriptor = new Uri("opc.tcp://127.0.0.1:8080/OPCUA");</code>
        /// </example>
        [NotNull]
        public static implicit operator UAEndpointDescriptor([CanBeNull] Uri endpointUri)
        {
            ContractUtils.EnsuresNotNullResult<UAEndpointDescriptor>();
            return null;
        }

        /// <summary>
        /// Parses an endpoint descriptor from its string representation.
        /// </summary>
        /// <param name="endpointDescriptorString">
        /// The string representation of the endpoint URL.
        /// </param>
        /// <returns>
        /// A construct representing the endpoint descriptor.
        /// </returns>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes",
            Justification = "Constructor initializes the value.")]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings")]
        [NotNull]
        public static UAEndpointDescriptor FromString([CanBeNull] string endpointDescriptorString)
        {
            ContractUtils.EnsuresNotNullResult<UAEndpointDescriptor>();
            return null;
        }

        /// <summary>
        /// Parses and endpoint descriptor from a <see cref="Uri"/> representation.
        /// </summary>
        /// <param name="endpointUri">
        /// The endpoint Uri.
        /// </param>
        /// <returns>
        /// A construct representing the endpoint descriptor.
        /// </returns>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes",
            Justification = "Constructor initializes the value.")]
        [NotNull]
        public static UAEndpointDescriptor FromUri([CanBeNull] Uri endpointUri)
        {
            ContractUtils.EnsuresNotNullResult<UAEndpointDescriptor>();
            return null;
        }

        #region Class {confined to base}

        // Properties

        /// <summary>
        /// Gets the unescaped authority component of the endpoint URI.
        /// </summary>
        [DefaultValue(DefaultAuthority)]
        [Description("An authority part of the resource URI.")]
        [DisplayName("Authority")]
        [Category("Derived")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(false)]
        [ValidValue((string)null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public new string Authority
        {
            // Authority is a derived part (host and port), which is why it sits in the "Derived"
            // category. It is not part of XML or data-contract output.
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get { return base.Authority; }
            // This and the other part setters below only forward to the base. The base rebuilds
            // the URL string from the parts.
            set { base.Authority = value; }
        }

        /// <summary>
        /// Gets or sets the escaped fragment component of the URI.
        /// </summary>
        /// <seealso cref="EasyOpc.UA.UAEndpointDescriptor.PathAndQuery"/>
        [DefaultValue(DefaultFragment)]
        [Description("The fragment portion of the URI.")]
        [DisplayName("Fragment")]
        [Category("URI Builder")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        [IgnoreDataMember]
        [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Runtime.Serialization.IgnoreDataMemberAttribute")]
        [ValidValue((string)null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public new string Fragment
        {
            // Fragment, Host, Password, Path, Port, Query and UserName are all marked XmlIgnore
            // and IgnoreDataMember. They persist only through UrlString, so a value set here
            // survives serialization only as part of the URL.
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get { return base.Fragment; }
            set { base.Fragment = value; }
        }

        /// <summary>
        /// Gets or sets the host component of the URL.
        /// </summary>
        [DefaultValue(DefaultHost)]
        [Description("The Domain Name System (DNS) host name or IP address of a server.")]
        [DisplayName("Host")]
        [Category("URI Builder")]
        [Editor("BriviNex.BaseLib.Design.ComputerNameEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        [IgnoreDataMember]
        [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Runtime.Serialization.IgnoreDataMemberAttribute")]
        [ValidValue((string)null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public new string Host
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get { return base.Host; }
            set { base.Host = value; }
        }
        // Default true matches a new instance built with no address, whose URL string is the bare
        // scheme.
        [DefaultValue(true)]
        [Description("Determines whether the object descriptor is null.")]
        [DisplayName("Is Null")]
        public bool IsNull
        {
            // With the UA scheme this compares against "opc.tcp:", which equals DefaultUrlString.
            // Any host, path or other part makes the URL longer, and the descriptor then counts as
            // non-null.
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get { return this.UrlString == InitialScheme + ":"; }
        }

        /// <summary>
        /// Gets or sets the network security.
        /// </summary>
        /// <seealso cref="NetworkSecurity"/>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Description("Security settings used when connecting to the endpoint. Ignored with OPC-UA.")]
        [DisplayName("Network Security")]
        [PropertyBehavior(true)]
        [CLSCompliant(false)]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [ValidValues(typeof(NetworkSecurity))]
        [ValidValues("BriviNex.BaseLibFactory.Security.NetworkSecurityInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public new NetworkSecurity NetworkSecurity
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get
            {
                ContractUtils.EnsuresNotNullResult<NetworkSecurity>();
                return null;
            }
            // Marked as ignored with OPC-UA in its description. It is still stored in the base and
            // compared through ShouldSerializeNetworkSecurity.
            set { base.NetworkSecurity = value; }
        }

        /// <summary>
        /// Gets or sets the unescaped password.
        /// </summary>
        [DefaultValue(DefaultPassword)]
        [Description("The password associated with the user that accesses the URI.")]
        [DisplayName("Password")]
        [Category("URI Builder")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        [IgnoreDataMember]
        [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Runtime.Serialization.IgnoreDataMemberAttribute")]
        [ValidValue((string)null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public new string Password
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get { return base.Password; }
            set { base.Password = value; }
        }

        /// <summary>
        /// Gets the escaped path for this URI.
        /// </summary>
        /// <seealso cref="EasyOpc.UA.UAEndpointDescriptor.PathAndQuery"/>
        [DefaultValue(DefaultPath)]
        [Description("The path to the resource referenced by the URI.")]
        [DisplayName("Path")]
        [Category("URI Builder")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        [IgnoreDataMember]
        [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Runtime.Serialization.IgnoreDataMemberAttribute")]
        [ValidValue((string)null)]
        [ValidValues(typeof(string))]
        public new string Path
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get { return base.Path; }
            set { base.Path = value; }
        }

        /// <summary>
        /// Gets the concatenated path and query elements.
        /// </summary>
        [DefaultValue(DefaultPathAndQuery)]
        [Description("Gets the concatenated Path and Query properties.")]
        [DisplayName("Path And Query")]
        [Category("Derived")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(false)]
        [ValidValue((string)null)]
        [ValidValues(typeof(string))]
        public new string PathAndQuery
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get { return base.PathAndQuery; }
            set { base.PathAndQuery = value; }
        }

        /// <summary>
        /// Gets the network port number for the URI.
        /// </summary>
        [DefaultValue(-1)]
        [Description("The port number of the URI.")]
        [DisplayName("Port")]
        [Category("URI Builder")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        [IgnoreDataMember]
        [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Runtime.Serialization.IgnoreDataMemberAttribute")]
        [InvalidValue(-2, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(65536, typeof(ArgumentOutOfRangeException))]
        [ValidValue(-1)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(65535)]
        public new int Port
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get { return base.Port; }
            // The valid range follows the attributes: -1 means no explicit port, and 0 to 65535
            // are accepted. Values of -2 and 65536 are expected to throw
            // ArgumentOutOfRangeException.
            set { base.Port = value; }
        }

        /// <summary>
        /// Gets a scheme name and colon for the URI.
        /// </summary>
        /// <seealso cref="EasyOpc.UA.UAEndpointDescriptor"/>
        ///
        /// <remarks>
        /// The prefix is a scheme name and colon (:), such as OPC-UA URI "opc.tcp:".
        /// </remarks>
        [DefaultValue("")]
        [Description("A scheme name followed by a colon.")]
        [DisplayName("Prefix")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [Category("Derived")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public new string Prefix
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get { return base.Prefix; }
        }

        /// <summary>
        /// Gets or sets the escaped query information included in the URI.
        /// </summary>
        /// <remarks>
        /// Query information follows a question mark (?) to the end of the URI.
        /// Query information consists of field/value pairs and must follow the proper syntax.
        /// </remarks>
        /// <seealso cref="EasyOpc.UA.UAEndpointDescriptor.PathAndQuery"/>
        [DefaultValue(DefaultQuery)]
        [Description("The query information included in the URI.")]
        [DisplayName("Query")]
        [Category("URI Builder")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        [IgnoreDataMember]
        [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Runtime.Serialization.IgnoreDataMemberAttribute")]
        [ValidValue((string)null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public new string Query
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get { return base.Query; }
            set { base.Query = value; }
        }

        /// <summary>
        /// Gets or sets the URL string of the URL endpoint.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings",
            Justification = "String needed for compatibility and serialization purposes.")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [SuppressMessage("BriviNex.Contracts", "CX5105:ArgumentCanBeNullNoRequires", MessageId = "0#")]
        [DataMember]
        [DefaultValue(DefaultUrlString)]
        [Description("A URL string of the resource.")]
        [DisplayName("URL String")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        new public string UrlString
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return null;
            }
            set
            {
                // Null is refused here. The COM path converts null to "" before it reaches this
                // setter.
                NoContract.RequiresNotNull(value, nameof(value));
                // Setting the whole URL replaces every part property at once, which is why
                // RefreshProperties.All is applied.
                base.UrlString = value;
            }
        }

        // User identity is kept in this class rather than the base. It takes part in equality,
        // hashing, binary and XML serialization, and the string-list check in WriteStringList.
        [Description("Specifies user's identity, using one or more user token infos.")]
        [DisplayName("User Identity")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_infos",
            Justification = "False positive.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ValidValues(typeof(UserIdentity))]
        [ValidValues("BriviNex.BaseLibFactory.IdentityModel.User.UserIdentityInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public UserIdentity UserIdentity
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get { return this.userIdentity; }
            set { this.userIdentity = value; }
        }

        /// <summary>
        /// Gets the unescaped user information.
        /// </summary>
        /// <seealso cref="EasyOpc.UA.UAEndpointDescriptor.UserInfo"/>
        [DefaultValue(DefaultUserInfo)]
        [Description("Gets the UserName and Password properties separated by a colon (:).")]
        [DisplayName("User Info")]
        [Category("Derived")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(false)]
        [ValidValue((string)null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public new string UserInfo
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get { return base.UserInfo; }
            set { base.UserInfo = value; }
        }

        /// <summary>
        /// Gets or sets the unescaped user name.
        /// </summary>
        [DefaultValue(DefaultUserName)]
        [Description("The user name associated with the user that accesses the URI.")]
        [DisplayName("User Name")]
        [Category("URI Builder")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        [IgnoreDataMember]
        [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Runtime.Serialization.IgnoreDataMemberAttribute")]
        [ValidValue((string)null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public new string UserName
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get { return base.UserName; }
            set { base.UserName = value; }
        }



        // Methods

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">
        /// The object to compare with the current object.
        /// </param>
        /// <returns>
        /// True if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Anything that is not a UAEndpointDescriptor, including null and other descriptor
            // types, is unequal.
            UAEndpointDescriptor otherAsEndpointDescriptor = obj as UAEndpointDescriptor;
            if (otherAsEndpointDescriptor == null)
                return false;
            // This resolves to the typed overload below, not back to this method.
            return Equals(otherAsEndpointDescriptor);
        }

        /// <summary>
        /// Determines whether the specified EndpointDescriptor is equal to the current one.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0",
            Justification = "Everything legal should be accepted.")]
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters",
            Justification = "Using more-derived class is optimal in this case.")]
        public bool Equals([CanBeNull] UAEndpointDescriptor other)
        {
            // Null is handled by the overloaded == operator, which compares through object and
            // does not recurse.
            if (other == null)
                return false;
            // Two descriptors are equal only when both the base URL data and the user identity
            // match.
            return
                base.Equals(other)
                && object.Equals(this.UserIdentity, other.UserIdentity)
            ;
        }

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        /// <returns>
        /// A hash code for the current object.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash combines the same two inputs that Equals compares, so equal descriptors
            // hash alike.
            return
                base.GetHashCode()
                ^ (ReferenceEquals(this.UserIdentity, null) ? 0 : this.UserIdentity.GetHashCode())
                ^ 0
            ;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        [NotNull]
        // Does not call base
        public override string ToString()
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return null;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // The copy includes the user identity as well as the URL data.
            return DeepClone();
        }

        // The binary form writes the base data first and then the user identity under the key
        // "UserIdentity". The reading side must use the same key.
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1",
            Justification = "Automatically converted from Visual Basic code.")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0",
            Justification = "Automatically converted from Visual Basic code.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0",
            Justification = "False positive.")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));
            // Base data is written first, so the base part of the stream stays in the same shape
            // as for other descriptors.
            base.GetObjectData(info, context);
            info.AddValue("UserIdentity", UserIdentity);
        }

        // The string-list form holds only what the base writes, which is the URL data.
        public override void WriteStringList(IList<string> stringList, bool isLast)
        {
            // A non-default user identity cannot be written in this form. The method throws rather
            // than silently dropping the identity.
            if (ShouldSerializeUserIdentity())
                throw new NotSupportedSerializationException();
            base.WriteStringList(stringList, isLast);
        }

        #endregion

        #region Interface _UAEndpointDescriptor

        // This is the text shown to COM clients. It is returned as a BSTR and is the same as
        // ToString.
        string _UAEndpointDescriptor.DisplayString
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get
            {
                return ToString();
            }
        }

        // This is the COM-facing URL property. It differs from the class property only in how it
        // treats null on set.
        string _UAEndpointDescriptor.UrlString
        {
            get
            {
                return UrlString;
            }
            set
            {
                // COM callers may pass a null string. Null is mapped to "" because the class
                // setter requires a non-null value.
                UrlString = value ?? "";
            }
        }

        // This is an explicit implementation, so scripting clients can reach the runtime type
        // through the dual interface.
        System.Type _UAEndpointDescriptor.GetType()
        {
            return this.GetType();
        }

        #endregion

        #region Overrides of EndpointDescriptor

        // The base uses this value to build the initial URL. IsNull also compares against it, so
        // changing it changes what counts as null.
        protected override string InitialScheme
        {
            get { return DefaultScheme; }
        }

        #endregion

        // Private methods
        [NotNull]
        private UAEndpointDescriptor DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UAEndpointDescriptor>();
            return null;
        }

        /// <summary>
        /// All deserialization goes through here.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Base elements are read first, then UserIdentity. The order must match
            // WriteXmlElement.
            base.ReadXmlElement(reader);
            // When the element is absent, the default identity is used. This pairs with the
            // writer, which leaves the element out when the value equals the default.
            UserIdentity = reader.DeserializeWithDefault<UserIdentity>("UserIdentity",
                XmlNs, DefaultUserIdentity);
        }

        /// <summary>
        /// All serialization goes through here.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // Base elements are written before UserIdentity, in the same order ReadXmlElement
            // reads them.
            base.WriteXmlElement(writer);
            // The element is left out when the identity equals the default, and the reader
            // restores that default.
            writer.SerializeWithDefault("UserIdentity", XmlNs, UserIdentity,
                DefaultUserIdentity);
        }

        // This method and ShouldSerializeNetworkSecurity follow the designer Reset/ShouldSerialize
        // naming pattern. The property grid and designer find them by name, so they must keep
        // these names even though they are private.
        private void ResetNetworkSecurity()
        {
            NetworkSecurity = DefaultNetworkSecurity;
        }

        private bool ShouldSerializeNetworkSecurity()
        {
            // This comparison uses reference or overloaded inequality against the base default. It
            // decides whether the designer treats the value as changed.
            return
                (NetworkSecurity != DefaultNetworkSecurity);
        }

        // Found by name by the designer, which uses it to reset UserIdentity to its default.
        private void ResetUserIdentity()
        {
            UserIdentity = DefaultUserIdentity;
        }

        // Also used by WriteStringList. A non-default identity there blocks the string-list form.
        private bool ShouldSerializeUserIdentity()
        {
            return
                (UserIdentity != DefaultUserIdentity);
        }
        // This namespace is used for both reading and writing the UserIdentity element, so both
        // sides must use the same value.
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return null;
            }
        }
    }
}
