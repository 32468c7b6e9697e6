using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Network.Management;

/// <summary>
/// Network Management Client Interface.
/// </summary>
/// <remarks>
/// <para>
/// For Windows specific implementation, use <see cref="WindowsNetworkManagementClient"/>.
/// </para>
/// </remarks>
[ComVisible(false)]
public interface INetworkManagementClient
{
    /// <summary>
    /// Lists servers of the specified types in an enterprise network.
    /// </summary>
    /// <param name="serverTypes">Server types.</param>
    /// <param name="domain">Optionally, domain name.</param>
    [NotNull]
    IEnumerable<ServerInfo> ServerEnum(ServerTypes serverTypes, [CanBeNull] string domain);
}
