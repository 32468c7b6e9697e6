using System;
using System.Diagnostics.Contracts;
using System.Security;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit
{
    /// <summary>
    /// Takes care of performing discovery services.
    /// </summary>
    /// <remarks>
    /// For internal use only!</remarks>
    [ContractClass(typeof(ISdkDiscoveryClientContract))]
    // Note: This interface is for internal use only! It can change at any time.
    internal interface ISdkDiscoveryClient: IDisposable
    {
        /// <summary>
        /// Obtains the endpoints supported by the server.
        /// </summary>
        /// <remarks>
        /// For internal use only!</remarks>
        [NotNull]
        [SecuritySafeCritical]
        Opc.Ua.EndpointDescriptionCollection GetEndpoints([CanBeNull] Opc.Ua.StringCollection profileUris);

        /// <summary>
        /// Requests the server to return the known applications and optionally only those which
        /// match specified criteria.
        /// </summary>
        [NotNull]
        [SecuritySafeCritical]
        Opc.Ua.ApplicationDescriptionCollection FindServers([CanBeNull] Opc.Ua.StringCollection serverUris);

        /// <summary>
        /// Requests the Discovery Server to return all LDS-ME servers that match the specified criteria.
        /// </summary>
        [NotNull]
        [SecuritySafeCritical]
        Opc.Ua.ServerOnNetworkCollection FindServersOnNetwork([CanBeNull] Opc.Ua.StringCollection serverCapabilityFilter);
    }
}
