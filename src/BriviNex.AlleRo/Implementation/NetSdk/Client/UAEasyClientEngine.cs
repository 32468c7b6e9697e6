using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Aliasing.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IdentityModel.Subject;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit.Client;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;
using System.Threading;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.Client;

/////
///// UAEasyClientEngine
/////

/// <summary>
/// Engine of the client components that use .NET SDK-based API for data access.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal sealed class UAEasyClientEngine : UAEasyClientEngineBase, IUAEasyClientEngine
{
    ////
    //// Warm-up
    ////

    /// <summary>
    /// String for the URL of the endpoint used to warm-up clients.
    /// </summary>
    public const string WarmUpEndpointUrlString = "opc.tcp://[100::]/warmup";

    ////
    //// Singleton pattern
    ////

    /// <summary>
    /// The sole instance.
    /// </summary>
    [CanBeNull]
    private static volatile UAEasyClientEngine? _instance;

    /// <summary>
    /// Service provider used when creating the sole instance.
    /// </summary>
    [NotNull]
    private static IServiceProvider _staticServiceProvider = NullServiceProvider.Instance;

    /// <summary>
    /// Object used to synchronize the creation of the sole instance.
    /// </summary>
    [NotNull]
    private static readonly object SyncRoot = new();

    /// <summary>
    /// Singleton's private parameterless constructor.
    /// </summary>
    private UAEasyClientEngine()
        : this(NullServiceProvider.Instance)
    {
    }

    /// <summary>
    /// Singleton's private constructor.
    /// </summary>
    private UAEasyClientEngine([NotNull] IServiceProvider serviceProvider)
        : base(Check.PassThroughNonNull(serviceProvider, nameof(serviceProvider)))
    {
        SharedParameters = EasyUAClientSharedParameters.Default;

        // The engine is added to the shared engine list as soon as it is constructed.
        lock (ClientServerEngineList)
            ClientServerEngineList.Add(this);
    }

    /// <summary>
    /// The sole instance.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public static UAEasyClientEngine Instance
    {
        get
        {
            if (_instance is null)
            {
                lock (SyncRoot)
                {
                    // Double-checked creation: the volatile field makes the unlocked read safe.
                    // The service provider in effect at the first access is the one used, and
                    // later changes to StaticServiceProvider do not affect the existing instance.
                    _instance ??= new UAEasyClientEngine(StaticServiceProvider);
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// Default <see cref="System.IServiceProvider"/> for services.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public static IServiceProvider StaticServiceProvider
    {
        get { return _staticServiceProvider; }
        set { _staticServiceProvider = Check.PassThroughNonNull(value, nameof(value)); }
    }

    /// <summary>
    /// The class's invariant.
    /// </summary>
    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }

    /// <summary>
    /// The object's invariant.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    ////
    //// Client and server parameters
    ////

    /// <summary>
    /// Parameters used by this client.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The initial value is determined by this server's defaults.
    /// </para>
    /// </remarks>
    [InvalidValue(null, typeof(ArgumentNullException))]
    public new EasyUAClientAdaptableParameters AdaptableParameters
    {
        // The cast assumes the base stores only the EasyUAClientAdaptableParameters created by
        // CreateAdaptableParameters or assigned through this property.
        get { return (EasyUAClientAdaptableParameters) base.AdaptableParameters; }
        set { base.AdaptableParameters = value; }
    }

    /// <summary>
    /// Parameters shared between all clients.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    public new EasyUAClientSharedParameters SharedParameters
    {
        // The cast assumes the base holds an EasyUAClientSharedParameters, set in the constructor.
        get { return (EasyUAClientSharedParameters) base.SharedParameters; }
        set { base.SharedParameters = value; }
    }

    /// <summary>
    /// Discovers the available application description elements on the specified discovery server.
    /// </summary>
    /// <param name="discoveryHost">
    /// URL or host name of the discovery server.
    /// </param>
    /// <param name="hostParameters">
    /// Parameters that control the way the .NET stack connects to servers and processes messages.
    /// </param>
    /// <param name="discoveryParameters">
    /// Parameters that affect the entire process of endpoint discovery.
    /// </param>
    /// <param name="applicationTypes">
    /// Application types to be returned.
    /// </param>
    /// <param name="flatten">
    /// If true, all applications reported by the discovery server, including nested ones,
    /// are flattened in the final result.
    /// </param>
    /// <param name="discoveryElementCollection">
    /// Resulting application description element collection.
    /// </param>
    /// <returns>
    /// Exception, if the operation was not performed in a successful manner.
    /// </returns>
    public Exception? DiscoverApplications(string? discoveryHost, UAHostParameters hostParameters,
        UADiscoveryParameters discoveryParameters, UAApplicationTypes applicationTypes, bool flatten,
        out UADiscoveryElementCollection discoveryElementCollection)
    {
        return base.DiscoverApplications(discoveryHost, hostParameters, discoveryParameters,
            applicationTypes, flatten, out discoveryElementCollection);
    }

    /// <summary>
    /// Discovers applications that have registered on a URL.
    /// </summary>
    /// <param name="discoveryHost">
    /// URL or host name of the discovery server.
    /// </param>
    /// <param name="serverCapabilityFilter">
    /// Capabilities filter. An empty filter matches all servers.
    /// </param>
    /// <param name="hostParameters">
    /// Parameters that control the way the .NET stack connects to servers and processes messages.
    /// </param>
    /// <param name="discoveryParameters">
    /// Parameters that affect the entire process of endpoint discovery.
    /// </param>
    /// <param name="deepen">
    /// Indicates whether multicast discovery shall deepen the results (replace some of them with others obtained
    /// by connecting to the application and calling its FindApplications method.
    /// </param>
    /// <param name="discoveryElementCollection">
    /// Resulting application description element collection.
    /// </param>
    /// <returns>
    /// Exception, if the operation was not performed in a successful manner.
    /// </returns>
    public Exception? DiscoverApplicationsOnNetwork(string? discoveryHost,
        IEnumerable<string>? serverCapabilityFilter, UAHostParameters hostParameters,
        UADiscoveryParameters discoveryParameters, bool deepen,
        out UADiscoveryElementCollection discoveryElementCollection)
    {
        return base.DiscoverApplicationsOnNetwork(discoveryHost, serverCapabilityFilter, hostParameters,
            discoveryParameters, deepen, out discoveryElementCollection);
    }

    /// <summary>
    /// Locates all endpoint description elements that match discovery URIs.
    /// </summary>
    /// <remarks>
    /// This method considers application description elements (ApplicationTypes.Server)
    /// only, not the just ApplicationTypes.DiscoveryServer.
    /// </remarks>
    /// <param name="discoveryUriStrings">
    /// Collection of discovery URIs.
    /// </param>
    /// <param name="discoveryParameters">
    /// Parameters that control the way the .NET stack discovers the servers.
    /// </param>
    /// <param name="applicationTypes">
    /// Application types to be returned.
    /// </param>
    /// <param name="flatten">
    /// If true, all applications or endpoints, including nested ones, are flattened in the final result.
    /// </param>
    /// <param name="discoveryElementCollection">
    /// Resulting collection of discovery elements.
    /// </param>
    /// <returns>
    /// Exception, if the operation was not performed in a successful manner.
    /// </returns>
    public Exception? FindApplications(IEnumerable<string?> discoveryUriStrings,
        UADiscoveryParameters discoveryParameters, UAApplicationTypes applicationTypes, bool flatten,
        out UADiscoveryElementCollection discoveryElementCollection)
    {
        return base.FindApplications(discoveryUriStrings, discoveryParameters, applicationTypes, flatten,
            out discoveryElementCollection);
    }

    /// <summary>
    /// Locates all endpoint description elements that match discovery URIs.
    /// </summary>
    /// <remarks>
    /// This method considers application description elements (ApplicationTypes.Server)
    /// only, not the just ApplicationTypes.DiscoveryServer.
    /// </remarks>
    /// <param name="discoveryUris">
    /// Collection of discovery URIs.
    /// </param>
    /// <param name="transportProfileUriStrings">
    /// Collection of profile URIs to be matched with the endpoints. An empty collection (or a null reference)
    /// matches all URIs.
    /// </param>
    /// <param name="discoveryParameters">
    /// Parameters that control the way the .NET stack discovers the servers.
    /// </param>
    /// <param name="matchDiscoveryUriSchemes">
    /// If true, the sheme of the endpoint (such as opc.tcp) needs to match the scheme of the discovery URIs;
    /// if false, all endpoints are returned.
    /// </param>
    /// <param name="discoveryElementCollection">
    /// Resulting collection of discovery elements.
    /// </param>
    /// <returns>
    /// Exception, if the operation was not performed in a successful manner.
    /// </returns>
    public Exception? GetEndpoints(IEnumerable<string> discoveryUris,
        IEnumerable<string>? transportProfileUriStrings, UADiscoveryParameters discoveryParameters,
        bool matchDiscoveryUriSchemes, out UADiscoveryElementCollection discoveryElementCollection)
    {
        return base.GetEndpoints(discoveryUris, transportProfileUriStrings, discoveryParameters,
            matchDiscoveryUriSchemes, out discoveryElementCollection);
    }

    ////
    //// UAEasyClientEngineBase implementation
    ////

    /// <summary>
    /// Creates a new client parameters object
    /// </summary>
    /// <returns></returns>
    [NotNull]
    protected override UAClientAdaptableParameters CreateAdaptableParameters()
    {
        return new EasyUAClientAdaptableParameters(
            UADiscoveryParameters.Default,
            UAHostParameters.Default,
            CreateSmartSessionParameters(),
            CreateClientSubscriptionParameters(),
            CreateClientMonitoredItemParameters());
    }

    /// <summary>
    /// Creates a new session object.
    /// </summary>
    /// <param name="smartClientSessionKey">
    /// The key of the opened session.
    /// </param>
    /// <returns></returns>
    [NotNull]
    protected override UASmartClientSession NewSmartSession([NotNull] UASmartClientSessionKey smartClientSessionKey)
    {
        return new UAEasyClientSession(ServiceProvider, smartClientSessionKey);
    }

    ////
    //// Internal
    ////

    /// <summary>
    /// The registered clients.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    private readonly HashSet<NetSdkEasyUAClient> _registeredClients =
        new(ReferenceEqualityComparer<NetSdkEasyUAClient>.Default);

    /// <summary>
    /// Object used to serialize the registration of clients.
    /// </summary>
    [NotNull]
    private readonly object _serializeClientsRegistrations = new();

    /// <summary>
    /// Registers a client so that the server can load the clients's properties and send them
    /// condition notifications.
    /// </summary>
    /// <param name="easyClient">
    /// Parent client instance.
    /// </param>
    public void RegisterClient([NotNull] NetSdkEasyUAClient easyClient)
    {
        lock (_serializeClientsRegistrations)
        {
            // AddNew and RemoveExisting are used, not Add and Remove, so registering the same
            // client twice or unregistering an unknown one is reported rather than silently
            // ignored.
            _registeredClients.AddNew(easyClient);
        }
    }

    /// <summary>
    /// Unregisters a client.
    /// </summary>
    /// <param name="easyClient">
    /// Parent client instance.
    /// </param>
    public void UnregisterClient([NotNull] NetSdkEasyUAClient easyClient)
    {
        lock (_serializeClientsRegistrations)
        {
            _registeredClients.RemoveExisting(easyClient);
        }

        // If the client was isolated, and this was its last reference in the engine, release the session.
        if (easyClient.Isolated)
        {
            // Unregistering an isolated client abandons its effective parameters, so that sessions
            // keyed by them can be released. For non-isolated clients the parameters are shared
            // and are left alone.
            Abandon(easyClient.EffectiveAdaptableParameters);
        }
    }

    /// <summary>
    /// Passes a change of the server condition to the registered clients that use the session's parameters.
    /// </summary>
    /// <param name="easyClientSession">
    /// Session whose server condition has changed.
    /// </param>
    /// <param name="serverConditionChangedEventArgs">
    /// Event arguments of the server condition change.
    /// </param>
    internal void SessionServerConditionChanged([NotNull] UAEasyClientSession easyClientSession,
        [NotNull] EasyUAServerConditionChangedEventArgs serverConditionChangedEventArgs)
    {
        // Server conditions of the warm-up endpoint are not reported
        if (serverConditionChangedEventArgs.EndpointDescriptor.UrlString == WarmUpEndpointUrlString)
            return;

        // Find the clients that use the same parameters as the session
        List<NetSdkEasyUAClient> clientList;
        // The snapshot is taken under the registration lock. The events are then raised outside
        // it, so that handlers calling RegisterClient or UnregisterClient cannot deadlock or
        // modify the set while it is being enumerated.
        lock (_serializeClientsRegistrations)
        {
            // Match by reference, not value equality: a client is notified only when it holds the
            // very parameters object that keys the session. Two clients with equal but separate
            // parameter objects are not notified of each other's sessions.
            clientList = _registeredClients.Where(client => ReferenceEquals(client.EffectiveAdaptableParameters,
                easyClientSession.SmartClientSessionKey.AdaptableParameters)).ToList();
        }

        if (clientList.Count == 0)
            return;

        // Fire the server condition changed event on each of them
        foreach (var client in clientList)
            client.RaiseServerConditionChanged(serverConditionChangedEventArgs);
    }

    /// <summary>
    /// HandleManager for node registration.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    private readonly HandleManager<(NetSdkEasyUAClient EasyClient, UANodeArguments NodeArguments,
        EasyUAClientAdaptableParameters AdaptableParameters, AliasResolver<UserIdentityInfo>? AliasResolver)>
        _nodeRegistrationEntryHandleManager =
            new(528000000);

    /// <summary>
    /// Registers nodes, so that caching can be performed on them.
    /// </summary>
    /// <param name="easyClient">
    /// Parent client instance.
    /// </param>
    /// <param name="nodeArgumentsArray">
    /// Arguments for nodes to register.
    /// </param>
    /// <param name="adaptableParameters">
    /// Client parameters.
    /// </param>
    /// <param name="aliasResolver">
    /// Alias resolver to be used to resolve <see cref="Subject.UserIdentityInfo"/> aliases.
    /// If null, <see cref="Subject.UserIdentityInfo.Default"/> is used.
    /// </param>
    /// <returns>
    /// Handles of the nodes under which they are registered.
    /// </returns>
    [NotNull]
    public int[] RegisterNodes([NotNull] NetSdkEasyUAClient easyClient,
        [ItemNotNull] [NotNull] UANodeArguments[] nodeArgumentsArray,
        [NotNull] EasyUAClientAdaptableParameters adaptableParameters,
        AliasResolver<UserIdentityInfo>? aliasResolver)
    {
        using var activity = ProfilingActivitySource.StartActivity("UAEasyClientEngine.RegisterNodes", ActivityKind.Server);
        return InnerRegisterNodes(easyClient, nodeArgumentsArray, adaptableParameters, aliasResolver);
    }

    /// <summary>
    /// Unregisters nodes.
    /// </summary>
    /// <param name="easyClient">
    /// Parent client instance.
    /// </param>
    /// <param name="handleArray">
    /// Handles of the nodes to unregister.
    /// </param>
    /// <remarks>
    /// This method does not need to mimic <see cref="RegisterNodes"/>.
    /// </remarks>
    [Throws(typeof(ArgumentException))]
    public void UnregisterNodes([NotNull] NetSdkEasyUAClient easyClient, [NotNull] int[] handleArray)
    {
        using var activity = ProfilingActivitySource.StartActivity("UAEasyClientEngine.UnregisterNodes", ActivityKind.Server);
        InnerUnregisterNodes(easyClient, handleArray);
    }

    /// <summary>
    /// Performs clean-up action after a session (that has possibly registered nodes) is added.
    /// </summary>
    /// <param name="smartSession">
    /// Session object.
    /// </param>
    protected override void AfterSmartSessionAdded(UASmartClientSession smartSession)
    {
        base.AfterSmartSessionAdded(smartSession);
        var nodeDescriptors = new List<UANodeDescriptor>();
        // When a session is added, the nodes already registered under its key are registered on
        // it. This covers registrations made while no session existed, when FindSmartSession
        // returned null.
        foreach (var registrationEntry in _nodeRegistrationEntryHandleManager.GetObjectDictionary().Values)
        {
            // The key is rebuilt from the stored entry and compared by value with the new
            // session's key. Only entries with the same endpoint, parameters and resolver apply.
            if (new UASmartClientSessionKey(registrationEntry.NodeArguments.EndpointDescriptor, registrationEntry.AdaptableParameters,
                     registrationEntry.AliasResolver) != smartSession.SmartClientSessionKey)
                continue;
            nodeDescriptors.Add(registrationEntry.NodeArguments.NodeDescriptor);
        }
        // This call is made even when the list is empty.
        smartSession.SmartRegisterNodes(nodeDescriptors);
    }

    /// <summary>
    /// Registers nodes, so that caching can be performed on them.
    /// </summary>
    /// <param name="easyClient">
    /// Parent client instance.
    /// </param>
    /// <param name="nodeArgumentsArray">
    /// Arguments for nodes to register.
    /// </param>
    /// <param name="adaptableParameters">
    /// Client parameters.
    /// </param>
    /// <param name="aliasResolver">
    /// Alias resolver to be used to resolve <see cref="Subject.UserIdentityInfo"/> aliases.
    /// If null, <see cref="Subject.UserIdentityInfo.Default"/> is used.
    /// </param>
    /// <returns>
    /// Handles of the nodes under which they are registered.
    /// </returns>
    [NotNull]
    private int[] InnerRegisterNodes([NotNull] NetSdkEasyUAClient easyClient,
        [ItemNotNull] [NotNull] UANodeArguments[] nodeArgumentsArray,
        [NotNull] EasyUAClientAdaptableParameters adaptableParameters,
        AliasResolver<UserIdentityInfo>? aliasResolver)
    {
        var count = nodeArgumentsArray.Length;
        if (count == 0)
            return Array.Empty<int>();

        // The handles are returned in the same order as nodeArgumentsArray.
        var handles = new int[count];

        // Serialize server access to avoid both sessions and session channels to be lost
        lock (SmartSerialize)
        {
            // Parameters dictionary
            var parametersDictionary = new Dictionary<UASmartClientSessionKey, IList<UANodeDescriptor>>();

            // For each node argument collection
            for (int index = 0; index < count; index++)
            {
                // Note: For read-only OPC-UA arguments, we need to make a copy. This algorithm would otherwise not work.
                UANodeArguments nodeArgumentsClone = new UANodeArguments(nodeArgumentsArray[index]);

                // Allocate handle, and store the parameters to be able to find the session later when unregistering
                handles[index] = _nodeRegistrationEntryHandleManager.AllocateHandle((easyClient,
                    nodeArgumentsClone, adaptableParameters, aliasResolver));

                // Get session
                var smartClientSessionKey = new UASmartClientSessionKey(nodeArgumentsClone.EndpointDescriptor, adaptableParameters, aliasResolver);

                // Add node to parameters collection (create a node descriptors collection if not exists)
                if (!parametersDictionary.TryGetValue(smartClientSessionKey, out var nodeDescriptors))
                {
                    nodeDescriptors = new List<UANodeDescriptor>();
                    parametersDictionary[smartClientSessionKey] = nodeDescriptors;
                }

                // Add the node
                nodeDescriptors.Add(nodeArgumentsClone.NodeDescriptor);
            }

            // Register nodes (possibly) on multiple servers
            IParallelismExtension.ForEach(Parallelism.Maximum, parametersDictionary, pair =>
            {
                var smartClientSessionKey = pair.Key;
                var nodeDescriptorEnumerable = pair.Value;

                // Session has been connected - there are things to do
                var easyClientSession = FindSmartSession(smartClientSessionKey);
                // Registration on the server is done only if a session already exists. Otherwise
                // it happens later, in AfterSmartSessionAdded, from the stored entries.
                easyClientSession?.SmartRegisterNodes(nodeDescriptorEnumerable);
            });
        }

        return handles;
    }

    /// <summary>
    /// Unregisters nodes.
    /// </summary>
    /// <param name="easyClient">
    /// Parent client instance.
    /// </param>
    /// <param name="handleArray">
    /// Handles of the nodes to unregister.
    /// </param>
    /// <remarks>
    /// This method does not need to mimic <see cref="RegisterNodes"/>.
    /// </remarks>
    private void InnerUnregisterNodes([NotNull] NetSdkEasyUAClient easyClient, [NotNull] int[] handleArray)
    {
        int count = handleArray.Length;
        if (count == 0)
            return;

        // Serialize server access to avoid both sessions and session channels to be lost
        lock (SmartSerialize)
        {
            var parameterArray = new (NetSdkEasyUAClient EasyClient, UANodeArguments NodeArguments,
                EasyUAClientAdaptableParameters AdaptableParameters,
                AliasResolver<UserIdentityInfo>? AliasResolver)[count];

            // Validate handles and find object for each handle
            for (int index = 0; index < count; index++)
            {
                int handle = handleArray[index];
                // GetObject is expected to reject an unknown handle; the owner check that follows
                // rejects another client's handle. Both happen before any handle is freed.
                var registrationEntry = _nodeRegistrationEntryHandleManager.GetObject(handle);
                // Easy client must match
                if (registrationEntry.EasyClient != easyClient)
                    throw new ArgumentException($"Node registration handle ({handle}) belongs to other client.",
                        nameof(handleArray)).SetErrorId("BriviNex.{78FA1259}");
                parameterArray[index] = registrationEntry;
            }

            // Parameters dictionary
            var parametersDictionary = new Dictionary<UASmartClientSessionKey, IList<UANodeDescriptor>>();

            // Free all the handles
            for (int index = 0; index < count; index++)
            {
                // Handles are freed only after the whole array has been validated, so one bad
                // handle frees none of them.
                _nodeRegistrationEntryHandleManager.FreeExistingHandle(handleArray[index]);

                // Get descriptor
                var smartClientSessionKey = new UASmartClientSessionKey(parameterArray[index].NodeArguments.EndpointDescriptor, parameterArray[index].AdaptableParameters, parameterArray[index].AliasResolver);

                // Add node to the proper parameters collection (create one if not exists)
                if (!parametersDictionary.TryGetValue(smartClientSessionKey, out var nodeDescriptors))
                {
                    nodeDescriptors = new List<UANodeDescriptor>();
                    parametersDictionary[smartClientSessionKey] = nodeDescriptors;
                }
                // Add it
                nodeDescriptors.Add(parameterArray[index].NodeArguments.NodeDescriptor);
            }

            // Unregister nodes (possibly) on multiple servers
            IParallelismExtension.ForEach(Parallelism.Maximum, parametersDictionary, pair =>
            {
                var smartClientSessionKey = pair.Key;
                var nodeDescriptorEnumerable = pair.Value;

                // Session exists - there are things to do
                var easyClientSession = FindSmartSession(smartClientSessionKey);
                // The handles are already freed before this runs, so a node is not registered
                // again by AfterSmartSessionAdded.
                easyClientSession?.SmartUnregisterNodes(nodeDescriptorEnumerable);
            });
        }
    }

    ////
    //// Connection locking
    ////

    /// <summary>
    /// HandleManager for connection locks.
    /// </summary>
    [NotNull]
    [ElementsNotNull]
    private readonly HandleManager<(NetSdkEasyUAClient EasyClient, UAEasyClientSession EasyClientSession)>
        _lockedClientSessionHandleManager =
            new(135000000);

    /// <summary>Locks a connection to the server and map it to the specified endpoint, so that it is not disconnected
    /// when the internal AutoDisconnectionTimer elapses, and so that communication with the server
    /// is guaranteed to use the same connection.</summary>
    /// <param name="easyClient">
    /// Parent client instance.
    /// </param>
    /// <param name="endpointDescriptor">
    /// Endpoint to which the connection is to be locked.
    /// </param>
    /// <param name="adaptableParameters">
    /// Client parameters.
    /// </param>
    /// <param name="aliasResolver">
    /// Alias resolver to be used to resolve <see cref="Subject.UserIdentityInfo"/> aliases.
    /// If null, <see cref="Subject.UserIdentityInfo.Default"/> is used.
    /// </param>
    /// <returns>Handle that can be used to unlock the connection with the appropriate method.</returns>
    public int LockConnection([NotNull] NetSdkEasyUAClient easyClient, [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] EasyUAClientAdaptableParameters adaptableParameters,
        AliasResolver<UserIdentityInfo>? aliasResolver)
    {
        using var activity = ProfilingActivitySource.StartActivity("UAEasyClientEngine.LockConnection", ActivityKind.Server);
        return InnerLockConnection(easyClient, endpointDescriptor, adaptableParameters, aliasResolver);
    }

    /// <summary>Unlocks all connections that were been locked from the client.</summary>
    /// <param name="easyClient">
    /// Parent client instance.
    /// </param>
    [ThrowsNothing]
    public void UnlockAllConnections([NotNull] NetSdkEasyUAClient easyClient)
    {
        using var activity = ProfilingActivitySource.StartActivity("UAEasyClientEngine.UnlockAllConnections", ActivityKind.Server);
        InnerUnlockAllConnections(easyClient);
    }

    /// <summary>Unlocks a connection to the server that was previously locked by LockConnection.</summary>
    /// <param name="easyClient">
    /// Parent client instance.
    /// </param>
    /// <param name="lockHandle">Lock handle as returned by LockConnection.</param>
    [Throws(typeof(ArgumentException))]
    public void UnlockConnection([NotNull] NetSdkEasyUAClient easyClient, int lockHandle)
    {
        using var activity = ProfilingActivitySource.StartActivity("UAEasyClientEngine.UnlockConnection", ActivityKind.Server);
        InnerUnlockConnection(easyClient, lockHandle);
    }

    /// <summary>Locks a connection to the server and maps it to the specified endpoint.</summary>
    /// <param name="easyClient">
    /// Parent client instance.
    /// </param>
    /// <param name="endpointDescriptor">
    /// Endpoint to which the connection is to be locked.
    /// </param>
    /// <param name="adaptableParameters">
    /// Client parameters.
    /// </param>
    /// <param name="aliasResolver">
    /// Alias resolver to be used to resolve <see cref="Subject.UserIdentityInfo"/> aliases.
    /// If null, <see cref="Subject.UserIdentityInfo.Default"/> is used.
    /// </param>
    /// <returns>Handle that can be used to unlock the connection with the appropriate method.</returns>
    [Throws(typeof(ArgumentException))]
    private int InnerLockConnection([NotNull] NetSdkEasyUAClient easyClient, [NotNull] UAEndpointDescriptor endpointDescriptor,
        [NotNull] EasyUAClientAdaptableParameters adaptableParameters,
        AliasResolver<UserIdentityInfo>? aliasResolver)
    {
        // External connect (if the client is null, it is ignored)
        ExternalConnect();

        // The session reference taken here is held for the lifetime of the lock handle and is
        // returned by ReleaseSmartSession in InnerUnlockConnection or InnerUnlockAllConnections.
        var easyClientSession = (UAEasyClientSession) RequestSmartSession(endpointDescriptor, adaptableParameters,
            aliasResolver, true);
        easyClientSession.ExternalConnect();
        // Lock the session and remember it in the lock handle
        lock (_lockedClientSessionHandleManager)
        {
            return _lockedClientSessionHandleManager.AllocateHandle((EasyClient: easyClient, EasyClientSession: easyClientSession));
        }
    }

    /// <summary>Unlocks all connections that were been locked from the client.</summary>
    /// <param name="easyClient">
    /// Parent client instance.
    /// </param>
    private void InnerUnlockAllConnections([NotNull] NetSdkEasyUAClient easyClient)
    {
        // Lock entire registry of lock handles, and scan it for the ones that belong to this client
        lock (_lockedClientSessionHandleManager)
        {
            // The matching entries are collected into a list first, so that handles are not freed
            // while the handle manager's dictionary is being enumerated.
            var handleEntryPair = _lockedClientSessionHandleManager.GetObjectDictionary().Where(
                pair => pair.Value.EasyClient == easyClient)
                .Select(pair => new KeyValuePair<int, UAEasyClientSession>(pair.Key, pair.Value.EasyClientSession))
                .ToList();

            // Close all client's sessions and free the handles
            foreach (var pair in handleEntryPair)
            {
                _lockedClientSessionHandleManager.FreeExistingHandle(pair.Key);
                ReleaseSmartSession(pair.Value, true);
            }
        }
    }

    /// <summary>Unlocks a connection to the server that was previously locked by LockConnection.</summary>
    /// <param name="easyClient">
    /// Parent client instance.
    /// </param>
    /// <param name="lockHandle">Lock handle as returned by LockConnection.</param>
    [Throws(typeof(ArgumentException))]
    private void InnerUnlockConnection([NotNull] NetSdkEasyUAClient easyClient, int lockHandle)
    {
        // Lock entire registry of lock handles
        lock (_lockedClientSessionHandleManager)
        {
            // Validate handle and find object for it
            var lockHandleEntry = _lockedClientSessionHandleManager.GetObject(lockHandle);
            var entryEasyClient = lockHandleEntry.EasyClient;
            var easyClientSession = lockHandleEntry.EasyClientSession;
            // The owner is checked before the handle is freed, so another client's handle is
            // rejected and left intact.
            if (entryEasyClient != easyClient)
                throw new ArgumentException($"Connection lock handle ({lockHandle}) belongs to other client.",
                    nameof(lockHandle)).SetErrorId("BriviNex.{F259BE06}");

            // Free the handle and close the OPC-UA session
            _lockedClientSessionHandleManager.FreeExistingHandle(lockHandle);
            ReleaseSmartSession(easyClientSession, true);
        }
    }

    ////
    //// Browsing
    ////

    /// <summary>
    /// Browses nodes.
    /// </summary>
    /// <param name="browseListDictionary">
    /// Dictionary to browse.
    /// </param>
    /// <param name="nodeElementCollectionResultArray">
    /// Result node element collection array.
    /// </param>
    private static void Browse([NotNull] ICollection<KeyValuePair<UAEasyClientSession,
        List<KeyValuePair<int, UABrowseArguments>>>> browseListDictionary,
        [ItemCanBeNull] [NotNull] UANodeElementCollectionResult?[] nodeElementCollectionResultArray)
    {
        // Single session - browse synchronously
        if (browseListDictionary.Count == 1)
        {
            // With exactly one session the browse runs on the calling thread, avoiding the cost of
            // the begin/wait round trip. Each session writes only to the indexes in its own list,
            // so a shared result array needs no locking.
            var singlePair = browseListDictionary.First();
            singlePair.Key.BrowseList(singlePair.Value, nodeElementCollectionResultArray);
            return;
        }

        // Multiple sessions
        var iterationWaitHandleList = new List<WaitHandle>();
        // All sessions are started before any wait, so servers are contacted concurrently and the
        // total time is about that of the slowest server.
        foreach (var pair in browseListDictionary)
        {
            var easyClientSession = pair.Key;
            var indexedBrowseArgumentsList = pair.Value;
            var asyncResult = easyClientSession.BeginBrowseList(indexedBrowseArgumentsList, nodeElementCollectionResultArray, null);
            iterationWaitHandleList.Add(asyncResult.AsyncWaitHandle);
        }
        // Waits for every session's browse to finish before returning, because the result array is
        // filled in by those asynchronous operations.
        WaitHandleUtilities.WaitAllBetter(iterationWaitHandleList.ToArray());
    }

    /// <summary>
    /// Browses the specified nodes.
    /// </summary>
    /// <param name="browseArgumentsArray">
    /// Arguments of the browses.
    /// </param>
    /// <param name="adaptableParameters">
    /// Client parameters.
    /// </param>
    /// <param name="aliasResolver">
    /// Alias resolver to be used to resolve <see cref="Subject.UserIdentityInfo"/> aliases.
    /// If null, <see cref="Subject.UserIdentityInfo.Default"/> is used.
    /// </param>
    public UANodeElementCollectionResult[] BrowseNodes(UABrowseArguments[] browseArgumentsArray,
        EasyUAClientAdaptableParameters adaptableParameters,
        AliasResolver<UserIdentityInfo>? aliasResolver)
    {
        using var activity = ProfilingActivitySource.StartActivity("UAEasyClientEngine.BrowseNodes", ActivityKind.Server);
        return InnerBrowseNodes(browseArgumentsArray, adaptableParameters, aliasResolver);
    }

    /// <summary>
    /// Browses the specified nodes.
    /// </summary>
    /// <param name="browseArgumentsArray">
    /// Arguments of the browses.
    /// </param>
    /// <param name="adaptableParameters">
    /// Client parameters.
    /// </param>
    /// <param name="aliasResolver">
    /// Alias resolver to be used to resolve <see cref="Subject.UserIdentityInfo"/> aliases.
    /// If null, <see cref="Subject.UserIdentityInfo.Default"/> is used.
    /// </param>
    [ItemNotNull]
    [NotNull]
    private UANodeElementCollectionResult[] InnerBrowseNodes(
        [ItemNotNull] [NotNull] UABrowseArguments[] browseArgumentsArray,
        [NotNull] EasyUAClientAdaptableParameters adaptableParameters,
        [CanBeNull] AliasResolver<UserIdentityInfo>? aliasResolver)
    {
        int count = browseArgumentsArray.Length;
        var nodeElementCollectionResultArray = new UANodeElementCollectionResult[count];
        if (count == 0)
            return nodeElementCollectionResultArray;

        // External connect (if the client is null, it is ignored)
        ExternalConnect();

        // The main dictionary is: easySession --> List of (index, browseParam)
        var serverDictionary = new Dictionary<UAEasyClientSession, List<KeyValuePair<int, UABrowseArguments>>>(
            ReferenceEqualityComparer<UAEasyClientSession>.Default);

        for (int index = 0; index < count; index++)
        {
            var browseArguments = browseArgumentsArray[index];
            // Each argument takes its own session reference; the finally block below returns one
            // reference per argument.
            var easyClientSession = (UAEasyClientSession) RequestSmartSession(browseArguments.EndpointDescriptor, adaptableParameters, aliasResolver, true);

            // Get easySession entry
            if (!serverDictionary.TryGetValue(easyClientSession, out var indexedBrowseArgumentsList))
            {
                indexedBrowseArgumentsList = new List<KeyValuePair<int, UABrowseArguments>>();
                serverDictionary[easyClientSession] = indexedBrowseArgumentsList;
            }

            // Add the tuple to the item
            indexedBrowseArgumentsList.Add(new KeyValuePair<int, UABrowseArguments>(index, browseArguments));
        }

        // The release runs in finally, so the session references taken above are returned even
        // when the browse throws.
        try
        {
            // Browse nodes (possibly) on multiple servers
            Browse(serverDictionary, nodeElementCollectionResultArray);
        }
        finally
        {
            // Unlock sessions
            foreach (var serverPair in serverDictionary)
            {
                var easyClientSession = serverPair.Key;
                var indexedBrowseArgumentsList = serverPair.Value;
                // ReleaseSmartSession is called once per browse argument, because
                // RequestSmartSession added one reference per argument. For example, 3 nodes on
                // one server give 1 dictionary entry but 3 references, so the session is released
                // 3 times.
                for (int index = 0; index < indexedBrowseArgumentsList.Count; index++)
                {
                    // Release easy client session
                    ReleaseSmartSession(easyClientSession, true);
                }
            }
        }

        // Done
        return nodeElementCollectionResultArray;
    }

    ////
    //// Method calls
    ////

    /// <summary>
    /// Calls methods.
    /// </summary>
    /// <param name="callListDictionary">
    /// Dictionary of methods to call.
    /// </param>
    /// <param name="valueArrayResultArray">
    /// Result value array results.
    /// </param>
    private static void Call([NotNull] ICollection<KeyValuePair<UAEasyClientSession,
        List<KeyValuePair<int, UACallArguments>>>> callListDictionary,
        [ItemCanBeNull] [NotNull] ValueArrayResult?[] valueArrayResultArray)
    {
        // Single session - call synchronously
        if (callListDictionary.Count == 1)
        {
            // With exactly one session the call runs on the calling thread. Otherwise all sessions
            // are started concurrently and awaited together.
            var singlePair = callListDictionary.First();
            singlePair.Key.CallList(singlePair.Value, valueArrayResultArray);
            return;
        }

        // Multiple sessions
        var iterationWaitHandleList = new List<WaitHandle>();
        foreach (var pair in callListDictionary)
        {
            var easyClientSession = pair.Key;
            var indexedCallArgumentsList = pair.Value;
            var asyncResult = easyClientSession.BeginCallList(indexedCallArgumentsList, valueArrayResultArray, null);
            iterationWaitHandleList.Add(asyncResult.AsyncWaitHandle);
        }
        WaitHandleUtilities.WaitAllBetter(iterationWaitHandleList.ToArray());
    }

    /// <summary>
    /// Calls the specified methods.
    /// </summary>
    /// <param name="callArgumentsArray">
    /// Arguments of the calls.
    /// </param>
    /// <param name="adaptableParameters">
    /// Client parameters.
    /// </param>
    /// <param name="aliasResolver">
    /// Alias resolver to be used to resolve <see cref="Subject.UserIdentityInfo"/> aliases.
    /// If null, <see cref="Subject.UserIdentityInfo.Default"/> is used.
    /// </param>
    public ValueArrayResult[] CallMethods(UACallArguments[] callArgumentsArray,
        EasyUAClientAdaptableParameters adaptableParameters,
        AliasResolver<UserIdentityInfo>? aliasResolver)
    {
        using var activity = ProfilingActivitySource.StartActivity("UAEasyClientEngine.CallMethods", ActivityKind.Server);
        return InnerCallMethods(callArgumentsArray, adaptableParameters, aliasResolver);
    }

    /// <summary>
    /// Calls the specified methods.
    /// </summary>
    /// <param name="callArgumentsArray">
    /// Arguments of the calls.
    /// </param>
    /// <param name="adaptableParameters">
    /// Client parameters.
    /// </param>
    /// <param name="aliasResolver">
    /// Alias resolver to be used to resolve <see cref="Subject.UserIdentityInfo"/> aliases.
    /// If null, <see cref="Subject.UserIdentityInfo.Default"/> is used.
    /// </param>
    [ItemNotNull]
    [NotNull]
    private ValueArrayResult[] InnerCallMethods(
        [ItemNotNull] [NotNull] UACallArguments[] callArgumentsArray,
        [NotNull] EasyUAClientAdaptableParameters adaptableParameters,
        [CanBeNull] AliasResolver<UserIdentityInfo>? aliasResolver)
    {
        int count = callArgumentsArray.Length;
        if (count == 0)
            return Array.Empty<ValueArrayResult>();

        var valueArrayResultArray = new ValueArrayResult[count];

        // External connect (if the client is null, it is ignored)
        ExternalConnect();

        // The main dictionary is: easySession --> List of (index, callParam)
        var serverDictionary = new Dictionary<UAEasyClientSession, List<KeyValuePair<int, UACallArguments>>>(
            ReferenceEqualityComparer<UASmartClientSession>.Default);

        // Sessions are requested one argument at a time. Arguments with the same endpoint,
        // parameters and resolver yield the same session object and are grouped together under it.
        for (int index = 0; index < count; index++)
        {
            var callArguments = callArgumentsArray[index];
            // Each argument takes its own session reference; the finally block below returns one
            // reference per argument.
            var easyClientSession = (UAEasyClientSession) RequestSmartSession(callArguments.EndpointDescriptor, adaptableParameters, aliasResolver, true);

            // Get easySession entry
            if (!serverDictionary.TryGetValue(easyClientSession, out var indexedCallArgumentsList))
            {
                indexedCallArgumentsList = new List<KeyValuePair<int, UACallArguments>>();
                serverDictionary[easyClientSession] = indexedCallArgumentsList;
            }

            // Add the tuple to the item
            indexedCallArgumentsList.Add(new KeyValuePair<int, UACallArguments>(index, callArguments));
        }

        try
        {
            // Call methods (possibly) on multiple servers
            Call(serverDictionary, valueArrayResultArray);
        }
        finally
        {
            // Unlock sessions
            foreach (var serverPair in serverDictionary)
            {
                var easyClientSession = serverPair.Key;
                var indexedCallArgumentsList = serverPair.Value;
                // ReleaseSmartSession is called once per call argument, balancing the one
                // reference RequestSmartSession took for each argument in the grouping loop.
                for (int index = 0; index < indexedCallArgumentsList.Count; index++)
                {
                    // Release easy client session
                    ReleaseSmartSession(easyClientSession, true);
                }
            }
        }

        // Done
        return valueArrayResultArray;
    }

    ////
    //// Reading
    ////

    /// <summary>
    /// Reads node attributes.
    /// </summary>
    /// <param name="readListDictionary">
    /// Dictionary to read.
    /// </param>
    /// <param name="attributeDataResultArray">
    /// Result attribute value dictionary.
    /// </param>
    private static void Read([NotNull] ICollection<KeyValuePair<UAEasyClientSession,
        List<KeyValuePair<int, UAReadArguments>>>> readListDictionary,
        [ItemCanBeNull] [NotNull] UAAttributeDataResult?[] attributeDataResultArray)
    {
        // Single session - read synchronously
        if (readListDictionary.Count == 1)
        {
            // With exactly one session the read runs on the calling thread. Otherwise all sessions
            // are started concurrently and awaited together.
            var singlePair = readListDictionary.First();
            singlePair.Key.ReadList(singlePair.Value, attributeDataResultArray);
            return;
        }

        // Multiple sessions
        var iterationWaitHandleList = new List<WaitHandle>();
        foreach (var pair in readListDictionary)
        {
            var easyClientSession = pair.Key;
            var indexedReadArgumentsList = pair.Value;
            var asyncResult = easyClientSession.BeginReadList(indexedReadArgumentsList, attributeDataResultArray, null);
            iterationWaitHandleList.Add(asyncResult.AsyncWaitHandle);
        }
        WaitHandleUtilities.WaitAllBetter(iterationWaitHandleList.ToArray());
    }

    /// <summary>
    /// Reads attributes of the specified nodes.
    /// </summary>
    /// <param name="readArgumentsArray">
    /// Arguments of the reads.
    /// </param>
    /// <param name="adaptableParameters">
    /// Client parameters.
    /// </param>
    /// <param name="aliasResolver">
    /// Alias resolver to be used to resolve <see cref="Subject.UserIdentityInfo"/> aliases.
    /// If null, <see cref="Subject.UserIdentityInfo.Default"/> is used.
    /// </param>
    public UAAttributeDataResult[] ReadAttributes(UAReadArguments[] readArgumentsArray,
        EasyUAClientAdaptableParameters adaptableParameters,
        AliasResolver<UserIdentityInfo>? aliasResolver)
    {
        using var activity = ProfilingActivitySource.StartActivity("UAEasyClientEngine.ReadAttributes", ActivityKind.Server);
        return InnerReadAttributes(readArgumentsArray, adaptableParameters, aliasResolver);
    }

    /// <summary>
    /// Reads attributes of the specified nodes.
    /// </summary>
    /// <param name="readArgumentsArray">
    /// Arguments of the reads.
    /// </param>
    /// <param name="adaptableParameters">
    /// Client parameters.
    /// </param>
    /// <param name="aliasResolver">
    /// Alias resolver to be used to resolve <see cref="Subject.UserIdentityInfo"/> aliases.
    /// If null, <see cref="Subject.UserIdentityInfo.Default"/> is used.
    /// </param>
    [ItemNotNull]
    [NotNull]
    private UAAttributeDataResult[] InnerReadAttributes(
        [ItemNotNull] [NotNull] UAReadArguments[] readArgumentsArray,
        [NotNull] EasyUAClientAdaptableParameters adaptableParameters,
         AliasResolver<UserIdentityInfo>? aliasResolver)
    {
        int count = readArgumentsArray.Length;
        var attributeDataResultArray = new UAAttributeDataResult[count];
        if (count == 0)
            return attributeDataResultArray;

        // External connect (if the client is null, it is ignored)
        ExternalConnect();

        // The main dictionary is: easySession --> List of (index, readParam)
        var serverDictionary = new Dictionary<UAEasyClientSession, List<KeyValuePair<int, UAReadArguments>>>(
            ReferenceEqualityComparer<UAEasyClientSession>.Default);

        for (int index = 0; index < count; index++)
        {
            var readArguments = readArgumentsArray[index];
            // Each argument takes its own session reference; the finally block below returns one
            // reference per argument.
            var easyClientSession = (UAEasyClientSession) RequestSmartSession(readArguments.EndpointDescriptor, adaptableParameters, aliasResolver, true);

            // Get easySession entry
            if (!serverDictionary.TryGetValue(easyClientSession, out var indexedReadArgumentsList))
            {
                indexedReadArgumentsList = new List<KeyValuePair<int, UAReadArguments>>();
                serverDictionary[easyClientSession] = indexedReadArgumentsList;
            }

            // Add the tuple to the item
            indexedReadArgumentsList.Add(new KeyValuePair<int, UAReadArguments>(index, readArguments));
        }

        try
        {
            // Read items (possibly) on multiple servers
            Read(serverDictionary, attributeDataResultArray);
        }
        finally
        {
            // Unlock sessions
            foreach (var serverPair in serverDictionary)
            {
                var easyClientSession = serverPair.Key;
                var indexedReadArgumentsList = serverPair.Value;
                // ReleaseSmartSession is called once per read argument, balancing the one
                // reference RequestSmartSession took for each argument in the grouping loop.
                for (int index = 0; index < indexedReadArgumentsList.Count; index++)
                {
                    // Release easy client session
                    ReleaseSmartSession(easyClientSession, true);
                }
            }
        }

        // Done
        return attributeDataResultArray;
    }

    ////
    //// Monitored items
    ////

    /// <summary>Apply changes to existing monitored items.</summary>
    /// <param name="easyClient">
    /// Parent client instance.
    /// </param>
    /// <param name="subscriptionChangeArgumentsArray">
    /// Arguments of the changes.
    /// </param>
    public void ChangeMonitoredItems(NetSdkEasyUAClient easyClient,
        EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray)
    {
        using var activity = ProfilingActivitySource.StartActivity("UAEasyClientEngine.ChangeMonitoredItems", ActivityKind.Server);
        InnerChangeMonitoredItems(easyClient, subscriptionChangeArgumentsArray);
    }

    /// <summary>
    /// Gets an existing monitored item entry.
    /// </summary>
    /// <param name="easyClient">
    /// Parent client instance.
    /// </param>
    /// <param name="handle">
    /// Handle.
    /// </param>
    /// <returns>
    /// Monitored item entry.
    /// </returns>
    [Throws(typeof(ArgumentException))]
    public UAEasyMonitoredItemEntry GetMonitoredItemEntry(NetSdkEasyUAClient easyClient, int handle)
    {
        using var activity = ProfilingActivitySource.StartActivity("UAEasyClientEngine.GetMonitoredItemEntry", ActivityKind.Server);
        if (!_monitoredItemEntryHandleManager.FindObject(handle, out var monitoredItemEntry))
            throw new ArgumentException($"Monitored item subscription handle ({handle}) is invalid.",
                nameof(handle)).SetErrorId("BriviNex.{C7FA532C}");
        if (monitoredItemEntry.EasyClient != easyClient)
            throw new ArgumentException($"Monitored item subscription handle ({handle}) belongs to other client.",
                nameof(handle)).SetErrorId("BriviNex.{E672FE0C}");
        return monitoredItemEntry;
    }

    /// <summary>Finds whether there is a monitored item entry with specified handle.</summary>
    /// <param name="easyClient">
    /// Parent client instance.
    /// </param>
    /// <param name="handle">
    /// Handle.
    /// </param>
    public bool HasMonitoredItemEntry(NetSdkEasyUAClient easyClient, int handle)
    {
        using var activity = ProfilingActivitySource.StartActivity("UAEasyClientEngine.HasMonitoredItemEntry", ActivityKind.Server);
        if (!_monitoredItemEntryHandleManager.FindObject(handle, out var monitoredItemEntry))
            return false;
        if (monitoredItemEntry.EasyClient != easyClient)
            return false;
        return true;
    }

    /// <summary>
    /// Object that isolates the subscriptions with automatic condition refresh from the other subscriptions.
    /// </summary>
    [NotNull]
    private readonly object _autoConditionRefreshSubscriptionIsolator = new();

    /// <summary>
    /// HandleManager for monitored item entries.
    /// </summary>
    [NotNull]
    private readonly HandleManager<UAEasyMonitoredItemEntry> _monitoredItemEntryHandleManager = new();

    /// <summary>
    /// Creates monitored items.
    /// </summary>
    /// <param name="easyClient">
    /// Parent client instance.
    /// </param>
    /// <param name="monitoredItemArgumentsArray">
    /// Arguments.
    /// </param>
    /// <param name="adaptableParameters">
    /// Client parameters.
    /// </param>
    /// <param name="aliasResolver">
    /// Alias resolver to be used to resolve <see cref="Subject.UserIdentityInfo"/> aliases.
    /// If null, <see cref="Subject.UserIdentityInfo.Default"/> is used.
    /// </param>
    /// <returns>Array of handles.</returns>
    public int[] SubscribeMonitoredItems(NetSdkEasyUAClient easyClient, EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray,
        EasyUAClientAdaptableParameters adaptableParameters, AliasResolver<UserIdentityInfo>? aliasResolver)
    {
        using var activity = ProfilingActivitySource.StartActivity("UAEasyClientEngine.SubscribeMonitoredItems", ActivityKind.Server);
        return InnerSubscribeMonitoredItems(easyClient, monitoredItemArgumentsArray, adaptableParameters, aliasResolver);
    }

    /// <summary>
    /// Unsubscribes the specified monitored items.
    /// </summary>
    /// <param name="easyClient">
    /// Parent client instance.
    /// </param>
    /// <param name="handleArray">
    /// Monitored item handles (as returned by <see cref="SubscribeMonitoredItems"/> method).
    /// </param>
    public void UnsubscribeMonitoredItems(NetSdkEasyUAClient easyClient, int[] handleArray)
    {
        using var activity = ProfilingActivitySource.StartActivity("UAEasyClientEngine.UnsubscribeMonitoredItems", ActivityKind.Server);
        InnerUnsubscribeMonitoredItems(easyClient, handleArray);
    }

    /// <summary>Response to monitored item data change notification.</summary>
    /// <param name="smartClientMonitoredItem">
    /// Sender of the notification.
    /// </param>
    /// <param name="exception">
    /// Exception.
    /// </param>
    /// <param name="attributeData">
    /// Attribute data.
    /// </param>
    /// <param name="warnings">
    /// Warnings.
    /// </param>
    protected override void OnDataChangeNotification([NotNull] UASmartClientMonitoredItem smartClientMonitoredItem,
        [CanBeNull] Exception? exception, [CanBeNull] UAAttributeData? attributeData, [CanBeNull, ItemNotNull] List<Exception>? warnings)
    {
        // UAException is not expected here; a failure must arrive as a plain exception so it can
        // be reported through the event arguments.
        if (exception is UAException)
            throw new ArgumentException("Exception cannot be UAException.").SetErrorId("BriviNex.{F2F950FD}");

        base.OnDataChangeNotification(smartClientMonitoredItem, exception, attributeData, warnings);

        // State holds the UAEasyMonitoredItemEntry created when the monitored item was requested
        // in InnerSubscribeMonitoredItems or InnerChangeMonitoredItems, which is what links this
        // notification back to its owning client.
        var easyMonitoredItemEntry = (UAEasyMonitoredItemEntry) smartClientMonitoredItem.State!;

        // Create the event args for data change notification event
        var eventArgs = new EasyUADataChangeNotificationEventArgs(easyMonitoredItemEntry.MonitoredItemArguments)
        {
            AttributeData = attributeData,
            Exception = exception,
        };
        // Add warnings in Diagnostics
        if (warnings is not null)
            eventArgs.Diagnostics.AddRange(warnings);

        // Fire the data change notification event
        easyMonitoredItemEntry.EasyClient.RaiseDataChangeNotification(eventArgs);
    }

    /// <summary>Response to monitored item event notification.</summary>
    /// <param name="smartClientMonitoredItem">
    /// Sender of the notification.
    /// </param>
    /// <param name="exception">
    /// Exception.
    /// </param>
    /// <param name="refresh">
    /// Refresh.
    /// </param>
    /// <param name="refreshComplete">
    /// Refresh complete.
    /// </param>
    /// <param name="refreshInitiated">
    /// Refresh initiated.
    /// </param>
    /// <param name="eventData">
    /// Event data.
    /// </param>
    /// <param name="warnings">
    /// Warnings.
    /// </param>
    protected override void OnEventNotification([NotNull] UASmartClientMonitoredItem smartClientMonitoredItem,
        [CanBeNull] Exception? exception, bool refresh, bool refreshComplete, bool refreshInitiated,
        [CanBeNull] UAEventData? eventData, [CanBeNull, ItemNotNull] List<Exception>? warnings)
    {
        if (exception is UAException)
            throw new ArgumentException("Exception cannot be UAException.").SetErrorId("BriviNex.{B08D950B}");

        base.OnEventNotification(smartClientMonitoredItem, exception, refresh, refreshComplete,
            refreshInitiated, eventData, warnings);

        // State holds the UAEasyMonitoredItemEntry created when the monitored item was requested,
        // which is what links this notification back to its owning client.
        var easyMonitoredItemEntry = (UAEasyMonitoredItemEntry) smartClientMonitoredItem.State!;

        // Create the event args for event notification event
        var eventArgs =
            new EasyUAEventNotificationEventArgs(easyMonitoredItemEntry.MonitoredItemArguments)
            {
                EventData = eventData,
                Exception = exception,
                Refresh = refresh,
                RefreshComplete = refreshComplete,
                RefreshInitiated = refreshInitiated,
            };
        // Add warnings in Diagnostics
        if (warnings is not null)
            eventArgs.Diagnostics.AddRange(warnings);

        // Fire the event notification event
        easyMonitoredItemEntry.EasyClient.RaiseEventNotification(eventArgs);
    }

    /// <summary>
    /// Determines the subscription parameters, given user-provided subscription parameters
    /// and monitoring parameters.
    /// </summary>
    /// <param name="subscriptionParametersIn"></param>
    /// <param name="monitoringParameters"></param>
    [NotNull]
    private UASubscriptionParameters DetermineSubscriptionParameters([NotNull] UASubscriptionParameters subscriptionParametersIn,
        [NotNull] UAMonitoringParameters monitoringParameters)
    {
        // Initial copy
        var subscriptionParameters = new UASubscriptionParameters(subscriptionParametersIn);
        // If publishing interval was unspecified, derive it from the sampling interval
        if (subscriptionParameters.PublishingInterval == 0)
        {
            // A zero publishing interval means unspecified, so one is derived from the sampling
            // interval and then floored at the fastest automatic interval. For example, with a
            // factor of 2 and a floor of 100, sampling at 1000 gives 500, while sampling at 50
            // gives 25, which is raised to 100.
            int publishingInterval = (int)(monitoringParameters.SamplingInterval / EasyEngineParameters.AutomaticPublishingFactor);
            publishingInterval = Math.Max(publishingInterval, EasyEngineParameters.FastestAutomaticPublishingInterval);
            subscriptionParameters.PublishingInterval = publishingInterval;
        }

        return subscriptionParameters;
    }

    /// <summary>
    /// Returns the subscription isolator based on the monitoring parameters and auto condition refresh parameters.
    /// </summary>
    /// <param name="monitoringParameters"></param>
    /// <param name="autoConditionRefresh"></param>
    /// <returns></returns>
    [CanBeNull]
    private object? GetSubscriptionIsolator([NotNull] UAMonitoringParameters monitoringParameters,
        bool autoConditionRefresh)
    {
        // The non-short-circuit & is used; both operands are plain booleans, so the result equals
        // that of &&. Only event monitoring (an event filter present) with auto condition refresh
        // gets the isolator. Its subscriptions are then kept apart from those requested with a
        // null isolator.
        bool autoConditionRefreshActive = monitoringParameters.EventFilter is not null & autoConditionRefresh;
        return autoConditionRefreshActive ? _autoConditionRefreshSubscriptionIsolator : null;
    }

    /// <summary>Apply changes to existing monitored items.</summary>
    /// <param name="easyClient">
    /// Parent client instance.
    /// </param>
    /// <param name="subscriptionChangeArgumentsArray">
    /// Arguments of the changes.
    /// </param>
    private void InnerChangeMonitoredItems([NotNull] NetSdkEasyUAClient easyClient,
        [ItemNotNull] [NotNull] EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray)
    {
        int count = subscriptionChangeArgumentsArray.Length;
        if (count == 0)
            return;

        lock (SmartSerialize)
        {
            // Validate handles and find object for each handle
            var monitoredItemEntryArray = new UAEasyMonitoredItemEntry[count];
            for (int index = 0; index < count; index++)
            {
                var subscriptionChangeArguments = subscriptionChangeArgumentsArray[index];
                // All handles are validated before anything is locked or changed, so an invalid or
                // foreign handle throws without leaving any item partly changed.
                monitoredItemEntryArray[index] = GetMonitoredItemEntry(easyClient, subscriptionChangeArguments.Handle);
            }

            // Lock sessions (inside the node) - but only once
            var lockedSessionSet = new HashSet<UASmartClientSession>(ReferenceEqualityComparer<UASmartClientSession>.Default);
            var lockList = new List<IDisposable>();

            // Subscriptions locked in this operation
            var subscriptionArray = new UASmartClientSubscription[count];
            var releaseSubscriptionList = new List<UASmartClientSubscription>(count);

            try
            {
                // For each one to be changed
                for (int index = 0; index < count; index++)
                {
                    var monitoredItemEntry = monitoredItemEntryArray[index];
                    var subscriptionChangeArgument = subscriptionChangeArgumentsArray[index];

                    var monitoredItemArguments = monitoredItemEntry.MonitoredItemArguments;

                    var smartClientMonitoredItem = monitoredItemEntry.SmartClientMonitoredItem;
                    var smartClientSubscription = monitoredItemEntry.SmartClientSubscription;
                    var smartClientSession = monitoredItemEntry.SmartClientSession;

                    // Lock session
                    if (lockedSessionSet.Add(smartClientSession))
                    {
                        var lockHandle = ThreadingUtilities.WithMonitorLock(smartClientSession.Serialize);
                        lockList.Add(lockHandle);
                    }

                    var monitoringEntry = smartClientMonitoredItem.MonitoringEntry;

                    // Lock subscription
                    subscriptionArray[index] = smartClientSubscription;
                    // Every subscription entered into subscriptionArray is locked here. The
                    // finally block unlocks every non-null slot, so the assignment just above must
                    // stay before LockMonitoredItems.
                    smartClientSubscription.LockMonitoredItems();

                    // Now compare existing and required parameters of subscription and monitoring

                    // 1st test: Subscription parameters

                    var oldSubscriptionParameters = smartClientSubscription.SubscriptionParameters;

                    var monitoringParametersOld = smartClientMonitoredItem.MonitoringEntry.MonitoringParameters;

                    // Determine the new subscription parameters, to match the engine existing subscription by
                    UASubscriptionParameters newSubscriptionParameters = DetermineSubscriptionParameters(
                        subscriptionChangeArgument.SubscriptionParameters, subscriptionChangeArgument.MonitoringParameters);
                    var monitoringParametersNew = new UAMonitoringParameters(subscriptionChangeArgument.MonitoringParameters);

                    // Create new monitored item entry from the old one...
                    var newMonitoringEntry = new UAMonitoringEntry(monitoringEntry)
                    {
                        // ...and with the new monitoring parameters
                        MonitoringParameters = monitoringParametersNew,
                    };

                    // Check whether the auto condition refresh requirements would not block reusing subscription
                    object? subscriptionIsolator = GetSubscriptionIsolator(monitoringParametersNew,
                        subscriptionChangeArgument.AutoConditionRefresh);

                    // Do now branchs on whether we need "heavy" or "light" version of session API call
                    if (oldSubscriptionParameters == newSubscriptionParameters)
                    {
                        // Subscription can be preserved, but maybe we do need to reset the monitored item parameters...

                        // ...but only if there is something to reset...
                        if (monitoringParametersOld != monitoringParametersNew)
                        {
                            // ...on the lower level...
                            smartClientMonitoredItem.MonitoringEntry = newMonitoringEntry;

                            // ...and on this level
                            monitoredItemArguments.MonitoringParameters = monitoringParametersNew;
                        }
                    }
                    else // Subscription cannot be preserved; we need to replace the subscription on the engine level...
                    {
                        // ...release the monitored item on the lower level...
                        smartClientSubscription.ReleaseSmartMonitoredItem(smartClientMonitoredItem);

                        // ...erase the lower-level knowledge
                        monitoredItemEntry.SmartClientMonitoredItem = null!;

                        // Release subscription on the lower level
                        smartClientSession.ReleaseSmartSubscription(smartClientSubscription);

                        // Erase lower-level knowledge
                        monitoredItemEntry.SmartClientSubscription = null!;

                        // Request subscription on the lower level
                        var requestedSubscription = smartClientSession.RequestSmartSubscription(newSubscriptionParameters,
                            subscriptionIsolator);
                        // The new subscription is added to the release list before it is locked,
                        // so the finally block unlocks it even if a later step throws.
                        releaseSubscriptionList.Add(requestedSubscription);
                        requestedSubscription.LockMonitoredItems();

                        // Remember the lower-level subscription
                        monitoredItemEntry.SmartClientSubscription = requestedSubscription;

                        // Request monitored item on the lower level
                        var requestedMonitoredItem = requestedSubscription.RequestSmartMonitoredItem(
                            newMonitoringEntry, _ => monitoredItemEntry);

                        // Remember the lower-level monitored item
                        monitoredItemEntry.SmartClientMonitoredItem = requestedMonitoredItem;

                        // Update user's arguments with what we actually requested
                        monitoredItemArguments.SubscriptionParameters = new UASubscriptionParameters(subscriptionChangeArgument.SubscriptionParameters);
                        monitoredItemArguments.MonitoringParameters = monitoringParametersNew;
                    }
                }
            }
            finally
            {
                // Release all locks of all subscriptions
                subscriptionArray.ForAll(subscription => subscription?.UnlockMonitoredItems());

                // Subscriptions requested during the change are unlocked here, in addition to
                // those in subscriptionArray.
                releaseSubscriptionList.ForEach(subscription => subscription.UnlockMonitoredItems());

                // Release session locks
                foreach (var lockHandle in lockList)
                    lockHandle.Dispose();
            }
        }
    }

    /// <summary>Create new monitored item subscriptions.</summary>
    /// <param name="easyClient">
    /// Parent client instance.
    /// </param>
    /// <param name="monitoredItemArgumentsArray">
    /// Arguments.
    /// </param>
    /// <param name="adaptableParameters">
    /// Client parameters.
    /// </param>
    /// <param name="aliasResolver">
    /// Alias resolver to be used to resolve <see cref="Subject.UserIdentityInfo"/> aliases.
    /// If null, <see cref="Subject.UserIdentityInfo.Default"/> is used.
    /// </param>
    /// <returns>Array of handles.</returns>
    [NotNull]
    private int[] InnerSubscribeMonitoredItems([NotNull] NetSdkEasyUAClient easyClient,
        [ItemNotNull] [NotNull] EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray,
        [NotNull] EasyUAClientAdaptableParameters adaptableParameters,
        AliasResolver<UserIdentityInfo>? aliasResolver)
    {
        int count = monitoredItemArgumentsArray.Length;
        if (count == 0)
            return Array.Empty<int>();

        // External connect (if the client is null, it is ignored)
        ExternalConnect();

        // Create an array of results, that will be filled progressively
        var handleArray = new int[monitoredItemArgumentsArray.Length];

        lock (SmartSerialize)
        {
            // Create dictionary of sessions
            var clientSessionDictionary = new Dictionary<UASmartClientSession, int>(ReferenceEqualityComparer<UASmartClientSession>.Default);

            // Create list of disposable lock objects
            var lockObjectList = new List<IDisposable>();

            // Create list of locked subscriptions
            var lockedSubscriptionList = new List<UASmartClientSubscription>(count);

            try
            {
                // Create monitored items, group monitored items by their subscription
                for (int index = 0; index < count; index++)
                {
                    // Take argument
                    var monitoredItemArguments = monitoredItemArgumentsArray[index];

                    // Clean-up the subscription parameters
                    // Note: It may not be done on argument level, because argument may be reused, and
                    // cleaning it would prevent the subscription to go as required after the reuse.
                    UASubscriptionParameters subscriptionParameters = DetermineSubscriptionParameters(
                        monitoredItemArguments.SubscriptionParameters, monitoredItemArguments.MonitoringParameters);

                    // Create the monitoring entry
                    var copyOfNodeDescriptor = new UANodeDescriptor(monitoredItemArguments.NodeDescriptor);
                    var monitoringEntry = new UAMonitoringEntry(copyOfNodeDescriptor,
                        monitoredItemArguments.AttributeId,
                        new UAIndexRangeList(monitoredItemArguments.IndexRangeList),
                        new UAMonitoringParameters(monitoredItemArguments.MonitoringParameters),
                        monitoredItemArguments.AutoConditionRefresh, monitoredItemArguments.IsWeak);

                    // Request session (internally adds a new reference)
                    var smartClientSession = RequestSmartSession(monitoredItemArguments.EndpointDescriptor, adaptableParameters,
                        aliasResolver, !monitoredItemArguments.IsWeak);

                    // Add the session to the set, or increase its current reference count (if already existing)
                    if (clientSessionDictionary.TryGetValue(smartClientSession, out var sessionReferenceCount))
                    {
                        // Increase session reference count if not a weak reference
                        if (!monitoredItemArguments.IsWeak)
                        {
                            clientSessionDictionary[smartClientSession] = sessionReferenceCount + 1;
                        }
                    }
                    else
                    {
                        // Add to set
                        clientSessionDictionary.AddNew(smartClientSession, !monitoredItemArguments.IsWeak ? 1 : 0);

                        // Lock the session
                        var lockObject = ThreadingUtilities.WithMonitorLock(smartClientSession.Serialize);
                        lockObjectList.Add(lockObject);
                    }

                    // Request the subscription
                    var autoConditionRefresh = monitoredItemArguments.AutoConditionRefresh;
                    object? subscriptionIsolator = GetSubscriptionIsolator(monitoredItemArguments.MonitoringParameters, autoConditionRefresh);
                    var smartClientSubscription = smartClientSession.RequestSmartSubscription(subscriptionParameters, subscriptionIsolator);

                    // The subscription is added to the list before it is locked, so the finally
                    // block unlocks it even if the lock or a later step throws.
                    lockedSubscriptionList.Add(smartClientSubscription);

                    // Lock subscription while we are modifying it
                    smartClientSubscription.LockMonitoredItems();

                    // Request the monitored item
                    var easyMonitoredItemEntry = (UAEasyMonitoredItemEntry) smartClientSubscription.RequestSmartMonitoredItem(
                        monitoringEntry,
                        smartClientMonitoredItem => new UAEasyMonitoredItemEntry(easyClient,
                            smartClientSession, smartClientSubscription, smartClientMonitoredItem,
                            monitoredItemArguments)).State!;

                    // Allocate a new handle
                    int handle = _monitoredItemEntryHandleManager.AllocateHandle(easyMonitoredItemEntry);

                    // Remember the resulting handle
                    handleArray[index] = handle;
                }
            }
            finally
            {
                // Release all subscription locks
                lockedSubscriptionList.ForEach(subscription => subscription.UnlockMonitoredItems());

                // Release serialization locks
                foreach (var lockObject in lockObjectList)
                    lockObject.Dispose();
            }

            // Externally connect the sessions that have gained strong references
            // ReSharper disable UseDeconstruction
            foreach (var keyValuePair in clientSessionDictionary)
            {
                // External connect runs only after all session and subscription locks are
                // released, and only for sessions with at least one strong reference.
                var smartClientSession = keyValuePair.Key;
                var smartClientSessionRefCount = keyValuePair.Value;
                if (smartClientSessionRefCount != 0)
                    smartClientSession.ExternalConnect(0, out _);
            }
            // ReSharper restore UseDeconstruction
        }

        return handleArray;
    }

    /// <summary>
    /// Unsubscribes the specified monitored items.
    /// </summary>
    /// <param name="easyClient">
    /// Parent client instance.
    /// </param>
    /// <param name="handleArray">
    /// Monitored item handles (as returned by <see cref="SubscribeMonitoredItems"/> method).
    /// </param>
    private void InnerUnsubscribeMonitoredItems([NotNull] NetSdkEasyUAClient easyClient, [NotNull] int[] handleArray)
    {
        // This check runs before the empty-array shortcut, so a disposed engine throws even when
        // no handles are given.
        if (IsDisposed)
            throw new ObjectDisposedException(GetType().FullName).SetErrorId("BriviNex.{8E0D9F92}");

        int count = handleArray.Length;
        if (count == 0)
            return;

        // Serialize execution
        lock (SmartSerialize)
        {
            // Validate sessions
            var monitoredItemEntryArray = new UAEasyMonitoredItemEntry[count];
            for (int index = 0; index < count; index++)
            {
                // All handles are validated first, so a bad or foreign handle throws before any
                // item is released.
                monitoredItemEntryArray[index] = GetMonitoredItemEntry(easyClient, handleArray[index]);
            }

            // Create dictionary of sessions
            var sessionSet = new HashSet<UASmartClientSession>(ReferenceEqualityComparer<UASmartClientSession>.Default);
            // Create list of disposable lock objects
            var lockObjectList = new List<IDisposable>();
            // Create list of locked subscriptions
            var subscriptionList = new List<UASmartClientSubscription>(count);

            try
            {
                // Scan through all monitored items
                for (int index = 0; index < count; index++)
                {
                    // Get handle entry
                    var monitoredItemEntry = monitoredItemEntryArray[index];

                    // Get the monitored item
                    var smartClientMonitoredItem = monitoredItemEntry.SmartClientMonitoredItem;

                    // Get the subscription
                    var smartClientSubscription = monitoredItemEntry.SmartClientSubscription;

                    // Get the session
                    var smartClientSession = monitoredItemEntry.SmartClientSession;

                    // Obtain the engine back-reference
                    _ = smartClientSession.SmartClientEngine;

                    // Lock this session's serialization
                    if (sessionSet.Add(smartClientSession))
                    {
                        var lockObject = ThreadingUtilities.WithMonitorLock(smartClientSession.Serialize);
                        lockObjectList.Add(lockObject);
                    }

                    // Lock the subscription
                    subscriptionList.Add(smartClientSubscription);
                    smartClientSubscription.LockMonitoredItems();

                    // Release the monitored item
                    smartClientSubscription.ReleaseSmartMonitoredItem(smartClientMonitoredItem);

                    // Release the subscription
                    smartClientSession.ReleaseSmartSubscription(smartClientSubscription);

                    // Release the session
                    ReleaseSmartSession(smartClientSession, !smartClientMonitoredItem.IsWeak);
                }
            }
            finally
            {
                // Release all subscription locks
                subscriptionList.ForEach(subscription => subscription.UnlockMonitoredItems());

                // Release the session locks
                foreach (var lockObject in lockObjectList)
                    lockObject.Dispose();
            }

            // Free the handles
            for (int index = 0; index < count; index++)
                _monitoredItemEntryHandleManager.FreeExistingHandle(handleArray[index]);
        }
    }

    ////
    //// Writing
    ////

    /// <summary>
    /// Writes attribute values.
    /// </summary>
    /// <param name="writeListDictionary">
    /// Dictionary of attribute values to write.
    /// </param>
    /// <param name="writeResultArray">
    /// Write result array.
    /// </param>
    private static void Write([NotNull] ICollection<KeyValuePair<UAEasyClientSession,
        List<KeyValuePair<int, UAWriteArguments>>>> writeListDictionary,
        [ItemCanBeNull] [NotNull] UAWriteResult?[] writeResultArray)
    {
        // Single session - write synchronously
        if (writeListDictionary.Count == 1)
        {
            var singlePair = writeListDictionary.First();
            // With exactly one session the write runs on the calling thread. Otherwise each
            // session's write is started and all are awaited.
            singlePair.Key.WriteList(singlePair.Value, writeResultArray);
            return;
        }

        // Multiple sessions
        var iterationWaitHandleList = new List<WaitHandle>();
        foreach (var pair in writeListDictionary)
        {
            var easyClientSession = pair.Key;
            var indexWriteArgumentsList = pair.Value;
            var asyncResult = easyClientSession.BeginWriteList(indexWriteArgumentsList, writeResultArray, null);
            iterationWaitHandleList.Add(asyncResult.AsyncWaitHandle);
        }
        WaitHandleUtilities.WaitAllBetter(iterationWaitHandleList.ToArray());
    }

    /// <summary>
    /// Writes attribute values to the specified nodes.
    /// </summary>
    /// <param name="writeArgumentsArray">
    /// Arguments of the write.
    /// </param>
    /// <param name="easyUAClientAdaptableParameters">
    /// Client parameters.
    /// </param>
    /// <param name="aliasResolver">
    /// Alias resolver to be used to resolve <see cref="Subject.UserIdentityInfo"/> aliases.
    /// If null, <see cref="Subject.UserIdentityInfo.Default"/> is used.
    /// </param>
    public UAWriteResult[] WriteAttributes(UAWriteArguments[] writeArgumentsArray,
        EasyUAClientAdaptableParameters easyUAClientAdaptableParameters, AliasResolver<UserIdentityInfo>? aliasResolver)
    {
        using var activity = ProfilingActivitySource.StartActivity("UAEasyClientEngine.WriteAttributes", ActivityKind.Server);
        return InnerWriteAttributes(writeArgumentsArray, easyUAClientAdaptableParameters, aliasResolver);
    }

    /// <summary>
    /// Writes attribute values to the specified nodes.
    /// </summary>
    /// <param name="writeArgumentsArray">
    /// Arguments of the write.
    /// </param>
    /// <param name="easyUAClientAdaptableParameters">
    /// Client parameters.
    /// </param>
    /// <param name="aliasResolver">
    /// Alias resolver to be used to resolve <see cref="Subject.UserIdentityInfo"/> aliases.
    /// If null, <see cref="Subject.UserIdentityInfo.Default"/> is used.
    /// </param>
    [ItemNotNull]
    [NotNull]
    private UAWriteResult[] InnerWriteAttributes([ItemNotNull] [NotNull] UAWriteArguments[] writeArgumentsArray,
        [NotNull] EasyUAClientAdaptableParameters easyUAClientAdaptableParameters,
        AliasResolver<UserIdentityInfo>? aliasResolver)
    {
        int count = writeArgumentsArray.Length;
        var writeResultArray = new UAWriteResult[count];
        if (count == 0)
            return writeResultArray;

        // External connect (if the client is null, it is ignored)
        ExternalConnect();

        // The main dictionary is: easySession --> List of (index, writeParam)
        var serverDictionary = new Dictionary<UAEasyClientSession, List<KeyValuePair<int, UAWriteArguments>>>(
            ReferenceEqualityComparer<UAEasyClientSession>.Default);

        for (int index = 0; index < count; index++)
        {
            var writeArguments = writeArgumentsArray[index];
            // Each argument takes its own session reference; the finally block below returns one
            // reference per argument.
            var easyClientSession = (UAEasyClientSession) RequestSmartSession(writeArguments.EndpointDescriptor, easyUAClientAdaptableParameters, aliasResolver, true);

            // Get easySession entry
            if (!serverDictionary.TryGetValue(easyClientSession, out var useIndexedWriteArgumentsList))
            {
                useIndexedWriteArgumentsList = new List<KeyValuePair<int, UAWriteArguments>>();
                serverDictionary[easyClientSession] = useIndexedWriteArgumentsList;
            }

            // Add the tuple to the item
            useIndexedWriteArgumentsList.Add(new KeyValuePair<int, UAWriteArguments>(index, writeArguments));
        }

        try
        {
            // Write items (possibly) on multiple servers
            Write(serverDictionary, writeResultArray);
        }
        finally
        {
            // Unlock sessions
            foreach (var serverPair in serverDictionary)
            {
                var easyClientSession = serverPair.Key;
                var indexedWriteArgumentsList = serverPair.Value;
                // ReleaseSmartSession is called once per write argument, balancing the one
                // reference RequestSmartSession took for each argument in the grouping loop.
                for (int index = 0; index < indexedWriteArgumentsList.Count; index++)
                {
                    // Release easy client session
                    ReleaseSmartSession(easyClientSession, true);
                }
            }
        }

        // Done
        return writeResultArray;
    }
}
