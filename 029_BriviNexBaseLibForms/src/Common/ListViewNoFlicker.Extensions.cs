/*
 * Implements the message handlers and measurements behind ListViewNoFlicker's last-column
 * auto-resize. Each WndProc* method inspects one message or notification, may set m.Result, and
 * returns whether the main WndProc should still pass the message to the base ListView;
 * WndProcLvmSetItemTextW is the exception, since its result selects special handling instead.
 * Header handlers share _trackingHeaderDivider and _oldColumnWidth: HDN_BEGINTRACK records the
 * starting width, HDN_ITEMCHANGING adjusts the last column during the drag, and HDN_ENDTRACK
 * clears the flag. Size and deletion handlers hand pending size changes to
 * PrepareForScrollbarsHiding.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Extensions;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// A ListView control with double-buffering are other anti-flicker improvements.
    /// </summary>
    public partial class ListViewNoFlicker
    {
        #region Private Methods

        /// <summary>
        /// Asks the native control for its item count with LVM_GETITEMCOUNT instead of reading
        /// Items.Count.
        /// </summary>
        [SecuritySafeCritical]
        private int GetItemCount()
        {
            var result = NativeMethods.SendMessage(this.Handle, NativeMethods.LVM.LVM_GETITEMCOUNT, IntPtr.Zero, IntPtr.Zero);
            return (int) result;
        }

        /// <summary>
        /// Returns the vertical span from the top of the first non-null item to the bottom of the
        /// last one, or 0 when none is found. For example, a first top of 20 and a last bottom of
        /// 380 give 360. A rectangle that GetItemRectOrEmpty cannot obtain counts as all zeros.
        /// </summary>
        private int GetAllItemsHeight()
        {
            int itemCount = GetItemCount();
            int firstVisibleItemIndex = -1;
            for (int i = 0; i < itemCount; i++)
            {
                if (Items[i] != null)
                {
                    firstVisibleItemIndex = i;
                    break;
                }
            }
            if (firstVisibleItemIndex == -1)
            {
                return 0;
            }

            int lastVisibleItemIndex = -1;
            for (int i = itemCount - 1; i >= 0; i--)
            {
                if (Items[i] != null)
                {
                    lastVisibleItemIndex = i;
                    break;
                }
            }
            if (lastVisibleItemIndex == -1)
            {
                return 0;
            }


            Rectangle lastRect = GetItemRectOrEmpty(lastVisibleItemIndex);
            Rectangle firstRect = GetItemRectOrEmpty(firstVisibleItemIndex);

            return lastRect.Bottom - firstRect.Top;
        }

        /// <summary>
        /// Uses the width of item 0's bounds as the width of every row. It returns 0 for an empty
        /// list or when that rectangle cannot be obtained.
        /// </summary>
        private int GetRowWidth()
        {
            if (GetItemCount() <= 0)
            {
                return 0;
            }
            Rectangle firstItemRect = GetItemRectOrEmpty(0);

            return firstItemRect.Right - firstItemRect.Left;
        }

        /// <summary>
        /// Takes the header window's height from its screen rectangle; 0 when no header wrapper
        /// exists or GetWindowRect fails.
        /// </summary>
        [SecuritySafeCritical]
        private int GetHeaderHeight()
        {
            if (_header == null)
            {
                return 0;
            }

            NativeMethods.RECT rect = new NativeMethods.RECT();

            if (NativeMethods.GetWindowRect(_header.Handle, ref rect))
            {
                return rect.bottom - rect.top;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Estimates the client area after a pending size change of deltaX by deltaY. If the items
        /// would then fit, it scrolls so the bars no longer needed are dropped. It acts only while
        /// the vertical bar is visible.
        /// </summary>
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "BriviNex.BaseLib.Forms.NativeMethods.SendMessage(System.IntPtr,System.Int32,System.Int32,System.String)")]
        // OK - Windows error checking not needed.
        private void PrepareForScrollbarsHiding(int deltaX, int deltaY)
        {
            ScrollBars visibleScrollbars = this.GetVisibleScrollBars();
            if (visibleScrollbars.HasScrollBars(ScrollBars.Vertical))
            {
                // Vertical scrollbar visible
                int itemsHeight = GetAllItemsHeight();
                int rowWidth = GetRowWidth();

                var r = this.ClientRectangle;
                var cliWidth = r.Right + deltaX;
                // The usable height excludes the header; for example, a client bottom of 300, a
                // header of 24 and a deltaY of 40 give 316.
                var cliHeight = r.Bottom - GetHeaderHeight() + deltaY;
                // With both bars showing, a bar's space counts as available only when the content
                // would fit without it. Height is tested first, so reclaiming the horizontal bar's
                // height can free the vertical bar's width. Example: cliHeight 316, bar height 17
                // and items height 330 give 333, which is enough, so cliHeight becomes 333 if the
                // width test also passes.
                if (visibleScrollbars.HasScrollBars(ScrollBars.Horizontal))
                {
                    // Both vertical and horizontal scrollbars visible
            
                    if ((cliHeight + SystemInformation.HorizontalScrollBarHeight >= itemsHeight) &&
                        (cliWidth + SystemInformation.VerticalScrollBarWidth >= rowWidth))
                    {
                        // if the client area plus the scroll bars is large enough for all items,
                        // there is no need for a horizontal scroll bar
                        cliHeight += SystemInformation.HorizontalScrollBarHeight;
                    }

                    if (cliHeight >= itemsHeight)
                    {
                        // if the client area is greater than 
                        // or equal to the total height, there is no 
                        // need for a vertical scroll bar
                        cliWidth += SystemInformation.VerticalScrollBarWidth;
                    }
                    if (cliWidth >= rowWidth)
                    {
                        // Hide horizontal scrollbar
                        NativeMethods.SendMessage(this.Handle, NativeMethods.Messages.WM_HSCROLL, (IntPtr) 6,
                            IntPtr.Zero);
                        // The follow-up vertical scroll is posted rather than sent, so it is
                        // processed after the current message has completed.
                        if (this.IsItemVisible(GetItemCount() - 1))
                        {
                            NativeMethods.PostMessage(this.Handle, NativeMethods.Messages.WM_VSCROLL, (IntPtr) 7,
                                IntPtr.Zero);
                        }
                    }
                }
                // This test also runs when only the vertical bar is visible; then cliWidth is
                // unused and the height alone decides.
                if (cliHeight >= itemsHeight)
                {
                    // Hide vertical scrollbar
                    EnsureVisible(0);
                }
            }
        }

        /// <summary>
        /// Returning false with m.Result TRUE refuses a drag of the last column's divider, because
        /// a non-zero reply to HDN_BEGINTRACK stops tracking. Any other drag records the column's
        /// starting width and sets _trackingHeaderDivider, which routes width updates to
        /// WndProcHdnItemChanging.
        /// </summary>
        [SecuritySafeCritical]
        private bool WndProcHdnBeginTrack(ref Message m)
        {
            object headerLParam = m.GetLParam(typeof(NativeMethods.NMHEADER));
            if (headerLParam is NativeMethods.NMHEADER)
            {
                NativeMethods.NMHEADER header = (NativeMethods.NMHEADER) headerLParam;
                object itemObject = Marshal.PtrToStructure(header.pItem, typeof(NativeMethods.HDITEM));
                if (itemObject is NativeMethods.HDITEM)
                {
                    NativeMethods.HDITEM item = (NativeMethods.HDITEM) itemObject;
                    if (((item.mask & NativeMethods.HDITEM.Masks.HDI_WIDTH) != 0) && (header.iItem == (Columns.Count - 1)))
                    {
                        m.Result = (IntPtr) Convert.ToInt32(true);
                        return false;
                    }
                    else
                    {
                        _oldColumnWidth = item.cxy;
                        _trackingHeaderDivider = true;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// During a divider drag, a non-last column that grows shrinks the last column by the same
        /// amount. A column that shrinks triggers AutoResizeLastColumn instead.
        /// </summary>
        [SecuritySafeCritical]
        private bool WndProcHdnItemChanging(ref Message m)
        {
            object headerLParam = m.GetLParam(typeof(NativeMethods.NMHEADER));
            if (headerLParam is NativeMethods.NMHEADER)
            {
                NativeMethods.NMHEADER header = (NativeMethods.NMHEADER) headerLParam;
                if (_trackingHeaderDivider)
                {
                    object itemObject = Marshal.PtrToStructure(header.pItem, typeof(NativeMethods.HDITEM));
                    if (itemObject is NativeMethods.HDITEM)
                    {
                        NativeMethods.HDITEM item = (NativeMethods.HDITEM) itemObject;
                        if (((item.mask & NativeMethods.HDITEM.Masks.HDI_WIDTH) != 0) && _trackingHeaderDivider)
                        {
                            int tmpLastColumn = Columns.Count - 1;
                            if (header.iItem < tmpLastColumn)
                            {
                                // This BeginUpdate is matched by the EndUpdate after the width is
                                // recorded. The EndUpdate further down runs only for the
                                // last column, which HDN_BEGINTRACK already blocks from being
                                // dragged.
                                this.BeginUpdate();
                                int newColumnWidth = item.cxy;
                                if (newColumnWidth > _oldColumnWidth)
                                {
                                    if (Columns[tmpLastColumn] != null)
                                    {
                                        // Example: old width 100, new width 130 and a last column
                                        // of 250 give 250 - 130 + 100 = 220.
                                        int newLastColumnWidth = Columns[tmpLastColumn].Width - newColumnWidth + _oldColumnWidth;
                                        Columns[tmpLastColumn].Width = newLastColumnWidth;
                                    }
                                }
                                else
                                {
                                    ListViewExtension.AutoResizeLastColumn(this);
                                }
                                // Storing the new width makes the next HDN_ITEMCHANGING of the
                                // same drag measure only the further change, not the total since
                                // the drag began.
                                _oldColumnWidth = newColumnWidth;
                                this.EndUpdate();
                            }
                            else
                            {
                                this.EndUpdate();
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Handles width changes made outside a divider drag, such as a Width set in code: a change
        /// to a non-last column refits the last column. A change to the last column itself triggers
        /// no refit.
        /// </summary>
        [SecuritySafeCritical]
        private bool WndProcHdnItemChanged(ref Message m)
        {
            object headerLParam = m.GetLParam(typeof(NativeMethods.NMHEADER));
            if (headerLParam is NativeMethods.NMHEADER)
            {
                NativeMethods.NMHEADER header = (NativeMethods.NMHEADER) headerLParam;
                object itemObject = Marshal.PtrToStructure(header.pItem, typeof(NativeMethods.HDITEM));
                if (itemObject is NativeMethods.HDITEM)
                {
                    NativeMethods.HDITEM item = ((NativeMethods.HDITEM) itemObject);
                    if (((item.mask & NativeMethods.HDITEM.Masks.HDI_WIDTH) != 0) && (!_trackingHeaderDivider))
                    {
                        int tmpLastColumn = Columns.Count - 1;
                        if (header.iItem < tmpLastColumn)
                        {
                            this.BeginUpdate();
                            ListViewExtension.AutoResizeLastColumn(this);
                            this.EndUpdate();
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Ends a drag begun in WndProcHdnBeginTrack; the base window procedure still receives the
        /// message.
        /// </summary>
        [SecuritySafeCritical]
        private bool WndProcHdnEndTrack(ref Message m)
        {
            _trackingHeaderDivider = false;
            m.Result = (IntPtr) Convert.ToInt32(false);
            return true;
        }

        /// <summary>
        /// A double-click on a non-last divider auto-sizes that column, then refits the last one,
        /// inside one BeginUpdate/EndUpdate pair. Returning false keeps every divider double-click,
        /// including the last column's, from reaching the base window procedure.
        /// </summary>
        [SecuritySafeCritical]
        private bool WndProcHdnDividerDblClick(ref Message m)
        {
            object headerLParam = m.GetLParam(typeof(NativeMethods.NMHEADER));
            if (headerLParam is NativeMethods.NMHEADER)
            {
                NativeMethods.NMHEADER header = (NativeMethods.NMHEADER) headerLParam;
                int tmpLastColumn = Columns.Count - 1;
                if (header.iItem < tmpLastColumn)
                {
                    BeginUpdate();
                    ListViewExtension.AutoResizeColumn(this, header.iItem);
                    ListViewExtension.AutoResizeLastColumn(this);
                    EndUpdate();
                }
            }
            return false;
        }

        /// <summary>
        /// Runs before the window takes its new size, comparing the size in WINDOWPOS with the
        /// current window rectangle. A loss of width is applied to the last column at once. Growth
        /// in either direction goes to PrepareForScrollbarsHiding.
        /// </summary>
        [SecuritySafeCritical]
        private bool WndProcWindowPosChanging(ref Message m)
        {
            if (this.Visible && View == View.Details)
            {
                object windowPosLParam = m.GetLParam(typeof (NativeMethods.WINDOWPOS));
                if (windowPosLParam is NativeMethods.WINDOWPOS)
                {
                    NativeMethods.WINDOWPOS position = (NativeMethods.WINDOWPOS) windowPosLParam;
                    if ((position.flags & 0x0001) == 0)
                    {
                        NativeMethods.RECT r = new NativeMethods.RECT();

                        if (NativeMethods.GetWindowRect(this.Handle, ref r))
                        {
                            int deltaX = (position.cx - (r.right - r.left));
                            if (deltaX < 0)
                            {
                                int lastColumn = Columns.Count - 1;
                                if (lastColumn >= 0 && Columns[lastColumn] != null)
                                {
                                    int curLastColumnWidth = Columns[lastColumn].Width;
                                    // Example: the window narrows from 500 to 460, so deltaX is
                                    // -40 and a 150-wide last column becomes 110.
                                    Columns[lastColumn].Width = curLastColumnWidth + deltaX;
                                }
                            }
                            int deltaY = (position.cy - (r.bottom - r.top));
                            if ((deltaX > 0) || (deltaY > 0))
                            {
                                PrepareForScrollbarsHiding(deltaX, deltaY);
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Before an item is deleted, its height is passed as deltaY, the space the deletion frees,
        /// so the scroll bars can be dropped if the rest then fits.
        /// </summary>
        [SecuritySafeCritical]
        private bool WndProcLvnDeleteItem(ref Message m)
        {
            if (this.Visible && View == View.Details)
            {
                object listViewLParam = m.GetLParam(typeof(NativeMethods.NMLISTVIEW));
                if (listViewLParam is NativeMethods.NMLISTVIEW)
                {
                    NativeMethods.NMLISTVIEW listView = (NativeMethods.NMLISTVIEW) listViewLParam;
                    if (Items[listView.iItem] != null)
                    {
                        Rectangle bounds = GetItemRectOrEmpty(listView.iItem);

                        PrepareForScrollbarsHiding(0, bounds.Bottom - bounds.Top);
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Raises FocusedItemChanging when state bit 1 of an item changes. When a handler cancels,
        /// it returns false with m.Result TRUE, so the base ListView never sees the change.
        /// Example: old state 3 and new state 2 differ in bit 1, so the event is raised. A uChanged
        /// other than 8, or a change only in other bits, passes through without the event.
        /// </summary>
        [SecuritySafeCritical]
        private bool WndProcLvnItemChanging(ref Message m)
        {
            object listViewLParam = m.GetLParam(typeof (NativeMethods.NMLISTVIEW));
            if (listViewLParam is NativeMethods.NMLISTVIEW)
            {
                NativeMethods.NMLISTVIEW listView = (NativeMethods.NMLISTVIEW) listViewLParam;
                if ((listView.uChanged == 8) && ((listView.uOldState & 1) != (listView.uNewState & 1)))
                {
                    // Indicates focus state changed.
                    CancelEventArgs ce = new CancelEventArgs();
                    OnFocusedItemChanging(ce);
                    if (ce.Cancel)
                    {
                        // A cancelled change is vetoed by returning TRUE from this notification
                        // without the base call, so the focus does not move.
                        m.Result = (IntPtr) Convert.ToInt32(true);
                    }
                    return !ce.Cancel;
                }
            }
            return true;
        }


        /// <summary>
        /// Raises FocusedItemChanged under the same condition as WndProcLvnItemChanging, after the
        /// change; the base always runs.
        /// </summary>
        [SecuritySafeCritical]
        private bool WndProcLvnItemChanged(ref Message m)
        {
            object listViewLParam = m.GetLParam(typeof (NativeMethods.NMLISTVIEW));
            if (listViewLParam is NativeMethods.NMLISTVIEW)
            {
                NativeMethods.NMLISTVIEW listView = (NativeMethods.NMLISTVIEW) listViewLParam;
                // Indicates focus state changed.  
                if ((listView.uChanged == 8) && ((listView.uOldState & 1) != (listView.uNewState & 1)))
                {
                    OnFocusedItemChanged();
                }
            }
            return true;
        }

        /// <summary>
        /// Here the result does not decide whether to call base. True means the last column's
        /// subitem text is being set, and WndProc then calls base itself and refits the last
        /// column. False leaves the message to the normal base call.
        /// </summary>
        [SecuritySafeCritical]
        private bool WndProcLvmSetItemTextW(ref Message m)
        {
            object listViewLParam = m.GetLParam(typeof(NativeMethods.LVITEM));
            if (listViewLParam is NativeMethods.LVITEM)
            {
                NativeMethods.LVITEM listView = ((NativeMethods.LVITEM) listViewLParam);
                if (listView.iSubItem == Columns.Count - 1)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion


        //
        // GetItemRect() raises ArgumentException
        // if the physical index of the item is greater than the last visible item.
        // 
        private Rectangle GetItemRectOrEmpty(int index)
        {
            // Callers receive Rectangle.Empty, whose edges are all 0, instead of an exception, so
            // heights and widths computed from it come out as 0.
            try
            {
                return GetItemRect(index);
            }
            catch (ArgumentException)
            {
            }
            return Rectangle.Empty;
        }

    }
}
