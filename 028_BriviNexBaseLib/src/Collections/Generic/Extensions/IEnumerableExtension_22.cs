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
        /// Replaces the last element in an existing enumeration.
        /// </summary>
        /// <typeparam name="TSource">Specifies the type of the item in the enumeration.</typeparam>
        /// <param name="source">The original enumeration. Can be empty.</param>
        /// <param name="element">The element to replace.</param>
        /// <returns>
        /// If <paramref name="source"/> is not empty, returns an enumeration derived from original
        /// stripped of its last element and <paramref name="element"/> appended at the end.
        /// Otherwise returns a one-element enumeration that contains <paramref name="element"/>.
        /// </returns>
        /// <remarks>
        /// The following expression always returns true:
        /// <code>
        /// enumeration.ToList().Replace(element).ToList().Equals(((IEnumerable&lt;type&gt;) enumeration).Replace(element).ToList())
        /// </code>
        /// </remarks>
        /// <example>
        /// <code language="cs">
        /// var shortList = new List&lt;string&gt; {"a", "b", "c"};
        /// var longerList = shortList.Replace("d");
        /// </code>
        /// <para/>
        /// Now <c>longerList</c> is an enumeration of three items:
        /// <c>{"a", "b", "d"}</c>
        /// </example>
        [NotNull]
        public static IEnumerable<TSource> ReplaceLast<TSource>([NotNull] this IEnumerable<TSource> source, [CanBeNull] TSource element)
        {
            // Empty sources are allowed. In that case TakeAllButLast yields nothing and the result
            // holds only element.
            ContractUtils.RequiresNotNull(source, nameof(source));
            ContractUtils.EnsuresNotNullResult<IEnumerable<TSource>>();

            // For {"a", "b", "c"} and "d" the result is {"a", "b", "d"}. The source is read only
            // when the result is enumerated, and the element count stays the same unless the
            // source is empty.
            return source.TakeAllButLast().Append(element);
        }
    }
}
