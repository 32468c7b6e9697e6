/*
 * Serves OPC UA browse, method-call, read and write requests for NetSdkEasyUAClient instances,
 * along with node registrations, connection locks and monitored-item subscriptions, using smart
 * sessions obtained from the base engine. Batch operations group their arguments by session. Each
 * argument keeps its original index. The engine then runs one session on the calling thread, or
 * starts several concurrently and waits for all of them. Registrations, connection locks and
 * monitored items are tracked in handle managers that record the owning client. Unregistering,
 * unlocking, changing or unsubscribing first checks that each handle belongs to the calling
 * client. Monitored-item changes take SmartSerialize, then each involved session's Serialize
 * monitor, then subscription item locks, and release them in reverse order.
 */
using System;
using System.Diagnostics;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Linq;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Implementation.NetSdk.Core.Collections.Generic.Internal;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit.Client;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer.NetSdk;
using System.Collections.Generic;
using System.Linq;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Threading.Utilities;
using AliasResolverUserIdentity = BriviNex.BaseLib.Aliasing.Internal.AliasResolver<BriviNex.BaseLib.IdentityModel.User.UserIdentity>;
using ServiceProviderException = BriviNex.EasyOpc.UA.OperationModel.UAException;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.Client;

/// <summary>
/// This is the engine class within the UA .NET-based engine. Its main responsibility is to manage the discovery, and assembly of
/// connection, subscription, and monitored item optimization groups.
/// </summary>
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal sealed class UAEasyClientEngine : UAEasyClientEngineBase, IUAEasyClientEngine
{
    /// <summary>
    /// Endpoint URL used in connection warming.
    /// </summary>
    // Non-existing port should yield quick response.
    // IP address to which the packet cannot be routed is often the fastest for Ping.
    public const string WarmUpEndpointUrlString = "opc.tcp://[100::]/warmup";

    /// <summary>
    /// Gets the singleton instance of this type.
    /// </summary>
    /// <value>
    /// Singleton instance of this type.
    /// </value>
    /// <exception cref="System.ArgumentNullException"></exception>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [JetBrains.Annotations.NotNull]
    public static UAEasyClientEngine Instance
    {
        // Lazily creates the single engine with the service provider that is current at first
        // access. Later assignments to StaticServiceProvider do not reach an engine that already
        // exists, so the provider has to be set before Instance is first read.
        get
        {
            // The unlocked check avoids taking SyncRoot on every read once the instance exists.
            // The backing field is volatile, so this unlocked read sees the value published by the
            // thread that created it.
            if (_instance == null)
            {
                lock (SyncRoot)
                {
                    // The second check, under the lock, stops two threads that both passed the
                    // first check from constructing two engines.
                    if (_instance == null)
                    {
                        // The constructor also adds the engine to
                        // UAClientServerEngineBase.ClientServerEngineList, so creating the
                        // singleton here is also what registers it in that list.
                        _instance = new UAEasyClientEngine(StaticServiceProvider);
                    }
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// Gets or sets the service provider for elements that cannot receive the service provider through constructor.
    /// </summary>
    /// <value>
    /// Service provider for elements that cannot receive the service provider through constructor.
    /// </value>
    /// <exception cref="System.ArgumentNullException"></exception>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [JetBrains.Annotations.NotNull]
    public static System.IServiceProvider StaticServiceProvider
    {
        get => _staticServiceProvider;
        // A null value is rejected by Check.PassThroughNonNull before assignment, so the field
        // never holds null. Until set, it holds NullServiceProvider.Instance.
        set => _staticServiceProvider = Check.PassThroughNonNull(value, nameof(value));
    }

    /// <summary>
    /// Runs the browse batches that InnerBrowseNodes grouped per session. Each batch item pairs a
    /// browse argument with its index in the caller's array, and every session receives the same
    /// result array.
    /// </summary>
    private static void Browse([JetBrains.Annotations.NotNull] ICollection<KeyValuePair<UAEasyClientSession,List<KeyValuePair<int, UABrowseArguments>>>> browseListDictionary,
        [ItemCanBeNull, JetBrains.Annotations.NotNull] UANodeElementCollectionResult[] nodeElementCollectionResultArray)
    {
        // With a single session the browse runs on the calling thread, with no asynchronous begin
        // and no wait handle. The collection is never empty here, because InnerBrowseNodes returns
        // before calling this for zero operations.
        if (browseListDictionary.Count == 1)
        {
            // Simple path
            var keyValuePair = browseListDictionary.First();
            var easyClientSession = keyValuePair.Key;
            var batch = keyValuePair.Value;
            easyClientSession.BrowseList(batch, nodeElementCollectionResultArray);
        }
        else
        {
            // Async
            var waitHandleList = new List<WaitHandle>();
            foreach (var batch in browseListDictionary)
            {
                var easyClientSession = batch.Key;
                var browseList = batch.Value;
                // Every session's batch is started before any waiting, so requests to different
                // sessions are in flight at the same time.
                IAsyncResult asyncResult = easyClientSession.BeginBrowseList(browseList, nodeElementCollectionResultArray, null);
                waitHandleList.Add(asyncResult.AsyncWaitHandle);
            }
            // Blocks until each started batch has signalled its wait handle, so control returns to
            // InnerBrowseNodes only after every session has finished with the shared result array.
            WaitHandleUtilities.WaitAllBetter(waitHandleList.ToArray());
        }
    }

    /// <summary>
    /// Browses one or more nodes.
    /// </summary>
    /// <param name="browseArgumentsArray">Array of browse arguments.</param>
    /// <param name="adaptableParameters">Adaptable client parameters.</param>
    /// <param name="aliasResolver">Alias resolver for logon user identity.</param>
    /// <returns>
    /// Results of the browse operation.
    /// </returns>
    /// <exception cref="System.ArgumentNullException"></exception>
    /// <exception cref="ServiceProviderException"></exception>
    [ItemNotNull, JetBrains.Annotations.NotNull]
    public UANodeElementCollectionResult[] BrowseNodes([JetBrains.Annotations.NotNull, ItemNotNull] UABrowseArguments[] browseArgumentsArray,
        [JetBrains.Annotations.NotNull] EasyUAClientAdaptableParameters adaptableParameters, [CanBeNull] AliasResolverUserIdentity aliasResolver)
    {
        // Wraps the work in a profiling activity named after this class and method. The using
        // block disposes the activity whether InnerBrowseNodes returns or throws.
        using (ProfilingActivitySource.StartActivity($"{nameof(UAEasyClientEngine)}.{nameof(BrowseNodes)}", System.Diagnostics.ActivityKind.Server))
        {
            return InnerBrowseNodes(browseArgumentsArray, adaptableParameters, aliasResolver);
        }
    }

    /// <summary>
    /// Gives the result one slot per browse argument, at the same index. It requests a session for
    /// each operation and groups operations that got the same session object into one batch. After
    /// browsing, it releases each session exactly as many times as it was requested.
    /// </summary>
    [ItemNotNull, JetBrains.Annotations.NotNull]
    private UANodeElementCollectionResult[] InnerBrowseNodes([JetBrains.Annotations.NotNull, ItemNotNull] UABrowseArguments[] browseArgumentsArray,
        [JetBrains.Annotations.NotNull] EasyUAClientAdaptableParameters adaptableParameters, [CanBeNull] AliasResolverUserIdentity aliasResolver)
    {
        var operationCount = browseArgumentsArray.Length;
        var result = new UANodeElementCollectionResult[operationCount];

        // An empty input yields an empty result array without connecting and without requesting
        // any session.
        if (operationCount == 0)
        {
            return result;
        }

        // Runs once per call, before any session is requested.
        ExternalConnect();

        // Get corresponding sessions
        var browseListDictionary = new Dictionary<UAEasyClientSession, List<KeyValuePair<int, UABrowseArguments>>>(ReferenceEqualityComparer<UAEasyClientSession>.Default);
        for (int operationIndex = 0; operationIndex < operationCount; operationIndex++)
        {
            var easyBrowseArguments = browseArgumentsArray[operationIndex];
            // Each operation requests its session separately with the flag true, even when several
            // operations share an endpoint. The finally block below passes the same flag to each
            // matching release.
            var easyClientSession = (UAEasyClientSession) RequestSmartSession(easyBrowseArguments.EndpointDescriptor, adaptableParameters, aliasResolver, true);
            List<KeyValuePair<int, UABrowseArguments>> batch;
            // Sessions are keyed by reference, so operations whose requests return the same
            // session object share a batch. Example: operations on endpoints A, B, A, B, A give
            // two batches, A holding indices 0, 2, 4 and B holding 1 and 3.
            if (!browseListDictionary.TryGetValue(easyClientSession, out batch))
            {
                batch = new List<KeyValuePair<int, UABrowseArguments>>();
                browseListDictionary[easyClientSession] = batch;
            }
            // The stored index ties each batch item back to its position in the caller's array and
            // in the result array.
            batch.Add(new KeyValuePair<int, UABrowseArguments>(operationIndex, easyBrowseArguments));
        }

        // The finally block runs even when browsing throws, so every session request made in the
        // loop above is balanced by a release.
        try
        {
            Browse(browseListDictionary, result);
        }
        finally
        {
            // Release smart sessions
            foreach (var batch in browseListDictionary)
            {
                var easyClientSession = batch.Key;
                var sessionBatch = batch.Value;
                // Releases once per batch item, because the session was requested once per
                // operation. Three operations on one session release it three times.
                for (var index = 0; index < sessionBatch.Count; index++)
                {
                    ReleaseSmartSession(easyClientSession, true);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Same dispatch as Browse, applied to method calls. One session runs CallList on this thread.
    /// Several sessions run BeginCallList concurrently, and all of them are awaited before
    /// returning. Every session receives the same ValueArrayResult array.
    /// </summary>
    private static void Call([JetBrains.Annotations.NotNull] ICollection<KeyValuePair<UAEasyClientSession, List<KeyValuePair<int, UACallArguments>>>> callListDictionary,
        [ItemCanBeNull, JetBrains.Annotations.NotNull] ValueArrayResult[] valueArrayResultArray)
    {
        if (callListDictionary.Count == 1)
        {
            // Simple path
            var keyValuePair = callListDictionary.First();
            var easyClientSession = keyValuePair.Key;
            var callList = keyValuePair.Value;
            easyClientSession.CallList(callList, valueArrayResultArray);
        }
        else
        {
            // Async
            var waitHandleList = new List<WaitHandle>();
            foreach (var batch in callListDictionary)
            {
                var easyClientSession = batch.Key;
                var callList = batch.Value;
                IAsyncResult asyncResult = easyClientSession.BeginCallList(callList, valueArrayResultArray, null);
                waitHandleList.Add(asyncResult.AsyncWaitHandle);
            }
            WaitHandleUtilities.WaitAllBetter(waitHandleList.ToArray());
        }
    }

    /// <summary>
    /// Invokes one or more methods.
    /// </summary>
    /// <param name="callArgumentsArray">Array of call arguments.</param>
    /// <param name="adaptableParameters">Adaptable client parameters.</param>
    /// <param name="aliasResolver">Alias resolver for logon user identity.</param>
    /// <returns>
    /// Results of the operation.
    /// </returns>
    /// <exception cref="System.ArgumentNullException"></exception>
    /// <exception cref="ServiceProviderException"></exception>
    [ItemNotNull, JetBrains.Annotations.NotNull]
    public ValueArrayResult[] CallMethods([JetBrains.Annotations.NotNull,ItemNotNull] UACallArguments[] callArgumentsArray,
        [JetBrains.Annotations.NotNull] EasyUAClientAdaptableParameters adaptableParameters, [CanBeNull] AliasResolverUserIdentity aliasResolver)
    {
        // Profiled like BrowseNodes, under an activity named after CallMethods.
        using (ProfilingActivitySource.StartActivity($"{nameof(UAEasyClientEngine)}.{nameof(CallMethods)}", System.Diagnostics.ActivityKind.Server))
        {
            return InnerCallMethods(callArgumentsArray, adaptableParameters, aliasResolver);
        }
    }

    /// <summary>
    /// Same flow as InnerBrowseNodes, applied to method calls. The one difference is that an empty
    /// input returns the shared Array.Empty instance instead of a freshly allocated zero-length
    /// array.
    /// </summary>
    [ItemNotNull, JetBrains.Annotations.NotNull]
    private ValueArrayResult[] InnerCallMethods([JetBrains.Annotations.NotNull, ItemNotNull] UACallArguments[] callArgumentsArray,
        [JetBrains.Annotations.NotNull] EasyUAClientAdaptableParameters adaptableParameters, [CanBeNull] AliasResolverUserIdentity aliasResolver)
    {
        var operationCount = callArgumentsArray.Length;
        if (operationCount == 0)
        {
            return Array.Empty<ValueArrayResult>();
        }

        var result = new ValueArrayResult[operationCount];

        // Runs once per call, before sessions are requested for the individual calls.
        ExternalConnect();

        // Get corresponding sessions
        var callListDictionary = new Dictionary<UAEasyClientSession, List<KeyValuePair<int, UACallArguments>>>(ReferenceEqualityComparer<UASmartClientSession>.Default);
        for (int operationIndex = 0; operationIndex < operationCount; operationIndex++)
        {
            var easyCallArguments = callArgumentsArray[operationIndex];
            // One counted session request per call. It is matched by one release per batch item in
            // the finally block.
            var easyClientSession = (UAEasyClientSession) RequestSmartSession(easyCallArguments.EndpointDescriptor, adaptableParameters, aliasResolver, true);
            List<KeyValuePair<int, UACallArguments>> batch;
            if (!callListDictionary.TryGetValue(easyClientSession, out batch))
            {
                batch = new List<KeyValuePair<int, UACallArguments>>();
                callListDictionary[easyClientSession] = batch;
            }
            batch.Add(new KeyValuePair<int, UACallArguments>(operationIndex, easyCallArguments));
        }

        try
        {
            // Any exception from Call propagates after the finally block has released every
            // requested session.
            Call(callListDictionary, result);
        }
        finally
        {
            // Release smart sessions
            foreach (var batch in callListDictionary)
            {
                var easyClientSession = batch.Key;
                var sessionBatch = batch.Value;
                // Release count equals request count for this session. Two calls against one
                // endpoint release it twice.
                for (var index = 0; index < sessionBatch.Count; index++)
                {
                    ReleaseSmartSession(easyClientSession, true);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Runs the main constructor with NullServiceProvider.Instance. Instance uses the main
    /// constructor directly with StaticServiceProvider instead.
    /// </summary>
    private UAEasyClientEngine()
        : this(NullServiceProvider.Instance)
    {
    }

    /// <summary>
    /// A null serviceProvider is rejected before the base constructor runs. Shared parameters start
    /// as EasyUAClientSharedParameters.Default. Each construction, including through the
    /// parameterless constructor, adds one more engine to the global ClientServerEngineList.
    /// </summary>
    private UAEasyClientEngine([JetBrains.Annotations.NotNull] System.IServiceProvider serviceProvider)
        : base(Check.PassThroughNonNull(serviceProvider, nameof(serviceProvider)))
    {
        this.SharedParameters = EasyUAClientSharedParameters.Default;

        UAClientServerEngineBase.ClientServerEngineList.Add(this);
    }

    [InvalidValue(null, typeof(ArgumentNullException))]
    public EasyUAClientAdaptableParameters AdaptableParameters
    {
        // Re-exposes the base engine's adaptable parameters under the easy-client type. The
        // InvalidValue attribute declares that null is rejected with ArgumentNullException.
        get => base.AdaptableParameters;
        set => base.AdaptableParameters = value;
    }

    [InvalidValue(null, typeof(ArgumentNullException))]
    public EasyUAClientSharedParameters SharedParameters
    {
        // Re-exposes the base engine's shared parameters under the easy-client type, with the same
        // declared rejection of null.
        get => base.SharedParameters;
        set => base.SharedParameters = value;
    }

    /// <summary>
    /// Discovers applications.
    /// </summary>
    /// <param name="discoveryHost">Host on which the GDS is located, or <c>null</c> to use the host specified by discovery URI string.</param>
    /// <param name="hostParameters">Host parameters to use.</param>
    /// <param name="discoveryParameters">Discovery parameters to use.</param>
    /// <param name="applicationTypes">Application types to discover.</param>
    /// <param name="flatten">Determines whether hierarchical structure is to be flattened.</param>
    /// <param name="discoveryElementCollection">Discovery element collection returned by this method.</param>
    /// <returns>
    /// Exception, or <c>null</c> if the operation succeeded.
    /// </returns>
    /// <exception cref="System.ArgumentNullException"> </exception>
    public Exception DiscoverApplications(string discoveryHost, UAHostParameters hostParameters, UADiscoveryParameters discoveryParameters,
        UAApplicationTypes applicationTypes, bool flatten, out UADiscoveryElementCollection discoveryElementCollection)
    {
        // The discovery methods only forward their arguments unchanged to the base engine. Unlike
        // the operation methods, they add no session grouping and no profiling activity.
        return base.DiscoverApplications(discoveryHost, hostParameters, discoveryParameters, applicationTypes, flatten, out discoveryElementCollection);
    }

    /// <summary>
    /// Performs a network discovery of applications.
    /// </summary>
    /// <param name="discoveryHost">Host on which the GDS is located, or <c>null</c> to use the host specified by discovery URI string.</param>
    /// <param name="serverCapabilityFilter">Sequence of server capabilities by which the applications are to be filtered.</param>
    /// <param name="hostParameters">Host parameters to use.</param>
    /// <param name="discoveryParameters">Discovery parameters to use.</param>
    /// <param name="deepen">Determines whether the returned hierarchy should be deepened from the default value.</param>
    /// <param name="discoveryElementCollection">Discovery element collection returned by this method.</param>
    /// <returns>
    /// Exception, or <c>null</c> if the operation succeeded.
    /// </returns>
    /// <exception cref="System.ArgumentNullException"> </exception>
    public Exception DiscoverApplicationsOnNetwork(string discoveryHost, IEnumerable<string> serverCapabilityFilter,
        UAHostParameters hostParameters, UADiscoveryParameters discoveryParameters, bool deepen, out UADiscoveryElementCollection discoveryElementCollection)
    {
        return base.DiscoverApplicationsOnNetwork(discoveryHost, serverCapabilityFilter, hostParameters, discoveryParameters, deepen, out discoveryElementCollection);
    }

    /// <summary>
    /// Finds applications.
    /// </summary>
    /// <param name="discoveryUriStrings">Sequence of discovery URI strings.</param>
    /// <param name="discoveryParameters">Discovery parameters to use.</param>
    /// <param name="applicationTypes">Application types to discover.</param>
    /// <param name="flatten">Determines whether hierarchical structure is to be flattened.</param>
    /// <param name="discoveryElementCollection">Discovery element collection returned by this method.</param>
    /// <returns>
    /// Exception, or <c>null</c> if the operation succeeded.
    /// </returns>
    /// <exception cref="System.ArgumentNullException"></exception>
    /// <exception cref="ServiceProviderException"></exception>
    public Exception FindApplications(IEnumerable<string> discoveryUriStrings, UADiscoveryParameters discoveryParameters,
        UAApplicationTypes applicationTypes, bool flatten, out UADiscoveryElementCollection discoveryElementCollection)
    {
        return base.FindApplications(discoveryUriStrings, discoveryParameters, applicationTypes, flatten, out discoveryElementCollection);
    }


    /// <summary>
    /// Retrieves endpoints.
    /// </summary>
    /// <param name="discoveryUris">Sequence of discovery URIs.</param>
    /// <param name="transportProfileUriStrings">
    /// Sequence of Transport profile URI strings that filter the endpoints to be returned, or <c>null</c>
    /// to avoid filtering.
    /// </param>
    /// <param name="discoveryParameters">Discovery parameters to use.</param>
    /// <param name="matchDiscoveryUriSchemes">
    /// Determines whether to return only endpoints whose URI scheme corresponds to the scheme of the discovery URI.
    /// </param>
    /// <param name="discoveryElementCollection">Discovery element collection returned by this method.</param>
    /// <returns>
    /// Exception, or <c>null</c> if the operation succeeded.
    /// </returns>
    /// <exception cref="System.ArgumentNullException"> </exception>
    public Exception GetEndpoints(IEnumerable<string> discoveryUris, IEnumerable<string> transportProfileUriStrings,
        UADiscoveryParameters discoveryParameters, bool matchDiscoveryUriSchemes, out UADiscoveryElementCollection discoveryElementCollection)
    {
        return base.GetEndpoints(discoveryUris, transportProfileUriStrings, discoveryParameters, matchDiscoveryUriSchemes, out discoveryElementCollection);
    }

    /// <summary>
    /// Adds the client to the set that SessionServerConditionChanged consults. The set compares
    /// clients by reference, so two distinct client objects are always separate entries.
    /// </summary>
    public void RegisterClient(NetSdkEasyUAClient easyClient)
    {
        lock (_serializeClientsRegistrations)
        {
            _registeredClients.AddNew(easyClient);
        }
    }

    /// <summary>
    /// Removes the client under the registration lock. Then, outside that lock, abandons the
    /// client's effective adaptable parameters, but only when Isolated is set. Non-isolated clients
    /// leave their parameters in place.
    /// </summary>
    public void UnregisterClient(NetSdkEasyUAClient easyClient)
    {
        lock (_serializeClientsRegistrations)
        {
            _registeredClients.RemoveExisting(easyClient);
        }
        if (easyClient.Isolated)
        {
            this.Abandon(easyClient.EffectiveAdaptableParameters);
        }
    }

    [JetBrains.Annotations.NotNull]
    protected override UAClientAdaptableParameters CreateAdaptableParameters()
    {
        // Default adaptable parameters combine the default discovery and host parameters with
        // session, subscription and monitored-item parameters produced by this engine's Create
        // methods.
        return new EasyUAClientAdaptableParameters(UADiscoveryParameters.Default, UAHostParameters.Default,
            this.CreateSmartSessionParameters(), this.CreateClientSubscriptionParameters(), this.CreateClientMonitoredItemParameters());
    }

    [JetBrains.Annotations.NotNull]
    protected override UASmartClientSession NewSmartSession([JetBrains.Annotations.NotNull] UASmartClientSessionKey smartClientSessionKey)
    {
        // The base engine calls this factory when it needs a new smart session. The casts of
        // RequestSmartSession results to UAEasyClientSession elsewhere in this class rely on
        // sessions being created here.
        return new UAEasyClientSession(this.ServiceProvider, smartClientSessionKey);
    }

    /// <summary>
    /// Forwards a session's server-condition change to every registered client whose effective
    /// adaptable parameters are the very object stored in the session's key.
    /// </summary>
    internal void SessionServerConditionChanged([JetBrains.Annotations.NotNull] UAEasyClientSession easyClientSession,
        [JetBrains.Annotations.NotNull] EasyUAServerConditionChangedEventArgs serverConditionChangedEventArgs)
    {
        // The string comparison is exact and case-sensitive, so only a URL identical to
        // WarmUpEndpointUrlString is filtered out.
        if (serverConditionChangedEventArgs.EndpointDescriptor.UrlString == WarmUpEndpointUrlString)
        {
            // Do not raise events here (they could expose this endpoint to the outside).
            return;
        }
        List<NetSdkEasyUAClient> list;
        lock (_serializeClientsRegistrations)
        {
            // The matching clients are copied into a list while the registration lock is held.
            // Handlers are then raised after the lock is released, so client code never runs while
            // that lock is held. A client with equal but distinct parameter objects gets no event.
            list = _registeredClients
                .Where(client => ReferenceEquals(client.EffectiveAdaptableParameters, easyClientSession.SmartClientSessionKey.AdaptableParameters))
                .ToList();
        }
        if (list.Count == 0)
        {
            return;
        }
        foreach (var client in list)
        {
            client.RaiseServerConditionChanged(serverConditionChangedEventArgs);
        }
    }

    #region Class invariant

#pragma warning disable 169, 1591

    [JetBrains.Annotations.UsedImplicitly]
    private static void ClassInvariant()
    {
    }

    [JetBrains.Annotations.UsedImplicitly]
    private void ObjectInvariant()
    {
    }

#pragma warning restore 169, 1591

    #endregion

    /// <summary>
    /// Registers one or more node.
    /// </summary>
    /// <param name="easyClient"></param>
    /// <param name="nodeArgumentsArray">Array of node arguments.</param>
    /// <param name="adaptableParameters">Adaptable client parameters.</param>
    /// <param name="aliasResolver">Alias resolver for logon user identity.</param>
    /// <returns>
    /// Array of node registration handles to be passed in future operations, or 0 if the node cannot be handled
    /// by the server and its proxy should be used instead.
    /// </returns>
    /// <exception cref="System.ArgumentNullException"></exception>
    /// <exception cref="ServiceProviderException"></exception>
    [JetBrains.Annotations.NotNull]
    public int[] RegisterNodes([JetBrains.Annotations.NotNull] NetSdkEasyUAClient easyClient,
        [JetBrains.Annotations.ItemNotNull] [JetBrains.Annotations.NotNull] UANodeArguments[] nodeArgumentsArray,
        [JetBrains.Annotations.NotNull] EasyUAClientAdaptableParameters adaptableParameters, [JetBrains.Annotations.CanBeNull] AliasResolverUserIdentity aliasResolver)
    {
        // Profiled like the other public operations, under an activity named after RegisterNodes.
        using (ProfilingActivitySource.StartActivity($"{nameof(UAEasyClientEngine)}.{nameof(RegisterNodes)}", System.Diagnostics.ActivityKind.Server))
        {
            return InnerRegisterNodes(easyClient, nodeArgumentsArray, adaptableParameters, aliasResolver);
        }
    }

    /// <summary>
    /// Unregisters one or more nodes.
    /// </summary>
    /// <param name="easyClient"></param>
    /// <param name="handleArray">Array of node registration handles.</param>
    /// <exception cref="ArgumentNullException"></exception>
    /// <exception cref="System.ArgumentException">Node registration handle belongs to other client.</exception>
    [Throws(typeof(ArgumentException))]
    public void UnregisterNodes([JetBrains.Annotations.NotNull] NetSdkEasyUAClient easyClient, [JetBrains.Annotations.NotNull] int[] handleArray)
    {
        // Profiled under an activity named after UnregisterNodes. The ownership check happens
        // inside InnerUnregisterNodes.
        using (ProfilingActivitySource.StartActivity($"{nameof(UAEasyClientEngine)}.{nameof(UnregisterNodes)}", System.Diagnostics.ActivityKind.Server))
        {
            InnerUnregisterNodes(easyClient, handleArray);
        }
    }

    /// <summary>
    /// When the base engine adds a smart session, node registrations recorded earlier for that
    /// session's key are sent to it. This covers nodes that InnerRegisterNodes could not register
    /// at the time because no session existed. Each stored entry rebuilds a key from its endpoint
    /// descriptor, adaptable parameters and alias resolver, and compares that key with the new
    /// session's key.
    /// </summary>
    protected override void AfterSmartSessionAdded(UASmartClientSession smartSession)
    {
        // Includes client calls
        base.AfterSmartSessionAdded(smartSession);

        // Prepare the list of node descriptors from registered node arguments
        var nodeDescriptorList = new List<UANodeDescriptor>();
        foreach (var entry in _nodeRegistrationEntryHandleManager.GetObjectDictionary().Values)
        {
            var sessionKey = new UASmartClientSessionKey(entry.Item2.EndpointDescriptor, entry.Item3, entry.Item4);
            if (sessionKey == smartSession.SmartClientSessionKey)
            {
                nodeDescriptorList.Add(entry.Item2.NodeDescriptor);
            }
        }

        // Do remote registration
        smartSession.SmartRegisterNodes(nodeDescriptorList);
    }

    /// <summary>
    /// Allocates one handle per node argument. Each handle records the owning client, a copy of the
    /// arguments, the adaptable parameters and the alias resolver. The method then registers the
    /// descriptors on every session that already exists, one batch per session key. A handle is
    /// kept even when no session exists yet; AfterSmartSessionAdded registers such nodes later.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    private int[] InnerRegisterNodes([JetBrains.Annotations.NotNull] NetSdkEasyUAClient easyClient,
        [ItemNotNull, JetBrains.Annotations.NotNull] UANodeArguments[] nodeArgumentsArray, [JetBrains.Annotations.NotNull] EasyUAClientAdaptableParameters adaptableParameters,
        [JetBrains.Annotations.CanBeNull] AliasResolverUserIdentity aliasResolver)
    {
        int nodeArgumentsArrayLength = nodeArgumentsArray.Length;
        if (nodeArgumentsArrayLength == 0)
        {
            return Array.Empty<int>();
        }

        int[] resultArray = new int[nodeArgumentsArrayLength];

        // Allocation, grouping and remote registration all run under SmartSerialize, the same lock
        // that InnerUnregisterNodes and the monitored-item methods hold.
        lock (this.SmartSerialize)
        {
            var batchDictionary = new Dictionary<UASmartClientSessionKey, IList<UANodeDescriptor>>();
            for (int i = 0; i < nodeArgumentsArrayLength; i++)
            {
                // The stored entry holds a new UANodeArguments built from the caller's element
                // rather than the caller's object itself.
                UANodeArguments nodeArguments = new UANodeArguments(nodeArgumentsArray[i]);
                // Handles are returned in input order, one per element, so resultArray[i] belongs
                // to nodeArgumentsArray[i].
                resultArray[i] = _nodeRegistrationEntryHandleManager.AllocateHandle(
                    (easyClient, nodeArguments, adaptableParameters, aliasResolver));
                // Grouping uses the key's own equality rather than reference identity. Two nodes
                // on endpoint A and one on endpoint B, with the same parameters and resolver, form
                // two batches: one of two descriptors and one of a single descriptor.
                var sessionKey = new UASmartClientSessionKey(nodeArguments.EndpointDescriptor, adaptableParameters, aliasResolver);
                IList<UANodeDescriptor>? batch;
                if (!batchDictionary.TryGetValue(sessionKey, out batch))
                {
                    batch = new List<UANodeDescriptor>();
                    batchDictionary[sessionKey] = batch;
                }
                batch.Add(nodeArguments.NodeDescriptor);
            }

            // Batches for different session keys are processed in parallel. FindSmartSession may
            // return null, and that batch is then skipped, leaving its nodes to
            // AfterSmartSessionAdded.
            Parallelism.Maximum.ForEach(batchDictionary, pair =>
            {
                var sessionKey = pair.Key;
                var smartClientSession = this.FindSmartSession(sessionKey);
                smartClientSession?.SmartRegisterNodes(pair.Value);
            });
        }
        return resultArray;
    }

    /// <summary>
    /// Checks every handle's owner before changing anything, so a handle owned by another client
    /// throws before any handle is freed or any node unregistered. After that it frees each handle,
    /// groups the descriptors by their rebuilt session keys, and unregisters each group in parallel
    /// on sessions that currently exist.
    /// </summary>
    private void InnerUnregisterNodes([JetBrains.Annotations.NotNull] NetSdkEasyUAClient easyClient,
        [JetBrains.Annotations.NotNull] int[] handleArray)
    {
        int handleArrayLength = handleArray.Length;
        if (handleArrayLength == 0)
        {
            return;
        }

        lock (this.SmartSerialize)
        {
            var node = new (NetSdkEasyUAClient, UANodeArguments, EasyUAClientAdaptableParameters, AliasResolverUserIdentity)[handleArrayLength];
            for (int i = 0; i < handleArrayLength; i++)
            {
                int handle = handleArray[i];
                var registrationEntry = _nodeRegistrationEntryHandleManager.GetObject(handle);
                if (!ReferenceEquals(registrationEntry.Item1, easyClient))
                {
                    // The message and error identifier distinguish a foreign handle from other
                    // argument errors.
                    throw new ArgumentException($"Node registration handle ({handle}) belongs to other client.", nameof(handleArray)).SetErrorId("BriviNex.{78FA1259}");
                }
                node[i] = registrationEntry;
            }

            var batchDictionary = new Dictionary<UASmartClientSessionKey, IList<UANodeDescriptor>>();
            for (int i = 0; i < handleArrayLength; i++)
            {
                // Each handle is freed before the remote unregistration below, so the handles are
                // already released even if unregistration on a session throws.
                _nodeRegistrationEntryHandleManager.FreeExistingHandle(handleArray[i]);
                var sessionKey = new UASmartClientSessionKey(node[i].Item2.EndpointDescriptor, node[i].Item3, node[i].Item4);
                IList<UANodeDescriptor>? batch;
                if (!batchDictionary.TryGetValue(sessionKey, out batch))
                {
                    batch = new List<UANodeDescriptor>();
                    batchDictionary[sessionKey] = batch;
                }
                batch.Add(node[i].Item2.NodeDescriptor);
            }

            Parallelism.Maximum.ForEach(batchDictionary, delegate (KeyValuePair<UASmartClientSessionKey, IList<UANodeDescriptor>> pair)
                {
                    var sessionKey = pair.Key;
                    var smartClientSession = this.FindSmartSession(sessionKey);
                    // A key with no current session skips remote unregistration. Its handle has
                    // already been freed above either way.
                    smartClientSession?.SmartUnregisterNodes(pair.Value);
                }
            );
        }
    }

    /// <summary>
    /// Clients that receive server-condition events, compared by reference. Guarded by
    /// _serializeClientsRegistrations.
    /// </summary>
    [ItemNotNull]
    [JetBrains.Annotations.NotNull]
    private readonly HashSet<NetSdkEasyUAClient> _registeredClients = new(ReferenceEqualityComparer<NetSdkEasyUAClient>.Default);

    /// <summary>
    /// Guards only _registeredClients. Connection locks use their own handle manager as the lock
    /// object.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    private readonly object _serializeClientsRegistrations = new();

    /// <summary>
    /// The singleton is written only under SyncRoot. It is volatile so that the unlocked read in
    /// Instance is valid.
    /// </summary>
    [CanBeNull]
    private static volatile UAEasyClientEngine? _instance;

    [JetBrains.Annotations.NotNull]
    private static System.IServiceProvider _staticServiceProvider = NullServiceProvider.Instance;

    /// <summary>
    /// Guards singleton creation only.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    private static readonly object SyncRoot = new();

    /// <summary>
    /// Connects to an endpoint and returns the lock handle.
    /// </summary>
    /// <param name="easyClient"></param>
    /// <param name="endpointDescriptor">Descriptor of the endpoint.</param>
    /// <param name="adaptableParameters">Adaptable client parameters.</param>
    /// <param name="aliasResolver">Alias resolver for logon user identity.</param>
    /// <returns>Lock handle.</returns>
    public int LockConnection([JetBrains.Annotations.NotNull] NetSdkEasyUAClient easyClient, [JetBrains.Annotations.NotNull] UAEndpointDescriptor endpointDescriptor,
        [JetBrains.Annotations.NotNull] EasyUAClientAdaptableParameters adaptableParameters, [JetBrains.Annotations.CanBeNull] AliasResolverUserIdentity aliasResolver)
    {
        // Profiled under an activity named after LockConnection.
        using (ProfilingActivitySource.StartActivity($"{nameof(UAEasyClientEngine)}.{nameof(LockConnection)}", System.Diagnostics.ActivityKind.Server))
        {
            return InnerLockConnection(easyClient, endpointDescriptor, adaptableParameters, aliasResolver);
        }
    }

    /// <summary>
    /// Disconnects all connections locked by given client.
    /// </summary>
    /// <param name="easyClient"></param>
    [ThrowsNothing]
    public void UnlockAllConnections([JetBrains.Annotations.NotNull] NetSdkEasyUAClient easyClient)
    {
        // Profiled under an activity named after UnlockAllConnections.
        using (ProfilingActivitySource.StartActivity($"{nameof(UAEasyClientEngine)}.{nameof(UnlockAllConnections)}", System.Diagnostics.ActivityKind.Server))
        {
            this.InnerUnlockAllConnections(easyClient);
        }
    }

    /// <summary>
    /// Disconnects an endpoint connection locked by a handle.
    /// </summary>
    /// <param name="easyClient"></param>
    /// <param name="lockHandle">Handle previously returned by <see cref="LockConnection"/>.</param>
    /// <exception cref="System.ArgumentException">Connection lock handle belongs to other client.</exception>
    [Throws(typeof(ArgumentException))]
    public void UnlockConnection([JetBrains.Annotations.NotNull] NetSdkEasyUAClient easyClient, int lockHandle)
    {
        // Profiled under an activity named after UnlockConnection.
        using (ProfilingActivitySource.StartActivity($"{nameof(UAEasyClientEngine)}.{nameof(UnlockConnection)}", System.Diagnostics.ActivityKind.Server))
        {
            this.InnerUnlockConnection(easyClient, lockHandle);
        }
    }

    /// <exception cref="System.ArgumentException">Connection lock handle belongs to other client.</exception>
    [Throws(typeof(ArgumentException))]
    private int InnerLockConnection([JetBrains.Annotations.NotNull] NetSdkEasyUAClient easyClient, [JetBrains.Annotations.NotNull] UAEndpointDescriptor endpointDescriptor,
        [JetBrains.Annotations.NotNull] EasyUAClientAdaptableParameters adaptableParameters, [JetBrains.Annotations.CanBeNull] AliasResolverUserIdentity aliasResolver)
    {
        // The counted session request made here stays in effect until UnlockConnection or
        // UnlockAllConnections releases it with the same flag.
        ExternalConnect();

        var easyClientSession = (UAEasyClientSession) RequestSmartSession(endpointDescriptor, adaptableParameters, aliasResolver, true);

        // Asks the session itself to connect before the handle is handed out to the caller.
        easyClientSession.ExternalConnect();

        // The handle manager object is also the lock shared by all three connection-lock methods.
        // The stored pair records the owning client next to the session.
        lock (_lockedClientSessionHandleManager)
        {
            return _lockedClientSessionHandleManager.AllocateHandle(new ValueTuple<NetSdkEasyUAClient, UAEasyClientSession>(easyClient, easyClientSession));
        }
    }

    private void InnerUnlockAllConnections([JetBrains.Annotations.NotNull] NetSdkEasyUAClient easyClient)
    {
        lock (_lockedClientSessionHandleManager)
        {
            // Selects only the caller's entries, so other clients' locks on the same session are
            // left untouched.
            var lockedClientSessions = _lockedClientSessionHandleManager.GetObjectDictionary()
                .Where(pair => ReferenceEquals(pair.Value.Item1, easyClient))
                .Select(pair => new KeyValuePair<int, UAEasyClientSession>(pair.Key, pair.Value.Item2))
                .ToList(); // Materialize it because it is modified in the loop

            foreach (var pair in lockedClientSessions)
            {
                // Each handle is freed, then its session released once, matching the single
                // request in InnerLockConnection. A client holding two handles on one session
                // releases that session twice.
                _lockedClientSessionHandleManager.FreeExistingHandle(pair.Key);
                ReleaseSmartSession(pair.Value, true);
            }
        }
    }

    /// <exception cref="System.ArgumentException">Connection lock handle belongs to other client.</exception>
    [Throws(typeof(ArgumentException))]
    private void InnerUnlockConnection([JetBrains.Annotations.NotNull] NetSdkEasyUAClient easyClient, int lockHandle)
    {
        lock (_lockedClientSessionHandleManager)
        {
            // Reads the stored owner and session for the handle. The ownership check below runs
            // before the handle is freed, so a foreign handle leaves the entry and the session
            // request in place.
            var (ownerClient, client) = _lockedClientSessionHandleManager.GetObject(lockHandle);
            if (!ReferenceEquals(ownerClient, easyClient))
            {
                throw new ArgumentException($"Connection lock handle ({lockHandle}) belongs to other client.", nameof(lockHandle)).SetErrorId("BriviNex.{F259BE06}");
            }
            _lockedClientSessionHandleManager.FreeExistingHandle(lockHandle);
            // Releases with the flag true, matching the counted request made in
            // InnerLockConnection.
            this.ReleaseSmartSession(client, true);
        }
    }

    [ElementsNotNull]
    [JetBrains.Annotations.NotNull]
    private readonly HandleManager<(NetSdkEasyUAClient, UANodeArguments, EasyUAClientAdaptableParameters, AliasResolverUserIdentity)> _nodeRegistrationEntryHandleManager = new(528000000);

    [ElementsNotNull]
    [JetBrains.Annotations.NotNull]
    private readonly HandleManager<(NetSdkEasyUAClient, UAEasyClientSession)> _lockedClientSessionHandleManager = new(135000000);

    /// <summary>
    /// One UAEasyMonitoredItemEntry per subscribe handle, read by GetMonitoredItemEntry and
    /// HasMonitoredItemEntry.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    private readonly HandleManager<UAEasyMonitoredItemEntry> _monitoredItemEntryHandleManager = new();

    /// <summary>
    /// Same dispatch as Browse, applied to attribute reads. One session reads on this thread;
    /// several read concurrently and are awaited together. Every session receives the same result
    /// array.
    /// </summary>
    private static void Read([JetBrains.Annotations.NotNull] ICollection<KeyValuePair<UAEasyClientSession,List<KeyValuePair<int, UAReadArguments>>>> readListDictionary,
        [ItemCanBeNull, JetBrains.Annotations.NotNull] UAAttributeDataResult[] attributeDataResultArray)
    {
        if (readListDictionary.Count == 1)
        {
            // Simple path
            var keyValuePair = readListDictionary.First();
            var easyClientSession = keyValuePair.Key;
            var batch = keyValuePair.Value;
            easyClientSession.ReadList(batch, attributeDataResultArray);
        }
        else
        {
            // Async
            var waitHandleList = new List<WaitHandle>();
            foreach (var batch in readListDictionary)
            {
                var easyClientSession = batch.Key;
                var readList = batch.Value;
                IAsyncResult asyncResult = easyClientSession.BeginReadList(readList, attributeDataResultArray, null);
                waitHandleList.Add(asyncResult.AsyncWaitHandle);
            }
            WaitHandleUtilities.WaitAllBetter(waitHandleList.ToArray());
        }
    }

    /// <summary>
    /// Reads one or more attributes (variables) by NodeId.
    /// </summary>
    /// <param name="readArgumentsArray">Array of read arguments.</param>
    /// <param name="adaptableParameters">Adaptable client parameters.</param>
    /// <param name="aliasResolver">Alias resolver for logon user identity.</param>
    /// <returns>
    /// Results of the read operation.
    /// </returns>
    /// <exception cref="System.ArgumentNullException"></exception>
    /// <exception cref="ServiceProviderException"></exception>
    [JetBrains.Annotations.NotNull, ItemNotNull]
    public UAAttributeDataResult[] ReadAttributes([JetBrains.Annotations.NotNull, ItemNotNull] UAReadArguments[] readArgumentsArray,
        [JetBrains.Annotations.NotNull] EasyUAClientAdaptableParameters adaptableParameters, [CanBeNull] AliasResolverUserIdentity aliasResolver)
    {
        // Profiled under an activity named after ReadAttributes.
        using (ProfilingActivitySource.StartActivity($"{nameof(UAEasyClientEngine)}.{nameof(ReadAttributes)}", System.Diagnostics.ActivityKind.Server))
        {
            return InnerReadAttributes(readArgumentsArray, adaptableParameters, aliasResolver);
        }
    }

    /// <summary>
    /// Same flow as InnerBrowseNodes, applied to reads: group by session with the original indices,
    /// read, then release once per operation in a finally block.
    /// </summary>
    [JetBrains.Annotations.NotNull, ItemNotNull]
    private UAAttributeDataResult[] InnerReadAttributes([JetBrains.Annotations.NotNull, ItemNotNull] UAReadArguments[] readArgumentsArray, [JetBrains.Annotations.NotNull] EasyUAClientAdaptableParameters adaptableParameters, [CanBeNull] AliasResolverUserIdentity aliasResolver)
    {
        var operationCount = readArgumentsArray.Length;
        var result = new UAAttributeDataResult[operationCount];

        // Zero reads return the empty array already allocated, without connecting.
        if (operationCount == 0)
        {
            return result;
        }

        ExternalConnect();

        // Get corresponding sessions
        var readListDictionary = new Dictionary<UAEasyClientSession, List<KeyValuePair<int, UAReadArguments>>>(ReferenceEqualityComparer<UAEasyClientSession>.Default);
        for (int operationIndex = 0; operationIndex < operationCount; operationIndex++)
        {
            var easyReadArguments = readArgumentsArray[operationIndex];
            // One counted request per read, even for repeated endpoints. The loop in the finally
            // block releases each of them.
            var easyClientSession = (UAEasyClientSession) RequestSmartSession(easyReadArguments.EndpointDescriptor, adaptableParameters, aliasResolver, true);
            List<KeyValuePair<int, UAReadArguments>>? batch;
            if (!readListDictionary.TryGetValue(easyClientSession, out batch))
            {
                batch = new List<KeyValuePair<int, UAReadArguments>>();
                readListDictionary[easyClientSession] = batch;
            }
            batch.Add(new KeyValuePair<int, UAReadArguments>(operationIndex, easyReadArguments));
        }

        try
        {
            Read(readListDictionary, result);
        }
        finally
        {
            // Release smart sessions
            foreach (var batch in readListDictionary)
            {
                var easyClientSession = batch.Key;
                var sessionBatch = batch.Value;
                for (var index = 0; index < sessionBatch.Count; index++)
                {
                    // Three reads on one session release it three times, balancing the three
                    // requests.
                    this.ReleaseSmartSession(easyClientSession, true);
                }
            }
        }
        return result;
    }

    public void ChangeMonitoredItems(NetSdkEasyUAClient easyClient, EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray)
    {
        // Profiled under an activity named after ChangeMonitoredItems.
        using (ProfilingActivitySource.StartActivity($"{nameof(UAEasyClientEngine)}.{nameof(ChangeMonitoredItems)}", System.Diagnostics.ActivityKind.Server))
        {
            InnerChangeMonitoredItems(easyClient, subscriptionChangeArgumentsArray);
        }
    }

    [Throws(typeof(ArgumentException))]
    public UAEasyMonitoredItemEntry GetMonitoredItemEntry(NetSdkEasyUAClient easyClient, int handle)
    {
        // Returns the entry for a subscribe handle. It throws ArgumentException, with distinct
        // messages, when the handle is unknown or belongs to another client. The change and
        // unsubscribe paths call it for every handle before altering anything, and each call
        // starts its own nested profiling activity.
        using (ProfilingActivitySource.StartActivity($"{nameof(UAEasyClientEngine)}.{nameof(GetMonitoredItemEntry)}", System.Diagnostics.ActivityKind.Server))
        {
            if (!_monitoredItemEntryHandleManager.FindObject(handle, out var monitoredItemEntry))
            {
                throw new ArgumentException($"Monitored item subscription handle ({handle}) is invalid.", nameof(handle)).SetErrorId("BriviNex.{C7FA532C}");
            }
            if (monitoredItemEntry.EasyClient != easyClient)
            {
                throw new ArgumentException($"Monitored item subscription handle ({handle}) belongs to other client.", nameof(handle)).SetErrorId("BriviNex.{E672FE0C}");
            }
            return monitoredItemEntry;
        }
    }

    public bool HasMonitoredItemEntry(NetSdkEasyUAClient easyClient, int handle)
    {
        // Non-throwing counterpart of GetMonitoredItemEntry. Returns false for an unknown handle
        // or one owned by another client.
        using (ProfilingActivitySource.StartActivity($"{nameof(UAEasyClientEngine)}.{nameof(HasMonitoredItemEntry)}", System.Diagnostics.ActivityKind.Server))
        {
            if (!_monitoredItemEntryHandleManager.FindObject(handle, out var monitoredItemEntry))
            {
                return false;
            }
            return monitoredItemEntry.EasyClient == easyClient;
        }
    }

    public int[] SubscribeMonitoredItems(NetSdkEasyUAClient easyClient, EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray,
        EasyUAClientAdaptableParameters adaptableParameters, AliasResolverUserIdentity aliasResolver)
    {
        // Profiled under an activity named after SubscribeMonitoredItems.
        using (ProfilingActivitySource.StartActivity($"{nameof(UAEasyClientEngine)}.{nameof(SubscribeMonitoredItems)}", System.Diagnostics.ActivityKind.Server))
        {
            return InnerSubscribeMonitoredItems(easyClient, monitoredItemArgumentsArray, adaptableParameters, aliasResolver);
        }
    }

    public void UnsubscribeMonitoredItems(NetSdkEasyUAClient easyClient, int[] handleArray)
    {
        // Profiled under an activity named after UnsubscribeMonitoredItems.
        using (ProfilingActivitySource.StartActivity($"{nameof(UAEasyClientEngine)}.{nameof(UnsubscribeMonitoredItems)}", System.Diagnostics.ActivityKind.Server))
        {
            InnerUnsubscribeMonitoredItems(easyClient, handleArray);
        }
    }

    /// <exception cref="System.ArgumentException">Exception cannot be UAException.</exception>
    protected override void OnDataChangeNotification([JetBrains.Annotations.NotNull] UASmartClientMonitoredItem smartClientMonitoredItem, [CanBeNull] Exception exception,
        [CanBeNull] UAAttributeData attributeData, [CanBeNull, ItemNotNull] List<Exception> warnings)
    {
        // Runs the base handling first, then builds event arguments for the client that subscribed
        // the item. The item's State holds the UAEasyMonitoredItemEntry supplied when the item was
        // requested in InnerSubscribeMonitoredItems or InnerChangeMonitoredItems. A UAException is
        // refused before the base handler runs.
        if (exception is UAException)
        {
            throw new ArgumentException("Exception cannot be UAException.").SetErrorId("BriviNex.{F2F950FD}");
        }

        // Includes client calls
        base.OnDataChangeNotification(smartClientMonitoredItem, exception, attributeData, warnings);

        // The cast relies on State always being set to a UAEasyMonitoredItemEntry by the factories
        // passed to RequestSmartMonitoredItem.
        var monitoredItemEntry = (UAEasyMonitoredItemEntry) smartClientMonitoredItem.State;
        var eventArgs = new EasyUADataChangeNotificationEventArgs(monitoredItemEntry.MonitoredItemArguments)
        {
            AttributeData = attributeData,
            Exception = exception,
        };
        // A null warnings list leaves Diagnostics as the event arguments were constructed.
        if (warnings != null)
        {
            eventArgs.Diagnostics.AddRange(warnings);
        }
        monitoredItemEntry.EasyClient.RaiseDataChangeNotification(eventArgs);
    }


    /// <exception cref="System.ArgumentException">Exception cannot be UAException.</exception>
    protected override void OnEventNotification([JetBrains.Annotations.NotNull] UASmartClientMonitoredItem smartClientMonitoredItem, [CanBeNull] Exception exception,
        bool refresh, bool refreshComplete, bool refreshInitiated, [CanBeNull] UAEventData eventData, [CanBeNull, ItemNotNull] List<Exception> warnings)
    {
        // Same flow as OnDataChangeNotification, for events. The refresh flags are copied
        // unchanged into the event arguments.
        if (exception is UAException)
        {
            throw new ArgumentException("Exception cannot be UAException.").SetErrorId("BriviNex.{B08D950B}");
        }

        // Includes client calls
        base.OnEventNotification(smartClientMonitoredItem, exception, refresh, refreshComplete, refreshInitiated, eventData, warnings);

        var monitoredItemEntry = (UAEasyMonitoredItemEntry) smartClientMonitoredItem.State;
        var eventArgs = new EasyUAEventNotificationEventArgs(monitoredItemEntry.MonitoredItemArguments)
        {
            EventData = eventData,
            Exception = exception,
            Refresh = refresh,
            RefreshComplete = refreshComplete,
            RefreshInitiated = refreshInitiated,
        };
        if (warnings != null)
        {
            eventArgs.Diagnostics.AddRange(warnings);
        }
        // The event goes only to the client that owns the entry, not to every registered client.
        monitoredItemEntry.EasyClient.RaiseEventNotification(eventArgs);
    }

    [JetBrains.Annotations.NotNull]
    private UASubscriptionParameters DetermineSubscriptionParameters([JetBrains.Annotations.NotNull] UASubscriptionParameters subscriptionParametersIn, [JetBrains.Annotations.NotNull] UAMonitoringParameters monitoringParameters)
    {
        // Works on a copy, so the caller's parameters object is not modified. A publishing
        // interval of 0 is replaced: the sampling interval is divided by
        // AutomaticPublishingFactor, truncated to an integer, and raised to at least
        // FastestAutomaticPublishingInterval. For example, a sampling interval of 1000 with a
        // factor of 4 gives 250, unless the fastest allowed interval is larger. Any nonzero
        // interval is kept as given.
        var result = new UASubscriptionParameters(subscriptionParametersIn);
        if (result.PublishingInterval == 0)
        {
            var samplingInterval = monitoringParameters.SamplingInterval;
            var publishingInterval = (int) (samplingInterval / EasyEngineParameters.AutomaticPublishingFactor);
            publishingInterval = Math.Max(publishingInterval, EasyEngineParameters.FastestAutomaticPublishingInterval);
            result.PublishingInterval = publishingInterval;
        }
        return result;
    }

    [CanBeNull]
    private object? GetSubscriptionIsolator([JetBrains.Annotations.NotNull] UAMonitoringParameters monitoringParameters, bool autoConditionRefresh)
    {
        // Returns the one shared isolator object only when the monitoring parameters have an event
        // filter and auto condition refresh is on. Every such item passes that same object to
        // RequestSmartSubscription; all other items pass null.
        return monitoringParameters.EventFilter is { } && autoConditionRefresh
           ? _autoConditionRefreshSubscriptionIsolator : null;
    }

    [JetBrains.Annotations.NotNull]
    private readonly object _autoConditionRefreshSubscriptionIsolator = new();

    /// <summary>
    /// Applies new subscription and monitoring parameters to existing monitored items. All handles
    /// are validated first, so an unknown or foreign handle throws before anything changes. For
    /// each item it locks the item's session once and locks the current subscription. It then
    /// either swaps only the monitoring entry, when the subscription parameters stay equal, or
    /// moves the item to a subscription requested with the new parameters.
    /// </summary>
    private void InnerChangeMonitoredItems([JetBrains.Annotations.NotNull] NetSdkEasyUAClient easyClient, [ItemNotNull] [JetBrains.Annotations.NotNull] EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray)
    {
        int length = subscriptionChangeArgumentsArray.Length;
        if (length == 0)
        {
            // An empty change list returns without taking SmartSerialize.
            return;
        }
        lock (this.SmartSerialize)
        {
            // Get monitored item entries
            var monitoredItemEntryArray = new UAEasyMonitoredItemEntry[length];
            for (int changeIndex = 0; changeIndex < length; changeIndex++)
            {
                var subscriptionChangeArguments = subscriptionChangeArgumentsArray[changeIndex];
                // Get monitored item entry
                var monitoredItemEntry = this.GetMonitoredItemEntry(easyClient, subscriptionChangeArguments.Handle);
                // Store it in our array
                monitoredItemEntryArray[changeIndex] = monitoredItemEntry;
            }

            // Basically, we need to serialize all smart sessions that are involved here.
            var sessionsToSerialize = new HashSet<UASmartClientSession>(ReferenceEqualityComparer<UASmartClientSession>.Default);
            var disposableList = new List<IDisposable>();

            // In the course of this operation, some UASmartClientSubscription objects get replaced.
            // Both the current and the new ones have to be unlocked at the end.
            var currentSubscriptionArray = new UASmartClientSubscription[length];
            var newSubscriptionList = new List<UASmartClientSubscription>(length);

            try
            {
                for (var changeIndex = 0; changeIndex < length; changeIndex++)
                {
                    var monitoredItemEntry = monitoredItemEntryArray[changeIndex];
                    var subscriptionChangeArguments = subscriptionChangeArgumentsArray[changeIndex];
                    var monitoredItemArguments = monitoredItemEntry.MonitoredItemArguments;
                    var smartClientMonitoredItem = monitoredItemEntry.SmartClientMonitoredItem!;
                    var currentSmartClientSubscription = monitoredItemEntry.SmartClientSubscription!;
                    var smartClientSession = monitoredItemEntry.SmartClientSession!;
                    // Lock the smart session if it is not already locked
                    if (sessionsToSerialize.Add(smartClientSession))
                    {
                        var disposable = ThreadingUtilities.WithMonitorLock(smartClientSession.Serialize);
                        disposableList.Add(disposable);
                    }
                    // Determine existing subscription parameters
                    var smartClientMonitoringEntry = smartClientMonitoredItem.MonitoringEntry;
                    // Now we know which sessionKey we are using, so we can store the subscription for later unlocking
                    currentSubscriptionArray[changeIndex] = currentSmartClientSubscription;
                    // The subscription is recorded just before it is locked, so the finally block
                    // unlocks it. Slots for items not reached before an exception stay null, and
                    // the null-conditional unlock skips them.
                    currentSmartClientSubscription.LockMonitoredItems();
                    var currentSubscriptionParameters = currentSmartClientSubscription.SubscriptionParameters;
                    var currentMonitoringParameters = smartClientMonitoredItem.MonitoringEntry.MonitoringParameters;
                    // Determine new subscription parameters
                    var newSubscriptionParameters = this.DetermineSubscriptionParameters(subscriptionChangeArguments.SubscriptionParameters, subscriptionChangeArguments.MonitoringParameters);
                    // Copy new monitoring parameters (to avoid surprising behavior in case that the caller changes the parameters later)
                    var newMonitoringParameters = new UAMonitoringParameters(subscriptionChangeArguments.MonitoringParameters);
                    // Copies the existing monitoring entry with the new monitoring parameters. It
                    // is installed only when the monitoring parameters differ, or when the item
                    // moves to a new subscription.
                    var newMonitoringEntry = new UAMonitoringEntry(smartClientMonitoringEntry) {MonitoringParameters = newMonitoringParameters};
                    // Determine subscription isolator. The one and only scenario that needs to happen here is when an
                    // event filter is being replaced AND AutoConditionRefresh is set.
                    var subscriptionIsolator = this.GetSubscriptionIsolator(newMonitoringParameters, subscriptionChangeArguments.AutoConditionRefresh);
                    // Detect the simple scenario that only monitoring parameters are being changed: the subscription is currently assigned
                    // and we want to stay on the same subscription -- this is the simple case in which we do not need to unassign/assign
                    // (mostly because it would involve changing the subscription and maybe unlocking/locking it but that would make no difference,
                    // since we have locked the session).
                    if (currentSubscriptionParameters == newSubscriptionParameters)
                    {
                        // Determine whether to replace the monitoring entry
                        if (currentMonitoringParameters != newMonitoringParameters)
                        {
                            // Set a new monitoring entry
                            smartClientMonitoredItem.MonitoringEntry = newMonitoringEntry;
                            // Set monitoring parameters in our monitored item entry
                            monitoredItemArguments.MonitoringParameters = newMonitoringParameters;
                        }
                    }
                    else
                    {
                        // Unassign old monitored item
                        currentSmartClientSubscription.ReleaseSmartMonitoredItem(smartClientMonitoredItem);
                        // Each reference on the entry is cleared as its old object is released. If
                        // the request below fails, the entry then holds null rather than a
                        // released object.
                        monitoredItemEntry.SmartClientMonitoredItem = null;
                        smartClientSession.ReleaseSmartSubscription(currentSmartClientSubscription);
                        monitoredItemEntry.SmartClientSubscription = null;

                        // Assign new monitored item
                        UASmartClientSubscription newClientSubscription = smartClientSession.RequestSmartSubscription(newSubscriptionParameters, subscriptionIsolator);
                        // Added to the list before it is locked, so the finally block unlocks
                        // every new subscription as well as the old ones.
                        newSubscriptionList.Add(newClientSubscription);
                        monitoredItemEntry.SmartClientSubscription = newClientSubscription;
                        // Lock it for the time of the smart monitored item request below
                        newClientSubscription.LockMonitoredItems();
                        // The factory returns the existing entry, so the new smart monitored
                        // item's State is the same UAEasyMonitoredItemEntry, and notifications
                        // keep reaching the same client and handle.
                        UASmartClientMonitoredItem newClientMonitoredItem = newClientSubscription.RequestSmartMonitoredItem(newMonitoringEntry, (smart) => monitoredItemEntry);
                        monitoredItemEntry.SmartClientMonitoredItem = newClientMonitoredItem;

                        // Set new subscription parameters in our monitored item entry
                        monitoredItemArguments.SubscriptionParameters = new UASubscriptionParameters(subscriptionChangeArguments.SubscriptionParameters);
                        // Set new monitoring parameters in our monitored item entry
                        monitoredItemArguments.MonitoringParameters = newMonitoringParameters;
                    }
                }
            }
            finally
            {
                // Unlock used smart subscriptions
                currentSubscriptionArray.ForAll(subscription => subscription?.UnlockMonitoredItems());

                // Unlock new smart subscriptions
                newSubscriptionList.ForEach(subscription => subscription.UnlockMonitoredItems());

                // Unlock smart sessions
                foreach (var disposable in disposableList)
                {
                    // Session monitors are released last, after both the old and the new
                    // subscriptions have been unlocked.
                    disposable.Dispose();
                }
            }
        }
    }

    /// <exception cref="System.ArgumentNullException"></exception>
    [JetBrains.Annotations.NotNull]
    private int[] InnerSubscribeMonitoredItems([JetBrains.Annotations.NotNull] NetSdkEasyUAClient easyClient,
        [ItemNotNull] [JetBrains.Annotations.NotNull] EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray,
        [JetBrains.Annotations.NotNull] EasyUAClientAdaptableParameters adaptableParameters, [CanBeNull] AliasResolverUserIdentity aliasResolver)
    {
        // Creates one monitored item per argument and returns the handles in input order. It
        // requests a session per item, enters each session's monitor once, and requests a
        // subscription and a monitored item under the subscription's item lock. Once all locks are
        // released, it connects the sessions used by non-weak items.
        var length = monitoredItemArgumentsArray.Length;
        if (length == 0)
        {
            // An empty input returns without connecting or taking SmartSerialize.
            return Array.Empty<int>();
        }

        ExternalConnect();

        int[] resultArray = new int[monitoredItemArgumentsArray.Length];

        lock (this.SmartSerialize)
        {
            // Counts non-weak items per session. Only sessions with a nonzero count are connected
            // after the locks are released.
            var sessionToLockCountDictionary = new Dictionary<UASmartClientSession, int>(ReferenceEqualityComparer<UASmartClientSession>.Default);
            var disposableList = new List<IDisposable>();
            var smartClientSubscriptionList = new List<UASmartClientSubscription>(length);
            try
            {
                var changeIndex = 0;
                for (var loopIndex = 0; loopIndex < length; loopIndex++)
                {
                    var monitoredItemArguments = monitoredItemArgumentsArray[loopIndex];
                    // An automatic publishing interval is resolved here, so items that resolve to
                    // the same interval can share a subscription request.
                    var subscriptionParameters = this.DetermineSubscriptionParameters(monitoredItemArguments.SubscriptionParameters, monitoredItemArguments.MonitoringParameters);
                    var monitoringEntry = new UAMonitoringEntry(
                        new UANodeDescriptor(monitoredItemArguments.NodeDescriptor), monitoredItemArguments.AttributeId,
                        new UAIndexRangeList(monitoredItemArguments.IndexRangeList), new UAMonitoringParameters(monitoredItemArguments.MonitoringParameters), monitoredItemArguments.AutoConditionRefresh,
                        monitoredItemArguments.IsWeak);

                    // Weak items request the session with the flag false;
                    // InnerUnsubscribeMonitoredItems later releases it with the same flag, taken
                    // from the item's IsWeak.
                    var smartClientSession = this.RequestSmartSession(monitoredItemArguments.EndpointDescriptor, adaptableParameters, aliasResolver, !monitoredItemArguments.IsWeak);
                    int lockCount;
                    // Example: two strong items and one weak item on one session leave a count of
                    // 2. A session used only by weak items stays at 0.
                    if (sessionToLockCountDictionary.TryGetValue(smartClientSession, out lockCount))
                    {
                        if (!monitoredItemArguments.IsWeak)
                        {
                            sessionToLockCountDictionary[smartClientSession] = lockCount + 1;
                        }
                    }
                    else
                    {
                        sessionToLockCountDictionary.AddNew(smartClientSession, monitoredItemArguments.IsWeak ? 0 : 1);
                        // The session monitor is entered only when the session is first seen in
                        // this call. The disposable leaves the monitor in the finally block.
                        var disposable = ThreadingUtilities.WithMonitorLock(smartClientSession.Serialize);
                        disposableList.Add(disposable);
                    }

                    var subscriptionIsolator = this.GetSubscriptionIsolator(monitoredItemArguments.MonitoringParameters, monitoredItemArguments.AutoConditionRefresh);
                    var smartClientSubscription = smartClientSession.RequestSmartSubscription(subscriptionParameters, subscriptionIsolator);
                    smartClientSubscriptionList.Add(smartClientSubscription);
                    smartClientSubscription.LockMonitoredItems();
                    // The factory builds the entry from the client, session, subscription, item
                    // and the caller's arguments, and the returned item's State is read back as
                    // that entry.
                    var monitoredItemEntry = (UAEasyMonitoredItemEntry) smartClientSubscription.RequestSmartMonitoredItem(monitoringEntry,
                        (item) => new UAEasyMonitoredItemEntry(easyClient, smartClientSession, smartClientSubscription, item, monitoredItemArguments)).State;
                    // changeIndex advances in step with loopIndex, so resultArray[i] is the handle
                    // for monitoredItemArgumentsArray[i].
                    int handle = _monitoredItemEntryHandleManager.AllocateHandle(monitoredItemEntry);
                    resultArray[changeIndex] = handle;
                    changeIndex++;
                }
            }
            finally
            {
                // Unlock smart subscriptions
                smartClientSubscriptionList.ForEach(subscription => subscription.UnlockMonitoredItems());

                // Unlock smart sessions
                foreach (var disposable in disposableList)
                {
                    disposable.Dispose();
                }
            }

            // Runs after every subscription and session lock has been released, but still under
            // SmartSerialize. Each session with at least one non-weak item is connected once,
            // whatever its count.
            foreach (var pair in sessionToLockCountDictionary)
            {
                if (pair.Value != 0)
                {
                    pair.Key.ExternalConnect(0, out _);
                }
            }
        }

        return resultArray;
    }

    /// <summary>
    /// Throws ObjectDisposedException once the engine is disposed. It validates every handle
    /// through GetMonitoredItemEntry before releasing anything, so a bad handle changes nothing. It
    /// then releases each item, its subscription and its session under the session and subscription
    /// locks, and frees the handles last.
    /// </summary>
    private void InnerUnsubscribeMonitoredItems([JetBrains.Annotations.NotNull] NetSdkEasyUAClient easyClient, [JetBrains.Annotations.NotNull] int[] handleArray)
    {
        if (this.IsDisposed)
        {
            throw new ObjectDisposedException(this.GetType().FullName).SetErrorId("BriviNex.{8E0D9F92}");
        }

        int length = handleArray.Length;
        if (length == 0)
        {
            // An empty handle array returns after the disposed check, without taking
            // SmartSerialize.
            return;
        }

        lock (this.SmartSerialize)
        {
            // Get monitored item entries
            var monitoredItemEntryArray = new UAEasyMonitoredItemEntry[length];
            for (int index = 0; index < length; index++)
            {
                int handle = handleArray[index];
                var monitoredItemEntry = this.GetMonitoredItemEntry(easyClient, handle);
                monitoredItemEntryArray[index] = monitoredItemEntry;
            }

            // Basically, we need to serialize all smart sessions that are involved here.
            var sessionsToSerialize = new HashSet<UASmartClientSession>(ReferenceEqualityComparer<UASmartClientSession>.Default);
            var disposableList = new List<IDisposable>();

            var smartClientSubscriptionList = new List<UASmartClientSubscription>(length);
            try
            {
                for (var index = 0; index < length; index++)
                {
                    var monitoredItemEntry = monitoredItemEntryArray[index];
                    var smartClientMonitoredItem = monitoredItemEntry.SmartClientMonitoredItem!;
                    var smartClientSubscription = monitoredItemEntry.SmartClientSubscription!;
                    var smartClientSession = monitoredItemEntry.SmartClientSession!;
                    // Lock the smart session if it is not already locked
                    if (sessionsToSerialize.Add(smartClientSession))
                    {
                        // Each session's monitor is entered once, however many of the handles
                        // point to it.
                        var disposable = ThreadingUtilities.WithMonitorLock(smartClientSession.Serialize);
                        disposableList.Add(disposable);
                    }
                    smartClientSubscriptionList.Add(smartClientSubscription);
                    smartClientSubscription.LockMonitoredItems();
                    smartClientSubscription.ReleaseSmartMonitoredItem(smartClientMonitoredItem);
                    smartClientSession.ReleaseSmartSubscription(smartClientSubscription);
                    // The flag mirrors the one used when subscribing: non-weak items release the
                    // session request they counted, and weak ones release with false.
                    this.ReleaseSmartSession(smartClientSession, !smartClientMonitoredItem.IsWeak);
                }
            }
            finally
            {
                // Unlock smart subscriptions
                smartClientSubscriptionList.ForEach(subscription => subscription.UnlockMonitoredItems());

                // Unlock smart sessions
                foreach (var disposable in disposableList)
                {
                    disposable.Dispose();
                }
            }

            // Handles are freed only after every item was released and all locks dropped. If any
            // release throws, none of the handles in this call are freed.
            for (int index = 0; index < length; index++)
            {
                _monitoredItemEntryHandleManager.FreeExistingHandle(handleArray[index]);
            }
        }
    }

    /// <summary>
    /// Same dispatch as Browse, applied to attribute writes. One session writes on this thread;
    /// several write concurrently and are awaited together. Every session receives the same
    /// UAWriteResult array.
    /// </summary>
    private static void Write([JetBrains.Annotations.NotNull] ICollection<KeyValuePair<UAEasyClientSession,List<KeyValuePair<int, UAWriteArguments>>>> writeListDictionary,
        [ItemCanBeNull, JetBrains.Annotations.NotNull] UAWriteResult[] writeResultArray)
    {
        if (writeListDictionary.Count == 1)
        {
            // Simple path
            var keyValuePair = writeListDictionary.First();
            var easyClientSession = keyValuePair.Key;
            var batch = keyValuePair.Value;
            easyClientSession.WriteList(batch, writeResultArray);
        }
        else
        {
            // Async
            var waitHandleList = new List<WaitHandle>();
            foreach (var batch in writeListDictionary)
            {
                var easyClientSession = batch.Key;
                var writeList = batch.Value;
                IAsyncResult asyncResult = easyClientSession.BeginWriteList(writeList, writeResultArray, null);
                waitHandleList.Add(asyncResult.AsyncWaitHandle);
            }
            WaitHandleUtilities.WaitAllBetter(waitHandleList.ToArray());
        }
    }

    /// <summary>
    /// Writes one or more attributes.
    /// </summary>
    /// <param name="writeArgumentsArray">Array of write arguments.</param>
    /// <param name="easyUAClientAdaptableParameters">Adaptable client parameters.</param>
    /// <param name="aliasResolver">Alias resolver for logon user identity.</param>
    /// <returns>
    /// Results of the write operation.
    /// </returns>
    /// <exception cref="System.ArgumentNullException"></exception>
    /// <exception cref="ServiceProviderException"></exception>
    public UAWriteResult[] WriteAttributes([JetBrains.Annotations.NotNull] UAWriteArguments[] writeArgumentsArray,
        [JetBrains.Annotations.NotNull] EasyUAClientAdaptableParameters easyUAClientAdaptableParameters, [CanBeNull] AliasResolverUserIdentity aliasResolver)
    {
        // Profiled under an activity named after WriteAttributes.
        using (ProfilingActivitySource.StartActivity($"{nameof(UAEasyClientEngine)}.{nameof(WriteAttributes)}", System.Diagnostics.ActivityKind.Server))
        {
            return InnerWriteAttributes(writeArgumentsArray, easyUAClientAdaptableParameters, aliasResolver);
        }
    }

    /// <summary>
    /// Same flow as InnerBrowseNodes, applied to writes: group by session with the original
    /// indices, write, then release once per operation in a finally block.
    /// </summary>
    [JetBrains.Annotations.NotNull, ItemNotNull]
    private UAWriteResult[] InnerWriteAttributes([JetBrains.Annotations.NotNull, ItemNotNull] UAWriteArguments[] writeArgumentsArray,
        [JetBrains.Annotations.NotNull] EasyUAClientAdaptableParameters easyUAClientAdaptableParameters, [CanBeNull] AliasResolverUserIdentity aliasResolver)
    {
        var operationCount = writeArgumentsArray.Length;
        var result = new UAWriteResult[operationCount];

        if (operationCount == 0)
        {
            return result;
        }

        // Runs once per call, after the empty-input check and before any session is requested.
        ExternalConnect();

        // Get corresponding sessions
        var writeListDictionary = new Dictionary<UAEasyClientSession, List<KeyValuePair<int, UAWriteArguments>>>(ReferenceEqualityComparer<UAEasyClientSession>.Default);
        for (int operationIndex = 0; operationIndex < operationCount; operationIndex++)
        {
            var easyWriteArguments = writeArgumentsArray[operationIndex];
            // One counted request per write, even when several writes target one endpoint.
            var easyClientSession = (UAEasyClientSession) RequestSmartSession(easyWriteArguments.EndpointDescriptor, easyUAClientAdaptableParameters, aliasResolver, true);
            List<KeyValuePair<int, UAWriteArguments>>? batch;
            if (!writeListDictionary.TryGetValue(easyClientSession, out batch))
            {
                batch = new List<KeyValuePair<int, UAWriteArguments>>();
                writeListDictionary[easyClientSession] = batch;
            }
            batch.Add(new KeyValuePair<int, UAWriteArguments>(operationIndex, easyWriteArguments));
        }

        try
        {
            Write(writeListDictionary, result);
        }
        finally
        {
            // Release smart sessions
            foreach (var batch in writeListDictionary)
            {
                var easyClientSession = batch.Key;
                var sessionBatch = batch.Value;
                for (var index = 0; index < sessionBatch.Count; index++)
                {
                    // Balances the per-write requests above. Two writes on one session release it
                    // twice, including when Write threw.
                    this.ReleaseSmartSession(easyClientSession, true);
                }
            }
        }
        return result;
    }
}
