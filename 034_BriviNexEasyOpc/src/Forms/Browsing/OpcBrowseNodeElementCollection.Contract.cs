/*
 * Contract class for _OpcBrowseNodeElementCollection, the interface that
 * OpcBrowseNodeElementCollection implements explicitly by casting each object item to
 * OpcBrowseNodeElement. Add, Contains, IndexOf, Insert and Remove each require a non-null item, so
 * null is rejected at method entry, ahead of that cast. An object of another type still passes the
 * precondition and then fails the cast with InvalidCastException.
 */
using System.Collections;
using System.Diagnostics.Contracts;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    [ContractClassFor(typeof(_OpcBrowseNodeElementCollection))]
    abstract class OpcBrowseNodeElementCollectionContract : _OpcBrowseNodeElementCollection
    {
        #region Properties

        public abstract OpcBrowseNodeElement this[
            int index] { get; set; }

        public abstract int Count { get; }

        #endregion

        #region _OpcBrowseNodeElementCollection Interface Implementation

        public void Add(
            object item)
        {
            ContractUtils.RequiresNotNull(item, "item");
        }

        public abstract IEnumerator GetEnumerator();

        public bool Contains(object item)
        {
            ContractUtils.RequiresNotNull(item, "item");
            return default(bool);
        }

        public int IndexOf(
            object item)
        {
            ContractUtils.RequiresNotNull(item, "item");
            return default(int);
        }

        public void Insert(
            int index,
            object item)
        {
            // Index is unconstrained here and in RemoveAt, so out-of-range positions are left to
            // the underlying collection.
            ContractUtils.RequiresNotNull(item, "item");
        }

        public abstract void Clear();

        public abstract void RemoveAt(
            int index);

        public bool Remove(
            object item)
        {
            ContractUtils.RequiresNotNull(item, "item");
            return default(bool);
        }

        #endregion
    }
}
