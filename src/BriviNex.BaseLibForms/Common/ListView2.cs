/*
 * Extends the WinForms ListView by intercepting window messages in WndProc to add three opt-in
 * behaviours: a client area that lets the mouse pass through everywhere except the scroll bars,
 * refusal of mouse activation and focus, and a last column in Details view that stretches to fill
 * the remaining width. The last-column feature is switched by LastColumnAutoResized, which hooks
 * SizeChanged and KeyDown and creates a HeaderControl once the window handle exists. Header
 * notifications and the list view's reflected notifications are routed to private WndProc helpers,
 * and each helper's bool result decides whether the base procedure still runs. Between
 * WM_SETREDRAW off and on, two nullable flags record resize requests instead of acting on them,
 * and the pending work runs once when redraw is turned back on. Changes to which item has focus
 * are also raised as a cancellable FocusedItemChanging event and a FocusedItemChanged event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms.Common
{

/// <summary>
/// Provides additional features for the ListView control.
/// </summary>
[ComVisible(false)]
[ToolboxItem(false)]
[Designable]
[DisplayName("List View 2")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class ListView2 : ListView
{
    #region Construction
    /// <summary>
    /// Creates the instance of the <see cref="ListView2"/> class.
    /// </summary>
    public ListView2()
    {
        // Double buffering with all painting done in WM_PAINT reduces flicker; EnableNotifyMessage
        // makes the control call OnNotifyMessage, which filters out background erase notifications
        // below.
        SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        SetStyle(ControlStyles.EnableNotifyMessage, true);

        // The field is still false here, so this takes the off branch: nothing is hooked and no
        // header exists yet to release.
        LastColumnAutoResizedChanged();
        // The header wrapper needs a native handle, so when LastColumnAutoResized is set before
        // the handle exists, the header is created later from HandleCreated.
        HandleCreated += ListView2_HandleCreated;
    }
    #endregion

    #region Public Properties
    /// <summary>
    /// Specifies whether last column automatically fills in the rest of the list view in the detail view.
    /// </summary>
    [DefaultValue(false)]
    [Description("Specifies whether last column automatically fills in the rest of the list view in the detail view.")]
    [DisplayName("Last Column Auto-resized")]
    public bool LastColumnAutoResized
    {
        get
        {
            return _lastColumnAutoResized;
        }
        set
        {
            // Only a real change reruns the hook logic, so assigning the same value twice does not
            // add or remove handlers again.
            if (_lastColumnAutoResized != value)
            {
                _lastColumnAutoResized = value;
                LastColumnAutoResizedChanged();
            }
        }
    }

    /// <summary>
    /// Specifies whether mouse is disabled.
    /// </summary>
    [DefaultValue(false)]
    [Description("Specifies whether mouse is disabled.")]
    [DisplayName("Mouse Disabled")]
    public bool MouseDisabled { get; set; }

    /// <summary>
    /// Specifies whether focus by mouse is disabled.
    /// </summary>
    [DefaultValue(false)]
    [Description("Specifies whether focus by mouse is disabled.")]
    [DisplayName("Focus Disabled")]
    public bool FocusDisabled { get; set; }
    #endregion

    #region Protected Methods

    /// <summary>
    /// Suppresses the notification of WM_ERASEBKGND messages.
    /// </summary>
    /// <remarks>Fixes a bug on Windows 11 that caused errors on Collapse/Expand an item, when <see cref="Control.DoubleBuffered{get;set;}"/> is true.</remarks>
    [SecuritySafeCritical]
    protected override void OnNotifyMessage(Message m)
    {
        // Every notification except background erase is passed on to the base class; this pairs
        // with the double-buffered styles set in the constructor.
        if (m.Msg != WM_ERASEBKGND)
        {
            base.OnNotifyMessage(m);
        }
    }

    /// <summary>
    /// Window procedure to handle Windows messages.
    /// </summary>
    /// <remarks>
    /// This method was written with help of the following articles:
    /// "WM_WINDOWPOSCHANGING and how to catch vertical scroll bar visibility"
    ///   http://www.codeproject.com/Articles/3432/WM-WINDOWPOSCHANGING-and-how-to-catch-vertical-sc
    /// "List view column auto resizing"
    ///   http://www.codeproject.com/Articles/3436/List-view-column-auto-resizing
    /// </remarks>
    [SecuritySafeCritical]
    protected override void WndProc(ref Message m)
    {
        // Any branch that has already produced m.Result itself, or wants the message dropped, sets
        // this to false; the base procedure is then not called at the end.
        bool doBaseWndProc = true;

        try
        {
            // Disabled mouse
            if (MouseDisabled && (m.Msg == NativeMethods.WM_NCHITTEST))
            {
                doBaseWndProc = false;

                // The base procedure computes the real hit-test code first; only scroll bar hits
                // are kept, and every other code becomes transparent so the mouse goes to the
                // window underneath while the scroll bars stay usable.
                base.WndProc(ref m);

                if ((m.Result != (IntPtr) NativeMethods.HTHSCROLL) && (m.Result != (IntPtr) NativeMethods.HTVSCROLL))
                    m.Result = (IntPtr) NativeMethods.HTTRANSPARENT;
            }

            // Disabled focus
            if (FocusDisabled)
            {
                switch (m.Msg)
                {
                    case NativeMethods.WM_MOUSEACTIVATE:
                        {
                            // For WM_MOUSEACTIVATE the low word of lParam carries the hit-test
                            // code; clicks on a scroll bar break out here and go to the base
                            // handler, so scrolling still works.
                            int hitTest = NativeMethods.LOWORD(m.LParam);
                            if ((hitTest == NativeMethods.HTHSCROLL) || (hitTest == NativeMethods.HTVSCROLL))
                                break;

                            // Any other click is answered with no-activate-and-eat: the control is
                            // not activated and the mouse message is discarded, so it never takes
                            // focus from a click.
                            m.Result = (IntPtr) MA_NOACTIVATEANDEAT;
                            doBaseWndProc = false;
                        }
                        break;

                    case WM_MOUSEMOVE:
                        {
                            if (Items.Count > 0)
                            {
                                // The cursor position is read in screen coordinates and mapped to
                                // client coordinates to find the item under it.
                                Point cursorPosition = System.Windows.Forms.Cursor.Position;
                                cursorPosition = PointToClient(cursorPosition);

                                ListViewItem curSelectedItem = GetItemAt(cursorPosition.X, cursorPosition.Y);
                                // Over empty space the base handler is skipped and only the
                                // managed MouseMove event is raised, with coordinates read as
                                // signed words from lParam so negative positions stay negative;
                                // over an item the base handler runs as usual.
                                if (curSelectedItem == null)
                                {
                                    doBaseWndProc = false;
                                    OnMouseMove(new MouseEventArgs(
                                        MouseButtons,
                                        0,
                                        NativeMethods.SignedLOWORD(m.LParam),
                                        NativeMethods.SignedHIWORD(m.LParam),
                                        0));
                                }
                            }
                        }
                        break;
                }
            }

            // All last-column bookkeeping, including header release on destroy and the redraw
            // batching, happens only while the feature is on.
            if (_lastColumnAutoResized)
            {
                switch (m.Msg)
                {
                    case NativeMethods.WM_DESTROY:
                        // The header wrapper holds the child header window's handle, so it is
                        // released as the list view window is destroyed.
                        ReleaseHeaderHandle();
                        break;

                    case NativeMethods.WM_SETREDRAW:
                        // A wParam of 0 opens a batch, and the two request flags go from null to
                        // false. Any non-zero wParam is taken as redraw turned back on, and the
                        // pending work is flushed.
                        if (m.WParam.ToInt32() == 0)
                        {
                            _lastColumnAutoResizeRequested = false;
                            _lastColumnAutoResizeAfterDeleteItemRequested = false;
                        }
                        else
                        {
                            // Each flag is flushed only when a batch was opened; true means at
                            // least one request arrived during the batch, so the work runs once
                            // instead of once per message, and resetting to null closes the batch
                            // so later requests act immediately again.
                            if (_lastColumnAutoResizeRequested is not null)
                            {
                                if (_lastColumnAutoResizeRequested.Value)
                                {
                                    this.AutoResizeLastColumn();
                                }
                                _lastColumnAutoResizeRequested = null;
                            }
                            if (_lastColumnAutoResizeAfterDeleteItemRequested is not null)
                            {
                                if (_lastColumnAutoResizeAfterDeleteItemRequested.Value)
                                {
                                    // Zero deltas compare the current size against the content as
                                    // it is after the whole batch of deletions.
                                    if (Visible && (View == View.Details))
                                        PrepareForScrollbarsHiding(0, 0);
                                }
                                _lastColumnAutoResizeAfterDeleteItemRequested = null;
                            }
                        }
                        break;
                }

                // Header and window-size handling applies only in Details view, where columns and
                // the header are shown.
                if (View == View.Details)
                {
                    switch (m.Msg)
                    {
                        case NativeMethods.WM_WINDOWPOSCHANGING:
                            // WndProcWindowPosChanging always returns true, so the base procedure
                            // still applies the new size after the last column has been narrowed.
                            doBaseWndProc = WndProcWindowPosChanging(ref m);
                            break;

                        case NativeMethods.WM_NOTIFY:
                            {
                                // WM_NOTIFY arriving at the list view itself comes from its child
                                // header; both the ANSI and Unicode notification codes are
                                // matched.
                                object nmhdr = m.GetLParam(typeof(NativeMethods.NMHDR));
                                if (nmhdr is NativeMethods.NMHDR header)
                                {
                                    switch (header.code)
                                    {
                                        case NativeMethods.HDN_BEGINTRACKW:
                                        case NativeMethods.HDN_BEGINTRACKA:
                                            doBaseWndProc = WndProcHdnBeginTrack(ref m);
                                            break;

                                        case NativeMethods.HDN_ITEMCHANGINGW:
                                        case NativeMethods.HDN_ITEMCHANGINGA:
                                            doBaseWndProc = WndProcHdnItemChanging(ref m);
                                            break;

                                        case NativeMethods.HDN_ITEMCHANGEDW:
                                        case NativeMethods.HDN_ITEMCHANGEDA:
                                            doBaseWndProc = WndProcHdnItemChanged(ref m);
                                            break;

                                        case NativeMethods.HDN_ENDTRACKW:
                                        case NativeMethods.HDN_ENDTRACKA:
                                            doBaseWndProc = WndProcHdnEndTrack(ref m);
                                            break;

                                        case NativeMethods.HDN_DIVIDERDBLCLICKA:
                                        case NativeMethods.HDN_DIVIDERDBLCLICKW:
                                            doBaseWndProc = WndProcHdnDividerDblClick(ref m);
                                            break;
                                    }
                                }
                            }
                            break;

                        // Reflected notifications are the list view's own notifications, sent back
                        // to it by WinForms after reaching the parent.
                        case NativeMethods.WM_REFLECT + NativeMethods.WM_NOTIFY:
                            {
                                object nmhdr = m.GetLParam(typeof(NativeMethods.NMHDR));
                                if (nmhdr is NativeMethods.NMHDR header)
                                {
                                    switch (header.code)
                                    {
                                        case NativeMethods.LVN_DELETEITEM:
                                            doBaseWndProc = WndProcLvnDeleteItem(ref m);
                                            break;

                                        case NativeMethods.LVN_ITEMCHANGING:
                                            doBaseWndProc = WndProcLvnItemChanging(ref m);
                                            break;

                                        case NativeMethods.LVN_ITEMCHANGED:
                                            doBaseWndProc = WndProcLvnItemChanged(ref m);
                                            break;
                                    }
                                }
                            }
                            break;

                        // Only text set on the last column's subitem is handled here; text for
                        // other columns goes to the base procedure at the end.
                        case LVM_SETITEMTEXTW:
                            if (WndProcLvmSetItemTextW(ref m))
                            {
                                // Call before, because base method check control size
                                base.WndProc(ref m);

                                // Inside a WM_SETREDRAW batch the request is only recorded;
                                // outside one the last column is resized at once.
                                if (_lastColumnAutoResizeRequested is not null)
                                    _lastColumnAutoResizeRequested = true;
                                else
                                    this.AutoResizeLastColumn();

                                // The base procedure already ran above, so it must not run a
                                // second time.
                                doBaseWndProc = false;
                            }
                            break;
                    }
                }
            }
        }
        catch (ArgumentException)
        {
        }
        catch (NullReferenceException)
        {
        }

        // The two caught exception types end the custom handling without being rethrown; whether
        // the base procedure then runs depends on the flag's value when the exception occurred.
        if (doBaseWndProc)
        {
            base.WndProc(ref m);
        }
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Resizes the last column if <see cref="ListView2.LastColumnAutoResized"/> is set,
    /// hooks the SizeChanged event of the list view and initializes the internal header handler.
    /// </summary>
    private void LastColumnAutoResizedChanged()
    {
        // Turning the feature on subscribes the size and key handlers once, guarded by
        // _methodHooked, and creates the header wrapper only when a handle exists; turning it off
        // unsubscribes them and releases the header.
        if (_lastColumnAutoResized)
        {
            if (!_methodHooked)
            {
                SizeChanged += ListView2_SizeChanged;
                KeyDown += ListView2_KeyDown;
                _methodHooked = true;
            }
            if (_header == null)
            {
                if (IsHandleCreated)
                {
                    _header = new HeaderControl(this);
                }
            }
        }
        else
        {
            if (_methodHooked)
            {
                SizeChanged -= ListView2_SizeChanged;
                KeyDown -= ListView2_KeyDown;
                _methodHooked = false;
            }
            ReleaseHeaderHandle();
        }
    }

    /// <summary>
    /// Releases the internal instance of <see cref="HeaderControl"/>.
    /// </summary>
    private void ReleaseHeaderHandle()
    {
        if (_header != null)
        {
            // Detaches the wrapper from the header window before dropping the reference, so the
            // next creation starts from null.
            _header.ReleaseHandle();
            _header = null;
        }
    }

    /// <summary>
    /// Initializes the internal header handler.
    /// </summary>
    private void ListView2_HandleCreated(object sender, [NotNull] EventArgs e)
    {
        LastColumnAutoResizedChanged();
    }

    private void ListView2_KeyDown(object sender, [NotNull] KeyEventArgs e)
    {
        // Ctrl with the numeric-pad plus key autosizes every column except the last, inside a
        // single BeginUpdate and EndUpdate pair; the bound Columns.Count - 1 leaves the last
        // column to the fill logic, and with zero or one column the loop does nothing.
        if (_lastColumnAutoResized && (View == View.Details) && (e is not null) && e.Control && (e.KeyCode == Keys.Add))
        {
            BeginUpdate();
            for (int columnIndex = 0; columnIndex < Columns.Count - 1; columnIndex++)
            {
                this.AutoResizeColumn(columnIndex);
            }
            EndUpdate();
        }
    }

    private void ListView2_SizeChanged(object sender, EventArgs e)
    {
        // A zero width is skipped; otherwise the last column is refitted to the new width with
        // redraw suspended.
        if ((Width > 0) && (View == View.Details))
        {
            BeginUpdate();
            this.AutoResizeLastColumn();
            EndUpdate();
        }
    }

    /// <summary>
    /// Gets the number of items in the list view control.
    /// </summary>
    private int GetItemCount()
    {
        // Asks the native control directly with LVM_GETITEMCOUNT; the message's return value is
        // cast to the count.
        return (int) NativeMethods.SendMessage(Handle, NativeMethods.LVM_GETITEMCOUNT, IntPtr.Zero, IntPtr.Zero);
    }

    /// <summary>
    /// Gets the height of all not-null items in the list view (first not-null item top to last not-null item bottom).
    /// </summary>
    private int GetAllItemsHeight()
    {
        // Scans forward for the first non-null item and backward for the last one, returning 0
        // when there are no items or none is found. Example: item 0 top at 0 and item 9 bottom at
        // 170 give a content height of 170.
        int firstItemIndex = -1;
        int itemCount = GetItemCount();
        for (int itemIndex = 0; itemIndex < itemCount; itemIndex++)
        {
            if (Items[itemIndex] != null)
            {
                firstItemIndex = itemIndex;
                break;
            }
        }
        if (firstItemIndex == -1)
            return 0;

        int lastItemIndex = -1;
        for (int itemIndex = itemCount - 1; itemIndex >= 0; itemIndex--)
        {
            if (Items[itemIndex] != null)
            {
                lastItemIndex = itemIndex;
                break;
            }
        }
        if (lastItemIndex == -1)
            return 0;

        Rectangle lastItemRect = this.GetItemRectOrEmpty(lastItemIndex);
        Rectangle firstItemRect = this.GetItemRectOrEmpty(firstItemIndex);
        // Both rectangles are in client coordinates, so a vertical scroll offset shifts both
        // equally and cancels out of the difference.
        return lastItemRect.Bottom - firstItemRect.Top;
    }

    /// <summary>
    /// Gets the width of the first item in the list view.
    /// </summary>
    private int GetRowWidth()
    {
        if (GetItemCount() > 0)
        {
            // The width of item 0's bounds serves as the full row width that is compared against
            // the client width.
            Rectangle firstItemRect = this.GetItemRectOrEmpty(0);
            return firstItemRect.Right - firstItemRect.Left;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Gets the height of the HEADER control.
    /// </summary>
    private int GetHeaderHeight()
    {
        // Without the header wrapper the header height counts as zero; otherwise it is taken from
        // the header window's screen rectangle.
        if (_header == null)
            return 0;

        NativeMethods.RECT headerRectangle;
        headerRectangle = new NativeMethods.RECT();
        if (NativeMethods.GetWindowRect(_header.Handle, ref headerRectangle))
            return headerRectangle.bottom - headerRectangle.top;
        return 0;
    }

    /// <summary>
    /// Prepares list view to safe hiding vertical scroll bar.
    /// </summary>
    /// <remarks>
    /// This method was written with help of the following articles:
    /// "WM_WINDOWPOSCHANGING and how to catch vertical scroll bar visibility"
    ///   http://www.codeproject.com/Articles/3432/WM-WINDOWPOSCHANGING-and-how-to-catch-vertical-sc
    /// </remarks>
    private void PrepareForScrollbarsHiding(int deltaX, int deltaY)
    {
        // Hidden vertical scroll bar is automatically show on ListView group expand and collapse, but the window layout isn't changes
        // Also there is some problems with the column of "Disabled" header item (missed distance to cover away vertical scroll bar)
        if (ShowGroups)
            return;

        // Only a shown vertical scroll bar is examined; deltaX and deltaY are the pending growth
        // of the window (zero after deletions), added to the current client size to predict the
        // client area after the change.
        ScrollBars scrollBars = this.GetVisibleScrollBars();

        // If control has vertical scrollbar, so has sense to check the necessity of HIDING vertical scrollbar.
        if (scrollBars.HasScrollBars(ScrollBars.Vertical))
        {
            int allItemsControlHeight = GetAllItemsHeight();
            int rowWidth = GetRowWidth();

            // Size, that client not includes header control nor vertical and horizontal scrollbar
            Rectangle clientRectangle2 = ClientRectangle;

            // The available height of the viev - height of the header, if the header is showed.
            int mustBe_clientRect_bottom = clientRectangle2.Bottom - GetHeaderHeight() + deltaY;

            // If client has horizontal scrollbar...
            if (scrollBars.HasScrollBars(ScrollBars.Horizontal))
            {
                // The predicted right edge includes the pending horizontal growth.
                int mustBe_clientRect_right = clientRectangle2.Right + deltaX;

                // Sometimes control must hide horizontal and vertical scroll bar
                int horSCrollBarHeight = SystemInformation.HorizontalScrollBarHeight;
                int verScrollBarWidth = SystemInformation.VerticalScrollBarWidth;
                // If both bars could go away at once, the horizontal bar's height counts as
                // available space. Example: client bottom 180, header 20 and deltaY 0 give 160;
                // with a 17-pixel bar, 177 covers content of 170, so if the width check also
                // passes the bottom becomes 177.
                if (((mustBe_clientRect_bottom + horSCrollBarHeight) >= allItemsControlHeight) &&
                    ((mustBe_clientRect_right + verScrollBarWidth) >= rowWidth))
                {
                    mustBe_clientRect_bottom += horSCrollBarHeight;
                }

                // If vertical scroll bar must be hidden, its width is available too
                if (mustBe_clientRect_bottom >= allItemsControlHeight)
                    mustBe_clientRect_right += verScrollBarWidth;

                // When the rows fit horizontally, the view is scrolled fully left so dropping the
                // horizontal bar leaves no horizontal offset.
                if (mustBe_clientRect_right >= rowWidth)
                {
                    NativeMethods.SendMessage(Handle, NativeMethods.WM_HSCROLL, (IntPtr) NativeMethods.SB_LEFT, IntPtr.Zero);
                    // The last row can be vertically cut - scroll to the bottom to show it
                    if (this.IsItemVisible(GetItemCount() - 1))
                        NativeMethods.PostMessage(Handle, NativeMethods.WM_VSCROLL, (IntPtr) NativeMethods.SB_BOTTOM, IntPtr.Zero);
                }
            }

            // If vertical scroll bar must be hidden...
            if (mustBe_clientRect_bottom >= allItemsControlHeight)
                EnsureVisible(0);
        }
    }

    /// <summary>
    /// Returning false with a non-zero result cancels a width drag on the last column's divider, so
    /// the fill column cannot be sized by hand; for any other column the starting width is stored
    /// and tracking mode begins for WndProcHdnItemChanging.
    /// </summary>
    private bool WndProcHdnBeginTrack(ref Message m)
    {
        // Marshal and get header param
        object headerNmHdr = m.GetLParam(typeof(NativeMethods.NMHEADER));
        if (headerNmHdr is NativeMethods.NMHEADER header)
        {
            object headerItemObj = Marshal.PtrToStructure(header.pItem, typeof(NativeMethods.HDITEM));
            if (headerItemObj is NativeMethods.HDITEM headerItem)
            {
                if (((headerItem.mask & NativeMethods.HDITEM.Masks.HDI_WIDTH) != 0) && (header.iItem == Columns.Count - 1))
                {
                    m.Result = (IntPtr) Convert.ToInt32(true);
                    return false;
                }
                _oldColumnWidth = headerItem.cxy;
                _trackingHeaderDivider = true;
            }
        }
        return true;
    }

    /// <summary>
    /// Runs on every step of a divider drag; only width changes on a column before the last one are
    /// acted on.
    /// </summary>
    private bool WndProcHdnItemChanging(ref Message m)
    {
        // Marshal and get header param
        object headerNmHdr = m.GetLParam(typeof(NativeMethods.NMHEADER));
        if (headerNmHdr is NativeMethods.NMHEADER header)
        {
            if (_trackingHeaderDivider)
            {
                object headerItemObj = Marshal.PtrToStructure(header.pItem, typeof(NativeMethods.HDITEM));
                if (headerItemObj is NativeMethods.HDITEM headerItem)
                {
                    if ((headerItem.mask & NativeMethods.HDITEM.Masks.HDI_WIDTH) != 0)
                    {
                        if (_trackingHeaderDivider)
                        {
                            int lastColumnIndex = Columns.Count - 1;
                            if (header.iItem < lastColumnIndex)
                            {
                                BeginUpdate();
                                int newColumnWidth = headerItem.cxy;
                                // A column that grew takes its growth from the last column; one
                                // that shrank lets AutoResizeLastColumn refill the gap. Example:
                                // old width 100 and new width 130 take the last column from 200 to
                                // 200 - 130 + 100 = 170, and the next step compares against 130.
                                if (newColumnWidth > _oldColumnWidth)
                                {
                                    if (Columns[lastColumnIndex] is {} lastColumn)
                                    {
                                        int newLastColumnWidth = lastColumn.Width -
                                            newColumnWidth + _oldColumnWidth;
                                        lastColumn.Width = newLastColumnWidth;
                                    }
                                }
                                else
                                {
                                    this.AutoResizeLastColumn();
                                }
                                _oldColumnWidth = newColumnWidth;
                                EndUpdate();
                            }
                            else
                            {
                                EndUpdate();
                            }
                        }
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Width changes outside a divider drag refit the last column here; during a drag
    /// WndProcHdnItemChanging handles them instead.
    /// </summary>
    private bool WndProcHdnItemChanged(ref Message m)
    {
        object headerNmHdr = m.GetLParam(typeof(NativeMethods.NMHEADER));
        if (headerNmHdr is NativeMethods.NMHEADER header)
        {
            object headerItemObj = Marshal.PtrToStructure(header.pItem, typeof(NativeMethods.HDITEM));
            if (headerItemObj is NativeMethods.HDITEM headerItem)
            {
                if ((headerItem.mask & NativeMethods.HDITEM.Masks.HDI_WIDTH) != 0)
                {
                    if (!_trackingHeaderDivider)
                    {
                        int lastColumnIndex = Columns.Count - 1;
                        if (header.iItem < lastColumnIndex)
                        {
                            BeginUpdate();
                            this.AutoResizeLastColumn();
                            EndUpdate();
                        }
                    }
                }
            }
        }
        return true;
    }

    private bool WndProcHdnEndTrack(ref Message m)
    {
        // Ends the tracking mode started by WndProcHdnBeginTrack; the result is set to zero and
        // the base handling still runs.
        _trackingHeaderDivider = false;
        m.Result = (IntPtr) Convert.ToInt32(false);

        return true;
    }

    /// <summary>
    /// Double-clicking a divider autosizes that column and then refits the last column; returning
    /// false keeps the base handler from acting, so a double-click on the last column's divider has
    /// no effect at all.
    /// </summary>
    private bool WndProcHdnDividerDblClick(ref Message m)
    {
        object headerNmHdr = m.GetLParam(typeof(NativeMethods.NMHEADER));
        if (headerNmHdr is NativeMethods.NMHEADER header)
        {
            int lastColumnIndex = Columns.Count - 1;
            if (header.iItem < lastColumnIndex)
            {
                BeginUpdate();
                this.AutoResizeColumn(header.iItem);
                this.AutoResizeLastColumn();
                EndUpdate();
            }
        }
        return false;
    }

    /// <summary>
    /// Handles additional initialization on WM_WINDOWPOSCHAGING.
    /// </summary>
    /// <returns>
    /// true if te base message handling should be called.
    /// </returns>
    private bool WndProcWindowPosChanging(ref Message m)
    {
        // Only size changes are handled: when SWP_NOSIZE is set, the window is only moving or
        // changing z-order and nothing is done.
        if (Visible && View == View.Details)
        {
            object windowPosObj = m.GetLParam(typeof(NativeMethods.WINDOWPOS));
            if (windowPosObj is NativeMethods.WINDOWPOS windowPos)
            {
                if ((windowPos.flags & NativeMethods.SWP_NOSIZE) == 0)
                {
                    NativeMethods.RECT currentRect;
                    currentRect = new NativeMethods.RECT();
                    if (NativeMethods.GetWindowRect(Handle, ref currentRect))
                    {
                        int delta_x, delta_y;
                        // The delta is the requested width minus the current window width; on
                        // shrinking, the last column is narrowed by the same amount before the
                        // window is resized. Example: a window going from 400 to 350 gives -50,
                        // taking the last column from 150 to 100.
                        delta_x = windowPos.cx - (currentRect.right - currentRect.left);

                        if (delta_x < 0)
                        {
                            int lastColumnIndex = Columns.Count - 1;
                            if ((lastColumnIndex >= 0) && Columns[lastColumnIndex] is {} lastColumn)
                            {
                                int oldWidth = lastColumn.Width;
                                lastColumn.Width = oldWidth + delta_x;
                            }
                        }

                        delta_y = windowPos.cy - (currentRect.bottom - currentRect.top);
                        // Growth in either direction may make the scroll bars unnecessary, so the
                        // check runs with the pending deltas.
                        if ((delta_x > 0) || (delta_y > 0))
                        {
                            PrepareForScrollbarsHiding(delta_x, delta_y);
                        }
                    }
                }
            }
        }

        return true;
    }

    private bool WndProcLvnDeleteItem(ref Message m)
    {
        if (Visible && (View == View.Details))
        {
            // Inside a redraw batch a deletion is only recorded, and the scroll bar check runs
            // once when WM_SETREDRAW turns redraw back on.
            if (_lastColumnAutoResizeAfterDeleteItemRequested is not null)
            {
                _lastColumnAutoResizeAfterDeleteItemRequested = true;
                return true;
            }

            // A lot of messages are sent to the ListView when one of items has deleted.
            // So have sense not to call PrepareForScrollbarsHiding method for every message,
            // therefore check if last column auto resize is requested.

            object itemObj = m.GetLParam(typeof(NativeMethods.NMLISTVIEW));
            if (itemObj is NativeMethods.NMLISTVIEW item)
            {
                // The item being deleted is still present at this point; its height is passed as
                // deltaY because the content is about to shrink by that amount.
                if (Items[item.iItem] != null)
                {
                    Rectangle itemBounds = this.GetItemRectOrEmpty(item.iItem);
                    PrepareForScrollbarsHiding(0, itemBounds.Bottom - itemBounds.Top);
                }
            }
        }

        return true;
    }

#pragma warning disable CA1502 // AvoidExcessiveComplexity
    private bool WndProcLvnItemChanging(ref Message m)
    {
        object itemObj = m.GetLParam(typeof(NativeMethods.NMLISTVIEW));
        if (itemObj is NativeMethods.NMLISTVIEW item)
        {
            // Only pure state changes that flip the focused bit count as a focus move; if a
            // handler sets Cancel, the result becomes non-zero, which refuses the change, and the
            // base procedure is skipped.
            if ((item.uChanged == NativeMethods.LVIF_STATE) &&
                ((item.uOldState & NativeMethods.LVIS_FOCUSED) != (item.uNewState & NativeMethods.LVIS_FOCUSED)))
            {
                CancelEventArgs cancelEventArgs = new CancelEventArgs(false);
                OnFocusedItemChanging(cancelEventArgs);
                if (cancelEventArgs.Cancel)
                    m.Result = (IntPtr) Convert.ToInt32(true);
                return !cancelEventArgs.Cancel;
            }
        }

        return true;
    }
#pragma warning restore CA1502 // AvoidExcessiveComplexity

    private bool WndProcLvnItemChanged(ref Message m)
    {
        object itemObj = m.GetLParam(typeof(NativeMethods.NMLISTVIEW));
        if (itemObj is NativeMethods.NMLISTVIEW item)
        {
            // Uses the same filter as WndProcLvnItemChanging but after the change; the event can
            // fire once for the item losing focus and once for the item gaining it.
            if ((item.uChanged == NativeMethods.LVIF_STATE) &&
                ((item.uOldState & NativeMethods.LVIS_FOCUSED) != (item.uNewState & NativeMethods.LVIS_FOCUSED)))
            {
                OnFocusedItemChanged();
            }
        }

        return true;
    }

    private bool WndProcLvmSetItemTextW(ref Message m)
    {
        object itemObject = m.GetLParam(typeof(NativeMethods.LVITEM));
        if (itemObject is NativeMethods.LVITEM item)
        {
            // True only when the text targets the last column's subitem, the case in which WndProc
            // refits that column.
            return item.iSubItem == Columns.Count - 1;
        }
        return false;
    }
    #endregion

    #region Class Invariant and Contract Helpers
    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }
    #endregion

    #region Event Handling
    /// <summary>
    /// Event raised when focused item is changed on ListView.
    /// </summary>
    [Description("Event raised when focused item is changed on ListView.")]
    [DisplayName("Focused Item Changed")]
    public event EventHandler<EventArgs> FocusedItemChanged
    {
        add
        {
            // Handlers are kept in the component's Events list under a private static key rather
            // than in a delegate field.
            Events.AddHandler(FocusedItemChangedKey, value);
        }
        remove
        {
            Events.RemoveHandler(FocusedItemChangedKey, value);
        }
    }

    /// <summary>
    /// Raises the FocusedItemChanged event.
    /// </summary>
    private void OnFocusedItemChanged()
    {
        // The stored delegate is cast back; with no subscribers it is null and nothing is invoked.
        var handler = (EventHandler<EventArgs>) (Events[FocusedItemChangedKey]);
        handler?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Event raised when the focused item is changing on ListView.
    /// </summary>
    [Description("Event raised when the focused item is changing on ListView.")]
    [DisplayName("Focused Item Changing")]
    public event EventHandler<CancelEventArgs> FocusedItemChanging
    {
        add
        {
            Events.AddHandler(FocusedItemChangingKey, value);
        }
        remove
        {
            Events.RemoveHandler(FocusedItemChangingKey, value);
        }
    }

    /// <summary>
    /// Raises the FocusedItemChanging event.
    /// </summary>
    private void OnFocusedItemChanging([NotNull] CancelEventArgs e)
    {
        var handler = (EventHandler<CancelEventArgs>) (Events[FocusedItemChangingKey]);
        // All handlers share the same args object, so any one of them can set Cancel, which
        // WndProcLvnItemChanging reads afterwards.
        handler?.Invoke(this, e);
    }


    /// <summary>
    /// Distinct objects compared by reference, one key per event in the Events list.
    /// </summary>
    [NotNull]
    private static readonly object FocusedItemChangedKey = new object();
    [NotNull]
    private static readonly object FocusedItemChangingKey = new object();
    #endregion

    #region Constants
    /// <summary>
    /// Message and return codes used here that do not come from NativeMethods.
    /// </summary>
    private const int WM_ERASEBKGND = 0x0014;
    private const int WM_MOUSEMOVE = 0x0200;
    private const int MA_NOACTIVATEANDEAT = 4;
    private const int LVM_SETITEMTEXTW = 0x1074;
    #endregion

    #region Fields
    /// <summary>
    /// Backing field of LastColumnAutoResized, also read directly by WndProc.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _lastColumnAutoResized;
    /// <summary>
    /// Whether the SizeChanged and KeyDown handlers are currently subscribed, so each is added or
    /// removed only once.
    /// </summary>
    private bool _methodHooked;
    /// <summary>
    /// Wrapper around the header window; null while the feature is off or before the handle exists,
    /// in which case GetHeaderHeight returns 0.
    /// </summary>
    [CanBeNull]
    private HeaderControl _header;
    /// <summary>
    /// Width of the dragged column at the previous drag step, set by WndProcHdnBeginTrack and
    /// updated by WndProcHdnItemChanging.
    /// </summary>
    private int _oldColumnWidth;
    /// <summary>
    /// True between the start and end of a divider drag; it moves width handling from
    /// WndProcHdnItemChanged to WndProcHdnItemChanging.
    /// </summary>
    private bool _trackingHeaderDivider;
    /// <summary>
    /// Three states: null outside a WM_SETREDRAW batch, false inside a batch with no request yet,
    /// and true once a last-column text change arrived in the batch.
    /// </summary>
    private bool? _lastColumnAutoResizeRequested;
    /// <summary>
    /// Same three states as above, but recording item deletions that need the scroll bar check.
    /// </summary>
    private bool? _lastColumnAutoResizeAfterDeleteItemRequested;
    #endregion
}
}
