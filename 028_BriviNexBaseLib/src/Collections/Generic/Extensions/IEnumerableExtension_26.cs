using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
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
        /// Returns a single element of a sequence that matches having specified value,
        /// or <b>null</b> if such an element doesn't exist. Throws an exception if the
        /// sequence contains more than one such element.
        /// </summary>
        /// <typeparam name="TSource">
        /// The type of the elements of <paramref name="source" />.
        /// </typeparam>
        /// <param name="source">
        /// The <see cref="IEnumerable{TSource}" /> to return the single element of.
        /// </param>
        /// <param name="value">
        /// The value to search for.
        /// </param>
        /// <returns>
        /// The single element of the input sequence that matches given value, or <b>null</b>
        /// if such an element doesn't exist.
        /// </returns>
        /// <exception cref="System.InvalidOperationException">
        /// The input sequence contains more than one element having given value.
        /// </exception>
        /// <seealso cref="SoloElementOrValue{TSource}(IEnumerable{TSource},TSource)"/>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static TSource SoloElementOrValue<TSource>(
            [NotNull] this IEnumerable<TSource> source, [CanBeNull] TSource value)
        {
            // The check happens before any element is compared.
            ContractUtils.RequiresNotNull(source, nameof(source));

            // The stored element equal to value is returned, not value itself. With no match the
            // result is default(TSource), not value. Two elements equal to value throw
            // InvalidOperationException. A null value matches null elements.
            return source.Where(item => Equals(item, value)).SoloElementOrDefault();
        }
    }
}
