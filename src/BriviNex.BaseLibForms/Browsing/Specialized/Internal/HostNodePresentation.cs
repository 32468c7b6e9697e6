using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Net.NetworkInformation;
using BriviNex.BaseLib.Testing;
using System.Drawing;
using System.Linq;
using System.Security.Permissions;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{
    /// <summary>
    /// Presentation object for <see cref="HostBrowseNode"/>.
    /// </summary>
    /// <seealso cref="INodePresentation"/>
    [System.Runtime.InteropServices.ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public partial class HostNodePresentation<THostBrowseNode> : INodePresentation
        where THostBrowseNode : HostBrowseNode
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public HostNodePresentation()
            : base()
        {
            // Set here so the [NotNull] field holds a scheme from construction on; the setter
            // never lets it go back to null.
            this.PresentationScheme = new PresentationScheme();
        }
        #region Private Fields

        /// <summary>
        /// Default icon identity for host nodes. GetIconGuid returns it, but GetIconGuidLegend
        /// compares against this field directly, so a subclass that overrides GetIconGuid must also
        /// override GetIconGuidLegend to get a legend entry for its own GUID.
        /// </summary>
        private static readonly System.Guid HostIconGuid = new System.Guid("{42CD547F-F9C2-490F-B806-061F80A41EE5}");

        #endregion Private Fields

        #region Private Methods

        /// <summary>
        /// Runs the ping test against the node's host name. It does nothing when the host's service
        /// provider has no IInteractionProvider registered.
        /// </summary>
        private static void OnPingHostTestClick([NotNull] HostBrowseNode hostBrowseNode, [NotNull] IBrowsePresentationHost browsePresentationHost)
        {
            // GetService<T> returns null rather than throwing when the service is not registered,
            // hence the check below.
            var interactionProvider = browsePresentationHost.ServiceProvider.GetService<IInteractionProvider>();
            if (interactionProvider == null)
                return;
            var serverName = hostBrowseNode.HostName;
            PingUtilities.PingTest(interactionProvider, browsePresentationHost.ServiceProvider, serverName, true);
        }

        #endregion Private Methods

        #region Private Fields

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private PresentationScheme _presentationScheme;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Gets or sets the color scheme.
        /// </summary>
        /// <value>
        /// The color scheme.
        /// </value>
        [NotNull, InvalidValue((string)null, typeof(System.ArgumentNullException))]
        public PresentationScheme PresentationScheme
        {
            get { return _presentationScheme; }
            set
            {
                // The InvalidValue attribute declares that null must raise ArgumentNullException;
                // this check is what rejects it and keeps the field non-null.
                Always.RequiresNotNull(value, "value");
                _presentationScheme = value;
            }
        }

        #endregion Public Properties

        #region INodePresentationMembers
        #region Public Properties

        /// <summary>
        /// Gets the special node color.
        /// </summary>
        /// <remarks>
        /// If the node does not have a <see cref="ISpecialNode"/> interface, this property is not used.
        /// </remarks>
        public Color SpecialNodeColor
        {
            // Applies only to nodes IsSpecialNode reports as special, which are "Any" and local
            // hosts.
            get { return Color.Maroon; }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Creates a new child node, using data provided.
        /// </summary>
        /// <param name="parentNode">Parent node to which this new node would present itself as a child.</param>
        /// <param name="type">Type code of the node to create.</param>
        /// <param name="creationInfo">Creation information to use.</param>
        /// <param name="browsePresentationHost">Browse presentation host to use.</param>
        /// <param name="nodeCreated">The node created. If the creation was not successful, <c>null</c> is returned.</param>
        /// <param name="shouldAutoExpand"><c>true</c> if the node should be automatically expanded at creation.</param>
        /// <returns>
        /// <c>true</c> if creation of a new child node was successful; <c>false</c> otherwise.
        /// </returns>
        public bool CreateNode(object parentNode, System.Type type, object creationInfo,
            IBrowsePresentationHost browsePresentationHost, out object nodeCreated, out bool shouldAutoExpand)
        {
            Always.RequiresNotNull(parentNode, "parentNode");
            Always.RequiresNotNull(type, "type");
            Always.RequiresNotNull(browsePresentationHost, "browsePresentationHost");
            // The out values are set before returning false so callers always get null and false.
            // This presentation never creates nodes.
            nodeCreated = null;
            shouldAutoExpand = false;
            return false;
        }

        /// <summary>
        /// Edits the node.
        /// </summary>
        /// <param name="oldNodePath">The old node path.</param>
        /// <param name="browsePresentationHost">The browse presentation host.</param>
        /// <param name="newNode">The new node.</param>
        /// <returns><c>true</c> if the node specified was edited, <c>false</c> if not.</returns>
        public bool EditNode(System.Collections.Generic.IEnumerable<object> oldNodePath,
            IBrowsePresentationHost browsePresentationHost, out object newNode)
        {
            Always.RequiresNotNull(oldNodePath, "oldNodePath");
            // A non-list path is copied to a list once before checking. A null element anywhere in
            // the path fails the precondition.
            Always.Requires(Check.ForAll(oldNodePath as System.Collections.Generic.IList<object> ?? oldNodePath.ToList(), o => o != null), "oldNodePath");
            Always.RequiresNotNull(browsePresentationHost, "browsePresentationHost");
            newNode = null;
            return false;
        }

        /// <summary>
        /// Returns a collection - array actually - of icons as defined by the <see cref="INodePresentation"/> for
        /// different display states - checked, partially checked, etc.
        /// </summary>
        /// <param name="iconGuid">The icon guid.</param>
        public System.Collections.Generic.IEnumerable<BrowseStateIcon> GetBrowseStateIcons(System.Guid iconGuid)
        {
            // Only the GUID from GetIconGuid is recognized, so callers must pass GUIDs obtained
            // from GetTypeIconGuids. The single-entry list gives one icon for every display state.
            if (iconGuid == GetIconGuid())
                return new System.Collections.Generic.List<BrowseStateIcon>()
                {
                    GetIcon()
                };
            // Any other GUID is treated as a caller error rather than answered with an empty list.
            throw new System.ArgumentException(Resource1.GetBrowseStateIcon_UnknownIconGuid, "iconGuid")
                .SetErrorId("BriviNex.{608CD925}");
        }

        /// <summary>
        /// Returns a column parameter object.
        /// </summary>
        /// <param name="columnGuid">The column unique identifier (GUID).</param>
        public BrowseColumnParameters GetColumnParameters(System.Guid columnGuid)
        {
            // No columns are supported, which is consistent with the empty column lists from
            // GetColumnsForParent and GetTypeColumns.
            return null;
        }

        /// <summary>
        /// Returns a collection - array actually - of <see cref="System.Guid"/> objects that identify individual columns that represent
        /// descendants of the specified parent node (such as HasPendingChanges, IsReadOnly, HasErrors, etc.).
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        public System.Collections.Generic.IEnumerable<System.Guid> GetColumnsForParent(object parentNode)
        {
            Always.RequiresNotNull(parentNode, "parentNode");
            // ReSharper disable once ReturnTypeCanBeEnumerable.Local
            return new System.Guid[] { };
        }

        /// <summary>
        /// Returns hint for creating node name. If not supported, will return <c>null</c>.
        /// </summary>
        /// <param name="parentNode">Parent node, to which the new node will be a child.</param>
        /// <param name="type">Type of the node to be created.</param>
        /// <returns>
        /// The hint, or <c>null</c>.
        /// </returns>
        public string GetCreateNodeNameHint(object parentNode, System.Type type)
        {
            Always.RequiresNotNull(parentNode, "parentNode");
            Always.RequiresNotNull(type, "type");
            // The match is against the type argument, so for HostNodePresentation<T> with T
            // derived from HostBrowseNode, a plain HostBrowseNode type gets no hint (null).
            return type.IsSameOrSubclassOf(typeof(THostBrowseNode))
                ? "Enter name of the host (computer). A fully-qualified domain name (FQDN) or IP address can be used as well."
                : null;
        }

        /// <summary>
        /// Returns a data object for given nodes.
        /// </summary>
        /// <param name="nodePaths">The node paths.</param>
        /// <param name="view">The view.</param>
        /// <param name="dataObject">The data object.</param>
        /// <returns>
        ///   <c>true</c> if the dataObject was created, <c>false</c> otherwise.
        /// </returns>
        public bool GetDataObject(System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<object>> nodePaths,
            BrowseNodesFormViews view, out System.Windows.Forms.IDataObject dataObject)
        {
            Always.RequiresNotNull(nodePaths, "nodePaths");
            dataObject = null;
            return false;
        }

        /// <summary>
        /// Returns default branch filter.
        /// </summary>
        /// <param name="parentNode">Parent branch node for which the filter should be returned.</param>
        public object GetDefaultBranchFilter(object parentNode)
        {
            Always.RequiresNotNull(parentNode, "parentNode");
            return null;
        }

        /// <summary>
        /// Returns default leaf filter.
        /// </summary>
        /// <param name="parentNode">Parent branch node for which the filter should be returned.</param>
        public object GetDefaultLeafFilter(object parentNode)
        {
            Always.RequiresNotNull(parentNode, "parentNode");
            return null;
        }

        /// <summary>
        /// Returns a tuple of strings (with possible <c>null</c> values) - Category, Name, Description - for the requested icon guid.
        /// </summary>
        /// <param name="iconGuid">The icon guid.</param>
        /// <param name="category">(When returning <c>true</c>) Category to display in the legend UI.</param>
        /// <param name="displayName">(When returning <c>true</c>) Display name to display in the legend UI.</param>
        /// <param name="description">(When returning <c>true</c>) Description to display in the legend UI.</param>
        /// <returns>
        /// <c>True</c> if the information for the specified GUID was returned; <c>false</c> otherwise.
        /// </returns>
        public virtual bool GetIconGuidLegend(System.Guid iconGuid, out string category, out string displayName, out string description)
        {
            // Recognizes only HostIconGuid. On success the description is an empty string, not
            // null; on failure all three outputs are null.
            string name = null;
            if (iconGuid == HostIconGuid)
            {
                name = "Host";
            }
            if (name != null)
            {
                category = "Networking";
                displayName = name;
                description = "";
                return true;
            }
            category = null;
            displayName = null;
            description = null;
            return false;
        }

        /// <summary>
        /// Returns component for primary editing, if the type is supported.
        /// </summary>
        /// <param name="parentNodePath">The parent node path.</param>
        /// <param name="node">The node.</param>
        /// <param name="type">Given type. Can represent either existing node, or a node being created.</param>
        /// <param name="view">The view.</param>
        /// <param name="text">The text.</param>
        /// <param name="selectionStart">The selection start.</param>
        /// <param name="selectionLength">Length of the selection.</param>
        /// <param name="font">The font.</param>
        public bool GetTextForEditing(System.Collections.Generic.IEnumerable<object> parentNodePath,
            object node, System.Type type, BrowseNodesFormViews view,
            ref string text, ref int selectionStart, ref int selectionLength, ref System.Drawing.Font font)
        {
            Always.RequiresNotNull(parentNodePath, "parentNodePath");
            Always.Requires(Check.ForAll(parentNodePath as System.Collections.Generic.IList<object> ?? parentNodePath.ToList(), o => o != null), "parentNodePath");
            Always.RequiresNotNull(type, "type");
            // Inline editing text is never supplied, and the ref arguments are left as passed in.
            return false;
        }

        /// <summary>
        /// Returns the type name for a specified type.
        /// </summary>
        /// <param name="type">Type to get the type name for.</param>
        public virtual string GetTypeName(System.Type type)
        {
            Always.RequiresNotNull(type, "type");
            // Same matching rule as the hint: only THostBrowseNode and its subclasses get a name;
            // other types get null.
            return type.IsSameOrSubclassOf(typeof(THostBrowseNode))
                ? Resource1.HostNodePresentation_GetTypeName_Host
                : null;
        }

        /// <summary>
        /// Returns a collection - array actually - of icon GUIDs that should be displayed for the node.
        /// (Only used when the node does not provide the information.)
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="isManual">If set to <c>true</c>, the call comes from a manual retrieval; if <c>false</c> than it is an automatic retrieval.</param>
        public System.Collections.Generic.IEnumerable<System.Guid?> GetNodeIconGuids(object node, bool isManual)
        {
            Always.RequiresNotNull(node, "node");
            // No per-node icons are given; host icons come from GetTypeIconGuids for the node's
            // type.
            return new System.Guid?[] { };
        }

        /// <summary>
        /// Returns a collection - array actually - of <see cref="System.Guid"/> objects that identify individual columns that are supported
        /// by a node of a given type type code (such as HasPendingChanges, IsReadOnly, HasErrors, etc.).
        /// </summary>
        /// <param name="type">The type to get the information for.</param>
        public System.Collections.Generic.IEnumerable<System.Guid> GetTypeColumns(System.Type type)
        {
            Always.RequiresNotNull(type, "type");
            // ReSharper disable once ReturnTypeCanBeEnumerable.Local
            return new System.Guid[] { };
        }

        /// <summary>
        /// Returns icon guids for a given node type.
        /// </summary>
        /// <param name="type">Type to return icons for.</param>
        public System.Collections.Generic.IEnumerable<System.Guid> GetTypeIconGuids(System.Type type)
        {
            Always.RequiresNotNull(type, "type");
            // Goes through GetIconGuid so that an override changes both this list and the GUID
            // GetBrowseStateIcons accepts.
            return type.IsSameOrSubclassOf(typeof(THostBrowseNode))
                ? new[] { GetIconGuid() }
                : new System.Guid[] { };
        }

        /// <summary>
        /// Called after a node has been created.
        /// </summary>
        /// <param name="node">The node.</param>
        public void NodeCreated(object node)
        {
            Always.RequiresNotNull(node, "node");
        }

        /// <summary>
        /// Called after a node has been edited.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="oldNodePath">The old node path.</param>
        /// <param name="browsePresentationHost">The browse presentation host that hosts the form.</param>
        public void NodeEdited(object node, System.Collections.Generic.IEnumerable<object> oldNodePath,
            IBrowsePresentationHost browsePresentationHost)
        {
            Always.RequiresNotNull(node, "node");
            Always.RequiresNotNull(oldNodePath, "oldNodePath");
            Always.Requires(Check.ForAll(oldNodePath as System.Collections.Generic.IList<object> ?? oldNodePath.ToList(), o => o != null), "oldNodePath");
            Always.RequiresNotNull(browsePresentationHost, "browsePresentationHost");
        }

        /// <summary>
        /// Returns <c>true</c> if the node should be expanded automatically.
        /// </summary>
        /// <param name="nodePath">Path to the node</param>
        public bool ShouldAutoExpand(System.Collections.Generic.IEnumerable<object> nodePath)
        {
            Always.RequiresNotNull(nodePath, "nodePath");
            Always.Requires(Check.ForAll(nodePath as System.Collections.Generic.IList<object> ?? nodePath.ToList(), o => o != null), "nodePath");
            return false;
        }

        #endregion Public Methods
        #endregion INodePresentationMembers

        #region Protected Methods

        [NotNull]
        protected virtual HostBrowseNodeContent GetContent([NotNull] THostBrowseNode hostBrowseNode)
        {
            Always.RequiresNotNull(hostBrowseNode, "hostBrowseNode");
            // Builds a new content object on each call.
            return new HostBrowseNodeContent(hostBrowseNode, null);
        }

        /// <summary>
        /// Returns a text to display for this node node.
        /// </summary>
        [NotNull, LocalizationRequiredAttribute]
        protected virtual string GetDisplayName([NotNull] THostBrowseNode hostBrowseNode)
        {
            Always.RequiresNotNull(hostBrowseNode, "hostBrowseNode");
            // If this node is "Any" node...
            if (hostBrowseNode.IsAny)
                return Resource1.HostNodePresentation_GetDisplayName_AnyHost;
            // Reached only for nodes that are not "Any", so a node flagged both Any and Local
            // shows the "Any" text. For local nodes, the comparison with "localhost" is ordinal
            // and case-sensitive: "localhost" gets the default text, while "LocalHost" or "PC01"
            // is formatted into the other local-host text.
            var hostName = hostBrowseNode.HostName;
            // If this is the "local host" node, show a different thing...
            if (hostBrowseNode.IsLocal)
                return (hostName == "localhost")
                ? Resource1.HostNodePresentation_GetDisplayName_LocalHost_Default
                : System.String.Format(System.Globalization.CultureInfo.CurrentCulture,
                    Resource1.HostNodePresentation_GetDisplayName_LocalHost_Other, hostName);
            // Show the host name for a real host.
            return hostName;
        }

        [NotNull]
        protected virtual System.Drawing.Icon GetIcon()
        {
            // One icon serves every display state, as the single-entry list in GetBrowseStateIcons
            // shows.
            return Resource1.Host;
        }

        protected virtual System.Guid GetIconGuid()
        {
            return HostIconGuid;
        }

        /// <summary>
        /// Returns a tool tip text to display for a node.
        /// </summary>
        [NotNull, LocalizationRequiredAttribute]
        protected virtual string GetTooltipText([NotNull] THostBrowseNode hostBrowseNode)
        {
            Always.RequiresNotNull(hostBrowseNode, "hostBrowseNode");
            // "Any" is tested before "Local", as in GetDisplayName, so the tooltip and display
            // name agree for a node flagged both ways.
            if (hostBrowseNode.IsAny)
                return Resource1.HostNodePresentation_GetContent_Tooltip_Any;
            return hostBrowseNode.IsLocal
                ? Resource1.HostNodePresentation_GetContent_Tooltip_Local
                : Resource1.HostNodePresentation_GetContent_Tooltip_Specific;
        }

        /// <summary>
        /// Indicates whether the specified node is a "special node" which, for example, gets shown in a different color.
        /// </summary>
        protected virtual bool IsSpecialNode([NotNull] THostBrowseNode hostBrowseNode)
        {
            Always.RequiresNotNull(hostBrowseNode, "hostBrowseNode");
            // The same two flags that select the special display names and tooltips also mark the
            // node for SpecialNodeColor.
            return hostBrowseNode.IsAny || hostBrowseNode.IsLocal;
        }

        #endregion Protected Methods

        #region Private Methods

        [BriviNex.BaseLib.Diagnostics.ObjectInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion Private Methods
    }
}
