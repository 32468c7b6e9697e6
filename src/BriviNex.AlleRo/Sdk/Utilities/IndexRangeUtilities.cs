/*
 * Converts an index range list to its string form, returning null rather than an empty string when
 * the list has no ranges.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities
{
    internal static class IndexRangeUtilities
    {
        [CanBeNull]
        public static string FromUAIndexRangeList([NotNull][ItemNotNull] UAIndexRangeList uaIndexRangeList)
        {
            // ReSharper disable once ConvertIfStatementToReturnStatement
            if (uaIndexRangeList.Count > 0)
            {
                return uaIndexRangeList.AsString;
            }

            return null;
        }
    }
}
