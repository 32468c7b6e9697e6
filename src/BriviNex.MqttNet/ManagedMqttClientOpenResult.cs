using MQTTnet.Client;
using MQTTnet.Extensions.ManagedClient;

namespace BriviNex.MqttNet;

/// <summary>
/// Represents a result of the opening the MQTT client. This type may also hold the client.
/// </summary>
internal readonly struct ManagedMqttClientOpenResult
{
    /// <summary>
    /// The client may be null when opening failed; ConnectException is then expected to say why.
    /// </summary>
    public ManagedMqttClientOpenResult(Exception connectException, IManagedMqttClient managedMqttClient,
        Func<MqttClientDisconnectedEventArgs, Task> disconnectedHandler)
    {
        ConnectException = connectException;
        DisconnectedHandler = disconnectedHandler;
        ManagedMqttClient = managedMqttClient;
    }

    /// <summary>
    /// An exception thrown when trying to open the connection, if any.
    /// </summary>
    public Exception ConnectException { get; }

    /// <summary>
    /// The disconnected event handler.
    /// </summary>
    public Func<MqttClientDisconnectedEventArgs, Task> DisconnectedHandler { get; }

    /// <summary>
    /// The MQTT client, if any.
    /// </summary>
    public IManagedMqttClient? ManagedMqttClient { get; }

    /// <summary>
    /// Deconstructs the result into its parts.
    /// </summary>
    public void Deconstruct(out Exception connectException, out IManagedMqttClient? managedMqttClient,
        out Func<MqttClientDisconnectedEventArgs, Task> disconnectedHandler)
    {
        connectException = ConnectException;
        managedMqttClient = ManagedMqttClient;
        disconnectedHandler = DisconnectedHandler;
    }
}
