/*
 * Holds publish options for a topic: retain flag, optional expiry interval, response topic,
 * correlation data and user properties, all set once by a constructor and then read-only.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

internal class MqttSendTopicRecord
{
    /// <summary>
    /// Defaults to not retained, no expiry, response topic or correlation data, and an empty
    /// user-property sequence.
    /// </summary>
    public MqttSendTopicRecord()
        : this(false, null, null, null, Array.Empty<KeyValuePair<string, string>>())
    {
    }

    public MqttSendTopicRecord(bool retain, long? messageExpiryInterval, [CanBeNull] string responseTopic, [CanBeNull] byte[] correlationData, [NotNull] IEnumerable<KeyValuePair<string, string>> userProperties)
    {
        CorrelationData = correlationData;
        MessageExpiryInterval = messageExpiryInterval;
        ResponseTopic = responseTopic;
        Retain = retain;
        // Stores the caller's sequence reference as given, without copying it.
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
