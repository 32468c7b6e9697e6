/*
 * Code Contracts preconditions for _EasyDAEngineParameters. The two maximum ages must be valid
 * timeouts according to TimeoutUtilities.IsValidTimeout, and a failure raises ArgumentException
 * rather than ArgumentOutOfRangeException. The two LRU sizes must hold at least one entry.
 * Periods, sleep delay and the default event queue size have no rules and stay abstract.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    [ContractClassFor(typeof(_EasyDAEngineParameters))]
    internal abstract class EasyDAEngineParametersContract : _EasyDAEngineParameters
    {
		#region '_EasyDAEngineParameters' contract members

		#region Properties

		public abstract string DisplayString
        {
            get;
        }

		public abstract string StandardName
        {
            get;
            set;
        }

		/// <summary>
		/// No precondition is declared for these four engine settings.
		/// </summary>
		public abstract int AutoAdjustmentPeriod
        {
            get;
            set;
        }

		public abstract int GarbageCollectionPeriod
        {
            get;
            set;
        }

		public abstract int WorkerSleepDelay
        {
            get;
            set;
        }

		public abstract int DefaultEventQueueSize
        {
            get;
            set;
        }

		#endregion

		#endregion

        #region Properties

		public int MaxClientAge
        {
            set
            {
                // Uses IsValidTimeout, not IsNonzeroTimeout as the rate contracts do, so which
                // values pass is left to TimeoutUtilities.
                Contract.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(value));
            }
        }

		public int MaxTopicAge
        {
            set
            {
                // Same validity test and exception type as MaxClientAge.
                Contract.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(value));
            }
        }

		public int TopicLruSize
        {
            set
            {
                // A size of 0 is rejected and 1 is the smallest accepted. ClientLruSize below
                // follows the same rule.
                Contract.Requires<ArgumentOutOfRangeException>(value >= 1);
            }
        }

		public int ClientLruSize
        {
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(value >= 1);
            }
        }

		#endregion

        #region Methods

		/// <summary>
		/// Returns the runtime type for the interface's GetType.
		/// </summary>
		Type _EasyDAEngineParameters.GetType()
        {
            return GetType();
        }

		#endregion
    }
}
