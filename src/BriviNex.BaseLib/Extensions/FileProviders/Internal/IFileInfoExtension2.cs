using System;
using System.IO;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Extensions.FileProviders;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Extensions.FileProviders.Internal;

/// <summary>
/// Extends implementations of <see cref="IFileInfo"/>.
/// </summary>
[ComVisible(false)]
public static class IFileInfoExtension2
{
    /// <summary>
    /// Copies the data (contents) of the file to the <see cref="IWritableFileInfo"/>, as a stream copy.
    /// </summary>
    /// <param name="fileInfo">
    /// The file to copy from.
    /// </param>
    /// <param name="writableFileInfo">
    /// The target writable file. The target file is created if it does not exist, or overwritten when it exists.
    /// </param>
    public static void CopyStreamTo([NotNull] this IFileInfo fileInfo, [NotNull] IWritableFileInfo writableFileInfo)
    {
        // Both arguments are checked before any stream opens, so a null target never leaves a read
        // stream open.
        Always.RequiresNotNull(fileInfo);
        Always.RequiresNotNull(writableFileInfo);
        using Stream readStream = fileInfo.CreateReadStream();
        using Stream writeStream = IWritableFileInfoExtension.CreateWriteStream(writableFileInfo);
        // Both using declarations dispose the streams even if the copy fails partway.
        readStream.CopyTo(writeStream);
    }

    /// <summary>
    /// Returns the modification time of the file, or MinValue when unable to access it.
    /// </summary>
    public static DateTimeOffset SafeGetLastModified([NotNull] this IFileInfo fileInfo)
    {
        Always.RequiresNotNull(fileInfo);
        try
        {
            // Only IOException is absorbed; other exceptions still propagate.
            return fileInfo.LastModified;
        }
        catch (IOException)
        {
            // For example, an unreadable file reports DateTimeOffset.MinValue, the same value
            // InvalidFileInfo2 returns.
            return DateTimeOffset.MinValue;
        }
    }

    /// <summary>
    /// Returns the size of the file, or -1 when unable to access it.
    /// </summary>
    public static long SafeGetLength([NotNull] this IFileInfo fileInfo)
    {
        Always.RequiresNotNull(fileInfo);
        try
        {
            return fileInfo.Length;
        }
        catch (IOException)
        {
            // -1 cannot be a real length, so it marks failure; it matches InvalidFileInfo2.Length.
            return -1;
        }
    }

    /// <summary>
    /// Tries to create a read stream on the file.
    /// </summary>
    /// <seealso cref="IFileInfo.CreateReadStream"/>
    /// <param name="readStream">
    /// The read stream that was created. Null if exception occurred during the attempt.
    /// </param>
    /// <returns>
    /// The exception that occurred during the attempt.
    /// </returns>
    [CanBeNull]
    public static Exception? TryCreateReadStream([NotNull] this IFileInfo fileInfo, [CanBeNull] out Stream? readStream)
    {
        Always.RequiresNotNull(fileInfo);

        // readStream is set before the try so it is null on every failure path.
        readStream = null;
        try
        {
            readStream = fileInfo.CreateReadStream();
        }
        // ReSharper disable once CatchAllClause
        catch (Exception exception)
        {
            // Every exception type is returned rather than thrown; null means success with a
            // stream the caller must dispose.
            return exception;
        }

        return null;
    }
}
