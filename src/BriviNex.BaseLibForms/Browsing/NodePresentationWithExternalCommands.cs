using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{

/////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Node presentation for generic nodes, which can augment any presentation by adding
/// external commands (which is thusly not part of the node presentation) to the context menu
/// when it is obtained from the node presentation.
/// </summary>
/////////////////////////////////////////////////////////////////////////////////////////////////

[PublicAPI]
[ComVisible(false)]
public class NodePresentationWithExternalCommands : INodePresentation
{

/// <summary>
/// Constructor.
/// </summary>
/// <param name="innerNodePresentation">
/// Node presentation to be used for most operations. To get external commands, it uses
/// the <paramref name="getExternalCommandsFunc"/> function.
/// </param>
/// <param name="getExternalCommandsFunc">
/// Function used to obtain external commands. Its prototype is the same as <see cref="GetContextMenuItems"/>:
/// ([NotNull] IEnumerable&lt;object&gt; nodePath, bool isManual, BrowseNodesFormViews view,
/// [NotNull] IBrowsePresentationHost browsePresentationHost).
/// </param>
public NodePresentationWithExternalCommands(
    [NotNull] INodePresentation innerNodePresentation,
    [NotNull] Func<IEnumerable<object>, bool, BrowseNodesFormViews, IBrowsePresentationHost, IEnumerable<ToolStripItem>>
        getExternalCommandsFunc)
{
    // Both dependencies are checked once here. The properties are get-only, so no other member
    // needs to test them for null.
    Always.RequiresNotNull(innerNodePresentation, nameof(innerNodePresentation));
    Always.RequiresNotNull(getExternalCommandsFunc, nameof(getExternalCommandsFunc));

    // Get-only auto-properties can be assigned only in the constructor, so the inner presentation
    // and the command function never change for this instance.
    this.InnerNodePresentation = innerNodePresentation;
    this.GetExternalCommandsFunc = getExternalCommandsFunc;
}

/// <summary>
/// The inner node presentation.
/// </summary>
[NotNull]
public INodePresentation InnerNodePresentation { get; }

/// <summary>
/// A function used to obtain external commands. From "browsing" point of view,
/// these commands are not part of the node presentation.
/// </summary>
[NotNull]
[InvalidValue(null, typeof(ArgumentNullException))]
public Func<IEnumerable<object>, bool, BrowseNodesFormViews, IBrowsePresentationHost,
    IEnumerable<ToolStripItem>> GetExternalCommandsFunc { get; }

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
/// <paramref name="type" /> itself shall suffice in deciding what is to be created. It can
/// also be a <see cref="String" />-typed or an arbitrary object. In some cases, it is ignored.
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
    // Each method repeats the inner contract's checks before delegating. A bad argument is
    // therefore rejected by this wrapper with its own parameter name, whatever the inner
    // presentation does.
    Always.RequiresNotNull(type, nameof(type));
    Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

    // Delegate to the inner node presentation
    return this.InnerNodePresentation.CreateNode(parentNode, type, creationInfo,
        browsePresentationHost, out nodeCreated, out shouldAutoExpand);
}

/// <summary>
/// Edits given node.
/// </summary>
/// <param name="oldNodePath">
/// A path for which nodes to edit. The path consists of an enumerable object with one node for
/// each the unnamed root node and for each level below. Each item is a pair of (<see cref="Guid"/>
/// which denotes the name of a prog-id, node) where <see cref="Guid.Empty" /> means that the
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
public bool EditNode(IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost,
    out object newNode)
{
    // Validate the input arguments
    Always.RequiresNotNull(oldNodePath, nameof(oldNodePath));
    // The path is materialized once and that list is passed on, so a lazy sequence is not
    // enumerated a second time by the inner presentation. An inner presentation that tests for
    // IList, as FolderNodePresentation does, reuses the list without another copy.
    var oldNodePathList = oldNodePath as IList<object> ?? oldNodePath.ToList();
    Always.Requires(oldNodePathList.ForAll(o => o != null), nameof(oldNodePath));
    Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

    // Delegate to the inner node presentation
    return this.InnerNodePresentation.EditNode(oldNodePathList, browsePresentationHost, out newNode);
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
    // Delegate to the inner node presentation
    return this.InnerNodePresentation.GetBrowseStateIcons(iconGuid);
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
    // Delegate to the inner node presentation
    return this.InnerNodePresentation.GetColumnParameters(columnGuid);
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
    Always.RequiresNotNull(parentNode, nameof(parentNode));

    // Delegate to the inner node presentation
    return this.InnerNodePresentation.GetColumnsForParent(parentNode);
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

    // Delegate to the inner node presentation
    return this.InnerNodePresentation.GetContent(node, columnGuid);
}

/// <summary>
/// Returns the context menu for given set of nodes.
/// </summary>
/// <param name="nodePath">
/// A path for which nodes to edit. The path consists of an enumerable object with one node for
/// each the unnamed root node and for each level below. Each item is a pair of (<see cref="Guid"/>
/// which denotes the name of a prog-id, node) where <see cref="Guid.Empty" /> means that the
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
public IEnumerable<ToolStripItem> GetContextMenuItems(
    IEnumerable<object> nodePath, bool isManual, BrowseNodesFormViews view,
    IBrowsePresentationHost browsePresentationHost)
{
    // Menu order is inner items first, then external commands. The inner presentation is asked
    // before the external function is called, and both get the same list. Concat checks its
    // arguments at once, so a null from either source throws ArgumentNullException here. Otherwise
    // Concat is deferred, and neither sequence is enumerated until the caller reads the combined
    // result.
    Always.RequiresNotNull(nodePath, nameof(nodePath));
    // Materializing the path means the inner presentation and the external function see the same
    // elements, even if the caller's sequence would yield different ones on a second enumeration.
    var nodePathList = nodePath as IList<object> ?? nodePath.ToList();
    Always.Requires(nodePathList.ForAll(o => o != null), nameof(nodePath));
    // The host is checked before either call, so neither the inner presentation nor the external
    // function receives null.
    Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

    // Delegate to the inner node presentation
    var inner =
        (this.InnerNodePresentation).GetContextMenuItems(nodePathList, isManual, view, browsePresentationHost);
    // Get the external ones
    var external = this.GetExternalCommandsFunc(nodePathList, isManual, view, browsePresentationHost);
    // Combine and return them
    return inner.Concat(external);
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

    // Delegate to the inner node presentation
    return this.InnerNodePresentation.GetCreateNodeNameHint(parentNode, type);
}

/// <summary>
/// Gets the data object for given set of nodes, to be used e.g. for drag-and-drop or copy-paste.
/// </summary>
/// <param name="nodePaths">
/// Enumerable of paths of the nodes for which to obtain the data object.
/// The paths consists of an enumerable object with one node for
/// each the unnamed root node and for each level below. Each item is a node which
/// is either a <see cref="Guid" /> denoting Prog-ID block and node path within it or a
/// <see cref="NodeData" /> object with complete info on source.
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
    // Only the outer sequence is checked; the individual paths are forwarded unchanged.
    Always.RequiresNotNull(nodePaths, nameof(nodePaths));

    // Delegate to the inner node presentation
    return this.InnerNodePresentation.GetDataObject(nodePaths, view, out dataObject);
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

    // Delegate to the inner node presentation
    return this.InnerNodePresentation.GetDefaultBranchFilter(parentNode);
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

    // Delegate to the inner node presentation
    return this.InnerNodePresentation.GetDefaultLeafFilter(parentNode);
}

/// <summary>
/// Gets the display name for a node.
/// </summary>
/// <param name="nodePath">
/// A path for which nodes to edit. The path consists of an enumerable object with one node for
/// each the unnamed root node and for each level below. Each item is a pair of (<see cref="Guid"/>
/// which denotes the name of a prog-id, node) where <see cref="Guid.Empty" /> means that the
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
    // The list built here is what the inner presentation receives, so the path it sees is the one
    // whose elements were checked.
    Always.RequiresNotNull(nodePath, nameof(nodePath));
    var nodePathList = nodePath as IList<object> ?? nodePath.ToList();
    Always.Requires(nodePathList.ForAll(o => o != null), nameof(nodePath));

    // Delegate to the inner node presentation
    return this.InnerNodePresentation.GetDisplayName(nodePathList, view);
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
    // Delegate to the inner node presentation
    return this.InnerNodePresentation.GetIconGuidLegend(iconGuid, out category, out displayName, out description);
}

/// <summary>
/// Gets a parameters for editing a node.
/// </summary>
/// <param name="parentNodePath">
/// A path for which nodes to edit. The path consists of an enumerable object with one node for
/// each the unnamed root node and for each level below. Each item is a pair of (<see cref="Guid"/>
/// which denotes the name of a prog-id, node) where <see cref="Guid.Empty" /> means that the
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
    // node is not checked since null means a new node. The ref parameters are passed straight
    // through, so whatever the inner presentation writes reaches the caller. Values it leaves
    // alone keep the caller's defaults.
    Always.RequiresNotNull(parentNodePath, nameof(parentNodePath));
    var parentNodePathList = parentNodePath as IList<object> ?? parentNodePath.ToList();
    Always.Requires(parentNodePathList.ForAll(o => o != null), nameof(parentNodePath));
    Always.RequiresNotNull(type, nameof(type));

    // Delegate to the inner node presentation
    return this.InnerNodePresentation.GetTextForEditing(parentNodePathList,
        node, type, view, ref text, ref selectionStart, ref selectionLength,
        ref font);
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

    // Delegate to the inner node presentation
    return this.InnerNodePresentation.GetTypeName(type);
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

    // Delegate to the inner node presentation
    return this.InnerNodePresentation.GetInfoText(node);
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
    Always.RequiresNotNull(node, nameof(node));

    // Delegate to the inner node presentation
    return this.InnerNodePresentation.GetNodeIconGuids(node, isManual);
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

    // Delegate to the inner node presentation
    return this.InnerNodePresentation.GetTypeColumns(type);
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

    // Delegate to the inner node presentation
    return this.InnerNodePresentation.GetTypeIconGuids(type);
}

/// <summary>
/// Modifies a <c>style</c> of a node, based on provided <paramref name="nodeStates" />.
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
    Always.RequiresNotNull(node, nameof(node));
    Always.RequiresNotNull(nodeStyle, nameof(nodeStyle));

    // Delegate to the inner node presentation
    return this.InnerNodePresentation.ModifyNodeStyle(node, nodeStates, nodeStyle);
}

/// <summary>
/// Post-processes a node that has been created.
/// </summary>
/// <param name="node">
/// Node that has been created.
/// </param>
public void NodeCreated(object node)
{
    // All post-processing is done by the inner presentation; the wrapper adds nothing after
    // creation.
    Always.RequiresNotNull(node, nameof(node));

    // Delegate to the inner node presentation
    this.InnerNodePresentation.NodeCreated(node);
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
/// which denotes the name of a prog-id, node) where <see cref="Guid.Empty" /> means that the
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
    // The checked list is forwarded, so the inner presentation sees the path exactly as validated
    // here.
    var oldNodePathList = oldNodePath as IList<object> ?? oldNodePath.ToList();
    Always.Requires(oldNodePathList.ForAll(o => o != null), nameof(oldNodePath));
    Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

    // Delegate to the inner node presentation
    this.InnerNodePresentation.NodeEdited(node, oldNodePathList, browsePresentationHost);
}

/// <summary>
/// Gets a value that tells whether the host should automatically expand a node, e.g. when is
/// shown.
/// </summary>
/// <param name="nodePath">
/// A path for which nodes to edit. The path consists of an enumerable object with one node for
/// each the unnamed root node and for each level below. Each item is a pair of (<see cref="Guid"/>
/// which denotes the name of a prog-id, node) where <see cref="Guid.Empty" /> means that the
/// generic node presentation interface is used to designate the node. The path enumeration has
/// the same length as needs to reach the node (counting from the root), so at least one item
/// in this enumeration is always present.
/// </param>
/// <returns>
/// Return "true" to automatically expand the node.
/// </returns>
public bool ShouldAutoExpand(IEnumerable<object> nodePath)
{
    // As in the other path methods, the checked list goes to the inner presentation rather than
    // the original sequence.
    Always.RequiresNotNull(nodePath, nameof(nodePath));
    var nodePathList = nodePath as IList<object> ?? nodePath.ToList();
    Always.Requires(nodePathList.ForAll(o => o != null), nameof(nodePath));

    // Delegate to the inner node presentation
    return this.InnerNodePresentation.ShouldAutoExpand(nodePathList);
}

/// <summary>
/// [UsedImplicitly] keeps JetBrains code analysis from reporting this private method as unused.
/// Nothing needs checking beyond what the constructor enforces: both properties are get-only and
/// were checked non-null there.
/// </summary>
[UsedImplicitly]
private void ObjectInvariant()
{
}

} // class

} // namespace
