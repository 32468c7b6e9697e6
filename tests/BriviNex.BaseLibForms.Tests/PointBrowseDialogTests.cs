using System;
using System.Linq;
using System.Windows.Forms;
using BriviNex.BaseLib.Forms.Connectivity.Browsing;
using Xunit;

namespace BriviNex.BaseLibForms.Tests
{
    public class PointBrowseDialogTests
    {
        [Fact]
        public void ShowDialog_ReturnsThePointChosenInTheList()
        {
            UiThread.Run(() =>
            {
                using var dialog = new PointBrowseDialog { BrowsePointService = new TestPointService() };
                string step = "open";
                int ticks = 0;
                string diagnostics = null;
                UiThread.WhenFormOpens(form => UiThread.Find<TreeView>(form, t => t.Name == "nodesTreeView") != null, form =>
                {
                    var treeView = UiThread.Find<TreeView>(form, t => t.Name == "nodesTreeView");
                    var listView = UiThread.Find<ListView>(form, l => l.Name == "nodesListView");
                    switch (step)
                    {
                        case "open":
                            // Wait for the folders under the root node, then select the second folder.
                            var folderNode = treeView.Nodes.Cast<TreeNode>().SelectMany(Descendants)
                                .FirstOrDefault(n => n.Text == "Turbine");
                            if (folderNode == null)
                            {
                                if (++ticks == 50)
                                {
                                    Diagnostics.Screenshot(form, "PointBrowseDialog-open");
                                    diagnostics = Diagnostics.DescribeTree(treeView) + " | " + Diagnostics.DescribeFields(
                                        UiThread.Find<Control>(form, c => c.Name == "browseNodesControl1"),
                                        "_isActive", "_isActiveForCurrentPath", "_status", "_browseable", "_options", "_cacheRoot")
                                        + " | errors: " + UiThread.Find<RichTextBox>(form, r => r.Name == "errorRichTextBox")?.Text;
                                }
                                return false;
                            }
                            treeView.SelectedNode = folderNode;
                            step = "folder";
                            return false;
                        case "folder":
                            var item = listView.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == "Pressure");
                            if (item == null)
                                return false;
                            listView.Focus();
                            item.Focused = true;
                            item.Selected = true;
                            step = "point";
                            return false;
                        default:
                            var okButton = UiThread.Find<Button>(form, b => b.Name == "okButton");
                            if (!okButton.Enabled)
                                return false;
                            okButton.PerformClick();
                            return true;
                    }
                });
                var result = dialog.ShowDialog();
                Assert.True(step == "point", "Step " + step + "; tree: " + diagnostics);
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal("Turbine/Pressure", dialog.CurrentPoint);
            });
        }

        private static System.Collections.Generic.IEnumerable<TreeNode> Descendants(TreeNode node) =>
            new[] { node }.Concat(node.Nodes.Cast<TreeNode>().SelectMany(Descendants));
    }
}
