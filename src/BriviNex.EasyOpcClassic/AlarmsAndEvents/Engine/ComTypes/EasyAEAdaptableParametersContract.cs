/*
 * Contract class for _EasyAEAdaptableParameters; all three members are abstract, so
 * implementations get no precondition or postcondition.
 */
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes
{
    // ReSharper disable once InconsistentNaming
    [ContractClassFor(typeof(_EasyAEAdaptableParameters))]
    abstract class EasyAEAdaptableParametersContract : _EasyAEAdaptableParameters
    {
        public abstract string DisplayString { get; }

        public abstract object Clone();

        public abstract string StandardName { get; set; }
    }
}
