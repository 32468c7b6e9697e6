// COM activation of the class the descriptor names, on its machine, through the OPC .NET API's COM helpers (as the OPC
// server enumerator is created). OWComponentBackEnd uses it to create the OPC Wizard server of an EasyDAServer.
using System;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc
{
    public partial class ServerDescriptor
    {
        /// <summary>
        /// Creates an instance of the COM class given by <see cref="BaseLib.ObjectDescriptor.Clsid"/> on the machine
        /// given by <see cref="BaseLib.ObjectDescriptor.MachineName"/>, and returns its interface of type
        /// <typeparamref name="T"/>.
        /// </summary>
        /// <exception cref="InvalidOperationException">The descriptor names no class.</exception>
        /// <exception cref="InvalidCastException">The object does not implement <typeparamref name="T"/>.</exception>
        [NotNull]
        public T CreateInstance<T>() where T : class
        {
            if (Clsid == Guid.Empty)
                throw new InvalidOperationException("The server descriptor names no COM class.");
            object instance = OpcCom.Interop.CreateInstance(Clsid, MachineName, null, null, null);
            return (T)instance;
        }
    }
}
