// Stand-in for MQTTnet 4.x: the MQTT server, as a plain in-process broker. StartAsync registers its endpoints by port
// in this process; clients that connect to a local host name and that port reach it. It keeps sessions (clean or
// persistent, by client id), subscriptions with '+'/'#' filters, retained messages and last wills; every publish is
// handed to each connected session with a matching filter, in order. QoS levels are kept but all deliveries are
// in-process; messages for disconnected persistent sessions are not queued.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using MQTTnet.Adapter;
using MQTTnet.Client;
using MQTTnet.Exceptions;
using MQTTnet.Protocol;

namespace MQTTnet.Server
{
	public interface IMqttServerCertificateCredentials
	{
		string Password { get; }
	}

	public sealed class MqttServerOptions
	{
		internal bool DefaultEndpoint { get; set; }

		internal int DefaultEndpointPort { get; set; } = 1883;

		internal bool EncryptedEndpoint { get; set; }

		internal int EncryptedEndpointPort { get; set; } = 8883;

		internal byte[] Certificate { get; set; }

		internal IMqttServerCertificateCredentials CertificateCredentials { get; set; }
	}

	public sealed class MqttServerOptionsBuilder
	{
		private readonly MqttServerOptions _options = new();

		public MqttServerOptionsBuilder WithDefaultEndpoint()
		{
			_options.DefaultEndpoint = true;
			return this;
		}

		/// <summary>Lets a test run its own broker on a port of its choice.</summary>
		public MqttServerOptionsBuilder WithDefaultEndpointPort(int port)
		{
			_options.DefaultEndpointPort = port;
			return this;
		}

		public MqttServerOptionsBuilder WithEncryptedEndpoint()
		{
			_options.EncryptedEndpoint = true;
			return this;
		}

		/// <summary>The certificate (with its private key, as PFX bytes) that the encrypted endpoint presents.</summary>
		public MqttServerOptionsBuilder WithEncryptionCertificate(byte[] value, IMqttServerCertificateCredentials credentials = null)
		{
			_options.Certificate = value;
			_options.CertificateCredentials = credentials;
			return this;
		}

		public MqttServerOptions Build() => _options;
	}

	public sealed class InjectedMqttApplicationMessage
	{
		public InjectedMqttApplicationMessage(MqttApplicationMessage applicationMessage)
		{
			ApplicationMessage = applicationMessage ?? throw new ArgumentNullException(nameof(applicationMessage));
		}

		public MqttApplicationMessage ApplicationMessage { get; }
	}

	public sealed class MqttServer : IDisposable
	{
		private readonly object _sync = new();

		private readonly MqttServerOptions _options;

		private readonly Dictionary<string, MqttServerSession> _sessions = new(StringComparer.Ordinal);

		private readonly Dictionary<string, MqttApplicationMessage> _retainedMessages = new(StringComparer.Ordinal);

		internal MqttServer(MqttServerOptions options)
		{
			_options = options;
		}

		public bool IsStarted { get; private set; }

		public Task StartAsync()
		{
			lock (_sync)
			{
				if (IsStarted)
					throw new InvalidOperationException("The MQTT server is already started.");
			}
			X509Certificate2 certificate = null;
			if (_options.EncryptedEndpoint)
			{
				if (_options.Certificate == null)
					throw new ArgumentException("The encrypted endpoint has no certificate.");
				certificate = new X509Certificate2(_options.Certificate, _options.CertificateCredentials?.Password);
			}
			try
			{
				if (_options.DefaultEndpoint)
					InProcessEndpoints.Register(_options.DefaultEndpointPort, this, null);
				if (_options.EncryptedEndpoint)
					InProcessEndpoints.Register(_options.EncryptedEndpointPort, this, certificate);
			}
			catch
			{
				InProcessEndpoints.Unregister(this);
				throw;
			}
			lock (_sync)
				IsStarted = true;
			return Task.CompletedTask;
		}

		public Task StopAsync()
		{
			InProcessEndpoints.Unregister(this);
			List<MqttServerConnection> connections;
			lock (_sync)
			{
				IsStarted = false;
				connections = _sessions.Values.Select(session => session.Connection).Where(connection => connection != null).ToList();
				_sessions.Clear();
				_retainedMessages.Clear();
			}
			foreach (var connection in connections)
				connection.Client.OnServerDisconnected(connection, MqttClientDisconnectReason.ServerShuttingDown, "The server is shutting down.");
			return Task.CompletedTask;
		}

		public void Dispose() => StopAsync();

		/// <summary>Publishes a message as if a client had sent it.</summary>
		public Task InjectApplicationMessage(InjectedMqttApplicationMessage injectedApplicationMessage,
			CancellationToken cancellationToken = default)
		{
			if (injectedApplicationMessage == null)
				throw new ArgumentNullException(nameof(injectedApplicationMessage));
			if (!IsStarted)
				throw new InvalidOperationException("The MQTT server is not started.");
			if (!MqttTopicFilterComparer.IsValidTopic(injectedApplicationMessage.ApplicationMessage.Topic))
				throw new MqttProtocolViolationException("The topic of the injected message is empty or contains wildcards.");
			Publish(injectedApplicationMessage.ApplicationMessage);
			return Task.CompletedTask;
		}

		internal MqttServerConnection Connect(MqttClient client, MqttClientOptions options)
		{
			var clientId = options.ClientId;
			string assignedClientId = null;
			if (string.IsNullOrEmpty(clientId))
			{
				// MQTT lets the server name a client without an id only for a clean session.
				if (!options.CleanSession)
				{
					var refusal = new MqttClientConnectResult { ResultCode = MqttClientConnectResultCode.ClientIdentifierNotValid };
					throw new MqttConnectingFailedException(
						$"Connecting with MQTT server failed ({refusal.ResultCode}).", null, refusal);
				}
				clientId = assignedClientId = Guid.NewGuid().ToString("N");
			}
			MqttApplicationMessage will = null;
			if (options.WillTopic != null)
			{
				will = new MqttApplicationMessage
				{
					Topic = options.WillTopic,
					Payload = options.WillPayload ?? Array.Empty<byte>(),
					Retain = options.WillRetain,
					QualityOfServiceLevel = options.WillQualityOfServiceLevel
				};
			}
			MqttServerConnection connection, takenOver;
			lock (_sync)
			{
				if (!IsStarted)
					throw new MqttCommunicationException(new SocketException((int)SocketError.ConnectionRefused));
				_sessions.TryGetValue(clientId, out var session);
				takenOver = session?.Connection;
				if (takenOver != null)
					takenOver.Session.Connection = null;
				var sessionPresent = session != null && !options.CleanSession;
				if (!sessionPresent)
				{
					session = new MqttServerSession();
					_sessions[clientId] = session;
				}
				var connectResult = new MqttClientConnectResult
				{
					ResultCode = MqttClientConnectResultCode.Success,
					IsSessionPresent = sessionPresent,
					AssignedClientIdentifier = assignedClientId
				};
				connection = new MqttServerConnection(this, client, clientId, session, options.CleanSession, will, connectResult);
				session.Connection = connection;
			}
			if (takenOver != null)
			{
				// The older connection with the same client id is closed, as by a lost network connection.
				if (takenOver.Will != null)
					Publish(takenOver.Will);
				takenOver.Client.OnServerDisconnected(takenOver, MqttClientDisconnectReason.SessionTakenOver,
					"Another client connected with the same client id.");
			}
			return connection;
		}

		internal void Disconnect(MqttServerConnection connection, bool publishWill)
		{
			lock (_sync)
			{
				if (connection.Session.Connection != connection)
					return;
				connection.Session.Connection = null;
				if (connection.CleanSession && _sessions.TryGetValue(connection.ClientId, out var session) && session == connection.Session)
					_sessions.Remove(connection.ClientId);
			}
			if (publishWill && connection.Will != null)
				Publish(connection.Will);
		}

		internal void Publish(MqttApplicationMessage applicationMessage)
		{
			var topic = applicationMessage.Topic;
			lock (_sync)
			{
				if (applicationMessage.Retain)
				{
					// A retained message with an empty payload clears the retained message of its topic.
					if (applicationMessage.Payload == null || applicationMessage.Payload.Length == 0)
						_retainedMessages.Remove(topic);
					else
						_retainedMessages[topic] = applicationMessage.CopyWithRetain(true);
				}
				// Handed over under the lock, so every subscriber sees the publishes in one order.
				foreach (var session in _sessions.Values)
				{
					var connection = session.Connection;
					if (connection != null && session.Subscriptions.Keys.Any(filter => MqttTopicFilterComparer.IsMatch(topic, filter)))
						connection.Client.Deliver(applicationMessage.CopyWithRetain(false));
				}
			}
		}

		internal void Subscribe(MqttServerConnection connection, string topicFilter, MqttQualityOfServiceLevel qualityOfServiceLevel)
		{
			lock (_sync)
			{
				if (connection.Session.Connection != connection)
					throw new MqttCommunicationException("The MQTT client is not connected.");
				connection.Session.Subscriptions[topicFilter] = qualityOfServiceLevel;
				foreach (var retainedMessage in _retainedMessages.Values)
				{
					if (MqttTopicFilterComparer.IsMatch(retainedMessage.Topic, topicFilter))
						connection.Client.Deliver(retainedMessage);
				}
			}
		}

		internal void Unsubscribe(MqttServerConnection connection, string topicFilter)
		{
			lock (_sync)
			{
				if (connection.Session.Connection != connection)
					throw new MqttCommunicationException("The MQTT client is not connected.");
				connection.Session.Subscriptions.Remove(topicFilter);
			}
		}
	}

	internal sealed class MqttServerSession
	{
		public readonly Dictionary<string, MqttQualityOfServiceLevel> Subscriptions = new(StringComparer.Ordinal);

		public MqttServerConnection Connection;
	}

	/// <summary>The server's side of one client connection.</summary>
	internal sealed class MqttServerConnection
	{
		internal MqttServerConnection(MqttServer server, MqttClient client, string clientId, MqttServerSession session, bool cleanSession,
			MqttApplicationMessage will, MqttClientConnectResult connectResult)
		{
			Server = server;
			Client = client;
			ClientId = clientId;
			Session = session;
			CleanSession = cleanSession;
			Will = will;
			ConnectResult = connectResult;
		}

		public MqttServer Server { get; }

		public MqttClient Client { get; }

		public string ClientId { get; }

		public MqttServerSession Session { get; }

		public bool CleanSession { get; }

		public MqttApplicationMessage Will { get; }

		public MqttClientConnectResult ConnectResult { get; }
	}

	/// <summary>The endpoints of the servers started in this process, by port, standing in for the network.</summary>
	internal static class InProcessEndpoints
	{
		private static readonly Dictionary<int, (MqttServer Server, X509Certificate2 Certificate)> Endpoints = new();

		internal static void Register(int port, MqttServer server, X509Certificate2 certificate)
		{
			lock (Endpoints)
			{
				if (Endpoints.ContainsKey(port))
					throw new SocketException((int)SocketError.AddressAlreadyInUse);
				Endpoints.Add(port, (server, certificate));
			}
		}

		internal static void Unregister(MqttServer server)
		{
			lock (Endpoints)
			{
				foreach (var port in Endpoints.Where(pair => pair.Value.Server == server).Select(pair => pair.Key).ToList())
					Endpoints.Remove(port);
			}
		}

		internal static MqttServerConnection Connect(MqttClient client, MqttClientOptions options)
		{
			string host;
			int port;
			var tlsOptions = options.ChannelOptions?.TlsOptions;
			var useTls = tlsOptions?.UseTls == true;
			switch (options.ChannelOptions)
			{
				case MqttClientTcpOptions tcpOptions:
					host = tcpOptions.Server;
					port = tcpOptions.Port ?? (useTls ? 8883 : 1883);
					break;
				case MqttClientWebSocketOptions webSocketOptions:
					if (!Uri.TryCreate(webSocketOptions.Uri, UriKind.Absolute, out var uri))
						throw new ArgumentException($"The WebSocket URI \"{webSocketOptions.Uri}\" is not valid.");
					useTls |= uri.Scheme == "wss";
					host = uri.Host;
					port = uri.Port != -1 ? uri.Port : useTls ? 443 : 80;
					break;
				default:
					throw new ArgumentException("The client options have no TCP or WebSocket channel options.", nameof(options));
			}
			if (string.IsNullOrEmpty(host))
				throw new ArgumentException("The server host is not set.", nameof(options));
			if (!IsLocalHost(host))
				throw new MqttCommunicationException(new SocketException((int)SocketError.HostNotFound));
			(MqttServer Server, X509Certificate2 Certificate) endpoint;
			lock (Endpoints)
			{
				if (!Endpoints.TryGetValue(port, out endpoint))
					throw new MqttCommunicationException(new SocketException((int)SocketError.ConnectionRefused));
			}
			var encrypted = endpoint.Certificate != null;
			if (useTls != encrypted)
			{
				// What the two sides of a TLS/plain mix-up see on a real network.
				throw useTls
					? new MqttCommunicationException(new IOException("The handshake failed due to an unexpected packet format."))
					: new MqttCommunicationException(new SocketException((int)SocketError.ConnectionReset));
			}
			if (encrypted)
				Handshake(endpoint.Certificate, tlsOptions);
			return endpoint.Server.Connect(client, options);
		}

		private static void Handshake(X509Certificate2 serverCertificate, MqttClientTlsOptions tlsOptions)
		{
			bool accepted;
			try
			{
				tlsOptions.ClientCertificatesProvider?.GetCertificates();
				using var chain = new X509Chain();
				chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
				var sslPolicyErrors = chain.Build(serverCertificate) ? SslPolicyErrors.None : SslPolicyErrors.RemoteCertificateChainErrors;
				accepted = tlsOptions.CertificateValidationHandler?.Invoke(
					new MqttClientCertificateValidationEventArgs(serverCertificate, chain, sslPolicyErrors))
					?? sslPolicyErrors == SslPolicyErrors.None;
			}
			catch (Exception exception)
			{
				throw new MqttCommunicationException(exception);
			}
			if (!accepted)
				throw new MqttCommunicationException(
					new AuthenticationException("The remote certificate is invalid according to the validation procedure."));
		}

		private static bool IsLocalHost(string host)
		{
			host = host.Trim('[', ']');
			if (string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase) ||
				string.Equals(host, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
				return true;
			return IPAddress.TryParse(host, out var address) && (IPAddress.IsLoopback(address) ||
				address.Equals(IPAddress.Any) || address.Equals(IPAddress.IPv6Any));
		}
	}
}
