/*
 * Declares the Code Contracts conditions for the _EasyAEInstanceParameters interface; through
 * ContractClassFor, the checks written in these members are applied to the interface's
 * implementations instead of being run from this abstract class. Clone, HoldPeriods and Mode
 * promise non-null results, and the HoldPeriods and Mode setters reject null values.
 */
using System;
using BriviNex.BaseLib.Diagnostics.Contracts;
using System.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes
{
    #region _EasyAEInstanceParameters

    [ContractClassFor(typeof(_EasyAEInstanceParameters))]
    abstract class EasyAEInstanceParametersContract : _EasyAEInstanceParameters
    {
        #region Object cloning

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return default;
        }

        #endregion

        public abstract string DisplayString { get; }

        public EasyAEClientHoldPeriods HoldPeriods
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAEClientHoldPeriods>();
                return default;
            }
            set { ContractUtils.RequiresNotNull(value, nameof(value)); }
        }

        public EasyAEClientMode Mode
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAEClientMode>();
                return default;
            }
            set { ContractUtils.RequiresNotNull(value, nameof(value)); }
        }

        public abstract string StandardName
        {
            get;

            set;
        }

        #region Type Support

        /// <summary>
        /// Explicit implementation of the interface's own GetType member, answered with the runtime
        /// type from object.GetType.
        /// </summary>
        System.Type _EasyAEInstanceParameters.GetType()
        {
            return GetType();
        }

        #endregion

    }

    #endregion
}
