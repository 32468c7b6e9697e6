using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Extensions
{
    /// <summary>
    /// Provides extension methods on the <c>System.Int32</c> class or interface.
    /// </summary>
    [ComVisible(false)]
    public static class Int32Extension
    {
        /// <summary>
        /// Returns a specific integer digit of this number.
        /// </summary>
        /// <param name="number">
        /// The number, whose digit is to be returned.
        /// </param>
        /// <param name="index">
        /// Zero-based index in the number, starting from the least significant digit.
        /// </param>
        /// <returns>
        /// The decoded digit. 0 is returned for all digits that are outside of the number.
        /// </returns>
        /// <remarks>
        /// The returned value is undefined for negative <paramref name="number"/> or <paramref name="index"/>.
        /// </remarks>
        public static int Digit(this int number, int index)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentOutOfRangeException>(number >= 0);
            System.Diagnostics.Contracts.Contract.Requires<ArgumentOutOfRangeException>(index >= 0);

            return Digit(number, index, 10);
        }

        /// <summary>
        /// Returns a specific integer digit of this number.
        /// </summary>
        /// <param name="number">
        /// The number, whose digit is to be returned.
        /// </param>
        /// <param name="index">
        /// Zero-based index in the number, starting from the least significant digit.
        /// </param>
        /// <param name="radix">
        /// Radix.
        /// </param>
        /// <returns>
        /// The decoded digit. 0 is returned for all digits that are outside of the number.
        /// </returns>
        /// <remarks>
        /// The returned value is undefined for negative <paramref name="number"/> or <paramref name="index"/>.
        /// </remarks>
        public static int Digit(this int number, int index, int radix)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentOutOfRangeException>(number >= 0);
            System.Diagnostics.Contracts.Contract.Requires<ArgumentOutOfRangeException>(index >= 0);
            System.Diagnostics.Contracts.Contract.Requires<ArgumentOutOfRangeException>(radix > 1);

            // Despite its name, this holds radix to the power of index, not only powers of ten.
            int tenpotIndex = 1;
            for (int i = 0; i < index; i++)
            {
                // Comparing against number / radix stops before the multiplication overflows once
                // the power exceeds the number; for 345 with index 5, the loop stops at 1000 and
                // returns 0.
                if (tenpotIndex > number / radix)
                    return 0;
                tenpotIndex *= radix;
            }
            // For number 345, index 1 and radix 10: div = 34, and 34 % 10 = 4.
            int div = number / tenpotIndex;
            return div % radix;
        }

        /// <summary>
        /// Checks whether a number is odd.
        /// </summary>
        /// <param name="number">
        /// This object.
        /// </param>
        /// <returns>
        /// True if the number is odd; false otherwise.
        /// </returns>
        public static bool IsOdd(this int number)
        {
            // The remainder is nonzero for negative odd numbers too, because -3 % 2 is -1.
            return number%2 != 0;
        }

        /// <summary>
        /// Returns all digits of a given number (whether nonzero or not).
        /// </summary>
        /// <param name="number">
        /// This object.
        /// </param>
        /// <returns>
        /// An IEnumerable collection containing all digits of the number.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [NotNull]
        public static IEnumerable<int> ToDigits(this int number)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentOutOfRangeException>(number >= 0);
            System.Diagnostics.Contracts.Contract.Ensures(System.Diagnostics.Contracts.Contract.ForAll(
                System.Diagnostics.Contracts.Contract.Result<IEnumerable<int>>(), i => 0 <= i && i < 10));

            return number.ToDigits(10);
        }

        /// <summary>
        /// Returns all digits of a given number (whether nonzero or not).
        /// </summary>
        /// <param name="number">
        /// This object.
        /// </param>
        /// <param name="radix">
        /// Radix (the base of used number system: binary, decimal, hexadecimal,...).
        /// </param>
        /// <returns>
        /// An IEnumerable collection containing all digits of the number.
        /// </returns>
        [NotNull]
        public static IEnumerable<int> ToDigits(this int number, int radix)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentOutOfRangeException>(number >= 0);
            System.Diagnostics.Contracts.Contract.Requires<ArgumentOutOfRangeException>(radix > 1);
            System.Diagnostics.Contracts.Contract.Ensures(System.Diagnostics.Contracts.Contract.ForAll(
                System.Diagnostics.Contracts.Contract.Result<IEnumerable<int>>(), i => 0 <= i && i < radix));

            // isFirst makes zero yield the single digit 0 instead of an empty sequence.
            bool isFirst = true;
            // Digits come least significant first; for example, 120 yields 0, 2, 1.
            while (number > 0 || isFirst)
            {
                isFirst = false;
                // The method is an iterator, so the contracts above are checked only when
                // enumeration starts, not when it is called.
                yield return number.Digit(0, radix);
                number /= radix;
            }
        }
    }
}
