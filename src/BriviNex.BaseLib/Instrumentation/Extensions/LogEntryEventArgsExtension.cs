using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Utilities;

namespace BriviNex.BaseLib.Instrumentation.Extensions;

/// <summary>
/// This extensions for <seealso cref="LogEntryEventArgs" />.
/// </summary>
[ComVisible(false)]
public static class LogEntryEventArgsExtension
{
    /// <summary>
    /// Tries to write to the event log, ignoring any exceptions.
    /// </summary>
    /// <param name="logEntryEventArgs">The log entry event arguments.</param>
    [CanBeNull]
    [SupportedOSPlatform("windows")]
    public static Exception? TryWriteToEventLog([NotNull] this LogEntryEventArgs logEntryEventArgs)
    {
        Always.RequiresNotNull(logEntryEventArgs);

        // The cast assumes the numeric values of the entry type line up with EventLogEntryType.
        // Failures are returned as an exception, not thrown.
        return EventLogUtilities.TryWriteEntry(logEntryEventArgs.Source, logEntryEventArgs.Message,
            (EventLogEntryType)logEntryEventArgs.EntryType,
            logEntryEventArgs.EventId, logEntryEventArgs.Category, logEntryEventArgs.RawData);
    }
}
