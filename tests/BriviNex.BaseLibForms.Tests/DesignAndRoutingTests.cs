using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using BriviNex.BaseLib.Design;
using BriviNex.BaseLib.Forms.CommandRouting;
using BriviNex.BaseLib.Forms.CommandRouting.Runtime;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Connectivity;
using BriviNex.BaseLib.Forms.Design;
using BriviNex.BaseLib.Forms.Utilities;
using Xunit;

namespace BriviNex.BaseLibForms.Tests
{
    public class DesignAndRoutingTests
    {
        public sealed class GoControl : UserControl
        {
            [UIExecuteCommand("Go")]
            public void Go() { }
        }

        public sealed class GoHandler
        {
            [UIExecuteCommand("Go")]
            public void Go() { }
        }

        [Theory]
        [InlineData(typeof(ControlPageIdEditor))]
        [InlineData(typeof(SizeFactorEditor))]
        [InlineData(typeof(MemberNameEditor))]
        [InlineData(typeof(CreateOrRemoveObjectEditor))]
        public void Editor_WithoutEditorService_ReturnsTheValue(Type editorType)
        {
            var editor = (UITypeEditor)Activator.CreateInstance(editorType);
            Assert.Equal(3, editor.EditValue(new ServiceContainer(), 3));
        }

        private sealed class DropDownService : IServiceProvider, IWindowsFormsEditorService
        {
            private readonly Action<Control> _dropDown;
            public DropDownService(Action<Control> dropDown) => _dropDown = dropDown;
            public object GetService(Type serviceType) => serviceType == typeof(IWindowsFormsEditorService) ? this : null;
            public void DropDownControl(Control control) => _dropDown(control);
            public void CloseDropDown() { }
            public DialogResult ShowDialog(Form dialog) => DialogResult.Cancel;
        }

        [Fact]
        public void DateTimeWithTimeEditor_TimeAndClockStyle_ShowsTheClockUncovered()
        {
            UiThread.Run(() =>
            {
                var editor = new DateTimeWithTimeEditor();
                editor.Parameters.Style = DateTimeWithTimeEditorStyle.TimeAndClock;
                bool shown = false, covered = true;
                editor.EditValue(new DropDownService(picker =>
                {
                    var clock = picker.Controls.OfType<ClockControl>().Single();
                    shown = clock.Visible;
                    covered = picker.Controls.Cast<Control>().Any(c => c != clock && c.Visible && c.Bounds.Contains(
                        clock.Left + clock.Width / 2, clock.Top + clock.Height / 2));
                }), DateTime.Now);
                Assert.True(shown);
                Assert.False(covered);
            });
        }

        [Fact]
        public void SelectEscapeResult_OfYesNoCancel_IsCancel()
        {
            Assert.Equal(DialogResult.Cancel,
                DialogResultUtilities.SelectEscapeResult(new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }));
        }

        [Fact]
        public void UICommandTarget_ControlAndTargetObjectHandlingOneCommand_CreatesTheHandle()
        {
            UiThread.Run(() =>
            {
                using var control = new GoControl();
                using var target = new UICommandTarget { ContainerControl = control, ObservableControl = control };
                target.AddTargetObject(new GoHandler());
                control.CreateControl();
                Assert.True(control.IsHandleCreated);
            });
        }

        [Fact]
        public void UICommandRouter_ExecuteCommandBeforeLoad_ReturnsNone()
        {
            UiThread.Run(() =>
            {
                using var form = new Form();
                using var router = new UICommandRouter { RootForm = form };
                try
                {
                    Assert.Equal(UICommandResult.None, router.ExecuteCommand("Go"));
                }
                finally
                {
                    router.RootForm = null;
                }
            });
        }

        [Fact]
        public void SimpleNotifier_Show_PassesTheLiveControlToTheResultsCallback()
        {
            UiThread.Run(() =>
            {
                var notifier = new SimpleNotifier(new System.Drawing.Size(200, 60));
                string text = null;
                notifier.Show(() => new TextBox { Text = "42" }, (control, _) =>
                {
                    Assert.False(control.IsDisposed);
                    text = control.Text;
                }, DialogResult.OK, 300, "Value", MessageBoxIcon.None);
                Assert.Equal("42", text);
            });
        }

        [Fact]
        public void PointEditorControl_PointSetDuringInitialization_IsTakenAtEndInit()
        {
            UiThread.Run(() =>
            {
                using var control = new PointEditorControl();
                control.BeginInit();
                control.Point = "Temperature";
                control.EndInit();
                Assert.Equal(typeof(string), control.PointType);
            });
        }
    }
}
