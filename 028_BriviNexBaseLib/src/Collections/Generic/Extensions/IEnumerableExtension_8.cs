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
        /// Splits the enumeration into enumerations of at most specified number of elements.
        /// </summary>
        /// <typeparam name="T">Specifies the type of the element.</typeparam>
        /// <param name="source">The source enumeration.</param>
        /// <param name="chunkSize">The maximum chunk size.</param>
        /// <returns>
        /// Returns an enumeration of chunks of the source enumeration.
        /// Each chunk is an enumeration of at most <paramref name="chunkSize"/> elements.
        /// </returns>
        /// <remarks>
        /// The returned enumeration might contain one too many items if the source
        /// enumeration is generated dynamically, using e.g. <see cref="Enumerable.Range"/>.
        /// </remarks>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static IEnumerable<IEnumerable<T>> Chunk<T>([NotNull] this IEnumerable<T> source, int chunkSize)
        {
            // This is an iterator, so these checks run only on the first MoveNext of the result.
            ContractUtils.RequiresNotNull(source, nameof(source));
            Contract.Requires<ArgumentOutOfRangeException>(chunkSize > 0, "chunkSize > 0");
            ContractUtils.EnsuresNotNullResult<IEnumerable<IEnumerable<T>>>();

            // Each chunk is a lazy Take over a chain of Skips, so the source is enumerated again
            // from its start for every Any test and every chunk. For five elements and a size of 2
            // the chunks are {0, 1}, {2, 3} and {4}.
            while (source.Any())
            {
                yield return source.Take(chunkSize);
                source = source.Skip(chunkSize);
            }
        }
    }
}
