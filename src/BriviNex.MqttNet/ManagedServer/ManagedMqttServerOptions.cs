/*
 * Holds the MqttServerOptions used to build a managed server; the value is set once in the
 * constructor and is accepted without a null check.
 */
using MQTTnet.Server;

#pragma warning disable CS1591

namespace BriviNex.MqttNet.ManagedServer;

/// <summary>
/// Managed Mqtt Server Options.
/// </summary>
// Reference: https://stackoverflow.com/a/71990439
internal class ManagedMqttServerOptions : IManagedMqttServerOptions
{
    public MqttServerOptions ServerOptions { get; }

    public ManagedMqttServerOptions(MqttServerOptions serverOptions)
    {
        ServerOptions = serverOptions;
    }
}
