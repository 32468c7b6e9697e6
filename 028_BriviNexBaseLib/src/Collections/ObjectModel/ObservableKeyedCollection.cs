using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Collections.ObjectModel
{
/// <summary>
/// Represents a keyed collection that notifies listeners when collection changes.
/// </summary>
/// <typeparam name="TKey">
/// The key type.
/// </typeparam>
/// <typeparam name="TItem">
/// The item type.
/// </typeparam>
[Serializable]
[ComVisible(false)]
public abstract class ObservableKeyedCollection<TKey, TItem> : KeyedCollection<TKey, TItem>, INotifyCollectionChanged
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ObservableKeyedCollection&lt;TKey, TItem&gt;" /> class.
    /// </summary>
    protected ObservableKeyedCollection() {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ObservableKeyedCollection&lt;TKey, TItem&gt;" /> class that employs the default equality comparer for the key type.
    /// </summary>
    /// <param name="comparer">The equality comparer to use to determine whether keys are equal. Specify <see langword="null" /> to use the default comparer for the type of the key, as returned by <see cref="P:System.Collections.Generic.EqualityComparer`1.Default" />.</param>
    protected ObservableKeyedCollection([CanBeNull] IEqualityComparer<TKey> comparer) :
        base(comparer) {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ObservableKeyedCollection&lt;TKey, TItem&gt;" /> class that employs the specified equality comparer for the key type.
    /// </summary>
    /// <param name="comparer">The equality comparer to use to determine whether keys are equal.  Specify <see langword="null" /> to use the default comparer for the type of the key, as returned by <see cref="P:System.Collections.Generic.EqualityComparer`1.Default" />.</param>
    /// <param name="dictionaryCreationThreshold">The number of elements that the collection can hold without creating a lookup dictionary, or -1 to specify that a lookup dictionary is never created.</param>
    protected ObservableKeyedCollection([CanBeNull] IEqualityComparer<TKey> comparer,
        int dictionaryCreationThreshold) :
            base(comparer, dictionaryCreationThreshold) {
    }


    #region Events
    /// <summary>
    /// The field is kept out of serialization because the class is Serializable and handlers must
    /// not be serialized with it.
    /// </summary>
    [field: NonSerialized]
    public event NotifyCollectionChangedEventHandler CollectionChanged;
    #endregion

    #region Internal (Protected) Methods
    /// <summary>
    /// Replaces the item at the specified index.
    /// </summary>
    /// <param name="index">The zero-based index of the element to replace.</param>
    /// <param name="item">The new value for the element at the specified index.</param>
    protected override void SetItem(int index, [CanBeNull] TItem item)
    {
        // The base call runs first, so listeners only hear about changes that succeeded; if the
        // base throws, no event is raised.
        TItem oldItem = this[index];
        base.SetItem(index, item);
        // The Replace event carries the new item, the old item and their index.
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, item, oldItem, index));
    }

    /// <summary>
    /// Inserts a new element in the collection at a given index. 
    /// </summary>
    /// <param name="index">The index to insert the value at.</param>
    /// <param name="item">The value to insert.</param>
    protected override void InsertItem(int index, [CanBeNull] TItem item)
    {
        // The event is raised only after KeyedCollection has added the key, so a duplicate key
        // throws first and no event is raised.
        base.InsertItem(index, item);
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
    }

    /// <summary>
    /// Clears the dictionary of all the items.
    /// </summary>
    protected override void ClearItems() {
        // Reset is the only action that fits, because the removed items are no longer available.
        base.ClearItems();
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    /// <summary>
    /// Removes the value at the specified index.
    /// </summary>
    /// <param name="index">The index of the item to remove.</param>
    protected override void RemoveItem(int index)
    {
        // The item is read before removal, since after the base call the index points at the next
        // element.
        TItem item = this[index];
        base.RemoveItem(index);
        // Remove is raised with the index of the removed item.
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
    }
    #endregion


    /// <summary>
    /// All overrides pass a fully built args object through here.
    /// </summary>
    private void OnCollectionChanged([NotNull] NotifyCollectionChangedEventArgs eventArgs) {
        // Code contracts
        ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
    }
}
}
