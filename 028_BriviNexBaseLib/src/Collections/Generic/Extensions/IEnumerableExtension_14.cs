using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Collections.Generic.Extensions
{
    /// <summary>
    /// Extends <see cref="IEnumerable{T}"/>.
    /// </summary>
    public static partial class IEnumerableExtension
    {
        /// <summary>
        /// Determines whether enumeration contains specified reference.
        /// </summary>
        /// <typeparam name="T">Specifies the type of the element in the enumeration.</typeparam>
        /// <param name="source">The enumeration to search.</param>
        /// <param name="value">The item to search for.</param>
        /// <returns>
        /// Returns <b>true</b> if <paramref name="source"/> contains the specified
        /// <paramref name="value"/> reference; otherwise returns <b>false</b>.
        /// </returns>
        [System.Diagnostics.Contracts.Pure]
        [Pure]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static bool ContainsReference<T>([NotNull] this IEnumerable<T> source, [CanBeNull] T value)
        {
            // The check runs before any element is read.
            ContractUtils.RequiresNotNull(source, nameof(source));

            // Identity is compared, not Equals overrides. A null value matches a null element. For
            // a value-type T each side is boxed separately, so the result is always false. The
            // search stops at the first hit.
            return source.Any(one => ReferenceEquals(one, value));
        }
    }
}
