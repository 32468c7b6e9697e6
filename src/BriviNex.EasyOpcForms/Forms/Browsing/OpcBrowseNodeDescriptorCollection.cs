/*
 * Exposes a list of browse node descriptors to COM clients through an untyped interface, while
 * keeping the change notification of ObservableCollection. Each interface member takes an object,
 * casts it to OpcBrowseNodeDescriptor and forwards it to the typed base method. As a result,
 * changes made from COM go through the same base insert and remove paths as .NET changes, and
 * raise CollectionChanged the same way.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.Forms.Browsing.ComTypes;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    /// <summary>
    /// A collection of OpcBrowseNodeDescriptors.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_OpcBrowseNodeDescriptorCollection))]
    [ComVisible(true)]
    [Guid("417D2B3C-904B-4C7E-9CBB-72A6BD67344B")]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("Microsoft.Contracts", "CC1080")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_OpcBrowseNodeDescriptors")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Description("A collection of OpcBrowseNodeDescriptors.")]
    [Designable]
    [GeneratedTestCategory("OpcClassic")]
    public class OpcBrowseNodeDescriptorCollection : System.Collections.ObjectModel.ObservableCollection<OpcBrowseNodeDescriptor>, _OpcBrowseNodeDescriptorCollection
    {
        /// <summary>
        /// IList::IndexOf(object value).
        /// </summary>
        int _OpcBrowseNodeDescriptorCollection.IndexOf(object item)
        {
            // An object of another type fails the cast with InvalidCastException rather than
            // yielding -1; -1 comes back only for a descriptor that is not in the list.
            return base.IndexOf((OpcBrowseNodeDescriptor) item);
        }

        /// <summary>
        /// ICollection::Contains(object value).
        /// </summary>
        bool _OpcBrowseNodeDescriptorCollection.Contains(object item)
        {
            // The base lookup compares items with the default equality comparer for the descriptor
            // type, so the result depends on how that type defines Equals.
            return base.Contains((OpcBrowseNodeDescriptor) item);
        }

        /// <summary>
        /// IList::Add(object value).
        /// </summary>
        void _OpcBrowseNodeDescriptorCollection.Add(object item)
        {
            // Appends at the end and raises CollectionChanged. The base class throws
            // InvalidOperationException if this is called from inside a CollectionChanged handler
            // while more than one handler is attached.
            base.Add((OpcBrowseNodeDescriptor) item);
        }

        /// <summary>
        /// IList::Remove(object value).
        /// </summary>
        bool _OpcBrowseNodeDescriptorCollection.Remove(object item)
        {
            // Removes only the first equal item. Returns false, and raises no notification, when
            // no item matches.
            return base.Remove((OpcBrowseNodeDescriptor) item);
        }

        /// <summary>
        /// IList::Insert(int index, object value)
        /// </summary>
        void _OpcBrowseNodeDescriptorCollection.Insert(int index, object item)
        {
            // Index may range from 0 to Count inclusive, so Count appends; any other value throws
            // ArgumentOutOfRangeException.
            base.Insert(index, (OpcBrowseNodeDescriptor) item);
        }

        /// <summary>
        /// IEnumerable::GetEnumerator().
        /// </summary>
        System.Collections.IEnumerator _OpcBrowseNodeDescriptorCollection.GetEnumerator()
        {
            ContractUtils.EnsuresNotNullResult<System.Collections.IEnumerator>();
            // The returned enumerator walks the underlying list, so changing the collection during
            // enumeration makes the next MoveNext throw InvalidOperationException.
            return base.GetEnumerator();
        }

        /// <summary>
        /// Initializes a new instance of the OpcBrowseNodeDescriptorCollection class.
        /// </summary>
        public OpcBrowseNodeDescriptorCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the OpcBrowseNodeDescriptorCollection class.
        /// </summary>
        /// <param name="items">
        /// Collection whose items are available at this collection.
        /// </param>
        public OpcBrowseNodeDescriptorCollection([NotNull] IEnumerable<OpcBrowseNodeDescriptor> items)
            : base(items)
        {
            // The base constructor has already copied the items into its own list before this
            // check runs. Later changes to the source sequence are therefore not reflected here.
            ContractUtils.RequiresNotNull(items, nameof(items));
        }
    }
}
