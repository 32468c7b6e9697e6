using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
    /// <summary>
    /// A minimalistic substitute for <see cref="SortedList{TKey,TValue}"/> generic collection.
    /// This class can store multiple items with the same key and provides access to item based on its index.
    /// This is a simple and limited version of that collection, because it is used internal (just enough
    /// for the library needs.
    /// </summary>
    internal class SortedListWithSameKey<TKey, TValue> where TKey : IComparable
    {
        /// <summary>
        /// The list where elements are actually stored.
        /// </summary>
        [NotNull]
        private readonly List<KeyValuePair<TKey, TValue>> _list = new List<KeyValuePair<TKey, TValue>>();

        /// <summary>
        /// Gets the number of elements.
        /// </summary>
        public int Count
        {
            get { return _list.Count; }
        }

        /// <summary>
        /// Adds an element to the collection, and sorts the collection, so that the element is in its place by its key.
        /// If there are elements with the same key value, then the new element can either be inserted before or after
        /// all the rest of existing elements with the same key.
        /// </summary>
        /// <param name="key">The element key, as a <see cref="TKey"/> structure.</param>
        /// <param name="value">The element value, as a <see cref="TValue"/> structure.</param>
        /// <param name="ifSameKeyInsertBefore">If true, the element is placed before all existing element's with the same key.</param>
        public void Add([NotNull] TKey key, [NotNull] TValue value, bool ifSameKeyInsertBefore)
        {
            key.RequiresNotNull(nameof(key));
            value.RequiresNotNull(nameof(value));

            KeyValuePair<TKey, TValue> keyValuePair = new KeyValuePair<TKey, TValue>(key, value);
            // An empty list skips the backward scan, which would otherwise never insert anything.
            if (_list.Count == 0)
            {
                _list.Add(keyValuePair);
            }
            else
            {
                // The scan goes from the end because items arriving in roughly ascending order
                // stop after one comparison. Each insert is still O(n) because of list shifting.
                for (int i = _list.Count-1; i >= 0; --i)
                {
                    // The new key is compared to existing keys, so TKey.CompareTo decides the
                    // order. Equal results keep elements grouped with their run of equal keys.
                    int comparison = key.CompareTo(_list[i].Key);
                    if (comparison > 0)
                    {
                        // We jumped over the spot -- the key is greater than the key of the existing element

                        // Insert the new element after the current existing element
                        _list.Insert(i + 1, keyValuePair);

                        // Don't try again, exit the loop now
                        break;
                    }
                    else if (comparison == 0)
                    {
                        // There was the same key -- the keys are identical.
                        if (ifSameKeyInsertBefore)
                        {
                            // Go back until there are no elements with the same key
                            int j = i; 
                            // This walks back to the first element of the run of equal keys. For
                            // example, with keys [1,2,2,2,3] the new 2 goes in at index 1.
                            while (j > 0 && key.CompareTo(_list[j-1].Key) == 0)
                            {
                                j--;
                            }
                            _list.Insert(j, keyValuePair);
                        }
                        else
                        {
                            // Go forward until there are no elements with the same key
                            int j = i; 
                            // This walks forward to the last element of the run. In [1,2,2,2,3] it
                            // stops at index 3, so the new 2 goes in at index 4, which keeps equal
                            // keys in first-in first-out order.
                            while (j < (_list.Count-1) && key.CompareTo(_list[j+1].Key) == 0)
                            { 
                                j++;
                            }
                            _list.Insert(j+1, keyValuePair);
                        }

                        // Don't try again, exit the loop now
                        break;
                    }
                    // Else continue the loop and look again.

                    // The key is smaller than all existing keys -- insert it before everything.
                    if (i == 0)
                    {
                        // This is reached only when every existing key is greater, so the element
                        // becomes the new first element. The loop then ends because i is 0.
                        _list.Insert(0, keyValuePair);
                    }
                }
            }
        }

        /// <summary>
        /// Removes all elements from the collection.
        /// </summary>
        public void Clear()
        {
            _list.Clear();
        }

        /// <summary>
        /// Returns an element at a given index.
        /// </summary>
        /// <param name="index">Index in the collection. Collection says that the index does not need to start
        /// with 0; anyway, in our implementation it is also 0-based.</param>
        public KeyValuePair<TKey, TValue> ElementAt(int index)
        {
            // Only the lower bound is a contract. An index at or past Count throws from List.
            Contract.Requires(index >= 0);
            return _list[index];
        }

        /// <summary>
        /// Removes an element at a given index.
        /// </summary>
        /// <param name="index">Index in the collection. Collection says that the index does not need to start
        /// with 0; anyway, in our implementation it is also 0-based.</param>
        public void RemoveAt(int index)
        {
            Contract.Requires(index >= 0);
            _list.RemoveAt(index);
        }

        #region Code Contracts

        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_list != null);
        }

        #endregion
    }
}
