using System;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.Forms.Browsing;
using Xunit;

namespace BriviNex.EasyOpcForms.Tests
{
	// The OPC Data Access dialogs, browsing the stand-in DA server with the engine-level client.
	public class DataAccessDialogTests
	{
		[Fact]
		public void DAItemDialogReturnsTheItemChosenInTheServersAddressSpace()
		{
			UiThread.Run(() =>
			{
				var client = EngineClients.CreateDAClient();
				using var dialog = new DAItemDialog { ServerDescriptor = ClassicServers.Da("ItemDialog") };
				var form = new BrowseForm().SelectInTree("Demo").SelectInList("Int32").Accept().Run();
				bool result = dialog.RunDialog(IntPtr.Zero, client);
				((IDisposable)client).Dispose();
				Assert.True(form.Done, form.Description);
				Assert.True(result);
				Assert.Equal("Demo.Int32", dialog.NodeElement.ItemId);
			});
		}
	
		[Fact]
		public void DAPropertyDialogReturnsThePropertyChosenOfTheItem()
		{
			UiThread.Run(() =>
			{
				var client = EngineClients.CreateDAClient();
				using var dialog = new DAPropertyDialog
				{
					ServerDescriptor = ClassicServers.Da("PropertyDialog"),
					NodeDescriptor = new DANodeDescriptor("Demo.Int32"),
				};
				var form = new BrowseForm().SelectInTree("Demo.Int32").SelectInList("Item Access Rights").Accept().Run();
				bool result = dialog.RunDialog(IntPtr.Zero, client);
				((IDisposable)client).Dispose();
				Assert.True(form.Done, form.Description);
				Assert.True(result);
				Assert.Equal((long)DAPropertyIds.AccessRights, dialog.PropertyElement.PropertyId.NumericalValue);
			});
		}
	}
}
