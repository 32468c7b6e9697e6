using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Network.Management;

namespace BriviNex.EasyOpc.Browsing
{
    /// <summary>
    /// Browses the computers of the network (as <see cref="ComputerBrowseable"/> does) and presents each as an
    /// <see cref="OpcComputerBrowseNode"/>, a computer whose OPC Classic servers are reached through COM.
    /// </summary>
    [ComVisible(false)]
    public class OpcComputerBrowseable : DelegatingBrowseable
    {
        /// <summary>
        /// Initializes a new instance that enumerates the computers with the given network management client.
        /// </summary>
        public OpcComputerBrowseable([NotNull] INetworkManagementClient networkManagementClient)
            : base(new ComputerBrowseable(Always.PassThroughNonNull(networkManagementClient, nameof(networkManagementClient))))
        {
        }

        /// <inheritdoc/>
        public override void BrowseLeaves(object parentNode, object nodeFilter,
            out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
        {
            base.BrowseLeaves(parentNode, nodeFilter, out IEnumerable<object> computerLeaves, out exceptions);
            leaves = computerLeaves.Select(ToOpcComputerBrowseNode).ToList();
        }

        /// <inheritdoc/>
        public override void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
        {
            base.CreateNode(parentNode, type, name, out node, out exception);
            node = (node is null) ? null : ToOpcComputerBrowseNode(node);
        }

        [NotNull]
        private static object ToOpcComputerBrowseNode([NotNull] object node)
        {
            // Nodes that are already OPC computer nodes, or not computers at all, pass as they are.
            if (node is OpcComputerBrowseNode || !(node is ComputerBrowseNode computerBrowseNode))
                return node;
            return new OpcComputerBrowseNode(computerBrowseNode.MachineName, OpcTechnologies.Com);
        }
    }
}
