using System;
using System.Diagnostics.CodeAnalysis;

namespace BriviNex.EasyOpc.UA.Toolkit
{
    /// <summary>
    /// Constants associated with error codes that can be returned to the user code.
    /// </summary>
    internal static class UAErrorCodes
    {
        #region Application Errors

        /// <summary>
        /// 201 - OPC-UA .NET Standard SDK Application Configuration type mismatch.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sdk")]
        public const int SdkApplicationConfigurationTypeMismatch = 201;

        /// <summary>
        /// 202 - Could not retrieve internal Application Configuration stream.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int CouldNotRetrieveInternalApplicationConfigurationStream = 202;

        /// <summary>
        /// 203 - Application Certificate is a null reference in OPC-UA .NET Standard SDK Security Configuration.
        /// </summary>
        /// <remarks>
        /// For internal use only!</remarks>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "InSecurity")]
        public const int NullApplicationCertificateInSecurityConfiguration = 203;

        /// <summary>
        /// 204 - OPC-UA .NET Standard SDK Application Configuration unavailable.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Sdk")]
        public const int NoSdkApplicationConfigurationAvailable = 204;

        #endregion

        #region Client Errors

        #region Discovery Errors

        /// <summary>
        /// 1201 - Discovery URL is invalid.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int DiscoverApplicationsDiscoveryUrlInvalid = 1201;

        #endregion

        #region Session Errors

        /// <summary>
        /// 2201 - Discovery URL is invalid.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int EndpointSelectionDiscoveryUrlInvalid = 2201;

        /// <summary>
        /// 2202 - Revised session timeout is lower then minimal session timeout value.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int RevisedSessionTimeoutBelowMinimum = 2202;

        /// <summary>
        /// 2203 - Cannot select best endpoint from the list of endpoints provided by the server.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int CannotSelectBestEndpoint = 2203;

        /// <summary>
        /// 2204 - Session engine is not connected.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int SessionEngineNotConnected = 2204;

        /// <summary>
        /// 2205 - Session returned by the server has duplicate Session ID.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int SessionIdDuplicate = 2205;

        /// <summary>
        /// 2206 - Session returned by the server has Session Id which is a null reference.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int SessionIdNull = 2206;

        /// <summary>
        /// 2207 - Session returned by the server has empty Session Id string.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int SessionIdStringEmpty = 2207;

        /// <summary>
        /// 2208 - Server Nonce from the server is a null reference.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int ServerNonceNull = 2208;

        /// <summary>
        /// 2209 - Server Nonce from the server is too short for this implementation.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public const int ServerNonceTooShort = 2209;

        /// <summary>
        /// 2210 - Server Nonce from the server is the same as previous one, this is invalid behavior.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int ServerNonceDuplicate = 2210;
        
        /// <summary>
        /// 2211 - Server Signature from the server is empty while it is required for this operation.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int ServerSignatureEmpty = 2211;

        /// <summary>
        /// 2212 - Server Software Certificate is invalid and therefore OPC-UA client cannot be used with this server.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int ServerSoftwareCertificateProductUriNotFound = 2212;

        /// <summary>
        /// 2213 - Authentication Token returned by the server is a duplicate.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int AuthenticationTokenDuplicate = 2213;

        /// <summary>
        /// 2214 - Server did not return an Authentication Token.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int AuthenticationTokenNull = 2214;

        /// <summary>
        /// 2215 - Endpoints returned from the Discovery Server do not match the endpoints returned from the main Server.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int ServerEndpointsDoNotMatchDiscovery = 2215;

        /// <summary>
        /// 2216 - Subscriptions cannot publish because all of them are halted by the Server.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int AllSubscriptionsHalted = 2216;

        /// <summary>
        /// 2217 - Session connect operation timed out.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int SessionConnectTimeout = 2217;

        /// <summary>
        /// 2218 - Endpoint does not allow any message security mode. The server is incorrectly configured ("Security" keyword might be missing in the endpoint configuration in its configuration file).
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int NoMessageSecurityModeAllowed = 2218;

        #endregion

        #region Operational Errors

        /// <summary>
        /// 2301 - The Value attribute was not provided on a write operation. 
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int DataValueNotProvided = 2301;

        /// <summary>
        /// 2302 - Target node is in another server.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int TargetNodeIsInAnotherServer = 2302;

        /// <summary>
        /// 2303 - Namespace URI is unknown in target NodeId.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int NodeNamespaceUriUnknown = 2303;

        /// <summary>
        /// 2304 - Namespace URI could not be determined from namespace index.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int CannotObtainNamespaceUriString = 2304;

        /// <summary>
        /// 2305 - Translate Browse Path return not single target or is remote.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int NoTranslateBrowsePathTargetFound = 2305;

        /// <summary>
        /// 2306 - Encountered a reference that points to a node in another server, which is not supported by EasyOPC-UA designs.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int EncounteredReferenceToAnotherServer = 2306;

        /// <summary>
        /// 2307 - Operation cannot proceed since OPC-UA Session is not available.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int SessionNotAvailableFailure = 2307;

        /// <summary>
        /// 2308 - Value returned by the server was a System.Single float of "Not a Number" kind.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int FloatNotANumber = 2308;

        /// <summary>
        /// 2309 - Value returned by the server was a System.Double float of "Not a Number" kind.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int DoubleNotANumber = 2309;

        /// <summary>
        /// 2310 - Some of the element conversions returned a warning.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int ElementConversionWarnings = 2310;

        /// <summary>
        /// 2311 - Operation returned no Diagnostic Infos collection where one was expected.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Infos")]
        public const int NoDiagnosticsInfosReturned = 2311;

        /// <summary>
        /// 2312 - Read returned fewer results than expected (zero).
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int FewerReadResultsReturned = 2312;

        /// <summary>
        /// 2313 - Low limit is higher than high limit.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int RangeLimitsReversed = 2313;

        /// <summary>
        /// 2314 - Operation returned no Source Timestamp.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int NoSourceTimestampReturned = 2314;

        /// <summary>
        /// 2315 - Operation returned no Server Timestamp.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int NoServerTimestampReturned = 2315;

        /// <summary>
        /// 2316 - Browse path remaining path index is invalid.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int RemainingPathIndexInvalid = 2316;

        /// <summary>
        /// 2317 - NodeId value cannot be converted to string - the value is a null reference.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int ConvertNullNodeIdValue = 2317;

        /// <summary>
        /// 2318 - QualifiedName value cannot be converted to string - the value is a null reference.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int ConvertNullQualifiedNameValue = 2318;

        /// <summary>
        /// 2319 - Node descriptor is a null reference.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int NullNodeDescriptor = 2319;

        /// <summary>
        /// 2320 - Conversion operation timed out.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int ConversionWaitTimeout = 2320;

        /// <summary>
        /// 2321 - OPC-UA session disconnected while waiting for conversion operation to complete.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int ConversionSessionNotConnected = 2321;

        /// <summary>
        /// 2322 - Remote target nodes are currently not supported, and they cannot be converted to string.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int RemoteTargetNodeNotSupported = 2322;


        /// <summary>
        /// 2401 - Operation result (StatusCode) is not "Good".
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int NotGoodStatus = 2401;

        /// <summary>
        /// 2402 - Array values have null value element.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int NullValue = 2402;

        /// <summary>
        /// 2403 - The value was not a System.Double.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int NotADouble = 2403;

        /// <summary>
        /// 2404 - The value was not a System.Int32.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int NotAnInt32 = 2404;

        /// <summary>
        /// 2405 - The value was not a System.Int64.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int NotAnInt64 = 2405;

        /// <summary>
        /// 2406 - The value was not a <see cref="Opc.Ua.NodeId"/>.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int NotAUANodeId = 2406;

        #endregion

        #region Server State Errors

        /// <summary>
        /// 2501 - OPC-UA server is in failed state.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int ServerFailed = 2501;

        /// <summary>
        /// 2502 - OPC-UA server has no configuration.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int ServerNoConfiguration = 2502;

        /// <summary>
        /// 2503 - OPC-UA server is suspended.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int ServerSuspended = 2503;

        /// <summary>
        /// 2504 - OPC-UA server is in shutdown state.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int ServerShutdown = 2504;

        #endregion

        #region Subscription Errors

        /// <summary>
        /// 3201 - OPC-UA Session for subscription not available.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int SubscriptionSessionNotAvailable = 3201;

        /// <summary>
        /// 3202 - Duplicate subscription ID returned to user OPC-UA code.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int SubscriptionIdDuplicate = 3202;

        /// <summary>
        /// 3203 - Revised Subscription lifetime count is below MinSubscriptionLifetimeCount.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int RevisedLifetimeCountBelowMinimum = 3203;

        /// <summary>
        /// 3204 - Subscription priority value of 0 specified.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int SubscriptionPriorityZero = 3204;

        /// <summary>
        /// 3211 - Publishing halted by the OPC-UA Server after sending too many publish requests without answering them.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int PublishingHalted = 3211;

        #endregion

        #region Notification and Monitored Item Errors

        /// <summary>
        /// 4101 - Monitoring filter is not recognized or not supported.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int UnrecognizedMonitoringFilter = 4101;

        /// <summary>
        /// 4201 - Value of 0 specified as Monitored Item ID.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int MonitoredItemIdInvalid = 4201;

        /// <summary>
        /// 4202 - Duplicate Monitored Item ID encountered.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int MonitoredItemIdDuplicate = 4202;

        /// <summary>
        /// 4203 - RevisedSamplingInterval sent by the Server is not greater than 0 nor -1.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int RevisedSamplingIntervalInvalid = 4203;

        /// <summary>
        /// 4204 - RevisedQueueSize given by the Server for a Monitored Item is 0.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int RevisedQueueSizeInvalid = 4204;

        /// <summary>
        /// 4301 - Queue overflow is reported for item without oversampling.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int QueueOverflowNoOversampling = 4301;

        /// <summary>
        /// 4302 - Event notification received for an item that does not have configured filter.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int EventNotificationWithoutEventFilter = 4302;

        /// <summary>
        /// 4303 - Event notification does not have any fields defined in predefined event type OPC-UA specification.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int NoEventFieldsInNotification = 4303;

        /// <summary>
        /// 4304 - Event notification has a different count of fields than predefined event type OPC-UA specification.
        /// </summary>
        /// <remarks>
        /// For internal use only!
        /// </remarks>
        public const int EventFieldCountMismatch = 4304;

        #endregion

        #endregion
    }
}
