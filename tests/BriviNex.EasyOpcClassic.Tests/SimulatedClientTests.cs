using System;
using System.Linq;
using BriviNex.BaseLib.Navigation;
using BriviNex.EasyOpc;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Internal;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using Xunit;

namespace BriviNex.EasyOpcClassic.Tests
{
	// The simulated clients (no server involved): five sample computers, each with five servers whose address
	// spaces are fixed. They browse; reading, writing and subscribing are "not implemented" by design.
	public class SimulatedClientTests
	{
		[Fact]
		public void SimulatedDAClientBrowsesServersAndNodes()
		{
			SimulatedEasyDAClient client = SimulatedEasyDAClient.Sample;

			ServerElementCollection servers = client.BrowseServers("SampleComputer1", OpcTechnologies.All);
			var server = new ServerDescriptor("SampleComputer1", "Acme.SimulatedDAServer2");
			DANodeElementCollection root = client.BrowseNodes(server, new DANodeDescriptor(null, new BrowsePath()), new DABrowseParameters());
			DANodeElementCollection branch = client.BrowseNodes(server, new DANodeDescriptor(null, new BrowsePath("/SampleBranch3")), new DABrowseParameters());

			Assert.Equal(5, servers.Count);
			Assert.Contains(servers, element => element.ProgId == "Acme.SimulatedDAServer2");
			Assert.Contains(root, element => element.Name == "SampleBranch3" && element.IsBranch);
			Assert.Contains(root, element => element.Name == "SampleItem1" && element.IsLeaf);
			Assert.Equal(5, branch.Count);
		}

		[Fact]
		public void SimulatedDAClientDoesNotRead()
		{
			DAVtqResult[] results = SimulatedEasyDAClient.Sample.ReadMultipleItems(new[]
				{ new DAReadItemArguments(new ServerDescriptor("SampleComputer1", "Acme.SimulatedDAServer1"), new DAItemDescriptor("SampleItem1")) });

			Assert.IsType<NotImplementedException>(results[0].Exception);
		}

		[Fact]
		public void SimulatedAEClientBrowsesServersAreasAndCategories()
		{
			SimulatedEasyAEClient client = SimulatedEasyAEClient.Sample;

			ServerElementCollection servers = client.BrowseServers("SampleComputer2", OpcTechnologies.All);
			var server = new ServerDescriptor("SampleComputer2", "Acme.SimulatedAEServer1");
			AENodeElementCollection root = client.BrowseNodes(server, new AENodeDescriptor(null, new BrowsePath()), new AEBrowseParameters());
			AECategoryElementCollection categories = client.QueryEventCategories(server, new AEEventType(AEEventTypes.All));

			Assert.Equal(5, servers.Count);
			Assert.Equal(10, root.Count);
			Assert.Contains(root, element => element.Name == "SampleArea4" && element.HasChildren);
			Assert.Contains(root, element => element.Name == "SampleSource2");
			Assert.NotEmpty(categories);
		}
	}
}
