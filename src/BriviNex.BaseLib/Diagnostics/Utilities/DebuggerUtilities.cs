using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Diagnostics.Utilities;

/// <summary>
/// Provides helpers for debugging.
/// </summary>
[ComVisible(false)]
public static class DebuggerUtilities
{
    /// <summary>
    /// Breaks execution if debugger is attached.
    /// </summary>
    public static void BreakIfAttached()
    {
        // Same as the overload with a null message.
        BreakIfAttached(null);
    }

    /// <summary>
    /// Breaks execution.
    /// </summary>
    /// <param name="message">Message to use in the condition.</param>
    public static void BreakIfAttached([CanBeNull] string message)
    {
        // Without this check, Debugger.Break could prompt to launch a debugger. The message
        // parameter is never used.
        if (Debugger.IsAttached)
        {
            Debugger.Break();
        }
    }
}
