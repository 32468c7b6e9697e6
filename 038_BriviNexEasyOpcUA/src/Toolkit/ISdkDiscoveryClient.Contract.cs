/*
 * Holds the Code Contracts conditions for ISdkDiscoveryClient. The three discovery calls each
 * promise a non-null collection and place no demand on their string-collection argument. The class
 * is abstract with a protected constructor, so it exists only to carry these conditions.
 */
#region Using directives

using System;
using System.Diagnostics.Contracts;

using Opc.Ua;
using BriviNex.BaseLib.Diagnostics.Contracts;

#endregion

namespace BriviNex.EasyOpc.UA.Toolkit
{
    [ContractClassFor(typeof(ISdkDiscoveryClient))]
    abstract class ISdkDiscoveryClientContract : ISdkDiscoveryClient, IDisposable
    {
        /// <summary>
        /// No contract conditions are declared for Dispose, so it stays abstract.
        /// </summary>
        public abstract void Dispose();

        public EndpointDescriptionCollection GetEndpoints(StringCollection profileUris)
        {
            ContractUtils.EnsuresNotNullResult<EndpointDescriptionCollection>();
            return default(EndpointDescriptionCollection);
        }

        public ApplicationDescriptionCollection FindServers(StringCollection serverUris)
        {
            ContractUtils.EnsuresNotNullResult<ApplicationDescriptionCollection>();
            return default(ApplicationDescriptionCollection);
        }

        /// <summary>
        /// A null serverCapabilityFilter is not ruled out; only the result is constrained.
        /// </summary>
        public ServerOnNetworkCollection FindServersOnNetwork(StringCollection serverCapabilityFilter)
        {
            ContractUtils.EnsuresNotNullResult<ServerOnNetworkCollection>();
            return default(ServerOnNetworkCollection);
        }

        protected ISdkDiscoveryClientContract()
        {
        }
    }
}
