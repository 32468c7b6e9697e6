using MQTTnet.Server;

namespace BriviNex.MqttNet.ManagedServer;

/// <summary>
/// Options of a managed MQTT server.
/// </summary>
// Reference: https://stackoverflow.com/a/71990439
public interface IManagedMqttServerOptions
{
    /// <summary>
    /// The options of the underlying MQTT server.
    /// </summary>
    MqttServerOptions ServerOptions { get; }
}
