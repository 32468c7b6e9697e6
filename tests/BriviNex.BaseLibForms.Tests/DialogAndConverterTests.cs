using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using BriviNex.BaseLib.Forms.Connectivity;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Forms.Internal;
using Xunit;

namespace BriviNex.BaseLibForms.Tests
{
    public class DialogAndConverterTests
    {
        [Fact]
        public void SizeFactorConverter_UnnamedSize_TextConvertsBack()
        {
            var converter = new SizeFactorConverter();
            var size = new SizeF(1.5f, 0.75f);

            string text = converter.ConvertToString(null, CultureInfo.InvariantCulture, size);

            Assert.Equal(size, converter.ConvertFrom(null, CultureInfo.InvariantCulture, text));
        }

        [Fact]
        public void ShowInDialog_DisposesItsFormAndLeavesTheControlToItsOwner()
        {
            UiThread.Run(() =>
            {
                using var control = new UserControl { Size = new Size(200, 100) };
                Form dialogForm = null;
                UiThread.WhenFormOpens(form => form == dialogForm, form =>
                {
                    form.DialogResult = DialogResult.Cancel;
                    return true;
                });

                var result = control.ShowInDialog(IntPtr.Zero, "Mends", new[] { DialogResult.OK, DialogResult.Cancel },
                    DialogResult.OK, form => dialogForm = form);

                Assert.Equal(DialogResult.Cancel, result);
                Assert.True(dialogForm.IsDisposed);
                Assert.False(control.IsDisposed);
            });
        }

        [Fact]
        public void PointEditorControl_AttachedPoint_CancelComesBackAfterLeavingTheInspectTab()
        {
            UiThread.Run(() =>
            {
                using var form = new Form();
                var control = new PointEditorControl { Dock = DockStyle.Fill };
                form.Controls.Add(control);
                form.Show();
                control.Point = new object();
                control.PointIsAttached = true;
                var tabControl = Field<TabControl>(control, "tabControl1");

                tabControl.SelectedTab = Field<TabPage>(control, "inspectTabPage");
                Application.DoEvents();
                Assert.False(control.CancelEnabled);

                tabControl.SelectedTab = Field<TabPage>(control, "browseTabPage");
                Application.DoEvents();
                Assert.True(control.CancelEnabled);
            });
        }

        private static T Field<T>(object instance, string name) =>
            (T) instance.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(instance);
    }
}
