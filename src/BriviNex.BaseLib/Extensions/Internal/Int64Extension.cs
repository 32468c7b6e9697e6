using System.Collections;
using System.Globalization;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Extension methods for the <c>Int64</c> class.
/// </summary>
[PublicAPI]
[ComVisible(false)]
public static class Int64Extension
{
    /// <summary>
    /// Finds the minimum number of bits that is needed for the argument
    /// to be converted to a built-in signed integer type.
    /// </summary>
    /// <param name="value">Value.</param>
    [Pure]
    public static int FindMinimumBuiltInTypeBits(this long value)
    {
        // Ranges are signed, so 200 needs 16 bits and -128 needs 8.
        if (value is >= sbyte.MinValue and <= sbyte.MaxValue)
        {
            return 8;
        }
        if (value is >= short.MinValue and <= short.MaxValue)
        {
           return 16;
        }
        if (value is >= int.MinValue and <= int.MaxValue)
        {
           return 32;
        }

        return 64;
    }

    /// <summary>
    /// Gets the index of the first occurrence of a non-zero bit in the value.
    /// </summary>
    /// <param name="value">
    /// The value.
    /// </param>
    /// <returns>
    /// An index of the first occurrence of a non-zero bit or -1 if the value does not contain any.
    /// </returns>
    [Pure]
    public static int GetFirstFlagsBitIndex(this long value)
    {
        long bit = 1;
        // Checks from bit 0 upward; for 12 (binary 1100) the result is 2.
        for (int index = 0; index < 64; index++)
        {
            if ((value & bit) != 0)
            {
                return index;
            }
            // After index 63 the shift wraps to zero, which is harmless because the loop stops.
            bit <<= 1;
        }
        return -1;
    }

    /// <summary>
    /// Gets number of bits of the value that are not zero.
    /// </summary>
    /// <param name="value">
    /// The value.
    /// </param>
    /// <returns>
    /// The count of bits. 
    /// </returns>
    [Pure]
    public static int GetFlagsBitsCount(this long value)
    {
        // Negative values count the sign bit too, so -1 gives 64.
        int result = 0;
        long bit = 1;
        for (int index = 0; index < 64; index++)
        {
            if ((value & bit) != 0)
            {
                result += 1;
            }
            bit <<= 1;
        }
        return result;
    }

    /// <summary>
    /// Converts an integer number into bit array.
    /// </summary>
    /// <param name="value">Value to convert.</param>
    /// <returns>Bit array containing 64 bits.</returns>
    [Pure, NotNull]
    public static BitArray ToBitArray(this long value)
    {
        return new BitArray(BitConverter.GetBytes(value));
    }
    
    /// <summary>
    /// Converts an integer number into bit array.
    /// </summary>
    /// <param name="value">Value to convert.</param>
    /// <param name="bitCount">Amount of bits to represent the value.</param>
    /// <returns>Bit array containing <paramref name="bitCount"/> bits.</returns>
    /// <exception cref="OverflowException">
    /// Thrown when the value would not fit inside the number of bits specified.
    /// </exception>
    [Pure, NotNull]
    public static BitArray ToBitArray(this long value, int bitCount)
    {
        Always.Requires<ArgumentOutOfRangeException>(0 <= bitCount, nameof(bitCount));
        // BitConverter byte order makes bit i equal to value bit i only on little-endian machines.
        BitArray bitArray = new BitArray(BitConverter.GetBytes(value));
        // Resize if needed.
        // (This also checks range of the value, indirectly.)
        if (bitCount < TypeSizes.Int64Bits)
        {
            if (value >= 0)
            {
                // A non-negative value must be below 2^(bitCount-1); for 8 bits, 127 fits and 128
                // throws. With bitCount 0 the bound is 1, so only 0 fits.
                if (value >= (1L << Math.Max(0, bitCount - 1)))
                {
                    throw
                        new OverflowException(string.Format(CultureInfo.CurrentCulture,
                            "The non-negative value {0} does not fit into {1} signed integer bits.", value, bitCount)).SetErrorId("BriviNex.{279E55D6}");
                }
            }
            else
            {
                // bitCount 0 is tested first because the shift by -1 would be meaningless; for 8
                // bits, -128 fits and -129 throws.
                if (bitCount == 0 || value < -(1L << (bitCount - 1)))
                {
                    throw
                        new OverflowException(string.Format(CultureInfo.CurrentCulture,
                            "The negative value {0} does not fit into {1} signed integer bits.", value, bitCount)).SetErrorId("BriviNex.{D9AA12BA}");
                }
            }
        }
        // Truncating keeps the low bits, which for an in-range value still hold its
        // two's-complement form; a bitCount above 64 pads with false bits, not sign bits.
        bitArray.Length = bitCount;
        return bitArray;
    }
    
    /// <summary>
    /// Returns a string representation of a given number in a given radix.
    /// </summary>
    /// <param name="radix">Radix.</param>
    /// <remarks>
    /// Examples: 807 to radix 36 -&gt; "MN", 807 to radix 16 -&gt; "327", 807 to radix 2 -&gt; "1100100111".
    /// </remarks>
    [Pure, NotNull]
    public static string ToStringRadix(this long decimalNumber, int radix)
    {
        Always.Requires<ArgumentOutOfRangeException>(radix >= 2, Resource1.Int64Extension_ToStringRadix_The_radix_must_be_greater_than_or_equal_to_2_);
        Always.Requires<ArgumentOutOfRangeException>(radix <= 36, Resource1.Int64Extension_ToStringRadix_The_radix_must_be_less_than_or_equal_to_36_);

        // Zero returns "0", and negative numbers get a leading minus sign, as in the other
        // overload.
        return decimalNumber.ToStringRadix("0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ", radix);
    }

    /// <summary>
    /// Returns a string representation of a given number in a given radix, using
    /// given character set.
    /// </summary>
    /// <param name="digits">Set of characters to use for the resulting encoded number,
    /// from the least significant digit to the most significant digit.</param>
    /// <param name="radix">Radix of the resulting number.</param>
    [Pure, NotNull]
    public static string ToStringRadix(this long decimalNumber, [NotNull] string digits, int radix)
    {
        Always.RequiresNotNull(digits);
        Always.Requires<ArgumentOutOfRangeException>(radix >= 2, Resource1.Int64Extension_ToStringRadix_The_radix_must_be_greater_than_or_equal_to_2_);
        if (radix > digits.Length)
        {
            throw new ArgumentOutOfRangeException("The radix must be <= " + digits.Length).SetErrorId("BriviNex.{49E86D4A}");
        }
        // Zero would leave the loop below with no digit, so the first digit character is returned
        // directly.
        if (decimalNumber == 0)
        {
            return StringUtilities.FromChar(digits[0]);
        }

        // Sixty-four characters fit the longest radix-2 output.
        const int characterArraySize = 8 * sizeof(Int64);
        
        int result = characterArraySize - 1;
        // Math.Abs throws OverflowException for long.MinValue.
        long workNumber = Math.Abs(decimalNumber);
        char[] buffer = new char[characterArraySize];
        while (workNumber != 0)
        {
            int digitNumber = (int)(workNumber % radix);
            buffer[result--] = digits[digitNumber];
            workNumber /= radix;
        }
        // Digits were filled from the end of the buffer, so the string starts just after the last
        // written position.
        string resultS = new string(buffer, result + 1, characterArraySize - result - 1);
        if (decimalNumber < 0)
        {
            resultS = "-" + resultS;
        }
        return resultS;
    }
}
