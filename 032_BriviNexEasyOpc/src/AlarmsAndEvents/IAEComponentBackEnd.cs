using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Back-end object for an <see cref="EasyAEClient"/>. Provides properties and methods required by the object model
    /// and front-end code.
    /// </summary>
    [ComVisible(false)]
    [ContractClass(typeof(IAEComponentBackEndContract))]
    public interface IAEComponentBackEnd : IDisposable
    {
        /// <summary>
        /// Gets the root area's back-end object of the hierarchy that this object is a part of. Never <see langword="null"/>.
        /// </summary>
        [NotNull]
        IAEAreaBackEnd RootBackEnd //NOSONAR: Breaking change.
        {
            // The non-null promise is declared as a postcondition in IAEComponentBackEndContract.
            get;
        }
    }
}
