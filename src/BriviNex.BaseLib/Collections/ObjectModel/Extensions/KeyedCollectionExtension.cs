using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Collections.ObjectModel.Extensions
{
    /// <summary>
    /// Extensions to System.Collections.ObjectModel.KeyedCollection class.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class KeyedCollectionExtension
    {
        // Note: For these to work on collections specifying value type on the key, the Comparer must be modified to handle the null key somehow.

        /// <summary>
        /// Assumes specified item is not in the collection, and adds it.
        /// </summary>
        /// <exception cref="System.ArgumentException">If the collection already contains the item.</exception>
        public static void AddNew<TKey, TValue>([ItemNotNull, NotNull] this System.Collections.ObjectModel.KeyedCollection<TKey, TValue> keyedCollection, [NotNull] TValue item)
        {
            // Add throws ArgumentException when the key already exists, so this enforces that the
            // item is new.
            Always.RequiresAllNotNull(keyedCollection, nameof(keyedCollection));
            Always.RequiresNotNull(item, nameof(item));
            keyedCollection.Add(item);
        }

        /// <summary>
        /// If the collection contains item, with the same key (or keys, if it can happen), removes it.
        /// Then adds the item.
        /// </summary>
        public static void AddOrReplaceAll<TKey, TValue>([ItemNotNull, NotNull] this System.Collections.ObjectModel.KeyedCollection<TKey, TValue> keyedCollection, [NotNull] TValue item)
        {
            Always.RequiresAllNotNull(keyedCollection, nameof(keyedCollection));
            Always.RequiresNotNull(item, nameof(item));
            // Removes by the item's key until none remain, so Add below cannot hit a duplicate
            // key.
            keyedCollection.RemoveAll(item);
            keyedCollection.Add(item);
        }

        /// <summary>
        /// Checks whether the collection contains an item.
        /// </summary>
        [MustUseReturnValue, Pure]
        public static bool ContainsItem<TKey, TValue>([ItemNotNull, NotNull] this System.Collections.ObjectModel.KeyedCollection<TKey, TValue> keyedCollection, [CanBeNull] TValue value)
        {
            Always.RequiresAllNotNull(keyedCollection, nameof(keyedCollection));
            // Reflection call to the protected GetKeyForItem; a null value goes straight to the
            // collection's key logic.
            TKey key = keyedCollection.GetKeyForItem(value);
            // Note that we intentionally do not check null value.
            return keyedCollection.Contains(key);
        }

        /// <summary>
        /// Tests whether all elements of the collection are in the other collection, and vice versa, i.e. collections contains the same elements.
        /// </summary>
        /// <remarks>
        /// Similar to "Set equals", but the collections can contain multiple (equal) elements.
        /// </remarks>
        public static bool ContentEquals<TKey, TValue>([ItemNotNull, NotNull] this System.Collections.ObjectModel.KeyedCollection<TKey, TValue> keyedCollection, [ItemNotNull, NotNull] System.Collections.ObjectModel.KeyedCollection<TKey, TValue> other)
        {
            Always.RequiresAllNotNull(keyedCollection, nameof(keyedCollection));
            Always.RequiresAllNotNull(other, nameof(other));

            // When called from collection's Equals and if it was empty, we would get an exception - hence this test first.
            if (other == keyedCollection)
                return true;
            if (other.Count != keyedCollection.Count)
                return false;
            // Except yields distinct values, so [a,a,b] and [a,b,b] count as equal: same count and
            // no leftovers.
            return !keyedCollection.Except(other).Any();
        }

        /// <summary>
        /// Searches for specific item in the collection, returns null if not found.
        /// </summary>
        [CanBeNull, MustUseReturnValue, Pure]
        public static TValue Find<TKey, TValue>([ItemNotNull, NotNull] this System.Collections.ObjectModel.KeyedCollection<TKey, TValue> keyedCollection, [NotNull] TKey key)
        {
            Always.RequiresAllNotNull(keyedCollection, nameof(keyedCollection));
            Always.RequiresNotNull(key, nameof(key));

            // Contains followed by the indexer looks up twice; a missing key returns default,
            // which for value types is not null.
            if (!keyedCollection.Contains(key))
                return default;
            else
                return keyedCollection[key];
        }

        /// <summary>
        /// Retrieves the key that is associated with the specified collection item.
        /// </summary>
        [NotNull]
        public static TKey GetKeyForItem<TKey, TValue>([ItemNotNull, NotNull] this System.Collections.ObjectModel.KeyedCollection<TKey, TValue> keyedCollection, [CanBeNull] TValue value)
        {
            Always.RequiresAllNotNull(keyedCollection, nameof(keyedCollection));
            // GetKeyForItem is protected, so it is reached through reflection on the base type,
            // and overrides are honored through virtual dispatch.
            return (TKey)typeof(System.Collections.ObjectModel.KeyedCollection<TKey, TValue>).GetMethod(
                "GetKeyForItem",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(keyedCollection, new object[] { value });
        }

        /// <summary>
        /// Tests whether the keyed collection has an item with a given key.
        /// </summary>
        /// <param name="key">
        /// Key of the item to locate in the keyed collection.
        /// </param>
        [MustUseReturnValue, Pure]
        public static bool PureContains<TKey, TValue>([ItemNotNull, NotNull] this System.Collections.ObjectModel.KeyedCollection<TKey, TValue> keyedCollection, [NotNull] TKey key)
        {
            Always.RequiresAllNotNull(keyedCollection, nameof(keyedCollection));
            Always.RequiresNotNull(key, nameof(key));

            return keyedCollection.Contains(key);
        }

        /// <summary>
        /// Tests whether collection contains an item.
        /// </summary>
        /// <remarks>
        /// This method exists mainly because <see cref="System.Collections.ObjectModel.KeyedCollection{TKey, TItem}"/> fails to override the method.
        /// </remarks>
        [MustUseReturnValue, Pure]
        public static bool PureContains<TKey, TValue>([ItemNotNull, NotNull] this System.Collections.ObjectModel.KeyedCollection<TKey, TValue> keyedCollection, [NotNull] TValue item)
        {
            Always.RequiresAllNotNull(keyedCollection, nameof(keyedCollection));
            Always.RequiresNotNull(item, nameof(item));
            // This resolves to the item-based Contains from Collection<T>, not the key-based one.
            return keyedCollection.Contains(item);
        }

        /// <summary>
        /// As long as the collection contains the specified item, it removes one occurrence of the item.
        /// </summary>
        /// <remarks>
        /// This method will never throw an "item not found" exception.
        /// </remarks>
        public static void RemoveAll<TKey, TValue>([ItemNotNull, NotNull] this System.Collections.ObjectModel.KeyedCollection<TKey, TValue> keyedCollection, [NotNull] TValue item)
        {
            Always.RequiresAllNotNull(keyedCollection, nameof(keyedCollection));
            Always.RequiresNotNull(item, nameof(item));
            // Repeats while a removal succeeds; it stops once the key is missing, so this never
            // throws for an absent item.
            bool removed;
            do
            {
                // Removal is by key, so any item sharing the key is removed, not just this
                // instance.
                removed = keyedCollection.RemoveItem(item);
            }
            while (removed);
        }

        /// <summary>
        /// Removes the value with the specified key from the collection.
        /// An "item not found" exception is thrown if the collection does not contain specified key.
        /// </summary>
        /// <param name="key">
        /// Key of the item to remove from the collection.
        /// </param>
        public static void RemoveExisting<TKey, TValue>([ItemNotNull, NotNull] this System.Collections.ObjectModel.KeyedCollection<TKey, TValue> keyedCollection, [NotNull] TKey key)
        {
            Always.RequiresAllNotNull(keyedCollection, nameof(keyedCollection));
            Always.RequiresNotNull(key, nameof(key));

            // Remove returns false for a missing key, and that becomes an ArgumentException.
            if (!keyedCollection.Remove(key))
            {
                throw new System.ArgumentException("Attempt to remove non-existing key from a keyed collection.", nameof(key)).SetErrorId("BriviNex.{752C1A3C}");
            }
        }

        /// <summary>
        /// Removes the specific item with the specified key from the collection.
        /// </summary>
        /// <returns>
        /// true if the item is successfully found and removed; otherwise, false.
        /// This method returns false if specified item is not found in the collection.
        /// </returns>
        public static bool RemoveItem<TKey, TValue>([ItemNotNull, NotNull] this System.Collections.ObjectModel.KeyedCollection<TKey, TValue> keyedCollection, [CanBeNull] TValue item)
        {
            Always.RequiresAllNotNull(keyedCollection, nameof(keyedCollection));
            // Matching is by key only, so a different item with the same key is the one removed.
            TKey key = keyedCollection.GetKeyForItem(item);
            // Note that we intentionally do not check null 'item' or 'key'.
            return keyedCollection.Remove(key);
        }

        /// <summary>
        /// "Range" counterpart of the Remove. Removes the item stored in the collection under the specified key, or keys.
        /// </summary>
        /// <remarks>
        /// Nothing will stop you from having null in the keys list. But then the thrown exception will be ArgumentNullException.
        /// </remarks>
        public static void RemoveRange<TKey, TValue>([ItemNotNull, NotNull] this System.Collections.ObjectModel.KeyedCollection<TKey, TValue> keyedCollection, [NotNull, ElementsNotNull] IEnumerable<TKey> keys)
        {
            Always.RequiresAllNotNull(keyedCollection, nameof(keyedCollection));
            Always.RequiresNotNull(keys, nameof(keys));

            foreach (TKey key in keys)
            {
                // Missing keys are skipped silently; a null key makes Remove throw
                // ArgumentNullException.
                keyedCollection.Remove(key);
            }
        }

        /// <summary>
        /// Tries to retrieve item value under the given key - returns true if successful, false otherwise.
        /// </summary>
        /// <param name="key">
        /// Key of the value to retrieve.
        /// </param>
        /// <param name="value">
        /// Retrieved value.
        /// </param>
        public static bool TryGetValue<TKey, TValue>([ItemNotNull, NotNull] this System.Collections.ObjectModel.KeyedCollection<TKey, TValue> keyedCollection, [NotNull] TKey key, [CanBeNull] out TValue value)
        {
            Always.RequiresAllNotNull(keyedCollection, nameof(keyedCollection));
            Always.RequiresNotNull(key, nameof(key));

            // Assigned first because an out parameter must be set on the false path as well.
            value = default;
            if (!keyedCollection.Contains(key))
                return false;
            // 'out' parameter
            value = keyedCollection[key];
            return true;
        }

        /// <summary>
        /// Assumes specified item is not in the collection but, because of multiple threads, that is not for sure.
        /// If this is true, then adds the item.
        /// Otherwise, returns false.
        /// </summary>
        public static bool TryAddNew<TKey, TValue>([ItemNotNull, NotNull] this System.Collections.ObjectModel.KeyedCollection<TKey, TValue> keyedCollection, [NotNull] TValue item)
        {
            Always.RequiresAllNotNull(keyedCollection, nameof(keyedCollection));
            Always.RequiresNotNull(item, nameof(item));

            // Check-then-add is not atomic; another thread can add between the two calls, and
            // AddNew then throws.
            if (ContainsItem(keyedCollection, item))
                return false;
            AddNew(keyedCollection, item);
            return true;
        }

        /// <summary>
        /// Assumes specified item is not in the collection but, because of multiple threads, that is not for sure.
        /// If this is true, then adds the item.
        /// </summary>
        public static void WeakAdd<TKey, TValue>([ItemNotNull, NotNull] this System.Collections.ObjectModel.KeyedCollection<TKey, TValue> keyedCollection, [NotNull] TValue item)
        {
            Always.RequiresAllNotNull(keyedCollection, nameof(keyedCollection));
            Always.RequiresNotNull(item, nameof(item));

            // The result is discarded, so an item that already exists is simply ignored.
            keyedCollection.TryAddNew(item);
        }
    }
}
