/*
 * Thin static wrappers that build OPC UA NumericRange values and read their Begin, Count and End.
 */
using System.Security;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities
{
    [SecuritySafeCritical]
    internal static class NumericRangeUtilities
    {
        /// <summary>
        /// Range given by a single begin index.
        /// </summary>
        public static NumericRange Create(int begin)
        {
            return new NumericRange(begin);
        }

        /// <summary>
        /// Range spanning begin to end as given, with no checks here.
        /// </summary>
        public static NumericRange Create(int begin, int end)
        {
            return new NumericRange(begin, end);
        }

        public static int GetBegin(NumericRange numericRange)
        {
            return numericRange.Begin;
        }

        public static int GetCount(NumericRange numericRange)
        {
            return numericRange.Count;
        }

        public static int GetEnd(NumericRange numericRange)
        {
            return numericRange.End;
        }
    }
}
