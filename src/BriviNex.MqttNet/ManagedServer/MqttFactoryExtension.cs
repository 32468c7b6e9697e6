/*
 * Attaches one MqttFactoryExtender to each MqttFactory and looks up managed servers by instance
 * name, in a variant that returns null and one that throws.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MQTTnet;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Runtime.CompilerServices;

namespace BriviNex.MqttNet.ManagedServer;

/// <summary>
/// MQTTnet Factory extension.
/// </summary>
// Reference: https://stackoverflow.com/a/71990439
internal static class MqttFactoryExtension
{
    /// <summary>
    /// A ConditionalWeakTable holds its factory keys without keeping them alive, so an extender
    /// goes away once its factory is collected.
    /// </summary>
    private static readonly ConditionalWeakTable<MqttFactory, MqttFactoryExtender> MqttFactoryExtenderTable = new();

    public static async Task<IManagedMqttServer?> FindManagedMqttServerAsync(this MqttFactory mqttFactory,
        string? instanceName, IServiceProvider serviceProvider)
    {
        var mqttFactoryExtender = MqttFactoryExtenderTable.SerializedGetValue(mqttFactory,
            key => new MqttFactoryExtender(key, serviceProvider));
        return await mqttFactoryExtender.FindManagedMqttServerAsync(instanceName);
    }

    public static async Task<IManagedMqttServer> GetManagedMqttServerAsync(this MqttFactory mqttFactory,
        string? instanceName, IServiceProvider serviceProvider)
    {
        var result = await mqttFactory.FindManagedMqttServerAsync(instanceName, serviceProvider);
        if (result is null)
        {
            // Find returns null for unknown names, so any name other than null, empty or "$tls"
            // ends up here.
            throw new CustomException($"Cannot find managed MQTT server instance '{instanceName}'.");
        }
        return result;
    }
}
