/*
 * Marks file MQTT content as headers, payload, or neither.
 */
namespace BriviNex.BaseLib.Communication.Mqtt
{
    internal enum FileMqttContentKind
    {
        None = 0,
        Headers,
        Payload
    }
}
