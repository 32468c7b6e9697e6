using System;
using System.Text;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.FileTransfer;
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
	}
}
