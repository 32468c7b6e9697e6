using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Collections.Generic
{
    /// <remarks>See <a href="https://www.cs.cornell.edu/courses/cs312/2008sp/lectures/lec21.html">OCaml Lists: A Recursive
    /// Datatype with Pattern Matching</a>.</remarks>
    [SuppressMessage(
        "BriviNex.Design",
        "CX1006:SingleCtorCallingBase")]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=" +
        "5.50.405.1" + ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed partial class FunctionalList<T> : IReadOnlyCollection<T>
    {
        // Cached value, we need it so often that we don't want to bother computing it over and over
        private readonly int _hashCode;

        // ReSharper disable once ReturnTypeCanBeNotNullable
        [CanBeNull]
        private readonly T _head;

        /// <summary>
        /// Zero only for the empty list, whose head and tail are both null; every other node has a
        /// length one greater than its tail's.
        /// </summary>
        private readonly int _length;

        // ReSharper disable once ReturnTypeCanBeNotNullable
        [CanBeNull]
        private readonly FunctionalList<T> _tail;

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public FunctionalList([NotNull] T head, [NotNull] FunctionalList<T> tail)
        {
            ContractUtils.RequiresNotNull(head, "head");
            ContractUtils.RequiresNotNull(tail, "tail");
            _head = head;
            _tail = tail;
            // The length comes from the tail, so no walk is needed. For example, a tail of length
            // 2 gives a length of 3. The tail was checked non-null above.
            _length = tail._length + 1;
            unchecked
            {
                _hashCode = (tail._hashCode * 397) ^ EqualityComparer<T>.Default.GetHashCode(head);
            }
        }

        /// <summary>
        /// Creates an empty list (no head, no tail). <see cref="FunctionalList.Empty{T}"/> hands out one such
        /// instance per element type.
        /// </summary>
        internal FunctionalList()
        {
        }

        /// <summary>
        /// Gets the number of elements in the list.
        /// </summary>
        public int Count
        {
            get { return _length; }
        }

        /// <summary>
        /// Gets the first element of the list; <c>default(T)</c> for the empty list.
        /// </summary>
        [CanBeNull]
        public T Head
        {
            get { return _head; }
        }

        /// <summary>
        /// Gets the list without its first element; <c>null</c> for the empty list.
        /// </summary>
        [CanBeNull]
        public FunctionalList<T> Tail
        {
            get { return _tail; }
        }

        /// <summary>
        /// Returns a new list that has the given element in front of the elements of this list. This list does
        /// not change.
        /// </summary>
        /// <param name="head">The element to put in front.</param>
        [NotNull]
        public FunctionalList<T> Insert([NotNull] T head)
        {
            return new FunctionalList<T>(head, this);
        }

        /// <summary>
        /// Determines whether the other list has the same elements, in the same order.
        /// </summary>
        /// <param name="other">The list to compare with.</param>
        public bool Equals([NotNull] FunctionalList<T> other)
        {
            ContractUtils.RequiresNotNull(other, "other");
            // The cached length and hash tell most different lists apart without a walk.
            if ((_length != other._length) || (_hashCode != other._hashCode))
                return false;
            return System.Linq.Enumerable.SequenceEqual(this, other);
        }

        public static bool operator ==([CanBeNull] FunctionalList<T> left, [CanBeNull] FunctionalList<T> right)
        {
            // The static object.Equals handles null on either side before calling the override, so
            // two nulls compare equal and a single null compares unequal.
            return Equals(left, right);
        }

        public static bool operator !=([CanBeNull] FunctionalList<T> left, [CanBeNull] FunctionalList<T> right)
        {
            return !Equals(left, right);
        }

        public bool IsEmpty
        {
            // Emptiness is marked by a null tail rather than by the length. By the invariants,
            // only the empty list has no tail.
            get { return _tail == null; }
        }

        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            FunctionalList<T> typedObj = obj as FunctionalList<T>;
            if (typedObj != null)
                return Equals(typedObj);
            return false;
        }

        public override int GetHashCode()
        {
            // Returns the cached value, so hashing costs the same whatever the list length.
            return _hashCode;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<T> GetEnumerator()
        {
            FunctionalList<T> list = this;
            // The walk stops at the empty node, so its null head is never yielded.
            while (!list.IsEmpty)
            {
                yield return list.Head;

                list = list.Tail;
            }
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_length >= 0);
            // These rules tie length to nullness. Length 0 means both head and tail are null, and
            // any other length means both are set.
            Contract.Invariant((_length != 0) || (_head == null));
            Contract.Invariant((_length != 0) || (_tail == null));
            Contract.Invariant((_length == 0) || (_head != null));
            Contract.Invariant((_length == 0) || (_tail != null));
        }
    }
}
