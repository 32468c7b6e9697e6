using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Framework;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Network
{
    /// <summary>
    ///   Provides extension methods for the <see cref="INetworkManagementClient" />.
    /// </summary>
    [ComVisible(false)]
    public static class INetworkManagementClientExtension
    {
        /// <summary>
        ///   Enumerates the domains.
        /// See https://msdn.microsoft.com/en-us/library/cc247354.aspx
        /// </summary>
        /// <param name="client">An instance implementing the <see cref="INetworkManagementClient" /> interface.</param>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static IEnumerable<ServerInfo> DomainEnum([NotNull] this INetworkManagementClient client)
        {
            Contract.Requires<ArgumentNullException>(client != null, "client");
            Contract.Ensures(Contract.Result<IEnumerable<ServerInfo>>() != null);

            // No domain is given; each client applies its own default.
            IEnumerable<ServerInfo> result = client.ServerEnum(ServerTypes.SV_TYPE_DOMAIN_ENUM, null);
            return result;
        }

        /// <summary>
        ///   Enumerates the servers in a given domain.
        ///   See https://msdn.microsoft.com/en-us/library/cc247354.aspx
        /// </summary>
        /// <param name="client">An instance implementing the <see cref="INetworkManagementClient" /> interface.</param>
        /// <param name="domain">The domain.</param>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static IEnumerable<ServerInfo> ServerEnum([NotNull] this INetworkManagementClient client, [CanBeNull] string domain)
        {
            Contract.Requires<ArgumentNullException>(client != null, "client");
            Contract.Ensures(Contract.Result<IEnumerable<ServerInfo>>() != null);

            // SV_TYPE_ALL asks for servers of every type in the domain. A null domain leaves the
            // choice to the client.
            IEnumerable<ServerInfo> result = client.ServerEnum(ServerTypes.SV_TYPE_ALL, domain);
            return result;
        }

        /// <summary>
        ///   Enumerates all servers in all accessible domains.
        ///   See https://msdn.microsoft.com/en-us/library/cc247354.aspx
        /// </summary>
        /// <param name="client">An instance implementing the <see cref="INetworkManagementClient" /> interface.</param>
        [NotNull]
        public static IEnumerable<ServerInfo> ServerEnumAllDomains([NotNull] this INetworkManagementClient client)
        {
            Contract.Requires<ArgumentNullException>(client != null, "client");
            Contract.Ensures(Contract.Result<IEnumerable<ServerInfo>>() != null);

            IEnumerable<ServerInfo> result;
            // Aggregate runs eagerly. The domains are listed now, and each domain's server query
            // runs during the loop, while only the Concat chaining is deferred. A failing domain
            // throws and stops the whole listing, and no domains gives an empty result. A server
            // that appears in several domains is kept once per domain.
            IEnumerable<ServerInfo> enumerable = Enumerable.Aggregate(DomainEnum(client), Enumerable.Empty<ServerInfo>(), (current, serverInfoDomain) => current.Concat(ServerEnum(client, serverInfoDomain.Name)));
            // Concat never returns null, but the static checker cannot see that.
            Contract.Assume(enumerable != null);
            result = enumerable;
            return result;
        }
    }
}
