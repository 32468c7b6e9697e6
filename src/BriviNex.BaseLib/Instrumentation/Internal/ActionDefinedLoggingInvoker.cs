using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Instrumentation.Internal;

/// <summary>
/// Logging invoker that executes the specified action in <see cref="OnLogEntry"/> method.
/// </summary>
[ComVisible(false)]
public class ActionDefinedLoggingInvoker : ILoggingInvoker
{
    /// <summary>
    /// Action to execute in <see cref="OnLogEntry"/> method.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Action<LogEntryEventArgs> _onLogEntryAction;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="onLogEntryAction">Action to execute in <see cref="OnLogEntry"/> method.</param>
    public ActionDefinedLoggingInvoker([NotNull] Action<LogEntryEventArgs> onLogEntryAction)
    {
        // The action is checked once here, so OnLogEntry can call it without testing for null.
        Always.RequiresNotNull(onLogEntryAction);

        _onLogEntryAction = onLogEntryAction;
    }

    /// <summary>
    /// Called when a new log entry is available.
    /// </summary>
    /// <remarks>
    /// ActionDefinedLoggingInvoker implementation calls the action passed to the constructor,
    /// to which it passes the <paramref name="logEntryEventArgs" />.
    /// </remarks>
    public void OnLogEntry(LogEntryEventArgs logEntryEventArgs)
    {
        Always.RequiresNotNull(logEntryEventArgs);

        // Whatever the action throws passes straight back to the caller of OnLogEntry.
        _onLogEntryAction(logEntryEventArgs);
    }
}
