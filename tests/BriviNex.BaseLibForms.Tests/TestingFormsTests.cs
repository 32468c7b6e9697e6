using System.Windows.Forms;
using BriviNex.BaseLib.Forms.Testing;
using Xunit;

namespace BriviNex.BaseLibForms.Tests
{
    public class TestingFormsTests
    {
        public sealed class Pump
        {
            public string Name { get; set; } = "Feed pump";
            public int Speed { get; set; } = 1450;
        }

        [Fact]
        public void SwitchboardForm_ListsItsCommandsAndPerformsTheChosenOne()
        {
            UiThread.Run(() =>
            {
                string performed = null;
                using var form = new SwitchboardForm();
                form.CommandDictionary.Add("Start", () => performed = "Start");
                form.CommandDictionary.Add("Stop", () => performed = "Stop");
                form.Show();
                UiThread.Pump(200);

                var list = UiThread.Find<ListBox>(form);
                Assert.Equal(new[] { "Start", "Stop" }, new[] { list.GetItemText(list.Items[0]), list.GetItemText(list.Items[1]) });
                var performButton = UiThread.Find<Button>(form, b => b.Name == "performButton");
                Assert.False(performButton.Enabled);
                list.SelectedIndex = 1;
                Assert.True(performButton.Enabled);
                performButton.PerformClick();
                Assert.Equal("Stop", performed);
            });
        }

        [Fact]
        public void ObjectTestbedForm_InstantiatesTheCurrentTypeWhenShown()
        {
            UiThread.Run(() =>
            {
                using var form = new ObjectTestbedForm();
                form.Types = new[] { typeof(Pump) };
                form.CurrentType = typeof(Pump);
                form.InitialAction = ObjectTestbedFormAction.Instantiate;
                form.Show();
                UiThread.Pump(300);

                var pump = Assert.IsType<Pump>(form.ThisInstance);
                Assert.Equal("Feed pump", pump.Name);
            });
        }
    }
}
