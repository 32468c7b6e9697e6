using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Collections.Extensions
{
/// <summary>
/// Provides extension methods for <see cref='T:System.Collections.BitArray' />.
/// </summary>
[ComVisible(false)]
public static class BitArrayExtension
{
    /// <summary>
    /// Bit arithmetic below assumes 8 bits per byte and 32 bits per int, so one int element covers
    /// 4 bytes.
    /// </summary>
    private const int BitsPerByte = 8;
    private const int BitsPerInt32 = 32;
    private const int BytesPerInt32 = 4;

#region Private Static Fields

    /// <summary>
    /// Reads the private int array behind BitArray by reflection; it is null when the field is
    /// absent, and then the slow bitwise path is used.
    /// </summary>
    [CanBeNull]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static readonly FieldInfo ArrayFieldInfo = typeof(BitArray).GetField("m_Array", BindingFlags.NonPublic | BindingFlags.Instance);

#endregion

#region Public Methods at BitArray

    /// <summary>
    /// Creates a copy of the specified bit array with the order of its bytes reversed.
    /// </summary>
    /// <param name="bitArray">The input bit array.</param>
    /// <returns>The resulting reversed bit array.</returns>
    /// <example>
    /// <para>The following code example shows
    /// use the <see cref="BitArrayExtension.ReverseBytes"/> method.</para>
    /// <para language="cs">
    /// <b> C#: </b>
    /// <code escaped="true">
    /// <para/>// Swap the lengthy low-order part and compact high-order part.
    /// <para/>const double Eternity = -1;
    /// <para/>
    /// <para/>// Create an instance, and modify it.
    /// <para/>System.Collections.BitArray a = new System.Collections.BitArray(new double[]{Eternity});
    /// <para/>System.Collections.BitArray b = a.ReverseBytes();
    /// </code>
    /// </para>
    /// </example>
    [NotNull]
    public static BitArray ReverseBytes([NotNull] this BitArray bitArray)
    {
        // Argument validation
        Always.RequiresNotNull(bitArray, nameof(bitArray));
        // Only whole bytes can be reversed; for example, a length of 12 fails.
        Always.Requires(bitArray.Length % BitsPerByte == 0, "bitArray.Length");

        // Bit order inside each byte is kept and only the byte order is reversed; for example,
        // bytes [01,02] become [02,01].
        return new BitArray(Enumerable.Reverse(bitArray.ToArrayOfBytes()).ToArray());
    }

    /// <summary>
    /// Sets values of all bits of a bit array to the values of individual bytes, starting with a specified index.
    /// </summary>
    /// <param name="bitArray">The input bit array.</param>
    /// <param name="index">The zero-based index to start the set operation with.</param>
    /// <param name="bytes">An array of bytes with values.</param>
    /// <example>
    /// <para>The following code example shows
    /// use the <see cref="BitArrayExtension.Set"/> method.</para>
    /// <para language="cs">
    /// <b> C#: </b>
    /// <code escaped="true">
    /// <para/>// Swap the lengthy low-order part and compact high-order part.
    /// <para/>const double Eternity = -1;
    /// <para/>
    /// <para/>// Create an instance, and modify it.
    /// <para/>System.Collections.BitArray a = new System.Collections.BitArray(new double[]{0});
    /// <para/>byte[] copiedBytes = System.BitConverter.GetBytes(Eternity);
    /// <para/>a.Set(16, copiedBytes);
    /// </code>
    /// </para>
    /// </example>
    public static void Set([NotNull] this BitArray bitArray, int index, [NotNull] byte[] bytes)
    {
        // Argument validation
        Always.RequiresNotNull(bitArray, nameof(bitArray));
        Always.Requires<ArgumentOutOfRangeException>(index >= 0, nameof(index));
        Always.RequiresNotNull(bytes, nameof(bytes));
        // The whole byte array must fit; for example, 3 bytes starting at index 8 need a length of
        // at least 32.
        Always.Requires(index + bytes.Length * BitsPerByte <= bitArray.Length);

        Set(bitArray, index, bytes, bytes.Length);
    }

    /// <summary>
    /// Sets values of all bits of a bit array to the values of individual bytes, starting with a specified index.
    /// </summary>
    /// <param name="bitArray">The input bit array.</param>
    /// <param name="index">The zero-based index to start the set operation with.</param>
    /// <param name="bytes">An array of bytes with values.</param>
    /// <param name="count">A value indicating how many bytes should we really use.</param>
    /// <example>
    /// <para>The following code example shows
    /// use the <see cref="BitArrayExtension.Set"/> method.</para>
    /// <para language="cs">
    /// <b> C#: </b>
    /// <code escaped="true">
    /// <para/>// Swap the lengthy low-order part and compact high-order part.
    /// <para/>const double Eternity = -1;
    /// <para/>
    /// <para/>// Create an instance, and modify it.
    /// <para/>System.Collections.BitArray a = new System.Collections.BitArray(new double[]{0});
    /// <para/>byte[] copiedBytes = System.BitConverter.GetBytes(Eternity);
    /// <para/>a.Set(16, copiedBytes, 7);
    /// </code>
    /// </para>
    /// </example>
    /// <seealso cref="M:System.Collections.BitArray.Get"/>
    /// <seealso cref="M:System.Collections.BitArray.Set"/>
    public static void Set([NotNull] this BitArray bitArray, int index, [NotNull] byte[] bytes, int count)
    {
        // Argument validation
        Always.RequiresNotNull(bitArray, nameof(bitArray));
        Always.Requires<ArgumentOutOfRangeException>(index >= 0, nameof(index));
        Always.RequiresNotNull(bytes, nameof(bytes));
        Always.Requires<ArgumentOutOfRangeException>(count >= 0, nameof(count));
        // Count may be less than bytes.Length, so only a prefix of the buffer is written.
        Always.Requires(count <= bytes.Length, nameof(count));

        // Check bounds
        Always.Requires(index + count * BitsPerByte <= bitArray.Length);

        // Fast implementation (when the internal array of the bit array is accessible)
        if (index % BitsPerInt32 == 0 && ArrayFieldInfo != null)
        {
            // The fast path writes into the live storage of bitArray, so changes show up in it at
            // once.
            int[] intArray = (int[]) ArrayFieldInfo.GetValue(bitArray);
            // The earlier index%32 check makes this exact; for example, index 64 maps to int
            // element 2.
            int intIndex = index / BitsPerInt32;
            int intCount = count / BytesPerInt32;
            for (int i = 0; i < intCount; i++)
            {
                // BitConverter uses machine byte order; on little-endian hardware byte i fills
                // bits 8i to 8i+7, matching the slow path.
                int value = BitConverter.ToInt32(bytes, i * BytesPerInt32);
                intArray[intIndex + i] = value;
            }
            int remainder = count % BytesPerInt32;
            if (remainder == 0)
            {
                return;
            }
            // A partial last int is read first so that its untouched high bytes survive; for
            // example, remainder 1 replaces only byte 0 of the element.
            byte[] tempBytes = BitConverter.GetBytes(intArray[intIndex + intCount]);
            int tempIndex = intCount * BytesPerInt32;
            if (remainder >= 3)
            {
                tempBytes[2] = bytes[tempIndex + 2];
            }
            if (remainder >= 2)
            {
                tempBytes[1] = bytes[tempIndex + 1];
            }
            // The remainder is at least 1 here, so byte 0 is always replaced.
            tempBytes[0] = bytes[tempIndex];
            intArray[intIndex + intCount] = BitConverter.ToInt32(tempBytes, 0);

            return;
        }

        // Slow implementation

        // Do the job
        for (int i = 0; i < count * BitsPerByte; i++)
        {
            // Bit i of the target takes bit i%8 of byte i/8, lowest bit first; for example, i=10
            // reads bit 2 of bytes[1].
            bool b = (bytes[i / BitsPerByte] & (1 << (i % BitsPerByte))) != 0;
            // This path works for any index, including ones not on an int boundary, at the cost of
            // one call per bit.
            bitArray.Set(index + i, b);
        }
    }

    /// <summary>
    /// Creates a copy of the specified bit array as an array of bytes.
    /// </summary>
    /// <param name="bitArray">The input bit array.</param>
    /// <returns>The resulting array of bytes.</returns>
    /// <example>
    /// <para>The following code example shows
    /// use the <see cref="BitArrayExtension.ToArrayOfBytes"/> method.</para>
    /// <para language="cs">
    /// <b> C#: </b>
    /// <code escaped="true">
    /// <para/>// Copy bits from a BitArray instance to an array of bytes (8-bit unsigned integers).
    /// <para/>System.Collections.BitArray bitArray = new System.Collections.BitArray(new Int32[] {Int32.MinValue, ~0});
    /// <para/>byte[] bytes = bitArray.ToArrayOfBytes();
    /// </code>
    /// </para>
    /// </example>
    [NotNull]
    public static byte[] ToArrayOfBytes([NotNull] this BitArray bitArray)
    {
        // Argument validation
        Always.RequiresNotNull(bitArray, nameof(bitArray));

        return ToArrayOfBytes(bitArray, 0);
    }

    /// <summary>
    /// Creates a copy of the specified bit array as an array of bytes.
    /// </summary>
    /// <param name="bitArray">The input bit array.</param>
    /// <param name="minimumResultLength">The minimum length of the result.</param>
    /// <returns>The resulting array of bytes; its length is either <paramref name="minimumResultLength"/> or greater.</returns>
    /// <example>
    /// <para>The following code example shows
    /// use the <see cref="BitArrayExtension.ToArrayOfBytes"/> method.</para>
    /// <para language="cs">
    /// <b> C#: </b>
    /// <code escaped="true">
    /// <para/>// Copy bits from a BitArray instance to an array of bytes (8-bit unsigned integers).
    /// <para/>const double Eternity = -1;
    /// <para/>
    /// <para/>// Create an instance, and modify it.
    /// <para/>System.Collections.BitArray bitArray = new System.Collections.BitArray(new double[]{Eternity});
    /// <para/>byte[] bytes = bitArray.ToArrayOfBytes(16);
    /// </code>
    /// </para>
    /// </example>
    [NotNull]
    public static byte[] ToArrayOfBytes([NotNull] this BitArray bitArray, int minimumResultLength)
    {
        // Argument validation
        Always.RequiresNotNull(bitArray, nameof(bitArray));
        Always.Requires<ArgumentOutOfRangeException>(minimumResultLength >= 0, nameof(minimumResultLength));

        // int.MaxValue as the maximum leaves the result length governed only by the bit count and
        // the minimum.
        return ToArrayOfBytes(bitArray, minimumResultLength, int.MaxValue);
    }

    /// <summary>
    /// Creates a copy of the specified bit array as an array of bytes.
    /// </summary>
    /// <param name="bitArray">The input bit array.</param>
    /// <param name="minimumResultLength">The minimum length of the result.</param>
    /// <param name="maximumResultLength">The maximum length of the result.</param>
    /// <returns>The resulting array of bytes;
    /// its length is either <paramref name="minimumResultLength"/> or greater,
    /// but it is always less than or equal to <paramref name="maximumResultLength"/> or less.</returns>
    /// <example>
    /// <para>The following code example shows
    /// use the <see cref="BitArrayExtension.ToArrayOfBytes"/> method.</para>
    /// <para language="cs">
    /// <b> C#: </b>
    /// <code escaped="true">
    /// <para/>// Copy bits from a BitArray instance to an array of bytes (8-bit unsigned integers).
    /// <para/>const double Eternity = -1;
    /// <para/>
    /// <para/>// Create an instance, and modify it.
    /// <para/>System.Collections.BitArray bitArray = new System.Collections.BitArray(new double[]{Eternity});
    /// <para/>byte[] bytes = bitArray.ToArrayOfBytes(16, 16);
    /// </code>
    /// </para>
    /// </example>
    [NotNull]
    public static byte[] ToArrayOfBytes([NotNull] this BitArray bitArray, int minimumResultLength, int maximumResultLength)
    {
        // Argument validation
        Always.RequiresNotNull(bitArray, nameof(bitArray));
        Always.Requires<ArgumentOutOfRangeException>(minimumResultLength >= 0, nameof(minimumResultLength));
        Always.Requires<ArgumentOutOfRangeException>(maximumResultLength >= 0, nameof(maximumResultLength));
        Always.Requires(minimumResultLength <= maximumResultLength);

        // We create the array of bytes ourselves and then call CopyTo.
        int bitArrayLength = bitArray.Length;
        // Rounds the bit count up to whole bytes; for example, 9 bits give 2 bytes, raised to the
        // minimum and then capped at the maximum.
        byte[] result = new byte[Math.Min(Math.Max(bitArrayLength == 0 ? 0 : (bitArrayLength-1) / BitsPerByte + 1, minimumResultLength), maximumResultLength)];
        // BitArray.CopyTo throws if the result array is shorter than the bits need, so a small
        // maximum fails rather than truncating.
        bitArray.CopyTo(result, 0);
        return result;
    }

    /// <summary>
    /// Converts the bit array into a 64-bit unsigned integer, expecting that the source bit array is
    /// not longer than 64 bits (if it is, and exception is thrown).
    /// </summary>
    /// <param name="bitArray">The input bit array.</param>
    /// <returns>The resulting 64-bit unsigned integer.</returns>
    /// <example>
    /// <para>The following code example shows
    /// use the <see cref="BitArrayExtension.ToUInt64"/> method.</para>
    /// <para language="cs">
    /// <b> C#: </b>
    /// <code escaped="true">
    /// <para/>// Create an array of bytes.
    /// <para/>byte[] bytes = new byte[] {0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF};
    /// <para/>
    /// <para/>// Create a bit array from the byte array.
    /// <para/>BitArray bitArray = new BitArray(bytes);
    /// <para/>
    /// <para/>// Convert it to an UInt64.
    /// <para/>UInt64 resultUInt64 = bitArray.ToUInt64();
    /// </code>
    /// </para>
    /// </example>
    /// <seealso cref="M:System.Collections.BitArray.Get"/>
    /// <exception cref="OverflowException">
    /// Bit array value does not fit into a 64-bit unsigned integer.
    /// </exception>
    public static ulong ToUInt64([NotNull] this BitArray bitArray)
    {
        // Argument validation
        Always.RequiresNotNull(bitArray, nameof(bitArray));

        ulong value;
        // A conversion failure comes back as an exception object and is thrown only here, so the
        // Try variant never throws for overflow.
        var error = TryToUInt64(bitArray, out value);
        if (error != null)
        {
            throw error;
        }
        return value;
    }

    /// <summary>
    /// Tries to convert the bit array into a 64-bit unsigned integer, expecting that the source bit array is
    /// not longer than 64 bits (if it is, an exception is returned).
    /// </summary>
    /// <param name="bitArray">The input bit array.</param>
    /// <param name="value">The resulting 64-bit unsigned integer.</param>
    /// <returns>If successful, <b>null</b>; otherwise, the exception explaining the error.</returns>
    /// <example>
    /// <para>The following code example shows
    /// use the <see cref="BitArrayExtension.TryToUInt64"/> method.</para>
    /// <para language="cs">
    /// <b> C#: </b>
    /// <code escaped="true">
    /// <para/>// Create an array of bytes.
    /// <para/>byte[] bytes = new byte[] {0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF};
    /// <para/>
    /// <para/>// Create a bit array from the byte array.
    /// <para/>BitArray bitArray = new BitArray(bytes);
    /// <para/>
    /// <para/>// Convert it to an UInt64.
    /// <para/>UInt64 resultUInt64;
    /// <para/>Exception error = bitArray.TryToUInt64(out resultUInt64);
    /// <para/>if (error != null)
    /// <para/>{
    /// <para/>    // handle the error here
    /// <para/>}
    /// </code>
    /// </para>
    /// </example>
    /// <seealso cref="M:System.Collections.BitArray.Get"/>
    [CanBeNull]
    public static Exception TryToUInt64([NotNull] this BitArray bitArray, out ulong value)
    {
        // Argument validation
        Always.RequiresNotNull(bitArray, nameof(bitArray));

        return TryToUInt64(bitArray, 64, out value);
    }

    /// <summary>
    /// Tries to convert the bit array into a 64-bit unsigned integer, expecting that the source bit array is
    /// not longer than the specified number of bits (if it is, an exception is returned).
    /// </summary>
    /// <param name="bitArray">The input bit array.</param>
    /// <param name="maximumBits">The maximum number of bits the source <paramref name="bitArray"/> is expected to have.</param>
    /// <param name="value">The resulting 64-bit unsigned integer.</param>
    /// <returns>If successful, <b>null</b>; otherwise, the exception explaining the error.</returns>
    [CanBeNull]
    public static Exception TryToUInt64([NotNull] this BitArray bitArray, int maximumBits, out ulong value)
    {
        // Argument validation
        Always.RequiresNotNull(bitArray, nameof(bitArray));
        // 64 is the upper limit because the result is a ulong; 0 allows only an all-false array.
        Always.Requires<ArgumentOutOfRangeException>(maximumBits >= 0 && maximumBits <= 64, nameof(maximumBits));

        // value is written even on failure; it then holds only the bits below the first set bit
        // beyond the limit.
        value = 0;
        ulong b = 1;
        for (int index = 0; index < bitArray.Length; index++)
        {
            if (bitArray[index])
            {
                // Only set bits count as overflow, so a longer array whose high bits are all false
                // still converts; for example, 100 bits with only bit 3 set give 8.
                if (index >= maximumBits)
                {
                    // The error id tags this failure for diagnostics and must stay unchanged if
                    // callers match on it.
                    return new OverflowException(String.Format(CultureInfo.CurrentCulture, "Bit array value does not fit into a {0}-bit unsigned integer.", maximumBits)).SetErrorId("BriviNex.{1BA5BDAA}");
                }
                value |= b;
            }
            // After 64 shifts b wraps to 0, but any set bit at that point has already failed the
            // maximumBits check.
            b <<= 1;
        }

        return null;
    }

#endregion
}
}
