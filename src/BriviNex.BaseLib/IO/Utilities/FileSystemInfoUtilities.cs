using System.IO;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.IO.Utilities;

/// <summary>
/// <c>FileSystemInfo</c>-related utilities.
/// </summary>
[ComVisible(false)]
public static class FileSystemInfoUtilities
{
    /// <summary>
    /// Returns a value indicating whether two <c>FileSystemInfo</c> instances are equal.
    /// </summary>
    /// <param name="first">
    /// First file system info instance.
    /// </param>
    /// <param name="second">
    /// Second file system info instance.
    /// </param>
    /// <returns>
    /// True if <c>FileSystemInfo</c> instances are equal.
    /// </returns>
    public static bool AreEqual([NotNull] FileSystemInfo first, [NotNull] FileSystemInfo second)
    {
        Always.RequiresNotNull(first, nameof(first));
        Always.RequiresNotNull(second, nameof(second));

        // Timestamps, Attributes and Exists are all compared, so two infos for the same path can
        // compare unequal after the file changes or after a Refresh.
        return first.FullName == second.FullName &&
            first.Extension == second.Extension &&
            first.Name == second.Name &&
            first.Exists == second.Exists &&
            first.CreationTimeUtc == second.CreationTimeUtc &&
            first.LastAccessTimeUtc == second.LastAccessTimeUtc &&
            first.LastWriteTimeUtc == second.LastWriteTimeUtc &&
            first.Attributes == second.Attributes;
    }

    /// <summary>
    /// Returns hash code of a <c>FileSystemInfo</c> instance.
    /// </summary>
    /// <param name="fileSystemInfo">
    /// The file system info instance.
    /// </param>
    public static int GetHashCode([NotNull] FileSystemInfo fileSystemInfo)
    {
        Always.RequiresNotNull(fileSystemInfo, nameof(fileSystemInfo));

        // Only use the main comparands, not all
        return fileSystemInfo.FullName.GetHashCode();
    }
}
