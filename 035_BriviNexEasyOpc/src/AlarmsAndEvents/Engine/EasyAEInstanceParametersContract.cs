/*
 * Declares the Code Contracts conditions for _EasyAEInstanceParameters, which the contract
 * rewriter applies to every implementation of that interface. Both HoldPeriods and Mode must be
 * non-null when assigned and are promised non-null when read.
 */
using System;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
    [ContractClassFor(typeof(_EasyAEInstanceParameters))]
    internal abstract class EasyAEInstanceParametersContract : _EasyAEInstanceParameters
    {
        #region Construction

        protected EasyAEInstanceParametersContract()
        {
        }

        #endregion

        #region _EasyAEInstanceParameters

        /// <summary>
        /// DisplayString and StandardName are left abstract, so no contract is attached to them.
        /// </summary>
        public abstract string DisplayString { get; }

        public abstract string StandardName { get; set; }

        public EasyAEClientHoldPeriods HoldPeriods
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAEClientHoldPeriods>();
                return default(EasyAEClientHoldPeriods);
            }
            set
            {
                // This setter and the Mode setter reject a null value at entry, before the
                // implementation's own setter body runs.
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        public EasyAEClientMode Mode
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAEClientMode>();
                return default(EasyAEClientMode);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        /// <summary>
        /// Forwards the interface's GetType to object.GetType, which returns the runtime type of
        /// the implementing object.
        /// </summary>
        Type _EasyAEInstanceParameters.GetType() { return GetType(); }

        #endregion
    }
}
