/*
 * Supplies the browse UI with the text, icons, styling and context menu for computer nodes. Most
 * interface members check their arguments and then decline by returning false, null or an empty
 * sequence; only computer nodes get a tooltip, display name, info text, a maroon style when they
 * are the "any" or local node, and a troubleshooting menu that runs a ping. The single computer
 * icon GUID ties GetTypeIconGuids, GetBrowseStateIcons and GetIconGuidLegend together, so these
 * three must agree. Info text comes from the content facet provider and is rendered through the
 * presentation scheme; the ping action resolves its services from the host only when clicked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Net.NetworkInformation;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{

/// <summary>
/// Represents node presentation logic for <see cref="ComputerBrowseNode"/>.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
// ReSharper disable once UnusedMember.Global
public class ComputerNodePresentation : INodePresentation
{
// ------ GUIDs ------
/// <summary>
/// The icon guid for a computer in Browse panes.
/// </summary>
// ReSharper disable once InconsistentNaming
private static readonly Guid ComputerIconGuid = new Guid("{6F84CC07-30B1-4E97-9A91-BF24E0F62759}");


/// <summary>
/// Sets both dependencies to defaults so their getters never return null, even if a caller never
/// assigns them.
/// </summary>
public ComputerNodePresentation()
{
    ContentFacetProvider = new AttributeBasedFacetProvider<IContent>();
    PresentationScheme = new PresentationScheme();
}


[NotNull]
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
// ReSharper disable once InconsistentNaming
private IFacetProvider<IContent> _contentFacetProvider;

/// <threadsafety static="true" instance="false"/>
[InvalidValue(null, typeof(ArgumentNullException))]
[NotNull]
public IFacetProvider<IContent> ContentFacetProvider
{
    get => _contentFacetProvider;
    set
    {
        // Rejecting null here lets GetInfoText call the provider without its own null check.
        Always.RequiresNotNull(value, nameof(value));
        _contentFacetProvider = value;
    }
}

[NotNull]
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
// ReSharper disable once InconsistentNaming
private PresentationScheme _presentationScheme;

/// <threadsafety static="true" instance="false"/>
[InvalidValue(null, typeof(ArgumentNullException))]
[NotNull]
public PresentationScheme PresentationScheme
{
    get => _presentationScheme;
    set
    {
        // Rejecting null here keeps GetInfoText from passing a null scheme to GetMedia.
        Always.RequiresNotNull(value, nameof(value));
        _presentationScheme = value;
    }
}

#region INodePresentation interface implementation

public bool CreateNode(object parentNode, Type type, object creationInfo, IBrowsePresentationHost browsePresentationHost,
    out object nodeCreated, out bool shouldAutoExpand)
{
    Always.RequiresNotNull(parentNode, nameof(parentNode));
    Always.RequiresNotNull(type, nameof(type));
    Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

    // Node creation is not offered by this presentation, so it returns false with no node and no
    // auto-expand.
    nodeCreated = default;
    shouldAutoExpand = false;
    return false;
}

public bool EditNode(IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost, out object newNode)
{
    Always.RequiresNotNull(oldNodePath, nameof(oldNodePath));
    // ToList materializes the path so that every element can be checked for null.
    Always.Requires(Check.ForAll(oldNodePath.ToList(), o => o != null), nameof(oldNodePath));
    Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

    newNode = default;
    return false;
}

public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
{
    // Only the computer icon is known. Any other GUID throws with an error id instead of returning
    // an empty sequence, so callers should only ask for GUIDs that GetTypeIconGuids returned.
    if (iconGuid == ComputerIconGuid)
        return new[] { (BrowseStateIcon)Resource1.Computer };

    throw new ArgumentException(Resource1.GetBrowseStateIcon_UnknownIconGuid, nameof(iconGuid)).SetErrorId("BriviNex.{181E5896}");
}

public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
{
    return null;
}

public IEnumerable<Guid> GetColumnsForParent(object parentNode)
{
    Always.RequiresNotNull(parentNode, nameof(parentNode));
    return Array.Empty<Guid>();
}

public string GetContent(object node, Guid columnGuid)
{
    Always.RequiresNotNull(node, nameof(node));

    // Only the tooltip column has content. IsAny is tested before IsLocal, so a node that is both
    // gets the "any" tooltip.
    if (columnGuid == ColumnGuids.Tooltip)
    {
        if (node is ComputerBrowseNode computerBrowseNode)
        {
            if (computerBrowseNode.IsAny)
                return Resource1.ComputerNodePresentation_GetContent_Tooltip_Any;

            if (computerBrowseNode.IsLocal)
                return Resource1.ComputerNodePresentation_GetContent_Tooltip_Local;

            return Resource1.ComputerNodePresentation_GetContent_Tooltip_Specific;
        }
    }

    return null;
}

public IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath, bool isManual, BrowseNodesFormViews view,
    IBrowsePresentationHost browsePresentationHost)
{
    Always.RequiresNotNull(nodePath, nameof(nodePath));
    // The path is materialized once, so it is enumerated only once for both the null check and
    // LastOrDefault.
    var nodePathList = nodePath.ToList();
    Always.Requires(Check.ForAll(nodePathList, o => o != null), nameof(nodePath));
    Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

    var result = new List<ToolStripItem>();
    // In the node-command view no items are offered at all, even for computer nodes.
    if ((view & BrowseNodesFormViews.NodeCommand) != 0)
        return result;

    // Only the last element of the path, the node the menu is for, is examined. An empty path
    // gives null and therefore an empty list.
    var item = nodePathList.LastOrDefault();
    var computerBrowseNode = item as ComputerBrowseNode;
    if ((computerBrowseNode != null) && (!computerBrowseNode.IsAny))
    {
        // The "any" node and nodes without a machine name get no items, because there is no
        // machine to ping.
        if (!string.IsNullOrEmpty(computerBrowseNode.MachineName))
        {
            {
                // A bold label that cannot be clicked heads the troubleshooting section.
                var scriptCommandMenuItem = new ToolStripLabel("Troubleshooting:");
                scriptCommandMenuItem.Font = new Font(scriptCommandMenuItem.Font, FontStyle.Bold);
                result.Add(scriptCommandMenuItem);
            }
            {
                // The handler captures the node and the host, and the machine name is read when
                // the item is clicked, not when the menu is built.
                var getDescriptorMenuItem = new ToolStripMenuItem(
                    Resource1.ComputerNodePresentation_PingComputerTestMenuItemText,
                    new Icon(Resource1.if_ping_pong_310315, 16, 16).ToBitmap(),
                    delegate(object _, EventArgs _)
                    {
                        OnPingComputerTestClick(computerBrowseNode, browsePresentationHost);
                    });
                result.Add(getDescriptorMenuItem);
            }
        }
    }

    return result;
}

public string GetCreateNodeNameHint(object parentNode, Type type)
{
    Always.RequiresNotNull(parentNode, nameof(parentNode));
    Always.RequiresNotNull(type, nameof(type));

    // This is an exact type match, unlike GetTypeName and GetTypeIconGuids, which also accept
    // subclasses.
    if (type == typeof(ComputerBrowseNode))
        return "Enter name of the machine (computer). An IP address can be used as well.";

    return null;
}

public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths, BrowseNodesFormViews view, out IDataObject dataObject)
{
    Always.RequiresNotNull(nodePaths, nameof(nodePaths));

    dataObject = null;
    return false;
}

public object GetDefaultBranchFilter(object parentNode)
{
    Always.RequiresNotNull(parentNode, nameof(parentNode));

    return null;
}

public object GetDefaultLeafFilter(object parentNode)
{
    Always.RequiresNotNull(parentNode, nameof(parentNode));

    return null;
}

public string GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
{
    Always.RequiresNotNull(nodePath, nameof(nodePath));
    var nodePathList = nodePath.ToList();
    Always.Requires(Check.ForAll(nodePathList, o => o != null), nameof(nodePath));

    // A non-computer last element, or an empty path, gives null, and the method then returns null.
    var item = nodePathList.LastOrDefault() as ComputerBrowseNode;
    if (item != null)
    {
        // The precedence is the same as for the tooltip: "any" wins over local; other nodes fall
        // back to their ToString.
        if (item.IsAny)
            return Resource1.ComputerNodePresentation_GetDisplayName_AnyComputer;
        if (item.IsLocal)
            return Resource1.ComputerNodePresentation_GetDisplayName_Local;
        return item.ToString();
    }

    return null;
}

public bool GetIconGuidLegend(Guid iconGuid, out string category, out string displayName, out string description)
{
    string tempDisplayName = null;
    // A legend exists only for the computer icon. On success the description is an empty string,
    // not null.
    if (iconGuid == ComputerIconGuid)
        tempDisplayName = "Computer";
    if (tempDisplayName != null)
    {
        category = "Networking";
        displayName = tempDisplayName;
        description = "";
        return true;
    }
    // All out parameters must be assigned on the failure path as well.
    category = null;
    displayName = null;
    description = null;
    return false;
}

public bool GetTextForEditing(IEnumerable<object> parentNodePath, object node, Type type, BrowseNodesFormViews view,
    ref string text, ref int selectionStart, ref int selectionLength, ref Font font)
{
    Always.RequiresNotNull(parentNodePath, nameof(parentNodePath));
    Always.Requires(Check.ForAll(parentNodePath.ToList(), o => o != null), nameof(parentNodePath));
    Always.RequiresNotNull(type, nameof(type));

    return false;
}

public virtual string GetTypeName(Type type)
{
    Always.RequiresNotNull(type, nameof(type));

    // Subclasses are accepted, but the attribute is looked up with inherit set to false, so a
    // subclass without its own DisplayName attribute yields null.
    if (type.IsSameOrSubclassOf(typeof(ComputerBrowseNode)))
    {
        var displayNameAttribute = type.SelectSingleCustomAttribute<DisplayNameAttribute>(false);
        if (displayNameAttribute != null)
            return displayNameAttribute.DisplayName;
    }

    return null;
}

public virtual string GetInfoText(object node)
{
    Always.RequiresNotNull(node, nameof(node));

    var computerBrowseNode = node as ComputerBrowseNode;
    if (computerBrowseNode != null)
    {
        // The facet is looked up under a fixed identifier string. A null result means the node has
        // no info text.
        IContent content = ContentFacetProvider.GetObjectFacet<IContent>(computerBrowseNode,
            "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}", null);
        if (content != null)
        {
            // The RTF media is cast to string, and the cast throws if GetMedia returns a
            // non-string object.
            return (string)content.GetMedia("application/rtf", PresentationScheme);
        }
    }

    return null;
}

public IEnumerable<Guid?> GetNodeIconGuids(object node, bool isManual)
{
    Always.RequiresNotNull(node, nameof(node));

    return Array.Empty<Guid?>();
}

public IEnumerable<Guid> GetTypeColumns(Type type)
{
    Always.RequiresNotNull(type, nameof(type));

    return Array.Empty<Guid>();
}

public IEnumerable<Guid> GetTypeIconGuids(Type type)
{
    Always.RequiresNotNull(type, nameof(type));

    // Subclasses also get the computer icon, which GetBrowseStateIcons can resolve.
    if (type.IsSameOrSubclassOf(typeof(ComputerBrowseNode)))
        return new[] { ComputerIconGuid };

    return Array.Empty<Guid>();
}

public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
{
    Always.RequiresNotNull(node, nameof(node));
    Always.RequiresNotNull(nodeStyle, nameof(nodeStyle));

    // Returning true only when the color was changed tells the caller whether the style was
    // modified.
    if (node is ComputerBrowseNode computerBrowseNode)
    {
        if (IsSpecialNode(computerBrowseNode))
        {
            nodeStyle.Color = Color.Maroon;
            return true;
        }

        return false;
    }

    return false;
}

public void NodeCreated(object node)
{
    Always.RequiresNotNull(node, nameof(node));
}

public void NodeEdited(object node, IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost)
{
    Always.RequiresNotNull(node, nameof(node));
    Always.RequiresNotNull(oldNodePath, nameof(oldNodePath));
    Always.Requires(Check.ForAll(oldNodePath.ToList(), o => o != null), nameof(oldNodePath));
    Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));
}

public bool ShouldAutoExpand(IEnumerable<object> nodePath)
{
    Always.RequiresNotNull(nodePath, nameof(nodePath));
    Always.Requires(Check.ForAll(nodePath.ToList(), o => o != null), nameof(nodePath));

    return false;
}

#endregion

/// <summary>
/// Determines whether the specified <see cref="ComputerBrowseNode" /> should be displayed in a special way.
/// </summary>
/// <param name="computerBrowseNode">The computer browse node.</param>
/// <returns><c>true</c> if the specified node is special; otherwise, <c>false</c>.</returns>
protected virtual bool IsSpecialNode([NotNull] ComputerBrowseNode computerBrowseNode)
{
    Always.RequiresNotNull(computerBrowseNode, nameof(computerBrowseNode));

    // This is virtual, so derived presentations can change which nodes ModifyNodeStyle highlights.
    // By default these are the "any" node and the local node.
    return computerBrowseNode.IsAny || computerBrowseNode.IsLocal;
}

private static void OnPingComputerTestClick([NotNull] ComputerBrowseNode computerBrowseNode,
    [NotNull] IBrowsePresentationHost browsePresentationHost)
{
    // The interaction provider is resolved at click time. If the host offers none, the click does
    // nothing, with no error.
    IInteractionProvider interactionProvider =
        browsePresentationHost.ServiceProvider.GetService<IInteractionProvider>();
    if (interactionProvider == null)
        return;

    string machineName = computerBrowseNode.MachineName;

    PingUtilities.PingTest(interactionProvider, browsePresentationHost.ServiceProvider, machineName, true);
}

[UsedImplicitly]
private void ObjectInvariant()
{
}

}

}
