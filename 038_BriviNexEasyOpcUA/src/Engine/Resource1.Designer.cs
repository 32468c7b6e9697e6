namespace BriviNex.EasyOpc.UA.Engine
{
    #region Using directives

    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;

    #endregion

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource1
    {
        static global::System.Resources.ResourceManager resourceMan;

        static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource1()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriviNex.EasyOpc.UA.Engine.Resource1", typeof(Resource1).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0}: Failure while processing all subscriptions..
        /// </summary>
        internal static string UAClientEngineException_AllSubscriptionsHalted
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_AllSubscriptionsHalted", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot select best endpoint from the collection..
        /// </summary>
        internal static string UAClientEngineException_CannotSelectBestEndpoint
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_CannotSelectBestEndpoint", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Session connection failure: Returned session timeout of {0} is below SDK supported minimum of {1}.
        /// </summary>
        internal static string UAClientEngineException_CheckSdkRevisedSessionTimeout_BelowMinimum
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_CheckSdkRevisedSessionTimeout_BelowMinimum", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to '{0}' = '{1}'.
        /// </summary>
        internal static string UAClientEngineException_ControllingParameter
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_ControllingParameter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not retrieve internal application configuration stream..
        /// </summary>
        internal static string UAClientEngineException_CouldNotRetrieveInternalApplicationConfigurationStream
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_CouldNotRetrieveInternalApplicationConfigurationStream", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Session creation failure: Authentication token returned by the server already exists (duplicate)..
        /// </summary>
        internal static string UAClientEngineException_Create_AuthenticationTokenDuplicate
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_Create_AuthenticationTokenDuplicate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Session creation failure: Authentication token returned by the server was null..
        /// </summary>
        internal static string UAClientEngineException_Create_AuthenticationTokenNull
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_Create_AuthenticationTokenNull", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Session creation failure: Server endpoint array returned with session creation does not match the one obtained with GetEndpoints; earlier: {0}; now: {1}.
        /// </summary>
        internal static string UAClientEngineException_Create_ServerEndpointsDoNotMatchDiscovery
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_Create_ServerEndpointsDoNotMatchDiscovery", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Session creation failure: Server nonce returned by the server already exists (duplicate)..
        /// </summary>
        internal static string UAClientEngineException_Create_ServerNonceDuplicate
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_Create_ServerNonceDuplicate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Session creation failure: Server nonce ({0} bytes) returned by the server is shorter than the minimum size for the security policy ({1} bytes)..
        /// </summary>
        internal static string UAClientEngineException_Create_ServerNonceTooShort
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_Create_ServerNonceTooShort", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Session creation failure: Server signature pertaining to client certificate, client nonce, and server nonce is empty..
        /// </summary>
        internal static string UAClientEngineException_Create_ServerSignatureEmpty
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_Create_ServerSignatureEmpty", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Session creation failure: The Product URI {0} was not found as a secure application in the Server Software Certificates..
        /// </summary>
        internal static string UAClientEngineException_Create_ServerSoftwareCertificateProductUriNotFound
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_Create_ServerSoftwareCertificateProductUriNotFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Session creation failure: Session ID returned by the server already exists (duplicate)..
        /// </summary>
        internal static string UAClientEngineException_Create_SessionIdDuplicate
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_Create_SessionIdDuplicate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Session creation failure: Session ID returned by the server was null..
        /// </summary>
        internal static string UAClientEngineException_Create_SessionIdNull
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_Create_SessionIdNull", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Session creation failure: Session ID returned by the server was a string with a length of 0..
        /// </summary>
        internal static string UAClientEngineException_Create_SessionIdStringEmpty
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_Create_SessionIdStringEmpty", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to DataValue was not provided..
        /// </summary>
        internal static string UAClientEngineException_DataValueNotProvided
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_DataValueNotProvided", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The specified discovery URL is invalid..
        /// </summary>
        internal static string UAClientEngineException_DiscoverApplicationsDiscoveryUrlInvalid
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_DiscoverApplicationsDiscoveryUrlInvalid", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &quot;{0}&quot; is not a double..
        /// </summary>
        internal static string UAClientEngineException_DoubleNotANumber
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_DoubleNotANumber", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0}: There were warnings..
        /// </summary>
        internal static string UAClientEngineException_ElementConversionWarnings
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_ElementConversionWarnings", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Event notification failure: Event filter selects {0} fields, but {1} event fields were returned..
        /// </summary>
        internal static string UAClientEngineException_EventFieldCountMismatch
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_EventFieldCountMismatch", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0}: Event filter is null, but received an event.
        /// </summary>
        internal static string UAClientEngineException_EventNotificationWithoutEventFilter
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_EventNotificationWithoutEventFilter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Read failure: Server returned {0} read results when {1} were expected..
        /// </summary>
        internal static string UAClientEngineException_FewerReadResultsReturned
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_FewerReadResultsReturned", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &quot;{0}&quot; is not a float..
        /// </summary>
        internal static string UAClientEngineException_FloatNotANumber
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_FloatNotANumber", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to NamespaceUriString failure: Cannot obtain namespace URI for index {0}..
        /// </summary>
        internal static string UAClientEngineException_GetNamespaceUriString_CannotObtain
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_GetNamespaceUriString_CannotObtain", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Application certificate was not specified..
        /// </summary>
        internal static string UAClientEngineException_MakeInternalSdkApplicationConfiguration_ApplicationCertificate_Null
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_MakeInternalSdkApplicationConfiguration_ApplicationCertificate_Null", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Session connection failure: Session timeout {0} elapsed..
        /// </summary>
        internal static string UAClientEngineException_MakeMessage_SessionConnectTimeout
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_MakeMessage_SessionConnectTimeout", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Subscription metadata synchronization failure: Monitored item ID &lt;{0}&gt; returned by the server already exists (duplicate)..
        /// </summary>
        internal static string UAClientEngineException_MonitoredItemIdDuplicate
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_MonitoredItemIdDuplicate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Subscription metadata synchronization failure: Monitored item ID &lt;{0}&gt; returned by the server is invalid..
        /// </summary>
        internal static string UAClientEngineException_MonitoredItemIdInvalid
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_MonitoredItemIdInvalid", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Node namespace URI failure: Namespace URI &lt;{0}&gt; is not in the local namespace URI table of session {1} or in the Standard.
        /// </summary>
        internal static string UAClientEngineException_NodeNamespaceUriUnknown
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_NodeNamespaceUriUnknown", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Read failure: Server returned zero read diagnostics infos..
        /// </summary>
        internal static string UAClientEngineException_NoDiagnosticsInfosReturned
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_NoDiagnosticsInfosReturned", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Event notification failure: Server returned event notification, but with zero event fields..
        /// </summary>
        internal static string UAClientEngineException_NoEventFieldsInNotification
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_NoEventFieldsInNotification", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Session creation failure: The server did not allow a message security mode requested for the connection..
        /// </summary>
        internal static string UAClientEngineException_NoMessageSecurityModeAllowed
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_NoMessageSecurityModeAllowed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Application configuration with usage '{0}' was not found. It might not be created yet..
        /// </summary>
        internal static string UAClientEngineException_NoSdkApplicationConfigurationAvailable
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_NoSdkApplicationConfigurationAvailable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Read failure: Server returned no server timestamp..
        /// </summary>
        internal static string UAClientEngineException_NoServerTimestampReturned
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_NoServerTimestampReturned", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Read failure: Server returned no source timestamp..
        /// </summary>
        internal static string UAClientEngineException_NoSourceTimestampReturned
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_NoSourceTimestampReturned", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Value is not a double..
        /// </summary>
        internal static string UAClientEngineException_NotADouble
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_NotADouble", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Value is not an int32..
        /// </summary>
        internal static string UAClientEngineException_NotAnInt32
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_NotAnInt32", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Value is not an int64..
        /// </summary>
        internal static string UAClientEngineException_NotAnInt64
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_NotAnInt64", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to &lt;{0}&gt; is not a valid UA node ID. Check the syntax..
        /// </summary>
        internal static string UAClientEngineException_NotAUANodeId
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_NotAUANodeId", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to UA status is not good..
        /// </summary>
        internal static string UAClientEngineException_NotGoodStatus
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_NotGoodStatus", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Node object creation failure: Node object cannot have a null UA node ID and null browse path..
        /// </summary>
        internal static string UAClientEngineException_NullValue
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_NullValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Subscription publishing failure: Revised publishing interval &lt;{0}&gt; ms is below the SDK minimum of &lt;{1}&gt; ms, and publishing has stopped..
        /// </summary>
        internal static string UAClientEngineException_PublishingStopped
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_PublishingStopped", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Monitored item &lt;{0}&gt; data change notification failure: Queue overflows, but oversampling is disabled..
        /// </summary>
        internal static string UAClientEngineException_QueueOverflowNoOversampling
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_QueueOverflowNoOversampling", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid range: Low limit &lt;{0}&gt; is greater than high limit &lt;{1}&gt;..
        /// </summary>
        internal static string UAClientEngineException_RangeLimitsReversed
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_RangeLimitsReversed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to RemainingPathIndex &lt;{0}&gt; returned with node descriptor is not smaller than the number of browse path elements &lt;{1}&gt;..
        /// </summary>
        internal static string UAClientEngineException_RemainingPathIndexInvalid
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_RemainingPathIndexInvalid", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Translate browse paths failure: Server indicated that target node is in another server, but did not return a session ID..
        /// </summary>
        internal static string UAClientEngineException_ResolveNodeDescriptorArray_TargetNodeIsInAnotherServer
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_ResolveNodeDescriptorArray_TargetNodeIsInAnotherServer", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Session connection failure: Lifetime count of {0} refused by the client, as it is below the SDK minimum of 3 * keep-alive count of {1}..
        /// </summary>
        internal static string UAClientEngineException_RevisedLifetimeCountBelowMinimum
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_RevisedLifetimeCountBelowMinimum", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Monitored item &lt;{0}&gt;: Server revised the queue size to an invalid value &lt;{1}&gt;..
        /// </summary>
        internal static string UAClientEngineException_RevisedQueueSizeInvalid
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_RevisedQueueSizeInvalid", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Monitored item &lt;{0}&gt;: Server revised the sampling interval to an invalid value &lt;{1}&gt;..
        /// </summary>
        internal static string UAClientEngineException_RevisedSamplingIntervalInvalid
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_RevisedSamplingIntervalInvalid", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Application configuration with usage '{0}' was found but has a wrong type - expected '{1}', actual '{2}'..
        /// </summary>
        internal static string UAClientEngineException_SdkApplicationConfigurationTypeMismatch
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_SdkApplicationConfigurationTypeMismatch", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Server failed..
        /// </summary>
        internal static string UAClientEngineException_ServerFailed
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_ServerFailed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Server does not have a configuration..
        /// </summary>
        internal static string UAClientEngineException_ServerNoConfiguration
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_ServerNoConfiguration", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Session creation failure: Server nonce returned by the server was null..
        /// </summary>
        internal static string UAClientEngineException_ServerNonceNull
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_ServerNonceNull", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Server shut down..
        /// </summary>
        internal static string UAClientEngineException_ServerShutdown
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_ServerShutdown", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Server system is suspended..
        /// </summary>
        internal static string UAClientEngineException_ServerSuspended
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_ServerSuspended", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Session engine is not connected..
        /// </summary>
        internal static string UAClientEngineException_SessionEngineNotConnected
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_SessionEngineNotConnected", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Subscription creation failure: Subscription ID &lt;{0}&gt; returned by the server already exists (duplicate)..
        /// </summary>
        internal static string UAClientEngineException_SubscriptionIdDuplicate
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_SubscriptionIdDuplicate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Subscription must have a non-zero priority..
        /// </summary>
        internal static string UAClientEngineException_SubscriptionPriorityZero
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_SubscriptionPriorityZero", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SessionEngine is not connected (yet) to a UA server..
        /// </summary>
        internal static string UAClientEngineException_SubscriptionSessionNotAvailable
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_SubscriptionSessionNotAvailable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Translate browse paths failure: Server indicated that target node is in another server, and returned session ID &lt;{0}&gt; which is not the connected session ID &lt;{1}&gt;..
        /// </summary>
        internal static string UAClientEngineException_TranslateBrowsePaths_EncounteredReferenceToAnotherServer
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_TranslateBrowsePaths_EncounteredReferenceToAnotherServer", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Translate browse paths failure: Server returned success, but no target node was found..
        /// </summary>
        internal static string UAClientEngineException_TranslateBrowsePaths_NoTargetFound
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_TranslateBrowsePaths_NoTargetFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Endpoint selection failure: Cannot discover endpoints from the specified discovery URL: {0}.
        /// </summary>
        internal static string UAClientEngineException_UAClientSessionBase_EndpointSelectionDiscoveryUrlInvalid
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_UAClientSessionBase_EndpointSelectionDiscoveryUrlInvalid", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0}: Session is not available, and reconnecting has failed: &quot;{1}&quot;..
        /// </summary>
        internal static string UAClientEngineException_WaitForConnectAndLock_SessionNotAvailableFailure
        {
            get
            {
                return ResourceManager.GetString("UAClientEngineException_WaitForConnectAndLock_SessionNotAvailableFailure", resourceCulture);
            }
        }
    }
}
