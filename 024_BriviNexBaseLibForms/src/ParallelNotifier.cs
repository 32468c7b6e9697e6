#define CODE_ANALYSIS

#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Notifies results to multiple classes that are running in the same AppDomain,
    /// but do not know of each other's existing, and might be even executing in different
    /// threads.
    /// Displays a single form when the topmost user control being notified so requests,
    /// and ensures that all the notifications are made in that single form, for a convenient
    /// presentation to the user.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class ParallelNotifier : INotifier, IDisposable
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="ParallelNotifier"/> class.
        /// </summary>
        public ParallelNotifier()
            : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParallelNotifier"/> class.
        /// </summary>
        /// <param name="owner">Parent window for the notifier.</param>
        public ParallelNotifier([CanBeNull] IWin32Window owner)
            : this(owner, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParallelNotifier"/> class.
        /// </summary>
        /// <param name="owner">Parent window for the notifier.</param>
        /// <param name="controlAreaSize">Size of the report control area.</param>
        public ParallelNotifier([CanBeNull] IWin32Window owner, Size controlAreaSize)
            : this(owner, (Size?) controlAreaSize)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParallelNotifier"/> class.
        /// </summary>
        /// <param name="controlAreaSize">Size of the report control area.</param>
        public ParallelNotifier(Size controlAreaSize)
            : this(null, (Size?) controlAreaSize)
        {
        }


        private ParallelNotifier([CanBeNull] IWin32Window owner, Size? controlAreaSize)
        {
            Owner = owner;
            if (controlAreaSize != null)
                ControlAreaSize = controlAreaSize.Value;
            else
            {
                // The temporary form is created only to read its default panel size and is
                // disposed at once.
                using (var tempForm = new ParallelNotifierForm())
                    ControlAreaSize = tempForm.PanelSize;
            }
        }

        #endregion

        #region Public Instance Properties

        /// <summary>
        /// Parent window for the notifier.
        /// </summary>
        [CanBeNull]
        // ReSharper disable once UnusedAutoPropertyAccessor.Global
        public IWin32Window Owner { get; private set; }

        /// <summary>
        /// Size of the report control area.
        /// </summary>
        // ReSharper disable once MemberCanBePrivate.Global
        public Size ControlAreaSize { get; private set; }

        #endregion

        #region Public Instance Methods

        /// <summary>
        /// Shows a custom control in ParallelNotifier and waits for the user to dismiss it.
        /// </summary>
        /// <param name="createControlFunc">Function to create the results control.</param>
        /// <param name="retrieveResultsAction">Action to call to retrieve results.</param>
        /// <param name="defaultResult">Default result to display.</param>
        /// <param name="millisecondsTimeout">Timeout after which the function returns with
        /// <see cref="Timeout.Infinite"/>.</param>
        /// <param name="description">Further description to display to the user.</param>
        /// <param name="messageBoxIcon">Icon</param>
        public DialogResult Show(Func<Control> createControlFunc,
            Action<Control, DialogResult> retrieveResultsAction,
            DialogResult defaultResult, int millisecondsTimeout,
            string description, MessageBoxIcon messageBoxIcon)
        {
            Contract.Requires<ArgumentNullException>(createControlFunc != null, nameof(createControlFunc));
            Contract.Requires<ArgumentNullException>(retrieveResultsAction != null, nameof(retrieveResultsAction));
            Contract.Requires<ArgumentNullException>(description != null, nameof(description));

            var resultNotification = new ResultNotification(createControlFunc, retrieveResultsAction,
                defaultResult, millisecondsTimeout, description, messageBoxIcon);
            return Show(resultNotification);
        }

        #endregion

        #region Private Instance Methods

        private DialogResult Show([NotNull] ResultNotification notification)
        {
            // This should not happen normally, but if it happens, we should prepare to handle it.
            if (notification.State != ResultNotificationState.Waiting)
                return notification.DefaultResult;

            ParallelNotifierForm parallelNotifierForm;
            try
            {
                parallelNotifierForm = GetParallelNotifierForm();
            }
            catch (ObjectDisposedException)
            {
                // This is the disposed case - return the result immediately.
                return notification.Result;
            }

            // Queue the notification...
            parallelNotifierForm.AddResultNotificationToQueue(notification);
            // ...and give it a prod to start processing.
            parallelNotifierForm.FlushNotificationQueue();

            // Wait for it to be dismissed.
            SetWaiting(true, notification);
            try
            {
                notification.WaitHandle.WaitOne();
            }
            finally
            {
                // The entry is removed even if the wait throws. Otherwise the form thread would
                // keep counting it and reopen the dialog.
                SetWaiting(false, notification);
            }

            return notification.Result;
        }

        /// <summary>
        /// Callers on different threads add and remove entries while the form thread reads the
        /// count, so every access goes through _waitingLock.
        /// </summary>
        private void SetWaiting(bool waiting, [NotNull] ResultNotification notification)
        {
            lock (_waitingLock)
            {
                if (waiting)
                    _waitingNotifications.Add(notification);
                else
                    _waitingNotifications.Remove(notification);
            }
        }

        /// <summary>
        /// The count is read under the lock so the form thread sees a consistent value when
        /// deciding whether to reopen the dialog.
        /// </summary>
        private int GetWaitingCount()
        {
            lock (_waitingLock)
                return _waitingNotifications.Count;
        }

        [NotNull]
        private ParallelNotifierForm GetParallelNotifierForm()
        {
            lock (_getParallelNotifierFormLock)
            {
                if (_disposing)
                    throw new ObjectDisposedException(GetType().FullName);
                if (_parallelNotifierForm == null)
                {
                    // Windows Forms dialogs need a single-threaded apartment. A background thread
                    // does not keep the process alive at shutdown.
                    var thread = new Thread(CreateAndShowParallelNotifierForm) {IsBackground = true};
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start();
                    // Wait until the form exists and has a window handle, or until disposal
                    // starts, checking every 100 ms. The lock is held throughout, so concurrent
                    // callers block here and only one form thread is ever started.
                    while (!_disposing && (_parallelNotifierForm == null || !_parallelNotifierForm.IsHandleCreated))
                    {
                        Thread.Sleep(100);
                    }
                    // Disposal began while waiting. Show catches this exception and returns at
                    // once.
                    if (_disposing || _parallelNotifierForm == null)
                        throw new ObjectDisposedException(GetType().FullName);
                }
            }
            return _parallelNotifierForm;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private void CreateAndShowParallelNotifierForm()
        {
            ParallelNotifierForm parallelNotifierForm = null;
            try
            {
                parallelNotifierForm = new ParallelNotifierForm {PanelSize = ControlAreaSize};
                _parallelNotifierForm = parallelNotifierForm;

                // ShowDialog blocks this thread until the form is closed. The loop below reopens
                // the form while callers are still waiting, polls every 100 ms, and ends only once
                // disposal starts.
                _parallelNotifierForm.ShowDialog(Owner);
                while (!_disposing)
                {
                    if (GetWaitingCount() > 0 && !_disposing)
                    {
                        try
                        {
                            parallelNotifierForm.ShowDialog(Owner);
                        }
                        catch (ObjectDisposedException)
                        {
                            break;
                        }
                    }

                    if (!_disposing)
                        Thread.Sleep(100);
                }
            }
            finally
            {
                // Clear the shared field before disposing the form, so that
                // GetParallelNotifierForm never hands out a disposed instance and will start a new
                // thread and form instead.
                _parallelNotifierForm = null;
                if (parallelNotifierForm != null)
                    parallelNotifierForm.Dispose();
            }
        }

        #endregion

        #region Private fields

        [CanBeNull]
        private ParallelNotifierForm _parallelNotifierForm;

        [NotNull]
        private readonly object _waitingLock = new object();
        [NotNull]
        private readonly System.Collections.Generic.List<ResultNotification> _waitingNotifications = new System.Collections.Generic.List<ResultNotification>();
        [NotNull]
        private readonly object _getParallelNotifierFormLock = new object();

        private bool _disposed;
        private bool _disposing;

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases resources.
        /// </summary>
        /// <remarks>
        /// Suppresses the finalization of this object by the garbage collector.
        /// </remarks>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases resources.
        /// </summary>
        /// <param name="disposing">If true, the method has been called directly or indirectly by a user's
        /// code. Managed and unmanaged resources can be disposed.
        /// If false, the method has been called by the runtime from inside the finalizer and you should not
        /// reference other objects. Only unmanaged resources can be disposed.</param>
        // Design rule "CA1063: ImplementIDisposableCorrectly" ensures this is implemented correctly.
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // ReSharper disable once InvertIf
                if (disposing)
                {
                    // Set this before touching the form so that the polling loops in
                    // GetParallelNotifierForm and on the form thread both stop.
                    _disposing = true;
                    if (_parallelNotifierForm != null)
                    {
                        if (_parallelNotifierForm.Visible)
                        {
                            _parallelNotifierForm.Close(true);
                        }
                        _parallelNotifierForm.Dispose();
                        _parallelNotifierForm = null;
                    }
                }

                // This runs for both explicit disposal and finalization, so every caller still in
                // the waiting list is dealt with before the object is marked disposed.
                lock (_waitingLock)
                {
                    foreach (var notification in _waitingNotifications)
                    {
                        // Simple dispose of the notification will trigger finalization of AutoResetEvent, which
                        // triggers assertion in Debug builds (the event is not signalled, and this is normal).
                        notification.Result = notification.Result;
                    }
                }

                // The flag is set last, so a second Dispose call does nothing.
                _disposed = true;
            }
        }

        #endregion
    }
}
