using System;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.NodeSpace;
using BriviNex.EasyOpc.UA.OperationModel;
using Xunit;
using Xunit.Abstractions;

namespace BriviNex.ServerOpcUA.Tests
{
	/// <summary>The error paths the server jobs rest on, and the licensing refusal of the public EasyUAServer.</summary>
	[Collection(ServerCollection.Name)]
	public class ErrorPathTests
	{
		private readonly ServerFixture _fixture;
		private readonly ITestOutputHelper _output;

		public ErrorPathTests(ServerFixture fixture, ITestOutputHelper output) { _fixture = fixture; _output = output; }

		[Fact]
		public void ReadingAnUnknownNodeGivesBadNodeIdUnknown()
		{
			var node = new UANodeDescriptor("nsu=" + EasyUAServerCore.DefaultObjectsNamespaceUriString + ";s=Data.Missing");

			UAAttributeData attributeData = _fixture.Client.Read(_fixture.Endpoint, node);
			_output.WriteLine(attributeData.ToString());
			Assert.Equal(UACodeBits.BadNodeIdUnknown, attributeData.StatusCode.CodeBits);
		}

		[Fact]
		public void WritingAConstantGivesBadNotWritable()
		{
			UAWriteResult[] results = _fixture.Client.WriteMultipleValues(new[] { new UAWriteValueArguments(_fixture.Endpoint, _fixture.Constant, "changed") });
			_output.WriteLine(results[0].ToString() + " " + results[0].Exception);
			Assert.False(results[0].Succeeded);
		}

		[Fact]
		public void ReadingFromAUrlWithNoServerFails()
		{
			var endpoint = new UAEndpointDescriptor("opc.tcp://localhost:48429/BriviNex/NoServerHere");

			ValueResult[] results = _fixture.Client.ReadMultipleValues(new[] { new UAReadArguments(endpoint, _fixture.Value) });
			_output.WriteLine(results[0].ToString() + " " + results[0].Exception);
			Assert.False(results[0].Succeeded);
		}

		[Fact]
		public void ThePublicEasyUAServerAnswersWithTheLicensingRefusal()
		{
			const string url = "opc.tcp://localhost:48422/BriviNex/ServerTests/Public";
			using (var server = new EasyUAServer(url) { RegisterWithLds = false })
			{
				UADataVariable value = UADataVariable.CreateIn(server.Objects, "Value").ReadWriteValue(5);
				server.ConversionError += (s, e) => _output.WriteLine("CONV " + e.ServiceResult);
				ServerFixture.StartAndWaitForEndpoint(server);

				UAAttributeData attributeData = _fixture.Client.Read(new UAEndpointDescriptor(url), value);
				_output.WriteLine(attributeData.ToString());
				Assert.Equal(UACodeBits.BadLicenseNotAvailable, attributeData.StatusCode.CodeBits);
			}
		}
	}
}
