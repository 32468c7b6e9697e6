/*
 * Exposes a list of browse node elements to COM clients through an untyped interface, on top of a
 * plain Collection that raises no change notifications. Each interface member casts its object
 * argument to OpcBrowseNodeElement and forwards it to the typed base method, so COM and .NET
 * callers share one underlying list. The sequence constructor copies its input first, so this
 * collection owns its list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.Forms.Browsing.ComTypes;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    /// <summary>
    /// A collection of OpcBrowseNodeElements.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_OpcBrowseNodeElementCollection))]
    [ComVisible(true)]
    [Guid("8F0517E4-6B9C-4BE7-911D-D8607312B35E")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("Microsoft.Contracts", "CC1080")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_OpcBrowseNodeElements")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Description("A collection of OpcBrowseNodeElements.")]
    [Designable]
    [GeneratedTestCategory("OpcClassic")]
    public class OpcBrowseNodeElementCollection : System.Collections.ObjectModel.Collection<OpcBrowseNodeElement>, _OpcBrowseNodeElementCollection
    {
        /// <summary>
        /// IList::IndexOf(object value).
        /// </summary>
        int _OpcBrowseNodeElementCollection.IndexOf(object item)
        {
            // A non-element argument throws InvalidCastException at the cast instead of returning
            // -1; -1 means only that the element is absent.
            return base.IndexOf((OpcBrowseNodeElement) item);
        }

        /// <summary>
        /// ICollection::Contains(object value).
        /// </summary>
        bool _OpcBrowseNodeElementCollection.Contains(object item)
        {
            // Matching uses the default equality comparer for the element type, so two distinct
            // instances count as equal only if that type's Equals says so.
            return base.Contains((OpcBrowseNodeElement) item);
        }

        /// <summary>
        /// IList::Add(object value).
        /// </summary>
        void _OpcBrowseNodeElementCollection.Add(object item)
        {
            // Appends at the end without raising any event, since Collection has no notification
            // of its own.
            base.Add((OpcBrowseNodeElement) item);
        }

        /// <summary>
        /// IList::Remove(object value).
        /// </summary>
        bool _OpcBrowseNodeElementCollection.Remove(object item)
        {
            // Removes the first equal element only, and returns false when none matches.
            return base.Remove((OpcBrowseNodeElement) item);
        }

        /// <summary>
        /// IList::Insert(int index, object value)
        /// </summary>
        void _OpcBrowseNodeElementCollection.Insert(int index, object item)
        {
            // Valid indexes run from 0 to Count inclusive; for example, with 3 items, index 3
            // appends and index 4 throws ArgumentOutOfRangeException.
            base.Insert(index, (OpcBrowseNodeElement) item);
        }

        /// <summary>
        /// IEnumerable::GetEnumerator().
        /// </summary>
        System.Collections.IEnumerator _OpcBrowseNodeElementCollection.GetEnumerator()
        {
            ContractUtils.EnsuresNotNullResult<System.Collections.IEnumerator>();
            // Enumerates the wrapped list directly, so adding or removing items while enumerating
            // makes the next MoveNext throw InvalidOperationException.
            return base.GetEnumerator();
        }

        /// <summary>
        /// Initializes a new instance of the OpcBrowseNodeElementCollection class.
        /// </summary>
        public OpcBrowseNodeElementCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the OpcBrowseNodeElementCollection class.
        /// </summary>
        /// <param name="items">
        /// Collection whose items are available at this collection.
        /// </param>
        public OpcBrowseNodeElementCollection([NotNull] IEnumerable<OpcBrowseNodeElement> items)
            : base(items.ToList())
        {
            // Collection wraps whatever list it is given without copying it. The ToList call hands
            // it a fresh copy, so changes to this collection and to the caller's sequence stay
            // independent.
            ContractUtils.RequiresNotNull(items, nameof(items));
        }
    }
}
