using System.IO;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.FileTransfer;

/// <summary>
/// Provides utilities for the <see cref="UAOpenFileModes"/> enumeration.
/// </summary>
[ComVisible(false)]
public static class UAOpenFileModesUtilities
{
    /// <summary>
    /// Converts boolean values to an <see cref="UAOpenFileModes" /> value.
    /// </summary>
    /// <param name="read">
    /// Boolean value to convert: Read.
    /// </param>
    /// <param name="write">
    /// Boolean value to convert: Write.
    /// </param>
    /// <param name="eraseExisting">
    /// Boolean value to convert: EraseExisting.
    /// </param>
    /// <param name="append">
    /// Boolean value to convert: Append.
    /// </param>
    /// <returns>
    /// The corresponding <see cref="UAOpenFileModes" /> value.
    /// </returns>
    public static UAOpenFileModes FromBits(bool read, bool write, bool eraseExisting, bool append)
    {
        // default(UAOpenFileModes) is the value with no flags set, so passing all false returns no
        // flags rather than throwing.
        var result = default(UAOpenFileModes);
        if (read)
            result |= UAOpenFileModes.Read;
        if (write)
            result |= UAOpenFileModes.Write;
        if (eraseExisting)
            result |= UAOpenFileModes.EraseExisting;
        if (append)
            result |= UAOpenFileModes.Append;
        return result;
    }

    /// <summary>
    /// Converts .NET file API values to an <see cref="UAOpenFileModes" /> value.
    /// </summary>
    /// <param name="fileMode">
    /// .NET <see cref="FileMode" /> value to convert.
    /// </param>
    /// <param name="fileAccess">
    /// .NET <see cref="FileAccess" /> value to convert.
    /// </param>
    /// <returns>
    /// The corresponding <see cref="UAOpenFileModes" /> value.
    /// </returns>
    public static UAOpenFileModes FromFileModeAndFileAccess(FileMode fileMode, FileAccess fileAccess)
    {
        // Create and Truncate both erase existing content, and Append maps to Append. Open,
        // OpenOrCreate and CreateNew set neither flag, so nothing is erased. For example, Create
        // with ReadWrite gives Read, Write and EraseExisting. The flags are combined without
        // checking them against each other, so Append with Read passes straight through.
        return FromBits(
            fileAccess.HasFlag(FileAccess.Read),
            fileAccess.HasFlag(FileAccess.Write),
            fileMode == FileMode.Create || fileMode == FileMode.Truncate,
            fileMode == FileMode.Append);
    }
}
