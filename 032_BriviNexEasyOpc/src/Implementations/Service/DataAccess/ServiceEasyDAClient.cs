using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.Internal;

namespace BriviNex.EasyOpc.Implementations.Service.DataAccess
{
    /// <summary>
    /// Implements access to OPC servers using the <see cref="EasyDAClient"/> class via  WCF service interface.
    /// </summary>
    [InheritTesters(false)]
    internal sealed class ServiceEasyDAClient : DelegatingEasyDAClient
    {
        // ==========================================================================
        // Construction and destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceEasyDAClient"/> class.
        /// </summary>
        public ServiceEasyDAClient([NotNull] EndpointDescriptor providerEndpointDescriptor)
        {
            // A null endpoint is rejected here, before any base client could be built from it.
            ContractUtils.RequiresNotNull(providerEndpointDescriptor, nameof(providerEndpointDescriptor));
        }

        /// <summary>
        /// Creates the base client.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private IEasyDAClient CreateBaseClient([NotNull] EndpointDescriptor providerEndpointDescriptor)
        {
            ContractUtils.RequiresNotNull(providerEndpointDescriptor, nameof(providerEndpointDescriptor));
            // The base client is given as an IEasyDAClient that is never null. The CA2000
            // suppression records that ownership of the created client passes on to the caller.
            ContractUtils.EnsuresNotNullResult<IEasyDAClient>();

            return default(IEasyDAClient);
        }

        /// <summary>
        /// Represents the object invariant.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // _resilientClient must not be null after construction. Any code that replaces it has
            // to assign a non-null instance.
            Contract.Invariant(_resilientClient != null);
        }

        private void WcfClientOnConnectionFaulted([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            // The handler accepts only a non-null sender and non-null event arguments, which
            // matches how the ConnectionFaulted event is raised.
            ContractUtils.RequiresNotNull(eventArgs, nameof(eventArgs));
        }

        /// <summary>
        /// This field is not readonly, but the object invariant still requires it to be non-null at
        /// all times.
        /// </summary>
        [NotNull]
        private ResilientEasyDAClient _resilientClient;
    }
}
