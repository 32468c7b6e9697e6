using System;
using BriviNex.EasyOpc;
using BriviNex.EasyOpc.Browsing;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.Forms.Browsing;
using Xunit;

namespace BriviNex.EasyOpcForms.Tests
{
	// The OPC browse dialog in its browsing modes, with the engine-level clients: computers, DA nodes and properties
	// of the stand-in DA server, categories of the stand-in A&E server.
	public class OpcBrowseDialogTests
	{
		private static OpcBrowseDialog RunDialog(OpcElementType anchorElementType, OpcElementType selectElementType,
			ServerDescriptor serverDescriptor, DANodeDescriptor daNodeDescriptor, BrowseForm form, out bool result,
			bool manualNodes = false)
		{
			var dialog = new OpcBrowseDialog();
			dialog.Mode.ManualNodes = manualNodes;
			dialog.Mode.AnchorElementType = anchorElementType;
			dialog.Mode.SelectElementType = selectElementType;
			if (serverDescriptor != null)
				dialog.InputsOutputs.CurrentNodeDescriptor.ServerDescriptor = serverDescriptor;
			if (daNodeDescriptor != null)
				dialog.InputsOutputs.CurrentNodeDescriptor.DANodeDescriptor = daNodeDescriptor;
			var aeClient = EngineClients.CreateAEClient();
			var daClient = EngineClients.CreateDAClient();
			form.Run();
			result = dialog.RunDialog(IntPtr.Zero, aeClient, daClient);
			((IDisposable)aeClient).Dispose();
			((IDisposable)daClient).Dispose();
			return dialog;
		}

		// Off Windows the network's computers cannot be enumerated (there is no netapi32), so the computer is added by
		// hand, as a user does with manual nodes allowed, under the root node of the current path.
		[Fact]
		public void ReturnsTheComputerChosen()
		{
			UiThread.Run(() =>
			{
				var form = new BrowseForm()
					.AddManualNode(currentPath => new[] { currentPath[0], new OpcComputerBrowseNode(Environment.MachineName, OpcTechnologies.Com) })
					.SelectInTree("Computers").SelectInList(Environment.MachineName).Accept();
				using var dialog = RunDialog(OpcElementType.None, OpcElementType.Computer, null, null, form, out bool result,
					manualNodes: true);
				Assert.True(form.Done, form.Description);
				Assert.True(result);
				// A computer added by hand carries no element gathered from the network; the choice is in the descriptor.
				Assert.Equal(Environment.MachineName, dialog.InputsOutputs.CurrentNodeDescriptor.ServerDescriptor.Location, ignoreCase: true);
			});
		}

		[Fact]
		public void ReturnsTheDANodeChosenOnTheServer()
		{
			UiThread.Run(() =>
			{
				var form = new BrowseForm().SelectInTree("Demo").SelectInList("Int32").Accept();
				using var dialog = RunDialog(OpcElementType.Server, OpcElementType.DANode, ClassicServers.Da("BrowseDialogNode"), null,
					form, out bool result);
				Assert.True(form.Done, form.Description);
				Assert.True(result);
				Assert.Equal("Demo.Int32", dialog.Outputs.CurrentNodeElement.DANodeElement.ItemId);
			});
		}

		[Fact]
		public void ReturnsTheDAPropertyChosenOfTheNode()
		{
			UiThread.Run(() =>
			{
				var form = new BrowseForm().SelectInList("Item Access Rights").Accept();
				using var dialog = RunDialog(OpcElementType.DANode, OpcElementType.DAProperty, ClassicServers.Da("BrowseDialogProperty"),
					new DANodeDescriptor("Demo.Int32"), form, out bool result);
				Assert.True(form.Done, form.Description);
				Assert.True(result);
				Assert.Equal((long)DAPropertyIds.AccessRights, dialog.Outputs.CurrentNodeElement.DAPropertyElement.PropertyId.NumericalValue);
			});
		}

		[Fact]
		public void ReturnsTheAECategoryChosenOnTheServer()
		{
			UiThread.Run(() =>
			{
				var form = new BrowseForm().SelectInList("Discrete").Accept();
				using var dialog = RunDialog(OpcElementType.Server, OpcElementType.AECategory, ClassicServers.Ae("StandIn.AE.BrowseDialog"), null,
					form, out bool result);
				Assert.True(form.Done, form.Description);
				Assert.True(result);
				Assert.Equal(2, dialog.Outputs.CurrentNodeElement.AECategoryElement.CategoryId);
			});
		}
	}
}
