using System;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.AlarmsAndConditions;
using BriviNex.EasyOpc.UA.Filtering;
using BriviNex.EasyOpc.UA.OperationModel;
using Xunit;

namespace BriviNex.AlleRoComponents.Tests
{
	/// <summary>Event subscriptions through the alarms-and-conditions client, on the engine-level client.</summary>
	[Collection(ServerCollection.Name)]
	public class EventTests
	{
		private readonly ServerFixture _fixture;

		public EventTests(ServerFixture fixture) => _fixture = fixture;

		[Fact]
		public void SubscribesToEventsAndReceivesAReportedEvent()
		{
			var alarmsAndConditionsClient = new EasyUAAlarmsAndConditionsClient(_fixture.Client);
			IEasyUAClient client = alarmsAndConditionsClient.AsClient();
			var notifications = new BlockingQueue<EasyUAEventNotificationEventArgs>();
			int handle = client.SubscribeEvent(_fixture.Endpoint, UAObjectIds.Server, 50, (sender, e) => notifications.Add(e));
			try
			{
				// The subscription is in place once the refresh that starts it has come.
				notifications.Take(e => e.RefreshComplete);

				_fixture.Server.NodeManager.ReportEvent("Tank level high", 700);

				EasyUAEventNotificationEventArgs notification = notifications.Take(e => e.EventData is not null && !e.Refresh);
				Assert.Equal("Tank level high", notification.EventData.BaseEvent.Message);
				Assert.Equal(700, notification.EventData.BaseEvent.Severity);
			}
			finally
			{
				client.UnsubscribeMonitoredItem(handle);
			}
		}

		[Fact]
		public void ASelectClauseThatFailsToResolveLeavesTheLaterClausesTheirValues()
		{
			IEasyUAClient client = new EasyUAAlarmsAndConditionsClient(_fixture.Client).AsClient();
			var unresolvable = new UASimpleAttributeOperand(UAObjectTypeIds.BaseEventType,
				new UAQualifiedNameCollection { new UAQualifiedName("urn:nowhere", "Nothing") });
			var eventFilter = new UAEventFilter(new UAAttributeFieldCollection { unresolvable, UABaseEventObject.Operands.Message });
			var notifications = new BlockingQueue<EasyUAEventNotificationEventArgs>();
			int handle = client.SubscribeEvent(_fixture.Endpoint, UAObjectIds.Server, 50, eventFilter, (sender, e) => notifications.Add(e), null);
			try
			{
				notifications.Take(e => e.RefreshComplete);

				_fixture.Server.NodeManager.ReportEvent("Pump stopped", 500);

				EasyUAEventNotificationEventArgs notification = notifications.Take(e => e.EventData is not null && !e.Refresh);
				Assert.NotNull(notification.EventData.FieldResults[unresolvable].Exception);
				Assert.Equal("Pump stopped", notification.EventData.BaseEvent.Message);
			}
			finally
			{
				client.UnsubscribeMonitoredItem(handle);
			}
		}
	}
}
