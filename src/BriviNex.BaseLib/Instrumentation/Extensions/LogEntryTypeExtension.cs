using System.Diagnostics;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Instrumentation.Extensions;

/// <summary>
/// Represents extensions for <see cref="LogEntryType"/>.
/// </summary>
[ComVisible(false)]
public static class LogEntryTypeExtension
{
    /// <summary>
    /// Convert from <see cref="LogEntryType"/> to <see cref="TraceEventType"/>.
    /// </summary>
    /// <param name="logEntryType">Log entry type</param>
    /// <returns>TraceEventType</returns>
    public static TraceEventType ToTraceEventType(this LogEntryType logEntryType)
    {
        // FailureAudit is mapped to Warning. Any value not listed here, including an undefined
        // one, falls back to Information.
        return logEntryType switch
        {
            LogEntryType.Error => TraceEventType.Error,
            LogEntryType.FailureAudit => TraceEventType.Warning,
            LogEntryType.Warning => TraceEventType.Warning,
            _ => TraceEventType.Information
        };
    }
}
