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
        /// Excludes the given value from given enumeration.
        /// </summary>
        /// <typeparam name="T">Specifies the type of element in the enumeration.</typeparam>
        /// <param name="items">An enumeration to exclude the value from.</param>
        /// <param name="value">A value to exclude.</param>
        /// <returns>
        /// Returns an enumeration (possibly empty) that has all items from <paramref name="items"/> except
        /// those that have the same value as <paramref name="value"/>.
        /// </returns>
        [NotNull]
        public static IEnumerable<T> Exclude<T>(
            [NotNull] this IEnumerable<T> items, [CanBeNull] T value)
        {
            // The check runs at call time, but the filtering below is deferred.
            ContractUtils.RequiresNotNull(items, nameof(items));
            ContractUtils.EnsuresNotNullResult<IEnumerable<T>>();

            // Static Equals is used, so a null value removes every null element. Every element
            // equal to value is removed, not only the first.
            return items.Where(item => ! Equals(item, value));
        }
    }
}
