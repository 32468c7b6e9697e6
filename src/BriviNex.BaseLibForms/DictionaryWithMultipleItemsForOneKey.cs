/*
 * A dictionary from each key to a list of values, with per-key Add and Remove overloads that
 * create, repair and shrink those lists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms
{

internal class DictionaryWithMultipleItemsForOneKey<TKey, TValue> : Dictionary<TKey, List<TValue>>
{

    public DictionaryWithMultipleItemsForOneKey()
    {
    }

    public DictionaryWithMultipleItemsForOneKey([NotNull] IEqualityComparer<TKey> comparer)
        : base(comparer)
    {
        Contract.Requires<ArgumentNullException>(comparer != null);
    }

    public void Add([NotNull] TKey key, [CanBeNull] TValue value)
    {
        Contract.Requires<ArgumentNullException>(key != null);
        List<TValue> list = null;
        if (!TryGetValue(key, out list))
        {
            list = new List<TValue>();
            // This binds to the base Dictionary Add, because inside this generic class a
            // List<TValue> does not convert to TValue.
            Add(key, list);
        }
        else
        {
            // A key can map to a null list if it was set through the indexer; that null list is
            // replaced by an empty one.
            if (list == null)
            {
                list = new List<TValue>();
                this[key] = list;
            }
        }

        // Do not add nulls
        if (!Equals(value, null))
        {
            // Null values are skipped, but the key still gets its list, so Add(k, null) leaves k
            // with an empty list.
            list.Add(value);
        }
    }

    public void Remove([NotNull] TKey key, [NotNull] TValue value)
    {
        Contract.Requires<ArgumentNullException>(key != null);
        Contract.Requires<ArgumentNullException>(value != null);
        List<TValue> list;
        if (TryGetValue(key, out list))
        {
            if (list != null)
            {
                // Only the first equal item is removed. After Add(k, 1) twice, Remove(k, 1) leaves
                // [1]. A list that becomes empty stays under its key.
                int index = list.IndexOf(value);
                if (index >= 0)
                    list.RemoveAt(index);
            }
        }
    }
}

}
