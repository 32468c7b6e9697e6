using System;
using System.IO;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.IO.Utilities;

/// <summary>
/// DirectoryInfo-related utilities.
/// </summary>
[ComVisible(false)]
public static class DirectoryUtilities
{
    /// <summary>
    /// Wrapper for <c>Directory.CreateDirectory</c> method. Throws exception with enhanced detail information
    /// about the target path.
    /// </summary>
    /// <param name="path">
    /// The path.
    /// </param>
    /// <remarks>
    /// If the path already exists, no exception occurs.
    /// </remarks>
    /// <exception cref="ArgumentException">
    /// <c>path</c> was illegal-specified or it was a zero-length string of it contained illegal characters.
    /// </exception>
    public static void CreateDirectoryBetter([NotNull] string path)
    {
        // A null path throws before the empty check runs, so the second condition is only reached
        // with a non-null path.
        Always.RequiresNotNull(path, nameof(path));
        Always.Requires(path == null || !String.IsNullOrEmpty(path), nameof(path));

        // Only ArgumentException gets the path added. Other exceptions from
        // Directory.CreateDirectory propagate without it.
        try
        {
            Directory.CreateDirectory(path);
        }
        catch (ArgumentException exception)
        {
            exception.AddDetail("The path was: " + path);
            // The bare throw keeps the original stack trace; the detail is added to the same
            // exception object.
            throw;
        }
    }

    /// <summary>
    /// Wrapper for <c>Directory.GetCurrentDirectory</c> method. Does not throw <c>UnauthorizedAccessException</c>.
    /// </summary>
    [CanBeNull]
    [MustUseReturnValue]
    [Pure]
    public static string SafeGetCurrentDirectory()
    {
        try
        {
            // Only UnauthorizedAccessException becomes null. Any other exception propagates to the
            // caller.
            return Directory.GetCurrentDirectory();
        }
        catch (UnauthorizedAccessException)
        {
            return null;
        }
    }

    /// <summary>
    /// Wrapper for <c>Directory.CreateDirectory</c> method.
    /// </summary>
    /// <param name="path">
    /// The path.
    /// </param>
    /// <remarks>
    /// If the path already exists, no exception occurs.
    /// </remarks>
    /// <returns>
    /// The exception, or null if no exception occurred.
    /// </returns>
    [CanBeNull]
    public static Exception TryCreateDirectory([NotNull] string path)
    {
        // Null and empty paths throw at the start, before the try. They are not among the
        // exceptions returned by this method.
        Always.RequiresNotNull(path, nameof(path));
        Always.Requires(path == null || !String.IsNullOrEmpty(path), nameof(path));

        try
        {
            // This goes through CreateDirectoryBetter so that a returned ArgumentException already
            // carries the path detail.
            CreateDirectoryBetter(path);
        }
        catch (IOException exception)
        {
            // The file or directory already exists.
            // -or-
            // The directory specified by path is a file.
            // -or-
            // A network error has occurred.
            return exception;
        }
        catch (UnauthorizedAccessException exception)
        {
            // The caller does not have the required permission.
            return exception;
        }
        catch (ArgumentException exception)
        {
            // path is not valid. -or- path is a zero-length string, contains only white space,
            //  or contains one or more of the invalid characters defined in System.IO.Path.GetInvalidPathChars
            return exception;
        }
        catch (NotSupportedException exception)
        {
            // path contains a colon (":") in the middle of the string.
            return exception;
        }

        // Null means the directory exists now, whether it was just created or already there.
        return null;
    }
}
