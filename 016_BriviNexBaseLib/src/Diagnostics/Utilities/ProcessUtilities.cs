using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Diagnostics.Utilities;

/// <summary>
/// Provides helpers for issuing OS-level process commands.
/// </summary>
[ComVisible(false)]
[HostProtection(SecurityAction.LinkDemand, SharedState = true, Synchronization = true, ExternalProcessMgmt = true, SelfAffectingProcessMgmt = true)]
public static class ProcessUtilities
{
    /// <summary>
    /// Kills all processes with specified name.
    /// </summary>
    public static void KillProcesses([CanBeNull] string processName)
    {
        // Each process's kill is attempted independently. A process that exits first or cannot be
        // killed because of access is skipped silently, so no failure is reported.
        var processArray = Process.GetProcessesByName(processName);
        foreach (var process in processArray)
        {
            try
            {
                process.Kill();
            }
            catch (Win32Exception)
            {
            }
            catch (InvalidOperationException)
            {
            }
        }
    }

    /// <summary>
    /// Tries the execution specified file.
    /// </summary>
    /// <returns>
    /// True, if the execution was sucessful, false otherwise.
    /// </returns>
    /// <remarks>
    /// Use this method instead of directly invoking <see cref="Process.Start(string)"/> to avoid dependence on exceptions.
    /// </remarks>
    [CanBeNull]
    public static Exception TryStart([NotNull] string fileName)
    {
        // The file is started through Process.Start(string). Only the caught exception types
        // become return values, and null means the start did not throw.
        Always.RequiresNotNull(fileName, nameof(fileName));

        try
        {
            Process.Start(fileName);
        }
        catch (Win32Exception ex)
        {
            return ex;
        }
        catch (FileNotFoundException ex)
        {
            return ex;
        }
        return null;
    }
}
