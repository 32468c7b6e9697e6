using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.Security.Cryptography;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.IO.Utilities;

/// <summary>
/// File-related utilities.
/// </summary>
[ComVisible(false)]
public static class FileUtilities
{
    /// <summary>
    /// Computes a CRC-32 of the content of a file.
    /// </summary>
    /// <param name="path">
    /// File path.
    /// </param>
    public static uint ComputeCrc32([NotNull] string path)
    {
        Always.RequiresNotNull(path, nameof(path));
        Always.Requires(!String.IsNullOrEmpty(path), nameof(path));

        // A missing or locked file throws here; this method does not use the exception-returning
        // style. FileShare.Read lets other readers keep the file open while the checksum is
        // computed.
        using (var stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read))
        using (var crc32 = new Crc32())
        {
            return crc32.ComputeCrc(stream);
        }
    }

    /// <summary>
    /// Implements a file existence test. If the test fails, an interaction is shown to the user.
    /// </summary>
    /// <param name="interactionProvider">
    /// Interaction provider.
    /// </param>
    /// <param name="serviceProvider">
    /// Service provider.
    /// </param>
    /// <param name="path">
    /// File path.
    /// </param>
    /// <param name="reportSuccess">
    /// True to report success, false to report just failure.
    /// </param>
    public static bool FileExistenceTest([NotNull] IInteractionProvider interactionProvider, [NotNull] IServiceProvider serviceProvider,
        [NotNull] string path, bool reportSuccess)
    {
        Always.RequiresNotNull(interactionProvider, nameof(interactionProvider));
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(path, nameof(path));

        // Check whether the file exists
        if (!File.Exists(path))
        {
            interactionProvider.Fault(serviceProvider, "File Existence Test Failure",
                "The specified file (" + path + ") does not exist, the path is invalid, or there are insufficient permissions to read it.");
            return false;
        }

        // Failure is always shown to the user, but success is shown only when reportSuccess is
        // true.
        if (reportSuccess)
        {
            interactionProvider.Message(serviceProvider, "File Existence Test Success",
                "The specified file (" + path + ") exists and there are sufficient permissions to read it.");
        }
        return true;
    }

    /// <summary>
    /// Wrapper for <c>File.GetCreationTimeUtc</c> method. Does not throw exceptions. Returns <see cref="DateTime.MinValue"/>
    /// in case of an error.
    /// </summary>
    /// <param name="path">
    /// Path.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    public static DateTime SafeGetCreationTimeUtc([NotNull] string path)
    {
        Always.RequiresNotNull(path, nameof(path));

        // The returned exception is ignored. On failure the out value stays default, which is
        // DateTime.MinValue.
        TryGetCreationTimeUtc(path, out var creationTimeUtc);
        return creationTimeUtc;
    }

    /// <summary>
    /// Wrapper for <c>File.GetLastWriteTime</c> method. Does not throw exceptions. Returns <see cref="DateTime.MinValue"/>
    /// in case of an error.
    /// </summary>
    /// <param name="path">
    /// Path.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    public static DateTime SafeGetLastWriteTime([NotNull] string path)
    {
        Always.RequiresNotNull(path, nameof(path));

        // On error the result is DateTime.MinValue. This is local time, not UTC, unlike
        // SafeGetCreationTimeUtc.
        TryGetLastWriteTime(path, out var lastWriteTime);
        return lastWriteTime;
    }

    /// <summary>
    /// Wrapper for <c>Directory.CreateDirectory</c> method of the containing directory of a file.
    /// </summary>
    /// <param name="path">
    /// The file path.
    /// </param>
    /// <remarks>
    /// If the directory already exists, no exception occurs. If the path points to directory and/or does not
    /// contain a file name, the results may be unpredictable. It is recommended to use
    /// <see cref="DirectoryUtilities.TryCreateDirectory"/> method instead if needed.
    /// </remarks>
    /// <returns>
    /// The exception, or null if no exception occurred.
    /// </returns>
    [CanBeNull]
    public static Exception TryCreateDirectory([NotNull] string path)
    {
        Always.RequiresNotNull(path, nameof(path));
        // Only the containing directory is created. For "dir/sub/file.txt" that is "dir/sub", and
        // the file itself is never touched.
        Always.Requires(path == null || PathUtilities.IsValidPath(path), nameof(path));

        Exception exception = PathUtilities.TryGetDirectoryName(path, out var directoryPath);
        if (exception != null)
            return exception;
        // A bare file name such as "file.txt" has no directory part, so there is nothing to create
        // and this counts as success.
        if (String.IsNullOrEmpty(directoryPath))
            return null;
        return DirectoryUtilities.TryCreateDirectory(directoryPath);
    }

    /// <summary>
    /// Wrapper for <c>File.GetCreationTimeUtc</c> method.
    /// </summary>
    /// <param name="path">
    /// File path.
    /// </param>
    /// <param name="creationTimeUtc">
    /// Creation time in UTC.
    /// </param>
    /// <returns>
    /// The exception, or null if no exception occurred.
    /// </returns>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static Exception TryGetCreationTimeUtc([NotNull] string path, out DateTime creationTimeUtc)
    {
        Always.RequiresNotNull(path, nameof(path));

        // The out value is DateTime.MinValue whenever an exception is returned.
        creationTimeUtc = default;
        try
        {
            // A file that does not exist does not throw here. File.GetCreationTimeUtc returns a
            // placeholder date, so a null result does not prove that the file exists.
            creationTimeUtc = File.GetCreationTimeUtc(path);
        }
        catch (UnauthorizedAccessException exception)
        {
            // File permissions do not permit access.
            return exception;
        }
        catch (ArgumentException exception)
        {
            // path is a zero-length string, contains only white space, or contains one or more invalid
            //  characters as defined by InvalidPathChars. -or- path refers to a non-file device, such as
            //  "con:", "com1:", "lpt1:", etc. in an NTFS environment.
            return exception;
        }
        catch (PathTooLongException exception)
        {
            // The specified path, file name, or both exceed the system-defined maximum length. For example,
            //  on Windows-based platforms, paths must be less than 248 characters, and file names must be
            //  less than 260 characters.
            return exception;
        }
        catch (NotSupportedException exception)
        {
            // path contains a colon character (:) that is not part of a drive label ("C:\").
            return exception;
        }

        return null;
    }

    /// <summary>
    /// Wrapper for <c>File.GetLastWriteTime</c> method.
    /// </summary>
    /// <param name="path">
    /// File path.
    /// </param>
    /// <param name="lastWriteTime">
    /// The last write time.
    /// </param>
    /// <returns>
    /// The exception, or null if no exception occurred.
    /// </returns>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static Exception TryGetLastWriteTime([NotNull] string path, out DateTime lastWriteTime)
    {
        Always.RequiresNotNull(path, nameof(path));

        lastWriteTime = default;
        try
        {
            // This reads local time. Mixing its result with UTC values such as
            // TryGetCreationTimeUtc gives wrong comparisons.
            lastWriteTime = File.GetLastWriteTime(path);
        }
        catch (UnauthorizedAccessException exception)
        {
            // File permissions do not permit access.
            return exception;
        }
        catch (ArgumentException exception)
        {
            // path is a zero-length string, contains only white space, or contains one or more invalid
            //  characters as defined by InvalidPathChars. -or- path refers to a non-file device, such as
            //  "con:", "com1:", "lpt1:", etc. in an NTFS environment.
            return exception;
        }
        catch (PathTooLongException exception)
        {
            // The specified path, file name, or both exceed the system-defined maximum length. For example,
            //  on Windows-based platforms, paths must be less than 248 characters, and file names must be
            //  less than 260 characters.
            return exception;
        }
        catch (NotSupportedException exception)
        {
            // path contains a colon character (:) that is not part of a drive label ("C:\").
            return exception;
        }

        return null;
    }

    /// <summary>
    /// Wrapper for <c>File.Open</c> method.
    /// </summary>
    /// <param name="path">
    /// The file to open.
    /// </param>
    /// <param name="mode">
    /// Mode.
    /// </param>
    /// <param name="access">
    /// Access.
    /// </param>
    /// <param name="fileStream">
    /// The file stream.
    /// </param>
    [CanBeNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public static Exception TryOpen([NotNull] string path, FileMode mode, FileAccess access,
        [CanBeNull] out FileStream fileStream)
    {
        Always.RequiresNotNull(path, nameof(path));
        Always.Requires(path == null || PathUtilities.IsValidPath(path), nameof(path));

        // On success the caller owns the stream and must dispose it.
        fileStream = null;
        try
        {
            // FileNotFoundException and DirectoryNotFoundException come back through the
            // IOException catch. An argument error that mixes mode and access still throws.
            fileStream = File.Open(path, mode, access);
        }
        catch (IOException exception)
        {
            return exception;
            // exception is thrown if the file does not exist or is already open, for example.
        }
        catch (UnauthorizedAccessException exception)
        {
            // File or directory permissions do not permit File.Open or File.OpenWrite in the specified mode.
            return exception;
        }
        catch (NotSupportedException exception)
        {
            // path contains a colon character (:) that is not part of a drive label ("C:\").
            return exception;
        }
        catch (SecurityException exception)
        {
            // The caller does not have the required permission.
            return exception;
        }

        return null;
    }

    /// <summary>
    /// Wrapper for <c>File.WriteAllBytes</c> method.
    /// </summary>
    /// <param name="path">
    /// The file.
    /// </param>
    /// <param name="bytes">
    /// The array of bytes to write to the file.
    /// </param>
    [CanBeNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]

    public static Exception TryWriteAllBytes([NotNull] string path, [NotNull] byte[] bytes)
    {
        Always.RequiresNotNull(path, nameof(path));
        Always.Requires(path == null || PathUtilities.IsValidPath(path), nameof(path));
        Always.RequiresNotNull(bytes, nameof(bytes));

        try
        {
            // File.WriteAllBytes replaces any existing file, and an empty array leaves a
            // zero-length file.
            File.WriteAllBytes(path, bytes);
        }
        catch (IOException exception)
        {
            return exception;
            // An I/O error occurs, such as the disk is write-protected or the file is in use.
        }
        catch (UnauthorizedAccessException exception)
        {
            // File or directory permissions do not permit File.Open or File.OpenWrite in the specified mode.
            return exception;
        }
        catch (NotSupportedException exception)
        {
            // path contains a colon character (:) that is not part of a drive label ("C:\").
            return exception;
        }
        catch (SecurityException exception)
        {
            // The caller does not have the required permission.
            return exception;
        }
        return null;
    }

    /// <summary>
    /// Wrapper for <c>File.WriteAllText</c> method.
    /// </summary>
    /// <param name="path">
    /// The file.
    /// </param>
    /// <param name="contents">
    /// The contents to write to the file.
    /// </param>
    [CanBeNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public static Exception TryWriteAllText([NotNull] string path, [NotNull] string contents)
    {
        Always.RequiresNotNull(path, nameof(path));
        Always.Requires(path == null || PathUtilities.IsValidPath(path), nameof(path));
        Always.RequiresNotNull(contents, nameof(contents));

        try
        {
            // File.WriteAllText replaces any existing file, and an empty string leaves a
            // zero-length file.
            File.WriteAllText(path, contents);
        }
        catch (IOException exception)
        {
            return exception;
            // An I/O error occurs, such as the disk is write-protected or the file is in use.
        }
        catch (UnauthorizedAccessException exception)
        {
            // File or directory permissions do not permit File.Open or File.OpenWrite in the specified mode.
            return exception;
        }
        catch (NotSupportedException exception)
        {
            // path contains a colon character (:) that is not part of a drive label ("C:\").
            return exception;
        }
        catch (SecurityException exception)
        {
            // The caller does not have the required permission.
            return exception;
        }
        return null;
    }

    /// <summary>
    /// Wrapper for <c>File.ReadAllBytes</c> method.
    /// </summary>
    /// <param name="path">
    /// The file.
    /// </param>
    /// <param name="bytes">
    /// The bytes.
    /// </param>
    [CanBeNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]

    public static Exception TryReadAllBytes([NotNull] string path, [CanBeNull] out byte[] bytes)
    {
        Always.RequiresNotNull(path, nameof(path));
        Always.Requires(path == null || PathUtilities.IsValidPath(path), nameof(path));

        bytes = null;
        try
        {
            // Only I/O and access errors come back as return values. NotSupportedException and
            // SecurityException propagate, unlike in the write wrappers.
            bytes = File.ReadAllBytes(path);
        }
        catch (IOException exception)
        {
            return exception;
            // An I/O error occurs, such as the file does not exists or it is already open.
        }
        catch (UnauthorizedAccessException exception)
        {
            // File or directory permissions do not permit File.Open on ReadACcess mode.
            return exception;
        }
        return null;
    }

    /// <summary>
    /// Implements a file existence test based on an URI. If the test fails, an interaction is shown to the user.
    /// </summary>
    /// <param name="interactionProvider">
    /// Interaction provider.
    /// </param>
    /// <param name="serviceProvider">
    /// Service provider.
    /// </param>
    /// <param name="urlString">
    /// The uniform resource locator (URL) path to the resource.
    /// </param>
    /// <param name="reportSuccess">
    /// True to report success, false to report just failure.
    /// </param>
    public static bool UrlStringExistenceTest([NotNull] IInteractionProvider interactionProvider, [NotNull] IServiceProvider serviceProvider,
        [NotNull] string urlString, bool reportSuccess)
    {
        Always.RequiresNotNull(interactionProvider, nameof(interactionProvider));
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(urlString, nameof(urlString));

        // A null local path means the string is not a file URI or does not parse. That is reported
        // as its own failure, separate from the existence failure.
        string localPath = UriUtilities.SafeGetFileLocalPath(urlString);
        if (localPath == null)
        {
            interactionProvider.Fault(serviceProvider, "File URI Failure",
                "The specified URI is not a file URI: " + urlString + " .");
            return false;
        }
        return FileExistenceTest(interactionProvider, serviceProvider, localPath, reportSuccess);
    }
}
