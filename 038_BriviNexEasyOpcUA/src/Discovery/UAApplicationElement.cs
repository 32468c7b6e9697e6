#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.UA.Discovery.ComTypes;
using BriviNex.EasyOpc.UA.Discovery.Extensions;

#endregion

// For proper code documentation, refer to BriviNex.BaseLib.Info class (not a hyperlink because of VB issues).
namespace BriviNex.EasyOpc.UA.Discovery
{
    /// <summary>
    /// Contains information gathered about an OPC application (typically, an OPC-UA server).
    /// </summary>
    /// <include file='Documentation.xml' path='/Documentation/Docs[@name="UAApplicationElement"]/*'/>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [ComDefaultInterface(typeof(_UAApplicationElement))]
    [CLSCompliant(true)]
    [Description("Contains information gathered about an OPC application (typically, an OPC-UA server).")]
    [Guid("0CE96037-6560-4EF7-9879-66FE2F65A7C8")]
    [Designable]
    [Facet("BriviNex.EasyOpc.UA.Forms.Internal.UAApplicationElementContent, BriviNex.EasyOpcForms, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    // Testing
    [Instances(typeof(UAApplicationElement))]
    [Instances("BriviNex.EasyOpcFactory.UA.Discovery.UAApplicationElementInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class UAApplicationElement
        : Info, _UAApplicationElement, IUAApplicationElement
    {
        /// <summary>
        /// Default value for the <see cref="ApplicationType"/> property.
        /// </summary>
        /// <include file='Documentation.xml' path='/Documentation/Docs[@name="UAApplicationElement.DefaultApplicationType"]/*'/>
        public const UAApplicationTypes DefaultApplicationType = UAApplicationTypes.Server;

        #region Private fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _applicationName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _applicationUriString;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _discoveryProfileUriString;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _discoveryUriString;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _gatewayServerUriString;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _productUriString;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _serverName;

        #endregion

        #region Construction and destruction

        /// <overloads>Initializes a new instance of the <see cref="UAApplicationElement"/> class.</overloads>
        /// <summary>
        /// Initializes a new instance of the <see cref="UAApplicationElement"/> class,
        /// using default settings.
        /// </summary>
        /// <include file='Documentation.xml' path='/Documentation/Docs[@name="UAApplicationElement.#ctor"]/*'/>
        public UAApplicationElement()
            : this("")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAApplicationElement"/> class.
        /// </summary>
        /// <param name="discoveryUriString">
        /// The URL that can be used to reach the application, using discovery.
        /// </param>
        /// <include file='Documentation.xml' path='/Documentation/Docs[@name="UAApplicationElement.#ctor"]/*'/>
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public UAApplicationElement([NotNull] string discoveryUriString)
            : this(discoveryUriString, "", "", "")
        {
            // The checks in chained constructors run only after the chained constructor body has
            // finished.
            ContractUtils.RequiresNotNull(discoveryUriString, nameof(discoveryUriString));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAApplicationElement"/> class.
        /// </summary>
        /// <param name="discoveryUriString">
        /// The URL that can be used to reach the application, using discovery.
        /// </param>
        /// <param name="applicationName">
        /// Name of the application (such as "MyApp").
        /// </param>
        /// <param name="productUriString">
        /// A URL identifying the product.
        /// </param>
        /// <param name="applicationUriString">
        /// An URL identifying the application instance.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public UAApplicationElement([NotNull] string discoveryUriString, [NotNull] string applicationName,
            [NotNull] string productUriString, [NotNull] string applicationUriString)
            : this(UAApplicationTypes.Server, discoveryUriString, applicationName, productUriString, applicationUriString, "", "")
        {
            ContractUtils.RequiresNotNull(discoveryUriString, nameof(discoveryUriString));
            ContractUtils.RequiresNotNull(applicationName, nameof(applicationName));
            ContractUtils.RequiresNotNull(productUriString, nameof(productUriString));
            ContractUtils.RequiresNotNull(applicationUriString, nameof(applicationUriString));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAApplicationElement"/> class.
        /// </summary>
        /// <param name="applicationElement">
        /// Application element to take over the values of all fields from.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UAApplicationElement([NotNull] IUAApplicationElement applicationElement)
            : this(applicationElement.ApplicationType, applicationElement.DiscoveryUriString, applicationElement.ApplicationName,
                applicationElement.ProductUriString, applicationElement.ApplicationUriString,
                applicationElement.DiscoveryProfileUriString, applicationElement.GatewayServerUriString,
                applicationElement.ServerName, applicationElement.ServerCapabilities)
        {
            // The values are read from applicationElement in the chained call, before this check
            // runs.
            ContractUtils.RequiresNotNull(applicationElement, nameof(applicationElement));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAApplicationElement"/> class.
        /// </summary>
        /// <param name="serverName">
        /// Server name. For an mDNS announcement, use the name announced. Otherwise, use <see cref="String.Empty"/>.
        /// </param>
        /// <param name="discoveryUrlString">
        /// Discovery URL. For an mDNS announcement, use the one announced. Otherwise, use <see cref="String.Empty"/>.
        /// </param>
        /// <param name="serverCapabilities">
        /// Server capabilities to be contained in the constructed application element object. For an mDNS announcement,
        /// you can also derive the <paramref name="serverCapabilities"/> parameter from specific fields of the announcement.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAApplicationElement([NotNull] string serverName, [NotNull] string discoveryUrlString,
            [NotNull] IEnumerable<string> serverCapabilities)
            : this(UAApplicationTypesUtilities.FromServerCapabilities(serverCapabilities), discoveryUrlString,
                "", "", "", "", "", serverName, serverCapabilities)
        {
            ContractUtils.RequiresNotNull(serverName, nameof(serverName));
            ContractUtils.RequiresNotNull(discoveryUrlString, nameof(discoveryUrlString));
            ContractUtils.RequiresNotNull(serverCapabilities, nameof(serverCapabilities));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAApplicationElement"/> class,
        /// specifying the type of the application.
        /// </summary>
        /// <param name="applicationType">
        /// The type of the application.
        /// </param>
        /// <param name="discoveryUriString">
        /// The URI that can be used to reach the application, using discovery.
        /// </param>
        /// <param name="applicationName">
        /// Name of the application (such as "MyApp").
        /// </param>
        /// <param name="productUriString">
        /// A URI identifying the product.
        /// </param>
        /// <param name="applicationUriString">
        /// An URI identifying the application instance.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public UAApplicationElement(UAApplicationTypes applicationType, [NotNull] string discoveryUriString,
            [NotNull] string applicationName, [NotNull] string productUriString, [NotNull] string applicationUriString)
            : this(applicationType, discoveryUriString, applicationName, productUriString, applicationUriString, "", "")
        {
            ContractUtils.RequiresNotNull(discoveryUriString, nameof(discoveryUriString));
            ContractUtils.RequiresNotNull(applicationName, nameof(applicationName));
            ContractUtils.RequiresNotNull(productUriString, nameof(productUriString));
            ContractUtils.RequiresNotNull(applicationUriString, nameof(applicationUriString));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAApplicationElement"/> class,
        /// specifying the type of the application.
        /// </summary>
        /// <param name="applicationType">
        /// The type of the application.
        /// </param>
        /// <param name="discoveryUriString">
        /// The URI that can be used to reach the application, using discovery.
        /// </param>
        /// <param name="applicationName">
        /// Name of the application (such as "MyApp").
        /// </param>
        /// <param name="productUriString">
        /// A URI identifying the product.
        /// </param>
        /// <param name="applicationUriString">
        /// An URI identifying the application instance.
        /// </param>
        /// <param name="discoveryProfileUriString">
        /// A URI that identifies the discovery profile supported by the URL provided.
        /// </param>
        /// <param name="gatewayServerUriString">
        /// The URI of the Gateway Server (normally empty).
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAApplicationElement(UAApplicationTypes applicationType, [NotNull] string discoveryUriString,
            [NotNull] string applicationName, [NotNull] string productUriString,
            [NotNull] string applicationUriString, [NotNull] string discoveryProfileUriString,
            [NotNull] string gatewayServerUriString)
            : this(applicationType, discoveryUriString, applicationName, productUriString, applicationUriString,
                discoveryProfileUriString, gatewayServerUriString, "", Enumerable.Empty<string>())
        {
            ContractUtils.RequiresNotNull(discoveryUriString, nameof(discoveryUriString));
            ContractUtils.RequiresNotNull(applicationName, nameof(applicationName));
            ContractUtils.RequiresNotNull(productUriString, nameof(productUriString));
            ContractUtils.RequiresNotNull(applicationUriString, nameof(applicationUriString));
            ContractUtils.RequiresNotNull(discoveryProfileUriString, nameof(discoveryProfileUriString));
            ContractUtils.RequiresNotNull(gatewayServerUriString, nameof(gatewayServerUriString));
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="UAApplicationElement"/> class,
        /// specifying the type of the application.
        /// </summary>
        /// <param name="applicationType">
        /// The type of the application.
        /// </param>
        /// <param name="discoveryUriString">
        /// The URI that can be used to reach the application, using discovery.
        /// </param>
        /// <param name="applicationName">
        /// Name of the application (such as "MyApp").
        /// </param>
        /// <param name="productUriString">
        /// A URI identifying the product.
        /// </param>
        /// <param name="applicationUriString">
        /// An URI identifying the application instance.
        /// </param>
        /// <param name="discoveryProfileUriString">
        /// A URI that identifies the discovery profile supported by the URL provided.
        /// </param>
        /// <param name="gatewayServerUriString">
        /// The URI of the Gateway Server (normally empty).
        /// </param>
        /// <param name="serverName">
        /// The name of the Server (specified in the mDNS announcement).
        /// </param>
        /// <param name="serverCapabilities">
        /// Server capabilities of the Server (specified in the mDNS announcement).
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAApplicationElement(UAApplicationTypes applicationType, [NotNull] string discoveryUriString,
            [NotNull] string applicationName, [NotNull] string productUriString, [NotNull] string applicationUriString,
            [NotNull] string discoveryProfileUriString, [NotNull] string gatewayServerUriString,
            [NotNull] string serverName, [NotNull] IEnumerable<string> serverCapabilities)
        {
            // All string arguments must be non-null. Empty strings are allowed and mean "not
            // known". This is the one constructor that sets the fields; all others chain to it.
            ContractUtils.RequiresNotNull(discoveryUriString, nameof(discoveryUriString));
            ContractUtils.RequiresNotNull(applicationName, nameof(applicationName));
            ContractUtils.RequiresNotNull(productUriString, nameof(productUriString));
            ContractUtils.RequiresNotNull(applicationUriString, nameof(applicationUriString));
            ContractUtils.RequiresNotNull(discoveryProfileUriString, nameof(discoveryProfileUriString));
            ContractUtils.RequiresNotNull(gatewayServerUriString, nameof(gatewayServerUriString));
            ContractUtils.RequiresNotNull(serverName, nameof(serverName));
            ContractUtils.RequiresNotNull(serverCapabilities, nameof(serverCapabilities));

            // The application type is stored as given, with no range check.
            ApplicationType = applicationType;
            DiscoveryUriString = discoveryUriString;
            ApplicationName = applicationName;
            ProductUriString = productUriString;
            ApplicationUriString = applicationUriString;
            DiscoveryProfileUriString = discoveryProfileUriString;
            GatewayServerUriString = gatewayServerUriString;
            ServerName = serverName;
            // Copies into a new collection the instance owns, so later changes to the caller's
            // sequence are not seen here.
            ServerCapabilities = new StringCollection();
            // In the mDNS constructor this sequence is enumerated twice: once to derive the
            // application type and once here. A one-shot sequence would give an empty list here.
            foreach (string serverCapability in serverCapabilities)
                ServerCapabilities.Add(serverCapability);
        }

        #region De-serialization constructor

        /// <summary>
        /// Constructor to support binary de-serialization.
        /// </summary>
        /// <param name="info">De-serialized object information.</param>
        /// <param name="context">De-serialization context.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        UAApplicationElement([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, nameof(info));

            ApplicationType = (UAApplicationTypes) info.GetValue("ApplicationType", typeof(UAApplicationTypes));
            DiscoveryUriString = info.GetString("DiscoveryUriString");
            ApplicationName = info.GetString("ApplicationName");
            ProductUriString = info.GetString("ProductUriString");
            ApplicationUriString = info.GetString("ApplicationUriString");
            DiscoveryProfileUriString = info.GetString("DiscoveryProfileUriString");
            GatewayServerUriString = info.GetString("GatewayServerUriString");
            ServerName = info.GetString("ServerName");
            ServerCapabilities = (StringCollection) info.GetValue("ServerCapabilities", typeof(StringCollection)) ?? new StringCollection();
        }

        #endregion // De-serialization constructor

        #endregion // Construction and destruction

        #region Operators

        /// <summary>
        /// Determines whether the specified System applicationElement objects are equal.
        /// </summary>
        public static bool operator ==([CanBeNull] UAApplicationElement left, [CanBeNull] UAApplicationElement right)
        {
            // NOTE: We could have just used Equals without the == operator, but Microsoft's VSTS
            // code analysis still requires this, apparently.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified System applicationElement objects are unequal.
        /// </summary>
        public static bool operator !=([CanBeNull] UAApplicationElement left, [CanBeNull] UAApplicationElement right)
        {
            // NOTE: We could have just used Equals without the != operator, but Microsoft's VSTS
            // code analysis still requires this, apparently.
            return !Equals(left, right);
        }

        #endregion // Operators

        #region Own public properties (classification)

        /// <summary>
        /// Determines whether this application element describes a valid server application.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("Determines whether this application element describes a valid server application.")]
        public bool IsValidServer
        {
            get
            {
                // A usable server needs a product URI, a server application type, a name and a
                // discovery URI, all non-empty. ApplicationUriString, ServerName and the
                // capabilities are not checked, so an entry built only from mDNS data, with no
                // application name, is never valid.
                return !string.IsNullOrEmpty(ProductUriString) && ApplicationType.IsServer() &&
                    !string.IsNullOrEmpty(ApplicationName) && !string.IsNullOrEmpty(DiscoveryUriString);
            }
        }

        #endregion // Own public properties (classification)

        #region Object overrides

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            // Same instance is equal without comparing fields.
            if (ReferenceEquals(this, obj))
                return true;
            // Types must match exactly, so a derived or other IUAApplicationElement implementation
            // is never equal to this one.
            if (obj.GetType() != GetType())
                return false;
            // The cast cannot fail, because the type check above passed.
            return Equals((UAApplicationElement) obj);
        }

        /// <summary>
        /// Determines whether the specified application element is equal to the current object.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] UAApplicationElement other)
        {
            // With the overloaded operator, a null other gives false without calling back into
            // this method.
            if (other == null)
                return false;
            return
                string.Equals(ProductUriString, other.ProductUriString) &&
                string.Equals(GatewayServerUriString, other.GatewayServerUriString) &&
                string.Equals(DiscoveryUriString, other.DiscoveryUriString) &&
                string.Equals(DiscoveryProfileUriString, other.DiscoveryProfileUriString) &&
                string.Equals(ApplicationUriString, other.ApplicationUriString) &&
                ApplicationType == other.ApplicationType &&
                string.Equals(ApplicationName, other.ApplicationName) &&
                string.Equals(ServerName, other.ServerName) &&
                ((ISet<string>)new StringSet(ServerCapabilities)).SetEquals(other.ServerCapabilities);
        }

        /// <summary>
        /// Serves as a hash function for the current object.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash must agree with Equals. It uses the same fields, and the capabilities part
            // must come out the same for any two collections that Equals treats as the same set,
            // whatever their order.
            int result = ProductUriString.GetHashCode();
            // Each step multiplies by the prime 397 and then XORs in the next field, so equal
            // values in different fields still change the result. The multiplication wraps on
            // overflow in the default unchecked context, so large intermediate values do no harm.
            result = (result * 397) ^ GatewayServerUriString.GetHashCode();
            result = (result * 397) ^ DiscoveryUriString.GetHashCode();
            result = (result * 397) ^ DiscoveryProfileUriString.GetHashCode();
            result = (result * 397) ^ ApplicationUriString.GetHashCode();
            result = (result * 397) ^ (int) ApplicationType;
            result = (result * 397) ^ ApplicationName.GetHashCode();
            result = (result * 397) ^ ServerName.GetHashCode();
            // Equals always reads ServerCapabilities, but here a null collection is skipped and
            // contributes nothing to the hash.
            if (ServerCapabilities != null)
                result = (result * 397) ^ ServerCapabilities.HashCodeOfElements(false);
            return result;
        }

        /// <summary>
        /// Returns a <see cref="String"/> that represents the current UAApplicationElement object instance.
        /// </summary>
        [NotNull]
        public override string ToString()
        {
            ContractUtils.EnsuresNotNullResult<string>();

            // The display text comes from UAApplicationElementUtilities, not from the fields
            // directly. The COM DisplayString returns the same text.
            return UAApplicationElementUtilities.ToDisplayString(this);
        }

        #endregion // Object overrides

        #region Own methods

        /// <summary>
        /// Gets a <see cref="UAEndpointDescriptor" /> based on the properties of this <see cref="UAApplicationElement" />.
        /// </summary>
        /// <returns>
        /// The <see cref="UAEndpointDescriptor" /> object resulting from the conversion.
        /// </returns>
        [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings")]
        public UAEndpointDescriptor ToUAEndpointDescriptor()
        {
            ContractUtils.EnsuresNotNullResult<UAEndpointDescriptor>();

            // The endpoint is built only from the discovery URI. All other fields are ignored.
            return UAEndpointDescriptor.Parse(DiscoveryUriString);
        }

        #endregion // Own methods

        #region Own public properties

        /// <summary>
        /// A descriptive name for the the application (not necessarily unique).
        /// </summary>
        [DefaultValue("")]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [BriviNex.BaseLib.Testing.ValidValues(typeof(string))]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [Description("A descriptive name for the the application (not necessarily unique).")]
        [SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
        public string ApplicationName
        {
            get { return _applicationName; }
            set
            {
                // Null is refused. Use "" for an unknown name. IsValidServer and
                // ApplicationOrServerName treat "" as absent.
                ContractUtils.RequiresNotNull(value, nameof(value));

                _applicationName = value;
            }
        }

        /// <summary>
        /// An application name, if available. Otherwise, a server name.
        /// </summary>
        [DefaultValue("")]
        [Description("An application name, if available. Otherwise, a server name.")]
        public string ApplicationOrServerName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                // Falls back to ServerName only when ApplicationName is empty. Both can be empty,
                // and then the result is "".
                return !string.IsNullOrEmpty(ApplicationName) ? ApplicationName : ServerName;
            }
        }

        /// <summary>
        /// The type of application.
        /// </summary>
        [DefaultValue(UAApplicationTypes.Server)]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [Description("The type of application.")]
        public UAApplicationTypes ApplicationType { get; set; }

        /// <summary>
        /// A unique identifier for the application instance.
        /// </summary>
        [DefaultValue("")]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [BriviNex.BaseLib.Testing.ValidValues(typeof(string))]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [Description("A unique identifier for the application instance.")]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
        public string ApplicationUriString
        {
            get { return _applicationUriString; }
            set
            {
                // Null is refused. Use "" when unknown.
                ContractUtils.RequiresNotNull(value, nameof(value));

                _applicationUriString = value;
            }
        }

        /// <summary>
        /// A URI that identifies the discovery profile supported by the URLs provided.
        /// </summary>
        [DefaultValue("")]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [BriviNex.BaseLib.Testing.ValidValues(typeof(string))]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [Description("A URI that identifies the discovery profile supported by the URLs provided.")]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
        public string DiscoveryProfileUriString
        {
            get { return _discoveryProfileUriString; }
            set
            {
                // Null is refused. Use "" when unknown.
                ContractUtils.RequiresNotNull(value, nameof(value));

                _discoveryProfileUriString = value;
            }
        }

        /// <summary>
        /// The URL that can be used to reach the application, using discovery.
        /// </summary>
        [DefaultValue("")]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [BriviNex.BaseLib.Testing.ValidValues(typeof(string))]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [Description("The URL that can be used to reach the application, using discovery.")]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
        public string DiscoveryUriString
        {
            get { return _discoveryUriString; }
            set
            {
                // Null is refused. Use "" when unknown. IsValidServer requires this to be
                // non-empty.
                ContractUtils.RequiresNotNull(value, nameof(value));

                _discoveryUriString = value;
            }
        }

        /// <summary>
        /// The URI of the Gateway Server (normally empty).
        /// </summary>
        [DefaultValue("")]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [BriviNex.BaseLib.Testing.ValidValues(typeof(string))]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [Description("The URI of the Gateway Server.")]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
        public string GatewayServerUriString
        {
            get { return _gatewayServerUriString; }
            set
            {
                // Null is refused. Use "" when no gateway is involved.
                ContractUtils.RequiresNotNull(value, nameof(value));

                _gatewayServerUriString = value;
            }
        }

        /// <summary>
        /// A unique identifier for the product.
        /// </summary>
        [DefaultValue("")]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [BriviNex.BaseLib.Testing.ValidValues(typeof(string))]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [Description("A unique identifier for the product.")]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
        public string ProductUriString
        {
            get { return _productUriString; }
            set
            {
                // Null is refused. Use "" when unknown. IsValidServer requires this to be
                // non-empty.
                ContractUtils.RequiresNotNull(value, nameof(value));

                _productUriString = value;
            }
        }

        /// <summary>
        /// The name of the Server (specified in the mDNS announcement).
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_mDNS")]
        [DefaultValue("")]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [BriviNex.BaseLib.Testing.ValidValues(typeof(string))]
        [BriviNex.BaseLib.Testing.ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [Description("The name of the Server (specified in the mDNS announcement).")]
        [SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
        public string ServerName
        {
            get { return _serverName; }
            set
            {
                // Null is refused. Use "" when no name was announced.
                ContractUtils.RequiresNotNull(value, nameof(value));

                _serverName = value;
            }
        }

        /// <summary>
        /// The set of Server capabilities supported by the Server.
        /// </summary>
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [Editor("BriviNex.BaseLib.Design.StringCollectionEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [Description("The set of Server capabilities supported by the Server.")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public StringCollection ServerCapabilities { get; set; }

        #endregion // Own public properties

        #region ICloneable Members

        /// <summary>
        /// Creates a clone of this object instance.
        /// </summary>
        /// <returns>The clone.</returns>
        public override object Clone()
        {
            // Always a deep copy of the capability list. See DeepClone.
            return DeepClone();
        }

        #endregion // ICloneable Members

        #region ISerializable Members

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize this object.
        /// </summary>
        /// <param name="info"><see cref="SerializationInfo"/> to be populated with data.</param>
        /// <param name="context"><see cref="StreamingContext"/> with which to operate.</param>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility",
            MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility",
            MessageId = "#1")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Throws on a null info before the base is asked to write.
            NoContract.RequiresNotNull(info, nameof(info));

            // Base data goes in first, under its own names. The names below must stay unique
            // within the same SerializationInfo.
            base.GetObjectData(info, context);

            // These keys are the binary format. Renaming one breaks data written with the old
            // name.
            info.AddValue("ApplicationType", ApplicationType);
            info.AddValue("DiscoveryUriString", DiscoveryUriString);
            info.AddValue("ApplicationName", ApplicationName);
            info.AddValue("ProductUriString", ProductUriString);
            info.AddValue("ApplicationUriString", ApplicationUriString);
            info.AddValue("DiscoveryProfileUriString", DiscoveryProfileUriString);
            info.AddValue("GatewayServerUriString", GatewayServerUriString);
            info.AddValue("ServerName", ServerName);
            // The collection is stored as an object and may be null.
            info.AddValue("ServerCapabilities", ServerCapabilities);
        }

        #endregion // ISerializable Members

        /// <summary>
        /// A display string for the application element (read-only).
        /// </summary>
        string _UAApplicationElement.DisplayString { get { return ToString(); } }

        /// <summary>
        /// A descriptive name for the the application (not necessarily unique).
        /// </summary>
        string _UAApplicationElement.ApplicationName
        {
            get { return ApplicationName; }
            // COM clients may pass null. It is mapped to "" so the non-null rule of the public
            // setter, and with it the invariants, always hold.
            set { ApplicationName = value ?? ""; }
        }

        /// <summary>
        /// A unique identifier for the application instance.
        /// </summary>
        string _UAApplicationElement.ApplicationUriString
        {
            get { return ApplicationUriString; }
            // Null becomes "", as for every string set through the COM interface.
            set { ApplicationUriString = value ?? ""; }
        }

        /// <summary>
        /// A URI that identifies the discovery profile supported by the URLs provided.
        /// </summary>
        string _UAApplicationElement.DiscoveryProfileUriString
        {
            get { return DiscoveryProfileUriString; }
            // Null becomes "", as for every string set through the COM interface.
            set { DiscoveryProfileUriString = value ?? ""; }
        }

        /// <summary>
        /// The URL that can be used to reach the application, using discovery.
        /// </summary>
        string _UAApplicationElement.DiscoveryUriString
        {
            get { return DiscoveryUriString; }
            // Null becomes "", as for every string set through the COM interface.
            set { DiscoveryUriString = value ?? ""; }
        }

        /// <summary>
        /// The URI of the Gateway Server (normally empty).
        /// </summary>
        string _UAApplicationElement.GatewayServerUriString
        {
            get { return GatewayServerUriString; }
            // Null becomes "", as for every string set through the COM interface.
            set { GatewayServerUriString = value ?? ""; }
        }

        /// <summary>
        /// A unique identifier for the product.
        /// </summary>
        string _UAApplicationElement.ProductUriString
        {
            get { return ProductUriString; }
            // Null becomes "", as for every string set through the COM interface.
            set { ProductUriString = value ?? ""; }
        }

        /// <summary>
        /// The name of the Server (specified in the mDNS announcement).
        /// </summary>
        string _UAApplicationElement.ServerName
        {
            get { return ServerName; }
            // Null becomes "", as for every string set through the COM interface.
            set { ServerName = value ?? ""; }
        }

        #region ISupportsXml Members

        /// <summary>
        /// Implementation of the <see cref="ISupportsXml.ReadXml"/> method.
        /// Called after all attributes were already handled.
        /// </summary>
        /// <param name="reader">
        /// The <see cref="XmlReader"/> stream from which the object is deserialized.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);

            // A missing element yields the same default that WriteXmlElement leaves out, so an
            // empty string written as nothing reads back as "".
            ProductUriString = reader.ReadElementContentAsStringWithDefault("ProductUriString", XmlNs, "");
            GatewayServerUriString = reader.ReadElementContentAsStringWithDefault("GatewayServerUriString", XmlNs, "");
            DiscoveryUriString = reader.ReadElementContentAsStringWithDefault("DiscoveryUriString", XmlNs, "");
            DiscoveryProfileUriString = reader.ReadElementContentAsStringWithDefault("DiscoveryProfileUriString", XmlNs, "");
            ApplicationUriString = reader.ReadElementContentAsStringWithDefault("ApplicationUriString", XmlNs, "");
            // Server is the default on both sides, so a Server entry writes no ApplicationType
            // element and still reads back as Server.
            ApplicationType = reader.ReadElementContentAsEnumWithDefault<UAApplicationTypes>("ApplicationType", XmlNs, UAApplicationTypes.Server);
            ApplicationName = reader.ReadElementContentAsStringWithDefault("ApplicationName", XmlNs, "");
            ServerName = reader.ReadElementContentAsStringWithDefault("ServerName", XmlNs, "");

            // The reader walks elements in sequence. The order of the reads above must match the
            // order of the writes in WriteXmlElement, or a round trip fails or drops values.
            if (reader.IsStartElement("ServerCapabilities", XmlNs))
            {
                // The existing list is replaced, not merged, so reading XML into a reused instance
                // keeps no stale capabilities.
                ServerCapabilities.Clear();
                reader.ReadStartElement();
                // Every child element is read as a "string" element in this namespace, whatever
                // its name.
                while (reader.IsStartElement())
                {
                    ServerCapabilities.Add(reader.ReadElementContentAsString("string", XmlNs));
                }
                reader.ReadEndElement();
            }
            else
                ServerCapabilities = new StringCollection();
        }

        /// <summary>
        /// Implementation of the <see cref="ISupportsXml.WriteXml"/> method.
        /// Called after all attributes were already handled.
        /// </summary>
        /// <param name="writer">
        /// The <see cref="XmlWriter"/> stream to which the object is serialized.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            // The element order here is the format. Change it only together with ReadXmlElement.
            writer.WriteElementStringWithDefault("ProductUriString", XmlNs, ProductUriString, "");
            writer.WriteElementStringWithDefault("GatewayServerUriString", XmlNs, GatewayServerUriString, "");
            writer.WriteElementStringWithDefault("DiscoveryUriString", XmlNs, DiscoveryUriString, "");
            writer.WriteElementStringWithDefault("DiscoveryProfileUriString", XmlNs, DiscoveryProfileUriString, "");
            writer.WriteElementStringWithDefault("ApplicationUriString", XmlNs, ApplicationUriString, "");
            writer.WriteElementStringAsEnumWithDefault("ApplicationType", XmlNs, ApplicationType, UAApplicationTypes.Server);
            writer.WriteElementStringWithDefault("ApplicationName", XmlNs, ApplicationName, "");
            writer.WriteElementStringWithDefault("ServerName", XmlNs, ServerName, "");

            // An empty capability list is not written at all. ReadXmlElement turns the missing
            // element back into an empty collection.
            if (ShouldSerializeServerCapabilities())
            {
                writer.WriteStartElement("ServerCapabilities", XmlNs);
                foreach (string serverCapability in ServerCapabilities)
                {
                    writer.WriteElementString("string", XmlNs, serverCapability);
                }
                writer.WriteEndElement();
            }
        }

        #endregion // ISupportsXml Members

        // These are private to prevent usage in the interface.

        #region Private properties

        /// <summary>
        /// XML namespace used by the class.
        /// </summary>
        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                // The same namespace is used for every element read and written, so changing it
                // makes earlier XML unreadable.
                return StandardXmlNs.BriviNexAlleRoApp;
            }
        }

        #endregion // Private properties

        #region Private methods

        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private UAApplicationElement DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UAApplicationElement>();

            // MemberwiseClone shares the strings, which cannot change, and would also share the
            // capability collection. The collection is copied below so that editing the clone's
            // list leaves the original alone.
            var result = (UAApplicationElement) MemberwiseClone();
            // A null collection stays null in the clone.
            if (ServerCapabilities != null)
            {
                result.ServerCapabilities = new StringCollection();
                foreach (string serverCapability in ServerCapabilities)
                    result.ServerCapabilities.Add(serverCapability);
            }
            return result;
        }

        #endregion // Private methods

        #region Object invariant

        /// <summary>
        /// Defines the precise invariants of this class (for Code Contracts).
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // These hold after construction because every path sets the fields through setters
            // that refuse null. The capability collection is not covered.
            Contract.Invariant(_applicationName != null);
            Contract.Invariant(_applicationUriString != null);
            Contract.Invariant(_discoveryProfileUriString != null);
            Contract.Invariant(_discoveryUriString != null);
            Contract.Invariant(_gatewayServerUriString != null);
            Contract.Invariant(_productUriString != null);
            Contract.Invariant(_serverName != null);
        }

        #endregion // Object invariant

        #region Private methods

        // Note: Marked as private so that it is not inadvertently interpreted as implementation of the interface.

        private void ResetServerCapabilities()
        {
            // Component model designers find Reset and ShouldSerialize methods by their names.
            // They work even though the methods are private.
            ServerCapabilities = new StringCollection();
        }

        // Note: Marked as private so that it is not inadvertently interpreted as implementation of the interface.

        private bool ShouldSerializeServerCapabilities()
        {
            // Reports a change from the default only when there is at least one capability.
            return ServerCapabilities.Count != 0;
        }

        #endregion // Private methods

        Type _UAApplicationElement.GetType()
        {
            // Exposes the runtime type to COM clients through the interface.
            return GetType();
        }
    }
}
