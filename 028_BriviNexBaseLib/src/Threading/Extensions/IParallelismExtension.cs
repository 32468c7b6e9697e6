using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Threading.Extensions
{
    /// <summary>
    ///   Extension methods for <see cref="IParallelism"/>.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class IParallelismExtension
    {
        //////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///   Applies an action to list of elements with possible multi-threaded execution.
        /// </summary>
        /// <remarks>
        ///   For a single-threaded execution, it is faster to use <see cref="M:System.Linq.Enumerable.Select{TSource,TResult}"/>
        ///   , and then "foreach".
        /// </remarks>
        // ReSharper disable once UnusedMember.Global
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static void ForEach<TSource>([NotNull] this IParallelism parallelism, [NotNull] IEnumerable<TSource> source, [NotNull] Action<TSource> body)
        {
            // Each argument, including the extended parallelism, must be non-null. An empty source
            // still meets these checks. The string argument repeats the parameter's own name, so
            // keep the two in step when renaming.
            ContractUtils.RequiresNotNull(parallelism, "parallelism");
            ContractUtils.RequiresNotNull(source, "source");
            ContractUtils.RequiresNotNull(body, "body");
        }

        //////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///   Applies a function to list of elements with possible multi-threaded execution.
        /// </summary>
        /// <remarks>
        ///   For a single-threaded execution, it is faster to use <see cref="M:System.Linq.Enumerable.GroupBy{TSource,TKey}(System.Collections.Generic.IEnumerable{``0},System.Func{``0,``1})"/>
        ///   , and then "foreach".
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static void GroupForEach<TSource, TKey>([NotNull] this IParallelism parallelism, [NotNull] IEnumerable<TSource> source, [NotNull] Func<TSource, TKey> keySelector, [NotNull] Action<TKey, IEnumerable<TSource>> groupBody)
        {
            // These are the same preconditions as the overload that takes a comparer, without that
            // argument. Keep the two lists in step when changing either.
            ContractUtils.RequiresNotNull(parallelism, "parallelism");
            ContractUtils.RequiresNotNull(source, "source");
            ContractUtils.RequiresNotNull(keySelector, "keySelector");
            ContractUtils.RequiresNotNull(groupBody, "groupBody");
        }

        //////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///   Applies a function to list of elements with possible multi-threaded execution.
        /// </summary>
        /// <remarks>
        ///   For a single-threaded execution, it is faster to use <see cref="M:System.Linq.Enumerable.GroupBy{TSource,TKey}(System.Collections.Generic.IEnumerable{``0},System.Func{``0,``1})"/>
        ///   , and then "foreach".
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static void GroupForEach<TSource, TKey>([NotNull] this IParallelism parallelism, [NotNull] IEnumerable<TSource> source, [NotNull] Func<TSource, TKey> keySelector, [NotNull] Action<TKey, IEnumerable<TSource>> groupBody, [NotNull] IEqualityComparer<TKey> comparer)
        {
            // comparer is checked like the others, so callers must pass one explicitly. A null
            // comparer is rejected here.
            ContractUtils.RequiresNotNull(parallelism, "parallelism");
            ContractUtils.RequiresNotNull(source, "source");
            ContractUtils.RequiresNotNull(keySelector, "keySelector");
            ContractUtils.RequiresNotNull(groupBody, "groupBody");
            ContractUtils.RequiresNotNull(comparer, "comparer");
        }

        //////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///   Applies a function to list of elements with possible multi-threaded execution.
        /// </summary>
        /// <remarks>
        ///   For a single-threaded execution, it is faster to use <see cref="M:System.Linq.Enumerable.GroupBy{TSource,TKey}(System.Collections.Generic.IEnumerable{``0},System.Func{``0,``1})"/>
        ///   , and then "foreach".
        /// </remarks>
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static TResult[] GroupSelect<TSource, TKey, TResult>([NotNull] this IParallelism parallelism, [NotNull] IEnumerable<TSource> source, [NotNull] Func<TSource, TKey> keySelector, [NotNull] Func<TKey, IEnumerable<TSource>, TResult[]> groupResultSelector)
        {
            // Only nullness is required. Nothing here constrains the arrays that
            // groupResultSelector returns per group, or how many groups there are.
            ContractUtils.RequiresNotNull(parallelism, "parallelism");
            ContractUtils.RequiresNotNull(source, "source");
            ContractUtils.RequiresNotNull(keySelector, "keySelector");
            ContractUtils.RequiresNotNull(groupResultSelector, "groupResultSelector");
            // Checkers may assume a non-null array, matching the [NotNull] on the method; an empty
            // array is still allowed. This stays after all argument checks because a Code
            // Contracts contract section lists preconditions before postconditions.
            ContractUtils.EnsuresNotNullResult<TResult[]>();
            return null;
        }

        //////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///   Applies a function to list of elements with possible multi-threaded execution.
        /// </summary>
        /// <remarks>
        ///   For a single-threaded execution, it is faster to use <see cref="M:System.Linq.Enumerable.GroupBy{TSource,TKey}(System.Collections.Generic.IEnumerable{``0},System.Func{``0,``1})"/>
        ///   , and then "foreach".
        /// </remarks>
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static TResult[] GroupSelect<TSource, TKey, TResult>([NotNull] this IParallelism parallelism, [NotNull] IEnumerable<TSource> source, [NotNull] Func<TSource, TKey> keySelector, [NotNull] Func<TKey, IEnumerable<TSource>, TResult[]> groupResultSelector, [NotNull] IEqualityComparer<TKey> comparer)
        {
            // These are the preconditions of the overload above plus a non-null comparer.
            ContractUtils.RequiresNotNull(parallelism, "parallelism");
            ContractUtils.RequiresNotNull(source, "source");
            ContractUtils.RequiresNotNull(keySelector, "keySelector");
            ContractUtils.RequiresNotNull(groupResultSelector, "groupResultSelector");
            ContractUtils.RequiresNotNull(comparer, "comparer");
            ContractUtils.EnsuresNotNullResult<TResult[]>();
            return null;
        }

        //////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///   Applies a function to list of elements with possible multi-threaded execution,
        ///   and returns the resulting list.
        /// </summary>
        /// <remarks>
        ///   For a single-threaded execution, it is faster to use <see cref="M:System.Linq.Enumerable.Select{TSource,TResult}"/>.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [NotNull]
        public static TResult[] Select<TSource, TResult>([NotNull] this IParallelism parallelism, [NotNull] IEnumerable<TSource> source, [NotNull] Func<TSource, TResult> selector)
        {
            // selector must be non-null, but nothing is required of the values it returns.
            ContractUtils.RequiresNotNull(parallelism, "parallelism");
            ContractUtils.RequiresNotNull(source, "source");
            ContractUtils.RequiresNotNull(selector, "selector");
            // The array itself is guaranteed non-null. Its elements may be whatever selector
            // returns, null included.
            ContractUtils.EnsuresNotNullResult<TResult[]>();
            return null;
        }

        //////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///   Executes <see cref="Action"/> asynchronously with possible multi-threaded execution,
        ///   and returns an <see cref="IAsyncResult"/> that represents its status.
        /// </summary>
        /// <remarks>
        ///   For a single-threaded execution, it is faster to use <see cref="Action.BeginInvoke(System.AsyncCallback,object)"/>.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [NotNull]
        public static IAsyncResult Start([NotNull] this IParallelism parallelism, [NotNull] Action action)
        {
            // Only action must be non-null. The non-null IAsyncResult guaranteed below lets
            // callers use it without a null check.
            ContractUtils.RequiresNotNull(parallelism, "parallelism");
            ContractUtils.RequiresNotNull(action, "action");
            ContractUtils.EnsuresNotNullResult<IAsyncResult>();
            return null;
        }

        //////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///   Executes <see cref="Func{TResult}"/> asynchronously with possible multi-threaded execution,
        ///   and returns an <see cref="IAsyncResult"/> that represents its status.
        /// </summary>
        /// <remarks>
        ///   For a single-threaded execution, it is faster to use <see cref="Func{TResult}.BeginInvoke(System.AsyncCallback,object)"/>.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [NotNull]
        public static IAsyncResult Start<TResult>([NotNull] this IParallelism parallelism, [NotNull] Func<TResult> func)
        {
            // func must be non-null. The result guarantee below matches the [NotNull] on the
            // method.
            ContractUtils.RequiresNotNull(parallelism, "parallelism");
            ContractUtils.RequiresNotNull(func, "func");
            ContractUtils.EnsuresNotNullResult<IAsyncResult>();
            return null;
        }

        //////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///   Applies the first function to list of elements with possible multi-threaded execution,
        ///   and returns the first result for which the second function returns <see langword="true"/>
        ///   , or <see langword="null"/> if no result matches.
        /// </summary>
        [CanBeNull]
        public static TResult That<TSource, TResult>([NotNull] this IParallelism parallelism, [NotNull] IEnumerable<TSource> source, [NotNull] Func<TSource, TResult> selector, [NotNull] Func<TResult, bool> predicate)
        {
            // No result guarantee is stated, matching [CanBeNull], so callers must handle a null
            // result. The summary says null also means no match.
            ContractUtils.RequiresNotNull(parallelism, "parallelism");
            ContractUtils.RequiresNotNull(source, "source");
            ContractUtils.RequiresNotNull(selector, "selector");
            ContractUtils.RequiresNotNull(predicate, "predicate");
            return default(TResult);
        }

        //////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///   Applies the first function to list of elements with possible multi-threaded execution,
        ///   and returns the first result for which the second function returns <see langword="true"/>
        ///   , or <see langword="null"/> if no result matches or in case of timeout.
        /// </summary>
        [CanBeNull]
        [System.Diagnostics.Contracts.ContractVerification(false)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static TResult That<TSource, TResult>([NotNull] this IParallelism parallelism, [NotNull] IEnumerable<TSource> source, [NotNull] Func<TSource, TResult> selector, [NotNull] Func<TResult, bool> predicate, int millisecondsDelay)
        {
            // ContractVerification(false) stops the static checker from proving conditions inside
            // this method. Callers are still held to these preconditions.
            ContractUtils.RequiresNotNull(parallelism, "parallelism");
            ContractUtils.RequiresNotNull(source, "source");
            // Count() never returns a negative number, so any countable source meets this.
            // Evaluating it enumerates source unless source is a collection. No range is stated
            // for millisecondsDelay.
            System.Diagnostics.Contracts.Contract.Requires(source.Count() > -1);
            ContractUtils.RequiresNotNull(selector, "selector");
            ContractUtils.RequiresNotNull(predicate, "predicate");
            return default(TResult);
        }

        //////////////////////////////////////////////////////////////////////////
        [NotNull]
        private static Dictionary<TKey, List<int>> MakeGroupDictionary<TSource, TKey>([NotNull] IList<TSource> sourceList, [NotNull] Func<TSource, TKey> keySelector, [NotNull] IEqualityComparer<TKey> comparer)
        {
            // This takes an IList rather than an IEnumerable, so callers must have a list before
            // grouping. All three arguments must be non-null.
            ContractUtils.RequiresNotNull(sourceList, "sourceList");
            ContractUtils.RequiresNotNull(keySelector, "keySelector");
            ContractUtils.RequiresNotNull(comparer, "comparer");
            // The guarantee is only that the dictionary is non-null; it does not exclude an empty
            // one.
            ContractUtils.EnsuresNotNullResult<Dictionary<TKey, List<int>>>();
            return null;
        }

        //////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///   Applies the first function to list of elements with possible multi-threaded execution,
        ///   and returns the first result for which the second function returns <see langword="true"/>
        ///   , or <see langword="null"/> if no result matches or in case of timeout.
        /// </summary>
        [CanBeNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Unoptimized")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private static TResult UnoptimizedThat<TSource, TResult>([NotNull] this IParallelism parallelism, [NotNull] IEnumerable<TSource> source, [NotNull] Func<TSource, TResult> selector, [NotNull] Func<TResult, bool> predicate, int millisecondsDelay)
        {
            // These are the same preconditions as the public That overload with millisecondsDelay.
            // Keep both lists in step.
            ContractUtils.RequiresNotNull(parallelism, "parallelism");
            ContractUtils.RequiresNotNull(source, "source");
            System.Diagnostics.Contracts.Contract.Requires(source.Count() > -1);
            ContractUtils.RequiresNotNull(selector, "selector");
            ContractUtils.RequiresNotNull(predicate, "predicate");
            return default(TResult);
        }
    }
}
