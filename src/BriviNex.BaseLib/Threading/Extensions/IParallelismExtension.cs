namespace BriviNex.BaseLib.Threading.Extensions
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Threading;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
    using BriviNex.BaseLib.Diagnostics;

    #endregion

    /// <summary>
    /// Provides extensions for the <see cref="IParallelism"/> interface.
    /// </summary>
    [ComVisible(false)]
    public static class IParallelismExtension
    {
        #region Public Extension Methods

        /// <summary>
        /// Executes a foreach operation on an <see cref="IEnumerable{T}"/> in which
        /// iterations may run in parallel.
        /// </summary>
        /// <typeparam name="TSource">
        /// The type of the elements of the <paramref name="source"/>.
        /// </typeparam>
        /// <param name="parallelism">
        /// The instance of the <see cref="IParallelism"/> interface this method extends. Must not be <c>null</c>.
        /// </param>
        /// <param name="source">
        /// The enumerable data source. Must not be <c>null</c>.
        /// </param>
        /// <param name="body">
        /// The delegate invoked once for each element. Must not be <c>null</c>.
        /// </param>
        /// <exception cref="AggregateException">
        /// During the operation, a non-zero number of exceptions occurred on individual threads
        /// (or just one if the degree of parallelism was 1, in which case no new threads were spawned).
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="parallelism"/>, <paramref name="source"/> or <paramref name="body"/> is <c>null</c>.
        /// </exception>
        /// <remarks>
        /// This method is similar to <see cref="M:System.Threading.Tasks.Parallel.ForEach``1(System.Collections.Generic.IEnumerable{``0},System.Action{``0})"/>,
        /// but implemented for any <see cref="IParallelism"/>.
        /// </remarks>
        public static void ForEach<TSource>([NotNull] this IParallelism parallelism,
            [NotNull] IEnumerable<TSource> source, [NotNull] Action<TSource> body)
        {
            Always.RequiresNotNull(parallelism, nameof(parallelism));
            Always.RequiresNotNull(source, nameof(source));
            Always.RequiresNotNull(body, nameof(body));

            // Each element becomes a closure that captures its own element, so elements are read
            // as Perform enumerates the actions; a lazy source is enumerated once by Perform and
            // not up front.
            IEnumerable<Action> actions = source.Select(element => new Action(() => { body(element); }));
            // Exceptions from the bodies surface from Perform as an AggregateException, as
            // documented above, rather than stopping at the first failure.
            parallelism.Perform(actions);
        }

        /// <summary>
        /// Executes a foreach operation on an <see cref="IEnumerable{T}"/> in which
        /// iterations may run in parallel, for each group of elements.
        /// </summary>
        /// <typeparam name="TSource">
        /// The type of the elements of the <paramref name="source"/>.
        /// </typeparam>
        /// <typeparam name="TKey">
        /// The type of the key returned by <paramref name="keySelector"/>.
        /// </typeparam>
        /// <param name="parallelism">
        /// The instance of the <see cref="IParallelism"/> interface this method extends. Must not be <c>null</c>.
        /// </param>
        /// <param name="source">
        /// The enumerable data source. Must not be <c>null</c>.
        /// </param>
        /// <param name="keySelector">
        /// The delegate invoked on each element to get the group key. Must not be <c>null</c>.
        /// </param>
        /// <param name="groupBody">
        /// The delegate invoked for each group of elements, along with the group key.
        /// Must not be <c>null</c>.
        /// </param>
        /// <exception cref="AggregateException">
        /// During the operation, a non-zero number of exceptions occurred on individual threads
        /// (or just one if the degree of parallelism was 1, in which case no new threads were spawned).
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="parallelism"/>, <paramref name="source"/>, <paramref name="keySelector"/>
        /// or <paramref name="groupBody"/> is <c>null</c>.
        /// </exception>
        /// <remarks>
        /// This method is similar to <see cref="Parallel.ForEach{TSource}"/>, but it processes
        /// entire key groups at a time, in parallel.
        /// </remarks>
        public static void GroupForEach<TSource, TKey>([NotNull] this IParallelism parallelism,
            [NotNull] IEnumerable<TSource> source, [NotNull] Func<TSource, TKey> keySelector,
            [NotNull] Action<TKey, IEnumerable<TSource>> groupBody)
        {
            Always.RequiresNotNull(parallelism, nameof(parallelism));
            Always.RequiresNotNull(source, nameof(source));
            Always.RequiresNotNull(keySelector, nameof(keySelector));
            Always.RequiresNotNull(groupBody, nameof(groupBody));

            // The default comparer uses the key type's own Equals and GetHashCode; pass a comparer
            // to group, for example, strings case-insensitively.
            GroupForEach(parallelism, source, keySelector, groupBody, EqualityComparer<TKey>.Default);
        }

        /// <summary>
        /// Executes a foreach operation on an <see cref="IEnumerable{T}"/> in which
        /// iterations may run in parallel, for each group of elements.
        /// </summary>
        /// <typeparam name="TSource">
        /// The type of the elements of the <paramref name="source"/>.
        /// </typeparam>
        /// <typeparam name="TKey">
        /// The type of the key returned by <paramref name="keySelector"/>.
        /// </typeparam>
        /// <param name="parallelism">
        /// The instance of the <see cref="IParallelism"/> interface this method extends. Must not be <c>null</c>.
        /// </param>
        /// <param name="source">
        /// The enumerable data source. Must not be <c>null</c>.
        /// </param>
        /// <param name="keySelector">
        /// The delegate invoked on each element to get the group key. Must not be <c>null</c>.
        /// </param>
        /// <param name="groupBody">
        /// The delegate invoked for each group of elements, along with the group key.
        /// Must not be <c>null</c>.
        /// </param>
        /// <param name="comparer">
        /// The equality comparer to use to determine whether keys are equal. Must not be <c>null</c>.
        /// </param>
        /// <exception cref="AggregateException">
        /// During the operation, a non-zero number of exceptions occurred on individual threads
        /// (or just one if the degree of parallelism was 1, in which case no new threads were spawned).
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="parallelism"/>, <paramref name="source"/>, <paramref name="keySelector"/>,
        /// <paramref name="groupBody"/> or <paramref name="comparer"/> is <c>null</c>.
        /// </exception>
        /// <remarks>
        /// This method is similar to <see cref="Parallel.ForEach{TSource}"/>, but it processes
        /// entire key groups at a time, in parallel.
        /// </remarks>
        public static void GroupForEach<TSource, TKey>([NotNull] this IParallelism parallelism,
            [NotNull] IEnumerable<TSource> source, [NotNull] Func<TSource, TKey> keySelector,
            [NotNull] Action<TKey, IEnumerable<TSource>> groupBody, [NotNull] IEqualityComparer<TKey> comparer)
        {
            Always.RequiresNotNull(parallelism, nameof(parallelism));
            Always.RequiresNotNull(source, nameof(source));
            Always.RequiresNotNull(keySelector, nameof(keySelector));
            Always.RequiresNotNull(groupBody, nameof(groupBody));
            Always.RequiresNotNull(comparer, nameof(comparer));

            // Materialized once so the group index lists can point back into a stable array and a
            // lazy source is enumerated only once.
            TSource[] sourceArray = source.ToArray();
            if (sourceArray.Length == 0)
                return;

            // Each key maps to the list of positions of its elements in sourceArray, so groups can
            // be rebuilt without copying elements.
            Dictionary<TKey, List<int>> groupDictionary = sourceArray.ToGroupIndexListDictionary(keySelector, comparer);
            int count = groupDictionary.Count;
            IEnumerable<Action> actions = groupDictionary
                .Select(pair => new Action(() =>
                {
                    List<int> indexList = pair.Value;
                    TKey key = pair.Key;
                    // The group is a lazy view over sourceArray; it is re-evaluated each time
                    // groupBody enumerates it, and the array is never written after this point.
                    IEnumerable<TSource> groupElements = indexList.Select(i => sourceArray[i]);
                    groupBody(key, groupElements);
                }));
            // One action per distinct key, so the degree of parallelism is bounded by the number
            // of groups, not elements: 10 elements in 3 keys give 3 actions.
            parallelism.Perform(actions);
        }

        /// <summary>
        /// Projects each element of a sequence, in which evaluation may occur in parallel,
        /// to a new form and produces its result as an array.
        /// </summary>
        /// <typeparam name="TSource">
        /// The type of the elements of <paramref name="source"/>.
        /// </typeparam>
        /// <typeparam name="TKey">
        /// The type of the key returned by <paramref name="keySelector"/>.
        /// </typeparam>
        /// <typeparam name="TResult">
        /// The type of the elements of the output array.
        /// </typeparam>
        /// <param name="parallelism">
        /// The instance of the <see cref="IParallelism"/> interface this method extends. Must not be <c>null</c>.
        /// </param>
        /// <param name="source">
        /// The 'source' element sequence. Must not be <c>null</c>.
        /// </param>
        /// <param name="keySelector">
        /// The delegate invoked on each element to get the group key. Must not be <c>null</c>.
        /// </param>
        /// <param name="groupResultSelector">
        /// The delegate which is applied to each group. Must not be <c>null</c>. Must not return <c>null</c>.
        /// </param>
        /// <returns>
        /// Array of results.
        /// Never returns <c>null</c>, but may contain <c>null</c> elements.
        /// </returns>
        /// <exception cref="AggregateException">
        /// During the operation, a non-zero number of exceptions occurred on individual threads
        /// (or just one if the degree of parallelism was 1, in which case no new threads were spawned).
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="parallelism"/>, <paramref name="source"/>, <paramref name="keySelector"/>
        /// or <paramref name="groupResultSelector"/> is <c>null</c>.
        /// </exception>
        [NotNull]
        [ItemCanBeNull]
        public static TResult[] GroupSelect<TSource, TKey, TResult>([NotNull] this IParallelism parallelism,
            [NotNull] IEnumerable<TSource> source,
            [NotNull] Func<TSource, TKey> keySelector,
            [NotNull] Func<TKey, IEnumerable<TSource>, TResult[]> groupResultSelector)
        {
            Always.RequiresNotNull(parallelism, nameof(parallelism));
            Always.RequiresNotNull(source, nameof(source));
            Always.RequiresNotNull(keySelector, nameof(keySelector));
            Always.RequiresNotNull(groupResultSelector, nameof(groupResultSelector));

            // The default comparer uses the key type's own Equals and GetHashCode for grouping.
            return GroupSelect(parallelism, source, keySelector, groupResultSelector, EqualityComparer<TKey>.Default);
        }

        /// <summary>
        /// Projects each element of a sequence, in which evaluation may occur in parallel,
        /// to a new form and produces its result as an array.
        /// </summary>
        /// <typeparam name="TSource">
        /// The type of the elements of <paramref name="source"/>.
        /// </typeparam>
        /// <typeparam name="TKey">
        /// The type of the key returned by <paramref name="keySelector"/>.
        /// </typeparam>
        /// <typeparam name="TResult">
        /// The type of the elements of the output array.
        /// </typeparam>
        /// <param name="parallelism">
        /// The instance of the <see cref="IParallelism"/> interface this method extends. Must not be <c>null</c>.
        /// </param>
        /// <param name="source">
        /// The 'source' element sequence. Must not be <c>null</c>.
        /// </param>
        /// <param name="keySelector">
        /// The delegate invoked on each element to get the group key. Must not be <c>null</c>.
        /// </param>
        /// <param name="groupResultSelector">
        /// The delegate which is applied to each group. Must not be <c>null</c>. Must not return <c>null</c>.
        /// </param>
        /// <param name="keyComparer">
        /// The equality comparer to use to determine whether keys are equal. Must not be <c>null</c>.
        /// </param>
        /// <returns>
        /// Array of results.
        /// Never returns <c>null</c>, but may contain <c>null</c> elements.
        /// </returns>
        /// <exception cref="AggregateException">
        /// During the operation, a non-zero number of exceptions occurred on individual threads
        /// (or just one if the degree of parallelism was 1, in which case no new threads were spawned).
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="parallelism"/>, <paramref name="source"/>,
        /// <paramref name="keySelector"/>, <paramref name="groupResultSelector"/>
        /// or <paramref name="keyComparer"/> is <c>null</c>.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [NotNull]
        [ItemCanBeNull]
        public static TResult[] GroupSelect<TSource, TKey, TResult>([NotNull] this IParallelism parallelism,
            [NotNull] IEnumerable<TSource> source,
            [NotNull] Func<TSource, TKey> keySelector,
            [NotNull] Func<TKey, IEnumerable<TSource>, TResult[]> groupResultSelector,
            [NotNull] IEqualityComparer<TKey> keyComparer)
        {
            Always.RequiresNotNull(parallelism, nameof(parallelism));
            Always.RequiresNotNull(source, nameof(source));
            Always.RequiresNotNull(keySelector, nameof(keySelector));
            Always.RequiresNotNull(groupResultSelector, nameof(groupResultSelector));
            Always.RequiresNotNull(keyComparer, nameof(keyComparer));

            // Materialized once so every result can be written back at the index of its source
            // element.
            TSource[] sourceArray = source.ToArray();
            int length = sourceArray.Length;
            // An empty source returns the shared empty array without building groups or calling
            // the selector.
            if (length == 0)
                return Array.Empty<TResult>();

            Dictionary<TKey, List<int>> groupDictionary = sourceArray.ToGroupIndexListDictionary(keySelector, keyComparer);
            int count = groupDictionary.Count;
            // Results keep the source order: each group writes only to the indices of its own
            // elements, so no two actions write the same slot and no locking is needed.
            var resultArray = new TResult[length];
            IEnumerable<Action> actions = groupDictionary
                .Select(pair => new Action(() =>
                {
                    List<int> indexList = pair.Value;
                    TKey key = pair.Key;
                    IEnumerable<TSource> groupElements = indexList.Select(i => sourceArray[i]);
                    // The returned array must hold at least one result per group element, in the
                    // order the group yields them; a shorter array makes the loop below throw, and
                    // extra entries are ignored.
                    TResult[] resultSubArray = groupResultSelector(key, groupElements);
                    int resultIndex = 0;
                    // Element k of the group maps to index indexList[k]; with indices 1, 4, 7 and
                    // results a, b, c, slot 4 receives b.
                    foreach (int index in indexList)
                    {
                        resultArray[index] = resultSubArray[resultIndex];
                        resultIndex++;
                    }
                }));
            parallelism.Perform(actions);
            return resultArray;
        }

        /// <summary>
        /// Projects each element of a sequence, in which evaluation may occur in parallel,
        /// to a new form and produces its result as an array.
        /// </summary>
        /// <typeparam name="TSource">
        /// The type of the elements of <paramref name="source"/>.
        /// </typeparam>
        /// <typeparam name="TResult">
        /// The type of the elements of the output array.
        /// </typeparam>
        /// <param name="parallelism">
        /// The instance of the <see cref="IParallelism"/> interface this method extends. Must not be <c>null</c>.
        /// </param>
        /// <param name="source">
        /// The 'source' element sequence. Must not be <c>null</c>.
        /// </param>
        /// <param name="selector">
        /// The delegate which is applied to each element. Must not be <c>null</c>. Must not return <c>null</c>.
        /// </param>
        /// <returns>
        /// Array of results.
        /// Never returns <c>null</c>, but may contain <c>null</c> elements.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="parallelism"/>, <paramref name="source"/>, or <paramref name="selector"/> is <c>null</c>.
        /// </exception>
        [NotNull]
        [ItemCanBeNull]
        public static TResult[] Select<TSource, TResult>([NotNull] this IParallelism parallelism,
            [NotNull] IEnumerable<TSource> source, [NotNull] Func<TSource, TResult> selector)
        {
            Always.RequiresNotNull(parallelism, nameof(parallelism));
            Always.RequiresNotNull(source, nameof(source));
            Always.RequiresNotNull(selector, nameof(selector));

            TSource[] sourceArray = source.ToArray();

            int length = sourceArray.Length;
            if (length == 0)
                return Array.Empty<TResult>();

            var resultArray = new TResult[length];
            IEnumerable<Action> actions = sourceArray
                .Select((element, i) => new Action(() => { resultArray[i] = selector(sourceArray[i]); }));
            // Perform must finish every action before this returns, or resultArray would be handed
            // back partly filled.
            parallelism.Perform(actions);
            return resultArray;
        }

        /// <summary>
        /// Begins the execution of an action, and returns immediately, not waiting
        /// until the operation completes.
        /// </summary>
        /// <param name="parallelism">
        /// The instance of the <see cref="IParallelism"/> interface this method extends. Must not be <c>null</c>.
        /// </param>
        /// <param name="action">
        /// The action to be executed. Must not be <c>null</c>.
        /// </param>
        /// <returns>
        /// The <see cref="IAsyncResult"/> that represents the asynchronous operation, which
        /// could still be pending. Never returns <c>null</c>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="parallelism"/> or <paramref name="action"/> is <c>null</c>.
        /// </exception>
        [NotNull]
        public static IAsyncResult Start([NotNull] this IParallelism parallelism, [NotNull] Action action)
        {
            Always.RequiresNotNull(parallelism, nameof(parallelism));
            Always.RequiresNotNull(action, nameof(action));

            // The null argument is passed through to the underlying Start overload.
            return parallelism.Start(action, null);
        }

        /// <summary>
        /// Begins the execution of a function, and returns immediately, not waiting
        /// until the operation completes.
        /// </summary>
        /// <typeparam name="TResult">
        /// The type of the object returned by the <paramref name="func"/> method.
        /// </typeparam>
        /// <param name="parallelism">
        /// The instance of the <see cref="IParallelism"/> interface this method extends. Must not be <c>null</c>.
        /// </param>
        /// <param name="func">
        /// The function to be executed. Must not be <c>null</c>.
        /// </param>
        /// <returns>
        /// The <see cref="IAsyncResult"/> that represents the asynchronous operation, which
        /// could still be pending. Never returns <c>null</c>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="parallelism"/> or <paramref name="func"/> is <c>null</c>.
        /// </exception>
        [NotNull]
        public static IAsyncResult Start<TResult>([NotNull] this IParallelism parallelism, [NotNull] Func<TResult> func)
        {
            Always.RequiresNotNull(parallelism, nameof(parallelism));
            Always.RequiresNotNull(func, nameof(func));

            // The null argument is passed through to the underlying Start overload.
            return parallelism.Start(func, null);
        }

        /// <summary>
        /// Returns the first <see cref="Nullable"/> return value that satisfies a condition,
        /// in parallel.
        /// </summary>
        /// <returns>
        /// The first non-<c>null</c> return value that satisfies <paramref name="predicate"/>.
        /// </returns>
        /// <exception cref="AggregateException">
        /// During the operation, a non-zero number of exceptions occurred on individual threads.
        /// </exception>
        /// <remarks>
        /// <para>
        /// In case of multiple results that satisfy the condition, it is not specified
        /// which one is selected. However, if there are two or more results, all of which
        /// satisfy the condition, after this method returns it is guaranteed that
        /// the individual action has completed, the result delegate has been applied to
        /// its result, and its result has been queued -- albeit not necessarily to be returned
        /// from this method.
        /// </para>
        /// <para>
        /// <paramref name="millisecondsDelay"/> parameter can be used to delay the consideration
        /// of results for a period of time, expecting that the values that satisfy the condition
        /// would return sooner rather than later. <c>0</c> means no delay is used.
        /// </para>
        /// </remarks>
        [CanBeNull]
        public static TResult That<TSource, TResult>([NotNull] this IParallelism parallelism,
            [NotNull] IEnumerable<TSource> source, [NotNull] Func<TSource, TResult> selector,
            [NotNull] Func<TResult, bool> predicate)
        {
            Always.RequiresNotNull(parallelism, nameof(parallelism));
            Always.RequiresNotNull(source, nameof(source));
            Always.RequiresNotNull(selector, nameof(selector));
            Always.RequiresNotNull(predicate, nameof(predicate));

            // A delay of 0 skips the per-item wait, so results are only considered after every
            // item has been started.
            return That(parallelism, source, selector, predicate, 0);
        }

        /// <summary>
        /// Returns the first <see cref="Nullable"/> return value that satisfies a condition,
        /// in parallel.
        /// </summary>
        /// <returns>
        /// The first non-<c>null</c> return value that satisfies <paramref name="predicate"/>.
        /// </returns>
        /// <exception cref="AggregateException">
        /// During the operation, a non-zero number of exceptions occurred on individual threads.
        /// </exception>
        /// <remarks>
        /// <para>
        /// In case of multiple results that satisfy the condition, it is not specified
        /// which one is selected. However, if there are two or more results, all of which
        /// satisfy the condition, after this method returns it is guaranteed that
        /// the individual action has completed, the result delegate has been applied to
        /// its result, and its result has been queued -- albeit not necessarily to be returned
        /// from this method.
        /// </para>
        /// <para>
        /// <paramref name="millisecondsDelay"/> parameter can be used to delay the consideration
        /// of results for a period of time, expecting that the values that satisfy the condition
        /// would return sooner rather than later. <c>0</c> means no delay is used.
        /// </para>
        /// </remarks>
        [CanBeNull]
        public static TResult That<TSource, TResult>([NotNull] this IParallelism parallelism,
            [NotNull] IEnumerable<TSource> source, [NotNull] Func<TSource, TResult> selector,
            [NotNull] Func<TResult, bool> predicate, int millisecondsDelay)
        {
            Always.RequiresNotNull(parallelism, nameof(parallelism));
            Always.RequiresNotNull(source, nameof(source));
            // An empty source is rejected here, so the later code can assume at least one element.
            Always.Requires(source.Any(), nameof(source));
            Always.RequiresNotNull(selector, nameof(selector));
            Always.RequiresNotNull(predicate, nameof(predicate));

            // The source is enumerated several times here, by Any, Skip and First, and again
            // later; a lazy or single-pass source must yield the same elements each time.
            if (!source.Skip(1).Any())
            {
                // Optimization for a single-element list
                TSource element = source.First();
                // With a single element, the selector runs on the calling thread and its result is
                // returned without applying the predicate.
                return selector(element);
            }
            return UnoptimizedThat(parallelism, source, selector, predicate, millisecondsDelay);
        }

        #endregion

        #region Private Static Methods

        /// <summary>
        /// Starts one operation per element and returns the first finished result that satisfies
        /// the predicate; if none does, it returns any stored result or throws the collected
        /// exceptions.
        /// </summary>
        [CanBeNull]
        private static TResult UnoptimizedThat<TSource, TResult>([NotNull] this IParallelism parallelism,
            [NotNull] IEnumerable<TSource> source, [NotNull] Func<TSource, TResult> selector,
            [NotNull] Func<TResult, bool> predicate, int millisecondsDelay)
        {
            // Handles are compared by reference so two distinct handles that report equality are
            // still tracked separately.
            var remainingWaitHandles =
                new HashSet<WaitHandle>(BriviNex.BaseLib.Collections.Generic.Internal.ReferenceEqualityComparer<WaitHandle>.Default);
            // The position of a handle in this list matches the element index, so a signalled
            // handle can be mapped back to its result key.
            var waitHandlesList = new List<WaitHandle>();
            // ReSharper disable once CollectionNeverQueried.Local
            List<Exception> exceptionList = null;

            // A concurrent dictionary because the started operations write their results from
            // other threads.
            var resultDictionary = new System.Collections.Concurrent.ConcurrentDictionary<int, TResult>();

            int index = 0;
            foreach (TSource sourceElement in source)
            {
                int copiedIndex = index; // Copy index for closure.
                TSource copiedSourceElement = sourceElement; // Copy element for closure.
                WaitHandle waitHandle = parallelism.Start(() =>
                    {
                        try
                        {
                            TResult result = selector(copiedSourceElement);
                            resultDictionary[copiedIndex] = result;
                        }
                        catch (Exception exception)
                        {
                            // The result dictionary doubles as the lock object, so exceptions from
                            // concurrent operations are added to the list one at a time.
                            lock (resultDictionary)
                            {
                                exceptionList ??= new List<Exception>();
                                exceptionList.Add(exception);
                            }
                        }
                    })
                   .AsyncWaitHandle;
                waitHandlesList.Add(waitHandle);
                remainingWaitHandles.Add(waitHandle);

                // With a delay, each item gets up to that many milliseconds to finish before the
                // next item is started, so an early qualifying result can return without starting
                // the rest.
                if (millisecondsDelay != 0)
                {
                    var signaled = waitHandle.WaitOne(millisecondsDelay);
                    if (signaled)
                    {
                        // The key is the loop index of the item just started, so only that item's
                        // result is checked here.
                        if (resultDictionary.TryGetValue(index, out var result))
                        {
                            if (predicate(result))
                                return result;
                        }
                    }
                }

                index++;
            }

            while (remainingWaitHandles.Count > 0)
            {
                // WaitAny accepts at most 64 handles, so at most that many are waited on at a time.
                WaitHandle[] remainingWaitHandleArray = remainingWaitHandles.Take(64).ToArray();
                // WaitAny blocks with no timeout until one of those operations completes; a failed
                // operation also signals, but then has no stored result.
                int signalledWaitHandleIndex = WaitHandle.WaitAny(remainingWaitHandleArray);
                WaitHandle signalledWaitHandle = remainingWaitHandleArray[signalledWaitHandleIndex];

                int i = waitHandlesList.IndexOf(signalledWaitHandle);

                if (resultDictionary.TryGetValue(i, out TResult result))
                {
                    if (predicate(result))
                        return result;
                }

                // A handle is removed only after its result was checked and rejected, so each
                // completion is examined once and the loop ends when all are done.
                remainingWaitHandles.RemoveExisting(signalledWaitHandle);
            }

            // When no result satisfies the predicate, an arbitrary stored result is returned; only
            // when every operation threw are the collected exceptions raised.
            return resultDictionary.Any() ? resultDictionary.First().Value :
                throw BriviNex.BaseLib.Utilities.Internal.ExceptionUtilities.SingleOrAggregate(exceptionList);
        }

        #endregion
    }
}
