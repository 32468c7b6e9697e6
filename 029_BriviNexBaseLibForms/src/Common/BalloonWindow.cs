namespace BriviNex.BaseLib.Forms.Common
{

using System;
using System.Windows.Forms;
using System.Security;

/// <summary>Private class inheriting NativeWindow for catching Window messages for the Balloon object.</summary>
internal class BalloonWindow : NativeWindow
{
    private const int WM_LBUTTONDOWN = 0x0201;

    /// <summary>Constructor.</summary>
    [SecuritySafeCritical]
    public BalloonWindow()
    {
    }

    /// <summary>Overriding a NativeWindow message procedure.</summary>
    [SecuritySafeCritical]
    protected override void WndProc(ref Message m)
    {
        // Only a left button press counts as closing; every other message goes straight to the
        // base procedure.
        if (m.Msg == WM_LBUTTONDOWN)
        {
            // left mouse button clicked - balloon is about to close
            // notify the invoker
            BalloonWindowClosedEventHandler handler = WindowClosed;
            if (handler != null)
            {
                handler();
            }
        }
        // The base call runs after the notification, even when the handler has disposed the
        // balloon and destroyed this window's handle.
        base.WndProc(ref m); // always let NativeWindow handle the message at last
    }

    /// <summary>Occurs when the window (balloon) is closed.</summary>
    [field: NonSerialized]
    public event BalloonWindowClosedEventHandler WindowClosed;
}

}
