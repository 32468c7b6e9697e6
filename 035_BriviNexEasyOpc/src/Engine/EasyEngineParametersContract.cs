/*
 * Declares Code Contracts preconditions for the _EasyEngineParameters interface through the
 * ContractClassFor attribute. Each checked setter here adds its rule to the matching property of
 * every implementation, while the abstract members carry none.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.EasyOpc.Engine
{
    [ContractClassFor(typeof(_EasyEngineParameters))]
    // ReSharper disable once InconsistentNaming
    abstract class EasyEngineParametersContract : _EasyEngineParameters
    {
        Type _EasyEngineParameters.GetType()
        {
            return GetType();
        }

        public abstract string DisplayString { get; }

        public abstract string StandardName { get; set; }

        /// <summary>
        /// Both periods are accepted only when TimeoutUtilities.IsNonzeroTimeout returns true for
        /// the value.
        /// </summary>
        public int AutoAdjustmentPeriod
        {
            set { Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value)); }
        }

        public int GarbageCollectionPeriod
        {
            set { Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value)); }
        }

        /// <summary>
        /// The value must be strictly positive, so 0 is rejected here.
        /// </summary>
        public int WorkerSleepDelay
        {
            set { Contract.Requires<ArgumentOutOfRangeException>(value > 0); }
        }

        /// <summary>
        /// A queue must hold at least one event: 1 passes, and 0 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public int DefaultEventQueueSize
        {
            set { Contract.Requires<ArgumentOutOfRangeException>(value >= 1); }
        }
    }
}
