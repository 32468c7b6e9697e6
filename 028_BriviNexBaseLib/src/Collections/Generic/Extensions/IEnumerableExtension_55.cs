using System;
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Collections.Generic.Extensions
{
    /// <summary>
    /// Extends <see cref="IEnumerable{T}"/>.
    /// </summary>
    public static partial class IEnumerableExtension
    {
        /// <summary>
        /// Produces a sequence of tuples with elements from the two specified sequences.
        /// </summary>
        /// <typeparam name="TFirst">The type of the elements of the first input sequence.</typeparam>
        /// <typeparam name="TSecond">The type of the elements of the second input sequence.</typeparam>
        /// <typeparam name="TResult">The type of the elements of the result sequence.</typeparam>
        /// <param name="first">The first sequence to merge.</param>
        /// <param name="second">The second sequence to merge.</param>
        /// <param name="resultSelector">A function that specifies how to
        /// merge the elements from the two sequences.
        /// The function is evaluated on demand.</param>
        /// <returns>
        /// An enumeration that contains elements determined
        /// by applying the <paramref name="resultSelector"/> function to the elements
        /// in <paramref name="first"/> and <paramref name="second"/>.
        /// </returns>
        /// <remarks>
        /// The <see cref="Zip" /> method is different from most other methods in the
        /// <see cref="Enumerable" /> class in that it does not use deferred execution.
        /// This means that the indicated exceptions, if any, will be thrown when
        /// this method is called, even before an enumerator for the resulting
        /// sequence is obtained.
        /// </remarks>
        /// <seealso cref="Enumerable.Zip{TFirst,TSecond,TResult}(IEnumerable{TFirst},IEnumerable{TSecond},Func{TFirst,TSecond,TResult})"/>
        [NotNull]
        public static IEnumerable<TResult> Zip<TFirst, TSecond, TResult>(
            [NotNull] this IEnumerable<TFirst> first, [NotNull] IEnumerable<TSecond> second,
            [NotNull] Func<TFirst, TSecond, TResult> resultSelector)
        {
            // These checks run when Zip is called. The enumerators below are obtained only when
            // the result is first enumerated.
            ContractUtils.RequiresNotNull(first, nameof(first));
            ContractUtils.RequiresNotNull(second, nameof(second));
            ContractUtils.RequiresNotNull(resultSelector, nameof(resultSelector));
            ContractUtils.EnsuresNotNullResult<IEnumerable<TResult>>();

            // A separate iterator method is needed because checks placed inside an iterator would
            // be deferred until the first MoveNext.
            return ZipIterator(first, second, resultSelector);
        }

        [NotNull]
        private static IEnumerable<TResult> ZipIterator<TFirst, TSecond, TResult>(
            [NotNull] IEnumerable<TFirst> first, [NotNull] IEnumerable<TSecond> second,
            [NotNull] Func<TFirst, TSecond, TResult> resultSelector)
        {
            ContractUtils.RequiresNotNull(first, nameof(first));
            ContractUtils.RequiresNotNull(second, nameof(second));
            ContractUtils.RequiresNotNull(resultSelector, nameof(resultSelector));
            ContractUtils.EnsuresNotNullResult<IEnumerable<TResult>>();

            // Both using blocks dispose the enumerators even when the caller stops enumerating
            // early.
            using (IEnumerator<TFirst> e1 = first.GetEnumerator())
            using (IEnumerator<TSecond> e2 = second.GetEnumerator())
            {
                // e1 is advanced first. When e1 ends, e2 is never advanced. When e2 ends first,
                // one extra element of e1 has already been read and is dropped. The result is as
                // long as the shorter sequence, and resultSelector runs once per pair, only as the
                // result is enumerated.
                while (e1.MoveNext() && e2.MoveNext())
                    yield return resultSelector(e1.Current, e2.Current);
            }
        }
    }
}
