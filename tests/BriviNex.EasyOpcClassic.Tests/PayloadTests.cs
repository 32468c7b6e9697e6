using System;
using System.Collections.Generic;
using System.Linq;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.ComplexEventProcessing;
using BriviNex.EasyOpc.DataAccess.Generic;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.Implementation.NetApi.DataAccess;
using Opc.StandIn;
using Xunit;

namespace BriviNex.EasyOpcClassic.Tests
{
	// The complex-event-processing payloads made of item change notifications the .NET API client (behind
	// EasyDAClient's licensing wrappers) delivers from the stand-in XML-DA server.
	public class PayloadTests : IDisposable
	{
		private readonly NetApiEasyDAClient _client = new NetApiEasyDAClient();

		public void Dispose() => _client.Dispose();

		private EasyDAItemChangedEventArgs FirstNotification(string serverName, string itemId)
		{
			var notifications = new List<EasyDAItemChangedEventArgs>();
			int handle = _client.SubscribeItem(Servers.Da(serverName), new DAItemDescriptor(itemId), new DAGroupParameters(50),
				(sender, e) => { lock (notifications) notifications.Add(e); }, null);
			try
			{
				Assert.True(Servers.WaitFor(() => { lock (notifications) return notifications.Count > 0; }), "no notification arrived");
				lock (notifications)
					return notifications[0];
			}
			finally
			{
				_client.UnsubscribeMultipleItems(new[] { handle });
			}
		}

		[Fact]
		public void ItemChangedPayloadCarriesTheServerItemAndVtq()
		{
			DaServer server = Servers.DaServer("Payload");
			server.AddressSpace.Write(server.AddressSpace.FindItem("Demo.Int32"), 17);

			DAItemChangedPayload<int> payload = new EasyDAItemChangedEventArgs<int>(FirstNotification("Payload", "Demo.Int32"));

			Assert.Equal(Servers.Da("Payload").ToString(), payload.Server);
			Assert.Equal("ItemId=\"Demo.Int32\"", payload.Item);
			Assert.Equal("", payload.ErrorId);
			Assert.Equal(17, payload.VtqPayload.Value);
			Assert.Equal(192, payload.VtqPayload.Quality);
		}

		[Fact]
		public void AFailedNotificationGivesAnErrorIdAndTheDefaultVtq()
		{
			Servers.DaServer("PayloadFailure");
			var defaultVtq = new DAVtqPayload<int>(new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc), 0, -1);

			var payload = new DAItemChangedPayload<int>(
				new EasyDAItemChangedEventArgs<int>(FirstNotification("PayloadFailure", "No.Such.Item")), defaultVtq);

			Assert.NotEqual("", payload.ErrorId);
			Assert.Same(defaultVtq, payload.VtqPayload);
		}
	}
}
