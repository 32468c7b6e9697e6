/*
 * Declares the argument conditions of the qualified name collection interface via a
 * ContractClassFor pairing. Add, Contains, IndexOf, Insert and Remove each require a non-null
 * item, so a null qualified name is refused before an implementation stores or searches for it.
 * Members without conditions stay abstract, and the default returns only let the bodies compile.
 */
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.UA.AddressSpace.ComTypes
{
    /// <summary>
    /// Contract class for <see cref="_UAQualifiedNameCollection" />.
    /// </summary>
    [ContractClassFor(typeof(_UAQualifiedNameCollection))]
    internal abstract class _UAQualifiedNameCollectionContract : _UAQualifiedNameCollection
    {
        #region Explicit interface implementation for _UAQualifiedNameCollection

        public abstract UAQualifiedName this[int index] { set; get; }
        public abstract int Count { get; }

        public abstract System.Collections.IEnumerator GetEnumerator();

        public abstract void Clear();

        public abstract void RemoveAt(int index);

        public void Add(object item)
        {
            ContractUtils.RequiresNotNull(item, nameof(item));
        }

        public bool Contains(object item)
        {
            ContractUtils.RequiresNotNull(item, nameof(item));
            return default(bool);
        }

        public int IndexOf(object item)
        {
            ContractUtils.RequiresNotNull(item, nameof(item));
            return default(int);
        }

        /// <summary>
        /// Only the item is checked; the index carries no condition here, so range handling is left
        /// to the implementation.
        /// </summary>
        public void Insert(int index, object item)
        {
            ContractUtils.RequiresNotNull(item, nameof(item));
        }

        public bool Remove(object item)
        {
            ContractUtils.RequiresNotNull(item, nameof(item));
            return default(bool);
        }

        #endregion
    }
}
