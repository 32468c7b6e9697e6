/*
 * Converts one SDK NumericRange dimension into a UAIndexRange.
 */
using Opc.Ua;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.Utilities
{

internal static class UAIndexRangeUtilities
{
    [NotNull]
    internal static UAIndexRange FromNumericRange(NumericRange sdkNumericRange)
    {
        // A negative End is treated as a single index at Begin, so Begin 4 with End -1 gives index
        // 4.
        if (sdkNumericRange.End < 0)
            return new UAIndexRange(sdkNumericRange.Begin);
        else
            return new UAIndexRange(sdkNumericRange.Begin, sdkNumericRange.End);
    }
}

}
