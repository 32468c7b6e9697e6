using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.Connectivity;
using BriviNex.EasyOpc.UA.Connectivity.Implementation;
using BriviNex.EasyOpc.UA.Generic;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Reactive;
using Xunit;

namespace BriviNex.AlleRoComponents.Tests
{
	/// <summary>
	/// EasyUAConnectivity's point read and write, and the Rx (IObservable) front end of the client, against the test
	/// server.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public class ConnectivityAndReactiveTests
	{
		private readonly ServerFixture _fixture;

		public ConnectivityAndReactiveTests(ServerFixture fixture) => _fixture = fixture;

		// The point reader and writer the connectivity's read and write services make, on the engine-level client instead
		// of the licensed client their only constructor obtains from the connectivity (UAConnectivityCore.GetClient, whose
		// licence check refuses, see ConnectivityPointReadEndsInTheLicensingRefusal).
		private T BehindTheLicensingCheck<T>()
		{
			var actor = (T)FormatterServices.GetUninitializedObject(typeof(T));
			typeof(T).GetField("_client", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(actor, _fixture.Client);
			return actor;
		}

		private UAAttributePoint Point(string identifier) => new UAAttributePoint(_fixture.Endpoint, ServerFixture.Node(identifier));

		[Fact]
		public void PointReadBehindTheLicensingCheck()
		{
			_fixture.Server.NodeManager.SetValue(_fixture.Server.NodeManager.Value, 61);
			IPointReader reader = BehindTheLicensingCheck<UAPointReader>();
			var arguments = new UAAttributePointReadArguments();

			reader.Read(Point("Value"), new UAAttributePointReadParameters(), arguments);

			Assert.Null(arguments.Exception);
			Assert.Equal(61, arguments.Value);
			Assert.True(arguments.StatusCode.IsGood);
		}

		[Fact]
		public void PointWriteBehindTheLicensingCheck()
		{
			IPointWriter writer = BehindTheLicensingCheck<UAPointWriter>();
			var arguments = new UAAttributePointWriteArguments { Value = 62 };

			writer.Write(Point("Value"), new UAAttributePointWriteParameters(), arguments);

			Assert.Null(arguments.Exception);
			Assert.Equal(62, _fixture.Server.NodeManager.Value.Value);
		}

		[Fact]
		public void PointOperationsOnAnUnknownNodeReportTheFailureInTheirArguments()
		{
			IPointReader reader = BehindTheLicensingCheck<UAPointReader>();
			IPointWriter writer = BehindTheLicensingCheck<UAPointWriter>();
			var readArguments = new UAAttributePointReadArguments();
			var writeArguments = new UAAttributePointWriteArguments { Value = 1 };

			reader.Read(Point("NoSuchNode"), new UAAttributePointReadParameters(), readArguments);
			writer.Write(Point("NoSuchNode"), new UAAttributePointWriteParameters(), writeArguments);

			// A read of the attribute data brings the node's status; a write fails.
			Assert.Equal(UACodeBits.BadNodeIdUnknown, readArguments.StatusCode.CodeBits);
			Assert.NotNull(writeArguments.Exception);
		}

		[Fact]
		public void ConnectivityPointReadEndsInTheLicensingRefusal()
		{
			using (var connectivity = new UAConnectivity())
			{
				var readService = (IReadPointService)connectivity.GetService(typeof(IReadPointService));
				IPointReader reader = readService.CreateReader();
				var arguments = new UAAttributePointReadArguments();

				reader.Read(Point("Value"), new UAAttributePointReadParameters(), arguments);

				Assert.IsAssignableFrom<LicensingException>(arguments.Exception);
			}
		}

		private sealed class Observer<T> : IObserver<T>
		{
			public readonly BlockingQueue<T> Values = new BlockingQueue<T>();
			public volatile bool Completed;
			public void OnNext(T value) => Values.Add(value);
			public void OnError(Exception error) => throw new InvalidOperationException("The observable reported an error.", error);
			public void OnCompleted() => Completed = true;
		}

		[Fact]
		public void DataChangeNotificationObservableDeliversChangesUntilDisposed()
		{
			// The observable's Subscribe made on the engine-level client instead of the licensed one ObtainClient provides:
			// the observable's own monitored item arguments (which hand the notifications to the observer) and its
			// disposable subscription (which unsubscribes and completes the observer).
			var observable = new UADataChangeNotificationObservable<int>(new[]
			{
				new UAMonitoredItemArguments(null, _fixture.Endpoint, ServerFixture.Node("Value"), new UAMonitoringParameters(50))
			});
			var observer = new Observer<EasyUADataChangeNotificationEventArgs<int>>();
			MethodInfo createMonitoredItemArguments = observable.GetType().GetMethod("CreateMonitoredItemArguments", BindingFlags.Instance | BindingFlags.NonPublic);
			EasyUAMonitoredItemArguments[] monitoredItemArguments = observable.Arguments
				.Select(arguments => (EasyUAMonitoredItemArguments)createMonitoredItemArguments.Invoke(observable, new object[] { observer, arguments }))
				.ToArray();
			int[] handles = _fixture.Client.SubscribeMultipleMonitoredItems(monitoredItemArguments);
			var subscription = new UADataChangeNotificationSubscription<int>(observable, _fixture.Client, observer, handles);

			Assert.True(observer.Values.Take().Succeeded);
			_fixture.Server.NodeManager.SetValue(_fixture.Server.NodeManager.Value, 63);
			EasyUADataChangeNotificationEventArgs<int> changed = observer.Values.Take(e => e.Succeeded && e.TypedAttributeData.TypedValue == 63);
			Assert.NotNull(changed);

			subscription.Dispose();

			Assert.True(observer.Completed);
			// Notifications already on their way may still come; after that, none.
			Thread.Sleep(500);
			observer.Values.Clear();
			_fixture.Server.NodeManager.SetValue(_fixture.Server.NodeManager.Value, 64);
			Assert.False(observer.Values.TryTake(TimeSpan.FromMilliseconds(500), out _));
		}
	}
}
