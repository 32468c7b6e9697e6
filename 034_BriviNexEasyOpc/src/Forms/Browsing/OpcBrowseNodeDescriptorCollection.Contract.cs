/*
 * Contract class for the _OpcBrowseNodeDescriptorCollection interface, whose members take items
 * typed as object. Add, Contains, IndexOf, Insert and Remove each require a non-null item. The
 * indexer, Count, GetEnumerator, Clear and RemoveAt are abstract and carry no conditions.
 */
using System.Collections;
using System.Diagnostics.Contracts;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    [ContractClassFor(typeof(_OpcBrowseNodeDescriptorCollection))]
    abstract class OpcBrowseNodeDescriptorCollectionContract : _OpcBrowseNodeDescriptorCollection
    {
        #region Properties

        public abstract OpcBrowseNodeDescriptor this[
            int index] { get; set; }

        public abstract int Count { get; }

        #endregion

        #region _OpcBrowseNodeDescriptorCollection Interface Implementation

        public void Add(
            object item)
        {
            ContractUtils.RequiresNotNull(item, "item");
        }

        public abstract IEnumerator GetEnumerator();

        public bool Contains(
            object item)
        {
            ContractUtils.RequiresNotNull(item, "item");
            // The default return is a placeholder so the method compiles; only the precondition
            // above it matters.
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
            // Only the item is constrained; the contract puts no range condition on index here or
            // in RemoveAt.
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
