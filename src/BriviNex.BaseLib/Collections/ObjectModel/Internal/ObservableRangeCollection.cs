using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Collections.ObjectModel.Internal;

/// <summary>
/// Represents a dynamic data collection that implements the
/// INotifyCollectionChanged interface and provides notifications
/// for changes in collection and adding and removing a range of elements.
/// </summary>
/// <typeparam name="T">The type of items in the collection.</typeparam>
[Serializable]
[ComVisible(false)]
[CLSCompliant(true)]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
public class ObservableRangeCollection<T> : ObservableCollection<T>
{
    /// <summary>
    /// Initializes a new instance of this class that is empty.
    /// </summary>
    public ObservableRangeCollection()
    {
    }

    /// <summary>
    /// Initializes a new instance of the class that contains elements copied
    /// from the provided collection.
    /// </summary>
    /// <param name="collection">
    /// The collection from which to copy elements.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="collection"/> is <see langword="null" />.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    public ObservableRangeCollection([NotNull] IEnumerable<T> collection)
        : base(collection.PassThroughNonNull(nameof(collection)))
    {
    }

    /// <summary>
    /// Adds a range of items to the collection.
    /// </summary>
    /// <param name="collection">The collection of items to add to the collection.</param>
    public void AddRange([NotNull] IEnumerable<T> collection)
    {
        collection.RequiresNotNull(nameof(collection));

        // The input is materialised once so that a lazy sequence is enumerated only a single time
        // and the same list is reported in the event.
        List<T> itemList = collection.ToList();
        foreach (T item in itemList)
        {
            // Items are added to the inner list directly, which bypasses the per-item events; one
            // Add event for the whole batch is raised afterwards.
            Items.Add(item);
        }
        // The event carries every added item and no start index.
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, itemList));
    }

    /// <summary>
    /// Removes the specified collection of items from the collection.
    /// </summary>
    /// <param name="collection">The items to remove.</param>
    public void RemoveRange([NotNull] IEnumerable<T> collection)
    {
        collection.RequiresNotNull(nameof(collection));

        // Materialised first so that removing from this collection cannot disturb enumeration when
        // the argument is this collection itself.
        List<T> itemList = collection.ToList();
        foreach (T item in itemList)
        {
            // Only the first equal occurrence is removed per entry, and items not present are
            // skipped silently, yet they still appear in the Remove event.
            Items.Remove(item);
        }
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, itemList));
    }

    /// <summary>
    /// Clears the collection and adds a single item.
    /// </summary>
    /// <param name="item">The item to replace the collection with.</param>
    public void Replace([CanBeNull] T item)
    {
        // A single item is wrapped in an array so that the replacement goes through the same path
        // and raises one Reset.
        ReplaceRange(new[] { item });
    }

    /// <summary>
    /// Clears the collection and adds the collection of items.
    /// </summary>
    /// <param name="collection">The items to add to the collection.</param>
    public void ReplaceRange([NotNull] IEnumerable<T> collection)
    {
        collection.RequiresNotNull(nameof(collection));

        // Clearing and refilling the inner list raises no per-item events; a single Reset follows,
        // so listeners must rebuild from scratch.
        List<T> itemList = collection.ToList();
        Items.Clear();
        foreach (T item in itemList)
        {
            Items.Add(item);
        }
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }
}
