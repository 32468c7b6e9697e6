using System;
using System.Reactive.Linq;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Instrumentation.Internal;

internal class ConsecutiveDuplicateRemovingLoggingHandler : ILoggingHandler
{
    public ConsecutiveDuplicateRemovingLoggingHandler([NotNull] ILoggingHandler innerLoggingHandler)
    {
        // The subscription is never disposed, so this handler stays attached to the inner handler
        // for as long as the inner handler lives. DistinctUntilChanged compares the event
        // patterns, which hold both the sender and the arguments.
        Observable.FromEventPattern<LogEntryEventArgs>(innerLoggingHandler, nameof(LogEntry))
            .DistinctUntilChanged()
            .Subscribe(pattern => LogEntry?.Invoke(pattern.Sender, pattern.EventArgs));
    }

    #region ILoggingHandler Members

    /// <summary>
    /// Called when a new log entry is available.
    /// </summary>
    /// <remarks>
    /// Log entries of the inner logging handler are relayed, except for consecutive duplicates.
    /// </remarks>
    [field: NonSerialized]
    public event LogEntryEventHandler? LogEntry;

    #endregion
}
