/*
 * Immutable set of MQTT publish options for a send topic (retain flag, message expiry interval,
 * response topic, correlation data and user properties), all fixed once by the constructor.
 */
using System.Collections.Generic;

using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

internal class MqttSendTopicRecord
{
	/// <summary>
	/// Defaults to no retain, no expiry, no response topic or correlation data, and an empty rather
	/// than null user-property collection.
	/// </summary>
	public MqttSendTopicRecord()
		: this(false, default, default, default, [])
	{
	}

	public MqttSendTopicRecord(bool retain, long? messageExpiryInterval, [CanBeNull] string responseTopic,
		[CanBeNull] byte[] correlationData, [NotNull] IEnumerable<KeyValuePair<string, string>> userProperties)
	{
		CorrelationData = correlationData;
		MessageExpiryInterval = messageExpiryInterval;
		ResponseTopic = responseTopic;
		Retain = retain;
		UserProperties = userProperties;
	}

	public bool Retain { get; }

	[CanBeNull]
	public byte[] CorrelationData { get; }

	public long? MessageExpiryInterval { get; }

	[CanBeNull]
	public string ResponseTopic { get; }

	[NotNull]
	public IEnumerable<KeyValuePair<string, string>> UserProperties { get; }
}
