/*
 * Adapts a SparkplugNet version A application to the shared application record base class. It
 * forwards the SDK's connection, birth, data, death and status events to the application provider,
 * and it passes publish, start and stop requests back to the SDK. HookEvents subscribes the
 * handlers and UnhookEvents removes the same set. StartAsync builds the SDK options and stores
 * them in SdkSparkplugApplicationOptions. StopAsync calls the SDK's Stop only while those options
 * are set, and the Disconnected handler clears them. Incoming Kura metrics are wrapped in
 * NetSparkplugAMetricRecord, and outgoing records are converted back to Kura metrics through
 * NetSparkplugAUtilities.
 */
using System.Linq;
using System.Threading.Tasks;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

using SparkplugNet.VersionA;

using SdkDataType = SparkplugNet.VersionB.Data.DataType;
using SdkSparkplugApplication = SparkplugNet.VersionA.SparkplugApplication;
using SdkKuraMetric = SparkplugNet.VersionA.Data.KuraMetric;
using SdkDeviceBirthEventArgs = SparkplugNet.Core.SparkplugBase<SparkplugNet.VersionA.Data.KuraMetric>.DeviceBirthEventArgs;
using SdkDeviceDataEventArgs = SparkplugNet.Core.Application.SparkplugApplicationBase<SparkplugNet.VersionA.Data.KuraMetric>.DeviceDataEventArgs;
using SdkDeviceEventArgs = SparkplugNet.Core.SparkplugBase<SparkplugNet.VersionA.Data.KuraMetric>.DeviceEventArgs;
using SdkConnectionEventArgs = SparkplugNet.Core.SparkplugBase<SparkplugNet.VersionA.Data.KuraMetric>.ConnectionEventArgs;
using SdkNodeBirthEventArgs = SparkplugNet.Core.SparkplugBase<SparkplugNet.VersionA.Data.KuraMetric>.NodeBirthEventArgs;
using SdkNodeDataEventArgs = SparkplugNet.Core.Application.SparkplugApplicationBase<SparkplugNet.VersionA.Data.KuraMetric>.NodeDataEventArgs;
using SdkNodeDeathEventArgs = SparkplugNet.Core.SparkplugBase<SparkplugNet.VersionA.Data.KuraMetric>.NodeDeathEventArgs;
using SdkSparkplugEventArgs = SparkplugNet.Core.SparkplugBase<SparkplugNet.VersionA.Data.KuraMetric>.SparkplugEventArgs;
using SdkStatusMessageEventArgs = SparkplugNet.Core.SparkplugBase<SparkplugNet.VersionA.Data.KuraMetric>.StatusMessageEventArgs;

namespace BriviNex.EasySparkplug.Implementation.NetSparkplug
{
    /// <summary>
    /// Each handler below calls the provider synchronously and then returns Task.CompletedTask, so
    /// the SDK's awaited event finishes as soon as the provider callback returns.
    /// </summary>
    internal class NetSparkplugAApplicationRecord : NetSparkplugApplicationRecord
    {
        #region Construction

        /// <summary>
        /// The first three arguments pass through Check.PassThroughNonNull before they reach the
        /// base constructor, and the SDK application is kept in a field for every later call.
        /// </summary>
        public NetSparkplugAApplicationRecord([NotNull] SparkplugConnectionDescriptor connectionDescriptor,
            [NotNull] SparkplugConnectionParameters connectionParameters,
            [NotNull] NetSparkplugApplicationProvider netSparkplugApplicationProvider,
            [NotNull] SdkSparkplugApplication sdkSparkplugApplication)
            : base(Check.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)),
                Check.PassThroughNonNull(connectionParameters, nameof(connectionParameters)),
                Check.PassThroughNonNull(netSparkplugApplicationProvider, nameof(netSparkplugApplicationProvider)))
        {
            this._sdkSparkplugApplication = sdkSparkplugApplication;
        }

        #endregion
        
        #region Private Fields

        /// <summary>
        /// The SDK application that all handlers are attached to and that all publish, start and
        /// stop calls go to.
        /// </summary>
        [NotNull]
        private readonly SdkSparkplugApplication _sdkSparkplugApplication;
        
        #endregion

        #region Private Methods

        /// <summary>
        /// DeathTimestamp is copied from the SDK first, so the record already holds the current
        /// value when ProcessConnectedCallback runs.
        /// </summary>
        [NotNull]
        private Task OnApplicationVersionAConnected([NotNull] SdkSparkplugEventArgs sdkSparkplugEventArgs)
        {
            this.DeathTimestamp = this._sdkSparkplugApplication.DeathTimestamp;
            this.NetSparkplugApplicationProvider.ProcessConnectedCallback();
            return Task.CompletedTask;
        }

        /// <summary>
        /// The event arguments are not read; only the connecting state is reported to the provider.
        /// </summary>
        [NotNull]
        private Task OnApplicationVersionAConnecting([NotNull] SdkSparkplugEventArgs sdkSparkplugEventArgs)
        {
            this.NetSparkplugApplicationProvider.ProcessConnectingCallback();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Every Kura metric in the birth message is wrapped in NetSparkplugAMetricRecord. ToList
        /// materialises the wrappers before the call, so the provider receives a list rather than a
        /// query that would create new wrappers on each enumeration. Every handler here passes null
        /// as the second argument.
        /// </summary>
        [NotNull]
        private Task OnApplicationVersionADeviceBirthReceived([NotNull] SdkDeviceBirthEventArgs sdkDeviceBirthEventArgs)
        {
            this.NetSparkplugApplicationProvider.ProcessBirthReceivedCallback(SparkplugComponentTypes.Device, null,
                sdkDeviceBirthEventArgs.GroupIdentifier, sdkDeviceBirthEventArgs.EdgeNodeIdentifier,
                sdkDeviceBirthEventArgs.DeviceIdentifier,
                sdkDeviceBirthEventArgs.Metrics.Select(metric => new NetSparkplugAMetricRecord(metric)).ToList());
            return Task.CompletedTask;
        }

        /// <summary>
        /// Uses the same metric wrapping as the device birth handler, but the result is routed to
        /// ProcessDataReceivedCallback.
        /// </summary>
        [NotNull]
        private Task OnApplicationVersionADeviceDataReceived([NotNull] SdkDeviceDataEventArgs sdkDeviceDataEventArgs)
        {
            this.NetSparkplugApplicationProvider.ProcessDataReceivedCallback(SparkplugComponentTypes.Device, null,
                sdkDeviceDataEventArgs.GroupIdentifier, sdkDeviceDataEventArgs.EdgeNodeIdentifier,
                sdkDeviceDataEventArgs.DeviceIdentifier,
                sdkDeviceDataEventArgs.Metrics.Select(metric => new NetSparkplugAMetricRecord(metric)).ToList());
            return Task.CompletedTask;
        }

        /// <summary>
        /// A death carries no metrics, so only the group, edge node and device identifiers are
        /// passed on.
        /// </summary>
        [NotNull]
        private Task OnApplicationVersionADeviceDeathReceived([NotNull] SdkDeviceEventArgs sdkDeviceDeathEventArgs)
        {
            this.NetSparkplugApplicationProvider.ProcessDeathReceivedCallback(SparkplugComponentTypes.Device, null,
                sdkDeviceDeathEventArgs.GroupIdentifier, sdkDeviceDeathEventArgs.EdgeNodeIdentifier,
                sdkDeviceDeathEventArgs.DeviceIdentifier);
            return Task.CompletedTask;
        }

        /// <summary>
        /// The exception comes from the base class's GetConnectionException and may be null. The
        /// options are cleared after the provider is notified, so a later StopAsync does not call
        /// the SDK's Stop on a connection that is already down.
        /// </summary>
        [NotNull]
        private Task OnApplicationVersionADisconnected([NotNull] SdkConnectionEventArgs sdkConnectionEventArgs)
        {
            var exception = this.GetConnectionException(sdkConnectionEventArgs);
            this.NetSparkplugApplicationProvider.ProcessDisconnectionCallback(exception);
            this.SdkSparkplugApplicationOptions = null;
            return Task.CompletedTask;
        }
        
        /// <summary>
        /// Edge node events have no device, so string.Empty is passed in the device identifier
        /// position. This lets the provider tell node messages from device messages together with
        /// SparkplugComponentTypes.EdgeNode.
        /// </summary>
        [NotNull]
        private Task OnApplicationVersionANodeBirthReceived([NotNull] SdkNodeBirthEventArgs sdkNodeBirthEventArgs)
        {
            this.NetSparkplugApplicationProvider.ProcessBirthReceivedCallback(SparkplugComponentTypes.EdgeNode, null,
                sdkNodeBirthEventArgs.GroupIdentifier, sdkNodeBirthEventArgs.EdgeNodeIdentifier, string.Empty,
                sdkNodeBirthEventArgs.Metrics.Select(metric => new NetSparkplugAMetricRecord(metric)).ToList());
            return Task.CompletedTask;
        }

        /// <summary>
        /// Follows the node birth handler, with string.Empty as the device identifier and wrapped
        /// metrics routed to the data callback.
        /// </summary>
        [NotNull]
        private Task OnApplicationVersionANodeDataReceived([NotNull] SdkNodeDataEventArgs sdkNodeDataEventArgs)
        {
            this.NetSparkplugApplicationProvider.ProcessDataReceivedCallback(SparkplugComponentTypes.EdgeNode, null,
                sdkNodeDataEventArgs.GroupIdentifier, sdkNodeDataEventArgs.EdgeNodeIdentifier, string.Empty,
                sdkNodeDataEventArgs.Metrics.Select(metric => new NetSparkplugAMetricRecord(metric)).ToList());
            return Task.CompletedTask;
        }

        /// <summary>
        /// Only the group and edge node identifiers are passed, with string.Empty as the device
        /// identifier.
        /// </summary>
        [NotNull]
        private Task OnApplicationVersionANodeDeathReceived([NotNull] SdkNodeDeathEventArgs sdkNodeDeathEventArgs)
        {
            this.NetSparkplugApplicationProvider.ProcessDeathReceivedCallback(SparkplugComponentTypes.EdgeNode, null,
                sdkNodeDeathEventArgs.GroupIdentifier, sdkNodeDeathEventArgs.EdgeNodeIdentifier, string.Empty);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Unlike the other handlers, this one reports to NetSparkplugComponentProvider, and a null
        /// Status is replaced with an empty string before the call.
        /// </summary>
        [NotNull]
        private Task OnApplicationVersionAStatusMessageReceived([NotNull] SdkStatusMessageEventArgs sdkStatusMessageEventArgs)
        {
            this.NetSparkplugComponentProvider.ProcessStatusMessageReceivedCallback(sdkStatusMessageEventArgs.Status ?? "");
            return Task.CompletedTask;
        }

        #endregion

        #region Overriden Members

        /// <summary>
        /// Delegates to the version A utilities; the dataType parameter uses the version B enum,
        /// the same type that metric records expose.
        /// </summary>
        public override NetSparkplugMetricRecord CreateMetricRecord(string name, SdkDataType dataType, object value)
        {
            return NetSparkplugAUtilities.CreateMetricRecord(name, dataType, value);
        }

        /// <summary>
        /// Subscribes all ten handlers. A C# event adds a second subscription on each +=, so every
        /// HookEvents call needs to be matched by exactly one UnhookEvents call.
        /// </summary>
        public override void HookEvents()
        {
            this._sdkSparkplugApplication.Connected += this.OnApplicationVersionAConnected;
            this._sdkSparkplugApplication.Connecting += this.OnApplicationVersionAConnecting;
            this._sdkSparkplugApplication.Disconnected += this.OnApplicationVersionADisconnected;
            this._sdkSparkplugApplication.DeviceBirthReceived += this.OnApplicationVersionADeviceBirthReceived;
            this._sdkSparkplugApplication.DeviceDataReceived += this.OnApplicationVersionADeviceDataReceived;
            this._sdkSparkplugApplication.DeviceDeathReceived += this.OnApplicationVersionADeviceDeathReceived;
            this._sdkSparkplugApplication.NodeBirthReceived += this.OnApplicationVersionANodeBirthReceived;
            this._sdkSparkplugApplication.NodeDataReceived += this.OnApplicationVersionANodeDataReceived;
            this._sdkSparkplugApplication.NodeDeathReceived += this.OnApplicationVersionANodeDeathReceived;
            this._sdkSparkplugApplication.StatusMessageReceived += this.OnApplicationVersionAStatusMessageReceived;
        }

        /// <summary>
        /// The generic metric records are converted into Kura metrics by NetSparkplugAUtilities
        /// before they are handed to the SDK with the target group, edge node and device.
        /// </summary>
        public override Task PublishDeviceCommand(global::System.Collections.Generic.IEnumerable<NetSparkplugMetricRecord> metricRecords,
            string groupId, string edgeNodeId, string deviceId,
            SparkplugMetricIdentificationMode metricIdentificationMode)
        {
            return this._sdkSparkplugApplication
                .PublishDeviceCommand(NetSparkplugAUtilities.KuraMetricsFromMetricRecords(metricRecords), groupId, edgeNodeId, deviceId);
        }                                                

        /// <summary>
        /// Uses the same conversion as PublishDeviceCommand, addressed to an edge node with no
        /// device identifier.
        /// </summary>
        public override Task PublishNodeCommand(global::System.Collections.Generic.IEnumerable<NetSparkplugMetricRecord> metricRecords,
            string groupId, string edgeNodeId, SparkplugMetricIdentificationMode metricIdentificationMode)
        {
            return this._sdkSparkplugApplication
                .PublishNodeCommand(NetSparkplugAUtilities.KuraMetricsFromMetricRecords(metricRecords), groupId, edgeNodeId);
        }

        /// <summary>
        /// Online state is published through the SDK's PublishInternal method.
        /// </summary>
        public override Task PublishStateOnline()
        {
            return this._sdkSparkplugApplication.PublishInternal();
        }

        /// <summary>
        /// CreateSdkSparkplugApplicationOptions reports failure by returning an exception rather
        /// than throwing it. In that case the method returns a faulted task, and the options
        /// property is left unchanged.
        /// </summary>
        public override Task StartAsync()
        {
            var exception =
                this.CreateSdkSparkplugApplicationOptions(out SparkplugNet.Core.Application.SparkplugApplicationOptions sdkSparkplugApplicationOptions);
            if (exception != null)
            {
                return Task.FromException(exception);
            }
            // The options are stored before Start is called, and this stored value is what lets
            // StopAsync know that a start was attempted.
            this.SdkSparkplugApplicationOptions = sdkSparkplugApplicationOptions;
            return this._sdkSparkplugApplication.Start(sdkSparkplugApplicationOptions);
        }

        /// <summary>
        /// Returns a completed task without calling the SDK when no start is recorded, which covers
        /// the cases before StartAsync and after a disconnect.
        /// </summary>
        public override Task StopAsync()
        {
            return this.SdkSparkplugApplicationOptions != null ? this._sdkSparkplugApplication.Stop() : Task.CompletedTask;
        }

        /// <summary>
        /// Removes the same ten handlers that HookEvents adds, using the same method groups so each
        /// removal matches its subscription.
        /// </summary>
        public override void UnhookEvents()
        {
            this._sdkSparkplugApplication.Connected -= this.OnApplicationVersionAConnected;
            this._sdkSparkplugApplication.Connecting -= this.OnApplicationVersionAConnecting;
            this._sdkSparkplugApplication.Disconnected -= this.OnApplicationVersionADisconnected;
            this._sdkSparkplugApplication.DeviceBirthReceived -= this.OnApplicationVersionADeviceBirthReceived;
            this._sdkSparkplugApplication.DeviceDataReceived -= this.OnApplicationVersionADeviceDataReceived;
            this._sdkSparkplugApplication.DeviceDeathReceived -= this.OnApplicationVersionADeviceDeathReceived;
            this._sdkSparkplugApplication.NodeBirthReceived -= this.OnApplicationVersionANodeBirthReceived;
            this._sdkSparkplugApplication.NodeDataReceived -= this.OnApplicationVersionANodeDataReceived;
            this._sdkSparkplugApplication.NodeDeathReceived -= this.OnApplicationVersionANodeDeathReceived;
            this._sdkSparkplugApplication.StatusMessageReceived -= this.OnApplicationVersionAStatusMessageReceived;
        }

        #endregion
    }
}
