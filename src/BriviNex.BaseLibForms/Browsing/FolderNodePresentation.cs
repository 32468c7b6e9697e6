using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
///////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Node presentation for folders.
/// </summary>
///////////////////////////////////////////////////////////////////////////////////////////////////

[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class FolderNodePresentation : INodePresentation
{

/// <summary>
/// Creates a new node in given parent.
/// </summary>
/// <param name="parentNode">
/// Parent in which to create the node.
/// </param>
/// <param name="type">
/// Type of the node.
/// </param>
/// <param name="creationInfo">
/// A parameter to be passed over to the create. The semantics of this parameter is
/// implementation-dependent. It can be <c>null</c> which means that the definition of
/// <paramref name="type"/> itself shall suffice in deciding what is to be created. It can
/// also be a <see cref="String"/> typed or an arbitrary object. In some cases, it is ignored.
/// </param>
/// <param name="browsePresentationHost">
/// Object presenting the host environment to the presentation implementation.
/// </param>
/// <param name="nodeCreated">
/// Returns the node created, or <c>null</c> if no node was created.
/// </param>
/// <param name="shouldAutoExpand">
/// Gets a value that tells whether the host should automatically expand the new node.
/// </param>
/// <returns>
/// True if creating a node was possible. False if not supported by this node.
/// </returns>
public bool CreateNode(object parentNode, Type type, object creationInfo,
    IBrowsePresentationHost browsePresentationHost,
    out object nodeCreated, out bool shouldAutoExpand)
{
    // Validate the input arguments
    Always.RequiresNotNull(parentNode, nameof(parentNode));
    // Arguments are checked even though creation is unsupported, so a null argument fails here
    // just as it would in a presentation that does create nodes. creationInfo is left unchecked
    // because null is a valid value for it.
    Always.RequiresNotNull(type, nameof(type));
    Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

    // Out parameters must be assigned on every path. Null and false tell the caller that nothing
    // was created and nothing needs expanding.
    nodeCreated = null;
    shouldAutoExpand = false;

    // Node creation not supported
    return false;
}

/// <summary>
/// Edits given node.
/// </summary>
/// <param name="oldNodePath">
/// A path for which nodes to edit. The path consists of an enumerable object with one node for
/// each the unnamed root node and for each level below. Each item is a pair of (<see cref="Guid"/>
/// which denotes the name of a prog-id, node) where <see cref="Guid.Empty"/> means that the
/// generic node presentation interface is used to designate the node. The path enumeration has
/// the same length as needs to reach the node (counting from the root), so at least one item
/// in this enumeration is always present.
/// </param>
/// <param name="browsePresentationHost">
/// Object presenting the host environment to the presentation implementation.
/// </param>
/// <param name="newNode">
/// Returns the edited node, or <c>null</c> if no node was edited.
/// </param>
/// <returns>
/// True if editing a node was possible. False if not supported by this node.
/// </returns>
public bool EditNode(IEnumerable<object> oldNodePath,
    IBrowsePresentationHost browsePresentationHost, out object newNode)
{
    // Validate the input arguments
    Always.RequiresNotNull(oldNodePath, nameof(oldNodePath));
    // The path is copied into a list only when it is not one already, and only to run the
    // null-element check. The list is then dropped, because nothing is edited.
    Always.Requires((oldNodePath as IList<object> ?? oldNodePath.ToList()).ForAll(o => o != null), nameof(oldNodePath));
    Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

    // Null together with a false return means no node was edited.
    newNode = null;

    // Node editing not supported
    return false;
}

/// <summary>
/// Gets an array of icons a node should show priority from lowest to highest.
/// </summary>
/// <param name="iconGuid">
/// Requested icon GUID. This is the {GUID} part of the icon URI.
/// </param>
/// <returns>
/// A list of icons, with lowest priority first.
/// </returns>
public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
{
    // Only the folder icon GUID has images here, and it is the one GetTypeIconGuids hands out. The
    // result is a one-element sequence.
    if (iconGuid == IconGuid)
        return (new[]
        {
            (BrowseStateIcon)Resource1.folder,
        }).AsEnumerable();
    // An unknown GUID throws here rather than returning an empty sequence. GetIconGuidLegend
    // instead reports an unknown GUID by returning false. SetErrorId returns the exception, so it
    // can be thrown in the same expression.
    throw new ArgumentException("Icon GUID unknown to this folder node presentation.", nameof(iconGuid)).
        SetErrorId("BriviNex.{A3C7AC15}");
}

/// <summary>
/// Gets the display parameters for a specific column.
/// </summary>
/// <param name="columnGuid">
/// Column unique ID.
/// </param>
/// <returns>
/// Column display parameters, or <c>null</c> if column not supported.
/// </returns>
public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
{
    // Not supported
    return null;
}

/// <summary>
/// Gets columns for which to show content.
/// </summary>
/// <param name="parentNode">
/// Represents the parent node, i.e. the node from which point of view to get columns.
/// </param>
/// <returns>
/// List of column GUIDs. If empty, no columns.
/// </returns>
public IEnumerable<Guid> GetColumnsForParent(object parentNode)
{
    // Array.Empty returns a shared cached instance, so reporting no columns allocates nothing.
    Always.RequiresNotNull(parentNode, nameof(parentNode));

    // Not supported
    return Array.Empty<Guid>();
}

/// <summary>
/// Gets the content of a specific column for given node.
/// </summary>
/// <param name="node">
/// Represents the node.
/// </param>
/// <param name="columnGuid">
/// Column unique ID.
/// </param>
/// <returns>
/// Column content. Can be <c>null</c>.
/// </returns>
public string GetContent(object node, Guid columnGuid)
{
    Always.RequiresNotNull(node, nameof(node));

    // Not supported
    return null;
}

/// <summary>
/// Returns the context menu for given set of nodes.
/// </summary>
/// <param name="nodePath">
/// A path for which nodes to edit. The path consists of an enumerable object with one node for
/// each the unnamed root node and for each level below. Each item is a pair of (<see cref="Guid"/>
/// which denotes the name of a prog-id, node) where <see cref="Guid.Empty"/> means that the
/// generic node presentation interface is used to designate the node. The path enumeration has
/// the same length as needs to reach the node (counting from the root), so at least one item
/// in this enumeration is always present.
/// </param>
/// <param name="isManual">
/// Determines whether the invocation is manual.
/// </param>
/// <param name="view">
/// Designates the view through which the function is being invoked.
/// </param>
/// <param name="browsePresentationHost">
/// Object presenting the host environment to the presentation implementation.
/// </param>
/// <returns>
/// List of menu items, or <c>null</c> if this feature is not implemented.
/// </returns>
public IEnumerable<System.Windows.Forms.ToolStripItem> GetContextMenuItems(
    IEnumerable<object> nodePath, bool isManual, BrowseNodesFormViews view,
    IBrowsePresentationHost browsePresentationHost)
{
    // An empty sequence is returned rather than null. NodePresentationWithExternalCommands appends
    // its external commands with Concat, which throws ArgumentNullException on a null source.
    Always.RequiresAllNotNull(nodePath, nameof(nodePath));
    Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

    // Not supported
    return Array.Empty<System.Windows.Forms.ToolStripItem>();
}

/// <summary>
/// Gets a name hint for node to create.
/// </summary>
/// <param name="parentNode">
/// Parent in which to create the node.
/// </param>
/// <param name="type">
/// Node type.
/// </param>
/// <returns>
/// Name hint to be used when creating the node.
/// </returns>
public string GetCreateNodeNameHint(object parentNode, Type type)
{
    Always.RequiresNotNull(parentNode, nameof(parentNode));
    Always.RequiresNotNull(type, nameof(type));

    // Not supported
    return null;
}

/// <summary>
/// Gets the data object for given set of nodes, to be used e.g. for drag-and-drop or copy-paste.
/// </summary>
/// <param name="nodePaths">
/// Enumerable of paths of the nodes for which to obtain the data object.
/// The paths consists of an enumerable object with one node for
/// each the unnamed root node and for each level below. Each item is a node which
/// is either a <see cref="Guid"/> denoting Prog-ID block and node path within it or a
/// <see cref="NodeData"/> object with complete info on source.
/// At least one item in this enumeration is always present.
/// </param>
/// <param name="view">
/// Designates the view through which the function is being invoked.
/// </param>
/// <param name="dataObject"></param>
/// <returns>
/// Data object, or <c>null</c> if this feature is not implemented.
///  </returns>
public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths, BrowseNodesFormViews view,
    out System.Windows.Forms.IDataObject dataObject)
{
    // Only the outer sequence is checked. The individual paths are not inspected because no data
    // object is built.
    Always.RequiresNotNull(nodePaths, nameof(nodePaths));

    // Null with a false return means no data object is offered for drag-and-drop or copy-paste.
    dataObject = null;
    return false; // Not supported
}

/// <summary>
/// Gets a default filter appropriate for browsing branches in given parent.
/// </summary>
/// <param name="parentNode">
/// Represents the node.
/// </param>
/// <returns>
/// Filter object that can be interpreted by given node.
/// </returns>
public object GetDefaultBranchFilter(object parentNode)
{
    Always.RequiresNotNull(parentNode, nameof(parentNode));

    // Not supported
    return null;
}

/// <summary>
/// Gets a default filter appropriate for browsing leaves in given parent.
/// </summary>
/// <param name="parentNode">
/// Represents the node.
/// </param>
/// <returns>
/// Filter object that can be interpreted by given node.
/// </returns>
public object GetDefaultLeafFilter(object parentNode)
{
    Always.RequiresNotNull(parentNode, nameof(parentNode));

    // Not supported
    return null;
}

/// <summary>
/// Gets the display name for a node.
/// </summary>
/// <param name="nodePath">
/// A path for which nodes to edit. The path consists of an enumerable object with one node for
/// each the unnamed root node and for each level below. Each item is a pair of (<see cref="Guid"/>
/// which denotes the name of a prog-id, node) where <see cref="Guid.Empty"/> means that the
/// generic node presentation interface is used to designate the node. The path enumeration has
/// the same length as needs to reach the node (counting from the root), so at least one item
/// in this enumeration is always present.
/// </param>
/// <param name="view">
/// Designates the view through which the function is being invoked.
/// </param>
/// <returns>
/// Display name.
/// </returns>
public string GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
{
    Always.RequiresNotNull(nodePath, nameof(nodePath));
    // A path that already is an IList is used as it is. Any other sequence is enumerated once into
    // a list, so the null check and LastOrDefault do not each enumerate it.
    var nodePathList = nodePath as IList<object> ?? nodePath.ToList();
    Always.Requires(nodePathList.ForAll(o => o != null), nameof(nodePath));

    // The last path element is the node itself, counting from the root. For a path (root,
    // FolderBrowseNode named Data) the result is Data. Any other node type yields null. So does an
    // empty list, where LastOrDefault gives null and the pattern fails.
    if (nodePathList.LastOrDefault() is FolderBrowseNode folderBrowseNode)
        return folderBrowseNode.Name;

    return null;
}

/// <summary>
/// Gets a legend for given browse state icon GUID.
/// </summary>
/// <param name="iconGuid">
/// Requested icon GUID. This is the {GUID} part of the icon URI.
/// </param>
/// <param name="category">
/// Gets the category of the icon, such as <c>"General"</c>,
/// <c>"Servers"</c>, <c>"Parameters"</c>.
/// </param>
/// <param name="displayName">
/// Gets a display name (e.g. <c>"Disabled"</c>) for the icon GUID.
/// </param>
/// <param name="description">
/// Gets a longer description for the GUID.
/// </param>
/// <returns>
/// True if the icon GUID is known to this node, false if it is unknown.
/// </returns>
public bool GetIconGuidLegend(Guid iconGuid, out string category, out string displayName, out string description)
{
    // Set up mapping between GUID's and their descriptions
    string keyName = null;
    // keyName stays null for every other GUID and doubles as the not-found flag below.
    if (iconGuid == IconGuid)
        keyName = "Folder";

    // If found, then return it
    if (keyName != null)
    {
        // The display name equals the key, Folder. The description is an empty string, not null,
        // so a found legend never carries a null out value.
        category = "General";
        displayName = keyName;
        description = "";
        return true;
    }

    // Not found
    category = null;
    displayName = null;
    description = null;
    return false;
}

/// <summary>
/// Gets a parameters for editing a node.
/// </summary>
/// <param name="parentNodePath">
/// A path for which nodes to edit. The path consists of an enumerable object with one node for
/// each the unnamed root node and for each level below. Each item is a pair of (<see cref="Guid"/>
/// which denotes the name of a prog-id, node) where <see cref="Guid.Empty"/> means that the
/// generic node presentation interface is used to designate the node. The path enumeration has
/// the same length as needs to reach the node (counting from the root), so at least one item
/// in this enumeration is always present.
/// </param>
/// <param name="node">
/// Node to edit, or <c>null</c> if it is a new node with no name yet.
/// </param>
/// <param name="type">
/// Type of the node being edited.
/// </param>
/// <param name="view">
/// Designates the view through which the function is being invoked.
/// </param>
/// <param name="text">
/// The non-null string becomes default text for editing.
/// </param>
/// <param name="selectionStart">
/// Default selection start for editing (0 if not applicable).
/// </param>
/// <param name="selectionLength">
/// Default selection length for editing (0 if not applicable).
/// </param>
/// <param name="font">
/// Default font of the text, or <c>null</c> to keep the default font (the status quo).
/// </param>
/// <returns>
/// True if type is editable, false otherwise.
/// </returns>
public bool GetTextForEditing(IEnumerable<object> parentNodePath,
    object node,
    Type type, BrowseNodesFormViews view,
    ref string text, ref int selectionStart, ref int selectionLength,
    ref Font font)
{
    // node is not checked because null stands for a new node with no name yet. The ref parameters
    // are left untouched, so the caller's defaults remain, and false reports the type as not
    // editable.
    Always.RequiresNotNull(parentNodePath, nameof(parentNodePath));
    Always.Requires((parentNodePath as IList<object> ?? parentNodePath.ToList()).ForAll(o => o != null), nameof(parentNodePath));
    Always.RequiresNotNull(type, nameof(type));

    // Not supported
    return false;
}

/// <summary>
/// Gets a name of node denoted by its type.
/// </summary>
/// <param name="type">
/// Node type.
/// </param>
/// <returns>
/// Node type name, such as "Process", or null if this node doesn't support this type.
/// </returns>
public string GetTypeName(Type type)
{
    Always.RequiresNotNull(type, nameof(type));
    // This is an exact type match, whereas GetTypeIconGuids also accepts derived types. A subclass
    // of FolderBrowseNode therefore gets the folder icon but a null type name.
    if (type == typeof(FolderBrowseNode))
        return "Folder";
    return null;
}

/// <summary>
/// Gets a text describing given node.
/// </summary>
/// <param name="node">
/// Represents the node.
/// </param>
/// <returns>
/// Text.
/// </returns>
public string GetInfoText(object node)
{
    Always.RequiresNotNull(node, nameof(node));

    // Not supported
    return null;
}

/// <summary>
/// Gets an array of icons denoted by GUIDs that a node should show. The order
/// of icons in the result determines their priority with regards to the browser tree.
/// </summary>
/// <param name="node">
/// Represents the node.
/// </param>
/// <param name="isManual">
/// Determines whether the invocation is manual.
/// </param>
/// <returns>
/// List of icon GUIDs. Can be empty.
/// </returns>
public IEnumerable<Guid?> GetNodeIconGuids(object node, bool isManual)
{
    // No per-node icons are given. Folders get their icon by type through GetTypeIconGuids.
    Always.RequiresNotNull(node, nameof(node));

    // Not supported
    return Array.Empty<Guid?>();
}

/// <summary>
/// Gets columns to be shown given node type.
/// </summary>
/// <param name="type">
/// Type of the node being edited.
/// </param>
/// <returns>
/// List of column GUIDs. If empty, no columns.
/// </returns>
public IEnumerable<Guid> GetTypeColumns(Type type)
{
    Always.RequiresNotNull(type, nameof(type));

    // Not supported
    return Array.Empty<Guid>();
}

/// <summary>
/// Gets an array of icons denoted by GUIDs that a node type should show. The order
/// of icons in the result determines their priority.
/// </summary>
/// <param name="type">
/// Node type. Can be null, in which case a list of icon GUIDs that should always
/// appear should be returned.
/// </param>
/// <returns>
/// Array of icons. Each element can be null, which then means lack of icon (should be done this
/// way rather than do not include the item at all,
/// because of icon priority).
/// </returns>
public IEnumerable<Guid> GetTypeIconGuids(Type type)
{
    Always.RequiresNotNull(type, nameof(type));

    // FolderBrowseNode and types derived from it get exactly one icon GUID, the one
    // GetBrowseStateIcons and GetIconGuidLegend recognize. All other types get none.
    if (type.IsSameOrSubclassOf(typeof(FolderBrowseNode)))
        return new[] { IconGuid }.AsEnumerable();

    return Array.Empty<Guid>();
}

/// <summary>
/// Modifies a <c>style</c> of a node, based on provided <paramref name="nodeStates"/>.
/// </summary>
/// <param name="node">
/// The node.
/// </param>
/// <param name="nodeStates">
/// The states of the node.
/// </param>
/// <param name="nodeStyle">
/// Node style to be modified.
/// </param>
/// <returns>
/// True if the modification was done; false otherwise.
/// </returns>
public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
{
    // False tells the caller that nodeStyle was not changed.
    Always.RequiresNotNull(node, nameof(node));
    Always.RequiresNotNull(nodeStyle, nameof(nodeStyle));

    // Not supported
    return false;
}

/// <summary>
/// Post-processes a node that has been created.
/// </summary>
/// <param name="node">
/// Node that has been created.
/// </param>
public void NodeCreated(object node)
{
    // Only the argument is checked; folders need no post-processing.
    Always.RequiresNotNull(node, nameof(node));
    // No post-processing
}

/// <summary>
/// Post-processes a node having been edited.
/// </summary>
/// <param name="node">
/// New (edited) version of the node.
/// </param>
/// <param name="oldNodePath">
/// A path for which nodes to edit. The path consists of an enumerable object with one node for
/// each the unnamed root node and for each level below. Each item is a pair of (<see cref="Guid"/>
/// which denotes the name of a prog-id, node) where <see cref="Guid.Empty"/> means that the
/// generic node presentation interface is used to designate the node. The path enumeration has
/// the same length as needs to reach the node (counting from the root), so at least one item
/// in this enumeration is always present.
/// </param>
/// <param name="browsePresentationHost">
/// Object presenting the host environment to the presentation implementation.
/// </param>
public void NodeEdited(object node, IEnumerable<object> oldNodePath,
    IBrowsePresentationHost browsePresentationHost)
{
    Always.RequiresNotNull(node, nameof(node));
    Always.RequiresNotNull(oldNodePath, nameof(oldNodePath));
    // The path elements must all be non-null. Node and host are checked too, though none of them
    // is used.
    Always.Requires((oldNodePath as IList<object> ?? oldNodePath.ToList()).ForAll(o => o != null), nameof(oldNodePath));
    Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));
    // No post-processing
}

/// <summary>
/// Gets a value that tells whether the host should automatically expand a node, e.g. when is
/// shown.
/// </summary>
/// <param name="nodePath">
/// A path for which nodes to edit. The path consists of an enumerable object with one node for
/// each the unnamed root node and for each level below. Each item is a pair of (<see cref="Guid"/>
/// which denotes the name of a prog-id, node) where <see cref="Guid.Empty"/> means that the
/// generic node presentation interface is used to designate the node. The path enumeration has
/// the same length as needs to reach the node (counting from the root), so at least one item
/// in this enumeration is always present.
/// </param>
/// <returns>
/// Return "true" to automatically expand the node.
/// </returns>
public bool ShouldAutoExpand(IEnumerable<object> nodePath)
{
    Always.RequiresNotNull(nodePath, nameof(nodePath));
    // False for every valid path, so this presentation never asks for a folder node to be expanded
    // automatically.
    Always.Requires((nodePath as IList<object> ?? nodePath.ToList()).ForAll(o => o != null), nameof(nodePath));

    // Not supported
    return false;
}

/// <summary>
/// This is the one icon key shared by GetTypeIconGuids, GetBrowseStateIcons and GetIconGuidLegend.
/// Because all three read this field, they stay matched. It is static readonly because a Guid
/// cannot be a const.
/// </summary>
private static readonly Guid IconGuid = new Guid("{6EB1FA07-CDCF-4FB1-B0C0-F18E98872635}");

} // class FolderNodePresentation

} // namespace BriviNex.BaseLib.Forms.Browsing
