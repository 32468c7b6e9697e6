using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using BriviNex.EasyOpc.UA;
using BriviNex.BaseLib.Net.Http;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.FileTransfer.Implementation;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Stack;
using BriviNex.EasyOpc.UA.Toolkit.Client;
using Xunit;

namespace BriviNex.AlleRoComponents.Tests
{
	/// <summary>
	/// The client jobs through the engine-level client of BriviNex.AlleRo (UAEasyClientEngine, its sessions and
	/// subscriptions) against the test server.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public class ClientJobTests
	{
		private readonly ServerFixture _fixture;

		public ClientJobTests(ServerFixture fixture) => _fixture = fixture;

		private IEasyUAClient Client => _fixture.Client;

		private UAEndpointDescriptor Endpoint => _fixture.Endpoint;

		[Fact]
		public void ReadsOneAttribute()
		{
			_fixture.Server.NodeManager.SetValue(_fixture.Server.NodeManager.Value, 42);

			UAAttributeData attributeData = Client.Read(Endpoint, ServerFixture.Node("Value"));

			Assert.True(attributeData.HasGoodStatus);
			Assert.Equal(42, attributeData.Value);
		}

		[Fact]
		public void ReadsManyAttributes()
		{
			_fixture.Server.NodeManager.SetValue(_fixture.Server.NodeManager.Text, "Hello");

			ValueResult[] results = Client.ReadMultipleValues(new[]
			{
				new UAReadArguments(Endpoint, ServerFixture.Node("Value")),
				new UAReadArguments(Endpoint, ServerFixture.Node("Text")),
			});

			Assert.All(results, result => Assert.True(result.Succeeded));
			Assert.IsType<int>(results[0].Value);
			Assert.Equal("Hello", results[1].Value);
		}

		[Fact]
		public void WritesOneValue()
		{
			Client.WriteValue(Endpoint, ServerFixture.Node("Value"), 7);

			Assert.Equal(7, _fixture.Server.NodeManager.Value.Value);
		}

		[Fact]
		public void WritesManyValues()
		{
			UAWriteResult[] results = Client.WriteMultipleValues(new[]
			{
				new UAWriteValueArguments(Endpoint, ServerFixture.Node("Value"), 123),
				new UAWriteValueArguments(Endpoint, ServerFixture.Node("Text"), "written"),
			});

			Assert.All(results, result => Assert.True(result.Succeeded));
			Assert.Equal(123, _fixture.Server.NodeManager.Value.Value);
			Assert.Equal("written", _fixture.Server.NodeManager.Text.Value);
		}

		[Fact]
		public void BrowsesNodes()
		{
			UANodeElementCollection variables = Client.BrowseVariables(Endpoint, ServerFixture.Node("Data"));

			Assert.Equal(new[] { "Text", "Value" }, variables.Select(element => element.BrowseName.Name).OrderBy(name => name));
		}

		[Fact]
		public void SubscribesToDataChangesAndUnsubscribes()
		{
			var notifications = new BlockingQueue<EasyUADataChangeNotificationEventArgs>();
			int handle = Client.SubscribeDataChange(Endpoint, ServerFixture.Node("Value"), 50, (sender, e) => notifications.Add(e));
			try
			{
				// The first notification carries the current value.
				Assert.True(notifications.Take().Succeeded);

				_fixture.Server.NodeManager.SetValue(_fixture.Server.NodeManager.Value, 555);

				EasyUADataChangeNotificationEventArgs changed = notifications.Take(e => e.Succeeded && Equals(e.AttributeData.Value, 555));
				Assert.NotNull(changed);
			}
			finally
			{
				Client.UnsubscribeMonitoredItem(handle);
			}

			// Notifications already on their way may still come; after that, none.
			Thread.Sleep(500);
			notifications.Clear();
			_fixture.Server.NodeManager.SetValue(_fixture.Server.NodeManager.Value, 556);
			Assert.False(notifications.TryTake(TimeSpan.FromMilliseconds(500), out _));
		}

		[Fact]
		public void CallsAMethod()
		{
			object[] outputs = Client.CallMethod(Endpoint, ServerFixture.Node("Data"), ServerFixture.Node("Add"), new object[] { 2, 3 },
				new[] { TypeCode.Int32, TypeCode.Int32 });

			Assert.Equal(new object[] { 5 }, outputs);
		}

		[Fact]
		public void DiscoversTheEndpointsOfAServer()
		{
			UADiscoveryElementCollection elements = Client.DiscoverLocalEndpoints(_fixture.Server.EndpointUrl);

			Assert.Contains(elements, element => element.DiscoveryUriString == _fixture.Server.EndpointUrl);
		}

		[Fact]
		public void ForceClosureDisposesSessionsOnceTheEngineLockIsFree()
		{
			using (var engine = new ProbingEngine())
			{
				engine.RequestSmartSession(Endpoint, engine.ClientAdaptableParameters, null, false);

				engine.ForceClosure();

				// A dispose-time callback that takes the engine lock on another thread gets it.
				Assert.True(engine.LockFreeAtDispose);
			}
		}

		[Fact]
		public void FileTransferReadsUpToTheResponseLimitAndWritesUpToTheRequestLimit()
		{
			using var client = new SessionLimitsClient();
			var sizeProvider = new UAClientReadWriteSizeProvider(client);

			Assert.Equal(20000, sizeProvider.GetReadSize(Endpoint, null));
			Assert.Equal(10000, sizeProvider.GetWriteSize(Endpoint, null));
		}

		// Its session takes requests of up to 10200 bytes and responses of up to 20200 bytes, in the binary encoding.
		private sealed class SessionLimitsClient : ForwardingEasyUAClient, IUAClientStackAccess
		{
			public SessionLimitsClient() : base(EngineClient.Create()) { }

			protected override object GetService(Type serviceType, bool isRequired)
				=> serviceType == typeof(IUAClientStackAccess) ? this : base.GetService(serviceType, isRequired);

			public UAStackSessionInfo GetSessionInfo(UAEndpointDescriptor endpointDescriptor) => new Limits();

			private sealed class Limits : UAStackSessionInfo
			{
				public Limits()
				{
					MaximumRequestMessageSize = 10200;
					MaximumResponseMessageSize = 20200;
					TransportDataEncodingName = "Binary";
				}
			}
		}

		[Fact]
		public void AnHttpsChannelWithoutAValidationCallbackGetsTheEngineValidation()
		{
			using var engine = new ProbingEngine();
			using var channel = new Opc.Ua.Bindings.HttpsTransportChannel(new Opc.Ua.EndpointDescription(), null, null, null);

			engine.SetupSdkTransportChannelForHttpsValidation(new Opc.Ua.ApplicationConfiguration(), channel);

			object client = channel.GetType().GetField("m_client", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(channel);
			object handler = typeof(HttpMessageInvokerExtension).GetMethod("GetHandler").Invoke(null, new[] { client });
			Assert.NotNull(handler.GetType().GetProperty("ServerCertificateCustomValidationCallback").GetValue(handler));
		}

		private sealed class ProbingEngine : UASmartClientEngine
		{
			public bool LockFreeAtDispose;

			private readonly UASmartClientEngineParameters _engineParameters = new UASmartClientEngineParameters();

			public override UAClientEngineParameters ClientEngineParameters => _engineParameters;

			protected override UASmartClientSession NewSmartSession(UASmartClientSessionKey smartClientSessionKey)
				=> new ProbingSession(this, smartClientSessionKey);

			private sealed class ProbingSession : UASmartClientSession
			{
				private readonly ProbingEngine _engine;

				public ProbingSession(ProbingEngine engine, UASmartClientSessionKey key) : base(engine.ServiceProvider, key)
					=> _engine = engine;

				protected override void Dispose(bool disposing)
				{
					var other = new Thread(() =>
					{
						if (Monitor.TryEnter(_engine.SmartSerialize, 2000))
						{
							_engine.LockFreeAtDispose = true;
							Monitor.Exit(_engine.SmartSerialize);
						}
					});
					other.Start();
					other.Join();
					base.Dispose(disposing);
				}
			}
		}
	}
}
