/*
 * Keeps key/value pairs in ascending key order in one list while allowing repeated keys; Add finds
 * the slot with a linear scan, and callers read and remove entries by position.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
    internal class SortedListWithSameKey<TKey, TValue>
        where TKey : IComparable
    {
        public int Count
        {
            get
            {
                return _list.Count;
            }
        }

        /// <summary>
        /// With keys 1,2,2,3, adding key 2 with ifSameKeyInsertBefore true stops at index 1, ahead
        /// of the existing 2s; with false it passes the equal keys and stops at index 3, after
        /// them.
        /// </summary>
        public void Add(
            [NotNull] TKey key, [NotNull] TValue value, bool ifSameKeyInsertBefore)
        {
            int newIndex = -1;
            int i = 0;
            while (i < _list.Count)
            {
                int compareKey = _list[i].Key.CompareTo(key);

                if (ifSameKeyInsertBefore && compareKey == 0)
                {
                    newIndex = i;
                    break;
                }

                if (compareKey > 0)
                {
                    newIndex = i;
                    break;
                }

                i++;
            }

            // No larger key was found, which includes an empty list, so the pair goes at the end.
            if (newIndex < 0)
                _list.Add(new KeyValuePair<TKey, TValue>(key, value));
            else
                _list.Insert(newIndex, new KeyValuePair<TKey, TValue>(key, value));
        }

        public void Clear()
        {
            _list.Clear();
        }

        public KeyValuePair<TKey, TValue> ElementAt(int index)
        {
            return _list[index];
        }

        public void RemoveAt(int index)
        {
            _list.RemoveAt(index);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        // ReSharper disable once InconsistentNaming
        [NotNull] private readonly List<KeyValuePair<TKey, TValue>> _list = new List<KeyValuePair<TKey, TValue>>();
    }
}
