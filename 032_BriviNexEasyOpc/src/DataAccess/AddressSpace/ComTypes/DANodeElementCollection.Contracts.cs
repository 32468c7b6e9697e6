/*
 * Contract class for _DANodeElementCollection. Through ContractClassFor the contract tools apply
 * the conditions in these bodies to every implementation. It follows the server element collection
 * contract, but with DANodeElement items. Add requires a non-null item. The indexer, Count,
 * enumeration and Clear are abstract, and Contains and Remove throw, leaving string keys
 * unconstrained.
 */
using System.Collections;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts.GeneralMethods;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes
{
    #region Class DANodeElementCollectionContract

    [System.Diagnostics.Contracts.ContractClassFor(typeof(_DANodeElementCollection))]
    internal abstract class DANodeElementCollectionContract : _DANodeElementCollection
    {
        #region Properties

        public abstract DANodeElement this[string key] { get; }
        public abstract int Count { get; }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Add takes object, so the non-null requirement is the whole condition on the item. The
        /// item's type is not checked here.
        /// </summary>
        public void Add(object item)
        {
            ContractUtils.RequiresNotNull(item, "item");
        }

        /// <summary>
        /// Contains and Remove throw and state no condition, so a null key is not excluded by this
        /// contract.
        /// </summary>
        public bool Contains(string key)
        {
            throw new System.NotImplementedException();
        }

        public abstract IEnumerator GetEnumerator();

        public abstract void Clear();

        public bool Remove(string key)
        {
            throw new System.NotImplementedException();
        }

        #endregion // Methods

    }

    #endregion // Class DANodeElementCollectionContract

}
