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
        /// Returns the only element of a sequence, or <b>null</b> if the sequence is
        /// empty; this method throws an exception if there is more than one element
        /// in the sequence.
        /// </summary>
        /// <typeparam name="TSource">
        /// The type of the elements of <paramref name="source" />.
        /// </typeparam>
        /// <param name="source">
        /// The <see cref="IEnumerable{TSource}" /> to return the single element of.
        /// </param>
        /// <returns>
        /// The single element of the input sequence, or <b>null</b> if the sequence
        /// contains no elements.
        /// </returns>
        /// <exception cref="System.InvalidOperationException">
        /// The input sequence contains more than one element.
        /// </exception>
        [CanBeNull]
        public static TSource SoloElementOrDefault<TSource>([NotNull] this IEnumerable<TSource> source)
        {
            // The check runs before the source is read.
            ContractUtils.RequiresNotNull(source, nameof(source));

            // Take(2) lets SingleOrDefault detect a second element and throw
            // InvalidOperationException without reading the rest of the source. An empty source
            // gives default(TSource).
            return source.Take(2).SingleOrDefault();
        }
    }
}
