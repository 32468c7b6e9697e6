using System.Linq;
using System.Windows.Forms;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.EasyOpc.UA.Forms.Internal.PubSub;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;
using Xunit;

namespace BriviNex.EasyOpcForms.Tests
{
	// The object editor that BaseLibForms opens for UASubscribeDataSetArguments, with a page for each exported
	// [ValueControl] of the type (each an element value control for the attribute's control type and element path),
	// editing the connection's address and the publisher Id filter on the physical page.
	public class UAPubSubEditorTests
	{
		[Fact]
		public void PhysicalPageEditsTheConnectionAddressAndThePublisherIdFilter()
		{
			var arguments = new UASubscribeDataSetArguments(
				UAPubSubConnectionDescriptor.FromString("opc.udp://239.0.0.1:4840"), UASubscribeDataSetFilter.Default);
			string[] pageTitles = null;
			var edited = PointParameterEditorTests.Edit(arguments, form =>
			{
				var tabControl = UiThread.Find<TabControl>(form);
				pageTitles = tabControl.TabPages.Cast<TabPage>().Select(page => page.Text).ToArray();
				// Each page gets the arguments when entered and gives them back when left.
				foreach (TabPage page in tabControl.TabPages)
					tabControl.SelectedTab = page;
				tabControl.SelectedTab = tabControl.TabPages.Cast<TabPage>()
					.First(page => UiThread.Find<UADataSetSubscriptionDescriptorPhysicalControl>(page) != null);
				var physical = UiThread.Find<UADataSetSubscriptionDescriptorPhysicalControl>(form);
				var connection = UiThread.Find<UAPubSubConnectionDescriptorPhysicalControl>(physical);
				UiThread.Find<TextBox>(UiThread.Find<UriStringInput>(connection)).Text = "opc.udp://239.0.0.2:4841";
				var publisherId = UiThread.Find<UAPublisherIdControl>(physical);
				UiThread.Find<EnumComboBox>(publisherId).Value = UAPublisherIdType.UInt16;
				UiThread.Find<TextBox>(publisherId).Text = "300";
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
