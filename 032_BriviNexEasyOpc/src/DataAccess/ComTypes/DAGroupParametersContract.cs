/*
 * Contract class for _DAGroupParameters. CopyTo must be given a target and Clone must return a
 * result. Update-rate and percent-deadband assignments are routed through DAUtilities validators.
 * Locale and the other abstract members carry no conditions.
 */
namespace BriviNex.EasyOpc.DataAccess.ComTypes
{
    using System;
    using System.Diagnostics.Contracts;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using System.Diagnostics.CodeAnalysis;
    using JetBrains.Annotations;

    [ContractClassFor(typeof(_DAGroupParameters))]
    internal abstract class DAGroupParametersContract : _DAGroupParameters
    {
        /// <summary>
        /// GetType binds to Object.GetType here, because the explicit interface member isn't
        /// reachable by its simple name, so there is no recursion.
        /// </summary>
        Type _DAGroupParameters.GetType()
        {
            return GetType();
        }

        public void CopyTo(object target)
        {
            ContractUtils.RequiresNotNull(target, "target");
        }

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public abstract string DisplayString { get; }

        public abstract int Locale { get; set; }

        /// <summary>
        /// Only a setter exists, so the contract constrains assignments and says nothing about
        /// reads.
        /// </summary>
        public int RequestedUpdateRate
        {
            set
            {
                DAUtilities.ValidateUpdateRate(value, "value");
            }
        }

        public float PercentDeadband
        {
            set
            {
                DAUtilities.ValidatePercentDeadband(value, "value");
            }
        }

        public abstract string StandardName { get; set; }
    }
}
