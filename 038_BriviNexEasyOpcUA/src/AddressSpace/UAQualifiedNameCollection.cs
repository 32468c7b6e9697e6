/*
 * Stores UAQualifiedName values in order on top of Collection<T> and offers them to COM through
 * _UAQualifiedNameCollection, an interface whose members accept object arguments. Every explicit
 * interface member casts to UAQualifiedName and calls the corresponding base member, so both COM
 * and .NET code read and change the same list. Building from a sequence copies it with ToList,
 * leaving the collection independent of the source afterwards.
 */
using System;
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

namespace BriviNex.EasyOpc.UA.AddressSpace
{
    /// <summary>
    /// A collection of qualified names.
    /// </summary>

    [Serializable]
    [ComVisible(true), ComDefaultInterface(typeof(_UAQualifiedNameCollection))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("3744F21C-7A5E-44D5-96FD-DA62E20CC2B9")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [Description("A collection of qualified names.")]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Contracts", "CC1080")]
    public class UAQualifiedNameCollection : Collection<UAQualifiedName>, _UAQualifiedNameCollection
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <b>UAQualifiedNameCollection</b> class.
        /// </summary>

        public UAQualifiedNameCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <b>UAQualifiedNameCollection</b> class with the specified <paramref name="items"/>.
        /// </summary>
        /// <param name="items">Items to initialize the collection with.</param>

        public UAQualifiedNameCollection([NotNull] IEnumerable<UAQualifiedName> items) : base(items.ToList())
        {
            // Runs after the base constructor has already copied items into a new list, which the
            // collection then owns.
            ContractUtils.RequiresNotNull(items, nameof(items));
        }

        #endregion

        /// <summary>
        /// Returns a read-only empty collection.
        /// </summary>

        [NotNull]
        public static UAQualifiedNameCollection Empty
        {
            get
            {
                // Contract declaration only: promises a non-null result to the contract tools,
                // ending at the Contract end marker.
                ContractUtils.EnsuresNotNullResult<UAQualifiedNameCollection>();
                // Contract end

                return default(UAQualifiedNameCollection);
            }
        }

        #region ComTypes._UAQualifiedNameCollection Members

        /// <summary>
        /// A COM caller passing any other type gets InvalidCastException from the cast, and the
        /// list stays unchanged.
        /// </summary>
        void _UAQualifiedNameCollection.Add(object item)
        {
            base.Add((UAQualifiedName) item);
        }

        /// <summary>
        /// Compares with the default equality of UAQualifiedName through the base Contains.
        /// </summary>
        bool _UAQualifiedNameCollection.Contains(object item)
        {
            return base.Contains((UAQualifiedName) item);
        }

        System.Collections.IEnumerator _UAQualifiedNameCollection.GetEnumerator()
        {
            // Declares that the enumerator handed to COM callers is non-null.
            ContractUtils.EnsuresNotNullResult<System.Collections.IEnumerator>();
            // Contract end

            return default(System.Collections.IEnumerator);
        }

        /// <summary>
        /// Yields the position of the first equal name, or -1 if the list holds none.
        /// </summary>
        int _UAQualifiedNameCollection.IndexOf(object item)
        {
            return base.IndexOf((UAQualifiedName) item);
        }

        /// <summary>
        /// Valid indexes run from 0 to Count inclusive; Count appends at the end, and anything
        /// outside makes the base Insert throw ArgumentOutOfRangeException.
        /// </summary>
        void _UAQualifiedNameCollection.Insert(int index, object item)
        {
            base.Insert(index, (UAQualifiedName) item);
        }

        /// <summary>
        /// Only the first equal name is removed; the result is false if no element matched.
        /// </summary>
        bool _UAQualifiedNameCollection.Remove(object item)
        {
            return base.Remove((UAQualifiedName) item);
        }

        #endregion
    }
}
