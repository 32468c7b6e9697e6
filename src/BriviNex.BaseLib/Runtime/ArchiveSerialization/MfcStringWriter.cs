/*
 * Encodes a string in the length-prefixed layout MfcStringReader decodes. It uses one byte per
 * char when StringExtension.Is8BitOnly holds, and two bytes per char otherwise or when
 * forceUnicode is set.
 */
namespace BriviNex.BaseLib.Runtime.ArchiveSerialization;

using Diagnostics;
using BaseLib.Extensions.Internal;
using BaseLib.Utilities.Internal;

[ComVisible(false)]
public static class MfcStringWriter
{
    public static void WriteCString([NotNull]
    BinaryWriter writer,
    [NotNull]
    string s)
    {
        Always.RequiresNotNull(writer, "writer");
        Always.RequiresNotNull(s, "s");
        WriteCString(writer, s, false);
    }

    public static void WriteCString([NotNull]
    BinaryWriter writer,
    [NotNull]
    string s,
    bool forceUnicode)
    {
        Always.RequiresNotNull(writer, "writer");
        Always.RequiresNotNull(s, "s");
        var length = s.Length;
        var isUnicode = forceUnicode || !StringExtension.Is8BitOnly(s);
        WriteStringLength(writer, (uint)length, isUnicode);
        writer.Write(isUnicode
            ? BitConverterUtilities.GetBytes(s.ToCharArray())
            : StringExtension.ToByteArray(s));
    }

    private static void WriteStringLength([NotNull]
    BinaryWriter writer,
    uint length,
    bool isUnicode)
    {
        // Short ANSI lengths fit in a single byte; 255 and up escape to 0xFF.
        if (!isUnicode && length < 255)
        {
            writer.Write((byte)length);
            return;
        }

        writer.Write((byte)255);
        // Lengths 65534 and 65535 cannot use the 16-bit field, because those values are the
        // Unicode marker and the 32-bit escape.
        if (!isUnicode && length < 65534)
        {
            writer.Write((ushort)length);
            return;
        }

        writer.Write((ushort)(isUnicode ? 65534 : 65535));
        if (!isUnicode)
        {
            writer.Write(length);
            return;
        }

        // Unicode writes 0xFF and the 0xFFFE marker, then the real length in ANSI form, so "ab"
        // becomes FF FE FF 02 followed by its char bytes.
        WriteStringLength(writer, length, false);
    }
}
