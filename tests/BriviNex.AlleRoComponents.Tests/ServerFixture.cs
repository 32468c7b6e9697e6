using System;
using System.Collections.Generic;
using System.IO;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.Application;
using Opc.Ua.Gds.Server;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BriviNex.AlleRoComponents.Tests
{
	/// <summary>
	/// One test server, and one engine-level client, shared by the tests of the client jobs. The log entries of the
	/// client engine are kept, to tell why an operation failed.
	/// </summary>
	public sealed class ServerFixture : IDisposable
	{
		private const string GdsEndpointUrl = "opc.tcp://localhost:48110/BriviNex/GDS";
		private readonly Lazy<GlobalDiscoveryServer> _gdsServer;
		private readonly UAEndpointDescriptor _gdsEndpoint;

		public ServerFixture()
		{
			// As program 027 does, before the first connection: an EasyUAClient (its static activation hands the shared
			// engine parameters to the engine), the engine's own certificate store, and the log.
			GC.KeepAlive(new EasyUAClient());
			OwnStorePath = Path.Combine(Path.GetTempPath(), "BriviNex.AlleRoComponents.Tests", Guid.NewGuid().ToString("N"));
			EasyUAApplication.Instance.ApplicationParameters.ApplicationManifest.InstanceOwnStorePath = OwnStorePath;
			EasyUAClientCore.LogEntry += OnLogEntry;
			Server = TestServer.Start(48101);
			Endpoint = new UAEndpointDescriptor(Server.EndpointUrl);
			FileSystemPath = OwnStorePath + ".files";
			// The GDS (with its CA's 2048-bit key, slow to make under Mono) starts when a test first asks for it.
			_gdsServer = new Lazy<GlobalDiscoveryServer>(() => GlobalDiscoveryServer.Start(GdsEndpointUrl, FileSystemPath));
			_gdsEndpoint = new UAEndpointDescriptor(GdsEndpointUrl);
			Client = EngineClient.Create();
		}

		internal TestServer Server { get; }

		public string OwnStorePath { get; }

		/// <summary>The stand-in GDS, which also serves the files of <see cref="FileSystemPath"/>; started on first use.</summary>
		public GlobalDiscoveryServer GdsServer => _gdsServer.Value;

		/// <summary>The endpoint of the GDS; asking for it starts the GDS.</summary>
		public UAEndpointDescriptor GdsEndpoint
		{
			get
			{
				GC.KeepAlive(_gdsServer.Value);
				return _gdsEndpoint;
			}
		}

		public string FileSystemPath { get; }

		public UAEndpointDescriptor Endpoint { get; }

		public IEasyUAClient Client { get; }

		public List<LogEntryEventArgs> LogEntries { get; } = new List<LogEntryEventArgs>();

		public static UANodeDescriptor Node(string identifier) => new UANodeDescriptor(TestServer.NodeIdString(identifier));

		public void Dispose()
		{
			((IDisposable)Client).Dispose();
			Server.Dispose();
			if (_gdsServer.IsValueCreated) _gdsServer.Value.Dispose();
			EasyUAClientCore.LogEntry -= OnLogEntry;
			try { Directory.Delete(OwnStorePath, true); } catch (IOException) { }
			try { Directory.Delete(FileSystemPath, true); } catch (IOException) { }
		}

		private void OnLogEntry(object sender, LogEntryEventArgs e)
		{
			lock (LogEntries)
				LogEntries.Add(e);
		}
	}

	[CollectionDefinition(Name)]
	public sealed class ServerCollection : ICollectionFixture<ServerFixture>
	{
		public const string Name = "Test server";
	}
}
