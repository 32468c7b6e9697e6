/*
 * Decodes a length-prefixed string in the MFC CString layout. It reads one byte per char, or two
 * bytes per char when the prefix carries a Unicode marker.
 */
namespace BriviNex.BaseLib.Runtime.ArchiveSerialization;

using Diagnostics;

[ComVisible(false)]
public static class MfcStringReader
{
    [NotNull]
    public static string ReadCString([NotNull]
    BinaryReader reader)
    {
        Always.RequiresNotNull(reader, "reader");
        var result = "";
        int ansiFlag = 1;
        var length = ReadStringLength(reader);
        if (length == uint.MaxValue)
        {
            // The sentinel means a Unicode marker was seen, so this switches to two bytes per char
            // and reads the real length that follows.
            ansiFlag = 1 - ansiFlag;
            length = ReadStringLength(reader);
            if (length == uint.MaxValue)
            {
                return result;
            }
        }

        long byteCount = length;
        // Bytes to read are length times one for ANSI or two for Unicode, so a Unicode length of 3
        // needs 6 bytes.
        byteCount += (long)length * (1 - ansiFlag);
        if (length != 0)
        {
            var stream = reader.BaseStream;
            // A byteCount above int.MaxValue cannot be passed to ReadBytes, and on a seekable
            // stream a count beyond the remaining bytes is rejected before allocation.
            if (byteCount > int.MaxValue || (stream.CanSeek && byteCount > stream.Length - stream.Position))
            {
                throw new EndOfStreamException();
            }

            var array = reader.ReadBytes((int)byteCount);
            if (array.Length < byteCount)
            {
                throw new EndOfStreamException();
            }
            var stringBuilder = new StringBuilder();
            if (ansiFlag > 0)
            {
                for (var i = 0; i < length; i++)
                {
                    stringBuilder.Append((char)array[i]);
                }
            }
            else
            {
                for (var j = 0; j < length; j++)
                {
                    // Each pair is combined low byte first, so bytes 0x41, 0x00 become 'A'.
                    stringBuilder.Append((char)(array[j * 2] + (array[j * 2 + 1] * 256)));
                }
            }

            result = stringBuilder.ToString();
        }

        return result;
    }

    private static uint ReadStringLength([NotNull]
    BinaryReader reader)
    {
        var lengthByte = reader.ReadByte();
        if (lengthByte < 255)
        {
            return lengthByte;
        }

        var lengthShort = reader.ReadUInt16();
        // 0xFFFE is the Unicode marker rather than a length and is reported as uint.MaxValue;
        // 0xFFFF means a four-byte length follows.
        if (lengthShort == 65534)
        {
            return uint.MaxValue;
        }

        if (lengthShort >= 65535)
        {
            return reader.ReadUInt32();
        }

        return lengthShort;
    }
}
