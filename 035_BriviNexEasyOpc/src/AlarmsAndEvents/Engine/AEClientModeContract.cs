/*
 * Abstract Code Contracts class for _AEClientMode that sets no conditions, since its properties
 * stay abstract and GetType only forwards.
 */
using System;
using System.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{

    #region Contract class for _AEClientMode Interface

    /// <summary>
    /// Contract class for <see cref="_AEClientMode"/> interface.
    /// </summary>
    [ContractClassFor(typeof(_AEClientMode))]
    internal abstract class AEClientModeContract : _AEClientMode
    {
        #region _AEClientMode Members

        public abstract string DisplayString {get;}
        public abstract string StandardName {get; set;}

        #endregion

        #region _AEClientMode Members

        /// <summary>
        /// Explicit interface member, so it does not hide object.GetType; it returns that same
        /// runtime type.
        /// </summary>
        Type _AEClientMode.GetType() {return GetType();}

        #endregion
    }

    #endregion

}
