/*
 * Holds the session-level settings of an OPC UA client as one mutable settings object, where each
 * property reads or writes a private field and only LocaleId runs a not-null check. Instances come
 * from the default constructor, from the copy constructor or DeepClone, or are restored from a
 * binary SerializationInfo or an XML element stream. Both persistence paths use the property names
 * as literal keys, and the XML path reads elements in exactly the order WriteXmlElement writes
 * them. Equality first demands the same runtime type, then compares every setting and finally the
 * base state. The COM interface members forward to the managed properties, and the COM LocaleId
 * setter turns null into an empty string.
 */
namespace BriviNex.EasyOpc.UA.Engine
{
#region Using Directives

using System;
using System.Globalization;
using System.Xml;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.IdentityModel.User;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

using PureAttribute = System.Diagnostics.Contracts.PureAttribute;
using Tests = BriviNex.BaseLib.Testing;

#endregion

    /// <summary>
    /// Contains parameters that influence the behavior of the component on the session level.
    /// </summary>
    [ComVisible(true), Guid("088E204B-29F9-4336-BB86-3270673DC5CD")]
    [ComDefaultInterface(typeof(ComTypes._UAClientSessionParameters))]
    [ClassInterface(ClassInterfaceType.None)]
    [Instances(typeof(UAClientSessionParameters))]
    [Instances("BriviNex.EasyOpcFactory.UA.Engine.UAClientSessionParametersInstances, BriviNex.EasyOpcFactory, Version=" +
        BriviNex.BaseLib.AssemblyVersionInformation.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" +
        BriviNex.BaseLib.AssemblyVersionInformation.AssemblyPublicKeyToken)]
    [Description("Contains parameters that influence the behavior of the component on the session level.")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=" + AssemblyVersionInformation.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" +
        BriviNex.BaseLib.AssemblyVersionInformation.AssemblyPublicKeyToken)]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=" + AssemblyVersionInformation.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" +
        BriviNex.BaseLib.AssemblyVersionInformation.AssemblyPublicKeyToken)]
    [Serializable]
    [BaseLib.Annotations.Designable]
    public class UAClientSessionParameters : Parameters, ComTypes._UAClientSessionParameters
    {
/// <summary>Default value for the <see cref="AcknowledgedMessagesLimit"/> property.</summary>
public const int DefaultAcknowledgedMessagesLimit = 100;

/// <summary>Default value for the <see cref="AllowEndpointDomainPrompt"/> property.</summary>
public const bool DefaultAllowEndpointDomainPrompt = true;

/// <summary>Default value for the <see cref="CloseTimeout"/> property.</summary>
public const int DefaultCloseTimeout = 10000;

/// <summary>Default value for the <see cref="CheckAvailableSequenceNumbers"/> property.</summary>
public const bool DefaultCheckAvailableSequenceNumbers = false;

/// <summary>Default value for the <see cref="CheckBrowseResults"/> property.</summary>
public const bool DefaultCheckBrowseResults = false;

/// <summary>Default value for the <see cref="CheckEndpointDomain"/> property.</summary>
public const bool DefaultCheckEndpointDomain = false;

/// <summary>Default value for the <see cref="CheckNotificationMessage"/> property.</summary>
public const bool DefaultCheckNotificationMessage = false;

/// <summary>Default value for the <see cref="CheckSessionId"/> property.</summary>
public const bool DefaultCheckSessionId = false;

/// <summary>Default value for the <see cref="DiagnosticsMasks"/> property.</summary>
public const UADiagnosticsMasks DefaultDiagnosticsMasks = UADiagnosticsMasks.None;

/// <summary>Default value for the <see cref="EndpointSelectionTimeout"/> property.</summary>
public const int DefaultEndpointSelectionTimeout = 30000;

/// <summary>Default value for the <see cref="KeepAliveInterval"/> property.</summary>
public const int DefaultKeepAliveInterval = 5000;

/// <summary>Default value for the <see cref="KeepAliveIntervalDebug"/> property.</summary>
public const int DefaultKeepAliveIntervalDebug = 86400000;

/// <summary>Default value for the <see cref="LocaleId"/> property.</summary>
public const string DefaultLocaleId = "";

/// <summary>Default value for the <see cref="MaximumReferencesPerBrowseNode"/> property.</summary>
public const int DefaultMaximumReferencesPerBrowseNode = 0;

/// <summary>Default value for the <see cref="PendingMessagesLimit"/> property.</summary>
public const int DefaultPendingMessagesLimit = 100;

/// <summary>Default value for the <see cref="RequireMatchingServerSoftwareCertificates"/> property.</summary>
public const bool DefaultRequireMatchingServerSoftwareCertificates = false;

/// <summary>Default value for the <see cref="RequireNonEmptyServerSignature"/> property.</summary>
[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "NonEmpty")]
public const bool DefaultRequireNonEmptyServerSignature = false;

/// <summary>Default value for the <see cref="RequireServerEndpointsMatchDiscovery"/> property.</summary>
public const bool DefaultRequireServerEndpointsMatchDiscovery = false;

/// <summary>Default value for the <see cref="RequireTimestampsAsRequested"/> property.</summary>
public const bool DefaultRequireTimestampsAsRequested = false;

/// <summary>Default value for the <see cref="RequireUniqueAuthenticationToken"/> property.</summary>
public const bool DefaultRequireUniqueAuthenticationToken = false;

/// <summary>Default value for the <see cref="RequireUniqueServerNonce"/> property.</summary>
public const bool DefaultRequireUniqueServerNonce = false;

/// <summary>Default value for the <see cref="RequireValidAuthenticationToken"/> property.</summary>
public const bool DefaultRequireValidAuthenticationToken = false;

/// <summary>Default value for the <see cref="RequireValidServerNonce"/> property.</summary>
public const bool DefaultRequireValidServerNonce = false;

/// <summary>Default value for the <see cref="RetrialDelay"/> property.</summary>
public const int DefaultRetrialDelay = 10000;

/// <summary>Default value for the <see cref="SanitizeReferenceDescriptions"/> property.</summary>
public const bool DefaultSanitizeReferenceDescriptions = false;

/// <summary>Default value for the <see cref="SelectBestEndpoint"/> property.</summary>
public const bool DefaultSelectBestEndpoint = true;

/// <summary>Default value for the <see cref="SessionConnectTimeout"/> property.</summary>
public const int DefaultSessionConnectTimeout = 60000;

/// <summary>Default value for the <see cref="SessionTimeout"/> property.</summary>
public const int DefaultSessionTimeout = 60000;

/// <summary>Default value for the <see cref="ShortestAllowedRevisedSessionTimeout"/> property.</summary>
public const double DefaultShortestAllowedRevisedSessionTimeout = 0.0;

/// <summary>Default value for the <see cref="UpdateEndpointBeforeConnect"/> property.</summary>
public const bool DefaultUpdateEndpointBeforeConnect = false;

/// <summary>Default value for the <see cref="WriteNarrowestIntegerType"/> property.</summary>
public const bool DefaultWriteNarrowestIntegerType = false;

/// <summary>Default value for the <see cref="WriteNarrowestRealType"/> property.</summary>
public const bool DefaultWriteNarrowestRealType = false;

// Backs AcknowledgedMessagesLimit. Every two-letter field from here to ob backs exactly one
// property further down, and that property returns or stores the field as is, with no conversion
// or range check.
private int ms;
// Backs AllowEndpointDomainPrompt. Like every field here, it holds the CLR default (false) when
// the object is allocated, until something assigns it.
private bool mt;
// Backs CertificateAcceptancePolicy. The copy constructor requires the source's value to be
// non-null, and the typed Equals calls Equals on this value directly.
private UACertificateAcceptancePolicy mu;
// Backs CheckAvailableSequenceNumbers, which is stored under that same literal name in both the
// binary and the XML form.
private bool mv;
// Backs CheckBrowseResults; DefaultCheckBrowseResults is false, and ReadXmlElement and
// WriteXmlElement pass that constant as the default.
private bool mw;
// Backs CheckEndpointDomain; the related setting for user interaction during that check lives in
// mt.
private bool mx;
// Backs CheckNotificationMessage; it takes part in Equals, GetHashCode, cloning and both
// serialization forms.
private bool my;
// Backs CheckSessionId; false by default through DefaultCheckSessionId.
private bool mz;
// Backs CloseTimeout, a number of milliseconds; the default of 10000 is ten seconds.
private int na;
// Backs DiagnosticsMasks, a flags enumeration whose default is UADiagnosticsMasks.None; the
// designer edits it with FlagsEnumEditor.
private UADiagnosticsMasks nb;
// Backs EndpointDescriptionChecks, an object value; ResetEndpointDescriptionChecks replaces it
// with a newly built default.
private UAEndpointDescriptionChecks nc;
// Backs EndpointSelectionPolicy; ToString embeds its text and GetHashCode calls its GetHashCode,
// so both read this reference directly.
private UAEndpointSelectionPolicy nd;
// Backs EndpointSelectionTimeout, a number of milliseconds; the default of 30000 is thirty
// seconds.
private int ne;
// Backs KeepAliveInterval, a number of milliseconds; the default of 5000 is five seconds.
private int nf;
// Backs KeepAliveIntervalDebug, a number of milliseconds; the default of 86400000 works out to
// 86400 seconds, or 24 hours.
private int ng;
// Backs MaximumReferencesPerBrowseNode; by the property's description, the default 0 stands for no
// limit.
private int nh;
// Backs PendingMessagesLimit; the default of 100 matches the default of AcknowledgedMessagesLimit.
private int ni;
// Backs RequireMatchingServerSoftwareCertificates; like each Require flag from here to nq, it
// defaults to false.
private bool nj;
// Backs RequireNonEmptyServerSignature.
private bool nk;
// Backs RequireServerEndpointsMatchDiscovery; it is persisted under that name even though the
// designer display name reads slightly differently.
private bool nl;
// Backs RequireTimestampsAsRequested.
private bool nm;
// Backs RequireUniqueAuthenticationToken.
private bool nn;
// Backs RequireUniqueServerNonce.
private bool no;
// Backs RequireValidAuthenticationToken.
private bool np;
// Backs RequireValidServerNonce, the last of the eight Require flags.
private bool nq;
// Backs RetrialDelay, a number of milliseconds; ToString shows it first.
private int nr;
// Backs SanitizeReferenceDescriptions; false by default.
private bool ns;
// Backs SelectBestEndpoint; true by default, unlike most other flags here.
private bool nt;
// Backs SessionConnectTimeout, a number of milliseconds; the default of 60000 is one minute.
private int nu;
// Backs SessionTimeout, a number of milliseconds; its default of 60000 equals that of
// SessionConnectTimeout.
private int nv;
// Backs ShortestAllowedRevisedSessionTimeout, the only double setting, so it goes through the
// double overloads in every persistence path.
private double nw;
// Backs UpdateEndpointBeforeConnect; false by default.
private bool nx;
// Backs UserIdentity; Equals compares it through static object.Equals rather than an instance
// call.
private UserIdentity ny;
// Backs WriteNarrowestIntegerType.
private bool nz;
// Backs WriteNarrowestRealType.
private bool oa;
// Backs the internal UserTokenSelectionPolicy; the object invariant requires it to be non-null.
private TokenSelectionPolicy ob;
// Backs LocaleId. The object invariant requires it to be non-null, and for that reason the managed
// setter rejects null while the COM setter maps null to an empty string.
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private string _localeId;

#region Constructor and Factory Method

        /// <summary>
        /// Creates a new instance of the <see cref="UAClientSessionParameters"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAClientSessionParameters()
        {
            // Reset is the only step in this constructor. Nothing here assigns a field directly,
            // so any starting values other than the CLR defaults come from Reset. DeepClone and
            // the static Default property both build their instances through this constructor.
            Reset();
        }

        /// <summary>
        /// Creates a new instance of the <see cref="UAClientSessionParameters"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAClientSessionParameters([NotNull] UAClientSessionParameters clientSessionParameters)
            : base(clientSessionParameters)
        {
            ContractUtils.RequiresNotNull(clientSessionParameters, nameof(clientSessionParameters));
            // The two policy objects must be present on the source, because Equals, GetHashCode
            // and ToString later call members on them directly. With Code Contracts rewriting, a
            // failed Requires<ArgumentException> throws ArgumentException, and the second check
            // carries its own message text.
            Contract.Requires<ArgumentException>(clientSessionParameters.
                CertificateAcceptancePolicy != null);
            Contract.Requires<ArgumentException>(clientSessionParameters.
                EndpointSelectionPolicy != null, "The EndpointSelectionPolicy must be specified in the UAClientSessionParameters.");
            // Each setting is assigned through its public or internal property rather than its
            // field, so the LocaleId not-null check also applies to the value taken from the
            // source.
            AcknowledgedMessagesLimit = clientSessionParameters.AcknowledgedMessagesLimit;
            AllowEndpointDomainPrompt = clientSessionParameters.AllowEndpointDomainPrompt;
            CertificateAcceptancePolicy = clientSessionParameters.CertificateAcceptancePolicy;
            CheckAvailableSequenceNumbers = clientSessionParameters.CheckAvailableSequenceNumbers;
            CheckBrowseResults = clientSessionParameters.CheckBrowseResults;
            CheckEndpointDomain = clientSessionParameters.CheckEndpointDomain;
            CheckNotificationMessage = clientSessionParameters.CheckNotificationMessage;
            CheckSessionId = clientSessionParameters.CheckSessionId;
            CloseTimeout = clientSessionParameters.CloseTimeout;
            DiagnosticsMasks = clientSessionParameters.DiagnosticsMasks;
            EndpointDescriptionChecks = clientSessionParameters.EndpointDescriptionChecks;
            EndpointSelectionPolicy = clientSessionParameters.EndpointSelectionPolicy;
            EndpointSelectionTimeout = clientSessionParameters.EndpointSelectionTimeout;
            KeepAliveInterval = clientSessionParameters.KeepAliveInterval;
            KeepAliveIntervalDebug = clientSessionParameters.KeepAliveIntervalDebug;
            LocaleId = clientSessionParameters.LocaleId;
            MaximumReferencesPerBrowseNode = clientSessionParameters.MaximumReferencesPerBrowseNode;
            PendingMessagesLimit = clientSessionParameters.PendingMessagesLimit;
            RequireMatchingServerSoftwareCertificates = clientSessionParameters.RequireMatchingServerSoftwareCertificates;
            RequireNonEmptyServerSignature = clientSessionParameters.RequireNonEmptyServerSignature;
            RequireServerEndpointsMatchDiscovery = clientSessionParameters.RequireServerEndpointsMatchDiscovery;
            RequireTimestampsAsRequested = clientSessionParameters.RequireTimestampsAsRequested;
            RequireUniqueAuthenticationToken = clientSessionParameters.RequireUniqueAuthenticationToken;
            RequireUniqueServerNonce = clientSessionParameters.RequireUniqueServerNonce;
            RequireValidAuthenticationToken = clientSessionParameters.RequireValidAuthenticationToken;
            RequireValidServerNonce = clientSessionParameters.RequireValidServerNonce;
            RetrialDelay = clientSessionParameters.RetrialDelay;
            SanitizeReferenceDescriptions = clientSessionParameters.SanitizeReferenceDescriptions;
            SelectBestEndpoint = clientSessionParameters.SelectBestEndpoint;
            SessionConnectTimeout = clientSessionParameters.SessionConnectTimeout;
            SessionTimeout = clientSessionParameters.SessionTimeout;
            ShortestAllowedRevisedSessionTimeout = clientSessionParameters.ShortestAllowedRevisedSessionTimeout;
            // UserTokenSelectionPolicy is internal and does not appear on the COM interface. It is
            // still carried over here, so the new instance and its source can compare equal under
            // Equals, which includes it.
            UserTokenSelectionPolicy = clientSessionParameters.UserTokenSelectionPolicy;
            UpdateEndpointBeforeConnect = clientSessionParameters.UpdateEndpointBeforeConnect;
            UserIdentity = clientSessionParameters.UserIdentity;
            WriteNarrowestIntegerType = clientSessionParameters.WriteNarrowestIntegerType;
            WriteNarrowestRealType = clientSessionParameters.WriteNarrowestRealType;
        }

        /// <summary>
        /// Deserializes a new instance of the <see cref="UAClientSessionParameters"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected UAClientSessionParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base state is restored first, then this class's values by their keys.
            ContractUtils.RequiresNotNull(info, nameof(info));
            // SerializationInfo finds entries by name, so these reads need not follow the order
            // used in GetObjectData. A name that is missing from the stream makes the typed getter
            // throw SerializationException, so a stream must hold every key that GetObjectData
            // adds.
            AcknowledgedMessagesLimit = info.GetInt32("AcknowledgedMessagesLimit");
            AllowEndpointDomainPrompt = info.GetBoolean("AllowEndpointDomainPrompt");
            // GetValue is asked for the declared type, and its object result is cast back to that
            // type before it reaches the property.
            CertificateAcceptancePolicy = (UACertificateAcceptancePolicy)info.GetValue("CertificateAcceptancePolicy", typeof(UACertificateAcceptancePolicy));
            CheckAvailableSequenceNumbers = info.GetBoolean("CheckAvailableSequenceNumbers");
            CheckBrowseResults = info.GetBoolean("CheckBrowseResults");
            CheckEndpointDomain = info.GetBoolean("CheckEndpointDomain");
            CheckNotificationMessage = info.GetBoolean("CheckNotificationMessage");
            CheckSessionId = info.GetBoolean("CheckSessionId");
            CloseTimeout = info.GetInt32("CloseTimeout");
            // The enum entry is read with GetValue and the enum type, matching the boxed enum that
            // GetObjectData adds under the same key.
            DiagnosticsMasks = (UADiagnosticsMasks)info.GetValue("DiagnosticsMasks", typeof(UADiagnosticsMasks));
            EndpointDescriptionChecks = (UAEndpointDescriptionChecks)info.GetValue("EndpointDescriptionChecks", typeof(UAEndpointDescriptionChecks));
            EndpointSelectionPolicy = (UAEndpointSelectionPolicy)info.GetValue("EndpointSelectionPolicy", typeof(UAEndpointSelectionPolicy));
            EndpointSelectionTimeout = info.GetInt32("EndpointSelectionTimeout");
            KeepAliveInterval = info.GetInt32("KeepAliveInterval");
            KeepAliveIntervalDebug = info.GetInt32("KeepAliveIntervalDebug");
            // GetString returns null if null was stored. The value then passes through the
            // LocaleId setter and its not-null requirement, so a usable stream carries an actual
            // string under this key.
            LocaleId = info.GetString("LocaleId");
            MaximumReferencesPerBrowseNode = info.GetInt32("MaximumReferencesPerBrowseNode");
            PendingMessagesLimit = info.GetInt32("PendingMessagesLimit");
            RequireMatchingServerSoftwareCertificates = info.GetBoolean("RequireMatchingServerSoftwareCertificates");
            RequireNonEmptyServerSignature = info.GetBoolean("RequireNonEmptyServerSignature");
            RequireServerEndpointsMatchDiscovery = info.GetBoolean("RequireServerEndpointsMatchDiscovery");
            RequireTimestampsAsRequested = info.GetBoolean("RequireTimestampsAsRequested");
            RequireUniqueAuthenticationToken = info.GetBoolean("RequireUniqueAuthenticationToken");
            RequireUniqueServerNonce = info.GetBoolean("RequireUniqueServerNonce");
            RequireValidAuthenticationToken = info.GetBoolean("RequireValidAuthenticationToken");
            RequireValidServerNonce = info.GetBoolean("RequireValidServerNonce");
            RetrialDelay = info.GetInt32("RetrialDelay");
            SanitizeReferenceDescriptions = info.GetBoolean("SanitizeReferenceDescriptions");
            SelectBestEndpoint = info.GetBoolean("SelectBestEndpoint");
            SessionConnectTimeout = info.GetInt32("SessionConnectTimeout");
            SessionTimeout = info.GetInt32("SessionTimeout");
            // The double is read with GetDouble, which matches the double AddValue overload in
            // GetObjectData.
            ShortestAllowedRevisedSessionTimeout = info.GetDouble("ShortestAllowedRevisedSessionTimeout");
            UpdateEndpointBeforeConnect = info.GetBoolean("UpdateEndpointBeforeConnect");
            // Unlike ReadXmlElement, this path supplies no fallback value, so whatever is stored
            // under this key is assigned as is.
            UserIdentity = (UserIdentity)info.GetValue("UserIdentity", typeof(UserIdentity));
            UserTokenSelectionPolicy = (TokenSelectionPolicy)info.GetValue("UserTokenSelectionPolicy", typeof(TokenSelectionPolicy));
            WriteNarrowestIntegerType = info.GetBoolean("WriteNarrowestIntegerType");
            WriteNarrowestRealType = info.GetBoolean("WriteNarrowestRealType");
        }

        #endregion

        #region Public Class Properties

        /// <summary>
        /// Gets the instance of this class with default property settings.
        /// </summary>
        [NotNull]
        public static UAClientSessionParameters Default
        {
            // Each read runs the default constructor again, so callers get an object of their own.
            // Changing the returned instance has no effect on later reads of Default.
            get
            {
                ContractUtils.EnsuresNotNullResult<UAClientSessionParameters>();
                return new UAClientSessionParameters();
            }
        }

        #endregion

        /// <summary>
        /// Determines whether a given instance is equal to another given instance.
        /// </summary>
        public static bool operator == ([CanBeNull] UAClientSessionParameters left,
            [CanBeNull] UAClientSessionParameters right)
        {
            // The static object.Equals returns true when both sides are null or are the same
            // reference, and false when exactly one side is null. Otherwise it calls left's
            // virtual Equals(object), which then requires the exact same runtime type.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether a given instance is not equal to another given instance.
        /// </summary>
        public static bool operator != ([CanBeNull] UAClientSessionParameters left,
            [CanBeNull] UAClientSessionParameters right)
        {
            // Defined as the negation of the same static object.Equals call, so for any pair
            // exactly one of == and != holds.
            return !Equals(left, right);
        }

        #region Private Class Properties

        // Builds a new policy object on every read. ReadXmlElement and WriteXmlElement pass it as
        // the default for CertificateAcceptancePolicy, and ResetCertificateAcceptancePolicy and
        // ShouldSerializeCertificateAcceptancePolicy use it as the reference value.
        [NotNull]
        private static UACertificateAcceptancePolicy DefaultCertificateAcceptancePolicy
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UACertificateAcceptancePolicy>();
                return new UACertificateAcceptancePolicy();
            }
        }

        // Builds a new EndpointDescriptionChecks on every read; it is the default used by the XML
        // read and write of that setting and by its Reset and ShouldSerialize helpers.
        [NotNull]
        private static UAEndpointDescriptionChecks DefaultEndpointDescriptionChecks
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAEndpointDescriptionChecks>();
                return new UAEndpointDescriptionChecks();
            }
        }

        // Builds a new EndpointSelectionPolicy on every read. The XML read and write pass it as
        // the default, and ResetEndpointSelectionPolicy installs it.
        [NotNull]
        private static UAEndpointSelectionPolicy DefaultEndpointSelectionPolicy
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAEndpointSelectionPolicy>();
                return new UAEndpointSelectionPolicy();
            }
        }

        // Builds a new TokenSelectionPolicy on every read; the XML paths pass it as the default
        // for UserTokenSelectionPolicy.
        [NotNull]
        private static TokenSelectionPolicy DefaultUserTokenSelectionPolicy
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<TokenSelectionPolicy>();
                return new TokenSelectionPolicy();
            }
        }

        // Builds a new UserIdentity on every read. It is the default for the XML read and write of
        // UserIdentity and for ResetUserIdentity.
        [NotNull]
        private static UserIdentity DefaultUserIdentity
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UserIdentity>();
                return new UserIdentity();
            }
        }

        #endregion

        #region Public Instance Properties

        /// <summary>
        /// Maximum number of acknowledged sequence numbers kept on the client.
        /// </summary>
        [DefaultValue(DefaultAcknowledgedMessagesLimit)]
        [Description("Maximum number of acknowledged sequence numbers kept on the client.")]
        [DisplayName("Acknowledged Messages Limit")]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValue(0), Tests.ValidValue(1), Tests.ValidValue(2000), Tests.ValidValue(Int32.MaxValue),
            Tests.InvalidValue((int)Int32.MinValue, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(-2000, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(-1, typeof(ArgumentOutOfRangeException))
        ]
        [Tests.PropertyBehavior(true)]
        public int AcknowledgedMessagesLimit
        {
            // The default is 100 through DefaultAcknowledgedMessagesLimit, and the test attributes
            // list 0 through Int32.MaxValue as valid values. Both accessors work on ms directly.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return ms; }
            set { ms = value; }
        }

        /// <summary>
        /// Determines whether the component can interact with the user when checking the host name
        /// in the endpoint URL with the domain names in the server certificate.
        /// </summary>
        [DefaultValue(DefaultAllowEndpointDomainPrompt)]
        [Description("Determines whether the component can interact with the user when checking the host name" +
            " in the endpoint URL with the domain names in the server certificate.")]
        [DisplayName("Allow Endpoint Domain Prompt")]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValue(true), Tests.ValidValue(false)]
        [Tests.PropertyBehavior(true)]
        public bool AllowEndpointDomainPrompt
        {
            // The default is true, one of only two flags here with a true default; the other is
            // SelectBestEndpoint.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return mt; }
            set { mt = value; }
        }

        /// <summary>
        /// Determines which server certificates are accepted.
        /// </summary>
        [Description("Determines which server certificates are accepted.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Certificate Acceptance Policy")]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValues(typeof(UACertificateAcceptancePolicy))]
        [Tests.ValidValues("BriviNex.EasyOpcFactory.UA.UACertificateAcceptancePolicyInstances, BriviNex.EasyOpcFactory, Version=" +
            BriviNex.BaseLib.AssemblyVersionInformation.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" +
            BriviNex.BaseLib.AssemblyVersionInformation.AssemblyPublicKeyToken)]
        [Tests.InvalidValue(null, typeof(ArgumentNullException))]
        [Tests.PropertyBehavior(true)]
        public UACertificateAcceptancePolicy CertificateAcceptancePolicy
        {
            // This property has no DefaultValue attribute because its default is an object. The
            // component model instead finds ResetCertificateAcceptancePolicy and
            // ShouldSerializeCertificateAcceptancePolicy by their names, and
            // DesignerSerializationVisibility.Content makes designers serialize the object's
            // contents.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return mu; }
            set { mu = value; }
        }

        /// <summary>
        /// Check the available sequence numbers in the Publish or Republish response.
        /// </summary>
        [DefaultValue(DefaultCheckAvailableSequenceNumbers)]
        [Description("Check the available sequence numbers in the Publish or Republish response.")]
        [DisplayName("Check Available Sequence Numbers")]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValue(true), Tests.ValidValue(false)]
        [Tests.PropertyBehavior(true)]
        public bool CheckAvailableSequenceNumbers
        {
            // False by default. The binary and XML forms both store it under the literal name
            // CheckAvailableSequenceNumbers, so renaming the property would not rename the stored
            // key.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return mv; }
            set { mv = value; }
        }

        /// <summary>
        /// Check that browse results have a good status.
        /// </summary>
        [DefaultValue(DefaultCheckBrowseResults)]
        [Description("Check that browse results have a good status.")]
        [DisplayName("Check Browse Results")]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValue(true), Tests.ValidValue(false)]
        [Tests.PropertyBehavior(true)]
        public bool CheckBrowseResults
        {
            // False by default through DefaultCheckBrowseResults; both accessors go straight to
            // mw.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return mw; }
            set { mw = value; }
        }

        /// <summary>
        /// Check that the host name in the endpoint URL matches with the domain names in the server certificate.
        /// </summary>
        [DefaultValue(DefaultCheckEndpointDomain)]
        [Description("Check that the host name in the endpoint URL matches with the domain names in the server certificate.")]
        [DisplayName("Check Endpoint Domain")]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValue(true), Tests.ValidValue(false)]
        [Tests.PropertyBehavior(true)]
        public bool CheckEndpointDomain
        {
            // False by default. The related setting that lets the component ask the user during
            // this check is AllowEndpointDomainPrompt.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return mx; }
            set { mx = value; }
        }

        /// <summary>
        /// Check the notification message in Publish or Republish responses.
        /// </summary>
        [DefaultValue(DefaultCheckNotificationMessage)]
        [Description("Check the notification message in Publish or Republish responses.")]
        [DisplayName("Check Notification Message")]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValue(true), Tests.ValidValue(false)]
        [Tests.PropertyBehavior(true)]
        public bool CheckNotificationMessage
        {
            // False by default; it takes part in Equals, GetHashCode, cloning and both persistence
            // forms like every other flag.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return my; }
            set { my = value; }
        }

        /// <summary>
        /// Check the session ID.
        /// </summary>
        [DefaultValue(DefaultCheckSessionId)]
        [Description("Check the session ID.")]
        [DisplayName("Check Session ID")]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValue(true), Tests.ValidValue(false)]
        [Tests.PropertyBehavior(true)]
        public bool CheckSessionId
        {
            // False by default through DefaultCheckSessionId.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return mz; }
            set { mz = value; }
        }

        /// <summary>
        /// A timeout for closing the session (in milliseconds).
        /// </summary>
        [DefaultValue(DefaultCloseTimeout)]
        [Description("A timeout for closing the session (in milliseconds).")]
        [DisplayName("Close Timeout")]
        [Editor("BriviNex.BaseLib.Design.NonZeroMillisecondsInt32Editor, BriviNex.BaseLibVSDesign, Version=" +
            BaseLib.AssemblyVersionInformation.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" +
            BaseLib.AssemblyVersionInformation.AssemblyPublicKeyToken, typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValue(1), Tests.ValidValue(2000), Tests.ValidValue(Int32.MaxValue),
            Tests.InvalidValue((int)Int32.MinValue, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(-2000, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(-1, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(0, typeof(ArgumentOutOfRangeException))
        ]
        [Tests.PropertyBehavior(true)]
        public int CloseTimeout
        {
            // Milliseconds; the default of 10000 is ten seconds. The designer edits it with
            // NonZeroMillisecondsInt32Editor, and the test attributes list 0 and negative numbers
            // as invalid values.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return na; }
            set { na = value; }
        }

        /// <summary>
        /// The types of vendor-specific diagnostics to be returned by the server in the responses.
        /// </summary>
        [DefaultValue(DefaultDiagnosticsMasks)]
        [Description("The types of vendor-specific diagnostics to be returned by the server in the responses.")]
        [DisplayName("Diagnostics Masks")]
        [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibVSDesign, Version=" +
            BaseLib.AssemblyVersionInformation.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" +
            BaseLib.AssemblyVersionInformation.AssemblyPublicKeyToken, typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValues(typeof(UADiagnosticsMasks))]
        [Tests.PropertyBehavior(true)]
        public UADiagnosticsMasks DiagnosticsMasks
        {
            // A flags enumeration, so values can be combined bitwise; the default is None. XML
            // persistence uses the enum-specific read and write helpers, and binary persistence
            // stores it as a boxed enum.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return nb; }
            set { nb = value; }
        }

        /// <summary>
        /// Configures checks on an endpoint description.
        /// </summary>
        [Description("Configures checks on an endpoint description.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Endpoint Description Checks")]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValues(typeof(UAEndpointDescriptionChecks))]
        [Tests.ValidValues("BriviNex.EasyOpcFactory.UA.Engine.UAEndpointDescriptionChecksInstances, BriviNex.EasyOpcFactory, Version=" +
            BriviNex.BaseLib.AssemblyVersionInformation.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" +
            BriviNex.BaseLib.AssemblyVersionInformation.AssemblyPublicKeyToken)]
        [Tests.InvalidValue(null, typeof(ArgumentNullException))]
        [Tests.PropertyBehavior(true)]
        public UAEndpointDescriptionChecks EndpointDescriptionChecks
        {
            // Object-valued like the two policies; its designer defaults come from
            // ResetEndpointDescriptionChecks and ShouldSerializeEndpointDescriptionChecks rather
            // than from a DefaultValue attribute.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return nc; }
            set { nc = value; }
        }

        /// <summary>
        /// Determines how the UA client chooses the endpoint from the endpoints provided by the UA server.
        /// </summary>
        [Description("Determines how the UA client chooses the endpoint from the endpoints provided by the UA server.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Endpoint Selection Policy")]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValues(typeof(UAEndpointSelectionPolicy))]
        [Tests.ValidValues("BriviNex.EasyOpcFactory.UA.UAEndpointSelectionPolicyInstances, BriviNex.EasyOpcFactory, Version=" +
            BriviNex.BaseLib.AssemblyVersionInformation.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" +
            BriviNex.BaseLib.AssemblyVersionInformation.AssemblyPublicKeyToken)]
        [Tests.InvalidValue(null, typeof(ArgumentNullException))]
        [Tests.PropertyBehavior(true)]
        public UAEndpointSelectionPolicy EndpointSelectionPolicy
        {
            // The copy constructor requires this to be non-null on its source. ToString appends
            // this object's own text as the third item of its output.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return nd; }
            set { nd = value; }
        }

        /// <summary>
        /// A timeout for endpoint selection (in milliseconds).
        /// </summary>
        [DefaultValue(DefaultEndpointSelectionTimeout)]
        [Description("A timeout for endpoint selection (in milliseconds).")]
        [DisplayName("Endpoint Selection Timeout")]
        [Editor("BriviNex.BaseLib.Design.NonZeroMillisecondsInt32Editor, BriviNex.BaseLibVSDesign, Version=" +
            BaseLib.AssemblyVersionInformation.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" +
            BaseLib.AssemblyVersionInformation.AssemblyPublicKeyToken, typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValue(1), Tests.ValidValue(2000), Tests.ValidValue(Int32.MaxValue),
            Tests.InvalidValue((int)Int32.MinValue, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(-2000, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(-1, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(0, typeof(ArgumentOutOfRangeException))
        ]
        [Tests.PropertyBehavior(true)]
        public int EndpointSelectionTimeout
        {
            // Milliseconds; the default of 30000 is thirty seconds, and the designer uses the
            // non-zero milliseconds editor.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return ne; }
            set { ne = value; }
        }

        /// <summary>
        /// How frequently the server is pinged to see if communication is still working (in milliseconds).
        /// </summary>
        [DefaultValue(DefaultKeepAliveInterval)]
        [Description("How frequently the server is pinged to see if communication is still working (in milliseconds).")]
        [DisplayName("Keep-alive Interval")]
        [Editor("BriviNex.BaseLib.Design.NonZeroMillisecondsInt32Editor, BriviNex.BaseLibVSDesign, Version=" +
            BaseLib.AssemblyVersionInformation.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" +
            BaseLib.AssemblyVersionInformation.AssemblyPublicKeyToken, typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValue(1), Tests.ValidValue(2000), Tests.ValidValue(Int32.MaxValue),
            Tests.InvalidValue((int)Int32.MinValue, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(-2000, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(-1, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(0, typeof(ArgumentOutOfRangeException))
        ]
        [Tests.PropertyBehavior(true)]
        public int KeepAliveInterval
        {
            // Milliseconds; the default of 5000 means one keep-alive every five seconds, and the
            // test attributes list 1 as the smallest valid value.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return nf; }
            set { nf = value; }
        }

        /// <summary>
        /// Keep alive interval used when a debugger is attached (in milliseconds).
        /// </summary>
        [DefaultValue(DefaultKeepAliveIntervalDebug)]
        [Description("Keep alive interval used when a debugger is attached (in milliseconds).")]
        [DisplayName("Keep-alive Interval Debug")]
        [Editor("BriviNex.BaseLib.Design.NonZeroMillisecondsInt32Editor, BriviNex.BaseLibVSDesign, Version=" +
            BaseLib.AssemblyVersionInformation.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" +
            BaseLib.AssemblyVersionInformation.AssemblyPublicKeyToken, typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValue(1), Tests.ValidValue(2000), Tests.ValidValue(Int32.MaxValue),
            Tests.InvalidValue((int)Int32.MinValue, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(-2000, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(-1, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(0, typeof(ArgumentOutOfRangeException))
        ]
        [Tests.PropertyBehavior(true)]
        public int KeepAliveIntervalDebug
        {
            // Milliseconds; the default of 86400000 divided by 1000 gives 86400 seconds, which is
            // 24 hours.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return ng; }
            set { ng = value; }
        }

        /// <summary>
        /// Locale id to be used by the server for localized strings.
        /// </summary>
        [DefaultValue(DefaultLocaleId)]
        [Description("Locale id to be used by the server for localized strings.")]
        [DisplayName("Locale ID")]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValues(typeof(String))]
        [Tests.ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=" +
            BriviNex.BaseLib.AssemblyVersionInformation.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" +
            BriviNex.BaseLib.AssemblyVersionInformation.AssemblyPublicKeyToken)]
        [Tests.InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [Tests.PropertyBehavior(true)]
        public string LocaleId
        {
            // This is the one public managed property whose accessors carry contract calls: the
            // getter promises a non-null result and the setter requires a non-null value, which
            // keeps the invariant on _localeId.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { ContractUtils.EnsuresNotNullResult<string>(); return _localeId; }
            // Managed callers must pass a non-null value. The COM interface setter sends null
            // through as an empty string before it reaches this setter.
            set { ContractUtils.RequiresNotNull(value, nameof(value)); _localeId = value; }
        }

        /// <summary>
        /// Maximum of references the server has to return per browse node, or zero for no limitation.
        /// </summary>
        [DefaultValue(DefaultMaximumReferencesPerBrowseNode)]
        [Description("Maximum of references the server has to return per browse node, or zero for no limitation.")]
        [DisplayName("Maximum References Per Browse Node")]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValue(0), Tests.ValidValue(1), Tests.ValidValue(2000), Tests.ValidValue(Int32.MaxValue),
            Tests.InvalidValue((int)Int32.MinValue, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(-2000, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(-1, typeof(ArgumentOutOfRangeException))
        ]
        [Tests.PropertyBehavior(true)]
        public int MaximumReferencesPerBrowseNode
        {
            // The description states that 0, the default, means no limitation. The test attributes
            // list 0 through Int32.MaxValue as valid values.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return nh; }
            set { nh = value; }
        }

        /// <summary>
        /// Maximum number of messages kept that are not OK to receive again.
        /// </summary>
        [DefaultValue(DefaultPendingMessagesLimit)]
        [Description("Maximum number of messages kept that are not OK to receive again.")]
        [DisplayName("Pending Messages Limit")]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValue(0), Tests.ValidValue(1), Tests.ValidValue(2000), Tests.ValidValue(Int32.MaxValue),
            Tests.InvalidValue((int)Int32.MinValue, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(-2000, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(-1, typeof(ArgumentOutOfRangeException))
        ]
        [Tests.PropertyBehavior(true)]
        public int PendingMessagesLimit
        {
            // The default is 100, and the test attributes list 0 through Int32.MaxValue as valid
            // values, the same as AcknowledgedMessagesLimit.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return ni; }
            set { ni = value; }
        }

        /// <summary>
        /// Enforces that the server must provide software certificates matching the product URIs.
        /// </summary>
        [DefaultValue(DefaultRequireMatchingServerSoftwareCertificates)]
        [Description("Enforces that the server must provide software certificates matching the product URIs.")]
        [DisplayName("Require Matching Server Software Certificates")]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValue(true), Tests.ValidValue(false)]
        [Tests.PropertyBehavior(true)]
        public bool RequireMatchingServerSoftwareCertificates
        {
            // False by default. Each of the eight Require properties that follow has a false
            // default constant.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return nj; }
            set { nj = value; }
        }

        /// <summary>
        /// Enforce that the server returns a non-empty signature.
        /// </summary>
        [DefaultValue(DefaultRequireNonEmptyServerSignature)]
        [Description("Enforce that the server returns a non-empty signature.")]
        [DisplayName("Require Non-empty Server Signature")]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "NonEmpty")]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValue(true), Tests.ValidValue(false)]
        [Tests.PropertyBehavior(true)]
        public bool RequireNonEmptyServerSignature
        {
            // False by default; the CA1702 suppression above only covers the compound word in the
            // name.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return nk; }
            set { nk = value; }
        }

        /// <summary>
        /// Enforce that the endpoints returned by the server when creating a session
        /// match those returned from the discovery endpoint.
        /// </summary>
        [DefaultValue(DefaultRequireServerEndpointsMatchDiscovery)]
        [Description("Enforce that the endpoints returned by the server when creating a session" +
            " match those returned from the discovery endpoint.")]
        [DisplayName("Require Server Endpoint Match Discovery")]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValue(true), Tests.ValidValue(false)]
        [Tests.PropertyBehavior(true)]
        public bool RequireServerEndpointsMatchDiscovery
        {
            // False by default. The designer display name says Endpoint, singular, while the
            // persisted name keeps the property name.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return nl; }
            set { nl = value; }
        }

        /// <summary>
        /// Enforce that the server provides the source and/or server timestamps as requested.
        /// </summary>
        [DefaultValue(DefaultRequireTimestampsAsRequested)]
        [Description("Enforce that the server provides the source and/or server timestamps as requested.")]
        [DisplayName("Require Timestamps As Requested")]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValue(true), Tests.ValidValue(false)]
        [Tests.PropertyBehavior(true)]
        public bool RequireTimestampsAsRequested
        {
            // False by default through DefaultRequireTimestampsAsRequested.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return nm; }
            set { nm = value; }
        }

        /// <summary>
        /// Enforce that the server provides a unique authentication token.
        /// </summary>
        [DefaultValue(DefaultRequireUniqueAuthenticationToken)]
        [Description("Enforce that the server provides a unique authentication token.")]
        [DisplayName("Require Unique Authentication Token")]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValue(true), Tests.ValidValue(false)]
        [Tests.PropertyBehavior(true)]
        public bool RequireUniqueAuthenticationToken
        {
            // False by default through DefaultRequireUniqueAuthenticationToken.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return nn; }
            set { nn = value; }
        }

        /// <summary>
        /// Enforce that the server provides a unique server nonce.
        /// </summary>
        [DefaultValue(DefaultRequireUniqueServerNonce)]
        [Description("Enforce that the server provides a unique server nonce.")]
        [DisplayName("Require Unique Server Nonce")]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValue(true), Tests.ValidValue(false)]
        [Tests.PropertyBehavior(true)]
        public bool RequireUniqueServerNonce
        {
            // False by default through DefaultRequireUniqueServerNonce.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return no; }
            set { no = value; }
        }

        /// <summary>
        /// Enforce that the server provides a valid authentication token.
        /// </summary>
        [DefaultValue(DefaultRequireValidAuthenticationToken)]
        [Description("Enforce that the server provides a valid authentication token.")]
        [DisplayName("Require Valid Authentication Token")]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValue(true), Tests.ValidValue(false)]
        [Tests.PropertyBehavior(true)]
        public bool RequireValidAuthenticationToken
        {
            // False by default through DefaultRequireValidAuthenticationToken.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return np; }
            set { np = value; }
        }

        /// <summary>
        /// Enforce that the server provides a valid server nonce.
        /// </summary>
        [DefaultValue(DefaultRequireValidServerNonce)]
        [Description("Enforce that the server provides a valid server nonce.")]
        [DisplayName("Require Valid Server Nonce")]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValue(true), Tests.ValidValue(false)]
        [Tests.PropertyBehavior(true)]
        public bool RequireValidServerNonce
        {
            // False by default through DefaultRequireValidServerNonce.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return nq; }
            set { nq = value; }
        }

        /// <summary>
        /// A delay before the component will try to reconnect the session (in milliseconds).
        /// </summary>
        [DefaultValue(DefaultRetrialDelay)]
        [Description("A delay before the component will try to reconnect the session (in milliseconds).")]
        [DisplayName("Retrial Delay")]
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibVSDesign, Version=" +
            BaseLib.AssemblyVersionInformation.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" +
            BaseLib.AssemblyVersionInformation.AssemblyPublicKeyToken, typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValue(1), Tests.ValidValue(2000), Tests.ValidValue(Int32.MaxValue),
            Tests.InvalidValue((int)Int32.MinValue, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(-2000, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(-1, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(0, typeof(ArgumentOutOfRangeException))
        ]
        [Tests.PropertyBehavior(true)]
        public int RetrialDelay
        {
            // Milliseconds; the default of 10000 is ten seconds. It uses MillisecondsInt32Editor
            // rather than the non-zero variant attached to the timeouts, and it is the first of
            // the three values ToString shows.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return nr; }
            set { nr = value; }
        }

        /// <summary>
        /// Sanitize the reference descriptions (from browsing).
        /// </summary>
        [DefaultValue(DefaultSanitizeReferenceDescriptions)]
        [Description("Sanitize the reference descriptions (from browsing).")]
        [DisplayName("Sanitize Reference Descriptions")]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValue(true), Tests.ValidValue(false)]
        [Tests.PropertyBehavior(true)]
        public bool SanitizeReferenceDescriptions
        {
            // False by default through DefaultSanitizeReferenceDescriptions.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return ns; }
            set { ns = value; }
        }

        /// <summary>
        /// Determines whether the component will automatically attempt to select the best endpoint.
        /// </summary>
        [DefaultValue(DefaultSelectBestEndpoint)]
        [Description("Determines whether the component will automatically attempt to select the best endpoint.")]
        [DisplayName("Select Best Endpoint")]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValue(true), Tests.ValidValue(false)]
        [Tests.PropertyBehavior(true)]
        public bool SelectBestEndpoint
        {
            // True by default, so its XML element is left at its default value unless the setting
            // is turned off.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return nt; }
            set { nt = value; }
        }

        /// <summary>
        /// A session connect timeout (in milliseconds).
        /// </summary>
        [DefaultValue(DefaultSessionConnectTimeout)]
        [Description("A session connect timeout (in milliseconds).")]
        [DisplayName("Session Connect Timeout")]
        [Editor("BriviNex.BaseLib.Design.NonZeroMillisecondsInt32Editor, BriviNex.BaseLibVSDesign, Version=" +
            BaseLib.AssemblyVersionInformation.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" +
            BaseLib.AssemblyVersionInformation.AssemblyPublicKeyToken, typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValue(-1), Tests.ValidValue(1), Tests.ValidValue(2000), Tests.ValidValue(Int32.MaxValue),
            Tests.InvalidValue(-2000, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(0, typeof(ArgumentOutOfRangeException))
        ]
        [Tests.PropertyBehavior(true)]
        public int SessionConnectTimeout
        {
            // Milliseconds; the default of 60000 is one minute. Its test attributes list -1 as a
            // valid value, unlike SessionTimeout, whose attributes list -1 as invalid.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return nu; }
            set { nu = value; }
        }

        /// <summary>
        /// A session timeout (in milliseconds).
        /// </summary>
        [DefaultValue(DefaultSessionTimeout)]
        [Description("A session timeout (in milliseconds).")]
        [DisplayName("Session Timeout")]
        [Editor("BriviNex.BaseLib.Design.NonZeroMillisecondsInt32Editor, BriviNex.BaseLibVSDesign, Version=" +
            BaseLib.AssemblyVersionInformation.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" +
            BaseLib.AssemblyVersionInformation.AssemblyPublicKeyToken, typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValue(1), Tests.ValidValue(2000), Tests.ValidValue(Int32.MaxValue),
            Tests.InvalidValue((int)Int32.MinValue, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(-2000, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(-1, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(0, typeof(ArgumentOutOfRangeException))
        ]
        [Tests.PropertyBehavior(true)]
        public int SessionTimeout
        {
            // Milliseconds; the default of 60000 is one minute, the same as SessionConnectTimeout.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return nv; }
            set { nv = value; }
        }

        /// <summary>
        /// Shortest allowed revised session timeout (in milliseconds).
        /// </summary>
        [DefaultValue(DefaultShortestAllowedRevisedSessionTimeout)]
        [Description("Shortest allowed revised session timeout (in milliseconds).")]
        [DisplayName("Shortest Allowed Revised Session Timeout")]
        [Editor("BriviNex.BaseLib.Design.MillisecondsDoubleEditor, BriviNex.BaseLibVSDesign, Version=" +
            BaseLib.AssemblyVersionInformation.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" +
            BaseLib.AssemblyVersionInformation.AssemblyPublicKeyToken, typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValue(0.0), Tests.ValidValue(double.Epsilon), Tests.ValidValue(1.0), Tests.ValidValue(2000.0), Tests.ValidValue(Double.MaxValue),
            Tests.InvalidValue(Double.MinValue, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(-2000.0, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(-1.0, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(-double.Epsilon, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(Double.PositiveInfinity, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(Double.NegativeInfinity, typeof(ArgumentOutOfRangeException)),
            Tests.InvalidValue(Double.NaN, typeof(ArgumentOutOfRangeException))
        ]
        [Tests.PropertyBehavior(true)]
        public double ShortestAllowedRevisedSessionTimeout
        {
            // The only double setting; the default is 0.0. The test attributes accept 0.0,
            // double.Epsilon and finite positive values, and list negative values, both infinities
            // and NaN as invalid. Equals uses double.Equals, under which NaN equals NaN.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return nw; }
            set { nw = value; }
        }

        /// <summary>
        /// Whether to update the endpoint description with information from the server's discovery endpoint.
        /// </summary>
        [DefaultValue(DefaultUpdateEndpointBeforeConnect)]
        [Description("Whether to update the endpoint description with information from the server's discovery endpoint.")]
        [DisplayName("Update Endpoint Before Connect")]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValue(true), Tests.ValidValue(false)]
        [Tests.PropertyBehavior(true)]
        public bool UpdateEndpointBeforeConnect
        {
            // False by default through DefaultUpdateEndpointBeforeConnect.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return nx; }
            set { nx = value; }
        }

        /// <summary>
        /// Specifies user's identity, using one or more user token infos.
        /// </summary>
        [Description("Specifies user's identity, using one or more user token infos.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("User Identity")]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_infos")]
        [Tests.ValidValues(typeof(UserIdentity))]
        [Tests.ValidValues("BriviNex.BaseLibFactory.IdentityModel.User.UserIdentityInstances, BriviNex.BaseLibFactory, Version=" +
            BriviNex.BaseLib.AssemblyVersionInformation.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" +
            BriviNex.BaseLib.AssemblyVersionInformation.AssemblyPublicKeyToken)]
        [Tests.InvalidValue(null, typeof(ArgumentNullException))]
        [Tests.PropertyBehavior(true)]
        public UserIdentity UserIdentity
        {
            // Equals compares it through static object.Equals, so two null identities count as
            // equal. GetHashCode calls GetHashCode on it directly.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return ny; }
            set { ny = value; }
        }

        /// <summary>
        /// When writing to nodes of OPC UA data type Integer or UInteger and the type is not
        /// given explicitly, use the narrowest type available.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_UInteger")]
        [DefaultValue(DefaultWriteNarrowestIntegerType)]
        [Description("When writing to nodes of OPC UA data type Integer or UInteger and the type is not" +
            " given explicitly, use the narrowest type available.")]
        [DisplayName("Write Narrowest Integer Type")]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValue(true), Tests.ValidValue(false)]
        [Tests.PropertyBehavior(true)]
        public bool WriteNarrowestIntegerType
        {
            // False by default; it applies to writes where the type is not given explicitly.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return nz; }
            set { nz = value; }
        }

        /// <summary>
        /// When writing to nodes of OPC UA data type Number and the type is not
        /// given explicitly, use the narrowest type available.
        /// </summary>
        [DefaultValue(DefaultWriteNarrowestRealType)]
        [Description("When writing to nodes of OPC UA data type Number and the type is not" +
            " given explicitly, use the narrowest type available.")]
        [DisplayName("Write Narrowest Real Type")]
        [RefreshProperties(RefreshProperties.All)]
        [Tests.ValidValue(true), Tests.ValidValue(false)]
        [Tests.PropertyBehavior(true)]
        public bool WriteNarrowestRealType
        {
            // False by default; it is the last setting in every ordered list in this class,
            // including the XML sequence.
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return oa; }
            set { oa = value; }
        }

        #endregion

        #region Public Instance Methods

        /// <summary>
        /// Determines whether a given instance is equal to this instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            // A null argument is never equal to an existing instance.
            if (ReferenceEquals(null, obj))
                return false;
            // The same reference is equal without the per-setting comparison.
            if (ReferenceEquals(this, obj))
                return true;
            // The runtime types must match exactly, so a subclass instance never equals a
            // UAClientSessionParameters with the same settings. This keeps a.Equals(b) and
            // b.Equals(a) in agreement.
            if (obj.GetType() != GetType())
                return false;
            // The cast cannot fail after the type check. The typed overload then compares each
            // setting and finally the base state.
            return Equals((UAClientSessionParameters)obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            // Combines the settings into one int with the multiply-by-397-then-XOR pattern; in the
            // default unchecked context the multiplication wraps. For example, from 0,
            // AcknowledgedMessagesLimit 100 gives 0*397 ^ 100 = 100, and AllowEndpointDomainPrompt
            // true (hash 1) then gives 100*397 ^ 1 = 39700 ^ 1 = 39701.
            int result = 0;
            result = (result *397) ^ AcknowledgedMessagesLimit.GetHashCode();
            result = (result *397) ^ AllowEndpointDomainPrompt.GetHashCode();
            result = (result *397) ^ CloseTimeout;
            result = (result *397) ^ CheckAvailableSequenceNumbers.GetHashCode();
            result = (result *397) ^ CheckBrowseResults.GetHashCode();
            result = (result *397) ^ CheckEndpointDomain.GetHashCode();
            result = (result *397) ^ CheckNotificationMessage.GetHashCode();
            result = (result *397) ^ CheckSessionId.GetHashCode();
            result = (result *397) ^ CloseTimeout.GetHashCode();
            result = (result *397) ^ DiagnosticsMasks.GetHashCode();
            // Object-valued settings contribute their own GetHashCode, so each of these calls
            // needs the property to hold an object; the copy constructor's contract checks keep
            // the two policies present.
            result = (result *397) ^ EndpointDescriptionChecks.GetHashCode();
            result = (result *397) ^ EndpointSelectionPolicy.GetHashCode();
            result = (result *397) ^ EndpointSelectionTimeout.GetHashCode();
            // An int can be mixed in without GetHashCode, because Int32.GetHashCode returns the
            // value itself; XOR-ing 5000 or 5000.GetHashCode() gives the same result.
            result = (result *397) ^ KeepAliveInterval;
            result = (result *397) ^ KeepAliveIntervalDebug;
            // string.GetHashCode is consistent with the ordinal string.Equals used in the typed
            // Equals, so equal locale IDs always hash alike.
            result = (result *397) ^ LocaleId.GetHashCode();
            result = (result *397) ^ MaximumReferencesPerBrowseNode.GetHashCode();
            result = (result *397) ^ PendingMessagesLimit.GetHashCode();
            result = (result *397) ^ RequireMatchingServerSoftwareCertificates.GetHashCode();
            result = (result *397) ^ RequireNonEmptyServerSignature.GetHashCode();
            result = (result *397) ^ RequireServerEndpointsMatchDiscovery.GetHashCode();
            result = (result *397) ^ RequireTimestampsAsRequested.GetHashCode();
            result = (result *397) ^ RequireUniqueAuthenticationToken.GetHashCode();
            result = (result *397) ^ RequireUniqueServerNonce.GetHashCode();
            result = (result *397) ^ RequireValidAuthenticationToken.GetHashCode();
            result = (result *397) ^ RequireValidServerNonce.GetHashCode();
            result = (result *397) ^ RetrialDelay;
            result = (result *397) ^ SanitizeReferenceDescriptions.GetHashCode();
            result = (result *397) ^ SelectBestEndpoint.GetHashCode();
            result = (result *397) ^ SessionConnectTimeout;
            result = (result *397) ^ SessionTimeout;
            // double.GetHashCode is consistent with double.Equals, which the typed Equals uses for
            // this setting.
            result = (result *397) ^ ShortestAllowedRevisedSessionTimeout.GetHashCode();
            result = (result *397) ^ UserTokenSelectionPolicy.GetHashCode();
            result = (result *397) ^ UpdateEndpointBeforeConnect.GetHashCode();
            result = (result *397) ^ UserIdentity.GetHashCode();
            result = (result *397) ^ WriteNarrowestIntegerType.GetHashCode();
            result = (result *397) ^ WriteNarrowestRealType.GetHashCode();
            // Instances that are equal under Equals produce equal results here, as hash-based
            // collections need. Changing a setting after an instance has been stored in such a
            // collection changes its hash.
            return result;
        }

        /// <summary>
        /// Returns a string representation of this object.
        /// </summary>
        [NotNull]
        public override string ToString()
        {
            // Double braces in the composite format produce literal braces. With RetrialDelay at
            // 10000, the text begins "{RetrialDelay=10000, UserIdentity=" and ends with the
            // endpoint selection policy's text and "}". It shows only three settings, and the COM
            // DisplayString returns the same text.
            return string.Format(CultureInfo.CurrentCulture, "{{RetrialDelay={0}, UserIdentity={1}, {2}}}", RetrialDelay, UserIdentity, EndpointSelectionPolicy);
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Returns a copy of this object.
        /// </summary>
        public override object Clone()
        {
            // ICloneable goes through DeepClone, so the result is a new UAClientSessionParameters
            // that also takes the GUI states of this instance.
            return DeepClone();
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> instance with all the
        /// data needed to serialize this instance.
        /// </summary>
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base class adds its entries to the same SerializationInfo first.
            // SerializationInfo throws when a name is added twice, so names added here must differ
            // from the base class's names.
            NoContract.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            // These literal keys form the persisted contract: the deserialization constructor
            // looks up exactly these strings, so renaming a property must leave its key unchanged.
            info.AddValue("AcknowledgedMessagesLimit", AcknowledgedMessagesLimit);
            info.AddValue("AllowEndpointDomainPrompt", AllowEndpointDomainPrompt);
            // Object-valued settings are added as objects, so the formatter writes them as part of
            // the object graph and their types must be serializable too.
            info.AddValue("CertificateAcceptancePolicy", CertificateAcceptancePolicy);
            info.AddValue("CheckAvailableSequenceNumbers", CheckAvailableSequenceNumbers);
            info.AddValue("CheckBrowseResults", CheckBrowseResults);
            info.AddValue("CheckEndpointDomain", CheckEndpointDomain);
            info.AddValue("CheckNotificationMessage", CheckNotificationMessage);
            info.AddValue("CheckSessionId", CheckSessionId);
            info.AddValue("CloseTimeout", CloseTimeout);
            // The enum is added boxed; the deserialization constructor reads it back with GetValue
            // and the enum type.
            info.AddValue("DiagnosticsMasks", DiagnosticsMasks);
            info.AddValue("EndpointDescriptionChecks", EndpointDescriptionChecks);
            info.AddValue("EndpointSelectionPolicy", EndpointSelectionPolicy);
            info.AddValue("EndpointSelectionTimeout", EndpointSelectionTimeout);
            info.AddValue("KeepAliveInterval", KeepAliveInterval);
            info.AddValue("KeepAliveIntervalDebug", KeepAliveIntervalDebug);
            info.AddValue("LocaleId", LocaleId);
            info.AddValue("MaximumReferencesPerBrowseNode", MaximumReferencesPerBrowseNode);
            info.AddValue("PendingMessagesLimit", PendingMessagesLimit);
            info.AddValue("RequireMatchingServerSoftwareCertificates", RequireMatchingServerSoftwareCertificates);
            info.AddValue("RequireNonEmptyServerSignature", RequireNonEmptyServerSignature);
            info.AddValue("RequireServerEndpointsMatchDiscovery", RequireServerEndpointsMatchDiscovery);
            info.AddValue("RequireTimestampsAsRequested", RequireTimestampsAsRequested);
            info.AddValue("RequireUniqueAuthenticationToken", RequireUniqueAuthenticationToken);
            info.AddValue("RequireUniqueServerNonce", RequireUniqueServerNonce);
            info.AddValue("RequireValidAuthenticationToken", RequireValidAuthenticationToken);
            info.AddValue("RequireValidServerNonce", RequireValidServerNonce);
            info.AddValue("RetrialDelay", RetrialDelay);
            info.AddValue("SanitizeReferenceDescriptions", SanitizeReferenceDescriptions);
            info.AddValue("SelectBestEndpoint", SelectBestEndpoint);
            info.AddValue("SessionConnectTimeout", SessionConnectTimeout);
            info.AddValue("SessionTimeout", SessionTimeout);
            // The double overload keeps the full double value; GetDouble restores it on the other
            // side.
            info.AddValue("ShortestAllowedRevisedSessionTimeout", ShortestAllowedRevisedSessionTimeout);
            info.AddValue("UpdateEndpointBeforeConnect", UpdateEndpointBeforeConnect);
            info.AddValue("UserIdentity", UserIdentity);
            info.AddValue("UserTokenSelectionPolicy", UserTokenSelectionPolicy);
            info.AddValue("WriteNarrowestIntegerType", WriteNarrowestIntegerType);
            info.AddValue("WriteNarrowestRealType", WriteNarrowestRealType);
        }

        #endregion

        #region _UAClientSessionParameters Members

        // Gives COM clients the ToString text as an interface property.
        string EasyOpc.UA.Engine.ComTypes._UAClientSessionParameters.DisplayString
        {
            get { return ToString(); }
        }

        // The cast to the base COM interface reaches that interface's StandardName implementation,
        // which this class does not declare itself. The getter also promises a non-null result.
        string EasyOpc.UA.Engine.ComTypes._UAClientSessionParameters.StandardName
        {
            get { ContractUtils.EnsuresNotNullResult<string>(); return ((BaseLib.ComTypes._Parameters)this).StandardName; }
            set { ((BaseLib.ComTypes._Parameters)this).StandardName = value; }
        }

        // COM clients get the same value as the managed LocaleId property.
        string EasyOpc.UA.Engine.ComTypes._UAClientSessionParameters.LocaleId
        {
            get { return LocaleId; }
            // Null coming from COM is stored as an empty string, so the managed setter's not-null
            // requirement holds. For example, null becomes "", while "de" passes through
            // unchanged.
            set { LocaleId = value ?? ""; }
        }

        // Forwards to object.GetType, so COM clients get the runtime type of the object, such as a
        // subclass type when it is called on a subclass instance.
        Type EasyOpc.UA.Engine.ComTypes._UAClientSessionParameters.GetType()
        {
            return base.GetType();
        }

        #endregion

        #region Private Instance Methods

        // Protected, and it requires a non-null argument; outside callers reach it through
        // Equals(object), which has already ruled out null and a differing runtime type. The &&
        // chain stops at the first setting that differs, and base.Equals(other) runs last, only
        // once all of this class's settings agree. LocaleId.Equals is ordinal and case-sensitive,
        // so "DE" and "de" are not equal.
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UAClientSessionParameters other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
            return
                AcknowledgedMessagesLimit.Equals(other.AcknowledgedMessagesLimit) &&
                AllowEndpointDomainPrompt.Equals(other.AllowEndpointDomainPrompt) &&
                CertificateAcceptancePolicy.Equals(other.CertificateAcceptancePolicy) &&
                CheckAvailableSequenceNumbers.Equals(other.CheckAvailableSequenceNumbers) &&
                CheckBrowseResults.Equals(other.CheckBrowseResults) &&
                CheckEndpointDomain.Equals(other.CheckEndpointDomain) &&
                CheckNotificationMessage.Equals(other.CheckNotificationMessage) &&
                CheckSessionId.Equals(other.CheckSessionId) &&
                CloseTimeout.Equals(other.CloseTimeout) &&
                DiagnosticsMasks.Equals(other.DiagnosticsMasks) &&
                EndpointDescriptionChecks.Equals(other.EndpointDescriptionChecks) &&
                EndpointSelectionPolicy.Equals(other.EndpointSelectionPolicy) &&
                EndpointSelectionTimeout.Equals(other.EndpointSelectionTimeout) &&
                KeepAliveInterval.Equals(other.KeepAliveInterval) &&
                KeepAliveIntervalDebug.Equals(other.KeepAliveIntervalDebug) &&
                LocaleId.Equals(other.LocaleId) &&
                MaximumReferencesPerBrowseNode.Equals(other.MaximumReferencesPerBrowseNode) &&
                PendingMessagesLimit.Equals(other.PendingMessagesLimit) &&
                RequireMatchingServerSoftwareCertificates.Equals(other.RequireMatchingServerSoftwareCertificates) &&
                RequireNonEmptyServerSignature.Equals(other.RequireNonEmptyServerSignature) &&
                RequireServerEndpointsMatchDiscovery.Equals(other.RequireServerEndpointsMatchDiscovery) &&
                RequireTimestampsAsRequested.Equals(other.RequireTimestampsAsRequested) &&
                RequireUniqueAuthenticationToken.Equals(other.RequireUniqueAuthenticationToken) &&
                RequireUniqueServerNonce.Equals(other.RequireUniqueServerNonce) &&
                RequireValidAuthenticationToken.Equals(other.RequireValidAuthenticationToken) &&
                RequireValidServerNonce.Equals(other.RequireValidServerNonce) &&
                RetrialDelay.Equals(other.RetrialDelay) &&
                SanitizeReferenceDescriptions.Equals(other.SanitizeReferenceDescriptions) &&
                SelectBestEndpoint.Equals(other.SelectBestEndpoint) &&
                SessionConnectTimeout.Equals(other.SessionConnectTimeout) &&
                SessionTimeout.Equals(other.SessionTimeout) &&
                ShortestAllowedRevisedSessionTimeout.Equals(other.ShortestAllowedRevisedSessionTimeout) &&
                UserTokenSelectionPolicy.Equals(other.UserTokenSelectionPolicy) &&
                UpdateEndpointBeforeConnect.Equals(other.UpdateEndpointBeforeConnect) &&
                Equals(UserIdentity, other.UserIdentity) &&
                WriteNarrowestIntegerType.Equals(other.WriteNarrowestIntegerType) &&
                WriteNarrowestRealType.Equals(other.WriteNarrowestRealType) &&
                base.Equals(other);
        }

        #endregion

        #region BaseConfiguration Members

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The reader has to be non-null, because every line below calls a method on it.
            NoContract.RequiresNotNull(reader, nameof(reader));
            // The base class reads its own elements first. An XmlReader only moves forward, so
            // this sequence must match WriteXmlElement element for element, and a new setting must
            // be added at the same position in both methods.
            base.ReadXmlElement(reader);
            // Each helper gets the element name, the namespace from XmlNs and a fallback value;
            // most fallbacks are the Default constants or the private Default properties.
            AcknowledgedMessagesLimit = reader.ReadElementContentAsIntWithDefault("AcknowledgedMessagesLimit", XmlNs, DefaultAcknowledgedMessagesLimit);
            AllowEndpointDomainPrompt = reader.ReadElementContentAsBooleanWithDefault("AllowEndpointDomainPrompt", XmlNs, DefaultAllowEndpointDomainPrompt);
            // Object-valued settings are read as nested XML, and a newly built default object is
            // passed as the fallback.
            CertificateAcceptancePolicy = reader.DeserializeWithDefault<UACertificateAcceptancePolicy>("CertificateAcceptancePolicy", XmlNs, DefaultCertificateAcceptancePolicy);
            CheckAvailableSequenceNumbers = reader.ReadElementContentAsBooleanWithDefault("CheckAvailableSequenceNumbers", XmlNs, DefaultCheckAvailableSequenceNumbers);
            CheckBrowseResults = reader.ReadElementContentAsBooleanWithDefault("CheckBrowseResults", XmlNs, DefaultCheckBrowseResults);
            CheckEndpointDomain = reader.ReadElementContentAsBooleanWithDefault("CheckEndpointDomain", XmlNs, DefaultCheckEndpointDomain);
            CheckNotificationMessage = reader.ReadElementContentAsBooleanWithDefault("CheckNotificationMessage", XmlNs, DefaultCheckNotificationMessage);
            CheckSessionId = reader.ReadElementContentAsBooleanWithDefault("CheckSessionId", XmlNs, DefaultCheckSessionId);
            CloseTimeout = reader.ReadElementContentAsIntWithDefault("CloseTimeout", XmlNs, DefaultCloseTimeout);
            // The enum reader is generic over UADiagnosticsMasks and receives
            // DefaultDiagnosticsMasks, which is None, as its fallback.
            DiagnosticsMasks = reader.ReadElementContentAsEnumWithDefault<UADiagnosticsMasks>("DiagnosticsMasks", XmlNs, DefaultDiagnosticsMasks);
            EndpointDescriptionChecks = reader.DeserializeWithDefault<UAEndpointDescriptionChecks>("EndpointDescriptionChecks", XmlNs, DefaultEndpointDescriptionChecks);
            EndpointSelectionPolicy = reader.DeserializeWithDefault<UAEndpointSelectionPolicy>("EndpointSelectionPolicy", XmlNs, DefaultEndpointSelectionPolicy);
            EndpointSelectionTimeout = reader.ReadElementContentAsIntWithDefault("EndpointSelectionTimeout", XmlNs, EndpointSelectionTimeout);
            KeepAliveInterval = reader.ReadElementContentAsIntWithDefault("KeepAliveInterval", XmlNs, DefaultKeepAliveInterval);
            KeepAliveIntervalDebug = reader.ReadElementContentAsIntWithDefault("KeepAliveIntervalDebug", XmlNs, DefaultKeepAliveIntervalDebug);
            // The value passes through the LocaleId setter, so the not-null requirement applies to
            // XML input as well; DefaultLocaleId is a non-null constant.
            LocaleId = reader.ReadElementContentAsStringWithDefault("LocaleId", XmlNs, DefaultLocaleId);
            MaximumReferencesPerBrowseNode = reader.ReadElementContentAsIntWithDefault("MaximumReferencesPerBrowseNode", XmlNs, MaximumReferencesPerBrowseNode);
            PendingMessagesLimit = reader.ReadElementContentAsIntWithDefault("PendingMessagesLimit", XmlNs, DefaultPendingMessagesLimit);
            RequireMatchingServerSoftwareCertificates = reader.ReadElementContentAsBooleanWithDefault("RequireMatchingServerSoftwareCertificates", XmlNs, DefaultRequireMatchingServerSoftwareCertificates);
            RequireNonEmptyServerSignature = reader.ReadElementContentAsBooleanWithDefault("RequireNonEmptyServerSignature", XmlNs, DefaultRequireNonEmptyServerSignature);
            RequireServerEndpointsMatchDiscovery = reader.ReadElementContentAsBooleanWithDefault("RequireServerEndpointsMatchDiscovery", XmlNs, DefaultRequireServerEndpointsMatchDiscovery);
            RequireTimestampsAsRequested = reader.ReadElementContentAsBooleanWithDefault("RequireTimestampsAsRequested", XmlNs, DefaultRequireTimestampsAsRequested);
            RequireUniqueAuthenticationToken = reader.ReadElementContentAsBooleanWithDefault("RequireUniqueAuthenticationToken", XmlNs, DefaultRequireUniqueAuthenticationToken);
            RequireUniqueServerNonce = reader.ReadElementContentAsBooleanWithDefault("RequireUniqueServerNonce", XmlNs, DefaultRequireUniqueServerNonce);
            RequireValidAuthenticationToken = reader.ReadElementContentAsBooleanWithDefault("RequireValidAuthenticationToken", XmlNs, DefaultRequireValidAuthenticationToken);
            RequireValidServerNonce = reader.ReadElementContentAsBooleanWithDefault("RequireValidServerNonce", XmlNs, DefaultRequireValidServerNonce);
            RetrialDelay = reader.ReadElementContentAsIntWithDefault("RetrialDelay", XmlNs, DefaultRetrialDelay);
            SanitizeReferenceDescriptions = reader.ReadElementContentAsBooleanWithDefault("SanitizeReferenceDescriptions", XmlNs, DefaultSanitizeReferenceDescriptions);
            SelectBestEndpoint = reader.ReadElementContentAsBooleanWithDefault("SelectBestEndpoint", XmlNs, DefaultSelectBestEndpoint);
            SessionConnectTimeout = reader.ReadElementContentAsIntWithDefault("SessionConnectTimeout", XmlNs, DefaultSessionConnectTimeout);
            SessionTimeout = reader.ReadElementContentAsIntWithDefault("SessionTimeout", XmlNs, DefaultSessionTimeout);
            // The double reader keeps ShortestAllowedRevisedSessionTimeout a double; its fallback
            // is DefaultShortestAllowedRevisedSessionTimeout, 0.0.
            ShortestAllowedRevisedSessionTimeout = reader.ReadElementContentAsDoubleWithDefault("ShortestAllowedRevisedSessionTimeout", XmlNs, DefaultShortestAllowedRevisedSessionTimeout);
            UpdateEndpointBeforeConnect = reader.ReadElementContentAsBooleanWithDefault("UpdateEndpointBeforeConnect", XmlNs, DefaultUpdateEndpointBeforeConnect);
            // UserIdentity and UserTokenSelectionPolicy are read one after another, in the same
            // order WriteXmlElement writes them.
            UserIdentity = reader.DeserializeWithDefault<UserIdentity>("UserIdentity", XmlNs, DefaultUserIdentity);
            UserTokenSelectionPolicy = reader.DeserializeWithDefault<TokenSelectionPolicy>("UserTokenSelectionPolicy", XmlNs, DefaultUserTokenSelectionPolicy);
            WriteNarrowestIntegerType = reader.ReadElementContentAsBooleanWithDefault("WriteNarrowestIntegerType", XmlNs, DefaultWriteNarrowestIntegerType);
            WriteNarrowestRealType = reader.ReadElementContentAsBooleanWithDefault("WriteNarrowestRealType", XmlNs, DefaultWriteNarrowestRealType);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // The writer has to be non-null, because every line below calls a method on it.
            NoContract.RequiresNotNull(writer, nameof(writer));
            // The base class writes its elements first, which matches the order in which
            // ReadXmlElement consumes them.
            base.WriteXmlElement(writer);
            // Each helper gets the element name, the namespace, the current value and the default,
            // in the same sequence that ReadXmlElement reads.
            writer.WriteElementStringAsIntWithDefault("AcknowledgedMessagesLimit", XmlNs, AcknowledgedMessagesLimit, DefaultAcknowledgedMessagesLimit);
            writer.WriteElementStringAsBooleanWithDefault("AllowEndpointDomainPrompt", XmlNs, AllowEndpointDomainPrompt, DefaultAllowEndpointDomainPrompt);
            // Object-valued settings are written as nested XML; the default passed here is a newly
            // built instance from the private Default property.
            writer.SerializeWithDefault<UACertificateAcceptancePolicy>("CertificateAcceptancePolicy", XmlNs, CertificateAcceptancePolicy, DefaultCertificateAcceptancePolicy);
            writer.WriteElementStringAsBooleanWithDefault("CheckAvailableSequenceNumbers", XmlNs, CheckAvailableSequenceNumbers, DefaultCheckAvailableSequenceNumbers);
            writer.WriteElementStringAsBooleanWithDefault("CheckBrowseResults", XmlNs, CheckBrowseResults, DefaultCheckBrowseResults);
            writer.WriteElementStringAsBooleanWithDefault("CheckEndpointDomain", XmlNs, CheckEndpointDomain, DefaultCheckEndpointDomain);
            writer.WriteElementStringAsBooleanWithDefault("CheckNotificationMessage", XmlNs, CheckNotificationMessage, DefaultCheckNotificationMessage);
            writer.WriteElementStringAsBooleanWithDefault("CheckSessionId", XmlNs, CheckSessionId, DefaultCheckSessionId);
            writer.WriteElementStringAsIntWithDefault("CloseTimeout", XmlNs, CloseTimeout, DefaultCloseTimeout);
            writer.WriteElementStringAsEnumWithDefault("DiagnosticsMasks", XmlNs, DiagnosticsMasks, DefaultDiagnosticsMasks);
            writer.SerializeWithDefault<UAEndpointDescriptionChecks>("EndpointDescriptionChecks", XmlNs, EndpointDescriptionChecks, DefaultEndpointDescriptionChecks);
            writer.SerializeWithDefault<UAEndpointSelectionPolicy>("EndpointSelectionPolicy", XmlNs, EndpointSelectionPolicy, DefaultEndpointSelectionPolicy);
            writer.WriteElementStringAsIntWithDefault("EndpointSelectionTimeout", XmlNs, EndpointSelectionTimeout, DefaultEndpointSelectionTimeout);
            writer.WriteElementStringAsIntWithDefault("KeepAliveInterval", XmlNs, KeepAliveInterval, DefaultKeepAliveInterval);
            writer.WriteElementStringAsIntWithDefault("KeepAliveIntervalDebug", XmlNs, KeepAliveIntervalDebug, DefaultKeepAliveIntervalDebug);
            // The string helper gets LocaleId and DefaultLocaleId, and the element name matches
            // the one ReadXmlElement looks for.
            writer.WriteElementStringWithDefault("LocaleId", XmlNs, LocaleId, DefaultLocaleId);
            writer.WriteElementStringAsIntWithDefault("MaximumReferencesPerBrowseNode", XmlNs, MaximumReferencesPerBrowseNode, DefaultMaximumReferencesPerBrowseNode);
            writer.WriteElementStringAsIntWithDefault("PendingMessagesLimit", XmlNs, PendingMessagesLimit, DefaultPendingMessagesLimit);
            writer.WriteElementStringAsBooleanWithDefault("RequireMatchingServerSoftwareCertificates", XmlNs, RequireMatchingServerSoftwareCertificates, DefaultRequireMatchingServerSoftwareCertificates);
            writer.WriteElementStringAsBooleanWithDefault("RequireNonEmptyServerSignature", XmlNs, RequireNonEmptyServerSignature, DefaultRequireNonEmptyServerSignature);
            writer.WriteElementStringAsBooleanWithDefault("RequireServerEndpointsMatchDiscovery", XmlNs, RequireServerEndpointsMatchDiscovery, DefaultRequireServerEndpointsMatchDiscovery);
            writer.WriteElementStringAsBooleanWithDefault("RequireTimestampsAsRequested", XmlNs, RequireTimestampsAsRequested, DefaultRequireTimestampsAsRequested);
            writer.WriteElementStringAsBooleanWithDefault("RequireUniqueAuthenticationToken", XmlNs, RequireUniqueAuthenticationToken, DefaultRequireUniqueAuthenticationToken);
            writer.WriteElementStringAsBooleanWithDefault("RequireUniqueServerNonce", XmlNs, RequireUniqueServerNonce, DefaultRequireUniqueServerNonce);
            writer.WriteElementStringAsBooleanWithDefault("RequireValidAuthenticationToken", XmlNs, RequireValidAuthenticationToken, DefaultRequireValidAuthenticationToken);
            writer.WriteElementStringAsBooleanWithDefault("RequireValidServerNonce", XmlNs, RequireValidServerNonce, DefaultRequireValidServerNonce);
            writer.WriteElementStringAsIntWithDefault("RetrialDelay", XmlNs, RetrialDelay, DefaultRetrialDelay);
            writer.WriteElementStringAsBooleanWithDefault("SanitizeReferenceDescriptions", XmlNs, SanitizeReferenceDescriptions, DefaultSanitizeReferenceDescriptions);
            writer.WriteElementStringAsBooleanWithDefault("SelectBestEndpoint", XmlNs, SelectBestEndpoint, DefaultSelectBestEndpoint);
            writer.WriteElementStringAsIntWithDefault("SessionConnectTimeout", XmlNs, SessionConnectTimeout, DefaultSessionConnectTimeout);
            writer.WriteElementStringAsIntWithDefault("SessionTimeout", XmlNs, SessionTimeout, DefaultSessionTimeout);
            // Written with the double helper, which matches the double reader in ReadXmlElement.
            writer.WriteElementStringAsDoubleWithDefault("ShortestAllowedRevisedSessionTimeout", XmlNs, ShortestAllowedRevisedSessionTimeout, DefaultShortestAllowedRevisedSessionTimeout);
            writer.WriteElementStringAsBooleanWithDefault("UpdateEndpointBeforeConnect", XmlNs, UpdateEndpointBeforeConnect, DefaultUpdateEndpointBeforeConnect);
            // UserIdentity is written before UserTokenSelectionPolicy, matching the read order.
            writer.SerializeWithDefault<UserIdentity>("UserIdentity", XmlNs, UserIdentity, DefaultUserIdentity);
            writer.SerializeWithDefault<TokenSelectionPolicy>("UserTokenSelectionPolicy", XmlNs, UserTokenSelectionPolicy, DefaultUserTokenSelectionPolicy);
            writer.WriteElementStringAsBooleanWithDefault("WriteNarrowestIntegerType", XmlNs, WriteNarrowestIntegerType, DefaultWriteNarrowestIntegerType);
            writer.WriteElementStringAsBooleanWithDefault("WriteNarrowestRealType", XmlNs, WriteNarrowestRealType, DefaultWriteNarrowestRealType);
        }

        #endregion

        #region Private Instance Properties

        // Internal, so it is absent from the COM interface and from property designers, which show
        // public properties only. It still takes part in copying, Equals, GetHashCode and both
        // persistence forms, and the object invariant requires it to be non-null.
        [NotNull]
        internal TokenSelectionPolicy UserTokenSelectionPolicy
        {
            [Pure]
            [JetBrains.Annotations.Pure]
            get { return ob; }
            set { ob = value; }
        }

        // The XML namespace for every element this class reads and writes. Elements are matched by
        // name and namespace, so changing this string would stop ReadXmlElement from finding
        // elements written under the old value.
        [NotNull]
        private string XmlNs
        {
            get { ContractUtils.EnsuresNotNullResult<string>(); return "http://brivinex.example/UAClientSessionParameters/2014/01"; }
        }

         #endregion

        #region Private Instance Methods

        [NotNull]
        private UAClientSessionParameters DeepClone()
        {
            // Promises a non-null result.
            ContractUtils.EnsuresNotNullResult<UAClientSessionParameters>();
            // Built through the default constructor, so Reset runs first and the object
            // initializer then assigns each setting from this instance through its property.
            var result =
                new UAClientSessionParameters
                {
                    AcknowledgedMessagesLimit = AcknowledgedMessagesLimit,
                    AllowEndpointDomainPrompt = AllowEndpointDomainPrompt,
                    CertificateAcceptancePolicy = CertificateAcceptancePolicy,
                    CheckAvailableSequenceNumbers = CheckAvailableSequenceNumbers,
                    CheckBrowseResults = CheckBrowseResults,
                    CheckEndpointDomain = CheckEndpointDomain,
                    CheckNotificationMessage = CheckNotificationMessage,
                    CheckSessionId = CheckSessionId,
                    CloseTimeout = CloseTimeout,
                    DiagnosticsMasks = DiagnosticsMasks,
                    EndpointDescriptionChecks = EndpointDescriptionChecks,
                    EndpointSelectionPolicy = EndpointSelectionPolicy,
                    EndpointSelectionTimeout = EndpointSelectionTimeout,
                    KeepAliveInterval = KeepAliveInterval,
                    KeepAliveIntervalDebug = KeepAliveIntervalDebug,
                    LocaleId = LocaleId,
                    MaximumReferencesPerBrowseNode = MaximumReferencesPerBrowseNode,
                    PendingMessagesLimit = PendingMessagesLimit,
                    RequireMatchingServerSoftwareCertificates = RequireMatchingServerSoftwareCertificates,
                    RequireNonEmptyServerSignature = RequireNonEmptyServerSignature,
                    RequireServerEndpointsMatchDiscovery = RequireServerEndpointsMatchDiscovery,
                    RequireTimestampsAsRequested = RequireTimestampsAsRequested,
                    RequireUniqueAuthenticationToken = RequireUniqueAuthenticationToken,
                    RequireUniqueServerNonce = RequireUniqueServerNonce,
                    RequireValidAuthenticationToken = RequireValidAuthenticationToken,
                    RequireValidServerNonce = RequireValidServerNonce,
                    RetrialDelay = RetrialDelay,
                    SanitizeReferenceDescriptions = SanitizeReferenceDescriptions,
                    SelectBestEndpoint = SelectBestEndpoint,
                    SessionConnectTimeout = SessionConnectTimeout,
                    SessionTimeout = SessionTimeout,
                    ShortestAllowedRevisedSessionTimeout = ShortestAllowedRevisedSessionTimeout,
                    UserTokenSelectionPolicy = UserTokenSelectionPolicy,
                    UpdateEndpointBeforeConnect = UpdateEndpointBeforeConnect,
                    UserIdentity = UserIdentity,
                    WriteNarrowestIntegerType = WriteNarrowestIntegerType,
                    WriteNarrowestRealType = WriteNarrowestRealType,
                };
            // Once the settings are in place, SetGuiStates is called with this instance as its
            // argument, and the finished copy is returned.
            result.SetGuiStates(this);
            return result;
        }

        // When Code Contracts runtime checking is enabled, these conditions are checked at the end
        // of public methods; _localeId and UserTokenSelectionPolicy are the two members that must
        // stay non-null.
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_localeId != null);
            Contract.Invariant(UserTokenSelectionPolicy != null);
        }

        // The component model finds this by the ResetPropertyName naming convention, so a
        // designer's reset command for CertificateAcceptancePolicy calls it and installs a new
        // default policy object.
        private void ResetCertificateAcceptancePolicy()
        {
            CertificateAcceptancePolicy = DefaultCertificateAcceptancePolicy;
        }

        // Compares the current policy with a newly built default on every call; designers
        // serialize the property only when this returns true.
        private bool ShouldSerializeCertificateAcceptancePolicy()
        {
            return CertificateAcceptancePolicy != DefaultCertificateAcceptancePolicy;
        }

        // Found by the same naming convention; it installs a new default
        // EndpointDescriptionChecks.
        private void ResetEndpointDescriptionChecks()
        {
            EndpointDescriptionChecks = DefaultEndpointDescriptionChecks;
        }

        // Compares with a newly built default EndpointDescriptionChecks to decide whether
        // designers write the property.
        private bool ShouldSerializeEndpointDescriptionChecks()
        {
            return EndpointDescriptionChecks != DefaultEndpointDescriptionChecks;
        }

        // Found by the naming convention for EndpointSelectionPolicy, and it replaces the current
        // policy with a new default one.
        private void ResetEndpointSelectionPolicy()
        {
            EndpointSelectionPolicy = DefaultEndpointSelectionPolicy;
        }

        // Compares with a newly built default EndpointSelectionPolicy to decide whether designers
        // write the property.
        private bool ShouldSerializeEndpointSelectionPolicy()
        {
            return EndpointSelectionPolicy != DefaultEndpointSelectionPolicy;
        }

        // Found by the naming convention for UserIdentity, and it installs a new default
        // UserIdentity.
        private void ResetUserIdentity()
        {
            UserIdentity = DefaultUserIdentity;
        }

        // Compares with a newly built default UserIdentity to decide whether designers write the
        // property.
        private bool ShouldSerializeUserIdentity()
        {
            return UserIdentity != DefaultUserIdentity;
        }

        private void ResetTokenSelectionPolicy()
        {
            // Assigns a new default TokenSelectionPolicy to UserTokenSelectionPolicy, which keeps
            // the object invariant's non-null requirement.
            UserTokenSelectionPolicy = DefaultUserTokenSelectionPolicy;
        }

        private bool ShouldSerializeTokenSelectionPolicy()
        {
            return UserTokenSelectionPolicy != DefaultUserTokenSelectionPolicy;
        }

        #endregion
    }
}
