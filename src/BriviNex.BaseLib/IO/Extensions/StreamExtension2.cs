using System;
using System.IO;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.IO.Extensions;

/// <summary>
/// Contains extension methods for <see cref="Stream"/> that read it as text.
/// </summary>
[ComVisible(false)]
public static class StreamExtension2
{
    /// <summary>
    /// Tries to read the rest of the stream as text, and returns the input/output error instead of throwing it.
    /// </summary>
    [CanBeNull]
    public static Exception? TryReadToString([NotNull] this Stream stream, [CanBeNull] out string? text)
    {
        Always.RequiresNotNull(stream, nameof(stream));

        try
        {
            text = stream.ReadToString();
            return null;
        }
        catch (IOException exception)
        {
            text = null;
            return exception;
        }
    }
}
