namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Internal
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Extensions.Internal;
    using BriviNex.BaseLib.Forms.Browsing;
    using BriviNex.EasyOpc.Properties;
    using BriviNex.EasyOpc.AlarmsAndEvents.Browsing;

    #endregion

    /// <summary>
    /// Class that implements the presentation logic for <see cref="AESubconditionBrowseNode"/> tree nodes.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    [GeneratedTestCategory("OpcAlarmsAndEvents")]
    [GeneratedTestCategory("OpcClassic")]
    internal class AESubconditionNodePresentation : INodePresentation
    {
        #region Public Methods

        /// <summary>
        /// Creates a <see cref="AESubconditionBrowseNode"/> tree node.
        /// </summary>
        /// <param name="parentNode">The parent where the node will be created.</param>
        /// <param name="type">The type of the node to be created.</param>
        /// <param name="nodeCreated">The created node.</param>
        /// <returns>True if node creation was successful, false otherwise.</returns>
        public bool CreateNode(object parentNode, Type type, out object nodeCreated)
        {
            // Subconditions cannot be created from the tree. The out parameter still has to be
            // assigned, so it is set to null.
            nodeCreated = null;
            return false;
        }

        /// <summary>
        /// Edits a <see cref="AESubconditionBrowseNode"/> tree node.
        /// </summary>
        /// <param name="oldNodePath">
        /// A sequence of nodes describing the path to the <see cref="AESubconditionBrowseNode"/> tree node that will be
        /// edited.
        /// </param>
        /// <param name="browsePresentationHost">Browse presentation host.</param>
        /// <param name="newNode">The node after the operation.</param>
        /// <returns>True if node edit was successful, false otherwise.</returns>
        public bool EditNode(
            IEnumerable<object> oldNodePath,
            IBrowsePresentationHost browsePresentationHost,
            out object newNode)
        {
            var oldNodePathList = oldNodePath as IList<object> ?? oldNodePath.ToList();
            // Editing is always refused, and no replacement node is produced.
            newNode = null;
            return false;
        }


        /// <summary>
        /// Gets browse state icon.
        /// </summary>
        /// <param name="iconGuid">GUID of the icon.</param>
        /// <returns>Result.</returns>
        /// <exception cref="ArgumentException">Unknown icon GUID.</exception>
        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            // This GUID is the only one GetTypeIconGuids hands out for subconditions, and any
            // other GUID throws ArgumentException. Unlike the condition presentation, the icon is
            // built directly from the icon resource, with Color.White and BrowseIconStates.None.
            if (iconGuid == SubconditionIconGuid)
                return new[] {new BrowseStateIcon(Resources.flag_orange_icon, Color.White, BrowseIconStates.None)};
            throw new ArgumentException(Resources.GetBrowseStateIcon_UnknownIconGuid, "iconGuid");
        }

        /// <summary>
        /// Gets column parameters for the specified column.
        /// </summary>
	    /// <param name="columnGuid">The globally unique identifier of the column.</param>
	    /// <returns>Column parameters.</returns>
        public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
        {
            return null;
        }

        /// <summary>
        /// Gets a list of columns for the specified parent node.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        /// <returns>Column list.</returns>
        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            // No columns exist for any parent. This agrees with GetTypeColumns, so
            // GetColumnParameters and GetContent are never given a column of their own to answer
            // for.
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Gets content for the specified column.
        /// </summary>
        /// <param name="node">The node for which to get the column content.</param>
        /// <param name="columnGuid">The globally unique identifier of the column.</param>
        /// <returns>Text for a list view item column.</returns>
        public string GetContent(object node, Guid columnGuid)
        {
            return null;
        }

        /// <summary>
        /// Gets context menu items for the specified tree node.
        /// </summary>
        /// <param name="nodePath">
        /// A sequence of nodes describing the path to the <see cref="AESubconditionBrowseNode"/> tree node where
        /// context menu will be displayed.
        /// </param>
        /// <param name="isManual">
        /// Specifies whether the condition is manual (as opposed to being auto-refreshed), in which case manual
        /// operations are provided.
        /// </param>
        /// <param name="view">Browse form view.</param>
        /// <param name="browsePresentationHost">Browse presentation host.</param>
        /// <returns>
        /// A sequence of <see cref="ToolStripItem"/> inherited objects that are inserted to the top of the currently
        /// displayed context menu.
        /// </returns>
        public IEnumerable<ToolStripItem> GetContextMenuItems(
            IEnumerable<object> nodePath,
            bool isManual,
            BrowseNodesFormViews view,
            IBrowsePresentationHost browsePresentationHost)
        {
            // An empty sequence is returned instead of null, so the menu gets no extra items.
            return Enumerable.Empty<ToolStripItem>();
        }

        /// <summary>
        /// Gets a string used as a hint for new node name.
        /// </summary>
        /// <param name="parentNode">The parent where the node will be created.</param>
        /// <param name="type">The type of the node.</param>
        /// <returns>A hint.</returns>
        public string GetCreateNodeNameHint(object parentNode, Type type)
        {
            return null;
        }

        /// <summary>
        /// Gets a data object for the specified node.
        /// </summary>
        /// <param name="nodePaths">
        /// Sequence of paths of <see cref="AESubconditionBrowseNode"/> tree nodes for which the data object will be
        /// created.
        /// </param>
        /// <param name="view">Browse form view.</param>
        /// <param name="dataObject">DataObject containing data for both regular and Latest view.</param>
        /// <returns>True to continue, false to cancel the operation.</returns>
        public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths, BrowseNodesFormViews view,
            out IDataObject dataObject)
        {
            // A false result cancels the operation, so subcondition nodes provide no data object.
            dataObject = null;
            return false;
        }

        /// <summary>
        /// Gets default branch filter for the specified parent node.
        /// </summary>
        /// <param name="parentNode">The node for which to get the filter.</param>
        /// <returns>New filter.</returns>
        public object GetDefaultBranchFilter(object parentNode)
        {
            // Neither a default branch filter nor a default leaf filter is supplied.
            return null;
        }

        /// <summary>
        /// Gets default leaf filter for the specified parent node.
        /// </summary>
        /// <param name="parentNode">The node for which to get the filter.</param>
        /// <returns>New filter.</returns>
        public object GetDefaultLeafFilter(object parentNode)
        {
            return null;
        }

        /// <summary>
        /// Gets the display name for the specified node.
        /// </summary>
        /// <param name="nodePath">
        /// A sequence of nodes describing the path to the <see cref="AESubconditionBrowseNode"/> tree node for which
        /// the display name is to be obtained.
        /// </param>
        /// <param name="view">Browse form view.</param>
        /// <returns>
        /// The display name, or <b>null</b> if the name should not be changed from what was specified when the
        /// <see cref="AESubconditionBrowseNode"/> tree node was created.
        /// </returns>
        public string GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
        {
            // The node being named is the last element of the path. An empty path, or a last
            // element that is not a subcondition, returns null so the name given at creation
            // stays. A null path throws from LastOrDefault, and a path that is not a list is
            // enumerated to its end.
            if (nodePath.LastOrDefault() is AESubconditionBrowseNode node)
                return node.Name;
            return null;
        }

        /// <summary>
        /// Gets text for editing for the specified node.
        /// </summary>
        /// <param name="parentNodePath">
        /// A sequence of nodes describing the path to the parent of the <see cref="AESubconditionBrowseNode"/> tree
        /// node for which the text for editing is to be obtained.
        /// </param>
        /// <param name="node">The node for which to obtain the text.</param>
        /// <param name="type">Type of the node to edit (useful for creating new nodes).</param>
        /// <param name="view">Browse form view.</param>
        /// <param name="text">Text of the edit operations.</param>
        /// <param name="selectionStart">Start of edit text selection.</param>
        /// <param name="selectionLength">Length of edit text selection.</param>
        /// <param name="font">Font of the edited text.</param>
        /// <returns>True if successful.</returns>
        public bool GetTextForEditing(IEnumerable<object> parentNodePath, object node, Type type,
            BrowseNodesFormViews view, ref string text, ref int selectionStart, ref int selectionLength, ref Font font)
        {
            var parentNodePathList = parentNodePath as IList<object> ?? parentNodePath.ToList();
            // No edit text is offered, and all ref arguments are left as the caller passed them.
            return false;
        }


        /// <summary>
        /// Returns a name of a given type.
        /// </summary>
        /// <param name="type">The type for which name is requested.</param>
        /// <returns>Name of the given type, or null if the type is not supported.</returns>
        public string GetTypeName(Type type)
        {
            // Only the exact type gets a name. Subclasses still receive the icon from
            // GetTypeIconGuids but get null here, which marks the type as unsupported.
            if (type == typeof(AESubconditionBrowseNode))
                return Resource1.AESubconditionNodePresentation_GetTypeName_AESubconditionBrowseNode;
            return null;
        }

        /// <summary>
        /// Gets detailed information in rich text format.
        /// </summary>
        /// <param name="node">Node for which the information is to be obtained.</param>
        /// <returns>Rich text information.</returns>
        public string GetInfoText(object node)
        {
            // Subcondition nodes have no detail view, unlike condition nodes, so every input
            // returns null.
            return null;
        }

        /// <summary>
        /// Gets icon global unique identifiers for the specified parent node.
        /// </summary>
        /// <param name="node">The node for which to get the icon GUIDs.</param>
        /// <returns>Icon GUIDs.</returns>
        public IEnumerable<Guid?> GetNodeIconGuids(object node)
        {
            // Icons come only from the node type, through GetTypeIconGuids, and never per node.
            return Enumerable.Empty<Guid?>();
        }

        /// <summary>
        /// Gets a sequence of columns for a given type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>Sequence of columns.</returns>
        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Gets a sequence of icon GUIDs for a given type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>Sequence of icon GUIDs.</returns>
        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            // Subclasses of AESubconditionBrowseNode also get the subcondition icon.
            if (type.IsSameOrSubclassOf(typeof(AESubconditionBrowseNode)))
                return new[] {SubconditionIconGuid};
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Modifies the node style for the specified node.
        /// </summary>
        /// <param name="node">Node for which the style is to be modified.</param>
        /// <param name="nodeStates">Node styles.</param>
        /// <param name="nodeStyle">Requested node style.</param>
        /// <returns>True if the node style was updated.</returns>
        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            // The node style is never changed here.
            return false;
        }

        /// <summary>
        /// Called after a node is created.
        /// </summary>
        /// <param name="node">The node.</param>
        public void NodeCreated(object node)
        {
        }

        /// <summary>
        /// Called after a node is edited.
        /// </summary>
        /// <param name="node">The new node.</param>
        /// <param name="oldNode">The node that has been edited.</param>
        public void NodeEdited(object node, object oldNode)
        {
        }

        /// <summary>
        /// Determines whether a node is supposed to be auto-expanded.
        /// </summary>
        /// <param name="nodePath">Node path.</param>
        /// <returns>True if the node should be auto-expanded.</returns>
        public bool ShouldAutoExpand(IEnumerable<object> nodePath)
        {
            var nodePathList = nodePath as IList<object> ?? nodePath.ToList();
            // Subcondition nodes are never expanded automatically.
            return false;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Both GetTypeIconGuids and GetBrowseStateIcons read this field, which keeps the announced
        /// icon and the resolved icon matched.
        /// </summary>
        private static readonly Guid SubconditionIconGuid = new Guid("{82CFD214-E4BB-4FD0-B1A5-EBF6CE5A518A}");


        #endregion
    }
}
