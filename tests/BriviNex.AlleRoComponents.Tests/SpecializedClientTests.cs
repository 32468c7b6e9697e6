using System;
using System.Text;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.FileTransfer;
using BriviNex.EasyOpc.UA.Gds;
using Opc.Ua;
using Opc.Ua.Gds;
using BriviNex.EasyOpc.UA.OperationModel;
using Xunit;

namespace BriviNex.AlleRoComponents.Tests
{
	/// <summary>
	/// The specialized clients' jobs, each specialized client built on the engine-level client (its constructor for
	/// an existing inner client).
	/// </summary>
	[Collection(ServerCollection.Name)]
	public class SpecializedClientTests
	{
		private readonly ServerFixture _fixture;

		public SpecializedClientTests(ServerFixture fixture) => _fixture = fixture;

		[Fact]
		public void TransfersAFileThroughTheFileTypeMethods()
		{
			_fixture.Server.NodeManager.File.Contents = Encoding.ASCII.GetBytes("first line");
			var fileTransfer = new EasyUAFileTransferClient(_fixture.Client);
			UANodeDescriptor file = ServerFixture.Node("Notes");

			UAFileHandle handle = fileTransfer.OpenFile(_fixture.Endpoint, file, UAOpenFileModes.Read | UAOpenFileModes.Write);
			byte[] read = fileTransfer.ReadFile(_fixture.Endpoint, file, handle, 100);
			fileTransfer.WriteFile(_fixture.Endpoint, file, handle, Encoding.ASCII.GetBytes(", second"));
			long position = fileTransfer.GetFilePosition(_fixture.Endpoint, file, handle);
			fileTransfer.CloseFile(_fixture.Endpoint, file, handle);

			Assert.Equal("first line", Encoding.ASCII.GetString(read));
			Assert.Equal(18, position);
			Assert.Equal("first line, second", Encoding.ASCII.GetString(_fixture.Server.NodeManager.File.Contents));
		}

		[Fact]
		public void FindsAnApplicationRegisteredWithTheGlobalDiscoveryServer()
		{
			TestDirectory directory = _fixture.Server.NodeManager.Directory;
			directory.Applications.Clear();
			directory.Applications.Add(new ApplicationRecordDataType
			{
				ApplicationId = new NodeId(Guid.NewGuid(), directory.NodeId.NamespaceIndex), ApplicationUri = "urn:example:Boiler",
				ApplicationType = ApplicationType.Server, ApplicationNames = new LocalizedTextCollection { new LocalizedText("Boiler") },
				ProductUri = "urn:example:Product", DiscoveryUrls = new StringCollection { "opc.tcp://localhost:48199/Boiler" },
			});
			var globalDiscoveryClient = new EasyUAGlobalDiscoveryClient(_fixture.Client);

			UAApplicationRecordDataType[] records = globalDiscoveryClient.FindApplications(_fixture.Endpoint, "urn:example:Boiler");

			UAApplicationRecordDataType record = Assert.Single(records);
			Assert.Equal("urn:example:Boiler", record.ApplicationUriString);
		}

		[Fact]
		public void AsksTheGlobalDiscoveryServerWhetherACertificateNeedsUpdating()
		{
			TestDirectory directory = _fixture.Server.NodeManager.Directory;
			var applicationId = new NodeId("Boiler", directory.NodeId.NamespaceIndex);
			directory.CertificateUpdateRequired.Add(applicationId);
			var certificateManagementClient = new EasyUACertificateManagementClient(_fixture.Client);
			var gdsNamespace = TestServer.GdsNamespaceUri;

			bool updateRequired = certificateManagementClient.GetCertificateStatus(_fixture.Endpoint, new UANodeId(gdsNamespace, "Boiler"),
				new UANodeId(gdsNamespace, "DefaultApplicationGroup"), new UANodeId(gdsNamespace, "RsaSha256ApplicationCertificateType"));
			bool otherUpdateRequired = certificateManagementClient.GetCertificateStatus(_fixture.Endpoint, new UANodeId(gdsNamespace, "Pump"),
				new UANodeId(gdsNamespace, "DefaultApplicationGroup"), new UANodeId(gdsNamespace, "RsaSha256ApplicationCertificateType"));

			Assert.True(updateRequired);
			Assert.False(otherUpdateRequired);
		}
	}
}
