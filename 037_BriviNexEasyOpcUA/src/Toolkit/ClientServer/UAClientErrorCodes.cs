/*
 * Numeric error codes for the OPC UA client toolkit, laid out in blocks: application
 * configuration, discovery, endpoint and session setup, node and data access, value conversion,
 * server state, subscriptions, and monitored items with their notifications. Every value here is
 * distinct.
 */
namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
/// <summary>
/// These values are const, so they are copied into callers at compile time. Renumbering one needs a
/// rebuild of every user, and any code that matches on them depends on the exact numbers.
/// </summary>
static class UAClientErrorCodes
{
    ///////////////////////////////////////////////////////////////////////
    #region Constants

    public const int SdkApplicationConfigurationTypeMismatch = 201;
    public const int CouldNotRetrieveInternalApplicationConfigurationStream = 202;
    public const int NullApplicationCertificateInSecurityConfiguration = 203;
    public const int NoSdkApplicationConfigurationAvailable = 204;
    public const int DiscoveryUrlInvalid = 1201;
    /// <summary>
    /// The 2201 to 2219 block covers endpoint choice and session setup checks. These include checks
    /// on what the server returns, such as nonces, signatures and authentication tokens.
    /// </summary>
    public const int EndpointSelectionDiscoveryUrlInvalid = 2201;
    public const int RevisedSessionTimeoutBelowMinimum = 2202;
    public const int CannotPreselectBestEndpoint = 2203;
    public const int SessionEngineNotConnected = 2204;
    public const int SessionIdDuplicate = 2205;
    public const int SessionIdNull = 2206;
    public const int SessionIdStringEmpty = 2207;
    public const int ServerNonceNull = 2208;
    public const int ServerNonceTooShort = 2209;
    public const int ServerNonceDuplicate = 2210;
    public const int ServerSignatureEmpty = 2211;
    public const int ServerSoftwareCertificateProductUriNotFound = 2212;
    public const int AuthenticationTokenDuplicate = 2213;
    public const int AuthenticationTokenNull = 2214;
    public const int ServerEndpointsDoNotMatchDiscovery = 2215;
    public const int AllSubscriptionsHalted = 2216;
    public const int SessionConnectTimeout = 2217;
    public const int EndpointSelectionPolicyInvalid = 2218;
    public const int OpcTcpEndpointUrlEmptyHost = 2219;
    /// <summary>
    /// The 2301 to 2327 block covers node addressing, reads and content filter checks.
    /// </summary>
    public const int DataValueNotProvided = 2301;
    public const int TargetNodeIsInAnotherServer = 2302;
    public const int NodeNamespaceUriUnknown = 2303;
    public const int CannotObtainNamespaceUriString = 2304;
    public const int NoTranslateBrowsePathTargetFound = 2305;
    public const int EncounteredReferenceToAnotherServer = 2306;
    public const int SessionNotAvailableFailure = 2307;
    /// <summary>
    /// NaN has separate codes for float and double values.
    /// </summary>
    public const int FloatNotANumber = 2308;
    public const int DoubleNotANumber = 2309;
    public const int ElementConversionWarnings = 2310;
    public const int NoDiagnosticsInfosReturned = 2311;
    public const int FewerReadResultsReturned = 2312;
    public const int RangeLimitsReversed = 2313;
    public const int NoSourceTimestampReturned = 2314;
    public const int NoServerTimestampReturned = 2315;
    public const int RemainingPathIndexInvalid = 2316;
    public const int NullNodeDescriptor = 2317;
    public const int ConversionWaitTimeout = 2318;
    public const int ConversionSessionNotConnected = 2319;
    public const int RemoteTargetNodeNotSupported = 2320;
    public const int ContentFilterElementNull = 2321;
    public const int FilterOperandNull = 2322;
    public const int ContentFilterElementIndexInvalid = 2323;
    public const int ElementOperandCyclic = 2324;
    public const int IndexRangeInvalid = 2325;
    public const int FilterOperandTypeInvalid = 2326;
    public const int NullRelativePathElement = 2327;
    /// <summary>
    /// Codes 2401 to 2406 report a value that cannot be taken as the requested type or status.
    /// </summary>
    public const int NotGoodStatus = 2401;
    public const int NullValue = 2402;
    public const int NotADouble = 2403;
    public const int NotAnInt32 = 2404;
    public const int NotAnInt64 = 2405;
    public const int NotAUANodeId = 2406;
    /// <summary>
    /// Codes 2501 to 2504 each stand for one server condition.
    /// </summary>
    public const int ServerFailed = 2501;
    public const int ServerNoConfiguration = 2502;
    public const int ServerSuspended = 2503;
    public const int ServerShutdown = 2504;
    /// <summary>
    /// Subscription codes run from 3201 to 3204 and then jump to 3211, leaving 3205 to 3210 free.
    /// </summary>
    public const int SubscriptionSessionNotAvailable = 3201;
    public const int SubscriptionIdDuplicate = 3202;
    public const int RevisedLifetimeCountBelowMinimum = 3203;
    public const int SubscriptionPriorityZero = 3204;
    public const int PublishingHalted = 3211;
    public const int UnrecognizedMonitoringFilter = 4101;
    /// <summary>
    /// Codes 4201 to 4204 check monitored item IDs and the server-revised sampling interval and
    /// queue size. Codes 4301 to 4304 concern notifications received for items.
    /// </summary>
    public const int MonitoredItemIdInvalid = 4201;
    public const int MonitoredItemIdDuplicate = 4202;
    public const int RevisedSamplingIntervalInvalid = 4203;
    public const int RevisedQueueSizeInvalid = 4204;
    public const int QueueOverflowNoOversampling = 4301;
    public const int EventNotificationWithoutEventFilter = 4302;
    public const int NoEventFieldsInNotification = 4303;
    public const int EventFieldCountMismatch = 4304;

    #endregion
}

}
