using System.Collections;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;


namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes
{
    /// <summary>
    /// Contract for the descriptor collection. Add, Contains, IndexOf, Insert and Remove all reject
    /// a null item with ArgumentNullException.
    /// </summary>
    [ContractClassFor(typeof(_UABrowseNodeDescriptorCollection))]
    internal abstract class _UABrowseNodeDescriptorCollectionContract : _UABrowseNodeDescriptorCollection
    {
        /// <summary>
        /// The indexer, Count, Clear and RemoveAt have no conditions; index ranges are left to the
        /// implementation.
        /// </summary>
        public abstract UABrowseNodeDescriptor this[int index] { get; set; }

        public abstract int Count { get; }

        public abstract IEnumerator GetEnumerator();

        public abstract void Clear();

        public abstract void RemoveAt(int index);

        /// <summary>
        /// Rejects a null item, like the other item-taking methods.
        /// </summary>
        public void Add(object item)
        {
            // Input validation
            ContractUtils.RequiresNotNull(item, "item");
        }

        /// <summary>
        /// Indicates whether the specified element is contained in the collection.
        /// </summary>
        /// <param name="item">The element to search for.</param>
        /// <returns>
        /// <b>true</b> if <paramref name="item" /> is contained in the collection; otherwise, <b>false</b>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">The <paramref name="item" /> is <b>null</b>.</exception>
        public bool Contains(object item)
        {
            // Input validation
            ContractUtils.RequiresNotNull(item, "item");

            // Placeholder return required by the compiler; only the precondition above matters.
            return default(bool);
        }

        /// <summary>
        /// Returns the zero-based index of the specified element.
        /// </summary>
        /// <param name="item">The element to search for.</param>
        /// <returns>
        /// The zero-based index of <paramref name="item" />, if <paramref name="item" /> is contained in the collection; otherwise, -1.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">The <paramref name="item" /> is <b>null</b>.</exception>
        public int IndexOf(object item)
        {
            // Input validation
            ContractUtils.RequiresNotNull(item, "item");

            return default(int);
        }

        /// <summary>
        /// Inserts the specified element into the collection at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which the element is to be inserted.</param>
        /// <param name="item">The element to insert.</param>
        /// <exception cref="System.ArgumentNullException">The <paramref name="item" /> is <b>null</b>.</exception>
        public void Insert(int index, object item)
        {
            // Input validation
            ContractUtils.RequiresNotNull(item, "item");
        }

        /// <summary>
        /// Removes the specified element from the collection.
        /// </summary>
        /// <param name="item">The element to remove.</param>
        /// <returns>
        /// <b>true</b>, if <paramref name="item" /> was contained in the collection (and, thus, removed).
        /// </returns>
        /// <exception cref="System.ArgumentNullException">The <paramref name="item" /> is <b>null</b>.</exception>
        public bool Remove(object item)
        {
            // Input validation
            ContractUtils.RequiresNotNull(item, "item");

            return default(bool);
        }
    }
}
