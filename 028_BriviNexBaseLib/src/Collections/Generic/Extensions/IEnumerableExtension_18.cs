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
        /// Calculates the hash code of items in the given collection.
        /// </summary>
        /// <param name="source">
        /// The source <see cref="IEnumerable{TSource}"/> to be hashed.
        /// </param>
        /// <param name="orderSensitive">
        /// The flag that specifies whether the order of the elements in the
        /// <paramref name="source"/> is significant.
        /// </param>
        /// <returns>
        /// A hash code.
        /// </returns>
        /// <remarks>
        /// This method combines the hash code values of individual elements in the sequence.
        /// </remarks>
        /// <exception cref="System.ArgumentNullException">
        /// The <paramref name="source"/> is <b>null</b>.
        /// </exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static int HashCodeOfElements<TSource>([NotNull] this IEnumerable<TSource> source, bool orderSensitive)
        {
            // A null element throws NullReferenceException when its GetHashCode is called below.
            ContractUtils.RequiresNotNull(source, nameof(source));

            // In order-sensitive mode each element's hash is combined with its index, so {a, b} (a
            // at 0, b at 1) and {b, a} hash differently. Otherwise a commutative combine makes the
            // order irrelevant.
            return orderSensitive
                ? source.Select((item, index) => HashCodeUtilities.CombineHashCodes(item.GetHashCode(), index)).CombineAllHashCodes()
                : source.Select(item => item.GetHashCode()).CombineAllHashCodesCommutative();
        }

        /// <summary>
        /// Calculates the hash code of items in the given collection.
        /// </summary>
        /// <param name="source">
        /// The source <see cref="IEnumerable{TSource}"/> to be hashed.
        /// </param>
        /// <returns>
        /// A hash code.
        /// </returns>
        /// <remarks>
        /// This overload regards the elements in <paramref name="source"/> as order insensitive.
        /// The method combines the hash code values of individual elements in the sequence.
        /// </remarks>
        /// <exception cref="System.ArgumentNullException">
        /// The <paramref name="source"/> is <b>null</b>.
        /// </exception>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static int HashCodeOfElements<TSource>([NotNull] this IEnumerable<TSource> source)
        {
            // This overload always treats the elements as order-insensitive.
            ContractUtils.RequiresNotNull(source, nameof(source));

            return HashCodeOfElements(source, false);
        }
    }
}
