/*
 * Declares Code Contracts conditions for _EasyAESharedParameters, which ContractClassFor attaches
 * to implementations of that interface. The shared parameters group four sub-objects: client,
 * engine, link and machine parameters. For each one the getter promises a non-null result and the
 * setter rejects null through ContractUtils.RequiresNotNull. Clone is also promised to return
 * non-null.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.Engine;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes
{
    #region _EasyAESharedParameters

    [ContractClassFor(typeof(_EasyAESharedParameters))]
    abstract class EasyAESharedParametersContract : _EasyAESharedParameters
    {
        #region Object cloning

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return default;
        }

        #endregion

        public abstract string DisplayString { get; }

        /// <summary>
        /// The getter and setter together keep this property non-null in both directions, so
        /// callers may read it without a null check.
        /// </summary>
        public EasyAEClientParameters ClientParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAEClientParameters>();
                return default;
            }
            set { ContractUtils.RequiresNotNull(value, nameof(value)); }
        }

        public EasyAEEngineParameters EngineParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAEEngineParameters>();
                return default;
            }
            set { ContractUtils.RequiresNotNull(value, nameof(value)); }
        }

        public EasyAELinkParameters LinkParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAELinkParameters>();
                return default;
            }
            set { ContractUtils.RequiresNotNull(value, nameof(value)); }
        }

        /// <summary>
        /// MachineParameters comes from the EasyOpc.Engine namespace rather than the alarms and
        /// events one, yet it follows the same non-null rules as the other three.
        /// </summary>
        public EasyMachineParameters MachineParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyMachineParameters>();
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

        System.Type _EasyAESharedParameters.GetType()
        {
            return GetType();
        }

        #endregion
    }

    #endregion
}
