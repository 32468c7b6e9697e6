// NamingConsistencyRule: Types / UAEngineEventIds

namespace BriviNex.EasyOpc.UA.Toolkit.Diagnostics
{
	// ReSharper disable once InconsistentNaming
	internal static class UAEngineEventIds
	{
		// ERROR+WARNING (1-99)

        public const int EngineInternalError = 001;
        /// <summary>
        /// Literals such as 001 on EngineInternalError and 002 here are plain decimal in C#, so
        /// they evaluate to 1 and 2. The leading zeros only line the ID up with its range. No two
        /// constants in this class share a value, so an ID points back to exactly one constant.
        /// </summary>
        public const int EngineInternalWarning = 002;

        // ENGINE (100-199)

        public const int EngineConnecting = 101;
        /// <summary>
        /// The engine lifecycle runs 101 to 106 in this order: connecting, failure, success,
        /// disconnecting, disconnected, reconnection plan. The session lifecycle at 2021 to 2026
        /// repeats the same sequence, so each session ID is the engine ID plus 1920. For example,
        /// 102 + 1920 = 2022 for a connect failure.
        /// </summary>
        public const int EngineConnectFailure = 102;
        public const int EngineConnectSuccess = 103;
        public const int EngineDisconnecting = 104;
        public const int EngineDisconnected = 105;
        public const int EngineReconnectionPlan = 106;
        /// <summary>
        /// After the lifecycle block, IDs move in steps of ten (111, 121, 131, 141, 151). The tens
        /// digit groups one topic and the units digit picks the case within it. For example, 121
        /// and 122 both concern configuration, and 141 to 143 all concern application
        /// configuration.
        /// </summary>
        public const int EngineApplicationInfo = 111;
        public const int ConfigurationSectionErrors = 121;
        public const int ConfigurationCastFailure = 122;
        /// <summary>
        /// SuppressMessage only silences the code-analysis spelling rule CA1704 for the token Sdk
        /// in this identifier. It applies to one member, so it is repeated on the next constant,
        /// and it changes neither the value nor run-time behaviour.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sdk")]
        public const int SdkConfigurationProviderFailure = 131;
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sdk")]
        public const int SdkConfigurationProviderSuccess = 132;
        public const int ApplicationConfigurationApplicationNameNotAX520CommonName = 141;
        public const int ApplicationConfigurationApplicationNameNotEqualToCertificateSubject = 142;
        public const int ApplicationConfigurationParameters = 143;
        /// <summary>
        /// Because these are const fields, their values are inlined into the compiled code that
        /// references them. Renumbering an ID therefore takes effect only where that code is
        /// rebuilt.
        /// </summary>
        public const int ClientCertificateParameters = 151;

        // APPLICATION DESCRIPTION (1000-1099)
        
        public const int ApplicationDescriptionApplicationUriNullOrEmpty = 1001;
        /// <summary>
        /// Application description checks run 1001 to 1010. Several reappear for endpoint
        /// descriptions with the same last two digits plus 1100: DiscoveryUrlsNull 1007 becomes
        /// EndpointDescriptionDiscoveryUrlsNull 2107, and the 1008/2108 and 1009/2109 pairs follow
        /// the same pattern.
        /// </summary>
        public const int ApplicationDescriptionApplicationUriInvalid = 1002;
        public const int ApplicationDescriptionApplicationUriHostNameInvalid = 1003;
        public const int ApplicationDescriptionApplicationUriIPAddressInvalid = 1004;
        public const int ApplicationDescriptionProductUriNullOrEmpty = 1005;
        public const int ApplicationDescriptionApplicationNameNullOrEmpty = 1006;
        public const int ApplicationDescriptionDiscoveryUrlsNull = 1007;
        public const int ApplicationDescriptionDiscoveryUrlsEmpty = 1008;
        public const int ApplicationDescriptionApplicationTypeClient = 1009;
        public const int ApplicationDescriptionApplicationTypeDiscoveryServer = 1010;
        /// <summary>
        /// The server-on-network name and the two duplicate base URL cases sit at 1020, 1030 and
        /// 1031. That leaves 1011 to 1019 and 1021 to 1029 unused in this class.
        /// </summary>
        public const int ServerOnNetworkServerNameNullOrEmpty = 1020;
        public const int ServerFoundBaseUrlDuplicate = 1030;
        public const int ServerOnNetworkFoundBaseUrlDuplicate = 1031;

		// ENDPOINT SELECTION (2000-2099)

        public const int EndpointSelectionCandidateReport = 2001;
        /// <summary>
        /// IDs 2002 to 2004 separate a selected endpoint with zero security level, one without
        /// security and one with security. IDs 2005 and 2006 are the two outcomes of the site/port
        /// override check.
        /// </summary>
        public const int SelectedEndpointWithZeroSecurityLevel = 2002;
        public const int SelectedEndpointDoesNotUseSecurity = 2003;
        public const int SelectedEndpointUsesSecurity = 2004;
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Overriden")]
        public const int SelectedEndpointSiteOrPortOverriden = 2005;
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Overriden")]
        public const int SelectedEndpointSiteAndPortNotOverriden = 2006;

		// USER TOKEN SELECTION (2010-2019)

        public const int UserTokenSelectionCandidateReport = 2011;
        /// <summary>
        /// User token IDs 2011 to 2013 report the candidate list first, then whether a user
        /// identity was not associated or associated.
        /// </summary>
        public const int UserIdentityNotAssociated = 2012;
        public const int UserIdentityAssociated = 2013;

        // SESSION (2020-2099)

        public const int SessionConnecting = 2021;
        public const int SessionConnectFailure = 2022;
        public const int SessionConnectSuccess = 2023;
        public const int SessionDisconnecting = 2024;
        public const int SessionDisconnected = 2025;
        public const int SessionReconnectionPlan = 2026;
        public const int SessionEndpointSelected = 2031;
        public const int SessionCloseFailure = 2032;
        
        /// <summary>
        /// IDs 2041 to 2043 form one group: the certificate validation error, then whether the
        /// fallback rejected or accepted the certificate.
        /// </summary>
        public const int ServerCertificateValidationError = 2041;
        public const int ServerCertificateFallbackRejected = 2042;
        public const int ServerCertificateFallbackAccepted = 2043;
        
        /// <summary>
        /// Publish-related session IDs occupy 2051 to 2063 with no gaps. Keep-alive queue overflow
        /// then sits alone at 2071.
        /// </summary>
        public const int SessionPublishError = 2051;
        public const int AvailableSequenceNumbersEmpty = 2052;
        public const int AvailableSequenceNumberAlreadyAcknowledged = 2053;
        public const int AvailableSequenceNumberUnknown = 2054;
        public const int SequenceNumberNotAsRequested = 2055;
        public const int SequenceNumberZero = 2056;
        public const int SequenceNumberReused = 2057;
        public const int NotificationMessageEmpty = 2058;
        public const int NotificationAcknowledgeResultCountIncorrect = 2059;
        public const int NotificationAcknowledgeDiagnosticsCountIncorrect = 2060;
        public const int NotificationAcknowledgeError = 2061;
        public const int PublishResponseSubscriptionIdUnknown = 2062;
        public const int PendingMessageListOverflow = 2063;

        public const int KeepAliveQueueOverflow = 2071;

        /// <summary>
        /// Endpoint description checks fill 2101 to 2116 with no gaps. A null URL and an empty URL
        /// get separate IDs (2101, 2102), whereas server and application URI each use one
        /// NullOrEmpty ID.
        /// </summary>
        public const int EndpointDescriptionEndpointUrlNull = 2101;
        public const int EndpointDescriptionEndpointUrlEmpty = 2102;
        public const int EndpointDescriptionEndpointUrlInvalid = 2103;
        public const int EndpointDescriptionEndpointUrlHostNotInCertificate = 2104;
        public const int EndpointDescriptionServerNullOrEmpty = 2105;
        public const int EndpointDescriptionApplicationUriNullOrEmpty = 2106;
        public const int EndpointDescriptionDiscoveryUrlsNull = 2107;
        public const int EndpointDescriptionDiscoveryUrlsEmpty = 2108;
        public const int EndpointDescriptionApplicationTypeClient = 2109;
        public const int EndpointDescriptionSecurityModeInvalid = 2110;
        public const int EndpointDescriptionSecurityPolicyUriEmpty = 2111;
        public const int EndpointDescriptionSecurityPolicyUriInvalid = 2112;
        public const int EndpointDescriptionIssuedTokenTypeEmpty = 2113;
        public const int EndpointDescriptionTransportProfileUriEmpty = 2114;
        public const int EndpointDescriptionTransportProfileUriInvalid = 2115;
        public const int EndpointDescriptionServerCertificateInvalid = 2116;

        public const int SessionIdDuplicate = 2121;
        public const int SessionIdNull = 2122;
        public const int SessionIdStringEmpty = 2123;

        public const int AuthenticationTokenDuplicate = 2131;
        public const int AuthenticationTokenNull = 2132;

        /// <summary>
        /// CA1720 is suppressed here for the word long, and on the next constant for short, because
        /// both words are also C# type names. The suppression affects analysis output only.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "long")]
        public const int RequestedSessionTimeoutUnusuallyLong = 2141;
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "short")]
        public const int RequestedSessionTimeoutUnusuallyShort = 2142;

        /// <summary>
        /// Revised session timeout IDs 2151 to 2155 mirror the requested-timeout pair at 2141 and
        /// 2142, keeping UnusuallyLong and UnusuallyShort as the last two. They add below-minimum,
        /// different and unusually-extended cases ahead of that pair.
        /// </summary>
        public const int RevisedSessionTimeoutBelowMinimum = 2151;
        public const int RevisedSessionTimeoutDifferent = 2152;
        public const int RevisedSessionTimeoutUnusuallyExtended = 2153;
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "long")]
        public const int RevisedSessionTimeoutUnusuallyLong = 2154;
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "short")]
        public const int RevisedSessionTimeoutUnusuallyShort = 2155;

        /// <summary>
        /// Each server-returned item has its own tens block: nonce 2161 to 2163, software
        /// certificates 2171 to 2174, signature 2181, request message size 2191 and 2192, and
        /// client software certificate results 2201 and 2202.
        /// </summary>
        public const int ServerNonceDuplicate = 2161;
        public const int ServerNonceNull = 2162;
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "short")]
        public const int ServerNonceTooShort = 2163;
        
        public const int ServerSoftwareCertificatesEmpty = 2171;
        public const int ServerSoftwareCertificateProductUriNull = 2172;
        public const int ServerSoftwareCertificateProductUriUnknown = 2173;
        public const int ServerSoftwareCertificateProductUriNotFound = 2174;
        public const int ServerSignatureEmpty = 2181;

        public const int MaxRequestMessageSizeUnusuallyLargeRelative = 2191;
        public const int MaxRequestMessageSizeDeterminedByServer = 2192;

        public const int ClientSoftwareCertificateIncorrectResultCount = 2201;
        public const int ClientSoftwareCertificateRejectedByServer = 2202;

        public const int ServerEndpointsDoNotMatchDiscovery = 2211;

        // SUBSCRIPTION (3000-3199)

        public const int SubscriptionPerformChangesFailure = 3001;
        public const int SubscriptionCompensateChangesFailure = 3002;
        public const int SubscriptionRemoveFailure = 3003;

        public const int PublishingCountsAdjusted = 3011;
        public const int PublishingStopped = 3012;
        public const int PublishingRecovered = 3013;
        public const int PublishingHalted = 3014;
        public const int RepublishMissingMessages = 3021;

        public const int PublishTimeAhead = 3031;
        public const int PublishTimeStale = 3032;

        public const int DataChangeNotificationMonitoredItemsEmpty = 3041;
        public const int MonitoredItemNotificationClientHandleUnknown = 3051;
        public const int MonitoredItemNotificationServerTimestampAhead = 3052;
        public const int MonitoredItemNotificationSourceTimestampAhead = 3053;

        public const int PublishStatusChangedQueueOverflow = 3061;

        public const int SubscriptionIdDuplicate = 3101;

        /// <summary>
        /// The revised-value checks share one shape: Different at x1, AboveToleranceRange at x2 and
        /// BelowToleranceRange at x3, as in 3111 to 3113 and 3121 to 3123. Lifetime count inserts
        /// BelowMinimum at 3132, which shifts its tolerance pair to 3133 and 3134.
        /// </summary>
        public const int RevisedPublishingIntervalDifferent = 3111;
        public const int RevisedPublishingIntervalAboveToleranceRange = 3112;
        public const int RevisedPublishingIntervalBelowToleranceRange = 3113;

        public const int RevisedMaxKeepAliveCountDifferent = 3121;
        public const int RevisedMaxKeepAliveCountAboveToleranceRange = 3122;
        public const int RevisedMaxKeepAliveCountBelowToleranceRange = 3123;

        public const int RevisedLifetimeCountDifferent = 3131;
        public const int RevisedLifetimeCountBelowMinimum = 3132;
        public const int RevisedLifetimeCountAboveToleranceRange = 3133;
        public const int RevisedLifetimeCountBelowToleranceRange =  3134;

        public const int StatusSubscriptionFailure = 3201;

		// MONITORED ITEM (4000-4199)

		public const int MonitoredItemDeleteError = 4003;

		public const int MonitoredItemIdInvalid = 4101;
        public const int MonitoredItemIdDuplicate = 4102;

        /// <summary>
        /// Sampling interval and queue size order their cases differently from the subscription
        /// checks. Invalid comes first (4111, 4121) and Different comes last (4114, 4125).
        /// </summary>
        public const int RevisedSamplingIntervalInvalid = 4111;
        public const int RevisedSamplingIntervalAboveToleranceRange = 4112;
        public const int RevisedSamplingIntervalBelowToleranceRange = 4113;
        public const int RevisedSamplingIntervalDifferent = 4114;
        
        public const int RevisedQueueSizeInvalid = 4121;
        /// <summary>
        /// Only queue size has an IsNotOne case, at 4122, which moves its tolerance pair to 4123
        /// and 4124.
        /// </summary>
        public const int RevisedQueueSizeIsNotOne = 4122;
        public const int RevisedQueueSizeAboveToleranceRange = 4123;
        public const int RevisedQueueSizeBelowToleranceRange = 4124;
        public const int RevisedQueueSizeDifferent = 4125;
	}
}
