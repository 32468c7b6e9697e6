using System;
using System.Linq;
using System.Windows.Forms;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.Forms;
using Xunit;

namespace BriviNex.EasyOpcForms.Tests
{
	// The dialog that shows the COM class registration of an OPC DA server (in its DAClassRegistrationForm).
	public class DAClassRegistrationDialogTests
	{
		[Fact]
		public void DAClassRegistrationDialogShowsTheRegistrationWithItsVendor()
		{
			UiThread.Run(() =>
			{
				var clsid = new Guid("{6E5B1D52-2C0A-4A8B-9D4E-0F1A2B3C4D5E}");
				var registration = new DAClassRegistration(clsid, "BriviNex.TestServer.1", "BriviNex.TestServer") { Vendor = "BriviNex Tests" };
				using var dialog = new DAClassRegistrationDialog { DAClassRegistration = registration };
				string[] shown = null;
				UiThread.WhenFormOpens(form => form is DAClassRegistrationForm, form =>
				{
					shown = UiThread.Descendants(form).OfType<TextBox>().Select(textBox => textBox.Text).ToArray();
					((Button)form.CancelButton).PerformClick();
					return true;
				});

				DialogResult result = dialog.ShowDialog();

				Assert.NotNull(shown);
				Assert.Equal(DialogResult.Cancel, result);
				Assert.Contains(clsid.ToString("B"), shown, StringComparer.OrdinalIgnoreCase);
				Assert.Contains("BriviNex.TestServer.1", shown);
				Assert.Contains("BriviNex.TestServer", shown);
				Assert.Contains("BriviNex Tests", shown);
			});
		}
	}
}
