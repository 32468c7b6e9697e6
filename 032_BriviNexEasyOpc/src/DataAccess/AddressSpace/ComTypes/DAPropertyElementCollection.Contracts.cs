/*
 * Contract class for _DAPropertyElementCollection. ContractClassFor makes the contract tools apply
 * these conditions to every implementation. Unlike the server and node element collection
 * contracts, its keys are object rather than string. The indexer, Contains and Remove all require
 * a non-null key, and the indexer also promises a non-null element. Add requires a non-null item,
 * while Count, enumeration and Clear are abstract.
 */
using System.Collections;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts.GeneralMethods;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes
{
    #region Class DAPropertyElementCollectionContract

    [System.Diagnostics.Contracts.ContractClassFor(typeof(_DAPropertyElementCollection))]
    internal abstract class DAPropertyElementCollectionContract : _DAPropertyElementCollection
    {

        #region Properties

        public abstract int Count { get; }

        #endregion // Properties

        #region Methods


        /// <summary>
        /// A lookup with a non-null key must yield a non-null element. An implementation therefore
        /// may not return null for a key it does not hold.
        /// </summary>
        public DAPropertyElement this[object key]
        {
            get
            {
                ContractUtils.RequiresNotNull(key, "key");
                ContractUtils.EnsuresNotNullResult<DAPropertyElement>();
                return default(DAPropertyElement);
            }
        }

        public void Add(object item)
        {
            ContractUtils.RequiresNotNull(item, "item");
        }

        /// <summary>
        /// Contains and Remove return default(bool), which is false. The non-null key requirement
        /// is the condition they add.
        /// </summary>
        public bool Contains(object key)
        {
            ContractUtils.RequiresNotNull(key, "key");
            return default(bool);
        }

        public abstract IEnumerator GetEnumerator();

        public abstract void Clear();

        public bool Remove(object key)
        {
            ContractUtils.RequiresNotNull(key, "key");
            return default(bool);
        }
        #endregion // Methods

    }

    #endregion // Class DAPropertyElementCollectionContract

}
