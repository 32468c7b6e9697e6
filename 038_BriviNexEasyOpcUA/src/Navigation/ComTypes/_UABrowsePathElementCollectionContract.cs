/*
 * Contract class for _UABrowsePathElementCollection, whose conditions the Code Contracts tools
 * apply to every implementation. Each member that takes an item, a prefix or a second collection
 * as object requires it to be non-null. The indexer, Count, GetEnumerator, Clear and RemoveAt
 * carry no conditions and stay abstract. CommonPrefix and Format promise non-null results, and
 * ToUAQualifiedNameCollection is allowed only on a simple path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.BaseLib.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Navigation.ComTypes
{
    [ContractClassFor(typeof(_UABrowsePathElementCollection))]
    internal abstract partial class _UABrowsePathElementCollectionContract : _UABrowsePathElementCollection
    {
        public abstract UABrowsePathElement this[int index] { get; set; }

        public abstract int Count { get; }
        public abstract IEnumerator GetEnumerator();

        public abstract void Clear();
        /// <summary>
        /// Add, Contains, IndexOf, Insert and Remove all take object, and the one condition they
        /// share is that the item is non-null.
        /// </summary>
        public void Add(object item)
        {
            ContractUtils.RequiresNotNull(item, "item");
        }
        public bool Contains(object item)
        {
            ContractUtils.RequiresNotNull(item, "item");
            return false;
        }
        public int IndexOf(object item)
        {
            ContractUtils.RequiresNotNull(item, "item");
            return 0;
        }
        public void Insert(int index, object item)
        {
            ContractUtils.RequiresNotNull(item, "item");
        }
        public bool Remove(object item)
        {
            ContractUtils.RequiresNotNull(item, "item");
            return false;
        }
        public abstract void RemoveAt(int index);

        public UABrowsePathElementCollection CommonPrefix(object collection2)
        {
            // The second collection must be non-null, while the result is promised non-null.
            ContractUtils.RequiresNotNull(collection2, "collection2");
            ContractUtils.EnsuresNotNullResult<IEnumerable<UABrowsePathElement>>();
            return null;
        }
        public string Format(string defaultNamespaceUriString)
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return null;
        }
        public bool IsPrefix(object prefix)
        {
            ContractUtils.RequiresNotNull(prefix, "prefix");
            return false;
        }
        public UAQualifiedNameCollection ToUAQualifiedNameCollection()
        {
            // A path that is not simple fails with InvalidOperationException before any
            // conversion. Per the message, a simple path holds only forward, any-hierarchical
            // elements.
            Contract.Requires<InvalidOperationException>(IsSimple, "The browse path element collection does not represent a simple relative path. Such path must consist only of elements that specify a forward, any hierarchical reference.");
            ContractUtils.EnsuresNotNullResult<UAQualifiedNameCollection>();
            return null;
        }
    }
}
