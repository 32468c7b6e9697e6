namespace BriviNex.MqttNet;

/// <summary>
/// Types that implement MQTT message channels using the MQTTnet library.
/// </summary>
internal class NamespaceDoc
{
}
