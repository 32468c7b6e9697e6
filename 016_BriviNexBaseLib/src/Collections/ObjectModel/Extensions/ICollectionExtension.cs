/*
 * Removes an item from any ICollection<T> only after checking that the item is non-null and
 * already present, so removing a missing item fails the contract instead of quietly doing nothing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Collections.ObjectModel.Extensions
{
    /// <summary>
    ///     Extension methods.
    /// </summary>
    [ComVisible(false)]
    public static class ICollectionExtension
    {
        /// <summary>
        ///     Removes the specified element from the collection.
        /// </summary>
        public static void RemoveExisting<T>([NotNull, ItemCanBeNull] this ICollection<T> collection, [NotNull] T item)
        {
            // Contract
            Always.RequiresNotNull(collection, nameof(collection));
            Always.RequiresNotNull(item, nameof(item));
            // The presence check runs before Remove, so a missing item is rejected with an
            // ArgumentException.
            Always.Requires<ArgumentException>(collection.Contains(item), Resource1.ICollectionExtension_NonExistingItem);

            // The bool result of Remove is ignored because the contract above has already
            // confirmed the item is present.
            collection.Remove(item);
        }
    }
}
