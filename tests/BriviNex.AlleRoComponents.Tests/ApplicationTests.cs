using System;
using System.IO;
using System.Linq;
using System.Threading;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;
using Xunit;

namespace BriviNex.AlleRoComponents.Tests
{
	/// <summary>EasyUAApplication and EasyUAClientCore.LogEntry, as program 027 uses them.</summary>
	[Collection(ServerCollection.Name)]
	public class ApplicationTests
	{
		private const int SessionConnectedEventId = 4023;

		private readonly ServerFixture _fixture;

		public ApplicationTests(ServerFixture fixture) => _fixture = fixture;

		[Fact]
		public void TheEngineKeepsItsOwnCertificateInTheStoreTheApplicationNames()
		{
			_fixture.Client.ReadValue(_fixture.Endpoint, ServerFixture.Node("Value"));

			Assert.True(Directory.Exists(_fixture.OwnStorePath));
			Assert.NotEmpty(Directory.GetFiles(_fixture.OwnStorePath, "*.der", SearchOption.AllDirectories));
		}

		[Fact]
		public void AConnectionIsReportedThroughLogEntry()
		{
			using TestServer server = TestServer.Start(48102);
			var endpoint = new UAEndpointDescriptor(server.EndpointUrl);

			_fixture.Client.ReadValue(endpoint, ServerFixture.Node("Value"));

			LogEntryEventArgs entry = null;
			for (int i = 0; i < 1200 && entry is null; i++)
			{
				Thread.Sleep(50);
				lock (_fixture.LogEntries)
					entry = _fixture.LogEntries.FirstOrDefault(e => e.EventId == SessionConnectedEventId && e.Message.Contains(server.EndpointUrl));
			}
			Assert.NotNull(entry);
		}

		[Fact]
		public void AStoreThatFailedToOpenOpensOnReopen()
		{
			string blocker = Path.GetTempFileName();
			using (NetSdkPkiStore store = NetSdkPkiStore.Create(Path.Combine(blocker, "store")))
			{
				Assert.NotNull(store.OpenException);
				File.Delete(blocker);
				store.Reopen();
				Assert.Null(store.OpenException);
			}
			Directory.Delete(blocker, true);
		}
	}
}
