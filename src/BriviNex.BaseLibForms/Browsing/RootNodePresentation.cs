using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Presents the root node.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class RootNodePresentation : INodePresentation
    {
        #region Private Fields

        /// <summary>
        /// Never null once constructed, because every constructor ends in the two-argument one,
        /// which assigns through the checked NodeName setter.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _nodeName;

        /// <summary>
        /// Never null. It starts as an empty string, which GetContent treats the same as having no
        /// tooltip.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _tooltip;

        #endregion

        #region Construction

        /// <summary>
        /// The only icon GUID this presentation knows. GetTypeIconGuids advertises it for
        /// RootBrowseNode, and GetBrowseStateIcons and GetIconGuidLegend answer for it alone, so
        /// all three stay in step through this one field.
        /// </summary>
        private static readonly Guid IconGuid = new Guid("{4EBF90A4-BB4F-47EC-99E9-B915E3DCE471}");

        /// <summary>
        /// Creates a root node presentation.
        /// </summary>
        public RootNodePresentation()
            : this(Resource1.RootNodePresentation_BrowsingRoot)
        {
        }

        /// <summary>
        /// Creates a root node presentation.
        /// </summary>
        /// <param name="nodeName">Root node name (to replace so that it corresponds with your root machine
        /// or service.</param>
        public RootNodePresentation([NotNull, LocalizationRequired(true)] string nodeName)
            : this(null, Always.PassThroughNonNull(nodeName, nameof(nodeName)))
        {
        }

        /// <summary>
        /// Creates a root node presentation.
        /// </summary>
        /// <param name="icon">Root node icon.</param>
        /// <param name="nodeName">Root node name (to replace so that it corresponds with your root machine
        /// or service.</param>
        public RootNodePresentation([CanBeNull] Icon icon, [NotNull, LocalizationRequired(true)] string nodeName)
        {
            // Checked here as well as in the setter, so a null argument is reported under the name
            // nodeName rather than value.
            Always.RequiresNotNull(nodeName, nameof(nodeName));

            // May be null. GetBrowseStateIcons then yields an empty array instead of an icon.
            Icon = icon;
            NodeName = nodeName;
            // Assigned so the field is never null. An empty tooltip makes GetContent return null
            // for the tooltip column.
            Tooltip = "";
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Root node icon.
        /// </summary>
        [CanBeNull]
        public Icon Icon { get; set; }

        /// <summary>
        /// Root node name.
        /// </summary>
        [NotNull, LocalizationRequired(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string NodeName
        {
            get { return _nodeName; }
            set
            {
                // The InvalidValue attribute above declares null invalid for this property. The
                // check runs before the field is touched, so a rejected value leaves the previous
                // name in place.
                Always.RequiresNotNull(value, nameof(value));

                // Read by both GetDisplayName and GetTypeName, so a new name shows up as the
                // root's label and as its type name.
                _nodeName = value;
            }
        }

        /// <summary>
        /// Tooltip of the node, in the tooltip column.
        /// </summary>
        [NotNull, LocalizationRequired(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string Tooltip
        {
            get { return _tooltip; }
            set
            {
                // Same rule as NodeName: null is rejected before assignment. An empty string is
                // allowed and means no tooltip is shown.
                Always.RequiresNotNull(value, nameof(value));

                _tooltip = value;
            }
        }

        #endregion Public Properties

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
            // Preconditions are enforced even though nothing is ever created, so a caller passing
            // null fails here just as it would against a presentation that does create nodes.
            Always.RequiresNotNull(parentNode, nameof(parentNode));
            Always.RequiresNotNull(type, nameof(type));
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

            // C# requires out parameters to be set on every path. Null and false are the
            // documented values for "no node created".
            nodeCreated = null;
            shouldAutoExpand = false;
            return false;
        }

        /// <summary>
        /// Edits this node.
        /// </summary>
        /// <param name="oldNodePath">Path to the old node to be edited.</param>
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
            // A sequence that is not already a list is copied so each element can be checked.
            // Every element must be non-null, while an empty path passes.
            Always.Requires(((oldNodePath as IList<object>) ?? oldNodePath.ToList()).ForAll(o => (o != null)), nameof(oldNodePath));
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

            newNode = null;
            return false;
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
            // Any GUID other than IconGuid is an error, not an empty result. Callers should ask
            // only for GUIDs obtained from GetTypeIconGuids.
            if (iconGuid == IconGuid)
            {
                // No icon set means no images are needed, and this is reported as an empty array
                // rather than null.
                return Icon == null ? new BrowseStateIcon[0] : new[] { (BrowseStateIcon)Icon };
            }
            else
            {
                // The error id travels with the exception, so this failure can be told apart from
                // other ArgumentExceptions.
                throw new ArgumentException(Resource1.GetBrowseStateIcon_UnknownIconGuid, "iconGuid")
                    .SetErrorId("BriviNex.{56C57BE2}");
            }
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
            // No column parameters are defined for any GUID, including the tooltip column that
            // GetContent answers.
            return null;
        }

        /// <summary>
        /// Gets the list of column GUIDs for the specified parent node.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        /// <returns>List of column GUIDs for the specified parent node.</returns>
        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            // The root adds no columns under any parent. The tooltip column is still answered by
            // GetContent.
            return new Guid[0];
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

            // Only the tooltip column has content, and only for RootBrowseNode instances,
            // subclasses included since this is an is test. Every other column or node yields
            // null.
            if (columnGuid == ColumnGuids.Tooltip)
            {
                // An empty tooltip is treated like an absent one, so the column gets null rather
                // than an empty string.
                if ((node is RootBrowseNode) && !String.IsNullOrEmpty(Tooltip))
                {
                    return Tooltip;
                }
            }
            return null;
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
            Always.RequiresAllNotNull(nodePath, nameof(nodePath));
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

            // An empty array, never null, so callers can enumerate the result without a null check
            // even though the contract allows null.
            return new ToolStripItem[0];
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

            return null;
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
            Always.RequiresNotNull(nodePaths, nameof(nodePaths));

            // Returning false asks the control to supply its default drag data object. The out
            // value is set only because C# requires it.
            dataObject = null;
            return false;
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
            return null;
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
            return null;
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
            // Materialized once so the null-element check and LastOrDefault below do not enumerate
            // a lazy sequence twice.
            IList<object> nodePathList = nodePath as IList<object> ?? nodePath.ToList();
            Always.Requires(nodePathList.ForAll(o => (o != null)), nameof(nodePath));

            // Only the last element decides. A path ending in a RootBrowseNode, such as [root],
            // gets NodeName. A path like [root, child], or an empty path (where LastOrDefault
            // gives null), gets null, meaning this presentation is not responsible.
            return (nodePathList.LastOrDefault() is RootBrowseNode) ? NodeName : null;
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
            string name = null;

            // Only IconGuid has a legend. Its category, name and empty description are fixed
            // literals, not resource strings like the default node name.
            if (iconGuid == IconGuid)
            {
                name = "Root";
            }
            if (name != null)
            {
                category = "General";
                displayName = name;
                description = "";
                return true;
            }

            // For an unknown GUID all three outputs are null and false is returned, as the
            // contract describes.
            category = null;
            displayName = null;
            description = null;
            return false;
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
            ref int selectionLength, ref Font font)
        {
            Always.RequiresNotNull(parentNodePath, nameof(parentNodePath));
            // The root is never editable, so after validation false is returned and the ref
            // arguments are left exactly as passed in.
            Always.Requires(((parentNodePath as IList<object>) ?? parentNodePath.ToList()).ForAll(o => (o != null)), nameof(parentNodePath));
            Always.RequiresNotNull(type, nameof(type));

            return false;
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

            // Exact type match: a type derived from RootBrowseNode gets null here, unlike the is
            // tests in GetContent, GetDisplayName and ModifyNodeStyle. The type name is the node
            // name itself.
            return (type == typeof(RootBrowseNode)) ? NodeName : null;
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
            return null;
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

            return new Guid?[0];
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

            return new Guid[0];
        }

        /// <summary>
        /// Returns the list of icon GUIDs that can appear in the tree for the specified node type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>The list of icon GUIDs that can appear in the tree.</returns>
        /// <remarks>
        /// There should be no case-sensitive duplicates among the returned icon GUIDs.
        /// This function should return all GUIDs that nodes of the spec-ified type can
        /// return from the <see cref="INodePresentation.GetNodeIconGuids"/> function.
        /// </remarks>
        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            Always.RequiresNotNull(type, nameof(type));

            // Exact type match as in GetTypeName, so types derived from RootBrowseNode advertise
            // no icons.
            if (type == typeof(RootBrowseNode))
            {
                return new[] { IconGuid };
            }
            else
            {
                return new Guid[0];
            }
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

            // Applies in every node state, since nodeStates is not consulted.
            if (node is RootBrowseNode)
            {
                // The Font(Font, FontStyle) constructor keeps family and size but sets the style
                // to Italic alone, so bold or underline already on nodeStyle.Font is dropped.
                nodeStyle.Font = new Font(nodeStyle.Font, FontStyle.Italic);
                // True reports that the style was changed, which holds for every RootBrowseNode.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Informs the node presentation that the specified node has been created by this presentation.
        /// </summary>
        /// <param name="node">The node.</param>
        public void NodeCreated(object node)
        {
            // Nothing is recorded, since this presentation creates no nodes. Only the argument is
            // checked.
            Always.RequiresNotNull(node, nameof(node));
        }

        /// <summary>
        /// Informs the node presentation that the specified node has been renamed by this presentation.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="oldNodePath">Path to old node.</param>
        /// <param name="browsePresentationHost">The browse presentation host that represents the Browse
        /// Nodes form.</param>
        public void NodeEdited(object node, IEnumerable<object> oldNodePath,
            IBrowsePresentationHost browsePresentationHost)
        {
            Always.RequiresNotNull(node, nameof(node));
            Always.RequiresNotNull(oldNodePath, nameof(oldNodePath));
            Always.Requires(((oldNodePath as IList<object>) ?? oldNodePath.ToList()).ForAll(o => (o != null)), nameof(oldNodePath));
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));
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
            Always.Requires(((nodePath as IList<object>) ?? nodePath.ToList()).ForAll(o => (o != null)), nameof(nodePath));

            return false;
        }

        #endregion INodePresentation Members

        #region Private Methods

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion Private Methods
    }
}
