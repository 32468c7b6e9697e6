/*
 * Contract class for _ServerElementCollection. ContractClassFor links it to the interface, so
 * conditions written here apply to each implementation. Only Add states one: the item passed in
 * must not be null. The string-keyed indexer, Count, enumeration and Clear are abstract, and
 * Contains and Remove throw NotImplementedException, so none of them is constrained.
 */
using System.Collections;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts.GeneralMethods;

namespace BriviNex.EasyOpc.ComTypes
{
    #region Class ServerElementCollectionContract

    [System.Diagnostics.Contracts.ContractClassFor(typeof(_ServerElementCollection))]
    internal abstract class ServerElementCollectionContract : _ServerElementCollection
    {
        #region Properties

        /// <summary>
        /// The indexer carries no condition, so a null key or a null result is not excluded by this
        /// contract.
        /// </summary>
        public abstract ServerElement this[string key] { get; }
        public abstract int Count { get; }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Add takes object rather than ServerElement. This non-null requirement is the only
        /// condition the contract puts on the item.
        /// </summary>
        public void Add(object item)
        {
            ContractUtils.RequiresNotNull(item, "item");
        }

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

    #endregion // Class ServerElementCollectionContract

}
