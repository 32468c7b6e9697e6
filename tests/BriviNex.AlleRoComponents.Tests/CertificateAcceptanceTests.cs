using System.ComponentModel.Design;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Interaction;
using BriviNex.EasyOpc.UA.OperationModel;
using Xunit;

namespace BriviNex.AlleRoComponents.Tests
{
	/// <summary>
	/// The engine parameters' certificate acceptance policy, set as program 027 sets it, decides on a server
	/// certificate that no trust list holds.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public class CertificateAcceptanceTests
	{
		private readonly ServerFixture _fixture;

		public CertificateAcceptanceTests(ServerFixture fixture) => _fixture = fixture;

		[Fact]
		public void AnUntrustedServerCertificateIsAcceptedOnlyWhenThePolicySaysSo()
		{
			UACertificateAcceptancePolicy policy = EasyUAClientCore.SharedParameters.EngineParameters.CertificateAcceptancePolicy;
			bool acceptAny = policy.AcceptAnyCertificate, allowUserAccept = policy.AllowUserAcceptCertificate;
			try
			{
				policy.AllowUserAcceptCertificate = false;
				policy.AcceptAnyCertificate = false;
				using (TestServer server = TestServer.Start(48103, secure: true))
				{
					ValueResult[] rejected = _fixture.Client.ReadMultipleValues(new[] { new UAReadArguments(new UAEndpointDescriptor(server.EndpointUrl), ServerFixture.Node("Value")) });
					Assert.False(rejected[0].Succeeded);
				}

				policy.AcceptAnyCertificate = true;
				using (TestServer server = TestServer.Start(48104, secure: true))
				{
					Assert.IsType<int>(_fixture.Client.ReadValue(new UAEndpointDescriptor(server.EndpointUrl), ServerFixture.Node("Value")));
				}
			}
			finally
			{
				policy.AcceptAnyCertificate = acceptAny;
				policy.AllowUserAcceptCertificate = allowUserAccept;
			}
		}

		[Fact]
		public void WithNoInteractionTheDefaultAcceptanceIsTheAnswer() =>
			Assert.True(NullEasyUAClientServerInteraction.Instance.AcceptCertificate(new ServiceContainer(), "", "", "", new PkiCertificate(), null, true, 0, null));
	}
}
