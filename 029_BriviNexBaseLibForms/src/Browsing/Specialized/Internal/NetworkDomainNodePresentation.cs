/*
 * Presents NetworkDomainBrowseNode objects, distinguishing the node whose IsNetwork is set from
 * ordinary domain nodes. The network node gets its own display name, tooltip and per-node Network
 * icon. Domain nodes show DomainName, a domain tooltip and the group icon assigned to the type.
 * The class holds no instance state, and it declines creation, editing, context menus, info text
 * and style changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{

// Ignore Spelling: Browseable

/// <remarks>Not internal because another assembly (Forms) uses it.</remarks>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class NetworkDomainNodePresentation : INodePresentation
{
    /// <summary>
    /// Two icon keys: the per-node network key from GetNodeIconGuids and the type-wide group key
    /// from GetTypeIconGuids. GetBrowseStateIcons maps both back to images.
    /// </summary>
    private static readonly Guid NetworkIconGuid = new Guid("{65F0A125-9551-4369-B219-EADDAC7AF94E}");
    private static readonly Guid GroupIconGuid = new Guid("{4078B4F0-C578-41B5-9EA4-9E07B1F4864B}");

    // INodePresentation
    public bool CreateNode(object parentNode, Type type, out object nodeCreated)
    {
        nodeCreated = null;
        return false;
    }

    // INodePresentation
    public bool EditNode(object oldNode, out object newNode)
    {
        newNode = null;
        return false;
    }

    public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
    {
        if (iconGuid == NetworkIconGuid) return new BrowseStateIcon[] { Resource1.Network };
        if (iconGuid == GroupIconGuid) return new BrowseStateIcon[] { Resource1.group };

        // Any Guid other than the two keys raises ArgumentException naming iconGuid.
        throw new ArgumentException(Resource1.GetBrowseStateIcon_UnknownIconGuid, nameof(iconGuid));
    }

    // INodePresentation
    public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
    {
        return null;
    }

    // INodePresentation
    public IEnumerable<Guid> GetColumnsForParent(object parentNode)
    {
        return Enumerable.Empty<Guid>();
    }

    // INodePresentation
    public string GetContent(object node, Guid columnGuid)
    {
        // Only the tooltip column has content: the network tooltip for the IsNetwork node and the
        // domain tooltip for every other domain node.
        if (columnGuid != ColumnGuids.Tooltip) return null;
        var networkDomainBrowseNode = node as NetworkDomainBrowseNode;
        if (networkDomainBrowseNode != null)
        {
        if (networkDomainBrowseNode.IsNetwork) return Resource1.NetworkDomainNodePresentation_GetContent_Tooltip_Network;
        return Resource1.NetworkDomainNodePresentation_GetContent_Tooltip_NetworkDomain;
        }
        return null;
    }

    // INodePresentation
    public IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath,
    IBrowsePresentationHost browsePresentationHost)
    {
        // No context menu items for any node.
        return Enumerable.Empty<ToolStripItem>();
    }

    // INodePresentation
    public string GetCreateNodeNameHint(object parentNode, Type type)
    {
        return null;
    }

    // INodePresentation
    public object GetDefaultBranchFilter(object parentNode)
    {
        return null;
    }

    // INodePresentation
    public object GetDefaultLeafFilter(object parentNode)
    {
        return null;
    }

    // INodePresentation
    public string GetDisplayName(object node, BrowseNodesFormViews view)
    {
        // The network node shows a resource name, domain nodes their DomainName, and other objects
        // null; the view argument is ignored.
        var networkDomainBrowseNode = node as NetworkDomainBrowseNode;
        if (networkDomainBrowseNode != null)
        {
        if (networkDomainBrowseNode.IsNetwork) return Resource1.NetworkDomainNodePresentation_GetDisplayName_Network;
        return networkDomainBrowseNode.DomainName;
        }
        return null;
    }

    // INodePresentation
    public string GetTypeName(Type type)
    {
        // The name of this type should be presented by the browser tree. 
        // If the type should not be presented by the browser tree, return null.

        if (type == typeof(NetworkDomainBrowseNode))
        return Resource1.NetworkDomainNodePresentation_GetTypeName_Network_Domain;
        // Only the exact NetworkDomainBrowseNode type is named. A subclass gets null here,
        // although GetTypeIconGuids still gives it the group icon.
        return null;
    }

    // INodePresentation
    public string GetInfoText(object node)
    {
        // No info text for any node.
        return null;
    }

    // INodePresentation
    public IEnumerable<Guid?> GetNodeIconGuids(object node)
    {
        // Only the IsNetwork node gets the Network icon as a per-node icon. Domain nodes get none,
        // leaving the group icon from GetTypeIconGuids.
        var networkDomainBrowseNode = node as NetworkDomainBrowseNode;
        if ((networkDomainBrowseNode != null) && networkDomainBrowseNode.IsNetwork) return new Guid?[] { NetworkIconGuid };
        return Enumerable.Empty<Guid?>();
    }

    // INodePresentation
    public IEnumerable<Guid> GetTypeColumns(Type type)
    {
        return Enumerable.Empty<Guid>();
    }

    // INodePresentation
    public IEnumerable<Guid> GetTypeIconGuids(Type type)
    {
        // NetworkDomainBrowseNode and its subclasses get the group icon; other types get none.
        if (type.IsSameOrSubclassOf(typeof(NetworkDomainBrowseNode)))
        return new[] { GroupIconGuid };
        return Enumerable.Empty<Guid>();
    }

    // INodePresentation
    public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
    {
        // Never changes the node style, so false is always returned.
        return false;
    }

    // INodePresentation
    public void NodeCreated(object node)
    {
    }

    // INodePresentation
    public void NodeEdited(object node)
    {
    }
}

}
