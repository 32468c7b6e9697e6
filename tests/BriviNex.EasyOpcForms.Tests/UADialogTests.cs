using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BriviNex.BaseLib.Browsing;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.Browsing;
using BriviNex.EasyOpc.UA.Forms;
using BriviNex.EasyOpc.UA.Forms.Browsing;
using BriviNex.EasyOpc.UA.Forms.LiveControls;
using BriviNex.EasyOpc.UA.OperationModel;
using Xunit;

namespace BriviNex.EasyOpcForms.Tests
{
	// The OPC UA dialogs and the live data view, with the engine-level client, on the started EasyUAServer.
	[Collection(UAServerCollection.Name)]
	public class UADialogTests
	{
		private readonly UAServerFixture _fixture;

		public UADialogTests(UAServerFixture fixture)
		{
			_fixture = fixture;
		}

		[Fact]
		public void UABrowseDialogReturnsTheDataVariableChosen()
		{
			UiThread.Run(() =>
			{
				var client = EngineClients.CreateUAClient();
				using var dialog = new UABrowseDialog();
				dialog.Mode.AnchorElementType = UAElementType.Endpoint;
				dialog.InputsOutputs.CurrentNodeDescriptor.EndpointDescriptor = _fixture.Endpoint;
				// The address space is browsed from the Objects folder of the endpoint.
				var form = new BrowseForm().SelectInTree("Data").SelectInList("Counter").Accept().Run();
				bool result = dialog.RunDialog(IntPtr.Zero, client);
				((IDisposable)client).Dispose();
				Assert.True(form.Done, form.Description);
				Assert.True(result);
				Assert.Equal("Counter", dialog.Outputs.CurrentNodeElement.NodeElement.DisplayName);
			});
		}

		[Fact]
		public void UABrowseDialogListsEachNodeOnce()
		{
			UiThread.Run(() =>
			{
				var client = EngineClients.CreateUAClient();
				using var dialog = new UABrowseDialog();
				dialog.Mode.AnchorElementType = UAElementType.Endpoint;
				dialog.InputsOutputs.CurrentNodeDescriptor.EndpointDescriptor = _fixture.Endpoint;
				string[] listed = null, inTree = null;
				var form = new BrowseForm().SelectInTree("Data").SelectInList("Counter").Do(f =>
				{
					// Read once the list shows both variables of the folder.
					listed = BrowseForm.List(f).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
					// (A node not browsed yet holds a placeholder child, "({0} and others)".)
					inTree = BrowseForm.Tree(f).Nodes.Cast<TreeNode>().SelectMany(BrowseForm.Descendants).Select(n => n.Text)
						.Where(text => !text.StartsWith("(", StringComparison.Ordinal)).ToArray();
					return listed.Any(text => text.StartsWith("Value", StringComparison.Ordinal));
				}).Accept().Run();
				dialog.RunDialog(IntPtr.Zero, client);
				((IDisposable)client).Dispose();
				Assert.True(form.Done, form.Description);
				Assert.Equal(listed.Distinct(), listed);
				Assert.Equal(inTree.Distinct(), inTree);
			});
		}

		[Fact]
		public void UAEndpointDialogReturnsTheEndpointChosenOnTheHost()
		{
			UiThread.Run(() =>
			{
				var client = EngineClients.CreateUAClient();
				using var dialog = new UAEndpointDialog { DiscoveryHost = "localhost" };
				var form = new BrowseForm().SelectInTree(text => text.EndsWith("Local Host", StringComparison.Ordinal))
					.SelectInTree(text => text.Contains("/BriviNex/FormsTests")).Accept().Run();
				bool result = dialog.RunDialog(IntPtr.Zero, client);
				((IDisposable)client).Dispose();
				Assert.True(form.Done, form.Description);
				Assert.True(result);
				Assert.Equal(UAServerFixture.EndpointUrl, dialog.EndpointDescriptor.UrlString, ignoreCase: true);
			});
		}

		[Fact]
		public void UAHostAndEndpointDialogReturnsTheEndpointChosen()
		{
			UiThread.Run(() =>
			{
				var client = EngineClients.CreateUAClient();
				using var dialog = new UAHostAndEndpointDialog();
				// The local host is in the path the dialog opens at; its endpoints are found through its discovery server.
				var form = new BrowseForm().SelectInTree("Local Host").SelectInTree(text => text.Contains("/BriviNex/FormsTests")).Accept().Run();
				bool result = dialog.RunDialog(IntPtr.Zero, client);
				((IDisposable)client).Dispose();
				Assert.True(form.Done, form.Description);
				Assert.True(result);
				Assert.Equal(UAServerFixture.EndpointUrl, dialog.EndpointDescriptor.UrlString, ignoreCase: true);
			});
		}
	}
}
