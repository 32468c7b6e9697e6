/*
 * Lets a caller move the position past the end of a wrapped stream and write there, filling the
 * gap with zero bytes first. The wrapper keeps its own position in _position, which Read and Write
 * advance, while the inner stream is repositioned by the Position setter and by padding. Two flags
 * let Write skip asking the inner stream for its length: one says the inner stream is empty, the
 * other that it already reaches _position. Every public member takes the _serialize lock, so calls
 * on one instance run one at a time.
 */
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Internal;

namespace BriviNex.BaseLib.IO.Implementation;

[SurfacesPublicly(typeof(Stream))]
internal class ExpandableStream : ForwardingStream
{

    // == FIELDS ==

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _innerStreamGuaranteedEmpty;

    /// <summary>
    /// True while the inner stream is known to extend at least to _position, so Write can skip the
    /// length check and padding.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _innerStreamGuaranteedExpanded;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private long _position;

    [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
    private readonly object _serialize = new object();


    // == CONSTRUCTOR ==

    public ExpandableStream([NotNull] Stream innerStream, bool innerStreamGuaranteedEmpty,
        bool innerStreamGuaranteedExpanded)
        : base(Check.PassThroughNonNull(innerStream, nameof(innerStream)))
    {
        // While the empty flag is true, InnerLength reports zero without querying the inner
        // stream. A nonzero write clears it, and shrinking the length to zero sets it.
        _innerStreamGuaranteedEmpty = innerStreamGuaranteedEmpty;
        _innerStreamGuaranteedExpanded = innerStreamGuaranteedExpanded;
    }


    // == PUBLIC PROPERTIES (overriding BaseLib.IO.Internal.ForwardingStream) ==

    public override long Position
    {
        get
        {
            lock (_serialize)
            {
                return _position;
            }
        }
        set
        {
            lock (_serialize)
            {
                if (_innerStreamGuaranteedExpanded)
                {
                    // The inner stream already reaches _position, so an unchanged position needs
                    // no inner seek.
                    if (value == _position)
                        return;

                    // Moving forward may pass the inner stream's end, so Write must check again.
                    // Moving back keeps the flag, since the inner stream already reaches the old,
                    // higher position.
                    if (value > _position)
                        _innerStreamGuaranteedExpanded = false;
                }

                // Set position on the inner stream
                base.Position = value;
                _position = value;
            }
        }
    }


    // == VIRTUALS OVERRIDING BaseLib.IO.Internal.ForwardingStream ==

    public override int Read(byte[] buffer, int offset, int count)
    {
        // Handle basic parameter validations.
        Always.RequiresNotNull(buffer);
        Always.Requires<ArgumentOutOfRangeException>(offset >= 0, nameof(offset));
        Always.Requires<ArgumentOutOfRangeException>(count >= 0, nameof(count));
        Always.Requires(buffer.Length - offset >= count);

        lock (_serialize)
        {

            // Only the bytes actually read advance the position, so at the inner stream's end n is
            // 0 and _position stays.
            int n = base.Read(buffer, offset, count);
            _position += n;
            return n;
        }
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        lock (_serialize)
        {
            switch (origin)
            {
                case SeekOrigin.Begin:
                {
                    Position = offset;
                    break;
                }
                case SeekOrigin.Current:
                {
                    Position = _position + offset;
                    break;
                }
                case SeekOrigin.End:
                {
                    // End is measured from InnerLength, so a stream flagged empty seeks from 0
                    // without querying the inner stream.
                    Position = InnerLength + offset;
                    break;
                }
                default:
                    throw new ArgumentOutOfRangeException(nameof(origin), origin, null).SetErrorId("BriviNex.{328018FA}");
            }

            return Position;
        }
    }

    public override void SetLength(long value)
    {
        // Handle basic parameter validations.
        Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));

        lock (_serialize)
        {
            long innerLength = InnerLength;
            if (value == innerLength)
                return;

            if (value < innerLength)
            {
                // Shrinking may cut below _position, so the expanded flag is cleared and Write
                // will check and pad again.
                base.SetLength(value);
                _innerStreamGuaranteedExpanded = false;
                if (value == 0)
                {
                    _innerStreamGuaranteedEmpty = true;
                }
                return;
            }

            // ExpandTo moves the inner position to the old end and past it while padding, and
            // restoring it afterwards leaves _position untouched. For example, length 10 and
            // SetLength(100) write 90 zero bytes starting at offset 10.
            long savedPosition = base.Position;
            ExpandTo(value);
            base.Position = savedPosition;
        }
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        // Handle basic parameter validations.
        Always.RequiresNotNull(buffer);
        Always.Requires<ArgumentOutOfRangeException>(offset >= 0, nameof(offset));
        Always.Requires<ArgumentOutOfRangeException>(count >= 0, nameof(count));
        Always.Requires(buffer.Length - offset >= count);

        lock (_serialize)
        {
            if (!_innerStreamGuaranteedExpanded)
            {
                long innerLength = InnerLength;
                // For example, with inner length 10 and _position 25, ExpandTo writes 15 zero
                // bytes from offset 10, which leaves the inner position at 25, where the data then
                // goes.
                if (_position > innerLength)
                    ExpandTo(_position);
            }

            // Write now.
            InnerWrite(buffer, offset, count);
            _position += count;
        }
    }


    // == PRIVATE PROPERTIES ==

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private long InnerLength
    {
        get { return _innerStreamGuaranteedEmpty ? 0 : base.Length; }
    }


    // == PRIVATE METHODS ==

    private void ExpandTo(long newLength)
    {
        // Seek to the end of the inner stream
        long innerLength = InnerLength;
        // Padding starts at the current end, so exactly the gap between the old end and newLength
        // is filled.
        base.Position = innerLength;

        long padByteCount = newLength - innerLength;
        WritePadding(padByteCount);
        // The inner stream reaches the current position only when newLength is that far (always
        // so for Write, which passes _position).
        _innerStreamGuaranteedExpanded = newLength >= _position;
    }

    private void InnerWrite([NotNull] byte[] buffer, int offset, int count)
    {
        base.Write(buffer, offset, count);
        if (count > 0)
            _innerStreamGuaranteedEmpty = false;
    }

    private void WritePadding(long paddingLength)
    {
        // Caps the zero buffer at 81,920 bytes, so larger gaps are written in chunks. For example,
        // a 200,000-byte gap is written as 81,920, 81,920 and 36,160 bytes.
        int bufferLength = (int) Math.Min(paddingLength, 80*1024); // Limit a big expand
        var buffer = new byte[bufferLength];
        long remainingCount = paddingLength;
        // Because this is a do-while loop, a zero padding length still makes one zero-count write
        // and then stops.
        do
        {
            int count = (int) Math.Min(remainingCount, bufferLength);
            // Write at most a full buffer
            InnerWrite(buffer, 0, count);
            remainingCount -= count;
        } while (remainingCount != 0);
    }

}
