using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;
using BriviNex.EasyOpc.UA.Forms.Browsing.PubSub.Internal;
using Opc.Ua;
using Xunit;

namespace BriviNex.EasyOpcForms.Tests
{
	// The PubSub resource configuration presentation: its "load configuration from a file" command (CreateNode with the
	// "file" creation info) lets the user pick a .uabinary file, and the node it creates is browsed into the connections
	// of the configuration in that file.
	public class UAPubSubResourceConfigurationTests
	{
		[Fact]
		public void LoadingAConfigurationFromAFileCreatesANodeBrowsedIntoItsConnections()
		{
			string path = Path.Combine(Path.GetTempPath(), "BriviNexForms-" + Guid.NewGuid().ToString("N") + ".uabinary");
			WriteConfiguration(path, "FileConnection");
			try
			{
				UiThread.Run(() =>
				{
					var presentation = new UAPubSubResourceConfigurationNodePresentation();
					// The browse control is the host the presentation runs in.
					using var host = (IBrowsePresentationHost)Activator.CreateInstance(typeof(BrowseNodesFormViews).Assembly
						.GetType("BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesControl"), true);
					bool chosen = false;
					UiThread.WhenFormOpens(form => OpenButton(form) != null, form =>
					{
						UiThread.Find<ComboBox>(form, c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
						OpenButton(form).PerformClick();
						chosen = true;
						return true;
					});

					bool handled = presentation.CreateNode(new object(), typeof(UAPubSubResourceConfigurationBrowseNode),
						Uri.UriSchemeFile, host, out object node, out bool shouldAutoExpand);

					Assert.True(chosen, "The file dialog did not open.");
					Assert.True(handled);
					Assert.True(shouldAutoExpand);
					var configurationNode = Assert.IsType<UAPubSubResourceConfigurationBrowseNode>(node);
					Assert.Equal(path, presentation.GetDisplayName(new[] { node }, BrowseNodesFormViews.Tree));
					Assert.Contains(configurationNode.ResourceDescriptor.UrlString, presentation.GetInfoText(node));

					new UAPubSubConnectionBrowseable().BrowseBranches(node, null, out var branches, out var exceptions);
					Assert.Empty(exceptions);
					var connection = Assert.IsType<UAPubSubConnectionBrowseNode>(Assert.Single(branches));
					Assert.Equal("FileConnection", connection.PubSubConnectionElement.Name);
				});
			}
			finally
			{
				File.Delete(path);
			}
		}

		// The open button of the (Mono) file dialog; its file name box is the editable one of its combo boxes.
		private static Button OpenButton(Form form) =>
			UiThread.Find<Button>(form, b => b.Text.Replace("&", "") == "Open");

		// A PubSub configuration file as OPC UA Binary: an extension object of UABinaryFileDataType whose body is the
		// configuration, with one connection.
		private static void WriteConfiguration(string path, string connectionName)
		{
			var configuration = new PubSubConfigurationDataType { Enabled = true };
			configuration.Connections.Add(new PubSubConnectionDataType
			{
				Name = connectionName,
				Enabled = true,
				PublisherId = new Variant((byte)7),
				TransportProfileUri = "http://opcfoundation.org/UA-Profile/Transport/pubsub-udp-uadp",
				Address = new ExtensionObject(new NetworkAddressUrlDataType { Url = "opc.udp://239.0.0.1:4840" }),
			});
			var file = new UABinaryFileDataType { Body = new Variant(new ExtensionObject(configuration)) };
			using var stream = File.Create(path);
			var encoder = new BinaryEncoder(stream, ServiceMessageContext.GlobalContext, true);
			encoder.WriteExtensionObject(null, new ExtensionObject(file));
			encoder.Close();
		}
	}
}
