using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Diagnostics.Utilities;

/// <summary>
/// Methods related to processes.
/// </summary>
/// <seealso cref="Process"/>
/// <preliminary/>
[ComVisible(false)]
[HostProtection(SecurityAction.LinkDemand, SharedState = true, Synchronization = true,
    ExternalProcessMgmt = true, SelfAffectingProcessMgmt = true)]
public static class ProcessUtilities
{
    /// <summary>
    /// Kill specified processes.
    /// </summary>
    /// <param name="processName">
    /// Specifies the process name to kill, For example, "notepad". Must not contain ".exe", percent or other special characters.
    /// Can have any arbitrary case. Cannot be null.
    /// </param>
    public static void KillProcesses([CanBeNull] string processName)
    {
        // Each matching process is killed in turn; a failure on one does not stop the loop from
        // reaching the rest.
        foreach (Process process in Process.GetProcessesByName(processName))
        {
            try
            {
                // Kill throws InvalidOperationException when the process has already exited, and
                // Win32Exception when it cannot be terminated; both are swallowed so the call
                // never fails for a single process.
                process.Kill();
            }
            catch (InvalidOperationException)
            {
            }
            catch (System.ComponentModel.Win32Exception)
            {
            }
        }
    }

    /// <summary>
    /// Starts the specified file with certain error handling.
    /// </summary>
    /// <param name="fileName">
    /// A disk or network file whose extension is associated with an application,
    /// or an URL to a web page or FTP server (provided that the target of the URL is associated with an application).
    /// </param>
    /// <returns>
    /// If successful, <c>null</c> is returned;
    /// otherwise the exception that has occurred.
    /// </returns>
    /// <seealso cref="Process.Start(ProcessStartInfo)"/>
    [CanBeNull]
    public static Exception TryShellExecute([NotNull] string fileName)
    {
        Always.RequiresNotNull(fileName, nameof(fileName));

        // Shell execution lets the operating system pick the application associated with the file
        // extension or URL, which a plain executable start cannot do.
        return TryStart(new ProcessStartInfo(fileName) { UseShellExecute = true });
    }

    /// <summary>
    /// Starts the process resource specified by the process start information parameter
    /// and associates it with a new <see cref="Process"/> component, with certain error handling.
    /// </summary>
    /// <param name="startInfo">
    /// Process start parameters.
    /// Only <see cref="ProcessStartInfo.FileName"/>, <see cref="ProcessStartInfo.Arguments"/> and
    /// <see cref="ProcessStartInfo.UseShellExecute"/> are critical for this method to work properly.
    /// </param>
    /// <returns>
    /// If successful, <c>null</c> is returned;
    /// otherwise the exception that has occurred.
    /// </returns>
    /// <seealso cref="Process.Start(ProcessStartInfo)"/>
    [CanBeNull]
    public static Exception TryStart([NotNull] ProcessStartInfo startInfo)
    {
        Always.RequiresNotNull(startInfo, nameof(startInfo));

        // Only the listed start failures are turned into a return value; any other exception still
        // propagates to the caller.
        try
        {
            Process.Start(startInfo);
        }
        catch (System.IO.FileNotFoundException exception)
        {
            return exception;
        }
        catch (ObjectDisposedException exception)
        {
            return exception;
        }
        catch (PlatformNotSupportedException exception)
        {
            return exception;
        }
        catch (System.ComponentModel.Win32Exception exception)
        {
            return exception;
        }
        // Reached only when Process.Start did not throw; the started process is not kept, so the
        // caller gets no handle to it.
        return null;
    }

    /// <summary>
    /// Starts the specified file with certain error handling.
    /// </summary>
    /// <param name="fileName">
    /// A disk or network file whose extension is associated with an application,
    /// or an URL to a web page or FTP server (provided that the target of the URL is associated with an application).
    /// Cannot be <c>null</c>.
    /// </param>
    /// <returns>
    /// If successful, <c>null</c> is returned;
    /// otherwise the exception that has occurred.
    /// </returns>
    /// <seealso cref="Process.Start(string)"/>
    [CanBeNull]
    public static Exception TryStart([NotNull] string fileName)
    {
        // The null check runs before the try block, so a null name raises an exception instead of
        // being returned as an error.
        Always.RequiresNotNull(fileName, nameof(fileName));

        try
        {
            // This overload takes the platform default for UseShellExecute, which differs from
            // TryShellExecute where it is forced on.
            Process.Start(fileName);
        }
        catch (System.IO.FileNotFoundException exception)
        {
            return exception;
        }
        catch (ObjectDisposedException exception)
        {
            return exception;
        }
        catch (PlatformNotSupportedException exception)
        {
            return exception;
        }
        catch (System.ComponentModel.Win32Exception exception)
        {
            return exception;
        }

        return null;
    }
}
