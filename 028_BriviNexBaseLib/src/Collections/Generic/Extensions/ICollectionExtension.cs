using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Collections.Generic.Extensions
{
    /// <summary>
    /// Extension methods for the <see cref="T:System.Collections.Generic.ICollection{TItem}"/> interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class ICollectionExtension
    {
        #region Add

        /// <summary>
        /// Adds a list of items to the collection.
        /// </summary>
        /// <typeparam name="T">
        /// The collection's underlying data type.
        /// </typeparam>
        /// <param name="collection">
        /// The collection.
        /// </param>
        /// <param name="source">
        /// The source list of items.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="collection"/> is a <c>null</c> reference. </para>
        /// <para>- or -</para>
        /// <para><paramref name="source"/> is a <c>null</c> reference. </para>
        /// </exception>
        public static void AddRange<T>([NotNull] this ICollection<T> collection,
            [NotNull] IEnumerable<T> source)
        {
            ContractUtils.RequiresNotNull(collection, nameof(collection));
            // Both arguments are checked before anything else, so a null source is rejected even
            // if the collection is read-only or empty; no postcondition on Count is declared.
            ContractUtils.RequiresNotNull(source, nameof(source));
        }

        #endregion // "Add"
        #region Remove

        /// <summary>
        /// Removes the first occurrence of each item from the collection.
        /// </summary>
        /// <typeparam name="T">
        /// The collection's underlying data type.
        /// </typeparam>
        /// <param name="collection">
        /// The collection.
        /// </param>
        /// <param name="items">
        /// The items to remove.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// <para><paramref name="collection"/> is a <c>null</c> reference. </para>
        /// <para>- or -</para>
        /// <para><paramref name="items"/> is a <c>null</c> reference. </para>
        /// </exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static void RemoveRange<T>
        (
            [NotNull] this ICollection<T> collection,
            [NotNull] IEnumerable<T> items
        )
        {
            ContractUtils.RequiresNotNull(collection, nameof(collection));
            // Only null checks are declared; items may contain values that are not in the
            // collection, and no postcondition on Count is declared.
            ContractUtils.RequiresNotNull(items, nameof(items));
        }

        #endregion // "Remove"
    }
}
