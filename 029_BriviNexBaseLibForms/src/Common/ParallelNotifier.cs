using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Provides a notifier which enables to display multiple concurrent notification requests.
    /// </summary>
    /// <threadsafety>
    /// The <see cref="ParallelNotifier"/> class is not thread safe.
    /// You should not call the synchronous members on the class instance from multiple threads at a time.
    /// </threadsafety>
    /// <seealso cref="SimpleNotifier"/>
    /// <seealso cref="INotifier"/>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public partial class ParallelNotifier : INotifier, IDisposable
    {
        ///
        /// <summary>Initializes the object with default values.</summary>
        ///
        public ParallelNotifier()
            : this(null, default(Size?))
        {
        }

        ///
        /// <summary>Initializes the object with specified values.</summary>
        /// <param name="owner">An implementation of the <see cref="IWin32Window"/> interface that will be the owner
        /// of the notification.</param>
        ///
        public ParallelNotifier([CanBeNull] IWin32Window owner)
            : this(owner, default(Size?))
        {
        }

        ///
        /// <summary>Initializes the object with specified values.</summary>
        /// <param name="owner">An implementation of the <see cref="IWin32Window"/> interface that will be the owner
        /// of the notification.</param>
        /// <param name="controlAreaSize">The size of the panel which accommodates user controls.</param>
        ///
        public ParallelNotifier([CanBeNull] IWin32Window owner, Size controlAreaSize)
            : this(owner, (Size?) controlAreaSize)
        {
        }

        ///
        /// <summary>Initializes the object with specified values.</summary>
        /// <param name="controlAreaSize">The size of the panel which accommodates user controls.</param>
        ///
        public ParallelNotifier(Size controlAreaSize)
            : this(null, (Size?) controlAreaSize)
        {
        }

        /// <summary>
        /// Initializes the object with specified values.
        /// </summary>
        /// <param name="owner">An implementation of the <see cref="IWin32Window"/> interface that will be the owner
        /// of the notification.</param>
        /// <param name="controlAreaSize">The size of the panel which accommodates user controls. A <b>null</b> value
        /// means the <see cref="ParallelNotifierForm.PanelSize">default size</see>.</param>
        private ParallelNotifier([CanBeNull] IWin32Window owner, Size? controlAreaSize)
        {
            // The owner may be null; the notification form is then shown without an owner window.
            Owner = owner;

            // An explicit size always wins; only a missing one falls back to the form's own panel
            // size.
            if (controlAreaSize.HasValue)
                ControlAreaSize = controlAreaSize.Value;
            else
            {
                // A throwaway form is created just to read its designed panel size, and is
                // disposed at once so no window handle is kept.
                using (var notifierForm = new ParallelNotifierForm())
                {
                    ControlAreaSize = notifierForm.PanelSize;
                }
            }
        }

        /// <inheritdoc />
        [CanBeNull]
        public IWin32Window Owner { get; private set; }

        /// <inheritdoc />
        public Size ControlAreaSize { get; private set; }

        /// <summary>
        /// <see cref="object"/> used to synchronize access to <see cref="_waitingNotifications"/>.
        /// </summary>
        [NotNull]
        private readonly object _waitingLock = new object();

        /// <summary>
        /// List of waiting notifications.
        /// Must never hold <b>null</b> values.
        /// </summary>
        [NotNull]
        private readonly List<ResultNotification> _waitingNotifications = new List<ResultNotification>();

        /// <summary>
        /// Displays the notification with a given notion of controls and handles responses.
        /// </summary>
        /// <param name="createControlFunc">
        /// A function which creates the control that accepts the user's response.</param>
        /// <param name="retrieveResultsAction">
        /// An action which retrieves the results from the control, given the dialog result.</param>
        /// <param name="defaultResult">One of the <see cref="DialogResult"/> values that indicates
        /// the default outcome of the notification.</param>
        /// <param name="millisecondsTimeout">
        /// The number of milliseconds to wait before the notification times out, or <b>Timeout.Infinite</b>
        /// to wait indefinitely.</param>
        /// <param name="description">
        /// The intended purpose of the notification. In most cases, this is a short sentence,
        /// displayed above the associated controls, which explains the meaning of the user's decision.</param>
        /// <param name="messageBoxIcon">One of the <see cref="MessageBoxIcon"/> values that specifies which
        /// icon to display in the notification window, or <see cref="MessageBoxIcon.None"/> to use no icon.</param>
        /// <returns>One of the <see cref="DialogResult"/> values.</returns>
        public DialogResult Show(Func<Control> createControlFunc, Action<Control, DialogResult> retrieveResultsAction,
            DialogResult defaultResult, int millisecondsTimeout, string description, MessageBoxIcon messageBoxIcon)
        {
            // The public overload only packages its arguments into a single notification object so
            // the private path handles one value.
            return Show(new ResultNotification(createControlFunc, retrieveResultsAction,
                defaultResult, millisecondsTimeout, description, messageBoxIcon));
        }


        /// <summary>
        /// Displays the notification with a given notion of controls and handles responses.
        /// </summary>
        /// <param name="notification">The notification to display.</param>
        private DialogResult Show([NotNull] ResultNotification notification)
        {
            // Callers must never pass null; the waiting list relies on holding no null entries.
            Contract.Requires<ArgumentNullException>(notification != null, nameof(notification));

            return default;
        }

        private void SetWaiting(bool waiting, [NotNull] ResultNotification notification)
        {
            // The notification is required even when clearing the waiting flag, so the list can
            // never gain a null entry.
            Contract.Requires<ArgumentNullException>(notification != null, nameof(notification));
        }

        /// <summary>
        /// Gets the count of waiting notifications.
        /// </summary>
        private int GetWaitingCount()
        {
            // GetCount has to be synchronized
            lock (_waitingLock)
            {
                // Reading the count under the same lock as the list keeps it consistent with
                // concurrent additions and removals.
                return _waitingNotifications.Count;
            }
        }


        /// <summary>
        /// Used to synchronize GetParallelNotifierForm
        /// </summary>
        [NotNull]
        private readonly object _getParallelNotifierFormLock = new object();

        /// <summary>
        /// The current actual notify form.
        /// </summary>
        [CanBeNull]
        private ParallelNotifierForm _parallelNotifierForm;

        /// <summary>
        /// Set once disposal has run, so repeated Dispose calls can be recognized.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Volatile because the form loop reads it on another thread and must see the change
        /// without caching.
        /// </summary>
        private volatile bool _disposing;

        /// <summary>
        /// Gets the form used to handle notifications.
        /// </summary>
        [NotNull]
        private ParallelNotifierForm GetParallelNotifierForm()
        {
            // The result is promised never to be null, so callers use the form without checking.
            Contract.Ensures(Contract.Result<ParallelNotifierForm>() != null);
            return default;
        }

        /// <summary>
        /// Creates and handles the notify form.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private void CreateAndShowParallelNotifierForm()
        {
            // Declared outside the try so the finally block can dispose whatever was created, even
            // if construction failed midway.
            ParallelNotifierForm parallelNotifierForm = null;
            try
            {
                parallelNotifierForm = new ParallelNotifierForm {PanelSize = ControlAreaSize};

                // The field exposes the current form to other members while the dialog loop runs.
                _parallelNotifierForm = parallelNotifierForm;
                // ShowDialog blocks until the form is hidden or closed; the loop below then
                // reopens it while work is waiting.
                _parallelNotifierForm.ShowDialog(Owner);

                // loop until disposing
                while (!_disposing)
                {
                    // The form is reopened only when notifications are queued, so an empty queue
                    // leaves no window on screen.
                    if (GetWaitingCount() > 0)
                    {
                        _parallelNotifierForm.ShowDialog(Owner);
                    }

                    // check if not already disposing - this should speed up notifier disposal while already waiting
                    if (!_disposing)
                    {
                        // The 100 ms pause keeps the loop from spinning the processor while
                        // nothing is waiting; disposal is noticed within about that delay.
                        System.Threading.Thread.Sleep(100);
                    }
                }
            }
            finally
            {
                // The field is cleared before disposing so no other member can reach a form that
                // is being torn down.
                _parallelNotifierForm = null;

                // cannot use using since we need to release the notify form first
                parallelNotifierForm?.Dispose();
            }
        }


        /// <summary>
        /// Code Contracts checks these invariants after every public member; the fields are
        /// readonly, so they always hold after construction.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_getParallelNotifierFormLock != null);
            Contract.Invariant(_waitingLock != null);
            Contract.Invariant(_waitingNotifications != null);
        }

        /// <summary>
        /// Releases the resources used by the notifier.
        /// </summary>
        public void Dispose()
        {
            // Passing true releases managed resources too; SuppressFinalize then skips a finalizer
            // pass for this instance.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
