using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Extensions;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// An immutable pair of a notification result and the state in which the notification ended. The
    /// request handle identifies the <see cref="ParallelNotifier.Cancel"/> call that caused a cancellation.
    /// </summary>
    internal sealed class ResultWithState
    {
        public ResultWithState(DialogResult result, ResultNotificationState state, [CanBeNull] object requestHandle = null)
        {
            Result = result;
            State = state;
            RequestHandle = requestHandle;
        }

        public DialogResult Result { get; }

        public ResultNotificationState State { get; }

        [CanBeNull]
        public object RequestHandle { get; }
    }

    /// <summary>
    /// One notification shown by the <see cref="ParallelNotifier"/>. It is completed only once: the first
    /// <see cref="SetResult"/> (or the timeout) wins, and later completions are ignored.
    /// </summary>
    internal class ResultNotification
    {
        public ResultNotification([NotNull] Func<Control> createControlFunc,
            [NotNull] Action<Control, DialogResult> retrieveResultsAction,
            DialogResult defaultResult, int millisecondsTimeout, [NotNull] string description,
            MessageBoxIcon messageBoxIcon, [CanBeNull] Button acceptButton)
        {
            _createControlFunc = createControlFunc ?? throw new ArgumentNullException(nameof(createControlFunc));
            _retrieveResultsAction = retrieveResultsAction ?? throw new ArgumentNullException(nameof(retrieveResultsAction));
            Description = description ?? throw new ArgumentNullException(nameof(description));
            DefaultResult = defaultResult;
            TimeRemainingMilliseconds = millisecondsTimeout;
            MessageBoxIcon = messageBoxIcon;
            AcceptButton = acceptButton;
            _resultWithState = new ResultWithState(defaultResult, ResultNotificationState.Waiting);
        }

        public ResultNotification([NotNull] Func<Control> createControlFunc,
            [NotNull] Action<Control, DialogResult> retrieveResultsAction,
            DialogResult defaultResult, int millisecondsTimeout, [NotNull] string description,
            MessageBoxIcon messageBoxIcon)
            : this(createControlFunc, retrieveResultsAction, defaultResult, millisecondsTimeout, description,
                messageBoxIcon, null)
        {
            // Without an explicit button, GetControl looks for a button inside the control that matches the
            // default result.
            _findAcceptButton = true;
        }

        /// <summary>The opaque handle given out by <see cref="ParallelNotifier.Show"/>.</summary>
        [NotNull]
        public object Handle { get; } = new object();

        public DialogResult DefaultResult { get; }

        /// <summary>-1 means no timeout; other negative values are clamped to 0.</summary>
        public int TimeRemainingMilliseconds
        {
            get => _timeRemainingMilliseconds;
            private set => _timeRemainingMilliseconds = (value < 0 && value != -1) ? 0 : value;
        }

        [NotNull]
        public string Description { get; }

        public MessageBoxIcon MessageBoxIcon { get; }

        [CanBeNull]
        public Button AcceptButton { get; private set; }

        /// <summary>The current result and state; the state is Waiting until the notification completes.</summary>
        [NotNull]
        public ResultWithState ResultWithState => _resultWithState;

        /// <summary>Set by the notifier once the completion events have been raised; Wait and Cancel wait on it.</summary>
        [NotNull]
        public EventWaitHandle WaitHandle { get; } = new ManualResetEvent(false);

        /// <summary>Set as soon as the notification completes; the showing thread waits on it.</summary>
        [NotNull]
        public EventWaitHandle DoneHandle { get; } = new ManualResetEvent(false);

        /// <summary>
        /// Completes the notification with the given result and state. Returns false (and changes nothing) when
        /// the notification has already been completed.
        /// </summary>
        public bool SetResult([NotNull] ResultWithState resultWithState)
        {
            if (resultWithState == null)
                throw new ArgumentNullException(nameof(resultWithState));
            lock (_lock)
            {
                if (_resultWithState.State != ResultNotificationState.Waiting)
                    return false;
                _resultWithState = resultWithState;
                if (resultWithState.State != ResultNotificationState.Waiting)
                {
                    TimeRemainingMilliseconds = 0;
                    if (!_handlesDisposed)
                        DoneHandle.Set();
                }
            }
            return true;
        }

        /// <summary>
        /// Counts down the remaining time. Returns true only when a countdown step was applied (not for the -1
        /// no-timeout marker, nor once the notification is complete). Reaching zero completes the notification
        /// with the default result and the TimeoutExpired state.
        /// </summary>
        public bool UpdateTimeRemaining(int elapsedMilliseconds)
        {
            if (TimeRemainingMilliseconds == -1)
                return false;
            if (_resultWithState.State != ResultNotificationState.Waiting)
                return false;

            TimeRemainingMilliseconds -= elapsedMilliseconds;
            if (TimeRemainingMilliseconds <= 0)
                SetResult(new ResultWithState(DefaultResult, ResultNotificationState.TimeoutExpired));
            return true;
        }

        /// <summary>Registers a thread that is going to wait on <see cref="WaitHandle"/>.</summary>
        public void AddWaitHandleUser()
        {
            lock (_lock)
                _waitHandleUsers++;
        }

        /// <summary>Unregisters a waiting thread; disposes the handles when nobody needs them any more.</summary>
        public void RemoveWaitHandleUser()
        {
            lock (_lock)
            {
                _waitHandleUsers--;
                DisposeHandlesIfNotUsed();
            }
        }

        /// <summary>
        /// Called by the showing thread when it is finished with the notification; the handles are disposed
        /// now, or later by the last waiting thread.
        /// </summary>
        public void DisposeHandlesIfCan()
        {
            lock (_lock)
            {
                _showingDone = true;
                DisposeHandlesIfNotUsed();
            }
        }

        /// <summary>
        /// Creates the control on first request (so that it is created when the form is showing). If the
        /// factory returns null, it is asked again on the next call.
        /// </summary>
        [CanBeNull]
        public Control GetControl()
        {
            if (_control == null)
            {
                _control = _createControlFunc();
                if (_findAcceptButton && _control != null)
                    AcceptButton = _control.FindDescendantButton(DefaultResult, true);
            }
            return _control;
        }

        /// <summary>Retrieves the results from the control, then disposes it.</summary>
        public void DisposeControl()
        {
            if (_control != null)
            {
                _retrieveResultsAction(_control, _resultWithState.Result);
                _control.Dispose();
                _control = null;
            }
        }

        private void DisposeHandlesIfNotUsed()
        {
            if (!_showingDone || _waitHandleUsers > 0 || _handlesDisposed)
                return;
            _handlesDisposed = true;
            WaitHandle.Dispose();
            DoneHandle.Dispose();
        }

        private readonly object _lock = new object();

        [NotNull] private readonly Func<Control> _createControlFunc;

        [NotNull] private readonly Action<Control, DialogResult> _retrieveResultsAction;

        [CanBeNull] private Control _control;

        private readonly bool _findAcceptButton;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private volatile ResultWithState _resultWithState;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _timeRemainingMilliseconds;

        private int _waitHandleUsers;

        private bool _showingDone;

        private bool _handlesDisposed;
    }
}
