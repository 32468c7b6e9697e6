using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Represents the node presentation for the <see cref="EndpointBrowseNode"/>.
    /// </summary>
    [ComVisible(false)]
    [Tester(typeof(BriviNex.UnitTestLib.Testers.DefaultCtorTester))]
    [Tester(typeof(BriviNex.UnitTestLib.Testers.InvalidDataMemberTester))]
    public class EndpointNodePresentation : INodePresentation
    {
        /// <summary>
        /// The GUID used for the Endpoint icon.
        /// </summary>
        private static readonly Guid EndpointIconGuid = new Guid("{A6B0E8EE-1A34-42FD-A869-6F1695A0B94E}");

        /// <summary>
        /// The backing store for the <see cref="PresentationScheme"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull] private PresentationScheme _presentationScheme;

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EndpointNodePresentation()
        {
            // The setter rejects null, so the scheme is set here to keep the NotNull field valid
            // from construction on; derived classes should not expect to see a null scheme.
            PresentationScheme = new PresentationScheme();
            // Application names are shown by default; set this to false to show only the URL,
            // which then also gets the blue monospace style from ModifyNodeStyle.
            ShowApplicationName = true;
        }

        /// <summary>
        /// Reads the host at click time, not at menu-build time, so it uses whatever descriptor the
        /// node holds when the user clicks.
        /// </summary>
        private static void OnPingHostTestClick([NotNull] IEndpointBrowseNode endpointBrowseNode)
        {
            string targetHostName = endpointBrowseNode.EndpointDescriptor.Host;
            Utilities.PingTest(targetHostName, true);
        }

        /// <summary>
        /// Passes the descriptor's host and port unchanged; GetContextMenuItems only offers this
        /// item when the port is within 0 to 65535.
        /// </summary>
        private static void OnTcpConnectTestClick([NotNull] IEndpointBrowseNode endpointBrowseNode)
        {
            string targetHostName = endpointBrowseNode.EndpointDescriptor.Host;
            int port = endpointBrowseNode.EndpointDescriptor.Port;
            Utilities.TcpConnectTest(targetHostName, port, true);
        }

        /// <summary>
        /// Presentation scheme.
        /// </summary>
        [NotNull, InvalidValue(null, typeof(ArgumentNullException))]
        public PresentationScheme PresentationScheme
        {
            get { return _presentationScheme; }
            set
            {
                // Null is rejected here because GetInfoText passes the scheme to
                // EndpointBrowseNodeContent.GetRichText without a check of its own.
                Contract.Requires<ArgumentNullException>(value != null, "value");
                _presentationScheme = value;
            }
        }

        /// <summary>
        /// Show application name in Endpoint nodes.
        /// </summary>
        public bool ShowApplicationName { get; set; }

        /// <summary>
        /// Creates a new node of a specified type.
        /// </summary>
        /// <param name="parentNode">Parent node of the new node. Cannot be null.</param>
        /// <param name="type">Type of the new node. Cannot be null.</param>
        /// <param name="nodeCreated">[out] On success, receives the new node.</param>
        /// <returns>True if the method succeeded, false otherwise.</returns>
        public virtual bool CreateNode(object parentNode, Type type, out object nodeCreated)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");
            Contract.Requires<ArgumentNullException>(type != null, "type");

            // Creating nodes is not supported here: the out value is always null and the result
            // false, whatever the type.
            nodeCreated = null;
            return false;
        }

        /// <summary>
        /// Edits a node as a transaction; the original node is unchanged on failure.
        /// </summary>
        /// <param name="oldNode">The node to be edited. Cannot be null.</param>
        /// <param name="newNode">[out] On success, receives the new (edited) node.</param>
        /// <returns>True if the method succeeded, false otherwise.</returns>
        public virtual bool EditNode(object oldNode, out object newNode)
        {
            Contract.Requires<ArgumentNullException>(oldNode != null, "oldNode");

            // Editing is not supported here, so the old node stays as it is and no new node is
            // returned.
            newNode = null;
            return false;
        }

        /// <summary>
        /// Returns state-icon representation for the specified icon GUID.
        /// </summary>
        /// <param name="iconGuid">GUID of the icon to return.</param>
        public virtual IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            // Only the GUID listed by GetTypeIconGuids is known here; any other GUID throws
            // instead of returning an empty list, so the two methods must change together.
            if (iconGuid == EndpointIconGuid)
                return new BrowseStateIcon[] {Resource1.Wheel_turquoise};

            throw new ArgumentException(Resource1.EndpointNodePresentation_UnknownIconGuid, "iconGuid");
        }

        /// <summary>
        /// Returns information for the column identified by the specified GUID.
        /// </summary>
        /// <param name="columnGuid">GUID of the column to get information about.</param>
        public virtual BrowseColumnParameters GetColumnParameters(Guid columnGuid)
        {
            // No columns are given for any GUID, which matches the empty lists from
            // GetColumnsForParent and GetTypeColumns.
            return null;
        }

        /// <summary>
        /// Returns GUIDs of columns supported by browse node of specified node.
        /// </summary>
        /// <param name="parentNode">The parent node to query for. Cannot be null.</param>
        public virtual IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Gets content for the specified node and column.
        /// </summary>
        /// <param name="node">The node to get content of. Cannot be null.</param>
        /// <param name="columnGuid">The GUID of the column to get the content of.</param>
        public virtual string GetContent(object node, Guid columnGuid)
        {
            Contract.Requires<ArgumentNullException>(node != null, "node");

            return null;
        }

        /// <summary>
        /// Returns context menu items specific for the node.
        /// </summary>
        /// <param name="node">The node to return the context menu items for. Cannot be null.</param>
        public virtual IEnumerable<ToolStripItem> GetContextMenuItems(object node)
        {
            Contract.Requires<ArgumentNullException>(node != null, "node");

            List<ToolStripItem> toolStripItems = new List<ToolStripItem>();

            // Nodes of any other type get an empty list, not null, so callers can always enumerate
            // the result.
            EndpointBrowseNode endpointBrowseNode = node as EndpointBrowseNode;
            if (endpointBrowseNode != null)
            {
                // Ping Host, if the node has a non-empty host name
                if (!string.IsNullOrEmpty(endpointBrowseNode.EndpointDescriptor.Host))
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(Resource1.PingHostTestMenuItemText,
                        null, (sender, args) => OnPingHostTestClick(endpointBrowseNode));
                    toolStripItems.Add(item);
                }

                // TCP Connect (Port) Test, if the node has a host name and a valid port number
                if ((endpointBrowseNode.EndpointDescriptor.Host != null) &&
                    (0 <= endpointBrowseNode.EndpointDescriptor.Port) &&
                    (endpointBrowseNode.EndpointDescriptor.Port <= 65535))
                {
                    // The lambda captures endpointBrowseNode, so each menu item stays tied to the
                    // node it was built for.
                    ToolStripMenuItem item = new ToolStripMenuItem(Resource1.EndpointNodePresentation_TcpConnectTestMenuItemText,
                        null, (sender, args) => OnTcpConnectTestClick(endpointBrowseNode));
                    toolStripItems.Add(item);
                }
            }

            return toolStripItems;
        }

        /// <summary>
        /// Called before a new node is created, to obtain name of the new node (such as file name) to be suggested to the user.
        /// </summary>
        /// <param name="parentNode">Parent node of the new node. Cannot be null.</param>
        /// <param name="type">Type of the new node. Cannot be null.</param>
        public virtual string GetCreateNodeNameHint(object parentNode, Type type)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");
            Contract.Requires<ArgumentNullException>(type != null, "type");

            // The check is for the exact type, unlike GetTypeName and GetTypeIconGuids, so a
            // subclass of EndpointBrowseNode gets no hint here.
            return type == typeof(EndpointBrowseNode)
                ? "Enter the endpoint URL, i.e. the network address that the Client wishes to use to access the Server."
                : null;
        }

        /// <summary>
        /// Returns default branch filter for the specified parent node.
        /// </summary>
        /// <param name="parentNode">The parent node for which the branch filter is needed. Cannot be null.</param>
        /// <returns>Default filter to be used for branch operations performed on the parent node.</returns>
        public virtual object GetDefaultBranchFilter(object parentNode)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            return null;
        }

        /// <summary>
        /// Returns default leaf filter for the specified parent node.
        /// </summary>
        /// <param name="parentNode">The parent node for which the leaf filter is needed. Cannot be null.</param>
        /// <returns>Default filter to be used for leaf operations performed on the parent node.</returns>
        public virtual object GetDefaultLeafFilter(object parentNode)
        {
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            return null;
        }

        /// <summary>
        /// Returns display name of a node.
        /// </summary>
        /// <param name="node">The node for which the display name is to be returned. Cannot be null.</param>
        /// <param name="view">The desired view type.</param>
        public virtual string GetDisplayName(object node, BrowseNodesFormViews view)
        {
            Contract.Requires<ArgumentNullException>(node != null, "node");

            EndpointBrowseNode endpointBrowseNode = node as EndpointBrowseNode;
            if (endpointBrowseNode != null)
            {
                string urlString = endpointBrowseNode.EndpointDescriptor.UrlString;

                // The default view always shows the bare URL, whatever ShowApplicationName is set
                // to.
                if (view == default(BrowseNodesFormViews))
                    return urlString;

                // A null application name falls back to the bare URL, but an empty one is still
                // formatted in. ModifyNodeStyle uses the same condition, so text and style stay in
                // step.
                if (ShowApplicationName && (endpointBrowseNode.ApplicationName != null))
                {
                    return string.Format(CultureInfo.CurrentCulture,
                        Resource1.EndpointNodePresentation_EndpointWithDescriptionFormat,
                        urlString, endpointBrowseNode.ApplicationName);
                }
                else
                {
                    return urlString;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns name of a node type.
        /// </summary>
        /// <param name="type">The type for which the name is to be returned. Cannot be null.</param>
        public virtual string GetTypeName(Type type)
        {
            Contract.Requires<ArgumentNullException>(type != null, "type");

            // IsSameOrSubclassOf makes subclasses of EndpointBrowseNode share the same type name.
            return type.IsSameOrSubclassOf(typeof(EndpointBrowseNode)) ?
                Resource1.EndpointNodePresentation_GetTypeName_Endpoint :
                null;
        }

        /// <summary>
        /// Returns a textual informative description about a node.
        /// </summary>
        /// <param name="node">The node for which the informative description is required. Cannot be null.</param>
        public virtual string GetInfoText(object node)
        {
            Contract.Requires<ArgumentNullException>(node != null, "node");

            EndpointBrowseNode endpointBrowseNode = node as EndpointBrowseNode;
            return endpointBrowseNode != null ?
                EndpointBrowseNodeContent.GetRichText(endpointBrowseNode, PresentationScheme) :
                null;
        }

        /// <summary>
        /// Returns an array of GUIDs of icons used for the specified node.
        /// </summary>
        /// <param name="node">The node to return the icons for. Cannot be null.</param>
        public virtual IEnumerable<Guid?> GetNodeIconGuids(object node)
        {
            Contract.Requires<ArgumentNullException>(node != null, "node");

            return Enumerable.Empty<Guid?>();
        }

        /// <summary>
        /// Returns GUIDs of columns supported by nodes of specified type.
        /// </summary>
        /// <param name="type">The type to query for. Cannot be null.</param>
        public virtual IEnumerable<Guid> GetTypeColumns(Type type)
        {
            Contract.Requires<ArgumentNullException>(type != null, "type");

            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Returns array of GUIDs of icons used for the specified node type.
        /// </summary>
        /// <param name="type">The type to return the icons for. Cannot be null.</param>
        public virtual IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            Contract.Requires<ArgumentNullException>(type != null, "type");

            // This list must name only GUIDs that GetBrowseStateIcons accepts, since any other
            // GUID makes it throw.
            return type.IsSameOrSubclassOf(typeof(EndpointBrowseNode)) ?
                new Guid[] {EndpointIconGuid} :
                Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Modifies node icon states and style.
        /// </summary>
        /// <param name="node">The node whose style is to be modified. Cannot be null.</param>
        /// <param name="nodeStates">The states of the node and its icons.</param>
        /// <param name="nodeStyle">Style structure to be modified. On entry, receives the current style of the node.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public virtual bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            Contract.Requires<ArgumentNullException>(node != null, "node");
            // The style object is changed in place; nodeStyle.Font must be non-null, because its
            // size is read below.
            Contract.Requires<ArgumentNullException>(nodeStyle != null, "nodeStyle");

            EndpointBrowseNode endpointBrowseNode = node as EndpointBrowseNode;
            if (endpointBrowseNode != null)
            {
                // When no application name is shown, the URL is displayed in a blue monospace font
                if (!ShowApplicationName || endpointBrowseNode.ApplicationName == null)
                {
                    nodeStyle.ForeColor = Color.Blue;
                    // A new Font is built each time the style is applied; only the family changes,
                    // and the current size is kept.
                    nodeStyle.Font = new Font(FontFamily.GenericMonospace, nodeStyle.Font.Size);
                    return true;
                }
            }

            // False means the style was left unchanged, both for other node types and for nodes
            // that show an application name.
            return false;
        }

        /// <summary>
        /// Called when a new node has been created and then successfully added to the Browse node structure.
        /// </summary>
        /// <param name="node">The node that was created. Cannot be null.</param>
        public virtual void NodeCreated(object node)
        {
            Contract.Requires<ArgumentNullException>(node != null, "node");
        }

        /// <summary>
        /// Called when an existing node has been edited and successfully replaced into of the Browse node structure.
        /// </summary>
        /// <param name="node">The node that was edited. Cannot be null.</param>
        public virtual void NodeEdited(object node)
        {
            Contract.Requires<ArgumentNullException>(node != null, "node");
        }
    }
}
