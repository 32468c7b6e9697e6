using System.Linq;

namespace BriviNex.BaseLib.Utilities
{
	/// <summary>
	/// Various utility methods related to the <tt>System.BitConverter</tt> class.
	/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public static class BitConverterUtilities
	{
		/// <summary>
		/// Converts a hexadecimal string to an array of bytes.
		/// </summary>
		/// <param name="hexaString">
		/// Hexadecimal string that represents an array of bytes, individual bytes being delimited by hyphens.
		/// </param>
		/// <returns>Array of bytes.</returns>
		/// <exception cref="System.ArgumentNullException">
		/// hexaString is null.
		/// </exception>
		/// <exception cref="System.FormatException">
		/// hexaString format not not hexadecimal.
		/// </exception>
		[JetBrains.Annotations.NotNull]
		public static byte[] ArrayOfBytesFromString([JetBrains.Annotations.NotNull] string hexaString)
		{
			// The input is expected as hyphen-separated pairs, for example "0A-FF" gives two
			// bytes.
			hexaString.RequiresNotNull(nameof(hexaString));

			int length = hexaString.Length;
			// n bytes take 3n-1 characters, so (length + 1) / 3 gives n; for "0A-FF" that is
			// (5+1)/3 = 2.
			byte[] result = new byte[(length + 1) / 3];
			// The hyphens are skipped, not checked; a string with an odd final part makes
			// Substring throw.
			for (int index = 0; index < length; index += 3)
			{
				// Convert.ToByte throws FormatException when a pair is not hexadecimal.
				result[index / 3] = System.Convert.ToByte(hexaString.Substring(index, 2), 16);
			}
			return result;
		}

		/// <summary>
		/// Returns the specified Unicode characters as an array of byte values.
		/// </summary>
		/// <param name="value">Characters to convert.</param>
		/// <returns>
		/// An array of bytes with length twice the number of characters.
		/// </returns>
		[JetBrains.Annotations.NotNull]
		public static byte[] GetBytes([JetBrains.Annotations.NotNull] char[] value)
		{
			// Each char gives two bytes in the platform's byte order.
			value.RequiresNotNull(nameof(value));

			// Prepare
			int length = value.Length;
			// Four chars give eight bytes.
			byte[] result = new byte[length * 2];
			for (int index = 0; index < length; index++)
			{
				// BitConverter.GetBytes(char) returns exactly two bytes, so two bytes are copied
				// per char.
				System.Array.Copy(System.BitConverter.GetBytes(value[index]), 0, result, index * 2, 2);
			}
			return result;
		}

		/// <summary>
		/// Returns the specified 32-bit unsigned integer value as an array of bytes.
		/// </summary>
		/// <param name="value">An integer to convert.</param>
		/// <param name="littleEndian">Specifies, which endian to use when converting.</param>
		/// <returns>An array of bytes with length 4.</returns>
		[JetBrains.Annotations.NotNull]
		public static byte[] GetBytes(uint value, bool littleEndian)
		{
			// BitConverter gives the bytes in the machine's byte order.
			byte[] result = System.BitConverter.GetBytes(value);
			// Check if we need to swap endianess
			if (littleEndian != System.BitConverter.IsLittleEndian)
				result = result.Reverse().ToArray();
			// For value 1, little-endian gives 01-00-00-00 and big-endian gives 00-00-00-01.
			return result;
		}

		/// <summary>
		/// Converts a subset of an array of bytes into a UInt32.
		/// </summary>
		/// <param name="value">An array of bytes.</param>
		/// <param name="startIndex">The starting position within <tt>value</tt>.</param>
		/// <param name="littleEndian">True if the endianness is little endian, false for the big endian order.</param>
		/// <returns>A 32-bit unsigned integer formed by four bytes beginning at <tt>startIndex</tt>.</returns>
		/// <exception cref="System.ArgumentException" >
		/// Index is less than zero or greater than length of <tt>value</tt> minus one.
		/// </exception>
		/// <exception cref="System.ArgumentNullException">
		/// null is passed in for <tt>value</tt>.
		/// </exception>
		public static uint ToUInt32([JetBrains.Annotations.NotNull] byte[] value, int startIndex, bool littleEndian)
		{
			// Only the start index is range-checked here.
			value.RequiresNotNull(nameof(value));
			(0 <= startIndex && !(startIndex > value.Length - 1)).Requires(nameof(startIndex));

			// When the orders match, BitConverter reads the original array at startIndex;
			// otherwise the four bytes are taken, reversed and read at index 0.
			bool sameEndianness = littleEndian == System.BitConverter.IsLittleEndian;
			return System.BitConverter.ToUInt32(sameEndianness ? value : value.Skip(startIndex).Take(4).Reverse().ToArray(),
				sameEndianness ? startIndex : 0);
		}
	}
}
