using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Collections.Generic.Implementation
{
/// <summary>
/// Wraps a strongly-typed collection of the base class so that it appears as a collection of the descendant class,
/// using a cast for every element that is read.
/// </summary>
/// <typeparam name="TSource">The type of the elements of the source sequence.</typeparam>
/// <typeparam name="TResult">The type of the elements of the target sequence. The type must be a descendant of (or the same as)
/// the type of the <typeparamref name="TSource"/> generic type parameter.</typeparam>
internal class CastingCollection<TSource, TResult> : ICollection<TResult> where TResult: TSource
{
#region Private Fields

    /// <summary>
    /// Only this reference is held, so every change goes straight to the wrapped collection.
    /// </summary>
    [NotNull]
    [ItemCanBeNull]
    private readonly ICollection<TSource> _innerCollection;
#endregion

#region Construction

    /// <summary>
    /// Initializes an instance of the <see cref='CastingCollection{TSource,TResult}' /> class.
    /// </summary>
    /// <param name="innerCollection">The collection that is externally presented as a collection of the <typeparamref name="TResult"/> type.</param>
    public CastingCollection([NotNull] [ItemCanBeNull] ICollection<TSource> innerCollection)
    {
        _innerCollection = innerCollection;
    }

#endregion

#region ICollection<T> members

    /// <summary>
    /// Returns an enumerator that iterates through the casted collection.
    /// </summary>
    /// <returns>An enumerator for the collection.</returns>
    /// <seealso cref='ICollection{T}.GetEnumerator' />
    public IEnumerator<TResult> GetEnumerator()
    {
        // Each element is cast as it is read, so an element that is not a TResult throws
        // InvalidCastException during enumeration, not at construction.
        return _innerCollection.Cast<TResult>().GetEnumerator();
    }

    /// <summary>
    /// The non-generic enumerator returns the inner elements without the cast.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator()
    {
        return _innerCollection.GetEnumerator();
    }

    /// <summary>
    /// Adds an item to the collection.
    /// </summary>
    /// <param name="item">The object to add.</param>
    /// <seealso cref="ICollection{T}.Add" />
    public void Add(TResult item)
    {
        // Always succeeds at the type level, since TResult derives from TSource.
        _innerCollection.Add(item);
    }

    /// <summary>
    /// Removes all elements from the collection.
    /// </summary>
    /// <seealso cref="ICollection{T}.Clear" />
    public void Clear()
    {
        _innerCollection.Clear();
    }

    /// <summary>
    /// Determines whether the collection contains a specific value.
    /// </summary>
    /// <param name="item">The object to locate.</param>
    /// <returns><b>true</b> if the collection contains the specified object; otherwise <b>false</b>.</returns>
    /// <seealso cref="ICollection{T}.Contains" />
    public bool Contains(TResult item)
    {
        // Lookups use the inner collection's equality.
        return _innerCollection.Contains(item);
    }

    /// <summary>
    /// Copies the elements of the collection to an <see cref="Array"/>, starting at a particular
    /// <see cref="Array"/> index.
    /// </summary>
    /// <param name="array">The one-dimensional <see cref="Array"/> that is the destination of the elements
    /// copied from the collection. The <see cref="Array"/> must have zero-based indexing.</param>
    /// <param name="arrayIndex">The zero-based index in <paramref name="array"/> at which copying begins.</param>
    /// <seealso cref="ICollection{T}.CopyTo" />
    public void CopyTo([ItemCanBeNull] TResult[] array, int arrayIndex)
    {
        // This implementation first copies to a separate array, and then casts the elements. This is maybe
        // better in multi-threaded environment.
        int count = _innerCollection.Count;
        // The size is read once; if the inner collection grows before CopyTo runs, the inner
        // CopyTo sees a buffer that is too small.
        TSource[] tempArray = new TSource[count];
        _innerCollection.CopyTo(tempArray, 0);
        for (int index = 0;  index < count;  index++)
        {
            // Bounds of the destination are left to array indexing, so a short target throws
            // IndexOutOfRangeException partway through and leaves earlier slots written.
            array[arrayIndex + index] = (TResult)tempArray[index];
        }
    }

    /// <summary>
    /// Removes the first occurrence of a specific object from the collection,
    /// and returns <b>true</b> if the value was found; otherwise, <b>false</b>.
    /// </summary>
    /// <param name="item">The object to remove.</param>
    /// <returns><b>true</b> if the value was found in the collection and removed;
    /// otherwise, <b>false</b>.</returns>
    /// <seealso cref="ICollection{T}.Remove" />
    public bool Remove(TResult item)
    {
        return _innerCollection.Remove(item);
    }

    // CopyTo: see above
    // Count: see below
    // IsReadOnly: see below

#endregion

#region ICollection<T> members

    /// <summary>
    /// Gets the number of elements contained in the collection.
    /// </summary>
    /// <seealso cref="ICollection{T}.Count" />
    public int Count
    {
        get { return _innerCollection.Count; }
    }

    /// <summary>
    /// Gets a value indicating whether the collection is read-only.
    /// </summary>
    /// <seealso cref="ICollection{T}.IsReadOnly" />
    public bool IsReadOnly
    {
        get { return _innerCollection.IsReadOnly; }
    }

#endregion
}
}
