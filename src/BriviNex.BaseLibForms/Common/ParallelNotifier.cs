using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary><em>Parallel Notifier</em> allows showing notifications (displaying message boxes to user), potentially from
    /// more than one threads at once, which would otherwise trigger exceptions.</summary>
    /// <remarks>
    /// <para><em>Parallel Notifier</em> is most often used to raise notifications from background threads. However, it can
    /// be useful also when notifications should be raised asynchronously.</para>
    /// <note type="tip">In many cases where a single-threaded application need to perform a task in the background (on a
    /// different thread) and at the same time not to freeze its user interface, it is better to rely on dedicated
    /// components designed to perform background tasks such as the <see cref="T:System.ComponentModel.BackgroundWorker"/>
    /// class. Use background threads and parallel notifications only if the threading use cases that you want
    /// to accomplish are quite sophisticated.</note>
    /// <para>All notifications are typically shown all together on a single dedicated UI thread.</para>
    /// <para>The component also provides events for notifications such as
    /// <see cref="Accepted"/>, <see cref="Timeout"/> and <see cref="Canceled"/>, which can be used
    /// for example to hide the component's notification UI in such cases.</para>
    /// <para>When the class is disposed (by calling its <c>Dispose</c> method), all outstanding notifications are
    /// complete using the notification's default value.</para>
    /// <note type="tip">The <em>Parallel Notifier</em> could also be used in single-threaded user interface
    /// applications when it would display only optionally in order to respect user preference. In regular
    /// synchronous usage, both of these approaches (<em>Parallel Notifier</em> and an <c>if</c> statement
    /// followed by a call to <c>MessageBox</c>) would be equivalent in terms of user-visible
    /// behavior. But from a conceptual point of view, the use of the <em>Parallel Notifier</em> has two
    /// advantages - better readability (the point of calling a notifier is quite clear and well separated)
    /// and potential easier transition into multi-threaded applications, where this component can be used
    /// straight away, without any changes in the source code.</note>
    /// </remarks>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ComVisible(false)]
    public class ParallelNotifier : INotifier, IDisposable
    {
        /// <summary>
        /// Shared form that shows every notification on one STA thread. It is null until first
        /// needed and again after that thread ends.
        /// </summary>
        [CanBeNull]
        private ParallelNotifierForm _parallelNotifierForm;

        private bool _disposed;
        /// <summary>
        /// Volatile because polling loops on other threads read it to stop.
        /// </summary>
        private volatile bool _disposing;

        /// <summary>Initializes a new instance of the <see cref="ParallelNotifier"/> class.</summary>
        public ParallelNotifier()
            : this(null, null)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="ParallelNotifier"/> class with an owner window.</summary>
        /// <param name="owner">The owner window.</param>
        public ParallelNotifier([CanBeNull] IWin32Window owner)
            : this(owner, null)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="ParallelNotifier"/> class with an owner window and
        /// desired control area size.</summary>
        /// <param name="owner">The owner window.</param>
        /// <param name="controlAreaSize">Desired size of the control area.</param>
        public ParallelNotifier([CanBeNull] IWin32Window owner, Size controlAreaSize)
            : this(owner, (Size?) controlAreaSize)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="ParallelNotifier"/> class with a desired control
        /// area size.</summary>
        /// <param name="controlAreaSize">Desired size of the control area.</param>
        public ParallelNotifier(Size controlAreaSize)
            : this(null, (Size?) controlAreaSize)
        {
        }

        /// <summary>Returns or sets a value indicating whether user or notification code can close the notifier.</summary>
        /// <value>
        ///   <c>true</c> if notifier can be closed; otherwise, <c>false</c>.
        /// </value>
        public bool CanClose { get; set; } = true;

        /// <summary>Returns or sets a value indicating whether OkToAll button should be visible.</summary>
        /// <value>
        ///   <c>true</c> if OkToAll button is visible; otherwise, <c>false</c>.
        /// </value>
        public bool OkToAllButtonVisible { get; set; } = true;

        [NotNull]
        private readonly object _waitingLock = new object();

        /// <summary>
        /// Both sets compare by reference. A notification is in at most one of them: waiting while
        /// shown, done until its result is collected by Wait.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        private readonly HashSet<ResultNotification> _waitingNotifications =
            new HashSet<ResultNotification>(ReferenceEqualityComparer<ResultNotification>.Default);

        [NotNull]
        [ItemNotNull]
        private readonly HashSet<ResultNotification> _doneNotifications =
            new HashSet<ResultNotification>(ReferenceEqualityComparer<ResultNotification>.Default);

        [NotNull]
        private readonly object _getParallelNotifierFormLock = new object();

        /// <summary>
        /// Without a given size, a throwaway form is built only to read its default panel size.
        /// CanClose still holds its initializer value here.
        /// </summary>
        private ParallelNotifier([CanBeNull] IWin32Window owner, Size? controlAreaSize)
        {
            Owner = owner;
            if (controlAreaSize.HasValue)
                ControlAreaSize = controlAreaSize.Value;
            else
                using (var parallelNotifierForm = new ParallelNotifierForm(CanClose))
                {
                    ControlAreaSize = parallelNotifierForm.PanelSize;
                }
        }

        /// <summary>Returns or sets the owner window.</summary>
        [CanBeNull]
        public IWin32Window Owner { get; private set; }

        /// <summary>Returns the control area size.</summary>
        public Size ControlAreaSize { get; private set; }

        /// <summary>Shows a notification.</summary>
        /// <param name="createControlFunc">The function to call to obtain the control to be shown.</param>
        /// <param name="retrieveResultsAction">The action to call to retrieve the results.</param>
        /// <param name="defaultResult">The default result.</param>
        /// <param name="millisecondsTimeout">The timeout, in milliseconds.</param>
        /// <param name="description">The description.</param>
        /// <param name="messageBoxIcon">The icon to be shown.</param>
        /// <returns>
        /// The notification handle.
        /// </returns>
        public object Show(
            [NotNull] Func<Control> createControlFunc,
            [NotNull] Action<Control, DialogResult> retrieveResultsAction,
            DialogResult defaultResult, int millisecondsTimeout,
            [NotNull] string description, MessageBoxIcon messageBoxIcon)
        {
            Always.RequiresNotNull(createControlFunc, nameof(createControlFunc));
            Always.RequiresNotNull(retrieveResultsAction, nameof(retrieveResultsAction));
            Always.RequiresNotNull(description, nameof(description));

            var resultNotification = new ResultNotification(createControlFunc, retrieveResultsAction, defaultResult,
                millisecondsTimeout, description, messageBoxIcon);
            // The notification is registered before its thread starts, so a Wait or Cancel made
            // right after Show always finds it.
            SetWaiting(true, resultNotification);
            var showingThread = ThreadFactory.Instance.Create(ShowWaitingNotification);
            showingThread.InitializeSpawnedFrom(Thread.CurrentThread,
                "BriviNex.ParallelNotifier.ShowWaitingNotification(" + description + ")");
            // Background threads keep an unanswered notification from holding the process open.
            showingThread.IsBackground = true;
            showingThread.Start(resultNotification);
            return resultNotification.Handle;
        }

        /// <summary>Waits until the specified notification is completed.</summary>
        /// <param name="handle">The notification handle obtained from <see cref="Show"/> method.</param>
        /// <returns>
        /// The actual result of the notification (how the notification was completed).
        /// </returns>
        public DialogResult Wait([NotNull] object handle)
        {
            Always.RequiresNotNull(handle, nameof(handle));

            // The waiter is registered under the same lock that moves notifications to the done
            // set, so completion cannot slip in between lookup and registration.
            var resultNotification = FindNotificationAndAddUserToHandleIfWaiting(handle, out var waiting);
            if (resultNotification == null)
                throw new InvalidOperationException().SetErrorId("BriviNex.{3FE319EF}");

            if (waiting)
                try
                {
                    resultNotification.WaitHandle.WaitOne();
                }
                finally
                {
                    // The waiter is released on every path, including when the wait throws.
                    resultNotification.RemoveWaitHandleUser();
                }

            // Collecting the result forgets the notification, so later Wait calls with this handle
            // throw.
            SetWaiting(null, resultNotification);
            return resultNotification.ResultWithState.Result;
        }

        /// <summary>Cancels the specified notification. The <see cref="Canceled"/> event will be raised if the
        /// fail operation was successful.</summary>
        /// <param name="handle">The notification handle obtained from <see cref="Show"/> method.</param>
        /// <param name="cancelResult">The cancel result.</param>
        /// <returns>
        /// <c>true</c> if notification was cancelled; <c>false</c> if the notification was previously completed
        /// by other means and hence no cancel operation was performed.
        /// </returns>
        public bool Cancel([NotNull] object handle, DialogResult cancelResult)
        {
            Always.RequiresNotNull(handle, nameof(handle));

            var resultNotification = FindNotificationAndAddUserToHandleIfWaiting(handle, out var waiting);
            if (resultNotification == null)
                return false;

            if (waiting)
                try
                {
                    var parallelNotifierForm = GetParallelNotifierForm();

                    // A fresh token lets the result show whether this call caused the cancellation
                    // or the notification ended some other way first.
                    var requestHandle = new object();
                    // Cancelled here, so that a notification the shared form does not hold yet (or before the form
                    // exists) is cancelled too; the form then only drops it from its list.
                    resultNotification.SetResult(new ResultWithState(cancelResult, ResultNotificationState.Cancelled,
                        requestHandle));
                    parallelNotifierForm?.CancelNotification(resultNotification, cancelResult, requestHandle);
                    resultNotification.WaitHandle.WaitOne();
                    var resultWithState = resultNotification.ResultWithState;
                    if (resultWithState.State == ResultNotificationState.Cancelled
                        && requestHandle == resultWithState.RequestHandle)
                        return true;
                }
                finally
                {
                    resultNotification.RemoveWaitHandleUser();
                }

            return false;
        }

        #region Event Handling

        /// <summary>Occurs when a notification is accepted by the user.</summary>
        [field: NonSerialized]
        public event EventHandler<NotifierEventArgs> Accepted;

        /// <summary>Occurs when a notification's timeout expires.</summary>
        [field: NonSerialized]
        public event EventHandler<NotifierEventArgs> Timeout;

        /// <summary>Occurs when a notification is cancelled.</summary>
        [field: NonSerialized]
        public event EventHandler<NotifierEventArgs> Canceled;

        #endregion

        private void ShowWaitingNotification([CanBeNull] object notification)
        {
            if (notification is ResultNotification resultNotification)
                ShowWaiting(resultNotification);
        }

        /// <summary>
        /// Runs on the per-notification thread and blocks it until the notification is done. If no
        /// form can be had because the notifier is disposing, the notification is marked done
        /// without being shown.
        /// </summary>
        private void ShowWaiting([NotNull] ResultNotification notification)
        {
            ParallelNotifierForm parallelNotifierForm;
            try
            {
                parallelNotifierForm = GetOrCreateParallelNotifierForm();
            }
            catch (ObjectDisposedException)
            {
                SetWaiting(false, notification);
                notification.DisposeHandlesIfCan();
                return;
            }

            parallelNotifierForm.AddResultNotificationToQueue(notification);
            parallelNotifierForm.FlushNotificationQueue();

            try
            {
                notification.DoneHandle.WaitOne();
            }
            finally
            {
                SetWaiting(false, notification);
                notification.DisposeHandlesIfCan();
            }
        }

        /// <summary>
        /// true registers a notification as waiting, false moves it to done, and null forgets it
        /// after its result is collected. Only the first false for a waiting notification raises an
        /// event, so repeated completion is ignored.
        /// </summary>
        private void SetWaiting(bool? waiting, [NotNull] ResultNotification notification)
        {
            var raiseEvent = false;
            lock (_waitingLock)
            {
                if (waiting.HasValue)
                {
                    if (waiting.Value)
                    {
                        _waitingNotifications.Add(notification);
                    }
                    else if (_waitingNotifications.Contains(notification))
                    {
                        _waitingNotifications.Remove(notification);
                        _doneNotifications.Add(notification);
                        raiseEvent = true;
                    }
                }
                else
                {
                    _doneNotifications.Remove(notification);
                }
            }

            // The event is raised outside the lock so handlers may call Wait or Cancel. The wait
            // handle is set afterwards, so waiters resume only after the handlers have run.
            if (raiseEvent)
            {
                RaiseNotificationEvent(notification);
                notification.WaitHandle.Set();
            }
        }

        private void RaiseNotificationEvent([NotNull] ResultNotification notification)
        {
            // Exiting while showing one or more notifications would produce ObjectDisposedExceptions.
            if (_disposed || _disposing)
                return;

            var resultWithState = notification.ResultWithState;
            switch (resultWithState.State)
            {
                case ResultNotificationState.Accepted:
                    OnNotificationAccepted(new NotifierEventArgs(notification.Handle, resultWithState.Result));
                    break;

                case ResultNotificationState.TimeoutExpired:
                    OnNotificationTimeoutExpired(new NotifierEventArgs(notification.Handle, resultWithState.Result));
                    break;

                case ResultNotificationState.Cancelled:
                    OnNotificationCancelled(new NotifierEventArgs(notification.Handle, resultWithState.Result));
                    break;
            }
        }

        private void OnNotificationAccepted([NotNull] NotifierEventArgs e)
        {
            Accepted?.Invoke(this, e);
        }

        private void OnNotificationTimeoutExpired([NotNull] NotifierEventArgs e)
        {
            Timeout?.Invoke(this, e);
        }

        private void OnNotificationCancelled([NotNull] NotifierEventArgs e)
        {
            Canceled?.Invoke(this, e);
        }

        [CanBeNull]
        private ResultNotification FindNotificationAndAddUserToHandleIfWaiting([NotNull] object handle, out bool waiting)
        {
            lock (_waitingLock)
            {
                var notification = FindNotification(_waitingNotifications, handle);
                if (notification != null)
                {
                    waiting = true;
                    notification.AddWaitHandleUser();
                    return notification;
                }

                notification = FindNotification(_doneNotifications, handle);
                waiting = false;
                return notification;
            }
        }

        /// <summary>
        /// Linear scan, since the sets are keyed by notification and not by handle.
        /// </summary>
        [CanBeNull]
        private static ResultNotification FindNotification(
            [NotNull] [ItemNotNull] HashSet<ResultNotification> hashSet, [NotNull] object handle)
        {
            foreach (var notification in hashSet)
                if (notification.Handle == handle)
                    return notification;

            return null;
        }

        private int GetWaitingCount()
        {
            lock (_waitingLock)
            {
                return _waitingNotifications.Count;
            }
        }

        [NotNull]
        private ParallelNotifierForm GetOrCreateParallelNotifierForm()
        {
            // Callers arriving during start-up block on this lock, so only one form thread is ever
            // started.
            lock (_getParallelNotifierFormLock)
            {
                // We must create a new form only when necessary. Starting a new thread and creating a new control
                // is quite a demanding operation.
                if (_parallelNotifierForm == null)
                {
                    var thread = ThreadFactory.Instance.Create(CreateAndShowParallelNotifierForm);
                    thread.InitializeSpawnedFrom(Thread.CurrentThread,
                        "BriviNex.ParallelNotifier.CreateAndShowParallelNotifierForm");
                    thread.IsBackground = true;
                    // Windows Forms dialogs need a single-threaded apartment.
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start();

                    // Wait until the thread starts up.
                    while (!_disposing && (_parallelNotifierForm == null || !_parallelNotifierForm.IsHandleCreated))
                        Thread.Sleep(100);
                    if (_disposing || _parallelNotifierForm == null)
                        throw new ObjectDisposedException(GetType().FullName).SetErrorId("BriviNex.{06A83FE8}");
                }

                return _parallelNotifierForm;
            }
        }

        [CanBeNull]
        private ParallelNotifierForm GetParallelNotifierForm()
        {
            lock (_getParallelNotifierFormLock)
            {
                return _parallelNotifierForm;
            }
        }

        private void CreateAndShowParallelNotifierForm()
        {
            ParallelNotifierForm newParallelNotifierForm = null;
            try
            {
                newParallelNotifierForm = new ParallelNotifierForm(CanClose)
                {
                    PanelSize = ControlAreaSize,
                    OkToAllButtonVisible = OkToAllButtonVisible
                };

                // Published before ShowDialog so the polling creator can see it. Its handle
                // appears once the dialog starts.
                _parallelNotifierForm = newParallelNotifierForm;
                _parallelNotifierForm.ShowDialog(Owner);

                // ShowDialog returns when the user closes the form. It is shown again while
                // notifications are still waiting, and the thread lives until disposal.
                while (!_disposing)
                {
                    if (GetWaitingCount() > 0)
                        _parallelNotifierForm.ShowDialog(Owner);

                    if (!_disposing)
                        Thread.Sleep(100);
                }
            }
            finally
            {
                // Clearing the field makes the next notification start a new thread and form.
                _parallelNotifierForm = null;
                newParallelNotifierForm?.Dispose();
            }
        }

        #region Object Invariant

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion Object Invariant

        #region IDisposable Members

        /// <inheritdoc/>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>Called during execution of the <c>Dispose</c> method, performs the actual disposing.</summary>
        /// <param name="disposing">If set to <c>true</c>, the method is invoked directly by your code. If set to
        /// <c>false</c>, the method is invoked by .NET Framework garbage collector.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // Set first so both polling loops stop and no further events are raised.
                _disposing = true;
                var parallelNotifierForm = GetParallelNotifierForm();
                if (disposing && parallelNotifierForm != null)
                {
                    Action closeForm = () =>
                    {
                        if (parallelNotifierForm.Visible)
                            parallelNotifierForm.Close(true);
                        parallelNotifierForm.Dispose();
                    };
                    if (parallelNotifierForm.InvokeRequired)
                        parallelNotifierForm.BeginInvoke(closeForm);
                    else
                        closeForm();
                    _parallelNotifierForm = null;
                }

                lock (_waitingLock)
                {
                    // Notifications still waiting keep their current result but are marked
                    // Cancelled.
                    foreach (var notification in _waitingNotifications)
                        notification.SetResult(new ResultWithState(notification.ResultWithState.Result,
                            ResultNotificationState.Cancelled));
                }

                _disposed = true;
            }
        }

        #endregion
    } // class ParallelNotifier
} // namespace BriviNex.BaseLib.Forms.Common
