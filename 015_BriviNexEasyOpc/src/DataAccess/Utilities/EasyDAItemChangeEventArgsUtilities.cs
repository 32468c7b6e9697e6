/*
 * Decides whether a DataAccess item-change event's value, timestamp and quality data is valid for
 * type T, accepting events that carry none.
 */
namespace BriviNex.EasyOpc.DataAccess.Utilities
{
    internal static class EasyDAItemChangeEventArgsUtilities
    {
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        public static bool IsValid<T>(
            [JetBrains.Annotations.NotNull] DataAccess.OperationModel.EasyDAItemChangedEventArgs eventArgs
            )
        {
            // Throws ArgumentNullException when eventArgs is null.
            if (eventArgs == null) throw new System.ArgumentNullException("eventArgs");

            // A null Vtq counts as valid; otherwise the result is whatever
            // DAVtqUtilities.IsValid<T> returns.
            return eventArgs.Vtq == null || DAVtqUtilities.IsValid<T>(eventArgs.Vtq);
        }
    }
}
