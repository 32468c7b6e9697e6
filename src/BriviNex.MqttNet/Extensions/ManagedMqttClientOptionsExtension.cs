/*
 * Copies ManagedMqttClientOptions value by value into a new instance, so the copy can be changed
 * without touching the source. The nested client options go through TypedClone, while every other
 * value, including the Storage reference, is assigned as it is.
 */
using MQTTnet.Extensions.ManagedClient;

namespace BriviNex.MqttNet.Extensions;

/// <summary>
/// Extension that creates a strongly-typed clone.
/// </summary>
internal static class ManagedMqttClientOptionsExtension
{
    /// <summary>
    /// Creates a strongly-typed clone of the object.
    /// </summary>
    /// <param name="managedMqttClientOptions"></param>
    public static ManagedMqttClientOptions TypedClone(this ManagedMqttClientOptions managedMqttClientOptions)
    {
        var resultManagedMqttClientOptions = new ManagedMqttClientOptions
        {
            AutoReconnectDelay = managedMqttClientOptions.AutoReconnectDelay
        };
        // A null ClientOptions stays null because of the null-conditional call; otherwise the copy
        // gets the TypedClone result instead of the source's own object.
        resultManagedMqttClientOptions.ClientOptions = managedMqttClientOptions.ClientOptions?.TypedClone();
        resultManagedMqttClientOptions.ConnectionCheckInterval = managedMqttClientOptions.ConnectionCheckInterval;
        resultManagedMqttClientOptions.MaxPendingMessages = managedMqttClientOptions.MaxPendingMessages;
        resultManagedMqttClientOptions.MaxTopicFiltersInSubscribeUnsubscribePackets = managedMqttClientOptions.MaxTopicFiltersInSubscribeUnsubscribePackets;
        resultManagedMqttClientOptions.PendingMessagesOverflowStrategy = managedMqttClientOptions.PendingMessagesOverflowStrategy;
        resultManagedMqttClientOptions.Storage = managedMqttClientOptions.Storage;
        return resultManagedMqttClientOptions;
    }
}
