using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.Browsing;
using BriviNex.EasyOpc.Properties;
using GeneratedTestCategoryAttribute = BriviNex.BaseLib.Annotations.GeneratedTestCategoryAttribute;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Implementation
{

/// <summary>
/// Represents the Alarms &amp; Events node presentation for a condition node.
/// </summary>
[GeneratedTestCategory("OpcAlarmsAndEvents")]
[GeneratedTestCategory("OpcClassic")]
internal class AEConditionNodePresentation : INodePresentation
{
    #region Construction

    /// <summary>
    /// Default constructor.
    /// </summary>
    public AEConditionNodePresentation()
    {
        // Start with a default scheme so the non-null rule holds from construction on; GetInfoText
        // passes the scheme on without checking it.
        _presentationScheme = new PresentationScheme();
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// A <see cref="PresentationScheme"/> object to use in rich text formatting.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public PresentationScheme PresentationScheme
    {
        get { return _presentationScheme; }
        // A null value is rejected with ArgumentNullException, as the InvalidValue attribute
        // declares, so the previous scheme stays in place.
        set { _presentationScheme = Check.PassThroughNonNull(value); }
    }
    /// <summary>
    /// Both the constructor and the setter keep this field non-null; ObjectInvariant states the
    /// same rule.
    /// </summary>
    [NotNull]
    private PresentationScheme _presentationScheme;

    #endregion

    #region INodePresentation Members

        /// <summary>
        /// Performs tasks related to the creation of a new node, if the user also chooses to save that node.
        /// </summary>
        /// <param name="parentNode">The selected parent node relative to which the new node is created.</param>
        /// <param name="type">The requested type of the node to create.</param>
        /// <param name="creationInfo">The request-related information from the action that preceded this operation.</param>
        /// <param name="browsePresentationHost">An <see cref="IBrowsePresentationHost"/> that has initiated the operation.</param>
        /// <param name="nodeCreated">(output) The created node.</param>
        /// <param name="shouldAutoExpand">(output) If <c>true</c>, the presentation indicates that the new node should be expanded.</param>
        /// <returns>
        /// <c>true</c> if the operation was successful, <c>false</c> if the operation was cancelled or has failed.
        /// </returns>
        public bool CreateNode(
            [CanBeNull] object parentNode, Type type, [CanBeNull] Object creationInfo,
            IBrowsePresentationHost browsePresentationHost,
            out object nodeCreated, out bool shouldAutoExpand)
        {
            // Do nothing; this operation is never successful.
            nodeCreated = null;
            // Both out values must be assigned even though nothing is created; false tells the
            // host that there is no new node and nothing to expand.
            shouldAutoExpand = false;
            return false;
        }

    /// <summary>
    /// Performs tasks related to the editing of a node, if the user also chooses to persist the editing.
    /// </summary>
    /// <param name="oldNodePath">Node path of the selected node, or a path representing a new node if just being created.</param>
    /// <param name="browsePresentationHost">An <see cref="IBrowsePresentationHost"/> that has initiated the operation.</param>
    /// <param name="newNode">(output) The new node to replace the <paramref name="oldNodePath"/>.</param>
    /// <returns>
    /// <c>true</c> if the operation was successful, <c>false</c> if the operation was cancelled or has failed.
    /// </returns>
    public bool EditNode(
        [NotNull, ItemCanBeNull] IEnumerable<object> oldNodePath,
        IBrowsePresentationHost browsePresentationHost, out object newNode)
    {
        // A path that is already a list passes through as it is; any other sequence is enumerated
        // once by ToList, and a null path makes ToList throw ArgumentNullException. The result
        // itself is discarded.
        _ = oldNodePath as IList<object> ?? oldNodePath.ToList();
        // Do nothing; this operation is never successful.
        newNode = null;
        return false;
    }

        /// <summary>
        /// Returns an icon by its GUID.
        /// </summary>
        /// <param name="iconGuid">The GUID of the requested icon.</param>
        /// <returns>
        /// The icon.
        /// </returns>
        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            // Only the GUID listed by GetTypeIconGuids is served here. Any other GUID throws
            // ArgumentException carrying this presentation's own error id. The flag resource is
            // turned into a BrowseStateIcon by explicit conversion.
            if (iconGuid == ConditionIconGuid)
                return new[] { (BrowseStateIcon) Resources.flag_orange };
            throw new ArgumentException(Resources.GetBrowseStateIcon_UnknownIconGuid, "iconGuid").
                SetErrorId("BriviNex.{066B1E10}");
        }

        /// <summary>
        /// Returns table column parameters given the column identifier.
        /// </summary>
        /// <param name="columnGuid">The GUID of the column.
        /// If <see cref="Guid.Empty"/>, the column applies to the displayed name of the node.</param>
        /// <returns>
        /// Reference to a <see cref="BrowseColumnParameters"/> object, or <c>null</c> in case of failure.
        /// </returns>
        public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
        {
            // Everything is happening with the default column (by returning null), hence return null.
            return null;
        }

        /// <summary>
        /// Returns additional column identifiers that should appear for children of the given parent node.
        /// </summary>
        /// <param name="parentNode">The parent node. If <c>null</c>, it represents a top node, which may or may not be available.</param>
        /// <returns>
        /// The GUIDs of the columns.
        /// </returns>
        public IEnumerable<Guid> GetColumnsForParent([CanBeNull] object parentNode)
        {
            // No additional columns except the default column, hence return an empty collection.
            return new Guid[0];
        }

        /// <summary>
        /// Returns the displayed string for an item.
        /// </summary>
        /// <param name="node">The node whose content is requested.</param>
        /// <param name="columnGuid">The column for which the content is requested.</param>
        /// <returns>
        /// The content. If <c>null</c>, it appears as an empty string.
        /// </returns>
        /// <remarks>
        /// If this function is not called for this node, it means that this node was
        /// not sited in any list control, and thus the content is not important.
        /// </remarks>
        public string? GetContent([CanBeNull] object node, Guid columnGuid)
        {
            // Everything is happening with the default column (by returning null), hence return null.
            return null;
        }


        /// <summary>
        /// Returns additional context menu items that are specific to this kind of a node.
        /// </summary>
        /// <param name="nodePath">The node path where the menu is requested.</param>
        /// <param name="isManual">If <c>true</c>, the list of available items was fetched by an explicit action by user.</param>
        /// <param name="view">The object that provides the view on this node.</param>
        /// <param name="browsePresentationHost"><see cref="IBrowsePresentationHost"/> on which this operation is invoked.</param>
        /// <returns>
        /// The list of context menu items.
        /// </returns>
        public IEnumerable<ToolStripItem> GetContextMenuItems(
            [ItemCanBeNull] IEnumerable<object> nodePath, bool isManual,
            BrowseNodesFormViews view, IBrowsePresentationHost browsePresentationHost)
        {
            // Do not add any additional items, hence return an empty collection.
            return new ToolStripItem[0];
        }

        /// <summary>
        /// Returns prototypical text to be used for creating a new node of a given type.
        /// </summary>
        /// <param name="parentNode">The parent node; or <c>null</c>, if there is no parent node.</param>
        /// <param name="type">The type of the desired node.</param>
        /// <returns>
        /// A string suggesting what could be entered as a name for a node being created. If <c>null</c>, no hint is being provided.
        /// </returns>
        public string? GetCreateNodeNameHint([CanBeNull] object parentNode, Type type)
        {
            // Do not provide any hints, hence return null.
            return null;
        }

        /// <summary>
        /// Gets an <see cref="IDataObject"/> that represents given nodes.
        /// </summary>
        /// <param name="nodePaths">List of paths to the nodes, comprised of the object representing the top node,
        /// followed by a series of node objects, just like in <see cref="IBrowseSurceProvider"/>.
        /// There may also be list view nodes (<see cref="BrowseListedNode"/>) somewhere in the path. Note that such
        /// a node is the only member then and the node before it is the parent node.</param>
        /// <param name="view">The object that provides the view on this node.</param>
        /// <param name="dataObject">(output) The <see cref="IDataObject"/>.</param>
        /// <returns>
        /// <c>true</c> if the operation was successful; that is, when the <see cref="IDataObject"/> has been generated;
        /// otherwise <c>false</c>.
        /// </returns>
        public bool GetDataObject(
            [NotNull, ItemNotNull] IEnumerable<IEnumerable<object>> nodePaths,
            BrowseNodesFormViews view,
            out IDataObject? dataObject)
        {
            // No data object is produced, so condition nodes cannot be dragged or copied through
            // this presentation.
            dataObject = null;
            return false;
        }

        /// <summary>
        /// Returns default filter for children of a given node.
        /// </summary>
        /// <param name="parentNode">The parent node. If <c>null</c>, it represents a top node, which may or may not be available.</param>
        /// <returns>
        /// The filter, or <c>null</c> if no filter is specified.
        /// </returns>
        public object? GetDefaultBranchFilter(object parentNode)
        {
            // Do not specify a filter, hence return null.
            return null;
        }

        /// <summary>
        /// Returns default filter for leaf children of a given node.
        /// </summary>
        /// <param name="parentNode">The parent node. If <c>null</c>, it represents a top node, which may or may not be available.</param>
        /// <returns>
        /// The filter, or <c>null</c> if no filter is specified.
        /// </returns>
        public object? GetDefaultLeafFilter(object parentNode)
        {
            // Do not specify a filter, hence return null.
            return null;
        }

        /// <summary>
        /// Returns the displayed name (text) for a node.
        /// </summary>
        /// <param name="nodePath">List of paths to the nodes, comprised of the object representing the top node,
        /// followed by a series of node objects, just like in <see cref="IBrowseSurceProvider"/>.
        /// There may also be list view nodes (<see cref="BrowseListedNode"/>) somewhere in the path. Note that such
        /// a node is the only member then and the node before it is the parent node.</param>
        /// <param name="view">The object that provides the view on this node.</param>
        /// <returns>
        /// The displayed string. If <c>null</c>, it is represented as an empty string.
        /// </returns>
        public string? GetDisplayName(
            [NotNull, ItemNotNull] IEnumerable<object> nodePath,
            BrowseNodesFormViews view)
        {
            // Return the same string in all views.
            var node = nodePath.LastOrDefault() as AEConditionBrowseNode;
            // An empty path, or a last element that is not a condition node, yields null, which
            // the dialog shows as an empty string. A node whose Name is null shows as empty as
            // well.
            if (node is not null)
                return node.Name;

            return null;
        }

        /// <summary>
        /// If an icon is recognized, get its legend.
        /// </summary>
        /// <param name="iconGuid">Identifies the icon.</param>
        /// <param name="category">(output) The category of the icon.</param>
        /// <param name="displayName">(output) The displayed name of the icon.</param>
        /// <param name="description">(output) The description of the icon.</param>
        /// <returns>
        /// <c>true</c> if an icon has been recognized and the legend filled.
        /// </returns>
        public bool GetIconGuidLegend(Guid iconGuid, out string? category, out string? displayName, out string? description)
        {
            // The icon has not been recognized.
            category = null;
            displayName = null;
            description = null;
            return false;
        }

        /// <summary>
        /// Returns the text that would be edited for a node.
        /// </summary>
        /// <param name="parentNodePath">Node path to the parent node.</param>
        /// <param name="node">The edited node; either an existing node, or a new node if being created.</param>
        /// <param name="type">The type of the node being edited.</param>
        /// <param name="view">The object that provides the view on this node.</param>
        /// <param name="text">(input/output) The string to be edited. If <c>null</c> on input, it is considered to be an empty string.</param>
        /// <param name="selectionStart">(output) The index of the first character selected. On input, it is ignored.</param>
        /// <param name="selectionLength">(output) The number of characters selected. On input, it is ignored.</param>
        /// <param name="font">(input/output) The font of the <paramref name="text"/>.</param>
        /// <returns>
        /// <c>true</c> if the editing is supported, otherwise <c>false</c>.
        /// </returns>
        /// <remarks>
        /// On input, the parameters <paramref name="selectionStart"/>, <paramref name="selectionLength"/> and <paramref name="font"/>
        /// may be unitialized and should be ignored; they are intended for returning information about how to edit
        /// the text.
        /// </remarks>
        public bool GetTextForEditing(
            [CanBeNull, ItemNotNull] IEnumerable<object> parentNodePath, [CanBeNull] object? node, Type type, BrowseNodesFormViews view,
            [CanBeNull] ref string? text, ref int selectionStart, ref int selectionLength, ref Font font)
        {
            // Same enumeration as in EditNode. False tells the host that condition names cannot be
            // edited, so text, selection and font are left as they were passed in.
            _ = parentNodePath as IList<object> ?? parentNodePath?.ToList();
            return false;
        }

        /// <summary>
        /// Gets human-readable name for a node type or a structure member type.
        /// </summary>
        /// <param name="type">The type of the node to get the name for; or a structure member type.</param>
        /// <returns>
        /// The type name, or <c>null</c> if it is not a recognized type.
        /// </returns>
        public string? GetTypeName(Type type)
        {
            // This is an exact type match, so a subclass gets null here even though
            // GetTypeIconGuids accepts subclasses.
            if (type == typeof(AEConditionBrowseNode))
                return Resource1.AEConditionNodePresentation_GetTypeName_AEConditionBrowseNode;
            return null;
        }

        /// <summary>
        /// Returns the string with rich information about a node.
        /// </summary>
        /// <param name="node">The node object for which the information needs to be retrieved. On some platforms, this parameter can be <c>null</c>.</param>
        /// <returns>
        /// The string with the rich format.
        /// </returns>
        public string? GetInfoText(object node)
        {
            // This matches AEConditionBrowseNode and its subclasses. Null and other node types get
            // no info text.
            if (node is AEConditionBrowseNode castedNode)
                return AEConditionBrowseNodeContent.GetRichText(
                   castedNode, PresentationScheme);
            return null;
        }

        /// <summary>
        /// Returns icon GUIDs to display in an icon column, for a given node.
        /// </summary>
        /// <param name="node">The node object for which the information needs to be retrieved. On some platforms, this parameter can be <c>null</c>.</param>
        /// <param name="isManual">If <c>true</c>, the operation was requested by user manually.
        /// This is intended to be used when there is some displayed information that is "expensive" to read, but relevant to user.</param>
        /// <returns>
        /// List of icon GUIDs, or <c>null</c> if there is no icon to display. <see cref="Guid.Empty"/> to display the normal state icon.
        /// </returns>
        public IEnumerable<Guid?> GetNodeIconGuids(object node, bool isManual)
        {
            // No state icon, hence return an empty collection.
            return new Guid?[0];
        }

        /// <summary>
        /// Returns recognized column GUIDs for a node type.
        /// </summary>
        /// <param name="type">The type of the node.</param>
        /// <returns>
        /// The recognized column GUIDs. If none, return an empty array.
        /// </returns>
        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            // No additional columns, hence return an empty collection.
            return new Guid[0];
        }

        /// <summary>
        /// Returns recognized icon GUIDs for a node type.
        /// </summary>
        /// <param name="type">The type of the node.</param>
        /// <returns>
        /// The recognized icon GUIDs. If none, return an empty array.
        /// </returns>
        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            // Subclasses of AEConditionBrowseNode share the condition icon. The GUID listed here
            // is the only one GetBrowseStateIcons accepts.
            if (type.IsSameOrSubclassOf(typeof(AEConditionBrowseNode)))
                return new[] { ConditionIconGuid };
            return new Guid[0];
        }

        /// <summary>
        /// Modifies state and style of a node.
        /// </summary>
        /// <param name="node">The node object to be styled. On some platforms, this parameter can be <c>null</c>.</param>
        /// <param name="nodeStates">(input/output) The state of the node, after it was altered by other presentations.</param>
        /// <param name="nodeStyle">(input/output) The style of the node, after it was altered by other presentations.</param>
        /// <returns>
        /// <c>true</c> if the operation succeeded, <c>false</c> if no more actions should take place.
        /// </returns>
        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            // False tells the host that no more styling should take place; states and style stay
            // as other presentations left them.
            return false;
        }

        /// <summary>
        /// Method called when a new node has been created and chosen to be saved.
        /// </summary>
        /// <param name="node">The node being created.</param>
        public void NodeCreated(object node)
        {
        }

    /// <summary>
    /// Method called when a node has just been edited and chosen to be saved.
    /// </summary>
    /// <param name="node">The new node after editing. If <c>null</c>, a deletion was requested.</param>
    /// <param name="oldNodePath">The path to the old node.</param>
    /// <param name="browsePresentationHost">An <see cref="IBrowsePresentationHost"/> that has initiated the operation.</param>
    public void NodeEdited(
        [CanBeNull] object node, [NotNull, ItemNotNull] IEnumerable<object> oldNodePath,
        IBrowsePresentationHost browsePresentationHost)
    {
        // Same as EditNode: a non-list path is enumerated once, and a null path throws
        // ArgumentNullException from ToList.
        _ = oldNodePath as IList<object> ?? oldNodePath.ToList();
    }

        /// <summary>
        /// Returns a value indicating whether the specified node, when expanded, should automatically expand a sub node.
        /// </summary>
        /// <param name="nodePath">The path to the node.</param>
        /// <returns>
        /// <c>true</c> if this node should automatically expand sub node; otherwise <c>false</c>.
        /// </returns>
        public bool ShouldAutoExpand(IEnumerable<object> nodePath)
        {
            // Same enumeration as in EditNode; false means expanding a condition never opens a sub
            // node on its own.
            _ = nodePath as IList<object> ?? nodePath.ToList();
            return false;
        }

    #endregion

    /// <summary>
    /// States the rule that the scheme field is never null. Nothing in this class calls this
    /// method.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Check.Invariant(
            _presentationScheme != null);
    }

    #region Private Constants

    /// <summary>
    /// Static, so every instance hands out the same icon GUID. GetTypeIconGuids lists it and
    /// GetBrowseStateIcons accepts only it, so both must change together.
    /// </summary>
    private static readonly Guid ConditionIconGuid = new Guid("{109DF29B-0E58-4950-B225-80F1BB8B0788}");

    #endregion

}

}
