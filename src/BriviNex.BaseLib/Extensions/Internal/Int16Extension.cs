using System.Collections;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Extension methods for the <c>Int16</c> class.
/// </summary>
[PublicAPI]
[ComVisible(false)]
public static class Int16Extension
{
    /// <summary>
    /// Converts an integer number into bit array.
    /// </summary>
    /// <param name="value">Value to convert.</param>
    /// <returns>Bit array containing 16 bits.</returns>
    [Pure, NotNull]
    public static BitArray ToBitArray(this short value)
    {
        // Bit 0 of the result is the least significant bit on little-endian machines, because
        // GetBytes uses machine byte order.
        return new BitArray(BitConverter.GetBytes(value));
    }
}
