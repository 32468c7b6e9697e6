/*
 * Carries Code Contracts preconditions for the _EasyMachineParameters interface, linked by the
 * ContractClassFor attribute. Only the machine reconnect delay has a checked setter; the rest are
 * abstract and impose no rule.
 */
using System;
using System.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.Engine
{
    [ContractClassFor(typeof(_EasyMachineParameters))]
    // ReSharper disable once InconsistentNaming
    abstract class EasyMachineParametersContract : _EasyMachineParameters
    {
        Type _EasyMachineParameters.GetType()
        {
            return GetType();
        }

        public abstract string DisplayString { get; }

        public abstract string StandardName { get; set; }

        public abstract int ExecutionContext { get; set; }

        /// <summary>
        /// A delay of 0 is allowed; any negative value throws ArgumentOutOfRangeException.
        /// </summary>
        public int MachineReconnectDelay
        {
            set { Contract.Requires<ArgumentOutOfRangeException>(value >= 0); }
        }

        public abstract bool TurnOffActivationSecurity { get; set; }

        public abstract bool UseCustomSecurity { get; set; }

        public abstract bool TurnOffCallSecurity { get; set; }

        public abstract bool BrowseViaCategories { get; set; }

        public abstract bool BrowseFromRegistry { get; set; }
    }
}
