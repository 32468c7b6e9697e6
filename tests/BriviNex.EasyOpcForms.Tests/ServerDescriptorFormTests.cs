using System.Windows.Forms;
using BriviNex.EasyOpc;
using BriviNex.EasyOpc.Forms;
using Xunit;

namespace BriviNex.EasyOpcForms.Tests
{
	// The form that shows the machine name and server class of a server descriptor, editable or read-only.
	public class ServerDescriptorFormTests
	{
		[Fact]
		public void ServerDescriptorFormShowsTheDescriptorReadOnly()
		{
			UiThread.Run(() =>
			{
				var descriptor = new ServerDescriptor { ServerClass = "BriviNex.DescriptorForm.1", MachineName = "opcserver.example" };
				using var form = new ServerDescriptorForm
				{
					MachineName = descriptor.MachineName,
					ServerClass = descriptor.ServerClass,
					ReadOnly = true,
				};
				form.Show();
				UiThread.Pump(200);

				var machineName = UiThread.Find<TextBox>(form, textBox => textBox.Name == "machineNameTextBox");
				var serverClass = UiThread.Find<TextBox>(form, textBox => textBox.Name == "serverClassTextBox");
				Assert.Equal("opcserver.example", machineName.Text);
				Assert.Equal("BriviNex.DescriptorForm.1", serverClass.Text);
				Assert.True(machineName.ReadOnly && serverClass.ReadOnly);
				Assert.Equal("OPC Server Descriptor (read-only)", form.Text);
				form.Close();
			});
		}
	}
}
