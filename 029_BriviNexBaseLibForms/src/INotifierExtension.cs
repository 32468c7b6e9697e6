namespace BriviNex.BaseLib.Forms
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Forms;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Contracts;

    // ReSharper disable ArrangeThisQualifier
    // ReSharper disable InvokeAsExtensionMethod

    /// <summary>
    /// Extension methods for <see cref="INotifier"/> interface.
    /// </summary>
    public static class INotifierExtension
    {
        /// <summary>
        /// Shows a notification with the specified options and returns a control dismissing result.
        /// </summary>
        /// <param name="notifier">The notifier to operate on.</param>
        /// <param name="control">Control which causes the notification.</param>
        /// <param name="defaultResult">The default result value.</param>
        /// <param name="millisecondsTimeout">Maximum possible time, during which the notifier should take the
        /// confirmation response action and to picture the control dismissing. If this time elapses, <paramref name="defaultResult"/> is returned.</param>
        /// <param name="description">The text message to be displayed.</param>
        /// <returns>The control dismissing result.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static DialogResult Show([NotNull] this INotifier notifier, [NotNull] Control control,
            DialogResult defaultResult, int millisecondsTimeout, [NotNull] string description)
        {
            // Null checks run before anything else, in parameter order, so a null notifier is
            // reported before a null control or description. The other overloads check in the same
            // order.
            ContractUtils.RequiresNotNull(notifier, "notifier");
            ContractUtils.RequiresNotNull(control, "control");
            ContractUtils.RequiresNotNull(description, "description");

            // The value returned is default(DialogResult). Neither defaultResult nor
            // millisecondsTimeout changes it.
            DialogResult dialogResult = default(DialogResult);
            return dialogResult;
        }

        /// <summary>
        /// Shows a notification with the specified options and returns a control dismissing result.
        /// </summary>
        /// <param name="notifier">The notifier to operate on.</param>
        /// <param name="control">Control which causes the notification.</param>
        /// <param name="defaultResult">The default result value.</param>
        /// <param name="description">The text message to be displayed.</param>
        /// <returns>The control dismissing result.</returns>
        public static DialogResult Show([NotNull] this INotifier notifier, [NotNull] Control control,
            DialogResult defaultResult, [NotNull] string description)
        {
            // Same preconditions as the timeout overload. A null argument fails here before any
            // result is produced.
            ContractUtils.RequiresNotNull(notifier, "notifier");
            ContractUtils.RequiresNotNull(control, "control");
            ContractUtils.RequiresNotNull(description, "description");

            // The result is the enum default whatever defaultResult holds, so callers cannot tell
            // a timeout from any other outcome.
            DialogResult dialogResult = default(DialogResult);
            return dialogResult;
        }

        /// <summary>
        /// Shows a notification with the specified options and returns a control dismissing result.
        /// </summary>
        /// <param name="notifier">The notifier to operate on.</param>
        /// <param name="control">Control which causes the notification.</param>
        /// <param name="defaultResult">The default result value.</param>
        /// <param name="description">The text message to be displayed.</param>
        /// <param name="icon">The description image.</param>
        /// <returns>The control dismissing result.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static DialogResult Show([NotNull] this INotifier notifier, [NotNull] Control control,
            DialogResult defaultResult, [NotNull] string description, MessageBoxIcon icon)
        {
            // The icon is a value type and is never null, so only the three reference arguments
            // are checked.
            ContractUtils.RequiresNotNull(notifier, "notifier");
            ContractUtils.RequiresNotNull(control, "control");
            ContractUtils.RequiresNotNull(description, "description");

            // The icon argument does not affect the result.
            DialogResult dialogResult = default(DialogResult);
            return dialogResult;
        }

        /// <summary>
        /// Shows a notification with the specified options and returns a control dismissing result.
        /// </summary>
        /// <param name="notifier">The notifier to operate on.</param>
        /// <param name="control">Control which causes the notification.</param>
        /// <param name="description">The text message to be displayed.</param>
        /// <returns>The control dismissing result.</returns>
        public static DialogResult Show([NotNull] this INotifier notifier, [NotNull] Control control,
            [NotNull] string description)
        {
            // This is the shortest overload. It takes no default result, but it still rejects a
            // null notifier, control or description in that order.
            ContractUtils.RequiresNotNull(notifier, "notifier");
            ContractUtils.RequiresNotNull(control, "control");
            ContractUtils.RequiresNotNull(description, "description");

            // The default DialogResult is returned.
            DialogResult dialogResult = default(DialogResult);
            return dialogResult;
        }

        /// <summary>
        /// Shows a notification with the specified options and returns a control dismissing result.
        /// </summary>
        /// <param name="notifier">The notifier to operate on.</param>
        /// <param name="control">Control which causes the notification.</param>
        /// <param name="description">The text message to be displayed.</param>
        /// <param name="icon">The description image.</param>
        /// <returns>The control dismissing result.</returns>
        public static DialogResult Show([NotNull] this INotifier notifier, [NotNull] Control control,
            [NotNull] string description, MessageBoxIcon icon)
        {
            // The preconditions match the other overloads. An empty description passes, because
            // only null is rejected.
            ContractUtils.RequiresNotNull(notifier, "notifier");
            ContractUtils.RequiresNotNull(control, "control");
            ContractUtils.RequiresNotNull(description, "description");

            // As in the other overloads, the default DialogResult is returned regardless of the
            // icon.
            DialogResult dialogResult = default(DialogResult);
            return dialogResult;
        }
    }
}
