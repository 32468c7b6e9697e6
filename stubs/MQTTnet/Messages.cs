// Stand-in for MQTTnet 4.x: application messages, protocol enumerations, MQTT topic filter matching and the
// exception types that BriviNex names. Messages travel in-process only (see Server.cs).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MQTTnet.Client;
using MQTTnet.Packets;
using MQTTnet.Protocol;

namespace MQTTnet
{
	public class MqttApplicationMessage
	{
		public string Topic { get; set; }

		public byte[] Payload { get; set; }

		public MqttQualityOfServiceLevel QualityOfServiceLevel { get; set; }

		public bool Retain { get; set; }

		public string ContentType { get; set; }

		public byte[] CorrelationData { get; set; }

		public string ResponseTopic { get; set; }

		public uint MessageExpiryInterval { get; set; }

		public MqttPayloadFormatIndicator PayloadFormatIndicator { get; set; }

		public List<MqttUserProperty> UserProperties { get; set; }

		/// <summary>The copy handed to one subscriber; the payload array is shared, not copied.</summary>
		internal MqttApplicationMessage CopyWithRetain(bool retain)
		{
			var copy = (MqttApplicationMessage)MemberwiseClone();
			copy.Retain = retain;
			return copy;
		}
	}

	public enum MqttTopicFilterCompareResult
	{
		NoMatch,
		IsMatch,
		FilterInvalid,
		TopicInvalid
	}

	/// <summary>MQTT topic filter matching: '+' matches one level, a trailing '#' the parent level and all below.</summary>
	public static class MqttTopicFilterComparer
	{
		private static readonly char[] Wildcards = { '+', '#' };

		public static MqttTopicFilterCompareResult Compare(string topic, string filter)
		{
			if (!IsValidFilter(filter))
				return MqttTopicFilterCompareResult.FilterInvalid;
			if (!IsValidTopic(topic))
				return MqttTopicFilterCompareResult.TopicInvalid;
			var filterLevels = filter.Split('/');
			var topicLevels = topic.Split('/');
			// A wildcard in the first level never matches a topic starting with '$' (such as "$SYS/...").
			if (topic[0] == '$' && (filterLevels[0] == "+" || filterLevels[0] == "#"))
				return MqttTopicFilterCompareResult.NoMatch;
			for (var i = 0; i < filterLevels.Length; i++)
			{
				if (filterLevels[i] == "#")
					return MqttTopicFilterCompareResult.IsMatch;
				if (i >= topicLevels.Length)
					return MqttTopicFilterCompareResult.NoMatch;
				if (filterLevels[i] != "+" && filterLevels[i] != topicLevels[i])
					return MqttTopicFilterCompareResult.NoMatch;
			}
			return filterLevels.Length == topicLevels.Length
				? MqttTopicFilterCompareResult.IsMatch
				: MqttTopicFilterCompareResult.NoMatch;
		}

		internal static bool IsValidTopic(string topic)
			=> !string.IsNullOrEmpty(topic) && topic.IndexOfAny(Wildcards) < 0;

		internal static bool IsValidFilter(string filter)
		{
			if (string.IsNullOrEmpty(filter))
				return false;
			var levels = filter.Split('/');
			for (var i = 0; i < levels.Length; i++)
			{
				var level = levels[i];
				if (level == "#" ? i != levels.Length - 1 : level != "+" && level.IndexOfAny(Wildcards) >= 0)
					return false;
			}
			return true;
		}

		internal static bool IsMatch(string topic, string filter)
			=> Compare(topic, filter) == MqttTopicFilterCompareResult.IsMatch;
	}

	/// <summary>Raises the asynchronous events one handler after the other; a failing handler does not stop the client.</summary>
	internal static class AsyncEvent
	{
		internal static async Task RaiseAsync<T>(Func<T, Task> handlers, T args)
		{
			if (handlers == null)
				return;
			foreach (Func<T, Task> handler in handlers.GetInvocationList())
			{
				try
				{
					await handler(args).ConfigureAwait(false);
				}
				catch (Exception)
				{
					// Handler failures are the handler's business, as in the library (which only logs them).
				}
			}
		}
	}
}

namespace MQTTnet.Packets
{
	public class MqttUserProperty
	{
		public MqttUserProperty(string name, string value)
		{
			Name = name ?? throw new ArgumentNullException(nameof(name));
			Value = value ?? throw new ArgumentNullException(nameof(value));
		}

		public string Name { get; }

		public string Value { get; }
	}
}

namespace MQTTnet.Protocol
{
	public enum MqttQualityOfServiceLevel
	{
		AtMostOnce = 0,
		AtLeastOnce = 1,
		ExactlyOnce = 2
	}

	public enum MqttPayloadFormatIndicator
	{
		Unspecified = 0,
		CharacterData = 1
	}
}

namespace MQTTnet.Formatter
{
	public enum MqttProtocolVersion
	{
		Unknown = 0,
		V310 = 3,
		V311 = 4,
		V500 = 5
	}
}

namespace MQTTnet.Diagnostics
{
	/// <summary>Present so that the callers' <c>using MQTTnet.Diagnostics;</c> resolves; nothing logs in this stand-in.</summary>
	public interface IMqttNetLogger
	{
	}
}

namespace MQTTnet.Exceptions
{
	/// <summary>The connection could not be made or was lost; <see cref="Exception.InnerException"/> tells why.</summary>
	public class MqttCommunicationException : Exception
	{
		public MqttCommunicationException(string message, Exception innerException = null)
			: base(message, innerException)
		{
		}

		public MqttCommunicationException(Exception innerException)
			: base(innerException.Message, innerException)
		{
		}
	}

	public class MqttProtocolViolationException : Exception
	{
		public MqttProtocolViolationException(string message)
			: base(message)
		{
		}
	}
}

namespace MQTTnet.Adapter
{
	/// <summary>The server answered the connect with a result code other than success.</summary>
	public class MqttConnectingFailedException : Exceptions.MqttCommunicationException
	{
		public MqttConnectingFailedException(string message, Exception innerException, MqttClientConnectResult result)
			: base(message, innerException)
		{
			Result = result;
		}

		public MqttClientConnectResult Result { get; }

		public MqttClientConnectResultCode ResultCode => Result?.ResultCode ?? MqttClientConnectResultCode.UnspecifiedError;
	}
}
