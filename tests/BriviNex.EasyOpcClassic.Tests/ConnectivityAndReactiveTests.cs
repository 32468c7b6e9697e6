using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.EasyOpc;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.AlarmsAndEvents.Reactive;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.Connectivity;
using BriviNex.EasyOpc.Implementation.NetApi.DataAccess;
using Opc.StandIn;
using Xunit;

namespace BriviNex.EasyOpcClassic.Tests
{
	// DAConnectivity's point read, and the Rx (IObservable) front end of the A&E client.
	public class ConnectivityAndReactiveTests
	{
		private sealed class Observer<T> : IObserver<T>
		{
			public readonly List<T> Values = new List<T>();
			public Exception Error;
			public void OnNext(T value) { lock (Values) Values.Add(value); }
			public void OnError(Exception error) => Error = error;
			public void OnCompleted() { }
		}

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
			var readService = (IReadPointService)connectivity.GetService(typeof(IReadPointService));
			IPointReader reader = readService.CreateReader();
			var arguments = new DAItemPointReadArguments();

			reader.Read(new DAItemPoint(Servers.Da("PointRead"), new DAItemDescriptor("Demo.Int16")),
				DAItemPointReadParameters.Default, arguments);

			LicensingTests.AssertLicensingRefusal(arguments.Exception);
		}

		[Fact]
		public void NotificationObservableSubscribeEndsInTheLicensingRefusal()
		{
			// The observable obtains its client from the shared EasyAEClientCore provider and then checks the
			// "Reactive" licence option, which no licence grants here.
			AENotificationObservable observable = AENotificationObservable.Create(
				new AEEventsSubscriptionArguments(Servers.Ae("StandIn.AE.Reactive"), new AESubscriptionParameters(true, 100), true, null));
			var observer = new Observer<EasyAENotificationEventArgs>();

			var exception = Record.Exception(() => observable.Subscribe(observer));

			LicensingTests.AssertLicensingRefusal(exception);
		}
	}
}
