using System.Diagnostics;
using System.IO;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.IO.Internal
{
    /// <summary>
    /// Implements a stream that forwards all.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ForwardingStream : Stream
    {
        /// <summary>
        /// The wrapped stream is assigned only in the constructor and is never null. Every member
        /// forwards to it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Stream _innerStream;
        /// <summary>
        /// This flag decides whether Close also closes the wrapped stream.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _leaveOpen;

        /// <overloads>
        /// Initializes a new instance of the <see cref="ForwardingStream"/> class.
        /// </overloads>
        /// <summary>
        /// Initializes a new instance of the <see cref="ForwardingStream"/> class.
        /// </summary>
        /// <param name="innerStream">
        /// The stream to which all is forwarded.
        /// </param>
        public ForwardingStream([NotNull] Stream innerStream)
            : this(Always.PassThroughNonNull(innerStream, nameof(innerStream)), false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ForwardingStream"/> class.
        /// </summary>
        /// <param name="innerStream">
        /// The stream to which all is forwarded.
        /// </param>
        /// <param name="leaveOpen">
        /// <c>true</c> to leave <paramref name="innerStream"/> open after the forwarding stream is closed; otherwise, <c>false</c>.
        /// </param>
        public ForwardingStream([NotNull] Stream innerStream, bool leaveOpen)
        {
            // The check is repeated here because this constructor can be called directly, not only
            // through the one-argument overload.
            Always.RequiresNotNull(innerStream, nameof(innerStream));

            // The stream is kept by reference, not copied. Anything done to it elsewhere is
            // visible through this wrapper.
            _innerStream = innerStream;
            _leaveOpen = leaveOpen;
        }

        /// <overloads>
        /// Implementation of properties of the <see cref="ForwardingStream"/> class.
        /// </overloads>
        /// <summary>
        /// Returns a value indicating whether the current stream supports reading.
        /// </summary>
        /// <value>
        /// <c>true</c> if the stream supports reading, <c>false</c> otherwise.
        /// </value>
        public override bool CanRead => _innerStream.CanRead;

        /// <summary>
        /// Returns a value indicating whether the current stream supports seeking.
        /// </summary>
        /// <value>
        /// <c>true</c> if the stream supports seeking, <c>false</c> otherwise.
        /// </value>
        public override bool CanSeek => _innerStream.CanSeek;

        /// <summary>
        /// Returns a value indicating whether the current stream supports writing.
        /// </summary>
        /// <value>
        /// <c>true</c> if the stream supports writing, <c>false</c> otherwise.
        /// </value>
        public override bool CanWrite => _innerStream.CanWrite;

        /// <summary>
        /// Gets the length of the stream in bytes.
        /// </summary>
        /// <value>A long value representing the length of the stream in bytes.</value>
        public override long Length => _innerStream.Length;

        /// <summary>
        /// Gets or sets the position within the current stream.
        /// </summary>
        /// <value>The current position within the stream.</value>
        public override long Position
        {
            // The position is read and set directly on the wrapped stream, so this wrapper and the
            // wrapped stream always agree on the position.
            get => _innerStream.Position;
            set => _innerStream.Position = value;
        }

        /// <overloads>
        /// Implementation of methods of the <see cref="ForwardingStream"/> class.
        /// </overloads>
        /// <summary>
        /// Releases the resources associated with this instance.
        /// </summary>
        /// <remarks>
        /// Overrides <see cref="Stream.Close"/>.
        /// </remarks>
        public override void Close()
        {
            // With leaveOpen set to true, closing this wrapper does nothing to the wrapped stream,
            // and the caller stays responsible for closing it.
            if (!_leaveOpen)
                _innerStream.Close();
        }

        /// <summary>
        /// When overridden in a derived class, clears all buffers for this stream and causes
        /// any buffered data to be written to the underlying device.
        /// </summary>
        public override void Flush()
        {
            _innerStream.Flush();
        }

        /// <summary>
        /// When overridden in a derived class, sets the position within the current stream.
        /// </summary>
        /// <param name="offset">
        /// A byte offset relative to the <paramref name="origin"/> parameter.
        /// </param>
        /// <param name="origin">
        /// A value of type <see cref="T:System.IO.SeekOrigin"/> indicating the reference point used to obtain the new position.
        /// </param>
        /// <returns>The new position within the current stream.</returns>
        public override long Seek(long offset, SeekOrigin origin)
        {
            // Offset and origin are passed through unchanged. The wrapped stream decides what is
            // valid and what it throws.
            return _innerStream.Seek(offset, origin);
        }

        /// <summary>
        /// When overridden in a derived class, sets the length of the current stream.
        /// </summary>
        /// <param name="value">
        /// The desired length of the current stream in bytes.
        /// </param>
        public override void SetLength(long value)
        {
            // A negative length is rejected here, before the call reaches the wrapped stream.
            Always.Requires<System.ArgumentOutOfRangeException>(value >= 0, nameof(value));

            _innerStream.SetLength(value);
        }

        /// <summary>
        /// When overridden in a derived class, reads a sequence of bytes from the current stream and
        /// advances the position within the stream by the number of bytes read.
        /// </summary>
        /// <param name="buffer">
        /// An array of bytes. When this method returns, the buffer contains the specified byte array
        /// with the values between <paramref name="offset"/> and <c>(offset + count - 1)</c>
        /// replaced by the bytes read from the current source.
        /// </param>
        /// <param name="offset">
        /// The zero-based byte offset in <paramref name="buffer"/> at which to begin storing the data read from the current stream.
        /// </param>
        /// <param name="count">
        /// The maximum number of bytes to be read from the current stream.
        /// </param>
        /// <returns>
        /// The total number of bytes read into the buffer. This can be less than the number of bytes requested
        /// if that many bytes are not currently available, or zero (0) if the end of the stream has been reached.
        /// </returns>
        public override int Read(byte[] buffer, int offset, int count)
        {
            Always.RequiresNotNull(buffer, nameof(buffer));
            Always.Requires<System.ArgumentOutOfRangeException>(offset >= 0, nameof(offset));
            Always.Requires<System.ArgumentOutOfRangeException>(count >= 0, nameof(count));
            // Written as a subtraction instead of offset + count, this check cannot overflow when
            // both values are large.
            Always.Requires(buffer.Length - offset >= count);

            // The return value comes straight from the wrapped stream. It may be below count, and
            // zero means the end of the stream.
            return _innerStream.Read(buffer, offset, count);
        }

        /// <summary>
        /// When overridden in a derived class, writes a sequence of bytes to the current stream and
        /// advances the current position within this stream by the number of bytes written.
        /// </summary>
        /// <param name="buffer">
        /// An array of bytes. This method copies <paramref name="count"/> bytes
        /// from <paramref name="buffer"/> to the current stream.
        /// </param>
        /// <param name="offset">
        /// The zero-based byte offset in <paramref name="buffer"/> at which to begin copying bytes to the current stream.
        /// </param>
        /// <param name="count">
        /// The number of bytes to be written to the current stream.
        /// </param>
        public override void Write(byte[] buffer, int offset, int count)
        {
            Always.RequiresNotNull(buffer, nameof(buffer));
            Always.Requires<System.ArgumentOutOfRangeException>(offset >= 0, nameof(offset));
            Always.Requires<System.ArgumentOutOfRangeException>(count >= 0, nameof(count));
            // This has the same overflow-free range check as Read. For example, a buffer of 8
            // bytes with offset 5 allows a count of at most 3.
            Always.Requires(buffer.Length - offset >= count);

            _innerStream.Write(buffer, offset, count);
        }
    }
}
