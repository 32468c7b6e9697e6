using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents.ObjectSpace
{
    /// <summary>
    /// Interface of back end part of a specific components.
    /// </summary>
    [ComVisible(false)]
    [System.Diagnostics.Contracts.ContractClass(typeof(IAEComponentBackEndContract))]
    public interface IAEComponentBackEnd : System.IDisposable
    {
        /// <summary>
        /// Gets the root of this back end object space.
        /// </summary>
        [NotNull]
        IAEAreaBackEnd RootBackEnd
        {
            // The contract class ensures this getter never returns null.
            get;
        }
    }
}
