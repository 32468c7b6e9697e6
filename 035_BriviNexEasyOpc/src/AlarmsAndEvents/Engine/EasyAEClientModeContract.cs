/*
 * Abstract Code Contracts class for _EasyAEClientMode whose only stated condition concerns
 * AcknowledgerId's result; DisplayString and StandardName stay abstract, so they get none.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{

    #region Contract class for _EasyAEClientMode Interface

    /// <summary>
    /// Contract class for <see cref="_EasyAEClientMode"/> interface.
    /// </summary>
    [ContractClassFor(typeof(_EasyAEClientMode))]
    internal abstract class EasyAEClientModeContract : _EasyAEClientMode
    {
        #region _EasyAEClientMode Members

        public abstract string DisplayString {get;}
        public abstract string StandardName {get; set;}

        #endregion


        #region Public Interface

        public string AcknowledgerId
        {
            get
            {
                // This call states the condition on the result, and the return below exists only
                // so the getter compiles.
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        #endregion

        #region _EasyAEClientMode Members

        /// <summary>
        /// Explicit member that returns the object's runtime type.
        /// </summary>
        Type _EasyAEClientMode.GetType() {return GetType();}

        #endregion
    }

    #endregion

}
