/*
 * Contracts for _AESubconditionElement implementations: Name, Definition and Description getters
 * must each return a non-null string, and Severity may only be set to a value
 * AEUtilities.IsValidEventSeverity accepts with zero allowed. Setters of the string properties
 * impose no rule, so the non-null guarantee rests on each implementation.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    #region Interface contract

    #endregion Interface contract

    #region Class contract

    [ContractClassFor(typeof(_AESubconditionElement))]
    abstract class AESubconditionElementContract : _AESubconditionElement
    {
        #region Fields and properties exposed from the interface

        public string Name
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return null;
            }

            set { }
        }

        public string Definition
        {
            get
            {
                // As with Name, an absent definition must come back as an empty string rather than
                // null.
                ContractUtils.EnsuresNotNullResult<string>();
                return null;
            }

            set { }
        }

        public int Severity
        {
            set
            {
                // allowZero: true lets zero pass the validity test in addition to whatever range
                // the helper checks; a rejected value raises ArgumentOutOfRangeException. Severity
                // has no getter contract.
                Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidEventSeverity(value, allowZero: true));
            }
        }

        public string Description
        {
            get
            {
                // Same non-null guarantee as Name and Definition, so callers can use the result
                // without a null check.
                ContractUtils.EnsuresNotNullResult<string>();
                return null;
            }

            set { }
        }

        public abstract string DisplayString { get; }

        #endregion Fields and properties exposed from the interface

        /// <summary>
        /// Explicit implementation; GetType() here resolves to Object.GetType, so it does not call
        /// itself.
        /// </summary>
        Type _AESubconditionElement.GetType()
        {
            return GetType();
        }
    }

    #endregion Class contract
}
