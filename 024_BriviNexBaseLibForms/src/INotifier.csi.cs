using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Allows showing a message box and awaiting a dialog result, in case the original message box has been
    /// created with <see cref="MessageBoxOptions.ServiceNotification"/>.
    /// </summary>
    [ComVisible(false)]
    public interface INotifier
    {
        /// <summary>
        /// Gets the control area size.
        /// </summary>
        /// <value>
        /// The control area size.
        /// </value>
        Size ControlAreaSize { get; }

        /// <summary>
        /// Sets up a notification, which first creates a control (using the controlCreateFunc parameter), that is placed
        /// and displayed, while a message box is shown. After the message box is closed, the dialog result of the control
        /// is retrieved using the retrieveResultFunc parameter. If the control is closed by some action within it,
        /// the message box is immediately closed and the result is retrieved, too.
        /// </summary>
        /// <param name="createControlFunc">A function to call to create the control to be shown.
        /// The parameter is the optional object that was passed to the <see cref="ExecuteWithNotifier"/> method.</param>
        /// <param name="retrieveResultsAction">An action to call to retrieve the results from the control that has been created using the
        /// <paramref name="createControlFunc"/> parameter.
        /// The first parameter is the control with the results.
        /// The second parameter is the dialog result with which the control has been closed.</param>
        /// <param name="defaultResult">The result to be returned if the action has been called from another thread and not completed,
        /// most probably because of a message loop blocking operation.</param>
        /// <param name="millisecondsTimeout">Number of milliseconds to wait for completion of the
        /// action, if it has been called from another thread. Specify <see cref="Timeout"/>.<see cref="Timeout.Infinite"/> (-1) to wait
        /// indefinitely.</param>
        /// <param name="description">Description of the operation, to be used in case of a <see cref="CoreTimeoutException"/>.</param>
        /// <param name="messageBoxIcon">The message box icon.</param>
        /// <returns>A <see cref="DialogResult"/> from the control.</returns>
        DialogResult Show([NotNull] Func<Control> createControlFunc, [NotNull] Action<Control, DialogResult> retrieveResultsAction,
            DialogResult defaultResult, int millisecondsTimeout, [NotNull] string description,
            MessageBoxIcon messageBoxIcon);
    }
}
