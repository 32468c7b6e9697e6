// Stand-in for SparkplugNet: the part shared by edge nodes and host applications. Start connects an MQTTnet (stand-in)
// client with the component's last will, and after a lost or failed connection connects again every
// ReconnectInterval until Stop. Metrics pass the known-metric storage's FilterMetrics on the way out and in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using MQTTnet;
using MQTTnet.Client;
using MQTTnet.Formatter;
using MQTTnet.Protocol;
using SparkplugNet.Core.Data;
using SparkplugNet.Core.Enumerations;
using SparkplugNet.Core.Interfaces;

namespace SparkplugNet.Core
{
	public abstract class SparkplugBase<T>
		where T : IMetric, new()
	{
		private readonly object _sync = new();

		private IMqttClient _client;

		private CancellationTokenSource _stop;

		internal SparkplugBase(IEnumerable<T> knownMetrics, SparkplugSpecificationVersion specificationVersion,
			Func<IEnumerable<T>, KnownMetricStorage> knownMetricsStorageFactory, PayloadFormat<T> format)
		{
			if (knownMetrics == null)
				throw new ArgumentNullException(nameof(knownMetrics));
			SpecificationVersion = specificationVersion;
			KnownMetricsStorage = knownMetricsStorageFactory?.Invoke(knownMetrics) ?? new KnownMetricStorage(knownMetrics);
			Format = format;
		}

		public event Func<SparkplugEventArgs, Task> Connected;

		public event Func<SparkplugEventArgs, Task> Connecting;

		public event Func<ConnectionEventArgs, Task> Disconnected;

		public event Func<StatusMessageEventArgs, Task> StatusMessageReceived;

		public SparkplugSpecificationVersion SpecificationVersion { get; }

		public KnownMetricStorage KnownMetricsStorage { get; }

		public bool IsConnected => Volatile.Read(ref _client)?.IsConnected == true;

		internal PayloadFormat<T> Format { get; }

		private protected SparkplugBaseOptions BaseOptions { get; private set; }

		/// <summary>Stops the component; a connected one says goodbye first (death certificate or host state).</summary>
		public async Task Stop()
		{
			IMqttClient client;
			lock (_sync)
			{
				client = _client;
				_client = null;
				_stop?.Cancel();
				_stop = null;
			}
			if (client == null)
				return;
			if (client.IsConnected)
			{
				try
				{
					await OnStoppingAsync(client).ConfigureAwait(false);
				}
				catch (Exception)
				{
					// Lost meanwhile: the server then publishes the last will instead.
				}
				await client.DisconnectAsync().ConfigureAwait(false);
			}
			client.Dispose();
		}

		protected virtual MqttClientOptions BuildMqttClientOptions(MqttClientOptionsBuilder builder) => builder.Build();

		private protected async Task StartInternal(SparkplugBaseOptions options)
		{
			if (options == null)
				throw new ArgumentNullException(nameof(options));
			var client = new MqttFactory().CreateMqttClient();
			lock (_sync)
			{
				if (_client != null)
					throw new InvalidOperationException("The Sparkplug component is already started.");
				_client = client;
				_stop = new CancellationTokenSource();
				BaseOptions = options;
			}
			client.ApplicationMessageReceivedAsync += args => OnMessageReceivedAsync(args.ApplicationMessage);
			client.DisconnectedAsync += OnClientDisconnectedAsync;
			await ConnectAsync(client, false).ConfigureAwait(false);
		}

		private protected abstract void AddWill(MqttClientOptionsBuilder builder);

		/// <summary>Subscribes and publishes what the component needs once connected.</summary>
		private protected abstract Task OnConnectedAsync(IMqttClient client, bool reconnect);

		private protected abstract Task OnMessageReceivedAsync(MqttApplicationMessage applicationMessage);

		private protected abstract Task OnStoppingAsync(IMqttClient client);

		/// <summary>Called after the connection was made or lost.</summary>
		private protected virtual void OnConnectionChanged()
		{
		}

		private protected IEnumerable<T> Filter(IEnumerable<T> metrics, string groupIdentifier, string edgeNodeIdentifier,
			string deviceIdentifier, SparkplugMessageType messageType)
		{
			if (metrics == null)
				throw new ArgumentNullException(nameof(metrics));
			return KnownMetricsStorage.FilterMetrics(metrics, groupIdentifier, edgeNodeIdentifier, deviceIdentifier, messageType).ToList();
		}

		private protected PayloadBase<T> CreatePayload(IEnumerable<T> metrics, ulong? seq)
		{
			var payload = Format.CreatePayload();
			payload.Timestamp = (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			payload.Seq = seq;
			payload.Metrics.AddRange(metrics);
			return payload;
		}

		private protected string Topic(string groupIdentifier, string messageType, string edgeNodeIdentifier, string deviceIdentifier)
			=> $"{Format.NamespaceText}/{groupIdentifier}/{messageType}/{edgeNodeIdentifier}" +
				(deviceIdentifier == null ? "" : "/" + deviceIdentifier);

		private protected string StateTopic(string hostIdentifier)
			=> SpecificationVersion == SparkplugSpecificationVersion.Version22 ? "STATE/" + hostIdentifier : "spBv1.0/STATE/" + hostIdentifier;

		private protected byte[] StatePayload(bool online, DateTime timestamp)
			=> Encoding.UTF8.GetBytes(SpecificationVersion == SparkplugSpecificationVersion.Version22
				? online ? "ONLINE" : "OFFLINE"
				: $"{{\"online\":{(online ? "true" : "false")},\"timestamp\":{new DateTimeOffset(timestamp).ToUnixTimeMilliseconds()}}}");

		private protected static bool IsOnlineState(string status)
			=> string.Equals(status, "ONLINE", StringComparison.OrdinalIgnoreCase) ||
				Regex.IsMatch(status ?? "", "\"online\"\\s*:\\s*true");

		private protected Task PublishAsync(string topic, byte[] payload, bool retain, MqttQualityOfServiceLevel qos)
		{
			var client = Volatile.Read(ref _client) ?? throw new InvalidOperationException("The Sparkplug component is not started.");
			return client.PublishAsync(new MqttApplicationMessage
			{
				Topic = topic,
				Payload = payload,
				Retain = retain,
				QualityOfServiceLevel = qos
			});
		}

		private protected Task RaiseStatusMessageReceivedAsync(string status)
			=> RaiseAsync(StatusMessageReceived, new StatusMessageEventArgs(this, status));

		private protected static async Task RaiseAsync<TArgs>(Func<TArgs, Task> handlers, TArgs args)
		{
			if (handlers == null)
				return;
			foreach (Func<TArgs, Task> handler in handlers.GetInvocationList())
				await handler(args).ConfigureAwait(false);
		}

		private async Task ConnectAsync(IMqttClient client, bool reconnect)
		{
			await RaiseAsync(Connecting, new SparkplugEventArgs(this)).ConfigureAwait(false);
			var options = BaseOptions;
			var builder = new MqttClientOptionsBuilder()
				.WithClientId(options.ClientId)
				.WithCleanSession()
				.WithProtocolVersion(options.MqttProtocolVersion == SparkplugMqttProtocolVersion.V500
					? MqttProtocolVersion.V500
					: MqttProtocolVersion.V311)
				.WithTlsOptions(options.MqttTlsOptions);
			if (!string.IsNullOrEmpty(options.UserName))
				builder.WithCredentials(options.UserName, options.Password);
			if (options.WebSocketParameters != null)
				builder.WithWebSocketServer(options.BrokerAddress);
			else
				builder.WithTcpServer(options.BrokerAddress, options.Port < 0 ? null : options.Port);
			AddWill(builder);
			await client.ConnectAsync(BuildMqttClientOptions(builder), options.CancellationToken ?? default).ConfigureAwait(false);
			await OnConnectedAsync(client, reconnect).ConfigureAwait(false);
			await RaiseAsync(Connected, new SparkplugEventArgs(this)).ConfigureAwait(false);
			OnConnectionChanged();
		}

		private async Task OnClientDisconnectedAsync(MqttClientDisconnectedEventArgs args)
		{
			await RaiseAsync(Disconnected, new ConnectionEventArgs(this, args.Exception, args.Reason)).ConfigureAwait(false);
			OnConnectionChanged();
			IMqttClient client;
			CancellationToken stop;
			lock (_sync)
			{
				if (_stop == null)
					return;
				client = _client;
				stop = _stop.Token;
			}
			// Not awaited: a failed connect reports itself through this handler, and the next try follows from there.
			_ = ReconnectAsync(client, stop);
		}

		private async Task ReconnectAsync(IMqttClient client, CancellationToken stop)
		{
			try
			{
				var interval = BaseOptions.ReconnectInterval;
				await Task.Delay(interval > TimeSpan.FromMilliseconds(100) ? interval : TimeSpan.FromMilliseconds(100), stop)
					.ConfigureAwait(false);
				await ConnectAsync(client, true).ConfigureAwait(false);
			}
			catch (Exception)
			{
				// Stopped, or the connect failed (reported through Disconnected, which schedules the next try).
			}
		}

		/// <summary>The metrics that the component knows; filters metrics going out and coming in.</summary>
		public class KnownMetricStorage
		{
			public KnownMetricStorage(IEnumerable<T> knownMetrics, ILogger<KnownMetricStorage> logger = null)
			{
				KnownMetrics = (knownMetrics ?? throw new ArgumentNullException(nameof(knownMetrics))).ToList();
				Logger = logger;
			}

			protected IReadOnlyList<T> KnownMetrics { get; }

			protected ILogger<KnownMetricStorage> Logger { get; }

			/// <summary>The metrics to publish, or to hand to the receive events; unchanged here.</summary>
			public virtual IEnumerable<T> FilterMetrics(IEnumerable<T> metrics, string groupIdentifier, string edgeNodeIdentifier,
				string deviceIdentifier, SparkplugMessageType messageType)
				=> metrics;
		}

		public class SparkplugEventArgs : EventArgs
		{
			public SparkplugEventArgs(SparkplugBase<T> sender)
			{
				Sender = sender;
			}

			public SparkplugBase<T> Sender { get; }
		}

		public class ConnectionEventArgs : SparkplugEventArgs
		{
			public ConnectionEventArgs(SparkplugBase<T> sender, Exception exception, MqttClientDisconnectReason reason)
				: base(sender)
			{
				Exception = exception;
				Reason = reason;
			}

			/// <summary>Why the connection failed or was lost; null when the component disconnected itself.</summary>
			public Exception Exception { get; }

			public MqttClientDisconnectReason Reason { get; }
		}

		public class StatusMessageEventArgs : SparkplugEventArgs
		{
			public StatusMessageEventArgs(SparkplugBase<T> sender, string status)
				: base(sender)
			{
				Status = status;
			}

			/// <summary>The host application state as published: "ONLINE"/"OFFLINE" (2.2) or JSON (3.0).</summary>
			public string Status { get; }
		}

		public class NodeEventArgs : SparkplugEventArgs
		{
			public NodeEventArgs(SparkplugBase<T> sender, string groupIdentifier, string edgeNodeIdentifier)
				: base(sender)
			{
				GroupIdentifier = groupIdentifier;
				EdgeNodeIdentifier = edgeNodeIdentifier;
			}

			public string GroupIdentifier { get; }

			public string EdgeNodeIdentifier { get; }
		}

		public class NodeBirthEventArgs : NodeEventArgs
		{
			public NodeBirthEventArgs(SparkplugBase<T> sender, string groupIdentifier, string edgeNodeIdentifier, IEnumerable<T> metrics)
				: base(sender, groupIdentifier, edgeNodeIdentifier)
			{
				Metrics = metrics;
			}

			public IEnumerable<T> Metrics { get; }
		}

		public class NodeDeathEventArgs : NodeEventArgs
		{
			public NodeDeathEventArgs(SparkplugBase<T> sender, string groupIdentifier, string edgeNodeIdentifier)
				: base(sender, groupIdentifier, edgeNodeIdentifier)
			{
			}
		}

		public class DeviceEventArgs : NodeEventArgs
		{
			public DeviceEventArgs(SparkplugBase<T> sender, string groupIdentifier, string edgeNodeIdentifier, string deviceIdentifier)
				: base(sender, groupIdentifier, edgeNodeIdentifier)
			{
				DeviceIdentifier = deviceIdentifier;
			}

			public string DeviceIdentifier { get; }
		}

		public class DeviceBirthEventArgs : DeviceEventArgs
		{
			public DeviceBirthEventArgs(SparkplugBase<T> sender, string groupIdentifier, string edgeNodeIdentifier,
				string deviceIdentifier, IEnumerable<T> metrics)
				: base(sender, groupIdentifier, edgeNodeIdentifier, deviceIdentifier)
			{
				Metrics = metrics;
			}

			public IEnumerable<T> Metrics { get; }
		}
	}
}
