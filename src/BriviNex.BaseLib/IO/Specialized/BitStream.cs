using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.IO.Specialized;

/// <summary>
/// A stream of bits, kept in an underlying byte stream.
/// </summary>
/// <remarks>
/// <para>
/// Bit number <i>n</i> of the bit stream is the bit (n mod 8) of byte (n div 8) of the underlying stream, counting the
/// bits of a byte from its least significant bit. Byte-aligned reads and writes of whole bytes therefore give the bytes
/// of the underlying stream unchanged.
/// </para>
/// <para>
/// The bit stream starts at the current position of the underlying stream. Reading, writing and positioning need a
/// seekable underlying stream. Writes go to the underlying stream immediately; a partially written last byte has its
/// remaining bits zero. Disposing the bit stream does not close the underlying stream.
/// </para>
/// </remarks>
[ComVisible(false)]
public class BitStream : IDisposable
{
	#region Construction

	/// <summary>
	/// Initializes a new instance of the <see cref="BitStream"/> class on the specified underlying stream.
	/// </summary>
	/// <param name="stream">The underlying byte stream.</param>
	public BitStream([NotNull] Stream stream)
	{
		Always.RequiresNotNull(stream, nameof(stream));

		_stream = stream;
		_bitPosition = stream.CanSeek ? stream.Position * 8 : 0;
	}

	#endregion

	#region Properties

	/// <summary>
	/// Gets the length of the bit stream, in bits (the length of the underlying stream, times 8).
	/// </summary>
	public long Length
	{
		get
		{
			CheckNotDisposed();
			return _stream.Length * 8;
		}
	}

	/// <summary>
	/// Gets or sets the position within the bit stream, in bits.
	/// </summary>
	public long Position
	{
		get
		{
			CheckNotDisposed();
			return _bitPosition;
		}
		set
		{
			CheckNotDisposed();
			if (value < 0)
				throw new ArgumentOutOfRangeException(nameof(value), value, "The bit position must not be negative.");
			_bitPosition = value;
		}
	}

	#endregion

	#region Methods

	/// <summary>
	/// Reads bits from the bit stream into a bit array, and advances the position by the number of bits read.
	/// </summary>
	/// <param name="bitArray">The bit array to read the bits into.</param>
	/// <param name="offset">The index in the bit array at which the bits read are stored.</param>
	/// <param name="count">The number of bits to read.</param>
	/// <returns>
	/// The number of bits read, which is less than <paramref name="count"/> when the end of the bit stream is reached.
	/// </returns>
	public int Read([NotNull] BitArray bitArray, int offset, int count)
	{
		CheckArguments(bitArray, offset, count);
		CheckNotDisposed();

		long available = Length - _bitPosition;
		int bitCount = (int)Math.Max(0, Math.Min(count, available));
		if (bitCount == 0)
			return 0;

		long firstByte = _bitPosition / 8;
		int byteCount = (int)((_bitPosition + bitCount - 1) / 8 - firstByte + 1);
		byte[] buffer = ReadUnderlying(firstByte, byteCount);

		int startBit = (int)(_bitPosition % 8);
		for (int index = 0; index < bitCount; index++)
		{
			int bit = startBit + index;
			bitArray[offset + index] = (buffer[bit / 8] & (1 << (bit % 8))) != 0;
		}

		_bitPosition += bitCount;
		return bitCount;
	}

	/// <summary>
	/// Sets the position within the bit stream.
	/// </summary>
	/// <param name="offset">The bit offset relative to <paramref name="origin"/>.</param>
	/// <param name="origin">The reference point of the offset.</param>
	/// <returns>The new position within the bit stream, in bits.</returns>
	public long Seek(long offset, SeekOrigin origin)
	{
		CheckNotDisposed();

		long newPosition = origin switch
		{
			SeekOrigin.Begin => offset,
			SeekOrigin.Current => _bitPosition + offset,
			SeekOrigin.End => Length + offset,
			_ => throw new ArgumentOutOfRangeException(nameof(origin), origin, "Unknown seek origin."),
		};
		if (newPosition < 0)
			throw new IOException("An attempt was made to move the bit position before the beginning of the bit stream.");

		_bitPosition = newPosition;
		return newPosition;
	}

	/// <summary>
	/// Writes bits from a bit array to the bit stream, and advances the position by the number of bits written.
	/// </summary>
	/// <param name="bitArray">The bit array to write the bits from.</param>
	/// <param name="offset">The index in the bit array from which the bits are written.</param>
	/// <param name="count">The number of bits to write.</param>
	public void Write([NotNull] BitArray bitArray, int offset, int count)
	{
		CheckArguments(bitArray, offset, count);
		CheckNotDisposed();

		if (count == 0)
			return;

		long firstByte = _bitPosition / 8;
		int byteCount = (int)((_bitPosition + count - 1) / 8 - firstByte + 1);
		// The bits around the written ones keep their values, so the existing bytes are read first.
		byte[] buffer = ReadUnderlying(firstByte, byteCount);

		int startBit = (int)(_bitPosition % 8);
		for (int index = 0; index < count; index++)
		{
			int bit = startBit + index;
			int mask = 1 << (bit % 8);
			if (bitArray[offset + index])
				buffer[bit / 8] |= (byte)mask;
			else
				buffer[bit / 8] &= (byte)~mask;
		}

		_stream.Position = firstByte;
		_stream.Write(buffer, 0, byteCount);
		_bitPosition += count;
	}

	#endregion

	#region IDisposable

	/// <summary>
	/// Releases the bit stream; the underlying stream stays open.
	/// </summary>
	public void Dispose()
	{
		if (_disposed)
			return;
		_disposed = true;
		_stream.Flush();
	}

	#endregion

	#region Private methods

	private static void CheckArguments([NotNull] BitArray bitArray, int offset, int count)
	{
		Always.RequiresNotNull(bitArray, nameof(bitArray));
		if (offset < 0)
			throw new ArgumentOutOfRangeException(nameof(offset), offset, "The offset must not be negative.");
		if (count < 0)
			throw new ArgumentOutOfRangeException(nameof(count), count, "The count must not be negative.");
		if (offset + count > bitArray.Length)
			throw new ArgumentException("The offset and count are outside the bit array.");
	}

	private void CheckNotDisposed()
	{
		if (_disposed)
			throw new ObjectDisposedException(nameof(BitStream));
	}

	/// <summary>
	/// Reads the specified bytes of the underlying stream; bytes past its end are zero.
	/// </summary>
	[NotNull]
	private byte[] ReadUnderlying(long firstByte, int byteCount)
	{
		var buffer = new byte[byteCount];
		if (firstByte >= _stream.Length)
			return buffer;

		_stream.Position = firstByte;
		int total = 0;
		while (total < byteCount)
		{
			int read = _stream.Read(buffer, total, byteCount - total);
			if (read == 0)
				break;
			total += read;
		}

		return buffer;
	}

	#endregion

	#region Private fields

	[NotNull]
	private readonly Stream _stream;

	private long _bitPosition;

	private bool _disposed;

	#endregion
}
