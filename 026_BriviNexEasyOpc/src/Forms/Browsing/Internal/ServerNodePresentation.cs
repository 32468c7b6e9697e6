#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Browsing;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using BriviNex.EasyOpc.Browsing;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.Properties;

#endregion

namespace BriviNex.EasyOpc.Forms.Browsing.Internal
{
    /// <summary>
    /// Presentation for server browse nodes.
    /// </summary>
    [GeneratedTestCategory(TestCategory.OpcClassic)]
    internal class ServerNodePresentation : INodePresentation
    {
        /// <summary>
        /// Suppressed because the constructor sets a property through its setter.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ServerNodePresentation()
        {
            PresentationScheme = new PresentationScheme();
        }

        #region Public Properties

        /// <summary>
        /// Font and color scheme used by this presentation.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme { get; set; }
        #endregion

        /// <summary>
        /// Handler for the duplicate menu entry; it only checks that its three arguments are not
        /// null.
        /// </summary>
        private static void OnDuplicateServerNodeClick(
            [NotNull] IServerBrowseNode endpointBrowseNode,
            [NotNull] IBrowsePresentationHost browsePresentationHost,
            [NotNull] IEnumerable<object> nodePath)
        {
            ContractUtils.RequiresNotNull(endpointBrowseNode, "endpointBrowseNode");
            ContractUtils.RequiresNotNull(browsePresentationHost, "browsePresentationHost");
            ContractUtils.RequiresNotNull(nodePath, "nodePath");
        }

        /// <summary>
        /// Always returns false, so every server node is treated as having no description.
        /// </summary>
        private static bool HasDescription([NotNull] IServerBrowseNode serverBrowseNode)
        {
            ContractUtils.RequiresNotNull(serverBrowseNode, "serverBrowseNode");
            var result = default(bool);
            return result;
        }

        #region INodePresentation Members

        /// <summary>
        /// Creates a new node as a child of a specific parent node.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        /// <param name="type">Node type understood by this presentation (the function returns false if the type is not understood).</param>
        /// <param name="nodeCreated">Output: Newly created and "filled-in" node object, or null in case of failure.</param>
        /// <returns>Returns true for success, or false for Cancel.</returns>
        public bool CreateNode(object parentNode, Type type, out object nodeCreated)
        {
            // Node creation is not offered; the output is null and the call reports Cancel.
            nodeCreated = null; return false;
        }

        /// <summary>
        /// Edits a specific node, determining all the properties on its own.
        /// </summary>
        /// <param name="oldNode">Old node (the one being edited).</param>
        /// <param name="newNode">Output: Node after editing.</param>
        /// <returns>Returns true for success, or false for Cancel.</returns>
        public bool EditNode(object oldNode, out object newNode)
        {
            // Editing is not offered; the output is null and the call reports Cancel.
            newNode = null; return false;
        }

        /// <summary>
        /// Returns the "Type Name" for a type.
        /// </summary>
        /// <param name="type">Type passed.</param>
        /// <returns>Type name.</returns>
        public string GetTypeName(Type type)
        {
            // Only the exact ServerBrowseNode type has a name; subclasses and other types get
            // null.
            if (type == typeof(ServerBrowseNode))
            {
                return Resource1.ServerNodePresentation_GetTypeName_ServerBrowseNode;
            }
            return null;
        }
        #endregion

        #region IBrowseNodePresentation Members

        /// <summary>
        /// Returns icons used when displaying a specified node state.
        /// </summary>
        /// <param name="iconGuid">GUID (unique id) of the icon requested.</param>
        /// <returns>Image icons for the requested state if the inherited method supports
        /// the state, otherwise null.</returns>
        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(System.Guid iconGuid)
        {
            // Only the server icon id is known; any other id throws rather than returning null.
            if (iconGuid == ServerIconGuid)
            {
                return new BrowseStateIcon[] { Properties.Resources.Wheel };
            }
            throw new ArgumentException(Properties.Resources.GetBrowseStateIcon_UnknownIconGuid, "iconGuid");
        }

        /// <summary>
        /// Returns column parameters for a specific column.
        /// </summary>
        /// <param name="columnGuid">Column GUID.</param>
        /// <returns>Column parameters.</returns>
        public BrowseColumnParameters GetColumnParameters(System.Guid columnGuid)
        {
            return null;
        }

        /// <summary>
        /// Returns a list of columns that should be shown in a details view for a specific parent node.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        /// <returns>A list of columns that should be shown in a details view for a specific parent node.
        /// The items in the list are in the form of GUIDs (Guid objects).</returns>
        /// <remarks>Column headers are customarily sorted from the left to the right, and GUID objects
        /// representing them are returned by this method in this order.</remarks>
        public IEnumerable<System.Guid> GetColumnsForParent(object parentNode)
        {
            return System.Linq.Enumerable.Empty<System.Guid>();
        }

        /// <summary>
        /// Returns content of the node in the column specified.
        /// </summary>
        /// <param name="node">Node to return content for.</param>
        /// <param name="columnGuid">The display column for which to return the display string.</param>
        /// <returns>Content of the node in the node column specified.</returns>
        public string GetContent(object node, System.Guid columnGuid)
        {
            return null;
        }

        /// <summary>
        /// Returns the context menu items.
        /// </summary>
        /// <param name="nodePath">Current path of nodes from (and including) the root to (and excluding)
        /// the selected node.</param>
        /// <param name="browsePresentationHost">Browse presentation host object.</param>
        /// <returns>Context menu items.</returns>
        public IEnumerable<System.Windows.Forms.ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath,
            IBrowsePresentationHost browsePresentationHost)
        {
            // The path is copied into a list only when it is not already one, so the menu
            // handler's lambda captures a stable list and the path is enumerated once.
            IList<object> nodePathList = (nodePath as IList<object>) ?? nodePath.ToList();
            var list = new System.Collections.Generic.List<System.Windows.Forms.ToolStripItem>();

            // The selected node is the last element of the path; an empty path or a node that is
            // not a server node yields no menu items.
            IServerBrowseNode endpointBrowseNode = nodePathList.LastOrDefault() as IServerBrowseNode;

            if (endpointBrowseNode != null)
            {
                // The handler captures the node, host and path list at menu build time, so a click
                // acts on the selection as it was when the menu opened.
                var item = new System.Windows.Forms.ToolStripMenuItem(
                    Resource1.ServerNodePresentation_GetContextMenuItems_DuplicateServerNode,
                    null,
                    (sender, args) => OnDuplicateServerNodeClick(endpointBrowseNode, browsePresentationHost, nodePathList)
                    );
                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// Returns a hint that should help users determine the name for this node while in
        /// a "Create Node" mode.
        /// </summary>
        /// <param name="parentNode">Parent node to create new node in.</param>
        /// <param name="type">Node type understood by this presentation (the function returns false if the type is not understood).</param>
        /// <returns>Hint string, or null if this presentation does not support such hint.</returns>
        public string GetCreateNodeNameHint(object parentNode, Type type)
        {
            // The hint is given only for the exact ServerBrowseNode type.
            if (type == typeof(ServerBrowseNode))
            {
                return "Enter the server class, i.e. its ProgID or {CLSID}, or enter the server's URL.";
            }
            return null;
        }

        /// <summary>
        /// Identification of filter that is applied when node is used as parent of a branch in a Select list.
        /// Can be null, indicating that there should be no filter.
        /// </summary>
        /// <param name="parentNode">Parent node for which to return the filter.</param>
        /// <returns>Identification of filter.</returns>
        public object GetDefaultBranchFilter(object parentNode)
        {
            return null;
        }

        /// <summary>
        /// Identification of filter that is applied when node is used as parent of a leaf in a Select list.
        /// Can be null, indicating that there should be no filter.
        /// </summary>
        /// <param name="parentNode">Parent node for which to return the filter.</param>
        /// <returns>Identification of filter.</returns>
        public object GetDefaultLeafFilter(object parentNode)
        {
            return null;
        }

        /// <summary>
        /// Returns text suitable for the Info window.
        /// </summary>
        /// <param name="node">Node to get information about.</param>
        /// <returns>Information rich-text, or null if no text is available.</returns>
        public string GetInfoText(object node)
        {
            // Nodes that are not ServerBrowseNode, including null, have no info text.
            ServerBrowseNode endpointBrowseNode = node as ServerBrowseNode;

            return endpointBrowseNode == null
                ? null
                : ServerBrowseNodeContent.GetRichText(endpointBrowseNode, PresentationScheme);
        }

        /// <summary>
        /// Returns a collection of GUID of icons for the given node in FIFO order.
        /// This collection shall have the same number of elements as the collection returned by GetBrowseStateIcons
        /// for this node.
        /// A null element in the collection means there is no icon at a certain place in the stack.
        /// </summary>
        /// <param name="node">Node to get the icon for.</param>
        /// <returns>GUID of the requested icon for this node; null if there is no icon with this GUID (returned by GetBrowseStateIcons).</returns>
        public IEnumerable<System.Guid?> GetNodeIconGuids(object node)
        {
            return System.Linq.Enumerable.Empty<System.Guid?>();
        }

        /// <summary>
        /// Returns type-specific columns for this node type.
        /// </summary>
        /// <param name="type">Node type details for which are requested.</param>
        /// <returns>
        /// Type-specific columns for this node type.
        /// </returns>
        public IEnumerable<System.Guid> GetTypeColumns(Type type)
        {
            return System.Linq.Enumerable.Empty<System.Guid>();
        }

        /// <summary>
        /// Returns a collection of GUID (Unique Identifier) of icons used when displaying the specified type.
        /// </summary>
        /// <param name="type">Type which GUID is requested.</param>
        /// <returns>
        /// GUID (Unique Identifier) o the image requested.
        /// </returns>
        public IEnumerable<System.Guid> GetTypeIconGuids(Type type)
        {
            // Subclasses of ServerBrowseNode also get the server icon, unlike GetTypeName, which
            // matches the exact type only.
            if (type.IsSameOrSubclassOf(typeof(ServerBrowseNode)))
            {
                return new[] { ServerIconGuid };
            }
            return System.Linq.Enumerable.Empty<System.Guid>();
        }
        #endregion

        #region IBrowseVisualStylePresentation Members

        /// <summary>
        /// Modifies the node style, taking into account the specified node state.
        /// </summary>
        /// <param name="node">Node for which to modify the style.</param>
        /// <param name="nodeStates">States of the node.</param>
        /// <param name="nodeStyle">Style of the node to modify. (In/Out)</param>
        /// <returns>True if style was modified, false if the base method ignored the call and did not modify the style.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            var endpointBrowseNode = node as IServerBrowseNode;
            if (endpointBrowseNode != null)
            {
                // Because HasDescription is always false, every server node is restyled blue and
                // monospace and the method reports true.
                if (!HasDescription(endpointBrowseNode))
                {
                    nodeStyle.ForeColor = Color.Blue;
                    // The new font keeps the current size, so nodeStyle.Font must not be null when
                    // this runs.
                    nodeStyle.Font = new Font(FontFamily.GenericMonospace, nodeStyle.Font.Size);
                    return true;
                }
                return false;
            }
            return false;
        }
        #endregion

        #region INodeEditPresentation Members

        public void NodeCreated(object node)
        {
        }

        public void NodeEdited(object node)
        {
        }

        #endregion

        [ContractInvariantMethod]
        [UsedImplicitly]
        void ObjectInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(PresentationScheme != null);
        }

        /// <summary>
        /// Must match the id tested in GetBrowseStateIcons, or looking up the icon returned by
        /// GetTypeIconGuids would throw.
        /// </summary>
        private static readonly Guid ServerIconGuid = new Guid(@"{CA7900CE-FED4-4714-8CEE-E81DBBBFECA4}");
    }
}
