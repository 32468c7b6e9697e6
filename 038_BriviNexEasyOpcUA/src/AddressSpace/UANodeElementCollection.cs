using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace.ComTypes;
using Enumerable = System.Linq.Enumerable;

namespace BriviNex.EasyOpc.UA.AddressSpace
{
    /// <summary>
    /// A collection of OPC-UA node elements, keyed by their browse names.
    /// </summary>

    [Serializable]
    [ComVisible(true), ComDefaultInterface(typeof(_UANodeElementCollection))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("F10BE69C-6077-4A5C-A76E-EBD079098D6F")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [Description("A collection of OPC-UA node elements, keyed by their browse names.")]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    public class UANodeElementCollection : Collection<UANodeElement>, _UANodeElementCollection
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <b>UANodeElementCollection</b> specified <paramref name="items"/>.
        /// </summary>

        public UANodeElementCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <b>UANodeElementCollection</b> specified <paramref name="items"/>.
        /// </summary>
        /// <param name="items">Items to initialize the collection with.</param>

        public UANodeElementCollection([NotNull] IEnumerable<UANodeElement> items) : base(items.ToList())
        {
            // Non-null precondition for the contract tools. The base call copies items into a new
            // list, so later changes to the source sequence do not reach this collection.
            ContractUtils.RequiresNotNull(items, nameof(items));
        }

        #endregion

        #region Equality

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="left">Instance on the left side of the operator.</param>
        /// <param name="right">Instance on the right side of the operator.</param>
        /// <returns>
        /// True if the objects are equal.
        /// </returns>
        public static bool operator ==([CanBeNull] UANodeElementCollection left, [CanBeNull] UANodeElementCollection right)
        {
            // ReferenceEquals keeps the null checks from calling this operator again and
            // recursing.
            var leftIsNull = ReferenceEquals(left, null);
            var rightIsNull = ReferenceEquals(right, null);
            if (leftIsNull || rightIsNull) // nulls?
            {
                // Two nulls are equal. A null and a non-null are never equal.
                if (leftIsNull && rightIsNull) // both null?
                    return true;
                else
                    return false;
            }
            // Both sides are non-null here, so the result comes from Equals, which compares the
            // items in order.
            return left.Equals(right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="left">Instance on the left side of the operator.</param>
        /// <param name="right">Instance on the right side of the operator.</param>
        /// <returns>
        /// True if the objects are not equal.
        /// </returns>
        public static bool operator !=([CanBeNull] UANodeElementCollection left, [CanBeNull] UANodeElementCollection right)
        {
            // Defined through == so the two operators cannot disagree.
            return !(left == right);
        }

        /// <inheritdoc/>
        public override bool Equals([CanBeNull] object obj)
        {
            // The runtime types must match exactly. An instance of a derived class never equals a
            // plain UANodeElementCollection, even when it holds the same items.
            if ((obj == null) || !this.GetType().Equals(obj.GetType()))
                return false;
            var other = ((UANodeElementCollection) obj);
            // Compares element by element, in order, with default equality. For example, [a, b]
            // equals [a, b] but not [b, a], and two empty collections are equal.
            return Enumerable.SequenceEqual(this, other);
        }

        #endregion

        #region GetHashCode()

        /// <summary>
        /// Returns a hash code for the object.
        /// </summary>
        /// <returns>
        /// A hash code for the current instance.
        /// </returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion

        /// <summary>
        /// Returns a read-only empty collection.
        /// </summary>

        [NotNull]
        public static UANodeElementCollection Empty
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeElementCollection>();
                // Contract end

                return default(UANodeElementCollection);
            }
        }

        #region ComTypes._UANodeElementCollection Members

        /// <summary>
        /// COM clients pass untyped items. Anything other than a UANodeElement throws
        /// InvalidCastException here, and the same holds for the casting members below.
        /// </summary>
        void _UANodeElementCollection.Add(object item)
        {
            base.Add((UANodeElement) item);
        }

        bool _UANodeElementCollection.Contains(object item)
        {
            return base.Contains((UANodeElement) item);
        }

        System.Collections.IEnumerator _UANodeElementCollection.GetEnumerator()
        {
            ContractUtils.EnsuresNotNullResult<System.Collections.IEnumerator>();
            // Contract end

            return default(System.Collections.IEnumerator);
        }

        int _UANodeElementCollection.IndexOf(object item)
        {
            return base.IndexOf((UANodeElement) item);
        }

        /// <summary>
        /// The index must be from 0 to Count inclusive, otherwise Collection&lt;T&gt; throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        void _UANodeElementCollection.Insert(int index, object item)
        {
            base.Insert(index, (UANodeElement) item);
        }

        /// <summary>
        /// Removes only the first matching item and returns false when there is none.
        /// </summary>
        bool _UANodeElementCollection.Remove(object item)
        {
            return base.Remove((UANodeElement) item);
        }

        #endregion
    }
}
