/*
 * Watches the messages sent to a native window and raises WindowClosed when a left mouse button
 * press arrives, then passes every message on to default handling.
 */
using System.Security;
using System.Windows.Forms;


namespace BriviNex.BaseLib.Forms
{
    internal class BalloonWindow : NativeWindow
    {
        [SecuritySafeCritical]
        public BalloonWindow()
        {
        }


        [SecuritySafeCritical]
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_LBUTTONDOWN)
            {
                // The handler is copied to a local first, so an unsubscribe between the check and
                // the call cannot cause a null call.
                BalloonWindowClosedEventHandler onWindowClosed = WindowClosed;
                if (onWindowClosed != null)
                    onWindowClosed();
            }
            base.WndProc(ref m);
        }


        public event BalloonWindowClosedEventHandler WindowClosed;


        private const int WM_LBUTTONDOWN = 0x0201;
    }



}
