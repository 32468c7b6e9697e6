using System;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.IO.Extensions
{
	/// <summary>
	/// Provides extension methods for the <see cref="BinaryReader"/> class.
	/// </summary>
	[ComVisible(false)]
	public static class BinaryReaderExtension
	{
		/// <summary>
		/// Reads a specified number of bytes, <paramref name="longCount"/>, from the stream.
		/// </summary>
		/// <remarks>
		/// Internally uses repeated calls to <see cref="BinaryReader.ReadBytes"/> to overcome the limitation
		/// of <see cref="BinaryReader.ReadBytes"/> to handle <see cref="Int32"/> only.
		/// </remarks>
		/// <seealso cref="BinaryReader.ReadBytes"/>
		[NotNull]
		public static byte[] LongReadBytes([NotNull] this BinaryReader binaryReader, long longCount)
		{
			#region Verify arguments
			Always.RequiresNotNull(binaryReader, "binaryReader");
			Always.Requires<ArgumentOutOfRangeException>(longCount >= 0, "longCount");
			#endregion

			// Counts that fit in an Int32 need a single read and skip the chunk loop.
			if (longCount <= Int32.MaxValue)
			{
				return binaryReader.ReadBytes((int)(longCount));
			}

			byte[] subsequentBytes = null;
			while (longCount != 0)
			{
				// Each pass asks for at most Int32.MaxValue bytes; e.g. 5,000,000,000 remaining
				// gives 2,147,483,647 now.
				int readCount = (int)(Math.Min(Int32.MaxValue, longCount));
				byte[] bytes = binaryReader.ReadBytes(readCount);

				// The first chunk is kept as is; later chunks are appended by growing the array
				// and copying the new bytes in.
				if (subsequentBytes == null)
				{
					// First read
					subsequentBytes = bytes;
				}
				else
				{
					int oldLength = subsequentBytes.Length;
					Array.Resize(ref subsequentBytes, oldLength + bytes.Length);
					Array.Copy(bytes, 0, subsequentBytes, oldLength, bytes.Length);
				}

				// A short read means the stream has ended, so the result may hold fewer bytes than
				// requested.
				if (bytes.Length < readCount)
				{
					// Not required to read more
					break;
				}
				longCount -= readCount;
			}

			return subsequentBytes;
		}
	}
}
