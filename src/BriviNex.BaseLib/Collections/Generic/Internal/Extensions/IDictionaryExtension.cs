using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Collections.Generic.Internal.Extensions
{
    /// <summary>
    /// Contains extension methods for <see cref="IDictionary{TKey,TValue}" />.
    /// </summary>
    [ComVisible(false)]
    public static class IDictionaryExtension
    {
        /// <summary>
        /// Wraps <see cref="IDictionary{TKey,TValue}.Add"/> with a check for a duplicate key.
        /// </summary>
        /// <typeparam name="TKey">Type of dictionary keys.</typeparam>
        /// <typeparam name="TValue">Type of dictionary values.</typeparam>
        /// <param name="dictionary">Dictionary to work with.</param>
        /// <param name="key">Key to be added.</param>
        /// <param name="value">Value to be added.</param>
        public static void AddNew<TKey, TValue>(
            [NotNull, ElementsCanBeNull] this IDictionary<TKey, TValue> dictionary, [NotNull] TKey key, [CanBeNull] TValue value)
        {
            Always.RequiresNotNull(dictionary, nameof(dictionary));
            Always.RequiresNotNull(key, nameof(key));
            // A duplicate key fails here with a clear message before Add runs, so the dictionary
            // is left unchanged.
            Always.Requires(
                !ContainsKeyWithCheck(dictionary, key),
                "Attempt to add existing key into a dictionary.");

            AddWithCheck(dictionary, key, value);
        }

        /// <summary>
        /// Wraps <see cref="IDictionary{TKey,TValue}.Add"/> with checks for <b>null</b> pre-conditions.
        /// </summary>
        /// <typeparam name="TKey">Type of dictionary keys.</typeparam>
        /// <typeparam name="TValue">Type of dictionary values.</typeparam>
        /// <param name="dictionary">Dictionary to work with.</param>
        /// <param name="key">Key to be added.</param>
        /// <param name="value">Value to be added.</param>
        public static void AddWithCheck<TKey, TValue>(
            [NotNull, ElementsCanBeNull] this IDictionary<TKey, TValue> dictionary, [NotNull] TKey key, [CanBeNull] TValue value)
        {
            Always.RequiresNotNull(dictionary, nameof(dictionary));
            Always.RequiresNotNull(key, nameof(key));

            // Add still throws on its own if the key exists; AddNew checks for that first.
            dictionary.Add(key, value);
        }

        /// <summary>
        /// Determines whether no value in the dictionary is <b>null</b>.
        /// </summary>
        /// <typeparam name="TKey">Type of dictionary keys.</typeparam>
        /// <typeparam name="TValue">Type of dictionary values.</typeparam>
        /// <param name="dictionary">Dictionary to work with.</param>
        [MustUseReturnValue, Pure]
        public static bool AllValuesNotNull<TKey, TValue>([NotNull] this IDictionary<TKey, TValue> dictionary)
        {
            Always.RequiresNotNull(dictionary, nameof(dictionary));

            return dictionary.Values.All(value => value != null);
        }

        /// <summary>
        /// Wraps <see cref="IDictionary{TKey,TValue}.ContainsKey"/> with checks for <b>null</b> pre-conditions.
        /// </summary>
        /// <typeparam name="TKey">Type of dictionary keys.</typeparam>
        /// <typeparam name="TValue">Type of dictionary values.</typeparam>
        /// <param name="dictionary">Dictionary to work with.</param>
        /// <param name="key">Key to be searched for.</param>
        [MustUseReturnValue, Pure]
        public static bool ContainsKeyWithCheck<TKey, TValue>(
            [NotNull, ElementsCanBeNull] this IDictionary<TKey, TValue> dictionary, [NotNull] TKey key)
        {
            Always.RequiresNotNull(dictionary, nameof(dictionary));
            Always.RequiresNotNull(key, nameof(key));

            return dictionary.ContainsKey(key);
        }

        /// <summary>
        /// Finds value based on the key; returns the default (<see langword="null" /> for
        /// reference types) value if the value does not exist.
        /// </summary>
        /// <typeparam name="TKey">Type of dictionary keys.</typeparam>
        /// <typeparam name="TValue">Type of dictionary values.</typeparam>
        /// <param name="dictionary">Dictionary to work with.</param>
        /// <param name="key">Key to be searched for.</param>
        [CanBeNull]
        public static TValue Find<TKey, TValue>(
            [NotNull, ElementsCanBeNull] this IDictionary<TKey, TValue> dictionary, [NotNull] TKey key)
        {
            Always.RequiresNotNull(dictionary, nameof(dictionary));
            Always.RequiresNotNull(key, nameof(key));

            TValue result;
            // A missing key and a stored default value both return default, so a caller cannot
            // tell the two apart from the result.
            if (!dictionary.TryGetValue(key, out result))
                return default;
            return result;
        }

        /// <summary>
        /// Flattens an existing dictionary of dictionaries into a new dictionary.
        /// </summary>
        /// <typeparam name="TKey">Type of dictionary keys.</typeparam>
        /// <typeparam name="TValue">Type of dictionary values.</typeparam>
        /// <param name="dictionary">Dictionary to work with.</param>
        /// <param name="keySelector">Key selector: takes two keys and returns the resulting key.</param>
        /// <returns>Flattened dictionary.</returns>
        [NotNull, ElementsCanBeNull]
        public static IDictionary<TKey, TValue> Flatten<TKey, TValue>(
            [NotNull, ElementsCanBeNull] this IDictionary<TKey, TValue> dictionary,
            [NotNull] Func<TKey, TKey, TKey> keySelector)
        {
            Always.RequiresNotNull(dictionary, nameof(dictionary));
            Always.RequiresNotNull(keySelector, nameof(keySelector));

            // A null comparer selects EqualityComparer<TKey>.Default for the result and for every
            // nested level.
            return Flatten(dictionary, keySelector, null);
        }

        /// <summary>
        /// Flattens an existing dictionary of dictionaries into a new dictionary.
        /// </summary>
        /// <typeparam name="TKey">Type of dictionary keys.</typeparam>
        /// <typeparam name="TValue">Type of dictionary values.</typeparam>
        /// <param name="dictionary">Dictionary to work with.</param>
        /// <param name="keySelector">Key selector: takes two keys and returns the resulting key.</param>
        /// <param name="comparer">Equality comparer for the result dictionary.</param>
        /// <returns>Flattened dictionary.</returns>
        [NotNull, ElementsCanBeNull]
        public static IDictionary<TKey, TValue> Flatten<TKey, TValue>(
            [NotNull, ElementsCanBeNull] this IDictionary<TKey, TValue> dictionary,
            [NotNull] Func<TKey, TKey, TKey> keySelector, [CanBeNull] IEqualityComparer<TKey> comparer)
        {
            Always.RequiresNotNull(dictionary, nameof(dictionary));
            Always.RequiresNotNull(keySelector, nameof(keySelector));

            // The capacity counts only top-level entries; nested entries grow the result beyond
            // it. A null comparer falls back to the default comparer, and the same comparer is
            // passed down to every nested level.
            var result = new Dictionary<TKey, TValue>(dictionary.Count, comparer ?? EqualityComparer<TKey>.Default);
            foreach (var pair in dictionary)
            {
                var key = pair.Key;
                var value = pair.Value;
                // The value type doubles as the nested-dictionary type, so only values that are
                // themselves IDictionary<TKey, TValue> are expanded; any other value, including
                // null, is copied as is. Nesting of any depth is handled by recursion, and a
                // dictionary that contains itself recurses without end.
                if (value is IDictionary<TKey, TValue> valueDictionary)
                {
                    // Value is dictionary
                    foreach (var childPair in Flatten(valueDictionary, keySelector, comparer))
                    {
                        // Child keys are already combined from deeper levels, so the selector
                        // builds keys outward: for "a" -> "b" -> "c" with (p, c) => p + "." + c
                        // the result key is "a.b.c".
                        var combinedKey = keySelector(key, childPair.Key);
                        // The indexer is used instead of Add, so when two paths combine to the
                        // same key, or a combined key equals a plain key, the entry enumerated
                        // later wins silently.
                        result[combinedKey] = childPair.Value;
                    }
                }
                else
                {
                    // Value is not dictionary
                    result[key] = value;
                }
            }

            return result;
        }

        /// <summary>
        /// Removes all elements that match the conditions defined by the specified predicate.
        /// </summary>
        /// <param name="dictionary">Dictionary to work with.</param>
        /// <param name="match">The <see cref="Predicate{T}"/> delegate that defines the conditions to check against the elements.</param>
        /// <returns>Number of elements removed.</returns>
        public static int RemoveAll<TKey, TValue>(
            [NotNull, ElementsCanBeNull] this IDictionary<TKey, TValue> dictionary,
            [NotNull] Predicate<KeyValuePair<TKey, TValue>> match)
        {
            Always.RequiresNotNull(dictionary, nameof(dictionary));
            Always.RequiresNotNull(match, nameof(match));

            // Matching keys are copied to a list before anything is removed, because removing from
            // the dictionary while enumerating it would invalidate the enumeration.
            List<TKey> keys = (
                from pair in dictionary
                where match(pair)
                select pair.Key).ToList();
            RemoveRange(dictionary, keys);

            // Every collected key was present when enumerated, so the count of keys equals the
            // number of entries removed, provided match does not change the dictionary.
            return keys.Count;
        }

        /// <summary>
        /// Wraps <see cref="IDictionary{TKey,TValue}.Remove"/> with a check whether the key is in the dictionary.
        /// </summary>
        /// <typeparam name="TKey">Type of dictionary keys.</typeparam>
        /// <typeparam name="TValue">Type of dictionary values.</typeparam>
        /// <param name="dictionary">Dictionary to work with.</param>
        /// <param name="key">Key to be searched for.</param>
        /// <exception cref="System.Collections.Generic.KeyNotFoundException"/>
        public static void RemoveExisting<TKey, TValue>(
            [NotNull, ElementsCanBeNull] this IDictionary<TKey, TValue> dictionary, [NotNull] TKey key)
        {
            Always.RequiresNotNull(dictionary, nameof(dictionary));
            Always.RequiresNotNull(key, nameof(key));

            // Remove reports whether the key was present, so the existence check and the removal
            // happen in one call.
            if (!RemoveWithCheck(dictionary, key))
                throw new KeyNotFoundException("Attempt to remove non-existing key from a dictionary.");
        }

        /// <summary>
        /// Removes existing elements from a dictionary.
        /// </summary>
        /// <typeparam name="TKey">Type of dictionary keys.</typeparam>
        /// <typeparam name="TValue">Type of dictionary values.</typeparam>
        /// <param name="dictionary">Dictionary to work with.</param>
        /// <param name="keys">Keys of the items to remove.</param>
        /// <exception cref="System.Collections.Generic.KeyNotFoundException"/>
        public static void RemoveExistingRange<TKey, TValue>(
            [NotNull, ElementsCanBeNull] this IDictionary<TKey, TValue> dictionary, [NotNull] IEnumerable<TKey> keys)
        {
            Always.RequiresNotNull(dictionary, nameof(dictionary));
            Always.RequiresNotNull(keys, nameof(keys));

            foreach (var key in keys)
            {
                // Keys are removed one at a time, so when a key is missing the exception leaves
                // the earlier keys already removed.
                RemoveExisting(dictionary, key);
            }
        }

        /// <summary>
        /// Removes elements from a dictionary corresponding to keys.
        /// </summary>
        /// <typeparam name="TKey">Type of dictionary keys.</typeparam>
        /// <typeparam name="TValue">Type of dictionary values.</typeparam>
        /// <param name="dictionary">Dictionary to work with.</param>
        /// <param name="keys">Keys of the items to remove.</param>
        /// <returns><b>true</b> if all items were removed; <b>false</b> if at least one to be removed does not exist.</returns>
        public static bool RemoveRange<TKey, TValue>(
            [NotNull, ElementsCanBeNull] this IDictionary<TKey, TValue> dictionary, [NotNull] IEnumerable<TKey> keys)
        {
            Always.RequiresNotNull(dictionary, nameof(dictionary));
            Always.RequiresNotNull(keys, nameof(keys));

            var result = true;
            foreach (TKey key in keys)
            {
                // A missing key does not stop the loop; the remaining keys are still removed and
                // only the return value reports the miss. A repeated key is removed once, then
                // counts as missing.
                if (!dictionary.Remove(key))
                    result = false;
            }

            return result;
        }

        /// <summary>
        /// Wraps <see cref="IDictionary{TKey,TValue}.Remove"/> with checks for <b>null</b> pre-conditions.
        /// </summary>
        /// <typeparam name="TKey">Type of dictionary keys.</typeparam>
        /// <typeparam name="TValue">Type of dictionary values.</typeparam>
        /// <param name="dictionary">Dictionary to work with.</param>
        /// <param name="key">Key to be searched for.</param>
        public static bool RemoveWithCheck<TKey, TValue>(
            [NotNull, ElementsCanBeNull] this IDictionary<TKey, TValue> dictionary, [NotNull] TKey key)
        {
            Always.RequiresNotNull(dictionary, nameof(dictionary));
            Always.RequiresNotNull(key, nameof(key));

            return dictionary.Remove(key);
        }

        /// <summary>
        /// Replaces an element that exists in the dictionary with a new value.
        /// </summary>
        /// <typeparam name="TKey">Type of dictionary keys.</typeparam>
        /// <typeparam name="TValue">Type of dictionary values.</typeparam>
        /// <param name="dictionary">Dictionary to work with.</param>
        /// <param name="key">Key of the value to replace.</param>
        /// <param name="value">Value to be assigned with the key.</param>
        /// <exception cref="System.Collections.Generic.KeyNotFoundException"/>
        public static void ReplaceExisting<TKey, TValue>(
            [NotNull, ElementsCanBeNull] this IDictionary<TKey, TValue> dictionary, [NotNull] TKey key,
            [CanBeNull] TValue value)
        {
            Always.RequiresNotNull(dictionary, nameof(dictionary));
            Always.RequiresNotNull(key, nameof(key));
            // Checked before removal so a missing key fails here, leaving the dictionary
            // unchanged, instead of failing later.
            Always.Requires(ContainsKeyWithCheck(dictionary, key), nameof(key));

            // Remove then add, rather than assigning through the indexer, so each step keeps its
            // own existence check. If the add throws, the key stays removed.
            RemoveExisting(dictionary, key);
            AddNew(dictionary, key, value);
        }

        /// <summary>
        /// Clears dictionary and adds from a source of key value pairs.
        /// </summary>
        /// <typeparam name="TKey">Type of dictionary keys.</typeparam>
        /// <typeparam name="TValue">Type of dictionary values.</typeparam>
        /// <param name="dictionary">Dictionary to work with.</param>
        /// <param name="source">Source of elements.</param>
        public static void SetRange<TKey, TValue>(
            [NotNull, ElementsCanBeNull] this IDictionary<TKey, TValue> dictionary,
            [NotNull] IEnumerable<KeyValuePair<TKey, TValue>> source)
        {
            Always.RequiresNotNull(dictionary, nameof(dictionary));
            Always.RequiresNotNull(source, nameof(source));

            // Clearing first makes the result hold exactly the source entries. If the source is
            // this same dictionary, it is already empty when read, so the result is empty.
            dictionary.Clear();
            UpdateRange(dictionary, source);
        }

        /// <summary>
        /// Adds a key/value pair to the dictionary if the dictionary does not already contain the key.
        /// </summary>
        /// <typeparam name="TKey">Type of dictionary keys.</typeparam>
        /// <typeparam name="TValue">Type of dictionary values.</typeparam>
        /// <param name="dictionary">Dictionary to work with.</param>
        /// <param name="key">The key of the element to add.</param>
        /// <param name="value">Value to be added to the dictionary.</param>
        /// <returns><b>true</b> if the key/value pair was added to the dictionary successfully; <b>false</b> if key already exists.</returns>
        public static bool TryAddNew<TKey, TValue>(
            [NotNull, ElementsCanBeNull] this IDictionary<TKey, TValue> dictionary, [NotNull] TKey key,
            [CanBeNull] TValue value)
        {
            Always.RequiresNotNull(dictionary, nameof(dictionary));
            Always.RequiresNotNull(key, nameof(key));

            // Checked first so an existing key returns false; otherwise AddNew would fail its
            // duplicate-key precondition.
            if (ContainsKeyWithCheck(dictionary, key))
                return false;

            AddNew(dictionary, key, value);
            return true;
        }

        /// <summary>
        /// Updates a dictionary with all values in a source.
        /// </summary>
        /// <typeparam name="TKey">Type of dictionary keys.</typeparam>
        /// <typeparam name="TValue">Type of dictionary values.</typeparam>
        /// <param name="dictionary">Dictionary to work with.</param>
        /// <param name="source">Source of elements.</param>
        public static void UpdateRange<TKey, TValue>(
            [NotNull, ElementsCanBeNull] this IDictionary<TKey, TValue> dictionary,
            [NotNull] IEnumerable<KeyValuePair<TKey, TValue>> source)
        {
            Always.RequiresNotNull(dictionary, nameof(dictionary));
            Always.RequiresNotNull(source, nameof(source));

            source.ForAll(pair =>
            {
                // Assigning through the indexer overwrites existing keys, and duplicate keys in
                // the source leave the last value. A null key in the source is not checked here
                // and reaches the dictionary's own indexer.
                dictionary[pair.Key] = pair.Value;
            });
        }

        /// <summary>
        /// Adds a key/value pair to the dictionary if the dictionary does not already contain the key;
        /// otherwise, do nothing.
        /// </summary>
        /// <typeparam name="TKey">Type of dictionary keys.</typeparam>
        /// <typeparam name="TValue">Type of dictionary values.</typeparam>
        /// <param name="dictionary">Dictionary to work with.</param>
        /// <param name="key">The key of the element to add.</param>
        /// <param name="value">Value to be added to the dictionary.</param>
        public static void WeakAdd<TKey, TValue>(
            [NotNull, ElementsCanBeNull] this IDictionary<TKey, TValue> dictionary, [NotNull] TKey key,
            [CanBeNull] TValue value)
        {
            Always.RequiresNotNull(dictionary, nameof(dictionary));
            Always.RequiresNotNull(key, nameof(key));

            // The result is dropped on purpose: an existing key leaves its current value
            // unchanged.
            TryAddNew(dictionary, key, value);
        }
    }
}
