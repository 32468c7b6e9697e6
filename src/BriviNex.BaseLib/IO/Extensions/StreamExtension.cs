using System.Runtime.Serialization.Formatters.Binary;

namespace BriviNex.BaseLib.IO.Extensions;

/// <summary>
/// Provides additional functionality for <see cref="Stream"/> objects.
/// </summary>
[ComVisible(false)]
public static class StreamExtension
{
	/// <summary>
	/// The buffer size used when none is specified.
	/// </summary>
	public const int DefaultBufferSize = 81920;

	/// <summary>
	/// Determines whether two streams have the same content, reading both from their current positions to their
	/// ends.
	/// </summary>
	/// <param name="first">The first stream.</param>
	/// <param name="second">The second stream.</param>
	/// <returns><see langword="true"/> if the remaining bytes of the streams are equal.</returns>
	public static bool BytesAreEqual([NotNull] this Stream first, [NotNull] Stream second)
	{
		Always.RequiresNotNull(first, nameof(first));
		Always.RequiresNotNull(second, nameof(second));

		var firstBuffer = new byte[DefaultBufferSize];
		var secondBuffer = new byte[DefaultBufferSize];
		while (true)
		{
			int firstCount = ReadFully(first, firstBuffer);
			int secondCount = ReadFully(second, secondBuffer);
			if (firstCount != secondCount)
				return false;
			if (firstCount == 0)
				return true;
			for (int i = 0; i < firstCount; i++)
				if (firstBuffer[i] != secondBuffer[i])
					return false;
		}
	}

	/// <summary>
	/// Copies the stream from its current position to its end into another stream, and returns the count of bytes
	/// copied.
	/// </summary>
	/// <param name="source">The stream to copy from.</param>
	/// <param name="destination">The stream to copy to.</param>
	/// <param name="bufferSize">The size of the buffer used for copying.</param>
	/// <returns>The count of bytes copied.</returns>
	public static long CopyTo2([NotNull] this Stream source, [NotNull] Stream destination, int bufferSize)
	{
		Always.RequiresNotNull(source, nameof(source));
		Always.RequiresNotNull(destination, nameof(destination));
		Always.Requires<ArgumentOutOfRangeException>(bufferSize > 0, nameof(bufferSize));

		var buffer = new byte[bufferSize];
		long totalCount = 0;
		int count;
		while ((count = source.Read(buffer, 0, buffer.Length)) != 0)
		{
			destination.Write(buffer, 0, count);
			totalCount += count;
		}
		return totalCount;
	}

	/// <summary>
	/// Reads the stream from its current position to its end into a new array of bytes.
	/// </summary>
	[NotNull]
	public static byte[] ReadToArrayOfBytes([NotNull] this Stream stream) =>
		stream.ReadToArrayOfBytes(DefaultBufferSize);

	/// <summary>
	/// Reads the stream from its current position to its end into a new array of bytes, using a buffer of the
	/// given size.
	/// </summary>
	[NotNull]
	public static byte[] ReadToArrayOfBytes([NotNull] this Stream stream, int bufferSize)
	{
		Always.RequiresNotNull(stream, nameof(stream));
		Always.Requires<ArgumentOutOfRangeException>(bufferSize > 0, nameof(bufferSize));

		using var memoryStream = new MemoryStream();
		stream.CopyTo2(memoryStream, bufferSize);
		return memoryStream.ToArray();
	}

	/// <summary>
	/// Copies the stream from its current position to its end into another stream, returning the exception
	/// instead of throwing it.
	/// </summary>
	/// <returns>The exception, or <see langword="null"/> if no exception occurred.</returns>
	[CanBeNull]
	public static Exception? TryCopyTo([NotNull] this Stream source, [NotNull] Stream destination)
	{
		Always.RequiresNotNull(source, nameof(source));
		Always.RequiresNotNull(destination, nameof(destination));

		try
		{
			source.CopyTo(destination);
			return null;
		}
		catch (Exception exception) when (exception is IOException || exception is NotSupportedException ||
		                                  exception is ObjectDisposedException || exception is UnauthorizedAccessException)
		{
			return exception;
		}
	}

	/// <summary>
	/// Deserializes an object from the stream (from its current position) using binary serialization.
	/// </summary>
	[CanBeNull]
	public static object? BinaryDeserialize([NotNull] this Stream stream)
	{
		Always.RequiresNotNull(stream, nameof(stream));

		return new BinaryFormatter().Deserialize(stream);
	}

	/// <summary>
	/// Serializes an object into the seekable stream (at its current position) using binary serialization, and then
	/// returns the stream to that position, so that the object can be read back by <see cref="BinaryDeserialize"/>.
	/// </summary>
	public static void BinarySerialize([NotNull] this Stream stream, [NotNull] object value)
	{
		Always.RequiresNotNull(stream, nameof(stream));
		Always.RequiresNotNull(value, nameof(value));

		long position = stream.Position;
		new BinaryFormatter().Serialize(stream, value);
		stream.Position = position;
	}

	/// <summary>
	/// Determines whether the seekable stream (from its current position) looks like text: it starts with a byte order
	/// mark, or its first bytes (as many as the sample length) contain no control characters other than tab, line
	/// feed, form feed and carriage return. The stream is returned to its position.
	/// </summary>
	/// <param name="stream">The stream.</param>
	/// <param name="sampleLength">The count of bytes to examine.</param>
	public static bool IsText([NotNull] this Stream stream, int sampleLength)
	{
		Always.RequiresNotNull(stream, nameof(stream));
		Always.Requires<ArgumentOutOfRangeException>(sampleLength > 0, nameof(sampleLength));

		long position = stream.Position;
		var sample = new byte[sampleLength];
		int count;
		try
		{
			count = ReadFully(stream, sample);
		}
		finally
		{
			stream.Position = position;
		}

		bool hasUtf8Bom = count >= 3 && sample[0] == 0xEF && sample[1] == 0xBB && sample[2] == 0xBF;
		bool hasUtf16Bom = count >= 2 && ((sample[0] == 0xFF && sample[1] == 0xFE) || (sample[0] == 0xFE && sample[1] == 0xFF));
		if (hasUtf8Bom || hasUtf16Bom)
			return true;

		for (int i = 0; i < count; i++)
		{
			byte b = sample[i];
			if (b < 0x20 && b != '\t' && b != '\n' && b != '\f' && b != '\r')
				return false;
		}
		return true;
	}

	/// <summary>
	/// Reads the stream from its current position to its end as text, in UTF-8 unless a byte order mark tells
	/// otherwise. The stream is left open.
	/// </summary>
	[NotNull]
	public static string ReadToString([NotNull] this Stream stream) => stream.ReadToString(Encoding.UTF8);

	/// <summary>
	/// Reads the stream from its current position to its end as text, in the given encoding unless a byte order mark
	/// tells otherwise. The stream is left open.
	/// </summary>
	[NotNull]
	public static string ReadToString([NotNull] this Stream stream, [NotNull] Encoding encoding)
	{
		Always.RequiresNotNull(stream, nameof(stream));
		Always.RequiresNotNull(encoding, nameof(encoding));

		using var streamReader = new StreamReader(stream, encoding, true, DefaultBufferSize, true);
		return streamReader.ReadToEnd();
	}

	/// <summary>
	/// Reads into the buffer until it is full or the stream ends, and returns the count of bytes read.
	/// </summary>
	private static int ReadFully([NotNull] Stream stream, [NotNull] byte[] buffer)
	{
		int totalCount = 0;
		int count;
		while (totalCount < buffer.Length && (count = stream.Read(buffer, totalCount, buffer.Length - totalCount)) != 0)
			totalCount += count;
		return totalCount;
	}

	/// <summary>
	/// Returns the stream when it can seek; otherwise a wrapper that keeps the bytes read so far in memory, so that
	/// they can be sought back to.
	/// </summary>
	[NotNull]
	public static Stream AsSeekable([NotNull] this Stream stream)
	{
		Always.RequiresNotNull(stream, nameof(stream));
		return stream.CanSeek ? stream : new BriviNex.BaseLib.IO.Implementation.SeekableStream(stream);
	}

	/// <summary>
	/// Determines whether the position of the (seekable) stream is at or past its end.
	/// </summary>
	public static bool IsAtEnd([NotNull] this Stream stream)
	{
		Always.RequiresNotNull(stream, nameof(stream));
		return stream.Position >= stream.Length;
	}

	/// <summary>
	/// Writes a number of bytes that can exceed the range of <see cref="int"/>, in pieces.
	/// </summary>
	public static void LongWrite([NotNull] this Stream stream, [NotNull] byte[] buffer, long offset, long count)
	{
		Always.RequiresNotNull(stream, nameof(stream));
		Always.RequiresNotNull(buffer, nameof(buffer));
		Always.Requires<ArgumentOutOfRangeException>(offset >= 0 && count >= 0 && offset + count <= buffer.LongLength, nameof(count));

		while (count > 0)
		{
			int pieceCount = (int)Math.Min(count, int.MaxValue);
			if (offset <= int.MaxValue)
				stream.Write(buffer, (int)offset, pieceCount);
			else
			{
				var piece = new byte[pieceCount];
				Array.Copy(buffer, offset, piece, 0, pieceCount);
				stream.Write(piece, 0, pieceCount);
			}
			offset += pieceCount;
			count -= pieceCount;
		}
	}

	/// <summary>
	/// Reads exactly the given number of bytes; throws <see cref="EndOfStreamException"/> when the stream ends
	/// before that.
	/// </summary>
	[NotNull]
	public static byte[] ReadFull([NotNull] this Stream stream, int count)
	{
		Always.RequiresNotNull(stream, nameof(stream));
		Always.Requires<ArgumentOutOfRangeException>(count >= 0, nameof(count));

		var buffer = new byte[count];
		if (ReadFully(stream, buffer) < count)
			throw new EndOfStreamException($"The stream has ended before {count} bytes could be read.");
		return buffer;
	}

	/// <summary>
	/// Gets the position of the stream, or null when the stream cannot tell it (cannot seek, or is closed).
	/// </summary>
	[CanBeNull]
	public static long? SafeGetPosition([NotNull] this Stream stream)
	{
		Always.RequiresNotNull(stream, nameof(stream));
		try
		{
			return stream.CanSeek ? stream.Position : null;
		}
		catch (Exception exception) when (exception is NotSupportedException or ObjectDisposedException or IOException)
		{
			return null;
		}
	}

	/// <summary>
	/// Wraps the stream so that writing (or setting the length) past the end of the wrapped stream fills the gap with
	/// zeros first.
	/// </summary>
	/// <param name="stream">The stream to wrap.</param>
	/// <param name="innerStreamGuaranteedEmpty">Whether the wrapped stream is known to be empty.</param>
	/// <param name="innerStreamGuaranteedExpanded">Whether the wrapped stream is known to reach the current position.</param>
	[NotNull]
	public static Stream ToExpandable([NotNull] this Stream stream, bool innerStreamGuaranteedEmpty, bool innerStreamGuaranteedExpanded)
	{
		Always.RequiresNotNull(stream, nameof(stream));
		return new BriviNex.BaseLib.IO.Implementation.ExpandableStream(stream, innerStreamGuaranteedEmpty, innerStreamGuaranteedExpanded);
	}

	/// <summary>
	/// Computes a hash code of the content of the stream: of all its bytes when it can seek (its position is kept),
	/// and of the bytes from its current position to its end otherwise. Streams with equal content have equal hash codes.
	/// </summary>
	/// <param name="stream">The stream.</param>
	/// <returns>The hash code.</returns>
	public static int HashCodeOfBytes([NotNull] this Stream stream)
	{
		Always.RequiresNotNull(stream, nameof(stream));

		long position = stream.CanSeek ? stream.Position : 0;
		if (stream.CanSeek)
			stream.Position = 0;
		try
		{
			unchecked
			{
				// FNV-1a over the bytes.
				int hash = (int)2166136261;
				var buffer = new byte[DefaultBufferSize];
				int count;
				while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
					for (int i = 0; i < count; i++)
						hash = (hash ^ buffer[i]) * 16777619;
				return hash;
			}
		}
		finally
		{
			if (stream.CanSeek)
				stream.Position = position;
		}
	}

	/// <summary>
	/// Wraps the stream so that it ends at the given length (counted from the start of the wrapped stream).
	/// </summary>
	[NotNull]
	public static Stream ToTruncated([NotNull] this Stream stream, long maximumLength, bool leaveOpen)
	{
		Always.RequiresNotNull(stream, nameof(stream));
		return new BriviNex.BaseLib.IO.Internal.TruncatedStream(stream, maximumLength, leaveOpen);
	}
}
