/*
 * Gathers the preconditions that Code Contracts applies to every _EasyDAClientParameters
 * implementation. Each setter below checks its value alone, and none depends on another property.
 * Timeout-like settings go through TimeoutUtilities. Sizes and counts must be at least 1. Bucket
 * densities must be finite and positive. A failed check raises ArgumentOutOfRangeException.
 * Properties without rules, such as the reconnect delays and security flags, stay abstract.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    [ContractClassFor(typeof(_EasyDAClientParameters))]
    internal abstract class EasyDAClientParametersContract : _EasyDAClientParameters
    {
		#region '_EasyDAClientParameters' contract members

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
		/// The reconnect delays, the status check period and ExecutionContext carry no range rule
		/// in this contract.
		/// </summary>
		public abstract int ClientReconnectDelay
        {
            get;
            set;
        }

		public abstract int ExecutionContext
        {
            get;
            set;
        }

		public abstract int ServerFailedReconnectDelay
        {
            get;
            set;
        }

		public abstract int ServerShutdownReconnectDelay
        {
            get;
            set;
        }

		public abstract int ServerStatusCheckPeriod
        {
            get;
            set;
        }

		public abstract bool TurnOffActivationSecurity
        {
            get;
            set;
        }

		public abstract bool TurnOffCallSecurity
        {
            get;
            set;
        }

		public abstract bool UseCustomSecurity
        {
            get;
            set;
        }

		#endregion

		#endregion

        #region Properties

		public int TopicProcessingIntervalTimeout
        {
            set
            {
                // Accepts only values that TimeoutUtilities.IsNonzeroTimeout allows, unlike
                // TopicProcessingTotalTimeout below, which uses a plain comparison.
                Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value));
            }
        }

		public int TopicProcessingTotalTimeout
        {
            set
            {
                // A strict lower bound: 1 passes, and 0 or any negative value is rejected.
                Contract.Requires<ArgumentOutOfRangeException>(value > 0);
            }
        }

		public float PercentDeadbandBucketsPerDecade
        {
            set
            {
                // NaN fails this check as well, because the infinity test passes but NaN > 0.0f is
                // false. For example, 0.5f passes, while 0.0f, NaN and positive infinity are all
                // rejected.
                Contract.Requires<ArgumentOutOfRangeException>(!float.IsInfinity(value) && (value > 0.0f));
            }
        }

		public float UpdateRateBucketsPerDecade
        {
            set
            {
                // Same rule as PercentDeadbandBucketsPerDecade: finite, greater than zero and not
                // NaN.
                Contract.Requires<ArgumentOutOfRangeException>(!float.IsInfinity(value) && (value > 0.0f));
            }
        }

		public abstract bool ElementNameCaseSensitive
        {
            get;
            set;
        }

		public int RequestQueueSize
        {
            set
            {
                // The three queue sizes and BrowseNodesChunk need at least one slot, so 0 is
                // rejected.
                Contract.Requires<ArgumentOutOfRangeException>(value >= 1);
            }
        }

		public int LinkCallbackQueueSize
        {
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(value >= 1);
            }
        }

		public int ResponseQueueSize
        {
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(value >= 1);
            }
        }

		public int BrowseNodesChunk
        {
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(value >= 1);
            }
        }

		public int TopicRetrialPeriod
        {
            set
            {
                // Uses the nonzero-timeout test, while LinkRetrialPeriod below only needs to be
                // zero or more.
                Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value));
            }
        }

		public int LinkRetrialPeriod
        {
            set
            {
                // Zero is permitted here.
                Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
            }
        }

		#endregion

        #region Methods

		/// <summary>
		/// Explicit interface member that returns the runtime type of the implementation.
		/// </summary>
		Type _EasyDAClientParameters.GetType()
        {
            return GetType();
        }

		#endregion
    }
}
