/*
 * Hosts a supplied control in a small fixed-border window and positions it next to a given screen
 * rectangle. The constructor sizes the window with CalculateSize, then places it with
 * CalculatePosition, which may shrink that size to fit the screen's working area. An optional
 * strip of panels lets the user resize the window by dragging. The three mouse handlers of each
 * panel share _previousMouseLocation: MouseDown records the start, MouseMove applies deltas
 * through ResizeByMouse, and MouseUp clears it. The window closes on Escape, on a click of the
 * link label (which sets CreateInstanceLinkLabelPressed), or when message 0x86 arrives with a zero
 * WParam.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Forms.Common
{
    internal class UITypeEditorForm : Form
    {
        [CanBeNull]
        private Control _control;
        [CanBeNull]
        private IContainer components;
        [NotNull]
        private Panel resizePanel;
        [NotNull]
        private Panel diagonalResizePanel;
        [NotNull]
        private Panel horizontalResizePanel;
        [NotNull]
        private LinkLabel createInstanceLinkLabel;
        /// <summary>
        /// Screen coordinates of the last drag point; Point.Empty means no drag is in progress.
        /// </summary>
        private Point _previousMouseLocation = Point.Empty;

        public UITypeEditorForm([NotNull] Control control, bool isResizable, Rectangle relatedControlRectangle,
            [CanBeNull] string instanceCreationText)
        {
            InitializeComponent();

            // Both handles are created before measuring. The form's own handle is also needed
            // later by BeginInvoke in WndProc.
            if (!control.IsHandleCreated)
                control.CreateControl();

            if (!IsHandleCreated)
                CreateHandle();

            // The border size is the gap between outer and client size. For example, a 200x150
            // control with a 2x2 border and no strip or label gives 202x152.
            var size = CalculateSize(control, isResizable ? resizePanel.Height : 0,
                string.IsNullOrEmpty(instanceCreationText) ? 0 : createInstanceLinkLabel.Height,
                relatedControlRectangle, new Size(Width - ClientSize.Width, Height - ClientSize.Height));

            // The size is passed by ref because the position step can narrow or shorten it. An
            // empty point means there is no related rectangle, so the default start position is
            // kept.
            var point = CalculatePosition(relatedControlRectangle, ref size);
            if (!point.IsEmpty)
            {
                StartPosition = FormStartPosition.Manual;
                Left = point.X;
                Top = point.Y;
            }

            _control = control;
            // A Form must stop being top-level before it can be added to another control's
            // Controls; otherwise WinForms throws.
            var form = control as Form;
            if (form != null)
                form.TopLevel = false;
            Controls.Add(control);
            form?.Show();

            if (isResizable)
            {
                control.Dock = DockStyle.Fill;
                control.BringToFront();

                // If the window was placed above the related rectangle, the resize strip moves to
                // the top edge and the grip image and cursor flip to match.
                if (!relatedControlRectangle.IsEmpty && point.Y < relatedControlRectangle.Y)
                {
                    horizontalResizePanel.Dock = DockStyle.Top;
                    diagonalResizePanel.Cursor = Cursors.SizeNWSE;
                    diagonalResizePanel.BackgroundImage = Resource1.ResizeLeftUp;
                    resizePanel.Dock = DockStyle.Top;
                }
                else
                    diagonalResizePanel.BackgroundImage = Resource1.ResizeLeftDown;

                resizePanel.Visible = true;
            }

            if (!string.IsNullOrEmpty(instanceCreationText))
            {
                createInstanceLinkLabel.Text = instanceCreationText;
                createInstanceLinkLabel.Visible = true;
            }

            Width = size.Width;
            Height = size.Height;
        }

        public bool CreateInstanceLinkLabelPressed { get; private set; }

        public void RemoveControl()
        {
            if (_control != null)
            {
                Controls.Remove(_control);
                _control = null;
            }
        }

        protected override void WndProc(ref Message m)
        {
            // Close is deferred with BeginInvoke so it runs after this message has been passed to
            // base.WndProc.
            if (m.Msg == 0x86)
                if (m.WParam.ToInt32() == 0)
                    BeginInvoke(new Action(Close));
            base.WndProc(ref m);
        }

        /// <summary>
        /// Only width is clamped to the control's MaximumSize and MinimumSize, by comparing client
        /// width (width minus border). Height is never clamped. For example, a 100-wide control
        /// with border 2, a resize strip and a 300-wide related rectangle becomes 300; a maximum
        /// width of 250 then makes it 252.
        /// </summary>
        public static Size CalculateSize([NotNull] Control control, int resizePanelHeight, int addHeight,
            Rectangle relatedControlRectangle, Size borderSize)
        {
            var width = control.Width + borderSize.Width;
            var height = control.Height + addHeight + borderSize.Height;
            if (resizePanelHeight > 0)
            {
                if (!relatedControlRectangle.IsEmpty && relatedControlRectangle.Width > width)
                    width = relatedControlRectangle.Width;
                height += resizePanelHeight;
            }

            var maximumSize = control.MaximumSize;
            if (!maximumSize.IsEmpty && maximumSize.Width > 0)
            {
                var maxWidth = width - borderSize.Width;
                maximumSize = control.MaximumSize;
                if (maxWidth > maximumSize.Width)
                {
                    maximumSize = control.MaximumSize;
                    width = maximumSize.Width + borderSize.Width;
                }
            }

            maximumSize = control.MinimumSize;
            if (!maximumSize.IsEmpty && maximumSize.Width > 0)
            {
                var minWidth = width - borderSize.Width;
                maximumSize = control.MinimumSize;
                if (minWidth < maximumSize.Width)
                {
                    maximumSize = control.MinimumSize;
                    width = maximumSize.Width + borderSize.Width;
                }
            }

            return new Size(width, height);
        }

        /// <summary>
        /// Right-aligns the window with the related rectangle and puts it just below. If it does
        /// not fit below, it flips above. If it fits on neither side, it takes the larger side and
        /// cuts the height to fit. For example, with a working area from Y 0 to 1000, a rectangle
        /// spanning 900 to 920 and a height of 200: 920+200 &gt; 1000, so top becomes 700.
        /// </summary>
        public static Point CalculatePosition(Rectangle relatedControlRectangle, ref Size size)
        {
            if (relatedControlRectangle.IsEmpty)
                return Point.Empty;

            var left = relatedControlRectangle.Right - size.Width;
            var top = relatedControlRectangle.Bottom;

            var wa = Screen.GetWorkingArea(relatedControlRectangle);

            if (left + size.Width > wa.Right)
                left = wa.Right - size.Width;
            if (left < wa.X)
                left = wa.X;

            // This is still true after clamping only when the window is wider than the working
            // area, so the width shrinks to the full working-area width.
            if (left + size.Width > wa.Right)
                size.Width = wa.Width;

            if (top + size.Height > wa.Bottom)
            {
                top = relatedControlRectangle.Top - size.Height;
                if (top < wa.Y)
                    if (relatedControlRectangle.Top - wa.Y > wa.Bottom - relatedControlRectangle.Bottom)
                    {
                        top = wa.Y;
                        size.Height = relatedControlRectangle.Top - wa.Y;
                    }
                    else
                    {
                        top = relatedControlRectangle.Bottom;
                        size.Height = wa.Bottom - relatedControlRectangle.Bottom;
                    }
            }

            return new Point(left, top);
        }

        private void diagonalResizePanel_MouseDown([NotNull] object sender, [NotNull] MouseEventArgs e)
        {
            _previousMouseLocation = MousePosition;
        }

        private void diagonalResizePanel_MouseUp([NotNull] object sender, [NotNull] MouseEventArgs e)
        {
            _previousMouseLocation = Point.Empty;
        }

        private void diagonalResizePanel_MouseMove([NotNull] object sender, [NotNull] MouseEventArgs e)
        {
            ResizeByMouse(e, true, resizePanel.Dock == DockStyle.Top);
        }

        /// <summary>
        /// Deltas are taken from screen MousePosition, not e.Location, because moving the window
        /// shifts the panel under the cursor.
        /// </summary>
        private void ResizeByMouse([NotNull] MouseEventArgs e, bool left, bool top)
        {
            if (e.Button == MouseButtons.Left)
            {
                // A reading at the panel's own origin is skipped without updating the stored
                // point.
                if (e.Location.IsEmpty)
                    return;

                var newMousePos = MousePosition;

                if (!_previousMouseLocation.IsEmpty)
                {
                    var offset = new Point(newMousePos.X - _previousMouseLocation.X,
                        newMousePos.Y - _previousMouseLocation.Y);

                    // With the strip on top, dragging up grows the window upward. Top moves only
                    // if Height actually changed, so a clamped size does not make the window
                    // drift.
                    if (top)
                    {
                        var height = Height;
                        Height -= offset.Y;
                        if (height != Height)
                            Top += offset.Y;
                    }
                    else
                        Height += offset.Y;

                    // Only the diagonal grip passes left=true. It sits on the left edge, so
                    // dragging left widens the window and moves Left the same way.
                    if (left)
                    {
                        var width = Width;
                        Width -= offset.X;
                        if (width != Width)
                            Left += offset.X;
                    }
                }

                _previousMouseLocation = newMousePos;
            }
            else
                _previousMouseLocation = Point.Empty;
        }

        private void horizontalResizePanel_MouseDown([NotNull] object sender, [NotNull] MouseEventArgs e)
        {
            _previousMouseLocation = MousePosition;
        }

        private void horizontalResizePanel_MouseUp([NotNull] object sender, [NotNull] MouseEventArgs e)
        {
            _previousMouseLocation = Point.Empty;
        }

        private void horizontalResizePanel_MouseMove([NotNull] object sender, [NotNull] MouseEventArgs e)
        {
            ResizeByMouse(e, false, resizePanel.Dock == DockStyle.Top);
        }

        private void createInstanceLinkLabel_LinkClicked([NotNull] object sender,
            [NotNull] LinkLabelLinkClickedEventArgs e)
        {
            CreateInstanceLinkLabelPressed = true;
            Close();
        }

        /// <summary>
        /// Only a bare Escape is handled here; it closes the window with DialogResult.Cancel.
        /// Escape with modifiers and all other keys go to the base handling.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (ModifierKeys == Keys.None)
                if (keyData == Keys.Escape)
                {
                    DialogResult = DialogResult.Cancel;
                    Close();
                    return true;
                }

            return base.ProcessDialogKey(keyData);
        }


        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                components?.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            resizePanel = new Panel();
            horizontalResizePanel = new Panel();
            diagonalResizePanel = new Panel();
            createInstanceLinkLabel = new LinkLabel();
            resizePanel.SuspendLayout();
            SuspendLayout();

            resizePanel.BackColor = SystemColors.Window;
            resizePanel.Controls.Add(horizontalResizePanel);
            resizePanel.Controls.Add(diagonalResizePanel);
            resizePanel.Dock = DockStyle.Bottom;
            resizePanel.Location = new Point(0, 214);
            resizePanel.Name = "resizePanel";
            resizePanel.Size = new Size(252, 16);
            resizePanel.TabIndex = 0;
            resizePanel.Visible = false;

            horizontalResizePanel.Cursor = Cursors.SizeNS;
            horizontalResizePanel.Dock = DockStyle.Bottom;
            horizontalResizePanel.Location = new Point(16, 13);
            horizontalResizePanel.Name = "horizontalResizePanel";
            horizontalResizePanel.Size = new Size(236, 3);
            horizontalResizePanel.TabIndex = 0;
            horizontalResizePanel.MouseDown += horizontalResizePanel_MouseDown;
            horizontalResizePanel.MouseMove += horizontalResizePanel_MouseMove;
            horizontalResizePanel.MouseUp += horizontalResizePanel_MouseUp;

            diagonalResizePanel.Cursor = Cursors.SizeNESW;
            diagonalResizePanel.Dock = DockStyle.Left;
            diagonalResizePanel.Location = new Point(0, 0);
            diagonalResizePanel.Name = "diagonalResizePanel";
            diagonalResizePanel.Size = new Size(16, 16);
            diagonalResizePanel.TabIndex = 2;
            diagonalResizePanel.MouseDown += diagonalResizePanel_MouseDown;
            diagonalResizePanel.MouseMove += diagonalResizePanel_MouseMove;
            diagonalResizePanel.MouseUp += diagonalResizePanel_MouseUp;

            createInstanceLinkLabel.AutoSize = true;
            createInstanceLinkLabel.Dock = DockStyle.Bottom;
            createInstanceLinkLabel.Location = new Point(0, 201);
            createInstanceLinkLabel.Name = "createInstanceLinkLabel";
            createInstanceLinkLabel.Size = new Size(0, 13);
            createInstanceLinkLabel.TabIndex = 1;
            createInstanceLinkLabel.Visible = false;
            createInstanceLinkLabel.LinkClicked += createInstanceLinkLabel_LinkClicked;

            AutoScaleDimensions = new SizeF(6, 13);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(252, 230);
            ControlBox = false;
            Controls.Add(createInstanceLinkLabel);
            Controls.Add(resizePanel);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "UITypeEditorForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            resizePanel.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    } // class UITypeEditorForm
} // namespace BriviNex.BaseLib.Forms.Common
