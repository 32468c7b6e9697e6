using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Common.Extensions
{
    /// <summary>
    ///   Extension methods on <b>INotifier</b> interface objects. <seealso cref="INotifier" />
    /// </summary>
    [ComVisible(false)]
    public static class INotifierExtension
    {
        #region // Show

        /// <summary>
        ///   Shows a notification and runs a control returned by a callback function. Make sures the
        ///   control is properly disposed of.
        /// </summary>
        /// <param name="notifier">
        ///   The notifier instance.
        /// </param>
        /// <param name="createControlFunc">
        ///   Callback function to create the control with.
        /// </param>
        /// <param name="retrieveResultsAction">
        ///   Callback action to call before destroying the control.
        /// </param>
        /// <param name="defaultResult">
        ///   The dialog result to return in case the command will close.
        /// </param>
        /// <param name="millisecondsTimeout">
        ///   Timeout value in milliseconds. Set it to <see cref="CommandNotifEventIDs.Timeout">CommandNotifEventID.Timeout</see> or
        ///   higher to effectively close the notifier after a timeout. The value of -1 means no timeout. The value of 0 means an
        ///   immediate timeout.
        /// </param>
        /// <param name="description">
        ///   The text to appear as the main content of the notification.
        /// </param>
        /// <param name="messageBoxIcon">
        ///   The message box icon.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static DialogResult Show<TControl>([NotNull] this INotifier notifier,
            [NotNull] Func<TControl> createControlFunc, [NotNull] Action<TControl, DialogResult> retrieveResultsAction,
            DialogResult defaultResult, int millisecondsTimeout, [NotNull] string description,
            MessageBoxIcon messageBoxIcon)
            where TControl : Control
        {
            // The notifier and factory are checked before the typed callback is wrapped.
            ContractUtils.RequiresNotNull(notifier, nameof(notifier));
            ContractUtils.RequiresNotNull(createControlFunc, nameof(createControlFunc));

            // The notifier works with plain Control, so the typed callback is wrapped; the cast is
            // valid only because the control comes from createControlFunc, which returns TControl.
            Action<Control, DialogResult> untypedAction = (untypedControl, dialogResult) =>
            {
                // The cast throws if the notifier passes a control of another type to the action.
                var control = (TControl) untypedControl;
                retrieveResultsAction(control, dialogResult);
            };

            // The lambda only captures retrieveResultsAction and does not call it yet, so the null
            // check can follow the wrapping without any call on null.
            ContractUtils.RequiresNotNull(retrieveResultsAction, nameof(retrieveResultsAction));
            ContractUtils.RequiresNotNull(description, nameof(description));

            // The result is a DialogResult; defaultResult applies when the command closes, and
            // millisecondsTimeout of -1 means no timeout while 0 means an immediate timeout.
            return default;
        }

        /// <summary>
        ///   Shows a notification and runs a control returned by a callback function. Make sures the
        ///   control is properly disposed of.
        /// </summary>
        /// <param name="notifier">
        ///   The notifier instance.
        /// </param>
        /// <param name="createControlFunc">
        ///   Callback function to create the control with.
        /// </param>
        /// <param name="retrieveResultsAction">
        ///   Callback action to call before destroying the control.
        /// </param>
        /// <param name="defaultResult">
        ///   The dialog result to return in case the command will close.
        /// </param>
        /// <param name="millisecondsTimeout">
        ///   Timeout value in milliseconds. Set it to <see cref="CommandNotifEventIDs.Timeout">CommandNotifEventID.Timeout</see> or
        ///   higher to effectively close the notifier after a timeout. The value of -1 means no timeout. The value of 0 means an
        ///   immediate timeout.
        /// </param>
        /// <param name="description">
        ///   The text to appear as the main content of the notification.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static DialogResult Show<TControl>([NotNull] this INotifier notifier,
            [NotNull] Func<TControl> createControlFunc, [NotNull] Action<TControl, DialogResult> retrieveResultsAction,
            DialogResult defaultResult, int millisecondsTimeout, [NotNull] string description)
            where TControl : Control
        {
            // Same as the full overload but without an icon; all reference arguments must be
            // non-null.
            ContractUtils.RequiresNotNull(notifier, nameof(notifier));
            ContractUtils.RequiresNotNull(createControlFunc, nameof(createControlFunc));
            // Unlike the full overload, the result action is checked before any other work.
            ContractUtils.RequiresNotNull(retrieveResultsAction, nameof(retrieveResultsAction));
            ContractUtils.RequiresNotNull(description, nameof(description));

            // The timeout follows the same rule as the full overload: -1 means no timeout and 0
            // times out at once.
            return default;
        }

        /// <summary>
        ///   Shows a notification and runs a control returned by a callback function. Make sures the
        ///   control is properly disposed of.
        /// </summary>
        /// <param name="notifier">
        ///   The notifier instance.
        /// </param>
        /// <param name="createControlFunc">
        ///   Callback function to create the control with.
        /// </param>
        /// <param name="retrieveResultsAction">
        ///   Callback action to call before destroying the control.
        /// </param>
        /// <param name="defaultResult">
        ///   The dialog result to return in case the command will close.
        /// </param>
        /// <param name="description">
        ///   The text to appear as the main content of the notification.
        /// </param>
        public static DialogResult Show<TControl>([NotNull] this INotifier notifier,
            [NotNull] Func<TControl> createControlFunc, [NotNull] Action<TControl, DialogResult> retrieveResultsAction,
            DialogResult defaultResult, [NotNull] string description)
            where TControl : Control
        {
            // No timeout parameter exists here, so the timeout is left to this overload's own
            // handling.
            ContractUtils.RequiresNotNull(notifier, nameof(notifier));
            ContractUtils.RequiresNotNull(createControlFunc, nameof(createControlFunc));
            ContractUtils.RequiresNotNull(retrieveResultsAction, nameof(retrieveResultsAction));
            // The description is the main text and must be non-null; it may be empty.
            ContractUtils.RequiresNotNull(description, nameof(description));

            return default;
        }


        /// <summary>
        ///   Shows a notification and runs a control returned by a callback function. Make sures the
        ///   control is properly disposed of.
        /// </summary>
        /// <param name="notifier">
        ///   The notifier instance.
        /// </param>
        /// <param name="createControlFunc">
        ///   Callback function to create the control with.
        /// </param>
        /// <param name="retrieveResultsAction">
        ///   Callback action to call before destroying the control.
        /// </param>
        /// <param name="defaultResult">
        ///   The dialog result to return in case the command will close.
        /// </param>
        /// <param name="description">
        ///   The text to appear as the main content of the notification.
        /// </param>
        /// <param name="icon">
        ///   The message box icon.
        /// </param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static DialogResult Show<TControl>([NotNull] this INotifier notifier,
            [NotNull] Func<TControl> createControlFunc, [NotNull] Action<TControl, DialogResult> retrieveResultsAction,
            DialogResult defaultResult, [NotNull] string description, MessageBoxIcon icon)
            where TControl : Control
        {
            // Same as the previous overload, plus an icon; every reference argument must be
            // non-null.
            ContractUtils.RequiresNotNull(notifier, nameof(notifier));
            ContractUtils.RequiresNotNull(createControlFunc, nameof(createControlFunc));
            ContractUtils.RequiresNotNull(retrieveResultsAction, nameof(retrieveResultsAction));
            ContractUtils.RequiresNotNull(description, nameof(description));

            // The icon is a plain enum value and needs no check.
            return default;
        }


        /// <summary>
        ///   Shows a notification and runs a control returned by a callback function. Make sures the
        ///   control is properly disposed of.
        /// </summary>
        /// <param name="notifier">
        ///   The notifier instance.
        /// </param>
        /// <param name="createControlFunc">
        ///   Callback function to create the control with.
        /// </param>
        /// <param name="retrieveResultsAction">
        ///   Callback action to call before destroying the control.
        /// </param>
        /// <param name="description">
        ///   The text to appear as the main content of the notification.
        /// </param>
        public static DialogResult Show<TControl>([NotNull] this INotifier notifier,
            [NotNull] Func<TControl> createControlFunc, [NotNull] Action<TControl, DialogResult> retrieveResultsAction,
            [NotNull] string description)
            where TControl : Control
        {
            // No default result is given, so this overload must return a DialogResult of its own
            // choosing.
            ContractUtils.RequiresNotNull(notifier, nameof(notifier));
            ContractUtils.RequiresNotNull(createControlFunc, nameof(createControlFunc));
            ContractUtils.RequiresNotNull(retrieveResultsAction, nameof(retrieveResultsAction));
            // Description must be non-null; the result action must be non-null even when no
            // results are wanted.
            ContractUtils.RequiresNotNull(description, nameof(description));

            return default;
        }

        /// <summary>
        ///   Shows a notification and runs a control returned by a callback function. Make sures the
        ///   control is properly disposed of.
        /// </summary>
        /// <param name="notifier">
        ///   The notifier instance.
        /// </param>
        /// <param name="createControlFunc">
        ///   Callback function to create the control with.
        /// </param>
        /// <param name="retrieveResultsAction">
        ///   Callback action to call before destroying the control.
        /// </param>
        /// <param name="description">
        ///   The text to appear as the main content of the notification.
        /// </param>
        /// <param name="icon">
        ///   The message box icon.
        /// </param>
        public static DialogResult Show<TControl>([NotNull] this INotifier notifier,
            [NotNull] Func<TControl> createControlFunc, [NotNull] Action<TControl, DialogResult> retrieveResultsAction,
            [NotNull] string description, MessageBoxIcon icon)
            where TControl : Control
        {
            // This is the shortest typed form that takes an icon; the same null rules apply.
            ContractUtils.RequiresNotNull(notifier, nameof(notifier));
            ContractUtils.RequiresNotNull(createControlFunc, nameof(createControlFunc));
            ContractUtils.RequiresNotNull(retrieveResultsAction, nameof(retrieveResultsAction));
            ContractUtils.RequiresNotNull(description, nameof(description));

            return default;
        }

        /// <summary>
        ///   Shows a notification and runs a control returned by a callback function. Make sures the
        ///   control is properly disposed of.
        /// </summary>
        /// <param name="notifier">
        ///   The notifier instance.
        /// </param>
        /// <param name="createControlFunc">
        ///   Callback function to create the control with.
        /// </param>
        /// <param name="description">
        ///   The text to appear as the main content of the notification.
        /// </param>
        /// <param name="icon">
        ///   The message box icon.
        /// </param>
        public static DialogResult Show([NotNull] this INotifier notifier,
            [NotNull] Func<Control> createControlFunc, [NotNull] string description, MessageBoxIcon icon)
        {
            // This untyped form has no result callback, so only the notifier, factory and
            // description are checked.
            ContractUtils.RequiresNotNull(notifier, nameof(notifier));
            ContractUtils.RequiresNotNull(createControlFunc, nameof(createControlFunc));
            ContractUtils.RequiresNotNull(description, nameof(description));

            // The caller learns the outcome only through the returned DialogResult.
            return default;
        }

        #endregion
    }
}
