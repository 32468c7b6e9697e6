/*
 * Holds the contract for _AECategoryElement implementations: the Description getter must never
 * yield null. CategoryId and DisplayString are abstract and constrained by nothing here.
 */
using System;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    #region Interface contract

    #endregion Interface contract

    #region Class contract

    [ContractClassFor(typeof(_AECategoryElement))]
    abstract class AECategoryElementContract : _AECategoryElement
    {
        #region Fields and properties exposed from the interface

        public abstract int CategoryId { get; set; }

        public string Description
        {
            get
            {
                // Implementations must return an empty string rather than null; the null returned
                // below only lets this contract body compile.
                ContractUtils.EnsuresNotNullResult<string>();
                return null;
            }

            set { }
        }

        public abstract string DisplayString { get; }

        #endregion Fields and properties exposed from the interface

        /// <summary>
        /// GetType() here reaches Object.GetType, since explicit interface members are not visible
        /// by simple name.
        /// </summary>
        Type _AECategoryElement.GetType()
        {
            return GetType();
        }
    }

    #endregion Class contract
}
