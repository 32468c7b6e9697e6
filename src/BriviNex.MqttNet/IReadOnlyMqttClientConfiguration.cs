using MQTTnet.Client;
using BriviNex.BaseLib.Security.Internal;

namespace BriviNex.MqttNet;

/// <summary>
/// Provides read-only access to a configuration of an MQTT client.
/// </summary>
public interface IReadOnlyMqttClientConfiguration
{
    /// <summary>
    /// The provider of local certificates and of the validation of remote certificates, or null if none is configured.
    /// </summary>
    ICertificateSecurityProvider? CertificateSecurityProvider { get; }

    /// <summary>
    /// The options for the basic MQTT client.
    /// </summary>
    MqttClientOptions MqttClientOptions { get; }

    /// <summary>
    /// The "MQTT over TCP" part of the options for the basic MQTT client.
    /// </summary>
    MqttClientTcpOptions MqttClientTcpOptions { get; }

    /// <summary>
    /// The "MQTT over WebSocket" part of the options for the basic MQTT client.
    /// </summary>
    MqttClientWebSocketOptions MqttClientWebSocketOptions { get; }
}
