/*
 * Adapts parameterless actions to FifoExecution's Queue and QueueUserWorkItem, which take a
 * one-argument delegate, by wrapping each action in a lambda that discards that argument.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Threading.Extensions;

#region Type Attributes

[ComVisible(false)]

#endregion
public static class FifoExecutionExtension
{

#region Extension Methods

/// <summary>
/// Enqueues a <see cref="Action"/>.
/// </summary>
public static void Queue([NotNull] this FifoExecution fifoExecution, [NotNull] Action action)
{
    Always.RequiresNotNull(fifoExecution, nameof(fifoExecution));
    Always.RequiresNotNull(action, nameof(action));

    // The lambda's parameter is ignored; action is captured and invoked with no arguments when the
    // wrapper runs.
    fifoExecution.Queue(_ => action());
}

/// <summary>
/// Enqueues a <see cref="Action"/>.
/// </summary>
public static void QueueUserWorkItem([NotNull] this FifoExecution fifoExecution, [NotNull] Action action)
{
    Always.RequiresNotNull(fifoExecution, nameof(fifoExecution));
    Always.RequiresNotNull(action, nameof(action));

    // Same wrapping as Queue; only the target method differs.
    fifoExecution.QueueUserWorkItem(_ => action());
}

#endregion
}
