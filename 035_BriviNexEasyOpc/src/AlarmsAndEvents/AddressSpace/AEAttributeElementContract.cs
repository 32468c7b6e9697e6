/*
 * States the contracts for _AEAttributeElement implementations: Description is never returned as
 * null, and DataType may only be set to a non-null value that AEUtilities.IsValidDataType accepts.
 * Members left abstract carry no contract.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    #region Interface contract

    #endregion Interface contract

    #region Class contract

    [ContractClassFor(typeof(_AEAttributeElement))]
    abstract class AEAttributeElementContract : _AEAttributeElement
    {
        #region Fields and properties exposed from the interface

        public abstract int AttributeId { get; set; }

        public string Description
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return null;
            }

            set { }
        }

        public VarType DataType
        {
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
                // A DataType that fails the check raises ArgumentException; Requires with an
                // exception type needs the contract rewriter to throw it.
                Contract.Requires<ArgumentException>(AEUtilities.IsValidDataType(value));
            }
        }

        public abstract string DisplayString { get; }

        #endregion Fields and properties exposed from the interface

        /// <summary>
        /// Inside this explicit member, GetType() binds to Object.GetType, not back to itself, so
        /// there is no recursion.
        /// </summary>
        Type _AEAttributeElement.GetType()
        {
            return GetType();
        }
    }

    #endregion Class contract
}
