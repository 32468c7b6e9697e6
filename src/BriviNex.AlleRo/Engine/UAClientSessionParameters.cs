using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.IdentityModel.Subject;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.EasyOpc.UA.Engine
{
	#region Parameters class
    /// <summary>
	/// Contains parameters that influence the behavior of the component on the session level.
	/// </summary>
	[System.ComponentModel.Description("Contains parameters that influence the behavior of the component on the session level.")]
    [BriviNex.BaseLib.Annotations.Designable]
    [System.ComponentModel.DisplayName("OPC-UA Client Session Parameters")]
    [System.Runtime.InteropServices.Guid("088E204B-29F9-4336-BB86-3270673DC5CD")]
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(ComTypes._UAClientSessionParameters))]
	[ComVisible(true)]
    
	[Instances("BriviNex.EasyOpcFactory.UA.Engine.UAClientSessionParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Instances(typeof(UAClientSessionParameters))]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class UAClientSessionParameters: Parameters, ComTypes._UAClientSessionParameters
	{
		#region Default values of properties

        /// <summary>
        /// Maximum number of acknowledged sequence numbers kept on the client.
        /// </summary>
        public const int DefaultAcknowledgedMessagesLimit = 100;

        /// <summary>
        /// Determines whether the component can interact with the user when checking the host name in the endpoint URL with the domain names in the server certificate.
        /// </summary>
        public const bool DefaultAllowEndpointDomainPrompt = true;

        /// <summary>
        /// Determines whether the component will always attempt to select the best endpoint before creating the session.
        /// </summary>
        public const bool DefaultAlwaysPreselectEndpoint = false;

        /// <summary>
        /// Check the available sequence numbers in the Publish or Republish response.
        /// </summary>
        public const bool DefaultCheckAvailableSequenceNumbers = false;

        /// <summary>
        /// Check that browse results have a good status.
        /// </summary>
        public const bool DefaultCheckBrowseResults = false;

        /// <summary>
        /// Check that the host name in the endpoint URL matches with the domain names in the server certificate.
        /// </summary>
        public const bool DefaultCheckEndpointDomain = false;

        /// <summary>
        /// Check the notification message in Publish or Republish responses.
        /// </summary>
        public const bool DefaultCheckNotificationMessage = false;

        /// <summary>
        /// Check the session ID.
        /// </summary>
        public const bool DefaultCheckSessionId = false;

        /// <summary>
        /// A timeout for closing the session (in milliseconds).
        /// </summary>
        public const int DefaultCloseTimeout = 10000;

        /// <summary>
        /// The types of vendor-specific diagnostics to be returned by the server in the responses.
        /// </summary>
        public const UADiagnosticsMasks DefaultDiagnosticsMasks = UADiagnosticsMasks.None;

        /// <summary>
        /// A timeout for endpoint selection (in milliseconds).
        /// </summary>
        public const int DefaultEndpointSelectionTimeout = 30000;

        /// <summary>
        /// How frequently the server is pinged to see if communication is still working (in milliseconds).
        /// </summary>
        public const int DefaultKeepAliveInterval = 5000;

        /// <summary>
        /// Keep alive interval used when a debugger is attached (in milliseconds).
        /// </summary>
        public const int DefaultKeepAliveIntervalDebug = 24 * 60 * 60 * 1000;

        /// <summary>
        /// Locale id to be used by the server for localized strings.
        /// </summary>
        public const string DefaultLocaleId = "";

        /// <summary>
        /// Maximum of references the server has to return per browse node, or zero for no limitation.
        /// </summary>
        public const int DefaultMaximumReferencesPerBrowseNode = 0;

        /// <summary>
        /// Timeout used when sending requests (in milliseconds).
        /// </summary>
        public const int DefaultOperationTimeout = 120000;

        /// <summary>
        /// Maximum number of messages kept that are not OK to receive again.
        /// </summary>
        public const int DefaultPendingMessagesLimit = 100;

        /// <summary>
        /// Determines for how long it is possible to reuse a previously preselected endpoint.
        /// </summary>
        public const int DefaultPreselectedEndpointValidityPeriod = 60000;

        /// <summary>
        /// Enforces that the server must provide software certificates matching the product URIs.
        /// </summary>
        public const bool DefaultRequireMatchingServerSoftwareCertificates = false;

        /// <summary>
        /// Enforce that the server returns a non-empty signature.
        /// </summary>
        public const bool DefaultRequireNonEmptyServerSignature = false;

        /// <summary>
        /// Enforce that the endpoints returned by the server when creating a session match those returned from the discovery endpoint.
        /// </summary>
        public const bool DefaultRequireServerEndpointsMatchDiscovery = false;

        /// <summary>
        /// Enforce that the server provides the source and/or server timestamps as requested.
        /// </summary>
        public const bool DefaultRequireTimestampsAsRequested = false;

        /// <summary>
        /// Enforce that the server provides a unique authentication token.
        /// </summary>
        public const bool DefaultRequireUniqueAuthenticationToken = false;

        /// <summary>
        /// Enforce that the server provides a unique server nonce.
        /// </summary>
        public const bool DefaultRequireUniqueServerNonce = false;

        /// <summary>
        /// Enforce that the server provides a valid authentication token.
        /// </summary>
        public const bool DefaultRequireValidAuthenticationToken = false;

        /// <summary>
        /// Enforce that the server provides a valid server nonce.
        /// </summary>
        public const bool DefaultRequireValidServerNonce = false;

        /// <summary>
        /// A delay before the component will try to reconnect the session (in milliseconds).
        /// </summary>
        public const int DefaultRetrialDelay = 10000;

        /// <summary>
        /// Sanitize the reference descriptions (from browsing).
        /// </summary>
        public const bool DefaultSanitizeReferenceDescriptions = false;

        /// <summary>
        /// A session connect timeout (in milliseconds).
        /// </summary>
        public const int DefaultSessionConnectTimeout = 60000;

        /// <summary>
        /// A session timeout (in milliseconds).
        /// </summary>
        public const int DefaultSessionTimeout = 60000;

        /// <summary>
        /// A session timeout used when a debugger is attached (in milliseconds).
        /// </summary>
        public const int DefaultSessionTimeoutDebug = 10 * 60 * 1000;

        /// <summary>
        /// Shortest allowed revised session timeout (in milliseconds).
        /// </summary>
        public const double DefaultShortestAllowedRevisedSessionTimeout = 0;

        /// <summary>
        /// Whether to update the endpoint description with information from the server's discovery endpoint.
        /// </summary>
        public const bool DefaultUpdateEndpointBeforeConnect = false;

        /// <summary>
        /// When writing to nodes of OPC UA data type Integer or UInteger and the type is not given explicitly, use the narrowest type available.
        /// </summary>
        public const bool DefaultWriteNarrowestIntegerType = true;

        /// <summary>
        /// When writing to nodes of OPC UA data type Number and the type is not given explicitly, use the narrowest type available.
        /// </summary>
        public const bool DefaultWriteNarrowestRealType = false;

        #endregion

        #region Fields

		private bool _allowEndpointDomainPrompt;
		private bool _alwaysPreselectEndpoint;
		private bool _checkAvailableSequenceNumbers;
		private bool _checkBrowseResults;
		private bool _checkEndpointDomain;
		private bool _checkNotificationMessage;
		private bool _checkSessionId;
		private UADiagnosticsMasks _diagnosticsMasks;
		private bool _requireMatchingServerSoftwareCertificates;
		private bool _requireNonEmptyServerSignature;
		private bool _requireServerEndpointsMatchDiscovery;
		private bool _requireTimestampsAsRequested;
		private bool _requireUniqueAuthenticationToken;
		private bool _requireUniqueServerNonce;
		private bool _requireValidAuthenticationToken;
		private bool _requireValidServerNonce;
		private bool _sanitizeReferenceDescriptions;
		private bool _updateEndpointBeforeConnect;
		private bool _writeNarrowestIntegerType;
		private bool _writeNarrowestRealType;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _acknowledgedMessagesLimit;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _closeTimeout;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private UAEndpointDescriptionChecks _endpointDescriptionChecks;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private UAEndpointSelectionPolicy _endpointSelectionPolicy;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _endpointSelectionTimeout;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _keepAliveInterval;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _keepAliveIntervalDebug;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private string _localeId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _maximumReferencesPerBrowseNode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _operationTimeout;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _pendingMessagesLimit;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _preselectedEndpointValidityPeriod;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _retrialDelay;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _sessionConnectTimeout;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _sessionTimeout;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _sessionTimeoutDebug;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double _shortestAllowedRevisedSessionTimeout;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private UserIdentityInfo _userIdentityInfo;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private TokenSelectionPolicy _userTokenSelectionPolicy;

		#endregion

		#region Constructor and factory

        /// <summary>
        /// Default constructor.
        /// </summary>
        [ThrowsNothing]
        public UAClientSessionParameters()
		{
            Reset();
		}

        /// <summary>
        /// Constructor with cloning.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public UAClientSessionParameters([NotNull] UAClientSessionParameters clientSessionParameters)
            : base(Always.PassThroughNonNull(clientSessionParameters, "clientSessionParameters"))
		{
            // Check argument
            Always.RequiresNotNull(clientSessionParameters, "clientSessionParameters");

            // Properties
            AcknowledgedMessagesLimit = clientSessionParameters.AcknowledgedMessagesLimit;
            AllowEndpointDomainPrompt = clientSessionParameters.AllowEndpointDomainPrompt;
            AlwaysPreselectEndpoint = clientSessionParameters.AlwaysPreselectEndpoint;
            CheckAvailableSequenceNumbers = clientSessionParameters.CheckAvailableSequenceNumbers;
            CheckBrowseResults = clientSessionParameters.CheckBrowseResults;
            CheckEndpointDomain = clientSessionParameters.CheckEndpointDomain;
            CheckNotificationMessage = clientSessionParameters.CheckNotificationMessage;
            CheckSessionId = clientSessionParameters.CheckSessionId;
            CloseTimeout = clientSessionParameters.CloseTimeout;
            DiagnosticsMasks = clientSessionParameters.DiagnosticsMasks;
            _endpointDescriptionChecks = new UAEndpointDescriptionChecks(clientSessionParameters.EndpointDescriptionChecks);
            _endpointSelectionPolicy = new UAEndpointSelectionPolicy(clientSessionParameters.EndpointSelectionPolicy);
            EndpointSelectionTimeout = clientSessionParameters.EndpointSelectionTimeout;
            KeepAliveInterval = clientSessionParameters.KeepAliveInterval;
            KeepAliveIntervalDebug = clientSessionParameters.KeepAliveIntervalDebug;
            _localeId = clientSessionParameters.LocaleId;
            MaximumReferencesPerBrowseNode = clientSessionParameters.MaximumReferencesPerBrowseNode;
            OperationTimeout = clientSessionParameters.OperationTimeout;
            PendingMessagesLimit = clientSessionParameters.PendingMessagesLimit;
            PreselectedEndpointValidityPeriod = clientSessionParameters.PreselectedEndpointValidityPeriod;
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
            SessionConnectTimeout = clientSessionParameters.SessionConnectTimeout;
            SessionTimeout = clientSessionParameters.SessionTimeout;
            SessionTimeoutDebug = clientSessionParameters.SessionTimeoutDebug;
            ShortestAllowedRevisedSessionTimeout = clientSessionParameters.ShortestAllowedRevisedSessionTimeout;
            UpdateEndpointBeforeConnect = clientSessionParameters.UpdateEndpointBeforeConnect;
            _userIdentityInfo = new UserIdentityInfo(clientSessionParameters.UserIdentityInfo);
            _userTokenSelectionPolicy = new TokenSelectionPolicy(clientSessionParameters.UserTokenSelectionPolicy);
            WriteNarrowestIntegerType = clientSessionParameters.WriteNarrowestIntegerType;
            WriteNarrowestRealType = clientSessionParameters.WriteNarrowestRealType;
		}

#if FRAMEWORK_XML_SERIALIZATION || FRAMEWORK_BINARY_SERIALIZATION

#if FRAMEWORK_BINARY_SERIALIZATION
        /// <summary>
        /// Constructor for deserialization.
        /// </summary>
        [Throws(typeof(ArgumentNullException), typeof(SerializationException))]
        protected UAClientSessionParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, "info"), context)
        {
            AcknowledgedMessagesLimit = info.GetInt32("AcknowledgedMessagesLimit");
            AllowEndpointDomainPrompt = info.GetBoolean("AllowEndpointDomainPrompt");
            AlwaysPreselectEndpoint = info.GetBoolean("AlwaysPreselectEndpoint");
            CheckAvailableSequenceNumbers = info.GetBoolean("CheckAvailableSequenceNumbers");
            CheckBrowseResults = info.GetBoolean("CheckBrowseResults");
            CheckEndpointDomain = info.GetBoolean("CheckEndpointDomain");
            CheckNotificationMessage = info.GetBoolean("CheckNotificationMessage");
            CheckSessionId = info.GetBoolean("CheckSessionId");
            CloseTimeout = info.GetInt32("CloseTimeout");
            DiagnosticsMasks = info.GetObject<UADiagnosticsMasks>("DiagnosticsMasks");
            _endpointDescriptionChecks = info.GetObjectNotNull<UAEndpointDescriptionChecks>("EndpointDescriptionChecks");
            _endpointSelectionPolicy = info.GetObjectNotNull<UAEndpointSelectionPolicy>("EndpointSelectionPolicy");
            EndpointSelectionTimeout = info.GetInt32("EndpointSelectionTimeout");
            KeepAliveInterval = info.GetInt32("KeepAliveInterval");
            KeepAliveIntervalDebug = info.GetInt32("KeepAliveIntervalDebug");
            _localeId = info.GetStringNotNull("LocaleId");
            MaximumReferencesPerBrowseNode = info.GetInt32("MaximumReferencesPerBrowseNode");
            OperationTimeout = info.GetInt32("OperationTimeout");
            PendingMessagesLimit = info.GetInt32("PendingMessagesLimit");
            PreselectedEndpointValidityPeriod = info.GetInt32("PreselectedEndpointValidityPeriod");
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
            SessionConnectTimeout = info.GetInt32("SessionConnectTimeout");
            SessionTimeout = info.GetInt32("SessionTimeout");
            SessionTimeoutDebug = info.GetInt32("SessionTimeoutDebug");
            ShortestAllowedRevisedSessionTimeout = info.GetDouble("ShortestAllowedRevisedSessionTimeout");
            UpdateEndpointBeforeConnect = info.GetBoolean("UpdateEndpointBeforeConnect");
            _userIdentityInfo = info.GetObjectNotNull<UserIdentityInfo>("UserIdentityInfo");
            _userTokenSelectionPolicy = info.GetObjectNotNull<TokenSelectionPolicy>("UserTokenSelectionPolicy");
            WriteNarrowestIntegerType = info.GetBoolean("WriteNarrowestIntegerType");
            WriteNarrowestRealType = info.GetBoolean("WriteNarrowestRealType");
        }
#endif // FRAMEWORK_BINARY_SERIALIZATION
#endif // FRAMEWORK_XML_SERIALIZATION || FRAMEWORK_BINARY_SERIALIZATION

        #endregion

        #region Comparison operators

        /// <summary>
        /// Implements operator <c>==</c>.
        /// </summary>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] UAClientSessionParameters left, [CanBeNull] UAClientSessionParameters right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Implements operator <c>!=</c>.
        /// </summary>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UAClientSessionParameters left, [CanBeNull] UAClientSessionParameters right)
        {
            return ! Equals(left, right);
        }

        #endregion

        #region Public properties
#pragma warning disable 1591 // Ignore missing XML comment for publicly visible type or member


		#region Overridden properties


		#endregion


        #region Properties (other)

        /// <summary>
        /// A default ...
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAClientSessionParameters Default
        {
            [ThrowsNothing]
            get { return new UAClientSessionParameters(); }
        }


        /// <summary>
        /// A default ...
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private static UAEndpointDescriptionChecks DefaultEndpointDescriptionChecks
        {
            [ThrowsNothing]
            get { return UAEndpointDescriptionChecks.Default; }
        }

        /// <summary>
        /// A default ...
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private static UAEndpointSelectionPolicy DefaultEndpointSelectionPolicy
        {
            [ThrowsNothing]
            get { return UAEndpointSelectionPolicy.Default; }
        }

        /// <summary>
        /// A default ...
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private static TokenSelectionPolicy DefaultUserTokenSelectionPolicy
        {
            [ThrowsNothing]
            get { return TokenSelectionPolicy.Default; }
        }

        /// <summary>
        /// A default ...
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private static UserIdentityInfo DefaultUserIdentityInfo
        {
            [ThrowsNothing]
            get { return UserIdentityInfo.Empty; }
        }


        /// <summary>
        ///  Maximum number of acknowledged sequence numbers kept on the client.
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultAcknowledgedMessagesLimit)]
        [System.ComponentModel.Description("Maximum number of acknowledged sequence numbers kept on the client.")]
        [System.ComponentModel.DisplayName("Acknowledged Messages Limit")]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(0, int.MaxValue)]
        public int AcknowledgedMessagesLimit
        {
            [Pure, ThrowsNothing]
            get { return _acknowledgedMessagesLimit; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, "value");
                _acknowledgedMessagesLimit = value;
            }
        }

        /// <summary>
        /// Determines whether the component can interact with the user when checking the host name in the endpoint URL with the domain names in the server certificate.
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultAllowEndpointDomainPrompt)]
        [System.ComponentModel.Description("Determines whether the component can interact with the user when checking the host name in the endpoint URL with the domain names in the server certificate.")]
        [System.ComponentModel.DisplayName("Allow Endpoint Domain Prompt")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool AllowEndpointDomainPrompt
        {
            [Pure]
            get { return _allowEndpointDomainPrompt; }
            set { _allowEndpointDomainPrompt = value; }
        }

        /// <summary>
        /// Determines whether the component will always attempt to select the best endpoint before creating the session.
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultAlwaysPreselectEndpoint)]
        [System.ComponentModel.Description("Determines whether the component will always attempt to select the best endpoint before creating the session.")]
        [System.ComponentModel.DisplayName("Always Preselect Endpoint")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool AlwaysPreselectEndpoint
        {
            [Pure]
            get { return _alwaysPreselectEndpoint; }
            set { _alwaysPreselectEndpoint = value; }
        }

        /// <summary>
        /// Check the available sequence numbers in the Publish or Republish response.
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultCheckAvailableSequenceNumbers)]
        [System.ComponentModel.Description("Check the available sequence numbers in the Publish or Republish response.")]
        [System.ComponentModel.DisplayName("Check Available Sequence Numbers")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool CheckAvailableSequenceNumbers
        {
            [Pure]
            get { return _checkAvailableSequenceNumbers; }
            set { _checkAvailableSequenceNumbers = value; }
        }

        /// <summary>
        /// Check that browse results have a good status.
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultCheckBrowseResults)]
        [System.ComponentModel.Description("Check that browse results have a good status.")]
        [System.ComponentModel.DisplayName("Check Browse Results")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool CheckBrowseResults
        {
            [Pure]
            get { return _checkBrowseResults; }
            set { _checkBrowseResults = value; }
        }

        /// <summary>
        /// Check that the host name in the endpoint URL matches with the domain names in the server certificate.
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultCheckEndpointDomain)]
        [System.ComponentModel.Description("Check that the host name in the endpoint URL matches with the domain names in the server certificate.")]
        [System.ComponentModel.DisplayName("Check Endpoint Domain")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool CheckEndpointDomain
        {
            [Pure]
            get { return _checkEndpointDomain; }
            set { _checkEndpointDomain = value; }
        }

        /// <summary>
        /// Check the notification message in Publish or Republish responses.
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultCheckNotificationMessage)]
        [System.ComponentModel.Description("Check the notification message in Publish or Republish responses.")]
        [System.ComponentModel.DisplayName("Check Notification Message")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool CheckNotificationMessage
        {
            [Pure]
            get { return _checkNotificationMessage; }
            set { _checkNotificationMessage = value; }
        }

        /// <summary>
        /// Check the session ID.
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultCheckSessionId)]
        [System.ComponentModel.Description("Check the session ID.")]
        [System.ComponentModel.DisplayName("Check Session ID")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool CheckSessionId
        {
            [Pure]
            get { return _checkSessionId; }
            set { _checkSessionId = value; }
        }

        /// <summary>
        /// A timeout for closing the session (in milliseconds).
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultCloseTimeout)]
        [System.ComponentModel.Description("A timeout for closing the session (in milliseconds).")]
        [System.ComponentModel.DisplayName("Close Timeout")]
        [Editor("BriviNex.BaseLib.Forms.Design.NonZeroMillisecondsInt32Editor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [UnitOfMeasure("ms")]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(1, int.MaxValue)]
        public int CloseTimeout
        {
            [Pure, ThrowsNothing]
            get { return _closeTimeout; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value > 0, "value");
                _closeTimeout = value;
            }
        }

        /// <summary>
        /// The types of vendor-specific diagnostics to be returned by the server in the responses.
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultDiagnosticsMasks)]
        [System.ComponentModel.Description("The types of vendor-specific diagnostics to be returned by the server in the responses.")]
        [System.ComponentModel.DisplayName("Diagnostics Masks")]
        [Editor("BriviNex.BaseLib.Forms.Design.FlagsEnumEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues(typeof(UADiagnosticsMasks))]
        public UADiagnosticsMasks DiagnosticsMasks
        {
            [Pure]
            get { return _diagnosticsMasks; }
            set { _diagnosticsMasks = value; }
        }

        /// <summary>
        /// Configures checks on an endpoint description.
        /// </summary>
        [System.ComponentModel.Description("Configures checks on an endpoint description.")]
        [System.ComponentModel.DisplayName("Endpoint Description Checks")]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.UAEndpointDescriptionChecksInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UAEndpointDescriptionChecks))]
        public UAEndpointDescriptionChecks EndpointDescriptionChecks
        {
            [Pure, ThrowsNothing]
            get { return _endpointDescriptionChecks; }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, "value");
                _endpointDescriptionChecks = value;
            }
        }

        /// <summary>
        /// Determines how the UA client chooses the endpoint from the endpoints provided by the UA server.
        /// </summary>
        [System.ComponentModel.Description("Determines how the UA client chooses the endpoint from the endpoints provided by the UA server.")]
        [System.ComponentModel.DisplayName("Endpoint Selection Policy")]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAEndpointSelectionPolicyInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UAEndpointSelectionPolicy))]
        public UAEndpointSelectionPolicy EndpointSelectionPolicy
        {
            [Pure, ThrowsNothing]
            get { return _endpointSelectionPolicy; }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, "value");
                _endpointSelectionPolicy = value;
            }
        }

        /// <summary>
        /// A timeout for endpoint selection (in milliseconds).
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultEndpointSelectionTimeout)]
        [System.ComponentModel.Description("A timeout for endpoint selection (in milliseconds).")]
        [System.ComponentModel.DisplayName("Endpoint Selection Timeout")]
        [Editor("BriviNex.BaseLib.Forms.Design.NonZeroMillisecondsInt32Editor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [UnitOfMeasure("ms")]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(1, int.MaxValue)]
        public int EndpointSelectionTimeout
        {
            [Pure, ThrowsNothing]
            get { return _endpointSelectionTimeout; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value > 0, "value");
                _endpointSelectionTimeout = value;
            }
        }

        /// <summary>
        /// How frequently the server is pinged to see if communication is still working (in milliseconds).
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultKeepAliveInterval)]
        [System.ComponentModel.Description("How frequently the server is pinged to see if communication is still working (in milliseconds).")]
        [System.ComponentModel.DisplayName("Keep-alive Interval")]
        [Editor("BriviNex.BaseLib.Forms.Design.NonZeroMillisecondsInt32Editor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [UnitOfMeasure("ms")]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(1, int.MaxValue)]
        public int KeepAliveInterval
        {
            [Pure, ThrowsNothing]
            get { return _keepAliveInterval; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value > 0, "value");
                _keepAliveInterval = value;
            }
        }

        /// <summary>
        /// Keep alive interval used when a debugger is attached (in milliseconds).
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultKeepAliveIntervalDebug)]
        [System.ComponentModel.Description("Keep alive interval used when a debugger is attached (in milliseconds).")]
        [System.ComponentModel.DisplayName("Keep-alive Interval Debug")]
        [Editor("BriviNex.BaseLib.Forms.Design.NonZeroMillisecondsInt32Editor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [UnitOfMeasure("ms")]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(1, int.MaxValue)]
        public int KeepAliveIntervalDebug
        {
            [Pure, ThrowsNothing]
            get { return _keepAliveIntervalDebug; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value > 0, "value");
                _keepAliveIntervalDebug = value;
            }
        }

        /// <summary>
        /// Locale id to be used by the server for localized strings.
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultLocaleId)]
        [System.ComponentModel.Description("Locale id to be used by the server for localized strings.")]
        [System.ComponentModel.DisplayName("Locale ID")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public string LocaleId
        {
            [Pure, ThrowsNothing]
            get { return _localeId; }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, "value");
                _localeId = value;
            }
        }

        /// <summary>
        /// Maximum of references the server has to return per browse node, or zero for no limitation.
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultMaximumReferencesPerBrowseNode)]
        [System.ComponentModel.Description("Maximum of references the server has to return per browse node, or zero for no limitation.")]
        [System.ComponentModel.DisplayName("Maximum References Per Browse Node")]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(0, int.MaxValue)]
        public int MaximumReferencesPerBrowseNode
        {
            [Pure, ThrowsNothing]
            get { return _maximumReferencesPerBrowseNode; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, "value");
                _maximumReferencesPerBrowseNode = value;
            }
        }

        /// <summary>
        /// Timeout used when sending requests (in milliseconds).
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultOperationTimeout)]
        [System.ComponentModel.Description("Timeout used when sending requests (in milliseconds).")]
        [System.ComponentModel.DisplayName("Operation Timeout")]
        [Editor("BriviNex.BaseLib.Forms.Design.NonZeroMillisecondsInt32Editor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [UnitOfMeasure("ms")]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(1, int.MaxValue)]
        public int OperationTimeout
        {
            [Pure, ThrowsNothing]
            get { return _operationTimeout; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value > 0, "value");
                _operationTimeout = value;
            }
        }

        /// <summary>
        /// Maximum number of messages kept that are not OK to receive again.
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultPendingMessagesLimit)]
        [System.ComponentModel.Description("Maximum number of messages kept that are not OK to receive again.")]
        [System.ComponentModel.DisplayName("Pending Messages Limit")]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(0, int.MaxValue)]
        public int PendingMessagesLimit
        {
            [Pure, ThrowsNothing]
            get { return _pendingMessagesLimit; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, "value");
                _pendingMessagesLimit = value;
            }
        }

        /// <summary>
        /// Determines for how long it is possible to reuse a previously preselected endpoint.
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultPreselectedEndpointValidityPeriod)]
        [System.ComponentModel.Description("Determines for how long it is possible to reuse a previously preselected endpoint.")]
        [System.ComponentModel.DisplayName("Preselected Endpoint Validity Period")]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(-1)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(-1, int.MaxValue)]
        public int PreselectedEndpointValidityPeriod
        {
            [Pure]
            get { return _preselectedEndpointValidityPeriod; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(value), "value");
                _preselectedEndpointValidityPeriod = value;
            }
        }

        /// <summary>
        /// Enforces that the server must provide software certificates matching the product URIs.
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultRequireMatchingServerSoftwareCertificates)]
        [System.ComponentModel.Description("Enforces that the server must provide software certificates matching the product URIs.")]
        [System.ComponentModel.DisplayName("Require Matching Server Software Certificates")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool RequireMatchingServerSoftwareCertificates
        {
            [Pure]
            get { return _requireMatchingServerSoftwareCertificates; }
            set { _requireMatchingServerSoftwareCertificates = value; }
        }

        /// <summary>
        /// Enforce that the server returns a non-empty signature.
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultRequireNonEmptyServerSignature)]
        [System.ComponentModel.Description("Enforce that the server returns a non-empty signature.")]
        [System.ComponentModel.DisplayName("Require Non-empty Server Signature")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool RequireNonEmptyServerSignature
        {
            [Pure]
            get { return _requireNonEmptyServerSignature; }
            set { _requireNonEmptyServerSignature = value; }
        }

        /// <summary>
        /// Enforce that the endpoints returned by the server when creating a session match those returned from the discovery endpoint.
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultRequireServerEndpointsMatchDiscovery)]
        [System.ComponentModel.Description("Enforce that the endpoints returned by the server when creating a session match those returned from the discovery endpoint.")]
        [System.ComponentModel.DisplayName("Require Server Endpoints Match Discovery")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool RequireServerEndpointsMatchDiscovery
        {
            [Pure]
            get { return _requireServerEndpointsMatchDiscovery; }
            set { _requireServerEndpointsMatchDiscovery = value; }
        }

        /// <summary>
        /// Enforce that the server provides the source and/or server timestamps as requested.
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultRequireTimestampsAsRequested)]
        [System.ComponentModel.Description("Enforce that the server provides the source and/or server timestamps as requested.")]
        [System.ComponentModel.DisplayName("Require Timestamps As Requested")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool RequireTimestampsAsRequested
        {
            [Pure]
            get { return _requireTimestampsAsRequested; }
            set { _requireTimestampsAsRequested = value; }
        }

        /// <summary>
        /// Enforce that the server provides a unique authentication token.
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultRequireUniqueAuthenticationToken)]
        [System.ComponentModel.Description("Enforce that the server provides a unique authentication token.")]
        [System.ComponentModel.DisplayName("Require Unique Authentication Token")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool RequireUniqueAuthenticationToken
        {
            [Pure]
            get { return _requireUniqueAuthenticationToken; }
            set { _requireUniqueAuthenticationToken = value; }
        }

        /// <summary>
        /// Enforce that the server provides a unique server nonce.
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultRequireUniqueServerNonce)]
        [System.ComponentModel.Description("Enforce that the server provides a unique server nonce.")]
        [System.ComponentModel.DisplayName("Require Unique Server Nonce")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool RequireUniqueServerNonce
        {
            [Pure]
            get { return _requireUniqueServerNonce; }
            set { _requireUniqueServerNonce = value; }
        }

        /// <summary>
        /// Enforce that the server provides a valid authentication token.
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultRequireValidAuthenticationToken)]
        [System.ComponentModel.Description("Enforce that the server provides a valid authentication token.")]
        [System.ComponentModel.DisplayName("Require Valid Authentication Token")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool RequireValidAuthenticationToken
        {
            [Pure]
            get { return _requireValidAuthenticationToken; }
            set { _requireValidAuthenticationToken = value; }
        }

        /// <summary>
        /// Enforce that the server provides a valid server nonce.
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultRequireValidServerNonce)]
        [System.ComponentModel.Description("Enforce that the server provides a valid server nonce.")]
        [System.ComponentModel.DisplayName("Require Valid Server Nonce")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool RequireValidServerNonce
        {
            [Pure]
            get { return _requireValidServerNonce; }
            set { _requireValidServerNonce = value; }
        }

        /// <summary>
        /// A delay before the component will try to reconnect the session (in milliseconds).
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultRetrialDelay)]
        [System.ComponentModel.Description("A delay before the component will try to reconnect the session (in milliseconds).")]
        [System.ComponentModel.DisplayName("Retrial Delay")]
        [Editor("BriviNex.BaseLib.Forms.Design.MillisecondsInt32Editor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [UnitOfMeasure("ms")]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(1, int.MaxValue)]
        public int RetrialDelay
        {
            [Pure, ThrowsNothing]
            get { return _retrialDelay; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value > 0, "value");
                _retrialDelay = value;
            }
        }

        /// <summary>
        /// Sanitize the reference descriptions (from browsing).
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultSanitizeReferenceDescriptions)]
        [System.ComponentModel.Description("Sanitize the reference descriptions (from browsing).")]
        [System.ComponentModel.DisplayName("Sanitize Reference Descriptions")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool SanitizeReferenceDescriptions
        {
            [Pure]
            get { return _sanitizeReferenceDescriptions; }
            set { _sanitizeReferenceDescriptions = value; }
        }

        /// <summary>
        /// A session connect timeout (in milliseconds).
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultSessionConnectTimeout)]
        [System.ComponentModel.Description("A session connect timeout (in milliseconds).")]
        [System.ComponentModel.DisplayName("Session Connect Timeout")]
        [Editor("BriviNex.BaseLib.Forms.Design.NonZeroMillisecondsInt32Editor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [InvalidValue(-2000, typeof(ArgumentException))]
        [InvalidValue(0, typeof(ArgumentException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [UnitOfMeasure("ms")]
        [ValidValue(-1)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(int.MaxValue)]
        public int SessionConnectTimeout
        {
            [Pure, ThrowsNothing]
            get { return _sessionConnectTimeout; }
            [Throws(typeof(ArgumentException))]
            set
            {
                Always.Requires(value == -1 || value > 0, "value");
                _sessionConnectTimeout = value;
            }
        }

        /// <summary>
        /// A session timeout (in milliseconds).
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultSessionTimeout)]
        [System.ComponentModel.Description("A session timeout (in milliseconds).")]
        [System.ComponentModel.DisplayName("Session Timeout")]
        [Editor("BriviNex.BaseLib.Forms.Design.NonZeroMillisecondsInt32Editor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [UnitOfMeasure("ms")]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(1, int.MaxValue)]
        public int SessionTimeout
        {
            [Pure, ThrowsNothing]
            get { return _sessionTimeout; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value > 0, "value");
                _sessionTimeout = value;
            }
        }

        /// <summary>
        /// A session timeout used when a debugger is attached (in milliseconds).
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultSessionTimeoutDebug)]
        [System.ComponentModel.Description("A session timeout used when a debugger is attached (in milliseconds).")]
        [System.ComponentModel.DisplayName("Session Timeout Debug")]
        [Editor("BriviNex.BaseLib.Forms.Design.NonZeroMillisecondsInt32Editor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(0, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [UnitOfMeasure("ms")]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(int.MaxValue)]
        [ValueLimits(1, int.MaxValue)]
        public int SessionTimeoutDebug
        {
            [Pure, ThrowsNothing]
            get { return _sessionTimeoutDebug; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value > 0, "value");
                _sessionTimeoutDebug = value;
            }
        }

        /// <summary>
        /// Shortest allowed revised session timeout (in milliseconds).
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultShortestAllowedRevisedSessionTimeout)]
        [System.ComponentModel.Description("Shortest allowed revised session timeout (in milliseconds).")]
        [System.ComponentModel.DisplayName("Shortest Allowed Revised Session Timeout")]
        [Editor("BriviNex.BaseLib.Forms.Design.MillisecondsDoubleEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [InvalidValue(double.NaN, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(double.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(double.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-2000d, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1d, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-double.Epsilon, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(double.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [UnitOfMeasure("ms")]
        [ValidValue(0.0)]
        [ValidValue(double.Epsilon)]
        [ValidValue(1d)]
        [ValidValue(2000d)]
        [ValidValue(double.MaxValue)]
        [ValueLimits(0.0, double.MaxValue)]
        public double ShortestAllowedRevisedSessionTimeout
        {
            [Pure, ThrowsNothing]
            get { return _shortestAllowedRevisedSessionTimeout; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(!value.SafeIsPositiveInfinity() && value >= 0, "value");
                _shortestAllowedRevisedSessionTimeout = value;
            }
        }

        /// <summary>
        /// Determines whether elements with invalid namespace index (from the server) may be returned (e.g. from browsing).
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Description("Determines whether elements with invalid namespace index (from the server) may be returned (e.g. from browsing).")]
        [System.ComponentModel.DisplayName("Strict Namespace Index Resolution")]
        [ThrowsNothing]
        public bool StrictNamespaceIndexResolution
        {
            // Implementation is read-only hardcoded.
            // Default: false is the only valid value.
            get { return false; }
        }

        /// <summary>
        /// Whether to update the endpoint description with information from the server's discovery endpoint.
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultUpdateEndpointBeforeConnect)]
        [System.ComponentModel.Description("Whether to update the endpoint description with information from the server's discovery endpoint.")]
        [System.ComponentModel.DisplayName("Update Endpoint Before Connect")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool UpdateEndpointBeforeConnect
        {
            [Pure]
            get { return _updateEndpointBeforeConnect; }
            set { _updateEndpointBeforeConnect = value; }
        }

        /// <summary>
        /// Specifies user's identity info, using one or more user token infos.
        /// </summary>
        [System.ComponentModel.Description("Specifies user's identity info, using one or more user token infos.")]
        [System.ComponentModel.DisplayName("User Identity Info")]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.BaseLibFactory.IdentityModel.User.UserIdentityInfoInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UserIdentityInfo))]
        public UserIdentityInfo UserIdentityInfo
        {
            [Pure, ThrowsNothing]
            get { return _userIdentityInfo; }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, "value");
                _userIdentityInfo = value;
            }
        }

        /// <summary>
        /// Determines how the UA client chooses the user identity for communication with the UA server.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [System.ComponentModel.Description("Determines how the UA client chooses the user identity for communication with the UA server.")]
        [System.ComponentModel.DisplayName("User Token Selection Policy")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public TokenSelectionPolicy UserTokenSelectionPolicy
        {
            [Pure, ThrowsNothing]
            get { return _userTokenSelectionPolicy; }
            [ThrowsNothing]
            set { _userTokenSelectionPolicy = Always.PassThroughNonNull(value, "value"); }
        }

        /// <summary>
        /// When browsing, retrieve all node classes from the server, and perform the filtering on the client side.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Description("When browsing, retrieve all node classes from the server, and perform the filtering on the client side.")]
        [System.ComponentModel.DisplayName("Work Around Node Class Mask Server Bug")]
        [ThrowsNothing]
        public bool WorkAroundNodeClassMaskServerBug
        {
            // Implementation is read-only hardcoded
            // Default: false has to be the only valid value in the current implementation.
            get { return false; }
        }

        /// <summary>
        /// When writing to nodes of OPC UA data type Integer or UInteger and the type is not given explicitly,
        /// use the narrowest type available.
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultWriteNarrowestIntegerType)]
        [System.ComponentModel.Description("When writing to nodes of OPC UA data type Integer or UInteger and the type is not given explicitly, " +
            "use the narrowest type available.")]
        [System.ComponentModel.DisplayName("Write Narrowest Integer Type")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool WriteNarrowestIntegerType
        {
            [Pure]
            get { return _writeNarrowestIntegerType; }
            set { _writeNarrowestIntegerType = value; }
        }

        /// <summary>
        /// When writing to nodes of OPC UA data type Number and the type is not given explicitly, use the narrowest type available.
        /// </summary>
        [System.ComponentModel.DefaultValue(DefaultWriteNarrowestRealType)]
        [System.ComponentModel.Description("When writing to nodes of OPC UA data type Number and the type is not given explicitly, use the narrowest type available.")]
        [System.ComponentModel.DisplayName("Write Narrowest Real Type")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ThrowsNothing]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool WriteNarrowestRealType
        {
            [Pure]
            get { return _writeNarrowestRealType; }
            set { _writeNarrowestRealType = value; }
        }

        #endregion


        #region Object methods

        /// <summary />
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((UAClientSessionParameters)obj);
        }

        /// <summary />
        [ThrowsNothing]
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = base.GetHashCode();
                hashCode = (hashCode * 397) ^ AcknowledgedMessagesLimit.GetHashCode();
                hashCode = (hashCode * 397) ^ AllowEndpointDomainPrompt.GetHashCode();
                hashCode = (hashCode * 397) ^ AlwaysPreselectEndpoint.GetHashCode();
                hashCode = (hashCode * 397) ^ CloseTimeout;
                hashCode = (hashCode * 397) ^ CloseTimeout.GetHashCode();
                hashCode = (hashCode * 397) ^ DiagnosticsMasks.GetHashCode();
                hashCode = (hashCode * 397) ^ EndpointSelectionPolicy.GetHashCode();
                hashCode = (hashCode * 397) ^ EndpointSelectionTimeout.GetHashCode();
                hashCode = (hashCode * 397) ^ KeepAliveInterval;
                hashCode = (hashCode * 397) ^ KeepAliveIntervalDebug;
                hashCode = (hashCode * 397) ^ LocaleId.GetHashCode();
                hashCode = (hashCode * 397) ^ MaximumReferencesPerBrowseNode.GetHashCode();
                hashCode = (hashCode * 397) ^ OperationTimeout;
                hashCode = (hashCode * 397) ^ PendingMessagesLimit.GetHashCode();
                hashCode = (hashCode * 397) ^ RetrialDelay;
                hashCode = (hashCode * 397) ^ SessionConnectTimeout;
                hashCode = (hashCode * 397) ^ SessionTimeout;
                hashCode = (hashCode * 397) ^ ShortestAllowedRevisedSessionTimeout.GetHashCode();
                hashCode = (hashCode * 397) ^ UserTokenSelectionPolicy.GetHashCode();
                hashCode = (hashCode * 397) ^ UpdateEndpointBeforeConnect.GetHashCode();
                hashCode = (hashCode * 397) ^ UserIdentityInfo.GetHashCode();
                hashCode = (hashCode * 397) ^ WriteNarrowestIntegerType.GetHashCode();
                hashCode = (hashCode * 397) ^ WriteNarrowestRealType.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Resets the parameters to their default values.
        /// </summary>
        [ThrowsNothing]
        public virtual void Reset()
        {
            AcknowledgedMessagesLimit = DefaultAcknowledgedMessagesLimit;
            AllowEndpointDomainPrompt = DefaultAllowEndpointDomainPrompt;
            AlwaysPreselectEndpoint = DefaultAlwaysPreselectEndpoint;
            CheckAvailableSequenceNumbers = DefaultCheckAvailableSequenceNumbers;
            CheckBrowseResults = DefaultCheckBrowseResults;
            CheckEndpointDomain = DefaultCheckEndpointDomain;
            CheckNotificationMessage = DefaultCheckNotificationMessage;
            CheckSessionId = DefaultCheckSessionId;
            CloseTimeout = DefaultCloseTimeout;
            DiagnosticsMasks = DefaultDiagnosticsMasks;
            EndpointDescriptionChecks = DefaultEndpointDescriptionChecks;
            EndpointSelectionPolicy = DefaultEndpointSelectionPolicy;
            EndpointSelectionTimeout = DefaultEndpointSelectionTimeout;
            KeepAliveInterval = DefaultKeepAliveInterval;
            KeepAliveIntervalDebug = DefaultKeepAliveIntervalDebug;
            LocaleId = DefaultLocaleId;
            MaximumReferencesPerBrowseNode = DefaultMaximumReferencesPerBrowseNode;
            OperationTimeout = DefaultOperationTimeout;
            PendingMessagesLimit = DefaultPendingMessagesLimit;
            PreselectedEndpointValidityPeriod = DefaultPreselectedEndpointValidityPeriod;
            RequireMatchingServerSoftwareCertificates = DefaultRequireMatchingServerSoftwareCertificates;
            RequireNonEmptyServerSignature = DefaultRequireNonEmptyServerSignature;
            RequireServerEndpointsMatchDiscovery = DefaultRequireServerEndpointsMatchDiscovery;
            RequireTimestampsAsRequested = DefaultRequireTimestampsAsRequested;
            RequireUniqueAuthenticationToken = DefaultRequireUniqueAuthenticationToken;
            RequireUniqueServerNonce = DefaultRequireUniqueServerNonce;
            RequireValidAuthenticationToken = DefaultRequireValidAuthenticationToken;
            RequireValidServerNonce = DefaultRequireValidServerNonce;
            RetrialDelay = DefaultRetrialDelay;
            SanitizeReferenceDescriptions = DefaultSanitizeReferenceDescriptions;
            SessionConnectTimeout = DefaultSessionConnectTimeout;
            SessionTimeout = DefaultSessionTimeout;
            SessionTimeoutDebug = DefaultSessionTimeoutDebug;
            ShortestAllowedRevisedSessionTimeout = DefaultShortestAllowedRevisedSessionTimeout;
            UserIdentityInfo = DefaultUserIdentityInfo;
            UserTokenSelectionPolicy = DefaultUserTokenSelectionPolicy;
            UpdateEndpointBeforeConnect = DefaultUpdateEndpointBeforeConnect;
            WriteNarrowestIntegerType = DefaultWriteNarrowestIntegerType;
            WriteNarrowestRealType = DefaultWriteNarrowestRealType;
        }
        
        /// <summary>
        /// Returns a string that represents the instance.
        /// </summary>
        [NotNull, ThrowsNothing]
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture,
                "{{RetrialDelay={0}, UserIdentityInfo={1}, {2}}}", RetrialDelay, UserIdentityInfo, EndpointSelectionPolicy);
        }


        /// <summary>
        /// Creates a deep copy of the current object.
        /// </summary>
        /// <returns>
        /// A deep copy of the current object.
        /// </returns>
        [ThrowsNothing]
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion


        #region ISerializable implementation
        
#if FRAMEWORK_BINARY_SERIALIZATION
        /// <summary />
        [Throws(typeof(ArgumentNullException), typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, "info");
            
            base.GetObjectData(info, context);
            
            info.AddValue("AcknowledgedMessagesLimit", AcknowledgedMessagesLimit);
            info.AddValue("AllowEndpointDomainPrompt", AllowEndpointDomainPrompt);
            info.AddValue("AlwaysPreselectEndpoint", AlwaysPreselectEndpoint);
            info.AddValue("CheckAvailableSequenceNumbers", CheckAvailableSequenceNumbers);
            info.AddValue("CheckBrowseResults", CheckBrowseResults);
            info.AddValue("CheckEndpointDomain", CheckEndpointDomain);
            info.AddValue("CheckNotificationMessage", CheckNotificationMessage);
            info.AddValue("CheckSessionId", CheckSessionId);
            info.AddValue("CloseTimeout", CloseTimeout);
            info.AddValue("DiagnosticsMasks", DiagnosticsMasks);
            info.AddValue("EndpointDescriptionChecks", EndpointDescriptionChecks);
            info.AddValue("EndpointSelectionPolicy", EndpointSelectionPolicy);
            info.AddValue("EndpointSelectionTimeout", EndpointSelectionTimeout);
            info.AddValue("KeepAliveInterval", KeepAliveInterval);
            info.AddValue("KeepAliveIntervalDebug", KeepAliveIntervalDebug);
            info.AddValue("LocaleId", LocaleId);
            info.AddValue("MaximumReferencesPerBrowseNode", MaximumReferencesPerBrowseNode);
            info.AddValue("OperationTimeout", OperationTimeout);
            info.AddValue("PendingMessagesLimit", PendingMessagesLimit);
            info.AddValue("PreselectedEndpointValidityPeriod", PreselectedEndpointValidityPeriod);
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
            info.AddValue("SessionConnectTimeout", SessionConnectTimeout);
            info.AddValue("SessionTimeout", SessionTimeout);
            info.AddValue("SessionTimeoutDebug", SessionTimeoutDebug);
            info.AddValue("ShortestAllowedRevisedSessionTimeout", ShortestAllowedRevisedSessionTimeout);
            info.AddValue("UpdateEndpointBeforeConnect", UpdateEndpointBeforeConnect);
            info.AddValue("UserIdentityInfo", UserIdentityInfo);
            info.AddValue("UserTokenSelectionPolicy", UserTokenSelectionPolicy);
            info.AddValue("WriteNarrowestIntegerType", WriteNarrowestIntegerType);
            info.AddValue("WriteNarrowestRealType", WriteNarrowestRealType);
        }
#endif // FRAMEWORK_BINARY_SERIALIZATION
        #endregion

#pragma warning restore 1591 // Warning CS1591: Missing XML comment for publicly visible type or member
		#endregion


        #region COM interface implementation
#pragma warning disable 1591 // Ignore missing XML comment for publicly visible type or member

		[DebuggerBrowsable(DebuggerBrowsableState.Never), ThrowsNothing]
		string ComTypes._UAClientSessionParameters.DisplayString
		{
			get { return ToString(); }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never), System.Runtime.Serialization.IgnoreDataMember]
		string ComTypes._UAClientSessionParameters.StandardName
		{
            [ThrowsNothing]
			get { return ((_Parameters)this).StandardName; }
            [Throws(typeof(ArgumentException))]
			set { ((_Parameters)this).StandardName = value; }
		}

        [DebuggerBrowsable(DebuggerBrowsableState.Never), ThrowsNothing]
        string ComTypes._UAClientSessionParameters.LocaleId
        {
            get { return LocaleId; }
            set { LocaleId = value ?? DefaultLocaleId; }
        }
        
        /// <summary />

        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] UAClientSessionParameters other)
        {
            Always.RequiresNotNull(other, "other");
            return
                base.Equals(other) &&
                AcknowledgedMessagesLimit.Equals(other.AcknowledgedMessagesLimit) &&
				AllowEndpointDomainPrompt.Equals(other.AllowEndpointDomainPrompt) &&
				AlwaysPreselectEndpoint.Equals(other.AlwaysPreselectEndpoint) &&
				CheckAvailableSequenceNumbers == other.CheckAvailableSequenceNumbers &&
				CheckBrowseResults == other.CheckBrowseResults &&
				CheckEndpointDomain == other.CheckEndpointDomain &&
				CheckNotificationMessage == other.CheckNotificationMessage &&
				CheckSessionId == other.CheckSessionId &&
                CloseTimeout == other.CloseTimeout &&
                DiagnosticsMasks == other.DiagnosticsMasks &&
                EndpointDescriptionChecks.Equals(other.EndpointDescriptionChecks) &&
                EndpointSelectionPolicy.Equals(other.EndpointSelectionPolicy) &&
                EndpointSelectionTimeout == other.EndpointSelectionTimeout &&
                KeepAliveInterval == other.KeepAliveInterval &&
                KeepAliveIntervalDebug == other.KeepAliveIntervalDebug &&
                LocaleId == other.LocaleId &&
                MaximumReferencesPerBrowseNode == other.MaximumReferencesPerBrowseNode &&
                OperationTimeout == other.OperationTimeout &&
                PendingMessagesLimit == other.PendingMessagesLimit &&
                PreselectedEndpointValidityPeriod == other.PreselectedEndpointValidityPeriod &&
				RequireMatchingServerSoftwareCertificates == other.RequireMatchingServerSoftwareCertificates &&
				RequireNonEmptyServerSignature == other.RequireNonEmptyServerSignature &&
				RequireServerEndpointsMatchDiscovery == other.RequireServerEndpointsMatchDiscovery &&
				RequireTimestampsAsRequested == other.RequireTimestampsAsRequested &&
				RequireUniqueAuthenticationToken == other.RequireUniqueAuthenticationToken &&
				RequireUniqueServerNonce == other.RequireUniqueServerNonce &&
				RequireValidAuthenticationToken == other.RequireValidAuthenticationToken &&
				RequireValidServerNonce == other.RequireValidServerNonce &&
                RetrialDelay == other.RetrialDelay &&
				SanitizeReferenceDescriptions == other.SanitizeReferenceDescriptions &&
                SessionConnectTimeout == other.SessionConnectTimeout &&
                SessionTimeout == other.SessionTimeout &&
                SessionTimeoutDebug == other.SessionTimeoutDebug &&
                ShortestAllowedRevisedSessionTimeout == other.ShortestAllowedRevisedSessionTimeout &&
                UserTokenSelectionPolicy.Equals(other.UserTokenSelectionPolicy) &&
				UpdateEndpointBeforeConnect.Equals(other.UpdateEndpointBeforeConnect) &&
                UserIdentityInfo.Equals(other.UserIdentityInfo) &&
				WriteNarrowestIntegerType.Equals(other.WriteNarrowestIntegerType) &&
				WriteNarrowestRealType.Equals(other.WriteNarrowestRealType);
        }

        #endregion


        /// <summary>
        /// Reads parameters from an XML element.
        /// </summary>
        [Throws(typeof(ArgumentException), typeof(ArgumentNullException), typeof(InvalidOperationException), typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, "reader");

            base.ReadXmlElement(reader);
            AcknowledgedMessagesLimit = reader.ReadElementContentAsIntWithDefault("AcknowledgedMessagesLimit", XmlNs, DefaultAcknowledgedMessagesLimit);
            AllowEndpointDomainPrompt = reader.ReadElementContentAsBooleanWithDefault("AllowEndpointDomainPrompt", XmlNs, DefaultAllowEndpointDomainPrompt);
            AlwaysPreselectEndpoint = reader.ReadElementContentAsBooleanWithDefault("AlwaysPreselectEndpoint", XmlNs, DefaultAlwaysPreselectEndpoint);
            reader.DeserializeIfPresent<UACertificateAcceptancePolicy>("CertificateAcceptancePolicy", XmlNs);
            CheckAvailableSequenceNumbers = reader.ReadElementContentAsBooleanWithDefault("CheckAvailableSequenceNumbers", XmlNs, DefaultCheckAvailableSequenceNumbers);
			CheckBrowseResults = reader.ReadElementContentAsBooleanWithDefault("CheckBrowseResults", XmlNs, DefaultCheckBrowseResults);
			CheckEndpointDomain = reader.ReadElementContentAsBooleanWithDefault("CheckEndpointDomain", XmlNs, DefaultCheckEndpointDomain);
            CheckNotificationMessage = reader.ReadElementContentAsBooleanWithDefault("CheckNotificationMessage", XmlNs, DefaultCheckNotificationMessage);
            CheckSessionId = reader.ReadElementContentAsBooleanWithDefault("CheckSessionId", XmlNs, DefaultCheckSessionId);
            CloseTimeout = reader.ReadElementContentAsIntWithDefault("CloseTimeout", XmlNs, DefaultCloseTimeout);
            DiagnosticsMasks = reader.ReadElementContentAsEnumWithDefault<UADiagnosticsMasks>("DiagnosticsMasks", XmlNs, DefaultDiagnosticsMasks);
            EndpointDescriptionChecks = reader.DeserializeWithDefault<UAEndpointDescriptionChecks>("EndpointDescriptionChecks", XmlNs, DefaultEndpointDescriptionChecks);
            EndpointSelectionPolicy = reader.DeserializeWithDefault<UAEndpointSelectionPolicy>("EndpointSelectionPolicy", XmlNs, DefaultEndpointSelectionPolicy);
            EndpointSelectionTimeout = reader.ReadElementContentAsIntWithDefault("EndpointSelectionTimeout", XmlNs, DefaultEndpointSelectionTimeout);
            KeepAliveInterval = reader.ReadElementContentAsIntWithDefault("KeepAliveInterval", XmlNs, DefaultKeepAliveInterval);
            KeepAliveIntervalDebug = reader.ReadElementContentAsIntWithDefault("KeepAliveIntervalDebug", XmlNs, DefaultKeepAliveIntervalDebug);
            LocaleId = reader.ReadElementContentAsStringWithDefault("LocaleId", XmlNs, DefaultLocaleId);
            MaximumReferencesPerBrowseNode = reader.ReadElementContentAsIntWithDefault("MaximumReferencesPerBrowseNode", XmlNs, DefaultMaximumReferencesPerBrowseNode);
            OperationTimeout = reader.ReadElementContentAsIntWithDefault("OperationTimeout", XmlNs, DefaultOperationTimeout);
            PendingMessagesLimit = reader.ReadElementContentAsIntWithDefault("PendingMessagesLimit", XmlNs, DefaultPendingMessagesLimit);
            PreselectedEndpointValidityPeriod = reader.ReadElementContentAsIntWithDefault("PreselectedEndpointValidityPeriod", XmlNs, DefaultPreselectedEndpointValidityPeriod);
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
            SessionConnectTimeout = reader.ReadElementContentAsIntWithDefault("SessionConnectTimeout", XmlNs, DefaultSessionConnectTimeout);
            SessionTimeout = reader.ReadElementContentAsIntWithDefault("SessionTimeout", XmlNs, DefaultSessionTimeout);
            SessionTimeoutDebug = reader.ReadElementContentAsIntWithDefault("SessionTimeoutDebug", XmlNs, DefaultSessionTimeoutDebug);
            ShortestAllowedRevisedSessionTimeout = reader.ReadElementContentAsDoubleWithDefault("ShortestAllowedRevisedSessionTimeout", XmlNs, DefaultShortestAllowedRevisedSessionTimeout);
            UpdateEndpointBeforeConnect = reader.ReadElementContentAsBooleanWithDefault("UpdateEndpointBeforeConnect", XmlNs, DefaultUpdateEndpointBeforeConnect);
            UserIdentityInfo = reader.DeserializeWithDefault<UserIdentityInfo>("UserIdentityInfo", XmlNs, DefaultUserIdentityInfo);
            UserTokenSelectionPolicy = reader.DeserializeWithDefault<TokenSelectionPolicy>("UserTokenSelectionPolicy", XmlNs, DefaultUserTokenSelectionPolicy);
            WriteNarrowestIntegerType = reader.ReadElementContentAsBooleanWithDefault("WriteNarrowestIntegerType", XmlNs, DefaultWriteNarrowestIntegerType);
            WriteNarrowestRealType = reader.ReadElementContentAsBooleanWithDefault("WriteNarrowestRealType", XmlNs, DefaultWriteNarrowestRealType);
        }

        /// <summary>
        /// Writes parameters to an XML element.
        /// </summary>
        [Throws(typeof(ArgumentNullException), typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, "writer");

            base.WriteXmlElement(writer);
            writer.WriteElementStringAsIntWithDefault("AcknowledgedMessagesLimit", XmlNs, AcknowledgedMessagesLimit, DefaultAcknowledgedMessagesLimit);
            writer.WriteElementStringAsBooleanWithDefault("AllowEndpointDomainPrompt", XmlNs, AllowEndpointDomainPrompt, DefaultAllowEndpointDomainPrompt);
            writer.WriteElementStringAsBooleanWithDefault("AlwaysPreselectEndpoint", XmlNs, AlwaysPreselectEndpoint, DefaultAlwaysPreselectEndpoint);
			writer.WriteElementStringAsBooleanWithDefault("CheckAvailableSequenceNumbers", XmlNs, CheckAvailableSequenceNumbers, DefaultCheckAvailableSequenceNumbers);
			writer.WriteElementStringAsBooleanWithDefault("CheckBrowseResults", XmlNs, CheckBrowseResults, DefaultCheckBrowseResults);
			writer.WriteElementStringAsBooleanWithDefault("CheckEndpointDomain", XmlNs, CheckEndpointDomain, DefaultCheckEndpointDomain);
            writer.WriteElementStringAsBooleanWithDefault("CheckNotificationMessage", XmlNs, CheckNotificationMessage, DefaultCheckNotificationMessage);
            writer.WriteElementStringAsBooleanWithDefault("CheckSessionId", XmlNs, CheckSessionId, DefaultCheckSessionId);
            writer.WriteElementStringAsIntWithDefault("CloseTimeout", XmlNs, CloseTimeout, DefaultCloseTimeout);
            writer.WriteElementStringAsEnumWithDefault("DiagnosticsMasks", XmlNs, DiagnosticsMasks, DefaultDiagnosticsMasks);
            writer.SerializeWithDefault("EndpointDescriptionChecks", XmlNs, EndpointDescriptionChecks, DefaultEndpointDescriptionChecks);
            writer.SerializeWithDefault("EndpointSelectionPolicy", XmlNs, EndpointSelectionPolicy, DefaultEndpointSelectionPolicy);
            writer.WriteElementStringAsIntWithDefault("EndpointSelectionTimeout", XmlNs, EndpointSelectionTimeout, DefaultEndpointSelectionTimeout);
            writer.WriteElementStringAsIntWithDefault("KeepAliveInterval", XmlNs, KeepAliveInterval, DefaultKeepAliveInterval);
            writer.WriteElementStringAsIntWithDefault("KeepAliveIntervalDebug", XmlNs, KeepAliveIntervalDebug, DefaultKeepAliveIntervalDebug);
            writer.WriteElementStringWithDefault("LocaleId", XmlNs, LocaleId, DefaultLocaleId);
            writer.WriteElementStringAsIntWithDefault("MaximumReferencesPerBrowseNode", XmlNs, MaximumReferencesPerBrowseNode, DefaultMaximumReferencesPerBrowseNode);
            writer.WriteElementStringAsIntWithDefault("OperationTimeout", XmlNs, OperationTimeout, DefaultOperationTimeout);
            writer.WriteElementStringAsIntWithDefault("PendingMessagesLimit", XmlNs, PendingMessagesLimit, DefaultPendingMessagesLimit);
            writer.WriteElementStringAsIntWithDefault("PreselectedEndpointValidityPeriod", XmlNs, PreselectedEndpointValidityPeriod, DefaultPreselectedEndpointValidityPeriod);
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
            writer.WriteElementStringAsIntWithDefault("SessionConnectTimeout", XmlNs, SessionConnectTimeout, DefaultSessionConnectTimeout);
            writer.WriteElementStringAsIntWithDefault("SessionTimeout", XmlNs, SessionTimeout, DefaultSessionTimeout);
            writer.WriteElementStringAsIntWithDefault("SessionTimeoutDebug", XmlNs, SessionTimeoutDebug, DefaultSessionTimeoutDebug);
            writer.WriteElementStringAsDoubleWithDefault("ShortestAllowedRevisedSessionTimeout", XmlNs, ShortestAllowedRevisedSessionTimeout, DefaultShortestAllowedRevisedSessionTimeout);
            writer.WriteElementStringAsBooleanWithDefault("UpdateEndpointBeforeConnect", XmlNs, UpdateEndpointBeforeConnect, DefaultUpdateEndpointBeforeConnect);
            writer.SerializeWithDefault("UserIdentityInfo", XmlNs, UserIdentityInfo, DefaultUserIdentityInfo);
            writer.SerializeWithDefault("UserTokenSelectionPolicy", XmlNs, UserTokenSelectionPolicy, DefaultUserTokenSelectionPolicy);
            writer.WriteElementStringAsBooleanWithDefault("WriteNarrowestIntegerType", XmlNs, WriteNarrowestIntegerType, DefaultWriteNarrowestIntegerType);
            writer.WriteElementStringAsBooleanWithDefault("WriteNarrowestRealType", XmlNs, WriteNarrowestRealType, DefaultWriteNarrowestRealType);
        }


        #region Private and miscellaneous methods

        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
		private string XmlNs
		{
		    [ThrowsNothing]
			get { return ObjectUtilities.DataContractStaticNamespace(this); }
		}

        /// <summary>
        /// Returns a new copy of the object.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private UAClientSessionParameters DeepClone()
        {
            return new UAClientSessionParameters(this);
        }

        #endregion


        #region Contract invariant

        [ThrowsNothing, UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        /// <summary>
        /// Resets the value (of the member) to default.
        /// </summary>
        [ThrowsNothing]
        private void ResetEndpointDescriptionChecks()
        {
            EndpointDescriptionChecks = DefaultEndpointDescriptionChecks;
        }

        /// <summary>
        /// Determines whether the object should be serialized.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeEndpointDescriptionChecks()
        {
            return !(EndpointDescriptionChecks == DefaultEndpointDescriptionChecks);
        }

        /// <summary>
        /// Resets the value (of the member) to default.
        /// </summary>
        [ThrowsNothing]
        private void ResetEndpointSelectionPolicy()
        {
            EndpointSelectionPolicy = DefaultEndpointSelectionPolicy;
        }

        /// <summary>
        /// Determines whether the object should be serialized.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeEndpointSelectionPolicy()
        {
            return !(EndpointSelectionPolicy == DefaultEndpointSelectionPolicy);
        }

        /// <summary>
        /// Resets the value (of the member) to default.
        /// </summary>
        [ThrowsNothing]
        private void ResetUserIdentity()
        {
            UserIdentityInfo = DefaultUserIdentityInfo;
        }

        /// <summary>
        /// Determines whether the object should be serialized.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeUserIdentity()
        {
            return !(UserIdentityInfo == DefaultUserIdentityInfo);
        }

        /// <summary>
        /// Resets the value (of the member) to default.
        /// </summary>
        [ThrowsNothing]
        private void ResetUserIdentityInfo()
        {
            UserIdentityInfo = DefaultUserIdentityInfo;
        }

        /// <summary>
        /// Determines whether the object should be serialized.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeUserIdentityInfo()
        {
            return !(UserIdentityInfo == DefaultUserIdentityInfo);
        }

        /// <summary>
        /// Resets the value (of the member) to default.
        /// </summary>
        [ThrowsNothing]
        private void ResetUserTokenSelectionPolicy()
        {
            UserTokenSelectionPolicy = DefaultUserTokenSelectionPolicy;
        }

        /// <summary>
        /// Determines whether the object should be serialized.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeUserTokenSelectionPolicy()
        {
            return !(UserTokenSelectionPolicy == DefaultUserTokenSelectionPolicy);
        }

        Type ComTypes._UAClientSessionParameters.GetType()
        {
            return GetType();
        }
    }

	#endregion
}
