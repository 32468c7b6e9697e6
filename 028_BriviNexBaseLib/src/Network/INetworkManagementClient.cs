using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Network
{
    /// <summary>
    /// A client for Microsoft Windows Network Management API functions.
    /// </summary>
    [ContractClass(typeof(INetworkManagementClientContract))]
    [ComVisible(false)]
    public interface INetworkManagementClient 
    {
        /// <summary>
        /// Gets the collection of Microsoft Windows servers that are visible in a specified domain and match the specified server type.
        /// </summary>
        /// <exception cref="NativeException">
        /// <para>
        /// A Microsoft Windows native method call failed due to an operating system error.
        /// </para>
        /// </exception>
        [NotNull]
        IEnumerable<ServerInfo> ServerEnum(
            ServerTypes serverTypes,
            [CanBeNull] string domain);
    }

}
