namespace BriviNex.MqttNet.Internal;

/// <summary>
/// This namespace contains internal classes used by BriviNex.
/// </summary>
internal class NamespaceDoc
{
}
