using MQTTnet.Server;
using System.Threading;
using System.Threading.Tasks;

namespace BriviNex.MqttNet.ManagedServer;

/// <summary>
/// A started MQTT server that messages can be published through.
/// </summary>
// Reference: https://stackoverflow.com/a/71990439
public interface IManagedMqttServer
{
    /// <summary>
    /// The options the server was created with.
    /// </summary>
    IManagedMqttServerOptions Options { get; }

    /// <summary>
    /// Publishes a message to the subscribers of the server, as if a client had published it.
    /// </summary>
    Task PublishAsync(InjectedMqttApplicationMessage applicationMessage, CancellationToken cancellationToken);
}
