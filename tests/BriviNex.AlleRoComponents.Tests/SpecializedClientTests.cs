using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.FileTransfer;
using BriviNex.EasyOpc.UA.Gds;
using BriviNex.EasyOpc.UA.Gds.AddressSpace;
using BriviNex.EasyOpc.UA.IO.Extensions;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.OperationModel;
using Opc.Ua;
using Xunit;

namespace BriviNex.AlleRoComponents.Tests
{
	/// <summary>
	/// The specialized clients' jobs, each specialized client built on the engine-level client (its constructor for
	/// an existing inner client), against the stand-in Global Discovery Server and its file system.
	/// </summary>
	[Collection(ServerCollection.Name)]
	public class SpecializedClientTests
	{
		private readonly ServerFixture _fixture;

		public SpecializedClientTests(ServerFixture fixture) => _fixture = fixture;

		[Fact]
		public void RegistersAnApplicationFindsItGetsASignedCertificateAndReadsTheTrustList()
		{
			var globalDiscoveryClient = new EasyUAGlobalDiscoveryClient(_fixture.Client);
			var certificateManagementClient = new EasyUACertificateManagementClient(_fixture.Client);
			UANodeId group = UAGdsObjectIds.Directory_CertificateGroups_DefaultApplicationGroup;

			UANodeId applicationId = Register(globalDiscoveryClient, "urn:example:Boiler", "Boiler");
			UAApplicationRecordDataType record = Assert.Single(globalDiscoveryClient.FindApplications(_fixture.GdsEndpoint, "urn:example:Boiler"));
			using var key = new RSACryptoServiceProvider(2048);
			UANodeId requestId = certificateManagementClient.StartSigningRequest(_fixture.GdsEndpoint, applicationId, group,
				UACertificateTypeIds.RsaSha256ApplicationCertificateType, CertificateSigningRequest.Create(key, "CN=Boiler"));
			certificateManagementClient.FinishRequest(_fixture.GdsEndpoint, applicationId, requestId, out byte[] certificate, out byte[] privateKey,
				out byte[][] issuerCertificates);
			UANodeId trustListId = certificateManagementClient.GetTrustList(_fixture.GdsEndpoint, applicationId, group);
			var fileTransfer = new EasyUAFileTransferClient(_fixture.Client);
			var trustListNode = new UANodeDescriptor(trustListId);
			UAFileHandle handle = fileTransfer.OpenFile(_fixture.GdsEndpoint, trustListNode, UAOpenFileModes.Read);
			byte[] trustListData = fileTransfer.ReadFile(_fixture.GdsEndpoint, trustListNode, handle, 100000);
			fileTransfer.CloseFile(_fixture.GdsEndpoint, trustListNode, handle);

			Assert.Equal(applicationId, record.ApplicationId);
			var signed = new X509Certificate2(certificate);
			Assert.Equal("CN=Boiler", signed.Subject);
			Assert.Equal(key.ExportParameters(false).Modulus, ((RSA)signed.PublicKey.Key).ExportParameters(false).Modulus);
			Assert.Null(privateKey);
			var issuer = new X509Certificate2(Assert.Single(issuerCertificates));
			Assert.Equal(issuer.Subject, signed.Issuer);
			var trustList = new TrustListDataType();
			trustList.Decode(new BinaryDecoder(trustListData, ServiceMessageContext.GlobalContext));
			Assert.Equal(issuer.RawData, Assert.Single(trustList.TrustedCertificates));
		}

		[Fact]
		public void ListsTheCertificateGroupsAndChecksTheCertificateStatusOfARegisteredApplication()
		{
			var certificateManagementClient = new EasyUACertificateManagementClient(_fixture.Client);
			UANodeId applicationId = Register(new EasyUAGlobalDiscoveryClient(_fixture.Client), "urn:example:Pump", "Pump");
			UANodeId group = UAGdsObjectIds.Directory_CertificateGroups_DefaultApplicationGroup;
			UANodeId type = UACertificateTypeIds.RsaSha256ApplicationCertificateType;

			UACertificateGroupElementCollection groups = certificateManagementClient.BrowseCertificateGroups(_fixture.GdsEndpoint);
			bool updateRequiredAtFirst = certificateManagementClient.GetCertificateStatus(_fixture.GdsEndpoint, applicationId, group, type);
			UANodeId requestId = certificateManagementClient.StartNewKeyPairRequest(_fixture.GdsEndpoint, applicationId, group, type,
				"CN=Pump", new[] { "localhost" }, "PFX", "secret");
			certificateManagementClient.FinishRequest(_fixture.GdsEndpoint, applicationId, requestId, out byte[] certificate, out byte[] privateKey, out _);
			bool updateRequiredWithTheCertificate = certificateManagementClient.GetCertificateStatus(_fixture.GdsEndpoint, applicationId, group, type);
			certificateManagementClient.RevokeCertificate(_fixture.GdsEndpoint, applicationId, certificate);
			certificateManagementClient.CheckRevocationStatus(_fixture.GdsEndpoint, certificate, out UAStatusCode revocationStatus, out _);

			UACertificateGroupElement applicationGroup = Assert.Single(groups, g => g.Name == "DefaultApplicationGroup");
			Assert.True(applicationGroup.IsBuiltIn);
			Assert.Equal(type, Assert.Single(applicationGroup.CertificateTypeIds));
			Assert.Contains(groups, g => g.Name == "DefaultHttpsGroup");
			Assert.True(updateRequiredAtFirst);
			Assert.True(new X509Certificate2(privateKey, "secret").HasPrivateKey);
			Assert.False(updateRequiredWithTheCertificate);
			Assert.True(certificateManagementClient.GetCertificateStatus(_fixture.GdsEndpoint, applicationId, group, type));
			Assert.Equal(UACodeBits.BadCertificateRevoked, revocationStatus.CodeBits);
		}

		[Fact]
		public void TheStandardIdOfTheDefaultApplicationGroupIsBuiltIn()
		{
			var certificateManagementClient = new EasyUACertificateManagementClient(_fixture.Client);

			UACertificateGroupElement group = certificateManagementClient.GetCertificateGroupElement(_fixture.GdsEndpoint,
				UAGdsObjectIds.Directory_CertificateGroups_DefaultApplicationGroup);

			Assert.Equal("DefaultApplicationGroup", group.Name);
			Assert.True(group.IsBuiltIn);
		}

		[Fact]
		public void ReadsTwoFilesThroughOneClient()
		{
			var fileTransfer = new EasyUAFileTransferClient(_fixture.Client);
			UAEndpointDescriptor endpoint = _fixture.GdsEndpoint;
			UANodeDescriptor fileSystem = fileTransfer.GetFileSystem(endpoint);
			UANodeDescriptor first = WriteFile(fileTransfer, fileSystem, "first.txt", "first text");
			UANodeDescriptor second = WriteFile(fileTransfer, fileSystem, "second.txt", "second text");

			string firstRead = ReadFile(fileTransfer, first);
			string secondRead = ReadFile(fileTransfer, second);

			Assert.Equal("first text", firstRead);
			Assert.Equal("second text", secondRead);
		}

		[Fact]
		public void CreatesWritesReadsMovesAndDeletesAFileInTheFileSystem()
		{
			var fileTransfer = new EasyUAFileTransferClient(_fixture.Client);
			UAEndpointDescriptor endpoint = _fixture.GdsEndpoint;
			UANodeDescriptor fileSystem = fileTransfer.GetFileSystem(endpoint);

			var reports = new UANodeDescriptor(fileTransfer.CreateDirectory(endpoint, fileSystem, "Reports"));
			UANodeId archiveId = fileTransfer.CreateDirectory(endpoint, fileSystem, "Archive");
			(UANodeId fileId, UAFileHandle handle) = fileTransfer.CreateFile(endpoint, reports, "notes.txt", true);
			var file = new UANodeDescriptor(fileId);
			fileTransfer.WriteFile(endpoint, file, handle, Encoding.UTF8.GetBytes("first line"));
			fileTransfer.CloseFile(endpoint, file, handle);
			handle = fileTransfer.OpenFile(endpoint, file, UAOpenFileModes.Read);
			byte[] read = fileTransfer.ReadFile(endpoint, file, handle, 100);
			fileTransfer.CloseFile(endpoint, file, handle);
			UANodeId movedId = fileTransfer.MoveOrCopy(endpoint, reports, fileId, archiveId, false, "notes-1.txt");
			bool movedOnDisk = File.Exists(Path.Combine(_fixture.FileSystemPath, "Archive", "notes-1.txt"))
				&& !File.Exists(Path.Combine(_fixture.FileSystemPath, "Reports", "notes.txt"));
			fileTransfer.Delete(endpoint, new UANodeDescriptor(archiveId), movedId);

			Assert.Equal("first line", Encoding.UTF8.GetString(read));
			Assert.True(movedOnDisk);
			Assert.False(File.Exists(Path.Combine(_fixture.FileSystemPath, "Archive", "notes-1.txt")));
		}

		[Fact]
		public void DeletesAFileNamedInADirectoryPath()
		{
			var fileTransfer = new EasyUAFileTransferClient(_fixture.Client);
			UANodeDescriptor fileSystem = fileTransfer.GetFileSystem(_fixture.GdsEndpoint);
			WriteFile(fileTransfer, new UANodeDescriptor(fileTransfer.CreateDirectory(_fixture.GdsEndpoint, fileSystem, "Drafts")), "old.txt", "old text");

			fileTransfer.Delete(_fixture.GdsEndpoint, new UANamedNodePath(fileSystem, new[] { "Drafts" }), "old.txt");

			Assert.False(File.Exists(Path.Combine(_fixture.FileSystemPath, "Drafts", "old.txt")));
		}

		[Fact]
		public void SeekingFromTheEndOfAFileStreamMovesBackFromTheEnd()
		{
			var fileTransfer = new EasyUAFileTransferClient(_fixture.Client);
			UANodeDescriptor file = WriteFile(fileTransfer, fileTransfer.GetFileSystem(_fixture.GdsEndpoint), "seek.txt", "first line");

			using Stream stream = fileTransfer.OpenStream(_fixture.GdsEndpoint, new UANamedNodeDescriptor(file), UAOpenFileModes.Read);
			long position = stream.Seek(-4, SeekOrigin.End);
			string rest = new StreamReader(stream).ReadToEnd();

			Assert.Equal(6, position);
			Assert.Equal("line", rest);
		}

		[Fact]
		public void CreatingAFileWhoseNameIsAlreadyThereGivesBadBrowseNameDuplicated()
		{
			var fileTransfer = new EasyUAFileTransferClient(_fixture.Client);
			UANodeDescriptor fileSystem = fileTransfer.GetFileSystem(_fixture.GdsEndpoint);
			fileTransfer.CreateFile(_fixture.GdsEndpoint, fileSystem, "twice.txt", false);

			var exception = Assert.Throws<UAException>(() => fileTransfer.CreateFile(_fixture.GdsEndpoint, fileSystem, "twice.txt", false));

			var serviceException = Assert.IsAssignableFrom<UAServiceException>(exception.InnerException);
			Assert.Equal(UACodeBits.BadBrowseNameDuplicated, serviceException.ServiceResult.StatusCode.CodeBits);
		}

		private UANodeDescriptor WriteFile(EasyUAFileTransferClient fileTransfer, UANodeDescriptor directory, string name, string text)
		{
			(UANodeId fileId, UAFileHandle handle) = fileTransfer.CreateFile(_fixture.GdsEndpoint, directory, name, true);
			var file = new UANodeDescriptor(fileId);
			fileTransfer.WriteFile(_fixture.GdsEndpoint, file, handle, Encoding.UTF8.GetBytes(text));
			fileTransfer.CloseFile(_fixture.GdsEndpoint, file, handle);
			return file;
		}

		private string ReadFile(EasyUAFileTransferClient fileTransfer, UANodeDescriptor file)
		{
			UAFileHandle handle = fileTransfer.OpenFile(_fixture.GdsEndpoint, file, UAOpenFileModes.Read);
			byte[] read = fileTransfer.ReadFile(_fixture.GdsEndpoint, file, handle, 100);
			fileTransfer.CloseFile(_fixture.GdsEndpoint, file, handle);
			return Encoding.UTF8.GetString(read);
		}

		private UANodeId Register(EasyUAGlobalDiscoveryClient globalDiscoveryClient, string applicationUri, string name)
			=> globalDiscoveryClient.RegisterApplication(_fixture.GdsEndpoint, new UAApplicationRecordDataType(UANodeId.Null, UAApplicationTypes.Server,
				new[] { "opc.tcp://localhost:48199/" + name }, name, "urn:example:Product", applicationUri));
	}
}
