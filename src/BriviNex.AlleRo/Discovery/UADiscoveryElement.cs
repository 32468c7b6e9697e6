/*
 * Holds what discovery reported about one OPC-UA application or endpoint. On top of the base
 * application data it keeps a discovery profile URI, an endpoint URL, a gateway server URI, a
 * server name, an endpoint selection policy, server certificate bytes and a primary user identity
 * token security policy URI. Most constructors chain down to the nine-argument one, which passes
 * the application-level values to the base class and sets the string fields; the copy constructor
 * then fills in the endpoint-specific values. The same data is carried through binary
 * serialization (GetObjectData paired with the SerializationInfo constructor), through XML
 * (WriteXmlElement paired with ReadXmlElement in matching element order), and through a COM-facing
 * explicit interface that turns null strings into empty ones. Equality compares every one of these
 * values, and the descriptor conversions build a UAEndpointDescriptor from the endpoint or
 * discovery URL together with the policy and certificate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.ComTypes;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Discovery.ComTypes;
using BriviNex.EasyOpc.UA.Discovery.Extensions;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.OperationModel;
using Testing = BriviNex.BaseLib.Testing;

#nullable enable
#pragma warning disable CS0067 // Warning "Event is never used"

namespace BriviNex.EasyOpc.UA.Discovery
{
    /// <summary>
    /// Contains information gathered about an OPC application (typically, an OPC-UA server) or an endpoint.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This class is commonly used to provide information about a specific endpoint of a server.
    /// Some of the properties are specific to this usage. Other values of applicability to servers in general
    /// can be found in the <see cref="UAApplicationElement"/> class.
    /// </para>
    /// </remarks>
    /// <seealso cref="Net.UAClient"/>
    /// <seealso cref="UAApplicationElement"/>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_UADiscoveryElement))]
    [ComVisible(true)]
    [Description("Contains information gathered about an OPC application (typically, an OPC-UA server) or an endpoint.")]
    [Designable]
    [DisplayName("OPC-UA Discovery Element")]
    [Facet("BriviNex.EasyOpc.UA.Forms.Implementation.UADiscoveryElementContent, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        typeof(IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
    [Guid("0CE96037-6560-4EF7-9879-66FE2F65A7C8")]
    [InheritTesters(false)]
    [Instances(
        "BriviNex.EasyOpcFactory.UA.Discovery.UADiscoveryElementInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(UADiscoveryElement))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed partial class UADiscoveryElement : UAApplicationElement, _UADiscoveryElement, IUAReadOnlyDiscoveryElement
    {
        #region Fields

        // Discovery profile URI string.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _discoveryProfileUriString;

        // Endpoint URL.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _endpointUriString;

        // Gateway server URI string.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _gatewayServerUriString;

        // Server name.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _serverName;
        #endregion


        #region Constructors and Destructors

        /// <summary>
        /// Creates new instance.
        /// </summary>
        [ThrowsNothing]
        public UADiscoveryElement()
            : this("")
        {
        }

        /// <summary>
        /// Creates new instance with parameters provided.
        /// </summary>
        /// <param name="discoveryUriString">A URI at which the application publishes its discovery services.</param>
        [Throws(typeof(ArgumentNullException))]
        public UADiscoveryElement([NotNull] string discoveryUriString)
            : this(Always.PassThroughNonNull(discoveryUriString), "", "", "")
        {
        }

        /// <summary>
        /// Creates new instance with parameters provided.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public UADiscoveryElement([NotNull] string discoveryUriString, [NotNull] string applicationName,
            [NotNull] string productUriString, [NotNull] string applicationUriString)
            : this(UAApplicationTypes.None, Always.PassThroughNonNull(discoveryUriString),
                Always.PassThroughNonNull(applicationName), Always.PassThroughNonNull(productUriString),
                Always.PassThroughNonNull(applicationUriString), "", "")
        {
        }

        /// <summary>
        /// Creates new instance with parameters provided.
        /// </summary>
        /// <param name="discoveryElement">A discovery element to copy the values from.</param>
        [Throws(typeof(ArgumentNullException))]
        public UADiscoveryElement([NotNull] IUAReadOnlyDiscoveryElement discoveryElement)
            : this(Always.PassThroughNonNull(discoveryElement).ApplicationType,
                Always.PassThroughNonNull(discoveryElement).DiscoveryUriStrings,
                Always.PassThroughNonNull(discoveryElement).ApplicationName,
                Always.PassThroughNonNull(discoveryElement).ProductUriString,
                Always.PassThroughNonNull(discoveryElement).ApplicationUriString,
                Always.PassThroughNonNull(discoveryElement).DiscoveryProfileUriString,
                Always.PassThroughNonNull(discoveryElement).GatewayServerUriString,
                Always.PassThroughNonNull(discoveryElement).ServerName,
                Always.PassThroughNonNull(discoveryElement).ServerCapabilities)
        {
            // The chained constructor has no policy parameter, so the policy is set here. A
            // non-null source policy is passed to the UAEndpointSelectionPolicy constructor to
            // build a new object rather than reusing the source's reference. A null source policy
            // stays null.
            EndpointSelectionPolicy = (discoveryElement.EndpointSelectionPolicy == null)
                ? null
                : new UAEndpointSelectionPolicy(discoveryElement.EndpointSelectionPolicy);
            // This must come after the chain. The nine-argument constructor always sets
            // _endpointUriString to empty, so without this line every copy would lose its endpoint
            // URL.
            _endpointUriString = discoveryElement.EndpointUriString;
            // Array.Clone gives the copy its own byte array, so writing into one element's
            // certificate bytes does not change the other's. A null source array stays null
            // through the conditional access.
            ServerCertificateByteArray = (byte[]?) discoveryElement.ServerCertificateByteArray?.Clone();
            // The read-only interface does not carry the primary user identity token policy, so it
            // is copied only from a source of this class.
            if (discoveryElement is UADiscoveryElement sourceElement)
                _primaryUserIdentityTokenSecurityPolicyUriString = sourceElement.PrimaryUserIdentityTokenSecurityPolicyUriString;
        }

        /// <summary>
        /// Creates new instance with parameters provided.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public UADiscoveryElement([NotNull] string serverName, [NotNull] string discoveryUrlString,
            [NotNull] IEnumerable<string> serverCapabilities)
            : this(UAApplicationTypesUtilities.FromServerCapabilities(
                Always.PassThroughNonNull(serverCapabilities, nameof(serverCapabilities))).SanitizePermittedCombination(),
                new[] { Always.PassThroughNonNull(discoveryUrlString) }, "", "", "", "", "",
                Always.PassThroughNonNull(serverName),
                Always.PassThroughNonNull(serverCapabilities))
        {
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Creates new instance with parameters provided.
        /// </summary>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public UADiscoveryElement(
            UAApplicationTypes applicationType,
            [NotNull] string discoveryUriString,
            [NotNull] string applicationName,
            [NotNull] string productUriString,
            [NotNull] string applicationUriString)
            : this(
                applicationType,
                Always.PassThroughNonNull(discoveryUriString),
                Always.PassThroughNonNull(applicationName),
                Always.PassThroughNonNull(productUriString),
                Always.PassThroughNonNull(applicationUriString),
                "",
                ""
            )
        {
        }

        /// <summary>
        /// Creates new instance with parameters provided.
        /// </summary>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public UADiscoveryElement(
            UAApplicationTypes applicationType,
            [NotNull] IEnumerable<string> discoveryUriStrings,
            [NotNull] string applicationName,
            [NotNull] string productUriString,
            [NotNull] string applicationUriString,
            [NotNull] string discoveryProfileUriString,
            [NotNull] string gatewayServerUriString)
            : this(
                applicationType,
                Always.PassThroughNonNull(discoveryUriStrings),
                Always.PassThroughNonNull(applicationName),
                Always.PassThroughNonNull(productUriString),
                Always.PassThroughNonNull(applicationUriString),
                Always.PassThroughNonNull(discoveryProfileUriString),
                Always.PassThroughNonNull(gatewayServerUriString),
                "",
                Array.Empty<string>())
        {
        }

        /// <summary>
        /// Creates new instance with parameters provided.
        /// </summary>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public UADiscoveryElement(
            UAApplicationTypes applicationType,
            [NotNull] string discoveryUriString,
            [NotNull] string applicationName,
            [NotNull] string productUriString,
            [NotNull] string applicationUriString,
            [NotNull] string discoveryProfileUriString,
            [NotNull] string gatewayServerUriString)
            : this(
                applicationType,
                new[] { Always.PassThroughNonNull(discoveryUriString) },
                Always.PassThroughNonNull(applicationName),
                Always.PassThroughNonNull(productUriString),
                Always.PassThroughNonNull(applicationUriString),
                Always.PassThroughNonNull(discoveryProfileUriString),
                Always.PassThroughNonNull(gatewayServerUriString),
                "",
                Array.Empty<string>())
        {
        }
        #endregion

        // The inline initializer runs before any constructor body, so every constructor starts
        // with an empty string here. That includes the SerializationInfo constructor and any
        // constructor that never assigns this field. As a result, the field is never null unless a
        // setter is bypassed.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _primaryUserIdentityTokenSecurityPolicyUriString = "";

        #region Constructors

          /// <summary>
          /// Creates new instance with parameters provided.
          /// </summary>
          [Throws(typeof(ArgumentException))]
          [Throws(typeof(ArgumentNullException))]
          public UADiscoveryElement(
            UAApplicationTypes applicationType,
            [NotNull] IEnumerable<string> discoveryUriStrings,
            [NotNull] string applicationName,
            [NotNull] string productUriString,
            [NotNull] string applicationUriString,
            [NotNull] string discoveryProfileUriString,
            [NotNull] string gatewayServerUriString,
            [NotNull] string serverName,
            [NotNull] IEnumerable<string> serverCapabilities)
            : base(
                applicationType,
                Always.PassThroughNonNull(discoveryUriStrings),
                Always.PassThroughNonNull(applicationName),
                Always.PassThroughNonNull(productUriString),
                Always.PassThroughNonNull(applicationUriString),
                Always.PassThroughNonNull(serverCapabilities))
        {
            // ReSharper disable ConstantConditionalAccessQualifier
            // ReSharper disable ConstantNullCoalescingCondition
            // discoveryProfileUriString
            Always.RequiresNotNull(discoveryProfileUriString, nameof(discoveryProfileUriString));
            // gatewayServerUriString
            Always.RequiresNotNull(gatewayServerUriString, nameof(gatewayServerUriString));
            // serverName
            Always.RequiresNotNull(serverName, nameof(serverName));
            
            // Execution reaches these assignments only after all three null checks above have
            // passed. A null argument therefore throws before any field of this class is set,
            // although the base constructor has already run by then.
            _discoveryProfileUriString = discoveryProfileUriString;
            // endpointUriString
            _endpointUriString = String.Empty;
            // The constructor takes no endpoint URL, so _endpointUriString is set to empty just
            // above. Callers that need an endpoint URL set EndpointUriString afterwards, as the
            // copy constructor does.
            _gatewayServerUriString = gatewayServerUriString;
            // Together with the three string fields above, this sets all four non-null fields that
            // ObjectInvariant checks.
            _serverName = serverName;

            // ReSharper restore ConstantNullCoalescingCondition
            // ReSharper restore ConstantConditionalAccessQualifier
        }
        #endregion

        #region Constructors and Destructors
        /// <summary>
        /// SerializationInfo constructor.
        /// </summary>
        /// <remarks>
        /// Constructor is private in this sealed class and required for (binary) serialization to work.
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        private UADiscoveryElement([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info), context)
        {
            // discoveryProfileUriString
            _discoveryProfileUriString = info.GetStringNotNull("DiscoveryProfileUriString");
            // endpointSelectionPolicy
            EndpointSelectionPolicy = info.GetObject<UAEndpointSelectionPolicy>("EndpointSelectionPolicy");
            // endpointUriString
            _endpointUriString = info.GetStringNotNull("EndpointUriString");
            // gatewayServerUriString
            _gatewayServerUriString = info.GetStringNotNull("GatewayServerUriString");
            // serverCertificateByteArray
            ServerCertificateByteArray = info.GetObject<byte[]>("ServerCertificateByteArray");
            // serverName
            _serverName = info.GetStringNotNull("ServerName");
            // primaryUserIdentityTokenSecurityPolicyUriString; streams written without it keep the
            // empty default.
            foreach (SerializationEntry entry in info)
                if (entry.Name == "PrimaryUserIdentityTokenSecurityPolicyUriString")
                    _primaryUserIdentityTokenSecurityPolicyUriString = (string?) entry.Value ?? "";
        }
        #endregion

        #region Operators

        // The static object.Equals first handles the cases where both sides are the same reference
        // or either side is null, and only then calls the overridden Equals(object). Two nulls
        // therefore compare equal, and null against an element compares unequal.
        [ThrowsNothing]
        public static bool operator ==
            ([CanBeNull] UADiscoveryElement left, [CanBeNull] UADiscoveryElement right)
        {
            // Calling object.Equals instead of left == right avoids recursing into this operator.
            return Equals(left, right);
        }


        // This operator is the exact negation of ==, so the two always agree for every pair, nulls
        // included.
        [ThrowsNothing]
        public static bool operator !=
            ([CanBeNull] UADiscoveryElement left, [CanBeNull] UADiscoveryElement right)
        {
            // The same null handling as operator == applies here, with the result negated.
            return !Equals(left, right);
        }



        // The contract annotation tells analysis tools that a null input gives a null output and a
        // non-null input gives a non-null output. This matches the conditional access below.
        [ContractAnnotation("null => null; notnull => notnull")]
        [ThrowsNothing]
        [CanBeNull]
        public static implicit operator UAEndpointDescriptor?
            ([CanBeNull] UADiscoveryElement? discoveryElement)
        {
            // A null element short-circuits to null. Otherwise the call yields one descriptor
            // built from the endpoint URL, or from DiscoveryUriString when the endpoint URL is
            // empty.
            return discoveryElement?.ToUAEndpointDescriptor();
        }
        #endregion



        #region Public Properties

        /// <summary>
        /// Application name.
        /// </summary>
        [Description("A descriptive name for the application (not necessarily unique).")]
        [Display(AutoGenerateField = false, Order = 2, ShortName = @"Application
Name")]
        [DisplayName("Application Name")]
        [Testing.ValidValues(typeof(string))]
        [Testing.ValidValues(
            "BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [Testing.PropertyBehavior(true)]
        [DefaultValue("")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public new string ApplicationName
        {
            // Reading passes straight through to the base property. The `new` member exists so
            // that writes go through the null check on the setter below.
            [ThrowsNothing]
            get => base.ApplicationName;
            // A null value throws ArgumentNullException here, before the base setter is reached.
            [Throws(typeof(ArgumentNullException))]
            set => base.ApplicationName = Always.PassThroughNonNull(value);
        }

        /// <summary>
        /// Determines whether this discovery element describes a valid server application.
        /// </summary>
        [Category("Classification")]
        [ColumnDisplay(MaximumWidth = 8, RefinementRank = 1)]
        [Description("Determines whether this discovery element describes a valid server application.")]
        [Display(AutoGenerateField = false, Order = 105, ShortName = @"Is Valid Server")]
        [DisplayName("Is Valid Server")]
        [DefaultValue(false)]
        [ThrowsNothing]
        public bool IsValidServer
        {
            // Four conditions must all hold: the application type reports a server, there is at
            // least one discovery URL, and no discovery URL is null or empty. The fourth is a name
            // condition, where && binds tighter than ||: a non-empty ServerName is enough, and
            // otherwise both ProductUriString and ApplicationName must be non-empty. Example: a
            // server type with one non-empty URL, ServerName "", ProductUriString "urn:p" and
            // ApplicationName "App" gives true. The same element with ApplicationName "" gives
            // false.
            get { return ApplicationType.IsServer() && (DiscoveryUriStrings.Count > 0) && !DiscoveryUriStrings.Any(string.IsNullOrEmpty) && (!string.IsNullOrEmpty(ServerName) || !string.IsNullOrEmpty(ProductUriString) && !string.IsNullOrEmpty(ApplicationName));}
        }

        /// <summary>
        /// Primary UserIdentityToken.SecurityPolicyUri.
        /// </summary>
        [Browsable(false)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [Testing.PropertyBehavior(true)]
        [DefaultValue("")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string PrimaryUserIdentityTokenSecurityPolicyUriString
        {
            // The getter returns the backing field, which the initializer and the setter below
            // keep non-null.
            get => _primaryUserIdentityTokenSecurityPolicyUriString;
            // Null is rejected with ArgumentNullException. Unlike the other string properties,
            // this one is not exposed on the COM interface, so that null-to-empty mapping does not
            // apply.
            set => _primaryUserIdentityTokenSecurityPolicyUriString = Always.PassThroughNonNull(value);
        }
        #endregion
        

        #region ComTypes._UADiscoveryElement interface implementation

        /// <summary>
        /// Unspecified text representation of the object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _UADiscoveryElement.DisplayString => ToString();

        /// <summary>
        /// Application name.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _UADiscoveryElement.ApplicationName
        {
            // The COM getter returns the same value as the public ApplicationName property.
            get => ApplicationName;
            // COM callers may pass null. The public setter would throw on null, so null is mapped
            // to an empty string first, which keeps this member from throwing.
            set => ApplicationName = value ?? "";
        }

        /// <summary>
        /// A URI that identifies the discovery profile supported by the URLs provided.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _UADiscoveryElement.DiscoveryProfileUriString
        {
            // The COM getter returns the stored discovery profile URI string unchanged.
            get => DiscoveryProfileUriString;
            // Null is mapped to "" for the same reason as the other COM string setters: the public
            // setter throws ArgumentNullException on null.
            set => DiscoveryProfileUriString = value ?? "";
        }

        /// <summary>
        /// Endpoint selection policy that describes how to select the server's endpoint when connecting.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        UAEndpointSelectionPolicy _UADiscoveryElement.EndpointSelectionPolicy
        {
            // The policy is handed out as a reference with no copy made, so COM callers and .NET
            // callers see the same policy object.
            get => EndpointSelectionPolicy;
            // No null mapping is applied here, because EndpointSelectionPolicy itself accepts
            // null.
            set => EndpointSelectionPolicy = value;
        }

        /// <summary>
        /// The URL for the endpoint.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _UADiscoveryElement.EndpointUriString
        {
            // The COM getter returns the raw endpoint URL string without parsing it into a Uri.
            get => EndpointUriString;
            // Null becomes "", which the public setter accepts. An empty value makes ToString and
            // ToUAEndpointDescriptor fall back to DiscoveryUriString.
            set => EndpointUriString = value ?? "";
        }

        /// <summary>
        /// The URI of the Gateway Server.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _UADiscoveryElement.GatewayServerUriString
        {
            // The COM getter returns the gateway server URI string unchanged.
            get => GatewayServerUriString;
            // Null is mapped to "" so that the throwing public setter is never reached with null.
            set => GatewayServerUriString = value ?? "";
        }

        /// <summary>
        /// The name of the Server (specified in the mDNS announcement).
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _UADiscoveryElement.ServerName
        {
            // The COM getter returns ServerName, which is "" when nothing was set.
            get => ServerName;
            // Null is mapped to "". An empty ServerName makes ApplicationOrServerName prefer
            // ApplicationName, and IsValidServer then requires both the product URI and the
            // application name.
            set => ServerName = value ?? "";
        }

        /// <summary>
        /// The application instance certificate issued to the server.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        _PkiCertificate _UADiscoveryElement.ServerCertificate
        {
            // ServerCertificate is null when no certificate bytes are stored. Casting null yields
            // null, so COM clients receive null in that case.
            [ThrowsNothing]
            get => (_PkiCertificate) ServerCertificate!;
            // A value that does not implement IPkiCertificate throws InvalidCastException. A null
            // value clears the stored bytes through the ServerCertificate setter.
            [Throws(typeof(InvalidCastException))]
            set => ServerCertificate = (IPkiCertificate?) value;
        }

        /// <summary>
        /// The encoded application instance certificate issued to the server.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        object? _UADiscoveryElement.ServerCertificateByteArray
        {
            // Each byte is boxed into an object[] for COM. Example: bytes {1, 2} become object[]
            // {1, 2}. A null array stays null.
            [ThrowsNothing]
            get => ServerCertificateByteArray?.Cast<object>().ToArray();
            // Each element is converted with Convert.ToByte. Example: {1, 255} gives byte[] {1,
            // 255}, while 256 throws OverflowException and a non-numeric string throws
            // FormatException. A value that is not an object[] throws InvalidCastException, and
            // null clears the array.
            [Throws(typeof(FormatException))]
            [Throws(typeof(InvalidCastException))]
            [Throws(typeof(OverflowException))]
            set => ServerCertificateByteArray = ((object[]?) value)?.Select(Convert.ToByte).ToArray();
        }
        #endregion

        #region Public Methods

        // This override compares by value and uses the typed Equals below for the field checks.
        [ThrowsNothing]
        public override bool Equals(object? obj)
        {
            // Null is never equal to an existing instance.
            if (ReferenceEquals(null, obj)) return false;
            // The same reference is equal to itself without any field being compared.
            if (ReferenceEquals(this, obj)) return true;
            // An exact runtime type match is required. The class is sealed, so this rejects
            // base-class instances that carry the same application data.
            if (obj.GetType() != GetType()) return false;
            // After the type check above, this cast cannot fail.
            return Equals((UADiscoveryElement) obj);
        }

        // ReSharper disable ConditionIsAlwaysTrueOrFalse
        // ReSharper disable ConstantNullCoalescingCondition
        // ReSharper disable HeuristicUnreachableCode
        [ThrowsNothing]
        public bool Equals([CanBeNull] UADiscoveryElement? other)
        {
            // Comparing with == here calls operator ==, which goes through object.Equals. For a
            // null other, that returns false without recursing.
            if (other == null)
                return false;

            // The application-level values held by the base class are compared first. Any
            // difference there stops the comparison.
            if (!base.Equals(other)) return false;
            // Strings are compared ordinally and case-sensitively, so "Urn:x" and "urn:x" count as
            // different.
            if (DiscoveryProfileUriString != other.DiscoveryProfileUriString) return false;
            // The static object.Equals treats two null policies as equal and otherwise defers to
            // the policy's own Equals.
            if (!Equals(EndpointSelectionPolicy, other.EndpointSelectionPolicy)) return false;
            // The endpoint URL is compared as a raw string. Two spellings of the same URI that the
            // Uri class would accept as equal still count as different here.
            if (EndpointUriString != other.EndpointUriString) return false;
            // The gateway URI is also compared as a raw string.
            if (GatewayServerUriString != other.GatewayServerUriString) return false;
            // The primary user identity token policy takes part in equality; the copy constructor,
            // GetObjectData and WriteXmlElement carry it, so copies and round trips stay equal.
            if (PrimaryUserIdentityTokenSecurityPolicyUriString != other.PrimaryUserIdentityTokenSecurityPolicyUriString) return false;
            // The certificate bytes are compared element by element through the sequence utility,
            // not by array reference. This keeps a copy made with Array.Clone equal to its source.
            if (!EnumerableUtilities.SequenceEqual(ServerCertificateByteArray, other.ServerCertificateByteArray)) return false;
            // ServerName is the last value compared. Reaching the return below means every checked
            // value matched.
            if (ServerName != other.ServerName) return false;
            // All compared values matched, so the two elements are equal.
            return true;
        }
        // ReSharper restore HeuristicUnreachableCode
        // ReSharper restore ConstantNullCoalescingCondition
        // ReSharper restore ConditionIsAlwaysTrueOrFalse

        [ThrowsNothing]
        public override int GetHashCode()
        {
            // Unchecked arithmetic lets the multiplications wrap on overflow instead of throwing.
            unchecked
            {
                // The hash starts from the base class's hash, so the application-level values feed
                // into it.
                int hashCode = base.GetHashCode();
                // Each step multiplies the running hash by 397 and XORs in the next value.
                // Example: with a running hash of 1 and a string hash of 5, the result is 397 ^ 5
                // = 392.
                hashCode = (hashCode * 397) ^ GatewayServerUriString.GetHashCode();
                // Only some of the compared values are hashed. Equal elements still always share
                // these values, so equal elements always get equal hashes.
                hashCode = (hashCode * 397) ^ DiscoveryProfileUriString.GetHashCode();
                // ServerName is the last value folded in. The endpoint URL, policy, certificate
                // and primary policy do not contribute to the hash.
                hashCode = (hashCode * 397) ^ ServerName.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// The application instance certificate issued to the server.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Throws(typeof(InvalidCastException))]
        public void SetServerCertificateByteArray(object value)
        {
            // Automatically passes null
            ((_UADiscoveryElement) this).ServerCertificateByteArray = (object[]) value;
        }

        /// <summary>
        /// The encoded application instance certificate issued to the server.
        /// </summary>
        [DefaultValue(null)]
        [Description("The encoded application instance certificate issued to the server.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Display(AutoGenerateField = false, Order = 112, ShortName = @"Server Certificate
Byte Array")]
        [DisplayName("Server Certificate Byte Array")]
        [Testing.PropertyBehavior(true)]
        [ColumnDisplay(RefinementRank = 3)]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        public byte[]? ServerCertificateByteArray { get; set; }

        /// <summary>
        /// The application instance certificate issued to the server.
        /// </summary>
        [DefaultValue(null)]
        [Description("The application instance certificate issued to the server.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Display(AutoGenerateField = false, Order = 111, ShortName = @"Server
Certificate")]
        [DisplayName("Server Certificate")]
        [ColumnDisplay(RefinementRank = 2)]
        [Testing.PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        public IPkiCertificate? ServerCertificate
        {
            // The certificate is not stored as an object. Each read builds one from the current
            // bytes through UAEndpointDescriptor.SafeCreateCertificate, and null bytes give a null
            // certificate.
            get => ServerCertificateByteArray is not null
                ? UAEndpointDescriptor.SafeCreateCertificate(ServerCertificateByteArray)
                : null;
            // Only the certificate's raw data is kept, in ServerCertificateByteArray. Setting null
            // clears those bytes, so ServerCertificate and ServerCertificateByteArray always
            // describe the same state.
            set => ServerCertificateByteArray = value is not null ? value.SafeGetRawData() : null;
        }

        /// <summary>
        /// Returns string representation of the object.
        /// </summary>
        [ThrowsNothing]
        public override string ToString()
        {
            // The application type's text starts the result. The null-coalescing operator
            // guarantees that a string is always returned.
            string result = ApplicationType.ToString() ?? "";

            // The application URI is appended in parentheses only when it is non-empty.
            if (!string.IsNullOrEmpty(ApplicationUriString))
            {
                // Example: type text "Server" with application URI "urn:x" gives "Server (urn:x)"
                // so far.
                result += " (" + ApplicationUriString + ")";
            }


            // The endpoint URL is preferred, with DiscoveryUriString as the fallback. The policy
            // is passed so that the descriptor text can reflect it.
            string urlString = UAEndpointDescriptor.MakeDescriptorString(
                !string.IsNullOrEmpty(EndpointUriString) ? EndpointUriString : DiscoveryUriString,
                EndpointSelectionPolicy,
                true);
            // The descriptor text is appended after a colon only when it is non-empty.
            if (!string.IsNullOrEmpty(urlString))
            {
                // Example: "Server (urn:x)" followed by a descriptor text D gives "Server (urn:x):
                // D".
                result += ": " + urlString;
            }
            else if (DiscoveryUriStrings.Count > 1)
            {
                // When the descriptor text is empty but there are several discovery URLs, the
                // first URL and the total count are shown instead. Example: three URLs whose first
                // is U gives ": U, ... (3 total)".
                result += $": {DiscoveryUriStrings[0]}, ... ({DiscoveryUriStrings.Count} total)";
            }

            // With no application URI and no URL text, the result is just the application type
            // text.
            return result;
        }

        // One descriptor is built, using the endpoint URL when it is non-empty and
        // DiscoveryUriString otherwise. This is the same choice ToString makes. The implicit
        // conversion operator calls this method.
        [ThrowsNothing]
        public UAEndpointDescriptor ToUAEndpointDescriptor()
        {
            // Get URL string
            string? urlString = !string.IsNullOrEmpty(EndpointUriString)
                ? EndpointUriString
                : DiscoveryUriString;

            // Make the result
            return MakeEndpointDescriptor(urlString);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// An application name, if available. Otherwise, a server name.
        /// </summary>
        [Description("An application name, if available. Otherwise, a server name.")]
        [Display(AutoGenerateField = true, Order = 4, ShortName = @"Application Or
Server Name")]
        [DisplayName("Application Or Server Name")]
        [ColumnDisplay(MaximumWidth = 40)]
        [DefaultValue("")]
        public string ApplicationOrServerName
        {
            // ApplicationName wins whenever it is non-empty. Example: ApplicationName "" with
            // ServerName "S" gives "S", while ApplicationName "A" gives "A" whatever ServerName
            // holds.
            [ThrowsNothing]
            get => ApplicationName.IsEmpty() ? ServerName : ApplicationName;
        }
        #endregion

        #region Properties of Common Interest

        /// <summary>
        /// A URI that identifies the discovery profile supported by the URLs provided.
        /// </summary>
        [CanBeNull]
        [Description("A URI that identifies the discovery profile supported by the URLs provided.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Display(AutoGenerateField = false, Order = 109, ShortName = @"Discovery
Profile URI")]
        [DisplayName("Discovery Profile URI")]
        [Testing.PropertyBehavior(false)]
        [ThrowsNothing]
        public Uri? DiscoveryProfileUri
        {
            // The Uri is built on every read from the stored string through
            // UriUtilities.SafeCreate. The string stays the only stored form of the value.
            get { return UriUtilities.SafeCreate(_discoveryProfileUriString); }
            // This setter writes the same field that DiscoveryProfileUriString reads.
            set
            {
                // A null Uri is ignored and the stored string is left unchanged. Clearing the
                // value goes through DiscoveryProfileUriString or ResetDiscoveryProfileUri.
                if (value == null)
                    return;
                // OriginalString keeps the text exactly as it was given to the Uri, rather than
                // the Uri's normalized form.
                _discoveryProfileUriString = value.OriginalString;
            }
        }

        /// <summary>
        /// A URI string that identifies the discovery profile supported by the URLs provided.
        /// </summary>
        [Description("A URI string that identifies the discovery profile supported by the URLs provided.")]
        [Display(AutoGenerateField = false, Order = 110, ShortName = @"Discovery Profile
URI String")]
        [DisplayName("Discovery Profile URI String")]
        [ColumnDisplay(RefinementRank = 3)]
        [Testing.ValidValues(typeof(string))]
        [Testing.ValidValues(
            "BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [Testing.PropertyBehavior(true)]
        [DefaultValue("")]
        public string DiscoveryProfileUriString
        {
            // The getter returns the backing field, which every constructor and setter keeps
            // non-null.
            [ThrowsNothing]
            get => _discoveryProfileUriString;
            // Null is rejected with ArgumentNullException. The empty string is allowed and serves
            // as the "not set" value throughout this class.
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // The check runs before the assignment, so a failed set leaves the old value in
                // place.
                Always.RequiresNotNull(value);
                // DiscoveryProfileUri reads this same field, so a change here is visible through
                // both properties.
                _discoveryProfileUriString = value;
            }
        }

        /// <summary>
        /// The endpoint selection policy associated with the endpoint.
        /// </summary>
        [Description("The endpoint selection policy associated with the endpoint.")]
        [Display(AutoGenerateField = true, Order = 103, ShortName = @"Endpoint
Selection Policy")]
        [DisplayName("Endpoint Selection Policy")]
        [DefaultValue(null)]
        [Testing.PropertyBehavior(true)]
        [ThrowsNothing]
        public UAEndpointSelectionPolicy EndpointSelectionPolicy { get; set; }

        /// <summary>
        /// The URL for the endpoint.
        /// </summary>
        [CanBeNull]
        [Description("The URL for the endpoint.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Display(AutoGenerateField = true, Order = 101, ShortName = @"Endpoint
URI")]
        [ColumnDisplay(MaximumWidth = 40)]
        [DisplayName("Endpoint URI")]
        [Testing.PropertyBehavior(false)]
        [ThrowsNothing]
        public Uri? EndpointUri
        {
            // The endpoint Uri is built on each read from _endpointUriString, which the copy
            // constructor, the XML reader and the serialization constructor fill in.
            get { return UriUtilities.SafeCreate(_endpointUriString); }
            // This setter writes the same field as EndpointUriString.
            set
            {
                // A null Uri is ignored and the stored endpoint URL is kept. Use EndpointUriString
                // = "" or ResetEndpointUri to clear it.
                if (value == null)
                    return;
                // OriginalString is stored so that the endpoint URL text is kept exactly as
                // supplied.
                _endpointUriString = value.OriginalString;
            }
        }

        /// <summary>
        /// The URL string for the endpoint.
        /// </summary>
        [Description("The URL string for the endpoint.")]
        [Display(AutoGenerateField = false, Order = 102, ShortName = @"Endpoint
URI String")]
        [DisplayName("Endpoint URI String")]
        [ColumnDisplay(MaximumWidth = 40, RefinementRank = 3)]
        [Testing.ValidValues(typeof(string))]
        [Testing.ValidValues(
            "BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [Testing.PropertyBehavior(true)]
        [DefaultValue("")]
        public string EndpointUriString
        {
            // An empty string here makes ToString and ToUAEndpointDescriptor use
            // DiscoveryUriString instead.
            [ThrowsNothing]
            get => _endpointUriString;
            // Null is rejected with ArgumentNullException, and "" is the cleared state.
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // The check precedes the assignment, so a null value never replaces the current
                // endpoint URL.
                Always.RequiresNotNull(value);
                // EndpointUri reads this same field.
                _endpointUriString = value;
            }
        }

        /// <summary>
        /// The URI of the Gateway Server.
        /// </summary>
        [CanBeNull]
        [Description("The URI of the Gateway Server.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Display(AutoGenerateField = false, Order = 107, ShortName = @"Gateway
Server URI")]
        [DisplayName("Gateway Server URI")]
        [ColumnDisplay(RefinementRank = 1)]
        [Testing.PropertyBehavior(false)]
        [ThrowsNothing]
        public Uri? GatewayServerUri
        {
            // The gateway Uri is built on each read from the stored string.
            get { return UriUtilities.SafeCreate(_gatewayServerUriString); }
            // This setter writes the same field as GatewayServerUriString.
            set
            {
                // A null Uri leaves the gateway string untouched. ResetGatewayServerUri or an
                // empty string clears it.
                if (value == null)
                    return;
                // OriginalString keeps the caller's exact text.
                _gatewayServerUriString = value.OriginalString;
            }
        }

        /// <summary>
        /// The URI string of the Gateway Server.
        /// </summary>
        [Description("The URI string of the Gateway Server.")]
        [Display(AutoGenerateField = false, Order = 108, ShortName = @"Gateway Server
URI String")]
        [DisplayName("Gateway Server URI String")]
        [ColumnDisplay(RefinementRank = 3)]
        [Testing.ValidValues(typeof(string))]
        [Testing.ValidValues(
            "BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [Testing.PropertyBehavior(true)]
        [DefaultValue("")]
        public string GatewayServerUriString
        {
            // The getter returns the backing field, which is never null after construction.
            [ThrowsNothing]
            get => _gatewayServerUriString;
            // Null throws ArgumentNullException, and "" means no gateway.
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // The check runs before the assignment, so the previous value survives a rejected
                // set.
                Always.RequiresNotNull(value);
                // GatewayServerUri reads this same field.
                _gatewayServerUriString = value;
            }
        }

        /// <summary>
        /// The name of the Server (specified in the mDNS announcement).
        /// </summary>
        [Description("The name of the Server (specified in the mDNS announcement).")]
        [Display(AutoGenerateField = false, Order = 104, ShortName = @"Server
Name")]
        [DisplayName("Server Name")]
        [ColumnDisplay(RefinementRank = 1)]
        [Testing.ValidValues(typeof(string))]
        [Testing.ValidValues(
            "BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [Testing.PropertyBehavior(true)]
        [DefaultValue("")]
        public string ServerName
        {
            // An empty ServerName affects both ApplicationOrServerName and IsValidServer.
            [ThrowsNothing]
            get => _serverName;
            // Null throws ArgumentNullException, and "" means no server name.
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // The check precedes the assignment, so the previous name survives a rejected set.
                Always.RequiresNotNull(value);
                // The string is stored as given.
                _serverName = value;
            }
        }

        #endregion


        /// <summary>
        /// Clones the object.
        /// </summary>
        /// <remarks>
        /// This method is not formally part of the <see cref="ICloneable"/> interface,
        /// but returns the same result.
        /// </remarks>
        [ThrowsNothing]
        public override object Clone()
        {
            // The copy constructor performs the actual copy. The certificate bytes are cloned, and
            // a new policy object is constructed from this element's policy.
            return DeepClone();
        }

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // info
            Always.RequiresNotNull(info);

            // base
            base.GetObjectData(info, context);

            // discoveryProfileUriString
            info.AddValue("DiscoveryProfileUriString", DiscoveryProfileUriString);
            // A null policy is written as null. The SerializationInfo constructor reads it back
            // with the same key.
            info.AddValue("EndpointSelectionPolicy", EndpointSelectionPolicy);
            // The keys written here must match those read in the SerializationInfo constructor,
            // which reads each key by name.
            info.AddValue("EndpointUriString", EndpointUriString);
            // The gateway URI string is written under the key that the constructor reads with
            // GetStringNotNull.
            info.AddValue("GatewayServerUriString", GatewayServerUriString);
            // The certificate array is written as a whole, and null is allowed.
            info.AddValue("ServerCertificateByteArray", ServerCertificateByteArray);
            // ServerName is the last value the SerializationInfo constructor reads by a fixed
            // name.
            info.AddValue("ServerName", ServerName);
            // The SerializationInfo constructor finds this entry by enumerating all entries rather
            // than by a fixed lookup, so streams that lack this key still load.
            info.AddValue("PrimaryUserIdentityTokenSecurityPolicyUriString", PrimaryUserIdentityTokenSecurityPolicyUriString);
        }
        #region Xml Support

        /// <summary>
        /// Reads the element content.
        /// </summary>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
// ReSharper disable ConstantConditionalAccessQualifier
// ReSharper disable ConstantNullCoalescingCondition
            
            // base
            base.ReadXmlElement(reader);

            // discoveryProfileUriString
            DiscoveryProfileUriString = reader.ReadElementContentAsStringWithDefault(
                "DiscoveryProfileUriString", XmlNs, "");

            // endpointSelectionPolicy
            EndpointSelectionPolicy = reader.DeserializeIfPresent<UAEndpointSelectionPolicy>(
                "EndpointSelectionPolicy", XmlNs);

            // endpointUriString
            EndpointUriString = reader.ReadElementContentAsStringWithDefault("EndpointUriString", XmlNs, "");

            // gatewayServerUriString
            GatewayServerUriString = reader.ReadElementContentAsStringWithDefault(
                "GatewayServerUriString", XmlNs, "");
            // serverCertificateByteArray
            if (reader.IsStartElement("ServerCertificateByteArray", XmlNs))
            {
                // The reader is forward-only, so this element must follow GatewayServerUriString
                // and precede ServerName, as in WriteXmlElement. When the element is absent, the
                // property keeps its current value.
                ServerCertificateByteArray = reader.ReadElementContentAsArrayOfByte(
                    "ServerCertificateByteArray", XmlNs);
            }

            // serverName
            ServerName = reader.ReadElementContentAsStringWithDefault("ServerName", XmlNs, "");

            // primaryUserIdentityTokenSecurityPolicyUriString
            PrimaryUserIdentityTokenSecurityPolicyUriString = reader.ReadElementContentAsStringWithDefault(
                "PrimaryUserIdentityTokenSecurityPolicyUriString", XmlNs, "");

// ReSharper restore ConstantNullCoalescingCondition
// ReSharper restore ConstantConditionalAccessQualifier
        }

        /// <summary>
        /// Writes the element content.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
// ReSharper disable AssignNullToNotNullAttribute
// ReSharper disable ConditionIsAlwaysTrueOrFalse
            
            // base
            base.WriteXmlElement(writer);

            // discoveryProfileUriString
            writer.WriteElementStringWithDefault(
                localName: "DiscoveryProfileUriString",
                ns: XmlNs,
                value: DiscoveryProfileUriString,
                defaultValue: "");

            // endpointSelectionPolicy
            writer.SerializeIfNotNull(
                "EndpointSelectionPolicy",
                XmlNs,
                EndpointSelectionPolicy);

            // endpointUriString
            writer.WriteElementStringWithDefault(
                localName: "EndpointUriString",
                ns: XmlNs,
                value: EndpointUriString,
                defaultValue: "");

            // gatewayServerUriString
            writer.WriteElementStringWithDefault(
                localName: "GatewayServerUriString",
                ns: XmlNs,
                value: GatewayServerUriString,
                defaultValue: "");

            // serverCertificateByteArray
            if (ServerCertificateByteArray != null)
            {
                // The element is written only when certificate bytes exist, which matches the
                // optional read in ReadXmlElement.
                writer.WriteElementStringAsArrayOfByte(
                    localName: "ServerCertificateByteArray",
                    ns: XmlNs,
                    value: ServerCertificateByteArray);
            }

            // serverName
            writer.WriteElementStringWithDefault(
                localName: "ServerName",
                ns: XmlNs,
                value: ServerName,
                defaultValue: "");

            // primaryUserIdentityTokenSecurityPolicyUriString
            writer.WriteElementStringWithDefault(
                localName: "PrimaryUserIdentityTokenSecurityPolicyUriString",
                ns: XmlNs,
                value: PrimaryUserIdentityTokenSecurityPolicyUriString,
                defaultValue: "");
            
// ReSharper restore ConditionIsAlwaysTrueOrFalse
// ReSharper restore AssignNullToNotNullAttribute
        }
        #endregion

        #region Internal Methods

        // The returned collection is never null, and none of its items are null.
        [ItemNotNull]
        [NotNull]
        [ThrowsNothing]
        internal UAEndpointDescriptorCollection ToUAEndpointDescriptorCollection()
        {
            // One descriptor is built per discovery URL, each carrying this element's policy and
            // certificate array. No discovery URLs gives no descriptors. The endpoint URL is not
            // used here.
            var urlStringCollection = DiscoveryUriStrings.Select(MakeEndpointDescriptor);
            // The descriptors are placed into a new collection object for each call.
            return new UAEndpointDescriptorCollection(urlStringCollection);
        }
        #endregion

        #region Private Properties

        // Both the XML reader and the XML writer use this namespace for every element, so the two
        // stay in agreement.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // The namespace is obtained from ObjectUtilities.DataContractStaticNamespace for this
            // instance.
            [ThrowsNothing]
            get { return ObjectUtilities.DataContractStaticNamespace(this); }
        }
        #endregion


        #region Private Methods

        // The result is never null, because it is always a newly constructed element.
        [NotNull]
        [ThrowsNothing]
        private UADiscoveryElement DeepClone()
        {
            // The copy constructor makes the new element, so Clone gives a value that compares
            // equal to this one.
            return new UADiscoveryElement(this);
        }

        // The urlString parameter must not be null.
        [NotNull]
        [ThrowsNothing]
        private UAEndpointDescriptor MakeEndpointDescriptor([NotNull] string urlString)
        {
            // The policy and certificate array are assigned to the descriptor as they are held
            // here. Only the URL differs between the descriptors that
            // ToUAEndpointDescriptorCollection builds.
            return new UAEndpointDescriptor
            {
                EndpointSelectionPolicy = EndpointSelectionPolicy,
                ServerCertificateByteArray = ServerCertificateByteArray,
                UrlString = urlString
            };
        }

        // The attribute marks this method as used even though nothing in this class calls it
        // directly. Contract.Invariant declares object invariants for the Code Contracts tools.
        [UsedImplicitly]
        [ThrowsNothing]
        private void ObjectInvariant()
        {
            // ReSharper disable ConstantConditionalAccessQualifier
            // ReSharper disable ConstantNullCoalescingCondition
            Contract.Invariant(_discoveryProfileUriString != null);
            // This states that the endpoint URL string is non-null, as the constructors and the
            // throwing setter ensure.
            Contract.Invariant(_endpointUriString != null);
            // This states that the gateway URI string is non-null.
            Contract.Invariant(_gatewayServerUriString != null);
            // This states that ServerName is non-null, matching its throwing setter.
            Contract.Invariant(_serverName != null);
            // ReSharper restore ConstantNullCoalescingCondition
            // ReSharper restore ConstantConditionalAccessQualifier
        }

        // The component model finds ShouldSerializeXxx by name. This one reports that
        // DiscoveryProfileUri differs from its default only when the string is non-empty.
        [ThrowsNothing]
        private bool ShouldSerializeDiscoveryProfileUri()
        {
            // Both null and "" count as the default. The string can only be "" here, since it is
            // never null.
            return !string.IsNullOrEmpty(DiscoveryProfileUriString);
        }

        // The component model calls ResetXxx by name to restore the default. This one clears the
        // string, which the Uri setter cannot do because it ignores null.
        [ThrowsNothing]
        private void ResetDiscoveryProfileUri()
        {
            // "" is the default value that ShouldSerializeDiscoveryProfileUri tests against.
            DiscoveryProfileUriString = "";
        }

        // The endpoint Uri is treated as set only when its string is non-empty.
        [ThrowsNothing]
        private bool ShouldSerializeEndpointUri()
        {
            // This test pairs with ResetEndpointUri, which restores the empty string.
            return !string.IsNullOrEmpty(EndpointUriString);
        }

        // The endpoint URL is reset to empty, after which ToUAEndpointDescriptor falls back to
        // DiscoveryUriString.
        [ThrowsNothing]
        private void ResetEndpointUri()
        {
            // Assigning "" passes the setter's null check.
            EndpointUriString = "";
        }

        // The gateway URI is reset to "", the value that ShouldSerializeGatewayServerUri treats as
        // the default.
        [ThrowsNothing]
        private void ResetGatewayServerUri()
        {
            // Assigning "" passes the setter's null check.
            GatewayServerUriString = "";
        }

        // The gateway Uri counts as changed only when its string is non-empty.
        [ThrowsNothing]
        private bool ShouldSerializeGatewayServerUri()
        {
            // This test pairs with ResetGatewayServerUri.
            return !string.IsNullOrEmpty(GatewayServerUriString);
        }
        #endregion

        // This explicit implementation gives COM clients the runtime type through object.GetType,
        // which here is always UADiscoveryElement because the class is sealed.
        Type _UADiscoveryElement.GetType() => base.GetType();
    }
}
