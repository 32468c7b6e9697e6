using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.EasyOpc;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.Browsing;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Browsing;
using BriviNex.EasyOpc.DataAccess.Connectivity;
using BriviNex.EasyOpc.DataAccess.Internal;
using BriviNex.EasyOpc.DataAccess.Engine;
using Xunit;

namespace BriviNex.EasyOpcClassic.Tests
{
	// DA points and the connectivity keep their settings through binary serialization, and the access path
	// browseable browses under an item node.
	public class DAPointsAndBrowsingTests
	{
		internal static T RoundTrip<T>(T value)
		{
			var formatter = new BinaryFormatter();
			using (var stream = new MemoryStream())
			{
				formatter.Serialize(stream, value);
				stream.Position = 0;
				return (T)formatter.Deserialize(stream);
			}
		}

		[Fact]
		public void ItemPointKeepsItsItemDescriptorThroughBinarySerialization()
		{
			var point = new DAItemPoint(new ServerDescriptor("OPCLabs.KitServer.2"), new DAItemDescriptor("Demo.Int32"));

			DAItemPoint copy = RoundTrip(point);

			Assert.Equal("Demo.Int32", copy.ItemDescriptor.ItemId);
		}

		[Fact]
		public void ConnectivityKeepsItsTemplatesAndParametersThroughBinarySerialization()
		{
			var connectivity = new DAConnectivity();
			connectivity.ItemWriteParametersTemplate.ValueOnly = false;
			connectivity.ClientInstanceParameters.Mode.DesiredMethod = DAReadWriteMethod.Synchronous;
			connectivity.ClientInstanceParameters.Mode.Caller = "Tests";
			connectivity.ClientInstanceParameters.HoldPeriods.TopicRead = 1234;

			DAConnectivity copy = RoundTrip(connectivity);

			Assert.False(copy.ItemWriteParametersTemplate.ValueOnly);
			Assert.Equal(DAReadWriteMethod.Synchronous, copy.ClientInstanceParameters.Mode.DesiredMethod);
			Assert.Equal("Tests", copy.ClientInstanceParameters.Mode.Caller);
			Assert.Equal(1234, copy.ClientInstanceParameters.HoldPeriods.TopicRead);
		}

		[Fact]
		public void AccessPathBrowseableListsTheAccessPathsOfAnItemNode()
		{
			var browseable = new DAAccessPathBrowseable(SimulatedEasyDAClient.Sample);
			var itemNode = new DANodeBrowseNode(new ServerDescriptor("SampleComputer1", "Acme.SimulatedDAServer1"),
				new DANodeDescriptor("SampleItem1"));

			browseable.BrowseLeaves(itemNode, null, out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions);

			Assert.Empty(exceptions);
			Assert.Equal(5, leaves.Cast<DAAccessPathBrowseNode>().Count(leaf => leaf.AccessPath.StartsWith("AccessPath")));
		}

		[Fact]
		public void NodeBrowseablePassesTheDataTypeAndAccessOfALeafFilterToTheClient()
		{
			var client = new BrowseParametersRecordingClient(SimulatedEasyDAClient.Sample);
			var browseable = new DANodeBrowseable(() => client);
			var serverNode = new ServerBrowseNode(new ServerDescriptor("SampleComputer1", "Acme.SimulatedDAServer1"));
			var filter = new DALeafBrowseFilter { DataType = VarTypes.I4, RequireReadable = true };

			browseable.BrowseLeaves(serverNode, filter, out IEnumerable<object> _, out IEnumerable<Exception> _);

			Assert.Equal((VarType)VarTypes.I4, client.BrowseParameters.DataTypeFilter);
			Assert.Equal(DAAccessRights.Readable, client.BrowseParameters.AccessRightsFilter.InternalValue);
		}

		private sealed class BrowseParametersRecordingClient : ForwardingEasyDAClient
		{
			public BrowseParametersRecordingClient(IEasyDAClient innerClient) : base(innerClient) { }

			public DABrowseParameters BrowseParameters { get; private set; }

			public override DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
				DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
			{
				BrowseParameters = browseParameters;
				return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
			}
		}

		[Fact]
		public void ClonedPropertyAndNodeCollectionsDoNotShareElementsWithTheOriginal()
		{
			var properties = new DAPropertyElementCollection { new DAPropertyElement(new DAPropertyId(101L), new VarType(), "Item Description") };
			var nodes = new DANodeElementCollection { new DANodeElement("Int32", null, null, "Demo.Int32", false, true, false) };

			((DAPropertyElementCollection)properties.Clone()).Single().Description = "Changed";
			((DANodeElementCollection)nodes.Clone()).Single().ItemId = "Demo.Changed";

			Assert.Equal("Item Description", properties.Single().Description);
			Assert.Equal("Demo.Int32", nodes.Single().ItemId);
		}

		[Fact]
		public void BrowsingServersAtANullLocationBrowsesTheLocalComputer()
		{
			var aeClient = new CompositeEasyAEClient();
			aeClient.Add(SimulatedEasyAEClient.Sample);
			var daClient = new ComSecurityInitializingEasyDAClient(SimulatedEasyDAClient.Sample, ComManagement.Instance);

			Assert.Equal(aeClient.BrowseServers("", OpcTechnologies.All).Count, aeClient.BrowseServers(null, OpcTechnologies.All).Count);
			Assert.Equal(daClient.BrowseServers("", OpcTechnologies.Xml).Count, daClient.BrowseServers(null, OpcTechnologies.Xml).Count);
		}
	}
}
