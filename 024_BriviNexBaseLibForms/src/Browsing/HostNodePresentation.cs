using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Presentation for host browse nodes.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class HostNodePresentation : INodePresentation
    {
        /// <summary>
        /// Never null: the constructor assigns a new scheme and the property setter rejects null,
        /// so GetInfoText can pass it on without a check.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PresentationScheme _presentationScheme;

        /// <summary>
        /// Constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public HostNodePresentation()
        {
            // Code Contracts
            Contract.Ensures(this._presentationScheme != null);

            // Default values
            PresentationScheme = new PresentationScheme();
        }

#pragma warning disable 1591 // disable "Missing XML comment for publicly visible type or member"

        /// <summary>
        /// Links GetTypeIconGuids to GetBrowseStateIcons; both must use this same value, or the
        /// host icon lookup throws ArgumentException.
        /// </summary>
        private static readonly Guid HostIconGuid = new Guid("{42CD547F-F9C2-490F-B806-061F80A41EE5}");

        /// <summary>
        /// Foreground colour that ModifyNodeStyle applies to special nodes, the any host and the
        /// local host.
        /// </summary>
        public static Color SpecialNodeColor
        {
            // A new property read each time, so a caller cannot change the colour for other users.
            get { return Color.Maroon; }
        }

        /// <summary>
        /// Runs when the ping menu item is clicked. The node is captured by the menu item's lambda,
        /// so it pings the host the menu was built for.
        /// </summary>
        private static void OnPingHostTestClick([NotNull] HostBrowseNode hostBrowseNode)
        {
            // Code Contracts
            Debug.Assert(hostBrowseNode != null);

            // ---
            var hostName = hostBrowseNode.HostName;
            // The host name is passed as is. GetContextMenuItems only adds this item when the name
            // is not null or empty and the node is not the any host.
            Utilities.PingTest(hostName, true);
        }

#pragma warning restore 1591 // enable "Missing XML comment for publicly visible type or member"

        /// <summary>
        /// Presentation scheme for use by methods of this class.
        /// </summary>
        [InvalidValueAttribute(null, typeof(ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme
        {
            // The backing field is never null, so this getter returns a usable scheme without a
            // check.
            get { return _presentationScheme; }
            // Null throws ArgumentNullException, which keeps the field non-null as the constructor
            // set it.
            set
            {
                // Code Contracts
                Contract.Requires<ArgumentNullException>(value != null, "value");

                // ---
                this._presentationScheme = value;
            }
        }

        /// <summary>
        /// Returns the display name component of the given host browse node.
        /// </summary>
        [NotNull]
        [LocalizationRequired(true)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected virtual string GetDisplayName([NotNull] HostBrowseNode hostBrowseNode)
        {
            // Code Contracts
            Contract.Requires<ArgumentNullException>(hostBrowseNode != null, "hostBrowseNode");
            // The any host check runs first, so a node that is both any and local shows the any
            // host name.
            Contract.Ensures(Contract.Result<string>() != null);

            // ---

            if (hostBrowseNode.IsAny)
                return Resource1.HostNodePresentation_GetDisplayName_AnyHost;

            // A local node shows the localized local name instead of its host name.
            if (hostBrowseNode.IsLocal)
                return Resource1.HostNodePresentation_GetDisplayName_Local;

            // A plain host shows its HostName unchanged; it is not localized.
            return hostBrowseNode.HostName;
        }

        /// <summary>
        /// Returns whether the host node is a special node with a special meaning
        /// and a special color connected to this meaning.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected virtual bool IsSpecialNode([NotNull] HostBrowseNode hostBrowseNode)
        {
            // Code Contracts
            Contract.Requires<ArgumentNullException>(hostBrowseNode != null, "hostBrowseNode");

            // ---
            return hostBrowseNode.IsAny || hostBrowseNode.IsLocal;
        }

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
            // Creating hosts is not offered from this presentation; nodeCreated is always null and
            // the result always false.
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
            // Editing is not offered either; newNode is always null and the result false.
            return false;
        }

        /// <summary>
        /// Returns a set of browse icons associated with an icon unique identifier.
        /// </summary>
        /// <param name="iconGuid">Identifier of the icon whose set to return.</param>
        /// <returns>Collection of <see cref="BrowseStateIcon"/> associated with a given icon identifier.</returns>
        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            // Only the host icon identifier is known here. Any other identifier throws rather than
            // returning an empty set.
            if (iconGuid == HostIconGuid)
                return new BrowseStateIcon[] { Resource1.Host };

            // Callers must only ask for identifiers this class handed out through
            // GetTypeIconGuids.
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
        [NotNull]
        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            // Code Contracts
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");
            // Returns an empty sequence rather than null, to keep the non-null promise made above.
            Contract.Ensures(Contract.Result<IEnumerable<Guid>>() != null);

            // Host nodes show no extra columns under any parent.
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
        [NotNull]
        public IEnumerable<ToolStripItem> GetContextMenuItems(object node)
        {
            // Code Contracts
            Contract.Requires<ArgumentNullException>(node != null, "node");

            // ---

            var result = new List<ToolStripItem>();
            // Nodes of other types get an empty menu, not null.
            var hostBrowseNode = node as HostBrowseNode;
            // The any host has no real address, and an empty name gives nothing to ping, so
            // neither gets the item. The local host does get it.
            if (hostBrowseNode != null && !hostBrowseNode.IsAny && !String.IsNullOrEmpty(hostBrowseNode.HostName))
            {
                // No image is set. The click handler captures this node, so each menu built binds
                // its own host.
                var pingTestMenuItem = new ToolStripMenuItem(Resource1.PingHostTestMenuItemText,
                    null, (sender, args) => OnPingHostTestClick(hostBrowseNode));
                // At most one item is ever added, so the list has zero or one entries.
                result.Add(pingTestMenuItem);
            }
            // A new list is built on every call, so the caller can keep the items it gets.
            return result;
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
            // The hint text is fixed English, not taken from Resource1, unlike the other
            // user-visible strings here.
            Contract.Requires<ArgumentNullException>(type != null, "type");

            // ---

            if (type == typeof(HostBrowseNode))
                return "Enter name of the host (computer). A fully-qualified domain name (FQDN) or IP address can be used as well.";

            // Other types get no hint; null means the caller shows none.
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
            var hostBrowseNode = node as HostBrowseNode;
            // Calls the virtual overload, so a subclass can change host naming in one place.
            if (hostBrowseNode != null)
                return GetDisplayName(hostBrowseNode);

            // Non-host nodes return null; the view argument is not used.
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

            if (type == typeof(HostBrowseNode))
                return Resource1.HostNodePresentation_GetTypeName_Host;

            // Only the exact HostBrowseNode type matches here. Subclasses get null, while
            // GetTypeIconGuids does accept subclasses.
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
            var hostBrowseNode = node as HostBrowseNode;
            // The rich text uses the current PresentationScheme, so replacing the scheme changes
            // the output of later calls.
            if (hostBrowseNode != null)
            {
                // HostBrowseNode - rich text
                return HostBrowseNodeContent.GetRichText(hostBrowseNode, PresentationScheme);
            }

            // Non-host nodes get no info text.
            return null;
        }

        /// <summary>
        /// Returns sequence of icon unique identifiers associated with an existing node.<br/>
        /// There can be more than one icon associated with a single node - such as when those
        /// icons are displayed "composed", one next to the other.
        /// </summary>
        /// <param name="node">Node to retrieve icon identifiers for.</param>
        /// <returns>Sequence of icon unique identifiers.</returns>
        [NotNull]
        public IEnumerable<Guid?> GetNodeIconGuids(object node)
        {
            // Code Contracts
            Contract.Requires<ArgumentNullException>(node != null, "node");
            // The per-node set is always empty; host icons come only from GetTypeIconGuids.
            Contract.Ensures(Contract.Result<IEnumerable<Guid?>>() != null);

            // Returns an empty sequence, not null, as the Ensures above requires.
            return Enumerable.Empty<Guid?>();
        }

        /// <summary>
        /// Returns supported node columns for a given node type.
        /// </summary>
        /// <param name="type">Node type</param>
        /// <returns>Collection of supported columns.</returns>
        [NotNull]
        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            // Code Contracts
            Contract.Requires<ArgumentNullException>(type != null, "type");
            // Returns an empty sequence, not null, as the Ensures above requires.
            Contract.Ensures(Contract.Result<IEnumerable<Guid>>() != null);

            // No columns are supported for any type.
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Returns sequence of node icons associated with a given node type.<br/>
        /// There can be more than one icon associated with a single node - such as when those
        /// icons are displayed "composed", one next to the other.
        /// </summary>
        /// <param name="type">Node type.</param>
        /// <returns>Sequence of icon unique identifiers.</returns>
        [NotNull]
        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            // Code Contracts
            Contract.Requires<ArgumentNullException>(type != null, "type");
            // Returns an empty sequence, not null, as the Ensures above requires.
            Contract.Ensures(Contract.Result<IEnumerable<Guid>>() != null);

            // Subclasses of HostBrowseNode also get the host icon, unlike in GetTypeName.
            if (type.IsSameOrSubclassOf(typeof(HostBrowseNode)))
                return new[] { HostIconGuid };

            // Unknown types get an empty sequence rather than an exception.
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Modify presentation of a node's style, according to its presentation scheme.
        /// </summary>
        /// <returns>True if the method has modified the node; or false if not
        /// (which means that the default style will be used by the caller).</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            // Code Contracts
            Contract.Requires<ArgumentNullException>(node != null, "node");
            // nodeStates is not read; the style depends only on whether the node is special.
            Contract.Requires<ArgumentNullException>(nodeStyle != null, "nodeStyle");

            // ---
            var hostBrowseNode = node as HostBrowseNode;
            // Nodes of other types keep the default style.
            if (hostBrowseNode != null)
            {
                // Goes through the virtual IsSpecialNode, so a subclass decides which hosts get
                // highlighted.
                if (IsSpecialNode(hostBrowseNode))
                {
                    // Only ForeColor is changed; the caller's other style settings are kept.
                    nodeStyle.ForeColor = SpecialNodeColor;
                    // True tells the caller that the style was changed.
                    return true;
                }
            }
            // False means the caller should use the default style.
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
