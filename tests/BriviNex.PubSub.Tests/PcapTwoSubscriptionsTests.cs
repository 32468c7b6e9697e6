using BriviNex.BaseLib.Aliasing;
using BriviNex.EasyOpc.UA.Implementation.NetSdk.PubSub;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;
using Xunit;

namespace BriviNex.PubSub.Tests
{
	// Two subscriptions on UDP connections (to two ports) through BriviNex.Pcap's capture-device channel on "lo":
	// each channel captures through a capture device of its own.
	public class PcapTwoSubscriptionsTests
	{
		[Fact]
		public void UnsubscribingOneLeavesTheOtherReceiving()
		{
			int port1 = Loopback.FreeUdpPort(), port2 = Loopback.FreeUdpPort();
			var delivery1 = new Delivery();
			var delivery2 = new Delivery();
			using var subscriber = new NetSdkEasyUASubscriber(AliasingManagement.Instance.AliasRepository);
			int handle1 = subscriber.SubscribeDataSet(Loopback.Capture(port1), delivery1.Callback);
			int handle2 = subscriber.SubscribeDataSet(Loopback.Capture(port2), delivery2.Callback);
			bool unsubscribed1 = false;
			try
			{
				// Both ports get messages until the first subscription delivers, so the second one does not wait past
				// its message receive timeout meanwhile.
				Assert.Equal(1, delivery1.Next(() =>
				{
					Loopback.Send(port1, Uadp.KeyFrame(1, "one"));
					Loopback.Send(port2, Uadp.KeyFrame(2, "two"));
				}).DataSetData.FieldDataDictionary["#0"].Value);
				Assert.Equal(2, delivery2.Next(() => Loopback.Send(port2, Uadp.KeyFrame(2, "two"))).DataSetData.FieldDataDictionary["#0"].Value);

				subscriber.UnsubscribeDataSet(handle1);
				unsubscribed1 = true;

				// Messages sent to the second port before can still come.
				EasyUADataSetMessageEventArgs e;
				do e = delivery2.Next(() => Loopback.Send(port2, Uadp.KeyFrame(3, "three")));
				while (e.Exception is null && Equals(2, e.DataSetData.FieldDataDictionary["#0"].Value));
				Assert.Null(e.Exception);
				Assert.Equal(3, e.DataSetData.FieldDataDictionary["#0"].Value);
			}
			finally
			{
				if (!unsubscribed1)
					subscriber.UnsubscribeDataSet(handle1);
				subscriber.UnsubscribeDataSet(handle2);
			}
		}
	}
}
