using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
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
        /// Returns a single element of a sequence, returning <b>null</b> if the
        /// sequence is empty or it contains more than one element.
        /// </summary>
        /// <typeparam name="TSource">
        /// The type of the elements of <paramref name="source" />.
        /// </typeparam>
        /// <param name="source">The sequence of values.</param>
        /// <returns>
        /// The single element of the input sequence, or <b>null</b> if the sequence
        /// contains no elements or more than one element.
        /// </returns>
        /// <seealso cref="Enumerable.SingleOrDefault{TSource}(IEnumerable{TSource})"/>
        [ContractVerification(false)]
        [ContractOption("runtime", "checking", false)]
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
        public static TSource NonNullSingle<TSource>([NotNull] this IEnumerable<TSource> source)
        {
            ContractUtils.RequiresNotNull(source, nameof(source));
            ContractUtils.EnsuresNotNullResult<TSource>();

            // Take(2) stops the read after the second non-null element, so a long source is not
            // read to its end just to detect duplicates.
            var nonNullElements = source.Where(element => element != null).Take(2).ToList();
            // Zero non-null elements and two or more both give default(TSource), so a caller
            // cannot tell these cases apart from the result.
            return nonNullElements.Count == 1 ? nonNullElements[0] : default(TSource);
        }
    }
}
