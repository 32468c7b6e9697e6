/*
 * Converts double and float values to and from little-endian bytes in spans by carrying their
 * exact bit patterns through the integer BinaryPrimitives methods.
 */
using System;
using System.Buffers.Binary;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Buffers.Binary
{
    /// <summary>
    ///     Binary primitives utilities.
    /// </summary>
    [ComVisible(false)]
    public static class BinaryPrimitivesUtilities
    {
        /// <summary>
        /// Only the first 8 bytes are read; a shorter span makes BinaryPrimitives throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static double ReadDoubleLittleEndian(ReadOnlySpan<byte> source)
        {
            // .NET Framework has no floating-point BinaryPrimitives; the bits go through the integer methods.
            return BitConverter.Int64BitsToDouble(BinaryPrimitives.ReadInt64LittleEndian(source));
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static float ReadSingleLittleEndian(ReadOnlySpan<byte> source)
        {
            // GetBytes and ToSingle both use host byte order, so the integer's bits become the
            // float's bits unchanged, at the cost of a small array per call.
            return BitConverter.ToSingle(BitConverter.GetBytes(BinaryPrimitives.ReadInt32LittleEndian(source)), 0);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void WriteDoubleLittleEndian(Span<byte> destination, double value)
        {
            BinaryPrimitives.WriteInt64LittleEndian(destination, BitConverter.DoubleToInt64Bits(value));
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void WriteSingleLittleEndian(Span<byte> destination, float value)
        {
            // The same route in reverse: the float's bits become an Int32, which is then written
            // little-endian into the first 4 bytes.
            BinaryPrimitives.WriteInt32LittleEndian(destination, BitConverter.ToInt32(BitConverter.GetBytes(value), 0));
        }
    }
}
