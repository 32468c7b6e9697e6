namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Internal
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Extensions.Internal;
    using BriviNex.BaseLib.Forms.Browsing;
    using BriviNex.BaseLib.Forms.Common;
    using BriviNex.BaseLib.Testing;
    using BriviNex.EasyOpc.Properties;
    using BriviNex.EasyOpc.AlarmsAndEvents.Browsing;

    #endregion

    /// <summary>
    /// Class that implements the presentation logic for <see cref="AEConditionBrowseNode"/> tree nodes.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    [GeneratedTestCategory("OpcAlarmsAndEvents")]
    [GeneratedTestCategory("OpcClassic")]
    internal class AEConditionNodePresentation : INodePresentation
    {
        #region Construction and Disposal

        /// <summary>
        /// Initializes a new instance of the class with a default presentation scheme.
        /// </summary>
        public AEConditionNodePresentation()
        {
            // A scheme is set up front so that GetInfoText has one to pass before any caller
            // assigns its own.
            PresentationScheme = new PresentationScheme();
        }

        #endregion

        #region Dependency Properties

        /// <summary>
        /// Gets or sets the presentation scheme.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates a <see cref="AEConditionBrowseNode"/> tree node.
        /// </summary>
        /// <param name="parentNode">The parent where the node will be created.</param>
        /// <param name="type">The type of the node to be created.</param>
        /// <param name="nodeCreated">The created node.</param>
        /// <returns>True if node creation was successful, false otherwise.</returns>
        public bool CreateNode(object parentNode, Type type, out object nodeCreated)
        {
            // Condition nodes cannot be created from the tree. The out value must still be
            // assigned before returning, so it is set to null.
            nodeCreated = null;
            return false;
        }

        /// <summary>
        /// Edits a <see cref="AEConditionBrowseNode"/> tree node.
        /// </summary>
        /// <param name="oldNodePath">
        /// A sequence of nodes describing the path to the <see cref="AEConditionBrowseNode"/> tree node that will be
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
            // Editing is refused, with no replacement node and a false result.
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
            // This GUID is the only one the class hands out, through GetTypeIconGuids, so the host
            // should ask only for it. Any other GUID throws ArgumentException instead of returning
            // an empty sequence.
            if (iconGuid == ConditionIconGuid)
                return new[] {(BrowseStateIcon)Resources.flag_orange};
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
            // No columns are offered for any parent. This matches GetTypeColumns, and it is why
            // GetColumnParameters and GetContent can return null.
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
        /// A sequence of nodes describing the path to the <see cref="AEConditionBrowseNode"/> tree node where context
        /// menu will be displayed.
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
            // An empty sequence is returned rather than null, so nothing is added to the top of
            // the menu.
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
        /// Sequence of paths of <see cref="AEConditionBrowseNode"/> tree nodes for which the data object will be
        /// created.
        /// </param>
        /// <param name="view">Browse form view.</param>
        /// <param name="dataObject">DataObject containing data for both regular and Latest view.</param>
        /// <returns>True to continue, false to cancel the operation.</returns>
        public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths, BrowseNodesFormViews view,
            out IDataObject dataObject)
        {
            // By the return contract, false cancels the operation, so condition nodes yield no
            // data object to drag or copy.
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
            // No default branch or leaf filter is provided for any parent.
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
        /// A sequence of nodes describing the path to the <see cref="AEConditionBrowseNode"/> tree node for which the
        /// display name is to be obtained.
        /// </param>
        /// <param name="view">Browse form view.</param>
        /// <returns>
        /// The display name, or <b>null</b> if the name should not be changed from what was specified when the
        /// <see cref="AEConditionBrowseNode"/> tree node was created.
        /// </returns>
        public string GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
        {
            // The last element of the path is the node being named. An empty path, or a last
            // element of another type, gives null, which tells the host to keep the name given at
            // creation. A null path throws from LastOrDefault. A path that is not a list is
            // enumerated to its end.
            if (nodePath.LastOrDefault() is AEConditionBrowseNode node)
                return node.Name;
            return null;
        }

        /// <summary>
        /// Gets text for editing for the specified node.
        /// </summary>
        /// <param name="parentNodePath">
        /// A sequence of nodes describing the path to the parent of the <see cref="AEConditionBrowseNode"/> tree node
        /// for which the text for editing is to be obtained.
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
            // No edit text is supplied, and the ref arguments go back exactly as they came in.
            return false;
        }


        /// <summary>
        /// Returns a name of a given type.
        /// </summary>
        /// <param name="type">The type for which name is requested.</param>
        /// <returns>Name of the given type, or null if the type is not supported.</returns>
        public string GetTypeName(Type type)
        {
            // The check is exact type equality, while GetTypeIconGuids also accepts subclasses. A
            // type derived from AEConditionBrowseNode therefore gets the orange flag but a null
            // type name, which means unsupported.
            if (type == typeof(AEConditionBrowseNode))
                return Resource1.AEConditionNodePresentation_GetTypeName_AEConditionBrowseNode;
            return null;
        }

        /// <summary>
        /// Gets detailed information in rich text format.
        /// </summary>
        /// <param name="node">Node for which the information is to be obtained.</param>
        /// <returns>Rich text information.</returns>
        public string GetInfoText(object node)
        {
            // Only condition nodes get a detail view, and null or any other object returns null.
            // The rich text is built with whatever PresentationScheme is current at the call.
            if (node is AEConditionBrowseNode typedNode)
                return AEConditionBrowseNodeContent.GetRichText(typedNode, PresentationScheme);
            return null;
        }

        /// <summary>
        /// Gets icon global unique identifiers for the specified parent node.
        /// </summary>
        /// <param name="node">The node for which to get the icon GUIDs.</param>
        /// <returns>Icon GUIDs.</returns>
        public IEnumerable<Guid?> GetNodeIconGuids(object node)
        {
            // There are no per-node icons; the flag comes only from the node type, through
            // GetTypeIconGuids.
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
            // Subclasses of AEConditionBrowseNode are included, so they share the single condition
            // icon GUID.
            if (type.IsSameOrSubclassOf(typeof(AEConditionBrowseNode)))
                return new[] {ConditionIconGuid};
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
            // The host's style is left unchanged for every node.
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
            // Condition nodes are never expanded automatically.
            return false;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// GetTypeIconGuids and GetBrowseStateIcons both read this field, so the announced icon and
        /// the one resolved always match. Changing the value changes both.
        /// </summary>
        private static readonly Guid ConditionIconGuid = new Guid("{109DF29B-0E58-4950-B225-80F1BB8B0788}");

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }


        #endregion
    }
}
