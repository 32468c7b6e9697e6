/*
 * Declares the Code Contracts preconditions for _EasyDATopicParameters setters. Each value is
 * checked alone. Hysteresis and percent deadband values must lie in the closed range 0 to 100.
 * Weights and the abandon multiplier must be finite with a lower bound. Update rates must pass
 * TimeoutUtilities.IsNonzeroTimeout. AbandonIntervalMinimum must pass IsValidTimeout and raises
 * ArgumentException on failure; the other checks raise ArgumentOutOfRangeException.
 * ExactManualGroupMatch has no rule.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    [ContractClassFor(typeof(_EasyDATopicParameters))]
    internal abstract class EasyDATopicParametersContract : _EasyDATopicParameters
    {
		#region '_EasyDATopicParameters' contract members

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

		#endregion

		#endregion

        #region Properties

		public int TopicRetrialDelay
        {
            set
            {
                // Zero is allowed and negatives are rejected.
                Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
            }
        }

		public float UpdateRateNegativeHysteresis
        {
            set
            {
                // Both ends are inclusive: 0.0f and 100.0f pass, and 100.5f fails. NaN fails too,
                // since both comparisons are false for it.
                Contract.Requires<ArgumentOutOfRangeException>((0.0f <= value) && (value <= 100.0f));
            }
        }

		public float UpdateRatePositiveHysteresis
        {
            set
            {
                // Same closed 0 to 100 range as the negative hysteresis.
                Contract.Requires<ArgumentOutOfRangeException>((0.0f <= value) && (value <= 100.0f));
            }
        }

		public int AbandonIntervalMinimum
        {
            set
            {
                // Validity is decided by TimeoutUtilities.IsValidTimeout. Unlike the rate checks,
                // a failure raises ArgumentException.
                Contract.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(value));
            }
        }

		public float AbandonRateMultiplier
        {
            set
            {
                // The multiplier may not shrink the interval: 1.0f passes and 0.9f fails. Infinity
                // is excluded explicitly, and NaN fails the comparison.
                Contract.Requires<ArgumentOutOfRangeException>(!float.IsInfinity(value) && (value >= 1.0f));
            }
        }

		public float SpeedupWeight
        {
            set
            {
                // Zero weight is accepted, and infinity and NaN are not. SlowdownWeight uses the
                // same rule.
                Contract.Requires<ArgumentOutOfRangeException>(!float.IsInfinity(value) && (value >= 0.0f));
            }
        }

		public float SlowdownWeight
        {
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(!float.IsInfinity(value) && (value >= 0.0f));
            }
        }

		public int FastestAutomaticUpdateRate
        {
            set
            {
                // All four fastest and slowest rates use the nonzero-timeout test, and each bound
                // is checked on its own.
                Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value));
            }
        }

		public int SlowestAutomaticUpdateRate
        {
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value));
            }
        }

		public int FastestManualUpdateRate
        {
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value));
            }
        }

		public int SlowestManualUpdateRate
        {
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value));
            }
        }

		public float LowestManualPercentDeadband
        {
            set
            {
                // The lowest and highest manual deadbands share the inclusive 0 to 100 range.
                Contract.Requires<ArgumentOutOfRangeException>((0.0f <= value) && (value <= 100.0f));
            }
        }

		public float HighestManualPercentDeadband
        {
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>((0.0f <= value) && (value <= 100.0f));
            }
        }

		/// <summary>
		/// A flag with no condition, so it stays abstract.
		/// </summary>
		public abstract bool ExactManualGroupMatch
        {
            get;
            set;
        }

		#endregion

        #region Methods

		/// <summary>
		/// Forwards the interface's GetType to the runtime type of the implementation.
		/// </summary>
		Type _EasyDATopicParameters.GetType()
        {
            return GetType();
        }

		#endregion
    }
}
