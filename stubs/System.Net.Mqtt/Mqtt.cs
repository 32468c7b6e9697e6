// Stand-in for System.Net.Mqtt: the MQTT client that BriviNex.Mqtt uses, its messages, credentials and events, and
// topic name/filter evaluation. The client wraps an MQTTnet stand-in client: the connection is in-process, to the
// broker started in this process for the port in MqttConfiguration (see stubs/MQTTnet/Server.cs).
using System.Collections.Generic;
using System.Net.Mqtt.Sdk.Bindings;
using System.Text;
using System.Threading.Tasks;
using MqttNet = MQTTnet;
using MqttNetClient = MQTTnet.Client;
using MqttNetProtocol = MQTTnet.Protocol;

namespace System.Net.Mqtt
{
	public class MqttConfiguration
	{
		/// <summary>The server port for a TCP connection.</summary>
		public int Port { get; set; } = 1883;
	}

	public enum MqttQualityOfService
	{
		AtMostOnce = 0,
		AtLeastOnce = 1,
		ExactlyOnce = 2
	}

	public class MqttApplicationMessage
	{
		public MqttApplicationMessage(string topic, byte[] payload)
		{
			Topic = topic;
			Payload = payload;
		}

		public string Topic { get; }

		public byte[] Payload { get; }
	}

	public class MqttClientCredentials
	{
		/// <summary>A null or empty client id lets the server name the client (clean sessions only).</summary>
		public MqttClientCredentials(string clientId, string userName = null, string password = null)
		{
			ClientId = clientId;
			UserName = userName;
			Password = password;
		}

		public string ClientId { get; }

		public string UserName { get; }

		public string Password { get; }
	}

	public class MqttLastWill
	{
		public MqttLastWill(string topic, MqttQualityOfService qualityOfService, bool retain, byte[] payload)
		{
			Topic = topic;
			QualityOfService = qualityOfService;
			Retain = retain;
			Payload = payload;
		}

		public string Topic { get; }

		public MqttQualityOfService QualityOfService { get; }

		public bool Retain { get; }

		public byte[] Payload { get; }
	}

	public enum SessionState
	{
		SessionPresent,
		CleanSession
	}

	public enum DisconnectedReason
	{
		SelfDisconnected,
		RemoteDisconnected,
		Error
	}

	public class MqttEndpointDisconnected
	{
		public MqttEndpointDisconnected(DisconnectedReason reason, string message = null)
		{
			Reason = reason;
			Message = message;
		}

		public DisconnectedReason Reason { get; }

		public string Message { get; }
	}

	public class MqttException : Exception
	{
		public MqttException(string message, Exception innerException = null)
			: base(message, innerException)
		{
		}
	}

	public class MqttClientException : MqttException
	{
		public MqttClientException(string message, Exception innerException = null)
			: base(message, innerException)
		{
		}
	}

	public interface IMqttTopicEvaluator
	{
		bool IsValidTopicFilter(string topicFilter);

		bool IsValidTopicName(string topicName);

		bool Matches(string topicName, string topicFilter);
	}

	public interface IMqttClient : IDisposable
	{
		event EventHandler<MqttEndpointDisconnected> Disconnected;

		/// <summary>The messages received for the subscriptions of this client.</summary>
		IObservable<MqttApplicationMessage> MessageStream { get; }

		Task<SessionState> ConnectAsync(MqttClientCredentials credentials, MqttLastWill will = null, bool cleanSession = false);

		Task SubscribeAsync(string topicFilter, MqttQualityOfService qos);

		Task UnsubscribeAsync(params string[] topics);

		Task PublishAsync(MqttApplicationMessage message, MqttQualityOfService qos, bool retain = false);

		Task DisconnectAsync();
	}

	public static class MqttClient
	{
		/// <summary>
		/// Creates a client for the server at <paramref name="hostAddress"/>: a host name for TCP (the port comes from
		/// <paramref name="configuration"/>), or the URL for a WebSocket binding. Nothing connects until ConnectAsync.
		/// </summary>
		public static Task<IMqttClient> CreateAsync(string hostAddress, MqttConfiguration configuration, IMqttBinding binding = null)
		{
			if (hostAddress == null)
				throw new ArgumentNullException(nameof(hostAddress));
			configuration ??= new MqttConfiguration();
			MqttNetClient.IMqttClientChannelOptions channelOptions = binding is WebSocketBinding
				? new MqttNetClient.MqttClientWebSocketOptions
				{
					Uri = hostAddress.Contains("://") ? hostAddress : $"ws://{hostAddress}:{configuration.Port}/mqtt"
				}
				: new MqttNetClient.MqttClientTcpOptions { Server = hostAddress, Port = configuration.Port };
			return Task.FromResult<IMqttClient>(new InProcessMqttClient(channelOptions));
		}
	}

	internal sealed class InProcessMqttClient : IMqttClient
	{
		private readonly MqttNetClient.IMqttClient _client = new MqttNet.MqttFactory().CreateMqttClient();

		private readonly MqttNetClient.IMqttClientChannelOptions _channelOptions;

		private readonly MessageStreamSubject _messageStream = new();

		private volatile bool _disconnecting;

		internal InProcessMqttClient(MqttNetClient.IMqttClientChannelOptions channelOptions)
		{
			_channelOptions = channelOptions;
			_client.ApplicationMessageReceivedAsync += args =>
			{
				var message = args.ApplicationMessage;
				_messageStream.OnNext(new MqttApplicationMessage(message.Topic, message.Payload));
				return Task.CompletedTask;
			};
			_client.DisconnectedAsync += OnDisconnectedAsync;
		}

		public event EventHandler<MqttEndpointDisconnected> Disconnected;

		public IObservable<MqttApplicationMessage> MessageStream => _messageStream;

		public async Task<SessionState> ConnectAsync(MqttClientCredentials credentials, MqttLastWill will = null, bool cleanSession = false)
		{
			if (credentials == null)
				throw new ArgumentNullException(nameof(credentials));
			var options = new MqttNetClient.MqttClientOptions
			{
				ClientId = credentials.ClientId ?? "",
				CleanSession = cleanSession,
				ChannelOptions = _channelOptions
			};
			if (!string.IsNullOrEmpty(credentials.UserName))
				options.Credentials = new MqttNetClient.MqttClientCredentials(credentials.UserName,
					credentials.Password == null ? null : Encoding.UTF8.GetBytes(credentials.Password));
			if (will != null)
			{
				options.WillTopic = will.Topic;
				options.WillPayload = will.Payload;
				options.WillRetain = will.Retain;
				options.WillQualityOfServiceLevel = (MqttNetProtocol.MqttQualityOfServiceLevel)will.QualityOfService;
			}
			try
			{
				_disconnecting = false;
				var connectResult = await _client.ConnectAsync(options).ConfigureAwait(false);
				return connectResult.IsSessionPresent ? SessionState.SessionPresent : SessionState.CleanSession;
			}
			catch (Exception exception)
			{
				throw new MqttClientException($"The client {credentials.ClientId} could not connect to the MQTT server: {exception.Message}",
					exception);
			}
		}

		public Task SubscribeAsync(string topicFilter, MqttQualityOfService qos)
			=> CallAsync(() => _client.SubscribeAsync(topicFilter, (MqttNetProtocol.MqttQualityOfServiceLevel)qos), "subscribe to " + topicFilter);

		public async Task UnsubscribeAsync(params string[] topics)
		{
			foreach (var topic in topics ?? throw new ArgumentNullException(nameof(topics)))
				await CallAsync(() => _client.UnsubscribeAsync(topic), "unsubscribe from " + topic).ConfigureAwait(false);
		}

		public Task PublishAsync(MqttApplicationMessage message, MqttQualityOfService qos, bool retain = false)
		{
			if (message == null)
				throw new ArgumentNullException(nameof(message));
			return CallAsync(() => _client.PublishAsync(new MqttNet.MqttApplicationMessage
			{
				Topic = message.Topic,
				Payload = message.Payload,
				QualityOfServiceLevel = (MqttNetProtocol.MqttQualityOfServiceLevel)qos,
				Retain = retain
			}), "publish to " + message.Topic);
		}

		public Task DisconnectAsync()
		{
			_disconnecting = true;
			return _client.DisconnectAsync();
		}

		public void Dispose()
		{
			_client.Dispose();
		}

		private static async Task CallAsync(Func<Task> call, string what)
		{
			try
			{
				await call().ConfigureAwait(false);
			}
			catch (Exception exception) when (!(exception is ArgumentNullException))
			{
				throw new MqttClientException($"The MQTT client could not {what}: {exception.Message}", exception);
			}
		}

		private Task OnDisconnectedAsync(MqttNetClient.MqttClientDisconnectedEventArgs args)
		{
			// A failed connect is reported by ConnectAsync itself; only the end of a connection is an event here.
			if (!args.ClientWasConnected)
				return Task.CompletedTask;
			var reason = _disconnecting ? DisconnectedReason.SelfDisconnected
				: args.Reason == MqttNetClient.MqttClientDisconnectReason.SessionTakenOver ||
				  args.Reason == MqttNetClient.MqttClientDisconnectReason.ServerShuttingDown
					? DisconnectedReason.RemoteDisconnected
					: DisconnectedReason.Error;
			Disconnected?.Invoke(this, new MqttEndpointDisconnected(reason, args.ReasonString ?? args.Exception?.Message));
			return Task.CompletedTask;
		}

		private sealed class MessageStreamSubject : IObservable<MqttApplicationMessage>
		{
			private readonly List<IObserver<MqttApplicationMessage>> _observers = new();

			public IDisposable Subscribe(IObserver<MqttApplicationMessage> observer)
			{
				if (observer == null)
					throw new ArgumentNullException(nameof(observer));
				lock (_observers)
					_observers.Add(observer);
				return new Subscription(this, observer);
			}

			public void OnNext(MqttApplicationMessage message)
			{
				IObserver<MqttApplicationMessage>[] observers;
				lock (_observers)
					observers = _observers.ToArray();
				foreach (var observer in observers)
					observer.OnNext(message);
			}

			private sealed class Subscription : IDisposable
			{
				private readonly MessageStreamSubject _subject;

				private readonly IObserver<MqttApplicationMessage> _observer;

				public Subscription(MessageStreamSubject subject, IObserver<MqttApplicationMessage> observer)
				{
					_subject = subject;
					_observer = observer;
				}

				public void Dispose()
				{
					lock (_subject._observers)
						_subject._observers.Remove(_observer);
				}
			}
		}
	}
}

namespace System.Net.Mqtt.Sdk
{
	/// <summary>MQTT topic rules: names have no wildcards; in filters '+' is a whole level and '#' the whole last level.</summary>
	public class MqttTopicEvaluator : IMqttTopicEvaluator
	{
		public MqttTopicEvaluator(MqttConfiguration configuration)
		{
		}

		public bool IsValidTopicFilter(string topicFilter)
			=> MQTTnet.MqttTopicFilterComparer.Compare("a", topicFilter) != MQTTnet.MqttTopicFilterCompareResult.FilterInvalid;

		public bool IsValidTopicName(string topicName)
			=> MQTTnet.MqttTopicFilterComparer.Compare(topicName, "#") != MQTTnet.MqttTopicFilterCompareResult.TopicInvalid;

		public bool Matches(string topicName, string topicFilter)
			=> MQTTnet.MqttTopicFilterComparer.Compare(topicName, topicFilter) == MQTTnet.MqttTopicFilterCompareResult.IsMatch;
	}
}

namespace System.Net.Mqtt.Sdk.Bindings
{
	/// <summary>The transport of a client: <see cref="TcpBinding"/> or <see cref="WebSocketBinding"/>.</summary>
	public interface IMqttBinding
	{
	}

	public class TcpBinding : IMqttBinding
	{
	}

	public class WebSocketBinding : IMqttBinding
	{
	}
}
