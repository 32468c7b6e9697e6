using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Collections.Generic.Extensions;

namespace BriviNex.BaseLib.Threading
{
    /// <summary>
    /// Supports parallel operations by delegates.
    /// </summary>
    /// <remarks>
    /// This class is similar to <see cref="T:System.Threading.Tasks.Parallel"/> class, but with many differences.
    /// </remarks>
    [ComVisible(false)]
    public static class FullyParallel
    {

        /// <summary>
        /// Executes the specified operation for each element in the collection.
        /// Blocks until all operations complete.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source"/>.</typeparam>
        /// <param name="source">The <see cref="System.Collections.Generic.IEnumerable{TSource}"/> whose
        /// elements will be passed to <paramref name="body"/>. Required.</param>
        /// <param name="body">The action to call for each element of <paramref name="source"/>. Required.</param>
        /// <exception cref="System.ArgumentNullException"><para><paramref name="source"/> is <see langword="null"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="body"/> is <see langword="null"/>.</para></exception>
        /// <exception cref="System.AggregateException">An element of <paramref name="source"/> threw an exception.</exception>
        /// <remarks>
        /// <para>Each element of the <paramref name="source"/> is passed to the <paramref name="body"/>, which
        /// is performed as a separate task in a CLR thread pool.</para>
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static void ForEach<TSource>(
            [NotNull] IEnumerable<TSource> source, [NotNull] Action<TSource> body)
        {
            Contract.Requires<ArgumentNullException>(source != null, "source");
            Contract.Requires<ArgumentNullException>(body != null, "body");
            // Each element is wrapped in its own closure, so every element becomes one independent
            // action for Perform.
            Perform(source.Select(element => (Action)(() => body(element))));
        }


        /// <summary>
        /// Groups the elements of a sequence according to a key selector function
        /// and handles each group by performing a specified delegate.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source"/>.</typeparam>
        /// <typeparam name="TKey">The type of the key returned by <paramref name="keySelector"/>.</typeparam>
        /// <param name="source">The <see cref="System.Collections.Generic.IEnumerable{TSource}"/> whose
        /// elements will be grouped. Required.</param>
        /// <param name="keySelector">A function to extract the key for each element. Required.</param>
        /// <param name="groupBody">The action to call for each group of <paramref name="source"/>. Required.</param>
        /// <exception cref="System.ArgumentNullException"><para><paramref name="source"/> is <see langword="null"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="keySelector"/> is <see langword="null"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="groupBody"/> is <see langword="null"/>.</para>
        /// </exception>
        /// <exception cref="System.AggregateException">An element of <paramref name="source"/> threw an exception.</exception>
        /// <remarks>
        /// <para>Each group is processed as a separate task in a CLR thread pool.</para>
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static void GroupForEach<TSource, TKey>([NotNull] IEnumerable<TSource> source,
            [NotNull] Func<TSource, TKey> keySelector, [NotNull] Action<TKey, IEnumerable<TSource>> groupBody)
        {
            Contract.Requires<ArgumentNullException>(source != null, "source");
            Contract.Requires<ArgumentNullException>(keySelector != null, "keySelector");
            Contract.Requires<ArgumentNullException>(groupBody != null, "groupBody");
            // Keys are compared with the default equality comparer of TKey.
            GroupForEach(source, keySelector, groupBody, EqualityComparer<TKey>.Default);
        }


        /// <summary>
        /// Groups the elements of a sequence according to a key selector function
        /// and handles each group by performing a specified delegate.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source"/>.</typeparam>
        /// <typeparam name="TKey">The type of the key returned by <paramref name="keySelector"/>.</typeparam>
        /// <param name="source">The <see cref="System.Collections.Generic.IEnumerable{TSource}"/> whose
        /// elements will be grouped. Required.</param>
        /// <param name="keySelector">A function to extract the key for each element. Required.</param>
        /// <param name="groupBody">The action to call for each group of <paramref name="source"/>. Required.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IEqualityComparer{T}"/>
        /// to compare keys. Required.</param>
        /// <exception cref="System.ArgumentNullException"><para><paramref name="source"/> is <see langword="null"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="keySelector"/> is <see langword="null"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="groupBody"/> is <see langword="null"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="comparer"/> is <see langword="null"/>.</para>
        /// </exception>
        /// <exception cref="System.AggregateException">An element of <paramref name="source"/> threw an exception.</exception>
        /// <remarks>
        /// <para>Each group is processed as a separate task in a CLR thread pool.</para>
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static void GroupForEach<TSource, TKey>([NotNull] IEnumerable<TSource> source,
            [NotNull] Func<TSource, TKey> keySelector, [NotNull] Action<TKey, IEnumerable<TSource>> groupBody,
            [NotNull] IEqualityComparer<TKey> comparer)
        {
            Contract.Requires<ArgumentNullException>(source != null, "source");
            Contract.Requires<ArgumentNullException>(keySelector != null, "keySelector");
            Contract.Requires<ArgumentNullException>(groupBody != null, "groupBody");
            Contract.Requires<ArgumentNullException>(comparer != null, "comparer");
            // The source is materialized once, because group bodies index into it concurrently and
            // lazily long after grouping.
            TSource[] sourceArray = source.ToArray();
            // An empty source returns before any grouping, so the dictionary below always has at
            // least one group.
            if (sourceArray.Length == 0)
                return;
            var groupDictionary = MakeGroupDictionary(sourceArray, keySelector, comparer);
            Contract.Assume(groupDictionary.Count != 0);
            // Each group becomes one pool action, so the number of parallel operations equals the
            // number of distinct keys, not the number of elements.
            Perform(groupDictionary.Select(pair => (Action)(() =>
            {
                List<int> indexList = pair.Value;
                Contract.Assert(indexList != null);
                TKey key = pair.Key;
                IEnumerable<TSource> groupSource = indexList.Select(j => sourceArray[j]);
                groupBody(key, groupSource);
            })));
        }

        /// <summary>
        /// Groups the elements of the <paramref name="source"/> sequence and converts each group
        /// to a corresponding result array by performing a specified transform function on each group.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source"/>.</typeparam>
        /// <typeparam name="TKey">The type of the key returned by <paramref name="keySelector"/>.</typeparam>
        /// <typeparam name="TResult">The type of the elements of the result array value
        /// returned by <paramref name="groupResultSelector"/>.</typeparam>
        /// <param name="source">The <see cref="System.Collections.Generic.IEnumerable{TSource}"/> whose
        /// elements will be grouped. Required.</param>
        /// <param name="keySelector">A function to extract the key for each element. Required.</param>
        /// <param name="groupResultSelector">A function that translates each group into an array of result elements.
        /// Required.</param>
        /// <returns>
        /// An array having the same number of elements as the number of elements in <paramref name="source"/>,
        /// sorted in the same order as the elements in <paramref name="source"/>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="source"/> is <see langword="null"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="keySelector"/> is <see langword="null"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="groupResultSelector"/> is <see langword="null"/>.</para>
        /// </exception>
        /// <remarks>
        /// <para>Each group is processed as a separate task in a CLR thread pool.</para>
        /// </remarks>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static TResult[] GroupSelect<TSource, TKey, TResult>([NotNull] IEnumerable<TSource> source,
            [NotNull] Func<TSource, TKey> keySelector, [NotNull] Func<TKey, IEnumerable<TSource>, TResult[]> groupResultSelector)
        {
            Contract.Requires<ArgumentNullException>(source != null, "source");
            Contract.Requires<ArgumentNullException>(keySelector != null, "keySelector");
            Contract.Requires<ArgumentNullException>(groupResultSelector != null, "groupResultSelector");
            Contract.Ensures(Contract.Result<TResult[]>() != null);
            // Keys are compared with the default equality comparer of TKey.
            return GroupSelect(source, keySelector, groupResultSelector, EqualityComparer<TKey>.Default);
        }

        /// <summary>
        /// Groups the elements of the <paramref name="source"/> sequence and converts each group
        /// to a corresponding result array by performing a specified transform function on each group.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source"/>.</typeparam>
        /// <typeparam name="TKey">The type of the key returned by <paramref name="keySelector"/>.</typeparam>
        /// <typeparam name="TResult">The type of the elements of the result array value
        /// returned by <paramref name="groupResultSelector"/>.</typeparam>
        /// <param name="source">The <see cref="System.Collections.Generic.IEnumerable{TSource}"/> whose
        /// elements will be grouped. Required.</param>
        /// <param name="keySelector">A function to extract the key for each element. Required.</param>
        /// <param name="groupResultSelector">A function that translates each group into an array of result elements.
        /// Required.</param>
        /// <param name="comparer">An <see cref="System.Collections.Generic.IEqualityComparer{T}"/>
        /// to compare keys. Required.</param>
        /// <returns>
        /// An array having the same number of elements as the number of elements in <paramref name="source"/>,
        /// sorted in the same order as the elements in <paramref name="source"/>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="source"/> is <see langword="null"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="keySelector"/> is <see langword="null"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="groupResultSelector"/> is <see langword="null"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="comparer"/> is <see langword="null"/>.</para>
        /// </exception>
        /// <remarks>
        /// <para>Each group is processed as a separate task in a CLR thread pool.</para>
        /// </remarks>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static TResult[] GroupSelect<TSource, TKey, TResult>([NotNull] IEnumerable<TSource> source,
            [NotNull] Func<TSource, TKey> keySelector, [NotNull] Func<TKey, IEnumerable<TSource>, TResult[]> groupResultSelector,
            [NotNull] IEqualityComparer<TKey> comparer)
        {
            Contract.Requires<ArgumentNullException>(source != null, "source");
            Contract.Requires<ArgumentNullException>(keySelector != null, "keySelector");
            Contract.Requires<ArgumentNullException>(groupResultSelector != null, "groupResultSelector");
            Contract.Requires<ArgumentNullException>(comparer != null, "comparer");
            Contract.Ensures(Contract.Result<TResult[]>() != null);
            // The source is materialized once, because the group selectors read it by index while
            // running in parallel.
            TSource[] sourceArray = source.ToArray();
            int n = sourceArray.Length;
            // An empty source yields a new empty array without calling the selector.
            if (n == 0)
                return new TResult[0];
            var groupDictionary = MakeGroupDictionary(sourceArray, keySelector, comparer);
            Contract.Assume(groupDictionary.Count != 0);
            // The result has one slot per source element. Groups fill their own slots in parallel,
            // and the array is returned only after Perform has waited for all of them.
            TResult[] resultArray = new TResult[n];
            Perform(groupDictionary.Select(pair => (Action)(() =>
            {
                List<int> indexList = pair.Value;
                Contract.Assert(indexList != null);
                TKey key = pair.Key;
                // The group sequence is a lazy projection over sourceArray. It is re-evaluated on
                // each enumeration and always yields elements in their original input order.
                IEnumerable<TSource> groupSource = indexList.Select(j => sourceArray[j]);
                TResult[] resultGroup = groupResultSelector(key, groupSource);
                Contract.Assert(resultGroup != null, "resultGroup != null");
                int j1 = 0;
                // indexList is in ascending input order, so the k-th result of the group goes back
                // to the position of the k-th element of the group.
                foreach (int j in indexList)
                {
                    // Each group writes only the slots of its own indices, and every index belongs
                    // to exactly one group, so the parallel writes to resultArray never overlap
                    // and need no lock. The group's result array is read by position, so it must
                    // hold at least as many elements as the group. For example, with source [a, b,
                    // c, d] and keys [x, y, x, y], group x has indices [0, 2], and its results
                    // [r0, r2] land in slots 0 and 2.
                    resultArray[j] = resultGroup[j1];
                    j1++;
                }
            })));
            return resultArray;
        }

        /// <summary>
        /// Executes each of a sequence of actions, potentially in parallel. Blocks until all operations complete.
        /// </summary>
        /// <param name="actions">An <see cref="System.Collections.Generic.IEnumerable{Action}"/>
        /// that contains the actions to be executed. Required.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="actions"/> is <see langword="null"/>.</para>
        /// </exception>
        /// <remarks>
        /// <para>Each action is performed as a separate task in a CLR thread pool.</para>
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static void Perform([NotNull] IEnumerable<System.Action> actions)
        {
            Contract.Requires<ArgumentNullException>(actions != null, "actions");
            Action[] actionArray = actions.ToArray();
            int n = actionArray.Length;
            if (n == 0)
            {
                return;
            }
            // A single action runs directly on the caller's thread. Its exception propagates
            // unchanged instead of being collected into the list.
            if (n == 1)
            {
                Action action = actionArray[0];
                Contract.Assume(action != null);
                action();
                return;
            }
            IAsyncResult[] asyncResultArray = new IAsyncResult[n];
            for (int i = 0; i < n; i++)
            {
                Action action = actionArray[i];
                Contract.Assume(action != null);
                // Delegate BeginInvoke queues the action on the CLR thread pool and returns at
                // once, so all actions are started before any is awaited.
                IAsyncResult asyncResult = action.BeginInvoke(null, null);
                asyncResultArray[i] = asyncResult;
            }
            // The list is created only on the first failure, so the common all-success path
            // allocates nothing.
            List<Exception> exceptionList = null; //checked against null later
            // Every action is awaited in start order, even after one fails, so no action is still
            // running when the method returns or throws. EndInvoke rethrows the exception the
            // action raised.
            for (int i = 0; i < n; i++)
            {
                Action action = actionArray[i];
                Contract.Assume(action != null, "action != null");
                try
                {
                    action.EndInvoke(asyncResultArray[i]);
                }
                catch(Exception exception)
                {
                    if (exceptionList == null)
                    {
                        exceptionList = new List<Exception>();
                    }
                    exceptionList.Add(exception);
                }
            }
            if (exceptionList != null)
            {
                // This is reached only when at least one action failed, and all failures from this
                // call are passed in together.
                ExceptionUtilities.CheckExceptions(exceptionList);
            }
        }

        /// <summary>
        /// Applies the <paramref name="selector"/> to the elements of the <paramref name="source"/>, potentially in parallel,
        /// and returns an array of the results.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source"/>.</typeparam>
        /// <typeparam name="TResult">The return type of the <paramref name="selector"/> delegate.</typeparam>
        /// <param name="source">The sequence whose elements the selector delegate will be applied to. Required.</param>
        /// <param name="selector">The delegate that will applied to the elements of <paramref name="source"/>. Required.</param>
        /// <returns>
        /// An array where each entry is the result of applying the <paramref name="selector"/> to the corresponding
        /// element of the <paramref name="source"/>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="source"/> is <see langword="null"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="selector"/> is <see langword="null"/>.</para>
        /// </exception>
        /// <remarks>
        /// <para>Each selector operation is represented by a separate task in a CLR thread pool.</para>
        /// </remarks>
        [NotNull]
        public static TResult[] Select<TSource, TResult>([NotNull] IEnumerable<TSource> source,
            [NotNull] Func<TSource, TResult> selector)
        {
            Contract.Requires<ArgumentNullException>(source != null, "source");
            Contract.Requires<ArgumentNullException>(selector != null, "selector");
            Contract.Ensures(Contract.Result<TResult[]>() != null);
            // The source is materialized once, so it is enumerated a single time and indices stay
            // stable while actions run.
            TSource[] sourceArray = source.ToArray();
            int n = sourceArray.Length;
            if (n == 0)
                return new TResult[0];
            TResult[] resultArray = new TResult[n];
            // The indexed Select overload gives each closure its own index i, so each action
            // writes a distinct slot and the results keep input order no matter which finishes
            // first.
            Perform(sourceArray.Select((element, i) => (Action)(() => { resultArray[i] = selector(sourceArray[i]); })));
            return resultArray;
        }

        /// <summary>
        /// Executes related asynchronous operations, potentially in parallel, and blocks until the first one
        /// passes the predicate test; then, that result is returned and the remaining asynchronous operations
        /// are potentially canceled.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source"/>.</typeparam>
        /// <typeparam name="TResult">The return type of the <paramref name="selector"/> delegate.</typeparam>
        /// <param name="source">The sequence whose elements the <paramref name="selector"/> will be applied to. Required.</param>
        /// <param name="selector">The delegate that will applied to the elements of <paramref name="source"/>. Required.</param>
        /// <param name="predicate">A predicate delegate to test the results against. Required.</param>
        /// <returns>
        /// The first result the predicate passes. If no result passes the predicate, non-determined result of the
        /// invocation of the <paramref name="selector"/> is returned.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="source"/> is <see langword="null"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="selector"/> is <see langword="null"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="predicate"/> is <see langword="null"/>.</para>
        /// </exception>
        /// <exception cref="System.AggregateException">An element of <paramref name="source"/> threw an exception.</exception>
        /// <remarks>
        /// <para>Each selector operation is represented by a separate task in a CLR thread pool.</para>
        /// </remarks>
        [CanBeNull]
        public static TResult That<TSource, TResult>([NotNull] IEnumerable<TSource> source,
            [NotNull] Func<TSource, TResult> selector, [NotNull] Func<TResult, bool> predicate)
        {
            Contract.Requires<ArgumentNullException>(source != null, "source");
            Contract.Requires<ArgumentNullException>(selector != null, "selector");
            Contract.Requires<ArgumentNullException>(predicate != null, "predicate");
            // A delay of zero means no element is awaited while the operations are being started.
            // All results are then examined only after every operation has been started.
            return That(source, selector, predicate, 0);
        }

        /// <summary>
        /// Executes related asynchronous operations, potentially in parallel, and blocks until the first one
        /// passes the predicate test; then, that result is returned and the remaining asynchronous operations
        /// are potentially canceled.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source"/>.</typeparam>
        /// <typeparam name="TResult">The return type of the <paramref name="selector"/> delegate.</typeparam>
        /// <param name="source">The sequence whose elements the <paramref name="selector"/> will be applied to. Required.</param>
        /// <param name="selector">The delegate that will applied to the elements of <paramref name="source"/>. Required.</param>
        /// <param name="predicate">A predicate delegate to test the results against. Required.</param>
        /// <param name="millisecondsDelay">The number of milliseconds to wait for non-determined predicate tests in parallel.
        /// A positive number means do not wait longer and return the result unconditionally.
        /// Zero means not to wait at all and return the result unconditionally.
        /// A negative number means wait forever.</param>
        /// <returns>
        /// The first result the predicate passes within <paramref name="millisecondsDelay"/>.
        /// If no operation passes the predicate, non-determined result of the invocation of
        /// the <paramref name="selector"/> is returned.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="source"/> is <see langword="null"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="selector"/> is <see langword="null"/>.</para>
        /// <para>- or -</para>
        /// <para><paramref name="predicate"/> is <see langword="null"/>.</para>
        /// </exception>
        /// <exception cref="System.AggregateException">An element of <paramref name="source"/> threw an exception.</exception>
        /// <remarks>
        /// <para>Each selector operation is represented by a separate task in a CLR thread pool.</para>
        /// </remarks>
        [CanBeNull]
        [ContractVerification(false)]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static TResult That<TSource, TResult>([NotNull] IEnumerable<TSource> source,
            [NotNull] Func<TSource, TResult> selector, [NotNull] Func<TResult, bool> predicate, int millisecondsDelay)
        {
            Contract.Requires<ArgumentNullException>(source != null, "source");
            // The source is enumerated several times: by Count, by Skip/Any, by First, and by the
            // loop in UnoptimizedThat. It must therefore yield the same elements each time.
            Contract.Requires(source.Count() > -1);
            Contract.Requires<ArgumentNullException>(selector != null, "selector");
            Contract.Requires<ArgumentNullException>(predicate != null, "predicate");
            // Skip(1).Any() is false for both one element and zero elements. With one element, the
            // selector runs on the caller's thread and its result is returned without the
            // predicate being applied. With zero elements, First throws InvalidOperationException.
            if (!source.Skip(1).Any()) //optimization for single element
            {
                TSource element = source.First();
                TResult resultByElement = selector(element);
                return resultByElement;
            }
            return UnoptimizedThat(source, selector, predicate, millisecondsDelay);
        }

        /// <summary>
        /// Makes the group dictionary.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="sourceList"/>.</typeparam>
        /// <typeparam name="TKey">The type of the key.</typeparam>
        /// <param name="sourceList">The source list. Required.</param>
        /// <param name="keySelector">The key selector. Required.</param>
        /// <param name="comparer">The comparer. Required.</param>
        [NotNull]
        private static Dictionary<TKey, List<int>> MakeGroupDictionary<TSource, TKey>([NotNull] IList<TSource> sourceList,
            [NotNull] Func<TSource, TKey> keySelector, [NotNull] IEqualityComparer<TKey> comparer)
        {
            Contract.Requires<ArgumentNullException>(sourceList != null, "sourceList");
            Contract.Requires<ArgumentNullException>(keySelector != null, "keySelector");
            Contract.Requires<ArgumentNullException>(comparer != null, "comparer");
            Contract.Ensures(Contract.Result<Dictionary<TKey, List<int>>>() != null);
            int n = sourceList.Count;
            // The element count is an upper bound on the number of groups, so the dictionary never
            // needs to grow.
            Dictionary<TKey, List<int>> dictionary = new Dictionary<TKey, List<int>>(n, comparer);
            for (int i = 0; i < n; i++)
            {
                TKey key = keySelector(sourceList[i]);
                // Dictionary rejects null keys, so the key selector must not return null for any
                // element.
                Contract.Assume(key != null, "key != null");
                List<int> list;
                // The first occurrence of a key creates its list. Later elements with an equal
                // key, as decided by the comparer, are appended to it.
                if (!dictionary.TryGetValue(key, out list))
                {
                    list = new List<int>();
                    dictionary[key] = list;
                }
                Contract.Assert(list != null, "list != null");
                // Indices are added in ascending order, so each group's list preserves input
                // order.
                list.Add(i);
            }
            return dictionary;
        }

        [CanBeNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Unoptimized")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private static TResult UnoptimizedThat<TSource, TResult>([NotNull] IEnumerable<TSource> source,
            [NotNull] Func<TSource, TResult> selector, [NotNull] Func<TResult, bool> predicate, int millisecondsDelay)
        {
            Contract.Requires<ArgumentNullException>(source != null, "source");
            Contract.Requires(source.Count() > -1);
            Contract.Requires<ArgumentNullException>(selector != null, "selector");
            Contract.Requires<ArgumentNullException>(predicate != null, "predicate");
            // Every selector writes under its own index, so a concurrent dictionary lets results
            // arrive from pool threads in any order.
            ConcurrentDictionary<int, TResult> resultDictionary = new ConcurrentDictionary<int, TResult>();
            // A selector that throws stores its exception under its own index instead of a result.
            ConcurrentDictionary<int, Exception> exceptionDictionary = new ConcurrentDictionary<int, Exception>();
            // Handles are compared by reference, so each started operation counts as a distinct
            // entry even if its handle type overrides equality.
            HashSet<WaitHandle> waitHandleSet = new HashSet<WaitHandle>(ReferenceEqualityComparer<WaitHandle>.Default);
            List<WaitHandle> waitHandleList = new List<WaitHandle>();
            int n = 0;
            foreach (TSource element in source)
            {
                int i = n;
                WaitHandle waitHandle =
                    ((Action)(() => { try { resultDictionary[i] = selector(element); } catch (Exception exception) { exceptionDictionary[i] = exception; } })).BeginInvoke(null, null).AsyncWaitHandle;
                Contract.Assert(waitHandle != null, "waitHandle != null");
                waitHandleList.Add(waitHandle);
                Contract.Assume(!waitHandleSet.Contains(waitHandle), "!waitHandleSet.Contains(waitHandle)");
                waitHandleSet.Add(waitHandle);
                // A delay of zero skips this wait, so every element is only started here. A
                // negative delay waits without limit, so the elements run one after another. A
                // positive delay waits up to that many milliseconds per element before the next
                // element starts.
                if ((millisecondsDelay != 0) && waitHandle.WaitOne(millisecondsDelay))
                {
                    // At this point n still equals i, so this reads the result of the element just
                    // started. The signaled handle means its selector has completed and stored the
                    // value.
                    Exception failure;
                    if (exceptionDictionary.TryGetValue(n, out failure))
                        throw new AggregateException(failure);
                    TResult tryResult = resultDictionary[n];
                    if (predicate(tryResult))
                    {
                        return tryResult;
                    }
                }
                n++;
            }
            // The method is entered only with two or more elements, so at least one operation has
            // been started here.
            Contract.Assume(waitHandleSet.Count != 0, "waitHandleSet.Count != 0");
            Contract.Assume(waitHandleList.Any(), "waitHandleList.Any()");
            while (waitHandleSet.Count != 0)
            {
                // A fresh snapshot is taken on each pass, because the set shrinks as non-passing
                // results are discarded. WaitAny accepts at most 64 handles, so at most that many
                // are waited on at a time.
                WaitHandle[] waitHandleArray = waitHandleSet.Take(64).ToArray();
                Contract.Assume(waitHandleArray.Length != 0, "waitHandleArray.Length != 0");
                // WaitAny blocks until one of the remaining handles is signaled and returns its
                // position in this snapshot array, not its position in the source.
                int waitHandleIndex = WaitHandle.WaitAny(waitHandleArray);
                Contract.Assert(0 <= waitHandleIndex);
                Contract.Assert(waitHandleIndex < waitHandleArray.Length);
                WaitHandle waitHandle = waitHandleArray[waitHandleIndex];
                Contract.Assume(waitHandle != null, "waitHandle != null");
                // The handle is mapped back to its element index through the insertion-ordered
                // list, because the set does not keep the start order.
                int i = waitHandleList.IndexOf(waitHandle);
                Contract.Assume(i >= 0, "i >= 0");
                Contract.Assert(i < waitHandleList.Count);
                Exception failure;
                if (exceptionDictionary.TryGetValue(i, out failure))
                    throw new AggregateException(failure);
                var result = resultDictionary[i];
                if (predicate(result))
                {
                    Contract.Assert(predicate(result), "predicate(result)");
                    return result;
                }
                // A signaled handle stays signaled, so it must leave the set. Otherwise WaitAny
                // would return it again and the loop would never end.
                waitHandleSet.RemoveExisting(waitHandle);
            }
            //none of the results passed the test
            Contract.Assume(resultDictionary.Any(), "resultDictionary.Any()");
            // This is reached only when no result passed the predicate. ConcurrentDictionary has
            // no defined order, so which result is returned is not determined.
            KeyValuePair<int, TResult> firstPair = resultDictionary.First();
            TResult firstResult = firstPair.Value;
            Contract.Assert(!predicate(firstResult), "!predicate(firstResult)");
            return firstResult;
        }
    }
}
