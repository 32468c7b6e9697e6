using System;
using System.Collections.Generic;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.EasyOpc.UA;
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
		public ServerFixture()
		{
			EasyUAClientCore.LogEntry += OnLogEntry;
			Server = TestServer.Start(48101);
			Endpoint = new UAEndpointDescriptor(Server.EndpointUrl);
			Client = EngineClient.Create();
		}

		internal TestServer Server { get; }

		public UAEndpointDescriptor Endpoint { get; }

		public IEasyUAClient Client { get; }

		public List<LogEntryEventArgs> LogEntries { get; } = new List<LogEntryEventArgs>();

		public static UANodeDescriptor Node(string identifier) => new UANodeDescriptor(TestServer.NodeIdString(identifier));

		public void Dispose()
		{
			((IDisposable)Client).Dispose();
			Server.Dispose();
			EasyUAClientCore.LogEntry -= OnLogEntry;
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
