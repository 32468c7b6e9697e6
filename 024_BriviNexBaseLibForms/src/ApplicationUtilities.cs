using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms
{

/// <summary>
/// Utilities for working with the <see cref="Application"/> class.
/// </summary>
[PublicAPI]
[CLSCompliant(true)]
[ComVisible(false)]
public static class ApplicationUtilities
{

    /// <summary>
    /// Restarts the current Windows Forms application.
    /// </summary>
    /// <returns>
    /// <c>null</c> if the restart has been initiated successfully, or an exception containing the reason why the restart has failed.
    /// </returns>
    [CanBeNull]
    public static Exception? TryRestart()
    {
        // Only the exception types caught below become the return value; any other exception from
        // Application.Restart propagates to the caller.
        try
        {
            Application.Restart();
        }
        catch (ArgumentException exception)
        {
            return exception;
        }
        catch (FileNotFoundException exception)
        {
            return exception;
        }
        catch (NotSupportedException exception)
        {
            return exception;
        }
        catch (NullReferenceException exception)
        {
            return exception;
        }
        catch (PathTooLongException exception)
        {
            return exception;
        }
        catch (Win32Exception exception)
        {
            return exception;
        }
        // Reached when Application.Restart returned without throwing.
        return null;
    }

}

}
