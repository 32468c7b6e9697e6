using System;
using System.Reflection;
using System.Windows.Forms;
using BriviNex.BaseLib.Forms.Common;
using Xunit;

namespace BriviNex.BaseLibForms.Tests
{
    public class CommonInputControlsTests
    {
        /// <summary>Lets the test hand messages to the list view as Windows would.</summary>
        private sealed class MessageListView : ListView2
        {
            public void Send(int msg, int wParam)
            {
                var message = Message.Create(Handle, msg, (IntPtr)wParam, IntPtr.Zero);
                WndProc(ref message);
            }
        }

        [Fact]
        public void ListView2_RedrawResumedWithTrue_EndsTheBatch()
        {
            const int WM_SETREDRAW = 0x000B;
            UiThread.Run(() =>
            {
                using var form = new Form();
                var listView = new MessageListView { View = View.Details, LastColumnAutoResized = true };
                form.Controls.Add(listView);
                form.Show();
                var batch = typeof(ListView2).GetField("_lastColumnAutoResizeRequested",
                    BindingFlags.Instance | BindingFlags.NonPublic);

                listView.Send(WM_SETREDRAW, 0);
                Assert.Equal(false, batch.GetValue(listView));
                listView.Send(WM_SETREDRAW, 1);

                Assert.Null(batch.GetValue(listView));
                form.Close();
            });
        }
    }
}
