/*
 * Wraps the column header of a ListViewNoFlicker as a native window so its messages can be
 * intercepted. When WM_SETCURSOR arrives while the cursor is on the last column's divider, WndProc
 * answers it without calling the base procedure; all other messages pass on. The divider under the
 * cursor is found by sending HDM_HITTEST to the header window.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Extensions;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Represents a component of a ListViewNoFlicker control that displays column headers.
    /// </summary>
    [ToolboxItem(false)]
    internal class HeaderControl : NativeWindow
    {
        [NotNull]
        private readonly ListViewNoFlicker _parentListView;

        [SecuritySafeCritical]
        public HeaderControl([NotNull] ListViewNoFlicker parentListView)
        {
            ContractUtils.RequiresNotNull(parentListView, "parentListView");
            _parentListView = parentListView;
        }


        public int GetDividerUnderPoint(Point pt)
        {
            // Yields the index of the divider at pt, or -1 when the hit test does not report the
            // point as lying on a divider.
            return HeaderControlHitTest(pt, NativeMethods.HDHITTESTINFO.Flags.HHT_ONDIVIDER);
        }


        protected bool IsCursorOverLockedDivider
        {
            get
            {
                Point cursorPosition = _parentListView.PointToClient(Cursor.Position);
                // Shifts the point right by the horizontal scroll offset before the hit test; for
                // example, client X 50 with an offset of 120 is tested at X 170.
                cursorPosition.X += this._parentListView.GetScrollPosition(ScrollOrientation.HorizontalScroll);

                int dividerUnderMouse = GetDividerUnderPoint(cursorPosition);
                // Only the last column's divider counts as locked.
                return (dividerUnderMouse == (_parentListView.Columns.Count - 1));
            }
        }

        [SecuritySafeCritical]
        protected override void WndProc(ref Message m)
        {
            int msg = m.Msg;
            if (msg == (int) NativeMethods.Messages.WM_SETCURSOR)
            {
                if (IsCursorOverLockedDivider)
                {
                    // Answering with FALSE and returning early keeps the header's own WM_SETCURSOR
                    // handling from running over that divider.
                    m.Result = (IntPtr) Convert.ToInt32(false);
                    return;
                }
            }
            base.WndProc(ref m);
        }

        [SecuritySafeCritical]
        private int HeaderControlHitTest(Point pt, int flag)
        {
            var hittestInfo = new NativeMethods.HDHITTESTINFO
            {
                pt_x = pt.X,
                pt_y = pt.Y
            };
            IntPtr idx = NativeMethods.SendMessageHDHITTESTINFO(this.Handle, NativeMethods.Messages.HDM_HITTEST, IntPtr.Zero, ref hittestInfo);
            // The returned index is accepted only when the flags contain the requested bit;
            // otherwise the result is -1.
            if ((hittestInfo.flags & flag) != 0)
                return idx.ToInt32();
            return -1;
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_parentListView != null);
        }
    }
}
