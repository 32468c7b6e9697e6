using System;
using System.Linq;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Gds;
using BriviNex.EasyOpc.UA.Gds.AddressSpace;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.OperationModel;
using Xunit;

namespace BriviNex.AlleRoComponents.Tests
{
	/// <summary>
	/// QueryApplications against a GDS that, like GDS 1160.1, refuses the application type argument: the global
	/// discovery client asks again without it and filters the answer itself.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public class GdsQueryFallbackTests
	{
		private const string ProductUri = "urn:example:FallbackProduct";

		private readonly ServerFixture _fixture;

		public GdsQueryFallbackTests(ServerFixture fixture) => _fixture = fixture;

		[Fact]
		public void AskingForServersAndClientsFromAGdsThatRefusesTheTypeMaskFindsBoth()
		{
			var globalDiscoveryClient = new EasyUAGlobalDiscoveryClient(_fixture.Client);
			UANodeId serverId = Register(globalDiscoveryClient, UAApplicationTypes.Server, "urn:example:Press", "Press");
			UANodeId clientId = Register(globalDiscoveryClient, UAApplicationTypes.Client, "urn:example:Panel", "Panel");
			try
			{
				using var client = new TypeMaskRefusingClient(EngineClient.Create());
				var fallbackClient = new EasyUAGlobalDiscoveryClient(client);

				fallbackClient.QueryApplications(_fixture.GdsEndpoint, 0, 0, "", "", UAApplicationTypes.Server | UAApplicationTypes.Client,
					ProductUri, new string[0], out _, out _, out UAApplicationDescription[] applications);

				Assert.Equal(new[] { "urn:example:Panel", "urn:example:Press" },
					applications.Select(a => a.ApplicationUriString).OrderBy(u => u, StringComparer.Ordinal));
			}
			finally
			{
				globalDiscoveryClient.UnregisterApplication(_fixture.GdsEndpoint, serverId);
				globalDiscoveryClient.UnregisterApplication(_fixture.GdsEndpoint, clientId);
			}
		}

		private UANodeId Register(EasyUAGlobalDiscoveryClient globalDiscoveryClient, UAApplicationTypes type, string applicationUri, string name)
			=> globalDiscoveryClient.RegisterApplication(_fixture.GdsEndpoint, new UAApplicationRecordDataType(UANodeId.Null, type,
				new[] { "opc.tcp://localhost:48199/" + name }, name, ProductUri, applicationUri));

		/// <summary>
		/// Makes the stand-in GDS answer QueryApplications as a GDS does that has no application type argument: a call
		/// with it fails with BadArgumentsMissing (the argument is dropped, so the GDS sees one argument too few), and a
		/// call without it returns applications of every type.
		/// </summary>
		private sealed class TypeMaskRefusingClient : ForwardingEasyUAClient
		{
			public TypeMaskRefusingClient(IEasyUAClient innerClient) : base(innerClient)
			{
			}

			public override ValueArrayResult[] CallMultipleMethods(UACallArguments[] callArgumentsArray)
				=> base.CallMultipleMethods(callArgumentsArray.Select(Adapt).ToArray());

			private static UACallArguments Adapt(UACallArguments callArguments)
			{
				if (callArguments.MethodNodeDescriptor.NodeId != UAGdsMethodIds.Directory_QueryApplications)
					return callArguments;
				var adapted = (UACallArguments)callArguments.Clone();
				var inputs = callArguments.InputArguments.ToList();
				if (inputs.Count == 7)
					inputs.RemoveAt(4);
				else
					inputs.Insert(4, 0u);
				adapted.InputArguments = inputs.ToArray();
				return adapted;
			}
		}
	}
}
