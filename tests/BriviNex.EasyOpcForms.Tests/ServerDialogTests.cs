using System;
using BriviNex.EasyOpc;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;
using BriviNex.EasyOpc.Browsing;
using BriviNex.EasyOpc.DataAccess.Internal;
using BriviNex.EasyOpc.Forms.Browsing;
using Xunit;

namespace BriviNex.EasyOpcForms.Tests
{
	// The OPC server dialogs. Off Windows the .NET API clients enumerate no OPC-COM servers (and the network's
	// computers cannot be enumerated), so the servers come from the product's own simulated clients (the sample
	// computers, of five simulated servers each), and a computer is added by hand, as a user does.
	public class ServerDialogTests
	{
		[Fact]
		public void OpcServerDialogReturnsTheServerChosen()
		{
			UiThread.Run(() =>
			{
				using var dialog = new OpcServerDialog();
				var form = new BrowseForm().SelectInList("Simulated OPC-DA Server 2").Accept().Run();
				bool result = dialog.RunDialog(IntPtr.Zero, SimulatedEasyDAClient.Sample, SimulatedEasyAEClient.Sample);
				Assert.True(form.Done, form.Description);
				Assert.True(result);
				Assert.Equal("Acme.SimulatedDAServer2", dialog.ServerElement.ProgId);
				Assert.StartsWith("opcda:/Acme.SimulatedDAServer2/", dialog.UrlString, StringComparison.OrdinalIgnoreCase);
			});
		}

		[Fact]
		public void OpcComputerAndServerDialogReturnsTheComputerAndServerChosen()
		{
			UiThread.Run(() =>
			{
				using var dialog = new OpcComputerAndServerDialog();
				var form = new BrowseForm()
					.AddManualNode(currentPath => new[] { currentPath[0], new OpcComputerBrowseNode("SampleComputer3", OpcTechnologies.Com) })
					.SelectInTree("SampleComputer3").SelectInList("Simulated OPC-DA Server 4").Accept().Run();
				bool result = dialog.RunDialog(IntPtr.Zero, SimulatedEasyDAClient.Sample, SimulatedEasyAEClient.Sample);
				Assert.True(form.Done, form.Description);
				Assert.True(result);
				Assert.Equal("SampleComputer3", dialog.ComputerElement.MachineName);
				Assert.Equal("SampleComputer3", dialog.ServerDescriptor.Location, ignoreCase: true);
				Assert.Equal("Acme.SimulatedDAServer4", dialog.ServerElement.ProgId);
			});
		}
	}
}
