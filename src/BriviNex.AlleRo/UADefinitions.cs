using System.Runtime.InteropServices;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.User;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// <b>UADefinitions</b> is a class with constants.
    /// </summary>
	/// <remarks>
	/// <para><b>UADefinitions</b> class contains default values. The class is used by the OPC-UA/EasyOPC SDK, as well as other BriviNex libraries and software.</para>
	/// </remarks>
	[ComVisible(false)]
	public static class UADefinitions
	{
		/// <summary>
		/// The limit (one-sided) on queue length for acknowledging notification messages.
		/// </summary>
		public const int AcknowledgedMessagesLimit = +100;

		/// <summary>
		/// Amount of time in milliseconds allowed for notification message acceptance procedure to complete.
		/// </summary>
		public const int AcceptNotificationTimeout = +30000;

		/// <summary>
		/// Indicates whether the UI is allowed to prompt the user when the endpoint URL domain does not match the host domain of the server for endpoint selection.
		/// </summary>
		public const bool AllowEndpointDomainPrompt = true;

		/// <summary>
		/// Indicates whether to allow lower precision values of timestamps in a response from the Server to be published in the UI and/or processed by the client without exception.
		/// </summary>
		public const bool AllowPublishTimeAhead = true;

		/// <summary>
		/// Indicates whether to allow stale status codes of timestamps in a response from the Server to be published in the UI and/or processed by the client without exception.
		/// </summary>
		public const bool AllowPublishTimeStale = true;

		/// <summary>
		/// Indicates whether the UI should automatically preselect an endpoint, when such endpoint is available, without user approval.
		/// </summary>
		public const bool AlwaysPreselectEndpoint = false;

		/// <summary>
		/// Certificate store location for the application certificate.
		/// </summary>
		public const string ApplicationCertificateStore = @"%LocalFolder%/OPC Foundation/CertificateStores/MachineDefault";

		/// <summary>
		/// Lower bound assumed for a server-revised keep-alive count. With
		/// AssumedMinimumPublishingInterval, the fastest keep-alive expected is 2 × 100 ms = 200
		/// ms.
		/// </summary>
		public const int AssumedMinimumKeepAliveCount = 2;
		/// <summary>
		/// Three times AssumedMinimumKeepAliveCount (6 = 3 × 2), the ratio OPC UA requires between
		/// the lifetime count and the keep-alive count. At 100 ms this gives a 600 ms lifetime.
		/// </summary>
		public const int AssumedMinimumLifetimeCount = 6;

		/// <summary>
		/// In milliseconds. It is the base for the two assumed minimum counts above, so changing it
		/// scales the smallest expected keep-alive time (200 ms) and lifetime (600 ms) in
		/// proportion.
		/// </summary>
		public const int AssumedMinimumPublishingInterval = 100;

		/// <summary>
		/// Indicates whether to check the fields of the application description.
		/// </summary>
		public const bool CheckApplicationDescription = false;

		/// <summary>
		/// Indicates whether to check the range of available sequence numbers (message numbers).
		/// </summary>
		public const bool CheckAvailableSequenceNumbers = false;

		/// <summary>
		/// Indicates whether to check the results of a Browse service call.
		/// </summary>
		public const bool CheckBrowseResults = false;

		/// <summary>
		/// Indicates whether to check the endpoint domain to see if it matches the host of the Server providing the endpoints.
		/// </summary>
		public const bool CheckEndpointDomain = false;

		/// <summary>
		/// Indicates whether to check the endpoint URL.
		/// </summary>
		public const bool CheckEndpointUrl = false;

		/// <summary>
		/// Indicates whether to check whether the MonitoredItem Id of a notification message matches the MonitoredItem Id of a subscription.
		/// </summary>
		public const bool CheckMonitoredItemId = false;

		/// <summary>
		/// Indicates whether to check a notification message for validity.
		/// </summary>
		public const bool CheckNotificationMessage = false;

		/// <summary>
		/// Indicates whether to check the security mode.
		/// </summary>
		public const bool CheckSecurityMode = false;

		/// <summary>
		/// Indicates whether to check the security policy URI.
		/// </summary>
		public const bool CheckSecurityPolicyUri = false;

		/// <summary>
		/// Indicates whether to check the server application.
		/// </summary>
		public const bool CheckServerApplication = false;

		/// <summary>
		/// Indicates whether to check the server certificate.
		/// </summary>
		public const bool CheckServerCertificate = false;

		/// <summary>
		/// Indicates whether to check the session Id.
		/// </summary>
		public const bool CheckSessionId = false;

		/// <summary>
		/// Indicates whether to check the subscription Id.
		/// </summary>
		public const bool CheckSubscriptionId = false;

		/// <summary>
		/// Indicates whether to check the transport profile URI.
		/// </summary>
		public const bool CheckTransportProfileUri = false;

		/// <summary>
		/// Indicates whether to check the user identity tokens.
		/// </summary>
		public const bool CheckUserIdentityTokens = false;

		/// <summary>
		/// Name of the configuration section that is read when ConfigurationSources includes
		/// AppConfig, which the default value does. Renaming it leaves existing configuration files
		/// with a section that is no longer read.
		/// </summary>
		public const string ClientAppConfigSectionName = @"UAClientEngine";

		/// <summary>
		/// Configuration sources that UAClientEngine and UAServerEngine should use.
		/// </summary>
		public const UAConfigurationSources ConfigurationSources = UAConfigurationSources.AppConfig | UAConfigurationSources.Internal;

		/// <summary>
		/// Upper bound on items per create request. For example, 1,200 items are sent as 500, 500
		/// and 200.
		/// </summary>
		public const int CreateMonitoredItemsChunkSize = 500;

		/// <summary>
		/// Fallback (default) value for DataEncodingName, intended to be used throughout the SDK,
		/// </summary>
		public const string DataEncodingName = "";

		/// <summary>
		/// Same batching rule as CreateMonitoredItemsChunkSize, applied to delete requests.
		/// </summary>
		public const int DeleteMonitoredItemsChunkSize = 500;

		/// <summary>
		/// None means no diagnostic information is requested by default, which keeps responses
		/// small.
		/// </summary>
		public const UADiagnosticsMasks DiagnosticsMasks = UADiagnosticsMasks.None;

		/// <summary>
		/// Amount of time in milliseconds allowed for a server to send endpoint information.
		/// </summary>
		/// <remarks><para>
		/// If the response is longer, the client stops waiting for the response and gives a timeout report. Zero or negative value denotes infinity.
		/// </para></remarks>
		public const int DiscoveryTimeout = +15000;

		/// <summary>
		/// Specified the maximum length that may be returned for the ANSI Text component of a DisplayName.
		/// </summary>
		public const int DisplayNameLengthLimit = +1000;

		/// <summary>
		/// Amount of time in milliseconds allowed for an endpoint selection to complete.
		/// </summary>
		/// <remarks><para>
		/// If the endpoint selection extends beyond its timeout, it is considered a failure. Zero or negative value denotes infinity.
		/// </para></remarks>
		public const int EndpointSelectionTimeout = +30000;


		/// <summary>
		/// Amount of time in milliseconds allowed for any session connection attempt.
		/// </summary>
		/// <remarks><para>
		/// If the connection attempt extends beyond this timeout, it is considered a failure. Zero or negative value denotes infinity.
		/// </para></remarks>
		public const int EngineConnectEntryTimeout = +5000;

		/// <summary>
		/// In milliseconds. It is one fifth of EngineConnectEntryTimeout (1,000 vs 5,000 ms) and
		/// equal to SessionReconnectorTimeout.
		/// </summary>
		public const int EngineReconnectorEntryTimeout = +1000;

		/// <summary>
		/// Amount of time in milliseconds between any session repeated connection attempts.
		/// </summary>
		public const int EngineRetrialDelay = +600000;

		/// <summary>
		/// Amount of time in milliseconds after a standalone connection (ie. not using a session) has finished, until the SessionEngine connection is garbage collected (disposed).
		/// </summary>
		public const int GarbageCollectionPeriod = +2000;

		/// <summary>
		/// Amount of time in milliseconds allowed for session/subscription/monitored item garbage collection to complete in a subscription/monitored item-creating thread.
		/// </summary>
		/// <remarks><para>
		/// Zero or negative value denotes infinity.
		/// </para></remarks>
		public const int GarbageCollectorTimeout = +1000;

		/// <summary>
		/// Certificate store for the list of certificate authority (CA) certificates that are trusted to issue certificates for HTTPS.
		/// </summary>
		public const string IssuerHttpsCertificateStore = @"%LocalFolder%/OPC Foundation/CertificateStores/HTTPS Certificate Authorities";

		/// <summary>
		/// The limit (one-sided) on queue length for publishing keep-alive messages when messages are chronologically accepted.
		/// </summary>
		public const int KeepAliveQueueLimit = +100;

		/// <summary>
		/// The same factor of 5 as the other tolerance factors, applied to the revised lifetime
		/// count. Against the default SubscriptionLifetimeCount of 1,000, it gives 5,000 upward or
		/// 200 downward.
		/// </summary>
		public const float LifetimeCountToleranceFactor = +5;

		/// <summary>
		/// Fallback (default) value for LocaleId, intended to be used throughout the SDK,
		/// </summary>
		public const string LocaleId = @"";

		/// <summary>
		/// A factor in the logical staleness tolerance expression.
		/// </summary>
		public const float LogicalStalenessFactor = +1;

		/// <summary>
		/// An extra time on top of the logical staleness tolerance expression.
		/// </summary>
		public const int LogicalStalenessTolerance = +5;

		/// <summary>
		/// Suspicion threshold for the requested session timeout (if it's outside the normal range).
		/// </summary>
		/// <remarks><para>
		/// 30 minutes.
		/// </para></remarks>
		public const int LongestNormalRequestedSessionTimeout = 30 * 60 * 1000;

		/// <summary>
		/// Suspicion threshold for the revised session timeout (if it's outside the normal range).
		/// </summary>
		/// <remarks>
		/// 30 minutes
		/// </remarks>
		public const int LongestNormalRevisedSessionTimeout = 30 * 60 * 1000;

		/// <summary>
		/// Time factor for setting up max keep-alive count.
		/// </summary>
		public const float MaxKeepAliveCountToleranceFactor = +5;

		/// <summary>
		/// Maximum allowed time to hold back the LifetimeDue.
		/// </summary>
		public const double MaxLifetimeDueTime = 2147483646.0;

		/// <summary>
		/// The maximum number of dormant sessions a client is prepared to keep.
		/// </summary>
		public const int MaximumDormantSessions = +1000;

		/// <summary>
		/// Suspicion threshold factor for unusually large requests.
		/// </summary>
		public const float MaximumRequestSizeUnusuallyLargeFactor = +5;

		/// <summary>.
		/// Acceptable MessageSecurityMode values.
		/// </summary>
		public const UAMessageSecurityModes MessageSecurityModes = UAMessageSecurityModes.All;

		public const Sign MessageSecurityPreference = Sign.Negative;

		/// <summary>
		/// Same batching rule as CreateMonitoredItemsChunkSize, applied to modify requests.
		/// </summary>
		public const int ModifyMonitoredItemsChunkSize = 500;

		/// <summary>
		/// Amount of time in milliseconds between repeated MonitoredItemCreateRequest/MonitoredItemModifyRequest.
		/// </summary>
		public const int MonitoredItemRetrialDelay = +60000;

		/// <summary>
		/// Limit on the source timestamp advance when accepting.
		/// </summary>
		/// <remarks>
		/// 23 hours.
		/// </remarks>
		public const double MonitoredItemTimestampAdvanceLimit = 23 * 60 * 60 * 1000;

		/// <summary>
		/// Default call timeout in milliseconds.
		/// </summary>
		public const int OperationTimeout = +120000;

		/// <summary>
		/// Indicates whether to perform discovery on multiple endpoints in parallel.
		/// </summary>
		public const bool ParallelDiscovery = true;

		/// <summary>
		/// The limit (one-sided) on queue length for unpublished notification messages when messages are chronologically accepted.
		/// </summary>
		/// <remarks><para>
		/// The specifies the maximum soft limit number of notification messages that the SDK is allowed to accumulate for publishing. Once this limit is reached, the oldest notification messages are thrown away as new ones arrive.
		/// </para></remarks>
		public const int PendingMessagesLimit = +100;

		/// <summary>
		/// The number of initial pending message queue slots to preallocate when a subscription is created on our side.
		/// </summary>
		public const int PendingMessagesPreallocate = +2;

		/// <summary>
		/// A factor in the physical staleness tolerance expression.
		/// </summary>
		public const float PhysicalStalenessFactor = +1;

		/// <summary>
		/// An extra time on top of the physical/real-time staleness tolerance expression.
		/// </summary>
		/// <remarks>
		/// 2000 ms = 2 s.
		/// </remarks>
		public const int PhysicalStalenessTolerance = +2000;

		/// <summary>
		/// Amount of time that a preselected endpoint is considered valid.
		/// </summary>
		public const int PreselectedEndpointValidityPeriod = +60000;

		/// <summary>
		/// Fallback (default) value for ProtocolName, intended to be used throughout the SDK,
		/// </summary>
		public const string ProtocolName = @"";

		/// <summary>
		/// Amount of time in milliseconds during a Status = Receiving/PublishingHalted notification message needs to proceed in order to be accepted as is without querying the publishing status.
		/// </summary>
		public const int PublishingHaltedProbationaryPeriod = +5000;

		/// <summary>
		/// Factor in which the resulting PublishingInterval can be different than the requested PublishingInterval.
		/// </summary>
		public const float PublishingIntervalToleranceFactor = +5;

		/// <summary>
		/// The limit (one-sided) on queue length for publish status changes.
		/// </summary>
		public const int PublishStatusChangedQueueLimit = +100;

		/// <summary>
		/// Limit on the source timestamp advance when accepting.
		/// </summary>
		/// <remarks>
		/// 23 hours.
		/// </remarks>
		public const double ReadTimestampAdvanceLimit = 23 * 60 * 60 * 1000;

		/// <summary>
		/// Amount of time in milliseconds between any repeated CreateSessionRequest/ActivateSessionRequest or CreateSubscriptionRequest/ModifySubscriptionRequest.
		/// </summary>
		public const int ReconnectionPeriod = +5000;

		/// <summary>
		/// Certificate store where all rejected certificates should be placed so that they can be viewed by the Administrator later during authentication, or an empty string if rejected certificates should not be stored.
		/// </summary>
		public const string RejectedCertificateStore = @"%LocalFolder%/OPC Foundation/CertificateStores/RejectedCertificates";

		/// <summary>
		/// The Client should request that the Server return this number of References per Node during a Browse or BrowseNext operation.
		/// </summary>
		/// <remarks>
		/// If this parameter is specified to 0, no maximum is requested.
		/// </remarks>
		public const int RequestedMaxReferencesPerNode = 0;

		/// <summary>
		/// The limit on the requested number of References per Node during a Browse or BrowseNext operation.
		/// </summary>
		public const int RequestedMaxReferencesPerNodeLimited = 400;

		/// <summary>
		/// Indicates whether to require hostname match between the certificate and the endpoint URL.
		/// </summary>
		public const bool RequireHostMatchCertificate = false;

		/// <summary>
		/// Indicates whether to require software certificates to match server application certificates.
		/// </summary>
		public const bool RequireMatchingServerSoftwareCertificates = false;

		/// <summary>
		/// Indicates whether to require a minimum revised lifetime count.
		/// </summary>
		public const bool RequireMinimumRevisedLifetimeCount = false;

		/// <summary>
		/// Indicates whether to check the contents of the serverSignature member of the returned object for validity.
		/// </summary>
		public const bool RequireNonEmptyServerSignature = false;

		/// <summary>
		/// Indicates whether to require that the session's ServerEndpoints match up with Discovered endpoints.
		/// </summary>
		public const bool RequireServerEndpointsMatchDiscovery = false;

		/// <summary>
		/// Indicates whether to check that timestamps are as requested.
		/// </summary>
		public const bool RequireTimestampsAsRequested = false;

		/// <summary>
		/// Indicates whether to require unique authentication tokens.
		/// </summary>
		public const bool RequireUniqueAuthenticationToken = false;

		/// <summary>
		/// Indicates whether to require unique server nonces.
		/// </summary>
		public const bool RequireUniqueServerNonce = false;

		/// <summary>
		/// Indicates whether to check authentication token validity.
		/// </summary>
		public const bool RequireValidAuthenticationToken = false;

		/// <summary>
		/// Indicates whether to require all URLs to be valid and in the right endpoint domain.
		/// </summary>
		public const bool RequireValidDiscoveryUrls = false;

		/// <summary>
		/// Indicates whether to require that the MonitoredItem RevisedQueueSize does not differ too much from its requested value.
		/// </summary>
		public const bool RequireValidRevisedQueueSize = false;

		/// <summary>
		/// Indicates whether to require that the MonitoredItem RevisedSamplingInterval does not differ too much from its requested value.
		/// </summary>
		public const bool RequireValidRevisedSamplingInterval = false;

		/// <summary>
		/// Indicates whether to check server nonce validity.
		/// </summary>
		public const bool RequireValidServerNonce = false;

		public const bool ReturnSameSites = true;

		/// <summary>
		/// Factor in which the revised queue size for publishing a MonitoredItem can be different than the requested value.
		/// </summary>
		public const float RevisedQueueSizeToleranceFactor = +5;

		/// <summary>
		/// Factor in which the revised sampling interval for publishing a MonitoredItem can be different than the requested value.
		/// </summary>
		public const float RevisedSamplingIntervalToleranceFactor = +5;

		/// <summary>
		/// In milliseconds. It equals SubscriptionPublishingInterval, so by default a value is
		/// sampled once per 1 s publishing cycle.
		/// </summary>
		public const int SamplingInterval = +1000;

		/// <summary>
		/// Indicates whether to create a copy of the notification data value.
		/// </summary>
		public const bool SanitizeNotificationDataValue = false;

		/// <summary>
		/// Indicates whether to sanitize references (assign new instances of objects representing node Ids).
		/// </summary>
		public const bool SanitizeReferenceDescriptions = false;

		/// <summary>
		/// Server counterpart of ClientAppConfigSectionName. The two names differ so that one
		/// configuration file can hold both sections.
		/// </summary>
		public const string ServerAppConfigSectionName = @"UAServerEngine";

		/// <summary>
		/// Amount of time in milliseconds between repeated attempts after a server shutdown.
		/// </summary>
		public const int ServerShutdownRetrialDelay = +10000;

		/// <summary>
		/// Amount of time in milliseconds before a CloseSession is considered unsuccessful).
		/// </summary>
		public const int SessionCloseTimeout = +10000;

		/// <summary>
		/// Amount of time in milliseconds before a CreateSession+ActivateSession is considered unsuccessful).
		/// </summary>
		public const int SessionConnectTimeout = +60000;

		/// <summary>
		/// A SessionDormancyPeriod determines for how long a client should keep a dormant session.
		/// </summary>
		/// <remarks>
		/// 240 hours = 10 days
		/// </remarks>
		public const int SessionDormancyPeriod = 24 * 60 * 60 * 1000 * 10;

		/// <summary>
		/// Amount of time in milliseconds before a session is considered to be closed due to inactivity.
		/// </summary>
		public const int SessionHoldPeriod = +5000;

		/// <summary>
		/// Amount of time in milliseconds between keep alive procedure for existing sessions.
		/// </summary>
		public const int SessionKeepAliveInterval = +5000;

		/// <summary>
		/// Extended SessionKeepAliveInterval for debug purposes.
		/// </summary>
		public const int SessionKeepAliveIntervalDebug = 24 * 60 * 60 * 1000 * 1;

		/// <summary>
		/// Amount of time in milliseconds spent re-establishing a session if connection was lost.
		/// </summary>
		public const int SessionReconnectorTimeout = +1000;

		/// <summary>
		/// Amount of time in milliseconds between any session repeated connection attempts.
		/// </summary>
		public const int SessionRetrialDelay = +10000;

		/// <summary>
		/// Amount of time in milliseconds before a session is requested to timeout.
		/// </summary>
		public const int SessionTimeout = +60000;

		/// <summary>
		/// 10 minutes (600,000 ms), which is ten times SessionTimeout. It stays within the normal
		/// range that LongestNormalRequestedSessionTimeout (30 minutes) marks. These products are
		/// evaluated at compile time, and an int in milliseconds tops out near 24.8 days, so larger
		/// factors fail to compile.
		/// </summary>
		public const int SessionTimeoutDebug = 60 * 1000 * 10;

		/// <summary>
		/// Suspicion threshold factor for an unusually extended session timeout.
		/// </summary>
		public const float SessionTimeoutUnusuallyExtendedFactor = +5;

		/// <summary>
		/// ShortestAllowedRevisedSessionTimeout.
		/// </summary>
		public const double ShortestAllowedRevisedSessionTimeout = 0.0;

		/// <summary>
		/// Suspicion threshold for the requested session timeout (if it's outside the normal range).
		/// </summary>
		/// <remarks>
		/// 5 seconds
		/// </remarks>
		public const int ShortestNormalRequestedSessionTimeout = 5 * 1000;

		/// <summary>
		/// Suspicion threshold for the revised session timeout (if it's outside the normal range).
		/// </summary>
		/// <remarks>
		/// 5 seconds
		/// </remarks>
		public const int ShortestNormalRevisedSessionTimeout = 5 * 1000;

		/// <summary>
		/// Suspicion threshold for unusually short revised session timeout.
		/// </summary>
		/// <remarks>
		/// 10 sec
		/// </remarks>
		public const int ShortestRevisedSessionTimeoutUnusuallyExtended = 10 * 1000;

		/// <summary>
		/// 4840 is the registered OPC UA TCP port. The host is localhost, so this endpoint reaches
		/// only a server on the same machine.
		/// </summary>
		public const string StandardOpcTcpEndpoint = @"opc.tcp://localhost:4840/";

		/// <summary>
		/// SamplingInterval to sample values used by the status subscription.
		/// </summary>
		/// <remarks>
		/// 15 seconds.
		/// </remarks>
		public const int StatusSubscriptionSamplingInterval = 15 * 1000;

		/// <summary>
		/// Fastest KeepAliveInterval for any subscription.
		/// </summary>
		public const int SubscriptionFastestKeepAliveInterval = +5000;

		/// <summary>
		/// Extended SubscriptionFastestKeepAliveInterval for debug purposes.
		/// </summary>
		public const int SubscriptionFastestKeepAliveIntervalDebug = 24 * 60 * 60 * 1000 * 1;

		/// <summary>
		/// Fastest LifetimeInterval for any subscription.
		/// </summary>
		public const int SubscriptionFastestLifetimeInterval = 15 * 1000;

		/// <summary>
		/// Extended SubscriptionFastestLifetimeInterval for debug purposes.
		/// </summary>
		public const int SubscriptionFastestLifetimeIntervalDebug = 24 * 60 * 60 * 1000 * 3;

		/// <summary>
		/// Keep-alive count requested for a subscription.
		/// </summary>
		public const int SubscriptionKeepAliveCount = +10;

		/// <summary>
		/// Lifetime count requested for a subscription.
		/// </summary>
		public const int SubscriptionLifetimeCount = +1000;

		/// <summary>
		/// Priority of messages.
		/// </summary>
		public const int SubscriptionPriority = +255;

		/// <summary>
		/// In milliseconds. With the default counts, keep-alives come every 10 × 1,000 ms = 10 s,
		/// above SubscriptionFastestKeepAliveInterval (5 s). The lifetime is 1,000 × 1,000 ms,
		/// about 16.7 minutes, above SubscriptionFastestLifetimeInterval (15 s). Re-check both
		/// bounds when changing any of these three values.
		/// </summary>
		public const int SubscriptionPublishingInterval = +1000;

		/// <summary>
		/// In milliseconds. It is shorter than SessionRetrialDelay (10 s) and
		/// MonitoredItemRetrialDelay (60 s), so failed subscriptions are retried sooner than
		/// sessions or monitored items.
		/// </summary>
		public const int SubscriptionRetrialDelay = +3000;

		/// <summary>
		/// Indicates whether to swallow notification messages and other subscription-related events sent while an exception has occurred.
		/// </summary>
		public const bool SwallowNotificationsInFailure = true;

		/// <summary>
		/// Certificate store for the list of HTTPS application certificates that are trusted to communicate over HTTPS.
		/// </summary>
		public const string TrustedHttpsCertificateStore = @"%LocalFolder%/OPC Foundation/CertificateStores/HTTPS Applications";

		/// <summary>
		/// Certificate store for the list of certificate authority (CA) certificates that are trusted to issue certificates that peers will accept.
		/// </summary>
		public const string TrustedIssuersCertificateStore = @"%LocalFolder%/OPC Foundation/CertificateStores/UA Certificate Authorities";

		/// <summary>
		/// Certificate store for the list of trusted applications. A peer must store client's application certificate in this store before the client will trust it.
		/// </summary>
		public const string TrustedPeersCertificateStore = @"%LocalFolder%/OPC Foundation/CertificateStores/UA Applications";

		public const bool UpdateEndpointBeforeConnect = false;

		/// <summary>
		/// Indicates whether to use a custom callback for HTTPS certificate validation.
		/// </summary>
		public const bool UseCustomHttpsCertificateValidation = true;

		/// <summary>.
		/// Acceptable UserIdentityToken types.
		/// </summary>
		public const UserIdentityTokenTypes UserIdentityTokenTypes = UserIdentityTokenTypes.UserName | UserIdentityTokenTypes.Anonymous | UserIdentityTokenTypes.Certificate | UserIdentityTokenTypes.IssuedToken;

		/// <summary>
		/// Determines whether to use strict matching when comparing endpoint URLs to see if they match.
		/// </summary>
		public const bool UseStrictUrlMatch = false;

		/// <summary>
		/// Standard OPC-UA .NET SDK TCP endpoint for the .NET Expert Wizard server.
		/// </summary>
		public const string WizardOpcTcpEndpoint = @"opc.tcp://localhost:48040/";


		/// <summary>
		/// Determines whether the narrowest integer type possible should be used when WRITING integral variant values in most cases (but not in cases where an explicit type for the VARIANT has been specified).
		/// </summary>
		public const bool WriteNarrowestIntegerType = true;

		/// <summary>
		/// Determines whether the narrowest (single precision) VARIANT type possible should be used when WRITING real (floating point) data values in most cases (but not in cases where an explicit type for the VARIANT has been specified).
		/// </summary>
		public const bool WriteNarrowestRealType = false;
	}
}
