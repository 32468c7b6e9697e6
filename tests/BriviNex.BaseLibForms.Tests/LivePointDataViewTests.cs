using System.Linq;
using System.Windows.Forms;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Forms.Connectivity.Data;
using BriviNex.BaseLibComponents.Tests;
using Xunit;

namespace BriviNex.BaseLibForms.Tests
{
    public class LivePointDataViewTests
    {
        [Fact]
        public void Online_ShowsTheLiveValuesOfThePoints()
        {
            UiThread.Run(() =>
            {
                var source = new PointSource();
                source.SetValue("Temperature", 21.5);
                source.SetValue("Pressure", 1.25);
                using var form = new Form();
                var view = new LivePointDataView { Dock = DockStyle.Fill, Connectivity = source };
                form.Controls.Add(view);
                foreach (var point in new[] { "Temperature", "Pressure" })
                    view.DataRowDefinitionCollection.Add(
                        new PointDataRowDefinition(new PointSourceDescriptor(point, new ValueParameters())));
                form.Show();
                view.Online = true;
                UiThread.Pump(200);
                var grid = UiThread.Find<DataGridView>(form);
                string Cell(int row, string header) => (string)grid.Rows[row].Cells.Cast<DataGridViewCell>()
                    .Single(c => c.OwningColumn.HeaderText == header).FormattedValue;
                Assert.Equal("Temperature", Cell(0, "Point"));
                Assert.Equal("21.5", Cell(0, "Value"));
                Assert.Equal("1.25", Cell(1, "Value"));

                source.SetValue("Temperature", 22.75);
                UiThread.Pump(200);
                Assert.Equal("22.75", Cell(0, "Value"));
                Assert.Equal("1.25", Cell(1, "Value"));

                view.Online = false;
                source.SetValue("Temperature", 30);
                UiThread.Pump(200);
                Assert.NotEqual("30", Cell(0, "Value"));
            });
        }
    }
}
