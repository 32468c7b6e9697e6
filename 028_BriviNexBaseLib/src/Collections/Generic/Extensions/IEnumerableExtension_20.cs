using System;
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
        /// Returns the last non-<b>null</b> element of a sequence.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">The sequence of values.</param>
        /// <returns>
        /// The value at the last position in the source sequence.
        /// </returns>
        /// <exception cref="Exception">The source sequence is empty.</exception>
        /// <exception cref="Exception">
        /// The source sequence has all elements equal to <b>null</b>.
        /// </exception>
        /// <seealso cref="Enumerable.Last{TSource}(IEnumerable{TSource})" />
        [ContractVerification(false)]
        [ContractOption("runtime", "checking", false)]
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
        public static TSource NonNullLast<TSource>([NotNull] this IEnumerable<TSource> source)
        {
            ContractUtils.RequiresNotNull(source, nameof(source));
            // ToList reads the whole source once more whenever this precondition is evaluated.
            Contract.Requires(source.ToList().Count > 0);
            ContractUtils.EnsuresNotNullResult<TSource>();

            // An InvalidOperationException is thrown when no non-null element exists, which
            // includes an empty source. For a value-type T every element passes the null test.
            return source.Last(element => element != null);
        }
    }
}
