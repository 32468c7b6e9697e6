using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{
    // The members of INodePresentation that present a host node: its tooltip, display name, information text, style,
    // and the ping entry of its context menu (the rest of the class is in HostNodePresentation.cs).
    public partial class HostNodePresentation<THostBrowseNode>
    {
        /// <summary>
        /// Gets the content of a column for the node: only the tooltip column has content.
        /// </summary>
        public string GetContent(object node, Guid columnGuid)
        {
            Always.RequiresNotNull(node, nameof(node));

            if (columnGuid == ColumnGuids.Tooltip && node is THostBrowseNode hostBrowseNode)
                return GetTooltipText(hostBrowseNode);
            return null;
        }

        /// <summary>
        /// Gets the context menu items for the node: a ping test for a specific host.
        /// </summary>
        public virtual IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath, bool isManual,
            BrowseNodesFormViews view, IBrowsePresentationHost browsePresentationHost)
        {
            Always.RequiresNotNull(nodePath, nameof(nodePath));
            var nodePathList = nodePath.ToList();
            Always.Requires(Check.ForAll(nodePathList, o => o != null), nameof(nodePath));
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

            var result = new List<ToolStripItem>();
            if ((view & BrowseNodesFormViews.NodeCommand) != 0)
                return result;

            // An "any" host names no single computer, so no ping entry is offered for it.
            if (nodePathList.LastOrDefault() is THostBrowseNode hostBrowseNode && !hostBrowseNode.IsAny)
            {
                var pingMenuItem = new ToolStripMenuItem(Resource1.PingHostTestMenuItemText, null,
                    (sender, args) => OnPingHostTestClick(hostBrowseNode, browsePresentationHost))
                {
                    Enabled = !string.IsNullOrEmpty(hostBrowseNode.HostName),
                };
                result.Add(pingMenuItem);
            }
            return result;
        }

        /// <summary>
        /// Gets the display name of the last node of the path.
        /// </summary>
        public string GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
        {
            Always.RequiresNotNull(nodePath, nameof(nodePath));
            var nodePathList = nodePath.ToList();
            Always.Requires(Check.ForAll(nodePathList, o => o != null), nameof(nodePath));

            return nodePathList.LastOrDefault() is THostBrowseNode hostBrowseNode ? GetDisplayName(hostBrowseNode) : null;
        }

        /// <summary>
        /// Gets the information text (rich text) of the node.
        /// </summary>
        public string GetInfoText(object node)
        {
            Always.RequiresNotNull(node, nameof(node));

            return node is THostBrowseNode hostBrowseNode
                ? GetContent(hostBrowseNode).GetRichText(PresentationScheme)
                : null;
        }

        /// <summary>
        /// Draws the special nodes ("any" and local hosts) in <see cref="SpecialNodeColor"/>.
        /// </summary>
        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            Always.RequiresNotNull(node, nameof(node));
            Always.RequiresNotNull(nodeStyle, nameof(nodeStyle));

            if (node is THostBrowseNode hostBrowseNode && IsSpecialNode(hostBrowseNode))
            {
                nodeStyle.Color = SpecialNodeColor;
                return true;
            }
            return false;
        }
    }
}
