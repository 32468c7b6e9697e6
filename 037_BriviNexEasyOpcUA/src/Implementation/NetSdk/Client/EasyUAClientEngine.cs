/*
 * Implements the process-wide client engine. It turns batches of browse, read, write and
 * method-call arguments into work on pooled smart sessions, and manages node registrations,
 * connection locks and monitored-item subscriptions, which it hands to clients as integer handles.
 * Each batch operation requests a session per argument, groups the arguments by session while
 * keeping each argument's original index, runs each group, and releases one session request per
 * argument in a finally block. Handle-based operations run under the inherited SmartSerialize lock
 * and resolve every handle before changing anything. Notifications reach the owning client through
 * the entry stored as the monitored item's state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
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

using SuppressMessageAttribute = System.Diagnostics.CodeAnalysis.SuppressMessageAttribute;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.Client
{
    /// <summary>
    /// Enables the program to perform client data access operations: read, write, call methods and monitor server nodes.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This class is a singleton: there is always only one instance of it that can be obtained via the
    /// <see cref="Instance"/> property.
    /// </para>
    /// <para>
    /// Do not use this class directly. Use the data-access component instead.
    /// </para>
    /// </remarks>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.80.347.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal sealed class EasyUAClientEngine: EasyUAClientEngineBase, IEasyUAClientEngine
    {
        /// <summary>
        /// Read only by Instance at the moment the singleton is first built. Assigning it after the
        /// first access to Instance does not affect the engine that already exists, so it has to be
        /// set before that first access.
        /// </summary>
        [NotNull]
        private static IServiceProvider _staticServiceProvider = NullServiceProvider.Instance;
        /// <summary>
        /// Object for synchronizing static parameters.
        /// </summary>
        [NotNull]
        private static readonly object SyncRoot = new();

        /// <summary>
        /// The URL of the end-point that is used when initializing communications.
        /// </summary>
        public const string WarmUpEndpointUrlString = "opc.tcp://[100::]/warmup";

        /// <summary>
        /// Safe singleton instance.
        /// </summary>
        [CanBeNull]
        private static volatile EasyUAClientEngine _instance;

        /// <summary>
        /// Low-level browsing, delegating to a specialized smart session.
        /// </summary>
        private static void Browse(
            [NotNull] ICollection<KeyValuePair<EasyUAClientSession, List<KeyValuePair<int, UABrowseArguments>>>> browseListDictionary,
            [ElementsCanBeNull, NotNull] UANodeElementCollectionResult[] nodeElementCollectionResultArray)
        {
            // A single session is served on the calling thread. With two or more sessions, each
            // session's batch is started asynchronously and the method blocks until all of them
            // have finished. Callers never pass an empty collection, because their empty batches
            // return before any session is requested.
            if (browseListDictionary.Count == 1)
            {
                var pair = browseListDictionary.First();
                // The only key is the session that every argument in this batch resolved to, and
                // its list holds all the index/argument pairs.
                var smartSession = pair.Key;
                var list = pair.Value;

                // Exactly one smart session to browse - no need to go via callbacks
                smartSession.BrowseList(list, nodeElementCollectionResultArray);
                return;
            }

            // Prepare the callbacks
            List<WaitHandle> waitHandles = new List<WaitHandle>();

            // Initiate asynchronous operations for all smart sessions
            foreach (var pair in browseListDictionary)
            {
                var smartSession = pair.Key;
                var list = pair.Value;

                // Every session receives the same full result array. Its list pairs each argument
                // with its position in the caller's array, and each index appears in exactly one
                // list, so concurrent batches target different positions.
                IAsyncResult asyncResult = smartSession.BeginBrowseList(
                    list,
                    nodeElementCollectionResultArray,
                    null);
                // Only the wait handle is kept, and the join below depends on it. The null third
                // argument is passed through unchanged.
                waitHandles.Add(asyncResult.AsyncWaitHandle);
            }
            // Blocks until every started batch has signalled, so the result array is complete once
            // Browse returns.
            WaitHandleUtilities.WaitAllBetter(waitHandles.ToArray());
        }

        /// <summary>
        /// Browse server nodes.
        /// </summary>
        public UANodeElementCollectionResult[] BrowseNodes(
            UABrowseArguments[] browseArgumentsArray,
            EasyUAAdaptableParameters adaptableParameters)
        {
            // Wraps the work in a profiling activity named after the operation. The using
            // declaration ends the activity when the method returns or throws.
            using var activity = ProfilingActivitySource.StartActivity("EasyUAClientEngine.BrowseNodes", ActivityKind.Server);
            return InnerBrowseNodes(browseArgumentsArray, adaptableParameters);
        }

        /// <summary>
        /// Browse server nodes.
        /// </summary>
        [NotNull, ElementsNotNull]
        private UANodeElementCollectionResult[] InnerBrowseNodes(
            [NotNull, ElementsNotNull] UABrowseArguments[] browseArgumentsArray,
            [NotNull] EasyUAAdaptableParameters adaptableParameters)
        {
            // Results are positional: resultArray[i] answers browseArgumentsArray[i]. A
            // zero-length input gives a new zero-length result array, and no session is requested.
            var length = browseArgumentsArray.Length;
            var resultArray = new UANodeElementCollectionResult[length];
            if (length == 0)
                return resultArray; // Do not even establish external connection

            // Establish external connection
            ExternalConnect();

            // Groups arguments by session instance, compared by reference, so arguments that
            // resolve to the same pooled session travel in one batch. For example, arguments for
            // endpoints A, B, A, B, A give two entries: A with indexes 0, 2, 4 and B with indexes
            // 1, 3.
            var listDictionary = new Dictionary<EasyUAClientSession, List<KeyValuePair<int, UABrowseArguments>>>(ReferenceEqualityComparer<EasyUAClientSession>.Default);
            for (int index = 0; index < length; index++)
            {
                var browseArguments = browseArgumentsArray[index];
                // RequestSmartSession is called once per argument, not once per session. Each of
                // these calls is matched by one ReleaseSmartSession in the finally block below,
                // which keeps requests and releases balanced.
                var smartSession = (EasyUAClientSession)RequestSmartSession(browseArguments.EndpointDescriptor, adaptableParameters, true);
                // The first argument for a session creates its list, and later arguments for the
                // same session append to that list.
                if (!listDictionary.TryGetValue(smartSession, out var list))
                {
                    list = new List<KeyValuePair<int, UABrowseArguments>>();
                    listDictionary[smartSession] = list;
                }
                list.Add(new KeyValuePair<int, UABrowseArguments>(index, browseArguments));
            }

            // Sessions are released even when the batch throws, so a failed browse does not leave
            // the requests made above outstanding.
            try
            {
                Browse(listDictionary, resultArray);
            }
            finally
            {
                foreach (var pair in listDictionary)
                {
                    var smartSession = pair.Key;
                    var list = pair.Value;
                    // Releases once per list entry, mirroring the one request made per argument.
                    // Releasing only once per session would leave requests outstanding whenever a
                    // session served several arguments.
                    for (int i = 0; i < list.Count; i++)
                        ReleaseSmartSession(smartSession, true);
                }
            }

            return resultArray;
        }

        /// <summary>
        /// Low-level calling methods, delegating to a specialized smart session.
        /// </summary>
        private static void Call(
            [NotNull] ICollection<KeyValuePair<EasyUAClientSession, List<KeyValuePair<int, UACallArguments>>>> callListDictionary,
            [ElementsCanBeNull, NotNull] ValueArrayResult[] valueArrayResultArray)
        {
            // Follows the same dispatch rule as Browse. One session runs CallList synchronously;
            // several sessions start BeginCallList concurrently, and the method waits for all of
            // them, leaving valueArrayResultArray filled at each argument's original index.
            if (callListDictionary.Count == 1)
            {
                var pair = callListDictionary.First();
                var smartSession = pair.Key;
                var list = pair.Value;

                // Exactly one smart session to call methods on - no need to go via callbacks
                smartSession.CallList(list, valueArrayResultArray);
                return;
            }

            // Prepare the callbacks
            List<WaitHandle> waitHandles = new List<WaitHandle>();

            // Initiate asynchronous operations for all smart sessions
            foreach (var pair in callListDictionary)
            {
                var smartSession = pair.Key;
                var list = pair.Value;

                // All sessions share valueArrayResultArray. Their index lists do not overlap,
                // because each argument was added to exactly one list.
                IAsyncResult asyncResult = smartSession.BeginCallList(
                    list,
                    valueArrayResultArray,
                    null);
                waitHandles.Add(asyncResult.AsyncWaitHandle);
            }
            // Returns only after every started call batch has signalled.
            WaitHandleUtilities.WaitAllBetter(waitHandles.ToArray());
        }

        /// <summary>
        /// Call methods at the server.
        /// </summary>
        public ValueArrayResult[] CallMethods(
            UACallArguments[] callArgumentsArray,
            EasyUAAdaptableParameters adaptableParameters)
        {
            // Opens a profiling activity for the method call batch. It ends when the method
            // returns or throws.
            using var activity = ProfilingActivitySource.StartActivity("EasyUAClientEngine.CallMethods", ActivityKind.Server);
            return InnerCallMethods(callArgumentsArray, adaptableParameters);
        }

        /// <summary>
        /// Call methods at the server.
        /// </summary>
        [NotNull, ElementsNotNull]
        private ValueArrayResult[] InnerCallMethods(
            [ElementsNotNull, NotNull] UACallArguments[] callArgumentsArray,
            [NotNull] EasyUAAdaptableParameters adaptableParameters)
        {
            var length = callArgumentsArray.Length;
            // Unlike the browse, read and write paths, the empty case returns the shared
            // Array.Empty instance rather than a new zero-length array, so callers cannot rely on
            // getting a distinct array.
            if (length == 0)
                return Array.Empty<ValueArrayResult>(); // Do not even establish external connection

            // Positional results: resultArray[i] answers callArgumentsArray[i].
            var resultArray = new ValueArrayResult[length];

            // Establish external connection
            ExternalConnect();

            // Keyed by session reference, like the other batch paths. The comparer is declared for
            // the base session type, and the dictionary accepts it for its derived key type.
            var listDictionary = new Dictionary<EasyUAClientSession, List<KeyValuePair<int, UACallArguments>>>(ReferenceEqualityComparer<UASmartClientSession>.Default);
            for (int index = 0; index < length; index++)
            {
                var callArguments = callArgumentsArray[index];
                // One request per argument, paired with one release per argument in the finally
                // block below.
                var smartSession = (EasyUAClientSession)RequestSmartSession(callArguments.EndpointDescriptor, adaptableParameters, true);
                if (!listDictionary.TryGetValue(smartSession, out var list))
                {
                    list = new List<KeyValuePair<int, UACallArguments>>();
                    listDictionary[smartSession] = list;
                }
                list.Add(new KeyValuePair<int, UACallArguments>(index, callArguments));
            }

            try
            {
                Call(listDictionary, resultArray);
            }
            finally
            {
                // Releases run even if Call throws. The number of releases per session equals the
                // number of arguments grouped under that session.
                foreach (var pair in listDictionary)
                {
                    var smartSession = pair.Key;
                    var list = pair.Value;
                    for (int i = 0; i < list.Count; i++)
                        ReleaseSmartSession(smartSession, true);
                }
            }

            return resultArray;
        }

        /// <summary>
        /// List of regular smart clients registered for this effective adaptable parameters.
        /// This is my current implementation of the "hub" design pattern.
        /// </summary>
        [NotNull, ElementsNotNull]
        private readonly HashSet<NetSdkEasyUAClient> _registeredClients = new(ReferenceEqualityComparer<NetSdkEasyUAClient>.Default);

        /// <summary>
        /// An object used for serializing registration of smart clients.
        /// </summary>
        [NotNull]
        private readonly object _serializeClientsRegistrations = new object();

        /// <summary>
        /// Maps node-registration handles to three things: the client that registered the node, the
        /// node arguments the engine stored, and the adaptable parameters used.
        /// AfterSmartSessionAdded scans it to apply registrations to sessions created later.
        /// InnerUnregisterNodes uses the stored client to reject handles that belong to other
        /// clients.
        /// </summary>
        [ElementsNotNull, NotNull]
        private readonly HandleManager<(NetSdkEasyUAClient easyClient, UANodeArguments nodeArguments, EasyUAAdaptableParameters adaptableParameters)>
            _nodeRegistrationEntryHandleManager = new(528000000);

        /// <summary>
        /// Private constructor (default singleton).
        /// </summary>
        private EasyUAClientEngine()
            : this(NullServiceProvider.Instance)
        {
        }

        /// <summary>
        /// Private constructor with a service provider.
        /// </summary>
        private EasyUAClientEngine([NotNull] IServiceProvider serviceProvider)
            : base(Check.PassThroughNonNull(serviceProvider, nameof(serviceProvider)))
        {
            // Every engine starts with the default shared parameters. The value is stored in the
            // base engine through the SharedParameters property below.
            SharedParameters = EasyUASharedParameters.Default;
        }

        /// <summary>
        /// A safe singleton instance. Returns always the same instance.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public static EasyUAClientEngine Instance
        {
            // Uses double-checked locking. The first null test avoids taking the lock once the
            // instance exists. The second test, inside the lock, stops two threads that both saw
            // null from each creating an engine. The field is volatile so that a thread reading it
            // outside the lock sees a fully published reference.
            get
            {
                if (_instance == null)
                {
                    lock (SyncRoot)
                    {
                        // Uses StaticServiceProvider as it is at this moment; later assignments
                        // are not seen by this instance.
                        if (_instance == null)
                            _instance = new EasyUAClientEngine(StaticServiceProvider);
                    }
                }
                // Every caller after the first receives the same reference without entering the
                // lock.
                return _instance;
            }
        }

        /// <summary>
        /// Gets or sets the service provider for a new instance of <see cref="EasyUAClientEngine"/> class.
        /// </summary>
        /// <remarks>
        /// In some scenarios there can be more than one <see cref="EasyUAClientEngine"/> instance. To achieve determinism,
        /// the first instance created is the one on which this static value is set. You can set its value typically
        /// in the module's "main" program entry point (Main function or constructor).
        /// </remarks>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public static IServiceProvider StaticServiceProvider
        {
            // Starts as NullServiceProvider.Instance, so it is never null.
            get => _staticServiceProvider;
            // Null is rejected through Check.PassThroughNonNull (the attribute names
            // ArgumentNullException), so the field always holds a provider.
            set => _staticServiceProvider = Check.PassThroughNonNull(value, nameof(value));
        }

        /// <exclude/>
        [UsedImplicitly]
        private static new void ClassInvariant()
        {
        }

        /// <summary>
        /// Default adaptable parameters for new session, monitored item subscription, browse and read operation, and method invocation requests.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public new EasyUAAdaptableParameters AdaptableParameters
        {
            // Re-exposes the base property on the engine's public surface. Reads and writes go
            // straight to the base storage.
            get => base.AdaptableParameters;
            set => base.AdaptableParameters = value;
        }

        /// <summary>
        /// Shared parameters.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public new EasyUASharedParameters SharedParameters
        {
            // Reads and writes go straight to the base storage, the same storage the constructor
            // fills with the defaults.
            get => base.SharedParameters;
            set => base.SharedParameters = value;
        }

        /// <inheritdoc/>
        public new Exception DiscoverApplications(
            string discoveryHost,
            UAHostParameters hostParameters,
            UADiscoveryParameters discoveryParameters,
            UAApplicationTypes applicationTypes,
            bool flatten,
            out UADiscoveryElementCollection discoveryElementCollection)
        {
            // Passed to the base engine unchanged. Discovery does not use the session grouping of
            // the batch operations.
            return base.DiscoverApplications(discoveryHost, hostParameters, discoveryParameters, applicationTypes, flatten, out discoveryElementCollection);
        }

        /// <inheritdoc/>
        public new Exception DiscoverApplicationsOnNetwork(
            string discoveryHost,
            IEnumerable<string> serverCapabilityFilter,
            UAHostParameters hostParameters,
            UADiscoveryParameters discoveryParameters,
            bool deepen,
            out UADiscoveryElementCollection discoveryElementCollection)
        {
            // Network discovery is also passed straight to the base implementation, including the
            // out collection.
            return base.DiscoverApplicationsOnNetwork(discoveryHost, serverCapabilityFilter, hostParameters, discoveryParameters, deepen, out discoveryElementCollection);
        }

        /// <inheritdoc/>
        public new Exception FindApplications(
            IEnumerable<string> discoveryUriStrings,
            UADiscoveryParameters discoveryParameters,
            UAApplicationTypes applicationTypes,
            bool flatten,
            out UADiscoveryElementCollection discoveryElementCollection)
        {
            return base.FindApplications(discoveryUriStrings, discoveryParameters, applicationTypes, flatten, out discoveryElementCollection);
        }

        /// <inheritdoc/>
        public new Exception GetEndpoints(
            IEnumerable<string> discoveryUris,
            IEnumerable<string> transportProfileUriStrings,
            UADiscoveryParameters discoveryParameters,
            bool matchDiscoveryUriSchemes,
            out UADiscoveryElementCollection discoveryElementCollection)
        {
            return base.GetEndpoints(discoveryUris, transportProfileUriStrings, discoveryParameters, matchDiscoveryUriSchemes, out discoveryElementCollection);
        }

        /// <summary>
        /// Registers the specified smart client.
        /// </summary>
        /// <param name="easyClient">The <see cref="NetSdkEasyUAClient"/> instance to register.</param>
        public void RegisterClient(NetSdkEasyUAClient easyClient)
        {
            // Registration is serialized on the same lock that SessionServerConditionChanged
            // takes, so the set is never enumerated while it is being changed.
            lock (_serializeClientsRegistrations)
                _registeredClients.AddNew(easyClient);
        }

        /// <summary>
        /// Unregisters the specified smart client.
        /// </summary>
        /// <param name="easyClient">The <see cref="NetSdkEasyUAClient"/> instance to unregister.</param>
        public void UnregisterClient(NetSdkEasyUAClient easyClient)
        {
            // Removal happens under the lock, but the Abandon below runs after the lock is
            // released.
            lock (_serializeClientsRegistrations)
                _registeredClients.RemoveExisting(easyClient);

            // For an isolated client, its effective adaptable parameters are abandoned after it is
            // removed. Clients that are not isolated leave their parameters in place.
            if (easyClient.Isolated)
                Abandon(easyClient.EffectiveAdaptableParameters);
        }

        /// <inheritdoc/>
        [NotNull]
        protected override UAClientAdaptableParameters CreateAdaptableParameters()
        {
            // Builds fresh defaults: default discovery and host parameters, plus the session,
            // subscription and monitored-item parameters from the engine's factory methods.
            return new EasyUAAdaptableParameters(
                UADiscoveryParameters.Default,
                UAHostParameters.Default,
                CreateSmartSessionParameters(),
                CreateClientSubscriptionParameters(),
                CreateClientMonitoredItemParameters());
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Must be called with non-null argument.")]
        [NotNull]
        protected override UASmartClientSession NewSmartSession([NotNull] UASmartClientSessionKey smartClientSessionKey)
        {
            // Every session this engine creates is an EasyUAClientSession. The casts in the batch,
            // connection-lock and notification paths depend on this.
            return new EasyUAClientSession(ServiceProvider, smartClientSessionKey);
        }

        /// <summary>
        /// Receives a server condition change from a session and forwards it to every registered
        /// client whose effective adaptable parameters are the very object that the session key was
        /// built with.
        /// </summary>
        internal void SessionServerConditionChanged(
            [NotNull] EasyUAClientSession easyClientSession,
            [NotNull] EasyUAServerConditionChangedEventArgs serverConditionChangedEventArgs)
        {
            // Changes reported for the endpoint named by WarmUpEndpointUrlString are dropped, so
            // clients never receive them.
            if (serverConditionChangedEventArgs.EndpointDescriptor.UrlString == WarmUpEndpointUrlString)
                return;

            List<NetSdkEasyUAClient> clients;
            // The matching clients are copied into a list under the registration lock and notified
            // after the lock is released. Event handlers therefore never run while the lock is
            // held, and they may register or unregister clients without blocking.
            lock (_serializeClientsRegistrations)
                clients = _registeredClients
                    .Where(client => ReferenceEquals(client.EffectiveAdaptableParameters, easyClientSession.SmartClientSessionKey.AdaptableParameters))
                    .ToList();

            // When no registered client matches, nothing is raised.
            if (clients.Count == 0)
                return;

            // Each matching client raises the same event args object.
            foreach (NetSdkEasyUAClient client in clients)
                client.RaiseServerConditionChanged(serverConditionChangedEventArgs);
        }

        /// <exclude/>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Registers server nodes for read.
        /// </summary>
        /// <param name="easyClient">The <see cref="NetSdkEasyUAClient"/> instance to invoke the method in.</param>
        /// <param name="nodeArgumentsArray">An object containing the arguments for the operation.</param>
        /// <param name="adaptableParameters">.</param>
        /// <returns>Array of handles to the nodes.</returns>
        [NotNull]
        public int[] RegisterNodes(
            [NotNull] NetSdkEasyUAClient easyClient,
            [ElementsNotNull, NotNull] UANodeArguments[] nodeArgumentsArray,
            [NotNull] EasyUAAdaptableParameters adaptableParameters)
        {
            // Opens a profiling activity around node registration.
            using var activity = ProfilingActivitySource.StartActivity("EasyUAClientEngine.RegisterNodes", ActivityKind.Server);
            return InnerRegisterNodes(easyClient, nodeArgumentsArray, adaptableParameters);
        }

        /// <summary>
        /// Un-registers server nodes that were previously registered for read.
        /// </summary>
        /// <param name="easyClient">The <see cref="NetSdkEasyUAClient"/> instance to invoke the method in.</param>
        /// <param name="handleArray">Array of handles to the nodes.</param>
        [Throws(typeof(ArgumentException))]
        public void UnregisterNodes(
            [NotNull] NetSdkEasyUAClient easyClient,
            [NotNull] int[] handleArray)
        {
            // Opens a profiling activity around node unregistration. An ArgumentException from
            // ownership checks passes through it.
            using var activity = ProfilingActivitySource.StartActivity("EasyUAClientEngine.UnregisterNodes", ActivityKind.Server);
            InnerUnregisterNodes(easyClient, handleArray);
        }

#pragma warning disable CS1587
        /// <summary>
        /// This function is called when a new <see cref="UASmartClientSession"/> object is added to the collection
        /// (see more detailed description of usage at base class definition).
        /// </summary>
        /// <remarks>
        /// Override this method in a derived class to do additional initialization once a new smart session is created.
        /// </remarks>
        /// <param name="smartSession">A reference to new <see cref="UASmartClientSession"/> object.</param>
        protected override void AfterSmartSessionAdded(UASmartClientSession smartSession)
#pragma warning restore CS1587
        {
            // The base work runs first. The new session then receives every stored node
            // registration whose endpoint and adaptable parameters form its own key. This
            // completes InnerRegisterNodes, which registers nodes only on sessions that already
            // exist.
            base.AfterSmartSessionAdded(smartSession);

            // We need to traverse nodes linked to particular session
            // and send them to node registration through there
            var uaNodeDescriptors = new List<UANodeDescriptor>();

            // Iterate over all registrations
            foreach (var (_, uaNodeArguments, adaptableParameters) in
                 _nodeRegistrationEntryHandleManager.GetObjectDictionary().Values)
            {
                // Create Smart Session Key for the element
                var key = new UASmartClientSessionKey(uaNodeArguments.EndpointDescriptor, adaptableParameters);

                // Compare AdaptableParameters by reference
                if (key == smartSession.SmartClientSessionKey)
                    uaNodeDescriptors.Add(uaNodeArguments.NodeDescriptor);
            }

            // Called even when no registration matched, in which case an empty list is passed.
            smartSession.SmartRegisterNodes(uaNodeDescriptors);
        }

        /// <summary>
        /// Allocates one handle per argument in input order and returns them positionally. No
        /// session is requested here. Nodes are registered right away only on sessions that already
        /// exist, and otherwise when the session is created later.
        /// </summary>
        [NotNull]
        private int[] InnerRegisterNodes(
            [NotNull] NetSdkEasyUAClient easyClient,
            [ElementsNotNull, NotNull] UANodeArguments[] nodeArgumentsArray,
            [NotNull] EasyUAAdaptableParameters adaptableParameters)
        {
            var length = nodeArgumentsArray.Length;
            if (length == 0)
                return Array.Empty<int>(); // Do not even establish external connection

            var handleArray = new int[length];

            // Held for the whole batch, so other operations that take SmartSerialize cannot
            // interleave with allocating these handles and sending the registrations.
            lock (SmartSerialize)
            {
                // Groups node descriptors by session key. Arguments whose keys compare equal end
                // up in one list and one SmartRegisterNodes call.
                Dictionary<UASmartClientSessionKey, IList<UANodeDescriptor >> sessionKeyToUaNodeDescriptor = new();
                for (int index = 0; index < length; index++)
                {
                    // Stores a new UANodeArguments constructed from the caller's object rather
                    // than the caller's own reference.
                    var uaNodeArguments = new UANodeArguments(nodeArgumentsArray[index]);

                    // The handle is allocated before any session work. handleArray[index] answers
                    // nodeArgumentsArray[index].
                    var handle = _nodeRegistrationEntryHandleManager.AllocateHandle((
                        easyClient,
                        uaNodeArguments,
                        adaptableParameters));
                    handleArray[index] = handle;

                    // Built with the same constructor arguments that AfterSmartSessionAdded uses,
                    // so both paths derive the same key for a registration.
                    var sessionKey = new UASmartClientSessionKey(uaNodeArguments.EndpointDescriptor, adaptableParameters);

                    if (!sessionKeyToUaNodeDescriptor.TryGetValue(sessionKey, out var uaNodeDescriptorsList))
                    {
                        uaNodeDescriptorsList = new List<UANodeDescriptor>();
                        sessionKeyToUaNodeDescriptor[sessionKey] = uaNodeDescriptorsList;
                    }
                    uaNodeDescriptorsList.Add(uaNodeArguments.NodeDescriptor);

                }

                // Sessions are handled concurrently, one dictionary entry per task, while
                // SmartSerialize is still held.
                Parallelism.Maximum.ForEach(sessionKeyToUaNodeDescriptor, pair =>
                {
                    var sessionKey = pair.Key;
                    // FindSmartSession only looks a session up and does not create one, so a
                    // missing session is not treated as an error.
                    var smartSession = FindSmartSession(sessionKey);

                    // If session does not exist, it will be registered after its connection, in AfterSmartSessionAdded
                    if (smartSession is not null)
                        smartSession.SmartRegisterNodes(pair.Value);
                });
            }
            // Returned even for registrations that no session has received yet; those handles stay
            // valid until they are unregistered.
            return handleArray;
        }

        /// <summary>
        /// Works in two passes. The first pass resolves every handle and checks its owner without
        /// changing anything, so a foreign handle aborts the call before any registration is freed.
        /// The second pass frees the handles and groups the descriptors per session key for
        /// unregistration.
        /// </summary>
        private void InnerUnregisterNodes(
            [NotNull] NetSdkEasyUAClient easyClient,
            [NotNull] int[] handleArray)
        {
            var length = handleArray.Length;
            // An empty handle array returns without taking SmartSerialize.
            if (length == 0)
                return;

            lock (SmartSerialize)
            {
                // Get object into temp array, because there could be exceptions
                var tempArray = new (NetSdkEasyUAClient easyClient, UANodeArguments nodeArguments, EasyUAAdaptableParameters adaptableParameters)[length];
                for (int i = 0; i < length; i++)
                {
                    var handle = handleArray[i];

                    var tuple = _nodeRegistrationEntryHandleManager.GetObject(handle);
                    // A handle allocated for another client is rejected with ArgumentException,
                    // and no handle in the batch has been freed at that point.
                    if (tuple.Item1 != easyClient)
                        throw new ArgumentException($"Node registration handle ({handle}) belongs to other client.", nameof(handleArray)).SetErrorId("BriviNex.{78FA1259}");
                    tempArray[i] = tuple;
                }

                // Exceptions are not expected later on
                Dictionary<UASmartClientSessionKey, IList<UANodeDescriptor >> sessionKeyToUaNodeDescriptor = new();
                for (int i = 0; i < length; i++)
                {
                    var handle = handleArray[i];

                    // Freed before any session is told, so the handle is gone even where no
                    // session exists to unregister from.
                    _nodeRegistrationEntryHandleManager.FreeExistingHandle(handle);

                    // Rebuilds the same key that InnerRegisterNodes computed, from the stored
                    // endpoint and adaptable parameters, so the descriptors group the same way
                    // they did at registration.
                    var sessionKey = new
                        UASmartClientSessionKey(tempArray[i].nodeArguments.EndpointDescriptor, tempArray[i].adaptableParameters);

                    if (!sessionKeyToUaNodeDescriptor.TryGetValue(sessionKey, out var uaNodeDescriptorsList))
                    {
                        uaNodeDescriptorsList = new List<UANodeDescriptor>();
                        sessionKeyToUaNodeDescriptor[sessionKey] = uaNodeDescriptorsList;
                    }

                    uaNodeDescriptorsList.Add(tempArray[i].nodeArguments.NodeDescriptor);
                }

                // Unregistration is sent only to sessions that still exist. Freeing the handle
                // above already stops AfterSmartSessionAdded from replaying this registration onto
                // a session created later.
                Parallelism.Maximum.ForEach(sessionKeyToUaNodeDescriptor, pair =>
                {
                    var sessionKey = pair.Key;
                    var smartSession = FindSmartSession(sessionKey);

                    // We don't need to unregister if session doesn't exist
                    if (smartSession is not null)
                        smartSession.SmartUnregisterNodes(pair.Value);
                });
            }
        }

        /// <summary>
        /// Maps connection-lock handles to the client that took the lock and the session that was
        /// requested for it. Access is guarded by locking on the manager object itself, not on
        /// SmartSerialize.
        /// </summary>
        [ElementsNotNull, NotNull]
        private readonly HandleManager<(NetSdkEasyUAClient easyClient, EasyUAClientSession smartClientSession)> _lockedClientSessionHandleManager
            = new(135000000);

        /// <summary>
        /// Locks the server connection for an extended period of time.
        /// </summary>
        /// <param name="easyClient">The <see cref="NetSdkEasyUAClient"/> instance to invoke the method in.</param>
        /// <param name="endpointDescriptor">Uniquely identifies the server connection.</param>
        /// <param name="adaptableParameters">.</param>
        /// <returns>The lock handle.</returns>
        public int LockConnection(
            [NotNull] NetSdkEasyUAClient easyClient,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] EasyUAAdaptableParameters adaptableParameters)
        {
            // Opens a profiling activity around taking the connection lock.
            using var activity = ProfilingActivitySource.StartActivity("EasyUAClientEngine.LockConnection", ActivityKind.Server);
            return InnerLockConnection(easyClient, endpointDescriptor, adaptableParameters);
        }

        /// <summary>
        /// Unlocks the previously locked server connection.
        /// </summary>
        /// <param name="easyClient">The <see cref="NetSdkEasyUAClient"/> instance to invoke the method in.</param>
        /// <param name="lockHandle">The lock handle.</param>
        [Throws(typeof(ArgumentException))]
        public void UnlockConnection(
            [NotNull] NetSdkEasyUAClient easyClient,
            int lockHandle)
        {
            // Opens a profiling activity around releasing the connection lock.
            using var activity = ProfilingActivitySource.StartActivity("EasyUAClientEngine.UnlockConnection", ActivityKind.Server);
            InnerUnlockConnection(easyClient, lockHandle);
        }

        /// <summary>
        /// Connects the engine, requests the session for the endpoint and parameters with true,
        /// connects that session, and records the pair under a new handle. The session request is
        /// not released here. It stays outstanding until InnerUnlockConnection releases it.
        /// </summary>
        private int InnerLockConnection(
            [NotNull] NetSdkEasyUAClient easyClient,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] EasyUAAdaptableParameters adaptableParameters)
        {
            ExternalConnect();
            // The cast depends on NewSmartSession always creating an EasyUAClientSession.
            var smartSession = (EasyUAClientSession)RequestSmartSession(endpointDescriptor, adaptableParameters, true);
            smartSession.ExternalConnect();
            lock (_lockedClientSessionHandleManager)
            {
                // Record the combination
                return _lockedClientSessionHandleManager.AllocateHandle((easyClient, smartSession));
            }
        }

        /// <summary>
        /// Checks ownership before freeing anything, so a handle from another client is rejected
        /// and stays valid for its owner. It then frees the handle and releases the session request
        /// made by InnerLockConnection.
        /// </summary>
        private void InnerUnlockConnection([NotNull] NetSdkEasyUAClient easyClient, int lockHandle)
        {
            lock (_lockedClientSessionHandleManager)
            {
                // Get the combination
                var pair = _lockedClientSessionHandleManager.GetObject(lockHandle);
                var pairEasyClient = pair.easyClient;
                var easyClientSession = pair.smartClientSession;
                if (pairEasyClient != easyClient)
                    throw new ArgumentException($"Connection lock handle ({lockHandle}) belongs to other client.", nameof(lockHandle)).SetErrorId("BriviNex.{F259BE06}");
                _lockedClientSessionHandleManager.FreeExistingHandle(lockHandle);

                // Released inside the manager lock, with true matching the true passed when the
                // session was requested.
                ReleaseSmartSession(easyClientSession, true);
            }
        }

        /// <summary>
        /// Low-level reading, delegating to a specialized smart session.
        /// </summary>
        private static void Read(
            [NotNull] ICollection<KeyValuePair<EasyUAClientSession, List<KeyValuePair<int, UAReadArguments>>>> readListDictionary,
            [ElementsCanBeNull, NotNull] UAAttributeDataResult[] attributeDataResultArray)
        {
            // Uses the same dispatch as Browse and Call. A single session reads synchronously
            // through ReadList; otherwise each session starts BeginReadList, and the method blocks
            // until every read batch has finished.
            if (readListDictionary.Count == 1)
            {
                var pair = readListDictionary.First();
                var smartSession = pair.Key;
                var list = pair.Value;

                // Exactly one smart session to read from - no need to go via callbacks
                smartSession.ReadList(list, attributeDataResultArray);
                return;
            }

            // Prepare the callbacks
            List<WaitHandle> waitHandles = new List<WaitHandle>();

            // Initiate asynchronous operations for all smart sessions
            foreach (var pair in readListDictionary)
            {
                var smartSession = pair.Key;
                var list = pair.Value;

                // Each session writes into the shared attributeDataResultArray at the indexes
                // carried by its own list.
                IAsyncResult asyncResult = smartSession.BeginReadList(
                    list,
                    attributeDataResultArray,
                    null);
                waitHandles.Add(asyncResult.AsyncWaitHandle);
            }
            // After this wait, every slot of the result array has been processed by its session.
            WaitHandleUtilities.WaitAllBetter(waitHandles.ToArray());
        }

        /// <summary>
        /// Reads attibutes from the server.
        /// </summary>
        public UAAttributeDataResult[] ReadAttributes(
            UAReadArguments[] readArgumentsArray,
            EasyUAAdaptableParameters adaptableParameters)
        {
            // Opens a profiling activity around the read batch.
            using var activity = ProfilingActivitySource.StartActivity("EasyUAClientEngine.ReadAttributes", ActivityKind.Server);
            return InnerReadAttributes(readArgumentsArray, adaptableParameters);
        }

        /// <summary>
        /// Reads attibutes from the server.
        /// </summary>
        [NotNull, ElementsNotNull]
        private UAAttributeDataResult[] InnerReadAttributes(
            [NotNull, ElementsNotNull] UAReadArguments[] readArgumentsArray,
            [NotNull] EasyUAAdaptableParameters adaptableParameters)
        {
            // Results are positional: resultArray[i] answers readArgumentsArray[i]. A zero-length
            // input gives a new zero-length array.
            var length = readArgumentsArray.Length;
            var resultArray = new UAAttributeDataResult[length];
            if (length == 0)
                return resultArray; // Do not even establish external connection

            // Establish external connection
            ExternalConnect();

            // Groups reads by session reference, so reads that resolve to the same session go out
            // as one list.
            var listDictionary = new Dictionary<EasyUAClientSession, List<KeyValuePair<int, UAReadArguments>>>(ReferenceEqualityComparer<EasyUAClientSession>.Default);
            for (int index = 0; index < length; index++)
            {
                var readArguments = readArgumentsArray[index];
                // One request per argument, released once per argument in the finally block below.
                var smartSession = (EasyUAClientSession)RequestSmartSession(readArguments.EndpointDescriptor, adaptableParameters, true);
                if (!listDictionary.TryGetValue(smartSession, out var list))
                {
                    list = new List<KeyValuePair<int, UAReadArguments>>();
                    listDictionary[smartSession] = list;
                }
                list.Add(new KeyValuePair<int, UAReadArguments>(index, readArguments));
            }

            try
            {
                Read(listDictionary, resultArray);
            }
            finally
            {
                // Releases run whether Read succeeds or throws. The number of releases per session
                // equals the size of its list.
                foreach (var pair in listDictionary)
                {
                    var smartSession = pair.Key;
                    var list = pair.Value;
                    for (int i = 0; i < list.Count; i++)
                        ReleaseSmartSession(smartSession, true);
                }
            }

            return resultArray;
        }

        /// <summary>
        /// Object for synchronizing auto-condition refresh subscription.
        /// </summary>
        [NotNull]
        private readonly object _autoConditionRefreshSubscriptionIsolator = new object();

        /// <summary>
        /// Change monitored items.
        /// </summary>
        /// <param name="easyClient">The <see cref="NetSdkEasyUAClient"/> instance to invoke the method in.</param>
        /// <param name="subscriptionChangeArgumentsArray">An array of objects containing the arguments for operations.</param>
        public void ChangeMonitoredItems(NetSdkEasyUAClient easyClient, EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray)
        {
            // Opens a profiling activity around changing subscriptions.
            using var activity = ProfilingActivitySource.StartActivity("EasyUAClientEngine.ChangeMonitoredItems", ActivityKind.Server);
            InnerChangeMonitoredItems(easyClient, subscriptionChangeArgumentsArray);
        }

        /// <summary>
        /// Maps monitored-item subscription handles to entries. An entry holds the owning client,
        /// the session, subscription and monitored item, and the arguments. ChangeMonitoredItems
        /// replaces the subscription and item inside the entry, so the handle stays valid across
        /// changes. Handles are allocated and freed only while SmartSerialize is held.
        /// </summary>
        [NotNull]
        private readonly HandleManager<EasyUAMonitoredItemEntry> _monitoredItemEntryHandleManager = new();

        /// <summary>
        /// Returns the monitored item entry object corresponding to the specified handle.
        /// </summary>
        /// <param name="easyClient">The <see cref="NetSdkEasyUAClient"/> instance to invoke the method in.</param>
        /// <param name="handle">Handle for which the object has to be found.</param>
        /// <returns>The monitored item entry object.</returns>
        [Throws(typeof(ArgumentException))]
        public EasyUAMonitoredItemEntry GetMonitoredItemEntry(NetSdkEasyUAClient easyClient, int handle)
        {
            using var activity = ProfilingActivitySource.StartActivity("EasyUAClientEngine.GetMonitoredItemEntry", ActivityKind.Server);
            // An unknown handle and a handle owned by another client are reported as different
            // ArgumentExceptions. Callers that only need a yes or no answer use
            // HasMonitoredItemEntry.
            if (!_monitoredItemEntryHandleManager.FindObject(handle, out var item))
                throw new ArgumentException($"Monitored item subscription handle ({handle}) is invalid.", nameof(handle)).SetErrorId("BriviNex.{C7FA532C}");
            if (item.EasyClient != easyClient)
                throw new ArgumentException($"Monitored item subscription handle ({handle}) belongs to other client.", nameof(handle)).SetErrorId("BriviNex.{E672FE0C}");
            return item;
        }

        /// <summary>
        /// Returns whether monitored item entry object corresponding to the specified handle exists.
        /// </summary>
        /// <param name="easyClient">The <see cref="NetSdkEasyUAClient"/> instance to invoke the method in.</param>
        /// <param name="handle">Handle for which the object has to be found.</param>
        /// <returns><c>true</c> if monitored item entry object corresponding to the handle exists, <c>false</c> otherwise.</returns>
        public bool HasMonitoredItemEntry(NetSdkEasyUAClient easyClient, int handle)
        {
            using var activity = ProfilingActivitySource.StartActivity("EasyUAClientEngine.HasMonitoredItemEntry", ActivityKind.Server);
            // Returns false both for unknown handles and for handles owned by another client, and
            // throws for neither.
            if (!_monitoredItemEntryHandleManager.FindObject(handle, out var item))
                return false;
            return item.EasyClient == easyClient;
        }

        /// <summary>
        /// Subscribe monitored items.
        /// </summary>
        /// <param name="easyClient">The <see cref="NetSdkEasyUAClient"/> instance to invoke the method in.</param>
        /// <param name="monitoredItemArgumentsArray">An array of objects containing the arguments for subscribing monitored items.</param>
        /// <param name="adaptableParameters">.</param>
        /// <returns>An object containing the arguments for operation.</returns>
        public int[] SubscribeMonitoredItems(
            NetSdkEasyUAClient easyClient,
            EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray,
            EasyUAAdaptableParameters adaptableParameters)
        {
            // Opens a profiling activity around the subscribe batch.
            using var activity = ProfilingActivitySource.StartActivity("EasyUAClientEngine.SubscribeMonitoredItems", ActivityKind.Server);
            return InnerSubscribeMonitoredItems(easyClient, monitoredItemArgumentsArray, adaptableParameters);
        }

        /// <summary>
        /// Unsubscribe monitored items.
        /// </summary>
        /// <param name="easyClient">The <see cref="NetSdkEasyUAClient"/> instance to invoke the method in.</param>
        /// <param name="handleArray">An object containing the arguments for the operation.</param>
        public void UnsubscribeMonitoredItems(NetSdkEasyUAClient easyClient, int[] handleArray)
        {
            // Opens a profiling activity around the unsubscribe batch.
            using var activity = ProfilingActivitySource.StartActivity("EasyUAClientEngine.UnsubscribeMonitoredItems", ActivityKind.Server);
            InnerUnsubscribeMonitoredItems(easyClient, handleArray);
        }

        /// <inheritdoc/>
        protected override void OnDataChangeNotification(
            [NotNull] UASmartClientMonitoredItem smartClientMonitoredItem,
            [CanBeNull] Exception exception,
            [CanBeNull] UAAttributeData attributeData,
            [CanBeNull, ElementsNotNull] List<Exception> warnings)
        {
            // A UAException is rejected with ArgumentException before the base handler runs or
            // anything is raised.
            if (exception is UAException)
                throw new ArgumentException("Exception cannot be UAException.").SetErrorId("BriviNex.{F2F950FD}");
            base.OnDataChangeNotification(smartClientMonitoredItem, exception, attributeData, warnings);


            // The state was set when the monitored item was requested.
            // InnerSubscribeMonitoredItems stores a new entry there, and InnerChangeMonitoredItems
            // stores the existing entry, so this cast finds the owning client after a change as
            // well.
            EasyUAMonitoredItemEntry easyMonitoredItemEntry = (EasyUAMonitoredItemEntry)smartClientMonitoredItem.State;

            var e = new EasyUADataChangeNotificationEventArgs(easyMonitoredItemEntry.MonitoredItemArguments)
            {
                AttributeData = attributeData,
                Exception = exception,
            };
            // Warnings, when present, are added to the event's Diagnostics collection; a null list
            // leaves that collection untouched.
            if (warnings != null)
                e.Diagnostics.AddRange(warnings);

            // Only the client that owns the entry is notified.
            easyMonitoredItemEntry.EasyClient.RaiseDataChangeNotification(e);
        }

        /// <inheritdoc/>
        protected override void OnEventNotification(
            [NotNull] UASmartClientMonitoredItem smartClientMonitoredItem,
            [CanBeNull] Exception exception,
            bool refresh,
            bool refreshComplete,
            bool refreshInitiated,
            [CanBeNull] UAEventData eventData,
            [CanBeNull, ElementsNotNull] List<Exception> warnings)
        {
            // Event notifications apply the same UAException rule as data changes.
            if (exception is UAException)
                throw new ArgumentException("Exception cannot be UAException.").SetErrorId("BriviNex.{B08D950B}");
            base.OnEventNotification(smartClientMonitoredItem, exception, refresh, refreshComplete, refreshInitiated, eventData, warnings);


            // The entry reached through the item's state identifies the client, as in
            // OnDataChangeNotification.
            EasyUAMonitoredItemEntry easyMonitoredItemEntry = (EasyUAMonitoredItemEntry)smartClientMonitoredItem.State;

            // Carries the three refresh flags through unchanged, together with the event data and
            // exception.
            var e = new EasyUAEventNotificationEventArgs(easyMonitoredItemEntry.MonitoredItemArguments)
            {
                EventData = eventData,
                Exception = exception,
                Refresh = refresh,
                RefreshComplete = refreshComplete,
                RefreshInitiated = refreshInitiated,
            };
            if (warnings != null)
                e.Diagnostics.AddRange(warnings);

            easyMonitoredItemEntry.EasyClient.RaiseEventNotification(e);
        }

        [NotNull]
        private UASubscriptionParameters DetermineSubscriptionParameters(
            [NotNull] UASubscriptionParameters subscriptionParametersIn,
            [NotNull] UAMonitoringParameters monitoringParameters)
        {
            // Works on a new UASubscriptionParameters object, so the automatic interval is never
            // assigned to the caller's object.
            var subscriptionParameters = new UASubscriptionParameters(subscriptionParametersIn);
            if (subscriptionParameters.PublishingInterval == 0) // Automatic computation requested
            {
                // A publishing interval of 0 requests automatic computation. The sampling interval
                // is divided by AutomaticPublishingFactor, truncated to an int, and raised to
                // FastestAutomaticPublishingInterval if it is smaller. For example, a sampling
                // interval of 1000 with a factor of 4 would give 250, which is kept unless the
                // fastest value is larger.
                var automaticPublishingInterval = (int)(monitoringParameters.SamplingInterval / EasyEngineParameters.AutomaticPublishingFactor);
                automaticPublishingInterval = Math.Max(automaticPublishingInterval, EasyEngineParameters.FastestAutomaticPublishingInterval);
                subscriptionParameters.PublishingInterval = automaticPublishingInterval;
            }

            return subscriptionParameters;
        }

        /// <summary>
        /// Returns the shared isolator object only for event items (those with a non-null
        /// EventFilter) that use auto condition refresh; every other item gets null. The value is
        /// passed to RequestSmartSubscription, so these requests differ from the ones made with
        /// null.
        /// </summary>
        [CanBeNull]
        private object GetSubscriptionIsolator([NotNull] UAMonitoringParameters monitoringParameters, bool autoConditionRefresh)
        {
            // Auto-condition-refresh event subscriptions should all go to a specific category
            return monitoringParameters.EventFilter is not null && autoConditionRefresh ? _autoConditionRefreshSubscriptionIsolator : null;
        }

        /// <summary>
        /// Resolves every handle first. Then, for each entry, it either updates the monitoring
        /// parameters of the existing monitored item or, when the computed subscription parameters
        /// differ, moves the item to a newly requested subscription on the same session. The entry
        /// object, and therefore the caller's handle, stays the same throughout.
        /// </summary>
        private void InnerChangeMonitoredItems([NotNull] NetSdkEasyUAClient easyClient, [ElementsNotNull, NotNull] EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray)
        {
            var length = subscriptionChangeArgumentsArray.Length;
            if (length == 0)
                return;

            lock (SmartSerialize)
            {
                var easyMonitoredItemEntryArray = new EasyUAMonitoredItemEntry[length];
                for (int index = 0; index < length; index++)
                {
                    var subscriptionChangeArguments = subscriptionChangeArgumentsArray[index];
                    // Exception handling is then not needed in the second pass
                    easyMonitoredItemEntryArray[index] = GetMonitoredItemEntry(easyClient, subscriptionChangeArguments.Handle);
                }

                // Each distinct session's Serialize monitor is taken once; the set detects
                // repeated sessions by reference.
                HashSet<UASmartClientSession> smartClientSessions = new HashSet<UASmartClientSession>(
                    ReferenceEqualityComparer<UASmartClientSession>.Default);

                List<IDisposable> disposables = new List<IDisposable>();

                // Records the original subscription for each index, so the finally block unlocks
                // exactly the subscriptions that were locked. Slots that an exception prevented
                // from being reached stay null and are skipped.
                UASmartClientSubscription[] smartClientSubscriptionArray = new UASmartClientSubscription[length];
                List<UASmartClientSubscription> newSmartClientSubscriptions = new List<UASmartClientSubscription>(length);
                try
                {
                    for (int index = 0; index < length; index++)
                    {
                        var easyMonitoredItemEntry = easyMonitoredItemEntryArray[index];
                        var subscriptionChangeArguments = subscriptionChangeArgumentsArray[index];
                        var monitoredItemArguments = easyMonitoredItemEntry.MonitoredItemArguments;
#pragma warning disable CA1508 // Avoid dead conditional code (false warning)
                        var smartClientMonitoredItem = easyMonitoredItemEntry.SmartClientMonitoredItem;
                        var smartClientSubscription = easyMonitoredItemEntry.SmartClientSubscription;
                        var smartClientSession = easyMonitoredItemEntry.SmartClientSession;
#pragma warning restore CA1508 // Avoid dead conditional code

                        // Prevent Smart sessions from being released while we are changing parameters.
                        if (smartClientSessions.Add(smartClientSession))
                            disposables.Add(smartClientSession.Serialize.WithMonitorLock());

                        var originalMonitoringEntry = smartClientMonitoredItem.MonitoringEntry;
                        smartClientSubscriptionArray[index] = smartClientSubscription;
                        // Locks the original subscription's monitored items before the item is
                        // inspected or changed.
                        smartClientSubscription.LockMonitoredItems();

                        // Preprocess subscription parameters
                        var originalSubscriptionParameters = smartClientSubscription.SubscriptionParameters;
                        var originalMonitoringParameters = smartClientMonitoredItem.MonitoringEntry.MonitoringParameters;
                        // The requested parameters go through the automatic publishing interval
                        // rule, the same rule that produced the stored subscription's parameters
                        // at subscribe time, so an unchanged request compares equal.
                        var subscriptionParameters = DetermineSubscriptionParameters(subscriptionChangeArguments.SubscriptionParameters, subscriptionChangeArguments.MonitoringParameters);
                        var monitoringParameters = new UAMonitoringParameters(subscriptionChangeArguments.MonitoringParameters);
                        // The new entry keeps everything from the original entry except the
                        // monitoring parameters.
                        var newMonitoringEntry = new UAMonitoringEntry(originalMonitoringEntry)
                        {
                            MonitoringParameters = monitoringParameters,
                        };
                        // The isolator is computed up front because it is needed only if the item
                        // moves to a new subscription.
                        object subscriptionIsolator = GetSubscriptionIsolator(monitoringParameters, subscriptionChangeArguments.AutoConditionRefresh);
                        // Equality of the subscription parameters decides between adjusting the
                        // item in place and moving it to another subscription.
                        if (originalSubscriptionParameters == subscriptionParameters)
                        {
                            // Subscription change is not needed (but we may need to change monitoring parameters)
                            if (originalMonitoringParameters != monitoringParameters)
                            {
                                // Only the monitoring entry is swapped; the item stays in its
                                // current subscription.
                                smartClientMonitoredItem.MonitoringEntry = newMonitoringEntry;
                                // Update the arguments in the object
                                monitoredItemArguments.MonitoringParameters = monitoringParameters;
                            }
                        }
                        else
                        {
                            // Subscription change is needed
                            smartClientSubscription.ReleaseSmartMonitoredItem(smartClientMonitoredItem);
                            // The entry's references are cleared as the old item and subscription
                            // are released, and are filled with the replacements below.
                            easyMonitoredItemEntry.SmartClientMonitoredItem = null;
                            smartClientSession.ReleaseSmartSubscription(smartClientSubscription);
                            easyMonitoredItemEntry.SmartClientSubscription = null;

                            // The new subscription is requested from the same session, so a change
                            // never moves an item to another server connection.
                            var newSmartSubscription = smartClientSession.RequestSmartSubscription(subscriptionParameters,
                                subscriptionIsolator);
                            // ReSharper disable once AccessToModifiedClosure
                            newSmartClientSubscriptions.Add(newSmartSubscription);
                            // Locked right away after being added to newSmartClientSubscriptions,
                            // so the finally block unlocks it.
                            newSmartSubscription.LockMonitoredItems();
                            easyMonitoredItemEntry.SmartClientSubscription = newSmartSubscription;
                            // The state factory returns the existing entry, so notifications for
                            // the new item reach the same entry and client, and the caller's
                            // handle still points at it.
                            var newSmartMonitoredItem = newSmartSubscription.RequestSmartMonitoredItem(
                                newMonitoringEntry,
                                item => easyMonitoredItemEntry);
                            easyMonitoredItemEntry.SmartClientMonitoredItem = newSmartMonitoredItem;

                            // Update the arguments in the object
                            monitoredItemArguments.SubscriptionParameters = new UASubscriptionParameters(subscriptionChangeArguments.SubscriptionParameters);
                            // The stored SubscriptionParameters were taken from the change
                            // arguments, not from the computed ones, so an automatic interval of 0
                            // stays 0 in the arguments.
                            monitoredItemArguments.MonitoringParameters = monitoringParameters;
                        }

                    }

                }
                finally
                {
                    // Unlocks the original subscriptions first, then the new ones, then releases
                    // the session monitors taken above. This runs on success and on failure.
                    smartClientSubscriptionArray.ForAll(subscription => subscription?.UnlockMonitoredItems());

                    // Release smart subscriptions.
                    newSmartClientSubscriptions.ForEach(subscription => subscription.UnlockMonitoredItems());
                    foreach (var disposable in disposables)
                        disposable.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns one handle per argument, in input order. Weak items request their session with
        /// false and are not counted. At the end, a session receives ExternalConnect only if at
        /// least one strong item uses it.
        /// </summary>
        [NotNull]
        private int[] InnerSubscribeMonitoredItems(
            [NotNull] NetSdkEasyUAClient easyClient,
            [ElementsNotNull, NotNull] EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray,
            [NotNull] EasyUAAdaptableParameters adaptableParameters)
        {
            var length = monitoredItemArgumentsArray.Length;
            if (length == 0)
                return Array.Empty<int>(); // Do not even establish external connection

            // Connects the engine before the batch takes SmartSerialize; the per-session connects
            // wait until the end of the batch.
            ExternalConnect();

            // Create a place where to store the handles to be returned.
            int[] resultArray = new int[monitoredItemArgumentsArray.Length];
            // SmartSerialize covers the whole batch, including the delayed session connects at the
            // end.
            lock (SmartSerialize)
            {
                // Reserves sessions for all arguments.
                Dictionary<UASmartClientSession, int> sessionDictionary = new(ReferenceEqualityComparer<UASmartClientSession>.Default);
                List<IDisposable> disposables = new List<IDisposable>();

                List<UASmartClientSubscription> newSmartClientSubscriptions = new List<UASmartClientSubscription>(length);
                try
                {
                    for (int index = 0; index < length; index++)
                    {
                        var monitoredItemArguments = monitoredItemArgumentsArray[index];
                        // A publishing interval of 0 in the arguments is turned into a computed
                        // interval before the subscription is requested.
                        var subscriptionParameters = DetermineSubscriptionParameters(monitoredItemArguments.SubscriptionParameters,
                            monitoredItemArguments.MonitoringParameters);
                        // Make a custom copy of the monitoring parameters, to avoid subsequent changes in the caller's object behind our back.
                        var monitoringEntry = new UAMonitoringEntry(
                            new UANodeDescriptor(monitoredItemArguments.NodeDescriptor),
                            monitoredItemArguments.AttributeId,
                            new UAIndexRangeList(monitoredItemArguments.IndexRangeList),
                            new UAMonitoringParameters(monitoredItemArguments.MonitoringParameters),
                            monitoredItemArguments.AutoConditionRefresh,
                            monitoredItemArguments.IsWeak);

                        // The third argument is true only for strong items.
                        // InnerUnsubscribeMonitoredItems releases the session with the same flag,
                        // taken from the monitored item.
                        var smartClientSession = RequestSmartSession(monitoredItemArguments.EndpointDescriptor,
                            adaptableParameters, !monitoredItemArguments.IsWeak);
                        // Counts strong items per session. For example, strong, weak and strong
                        // items on one session leave the count at 2, while a session used only by
                        // weak items stays at 0 and is skipped by the connect loop.
                        if (sessionDictionary.TryGetValue(smartClientSession, out int value))
                        {
                            if (!monitoredItemArguments.IsWeak)
                                sessionDictionary[smartClientSession] = value + 1;
                        }
                        else
                        {
                            // The first time a session appears, its count starts at 1 for a strong
                            // item or 0 for a weak one, and its monitor lock is taken once for the
                            // rest of the batch.
                            sessionDictionary.AddNew(smartClientSession, monitoredItemArguments.IsWeak ? 0 : 1);

                            // Prevent Smart sessions from being released while we are adding items
                            IDisposable disposable = smartClientSession.Serialize.WithMonitorLock();
                            disposables.Add(disposable);

                        }

                        object subscriptionIsolator = GetSubscriptionIsolator(monitoredItemArguments.MonitoringParameters, monitoredItemArguments.AutoConditionRefresh);
                        // The list gets one entry per request, so each LockMonitoredItems below is
                        // matched by one UnlockMonitoredItems in the finally block.
                        UASmartClientSubscription smartClientSubscription = smartClientSession.RequestSmartSubscription(subscriptionParameters, subscriptionIsolator);
                        // ReSharper disable once AccessToModifiedClosure
                        newSmartClientSubscriptions.Add(smartClientSubscription);

                        smartClientSubscription.LockMonitoredItems();
                        // The factory builds the entry from the client, session, subscription,
                        // item and the caller's argument object. The entry is read back from the
                        // item's State and then given a handle.
                        var easyMonitoredItemEntry = (EasyUAMonitoredItemEntry)smartClientSubscription.RequestSmartMonitoredItem(monitoringEntry,
                            item => new EasyUAMonitoredItemEntry(easyClient, smartClientSession, smartClientSubscription, item,
                                monitoredItemArguments)).State;
                        // Only allocated here and only freed in InnerUnsubscribeMonitoredItems,
                        // and both happen while SmartSerialize is held.
                        int handle = _monitoredItemEntryHandleManager.AllocateHandle(easyMonitoredItemEntry);


                        resultArray[index] = handle;
                    }
                }
                finally
                {
                    // Release smart subscriptions.
                    newSmartClientSubscriptions.ForEach(subscription => subscription.UnlockMonitoredItems());

                    // Session monitors are released after the subscriptions are unlocked, even if
                    // the loop threw.
                    foreach (var disposable in disposables)
                        disposable.Dispose();
                }


                // Do external connect that has been delayed from the preparation.
                foreach (var pair in sessionDictionary)
                {
                    // Sessions are connected only after their monitor locks are released, and only
                    // when at least one strong item uses them.
                    if (pair.Value != 0)
                        pair.Key.ExternalConnect(0, out var connectException);
                }

            }

            return resultArray;
        }

        /// <summary>
        /// Throws ObjectDisposedException once the engine is disposed. Otherwise it resolves every
        /// handle first, then releases each item, its subscription and its session request, and
        /// frees the handles last.
        /// </summary>
        private void InnerUnsubscribeMonitoredItems([NotNull] NetSdkEasyUAClient easyClient, [NotNull] int[] handleArray)
        {
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().FullName).SetErrorId("BriviNex.{8E0D9F92}");
            var length = handleArray.Length;
            if (length == 0)
                return;

            lock (SmartSerialize)
            {
                var easyMonitoredItemEntryArray = new EasyUAMonitoredItemEntry[length];
                // A foreign or unknown handle throws in this loop, before any item is released.
                for (int index = 0; index < length; index++)
                {
                    int handle = handleArray[index];
                    // Exception handling is then not needed in the second pass
                    easyMonitoredItemEntryArray[index] = GetMonitoredItemEntry(easyClient, handle);
                }

                HashSet<UASmartClientSession> smartClientSessions = new(ReferenceEqualityComparer<UASmartClientSession>.Default);
                List<IDisposable> disposables = new List<IDisposable>();
                List<UASmartClientSubscription> smartClientSubscriptionArray = new List<UASmartClientSubscription>(length);
                try
                {
                    for (int index = 0; index < length; index++)
                    {
                        var easyMonitoredItemEntry = easyMonitoredItemEntryArray[index];
                        var smartClientMonitoredItem = easyMonitoredItemEntry.SmartClientMonitoredItem;
                        var smartClientSubscription = easyMonitoredItemEntry.SmartClientSubscription;
                        var smartClientSession = easyMonitoredItemEntry.SmartClientSession;

                        // Takes each distinct session's monitor once, matching the pattern used
                        // when items were subscribed.
                        if (smartClientSessions.Add(smartClientSession))
                            disposables.Add(smartClientSession.Serialize.WithMonitorLock());

                        smartClientSubscriptionArray.Add(smartClientSubscription);
                        // Locked before the item and subscription are released; the finally block
                        // unlocks the same subscription object.
                        smartClientSubscription.LockMonitoredItems();
                        smartClientSubscription.ReleaseSmartMonitoredItem(smartClientMonitoredItem);
                        smartClientSession.ReleaseSmartSubscription(smartClientSubscription);

                        // The strong flag comes from the item's IsWeak, matching the flag used
                        // when the session was requested in InnerSubscribeMonitoredItems.
                        ReleaseSmartSession(smartClientSession, !smartClientMonitoredItem.IsWeak);
                    }
                }
                finally
                {
                    // Unlocks every subscription locked above, then disposes the session monitors,
                    // on success and on failure.
                    smartClientSubscriptionArray.ForEach(subscription => subscription.UnlockMonitoredItems());

                    foreach (var disposable in disposables)
                        disposable.Dispose();
                }

                // Free the handles themselves
                for (int index = 0; index < length; index++)
                {
                    // Handles are freed only after every release has succeeded. If the loop above
                    // throws, the handles are left allocated.
                    int handle = handleArray[index];
                    _monitoredItemEntryHandleManager.FreeExistingHandle(handle);
                }
            }
        }

        /// <summary>
        /// Low-level writing, delegating to a specialized smart session.
        /// </summary>
        private static void Write(
            [NotNull] ICollection<KeyValuePair<EasyUAClientSession, List<KeyValuePair<int, UAWriteArguments>>>> writeListDictionary,
            [ElementsCanBeNull, NotNull] UAWriteResult[] writeResultArray)
        {
            // Uses the same dispatch as the other batch paths. A single session writes
            // synchronously; several sessions write concurrently, and the method waits for all of
            // them before returning.
            if (writeListDictionary.Count == 1)
            {
                var pair = writeListDictionary.First();
                var smartSession = pair.Key;
                var list = pair.Value;

                // Exactly one smart session to write to - no need to go via callbacks
                smartSession.WriteList(list, writeResultArray);
                return;
            }

            // Prepare the callbacks
            List<WaitHandle> waitHandles = new List<WaitHandle>();

            // Initiate asynchronous operations for all smart sessions
            foreach (var pair in writeListDictionary)
            {
                var smartSession = pair.Key;
                var list = pair.Value;

                // Each session fills the shared writeResultArray at the original indexes carried
                // in its own list.
                IAsyncResult asyncResult = smartSession.BeginWriteList(
                    list,
                    writeResultArray,
                    null);
                waitHandles.Add(asyncResult.AsyncWaitHandle);
            }
            // After this wait, every write batch has completed.
            WaitHandleUtilities.WaitAllBetter(waitHandles.ToArray());
        }

        /// <summary>
        /// Writes attributes to the server.
        /// </summary>
        public UAWriteResult[] WriteAttributes(
            UAWriteArguments[] writeArgumentsArray,
            EasyUAAdaptableParameters easyUAAdaptableParameters)
        {
            // Opens a profiling activity around the write batch.
            using var activity = ProfilingActivitySource.StartActivity("EasyUAClientEngine.WriteAttributes", ActivityKind.Server);
            return InnerWriteAttributes(writeArgumentsArray, easyUAAdaptableParameters);
        }

        /// <summary>
        /// Writes attributes to the server.
        /// </summary>
        [NotNull, ElementsNotNull]
        private UAWriteResult[] InnerWriteAttributes(
            [ElementsNotNull, NotNull] UAWriteArguments[] writeArgumentsArray,
            [NotNull] EasyUAAdaptableParameters easyUAAdaptableParameters)
        {
            // Results are positional: resultArray[i] answers writeArgumentsArray[i]. A zero-length
            // input gives a new zero-length array without connecting.
            var length = writeArgumentsArray.Length;
            var resultArray = new UAWriteResult[length];
            if (length == 0)
                return resultArray; // Do not even establish external connection

            // Establish external connection
            ExternalConnect();

            // Groups writes by session reference, so writes that resolve to the same pooled
            // session are sent as one list.
            var listDictionary = new Dictionary<EasyUAClientSession, List<KeyValuePair<int, UAWriteArguments>>>(ReferenceEqualityComparer<EasyUAClientSession>.Default);
            for (int index = 0; index < length; index++)
            {
                var writeArguments = writeArgumentsArray[index];
                // One request per argument, balanced by one release per argument in the finally
                // block.
                var smartSession = (EasyUAClientSession)RequestSmartSession(writeArguments.EndpointDescriptor, easyUAAdaptableParameters, true);
                if (!listDictionary.TryGetValue(smartSession, out var list))
                {
                    list = new List<KeyValuePair<int, UAWriteArguments>>();
                    listDictionary[smartSession] = list;
                }
                list.Add(new KeyValuePair<int, UAWriteArguments>(index, writeArguments));
            }

            try
            {
                Write(listDictionary, resultArray);
            }
            finally
            {
                // Releases run even if Write throws. Each session is released as many times as it
                // was requested above.
                foreach (var pair in listDictionary)
                {
                    var smartSession = pair.Key;
                    var list = pair.Value;
                    for (int i = 0; i < list.Count; i++)
                        ReleaseSmartSession(smartSession, true);
                }
            }

            return resultArray;
        }
    }
}
