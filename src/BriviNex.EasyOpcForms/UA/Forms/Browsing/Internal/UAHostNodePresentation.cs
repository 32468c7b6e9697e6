/*
 * Builds the right-click menu, type name and tooltip for OPC UA host nodes in a browse tree. On
 * top of the base presentation's items it adds a checkable local-discovery toggle and a "Browse
 * As" choice between applications and discovery endpoints. While the node browses discovery
 * endpoints, it also adds a choice of how those endpoints are displayed. Each item's handler
 * captures the host node, the presentation host and the materialized node path. When fired, the
 * handler writes the new setting into the node and asks the presentation host to refresh the
 * node's information and children, unless the node already holds that value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Extensions;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Browsing.Specialized.Internal;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.EasyOpc.UA.Browsing.Internal;

namespace BriviNex.EasyOpc.UA.Forms.Browsing.Internal
{
    /// <summary>
    /// Bound to UAHostBrowseNode through the generic base, which supplies the menu items and
    /// tooltip text that this class extends.
    /// </summary>
    internal class UAHostNodePresentation: HostNodePresentation<UAHostBrowseNode>
    {
        public override IEnumerable<System.Windows.Forms.ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath,
            bool isManual, BrowseNodesFormViews view, IBrowsePresentationHost browsePresentationHost)
        {
            // Materializes the path once, so the base call, LastOrDefault and every handler
            // closure share one list instead of re-enumerating a possibly lazy sequence.
            var nodePathList = nodePath as IList<object> ?? nodePath.ToList();

            // Base items come first and host-specific items are appended after them; ToList gives
            // a mutable list to add to.
            var result = base.GetContextMenuItems(nodePathList, isManual, view, browsePresentationHost).ToList();

            // In the node-generic view only the base items are offered, so the host settings are
            // left out.
            if (view.HasFlag(BrowseNodesFormViews.NodeGeneric))
                return result;

            // The node the menu is for is the last path element; an empty path yields null, which
            // fails the cast just as a node of another type does, and then only base items are
            // returned.
            var node = nodePathList.LastOrDefault();
            var hostBrowseNode = node as UAHostBrowseNode;
            if (hostBrowseNode != null)
            {
                var enableLocalDiscoveryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("&Enable Local Discovery")
                {
                    Checked = hostBrowseNode.EnableLocalDiscovery,
                    CheckOnClick = true,
                };
                // With CheckOnClick the item's Checked has already flipped when CheckedChanged
                // fires, so the handler reads the new state and passes it as the requested value.
                enableLocalDiscoveryToolStripMenuItem.CheckedChanged +=
                    (_, _) => OnEnableLocalDiscoveryClick(hostBrowseNode, browsePresentationHost, nodePathList, enableLocalDiscoveryToolStripMenuItem.Checked);
                result.Add(enableLocalDiscoveryToolStripMenuItem);

                var browseAsLabel = new System.Windows.Forms.ToolStripLabel("Browse As:");
                // A new Font built from the label's own font gives a bold copy, marking this
                // non-clickable label as a section heading.
                browseAsLabel.Font = new System.Drawing.Font(browseAsLabel.Font, System.Drawing.FontStyle.Bold);
                result.Add(browseAsLabel);

                {
                    // The item whose browse type equals the node's current EndpointBrowseType is
                    // shown checked; these items don't toggle themselves, so their check state
                    // comes from the node each time the menu is built.
                    var browseAsApplicationsMenuItem = new System.Windows.Forms.ToolStripMenuItem("&Applications")
                    {
                        Checked = hostBrowseNode.EndpointBrowseType == UAEndpointBrowseType.Applications,
                        Image = Resource1.application_blue.ToBitmap(),
                    };
                    browseAsApplicationsMenuItem.Click +=
                        (_, _) => OnBrowseAsClick(hostBrowseNode, browsePresentationHost, nodePathList,
                            UAEndpointBrowseType.Applications);
                    result.Add(browseAsApplicationsMenuItem);

                    var browseAsDiscoveryEndpointsMenuItem = new System.Windows.Forms.ToolStripMenuItem(
                        "&Discovery Endpoints")
                    {
                        Checked = hostBrowseNode.EndpointBrowseType == UAEndpointBrowseType.DiscoveryEndpoints,
                        Image = Resource1.Wheel_turquoise.ToBitmap(),
                    };
                    browseAsDiscoveryEndpointsMenuItem.Click +=
                        (_, _) => OnBrowseAsClick(hostBrowseNode, browsePresentationHost, nodePathList,
                            UAEndpointBrowseType.DiscoveryEndpoints);
                    result.Add(browseAsDiscoveryEndpointsMenuItem);

                    // Display options are offered only while browsing as discovery endpoints;
                    // after a Browse As change refreshes the node, the section appears or
                    // disappears the next time this menu is built.
                    if (hostBrowseNode.EndpointBrowseType == UAEndpointBrowseType.DiscoveryEndpoints)
                    {
                        result.AddSeparator();

                        var discoveryEndpointsDisplayLabel = new System.Windows.Forms.ToolStripLabel(
                            "Discovery Endpoints Display:");
                        discoveryEndpointsDisplayLabel.Font = new System.Drawing.Font(
                            discoveryEndpointsDisplayLabel.Font, System.Drawing.FontStyle.Bold);
                        result.Add(discoveryEndpointsDisplayLabel);

                        {
                            // "URL, Application Name" selects UriAndApplicationName, while the
                            // plain "URL" item below selects UriAndProfileSpecifier.
                            var discoveryEndpointsUrlApplicationNameMenuItem =
                                new System.Windows.Forms.ToolStripMenuItem("&URL, Application Name")
                                    {Checked = hostBrowseNode.DiscoveryEndpointDisplay == UAEndpointDisplay.UriAndApplicationName};
                            discoveryEndpointsUrlApplicationNameMenuItem.Click +=
                                (_, _) => OnDiscoveryEndpointsDisplayClick(hostBrowseNode, browsePresentationHost,
                                    nodePathList, UAEndpointDisplay.UriAndApplicationName);
                            result.Add(discoveryEndpointsUrlApplicationNameMenuItem);

                            var discoveryEndpointsUrlMenuItem = new System.Windows.Forms.ToolStripMenuItem("&URL")
                                {
                                    Checked = hostBrowseNode.DiscoveryEndpointDisplay == UAEndpointDisplay.UriAndProfileSpecifier
                                };
                            discoveryEndpointsUrlMenuItem.Click +=
                                (_, _) => OnDiscoveryEndpointsDisplayClick(hostBrowseNode, browsePresentationHost,
                                    nodePathList, UAEndpointDisplay.UriAndProfileSpecifier);
                            result.Add(discoveryEndpointsUrlMenuItem);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Subclasses of UAHostBrowseNode also get the "OPC UA Host" name; any other type is passed
        /// on to the base.
        /// </summary>
        public override string GetTypeName(Type type)
        {
            if (type.IsSameOrSubclassOf(typeof(UAHostBrowseNode)))
                return "OPC UA Host";

            return base.GetTypeName(type);
        }

        /// <summary>
        /// Choosing the already-selected browse type returns early, so no refresh happens.
        /// Otherwise the type is stored and both node information and children are refreshed,
        /// because the listing under the host is built according to this type.
        /// </summary>
        private static void OnBrowseAsClick([NotNull] UAHostBrowseNode hostBrowseNode,
            [NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull] IEnumerable<object> nodePath,
            UAEndpointBrowseType endpointBrowseType)
        {
            if (endpointBrowseType == hostBrowseNode.EndpointBrowseType)
                return;

            hostBrowseNode.EndpointBrowseType = endpointBrowseType;
            browsePresentationHost.RefreshNode(nodePath, BrowseNodeInformationTypes.NodeInformation | BrowseNodeInformationTypes.Children);
        }

        /// <summary>
        /// Same pattern for the display format: an unchanged value returns early, and a new one is
        /// stored and followed by a refresh of node information and children.
        /// </summary>
        private static void OnDiscoveryEndpointsDisplayClick([NotNull] UAHostBrowseNode hostBrowseNode,
            [NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull] IEnumerable<object> nodePath,
            UAEndpointDisplay discoveryEndpointDisplay)
        {
            if (discoveryEndpointDisplay == hostBrowseNode.DiscoveryEndpointDisplay)
                return;

            hostBrowseNode.DiscoveryEndpointDisplay = discoveryEndpointDisplay;
            browsePresentationHost.RefreshNode(nodePath, BrowseNodeInformationTypes.NodeInformation | BrowseNodeInformationTypes.Children);
        }

        /// <summary>
        /// The equality check also covers CheckedChanged firing with a value the node already
        /// holds, avoiding a redundant refresh.
        /// </summary>
        private static void OnEnableLocalDiscoveryClick([NotNull] UAHostBrowseNode hostBrowseNode,
            [NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull] IEnumerable<object> nodePath,
            bool enableLocalDiscovery)
        {
            if (enableLocalDiscovery == hostBrowseNode.EnableLocalDiscovery)
                return;

            hostBrowseNode.EnableLocalDiscovery = enableLocalDiscovery;
            browsePresentationHost.RefreshNode(nodePath, BrowseNodeInformationTypes.NodeInformation | BrowseNodeInformationTypes.Children);
        }

        /// <summary>
        /// Appends a sentence to the base tooltip; the leading "\n" puts it on its own line.
        /// </summary>
        protected override string GetTooltipText(UAHostBrowseNode hostBrowseNode)
        {
            return base.GetTooltipText(hostBrowseNode) + "\nDiscovery is performed using LDS (Local Discovery Server) on the same host, if enabled.";
        }
    }
}
