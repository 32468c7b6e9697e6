using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Threading.Tasks;

#region Public Classes

/// <summary>
/// Parallel utilities.
/// </summary>
[ComVisible(false)]
public static class ParallelUtilities
{
    #region Public properties

    /// <summary>
    /// Determines whether parallel processing is enabled.
    /// </summary>
    public static bool EnableParallelism { get; set; } = DefaultEnableParallelism;

    #endregion

    #region Public methods

    /// <summary>
    /// Performs the specified action each element controlled by the enumerable <paramref name="source"/>,
    /// using parallel processing or one-by-one processing as appropriate to the magnitude of the workload.
    /// </summary>
    /// <param name="source">
    /// An object that is controlling an enumerable, each element of which will be passed to the body
    /// as its parameter.
    /// </param>
    /// <param name="body">The delegate that is invoked once per item in the enumerable.</param>
    /// <param name="minimumCount">
    /// The count under which the parallel processing will not be attempted because of its inefficiency.
    /// </param>
    /// <remarks>
    /// The parallel loop is used if the content of the specified <paramref name="source"/>
    /// cannot be counted without major effort (not readily countable).
    /// </remarks>
    public static void OptimizedForEach<TSource>([NotNull] [ItemCanBeNull] IEnumerable<TSource> source, [NotNull] Action<TSource> body, int minimumCount)
    {
        // Arguments are validated before the parallelism switch, so invalid input fails the same
        // way in both modes.
        Always.RequiresNotNull(source);
        Always.RequiresNotNull(body);
        Always.Requires<ArgumentOutOfRangeException>(minimumCount >= 0, nameof(minimumCount));

        // If parallelism is disabled, just do it sequentially
        if (!EnableParallelism)
        {
            // When parallelism is disabled, items are processed in order on the calling thread.
            source.ForAll(body);
            return;
        }

        // If we have specified minimumCount, count the source or part of it
        var sourceCount = minimumCount == 0 ? -1 : source.CountIfMaterialized();
        // For example, with a minimum of 2, a counted source of 0 or 1 items runs sequentially,
        // and 2 or more run in parallel.
        if (sourceCount >= 0 && sourceCount < minimumCount)
        {
            // We do not have amount of work for a parallel loop
            switch (sourceCount)
            {
                case 0:
                    // An empty source returns without calling body.
                    return;
                case 1:
                    // A single item is processed inline on the calling thread.
                    body(source.First());
                    return;
            }

            // More than one item but still below the minimum is processed sequentially, in order.
            source.ForAll(body);
            return;
        }

        // Perform the parallel loop
        Parallel.ForEach(source, body);
    }

    /// <summary>
    /// Performs the specified action each element controlled by the enumerable <paramref name="source"/>,
    /// using parallel processing or one-by-one processing as appropriate to the magnitude of the workload.
    /// </summary>
    /// <param name="source">
    /// An object that is controlling an enumerable, each element of which will be passed to the body
    /// as its parameter.
    /// </param>
    /// <param name="body">The delegate that is invoked once per item in the enumerable.</param>
    /// <remarks>
    /// This method will use a relatively small minimum amount of work to trigger the parallel loop
    /// (a little above 1 element - zero, one, or many basically).
    /// The parallel loop is used if the content of the specified <paramref name="source"/>
    /// cannot be counted without major effort (not readily countable).
    /// </remarks>
    public static void OptimizedForEach<TSource>([NotNull] [ItemCanBeNull] this IEnumerable<TSource> source, [NotNull] Action<TSource> body)
    {
        // The default threshold is 2, so only sources known to hold at least two items are
        // processed in parallel.
        OptimizedForEach(source.PassThroughNonNull(nameof(source)), body.PassThroughNonNull(nameof(body)), 2);
    }

    /// <summary>
    /// Executes each of the provided actions, using parallel processing or one-by-one processing
    /// as appropriate to the magnitude of the workload.
    /// </summary>
    /// <param name="actions">A collection of actions to execute. Must not contain any null elements.</param>
    public static void OptimizedInvoke([NotNull] [ItemNotNull] params Action[] actions)
    {
        // Rejects a null array or any null action before anything runs, so no action runs if the
        // check fails.
        Always.RequiresAllNotNull(actions);

        // If parallelism is disabled, just do it sequentially
        if (!EnableParallelism)
        {
            // When parallelism is disabled, the actions run in array order and the first exception
            // stops the rest.
            actions.ForAll(action => action());
            return;
        }

        // With zero or one action, there is no need for a parallel invocation.
        switch (actions.Length)
        {
            // An empty array does nothing.
            case < 1:
                return;
            case 1:
                // A single action runs inline on the calling thread, and its exception is not
                // wrapped.
                actions[0]();
                return;
        }

        // Parallel.Invoke waits for all actions and reports failures as an AggregateException.
        Parallel.Invoke(actions);
    }

    #endregion

    #region Public constants and read-only fields

    /// <summary>
    /// The default value for <see cref="EnableParallelism"/>.
    /// </summary>
    public const bool DefaultEnableParallelism = true;

    #endregion
}

#endregion
