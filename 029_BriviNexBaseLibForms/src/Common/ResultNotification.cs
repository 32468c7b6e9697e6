/*
 * Holds the outcome of a notification that waits for a user's answer or a timeout. A countdown in
 * TimeRemainingMilliseconds is lowered by UpdateTimeRemaining until it reaches zero, or stops at
 * once when Result is assigned. Either way State becomes Done, and that change signals WaitHandle
 * so a waiting thread can continue. The control that shows the notification is built lazily by a
 * supplied factory. DisposeControl first passes that control and the current Result to a supplied
 * callback, then disposes it.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Windows.Forms;
using System.Threading;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Extensions;

namespace BriviNex.BaseLib.Forms.Common
{

[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]

internal class ResultNotification
{
    /// <summary>
    /// Checks only that the factory, the result callback and the description are not null; the
    /// other arguments are accepted without checks.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public ResultNotification([NotNull] Func<Control> createControlFunc,
        [NotNull] Action<Control, DialogResult> retrieveResultsAction,
        DialogResult defaultResult, int millisecondsTimeout, [NotNull] string description, MessageBoxIcon messageBoxIcon,
        [CanBeNull] Button acceptButton)
    {
        ContractUtils.RequiresNotNull(createControlFunc, "createControlFunc");
        ContractUtils.RequiresNotNull(retrieveResultsAction, "retrieveResultsAction");
        ContractUtils.RequiresNotNull(description, "description");
    }

    /// <summary>
    /// Same as the fuller constructor with no accept button. The null checks run again here after
    /// the chained constructor has already run them.
    /// </summary>
    public ResultNotification([NotNull] Func<Control> createControlFunc,
        [NotNull] Action<Control, DialogResult> retrieveResultsAction,
        DialogResult defaultResult, int millisecondsTimeout, [NotNull] string description, MessageBoxIcon messageBoxIcon)
        : this(createControlFunc, retrieveResultsAction, defaultResult, millisecondsTimeout, description,
            messageBoxIcon, null)
    {
        ContractUtils.RequiresNotNull(createControlFunc, "createControlFunc");
        ContractUtils.RequiresNotNull(retrieveResultsAction, "retrieveResultsAction");
        ContractUtils.RequiresNotNull(description, "description");
    }

    #region Public Properties

    public DialogResult DefaultResult { get; private set; }

    #region TimeRemainingMilliseconds

    /// <summary>
    /// Backing value for the countdown; -1 is a marker value, any other value is zero or more.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _timeRemainingMilliseconds;

    public int TimeRemainingMilliseconds
    {
        get
        {
            return _timeRemainingMilliseconds;
        }
        // Negative values other than -1 are clamped, so -250 is stored as 0, while -1 is kept as
        // it is.
        private set
        {
            if ((value < 0) && (value != -1))
            {
                _timeRemainingMilliseconds = 0;
            }
            else
            {
                _timeRemainingMilliseconds = value;
            }
        }
    }

    #endregion

    #region Description

    [NotNull]
    public string Description { get; private set; }

    #endregion

    #region MessageBoxIcon

    public MessageBoxIcon MessageBoxIcon { get; private set; }

    #endregion

    #region State

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ResultNotificationState _state;

    public ResultNotificationState State
    {
        get
        {
            return _state;
        }
        // Only a real change is stored. Moving into Done sets WaitHandle, and a repeated Done
        // assignment does not set it again.
        private set
        {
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

    #endregion

    [CanBeNull]
    public Button AcceptButton { get; private set; }

    [NotNull]
    public EventWaitHandle WaitHandle { get; private set; }

    #region Result

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DialogResult _result;

    public DialogResult Result
    {
        get
        {
            return _result;
        }
        // The value is stored before State changes, so a thread woken by WaitHandle reads the new
        // result. Zeroing the countdown keeps UpdateTimeRemaining from counting further.
        set
        {
            _result = value;
            TimeRemainingMilliseconds = 0;
            State = ResultNotificationState.Done;
        }
    }

    #endregion

    /// <summary>
    /// Returns false without changing anything when the countdown is -1 or State is not Waiting.
    /// Otherwise it subtracts and returns true, for example 1000 with 400 elapsed leaves 600, and a
    /// later 700 gives -100, which the setter clamps to 0 and which moves State to Done.
    /// </summary>
    public bool UpdateTimeRemaining(int elapsedMilliseconds)
    {
        if (TimeRemainingMilliseconds == -1)
        {
            return false;
        }

        if (State != ResultNotificationState.Waiting)
        {
            return false;
        }

        TimeRemainingMilliseconds -= elapsedMilliseconds;
        if (TimeRemainingMilliseconds <= 0)
        {
            State = ResultNotificationState.Done;
        }
        return true;
    }

    [CanBeNull]
    public Control GetControl()
    {
        // The factory runs only while no control is held, so a factory that returns null is simply
        // called again on the next request.
        if (_control == null)
        {
            _control = _createControlFunc();
            // The accept button is looked up inside the new control by DefaultResult, and only
            // when _findAcceptButton is set.
            if (_findAcceptButton && _control != null)
            {
                // _control.FindButton is within _control, so it is OK.
                // ReSharper disable once PossibleNullReferenceException
                AcceptButton = _control.FindButton(DefaultResult, true);
            }
        }
        return _control;
    }

    public void DisposeControl()
    {
        // Does nothing when no control is held. Clearing the field afterwards lets a later
        // GetControl build a new control.
        if (_control != null)
        {
            // If needed, the result of the control is retrieved first.
            _retrieveResultsAction(_control, Result);

            _control.Dispose();

            _control = null;
        }
    }

    #region Private/Internal Fields

    [NotNull]
    private readonly Func<Control> _createControlFunc;

    [NotNull]
    private readonly Action<Control, DialogResult> _retrieveResultsAction;

    [CanBeNull]
    private Control _control;

    /// <summary>
    /// Read by GetControl to decide whether an accept button is searched for.
    /// </summary>
    private readonly bool _findAcceptButton;

    #endregion

    /// <summary>
    /// Code Contracts invariants: description, wait handle and both delegates must stay non-null
    /// for the object's lifetime.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(Description != null);
        Contract.Invariant(WaitHandle != null);
        Contract.Invariant(_createControlFunc != null);
        Contract.Invariant(_retrieveResultsAction != null);
    }

    #endregion
}

}
