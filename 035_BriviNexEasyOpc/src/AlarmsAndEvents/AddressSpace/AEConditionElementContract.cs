/*
 * Contract for _AEConditionElement implementations: the Name getter must never return null. The
 * setter and DisplayString impose nothing.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    #region Interface contract

    #endregion Interface contract

    #region Class contract

    [ContractClassFor(typeof(_AEConditionElement))]
    abstract class AEConditionElementContract : _AEConditionElement
    {
        #region Fields and properties exposed from the interface

        public string Name
        {
            get
            {
                // Implementers satisfy this by returning an empty string rather than null.
                ContractUtils.EnsuresNotNullResult<string>();
                return null;
            }

            set { }
        }

        public abstract string DisplayString { get; }

        #endregion Fields and properties exposed from the interface

        /// <summary>
        /// Calls Object.GetType, not this explicit member, so the call does not loop.
        /// </summary>
        Type _AEConditionElement.GetType()
        {
            return GetType();
        }
    }

    #endregion Class contract
}
