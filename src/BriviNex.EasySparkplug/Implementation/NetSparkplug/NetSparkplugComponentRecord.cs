/*
 * Holds the connection settings and the provider shared by the SparkplugNet component records, and
 * turns them into the values an SDK options object needs. GetSdkSparkplugOptionsData resolves MQTT
 * client options through MqttNetUtilities. It then extracts the host, port, client ID,
 * credentials, TLS or WebSocket settings, reconnect interval and protocol version, and reports any
 * problem as a returned exception instead of throwing. GetConnectionException builds the exception
 * passed on when a connection drops, adding the user name when authentication fails. Derived
 * records implement starting, stopping and event hooking.
 */
using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using MQTTnet.Adapter;
using MQTTnet.Client;
using MQTTnet.Formatter;
using BriviNex.BaseLib.Communication.Mqtt;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.EasySparkplug.Engine.Implementation;
using BriviNex.MqttNet;
using BriviNex.MqttNet.Utilities;
using SparkplugNet.Core;
using SparkplugNet.Core.Enumerations;
using SparkplugNet.Core.Interfaces;
using Check = BriviNex.BaseLib.Diagnostics.Check;

#region Using Directives

#endregion

namespace BriviNex.EasySparkplug.Implementation.NetSparkplug;

internal abstract class NetSparkplugComponentRecord
{
	/// <summary>
	/// Because it is static, this single token source is shared by every component record in the
	/// process.
	/// </summary>
	[NotNull]
	protected static readonly CancellationTokenSource CancellationTokenSource = new CancellationTokenSource();

	/// <exclude />
	public abstract void HookEvents();

	[NotNull]
	public abstract Task StartAsync();

	[NotNull]
	public abstract Task StopAsync();

	/// <exclude />
	public abstract void UnhookEvents();

	protected NetSparkplugComponentRecord([NotNull] SparkplugConnectionDescriptor connectionDescriptor,
		[NotNull] SparkplugConnectionParameters connectionParameters,
		[NotNull] NetSparkplugComponentProvider netSparkplugComponentProvider)
	{
		ConnectionDescriptor = connectionDescriptor;
		ConnectionParameters = connectionParameters;
		NetSparkplugComponentProvider = netSparkplugComponentProvider;
	}

	[NotNull]
	protected static string GetDisconnectReasonDisplayName(MqttClientDisconnectReason mqttClientDisconnectReason)
	{
		// A reason cast from -1 is displayed as "None"; any other value is shown by its enum name.
		return mqttClientDisconnectReason == (MqttClientDisconnectReason)(-1)
			? "None"
			: mqttClientDisconnectReason.ToString();
	}

	private static SparkplugMqttProtocolVersion SdkSparkplugMqttProtocolVersionFromMqttProtocolVersion(MqttProtocolVersion mqttProtocolVersion)
	{
		// Only MQTT 5.0 maps to the SDK's V500; every other version, including 3.1.0, falls back
		// to V311.
		return mqttProtocolVersion switch
		{
			MqttProtocolVersion.V500 => SparkplugMqttProtocolVersion.V500,
			_ => SparkplugMqttProtocolVersion.V311
		};
	}

	/// <summary>
	/// GetConnectionException reads these options for the user name and the password check; while
	/// they are null, the detail shows an empty user name.
	/// </summary>
	[CanBeNull]
	public SparkplugBaseOptions? SdkSparkplugBaseOptions { get; protected set; }

	[NotNull]
	protected SparkplugConnectionDescriptor ConnectionDescriptor { get; }

	[NotNull]
	protected SparkplugConnectionParameters ConnectionParameters { get; }

	[NotNull]
	protected NetSparkplugComponentProvider NetSparkplugComponentProvider { get; }
	

	/// <summary>
	/// Only the BadUserNameOrPassword, NotAuthorized and Banned connect results get an
	/// authentication detail added. The reason name is computed in every case but is used only when
	/// the SDK supplied no exception.
	/// </summary>
	[NotNull]
	protected Exception GetConnectionException<T>([NotNull] SparkplugBase<T>.ConnectionEventArgs sdkConnectionEventArgs)
		where T : IMetric, new()
	{
		if (sdkConnectionEventArgs.Exception is MqttConnectingFailedException mqttConnectingFailedException)
		{
			switch (mqttConnectingFailedException.ResultCode)
			{
				case MqttClientConnectResultCode.BadUserNameOrPassword:
				case MqttClientConnectResultCode.NotAuthorized:
				case MqttClientConnectResultCode.Banned:
					// Only "**" is written when a password exists, and nothing when it is empty,
					// so the password text never goes into the detail.
					var passwordText = string.IsNullOrEmpty(SdkSparkplugBaseOptions?.Password) ? string.Empty : "**";
					mqttConnectingFailedException.AddDetail($"Authentication data: {SdkSparkplugBaseOptions?.UserName}/{passwordText}");
					break;
			}
		}

		string reasonName = GetDisconnectReasonDisplayName(sdkConnectionEventArgs.Reason);
		return sdkConnectionEventArgs.Exception ?? SparkplugEngine.CreateComponentDisconnectedException(reasonName);
	}

	/// <summary>
	/// Returns null on success, or the exception that explains why the options could not be
	/// resolved. Callers must check it before using any out value.
	/// </summary>
	[CanBeNull]
	protected Exception? GetSdkSparkplugOptionsData(
		[NotNull] string clientIdPrefixPart,
		[NotNull] out string brokerAddress,
		out int port,
		[NotNull] out string clientId,
		[NotNull] out string userName,
		[NotNull] out string password,
		out TimeSpan reconnectInterval,
		out SparkplugMqttProtocolVersion sdkSparkplugMqttProtocolVersion,
		[CanBeNull] out MqttClientTlsOptions? mqttClientTlsOptions,
		[CanBeNull] out MqttClientWebSocketOptions? mqttClientWebSocketOptions)
	{
		var brokerDescriptor = ConnectionDescriptor.BrokerDescriptor;

		// Every out parameter is assigned up front because the early returns below leave the
		// method before the real values are known.
		brokerAddress = "";
		port = 0;
		clientId = "";
		userName = "";
		password = "";
		reconnectInterval = TimeSpan.Zero;
		sdkSparkplugMqttProtocolVersion = default;
		mqttClientTlsOptions = null;
		mqttClientWebSocketOptions = null;

		// Resolve client ID, generate one if not provided.
		clientId = ConnectionDescriptor.ClientId;
		if (string.IsNullOrEmpty(clientId))
		{
			// A null or empty configured ID is replaced by a generated one built from the caller's
			// prefix part.
			clientId = MqttUtilities.GenerateClientId(clientIdPrefixPart);
		}

		// Resolve MQTT client options.
		var mqttNetConnectionState = new MqttNetConnectionState();
		ValueResult<MqttClientOptions> mqttClientOptionsResult = MqttNetUtilities.ResolveMqttClientOptions(
			NetSparkplugComponentProvider.MqttClientConfiguration,
			brokerDescriptor.UrlString,
			clientId,
			false,
			NetSparkplugComponentProvider,
			mqttNetConnectionState);
		if (!mqttClientOptionsResult.Succeeded)
		{
			return mqttClientOptionsResult.Exception;
		}

		// From here on the resolved options decide the values; their client ID replaces the one
		// chosen above, or becomes empty when they carry none.
		MqttClientOptions mqttClientOptions = mqttClientOptionsResult.Value;

		// Translate more data properties.
		clientId = mqttClientOptions.ClientId ?? "";
		switch (mqttClientOptions.ChannelOptions)
		{
			case MqttClientTcpOptions mqttClientTcpOptions:
			{
				if (mqttClientTcpOptions.Server == null)
				{
					return new CustomException("Host is missing in the TCP (or TLS) broker descriptor for SparkplugNet.")
						.SetErrorId("BriviNex.{D2C81818}");
				}

				brokerAddress = mqttClientTcpOptions.Server;
				// A missing port becomes -1 rather than a default port number.
				port = mqttClientTcpOptions.Port ?? -1;

				// TLS options are passed on only when UseTls is true, so plain TCP leaves
				// mqttClientTlsOptions null.
				if (mqttClientTcpOptions.TlsOptions?.UseTls == true)
				{
					mqttClientTlsOptions = mqttClientTcpOptions.TlsOptions;
				}

				break;
			}

			case MqttClientWebSocketOptions mqttClientWebSocketOptions2:
				// For WebSocket the TLS options are passed on as they are, without the UseTls
				// check made for TCP.
				mqttClientTlsOptions = mqttClientWebSocketOptions2.TlsOptions;
				mqttClientWebSocketOptions = mqttClientWebSocketOptions2;
				break;

			default:
				// A channel type other than TCP or WebSocket ends the resolution with an error.
				return new CustomException("Client channel options do not resolve to TCP or WebSocket for SparkplugNet.")
					.SetErrorId("BriviNex.{015701C4}");
		}

		IMqttClientCredentialsProvider? mqttClientCredentialsProvider = mqttClientOptions.Credentials;
		if (mqttClientCredentialsProvider != null)
		{
			// Password bytes are decoded as UTF-8. Without a credentials provider, both the user
			// name and the password stay empty.
			userName = mqttClientCredentialsProvider.GetUserName(mqttClientOptions) ?? "";
			byte[] passwordBytes = mqttClientCredentialsProvider.GetPassword(mqttClientOptions);
			if (passwordBytes != null)
			{
				password = Encoding.UTF8.GetString(passwordBytes);
			}
		}

		// ConnectionParameters.ReconnectInterval is read as milliseconds, so 5000 becomes a
		// five-second interval.
		reconnectInterval = TimeSpan.FromMilliseconds(ConnectionParameters.ReconnectInterval);
		sdkSparkplugMqttProtocolVersion = SdkSparkplugMqttProtocolVersionFromMqttProtocolVersion(mqttClientOptions.ProtocolVersion);
		return null;
	}
}
