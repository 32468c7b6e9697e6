/*
 * Shows a ToolTip's text over child controls by watching window messages application-wide rather
 * than each control's own mouse events. Monitored controls are the keys of _monitoredControls.
 * While at least one of them is visible, RefreshMessageFilter keeps a MessageFilter registered,
 * which routes mouse, button, wheel, key and activation messages to OnMouseMoveMessage,
 * OnAnyDownMessage and OnActivateMessage. A mouse move finds the monitored control under the
 * pointer and passes it to SetCurrentMonitoredControl, which shows the text at once or starts a
 * timer using InitialDelay or ReshowDelay. Presses, activation changes, hidden controls and the
 * pointer leaving all reset that state through ResetMonitoredControl.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Security;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <include file='Common/ToolTipOverChildControlsBase.xdoc' path='doc/class[@name="ToolTipOverChildControlsBase"]/*' />
    internal class ToolTipOverChildControlsBase : IDisposable
    {
        /// <include file='Common/ToolTipOverChildControlsBase.xdoc'
        /// path='doc/member[@name="StaticMethod(Windows.Forms.ToolTip,Windows.Forms.Control)"]/*' />
        public static void ShowToolTipOverChildControlsFor(
            [NotNull] ToolTip toolTip, [NotNull] Control control)
        {
            ContractUtils.RequiresNotNull(toolTip, "toolTip");
            ContractUtils.RequiresNotNull(control, "control");
        }

        /// <include file='Common/ToolTipOverChildControlsBase.xdoc'
        /// path='doc/member[@name="StaticMethod(Windows.Forms.ToolTip,Windows.Forms.Control,System.Boolean)"]/*' />
        public static void ShowToolTipOverChildControlsFor(
            [NotNull] ToolTip toolTip, [NotNull] Control control, bool useControlFilter)
        {
            // The useControlFilter flag is a plain bool; only the ToolTip and the control are
            // checked.
            ContractUtils.RequiresNotNull(toolTip, "toolTip");
            ContractUtils.RequiresNotNull(control, "control");
        }

        /// <include file='Common/ToolTipOverChildControlsBase.xdoc'
        /// path='doc/member[@name="StaticMethod(Windows.Forms.ToolTip,Windows.Forms.Control.ControlCollection)"]/*' />
        public static void ShowToolTipOverChildControlsFor(
            [NotNull] ToolTip toolTip, [NotNull] Control.ControlCollection controls)
        {
            // This overload takes a control collection instead of a single control, and both it
            // and the ToolTip must be non-null.
            ContractUtils.RequiresNotNull(toolTip, "toolTip");
            ContractUtils.RequiresNotNull(controls, "controls");
        }

        // The ToolTipOverChildControlsBase instances corresponding to each ToolTip.
        [NotNull]
        private static readonly List<ToolTipOverChildControlsBase> ToolTipOverChildControlsBases =
            new List<ToolTipOverChildControlsBase>();

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private static ToolTipOverChildControlsBase GetToolTipOverChildControlBase([NotNull] ToolTip toolTip)
        {
            ContractUtils.RequiresNotNull(toolTip, "toolTip");
            ContractUtils.EnsuresNotNullResult<ToolTipOverChildControlsBase>();
            return null;
        }

        /// <summary>
        /// The out position is set to Point.Empty before returning, so callers such as
        /// OnMouseMoveMessage can pass it on even when no control matched.
        /// </summary>
        private static bool ContainsMouse([NotNull] Control control, out Point controlMousePosition)
        {
            ContractUtils.RequiresNotNull(control, "control");
            controlMousePosition = Point.Empty;
            return false;
        }

        /// <include file='Common/ToolTipOverChildControlsBase.xdoc' path='doc/member[@name="ctor"]/*' />
        public ToolTipOverChildControlsBase([NotNull] ToolTip toolTip)
        {
            // Only the ToolTip is stored here; Initialize attaches the Popup handler separately.
            ContractUtils.RequiresNotNull(toolTip, "toolTip");
            _toolTip = toolTip;
        }

        /// <summary>
        /// Code Contracts invariant for the shared instance list, which is readonly and created
        /// inline.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            Contract.Invariant(ToolTipOverChildControlsBases != null);
        }

        /// <summary>
        /// By default only UserControl instances match; the filter can be replaced to widen or
        /// narrow matching, or set to null.
        /// </summary>
        [CanBeNull]
        public Func<object, bool> ControlFilter { get; set; } = control => control is UserControl;

        /// <summary>
        /// Holds the last observed ToolTip.Active value and starts false; OnActivateMessage acts
        /// only when the value flips.
        /// </summary>
        private bool _previousActive;

        /// <summary>
        /// Controls are stored as keys; ClearMonitoredControls, RefreshMessageFilter and
        /// OnMouseMoveMessage iterate only the keys and skip any key that is not a Control.
        /// </summary>
        [NotNull]
        private readonly Hashtable _monitoredControls = new Hashtable();

        [NotNull]
        private readonly ToolTip _toolTip;

        /// <summary>
        /// Checked before _toolTip is hooked, queried or hidden in Initialize,
        /// SetCurrentMonitoredControl, ResetMonitoredControl and the message handlers.
        /// </summary>
        private bool _toolTipDisposed;
        private bool _showCalling;

        /// <summary>
        /// The control whose tip is pending or shown. Null means nothing is tracked, which makes
        /// ResetMonitoredControl return at once.
        /// </summary>
        [CanBeNull]
        private Control _currentMonitoredControl;

        /// <summary>
        /// Created on demand by StartShowTimer and disposed and nulled by StopShowTimer, so null
        /// means no show countdown is running.
        /// </summary>
        [CanBeNull]
        private Timer _showTimer;

        /// <summary>
        /// Same lifecycle as _showTimer, managed by StartHideTimer and StopHideTimer.
        /// </summary>
        [CanBeNull]
        private Timer _hideTimer;

        /// <summary>
        /// True while the tip is on screen; SetCurrentMonitoredControl reads it to choose
        /// ReshowDelay over InitialDelay.
        /// </summary>
        private bool _isDisplayed;

        /// <summary>
        /// Reset to false whenever a new control becomes current; while it is true, no further show
        /// is scheduled for that control.
        /// </summary>
        private bool _wasDisplayedForCurrentControl;

        /// <summary>
        /// Makes Initialize idempotent, so the Popup handler is attached at most once.
        /// </summary>
        private bool _initialized;

        private Point _positionOffset = Point.Empty;

        /// <summary>
        /// The pointer position the show timer was last started for; an unchanged position does not
        /// restart the countdown.
        /// </summary>
        private Point _previousPointerPosition = Point.Empty;

        /// <summary>
        /// Non-null only while the filter is registered with Application; RefreshMessageFilter and
        /// Dispose always add or remove it together with this field.
        /// </summary>
        [CanBeNull]
        private IMessageFilter _messageFilter;

        /// <include file='Common/ToolTipOverChildControlsBase.xdoc' path='doc/member[@name="MethodIDisposable"]/*' />
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Teardown order: unhook the ToolTip, unregister the message filter so no more messages
        /// arrive, hide and forget the current control, unhook every monitored control, then leave
        /// the shared list.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removing an event handler that was never added has no effect, so this is
                // harmless if no Disposed handler was attached.
                _toolTip.Disposed -= ToolTip_Disposed;
                if (_messageFilter != null)
                {
                    // Unregistering first stops further messages from reaching this instance while
                    // its state is torn down.
                    Application.RemoveMessageFilter(_messageFilter);
                    _messageFilter = null;
                }

                // Passing true also forgets the current control, besides hiding the tip and
                // stopping both timers.
                ResetMonitoredControl(true);

                ClearMonitoredControls();

                if (ToolTipOverChildControlsBases.Contains(this))
                    ToolTipOverChildControlsBases.Remove(this);
            }
        }

        private void ClearMonitoredControls()
        {
            // Handlers are detached from every Control key before the table is cleared, so those
            // controls no longer call back into this instance.
            foreach (object monitoredControl in _monitoredControls.Keys)
            {
                var control = monitoredControl as Control;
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
            ContractUtils.RequiresNotNull(control, "control");
        }

        private void AddControl([NotNull] Control control)
        {
            ContractUtils.RequiresNotNull(control, "control");
        }

        private void RefreshMessageFilter([CanBeNull] Control control)
        {
            // If the respective control has become hidden, pretend that we've lost the mouse.
            if ((control != null) && ReferenceEquals(control, _currentMonitoredControl) && !control.Visible)
            {
                // Passing true forgets the control, so its next appearance starts from
                // InitialDelay with fresh flags.
                ResetMonitoredControl(true);
            }

            // One undisposed, visible monitored control is enough, so the scan stops at the first
            // one found.
            bool visibleMatchingControlExists = false;

            foreach (object monitoredControl in _monitoredControls.Keys)
            {
                var visibleControl = monitoredControl as Control;
                if ((visibleControl != null) && !visibleControl.IsDisposed && visibleControl.Visible)
                {
                    visibleMatchingControlExists = true;
                    break;
                }
            }

            // The filter is registered only while something visible is monitored. For example,
            // with A hidden and B visible the filter stays registered; once B hides too, it is
            // removed.
            if (visibleMatchingControlExists)
            {
                // The null check keeps the filter from being registered twice.
                if (_messageFilter == null)
                {
                    _messageFilter = new MessageFilter(this);
                    Application.AddMessageFilter(_messageFilter);
                }
            }
            else
            {
                if (_messageFilter != null)
                {
                    Application.RemoveMessageFilter(_messageFilter);
                    _messageFilter = null;
                }
            }
        }

        private void Control_HandleDestroyed([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void Control_HandleCreated([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void Control_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void AddMatchingControls([NotNull] Control.ControlCollection controls, int maxLevel)
        {
            ContractUtils.RequiresNotNull(controls, "controls");
        }

        private void Initialize()
        {
            // These guards make the method idempotent and skip hooking a ToolTip already marked
            // disposed; the flag is set only after the subscription.
            if (_initialized)
                return;
            if (_toolTipDisposed)
                return;

            _toolTip.Popup += ToolTip_Popup;

            _initialized = true;
        }

        private void ToolTip_Popup([NotNull] object sender, [NotNull] PopupEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void ToolTip_Disposed([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        private bool IsMatchingControl([NotNull] Control control)
        {
            ContractUtils.RequiresNotNull(control, "control");

            return false;
        }

        /// <summary>
        /// Used on presses: hides the tip and stops the timers, but keeps the current control and
        /// its flags while the pointer is still over it.
        /// </summary>
        private void ResetMonitoredControl()
        {
            bool resetCurrentControl = true;
            Point controlMousePosition;
            if (_currentMonitoredControl != null)
            {
                if (ContainsMouse(_currentMonitoredControl, out controlMousePosition))
                    resetCurrentControl = false;
            }

            ResetMonitoredControl(resetCurrentControl);
        }

        private void _showTimer_Tick([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Decides, for the control under the pointer, whether to hide, wait or show.
        /// pointerPosition is compared with ClientRectangle, so it is taken to be in the control's
        /// own coordinates.
        /// </summary>
        private void SetCurrentMonitoredControl([CanBeNull] Control control, Point pointerPosition)
        {
            // A null control means the pointer is over no monitored control.
            if (control == null)
            {
                ResetMonitoredControl(true);
                return;
            }

            // Captured before any reset, because ResetMonitoredControl(true) clears _isDisplayed.
            bool wasDisplayed = _isDisplayed;
            bool sameControl = true;
            // Switching controls hides the old tip and clears its state before the new control is
            // considered.
            if (!ReferenceEquals(_currentMonitoredControl, control))
            {
                ResetMonitoredControl(true);
                sameControl = false;
            }

            // A check needed to deal with e.g. borders.
            if (!control.ClientRectangle.Contains(pointerPosition))
            {
                ResetMonitoredControl(true);
                return;
            }

            if (_toolTipDisposed)
                return;

            // A control with no text for this ToolTip is not made current; if the control changed,
            // the reset above has already hidden the old tip.
            string toolTip = _toolTip.GetToolTip(control);
            if (string.IsNullOrEmpty(toolTip))
                return;

            // Set.
            if (!sameControl)
            {
                _currentMonitoredControl = control;
                _wasDisplayedForCurrentControl = false;
            }

            // Nothing more happens while a tip is up, or once one was shown for this control since
            // it became current.
            if (_isDisplayed)
                return;

            if (_wasDisplayedForCurrentControl)
                return;

            // For example, if a tip is visible over A and the pointer moves onto B, wasDisplayed
            // is true and ReshowDelay applies; entering B from empty space uses InitialDelay.
            int delay = wasDisplayed ? _toolTip.ReshowDelay : _toolTip.InitialDelay;
            if (delay > 0)
            {
                // With a positive delay, two moves that both report (10,5) start the timer only
                // once, while a new position restarts the countdown.
                if (_previousPointerPosition == pointerPosition)
                    return;
                _previousPointerPosition = pointerPosition;
                StartShowTimer(delay);
            }
            else
            {
                // A delay of zero or less shows the tip immediately.
                Show(toolTip, control, pointerPosition);
            }
        }

        private void Show(
            [NotNull] string text, [NotNull] Control control, Point mousePosition)
        {
            ContractUtils.RequiresNotNull(text, "text");
            ContractUtils.RequiresNotNull(control, "control");
        }

        private void ResetMonitoredControl(bool resetCurrentControl)
        {
            // With nothing tracked, the method returns before touching the timers.
            if (_currentMonitoredControl == null)
                return;

            StopShowTimer();
            StopHideTimer();

            if (_isDisplayed)
            {
                // _isDisplayed is cleared even when the ToolTip is disposed and Hide is skipped.
                if (!_toolTipDisposed)
                    _toolTip.Hide(_currentMonitoredControl);
                _isDisplayed = false;
            }

            // Passing false keeps the control, its last pointer position and
            // _wasDisplayedForCurrentControl.
            if (resetCurrentControl)
            {
                _currentMonitoredControl = null;
                _previousPointerPosition = Point.Empty;
                _wasDisplayedForCurrentControl = false;
            }
        }

        private void StartShowTimer(int interval)
        {
            // One timer is reused; it is stopped before Interval is set so the countdown restarts
            // from the new value.
            if (_showTimer == null)
            {
                _showTimer = new Timer();
                _showTimer.Tick += _showTimer_Tick;
            }
            else
            {
                _showTimer.Stop();
            }
            _showTimer.Interval = interval;
            _showTimer.Start();
        }

        protected void StopShowTimer()
        {
            // The field is read once into a local, and the timer is then stopped, disposed and
            // nulled, so the next StartShowTimer creates a fresh one with its Tick handler.
            Timer timer = _showTimer;
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                _showTimer = null;
            }
        }

        /// <summary>
        /// Same reuse-and-restart pattern as StartShowTimer, for the hide countdown.
        /// </summary>
        private void StartHideTimer(int interval)
        {
            if (_hideTimer == null)
            {
                _hideTimer = new Timer();
                _hideTimer.Tick += _hideTimer_Tick;
            }
            else
            {
                _hideTimer.Stop();
            }
            _hideTimer.Interval = interval;
            _hideTimer.Start();
        }

        private void _hideTimer_Tick([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        protected void StopHideTimer()
        {
            // Mirrors StopShowTimer for the hide timer.
            Timer timer = _hideTimer;
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                _hideTimer = null;
            }
        }

        private void OnActivateMessage()
        {
            // A disposed ToolTip counts as inactive.
            bool active = !_toolTipDisposed && _toolTip.Active;
            // Repeated activation messages that report the same state are ignored; only a change
            // causes a reset.
            if (_previousActive == active)
                return;
            _previousActive = active;

            // Don't rely solely on MouseMove when ToolTip appears or disappears.
            ResetMonitoredControl(true);
        }

        private void OnAnyDownMessage()
        {
            if (_toolTipDisposed)
                return;
            // The reset runs only while the ToolTip is active, and it keeps the current control if
            // the pointer is still over it.
            if (_toolTip.Active)
            {
                // When mouse is down, don't display tooltip.
                ResetMonitoredControl();
            }
        }

        private void OnMouseMoveMessage()
        {
            if (_toolTipDisposed)
                return;

            if (!_toolTip.Active)
                return;

            // With no monitored controls, the only work is hiding a tip that is already shown.
            if (_monitoredControls.Count <= 0)
            {
                if (_isDisplayed)
                    ResetMonitoredControl(true);
                return;
            }


            // Both start empty, so when nothing matches, SetCurrentMonitoredControl receives null
            // and resets.
            Control control = null;
            Point controlMousePosition = Point.Empty;

            // First try to find the current tracked control over which the mouse is.
            if (_currentMonitoredControl != null)
            {
                // Checking the current control first keeps it when monitored controls overlap and
                // avoids a full scan.
                if (ContainsMouse(_currentMonitoredControl, out controlMousePosition))
                    control = _currentMonitoredControl;
            }

            // If that fails, go through all the tracked controls.
            if (control == null)
            {
                foreach (object monitoredControl in _monitoredControls.Keys)
                {
                    var testedControl = monitoredControl as Control;
                    if (testedControl != null)
                    {
                        // Disposed controls are skipped during the scan but stay in the table.
                        if (testedControl.IsDisposed)
                            continue;
                        if (ContainsMouse(testedControl, out controlMousePosition))
                        {
                            control = testedControl;
                            break;
                        }
                    }
                }
            }

            SetCurrentMonitoredControl(control, controlMousePosition);
        }


        /// <summary>
        /// Code Contracts invariants for the two NotNull fields; both are readonly and assigned
        /// during construction.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_monitoredControls != null);
            Contract.Invariant(_toolTip != null);
        }

        /// <summary>
        /// Makes TextBox's protected DefaultSize readable through a public property.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5207:DesignerImpliesDesignable")]
        private class TextBoxM : TextBox
        {
            public Size DefaultSize => base.DefaultSize;
        }

        /// <summary>
        /// Sees messages before they are dispatched and forwards them to the owning instance.
        /// </summary>
        private class MessageFilter : IMessageFilter
        {
            [NotNull]
            private readonly ToolTipOverChildControlsBase _toolTipOverChildControlBase;

            public MessageFilter([NotNull] ToolTipOverChildControlsBase toolTipOverChildControlBase)
            {
                ContractUtils.RequiresNotNull(toolTipOverChildControlBase, "toolTipOverChildControlBase");

                _toolTipOverChildControlBase = toolTipOverChildControlBase;
            }

            // Message codes
            private const int WM_MOUSEMOVE = 0x200;
            private const int WM_MOUSELEAVE = 0x2A3;
            private const int WM_LBUTTONDOWN = 0x201;
            private const int WM_RBUTTONDOWN = 0x204;
            private const int WM_MBUTTONDOWN = 0x207;
            private const int WM_MOUSEWHEEL = 0x20A;
            private const int WM_KEYDOWN = 0x100;
            private const int WM_SYSKEYDOWN = 0x104;

            private const int TTM_ACTIVATE = 0x0401;

            [SecuritySafeCritical]
            public bool PreFilterMessage(ref Message m)
            {
                // Every branch returns false, so no message is consumed and each one still reaches
                // other filters and its target window.
                switch (m.Msg)
                {
                    case TTM_ACTIVATE:
                        _toolTipOverChildControlBase.OnActivateMessage();
                        return false;

                    case WM_LBUTTONDOWN:
                    case WM_RBUTTONDOWN:
                    case WM_MBUTTONDOWN:
                    case WM_MOUSEWHEEL:
                    case WM_KEYDOWN:
                    case WM_SYSKEYDOWN:
                        _toolTipOverChildControlBase.OnAnyDownMessage();
                        return false;

                    case WM_MOUSEMOVE:
                    // A mouse leave is handled like a move, so the rescan can find no control and
                    // reset the tip.
                    case WM_MOUSELEAVE:
                        _toolTipOverChildControlBase.OnMouseMoveMessage();
                        // Pass on to other filters
                        return false;
                }
                return false;
            }

            [ContractInvariantMethod]
            [UsedImplicitly]
            private void ObjectInvariant()
            {
                Contract.Invariant(_toolTipOverChildControlBase != null);
            }
        }
    }
}
