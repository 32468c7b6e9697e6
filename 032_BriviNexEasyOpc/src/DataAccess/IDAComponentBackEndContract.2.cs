using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Code Contracts reads the members of this class as the contract of IDAComponentBackEnd; the
    /// class is never instantiated.
    /// </summary>
    [ContractClassFor(typeof(IDAComponentBackEnd))]
    internal abstract class IDAComponentBackEndContract : IDAComponentBackEnd
    {
        #region Contract-only methods
        /// <summary>
        /// Implements <see cref="IDisposable.Dispose"/>.
        /// </summary>
        public abstract void Dispose();

        /// <summary>
        /// Gets the root branch back-end object of the hierarchy that this object is a part of. Never <see langword="null"/>.
        /// </summary>
        public IDABranchBackEnd RootBackEnd
        {
            get
            {
                // This declares the postcondition that every implementation's RootBackEnd getter
                // returns a non-null branch.
                ContractUtils.EnsuresNotNullResult<IDABranchBackEnd>();

                // The return statement exists only so the getter compiles; only the condition
                // above is used as the contract.
                return default(IDABranchBackEnd);
            }
        }
        #endregion
    }
}
