using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.EasyOpc.UA.Forms.Internal.PubSub;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;
using Xunit;

namespace BriviNex.EasyOpcForms.Tests
{
	// The object editor of BaseLibForms with a page for each exported [ValueControl] of UASubscribeDataSetArguments
	// (each page an element value control for the attribute's control type and element path), editing the
	// connection's address and the publisher Id filter on the physical page.
	public class UAPubSubEditorTests
	{
		[Fact]
		public void PhysicalPageEditsTheConnectionAddressAndThePublisherIdFilter()
		{
			var arguments = new UASubscribeDataSetArguments(
				UAPubSubConnectionDescriptor.FromString("opc.udp://239.0.0.1:4840"), UASubscribeDataSetFilter.Default);
			object edited = null;
			string[] pageTitles = null;
			UiThread.Run(() =>
			{
				var editor = new ObjectEditorControl { Dock = DockStyle.Fill };
				editor.BeginInit();
				foreach (var attribute in typeof(UASubscribeDataSetArguments).GetCustomAttributes<ValueControlAttribute>().Where(a => a.Export))
					editor.InnerControls.Add(new ElementValueControl
					{
						ValueControlTypeName = attribute.ControlTypeName, ElementPath = attribute.ElementPath ?? "",
						RequestedPageId = attribute.PageId
					});
				editor.EndInit();
				using var form = new Form { Text = "Edit OPC UA Subscribe DataSet Arguments", Width = 640, Height = 600 };
				form.Controls.Add(editor);
				editor.SetControlValue(arguments);
				UiThread.WhenFormOpens(f => f == form, f =>
				{
					var tabControl = UiThread.Find<TabControl>(editor);
					pageTitles = tabControl.TabPages.Cast<TabPage>().Select(page => page.Text).ToArray();
					// Each page gets the arguments when entered and gives them back when left.
					foreach (TabPage page in tabControl.TabPages)
						tabControl.SelectedTab = page;
					tabControl.SelectedTab = tabControl.TabPages.Cast<TabPage>()
						.First(page => UiThread.Find<UADataSetSubscriptionDescriptorPhysicalControl>(page) != null);
					var physical = UiThread.Find<UADataSetSubscriptionDescriptorPhysicalControl>(editor);
					var connection = UiThread.Find<UAPubSubConnectionDescriptorPhysicalControl>(physical);
					UiThread.Find<TextBox>(UiThread.Find<UriStringInput>(connection)).Text = "opc.udp://239.0.0.2:4841";
					var publisherId = UiThread.Find<UAPublisherIdControl>(physical);
					UiThread.Find<ComboBox>(publisherId).SelectedItem = UAPublisherIdType.UInt16;
					UiThread.Find<TextBox>(publisherId).Text = "300";
					edited = editor.GetControlValue();
					f.Close();
					return true;
				});
				form.ShowDialog();
			});
			Assert.Equal(5, pageTitles.Length);
			var result = Assert.IsType<UASubscribeDataSetArguments>(edited);
			var descriptor = result.DataSetSubscriptionDescriptor;
			Assert.Equal("opc.udp://239.0.0.2:4841", descriptor.ConnectionDescriptor.ResourceAddress.ResourceDescriptor.UrlString);
			Assert.Equal(UAPublisherIdType.UInt16, descriptor.Filter.PublisherId.PublisherIdType);
			Assert.Equal(300m, descriptor.Filter.PublisherId.NumericIdentifier);
		}
	}
}
