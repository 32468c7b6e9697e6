using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IdentityModel.Subject;
using BriviNex.BaseLib.Networking.ValueDomains;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.ComTypes;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

using BriviNex.EasyOpc.UA.ComTypes;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.Implementation;
using BriviNex.EasyOpc.UA.ValueDomains;

using ArgumentException = System.ArgumentException;
using ArgumentNullException = System.ArgumentNullException;
using ArgumentOutOfRangeException = System.ArgumentOutOfRangeException;
using SuppressMessageAttribute = System.Diagnostics.CodeAnalysis.SuppressMessageAttribute;
using BriviNex.BaseLib.ComponentModel;

namespace BriviNex.EasyOpc.UA
{
    // Attributes
    [Serializable]
    [Description("Contains data defining a connection to the OPC-UA Server (mainly, its URL string).")]
    [Designable]
    [Designer("BriviNex.EasyOpc.UA.Forms.Design.UAEndpointDescriptorDesigner, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [DisplayName("OPC-UA Endpoint Descriptor")]
    [Editor("BriviNex.EasyOpc.UA.Forms.Design.UAEndpointDescriptorEditor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [Guid("F4773A26-7A58-4349-8326-873629FC483F")]
    [ComDefaultInterface(typeof(BriviNex.EasyOpc.UA.ComTypes._UAEndpointDescriptor))]
    [ComVisible(true)]
    [KnownType(typeof(UAEndpointSelectionPolicy))]
    [KnownType(typeof(UserIdentityInfo))]
    [Instances("BriviNex.EasyOpcFactory.UA.UAEndpointDescriptorInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(UAEndpointDescriptorConverter))]

    // Attributes for testing
    [Instances(typeof(UAEndpointDescriptor))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UAEndpointDescriptor : EndpointDescriptor, _UAEndpointDescriptor
    {
        #region Constants
        /// <summary>
        /// Authority part of the endpoint used for code that expects URIs.
        /// Fixed value: the empty string.
        /// </summary>
        public const string DefaultAuthority = "";

        /// <summary>
        /// Descriptor string used by default for new instances of the UAEndpointDescriptor class.
        /// </summary>
        [ValueDomain(typeof(UAEndpointDescriptorStringValueDomain))]
        public const string DefaultDescriptorString = "opc.tcp:";

        /// <summary>
        /// Fragment part of the endpoint used for code that expects URIs.
        /// Fixed value: the empty string.
        /// </summary>
        public const string DefaultFragment = "";

        /// <summary>
        /// Host part of the endpoint used for code that expects URIs.
        /// Fixed value: the empty string.
        /// </summary>
        /// <remarks>
        /// The host is in the URL string too, so not needed (and probably unwanted) to allow to set this separately.
        /// </remarks>
        public const string DefaultHost = "";

        /// <summary>
        /// Password part of the endpoint used for code that expects URIs.
        /// Fixed value: the empty string.
        /// </summary>
        /// <remarks>
        /// The protocol does not use this part of the URI.
        /// </remarks>
        public const string DefaultPassword = "";

        /// <summary>
        /// Path part of the endpoint used for code that expects URIs.
        /// Fixed value: the empty string.
        /// </summary>
        /// <remarks>
        /// The protocol does not use any path.
        /// </remarks>
        public const string DefaultPath = "";

        /// <summary>
        /// PathAndQuery part of the endpoint used for code that expects URIs.
        /// Fixed value: the empty string.
        /// </summary>
        /// <remarks>
        /// The protocol does not use any path.
        /// </remarks>
        public const string DefaultPathAndQuery = "";

        /// <summary>
        /// Prefix of the endpoint.
        /// Fixed value: "opc.tcp:".
        /// </summary>
        /// <remarks>
        /// The prefix is in the URL string too, so not needed (and probably unwanted) to allow to set this separately.
        /// </remarks>
        public const string DefaultPrefix = "opc.tcp:";

        /// <summary>
        /// Query part of the endpoint used for code that expects URIs.
        /// Fixed value: the empty string.
        /// </summary>
        public const string DefaultQuery = "";

        /// <summary>
        /// Scheme part of the URI used for code that expects URIs.
        /// Fixed value: "opc.tcp".
        /// </summary>
        public const string DefaultScheme = "opc.tcp";

        /// <summary>
        /// URL string used by default for new instances of the UAEndpointDescriptor class.
        /// </summary>
        [ValueDomain(typeof(UAEndpointDescriptorStringValueDomain))]
        public const string DefaultUrlString = "opc.tcp:";

        /// <summary>
        /// User information part of the endpoint used for code that expects URIs.
        /// Fixed value: the empty string.
        /// </summary>
        /// <remarks>
        /// The protocol does not use this part of the URI.
        /// </remarks>
        public const string DefaultUserInfo = "";

        /// <summary>
        /// UserName part of the endpoint descriptor. (This is not, however, the user name used by default for user identity.)
        /// Fixed value: the empty string.
        /// </summary>
        /// <remarks>
        /// The protocol does not use this part of the URI.
        /// </remarks>
        public const string DefaultUserName = "";
        #endregion

        #region Constructors
        #region Public and semi-public constructors
        /// <overloads>
        /// Initializes a new instance of the <see cref="UAEndpointDescriptor"/> class.
        /// </overloads>
        /// <summary>
        /// Initializes a new instance of the <see cref="UAEndpointDescriptor"/> class.
        /// </summary>
        [ThrowsNothing]
        public UAEndpointDescriptor()
            : this(DefaultDescriptorString)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAEndpointDescriptor"/> class.
        /// </summary>
        /// <param name="descriptorString">
        /// A descriptor string that identifies the endpoint of a UA server.
        /// Either an absolute URI, or another string containing specific information
        /// about the communication protocol, suitable for a specific kind of endpoint (e.g. local COM-based UA server).
        /// </param>
        [ThrowsAttribute(typeof(ArgumentNullException))]
        public UAEndpointDescriptor(
            [NotNull,
                SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings"),
                ValueDomain(typeof(UAEndpointDescriptorStringValueDomain))
                    ]string descriptorString)
            : base(Always.PassThroughNonNull(descriptorString, nameof(descriptorString)))
        {
            // The differentiator starts empty, so it never holds null, which the NotNull contract
            // of Differentiator requires.
            this._differentiator = "";
            this._userIdentityInfo = DefaultUserIdentityInfo;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAEndpointDescriptor"/> class.
        /// </summary>
        /// <param name="discoveryElement">A discovery element.</param>
        [ThrowsAttribute(typeof(ArgumentException))]
        [ThrowsAttribute(typeof(ArgumentNullException))]
        public UAEndpointDescriptor([NotNull] IUAReadOnlyDiscoveryElement discoveryElement)
            : this(Always.PassThroughNonNull(discoveryElement, nameof(discoveryElement)).DiscoveryUriString)
        {
            // discoveryElement is non-null here because the chained constructor call has already
            // checked it.
            Always.Requires(discoveryElement.DiscoveryUriString != null, "discoveryElement.DiscoveryUriString");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAEndpointDescriptor"/> class.
        /// </summary>
        /// <param name="endpointUri">An URI.</param>
        [ThrowsNothing]
        public UAEndpointDescriptor([CanBeNull] Uri endpointUri)
            : this(endpointUri == null ? "" : endpointUri.AbsoluteUri)
        {
        }

        /// <summary>
        /// Initializes a new instance of the UAEndpointDescriptor class with the specified other instance.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor instance to be copied.</param>
        [ThrowsAttribute(typeof(ArgumentNullException))]
        public UAEndpointDescriptor([NotNull] UAEndpointDescriptor endpointDescriptor)
            : base(Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)))
        {
            // Policies are copied through TypedClone, and the certificate array through
            // Array.Clone. A new UserIdentityInfo is built from the source, so later edits to
            // these members of the copy do not reach the source. Strings are immutable and are
            // shared as they are.
            this.CertificateAcceptancePolicy = endpointDescriptor.CertificateAcceptancePolicy?.TypedClone();
            this.CertificateSubId = endpointDescriptor.CertificateSubId;
            this._differentiator = endpointDescriptor.Differentiator;
            this.EndpointSelectionPolicy = endpointDescriptor.EndpointSelectionPolicy?.TypedClone();
            this._serverCertificateByteArray = (byte[])endpointDescriptor.ServerCertificateByteArray?.Clone();
            this._userIdentityInfo = new UserIdentityInfo(endpointDescriptor.UserIdentityInfo);
            this._userTokenPolicyId = endpointDescriptor.UserTokenPolicyId;
        }

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(SerializationException))]
        private UAEndpointDescriptor([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The keys here must match those written in GetObjectData. Values read with GetObject
            // may be null. Those read with the NotNull variants must be present and non-null, or
            // deserialization fails.
            this.CertificateAcceptancePolicy = info.GetObject<UACertificateAcceptancePolicy>("CertificateAcceptancePolicy");
            this.CertificateSubId = info.GetStringNotNull("CertificateSubId");
            this._differentiator = info.GetStringNotNull("Differentiator");
            this.EndpointSelectionPolicy = info.GetObject<UAEndpointSelectionPolicy>("EndpointSelectionPolicy");
            this._serverCertificateByteArray = info.GetObject<byte[]>("ServerCertificateByteArray");
            this._userIdentityInfo = info.GetObjectNotNull<UserIdentityInfo>("UserIdentityInfo");
            this._userTokenPolicyId = info.GetStringNotNull("UserTokenPolicyId");
        }
        #endregion

        #region Private fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _differentiator;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] _serverCertificateByteArray;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UserIdentityInfo _userIdentityInfo;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _certificateSubId = string.Empty;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _userTokenPolicyId = "";
        #endregion
        #endregion

        #region Static functions
        /// <summary>
        /// A UAEndpointDescriptor instance that is suited for a Null Object Pattern, when
        /// <see langword="null"/> needs to be replaced by a valid instance.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static UAEndpointDescriptor Null
        {
            // A new instance is returned on each access, so a caller that modifies the returned
            // object does not affect later uses of Null.
            [ThrowsNothing]
            get { return new UAEndpointDescriptor(); }
        }
        #endregion

        #region Operators
        /// <overloads>
        /// Determines whether two specified instances of <see cref="UAEndpointDescriptor" /> are equal.
        /// </overloads>
        /// <summary>
        /// Determines whether two specified instances of <see cref="UAEndpointDescriptor" /> are equal.
        /// </summary>
        /// <param name="endpointDescriptor1">The first endpoint descriptor to compare, or <see langword="null"/>.</param>
        /// <param name="endpointDescriptor2">The second endpoint descriptor to compare, or <see langword="null"/>.</param>
        /// <returns>
        /// true if <paramref name="endpointDescriptor1" /> and <paramref name="endpointDescriptor2" />
        /// represent the same value; otherwise, false.
        /// </returns>
        [Pure]
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] UAEndpointDescriptor endpointDescriptor1, [CanBeNull] UAEndpointDescriptor endpointDescriptor2)
        {
            // The reference check covers two nulls and the same instance. After that, a single
            // null means the two are not equal.
            if (ReferenceEquals(endpointDescriptor1, endpointDescriptor2))
                return true;
            if (endpointDescriptor1 is null || endpointDescriptor2 is null)
                return false;
            return endpointDescriptor1.Equals(endpointDescriptor2);
        }

        /// <summary>
        /// Determines whether two specified instances of <see cref="UAEndpointDescriptor" /> are not equal.
        /// </summary>
        /// <param name="endpointDescriptor1">The first endpoint descriptor to compare, or <see langword="null"/>.</param>
        /// <param name="endpointDescriptor2">The second endpoint descriptor to compare, or <see langword="null"/>.</param>
        /// <returns>
        /// true if <paramref name="endpointDescriptor1" /> and <paramref name="endpointDescriptor2" />
        /// do not represent the same value; otherwise, false.
        /// </returns>
        [Pure]
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UAEndpointDescriptor endpointDescriptor1, [CanBeNull] UAEndpointDescriptor endpointDescriptor2)
        {
            return !(endpointDescriptor1 == endpointDescriptor2);
        }

        /// <summary>
        /// Performs an implicit conversion from <see cref="System.String"/> to <see cref="UAEndpointDescriptor"/>.
        /// </summary>
        /// <param name="endpointDescriptorString">The endpoint descriptor string.</param>
        /// <returns>The result of the conversion.</returns>
        [NotNull]
        [ThrowsNothing]
        public static implicit operator UAEndpointDescriptor(
            [CanBeNull, ValueDomain(typeof(UAEndpointDescriptorStringValueDomain))]
                string endpointDescriptorString)
        {
            // Null is mapped to an empty string, so the conversion never throws. As with
            // FromString, the result is not the default "opc.tcp:" descriptor.
            return new UAEndpointDescriptor(endpointDescriptorString ?? "");
        }

        /// <summary>
        /// Performs an implicit conversion from <see cref="Uri"/> to <see cref="UAEndpointDescriptor"/>.
        /// </summary>
        /// <param name="endpointUri">The enpoint URI.</param>
        /// <returns>The result of the conversion.</returns>
        [NotNull]
        [ThrowsNothing]
        public static implicit operator UAEndpointDescriptor([CanBeNull] Uri endpointUri)
        {
            return new UAEndpointDescriptor(endpointUri);
        }
        #endregion

        #region Public static functions
        /// <overloads>
        /// Creates an endpoint descriptor from a string.
        /// </overloads>
        /// <summary>
        /// Creates an endpoint descriptor from a string.
        /// </summary>
        /// <param name="endpointDescriptorString">
        /// The endpoint descriptor string describing the endpoint of a UA server.
        /// </param>
        /// <returns>The result of the operation.</returns>
        [NotNull]
        [ThrowsNothing]
        public static UAEndpointDescriptor FromString([CanBeNull, ValueDomain(typeof(UAEndpointDescriptorStringValueDomain))]
            string endpointDescriptorString)
        {
            return new UAEndpointDescriptor(endpointDescriptorString ?? "");
        }

        /// <summary>
        /// Creates an endpoint descriptor from a URI.
        /// </summary>
        /// <param name="endpointUri">The endpoint URI describing the endpoint of a UA server.</param>
        /// <returns>The result of the operation.</returns>
        [NotNull]
        [ThrowsNothing]
        public static UAEndpointDescriptor FromUri([CanBeNull] Uri endpointUri)
        {
            return new UAEndpointDescriptor(endpointUri);
        }

        [NotNull]
        [ThrowsNothing]
        [return:ValueDomain(typeof(UAEndpointDescriptorStringValueDomain))]
        public static string MakeDescriptorString([NotNull] string uriString, [CanBeNull] UAEndpointSelectionPolicy endpointSelectionPolicy, bool unescape)
        {
            Always.RequiresNotNull(uriString, nameof(uriString));

            string result = uriString;

            // Unescaping is for display only. A string built with unescape set to true may no
            // longer parse back to the same URL.
            if (unescape)
                result = Uri.UnescapeDataString(result);

            // Append from the selection policy known parts of the protocol-SPECIFIC string, i.e. the communication profile specifier
            if (endpointSelectionPolicy != null)
            {
                string communicationProfileSpecifier = endpointSelectionPolicy.CommunicationProfileSpecifier;
                if (!string.IsNullOrEmpty(communicationProfileSpecifier))
                {
                    result = result + " - [" + communicationProfileSpecifier + "]";
                }
            }

            return result;
        }


        [CanBeNull]
        [ThrowsNothing]
        internal static IPkiCertificate SafeCreateCertificate([NotNull] byte[] certificateByteArray)
        {
            // Only CryptographicException is turned into null, so bytes that do not decode as a
            // certificate make the ServerCertificate getter return null instead of throwing. Any
            // other exception still propagates.
            X509Certificate2 certificate;
            try
            {
                certificate = new X509Certificate2(certificateByteArray);
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                return null;
            }
            return new PkiCertificate(certificate);
        }
        #endregion

        #region Private and protected properties
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static UserIdentityInfo DefaultUserIdentityInfo
        {
            [ThrowsNothing]
            get { return UserIdentityInfo.Default; }
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets or sets the network authority of this endpoint descriptor.
        /// </summary>
        [Category("[Derived]")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("An authority part of the resource URI.")]
        [DefaultValue(DefaultAuthority)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Authority")]
        [IgnoreDataMember]
        [PropertyBehavior(false)]
        [ValidValue(null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public new string Authority
        {
            [PureAttribute, ThrowsNothing]
            get { return base.Authority; }
            [ThrowsNothing]
            set { base.Authority = value; }
        }

        /// <summary>
        /// Gets or sets the certificate acceptance policy.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(null)]
        [Description("Determines which server certificates are accepted.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DisplayName("Certificate Acceptance Policy")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [IgnoreDataMember]
        [NullableData]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        [ValidValue(null)]
        [ValidValues(typeof(UACertificateAcceptancePolicy))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.UACertificateAcceptancePolicyInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public UACertificateAcceptancePolicy CertificateAcceptancePolicy { get; set; }

        /// <summary>
        /// Gets or sets the certificate sub-id.
        /// </summary>
        [DefaultValue("")]
        [Description("The sub-id of the certificate. Normally an empty string.")]
        [DisplayName("Certificate Sub-id")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public string CertificateSubId
        {
            [ThrowsNothing]
            get { return this._certificateSubId; }
            [ThrowsAttribute(typeof(ArgumentNullException))]
            set { this._certificateSubId = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Gets or sets the descriptor string of this endpoint descriptor.
        /// </summary>
        [DefaultValue(DefaultDescriptorString)]
        [ValueDomain(typeof(UAEndpointDescriptorStringValueDomain))]
        public override string DescriptorString
        {
            // The getter rebuilds the string from UrlString and EndpointSelectionPolicy on every
            // read, without unescaping. The value read therefore follows later changes to either
            // property, not just the last value set here.
            [ThrowsNothing]
            get { return MakeDescriptorString(UrlString, EndpointSelectionPolicy, unescape: false); }
            [ThrowsAttribute(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                base.DescriptorString = value;
            }
        }

        /// <summary>
        /// Gets or sets the differentiator.
        /// </summary>
        [DataMember]
        [DefaultValue("")]
        [DisplayName("Differentiator")]
        [Description("An arbitrary string that differentiates the selected object from others with the same parameters.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public string Differentiator
        {
            get { return this._differentiator; }
            set
            {
                // Null is rejected, so Equals can call Differentiator.Equals without a null check.
                Always.RequiresNotNull(value, nameof(value));
                this._differentiator = value;
            }
        }

        /// <summary>
        /// Gets or sets the endpoint selection policy.
        /// </summary>
        [DefaultValue(null)]
        [Description("Determines how the UA client chooses the endpoint from the endpoints provided by the UA server.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DisplayName("Endpoint Selection Policy")]
        [NullableData]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        [ValidValue(null)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAEndpointSelectionPolicyInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UAEndpointSelectionPolicy))]
        public UAEndpointSelectionPolicy EndpointSelectionPolicy { get; set; }

        /// <summary>
        /// Gets or sets the URI fragment "#".
        /// </summary>
        [Category("URI Builder")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(DefaultFragment)]
        [Description("The fragment portion of the URI.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Fragment")]
        [IgnoreDataMember]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        [ValidValue(null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [XmlIgnore]
        public new string Fragment
        {
            [PureAttribute]
            get { return base.Fragment; }
            set { base.Fragment = value; }
        }

        /// <summary>
        /// Determines whether the UA server instance certificate or an empty array to be expected with this endpoint.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(false)]
        [Description("Determines whether the server's instance certificate is included with the endpoint descriptor.")]
        [DisplayName("Has Server Certificate")]
        [ThrowsNothing]
        public bool HasServerCertificate
        {
            get { return this._serverCertificateByteArray != null; }
        }

        /// <summary>
        /// Gets or sets the host part of this endpoint descriptor.
        /// </summary>
        [Category("URI Builder")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(DefaultHost)]
        [Description("The Domain Name System (DNS) host name or IP address of a server.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Host")]
        [Editor("BriviNex.BaseLib.Forms.Design.ComputerNameEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [IgnoreDataMember]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [ThrowsNothing]
        [ValidValue(null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValueDomain(typeof(DnsComputerNameValueDomain))]
        [XmlIgnore]
        public new string Host
        {
            [PureAttribute]
            get { return base.Host; }
            set { base.Host = value; }
        }

        /// <summary>
        /// Determines whether this instance is a null object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(true)]
        [Description("Determines whether the OPC UA endpoint descriptor is null.")]
        [DisplayName("Is Null")]
        [IsValueEvident(true)]
        public bool IsNull
        {
            [PureAttribute, ThrowsNothing]
            get
            {
                // The null state requires every UA-specific setting at its default, and the URL
                // must be exactly the bare scheme. InitialScheme is "opc.tcp", so UrlString must
                // equal "opc.tcp:", the same string as DefaultUrlString. A descriptor built from
                // null or an empty string through FromString or the implicit operator does not
                // pass this check.
                return
                    this.CertificateAcceptancePolicy == null &&
                        string.IsNullOrEmpty(this.CertificateSubId) &&
                        this.EndpointSelectionPolicy == null &&
                        this.ServerCertificateByteArray == null &&
                        this.UrlString == (InitialScheme + ":") &&
                        this.UserIdentityInfo == UserIdentityInfo.Default &&
                        string.IsNullOrEmpty(this.UserTokenPolicyId);
            }
        }

        /// <summary>
        /// Description of the security configuration of the network.
        /// </summary>
        [Browsable(false)]
        [CLSCompliant(false)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("Security settings used when connecting to the endpoint. Ignored with OPC-UA.")]
        [DisplayName("Network Security")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.BaseLibFactory.Security.NetworkSecurityInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(BriviNex.BaseLib.Security.NetworkSecurity))]
        public new BriviNex.BaseLib.Security.NetworkSecurity NetworkSecurity
        {
            [PureAttribute, ThrowsNothing]
            get { return base.NetworkSecurity; }
            [ThrowsAttribute(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                base.NetworkSecurity = value;
            }
        }

        /// <summary>
        /// Gets or sets the password part of this endpoint descriptor.
        /// </summary>
        [Category("URI Builder")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(DefaultPassword)]
        [Description("The password associated with the user that accesses the URI. Not normally used with OPC UA - see the documentation!")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Password")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [IgnoreDataMember]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [ThrowsNothing]
        [ValidValue(null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [XmlIgnore]
        public new string Password
        {
            [PureAttribute]
            get { return base.Password; }
            set { base.Password = value; }
        }

        /// <summary>
        /// Gets or sets the URI path part of this endpoint descriptor.
        /// </summary>
        [Category("URI Builder")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(DefaultPath)]
        [Description("The path to the resource referenced by the URI.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Path")]
        [IgnoreDataMember]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [ThrowsNothing]
        [ValidValue(null)]
        [ValidValues(typeof(string))]
        [XmlIgnore]
        public new string Path
        {
            [PureAttribute]
            get { return base.Path; }
            set { base.Path = value; }
        }

        /// <summary>
        /// Gets or sets the URI path part of this endpoint descriptor.
        /// </summary>
        [Category("[Derived]")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(DefaultPathAndQuery)]
        [Description("Gets the concatenated Path and Query properties.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Path And Query")]
        [IgnoreDataMember]
        [PropertyBehavior(false)]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [ThrowsNothing]
        [ValidValue(null)]
        [ValidValues(typeof(string))]
        public new string PathAndQuery
        {
            [PureAttribute]
            get { return base.PathAndQuery; }
            set { base.PathAndQuery = value; }
        }

        /// <summary>
        /// Gets or sets the port part of this endpoint descriptor.
        /// </summary>
        [Category("URI Builder")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(-1)]
        [Description("The port number of the URI.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Port")]
        [IgnoreDataMember]
        [InvalidValue(-2, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(65536, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(-1)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(65535)]
        [ValueLimits(-1, 65535)]
        [XmlIgnore]
        public new int Port
        {
            [PureAttribute, ThrowsNothing]
            get { return base.Port; }
            [ThrowsAttribute(typeof(ArgumentOutOfRangeException))]
            set
            {
                // -1 is the default port value. Anything below -1 or above 65535 is rejected, for
                // example -2 or 65536.
                Always.Requires<ArgumentOutOfRangeException>((value >= -1) && (value <= 65535), "value");

                base.Port = value;
            }
        }

        /// <summary>
        /// Gets or sets the prefix (scheme name followed by a colon) of this endpoint descriptor.
        /// </summary>
        [Category("[Derived]")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(DefaultPrefix)]
        [Description("A scheme name followed by a colon. An empty string if there is no scheme.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Prefix")]
        [IgnoreDataMember]
        [NotNull]
        [InvalidValue(" :", typeof(ArgumentException))]
        [InvalidValue(" http:", typeof(ArgumentException))]
        [InvalidValue("!http:", typeof(ArgumentException))]
        [InvalidValue("+http:", typeof(ArgumentException))]
        [InvalidValue("-http:", typeof(ArgumentException))]
        [InvalidValue(".http:", typeof(ArgumentException))]
        [InvalidValue("/http:", typeof(ArgumentException))]
        [InvalidValue("1http:", typeof(ArgumentException))]
        [InvalidValue(";http:", typeof(ArgumentException))]
        [InvalidValue("@http:", typeof(ArgumentException))]
        [InvalidValue("FTP", typeof(ArgumentException))]
        [InvalidValue("http", typeof(ArgumentException))]
        [InvalidValue("http!ftp:", typeof(ArgumentException))]
        [InvalidValue("http&ftp:", typeof(ArgumentException))]
        [InvalidValue("http/ftp:", typeof(ArgumentException))]
        [InvalidValue("http;ftp:", typeof(ArgumentException))]
        [InvalidValue("http@ftp:", typeof(ArgumentException))]
        [InvalidValue("unknown", typeof(ArgumentException))]
        [InvalidValue("void", typeof(ArgumentException))]
        [InvalidValue("xx11++..--", typeof(ArgumentException))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(false)]
        [ValidValue("")]
        [ValidValue(":")]
        [ValidValue("FTP:")]
        [ValidValue("http:")]
        [ValidValue("unknown:")]
        [ValidValue("void:")]
        [ValidValue("xx11++..--:")]
        public new string Prefix
        {
            [PureAttribute, ThrowsNothing]
            get { return base.Prefix; }
            [ThrowsAttribute(typeof(ArgumentException))]
            [ThrowsAttribute(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // A prefix must be empty or end in a colon. For example, "http:" passes this
                // check, while "http" throws ArgumentException.
                Always.Requires((value == "") || (value[value.Length - 1] == ':'), "value");

                base.Prefix = value;
            }
        }

        /// <summary>
        /// Gets or sets the URI query part of this endpoint descriptor.
        /// </summary>
        [Category("URI Builder")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(DefaultQuery)]
        [Description("The query information included in the URI.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Query")]
        [IgnoreDataMember]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [ThrowsNothing]
        [ValidValue(null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [XmlIgnore]
        public new string Query
        {
            [PureAttribute]
            get { return base.Query; }
            set { base.Query = value; }
        }

        /// <summary>
        /// Gets or sets the scheme name of this endpoint descriptor.
        /// </summary>
        [Category("URI Builder")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("The scheme name of the URI.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Scheme")]
        [IgnoreDataMember]
        [InvalidValue(" ", typeof(ArgumentException))]
        [InvalidValue(" http", typeof(ArgumentException))]
        [InvalidValue("!http", typeof(ArgumentException))]
        [InvalidValue("+http", typeof(ArgumentException))]
        [InvalidValue("-http", typeof(ArgumentException))]
        [InvalidValue(".http", typeof(ArgumentException))]
        [InvalidValue("/http", typeof(ArgumentException))]
        [InvalidValue("1http", typeof(ArgumentException))]
        [InvalidValue(";http", typeof(ArgumentException))]
        [InvalidValue("@http", typeof(ArgumentException))]
        [InvalidValue("http!ftp", typeof(ArgumentException))]
        [InvalidValue("http&ftp", typeof(ArgumentException))]
        [InvalidValue("http/ftp", typeof(ArgumentException))]
        [InvalidValue("http;ftp", typeof(ArgumentException))]
        [InvalidValue("http@ftp", typeof(ArgumentException))]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(null)]
        [ValidValue("")]
        [ValidValue("FTP")]
        [ValidValue("http")]
        [ValidValue("unknown")]
        [ValidValue("void")]
        [ValidValue("xx11++..--")]
        [ValueDomain(typeof(UAEndpointSchemeValueDomain))]
        [XmlIgnore]
        public new string Scheme
        {
            [PureAttribute, ThrowsNothing]
            get { return base.Scheme; }
            [ThrowsAttribute(typeof(ArgumentException))]
            set { base.Scheme = value; }
        }

        /// <summary>
        /// Gets or sets the server's certificate.
        /// </summary>
        [DefaultValue(null)]
        [Description("The application instance certificate issued to the server.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DisplayName("Server Certificate")]
        [IgnoreDataMember]
        [CanBeNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        public IPkiCertificate ServerCertificate
        {
            get
            {
                // The stored state is the byte array alone. A new certificate object is decoded on
                // each read, so changes made to a returned object are not kept.
                if (this.ServerCertificateByteArray != null)
                    return SafeCreateCertificate(this.ServerCertificateByteArray);

                return null;
            }
            set
            {
                // Assigning null clears the stored bytes, and HasServerCertificate becomes false.
                this.ServerCertificateByteArray = value != null ? value.SafeGetRawData() : null;
            }
        }

        /// <summary>
        /// Gets or sets the server's certificate byte array.
        /// </summary>
        /// <remarks>
        /// This is primarily intended to allow to transfer the certificate between containers, not to be set by user.
        /// </remarks>
        [CanBeNull]
        [DefaultValue(null)]
        [Description("The encoded application instance certificate issued to the server.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DisplayName("Server Certificate Byte Array")]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        public byte[] ServerCertificateByteArray
        {
            get { return this._serverCertificateByteArray; }
            set
            {
                // An empty array is stored as null. HasServerCertificate, IsNull, equality and
                // serialization then treat "no bytes" and "no certificate" the same way. For
                // example, setting new byte[0] leaves HasServerCertificate false.
                if ((value != null) && (value.Length == 0))
                    value = null;

                this._serverCertificateByteArray = value;
            }
        }

        /// <summary>
        /// Gets or sets the URI string of this endpoint descriptor.
        /// </summary>
        [DataMember]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(DefaultUrlString)]
        [Description("A URL string of the resource.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("URL String")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public new string UrlString
        {
            [PureAttribute, ThrowsNothing]
            get { return base.UrlString; }
            [ThrowsAttribute(typeof(ArgumentNullException))]
            set
            {
                // Null is rejected. An empty string is still accepted here.
                Always.RequiresNotNull(value, nameof(value));

                base.UrlString = value;
            }
        }

        /// <summary>
        /// Gets or sets the identity of the user the UA client should impersonate when accessing the endpoint.
        /// </summary>
        [Description("Specifies user's identity info, using one or more user token infos.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("User Identity Info")]
        [IgnoreDataMember]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.IdentityModel.User.UserIdentityInfoInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UserIdentityInfo))]
        public UserIdentityInfo UserIdentityInfo
        {
            [PureAttribute, ThrowsNothing]
            get { return this._userIdentityInfo; }
            [ThrowsAttribute(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // The identity must never be null. Reset and the default-serialization test rely
                // on comparing it to UserIdentityInfo.Default.
                this._userIdentityInfo = value;
            }
        }

        /// <summary>
        /// User info, consisting of username and password separated by a colon.
        /// </summary>
        [Category("[Derived]")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(DefaultUserInfo)]
        [Description("Gets the UserName and Password properties separated by a colon (:). Not normally used with OPC UA - see the documentation!")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("User Info")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [IgnoreDataMember]
        [PropertyBehavior(false)]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [ThrowsNothing]
        [ValidValue(null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public new string UserInfo
        {
            [PureAttribute]
            get { return base.UserInfo; }
            set { base.UserInfo = value; }
        }

        /// <summary>
        /// Gets or sets the user name part of this endpoint descriptor.
        /// </summary>
        [Category("URI Builder")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(DefaultUserName)]
        [Description("The user name associated with the user that accesses the URI. Not normally used with OPC UA - see the documentation!")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("User Name")]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [IgnoreDataMember]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [ThrowsNothing]
        [ValidValue(null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [XmlIgnore]
        public new string UserName
        {
            [PureAttribute]
            get { return base.UserName; }
            set { base.UserName = value; }
        }

        [DefaultValue("")]
        [Description("The server-specific policy Id to which the user identity token conforms to. Only used with synthesized endpoints.")]
        [DisplayName("User Token Policy Id")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public string UserTokenPolicyId
        {
            [ThrowsNothing]
            get { return this._userTokenPolicyId; }
            [ThrowsAttribute(typeof(ArgumentNullException))]
            set { this._userTokenPolicyId = Always.PassThroughNonNull(value, nameof(value)); }
        }
        #endregion

        #region Public methods
        [ThrowsNothing]
        public bool DemandsPreselection(
            [NotNull] UAEndpointSelectionPolicy effectiveEndpointSelectionPolicy,
            [NotNull] UserIdentityInfo effectiveUserIdentityInfo
            )
        {
            // Both arguments are the effective values after defaults have been merged, not this
            // instance's own EndpointSelectionPolicy and UserIdentityInfo. This method reads only
            // ServerCertificateByteArray from the instance.
            Always.RequiresNotNull(effectiveEndpointSelectionPolicy, nameof(effectiveEndpointSelectionPolicy));
            Always.RequiresNotNull(effectiveUserIdentityInfo, nameof(effectiveUserIdentityInfo));

            var communicationProfile = effectiveEndpointSelectionPolicy.CommunicationProfile;

            // Preselection is demanded whenever the effective profile does not pin a single
            // message security mode and a single security policy URI, since the client then has
            // more than one candidate endpoint and must pick one before it can connect.
            if ((communicationProfile.MessageSecurityModes.ArePrecise() == false) ||
                (UAEndpointSelectionPolicy.IsPreciseSecurityPolicyUriString(communicationProfile.SecurityPolicyUriString) == false))
            {
                return true;
            }

            // More than one configured user token means the token to present is not settled yet,
            // so preselection is demanded even when the profile is precise.
            if (effectiveUserIdentityInfo.ConfiguredTokenInfoCount > 1)
            {
                return true;
            }

            // Determine whether any user credentials are present
            var hasUserCredentials = effectiveUserIdentityInfo.TokenInfos.Count(info => info.IsConfigured && info.IsAnonymous == false) > 0;

            // With user credentials, we need a certificate
            if ((hasUserCredentials) && (this.ServerCertificateByteArray == null))
            {
                // A configured non-anonymous token (for example a user name with a password) is
                // encrypted with the server certificate. Without a stored certificate the endpoint
                // has to be preselected to obtain one.
                return true;
            }

            if (this.ServerCertificateByteArray != null) // There is server cert defined
            {
                // Once a certificate is stored and the profile is precise, everything needed to
                // connect without preselection is present.
                return false; // No need to preselect
            }
            else
            {
                // With no stored certificate, only the fully unsecured profile (mode SecurityNone
                // and the "#None" policy URI) can go ahead without preselection. If either part
                // asks for security, the certificate must come from preselection first. For
                // example, SecurityNone paired with any other policy URI still returns true.
                return ((communicationProfile.MessageSecurityModes != UAMessageSecurityModes.SecurityNone) ||
                    (communicationProfile.SecurityPolicyUriString != "http://opcfoundation.org/UA/SecurityPolicy#None"));
            }
        }

        /// <summary>
        /// Determines whether the specified System.Object is equal to the current System.Object.
        /// </summary>
        /// <param name="obj">
        /// The System.Object to compare with the current System.Object.
        /// </param>
        /// <returns>
        /// true if the specified System.Object is equal to the current System.Object; otherwise, false.
        /// </returns>
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            UAEndpointDescriptor endpointDescriptor = obj as UAEndpointDescriptor;
            if (endpointDescriptor == null)
                return false;
            // Only another UAEndpointDescriptor can compare equal. Any other type, including a
            // different EndpointDescriptor subclass, yields false.
            return Equals(endpointDescriptor);
        }

        /// <summary>
        /// Determines whether this instance and another specified <see cref="UAEndpointDescriptor" /> object have the same value.
        /// </summary>
        /// <param name="other">
        /// The <see cref="UAEndpointDescriptor"/> object to compare to this instance.
        /// </param>
        /// <returns>
        /// True if the value of the <paramref name="other" /> parameter is the same as the value of this instance;
        /// otherwise false.
        /// </returns>
        [ThrowsNothing]
        public bool Equals([CanBeNull] UAEndpointDescriptor other)
        {
            if (other is null)
                return false;

            // Every field that the copy constructor and GetObjectData carry takes part in
            // equality, including Differentiator. Two descriptors with the same URL but different
            // differentiators are therefore distinct.
            return
            // ReSharper disable once BaseObjectEqualsIsObjectEquals
                base.Equals(other) &&
                this.CertificateAcceptancePolicy == other.CertificateAcceptancePolicy &&
                this.CertificateSubId == other.CertificateSubId &&
                this.Differentiator.Equals(other.Differentiator) &&
                this.EndpointSelectionPolicy == other.EndpointSelectionPolicy &&
                EnumerableUtilities.SequenceEqual(this.ServerCertificateByteArray, other.ServerCertificateByteArray) &&
                this.UserIdentityInfo.Equals(other.UserIdentityInfo) &&
                this.UserTokenPolicyId == other.UserTokenPolicyId;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="UAEndpointDescriptor" />.
        /// </returns>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            int hashCode1 = base.GetHashCode();
            int hashCode2 = this.UserIdentityInfo.GetHashCode();

            // Only the base part and UserIdentityInfo feed the hash. Both are also compared in
            // Equals, so equal instances always hash alike. Instances that differ only in the
            // other compared fields still collide.
            return
                hashCode1 ^ hashCode2;
        }

        // This entry point for COM callers routes through the explicit interface property, so the
        // same element conversion and the empty-to-null rule apply.
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [ThrowsNothing]
        public void SetServerCertificateByteArray(object value)
        {
            ((_UAEndpointDescriptor)this).ServerCertificateByteArray = (object[])value;
        }

        /// <summary>
        /// Returns the endpoint descriptor as a string.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        [NotNull]
        [ThrowsNothing]
        public override string ToString()
        {
            // Null and aliased descriptors use the base form. All others are shown unescaped, for
            // display. For example, "%20" in the URL appears as a space, which DescriptorString
            // does not do.
            if (this.IsNull || this.IsAliased)
            {
                return base.ToString();
            }
            else
            {
                return MakeDescriptorString(UrlString, EndpointSelectionPolicy, unescape: true);
            }
        }
        #endregion

        #region Virtual method implementations
        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new endpoint descriptor that is a copy of this instance.
        /// </returns>
        [ThrowsNothing]
        public override object Clone()
        {
            // Clone returns a copy made by the copy constructor, so the policies and certificate
            // bytes are not shared with this instance.
            return DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo" /> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo" /> to populate with data. </param>
        /// <param name="context">The destination (see <see cref="StreamingContext" />) for this serialization.</param>
        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);

            // Every key written here is read back by the serialization constructor. Renaming one
            // breaks data already serialized with the old name.
            info.AddValue("CertificateAcceptancePolicy", this.CertificateAcceptancePolicy);
            info.AddValue("CertificateSubId", this.CertificateSubId);
            info.AddValue("Differentiator", this.Differentiator);
            info.AddValue("EndpointSelectionPolicy", this.EndpointSelectionPolicy);
            info.AddValue("ServerCertificateByteArray", this.ServerCertificateByteArray);
            info.AddValue("UserIdentityInfo", this.UserIdentityInfo);
            info.AddValue("UserTokenPolicyId", this.UserTokenPolicyId);
        }

        [ThrowsAttribute(typeof(ArgumentException))]
        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(FormatException))]
        [ThrowsAttribute(typeof(OverflowException))]
        [ThrowsAttribute(typeof(SerializationException))]
        public override void WriteStringList([NotNull] IList<string> stringList, bool isLast)
        {
            // The string-list form holds only the URI-like parts written by the base class. Each
            // check below throws on a UA-specific setting that differs from its default, so the
            // setting is never silently lost. All checks run before the base call, so a failing
            // call adds nothing to the list.
            Always.RequiresAllNotNull(stringList, nameof(stringList));

            if (this.CertificateAcceptancePolicy != null)
            {
                throw new NotSupportedSerializationException().SetErrorId("BriviNex.{919577C9}");
            }
            if (!string.IsNullOrEmpty(CertificateSubId))
            {
                throw new NotSupportedSerializationException().SetErrorId("BriviNex.{B44AA172}");
            }
            if (!string.IsNullOrEmpty(Differentiator))
            {
                throw new NotSupportedSerializationException().SetErrorId("BriviNex.{5705941F}");
            }
            if (this.EndpointSelectionPolicy != null)
            {
                throw new NotSupportedSerializationException().SetErrorId("BriviNex.{A1F53878}");
            }
            if (this._serverCertificateByteArray != null)
            {
                throw new NotSupportedSerializationException().SetErrorId("BriviNex.{DCCC283D}");
            }
            // This uses the same default test as the designer serialization, so a UserIdentityInfo
            // equal to the default is accepted here.
            if (ShouldSerializeUserIdentityInfo())
            {
                throw new NotSupportedSerializationException().SetErrorId("BriviNex.{4CA6BB37}");
            }
            if (!string.IsNullOrEmpty(this._userTokenPolicyId))
            {
                throw new NotSupportedSerializationException().SetErrorId("BriviNex.{0C20B391}");
            }

            base.WriteStringList(stringList, isLast);
        }
        #endregion

        #region _UAEndpointDescriptor Members
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _UAEndpointDescriptor.DisplayString
        {
            get { return ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        [ValueDomain(typeof(UAEndpointDescriptorStringValueDomain))]
        string _UAEndpointDescriptor.DescriptorString
        {
            get { return DescriptorString; }
            // The typed setters reject null, so COM callers passing null get an empty string
            // instead of an ArgumentNullException.
            set { DescriptorString = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UAEndpointDescriptor.AliasName
        {
            get { return base.AliasName; }
            // Null from COM becomes an empty string before it reaches the base AliasName.
            set { base.AliasName = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _UAEndpointDescriptor.Prefix
        {
            get { return Prefix; }
            set { Prefix = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _UAEndpointDescriptor.UrlString
        {
            get { return UrlString; }
            set { UrlString = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _UAEndpointDescriptor.CertificateSubId
        {
            get { return CertificateSubId; }
            set { CertificateSubId = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _UAEndpointDescriptor.Differentiator
        {
            get { return Differentiator; }
            set { Differentiator = value ?? ""; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        _PkiCertificate _UAEndpointDescriptor.ServerCertificate
        {
            // The certificate is cast to the COM interface type. This assumes the IPkiCertificate
            // in use also implements _PkiCertificate.
            get { return (_PkiCertificate)ServerCertificate; }
            set { ServerCertificate = (IPkiCertificate)value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        object _UAEndpointDescriptor.ServerCertificateByteArray
        {
            get
            {
                var result = this.ServerCertificateByteArray;
                if (result == null)
                    return null;
                // Each byte is boxed into an object array so that COM clients receive a variant
                // array, not a byte array.
                return
                    (
                        from object value in result
                        select value
                    ).ToArray();
            }
            [ThrowsAttribute(typeof(InvalidCastException))]
            set
            {
                object[] objectArray = (object[])value;
                // COM clients pass the bytes as an object array. Each element goes through
                // Convert.ToByte, which throws OverflowException for values outside 0 to 255. A
                // value that is not an object array throws InvalidCastException. An empty array
                // ends up as null through the property setter.
                this.ServerCertificateByteArray = objectArray?.Select(Convert.ToByte).ToArray();
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _UAEndpointDescriptor.UserTokenPolicyId
        {
            get { return UserTokenPolicyId; }
            set { UserTokenPolicyId = value ?? ""; }
        }

        bool _UAEndpointDescriptor.DemandsPreselection(
            object effectiveEndpointSelectionPolicy,
            object effectiveUserIdentityInfo
            )
        {
            // Null is checked before the casts, so COM callers get ArgumentNullException rather
            // than a null reaching the typed overload. A wrong type throws InvalidCastException at
            // the cast.
            Always.RequiresNotNull(effectiveEndpointSelectionPolicy, nameof(effectiveEndpointSelectionPolicy));
            Always.RequiresNotNull(effectiveUserIdentityInfo, nameof(effectiveUserIdentityInfo));

            return
                DemandsPreselection(
                    (UAEndpointSelectionPolicy)effectiveEndpointSelectionPolicy,
                    (UserIdentityInfo)effectiveUserIdentityInfo
                    );
        }

        Type _UAEndpointDescriptor.GetType()
        {
            // This is exposed explicitly so that COM clients can obtain the runtime type through
            // the interface.
            return base.GetType();
        }
        #endregion

        #region XML serialization
        /// <summary>
        /// Gets the initial scheme name used by this endpoint descriptor when it is constructed, or <see langword="null"/>
        /// if any scheme name is allowed to be specified.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        protected override string InitialScheme
        {
            // IsNull and the Scheme reset and serialize-check methods compare against this value.
            // "opc.tcp" plus ":" gives the default URL string.
            get { return DefaultScheme; }
        }

        [NotNull]
        [ThrowsNothing]
        private UAEndpointDescriptor DeepClone()
        {
            return new UAEndpointDescriptor(this);
        }


        [ThrowsAttribute(typeof(ArgumentException))]
        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(InvalidOperationException))]
        [ThrowsAttribute(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Elements are read in sequence, so this order must stay in step with WriteXmlElement.
            // Each read falls back to the default when its element is absent, because the writer
            // leaves out default values.
            base.ReadXmlElement(reader);

            this.CertificateAcceptancePolicy =
                reader.DeserializeIfPresent<UACertificateAcceptancePolicy>("CertificateAcceptancePolicy", XmlNs);
            this.CertificateSubId =
                reader.ReadElementContentAsStringWithDefault("CertificateSubId", XmlNs, "");
            this.Differentiator =
                reader.ReadElementContentAsStringWithDefault("Differentiator", XmlNs, "");
            this.EndpointSelectionPolicy =
                reader.DeserializeIfPresent<UAEndpointSelectionPolicy>("EndpointSelectionPolicy", XmlNs);
            // The certificate element is optional. When it is absent, the property keeps whatever
            // value it already has rather than being reset.
            if (reader.IsStartElement("ServerCertificateByteArray", XmlNs))
            {
                this.ServerCertificateByteArray = reader.ReadElementContentAsArrayOfByte("ServerCertificateByteArray", XmlNs);
            }
            this.UserIdentityInfo =
                reader.DeserializeWithDefault<UserIdentityInfo>("UserIdentityInfo", XmlNs, DefaultUserIdentityInfo);
            this.UserTokenPolicyId =
                reader.ReadElementContentAsStringWithDefault("UserTokenPolicyId", XmlNs, "");
        }

        [ThrowsAttribute(typeof(ArgumentNullException))]
        protected override void OnAlias(string aliasName)
        {
            base.OnAlias(aliasName);

            // An alias stands for a whole configuration, so the per-endpoint settings are reset to
            // their defaults after the base class records the alias.
            this.CertificateSubId = "";
            this.Differentiator = "";
            this.EndpointSelectionPolicy = null;
            ResetUserIdentityInfo();
            this.ServerCertificateByteArray = null;
            this.UserTokenPolicyId = "";
        }

        [ThrowsAttribute(typeof(ArgumentNullException))]
        [ThrowsAttribute(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            // Only values that differ from their defaults are written, which keeps the XML of a
            // default descriptor small. The reader supplies the defaults for the missing elements.
            writer.SerializeIfNotNull("CertificateAcceptancePolicy", XmlNs, this.CertificateAcceptancePolicy);
            writer.WriteElementStringWithDefault("CertificateSubId", XmlNs, this.CertificateSubId, "");
            writer.WriteElementStringWithDefault("Differentiator", XmlNs, this.Differentiator, "");
            writer.SerializeIfNotNull("EndpointSelectionPolicy", XmlNs, this.EndpointSelectionPolicy);
            if (this.ServerCertificateByteArray != null)
            {
                writer.WriteElementStringAsArrayOfByte("ServerCertificateByteArray", XmlNs, this.ServerCertificateByteArray);
            }
            writer.SerializeWithDefault("UserIdentityInfo", XmlNs, UserIdentityInfo, DefaultUserIdentityInfo);
            writer.WriteElementStringWithDefault("UserTokenPolicyId", XmlNs, this.UserTokenPolicyId, "");
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // The element namespace comes from the data contract, so reading and writing use the
            // same namespace as the data contract form.
            [ThrowsNothing]
            get { return ObjectUtilities.DataContractStaticNamespace<UAEndpointDescriptor>(this); }
        }
        #endregion

        #region Private methods - Object invariant support
        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion

        #region Reset and ShouldSerialize methods
        // The designer and property grid find the Reset and ShouldSerialize methods by name, so a
        // renamed property needs matching renames here.
        [ThrowsNothing]
        private void ResetNetworkSecurity()
        {
            NetworkSecurity = DefaultNetworkSecurity;
        }

        [ThrowsNothing]
        private bool ShouldSerializeNetworkSecurity()
        {
            return NetworkSecurity != DefaultNetworkSecurity;
        }

        [ThrowsNothing]
        private void ResetScheme()
        {
            Scheme = InitialScheme;
        }

        [ThrowsNothing]
        private bool ShouldSerializeScheme()
        {
            return Scheme != InitialScheme;
        }

        /// <summary>
        /// Determines whether to show HasServerCertificate property pages and other UI items in a VisualStudio property grid.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        private bool ShouldShowHasServerCertificate()
        {
            // The grid shows either this flag (when there is no certificate) or the certificate
            // properties (when there is one), never both.
            return !HasServerCertificate;
        }

        /// <summary>
        /// Determines whether to show ServerCertificate property pages and other UI items in a VisualStudio property grid.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        private bool ShouldShowServerCertificate()
        {
            return HasServerCertificate;
        }

        /// <summary>
        /// Determines whether to show ServerCertificateByteArray property pages and other UI items in a VisualStudio property grid.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        private bool ShouldShowServerCertificateByteArray()
        {
            return HasServerCertificate;
        }

        [ThrowsNothing]
        private void ResetUserIdentityInfo()
        {
            UserIdentityInfo = DefaultUserIdentityInfo;
        }

        [ThrowsNothing]
        private bool ShouldSerializeUserIdentityInfo()
        {
            // This test decides both designer serialization and whether WriteStringList refuses
            // the descriptor.
            return UserIdentityInfo != DefaultUserIdentityInfo;
        }
        #endregion
    }
}
