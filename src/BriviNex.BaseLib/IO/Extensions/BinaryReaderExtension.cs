using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.IO.Extensions
{

/// <summary>
/// Reads byte counts that do not fit in an int.
/// </summary>
[ComVisible(false)]
public static class BinaryReaderExtension
{
    // Reads a specified 64-bit signed number of bytes from the current stream, and returns the bytes as an array.
    // The matching method supporting int arguments throws EndOfStreamException when there are not enough bytes left.
    [NotNull]
    public static byte[] LongReadBytes([NotNull] this BinaryReader binaryReader, long longCount)
    {
        Always.RequiresNotNull(binaryReader);
        Always.Requires<ArgumentOutOfRangeException>(longCount >= 0, nameof(longCount));

        // Handle degenerate case efficiently.
        if (longCount <= int.MaxValue)
            return binaryReader.ReadBytes((int) longCount);

        // Let's read multiple bufferfuls
        byte[] resultBytes = null;
        // Reads chunks of at most int.MaxValue. For 3,000,000,000 bytes, the chunks are
        // 2,147,483,647 and 852,516,353.
        while (longCount != 0)
        {
            int count = (int) Math.Min(int.MaxValue, longCount);
            // Read a part.
            byte[] bytes = binaryReader.ReadBytes(count);
            // Is this the first part?
            if (resultBytes == null)
            {
                resultBytes = bytes;
            }
            else
            {
                // Append array
                int oldLength = resultBytes.Length;
                Array.Resize(ref resultBytes, oldLength + bytes.Length);
                Array.Copy(bytes, 0, resultBytes, oldLength, bytes.Length);
            }
            // Not enough bytes?
            if (bytes.Length < count)
                break;
            // Next bufferful
            longCount -= count;
        }
        // The result can be shorter than requested if the stream ends early.
        return resultBytes;
    }
}

}
