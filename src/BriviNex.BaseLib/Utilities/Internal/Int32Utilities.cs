using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Utilities.Internal
{
    // ReSharper disable once InconsistentNaming
    /// <summary>
    /// Provides utility methods associated with <see cref="Int32" />.
    /// </summary>
    [ComVisible(false)]
    public static class Int32Utilities
    {
        /// <summary>
        /// Adds two signed integers and limits the result to the range of <see cref="Int32" />.
        /// </summary>
        /// <param name="first">First addend.</param>
        /// <param name="second">Second addend.</param>
        /// <returns>The sum, limited to the range of <see cref="Int32" />.</returns>
        public static int ClampedAdd(int first, int second)
        {
            // The sum is done in long so it cannot overflow before clamping; for example,
            // int.MaxValue + 1 gives int.MaxValue.
            return (int)Math.Max(Int32.MinValue, Math.Min((long)first + second, Int32.MaxValue));
        }

        /// <summary>
        /// Constructs a number from a list of digits. The digits are in decimal.
        /// </summary>
        /// <param name="digits">Digits to use.</param>
        /// <returns>The resulting number.</returns>
        public static int FromDigits([NotNull] IEnumerable<int> digits)
        {
            Always.RequiresNotNull(digits, nameof(digits));
            // The sequence is enumerated more than once, once per check and once to build the
            // number, so it must give the same items each time.
            Always.Requires<ArgumentOutOfRangeException>(digits.All(i => (i >= 0) && (i < 10)), nameof(digits));
            return FromDigits(digits, 10);
        }

        /// <summary>
        /// Constructs a number from a list of digits. The digits are in the specified radix (base).
        /// </summary>
        /// <param name="digits">Digits to use.</param>
        /// <param name="radix">Radix to apply to construct the number.</param>
        /// <returns>The resulting number.</returns>
        public static int FromDigits([NotNull] IEnumerable<int> digits, int radix)
        {
            Always.RequiresNotNull(digits, nameof(digits));
            Always.Requires<ArgumentOutOfRangeException>(radix > 1, nameof(radix));
            // Radix must be at least 2, because a radix of 1 would keep the multiplier at 1.
            Always.Requires<ArgumentOutOfRangeException>(digits.All(i => (0 <= i) && (i < radix)), nameof(digits));

            // Digits are in the little-endian order, e.g. for "569", we receive IEnumerable<int> { 9, 6, 5 }.
            int result = 0;
            int multiplier = 1;
            foreach (var digit in digits)
            {
                // Example: { 9, 6, 5 } in radix 10 gives 9·1 + 6·10 + 5·100 = 569. An empty
                // sequence gives 0, and results beyond the int range wrap around without any
                // check.
                result += multiplier * digit;
                multiplier *= radix;
            }
            return result;
        }
    }
}
