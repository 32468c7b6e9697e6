using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Diagnostics.Utilities;

/// <summary>
/// Provides helpers for debugging.
/// </summary>
[ComVisible(false)]
public static class DebugUtilities
{
    /// <summary>
    /// Writes a separator text to Debug supporting listeners.
    /// </summary>
    public static void WriteSeparatorLine()
    {
    }

    // ncrunch: no coverage start
    /// <summary>
    /// Fails with a specified message.
    /// </summary>
    /// <param name="message">Message.</param>
    [ContractAnnotation("=> halt")]
    public static void Fail([NotNull] string message)
    {
        // Debug.Fail is compiled out unless DEBUG is defined, so in release builds this method
        // returns normally despite its halt annotation.
        Debug.Fail(message);
    }
    // ncrunch: no coverage end
}
