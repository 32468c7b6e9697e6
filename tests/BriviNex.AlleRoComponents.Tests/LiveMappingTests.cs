using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.LiveMapping;
using Xunit;

namespace BriviNex.AlleRoComponents.Tests
{
	/// <summary>UA live mapping: a mapper on the engine-level client maps the test server's objects onto attributed objects.</summary>
	[Collection(ServerCollection.Name)]
	public class LiveMappingTests
	{
		private readonly ServerFixture _fixture;

		public LiveMappingTests(ServerFixture fixture) => _fixture = fixture;

		[UAType]
		public sealed class Objects
		{
			[UANode(BrowsePath = "/Data")]
			public DataFolder Data = new DataFolder();
		}

		[UAType]
		public sealed class DataFolder
		{
			[UANode(BrowsePath = "/Value")]
			[UAData(Operations = UADataMappingOperations.All)]
			public int Value { get; set; }

			[UANode(BrowsePath = "/Text")]
			[UAData(Operations = UADataMappingOperations.All)]
			public string Text { get; set; }
		}

		[Fact]
		public void ReadsIntoAndWritesFromTheMappedObject()
		{
			_fixture.Server.NodeManager.SetValue(_fixture.Server.NodeManager.Value, 31);
			_fixture.Server.NodeManager.SetValue(_fixture.Server.NodeManager.Text, "mapped");
			var mapper = new UAClientMapper(_fixture.Client);
			var objects = new Objects();
			DataFolder data = objects.Data;
			var failures = new System.Collections.Generic.List<System.Exception>();
			mapper.UpdateFailure += (sender, e) => failures.Add(e.Exception);
			mapper.Map(objects, new UAMappingContext { EndpointDescriptor = _fixture.Endpoint, DefaultNamespaceUriString = TestServer.NamespaceUri });

			mapper.Read();

			Assert.Empty(failures);
			Assert.Equal(31, data.Value);
			Assert.Equal("mapped", data.Text);

			data.Value = 32;
			mapper.Write();

			Assert.Equal(32, _fixture.Server.NodeManager.Value.Value);
		}
	}
}
