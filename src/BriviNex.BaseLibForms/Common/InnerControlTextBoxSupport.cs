/*
 * Hosts buttons as child controls inside a TextBox, pins them to its left or right edge and
 * narrows the text area so typing stays clear of them. The constructor subscribes to the TextBox's
 * control, handle and size events. ControlAdded also hooks each child's size and visibility
 * events, so any of these changes reruns LayoutChanged. LayoutChanged sets each visible child's
 * height and position and then sends EM_SETMARGINS with the total widths on each side.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;


namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Support for adding inner buttons and controls to a TextBox.
    /// </summary>
    internal class InnerControlTextBoxSupport
    {
        // Win32 EM_SETMARGINS flag selecting the left margin.
        private const int EcLeftMargin = 0x0001;
        /// <summary>
        /// Re-entrancy guard: LayoutChanged sets child Height and Location, which raise
        /// SizeChanged, and that would call LayoutChanged again.
        /// </summary>
        private bool _layoutChanging;
        [NotNull]
        private readonly TextBox _textBox;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="textBox">The hosting TextBox.</param>
        public InnerControlTextBoxSupport([NotNull] TextBox textBox)
        {
            _textBox = textBox;
            // Hooked before any button is added, so the Add methods below trigger ControlAdded and
            // get their child events wired up.
            _textBox.ControlAdded += TextBox_ControlAdded;
            _textBox.ControlRemoved += TextBox_ControlRemoved;
            _textBox.HandleCreated += TextBox_HandleCreated;
            _textBox.SizeChanged += TextBox_SizeChanged;
        }

        [NotNull]
        public ListButton AddButton(int width, bool visible, AnchorStyles leftOrRight)
        {
            var button = new ListButton()
            {
                Visible = visible,
                Width = width,
                FlatStyle = FlatStyle.Flat,
            };
            button.FlatAppearance.BorderSize = 0;
            button.AutoSize = false;
            button.Anchor = leftOrRight;
            button.Padding = new Padding(0);
            button.Margin = new Padding(0);
            // Keeps the button's background matching the TextBox while enabled and uses the system
            // control colour while disabled.
            _textBox.EnabledChanged += (_, _) =>
                button.BackColor = _textBox.Enabled ? _textBox.BackColor : SystemColors.Control;
            _textBox.Controls.Add(button);
            return button;
        }

        [NotNull]
        public ListButton AddListButton(int width, bool visible, AnchorStyles leftOrRight)
        {
            var button = new ListButton()
            {
                Visible = visible,
                Width = width,
                FlatStyle = FlatStyle.Flat,
            };
            button.FlatAppearance.BorderSize = 0;
            button.AutoSize = false;
            button.Anchor = leftOrRight;
            button.Padding = new Padding(0);
            button.Margin = new Padding(0);
            button.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // Unlike AddButton, this button keeps the control colour whatever the TextBox's
            // enabled state is.
            button.BackColor = SystemColors.Control;
            _textBox.Controls.Add(button);
            return button;
        }

        [NotNull]
        public Button AddDropDownButton(int width, bool visible, AnchorStyles leftOrRight)
        {
            var button = new Button()
            {
                Anchor = leftOrRight,
                AutoSize = false,
                Width = width,
                Cursor = Cursors.Arrow,
                Margin = new Padding(0),
                FlatStyle = FlatStyle.Flat,
            };
            button.FlatAppearance.BorderSize = 0;
            // The drop-down look comes entirely from this custom paint handler: a separator line
            // plus an arrow.
            button.Paint += DropDownButton_Paint;
            button.Visible = visible;
            _textBox.Controls.Add(button);
            return button;
        }

        private void DropDownButton_Paint([NotNull] object sender, [NotNull] PaintEventArgs e)
        {
            if (sender is Button button)
            {
                using (var pen = new Pen(Color.Black))
                {
                    // The separator is drawn on the side facing the text: the left edge for a
                    // right-anchored button, the right edge for a left-anchored one. Any other
                    // anchor value draws no line.
                    switch (button.Anchor)
                    {
                        case AnchorStyles.Right:
                            e.Graphics.DrawLine(pen, e.ClipRectangle.Left, e.ClipRectangle.Top, e.ClipRectangle.Left, e.ClipRectangle.Bottom);
                            break;
                        case AnchorStyles.Left:
                            e.Graphics.DrawLine(pen, e.ClipRectangle.Right, e.ClipRectangle.Top, e.ClipRectangle.Right, e.ClipRectangle.Bottom);
                            break;
                    }
                }
            }

            // The arrow is drawn even if the sender is not a Button.
            ListButton.DrawArrow(e.Graphics, e.ClipRectangle);
        }

        private void TextBox_HandleCreated([NotNull] object sender, [NotNull] EventArgs e)
        {
            LayoutChanged();
        }

        private void TextBox_ControlRemoved([NotNull] object sender, [NotNull] ControlEventArgs e)
        {
            var control = e.Control;
            if (control != null)
            {
                // Unhooked so that later size or visibility changes of a removed control no longer
                // relayout this TextBox.
                control.SizeChanged -= Control_SizeChanged;
                control.VisibleChanged -= Control_VisibleChanged;
            }
            LayoutChanged();
        }

        private void TextBox_ControlAdded([NotNull] object sender, [NotNull] ControlEventArgs e)
        {
            var control = e.Control;
            if (control != null)
            {
                control.SizeChanged += Control_SizeChanged;
                control.VisibleChanged += Control_VisibleChanged;
            }
            LayoutChanged();
        }

        private void TextBox_SizeChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            LayoutChanged();
        }

        private void Control_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            LayoutChanged();
        }

        private void Control_SizeChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            LayoutChanged();
        }

        private void LayoutChanged()
        {
            if (_layoutChanging)
                return;
            // SendMessage needs a window handle; TextBox_HandleCreated reruns the layout once one
            // exists.
            if (!_textBox.IsHandleCreated)
                return;

            try
            {
                _layoutChanging = true;
                var leftWidth = 0;
                var rightWidth = 0;
                var height = _textBox.Height;

                // By default, the height of the TextBox control does not include area for borders.
                // We want to use all the height, so that mouse handling works for our controls.
                var borderHeight = (_textBox.Height - _textBox.ClientSize.Height) / 2;
                // Moves children one pixel further up, on top of the border offset.
                const int verticalCorrection = -1;

                foreach (Control control in _textBox.Controls)
                {
                    if (!control.Visible)
                        continue;
                    // Only controls anchored exactly Left or exactly Right are placed and counted
                    // in the margins; combined anchors such as Left|Top are left untouched.
                    switch (control.Anchor)
                    {
                        case AnchorStyles.Left:
                            control.Height = height;
                            // Left controls stack from x = 0 outward; the negative y moves them up
                            // over the top border area.
                            control.Location = new Point(leftWidth, -borderHeight + verticalCorrection);
                            leftWidth += control.Width;
                            break;
                        case AnchorStyles.Right:
                            control.Height = height;
                            // Width is added before positioning, so the first right control sits
                            // at the edge. With TextBox width 200, borderHeight 2 and a 20-pixel
                            // button, x = 200 - 20 - 2 - 2 = 176; a second 20-pixel button goes to
                            // 156.
                            rightWidth += control.Width;
                            control.Location = new Point(_textBox.Width - rightWidth - borderHeight - 2, -borderHeight + verticalCorrection);
                            break;
                    }
                }
                // EM_SETMARGINS reads the left margin from the low word and the right margin from
                // the high word of lParam, so typed text stays clear of the buttons on both sides.
                NativeMethods.SendMessage(_textBox.Handle, NativeMethods.EM_SETMARGINS,
                    (IntPtr)(NativeMethods.EC_RIGHTMARGIN | EcLeftMargin), (IntPtr)((rightWidth << 16) | (leftWidth & 0xFFFF)));
            }
            finally
            {
                // Runs even if layout throws, so the guard never stays set and blocks later
                // layouts.
                _layoutChanging = false;
            }
        }
    }
}
