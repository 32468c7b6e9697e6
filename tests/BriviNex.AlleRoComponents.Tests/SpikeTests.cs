using System;
using System.IO;
using BriviNex.EasyOpc.UA;
using Xunit;

namespace BriviNex.AlleRoComponents.Tests
{
	public class SpikeTests
	{
		[Fact]
		public void Read()
		{
			var log = new StreamWriter("/tmp/uaclient/spike.log", false) { AutoFlush = true };
			EasyUAClientCore.LogEntry += (s, e) => { lock (log) log.WriteLine(e.ToString()); };
			System.Diagnostics.Trace.Listeners.Add(new System.Diagnostics.TextWriterTraceListener(log));
			GC.KeepAlive(new EasyUAClientCore());
			using var server = TestServer.Start(48101);
			var client = EngineClient.Create();
			try
			{
				object value = client.ReadValue(new UAEndpointDescriptor(server.EndpointUrl), new UANodeDescriptor(TestServer.NodeIdString("Value")));
				Assert.Equal(42, value);
			}
			finally { System.Threading.Thread.Sleep(500); }
		}
	}
}
