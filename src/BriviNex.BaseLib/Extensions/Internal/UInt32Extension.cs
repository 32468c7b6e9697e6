using System;
using System.Collections;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Extension methods for <see cref="System.UInt32"/> type.
/// </summary>
[ComVisible(false)]
public static class UInt32Extension
{
    #region Public Methods

    /// <summary>
    /// Converts a <see cref="uint"/> to a <see cref="BitArray"/>.
    /// </summary>
    /// <param name="value">
    /// The value.
    /// </param>
    /// <returns>
    /// The <see cref="BitArray"/>.
    /// </returns>
    /// <remarks>
    /// The returned <see cref="BitArray"/> always has 32 elements.
    /// </remarks>
    [NotNull]
    public static BitArray ToBitArray(this uint value)
    {
        // Four bytes give 32 bits; index order follows BitConverter's platform byte order,
        // starting from the low bit on little-endian machines.
        return new BitArray(BitConverter.GetBytes(value));
    }

    #endregion
}
