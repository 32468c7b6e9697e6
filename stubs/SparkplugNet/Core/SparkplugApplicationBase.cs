// Stand-in for SparkplugNet: the host application. It subscribes to all messages of its Sparkplug namespace and to its
// own STATE topic, raises the birth, data and death events of nodes and devices, and sends NCMD/DCMD. As a primary
// host it connects with an OFFLINE state as last will and publishes its ONLINE state (retained) once connected.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MQTTnet;
using MQTTnet.Client;
using MQTTnet.Protocol;
using SparkplugNet.Core.Data;
using SparkplugNet.Core.Enumerations;
using SparkplugNet.Core.Interfaces;

namespace SparkplugNet.Core.Application
{
	public class SparkplugApplicationOptions : SparkplugBaseOptions
	{
		public SparkplugApplicationOptions(string brokerAddress, int port, string clientId, string userName, string password,
			string scadaHostIdentifier, TimeSpan reconnectInterval, SparkplugMqttProtocolVersion mqttProtocolVersion,
			MqttClientTlsOptions mqttTlsOptions, MqttClientWebSocketOptions webSocketParameters, bool isPrimaryApplication,
			CancellationToken? cancellationToken = null)
			: base(brokerAddress, port, clientId, userName, password, scadaHostIdentifier, reconnectInterval, mqttProtocolVersion,
				mqttTlsOptions, webSocketParameters, cancellationToken)
		{
			IsPrimaryApplication = isPrimaryApplication;
		}

		/// <summary>A primary host application announces its state on its STATE topic.</summary>
		public bool IsPrimaryApplication { get; set; }
	}

	public abstract class SparkplugApplicationBase<T> : SparkplugBase<T>
		where T : IMetric, new()
	{
		internal SparkplugApplicationBase(IEnumerable<T> knownMetrics, SparkplugSpecificationVersion specificationVersion,
			Func<IEnumerable<T>, KnownMetricStorage> knownMetricsStorageFactory, PayloadFormat<T> format)
			: base(knownMetrics, specificationVersion, knownMetricsStorageFactory, format)
		{
		}

		public event Func<NodeBirthEventArgs, Task> NodeBirthReceived;

		public event Func<NodeDataEventArgs, Task> NodeDataReceived;

		public event Func<NodeDeathEventArgs, Task> NodeDeathReceived;

		public event Func<DeviceBirthEventArgs, Task> DeviceBirthReceived;

		public event Func<DeviceDataEventArgs, Task> DeviceDataReceived;

		public event Func<DeviceEventArgs, Task> DeviceDeathReceived;

		public SparkplugApplicationOptions ApplicationOptions { get; private set; }

		/// <summary>The UTC time of the last connect: the timestamp of the OFFLINE will and of the ONLINE state that follows it.</summary>
		public DateTime DeathTimestamp { get; private set; }

		public Task Start(SparkplugApplicationOptions applicationOptions)
		{
			if (applicationOptions == null)
				throw new ArgumentNullException(nameof(applicationOptions));
			if (string.IsNullOrEmpty(applicationOptions.ScadaHostIdentifier))
				throw new ArgumentException("The host application needs a host identifier.", nameof(applicationOptions));
			ApplicationOptions = applicationOptions;
			return StartInternal(applicationOptions);
		}

		public async Task PublishNodeCommand(IEnumerable<T> metrics, string groupIdentifier, string edgeNodeIdentifier)
		{
			var filtered = Filter(metrics, groupIdentifier, edgeNodeIdentifier, null, SparkplugMessageType.NodeCommand);
			await PublishAsync(Topic(groupIdentifier, "NCMD", edgeNodeIdentifier, null), CreatePayload(filtered, null).ToMessageBytes(),
				false, MqttQualityOfServiceLevel.AtMostOnce).ConfigureAwait(false);
		}

		public async Task PublishDeviceCommand(IEnumerable<T> metrics, string groupIdentifier, string edgeNodeIdentifier,
			string deviceIdentifier)
		{
			var filtered = Filter(metrics, groupIdentifier, edgeNodeIdentifier, deviceIdentifier, SparkplugMessageType.DeviceCommand);
			await PublishAsync(Topic(groupIdentifier, "DCMD", edgeNodeIdentifier, deviceIdentifier),
				CreatePayload(filtered, null).ToMessageBytes(), false, MqttQualityOfServiceLevel.AtMostOnce).ConfigureAwait(false);
		}

		/// <summary>Publishes the ONLINE state of this host application (retained), with the timestamp of its will.</summary>
		public Task PublishInternal()
			=> PublishAsync(StateTopic(ApplicationOptions.ScadaHostIdentifier), StatePayload(true, DeathTimestamp), true,
				MqttQualityOfServiceLevel.AtLeastOnce);

		private protected override void AddWill(MqttClientOptionsBuilder builder)
		{
			DeathTimestamp = DateTime.UtcNow;
			if (ApplicationOptions.IsPrimaryApplication)
			{
				builder.WithWillTopic(StateTopic(ApplicationOptions.ScadaHostIdentifier))
					.WithWillPayload(StatePayload(false, DeathTimestamp))
					.WithWillQualityOfServiceLevel(MqttQualityOfServiceLevel.AtLeastOnce)
					.WithWillRetain();
			}
		}

		private protected override async Task OnConnectedAsync(IMqttClient client, bool reconnect)
		{
			await client.SubscribeAsync(Format.NamespaceText + "/#", MqttQualityOfServiceLevel.AtLeastOnce).ConfigureAwait(false);
			await client.SubscribeAsync(StateTopic(ApplicationOptions.ScadaHostIdentifier), MqttQualityOfServiceLevel.AtLeastOnce)
				.ConfigureAwait(false);
			if (ApplicationOptions.IsPrimaryApplication)
				await PublishInternal().ConfigureAwait(false);
		}

		private protected override async Task OnMessageReceivedAsync(MqttApplicationMessage applicationMessage)
		{
			var topic = applicationMessage.Topic;
			if (topic == StateTopic(ApplicationOptions.ScadaHostIdentifier))
			{
				await RaiseStatusMessageReceivedAsync(Encoding.UTF8.GetString(applicationMessage.Payload ?? Array.Empty<byte>()))
					.ConfigureAwait(false);
				return;
			}
			var levels = topic.Split('/');
			if (levels.Length < 4 || levels.Length > 5 || levels[0] != Format.NamespaceText)
				return;
			var payload = PayloadBase<T>.FromMessageBytes(applicationMessage.Payload);
			if (payload == null)
				return;
			string group = levels[1], node = levels[3], device = levels.Length == 5 ? levels[4] : null;
			switch (levels[2])
			{
				case "NBIRTH" when device == null:
					await RaiseAsync(NodeBirthReceived, new NodeBirthEventArgs(this, group, node,
						Filter(payload.Metrics, group, node, null, SparkplugMessageType.NodeBirth))).ConfigureAwait(false);
					break;
				case "NDATA" when device == null:
					await RaiseAsync(NodeDataReceived, new NodeDataEventArgs(this, group, node,
						Filter(payload.Metrics, group, node, null, SparkplugMessageType.NodeData))).ConfigureAwait(false);
					break;
				case "NDEATH" when device == null:
					Filter(payload.Metrics, group, node, null, SparkplugMessageType.NodeDeath);
					await RaiseAsync(NodeDeathReceived, new NodeDeathEventArgs(this, group, node)).ConfigureAwait(false);
					break;
				case "DBIRTH" when device != null:
					await RaiseAsync(DeviceBirthReceived, new DeviceBirthEventArgs(this, group, node, device,
						Filter(payload.Metrics, group, node, device, SparkplugMessageType.DeviceBirth))).ConfigureAwait(false);
					break;
				case "DDATA" when device != null:
					await RaiseAsync(DeviceDataReceived, new DeviceDataEventArgs(this, group, node, device,
						Filter(payload.Metrics, group, node, device, SparkplugMessageType.DeviceData))).ConfigureAwait(false);
					break;
				case "DDEATH" when device != null:
					Filter(payload.Metrics, group, node, device, SparkplugMessageType.DeviceDeath);
					await RaiseAsync(DeviceDeathReceived, new DeviceEventArgs(this, group, node, device)).ConfigureAwait(false);
					break;
			}
		}

		private protected override Task OnStoppingAsync(IMqttClient client)
			=> ApplicationOptions.IsPrimaryApplication
				? client.PublishAsync(new MqttApplicationMessage
				{
					Topic = StateTopic(ApplicationOptions.ScadaHostIdentifier),
					Payload = StatePayload(false, DeathTimestamp),
					Retain = true,
					QualityOfServiceLevel = MqttQualityOfServiceLevel.AtLeastOnce
				})
				: Task.CompletedTask;

		public class NodeDataEventArgs : NodeEventArgs
		{
			public NodeDataEventArgs(SparkplugBase<T> sender, string groupIdentifier, string edgeNodeIdentifier, IEnumerable<T> metrics)
				: base(sender, groupIdentifier, edgeNodeIdentifier)
			{
				Metrics = metrics;
			}

			public IEnumerable<T> Metrics { get; }
		}

		public class DeviceDataEventArgs : DeviceEventArgs
		{
			public DeviceDataEventArgs(SparkplugBase<T> sender, string groupIdentifier, string edgeNodeIdentifier,
				string deviceIdentifier, IEnumerable<T> metrics)
				: base(sender, groupIdentifier, edgeNodeIdentifier, deviceIdentifier)
			{
				Metrics = metrics;
			}

			public IEnumerable<T> Metrics { get; }
		}
	}
}
