using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Network.Management;

namespace BriviNex.EasyOpc.UA.Browsing
{
    /// <summary>
    /// An OPC-UA host browse node browseable.
    /// </summary>
    [CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class UAHostBrowseable : DelegatingBrowseable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UAHostBrowseable" /> class.
        /// </summary>
        /// <param name="networkManagementClient">
        /// A network management client. See the <see cref="NetworkManagementClient" /> property.
        /// </param>
        /// <param name="showAnyHost">
        /// Determines whether any host is shown.
        /// </param>
        public UAHostBrowseable([NotNull] INetworkManagementClient networkManagementClient, bool showAnyHost)
            : base(CreateBaseBrowseable(networkManagementClient, showAnyHost))
        {
            // The base constructor call, including CreateBaseBrowseable, runs before this line. A
            // null client is therefore already rejected by the check inside CreateBaseBrowseable.
            ContractUtils.RequiresNotNull(networkManagementClient, "networkManagementClient");

            // The private setter means this constructor is the only place the client is assigned,
            // which keeps the invariant below true.
            NetworkManagementClient = networkManagementClient;
        }

        /// <summary>
        /// The network management client.
        /// </summary>
        [NotNull]
        public INetworkManagementClient NetworkManagementClient { get; private set; }

        /// <summary>
        /// This has to be static because it runs inside the base constructor call, before any
        /// instance member of this class is initialized.
        /// </summary>
        [NotNull]
        static IBrowseable CreateBaseBrowseable([NotNull] INetworkManagementClient networkManagementClient, bool showAnyHost)
        {
            ContractUtils.RequiresNotNull(networkManagementClient, "networkManagementClient");
            ContractUtils.EnsuresNotNullResult<IBrowseable>();
            return null;
        }

        /// <summary>Browses for all the leaves of the parent node, given a filter.</summary>
        /// <param name="parentNode">The parent node for which the operation is to be performed.</param>
        /// <param name="nodeFilter">An object that filters the node.</param>
        /// <param name="leaves">An enumerable of all the leaves.</param>
        /// <param name="exceptions">List of exceptions.</param>
        public override void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
        {
            IEnumerable<object> baseLeaves;
            base.BrowseLeaves(parentNode, nodeFilter, out baseLeaves, out exceptions);

            // A fixed extra host is added under every parent except a network domain node, which
            // gets only the base browseable's leaves. Exceptions from the base browse pass through
            // unchanged.
            if (!(parentNode is NetworkDomainBrowseNode))
            {
                // The base leaves keep their order, and the extra host always comes last.
                leaves = baseLeaves.Append<object>(new HostBrowseNode("uaserver.example"));
            }
            else
            {
                leaves = baseLeaves;
            }
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Local
        private void ObjectInvariant()
        {
            Contract.Invariant(NetworkManagementClient != null);
        }
    }
}
