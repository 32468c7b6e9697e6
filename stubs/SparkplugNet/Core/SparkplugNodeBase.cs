// Stand-in for SparkplugNet: the edge node. It connects with an NDEATH last will carrying the bdSeq of the session,
// publishes NBIRTH/NDATA and DBIRTH/DDATA/DDEATH on "{namespace}/{group}/{type}/{node}[/{device}]" with a message
// sequence number, says NDEATH itself on Stop, receives NCMD/DCMD, and follows the STATE of its primary host
// application: it is ready while connected and (if it has a primary host) that host is online.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MQTTnet;
using MQTTnet.Client;
using MQTTnet.Protocol;
using SparkplugNet.Core.Data;
using SparkplugNet.Core.Enumerations;
using SparkplugNet.Core.Interfaces;

namespace SparkplugNet.Core.Node
{
	public class SparkplugNodeOptions : SparkplugBaseOptions
	{
		public SparkplugNodeOptions(string brokerAddress, int port, string clientId, string userName, string password,
			string scadaHostIdentifier, TimeSpan reconnectInterval, SparkplugMqttProtocolVersion mqttProtocolVersion,
			MqttClientTlsOptions mqttTlsOptions, MqttClientWebSocketOptions webSocketParameters, string groupIdentifier,
			string edgeNodeIdentifier, CancellationToken? cancellationToken = null)
			: base(brokerAddress, port, clientId, userName, password, scadaHostIdentifier, reconnectInterval, mqttProtocolVersion,
				mqttTlsOptions, webSocketParameters, cancellationToken)
		{
			GroupIdentifier = groupIdentifier;
			EdgeNodeIdentifier = edgeNodeIdentifier;
		}

		public string GroupIdentifier { get; set; }

		public string EdgeNodeIdentifier { get; set; }

		/// <summary>After a reconnect, publish the last NBIRTH again (with the new bdSeq).</summary>
		public bool PublishNodeBirthOnReconnect { get; set; } = true;

		/// <summary>After a reconnect, publish the last DBIRTH of each device again.</summary>
		public bool PublishKnownDeviceMetricsOnReconnect { get; set; } = true;
	}

	public abstract class SparkplugNodeBase<T> : SparkplugBase<T>
		where T : IMetric, new()
	{
		private readonly object _nodeSync = new();

		private readonly Dictionary<string, List<T>> _deviceBirthMetrics = new(StringComparer.Ordinal);

		private List<T> _nodeBirthMetrics;

		private int _sequence;

		private bool _hostOnline;

		private bool _isReady;

		internal SparkplugNodeBase(IEnumerable<T> knownMetrics, SparkplugSpecificationVersion specificationVersion,
			Func<IEnumerable<T>, KnownMetricStorage> knownMetricsStorageFactory, PayloadFormat<T> format)
			: base(knownMetrics, specificationVersion, knownMetricsStorageFactory, format)
		{
		}

		public event EventHandler IsReadyChanged;

		public event Func<DeviceBirthEventArgs, Task> DeviceBirthPublishing;

		public event Func<DeviceEventArgs, Task> DeviceDeathPublishing;

		public event Func<NodeCommandEventArgs, Task> NodeCommandReceived;

		public event Func<DeviceCommandEventArgs, Task> DeviceCommandReceived;

		public SparkplugNodeOptions NodeOptions { get; private set; }

		/// <summary>The bdSeq of the current (or last) session; each connect takes the next one, 0 to 255; -1 before the first.</summary>
		public int LastSessionNumber { get; set; } = -1;

		public bool IsReady
		{
			get
			{
				lock (_nodeSync)
					return _isReady;
			}
		}

		public Task Start(SparkplugNodeOptions nodeOptions)
		{
			if (nodeOptions == null)
				throw new ArgumentNullException(nameof(nodeOptions));
			CheckIdentifier(nodeOptions.GroupIdentifier, nameof(nodeOptions.GroupIdentifier));
			CheckIdentifier(nodeOptions.EdgeNodeIdentifier, nameof(nodeOptions.EdgeNodeIdentifier));
			NodeOptions = nodeOptions;
			lock (_nodeSync)
			{
				_hostOnline = false;
				_nodeBirthMetrics = null;
				_deviceBirthMetrics.Clear();
			}
			return StartInternal(nodeOptions);
		}

		/// <summary>Publishes NBIRTH (sequence number 0, with bdSeq) with the given metrics.</summary>
		public async Task PublishNodeBirth(IEnumerable<T> metrics)
		{
			var given = (metrics ?? throw new ArgumentNullException(nameof(metrics))).ToList();
			var filtered = Filter(given, NodeOptions?.GroupIdentifier, NodeOptions?.EdgeNodeIdentifier, null, SparkplugMessageType.NodeBirth);
			lock (_nodeSync)
				_nodeBirthMetrics = given;
			await PublishNodeBirthInternal(filtered).ConfigureAwait(false);
		}

		/// <summary>Publishes NDATA.</summary>
		public async Task PublishMetrics(IEnumerable<T> metrics)
		{
			var filtered = Filter(metrics, NodeOptions?.GroupIdentifier, NodeOptions?.EdgeNodeIdentifier, null, SparkplugMessageType.NodeData);
			await PublishNodeMessageAsync("NDATA", null, filtered, NextSequence()).ConfigureAwait(false);
		}

		public async Task PublishDeviceBirthMessage(IEnumerable<T> metrics, string deviceIdentifier)
		{
			CheckIdentifier(deviceIdentifier, nameof(deviceIdentifier));
			var given = (metrics ?? throw new ArgumentNullException(nameof(metrics))).ToList();
			var filtered = Filter(given, NodeOptions?.GroupIdentifier, NodeOptions?.EdgeNodeIdentifier, deviceIdentifier,
				SparkplugMessageType.DeviceBirth);
			lock (_nodeSync)
				_deviceBirthMetrics[deviceIdentifier] = given;
			await PublishDeviceBirthInternal(filtered, deviceIdentifier).ConfigureAwait(false);
		}

		public async Task PublishDeviceData(IEnumerable<T> metrics, string deviceIdentifier)
		{
			CheckIdentifier(deviceIdentifier, nameof(deviceIdentifier));
			var filtered = Filter(metrics, NodeOptions?.GroupIdentifier, NodeOptions?.EdgeNodeIdentifier, deviceIdentifier,
				SparkplugMessageType.DeviceData);
			await PublishNodeMessageAsync("DDATA", deviceIdentifier, filtered, NextSequence()).ConfigureAwait(false);
		}

		public async Task PublishDeviceDeathMessage(string deviceIdentifier)
		{
			CheckIdentifier(deviceIdentifier, nameof(deviceIdentifier));
			lock (_nodeSync)
				_deviceBirthMetrics.Remove(deviceIdentifier);
			var options = NodeOptions ?? throw new InvalidOperationException("The node is not started.");
			await RaiseAsync(DeviceDeathPublishing, new DeviceEventArgs(this, options.GroupIdentifier, options.EdgeNodeIdentifier,
				deviceIdentifier)).ConfigureAwait(false);
			await PublishNodeMessageAsync("DDEATH", deviceIdentifier, Enumerable.Empty<T>(), NextSequence()).ConfigureAwait(false);
		}

		private protected override void AddWill(MqttClientOptionsBuilder builder)
		{
			LastSessionNumber = (LastSessionNumber + 1) & 0xFF;
			builder.WithWillTopic(Topic(NodeOptions.GroupIdentifier, "NDEATH", NodeOptions.EdgeNodeIdentifier, null))
				.WithWillPayload(CreateDeathPayload())
				.WithWillQualityOfServiceLevel(MqttQualityOfServiceLevel.AtLeastOnce)
				.WithWillRetain(false);
		}

		private protected override async Task OnConnectedAsync(IMqttClient client, bool reconnect)
		{
			var options = NodeOptions;
			await client.SubscribeAsync(Topic(options.GroupIdentifier, "NCMD", options.EdgeNodeIdentifier, null),
				MqttQualityOfServiceLevel.AtLeastOnce).ConfigureAwait(false);
			await client.SubscribeAsync(Topic(options.GroupIdentifier, "DCMD", options.EdgeNodeIdentifier, "+"),
				MqttQualityOfServiceLevel.AtLeastOnce).ConfigureAwait(false);
			if (!string.IsNullOrEmpty(options.ScadaHostIdentifier))
				await client.SubscribeAsync(StateTopic(options.ScadaHostIdentifier), MqttQualityOfServiceLevel.AtLeastOnce).ConfigureAwait(false);
			if (!reconnect)
				return;
			List<T> nodeBirthMetrics;
			List<KeyValuePair<string, List<T>>> deviceBirthMetrics;
			lock (_nodeSync)
			{
				nodeBirthMetrics = options.PublishNodeBirthOnReconnect ? _nodeBirthMetrics : null;
				deviceBirthMetrics = options.PublishKnownDeviceMetricsOnReconnect ? _deviceBirthMetrics.ToList() : new();
			}
			if (nodeBirthMetrics != null)
				await PublishNodeBirthInternal(Filter(nodeBirthMetrics, options.GroupIdentifier, options.EdgeNodeIdentifier, null,
					SparkplugMessageType.NodeBirth)).ConfigureAwait(false);
			foreach (var pair in deviceBirthMetrics)
				await PublishDeviceBirthInternal(Filter(pair.Value, options.GroupIdentifier, options.EdgeNodeIdentifier, pair.Key,
					SparkplugMessageType.DeviceBirth), pair.Key).ConfigureAwait(false);
		}

		private protected override async Task OnMessageReceivedAsync(MqttApplicationMessage applicationMessage)
		{
			var options = NodeOptions;
			var topic = applicationMessage.Topic;
			if (!string.IsNullOrEmpty(options.ScadaHostIdentifier) && topic == StateTopic(options.ScadaHostIdentifier))
			{
				var status = Encoding.UTF8.GetString(applicationMessage.Payload ?? Array.Empty<byte>());
				lock (_nodeSync)
					_hostOnline = IsOnlineState(status);
				await RaiseStatusMessageReceivedAsync(status).ConfigureAwait(false);
				OnConnectionChanged();
				return;
			}
			var levels = topic.Split('/');
			var payload = PayloadBase<T>.FromMessageBytes(applicationMessage.Payload);
			if (payload == null || levels.Length < 4 || levels[1] != options.GroupIdentifier || levels[3] != options.EdgeNodeIdentifier)
				return;
			if (levels[2] == "NCMD" && levels.Length == 4)
			{
				var metrics = Filter(payload.Metrics, levels[1], levels[3], null, SparkplugMessageType.NodeCommand);
				await RaiseAsync(NodeCommandReceived, new NodeCommandEventArgs(this, levels[1], levels[3], metrics)).ConfigureAwait(false);
			}
			else if (levels[2] == "DCMD" && levels.Length == 5)
			{
				var metrics = Filter(payload.Metrics, levels[1], levels[3], levels[4], SparkplugMessageType.DeviceCommand);
				await RaiseAsync(DeviceCommandReceived, new DeviceCommandEventArgs(this, levels[1], levels[3], levels[4], metrics))
					.ConfigureAwait(false);
			}
		}

		private protected override Task OnStoppingAsync(IMqttClient client)
			=> client.PublishAsync(new MqttApplicationMessage
			{
				Topic = Topic(NodeOptions.GroupIdentifier, "NDEATH", NodeOptions.EdgeNodeIdentifier, null),
				Payload = CreateDeathPayload(),
				QualityOfServiceLevel = MqttQualityOfServiceLevel.AtLeastOnce
			});

		private protected override void OnConnectionChanged()
		{
			bool changed;
			lock (_nodeSync)
			{
				var isReady = IsConnected && (string.IsNullOrEmpty(NodeOptions?.ScadaHostIdentifier) || _hostOnline);
				changed = isReady != _isReady;
				_isReady = isReady;
			}
			if (changed)
				IsReadyChanged?.Invoke(this, EventArgs.Empty);
		}

		private async Task PublishNodeBirthInternal(IEnumerable<T> metrics)
		{
			lock (_nodeSync)
				_sequence = 0;
			var birthMetrics = new[] { Format.CreateSequenceMetric(LastSessionNumber) }.Concat(metrics);
			await PublishNodeMessageAsync("NBIRTH", null, birthMetrics, 0).ConfigureAwait(false);
		}

		private async Task PublishDeviceBirthInternal(IEnumerable<T> metrics, string deviceIdentifier)
		{
			var options = NodeOptions ?? throw new InvalidOperationException("The node is not started.");
			await RaiseAsync(DeviceBirthPublishing, new DeviceBirthEventArgs(this, options.GroupIdentifier, options.EdgeNodeIdentifier,
				deviceIdentifier, metrics)).ConfigureAwait(false);
			await PublishNodeMessageAsync("DBIRTH", deviceIdentifier, metrics, NextSequence()).ConfigureAwait(false);
		}

		private Task PublishNodeMessageAsync(string messageType, string deviceIdentifier, IEnumerable<T> metrics, ulong sequence)
		{
			var options = NodeOptions ?? throw new InvalidOperationException("The node is not started.");
			var payload = CreatePayload(metrics, sequence);
			return PublishAsync(Topic(options.GroupIdentifier, messageType, options.EdgeNodeIdentifier, deviceIdentifier),
				payload.ToMessageBytes(), false, MqttQualityOfServiceLevel.AtMostOnce);
		}

		private byte[] CreateDeathPayload()
			=> CreatePayload(new[] { Format.CreateSequenceMetric(LastSessionNumber) }, null).ToMessageBytes();

		private ulong NextSequence()
		{
			lock (_nodeSync)
			{
				_sequence = (_sequence + 1) & 0xFF;
				return (ulong)_sequence;
			}
		}

		private static void CheckIdentifier(string identifier, string name)
		{
			if (string.IsNullOrEmpty(identifier) || identifier.IndexOfAny(new[] { '/', '+', '#' }) >= 0)
				throw new ArgumentException($"The identifier \"{identifier}\" is empty or contains '/', '+' or '#'.", name);
		}

		public class NodeCommandEventArgs : NodeEventArgs
		{
			public NodeCommandEventArgs(SparkplugBase<T> sender, string groupIdentifier, string edgeNodeIdentifier, IEnumerable<T> metrics)
				: base(sender, groupIdentifier, edgeNodeIdentifier)
			{
				Metrics = metrics;
			}

			public IEnumerable<T> Metrics { get; }
		}

		public class DeviceCommandEventArgs : DeviceEventArgs
		{
			public DeviceCommandEventArgs(SparkplugBase<T> sender, string groupIdentifier, string edgeNodeIdentifier,
				string deviceIdentifier, IEnumerable<T> metrics)
				: base(sender, groupIdentifier, edgeNodeIdentifier, deviceIdentifier)
			{
				Metrics = metrics;
			}

			public IEnumerable<T> Metrics { get; }
		}
	}
}
