using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Security.Internal;
using Xunit;

namespace BriviNex.BaseLibForms.Tests
{
    public class CommonControlsTests
    {
        [Flags]
        public enum Sides { Left = 1, Right = 2, Top = 4 }

        [Flags]
        public enum Access { Read = 1, Write = 2 }

        public enum Shade { Red, Green, Blue }

        private static void Set(object target, string name, object value) =>
            target.GetType().GetProperty(name, typeof(object)).SetValue(target, value);

        private static object Get(object target, string name) =>
            target.GetType().GetProperty(name, typeof(object)).GetValue(target);

        [Fact]
        public void CheckBoxGrid_RemovingAText_DropsItsBox()
        {
            UiThread.Run(() =>
            {
                using var grid = new CheckBoxGrid();
                foreach (var text in new[] { "Pump", "Valve", "Fan" })
                    grid.Texts.Add(text);

                grid.Texts.RemoveAt(2);

                Assert.Equal(new[] { "Pump", "Valve" }, grid.Controls.Cast<CheckBox>().Select(box => box.Text));
                Assert.Equal(2, grid.Checked.Count);
            });
        }

        [Theory]
        [InlineData(typeof(FlagsCheckBoxGrid))]
        [InlineData(typeof(FlagsEnumCheckBoxGrid))]
        public void FlagsCheckBoxGrid_SettingValue_KeepsItAndRaisesOneChange(Type gridType)
        {
            UiThread.Run(() =>
            {
                using var grid = (CheckBoxGrid)Activator.CreateInstance(gridType);
                gridType.GetProperty("EnumType").SetValue(grid, typeof(Sides));
                var changes = 0;
                gridType.GetEvent("ValueChanged").AddEventHandler(grid, new EventHandler((_, _) => changes++));

                var value = Sides.Left | Sides.Top | (Sides)8;
                Set(grid, "Value", value);

                Assert.Equal(value, Get(grid, "Value"));
                Assert.Equal(1, changes);
                Assert.Equal(new[] { true, false, true }, grid.Checked);
            });
        }

        [Fact]
        public void EnumRadioButtonGrid_NullValue_ClearsTheCheck()
        {
            UiThread.Run(() =>
            {
                using var grid = new EnumRadioButtonGrid { EnumType = typeof(Shade) };
                grid.Value = Shade.Green;
                Assert.Equal(1, grid.CheckedIndex);

                grid.Value = null;

                Assert.Equal(-1, grid.CheckedIndex);
            });
        }

        [Theory]
        [InlineData(typeof(FlagsEnumListView))]
        [InlineData(typeof(FlagsListView))]
        public void FlagsListView_NullValue_UnchecksTheItems(Type viewType)
        {
            UiThread.Run(() =>
            {
                using var view = (UserControl)Activator.CreateInstance(viewType);
                viewType.GetProperty("EnumType").SetValue(view, typeof(Sides));
                Set(view, "Value", Sides.Left | Sides.Top);

                Set(view, "Value", null);

                Assert.Equal((Sides)0, Get(view, "Value"));
                Assert.DoesNotContain(UiThread.Find<ListView>(view).Items.Cast<ListViewItem>(), item => item.Checked);
            });
        }

        [Theory]
        [InlineData(typeof(FlagsEnumListView))]
        [InlineData(typeof(FlagsListView))]
        public void FlagsListView_CheckedItem_SurvivesAMaskChange(Type viewType)
        {
            UiThread.Run(() =>
            {
                using var view = (UserControl)Activator.CreateInstance(viewType);
                viewType.GetProperty("EnumType").SetValue(view, typeof(Sides));
                Set(view, "Value", Sides.Left);
                UiThread.Find<ListView>(view).Items.Cast<ListViewItem>().Single(item => item.Text == "Top").Checked = true;

                Set(view, "VisibleMask", 7);

                Assert.Equal(Sides.Left | Sides.Top, Get(view, "Value"));
            });
        }

        [Theory]
        [InlineData(typeof(FlagsEnumListView))]
        [InlineData(typeof(FlagsListView))]
        public void FlagsListView_AnotherEnumType_TakesTheValueOver(Type viewType)
        {
            UiThread.Run(() =>
            {
                using var view = (UserControl)Activator.CreateInstance(viewType);
                var enumType = viewType.GetProperty("EnumType");
                enumType.SetValue(view, typeof(Sides));
                Set(view, "Value", Sides.Left | Sides.Right);

                enumType.SetValue(view, typeof(Access));

                Assert.Equal(Access.Read | Access.Write, Get(view, "Value"));
            });
        }

        [Fact]
        public void DialogControl_ContentWithOnlyAHeightLimit_LeavesTheWidthFree()
        {
            UiThread.Run(() =>
            {
                var dialogType = typeof(CheckBoxGrid).Assembly.GetType("BriviNex.BaseLib.Forms.Common.DialogControl");
                using var dialog = (UserControl)Activator.CreateInstance(dialogType, true);
                using var content = new Panel { Size = new Size(400, 100), MaximumSize = new Size(0, 300) };

                dialogType.GetProperty("Control").SetValue(dialog, content);

                Assert.Equal(0, dialog.MaximumSize.Width);
                Assert.True(dialog.MaximumSize.Height >= 300);
                Assert.True(dialog.Width >= 400);
            });
        }

        public class Pump
        {
            public event EventHandler Started, Stopped;
            public bool Hooked(string name) => (name == "Started" ? Started : Stopped) != null;
        }

        [Fact]
        public void EventsPropertyGridPanel_RestoredSettings_SetEachSubscription()
        {
            UiThread.Run(() =>
            {
                using var form = new Form();
                var panel = new EventsPropertyGridPanel { Dock = DockStyle.Fill };
                form.Controls.Add(panel);
                form.Show();
                var pump = new Pump();
                panel.ThisInstance = pump;
                var listView = (ListView)typeof(EventsPropertyGridPanel)
                    .GetField("_eventListView", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(panel);
                var items = listView.Items.Cast<ListViewItem>().ToArray();
                ListViewItem Item(string name) => items.Single(item => item.Text.Contains(name));
                Item("Started").Checked = false;
                var saved = panel.UserSettingsPersistence;
                Item("Started").Checked = true;
                Item("Stopped").Checked = false;

                panel.UserSettingsPersistence = saved;

                Assert.False(Item("Started").Checked);
                Assert.False(pump.Hooked("Started"));
                Assert.True(Item("Stopped").Checked);
                Assert.True(pump.Hooked("Stopped"));
                form.Close();
            });
        }

        [Fact]
        public void ParallelNotifier_CancelRightAfterShow_CancelsTheNotification()
        {
            using var notifier = new ParallelNotifier();
            var canceled = 0;
            notifier.Canceled += (_, _) => canceled++;
            // A second notification keeps the shared form open until the notifier is disposed.
            using var valveShown = new ManualResetEventSlim();
            notifier.Show(() => { valveShown.Set(); return new Label(); }, (_, _) => { }, DialogResult.OK, -1, "Valve",
                MessageBoxIcon.None);

            var handle = notifier.Show(() => new Label(), (_, _) => { }, DialogResult.OK, -1, "Pump", MessageBoxIcon.None);

            Assert.True(notifier.Cancel(handle, DialogResult.Abort));
            Assert.Equal(1, canceled);
            Assert.Equal(DialogResult.Abort, notifier.Wait(handle));
            Assert.True(valveShown.Wait(30000));
        }

        [Fact]
        public void PasswordBox_OptionalNewWithAutomaticTitle_ShowsTheDialog()
        {
            UiThread.Run(() =>
            {
                string title = null;
                UiThread.WhenFormOpens(form => UiThread.Find<OptionalNewPasswordControl>(form) != null, form =>
                {
                    title = form.Text;
                    form.DialogResult = DialogResult.Cancel;
                    return true;
                });
                var password = "";

                Assert.False(PasswordBox.Show(null, PasswordAction.OptionalNew, ref password));
                Assert.Equal("New Password", title);
            });
        }
    }
}
