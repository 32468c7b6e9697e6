/*
 * Gives the Code Contracts preconditions for _AEConditionElementCollection, whose elements are
 * looked up by string key. Only Add carries a check; Contains and Remove are abstract, so string
 * keys pass through with no stated null rule.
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
    /// Links the contract to the interface so the contract tools inject Add's precondition into
    /// implementers.
    /// </summary>
    [ContractClassFor(typeof(_AEConditionElementCollection))]
    abstract class AEConditionElementCollectionContract : _AEConditionElementCollection
    {
        #region Fields and properties exposed from the interface

        public abstract AEConditionElement this[string key] { get; }
        public abstract int Count { get; }

        #endregion Fields and properties exposed from the interface

        #region Methods exposed from the interface

        public abstract IEnumerator GetEnumerator();
        public abstract void Clear();

        #endregion Methods exposed from the interface

        #region COM collections support

        public void Add(object item)
        {
            // A null item violates the precondition before any implementation code runs.
            ContractUtils.RequiresNotNull(item, nameof(item));
        }

        /// <summary>
        /// Left abstract, so no requirement applies to the string key.
        /// </summary>
        public abstract bool Contains(string key);

        public abstract bool Remove(string key);

        #endregion COM collections support
    }

    #endregion Class contract
}
