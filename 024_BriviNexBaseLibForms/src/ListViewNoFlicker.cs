using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;




namespace BriviNex.BaseLib.Forms
{

/// <summary>
/// A version of UI <see cref="ListView"/> control that eliminates the flicker.
/// </summary>
[ToolboxItem(false)]
[Designable]
[ComVisible(false)]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class ListViewNoFlicker : System.Windows.Forms.ListView
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public ListViewNoFlicker()
    {
        // Calling NativeMethods.SetWindowsLong(this.Handle, NativeMethods.GWL_STYLE, (IntPtr) strStyle);
        // does not work on non-Windows XP systems
        this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

        // EnableNotifyMessage is required for OnNotifyMessage to be called at all; without it the
        // WM_ERASEBKGND filter below never runs.
        this.SetStyle(ControlStyles.EnableNotifyMessage, true);

        // Just for sure (LastColumnAutoResized should do this):
        this.LastColumnAutoResizedChanged();

        // The header window exists only once the list view handle does, so the header hook is
        // finished here rather than in the constructor.
        this.HandleCreated += this.ListViewNoFlicker_HandleCreated;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _lastColumnAutoResized;

    /// <summary>
    /// Specifies whether last column automatically fills in the rest of the list view in the detail view.
    /// </summary>
    [DefaultValue(false)]
    [Description("Specifies whether last column automatically fills in the rest of the list view in the detail view.")]
    public bool LastColumnAutoResized
    {
        get { return _lastColumnAutoResized; }
        set
        {
            if (_lastColumnAutoResized != value)
            {
                _lastColumnAutoResized = value;

                // Run the updating action
                this.LastColumnAutoResizedChanged();
            }
        }
    }

    /// <summary>
    /// Dropping WM_ERASEBKGND here works together with AllPaintingInWmPaint and double buffering:
    /// the background is painted only inside WM_PAINT, so it is not erased and redrawn twice.
    /// </summary>
    [SecuritySafeCritical]
    [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
    protected override void OnNotifyMessage(Message m)
    {
        // Filter out the WM_ERASEBKGND message.
        if (m.Msg != NativeMethods.WM_ERASEBKGND)
        {
            base.OnNotifyMessage(m);
        }
    }

    private bool _methodHooked;

    [CanBeNull]
    private HeaderControl _header;

    [SecuritySafeCritical]
    [SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    protected override void WndProc(ref Message m)
    {
        // All of the interception below applies only while LastColumnAutoResized is true and the
        // view is Details; in every other case the message goes straight to base.WndProc.
        try
        {
            if (_lastColumnAutoResized)
            {
                // The header wrapper is released on WM_DESTROY so it never keeps a handle to a
                // window that is being destroyed. If the handle is created again, HandleCreated
                // attaches a new wrapper.
                if (m.Msg == WindowMessages.WM_DESTROY)
                {
                    this.ReleaseHeaderHandle();
                }

                if (this.View == View.Details)
                {
                    switch (m.Msg)
                    {
                        case WindowMessages.WM_WINDOWPOSCHANGING:
                            // A false return from a handler means the message is consumed and
                            // base.WndProc is not called. A true return lets the message fall
                            // through to the base call at the end.
                            if (!this.WndProcWindowPosChanging(ref m))
                                return;
                            break;
                        // Text writes to the last column are handed to base first and the column
                        // is resized afterwards. Writes to any other column break out and reach
                        // base through the normal path, with no resize.
                        case WindowMessages.LVM_SETITEMTEXTW:
                            if (!this.WndProcLvmSetItemTextW(ref m))
                                break;
                            base.WndProc(ref m);
                            this.AutoResizeLastColumn();
                            return;

                        // Header notifications come to the list view as WM_NOTIFY, because the
                        // header is its child; list view notifications come back reflected, as
                        // WM_NOTIFYREFLECT.
                        case WindowMessages.WM_NOTIFY:
                            // Get Header notifications in right place
                            object lParam = m.GetLParam(typeof(NativeMethods.NMHDR));
                            if (!(lParam is NativeMethods.NMHDR))
                                break;
                            NativeMethods.NMHDR nmhdr = (NativeMethods.NMHDR) lParam;
                            switch (nmhdr.code)
                            {
                                // Each header notification has two codes, the ANSI and the Unicode
                                // form, and both are handled the same way.
                                case HeaderNotifications.HDN_BEGINTRACK1:
                                case HeaderNotifications.HDN_BEGINTRACK2:
                                    if (!this.WndProcHdnBeginTrack(ref m))
                                        return;
                                    break;
                                case HeaderNotifications.HDN_ITEMCHANGING1:
                                case HeaderNotifications.HDN_ITEMCHANGING2:
                                    if (!this.WndProcHdnItemChanging(ref m))
                                        return;
                                    break;
                                case HeaderNotifications.HDN_ITEMCHANGED1:
                                case HeaderNotifications.HDN_ITEMCHANGED2:
                                    if (!this.WndProcHdnItemChanged(ref m))
                                        return;
                                    break;
                                case HeaderNotifications.HDN_ENDTRACK1:
                                case HeaderNotifications.HDN_ENDTRACK2:
                                    if (!this.WndProcHdnEndTrack(ref m))
                                        return;
                                    break;

                                case HeaderNotifications.HDN_DIVIDERDBLCLICK1:
                                case HeaderNotifications.HDN_DIVIDERDBLCLICK2:
                                    // The double-click handler always returns false, so base never
                                    // sees the message and its own autosize of the column does not
                                    // run on top of the one done here.
                                    if (!this.WndProcHdnDividerDblClick(ref m))
                                        return;
                                    break;
                            }
                            break;

                        case WindowMessages.WM_NOTIFYREFLECT:
                            // Get list view notifications
                            object lParam1 = m.GetLParam(typeof(NativeMethods.NMHDR));
                            if (!(lParam1 is NativeMethods.NMHDR))
                                break;
                            NativeMethods.NMHDR nmhdr1 = (NativeMethods.NMHDR) lParam1;
                            switch (nmhdr1.code)
                            {
                                case ListViewNotifications.LVN_DELETEITEM:
                                    if (!this.WndProcLvnDeleteItem(ref m))
                                        return;
                                    break;
                                case ListViewNotifications.LVN_ITEMCHANGING:
                                    if (!this.WndProcLvnItemChanging(ref m))
                                        return;
                                    break;
                                case ListViewNotifications.LVN_ITEMCHANGED:
                                    if (!this.WndProcLvnItemChanged(ref m))
                                        return;
                                    break;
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

        base.WndProc(ref m);
    }

    //----------------------------------
    // Update after changing of settings
    //----------------------------------
    private void LastColumnAutoResizedChanged()
    {
        if (_lastColumnAutoResized)
        {
            // _methodHooked keeps the SizeChanged and KeyDown handlers attached only once, however
            // many times this method runs (constructor, property setter, HandleCreated).
            if (!_methodHooked)
            {
                this.SizeChanged += this.ListViewNoFlicker_SizeChanged;
                this.KeyDown += this.ListViewNoFlicker_KeyDown;
                _methodHooked = true;
            }

            // Do not create _header if the handle has not been created yet
            if ((_header == null) && this.IsHandleCreated)
            {
                // HeaderControl reads the header handle from the list view handle, so it can be
                // built only after the list view handle has been created.
                _header = new HeaderControl(this);
            }
        }
        else
        {
            if (_methodHooked)
            {
                this.SizeChanged -= this.ListViewNoFlicker_SizeChanged;
                this.KeyDown -= this.ListViewNoFlicker_KeyDown;
                _methodHooked = false;
            }
            this.ReleaseHeaderHandle();
        }
    }


    [SecuritySafeCritical]
    private void ReleaseHeaderHandle()
    {
        if (_header != null)
        {
            _header.ReleaseHandle();
            _header = null;
        }
    }

    //-----------------
    // Listview methods
    //-----------------
    private void ListViewNoFlicker_HandleCreated([NotNull] object sender, [NotNull] EventArgs e)
    {
        // Perform the required initialization when HandleCreated is raised for the first time
        this.LastColumnAutoResizedChanged();
    }

    /// <summary>
    /// Ctrl+Add autosizes every column except the last one to its content. The last column keeps
    /// its filling width.
    /// </summary>
    private void ListViewNoFlicker_KeyDown([NotNull] object sender, [NotNull] KeyEventArgs e)
    {
        // Capture Add keypress for autoresize columns

        if (_lastColumnAutoResized && this.View == View.Details && e.Control && e.KeyCode == Keys.Add)
        {
            // BeginUpdate and EndUpdate hold back redraws until all the columns are resized, so
            // the list repaints once.
            this.BeginUpdate();
            for (int i = 0; i < this.Columns.Count - 1; i++)
                this.AutoResizeColumn(i);
            this.EndUpdate();
        }
    }

    private void ListViewNoFlicker_SizeChanged([NotNull] object sender, [NotNull] EventArgs e)
    {
        // A width of zero (for example while minimised or during layout) is skipped, so the last
        // column is never sized against an empty client area.
        if (this.Width > 0)
        {
            if (this.View == View.Details)
            {
                this.BeginUpdate();
                this.AutoResizeLastColumn();
                this.EndUpdate();
            }
        }
    }

    /// <summary>
    /// Gets item bounding rectangle or empty, if the bounding rectangle cannot be determined.
    /// </summary>
    private Rectangle GetItemRectOrEmpty(int index)
    {
        try
        {
            // May throw ArgumentException
            return this.GetItemRect(index);
        }
        catch (ArgumentException)
        {
        }
        return Rectangle.Empty;
    }

    [SecuritySafeCritical]
    private int GetItemCount()
    {
        // The count is taken from the native control rather than from Items. For a list with 10
        // items this message returns 10.
        int nItemCount = (int) NativeMethods.SendMessage(this.Handle, WindowMessages.LVM_GETITEMCOUNT,
            IntPtr.Zero, IntPtr.Zero);
        return nItemCount;
    }

    /// <summary>
    /// Returns the pixel span from the top of the first row to the bottom of the last row, or 0
    /// when there are no items. Example: 10 rows of 17 px starting at y=0 give 170.
    /// </summary>
    private int GetAllItemsHeight()
    {
        int nTop = -1;
        int nCount = this.GetItemCount();
        int i;
        for (i = 0; i < nCount; i++)
        {
            // If one of these indexes cannot be measured, GetItemRectOrEmpty returns an empty
            // rectangle, which counts as 0.
            if (Items[i] != null)
            {
                nTop = i;
                break;
            }
        }
        if (nTop == -1) // no item
            return 0;
        int nBottom = -1;
        for (i = nCount - 1; i >= 0; i--)
        {
            if (Items[i] != null)
            {
                nBottom = i;
                break;
            }
        }
        if (nBottom == -1) // no item
            return 0;
        Rectangle rcBottom = GetItemRectOrEmpty(nBottom);
        Rectangle rcTop = GetItemRectOrEmpty(nTop);
        return (rcBottom.Bottom - rcTop.Top);
    }

    /// <summary>
    /// Row width is measured from item 0 only, on the basis that every row in Details view is as
    /// wide as the full set of columns.
    /// </summary>
    private int GetRowWidth()
    {
        int nCount = this.GetItemCount();
        if (nCount <= 0)
            return 0;
        Rectangle rc = GetItemRectOrEmpty(0);
        return (rc.Right - rc.Left);
    }

    [SecuritySafeCritical]
    private int GetHeaderHeight()
    {
        // Before the header wrapper exists, the header height counts as 0, so the space available
        // for rows is overestimated by the header's height.
        if (_header == null)
            return 0;
        NativeMethods.RECT rc;
        rc = new NativeMethods.RECT(); //getting header's coordinates
        if (NativeMethods.GetWindowRect(_header.Handle, ref rc))
            return (rc.bottom - rc.top);
        return 0;
    }

    private const int WM_HSCROLL = 0x0114;
    private const int WM_VSCROLL = 0x0115;
    private const int SB_LEFT = 6;
    private const int SB_BOTTOM = 7;

    // Seems that the listview control hides vertical scrollbar only when the content
    // is completely invisible (all one or a few first rows visible still shows the scrollbar).
    // The code below gives the illusion that the scrollbar disappears when it is "almost unnecessary".
    // Possible weird side effects may happen with changing the docking property, etc.
    // Call this method as soon as possible to avoid flickering of scrollbars
    [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults",
        MessageId = "BriviNex.BaseLib.Forms.NativeMethods.SendMessage(System.IntPtr,System.Int32,System.Int32,System.String)")]
    [SecuritySafeCritical]
    private void PrepareForScrollbarsHiding(int deltaX, int deltaY)
    {
        // Get or calculate necessary values
        ScrollBars visibleBars = this.GetVisibleScrollBars();
        if (BriviNex.BaseLib.Forms.Extensions.ScrollBarsExtension.HasScrollBars(visibleBars, ScrollBars.Vertical))
        {
            // The list view's vertical scrollbar is visible

            int cyAllItemsHeight = this.GetAllItemsHeight();
            int cxRowWidth = this.GetRowWidth();
            Rectangle clientArea = this.ClientRectangle;
            // Example: client bottom 200, header 20, growth 30 gives cy = 210 px available for
            // rows.
            int cy = clientArea.Bottom - this.GetHeaderHeight() + deltaY;

            // Very simplistic approach: just check if it is necessary
            // to remove the scrollbars
            if (BriviNex.BaseLib.Forms.Extensions.ScrollBarsExtension.HasScrollBars(visibleBars, ScrollBars.Horizontal))
            {
                // The list view's vertical and horizontal scrollbars are both visible
                int cx = clientArea.Right + deltaX;
                // Count horizontal scrollbar height as necessary for the vertical scrollbar
                int cxHScrollHeight = SystemInformation.HorizontalScrollBarHeight;
                int cyVScrollWidth = SystemInformation.VerticalScrollBarWidth;
                // The two bars depend on each other. If both would fit once the other bar is gone,
                // then removing one frees its thickness for the other direction as well.
                if ((cy + cxHScrollHeight >= cyAllItemsHeight) && (cx + cyVScrollWidth >= cxRowWidth))
                {
                    // If both scrollbars involved, reserve room for the horizontal scrollbar's height
                    cy += cxHScrollHeight;
                }
                if (cy >= cyAllItemsHeight)
                {
                    // Vertical scrollbar is no longer necessary; hide it
                    cx += cyVScrollWidth;
                }
                if (cx >= cxRowWidth)
                {
                    // Horizontal scrollbar is no longer necessary; hide it
                    NativeMethods.SendMessage(this.Handle, WM_HSCROLL, (IntPtr) SB_LEFT,
                        IntPtr.Zero);
                    // Now check if we need the vertical scrollbar
                    if (this.IsItemVisible(this.GetItemCount() - 1))
                    {
                        // We need the vertical scrollbar, keep it
                        NativeMethods.PostMessage(this.Handle, WM_VSCROLL, (IntPtr) SB_BOTTOM,
                            IntPtr.Zero);
                    }
                }
            }
            if (cy >= cyAllItemsHeight)
            {
                // Vertical scrollbar is no longer necessary; hide it
                this.EnsureVisible(0);
            }
        } // if
    } // PrepareForScrollbarsHiding


    //-------------------------------
    // WndProc processing subroutines
    //-------------------------------
    [SecuritySafeCritical]
    private bool WndProcHdnBeginTrack(ref Message m)
    {
        // Look for resizing the last column, do not allow it, set flag to resize columns automatically

        object nmheader = m.GetLParam(typeof(NativeMethods.NMHEADER));
        if (nmheader is NativeMethods.NMHEADER)
        {
            NativeMethods.NMHEADER nmHdr = (NativeMethods.NMHEADER) nmheader;
            object hditem = Marshal.PtrToStructure(nmHdr.pItem, typeof(NativeMethods.HDITEM));
            if (hditem is NativeMethods.HDITEM)
            {
                NativeMethods.HDITEM hdItem = (NativeMethods.HDITEM) hditem;
                // A width drag on the last column's divider is refused by returning a nonzero
                // result. That column's width belongs to the autosize logic, not to the user.
                if ((hdItem.mask & NativeMethods.HDITEM.Masks.HDI_WIDTH) != 0 && nmHdr.iItem == (this.Columns.Count - 1))
                {
                    // Cancel event
                    m.Result = (IntPtr) Convert.ToInt32(true);
                    return false;
                }
                // The starting width is stored so that HDN_ITEMCHANGING can work out how far each
                // step widens the column.
                _oldColumnWidth = hdItem.cxy;
                _trackingHeaderDivider = true;
            }
        }
        return true;
    }

    private int _oldColumnWidth;
    private bool _trackingHeaderDivider;


    [SecuritySafeCritical]
    private bool WndProcHdnItemChanging(ref Message m)
    {
        // If the user moves a divider to the right of the last column, keep
        // the last column filling the rest of the width - it needs to be checked
        // continuously

        object nmheader = m.GetLParam(typeof(NativeMethods.NMHEADER));
        if (nmheader is NativeMethods.NMHEADER)
        {
            NativeMethods.NMHEADER nmHdr = (NativeMethods.NMHEADER) nmheader;
            if (_trackingHeaderDivider)
            {
                object hditem = Marshal.PtrToStructure(nmHdr.pItem, typeof(NativeMethods.HDITEM));
                if (hditem is NativeMethods.HDITEM)
                {
                    NativeMethods.HDITEM hdItem = (NativeMethods.HDITEM) hditem;
                    if ((hdItem.mask & NativeMethods.HDITEM.Masks.HDI_WIDTH) != 0 && _trackingHeaderDivider)
                    {
                        // The last column is resized only while the divider of an earlier column
                        // is being dragged. Example: the old width 100 becomes 130 and the last
                        // column 200 becomes 170, so the total width stays the same.
                        int nLastCol = Columns.Count - 1;
                        if (nmHdr.iItem < nLastCol)
                        {
                            // It is not the last header divider, keep the last column autosized
                            BeginUpdate();

                            int cxNewColWidth = hdItem.cxy;
                            if (cxNewColWidth > _oldColumnWidth)
                            {
                                // Widening column
                                if (Columns[nLastCol] != null)
                                {
                                    // Make the last column narrower
                                    int cxNewWidth = Columns[nLastCol].Width - cxNewColWidth +
                                                     _oldColumnWidth;
                                    Columns[nLastCol].Width = cxNewWidth; // In fact, autosizing code can be used
                                }
                            }
                            else
                            {
                                // Narrowing column
                                this.AutoResizeLastColumn();
                            }

                            // Storing the width each step means the next step only changes the
                            // last column by the new difference, not by the total drag from the
                            // start.
                            _oldColumnWidth = cxNewColWidth;
                            EndUpdate();
                        }
                        else
                        {
                            EndUpdate(); // just because of balance with beginupdate in previous if..
                        }
                    }
                }
            }
        }

        return true;
    }

    [SecuritySafeCritical]
    private bool WndProcHdnItemChanged(ref Message m)
    {
        // Check it again if the the user moves a divider to the right of the last column

        object nmheader = m.GetLParam(typeof(NativeMethods.NMHEADER));
        if (nmheader is NativeMethods.NMHEADER)
        {
            NativeMethods.NMHEADER nmHdr = (NativeMethods.NMHEADER) nmheader;
            object hditem = Marshal.PtrToStructure(nmHdr.pItem, typeof(NativeMethods.HDITEM));
            if (hditem is NativeMethods.HDITEM)
            {
                NativeMethods.HDITEM hdItem = (NativeMethods.HDITEM) hditem;
                // This runs only outside a divider drag, for width changes made in code or by
                // double-click, which do not pass through the tracking path above.
                if ((hdItem.mask & NativeMethods.HDITEM.Masks.HDI_WIDTH) != 0 && !_trackingHeaderDivider)
                {
                    int nLastCol = Columns.Count - 1;
                    if (nmHdr.iItem < nLastCol)
                    {
                        // It is not the last header divider, keep the last column autosized
                        BeginUpdate();
                        this.AutoResizeLastColumn();
                        EndUpdate();
                    }
                }
            }
        }
        return true;
    }

    [SecuritySafeCritical]
    private bool WndProcHdnEndTrack(ref Message m)
    {
        // Clear flag
        _trackingHeaderDivider = false;

        // Cancel event
        m.Result = (IntPtr) Convert.ToInt32(false);
        return true;
    }

    [SecuritySafeCritical]
    private bool WndProcHdnDividerDblClick(ref Message m)
    {
        object nmheader = m.GetLParam(typeof(NativeMethods.NMHEADER));
        if (nmheader is NativeMethods.NMHEADER)
        {
            NativeMethods.NMHEADER nmHdr = (NativeMethods.NMHEADER) nmheader;
            int nLastCol = Columns.Count - 1;
            if (nmHdr.iItem < nLastCol)
            {
                // It is not the last header divider, auto resize the last column
                BeginUpdate();
                this.AutoResizeColumn(nmHdr.iItem);
                this.AutoResizeLastColumn();
                EndUpdate();
            }
        }
        return false;
    }

    [SecuritySafeCritical]
    private bool WndProcWindowPosChanging(ref Message m)
    {
        // Look for rows added  // window resize
        if (this.Visible && this.View == View.Details)
        {
            object nmWinPos = m.GetLParam(typeof(NativeMethods.WINDOWPOS));
            if (nmWinPos is NativeMethods.WINDOWPOS)
            {
                NativeMethods.WINDOWPOS wndPos = (NativeMethods.WINDOWPOS) nmWinPos;
                // Only messages that really change the size are handled here; moves and z-order
                // changes carry SWP_NOSIZE.
                if ((wndPos.flags & NativeMethods.SWP_NOSIZE) == 0)
                {
                    NativeMethods.RECT lvRect;
                    lvRect = new NativeMethods.RECT();
                    if (NativeMethods.GetWindowRect(this.Handle, ref lvRect))
                    {
                        // dx and dy are the coming change in outer size. Example: a window 400
                        // wide becoming 380 gives dx = -20.
                        int dx = wndPos.cx - (lvRect.right - lvRect.left);
                        if (dx < 0)
                        {
                            // This part is controversial. Not sure whether it should auto-resize
                            // (across HP Vectra, WinxP HP7815, ATI Dual display and SmallFonts) it
                            // may not be necessary....

                            // Window shrinking, may hide vertical scrollbar
                            int nLastCol = Columns.Count - 1;
                            if (nLastCol >= 0)
                            {
                                if (Columns[nLastCol] != null)
                                {
                                    // Change the last column width to exactly fit the right window area
                                    int cxNewWidth = Columns[nLastCol].Width;
                                    // When shrinking, the last column is narrowed by the same
                                    // amount first, so a horizontal scrollbar does not appear for
                                    // a moment.
                                    Columns[nLastCol].Width = cxNewWidth + dx;
                                }
                            }
                        }
                        int dy = wndPos.cy - (lvRect.bottom - lvRect.top);
                        // When growing, the scrollbars are checked ahead of time. When shrinking,
                        // dy is not used for this.
                        if ((dx > 0) || (dy > 0))
                        {
                            // Resizing, and the size becomes greater
                            this.PrepareForScrollbarsHiding(dx, dy);
                        }
                    } // if
                } // if
            } // if
        }
        return true;
    }

    [SecuritySafeCritical]
    private bool WndProcLvnDeleteItem(ref Message m)
    {
        // Look for rows deleted
        if (this.Visible && this.View == View.Details)
        {
            object nmlistview = m.GetLParam(typeof(NativeMethods.NMLISTVIEW));
            if (nmlistview is NativeMethods.NMLISTVIEW)
            {
                NativeMethods.NMLISTVIEW nmListView = (NativeMethods.NMLISTVIEW) nmlistview;
                if (Items[nmListView.iItem] != null)
                {
                    Rectangle lvItemRect = GetItemRectOrEmpty(nmListView.iItem);
                    // The deleted row's height is passed as deltaY, because that much vertical
                    // space is about to be freed.
                    this.PrepareForScrollbarsHiding(0, lvItemRect.Bottom - lvItemRect.Top);
                }
            }
        }
        return true;
    }

    [SecuritySafeCritical]
    private bool WndProcLvnItemChanging(ref Message m)
    {
        object nmlistview = m.GetLParam(typeof(NativeMethods.NMLISTVIEW));
        if (nmlistview is NativeMethods.NMLISTVIEW)
        {
            NativeMethods.NMLISTVIEW nmListView = (NativeMethods.NMLISTVIEW) nmlistview;
            // Only state changes that flip the focused bit raise the focus events. Selection-only
            // changes and other field changes are ignored.
            if ((nmListView.uChanged == NativeMethods.LVIF_STATE) &&
                (nmListView.uOldState & NativeMethods.LVIS_FOCUSED) != (nmListView.uNewState & NativeMethods.LVIS_FOCUSED))
            {
                CancelEventArgs ea = new CancelEventArgs();
                OnFocusedItemChanging(ea);

                if (ea.Cancel)
                {
                    // Here base is skipped and the result is set to nonzero.
                    m.Result = (IntPtr) Convert.ToInt32(true);
                }

                return ! ea.Cancel;
            } // if
        } // if
        return true;
    } // WndProcLvnItemChanging

    /// <summary>
    /// Event raised when focused item is changed on ListView.
    /// </summary>
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
         MessageId = "CheckSpelling_ListView")]
    [Description("Event raised when focused item is changed on ListView.")]
    public event EventHandler<EventArgs> FocusedItemChanged
    {
        // Handlers are kept in the inherited Events list under static keys, so a control with no
        // subscribers keeps no delegate fields.
        add { this.Events.AddHandler(FocusedItemChangedKey, value); }
        remove { this.Events.RemoveHandler(FocusedItemChangedKey, value); }
    }

    private void OnFocusedItemChanged()
    {
        EventHandler<EventArgs> handler = (EventHandler<EventArgs>) this.Events[FocusedItemChangedKey];
        if (handler != null)
        {
            handler(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Event raised when the focused item is changing on ListView.
    /// </summary>
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
         MessageId = "CheckSpelling_ListView")]
    [Description("Event raised when the focused item is changing on ListView.")]
    public event EventHandler<CancelEventArgs> FocusedItemChanging
    {
        add { this.Events.AddHandler(FocusedItemChangingKey, value); }
        remove { this.Events.RemoveHandler(FocusedItemChangingKey, value); }
    }

    private void OnFocusedItemChanging([NotNull] CancelEventArgs e)
    {
        EventHandler<CancelEventArgs> handler = (EventHandler<CancelEventArgs>) this.Events[FocusedItemChangingKey];
        if (handler != null)
        {
            handler(this, e);
        }
    }


    [NotNull]
    private static readonly object FocusedItemChangedKey = new object();

    [NotNull]
    private static readonly object FocusedItemChangingKey = new object();


    [SecuritySafeCritical]
    private bool WndProcLvnItemChanged(ref Message m)
    {
        object nmlistview = m.GetLParam(typeof(NativeMethods.NMLISTVIEW));
        if (nmlistview is NativeMethods.NMLISTVIEW)
        {
            NativeMethods.NMLISTVIEW nmListView = (NativeMethods.NMLISTVIEW) nmlistview;
            if ((nmListView.uChanged == NativeMethods.LVIF_STATE) &&
                (nmListView.uOldState & NativeMethods.LVIS_FOCUSED) != (nmListView.uNewState & NativeMethods.LVIS_FOCUSED))
            {
                this.OnFocusedItemChanged();
            } // if
        } // if
        return true;
    } // WndProcLvnItemChanged

    [SecuritySafeCritical]
    private bool WndProcLvmSetItemTextW(ref Message m)
    {
        // Get list view notifications
        object LP = m.GetLParam(typeof(NativeMethods.LVITEM));
        if (LP is NativeMethods.LVITEM)
        {
            NativeMethods.LVITEM nmListView = (NativeMethods.LVITEM) LP;
            // True means the text is for the last column, and the caller then follows it with a
            // resize. False lets the message pass through unchanged.
            if (nmListView.iSubItem == (Columns.Count - 1))
            {
                // Prevent changing last column (autosized surplus)
                return true;
            } // if
        } // if
        return false;
    } // WndProcLvmSetItemTextW
} // ListViewNoFlicker
}
