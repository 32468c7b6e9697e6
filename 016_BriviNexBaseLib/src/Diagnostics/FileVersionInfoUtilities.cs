using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;


namespace BriviNex.BaseLib.Diagnostics
{
/// <summary>
/// A set of utility methods for working with the <see cref="FileVersionInfo"/> class.
/// </summary>
[ComVisible(false)]
public static class FileVersionInfoUtilities
{
    /// <summary>
    /// This is like <see cref="FileVersionInfo.GetVersionInfo(string)"/> but does not throw
    /// when the file is not found.
    /// </summary>
    /// <param name="fileName">The path to the file.</param>
    /// <returns>
    /// A <see cref="FileVersionInfo"/> containing information about the file
    /// or <c>null</c> if no file has been found.
    /// </returns>
    [CanBeNull]
    public static FileVersionInfo? SafeGetVersionInfo([NotNull] string fileName)
    {
        // The null check runs before the try block, so a null fileName is never confused with a
        // missing file.
        Always.RequiresNotNull(fileName, nameof(fileName));

        try
        {
            // A file that does not exist comes back as null instead of as an exception. Every
            // other exception from GetVersionInfo still reaches the caller.
            return FileVersionInfo.GetVersionInfo(fileName);
        }
        catch (System.IO.FileNotFoundException)
        {
            return null;
        }
    }
}

}
