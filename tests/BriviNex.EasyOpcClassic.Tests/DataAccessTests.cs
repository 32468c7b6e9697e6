using System;
using System.Collections.Generic;
using System.Linq;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Navigation;
using BriviNex.EasyOpc;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Diagnostics;
using BriviNex.EasyOpc.DataAccess.Internal;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.Implementation.NetApi;
using BriviNex.EasyOpc.Implementation.NetApi.DataAccess;
using BriviNex.EasyOpc.OperationModel;
using Opc.StandIn;
using Xunit;

namespace BriviNex.EasyOpcClassic.Tests
{
	// OPC Data Access through the .NET API leaf client (NetApiEasyDAClient, the client behind the licensing
	// wrappers of EasyDAClient's pipeline) against the stand-in XML-DA server.
	public class DataAccessTests : IDisposable
	{
		private readonly NetApiEasyDAClient _client = new NetApiEasyDAClient();

		public void Dispose() => _client.Dispose();

		[Fact]
		public void ReadReturnsTheServersValue()
		{
			DaServer server = Servers.DaServer("Read");
			DaAddressSpace space = server.AddressSpace;
			space.Write(space.FindItem("Demo.Int32"), 12345);

			DAVtq vtq = _client.ReadItem(Servers.Da("Read"), new DAItemDescriptor("Demo.Int32"));

			Assert.Equal(12345, Convert.ToInt32(vtq.Value));
			Assert.True(vtq.Quality.IsGood);
		}

		[Fact]
		public void WriteChangesTheServersValue()
		{
			DaServer server = Servers.DaServer("Write");

			_client.WriteItemValue(Servers.Da("Write"), new DAItemDescriptor("Demo.Double"), 2.5);

			Assert.Equal(2.5, Convert.ToDouble(server.AddressSpace.Sample(server.AddressSpace.FindItem("Demo.Double")).Value));
		}

		[Fact]
		public void WriteToAReadOnlyItemFails()
		{
			Servers.DaServer("WriteReadOnly");

			Assert.Throws<OpcException>(() =>
				_client.WriteItemValue(Servers.Da("WriteReadOnly"), new DAItemDescriptor("Demo.ReadOnly"), 1));
		}

		[Fact]
		public void SubscribeDeliversAChangeAndUnsubscribeStopsIt()
		{
			DaServer server = Servers.DaServer("Subscribe");
			DaAddressSpace space = server.AddressSpace;
			DaNode item = space.FindItem("Demo.Int32");
			space.Write(item, 1);
			var values = new List<object>();
			EasyDAItemChangedEventHandler handler = (sender, e) =>
			{
				if (e.Succeeded && e.Vtq != null)
					lock (values)
						values.Add(e.Vtq.Value);
			};

			int handle = _client.SubscribeItem(Servers.Da("Subscribe"), new DAItemDescriptor("Demo.Int32"),
				new DAGroupParameters(50), handler, null);
			Assert.True(Servers.WaitFor(() => { lock (values) return values.Any(v => Convert.ToInt32(v) == 1); }),
				"the initial value did not arrive");

			space.Write(item, 42);
			Assert.True(Servers.WaitFor(() => { lock (values) return values.Any(v => Convert.ToInt32(v) == 42); }),
				"the change did not arrive");

			_client.UnsubscribeMultipleItems(new[] { handle });
			Assert.False(_client.IsKnownItemSubscriptionHandle(handle));
			Assert.True(Servers.WaitForChangesToStop(space, item, 43, value => { lock (values) return values.Any(v => Convert.ToInt32(v) == value); }),
				"changes kept arriving after the unsubscription");
		}

		[Fact]
		public void BrowseNodesListsTheBranchesAndLeaves()
		{
			Servers.DaServer("Browse");

			DANodeElementCollection branches = _client.BrowseBranches(Servers.Da("Browse"), new DANodeDescriptor(""));
			DANodeElementCollection leaves = _client.BrowseLeaves(Servers.Da("Browse"), new DANodeDescriptor("Demo"));

			Assert.Contains(branches, element => element.Name == "Demo");
			Assert.Contains(branches, element => element.Name == "Simulation");
			Assert.Contains(leaves, element => element.ItemId == "Demo.Int32" && element.IsLeaf);
		}

		[Fact]
		public void BrowsePropertiesAndGetAPropertyValue()
		{
			Servers.DaServer("Properties");

			DAPropertyElementCollection properties = _client.BrowseProperties(Servers.Da("Properties"), new DANodeDescriptor("Demo.Analog"));
			object units = _client.GetPropertyValue(Servers.Da("Properties"), "Demo.Analog", DAPropertyIds.EUUnits);

			Assert.Contains(properties, element => element.PropertyId == DAPropertyIds.DataType);
			Assert.Contains(properties, element => element.PropertyId == DAPropertyIds.EUUnits);
			Assert.Equal("%", units);
		}

		[Fact]
		public void BrowseComServersListsTheRegisteredServers()
		{
			// The server enumeration behind BrowseServers (which off Windows returns before enumerating, see the next
			// test): the stand-in's OPC server list holds the stand-in servers made so far.
			StandInServers.Da("opcda://localhost/StandIn.DA.Listed");

			ServerElementCollection servers = NetApiEasyToOpcNetApi<NetApiOpcDaServer>.BrowseComServers("",
				new[] { Opc.Specification.COM_DA_30, Opc.Specification.COM_DA_20 }, _client.EasyClientConnectDataParameters,
				out Exception exception);

			Assert.Null(exception);
			ServerElement listed = Assert.Single(servers, element => element.ProgId == "StandIn.DA.Listed");
			Assert.True(listed.ServerCategories.OpcDataAccess20 && listed.ServerCategories.OpcDataAccess30);
		}

		[Fact]
		public void BrowseServersOffWindowsFindsNoComServers()
		{
			// Server browsing is a COM (OPCEnum) operation; off Windows the client returns no servers instead of failing.
			ServerElementCollection servers = _client.BrowseServers("", OpcTechnologies.All);

			if (!System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows))
				Assert.Empty(servers);
		}

		[Fact]
		public void OpcDaSchemeIsRefusedOffWindows()
		{
			if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows))
				return;

			DAVtqResult[] results = _client.ReadMultipleItems(new[]
				{ new DAReadItemArguments(new ServerDescriptor("opcda://localhost/StandIn.DA"), new DAItemDescriptor("Demo.Int32")) });

			Assert.NotNull(results[0].Exception);
			Assert.Contains("opcda", results[0].Exception.ToString());
		}

		// Logs two entries through the client's event source while a handler is on the client's LogEntry event. The
		// entries are raised in order, so when the second has come, any repeat of the first has come too.
		internal static void AssertLogEntryRaisedOnce(Action<LogEntryEventHandler> addHandler,
			Action<LogEntryEventHandler> removeHandler, Action<string> logCallbackError)
		{
			var messages = new List<string>();
			LogEntryEventHandler handler = (sender, e) => { lock (messages) messages.Add(e.Message); };
			addHandler(handler);
			try
			{
				logCallbackError("FirstLogged");
				logCallbackError("SecondLogged");
				Assert.True(Servers.WaitFor(() => { lock (messages) return messages.Any(m => m.Contains("SecondLogged")); }, 10000),
					"the entries were not raised");
				lock (messages)
					Assert.Single(messages, m => m.Contains("FirstLogged"));
			}
			finally
			{
				removeHandler(handler);
			}
		}

		[Fact]
		public void AClientLogEntryIsRaisedOnce()
		{
			// The shared client services are activated (as by any client use) before the entries are logged.
			Assert.NotNull(EasyDAClientCore.SharedServiceProvider);
			AssertLogEntryRaisedOnce(handler => EasyDAClientCore.LogEntry += handler, handler => EasyDAClientCore.LogEntry -= handler,
				message => EasyDAClientEventSource.Log.CallbackError(message, "type", "source", "descend"));
		}
	}

	// The browse-path resolving segment of EasyDAClient's pipeline (below its licensing wrappers) over the .NET API leaf
	// client, against the stand-in XML-DA server.
	public class BrowsePathResolvingTests : IDisposable
	{
		private readonly BrowsePathOrItemIdResolvingEasyDAClient _client =
			new BrowsePathOrItemIdResolvingEasyDAClient(new NetApiEasyDAClient());

		public void Dispose() => _client.Dispose();

		[Fact]
		public void GetAPropertyByABrowsePathBelowAStartingNodeGivenByItsBrowsePath()
		{
			Servers.DaServer("RelativeBrowsePath");
			var nodeDescriptor = new DANodeDescriptor(null, new BrowsePath("/Analog"))
			{
				BrowsePathStartingNodeDescriptor = new DANodeDescriptor(null, new BrowsePath("/Demo")),
			};

			object units = _client.GetPropertyValue(Servers.Da("RelativeBrowsePath"), nodeDescriptor, DAPropertyIds.EUUnits);

			Assert.Equal("%", units);
		}

		[Fact]
		public void PropertyOfABrowsePathUnderAStartingNodeIsTheItemsProperty()
		{
			// The browse path resolver (in EasyDAClient's pipeline) turns a path relative to a node with an item ID into
			// the item ID: the path "Analog" under the node "Demo" is the item "Demo.Analog".
			Servers.DaServer("PropertyRelative");
			var nodeDescriptor = new DANodeDescriptor(null, new BrowsePath(new BrowsePath(), "Analog"))
				{ BrowsePathStartingNodeDescriptor = new DANodeDescriptor("Demo") };

			object units = _client.GetPropertyValue(Servers.Da("PropertyRelative"), nodeDescriptor, DAPropertyIds.EUUnits);

			Assert.Equal("%", units);
		}
	}
}
