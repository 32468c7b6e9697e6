using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.PubSub.InformationModel;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.PubSub.Internal
{
#pragma warning disable 1591 // Missing XML comment

/// <summary>
/// OPC UA PubSub transport protocol scheme strings (URI's).
/// </summary>
[ComVisible(false)]
public static class UAPubSubSchemes
{
	#region Constants

    /// <summary>
    /// AMQP transport protocol.
    /// </summary>
    public const string Amqp = "amqp";

    /// <summary>
    /// AMQP transport protocol over TLS.
    /// </summary>
    public const string Amqps = "amqps";

    /// <summary>
    /// MQTT transport protocol over TLS.
    /// </summary>
    public const string Mqtts = "mqtts";

    /// <summary>
    /// MQTT transport protocol.
    /// </summary>
    public const string Mqtt = "mqtt";

    /// <summary>
    /// Ethernet transport protocol.
    /// </summary>
    public const string OpcEth = "opc.eth";

    /// <summary>
    /// UDP transport protocol.
    /// </summary>
    public const string OpcUdp = "opc.udp";

    /// <summary>
    /// Secure Sockets Layer.
    /// </summary>
    public const string Ssl = "ssl";

    /// <summary>
    /// TCP transport protocol.
    /// </summary>
    public const string Tcp = "tcp";

    /// <summary>
    /// Transport Layer Security.
    /// </summary>
    public const string Tls = "tls";

    /// <summary>
    /// WebSocket transport protocol.
    /// </summary>
    public const string Ws = "ws";

    /// <summary>
    /// WebSocket Secure transport protocol.
    /// </summary>
    public const string Wss = "wss";

	#endregion
}

#pragma warning restore 1591 // Missing XML comment

}
