using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.IO.Utilities;

/// <summary>
/// FileInfo-related utilities.
/// </summary>
[ComVisible(false)]
public static class FileInfoUtilities
{
    /// <summary>
    /// Wrapper for <c>FileInfo</c> constructor. Returns <c>null</c> in case of exception.
    /// </summary>
    /// <param name="fileName">
    /// The file path.
    /// </param>
    [CanBeNull]
    public static FileInfo SafeNew([NotNull] string fileName)
    {
        Always.RequiresNotNull(fileName, nameof(fileName));

        // The cause of the failure is dropped, so null is the only signal. Callers that need the
        // reason should use TryNew.
        Exception exception = TryNew(fileName, out var fileInfo);
        if (exception != null)
            return null;

        return fileInfo;
    }

    /// <summary>
    /// Wrapper for <c>FileInfo</c> constructor.
    /// </summary>
    /// <param name="fileName">
    /// The file path.
    /// </param>
    /// <param name="fileInfo">
    /// The file info.
    /// </param>
    [CanBeNull]
    public static Exception TryNew([NotNull] string fileName, [CanBeNull] out FileInfo fileInfo)
    {
        Always.RequiresNotNull(fileName, nameof(fileName));

        // fileInfo is null whenever an exception is returned.
        fileInfo = null;
        try
        {
            fileInfo = new FileInfo(fileName);
        }
        catch (SecurityException exception)
        {
            return Enhance(exception);
            // The caller does not have the required permission.
        }
        catch (ArgumentException exception)
        {
            return Enhance(exception);
            //  fileName is a zero-length string, contains only white space, or contains one or more invalid characters
            //   defined by the System.IO.Path.GetInvalidPathChars method. -or- fileName refers to a non-file
            //   device, such as "con:", "com1:", "lpt1:", etc. in an  NTFS environment.
        }
        catch (UnauthorizedAccessException exception)
        {
            return Enhance(exception);
            //  Access to the file specified in fileName is denied.
        }
        catch (PathTooLongException exception)
        {
            return Enhance(exception);
            //  The specified path, file name or both exceed the system-defined maximum length of characters.
        }
        catch (NotSupportedException exception)
        {
            return Enhance(exception);
            //  fileName contains a colon (":") in the middle of the string.
        }

        return null;

        // Every returned exception passes through here, so each carries the file name that failed.
        Exception Enhance(Exception exception)
        {
            return exception.AddDetail("File name: \"" + fileName + "\"");
        }
    }
}
