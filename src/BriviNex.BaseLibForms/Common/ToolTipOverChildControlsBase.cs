/*
 * Shows a ToolTip's text over registered controls by tracking the pointer itself, while the
 * ToolTip's own popups for those controls are cancelled in the Popup handler. The static
 * ShowToolTipOverChildControlsFor overloads find or create the one instance kept per ToolTip in a
 * static list, then register controls, optionally walking child collections through ControlFilter.
 * A MessageFilter is installed only while some registered control is visible. It turns mouse, key
 * and activation messages into calls that pick the control under the pointer and start the show
 * timer with InitialDelay or ReshowDelay. The text is then shown and the hide timer started with
 * AutoPopDelay. Disposing the ToolTip disposes the matching instance.
 */
namespace BriviNex.BaseLib.Forms.Common
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Security;
    using System.Windows.Forms;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Testing;

    /// <summary>
    /// Mouse moves are handled by looking at _currentMonitoredControl, _isDisplayed and
    /// _wasDisplayedForCurrentControl together. From these the code decides whether to start the
    /// show timer, show the text at once, or do nothing.
    /// </summary>
    internal class ToolTipOverChildControlsBase : IDisposable
    {
        /// <summary>
        /// Last seen ToolTip.Active value, so OnActivateMessage reacts only when it changes.
        /// </summary>
        private bool _previousActive;
        [NotNull]
        private readonly ToolTip _toolTip;
        private bool _toolTipDisposed;
        /// <summary>
        /// True only while Show is inside ToolTip.Show, so ToolTip_Popup lets that popup through
        /// instead of cancelling it.
        /// </summary>
        private bool _showCalling;
        [CanBeNull]
        private Control _currentMonitoredControl;
        [CanBeNull]
        private Timer _showTimer;
        [CanBeNull]
        private Timer _hideTimer;
        /// <summary>
        /// True from Show until ResetMonitoredControl hides the text.
        /// </summary>
        private bool _isDisplayed;
        /// <summary>
        /// Stays true while the pointer stays on the current control, even after the text
        /// auto-pops, so the text is not shown again until the current control is reset.
        /// </summary>
        private bool _wasDisplayedForCurrentControl;
        private bool _initialized;
        /// <summary>
        /// Added to the pointer position in Show: X is 0 and Y is a TextBox's default height, so
        /// the text appears that far below the pointer.
        /// </summary>
        private readonly Point _positionOffset;
        [CanBeNull]
        private IMessageFilter _messageFilter;

        public ToolTipOverChildControlsBase([NotNull] ToolTip toolTip)
        {
            // TextBoxM only exposes the protected DefaultSize; the instance is disposed right
            // after its height is read.
            using (TextBoxM textBoxM = new TextBoxM())
            {
                _positionOffset = new Point(0, textBoxM.DefaultSize.Height);
            }

            _toolTip = toolTip;
            _toolTip.Disposed += ToolTip_Disposed;
            _previousActive = _toolTip.Active;

            // Registration makes this instance the one GetToolTipOverChildControlBase returns for
            // this ToolTip; Dispose removes it again.
            ToolTipOverChildControlsBases.Add(this);
        }

        [CanBeNull]
        public Func<object, bool> ControlFilter { get; set; } = control => control is UserControl;


        [NotNull, ItemNotNull]
        private readonly Hashtable _monitoredControls = new Hashtable();
        /// <summary>
        /// Client-coordinate pointer position at which the show timer was last started. The tick
        /// shows the text there, and SetCurrentMonitoredControl ignores moves that land on the same
        /// point.
        /// </summary>
        private Point _previousPointerPosition = Point.Empty;

        [NotNull, ItemNotNull]
        private static readonly List<ToolTipOverChildControlsBase> ToolTipOverChildControlsBases = new List<ToolTipOverChildControlsBase>();

        private class TextBoxM : TextBox  // Need for accessing the DefaultSize protected property
        {
            public new Size DefaultSize
            {
                get { return base.DefaultSize; }
            }
        }

        private class MessageFilter : IMessageFilter
        {
            private const int WM_MOUSEMOVE = 0x200;
            private const int WM_MOUSELEAVE = 0x2A3;
            private const int WM_LBUTTONDOWN = 0x201;
            private const int WM_RBUTTONDOWN = 0x204;
            private const int WM_MBUTTONDOWN = 0x207;
            private const int WM_MOUSEWHEEL = 0x20A;
            private const int WM_KEYDOWN = 0x0100;
            private const int WM_SYSKEYDOWN = 0x0104;
            private const int TTM_ACTIVATE = 0x0400 + 1;

            [NotNull]
            private readonly ToolTipOverChildControlsBase _toolTipOverChildControlBase;

            public MessageFilter([NotNull] ToolTipOverChildControlsBase toolTipOverChildControlBase)
            {
                _toolTipOverChildControlBase = toolTipOverChildControlBase;
            }

            [SecuritySafeCritical]
            public bool PreFilterMessage(ref Message m)
            {
                switch (m.Msg)
                {
                    case TTM_ACTIVATE:
                        _toolTipOverChildControlBase.OnActivateMessage();
                        break;

                    case WM_KEYDOWN:
                    case WM_SYSKEYDOWN:
                    case WM_LBUTTONDOWN:
                    case WM_RBUTTONDOWN:
                    case WM_MBUTTONDOWN:
                    case WM_MOUSEWHEEL:
                        _toolTipOverChildControlBase.OnAnyDownMessage();
                        break;

                    case WM_MOUSEMOVE:
                    case WM_MOUSELEAVE:
                        _toolTipOverChildControlBase.OnMouseMoveMessage();
                        break;
                }

                return false;
            }

            [UsedImplicitly]
            private void ObjectInvariant()
            {
            }
        }

        /// <summary>
        /// Registers the control whether or not ControlFilter accepts it.
        /// </summary>
        public static void ShowToolTipOverChildControlsFor([NotNull] ToolTip toolTip, [NotNull] Control control)
        {
            ShowToolTipOverChildControlsFor(toolTip, control, false);
        }

        public static void ShowToolTipOverChildControlsFor([NotNull] ToolTip toolTip, [NotNull] Control control,
            bool useControlFilter)
        {
            // With useControlFilter false the control is registered unconditionally; with true
            // only if ControlFilter accepts it.
            if(useControlFilter)
                GetToolTipOverChildControlBase(toolTip).AddMatchingControl(control);
            else
                GetToolTipOverChildControlBase(toolTip).AddControl(control);
        }

        /// <summary>
        /// Registers matching controls in the collection and their descendants, down to 100 levels
        /// below it.
        /// </summary>
        public static void ShowToolTipOverChildControlsFor([NotNull] ToolTip toolTip,
            [NotNull, ItemNotNull] Control.ControlCollection controls)
        {
            ToolTipOverChildControlsBase toolTipOverChildControlBase = GetToolTipOverChildControlBase(toolTip);
            toolTipOverChildControlBase.AddMatchingControls(controls, 100);
        }

        [NotNull]
        private static ToolTipOverChildControlsBase GetToolTipOverChildControlBase([NotNull] ToolTip toolTip)
        {
            // The first call for a ToolTip falls through to the constructor, which adds the new
            // instance to the list, so later calls with the same ToolTip reuse it.
            foreach (ToolTipOverChildControlsBase model in ToolTipOverChildControlsBases)
            {
                if (model._toolTip == toolTip)
                    return model;
            }

            return new ToolTipOverChildControlsBase(toolTip);
        }

        /// <summary>
        /// Returns true only when every condition holds: the control exists, is not disposed and is
        /// visible, and its form is active. The pointer must also be inside its client area, and
        /// the window under the pointer must be the control or a descendant. The out value is the
        /// pointer in client coordinates once the form checks pass, even when the pointer is
        /// outside the rectangle; otherwise it is Point.Empty.
        /// </summary>
        private static bool ContainsMouse([NotNull] Control control, out Point controlMousePosition)
        {
            if (control == null)
            {
                controlMousePosition = Point.Empty;
                return false;
            }

            if (control.IsDisposed)
            {
                controlMousePosition = Point.Empty;
                return false;
            }

            if (!control.Visible)
            {
                controlMousePosition = Point.Empty;
                return false;
            }

            Form findForm = control.FindForm();
            if (findForm == null)
            {
                controlMousePosition = Point.Empty;
                return false;
            }

            Form activeForm = Form.ActiveForm;
            if (activeForm == null)
            {
                controlMousePosition = Point.Empty;
                return false;
            }

            // The control's form must be the active form itself or that form's active MDI child,
            // so a control in an inactive window never counts.
            if ((findForm != activeForm) && (findForm != activeForm.ActiveMdiChild))
            {
                controlMousePosition = Point.Empty;
                return false;
            }

            Point controlMousePositionLocal = control.PointToClient(Control.MousePosition);
            controlMousePosition = controlMousePositionLocal;
            if (!control.ClientRectangle.Contains(controlMousePositionLocal))
                return false;

            // Walking parents from the window under the pointer accepts the control itself or any
            // of its descendants. A control covered by another window therefore returns false even
            // when the pointer lies inside its bounds.
            for (Control controlWithMouse = GetControlWithMouse(); controlWithMouse != null; controlWithMouse = controlWithMouse.Parent)
            {
                if (control == controlWithMouse)
                    return true;
            }

            return false;
        }

        [CanBeNull]
        private static Control GetControlWithMouse()
        {
            // WindowFromPoint takes screen coordinates; Control.FromHandle gives null for a window
            // not backed by a Control.
            IntPtr controlWithMouseHandle = NativeMethods.WindowFromPoint(new NativeMethods.POINT{x = Control.MousePosition.X, y = Control.MousePosition.Y});
            return controlWithMouseHandle == IntPtr.Zero ? null : Control.FromHandle(controlWithMouseHandle);
        }

        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The filter is removed first so no messages arrive during teardown.
        /// ResetMonitoredControl(true) then hides any shown text and stops the timers when a
        /// control is current. Finally handlers are unsubscribed and the instance is unlisted, so a
        /// later ShowToolTipOverChildControlsFor call creates a fresh one.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if(disposing)
            {
                _toolTip.Disposed -= ToolTip_Disposed;
                if(_messageFilter is not null)
                {
                    Application.RemoveMessageFilter(_messageFilter);
                    _messageFilter = null;
                }

                ResetMonitoredControl(true);
                ClearMonitoredControls();

                if(ToolTipOverChildControlsBases.Contains(this))
                    ToolTipOverChildControlsBases.Remove(this);
            }
        }

        /// <summary>
        /// Each registered control loses all three handlers before the table is emptied.
        /// </summary>
        private void ClearMonitoredControls()
        {
            // ReSharper disable once UseMethodAny.2
            foreach (DictionaryEntry entry in _monitoredControls)
            {
                Control control = entry.Key as Control;
                if (control != null)
                {
                    control.VisibleChanged -= Control_VisibleChanged;
                    control.HandleCreated -= Control_HandleCreated;
                    control.HandleDestroyed -= Control_HandleDestroyed;
                }
            }

            _monitoredControls.Clear();
        }

        private void AddMatchingControl([NotNull] Control control)
        {
            if (!IsMatchingControl(control))
            {
                return;
            }

            AddControl(control);
        }

        /// <summary>
        /// Initialize hooks Popup once. Registering an already registered control only refreshes
        /// the filter state.
        /// </summary>
        private void AddControl([NotNull] Control control)
        {
            Initialize();

            if (!_monitoredControls.Contains(control))
            {
                _monitoredControls.Add(control, 0);

                control.VisibleChanged += Control_VisibleChanged;
                control.HandleCreated += Control_HandleCreated;
                control.HandleDestroyed += Control_HandleDestroyed;
            }

            RefreshMessageFilter(control);
        }

        /// <summary>
        /// Runs on registration and on each VisibleChanged, HandleCreated or HandleDestroyed. It
        /// first hides the text if the changed control is the current one and became hidden. It
        /// then installs the filter if any registered control is visible and not disposed, and
        /// removes it otherwise. Example: two hidden controls leave no filter; when one becomes
        /// visible, VisibleChanged installs it.
        /// </summary>
        private void RefreshMessageFilter([CanBeNull] Control control)
        {
            if ((control is not null) && (control == _currentMonitoredControl))
            {
                if (!control.Visible)
                {
                    ResetMonitoredControl(true);
                }
            }

            bool hasVisibleControl = false;
            // ReSharper disable once UseMethodAny.2
            foreach (DictionaryEntry entry in _monitoredControls)
            {
                Control entryControl = entry.Key as Control;

                if (entryControl is not null)
                {
                    if (!entryControl.IsDisposed && entryControl.Visible)
                    {
                        hasVisibleControl = true;
                        break;
                    }
                }
            }

            if (hasVisibleControl)
            {
                if (_messageFilter is not null)
                {
                    // The message filter is already installed
                    return;
                }

                _messageFilter = new MessageFilter(this);
                Application.AddMessageFilter(_messageFilter);
            }
            else
            {
                if (_messageFilter is null)
                {
                    // The message filter is not installed
                    return;
                }

                Application.RemoveMessageFilter(_messageFilter);
                _messageFilter = null;
            }
        }

        private void Control_HandleDestroyed([NotNull] object sender, [NotNull] EventArgs e)
        {
            // ReSharper disable once SuspiciousTypeConversion.Global
            RefreshMessageFilter(sender as Control);
        }

        private void Control_HandleCreated([NotNull] object sender, [NotNull] EventArgs e)
        {
            // ReSharper disable once SuspiciousTypeConversion.Global
            RefreshMessageFilter(sender as Control);
        }

        private void Control_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // ReSharper disable once SuspiciousTypeConversion.Global
            RefreshMessageFilter(sender as Control);
        }

        /// <summary>
        /// maxLevel drops by one per nesting level and the walk stops below 0. Called with 100,
        /// controls up to 101 levels deep are visited: the collection's own controls at 100, their
        /// children at 99, and so on.
        /// </summary>
        private void AddMatchingControls([NotNull, ItemNotNull] Control.ControlCollection controls, int maxLevel)
        {
            if (maxLevel < 0)
                return;

            // ReSharper disable once PossibleInvalidCastExceptionInForeachLoop
            foreach (Control control in controls)
            {
                AddMatchingControl(control);

                // ReSharper disable once UseIsOperator.2
                // ReSharper disable once ConditionIsAlwaysTrueOrFalse
                if (control is not UserControl)
                {
                    AddMatchingControls(control.Controls, maxLevel - 1);
                }
            }
        }

        /// <summary>
        /// Subscribes Popup at most once. When the ToolTip is already disposed, _initialized stays
        /// false and nothing is hooked.
        /// </summary>
        private void Initialize()
        {
            if (_initialized)
            {
                return;
            }

            if (_toolTipDisposed)
            {
                return;
            }

            _toolTip.Popup += ToolTip_Popup;

            _initialized = true;
        }

        /// <summary>
        /// Cancels popups the ToolTip raises on its own for a registered control, so only popups
        /// started by Show appear. Popups for other controls are left alone.
        /// </summary>
        private void ToolTip_Popup([NotNull] object sender, [NotNull] PopupEventArgs e)
        {
            if (_showCalling)
            {
                return;
            }

            if (e.AssociatedControl is not null)
            {
                if (_monitoredControls.Contains(e.AssociatedControl))
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// The flag is set before Dispose so every later path skips calls on the disposed ToolTip.
        /// </summary>
        private void ToolTip_Disposed([NotNull] object sender, [NotNull] EventArgs e)
        {
            _toolTipDisposed = true;
            Dispose();
        }

        private bool IsMatchingControl([NotNull] Control control)
        {
            return ControlFilter is null || ControlFilter.Invoke(control);
        }

        /// <summary>
        /// Used after auto-pop and on key or button presses. It hides the text and stops the timers
        /// but keeps the current control while the pointer is still over it. Because
        /// _wasDisplayedForCurrentControl then stays true, the text is not shown again for that
        /// control until it is reset.
        /// </summary>
        private void ResetMonitoredControl()
        {
            bool resetCurrentControl = true;
            if (_currentMonitoredControl is not null)
            {
                Point currentMonitoredControlMousePosition;
                bool containsMouse = ContainsMouse(_currentMonitoredControl, out currentMonitoredControlMousePosition);
                if (containsMouse)
                {
                    resetCurrentControl = false;
                }
            }

            ResetMonitoredControl(resetCurrentControl);
        }

        /// <summary>
        /// StopShowTimer disposes the timer, making each start a one-shot. The text is read again
        /// at tick time, so an empty text shows nothing. The text appears at the position where the
        /// timer was started.
        /// </summary>
        private void _showTimer_Tick([NotNull] object sender, [NotNull] EventArgs e)
        {
            StopShowTimer();

            if (_currentMonitoredControl is null)
            {
                return;
            }

            if (_toolTipDisposed)
            {
                return;
            }

            string toolTip = _toolTip.GetToolTip(_currentMonitoredControl);
            if (string.IsNullOrEmpty(toolTip))
                return;

            Show(toolTip, _currentMonitoredControl, _previousPointerPosition);
        }

        /// <summary>
        /// A null control or a pointer outside the control's client area resets everything.
        /// Otherwise a control with tooltip text becomes current, then the text is shown after a
        /// delay, shown at once, or skipped when it is already displayed or was displayed for this
        /// control.
        /// </summary>
        private void SetCurrentMonitoredControl([CanBeNull] Control control, Point pointerPosition)
        {
            if (control is null)
            {
                ResetMonitoredControl(true);
                return;
            }

            // Captured before the reset below hides the text, so moving from control A with
            // visible text to control B picks ReshowDelay; moving onto B from nowhere picks
            // InitialDelay.
            bool isDisplayed = _isDisplayed;
            bool isSameControl = true;
            if (_currentMonitoredControl != control)
            {
                ResetMonitoredControl(true);
                isSameControl = false;
            }

            if (!control.ClientRectangle.Contains(pointerPosition))
            {
                ResetMonitoredControl(true);
                return;
            }

            if (_toolTipDisposed)
            {
                return;
            }

            string tooltip = _toolTip.GetToolTip(control);
            // A control without text is not made current; if it differed from the previous one,
            // that one was already reset above.
            if (string.IsNullOrEmpty(tooltip))
                return;

            if (!isSameControl)
            {
                _currentMonitoredControl = control;
                _wasDisplayedForCurrentControl = false;
            }

            if (_isDisplayed)
            {
                return;
            }

            if (_wasDisplayedForCurrentControl)
            {
                return;
            }

            // A delay of 0 or less shows the text immediately.
            int delay = isDisplayed ? _toolTip.ReshowDelay : _toolTip.InitialDelay;
            if (delay > 0)
            {
                // A move to the same point does not restart the timer, but any new point restarts
                // the countdown, so the text appears only after the pointer rests for the delay.
                // Example: with InitialDelay 500 and a move every 100 ms, nothing shows until the
                // pointer stops for 500 ms.
                if (_previousPointerPosition == pointerPosition)
                    return;
                _previousPointerPosition = pointerPosition;
                StartShowTimer(delay);
            }
            else
            {
                Show(tooltip, control, pointerPosition);
            }
        }

        /// <summary>
        /// The flags are set before ToolTip.Show. _showCalling is cleared in finally even if Show
        /// throws. With AutoPopDelay 0 or less no hide timer runs and the text stays until a reset.
        /// </summary>
        private void Show([NotNull] string text, [NotNull] Control control, Point mousePosition)
        {
            try
            {
                if (_toolTipDisposed)
                    return;

                _showCalling = true;

                _isDisplayed = true;
                _wasDisplayedForCurrentControl = true;
                _toolTip.Show(text, control, mousePosition.X + _positionOffset.X, mousePosition.Y + _positionOffset.Y);
            }
            finally
            {
                _showCalling = false;
            }

            if (_toolTip.AutoPopDelay > 0)
            {
                StartHideTimer(_toolTip.AutoPopDelay);
            }
        }

        /// <summary>
        /// Does nothing when no control is current. Otherwise it stops both timers and hides text
        /// shown by Show, skipping Hide once the ToolTip is disposed. With resetCurrentControl true
        /// it also forgets the control, the pointer position and the shown flag.
        /// </summary>
        private void ResetMonitoredControl(bool resetCurrentControl)
        {
            if (_currentMonitoredControl is null)
            {
                return;
            }

            StopShowTimer();
            StopHideTimer();

            if (_isDisplayed)
            {
                if (!_toolTipDisposed)
                {
                    _toolTip.Hide(_currentMonitoredControl);
                }

                _isDisplayed = false;
            }

            if (resetCurrentControl)
            {
                _currentMonitoredControl = null;
                _previousPointerPosition = Point.Empty;
                _wasDisplayedForCurrentControl = false;
            }
        }

        /// <summary>
        /// Created on first use; restarting an existing timer stops it first, so the interval
        /// counts from this call.
        /// </summary>
        private void StartShowTimer(int interval)
        {
            if (_showTimer is null)
            {
                _showTimer = new Timer();
                _showTimer.Tick += _showTimer_Tick;
            }
            else
            {
                _showTimer.Stop();
            }

            if (_showTimer is not null)
            {
                _showTimer.Interval = interval;
                _showTimer.Start();
            }
        }

        /// <summary>
        /// Disposes the timer and clears the field, so the next StartShowTimer creates a new one.
        /// </summary>
        protected void StopShowTimer()
        {
            Timer showTimer = _showTimer;
            if (showTimer is not null)
            {
                showTimer.Stop();
                showTimer.Dispose();
                _showTimer = null;
            }
        }

        private void StartHideTimer(int interval)
        {
            if (_hideTimer is null)
            {
                _hideTimer = new Timer();
                _hideTimer.Tick += _hideTimer_Tick;
            }
            else
            {
                _hideTimer.Stop();
            }

            if (_hideTimer is not null)
            {
                _hideTimer.Interval = interval;
                _hideTimer.Start();
            }
        }

        /// <summary>
        /// The hide timer is stopped inside ResetMonitoredControl together with the show timer.
        /// </summary>
        private void _hideTimer_Tick([NotNull] object sender, [NotNull] EventArgs e)
        {
            ResetMonitoredControl();
        }

        protected void StopHideTimer()
        {
            Timer hideTimer = _hideTimer;
            if (hideTimer is not null)
            {
                hideTimer.Stop();
                hideTimer.Dispose();
                _hideTimer = null;
            }
        }

        /// <summary>
        /// A disposed ToolTip counts as inactive; a change in either direction hides the text and
        /// forgets the current control.
        /// </summary>
        private void OnActivateMessage()
        {
            bool active = !_toolTipDisposed && _toolTip.Active;
            if (_previousActive == active)
            {
                return;
            }

            _previousActive = active;
            ResetMonitoredControl(true);
        }

        /// <summary>
        /// Reacts only while the ToolTip is active.
        /// </summary>
        private void OnAnyDownMessage()
        {
            if (_toolTipDisposed)
            {
                return;
            }

            if (_toolTip.Active)
                ResetMonitoredControl();
        }

        /// <summary>
        /// Handles WM_MOUSEMOVE and WM_MOUSELEAVE. The current control is kept while it still
        /// contains the pointer, so with nested registered controls the text does not jump between
        /// them. Otherwise the first registered control in Hashtable enumeration order that
        /// contains the pointer is taken, and that order is not defined. A null result resets
        /// through SetCurrentMonitoredControl.
        /// </summary>
        private void OnMouseMoveMessage()
        {
            if (_toolTipDisposed)
            {
                return;
            }

            if (!_toolTip.Active)
            {
                return;
            }

            // With no registered controls, any shown text is hidden and nothing else is tracked.
            if (_monitoredControls.Count <= 0)
            {
                if (_isDisplayed)
                {
                    ResetMonitoredControl(true);
                }

                return;
            }

            Control monitoredControl = null;
            Point monitoredControlMousePosition = Point.Empty;

            if (_currentMonitoredControl is not null)
            {
                Point currentMonitoredControlMousePosition;
                bool containsMouse = ContainsMouse(_currentMonitoredControl, out currentMonitoredControlMousePosition);
                if (containsMouse)
                {
                    monitoredControl = _currentMonitoredControl;
                    monitoredControlMousePosition = currentMonitoredControlMousePosition;
                }
            }

            if (monitoredControl is null)
            {
                // ReSharper disable once UseMethodAny.2
                foreach (DictionaryEntry entry in _monitoredControls)
                {
                    Control control = entry.Key as Control;
                    if (control is not null)
                    {
                        if (!control.IsDisposed)
                        {
                            Point controlMousePosition;
                            bool containsMouse = ContainsMouse(control, out controlMousePosition);
                            if (containsMouse)
                            {
                                monitoredControl = control;
                                monitoredControlMousePosition = controlMousePosition;
                                break;
                            }
                        }
                    }
                }
            }

            SetCurrentMonitoredControl(monitoredControl, monitoredControlMousePosition);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
