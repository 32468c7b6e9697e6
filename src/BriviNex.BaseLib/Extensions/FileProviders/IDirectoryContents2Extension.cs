using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Extensions.FileProviders;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders.Implementation;
using BriviNex.BaseLib.Extensions.FileProviders.Internal;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.Graphs.Extensions;

namespace BriviNex.BaseLib.Extensions.FileProviders;

/// <summary>
/// Contains extension methods for the <see cref="IDirectoryContents2" /> type.
/// </summary>
[ComVisible(false)]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
[PublicAPI]
public static class IDirectoryContents2Extension
{
    /// <summary>
    /// Browses recursively the specified contents, returning the complete "flattened" tree structure.
    /// </summary>
    /// <param name="directoryContents2">
    /// The directory contents.
    /// </param>
    /// <returns>
    /// Enumerable.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [ItemNotNull]
    [NotNull]
    public static IEnumerable<FileSystemNodeTreePosition> BrowseAll(
        [NotNull] this IDirectoryContents2 directoryContents2)
    {
        Always.RequiresNotNull(directoryContents2);

        // Files are included by default, so the flattened sequence mixes files and directories.
        return BrowseAll(directoryContents2, true);
    }

    /// <summary>
    /// Browses recursively the specified contents, returning the complete "flattened" tree structure.
    /// </summary>
    /// <param name="directoryContents2">
    /// The directory contents.
    /// </param>
    /// <param name="includeFiles">
    /// if set to <c>true</c> [include files].
    /// </param>
    /// <returns>
    /// Enumerable.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [ItemNotNull]
    [NotNull]
    public static IEnumerable<FileSystemNodeTreePosition> BrowseAll(
        [NotNull] this IDirectoryContents2 directoryContents2, bool includeFiles)
    {
        Always.RequiresNotNull(directoryContents2);

        // BrowseTree yields the synthetic root position built over the contents themselves; it is
        // filtered out so callers see only real children, and an empty directory gives an empty
        // sequence.
        return BrowseTree(directoryContents2, includeFiles).ToEnumerable().Where(position => !position.IsTreeRoot);
    }

    /// <summary>
    /// Browses recursively the specified contents, returning the tree structure.
    /// </summary>
    /// <param name="directoryContents2">
    /// The directory contents.
    /// </param>
    /// <returns>
    /// Enumerable.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [NotNull]
    public static ITreeTraversable<FileSystemNodeTreePosition> BrowseTree(
        [NotNull] [ItemNotNull] this IDirectoryContents2 directoryContents2)
    {
        Always.RequiresNotNull(directoryContents2);

        // Files are included by default.
        return BrowseTree(directoryContents2, true);
    }

    /// <summary>
    /// Browses recursively the specified contents, returning the tree structure.
    /// </summary>
    /// <param name="directoryContents2">
    /// The directory contents.
    /// </param>
    /// <param name="includeFiles">
    /// if set to <c>true</c> [include files].
    /// </param>
    /// <returns>
    /// Enumerable.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [NotNull]
    public static ITreeTraversable<FileSystemNodeTreePosition> BrowseTree(
        [NotNull] this IDirectoryContents2 directoryContents2, bool includeFiles)
    {
        Always.RequiresNotNull(directoryContents2);

        // The root has no parent, file or node and an empty relative path, so every descendant's
        // FullPath is relative to these contents. BrowseAll depends on this root reporting
        // IsTreeRoot.
        FileSystemNodeTreePosition root = new FileSystemNodeTreePosition(null, null, null, directoryContents2, "");
        // With includeFiles false only directory positions are traversed, so callers that count or
        // copy files must pass true.
        return root.Traverse(includeFiles);
    }

    /// <summary>
    /// Copies all files and directories of the current directory contents
    /// to the destination writable directory contents.
    /// Expects that there is no name conflict; if there is, an undefined exception may occur.
    /// </summary>
    /// <param name="directoryContents2">
    /// The directory contents.
    /// </param>
    /// <param name="destinationWritableDirectoryContents">
    /// The destination writable directory contents.
    /// </param>
    /// <returns>
    /// A tuple containing three values: accumulated length, file count and directory count.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(DirectoryNotFoundException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(PathTooLongException))]
    [Throws(typeof(System.Security.SecurityException))]
    [Throws(typeof(UnauthorizedAccessException))]
    public static (long AccumulatedLength, long FileCount, long DirectoryCount) CopyToWritableDirectoryContents(
        [NotNull] this IDirectoryContents2 directoryContents2,
        [NotNull] IWritableDirectoryContents destinationWritableDirectoryContents)
    {
        Always.RequiresNotNull(directoryContents2);
        Always.RequiresNotNull(destinationWritableDirectoryContents);

        // The default copy is recursive over the whole tree.
        return CopyToWritableDirectoryContents(directoryContents2, destinationWritableDirectoryContents, true);
    }

    /// <summary>
    /// Copies all files and directories of the current directory contents
    /// to the destination writable directory contents.
    /// Expects that there is no name conflict; if there is, an undefined exception may occur.
    /// </summary>
    /// <param name="directoryContents2">
    /// The directory contents.
    /// </param>
    /// <param name="destinationWritableDirectoryContents">
    /// The destination writable directory contents.
    /// </param>
    /// <param name="recursive">
    /// If specified, the complete directory tree is copied recursively, otherwise only the current directory.
    /// </param>
    /// <returns>
    /// A tuple containing three values: accumulated length, file count and directory count.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(DirectoryNotFoundException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(PathTooLongException))]
    [Throws(typeof(System.Security.SecurityException))]
    [Throws(typeof(UnauthorizedAccessException))]
    public static (long AccumulatedLength, long FileCount, long DirectoryCount) CopyToWritableDirectoryContents(
        [NotNull] this IDirectoryContents2 directoryContents2,
        [NotNull] IWritableDirectoryContents destinationWritableDirectoryContents, bool recursive)
    {
        Always.RequiresNotNull(directoryContents2);
        Always.RequiresNotNull(destinationWritableDirectoryContents);

        // The default buffer of 81920 bytes matches the default buffer size of Stream.CopyTo.
        return CopyToWritableDirectoryContents(directoryContents2, destinationWritableDirectoryContents,
            recursive, 81920);
    }

    /// <summary>
    /// Copies all files and directories of the current directory contents
    /// to the destination writable directory contents.
    /// Expects that there is no name conflict; if there is, an undefined exception may occur.
    /// </summary>
    /// <param name="directoryContents2">
    /// The directory contents.
    /// </param>
    /// <param name="destinationWritableDirectoryContents">
    /// The destination writable directory contents.
    /// </param>
    /// <param name="recursive">
    /// If specified, the complete directory tree is copied recursively, otherwise only the current directory.
    /// </param>
    /// <param name="copyBufferSize">
    /// The size of the buffer that is used for copying bytes between the two streams.
    /// </param>
    /// <returns>
    /// A tuple containing three values: accumulated length, file count and directory count.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(DirectoryNotFoundException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(PathTooLongException))]
    [Throws(typeof(System.Security.SecurityException))]
    [Throws(typeof(UnauthorizedAccessException))]
    public static (long AccumulatedLength, long FileCount, long DirectoryCount) CopyToWritableDirectoryContents(
        [NotNull] this IDirectoryContents2 directoryContents2,
        [NotNull] IWritableDirectoryContents destinationWritableDirectoryContents, bool recursive,
        [ValueLimits(1)] int copyBufferSize)
    {
        Always.RequiresNotNull(directoryContents2);
        Always.RequiresNotNull(destinationWritableDirectoryContents);
        // Validated here as well as in the overload this forwards to, so an invalid size fails
        // before any work starts.
        Always.Requires<ArgumentOutOfRangeException>(copyBufferSize > 0, nameof(copyBufferSize));

        return CopyToWritableDirectoryContents(directoryContents2, destinationWritableDirectoryContents,
            recursive, copyBufferSize, null);
    }

    /// <summary>
    /// Copies all files and directories of the current directory contents
    /// to the destination writable directory contents; optionally reporting progress.
    /// Expects that there is no name conflict; if there is, an undefined exception may occur.
    /// </summary>
    /// <param name="directoryContents2">
    /// The directory contents.
    /// </param>
    /// <param name="destinationWritableDirectoryContents">
    /// The destination writable directory contents.
    /// </param>
    /// <param name="recursive">
    /// If specified, the complete directory tree is copied recursively, otherwise only the current directory.
    /// </param>
    /// <param name="copyBufferSize">
    /// The size of the buffer that is used for copying bytes between the two streams.
    /// </param>
    /// <param name="stringArrayProgress">
    /// Progress reporting sink.
    /// </param>
    /// <returns>
    /// A tuple containing three values: accumulated length, file count and directory count.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(DirectoryNotFoundException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(PathTooLongException))]
    [Throws(typeof(System.Security.SecurityException))]
    [Throws(typeof(UnauthorizedAccessException))]
    public static (long AccumulatedLength, long FileCount, long DirectoryCount) CopyToWritableDirectoryContents(
        [NotNull] this IDirectoryContents2 directoryContents2,
        [NotNull] IWritableDirectoryContents destinationWritableDirectoryContents, bool recursive,
        [ValueLimits(1)] int copyBufferSize, [CanBeNull] IProgress<string[]> stringArrayProgress)
    {
        Always.RequiresNotNull(directoryContents2);
        Always.RequiresNotNull(destinationWritableDirectoryContents);
        Always.Requires<ArgumentOutOfRangeException>(copyBufferSize > 0, nameof(copyBufferSize));

        long accumulatedLength = 0;
        long fileCount = 0;
        long directoryCount = 0;

        IEnumerable<FileSystemNodeTreePosition> enumeratePositions;
        // The non-recursive copy takes only the files of the top level: subdirectories are neither
        // created nor descended into, so DirectoryCount is always zero in that mode.
        if (!recursive)
        {
            // Let's enumerate only the files
            enumeratePositions = directoryContents2.Browse().Where(position => position.IsFile);
        }
        else
        {
            // Recursive case; enumerate the whole tree
            enumeratePositions = directoryContents2.BrowseAll();
        }
        // Order matters in the recursive case: the copy relies on BrowseAll yielding a directory
        // before anything beneath it, so CreateSubdirectory runs before a file inside it is
        // written. A traversal that visits children first would write files into directories that
        // do not exist yet.
        foreach (FileSystemNodeTreePosition position in enumeratePositions)
        {
            // FullPath is relative to the source root and is reused unchanged as the destination
            // path, so the layout is mirrored exactly; a name that already exists at the
            // destination surfaces as whatever exception the destination throws.
            string path = position.FullPath;
            // Positions of any other kind fall through without being copied or counted.
            switch (position.Kind)
            {
                case FileSystemNodeKind.File:
                    // Each report passes the message and the path as separate array elements, for
                    // example { "Copying file ", "a/b.txt" }, so the sink decides how to join
                    // them.
                    stringArrayProgress?.Report("Copying file ", path);
                    IWritableFileInfo destinationWritableFileInfo = destinationWritableDirectoryContents.GetWritableFileInfo(path);
                    // FileInfo is assumed non-null for a File position. The returned byte count,
                    // not the source's reported Length, is what accumulates, so the total reflects
                    // what was actually written.
                    long length = position.FileInfo!.CopyToWritableFileInfo(destinationWritableFileInfo, copyBufferSize);
                    accumulatedLength += length;
                    // Counts rise only after the copy returns; if a copy throws, the partial
                    // totals are lost with the exception and earlier files stay written at the
                    // destination.
                    fileCount++;
                    break;
                
                case FileSystemNodeKind.Directory:
                    stringArrayProgress?.Report("Creating directory ", path);
                    // Only the directory is created here; its contents arrive as later positions
                    // of the same enumeration.
                    destinationWritableDirectoryContents.CreateSubdirectory(path);
                    directoryCount++;
                    break;
            }
        }

        // Sent only when every position succeeded; an exception skips this final report.
        stringArrayProgress?.Report("Copying complete");

        return (accumulatedLength, fileCount, directoryCount);
    }

    /// <summary>
    /// Computes the aggregated statistics about the directory tree (recursively).
    /// </summary>
    /// <param name="directoryContents2">
    /// The directory contents.
    /// </param>
    /// <returns>
    /// A tuple containing three values: accumulated length, file count and directory count.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(System.Security.SecurityException))]
    [Throws(typeof(UnauthorizedAccessException))]
    public static (long AccumulatedLength, long FileCount, long DirectoryCount) GetStatistics(
        [NotNull] this IDirectoryContents2 directoryContents2)
    {
        Always.RequiresNotNull(directoryContents2);

        // The default statistics are recursive over the whole tree.
        return GetStatistics(directoryContents2, true);
    }

    /// <summary>
    /// Computes the aggregated statistics about the directory tree.
    /// </summary>
    /// <param name="directoryContents2">
    /// The directory contents.
    /// </param>
    /// <param name="recursive">
    /// If specified, the complete directory tree is scanned recursively, otherwise only the current directory.
    /// </param>
    /// <returns>
    /// A tuple containing three values: accumulated length, file count and directory count.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(System.Security.SecurityException))]
    [Throws(typeof(UnauthorizedAccessException))]
    public static (long AccumulatedLength, long FileCount, long DirectoryCount) GetStatistics(
        [NotNull] this IDirectoryContents2 directoryContents2, bool recursive)
    {
        Always.RequiresNotNull(directoryContents2);

        // Let's select the relevant enumeration
        IEnumerable<FileSystemNodeTreePosition> positions = recursive ? directoryContents2.BrowseAll() : directoryContents2.Browse();

        long accumulatedLength = 0;
        long fileCount = 0;
        long directoryCount = 0;
        
        foreach (FileSystemNodeTreePosition position in positions)
        {
            switch (position.Kind)
            {
                case FileSystemNodeKind.File:
                    // Length is clamped at zero because a file that cannot report its size may
                    // give a negative value; such files still count toward FileCount. For example
                    // lengths 10, -1 and 5 add up to 15 across 3 files.
                    accumulatedLength += Math.Max(position.FileInfo!.Length, 0);
                    fileCount++;
                    break;

                case FileSystemNodeKind.Directory:
                    directoryCount++;
                    break;
            }
        }

        return (accumulatedLength, fileCount, directoryCount);
    }

    /// <summary>
    /// Saves entire directory tree to the specified physical directory (recursively), creating subdirectories as needed,
    /// and overwriting any existing target files.
    /// </summary>
    /// <param name="directoryContents2">
    /// The directory contents.
    /// </param>
    /// <param name="destinationOSDirectoryPath">
    /// The destination OS directory.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(DirectoryNotFoundException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(PathTooLongException))]
    [Throws(typeof(System.Security.SecurityException))]
    [Throws(typeof(UnauthorizedAccessException))]
    public static (long AccumulatedLength, long FileCount, long DirectoryCount) SaveToOSDirectory(
        [NotNull] this IDirectoryContents2 directoryContents2, [NotNull] string destinationOSDirectoryPath)
    {
        Always.RequiresNotNull(directoryContents2);
        Always.RequiresNotNull(destinationOSDirectoryPath);

        // This uses the same 81920-byte default as the writable-contents copy.
        return SaveToOSDirectory(directoryContents2, destinationOSDirectoryPath, 81920);
    }

    /// <summary>
    /// Saves entire directory tree to the specified physical directory (recursively), creating subdirectories as needed,
    /// and overwriting any existing target files.
    /// </summary>
    /// <param name="directoryContents2">
    /// The directory contents.
    /// </param>
    /// <param name="destinationOSDirectoryPath">
    /// The destination OS directory.
    /// </param>
    /// <param name="copyBufferSize">
    /// The size of the buffer that is used for copying bytes between the two streams.
    /// </param>
    /// <returns>
    /// A tuple containing three values: accumulated length, file count and directory count.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(DirectoryNotFoundException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(PathTooLongException))]
    [Throws(typeof(System.Security.SecurityException))]
    [Throws(typeof(UnauthorizedAccessException))]
    public static (long AccumulatedLength, long FileCount, long DirectoryCount) SaveToOSDirectory(
        [NotNull] this IDirectoryContents2 directoryContents2, [NotNull] string destinationOSDirectoryPath,
        [ValueLimits(1)] int copyBufferSize)
    {
        Always.RequiresNotNull(directoryContents2);
        Always.RequiresNotNull(destinationOSDirectoryPath);
        Always.Requires<ArgumentOutOfRangeException>(copyBufferSize > 0, nameof(copyBufferSize));

        return SaveToOSDirectory(directoryContents2, destinationOSDirectoryPath, copyBufferSize, null);
    }

    /// <summary>
    /// Saves entire directory tree to the specified physical directory (recursively), creating subdirectories as needed,
    /// and overwriting any existing target files, reporting progress along the way.
    /// </summary>
    /// <param name="directoryContents2">
    /// The directory contents.
    /// </param>
    /// <param name="destinationOSDirectoryPath">
    /// The destination OS directory.
    /// </param>
    /// <param name="copyBufferSize">
    /// The size of the buffer that is used for copying bytes between the two streams.
    /// </param>
    /// <param name="stringArrayProgress">
    /// Progress reporting sink.
    /// </param>
    /// <returns>
    /// A tuple containing three values: accumulated length, file count and directory count.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(DirectoryNotFoundException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(PathTooLongException))]
    [Throws(typeof(System.Security.SecurityException))]
    [Throws(typeof(UnauthorizedAccessException))]
    public static (long AccumulatedLength, long FileCount, long DirectoryCount) SaveToOSDirectory(
        [NotNull] this IDirectoryContents2 directoryContents2, [NotNull] string destinationOSDirectoryPath,
        [ValueLimits(1)] int copyBufferSize, [CanBeNull] IProgress<string[]> stringArrayProgress)
    {
        Always.RequiresNotNull(directoryContents2);
        Always.RequiresNotNull(destinationOSDirectoryPath);
        Always.Requires<ArgumentOutOfRangeException>(copyBufferSize > 0, nameof(copyBufferSize));

        // The destination path is passed as both constructor arguments, so the physical
        // destination is rooted at the target folder itself.
        PhysicalWritableDirectoryContents destination = new PhysicalWritableDirectoryContents(destinationOSDirectoryPath, destinationOSDirectoryPath);
        // This is always recursive, so the whole tree is written under the target folder with the
        // same relative paths as the source.
        return directoryContents2.CopyToWritableDirectoryContents(destination, true, copyBufferSize, stringArrayProgress);
    }
}
