/*
 * Declares the Code Contracts contract class for the _DAClientMode interface, tied to it by the
 * ContractClassFor attribute. None of its members states a precondition, so every property stays
 * abstract only to satisfy the interface.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    [ContractClassFor(typeof(_DAClientMode))]
    internal abstract class DAClientModeContract : _DAClientMode
    {
		#region '_DAClientMode' contract members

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

        #region Methods

		/// <summary>
		/// Explicit implementation of the interface's own GetType; it forwards to the object's
		/// GetType and reports the runtime type.
		/// </summary>
		Type _DAClientMode.GetType()
        {
            return GetType();
        }

		#endregion
    }
}
