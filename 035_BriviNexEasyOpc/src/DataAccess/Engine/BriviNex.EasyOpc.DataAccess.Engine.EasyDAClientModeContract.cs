/*
 * Contract class for _EasyDAClientMode, which names the same members as _DAClientMode. It adds no
 * conditions: the access flags and DesiredMethod stay abstract, and GetType returns the runtime
 * type.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    [ContractClassFor(typeof(_EasyDAClientMode))]
    internal abstract class EasyDAClientModeContract : _EasyDAClientMode
    {
		#region '_EasyDAClientMode' contract members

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
		/// The flags and the desired method have no range rules, so no check is written for them.
		/// </summary>
		public abstract bool AllowAsynchronousMethod
        {
            get;
            set;
        }

		public abstract bool AllowSynchronousMethod
        {
            get;
            set;
        }

		public abstract DAReadWriteMethod DesiredMethod
        {
            get;
            set;
        }

		#endregion

		#endregion

        #region Methods

		Type _EasyDAClientMode.GetType()
        {
            return GetType();
        }

		#endregion
    }
}
