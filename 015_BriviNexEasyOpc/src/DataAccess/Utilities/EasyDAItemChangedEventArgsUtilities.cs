/*
 * Checks whether an item-changed event carries a value usable as TValue; a missing Vtq counts as
 * valid.
 */
namespace BriviNex.EasyOpc.DataAccess.Utilities;

using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.DataAccess.OperationModel;

// ReSharper disable once InconsistentNaming
internal static class EasyDAItemChangedEventArgsUtilities
{
    [Pure]
    public static bool IsValid<TValue>([NotNull] EasyDAItemChangedEventArgs eventArgs)
    {
        // The null check comes first, so DAVtqUtilities.IsValid never receives a null Vtq.
        return eventArgs.Vtq == null || DAVtqUtilities.IsValid<TValue>(eventArgs.Vtq);
    }
}
