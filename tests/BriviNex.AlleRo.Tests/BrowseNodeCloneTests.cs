using BriviNex.EasyOpc.UA.Browsing;
using BriviNex.EasyOpc.UA.Browsing.Internal;
using BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using Xunit;

namespace BriviNex.AlleRo.Tests
{
	// Clones of browse nodes carry the settings of their source, and equal it.
	public class BrowseNodeCloneTests
	{
		[Fact]
		public void AClonedFieldMetaDataNodeKeepsItsPublishedDataSetNameAndEqualsItsSource()
		{
			var node = new UAFieldMetaDataBrowseNode(new UAFieldMetaData("Temperature"), 0) { PublishedDataSetName = "Boiler" };

			var clone = (UAFieldMetaDataBrowseNode)node.Clone();

			Assert.Equal("Boiler", clone.PublishedDataSetName);
			Assert.Equal(node, clone);
		}

		[Fact]
		public void ClonedHostAndNetworkNodesKeepTheirDiscoveryEndpointDisplay()
		{
			var hostNode = new UAHostBrowseNode("plant.example") { DiscoveryEndpointDisplay = UAEndpointDisplay.Scheme };
			var networkNode = new UANetworkBrowseNode("plant.example") { DiscoveryEndpointDisplay = UAEndpointDisplay.Scheme };

			var hostClone = (UAHostBrowseNode)hostNode.Clone();
			var networkClone = (UANetworkBrowseNode)networkNode.Clone();

			Assert.Equal(UAEndpointDisplay.Scheme, hostClone.DiscoveryEndpointDisplay);
			Assert.Equal(UAEndpointDisplay.Scheme, networkClone.DiscoveryEndpointDisplay);
		}
	}
}
