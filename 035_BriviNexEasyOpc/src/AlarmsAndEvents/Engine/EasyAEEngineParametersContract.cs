/*
 * Abstract Code Contracts class for _EasyAEEngineParameters; the period, delay and queue-size
 * properties stay abstract without conditions, and two setter-only properties check the values
 * assigned to them.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{

    #region Contract class for _EasyAEEngineParameters Interface

    /// <summary>
    /// Contract class for <see cref="_EasyAEEngineParameters"/> interface.
    /// </summary>
    [ContractClassFor(typeof(_EasyAEEngineParameters))]
    internal abstract class EasyAEEngineParametersContract : _EasyAEEngineParameters
    {
        #region _EasyAEEngineParameters Members

        public abstract string DisplayString {get;}
        public abstract string StandardName {get; set;}
        public abstract int AutoAdjustmentPeriod {get; set;}
        public abstract int GarbageCollectionPeriod {get; set;}
        public abstract int WorkerSleepDelay {get; set;}
        public abstract int DefaultEventQueueSize {get; set;}

        #endregion


        #region Public Interface

        /// <summary>
        /// IsValidTimeout decides which values are valid, and a rejected value raises
        /// ArgumentException rather than ArgumentOutOfRangeException.
        /// </summary>
        public int MaxClientAge { set { Contract.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(value)); } }

        /// <summary>
        /// Values below 1, such as 0, fail with ArgumentOutOfRangeException; 1 is the smallest
        /// accepted size.
        /// </summary>
        public int ClientLruSize { set { Contract.Requires<ArgumentOutOfRangeException>(value >= 1); } }

        #endregion

        #region _EasyAEEngineParameters Members

        /// <summary>
        /// Forwards to the object's runtime type.
        /// </summary>
        Type _EasyAEEngineParameters.GetType() {return GetType();}

        #endregion
    }

    #endregion

}
