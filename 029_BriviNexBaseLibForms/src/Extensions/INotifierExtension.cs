using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Extensions
{
    /// <summary>
    /// Extension methods to <see cref="INotifier"/>.
    /// </summary>
    [ComVisible(false)]
    public static class INotifierExtension
    {
        // ====================================================================
        // Show

        /// <summary>
        /// Shows a control wrapped in a form as a dialog, and returns the specified subset of its results.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static DialogResult Show<TControl>(
            [NotNull] this INotifier notifier,
            [NotNull] Func<TControl> createControlFunc,
            [NotNull] Action<TControl, DialogResult> retrieveResultsAction,
            DialogResult defaultResult,
            int millisecondsTimeout,
            [NotNull] string description,
            MessageBoxIcon messageBoxIcon)
            where TControl : Control
        {
            // Check arguments (further checking is done in methods invoked)
            ContractUtils.RequiresNotNull(notifier, "notifier");
            // The lambda below captures these delegates, so a null one would otherwise fail only
            // later, inside the shown dialog, instead of here at the call site.
            ContractUtils.RequiresNotNull(createControlFunc, "createControlFunc");
            ContractUtils.RequiresNotNull(retrieveResultsAction, "retrieveResultsAction");
            ContractUtils.RequiresNotNull(description, "description");

            // Return
            return notifier.Show(
                (System.Func<Control>)createControlFunc,
                (Control untypedControl, DialogResult dialogResult) =>
                {
                    // The cast cannot fail for controls made by createControlFunc, because the
                    // untyped Show receives that same delegate as its factory and hands back
                    // whatever it built.
                    TControl control = (TControl)untypedControl;
                    // The typed callback runs inside the untyped result callback, so it sees the
                    // control before the wrapping form lets it go.
                    retrieveResultsAction(control, dialogResult);
                },
                defaultResult: defaultResult,
                millisecondsTimeout: millisecondsTimeout,
                persistence: null,
                descriptionAccordingToResult: null,
                description: description,
                additionalInfo: null,
                messageBoxIcon: messageBoxIcon);
        }

        /// <summary>
        /// Shows a control wrapped in a form as a dialog, and returns the specified subset of its results.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static DialogResult Show<TControl>(
            [NotNull] this INotifier notifier,
            [NotNull] Func<TControl> createControlFunc,
            [NotNull] Action<TControl, DialogResult> retrieveResultsAction,
            DialogResult defaultResult,
            int millisecondsTimeout,
            [NotNull] string description)
            where TControl : Control
        {
            // These checks repeat those of the overload called below so that the exception names
            // the caller's argument at this entry point.
            ContractUtils.RequiresNotNull(notifier, "notifier");
            ContractUtils.RequiresNotNull(createControlFunc, "createControlFunc");
            ContractUtils.RequiresNotNull(retrieveResultsAction, "retrieveResultsAction");
            ContractUtils.RequiresNotNull(description, "description");

            // Return
            return notifier.Show(createControlFunc, retrieveResultsAction, defaultResult,
                millisecondsTimeout, description, MessageBoxIcon.None);
        }

        /// <summary>
        /// Shows a control wrapped in a form as a dialog, and returns the specified subset of its results.
        /// </summary>
        public static DialogResult Show<TControl>(
            [NotNull] this INotifier notifier,
            [NotNull] Func<TControl> createControlFunc,
            [NotNull] Action<TControl, DialogResult> retrieveResultsAction,
            DialogResult defaultResult,
            [NotNull] string description)
            where TControl : Control
        {
            // Timeout.Infinite is passed on below, so this overload never closes the dialog on its
            // own; defaultResult matters only when the dialog ends without an explicit choice.
            ContractUtils.RequiresNotNull(notifier, "notifier");
            ContractUtils.RequiresNotNull(createControlFunc, "createControlFunc");
            ContractUtils.RequiresNotNull(retrieveResultsAction, "retrieveResultsAction");
            ContractUtils.RequiresNotNull(description, "description");

            // Return
            return notifier.Show(createControlFunc, retrieveResultsAction, defaultResult, Timeout.Infinite,
                description);
        }

        /// <summary>
        /// Shows a control wrapped in a form as a dialog, and returns the specified subset of its results.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static DialogResult Show<TControl>(
            [NotNull] this INotifier notifier,
            [NotNull] Func<TControl> createControlFunc,
            [NotNull] Action<TControl, DialogResult> retrieveResultsAction,
            DialogResult defaultResult,
            [NotNull] string description,
            MessageBoxIcon icon)
            where TControl : Control
        {
            // Same as the overload without an icon, except that the icon is passed on rather than
            // MessageBoxIcon.None.
            ContractUtils.RequiresNotNull(notifier, "notifier");
            ContractUtils.RequiresNotNull(createControlFunc, "createControlFunc");
            ContractUtils.RequiresNotNull(retrieveResultsAction, "retrieveResultsAction");
            ContractUtils.RequiresNotNull(description, "description");

            // Return
            return notifier.Show(createControlFunc, retrieveResultsAction, defaultResult, Timeout.Infinite,
                description, icon);
        }

        /// <summary>
        /// Shows a control wrapped in a form as a dialog, and returns the specified subset of its results.
        /// </summary>
        public static DialogResult Show<TControl>(
            [NotNull] this INotifier notifier,
            [NotNull] Func<TControl> createControlFunc,
            [NotNull] Action<TControl, DialogResult> retrieveResultsAction,
            [NotNull] string description)
            where TControl : Control
        {
            // With no default given, DialogResult.Cancel is assumed, so a dialog that ends without
            // an explicit choice reads as cancelled.
            ContractUtils.RequiresNotNull(notifier, "notifier");
            ContractUtils.RequiresNotNull(createControlFunc, "createControlFunc");
            ContractUtils.RequiresNotNull(retrieveResultsAction, "retrieveResultsAction");
            ContractUtils.RequiresNotNull(description, "description");

            // Return
            return notifier.Show(createControlFunc, retrieveResultsAction, DialogResult.Cancel, Timeout.Infinite,
                description);
        }

        /// <summary>
        /// Shows a control wrapped in a form as a dialog, and returns the specified subset of its results.
        /// </summary>
        public static DialogResult Show<TControl>(
            [NotNull] this INotifier notifier,
            [NotNull] Func<TControl> createControlFunc,
            [NotNull] Action<TControl, DialogResult> retrieveResultsAction,
            [NotNull] string description,
            MessageBoxIcon icon)
            where TControl : Control
        {
            // Cancel is the default result here as well; the icon is passed on unchanged.
            ContractUtils.RequiresNotNull(notifier, "notifier");
            ContractUtils.RequiresNotNull(createControlFunc, "createControlFunc");
            ContractUtils.RequiresNotNull(retrieveResultsAction, "retrieveResultsAction");
            ContractUtils.RequiresNotNull(description, "description");

            // Return
            return notifier.Show(createControlFunc, retrieveResultsAction, DialogResult.Cancel,
                description, icon);
        }

        /// <summary>
        /// Shows a control wrapped in a form as a dialog, and returns the specified subset of its results.
        /// </summary>
        public static DialogResult Show(
            [NotNull] this INotifier notifier,
            [NotNull] Func<Control> createControlFunc,
            [NotNull] string description,
            MessageBoxIcon icon)
        {
            // Check arguments (further checking is done in methods invoked)
            ContractUtils.RequiresNotNull(notifier, "notifier");
            // This overload fetches no results, so the callback is a no-op and the default result
            // is DialogResult.OK rather than Cancel.
            ContractUtils.RequiresNotNull(createControlFunc, "createControlFunc");
            ContractUtils.RequiresNotNull(description, "description");

            // Return
            return notifier.Show<Control>(
                createControlFunc, (Control control, DialogResult dialogResult) => { }, DialogResult.OK,
                description, icon);
        }
    }
}
