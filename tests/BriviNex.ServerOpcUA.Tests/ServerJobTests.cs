using System;
using System.Collections.Concurrent;
using System.Linq;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.NodeSpace;
using Xunit;

namespace BriviNex.ServerOpcUA.Tests
{
	/// <summary>
	/// The EasyUAServer jobs: it serves the folders and data variables added to it, to a client on its endpoint.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public class ServerJobTests
	{
		private readonly ServerFixture _fixture;

		public ServerJobTests(ServerFixture fixture) => _fixture = fixture;

		[Fact]
		public void ReadReturnsTheValueOfTheDataVariable()
		{
			UAAttributeData attributeData = _fixture.Client.Read(_fixture.Endpoint, _fixture.Value);

			Assert.True(attributeData.HasGoodStatus);
			Assert.Equal(5, attributeData.Value);
		}

		[Fact]
		public void WriteReachesTheWriteHandlerAndChangesTheValue()
		{
			_fixture.Client.WriteValue(_fixture.Endpoint, _fixture.Setpoint, 42.25);

			Assert.Equal(42.25, _fixture.SetpointStore);
			Assert.Equal(42.25, _fixture.Client.ReadValue(_fixture.Endpoint, _fixture.Setpoint));
		}

		[Fact]
		public void ASubscribedClientReceivesTheChangedValue()
		{
			var values = new BlockingCollection<object>();
			_fixture.SetpointStore = 10.5;
			int handle = _fixture.Client.SubscribeDataChange(_fixture.Endpoint, _fixture.Setpoint, 50,
				(sender, e) => values.Add(e.AttributeData?.Value));
			try
			{
				Assert.True(values.TryTake(out object first, TimeSpan.FromSeconds(60)));
				Assert.Equal(10.5, first);

				_fixture.SetpointStore = 11.75;

				Assert.True(values.TryTake(out object changed, TimeSpan.FromSeconds(60)));
				Assert.Equal(11.75, changed);
			}
			finally
			{
				_fixture.Client.UnsubscribeMonitoredItem(handle);
			}
		}

		[Fact]
		public void BrowseListsTheNodesOfTheFolder()
		{
			UANodeElementCollection nodeElements = _fixture.Client.BrowseVariables(_fixture.Endpoint, _fixture.Data);

			Assert.Equal(new[] { "Constant", "Forwarded", "Setpoint", "Value" }, nodeElements.Select(element => element.BrowseName.Name).OrderBy(name => name));
		}
	}
}
