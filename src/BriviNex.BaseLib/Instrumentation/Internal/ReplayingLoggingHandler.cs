using System;
using System.Diagnostics;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Instrumentation.Internal;

/// <summary>
/// Logging handler that replays buffered log entries of an inner logging handler.
/// </summary>
[ComVisible(false)]
public class ReplayingLoggingHandler : ILoggingHandler
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly IConnectableObservable<EventPattern<LogEntryEventArgs>> _replayingObservable;

    /// <summary>
    /// Initializes a new instance of the <see cref="ReplayingLoggingHandler"/> class.
    /// </summary>
    /// <param name="innerLoggingHandler">The inner logging handler.</param>
    /// <param name="bufferSize">Size of the buffer.</param>
    public ReplayingLoggingHandler([NotNull] ILoggingHandler innerLoggingHandler, int bufferSize)
    {
        Always.RequiresNotNull(innerLoggingHandler);

        // A bufferSize of 5, for example, keeps only the five most recent entries, and older ones
        // are never replayed.
        _replayingObservable = Observable.FromEventPattern<LogEntryEventArgs>(innerLoggingHandler, nameof(LogEntry))
            .Replay(bufferSize);
        // Connecting here starts buffering right away, so entries logged before Start are kept for
        // replay.
        _replayingObservable.Connect();
    }

    /// <summary>
    /// Each call adds another subscription that is never disposed. Calling Start twice makes every
    /// entry reach subscribers twice.
    /// </summary>
    public void Start()
    {
        _replayingObservable
            .Subscribe(pattern => LogEntry?.Invoke(pattern.Sender, pattern.EventArgs));
    }

    #region ILoggingHandler Members

    /// <summary>
    /// Called when a new log entry is available.
    /// </summary>
    /// <remarks>
    /// After <see cref="Start" /> is called, the buffered log entries of the inner logging handler are replayed,
    /// followed by its new log entries.
    /// </remarks>
    [field: NonSerialized]
    public event LogEntryEventHandler? LogEntry;

    #endregion
}
