using System.ComponentModel;
using System.Windows.Forms;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Browsing.Specialized.Internal;
using Xunit;

namespace BriviNex.BaseLibForms.Tests
{
    public class BrowsingTests
    {
        [Theory]
        [InlineData("nodesListView")]
        [InlineData("selectedNodesListView")]
        public void BrowseNodesForm_SwitchesAListFromADetailsViewThatIsNotAllowed(string listViewName)
        {
            UiThread.Run(() =>
            {
                // The lists start in Details view; only the List view is allowed.
                var options = new BrowseNodesControlOptions { ShowListWithLeaves = true, ShowSelectedNodesList = true };
                if (listViewName == "nodesListView")
                    options.ListAllowViewList = true;
                else
                    options.SelectedListAllowViewList = true;
                using var form = new BrowseNodesForm { Options = options };
                form.Show();
                UiThread.Pump(300);
                var listView = UiThread.Find<ListView>(form, l => l.Name == listViewName);
                var view = listView.View;
                form.Close();
                Assert.Equal(View.List, view);
            });
        }

        [Fact]
        public void FileSystemBrowseMode_DescriptionPaneBelowListViewSetToTrueIsSerialized()
        {
            var mode = new FileSystemBrowseMode { DescriptionPaneBelowListView = true };
            var property = TypeDescriptor.GetProperties(mode)[nameof(FileSystemBrowseMode.DescriptionPaneBelowListView)];
            Assert.True(property.ShouldSerializeValue(mode));
        }
    }
}
