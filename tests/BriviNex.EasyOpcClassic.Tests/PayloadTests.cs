using System;
using System.Collections.Generic;
using System.Linq;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.AlarmsAndEvents.ComplexEventProcessing;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.ComplexEventProcessing;
using BriviNex.EasyOpc.DataAccess.Generic;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.Implementation.NetApi.AlarmsAndEvents;
using BriviNex.EasyOpc.Implementation.NetApi.DataAccess;
using Opc.StandIn;
using Xunit;

namespace BriviNex.EasyOpcClassic.Tests
{
	// The complex-event-processing payloads made of the notifications the .NET API clients (behind EasyDAClient's and
	// EasyAEClient's licensing wrappers) deliver from the stand-in XML-DA and A&E servers.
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
		[Fact]
		public void NotificationPayloadCarriesTheServerAndTheEventData()
		{
			AeServer standIn = Servers.AeServer("StandIn.AE.Payload");
			standIn.SimulationPeriod = 0;
			var notifications = new List<EasyAENotificationEventArgs>();
			using (var client = new NetApiEasyAEClient())
			{
				int handle = client.SubscribeEvents(Servers.Ae("StandIn.AE.Payload"), new AESubscriptionParameters(true, 100), true,
					(sender, e) => { lock (notifications) notifications.Add(e); }, null);
				try
				{
					Assert.True(Servers.WaitFor(() => { lock (notifications) return notifications.Any(n => n.Exception == null && n.EventData == null); }),
						"the subscription was not made");
					standIn.SetCondition("Plant.Area1.Tank1", "LevelAlarm", "HI");
					Assert.True(Servers.WaitFor(() => { lock (notifications) return notifications.Any(n => n.EventData != null); }),
						"the condition event did not arrive");
				}
				finally
				{
					client.UnsubscribeEvents(handle);
				}
			}
			EasyAENotificationEventArgs notification;
			lock (notifications)
				notification = notifications.First(n => n.EventData != null);

			AENotificationPayload payload = notification;

			Assert.Equal(Servers.Ae("StandIn.AE.Payload").ToString(), payload.Server);
			Assert.False(payload.Refresh);
			Assert.Equal("Plant.Area1.Tank1", payload.EventDataPayload.QualifiedSourceName);
			Assert.Equal("LevelAlarm", payload.EventDataPayload.ConditionName);
			Assert.Equal("HI", payload.EventDataPayload.SubconditionName);
		}
	}
}
