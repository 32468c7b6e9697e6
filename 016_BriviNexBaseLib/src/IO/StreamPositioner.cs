using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.IO;

/// <summary>
/// Provides methods used for getting and setting the position within a stream.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public class StreamPositioner : IPositioner
{
    /// <summary>
    /// Object constructor.
    /// </summary>
    public StreamPositioner([NotNull] Stream stream)
    {
        Always.RequiresNotNull(stream, nameof(stream));

        Stream = stream;
    }

    /// <summary>
    /// Reference to the stream that this object works on.
    /// </summary>
    [NotNull]
    public Stream Stream { get; }

    /// <summary>
    /// Gets the position within the stream.
    /// </summary>
    public long GetPosition()
    {
        // The stream itself may throw here if it does not support seeking.
        return Stream.Position;
    }

    /// <summary>
    /// Sets the position within the stream.
    /// </summary>
    public void SetPosition(long position)
    {
        // A negative position is rejected before the stream is touched, so the stream gets no call
        // for it.
        Always.Requires<ArgumentOutOfRangeException>(position >= 0, "Position cannot be set to a negative value.");

        Stream.Position = position;
    }
}
