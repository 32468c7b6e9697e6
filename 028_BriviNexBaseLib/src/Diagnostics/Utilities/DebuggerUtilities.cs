using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Diagnostics.Utilities
{
    /// <summary>
    /// Provides a set of convenience methods for debugger assistance.
    /// </summary>
    [ComVisible(false)]
    public static class DebuggerUtilities
    {
        /// <summary>
        /// Breaks (opens debugger dialog) if a debugger is attached, otherwise does nothing.
        /// </summary>
        public static void BreakIfAttached()
        {
            // The message is ignored by both overloads; this call only shares the attached check.
            BreakIfAttached(null);
        }

        /// <summary>
        /// Breaks (opens debugger dialog) if a debugger is attached, otherwise does nothing.
        /// </summary>
        /// <param name="message">A message for when a debugger is attached.</param>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "message")]
        public static void BreakIfAttached([CanBeNull]string message)
        {
            // Without this check, Debugger.Break with no debugger attached can prompt to launch
            // one.
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }
    }
}
