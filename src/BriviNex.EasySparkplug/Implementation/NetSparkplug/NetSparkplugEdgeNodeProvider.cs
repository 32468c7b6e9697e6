using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JetBrains.Annotations;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Threading.Tasks.Extensions;
using BriviNex.EasySparkplug.Engine.Implementation;
using BriviNex.EasySparkplug.Internal;

namespace BriviNex.EasySparkplug.Implementation.NetSparkplug
{
    /// <summary>
    /// Edge-node side of the Sparkplug connection, on a SparkplugNet node. Births, data and deaths are published
    /// through the node record; connection changes, readiness, host application state and commands go to
    /// <see cref="Callbacks"/>.
    /// </summary>
    internal class NetSparkplugEdgeNodeProvider : NetSparkplugComponentProvider, ISparkplugEdgeNodeProvider
    {
        [NotNull]
        private string _primaryHostId = "";

        /// <summary>
        /// Kept while no node record exists, and handed to each new record on start.
        /// </summary>
        private byte _birthDeathSequenceNumber;

        public NetSparkplugEdgeNodeProvider([NotNull] string groupId, [NotNull] string edgeNodeId,
            SparkplugVersions sparkplugVersion, [NotNull] IServiceProvider serviceProvider)
            : base(sparkplugVersion, Check.PassThroughNonNull(serviceProvider, nameof(serviceProvider)))
        {
            GroupId = Check.PassThroughNonNull(groupId, nameof(groupId));
            EdgeNodeId = Check.PassThroughNonNull(edgeNodeId, nameof(edgeNodeId));
        }

        [MustUseReturnValue]
        public override string ToString()
        {
            return "Sparkplug edge node \"" + GroupId + "/" + EdgeNodeId + "\"";
        }

        //
        // ISparkplugEdgeNodeProvider
        //

        public byte BirthDeathSequenceNumber
        {
            get
            {
                var nodeRecord = NetSparkplugNodeRecord;
                return nodeRecord?.BirthDeathSequenceNumber ?? _birthDeathSequenceNumber;
            }
            set
            {
                _birthDeathSequenceNumber = value;
                var nodeRecord = NetSparkplugNodeRecord;
                if (nodeRecord != null)
                    nodeRecord.BirthDeathSequenceNumber = value;
            }
        }

        public ISparkplugEdgeNodeCallbacks Callbacks { get; set; }

        public string EdgeNodeId { get; }

        public string GroupId { get; }

        public string PrimaryHostId
        {
            get => _primaryHostId;
            set => _primaryHostId = Check.PassThroughNonNull(value, nameof(value));
        }

        public Exception PublishData(string deviceId, SparkplugPayload payload, bool lastDataOnly,
            SparkplugMetricIdentificationMode metricIdentificationMode)
        {
            return InternalPublish("PublishData", nodeRecord =>
            {
                var metricRecords = NetSparkplugUtilities.MetricRecordsFromPayload(nodeRecord.CreateMetricRecord, payload,
                    lastDataOnly, false, false);
                // A null device ID stands for the edge node itself.
                return deviceId is null
                    ? nodeRecord.PublishNodeData(metricRecords, metricIdentificationMode)
                    : nodeRecord.PublishDeviceData(metricRecords, deviceId, metricIdentificationMode);
            });
        }

        public Exception PublishDeviceBirth(string deviceId, SparkplugPayload payload)
        {
            return InternalPublish("PublishDeviceBirth", nodeRecord => nodeRecord.PublishDeviceBirth(
                NetSparkplugUtilities.MetricRecordsFromPayload(nodeRecord.CreateMetricRecord, payload, true, true, true),
                deviceId));
        }

        public Exception PublishDeviceDeath(string deviceId)
        {
            return InternalPublish("PublishDeviceDeath", nodeRecord => nodeRecord.PublishDeviceDeath(deviceId));
        }

        public Exception PublishNodeBirth(SparkplugPayload payload)
        {
            return InternalPublish("PublishNodeBirth", nodeRecord => nodeRecord.PublishNodeBirth(
                NetSparkplugUtilities.MetricRecordsFromPayload(nodeRecord.CreateMetricRecord, payload, true, true, true)));
        }

        //
        // NetSparkplugComponentProvider
        //

        public override string EffectiveClientId =>
            NetSparkplugNodeRecord?.SdkSparkplugNodeOptions?.ClientId ?? "";

        [CanBeNull]
        protected NetSparkplugNodeRecord NetSparkplugNodeRecord
        {
            [Pure]
            get => (NetSparkplugNodeRecord)NetSparkplugComponentRecord;
        }

        protected override NetSparkplugComponentRecord CreateComponentRecord()
        {
            var connectionDescriptor = SystemDescriptor.ConnectionDescriptor;
            NetSparkplugNodeRecord nodeRecord;
            // As for the host application, Payload A is used only when A is requested without B.
            if ((SparkplugVersion & SparkplugVersions.PayloadA) != 0 &&
                (SparkplugVersion & SparkplugVersions.PayloadB) == 0)
                nodeRecord = new NetSparkplugANodeRecord(connectionDescriptor, SystemConnectionParameters, this,
                    new SparkplugANode(SdkSparkplugSpecificationVersion, this));
            else
                nodeRecord = new NetSparkplugBNodeRecord(connectionDescriptor, SystemConnectionParameters, this,
                    new SparkplugBNode(SdkSparkplugSpecificationVersion, this));
            nodeRecord.BirthDeathSequenceNumber = _birthDeathSequenceNumber;
            return nodeRecord;
        }

        protected override void OnApplicationStateMessage(bool online, DateTime timestamp)
        {
            base.OnApplicationStateMessage(online, timestamp);
            Callbacks?.OnApplicationStatePayload(online, timestamp);
        }

        protected override void OnConnectedConditionChanged(ConnectedCondition oldValue)
        {
            // The bdSeq of the session that is over is kept, for the next record.
            var nodeRecord = NetSparkplugNodeRecord;
            if (nodeRecord != null)
                _birthDeathSequenceNumber = nodeRecord.BirthDeathSequenceNumber;

            base.OnConnectedConditionChanged(oldValue);
            Callbacks?.OnConnectedConditionChanged(ConnectedCondition);
        }

        //
        // Callbacks from the node records
        //

        internal void ProcessCommandReceivedCallback(SparkplugComponentTypes componentType,
            ulong? sdkPayloadTimestamp,
            [NotNull] string groupId,
            [NotNull] string edgeNodeId,
            [NotNull] string deviceId,
            [NotNull, ItemNotNull] IReadOnlyList<NetSparkplugMetricRecord> metricRecords)
        {
            var callbacks = Callbacks;
            if (callbacks == null)
                return;

            // The whole command goes to the payload callback, and then each of its metrics to the metric callback.
            var payload = NetSparkplugUtilities.PayloadFromMetricRecords(sdkPayloadTimestamp, metricRecords, null);
            callbacks.OnCommandPayload(componentType, deviceId, payload);
            foreach (var metricRecord in metricRecords)
            {
                var metricName = metricRecord.Name ?? "";
                if (metricName == SparkplugUtilities.BirthDeathSequenceMetricName)
                    continue;
                NetSparkplugUtilities.MetricElementFromMetricRecord(metricRecord, out var metricData, out _);
                callbacks.OnCommandMetric(componentType, deviceId, metricName, metricData);
            }
        }

        /// <summary>
        /// The SDK is about to publish a device birth. The births are all started by this provider (the SDK does not
        /// republish them on reconnect), so there is nothing to add.
        /// </summary>
        internal void ProcessDeviceBirthPublishingCallback(ulong? sdkPayloadTimestamp,
            [NotNull] string groupId, [NotNull] string edgeNodeId, [NotNull] string deviceId,
            [NotNull, ItemNotNull] IReadOnlyList<NetSparkplugMetricRecord> metricRecords)
        {
        }

        /// <summary>
        /// The SDK is about to publish a device death, which this provider has started; there is nothing to add.
        /// </summary>
        internal void ProcessDeviceDeathPublishingCallback(ulong? sdkPayloadTimestamp,
            [NotNull] string groupId, [NotNull] string edgeNodeId, [NotNull] string deviceId)
        {
        }

        internal void ProcessIsReadyChangedCallback(bool isReady)
        {
            Callbacks?.OnIsReadyChanged(isReady);
        }

        //
        // Private methods
        //

        /// <summary>
        /// Performs a publishing action on the node record, once connected; returns null on success, or the error.
        /// </summary>
        [CanBeNull]
        private Exception InternalPublish([NotNull] string name, [NotNull] Func<NetSparkplugNodeRecord, Task> publishFunction)
        {
            if (!IsStarted)
                return SparkplugEngine.CreateEdgeNodeNotStartedException();

            var connectionException = WaitForConnection(SystemConnectionParameters.PublishConnectionTimeout);
            if (connectionException != null)
                return connectionException;

            var nodeRecord = NetSparkplugNodeRecord;
            if (nodeRecord == null)
                return SparkplugEngine.CreateEdgeNodeNotStartedException();

            Task task;
            try
            {
                task = publishFunction(nodeRecord);
            }
            catch (Exception exception)
            {
                return SparkplugEngine.CreateUnexpectedSdkExceptionException(exception);
            }

            var taskException = task.TryWait();
            return taskException == null ? null : SparkplugEngine.CreateExceptionFromSdkException(name, taskException);
        }
    }
}
