/*
 * Contract class for _EasyAEInstanceParameters: its two explicitly implemented object-valued
 * properties each require a non-null value on assignment, while the other members stay abstract
 * and unconstrained.
 */
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes
{
    // ReSharper disable once InconsistentNaming
    [ContractClassFor(typeof(_EasyAEInstanceParameters))]
    abstract class EasyAEInstanceParametersContract : _EasyAEInstanceParameters
    {
        public abstract string DisplayString { get; }

        public abstract object Clone();

        public abstract string StandardName { get; set; }

        [NotNull]
        EasyAEClientHoldPeriods _EasyAEInstanceParameters.HoldPeriods
        {
            // Returning default only lets the getter compile; contract class bodies are not run.
            get { return default(EasyAEClientHoldPeriods); }
            [param: CanBeNull]
            set
            {
                // Under the contracts rewriter this check moves into each implementation's setter,
                // so assigning null violates the precondition.
                Contract.Requires(value != null, "value");
            }
        }

        [NotNull]
        EasyAEClientMode _EasyAEInstanceParameters.Mode
        {
            get { return default(EasyAEClientMode); }
            [param: CanBeNull]
            set
            {
                Contract.Requires(value != null, "value");
            }
        }
    }
}
