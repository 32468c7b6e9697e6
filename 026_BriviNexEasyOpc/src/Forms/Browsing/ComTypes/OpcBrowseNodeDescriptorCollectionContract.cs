/*
 * Lists the Code Contracts preconditions checked on every _OpcBrowseNodeDescriptorCollection
 * implementer. Each method that takes an item rejects a null item, while Clear, RemoveAt, Count,
 * enumeration and the indexer carry no conditions and stay abstract.
 */
using System.Collections;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

// ReSharper disable CheckNamespace
namespace BriviNex.EasyOpc.Forms.Browsing.ComTypes
{
    [ContractClassFor(typeof(ComTypes._OpcBrowseNodeDescriptorCollection))]
    internal abstract class OpcBrowseNodeDescriptorCollectionContract : ComTypes._OpcBrowseNodeDescriptorCollection
    {
        #region _OpcBrowseNodeDescriptorCollection Members

        /// <summary>
        /// Add and Insert refuse a null item on entry; the indexer setter below has no such check.
        /// </summary>
        public void Add(object item)
        {
            ContractUtils.RequiresNotNull(item, "item");
        }

        public abstract void Clear();

        /// <summary>
        /// Lookups with a null item fail the precondition rather than returning false or -1; Remove
        /// behaves the same way.
        /// </summary>
        public bool Contains(object item)
        {
            ContractUtils.RequiresNotNull(item, "item");
            var result = default(bool);
            return result;
        }

        public int IndexOf(object item)
        {
            ContractUtils.RequiresNotNull(item, "item");
            var result = default(int);
            return result;
        }

        /// <summary>
        /// Only the item is checked here; the index range is left to the implementation, as it is
        /// for RemoveAt.
        /// </summary>
        public void Insert(int index, object item)
        {
            ContractUtils.RequiresNotNull(item, "item");
        }

        public abstract void RemoveAt(int index);

        public bool Remove(object item)
        {
            ContractUtils.RequiresNotNull(item, "item");
            var result = default(bool);
            return result;
        }
        #endregion

        #region ICountable Members

        /// <summary>
        /// Count of items in the collection.
        /// </summary>
        public abstract int Count
        {
            get;
        }
        #endregion

        #region IEnumerable Members

        public abstract IEnumerator GetEnumerator();

        /// <summary>
        /// Returns the item at the specified index.
        /// </summary>
        public abstract OpcBrowseNodeDescriptor this[int index]
        {
            get; set;
        }
        #endregion
    }
}
