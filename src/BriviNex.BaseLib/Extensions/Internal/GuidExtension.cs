using System.Collections;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Text;

namespace BriviNex.BaseLib.Extensions.Internal;

/// <summary>
/// Extension methods for the <see cref="Guid"/> class.
/// </summary>
[PublicAPI]
[ComVisible(false)]
public static class GuidExtension
{
    /// <summary>
    /// Deconstructs a GUID into its components.
    /// </summary>
    /// <param name="value">Value to deconstruct.</param>
    /// <param name="a">1st component.</param>
    /// <param name="b">2nd component.</param>
    /// <param name="c">3rd component.</param>
    /// <param name="d">4th component.</param>
    /// <remarks>
    /// Without appropriate runtime supports, calling this method can cause allocation
    /// of more short-lived bytes. 
    /// </remarks>
    #pragma warning disable CA1801
    public static void Deconstruct(this Guid value, out int a, out short b, out short c, [NotNull] out byte[] d)
    #pragma warning restore CA1801
    {
        // ToByteArray stores the first three fields little-endian, which matches BitConverter on
        // little-endian machines, so a, b and c come out as the field values there.
        byte[] bytes = value.ToByteArray();
        a = BitConverter.ToInt32(bytes, 0);
        b = BitConverter.ToInt16(bytes, 4);
        c = BitConverter.ToInt16(bytes, 6);
        // A new eight-byte array is allocated on every call; the caller owns it.
        d = [bytes[8], bytes[9], bytes[10], bytes[11], bytes[12], bytes[13], bytes[14], bytes[15]];
    }
    
    /// <summary>
    /// Returns a string that represents the GUID encoded as Ascii85.
    /// </summary>
    [Pure, NotNull]
    public static string EncodeAsAscii85(this Guid guid)
    {
        Ascii85 encoder = new Ascii85();
        // A new encoder per call; the input is always the sixteen bytes of the GUID.
        return encoder.Encode(guid.ToByteArray());
    }

    /// <summary>
    /// Determines whether the GUID is empty.
    /// </summary>
    /// <param name="guid">GUID.</param>
    /// <returns>True if the GUID is empty, otherwise false.</returns>
    [Pure]
    public static bool IsEmpty(this Guid guid)
    {
        return guid == Guid.Empty;
    }

    /// <summary>
    /// Converts a GUID into bit array.
    /// </summary>
    /// <param name="value">Value to convert.</param>
    /// <returns>Bit array containing 128 bits.</returns>
    [Pure, NotNull]
    public static BitArray ToBitArray(this Guid value)
    {
        // Bit i of the result is bit (i mod 8) of byte (i / 8) of ToByteArray, so the bit order
        // follows the byte layout rather than the textual form.
        return new BitArray(value.ToByteArray());
    }

    /// <summary>
    /// Returns a <see cref="String"/> value that represents the current Guid value. If the Guid
    /// is empty, returns an empty string.
    /// </summary>
    /// <param name="value">GUID value.</param>
    [Pure, NotNull]
    public static string ToStringEmptyToEmpty(this Guid value)
    {
        // An all-zero GUID maps to string.Empty, so the result cannot be parsed back to
        // Guid.Empty.
        return IsEmpty(value) ? string.Empty : value.ToString();
    }

    /// <summary>
    /// Returns a <see cref="String"/> value that represents the current Guid value, using
    /// the specified format. If the Guid is empty, returns an empty string.
    /// </summary>
    /// <param name="value">Guid value.</param>
    /// <param name="format">The format.</param>
    [Pure, NotNull]
    public static string ToStringEmptyToEmpty(this Guid value, [NotNull] string format)
    {
        Always.RequiresNotNull(format);
        return IsEmpty(value) ? string.Empty : value.ToString(format);
    }
}
