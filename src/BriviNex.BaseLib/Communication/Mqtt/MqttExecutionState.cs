using BriviNex.BaseLib.Internal;

namespace BriviNex.BaseLib.Communication.Mqtt;

/// <summary>
/// Base class for the state of an open MQTT message channel: publishes messages and manages the
/// topic subscriptions. It lives while the channel is open, and is disposed when it closes.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public abstract class MqttExecutionState : DisposableObject
{
	/// <summary>
	/// Publishes a message to a topic.
	/// </summary>
	/// <param name="topicName">The name of the topic.</param>
	/// <param name="mqttMessage">The message.</param>
	/// <param name="publishQoS">The quality of service level (0, 1 or 2).</param>
	/// <returns>The exception when publishing failed; otherwise <c>null</c>.</returns>
	[CanBeNull]
	public abstract Exception Publish([NotNull] string topicName, [NotNull] MqttMessage mqttMessage, byte publishQoS);

	/// <summary>
	/// Subscribes to a topic name or filter.
	/// </summary>
	/// <param name="topicNameOrFilter">The topic name or filter.</param>
	/// <param name="subscribeQoS">The quality of service level (0, 1 or 2).</param>
	public abstract void Subscribe([NotNull] string topicNameOrFilter, byte subscribeQoS);

	/// <summary>
	/// Unsubscribes from a topic name or filter.
	/// </summary>
	/// <param name="topicNameOrFilter">The topic name or filter.</param>
	public abstract void Unsubscribe([NotNull] string topicNameOrFilter);
}
