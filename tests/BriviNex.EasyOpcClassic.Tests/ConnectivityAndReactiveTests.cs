using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.EasyOpc;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.AlarmsAndEvents.Extensions;
using BriviNex.EasyOpc.AlarmsAndEvents.Reactive;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.Connectivity;
using BriviNex.EasyOpc.Implementation.NetApi.AlarmsAndEvents;
using BriviNex.EasyOpc.Implementation.NetApi.DataAccess;
using Opc.StandIn;
using Xunit;

namespace BriviNex.EasyOpcClassic.Tests
{
	// DAConnectivity's point read, and the Rx (IObservable) front end of the A&E client.
	public class ConnectivityAndReactiveTests
	{
		[Fact]
		public void PointReadBehindTheLicensingCheck()
		{
			// The reader DAConnectivity's read service makes (DAPointReader) batches the point reads into one client
			// call. Made here directly on the .NET API client, i.e. past DAConnectivityCore.GetLicensedClient (its
			// only constructor takes the connectivity, whose licence check refuses, see the next test).
			DaServer server = Servers.DaServer("PointRead");
			server.AddressSpace.Write(server.AddressSpace.FindItem("Demo.Int16"), (short)7);
			var reader = (DAPointReader)FormatterServices.GetUninitializedObject(typeof(DAPointReader));
			typeof(DAPointReader).GetField("<Client>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic)
				.SetValue(reader, new NetApiEasyDAClient());
			var arguments = new DAItemPointReadArguments();

			((IPointReader)reader).Read(new DAItemPoint(Servers.Da("PointRead"), new DAItemDescriptor("Demo.Int16")),
				DAItemPointReadParameters.Default, arguments);

			Assert.Null(arguments.Exception);
			Assert.Equal(7, Convert.ToInt32(arguments.Value));
		}

		[Fact]
		public void DAConnectivityPointReadEndsInTheLicensingRefusal()
		{
			var connectivity = new DAConnectivity();
			connectivity.ClientInstanceParameters.EnableNativeClient = false;
			var readService = (IReadPointService)connectivity.GetService(typeof(IReadPointService));
			IPointReader reader = readService.CreateReader();
			var arguments = new DAItemPointReadArguments();

			reader.Read(new DAItemPoint(Servers.Da("PointRead"), new DAItemDescriptor("Demo.Int16")),
				DAItemPointReadParameters.Default, arguments);

			LicensingTests.AssertLicensingRefusal(arguments.Exception);
		}

		// The observable's Subscribe made on the .NET API client instead of the licensed one ObtainClient provides: the
		// observable's own subscription arguments (which forward the notifications to the observer) and its disposable
		// subscription (which unsubscribes and completes the observer).
		private sealed class InnerClientNotificationObservable : AENotificationObservable
		{
			public InnerClientNotificationObservable(AEEventsSubscriptionArguments arguments)
				: base(DefaultClientSelector, DefaultAliasProvider, new[] { arguments })
			{
			}

			public IDisposable Subscribe(IEasyAEClient client, IObserver<EasyAENotificationEventArgs> observer)
			{
				int[] handles = client.SubscribeMultipleEvents(Arguments.Select(arguments => CreateEventsSubscriptionArguments(observer, arguments)).ToArray());
				return new AEEventsSubscription(this, client, observer, handles);
			}
		}

		[Fact]
		public void NotificationObservableDeliversEventsToTheObserver()
		{
			AeServer server = Servers.AeServer("StandIn.AE.Observable");
			server.SimulationPeriod = 0;
			var observable = new InnerClientNotificationObservable(new AEEventsSubscriptionArguments(
				Servers.Ae("StandIn.AE.Observable"), new AESubscriptionParameters(true, 100), true, null));
			var observer = new Observer<EasyAENotificationEventArgs>();

			using (var client = new NetApiEasyAEClient())
			{
				var subscription = (AEEventsSubscription)observable.Subscribe(client, observer);
				Assert.True(Servers.WaitFor(() => { lock (observer.Values) return observer.Values.Count > 0; }), "the subscription was not made");
				server.SetCondition("Plant.Area2.Tank2", "LevelAlarm", "HI");
				Assert.True(Servers.WaitFor(() =>
				{
					lock (observer.Values)
						return observer.Values.Exists(n => n.EventData != null && n.EventData.QualifiedSourceName == "Plant.Area2.Tank2");
				}), "the event did not reach the observer");

				subscription.Dispose();

				Assert.True(observer.Completed);
				Assert.False(client.IsKnownEventsSubscriptionHandle(subscription.Handles.Single()));
			}
		}

		[Fact]
		public void NotificationObservableSubscribeEndsInTheLicensingRefusal()
		{
			// The observable obtains its client from the shared EasyAEClientCore provider (whose pipeline has the
			// licensing wrapper) and checks the "Reactive" licence option (which the built-in trial grants).
			// (The native engine is absent here, so the client selector switches the native client off.)
			var selector = new EasyAEClientSelector();
			selector.InstanceParameters.EnableNativeClient = false;
			var observable = new AENotificationObservable(selector, AEClientReactive.DefaultAliasProvider, new[]
				{ new AEEventsSubscriptionArguments(Servers.Ae("StandIn.AE.Reactive"), new AESubscriptionParameters(true, 100), true, null) });
			var observer = new Observer<EasyAENotificationEventArgs>();

			// The licensing wrapper in the client's pipeline does not throw on a subscription; the refusal comes with
			// the notifications it delivers.
			using (observable.Subscribe(observer))
			{
				Assert.True(Servers.WaitFor(() =>
				{
					lock (observer.Values)
						return observer.Error != null || observer.Values.Exists(v => v.Exception != null);
				}), "no notification arrived");
			}

			Exception exception = observer.Error;
			if (exception == null)
				lock (observer.Values)
					exception = observer.Values.Find(v => v.Exception != null).Exception;
			LicensingTests.AssertLicensingRefusal(exception);
		}
	}
}
