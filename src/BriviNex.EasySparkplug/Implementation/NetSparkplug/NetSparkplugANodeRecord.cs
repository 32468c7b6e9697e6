/*
 * Adapts a SparkplugNet Version A edge node to the shared node-record contract. Outgoing metric
 * records are converted to Kura metrics before each publish. SDK events are passed on to the
 * owning edge node provider, with their metrics wrapped as Version A metric records. HookEvents
 * and UnhookEvents attach and detach the same nine handlers, so they belong in pairs around the
 * node's lifetime. StartAsync builds and stores the SDK options before it starts the node, and
 * StopAsync clears them once stopping has finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

using SparkplugNet.Core;
using SparkplugNet.Core.Enumerations;
using SparkplugNet.Core.Node;
using SparkplugNet.VersionA.Data;
using SparkplugNet.VersionA.Payloads;
using SparkplugNet.VersionB.Data;
using SparkplugNet.VersionA;

namespace BriviNex.EasySparkplug.Implementation.NetSparkplug
{
    /// <summary>
    /// A record of a Sparkplug Node (Version A) that was created with the NetSparkplug SDK.
    /// </summary>
    internal class NetSparkplugANodeRecord : NetSparkplugNodeRecord
    {
        /// <summary>
        /// SDK node that every publish, start, stop and event subscription in this class goes
        /// through; it is assigned once, in the constructor.
        /// </summary>
        [NotNull]
        private readonly SparkplugNode _sdkSparkplugNode;

        /// <summary>
        /// The first three arguments are checked for null on their way to the base constructor,
        /// while the SDK node is stored as passed.
        /// </summary>
        public NetSparkplugANodeRecord(
            [NotNull] SparkplugConnectionDescriptor connectionDescriptor,
            [NotNull] SparkplugConnectionParameters connectionParameters,
            [NotNull] NetSparkplugEdgeNodeProvider netSparkplugEdgeNodeProvider,
            [NotNull] SparkplugNode sdkSparkplugNode
            )
            : base(
                connectionDescriptor.PassThroughNonNull(nameof(connectionDescriptor)),
                connectionParameters.PassThroughNonNull(nameof(connectionParameters)),
                netSparkplugEdgeNodeProvider.PassThroughNonNull(nameof(netSparkplugEdgeNodeProvider))
                )
        {
            _sdkSparkplugNode = sdkSparkplugNode;
        }

        /// <summary>
        /// Exposes the SDK's last session number shifted up by one, so a set followed by a get
        /// round-trips: setting 5 stores 4, and reading then yields 5.
        /// </summary>
        public override byte BirthDeathSequenceNumber
        {
            // In the default unchecked context the byte cast keeps the low eight bits, so a stored
            // value of 255 reads back as 256 cast to byte, which is 0.
            get => (byte)(_sdkSparkplugNode.LastSessionNumber + 1);
            // value - 1 is computed as int, so setting 0 stores -1, which the getter turns back
            // into 0.
            set => _sdkSparkplugNode.LastSessionNumber = (value - 1);
        }

        /// <summary>
        /// Returns null when the Version B type has no Version A counterpart or when the value
        /// cannot be converted, so callers must check the result before they use it.
        /// </summary>
        public override NetSparkplugMetricRecord CreateMetricRecord(string name, SparkplugNet.VersionB.Data.DataType dataType, object value)
        {
            // Break if the data type is not supported in Version A.
            if (!NetSparkplugUtilities.IsSdkBDateTimeSupportedInA(dataType))
                return null;

            // Convert Version B data type to Version A
            SparkplugNet.VersionA.Data.DataType sdkDataTypeA = NetSparkplugUtilities.SdkADataTypeFromSdkBDataType(dataType);

            // Try to create the metric
            KuraMetric sdkKuraMetric = NetSparkplugUtilities.SafeCreateKuraMetric(name, sdkDataTypeA, value);

            // Break if the data value cannot be converted.
            if (sdkKuraMetric is null)
                return null;

            // Create the record that wraps the SDK metric
            NetSparkplugMetricRecord netSparkplugMetricRecord = new NetSparkplugAMetricRecord(sdkKuraMetric);

            return netSparkplugMetricRecord;
        }

        /// <summary>
        /// Every subscription here is mirrored by a removal in UnhookEvents, which keeps the two
        /// lists in step.
        /// </summary>
        public override void HookEvents()
        {
            _sdkSparkplugNode.Connected += OnVersionANodeConnected;
            _sdkSparkplugNode.Connecting += OnVersionANodeConnecting;
            _sdkSparkplugNode.Disconnected += OnVersionANodeDisconnected;
            _sdkSparkplugNode.IsReadyChanged += OnVersionANodeIsReadyChanged;
            _sdkSparkplugNode.DeviceBirthPublishing += OnVersionANodeDeviceBirthPublishing;
            _sdkSparkplugNode.DeviceCommandReceived += OnVersionANodeDeviceCommandReceived;
            _sdkSparkplugNode.DeviceDeathPublishing += OnVersionANodeDeviceDeathPublishing;
            _sdkSparkplugNode.NodeCommandReceived += OnVersionANodeNodeCommandReceived;
            _sdkSparkplugNode.StatusMessageReceived += OnVersionANodeStatusMessageReceived;
        }

        /// <summary>
        /// The converted Kura metrics are materialized into a list before they are handed to the
        /// SDK's device-birth call.
        /// </summary>
        public override Task PublishDeviceBirth(IEnumerable<NetSparkplugMetricRecord> metricRecords, string deviceId)
        {
            return _sdkSparkplugNode.PublishDeviceBirthMessage(
                NetSparkplugAUtilities.KuraMetricsFromMetricRecords(metricRecords).ToList(),
                deviceId
                );
        }

        /// <summary>
        /// metricIdentificationMode is not passed on; the Version A call receives only the
        /// converted metrics and the device id.
        /// </summary>
        public override Task PublishDeviceData(IEnumerable<NetSparkplugMetricRecord> metricRecords, string deviceId, SparkplugMetricIdentificationMode metricIdentificationMode)
        {
            return _sdkSparkplugNode.PublishDeviceData(NetSparkplugAUtilities.KuraMetricsFromMetricRecords(metricRecords), deviceId);
        }

        public override Task PublishDeviceDeath(string deviceId)
        {
            return _sdkSparkplugNode.PublishDeviceDeathMessage(deviceId);
        }

        public override Task PublishNodeBirth(IEnumerable<NetSparkplugMetricRecord> metricRecords)
        {
            return _sdkSparkplugNode.PublishNodeBirth(NetSparkplugAUtilities.KuraMetricsFromMetricRecords(metricRecords));
        }

        public override Task PublishNodeData(IEnumerable<NetSparkplugMetricRecord> metricRecords, SparkplugMetricIdentificationMode metricIdentificationMode)
        {
            // Node data goes out through the SDK's PublishMetrics call, and the identification
            // mode is unused here just as it is for device data.
            return _sdkSparkplugNode.PublishMetrics(NetSparkplugAUtilities.KuraMetricsFromMetricRecords(metricRecords));
        }

        /// <summary>
        /// A failure to build the options comes back as a faulted task rather than a thrown
        /// exception, and the node is not started in that case.
        /// </summary>
        public override Task StartAsync()
        {
            // Create SDK options (using the base class)
            Exception exception = CreateSdkSparkplugNodeOptions(out var sdkSparkplugNodeOptions);
            if (exception is not null)
                return Task.FromException(exception);

            // Store it
            SdkSparkplugNodeOptions = sdkSparkplugNodeOptions;

            // Start it
            return _sdkSparkplugNode.Start(sdkSparkplugNodeOptions);
        }

        public override Task StopAsync()
        {
            // The continuation clears the stored options whether or not stopping succeeded, then
            // GetResult rethrows any stop failure so that the returned task still faults.
            return _sdkSparkplugNode.Stop().ContinueWith(stopTask =>
            {
                // Remove the stored NetSparkplug options
                SdkSparkplugNodeOptions = null;
                stopTask.GetAwaiter().GetResult();

                // The typed null gives the lambda a result type, so the continuation is a
                // Task<SparkplugNodeOptions> returned as a plain Task.
                return (SparkplugNodeOptions)null;
            });
        }

        public override void UnhookEvents()
        {
            _sdkSparkplugNode.Connected -= OnVersionANodeConnected;
            _sdkSparkplugNode.Connecting -= OnVersionANodeConnecting;
            _sdkSparkplugNode.Disconnected -= OnVersionANodeDisconnected;
            _sdkSparkplugNode.IsReadyChanged -= OnVersionANodeIsReadyChanged;
            _sdkSparkplugNode.DeviceBirthPublishing -= OnVersionANodeDeviceBirthPublishing;
            _sdkSparkplugNode.DeviceCommandReceived -= OnVersionANodeDeviceCommandReceived;
            _sdkSparkplugNode.DeviceDeathPublishing -= OnVersionANodeDeviceDeathPublishing;
            _sdkSparkplugNode.NodeCommandReceived -= OnVersionANodeNodeCommandReceived;
            _sdkSparkplugNode.StatusMessageReceived -= OnVersionANodeStatusMessageReceived;
        }

        /// <summary>
        /// The connection-state handlers forward to the provider and complete synchronously without
        /// reading the SDK event arguments.
        /// </summary>
        [NotNull]
        private Task OnVersionANodeConnected([NotNull] SparkplugBase<KuraMetric>.SparkplugEventArgs sdkSparkplugEventArgs)
        {
            NetSparkplugEdgeNodeProvider.ProcessConnectedCallback();

            return Task.CompletedTask;
        }

        [NotNull]
        private Task OnVersionANodeConnecting([NotNull] SparkplugBase<KuraMetric>.SparkplugEventArgs sdkSparkplugEventArgs)
        {
            NetSparkplugEdgeNodeProvider.ProcessConnectingCallback();

            return Task.CompletedTask;
        }

        [NotNull]
        private Task OnVersionANodeDisconnected([NotNull] SparkplugBase<KuraMetric>.ConnectionEventArgs sdkConnectionEventArgs)
        {
            // The exception taken from the SDK disconnection arguments is handed to the provider
            // along with the disconnection.
            Exception exception = GetConnectionException<KuraMetric>(sdkConnectionEventArgs);
            NetSparkplugEdgeNodeProvider.ProcessDisconnectionCallback(exception);

            return Task.CompletedTask;
        }

        [NotNull]
        private Task OnVersionANodeDeviceBirthPublishing([NotNull] SparkplugBase<KuraMetric>.DeviceBirthEventArgs sdkDeviceBirthEventArgs)
        {
            // Each SDK metric is wrapped in a Version A metric record and collected with ToList,
            // so the provider receives a materialized list rather than a lazy query over the SDK
            // metrics.
            NetSparkplugEdgeNodeProvider.ProcessDeviceBirthPublishingCallback(
                null,
                sdkDeviceBirthEventArgs.GroupIdentifier,
                sdkDeviceBirthEventArgs.EdgeNodeIdentifier,
                sdkDeviceBirthEventArgs.DeviceIdentifier,
                sdkDeviceBirthEventArgs.Metrics.Select((metric) => new NetSparkplugAMetricRecord(metric)).ToList()
                );

            return Task.CompletedTask;
        }

        [NotNull]
        private Task OnVersionANodeDeviceCommandReceived([NotNull] SparkplugNode.DeviceCommandEventArgs sdkDeviceCommandEventArgs)
        {
            NetSparkplugEdgeNodeProvider.ProcessCommandReceivedCallback(
                SparkplugComponentTypes.Device,
                null,
                sdkDeviceCommandEventArgs.GroupIdentifier,
                sdkDeviceCommandEventArgs.EdgeNodeIdentifier,
                sdkDeviceCommandEventArgs.DeviceIdentifier,
                sdkDeviceCommandEventArgs.Metrics.Select((metric) => new NetSparkplugAMetricRecord(metric)).ToList()
                );

            return Task.CompletedTask;
        }

        [NotNull]
        private Task OnVersionANodeDeviceDeathPublishing([NotNull] SparkplugBase<KuraMetric>.DeviceEventArgs sdkDeviceEventArgs)
        {
            NetSparkplugEdgeNodeProvider.ProcessDeviceDeathPublishingCallback(null, sdkDeviceEventArgs.GroupIdentifier, sdkDeviceEventArgs.EdgeNodeIdentifier, sdkDeviceEventArgs.DeviceIdentifier);

            return Task.CompletedTask;
        }

        private void OnVersionANodeIsReadyChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Reads IsReady from the sender, which the cast requires to be a SparkplugNode; any
            // other sender throws InvalidCastException.
            NetSparkplugEdgeNodeProvider.ProcessIsReadyChangedCallback(((SparkplugNode)sender).IsReady);
        }

        [NotNull]
        private Task OnVersionANodeNodeCommandReceived([NotNull] SparkplugNode.NodeCommandEventArgs sdkNodeCommandEventArgs)
        {
            // Node commands target the edge node itself, so string.Empty is passed in the device
            // id position.
            NetSparkplugEdgeNodeProvider.ProcessCommandReceivedCallback(
                SparkplugComponentTypes.EdgeNode,
                null,
                sdkNodeCommandEventArgs.GroupIdentifier,
                sdkNodeCommandEventArgs.EdgeNodeIdentifier,
                string.Empty,
                sdkNodeCommandEventArgs.Metrics.Select((metric) => new NetSparkplugAMetricRecord(metric)).ToList()
                );

            return Task.CompletedTask;
        }

        [NotNull]
        private Task OnVersionANodeStatusMessageReceived([NotNull] SparkplugBase<KuraMetric>.StatusMessageEventArgs sdkStatusMessageEventArgs)
        {
            // A null status is replaced with an empty string before it reaches the component
            // provider.
            NetSparkplugComponentProvider.ProcessStatusMessageReceivedCallback(sdkStatusMessageEventArgs.Status ?? "");

            return Task.CompletedTask;
        }
    }
}
