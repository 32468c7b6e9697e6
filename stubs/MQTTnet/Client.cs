// Stand-in for MQTTnet 4.x: the basic client, its options and events. A connect reaches the in-process server
// started for the host's port (see Server.cs); with none there it fails as a refused network connection would.
using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using MQTTnet.Client;
using MQTTnet.Exceptions;
using MQTTnet.Formatter;
using MQTTnet.Protocol;
using MQTTnet.Server;

namespace MQTTnet
{
	public sealed class MqttFactory
	{
		public IMqttClient CreateMqttClient() => new MqttClient();

		public MqttServer CreateMqttServer(MqttServerOptions options)
			=> new MqttServer(options ?? throw new ArgumentNullException(nameof(options)));
	}
}

namespace MQTTnet.Client
{
	public interface IMqttClient : IDisposable
	{
		event Func<MqttApplicationMessageReceivedEventArgs, Task> ApplicationMessageReceivedAsync;

		event Func<MqttClientConnectedEventArgs, Task> ConnectedAsync;

		event Func<MqttClientDisconnectedEventArgs, Task> DisconnectedAsync;

		bool IsConnected { get; }

		MqttClientOptions Options { get; }

		Task<MqttClientConnectResult> ConnectAsync(MqttClientOptions options, CancellationToken cancellationToken = default);

		Task DisconnectAsync(CancellationToken cancellationToken = default);

		Task PublishAsync(MqttApplicationMessage applicationMessage, CancellationToken cancellationToken = default);

		Task SubscribeAsync(string topicFilter, MqttQualityOfServiceLevel qualityOfServiceLevel = MqttQualityOfServiceLevel.AtMostOnce,
			CancellationToken cancellationToken = default);

		Task UnsubscribeAsync(string topicFilter, CancellationToken cancellationToken = default);
	}

	public sealed class MqttClient : IMqttClient
	{
		private readonly object _deliverySync = new();

		private Task _deliveryTail = Task.CompletedTask;

		private MqttServerConnection _connection;

		internal MqttClient()
		{
		}

		public event Func<MqttApplicationMessageReceivedEventArgs, Task> ApplicationMessageReceivedAsync;

		public event Func<MqttClientConnectedEventArgs, Task> ConnectedAsync;

		public event Func<MqttClientDisconnectedEventArgs, Task> DisconnectedAsync;

		public bool IsConnected => Volatile.Read(ref _connection) != null;

		public MqttClientOptions Options { get; private set; }

		public async Task<MqttClientConnectResult> ConnectAsync(MqttClientOptions options, CancellationToken cancellationToken = default)
		{
			if (options == null)
				throw new ArgumentNullException(nameof(options));
			if (IsConnected)
				throw new InvalidOperationException("The MQTT client is already connected.");
			Options = options;
			// Answered later, as a network round trip would be.
			await Task.Yield();
			cancellationToken.ThrowIfCancellationRequested();
			MqttServerConnection connection;
			try
			{
				connection = InProcessEndpoints.Connect(this, options);
			}
			catch (Exception exception)
			{
				// As in the library, a failed connect is reported as a disconnection of a client that was not connected.
				var result = (exception as Adapter.MqttConnectingFailedException)?.Result;
				await AsyncEvent.RaiseAsync(DisconnectedAsync, new MqttClientDisconnectedEventArgs(false, result,
					MqttClientDisconnectReason.UnspecifiedError, result?.ReasonString, exception)).ConfigureAwait(false);
				throw;
			}
			Volatile.Write(ref _connection, connection);
			await AsyncEvent.RaiseAsync(ConnectedAsync, new MqttClientConnectedEventArgs(connection.ConnectResult)).ConfigureAwait(false);
			return connection.ConnectResult;
		}

		public async Task DisconnectAsync(CancellationToken cancellationToken = default)
		{
			var connection = Interlocked.Exchange(ref _connection, null);
			if (connection == null)
				return;
			connection.Server.Disconnect(connection, false);
			await AsyncEvent.RaiseAsync(DisconnectedAsync, new MqttClientDisconnectedEventArgs(true, null,
				MqttClientDisconnectReason.NormalDisconnection, null, null)).ConfigureAwait(false);
		}

		public void Dispose()
		{
			// Dropping the connection without a DISCONNECT makes the server publish the last will.
			var connection = Interlocked.Exchange(ref _connection, null);
			connection?.Server.Disconnect(connection, true);
		}

		public Task PublishAsync(MqttApplicationMessage applicationMessage, CancellationToken cancellationToken = default)
		{
			if (applicationMessage == null)
				throw new ArgumentNullException(nameof(applicationMessage));
			if (!MqttTopicFilterComparer.IsValidTopic(applicationMessage.Topic))
				throw new MqttProtocolViolationException($"The topic \"{applicationMessage.Topic}\" is empty or contains wildcards.");
			var connection = GetConnection();
			connection.Server.Publish(applicationMessage);
			return Task.CompletedTask;
		}

		public Task SubscribeAsync(string topicFilter, MqttQualityOfServiceLevel qualityOfServiceLevel = MqttQualityOfServiceLevel.AtMostOnce,
			CancellationToken cancellationToken = default)
		{
			if (!MqttTopicFilterComparer.IsValidFilter(topicFilter))
				throw new MqttProtocolViolationException($"The topic filter \"{topicFilter}\" is not valid.");
			var connection = GetConnection();
			connection.Server.Subscribe(connection, topicFilter, qualityOfServiceLevel);
			return Task.CompletedTask;
		}

		public Task UnsubscribeAsync(string topicFilter, CancellationToken cancellationToken = default)
		{
			if (topicFilter == null)
				throw new ArgumentNullException(nameof(topicFilter));
			var connection = GetConnection();
			connection.Server.Unsubscribe(connection, topicFilter);
			return Task.CompletedTask;
		}

		/// <summary>Called by the server (under its lock): queues the message for the receive handlers, in order.</summary>
		internal void Deliver(MqttApplicationMessage applicationMessage)
		{
			var args = new MqttApplicationMessageReceivedEventArgs(Options?.ClientId, applicationMessage);
			lock (_deliverySync)
			{
				_deliveryTail = _deliveryTail
					.ContinueWith(_ => AsyncEvent.RaiseAsync(ApplicationMessageReceivedAsync, args), TaskScheduler.Default)
					.Unwrap();
			}
		}

		/// <summary>Called by the server when it ends the connection (session taken over, server stopping).</summary>
		internal void OnServerDisconnected(MqttServerConnection connection, MqttClientDisconnectReason reason, string reasonString)
		{
			if (Interlocked.CompareExchange(ref _connection, null, connection) != connection)
				return;
			var exception = new MqttCommunicationException($"The MQTT server closed the connection ({reason}).");
			Task.Run(() => AsyncEvent.RaiseAsync(DisconnectedAsync,
				new MqttClientDisconnectedEventArgs(true, null, reason, reasonString, exception)));
		}

		private MqttServerConnection GetConnection()
			=> Volatile.Read(ref _connection) ?? throw new MqttCommunicationException("The MQTT client is not connected.");
	}

	public interface IMqttClientChannelOptions
	{
		MqttClientTlsOptions TlsOptions { get; }
	}

	public class MqttClientTcpOptions : IMqttClientChannelOptions, ICloneable
	{
		public string Server { get; set; }

		/// <summary>Null means the default port: 1883, or 8883 with TLS.</summary>
		public int? Port { get; set; }

		public MqttClientTlsOptions TlsOptions { get; set; }

		public object Clone()
		{
			var copy = (MqttClientTcpOptions)MemberwiseClone();
			copy.TlsOptions = TlsOptions?.Copy();
			return copy;
		}
	}

	public class MqttClientWebSocketOptions : IMqttClientChannelOptions, ICloneable
	{
		public string Uri { get; set; }

		public MqttClientTlsOptions TlsOptions { get; set; }

		public object Clone()
		{
			var copy = (MqttClientWebSocketOptions)MemberwiseClone();
			copy.TlsOptions = TlsOptions?.Copy();
			return copy;
		}
	}

	public class MqttClientTlsOptions
	{
		public bool UseTls { get; set; }

		/// <summary>Asked for the client certificates when a TLS connection is made.</summary>
		public IMqttClientCertificatesProvider ClientCertificatesProvider { get; set; }

		/// <summary>Decides on the server certificate; without it the certificate chain must be valid.</summary>
		public Func<MqttClientCertificateValidationEventArgs, bool> CertificateValidationHandler { get; set; }

		internal MqttClientTlsOptions Copy() => (MqttClientTlsOptions)MemberwiseClone();
	}

	public class MqttClientCertificateValidationEventArgs : EventArgs
	{
		internal MqttClientCertificateValidationEventArgs(X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			Certificate = certificate;
			Chain = chain;
			SslPolicyErrors = sslPolicyErrors;
		}

		public X509Certificate Certificate { get; }

		public X509Chain Chain { get; }

		public SslPolicyErrors SslPolicyErrors { get; }
	}

	public interface IMqttClientCertificatesProvider
	{
		X509CertificateCollection GetCertificates();
	}

	public interface IMqttClientCredentialsProvider
	{
		string GetUserName(MqttClientOptions clientOptions);

		byte[] GetPassword(MqttClientOptions clientOptions);
	}

	public class MqttClientCredentials : IMqttClientCredentialsProvider
	{
		private readonly string _userName;

		private readonly byte[] _password;

		public MqttClientCredentials(string userName, byte[] password = null)
		{
			_userName = userName;
			_password = password;
		}

		public string GetUserName(MqttClientOptions clientOptions) => _userName;

		public byte[] GetPassword(MqttClientOptions clientOptions) => _password;
	}

	public class MqttClientOptions : ICloneable
	{
		public string ClientId { get; set; } = Guid.NewGuid().ToString("N");

		public bool CleanSession { get; set; } = true;

		public IMqttClientChannelOptions ChannelOptions { get; set; }

		public IMqttClientCredentialsProvider Credentials { get; set; }

		public MqttProtocolVersion ProtocolVersion { get; set; } = MqttProtocolVersion.V311;

		/// <summary>Topic of the last will; null for none.</summary>
		public string WillTopic { get; set; }

		public byte[] WillPayload { get; set; }

		public bool WillRetain { get; set; }

		public MqttQualityOfServiceLevel WillQualityOfServiceLevel { get; set; }

		public object Clone() => MemberwiseClone();
	}

	public class MqttClientOptionsBuilder
	{
		private readonly MqttClientOptions _options = new();

		private MqttClientTlsOptions _tlsOptions;

		public MqttClientOptionsBuilder WithClientId(string value)
		{
			_options.ClientId = value;
			return this;
		}

		public MqttClientOptionsBuilder WithCleanSession(bool value = true)
		{
			_options.CleanSession = value;
			return this;
		}

		public MqttClientOptionsBuilder WithCredentials(string userName, string password)
		{
			_options.Credentials = new MqttClientCredentials(userName,
				password == null ? null : System.Text.Encoding.UTF8.GetBytes(password));
			return this;
		}

		public MqttClientOptionsBuilder WithProtocolVersion(MqttProtocolVersion value)
		{
			_options.ProtocolVersion = value;
			return this;
		}

		public MqttClientOptionsBuilder WithTcpServer(string server, int? port = null)
		{
			_options.ChannelOptions = new MqttClientTcpOptions { Server = server, Port = port };
			return this;
		}

		public MqttClientOptionsBuilder WithWebSocketServer(string uri)
		{
			_options.ChannelOptions = new MqttClientWebSocketOptions { Uri = uri };
			return this;
		}

		public MqttClientOptionsBuilder WithTlsOptions(MqttClientTlsOptions tlsOptions)
		{
			_tlsOptions = tlsOptions;
			return this;
		}

		public MqttClientOptionsBuilder WithWillTopic(string value)
		{
			_options.WillTopic = value;
			return this;
		}

		public MqttClientOptionsBuilder WithWillPayload(byte[] value)
		{
			_options.WillPayload = value;
			return this;
		}

		public MqttClientOptionsBuilder WithWillRetain(bool value = true)
		{
			_options.WillRetain = value;
			return this;
		}

		public MqttClientOptionsBuilder WithWillQualityOfServiceLevel(MqttQualityOfServiceLevel value)
		{
			_options.WillQualityOfServiceLevel = value;
			return this;
		}

		public MqttClientOptions Build()
		{
			if (_options.ChannelOptions == null)
				throw new InvalidOperationException("A TCP or WebSocket server must be set.");
			var options = (MqttClientOptions)_options.Clone();
			options.ChannelOptions = options.ChannelOptions switch
			{
				MqttClientTcpOptions tcp => new MqttClientTcpOptions { Server = tcp.Server, Port = tcp.Port, TlsOptions = _tlsOptions },
				MqttClientWebSocketOptions webSocket => new MqttClientWebSocketOptions { Uri = webSocket.Uri, TlsOptions = _tlsOptions },
				_ => options.ChannelOptions
			};
			return options;
		}
	}

	public enum MqttClientConnectResultCode
	{
		Success = 0,
		UnspecifiedError = 128,
		ClientIdentifierNotValid = 133,
		BadUserNameOrPassword = 134,
		NotAuthorized = 135,
		ServerUnavailable = 136,
		Banned = 138
	}

	public class MqttClientConnectResult
	{
		public MqttClientConnectResultCode ResultCode { get; internal set; }

		public string ReasonString { get; internal set; }

		public bool IsSessionPresent { get; internal set; }

		/// <summary>The client id that the server gave a client that connected without one.</summary>
		public string AssignedClientIdentifier { get; internal set; }
	}

	public enum MqttClientDisconnectReason
	{
		NormalDisconnection = 0,
		UnspecifiedError = 128,
		ServerShuttingDown = 139,
		SessionTakenOver = 142
	}

	public class MqttClientConnectedEventArgs : EventArgs
	{
		public MqttClientConnectedEventArgs(MqttClientConnectResult connectResult)
		{
			ConnectResult = connectResult;
		}

		public MqttClientConnectResult ConnectResult { get; }
	}

	public class MqttClientDisconnectedEventArgs : EventArgs
	{
		public MqttClientDisconnectedEventArgs(bool clientWasConnected, MqttClientConnectResult connectResult,
			MqttClientDisconnectReason reason, string reasonString, Exception exception)
		{
			ClientWasConnected = clientWasConnected;
			ConnectResult = connectResult;
			Reason = reason;
			ReasonString = reasonString;
			Exception = exception;
		}

		public bool ClientWasConnected { get; }

		/// <summary>The server's answer to a connect that it refused; null otherwise.</summary>
		public MqttClientConnectResult ConnectResult { get; }

		public MqttClientDisconnectReason Reason { get; }

		public string ReasonString { get; }

		/// <summary>Null for a disconnection that the client asked for.</summary>
		public Exception Exception { get; }
	}

	public class MqttApplicationMessageReceivedEventArgs : EventArgs
	{
		public MqttApplicationMessageReceivedEventArgs(string clientId, MqttApplicationMessage applicationMessage)
		{
			ClientId = clientId;
			ApplicationMessage = applicationMessage;
		}

		public string ClientId { get; }

		public MqttApplicationMessage ApplicationMessage { get; }
	}
}
