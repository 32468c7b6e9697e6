using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.IO.Internal
{
	/// <summary>
	/// A stream that fills any gap with zero padding bytes when it is written or extended beyond the end of the inner stream.
	/// </summary>
	[ComVisible(false)]
	public class ExpandingStream : ForwardingStream
	{
		/// <summary>
		/// The two flags are the caller's promises about the inner stream; if either is wrong, gap
		/// filling below is skipped or sized from a wrong length.
		/// </summary>
		public ExpandingStream([NotNull] Stream innerStream, bool innerStreamGuaranteedEmpty, bool innerStreamGuaranteedExpanded)
			: base(Always.PassThroughNonNull(innerStream, nameof(innerStream)))
		{
			_innerStreamGuaranteedEmpty = innerStreamGuaranteedEmpty;
			_innerStreamGuaranteedExpanded = innerStreamGuaranteedExpanded;
		}

		// No override of CanRead, since nothing prevents this stream from being created on a stream that does not support reading.

		/// <summary>
		/// Gets the position within the current stream.
		/// </summary>
		/// <value>
		/// The position within the current stream.
		/// </value>
		public override long Position
		{
			get
			{
				// Position is kept in its own field and guarded by the same lock as every read and
				// write, so this stream does not rely on the inner stream's position.
				lock (_serialize)
				{
					return _position;
				}
			}
			set
			{
				lock (_serialize)
				{
					// When the stream is known to be expanded up to the current position, moving
					// forward ends that promise, because the new position may lie past the inner
					// end.
					if (_innerStreamGuaranteedExpanded)
					{
						// Optimization

						if (value == _position)
							return;
						// We could optimize also when the new position is inside of the original inner stream,
						// but the question is whether it is worth all the extra code.
						if (value > _position)
							_innerStreamGuaranteedExpanded = false;
					}
					// The inner position is set first; if that throws, the tracked position stays
					// as it was.
					base.Position = value;
					_position = value;
				}
			}
		}

		/// <summary>
		/// Reads a sequence of bytes from the current stream and advances the position within the stream.
		/// by the number of bytes read.
		/// </summary>
		/// <param name="buffer">
		/// An array of bytes. When this method returns, the buffer contains the specified
		/// byte array with the values between <paramref name="offset" />
		/// and (<paramref name="offset" /> + <paramref name="count" />
		/// - 1) replaced by the bytes read from the current source.
		/// </param>
		/// <param name="offset">
		/// The zero-based byte offset in <paramref name="buffer" /> at
		/// which to begin storing the data read from the current stream.
		/// </param>
		/// <param name="count">
		/// The maximum number of bytes to be read from the current stream.
		/// </param>
		/// <returns>
		/// The total number of bytes read into the buffer. This can be
		/// less than the number of bytes requested if that many bytes are not
		/// currently available, or zero (0) if the end of the stream has been reached.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="buffer" /> is <see langword="null" />.
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <para><paramref name="offset" /> is negative.</para>
		/// <para>-or-</para>
		/// <para><paramref name="count" /> is negative.</para>
		/// </exception>
		/// <exception cref="ArgumentException">
		/// The sum of <paramref name="offset" /> and <paramref name="count" />
		/// is larger than the buffer length.
		/// </exception>
		/// <exception cref="NotSupportedException">
		/// The base stream does not support reading.
		/// </exception>
		/// <exception cref="ObjectDisposedException">
		/// Methods were called after the stream was closed.
		/// </exception>
		public override int Read([NotNull] byte[] buffer, int offset, int count)
		{
			Always.RequiresNotNull(buffer, nameof(buffer));
			Always.Requires<ArgumentOutOfRangeException>(offset >= 0, nameof(offset));
			Always.Requires<ArgumentOutOfRangeException>(count >= 0, nameof(count));
			Always.Requires(buffer.Length - offset >= count);

			lock (_serialize)
			{
				// The tracked position moves by the bytes actually read, which may be fewer than
				// count or zero at the end.
				int actuallyRead = base.Read(buffer, offset, count);
				_position += actuallyRead;
				return actuallyRead;
			}
		}

		/// <summary>
		/// Sets the position within the current stream.
		/// </summary>
		/// <param name="offset">
		/// Value that determines the position in a stream relative to the origin.
		/// </param>
		/// <param name="origin">
		/// Stream position to which the offset is computed. Must be a <see cref="SeekOrigin" />.
		/// </param>
		/// <returns>
		/// The new position within the current stream
		/// (same as the newly set <see cref="P:Stream.Position" />).
		/// </returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
		public override long Seek(long offset, SeekOrigin origin)
		{
			lock (_serialize)
			{
				switch (origin)
				{
					case SeekOrigin.Begin:
						Position = offset;
						break;
					case SeekOrigin.Current:
						Position = _position + offset;
						break;
					case SeekOrigin.End:
						// This moves relative to the length, so End with offset -10 on a stream of
						// length 100 lands on 90 whatever the current position is.
						Position = InnerLength + offset;
						break;
					default:
						throw new ArgumentOutOfRangeException(nameof(origin), origin, null);
				}
				return Position;
			}
		}

		/// <summary>
		/// Sets the length of this stream to the given value.
		/// </summary>
		/// <param name="value">The new length of the stream.</param>
		public override void SetLength(long value)
		{
			Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));

			lock (_serialize)
			{
				// This basically ignores what the inner stream supports, which may include only reading.
				long innerLength = InnerLength;
				// Trusting InnerLength means a stream created with the empty promise measures its
				// length as 0 without asking the inner stream.
				if (value == innerLength)
				{
					// Optimization
					return;
				}
				if (value < innerLength)
				{
					// Shrinking may cut below the current position, so the expanded promise is
					// dropped and the next write checks for a gap again.
					base.SetLength(value);
					_innerStreamGuaranteedExpanded = false;
					if (value == 0)
					{
						// An optimization that actually might matter in real-world scenarios, when the stream is initially done.
						_innerStreamGuaranteedEmpty = true;
					}
					return;
				}

				// Expanding. Save position in original stream.
				long originalPosition = base.Position;
				ExpandTo(value);
				// Restore position after writing.
				base.Position = originalPosition;
			}
		}

		/// <summary>
		/// Writes a sequence of bytes to the current stream and advances the current
		/// position within this stream by the number of bytes written.
		/// </summary>
		/// <param name="buffer">
		/// An array of bytes. This method copies count bytes from
		/// <paramref name="buffer" /> to the current stream.
		/// </param>
		/// <param name="offset">
		/// The zero-based byte offset in <paramref name="buffer" /> at
		/// which to begin copying bytes to the current stream.
		/// </param>
		/// <param name="count">
		/// The number of bytes to be written to the current stream.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="buffer" /> is <see langword="null" />.
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <para><paramref name="offset" /> is negative.</para>
		/// <para>-or-</para>
		/// <para><paramref name="count" /> is negative.</para>
		/// </exception>
		/// <exception cref="ArgumentException">
		/// The sum of <paramref name="offset" /> and <paramref name="count" />
		/// is greater than the buffer length.
		/// </exception>
		/// <exception cref="NotSupportedException">
		/// The base stream does not support writing.
		/// </exception>
		/// <exception cref="ObjectDisposedException">
		/// Methods were called after the stream was closed.
		/// </exception>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public override void Write(byte[] buffer, int offset, int count)
		{
			Always.RequiresNotNull(buffer, nameof(buffer));
			Always.Requires<ArgumentOutOfRangeException>(offset >= 0, nameof(offset));
			Always.Requires<ArgumentOutOfRangeException>(count >= 0, nameof(count));
			Always.Requires(buffer.Length - offset >= count);

			lock (_serialize)
			{
				// This basically ignores what the inner stream supports,
				// which may include only writing.
				if (!_innerStreamGuaranteedExpanded)
				{
					// Determine whether writing would cause a gap to appear.
					long innerLength = InnerLength;
					// Writing at position 100 into an inner stream of length 60 first writes 40
					// zero bytes, so the data lands at 100 with no undefined bytes before it.
					if (_position > innerLength)
					{
						// Fill the gap by writing padding bytes.
						ExpandTo(_position);
					}
				}

				// Write the actual data
				InnerWrite(buffer, offset, count);
				// The tracked position moves by count, since Write either writes every byte or
				// throws.
				_position += count;
			}
		}

		/// <summary>
		/// Gets the actual length of the inner stream.
		/// </summary>
		/// <value>
		/// The actual length of the inner stream.
		/// </value>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long InnerLength
		{
			// The empty promise avoids calling Length at all, which matters for inner streams that
			// cannot report their length.
			get { return _innerStreamGuaranteedEmpty ? 0 : base.Length; }
		}

		/// <summary>
		/// Expands the inner stream so that it ends up with the specified new length.
		/// </summary>
		/// <param name="newLength">The length to be expanded to.</param>
		/// <remarks>
		/// Its use is only to expand.
		/// </remarks>
		/// <exception cref="ObjectDisposedException">
		/// Methods were called after the stream was closed.
		/// </exception>
		private void ExpandTo(long newLength)
		{
			// The padding starts at the inner end, so the caller must ask for a newLength no
			// smaller than InnerLength.
			long innerLength = InnerLength;
			// Set position to end
			base.Position = innerLength;
			// Write padding to expand the gap
			long paddingLength = newLength - innerLength;
			WritePadding(paddingLength);
			// After padding the inner stream reaches newLength, so it reaches the current position
			// only when newLength is that far (always so for Write, which passes _position).
			_innerStreamGuaranteedExpanded = newLength >= _position;
		}

		/// <summary>
		/// Writes data to the inner stream.
		/// </summary>
		/// <param name="buffer">
		/// An array of bytes. This method copies count bytes from
		/// <paramref name="buffer" /> to the current stream.
		/// </param>
		/// <param name="offset">
		/// The zero-based byte offset in <paramref name="buffer" /> at
		/// which to begin copying bytes to the current stream.
		/// </param>
		/// <param name="count">
		/// The number of bytes to be written to the current stream.
		/// </param>
		/// <remarks>
		/// This method maintains the <see cref="_innerStreamGuaranteedEmpty" /> field when necessary.
		/// </remarks>
		private void InnerWrite([NotNull] byte[] buffer, int offset, int count)
		{
			base.Write(buffer, offset, count);
			// A zero-length write leaves the empty promise in place, since nothing reached the
			// inner stream.
			if (count > 0)
				_innerStreamGuaranteedEmpty = false;
		}

		/// <summary>
		/// Writes the specified number of zero padding bytes to the inner stream.
		/// </summary>
		/// <param name="paddingLength">Length of the padding.</param>
		/// <remarks>
		/// This method writes data to the inner stream without updating
		/// the <see cref="_position" /> data member.
		/// </remarks>
		private void WritePadding(long paddingLength)
		{
			// The buffer is capped at this size, so a large gap is written in chunks instead of
			// one huge array.
			const int bufferSize = 81920;

			// Allocate buffer
			int bufferSizeInt32 = (int) Math.Min(paddingLength, bufferSize);
			byte[] buffer = new byte[bufferSizeInt32];

			long todoLengthLong = paddingLength;
			// The loop runs at least once, so a zero length still makes one empty write; for
			// 200000 bytes with the cap it writes 81920, 81920 and then 36160.
			do
			{
				int todoLength = (int) Math.Min(todoLengthLong, bufferSizeInt32);
				InnerWrite(buffer, 0, todoLength);
				todoLengthLong -= todoLength;
			} while (todoLengthLong != 0);
		}

		/// <summary>
		/// Whether the inner stream is known to be empty.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _innerStreamGuaranteedEmpty;

		/// <summary>
		/// Whether the inner stream is known to be expanded up to the current position.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _innerStreamGuaranteedExpanded;

		/// <summary>
		/// The next position.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long _position;

		/// <summary>
		/// Object used for serializing access.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private readonly object _serialize = new object();
	}
}
