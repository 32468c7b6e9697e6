using System;
using System.IO;
using System.Reflection;
using System.Threading;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.NodeSpace;
using Xunit;

namespace BriviNex.EasyOpcForms.Tests
{
	/// <summary>
	/// One EasyUAServer, started beneath its licensing step on an endpoint of the OPC UA stand-in's in-process path, with
	/// a folder "Data" of data variables (one of them changing on each read). It listens on port 4840, where a client
	/// looks for the local discovery server of a host; the stand-in's server answers FindServers there with itself.
	/// </summary>
	public sealed class UAServerFixture : IDisposable
	{
		public const string EndpointUrl = "opc.tcp://localhost:4840/BriviNex/FormsTests";

		private readonly string _storesPath;

		private int _counter;

		public UAServerFixture()
		{
			// The application's own and trusted certificate stores (the server and the clients share the application's
			// certificate): a secure connection needs the client's certificate, made there on first use.
			_storesPath = Path.Combine(Path.GetTempPath(), "BriviNex.EasyOpcForms.Tests", Guid.NewGuid().ToString("N"));
			EasyUAApplication.Instance.ApplicationParameters.ApplicationManifest.InstanceOwnStorePath = Path.Combine(_storesPath, "own");
			EasyUAApplication.Instance.ApplicationParameters.ApplicationManifest.InstanceTrustedStorePath = TrustedStorePath;
			Server = new EasyUAServer(EndpointUrl) { RegisterWithLds = false };
			UAFolder data = UAFolder.CreateIn(Server.Objects, "Data");
			UADataVariable.CreateIn(data, "Value").ReadWriteValue(5);
			UADataVariable.CreateIn(data, "Counter").ReadValueFunction(() => Interlocked.Increment(ref _counter));
			RemoveLicensingStep(Server);
			StartAndWaitForEndpoint(Server);
			// Before the first connection, the client's static activation (its plug-ins give the client engine its
			// interaction). The console interaction plug-in, set up before the Windows Forms one, would answer the
			// certificate prompts in its place: it is turned off, as in a program without a console.
			EasyUAClientCore.SharedParameters.PluginSetups["http://brivinex.com/Plugins/EasyOpc/UA/UAConsoleInteraction"].Enabled = false;
			EasyUAClientCore.ClearValidatedCertificates();
			Endpoint = new UAEndpointDescriptor(EndpointUrl);
		}

		public EasyUAServer Server { get; }

		public UAEndpointDescriptor Endpoint { get; }

		/// <summary>The store of the peer certificates the application trusts.</summary>
		public string TrustedStorePath => Path.Combine(_storesPath, "trusted");

		public void Dispose()
		{
			Server.Dispose();
			try { Directory.Delete(_storesPath, true); } catch (IOException) { }
		}

		/// <summary>Starts the server, and waits (10 s at most) until its endpoint has opened.</summary>
		internal static void StartAndWaitForEndpoint(EasyUAServerCore server)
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
				bool isOpen = opened.Wait(TimeSpan.FromSeconds(10));
				server.EndpointStateChanged -= handler;
				Assert.True(isOpen, "The server endpoint did not open within 10 seconds.");
			}
		}

		/// <summary>
		/// The server beneath its licensing step: the provider chain EasyUAServerCore builds for its host (tracing over
		/// the instance-licensing provider over the server itself), without the instance-licensing provider.
		/// </summary>
		internal static void RemoveLicensingStep(EasyUAServerCore server)
		{
			Assembly assembly = typeof(EasyUAServerCore).Assembly;
			Type providerType = assembly.GetType("BriviNex.EasyOpc.UA.Implementation.IUAGenericServerProvider", true);
			Type tracingType = assembly.GetType("BriviNex.EasyOpc.UA.Implementation.TracingUAGenericServerProvider", true);
			object provider = Activator.CreateInstance(tracingType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
				null, new object[] { server }, null);
			Type lazyType = typeof(Lazy<>).MakeGenericType(providerType);
			Delegate factory = Delegate.CreateDelegate(typeof(Func<>).MakeGenericType(providerType), provider,
				typeof(UAServerFixture).GetMethod(nameof(Identity), BindingFlags.Static | BindingFlags.NonPublic).MakeGenericMethod(providerType));
			object lazy = Activator.CreateInstance(lazyType, factory);
			typeof(EasyUAServerCore).GetField("_lazyGenericServerProvider", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(server, lazy);
		}

		private static T Identity<T>(object value) => (T)value;
	}

	[CollectionDefinition(Name)]
	public sealed class UAServerCollection : ICollectionFixture<UAServerFixture>
	{
		public const string Name = "UA server";
	}
}
