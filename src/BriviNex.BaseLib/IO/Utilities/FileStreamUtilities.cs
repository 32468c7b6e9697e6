using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.IO.Utilities;

/// <summary>
/// <see cref="FileStream"/>-related utilities.
/// </summary>
[ComVisible(false)]
public static class FileStreamUtilities
{
    /// <summary>
    /// Wrapper for <see cref="FileStream"/> constructor.
    /// </summary>
    /// <param name="path">
    /// The file path.
    /// </param>
    /// <param name="mode">
    /// File mode.
    /// </param>
    /// <param name="fileStream">
    /// The file stream.
    /// </param>
    [CanBeNull]
    public static Exception TryNew([NotNull] string path, FileMode mode,
        [CanBeNull] out FileStream fileStream)
    {
        // The path must be non-null and must pass PathUtilities.IsValidPath. An invalid path
        // throws at this point instead of being returned, because it is checked before the try.
        Always.RequiresNotNull(path, nameof(path));
        Always.Requires(path == null || PathUtilities.IsValidPath(path), nameof(path));

        // fileStream stays null whenever an exception is returned. On success the caller owns the
        // stream and must dispose it.
        fileStream = null;
        try
        {
            fileStream = new FileStream(path, mode);
        }
        catch (System.ArgumentException exception)
        {
            // The exceptions below are returned without the path detail that FileInfoUtilities
            // adds.
            return exception;
            // The right parameter is not allowed. For example, specifying FileMode.Append with
            //  FileAccess.Read parameter.
            //  -or-
            // The right parameter is not valid (for example, Read, ReadWrite, Write, Delete(an invalid value).
            //  -or-
            // path is invalid (for example, it contains an invalid character or is a zero-length
            //  string), or is ["aux", "con", "nul", "prn"].
        }
        catch (FileNotFoundException exception)
        {
            // This catch must come before the IOException catch, because FileNotFoundException
            // derives from IOException.
            return exception;
            //  mode is Truncate, or mode is Open or Append and the file does not exist.
        }
        catch (NotSupportedException exception)
        {
            return exception;
            //  path is in an invalid format.
        }
        catch (IOException exception)
        {
            // This catches the remaining IOException subtypes, such as DirectoryNotFoundException
            // and PathTooLongException, which have no catch of their own.
            return exception;
            //  An I/ O error, such as specifying FileMode.CreateNew when the file specified by path 
            //   already exists, occurred. -or- The system is running Windows 98 or Windows 98 Second
            //   Edition and share is set to FileShare.Delete.-or- The stream has been closed.
        }
        catch (SecurityException exception)
        {
            return exception;
            //  The caller does not have required permission.
        }
        catch (UnauthorizedAccessException exception)
        {
            return exception;
            //  The access requested is not permitted by the operating system for the specified path,
            //   such as when access is Write or ReadWrite and the file or directory is set for read-only
            //   access.
        }

        return null;
    }

    /// <summary>
    /// Wrapper for <see cref="FileStream"/> constructor.
    /// </summary>
    /// <param name="path">
    /// The file path.
    /// </param>
    /// <param name="mode">
    /// File mode.
    /// </param>
    /// <param name="access">
    /// File access.
    /// </param>
    /// <param name="share">
    /// File sharing mode.
    /// </param>
    /// <param name="fileStream">
    /// The file stream.
    /// </param>
    [CanBeNull]
    public static Exception TryNew([NotNull] string path, FileMode mode, FileAccess access, FileShare share,
        [CanBeNull] out FileStream fileStream)
    {
        // This overload follows the same contract as the two-argument one, and adds explicit
        // access and sharing.
        Always.RequiresNotNull(path, nameof(path));
        Always.Requires(path == null || PathUtilities.IsValidPath(path), nameof(path));

        // On success the caller owns the returned stream. StreamLoader.FromFile opens with Read
        // and FileShare.Read, so other readers can keep the file open at the same time.
        fileStream = null;
        try
        {
            fileStream = new FileStream(path, mode, access, share);
        }
        catch (System.ArgumentException exception)
        {
            return exception;
            // The right parameter is not allowed. For example, specifying FileMode.Append with
            //  FileAccess.Read parameter.
            //  -or-
            // The right parameter is not valid (for example, Read, ReadWrite, Write, Delete(an invalid value).
            //  -or-
            // path is invalid (for example, it contains an invalid character or is a zero-length
            //  string), or is ["aux", "con", "nul", "prn"].
        }
        catch (FileNotFoundException exception)
        {
            return exception;
            //  mode is Truncate, or mode is Open or Append and the file does not exist.
        }
        catch (NotSupportedException exception)
        {
            return exception;
            //  path is in an invalid format.
        }
        catch (IOException exception)
        {
            return exception;
            //  An I/ O error, such as specifying FileMode.CreateNew when the file specified by path 
            //   already exists, occurred. -or- The system is running Windows 98 or Windows 98 Second
            //   Edition and share is set to FileShare.Delete.-or- The stream has been closed.
        }
        catch (SecurityException exception)
        {
            return exception;
            //  The caller does not have required permission.
        }
        catch (UnauthorizedAccessException exception)
        {
            return exception;
            //  The access requested is not permitted by the operating system for the specified path,
            //   such as when access is Write or ReadWrite and the file or directory is set for read-only
            //   access.
        }

        return null;
    }
}
