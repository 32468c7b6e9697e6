using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.IO.Utilities;

/// <summary>
/// Common I/O Utilities.
/// </summary>
[ComVisible(false)]
public static class IOUtilities
{
    /// <summary>
    /// Wrapper for an I/O action.
    /// </summary>
    /// <param name="ioAction">
    /// The action.
    /// </param>
    /// <remarks>
    /// The method does not implement all possible exceptions.
    /// </remarks>
    [CanBeNull]
    public static Exception TryIOAction([NotNull] Action ioAction)
    {
        Always.RequiresNotNull(ioAction, nameof(ioAction));

        try
        {
            // Only the exception types caught below become return values. Any other exception
            // thrown by the action reaches the caller.
            ioAction();
        }
        catch (InvalidDataException exception)
        {
            // This catch sits ahead of the IOException catch. InvalidDataException derives from
            // SystemException, not IOException, so it needs its own catch.
            return exception;
        }
        catch (IOException exception)
        {
            return exception;
            // An I/O error occurred.
        }
        catch (NotSupportedException exception)
        {
            return exception;
        }
        catch (SecurityException exception)
        {
            return exception;
            // The caller does not have the required permission.
        }
        catch (UnauthorizedAccessException exception)
        {
            return exception;
            // The file or directory described by path cannot be accessed as specified by access.
        }

        return null;
    }
}
