using System;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Utilities.Internal;

#region class BitConverterUtilities

/// <summary>
/// Utilities related to the <see cref="BitConverter" /> class.
/// </summary>
[ComVisible(false)]
public static class BitConverterUtilities
{
    #region Public Static Methods

    /// <summary>
    /// Returns an array of 8-bit unsigned integers constructed from the specified hexadecimal string-represented integers.
    /// </summary>
    [NotNull]
    public static byte[] ArrayOfBytesFromString([NotNull] string hexaString)
    {
        Always.RequiresNotNull(hexaString, nameof(hexaString));

        var length = hexaString.Length;
        // Expects two hex digits per byte separated by one character, for example "0A-FF" has
        // length 5 and gives (5 + 1) / 3 = 2 bytes.
        var result = new byte[(length + 1) / 3];
        for (var i = 0; i < length; i += 3)
        {
            // Substring throws when the final group has fewer than two characters.
            result[i / 3] = Convert.ToByte(hexaString.Substring(i, 2), fromBase: 16);
        }
        return result;
    }

    /// <summary>
    /// Returns the specified Unicode character array as an array of bytes.
    /// </summary>
    [NotNull]
    public static byte[] GetBytes([NotNull] char[] value)
    {
        Always.RequiresNotNull(value, nameof(value));

        var size = value.Length;
        // Each char takes two bytes in the platform's byte order as BitConverter produces them.
        var result = new byte[size * 2]; // We could also use sizeof(char) instead of 2
        for (var i = 0; i < size; i++)
        {
            Array.Copy(BitConverter.GetBytes(value[i]), 0, result, i * 2, 2);
        }

        return result;
    }

    /// <summary>
    /// Returns the specified unsigned 32-bit integer value as an array of bytes.
    /// </summary>
    [NotNull]
    public static byte[] GetBytes(uint value, bool littleEndian)
    {
        var result = BitConverter.GetBytes(value);
        // BitConverter uses platform order, so bytes are reversed only when the requested order
        // differs.
        if (littleEndian != BitConverter.IsLittleEndian)
        {
            return Enumerable.Reverse(result).ToArray();
        }
        return result;
    }

    /// <summary>
    /// Returns a 32-bit unsigned integer converted from four bytes at a specified position in a byte array.
    /// </summary>
    public static uint ToUInt32([NotNull] byte[] value, int startIndex, bool littleEndian)
    {
        Always.RequiresNotNull(value, nameof(value));
        // Only the start is checked; fewer than four bytes from startIndex makes the conversion
        // throw.
        Always.Requires(0 <= startIndex && startIndex <= value.Length - 1, nameof(startIndex));

        if (littleEndian == System.BitConverter.IsLittleEndian)
        {
            return System.BitConverter.ToUInt32(value, startIndex);
        }
        // The four bytes are copied out and reversed before conversion to read them in the
        // requested order.
        return System.BitConverter.ToUInt32(value.Skip(startIndex).Take(sizeof(uint)).Reverse().ToArray(), 0);
    }

    #endregion // Public Static Methods
}

#endregion // class BitConverterUtilities
