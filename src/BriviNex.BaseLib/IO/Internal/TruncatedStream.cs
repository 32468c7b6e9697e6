/*
 * Exposes a wrapped stream cut off at MaximumLength, so bytes at or past that offset cannot be
 * read, written, sought to or set as the length. Length reports the smaller of the inner length
 * and the cap. Reads past the cap are shortened instead of failing, while writes, seeks, position
 * changes and length changes beyond it throw IOException.
 */
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.IO.Internal;

[SurfacesPublicly(typeof(Stream))]
internal class TruncatedStream : ForwardingStream
{

    // == CONSTRUCTORS ==

    public TruncatedStream([NotNull] Stream innerStream, long maximumLength)
        : this(Check.PassThroughNonNull(innerStream, nameof(innerStream)), maximumLength, false)
    {
    }

    /// <summary>
    /// The shorter constructor passes leaveOpen as false.
    /// </summary>
    public TruncatedStream([NotNull] Stream innerStream, long maximumLength, bool leaveOpen)
        : base(Check.PassThroughNonNull(innerStream, nameof(innerStream)), leaveOpen)
    {
        MaximumLength = maximumLength;
    }


    // == PUBLIC PROPERTIES (overriding ForwardingStream) ==

    public override long Length
    {
        // For example, an inner length of 500 with MaximumLength 100 gives 100, and an inner
        // length of 40 gives 40.
        get { return Math.Min(base.Length, MaximumLength); }
    }


    // == PUBLIC PROPERTIES ==

    public long MaximumLength { get; }


    // == PUBLIC PROPERTIES (Overriding
    // System.IO.Stream) ==

    public override long Position
    {
        get { return base.Position; }
        set
        {
            // A position equal to the cap is allowed, and reading there returns 0 bytes.
            if (value > MaximumLength)
                throw new IOException("Cannot set the position over the maximum length.").SetErrorId("BriviNex.{EAF1343E}");
            base.Position = value;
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

        // If beyond the end position, truncate it
        if (base.Position + count > MaximumLength)
        {
            // For example, cap 100, position 90 and count 30 give a count of 10. Math.Max keeps
            // the count at 0, not negative, when the inner position is already past the cap.
            count = (int) Math.Max(0, MaximumLength - base.Position);
        }

        // Delegate to the base class
        return base.Read(buffer, offset, count);
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        switch (origin)
        {
            // Begin and Current are checked against the cap; End is measured from the capped Length.
            case SeekOrigin.Begin:
            {
                if (offset > MaximumLength)
                    throw new IOException("Cannot seek over the maximum length.").SetErrorId("BriviNex.{45523B24}");
                break;
            }
            case SeekOrigin.Current:
            {
                // The check adds the offset to the current position, so only a forward move can
                // fail. For example, at position 90 with cap 100, offset 10 is allowed and 11
                // throws.
                if (Position + offset > MaximumLength)
                    throw new IOException("Cannot seek over the maximum length.").SetErrorId("BriviNex.{0E8AE5C4}");
                break;
            }
            case SeekOrigin.End:
            {
                // Rewritten as an absolute seek from the capped Length, so it passes through the
                // Begin check. For example, inner length 500, cap 100 and offset -10 seek to 90.
                return Seek(Length + offset, SeekOrigin.Begin);
            }
            default:
                throw new ArgumentOutOfRangeException(nameof(origin), origin, null).SetErrorId("BriviNex.{1BD13675}");
        }

        // Begin and Current reach here only after passing the cap check. Negative targets are left
        // to the inner stream.
        return base.Seek(offset, origin);
    }

    public override void SetLength(long value)
    {
        // Handle basic parameter validations.
        Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));

        // Lengths up to and including the cap are passed on.
        if (value > MaximumLength)
            throw new IOException("Cannot set the length over the maximum.").SetErrorId("BriviNex.{E0256643}");

        base.SetLength(value);
    }

    /// <summary>
    /// A write ending exactly at MaximumLength is allowed, while one that would pass it throws
    /// before any byte is written.
    /// </summary>
    public override void Write(byte[] buffer, int offset, int count)
    {
        // Handle basic parameter validations.
        Always.RequiresNotNull(buffer);
        Always.Requires<ArgumentOutOfRangeException>(offset >= 0, nameof(offset));
        Always.Requires<ArgumentOutOfRangeException>(count >= 0, nameof(count));
        Always.Requires(buffer.Length - offset >= count);

        // Make sure we are not beyond the maximum length
        if (base.Position + count > MaximumLength)
            throw new IOException("Cannot write over the maximum length.").SetErrorId("BriviNex.{FA65BA8A}");

        // Delegate to the base class
        base.Write(buffer, offset, count);
    }

}
