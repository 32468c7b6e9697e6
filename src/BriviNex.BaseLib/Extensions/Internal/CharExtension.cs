using System;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Extension methods for the <see cref="char"/> value type.
/// </summary>
[ComVisible(false)]
public static class CharExtension
{
    /// <summary>
    /// Determines whether the value is ASCII-compatible, i.e. if it is less than 256 (which is 100 in hexadecimal).
    /// </summary>
    /// <returns>
    /// true if the value is less than 256; otherwise, false.
    /// </returns>
    /// <remarks>
    /// Null character is accepted as ASCII-compatible.
    /// </remarks>
    public static bool Is8BitOnly(this char value)
    {
        // Values from 128 to 255 are Latin-1 rather than strict ASCII, yet they pass this test
        // too.
        return value < 256;
    }

    /// <summary>
    /// Converts this character value to a <see cref="BitArray"/>.
    /// </summary>
    /// <returns>
    /// A <see cref="BitArray"/>.
    /// </returns>
    [NotNull]
    public static BitArray ToBitArray(this char value)
    {
        // BitConverter uses the machine byte order, so on little-endian hosts bits 0 to 7 are the
        // low byte; the result always has 16 bits.
        return new BitArray(BitConverter.GetBytes(value));
    }
}
