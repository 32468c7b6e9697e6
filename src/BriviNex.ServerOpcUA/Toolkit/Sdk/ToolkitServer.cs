/*
 * Abstract base for an OPC UA server built on the SDK's StandardServer; subclasses supply the
 * address space, the namespaces and the polling settings. The constructor registers a node manager
 * factory, and the resulting ToolkitNodeManager is captured when the SDK builds its master node
 * manager; StopAsync clears it again. Session and subscription managers are created through
 * overridable New and Setup hooks. After the base service succeeds, changes to a subscription's
 * publishing interval or publishing mode are reported to the ToolkitSubscriptionManager. Service
 * hosts can also be started for one base address at a time, with failures returned instead of
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Opc.Ua;
using Opc.Ua.Bindings;
using Opc.Ua.Server;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.Implementation.NetSdk.Server;
// ReSharper disable CheckNamespace

namespace BriviNex.EasyOpc.UA.Toolkit.Sdk
{

// ReSharper disable RedundantNameQualifier
internal abstract class ToolkitServer : StandardServer
// ReSharper restore RedundantNameQualifier
{
    /// <summary>
    /// Set only in CreateMasterNodeManager and cleared in StopAsync. It is therefore null before
    /// the master node manager exists, after stopping begins, and whenever no ToolkitNodeManager
    /// was registered.
    /// </summary>
    private ToolkitNodeManager _toolkitNodeManager;

    [NotNull]
    private readonly ServerProperties _serverProperties;

    #region Constructor

    protected ToolkitServer([NotNull] ToolkitServerHost toolkitServerHost, [NotNull] ServerProperties serverProperties,
        [NotNull] NodeManagerStatistics nodeManagerStatistics)
    {
        _serverProperties = serverProperties;
        ToolkitServerHost = toolkitServerHost;

        // The factory holds a reference to this server so that each node manager it creates can
        // reach the namespace metadata and the server's hooks.
        var toolkitNodeManagerFactory = CreateToolkitNodeManagerFactory(nodeManagerStatistics);
        AddNodeManager(toolkitNodeManagerFactory);
    } // ToolkitServer

    #endregion

    public abstract int MinimumSamplingInterval
    {
        get;
    } // MinimumSamplingInterval

    [NotNull, ItemNotNull]
    public abstract IReadOnlyKeyedCollection<string, UANamespaceMetadata> NamespaceMetadataKeyedCollection
    {
        get;
    } // NamespaceMetadataKeyedCollection

    public abstract bool ParallelPolling
    {
        get;
    } // ParallelPolling

    /// <summary>
    /// Subclasses build their nodes in the given node manager. The dictionary collects references
    /// keyed by NodeId.
    /// </summary>
    public abstract void CreateAddressSpace([NotNull] ToolkitNodeManager nodeManager,
        [ElementsNotNull, NotNull] IDictionary<NodeId, IList<IReference>> externalReferenceListDictionary);

    /// <summary>
    /// This default hook returns null, so no subscribed item is supplied for the variable unless a
    /// subclass overrides it.
    /// </summary>
    [CanBeNull]
    public virtual ToolkitSubscribedItem CreateSubscribedItem([NotNull] BaseVariableState variableState,
        [NotNull] ISampledDataChangeMonitoredItem monitoredItem,
        [NotNull] ServerSystemContext context, [NotNull] Action<ServiceResult, DataValue> dataAction)
    {
        return null;
    } // CreateSubscribedItem

    [NotNull]
    public override ResponseHeader ModifySubscription(
        [CanBeNull] SecureChannelContext secureChannelContext,
        [CanBeNull] RequestHeader requestHeader,
        uint subscriptionId,
        double requestedPublishingInterval,
        uint requestedLifetimeCount,
        uint requestedMaxKeepAliveCount,
        uint maxNotificationsPerPublish,
        byte priority,
        out double revisedPublishingInterval,
        out uint revisedLifetimeCount,
        out uint revisedMaxKeepAliveCount)
    {
        // The cast relies on CreateSubscriptionManager, which returns whatever
        // NewToolkitSubscriptionManager builds. The old interval is read before the base call,
        // which may revise it; an unknown id gives a null subscription and 0.
        var makeSubscriptionChange = (ToolkitSubscriptionManager) ServerInternal.SubscriptionManager;
        var subscription = makeSubscriptionChange.FindSubscription(subscriptionId);
        var oldPublishingInterval = subscription == null ? 0 : subscription.PublishingInterval;

        var responseHeader = base.ModifySubscription(
            secureChannelContext,
            requestHeader,
            subscriptionId,
            requestedPublishingInterval,
            requestedLifetimeCount,
            requestedMaxKeepAliveCount,
            maxNotificationsPerPublish,
            priority,
            out revisedPublishingInterval,
            out revisedLifetimeCount,
            out revisedMaxKeepAliveCount);

        if (StatusCode.IsBad(responseHeader.ServiceResult))
            return responseHeader;

        if (subscription == null)
            return responseHeader;

        // Only a real change of the publishing interval is reported. For example, a request for
        // 1000 on a subscription already at 1000 succeeds but triggers no notification. Changes to
        // the lifetime or keep-alive counts alone are not reported either.
        if (subscription.PublishingInterval != oldPublishingInterval)
            makeSubscriptionChange.OnSubscriptionChanged(subscription);

        return responseHeader;
    } // ModifySubscription

    protected override void OnServerStarted([NotNull] IServerInternal server)
    {
        base.OnServerStarted(server);
    } // OnServerStarted

    [NotNull]
    public override async Task<SetPublishingModeResponse> SetPublishingModeAsync(
        [CanBeNull] SecureChannelContext secureChannelContext,
        [CanBeNull] RequestHeader requestHeader,
        bool publishingEnabled,
        [NotNull] UInt32Collection subscriptionIds,
        CancellationToken ct)
    {
        var makeSubscriptionChange = (ToolkitSubscriptionManager) ServerInternal.SubscriptionManager;

        // Unknown ids map to null entries, so both arrays stay index-aligned with subscriptionIds
        // and with response.Results.
        var subscriptions = subscriptionIds.Select((subscriptionId) => makeSubscriptionChange.FindSubscription(subscriptionId))
            .Cast<ToolkitSubscription>()
            .ToArray()
            ;
        // Old states are captured before the base call changes them. A null subscription records
        // false, but it is skipped later anyway.
        var oldPublishingEnabledArray = subscriptions.Select((toolkitSubscription) => toolkitSubscription?.PublishingEnabled ?? false)
            .ToArray()
            ;

        var response =  await base.SetPublishingModeAsync(secureChannelContext, requestHeader, publishingEnabled, subscriptionIds, ct);

        for (var i = 0; i < subscriptions.Length; i++)
        {
            if (StatusCode.IsBad(response.Results[i]))
                continue;
            var subscription = subscriptions[i];
            if (subscription == null)
                continue;
            var oldPublishingEnabled = oldPublishingEnabledArray[i];
            // Only subscriptions whose mode actually flips are reported, and entries with a bad
            // result are skipped first. For example, take ids 5 (enabled) and 7 (disabled) with
            // publishingEnabled true: only 7 triggers OnSubscriptionChanged.
            if (publishingEnabled == oldPublishingEnabled)
                continue;
            makeSubscriptionChange.OnSubscriptionChanged(subscription);
        }
        return response;
    } // SetPublishingModeAsync

    public virtual bool ShouldPollItem([NotNull] BaseVariableState variableState,
        [NotNull] ISampledDataChangeMonitoredItem monitoredItem)
    {
        return true;
    } // ShouldPollItem

    /// <summary>
    /// The node manager reference is dropped before the base stop runs, so ToolkitNodeManager reads
    /// null from the moment stopping begins.
    /// </summary>
    public override async ValueTask StopAsync(CancellationToken cancellationToken = default)
    {
        // Undo the changes we did to "one node manager".
        ToolkitNodeManager = null;

        await base.StopAsync(cancellationToken);
    } // StopAsync

    [CanBeNull, ThrowsNothing]
    // ReSharper disable RedundantNameQualifier
    public Exception TryInitializeServiceHost([NotNull] ApplicationConfiguration sdkApplicationConfiguration, [NotNull] string baseAddress,
        [NotNull] ITransportListenerBindings sdkTransportListenerBindings,
        [CanBeNull] out Opc.Ua.ServiceHost sdkServiceHost, [CanBeNull, ItemNotNull] out EndpointDescriptionCollection sdkEndpointDescriptionCollection)
    // ReSharper restore RedundantNameQualifier
    {
        // Any exception from building the host is returned, and in that case both out values are
        // set to null. A null return means success, though the host itself may still be null if
        // the SDK produced none.
        try
        {
            sdkServiceHost = InitializeServiceHost(sdkApplicationConfiguration, baseAddress, sdkTransportListenerBindings, out sdkEndpointDescriptionCollection);
        }
        catch (Exception exception)
        {
            sdkServiceHost = null;
            sdkEndpointDescriptionCollection = null;
            return exception;
        }

        return null;
    } // TryInitializeServiceHost

    [NotNull]
    protected override MasterNodeManager CreateMasterNodeManager([NotNull] IServerInternal server, [CanBeNull] ApplicationConfiguration configuration)
    {
        var masterNodeManager = base.CreateMasterNodeManager(server, configuration);

        // Picks the first node manager that is a ToolkitNodeManager; if none is present, the
        // property becomes null.
        ToolkitNodeManager =  (ToolkitNodeManager) masterNodeManager.NodeManagers.FirstOrDefault((manager) => manager is ToolkitNodeManager);

        return masterNodeManager;
    } // CreateMasterNodeManager

    [NotNull]
    protected override ISessionManager CreateSessionManager([NotNull] IServerInternal server, [NotNull] ApplicationConfiguration configuration)
    {
        // Construction and configuration are split into two hooks. A subclass can replace the
        // manager type in NewToolkitSessionManager, or only adjust the default manager in
        // SetupToolkitSessionManager.
        var toolkitSessionManager = NewToolkitSessionManager(server, configuration);
        SetupToolkitSessionManager(toolkitSessionManager);
        return toolkitSessionManager;
    } // CreateSessionManager

    [NotNull]
    protected override ISubscriptionManager CreateSubscriptionManager([NotNull] IServerInternal server, [NotNull] ApplicationConfiguration configuration)
    {
        // Same two-step pattern as for sessions. The subscription-manager casts in
        // ModifySubscription and SetPublishingModeAsync depend on the object created here.
        var toolkitSubscriptionManager = NewToolkitSubscriptionManager(server, configuration);
        SetupToolkitSubscriptionManager(toolkitSubscriptionManager);
        return toolkitSubscriptionManager;
    } // CreateSubscriptionManager

    [NotNull, ItemNotNull]
    // ReSharper disable RedundantNameQualifier
    protected override IList<Opc.Ua.ServiceHost> InitializeServiceHosts([NotNull] ApplicationConfiguration configuration,
        [NotNull] ITransportListenerBindings bindingFactory,
        [CanBeNull] out ApplicationDescription serverDescription, [CanBeNull, ItemNotNull] out EndpointDescriptionCollection endpoints)
    // ReSharper restore RedundantNameQualifier
    {
        // Before the SDK builds hosts, each base address without a discovery URL gets its own URL
        // as its discovery URL; addresses that already have one keep it.
        foreach (var baseAddress in BaseAddresses)
        {
            // ReSharper disable once RedundantNameQualifier
            Opc.Ua.ServerBase.BaseAddress baseAddressX = baseAddress;
            if (baseAddressX.DiscoveryUrl != null)
                continue;
            baseAddressX.DiscoveryUrl = baseAddressX.Url;
        }

        var serviceHosts = base.InitializeServiceHosts(configuration, bindingFactory, out serverDescription, out endpoints);

        if (endpoints != null)
        {
            // After the hosts exist, the first non-null server certificate among the endpoints is
            // copied to every endpoint that lacks one. If no endpoint has a certificate, nothing
            // changes.
            var certificate = endpoints.Select((description) => description.ServerCertificate).FirstOrDefault((bytes) => bytes != null);

            if (certificate != null)
            {
                foreach (var endpoint in endpoints)
                {
                    if (endpoint.ServerCertificate != null)
                        continue;
                    endpoint.ServerCertificate = certificate;
                }
            }
        }

        return serviceHosts;
    } // InitializeServiceHosts

    [NotNull]
    protected override ServerProperties LoadServerProperties()
    {
        // The server properties given to the constructor are returned as they are, instead of
        // being loaded by the base class.
        return _serverProperties;
    } // LoadServerProperties

    [NotNull]
    protected virtual ToolkitSessionManager NewToolkitSessionManager([NotNull] IServerInternal server, [NotNull] ApplicationConfiguration configuration)
    {
        return new ToolkitSessionManager(Check.PassThroughNonNull(server, nameof(server)), Check.PassThroughNonNull(configuration, nameof(configuration)));
    } // NewToolkitSessionManager

    [NotNull]
    protected virtual ToolkitSubscriptionManager NewToolkitSubscriptionManager([NotNull] IServerInternal server, [NotNull] ApplicationConfiguration configuration)
    {
        return new ToolkitSubscriptionManager(Check.PassThroughNonNull(server, nameof(server)), Check.PassThroughNonNull(configuration, nameof(configuration)));
    } // NewToolkitSubscriptionManager

    protected virtual void SetupToolkitSessionManager([NotNull] ToolkitSessionManager toolkitSessionManager)
    {
    } // SetupToolkitSessionManager

    protected virtual void SetupToolkitSubscriptionManager([NotNull] ToolkitSubscriptionManager toolkitSubscriptionManager)
    {
    } // SetupToolkitSubscriptionManager

    [Obsolete]
    protected override void StartApplication([NotNull] ApplicationConfiguration configuration)
    {
        base.StartApplication(configuration);
    } // StartApplication

    #region Internal properties

    [NotNull]
    protected internal ToolkitServerHost ToolkitServerHost
    {
        get;
    }

    [CanBeNull]
    internal ToolkitNodeManager ToolkitNodeManager
    {
        [Pure]
        get
        {
            return _toolkitNodeManager;
        } // get
        private set
        {
            _toolkitNodeManager = value;
        } // set
    } // ToolkitNodeManager

    #endregion

    [NotNull]
    private ToolkitNodeManagerFactory CreateToolkitNodeManagerFactory([NotNull] NodeManagerStatistics nodeManagerStatistics)
    {
        return new ToolkitNodeManagerFactory(this, nodeManagerStatistics);
    } // CreateToolkitNodeManagerFactory

    [CanBeNull, Throws(typeof(Exception))]
    // ReSharper disable RedundantNameQualifier
    private Opc.Ua.ServiceHost InitializeServiceHost([NotNull] ApplicationConfiguration sdkApplicationConfiguration, [NotNull] string baseAddress,
        [NotNull] ITransportListenerBindings sdkTransportListenerBindings,
        [CanBeNull] [ItemNotNull] out EndpointDescriptionCollection sdkEndpointDescriptionCollection)
    // ReSharper restore RedundantNameQualifier
    {
        // Copies the application configuration and shallow-clones its server configuration.
        // Replacing BaseAddresses with the single baseAddress then changes only the clone, not the
        // ServerConfiguration object the caller passed in.
        sdkApplicationConfiguration = new ApplicationConfiguration(sdkApplicationConfiguration);

        var configuration = sdkApplicationConfiguration.ServerConfiguration;
        // ReSharper disable once LocalVariableHidesMember
        configuration = (ServerConfiguration) configuration.MemberwiseClone();
        sdkApplicationConfiguration.ServerConfiguration = configuration;
        configuration.BaseAddresses = new StringCollection { baseAddress };

        // Calls the base implementation directly, so the discovery URL and certificate adjustments
        // of this class's override are not applied on this path. The server description is
        // discarded, and the first host is returned, or null when the list is empty.
        var serviceHosts = base.InitializeServiceHosts(sdkApplicationConfiguration, sdkTransportListenerBindings, out var _, out sdkEndpointDescriptionCollection);

        return serviceHosts.FirstOrDefault();
    } // InitializeServiceHost

} // ToolkitServer

} // namespace BriviNex.EasyOpc.UA.Toolkit.Sdk
