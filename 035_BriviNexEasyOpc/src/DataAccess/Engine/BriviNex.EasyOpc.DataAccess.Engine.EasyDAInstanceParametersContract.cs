/*
 * Contract class for _EasyDAInstanceParameters, covering four nested settings objects. Each getter
 * promises, through ContractUtils, a non-null result. Each setter requires a non-null value,
 * reported under the parameter name "value". Implementations therefore may neither hand out nor
 * accept null for hold periods, mode, timeouts or update rates.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    [ContractClassFor(typeof(_EasyDAInstanceParameters))]
    internal abstract class EasyDAInstanceParametersContract : _EasyDAInstanceParameters
    {
		#region '_EasyDAInstanceParameters' contract members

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

		public EasyDAClientHoldPeriods HoldPeriods
        {
            get
            {
                // The postcondition is the first statement because Code Contracts requires
                // postconditions at the very start of the body, before any other code.
                ContractUtils.EnsuresNotNullResult<EasyDAClientHoldPeriods>();

                // The returned default exists only so the getter compiles; the Ensures call above
                // is the real content of the getter.
                EasyDAClientHoldPeriods result = default(EasyDAClientHoldPeriods);
                return result;
            }
            set
            {
                // Passing null for HoldPeriods breaks this precondition. The other three setters
                // follow the same pattern.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

		public EasyDAClientMode Mode
        {
            get
            {
                // Same non-null result promise for Mode.
                ContractUtils.EnsuresNotNullResult<EasyDAClientMode>();

                EasyDAClientMode result = default(EasyDAClientMode);
                return result;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

		public EasyDAClientTimeouts Timeouts
        {
            get
            {
                // Timeouts must also never be returned as null.
                ContractUtils.EnsuresNotNullResult<EasyDAClientTimeouts>();

                EasyDAClientTimeouts result = default(EasyDAClientTimeouts);
                return result;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

		public EasyDAClientUpdateRates UpdateRates
        {
            get
            {
                // UpdateRates getter makes the same non-null promise.
                ContractUtils.EnsuresNotNullResult<EasyDAClientUpdateRates>();

                EasyDAClientUpdateRates result = default(EasyDAClientUpdateRates);
                return result;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

		#endregion

        #region Methods

		/// <summary>
		/// Implements the interface's GetType by returning this object's runtime type.
		/// </summary>
		Type _EasyDAInstanceParameters.GetType()
        {
            return GetType();
        }

		#endregion
    }
}
