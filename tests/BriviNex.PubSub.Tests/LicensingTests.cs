using System;
using System.Net;
using System.Net.Sockets;
using BriviNex.BaseLib.Licensing;
using BriviNex.EasyOpc.UA.PubSub;
using Xunit;

namespace BriviNex.PubSub.Tests
{
	// EasyUASubscriber, the public component (AlleRoComponents), runs its pipeline with the licensing segment in front of
	// the engine-level subscriber. No licence key exists and the built-in trial is past its degrade date, so the
	// subscription delivers the licensing refusal instead of data.
	public class LicensingTests
	{
		[Fact]
		public void SubscriptionThroughEasyUASubscriberDeliversTheLicensingRefusal()
		{
			int port;
			using (var client = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
				port = ((IPEndPoint)client.Client.LocalEndPoint).Port;
			var delivery = new Delivery();
			using var subscriber = new EasyUASubscriber();
			int handle = subscriber.SubscribeDataSet(UAPubSubConnectionDescriptor.FromString("opc.udp://127.0.0.1:" + port), delivery.Callback);

			var e = delivery.Next(null, 60000);

			Assert.Null(e.DataSetData);
			Exception exception = e.Exception;
			while (exception is not null and not LicensingException)
				exception = exception.InnerException;
			Assert.IsAssignableFrom<LicensingException>(exception);
			subscriber.UnsubscribeDataSet(handle);
		}
	}
}
