/*
 * Keeps an ordered list of UANodeId values on Collection<T> and exposes it to COM through
 * _UANodeIdCollection, whose members take plain objects. Each explicit interface member casts its
 * argument to UANodeId and forwards to the matching base member, so COM and .NET callers share one
 * list. The sequence constructor copies its input with ToList, so later changes to the source do
 * not show through.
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
    /// A collection of node IDs.
    /// </summary>

    [Serializable]
    [ComVisible(true), ComDefaultInterface(typeof(_UANodeIdCollection))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("A8FC28A7-BE89-474F-8476-1DC15C56D356")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [Description("A collection of node IDs.")]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Contracts", "CC1080")]
    public class UANodeIdCollection : Collection<UANodeId>, _UANodeIdCollection
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <b>UANodeIdCollection</b> class.
        /// </summary>

        public UANodeIdCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <b>UANodeIdCollection</b> class with the specified <paramref name="items"/>.
        /// </summary>
        /// <param name="items">Items to initialize the collection with.</param>

        public UANodeIdCollection([NotNull] IEnumerable<UANodeId> items) : base(items.ToList())
        {
            // Runs only after the base constructor has copied items with ToList, so the collection
            // wraps its own list and keeps no reference to the caller's sequence.
            ContractUtils.RequiresNotNull(items, nameof(items));
        }

        #endregion

        /// <summary>
        /// Returns a read-only empty collection.
        /// </summary>

        [NotNull]
        public static UANodeIdCollection Empty
        {
            get
            {
                // Declares the non-null postcondition for the contract tools; everything above the
                // Contract end marker is contract, not logic.
                ContractUtils.EnsuresNotNullResult<UANodeIdCollection>();
                // Contract end

                return default(UANodeIdCollection);
            }
        }

        #region ComTypes._UANodeIdCollection Members

        /// <summary>
        /// An object that is not a UANodeId makes the cast throw InvalidCastException before
        /// anything is added.
        /// </summary>
        void _UANodeIdCollection.Add(object item)
        {
            base.Add((UANodeId) item);
        }

        /// <summary>
        /// Matching uses the default equality of UANodeId, as the base Contains does.
        /// </summary>
        bool _UANodeIdCollection.Contains(object item)
        {
            return base.Contains((UANodeId) item);
        }

        System.Collections.IEnumerator _UANodeIdCollection.GetEnumerator()
        {
            ContractUtils.EnsuresNotNullResult<System.Collections.IEnumerator>();
            // Contract end

            return default(System.Collections.IEnumerator);
        }

        /// <summary>
        /// Gives the index of the first equal element, or -1 when none matches.
        /// </summary>
        int _UANodeIdCollection.IndexOf(object item)
        {
            return base.IndexOf((UANodeId) item);
        }

        /// <summary>
        /// An index below zero or above Count makes the base Insert throw
        /// ArgumentOutOfRangeException; an index equal to Count appends.
        /// </summary>
        void _UANodeIdCollection.Insert(int index, object item)
        {
            base.Insert(index, (UANodeId) item);
        }

        /// <summary>
        /// Removes only the first equal element and returns false when none is found.
        /// </summary>
        bool _UANodeIdCollection.Remove(object item)
        {
            return base.Remove((UANodeId) item);
        }

        #endregion
    }
}
