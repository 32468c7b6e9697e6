using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Modifies the inner node presentation's available methods.
    /// </summary>
    [ComVisible(false)]
    public class StyleModifyingNodePresentation : INodePresentation
    {
        #region Construction

        /// <summary>
        /// Set once in the constructor and never null. It is invoked on every ModifyNodeStyle call,
        /// after the inner presentation has run.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Func<object, BrowseIconStates, BrowseNodeStyle, bool> _modifyNodeStyleFunction;

        /// <summary>
        /// Creates a new instance of the StyleModifyingNodePresentation.
        /// </summary>
        /// <param name="innerNodePresentation">The inner node presentation.</param>
        /// <param name="modifyNodeStyleFunction">A function which provides modification of nan-ode
        /// presentation.</param>
        public StyleModifyingNodePresentation([NotNull] INodePresentation innerNodePresentation,
            [NotNull] Func<object, BrowseIconStates, BrowseNodeStyle, bool> modifyNodeStyleFunction)
        {
            Always.RequiresNotNull(innerNodePresentation, nameof(innerNodePresentation));
            // Rejected here because a null delegate would otherwise fail only at the first style
            // request, far from where it was supplied.
            Always.RequiresNotNull(modifyNodeStyleFunction, nameof(modifyNodeStyleFunction));

            // The property is get-only, so every member forwards to this same inner presentation
            // for the wrapper's whole lifetime.
            InnerNodePresentation = innerNodePresentation;
            _modifyNodeStyleFunction = modifyNodeStyleFunction;
        }

        #endregion

        /// <summary>
        /// Reference to the inner node presentation.
        /// </summary>
        [NotNull]
        public INodePresentation InnerNodePresentation { get; }

        #region INodePresentation Members

        /// <summary>
        /// Creates a new node presentation contained in the specified parent node.
        /// </summary>
        /// <param name="parentNode">The parent node. This node can be the
        /// <see cref="BrowseConstants.RootNode"/> constant.</param>
        /// <param name="type">Type of node to create.</param>
        /// <param name="creationInfo">Piece of information that can be passed in to the operation,
        /// which knows what to do with it, or <see langword="null"/> if not. Commonly, when the
        /// <paramref name="parentNode"/> is the <see cref="BrowseConstants.RootNode"/>, then this value
        /// is the type of the node. However, when a node is to be inserted instead of created, then
        /// the value will be the node itself. Some node presentation may want to not create a new node
        /// but insert an existing node instead, for
        /// efficiency. In that case, this value exposes the existing node.</param>
        /// <param name="browsePresentationHost">The browse presentation host that represents the Browse
        /// Nodes form.</param>
        /// <param name="nodeCreated">When this method successfully created a new node, this parameter
        /// contains the newly created node; otherwise, it contains <see langword="null"/>.</param>
        /// <param name="shouldAutoExpand">When this method successfully created a new node, this parameter
        /// specifies whether such node should be automatically expanded; otherwise, undefined.</param>
        /// <returns><see langword="True"/> if successful creating a new node, or <see langword="false"/>
        /// otherwise.</returns>
        public bool CreateNode(object parentNode, Type type, object creationInfo,
            IBrowsePresentationHost browsePresentationHost, out object nodeCreated, out bool shouldAutoExpand)
        {
            // These checks mirror the inner contract, so null arguments fail at the wrapper before
            // the inner presentation is called. creationInfo may be null and is passed on as is.
            Always.RequiresNotNull(parentNode, nameof(parentNode));
            Always.RequiresNotNull(type, nameof(type));
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

            // The out parameters are filled directly by the inner call, so their values on false
            // are whatever the inner presentation sets.
            return InnerNodePresentation.CreateNode(
                parentNode, type, creationInfo, browsePresentationHost, out nodeCreated, out shouldAutoExpand);
        }

        /// <summary>
        /// Edits this node.
        /// </summary>
        /// <param name="oldNodePath">A path to the old node to be edited.</param>
        /// <param name="browsePresentationHost">The browse presentation host that represents the Browse
        /// Nodes form.</param>
        /// <param name="newNode">When editing of this node is accepted,
        /// contains the new node; otherwise, contains <see langword="null"/>.</param>
        /// <returns>
        /// <see langword="True"/> if successful editing this node, or <see langword="false"/>
        /// otherwise.
        /// </returns>
        public bool EditNode(IEnumerable<object> oldNodePath,
            IBrowsePresentationHost browsePresentationHost, out object newNode)
        {
            Always.RequiresNotNull(oldNodePath, nameof(oldNodePath));
            // Materialized once, and the list rather than the original sequence is handed on. A
            // lazy path is enumerated only here, and the inner presentation sees exactly the
            // elements that passed the null check.
            var oldNodePathList = (oldNodePath as IList<object>) ?? oldNodePath.ToList();
            Always.Requires(oldNodePathList.ForAll(o => (o != null)), nameof(oldNodePath));

            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

            return InnerNodePresentation.EditNode(oldNodePathList, browsePresentationHost, out newNode);
        }

        /// <summary>
        /// Returns the various browse icon states for the specified icon GUID.
        /// Note that in case this icon GUID is not defined, throws an ArgumentException.
        /// </summary>
        /// <param name="iconGuid">GUID of the icon.</param>
        /// <returns>One or more BrowseStateIcons representing the icon states,
        /// or an empty array if there is no need to refer to images.</returns>
        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            // No check and no fallback: an unknown GUID behaves as the inner presentation decides,
            // which for RootNodePresentation is an ArgumentException.
            return InnerNodePresentation.GetBrowseStateIcons(iconGuid);
        }

        /// <summary>
        /// Gets the parameters of a specified column.
        /// </summary>
        /// <param name="columnGuid">GUID of the column.</param>
        /// <returns>
        /// Column parameters.
        /// </returns>
        [CanBeNull]
        public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
        {
            // Pure pass-through. Null means the inner presentation defines nothing for this
            // column.
            return InnerNodePresentation.GetColumnParameters(columnGuid);
        }

        /// <summary>
        /// Gets the list of column GUIDs for the specified parent node.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        /// <returns>List of column GUIDs for the specified parent node.</returns>
        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            return InnerNodePresentation.GetColumnsForParent(parentNode);
        }

        /// <summary>
        /// Gets a textual content for the specified node and column.
        /// </summary>
        /// <param name="node">The node. This can be the <see cref="BrowseConstants.RootNode"/>
        /// constant if the node is the root.</param>
        /// <param name="columnGuid">GUID of the column.</param>
        /// <returns>Text to be displayed.</returns>
        [CanBeNull]
        public string GetContent(object node, Guid columnGuid)
        {
            Always.RequiresNotNull(node, nameof(node));

            // All content, the tooltip column included, comes from the inner presentation. The
            // style function never affects text.
            return InnerNodePresentation.GetContent(node, columnGuid);
        }

        /// <summary>
        /// Returns the list of menu items which form the context menu of the specified node.
        /// </summary>
        /// <param name="nodePath">Path to the node for which the context menu is about to be shown.</param>
        /// <param name="isManual">
        /// <see langword="True" /> if the nodes are manually added (that is, virtual); otherwise, <see langword="false" />.
        /// </param>
        /// <param name="view">View where the nodes are presented.</param>
        /// <param name="browsePresentationHost">The browse presentation host that represents the Browse
        /// Nodes form.</param>
        /// <returns>
        /// List of the context menu items, or <see langword="null" /> when none apply.
        /// </returns>
        public IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath,
            bool isManual, BrowseNodesFormViews view, IBrowsePresentationHost browsePresentationHost)
        {
            Always.RequiresNotNull(nodePath, nameof(nodePath));
            // Same single materialization as in EditNode. The inner presentation receives the
            // checked list.
            var nodePathList = (nodePath as IList<object>) ?? nodePath.ToList();
            Always.Requires(nodePathList.ForAll(o => (o != null)), nameof(nodePath));
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

            // A null result from the inner presentation is returned unchanged, not replaced by an
            // empty list.
            return InnerNodePresentation.GetContextMenuItems(nodePathList, isManual, view, browsePresentationHost);
        }

        /// <summary>
        /// Returns a hint for a name of a new node (so that the edit box has a default value).
        /// </summary>
        /// <param name="parentNode">The parent node. This node can be the
        /// <see cref="BrowseConstants.RootNode"/> constant.</param>
        /// <param name="type">Type of node to create.</param>
        /// <returns>
        /// A string containing the node name hint, or <see langword="null"/> if no hint exists.
        /// </returns>
        /// <remarks>
        /// This method is used by user-interface components to provide a unified functionality of
        /// node creation.
        /// </remarks>
        [CanBeNull]
        public string GetCreateNodeNameHint(object parentNode, Type type)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));
            Always.RequiresNotNull(type, nameof(type));

            return InnerNodePresentation.GetCreateNodeNameHint(parentNode, type);
        }

        /// <summary>
        /// Returns the data object for dragging nodes.
        /// </summary>
        /// <param name="nodePaths">The collection of paths of nodes involved in dragging.</param>
        /// <param name="view">View where the dragging occurs.</param>
        /// <param name="dataObject">When the method returns <see langword="true" />, contains
        /// the data object for dragging; undefined otherwise.</param>
        /// <returns>
        /// <see langref="true" /> when the presentation handled the data object; <see langref="false" /> if the control should provide a default object.
        /// </returns>
        public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths, BrowseNodesFormViews view, out IDataObject dataObject)
        {
            // Only the outer sequence is checked. The individual paths and their elements reach
            // the inner presentation unchecked and unmaterialized.
            Always.RequiresNotNull(nodePaths, nameof(nodePaths));

            return InnerNodePresentation.GetDataObject(nodePaths, view, out dataObject);
        }

        /// <summary>
        /// Returns the default value for browse filter.
        /// </summary>
        /// <param name="parentNode">The parent node. This node can be the
        /// <see cref="BrowseConstants.RootNode"/> constant.</param>
        /// <returns>
        /// Default branch filter if applicable; otherwise, <see langword="null" />.
        /// </returns>
        [CanBeNull]
        public object GetDefaultBranchFilter(object parentNode)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            return InnerNodePresentation.GetDefaultBranchFilter(parentNode);
        }

        /// <summary>
        /// Returns the default value for browse filter.
        /// </summary>
        /// <param name="parentNode">The parent node. This node can be the
        /// <see cref="BrowseConstants.RootNode"/> constant.</param>
        /// <returns>
        /// Default leaf filter if applicable; otherwise, <see langword="null" />.
        /// </returns>
        [CanBeNull]
        public object GetDefaultLeafFilter(object parentNode)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            return InnerNodePresentation.GetDefaultLeafFilter(parentNode);
        }

        /// <summary>
        /// Returns the display name of the node with the specified path.
        /// </summary>
        /// <param name="nodePath">
        /// Path to the node. The node path must correspond with a
        /// node which is contained in the form. If it does not,
        /// a proper handling is resposibility of the method.
        /// </param>
        /// <param name="view">View for which the name should be displayed.</param>
        /// <returns>A string containing the display name of the specified node; or
        /// <see langword="null"/> if this node presentation is not responsible for such node.</returns>
        [CanBeNull]
        public string GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
        {
            Always.RequiresNotNull(nodePath, nameof(nodePath));
            // Materialized once so the inner presentation does not enumerate a lazy path a second
            // time.
            var nodePathList = (nodePath as IList<object>) ?? nodePath.ToList();
            Always.Requires(nodePathList.ForAll(o => (o != null)), nameof(nodePath));

            return InnerNodePresentation.GetDisplayName(nodePathList, view);
        }

        /// <summary>
        /// Returns the legend for the specified icon GUID.
        /// </summary>
        /// <param name="iconGuid">GUID of the icon.</param>
        /// <param name="category">Legend category, if defined; otherwise, <see langword="null" />.</param>
        /// <param name="displayName">Legend display name, if defined; otherwise, <see langword="null" />.</param>
        /// <param name="description">Legend description, if defined; otherwise, <see langword="null" />. </param>
        /// <returns><see langword="True" /> if the node presentation knows about the specified icon,
        /// or <see langword="false" /> when it does not.</returns>
        public bool GetIconGuidLegend(Guid iconGuid, out string category, out string displayName, out string description)
        {
            // No argument checks. The inner presentation alone sets all three outputs and the
            // result.
            return InnerNodePresentation.GetIconGuidLegend(iconGuid, out category, out displayName, out description);
        }

        /// <summary>
        /// Returns the text for the specified node so that it is shown in an edit box.
        /// </summary>
        /// <param name="parentNodePath">Path to the parent node of the node to edit. The path must not be
        /// empty.</param>
        /// <param name="node">The node. This can be the <see cref="BrowseConstants.RootNode"/>
        /// constant if the node is the root.</param>
        /// <param name="type">Type of the added node for which the method is invoked.</param>
        /// <param name="view">View from which the function was requested.</param>
        /// <param name="text">
        /// When the method returns true, there are two possibilities:
        /// Either the <paramref name="text"/> is passed in as non-null, and the text is merely
        /// repositioned &amp; highlighted.
        /// Or the <paramref name="text"/> is passed in as null and the method returns a trivial string (such as String.Empty).
        /// </param>
        /// <param name="selectionStart">Starting point of selection.</param>
        /// <param name="selectionLength">Length of the selction.</param>
        /// <param name="font">The font of the text.</param>
        /// <returns>
        /// <see langword="True" /> whether the node can be edited, or <see langword="false" /> otherwise.
        /// </returns>
        public bool GetTextForEditing(IEnumerable<object> parentNodePath,
            object node, Type type, BrowseNodesFormViews view, ref string text, ref int selectionStart,
            ref int selectionLength, ref System.Drawing.Font font)
        {
            // Only the path and type are validated. The node is not checked and the view is passed
            // through untouched, leaving both to the inner presentation.
            Always.RequiresNotNull(parentNodePath, nameof(parentNodePath));
            var parentNodePathList = (parentNodePath as IList<object>) ?? parentNodePath.ToList();
            Always.Requires(parentNodePathList.ForAll(o => (o != null)), nameof(parentNodePath));

            Always.RequiresNotNull(type, nameof(type));

            // The ref arguments pass by reference, so any text, selection or font the inner
            // presentation sets reaches the caller.
            return InnerNodePresentation.GetTextForEditing(
                parentNodePathList, node, type, view, ref text, ref selectionStart, ref selectionLength, ref
                font);
        }

        /// <summary>
        /// Returns the display name of the specified type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>Display name of the specified type, if applicable; otherwise, <see langword="null" />.</returns>
        [CanBeNull]
        public string GetTypeName(Type type)
        {
            Always.RequiresNotNull(type, nameof(type));

            return InnerNodePresentation.GetTypeName(type);
        }

        /// <summary>
        /// Gets the tooltip of the node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>
        /// The tooltip string if applicable; otherwise, <see langword="null"/>.
        /// </returns>
        [CanBeNull]
        public string GetInfoText(object node)
        {
            Always.RequiresNotNull(node, nameof(node));

            return InnerNodePresentation.GetInfoText(node);
        }

        /// <summary>
        /// Gets the list of icon GUIDs that can appear in the tree.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="isManual">
        /// <see langword="True" /> if the nodes are manually added (that is, virtual); otherwise, <see langword="false" />.
        /// </param>
        /// <returns>The list of icon GUIDs that can appear in the tree.</returns>
        /// <remarks>
        /// This method can return the following types of item:
        /// <see cref="Guid" /> instances, <see langword="null" /> values.
        /// There should be no case-sensitive duplicates among the returned
        /// non-empty icon GUIDs.
        /// Individual icon GUIDs should conform to the syntax in the following EBNF:
        /// <code>
        /// "{" xdigit{8} "-" xdigit{4} "-" xdigit{4} "-" xdigit{4} "-" xdigit{12} "}"
        /// </code>
        /// </remarks>
        public IEnumerable<Guid?> GetNodeIconGuids(object node, bool isManual)
        {
            Always.RequiresNotNull(node, nameof(node));

            return InnerNodePresentation.GetNodeIconGuids(node, isManual);
        }

        /// <summary>
        /// Gets the list of columns GUIDs that the specified node type understands.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>The list of columns GUIDs that the specified node type understands.</returns>
        /// <remarks>
        /// This function should return column GUIDs for all columns that can be defined,
        /// no matter if they in fact are defined or not (the choice is given to the users
        /// of this informational function). However, regardless of the columns of this
        /// type that are defined, this function should return the tooltip column as well,
        /// as this column can be always queried.
        /// </remarks>
        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            Always.RequiresNotNull(type, nameof(type));

            return InnerNodePresentation.GetTypeColumns(type);
        }

        /// <summary>
        /// Returns the list of icon GUIDs that can appear in the tree for the specified node type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>The list of icon GUIDs that can appear in the tree.</returns>
        /// <remarks>
        /// There should be no case-sensitive duplicates among the returned icon GUIDs.
        /// This function should return all GUIDs that nodes of the specified type can
        /// return from the <see cref="INodePresentation.GetNodeIconGuids"/> function.
        /// </remarks>
        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            Always.RequiresNotNull(type, nameof(type));

            return InnerNodePresentation.GetTypeIconGuids(type);
        }

        /// <summary>
        /// Modifies node style.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="nodeStates">The node state determining which style attributes about to be
        /// modified.</param>
        /// <param name="nodeStyle">The node style to be modified.</param>
        /// <returns>
        /// True if node style was modified; false if not.
        /// If false is returned, it can be also the case that the node style was modified, but
        /// not always in a performance-conscious way.
        /// </returns>
        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            Always.RequiresNotNull(node, nameof(node));
            Always.RequiresNotNull(nodeStyle, nameof(nodeStyle));

            // The non-short-circuit | makes the caller's function run even when the inner
            // presentation already returned true; with || it would be skipped. The inner style is
            // applied first, so the function sees it and its changes win. For example, over a
            // RootNodePresentation it receives the italic font and may replace it. The result is
            // true if either side reports a change, so false | true gives true.
            return InnerNodePresentation.ModifyNodeStyle(node, nodeStates, nodeStyle)
                | _modifyNodeStyleFunction(node, nodeStates, nodeStyle);
        }

        /// <summary>
        /// Informs the node presentation that the specified node has been created by this presentation.
        /// </summary>
        /// <param name="node">The node.</param>
        public void NodeCreated(object node)
        {
            Always.RequiresNotNull(node, nameof(node));

            // The notification goes to the inner presentation only. The style function is not
            // told.
            InnerNodePresentation.NodeCreated(node);
        }

        /// <summary>
        /// Informs the node presentation that the specified node has been renamed by this presentation.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="oldNodePath">The path to the old node.</param>
        /// <param name="browsePresentationHost">The browse presentation host that represents the Browse
        /// Nodes form.</param>
        public void NodeEdited(object node, IEnumerable<object> oldNodePath,
            IBrowsePresentationHost browsePresentationHost)
        {
            Always.RequiresNotNull(node, nameof(node));
            Always.RequiresNotNull(oldNodePath, nameof(oldNodePath));
            // Same single materialization as in EditNode. The inner presentation gets the checked
            // list.
            var oldNodePathList = (oldNodePath as IList<object>) ?? oldNodePath.ToList();
            Always.Requires(oldNodePathList.ForAll(o => (o != null)), nameof(oldNodePath));
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

            InnerNodePresentation.NodeEdited(node, oldNodePathList, browsePresentationHost);
        }

        /// <summary>
        /// Determines whether the node presentation thinks that the node with the specified path
        /// should be automatically expanded after it is created.
        /// </summary>
        /// <param name="nodePath">Node path.</param>
        /// <returns>
        /// <see langword="True"/> if the node presentation thinks that the node with the specified
        /// path should be automatically expanded, or <see langword="false"/> otherwise.
        /// </returns>
        public bool ShouldAutoExpand(IEnumerable<object> nodePath)
        {
            Always.RequiresNotNull(nodePath, nameof(nodePath));
            // Same single materialization as in EditNode, so the inner presentation decides on
            // exactly the elements that were checked.
            var nodePathList = (nodePath as IList<object>) ?? nodePath.ToList();
            Always.Requires(nodePathList.ForAll(o => (o != null)), nameof(nodePath));

            return InnerNodePresentation.ShouldAutoExpand(nodePathList);
        }

        #endregion INodePresentation Members
    }
}
