using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Extensions;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.EasyOpc.UA.Browsing.Internal;
using BriviNex.EasyOpc.UA.Discovery.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Forms.Browsing.Internal
{
    /// <summary/>
    [ComVisible(false)]
    public abstract class UAApplicationNodePresentation<TUAApplicationBrowseNode> : INodePresentation
        where TUAApplicationBrowseNode : UAApplicationBrowseNode
    {
        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        protected UAApplicationNodePresentation() : base()
        {
            // The property is set here so it is non-null from construction on, matching its
            // [NotNull] contract before any caller assigns it.
            PresentationScheme = new PresentationScheme();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Presentation-scheme (like colors, etc.-used for browsing).
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme
        {
            get => _presentationScheme;
            set
            {
                // The setter rejects null so that readers of PresentationScheme never need a null
                // check.
                Always.RequiresNotNull(value, nameof(value));
                _presentationScheme = value;
            }
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// The field is hidden from the debugger, so only the PresentationScheme property shows
        /// while debugging.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private PresentationScheme _presentationScheme;

        #endregion

        #region INodePresentation Members

        /// <summary>
        /// Indicates whether a node may be created of the specified type, under the specified parent node.
        /// </summary>
        /// <param name="parentNode">The parent node under which node is to be created.</param>
        /// <param name="type">The type of the node to be created.</param>
        /// <param name="creationInfo">The node-specific information needed to create the node.</param>
        /// <param name="browsePresentationHost">Browse-presentation host.</param>
        /// <param name="nodeCreated"><b>null</b> when the method returns <b>false</b>; otherwise, the created node.</param>
        /// <param name="shouldAutoExpand">Indicates whether the node should be auto-expanded after its creation.</param>
        /// <returns>
        /// <b>true</b> if the node was created (and <paramref name="nodeCreated"/> is set to the created node);
        /// <b>false</b> if it was not created.
        /// </returns>
        public virtual bool CreateNode([NotNull] object parentNode, [NotNull] Type type,
            object creationInfo,
            [NotNull] IBrowsePresentationHost browsePresentationHost, out object nodeCreated, out bool shouldAutoExpand)
        {
            // The arguments are validated even though this implementation never creates a node, so
            // callers get the same precondition failures as from a creating override.
            Always.RequiresNotNull(parentNode, nameof(parentNode));
            Always.RequiresNotNull(type, nameof(type));
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

            // Both out parameters must be assigned on every path; returning false with a null node
            // tells the host that nothing was created.
            nodeCreated = null;
            shouldAutoExpand = false;
            return false;
        }

        /// <summary>
        /// Invokes a node editor on the specified node.
        /// </summary>
        /// <param name="oldNodePath">The path (list of ancestor nodes, including the currently edited node) going from
        /// the root node to the node being currently edited. <paramref name="oldNodePath"/> may not be null.</param>
        /// <param name="browsePresentationHost">Browse-presentation host.</param>
        /// <param name="newNode">Newly edited node if the editing succeeded, otherwise null.</param>
        /// <returns>
        /// True when the value has been successfully edited.
        /// The new value replaces original value in its place; otherwise the original value is kept.
        /// </returns>
        public bool EditNode([NotNull] IEnumerable<object> oldNodePath,
            [NotNull] IBrowsePresentationHost browsePresentationHost, out object newNode)
        {
            Always.RequiresNotNull(oldNodePath, nameof(oldNodePath));
            // The path is materialized once with ToList, so a lazy sequence is enumerated a single
            // time for the element check. Every element must be non-null.
            Always.Requires(Check.ForAll(oldNodePath.ToList(), o => o != null), nameof(oldNodePath));
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

            newNode = null;
            return false;
        }

        /// <summary>
        /// Gets information about browse-state icons available under the specified GUID.
        /// </summary>
        /// <param name="iconGuid">The icon GUID.</param>
        /// <returns>
        /// The collection of <b>BrowseIcon</b> objects describing the icons in all states.
        /// </returns>
        public virtual IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            // The three icon GUIDs handled here must stay in step with GetIconGuidLegend, which
            // maps the same three values to legend names.
            if (iconGuid == UAApplicationIconGuid)
            {
                return new BrowseStateIcon[] { Resource1.application_blue };
            }
            if (iconGuid == UADiscoveryServerIconGuid)
            {
                return new BrowseStateIcon[] { Resource1.network_server };
            }
            if (iconGuid == UAServerIconGuid)
            {
                return new BrowseStateIcon[] { Resource1.server };
            }

            // An unrecognised GUID throws instead of returning an empty sequence, so a host asking
            // for an icon from the wrong presentation fails loudly. The error id stays attached to
            // the exception.
            throw new ArgumentException("Icon GUID unknown to this OPC UA application node presentation.",
                nameof(iconGuid)).SetErrorId("BriviNex.{86B8E672}");
        }

        /// <summary>
        /// Gets the column parameters for the specified column GUID.
        /// </summary>
        /// <param name="columnGuid">The column GUID.</param>
        /// <returns>
        /// The <b>BrowseColumnParameters</b> object with the column parameters.
        /// </returns>
        public virtual BrowseColumnParameters GetColumnParameters(Guid columnGuid)
        {
            // Returning null means that this presentation supplies no parameters for any column.
            return null;
        }

        /// <summary>
        /// Gets the GUIDs of columns to be used for children under the specified parent node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <returns>
        /// The collection of column GUIDs to be used for children under the specified parent node.
        /// </returns>
        /// <remarks>
        /// The sequence of GUIDs determines both which columns will be displayed and what will
        /// be the order of these columns.
        /// If a GUID appears in this list, the column's <b>GetContent()</b> will be queried in order
        /// to obtain content for this column.
        /// If a GUID is not recognized by the object, it may return null for this column for all
        /// nodes encountered.
        /// </remarks>
        public virtual IEnumerable<Guid> GetColumnsForParent([NotNull] object parentNode)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            // An empty sequence adds no columns beneath any parent. The parent must still be
            // non-null.
            return Array.Empty<Guid>();
        }

        /// <summary>
        /// Gets the content for the specified node.
        /// </summary>
        /// <param name="node">The node context.</param>
        /// <param name="columnGuid">The GUID of the column for which the content is queried.</param>
        /// <returns>The content.</returns>
        /// <remarks>
        /// Returns null if the content for this column is not handled by this implementation.
        /// (The caller may in this case query other <b>INodePresentation</b>s.)
        /// </remarks>
        public virtual string GetContent(object node, Guid columnGuid)
        {
            Always.RequiresNotNull(node, nameof(node));

            // Only the tooltip column is answered. For every other column the method falls through
            // to null, so the caller can query other presentations.
            if (columnGuid == ColumnGuids.Tooltip)
            {
                // The test is against the base node type, not TUAApplicationBrowseNode, so any
                // application browse node gets the tooltip.
                if (node is UAApplicationBrowseNode uaApplicationBrowseNode)
                {
                    // A tooltip needs both flags: a node shown as unavailable with a null or empty
                    // reason gets no tooltip, although ModifyNodeStyle still greys it.
                    var result = uaApplicationBrowseNode.ShowAsUnavailable &&
                                 (!string.IsNullOrEmpty(uaApplicationBrowseNode.UnavailabilityReason));
                    if (result)
                    {
                        var richTextBuilder = new RichTextBuilder();
                        // The style is captured before SetColor so that it can be restored
                        // afterwards. Only the word UNAVAILABLE is gray, and the rest, including
                        // the reason, goes back to the default style.
                        var defaultStyle = richTextBuilder.Style;
                        richTextBuilder
                            .AppendText("The node is shown as ")
                            .SetColor(Color.Gray)
                            .AppendText("UNAVAILABLE")
                            .SetStyle(defaultStyle)
                            .AppendText(", because: ")
                            .AppendText(uaApplicationBrowseNode.UnavailabilityReason);
                        // For a reason "timeout", the text reads "The node is shown as
                        // UNAVAILABLE, because: timeout", carrying the builder's colour change.
                        return richTextBuilder.ToString();
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns context menu items.
        /// </summary>
        /// <param name="nodePath">The node path (list of nodes) given from top node to the node itself.
        /// Only the last (farest) node on the list is used here. May not be null.</param>
        /// <param name="isManual">If true, the menu is displayed for a manual view. Manual view is a view with Select box.</param>
        /// <param name="view">The current browsing view.</param>
        /// <param name="browsePresentationHost">Browse-presentation host.</param>
        /// <returns>Collection of the context menu items.</returns>
        public virtual IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath, bool isManual,
            BrowseNodesFormViews view, IBrowsePresentationHost browsePresentationHost)
        {
            Always.RequiresNotNull(nodePath, nameof(nodePath));
            // The argument name reported on failure here is "nodePathList", not the parameter
            // name.
            Always.Requires(Check.ForAll(nodePath.ToList(), o => o != null), "nodePathList");
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

            // A fresh empty list is returned on each call, so this presentation contributes no
            // context menu items.
            return new List<ToolStripItem>();
        }

        /// <summary>
        /// Returns the node name hint to be used in the node dialog, before its newly-created node's name is assigned.
        /// </summary>
        /// <param name="parentNode">The new node's parent node.</param>
        /// <param name="type">The type of the new node to be created. May not be null.</param>
        /// <returns>Node name hint.
        /// If the node name hint is not available, this method returns <b>null</b>.</returns>
        public virtual string GetCreateNodeNameHint([NotNull] object parentNode, [NotNull] Type type)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));
            Always.RequiresNotNull(type, nameof(type));

            // Returning null means that no name hint is available for any type.
            return null;
        }

        /// <summary>
        /// Returns the nodes' data object.
        /// </summary>
        /// <param name="nodePaths">The node paths (list of nodes) going from
        /// the root node to the node for which data object is requested. All the nodes must be of this type .
        /// The collection may contain null items, but not the collection itself. May not be null.</param>
        /// <param name="view">The current browsing view.</param>
        /// <param name="dataObject">Returned data object.</param>
        /// <returns>
        /// <b>true</b> if the clipboard object returned would act and look the same as if copied on the clipboard;
        /// <b>false</b> if this feature is not supported,
        /// or if the data object returned provides a subset of clipboard functionality.
        /// </returns>
        public bool GetDataObject([NotNull] IEnumerable<IEnumerable<object>> nodePaths,
            BrowseNodesFormViews view, out IDataObject dataObject)
        {
            Always.RequiresNotNull(nodePaths, nameof(nodePaths));

            // Returning false with a null data object reports that clipboard data is not supported
            // for these nodes.
            dataObject = null;
            return false;
        }

        /// <summary>
        /// Returns an initial value for branch node filter, if such can be specified.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <returns>
        /// The filter object.
        /// Returns null if a filter is not available or not applicable to this parent node.
        /// </returns>
        public virtual object GetDefaultBranchFilter([NotNull] object parentNode)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            return null;
        }

        /// <summary>
        /// Returns an initial value for leaf node filter, if such can be specified.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <returns>
        /// The filter object.
        /// Returns null if a filter is not available or not applicable to this parent node.
        /// </returns>
        public virtual object GetDefaultLeafFilter([NotNull] object parentNode)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            return null;
        }

        /// <summary>
        /// Returns the category, display name and description of the specified icon GUID's meaning.
        /// </summary>
        /// <param name="iconGuid">The icon GUID.</param>
        /// <param name="category">The icon category.</param>
        /// <param name="displayName">The icon display name.</param>
        /// <param name="description">The icon description.</param>
        /// <returns>
        /// <b>true</b> if <paramref name="iconGuid"/> is known to this instance;
        /// <b>false</b> if it is not known.
        /// </returns>
        public bool GetIconGuidLegend(Guid iconGuid, out string category, out string displayName, out string description)
        {
            // displayName1 stays null for any GUID other than the three icon GUIDs, and that null
            // is what selects the "unknown" branch below.
            string displayName1 = null;
            if (iconGuid == UAApplicationIconGuid)
            {
                displayName1 = "Application";
            }
            else if (iconGuid == UADiscoveryServerIconGuid)
            {
                displayName1 = "Discovery Server";
            }
            else if (iconGuid == UAServerIconGuid)
            {
                displayName1 = "Server";
            }

            if (displayName1 == null)
            {
                // All out parameters are set to null when the GUID is not known, and the method
                // returns false.
                category = null;
                displayName = null;
                description = null;
                return false;
            }
            else
            {
                category = "OPC UA Client-Server";
                displayName = displayName1;
                // A known GUID gets an empty description, not null.
                description = "";
                return true;
            }
        }


        /// <summary>
        /// Returns the text to be displayed in a text box during editing of the node.
        /// </summary>
        /// <param name="parentNodePath">The parent node path (list of ancestor nodes) going from
        /// the root node to the node being currently edited. May not be null.
        /// Note that the parentNodePath list is indexed from End of list, like: parentNodePath.End[-1],
        /// parentNodePath.End[-2], ....</param>
        /// <param name="node">The node to be edited. May be null when <paramref name="parentNodePath"/> is a list of
        /// one element only. In all other situations, it may not be null.</param>
        /// <param name="type">The type of the node being edited. May not be null.</param>
        /// <param name="view">The current browsing view.</param>
        /// <param name="text">Set to current text to be displayed in a text box during editing of the node. Is never null.</param>
        /// <param name="selectionStart">The initial index location in the text box control to be selected, or -1.</param>
        /// <param name="selectionLength">The number of chars to be selected. Zero if none are to be selected, -1 for entire text.</param>
        /// <param name="font">The font in which text is written, if other than default; <b>null</b> if default font should be used.</param>
        /// <returns><b>true</b>, if not overridden for this node; <b>false</b> if displaying the text for editing is not supported.</returns>
        public bool GetTextForEditing([NotNull] IEnumerable<object> parentNodePath, object node, [NotNull] Type type,
            BrowseNodesFormViews view, ref string text, ref int selectionStart, ref int selectionLength, ref Font font)
        {
            Always.RequiresNotNull(parentNodePath, nameof(parentNodePath));
            Always.Requires(Check.ForAll(parentNodePath.ToList(), o => o != null), nameof(parentNodePath));
            Always.RequiresNotNull(type, nameof(type));

            // Returning false reports that text editing is not supported. The ref arguments text,
            // selectionStart, selectionLength and font are left as the caller passed them.
            return false;
        }

        /// <summary>
        /// Gets the type name of the specified type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>Short readable OPC-UA name for the specified type.
        /// If the type is not handled by this node presentation, it returns null.</returns>
        public virtual string GetTypeName(Type type)
        {
            Always.RequiresNotNull(type, nameof(type));

            // Only types that are TUAApplicationBrowseNode or derive from it get a name. Any other
            // type yields null, so another presentation can answer for it.
            return type.IsSameOrSubclassOf(typeof(TUAApplicationBrowseNode)) ? "OPC UA Application" : null;
        }

        /// <summary>
        /// Gets the default column GUIDs for the specified type of node.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>A vector of GUIDs of columns that should be displayed by default.</returns>
        public virtual IEnumerable<Guid> GetTypeColumns(Type type)
        {
            Always.RequiresNotNull(type, nameof(type));

            return Array.Empty<Guid>();
        }

        /// <summary>
        /// Gets all the icon GUIDs used for the specified type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>The vector of all icon GUIDs used by this implementation for this type.</returns>
        public virtual IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            Always.RequiresNotNull(type, nameof(type));

            // Handled types advertise only the application icon GUID. Unhandled types get an empty
            // sequence rather than null.
            return type.IsSameOrSubclassOf(typeof(TUAApplicationBrowseNode))
                ? new[] { UAApplicationIconGuid }
                : Array.Empty<Guid>();
        }

        /// <summary>
        /// Modifies the specified node style according to node states.
        /// </summary>
        /// <param name="node">The node context.</param>
        /// <param name="nodeStates">The node states.</param>
        /// <param name="nodeStyle">The node style that is to be modified.</param>
        /// <returns>True if modification has taken place; False otherwise (or if not supported).</returns>
        public virtual bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            Always.RequiresNotNull(node, nameof(node));
            Always.RequiresNotNull(nodeStyle, nameof(nodeStyle));

            // Like the tooltip, the gray colour applies to any UAApplicationBrowseNode whose
            // ShowAsUnavailable is set. No unavailability reason is required.
            if (node is UAApplicationBrowseNode uaApplicationBrowseNode)
            {
                if (uaApplicationBrowseNode.ShowAsUnavailable)
                {
                    nodeStyle.Color = Color.Gray;
                    return true;
                }
            }

            // Returning false means that nodeStyle was not touched.
            return false;
        }

        /// <summary>
        /// Notifies the object that the specified node has been created.
        /// Allows implementation-specific actions that are needed after the node has actually been created, but
        /// not when it is being obtained and not when it is being put in the node tree.
        /// </summary>
        /// <param name="node">The newly edited node.</param>
        public virtual void NodeCreated(object node)
        {
            Always.RequiresNotNull(node, nameof(node));
        }

        /// <summary>
        /// Notifies the object that the specified node has been edited.
        /// Allows implementation-specific actions that are needed after the node has actually been edited, but
        /// not when it is being obtained and not when it is being put in the node tree.
        /// </summary>
        /// <param name="node">The newly edited node.</param>
        /// <param name="oldNodePath">The path (list of ancestor nodes, including the newly edited node) going from
        /// the root node to the node newly edited.</param>
        /// <param name="browsePresentationHost">Browse-presentation host.</param>
        public virtual void NodeEdited(object node, IEnumerable<object> oldNodePath,
            IBrowsePresentationHost browsePresentationHost)
        {
            Always.RequiresNotNull(node, nameof(node));
            Always.RequiresNotNull(oldNodePath, nameof(oldNodePath));
            Always.Requires(Check.ForAll(oldNodePath.ToList(), o => o != null), nameof(oldNodePath));
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));
        }

        /// <summary>
        /// Gets the display name of the last node of the path, when it is an application node of this presentation.
        /// </summary>
        /// <param name="nodePath">The node path.</param>
        /// <param name="view">The view.</param>
        /// <returns>The display name, or null for a node of another type.</returns>
        public virtual string GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
        {
            Always.RequiresNotNull(nodePath, nameof(nodePath));

            return nodePath.LastOrDefault() is TUAApplicationBrowseNode applicationBrowseNode
                ? GetDisplayName(applicationBrowseNode)
                : null;
        }

        /// <summary>
        /// Gets the information text of the node, when it is an application node of this presentation.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>The information text, or null for a node of another type.</returns>
        public virtual string GetInfoText(object node)
        {
            Always.RequiresNotNull(node, nameof(node));

            return node is TUAApplicationBrowseNode applicationBrowseNode
                ? GetInfoText(applicationBrowseNode)
                : null;
        }

        /// <summary>
        /// Gets the icon of the node: a server or a discovery server icon when its discovery element says it is one;
        /// otherwise (no element, or another application type) the type's application icon.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="isManual">Whether the node was added by the user.</param>
        /// <returns>The icon GUIDs of the node.</returns>
        public virtual IEnumerable<Guid?> GetNodeIconGuids(object node, bool isManual)
        {
            Always.RequiresNotNull(node, nameof(node));

            var applicationType = (node as TUAApplicationBrowseNode)?.DiscoveryElement?.ApplicationType;
            if (applicationType is null)
            {
                return Array.Empty<Guid?>();
            }
            if (applicationType.Value.IsDiscoveryServer())
            {
                return new Guid?[] { UADiscoveryServerIconGuid };
            }
            if (applicationType.Value.IsServer())
            {
                return new Guid?[] { UAServerIconGuid };
            }
            return Array.Empty<Guid?>();
        }

        /// <summary>
        /// Returns true if the specified node should be auto-expanded when obtained from service.
        /// </summary>
        /// <param name="nodePath">The node path (list of ancestor nodes, including the node) going from
        /// the root node to the node. May not be null.</param>
        /// <returns>True if the specified node should be auto-expanded when obtained from service.</returns>
        public bool ShouldAutoExpand(IEnumerable<object> nodePath)
        {
            Always.RequiresNotNull(nodePath, nameof(nodePath));
            Always.Requires(Check.ForAll(nodePath.ToList(), o => o != null), nameof(nodePath));

            return false;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Discovery Endpoints display node handling.
        /// </summary>
        /// <param name="applicationBrowseNode">The discovery application node, whose <see cref="DiscoveryEndpointDisplay"/> is being changed.</param>
        /// <param name="browsePresentationHost">Browse-presentation host.</param>
        /// <param name="nodePath">The node path (going from top node to the <paramref name="applicationBrowseNode"/> node).</param>
        /// <param name="discoveryEndpointDisplay">Display format for discovery endpoints.</param>
        protected static void OnDiscoveryEndpointsDisplayClick([NotNull] TUAApplicationBrowseNode applicationBrowseNode,
            [NotNull] IBrowsePresentationHost browsePresentationHost, [NotNull] IEnumerable<object> nodePath,
            UAEndpointDisplay discoveryEndpointDisplay)
        {
            Always.RequiresNotNull(applicationBrowseNode, nameof(applicationBrowseNode));
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));
            Always.RequiresNotNull(nodePath, nameof(nodePath));

            // The node is written and refreshed only when the display actually changes, so
            // choosing the current display again causes no refresh.
            if (discoveryEndpointDisplay != applicationBrowseNode.DiscoveryEndpointDisplay)
            {
                applicationBrowseNode.DiscoveryEndpointDisplay = discoveryEndpointDisplay;
                // Both content and node style are refreshed, because the discovery endpoint
                // display can change the displayed text as well as the style. nodePath must lead
                // from the top node to applicationBrowseNode.
                browsePresentationHost.RefreshNode(nodePath,
                    BrowseNodeInformationTypes.NodeInformation | BrowseNodeInformationTypes.DisplayName);
            }
        }

        /// <summary>
        /// Gets the display name for the specified node.
        /// </summary>
        /// <param name="applicationBrowseNode">The node.</param>
        /// <returns>The display name.</returns>
        [NotNull]
        protected virtual string GetDisplayName([NotNull] TUAApplicationBrowseNode applicationBrowseNode)
        {
            Always.RequiresNotNull(applicationBrowseNode, nameof(applicationBrowseNode));

            var discoveryElement = applicationBrowseNode.DiscoveryElement;
            // Without a discovery element, the runtime type name of this presentation is shown, so
            // the method still returns a string.
            return (discoveryElement == null) ? GetType().ToString() : discoveryElement.ApplicationOrServerName;
        }

        /// <summary>
        /// Gets the extra information text for the specified node.
        /// </summary>
        /// <param name="applicationBrowseNode">The node.</param>
        /// <returns>The extra information text.</returns>
        [NotNull]
        protected virtual string GetInfoText(
            [NotNull] TUAApplicationBrowseNode applicationBrowseNode)
        {
            Always.RequiresNotNull(applicationBrowseNode, nameof(applicationBrowseNode));

            // An empty string, not null, keeps the [NotNull] return contract.
            return string.Empty;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// [UsedImplicitly] tells JetBrains code analysis that the method is reached without a
        /// visible call. The body checks nothing.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Private Data

        /// <summary>
        /// These GUIDs are compared for equality in GetBrowseStateIcons, GetIconGuidLegend and
        /// GetTypeIconGuids. A changed value must be changed consistently for all three methods to
        /// agree.
        /// </summary>
        private static readonly Guid UAApplicationIconGuid = new Guid("{6E792D17-8298-4CCD-83CC-EDF963C93689}");
        private static readonly Guid UADiscoveryServerIconGuid = new Guid("{D8227722-7202-451A-B3FD-CEE217FCB7A8}");
        private static readonly Guid UAServerIconGuid = new Guid("{A640D2A6-F01A-4E25-88D1-BF9D222492DD}");

        #endregion
    }
}
