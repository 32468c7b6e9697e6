/*
 * Preconditions for _EasyDAClientUpdateRates: both automatic rates must pass
 * TimeoutUtilities.IsNonzeroTimeout. A rejected value raises ArgumentOutOfRangeException.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    [ContractClassFor(typeof(_EasyDAClientUpdateRates))]
    internal abstract class EasyDAClientUpdateRatesContract : _EasyDAClientUpdateRates
    {
		#region '_EasyDAClientUpdateRates' contract members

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

		public int ReadAutomatic
        {
            set
            {
                // Which values count as a nonzero timeout is decided by TimeoutUtilities, not
                // here.
                Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value));
            }
        }

		/// <summary>
		/// Checked with the same rule as ReadAutomatic.
		/// </summary>
		public int WriteAutomatic
        {
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value));
            }
        }

		#endregion

        #region Methods

		/// <summary>
		/// Forwards the interface's GetType to the object's real type.
		/// </summary>
		Type _EasyDAClientUpdateRates.GetType()
        {
            return GetType();
        }

		#endregion
    }
}
