/*
 * Code Contracts preconditions for _AENodeElementCollection, a string-keyed collection of
 * address-space nodes. Add is the only member with a check; Contains and Remove are abstract and
 * put no rule on their key.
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
    /// ContractClassFor tells the contract rewriter which interface these checks belong to.
    /// </summary>
    [ContractClassFor(typeof(_AENodeElementCollection))]
    abstract class AENodeElementCollectionContract : _AENodeElementCollection
    {
        #region Fields and properties exposed from the interface

        public abstract AENodeElement this[string key] { get; }
        public abstract int Count { get; }

        #endregion Fields and properties exposed from the interface

        #region Methods exposed from the interface

        public abstract IEnumerator GetEnumerator();
        public abstract void Clear();

        #endregion Methods exposed from the interface

        #region COM collections support

        public void Add(object item)
        {
            // Item is object-typed, so the contract guards only against null.
            ContractUtils.RequiresNotNull(item, nameof(item));
        }

        public abstract bool Contains(string key);

        /// <summary>
        /// Abstract, hence unconstrained; a null key is neither accepted nor refused by contract.
        /// </summary>
        public abstract bool Remove(string key);

        #endregion COM collections support
    }

    #endregion Class contract
}
