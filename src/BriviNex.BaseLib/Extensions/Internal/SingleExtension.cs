using System;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Provides extension methods for the <see cref="float" /> data type.
/// </summary>
[ComVisible(false)]
public static class SingleExtension
{
    /// <summary>
    /// Converts the value to a <see cref="BitArray" />, with untyped conversion (a direct bit conversion).
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>The <see cref="BitArray" />.</returns>
    [NotNull]
    public static BitArray ToBitArray(this float value)
    {
        // Uses the IEEE 754 bytes in machine byte order, so on little-endian hardware bit 0 is the
        // lowest mantissa bit and bit 31 the sign bit.
        return new BitArray(BitConverter.GetBytes(value));
    }
}
