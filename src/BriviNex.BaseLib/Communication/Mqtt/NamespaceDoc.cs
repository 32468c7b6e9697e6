namespace BriviNex.BaseLib.Communication.Mqtt
{
    /// <summary>
    ///     The <see cref="Communication.Mqtt" /> namespace contains types that describe MQTT send and receive topics.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
