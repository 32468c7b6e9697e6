/*
 * Supplies the Code Contracts preconditions for every _AECategoryElementCollection implementation,
 * keyed by integer category. Only the COM-facing Add, Contains and Remove carry checks; the
 * indexer, Count, GetEnumerator and Clear are abstract and unconstrained. No body here produces a
 * real result.
 */
using System.Collections;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    #region Interface contract

    #endregion Interface contract

    #region Class contract

    /// <summary>
    /// Pairs this abstract class with _AECategoryElementCollection so its Requires calls are copied
    /// into implementing methods.
    /// </summary>
    [ContractClassFor(typeof(_AECategoryElementCollection))]
    abstract class AECategoryElementCollectionContract : _AECategoryElementCollection
    {
        #region Fields and properties exposed from the interface

        public abstract AECategoryElement this[int key] { get; }
        public abstract int Count { get; }

        #endregion Fields and properties exposed from the interface

        #region Methods exposed from the interface

        public abstract IEnumerator GetEnumerator();
        public abstract void Clear();

        #endregion Methods exposed from the interface

        #region COM collections support

        /// <summary>
        /// The item is typed object, so only a null value is refused here.
        /// </summary>
        public void Add(object item)
        {
            ContractUtils.RequiresNotNull(item, nameof(item));
        }

        public bool Contains(int key)
        {
            ContractUtils.RequiresNotNull(key, nameof(key));
            // Placeholder return; the implementing collection decides whether the key exists.
            return default(bool);
        }

        public bool Remove(int key)
        {
            ContractUtils.RequiresNotNull(key, nameof(key));
            // Placeholder return; the implementing collection reports whether a removal took
            // place.
            return default(bool);
        }

        #endregion COM collections support
    }

    #endregion Class contract
}
