using System;
using System.Collections.Generic;
using System.Linq;
using BriviNex.BaseLib.Navigation;
using BriviNex.EasyOpc;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Diagnostics;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;
using BriviNex.EasyOpc.AlarmsAndEvents.NodeSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.Implementation.NetApi.AlarmsAndEvents;
using Opc.StandIn;
using Xunit;

namespace BriviNex.EasyOpcClassic.Tests
{
	// OPC Alarms and Events through the .NET API leaf client (NetApiEasyAEClient, the client behind the licensing
	// wrappers of EasyAEClient's pipeline) against the stand-in A&E server (areas Plant, Plant.Area1, Plant.Area2;
	// sources Controller, Tank1, Tank2, Pump1; categories Level, Discrete, System Message, Operator Action).
	public class AlarmsAndEventsTests : IDisposable
	{
		private readonly NetApiEasyAEClient _client = new NetApiEasyAEClient();

		public void Dispose() => _client.Dispose();

		[Fact]
		public void BrowseAreasAndSources()
		{
			ServerDescriptor server = Servers.Ae("StandIn.AE.Browse");

			AENodeElementCollection areas = _client.BrowseAreas(server, new AENodeDescriptor("Plant"));
			AENodeElementCollection sources = _client.BrowseSources(server, new AENodeDescriptor("Plant.Area1"));

			Assert.Contains(areas, element => element.Name == "Area1" && element.IsArea);
			Assert.Contains(areas, element => element.Name == "Area2");
			Assert.Contains(sources, element => element.Name == "Tank1" && element.IsSource);
			Assert.Contains(sources, element => element.Name == "Pump1");
		}

		[Fact]
		public void QueryEventCategories()
		{
			AECategoryElementCollection categories = _client.QueryEventCategories(Servers.Ae("StandIn.AE.Categories"));

			Assert.Contains(categories, element => element.CategoryId == 1 && element.Description == "Level");
			Assert.Contains(categories, element => element.CategoryId == 3 && element.Description == "System Message");
		}

		[Fact]
		public void SubscribeDeliversEventsAndRefresh()
		{
			AeServer standIn = Servers.AeServer("StandIn.AE.Subscribe");
			standIn.SimulationPeriod = 0;
			var notifications = new List<EasyAENotificationEventArgs>();
			EasyAENotificationEventHandler handler = (sender, e) =>
			{
				lock (notifications)
					notifications.Add(e);
			};

			int handle = _client.SubscribeEvents(Servers.Ae("StandIn.AE.Subscribe"), new AESubscriptionParameters(true, 100), true, handler, null);
			try
			{
				// The subscription is made on the server in the background; its first notification (no event data)
				// tells it is in place.
				Assert.True(Servers.WaitFor(() =>
				{
					lock (notifications)
						return notifications.Any(n => n.Exception == null && n.EventData == null && !n.Refresh);
				}), "the subscription was not made");

				standIn.SetCondition("Plant.Area1.Tank1", "LevelAlarm", "HI");
				Assert.True(Servers.WaitFor(() =>
				{
					lock (notifications)
						return notifications.Any(n => n.EventData != null && n.EventData.ConditionName == "LevelAlarm" &&
							n.EventData.QualifiedSourceName == "Plant.Area1.Tank1" && !n.Refresh);
				}), "the condition event did not arrive");

				// A refresh repeats the active conditions (now LevelAlarm of Tank1) as refresh notifications, then
				// tells its completion.
				int completed;
				lock (notifications)
					completed = notifications.Count(n => n.RefreshComplete);
				_client.RefreshEventSubscription(handle);
				Assert.True(Servers.WaitFor(() =>
				{
					lock (notifications)
						return notifications.Count(n => n.RefreshComplete) > completed;
				}), "the refresh did not complete");
				lock (notifications)
					Assert.Contains(notifications, n => n.Refresh && n.EventData != null && n.EventData.ConditionName == "LevelAlarm" &&
						n.EventData.QualifiedSourceName == "Plant.Area1.Tank1");
			}
			finally
			{
				_client.UnsubscribeEvents(handle);
			}
			Assert.False(_client.IsKnownEventsSubscriptionHandle(handle));
		}

		[Fact]
		public void AcknowledgeCondition()
		{
			AeServer standIn = Servers.AeServer("StandIn.AE.Acknowledge");
			standIn.SimulationPeriod = 0;
			standIn.SetCondition("Plant.Area2.Tank2", "LevelAlarm", "HIHI");
			ServerDescriptor server = Servers.Ae("StandIn.AE.Acknowledge");
			var source = new AENodeDescriptor("Plant.Area2.Tank2");

			AEConditionState before = _client.GetConditionState(server, source, "LevelAlarm");
			Assert.True(before.Active);
			Assert.False(before.Acknowledged);

			// The cookie identifies the activation; a client gets it with the condition's event notification.
			long cookie = standIn.FindCondition("Plant.Area2.Tank2", "LevelAlarm").Cookie;
			_client.AcknowledgeCondition(server, source, "LevelAlarm", before.ActiveTime, cookie, "tester", "seen");

			AEConditionState after = _client.GetConditionState(server, source, "LevelAlarm");
			Assert.True(after.Acknowledged);
			Assert.Equal("tester", after.AcknowledgerId);
			Assert.Equal("seen", after.Comment);
		}

		[Fact]
		public void ChangingAClonedSubscriptionParametersLeavesTheOriginal()
		{
			var original = new AESubscriptionParameters(true, 100);
			original.ReturnedAttributesByCategory.Add(1, new long[] { 1 });
			original.Filter.LowSeverity = 100;

			var clone = (AESubscriptionParameters)original.Clone();
			clone.ReturnedAttributesByCategory.Add(2, new long[] { 2 });
			clone.Filter.LowSeverity = 500;

			Assert.Equal(new long[] { 1 }, original.ReturnedAttributesByCategory.Keys.ToArray());
			Assert.Equal(100, original.Filter.LowSeverity);
		}

		[Fact]
		public void AClientLogEntryIsRaisedOnce()
		{
			// As DataAccessTests.AClientLogEntryIsRaisedOnce, for the A&E client.
			Assert.NotNull(EasyAEClientCore.SharedServiceProvider);
			DataAccessTests.AssertLogEntryRaisedOnce(handler => EasyAEClientCore.LogEntry += handler, handler => EasyAEClientCore.LogEntry -= handler,
				message => EasyAEClientEventSource.Log.CallbackError(message, "type", "source", "descend"));
		}

		[Fact]
		public void BrowseOfABrowsePathOnAnAE10ServerResolvesTheArea()
		{
			// On an OPC A&E 1.0 server the browse path resolver (in EasyAEClient's pipeline) turns a browse path into the
			// area's qualified name: the path /Plant/Area1 is the area "Plant.Area1".
			ServerDescriptor server = Servers.Ae("StandIn.AE.BrowsePath");
			server.ServerCategories = new ServerCategories { OpcAlarmsAndEvents10 = true };

			using (var client = new BrowsePathResolvingEasyAEClient(new NetApiEasyAEClient()))
			{
				AENodeElementCollection sources = client.BrowseSources(server, new AENodeDescriptor(null, new BrowsePath("/Plant/Area1")));

				Assert.Contains(sources, element => element.Name == "Tank1" && element.IsSource);
				Assert.Contains(sources, element => element.Name == "Pump1");
			}
		}

		[Fact]
		public void ASubscriptionThroughTheBrowsePathResolverIsKnownByItsHandle()
		{
			// The resolver's subscription filter transformation can fail, so it maps the handles it gives out; the
			// handle it returns is known until it is unsubscribed.
			Servers.AeServer("StandIn.AE.Resolved").SimulationPeriod = 0;
			EasyAENotificationEventHandler handler = (sender, e) => { };

			using (var client = new BrowsePathResolvingEasyAEClient(new NetApiEasyAEClient()))
			{
				int handle = client.SubscribeEvents(Servers.Ae("StandIn.AE.Resolved"), new AESubscriptionParameters(true, 100), false, handler, null);
				Assert.True(client.IsKnownEventsSubscriptionHandle(handle));

				client.UnsubscribeEvents(handle);
				Assert.False(client.IsKnownEventsSubscriptionHandle(handle));
			}
		}

		[Fact]
		public void ComBrowseNodesWithNullBrowseParametersBrowsesAsTheDefault()
		{
			// Null browse parameters on the COM interface ask for the default browsing; here it goes on to the
			// licensing refusal (see LicensingTests), as a browse with default parameters does.
			using (var client = new EasyAEClient())
			{
				client.InstanceParameters.EnableNativeClient = false;
				var exception = Record.Exception(() => ((EasyOpc.AlarmsAndEvents.ComTypes._EasyAEClient)client).BrowseNodes(
					Servers.Ae("StandIn.AE.ComBrowse"), new AENodeDescriptor("Plant"), null));
				LicensingTests.AssertLicensingRefusal(exception);
			}
		}

		private sealed class BackEnd : IAEComponentBackEnd
		{
			public bool Disposed;
			public IAEAreaBackEnd RootBackEnd => null;
			public void Dispose() => Disposed = true;
		}

		[Fact]
		public void DisposingACopiedServerComponentLeavesTheOriginalsBackEnd()
		{
			var backEnd = new BackEnd();
			using (var original = new AEServerComponent { ComponentBackEnd = backEnd })
			{
				((AEServerComponent)original.Clone()).Dispose();
				Assert.False(backEnd.Disposed);
			}
		}
	}
}
