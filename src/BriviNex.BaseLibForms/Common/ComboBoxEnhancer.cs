/*
 * Lays out extra child controls, an optional own drop-down button, a hint and a progress bar
 * inside a WinForms ComboBox, shrinking its native edit window to make room for them. The
 * constructor hooks the combo's events and a WindowsMessagesListener. Size, visibility,
 * right-to-left and child-control changes all funnel into SetLayout, which reads the native item
 * and button rectangles, moves the edit window with SetWindowPos and places the controls in
 * _controls side by side. After each WM_PAINT the post listener repaints the freed background and
 * the edit border, while the own drop-down button paints itself with colors read by reflection
 * from non-public ComboBox members. Opening the attached ToolStripDropDownMenu goes through
 * ShowDropDown, and reentrancy flags stop the combo and the button from invalidating each other in
 * a loop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Common.Extensions;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Implements an enhancement of a <b>ComboBox</b>.
    /// </summary>
    internal class ComboBoxEnhancer
    {
        /// <summary>
        /// Default mouse down button back color.
        /// </summary>
        private static readonly Color DefaultMouseDownButtonBackColor = Color.Red;

        /// <summary>
        /// Default mouse over button back color.
        /// </summary>
        private static readonly Color DefaultMouseOverButtonBackColor = Color.Pink;

        /// <summary>
        /// Pixel width of the combo's outer frame; SetLayout insets the edit background by this
        /// amount from the client edges.
        /// </summary>
        private const int ComboBoxBorderWidth = 1;
        /// <summary>
        /// Amount by which the post-paint step grows the edit rectangle on every side before
        /// filling it with EditBorderColor, so the border is a band this many pixels wide around
        /// the edit area.
        /// </summary>
        private const int EditBorderWidth = 1;
        /// <summary>
        /// Raw button rectangle from GetComboBoxInfo, in client coordinates, kept apart from
        /// _dropDownButtonRectangle, which SetLayout may replace with the flat adapter's value.
        /// </summary>
        private Rectangle _badDropDownButtonRectangle;
        /// <summary>
        /// Strip between the edit area and the drop-down button where SetLayout lines up the
        /// controls of _controls, left to right starting at its X.
        /// </summary>
        private Rectangle _buttonsRectangle;

        /// <summary>
        /// List of controls added to <b>ComboBox</b>.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        private readonly List<Control> _controls = new List<Control>();

        /// <summary>
        /// The enhanced combo; set once in the constructor and used by every handler.
        /// </summary>
        private readonly ComboBox _comboBox;
        /// <summary>
        /// Set when any child other than the progress bar is added; SetLayout only reorders the own
        /// drop-down button inside _controls once this is true.
        /// </summary>
        private bool _controlAdded;
        private ToolStripDropDownMenu? _dropDown;
        private Button? _dropDownButton;
        /// <summary>
        /// Reentrancy guard for DropDownButton_Invalidated, because that handler can invalidate the
        /// combo, which in turn invalidates the button again.
        /// </summary>
        private bool _dropDownButtonInvalidating;
        /// <summary>
        /// Drop-down button rectangle used for layout: the raw native rectangle, or the flat
        /// adapter's dropDownRect when reflection finds it.
        /// </summary>
        private Rectangle _dropDownButtonRectangle;
        /// <summary>
        /// True between the menu's Opened and Closed events while an own drop-down button exists;
        /// keeps that button painted as pressed.
        /// </summary>
        private bool _dropDownOpened;
        /// <summary>
        /// Area the post-paint step fills with the combo's BackColor to cover what the native
        /// control drew where the edit window used to be.
        /// </summary>
        private Rectangle _editBackgroundRectangle;
        private Color _editBorderColor;
        /// <summary>
        /// Client rectangle the native edit window is moved to by SetLayout; also the basis for the
        /// border and the progress bar position.
        /// </summary>
        private Rectangle _editRectangle;
        private bool _enhancedDropDownList;

        private string? _hint;
        /// <summary>
        /// True only after SetLayout has read the native combo info with a live handle;
        /// WndProcPostListener paints nothing while it is false.
        /// </summary>
        private bool _isValidInfo;
        private Rectangle _itemRectangle;
        /// <summary>
        /// Set while ComboBox_Invalidated forwards the invalidation to the drop-down button, so the
        /// button's handler does not invalidate the combo back.
        /// </summary>
        private bool _comboBoxInvalidating;
        /// <summary>
        /// Mouse-over state tracked from the combo's own mouse events, compared with the button's
        /// state in DropDownButton_Invalidated.
        /// </summary>
        private bool _mouseOverComboBox;
        /// <summary>
        /// Last mouse-over flag read from the own drop-down button, so changes can be detected
        /// between invalidations.
        /// </summary>
        private bool _mouseOverDropDownButton;
        /// <summary>
        /// Reentrancy guard for SetLayout: moving controls raises SizeChanged and similar events
        /// that call SetLayout again while it is running.
        /// </summary>
        private bool _layoutSetting;
        private Color _mouseDownButtonBackColor = DefaultMouseDownButtonBackColor;
        private Color _mouseOverButtonBackColor = DefaultMouseOverButtonBackColor;
        /// <summary>
        /// Time the menu last became invisible. It starts at construction, so the 500 ms rule also
        /// applies right after the enhancer is created.
        /// </summary>
        private DateTime _lastClosedTimeStamp = DateTime.Now;
        private bool _overlayDropDownButton;
        private ProgressBar? _progressBar;
        private WindowsMessagesListener? _windowsMessagesListener;

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public ComboBoxEnhancer([NotNull] ComboBox comboBox)
        {
            // Every layout-relevant event of the combo is hooked before the message listener is
            // created; the listener receives WndProcPreListener and WndProcPostListener as its two
            // callbacks.
            _comboBox = comboBox;
            comboBox.VisibleChanged += ComboBox_VisibleChanged;
            comboBox.HandleCreated += ComboBox_HandleCreated;
            comboBox.HandleDestroyed += ComboBox_HandleDestroyed;
            comboBox.SizeChanged += ComboBox_SizeChanged;
            comboBox.ClientSizeChanged += ComboBox_ClientSizeChanged;
            comboBox.RightToLeftChanged += ComboBox_RightToLeftChanged;
            comboBox.Disposed += ComboBox_Disposed;
            comboBox.ControlAdded += ComboBox_ControlAdded;
            comboBox.ControlRemoved += ComboBox_ControlRemoved;
            comboBox.Invalidated += ComboBox_Invalidated;
            comboBox.MouseEnter += ComboBox_MouseEnter;
            comboBox.MouseMove += ComboBox_MouseMove;
            comboBox.MouseLeave += ComboBox_MouseLeave;
            comboBox.KeyDown += ComboBox_KeyDown;
            _windowsMessagesListener = new WindowsMessagesListener(comboBox, WndProcPreListener, WndProcPostListener);
        }
        #endregion

        #region Public properties
        /// <summary>
        /// <sub>(work in progress)</sub> A value indicating whether the drop-down button is implemented by using a standard <b>Button control</b>.
        /// </summary>
        [DefaultValue(false)]
        [DisplayName("Own Drop-down Button")]
        public bool OwnDropDownButton
        {
            get => _dropDownButton != null;
            // Only acts when the requested state differs from whether a button exists. An existing
            // button is unhooked, removed and disposed first; removing it raises ControlRemoved,
            // which also drops it from _controls and triggers a new layout.
            set
            {
                if (_dropDownButton != null != value)
                {
                    if (_dropDownButton != null)
                    {
                        _dropDownButton.MouseDown -= DropDownButton_MouseDown;
                        _dropDownButton.Paint -= DropDownButton_Paint;
                        _dropDownButton.Invalidated -= DropDownButton_Invalidated;
                        ComboBox.Controls.Remove(_dropDownButton);
                        _dropDownButton.Dispose();
                        _dropDownButton = null;
                    }

                    if (value)
                    {
                        // _dropDownButton is assigned before Controls.Add, so
                        // ComboBox_ControlAdded can recognise it by reference and leave its flat
                        // styling as set here.
                        _dropDownButton = new Button
                        {
                            Width = 15,
                        };
                        _dropDownButton.FlatStyle = FlatStyle.Flat;
                        _dropDownButton.FlatAppearance.BorderSize = 0;
                        _dropDownButton.FlatAppearance.MouseOverBackColor = _mouseOverButtonBackColor;
                        _dropDownButton.FlatAppearance.MouseDownBackColor = _mouseDownButtonBackColor;
                        _dropDownButton.Paint += DropDownButton_Paint;
                        _dropDownButton.Invalidated += DropDownButton_Invalidated;
                        _dropDownButton.MouseDown += DropDownButton_MouseDown;
                        ComboBox.Controls.Add(_dropDownButton);
                    }
                }
            }
        }

        /// <summary>
        /// Border color of the edit box.
        /// </summary>
        /// <remarks><see cref="Color.Empty"/> means the border color of the ComboBox.</remarks>
        [DefaultValue(typeof(Color), "Empty")]
        [DisplayName("Edit Border Color")]
        public Color EditBorderColor
        {
            get => _editBorderColor;
            // Changing the color invalidates the combo so the next WM_PAINT post-step redraws the
            // border; Color.Empty turns the border painting off.
            set
            {
                if (_editBorderColor != value)
                {
                    _editBorderColor = value;
                    _comboBox.Invalidate();
                }
            }
        }

        /// <summary>
        /// <b>ToolStripDropDownMenu</b> associated with the combobox.
        /// </summary>
        [CanBeNull]
        public ToolStripDropDownMenu? DropDown
        {
            get => _dropDown;
            // Same instance is a no-op; otherwise the old menu's handlers are removed before the
            // new menu is hooked, so at most one menu feeds this enhancer at a time.
            set
            {
                if (!ReferenceEquals(_dropDown, value))
                {
                    if (_dropDown != null)
                    {
                        _dropDown.VisibleChanged -= DropDown_VisibleChanged;
                        _dropDown.Opened -= DropDown_Opened;
                        _dropDown.Closed -= DropDown_Closed;
                    }

                    _dropDown = value;

                    if (_dropDown != null)
                    {
                        _dropDown.VisibleChanged += DropDown_VisibleChanged;
                        _dropDown.Opened += DropDown_Opened;
                        _dropDown.Closed += DropDown_Closed;
                    }
                }
            }
        }

        /// <summary>
        /// <sub>(work in progress)</sub> A value indicating whether enhanced drop-down list is displayed.
        /// </summary>
        [DefaultValue(false)]
        [DisplayName("Enhanced Drop-down List")]
        public bool EnhancedDropDownList
        {
            get => _enhancedDropDownList;
            set
            {
                if (_enhancedDropDownList != value)
                {
                    _enhancedDropDownList = value;
                }
            }
        }

        /// <summary>
        /// <sub>(work in progress)</sub> Hint displayed when edit part of the combobox is empty.
        /// </summary>
        [CanBeNull]
        [DefaultValue(null)]
        [DisplayName("Hint")]
        public string? Hint
        {
            get => _hint;
            // The new hint is pushed to the native edit at once; if the handle does not exist yet,
            // ComboBox_HandleCreated applies it later.
            set
            {
                if (_hint != value)
                {
                    _hint = value;
                    SetHint();
                }
            }
        }

        /// <summary>
        /// Mouse down button back color.
        /// </summary>
        [DefaultValue(typeof(Color), "Red")]
        [DisplayName("Mouse Down Button Back Color")]
        public Color MouseDownButtonBackColor
        {
            get => _mouseDownButtonBackColor;
            // The new color is written to every Button among the combo's child controls, which
            // includes the own drop-down button and any button added by callers.
            set
            {
                if (_mouseDownButtonBackColor != value)
                {
                    _mouseDownButtonBackColor = value;
                    foreach (var control in _comboBox.Controls)
                    {
                        if (control is Button button)
                            button.FlatAppearance.MouseDownBackColor = _mouseDownButtonBackColor;
                    }
                }
            }
        }

        /// <summary>
        /// Mouse over button back color.
        /// </summary>
        [DefaultValue(typeof(Color), "Pink")]
        [DisplayName("Mouse Over Button Back Color")]
        public Color MouseOverButtonBackColor
        {
            get => _mouseOverButtonBackColor;
            // As with the mouse-down color, every Button child of the combo is updated at once.
            set
            {
                if (_mouseOverButtonBackColor != value)
                {
                    _mouseOverButtonBackColor = value;
                    foreach (var control in _comboBox.Controls)
                    {
                        if (control is Button button)
                            button.FlatAppearance.MouseOverBackColor = _mouseOverButtonBackColor;
                    }
                }
            }
        }

        /// <summary>
        /// A value indicating whether the drop-down button is overlaid above the edit part.
        /// </summary>
        [DefaultValue(false)]
        [DisplayName("Overlay Drop-down Button")]
        public bool OverlayDropDownButton
        {
            get => _overlayDropDownButton;
            // Overlaying changes the button geometry, so a full layout pass follows; SetLayout
            // does nothing until the combo has a handle.
            set
            {
                if (_overlayDropDownButton != value)
                {
                    _overlayDropDownButton = value;
                    SetLayout(false);
                }
            }
        }

        /// <summary>
        /// A value indicating whether ProgressBar control will be displayed.
        /// </summary>
        [DefaultValue(false)]
        [DisplayName("Show Progress Bar")]
        public bool ShowProgressBar
        {
            // Reads the progress bar's Visible property, so it is false both when no bar was
            // created and when the bar is hidden.
            get => _progressBar?.Visible ?? false;
            set
            {
                // The bar is created lazily, hidden, on the first request to show it, and is
                // reused afterwards; hiding it only turns it invisible and disabled, it is never
                // removed.
                if (ShowProgressBar != value)
                {
                    if (value)
                    {
                        if (_progressBar == null)
                        {
                            _progressBar = new ProgressBar
                            {
                                Height = 1,
                                Style = ProgressBarStyle.Marquee,
                                Enabled = false,
                                Visible = false,
                            };
                            // Adding the bar raises ControlAdded, but that handler ignores the
                            // progress bar, so it never joins _controls or affects the button
                            // widths.
                            _comboBox.Controls.Add(_progressBar);
                        }

                        // SetProgressBar positions the bar under the edit rectangle before it
                        // becomes visible.
                        SetProgressBar();
                        _progressBar.Visible = true;
                        _progressBar.Enabled = true;
                        _comboBox.Invalidate();
                    }
                    else
                    {
                        if (_progressBar != null)
                        {
                            _progressBar.Visible = false;
                            _progressBar.Enabled = false;
                        }
                    }
                }
            }
        }
        #endregion

        #region Protected properties
        /// <summary>
        /// <b>ComboBox</b> being enhanced.
        /// </summary>
        [NotNull]
        protected ComboBox ComboBox => _comboBox;

        /// <summary>
        /// Drop-down button.
        /// </summary>
        [CanBeNull]
        protected Button? DropDownButton => _dropDownButton;
        #endregion

        #region Protected methods
        /// <summary>
        /// Disposes the instance.
        /// </summary>
        protected virtual void Dispose()
        {
            // Releases the message hook first so no further paint post-step runs, then clears
            // _isValidInfo through SetLayout(true).
            if (_windowsMessagesListener != null)
            {
                _windowsMessagesListener.Dispose();
                _windowsMessagesListener = null;
            }

            SetLayout(true);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Sums the widths of the visible controls in _controls; hidden ones take no space. An
        /// empty list gives 0. The own drop-down button is counted too when it is in the list, for
        /// example 15 + 15 = 30 for that button and one extra button.
        /// </summary>
        private int CalculateButtonsWidth()
        {
            var result = 0;
            foreach (var control in _controls)
            {
                if (control.Visible)
                    result += control.Width;
            }

            return result;
        }
        #endregion

        #region Private event listeners
        // ReSharper disable UnusedParameter.Local
        private void ComboBox_RightToLeftChanged([NotNull] object sender, [NotNull] EventArgs e)
        // ReSharper restore UnusedParameter.Local
        {
            // A right-to-left change swaps which side the native button is on, so the whole layout
            // is redone.
            SetLayout(false);
        }

        // ReSharper disable UnusedParameter.Local
        private void ComboBox_Disposed([NotNull] object sender, [NotNull] EventArgs e)
        // ReSharper restore UnusedParameter.Local
        {
            // Disposing the combo disposes the enhancer too, so the message hook does not outlive
            // the control.
            Dispose();
        }

        // ReSharper disable UnusedParameter.Local
        private void ComboBox_ClientSizeChanged([NotNull] object sender, [NotNull] EventArgs e)
        // ReSharper restore UnusedParameter.Local
        {
            SetLayout(false);
        }

        // ReSharper disable UnusedParameter.Local
        private void ComboBox_ControlRemoved([NotNull] object sender, [NotNull] ControlEventArgs e)
        // ReSharper restore UnusedParameter.Local
        {
            // Only the progress bar is excluded, as in ComboBox_ControlAdded, so both handlers
            // keep _controls matched.
            if (e.Control == null)
                return;
            if (ReferenceEquals(e.Control, _progressBar))
                return;

            // The control is unhooked from the same four events ComboBox_ControlAdded subscribed,
            // and the remaining controls close the gap in the following layout pass.
            _controls.Remove(e.Control);
            e.Control.SizeChanged -= Control_SizeChanged;
            e.Control.VisibleChanged -= Control_VisibleChanged;
            e.Control.MouseEnter -= Control_MouseEnter;
            e.Control.MouseMove -= Control_MouseMove;
            SetLayout(false);
        }

        // ReSharper disable UnusedParameter.Local
        private void ComboBox_ControlAdded([NotNull] object sender, [NotNull] ControlEventArgs e)
        // ReSharper restore UnusedParameter.Local
        {
            // Null controls and the progress bar are skipped; the bar sits under the edit area and
            // must not take space in the buttons strip.
            if (e.Control == null)
                return;
            if (ReferenceEquals(e.Control, _progressBar))
                return;

            _controls.Add(e.Control);
            _controlAdded = true;
            // Only buttons added from outside get the flat look and the current hover and pressed
            // colors; the own drop-down button already got them in OwnDropDownButton.
            if (!ReferenceEquals(e.Control, _dropDownButton))
            {
                if (e.Control is Button button)
                {
                    button.FlatStyle = FlatStyle.Flat;
                    button.FlatAppearance.BorderSize = 0;
                    button.FlatAppearance.MouseOverBackColor = _mouseOverButtonBackColor;
                    button.FlatAppearance.MouseDownBackColor = _mouseDownButtonBackColor;
                }
            }
            // A size or visibility change of any hosted control re-runs the layout, and hovering
            // it sets the combo's internal mouse-over state so the combo keeps its hot look.
            e.Control.SizeChanged += Control_SizeChanged;
            e.Control.VisibleChanged += Control_VisibleChanged;
            e.Control.MouseEnter += Control_MouseEnter;
            e.Control.MouseMove += Control_MouseMove;
            SetLayout(false);
        }

        // ReSharper disable UnusedParameter.Local
        private void ComboBox_Invalidated([NotNull] object sender, [NotNull] InvalidateEventArgs e)
        // ReSharper restore UnusedParameter.Local
        {
            // The flag marks this invalidation as coming from the combo, so
            // DropDownButton_Invalidated does not invalidate the combo again; the finally block
            // clears it even if painting throws.
            try
            {
                _comboBoxInvalidating = true;
                _dropDownButton?.Invalidate();
            }
            finally
            {
                _comboBoxInvalidating = false;
            }
        }

        // ReSharper disable UnusedParameter.Local
        private void ComboBox_KeyDown([NotNull] object sender, [NotNull] KeyEventArgs e)
        // ReSharper restore UnusedParameter.Local
        {
            // Down arrow opens the attached menu; ShowDropDown does nothing when no menu is
            // attached.
            if (e.KeyCode == Keys.Down)
                ShowDropDown();
        }

        // ReSharper disable UnusedParameter.Local
        private void ComboBox_MouseLeave([NotNull] object sender, [NotNull] EventArgs e)
        // ReSharper restore UnusedParameter.Local
        {
            // Only this enhancer's own flag is cleared; the combo's internal MouseIsOver is left
            // as it is.
            _mouseOverComboBox = false;
        }

        // ReSharper disable UnusedParameter.Local
        private void ComboBox_MouseMove([NotNull] object sender, [NotNull] MouseEventArgs e)
        // ReSharper restore UnusedParameter.Local
        {
            _mouseOverComboBox = true;
        }

        // ReSharper disable UnusedParameter.Local
        private void ComboBox_MouseEnter([NotNull] object sender, [NotNull] EventArgs e)
        // ReSharper restore UnusedParameter.Local
        {
            _mouseOverComboBox = true;
        }

        // ReSharper disable UnusedParameter.Local
        private void Control_MouseMove([NotNull] object sender, [NotNull] MouseEventArgs e)
        // ReSharper restore UnusedParameter.Local
        {
            // Moving over a hosted control counts as being over the combo; the second argument
            // avoids an invalidate when the state is already true.
            SetInternalMouseIsOver(true, true);
        }

        // ReSharper disable UnusedParameter.Local
        private void Control_MouseEnter([NotNull] object sender, [NotNull] EventArgs e)
        // ReSharper restore UnusedParameter.Local
        {
            SetInternalMouseIsOver(true, true);
        }

        // ReSharper disable UnusedParameter.Local
        private void Control_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e)
        // ReSharper restore UnusedParameter.Local
        {
            // Showing or hiding a hosted control changes CalculateButtonsWidth, so the edit area
            // is resized.
            SetLayout(false);
        }

        // ReSharper disable UnusedParameter.Local
        private void Control_SizeChanged([NotNull] object sender, [NotNull] EventArgs e)
        // ReSharper restore UnusedParameter.Local
        {
            // A hosted control's new width shifts every control after it and the edit width.
            SetLayout(false);
        }

        // ReSharper disable UnusedParameter.Local
        private void ComboBox_SizeChanged([NotNull] object sender, [NotNull] EventArgs e)
        // ReSharper restore UnusedParameter.Local
        {
            // The native item and button rectangles depend on the combo size, so they are read
            // again.
            SetLayout(false);
        }

        // ReSharper disable UnusedParameter.Local
        private void ComboBox_HandleDestroyed([NotNull] object sender, [NotNull] EventArgs e)
        // ReSharper restore UnusedParameter.Local
        {
            // Without a handle the native rectangles are stale; clearing _isValidInfo stops the
            // paint post-step.
            SetLayout(true);
        }

        // ReSharper disable UnusedParameter.Local
        private void ComboBox_HandleCreated([NotNull] object sender, [NotNull] EventArgs e)
        // ReSharper restore UnusedParameter.Local
        {
            // A new handle means a new native edit window, so it is moved again and gets the hint
            // again, because the cue text lives in the native window.
            SetLayout(false);

            if (!string.IsNullOrEmpty(_hint))
                SetHint();
        }

        // ReSharper disable UnusedParameter.Local
        private void ComboBox_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e)
        // ReSharper restore UnusedParameter.Local
        {
            // Layout is redone when visibility changes; SetLayout itself still requires a created
            // handle.
            SetLayout(false);
        }

        // ReSharper disable UnusedParameter.Local
        private void DropDown_Closed([NotNull] object sender, [NotNull] ToolStripDropDownClosedEventArgs e)
        // ReSharper restore UnusedParameter.Local
        {
            // The pressed state is only tracked when an own drop-down button exists to show it.
            if (_dropDownButton != null)
            {
                _dropDownOpened = false;
                _dropDownButton.SetMouseDownFlag(false);
            }
        }

        // ReSharper disable UnusedParameter.Local
        private void DropDown_Opened([NotNull] object sender, [NotNull] EventArgs e)
        // ReSharper restore UnusedParameter.Local
        {
            // While the menu is open the own button's mouse-down flag stays set, so it is drawn
            // with the pressed colors.
            if (_dropDownButton != null)
            {
                _dropDownOpened = true;
                _dropDownButton.SetMouseDownFlag(true);
            }
        }

        // ReSharper disable UnusedParameter.Local
        private void DropDown_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e)
        // ReSharper restore UnusedParameter.Local
        {
            // Each time the menu becomes invisible the time is stored; the button and the native
            // drop-down notification use it to ignore a request that follows the close within 500
            // ms.
            if (_dropDown != null)
            {
                if (!_dropDown.Visible)
                    _lastClosedTimeStamp = DateTime.Now;
            }
        }

        // ReSharper disable UnusedParameter.Local
        private void DropDownButton_MouseDown([NotNull] object sender, [NotNull] MouseEventArgs e)
        // ReSharper restore UnusedParameter.Local
        {
            // Only a left click with a menu attached opens it. If the menu closed 300 ms ago, 300
            // is not above 500 and the click only closes it; after 600 ms it opens again.
            // BeginInvoke defers the opening until after the mouse-down processing.
            if ((DropDown != null) && (e.Button == MouseButtons.Left))
            {
                var span = DateTime.Now.Subtract(_lastClosedTimeStamp);
                if (span.TotalMilliseconds > 500.0)
                    _comboBox.BeginInvoke(new MethodInvoker(ShowDropDown));
            }
        }

        // ReSharper disable UnusedParameter.Local
        private void DropDownButton_Invalidated([NotNull] object sender, [NotNull] InvalidateEventArgs e)
        // ReSharper restore UnusedParameter.Local
        {
            // Re-entry stops here: SetInternalMouseIsOver below invalidates the combo, whose
            // handler invalidates this button again.
            if (_dropDownButtonInvalidating)
                return;

            if (_dropDownButton == null)
                return;

            try
            {
                _dropDownButtonInvalidating = true;
                // The pressed flag is re-applied on every invalidation while the menu is open.
                if (_dropDownOpened)
                    _dropDownButton.SetMouseDownFlag(true);

                var invalidated = false;
                // Hover sync only happens when the button's own hover flag changed. The combo's
                // internal flag is then set to the button's state when the combo's tracked state
                // differs, when the button is hovered but the combo is not, or when the button
                // lost hover and the cursor is outside the combo.
                var mouseOverButton = _dropDownButton.GetMouseOverFlag();
                if (mouseOverButton != _mouseOverDropDownButton)
                {
                    _mouseOverDropDownButton = mouseOverButton;
                    if ((_mouseOverComboBox != _mouseOverDropDownButton) ||
                        (_mouseOverDropDownButton && !GetInternalMouseIsOver()) ||
                        (!_mouseOverDropDownButton && !MouseInComboBox()))
                    {
                        SetInternalMouseIsOver(_mouseOverDropDownButton, true);
                        invalidated = true;
                    }
                }

                // If the hover sync did not already invalidate the combo, it is invalidated here,
                // except when this call was triggered by the combo's own invalidation, which would
                // otherwise cause a loop.
                if (!invalidated)
                {
                    if (!_comboBoxInvalidating)
                        _comboBox.Invalidate();
                }
            }
            finally
            {
                _dropDownButtonInvalidating = false;
            }
        }

        // ReSharper disable UnusedParameter.Local
        private void DropDownButton_Paint([NotNull] object sender, [NotNull] PaintEventArgs e)
        // ReSharper restore UnusedParameter.Local
        {
            if (_dropDownButton == null)
                return;
            // The button draws its face and arrow over its whole client area, then an outer frame;
            // focused from DrawDropDownButton selects the frame color.
            var rect = _dropDownButton.ClientRectangle;
            DrawDropDownButton(e.Graphics, rect, out var focused, out var inToolStrip);

            // (work in progress)
            var flatComboAdapterType = typeof(ComboBox).GetMethod("CreateFlatComboAdapterInstance",
                BindingFlags.Instance | BindingFlags.NonPublic);
            // A flat combo adapter is created through non-public ComboBox members looked up by
            // name; when any lookup fails, the null chain skips the frame entirely.
            var flatComboAdapter = flatComboAdapterType?.Invoke(_comboBox, Array.Empty<object>());
            var getPopupOuterBorderColor = flatComboAdapter?.GetType().GetMethod("GetPopupOuterBorderColor",
                BindingFlags.NonPublic | BindingFlags.Instance);
            var outerBorderColorObject = getPopupOuterBorderColor?.Invoke(flatComboAdapter, new object[]
            {
                _comboBox, focused // (followed reference source to the T)
            });
            // Only a Color result is drawn. Width and height are reduced by 1 because
            // DrawRectangle covers one pixel beyond them, which keeps the frame inside the button.
            if (outerBorderColorObject is Color outerBorderColor)
            {
                var isDrawnAsSystemPen = false;
                if (outerBorderColor.IsSystemColor)
                {
                    // System colors use the shared system pen, which is not disposed; any other
                    // color uses a new pen disposed after drawing.
                    var systemPen = SystemPens.FromSystemColor(outerBorderColor);
                    if (systemPen != null)
                    {
                        e.Graphics.DrawRectangle(systemPen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                        isDrawnAsSystemPen = true;
                    }
                }

                if (!isDrawnAsSystemPen)
                {
                    using (var pen = new Pen(outerBorderColor))
                    {
                        e.Graphics.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Paints the drop-down button face and arrow into dropDownRect. Outside a ToolStrip it
        /// fills with the control color and draws a centered triangle. Inside one it uses gradient
        /// colors from the non-public professional color table, falling back to a flat fill unless
        /// all seven colors are found. Both out values are set before any early return, so callers
        /// always get them.
        /// </summary>
        [SuppressMessage("Performance", "HAA0601:Value type to reference type conversion causing boxing allocation", Justification = "<Pending>")]
        private void DrawDropDownButton([NotNull] Graphics g, Rectangle dropDownRect, out bool focused, out bool inToolStrip)
        {
            var startColor = Color.Empty;
            var endColor = Color.Empty;
            var highStartColor = Color.Empty;
            var highEndColor = Color.Empty;
            var highPressedStartColor = Color.Empty;
            var highPressedEndColor = Color.Empty;
            var overflowColor = Color.Empty;
            ProfessionalColorTable? ct_pro = null;
            var mouseOver = GetInternalMouseIsOver();
            // The ToolStrip host is found through a public Owner property on the combo's runtime
            // type; a plain ComboBox yields null here.
            var tscomboBox = _comboBox.GetType().GetProperty("Owner")?.GetValue(_comboBox) as ToolStripComboBox;
            inToolStrip = (tscomboBox != null);
            // Focused means the combo or the button holds focus, or either reports the mouse over
            // it.
            focused = _comboBox.ContainsFocus || mouseOver || (_dropDownButton?.ContainsFocus ?? false) ||
                      (_dropDownButton?.GetMouseOverFlag() ?? false);

            if (_dropDownButton == null)
                return;

            if (tscomboBox == null)
            {
                g.FillRectangle(SystemBrushes.Control, dropDownRect);

                Brush brush = _comboBox.Enabled ? SystemBrushes.ControlText : SystemBrushes.ControlDark;
                // The triangle is centered, with odd widths shifted one pixel toward the side away
                // from right-to-left. For width 15 and height 20 at the origin, the center (7, 10)
                // becomes (8, 10) and the points are (6, 9), (11, 9) and (8, 12).
                var point = new Point(dropDownRect.Left + dropDownRect.Width / 2,
                    dropDownRect.Top + dropDownRect.Height / 2);
                if (_comboBox.RightToLeft == RightToLeft.Yes)
                    point.X -= dropDownRect.Width % 2;
                else
                    point.X += dropDownRect.Width % 2;
                var points = new[]
                {
                    new Point(point.X - 2, point.Y - 1),
                    new Point(point.X + 2 + 1, point.Y - 1),
                    new Point(point.X, point.Y + 2),
                };
                g.FillPolygon(brush, points);
                return;
            }

            // Gradients are only looked up for an enabled combo with visual styles; otherwise
            // ct_pro stays null and the plain fill below is used.
            if (_comboBox.Enabled && ToolStripManager.VisualStylesEnabled)
            {
                var flatComboAdapterType = typeof(ComboBox).GetMethod("CreateFlatComboAdapterInstance",
                    BindingFlags.Instance | BindingFlags.NonPublic);
                var flatComboAdapter = flatComboAdapterType?.Invoke(_comboBox, Array.Empty<object>());

                // internal static ProfessionalColorTable GetColorTable(Control context)
                ct_pro = flatComboAdapter?.GetType().GetMethod("GetColorTable",
                    BindingFlags.NonPublic | BindingFlags.Static)?.Invoke(null, new object[] { _comboBox }) as
                    ProfessionalColorTable;
                if (ct_pro != null)
                {
                    var ct = ct_pro.GetType();
                    if (ct.GetProperty("ComboBoxButtonSelectedGradientBegin",
                            BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(ct_pro)
                        is Color cbbSelectedGradientBegin)
                        startColor = cbbSelectedGradientBegin;
                    if (ct.GetProperty("ComboBoxButtonSelectedGradientEnd",
                            BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(ct_pro) is Color
                        cbbSelectedGradientEnd)
                        endColor = cbbSelectedGradientEnd;
                    if (ct.GetProperty("ComboBoxButtonOnOverflow", BindingFlags.NonPublic | BindingFlags.Instance)
                            ?.GetValue(ct_pro) is Color cbbOnOverflow)
                        overflowColor = cbbOnOverflow;
                    if (ct.GetProperty("ComboBoxButtonGradientBegin",
                            BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(ct_pro)
                        is Color cbbGradientBegin)
                        highStartColor = cbbGradientBegin;
                    if (ct.GetProperty("ComboBoxButtonGradientEnd",
                            BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(ct_pro) is Color
                        cbbGradientEnd)
                        highEndColor = cbbGradientEnd;
                    if (ct.GetProperty("ComboBoxButtonPressedGradientBegin",
                            BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(ct_pro)
                        is Color cbbPressedGradientBegin)
                        highPressedStartColor = cbbPressedGradientBegin;
                    if (ct.GetProperty("ComboBoxButtonPressedGradientEnd",
                            BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(ct_pro)
                        is Color cbbPressedGradientEnd)
                        highPressedEndColor = cbbPressedGradientEnd;

                    // A missing color would leave Color.Empty in a gradient, so if any of the
                    // seven is missing the table is dropped and the plain fill is used.
                    if (startColor.IsEmpty || endColor.IsEmpty || overflowColor.IsEmpty || highStartColor.IsEmpty ||
                        highEndColor.IsEmpty || highPressedStartColor.IsEmpty || highPressedEndColor.IsEmpty)
                        ct_pro = null;
                }
            }

            if (ct_pro == null)
            {
                g.FillRectangle(SystemBrushes.Control, dropDownRect);
            }
            else
            {
                // Pressed colors apply while the native list is dropped down or the button's
                // mouse-down flag is set, which also covers an open menu.
                var mouseDown = _dropDownButton.GetMouseDownFlag();
                if (!_comboBox.DroppedDown && !mouseDown)
                {
                    // Unpressed: the selected gradient when focused, the overflow color when the
                    // hosting item sits in the ToolStrip overflow, otherwise the normal gradient.
                    if (focused)
                    {
                        using (Brush brush =
                               new LinearGradientBrush(dropDownRect, startColor, endColor, LinearGradientMode.Vertical))
                        {
                            g.FillRectangle(brush, dropDownRect);
                        }
                    }
                    else if (tscomboBox.IsOnOverflow)
                    {
                        using (var brush = new SolidBrush(overflowColor))
                        {
                            g.FillRectangle(brush, dropDownRect);
                        }
                    }
                    else
                    {
                        using (Brush brush =
                               new LinearGradientBrush(dropDownRect, highStartColor, highEndColor,
                                   LinearGradientMode.Vertical))
                        {
                            g.FillRectangle(brush, dropDownRect);
                        }
                    }
                }
                else
                {
                    using (Brush brush = new LinearGradientBrush(dropDownRect, highPressedStartColor,
                               highPressedEndColor, LinearGradientMode.Vertical))
                    {
                        g.FillRectangle(brush, dropDownRect);
                    }
                }
            }

            System.Drawing.Brush colorBrush;
            if (_comboBox.Enabled)
            {
                // The highlight text color is used only in high contrast with visual styles while
                // the combo has focus or the mouse.
                if (SystemInformation.HighContrast && ((_comboBox.ContainsFocus || mouseOver) &&
                                                       ToolStripManager.VisualStylesEnabled))
                    colorBrush = SystemBrushes.HighlightText;
                else
                    colorBrush = SystemBrushes.ControlText;
            }
            else
            {
                colorBrush = SystemBrushes.GrayText;
            }

            var point2 = new Point(dropDownRect.Left + dropDownRect.Width / 2, dropDownRect.Top + dropDownRect.Height / 2);
            // Here the odd-width shift is always to the right; for width 15, (15 - 1) % 2 is 0, so
            // the apex stays at X = 7.
            point2.X += (dropDownRect.Width - 1) % 2;
            var points2 = new[]
            {
                new Point(point2.X - 2, point2.Y - 1),
                new Point(point2.X + 2 + 1, point2.Y - 1),
                new Point(point2.X, point2.Y + 2),
            };
            g.FillPolygon(colorBrush, points2);
        }

        /// <summary>
        /// Reads the combo's non-public MouseIsOver property by name; a missing property, a
        /// non-bool value or any exception gives false.
        /// </summary>
        private bool GetInternalMouseIsOver()
        {
            try
            {
                // private bool MouseIsOver
                if (_comboBox.GetType().GetProperty("MouseIsOver", BindingFlags.NonPublic | BindingFlags.Instance)
                        ?.GetValue(_comboBox) is bool isOver)
                    return isOver;
            }
            catch
            {
            }

            return false;
        }

        private bool MouseInComboBox()
        {
            // The client rectangle is converted to screen coordinates to compare it with
            // Cursor.Position, which is in screen coordinates.
            return _comboBox.RectangleToScreen(_comboBox.ClientRectangle).Contains(Cursor.Position);
        }

        /// <summary>
        /// Writes the combo's non-public MouseIsOver and invalidates the combo so its border
        /// redraws. With onlyIfNotEqual the current value is read first and nothing happens when it
        /// already matches, avoiding a repaint. Any reflection failure is ignored.
        /// </summary>
        private void SetInternalMouseIsOver(bool mouseOver, bool onlyIfNotEqual)
        {
            try
            {
                if (onlyIfNotEqual)
                {
                    // private bool MouseIsOver
                    if (_comboBox.GetType().GetProperty("MouseIsOver", BindingFlags.NonPublic | BindingFlags.Instance)
                            ?.GetValue(_comboBox) is bool isOver)
                    {
                        if (mouseOver == isOver)
                            return;
                    }
                }

                _comboBox.GetType().GetProperty("MouseIsOver", BindingFlags.NonPublic | BindingFlags.Instance)
                    ?.SetValue(_comboBox, mouseOver);
                _comboBox.Invalidate();
            }
            catch
            {
            }
        }

        private void SetHint()
        {
            // Needs the native edit window, so it only works once the handle exists.
            // GetComboBoxInfo returns that edit window, and EM_SETCUEBANNER passes the hint to it
            // as its cue text; a null hint is sent as well.
            if (_comboBox.IsHandleCreated)
            {
                var info = new NativeMethods.COMBOBOXINFO();
                info.cbSize = Marshal.SizeOf(info);
                NativeMethods.GetComboBoxInfo(_comboBox.Handle, ref info);
                NativeMethods.SendMessage(info.hwndEdit, NativeMethods.EM_SETCUEBANNER, IntPtr.Zero, _hint);
            }
        }

        /// <summary>
        /// With destroy false and a live handle, reads the native geometry, derives the edit,
        /// background and buttons rectangles, moves the edit window and places each control.
        /// Otherwise it only clears _isValidInfo. A call made while a layout is already running
        /// returns at once.
        /// </summary>
        private void SetLayout(bool destroy)
        {
            if ((!destroy) && _comboBox.IsHandleCreated)
            {
                if (_layoutSetting)
                    return;
                try
                {
                    _layoutSetting = true;
                    var info = new NativeMethods.COMBOBOXINFO();
                    info.cbSize = Marshal.SizeOf(info);
                    NativeMethods.GetComboBoxInfo(_comboBox.Handle, ref info);

                    _isValidInfo = true;
                    // rcItem and rcButton are native left/top/right/bottom rectangles and are
                    // converted to X, Y, Width, Height.
                    _itemRectangle = new Rectangle(info.rcItem.left, info.rcItem.top, info.rcItem.right - info.rcItem.left,
                        info.rcItem.bottom - info.rcItem.top);
                    _badDropDownButtonRectangle = new Rectangle(info.rcButton.left, info.rcButton.top, info.rcButton.right - info.rcButton.left,
                        info.rcButton.bottom - info.rcButton.top);
                    // a kluge to get around Windows returning a bad result
                    _dropDownButtonRectangle = _badDropDownButtonRectangle;
                    // The gap between the item and the button is measured on whichever side the
                    // button is. For an item spanning 3 to 103 and a button at 105, the gap is 105
                    // - 103 = 2.
                    var borderWidth = (_itemRectangle.X < _dropDownButtonRectangle.X)
                        ? _dropDownButtonRectangle.X - _itemRectangle.Right
                        : _itemRectangle.X - _dropDownButtonRectangle.Right;

                    var flatComboAdapterType = typeof(ComboBox).GetMethod("CreateFlatComboAdapterInstance",
                        BindingFlags.Instance | BindingFlags.NonPublic);
                    var flatComboAdapter = flatComboAdapterType?.Invoke(_comboBox, Array.Empty<object>());
                    // When reflection finds the adapter's dropDownRect, it replaces the native
                    // button rectangle; otherwise the native value stays.
                    var tmpRect = flatComboAdapter?.GetFieldValueOrNull67("dropDownRect");
                    if (tmpRect is Rectangle rect)
                        _dropDownButtonRectangle = rect;
                    //other assumptions
                    var isLeftToRightDropDown = _itemRectangle.X < _dropDownButtonRectangle.X;

                    // readjust drop down button width if overlaying
                    if ((_dropDownButton != null) && _overlayDropDownButton)
                        _dropDownButton.Width = _dropDownButtonRectangle.Width + 1;

                    // When overlaying, the reserved button area has zero width, and in
                    // left-to-right it moves past the button. A button at X 105 and width 17
                    // becomes X 123, width 0, so the edit can extend over the native button.
                    var dropDownButtonRectangle = _dropDownButtonRectangle with
                    {
                        X = _dropDownButtonRectangle.X +
                            (_overlayDropDownButton && isLeftToRightDropDown ? _dropDownButtonRectangle.Width + 1 : 0),
                        Width = _overlayDropDownButton ? 0 : _dropDownButtonRectangle.Width,
                    };

                    // The own drop-down button is kept at the end of the list in left-to-right and
                    // at the start in right-to-left, so it stays next to the native button
                    // position.
                    if (_controlAdded && (_dropDownButton != null) && (_controls.Count > 1))
                    {
                        _controls.Remove(_dropDownButton);
                        if (isLeftToRightDropDown)
                            _controls.Add(_dropDownButton);
                        else
                            _controls.Insert(0, _dropDownButton);
                    }

                    var buttonsWidth = CalculateButtonsWidth();

                    // Left-to-right example: item X 3, button X 105, gap 2, buttons 30: edit X 3,
                    // width 105 - 30 - 2 - 3 = 70. In right-to-left the edit starts after the
                    // button, the buttons and the gap, and ends at the item's right edge.
                    var editX = isLeftToRightDropDown
                        ? _itemRectangle.X
                        : dropDownButtonRectangle.Right + buttonsWidth + borderWidth;
                    _editRectangle = _itemRectangle with
                    {
                        X = editX,
                        Width = isLeftToRightDropDown
                            ? dropDownButtonRectangle.X - buttonsWidth - borderWidth - editX
                            : _itemRectangle.Right - editX,
                    };

                    // The background spans from the frame to the button, minus the buttons strip;
                    // for the example, X 1 and width 105 - 1 - 30 = 74.
                    var editBackgroundLeft = isLeftToRightDropDown
                        ? ComboBoxBorderWidth
                        : dropDownButtonRectangle.Right - ComboBoxBorderWidth;
                    var editBackgroundY = ComboBoxBorderWidth;
                    var editBackgroundRight = isLeftToRightDropDown
                        ? dropDownButtonRectangle.X
                        : _comboBox.ClientRectangle.Width - 1;
                    var editBackgroundHeight = _comboBox.ClientRectangle.Height - 1 - ComboBoxBorderWidth;
                    _editBackgroundRectangle = new Rectangle(
                        isLeftToRightDropDown ? editBackgroundLeft : editBackgroundLeft + buttonsWidth,
                        editBackgroundY,
                        editBackgroundRight - editBackgroundLeft - buttonsWidth,
                        editBackgroundHeight);

                    // In left-to-right the strip starts after the edit and the gap: 73 + 2 = 75,
                    // with width 30, ending at the button X of 105.
                    _buttonsRectangle = new Rectangle(
                        isLeftToRightDropDown
                            ? _editRectangle.Right + borderWidth
                            : editBackgroundLeft,
                        editBackgroundY,
                        buttonsWidth,
                        editBackgroundHeight);

                    // The native edit window is moved and resized to _editRectangle without
                    // changing its Z order.
                    NativeMethods.SetWindowPos(info.hwndEdit, IntPtr.Zero, _editRectangle.X, _editRectangle.Y, _editRectangle.Width,
                        _editRectangle.Height, NativeMethods.SWP_NOZORDER);

                    // Controls are placed left to right from the strip's start; hidden ones keep
                    // their place but do not advance the position, so a 15-pixel pair lands at 75
                    // and 90.
                    var point = _buttonsRectangle.Location;
                    foreach (var control in _controls)
                    {
                        if (ReferenceEquals(control, _dropDownButton))
                        {
                            // The own drop-down button takes the full client height; other
                            // controls get the strip height, and labels also get a matching
                            // minimum height.
                            control.Location = new Point(point.X, _comboBox.ClientRectangle.Y);
                            control.Height = _comboBox.ClientRectangle.Height;
                        }
                        else
                        {
                            control.Location = point;
                            control.Height = _buttonsRectangle.Height;
                            if (control is Label label)
                            {
                                var size = label.MinimumSize;
                                size.Height = _buttonsRectangle.Height;
                                label.MinimumSize = size;
                            }
                        }

                        if (control.Visible)
                            point.X += control.Width;
                    }

                    // The progress bar follows the new edit rectangle, and the combo is repainted
                    // so the post-paint step uses the new rectangles.
                    SetProgressBar();
                    _comboBox.Invalidate();
                }
                finally
                {
                    // Always cleared, even if a native call throws, so later events can lay out
                    // again.
                    _layoutSetting = false;
                }
            }
            else
            {
                // Covers both destroy calls and calls made without a handle.
                _isValidInfo = false;
            }
        }

        private void SetProgressBar()
        {
            if (_progressBar == null)
                return;

            // Places the bar right under the edit rectangle, two pixels high and exactly as wide
            // as the edit area; it does nothing before the bar exists.
            _progressBar.Location = new Point(_editRectangle.X, _editRectangle.Bottom);
            _progressBar.Height = 2;
            _progressBar.Width = _editRectangle.Width;
        }

        private void ShowDropDown()
        {
            // An empty menu gets one blank item first, so it always has an item to show; the menu
            // then opens for the combo.
            if ((_dropDown != null) && (_dropDown.Items.Count == 0))
                _dropDown.Items.Add(new ToolStripMenuItem(""));
            _dropDown?.Show(_comboBox);
        }

        /// <summary>
        /// Runs before the combo handles each message. It returns true only for message 0x2111
        /// whose WParam high word is CBN_DROPDOWN while a menu is attached, after opening the menu
        /// through BeginInvoke unless the last close was 500 ms or less ago. Every other message
        /// returns false, and toPostListener is always null.
        /// </summary>
        private bool WndProcPreListener(ref Message m, [CanBeNull] out object? toPostListener)
        {
            toPostListener = null;
            if ((m.Msg == 0x2111) && (NativeMethods.HIWORD(m.WParam) == NativeMethods.CBN_DROPDOWN) && (_dropDown != null))
            {
                var span = DateTime.Now.Subtract(_lastClosedTimeStamp);
                if (span.TotalMilliseconds > 500.0)
                    _comboBox.BeginInvoke(new MethodInvoker(ShowDropDown));

                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs after the combo has handled each message. On WM_PAINT with valid layout info, it
        /// covers the area the edit window left with the combo's BackColor, then, when a border
        /// color is set, fills the edit rectangle grown by EditBorderWidth on every side with that
        /// color. The Graphics and brushes are disposed after each paint.
        /// </summary>
        private void WndProcPostListener(ref Message m, [CanBeNull] object? toPostListener)
        {
            if ((m.Msg == NativeMethods.WM_PAINT) && _isValidInfo)
            {
                using (var graphics = _comboBox.CreateGraphics())
                {
                    using (var backgroundBrush = new SolidBrush(_comboBox.BackColor))
                    {
                        graphics.FillRectangle(backgroundBrush, _editBackgroundRectangle);
                    }

                    if (!_editBorderColor.IsEmpty)
                    {
                        var rect = _editRectangle;
                        rect.Inflate(EditBorderWidth, EditBorderWidth);
                        using (var borderBrush = new SolidBrush(_editBorderColor))
                        {
                            graphics.FillRectangle(borderBrush, rect);
                        }
                    }
                }
            }
        }

        #endregion

        #region Object invariant
        /// <summary>
        /// Object invariant.
        /// </summary>
        [UsedImplicitly]
        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
        }
        #endregion
    }
}
