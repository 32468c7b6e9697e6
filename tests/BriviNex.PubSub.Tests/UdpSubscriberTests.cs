using System.Threading;
using BriviNex.BaseLib.Aliasing;
using BriviNex.EasyOpc.UA.Implementation.NetSdk.PubSub;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;
using Opc.Ua;
using Xunit;

namespace BriviNex.PubSub.Tests
{
	// The engine-level subscriber (the NetSdk subscriber beneath EasyUASubscriber's licensing layers) on an OPC UA UDP
	// connection to a loopback port; the UADP messages are built by the test.
	public class UdpSubscriberTests
	{
		[Fact]
		public void SubscribedDataSetDeliversTheFieldValuesUntilUnsubscribed()
		{
			int port = Loopback.FreeUdpPort();
			var delivery = new Delivery();
			using var subscriber = new NetSdkEasyUASubscriber(AliasingManagement.Instance.AliasRepository);
			int handle = subscriber.SubscribeDataSet(Loopback.Udp(port), delivery.Callback);

			try
			{
				var e = delivery.Next(() => Loopback.Send(port, Uadp.KeyFrame(42, "hello")));
				Assert.Null(e.Exception);
				Assert.Equal(42, e.DataSetData.FieldDataDictionary["#0"].Value);
				Assert.Equal("hello", e.DataSetData.FieldDataDictionary["#1"].Value);
			}
			finally
			{
				// Also after a failed assertion: subscriptions left open (UDP channels) can keep the test run from ending.
				subscriber.UnsubscribeDataSet(handle);
			}
			Thread.Sleep(500);
			delivery.Clear();
			Loopback.Send(port, Uadp.KeyFrame(43, "again"));
			Assert.Null(delivery.Any(1500));
		}

		[Fact]
		public void TruncatedMessageIsReportedAsDecodingFailureAndDeliveryGoesOn()
		{
			int port = Loopback.FreeUdpPort();
			var delivery = new Delivery();
			using var subscriber = new NetSdkEasyUASubscriber(AliasingManagement.Instance.AliasRepository);
			int handle = subscriber.SubscribeDataSet(Loopback.Udp(port), delivery.Callback);
			byte[] message = Uadp.KeyFrame(7, "seven");
			byte[] truncated = new byte[message.Length - 3];
			System.Array.Copy(message, truncated, truncated.Length);

			try
			{
				var failure = delivery.Next(() => Loopback.Send(port, truncated));
				var serviceResultException = Assert.IsType<ServiceResultException>(failure.Exception);
				Assert.Equal(StatusCodes.BadDecodingError, serviceResultException.StatusCode);
				Assert.Null(failure.DataSetData);

				// The truncated message, sent again until the first failure came, can still bring failures.
				EasyUADataSetMessageEventArgs e;
				do e = delivery.Next(() => Loopback.Send(port, message));
				while (e.DataSetData is null && e.Exception is ServiceResultException);
				Assert.Null(e.Exception);
				Assert.Equal(7, e.DataSetData.FieldDataDictionary["#0"].Value);
			}
			finally
			{
				// Disposing the subscriber leaves its subscriptions (and their UDP channels) in the engine.
				subscriber.UnsubscribeDataSet(handle);
			}
		}
	}
}
