/*
 * Adapts a SparkplugNet version B edge node to the engine's node-record contract. Publish calls
 * convert NetSparkplugMetricRecord sequences to SDK metrics with NetSparkplugBUtilities and hand
 * them to the wrapped SparkplugNode. In the other direction, the handlers attached by HookEvents
 * turn SDK events and their metrics into NetSparkplugBMetricRecord lists and forward them to the
 * edge node provider. StartAsync builds and stores the SDK node options before starting the node,
 * and StopAsync clears them once the node has stopped. UnhookEvents removes the same nine handlers
 * that HookEvents attaches, so calling it after HookEvents detaches every one of them.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasySparkplug.Engine.Implementation;
using SparkplugNet.Core.Node;
using SparkplugNet.VersionB;
using SparkplugNet.VersionB.Data;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BriviNex.EasySparkplug.Implementation.NetSparkplug;

internal class NetSparkplugBNodeRecord : NetSparkplugNodeRecord
{
	/// <summary>
	/// The three base-class arguments go through Check.PassThroughNonNull on their way to the base
	/// constructor, and the SDK node is stored for every later call.
	/// </summary>
	public NetSparkplugBNodeRecord([NotNull] SparkplugConnectionDescriptor connectionDescriptor,
		[NotNull] SparkplugConnectionParameters connectionParameters,
		[NotNull] NetSparkplugEdgeNodeProvider netSparkplugEdgeNodeProvider, [NotNull] SparkplugNode sdkSparkplugNode)
		: base(Check.PassThroughNonNull(connectionDescriptor), Check.PassThroughNonNull(connectionParameters),
			Check.PassThroughNonNull(netSparkplugEdgeNodeProvider))
	{
		_sdkSparkplugNode = sdkSparkplugNode;
	}

	/// <summary>
	/// Exposes the SDK's last session number shifted by one. With LastSessionNumber 4 the getter
	/// yields 5, and setting 5 stores 4. In the default unchecked context the byte cast wraps, so
	/// LastSessionNumber 255 reads back as 0, and setting 0 stores -1.
	/// </summary>
	public override byte BirthDeathSequenceNumber
	{
		get => (byte)(_sdkSparkplugNode.LastSessionNumber+1);
		set => _sdkSparkplugNode.LastSessionNumber = value - 1;
	}

	/// <summary>
	/// Record creation goes through NetSparkplugBUtilities, the same helper class whose
	/// CreateMetricFromMetricRecord the publish methods use to turn records back into SDK metrics.
	/// </summary>
	public override NetSparkplugMetricRecord CreateMetricRecord(string name, DataType dataType, object value)
	{
		return NetSparkplugBUtilities.CreateMetricRecord(name, dataType, value);
	}

	/// <summary>
	/// Handlers are attached as method groups, so UnhookEvents can remove them again. Calling this
	/// twice without unhooking in between would deliver each event twice.
	/// </summary>
	public override void HookEvents()
	{
		_sdkSparkplugNode.Connected += OnVersionBNodeConnected;
		_sdkSparkplugNode.Connecting += OnVersionBNodeConnecting;
		_sdkSparkplugNode.Disconnected += OnVersionBNodeDisconnected;
		_sdkSparkplugNode.IsReadyChanged += OnVersionBNodeIsReadyChanged;
		_sdkSparkplugNode.DeviceBirthPublishing += OnVersionBNodeDeviceBirthPublishing;
		_sdkSparkplugNode.DeviceCommandReceived += OnVersionBNodeDeviceCommandReceived;
		_sdkSparkplugNode.DeviceDeathPublishing += OnVersionBNodeDeviceDeathPublishing;
		_sdkSparkplugNode.NodeCommandReceived += OnVersionBNodeNodeCommandReceived;
		_sdkSparkplugNode.StatusMessageReceived += OnVersionBNodeStatusMessageReceived;
	}

	public override Task PublishDeviceBirth(IEnumerable<NetSparkplugMetricRecord> metricRecords,
		string? deviceId)
	{
		// The converted metrics are materialized into a list before the birth call, whereas the
		// other publish methods pass a lazy Select.
		var sdkMetrics = metricRecords.Select(NetSparkplugBUtilities.CreateMetricFromMetricRecord).ToList();
		return _sdkSparkplugNode.PublishDeviceBirthMessage(sdkMetrics, deviceId!);
	}

	public override Task PublishDeviceDeath(string deviceId)
	{
		return _sdkSparkplugNode.PublishDeviceDeathMessage(deviceId!);
	}

	public override Task
		PublishNodeBirth(IEnumerable<NetSparkplugMetricRecord> metricRecords)
	{
		// The sequence stays lazy, so each record is converted only when the SDK enumerates it.
		var sdkMetrics = metricRecords.Select(NetSparkplugBUtilities.CreateMetricFromMetricRecord);
		return _sdkSparkplugNode.PublishNodeBirth(sdkMetrics);
	}

	public override Task PublishDeviceData(IEnumerable<NetSparkplugMetricRecord> metricRecords,
		string? deviceId, SparkplugMetricIdentificationMode metricIdentificationMode)
	{
		// The identification mode is set before the lazy metric sequence is built and published,
		// so it is already in place whenever the SDK enumerates the metrics.
		VersionBDynamicKnownMetricStorage.ThreadMetricIdentificationMode = metricIdentificationMode;

		var sdkMetrics = metricRecords.Select(NetSparkplugBUtilities.CreateMetricFromMetricRecord);
		return _sdkSparkplugNode.PublishDeviceData(sdkMetrics, deviceId!);
	}

	public override Task PublishNodeData(IEnumerable<NetSparkplugMetricRecord> metricRecords,
		SparkplugMetricIdentificationMode metricIdentificationMode)
	{
		// Uses the same ordering as PublishDeviceData: the mode is set before the metrics reach
		// PublishMetrics.
		VersionBDynamicKnownMetricStorage.ThreadMetricIdentificationMode = metricIdentificationMode;
		var sdkMetrics = metricRecords.Select(NetSparkplugBUtilities.CreateMetricFromMetricRecord);
		return _sdkSparkplugNode.PublishMetrics(sdkMetrics);
	}

	public override Task StartAsync()
	{
		// An error from building the options is returned as a faulted task rather than thrown, so
		// callers see it when they await.
		var exception = CreateSdkSparkplugNodeOptions(out var sdkSparkplugNodeOptions);
		if (exception != null)
		{
			return Task.FromException(exception);
		}

		// The options are stored before Start is called, so they are in place for the whole time
		// the node runs.
		SdkSparkplugNodeOptions = sdkSparkplugNodeOptions;
		return _sdkSparkplugNode.Start(sdkSparkplugNodeOptions!);
	}

	public override Task StopAsync()
	{
		// The continuation clears the stored options whether Stop succeeded or failed. GetResult
		// then rethrows any Stop exception, so the returned task faults the same way. Its null
		// result stays hidden behind the non-generic Task return type.
		return _sdkSparkplugNode.Stop()
			.ContinueWith(stopTask =>
			{
				SparkplugNodeOptions? result = null;
				SdkSparkplugNodeOptions = null;
				stopTask.GetAwaiter().GetResult();
				return result;
			});
	}

	public override void UnhookEvents()
	{
		// This list must match HookEvents; a handler left out here stays attached to the SDK node.
		_sdkSparkplugNode.Connected -= OnVersionBNodeConnected;
		_sdkSparkplugNode.Connecting -= OnVersionBNodeConnecting;
		_sdkSparkplugNode.Disconnected -= OnVersionBNodeDisconnected;
		_sdkSparkplugNode.IsReadyChanged -= OnVersionBNodeIsReadyChanged;
		_sdkSparkplugNode.DeviceBirthPublishing -= OnVersionBNodeDeviceBirthPublishing;
		_sdkSparkplugNode.DeviceCommandReceived -= OnVersionBNodeDeviceCommandReceived;
		_sdkSparkplugNode.DeviceDeathPublishing -= OnVersionBNodeDeviceDeathPublishing;
		_sdkSparkplugNode.NodeCommandReceived -= OnVersionBNodeNodeCommandReceived;
		_sdkSparkplugNode.StatusMessageReceived -= OnVersionBNodeStatusMessageReceived;
	}

	[NotNull] private Task OnVersionBNodeConnected([NotNull] SparkplugNet.Core.SparkplugBase<Metric>.SparkplugEventArgs sdkSparkplugEventArgs)
	{
		// Each SDK handler calls the provider synchronously and then returns an already completed
		// task.
		NetSparkplugEdgeNodeProvider.ProcessConnectedCallback();
		return Task.CompletedTask;
	}

	[NotNull] private Task OnVersionBNodeConnecting([NotNull] SparkplugNet.Core.SparkplugBase<Metric>.SparkplugEventArgs sdkSparkplugEventArgs)
	{
		NetSparkplugEdgeNodeProvider.ProcessConnectingCallback();
		return Task.CompletedTask;
	}

	[NotNull] private Task OnVersionBNodeDisconnected([NotNull] SparkplugNet.Core.SparkplugBase<Metric>.ConnectionEventArgs sdkConnectionEventArgs)
	{
		// GetConnectionException returns the SDK's own exception when there is one. Otherwise it
		// builds a disconnect exception from the reason's display name.
		var exception = GetConnectionException(sdkConnectionEventArgs);
		NetSparkplugEdgeNodeProvider.ProcessDisconnectionCallback(exception);
		return Task.CompletedTask;
	}

	[NotNull] private Task OnVersionBNodeDeviceBirthPublishing(
		[NotNull] SparkplugNet.Core.SparkplugBase<Metric>.DeviceBirthEventArgs sdkDeviceBirthEventArgs)
	{
		// Metrics are copied into a list of NetSparkplugBMetricRecord wrappers before the provider
		// sees them.
		NetSparkplugEdgeNodeProvider.ProcessDeviceBirthPublishingCallback(null, sdkDeviceBirthEventArgs.GroupIdentifier, sdkDeviceBirthEventArgs.EdgeNodeIdentifier, sdkDeviceBirthEventArgs.DeviceIdentifier, sdkDeviceBirthEventArgs.Metrics.Select(metric => new NetSparkplugBMetricRecord(metric)).ToList());
		return Task.CompletedTask;
	}

	[NotNull] private Task OnVersionBNodeDeviceCommandReceived([NotNull] SparkplugNode.DeviceCommandEventArgs sdkDeviceCommandEventArgs)
	{
		// Device and node commands share one provider callback and are told apart by the component
		// type passed first.
		NetSparkplugEdgeNodeProvider.ProcessCommandReceivedCallback(SparkplugComponentTypes.Device, null, sdkDeviceCommandEventArgs.GroupIdentifier, sdkDeviceCommandEventArgs.EdgeNodeIdentifier, sdkDeviceCommandEventArgs.DeviceIdentifier, sdkDeviceCommandEventArgs.Metrics.Select(metric => new NetSparkplugBMetricRecord(metric)).ToList());
		return Task.CompletedTask;
	}

	[NotNull] private Task OnVersionBNodeDeviceDeathPublishing(
		[NotNull] SparkplugNet.Core.SparkplugBase<Metric>.DeviceEventArgs sdkDeviceEventArgs)
	{
		NetSparkplugEdgeNodeProvider.ProcessDeviceDeathPublishingCallback(null, sdkDeviceEventArgs.GroupIdentifier, sdkDeviceEventArgs.EdgeNodeIdentifier, sdkDeviceEventArgs.DeviceIdentifier);
		return Task.CompletedTask;
	}

	private void OnVersionBNodeIsReadyChanged([NotNull] object sender, [NotNull] EventArgs e)
	{
		// The sender is cast to SparkplugNode and its IsReady value is forwarded; a sender of any
		// other type would throw InvalidCastException.
		NetSparkplugEdgeNodeProvider.ProcessIsReadyChangedCallback(((SparkplugNode)sender).IsReady);
	}

	[NotNull] private Task OnVersionBNodeNodeCommandReceived([NotNull] SparkplugNode.NodeCommandEventArgs sdkNodeCommandEventArgs)
	{
		// Node-level commands have no device, so an empty device identifier is passed together
		// with the EdgeNode component type.
		NetSparkplugEdgeNodeProvider.ProcessCommandReceivedCallback(SparkplugComponentTypes.EdgeNode, null, sdkNodeCommandEventArgs.GroupIdentifier, sdkNodeCommandEventArgs.EdgeNodeIdentifier, string.Empty, sdkNodeCommandEventArgs.Metrics.Select(metric => new NetSparkplugBMetricRecord(metric)).ToList());
		return Task.CompletedTask;
	}

	[NotNull] private Task OnVersionBNodeStatusMessageReceived(
		[NotNull] SparkplugNet.Core.SparkplugBase<Metric>.StatusMessageEventArgs sdkStatusMessageEventArgs)
	{
		// A null status is replaced by an empty string before it reaches the component provider.
		NetSparkplugComponentProvider.ProcessStatusMessageReceivedCallback(sdkStatusMessageEventArgs.Status ?? "");
		return Task.CompletedTask;
	}

	/// <summary>
	/// The SDK node that every publish, lifecycle call and event subscription in this record goes
	/// through.
	/// </summary>
	[NotNull] private readonly SparkplugNode _sdkSparkplugNode;
}
