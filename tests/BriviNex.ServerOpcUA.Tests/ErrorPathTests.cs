using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.NodeSpace;
using BriviNex.EasyOpc.UA.OperationModel;
using Xunit;

namespace BriviNex.ServerOpcUA.Tests
{
	/// <summary>The rules and error paths the server jobs rest on, and the licensing refusal of the public EasyUAServer.</summary>
	[Collection(ServerCollection.Name)]
	public class ErrorPathTests
	{
		private readonly ServerFixture _fixture;

		public ErrorPathTests(ServerFixture fixture) => _fixture = fixture;

		[Fact]
		public void AReadTheDataVariableDoesNotAnswerGoesToTheServerReadEvent()
		{
			Assert.Equal(77, _fixture.Client.ReadValue(_fixture.Endpoint, _fixture.Forwarded));
		}

		[Fact]
		public void ReadingAnUnknownNodeGivesBadNodeIdUnknown()
		{
			var node = new UANodeDescriptor("nsu=" + EasyUAServerCore.DefaultObjectsNamespaceUriString + ";s=Data.Missing");

			UAAttributeData attributeData = _fixture.Client.Read(_fixture.Endpoint, node);

			Assert.Equal(UACodeBits.BadNodeIdUnknown, attributeData.StatusCode.CodeBits);
		}

		[Fact]
		public void WritingAConstantGivesBadNotWritable()
		{
			UAWriteResult[] results = _fixture.Client.WriteMultipleValues(new[] { new UAWriteValueArguments(_fixture.Endpoint, _fixture.Constant, "changed") });

			var serviceException = Assert.IsType<UAServiceException>(results[0].Exception);
			Assert.Equal(UACodeBits.BadNotWritable, serviceException.ServiceResult.StatusCode.CodeBits);
			Assert.Equal("fixed", _fixture.Client.ReadValue(_fixture.Endpoint, _fixture.Constant));
		}

		[Fact]
		public void ReadingFromAUrlWithNoServerFails()
		{
			var endpoint = new UAEndpointDescriptor("opc.tcp://localhost:48429/BriviNex/NoServerHere");

			ValueResult[] results = _fixture.Client.ReadMultipleValues(new[] { new UAReadArguments(endpoint, _fixture.Value) });

			var serviceException = Assert.IsType<UAServiceException>(Assert.IsType<UAEngineException>(results[0].Exception).InnerException);
			Assert.Equal(UACodeBits.BadNotConnected, serviceException.ServiceResult.StatusCode.CodeBits);
		}

		[Fact]
		public void ThePublicEasyUAServerAnswersWithTheLicensingRefusal()
		{
			const string url = "opc.tcp://localhost:48422/BriviNex/ServerTests/Public";
			using (var server = new EasyUAServer(url) { RegisterWithLds = false })
			{
				UADataVariable value = UADataVariable.CreateIn(server.Objects, "Value").ReadWriteValue(5);
				ServerFixture.StartAndWaitForEndpoint(server);

				UAAttributeData attributeData = _fixture.Client.Read(new UAEndpointDescriptor(url), value);

				Assert.Equal(UACodeBits.BadLicenseNotAvailable, attributeData.StatusCode.CodeBits);
			}
		}
	}
}
