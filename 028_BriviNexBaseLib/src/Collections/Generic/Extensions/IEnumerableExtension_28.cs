using System;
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
        /// Returns a single element that satisfies the specified condition
        /// of a sequence, or <b>null</b> if the sequence is empty or
        /// it contains more than one element; this method throws an exception
        /// if there is more than one such element.
        /// </summary>
        /// <typeparam name="TSource">
        /// The type of the elements of <paramref name="source" />.
        /// </typeparam>
        /// <param name="source">The sequence of values.</param>
        /// <param name="predicate">A predicate that each element must match.</param>
        /// <returns>
        /// The single element of the input sequence that matches the condition,
        /// or <b>null</b> if the sequence contains no matching elements or more than one matching element.
        /// </returns>
        /// <exception cref="System.InvalidOperationException">
        /// The input sequence contains more than one element matching the predicate.
        /// </exception>
        [CanBeNull]
        public static TSource SoloElementOrDefault<TSource>(
            [NotNull] this IEnumerable<TSource> source, [NotNull] Func<TSource, bool> predicate)
        {
            // Both checks run before the predicate is first called.
            ContractUtils.RequiresNotNull(source, nameof(source));
            ContractUtils.RequiresNotNull(predicate, nameof(predicate));

            // The predicate runs only until a second match is found, because Take(2) stops there.
            // That second match makes SingleOrDefault throw InvalidOperationException. No match,
            // including an empty source, gives default(TSource).
            return source.Where(predicate).Take(2).SingleOrDefault();
        }
    }
}
