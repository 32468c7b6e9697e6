using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Diagnostics;

/// <summary>
/// Provides utilities for working with the <see cref="System.Diagnostics.FileVersionInfo"/> class.
/// </summary>
/// <remarks><para>
/// This class wraps version-related functions of the .NET Framework or Windows (® Operating System) to simplify their
/// use for the typical purposes.</para></remarks>
/// <completionlist cref="BriviNex.BaseLib.Diagnostics.FileVersionInfoUtilities"/>
[ComVisible(false)]
public static class FileVersionInfoUtilities
{
    /// <summary>
    /// Returns the version information for a file.
    /// </summary>
    /// <returns>
    /// If the file is found and has version information, the current <see cref="FileVersionInfo"/>
    /// with the file's version information.
    /// If the file is not found, or if it has no version information, then <c>null</c>.
    /// </returns>
    /// <remarks>
    /// <para>This method is the same as the static <see cref="FileVersionInfo.GetVersionInfo"/> method,
    /// but it returns <c>null</c> instead of throwing a <see cref="FileNotFoundException"/> if the file cannot be found.
    /// Other exceptions may still be thrown in other situations, however.</para>
    /// </remarks>
    [CanBeNull]
    public static FileVersionInfo? SafeGetVersionInfo([NotNull] string fileName)
    {
        // This check is not compiled out in release builds, so a null name fails here rather than
        // inside GetVersionInfo.
        Always.RequiresNotNull(fileName, nameof(fileName));

        // The catch covers only the lookup call, so the null-name check above still throws rather
        // than returning null.
        try
        {
            // Only FileNotFoundException is turned into null; other exceptions from GetVersionInfo
            // still reach the caller, as the remarks say.
            return FileVersionInfo.GetVersionInfo(fileName);
        }
        catch (FileNotFoundException)
        {
            // Eat this exception
            return null;
        }
    }
}
