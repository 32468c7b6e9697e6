/*
 * Adapts one Sparkplug B SDK application object to the version-neutral application record. It
 * starts and stops that object, publishes node and device commands, and relays its connection,
 * birth, data, death and status events to callbacks on NetSparkplugApplicationProvider. HookEvents
 * and UnhookEvents attach and detach the same ten handlers, so they belong in pairs. StartAsync
 * stores the options it built in SdkSparkplugApplicationOptions. StopAsync reaches the SDK only
 * while that property is set, and the Disconnected handler clears it. Incoming SDK metrics become
 * NetSparkplugBMetricRecord lists, and outgoing records are turned into SDK metrics through
 * NetSparkplugBUtilities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using JetBrains.Annotations;


// ReSharper disable once RedundantUsingDirective
using BriviNex.BaseLib.Diagnostics;

using SparkplugNet.Core;
using SparkplugNet.Core.Application;
using SparkplugNet.Core.Data;
using SparkplugNet.VersionB;
using SparkplugNet.VersionB.Data;

#pragma warning disable IDE1006 // Naming rule violation: These words must begin with upper case characters

namespace BriviNex.EasySparkplug.Implementation.NetSparkplug
{
    /// <summary>
    /// Sparkplug B specialisation: the base class holds the descriptor, parameters and provider,
    /// and this class adds the SDK application that does the protocol work.
    /// </summary>
    internal class NetSparkplugBApplicationRecord : NetSparkplugApplicationRecord
    {
        #region Construction

        /// <summary>
        /// Base constructor arguments are null-checked before the base constructor runs; the SDK
        /// application is stored as passed.
        /// </summary>
        public NetSparkplugBApplicationRecord(
            [NotNull] SparkplugConnectionDescriptor connectionDescriptor,
            [NotNull] SparkplugConnectionParameters connectionParameters,
            [NotNull] NetSparkplugApplicationProvider netSparkplugApplicationProvider,
            [NotNull] SparkplugApplication sdkSparkplugApplication)
            : base(Check.PassThroughNonNull(connectionDescriptor, nameof(connectionDescriptor)),
                Check.PassThroughNonNull(connectionParameters, nameof(connectionParameters)),
                Check.PassThroughNonNull(netSparkplugApplicationProvider, nameof(netSparkplugApplicationProvider)))
        {
            _sdkSparkplugApplication = sdkSparkplugApplication;
        }

        #endregion

        #region Overridable Methods

        
        /// <summary>
        /// Delegates to NetSparkplugBUtilities, so callers of the base class can build records
        /// without referring to Sparkplug B types.
        /// </summary>
        public override NetSparkplugMetricRecord CreateMetricRecord(string name, DataType dataType, object value)
        {
            return NetSparkplugBUtilities.CreateMetricRecord(name, dataType, value);
        }

        
        /// <summary>
        /// Calling this twice subscribes each handler twice, and every SDK event would then reach
        /// the provider twice; UnhookEvents must mirror this list.
        /// </summary>
        public override void HookEvents()
        {
            _sdkSparkplugApplication.Connected += OnApplicationVersionBConnected;
            _sdkSparkplugApplication.Connecting += OnApplicationVersionBConnecting;
            _sdkSparkplugApplication.Disconnected += OnApplicationVersionBDisconnected;
            _sdkSparkplugApplication.DeviceBirthReceived += OnApplicationVersionBDeviceBirthReceived;
            _sdkSparkplugApplication.DeviceDataReceived += OnApplicationVersionBDeviceDataReceived;
            _sdkSparkplugApplication.DeviceDeathReceived += OnApplicationVersionBDeviceDeathReceived;
            _sdkSparkplugApplication.NodeBirthReceived += OnApplicationVersionBNodeBirthReceived;
            _sdkSparkplugApplication.NodeDataReceived += OnApplicationVersionBNodeDataReceived;
            _sdkSparkplugApplication.NodeDeathReceived += OnApplicationVersionBNodeDeathReceived;
            _sdkSparkplugApplication.StatusMessageReceived += OnApplicationVersionBStatusMessageReceived;
        }


        public override Task PublishDeviceCommand(
                IEnumerable<NetSparkplugMetricRecord> metricRecords,
                string groupId, string edgeNodeId, string deviceId,
                SparkplugMetricIdentificationMode metricIdentificationMode)
        {
            // The identification mode is set on VersionBDynamicKnownMetricStorage before the SDK
            // call. The Select is lazy, so records become SDK metrics only when the SDK enumerates
            // the sequence.
            VersionBDynamicKnownMetricStorage.ThreadMetricIdentificationMode = metricIdentificationMode;
            return _sdkSparkplugApplication.PublishDeviceCommand(
                metricRecords.Select(NetSparkplugBUtilities.CreateMetricFromMetricRecord), groupId, edgeNodeId, deviceId);
        }


        /// <summary>
        /// Same as PublishDeviceCommand but addressed to an edge node, with no device identifier.
        /// </summary>
        public override Task PublishNodeCommand(
            IEnumerable<NetSparkplugMetricRecord> metricRecords,
            string groupId, string edgeNodeId,
            SparkplugMetricIdentificationMode metricIdentificationMode)
        {
            // Set before the lazy conversion of records to SDK metrics, as in
            // PublishDeviceCommand.
            VersionBDynamicKnownMetricStorage.ThreadMetricIdentificationMode = metricIdentificationMode;
            return _sdkSparkplugApplication.PublishNodeCommand(
                metricRecords.Select(NetSparkplugBUtilities.CreateMetricFromMetricRecord), groupId,
                edgeNodeId);
        }

        
        /// <summary>
        /// Completes with whatever task the SDK's PublishInternal returns.
        /// </summary>
        public override Task PublishStateOnline()
        {
            return _sdkSparkplugApplication.PublishInternal();
        }

        
        public override Task StartAsync()
        {
            // Option building reports problems by returning an exception rather than throwing. A
            // non-null result yields a faulted task, and SdkSparkplugApplicationOptions is left as
            // it was.
            Exception exception =
                CreateSdkSparkplugApplicationOptions(out SparkplugApplicationOptions sdkceApplicationOptions);
            if (exception != null)
            {
                return Task.FromException(exception);
            }

            // Stored before Start so that StopAsync can later tell a started application from one
            // never started.
            SdkSparkplugApplicationOptions = sdkceApplicationOptions;
            return _sdkSparkplugApplication.Start(sdkceApplicationOptions);
        }


        public override Task StopAsync()
        {
            // Null means StartAsync never got past option building, or a disconnection already
            // cleared the options; in both cases no SDK call is made and a completed task is
            // returned.
            if (SdkSparkplugApplicationOptions != null)
            {
                return _sdkSparkplugApplication.Stop();
            }

            return Task.CompletedTask;
        }


        /// <summary>
        /// Removes exactly the handlers added by HookEvents; removing a handler that is not
        /// attached has no effect on a C# event.
        /// </summary>
        public override void UnhookEvents()
        {
            _sdkSparkplugApplication.Connected -= OnApplicationVersionBConnected;
            _sdkSparkplugApplication.Connecting -= OnApplicationVersionBConnecting;
            _sdkSparkplugApplication.Disconnected -= OnApplicationVersionBDisconnected;
            _sdkSparkplugApplication.DeviceBirthReceived -= OnApplicationVersionBDeviceBirthReceived;
            _sdkSparkplugApplication.DeviceDataReceived -= OnApplicationVersionBDeviceDataReceived;
            _sdkSparkplugApplication.DeviceDeathReceived -= OnApplicationVersionBDeviceDeathReceived;
            _sdkSparkplugApplication.NodeBirthReceived -= OnApplicationVersionBNodeBirthReceived;
            _sdkSparkplugApplication.NodeDataReceived -= OnApplicationVersionBNodeDataReceived;
            _sdkSparkplugApplication.NodeDeathReceived -= OnApplicationVersionBNodeDeathReceived;
            _sdkSparkplugApplication.StatusMessageReceived -= OnApplicationVersionBStatusMessageReceived;
        }

        #endregion

        #region Event Handling

        [NotNull]
        private Task OnApplicationVersionBConnected(
            [NotNull] SparkplugBase<Metric>.SparkplugEventArgs sdkSparkplugEventArgs)
        {
            // The SDK's death timestamp is copied before the provider is notified, so the
            // connected callback can already read it.
            DeathTimestamp = _sdkSparkplugApplication.DeathTimestamp;

            NetSparkplugApplicationProvider.ProcessConnectedCallback();

            return Task.CompletedTask;
        }


        [NotNull]
        private Task OnApplicationVersionBConnecting(
            [NotNull] SparkplugBase<Metric>.SparkplugEventArgs sdkSparkplugEventArgs)
        {
            // Only forwards the notification; no record state changes while connecting.
            NetSparkplugApplicationProvider.ProcessConnectingCallback();

            return Task.CompletedTask;
        }


        [NotNull]
        private Task OnApplicationVersionBDeviceBirthReceived(
            [NotNull] SparkplugBase<Metric>.DeviceBirthEventArgs sdkDeviceBirthEventArgs)
        {
            // Device-level birth. The metrics are wrapped and materialised with ToList, so the
            // provider receives a finished list rather than a lazy sequence over the SDK's
            // metrics.
            NetSparkplugApplicationProvider.ProcessBirthReceivedCallback(SparkplugComponentTypes.Device, null,
                sdkDeviceBirthEventArgs.GroupIdentifier,
                sdkDeviceBirthEventArgs.EdgeNodeIdentifier, sdkDeviceBirthEventArgs.DeviceIdentifier,
                sdkDeviceBirthEventArgs.Metrics.Select(metric => new NetSparkplugBMetricRecord(metric)).ToList());
            return Task.CompletedTask;
        }


        [NotNull]
        private Task OnApplicationVersionBDeviceDataReceived(
            [NotNull] SparkplugApplicationBase<Metric>.DeviceDataEventArgs sdkDeviceDataEventArgs)
        {
            // Device data goes through the same wrapping as births, one NetSparkplugBMetricRecord
            // per SDK metric.
            NetSparkplugApplicationProvider.ProcessDataReceivedCallback(SparkplugComponentTypes.Device, null,
                sdkDeviceDataEventArgs.GroupIdentifier,
                sdkDeviceDataEventArgs.EdgeNodeIdentifier, sdkDeviceDataEventArgs.DeviceIdentifier,
                sdkDeviceDataEventArgs.Metrics.Select(metric => new NetSparkplugBMetricRecord(metric)).ToList());
            return Task.CompletedTask;
        }


        [NotNull]
        private Task OnApplicationVersionBDeviceDeathReceived(
            [NotNull] SparkplugBase<Metric>.DeviceEventArgs sdkDeviceDeathEventArgs)
        {
            // Device death carries no metrics, only the identifying group, edge node and device.
            NetSparkplugApplicationProvider.ProcessDeathReceivedCallback(SparkplugComponentTypes.Device, null,
                sdkDeviceDeathEventArgs.GroupIdentifier, sdkDeviceDeathEventArgs.EdgeNodeIdentifier,
                sdkDeviceDeathEventArgs.DeviceIdentifier);
            return Task.CompletedTask;
        }


        [NotNull]
        private Task OnApplicationVersionBDisconnected(
            [NotNull] SparkplugBase<Metric>.ConnectionEventArgs sdkConnectionEventArgs)
        {
            // GetConnectionException derives the exception, if any, from the SDK's connection
            // arguments, and the provider receives it with the disconnection.
            var exception = GetConnectionException(sdkConnectionEventArgs);
            NetSparkplugApplicationProvider.ProcessDisconnectionCallback(exception);

            // Clear used options
            SdkSparkplugApplicationOptions = null;

            return Task.CompletedTask;
        }


        [NotNull]
        private Task OnApplicationVersionBNodeBirthReceived(
            [NotNull] SparkplugBase<Metric>.NodeBirthEventArgs sdkNodeBirthEventArgs)
        {
            // Edge node messages have no device, so string.Empty is passed as the device
            // identifier.
            NetSparkplugApplicationProvider.ProcessBirthReceivedCallback(SparkplugComponentTypes.EdgeNode,
                null, sdkNodeBirthEventArgs.GroupIdentifier,
                sdkNodeBirthEventArgs.EdgeNodeIdentifier, string.Empty,
                sdkNodeBirthEventArgs.Metrics.Select(metric => new NetSparkplugBMetricRecord(metric)).ToList());
            return Task.CompletedTask;
        }


        [NotNull]
        private Task OnApplicationVersionBNodeDataReceived(
            [NotNull] SparkplugApplicationBase<Metric>.NodeDataEventArgs sdkNodeDataEventArgs)
        {
            // Node data, with string.Empty standing in for the device identifier as in node birth.
            NetSparkplugApplicationProvider.ProcessDataReceivedCallback(SparkplugComponentTypes.EdgeNode, null,
                sdkNodeDataEventArgs.GroupIdentifier,
                sdkNodeDataEventArgs.EdgeNodeIdentifier, string.Empty,
                sdkNodeDataEventArgs.Metrics.Select(metric => new NetSparkplugBMetricRecord(metric)).ToList());
            return Task.CompletedTask;
        }


        [NotNull]
        private Task OnApplicationVersionBNodeDeathReceived(
            [NotNull] SparkplugBase<Metric>.NodeDeathEventArgs sdkNodeDeathEventArgs)
        {
            // Node death reports only group and edge node, with string.Empty for the device.
            NetSparkplugApplicationProvider.ProcessDeathReceivedCallback(SparkplugComponentTypes.EdgeNode, null,
                sdkNodeDeathEventArgs.GroupIdentifier,
                sdkNodeDeathEventArgs.EdgeNodeIdentifier, string.Empty);
            return Task.CompletedTask;
        }


        [NotNull]
        private Task OnApplicationVersionBStatusMessageReceived(
            [NotNull] SparkplugBase<Metric>.StatusMessageEventArgs sdkStatusMessageEventArgs)
        {
            // Unlike the other handlers, this one goes through NetSparkplugComponentProvider. A
            // null status is replaced by an empty string, so the callback never receives null.
            NetSparkplugComponentProvider.ProcessStatusMessageReceivedCallback(sdkStatusMessageEventArgs.Status ?? "");
            return Task.CompletedTask;
        }

        #endregion

        #region Private Instance Fields

        /// <summary>
        /// The SDK application that owns the connection; every start, stop, publish and event
        /// subscription goes through this instance.
        /// </summary>
        [NotNull]
        private readonly SparkplugApplication _sdkSparkplugApplication;

        #endregion
    }
}
