/*
 * Attaches to the header window of a ListViewNoFlicker, found with LVM_GETHEADER, and filters its
 * messages. On WM_SETCURSOR it hit-tests the cursor against header dividers with HDM_HITTEST. When
 * the cursor is on the last column's divider, it returns zero and skips default handling. The
 * parent must already have a handle when the constructor runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Security;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Extensions;

namespace BriviNex.BaseLib.Forms
{

[ToolboxItem(false)]
internal class HeaderControl : NativeWindow
{
    // To determine if mouse is over control

    [NotNull]
    private readonly ListViewNoFlicker _parentListView;

    private const int WM_SETCURSOR = 0x0020;

    [SecuritySafeCritical]
    public HeaderControl([NotNull] ListViewNoFlicker parentListView)
    {
        _parentListView = parentListView;
        IntPtr hWndHeader = NativeMethods.SendMessage(_parentListView.Handle, WindowMessages.LVM_GETHEADER,
            IntPtr.Zero, IntPtr.Zero);

        AssignHandle(hWndHeader);
    }

    public int GetDividerUnderPoint(Point pt)
    {
        return this.HeaderControlHitTest(pt, NativeMethods.HHT_ONDIVIDER);
    }

    protected bool IsCursorOverLockedDivider
    {
        get
        {
            // Get mouse coordinates
            Point pt = _parentListView.PointToClient(Cursor.Position);
            // Add how much the client area is scrolled
            pt.X += _parentListView.GetScrollPosition(ScrollOrientation.HorizontalScroll);

            int nDivider = this.GetDividerUnderPoint(pt);
            // With 3 columns only divider 2 counts as locked; with no columns, a miss (-1) also
            // matches.
            return (nDivider == (_parentListView.Columns.Count - 1));
        }
    }

    [SecuritySafeCritical]
    protected override void WndProc(ref Message m)
    {
        switch (m.Msg)
        {
            case WM_SETCURSOR:
                if (this.IsCursorOverLockedDivider)
                {
                    // Base is not called, so the header's own cursor handling does not run over
                    // this divider.
                    m.Result = (IntPtr) Convert.ToInt32(false);
                    return;
                }
                break;
        }
        base.WndProc(ref m);
    }

    [SecuritySafeCritical]
    private int HeaderControlHitTest(Point pt, int flag)
    {
        NativeMethods.HDHITTESTINFO hdHitTest = new NativeMethods.HDHITTESTINFO();
        hdHitTest.pt_x = pt.X;
        hdHitTest.pt_y = pt.Y;

        IntPtr headerItemIndex = NativeMethods.SendMessageHDHITTESTINFO(this.Handle, WindowMessages.HDM_HITTEST,
            IntPtr.Zero, ref hdHitTest);

        // Yields -1 unless the hit-test flags contain the requested flag, e.g. a point on a
        // column's text rather than its divider.
        return ((hdHitTest.flags & flag) != 0) ? headerItemIndex.ToInt32() : -1;
    } // HeaderControlHitTest
} // HeaderControl
}
