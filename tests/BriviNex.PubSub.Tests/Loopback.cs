using System.Net;
using System.Net.Sockets;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Networking;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.PubSub.Tests
{
	// An OPC UA UDP connection to a loopback port, and the datagrams the tests send to it.
	internal static class Loopback
	{
		public static UAPubSubConnectionDescriptor Udp(int port)
			=> UAPubSubConnectionDescriptor.FromString("opc.udp://127.0.0.1:" + port);

		// The same on the loopback device "lo", through BriviNex.Pcap's capture-device channel, named in the
		// connection's "MessageChannel!" property as AlleRo loads it (by name).
		public static UAPubSubConnectionDescriptor Capture(int port)
		{
			var connectionDescriptor = new UAPubSubConnectionDescriptor(
				new ResourceAddress("lo", new ResourceDescriptor("opc.udp://127.0.0.1:" + port)));
			connectionDescriptor.CustomPropertyValueDictionary[UAPubSubConnectionDataCustomPropertyNames.MessageChannelBang] =
				"BriviNex.Pcap.CaptureDeviceUdpMessageChannel, BriviNex.Pcap";
			return connectionDescriptor;
		}

		public static void Send(int port, byte[] message)
		{
			using var client = new UdpClient();
			client.Send(message, message.Length, new IPEndPoint(IPAddress.Loopback, port));
		}

		public static int FreeUdpPort()
		{
			using var client = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
			return ((IPEndPoint)client.Client.LocalEndPoint).Port;
		}
	}
}
