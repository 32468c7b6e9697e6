/*
 * Declares Code Contracts conditions for _EasyAESharedParameters, which groups four parameter
 * objects: client, engine, link and machine parameters. Each of the four must be non-null when
 * assigned and is promised non-null when read, so callers can dereference them without their own
 * checks.
 */
using System;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
    [ContractClassFor(typeof(_EasyAESharedParameters))]
    internal abstract class EasyAESharedParametersContract : _EasyAESharedParameters
    {
        #region Construction

        protected EasyAESharedParametersContract()
        {
        }

        #endregion

        #region _EasyAESharedParameters

        /// <summary>
        /// DisplayString and StandardName stay abstract and carry no contract.
        /// </summary>
        public abstract string DisplayString { get; }

        public abstract string StandardName { get; set; }

        public EasyAEClientParameters ClientParameters
        {
            get
            {
                // Contracts must open the accessor body; this one states that implementations may
                // not return null from the getter.
                ContractUtils.EnsuresNotNullResult<EasyAEClientParameters>();
                return default(EasyAEClientParameters);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        public EasyAEEngineParameters EngineParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAEEngineParameters>();
                return default(EasyAEEngineParameters);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        public EasyAELinkParameters LinkParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyAELinkParameters>();
                return default(EasyAELinkParameters);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        /// <summary>
        /// Machine parameters come from the BriviNex.EasyOpc.Engine namespace rather than the
        /// AlarmsAndEvents engine namespace, hence the fully qualified type name.
        /// </summary>
        public BriviNex.EasyOpc.Engine.EasyMachineParameters MachineParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<BriviNex.EasyOpc.Engine.EasyMachineParameters>();
                return default(BriviNex.EasyOpc.Engine.EasyMachineParameters);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));
            }
        }

        /// <summary>
        /// Explicit implementation that forwards to object.GetType, the runtime type of the
        /// implementing object.
        /// </summary>
        Type _EasyAESharedParameters.GetType() { return GetType(); }

        #endregion
    }
}
