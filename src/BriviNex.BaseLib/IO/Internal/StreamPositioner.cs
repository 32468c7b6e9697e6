using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.IO.Internal
{

/// <summary>
/// Adapts a stream to IPositioner by reading and setting its Position directly. The stream is not
/// owned, and nothing here disposes it.
/// </summary>
[ComVisible(false)]
public class StreamPositioner : IPositioner
{

    // == CONSTRUCTOR ==

    public StreamPositioner([NotNull] Stream stream)
    {
        Always.RequiresNotNull(stream);
        Stream = stream;
    }


    // == PUBLIC PROPERTIES ==

    [NotNull]
    public Stream Stream { get; }


    // == PUBLIC METHODS (implementing IPositioner)

    public long GetPosition()
    {
        return Stream.Position;
    }

    /// <summary>
    /// Negative positions are rejected here, before the stream sees them.
    /// </summary>
    public void SetPosition(long position)
    {
        // Note: The test for negative value might not be needed.
        Always.Requires<ArgumentOutOfRangeException>(position >= 0, "Position cannot be set to a negative value.");

        Stream.Position = position;
    }

}

}
