using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Code Contracts applies the conditions in this class to every implementation of
    /// IAEComponentBackEnd.
    /// </summary>
    [ContractClassFor(typeof(IAEComponentBackEnd))]
    internal abstract class IAEComponentBackEndContract : IAEComponentBackEnd
    {
        #region Contract-only methods
        /// <summary>
        /// Implements <see cref="IDisposable.Dispose"/>.
        /// </summary>
        public abstract void Dispose();

        /// <summary>
        /// Gets the root area's back-end object of the hierarchy that this object is a part of. Never <see langword="null"/>.
        /// </summary>
        public IAEAreaBackEnd RootBackEnd
        {
            get
            {
                // This declares the postcondition that every implementation's RootBackEnd getter
                // returns a non-null area.
                ContractUtils.EnsuresNotNullResult<IAEAreaBackEnd>();

                // The return statement exists only so the getter compiles; the contract tools take
                // the condition above and never use this value.
                return default(IAEAreaBackEnd);
            }
        }
        #endregion
    }
}
