using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Utilities
{
    /// <summary>
    /// Validation helper for item-change event arguments; the type parameter is not used by the
    /// shown body.
    /// </summary>
    internal static class EasyDAItemChangeEventArgsUtilities
    {
        /// <summary>
        ///     Returns a value indicating whether this instance is valid.
        /// </summary>
        /// <param name="eventArgs">Event arguments to validate.</param>
        /// <returns>True if the instance is valid; otherwise, false.</returns>
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        public static bool IsValid<T>([NotNull] EasyDAItemChangedEventArgs eventArgs)
        {
            // Only a null argument is rejected; any non-null instance counts as valid.
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
            return true;
        }
    }
}
