/*
 * Code Contracts companion for _EasyAEEngineParameters; every member is abstract, so no condition
 * is injected into implementations.
 */
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.EasyOpc.Engine.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes
{
    // ReSharper disable once InconsistentNaming
    [ContractClassFor(typeof(_EasyAEEngineParameters))]
    abstract class EasyAEEngineParametersContract : _EasyAEEngineParameters
    {
        public abstract string DisplayString { get; }

        public abstract object Clone();

        public abstract string StandardName { get; set; }

        /// <summary>
        /// The periods, delays and sizes here and below are plain ints with no bounds set by this
        /// contract.
        /// </summary>
        public abstract int AutoAdjustmentPeriod { get; set; }

        public abstract int GarbageCollectionPeriod { get; set; }

        public abstract int WorkerSleepDelay { get; set; }

        public abstract int DefaultEventQueueSize { get; set; }

        public abstract int MaxClientAge { get; set; }

        public abstract int ClientLruSize { get; set; }
    }
}
