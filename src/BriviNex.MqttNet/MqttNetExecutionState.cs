/*
 * Turns a channel-neutral MqttMessage into an MQTTnet application message and sends it, either by
 * enqueueing it on a managed MQTT client or by injecting it into a managed MQTT server. Each
 * public Publish overload checks its arguments, starts the matching PublishAsync and blocks until
 * it finishes. A fault comes back as a returned exception rather than a thrown one, and success
 * returns null. Both send paths build the message through MakeApplicationMessage, so its shape
 * depends only on the protocol version. The static MqttFactory is created once and shared by every
 * derived execution state.
 */
using BriviNex.BaseLib.Communication.Mqtt;
using BriviNex.BaseLib.Diagnostics;
using MQTTnet;
using MQTTnet.Formatter;
using MQTTnet.Protocol;
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using MQTTnet.Extensions.ManagedClient;
using MQTTnet.Packets;
using MQTTnet.Server;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.MqttNet.ManagedServer;

namespace BriviNex.MqttNet;

/// <summary>
/// Abstract base class for classes that encapsulate the internal state for a particular MQTTnet-based <see cref="IMessageChannel"/> instance.
/// </summary>
public abstract class MqttNetExecutionState
: MqttExecutionState
{
    /// <summary>
    /// An MQTT factory.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected static MqttFactory MqttFactory { get; } = new();

    /// <summary>
    /// Publishes a given MQTT message to a given topic with given QoS.
    /// </summary>
    protected static Exception? Publish(IManagedMqttClient managedMqttClient, MqttProtocolVersion mqttProtocolVersion,
        string topicName, MqttMessage mqttMessage, byte publishQoS)
    {
        // Check
        Always.RequiresNotNull(managedMqttClient);
        Always.RequiresNotNull(topicName);
        Always.RequiresNotNull(mqttMessage);
        // ReSharper disable once RedundantArgumentDefaultValue
        Always.Requires(publishQoS < 3);

        // The task is started before the try block; only waiting on it can raise the fault that
        // gets caught.
        var publishTask = PublishAsync(managedMqttClient, mqttProtocolVersion, topicName, mqttMessage, publishQoS);

        try
        {
            // Wait has no timeout, so the caller blocks until the enqueue task completes. A
            // faulted or cancelled task surfaces here as an AggregateException.
            publishTask.Wait();
        }
        catch (AggregateException e)
        {
            // The wrapper itself is returned, so callers see the original failure as an inner
            // exception.
            return e;
        }
        return null;
    }

    /// <summary>
    /// Publishes a given MQTT message to a given topic with given QoS.
    /// </summary>
    protected static Exception? Publish(IManagedMqttServer managedMqttServer, MqttProtocolVersion mqttProtocolVersion,
        string topicName, MqttMessage mqttMessage, byte publishQoS)
    {
        // Check
        Always.RequiresNotNull(managedMqttServer);
        Always.RequiresNotNull(topicName);
        Always.RequiresNotNull(mqttMessage);
        // ReSharper disable once RedundantArgumentDefaultValue
        Always.Requires(publishQoS < 3);

        // Same blocking pattern as the client overload, but the message goes through the server's
        // publish path.
        var publishTask = PublishAsync(managedMqttServer, mqttProtocolVersion, topicName, mqttMessage, publishQoS);

        try
        {
            publishTask.Wait();
        }
        catch (AggregateException e)
        {
            return e;
        }
        return null;
    }

    /// <summary>
    /// The QoS byte is cast directly to the library's level enum, which relies on the publishQoS
    /// &lt; 3 check in Publish, so only 0, 1 or 2 arrive here.
    /// </summary>
    private static MqttApplicationMessage MakeApplicationMessage(MqttProtocolVersion mqttProtocolVersion,
        string topicName, MqttMessage mqttMessage, byte publishQoS)
    {
        // May be MQTT 5
        string? contentType = null;
        byte[]? correlationData = null;
        uint? messageExpiryInterval = null;
        MqttPayloadFormatIndicator? payloadFormatIndicator = null;
        string? responseTopic = null;
        List<MqttUserProperty>? userProperties = null;
        // MQTT 5 properties are copied only for V500 or later, or for Unknown. For V311, content
        // type, correlation data, response topic and user properties stay null, while topic,
        // payload, QoS and retain are still set.
        if ((mqttProtocolVersion == MqttProtocolVersion.Unknown) || (mqttProtocolVersion >= MqttProtocolVersion.V500))
        {
            contentType = mqttMessage.ContentType;
            correlationData = mqttMessage.CorrelationData;
            messageExpiryInterval = (uint?) mqttMessage.MessageExpiryInterval;
            payloadFormatIndicator = (MqttPayloadFormatIndicator?) mqttMessage.PayloadFormatIndicator;
            responseTopic = mqttMessage.ResponseTopic;
            // Each key/value pair becomes one MqttUserProperty, in enumeration order.
            userProperties = mqttMessage.UserProperties.Select(pair => new MqttUserProperty(pair.Key, pair.Value)).ToList();
        }

        // Always
        var applicationMessage = new MqttApplicationMessage
        {
            ContentType = contentType,
            CorrelationData = correlationData,
            Payload = mqttMessage.Payload,
            ResponseTopic = responseTopic,
            QualityOfServiceLevel = (MqttQualityOfServiceLevel)publishQoS,
            Retain = mqttMessage.Retain,
            Topic = topicName,
            UserProperties = userProperties
        };
        // These two are assigned only when present, so a missing value keeps the application
        // message's own default.
        if (messageExpiryInterval.HasValue)
            applicationMessage.MessageExpiryInterval = messageExpiryInterval.Value;
        if (payloadFormatIndicator.HasValue)
            applicationMessage.PayloadFormatIndicator = (MqttPayloadFormatIndicator) payloadFormatIndicator;

        return applicationMessage;
    }

    private static Task PublishAsync(IManagedMqttClient managedMqttClient, MqttProtocolVersion mqttProtocolVersion,
        string topicName, MqttMessage mqttMessage, byte publishQoS)
    {
        var applicationMessage = MakeApplicationMessage(mqttProtocolVersion, topicName, mqttMessage, publishQoS);
        // The message is handed to the managed client's queue, and the returned task tracks that
        // enqueue.
        return managedMqttClient.EnqueueAsync(applicationMessage);
    }

    private static Task PublishAsync(IManagedMqttServer managedMqttServer, MqttProtocolVersion mqttProtocolVersion,
        string topicName, MqttMessage mqttMessage, byte publishQoS)
    {
        var applicationMessage = MakeApplicationMessage(mqttProtocolVersion, topicName, mqttMessage, publishQoS);
        // The message is wrapped so the server can publish it without it coming from a connected
        // client.
        var injectedApplicationMessage = new InjectedMqttApplicationMessage(applicationMessage);
        // CancellationToken.None means only the task's own completion or fault ends the caller's
        // Wait.
        return managedMqttServer.PublishAsync(injectedApplicationMessage, CancellationToken.None);
    }
}
