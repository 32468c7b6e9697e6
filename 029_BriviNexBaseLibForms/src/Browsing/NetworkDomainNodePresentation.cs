/*
 * Tells the browse controls how to show network/domain nodes. Every node of this type gets the
 * group icon through GetTypeIconGuids. A node whose IsNetwork is true also gets the network icon
 * through GetNodeIconGuids and is named with a fixed resource string. Other nodes are named by
 * their DomainName. The class offers no context menu, info text, columns or style changes, and
 * cannot create or edit nodes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq; // Allows Empty() in .NET 3.5
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Testing;

#region Code Model Namespace

namespace BriviNex.BaseLib.Forms.Browsing
#endregion
{
/// <summary>
///  Node presentation (used in <see cref="BrowseNodesUserControl"/> and <see cref="BrowseNodesForm"/>) for nodes
///  of <see cref="NetworkDomainBrowseNode"/>.
///  </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class NetworkDomainNodePresentation : INodePresentation
{
    #region Implementation of Interface INodePresentation

    #pragma warning disable 1591
    // Code Analysis does not require (and does not like) the XML comments here, since they are inherited.

    public bool CreateNode(object parentNode, Type type, out object nodeCreated)
    {
        nodeCreated = null;
        return false;
    }

    public bool EditNode(object oldNode, out object newNode)
    {
        newNode = null;
        return false;
    }

    /// <summary>
    /// Maps both icon GUIDs used by this class, NetworkIconGuid and GroupIconGuid, to their icons.
    /// Any other GUID throws ArgumentException.
    /// </summary>
    public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
    {
        if (iconGuid == NetworkIconGuid)
        {
            return new BrowseStateIcon[]
            {
                Resource1.Network
            };
        }
        else if (iconGuid == GroupIconGuid)
        {
            return new BrowseStateIcon[]
            {
                Resource1.group
            };
        }
        else
        {
            throw new ArgumentException(Resource1.GetBrowseStateIcon_UnknownIconGuid, nameof(iconGuid));
        }
    }

    public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
    {
        return null;
    }

    public IEnumerable<Guid> GetColumnsForParent(object parentNode)
    {
        return Enumerable.Empty<Guid>();
    }

    public string GetContent(object node, Guid columnGuid)
    {
        return null;
    }

    public IEnumerable<ToolStripItem> GetContextMenuItems(object node)
    {
        return Enumerable.Empty<ToolStripItem>();
    }

    public string GetCreateNodeNameHint(object parentNode, Type type)
    {
        return null;
    }

    public object GetDefaultBranchFilter(object parentNode)
    {
        return null;
    }

    public object GetDefaultLeafFilter(object parentNode)
    {
        return null;
    }

    /// <summary>
    /// The view argument is not used. Example: a node with IsNetwork true shows the resource text,
    /// while one with IsNetwork false shows its DomainName. Other node types give null.
    /// </summary>
    public string GetDisplayName(object node, BrowseNodesFormViews view)
    {
        var networkDomainBrowseNode = node as NetworkDomainBrowseNode;

        if (networkDomainBrowseNode != null)
        {
            if (networkDomainBrowseNode.IsNetwork)
            {
                return Resource1.NetworkDomainNodePresentation_GetDisplayName_Network;
            }
            else
            {
                return networkDomainBrowseNode.DomainName;
            }
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// The comparison is an exact type match, so subclasses get null, while GetTypeIconGuids still
    /// gives them the group icon.
    /// </summary>
    public string GetTypeName(Type type)
    {
        if (type == typeof(NetworkDomainBrowseNode))
        {
            return Resource1.NetworkDomainNodePresentation_GetTypeName_Network_Domain;
        }
        else
        {
            return null;
        }
    }

    public string GetInfoText(object node)
    {
        return null;
    }

    /// <summary>
    /// Gives the per-node network icon only to network nodes, in addition to the type-level group
    /// icon. Domain nodes and other objects get an empty sequence.
    /// </summary>
    public IEnumerable<Guid?> GetNodeIconGuids(object node)
    {
        var networkDomainBrowseNode = node as NetworkDomainBrowseNode;

        if ((networkDomainBrowseNode != null) && (networkDomainBrowseNode.IsNetwork))
        {
            return new Guid?[]
            {
                NetworkIconGuid
            };
        }
        else
        {
            return Enumerable.Empty<Guid?>();
        }
    }

    public IEnumerable<Guid> GetTypeColumns(Type type)
    {
        return Enumerable.Empty<Guid>();
    }

    public IEnumerable<Guid> GetTypeIconGuids(Type type)
    {
        if (type.IsSameOrSubclassOf(typeof(NetworkDomainBrowseNode)))
        {
            return new Guid[]
            {
                GroupIconGuid
            };
        }
        else
        {
            return Enumerable.Empty<Guid>();
        }
    }

    public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates,
        BrowseNodeStyle nodeStyle)
    {
        return false;
    }

    public void NodeCreated(object node)
    {
    }

    public void NodeEdited(object node)
    {
    }

    #pragma warning restore 1591

    #endregion

    #region Private Static Fields

    /// <summary>
    /// These two GUIDs must match the ones handled in GetBrowseStateIcons.
    /// </summary>
    private static readonly Guid NetworkIconGuid = new Guid("{65F0A125-9551-4369-B219-EADDAC7AF94E}");
    private static readonly Guid GroupIconGuid = new Guid("{4078B4F0-C578-41B5-9EA4-9E07B1F4864B}");

    #endregion
}

}
