using System;
using System.Collections.Generic;
using JetBrains.Annotations;


namespace BriviNex.EasyOpc.Implementation.NetApi
{

/// <summary>
/// Implementation of a list that can store elements with the same key.
/// </summary>
internal class SortedListWithSameKey<TKey, TValue>
    where TKey : IComparable
{
    // -----
    // Data
    // -----

    [NotNull]
    private readonly List<KeyValuePair<TKey, TValue>> _list = new List<KeyValuePair<TKey, TValue>>();

    // -------------
    // Constructors
    // -------------

    // -----------
    // Properties
    // -----------

    /// <summary>
    /// The number of elements in this list.
    /// </summary>
    /// <value>
    /// The number of key-value pairs in this list.
    /// </value>
    public int Count
    {
        get { return _list.Count; }
    }

    // --------
    // Methods
    // --------
    #region Methods

    /// <summary>
    /// Adds an element with the specified key and value into the sorted list.
    /// </summary>
    /// <param name="key">
    /// The key to store the element at.
    /// </param>
    /// <param name="value">
    /// The value of the element to add.
    /// </param>
    /// <param name="ifSameKeyInsertBefore">
    /// <see langword="true"/>: Insert new element before first existing element that is equal to the inserted element.
    /// <see langword="false"/>: Insert new element after all existing elements that are equal
    /// to the inserted element (the new element will become the last one among the equal ones).
    /// </param>
    /// <remarks>
    /// <para>
    /// Elements that are inserted after the last element or before the first element of the list
    /// always appear as the last one or the first one, as expected.
    /// </para>
    /// </remarks>
    public void Add([NotNull] TKey key, [NotNull] TValue value, bool ifSameKeyInsertBefore)
    {
        // Holds the index to insert at; staying -1 means no position was found and the pair is
        // appended. The scan is linear, so each Add costs O(n) comparisons plus the shift done by
        // Insert.
        int smallestGreaterValueIndex = -1;
        for (int i = 0; i < _list.Count; i++)
        {
            int compareResult = _list[i].Key.CompareTo(key);
            // Inserting at the first equal key puts the new pair ahead of all its equals, e.g.
            // with keys 1,2,2,3 and key 2 the index is 1.
            if (ifSameKeyInsertBefore && (compareResult == 0))
            {
                smallestGreaterValueIndex = i;
                break;
            }
            // Without the before-flag, equal keys are passed over, so the first strictly greater
            // key is chosen and the new pair lands after all its equals; with keys 1,2,2,3 and key
            // 2 the index is 3.
            if (compareResult > 0)
            {
                smallestGreaterValueIndex = i;
                break;
            }
        }
        // Reached when the list is empty or every key compares less than or equal to the new one,
        // so appending keeps the list sorted.
        if (smallestGreaterValueIndex < 0)
        {
            _list.Add(new KeyValuePair<TKey, TValue>(key, value));
        }
        else
        {
            _list.Insert(smallestGreaterValueIndex, new KeyValuePair<TKey, TValue>(key, value));
        }
    }

    /// <summary>
    /// Removes all items from this list.
    /// </summary>
    public void Clear()
    {
        _list.Clear();
    }

    /// <summary>
    /// Returns the element at the specified index.
    /// </summary>
    /// <param name="index">
    /// The index of the element in this list.
    /// </param>
    /// <returns>
    /// The key-value pair at the specified index.
    /// </returns>
    public KeyValuePair<TKey, TValue> ElementAt(int index)
    {
        return _list[index];
    }

    /// <summary>
    /// Removes the element at the specified index.
    /// </summary>
    /// <param name="index">
    /// The index of the element to remove.
    /// </param>
    public void RemoveAt(int index)
    {
        _list.RemoveAt(index);
    }

    #endregion Methods

    // -----------------------------
    // Invariant-checking method(s)
    // -----------------------------

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}

} // namespace BriviNex.EasyOpc.Implementation.NetApi
