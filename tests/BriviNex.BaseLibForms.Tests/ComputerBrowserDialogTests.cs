using System;
using System.Linq;
using System.Windows.Forms;
using BriviNex.BaseLib.Forms.Browsing.Specialized;
using Xunit;

namespace BriviNex.BaseLibForms.Tests
{
    public class ComputerBrowserDialogTests
    {
        [Fact]
        public void ShowDialog_ReturnsTheChosenComputer()
        {
            UiThread.Run(() =>
            {
                using var dialog = new ComputerBrowserDialog { Description = "Choose a computer" };
                string formText = null;
                UiThread.WhenFormOpens(form => UiThread.Find<TreeView>(form) != null, form =>
                {
                    formText = form.Text;
                    var treeView = UiThread.Find<TreeView>(form);
                    var node = treeView.Nodes[0].Nodes.Cast<TreeNode>()
                        .First(n => string.Equals((string)n.Tag, Environment.MachineName, StringComparison.OrdinalIgnoreCase));
                    treeView.SelectedNode = node;
                    var okButton = UiThread.Find<Button>(form, b => b.DialogResult == DialogResult.OK);
                    Assert.True(okButton.Enabled);
                    okButton.PerformClick();
                    return true;
                });
                var result = dialog.ShowDialog();
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(Environment.MachineName, dialog.SelectedName, ignoreCase: true);
                Assert.Equal("Browse For Computer", formText);
            });
        }

        [Fact]
        public void ShowDialog_ReturnsATypedComputerName()
        {
            UiThread.Run(() =>
            {
                using var dialog = new ComputerBrowserDialog();
                UiThread.WhenFormOpens(form => UiThread.Find<TreeView>(form) != null, form =>
                {
                    UiThread.Find<TextBox>(form).Text = "plc-07";
                    UiThread.Find<Button>(form, b => b.DialogResult == DialogResult.OK).PerformClick();
                    return true;
                });
                Assert.Equal(DialogResult.OK, dialog.ShowDialog());
                Assert.Equal("plc-07", dialog.SelectedName);
            });
        }

        [Fact]
        public void ShowDialog_Cancelled_ReturnsCancel()
        {
            UiThread.Run(() =>
            {
                using var dialog = new ComputerBrowserDialog();
                UiThread.WhenFormOpens(form => UiThread.Find<TreeView>(form) != null, form =>
                {
                    UiThread.Find<Button>(form, b => b.DialogResult == DialogResult.Cancel).PerformClick();
                    return true;
                });
                Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
                Assert.Equal("", dialog.SelectedName);
            });
        }
    }
}
