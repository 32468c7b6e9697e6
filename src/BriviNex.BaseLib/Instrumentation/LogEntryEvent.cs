using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Instrumentation
{
    /// <summary>
    /// Represents the method through which log entries are handled.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public delegate void LogEntryEventHandler([CanBeNull] Object sender, [NotNull] LogEntryEventArgs e);
}
