using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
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
        /// Performs the specified action on each element of the collection.
        /// </summary>
        /// <typeparam name="TSource">Specifies the type of the elements in the collection.</typeparam>
        /// <param name="source">An <see cref="IEnumerable{TSource}"/> to act upon.</param>
        /// <param name="action">An <see cref="Action{TSource}"/> delegate to perform on each element
        /// of the collection.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static void ForEach<TSource>([NotNull] this IEnumerable<TSource> source,
            [NotNull] Action<TSource> action)
        {
            // Both checks run before any element is read.
            ContractUtils.RequiresNotNull(source, nameof(source));
            ContractUtils.RequiresNotNull(action, nameof(action));

            // This runs eagerly, unlike the deferred LINQ operators. An exception from the action
            // stops the loop and propagates. Null elements are passed to the action unchanged.
            foreach (TSource element in source)
            {
                action(element);
            }
        }
    }
}
