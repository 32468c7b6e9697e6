using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// A box which displays a progress monitor, typically for lengthy actions.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The box shows a dialog with a cancellable progress monitor which disables the parent form while running.
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    public static class ProgressBox
    {
        /// <summary>
        /// Shows the progress box (modal).
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="workAction">The worker action. The first parameter is the progress object. Progress reporting via the progress
        /// object will update the associated label caption.</param>
        /// <returns>
        /// <see langword="true"/> if the worker completed without being cancelled, <see langword="false"/> if it was cancelled.
        /// </returns>
        /// <remarks>
        /// <para>
        /// The cancellation is performed via the <see cref="ProgressForm.Cancel"/> event which is always generated, regardless of
        /// whether the cancel button is shown or not.
        /// </para>
        /// <para>
        /// If an exception occurs in the <paramref name="workAction"/> delegate, it is caught and displayed via <see cref="ErrorBox.ShowException(System.Windows.Forms.IWin32Window,string,System.Exception)"/>,
        /// a message box with the appropriate message (elsewhere defined). However, in case of a cancellation (in which
        /// an <see cref="OperationCanceledException"/> is thrown), the box simply closes.
        /// </para>
        /// </remarks>
        public static bool Show(IWin32Window? owner, Action<IProgress<string?>?> workAction)
        {
            Always.RequiresNotNull(workAction, nameof(workAction));

            return Show(owner, workAction, null);
        }

        /// <summary>
        /// Shows the progress box (modal).
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="workAction">The worker action. The first parameter is the progress object. Progress reporting via the progress
        /// object will update the associated label caption.</param>
        /// <param name="cancelAction">The cancel action. Both <paramref name="workAction"/> and <paramref name="cancelAction"/>
        /// typically share a cancellation token.</param>
        /// <returns>
        /// <see langword="true"/> if the worker completed without being cancelled, <see langword="false"/> if it was cancelled.
        /// </returns>
        /// <remarks>
        /// <para>
        /// The cancellation is performed via the <see cref="ProgressForm.Cancel"/> event which is always generated, regardless of
        /// whether the cancel button is shown or not.
        /// </para>
        /// <para>
        /// If an exception occurs in the <paramref name="workAction"/> delegate, it is caught and displayed via <see cref="ErrorBox.ShowException(System.Windows.Forms.IWin32Window,string,System.Exception)"/>,
        /// a message box with the appropriate message (elsewhere defined). However, in case of a cancellation (in which
        /// an <see cref="OperationCanceledException"/> is thrown), the box simply closes.
        /// </para>
        /// </remarks>
        public static bool Show(IWin32Window? owner, Action<IProgress<string?>?> workAction, Action? cancelAction)
        {
            Always.RequiresNotNull(workAction, nameof(workAction));

            return Show(owner, workAction, cancelAction, 0);
        }

        /// <summary>
        /// Shows the progress box (modal).
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="workAction">The worker action. The first parameter is the progress object. Progress reporting via the progress
        /// object will update the associated label caption.</param>
        /// <param name="cancelAction">The cancel action. Both <paramref name="workAction"/> and <paramref name="cancelAction"/>
        /// typically share a cancellation token.</param>
        /// <param name="showDelayMilliseconds">Time after which the form should be actually displayed
        /// (useful for mostly quick activities).</param>
        /// <returns>
        /// <see langword="true"/> if the worker completed without being cancelled, <see langword="false"/> if it was cancelled.
        /// </returns>
        /// <remarks>
        /// If an exception occurs in the <paramref name="workAction"/> delegate, it is caught and displayed via <see cref="ErrorBox.ShowException(System.Windows.Forms.IWin32Window,string,System.Exception)"/>,
        /// a message box with the appropriate message (elsewhere defined). However, in case of a cancellation (in which
        /// an <see cref="OperationCanceledException"/> is thrown), the box simply closes.
        /// </remarks>
        public static bool Show(IWin32Window? owner, Action<IProgress<string?>?> workAction, Action? cancelAction, int showDelayMilliseconds)
        {
            Always.RequiresNotNull(workAction, nameof(workAction));
            // Zero means the dialog is shown at once. Negative values are rejected.
            Always.Requires<ArgumentOutOfRangeException>(showDelayMilliseconds >= 0, nameof(showDelayMilliseconds));

            // Reports here carry only text, so the bar runs in marquee style instead of showing a
            // value.
            return Show<string?>(owner, form => form.ProgressBar.Style = ProgressBarStyle.Marquee, workAction, cancelAction, (form, s) => form.SetProgress(s), showDelayMilliseconds);
        }

        /// <summary>
        /// Shows the progress box (modal).
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="workAction">The worker action. The first parameter is the progress object. Progress reporting via the progress
        /// object will update the associated label captions.</param>
        /// <returns>
        /// <see langword="true"/> if the worker completed without being cancelled, <see langword="false"/> if it was cancelled.
        /// </returns>
        /// <remarks>
        /// <para>
        /// The cancellation is performed via the <see cref="ProgressForm.Cancel"/> event which is always generated, regardless of
        /// whether the cancel button is shown or not.
        /// </para>
        /// <para>
        /// If an exception occurs in the <paramref name="workAction"/> delegate, it is caught and displayed via <see cref="ErrorBox.ShowException(System.Windows.Forms.IWin32Window,string,System.Exception)"/>,
        /// a message box with the appropriate message (elsewhere defined). However, in case of a cancellation (in which
        /// an <see cref="OperationCanceledException"/> is thrown), the box simply closes.
        /// </para>
        /// </remarks>
        public static bool Show(IWin32Window? owner, Action<IProgress<string?[]>?> workAction)
        {
            Always.RequiresNotNull(workAction, nameof(workAction));

            return Show(owner, workAction, null);
        }

        /// <summary>
        /// Shows the progress box (modal).
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="workAction">The worker action. The first parameter is the progress object. Progress reporting via the progress
        /// object will update the associated label captions.</param>
        /// <param name="cancelAction">The cancel action. Both <paramref name="workAction"/> and <paramref name="cancelAction"/>
        /// typically share a cancellation token.</param>
        /// <returns>
        /// <see langword="true"/> if the worker completed without being cancelled, <see langword="false"/> if it was cancelled.
        /// </returns>
        /// <remarks>
        /// <para>
        /// The cancellation is performed via the <see cref="ProgressForm.Cancel"/> event which is always generated, regardless of
        /// whether the cancel button is shown or not.
        /// </para>
        /// <para>
        /// If an exception occurs in the <paramref name="workAction"/> delegate, it is caught and displayed via <see cref="ErrorBox.ShowException(System.Windows.Forms.IWin32Window,string,System.Exception)"/>,
        /// a message box with the appropriate message (elsewhere defined). However, in case of a cancellation (in which
        /// an <see cref="OperationCanceledException"/> is thrown), the box simply closes.
        /// </para>
        /// </remarks>
        public static bool Show(IWin32Window? owner, Action<IProgress<string?[]>?> workAction, Action? cancelAction)
        {
            Always.RequiresNotNull(workAction, nameof(workAction));

            return Show(owner, workAction, cancelAction, 0);
        }

        /// <summary>
        /// Shows the progress box (modal).
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="workAction">The worker action. The first parameter is the progress object. Progress reporting via the progress
        /// object will update the associated label captions.</param>
        /// <param name="cancelAction">The cancel action. Both <paramref name="workAction"/> and <paramref name="cancelAction"/>
        /// typically share a cancellation token.</param>
        /// <param name="showDelayMilliseconds">Time after which the form should be actually displayed
        /// (useful for mostly quick activities).</param>
        /// <returns>
        /// <see langword="true"/> if the worker completed without being cancelled, <see langword="false"/> if it was cancelled.
        /// </returns>
        /// <remarks>
        /// If an exception occurs in the <paramref name="workAction"/> delegate, it is caught and displayed via <see cref="ErrorBox.ShowException(System.Windows.Forms.IWin32Window,string,System.Exception)"/>,
        /// a message box with the appropriate message (elsewhere defined). However, in case of a cancellation (in which
        /// an <see cref="OperationCanceledException"/> is thrown), the box simply closes.
        /// </remarks>
        public static bool Show(IWin32Window? owner, Action<IProgress<string?[]>?> workAction, Action? cancelAction, int showDelayMilliseconds)
        {
            Always.RequiresNotNull(workAction, nameof(workAction));
            Always.Requires<ArgumentOutOfRangeException>(showDelayMilliseconds >= 0, nameof(showDelayMilliseconds));

            return Show<string?[]>(owner, form => form.ProgressBar.Style = ProgressBarStyle.Marquee, workAction, cancelAction, (form, s)=> form.SetProgress(s), showDelayMilliseconds);
        }

        private static bool Show<T>(IWin32Window? owner, Action<ProgressForm> setupFormAction, Action<IProgress<T>?> workAction,
            Action? cancelAction, Action<ProgressForm, T>? progressAction, int showDelayMilliseconds)
        {
            var form = new ProgressForm();

            // Instant setup
            setupFormAction(form);

            IProgress<T>? progress = null;
            // When no progress action is given, the worker receives null and must cope with it.
            // The public overloads always pass one.
            if (progressAction is not null)
            {
                // Progress<T> captures the synchronization context that is current at
                // construction. Building it here, on the calling thread, routes reports back to
                // that thread. Reports are posted rather than sent, so one can arrive after the
                // dialog has closed, and the IsDisposed check drops those.
                progress = new Progress<T>(obj =>
                {
                    // When the form is already disposed, for reasons, updating the display gives unpleasant messages.
                    // If we ever find that we really need to display progress after cancellation on the main thread,
                    // we may need to find a different solution for this.
                    if (!form.IsDisposed)
                        progressAction(form, obj);
                });
            }
            // Without a cancel action, the cancel button is hidden and nothing is attached to the
            // Cancel event.
            if (cancelAction is null)
                form.ShowCancelButton = false;
            else
                form.Cancel += (_, _) => cancelAction();
            form.DoWork += (sender, args) =>
            {
                try
                {
                    // Only OperationCanceledException is handled here. Any other exception leaves
                    // the handler.
                    workAction(progress);
                }
                catch (OperationCanceledException)
                {
                    // A cancellation thrown by the worker is reported as a cancelled run instead
                    // of escaping as an exception.
                    args.Cancel = true;
                }
            };

            // With a delay, the dialog is modal and blocks the owner from the start, but it stays
            // invisible until the timer fires. The timer starts when the handle is created, not at
            // this call. Example: with a 500 ms delay and work that finishes after 200 ms, the
            // user never sees the box.
            if (showDelayMilliseconds != 0)
            {
                form.Opacity = 0;
                form.HandleCreated += (_, _) =>
                {
                    // Elapsed runs on a thread-pool thread, so the opacity change is marshalled
                    // through Invoke. Setting AutoReset to false makes it fire only once. The
                    // timer constructor rejects intervals of zero or less, which the check on the
                    // public overloads and the != 0 test rule out.
                    var timer = new System.Timers.Timer(showDelayMilliseconds) { AutoReset = false };
                    timer.Elapsed += (_, _) =>
                    {
                        // The form may already have closed by the time the timer fires. Without a
                        // handle there is nothing to invoke on.
                        if (form.IsHandleCreated) form.Invoke((Action)(() => form.Opacity = 1));
                    };
                    timer.Start();
                };
            }
            var dialogResult = form.ShowDialog(owner);

            // Only OK counts as success. Cancel, Abort and any other result return false.
            switch (dialogResult)
            {
                case DialogResult.OK:
                    return true;
                case DialogResult.Abort:
                    // This relies on the form storing the worker's failure in Result.Error
                    // whenever it closes with Abort. ErrorBox rejects a null exception.
                    var exception = form.Result!.Error!;
                    // The error box appears after the progress dialog has closed, under the same
                    // owner.
                    ErrorBox.ShowException(owner, "An unexpected error has occurred in the progress worker event handler.", exception);
                    return false;
                case DialogResult.Cancel:
                    return false;
                default:
                    return false;
            }
        }
    }
}
