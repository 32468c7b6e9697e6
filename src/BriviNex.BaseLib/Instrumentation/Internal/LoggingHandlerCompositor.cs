using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Instrumentation.Internal;

/// <summary>
/// A compositor of <see cref="ILoggingHandler" /> instances.
/// </summary>
[Tester(
    "BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1" +
    ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ComVisible(false)]
public class LoggingHandlerCompositor : InterfaceCompositorBase<ILoggingHandler>, ILoggingHandler
{
    /// <summary>
    /// A private lock object, so that outside code cannot take this lock and interfere with the
    /// ordering.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly object _serialize = new();

    /// <summary>
    /// Called when a new log entry is available.
    /// </summary>
    /// <remarks>
    /// Log entries from all composed logging handlers are relayed, one at a time.
    /// </remarks>
    [field: NonSerialized]
    public event LogEntryEventHandler? LogEntry;

    /// <summary>Called after service has been added.</summary>
    /// <param name="service">The service that is being added to the client.</param>
    protected override void AfterAdd(ILoggingHandler service)
    {
        Always.RequiresNotNull(service);
        base.AfterAdd(service);

        // Subscribing only after the service has been added means no entry is relayed from a
        // service that is not yet in the compositor.
        service.LogEntry += ServiceOnLogEntry;
    }

    /// <summary>Called before service is removed.</summary>
    /// <param name="service">The service that is being removed from the client.</param>
    protected override void BeforeRemove(ILoggingHandler service)
    {
        Always.RequiresNotNull(service);
        base.BeforeRemove(service);

        service.LogEntry -= ServiceOnLogEntry;
    }

    private void ServiceOnLogEntry([NotNull] object sender, [NotNull] LogEntryEventArgs logEntryEventArgs)
    {
        // Entries from different services may arrive on different threads. The lock delivers them
        // to subscribers one at a time. Subscribers run while the lock is held, so a subscriber
        // that blocks stalls every composed service.
        lock (_serialize)
        {
            // Invoke the original event (LogEntry) and exit.
            LogEntryEventHandler? handler = LogEntry;
            if (handler == null)
                return;

            // The compositor passes itself as the sender, so the service that produced the entry
            // is not visible to subscribers.
            handler(this, logEntryEventArgs);
        }
    }
}
