using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Provides methods for displaying a graphical interface; the user can wait for a specified time,
    /// or make a synchronous call which will not return until user makes a selection.
    /// </summary>
    [ContractClass(typeof(INotifierContract))]
    [ComVisible(false)]
    public interface INotifier
    {
        /// <summary>
        /// The size of the area designated for the user-displayed <see cref="Control"/> part of the notification
        /// window.
        /// </summary>
        Size ControlAreaSize
        {
            // Size reserved for the control returned by createControlFunc; it is read-only through
            // this interface.
            get;
        }

        /// <summary>
        /// Displays the notification for a specified time. The user can pass on this one by pressing any key
        /// or moving the mouse.
        /// </summary>
        /// <param name="createControlFunc">Function that can be used by the notification window
        /// to create the <see cref="Control"/> to be displayed.</param>
        /// <param name="retrieveResultsAction">Action that is used to retrieve results from the <see cref="Control"/>.</param>
        /// <param name="defaultResult">The default result to be seen by the code.</param>
        /// <param name="millisecondsTimeout">The time, in milliseconds, the notification should display, or -1 for infinite.</param>
        /// <param name="description">Description to be displayed.</param>
        /// <param name="messageBoxIcon">An icon to be displayed within the window.</param>
        /// <returns>
        /// Returns <paramref name="defaultResult"/> if no button was pressed before timeout.
        /// Otherwise, returns whatever value <paramref name="retrieveResultsAction"/> placed
        /// for the returned value within its callback using
        /// the <see cref="FormCommonDialog{TArgs,TResult}.SetResult"/> method.
        /// </returns>
        DialogResult Show(
            [NotNull] Func<Control> createControlFunc,
            [NotNull] Action<Control, DialogResult> retrieveResultsAction,
            DialogResult defaultResult,
            int millisecondsTimeout,
            [NotNull] string description,
            MessageBoxIcon messageBoxIcon);
    }
}
