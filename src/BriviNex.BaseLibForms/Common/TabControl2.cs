/*
 * A tab control that draws its own tab headers and can keep a strip at the end of the tab row free
 * for other controls. When that reserved width is positive, it catches the native up-down child as
 * soon as it is created and shifts it aside through NativeUpDown. In its place it shows a
 * TabScroller, parented with SetParent, whose clicks scroll the strip with WM_HSCROLL messages.
 * When TransparentTabItemArea is on, UpdateRegion builds a window region from the page area, the
 * visible tab rectangles and the scroller, and cuts out the reserved rectangle. Painting, hot
 * tracking and selection then clip, skip or scroll tabs that overlap that rectangle. The reserved
 * width comes from ReservedSpace or is derived from the bounds of ReservedSpaceByControl.
 */
namespace BriviNex.BaseLib.Forms.Common
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Windows.Forms;
    using System.Windows.Forms.VisualStyles;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Extensions.Internal;
    using BriviNex.BaseLib.Testing;

    #endregion

    /// <summary>
    /// Tab control 2.
    /// </summary>
    [ComVisible(false)]
    [Designable]
    [DisplayName("Tab Control 2"), ToolboxItem(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class TabControl2 : TabControl
    {
        #region Private Constants

        /// <summary>
        /// Message sent when the background must be erased.
        /// </summary>
        private const int WM_ERASEBKGND = 0x0014;

        /// <summary>
        /// Message sent to the parent when a child window is created or destroyed.
        /// </summary>
        private const int WM_PARENTNOTIFY = 0x0210;

        /// <summary>
        /// Low word of <see cref="WM_PARENTNOTIFY" /> parameter for child window creation.
        /// </summary>
        private const int WM_CREATE = 0x0001;

        /// <summary>
        /// Multiplier that moves a scroll position to the high word.
        /// </summary>
        private const int HighWordMultiplier = 0x10000;

        #endregion

        #region Private Fields

        /// <summary>
        /// The string format.
        /// </summary>
        [NotNull]
        private readonly StringFormat _stringFormat = new StringFormat
        {
            Alignment = StringAlignment.Center,
            LineAlignment = StringAlignment.Center
        };

        /// <summary>
        /// The mouse position.
        /// </summary>
        private Point _mousePosition = Point.Empty;

        /// <summary>
        /// The last hot rectangle.
        /// </summary>
        private Rectangle _lastHotRectangle = Rectangle.Empty;

        /// <summary>
        /// Width in pixels kept free at the far end of the tab strip. It is the input to
        /// SetScroller, UpdateRegion and SetReservedRectangle.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _reservedSpace;
        /// <summary>
        /// Control whose overlap with this control's right edge sets the reserved width. Its move,
        /// size, visibility and dispose events are hooked while it is assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), CanBeNull]
        private Control _reservedSpaceByControl;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _transparentTabItemArea;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _useOriginalRenderer;
        /// <summary>
        /// Border thickness per side. It shrinks the page area in GetTabPageRectangle and sets the
        /// line widths in OnPaint.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Padding _tabPageBorderWidth = new Padding(1);

        /// <summary>
        /// Area at the end of the tab row that tabs must not cover. It is recomputed by
        /// SetReservedRectangle during UpdateRegion and stays empty until then, so nothing
        /// intersects it before the first region update.
        /// </summary>
        private Rectangle _reservedRectangle = Rectangle.Empty;

        /// <summary>
        /// Subclassing wrapper around the native up-down window. It exists only while the reserved
        /// width is positive.
        /// </summary>
        [CanBeNull]
        private NativeUpDown _upDown;

        /// <summary>
        /// Handle of the most recently created up-down child. It is remembered even when it is not
        /// subclassed, so ReservedSpaceChanged can hook it later if the reserved width becomes
        /// positive.
        /// </summary>
        private IntPtr _upDownHandle = IntPtr.Zero;

        /// <summary>
        /// Created the first time the reserved width becomes positive and kept after that. From
        /// then on it is only shown or hidden. It is not in Controls; its native window is parented
        /// directly to this control.
        /// </summary>
        [CanBeNull]
        private TabScroller _tabScroller;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public TabControl2()
        {
            // Suppressing separate background erasing and double buffering reduce flicker.
            // UserPaint itself is decided by the Layout handler and UseOriginalRenderer.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.EnableNotifyMessage, true);

            // The added and removed handlers attach and detach TextChanged on tab pages, so header
            // text changes can trigger a region update.
            this.Layout += this.TabControl2_Layout;
            this.ControlAdded += this.TabControl2_ControlAdded;
            this.ControlRemoved += this.TabControl2_ControlRemoved;

            // Creates the native window during construction, so OnHandleCreated runs here and
            // later code that sends messages to Handle has a window to target.
            this.CreateHandle();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Setting a new value reruns ReservedSpaceChanged, which shows or hides the scroller,
        /// hooks or releases the up-down window, and rebuilds the region.
        /// </summary>
        [DefaultValue(0)]
        [Description("Reserved space in pixels at the end of first line.")]
        [DisplayName("Reserved Space")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public int ReservedSpace
        {
            get => this._reservedSpace;

            set
            {
                // Assigning an unchanged value does nothing. This matters because
                // ReservedSpaceByControlChanged assigns this property on every move or resize of
                // the tracked control.
                if (this._reservedSpace == value)
                    return;

                this._reservedSpace = value;
                this.ReservedSpaceChanged();
            }
        }

        [CanBeNull]
        [DefaultValue(null)]
        [Description("Determines reserved space at the end of first line by control.")]
        [DisplayName("Reserved Space By Control")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [TypeConverter(typeof(ReferenceConverter))]
        public Control ReservedSpaceByControl
        {
            get => this._reservedSpaceByControl;

            set
            {
                if (ReferenceEquals(this._reservedSpaceByControl, value))
                    return;

                // The previous control is unhooked first, so it no longer changes the reserved
                // width after being replaced.
                if (this._reservedSpaceByControl != null)
                {
                    this._reservedSpaceByControl.LocationChanged -= this.ReservedSpaceByControlChanged;
                    this._reservedSpaceByControl.SizeChanged -= this.ReservedSpaceByControlChanged;
                    this._reservedSpaceByControl.VisibleChanged -= this.ReservedSpaceByControlChanged;
                    this._reservedSpaceByControl.Disposed -= this.ReservedSpaceByControlChanged;
                }

                this._reservedSpaceByControl = value;

                if (this._reservedSpaceByControl != null)
                {
                    this._reservedSpaceByControl.LocationChanged += this.ReservedSpaceByControlChanged;
                    this._reservedSpaceByControl.SizeChanged += this.ReservedSpaceByControlChanged;
                    this._reservedSpaceByControl.VisibleChanged += this.ReservedSpaceByControlChanged;
                    // Disposed is hooked too, so the width is recomputed when the tracked control
                    // goes away.
                    this._reservedSpaceByControl.Disposed += this.ReservedSpaceByControlChanged;
                }

                // Recomputes the width at once. A null value yields zero, which turns the reserved
                // strip off.
                this.ReservedSpaceByControlChanged(this._reservedSpaceByControl, EventArgs.Empty);
            }
        }

        [DefaultValue(typeof(Padding), "1, 1, 1, 1")]
        [Description("Tab page border width (for Appearance equals to Normal).")]
        [DisplayName("Tab Page Border Width")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Padding TabPageBorderWidth
        {
            get => this._tabPageBorderWidth;

            set
            {
                // No equality check here. Every assignment repaints, and the new widths take
                // effect through GetTabPageRectangle and OnPaint.
                this._tabPageBorderWidth = value;
                this.Invalidate();
            }
        }

        [DefaultValue(false)]
        [Description("Determines whether tab item area is transparent.")]
        [DisplayName("Transparent Tab Item Area")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public bool TransparentTabItemArea
        {
            get => this._transparentTabItemArea;

            set
            {
                this._transparentTabItemArea = value;

                // Turning transparency off removes the window region. Turning it on leaves the
                // region to be built by the Layout handler, which calls UpdateRegion(true) while
                // the flag is set.
                if (!this._transparentTabItemArea)
                    this.ResetRegion();

                this.Invalidate();
            }
        }

        [DefaultValue(false)]
        [Description("Determines whether original TabControl renderer is used.")]
        [DisplayName("Use Original Renderer")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public bool UseOriginalRenderer
        {
            get => this._useOriginalRenderer;

            set
            {
                this._useOriginalRenderer = value;

                // Custom painting is used only for Normal appearance without the original
                // renderer. Otherwise the native control draws. The Layout handler repeats this
                // check because Appearance can change without going through this setter.
                if ((this.Appearance == TabAppearance.Normal) && !this.UseOriginalRenderer)
                    this.SetStyle(ControlStyles.UserPaint, true);
                else
                    this.SetStyle(ControlStyles.UserPaint, false);

                this.Invalidate();
            }
        }

        #endregion

        #region OnNotifyMessage

        /// <summary>
        /// Raises the <see cref="Control.NotifyMessage" /> event.
        /// </summary>
        /// <param name="m">The window <see cref="System.Windows.Forms.Message" /> to process.</param>
        [SecuritySafeCritical]
        protected override void OnNotifyMessage(Message m)
        {
            // Listeners of the NotifyMessage event do not receive background-erase messages; every
            // other message is passed on.
            if (m.Msg != WM_ERASEBKGND)
                base.OnNotifyMessage(m);
        }

        #endregion

        #region WndProc

        /// <inheritdoc />
        protected override void WndProc(ref Message m)
        {
            // For WM_PARENTNOTIFY, the low word of WParam gives the event and LParam holds the new
            // child's handle. The native tab control creates its scroll arrows as such a child
            // when the tabs do not fit.
            if ((m.Msg == WM_PARENTNOTIFY) && ((m.WParam.ToInt32() & 0xFFFF) == WM_CREATE))
            {
                // The buffer holds 17 characters, and at most 16 are requested. That is enough for
                // the 15-character up-down class name; any unused slots are trimmed off as nulls
                // before the comparison.
                var windowClassName = new char[17];
                // ReSharper disable once RedundantCast
                // ReSharper disable once CoVariantArrayConversion
                NativeMethods.RealGetWindowClass(m.LParam, windowClassName, unchecked((uint) (windowClassName.Length - 1)));
                if (new string(windowClassName).TrimEnd('\0') == "msctls_updown32")
                    this.HideUpDownWindow(m.LParam);
            }

            // The message is still passed to the base class, so the child's creation goes on as
            // usual after it has been caught.
            base.WndProc(ref m);
        }

        #endregion

        #region OnHandleCreated

        /// <summary>
        /// Raises the <see cref="Control.HandleCreated" /> event.
        /// </summary>
        /// <param name="e">An <see cref="System.EventArgs" /> that contains the event data.</param>
        protected override void OnHandleCreated([NotNull] EventArgs e)
        {
            base.OnHandleCreated(e);

            // The handle may be new, so the scroller's native window is parented to it again and
            // moved into place.
            this.SetScroller(true);
            this.Invalidate(true);
        }

        #endregion

        #region OnResize

        /// <summary>
        /// Raises the <see cref="Control.Resize" /> event.
        /// </summary>
        /// <param name="e">An <see cref="System.EventArgs" /> that contains the event data.</param>
        protected override void OnResize([NotNull] EventArgs e)
        {
            base.OnResize(e);

            // Only moves the scroller. The region is rebuilt only if one already exists, because
            // UpdateRegion(false) returns when Region is null.
            this.SetScroller(false);
            this.UpdateRegion(false);
            this.Invalidate(true);
        }

        #endregion

        #region DisplayRectangle

        /// <inheritdoc />
        public override Rectangle DisplayRectangle => this.GetTabPageRectangle(false);

        #endregion

        #region OnPaint

        /// <summary>
        /// Raises the <see cref="Control.Paint" /> event.
        /// </summary>
        /// <param name="e">A <see cref="PaintEventArgs" /> that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Runs only while UserPaint is on. The order below matters: unselected tabs first,
            // then the page border, then the selected tab, so the selected header overlaps the
            // border line.
            base.OnPaint(e);

            // draw other tabpages
            for (var tabIndex = 0; tabIndex < this.TabCount; tabIndex++)
            {
                if (this.SelectedIndex != tabIndex)
                    this.DrawTabItem(e.Graphics, tabIndex);
            }

            // One border color, taken from the renderer's normal state, is used for all four
            // sides. The per-side widths come from TabPageBorderWidth.
            var borderColor = TabRenderer2.GetColor(ColorProperty.BorderColor, TabItemState.Normal);
            var tabPageRectangle = this.GetTabPageRectangle(true);
            ControlPaint.DrawBorder(e.Graphics,
                tabPageRectangle,
                borderColor,
                this.TabPageBorderWidth.Left,
                ButtonBorderStyle.Solid,
                borderColor,
                this.TabPageBorderWidth.Top,
                ButtonBorderStyle.Solid,
                borderColor,
                this.TabPageBorderWidth.Right,
                ButtonBorderStyle.Solid,
                borderColor,
                this.TabPageBorderWidth.Bottom,
                ButtonBorderStyle.Solid);

            // selected tabpage should be drawn over others
            DrawTabItem(e.Graphics, this.SelectedIndex);
        }

        #endregion

        #region OnMouseMove

        /// <summary>
        /// Raises the <see cref="Control.MouseMove" /> event.
        /// </summary>
        /// <param name="e">A <see cref="MouseEventArgs" /> that contains the event data.</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // A mouse leave resets this to Point.Empty, which DrawTabItem reads as "no mouse". A
            // real position at (0,0) therefore also counts as no hot tab.
            this._mousePosition = e.Location;
            this.MousePositionChanged();
        }

        #endregion

        #region OnMouseLeave

        /// <summary>
        /// Raises the <see cref="Control.MouseLeave" /> event.
        /// </summary>
        /// <param name="e">An <see cref="System.EventArgs" /> that contains the event data.</param>
        protected override void OnMouseLeave([NotNull] EventArgs e)
        {
            base.OnMouseLeave(e);

            this._mousePosition = Point.Empty;
            this.MousePositionChanged();
        }

        #endregion

        #region OnSelected

        /// <summary>
        /// Raises the <see cref="TabControl.Selected" /> event.
        /// </summary>
        /// <param name="e">A <see cref="TabControlEventArgs" /> that contains the event data.</param>
        protected override void OnSelected([NotNull] TabControlEventArgs e)
        {
            base.OnSelected(e);

            if (e.TabPageIndex < 0)
                return;

            // Uses the widened header rectangle. For example, a reserved X of 320 with a tab at X
            // 300 gives 20, so the strip scrolls one step. A tab starting at X 330 gives -10, and
            // no scroll happens.
            var tabRectangle = GetTabRectangle(e.TabPageIndex);
            if (tabRectangle.IntersectsWith(this._reservedRectangle))
            {
                switch (this.Alignment)
                {
                    case TabAlignment.Top:
                    case TabAlignment.Bottom:
                        if (this._reservedRectangle.X - tabRectangle.X > 0)
                            this.ScrollRight();
                        break;
                }
            }
        }

        #endregion

        #region Dispose(bool)

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="Control" /> and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing"><b>true</b> to release both managed and unmanaged resources; <b>false</b> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this._stringFormat.Dispose();
                // Region is created and replaced by UpdateRegion, so the last region assigned is
                // disposed here.
                this.Region?.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Gets the scroll position.
        /// </summary>
        /// <value>The scroll position.</value>
        private int ScrollPosition
        {
            // Returns the index of the first tab whose left edge is not negative, that is, the
            // first tab not scrolled off to the left. For example, with tabs 0 and 1 at Left -120
            // and -60 and tab 2 at Left 0, the loop stops at 2.
            get
            {
                var index = -1;
                Rectangle r;
                do { r = GetTabRect(++index); }
                while (r.Left < 0 && index < this.TabCount);

                return index;
            }
        }

        #endregion

        #region ReservedRectangle

        /// <summary>
        /// Reserved space changed.
        /// </summary>
        private void ReservedSpaceChanged()
        {
            if (this._reservedSpace > 0)
            {
                // Hooks the up-down window remembered from WndProc, in case it was created while
                // the reserved width was still zero.
                if (this._upDown == null)
                    this.HideUpDownWindow(this._upDownHandle);

                if (this._tabScroller == null)
                {
                    // The scroller is built without a close button. SetScroller(true) then parents
                    // its native window to this control and positions it.
                    this._tabScroller = new TabScroller(false);
                    this._tabScroller.LeftClick += TabScroller_LeftClick;
                    this._tabScroller.RightClick += TabScroller_RightClick;
                    this.SetScroller(true);
                }
                else
                {
                    this._tabScroller.Visible = true;
                    this.SetScroller(false);
                }
            }
            else
            {
                // Releasing the subclass stops the position shift, so the native up-down window
                // behaves normally again while the custom scroller is hidden.
                if (this._upDown != null)
                    this._upDown.ReleaseHandle();
                this._upDown = null;

                if (this._tabScroller != null)
                    this._tabScroller.Visible = false;
            }

            // The region is rebuilt only if transparency has already created one. The full
            // invalidate repaints children as well.
            this.UpdateRegion(false);
            this.Invalidate(true);
        }

        /// <summary>
        /// Reserved space changed event handler.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event args.</param>
        /// <remarks>
        /// Occurs when size or location of the <see cref="ReservedSpaceByControl" /> control is changed.
        /// </remarks>
        private void ReservedSpaceByControlChanged([CanBeNull] object sender, [NotNull] EventArgs e)
        {
            var width = 0;
            var margin = 0;
            var control = this._reservedSpaceByControl;
            // The reserved width stays zero unless the tracked control exists, is not disposed, is
            // visible and overlaps this control's bounds.
            if ((control != null) && !control.IsDisposed && control.Visible)
            {
                if (this.Bounds.IntersectsWith(this._reservedSpaceByControl.Bounds))
                {
                    // Both bounds are compared in the parent's coordinates. For example, a Right
                    // of 500 and a tracked Left of 420 give 80. Adding a left margin of 6 gives a
                    // reserved width of 86.
                    width = Math.Max(this.Right - this._reservedSpaceByControl.Left, 0);
                    margin = this._reservedSpaceByControl.Margin.Left;
                }
            }

            if (width > 0)
                width += margin;

            this.ReservedSpace = width;
        }

        /// <summary>
        /// Sets scroll buttons.
        /// </summary>
        /// <param name="setParent">If set to <b>true</b>, the parent will be set.</param>
        private void SetScroller(bool setParent)
        {
            if (this._tabScroller == null)
                return;

            // SetParent is needed only when the handle is new or the scroller was just created.
            // Other callers only move the scroller.
            if (this.IsHandleCreated && setParent)
                NativeMethods.SetParent(this._tabScroller.Handle, this.Handle);

            var x = 0;
            var y = 0;

            switch (this.Alignment)
            {
                case TabAlignment.Top:
                    // Puts the scroller just before the reserved strip, at the bottom of the
                    // header row. For example, a Width of 400, a scroller width of 34 and a
                    // reserved width of 80 give an x of 286. For Left and Right alignment it stays
                    // at (0,0).
                    x = (this.Width - this._tabScroller.Width) - this._reservedSpace;
                    y = (this.ItemSize.Height - this._tabScroller.Height);
                    break;

                case TabAlignment.Bottom:
                    x = (this.Width - this._tabScroller.Width) - this._reservedSpace;
                    y = this.Height - this.ItemSize.Height;
                    break;
            }

            // Clamping keeps the scroller inside the control when it is narrower than the scroller
            // plus the reserved width.
            if (x < 0)
                x = 0;

            if (y < 0)
                y = 0;

            this._tabScroller.Location = new Point(x, y);
        }

        /// <summary>
        /// Event handler for <see cref="TabScroller.RightClick" />.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event args.</param>
        private void TabScroller_RightClick([NotNull] object sender, [NotNull] EventArgs e)
        {
            this.ScrollRight();
        }

        /// <summary>
        /// Event handler for <see cref="TabScroller.LeftClick" />.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event args.</param>
        private void TabScroller_LeftClick([NotNull] object sender, [NotNull] EventArgs e)
        {
            this.ScrollLeft();
        }

        /// <summary>
        /// Scroll left.
        /// </summary>
        private void ScrollLeft()
        {
            if (this.TabCount == 0)
                return;

            // The target tab index goes into the high word and the scroll code into the low word
            // of WParam. For example, a ScrollPosition of 2 gives a position of 0x10000, which
            // asks for tab 1 as the first visible tab. The result is not allowed below zero.
            var position = Math.Max(0, (this.ScrollPosition - 1) * HighWordMultiplier);
            // The thumb-position message is followed by an end-track message, and the region and
            // painting are then refreshed for the new tab offsets.
            NativeMethods.SendMessage(this.Handle, NativeMethods.WM_HSCROLL, (IntPtr) (position | NativeMethods.TB_THUMBPOSITION), IntPtr.Zero);
            NativeMethods.SendMessage(this.Handle, NativeMethods.WM_HSCROLL, (IntPtr) (position | NativeMethods.TB_ENDTRACK), IntPtr.Zero);

            this.UpdateRegion(false);
            this.Invalidate();
        }

        /// <summary>
        /// Scroll right.
        /// </summary>
        private void ScrollRight()
        {
            if (this.TabCount == 0)
                return;

            var rect = GetTabRect(this.TabCount - 1);
            // If the last tab already ends before the scroller's left edge, nothing is hidden on
            // the right and no scroll is sent. Without a scroller, the comparison is against zero.
            if (rect.Right <= (this._tabScroller?.Left ?? 0))
                return;

            // Asks for one more tab to be scrolled off on the left, using the same WParam packing
            // as ScrollLeft.
            var position = Math.Max(0, (this.ScrollPosition + 1) * HighWordMultiplier);
            NativeMethods.SendMessage(this.Handle, NativeMethods.WM_HSCROLL, (IntPtr) (position | NativeMethods.TB_THUMBPOSITION), IntPtr.Zero);
            NativeMethods.SendMessage(this.Handle, NativeMethods.WM_HSCROLL, (IntPtr) (position | NativeMethods.TB_ENDTRACK), IntPtr.Zero);

            this.UpdateRegion(false);
            this.Invalidate();
        }

        /// <summary>
        /// Hides up-down window.
        /// </summary>
        /// <param name="handle">Handle.</param>
        private void HideUpDownWindow(IntPtr handle)
        {
            // The handle is stored even when it is not wrapped, so a later change of the reserved
            // width can still hook it.
            this._upDownHandle = handle;

            if (this._upDown != null)
                this._upDown.ReleaseHandle();
            this._upDown = null;

            // The window is subclassed only while space is reserved. NativeUpDown then shifts it
            // by its own width on every position change.
            if (this._reservedSpace > 0)
            {
                this._upDown = new NativeUpDown();
                this._upDown.AssignHandle(handle);
            }
        }

        #endregion

        #region TabPage

        private void TabControl2_ControlAdded([NotNull] object sender, [NotNull] ControlEventArgs e)
        {
            // Subscribing here and unsubscribing on removal keeps each page's text handler tied to
            // membership in this control.
            if (e.Control is TabPage tabPage)
                tabPage.TextChanged += this.TabPage_TextChanged;
        }

        private void TabControl2_ControlRemoved([NotNull] object sender, [NotNull] ControlEventArgs e)
        {
            if (e.Control is TabPage tabPage)
                tabPage.TextChanged -= this.TabPage_TextChanged;
        }

        /// <summary>
        /// Tab page text changed event handler.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event args.</param>
        /// <remarks>
        /// Tab page is tab page in this context.
        /// </remarks>
        private void TabPage_TextChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // The update is posted rather than run at once, so the region is rebuilt from the tab
            // rectangles after the native control has processed the new text.
            if (this.IsHandleCreated)
                this.BeginInvoke(new MethodInvoker(() => this.UpdateRegion(false)));
        }

        private void TabControl2_Layout([NotNull] object sender, [NotNull] LayoutEventArgs e)
        {
            if ((this.Appearance == TabAppearance.Normal) && !this.UseOriginalRenderer)
                this.SetStyle(ControlStyles.UserPaint, true);
            else
                this.SetStyle(ControlStyles.UserPaint, false);

            // With transparency on, every layout pass repositions the scroller and forces a region
            // to be built, even when none exists yet.
            if (this._transparentTabItemArea)
            {
                this.SetScroller(false);
                this.UpdateRegion(true);
            }
        }

        #endregion

        #region Rectangles

        /// <summary>
        /// Gets extended bounds for the tab header.
        /// </summary>
        /// <param name="index">Index of the tabpage.</param>
        /// <returns>Bounds of the tabpage.</returns>
        private Rectangle GetTabRectangle(int index)
        {
            // Adjusts the native rectangle by alignment and selection. The adjustments apply only
            // to Top alignment; other alignments return it unchanged.
            var returnValue = GetTabRect(index);

            if (this.Alignment == TabAlignment.Top)
            {
                if (this.SelectedIndex == index)
                {
                    // The selected tab grows by one pixel on each side. In multi-row layouts it is
                    // also raised by two pixels, so it stands out from its neighbours.
                    returnValue.X -= 1;
                    returnValue.Width += 2;
                    if (this.RowCount > 1)
                    {
                        returnValue.Y -= 2;
                        returnValue.Height += 2;
                    }
                }
                else
                {
                    if (this.RowCount < 2)
                    {
                        // On a single row, unselected tabs drop by two pixels. For example, a
                        // native (2,2,60,20) becomes Y 4, and since 4 is greater than
                        // (1-1)*ItemSize.Height = 0, the height becomes 18.
                        returnValue.Y += 2;
                        if (returnValue.Y > ((this.RowCount - 1) * this.ItemSize.Height))
                            returnValue.Height -= 2;
                    }
                }
            }

            return new Rectangle(returnValue.X, returnValue.Y, returnValue.Width, returnValue.Height);
        }

        /// <summary>
        /// Gets the image index for specified tabpage.
        /// </summary>
        /// <param name="tabPage">The tab page.</param>
        /// <returns>The image index.</returns>
        // This is specific for TabPage class, namely since .NET 4. We are not returning anything if there is none (for our compatibility).
        private static int GetPageImageIndex([CanBeNull] TabPage tabPage)
        {
            // Reads the non-public ImageIndexer of the page and then its ActualIndex through the
            // project's reflection helpers. Any step that yields nothing, or a value that is not
            // an int, results in -1, and the tab is drawn without an image.
            var imageIndexer = tabPage?.GetType().GetPropertyOnNearestLevel("ImageIndexer", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(tabPage);
            var indexValue = imageIndexer?.TryGetPropertyValueOnNearestLevel("ActualIndex");
            return indexValue is int index ? index : -1;
        }

        /// <summary>
        /// Repairs a bug in original TabControl. Hot rectangle is then invalidated even when mouse position is still over it.
        /// </summary>
        /// <value><b>true</b> if repair is needed; otherwise, <b>false</b>.</value>
        /// <remarks>
        /// Pre-.NET-4 behavior.
        /// </remarks>
        private bool RepairHotBug()
        {
            if (this.UseOriginalRenderer)
                return false;

            if (this.Appearance != TabAppearance.Normal)
                return false;

            // Extra hot-tracking invalidation is done only for Left and Right alignment with the
            // custom renderer and Normal appearance.
            return (this.Alignment == TabAlignment.Left) || (this.Alignment == TabAlignment.Right);
        }

        /// <summary>
        /// Mouse position changed.
        /// </summary>
        private void MousePositionChanged()
        {
            if (!this.RepairHotBug())
                return;

            var oldHotRect = this._lastHotRectangle;

            // While the mouse stays inside the last hot tab, nothing is invalidated.
            if (!this._lastHotRectangle.IsEmpty && this._lastHotRectangle.Contains(this._mousePosition))
                return;

            this._lastHotRectangle = Rectangle.Empty;
            for (var i = 0; i < this.TabCount; i++)
            {
                var rect = this.GetTabRectangle(i);

                if (rect.Contains(this._mousePosition))
                {
                    if (oldHotRect.IsEmpty)
                    {
                        this.Invalidate(rect);
                    }
                    else
                    {
                        // The old and new hot tabs are combined into one region, so both are
                        // repainted in a single invalidation.
                        using (var r = new Region(oldHotRect))
                        {
                            r.Union(rect);
                            this.Invalidate(r);
                        }
                    }

                    return;
                }
            }

            // Here we need to redraw the rectangle on current hot item with original colors
            if (!oldHotRect.IsEmpty)
                this.Invalidate(oldHotRect);
        }

        #endregion

        #region Transparency

        private void ResetRegion()
        {
            // The region is detached before it is disposed, so the control never holds a disposed
            // region.
            var oldRegion = this.Region;
            this.Region = null;

            if (oldRegion == null)
                return;

            oldRegion.Dispose();
        }

        /// <summary>
        /// Without forceSet, this only refreshes an existing region. Only the transparency layout
        /// path creates one in the first place.
        /// </summary>
        private void UpdateRegion(bool forceSet = false)
        {
            if (!forceSet)
            {
                if (this.Region == null)
                    return;
            }

            var region = new Region(this.DisplayRectangle);

            var someItemsOutOfClientArea = false;
            // Tabs that start left of zero or reach into the reserved strip count as overflow,
            // which makes the scroller visible. Left and Right alignments never set this flag.
            var maxRight = this.Width - this._reservedSpace;

            for (var i = 0; i < this.TabCount; i++)
            {
                var itemRect = GetTabRectangle(i);

                var crop = false;
                switch (this.Alignment)
                {
                    case TabAlignment.Top:
                    case TabAlignment.Bottom:
                        if (!someItemsOutOfClientArea)
                        {
                            if ((itemRect.X < 0) || (itemRect.Right > maxRight))
                                someItemsOutOfClientArea = true;
                        }

                        // Tabs that are all but scrolled off are left out. For example, X -58 with
                        // width 60 ends at 2, which is at most 3, so the tab is dropped; a tab
                        // starting at or beyond Width is dropped too.
                        if (((itemRect.X < 0) && ((itemRect.X + itemRect.Width) <= 3)) || (itemRect.X >= this.Width))
                            crop = true;
                        break;
                }

                // Cropping unneeded rectangles
                if (!crop)
                    region.Union(itemRect);
            }

            var mainRect = this.GetTabPageRectangle(true);
            region.Union(mainRect);

            if (this._tabScroller != null)
                this._tabScroller.Visible = someItemsOutOfClientArea;

            this.SetReservedRectangle();
            // When the scroller is visible, the reserved rectangle starts at its left edge.
            // Excluding it therefore also removes the scroller's area, and the following union
            // puts that area back so the buttons stay inside the window region.
            region.Exclude(this._reservedRectangle);
            if (this._tabScroller?.Visible ?? false)
                region.Union(this._tabScroller.Bounds);

            // The new region is assigned before the old one is disposed, so the control never
            // refers to a disposed region.
            var oldRegion = this.Region;
            this.Region = region;

            if (oldRegion == null)
                return;

            oldRegion.Dispose();
        }

        private void SetReservedRectangle()
        {
            switch (this.Alignment)
            {
                case TabAlignment.Top:
                    // The strip begins at the visible scroller or, otherwise, at Width minus the
                    // reserved width. For example, a Width of 400 and a reserved width of 80
                    // without a scroller give (320, 0, 80, ItemSize.Height + 1).
                    var x1 = this._tabScroller?.Visible ?? false ? this._tabScroller.Location.X : this.Width - this._reservedSpace;
                    this._reservedRectangle = new Rectangle(x1, 0, this.Width - x1, this.ItemSize.Height + 1);
                    break;

                case TabAlignment.Bottom:
                    var x2 = this._tabScroller?.Visible ?? false ? this._tabScroller.Location.X : this.Width - this._reservedSpace;
                    this._reservedRectangle = new Rectangle(x2, this.Height - this.ItemSize.Height - 1, this.Width - x2, this.ItemSize.Height + 1);
                    break;

                // Left and Right alignments reserve nothing, so the intersection checks in
                // OnSelected and DrawTabItem find no overlap for them.
                default:
                    this._reservedRectangle = Rectangle.Empty;
                    break;
            }
        }

        /// <summary>
        /// Draws tabpage.
        /// </summary>
        /// <param name="graphics">The graphics.</param>
        /// <param name="index">Tabpage index.</param>
        private void DrawTabItem([NotNull] Graphics graphics, int index)
        {
            // A SelectedIndex of -1, as with no tabs, reaches here and draws nothing.
            if (index < 0)
                return;

            var itemRect = this.GetTabRectangle(index);
            var isHot = !this._mousePosition.IsEmpty && itemRect.Contains(this._mousePosition);

            // DrawTabItem records the last hot rectangle that MousePositionChanged later compares
            // against, clearing it when that tab is drawn as not hot.
            if (this.RepairHotBug())
            {
                if (isHot)
                    this._lastHotRectangle = itemRect;
                else
                {
                    if (!this._lastHotRectangle.IsEmpty && (this._lastHotRectangle == itemRect))
                        this._lastHotRectangle = Rectangle.Empty;
                }
            }

            GraphicsState state = null;
            try
            {
                var drawit = true;

                if (itemRect.IntersectsWith(this._reservedRectangle))
                {
                    switch (this.Alignment)
                    {
                        case TabAlignment.Top:
                        case TabAlignment.Bottom:
                            // A tab starting at or to the right of the reserved strip is not
                            // drawn. A tab that only reaches into it is drawn with the strip
                            // clipped away, and the graphics state is restored in the finally
                            // block.
                            if (this._reservedRectangle.X - itemRect.X <= 0)
                                drawit = false;
                            else
                            {
                                state = graphics.Save();
                                graphics.ExcludeClip(new Rectangle(this._reservedRectangle.X, 0, this.Right - this._reservedRectangle.X, this.Height));
                            }

                            break;
                    }
                }

                if (drawit)
                {
                    // An image is drawn only when an ImageList is set and the page reports a
                    // non-negative index.
                    var imageIndex = (this.ImageList == null) ? -1 : GetPageImageIndex(this.TabPages[index]);
                    // A TabPage2 page can supply its own header font and text color. Other pages
                    // use the control's font and Color.Empty.
                    var tabPage2 = this.TabPages[index] as TabPage2;
                    if (imageIndex < 0)
                    {
                        // ReSharper disable once ConditionIsAlwaysTrueOrFalse
                        // ReSharper disable once HeuristicUnreachableCode
                        TabRenderer2.DrawTabItem(graphics, itemRect, this.Alignment, this.TabPages[index]?.Text ?? "", tabPage2?.TabFont ?? this.Font, tabPage2?.TabForeColor ?? Color.Empty,
                            this._stringFormat, this.Focused && (this.SelectedIndex == index), this.SelectedIndex == index ? TabItemState.Selected : isHot ? TabItemState.Hot : TabItemState.Normal,
                            this.TabPageBorderWidth);
                    }
                    else
                    {
                        // The image keeps the list's image size and sits 4 pixels right of and 2
                        // pixels below the tab's top-left corner.
                        var imageRect = new Rectangle(itemRect.Location, this.ImageList.ImageSize);
                        imageRect.Offset(4, 2);

                        TabRenderer2.DrawTabItem(graphics, itemRect, this.Alignment, this.TabPages[index]?.Text ?? "", tabPage2?.TabFont ?? this.Font, tabPage2?.TabForeColor ?? Color.Empty,
                            this._stringFormat, this.ImageList.Images[imageIndex], imageRect, this.Focused && (this.SelectedIndex == index),
                            this.SelectedIndex == index ? TabItemState.Selected : isHot ? TabItemState.Hot : TabItemState.Normal, this.TabPageBorderWidth);
                    }
                }
            }
            finally
            {
                if (state != null)
                    graphics.Restore(state);
            }
        }

        private Rectangle GetTabPageRectangle(bool withBorder)
        {
            // Two pixels of base margin, plus three for each extra row when the appearance is not
            // Normal. The border width on the tab side is then subtracted.
            var margin = 2;

            // extension for tabpage margin
            if ((this.Appearance != TabAppearance.Normal) && (this.RowCount > 1))
                margin += (this.RowCount - 1) * 3;

            var returnValue = new Rectangle(0, 0, this.Width, this.Height);
            switch (this.Alignment)
            {
                case TabAlignment.Bottom:
                    margin -= this.TabPageBorderWidth.Bottom;
                    returnValue.Height = this.Height - (this.RowCount * this.ItemSize.Height) - margin;
                    break;

                case TabAlignment.Left:
                    margin -= this.TabPageBorderWidth.Left;
                    returnValue.X = (this.RowCount * this.ItemSize.Width) + margin;
                    returnValue.Width = this.Width - (this.RowCount * this.ItemSize.Width) - margin;
                    break;

                case TabAlignment.Right:
                    margin -= this.TabPageBorderWidth.Right;
                    returnValue.Width = this.Width - (this.RowCount * this.ItemSize.Width) - margin;
                    break;

                case TabAlignment.Top:
                    margin -= this.TabPageBorderWidth.Top;
                    // For example, a Height of 300, a one-row ItemSize.Height of 20 and a top
                    // border of 1 give a margin of 1, a Y of 21 and a Height of 279. Without the
                    // border, this becomes Y 22 and Height 277.
                    returnValue.Y = (this.RowCount * this.ItemSize.Height) + margin;
                    returnValue.Height = this.Height - (this.RowCount * this.ItemSize.Height) - margin;
                    break;
            }

            // Without the border, the rectangle shrinks by each side's width. This is the
            // rectangle DisplayRectangle returns.
            if (!withBorder)
            {
                returnValue.X += this.TabPageBorderWidth.Left;
                returnValue.Y += this.TabPageBorderWidth.Top;
                returnValue.Width -= (this.TabPageBorderWidth.Left + this.TabPageBorderWidth.Right);
                returnValue.Height -= (this.TabPageBorderWidth.Top + this.TabPageBorderWidth.Bottom);
            }

            return returnValue;
        }

        #endregion

        #region Invariants

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region TabScroller Class

        /// <summary>
        /// Strip of square buttons that re-raise their clicks as LeftClick, RightClick and
        /// CloseClick, with the scroller as sender.
        /// </summary>
        internal class TabScroller : Control
        {
            [NotNull]
            private readonly Button _leftButton;

            [NotNull]
            private readonly Button _rightButton;

            [CanBeNull]
            private readonly Button _closeButton;

            public TabScroller(bool withCloseButton)
            {
                this.SuspendLayout();

                this._leftButton = this.CreateButton("LeftButton", "3", 0);
                this._leftButton.Click += delegate(object sender, EventArgs e) { this.LeftClick?.Invoke(this, e); };
                this.Controls.Add(this._leftButton);

                this._rightButton = this.CreateButton("RightButton", "4", 1);
                this._rightButton.Click += delegate(object sender, EventArgs e) { this.RightClick?.Invoke(this, e); };
                this.Controls.Add(this._rightButton);

                if (withCloseButton)
                {
                    this._closeButton = this.CreateButton("CloseButton", "r", 2);
                    this._closeButton.Click += delegate(object sender, EventArgs e) { this.CloseClick?.Invoke(this, e); };
                    this.Controls.Add(this._closeButton);
                }

                // Each button is DefaultButtonHeight square, so the strip is two buttons wide, or
                // three with the close button, and one button high.
                this.Size = new Size(withCloseButton ? 3 * DefaultButtonHeight : 2 * DefaultButtonHeight, DefaultButtonHeight);
            }

            /// <summary>
            /// A static, writable field read at construction time. Its initial value is the
            /// system's horizontal scroll bar height.
            /// </summary>
            public static int DefaultButtonHeight = SystemInformation.HorizontalScrollBarHeight;
            [field: NonSerialized]
            // ReSharper disable InconsistentNaming
            public event EventHandler CloseClick;

            [field: NonSerialized]
            public event EventHandler RightClick;

            [field: NonSerialized]
            public event EventHandler LeftClick;
            // ReSharper restore InconsistentNaming

            [NotNull]
            private Button CreateButton([NotNull] string name, [NotNull] string text, int tabIndex)
            {
                // Buttons dock to the right, and their text is shown in the Marlett font at the
                // scroller's font size. Location and TabIndex follow the button's slot number.
                var button = new Button
                {
                    Dock = DockStyle.Right,
                    FlatStyle = FlatStyle.System,
                    Name = name,
                    Location = new Point(tabIndex * DefaultButtonHeight, 0),
                    Size = new Size(DefaultButtonHeight, DefaultButtonHeight),
                    Font = new Font("Marlett", this.Font.SizeInPoints, FontStyle.Regular, GraphicsUnit.Point),
                    Text = text,
                    TabIndex = tabIndex,
                };

                return button;
            }
        }

        #endregion

        #region NativeUpDown Class

        /// <summary>
        /// Subclass of the native up-down window, attached by HideUpDownWindow. It moves the window
        /// by its own width whenever the window's position is about to change.
        /// </summary>
        internal class NativeUpDown : NativeWindow
        {
            /// <summary>
            /// Message sent when a window is being destroyed.
            /// </summary>
            private const int WM_DESTROY = 0x00000002;

            /// <summary>
            /// Message sent when the non-client area of a window is being destroyed.
            /// </summary>
            private const int WM_NCDESTROY = 0x00000082;

            /// <summary>
            /// Message sent when the size or position of a window is about to change.
            /// </summary>
            private const int WM_WINDOWPOSCHANGING = 0x00000046;

            /// <summary>
            /// Sequential layout matching the Win32 WINDOWPOS field order, so GetLParam and
            /// StructureToPtr map it onto the message's structure. Only x is writable because only
            /// x is changed.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            private struct WINDOWPOS
            {
                private readonly IntPtr hwnd;
                private readonly IntPtr hwndInsertAfter;
                public int x;
                public readonly int y;
                public readonly int cx;
                public readonly int cy;
                public readonly int flags;
            }

            private Rectangle _bounds;

            protected override void WndProc(ref Message m)
            {
                // Releasing on destroy keeps the wrapper from holding a handle whose window is
                // going away.
                if ((m.Msg == WM_DESTROY) || (m.Msg == WM_NCDESTROY))
                    this.ReleaseHandle();
                else
                {
                    if (m.Msg == WM_WINDOWPOSCHANGING)
                    {
                        var lParam = m.GetLParam(typeof(WINDOWPOS));
                        if (lParam is WINDOWPOS pos)
                        {
                            // Adds the width to the proposed x and writes the structure back
                            // before the window acts on it. For example, x 360 with cx 40 becomes
                            // x 400.
                            pos.x += pos.cx;
                            Marshal.StructureToPtr(pos, m.LParam, true);
                            // Records the adjusted position and size, which Bounds exposes.
                            this._bounds = new Rectangle(pos.x, pos.y, pos.cx, pos.cy);
                        }
                    }
                }

                base.WndProc(ref m);
            }

            internal Rectangle Bounds => this._bounds;
        }

        #endregion
    }
}
