/*
 * Holds compile-time defaults for the client engine settings: timeouts and periods, tolerance
 * factors, chunk sizes, certificate store paths, and switches for optional checks. Because each
 * member is const, its value is copied into every place that uses it when that code is built. A
 * changed value therefore takes effect only after the using code is recompiled. Since the class is
 * internal, all of that code lies in this assembly.
 */
using BriviNex.BaseLib;
using BriviNex.BaseLib.Globalization;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Static and internal, so it cannot be instantiated and cannot be seen outside its assembly.
    /// </summary>
    internal static class UADefinitions
    {
        #region EasyUAClientSettings-related

        public const int AcknowledgedMessagesLimit = 100;

        public const bool AllowCertificatePrompt = true;

        public const bool AllowEndpointDomainPrompt = true;

        public const UAMessageSecurityModes AllowedMessageSecurityModes = UAMessageSecurityModes.All;

        public const bool AllowPublishTimeAhead = true;

        public const bool AllowPublishTimeStale = true;

        /// <summary>
        /// The doubled backslashes are C# escapes that give single backslashes, and the
        /// percent-delimited token is kept literally in the constant rather than expanded here.
        /// </summary>
        public const string ApplicationCertificateStore = "%CommonApplicationData%\\OPC Foundation\\CertificateStores\\MachineDefault";

        public const string ApplicationCertificateSubject = "";

        public const string ApplicationName = "";

        public const string ApplicationUriString = "";

        public const int AssumedMinimumKeepAliveCount = 2;

        public const int AssumedMinimumLifetimeCount = 6;

        public const int AssumedMinimumPublishingInterval = 100;

        /// <summary>
        /// Every Check and Require switch in this region defaults to false, so those optional
        /// validations start disabled.
        /// </summary>
        public const bool CheckApplicationDescription = false;

        public const bool CheckAvailableSequenceNumbers = false;

        public const bool CheckBrowseResults = false;

        public const bool CheckEndpointDomain = false;

        public const bool CheckEndpointUrl = false;

        public const bool CheckMonitoredItemId = false;

        public const bool CheckNotificationMessage = false;

        public const bool CheckSecurityMode = false;

        public const bool CheckSecurityPolicyUri = false;

        public const bool CheckServerApplication = false;

        public const bool CheckServerCertificate = false;

        public const bool CheckSessionId = false;

        public const bool CheckSubscriptionId = false;

        public const bool CheckTransportProfileUri = false;

        public const bool CheckUserIdentityTokens = false;

        public const string ConfigSectionName = "UAClientEngine";

        /// <summary>
        /// Joins two configuration sources into one default value with bitwise OR.
        /// </summary>
        public const UAConfigurationSources ConfigurationSources = UAConfigurationSources.Internal | UAConfigurationSources.AppConfig;

        public const int CreateMonitoredItemsChunkSize = 500;

        public const int DeleteMonitoredItemsChunkSize = 500;

        public const UADiagnosticsMasks DiagnosticsMasks = UADiagnosticsMasks.None;

        public const int DiscoveryTimeout = 15000;

        public const int DisplayNameLengthLimit = 1000;

        public const int EndpointSelectionTimeout = 30000;

        public const int EngineReconnectorTimeout = 1000;

        /// <summary>
        /// 600,000 is ten times the 60,000 of MonitoredItemRetrialDelay.
        /// </summary>
        public const int EngineRetrialDelay = 600000;

        public const int GarbageCollectionPeriod = 2000;

        public const int GarbageCollectorTimeout = 1000;

        public const int KeepAliveQueueLimit = 100;

        /// <summary>
        /// The integer literal 5 is converted implicitly to the float 5.0f here and in the other
        /// tolerance factors.
        /// </summary>
        public const float LifetimeCountToleranceFactor = 5;

        public const string LocaleId = "";

#pragma warning disable 618
        /// <summary>
        /// Compiler warning 618, about use of an obsolete member, is turned off only around this
        /// declaration and turned back on right after it.
        /// </summary>
        public const float LogicalStalenessFactor = 1;
#pragma warning restore 618

        public const int LogicalStalenessTolerance = 5;

        /// <summary>
        /// 30 * 60 * 1000 is computed at compile time as 1,800,000, which is thirty minutes counted
        /// in milliseconds.
        /// </summary>
        public const int LongestNormalRequestedSessionTimeout = 30 * 60 * 1000;

        public const int LongestNormalRevisedSessionTimeout = 30 * 60 * 1000;

        public const float MaxKeepAliveCountToleranceFactor = 5;

        /// <summary>
        /// This is Int32.MaxValue minus one, stored as a double.
        /// </summary>
        public const double MaxLifetimeDueTime = 2147483646.0;

        public const float MaximumRequestSizeUnusuallyLargeFactor = 5;

        public const Sign MessageSecurityPreference = Sign.Negative;

        public const int ModifyMonitoredItemsChunkSize = 500;

        public const int MonitoredItemRetrialDelay = 60000;

        /// <summary>
        /// 82,800,000 is 23 hours in milliseconds (23 × 3,600,000), and the publish-time and
        /// read-timestamp limits below use the same figure.
        /// </summary>
        public const double MonitoredItemTimestampAdvanceLimit = 82800000;

        public const bool ParallelDiscovery = true;

        public const int PendingMessagesLimit = 100;

        public const int PendingMessagesPreallocate = 2;

        public const float PhysicalStalenessFactor = 1;

        public const int PhysicalStalenessTolerance = 2000;

        public const string ProductUriString = "";

        public const int PublishingHaltedProbationaryPeriod = 5000;

        public const float PublishingIntervalToleranceFactor = 5;

        public const int PublishStatusChangedQueueLimit = 100;

        public const double PublishTimeAdvanceLimit = 82800000;

        public const double PublishTimeStalenessLimit = 82800000;

        public const double ReadTimestampAdvanceLimit = 82800000;

        public const int ReconnectionPeriod = 5000;

        public const int RequestedMaxReferencesPerNode = 0;

        public const bool RequireHostMatchCertificate = false;

        public const bool RequireMatchingServerSoftwareCertificates = false;

        public const bool RequireMinimumRevisedLifetimeCount = false;

        public const bool RequireNonEmptyServerSignature = false;

        public const bool RequireServerEndpointsMatchDiscovery = false;

        public const bool RequireTimestampsAsRequested = false;

        public const bool RequireUniqueAuthenticationToken = false;

        public const bool RequireUniqueServerNonce = false;

        public const bool RequireValidAuthenticationToken = false;

        public const bool RequireValidDiscoveryUrls = false;

        public const bool RequireValidRevisedQueueSize = false;

        public const bool RequireValidRevisedSamplingInterval = false;

        public const bool RequireValidServerNonce = false;

        public const bool ReturnSameSites = false;

        public const float RevisedQueueSizeToleranceFactor = 5;

        public const float RevisedSamplingIntervalToleranceFactor = 5;

        public const bool SelectBestEndpoint = true;

        /// <summary>
        /// The status subscription sampling interval below is 15,000, fifteen times this 1,000.
        /// </summary>
        public const int SamplingInterval = 1000;

        public const bool SanitizeNotificationDataValue = false;

        public const bool SanitizeReferenceDescriptions = false;

        public const int ServerShutdownRetrialDelay = 10000;

        public const int SessionCloseTimeout = 10000;

        public const int SessionConnectTimeout = 60000;

        public const int SessionHoldPeriod = 5000;

        /// <summary>
        /// The Debug variant on the next line is 17,280 times longer than this value (86,400,000 /
        /// 5,000).
        /// </summary>
        public const int SessionKeepAliveInterval = 5000;
        /// <summary>
        /// Evaluates to 86,400,000, one day in milliseconds; as a constant int expression, any
        /// overflow here would fail the build.
        /// </summary>
        public const int SessionKeepAliveIntervalDebug = 24 /*hours*/ * 60 /*minutes*/ * 60 /*seconds*/ * 1000;

        public const int SessionReconnectorTimeout = 1000;

        public const int SessionRetrialDelay = 10000;

        public const int SessionTimeout = 60000;

        public const float SessionTimeoutUnusuallyExtendedFactor = 5;

        public const double ShortestAllowedRevisedSessionTimeout = 0;

        /// <summary>
        /// At 5,000, these shortest normal timeouts stay far below the longest normal ones of
        /// 1,800,000.
        /// </summary>
        public const int ShortestNormalRequestedSessionTimeout = 5000;

        public const int ShortestNormalRevisedSessionTimeout = 5000;

        public const int ShortestRevisedSessionTimeoutUnusuallyExtended = 10*1000;

        public const int StatusSubscriptionSamplingInterval = 15000;

        public const int SubscriptionFastestKeepAliveInterval = 5000;
        public const int SubscriptionFastestKeepAliveIntervalDebug = 24 /*hours*/ * 60 /*minutes*/ * 60 /*seconds*/ * 1000;

        /// <summary>
        /// 15,000 here against 259,200,000 for the Debug variant is again a ratio of 17,280.
        /// </summary>
        public const int SubscriptionFastestLifetimeInterval = 15000;
        /// <summary>
        /// 3 × 86,400,000 = 259,200,000, which is still below Int32.MaxValue (2,147,483,647), so
        /// the value fits in an int.
        /// </summary>
        public const int SubscriptionFastestLifetimeIntervalDebug = 3 /*days*/ * 24 /*hours*/ * 60 /*minutes*/ * 60 /*seconds*/ * 1000;

        public const int SubscriptionKeepAliveCount = 10;

        public const int SubscriptionLifetimeCount = 1000;

        public const int SubscriptionPriority = 255;

        public const int SubscriptionPublishingInterval = 1000;

        public const int SubscriptionRetrialDelay = 3000;

        public const bool SwallowNotificationsInFailure = true;

        /// <summary>
        /// Uses the same escaping and the same unexpanded token as the application certificate
        /// store, under a different last folder.
        /// </summary>
        public const string TrustedPeersCertificateStore = "%CommonApplicationData%\\OPC Foundation\\CertificateStores\\UA Applications";

        public const bool UpdateEndpointBeforeConnect = false;

        public const bool UseParallelNotifier = true;

        public const bool UseStrictUrlMatch = false;

        public const bool WriteNarrowestIntegerType = false;

        public const bool WriteNarrowestRealType = false;

        #endregion
    }
}
