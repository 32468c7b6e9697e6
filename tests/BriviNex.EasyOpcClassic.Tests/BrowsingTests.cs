using System;
using System.Collections.Generic;
using System.Linq;
using BriviNex.BaseLib.Browsing;
using BriviNex.EasyOpc;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.AlarmsAndEvents.Browsing;
using BriviNex.EasyOpc.Implementation.NetApi.AlarmsAndEvents;
using Xunit;

namespace BriviNex.EasyOpcClassic.Tests
{
	// The A&E browseables the OPC browse dialogs compose, on the .NET API client behind EasyAEClient's licensing
	// wrappers, against the stand-in A&E server (areas Plant.Area1/Area2, sources Tank1, Pump1 …).
	public class BrowsingTests : IDisposable
	{
		private readonly NetApiEasyAEClient _client = new NetApiEasyAEClient();

		public void Dispose() => _client.Dispose();

		[Fact]
		public void NodeBrowseableListsAreasAsBranchesAndSourcesAsLeaves()
		{
			ServerDescriptor server = Servers.Ae("StandIn.AE.Browseable");
			var browseable = new AENodeBrowseable(_client);

			browseable.BrowseBranches(new AENodeBrowseNode(server, new AENodeDescriptor("Plant")), null,
				out IEnumerable<object> branches, out IEnumerable<Exception> branchExceptions);
			browseable.BrowseLeaves(new AENodeBrowseNode(server, new AENodeDescriptor("Plant.Area1")), null,
				out IEnumerable<object> leaves, out IEnumerable<Exception> leafExceptions);

			Assert.Empty(branchExceptions);
			Assert.Empty(leafExceptions);
			Assert.Equal(new[] { "Area1", "Area2" }, branches.Cast<AENodeBrowseNode>().Select(node => node.NodeElement.Name).OrderBy(name => name));
			Assert.Contains(leaves.Cast<AENodeBrowseNode>(), node => node.NodeElement.Name == "Tank1" && node.NodeElement.IsSource);
		}

		[Fact]
		public void BrowsingAnUnknownAreaGivesASoftBrowseException()
		{
			var browseable = new AENodeBrowseable(_client);

			browseable.BrowseBranches(new AENodeBrowseNode(Servers.Ae("StandIn.AE.Browseable"), new AENodeDescriptor("Plant.NoSuchArea")), null,
				out IEnumerable<object> branches, out IEnumerable<Exception> exceptions);

			Assert.Empty(branches);
			BrowseException exception = Assert.IsType<BrowseException>(Assert.Single(exceptions));
			Assert.Equal("Problem browsing OPC-A&E areas", exception.Message);
		}
	}
}
