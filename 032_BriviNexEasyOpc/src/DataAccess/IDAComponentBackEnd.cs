using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Back-end object for an <see cref="EasyDAClient"/>. Provides properties and methods required by the object model
    /// and front-end code.
    /// </summary>
    [ComVisible(false)]
    [ContractClass(typeof(IDAComponentBackEndContract))]
    public interface IDAComponentBackEnd : IDisposable
    {
        /// <summary>
        /// Gets the root branch back-end object of the hierarchy that this object is a part of. Never <see langword="null"/>.
        /// </summary>
        [NotNull]
        IDABranchBackEnd RootBackEnd
        {
            // The non-null promise is declared as a postcondition in IDAComponentBackEndContract.
            get;
        }
    }
}
