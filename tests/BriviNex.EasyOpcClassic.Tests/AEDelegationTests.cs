using System;
using System.Collections.Generic;
using System.Linq;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.Implementation.NetApi.AlarmsAndEvents;
using Xunit;

namespace BriviNex.EasyOpcClassic.Tests
{
	// Notifications through DelegatingEasyAEClient (the base of the A&E pipeline's wrappers) over the .NET API leaf
	// client and the stand-in A&E server.
	public class AEDelegationTests
	{
		[Fact]
		public void ACallbackOfASubscriptionWithoutDelegationIsInvokedOncePerNotification()
		{
			Servers.AeServer("StandIn.AE.CallbackOnce").SimulationPeriod = 0;
			var notifications = new List<EasyAENotificationEventArgs>();
			EasyAENotificationEventHandler handler = (sender, e) =>
			{
				lock (notifications)
					notifications.Add(e);
			};

			using (var client = new DelegatingEasyAEClient(new NetApiEasyAEClient()))
			{
				int handle = client.SubscribeEvents(Servers.Ae("StandIn.AE.CallbackOnce"), new AESubscriptionParameters(true, 100), false, handler, null);
				try
				{
					Assert.True(Servers.WaitFor(() => { lock (notifications) return notifications.Count != 0; }), "no notification arrived");
					Assert.False(Servers.WaitFor(() =>
					{
						lock (notifications)
							return notifications.Any(n => notifications.Count(m => ReferenceEquals(m, n)) > 1);
					}, 500), "a notification was delivered to the callback twice");
				}
				finally
				{
					client.UnsubscribeEvents(handle);
				}
			}
		}

		[Fact]
		public void ANotificationCarriesTheCallersServerDescriptorWhenTheClientTransformsIt()
		{
			Servers.AeServer("StandIn.AE.Transformed").SimulationPeriod = 0;
			ServerDescriptor callers = Servers.Ae("StandIn.AE.Alias");
			var notifications = new List<EasyAENotificationEventArgs>();
			EasyAENotificationEventHandler handler = (sender, e) =>
			{
				lock (notifications)
					notifications.Add(e);
			};

			using (var client = new ServerRenamingEasyAEClient(new NetApiEasyAEClient(), Servers.Ae("StandIn.AE.Transformed")))
			{
				int handle = client.SubscribeEvents(callers, new AESubscriptionParameters(true, 100), false, handler, null);
				try
				{
					Assert.True(Servers.WaitFor(() => { lock (notifications) return notifications.Count != 0; }), "no notification arrived");
					lock (notifications)
						Assert.All(notifications, n => Assert.Equal(callers.UrlString, n.Arguments.ServerDescriptor.UrlString));
					Assert.Equal(callers.UrlString, client.GetEventsSubscriptionArguments(handle).ServerDescriptor.UrlString);
				}
				finally
				{
					client.UnsubscribeEvents(handle);
				}
			}
		}

		// Sends every subscription to the given server, as a wrapper that rewrites server descriptors does.
		private sealed class ServerRenamingEasyAEClient : DelegatingEasyAEClient
		{
			private readonly ServerDescriptor _target;

			public ServerRenamingEasyAEClient(IEasyAEClient innerClient, ServerDescriptor target) : base(innerClient) => _target = target;

			protected override bool DoesTransformServerDescriptor => true;

			protected override bool WillTransformServerDescriptor(ServerDescriptor serverDescriptor) => true;

			protected override ValueResult<ServerDescriptor> TransformServerDescriptor(ServerDescriptor serverDescriptor) =>
				ValueResult.Success(_target);
		}
	}
}
