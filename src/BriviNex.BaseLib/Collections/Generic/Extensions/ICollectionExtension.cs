using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Collections.Generic.Extensions
{
/// <summary>
/// Provides extension methods for the <see cref='T:System.Collections.Generic.ICollection`1' /> interface.
/// </summary>
[ComVisible(false)]
public static class ICollectionExtension
{
#region Public Methods at ICollectionT<T>

    /// <summary>
    /// Adds the elements of a sequence to the end of this collection.
    /// </summary>
    /// <typeparam name="T">
    /// The type of the elements of <paramref name="collection"/>.
    /// </typeparam>
    /// <param name="collection">
    /// The collection to add the elements to.
    /// </param>
    /// <param name="source">
    /// The sequence whose elements should be added to the end of this collection.
    /// </param>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para><paramref name="collection"/> is <b>null</b>.</para>
    /// <para>-or-</para>
    /// <para><paramref name="source"/> is <b>null</b>.</para>
    /// </exception>
    /// <exception cref="T:System.NotSupportedException">
    /// The <see cref='T:System.Collections.Generic.ICollection`1' /> is read-only.
    /// </exception>
    public static void AddRange<T>([NotNull] [ItemCanBeNull] this ICollection<T> collection, [NotNull] IEnumerable<T> source)
    {
        // Argument validation
        Always.RequiresNotNull(collection, nameof(collection));
        Always.RequiresNotNull(source, nameof(source));

        // Items are added one at a time; if Add throws midway, the items already added remain.
        source.ForAll(collection.Add);
    }

    /// <summary>
    /// Removes from a collection an item that exists in the collection; no operation in release build if the item does not exist.
    /// </summary>
    /// <typeparam name="T">The type of the elements of <paramref name="collection"/>.</typeparam>
    /// <param name="collection">The collection to remove the element from.</param>
    /// <param name="item">The item.</param>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para><paramref name="collection"/> is <b>null</b>.</para>
    /// <para>-or-</para>
    /// <para><paramref name="item"/> is <b>null</b>.</para>
    /// </exception>
    /// <exception cref="T:System.NotSupportedException">
    /// The <see cref='T:System.Collections.Generic.ICollection`1' /> is read-only.
    /// </exception>
    public static void RemoveExisting<T>([NotNull] [ItemCanBeNull] this ICollection<T> collection, [NotNull] T item)
    {
        // Argument validation
        Always.RequiresNotNull(collection, nameof(collection));
        // Null is rejected here even for collections whose ItemCanBeNull allows null elements.
        Always.RequiresNotNull(item, nameof(item));

        // The presence check comes first because Remove only reports absence by its return value,
        // which is ignored below.
        Always.Requires(collection.Contains(item), "Attempt to remove non-existing item from a collection.");

        collection.Remove(item);
    }

    /// <summary>
    /// Removes the first occurrence of each item in a specified sequence from the collection.
    /// </summary>
    /// <typeparam name="T">The type of the elements of <paramref name="collection"/>.</typeparam>
    /// <param name="collection">The collection to remove the elements from.</param>
    /// <param name="items">The sequence of items to be removed from the collection.</param>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para><paramref name="collection"/> is <b>null</b>.</para>
    /// <para>-or-</para>
    /// <para><paramref name="items"/> is <b>null</b>.</para>
    /// </exception>
    /// <exception cref="T:System.NotSupportedException">
    /// The <see cref='T:System.Collections.Generic.ICollection`1' /> is read-only.
    /// </exception>
    public static void RemoveRange<T>([NotNull] [ItemCanBeNull] this ICollection<T> collection, [NotNull] IEnumerable<T> items)
    {
        // Argument validation
        Always.RequiresNotNull(collection, nameof(collection));
        Always.RequiresNotNull(items, nameof(items));

        foreach (T item in items)
        {
            // Only one occurrence is removed for each listed item; absent items are skipped
            // without error, and the same item listed twice removes two copies.
            collection.Remove(item);
        }
    }

    /// <summary>
    /// Replaces the contents of the collection with the elements of a sequence.
    /// </summary>
    /// <typeparam name="T">
    /// The type of the elements of <paramref name="collection"/>.
    /// </typeparam>
    /// <param name="collection">
    /// The collection to set the elements to.
    /// </param>
    /// <param name="source">
    /// The sequence whose elements should be set to the collection.
    /// </param>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para><paramref name="collection"/> is <b>null</b>.</para>
    /// <para>-or-</para>
    /// <para><paramref name="source"/> is <b>null</b>.</para>
    /// </exception>
    /// <exception cref="T:System.NotSupportedException">
    /// The <see cref='T:System.Collections.Generic.ICollection`1' /> is read-only.
    /// </exception>
    public static void SetRange<T>([NotNull] [ItemCanBeNull] this ICollection<T> collection, [NotNull] IEnumerable<T> source)
    {
        // Argument validation
        Always.RequiresNotNull(collection, nameof(collection));
        Always.RequiresNotNull(source, nameof(source));

        // Clearing happens before the source is read, so if the source is a view over this same
        // collection it yields nothing.
        collection.Clear();

        // If the source throws partway through, the collection is left holding only the items
        // added so far.
        collection.AddRange(source);
    }

#endregion
}
}
