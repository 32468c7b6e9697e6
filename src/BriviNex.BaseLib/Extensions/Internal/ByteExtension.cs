using System;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Extension methods for the byte value type.
/// </summary>
[ComVisible(false)]
public static class ByteExtension
{
    /// <summary>
    /// Converts this byte value to a <see cref="BitArray"/>.
    /// </summary>
    /// <returns>
    /// A <see cref="BitArray"/>.
    /// </returns>
    [NotNull]
    public static BitArray ToBitArray(this byte value)
    {
        // BitArray reads bytes least significant bit first, so index 0 is bit 0 of the byte; for
        // example 0x05 gives bits 0 and 2 set, eight bits in total.
        return new BitArray(new[] { value });
    }

    /// <summary>
    /// Converts this byte value to a <see cref="BitArray"/>.
    /// </summary>
    /// <param name="length">
    /// Number of bits to be included in the resulting object.
    /// </param>
    /// <returns>
    /// A <see cref="BitArray"/>.
    /// </returns>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="length"/> is less than zero.
    /// </exception>
    [NotNull]
    public static BitArray ToBitArray(this byte value, int length)
    {
        // Checked here because a negative Length on BitArray would otherwise throw from the setter
        // with a less specific parameter name.
        Always.Requires<ArgumentOutOfRangeException>(length >= 0, nameof(length));

        // Setting Length below 8 truncates the high bits, and above 8 pads with zero bits; for
        // example 0xFF with length 3 gives three set bits.
        return new BitArray(new[] { value }) { Length = length };
    }
}
