using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Provides extension methods for the <see cref="sbyte" /> type.
/// </summary>
[ComVisible(false)]
public static class SByteExtension
{
    /// <summary>
    /// Converts the value to a <see cref="BitArray" />.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>The <see cref="BitArray" />.</returns>
    [NotNull]
    public static BitArray ToBitArray(this sbyte value)
    {
        // The unchecked cast keeps the two's-complement bits, so -1 gives eight set bits and bit 0
        // is the lowest bit.
        return new BitArray(new byte[] {unchecked((byte) value)});
    }
}
