using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Forms.Facets;
using Xunit;

namespace BriviNex.BaseLibForms.Tests
{
    public class BrowseNodesControlPartsTests
    {
        [Fact]
        public void BrowseNodesForm_NodeIdentificationModeWithoutNodeIdentification_UserCanPickANode()
        {
            UiThread.Run(() =>
            {
                var browseable = new StaticBrowseable();
                browseable.AddBranch("Plant", "Turbine");
                browseable.AddLeaf("Turbine", "Pressure");
                browseable.AddLeaf("Turbine", "Temperature");
                var inspector = new RecordingInspectorFacetProvider();
                // No NodeIdentification is set, although the form is in node identification mode.
                using var form = new BrowseNodesForm
                {
                    InspectorFacetProvider = inspector,
                    ShowInspectorPanel = true,
                    Browseable = browseable,
                    Mode = BrowseNodesFormMode.NodeIdentification,
                    MinimumLevel = 1,
                    CurrentPath = new object[] { "Plant" },
                    Options = new BrowseNodesControlOptions
                    {
                        ShowTreeWithBranches = true, ShowListWithLeaves = true, ShowNodeIdentificationBox = true,
                    },
                };
                form.Show();
                var treeView = UiThread.Find<TreeView>(form, t => t.Name == "nodesTreeView");
                var listView = UiThread.Find<ListView>(form, l => l.Name == "nodesListView");
                var turbine = WaitFor(() => Descendants(treeView.Nodes).FirstOrDefault(n => n.Text.StartsWith("Turbine")));
                Assert.True(turbine != null, Diagnostics.DescribeTree(treeView));
                treeView.SelectedNode = turbine;
                var items = WaitFor(() => listView.Items.Count == 2 ? listView.Items.Cast<ListViewItem>().ToArray() : null);
                Assert.True(items != null, string.Join(", ", listView.Items.Cast<ListViewItem>().Select(i => i.Text)));

                // The user picks the item that is not focused yet.
                var other = items.First(item => !item.Focused);
                listView.Focus();
                other.Focused = true;
                other.Selected = true;
                UiThread.Pump(500);

                string identification = UiThread.Find<TextBox>(form, t => t.Name == "nodeIdentificationTextBox").Text;
                string errors = UiThread.Find<RichTextBox>(form, r => r.Name == "errorRichTextBox")?.Text;
                form.Close();
                // The missing NodeIdentification is reported and the identifier stays empty, while the
                // rest of the form (here the inspector) still follows the picked node.
                Assert.Equal("", identification);
                Assert.Contains("NodeIdentification", errors);
                Assert.Equal(other.Text, inspector.Inspected.LastOrDefault());
            });
        }

        /// <summary>An inspector with no facets, which records the nodes it is asked about.</summary>
        private sealed class RecordingInspectorFacetProvider : IFacetProvider<InspectorFacet>
        {
            public readonly List<string> Inspected = new List<string>();

            public ISet<System.Guid> GetFacetGuids(object obj)
            {
                Inspected.Add(obj.ToString());
                return new HashSet<System.Guid>();
            }

            public InspectorFacet GetObjectFacet(object obj, System.Guid facetGuid, object context) => null;
        }

        private static T WaitFor<T>(System.Func<T> probe) where T : class
        {
            T result = null;
            for (int i = 0; i < 100 && result == null; i++)
            {
                UiThread.Pump(100);
                result = probe();
            }
            return result;
        }

        private static IEnumerable<TreeNode> Descendants(TreeNodeCollection nodes) =>
            nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Descendants(n.Nodes)));
    }
}
