using System;
using MQTTnet.Client;

namespace BriviNex.MqttNet.Extensions;

/// <summary>
/// Extension to strongly-typed channel options.
/// </summary>
internal static class IMqttClientChannelOptionsExtension
{
    /// <summary>
    /// Creates a strongly-typed clone of the object.
    /// </summary>
    /// <param name="mqttClientChannelOptions"></param>
    /// <returns></returns>
    /// <exception cref="ArgumentException"><paramref name="mqttClientChannelOptions" /> is not one of the known types.</exception>
    public static IMqttClientChannelOptions TypedClone(this IMqttClientChannelOptions mqttClientChannelOptions)
    {
        // Validation
        // ReSharper disable once HeuristicUnreachableCode
        switch (mqttClientChannelOptions)
        {
            case MqttClientTcpOptions mqttClientTcpOptions:
                return (MqttClientTcpOptions)mqttClientTcpOptions.Clone();
            case MqttClientWebSocketOptions mqttClientWebSocketOptions:
                return (MqttClientWebSocketOptions)mqttClientWebSocketOptions.Clone();
            // Only the TCP and WebSocket options types can be cloned; any other implementation is
            // rejected.
            default:
                throw new ArgumentException("IMqttClientChannelOptions is not one of the known types.",
                    nameof(mqttClientChannelOptions));
        }
    }
}
