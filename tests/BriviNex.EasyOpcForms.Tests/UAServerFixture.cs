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

		private int _counter;

		public UAServerFixture()
		{
			// The certificate stores of the process's OPC UA application, in a temporary directory: set before the first
			// client or server of the process reads them.
			var manifest = EasyUAApplication.Instance.ApplicationParameters.ApplicationManifest;
			manifest.InstanceOwnStorePath = Path.Combine(CertificateStoreDirectory, "own");
			manifest.InstanceTrustedStorePath = TrustedStorePath;
			manifest.InstanceIssuerStorePath = Path.Combine(CertificateStoreDirectory, "issuer");
			manifest.RejectedStorePath = Path.Combine(CertificateStoreDirectory, "rejected");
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

		public string CertificateStoreDirectory { get; } =
			Path.Combine(Path.GetTempPath(), "BriviNex.EasyOpcForms.Tests.Stores." + Guid.NewGuid().ToString("N"));

		/// <summary>The store of the peer certificates the application trusts.</summary>
		public string TrustedStorePath => Path.Combine(CertificateStoreDirectory, "trusted");

		public void Dispose()
		{
			Server.Dispose();
			try { Directory.Delete(CertificateStoreDirectory, true); } catch (IOException) { }
		}

		/// <summary>Starts the server, and waits (60 s at most) until its endpoint has opened.</summary>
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
				bool isOpen = opened.Wait(TimeSpan.FromSeconds(60));
				server.EndpointStateChanged -= handler;
				Assert.True(isOpen, "The server endpoint did not open within 60 seconds.");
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
