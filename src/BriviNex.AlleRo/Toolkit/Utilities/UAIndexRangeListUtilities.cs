/*
 * Converts an SDK NumericRange into a UAIndexRangeList that holds one UAIndexRange per dimension.
 */
using Opc.Ua;
using JetBrains.Annotations;
using System.Collections.Generic;
using System.Linq;

namespace BriviNex.EasyOpc.UA.Toolkit.Utilities
{

internal static class UAIndexRangeListUtilities
{
    [NotNull, ItemNotNull]
    public static UAIndexRangeList FromSdkNumericRange(NumericRange sdkNumericRange)
    {
        // Zero dimensions returns the shared Empty list instead of building a new one.
        if (sdkNumericRange.Dimensions == 0)
            return UAIndexRangeList.Empty;
        var list = new List<UAIndexRange>();
        // A one-dimensional range is converted as a whole; with more dimensions each sub-range is
        // converted, in order.
        if (sdkNumericRange.Dimensions == 1)
            list.Add(UAIndexRangeUtilities.FromNumericRange(sdkNumericRange));
        else
        {
            NumericRange[] subRanges = sdkNumericRange.SubRanges;
            list.AddRange(subRanges.Select(UAIndexRangeUtilities.FromNumericRange));
        }
        return new UAIndexRangeList(list);
    }
}

}
