using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Extensions;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Browsing.Specialized.Internal;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.EasyOpc.UA.Browsing.Internal;

namespace BriviNex.EasyOpc.UA.Forms.Browsing.Internal
{
    [GeneratedTestCategory("OpcUA")]
    internal class UANetworkNodePresentation : HostNodePresentation<UANetworkBrowseNode>
    {
        #region Nested Members

        #region Event Handlers

        /// <summary>
        /// Runs from the menu item's CheckedChanged handler. When the requested state already
        /// matches the node, it returns early, so no refresh is issued.
        /// </summary>
        private static void OnEnableNetworkDiscoveryClick([NotNull] UANetworkBrowseNode networkBrowseNode,
            [NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull] IEnumerable<object> nodePath, bool enableNetworkDiscovery)
        {
            //
            // Modify the node itself
            //
            if (enableNetworkDiscovery == networkBrowseNode.EnableNetworkDiscovery)
                return;
            // The flag must be set before RefreshNode so that the refreshed subtree and the
            // discovered endpoints are built with the new discovery setting.
            networkBrowseNode.EnableNetworkDiscovery = enableNetworkDiscovery;

            // Refresh the subtree, along with Discovered endpoints display
            browsePresentationHost.RefreshNode(nodePath,
                BrowseNodeInformationTypes.LevelsBelow | BrowseNodeInformationTypes.Children);
        }

        #endregion

        #endregion

        #region INodePresentation Members

        /// <summary>
        /// Retrieves a collection of context menu items representing actions that can be performed with the
        /// specified node.
        /// </summary>
        /// <param name="nodePath">Path of the node. Last element corresponds to the node itself.</param>
        /// <param name="isManual">Indicates whether the request for the menu items came from the editing user or
        /// automatically, from code. Automatic requests occur when an expansion of a node with exclusive <i>Always
        /// show context menu</i> behavior is triggered, to allow checking for its existence.</param>
        /// <param name="view">View for which the menu items are requested.</param>
        /// <param name="browsePresentationHost">Object that provides access to the browsing.</param>
        /// <returns>The collection of menu items.</returns>
        public override IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath, bool isManual,
            BrowseNodesFormViews view, IBrowsePresentationHost browsePresentationHost)
        {
            // The path is turned into a list once so it can be enumerated repeatedly. It is used
            // for the base call, for LastOrDefault, and in the click handler closure, which may
            // run long after this method returns.
            var nodePathList = nodePath as IList<object> ?? nodePath.ToList();
            var result = base.GetContextMenuItems(nodePathList, isManual, view, browsePresentationHost).ToList();

            // Logicals
            if ((view & BrowseNodesFormViews.NodeGeneric) != 0)
                return result;

            // An empty path gives null here. That fails the type test below, so only the base
            // items are returned.
            var targetNode = nodePathList.LastOrDefault();
            if (targetNode is UANetworkBrowseNode networkBrowseNode)
            {
                var enableNetworkDiscoveryToolStripMenuItem = new ToolStripMenuItem("&Enable Network Discovery")
                {
                    Checked = networkBrowseNode.EnableNetworkDiscovery,
                    CheckOnClick = true
                };
                // The handler is attached after Checked is set in the initializer, so the initial
                // value does not trigger a toggle. CheckOnClick flips Checked before
                // CheckedChanged is raised, so Checked already holds the state the user asked for.
                enableNetworkDiscoveryToolStripMenuItem.CheckedChanged += (_, _) =>
                    OnEnableNetworkDiscoveryClick(networkBrowseNode, browsePresentationHost, nodePathList,
                        enableNetworkDiscoveryToolStripMenuItem.Checked);

                // The discovery switch is added ahead of the browse-as items, so it appears first
                // among this node's own entries.
                result.Add(enableNetworkDiscoveryToolStripMenuItem);
                UANodePresentationUtilities.AddBrowseAsContextMenuItems(nodePathList, networkBrowseNode,
                        browsePresentationHost, result);

                // Endpoint display items only make sense for discovered endpoints. For any other
                // browse type they are omitted, together with their separator.
                if (networkBrowseNode.EndpointBrowseType == UAEndpointBrowseType.DiscoveryEndpoints)
                {
                    result.AddSeparator();
                    UANodePresentationUtilities.AddDiscoveryEndpointsDisplayAsContextMenuItems(nodePathList,
                        networkBrowseNode, browsePresentationHost, result);
                }
            }

            return result;
        }
        #endregion

        private static readonly Guid NetworkIconGuid = new Guid("{4728AA60-6B71-4FA7-8113-B0D6FCAA4E27}");

        /// <summary>
        /// Retrieves legend about the specified icon GUID.
        /// </summary>
        /// <param name="iconGuid">Icon GUID for which to retrieve the legend.</param>
        /// <param name="category">Category of the icon, or <b>null</b> if the icon is of unknown category.</param>
        /// <param name="displayName">Display name of the icon.</param>
        /// <param name="description">Description of the icon.</param>
        /// <returns>Value indicating whether the method succeeded.</returns>
        public override bool GetIconGuidLegend(Guid iconGuid, out string? category, out string? displayName,
            out string? description)
        {
            string? displayNameX = null;

            // Only the network icon gets its legend here. Any other GUID is passed to the base
            // class.
            if (iconGuid == NetworkIconGuid)
                displayNameX = "Network (LDS-ME)";

            // Generate output
            if (displayNameX != null)
            {
                category = "OPC UA Client-Server";
                displayName = displayNameX;
                description = "";
                return true;
            }
            else
            {
                // Base class
                return base.GetIconGuidLegend(iconGuid, out category, out displayName, out description);
            }
        }

        public override string? GetTypeName(Type type)
        {
            // IsSameOrSubclassOf means derived node types are also named "OPC UA Network". Any
            // other type falls through to the base class.
            return (type.IsSameOrSubclassOf(typeof(UANetworkBrowseNode)) ? "OPC UA Network" :
                // Base class
                base.GetTypeName(type));
        }

        protected override HostBrowseNodeContent GetContent(UANetworkBrowseNode networkBrowseNode)
        {
            return new UANetworkBrowseNodeContent(networkBrowseNode, null);
        }

        [LocalizationRequired(true)]
        protected override string GetDisplayName(UANetworkBrowseNode hostBrowseNode)
        {
            string hostName = hostBrowseNode.HostName;
            // A local network whose host is "localhost" shows "Local Network". A host "PC1" shows
            // "Local Network (PC1)". Non-local networks use the base display name.
            return (hostBrowseNode.IsLocal ? 
                (hostName == "localhost" ? "Local Network" : 
                    $"Local Network ({hostName})" ) :
                // Base class
                base.GetDisplayName(hostBrowseNode));
        }

        protected override Icon GetIcon()
        {
            return Resource1.network;
        }
        protected override Guid GetIconGuid()
        {
            return NetworkIconGuid;
        }

        protected override string GetTooltipText(UANetworkBrowseNode networkBrowseNode)
        {
            // The tooltip has two lines. The first depends on IsLocal, and the second always names
            // LDS-ME as the discovery mechanism.
            return (networkBrowseNode.IsLocal ?
                 "Represents the OPC UA network on which \"this\" host is located, and possibly the resources located on it." :
                 "Represents a specific OPC UA network, and possibly the resources located on it.") +
                 "\n" +
                 "Discovery is performed using LDS-ME (Local Discovery Server with Multicast Extensions) on the given host.";
        }
   }
}
