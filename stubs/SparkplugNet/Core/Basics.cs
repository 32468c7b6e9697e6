// Stand-in for SparkplugNet: enumerations, the metric interface, connection options, and the payload object that
// travels with an MQTT message. No protobuf: the message bytes are a readable summary, and the payload object is
// attached to that byte array; a receiver gets its own copy of the metrics.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using MQTTnet.Client;
using SparkplugNet.Core.Enumerations;
using SparkplugNet.Core.Interfaces;

namespace SparkplugNet.Core.Enumerations
{
	public enum SparkplugSpecificationVersion
	{
		/// <summary>Sparkplug 2.2: host state on "STATE/{host}" as ONLINE/OFFLINE.</summary>
		Version22,

		/// <summary>Sparkplug 3.0: host state on "spBv1.0/STATE/{host}" as JSON with online and timestamp.</summary>
		Version30
	}

	public enum SparkplugMessageType
	{
		NodeBirth,
		NodeDeath,
		DeviceBirth,
		DeviceDeath,
		NodeData,
		DeviceData,
		NodeCommand,
		DeviceCommand,
		StateMessage
	}

	public enum SparkplugMqttProtocolVersion
	{
		V311,
		V500
	}
}

namespace SparkplugNet.Core.Interfaces
{
	public interface IMetric
	{
		string Name { get; set; }

		object Value { get; }
	}
}

namespace SparkplugNet.Core
{
	public class SparkplugBaseOptions
	{
		public SparkplugBaseOptions(string brokerAddress, int port, string clientId, string userName, string password,
			string scadaHostIdentifier, TimeSpan reconnectInterval, SparkplugMqttProtocolVersion mqttProtocolVersion,
			MqttClientTlsOptions mqttTlsOptions, MqttClientWebSocketOptions webSocketParameters, CancellationToken? cancellationToken)
		{
			BrokerAddress = brokerAddress;
			Port = port;
			ClientId = clientId;
			UserName = userName;
			Password = password;
			ScadaHostIdentifier = scadaHostIdentifier;
			ReconnectInterval = reconnectInterval;
			MqttProtocolVersion = mqttProtocolVersion;
			MqttTlsOptions = mqttTlsOptions;
			WebSocketParameters = webSocketParameters;
			CancellationToken = cancellationToken;
		}

		/// <summary>The broker host, or the WebSocket URI when <see cref="WebSocketParameters"/> are given.</summary>
		public string BrokerAddress { get; set; }

		/// <summary>The TCP port; a negative value means the default port.</summary>
		public int Port { get; set; }

		public string ClientId { get; set; }

		public string UserName { get; set; }

		public string Password { get; set; }

		/// <summary>For a node, the primary host application that it waits for; for an application, its own host id.</summary>
		public string ScadaHostIdentifier { get; set; }

		public TimeSpan ReconnectInterval { get; set; }

		public SparkplugMqttProtocolVersion MqttProtocolVersion { get; set; }

		public MqttClientTlsOptions MqttTlsOptions { get; set; }

		public MqttClientWebSocketOptions WebSocketParameters { get; set; }

		public CancellationToken? CancellationToken { get; set; }
	}

	/// <summary>What differs between Sparkplug A and B for the shared node and application code.</summary>
	internal abstract class PayloadFormat<T>
		where T : IMetric, new()
	{
		public abstract string NamespaceText { get; }

		public abstract Data.PayloadBase<T> CreatePayload();

		/// <summary>The bdSeq metric of births and deaths.</summary>
		public abstract T CreateSequenceMetric(long value);
	}

	/// <summary>Converts metric values to the CLR type that a data type stands for (null type: any value).</summary>
	internal static class MetricValues
	{
		internal static object To(object value, Type type)
		{
			if (value == null || type == null || type.IsInstanceOfType(value))
				return value;
			if (type.IsArray)
			{
				var source = (Array)value;
				var elementType = type.GetElementType();
				var result = Array.CreateInstance(elementType, source.Length);
				for (var index = 0; index < source.Length; index++)
					result.SetValue(To(source.GetValue(index), elementType), index);
				return result;
			}
			if (type == typeof(DateTimeOffset))
			{
				return value switch
				{
					DateTime dateTime => new DateTimeOffset(dateTime.ToUniversalTime()),
					ulong milliseconds => DateTimeOffset.FromUnixTimeMilliseconds((long)milliseconds),
					long milliseconds => DateTimeOffset.FromUnixTimeMilliseconds(milliseconds),
					_ => throw new InvalidCastException($"A {value.GetType()} value is not a date and time.")
				};
			}
			if (type == typeof(Guid))
				return Guid.Parse((string)value);
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}
	}
}

namespace SparkplugNet.Core.Data
{
	public abstract class PayloadBase<T>
		where T : IMetric, new()
	{
		private static readonly ConditionalWeakTable<byte[], PayloadBase<T>> Attached = new();

		/// <summary>Milliseconds since 1970-01-01 UTC.</summary>
		public ulong Timestamp { get; set; }

		/// <summary>The message sequence number (0 to 255); null where the message type has none.</summary>
		public ulong? Seq { get; set; }

		public List<T> Metrics { get; set; } = new();

		public override string ToString()
			=> $"seq={Seq?.ToString() ?? "-"} timestamp={Timestamp} metrics=[" +
				string.Join(", ", Metrics.Select(metric => metric.Name + "=" + Convert.ToString(metric.Value, CultureInfo.InvariantCulture))) + "]";

		private protected abstract T CopyMetric(T metric);

		/// <summary>The bytes to publish; the payload object travels with this very array.</summary>
		internal byte[] ToMessageBytes()
		{
			var bytes = Encoding.UTF8.GetBytes(ToString());
			Attached.Add(bytes, this);
			return bytes;
		}

		/// <summary>A copy of the payload published with these bytes; null for bytes that no Sparkplug component of this version sent.</summary>
		internal static PayloadBase<T> FromMessageBytes(byte[] bytes)
		{
			if (bytes == null || !Attached.TryGetValue(bytes, out var payload))
				return null;
			var copy = (PayloadBase<T>)payload.MemberwiseClone();
			copy.Metrics = payload.Metrics.Select(payload.CopyMetric).ToList();
			return copy;
		}
	}
}
