using System;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing;
using Xunit;

namespace BriviNex.EasyOpcForms.Tests
{
	// The OPC A&E dialogs, browsing the stand-in A&E server (its default categories, areas and sources) with the
	// engine-level client.
	public class AlarmsAndEventsDialogTests
	{
		[Fact]
		public void AECategoryDialogReturnsTheChosenCategory()
		{
			UiThread.Run(() =>
			{
				var client = EngineClients.CreateAEClient();
				using var dialog = new AECategoryDialog { ServerDescriptor = ClassicServers.Ae("StandIn.AE.CategoryDialog") };
				var form = new BrowseForm().SelectInList("Discrete").Accept().Run();
				bool result = dialog.RunDialog(IntPtr.Zero, client);
				((IDisposable)client).Dispose();
				Assert.True(form.Done, form.Description);
				Assert.True(result);
				Assert.Equal(2, dialog.CategoryId);
			});
		}

		[Fact]
		public void AEAreaOrSourceDialogReturnsTheSourceChosenInAnArea()
		{
			UiThread.Run(() =>
			{
				var client = EngineClients.CreateAEClient();
				using var dialog = new AEAreaOrSourceDialog { ServerDescriptor = ClassicServers.Ae("StandIn.AE.SourceDialog"), MultiSelect = false };
				var form = new BrowseForm().SelectInTree("Plant").SelectInTree("Area1").SelectInList("Pump1").Accept().Run();
				bool result = dialog.RunDialog(IntPtr.Zero, client);
				((IDisposable)client).Dispose();
				Assert.True(form.Done, form.Description);
				Assert.True(result);
				Assert.Equal("Plant.Area1.Pump1", Assert.Single(dialog.NodeElements).QualifiedName);
			});
		}

		[Fact]
		public void AEAttributeDialogReturnsTheChosenAttributeOfTheCategory()
		{
			UiThread.Run(() =>
			{
				var client = EngineClients.CreateAEClient();
				using var dialog = new AEAttributeDialog { ServerDescriptor = ClassicServers.Ae("StandIn.AE.AttributeDialog"), CategoryId = 1 };
				var form = new BrowseForm().SelectInList("Limit").Accept().Run();
				bool result = dialog.RunDialog(IntPtr.Zero, client);
				((IDisposable)client).Dispose();
				Assert.True(form.Done, form.Description);
				Assert.True(result);
				Assert.Equal(2, dialog.AttributeId);
			});
		}

		[Fact]
		public void AECategoryConditionDialogReturnsTheChosenConditionOfTheCategory()
		{
			UiThread.Run(() =>
			{
				var client = EngineClients.CreateAEClient();
				using var dialog = new AECategoryConditionDialog { ServerDescriptor = ClassicServers.Ae("StandIn.AE.ConditionDialog"), CategoryId = 1 };
				var form = new BrowseForm().SelectInList("LevelAlarm").Accept().Run();
				bool result = dialog.RunDialog(IntPtr.Zero, client);
				((IDisposable)client).Dispose();
				Assert.True(form.Done, form.Description);
				Assert.True(result);
				Assert.Equal("LevelAlarm", dialog.ConditionName);
			});
		}
	}
}
