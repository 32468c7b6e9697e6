using System;
using System.Collections;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Extension methods for <see cref="System.UInt16"/> type.
/// </summary>
[ComVisible(false)]
public static class UInt16Extension
{
    #region Public Methods

    /// <summary>
    /// Converts a <see cref="ushort"/> to a <see cref="BitArray"/>.
    /// </summary>
    /// <param name="value">
    /// The value.
    /// </param>
    /// <returns>
    /// The <see cref="BitArray"/>.
    /// </returns>
    /// <remarks>
    /// The returned <see cref="BitArray"/> always has 16 elements.
    /// </remarks>
    [NotNull]
    public static BitArray ToBitArray(this ushort value)
    {
        // BitConverter emits platform byte order, so bit indices follow machine endianness; on
        // little-endian, index 0 is the least significant bit.
        return new BitArray(BitConverter.GetBytes(value));
    }

    #endregion
}
