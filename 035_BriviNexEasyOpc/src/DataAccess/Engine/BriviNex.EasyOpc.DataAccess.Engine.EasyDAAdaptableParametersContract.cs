/*
 * Contract class for _EasyDAAdaptableParameters, which states no conditions; its members only
 * complete the interface.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    [ContractClassFor(typeof(_EasyDAAdaptableParameters))]
    internal abstract class EasyDAAdaptableParametersContract : _EasyDAAdaptableParameters
    {
		#region '_EasyDAAdaptableParameters' contract members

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

        #region Methods

		/// <summary>
		/// Routes the interface's GetType to the object's runtime type.
		/// </summary>
		Type _EasyDAAdaptableParameters.GetType()
        {
            return GetType();
        }

		#endregion
    }
}
