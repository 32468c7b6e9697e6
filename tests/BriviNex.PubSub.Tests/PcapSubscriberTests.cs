using BriviNex.BaseLib;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Networking;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.Implementation.NetSdk.PubSub;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using Xunit;

namespace BriviNex.PubSub.Tests
{
	// A UDP connection whose message channel is BriviNex.Pcap's capture-device channel, named in the connection's
	// "MessageChannel!" property as AlleRo loads it (by name); live capture on the loopback device "lo" needs libpcap
	// and the right to capture (root).
	public class PcapSubscriberTests
	{
		[Fact]
		public void DataSetIsReceivedThroughTheLoopbackCaptureDevice()
		{
			int port = Loopback.FreeUdpPort();
			var delivery = new Delivery();
			using var subscriber = new NetSdkEasyUASubscriber(AliasingManagement.Instance.AliasRepository);
			int handle = subscriber.SubscribeDataSet(Loopback.Capture(port), delivery.Callback);

			try
			{
				var e = delivery.Next(() => Loopback.Send(port, Uadp.KeyFrame(5, "captured")));
				Assert.Null(e.Exception);
				Assert.Equal(5, e.DataSetData.FieldDataDictionary["#0"].Value);
				Assert.Equal("captured", e.DataSetData.FieldDataDictionary["#1"].Value);
			}
			finally
			{
				// Unsubscribing closes the capture device, whose capture thread would keep the test process alive
				// (disposing the subscriber leaves its subscriptions in the engine).
				subscriber.UnsubscribeDataSet(handle);
			}
		}
	}
}
