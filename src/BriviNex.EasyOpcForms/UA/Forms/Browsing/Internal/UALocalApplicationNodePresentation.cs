/*
 * Presents OPC UA applications found through local discovery, extending the generic application
 * presentation with a context menu and its own display name and info text. The menu switches a
 * node between browsing discovery endpoints and browsing session endpoints. It then offers
 * display-format choices for the chosen mode. Session-endpoint display items come from
 * UAEndpointNodePresentation, which reads and writes the node's SessionEndpointDisplay through a
 * getter and setter pair. Discovery-endpoint display items call OnDiscoveryEndpointsDisplayClick,
 * and browse-type changes update the node and refresh it through the presentation host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Extensions;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Browsing.Internal;
using BriviNex.EasyOpc.UA.Forms.Implementation;

namespace BriviNex.EasyOpc.UA.Forms.Browsing.Internal
{
    /// <summary>
    /// Hidden from COM; the Tester attributes name the default-constructor and invalid-data-member
    /// test harnesses applied to this class.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UALocalApplicationNodePresentation : UAApplicationNodePresentation<UALocalApplicationBrowseNode>
    {
        public override IEnumerable<System.Windows.Forms.ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath,
            bool isManual, BrowseNodesFormViews view, IBrowsePresentationHost browsePresentationHost)
        {
            // Preconditions: a non-null path with no null elements and a non-null host. The
            // element check runs on the materialized list, which is then shared by the base call,
            // the node lookup and every handler.
            Always.RequiresNotNull(nodePath, "nodePath");
            var nodePathList = nodePath as IList<object> ?? nodePath.ToList();
            Always.Requires(Check.ForAll(nodePathList, o => o != null), "nodePath");
            Always.RequiresNotNull(browsePresentationHost, "browsePresentationHost");
            var result = base.GetContextMenuItems(nodePathList, isManual, view, browsePresentationHost).ToList();
            // The node-generic view gets only the base items.
            if (view.HasFlag(BrowseNodesFormViews.NodeGeneric))
                return result;

            // The last path element is the node the menu is for; an empty path or another node
            // type leaves only the base items.
            var node = nodePathList.LastOrDefault();
            var applicationBrowseNode = node as UALocalApplicationBrowseNode;
            if (applicationBrowseNode != null)
            {
                var browseAsLabel = new System.Windows.Forms.ToolStripLabel("Browse As:");
                browseAsLabel.Font = new System.Drawing.Font(browseAsLabel.Font, System.Drawing.FontStyle.Bold);
                result.Add(browseAsLabel);

                // The item matching the node's current EndpointBrowseType is shown checked; the
                // handler stores the new type and refreshes the node.
                var browseAsDiscoveryEndpointsMenuItem = new System.Windows.Forms.ToolStripMenuItem("&Discovery Endpoints")
                {
                    Checked = applicationBrowseNode.EndpointBrowseType == UAEndpointBrowseType.DiscoveryEndpoints,
                    Image = Resource1.Wheel_turquoise.ToBitmap(),
                };
                browseAsDiscoveryEndpointsMenuItem.Click +=
                    (_, _) => OnBrowseAsClick(applicationBrowseNode, browsePresentationHost, nodePathList, UAEndpointBrowseType.DiscoveryEndpoints);
                result.Add(browseAsDiscoveryEndpointsMenuItem);

                var browseAsSessionEndpointsMenuItem = new System.Windows.Forms.ToolStripMenuItem("&Session Endpoints")
                {
                    Checked = applicationBrowseNode.EndpointBrowseType == UAEndpointBrowseType.SessionEndpoints,
                    Image = Resource1.padlock_6_multi_size.ToBitmap(),
                };
                browseAsSessionEndpointsMenuItem.Click +=
                    (_, _) => OnBrowseAsClick(applicationBrowseNode, browsePresentationHost, nodePathList, UAEndpointBrowseType.SessionEndpoints);
                result.Add(browseAsSessionEndpointsMenuItem);

                // The separator divides the browse-mode choices from the display-format section
                // that follows.
                result.AddSeparator();

                // Session-endpoint mode gets the shared session display items; every other browse
                // type, discovery endpoints included, gets the discovery display items.
                if (applicationBrowseNode.EndpointBrowseType == UAEndpointBrowseType.SessionEndpoints)
                {
                    // The lambdas let the shared helper read and write this node's
                    // SessionEndpointDisplay without depending on the node type; the host and path
                    // are handed over for its use.
                    UAEndpointNodePresentation.AddSessionEndpointsDisplayContextMenuItems(browsePresentationHost, result,
                        () => applicationBrowseNode.SessionEndpointDisplay,
                        display => applicationBrowseNode.SessionEndpointDisplay = display, nodePathList);
                }
                else
                {
                    var discoveryEndpointsDisplayLabel = new System.Windows.Forms.ToolStripLabel("Discovery Endpoints Display:");
                    discoveryEndpointsDisplayLabel.Font = new System.Drawing.Font(discoveryEndpointsDisplayLabel.Font,
                        System.Drawing.FontStyle.Bold);
                    result.Add(discoveryEndpointsDisplayLabel);
                    // "URL" selects UriAndProfileSpecifier and "Scheme" selects Scheme; the item
                    // matching the node's current DiscoveryEndpointDisplay is checked.
                    var discoveryEndpointsUrlMenuItem = new System.Windows.Forms.ToolStripMenuItem("&URL")
                    {
                        Checked = applicationBrowseNode.DiscoveryEndpointDisplay == UAEndpointDisplay.UriAndProfileSpecifier
                    };
                    discoveryEndpointsUrlMenuItem.Click +=
                        (_, _) => OnDiscoveryEndpointsDisplayClick(applicationBrowseNode, browsePresentationHost, nodePathList, UAEndpointDisplay.UriAndProfileSpecifier);
                    result.Add(discoveryEndpointsUrlMenuItem);
                    var discoveryEndpointsSchemeMenuItem = new System.Windows.Forms.ToolStripMenuItem("&Scheme")
                    {
                        Checked = applicationBrowseNode.DiscoveryEndpointDisplay == UAEndpointDisplay.Scheme
                    };
                    discoveryEndpointsSchemeMenuItem.Click +=
                        (_, _) => OnDiscoveryEndpointsDisplayClick(applicationBrowseNode, browsePresentationHost, nodePathList, UAEndpointDisplay.Scheme);
                    result.Add(discoveryEndpointsSchemeMenuItem);
                }
            }

            return result;
        }

        /// <summary>
        /// Subclasses of UALocalApplicationBrowseNode get this name too; other types defer to the
        /// base.
        /// </summary>
        public override string GetTypeName(Type type)
        {
            Always.RequiresNotNull(type, "type");
            if (type.IsSameOrSubclassOf(typeof(UALocalApplicationBrowseNode)))
                return "OPC UA Application (from local discovery)";

            return base.GetTypeName(type);
        }

        /// <summary>
        /// Reselecting the current browse type returns without a refresh; otherwise the type is
        /// stored and node information and children are refreshed, since the endpoints listed
        /// depend on it.
        /// </summary>
        private static void OnBrowseAsClick([NotNull] UALocalApplicationBrowseNode localApplicationBrowseNode,
            [NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull] IEnumerable<object> nodePath,
            UAEndpointBrowseType endpointBrowseType)
        {
            if (endpointBrowseType == localApplicationBrowseNode.EndpointBrowseType)
                return;

            localApplicationBrowseNode.EndpointBrowseType = endpointBrowseType;
            browsePresentationHost.RefreshNode(nodePath, BrowseNodeInformationTypes.NodeInformation | BrowseNodeInformationTypes.Children);
        }

        /// <summary>
        /// With a discovery element the base's display name is used; without one the node shows its
        /// ApplicationUriString.
        /// </summary>
        protected override string GetDisplayName(UALocalApplicationBrowseNode localApplicationBrowseNode)
        {
            Always.RequiresNotNull(localApplicationBrowseNode, "localApplicationBrowseNode");
            if (localApplicationBrowseNode.DiscoveryElement != null)
                return base.GetDisplayName(localApplicationBrowseNode);
            return localApplicationBrowseNode.ApplicationUriString;
        }

        /// <summary>
        /// Info text is rendered as rich text from the node's content object, styled by this
        /// presentation's PresentationScheme.
        /// </summary>
        protected override string GetInfoText(UALocalApplicationBrowseNode localApplicationBrowseNode)
        {
            Always.RequiresNotNull(localApplicationBrowseNode, "localApplicationBrowseNode");
            return new UALocalApplicationBrowseNodeContent(localApplicationBrowseNode, null).GetRichText(PresentationScheme);
        }
    }
}
