using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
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
        /// Returns the specified number of contiguous elements from the start
        /// of a sequence.
        /// </summary>
        /// <typeparam name="TSource">
        /// The type of the elements of <paramref name="source" />.
        /// </typeparam>
        /// <param name="source">
        /// The <see cref="IEnumerable{TSource}" /> to return an enumeration from.
        /// </param>
        /// <param name="count">
        /// The <see cref="long">Int64</see> number of elements to return.
        /// </param>
        /// <returns>
        /// An enumeration that contains the specified number of elements
        /// from the start of the input sequence, or the whole sequence
        /// if the sequence contains fewer elements than required.
        /// </returns>
        /// <seealso cref="Enumerable.Take{TSource}" />
        [NotNull]
        public static IEnumerable<TSource> LongTake<TSource>(
            [NotNull] this IEnumerable<TSource> source, long count)
        {
            // The work is split into a separate iterator so that this null check runs when
            // LongTake is called, not on the first MoveNext of the result.
            ContractUtils.RequiresNotNull(source, nameof(source));
            ContractUtils.EnsuresNotNullResult<IEnumerable<TSource>>();

            return LongTakeIterator(source, count);
        }

        [NotNull]
        private static IEnumerable<TSource> LongTakeIterator<TSource>(
            [NotNull] IEnumerable<TSource> source, long count)
        {
            ContractUtils.RequiresNotNull(source, nameof(source));
            ContractUtils.EnsuresNotNullResult<IEnumerable<TSource>>();

            // A count of zero or less gives an empty result without ever calling GetEnumerator on
            // the source.
            if (count > 0)
            {
                using (IEnumerator<TSource> enumerator = source.GetEnumerator())
                {
                    while (true)
                    {
                        // tmp holds the count before the decrement. For count 2, tmp takes the
                        // values 2 and 1 and both yield, then 0 breaks, giving two elements. tmp
                        // is checked before MoveNext, so the source is never advanced past the
                        // last element taken.
                        var tmp = count;
                        count = tmp - 1;
                        if (tmp == 0 || !enumerator.MoveNext())
                            break;
                        yield return enumerator.Current;
                    }
                }
            }
        }
    }
}
