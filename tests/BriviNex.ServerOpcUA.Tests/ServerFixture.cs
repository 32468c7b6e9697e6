using System;
using System.Threading;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.NodeSpace;
using BriviNex.EasyOpc.UA.OperationModel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BriviNex.ServerOpcUA.Tests
{
	/// <summary>
	/// One EasyUAServer, started beneath its licensing step on an endpoint of the stand-in's in-process path, with a
	/// folder of data variables; and one engine-level client of BriviNex.AlleRo (beneath the client's licensing).
	/// </summary>
	public sealed class ServerFixture : IDisposable
	{
		public const string EndpointUrl = "opc.tcp://localhost:48421/BriviNex/ServerTests";

		public ServerFixture()
		{
			Server = new EasyUAServer(EndpointUrl) { RegisterWithLds = false };
			UAFolder data = UAFolder.CreateIn(Server.Objects, "Data");
			Value = UADataVariable.CreateIn(data, "Value").ReadWriteValue(5);
			Setpoint = UADataVariable.CreateIn(data, "Setpoint")
				.ReadValueFunction(() => SetpointStore)
				.WriteValueAction<double>(value => SetpointStore = value);
			Constant = UADataVariable.CreateIn(data, "Constant").ConstantValue("fixed");
			Forwarded = UADataVariable.CreateIn(data, "Forwarded").ValueType<int>();
			Data = data;
			// A read that no handler of the variable answers goes up to the server.
			Server.Read += (sender, e) =>
			{
				if (ReferenceEquals(e.DataVariable, Forwarded))
					e.HandleAndReturn(77);
			};

			EngineServer.RemoveLicensingStep(Server);
			StartAndWaitForEndpoint(Server);
			Endpoint = new UAEndpointDescriptor(EndpointUrl);
			Client = EngineClient.Create();
		}

		public EasyUAServer Server { get; }

		public UAFolder Data { get; }

		public UADataVariable Value { get; }

		public UADataVariable Setpoint { get; }

		public UADataVariable Constant { get; }

		public UADataVariable Forwarded { get; }

		/// <summary>Where the write handler of Setpoint stores the value, and its read function reads it.</summary>
		public double SetpointStore { get; set; } = 1.5;

		public UAEndpointDescriptor Endpoint { get; }

		public IEasyUAClient Client { get; }

		public void Dispose()
		{
			((IDisposable)Client).Dispose();
			Server.Dispose();
		}

		/// <summary>Starts the server, and waits (60 s at most: a first start makes the server's certificate, slow on a loaded machine) until its endpoint has opened.</summary>
		public static void StartAndWaitForEndpoint(EasyUAServerCore server)
		{
			using (var opened = new ManualResetEventSlim())
			{
				EasyUAServerEndpointStateChangedEventHandler handler = (sender, e) =>
				{
					if (e.IsConnected)
						opened.Set();
				};
				server.EndpointStateChanged += handler;
				server.Start();
				bool isOpen = opened.Wait(TimeSpan.FromSeconds(60));
				server.EndpointStateChanged -= handler;
				Assert.True(isOpen, "The server endpoint did not open within 60 seconds.");
			}
		}
	}

	[CollectionDefinition(Name)]
	public sealed class ServerCollection : ICollectionFixture<ServerFixture>
	{
		public const string Name = "Server";
	}
}
