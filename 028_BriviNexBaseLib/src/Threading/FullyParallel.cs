/*
 * Runs caller-supplied work over a sequence, using one TPL task per element or per key group, and
 * blocks until those tasks end. The grouping methods first call MakeGroupDictionary, which
 * computes the keys in parallel and then maps each key to the ascending indices of its elements;
 * the group bodies read elements back from a snapshot array by those indices. Select and
 * GroupSelect write into a preallocated array at each element's index, so the output order matches
 * the input order whatever order the tasks finish in. That searches sequentially for small inputs
 * and hands larger ones to UnoptimizedThat, which polls partial results while its tasks run.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;


namespace BriviNex.BaseLib.Threading
{
    #region Public Class FullyParallel
    /// <summary>
    /// Static utility class containing methods for parallel execution using the Task Parallel Library (TPL).
    /// </summary>
    [ComVisible(false)]
    public static class FullyParallel
    {
        #region Public Static Methods

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static void ForEach<TSource>([NotNull] IEnumerable<TSource> source, [NotNull] Action<TSource> body)
        {
            ContractUtils.RequiresNotNull(source, "source");
            ContractUtils.RequiresNotNull(body, "body");

            // ReSharper disable PossibleMultipleEnumeration
            var taskArray = source.Select(element => new Action(() => body(element))).ToArray();
            // Task.WaitAll blocks until every task has ended; if any body throws, the failures
            // surface together as one AggregateException. An empty source starts no task and
            // returns at once.
            Task.WaitAll(taskArray.Select(action => Task.Factory.StartNew(action)).ToArray());
            // ReSharper restore PossibleMultipleEnumeration
        }

        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static void GroupForEach<TSource, TKey>([NotNull] IEnumerable<TSource> source,
            [NotNull] Func<TSource, TKey> keySelector, [NotNull] Action<TKey, IEnumerable<TSource>> groupBody)
        {
            ContractUtils.RequiresNotNull(source, "source");
            ContractUtils.RequiresNotNull(keySelector, "keySelector");
            ContractUtils.RequiresNotNull(groupBody, "groupBody");

            // Use the default comparer for TKey, delegate
            GroupForEach(source, keySelector, groupBody, EqualityComparer<TKey>.Default);
        }

        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static void GroupForEach<TSource, TKey>([NotNull] IEnumerable<TSource> source,
            [NotNull] Func<TSource, TKey> keySelector, [NotNull] Action<TKey, IEnumerable<TSource>> groupBody,
            [NotNull] IEqualityComparer<TKey> comparer)
        {
            ContractUtils.RequiresNotNull(source, "source");
            ContractUtils.RequiresNotNull(keySelector, "keySelector");
            ContractUtils.RequiresNotNull(groupBody, "groupBody");
            ContractUtils.RequiresNotNull(comparer, "comparer");

            // Make a dictionary
            Dictionary<TKey, List<int>> groupDictionary = MakeGroupDictionary(source.ToList(), keySelector, comparer);

            // The source is enumerated more than once (ToList above, ToArray here), so it must
            // yield the same elements in the same order each time for the stored indices to pick
            // the right items.
            var sourceArray = source.ToArray();

            // ReSharper disable PossibleMultipleEnumeration
            var taskArray =
                groupDictionary.Select(pair => new Action(() => groupBody(pair.Key, pair.Value.Select(j => sourceArray[j]))))
                    .ToArray();
            // One task runs per distinct key, not per element. For keys x, y, x there are two
            // tasks, and the x body receives the first and third elements as a lazily evaluated
            // sequence in source order.
            Task.WaitAll(taskArray.Select(action => Task.Factory.StartNew(action)).ToArray());
            // ReSharper restore PossibleMultipleEnumeration
        }

        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static TResult[] GroupSelect<TSource, TKey, TResult>([NotNull] IEnumerable<TSource> source,
            [NotNull] Func<TSource, TKey> keySelector, [NotNull] Func<TKey, IEnumerable<TSource>, TResult[]> groupResultSelector)
        {
            ContractUtils.RequiresNotNull(source, "source");
            ContractUtils.RequiresNotNull(keySelector, "keySelector");
            ContractUtils.RequiresNotNull(groupResultSelector, "groupResultSelector");
            ContractUtils.EnsuresNotNullResult<TResult[]>();

            // Use the default comparer for TKey, delegate
            return GroupSelect(source, keySelector, groupResultSelector, EqualityComparer<TKey>.Default);
        }

        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static TResult[] GroupSelect<TSource, TKey, TResult>([NotNull] IEnumerable<TSource> source,
            [NotNull] Func<TSource, TKey> keySelector, [NotNull] Func<TKey, IEnumerable<TSource>, TResult[]> groupResultSelector,
            [NotNull] IEqualityComparer<TKey> comparer)
        {
            ContractUtils.RequiresNotNull(source, "source");
            ContractUtils.RequiresNotNull(keySelector, "keySelector");
            ContractUtils.RequiresNotNull(groupResultSelector, "groupResultSelector");
            ContractUtils.RequiresNotNull(comparer, "comparer");
            ContractUtils.EnsuresNotNullResult<TResult[]>();

            // Make a dictionary
            Dictionary<TKey, List<int>> groupDictionary = MakeGroupDictionary(source.ToList(), keySelector, comparer);

            // Prepare result array
            var resultArray = new TResult[source.Count()];

            // The result array is sized from one count of the source and filled through indices
            // taken from other enumerations, so all of them must see the same number of elements.
            var sourceArray = source.ToArray();

            // ReSharper disable PossibleMultipleEnumeration
            var taskArray = groupDictionary.Select(pair => new Action(() =>
            {
                // groupResultSelector must return at least as many results as its group has
                // elements, in the group's order, because result k goes to source position
                // pair.Value[k]. For a group with indices [0, 2] and results [r0, r1], r0 lands in
                // slot 0 and r1 in slot 2. Each index belongs to exactly one group, so no two
                // tasks write the same slot.
                TResult[] groupResultArray = groupResultSelector(pair.Key, pair.Value.Select(j => sourceArray[j]));
                // Place each group result at the position of its source element
                for (int k = 0; k < pair.Value.Count; k++)
                    resultArray[pair.Value[k]] = groupResultArray[k];
            })).ToArray();
            // Waiting here guarantees that every group has written its slots before the array is
            // returned; a throwing selector turns into an AggregateException instead of a result.
            Task.WaitAll(taskArray.Select(action => Task.Factory.StartNew(action)).ToArray());
            // ReSharper restore PossibleMultipleEnumeration

            return resultArray;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static void Perform([NotNull] IEnumerable<Action> actions)
        {
            ContractUtils.RequiresNotNull(actions, "actions");

            // ReSharper disable PossibleMultipleEnumeration
            var taskArray = actions.Select(Task.Factory.StartNew).ToArray();
            // Select passes the method group Task.Factory.StartNew as the StartNew(Action)
            // overload, and ToArray forces every action to start before this wait. An empty
            // sequence returns immediately.
            Task.WaitAll(taskArray);
            // ReSharper restore PossibleMultipleEnumeration
        }

        [NotNull]
        public static TResult[] Select<TSource, TResult>([NotNull] IEnumerable<TSource> source, [NotNull] Func<TSource, TResult> selector)
        {
            ContractUtils.RequiresNotNull(source, "source");
            ContractUtils.RequiresNotNull(selector, "selector");
            ContractUtils.EnsuresNotNullResult<TResult[]>();

            // Initialize the results array
            var resultArray = new TResult[source.Count()];

            // The index i from the indexed Select overload both reads sourceArray and writes
            // resultArray, so result i always belongs to element i, and each task writes only its
            // own slot.
            var sourceArray = source.ToArray();

            // ReSharper disable PossibleMultipleEnumeration
            var taskArray =
                source.Select(
                    (element, i) => new Action(() => { resultArray[i] = selector(sourceArray[i]); })
                    ).ToArray();
            // Every slot is written before the method returns. If any selector throws, an
            // AggregateException is raised instead of returning the array.
            Task.WaitAll(taskArray.Select(action => Task.Factory.StartNew(action)).ToArray());
            // ReSharper restore PossibleMultipleEnumeration

            return resultArray;
        }

        [CanBeNull]
        public static TResult That<TSource, TResult>([NotNull] IEnumerable<TSource> source, [NotNull] Func<TSource, TResult> selector,
            [NotNull] Func<TResult, bool> predicate)
        {
            ContractUtils.RequiresNotNull(source, "source");
            ContractUtils.RequiresNotNull(selector, "selector");
            ContractUtils.RequiresNotNull(predicate, "predicate");

            // Call the version with timeout, with an infinite timeout
            return That(source, selector, predicate, Timeout.Infinite);
        }

        /// <summary>
        /// millisecondsDelay applies only to the parallel path, and Timeout.Infinite waits without
        /// limit. When nothing matches, default(TResult) is returned.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [ContractVerification(false)]
        public static TResult That<TSource, TResult>([NotNull] IEnumerable<TSource> source, [NotNull] Func<TSource, TResult> selector,
            [NotNull] Func<TResult, bool> predicate, int millisecondsDelay)
        {
            ContractUtils.RequiresNotNull(source, "source");
            Contract.Requires(source.Count() > -1);
            ContractUtils.RequiresNotNull(selector, "selector");
            ContractUtils.RequiresNotNull(predicate, "predicate");

            // If we operate locally only (small data operations)
            if (source.Count() < 1000) return source.Select(selector).FirstOrDefault(predicate);

            // Below 1000 elements the search runs on the calling thread and stops at the first
            // match in source order, ignoring millisecondsDelay. From 1000 elements up, every
            // element is selected in parallel, and when several results match, which one is
            // returned is not tied to source order.
            return UnoptimizedThat(source, selector, predicate, millisecondsDelay);
        }

        #endregion

        #region Private Static Methods

        /// <summary>
        /// Returns, for each distinct key, the indices of the elements with that key, and these
        /// indices are the ones callers use against their own source arrays.
        /// </summary>
        [NotNull]
        private static Dictionary<TKey, List<int>> MakeGroupDictionary<TSource, TKey>([NotNull] IList<TSource> sourceList,
            [NotNull] Func<TSource, TKey> keySelector, [NotNull] IEqualityComparer<TKey> comparer)
        {
            ContractUtils.RequiresNotNull(sourceList, "sourceList");
            ContractUtils.RequiresNotNull(keySelector, "keySelector");
            ContractUtils.RequiresNotNull(comparer, "comparer");
            ContractUtils.EnsuresNotNullResult<Dictionary<TKey, List<int>>>();

            // Keys are stored by element index in a concurrent dictionary because many tasks write
            // at once and finish in any order.
            var resultDictionary = new ConcurrentDictionary<int, TKey>();

            // Each element's key is computed in its own task, and waiting for all of them
            // guarantees that entries 0 to Count-1 exist before the loop below reads them.
            Task.WaitAll(sourceList.Select((element, i) => new Action(() => resultDictionary[i] = keySelector(element))).Select(
                action => Task.Factory.StartNew(action)).ToArray());

            // Make a dictionary, from key to list of indices.
            var groupDictionary = new Dictionary<TKey, List<int>>(comparer);
            // The grouping runs sequentially in index order, so each index list is ascending; keys
            // x, y, x give {x: [0, 2], y: [1]}. Keys compare through the given comparer, so a
            // case-insensitive string comparer would put "A" and "a" in one group. A null key
            // makes the Dictionary throw ArgumentNullException.
            for (int i = 0; i < sourceList.Count; i++)
            {
                TKey key = resultDictionary[i];
                List<int> indexList;
                // If no entry was found
                if (! groupDictionary.TryGetValue(key, out indexList))
                {
                    // It would be faster to use capacity=1, but then it would require limits on the use of i and count.
                    indexList = new List<int>();
                    groupDictionary.Add(key, indexList);
                }
                // Add the index to the list that corresponds to the key
                indexList.Add(i);
            }
            return groupDictionary;
        }

        [CanBeNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Unoptimized")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private static TResult UnoptimizedThat<TSource, TResult>([NotNull] IEnumerable<TSource> source,
            [NotNull] Func<TSource, TResult> selector, [NotNull] Func<TResult, bool> predicate, int millisecondsDelay)
        {
            ContractUtils.RequiresNotNull(source, "source");
            Contract.Requires(source.Count() > -1);
            ContractUtils.RequiresNotNull(selector, "selector");
            ContractUtils.RequiresNotNull(predicate, "predicate");

            // Make a dictionary
            var resultDictionary = new ConcurrentDictionary<int, TResult>();

            // The indexed Select lets each task store its result under its element's position.
            var taskArray = source.Select((element, i) => new Action(() => resultDictionary[i] = selector(element))).ToArray();

            // Must be the same array of tasks, otherwise the SpinWait() loop would not finish fast.
            var taskActionArray = taskArray.Select(action => Task.Factory.StartNew(action)).ToArray();
            try
            {
                var spinWait = new SpinWait();
                // The stopwatch starts after all tasks have been launched. With millisecondsDelay
                // 200, TimeoutException is thrown at the first check at or after 200 ms that still
                // has no match.
                var stopwatch = Stopwatch.StartNew();
                // Every pass re-runs the predicate over all results stored so far, so it may be
                // called several times for the same result. The loop ends on the first pass that
                // finds a match, or breaks once every task has completed without one.
                while (! resultDictionary.Values.Any(predicate))
                {
                    // Stop when all tasks have finished without a matching result
                    if (taskActionArray.All(task => task.IsCompleted)) break;
                    // Loop for a while (or indefinitely, depending on millisecondsDelay), spinning; then it will yield and wait for at least one millisecond
                    spinWait.SpinOnce();
                    // If I do not want to wait any longer and the requested time has elapsed
                    if (millisecondsDelay != Timeout.Infinite && stopwatch.ElapsedMilliseconds >= millisecondsDelay)
                        throw new TimeoutException();
                }
            }
            finally
            {
                // This wait runs on every exit path, including a timeout, so a TimeoutException
                // leaves the method only after all tasks have ended.
                try
                {
                    // Wait for all the tasks to finish
                    Task.WaitAll(taskActionArray);
                }
                catch (AggregateException)
                {
                    // Failures of individual tasks do not prevent returning a result found by the others.
                }
            }
            // The values are read again once every task has finished, so a match seen by the loop
            // is still present. With no match, including after the break, default(TResult) is
            // returned, and with several matches the dictionary's order decides which one comes
            // back.
            return resultDictionary.Values.FirstOrDefault(predicate);
        }

        #endregion Private Static Methods
    }
    #endregion
}
