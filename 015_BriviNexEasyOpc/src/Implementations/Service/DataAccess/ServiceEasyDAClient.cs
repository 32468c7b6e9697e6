/*
 * Builds the client this class delegates to as a chain: a WCF client, wrapped by a transmitting
 * client, wrapped by a resilient client. A connection-fault event from the innermost WCF client is
 * forwarded to the outermost resilient layer.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.Internal;

namespace BriviNex.EasyOpc.Implementations.Service.DataAccess
{
    /// <summary>
    /// An implementation of <see cref="IEasyDAClient"/> that internally uses OPC Classic DA service.
    /// </summary>
    [InheritTesters(false)]
    internal sealed class ServiceEasyDAClient : DelegatingEasyDAClient
    {
        /// <summary>
        /// Outermost layer of the chain, kept so the fault handler can reach it.
        /// </summary>
        [NotNull]
        private ResilientEasyDAClient _resilientClient;

        public ServiceEasyDAClient([NotNull] EndpointDescriptor providerEndpointDescriptor)
        {
            BaseClient = CreateBaseClient(providerEndpointDescriptor);
        }

        [NotNull]
        private IEasyDAClient CreateBaseClient([NotNull] EndpointDescriptor providerEndpointDescriptor)
        {
            WcfEasyDAClient badClient = new WcfEasyDAClient(providerEndpointDescriptor);
            // Routes connection faults of the innermost client to the handler below.
            badClient.ConnectionFaulted += WcfClientOnConnectionFaulted;
            IEasyDAClient partiallyGoodClient = new TransmittingEasyDAClient(badClient);
            _resilientClient = new ResilientEasyDAClient(-1061158296, partiallyGoodClient);
            return _resilientClient;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private void WcfClientOnConnectionFaulted([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // Tells the resilient layer that its target state is lost.
            _resilientClient.TargetStateLost();
        }
    }
}
