using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Network.Management
{
    /// <summary>
    /// Extension methods for the <see cref="INetworkManagementClient"/> interface.
    /// </summary>
    [ComVisible(false)]
    public static class INetworkManagementClientExtension
    {
        /// <summary>
        /// List domains in the network.
        /// </summary>
        /// <param name="client">The <see cref="INetworkManagementClient"/> instance.</param>
        [NotNull]
        public static IEnumerable<ServerInfo> DomainEnum([NotNull] this INetworkManagementClient client)
        {
            Always.RequiresNotNull(client, nameof(client));

            // Passing null leaves the domain choice to the client; the simulated client returns
            // its Domains list for this server type before looking at the domain.
            return client.ServerEnum(ServerTypes.SV_TYPE_DOMAIN_ENUM, null);
        }

        /// <summary>
        /// List servers in the network, for a specified domain.
        /// </summary>
        /// <param name="client">The <see cref="INetworkManagementClient"/> instance.</param>
        /// <param name="domain">The domain, or null for the primary domain.</param>
        [NotNull]
        public static IEnumerable<ServerInfo> ServerEnum(
            [NotNull] this INetworkManagementClient client, [CanBeNull] string domain)
        {
            Always.RequiresNotNull(client, nameof(client));

            // All server types are requested, so the result includes every kind of machine the
            // client reports.
            return client.ServerEnum(ServerTypes.SV_TYPE_ALL, domain);
        }

        /// <summary>
        /// List servers in the network, for all domains.
        /// </summary>
        /// <param name="client">The <see cref="INetworkManagementClient"/> instance.</param>
        [NotNull]
        public static IEnumerable<ServerInfo> ServerEnumAllDomains([NotNull] this INetworkManagementClient client)
        {
            Always.RequiresNotNull(client, nameof(client));

            // Builds a lazily concatenated sequence: the domain list is read now, but each
            // domain's servers are fetched only when the result is enumerated, and again on every
            // new enumeration. A domain with a null name falls back to the primary domain in the
            // per-domain call.
            return DomainEnum(client)
                .Aggregate((IEnumerable<ServerInfo>) new ServerInfo[0],
                    (current, serverInfoDomain) => current.Concat(ServerEnum(client, serverInfoDomain.Name)));
        }
    }
}
