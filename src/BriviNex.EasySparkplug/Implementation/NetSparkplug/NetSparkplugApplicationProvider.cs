/*
 * Acts as a Sparkplug host application on top of the SparkplugNet SDK. It caches the latest BIRTH
 * payload for each edge node and device, keeps the cached values current from incoming DATA
 * messages, and fans BIRTH, DATA and DEATH messages out to registered payload-level and
 * metric-level subscribers. The Process*ReceivedCallback methods each take one lock, update the
 * cache and rebirth bookkeeping, then hand off to ProcessReceivedCallback, which serves payload
 * subscribers before metric subscribers. New subscribers first get a replay of matching cached
 * BIRTHs under the same lock, so no BIRTH arriving meanwhile is lost or seen twice. DATA for a
 * component with no cached BIRTH triggers a throttled rebirth command, and all commands go out
 * through PublishPayload, which returns failures as an exception value instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Communication.Mqtt;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Tasks.Extensions;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasySparkplug.Engine.Implementation;
using BriviNex.EasySparkplug.Internal;
using BriviNex.EasySparkplug.OperationModel;
using SparkplugNet.VersionB.Data;

namespace BriviNex.EasySparkplug.Implementation.NetSparkplug
{
    /// <summary>
    /// Extends the shared component provider. It supplies the application-specific SDK record
    /// through CreateComponentRecord and hooks the connection and STATE notifications raised by the
    /// base class.
    /// </summary>
    internal class NetSparkplugApplicationProvider : NetSparkplugComponentProvider, ISparkplugApplicationProvider
    {
        /// <summary>
        /// Guards both subscription dictionaries, the BIRTH cache and the rebirth tick map. Receive
        /// callbacks, subscribe and unsubscribe, and connection changes all take it, and subscriber
        /// callbacks are invoked while it is held.
        /// </summary>
        [NotNull]
        private readonly object _serializeSubscriptionsAndBirthManagement = new object();

        /// <summary>
        /// Tracks this host's online or offline STATE as reported by received messages. Its
        /// OnlineChanged event is wired up in the constructor.
        /// </summary>
        [NotNull]
        private readonly SparkplugApplicationState _applicationState = new SparkplugApplicationState();

        /// <summary>
        /// Keyed by reference equality. Two distinct callback objects that compare equal are still
        /// separate subscriptions, and only the very instance passed to SubscribePayload removes
        /// its entry.
        /// </summary>
        [ElementsNotNull, NotNull]
        private readonly Dictionary<ISparkplugApplicationPayloadCallbacks, SparkplugPayloadSubscriptionArguments>
            _payloadSubscriptionDictionary =
                new Dictionary<ISparkplugApplicationPayloadCallbacks, SparkplugPayloadSubscriptionArguments>(
                    ReferenceEqualityComparer<ISparkplugApplicationPayloadCallbacks>.Default);

        /// <summary>
        /// Uses the same reference-equality keying as the payload subscriptions, here for
        /// per-metric subscribers.
        /// </summary>
        [ElementsNotNull, NotNull]
        private readonly Dictionary<ISparkplugApplicationMetricCallbacks, SparkplugMetricSubscriptionArguments>
            _metricSubscriptionDictionary =
                new Dictionary<ISparkplugApplicationMetricCallbacks, SparkplugMetricSubscriptionArguments>(
                    ReferenceEqualityComparer<ISparkplugApplicationMetricCallbacks>.Default);

        /// <summary>
        /// Holds the latest BIRTH per (component type, group, edge node, device), with
        /// non-historical values from later DATA written into it. It is used to replay births to
        /// new subscribers, to filter unknown metrics and to fill in metadata. It is cleared on
        /// disconnect and pruned on DEATH.
        /// </summary>
        [ElementsNotNull, NotNull]
        private readonly Dictionary<(SparkplugComponentTypes, string, string, string), SparkplugPayload>
            _updatedBirthPayloadDictionary =
                new Dictionary<(SparkplugComponentTypes, string, string, string), SparkplugPayload>();

        /// <summary>
        /// Records the tick count from _timing at which a rebirth request was last sent, used for
        /// throttling. Entries are dropped when a BIRTH or DEATH with the same key arrives.
        /// </summary>
        [NotNull]
        private readonly Dictionary<(SparkplugComponentTypes, string, string, string), long>
            _rebirthRequestTickCountDictionary =
                new Dictionary<(SparkplugComponentTypes, string, string, string), long>();

        /// <summary>
        /// Holds the names of metrics seen in BIRTH or DATA for each component, so a DEATH can be
        /// reported to metric subscribers once per known metric. It is guarded by its own lock in
        /// addition to the main one.
        /// </summary>
        [ElementsNotNull, NotNull]
        private readonly Dictionary<(SparkplugComponentTypes, string, string, string), HashSet<string>>
            _receivedDataMetricNameSetDictionary =
                new Dictionary<(SparkplugComponentTypes, string, string, string), HashSet<string>>();

        /// <summary>
        /// Sets the minimum spacing between rebirth requests to the same edge node. The default of
        /// 60000 allows at most one request per minute.
        /// </summary>
        private int _rebirthRequestTimeout = 60000; //// milliseconds

        /// <summary>
        /// Provides the tick source for rebirth throttling in ProcessDataReceivedCallback.
        /// </summary>
        [NotNull]
        private readonly ITiming _timing = SystemTiming.Instance;

        /// <summary>
        /// When true, DATA from a component without a cached BIRTH triggers a rebirth command to
        /// its edge node, provided some subscription covers that component.
        /// </summary>
        public bool RequestRebirthOnDataWithoutBirth { get; set; } = true;

        public NetSparkplugApplicationProvider([NotNull] string hostId, SparkplugVersions sparkplugVersion,
            [NotNull] IServiceProvider serviceProvider)
            : base(sparkplugVersion, Check.PassThroughNonNull(serviceProvider, nameof(serviceProvider)))
        {
            HostId = hostId;
            // Subscribing here routes every STATE change received after construction to
            // OnApplicationStateOnlineChanged.
            _applicationState.OnlineChanged += OnApplicationStateOnlineChanged;
        }

        [MustUseReturnValue]
        public override string ToString()
        {
            return "Sparkplug application \"" + HostId + "\"";
        }

        //
        // ISparkplugApplicationProvider
        //

        public string HostId { get; }

        public bool IsAnnounced { get; set; }

        /// <summary>
        /// There is no range check. The value goes straight into the throttling test in
        /// ProcessDataReceivedCallback.
        /// </summary>
        public int RebirthRequestTimeout
        {
            get => _rebirthRequestTimeout;
            set => _rebirthRequestTimeout = value;
        }

        // ReSharper disable once TooManyDeclarations
        public bool LockStart()
        {
            // Always returns false.
            return false;
        }

        /// <summary>
        /// Sends a command to an edge node or device and blocks until the SDK publish finishes.
        /// Every failure is returned as an Exception and null means success, so callers must check
        /// the return value rather than catch.
        /// </summary>
        public Exception PublishPayload(SparkplugPayloadPublicationArguments payloadPublicationArguments)
        {
            //
            // Check for application start
            //
            if (!IsStarted)
                return SparkplugEngine.CreateApplicationNotStartedException();

            //
            // Wait for connection
            //
            {
                // Waits at most SystemConnectionParameters.PublishConnectionTimeout. A non-null
                // result means the connection was not ready and nothing is sent.
                var connectionException = WaitForConnection(SystemConnectionParameters.PublishConnectionTimeout);
                if (connectionException != null)
                    return connectionException;
            }

            //
            // Create NCMD or DCMD
            //
            var metricRecords = NetSparkplugUtilities.MetricRecordsFromPayload(
                (name, type, value) => NetSparkplugApplicationRecord.CreateMetricRecord(name, type, value),
                payloadPublicationArguments.Payload,
                payloadPublicationArguments.PublishLastDataOnly,
                false,
                false);

            //
            // Perform the action
            //
            Task task;
            try
            {
                // Exceptions thrown synchronously while starting the publish are wrapped as
                // unexpected SDK errors. Faults of the returned task are reported below as SDK
                // exceptions tagged with the operation name.
                task = InternalPublishCommand(metricRecords, payloadPublicationArguments);
            }
            catch (Exception exception)
            {
                return SparkplugEngine.CreateUnexpectedSdkExceptionException(exception);
            }

            // TryWait blocks the calling thread until the task completes and hands back its
            // exception instead of throwing it.
            var taskException = task.TryWait();
            if (taskException != null)
                return SparkplugEngine.CreateExceptionFromSdkException("PublishPayload", taskException);

            return null;
        }

        /// <summary>
        /// Replays matching cached BIRTH metrics to the new subscriber and only then registers it,
        /// both under the main lock. A BIRTH processed concurrently is therefore either replayed
        /// here or delivered live later, never both.
        /// </summary>
        public void SubscribeMetric(ISparkplugApplicationMetricCallbacks applicationMetricCallbacks,
            SparkplugMetricSubscriptionArguments metricSubscriptionArguments)
        {
            lock (_serializeSubscriptionsAndBirthManagement)
            {
                //
                // First call callbacks for BIRTH payloads before registering the subscription
                //
                foreach (var birthPair in FindUpdatedBirthPayloads(metricSubscriptionArguments))
                {
                    var (componentType, groupId, edgeNodeId, deviceId) = birthPair.Key;
                    // The copies from FindUpdatedBirthPayloads contain only names passing the
                    // subscription's MetricName topic filter. The historical and transient filter
                    // is applied below, per metric.
                    foreach (var elementPair in birthPair.Value.PayloadElementCollection)
                    {
                        var metricName = elementPair.Key;
                        var metricElement = elementPair.Value;
                        var metricData = metricElement.MetricData;
                        // Applies the subscription's historical and transient filter to the cached
                        // metric data.
                        if (metricSubscriptionArguments.Match(metricData.IsHistorical, metricData.IsTransient))
                        {
                            // A cached element without metadata is reported with
                            // SparkplugMetadata.Null rather than null.
                            var metadata = metricElement.Metadata ?? SparkplugMetadata.Null;
                            // The final true marks this call as a replay of cached state, not a
                            // live BIRTH.
                            applicationMetricCallbacks.OnBirth(componentType,
                                groupId, edgeNodeId, deviceId,
                                metricName, metadata, metricData, true);
                        }
                    }
                }

                //
                // Register the subscriptions
                //
                _metricSubscriptionDictionary.AddNew(applicationMetricCallbacks,
                    metricSubscriptionArguments);
            }
        }

        /// <summary>
        /// Works like SubscribeMetric, but replays whole filtered BIRTH payloads before
        /// registration, inside the same lock.
        /// </summary>
        public void SubscribePayload(ISparkplugApplicationPayloadCallbacks applicationPayloadCallbacks,
            SparkplugPayloadSubscriptionArguments payloadSubscriptionArguments)
        {
            lock (_serializeSubscriptionsAndBirthManagement)
            {
                //
                // First call callbacks for BIRTH payloads before registering the subscription
                //
                foreach (var birthPair in FindUpdatedBirthPayloads(payloadSubscriptionArguments))
                {
                    // These are the cached births, already filtered by metric name. The true
                    // argument marks each as a replay.
                    applicationPayloadCallbacks.OnBirth(birthPair.Key.Item1, birthPair.Key.Item2, birthPair.Key.Item3,
                        birthPair.Key.Item4, birthPair.Value, true);
                }

                //
                // Register the subscription
                //
                _payloadSubscriptionDictionary.AddNew(applicationPayloadCallbacks,
                    payloadSubscriptionArguments);
            }
        }

        // ReSharper disable once TooManyDeclarations
        public bool UnlockStart()
        {
            // Always returns false, matching LockStart.
            return false;
        }

        public void UnsubscribeMetric(ISparkplugApplicationMetricCallbacks applicationMetricCallbacks)
        {
            lock (_serializeSubscriptionsAndBirthManagement)
            {
                // Because dispatch holds the same lock, this waits for any dispatch in progress on
                // another thread before removing the subscriber.
                _metricSubscriptionDictionary.RemoveExisting(applicationMetricCallbacks);
            }
        }

        public void UnsubscribePayload(ISparkplugApplicationPayloadCallbacks applicationPayloadCallbacks)
        {
            lock (_serializeSubscriptionsAndBirthManagement)
            {
                // Uses the same locking as UnsubscribeMetric, for payload subscribers.
                _payloadSubscriptionDictionary.RemoveExisting(applicationPayloadCallbacks);
            }
        }

        //
        // NetSparkplugProviderBase
        //

        public override string EffectiveClientId =>
            NetSparkplugApplicationRecord?.SdkSparkplugApplicationOptions?.ClientId ?? "";

        /// <summary>
        /// Returns null while the base holds no record. The cast relies on the record having been
        /// created by CreateComponentRecord.
        /// </summary>
        [CanBeNull]
        protected NetSparkplugApplicationRecord NetSparkplugApplicationRecord
        {
            [Pure]
            get => (NetSparkplugApplicationRecord)NetSparkplugComponentRecord;
        }

        /// <summary>
        /// Builds the SDK application and its record for the configured version. Sparkplug A is
        /// used only when the PayloadA flag is set and PayloadB is not. Both flags set, or neither,
        /// yields Sparkplug B.
        /// </summary>
        protected override NetSparkplugComponentRecord CreateComponentRecord()
        {
            var sdkSparkplugConnectionOptions = SystemDescriptor.ConnectionDescriptor;
            SparkplugAApplication sparkplugXApplication;
            if ((SparkplugVersion & SparkplugVersions.PayloadA) != 0 &&
                (SparkplugVersion & SparkplugVersions.PayloadB) == 0)
            {
                sparkplugXApplication =
                    new SparkplugAApplication(SdkSparkplugSpecificationVersion, this);
                return new NetSparkplugAApplicationRecord(sdkSparkplugConnectionOptions, SystemConnectionParameters,
                    this, sparkplugXApplication);
            }

            var sparkplugBApplication =
                new SparkplugBApplication(SdkSparkplugSpecificationVersion, this);
            return new NetSparkplugBApplicationRecord(sdkSparkplugConnectionOptions, SystemConnectionParameters, this,
                sparkplugBApplication);
        }

        /// <summary>
        /// Lets the base class handle the STATE message first, then feeds it to _applicationState,
        /// which may raise OnlineChanged.
        /// </summary>
        protected override void OnApplicationStateMessage(bool online, DateTime timestamp)
        {
            base.OnApplicationStateMessage(online, timestamp);

            _applicationState.OnPayload(online, timestamp);
        }

        /// <summary>
        /// Order matters here. The online assumption and the cache clearing happen before the base
        /// class reacts to the change, and subscribers are told of the new condition last, under
        /// the main lock.
        /// </summary>
        protected override void OnConnectedConditionChanged(ConnectedCondition oldValue)
        {
            //
            // On connect, assume "Online", so that we do not request a rebirth immediately on connect.
            //
            if (ConnectedCondition.ConnectionState == CommunicationConnectionState.Connected)
                _applicationState.OnPayload(true, NetSparkplugApplicationRecord.DeathTimestamp);

            //
            // On disconnect, forget the cached BIRTH payloads.
            //
            if (ConnectedCondition.ConnectionState == CommunicationConnectionState.Disconnected)
            {
                // The cache is cleared under the lock so that no receive callback is reading or
                // merging into it at the same time. After a reconnect, subscribers only get births
                // that arrive anew.
                lock (_serializeSubscriptionsAndBirthManagement)
                {
                    _updatedBirthPayloadDictionary.Clear();
                }
            }

            base.OnConnectedConditionChanged(oldValue);

            // Read once so that every subscriber gets the same value, even if ConnectedCondition
            // changes while the callbacks run.
            var connectedCondition = ConnectedCondition;
            lock (_serializeSubscriptionsAndBirthManagement)
            {
                foreach (var payloadCallbacks in _payloadSubscriptionDictionary.Keys)
                    payloadCallbacks.OnConnectedConditionChanged(connectedCondition);
                foreach (var metricCallbacks in _metricSubscriptionDictionary.Keys)
                    metricCallbacks.OnConnectedConditionChanged(connectedCondition);
            }
        }

        //
        // Callbacks from receiving
        //

        internal void ProcessBirthReceivedCallback(SparkplugComponentTypes componentType,
            ulong? sdkPayloadTimestamp,
            [NotNull] string groupId,
            [NotNull] string edgeNodeId,
            [NotNull] string deviceId,
            [NotNull, ItemNotNull] IReadOnlyList<NetSparkplugMetricRecord> metricRecords)
        {
            // Builds the full BIRTH payload outside the lock, with no name filter (null), since
            // the BIRTH itself defines which metrics exist.
            var fullPayload = NetSparkplugUtilities.PayloadFromMetricRecords(sdkPayloadTimestamp, metricRecords, null);
            lock (_serializeSubscriptionsAndBirthManagement)
            {
                // A new BIRTH replaces the cached one outright, discarding values merged in from
                // earlier DATA.
                var key = (componentType, groupId, edgeNodeId, deviceId);

                // Save the latest BIRTH for matching future subscribers
                _updatedBirthPayloadDictionary[key] = fullPayload;

                // Remove possibly outstanding REBIRTH Timeout
                _rebirthRequestTickCountDictionary.Remove(key);

                //
                // Call subscribed callback methods
                //
                ProcessReceivedCallback(componentType, sdkPayloadTimestamp, groupId, edgeNodeId, deviceId, metricRecords,
                    fullPayload,
                    (payloadCallbacks, payload) =>
                        payloadCallbacks.OnBirth(componentType, groupId, edgeNodeId, deviceId, payload, false),
                    (metricCallbacks, metricName, metadata, metricData) =>
                        metricCallbacks.OnBirth(componentType, groupId, edgeNodeId, deviceId,
                            metricName, metadata, metricData, false));
            }
        }

        /// <summary>
        /// Merges the DATA into the cached BIRTH, requests a rebirth when none is cached, then
        /// dispatches to subscribers. The cache is updated first so that DeliverCompleteDataSet
        /// subscribers see this message's values in the complete set.
        /// </summary>
        internal void ProcessDataReceivedCallback(SparkplugComponentTypes componentType,
            ulong? sdkPayloadTimestamp,
            [NotNull] string groupId,
            [NotNull] string edgeNodeId,
            [NotNull] string deviceId,
            [NotNull, ItemNotNull] IReadOnlyList<NetSparkplugMetricRecord> metricRecords)
        {
            var key = (componentType, groupId, edgeNodeId, deviceId);
            lock (_serializeSubscriptionsAndBirthManagement)
            {
                //
                // Update internal birth-data cache, before calling subscribed callback methods
                //
                if (_updatedBirthPayloadDictionary.TryGetValue(key, out var birthPayload))
                {
                    // Builds the DATA payload restricted to names the cached BIRTH declared, so
                    // metrics unknown to the BIRTH never enter the cache.
                    var dataPayload = NetSparkplugUtilities.PayloadFromMetricRecords(sdkPayloadTimestamp, metricRecords,
                        birthPayload.MetricNames);
                    foreach (var elementPair in dataPayload.PayloadElementCollection)
                    {
                        var name = elementPair.Key;
                        var metricElement = elementPair.Value;
                        // Copies the BIRTH's metadata for the same name onto elements that carry
                        // none, before they are stored.
                        if (metricElement.Metadata == null)
                            metricElement.Metadata = birthPayload.FindMetadata(name);
                        // Historical values are not written into the cache, so an old value
                        // delivered late cannot overwrite the current one.
                        if (metricElement.MetricData.IsHistorical)
                            continue;
                        birthPayload.SetPayloadElement(name, metricElement);
                    }
                }

                // birthPayload is null here exactly when no BIRTH is cached, because TryGetValue
                // leaves its out value at default on a miss.
                if (birthPayload == null && RequestRebirthOnDataWithoutBirth)
                {
                    var tickCount = _timing.GetTickCount64();
                    // The throttle key is always at edge-node level with an empty device ID,
                    // because the rebirth command goes to the edge node; DATA from the node and
                    // all its devices shares one timer. Example: with the default 60000 ms, DATA
                    // without a BIRTH at tick 1000 sends a request and records 1000. Further such
                    // DATA sends nothing until IsIntervalOver reports that the timeout has elapsed
                    // since tick 1000.
                    var rebirthRequestKey = (SparkplugComponentTypes.EdgeNode, groupId, edgeNodeId, string.Empty);
                    if (!_rebirthRequestTickCountDictionary.TryGetValue(rebirthRequestKey, out var sentTickCount) ||
                        TickCountUtilities.IsIntervalOver(sentTickCount, RebirthRequestTimeout, tickCount))
                    {
                        // When no subscription covers this component, no request is sent and no
                        // tick is recorded, so a later matching subscription can trigger a request
                        // at once.
                        if (MatchAnySubscription(componentType, groupId, edgeNodeId, deviceId))
                        {
                            _rebirthRequestTickCountDictionary[rebirthRequestKey] = tickCount;
                            // PublishPayload runs synchronously and waits for the publish while
                            // the main lock is held. The exception it returns is discarded.
                            _ = PublishRebirthRequest(groupId, edgeNodeId); //// Ignores errors
                        }
                    }
                }

                //
                // Call subscribed callback methods
                //
                ProcessReceivedCallback(componentType, sdkPayloadTimestamp, groupId, edgeNodeId, deviceId, metricRecords,
                    birthPayload,
                    (payloadCallbacks, payload) =>
                        payloadCallbacks.OnData(componentType, groupId, edgeNodeId, deviceId, payload),
                    (metricCallbacks, metricName, metadata, metricData) =>
                        metricCallbacks.OnData(componentType, groupId, edgeNodeId, deviceId, metricName,
                            metadata, metricData));
            }
        }

        /// <summary>
        /// Reports the DEATH to subscribers first, while the received metric names still exist,
        /// then forgets the component's rebirth timer and cached BIRTH. An edge-node DEATH also
        /// removes the entries of every device under that node.
        /// </summary>
        internal void ProcessDeathReceivedCallback(SparkplugComponentTypes componentType,
            ulong? sdkPayloadTimestamp,
            [NotNull] string groupId,
            [NotNull] string edgeNodeId,
            [NotNull] string deviceId)
        {
            lock (_serializeSubscriptionsAndBirthManagement)
            {
                //
                // Call subscribed callback methods
                //
                ProcessReceivedCallback(componentType, sdkPayloadTimestamp, groupId, edgeNodeId, deviceId, null, null,
                    (payloadCallbacks, payload) => payloadCallbacks.OnDeath(componentType, groupId, edgeNodeId,
                        deviceId),
                    (metricCallbacks, metricName, metadata, metricData) =>
                        metricCallbacks.OnDeath(componentType, groupId, edgeNodeId, deviceId, metricName));

                //
                // Process rebirth timeouts
                //
                _rebirthRequestTickCountDictionary.Remove(
                    (componentType, groupId, edgeNodeId, deviceId));
                // An edge-node DEATH implies that its devices are gone too, so their device-level
                // timers are dropped; the node's own key is removed above.
                if (componentType == SparkplugComponentTypes.EdgeNode)
                    _rebirthRequestTickCountDictionary.RemoveAll(pair =>
                        pair.Key.Item1 == SparkplugComponentTypes.Device
                        && pair.Key.Item2 == groupId
                        && pair.Key.Item3 == edgeNodeId);

                //
                // And even update internal birth cache
                //
                _ = _updatedBirthPayloadDictionary.Remove(
                    (componentType, groupId, edgeNodeId, deviceId));
                // Device BIRTHs under a dead node are discarded so that stale device state is not
                // replayed to later subscribers.
                if (componentType == SparkplugComponentTypes.EdgeNode)
                    _updatedBirthPayloadDictionary.RemoveAll(pair =>
                        pair.Key.Item1 == SparkplugComponentTypes.Device
                        && pair.Key.Item2 == groupId
                        && pair.Key.Item3 == edgeNodeId);
            }
        }

        //
        // Private methods
        //

        [NotNull]
        private IEnumerable<KeyValuePair<(SparkplugComponentTypes componentType, string groupId, string edgeNodeId,
                string deviceId), SparkplugPayload>>
            FindUpdatedBirthPayloads(
                [NotNull] SparkplugSubscriptionArguments subscriptionArguments)
        {
            // Returns copies of the cached BIRTHs that a subscription matches, each restricted to
            // metric names passing its MetricName topic filter. The LINQ query reads the
            // dictionary only when enumerated, so callers must enumerate it while holding the main
            // lock, as both Subscribe methods do.
            var componentType = subscriptionArguments.ComponentTypes;
            var groupId = subscriptionArguments.GroupId;
            var edgeNodeId = subscriptionArguments.EdgeNodeId;
            // Only device subscriptions use a device ID; for any other component type the lookup
            // uses an empty string.
            var deviceId = componentType == SparkplugComponentTypes.Device ? subscriptionArguments.DeviceId : "";

            //
            // Check if the subscription can only match a single cached BIRTH payload
            //
            if (!(componentType == SparkplugComponentTypes.Any
                  || MqttUtilities.ContainsWildcards(groupId)
                  || MqttUtilities.ContainsWildcards(edgeNodeId)
                  || MqttUtilities.ContainsWildcards(deviceId)))
            {
                //
                // Try to find the BIRTH payload in the cache directly
                //
                if (!_updatedBirthPayloadDictionary.TryGetValue((componentType, groupId, edgeNodeId,
                    deviceId), out var birthPayload))
                    return Enumerable
                        .Empty<
                            KeyValuePair<(SparkplugComponentTypes componentType, string groupId, string edgeNodeId,
                                string deviceId), SparkplugPayload>>();
                // Like the wildcard path below, the single-entry path wraps the payload in a copy
                // filtered by the MetricName topic filter.
                return EnumerableUtilities.One(
                    new KeyValuePair<(SparkplugComponentTypes componentType, string groupId, string edgeNodeId,
                        string deviceId), SparkplugPayload>((componentType, groupId, edgeNodeId, deviceId),
                        new SparkplugPayload(birthPayload,
                            name => MqttUtilities.MatchTopicFilter(name, subscriptionArguments.MetricName))));
            }

            //
            // Iterate through all BIRTH payloads in cache and find the ones that apply
            //
            return _updatedBirthPayloadDictionary
                .Where(pair => subscriptionArguments.Match(pair.Key.Item1, pair.Key.Item2, pair.Key.Item3, pair.Key.Item4))
                .Select(pair =>
                    new KeyValuePair<(SparkplugComponentTypes componentType, string groupId, string edgeNodeId,
                            string deviceId),
                        SparkplugPayload>(pair.Key,
                        new SparkplugPayload(pair.Value,
                            name => MqttUtilities.MatchTopicFilter(name, subscriptionArguments.MetricName))));
        }

        /// <summary>
        /// Chooses a node command or a device command from the component type. The metric
        /// identification mode is passed to the record unchanged.
        /// </summary>
        [NotNull]
        private Task InternalPublishCommand([NotNull] IEnumerable<NetSparkplugMetricRecord> metricRecords,
            [NotNull] SparkplugPayloadPublicationArguments payloadPublicationArguments)
        {
            switch (payloadPublicationArguments.ComponentType)
            {
                case SparkplugComponentTypes.EdgeNode:
                    return NetSparkplugApplicationRecord.PublishNodeCommand(metricRecords,
                        payloadPublicationArguments.GroupId,
                        payloadPublicationArguments.EdgeNodeId,
                        payloadPublicationArguments.MetricIdentificationMode);
                case SparkplugComponentTypes.Device:
                    return NetSparkplugApplicationRecord.PublishDeviceCommand(metricRecords,
                        payloadPublicationArguments.GroupId,
                        payloadPublicationArguments.EdgeNodeId,
                        payloadPublicationArguments.DeviceId,
                        payloadPublicationArguments.MetricIdentificationMode);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Checks only component type and IDs, not metric names. Any subscription covering the
        /// component counts, even one whose metric filter would exclude every metric in the DATA.
        /// </summary>
        private bool MatchAnySubscription(SparkplugComponentTypes componentType,
            [NotNull] string groupId,
            [NotNull] string edgeNodeId,
            [NotNull] string deviceId)
        {
            if (_metricSubscriptionDictionary.Values.Any(metricSubscriptionArguments =>
                metricSubscriptionArguments.Match(componentType, groupId, edgeNodeId, deviceId)))
                return true;
            if (_payloadSubscriptionDictionary.Values.Any(payloadSubscriptionArguments =>
                payloadSubscriptionArguments.Match(componentType, groupId, edgeNodeId, deviceId)))
                return true;
            return false;
        }

        /// <summary>
        /// When the tracked STATE turns offline while the provider is started, re-publishes this
        /// host's online STATE through the record. Before start, nothing is published.
        /// </summary>
        private void OnApplicationStateOnlineChanged([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            if (IsStarted && !_applicationState.Online)
                NetSparkplugApplicationRecord.PublishStateOnline();
        }

        /// <summary>
        /// Provides shared dispatch for BIRTH, DATA and DEATH. The caller supplies the
        /// message-specific callback as a delegate, and null metricRecords means DEATH. Payload
        /// subscribers are served before metric subscribers, and the timestamp is converted once
        /// and used only for payloads.
        /// </summary>
        private void ProcessReceivedCallback(SparkplugComponentTypes componentType,
            ulong? sdkPayloadTimestamp,
            [NotNull] string groupId, [NotNull] string edgeNodeId, [NotNull] string deviceId,
            [CanBeNull, ItemNotNull] IReadOnlyList<NetSparkplugMetricRecord> metricRecords,
            [CanBeNull] SparkplugPayload updatedBirthPayload,
            [NotNull] Action<ISparkplugApplicationPayloadCallbacks, SparkplugPayload> payloadCallbackAction,
            [NotNull] Action<ISparkplugApplicationMetricCallbacks, string, SparkplugMetadata, SparkplugMetricData>
                metricCallbackAction)
        {
            var payloadTimestamp = NetSparkplugUtilities.DateTimeFromSdkTimestamp(sdkPayloadTimestamp);

            ProcessReceivedCallbackToPayload(componentType, payloadTimestamp, groupId, edgeNodeId, deviceId,
                metricRecords, updatedBirthPayload, payloadCallbackAction);

            ProcessReceivedCallbackToMetrics(componentType, groupId, edgeNodeId, deviceId, metricRecords,
                updatedBirthPayload, metricCallbackAction);
        }

        /// <summary>
        /// For BIRTH and DATA, records each metric name and calls every metric subscription that
        /// matches the identity, name and historical or transient flags. For DEATH, calls each
        /// matching subscription once per name previously recorded for that component, with null
        /// metadata and data, then forgets the names.
        /// </summary>
        private void ProcessReceivedCallbackToMetrics(SparkplugComponentTypes componentType,
            [NotNull] string groupId, [NotNull] string edgeNodeId, [NotNull] string deviceId,
            [CanBeNull, ItemNotNull] IReadOnlyList<NetSparkplugMetricRecord> metricRecords,
            [CanBeNull] SparkplugPayload updatedBirthPayload,
            [NotNull] Action<ISparkplugApplicationMetricCallbacks, string, SparkplugMetadata, SparkplugMetricData>
                metricCallbackAction)
        {
            var key = (componentType, groupId, edgeNodeId, deviceId);

            if (metricRecords == null)
            {
                //
                // Device DEATH
                //
                foreach (var subscriptionPair in _metricSubscriptionDictionary)
                {
                    var metricCallbacks = subscriptionPair.Key;
                    if (subscriptionPair.Value.Match(componentType, groupId, edgeNodeId, deviceId))
                    {
                        // The name set is read inside the loop over subscribers, under its own
                        // lock, before the single removal below.
                        lock (_receivedDataMetricNameSetDictionary)
                        {
                            if (_receivedDataMetricNameSetDictionary.TryGetValue(key,
                                out var metricNameHashSet))
                            {
                                foreach (var metricName in metricNameHashSet)
                                {
                                    metricCallbackAction(metricCallbacks, metricName, null, null);
                                }
                            }
                        }
                    }
                }

                // Names are removed after all matching subscribers are served.
                lock (_receivedDataMetricNameSetDictionary)
                {
                    _receivedDataMetricNameSetDictionary.Remove(key);
                }
            }
            else
            {
                //
                // Birth or Data
                //
                foreach (var sdkMetricRecord in metricRecords)
                {
                    // A record without a name is recorded and matched under the empty name.
                    var metricName = sdkMetricRecord.Name ?? "";
                    // bdSeq - relevant for Birth, only
                    if (metricName == "bdSeq")
                        continue;

                    lock (_receivedDataMetricNameSetDictionary)
                    {
                        // The set is created on first use per component and grows across BIRTH and
                        // DATA until a DEATH removes it. A name is recorded even when no
                        // subscriber wants it.
                        if (!_receivedDataMetricNameSetDictionary.TryGetValue(key, out var metricNameHashSet))
                        {
                            metricNameHashSet = new HashSet<string>();
                            _receivedDataMetricNameSetDictionary.AddNew(key, metricNameHashSet);
                        }

                        metricNameHashSet.Add(metricName);
                    }

                    foreach (var subscriptionPair in _metricSubscriptionDictionary)
                    {
                        var metricCallbacks = subscriptionPair.Key;
                        var metricSubscriptionArguments = subscriptionPair.Value;
                        // Missing historical or transient flags count as false.
                        if (metricSubscriptionArguments.Match(componentType,
                            groupId, edgeNodeId, deviceId, metricName,
                            sdkMetricRecord.IsHistorical ?? false, sdkMetricRecord.IsTransient ?? false))
                        {
                            // Without AllowUnknownMetrics, only metrics declared in the cached
                            // BIRTH are delivered, and with no cached BIRTH every metric is
                            // skipped. For a BIRTH, the caller passes that BIRTH itself, so all
                            // its metrics pass.
                            if (!metricSubscriptionArguments.AllowUnknownMetrics)
                            {
                                if (updatedBirthPayload?.Contains(metricName) != true)
                                    continue;
                            }

                            var sdkMetaData = sdkMetricRecord.MetaData;
                            // Metadata is built per subscriber from the record's SDK metadata; a
                            // record without it gets SparkplugMetadata.Null.
                            var metadata = sdkMetaData == null
                                ? SparkplugMetadata.Null
                                : NetSparkplugUtilities.MetadataFromSdkMetaDataAndMetricRecord(sdkMetaData,
                                    sdkMetricRecord, metricName);
                            var metricData = NetSparkplugUtilities.MetricDataFromMetricRecord(sdkMetricRecord);
                            metricCallbackAction(metricCallbacks, metricName, metadata,
                                metricData);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each matching payload subscription, builds or reuses a payload shaped by that
        /// subscription's settings and passes it to the callback. For DEATH no payload is built and
        /// null is passed.
        /// </summary>
        private void ProcessReceivedCallbackToPayload(
            SparkplugComponentTypes componentType,
            DateTime payloadTimestamp,
            [NotNull] string groupId,
            [NotNull] string edgeNodeId,
            [NotNull] string deviceId,
            [CanBeNull, ItemNotNull] IReadOnlyList<NetSparkplugMetricRecord> metricRecords,
            [CanBeNull] SparkplugPayload updatedBirthPayload,
            [NotNull] Action<ISparkplugApplicationPayloadCallbacks, SparkplugPayload> payloadCallbackAction)
        {
            // Memoizes built payloads by (MetricName filter, AllowUnknownMetrics,
            // DeliverCompleteDataSet), creating the dictionary only when needed. Subscribers with
            // equal settings receive the very same payload instance for one message.
            Dictionary<(string, bool, bool), SparkplugPayload> data = null;

            foreach (var subscriptionPair in _payloadSubscriptionDictionary)
            {
                var payloadCallbacks = subscriptionPair.Key;
                var payloadSubscriptionArguments = subscriptionPair.Value;
                if (payloadSubscriptionArguments.Match(componentType, groupId, edgeNodeId, deviceId))
                {
                    SparkplugPayload dataPayload = null;
                    if (metricRecords != null)
                    {
                        //
                        // Have data
                        //
                        if (data == null)
                            data = new Dictionary<(string, bool, bool), SparkplugPayload>();

                        var tuple = (payloadSubscriptionArguments.MetricName,
                            payloadSubscriptionArguments.AllowUnknownMetrics,
                            payloadSubscriptionArguments.DeliverCompleteDataSet);
                        if (!data.TryGetValue(tuple, out dataPayload))
                        {
                            // Without AllowUnknownMetrics and with no cached BIRTH, no metric is
                            // known, so an empty payload carrying only the timestamp is delivered.
                            // Otherwise records are filtered by known names (no name filter when
                            // unknown metrics are allowed) and by the topic filter. Example:
                            // filter "Temp/#", unknown metrics not allowed, BIRTH declaring
                            // "Temp/A" and "Pressure"; DATA with "Temp/A" and "Temp/B" yields only
                            // "Temp/A".
                            dataPayload = !payloadSubscriptionArguments.AllowUnknownMetrics &&
                                          updatedBirthPayload == null
                                ? new SparkplugPayload(payloadTimestamp)
                                : NetSparkplugUtilities.PayloadFromMetricRecords(
                                    payloadTimestamp,
                                    metricRecords,
                                    payloadSubscriptionArguments.AllowUnknownMetrics
                                        ? null
                                        : updatedBirthPayload?.MetricNames,
                                    payloadSubscriptionArguments.MetricName);

                            // Adds the cached BIRTH elements through WeakAddRange so the
                            // subscriber sees the whole metric set. For DATA, the cache already
                            // holds this message's current values, since it was updated before
                            // dispatch.
                            if (payloadSubscriptionArguments.DeliverCompleteDataSet && updatedBirthPayload != null)
                                dataPayload.WeakAddRange(updatedBirthPayload.PayloadElementCollection);

                            data.AddNew(tuple, dataPayload);
                        }
                    }

                    // dataPayload stays null for DEATH; the OnDeath lambdas ignore it.
                    payloadCallbackAction(payloadCallbacks, dataPayload);
                }
            }
        }

        /// <summary>
        /// Asks an edge node to republish its BIRTH by sending a node command with the rebirth
        /// control metric. It goes through PublishPayload, so the same start and connection checks
        /// apply and any failure is returned rather than thrown.
        /// </summary>
        [CanBeNull]
        private Exception PublishRebirthRequest([NotNull] string groupId, [NotNull] string edgeNodeId)
        {
            var payload = new SparkplugPayload
            {
                {"Node Control/Rebirth", SparkplugUtilities.NodeControlRebirthCommandMetricData}
            };
            return PublishPayload(new SparkplugPayloadPublicationArguments(SparkplugComponentTypes.EdgeNode,
                new SparkplugHostDescriptor(SystemDescriptor, HostId),
                groupId, edgeNodeId, "", payload));
        }
    }
}
