using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows.Forms;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Presentation for network domain browse nodes.
    /// </summary>
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class NetworkDomainNodePresentation : INodePresentation
    {
#pragma warning disable 1591 // disable "Missing XML comment for publicly visible type or member"

        /// <summary>
        /// Per-node icon, returned only for nodes whose IsNetwork is true. GetBrowseStateIcons must
        /// recognise it.
        /// </summary>
        private static readonly Guid NetworkIconGuid = new Guid("{65F0A125-9551-4369-B219-EADDAC7AF94E}");

        /// <summary>
        /// Type-level icon from GetTypeIconGuids. It is a different identifier from the network
        /// node icon.
        /// </summary>
        private static readonly Guid GroupIconGuid = new Guid("{4078B4F0-C578-41B5-9EA4-9E07B1F4864B}");

#pragma warning restore 1591 // enable "Missing XML comment for publicly visible type or member"

        /// <summary>
        /// Displays user interface for creating a new node of given type under given parent node.
        /// </summary>
        /// <param name="parentNode">Parent node under which the new node is to be created.</param>
        /// <param name="type">Type of the node to be created (usually one of the types returned by <see cref="P:BriviNex.BaseLib.Forms.Browsing.INodePresentation.GetTypeColumns"/> method).</param>
        /// <param name="nodeCreated">Output. Created node that can be used directly in, for example, <see cref="P:BriviNex.BaseLib.Forms.Browsing.BrowseNodesFormBackend.SelectedNode"/>.
        /// If you intend to operate with a node of given type, consider creating one yourself - user will edit it by calling the method
        /// <see cref="M:BriviNex.BaseLib.Forms.Browsing.INodePresentation.EditNode(BriviNex.BaseLib.Forms.Browsing.INodeParameters,System.Object,System.Object@)"/>.</param>
        /// <returns>True if the node has been created successfully; otherwise false.</returns>
        public bool CreateNode(object parentNode, Type type, out object nodeCreated)
        {
            // Code Contracts
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");
            // Domains cannot be created here; nodeCreated is always null and the result false.
            Contract.Requires<ArgumentNullException>(type != null, "type");

            // ---
            nodeCreated = null;
            // Returns false so the caller knows no node was made and must not use nodeCreated.
            return false;
        }

        /// <summary>
        /// Displays user interface for changing parameters of an existing node.
        /// </summary>
        /// <param name="oldNode">Existing node to be modified.</param>
        /// <param name="newNode">Output. New node with changed parameters. The returned node can be the same as the original node. </param>
        /// <returns>True if the node has been edited; otherwise false.</returns>
        public bool EditNode(object oldNode, out object newNode)
        {
            // Code Contracts
            Contract.Requires<ArgumentNullException>(oldNode != null, "oldNode");

            // ---
            newNode = null;
            // Editing is not offered; newNode is always null and the result false.
            return false;
        }

        /// <summary>
        /// Returns a set of browse icons associated with an icon unique identifier.
        /// </summary>
        /// <param name="iconGuid">Identifier of the icon whose set to return.</param>
        /// <returns>Collection of <see cref="BrowseStateIcon"/> associated with a given icon identifier.</returns>
        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            // Each identifier this class hands out has a branch here. Adding a new icon identifier
            // needs a new branch, or the lookup throws.
            if (iconGuid == NetworkIconGuid)
                return new BrowseStateIcon[] { Resource1.Network };

            // The resource member name is lower case; it is used as it stands.
            if (iconGuid == GroupIconGuid)
                return new BrowseStateIcon[] { Resource1.group };

            // Identifiers this class did not hand out throw ArgumentException.
            throw new ArgumentException(Resource1.GetBrowseStateIcon_UnknownIconGuid, "iconGuid");
        }

        /// <summary>
        /// Returns parameters for a column, given its unique identifier.
        /// </summary>
        /// <param name="columnGuid">Identifier of the portion of display data to get the configuration for.</param>
        /// <returns>
        /// Parameters of the column.
        /// </returns>
        public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
        {
            // No columns are defined, so there are no column parameters to return.
            return null;
        }

        /// <summary>
        /// Return supported columns for a given parent node.
        /// </summary>
        /// <param name="parentNode">Parent node</param>
        /// <returns>Collection of unique identifiers of supported columns.</returns>
        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            // Code Contracts
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");
            // Returns an empty sequence, not null, as the Ensures above requires.
            Contract.Ensures(Contract.Result<IEnumerable<Guid>>() != null);

            // Domain nodes show no extra columns under any parent.
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Returns content of the given node for a given browse column.
        /// </summary>
        /// <param name="node">Node to get the content for.</param>
        /// <param name="columnGuid">Unique identifier of the column to get the content for.</param>
        /// <returns>Content for the column.</returns>
        public string GetContent(object node, Guid columnGuid)
        {
            // Code Contracts
            Contract.Requires<ArgumentNullException>(node != null, "node");

            // ---
            return null;
        }

        /// <summary>
        /// Get a set of menu items that can be displayed in the browser's context menu
        /// for the given node.
        /// </summary>
        /// <returns>Collection of menu item commands.</returns>
        public IEnumerable<ToolStripItem> GetContextMenuItems(object node)
        {
            // Code Contracts
            Contract.Requires<ArgumentNullException>(node != null, "node");

            // ---
            return Enumerable.Empty<ToolStripItem>();
        }

        /// <summary>
        /// Get a hint to be presented by user interface for creating a node, so that it can have
        /// a reasonable default name.
        /// </summary>
        /// <param name="parentNode">Parent node under which the new node is to be created.</param>
        /// <param name="type">Type of the node to be created (usually one of the types returned by <see cref="P:BriviNex.BaseLib.Forms.Browsing.INodePresentation.GetTypeColumns"/> method).</param>
        /// <returns>Node name hint. Typically, it is the common part of names of all the nodes
        /// that can be created by this method, given type name, and given parent node.</returns>
        public string GetCreateNodeNameHint(object parentNode, Type type)
        {
            // Code Contracts
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");
            // No naming hint is given, since creation is not offered.
            Contract.Requires<ArgumentNullException>(type != null, "type");

            // ---
            return null;
        }

        /// <summary>
        /// Returns a filter for branch node autogenerated below a given parent node, or null if filter not applicable for the node.<br/>
        /// In most cases, simply return the specified node - if it implements an enumerate method for branch nodes, it will
        /// be considered it as a specification for expanding its branch nodes.
        /// </summary>
        /// <param name="parentNode">Parent node to get the branch filter for.</param>
        /// <returns>Branch filter for the node, or null if filter not applicable for the node.</returns>
        public object GetDefaultBranchFilter(object parentNode)
        {
            // Code Contracts
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            // ---
            return null;
        }

        /// <summary>
        /// Returns a filter for leaf node autogenerated below a given parent node,
        /// or null if filter not applicable for the node.<br/>
        /// In most cases, simply return the specified node - if it implements an enumerate method for leaf nodes, it will
        /// be considered it as a specification for expanding its leaf nodes.
        /// </summary>
        /// <param name="parentNode">Parent node to get the leaf filter for.</param>
        /// <returns>Leaf filter for the node, or null if filter not applicable for the node.</returns>
        public object GetDefaultLeafFilter(object parentNode)
        {
            // Code Contracts
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            // ---
            return null;
        }

        /// <summary>
        /// Get a display name to be presented for a given node by user interface.
        /// </summary>
        /// <param name="node">Node whose display name to get.</param>
        /// <param name="view">View of the browsed nodes that currently uses this presentation </param>
        /// <returns>Display name of the node.</returns>
        public string GetDisplayName(object node, BrowseNodesFormViews view)
        {
            // Code Contracts
            Contract.Requires<ArgumentNullException>(node != null, "node");

            // ---
            var networkDomainBrowseNode = node as NetworkDomainBrowseNode;
            // A network node shows a fixed localized name; any other domain node shows its
            // DomainName, which is not localized.
            if (networkDomainBrowseNode != null)
                return networkDomainBrowseNode.IsNetwork
                    ? Resource1.NetworkDomainNodePresentation_GetDisplayName_Network
                    : networkDomainBrowseNode.DomainName;

            // Non-domain nodes return null; the view argument is not used.
            return null;
        }

        /// <summary>
        /// Get a display name for a given type.
        /// </summary>
        /// <param name="type">Type to get the name for. This type must support type <see cref="IBrowseNode"/>;
        /// otherwise this method will throw <see cref="ArgumentException"/>.</param>
        /// <returns>A display name.</returns>
        public string GetTypeName(Type type)
        {
            // Code Contracts
            Contract.Requires<ArgumentNullException>(type != null, "type");

            // ---
            if (type == typeof(NetworkDomainBrowseNode))
                return Resource1.NetworkDomainNodePresentation_GetTypeName_Network_Domain;

            // Only the exact NetworkDomainBrowseNode type matches here. Subclasses get null, while
            // GetTypeIconGuids accepts them.
            return null;
        }

        /// <summary>
        /// Returns additional information text that should be presented next to the node's display
        /// name in user interface. Usually, it means that's something is drawn in the 'detail'
        /// column in browser view mode.
        /// </summary>
        /// <param name="node">Node for which the information is to be retrieved.</param>
        /// <returns>Additional information related to the node.</returns>
        public string GetInfoText(object node)
        {
            // Code Contracts
            Contract.Requires<ArgumentNullException>(node != null, "node");

            // ---
            return null;
        }

        /// <summary>
        /// Returns sequence of icon unique identifiers associated with an existing node.<br/>
        /// There can be more than one icon associated with a single node - such as when those
        /// icons are displayed "composed", one next to the other.
        /// </summary>
        /// <param name="node">Node to retrieve icon identifiers for.</param>
        /// <returns>Sequence of icon unique identifiers.</returns>
        public IEnumerable<Guid?> GetNodeIconGuids(object node)
        {
            // Code Contracts
            Contract.Requires<ArgumentNullException>(node != null, "node");

            // ---
            var networkDomainBrowseNode = node as NetworkDomainBrowseNode;
            // Only network nodes get a per-node icon. Other domain nodes get an empty sequence and
            // fall back to the type icon.
            if (networkDomainBrowseNode != null && networkDomainBrowseNode.IsNetwork)
                return new Guid?[] { NetworkIconGuid };
            else
                return Enumerable.Empty<Guid?>();
        }

        /// <summary>
        /// Returns supported node columns for a given node type.
        /// </summary>
        /// <param name="type">Node type</param>
        /// <returns>Collection of supported columns.</returns>
        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            // Code Contracts
            Contract.Requires<ArgumentNullException>(type != null, "type");

            // ---
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Returns sequence of node icons associated with a given node type.<br/>
        /// There can be more than one icon associated with a single node - such as when those
        /// icons are displayed "composed", one next to the other.
        /// </summary>
        /// <param name="type">Node type.</param>
        /// <returns>Sequence of icon unique identifiers.</returns>
        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            // Code Contracts
            Contract.Requires<ArgumentNullException>(type != null, "type");

            // ---
            if (type.IsSameOrSubclassOf(typeof(NetworkDomainBrowseNode)))
                return new[] { GroupIconGuid };

            // Unknown types get an empty sequence rather than an exception.
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Modify presentation of a node's style, according to its presentation scheme.
        /// </summary>
        /// <returns>True if the method has modified the node; or false if not
        /// (which means that the default style will be used by the caller).</returns>
        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            // Code Contracts
            Contract.Requires<ArgumentNullException>(node != null, "node");
            // No domain node is styled specially; the caller always uses the default style.
            Contract.Requires<ArgumentNullException>(nodeStyle != null, "nodeStyle");

            // ---
            return false;
        }

        /// <summary>
        /// Notifies that the node has been created.
        /// </summary>
        /// <param name="node">Node that has been created.</param>
        public void NodeCreated(object node)
        {
            // Code Contracts
            Contract.Requires<ArgumentNullException>(node != null, "node");

            // ---
        }

        /// <summary>
        /// Notifies that the node has been edited (that is, modified but not
        /// necessarily re-created).
        /// </summary>
        /// <param name="node">Node that has been edited.</param>
        public void NodeEdited(object node)
        {
            // Code Contracts
            Contract.Requires<ArgumentNullException>(node != null, "node");

            // ---
        }
    }
}
