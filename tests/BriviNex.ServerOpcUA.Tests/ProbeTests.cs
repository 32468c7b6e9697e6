using System;
using System.Threading;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.NodeSpace;
using Xunit;
using Xunit.Abstractions;

namespace BriviNex.ServerOpcUA.Tests
{
	public class ProbeTests
	{
		private readonly ITestOutputHelper _output;
		public ProbeTests(ITestOutputHelper output) => _output = output;

		[Fact]
		public void Probe()
		{
			EasyUAServerCore.LogEntry += (s, e) => _output.WriteLine("LOG " + e);
			var server = new EasyUAServer("opc.tcp://localhost:48411/BriviNex/ServerTests");
			UAFolder folder = UAFolder.CreateIn(server.Objects, "Data");
			UADataVariable.CreateIn(folder, "Value").ReadWriteValue(5);
			server.Start();
			Thread.Sleep(5000);
			_output.WriteLine("started " + server.IsStarted);
			var client = (IEasyUAClient)Activator.CreateInstance(typeof(EasyUAClientCore).Assembly.GetType("BriviNex.EasyOpc.UA.Implementation.NetSdk.Client.NetSdkEasyUAClient", true));
			try
			{
				var node = ((UAServerNode)folder["Value"]).EffectiveNodeDescriptor;
				_output.WriteLine("node " + node);
				object v = client.ReadValue(new UAEndpointDescriptor("opc.tcp://localhost:48411/BriviNex/ServerTests"), node);
				_output.WriteLine("value " + v);
			}
			catch (Exception ex) { _output.WriteLine("EX " + ex); }
			server.Stop();
		}
	}
}
