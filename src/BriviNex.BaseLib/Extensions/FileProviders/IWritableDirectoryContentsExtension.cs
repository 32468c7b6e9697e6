using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders.Internal;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Utilities;

namespace BriviNex.BaseLib.Extensions.FileProviders;

#region Annotations

// A static class of extension methods. Every public method checks its own arguments before
// touching the file system. The shorter overloads only fill in defaults (an 81920-byte buffer and
// no progress) and forward to the fullest overload.
[ComVisible(false)]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
#endregion
public static class IWritableDirectoryContentsExtension
{
    /// <summary>
    ///     Unconditionally causes all the files and subdirectories in the directory
    ///     to be deleted.
    /// </summary>
    /// <param name="writableDirectoryContents">
    ///     The writable directory contents.
    /// </param>
    /// <seealso cref="Delete(IWritableDirectoryContents)"/>
    /// <seealso cref="DeleteEmpty"/>
    /// <seealso cref="DeleteSubdirectory(IWritableDirectoryContents, string)"/>
    /// <seealso cref="DeleteSubdirectory(IWritableDirectoryContents, string, Boolean)"/>
    /// <seealso cref="DeleteFileOrSubdirectory"/>
    #region Annotations

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(UnauthorizedAccessException))]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(System.Security.SecurityException))]
    #endregion
    public static void Clear([NotNull] this IWritableDirectoryContents writableDirectoryContents)
    {
        // A null argument throws ArgumentNullException before any entry is enumerated or deleted.
        Always.RequiresNotNull(writableDirectoryContents, nameof(writableDirectoryContents));

        // ToList takes a snapshot of the entries before anything is deleted, so the loop never
        // enumerates a collection it is changing. Because Cast is lazy, ToList also forces every
        // cast up front. An entry that is not an IWritableFileInfo throws InvalidCastException
        // before any entry has been deleted.
        foreach (IWritableFileInfo fileInfo in writableDirectoryContents.Cast<IWritableFileInfo>().ToList())
        {
            // Subdirectories go through DeleteSubdirectory with recursive set to true, so their
            // contents are removed with them. Plain files are deleted directly through their own
            // file info.
            if (fileInfo.IsDirectory)
                DeleteSubdirectory(writableDirectoryContents, fileInfo.Name ?? "", true);
            else
                fileInfo.Delete();
        }
    }

    /// <summary>
    ///     Creates a new subdirectory with the specified path admitting
    ///     a relative path.
    /// </summary>
    /// <remarks>
    ///     Any nonexistent parent directories are created as well.
    /// </remarks>
    /// <returns>
    ///     An <see cref="IWritableDirectoryContents" /> object for the newly created
    ///     subdirectory.
    /// </returns>
    /// <seealso cref="GetWritableDirectoryContents(IWritableDirectoryContents, string)"/>
    #region Annotations

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(UnauthorizedAccessException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(System.Security.SecurityException))]
    #endregion
    [NotNull]
    public static IWritableDirectoryContents CreateSubdirectory(
        [NotNull] this IWritableDirectoryContents writableDirectoryContents,
        [NotNull] string path)
    {
        Always.RequiresNotNull(writableDirectoryContents, nameof(writableDirectoryContents));
        Always.RequiresNotNull(path, nameof(path));

        // The handle for the path is obtained first and then created on disk. The same object is
        // returned, so the caller receives the directory that Create just made.
        IWritableDirectoryContents result = writableDirectoryContents.GetWritableDirectoryContents(path);
        result.Create();
        return result;
    }

    /// <summary>
    ///     Unconditionally causes the directory to be deleted as well as all the files and subdirectories in it.
    /// </summary>
    /// <seealso cref="Clear(IWritableDirectoryContents)"/>
    /// <seealso cref="DeleteEmpty"/>
    #region Annotations

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(UnauthorizedAccessException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(System.Security.SecurityException))]
    [Throws(typeof(DirectoryNotFoundException))]
    #endregion
    public static void Delete([NotNull] this IWritableDirectoryContents writableDirectoryContents)
    {
        Always.RequiresNotNull(writableDirectoryContents, nameof(writableDirectoryContents));

        writableDirectoryContents.Delete(true);
    }

    /// <summary>
    ///     Deletes a file or subdirectory with the specified path admitting
    ///     a relative path. A subdirectory (if it represents a subdirectory) is deleted
    ///     recursively.
    /// </summary>
    /// <seealso cref="GetWritableDirectoryContents(IWritableDirectoryContents, string)"/>
    /// <seealso cref="DeleteSubdirectory(IWritableDirectoryContents, string, Boolean)"/>
    #region Annotations

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(UnauthorizedAccessException))]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(System.Security.SecurityException))]
    #endregion
    public static void DeleteFileOrSubdirectory(
        [NotNull] this IWritableDirectoryContents writableDirectoryContents,
        [NotNull] string path)
    {
        // Both arguments are checked before the path is resolved, so a null path never reaches
        // GetWritableFileInfo.
        Always.RequiresNotNull(writableDirectoryContents, nameof(writableDirectoryContents));
        Always.RequiresNotNull(path, nameof(path));

        // The entry is looked up once and its IsDirectory flag decides the route. Subdirectories
        // are deleted recursively, while files use their own Delete.
        IWritableFileInfo fileInfo = writableDirectoryContents.GetWritableFileInfo(path);
        if (fileInfo.IsDirectory)
        {
            DeleteSubdirectory(writableDirectoryContents, path, true);
            // Returning here keeps a directory entry from also reaching fileInfo.Delete below.
            return;
        }
        fileInfo.Delete();
    }


    /// <summary>
    ///     Attempts to delete the directory if it is empty. An exception is thrown
    ///     if the directory is not empty.
    /// </summary>
    /// <seealso cref="Clear(IWritableDirectoryContents)"/>
    /// <seealso cref="Delete(IWritableDirectoryContents)"/>
    #region Annotations

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(UnauthorizedAccessException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(System.Security.SecurityException))]
    [Throws(typeof(DirectoryNotFoundException))]
    #endregion
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
    public static void DeleteEmpty([NotNull] this IWritableDirectoryContents writableDirectoryContents)
    {
        Always.RequiresNotNull(writableDirectoryContents, nameof(writableDirectoryContents));

        // Emptiness is checked first so that a directory with any entry is never deleted. In that
        // case the call throws IOException carrying the error id, and nothing on disk is touched.
        if (writableDirectoryContents.Any())
            throw new IOException(
                $"Cannot (non-recursively) delete a directory that is not empty: {writableDirectoryContents}.")
                .SetErrorId("BriviNex.{335F10BD}");

        writableDirectoryContents.Delete(true);
    }

    /// <summary>
    ///     Deletes a subdirectory with the specified path admitting
    ///     a relative path. The subdirectory is deleted recursively.
    /// </summary>
    /// <seealso cref="Clear(IWritableDirectoryContents)"/>
    /// <seealso cref="DeleteSubdirectory(IWritableDirectoryContents, string, Boolean)"/>
    #region Annotations

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(DirectoryNotFoundException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(UnauthorizedAccessException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(System.Security.SecurityException))]
    #endregion
    public static void DeleteSubdirectory(
        [NotNull] this IWritableDirectoryContents writableDirectoryContents,
        [NotNull] string path)
    {
        Always.RequiresNotNull(writableDirectoryContents, nameof(writableDirectoryContents));
        Always.RequiresNotNull(path, nameof(path));

        DeleteSubdirectory(writableDirectoryContents, path, true);
    }

    /// <summary>
    ///     Deletes a subdirectory with the specified path admitting
    ///     a relative path.
    /// </summary>
    /// <param name="writableDirectoryContents">
    ///     The writable directory contents.
    /// </param>
    /// <param name="path">
    ///     The path to the subdirectory to delete.
    /// </param>
    /// <param name="recursive">
    ///     If the subdirectory is not empty, specifies whether to delete all the contained
    ///     files and subdirectories and (if true) the subdirectory itself or (if false)
    ///     throw an exception.
    /// </param>
    /// <seealso cref="Clear(IWritableDirectoryContents)"/>
    /// <seealso cref="DeleteSubdirectory(IWritableDirectoryContents, string)"/>
    #region Annotations

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(DirectoryNotFoundException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(UnauthorizedAccessException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(System.Security.SecurityException))]
    #endregion
    public static void DeleteSubdirectory(
        [NotNull] this IWritableDirectoryContents writableDirectoryContents,
        [NotNull] string path,
        bool recursive)
    {
        // Both arguments are checked before the subdirectory handle is resolved.
        Always.RequiresNotNull(writableDirectoryContents, nameof(writableDirectoryContents));
        Always.RequiresNotNull(path, nameof(path));

        IWritableDirectoryContents subdirectory = writableDirectoryContents.GetWritableDirectoryContents(path);
        // The recursive flag is passed through unchanged to the subdirectory's own Delete.
        subdirectory.Delete(recursive);
    }

    /// <summary>
    ///     Copies all the files and subdirectories from an OS directory to the specified
    ///     writable directory contents.
    /// </summary>
    /// <param name="writableDirectoryContents">
    ///     The destination writable directory contents.
    /// </param>
    /// <param name="sourceOSDirectoryPath">
    ///     The OS directory path for the source.
    /// </param>
    /// <returns>
    ///     A tuple with the total size, count of copied files and count of copied
    ///     subdirectories.
    /// </returns>
    /// <remarks>
    ///     <para>
    ///         Typically used for loading data from the OS directory.
    ///     </para>
    /// </remarks>
    /// <seealso cref="MoveToWritableDirectoryContents(IWritableDirectoryContents, IWritableDirectoryContents)"/>
    #region Annotations

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(UnauthorizedAccessException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(System.Security.SecurityException))]
    [Throws(typeof(DirectoryNotFoundException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(PathTooLongException))]
    #endregion
    public static (long size, long fileCount, long directoryCount) LoadFromOSDirectory(
        [NotNull] this IWritableDirectoryContents writableDirectoryContents,
        [NotNull] string sourceOSDirectoryPath)
    {
        Always.RequiresNotNull(writableDirectoryContents, nameof(writableDirectoryContents));
        Always.RequiresNotNull(sourceOSDirectoryPath, nameof(sourceOSDirectoryPath));

        // 81920 bytes (80 × 1024) is the same default buffer size that Stream.CopyTo uses. The
        // overload that takes an explicit buffer size validates it again.
        return writableDirectoryContents.LoadFromOSDirectory(sourceOSDirectoryPath, 81920);
    }

    /// <summary>
    ///     Copies all the files and subdirectories from an OS directory to the specified
    ///     writable directory contents.
    /// </summary>
    /// <param name="writableDirectoryContents">
    ///     The destination writable directory contents.
    /// </param>
    /// <param name="sourceOSDirectoryPath">
    ///     The OS directory path for the source.
    /// </param>
    /// <param name="copyBufferSize">
    ///     The copy buffer size to use when copying.
    /// </param>
    /// <returns>
    ///     A tuple with the total size, count of copied files and count of copied
    ///     subdirectories.
    /// </returns>
    /// <remarks>
    ///     <para>
    ///         Typically used for loading data from the OS directory.
    ///     </para>
    /// </remarks>
    /// <seealso cref="MoveToWritableDirectoryContents(IWritableDirectoryContents, IWritableDirectoryContents, int)"/>
    #region Annotations

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(UnauthorizedAccessException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(System.Security.SecurityException))]
    [Throws(typeof(DirectoryNotFoundException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(PathTooLongException))]
    #endregion
    public static (long size, long fileCount, long directoryCount) LoadFromOSDirectory(
        [NotNull] this IWritableDirectoryContents writableDirectoryContents,
        [NotNull] string sourceOSDirectoryPath,
        [ValueLimits(1, int.MaxValue)] int copyBufferSize)
    {
        Always.RequiresNotNull(writableDirectoryContents, nameof(writableDirectoryContents));
        Always.RequiresNotNull(sourceOSDirectoryPath, nameof(sourceOSDirectoryPath));
        // A buffer size of zero or less throws ArgumentOutOfRangeException before the source path
        // is opened. Each public overload repeats this check because any of them can be the entry
        // point.
        Always.Requires<ArgumentOutOfRangeException>(copyBufferSize > 0, nameof(copyBufferSize));

        // Passing null as the progress means the copy reports nothing.
        return writableDirectoryContents.LoadFromOSDirectory(sourceOSDirectoryPath, copyBufferSize, null);
    }

    /// <summary>
    ///     Copies all the files and subdirectories from an OS directory to the specified
    ///     writable directory contents.
    /// </summary>
    /// <param name="writableDirectoryContents">
    ///     The destination writable directory contents.
    /// </param>
    /// <param name="sourceOSDirectoryPath">
    ///     The OS directory path for the source.
    /// </param>
    /// <param name="copyBufferSize">
    ///     The copy buffer size to use when copying.
    /// </param>
    /// <param name="stringArrayProgress">
    ///     The progress from the Copy this copy operation reports; each report is an array of the reported
    ///     source and destination file system paths.
    /// </param>
    /// <returns>
    ///     A tuple with the total size, count of copied files and count of copied
    ///     subdirectories.
    /// </returns>
    /// <remarks>
    ///     <para>
    ///         Typically used for loading data from the OS directory.
    ///     </para>
    /// </remarks>
    /// <seealso cref="MoveToWritableDirectoryContents(IWritableDirectoryContents, IWritableDirectoryContents, int)"/>
    #region Annotations

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(UnauthorizedAccessException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(System.Security.SecurityException))]
    [Throws(typeof(DirectoryNotFoundException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(PathTooLongException))]
    #endregion
    public static (long size, long fileCount, long directoryCount) LoadFromOSDirectory(
        [NotNull] this IWritableDirectoryContents writableDirectoryContents,
        [NotNull] string sourceOSDirectoryPath,
        [ValueLimits(1, int.MaxValue)] int copyBufferSize,
        [CanBeNull] IProgress<string[]> stringArrayProgress)
    {
        Always.RequiresNotNull(writableDirectoryContents, nameof(writableDirectoryContents));
        Always.RequiresNotNull(sourceOSDirectoryPath, nameof(sourceOSDirectoryPath));
        Always.Requires<ArgumentOutOfRangeException>(copyBufferSize > 0, nameof(copyBufferSize));


        // The OS path is wrapped as a read-only source, and the existing copy routine then fills
        // the writable destination. That one routine supplies the returned size, file count and
        // directory count.
        IDirectoryContents2 sourceDirectoryContents = new PhysicalDirectoryContents2(sourceOSDirectoryPath);
        return sourceDirectoryContents.CopyToWritableDirectoryContents(
            writableDirectoryContents, true, copyBufferSize, stringArrayProgress);
    }

    /// <summary>
    ///     Copies all the files and subdirectories from this writable directory contents
    ///     to the specified destination writable directory contents and deletes
    ///     the original directory.
    /// </summary>
    /// <param name="writableDirectoryContents">
    ///     The source writable directory contents.
    /// </param>
    /// <param name="destinationWritableDirectoryContents">
    ///     The destination writable directory contents.
    /// </param>
    /// <returns>
    ///     A tuple with the total size, count of copied files and count of copied
    ///     subdirectories.
    /// </returns>
    /// <remarks>
    ///     <para>
    ///         Typically used for backup/restore style operations. This method is intended to be used in all
    ///         situations where you want to move files between file systems and is smart enough to avoid
    ///         copying file data if both directories are on the same drive.
    ///     </para>
    /// </remarks>
    /// <seealso cref="LoadFromOSDirectory(IWritableDirectoryContents, string)"/>
    #region Annotations

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(UnauthorizedAccessException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(System.Security.SecurityException))]
    [Throws(typeof(DirectoryNotFoundException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(PathTooLongException))]
    #endregion
    public static (long size, long fileCount, long directoryCount) MoveToWritableDirectoryContents(
        [NotNull] this IWritableDirectoryContents writableDirectoryContents,
        [NotNull] IWritableDirectoryContents destinationWritableDirectoryContents)
    {
        Always.RequiresNotNull(writableDirectoryContents, nameof(writableDirectoryContents));
        Always.RequiresNotNull(destinationWritableDirectoryContents, nameof(destinationWritableDirectoryContents));

        // Uses the same 81920-byte default buffer as LoadFromOSDirectory, so both shorter
        // overloads copy with identical buffering.
        return writableDirectoryContents.MoveToWritableDirectoryContents(destinationWritableDirectoryContents, 81920);
    }

    /// <summary>
    ///     Copies all the files and subdirectories from this writable directory contents
    ///     to the specified destination writable directory contents and deletes
    ///     the original directory.
    /// </summary>
    /// <param name="writableDirectoryContents">
    ///     The source writable directory contents.
    /// </param>
    /// <param name="destinationWritableDirectoryContents">
    ///     The destination writable directory contents.
    /// </param>
    /// <param name="copyBufferSize">
    ///     The copy buffer size to use when copying.
    /// </param>
    /// <returns>
    ///     A tuple with the total size, count of copied files and count of copied
    ///     subdirectories.
    /// </returns>
    /// <remarks>
    ///     <para>
    ///         Typically used for backup/restore style operations. This method is intended to be used in all
    ///         situations where you want to move files between file systems and is smart enough to avoid
    ///         copying file data if both directories are on the same drive.
    ///     </para>
    /// </remarks>
    /// <seealso cref="LoadFromOSDirectory(IWritableDirectoryContents, string, int)"/>
    #region Annotations

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(UnauthorizedAccessException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(System.Security.SecurityException))]
    [Throws(typeof(DirectoryNotFoundException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(PathTooLongException))]
    #endregion
    public static (long size, long fileCount, long directoryCount) MoveToWritableDirectoryContents(
        [NotNull] this IWritableDirectoryContents writableDirectoryContents,
        [NotNull] IWritableDirectoryContents destinationWritableDirectoryContents,
        [ValueLimits(1, int.MaxValue)] int copyBufferSize)
    {
        Always.RequiresNotNull(writableDirectoryContents, nameof(writableDirectoryContents));
        Always.RequiresNotNull(destinationWritableDirectoryContents, nameof(destinationWritableDirectoryContents));
        // As in LoadFromOSDirectory, a non-positive buffer size is rejected before any copying
        // starts and before the source can be deleted.
        Always.Requires<ArgumentOutOfRangeException>(copyBufferSize > 0, nameof(copyBufferSize));

        // Passing null as the progress suppresses both the copy reports and the two status reports
        // sent during the move.
        return writableDirectoryContents.MoveToWritableDirectoryContents(destinationWritableDirectoryContents, copyBufferSize, null);
    }

    /// <summary>
    ///     Copies all the files and subdirectories from this writable directory contents
    ///     to the specified destination writable directory contents and deletes
    ///     the original directory.
    /// </summary>
    /// <param name="writableDirectoryContents">
    ///     The source writable directory contents.
    /// </param>
    /// <param name="destinationWritableDirectoryContents">
    ///     The destination writable directory contents.
    /// </param>
    /// <param name="copyBufferSize">
    ///     The copy buffer size to use when copying.
    /// </param>
    /// <param name="stringArrayProgress">
    ///     The progress from the Copy this operation reports; each report is an array of the reported
    ///     source and destination file system paths.
    /// </param>
    /// <returns>
    ///     A tuple with the total size, count of copied files and count of copied
    ///     subdirectories.
    /// </returns>
    /// <remarks>
    ///     <para>
    ///         Typically used for backup/restore style operations. This method is intended to be used in all
    ///         situations where you want to move files between file systems and is smart enough to avoid
    ///         copying file data if both directories are on the same drive.
    ///     </para>
    /// </remarks>
    /// <seealso cref="LoadFromOSDirectory(IWritableDirectoryContents, string, int)"/>
    #region Annotations

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(UnauthorizedAccessException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(System.Security.SecurityException))]
    [Throws(typeof(DirectoryNotFoundException))]
    [Throws(typeof(FileNotFoundException))]
    [Throws(typeof(PathTooLongException))]
    #endregion
    public static (long size, long fileCount, long directoryCount) MoveToWritableDirectoryContents(
        [NotNull] this IWritableDirectoryContents writableDirectoryContents,
        [NotNull] IWritableDirectoryContents destinationWritableDirectoryContents,
        [ValueLimits(1, int.MaxValue)] int copyBufferSize,
        [CanBeNull] IProgress<string[]> stringArrayProgress)
    {
        Always.RequiresNotNull(writableDirectoryContents, nameof(writableDirectoryContents));
        Always.RequiresNotNull(destinationWritableDirectoryContents, nameof(destinationWritableDirectoryContents));
        // The buffer size is checked here, ahead of both the copy and the deletion of the source.
        // An invalid value therefore leaves both directories unchanged.
        Always.Requires<ArgumentOutOfRangeException>(copyBufferSize > 0, nameof(copyBufferSize));

        (long size, long fileCount, long directoryCount) result =
            writableDirectoryContents.CopyToWritableDirectoryContents(
                destinationWritableDirectoryContents, true, copyBufferSize, stringArrayProgress);
        // The copy has already returned before this point, so the source is deleted only after
        // every file and subdirectory has been copied. If the copy throws, the source is left in
        // place. The two status reports here are single-element arrays holding plain text, unlike
        // the source and destination path arrays the copy reports. A progress consumer must
        // therefore not assume every report has two entries.
        stringArrayProgress?.Report(new[] { "Deleting source directory" });
        // Deletion comes strictly after the copy and before the final report. Swapping these steps
        // would remove the source before its data exists at the destination.
        writableDirectoryContents.Delete();
        stringArrayProgress?.Report(new[] { "Move complete" });
        return result;
    }

    /// <summary>
    ///     Changes the name of the underlying writable directory.
    /// </summary>
    /// <param name="writableDirectoryContents">
    ///     The original writable directory contents.
    /// </param>
    /// <param name="newDirectoryName">
    ///     The new directory name - a file or directory name within the current parent implied by the underlying directory.
    /// </param>
    /// <returns>
    ///     A new <see cref="IWritableDirectoryContents"/> object of the same type (if there was not
    ///     any file system object with the new path already) as the one on which this method is called.
    /// </returns>
    /// <seealso cref="IWritableDirectoryContents.MoveTo"/>
    /// <seealso cref="IWritableDirectoryContents.Move"/>
    /// <seealso cref="Path.DirectorySeparatorChar"/>
    #region Annotations

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(DirectoryNotFoundException))]
    [Throws(typeof(IOException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(System.Security.SecurityException))]
    #endregion
    [NotNull]
    public static IWritableDirectoryContents Rename(
        [NotNull] this IWritableDirectoryContents writableDirectoryContents,
        [NotNull] string newDirectoryName)
    {
        // All checks, including the check on the name, run before MoveTo, so a rejected name
        // leaves the directory where it is.
        Always.RequiresNotNull(writableDirectoryContents, nameof(writableDirectoryContents));
        Always.RequiresNotNull(newDirectoryName, nameof(newDirectoryName));
        // The new name must pass PathUtilities.CanBeFileOrDirectoryName before the relative target
        // is built. Only the name itself, with no parent part, is expected here.
        Always.Requires(PathUtilities.CanBeFileOrDirectoryName(newDirectoryName), nameof(newDirectoryName));

        // The target is built relative to the directory itself, so stepping up one level keeps the
        // result inside the same parent. For example, a directory at data/old renamed to "new" is
        // moved to "../new" on a system whose separator is '/', which lands at data/new.
        string destinationFileName = ".." + Path.DirectorySeparatorChar + newDirectoryName;
        writableDirectoryContents.MoveTo(destinationFileName);
        return writableDirectoryContents.GetWritableDirectoryContents(destinationFileName);
    }
}
