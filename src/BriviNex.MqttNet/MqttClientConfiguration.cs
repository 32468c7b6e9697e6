using MQTTnet.Client;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Security.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.MqttNet;

/// <summary>
/// Holds a configuration of an MQTT client.
/// </summary>
public class MqttClientConfiguration : Parameters, IReadOnlyMqttClientConfiguration
{
    /// <summary>
    /// Same defaults as the client channel: non-null option objects with no fixed ClientId.
    /// </summary>
    private MqttClientOptions _mqttClientOptions = new() {ClientId = null};
    private MqttClientTcpOptions _mqttClientTcpOptions = new();
    private MqttClientWebSocketOptions _mqttClientWebSocketOptions = new();

    /// <summary>
    /// Unlike the option properties, this may be null, meaning no certificate provider is
    /// configured.
    /// </summary>
    public ICertificateSecurityProvider? CertificateSecurityProvider { get; set; }

    /// <summary>
    /// Holds the options for the basic MQTT client, i.e. <see cref="MqttClient"/>.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    public MqttClientOptions MqttClientOptions
    {
        get => _mqttClientOptions;
        set => _mqttClientOptions = Always.PassThroughNonNull(value);
    }

    /// <summary>
    /// Holds the underlying "MQTT over TCP" part of the options for the basic MQTT client, i.e.
    /// <see cref="MqttClient"/>.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    public MqttClientTcpOptions MqttClientTcpOptions
    {
        get => _mqttClientTcpOptions;
        set => _mqttClientTcpOptions = Always.PassThroughNonNull(value);
    }

    /// <summary>
    /// Holds the underlying "MQTT over WebSocket" part of the options for the basic MQTT client, i.e.
    /// <see cref="MqttClient"/>.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    public MqttClientWebSocketOptions MqttClientWebSocketOptions
    {
        get => _mqttClientWebSocketOptions;
        set => _mqttClientWebSocketOptions = Always.PassThroughNonNull(value);
    }
}
