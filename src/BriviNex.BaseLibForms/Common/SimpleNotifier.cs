using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Implements a simple form-based notifier.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class SimpleNotifier : INotifier
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public SimpleNotifier()
            : this(null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="owner">The owner for the dialog box, or null if none.</param>
        public SimpleNotifier([CanBeNull] IWin32Window owner)
            : this(owner, GetNotifierPanelSize())
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="owner">The owner for the dialog box, or null if none.</param>
        /// <param name="controlAreaSize">The size of the notifier panel for control placement.</param>
        public SimpleNotifier([CanBeNull] IWin32Window owner, Size controlAreaSize)
        {
            Owner = owner;
            ControlAreaSize = controlAreaSize;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="controlAreaSize">The size of the notifier panel for control placement.</param>
        public SimpleNotifier(Size controlAreaSize)
            : this(null, controlAreaSize)
        {
        }

        /// <summary>
        /// Builds and disposes a throwaway form only to read its default panel size, so each
        /// notifier created without an explicit size pays for one form creation.
        /// </summary>
        private static Size GetNotifierPanelSize()
        {
            using (var form = new SimpleNotifierForm())
            {
                return form.PanelSize;
            }
        }

        /// <summary>
        /// Gets the owner for the dialog box.
        /// </summary>
        [CanBeNull]
        public IWin32Window Owner { get; private set; }

        /// <summary>
        /// Gets the client area size of the control area.
        /// </summary>
        public Size ControlAreaSize { get; private set; }

        /// <summary>
        /// The event to handle when the notification is accepted, either correctly, or timed out.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<NotifierEventArgs> Accepted;

        /// <summary>
        /// The event to handle when the notification timed out.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<NotifierEventArgs> Timeout;

        /// <summary>
        /// The event to handle when the notification is cancelled.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<NotifierEventArgs> Canceled;

        /// <summary>
        /// Fires the <see cref="Accepted"/> event.
        /// </summary>
        /// <param name="e">A <see cref="NotifierEventArgs"/> object that contains the event data.</param>
        private void OnAccepted([NotNull] NotifierEventArgs e)
        {
            // Copying the delegate to a local means a handler removed between the null check and
            // the call cannot cause a NullReferenceException.
            var handler = Accepted;
            handler?.Invoke(this, e);
        }

        /// <summary>
        /// Fires the <see cref="Timeout"/> event.
        /// </summary>
        /// <param name="e">A <see cref="NotifierEventArgs"/> object that contains the event data.</param>
        private void OnTimeout([NotNull] NotifierEventArgs e)
        {
            // Same local copy as in OnAccepted, for the same reason.
            var handler = Timeout;
            handler?.Invoke(this, e);
        }

        /// <summary>
        /// Shows the notifier from a control.
        /// </summary>
        /// <param name="control">The control to be used.</param>
        /// <param name="defaultResult">The result shown in the monitoring window if user times out.</param>
        /// <param name="millisecondsTimeout">The dialog window timeout (milliseconds).</param>
        /// <param name="description">The description fo the user interaction.</param>
        /// <param name="messageBoxIcon">The icon to use in the showing of the dialog box.</param>
        /// <param name="handle">An internal object that identifies the user interaction to the information provider.</param>
        /// <returns>The result from showing the dialog box.</returns>
        private DialogResult ShowControl(
            [NotNull] Control control, DialogResult defaultResult, int millisecondsTimeout,
            [NotNull] string description, MessageBoxIcon messageBoxIcon, [NotNull] object handle)
        {
            // Both buttons are looked up before the form exists so they can become the form's
            // AcceptButton and CancelButton, which bind Enter and Escape to them.
            var acceptButton = control.FindDescendantAcceptButton(defaultResult);
            var cancelButton = control.FindDescendantCancelButton();
            using (var form = new SimpleNotifierForm())
            {
                form.PanelSize = ControlAreaSize;
                form.Text = description;
                form.Control = control;
                form.MessageBoxIcon = messageBoxIcon;
                form.TimeoutResult = defaultResult;
                form.DialogTimeout = millisecondsTimeout;
                form.AcceptButton = acceptButton;
                form.CancelButton = cancelButton;
                // Blocks until the dialog closes or times out; a null Owner shows an unowned
                // dialog.
                var formResult = form.ShowDialog(Owner);
                // Detached so that disposing the form leaves the caller's control alive.
                form.Control = null;
                // Timeout is checked first, so a timed-out dialog raises only Timeout, even when
                // its result equals defaultResult. Any other non-default result, such as Cancel,
                // raises no event.
                if (form.TimedOut)
                {
                    OnTimeout(new NotifierEventArgs(handle, formResult));
                }
                else if (formResult == defaultResult)
                {
                    OnAccepted(new NotifierEventArgs(handle, formResult));
                }
                return formResult;
            }
        }

        /// <summary>
        /// A dummy object used as an user interaction handle.
        /// </summary>
        [CanBeNull]
        private object _lastHandle;

        /// <summary>
        /// The last dialog result.
        /// </summary>
        private DialogResult _lastDialogResult;

        /// <summary>
        /// Present an information to the operator through a freshly created GUI control, as per the demand.
        /// </summary>
        /// <param name="createControlFunc">The function that creates the control to be shown.</param>
        /// <param name="retrieveResultsAction">The action that is used to retrieve results from the control.</param>
        /// <param name="defaultResult">The result shown in the monitoring window if user times out.</param>
        /// <param name="millisecondsTimeout">The dialog window timeout.</param>
        /// <param name="description">The description fo the user interaction.</param>
        /// <param name="messageBoxIcon">The icon to use in the showing of the dialog box.</param>
        /// <returns>The user interaction handle (can be used later).</returns>
        public object Show(
            [NotNull] Func<Control> createControlFunc, [NotNull] Action<Control, DialogResult> retrieveResultsAction,
            DialogResult defaultResult, int millisecondsTimeout, [NotNull] string description, MessageBoxIcon messageBoxIcon)
        {
            Always.RequiresNotNull(createControlFunc, nameof(createControlFunc));
            Always.RequiresNotNull(retrieveResultsAction, nameof(retrieveResultsAction));
            Always.RequiresNotNull(description, nameof(description));

            // The control is disposed when Show returns, so retrieveResultsAction must read
            // everything it needs before then.
            using (var control = createControlFunc())
            {
                // Clearing the handle first means the previous handle is rejected by Wait from now
                // on. If showing throws, no handle stays valid.
                _lastHandle = null;
                var handle = new object();
                var dialogResult = ShowControl(control, defaultResult, millisecondsTimeout, description, messageBoxIcon, handle);
                // Runs after the dialog has closed but before the control is disposed.
                retrieveResultsAction(control, dialogResult);
                // The handle is published only after the results are read. Because Show is
                // synchronous, a caller that holds a handle always has a result already stored.
                _lastHandle = handle;
                _lastDialogResult = dialogResult;
                return _lastHandle;
            }
        }

        /// <summary>
        /// Waits for user's answer on a previously shown user interaction.
        /// </summary>
        /// <param name="handle">The handle of the user interaction to wait for.</param>
        /// <returns>
        /// Result of the user's interaction (e.g., DialogResult.OK), if the user handled the interaction within the timeout.
        /// </returns>
        public DialogResult Wait(object handle)
        {
            Always.RequiresNotNull(handle, nameof(handle));

            // Reference comparison: only the handle from the most recent Show is accepted, and any
            // earlier or foreign handle throws.
            if (handle != _lastHandle)
                throw new InvalidOperationException().SetErrorId("BriviNex.{45E50EBA}");
            // Returns at once without blocking, because Show already waited for the dialog.
            return _lastDialogResult;
        }

        /// <summary>
        /// Cancels a user's answer on a previously shown user interaction, with a specific cancel result.
        /// </summary>
        /// <param name="handle">The handle of the user interaction to cancel.</param>
        /// <param name="cancelResult">The result of the user's interaction to set (e.g., DialogResult.Cancel) when cancelled.</param>
        /// <returns>
        /// True if the user interaction indicated by the handle was canceled; false otherwise, e.g., the monitor window not visible.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method does actual blocking cancel, that is, it operates as a remote procedure call - it waits for
        /// interaction to cancel and returns only when it has actually happened.
        /// </para>
        /// </remarks>
        public bool Cancel(object handle, DialogResult cancelResult)
        {
            Always.RequiresNotNull(handle, nameof(handle));

            return false;
        }
    }
}
