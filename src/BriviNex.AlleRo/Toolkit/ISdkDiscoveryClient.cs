using System;
using Opc.Ua;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit
{
    /// <summary>
    /// Normalization of the the <see cref="DiscoveryClient"/> class API.
    /// </summary>
    internal interface ISdkDiscoveryClient : IDisposable
    {
        /// <summary>
        /// Retrieves the endpoints available from the server at given endpoint URL.
        /// </summary>
        [NotNull]
        EndpointDescriptionCollection GetEndpoints(
            [NotNull] string endpointUrl,
            [CanBeNull] StringCollection profileUris);

        /// <summary>
        /// A null filter asks for all servers; the result is never null, but it can be empty.
        /// </summary>
        [NotNull]
        ApplicationDescriptionCollection FindServers(
            [CanBeNull] StringCollection serverUris);

        /// <summary>
        /// A null filter means no filtering by server capability; the result is never null.
        /// </summary>
        [NotNull]
        ServerOnNetworkCollection FindServersOnNetwork(
            [CanBeNull] StringCollection serverCapabilityFilter);
     }
}
