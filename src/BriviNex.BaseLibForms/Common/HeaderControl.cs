using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Security;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Forms.Extensions;
// ReSharper disable LocalizableElement

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// A helper class that allows intercepting messages for ListView header.
    /// </summary>
    [ToolboxItem(false)]
    internal class HeaderControl : NativeWindow
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public HeaderControl(
            [NotNull]
            ListView2 parentListView
        )
        {
            this._parentListView = parentListView;
            // The returned handle must belong to the list view's header, since all hit-tests and
            // cursor checks below run against this window.
            IntPtr pHwnd = NativeMethods.SendMessage(this._parentListView.Handle, 4127, IntPtr.Zero, IntPtr.Zero);
            // After assignment, every message for that window passes through WndProc until the
            // handle is released.
            base.AssignHandle(pHwnd);
        }

        /// <summary>
        /// Find divider under the specified point.
        /// </summary>
        /// <param name="pt"><see cref="Point"/> structure containing client coordinates of the hit-test.</param>
        /// <returns>
        /// If found, the index of the divider under point;
        /// the index identifies the item to the left of the divider.
        /// </returns>
        public int GetDividerUnderPoint(Point pt)
        {
            return this.HeaderControlHitTest(pt, 4);
        }

        /// <summary>
        /// Indicates that cursor is over the locked divider.
        /// </summary>
        protected bool IsCursorOverLockedDivider
        {
            get
            {
                Point cursorClientPosition = _parentListView.PointToClient(Cursor.Position);
                // Cursor coordinates are shifted by the horizontal scroll offset, so the hit-test
                // still finds the right divider when the list is scrolled sideways.
                cursorClientPosition.X += _parentListView.GetScrollPosition(ScrollOrientation.HorizontalScroll);

                // With N columns the last divider has index N - 1. With zero columns the target is
                // -1, so a miss (-1) would also match.
                int dividerUnderPoint = GetDividerUnderPoint(cursorClientPosition);
                // Lock the last divider
                return (dividerUnderPoint == _parentListView.Columns.Count - 1);
            }
        }

        /// <summary>
        /// The default window procedure.
        /// Receives and processes all native windows messages for the referenced native window.
        /// </summary>
        /// <param name="m">A <see cref="Message"/> that you want processed.
        /// </param>
        [SecuritySafeCritical]
        protected override void WndProc(ref Message m)
        {
            // Answering the cursor query ourselves keeps the resize cursor from showing over the
            // locked divider. All other messages keep their normal handling.
            if ((m.Msg == NativeMethods.WM_SETCURSOR) && IsCursorOverLockedDivider)
            {
                // Disable resize
                m.Result = (IntPtr)Convert.ToInt32(false);
            }
            else
            {
                // Skipping this call would stop the header from painting and responding.
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// Returns the index from the hit-test only when the result flags contain every bit of the
        /// requested flag. Otherwise it returns -1.
        /// </summary>
        private int HeaderControlHitTest(Point pt, int flag)
        {
            // HDHITTESTINFO
            NativeMethods.HDHITTESTINFO hitTestInfo = new NativeMethods.HDHITTESTINFO
                {
                pt_x = pt.X,
                pt_y = pt.Y,
                };

            // HDM_HITTEST
            IntPtr index = NativeMethods.SendMessageHDHITTESTINFO(this.Handle, 4614, IntPtr.Zero, ref hitTestInfo);

            // Check for requested flag.
            if ((hitTestInfo.flags & flag) != 0)
            {
                return index.ToInt32();
            }

            // -1 means nothing matching lies under the point, never a valid index.
            return -1;
        }

        [NotNull]
        private readonly ListView2 _parentListView;

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
