/*
 * Makes a forward-only stream seekable by copying every byte read from it into an in-memory cache.
 * Position, Length and Seek all work on the cache, so Length is the count of bytes read so far,
 * not the inner stream's length. Read serves bytes from the cache first and pulls only the missing
 * tail from the inner stream, appending it to the cache.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Internal;

namespace BriviNex.BaseLib.IO.Implementation;

[SurfacesPublicly(typeof(Stream))]
internal class SeekableStream : ForwardingStream
{

    // == FIELDS ==

    [NotNull]
    private readonly MemoryStream _memoryStream = new MemoryStream();


    // == CONSTRUCTORS ==

    public SeekableStream([NotNull] Stream innerStream)
        : base(Check.PassThroughNonNull(innerStream, nameof(innerStream)))
    {
    }


    // == PROPERTIES (overriding System.IO.Stream) ==

    public override bool CanSeek
    {
        // Seeking is always reported as supported, whatever the inner stream allows, because it
        // runs on the cache.
        get { return true; }
    }

    public override long Length
    {
        get { return _memoryStream.Length; }
    }


    // == PUBLIC PROPERTIES ==

    public override long Position
    {
        get { return _memoryStream.Position; }
        set { _memoryStream.Position = value; }
    }


    // == VIRTUALS OVERRIDING BaseLib.IO.Internal.ForwardingStream ==

    public override void Close()
    {
        // Closes the cache before the wrapped stream.
        _memoryStream.Close();
        // ReSharper disable once BaseObjectMethodIsVirtual
        base.Close();
    }

    public override void Flush()
    {
        _memoryStream.Flush();
        // ReSharper disable once BaseObjectMethodIsVirtual
        base.Flush();
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        // Handle basic parameter validations.
        Always.RequiresNotNull(buffer);
        Always.Requires<ArgumentOutOfRangeException>(offset >= 0, nameof(offset));
        Always.Requires<ArgumentOutOfRangeException>(count >= 0, nameof(count));
        Always.Requires(buffer.Length - offset >= count);

        long positionInMemory = _memoryStream.Position;
        long lengthInMemory = _memoryStream.Length;
        // At the cache's end, this reads from the inner stream and appends what came back, which
        // leaves the cache position at its new end.
        if (positionInMemory == lengthInMemory)
        {
            int n2 = base.Read(buffer, offset, count);
            _memoryStream.Write(buffer, offset, n2);
            return n2;
        }

        // For example, a 100-byte cache at position 90 with count 30 takes 10 bytes from the cache
        // and then asks the inner stream for the other 20 at offset + 10.
        int numRequestedInMemory = (int) Math.Min(lengthInMemory - positionInMemory, count);
        int n = _memoryStream.Read(buffer, offset, numRequestedInMemory);
        // The whole request was served from the cache, so the inner stream is not touched.
        if (numRequestedInMemory == count)
            return n;

        int offsetNext = offset + numRequestedInMemory;
        int countNext = count - numRequestedInMemory;
        int nNext = base.Read(buffer, offsetNext, countNext);
        // Appends only the nNext bytes actually read, which keeps the cache in step with what the
        // inner stream has delivered.
        _memoryStream.Write(buffer, offsetNext, nNext);
        return n + nNext;
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        return _memoryStream.Seek(offset, origin);
    }

    public override void SetLength(long value)
    {
        // Handle basic parameter validations.
        Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));

        throw new NotImplementedException().SetErrorId("BriviNex.{04E6D30E}");
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        // Handle basic parameter validations.
        Always.RequiresNotNull(buffer);
        Always.Requires<ArgumentOutOfRangeException>(offset >= 0, nameof(offset));
        Always.Requires<ArgumentOutOfRangeException>(count >= 0, nameof(count));
        Always.Requires(buffer.Length - offset >= count);

        throw new NotImplementedException().SetErrorId("BriviNex.{62D2B4D1}");
    }

}
