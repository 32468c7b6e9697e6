using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Collections.ThreadSafe
{ 
    /// <summary>
    /// A bounded first-in-first-out thread-safe collection with lossy replacement.
    /// </summary>
    /// <typeparam name="T">The type of elements held in this collection.</typeparam>
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix", Justification = "Reviewed. OK.")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase", Justification = "Not interesting.")]
    [ComVisible(false)]
    public class ThreadSafeQueue<T>
    {
        /// <summary>
        /// Serves as both the storage and the lock object. Every access to it goes through
        /// lock(_list), so readers and writers never interleave.
        /// </summary>
        [NotNull]
        private readonly List<T> _list;

        /// <summary>
        /// Initializes a new instance of the <see cref="ThreadSafeQueue{T}"/> class.
        /// </summary>
        /// <param name="boundedCapacity">The bounded capacity.</param>
        public ThreadSafeQueue(int boundedCapacity)
        {
            // Requires a capacity of at least one item. With zero, TryEnqueue would always fail,
            // and the invariant forbids it.
            Contract.Requires<ArgumentOutOfRangeException>(boundedCapacity > 0, "The boundedCapacity is not a positive value.");
            BoundedCapacity = boundedCapacity;
            _list = new List<T>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ThreadSafeQueue{T}"/> class.
        /// </summary>
        /// <param name="boundedCapacity">The bounded capacity.</param>
        /// <param name="initialCapacity">Initial capacity of the internal array.</param>
        public ThreadSafeQueue(int boundedCapacity, int initialCapacity)
        {
            Contract.Requires<ArgumentOutOfRangeException>(boundedCapacity > 0, "The boundedCapacity is not a positive value.");
            // initialCapacity is only a preallocation hint and may be zero. It is independent of
            // boundedCapacity.
            Contract.Requires<ArgumentOutOfRangeException>(initialCapacity >= 0, "initialCapacity is less than 0.");
            BoundedCapacity = boundedCapacity;
            _list = new List<T>(initialCapacity);
        }

        /// <summary>
        /// Gets the bounded capacity.
        /// </summary>
        public int BoundedCapacity { get; }

        /// <summary>
        /// Gets the number of elements in the collection.
        /// </summary>
        public int Count
        {
            get
            {
                // The count is read under the lock, but it can be out of date as soon as the lock
                // is released. IsEmpty inherits the same race.
                lock (_list)
                    return _list.Count;
            }
        }

        /// <summary>
        /// Determines whether this instance is empty.
        /// </summary>
        public bool IsEmpty => (Count == 0);

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            lock (_list)
            {
                _list.Clear();
            }
        }

        /// <summary>
        /// Lossily enqueues an item to this queue.
        /// </summary>
        /// <param name="item">The item to enqueue.</param>
        /// <returns>
        ///   <c>true</c> if an item was overwritten in the process; otherwise <c>false</c>.
        /// </returns>
        public bool LossyEnqueue([NotNull] T item)
        {
            // Null items are rejected here, unlike TryEnqueue, which accepts null.
            ContractUtils.RequiresNotNull(item, nameof(item));
            lock (_list)
            {
                // A full queue drops its oldest item to make room.
                bool overwritten = _list.Count >= BoundedCapacity;
                if (overwritten)
                    _list.RemoveAt(0);
                _list.Add(item);
                return overwritten;
            }
        }

        /// <summary>
        /// Attempts to dequeue an item off of this queue.
        /// </summary>
        /// <param name="result">A placeholder for the returned value.</param>
        /// <returns>
        /// <c>true</c> if an item was dequeued and stored on <paramref name="result" />; <c>false</c> if the queue is empty.
        /// </returns>
        public bool TryDequeue([CanBeNull] out T result)
        {
            // The check and the removal happen under one lock, so two consumers can never dequeue
            // the same item. RemoveAt(0) shifts the rest of the list, which costs O(n) for each
            // dequeue.
            lock (_list)
            {
                if (_list.Count == 0)
                {
                    // On an empty queue, result is default(T), which is null for reference types,
                    // and the method returns false.
                    result = default(T)!;
                    return false;
                }

                result = _list[0];
                _list.RemoveAt(0);
            }
            return true;
        }

        /// <summary>
        /// Attempts to enqueue an item to this queue.
        /// </summary>
        /// <param name="item">The item to enqueue.</param>
        /// <returns>
        /// <c>true</c> if queueing succeeded; <c>false</c> otherwise.
        /// </returns>
        public bool TryEnqueue([CanBeNull] T item)
        {
            lock (_list)
            {
                // Uses >= rather than ==, so a full queue refuses new items and never exceeds its
                // bound. For example, with capacity 3 and 3 items, the call returns false and
                // nothing is dropped.
                if (_list.Count >= BoundedCapacity)
                    return false;

                _list.Add(item);
            }
            return true;
        }

        /// <summary>
        /// Called by code contracts.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_list != null);
            Contract.Invariant(BoundedCapacity > 0);
        }
    }
}
