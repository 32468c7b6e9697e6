using System;
using System.Windows.Forms;
using BriviNex.EasyOpc.DataAccess.Forms.Browsing;
using Xunit;

namespace BriviNex.EasyOpcForms.Tests
{
	// The public path of a dialog: its licence check comes before any browsing, and with no licence installed it
	// refuses, telling the user in a message box; the dialog then ends as if cancelled.
	public class LicensingTests
	{
		[Fact]
		public void ShowDialogWithoutLicenceTellsTheRefusalAndCancels()
		{
			string messageShown = null;
			bool browseFormOpened = false;
			DialogResult dialogResult = DialogResult.None;
			UiThread.Run(() =>
			{
				// (A notification balloon of the Windows Forms interaction, which tests beside this one may show, is no form of the
				// dialog's.)
				UiThread.WhenFormOpens(form => !(form.GetType().FullName ?? "").EndsWith("BalloonWindow", StringComparison.Ordinal), form =>
				{
					var field = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
					if (field == null)
					{
						// Any other form would be the browse form, which the refusal must not get to.
						browseFormOpened = true;
						form.Close();
						return true;
					}
					messageShown = (string)field.GetValue(form);
					form.Close();
					return true;
				}, 30000);
				using var dialog = new DAItemDialog();
				dialogResult = dialog.ShowDialog();
			});
			Assert.False(browseFormOpened);
			Assert.NotEqual(DialogResult.OK, dialogResult);
			Assert.NotNull(messageShown);
			Assert.Contains("licen", messageShown, System.StringComparison.OrdinalIgnoreCase);
		}
	}
}
