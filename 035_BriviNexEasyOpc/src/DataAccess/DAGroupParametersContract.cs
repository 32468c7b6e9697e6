/*
 * Gives _DAGroupParameters implementations their preconditions. Setters pass incoming values to
 * DAUtilities validators, and CopyTo demands a target, while abstract members such as Locale stay
 * unconstrained.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.DataAccess
{
    [ContractClassFor(typeof(_DAGroupParameters))]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    internal abstract class DAGroupParametersContract : _DAGroupParameters
    {
        public abstract string DisplayString { get; }
        public abstract string StandardName { get; set; }

        #region // Properties

        public abstract int Locale { get; set; }

        public int RequestedUpdateRate
        {
            // The accepted update-rate range is whatever DAUtilities.ValidateUpdateRate enforces,
            // and "value" is the parameter name it reports.
            set { DAUtilities.ValidateUpdateRate(value, "value"); }
        }

        public float PercentDeadband
        {
            set { DAUtilities.ValidatePercentDeadband(value, "value"); }
        }

        #endregion // Properties

        #region // Operations

        /// <summary>
        /// Only the target's presence is required; nothing here checks its type.
        /// </summary>
        public void CopyTo(object target)
        {
            ContractUtils.RequiresNotNull(target, "target");
        }

        #endregion // Operations

        Type _DAGroupParameters.GetType()
        {
            return GetType();
        }
    }
}
