using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Globalization;

using BriviNex.BaseLib.Diagnostics;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Extension methods for <see cref="System.UInt64"/> type.
/// </summary>
[ComVisible(false)]
public static class UInt64Extension
{
    #region Public Methods

    /// <summary>
    /// Returns the minimum number of bits that are necessary to represent the <paramref name="value" /> on a platform
    /// using built-in unsigned integer types.
    /// </summary>
    /// <param name="value">
    /// The value to represent.
    /// </param>
    public static int FindMinimumBuiltInTypeBits(this ulong value)
    {
        // Bounds are the maximum values of byte, ushort and uint; for example, 256 needs 16 bits
        // and 0 still needs 8.
        if (value <= 255)
            return 8;
        if (value <= 65535)
            return 16;
        if (value <= 4294967295)
            return 32;
        return 64;
    }

    /// <summary>
    /// Returns the number that corresponds to the count of set bits in the <paramref name="value" />; if the <paramref
    /// name="value" /> is a value of "flags" type, the function returns the number of set flags.
    /// </summary>
    /// <param name="value">
    /// The value to calculate set bits for.
    /// </param>
    public static int GetFlagsBitsCount(this ulong value)
    {
        int result = 0;
        ulong bitMask = 1;
        // All 64 positions are tested one by one; for example, 0b1011 counts 3.
        for (int index = 0; index < 64; index++)
        {
            if ((value & bitMask) != 0)
                result++;
            bitMask <<= 1;
        }
        return result;
    }

    /// <summary>
    /// Converts a <see cref="ulong"/> to a <see cref="BitArray"/>.
    /// </summary>
    /// <param name="value">
    /// The value.
    /// </param>
    /// <returns>
    /// The <see cref="BitArray"/>.
    /// </returns>
    /// <remarks>
    /// The returned <see cref="BitArray"/> always has 64 elements.
    /// </remarks>
    [NotNull]
    public static BitArray ToBitArray(this ulong value)
    {
        return new BitArray(BitConverter.GetBytes(value));
    }

    /// <summary>
    /// Converts a <see cref="ulong"/> to a <see cref="BitArray"/>, whose length will have the number of elements
    /// specified, if it can be represented in that size.
    /// </summary>
    /// <param name="value">
    /// The value to convert.
    /// </param>
    /// <param name="bitCount">
    /// Specifies the number of bit to be contained in the resulting array.
    /// </param>
    /// <returns>
    /// The resulting <see cref="BitArray"/>.
    /// </returns>
    /// <exception cref="OverflowException">
    /// The value to convert does not fit in the number of bits specified.
    /// </exception>
    [NotNull]
    public static BitArray ToBitArray(this ulong value, int bitCount)
    {
        // Zero is allowed and yields an empty array when value is 0; any other value overflows.
        Always.Requires<ArgumentOutOfRangeException>(0 <= bitCount, nameof(bitCount));

        BitArray result = new BitArray(BitConverter.GetBytes(value));

        // Shift on long: for bitCount 63, 1L << 63 is negative and the cast gives 2^63, which is
        // correct. Example: value 8 with bitCount 3 overflows since 8 >= 2^3.
        if ((bitCount < 64) && (value >= (ulong) (1L << bitCount)))
        {
            throw new OverflowException(
                    String.Format(CultureInfo.CurrentCulture,
                            "The value {0} does not fit into {1} unsigned integer bits.", value, bitCount))
                    .SetErrorId("BriviNex.{12123542}");
        }

        // Setting Length truncates the high bits, which are zero after the check, or pads with
        // false when bitCount is more than 64.
        result.Length = bitCount;
        return result;
    }

    #endregion
}
