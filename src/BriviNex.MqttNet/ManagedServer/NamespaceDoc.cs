namespace BriviNex.MqttNet.ManagedServer;

/// <summary>
/// This namespace contains various wrapper classes to ease intrinsic MQTTnet library usage.
/// </summary>
internal class NamespaceDoc
{
}
