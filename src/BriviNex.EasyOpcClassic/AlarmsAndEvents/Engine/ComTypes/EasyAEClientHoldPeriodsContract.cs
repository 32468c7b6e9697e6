/*
 * Contract class for _EasyAEClientHoldPeriods that attaches no conditions to its members.
 */
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes
{
    // ReSharper disable once InconsistentNaming
    [ContractClassFor(typeof(_EasyAEClientHoldPeriods))]
    abstract class EasyAEClientHoldPeriodsContract : _EasyAEClientHoldPeriods
    {
        public abstract string DisplayString { get; }

        public abstract object Clone();

        public abstract string StandardName { get; set; }

        /// <summary>
        /// ServerDetach is an unbounded int; this contract rejects neither zero nor negative
        /// values.
        /// </summary>
        public abstract int ServerDetach { get; set; }
    }
}
