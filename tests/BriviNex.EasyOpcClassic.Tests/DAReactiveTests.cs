using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BriviNex.EasyOpc;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.Generic;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.DataAccess.Reactive;
using BriviNex.EasyOpc.Implementation.NetApi.DataAccess;
using Opc.StandIn;
using Xunit;

namespace BriviNex.EasyOpcClassic.Tests
{
	// The Rx (IObservable/IObserver) front end of the DA client: item change observables and the write observer.
	public class DAReactiveTests
	{
		// The observable's Subscribe made on the .NET API client instead of the licensed one ObtainClient provides: the
		// observable's own subscription arguments (which hand the typed changes to the observer) and its disposable
		// subscription (which unsubscribes and completes the observer).
		private static IDisposable Subscribe<T>(IEasyDAClient client, DAItemChangedObservable<T> observable, Observer<EasyDAItemChangedEventArgs<T>> observer)
		{
			MethodInfo create = observable.GetType().GetMethod("CreateItemSubscriptionArguments", BindingFlags.Instance | BindingFlags.NonPublic);
			int[] handles = client.SubscribeMultipleItems(observable.Arguments
				.Select(arguments => (EasyDAItemSubscriptionArguments)create.Invoke(observable, new object[] { observer, arguments })).ToArray());
			return new DAItemSubscription<T>(observable, client, observer, handles);
		}

		[Fact]
		public void ObservablesDeliverChangesUntilDisposedAndTheWriteObserverWrites()
		{
			DaAddressSpace space = Servers.DaServer("Reactive").AddressSpace;
			DaNode first = space.AddItem("Rx.First", typeof(int), 1);
			DaNode second = space.AddItem("Rx.Second", typeof(int), 2);
			ServerDescriptor server = Servers.Da("Reactive");
			var firstObserver = new Observer<EasyDAItemChangedEventArgs<int>>();
			var secondObserver = new Observer<EasyDAItemChangedEventArgs<int>>();
			var unknownObserver = new Observer<EasyDAItemChangedEventArgs<int>>();

			using (var client = new NetApiEasyDAClient())
			{
				IDisposable firstSubscription = Subscribe(client, DAItemChangedObservable.Create<int>(server, new DAItemDescriptor("Rx.First"), new DAGroupParameters(50)), firstObserver);
				IDisposable secondSubscription = Subscribe(client, DAItemChangedObservable.Create<int>(server, new DAItemDescriptor("Rx.Second"), new DAGroupParameters(50)), secondObserver);
				IDisposable unknownSubscription = Subscribe(client, DAItemChangedObservable.Create<int>(server, new DAItemDescriptor("Rx.Unknown"), new DAGroupParameters(50)), unknownObserver);
				Assert.True(firstObserver.Has(e => e.Succeeded && e.TypedVtq.TypedValue == 1), "the first item's value did not arrive");
				Assert.True(secondObserver.Has(e => e.Succeeded && e.TypedVtq.TypedValue == 2), "the second item's value did not arrive");
				Assert.True(unknownObserver.Has(e => e.Exception != null), "the unknown item's error did not arrive");

				space.Write(first, 10);
				Assert.True(firstObserver.Has(e => e.Succeeded && e.TypedVtq.TypedValue == 10), "the first item's change did not arrive");

				// The write observer, with the client it obtains on its first value being the .NET API client.
				DAWriteItemValueObserver<int> writer = DAWriteItemValueObserver.Create<int>(server, new DAItemDescriptor("Rx.Second"));
				typeof(DAWriteItemValueObserver<int>).GetField("_client", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(writer, client);
				writer.OnNext(20);
				writer.OnCompleted();
				Assert.Equal(20, space.Sample(second).Value);
				Assert.True(secondObserver.Has(e => e.Succeeded && e.TypedVtq.TypedValue == 20), "the written value did not arrive");

				// The unknown item, in the same group, waits for its retrial; the unsubscription does not wait for it.
				firstSubscription.Dispose();
				Assert.True(firstObserver.Completed);
				// Changes already on their way may still come; after that, none.
				Assert.True(Servers.WaitForChangesToStop(space, first, 11, value => firstObserver.Has(e => e.Succeeded && e.TypedVtq.TypedValue == value, 0)),
					"changes kept arriving after disposal");

				secondSubscription.Dispose();
				unknownSubscription.Dispose();
			}
		}

		[Fact]
		public void ObservableSubscribeEndsInTheLicensingRefusal()
		{
			// The observable obtains its client from the shared EasyDAClientCore provider, whose pipeline has the licensing
			// wrapper (the native engine is absent here, so the client selector switches the native client off).
			var selector = new EasyDAClientSelector();
			selector.InstanceParameters.EnableNativeClient = false;
			var observable = new DAItemChangedObservable<int>(selector, DAClientReactive.DefaultAliasProvider, new[]
				{ new DAItemGroupArguments(Servers.Da("ReactiveLicensing"), new DAItemDescriptor("Demo.Int32"), new DAGroupParameters(50), null) });
			var observer = new Observer<EasyDAItemChangedEventArgs<int>>();

			using (observable.Subscribe(observer))
				Assert.True(observer.Has(e => e.Exception != null), "no notification arrived");

			lock (observer.Values)
				LicensingTests.AssertLicensingRefusal(observer.Values.First(e => e.Exception != null).Exception);
		}
	}
}
