using System.Net;
using System.Net.Sockets;
using BriviNex.EasyOpc.UA.PubSub;

namespace BriviNex.PubSub.Tests
{
	// An OPC UA UDP connection to a loopback port, and the datagrams the tests send to it.
	internal static class Loopback
	{
		public static UAPubSubConnectionDescriptor Udp(int port)
			=> UAPubSubConnectionDescriptor.FromString("opc.udp://127.0.0.1:" + port);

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
