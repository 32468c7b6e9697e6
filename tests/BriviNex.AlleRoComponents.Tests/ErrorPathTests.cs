using System;
using System.Linq;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Plugins.ComplexData.Implementation;
using Xunit;

namespace BriviNex.AlleRoComponents.Tests
{
	/// <summary>The error paths the client jobs rest on, and the licensing refusal of the public client.</summary>
	[Collection(ServerCollection.Name)]
	public class ErrorPathTests
	{
		private readonly ServerFixture _fixture;

		public ErrorPathTests(ServerFixture fixture) => _fixture = fixture;

		[Fact]
		public void ReadingAnUnknownNodeGivesABadStatus()
		{
			UAAttributeData attributeData = _fixture.Client.Read(_fixture.Endpoint, ServerFixture.Node("NoSuchNode"));

			Assert.True(attributeData.StatusCode.IsBad);
			Assert.Equal(UACodeBits.BadNodeIdUnknown, attributeData.StatusCode.CodeBits);
		}

		[Fact]
		public void ReadValueOfAnUnknownNodeThrowsUAException()
		{
			Assert.Throws<UAException>(() => _fixture.Client.ReadValue(_fixture.Endpoint, ServerFixture.Node("NoSuchNode")));
		}

		[Fact]
		public void WritingAnUnknownNodeFails()
		{
			UAWriteResult[] results = _fixture.Client.WriteMultipleValues(new[] { new UAWriteValueArguments(_fixture.Endpoint, ServerFixture.Node("NoSuchNode"), 1) });

			Assert.False(results[0].Succeeded);
		}

		[Fact]
		public void ReadingFromAUrlWithNoServerFails()
		{
			var endpoint = new UAEndpointDescriptor("opc.tcp://localhost:48199/NoServerHere");

			ValueResult[] results = _fixture.Client.ReadMultipleValues(new[] { new UAReadArguments(endpoint, ServerFixture.Node("Value")) });

			Assert.False(results[0].Succeeded);
			var serviceException = Assert.IsType<UAServiceException>(Assert.IsType<UAEngineException>(results[0].Exception).InnerException);
			Assert.Equal(UACodeBits.BadNotConnected, serviceException.ServiceResult.StatusCode.CodeBits);
		}

		[Fact]
		public void TheComplexDataReadCacheReadsAgainAfterAFailedRead()
		{
			using var innerClient = new FailingFirstReadClient(EngineClient.Create());
			var client = new CachingEasyUAClient(innerClient, new ManualTiming());
			var arguments = new[] { new UAReadArguments(_fixture.Endpoint, ServerFixture.Node("Value")) };

			Assert.False(client.ReadMultiple(arguments)[0].Succeeded);
			Assert.True(client.ReadMultiple(arguments)[0].Succeeded);
		}

		[Fact]
		public void ThePublicEasyUAClientEndsInTheLicensingRefusal()
		{
			var client = new EasyUAClient();

			var exception = Assert.Throws<UAException>(() => client.ReadValue(_fixture.Endpoint, ServerFixture.Node("Value")));

			Exception inner = exception.InnerException;
			while (inner is not null and not LicensingException)
				inner = inner.InnerException;
			Assert.IsAssignableFrom<LicensingException>(inner);
		}

		// Its first read fails, as on a brief connection error; later reads go to the server.
		private sealed class FailingFirstReadClient : ForwardingEasyUAClient
		{
			private bool _failed;

			public FailingFirstReadClient(IEasyUAClient innerClient) : base(innerClient) { }

			public override UAAttributeDataResult[] ReadMultiple(UAReadArguments[] readArgumentsArray)
			{
				if (_failed)
					return base.ReadMultiple(readArgumentsArray);
				_failed = true;
				return readArgumentsArray.Select(arguments =>
					new UAAttributeDataResult(arguments.State, new InvalidOperationException("Connection lost."))).ToArray();
			}
		}
	}
}
