/*
 * Wraps another IEasyUAClient and forwards browsing, method calls, discovery, subscriptions,
 * notification pulls, writes, service requests and events to it unchanged; only ReadMultiple adds
 * behavior, keeping a cache of successful read results keyed by their read arguments. ReadMultiple
 * takes one tick count from the ITiming object and answers each argument that has a cached entry
 * still within ReadCachePeriod from that entry. It sends the other arguments to the inner client
 * through RetrieveReadMultiple, which stores their successful results stamped with that same tick
 * count. All cache access, the inner read included, happens under a lock on the result dictionary,
 * so concurrent ReadMultiple calls run one at a time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Implementation;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.OperationModel;


namespace BriviNex.EasyOpc.UA.Plugins.ComplexData.Implementation
{
    /// <summary>
    /// An EasyUAClient class that adds caching capabilities.
    /// </summary>
    [Designable(false)]
    internal class CachingEasyUAClient : DisposableObject, IEasyUAClient
    {
        /// <summary>
        /// The underlying object.
        /// </summary>
        [NotNull]
        private readonly IEasyUAClient _innerClient;

        /// <summary>
        /// Capacity of the event pull queue for data change notifications.
        /// </summary>
        private int _pullDataChangeNotificationQueueCapacity;

        /// <summary>
        /// Capacity of the event pull queue for event notifications.
        /// </summary>
        private int _pullEventNotificationQueueCapacity;

        /// <summary>
        /// A timing object.
        /// </summary>
        [NotNull]
        private readonly ITiming _timing;

        /// <summary>
        /// The period for which the reads can be cached.
        /// </summary>
        private int _readCachePeriod = 60000;

        /// <summary>
        /// A dictionary of items that have been read (only those that can be cached).
        /// </summary>
        [NotNull]
        private readonly Dictionary<UAReadArguments, (long, UAAttributeDataResult)> _readResultDictionary = new Dictionary<UAReadArguments, (long, UAAttributeDataResult)>();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="innerClient">The underlying object.</param>
        /// <param name="timing">A timing object.</param>
        public CachingEasyUAClient([NotNull] IEasyUAClient innerClient, [NotNull] ITiming timing)
        {
            // Both references are kept for the object's lifetime; the cache starts empty and fills
            // only through ReadMultiple.
            _innerClient = innerClient;
            _timing = timing;
        }

        /// <summary>
        /// A cached result is shared by every later call whose arguments equal its key, so the
        /// current caller's State is put back on it before returning. When the cached result
        /// already holds that same State reference it is returned as is; otherwise a new result is
        /// built from it with the caller's State, and the cached entry keeps its own State.
        /// </summary>
        [NotNull]
        private static UAAttributeDataResult GetResultWithState([NotNull] UAAttributeDataResult attributeDataResult,
            [CanBeNull] object state)
        {
            return ReferenceEquals(attributeDataResult.State, state)
                ? attributeDataResult
                : new UAAttributeDataResult(attributeDataResult) { State = state };
        }

        /// <summary>
        /// The period for which the reads can be cached.
        /// </summary>
        public int ReadCachePeriod
        {
            // The period is compared with each entry's stored tick count at read time, not when
            // the entry is stored, so a new value applies at once to entries already cached.
            get => _readCachePeriod;
            set => _readCachePeriod = value;
        }

        /// <summary>
        /// Service requests are answered by the inner client alone; the caching wrapper adds no
        /// services of its own.
        /// </summary>
        [CanBeNull]
        object IServiceProvider.GetService([NotNull] Type serviceType)
        {
            return _innerClient.GetService(serviceType);
        }

        /// <summary>
        /// Capacity of the event pull queue for data change notifications.
        /// </summary>
        [Description("Capacity of the event pull queue for data change notifications.")]
        [DisplayName("Pull Data Change Notification Queue Capacity")]
        public int PullDataChangeNotificationQueueCapacity
        {
            get => _pullDataChangeNotificationQueueCapacity;
            set => _pullDataChangeNotificationQueueCapacity = value;
        }

        /// <summary>
        /// Capacity of the event pull queue for event notifications.
        /// </summary>
        [Description("Capacity of the event pull queue for event notifications.")]
        [DisplayName("Pull Event Notification Queue Capacity")]
        public int PullEventNotificationQueueCapacity
        {
            get => _pullEventNotificationQueueCapacity;
            set => _pullEventNotificationQueueCapacity = value;
        }

        /// <summary>
        /// Browsing is not cached: each call goes straight to the inner client, as do method calls,
        /// discovery and the subscription members below.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public UANodeElementCollectionResult[] BrowseMultiple(UABrowseArguments[] browseArgumentsArray)
        {
            return _innerClient.BrowseMultiple(browseArgumentsArray);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public ValueArrayResult[] CallMultipleMethods(UACallArguments[] callArgumentsArray)
        {
            return _innerClient.CallMultipleMethods(callArgumentsArray);
        }

        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public void ChangeMultipleMonitoredItemSubscriptions(EasyUASubscriptionChangeArguments[] subscriptionChangeArgumentsArray)
        {
            _innerClient.ChangeMultipleMonitoredItemSubscriptions(subscriptionChangeArgumentsArray);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UADiscoveryElementCollection Discover(UADiscoveryQuery discoveryQuery)
        {
            return _innerClient.Discover(discoveryQuery);
        }

        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ObjectDisposedException))]
        public EasyUAMonitoredItemArguments GetMonitoredItemArguments(int handle)
        {
            return _innerClient.GetMonitoredItemArguments(handle);
        }

        [Throws(typeof(ObjectDisposedException))]
        public EasyUAMonitoredItemArgumentsDictionary GetMonitoredItemArgumentsDictionary()
        {
            return _innerClient.GetMonitoredItemArgumentsDictionary();
        }

        [Throws(typeof(ObjectDisposedException))]
        public bool IsKnownMonitoredItemSubscriptionHandle(int handle)
        {
            return _innerClient.IsKnownMonitoredItemSubscriptionHandle(handle);
        }

        /// <summary>
        /// ValueLimits declares maximumCount as at least 1 and millisecondsTimeout as at least -1,
        /// but no check is made here; both values reach the inner client unchanged.
        /// </summary>
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        public EasyUADataChangeNotificationEventArgs[] PullMultipleDataChangeNotifications(
            [ValueLimits(1)] int maximumCount, [ValueLimits(-1)] int millisecondsTimeout)
        {
            return _innerClient.PullMultipleDataChangeNotifications(maximumCount, millisecondsTimeout);
        }

        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        public EasyUAEventNotificationEventArgs[] PullMultipleEventNotifications(
            [ValueLimits(1)] int maximumCount, [ValueLimits(-1)] int millisecondsTimeout)
        {
            return _innerClient.PullMultipleEventNotifications(maximumCount, millisecondsTimeout);
        }

        /// <summary>
        /// Results for a batch come partly from the cache and partly from a single inner read,
        /// which receives only the arguments that had no usable entry.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public UAAttributeDataResult[] ReadMultiple(UAReadArguments[] readArgumentsArray)
        {
            // The lock guards the dictionary, which the predicate and selector read and
            // RetrieveReadMultiple writes. It stays held during the inner read, so a new result is
            // stored before another call checks the cache.
            lock (_readResultDictionary)
            {
                // One tick count serves both the freshness test and the stamp on newly stored
                // results, so entries are dated from the start of the call, not from when the
                // inner read returns.
                var tickCount = _timing.GetTickCount64();

                // An argument is served from the cache when an equal key exists and
                // IsIntervalOver(stored tick, ReadCachePeriod, now) is false. With the default
                // period, an entry stamped at tick 1000 and checked at tick 30000 is tested as
                // IsIntervalOver(1000, 60000, 30000). Arguments failing the test are collected
                // into one array for RetrieveReadMultiple.
                return readArgumentsArray
                    .IfThenElse((arguments) =>
                        _readResultDictionary.ContainsKey(arguments) && !TickCountUtilities.IsIntervalOver(
                            _readResultDictionary[arguments].Item1, ReadCachePeriod, tickCount),
                    (list) => list
                        .Select((arguments) =>
                            GetResultWithState(_readResultDictionary[arguments].Item2, arguments.State)),
                    (list) => RetrieveReadMultiple(list.ToArray(), tickCount));
            }
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public int[] SubscribeMultipleMonitoredItems(EasyUAMonitoredItemArguments[] monitoredItemArgumentsArray)
        {
            return _innerClient.SubscribeMultipleMonitoredItems(monitoredItemArgumentsArray);
        }

        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public void UnsubscribeMultipleMonitoredItems(IEnumerable<int> handlesToUnsubscribe)
        {
            _innerClient.UnsubscribeMultipleMonitoredItems(handlesToUnsubscribe);
        }

        [Throws(typeof(ObjectDisposedException))]
        public void UnsubscribeAllMonitoredItems()
        {
            _innerClient.UnsubscribeAllMonitoredItems();
        }

        /// <summary>
        /// Raised for every significant data change in a subscribed OPC monitored item.
        /// </summary>
        [Description("Raised for every significant data change in a subscribed OPC monitored item.")]
        [DisplayName("Data Change Notification")]
        public event EasyUADataChangeNotificationEventHandler DataChangeNotification
        {
            // Handlers are added to and removed from the inner client directly; nothing is kept in
            // this wrapper.
            add => _innerClient.DataChangeNotification += value;
            remove => _innerClient.DataChangeNotification -= value;
        }

        /// <summary>
        /// Raised for every event generated by a subscribed OPC monitored item.
        /// </summary>
        [Description("Raised for every event generated by a subscribed OPC monitored item.")]
        [DisplayName("Event Notification")]
        public event EasyUAEventNotificationEventHandler EventNotification
        {
            add => _innerClient.EventNotification += value;
            remove => _innerClient.EventNotification -= value;
        }

        /// <summary>
        /// Raised when a failure in the eventing infrastructure occurs.
        /// </summary>
        [Description("Raised when a failure in the eventing infrastructure occurs.")]
        [DisplayName("Eventing Failure")]
        public event FailureEventHandler EventingFailure
        {
            add => _innerClient.EventingFailure += value;
            remove => _innerClient.EventingFailure -= value;
        }

        /// <summary>
        /// Writes pass through and neither update nor drop cached reads, so a read within
        /// ReadCachePeriod after a write can return the value cached before it.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public UAWriteResult[] WriteMultiple(UAWriteArguments[] writeArgumentsArray)
        {
            return _innerClient.WriteMultiple(writeArgumentsArray);
        }

        /// <summary>
        /// Must run under the dictionary lock taken by ReadMultiple. Inner results are matched to
        /// arguments by index, so the inner client must return one result per argument in the same
        /// order. Only successful results are stored, replacing any older entry for an equal
        /// argument. A failed read leaves the dictionary as it was, so that argument is read from
        /// the server again next time rather than answered with a cached failure.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        private UAAttributeDataResult[] RetrieveReadMultiple([ItemNotNull] [NotNull] UAReadArguments[] readArgumentsArray, long tickCount)
        {
            var results = _innerClient.ReadMultiple(readArgumentsArray);
            for (var index = 0; index < readArgumentsArray.Length; index++)
                if (results[index].Succeeded)
                    _readResultDictionary[readArgumentsArray[index]] = (tickCount, results[index]);
            return results;
        }
    }
}
