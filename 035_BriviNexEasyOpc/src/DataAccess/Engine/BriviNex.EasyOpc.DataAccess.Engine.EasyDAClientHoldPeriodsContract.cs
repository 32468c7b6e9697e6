/*
 * Declares the Code Contracts preconditions for setters of _EasyDAClientHoldPeriods. Every hold
 * period listed here must be zero or more. A call that breaks a precondition raises
 * ArgumentOutOfRangeException. Members without conditions stay abstract.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    [ContractClassFor(typeof(_EasyDAClientHoldPeriods))]
    internal abstract class EasyDAClientHoldPeriodsContract : _EasyDAClientHoldPeriods
    {
		#region '_EasyDAClientHoldPeriods' contract members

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

		public int ItemDetach
        {
            set
            {
                // Zero is accepted and -1 is not. The same rule guards ServerDetach, TopicRead and
                // TopicWrite below.
                Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
            }
        }

		public int ServerDetach
        {
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
            }
        }

		public int TopicRead
        {
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
            }
        }

		public int TopicWrite
        {
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
            }
        }

		#endregion

        #region Methods

		/// <summary>
		/// Forwards the interface's GetType to the runtime type of the implementing object.
		/// </summary>
		Type _EasyDAClientHoldPeriods.GetType()
        {
            return GetType();
        }

		#endregion
    }
}
