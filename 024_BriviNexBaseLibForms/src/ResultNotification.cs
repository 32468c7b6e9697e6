/*
 * Holds one pending result for the notifier form: a lazily built control, a default result, a
 * countdown in milliseconds and a state that moves from Waiting to Done. Either assigning Result
 * or letting the countdown reach zero switches the state to Done, which sets WaitHandle so a
 * thread waiting on it can continue. ParallelNotifierForm calls GetControl when it adds the item,
 * UpdateTimeRemaining on each timer tick, and DisposeControl when it removes the item.
 * DisposeControl passes the control and Result to the retrieve action before disposing the
 * control.
 */
#define CODE_ANALYSIS

using System.Diagnostics; // for DebuggerBrowsable
using System.Windows.Forms;
using System;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Extensions;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Represents a result notification.
    /// </summary>
    internal class ResultNotification
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResultNotification"/> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ResultNotification(
            [NotNull] Func<Control> createControlFunc,
            [NotNull] Action<Control, DialogResult> retrieveResultsAction,
            DialogResult defaultResult, int millisecondsTimeout,
            [NotNull] string description, MessageBoxIcon messageBoxIcon,
            [CanBeNull] Button acceptButton)
        {
            _createControlFunc = createControlFunc;
            _retrieveResultsAction = retrieveResultsAction;
            DefaultResult = defaultResult;
            // The result starts as the default, so a notification that times out without Result
            // being assigned reports DefaultResult.
            _result = defaultResult;
            TimeRemainingMilliseconds = millisecondsTimeout;
            Description = description;
            MessageBoxIcon = messageBoxIcon;

            State = ResultNotificationState.Waiting;
            AcceptButton = acceptButton;
            // The event starts unsignaled and is set only when State changes to Done.
            WaitHandle = new AutoResetEvent(false);
        }

        public ResultNotification([NotNull] Func<Control> createControlFunc, [NotNull] Action<Control, DialogResult> retrieveResultsAction, DialogResult defaultResult,
            int millisecondsTimeout, [NotNull] string description, MessageBoxIcon messageBoxIcon) :
            this(createControlFunc, retrieveResultsAction, defaultResult, millisecondsTimeout, description, messageBoxIcon, null)
        {
            // Without an explicit button, GetControl searches the created control for a button
            // matching DefaultResult and uses it as AcceptButton.
            _findAcceptButton = true;
        }

        /// <summary>
        /// Gets the default result for this notification.
        /// </summary>
        public DialogResult DefaultResult { get; private set; }

        /// <summary>
        /// Gets the result time out.
        /// </summary>
        public int TimeRemainingMilliseconds
        {
            get { return _timeRemainingMilliseconds; }
            private set
            {
                // -1 marks a notification with no countdown and is kept as is; any other negative
                // value is stored as 0. For example, 100 - 350 = -250 from UpdateTimeRemaining
                // stores 0.
                if (value < 0 && value != -1)
                    _timeRemainingMilliseconds = 0;
                else
                    _timeRemainingMilliseconds = value;
            }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        [NotNull]
        public string Description { get; private set; }

        /// <summary>
        /// Gets the message box icon.
        /// </summary>
        public MessageBoxIcon MessageBoxIcon { get; private set; }

        /// <summary>
        /// Gets the state of this notification.
        /// </summary>
        /// <value>The state.</value>
        public ResultNotificationState State
        {
            get { return _state; }
            private set
            {
                // The handle is set only on a real change, so assigning Result again after Done
                // does not signal a second time.
                if (_state != value)
                {
                    _state = value;
                    if (_state == ResultNotificationState.Done)
                    {
                        WaitHandle.Set();
                    }
                }
            }
        }

        [CanBeNull]
        public Button AcceptButton { get; private set; }

        [NotNull]
        public EventWaitHandle WaitHandle { get; private set; }

        public DialogResult Result
        {
            get { return _result; }
            set
            {
                _result = value;
                // Assigning a result ends the countdown and completes the notification; the form
                // does this when it closes, and Close(true) assigns DefaultResult to every listed
                // item.
                TimeRemainingMilliseconds = 0;
                State = ResultNotificationState.Done;
            }
        }

        public bool UpdateTimeRemaining(int elapsedMilliseconds)
        {
            // Returning false tells OnInterval that this item needs no list refresh.
            if (TimeRemainingMilliseconds == -1)
                return false;

            // Only waiting notifications are counted down.
            if (State != ResultNotificationState.Waiting)
                return false;

            // For example, with 250 ms left and a 100 ms tick, 150 remains; with 50 ms left, -50
            // is clamped to 0 and the state becomes Done.
            TimeRemainingMilliseconds -= elapsedMilliseconds;

            // Check if timed-out.
            if (TimeRemainingMilliseconds <= 0)
                State = ResultNotificationState.Done;

            // True means the displayed time changed, so the form re-renders this item;
            // UpdateNotifications removes it once it is no longer Waiting.
            return true;
        }

        /// <summary>
        /// Gets the actual control.
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// Control is only created when asked for the first time, which allows to create it when the form is showing for visible controls.
        /// </remarks>
        [CanBeNull]
        public Control GetControl()
        {
            // The factory is called only while no control is held, so if it returns null it is
            // called again on the next request.
            if (_control == null)
            {
                _control = _createControlFunc.Invoke();
                if (_findAcceptButton)
                {
                    if (_control != null)
                        AcceptButton = _control.FindButton(DefaultResult, true);
                }
            }
            return _control;
        }

        public void DisposeControl()
        {
            if (_control != null)
            {
                // The retrieve action receives the control and Result before disposal; nothing
                // happens if the control was never created or has already been disposed.
                _retrieveResultsAction.Invoke(_control, Result);
                _control.Dispose();
                _control = null;
            }
        }

        [NotNull]
        private readonly Func<Control> _createControlFunc;
        [NotNull]
        private readonly Action<Control, DialogResult> _retrieveResultsAction;
        [CanBeNull]
        private Control _control;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ResultNotificationState _state;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DialogResult _result;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _timeRemainingMilliseconds;
        /// <summary>
        /// Set only by the six-argument constructor, which has no accept button parameter.
        /// </summary>
        private readonly bool _findAcceptButton;
    }
}
