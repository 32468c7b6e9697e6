/*
 * Preconditions for _AESubconditionElementCollection implementations, whose entries are keyed by
 * string. The COM-facing Add rejects a null item; Contains, Remove, the indexer, Count,
 * GetEnumerator and Clear are abstract and carry no contract.
 */
using System.Collections;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    #region Interface contract

    #endregion Interface contract

    #region Class contract

    /// <summary>
    /// Pairs this class with its interface so the contract tools weave Add's check into each
    /// implementing class.
    /// </summary>
    [ContractClassFor(typeof(_AESubconditionElementCollection))]
    abstract class AESubconditionElementCollectionContract : _AESubconditionElementCollection
    {
        #region Fields and properties exposed from the interface

        public abstract AESubconditionElement this[string key] { get; }
        public abstract int Count { get; }

        #endregion Fields and properties exposed from the interface

        #region Methods exposed from the interface

        public abstract IEnumerator GetEnumerator();
        public abstract void Clear();

        #endregion Methods exposed from the interface

        #region COM collections support

        public void Add(object item)
        {
            // Only null is refused; the item's runtime type is not checked by contract.
            ContractUtils.RequiresNotNull(item, nameof(item));
        }

        public abstract bool Contains(string key);

        /// <summary>
        /// Abstract, so key handling is left entirely to the implementation.
        /// </summary>
        public abstract bool Remove(string key);

        #endregion COM collections support
    }

    #endregion Class contract
}
