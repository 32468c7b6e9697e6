using System;
using System.Collections.Generic;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.Browsing.Internal;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;
using Opc.Ua;
using Xunit;

namespace BriviNex.AlleRo.Tests
{
	// Client objects that are equal hash alike, and every object made by a constructor can be hashed.
	public class HashingTests
	{
		[Fact]
		public void EqualEndpointBrowseNodesWithDifferentApplicationElementsHashAlike()
		{
			var endpoint = new UAEndpointDescriptor("opc.tcp://localhost:48010");
			var uniquifier = Guid.NewGuid();
			var first = new UAEndpointBrowseNode(endpoint,
				new UAApplicationElement("opc.tcp://localhost:48010", "Boiler", "urn:product", "urn:boiler:1"), uniquifier);
			var second = new UAEndpointBrowseNode(endpoint,
				new UAApplicationElement("opc.tcp://localhost:48010", "Boiler", "urn:product", "urn:boiler:2"), uniquifier);

			Assert.Equal(first, second);
			Assert.Equal(first.GetHashCode(), second.GetHashCode());
		}

		[Fact]
		public void CallArgumentsMadeFromNodeArgumentsCanBeHashedAndPrinted()
		{
			var nodeArguments = new UANodeArguments(
				new UAEndpointDescriptor("opc.tcp://localhost:4840/BriviNex/AlleRo/Tests"),
				new UANodeDescriptor("nsu=http://brivinex.com/AlleRo/Tests/;s=Object"));

			var callArguments = new UACallArguments(nodeArguments);

			var set = new HashSet<UACallArguments> { callArguments };
			Assert.Contains(callArguments, set);
			Assert.NotNull(callArguments.ToString());
		}

		[Fact]
		public void ACopyOfDataSetReaderCustomPropertiesWithTopicPrefixesHashesLikeItsSource()
		{
			var properties = new ToolkitDataSetReaderDataCustomProperties(new DataTypeSchemaHeader(), new DataSetReaderDataType());
			properties.TopicPrefixes = new[] { "plant/line1" };
			var copy = new ToolkitDataSetReaderDataCustomProperties(properties);

			Assert.Equal(properties, copy);
			Assert.Equal(properties.GetHashCode(), copy.GetHashCode());
		}
	}
}
