using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.OperationModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib;

namespace BriviNex.EasyOpc.UA.Implementation
{
    /// <summary>
    /// Multiplexing OPC Unified Architecture client implementation.
    /// </summary>
    internal abstract class MultiplexingEasyUAClient : IEasyUAClient
    {
        /// <summary>
        /// Dictionary of owning client and client handle pairs, keyed by the exposed handles.
        /// </summary>
        [NotNull]
        private readonly Dictionary<int, KeyValuePair<IEasyUAClient, int>> _clientHandlePairDictionary =
            new Dictionary<int, KeyValuePair<IEasyUAClient, int>>();

        /// <summary>
        /// Set of owned clients.
        /// </summary>
        [ItemNotNull, NotNull]
        private readonly HashSet<IEasyUAClient> _clientSet = new HashSet<IEasyUAClient>(ReferenceEqualityComparer<IEasyUAClient>.Default);

        /// <summary>
        /// The shared CookieManager instance.
        /// </summary>
        [NotNull]
        private readonly CookieManager _cookieManager = CookieManager.SharedInstance;

        /// <summary>
        /// A flag indicating whether the object has been disposed.
        /// </summary>
        private bool _disposed;

        private int _pullDataChangeNotificationQueueCapacity = 0;
        private int _pullEventNotificationQueueCapacity = 0;

        /// <summary>
        /// Dictionary of monitored item information.
        /// </summary>
        [ElementsNotNull, NotNull]
        private readonly EasyUAMonitoredItemArgumentsDictionary _monitoredItemArgumentsDictionary =
            new EasyUAMonitoredItemArgumentsDictionary();

        /// <summary>
        /// List of owned clients.
        /// </summary>
        [ItemNotNull, NotNull]
        protected abstract IEnumerable<IEasyUAClient> Clients { get; }

        /// <summary>
        /// Selects a client to call Browse() operation on.
        /// </summary>
        /// <param name="browseArguments">Arguments of the Browse() operation.</param>
        [NotNull]
        protected abstract IEasyUAClient SelectBrowseClient([NotNull] UABrowseArguments browseArguments);

        /// <summary>
        /// Selects a client to call CallMethod() operation on.
        /// </summary>
        /// <param name="callArguments">Arguments of the CallMethod() operation.</param>
        [NotNull]
        protected abstract IEasyUAClient SelectCallMethodClient([NotNull] UACallArguments callArguments);

        /// <summary>
        /// Selects a client to call Discover() operation on.
        /// </summary>
        /// <param name="discoveryQuery">Specifies the nodes starting the discovery.</param>
        /// <returns>The selected client.</returns>
        [NotNull]
        protected abstract IEasyUAClient SelectDiscoverClient([NotNull] UADiscoveryQuery discoveryQuery);

        /// <summary>
        /// Selects a client to get the service of the specified type.
        /// </summary>
        /// <param name="serviceType">The type of requested service.</param>
        [NotNull]
        protected abstract IEasyUAClient SelectGetServiceClient([NotNull] System.Type serviceType);

        /// <summary>
        /// Selects a client to call Read() operation on.
        /// </summary>
        /// <param name="readArguments">Arguments of the Read() operation.</param>
        [NotNull]
        protected abstract IEasyUAClient SelectReadClient([NotNull] UAReadArguments readArguments);

        /// <summary>
        /// Selects a client to call SubscribeMonitoredItem() operation on.
        /// </summary>
        /// <param name="monitoredItemArguments">Arguments of the SubscribeMonitoredItem() operation.</param>
        [NotNull]
        protected abstract IEasyUAClient SelectSubscribeMonitoredItemClient(
            [NotNull] EasyUAMonitoredItemArguments monitoredItemArguments);

        /// <summary>
        /// Selects a client to call Write() operation on.
        /// </summary>
        /// <param name="writeArguments">Arguments of the Write() operation.</param>
        [NotNull]
        protected abstract IEasyUAClient SelectWriteClient([NotNull] UAWriteArguments writeArguments);

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Debug.Assert(_clientHandlePairDictionary != null);
            Debug.Assert(_clientSet != null);
            Debug.Assert(_cookieManager != null);
            Debug.Assert(_monitoredItemArgumentsDictionary != null);
        }

        /// <summary>
        /// Class constructor.
        /// </summary>
        protected MultiplexingEasyUAClient()
        {
        }

        /// <summary>
        /// Object finalizer (destructor).
        /// </summary>
        ~MultiplexingEasyUAClient()
        {
            // From the finalizer only the disposed flag is set; the clients are left alone,
            // because they may already have been finalized.
            Dispose(false);
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Finalization is suppressed after explicit disposal, so the finalizer path runs only
            // when Dispose was never called.
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Provides a custom service object, according to the Service Object design pattern
        /// </summary>
        /// <param name="serviceType">The type of requested service.</param>
        /// <returns>The service object.</returns>
        [CanBeNull]
        public object GetService([NotNull] System.Type serviceType)
        {
            // Requests for the client interface itself are answered by the multiplexer, so callers
            // never reach an underlying client this way.
            if (serviceType == typeof(IEasyUAClient))
            {
                return this;
            }
            else
            {
                // All other service types are delegated to a single selected client.
                IEasyUAClient client = SelectGetServiceClient(serviceType);
                return client.GetService(serviceType);
            }
        }

        public int PullDataChangeNotificationQueueCapacity
        {
            get { return _pullDataChangeNotificationQueueCapacity; }
            set
            {
                // The value is stored so that the getter reports it, then pushed to every current
                // client. A client added later is not updated here.
                _pullDataChangeNotificationQueueCapacity = value;
                foreach (IEasyUAClient client in Clients)
                {
                    client.PullDataChangeNotificationQueueCapacity = value;
                }
            }
        }

        public int PullEventNotificationQueueCapacity
        {
            get { return _pullEventNotificationQueueCapacity; }
            set
            {
                _pullEventNotificationQueueCapacity = value;
                foreach (IEasyUAClient client in Clients)
                {
                    client.PullEventNotificationQueueCapacity = value;
                }
            }
        }

        /// <summary>
        /// Browses a set of items (in the OPC Unified Architecture sense of the word).
        /// </summary>
        /// <param name="browseArgumentsArray">An array of arguments of the Browse() operation.</param>
        /// <returns>An array of results of the Browse() operation.</returns>
        public UANodeElementCollectionResult[] BrowseMultiple([NotNull] UABrowseArguments[] browseArgumentsArray)
        {
            // Elements are grouped by the client the selector picks, comparing clients by
            // reference, and each client gets one batched call. The results are expected back in
            // the order of the input array.
            return browseArgumentsArray.
                SwitchCase(
                    SelectBrowseClient,
                    ReferenceEqualityComparer<IEasyUAClient>.Default, 
                    (client, list) => client.BrowseMultiple(list.ToArray()));
        }

        /// <summary>
        /// Calls a set of OUA methods.
        /// </summary>
        /// <param name="callArgumentsArray">An array of information about the methods to be called.</param>
        /// <returns>An array with the results of all the call operations.</returns>
        public ValueArrayResult[] CallMultipleMethods([NotNull, ItemNotNull] UACallArguments[] callArgumentsArray)
        {
            return callArgumentsArray.
                SwitchCase(
                    SelectCallMethodClient,
                    ReferenceEqualityComparer<IEasyUAClient>.Default,
                    (client, list) => client.CallMultipleMethods(list.ToArray()));
        }

        public void ChangeMultipleMonitoredItemSubscriptions(
            EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray)
        {
            // Separate the arguments into clients.
            int length = subscriptionChangeArgumentsArray.Length;
            var clientArgumentPairs = new KeyValuePair<IEasyUAClient, EasyUASubscriptionChangeArguments>[length];
            // The lock covers only the translation; the clients are called after it is released,
            // so a slow client does not block other handle lookups.
            lock (_clientHandlePairDictionary)
            {
                for (int index = 0; index < length; index++)
                {
                    var args = subscriptionChangeArgumentsArray[index];
                    int handle = args.Handle;
                    KeyValuePair<IEasyUAClient, int> clientHandlePair;
                    // An unknown handle aborts the whole batch before any client is called, so no
                    // subscription in the array is changed.
                    if (!_clientHandlePairDictionary.TryGetValue(handle, out clientHandlePair))
                        throw new System.ArgumentException(string.Format(
                            System.Globalization.CultureInfo.CurrentCulture,
                            "Attempt to change a monitored item subscription using an unknown handle {0} at index {1} in OPC Unified Architecture multiplexing client.",
                            handle,
                            index)).SetErrorId("BriviNex.{BA05C3F1}");

                    // The arguments are copied, so the caller's object keeps the exposed handle
                    // while the client receives its own handle.
                    clientArgumentPairs[index] = new KeyValuePair<IEasyUAClient, EasyUASubscriptionChangeArguments>(
                        clientHandlePair.Key, new EasyUASubscriptionChangeArguments(args) { Handle = clientHandlePair.Value});
                }
            }

            // Execute.
            clientArgumentPairs.
                SwitchCase(
                    clientArgumentPair => clientArgumentPair.Key,
                    (client, list) => client.ChangeMultipleMonitoredItemSubscriptions(list.Select(pair => pair.Value).ToArray()));
        }

        /// <summary>
        /// Performs discovery of OPC Unified Architecture elements.
        /// </summary>
        /// <param name="discoveryQuery">Specifies the nodes starting the discovery.</param>
        /// <returns>The result of discovery (collection).</returns>
        public UADiscoveryElementCollection Discover([NotNull] UADiscoveryQuery discoveryQuery)
        {
            IEasyUAClient client = SelectDiscoverClient(discoveryQuery);
            return client.Discover(discoveryQuery);
        }

        public EasyUAMonitoredItemArguments GetMonitoredItemArguments(int handle)
        {
            lock (_monitoredItemArgumentsDictionary)
            {
                EasyUAMonitoredItemArguments arguments;
                if (!_monitoredItemArgumentsDictionary.TryGetValue(handle, out arguments))
                    throw new System.ArgumentException(string.Format(
                        System.Globalization.CultureInfo.CurrentCulture,
                        "Attempt to get monitored item arguments using an unknown handle {0} in multiplexing OPC Unified Architecture client.",
                        handle)).SetErrorId("BriviNex.{5F6A514B}");
                return arguments;
            }
        }

        public EasyUAMonitoredItemArgumentsDictionary GetMonitoredItemArgumentsDictionary()
        {
            // This returns the live dictionary, not a copy. Callers that read it must lock it
            // themselves, as the methods of this class do.
            return _monitoredItemArgumentsDictionary;
        }

        public bool IsKnownMonitoredItemSubscriptionHandle(int handle)
        {
            lock (_monitoredItemArgumentsDictionary)
            {
                // The arguments dictionary is the authority for which exposed handles are known;
                // entries are added and removed together with the handle mapping.
                return _monitoredItemArgumentsDictionary.ContainsKey(handle);
            }
        }

        [Throws(typeof(System.ArgumentOutOfRangeException))]
        public EasyUADataChangeNotificationEventArgs[] PullMultipleDataChangeNotifications(
            [ValueLimits(1, int.MaxValue)] int maximumCount,
            [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
        {
            // Pulling is not supported on the multiplexer; notifications from the clients reach
            // callers only through the events below.
            throw new System.NotSupportedException().SetErrorId("BriviNex.{5EC5FD02}");
        }

        [Throws(typeof(System.ArgumentOutOfRangeException))]
        public EasyUAEventNotificationEventArgs[] PullMultipleEventNotifications(
            [ValueLimits(1, int.MaxValue)] int maximumCount,
            [ValueLimits(-1, int.MaxValue)] int millisecondsTimeout)
        {
            throw new System.NotSupportedException().SetErrorId("BriviNex.{7E46D686}");
        }

        /// <summary>
        /// Reads the value of a set of OUA attributes of the specified nodes.
        /// </summary>
        /// <param name="readArgumentsArray">An array of arguments of the Read() operation.</param>
        /// <returns>An array of result values.</returns>
        public UAAttributeDataResult[] ReadMultiple([NotNull] UAReadArguments[] readArgumentsArray)
        {
            return readArgumentsArray.
                SwitchCase(
                    SelectReadClient,
                    ReferenceEqualityComparer<IEasyUAClient>.Default,
                    (client, list) => client.ReadMultiple(list.ToArray()));
        }

        #region Subscribing

        public int[] SubscribeMultipleMonitoredItems(
            EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray)
        {
            // Make the calls and compile a list of "client - handle" pairs.
            var clientHandlePairs = monitoredItemArgumentsArray.
                SwitchCase(
                    SelectSubscribeMonitoredItemClient,
                    ReferenceEqualityComparer<IEasyUAClient>.Default,
                    (client, list) => client.SubscribeMultipleMonitoredItems(list.ToArray()).
                        Select(handle => new KeyValuePair<IEasyUAClient, int>(client, handle)));

            // Assign exposed handles.
            int length = monitoredItemArgumentsArray.Length;
            var resultArray = new int[length];
            // Both dictionaries are locked in the same order here, in unsubscribing and in
            // unsubscribing all; keeping that order avoids a deadlock between these methods.
            lock (_monitoredItemArgumentsDictionary)
            {
                lock (_clientHandlePairDictionary)
                {
                    for (int index = 0; index < length; index++)
                    {
                        // Exposed handles come from the shared cookie sequence, skipping any value
                        // still present in the arguments dictionary, so a handle already in use is
                        // never handed out again. Handles are independent of the handles the
                        // underlying clients return.
                        int handle = _cookieManager.NextCookieValueThat(h => !_monitoredItemArgumentsDictionary.ContainsKey(h));
                        resultArray[index] = handle;
                        // This relies on SwitchCase returning the per-client results in the
                        // positions of the original array, so that index N pairs the Nth arguments
                        // with the client and handle that subscribed them.
                        _clientHandlePairDictionary[handle] = clientHandlePairs[index];
                        _monitoredItemArgumentsDictionary[handle] = monitoredItemArgumentsArray[index];
                    }
                }
            }
            return resultArray;
        }

        public void UnsubscribeMultipleMonitoredItems(IEnumerable<int> handlesToUnsubscribe)
        {
            // The handles are materialized once because they are enumerated twice: once to group
            // them and again to remove them from the dictionaries.
            List<int> handleList = handlesToUnsubscribe.ToList();

            // Split the work between specific clients.
            var perClientArgumentsMap =
                new Dictionary<IEasyUAClient, List<int>>(ReferenceEqualityComparer<IEasyUAClient>.Default);
            lock (_monitoredItemArgumentsDictionary)
            {
                lock (_clientHandlePairDictionary)
                {
                    int index = 0;
                    foreach (int handle in handleList)
                    {
                        KeyValuePair<IEasyUAClient, int> pair;
                        // Any unknown handle throws before anything is removed or unsubscribed, so
                        // the whole call has no effect. A handle listed twice passes this check
                        // twice and is forwarded to its client twice.
                        if (!_clientHandlePairDictionary.TryGetValue(handle, out pair))
                            throw new System.ArgumentException(string.Format(
                                System.Globalization.CultureInfo.CurrentCulture,
                                "Attempt to unsubscribe a monitored item subscription using an unknown handle {0} at index {1} in OPC Unified Architecture multiplexing client.",
                                handle,
                                index)).SetErrorId("BriviNex.{69A34CB9}");

                        IEasyUAClient client = pair.Key;
                        List<int> handleList2;
                        if (!perClientArgumentsMap.TryGetValue(client, out handleList2))
                        {
                            handleList2 = new List<int>();
                            perClientArgumentsMap.AddNew(client, handleList2);
                        }
                        handleList2.Add(pair.Value);
                        index++;
                    }

                    // Remove handles from dictionaries now.
                    _clientHandlePairDictionary.RemoveRange(handleList);
                    _monitoredItemArgumentsDictionary.RemoveRange(handleList);
                }
            }

            // Each client receives one call with all of its own handles, made after the locks are
            // released.
            foreach (var pair in perClientArgumentsMap)
            {
                pair.Key.UnsubscribeMultipleMonitoredItems(pair.Value);
            }
        }

        public void UnsubscribeAllMonitoredItems()
        {
            HashSet<IEasyUAClient> clients;
            lock (_monitoredItemArgumentsDictionary)
            {
                lock (_clientHandlePairDictionary)
                {
                    // Only clients that currently own at least one subscription are asked to
                    // unsubscribe; the set removes duplicates, so each is called once.
                    clients = new HashSet<IEasyUAClient>(_clientHandlePairDictionary.Values.Select(pair => pair.Key),
                        ReferenceEqualityComparer<IEasyUAClient>.Default);
                    _clientHandlePairDictionary.Clear();
                    _monitoredItemArgumentsDictionary.Clear();
                }
            }
            // Clients are called after the locks are released; the mappings are already cleared
            // even if a client throws.
            clients.ForAll(client => client.UnsubscribeAllMonitoredItems());
        }

        #endregion

        /// <summary>
        /// Writes a value to a set of OUA attributes or nodes.
        /// </summary>
        /// <param name="writeArgumentsArray">An array of arguments of the Write() operation.</param>
        /// <returns>An array of result values.</returns>
        public UAWriteResult[] WriteMultiple([NotNull] UAWriteArguments[] writeArgumentsArray)
        {
            return writeArgumentsArray.
                SwitchCase(
                    SelectWriteClient,
                    ReferenceEqualityComparer<IEasyUAClient>.Default,
                    (client, list) => client.WriteMultiple(list.ToArray()));
        }

        #region Event publishers

        [field: System.NonSerialized]
        public event EasyUADataChangeNotificationEventHandler DataChangeNotification;

        [field: System.NonSerialized]
        public event FailureEventHandler EventingFailure;

        [field: System.NonSerialized]
        public event EasyUAEventNotificationEventHandler EventNotification;

        #endregion

        /// <summary>
        /// Add the specified client to ownership list.
        /// </summary>
        protected void AddClient([NotNull] IEasyUAClient client)
        {
            // Handlers are attached before the client joins the set, so notifications from it are
            // forwarded from the start.
            client.DataChangeNotification += ClientOnDataChangeNotification;
            client.EventingFailure += ClientOnEventingFailure;
            client.EventNotification += ClientOnEventNotification;

            lock (_clientSet)
            {
                _clientSet.AddNew(client);
            }
        }

        /// <summary>
        /// Remove the specified client from ownership list.
        /// </summary>
        protected void RemoveClient([NotNull] IEasyUAClient client)
        {
            lock (_clientSet)
            {
                _clientSet.RemoveExisting(client);
            }

            // Handlers are detached only after the client has left the set.
            client.DataChangeNotification -= ClientOnDataChangeNotification;
            client.EventingFailure -= ClientOnEventingFailure;
            client.EventNotification -= ClientOnEventNotification;
        }

        /// <summary>
        /// Disposes the object if the called explicitly, and shared resources in any case. 
        /// </summary>
        /// <param name="disposing">True if called explicitly.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // Managed resources (including child objects) are to be freed if called explicit.
                    lock (_clientSet)
                    {
                        // Every client is disposed first, then removed. ToList takes a snapshot
                        // because RemoveClient changes the set being enumerated; the lock is
                        // re-entered on the same thread.
                        _clientSet.ForAll(client => client.Dispose());
                        _clientSet.ToList().ForAll(RemoveClient);
                    }
                }
                // The flag is set on both paths, so a later explicit Dispose after finalization,
                // or a second Dispose, does nothing.
                _disposed = true;
            }
        }

        #region Event handlers

        private void ClientOnDataChangeNotification([NotNull] object sender, [NotNull] EasyUADataChangeNotificationEventArgs e)
        {
            // The multiplexer is passed as the sender in place of the originating client, so
            // subscribers see one source. The event arguments are forwarded unchanged.
            this.DataChangeNotification?.Invoke(this, e);
        }

        private void ClientOnEventingFailure([NotNull] object sender, [NotNull] FailureEventArgs e)
        {
            // Failures are forwarded with the multiplexer as the sender.
            this.EventingFailure?.Invoke(this, e);
        }

        private void ClientOnEventNotification([NotNull] object sender, [NotNull] EasyUAEventNotificationEventArgs e)
        {
            // Event notifications are forwarded with the multiplexer as the sender.
            this.EventNotification?.Invoke(this, e);
        }

        #endregion
    }
}
