/*
 * Pairs an MqttServer with the options it was built from and publishes by injecting application
 * messages into that server.
 */
using MQTTnet.Server;
using System.Threading.Tasks;
using MQTTnet.Protocol;
using System.Threading;

#pragma warning disable CS1591

namespace BriviNex.MqttNet.ManagedServer;

/// <summary>
/// Managed Mqtt Server.
/// </summary>
// Reference: https://stackoverflow.com/a/71990439
internal class ManagedMqttServer : IManagedMqttServer
{
    public IManagedMqttServerOptions Options { get; }

    public ManagedMqttServer(IManagedMqttServerOptions managedMqttServerOptions, MqttServer mqttServer)
    {
        _mqttServer = mqttServer;
        Options = managedMqttServerOptions;
    }

    /// <summary>
    /// Returns the InjectApplicationMessage task directly, so any failure shows up when the caller
    /// awaits it.
    /// </summary>
    public Task PublishAsync(InjectedMqttApplicationMessage applicationMessage, CancellationToken cancellationToken)
    {
        return _mqttServer.InjectApplicationMessage(applicationMessage, cancellationToken);
    }

    private readonly MqttServer _mqttServer;
}
