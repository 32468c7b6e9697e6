/*
 * Watches a subclassed native window's messages and raises WindowClosed whenever the left mouse
 * button goes down in it.
 */
using System;
using System.Windows.Forms;

namespace BriviNex.BaseLib.Forms.Common
{
    internal class BalloonWindow : NativeWindow
    {
        [field: NonSerialized]
        public event BalloonWindowClosedEventHandler WindowClosed;

        private const Int32 WM_LBUTTONDOWN = 0x0201;

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_LBUTTONDOWN)
            {
				WindowClosed?.Invoke();
            }

            // The message still gets default handling after the event.
            base.WndProc(ref m);
        }
    }
}
