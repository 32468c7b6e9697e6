using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Collections.Generic.Extensions
{
    /// <summary>
    /// Extends <see cref="IEnumerable{T}"/>.
    /// </summary>
    [ComVisible(false)]
    public static partial class IEnumerableExtension
    {
        /// <summary>
        /// Appends a given element to an existing enumeration.
        /// </summary>
        /// <typeparam name="T">Specifies the type of the item in the enumeration.</typeparam>
        /// <param name="source">The original enumeration.</param>
        /// <param name="element">The element to append.</param>
        /// <returns>
        /// Returns an enumeration with the <paramref name="element"/>
        /// added at the end of the enumeration or given <paramref name="source"/>.
        /// </returns>
        /// <example>
        /// <code language="cs">
        /// var shortList = new List&lt;string&gt; {"a", "b", "c"};
        /// var longerList = shortList.Append("d");
        /// </code>
        /// <para/>
        /// Now <c>longerList</c> is an enumeration of four items:
        /// <c>{"a", "b", "c", "d"}</c>
        /// </example>
        [NotNull]
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "1#")]
        public static IEnumerable<T> Append<T>([NotNull] this IEnumerable<T> source, T element)
        {
            // The check is at call time, while the source itself is read only when the result is
            // enumerated.
            ContractUtils.RequiresNotNull(source, nameof(source));
            ContractUtils.EnsuresNotNullResult<IEnumerable<T>>();

            // The array captures element at call time. A null element is appended as is. For {"a",
            // "b", "c"} and "d" the result is {"a", "b", "c", "d"}.
            return source.Concat(new [] {element});
        }
    }
}
