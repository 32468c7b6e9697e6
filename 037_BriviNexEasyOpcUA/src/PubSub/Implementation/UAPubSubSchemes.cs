/*
 * Holds PubSub transport scheme names as string constants, covering AMQP, MQTT, OPC UA Ethernet
 * and UDP, and plain or secured TCP and WebSocket forms.
 */
namespace BriviNex.EasyOpc.UA.PubSub.Implementation;

internal static class UAPubSubSchemes
{
    public const string Amqp = "amqp";
    public const string Amqps = "amqps";
    public const string Mqtt = "mqtt";
    public const string Mqtts = "mqtts";
    public const string OpcEth = "opc.eth";
    public const string OpcUdp = "opc.udp";
    public const string Ssl = "ssl";
    public const string Tcp = "tcp";
    public const string Tls = "tls";
    public const string Ws = "ws";
    public const string Wss = "wss";
}
