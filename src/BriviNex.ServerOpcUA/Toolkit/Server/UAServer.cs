/*
 * Connects the toolkit OPC UA server base to a UAServerHost. Address space definition, sampling
 * settings, polling choices and namespace metadata all come from the host. Secure channel audits,
 * session and subscription events, endpoint creation and server stopping are passed to the host
 * around the base behaviour. The endpoint control flag changes two steps: service host setup runs
 * on a copy of the configuration whose base addresses are emptied, and endpoint creation skips the
 * host notifications. After the application has started, a namespace metadata node is added for
 * each host namespace, and its permission properties are computed on every read for the calling
 * user.
 */
namespace BriviNex.EasyOpc.UA.Toolkit.Server
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Security.Cryptography.X509Certificates;
    using System.Threading;
    using System.Threading.Tasks;

    using JetBrains.Annotations;

    using Opc.Ua;
    using Opc.Ua.Bindings;
    using Opc.Ua.Server;

    using BriviNex.EasyOpc.UA.AddressSpace;
    using BriviNex.EasyOpc.UA.Implementation.NetSdk.Server;
    using BriviNex.EasyOpc.UA.OperationModel;
    using BriviNex.EasyOpc.UA.Sdk.Extensions;
    using BriviNex.EasyOpc.UA.Toolkit.Sdk;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Collections.Generic;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Extensions.Internal;
    using BriviNex.BaseLib.Security.Subject;

    #endregion

    internal class UAServer : ToolkitServer
    {
        #region Construction

        /// <summary>
        /// serverHost and serverProperties are checked for null before the base constructor gets
        /// them. The host also supplies the node manager statistics object to the base.
        /// </summary>
        public UAServer([NotNull] UAServerHost serverHost, [NotNull] ServerProperties serverProperties,
            bool enableEndpointControl)
            : base(serverHost.PassThroughNonNull(nameof(serverHost)), serverProperties.PassThroughNonNull(nameof(serverProperties)),
                serverHost.PassThroughNonNull(nameof(serverHost)).NodeManagerStatistics)
        {
            ServerHost = serverHost;

            // Read by CreateServiceHostEndpoint and InitializeServiceHosts to choose between the
            // plain base path and the host-notified or base-address-preserving path.
            _enableEndpointControl = enableEndpointControl;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Makes the base endpoint list public without changing it. It is null when the base has no
        /// list.
        /// </summary>
        [ItemNotNull]
        [CanBeNull]
        public ReadOnlyList<EndpointDescription> Endpoints
        {
            get => base.Endpoints;
        }

        /// <summary>
        /// Sampling limits and the parallel setting come from the host, so changing the host
        /// changes what the base uses. ParallelPolling maps to the host's ParallelSampling.
        /// </summary>
        public override int MinimumSamplingInterval => ServerHost.MinimumSamplingInterval;

        public override IReadOnlyKeyedCollection<string, UANamespaceMetadata> NamespaceMetadataKeyedCollection
            => ServerHost.NamespaceMetadataKeyedCollection;

        public override bool ParallelPolling => ServerHost.ParallelSampling;


        /// <summary>
        /// Public view of the base class's service host list.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        public List<ServiceHost> ServiceHosts => base.ServiceHosts;

        #endregion

        #region Overrides

        /// <summary>
        /// The host builds the whole address space into the given node manager. The external
        /// reference dictionary is passed to it unchanged.
        /// </summary>
        public override void CreateAddressSpace(ToolkitNodeManager nodeManager,
            IDictionary<NodeId, IList<IReference>> externalReferenceListDictionary)
        {
            ServerHost.DefineAddressSpace(nodeManager, externalReferenceListDictionary);
        }

        /// <summary>
        /// Builds the subscribed item first so the host can inspect it. If the host's
        /// OnSubscribedItemAdded returns false, null is returned in place of the item.
        /// </summary>
        public override ToolkitSubscribedItem CreateSubscribedItem(BaseVariableState variableState,
            ISampledDataChangeMonitoredItem monitoredItem, ServerSystemContext context,
            Action<ServiceResult, DataValue> dataAction)
        {
            var subscribedItem =
                new UAServerSubscribedItem(ServerHost, variableState, monitoredItem, context, dataAction);
            bool allow = ServerHost.OnSubscribedItemAdded(context, subscribedItem);
            return allow ? subscribedItem : null;
        }

#pragma warning disable 168 // The variable is declared but never used.
        /// <summary>
        /// With endpoint control on, the base creates the endpoint with no host notification. With
        /// it off, the host hears Creating first, then either Created after a successful base call
        /// or Failure with the exception.
        /// </summary>
        public override void CreateServiceHostEndpoint([NotNull] Uri endpointUri,
            [NotNull] [ItemNotNull] EndpointDescriptionCollection endpoints,
            [NotNull] EndpointConfiguration endpointConfiguration,
            [NotNull] ITransportListener listener,
            [NotNull] ICertificateValidator certificateValidator)
        {
            if (_enableEndpointControl)
            {
                base.CreateServiceHostEndpoint(endpointUri, endpoints, endpointConfiguration, listener,
                    certificateValidator);
            }
            else
            {
                // The URI text is captured once, so all three host notifications report the same
                // string.
                var endpointUriOriginalString = endpointUri.OriginalString;
                ServerHost.ToolkitServiceHostEndpointCreating(endpointUriOriginalString);
                try
                {
                    base.CreateServiceHostEndpoint(endpointUri, endpoints, endpointConfiguration, listener,
                        certificateValidator);
                }
                catch (Exception exception)
                {
                    ServerHost.ToolkitServiceHostEndpointFailure(endpointUriOriginalString, exception);
                    // The exception is rethrown after the host is told, so the caller still sees
                    // the failure. Created is never reported in that case.
                    throw;
                }
                ServerHost.ToolkitServiceHostEndpointCreated(endpointUriOriginalString);
            }
        }
#pragma warning restore 168

        /// <summary>
        /// The host is told about the certificate failure before the base's own audit reporting
        /// runs.
        /// </summary>
        public override void ReportAuditCertificateEvent(X509Certificate2 clientCertificate, Exception exception)
        {
            ServerHost.ServerSecureChannelCertificateFailure(clientCertificate, exception);
            base.ReportAuditCertificateEvent(clientCertificate, exception);
        }

        public override void ReportAuditCloseSecureChannelEvent(string globalChannelId, Exception exception)
        {
            // A null exception means the channel closed normally and selects the success
            // notification. The base audit runs in both cases.
            if (exception == null)
            {
                ServerHost.ServerSecureChannelCloseSuccess(globalChannelId);
            }
            else
            {
                ServerHost.ServerSecureChannelCloseFailure(globalChannelId, exception);
            }
            base.ReportAuditCloseSecureChannelEvent(globalChannelId, exception);
        }

        public override void ReportAuditOpenSecureChannelEvent(string globalChannelId,
            EndpointDescription endpointDescription, OpenSecureChannelRequest request,
            X509Certificate2 clientCertificate, Exception exception)
        {
            // As with close, a null exception marks a successful open. The request and client
            // certificate reach the host either way.
            if (exception == null)
            {
                ServerHost.ServerSecureChannelOpenSuccess(globalChannelId, endpointDescription, request,
                    clientCertificate);
            }
            else
            {
                ServerHost.ServerSecureChannelOpenFailure(globalChannelId, endpointDescription, request,
                    clientCertificate, exception);
            }
            base.ReportAuditOpenSecureChannelEvent(globalChannelId, endpointDescription, request, clientCertificate,
                exception);
        }


        /// <summary>
        /// The decision depends only on the variable; the monitored item is not consulted.
        /// </summary>
        public override bool ShouldPollItem(BaseVariableState variableState,
            ISampledDataChangeMonitoredItem monitoredItem)
        {
            return ServerHost.UseItemPolling(variableState);
        }
        #endregion

        #region Private and Protected Properties

        /// <summary>
        /// Set once in the constructor and used by every override and handler to reach the host.
        /// </summary>
        [NotNull]
        protected UAServerHost ServerHost { get; }

        #endregion

        #region Protected Methods

        protected override MasterNodeManager CreateMasterNodeManager(IServerInternal server,
            ApplicationConfiguration configuration)
        {
            // The base must finish creating the node manager first, because
            // ServerInternal.NamespaceUris is read only after that call.
            var result = base.CreateMasterNodeManager(server, configuration);
            // The server can change NamespaceUris (in SDK 1.03.342), so we notify the server host.
            ServerHost.NamespaceUrisChange(ServerInternal.NamespaceUris);
            return result;
        }

        protected override IList<ServiceHost> InitializeServiceHosts(ApplicationConfiguration configuration,
            ITransportListenerBindings bindingFactory, out ApplicationDescription serverDescription,
            out EndpointDescriptionCollection endpoints)
        {
            // With endpoint control off, the configuration passed in goes to the base untouched.
            var sdkApplicationConfiguration = configuration;
            // Override Base Addresses to make the endpoint configuration empty.
            // Note: EndpointConfigurationExtensions.Initialize() used to exit soon without doing anything.
            // Since SDK 1.03.336, it throws ServiceResultException with ServiceResult.BadNotSupported.
            if (_enableEndpointControl)
            {
                // The base addresses are replaced on a memberwise clone of the server
                // configuration, which is attached to a new ApplicationConfiguration. The
                // configuration object passed in therefore keeps its own base addresses.
                sdkApplicationConfiguration = new ApplicationConfiguration(sdkApplicationConfiguration);
                ServerConfiguration sdkServerConfiguration = sdkApplicationConfiguration.ServerConfiguration;
                sdkServerConfiguration = (ServerConfiguration)BriviNex.BaseLib.Extensions.Internal.ObjectExtension.MemberwiseClone(sdkServerConfiguration);
                sdkApplicationConfiguration.ServerConfiguration = sdkServerConfiguration;
                // An empty collection, not null, is assigned.
                sdkServerConfiguration.BaseAddresses = new StringCollection();
            }
            return base.InitializeServiceHosts(sdkApplicationConfiguration, bindingFactory, out serverDescription,
                out endpoints);
        }

        protected override void OnServerStarted(IServerInternal server)
        {
            base.OnServerStarted(server);
            // The impersonation handler is attached only after the base start has run, and only on
            // the session manager of the server passed in.
            server.SessionManager.ImpersonateUser += SessionManager_ImpersonateUser;
        }

        protected override void OnServerStopping()
        {
            // The host is notified before the base starts its stopping logic.
            ServerHost.ToolkitServerStopping();
            base.OnServerStopping();
        }

        protected override void SetupToolkitSessionManager(ToolkitSessionManager toolkitSessionManager)
        {
            // Base setup runs first. Then nine handlers are attached, each passing one session
            // manager event to the host.
            base.SetupToolkitSessionManager(toolkitSessionManager);
            toolkitSessionManager.SessionActivated += ToolkitSessionManagerOnSessionActivated;
            toolkitSessionManager.SessionActivating += ToolkitSessionManagerOnSessionActivating;
            toolkitSessionManager.SessionActivateFailure += ToolkitSessionManagerOnSessionActivateFailure;
            toolkitSessionManager.SessionClosed += ToolkitSessionManagerOnSessionClosed;
            toolkitSessionManager.SessionClosing += ToolkitSessionManagerOnSessionClosing;
            toolkitSessionManager.SessionCreated += ToolkitSessionManagerOnSessionCreated;
            toolkitSessionManager.SessionCreating += ToolkitSessionManagerOnSessionCreating;
            toolkitSessionManager.SessionCreateFailure += ToolkitSessionManagerOnSessionCreateFailure;
            toolkitSessionManager.SessionReactivated += ToolkitSessionManagerOnSessionReactivated;
        }

        protected override void SetupToolkitSubscriptionManager(ToolkitSubscriptionManager toolkitSubscriptionManager)
        {
            // The three subscription events are attached after base setup, each passing the
            // subscription to the host.
            base.SetupToolkitSubscriptionManager(toolkitSubscriptionManager);
            toolkitSubscriptionManager.SubscriptionChanged += ToolkitSubscriptionManagerOnSubscriptionChanged;
            toolkitSubscriptionManager.SubscriptionCreated += ToolkitSubscriptionManagerOnSubscriptionCreated;
            toolkitSubscriptionManager.SubscriptionDeleted += ToolkitSubscriptionManagerOnSubscriptionDeleted;
        }

        protected override async ValueTask StartApplicationAsync([NotNull] ApplicationConfiguration configuration,
            CancellationToken cancellationToken = default)
        {
            // Metadata nodes are added only after the awaited base start returns. If the start
            // throws or is cancelled, no nodes are added.
            await base.StartApplicationAsync(configuration, cancellationToken);
            AddNamespaceMetadataNodes();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Creates the SDK namespace metadata state for one namespace URI and clears
        /// ConfigurationVersion, ModelVersion and NamespaceFile. DefaultRolePermissions returns the
        /// full role list only to users whose permissions on the default assignment include
        /// ReadRolePermissions; other users get BadUserAccessDenied. DefaultUserRolePermissions
        /// returns only the caller's filtered entries.
        /// </summary>
        private void AddNamespaceMetadataNode([NotNull] ConfigurationNodeManager sdkConfigurationNodeManager,
            [NotNull] UANamespaceMetadata namespaceMetadata)
        {
            var sdkNamespaceMetadataState =
                sdkConfigurationNodeManager.CreateNamespaceMetadataState(namespaceMetadata.NamespaceUriString);
            sdkNamespaceMetadataState.ConfigurationVersion = null;
            var defaultPermissionAssignment = namespaceMetadata.DefaultPermissionAssignment;
            // Converted once, when the node is created. Every permitted read returns this same
            // array.
            var sdkDefaultTolePermissions = ServerHost.PermissionAssignmentToSdkRolePermissionTypeCollection(defaultPermissionAssignment).ToArray();
            sdkNamespaceMetadataState.DefaultRolePermissions.OnReadValue += delegate
                (ISystemContext context, NodeState node, NumericRange range, QualifiedName encoding, ref object value, ref StatusCode code, ref DateTime timestamp)
                {
                    // The user is resolved from the request context on each read, so the same node
                    // can give different results to different sessions.
                    ISecurityPrincipal user = ToolkitServerHost.GetSecurityPrincipal(context);
                    var permission = defaultPermissionAssignment.GetPermissions(user);
                    var hasPermission = permission.HasFlag(UAPermissions.ReadRolePermissions);
                    if (hasPermission)
                    {
                        value = sdkDefaultTolePermissions;
                        code = StatusCodes.Good;
                    }
                    else
                    {
                        code = StatusCodes.BadUserAccessDenied;
                    }
                    // Both the granted and the denied branch stamp the current UTC time, and the
                    // handler itself returns Good. The denial is carried only in code.
                    timestamp = DateTime.UtcNow;
                    return ServiceResult.Good;
                };
            sdkNamespaceMetadataState.DefaultUserRolePermissions.OnReadValue += delegate
                (ISystemContext context, NodeState node, NumericRange range, QualifiedName encoding, ref object value, ref StatusCode code, ref DateTime timestamp)
                {
                    // Delegates to ReadDefaultUserRolePermissionsValue, casting node to the
                    // property state type that the method uses for postprocessing.
                    return ReadDefaultUserRolePermissionsValue(namespaceMetadata, context, (PropertyState<RolePermissionType[]>)node, range, encoding, ref value, ref code, ref timestamp);
                };
            sdkNamespaceMetadataState.ModelVersion = null;
            sdkNamespaceMetadataState.NamespaceFile = null;
        }

        private void AddNamespaceMetadataNodes()
        {
            // Unknown whether this is failsafe. Or, whether the diagnostics node manager always exists.
            var sdkConfigurationNodeManager = (ConfigurationNodeManager)CurrentInstance.DiagnosticsNodeManager;
            // One node per entry in the host's metadata collection. An empty collection adds none.
            foreach (var namespaceMetadata in NamespaceMetadataKeyedCollection)
            {
                AddNamespaceMetadataNode(sdkConfigurationNodeManager, namespaceMetadata);
            }
        }

        /// <summary>
        /// Filters the namespace's default assignment down to the calling user, converts it to SDK
        /// role permissions, and marks the value Good with the current time. PostprocessRead then
        /// applies the requested index range and data encoding to that value. Its result is what
        /// the read handler returns.
        /// </summary>
        [CanBeNull]
        private ServiceResult ReadDefaultUserRolePermissionsValue([NotNull] UANamespaceMetadata namespaceMetadata,
            [NotNull] ISystemContext sdkSystemContext, [NotNull] PropertyState<RolePermissionType[]> sdkPropertyState,
            NumericRange sdkIndexRange, [CanBeNull] QualifiedName sdkDataEncoding, [CanBeNull] ref object sdkValue, ref StatusCode sdkStatusCode,
            ref DateTime sdkTimestamp)
        {
            ISecurityPrincipal user = ToolkitServerHost.GetSecurityPrincipal(sdkSystemContext);
            var userPermissionAssignment = namespaceMetadata.DefaultPermissionAssignment.FilteredBy(user);
            var value = ServerHost.PermissionAssignmentToSdkRolePermissionTypeCollection(userPermissionAssignment);
            sdkValue = value;
            sdkStatusCode = StatusCodes.Good;
            sdkTimestamp = DateTime.UtcNow;
            return sdkPropertyState.PostprocessRead(sdkSystemContext, sdkIndexRange, sdkDataEncoding,
                ref sdkValue);
        }

        [Throws(typeof(Exception))]
        private void SessionManager_ImpersonateUser([NotNull] ISession session,
            [NotNull] ImpersonateEventArgs impersonateEventArgs)
        {
            // Any exception thrown by the host's impersonation logic propagates out of this SDK
            // event handler.
            ServerHost.ImpersonateUser(session, impersonateEventArgs);
        }

        private void ToolkitSessionManagerOnSessionActivated([NotNull] ISession session, SessionEventReason reason)
        {
            // The node manager's session context is refreshed before the host hears of the
            // activation. true marks a first activation, while SessionReactivated passes false to
            // the same host method.
            ToolkitNodeManager.SessionContextChanged(session);
            ServerHost.OnSdkSessionActivated(session, true);
        }

        private void ToolkitSessionManagerOnSessionActivateFailure(
            [NotNull] ActivateSessionRequest activateSessionRequest, [NotNull] Exception exception)
        {
            ServerHost.OnSdkSessionActivateFailure(activateSessionRequest, exception);
        }

        private void ToolkitSessionManagerOnSessionActivating([NotNull] ActivateSessionRequest activateSessionRequest,
            [CanBeNull] Exception exception)
        {
            // The exception argument is not passed on; the host gets only the request.
            ServerHost.OnSdkSessionActivating(activateSessionRequest);
        }

        private void ToolkitSessionManagerOnSessionClosed([CanBeNull] NodeId sessionId)
        {
            // sessionId may be null, and the host receives it as is.
            ServerHost.OnSdkSessionClosed(sessionId);
        }

        private void ToolkitSessionManagerOnSessionClosing([NotNull] ISession session, SessionEventReason reason)
        {
            ServerHost.OnSdkSessionClosing(session);
        }

        private void ToolkitSessionManagerOnSessionCreated([NotNull] ISession session, SessionEventReason reason)
        {
            ServerHost.OnSdkSessionCreated(session);
        }
        private void ToolkitSessionManagerOnSessionCreateFailure([NotNull] CreateSessionRequest createSessionRequest,
            [NotNull] Exception exception)
        {
            ServerHost.OnSdkSessionCreateFailure(createSessionRequest, exception);
        }

        private void ToolkitSessionManagerOnSessionCreating([NotNull] CreateSessionRequest createSessionRequest,
            [CanBeNull] Exception exception)
        {
            ServerHost.OnSdkSessionCreating(createSessionRequest);
        }

        private void ToolkitSessionManagerOnSessionReactivated([NotNull] ISession session,
            SessionEventReason sessionEventReason)
        {
            // Reactivation uses the same host callback as activation, with false to tell it apart.
            ServerHost.OnSdkSessionActivated(session, false);
        }

        private void ToolkitSubscriptionManagerOnSubscriptionChanged([NotNull] ISubscription subscription,
            bool deleted)
        {
            // The deleted flag is ignored in all three subscription handlers. The cast throws if
            // the subscription is not a ToolkitSubscription.
            ServerHost.OnSdkSubscriptionChanged((ToolkitSubscription) subscription);
        }

        private void ToolkitSubscriptionManagerOnSubscriptionCreated([NotNull] ISubscription subscription,
            bool deleted)
        {
            ServerHost.OnSdkSubscriptionCreated((ToolkitSubscription) subscription);
        }

        private void ToolkitSubscriptionManagerOnSubscriptionDeleted([NotNull] ISubscription subscription,
            bool deleted)
        {
            ServerHost.OnSdkSubscriptionDeleted((ToolkitSubscription) subscription);
        }
        #endregion

        #region Instance Fields

        /// <summary>
        /// Set once by the constructor; true means endpoint creation bypasses the host
        /// notifications.
        /// </summary>
        private readonly bool _enableEndpointControl;

        #endregion
    }
}
