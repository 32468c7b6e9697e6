using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Collections.ThreadSafe
{
    /// <summary>
    /// A high performance unordered thread-safe set.
    /// </summary>
    /// <typeparam name="T">The type of elements in the set.</typeparam>
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Serializable]
    public class ThreadSafeSet<T> : ISet<T>
    {
        /// <summary>
        /// Serves as both the storage and the lock. Each member wraps exactly one HashSet call in
        /// lock(_hashSet).
        /// </summary>
        [NotNull]
        private readonly HashSet<T> _hashSet;

        /// <summary>
        /// Initializes a new instance of the <see cref="ThreadSafeSet{T}" /> class.
        /// </summary>
        public ThreadSafeSet() : this(new HashSet<T>()) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ThreadSafeSet{T}" /> class.
        /// </summary>
        /// <param name="comparer">The comparer.</param>
        public ThreadSafeSet([CanBeNull] IEqualityComparer<T> comparer) : this(new HashSet<T>(comparer)) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ThreadSafeSet{T}" /> class.
        /// </summary>
        /// <param name="collection">The collection whose elements are copied to the new set.</param>
        public ThreadSafeSet([NotNull] IEnumerable<T> collection) : this(new HashSet<T>(collection))
        {
            // The check runs after the HashSet is built from collection in the chained
            // constructor. A null collection therefore fails inside HashSet first.
            ContractUtils.RequiresNotNull(collection, nameof(collection));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ThreadSafeSet{T}" /> class.
        /// </summary>
        /// <param name="collection">The collection whose elements are copied to the new set.</param>
        /// <param name="comparer">The comparer.</param>
        public ThreadSafeSet([NotNull] IEnumerable<T> collection, [CanBeNull] IEqualityComparer<T> comparer) : this(new HashSet<T>(collection, comparer))
        {
            ContractUtils.RequiresNotNull(collection, nameof(collection));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ThreadSafeSet{T}" /> class.
        /// </summary>
        /// <param name="hashSet">The inner hash set.</param>
        private ThreadSafeSet([NotNull] HashSet<T> hashSet)
        {
            // The private constructor is the one all public constructors funnel into, each passing
            // a freshly built set.
            ContractUtils.RequiresNotNull(hashSet, nameof(hashSet));
            _hashSet = hashSet;
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// An <see cref="IEnumerator{T}" /> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<T> GetEnumerator()
        {
            // Only the creation of the enumerator is locked, not the iteration itself. A write
            // made while a caller iterates makes HashSet's enumerator throw
            // InvalidOperationException.
            lock (_hashSet)
                return _hashSet.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="IEnumerator" /> object that can be used to iterate through the collection.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            lock (_hashSet)
                return ((IEnumerable)_hashSet).GetEnumerator();
        }

        /// <summary>
        /// This is the explicit ICollection form of Add, which discards the "already present"
        /// result that the public Add returns.
        /// </summary>
        void ICollection<T>.Add([CanBeNull] T item)
        {
            lock (_hashSet)
                _hashSet.Add(item);
        }

        /// <summary>
        /// Modifies the current set so that it contains all elements that are present in the current set, in the specified collection, or in both.
        /// </summary>
        /// <param name="other">The collection to compare to the current set.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public void UnionWith(IEnumerable<T> other)
        {
            // Each bulk operation holds the lock while it enumerates other. If other is this same
            // set, or lazily takes locks itself, the order in which locks are taken matters.
            NoContract.RequiresNotNull(other, nameof(other));
            lock (_hashSet)
            {
                _hashSet.UnionWith(other);
            }
        }

        /// <summary>
        /// Modifies the current set so that it contains only elements that are also in a specified collection.
        /// </summary>
        /// <param name="other">The collection to compare to the current set.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public void IntersectWith(IEnumerable<T> other)
        {
            NoContract.RequiresNotNull(other, nameof(other));
            lock (_hashSet)
            {
                _hashSet.IntersectWith(other);
            }
        }

        /// <summary>
        /// Removes all elements in the specified collection from the current set.
        /// </summary>
        /// <param name="other">The collection to compare to the current set.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId="0#")]
        public void ExceptWith(IEnumerable<T> other)
        {
            NoContract.RequiresNotNull(other, nameof(other));
            lock (_hashSet)
            {
                _hashSet.ExceptWith(other);
            }
        }

        /// <summary>
        /// Modifies the current set so that it contains only elements that are present either in the current set or in the specified collection, but not both.
        /// </summary>
        /// <param name="other">The collection to compare to the current set.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId="0#")]
        public void SymmetricExceptWith(IEnumerable<T> other)
        {
            NoContract.RequiresNotNull(other, nameof(other));
            lock (_hashSet)
            {
                _hashSet.SymmetricExceptWith(other);
            }
        }

        /// <summary>
        /// Determines whether a set is a subset of a specified collection.
        /// </summary>
        /// <param name="other">The collection to compare to the current set.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId="0#")]
        public bool IsSubsetOf(IEnumerable<T> other)
        {
            NoContract.RequiresNotNull(other, nameof(other));
            lock (_hashSet)
            {
                return _hashSet.IsSubsetOf(other);
            }
        }

        /// <summary>
        /// Determines whether the current set is a superset of a specified collection.
        /// </summary>
        /// <param name="other">The collection to compare to the current set.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId="0#")]
        public bool IsSupersetOf(IEnumerable<T> other)
        {
            NoContract.RequiresNotNull(other, nameof(other));
            lock (_hashSet)
            {
                return _hashSet.IsSupersetOf(other);
            }
        }

        /// <summary>
        /// Determines whether the current set is a proper superset of a specified collection.
        /// </summary>
        /// <param name="other">The collection to compare to the current set.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId="0#")]
        public bool IsProperSupersetOf(IEnumerable<T> other)
        {
            NoContract.RequiresNotNull(other, nameof(other));
            lock (_hashSet)
            {
                return _hashSet.IsProperSupersetOf(other);
            }
        }

        /// <summary>
        /// Determines whether the current set is a proper (strict) subset of a specified collection.
        /// </summary>
        /// <param name="other">The collection to compare to the current set.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId="0#")]
        public bool IsProperSubsetOf(IEnumerable<T> other)
        {
            NoContract.RequiresNotNull(other, nameof(other));
            lock (_hashSet)
            {
                return _hashSet.IsProperSubsetOf(other);
            }
        }

        /// <summary>
        /// Determines whether the current set overlaps with the specified collection.
        /// </summary>
        /// <param name="other">The collection to compare to the current set.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId="0#")]
        public bool Overlaps(IEnumerable<T> other)
        {
            NoContract.RequiresNotNull(other, nameof(other));
            lock (_hashSet)
            {
                return _hashSet.Overlaps(other);
            }
        }

        /// <summary>
        /// Determines whether the current set and the specified collection contain the same elements.
        /// </summary>
        /// <param name="other">The collection to compare to the current set.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId="0#")]
        public bool SetEquals(IEnumerable<T> other)
        {
            NoContract.RequiresNotNull(other, nameof(other));
            lock (_hashSet)
            {
                return _hashSet.SetEquals(other);
            }
        }

        /// <summary>
        /// Adds the specified element to a set.
        /// </summary>
        /// <param name="item">The element to add to the set.</param>
        /// <returns><c>true</c> if the element is added to the set; <c>false</c> if the element is already present.</returns>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId="0#")]
        public bool Add(T item)
        {
            // Adding a duplicate leaves the set unchanged and returns false.
            lock (_hashSet)
                return _hashSet.Add(item);
        }

        /// <summary>
        /// Removes all elements from a collection.
        /// </summary>
        public void Clear()
        {
            lock (_hashSet)
                _hashSet.Clear();
        }

        /// <summary>
        /// Determines whether a collection contains a specified value.
        /// </summary>
        /// <param name="item">The object to locate in the collection.</param>
        /// <returns><c>true</c> if <paramref name="item" /> is found in the collection; otherwise, <c>false</c>.</returns>
        public bool Contains([CanBeNull] T item)
        {
            lock (_hashSet)
                return _hashSet.Contains(item);
        }

        /// <summary>
        /// Copies the items of a collection to an <see cref="T:System.Array" />, starting at a particular <see cref="T:System.Array" /> index.
        /// </summary>
        /// <param name="array">
        ///   The one-dimensional <see cref="T:System.Array" /> that is the destination of the items copied from <see cref="T:System.Collections.ICollection" />.</param>
        /// <param name="arrayIndex">The zero-based index in <paramref name="array" /> at which copying begins.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId="0#")]
        public void CopyTo(T[] array, int arrayIndex)
        {
            NoContract.RequiresNotNull(array, nameof(array));
            // Copying happens under the lock, so the array gets a consistent snapshot. The array
            // must have room from arrayIndex onward, or HashSet throws.
            lock (_hashSet)
                _hashSet.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the collection.
        /// </summary>
        /// <param name="item">The object to remove from the collection.</param>
        /// <returns>
        /// <c>true</c> if <paramref name="item" /> was successfully removed from the collection; otherwise, <c>false</c>. This method also returns <c>false</c> if <paramref name="item" /> is not found in the original collection.
        /// </returns>
        public bool Remove([CanBeNull] T item)
        {
            // Removing a missing item returns false rather than throwing.
            lock (_hashSet)
                return _hashSet.Remove(item);
        }

        /// <summary>
        /// Gets the number of elements that are contained in a collection.
        /// </summary>
        /// <value>
        /// The number of elements that are contained in the collection.
        /// </value>
        public int Count
        {
            get
            {
                lock (_hashSet)
                    return _hashSet.Count;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the collection is read-only.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the collection is read-only; otherwise, <c>false</c>.
        /// </value>
        public bool IsReadOnly
        {
            get
            {
                // HashSet is never read-only, so this always returns false; the lock only keeps
                // the pattern uniform.
                lock (_hashSet)
                    return ((ICollection<T>)_hashSet).IsReadOnly;
            }
        }

        /// <summary>
        /// Called by code contracts.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_hashSet != null);
        }
    }
}
