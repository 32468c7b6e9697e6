namespace BriviNex.BaseLib.Communication.Mqtt;

/// <summary>
/// An MQTT application message, independent of a particular MQTT library: the payload, the retain
/// flag, and the optional MQTT 5 properties.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public sealed class MqttMessage
{
	/// <summary>
	/// Initializes a new instance of the <see cref="MqttMessage"/> class.
	/// </summary>
	/// <param name="payload">The payload.</param>
	/// <param name="retain">Whether the message is to be (or was) retained by the broker.</param>
	/// <param name="payloadFormatIndicator">The MQTT 5 payload format indicator (1 for UTF-8 text), if any.</param>
	/// <param name="messageExpiryInterval">The MQTT 5 message expiry interval, in seconds, if any.</param>
	/// <param name="contentType">The MQTT 5 content type, if any.</param>
	/// <param name="responseTopic">The MQTT 5 response topic, if any.</param>
	/// <param name="correlationData">The MQTT 5 correlation data, if any.</param>
	/// <param name="userProperties">The MQTT 5 user properties; none when <c>null</c>.</param>
	/// <exception cref="ArgumentNullException"><paramref name="payload"/> is <c>null</c>.</exception>
	public MqttMessage([NotNull] byte[] payload, bool retain = false, [CanBeNull] byte? payloadFormatIndicator = null,
		[CanBeNull] long? messageExpiryInterval = null, [CanBeNull] string contentType = null,
		[CanBeNull] string responseTopic = null, [CanBeNull] byte[] correlationData = null,
		[CanBeNull] IEnumerable<KeyValuePair<string, string>> userProperties = null)
	{
		Payload = payload ?? throw new ArgumentNullException(nameof(payload));
		Retain = retain;
		PayloadFormatIndicator = payloadFormatIndicator;
		MessageExpiryInterval = messageExpiryInterval;
		ContentType = contentType;
		ResponseTopic = responseTopic;
		CorrelationData = correlationData;
		// The user properties are copied, so that the message does not change with the caller's
		// collection.
		UserProperties = userProperties?.ToArray() ?? Array.Empty<KeyValuePair<string, string>>();
	}

	/// <summary>
	/// The payload.
	/// </summary>
	[NotNull]
	public byte[] Payload { get; }

	/// <summary>
	/// Whether the message is to be (or was) retained by the broker.
	/// </summary>
	public bool Retain { get; }

	/// <summary>
	/// The MQTT 5 payload format indicator (1 for UTF-8 text), if any.
	/// </summary>
	[CanBeNull]
	public byte? PayloadFormatIndicator { get; }

	/// <summary>
	/// The MQTT 5 message expiry interval, in seconds, if any.
	/// </summary>
	[CanBeNull]
	public long? MessageExpiryInterval { get; }

	/// <summary>
	/// The MQTT 5 content type, if any.
	/// </summary>
	[CanBeNull]
	public string ContentType { get; }

	/// <summary>
	/// The MQTT 5 response topic, if any.
	/// </summary>
	[CanBeNull]
	public string ResponseTopic { get; }

	/// <summary>
	/// The MQTT 5 correlation data, if any.
	/// </summary>
	[CanBeNull]
	public byte[] CorrelationData { get; }

	/// <summary>
	/// The MQTT 5 user properties, in their order.
	/// </summary>
	[NotNull]
	public IEnumerable<KeyValuePair<string, string>> UserProperties { get; }

	public override string ToString()
	{
		return FormattableString.Invariant($"MQTT message: {Payload.Length} byte(s), retain {Retain}");
	}
}
