using System;
using System.ComponentModel;
using System.Drawing;
using System.Security;
using System.Windows.Forms;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Defines a control that behaves like a system window. 
    /// </summary>
    [Designable]
    [DisplayName("Popup Window")]
    [ToolboxItem(false)]
    internal sealed class PopupWindow : ContainerControl
    {
        [NotNull]
        private readonly ResizeGrip _resizeGrip = new ResizeGrip();
        
        [CanBeNull]
        private Form/*?*/ _owner;
        private bool _nonInteractive;
        [CanBeNull]
        private WindowsMessagesListener/*?*/ _windowsMessagesListener;
        private bool _movable;
        [CanBeNull]
        private IMessageFilter/*?*/ _movableFilter;

        [CanBeNull]
        private MouseInControlMessageFilter/*?*/ _mouseInWindowFilter;
        private bool _isDisposed;

        /// <summary>
        /// Initializes a new instance of the PopupWindow.
        /// </summary>
        /// <param name="content">Content control.</param>
        /// <param name="owner"></param>
        public PopupWindow([NotNull] Control content, [CanBeNull] Form /*?*/ owner)
        {
            // The window takes over the content's size and size limits, and the content sits at
            // the origin.
            this._owner = owner;

            this.AutoSize = false;
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;

            this.Size = content.Size;
            this.Padding = this.Margin = Padding.Empty;

            this.MinimumSize = content.MinimumSize;
            this.MaximumSize = content.MaximumSize;

            // Necessary for ToolTip work better !
            this.TabStop = content.TabStop = true;

            this.Content = content;
            this.Controls.Add(content);
            content.Location = Point.Empty;

            // The owner's activation toggles topmost state, so the popup stays in front only while
            // its owner is active.
            if (owner != null)
            {
                owner.Activated += this.Owner_Activated;
                owner.Deactivate += this.Owner_Deactivate;
            }

            // Disposing the content disposes this window too.
            content.Disposed += (_, _) =>
            {
                content = null;
                this.Dispose(true);
            };

            // The window region follows the content's region, so non-rectangular content also
            // shapes the window.
            content.RegionChanged += (_, _) =>
            {
                this.UpdateRegion();
            };

            // The content covers the whole window, so its messages are routed through
            // ProcessResizing to let the grip work over it.
            this._windowsMessagesListener = new WindowsMessagesListener(content,
                ProcessResizing, null);

            content.Paint += (_, e) =>
            {
                // Painted on the content because the content covers this control's surface.
                this._resizeGrip.PaintSizeGrip(e, this.Content);
            };

            this.UpdateRegion();

            this.VisibleChanged += this.PopupWindow_VisibleChanged;
        }

        /// <summary>
        /// Content of the Pop-Up management (Alpha control).
        /// </summary>
        [DefaultValue(null)]
        [NotNull]
        [Description("The content of pop-up.")]
        [DisplayName("Content")]
        [Browsable(false)]
        public Control Content { get; }

        /// <summary>
        /// Property to define if the DropDown is interactive or not with the mouse.
        /// </summary>
        [DefaultValue(false)]
        [Description("A value indicating whether the PopupWindow acts like a transparent windows (so it cannot be clicked).")]
        [DisplayName("Non-Interactive")]
        public bool NonInteractive
        {
            get { return this._nonInteractive; }
            set
            {
                // The flag changes extended window styles, which only take effect on a new handle.
                // Before a handle exists, the next creation picks it up.
                if (value != this._nonInteractive)
                {
                    this._nonInteractive = value;
                    if (this.IsHandleCreated)
                        this.RecreateHandle();
                }
            }
        }

        /// <summary>
        /// Property to define if the DropDown window is resizable.
        /// </summary>
        [DefaultValue(false)]
        [Description("A value indicating whether the PopupWindow is resizable.")]
        [DisplayName("Resizable")]
        public bool Resizable
        {
            get { return this._resizeGrip.Resizable; }
            set { this._resizeGrip.Resizable = value; }
        }

        [DefaultValue(false)]
        [Description("A value indicating whether the PopupWindow is movable.")]
        [DisplayName("Movable")]
        public bool Movable
        {
            get { return this._movable; }
            set
            {
                if (value != this._movable)
                {
                    this._movable = value;

                    // The filter is added once, for the whole application, and Dispose removes it.
                    if (this._movable)
                    {
                        if (this._movableFilter == null)
                        {
                            this._movableFilter = new LeftMouseDownAndMoveWindowFilter(this);
                            Application.AddMessageFilter(this._movableFilter);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the maximum size the PopupWindow can be resized to.
        /// </summary>
        [DefaultValue(typeof(Size), "0, 0")]
        [Description("Specifies the maximum size of the PopupWindow.")]
        [DisplayName("Maximum Size")]
        public override Size MaximumSize
        {
            get { return base.MaximumSize; }
            set
            {
                base.MaximumSize = value;
                // Passes on the value as stored by the base, so the grip and the window use the
                // same limit.
                this._resizeGrip.MaximumSize = base.MaximumSize;
            }
        }

        /// <summary>
        /// Gets or sets the minimum size the PopupWindow can be resized to.
        /// </summary>
        [DefaultValue(typeof(Size), "0, 0")]
        [Description("Specifies the minimum size of the PopupWindow.")]
        [DisplayName("Minimum Size")]
        public override Size MinimumSize
        {
            get { return base.MinimumSize; }
            set
            {
                base.MinimumSize = value;
                this._resizeGrip.MinimumSize = base.MinimumSize;
            }
        }

        /// <summary>
        /// Occurs when the PopupWindow is activated in code or by the user.
        /// </summary>
        [field: NonSerialized]
        [Description("Occurs when the PopupWindow is activated in code or by the user.")]
        [DisplayName("Activated")]
        public event EventHandler Activated;

        /// <summary>
        /// Occurs when the PopupWindow is closed.
        /// </summary>
        [field: NonSerialized]
        [Description("Occurs when the PopupWindow is closed.")]
        [DisplayName("Closed")]
        public event EventHandler Closed;

        /// <summary>
        /// Occurs when the PopupWindow loses focus and is no longer the active window.
        /// </summary>
        [field: NonSerialized]
        [Description("Occurs when the PopupWindow loses focus and is no longer the active window.")]
        [DisplayName("Deactivate")]
        public event EventHandler Deactivate;

        /// <summary>
        /// Hides the pop-up managed by the
        /// <see cref="PopupWindow">PopupWindow</see>.
        /// </summary>
        public void Close()
        {
            this.Visible = false;
        }

        public void Show(Point point, bool activate)
        {
            // Positioned first, then shown with SW_SHOWNOACTIVATE so the owner keeps activation.
            // Content is focused only when activate is set.
            this.SetBounds(point.X, point.Y, this.Width, this.Height);

            NativeMethods.ShowWindow(this.Handle, (int)NativeMethods.ShowWindowCommand.SW_SHOWNOACTIVATE);
            if (activate)
            {
                this.Content.Focus();
            }
        }

        /// <summary>
        /// Opens below controlArea. If it would pass the right edge of the working area, it is
        /// shifted left. If it would pass the bottom, it opens above instead. For example, with the
        /// area bottom at 520, height 20, a 300-high window and a screen bottom of 700, Y becomes
        /// 520 - 320 = 200, ending at the control's top.
        /// </summary>
        public void Show(Rectangle controlArea, bool activate)
        {
            // Reset on each show, so the grip edges reflect the current placement: left when
            // shifted left, top when opened above.
            this._resizeGrip.ResizableTop = this._resizeGrip.ResizableLeft = false;

            var point = new Point(controlArea.X, controlArea.Bottom);
            var screen = Screen.FromPoint(point).WorkingArea;

            if (point.X + this.Size.Width > screen.Left + screen.Width)
            {
                this._resizeGrip.ResizableLeft = true;
                point.X = screen.Left + screen.Width - this.Size.Width;
            }

            if (point.Y + this.Size.Height > screen.Top + screen.Height)
            {
                this._resizeGrip.ResizableTop = true;
                point.Y = point.Y - (this.Size.Height + controlArea.Height);
            }

            this.Show(point, activate);
        }

        // ReSharper disable once MemberCanBeProtected.Global - Not protected globally yet
        protected override CreateParams CreateParams
        {
            get
            {
                var createParams = base.CreateParams;
                // No parent makes this a top-level window. Style is replaced rather than combined,
                // so only WS_POPUP remains.
                createParams.Parent = IntPtr.Zero;
                createParams.ClassStyle |= 0x00020000; // CS_DROPSHADOW
                createParams.Style = unchecked((int)0x80000000); // WS_POPUP
                createParams.ExStyle |= 0x08000000; // WS_EX_NOACTIVATE

                // Starts topmost only if the owner is active when the handle is created. Later,
                // the owner's Activated and Deactivate handlers switch it.
                if (this._owner != null && ReferenceEquals(Form.ActiveForm, this._owner))
                {
                    createParams.ExStyle |= 0x00000008; // WS_EX_TOPMOST
                }

                if (this.NonInteractive)
                {
                    // Mouse input passes through the window, and the tool-window style keeps it
                    // out of the taskbar.
                    createParams.ExStyle |= 0x00000080 // WS_EX_TOOLWINDOW
                        | 0x00000020 // WS_EX_TRANSPARENT
                        | 0x00080000; // WS_EX_LAYERED
                }

                return createParams;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Can be reached more than once, for example through the content's Disposed handler.
            // Cleanup runs once, and base always runs.
            if (!this._isDisposed)
            {
                if (disposing)
                {
                    if (this._movableFilter != null)
                    {
                        Application.RemoveMessageFilter(this._movableFilter);
                        this._movableFilter = null;
                    }

                    if (this._windowsMessagesListener != null)
                    {
                        this._windowsMessagesListener.Dispose();
                        this._windowsMessagesListener = null;
                    }

                    this.RemoveMouseInWindowFilter();

                    this.VisibleChanged -= this.PopupWindow_VisibleChanged;

                    if (this._owner != null)
                    {
                        this._owner.Activated -= this.Owner_Activated;
                        this._owner.Deactivate -= this.Owner_Deactivate;
                        this._owner = null;
                    }
                }
                this._isDisposed = true;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Raises the <see cref="Control.SizeChanged">SizeChanged</see> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs">EventArgs</see>
        /// that contains the event data.</param>
        protected override void OnSizeChanged([NotNull] EventArgs e)
        {
            // We don't need to process any resizing messages because resizing is handled by PopupWindow itself and
            // not by the Content.
            if (this.Content != null)
            {
                // Keeps the content filling the window after every resize.
                this.Content.Size = this.Size;
                this.Content.Location = Point.Empty;
            }

            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Method to decode windows messages for the DropDown window.
        /// </summary>
        /// <param name="m">Windows message.</param>
        protected override void WndProc(ref Message m)
        {
            const int WM_NCACTIVATE = 0x0086;

            // Activate and Deactivate events are not raised by most non-modal windows, so we 
            // handle that here...
            if (m.Msg == WM_NCACTIVATE)
            {
                // A nonzero WParam means the window is becoming active; zero means it is losing
                // activation.
                if (m.WParam != IntPtr.Zero)
                {
                    this.Activated?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    this.Deactivate?.Invoke(this, EventArgs.Empty);
                }
            }

            // If resizing occurs, do not process any other events.
            if (this.InternalProcessResizing(ref m, false))
            {
                // The grip consumed the message, so base processing is skipped.
                return;
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Method to calculate the window region.
        /// </summary>
        private void UpdateRegion()
        {
            // The old region is disposed before it is replaced. A clone is used so the window owns
            // its copy independently of the content.
            if (this.Region != null)
            {
                this.Region.Dispose();
                this.Region = null;
            }

            if (this.Content.Region != null)
            {
                this.Region = this.Content.Region.Clone();
            }
        }

        /// <summary>
        /// Logic to process resizing and normal mouse events.
        /// </summary>
        /// <param name="m">Windows message.</param>
        /// <param name="contentControl">Resizing message was sent to content control.</param>
        /// <returns>Value of windows message event to handle.</returns>
        private bool InternalProcessResizing(ref Message m, bool contentControl)
        {
            // Grip coordinates are taken from the content when the message came through the
            // content listener, otherwise from this window.
            return this._resizeGrip.ProcessResizing(ref m, contentControl, contentControl ? this.Content : this);
        }

        /// <summary>
        /// Provides notification when the PopupWindow has closed.
        /// </summary>
        private void OnClose()
        {
            this.Closed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Keeps drop down window at the front.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void Owner_Activated([NotNull] object sender, [NotNull] EventArgs e)
        {
            NativeMethods.SetWindowPos(this.Handle, NativeMethods.HWND_TOPMOST.Handle, 0, 0, 0, 0, 1563);
        }

        /// <summary>
        /// Puts the drop down window below the owner window so that the owner window can go to the front.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void Owner_Deactivate([NotNull] object sender, [NotNull] EventArgs e)
        {
            NativeMethods.SetWindowPos(this.Handle, NativeMethods.HWND_NOTOPMOST.Handle, 0, 0, 0, 0, 1563);
        }

        /// <summary>
        /// Called when VisibleChanged.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void PopupWindow_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Any hide, through Close or otherwise, raises Closed.
            if (!this.Visible)
            {
                this.OnClose();
            }
        }

        [SecurityCritical]
        private bool ProcessResizing(ref Message m, [CanBeNull] out object /*?*/ toPostListener)
        {
            // Nothing is passed back to the listener.
            toPostListener = null;

            return this.InternalProcessResizing(ref m, true);
        }

        private void RemoveMouseInWindowFilter()
        {
            if (this._mouseInWindowFilter != null)
            {
                Application.RemoveMessageFilter(this._mouseInWindowFilter);
                this._mouseInWindowFilter = null;
            }
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
