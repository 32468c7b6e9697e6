using System;
using System.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Code Contracts reads this class as the contract of IAESourceBackEnd; the class has no
    /// runtime role of its own.
    /// </summary>
    [ContractClassFor(typeof(IAESourceBackEnd))]
    internal abstract class IAESourceBackEndContract : IAESourceBackEnd
    {
        #region Contract-only methods
        /// <summary>
        /// Implements <see cref="IDisposable.Dispose"/>.
        /// </summary>
        public abstract void Dispose();

        /// <summary>
        /// Gets the leaf's name, which forms the last component of its <see cref="QualifiedName"/>. Never <see langword="null"/>.
        /// </summary>
        /// <seealso cref="QualifiedName"/>
        public abstract string Name
        {
            // The getter is abstract, so no postcondition enforces the non-null name promised in
            // the summary.
            get;
        }
        #endregion
    }
}
