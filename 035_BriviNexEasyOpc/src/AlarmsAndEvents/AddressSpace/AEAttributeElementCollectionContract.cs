/*
 * Declares the preconditions that the Code Contracts tools attach to implementations of
 * _AEAttributeElementCollection. Abstract members carry no contract, while the COM-facing Add,
 * Contains and Remove bodies hold the checks. The class is abstract and never run itself; its
 * return values exist only so it compiles.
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
    /// ContractClassFor binds this class to the interface; the interface needs a matching
    /// ContractClass attribute for the tools to pair them.
    /// </summary>
    [ContractClassFor(typeof(_AEAttributeElementCollection))]
    abstract class AEAttributeElementCollectionContract : _AEAttributeElementCollection
    {
        #region Fields and properties exposed from the interface

        public abstract AEAttributeElement this[int key] { get; }
        public abstract int Count { get; }

        #endregion Fields and properties exposed from the interface

        #region Methods exposed from the interface

        public abstract IEnumerator GetEnumerator();
        public abstract void Clear();

        #endregion Methods exposed from the interface

        #region COM collections support

        /// <summary>
        /// Add takes object, so no element type is checked here; the only stated requirement is a
        /// non-null item.
        /// </summary>
        public void Add(object item)
        {
            ContractUtils.RequiresNotNull(item, nameof(item));
        }

        public bool Contains(int key)
        {
            ContractUtils.RequiresNotNull(key, nameof(key));
            // The returned default is a placeholder; callers get the implementing class's result.
            return default(bool);
        }

        public bool Remove(int key)
        {
            ContractUtils.RequiresNotNull(key, nameof(key));
            return default(bool);
        }

        #endregion COM collections support
    }

    #endregion Class contract
}
