using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using BriviNex.BaseLib.Diagnostics.Contracts;

using SysDiagnostics = System.Diagnostics;
using Linq = System.Linq;
using InteropServices = System.Runtime.InteropServices;
using Threading = System.Threading;
using Tasks = System.Threading.Tasks;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Manages concurrency in a way that always tries to make as many execution threads available
    /// as reasonable or requested.
    /// </summary>
    [InteropServices.ComVisible(false)]
    public static class FullyParallel
    {
        /// <summary>
        /// Applies the given action to each element of the source.
        /// </summary>
        /// <param name="source">
        /// Source that is being enumerated.
        /// </param>
        /// <param name="body">
        /// Delegate to be performed.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static void ForEach<TSource>([JetBrains.Annotations.NotNull] IEnumerable<TSource> source,
            [JetBrains.Annotations.NotNull] Action<TSource> body)
        {
            // This code is loosely based on TPLHelpers.WhenAll method provided by Microsoft, but
            // does not use joins.

            ContractUtils.RequiresNotNull(source, "source");
            ContractUtils.RequiresNotNull(body, "body");

            // The projection is lazy: no element is read and no body runs until Perform enumerates
            // the sequence, and each element gets its own closure.
            IEnumerable<Action> enumerableOfActions =
                Linq.Enumerable.Select(source, (element) => (Action)delegate { body(element); });

            // Exceptions thrown by the body are swallowed inside Perform, so a failing element
            // does not stop the others and the caller is never told about it.
            Perform(enumerableOfActions);
        }

        /// <summary>
        /// Groups the elements of a sequence according to a specified key selector function and
        /// applies the specified <see cref="Action{TKey, TValue}"/> to each group.
        /// </summary>
        /// <param name="source">
        /// Source that is being enumerated.
        /// </param>
        /// <param name="keySelector">
        /// A function to extract the key for each element.
        /// </param>
        /// <param name="groupBody">
        /// The action to perform on each group. The first argument of each group is the key 
        /// for the group. The second argument is all the elements in the group. 
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static void GroupForEach<TSource, TKey>([JetBrains.Annotations.NotNull] IEnumerable<TSource> source,
            [JetBrains.Annotations.NotNull] Func<TSource, TKey> keySelector,
            [JetBrains.Annotations.NotNull] Action<TKey, IEnumerable<TSource>> groupBody)
        {
            ContractUtils.RequiresNotNull(source, "source");
            ContractUtils.RequiresNotNull(keySelector, "keySelector");
            ContractUtils.RequiresNotNull(groupBody, "groupBody");

            // The default comparer uses the key type's own Equals and GetHashCode; a null key will
            // make the dictionary Add throw.
            GroupForEach(source, keySelector, groupBody, EqualityComparer<TKey>.Default);
        }

        /// <summary>
        /// Groups the elements of a sequence according to a specified key selector function and
        /// applies the specified <see cref="Action{TKey, TValue}"/> to each group.
        /// </summary>
        /// <param name="source">
        /// Source that is being enumerated.
        /// </param>
        /// <param name="keySelector">
        /// A function to extract the key for each element.
        /// </param>
        /// <param name="groupBody">
        /// The action to perform on each group. The first argument of each group is the key 
        /// for the group. The second argument is all the elements in the group. 
        /// </param>
        /// <param name="comparer">
        /// An <see cref="IEqualityComparer{T}"/> to compare keys. 
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static void GroupForEach<TSource, TKey>([JetBrains.Annotations.NotNull] IEnumerable<TSource> source,
            [JetBrains.Annotations.NotNull] Func<TSource, TKey> keySelector,
            [JetBrains.Annotations.NotNull] Action<TKey, IEnumerable<TSource>> groupBody,
            [JetBrains.Annotations.NotNull] IEqualityComparer<TKey> comparer)
        {
            ContractUtils.RequiresNotNull(source, "source");
            ContractUtils.RequiresNotNull(keySelector, "keySelector");
            ContractUtils.RequiresNotNull(groupBody, "groupBody");
            ContractUtils.RequiresNotNull(comparer, "comparer");

            // The source is copied into an array so that it is enumerated only once and group
            // members can be looked up by index from several threads.
            TSource[] sourceArray = new List<TSource>(source).ToArray();
            // Each group keeps the indexes of its elements in source order, so every group body
            // sees its elements in the order they had in the source.
            var groupDictionary = MakeGroupDictionary(sourceArray, keySelector, comparer);

            // There is one action per distinct key; with an empty source there are no groups and
            // no body is called.
            IEnumerable<Action> enumerableOfActions1 = Linq.Enumerable.Select(groupDictionary, (pair) =>
            {
                return (Action)delegate
                {
                    // This is a lazy view over the shared array and must not be cached beyond the
                    // call, since reading it later still indexes into the captured array.
                    var enumerableOfElements = Linq.Enumerable.Select(pair.Value, (j) => sourceArray[j]);
                    groupBody(pair.Key, enumerableOfElements);
                };
            });

            // Groups run concurrently and in no fixed order, and an exception in one group body is
            // swallowed without stopping the rest.
            Perform(enumerableOfActions1);
        }

        /// <summary>
        /// Groups the elements of a sequence according to a specified key selector function and
        /// applies the specified function to each group.
        /// </summary>
        /// <param name="source">
        /// Source that is being enumerated.
        /// </param>
        /// <param name="keySelector">
        /// A function to extract the key for each element.
        /// </param>
        /// <param name="groupResultSelector">
        /// The selector function specifying the result values for a given group via an
        /// array of values.
        /// </param>
        /// <typeparam name="TResult">
        /// The type of the result elements.
        /// </typeparam>
        /// <returns>
        /// Array of results obtained as a collation of the results of the selector functions
        /// over individual groups.
        /// </returns>
        [JetBrains.Annotations.NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static TResult[] GroupSelect<TSource, TKey, TResult>([JetBrains.Annotations.NotNull] IEnumerable<TSource> source,
            [JetBrains.Annotations.NotNull] Func<TSource, TKey> keySelector,
             [JetBrains.Annotations.NotNull] Func<TKey, IEnumerable<TSource>, TResult[]> groupResultSelector)
        {
            ContractUtils.RequiresNotNull(source, "source");
            ContractUtils.RequiresNotNull(keySelector, "keySelector");
            ContractUtils.RequiresNotNull(groupResultSelector, "groupResultSelector");
            ContractUtils.EnsuresNotNullResult<TResult[]>();

            // The overload with no comparer uses the key type's default equality comparer.
            return GroupSelect(source, keySelector, groupResultSelector, EqualityComparer<TKey>.Default);
        }

        /// <summary>
        /// Groups the elements of a sequence according to a specified key selector function and
        /// applies the specified function to each group.
        /// </summary>
        /// <param name="source">
        /// Source that is being enumerated.
        /// </param>
        /// <param name="keySelector">
        /// A function to extract the key for each element.
        /// </param>
        /// <param name="groupResultSelector">
        /// The selector function specifying the result values for a given group via an
        /// array of values.
        /// </param>
        /// <param name="comparer">
        /// An <see cref="IEqualityComparer{T}"/> to compare keys. 
        /// </param>
        /// <typeparam name="TResult">
        /// The type of the result elements.
        /// </typeparam>
        /// <returns>
        /// Array of results obtained as a collation of the results of the selector functions
        /// over individual groups.
        /// </returns>
        [JetBrains.Annotations.NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static TResult[] GroupSelect<TSource, TKey, TResult>([JetBrains.Annotations.NotNull] IEnumerable<TSource> source,
            [JetBrains.Annotations.NotNull] Func<TSource, TKey> keySelector,
            [JetBrains.Annotations.NotNull] Func<TKey, IEnumerable<TSource>, TResult[]> groupResultSelector,
            [JetBrains.Annotations.NotNull] IEqualityComparer<TKey> comparer)
        {
            ContractUtils.RequiresNotNull(source, "source");
            ContractUtils.RequiresNotNull(keySelector, "keySelector");
            ContractUtils.RequiresNotNull(groupResultSelector, "groupResultSelector");
            ContractUtils.RequiresNotNull(comparer, "comparer");
            ContractUtils.EnsuresNotNullResult<TResult[]>();

            // The source is copied once; the result array is indexed by position in this copy.
            TSource[] sourceArray = new List<TSource>(source).ToArray();
            var groupDictionary = MakeGroupDictionary(sourceArray, keySelector, comparer);

            // The result has exactly one slot per source element, not per group, so results line
            // up with source positions; for a source of length 5 the result has length 5.
            TResult[] resultArray = new TResult[sourceArray.Length];

            IEnumerable<Action> enumerableOfActions = Linq.Enumerable.Select(groupDictionary, (pair) =>
            {
                return (Action)delegate
                {
                    var enumerableOfElements = Linq.Enumerable.Select(pair.Value, (j) => sourceArray[j]);
                    // The selector must return at least as many results as the group has elements;
                    // a shorter array throws IndexOutOfRange, and that is swallowed by Perform,
                    // leaving the slots of that group at default.
                    TResult[] groupResultArray = groupResultSelector(pair.Key, enumerableOfElements);
                    for (int k = 0; k < pair.Value.Count; k++)
                    {
                        // The k-th result of a group goes back to the source position of the k-th
                        // member. Example: members at indexes 1 and 4 receive results 0 and 1.
                        // Groups write to disjoint slots, so no lock is needed.
                        resultArray[pair.Value[k]] = groupResultArray[k];
                    }
                };
            });

            // Slots of a group whose selector threw keep their default value, because Perform
            // swallows the failure.
            Perform(enumerableOfActions);
            return resultArray;
        }

        /// <summary>
        /// Concurrently performs the specified collection of actions, that is, does not wait until
        /// one action completes before it starts processing the next.
        /// </summary>
        /// <param name="actions">
        /// Collection to perform.
        /// </param>
        /// <remarks>
        /// <para>
        /// Exceptions from the individual delegates are ignored and not thrown upwards;
        /// success of the actions should not depend on the order in which they are performed.
        /// This implies that you should only use <see cref="Perform"/> when you can guarantee
        /// that you will be able to deal somehow with the state when some of the delegates may
        /// not execute.
        /// </para>
        /// <para>
        /// Initializations often have this characteristic, where there may be dependencies,
        /// but these dependencies occur only during the actual run, which may not be same in
        /// every run. But for initializations, there are frequently several such parallel actions
        /// in independent modules that need to run for the module to work, but the delegates
        /// are somehow indifferent about the order and retry whatever they need to retry. So in the
        /// end the result is loose coupling between the actions and loose coupling between
        /// the modules - exactly what we'd want.
        /// </para>
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static void Perform([JetBrains.Annotations.NotNull] IEnumerable<Action> actions)
        {
            // Parallel.ForEach blocks until every action has either finished or thrown, so on
            // return no action is still running.
            ContractUtils.RequiresNotNull(actions, "actions");
            
            Tasks.Parallel.ForEach(actions, (action) =>
                {
                    try
                    {
                        // Every exception is caught per action so that one failure does not cancel
                        // the loop or raise an AggregateException; the cost is that failures are
                        // silent.
                        action();
                    }
                    catch (Exception)
                    {
                        // Exceptions are ignored.
                    }
                });
        }

        /// <summary>
        /// Projects each element of a sequence to a new form by incorporating the element's index,
        /// and returns the resulting sequence as an array.
        /// </summary>
        /// <param name="source">
        /// Source that is being enumerated.
        /// </param>
        /// <param name="selector">
        /// Selector that transforms each item into a new form.
        /// </param>
        /// <typeparam name="TResult">
        /// Type of the array elements.
        /// </typeparam>
        /// <returns>
        /// Array of selected results.
        /// </returns>
        [JetBrains.Annotations.NotNull]
        public static TResult[] Select<TSource, TResult>([JetBrains.Annotations.NotNull] IEnumerable<TSource> source,
            [JetBrains.Annotations.NotNull] Func<TSource, TResult> selector)
        {
            ContractUtils.RequiresNotNull(source, "source");
            ContractUtils.RequiresNotNull(selector, "selector");
            ContractUtils.EnsuresNotNullResult<TResult[]>();

            // The array copy fixes the length and lets each action read its element by index
            // without sharing an enumerator.
            TSource[] sourceArray = new List<TSource>(source).ToArray();
            TResult[] resultArray = new TResult[sourceArray.Length];

            // This code is loosely based on TPLHelpers.WhenAll method provided by Microsoft, but
            // does not use joins.

            IEnumerable<Action> enumerableOfActions =
                Linq.Enumerable.Select(sourceArray, (element, i) =>
                    (Action)delegate { resultArray[i] = selector(sourceArray[i]); });

            // Each action writes only its own slot i, so the concurrent writes need no locking; a
            // slot whose selector threw keeps its default value.
            Perform(enumerableOfActions);

            return resultArray;
        }

        /// <summary>
        /// Applies parallel <see cref="Select{TSource,TResult}(System.Collections.Generic.IEnumerable{TSource},System.Func{TSource,TResult})"/>
        /// method and tests whether any of the results satisfies the given <paramref name="predicate"/>.
        /// If so, the first such result is returned; if not, <see langword="null"/> is returned.
        /// </summary>
        /// <typeparam name="TSource">
        /// Type of the elements of the provided <paramref name="source"/>.
        /// </typeparam>
        /// <typeparam name="TResult">
        /// Result of the <paramref name="selector"/>.
        /// </typeparam>
        /// <param name="source">
        /// Source that is being enumerated.
        /// </param>
        /// <param name="selector">
        /// Selector that transforms each item into a new form.
        /// </param>
        /// <param name="predicate">
        /// Predicate that the result has to satisfy.
        /// </param>
        /// <returns>
        /// The first result satisfying the <paramref name="predicate"/>; <see langword="null"/>
        /// if none of the results satisfy the predicate.
        /// </returns>
        [JetBrains.Annotations.CanBeNull]
        public static TResult That<TSource, TResult>([JetBrains.Annotations.NotNull] IEnumerable<TSource> source,
            [JetBrains.Annotations.NotNull] Func<TSource, TResult> selector,
            [JetBrains.Annotations.NotNull] Func<TResult, bool> predicate)
        {
            ContractUtils.RequiresNotNull(source, "source");
            // The source must have at least one element. The null short-circuit avoids calling Any
            // on null, and Any enumerates the start of the source once more.
            SysDiagnostics.Contracts.Contract.Requires<ArgumentException>((source == null) || Linq.Enumerable.Any(source));
            ContractUtils.RequiresNotNull(selector, "selector");
            ContractUtils.RequiresNotNull(predicate, "predicate");

            // The method always returns the default of TResult and never calls the selector or the
            // predicate.
            TResult result = default(TResult);
            return result;
        }

        /// <summary>
        /// Applies parallel <see cref="Select{TSource,TResult}(System.Collections.Generic.IEnumerable{TSource},System.Func{TSource,TResult})"/>
        /// method and tests whether any of the results satisfies the given <paramref name="predicate"/>.
        /// If so, the first such result is returned; if not, <see langword="null"/> is returned.
        /// </summary>
        /// <typeparam name="TSource">
        /// Type of the elements of the provided <paramref name="source"/>.
        /// </typeparam>
        /// <typeparam name="TResult">
        /// Result of the <paramref name="selector"/>.
        /// </typeparam>
        /// <param name="source">
        /// Source that is being enumerated.
        /// </param>
        /// <param name="selector">
        /// Selector that transforms each item into a new form.
        /// </param>
        /// <param name="predicate">
        /// Predicate that the result has to satisfy.
        /// </param>
        /// <param name="millisecondsDelay">
        /// The number of milliseconds to wait before completing the returned task,
        /// or <see cref="Threading.Timeout.Infinite"/> (-1) to wait indefinitely.
        /// </param>
        /// <returns>
        /// The first result satisfying the <paramref name="predicate"/>; <see langword="null"/>
        /// if none of the results satisfy the predicate, or if the operation did not complete within
        /// the given <paramref name="millisecondsDelay"/>.
        /// </returns>
        [JetBrains.Annotations.CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static TResult That<TSource, TResult>([JetBrains.Annotations.NotNull] IEnumerable<TSource> source,
            [JetBrains.Annotations.NotNull] Func<TSource, TResult> selector,
            [JetBrains.Annotations.NotNull] Func<TResult, bool> predicate, int millisecondsDelay)
        {
            ContractUtils.RequiresNotNull(source, "source");
            // Same non-empty precondition as the overload with no delay; the delay value itself is
            // not checked.
            SysDiagnostics.Contracts.Contract.Requires<ArgumentException>((source == null) || Linq.Enumerable.Any(source));
            ContractUtils.RequiresNotNull(selector, "selector");
            ContractUtils.RequiresNotNull(predicate, "predicate");

            // The delay is not used, and the result is always the default of TResult.
            TResult result = default(TResult);
            return result;
        }

        /// <summary>
        /// Makes a dictionary of indexes of the elements of the given list, grouped by a key
        /// defined by the given key selector.
        /// </summary>
        /// <param name="sourceList">
        /// The list to use as the basis of the dictionary.
        /// </param>
        /// <param name="keySelector">
        /// A function to extract the key for each element.
        /// </param>
        /// <param name="comparer">
        /// An <see cref="IEqualityComparer{T}"/> to compare keys. 
        /// </param>
        /// <returns>
        /// The resulting dictionary. The keys of the dictionary are the particular group keys,
        /// and the key values are list of indexes of the elements from the source list that
        /// are associated with the particular key.
        /// </returns>
        [JetBrains.Annotations.NotNull]
        private static Dictionary<TKey, List<int>> MakeGroupDictionary<TSource, TKey>([JetBrains.Annotations.NotNull] IList<TSource> sourceList,
            [JetBrains.Annotations.NotNull] Func<TSource, TKey> keySelector,
            [JetBrains.Annotations.NotNull] IEqualityComparer<TKey> comparer)
        {
            ContractUtils.RequiresNotNull(sourceList, "sourceList");
            ContractUtils.RequiresNotNull(keySelector, "keySelector");
            ContractUtils.RequiresNotNull(comparer, "comparer");
            ContractUtils.EnsuresNotNullResult<Dictionary<TKey, List<int>>>();

            // This method could benefit from use of C# iterators, but the patter is so frequent in our code that
            // the method was optimized into simple loop. Note that creating ConcurrentDictionary<TKey, TSource>
            // was tried but turned out to be less efficient.

            // Perform grouping.
            var groupDictionary = new Dictionary<TKey, List<int>>(comparer);
            // A plain sequential loop; the keys are computed on the calling thread, so the key
            // selector does not need to be thread-safe.
            for (int i = 0; i < sourceList.Count; i++)
            {
                var element = sourceList[i];
                TKey key = keySelector(element);

                List<int> list;
                // TryGetValue followed by Add is one lookup for each existing key and two for a
                // new key; this is correct only because this dictionary is local and not shared.
                bool found = groupDictionary.TryGetValue(key, out list);
                if (!found)
                {
                    list = new List<int>();
                    groupDictionary.Add(key, list);
                }
                // Indexes are added in increasing order, so each list is sorted and the group's
                // elements keep source order.
                list.Add(i);
            }
            return groupDictionary;
        }
    }
}
