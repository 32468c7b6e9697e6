using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Threading.Extensions;

/// <summary>
/// Extensions for the <see cref="FifoExecution"/> class and its components.
/// </summary>
/// <threadsafety static="true" instance="true" />
[ComVisible(false)]
public static class FifoExecutionExtension
{
    /// <summary>
    /// Enqueues a method for execution.
    /// </summary>
    /// <param name="fifoExecution">The <see cref="FifoExecution"/> instance.</param>
    /// <param name="action">The action to be queued for processing.</param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="fifoExecution" /> or <paramref name="action" /> is <see langword="null"/>.</para>
    /// </exception>
    public static void Queue([NotNull] this FifoExecution fifoExecution, [NotNull] Action action)
    {
        Always.RequiresNotNull(fifoExecution, nameof(fifoExecution));
        Always.RequiresNotNull(action, nameof(action));
        // The argument given by FifoExecution is dropped, so the action runs without it.
        fifoExecution.Queue((_) => action());
    }

    /// <summary>
    /// Queues a user work item to the asynchronous execution.
    /// </summary>
    /// <param name="fifoExecution">The <see cref="FifoExecution"/> instance.</param>
    /// <param name="action">The action to be queued for processing.</param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="fifoExecution" /> or <paramref name="action" /> is <see langword="null"/>.</para>
    /// </exception>
    public static void QueueUserWorkItem([NotNull] this FifoExecution fifoExecution, [NotNull] Action action)
    {
        Always.RequiresNotNull(fifoExecution, nameof(fifoExecution));
        Always.RequiresNotNull(action, nameof(action));
        // Same adaptation as Queue, routed to FifoExecution's own QueueUserWorkItem.
        fifoExecution.QueueUserWorkItem((_) => action());
    }
}
