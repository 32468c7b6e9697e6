using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BriviNex.BaseLib.Forms.Common;
using Xunit;

namespace BriviNex.BaseLibForms.Tests
{
    public class PropertyGridControlTests
    {
        public sealed class Pump
        {
            public string Name { get; set; } = "Feed pump";
            public int Speed { get; set; } = 1450;
        }

        private static IEnumerable<GridItem> Items(GridItem item) =>
            new[] { item }.Concat(item.GridItems.Cast<GridItem>().SelectMany(Items));

        [Fact]
        public void SetControlValue_ShowsTheObjectsProperties()
        {
            UiThread.Run(() =>
            {
                using var form = new Form();
                var control = new PropertyGridControl { Dock = DockStyle.Fill };
                form.Controls.Add(control);
                form.Show();
                var pump = new Pump();
                control.SetControlValue(pump);
                UiThread.Pump(200);

                var grid = UiThread.Find<PropertyGrid>(form);
                Assert.Same(pump, grid.SelectedObject);
                var root = grid.SelectedGridItem;
                while (root.Parent != null)
                    root = root.Parent;
                var properties = Items(root).Where(i => i.GridItemType == GridItemType.Property).ToDictionary(i => i.Label);
                Assert.Equal("Feed pump", properties["Name"].Value);
                Assert.Equal(1450, properties["Speed"].Value);
                Assert.Same(pump, control.GetControlValue());
            });
        }
    }
}
