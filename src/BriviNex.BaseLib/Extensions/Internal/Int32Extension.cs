using System.Collections;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Extension methods for the <c>Int32</c> class.
/// </summary>
[PublicAPI]
[ComVisible(false)]
public static class Int32Extension
{
    /// <summary>
    /// Returns specific digit of an integer number.
    /// </summary>
    /// <param name="number">Number.</param>
    /// <param name="index">Index of the digit to return.</param>
    /// <returns>The digit expressed as an integer.</returns>
    [Pure]
    public static int Digit(this int number, int index)
    {
        // Digits are counted from the least significant, so Digit(1234, 0) is 4.
        Always.Requires<ArgumentOutOfRangeException>(number >= 0, nameof(number));
        Always.Requires<ArgumentOutOfRangeException>(index >= 0, nameof(index));
        // An index beyond the last digit yields 0, as does any index for number 0, since ToDigits
        // yields nothing for zero.
        return number.ToDigits(10).Skip(index).FirstOrDefault();
    }
    
    /// <summary>
    /// Returns specific digit of an integer number, allowing arbitrary radix.
    /// </summary>
    /// <param name="number">Number.</param>
    /// <param name="index">Index of the digit to return.</param>
    /// <param name="radix">Radix of the number.</param>
    /// <returns>The digit expressed as an integer.</returns>
    [Pure]
    public static int Digit(this int number, int index, int radix)
    {
        Always.Requires<ArgumentOutOfRangeException>(number >= 0, nameof(number));
        Always.Requires<ArgumentOutOfRangeException>(index >= 0, nameof(index));
        Always.Requires<ArgumentOutOfRangeException>(radix > 1, nameof(radix));

        return number.ToDigits(radix).Skip(index).FirstOrDefault();
    }

    /// <summary>
    /// Determines whether the number is odd.
    /// </summary>
    /// <param name="number">Number.</param>
    /// <returns>True if the number is odd, false otherwise.</returns>
    public static bool IsOdd(this int number)
    {
        // The inequality, not equality with 1, is needed because % keeps the sign: -3 % 2 is -1.
        return number % 2 != 0;
    }
    
    /// <summary>
    /// Converts an integer number into bit array.
    /// </summary>
    /// <param name="value">Value to convert.</param>
    /// <returns>Bit array containing 32 bits.</returns>
    [Pure, NotNull]
    public static BitArray ToBitArray(this int value)
    {
        // Byte order of GetBytes is machine order, so bit 0 is the least significant bit only on
        // little-endian machines.
        return new BitArray(BitConverter.GetBytes(value));
    }
    
    /// <summary>
    /// Converts an integer number into a sequence of digits.
    /// </summary>
    /// <param name="number">Number.</param>
    /// <returns>Sequence of integers, representing individual digits. The digits
    /// are in reverse order, e.g. number 13 converted to decimal digits would be (3, 1).</returns>
    [Pure, NotNull]
    public static IEnumerable<int> ToDigits(this int number)
    {
        // This check runs on the first enumeration, not at the call, because the delegated
        // overload is an iterator.
        Always.Requires<ArgumentOutOfRangeException>(number >= 0, nameof(number));
        return number.ToDigits(10);
    }

    /// <summary>
    /// Converts an integer number into a sequence of digits, allowing arbitrary radix.
    /// </summary>
    /// <param name="number">Number.</param>
    /// <param name="radix">Radix of the number.</param>
    /// <returns>Sequence of integers, representing individual digits. The digits
    /// are in reverse order, e.g. hexadecimal number 0x16 converted to digits in radix 16
    /// would be (6, 1).</returns>
    [Pure, NotNull]
    public static IEnumerable<int> ToDigits(this int number, int radix)
    {
        // As an iterator method, these checks run only when enumeration begins.
        Always.Requires<ArgumentOutOfRangeException>(number >= 0, nameof(number));
        Always.Requires<ArgumentOutOfRangeException>(radix > 1, nameof(radix));

        // Zero yields an empty sequence, not a single 0 digit.
        while (number != 0)
        {
            int digit = number % radix;
            yield return digit;
            number /= radix;
        }
    }
}
