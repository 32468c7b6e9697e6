using System.Collections.Generic;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Threading;

namespace BriviNex.BaseLib.Network.Management
{
    /// <summary>
    /// Client interface for Network Management.
    /// </summary>
    [ComVisible(false)]
#if NETFX_35
    [System.Diagnostics.Contracts.ContractClass(typeof(INetworkManagementClientContract))]
#endif
    public interface INetworkManagementClient
    {
        /// <summary>
        /// Lists all of the servers of a specified type  that are visible in a domain. 
        /// </summary>
        /// <param name="serverTypes">
        /// Server types to include in the enumeration.
        /// </param>
        /// <param name="domain">
        /// The name of the domain in which to enumerate servers.
        /// </param>
        /// <returns>
        /// An enumerable of <see cref="ServerInfo"/> objects.
        /// </returns>
        [NotNull]
        IEnumerable<ServerInfo> ServerEnum(ServerTypes serverTypes, [CanBeNull] string domain);
    }
}
