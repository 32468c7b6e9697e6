using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Collections.ObjectModel.Internal;

/// <content>
/// The collection change notification functionality.
/// </content>

public partial class ObservableKeyedCollection<TKey, TItem>
{
    /// <summary>
    /// Occurs when an item is added, removed, changed, moved or the entire collection is refreshed.
    /// </summary>
    [field: NonSerialized]
    [Description("Occurs when an item is added, removed, changed, moved, or the entire list is refreshed.")]
    [DisplayName("Collection Changed")]
    public event NotifyCollectionChangedEventHandler? CollectionChanged;

    /// <summary>
    /// Sets the item at the specified index.
    /// </summary>
    /// <param name="index">The zero-based index of the element that should be set.</param>
    /// <param name="item">
    /// The new value of the element.
    /// Can be <see langword="null" /> for reference types.
    /// </param>
    /// <remarks>
    /// This override raises an event of type <see cref="NotifyCollectionChangedAction.Replace" />.
    /// </remarks>
    protected override void SetItem(int index, TItem item)
    {
        // The base class must store the item first so that the notification is raised only after
        // the change succeeded; if the base throws, no event is sent.
        TItem oldItem = this[index];
        base.SetItem(index, item);
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, item, oldItem, index));
    }

    /// <summary>
    /// Inserts an element into this instance.
    /// </summary>
    /// <param name="index">
    /// The zero-based index at which <paramref name="item" /> should be inserted.
    /// </param>
    /// <param name="item">
    /// The new value of the element.
    /// Can be <see langword="null" /> for reference types.
    /// </param>
    /// <exception cref="ArgumentException">An element with the same key already exists.</exception>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="index" /> is less than zero.
    /// -or-
    /// <paramref name="index" /> is greater than <see cref="Collection{T}.Count" />.
    /// </exception>
    /// <remarks>
    /// This override raises an event of type <see cref="NotifyCollectionChangedAction.Add" />.
    /// </remarks>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    protected override void InsertItem(int index, TItem item)
    {
        // Insertion runs first so that a duplicate key or a bad index throws before any Add event
        // is raised.
        base.InsertItem(index, item);
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
    }

    /// <summary>
    /// Removes all elements from this instance.
    /// </summary>
    /// <remarks>
    /// This override raises an event of type <see cref="NotifyCollectionChangedAction.Reset" />.
    /// </remarks>
    protected override void ClearItems()
    {
        // Clearing gives no removed items to report, so listeners receive a Reset and must reread
        // the whole collection.
        base.ClearItems();
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    /// <summary>
    /// Removes the element at the specified index from this instance.
    /// </summary>
    /// <param name="index">
    /// The zero-based index of the element to remove.
    /// </param>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="index" /> is less than zero.
    /// -or-
    /// <paramref name="index" /> is equal to or greater than <see cref="Collection{T}.Count" />.
    /// </exception>
    /// <remarks>
    /// This override raises an event of type <see cref="NotifyCollectionChangedAction.Remove" />.
    /// </remarks>
    protected override void RemoveItem(int index)
    {
        // The item must be read before removal, because afterwards the index no longer points at
        // it. The Remove event carries the index of the removed item.
        TItem removedItem = this[index];
        base.RemoveItem(index);
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removedItem, index));
    }

    /// <summary>
    /// Raises the <see cref="CollectionChanged" /> event with the provided arguments.
    /// </summary>
    /// <param name="eventArgs">Arguments of the CollectionChanged event.</param>
    private void OnCollectionChanged([NotNull] NotifyCollectionChangedEventArgs eventArgs)
    {
        // Copying the delegate through the null-conditional call keeps a handler that unsubscribes
        // meanwhile from causing a null dereference.
        CollectionChanged?.Invoke(this, eventArgs);
    }
}
