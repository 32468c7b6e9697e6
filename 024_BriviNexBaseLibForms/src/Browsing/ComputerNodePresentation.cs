using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.UnitTestLib.Testers;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Provides the presentation of a <see cref="ComputerBrowseNode"/> node.
    /// </summary>
    [Tester(typeof(InvalidDataMemberTester))]
    [ComVisible(false)]
    [Tester(typeof(DefaultCtorTester))]
    public class ComputerNodePresentation : INodePresentation
    {
        /// <summary>
        /// ContentFacetProvider.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IFacetProvider<IContent> _contentFacetProvider;

        /// <summary>
        /// PresentationScheme.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PresentationScheme _presentationScheme;

        /// <summary>
        /// The GUID of the computer icon.
        /// </summary>
        private static readonly Guid ComputerIconGuid = new Guid("{6F84CC07-30B1-4E97-9A91-BF24E0F62759}");

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <remarks>
        /// Do not remove this constructor; it is needed by the testers.
        /// </remarks>
        // ReSharper disable once ExcessiveIndentation
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ComputerNodePresentation()
        {
            // Both defaults are assigned through the property setters rather than the fields, so
            // the non-null rule the setters enforce also holds for the initial values.
            this.ContentFacetProvider = new AttributedFacetProvider<IContent>();
            this.PresentationScheme = new PresentationScheme();
        }

        /// <summary>
        /// The ping goes to MachineName exactly as stored; this handler is only wired up for nodes
        /// that passed the name check in GetContextMenuItems.
        /// </summary>
        private static void OnPingComputerTestClick([NotNull] ComputerBrowseNode computerBrowseNode)
        {
            var machineName = computerBrowseNode.MachineName;
            Utilities.PingTest(machineName, true);
        }

        /// <summary>
        /// Gets or sets the content facet provider.
        /// </summary>
        /// <value>
        /// The content facet provider.
        /// </value>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public IFacetProvider<IContent> ContentFacetProvider
        {
            get { return _contentFacetProvider; }
            set
            {
                // Null is rejected here, so GetInfoText can dereference ContentFacetProvider
                // without a check.
                Contract.Requires<ArgumentNullException>(value != null, "value");
                _contentFacetProvider = value;
            }
        }

        /// <summary>
        /// Gets or sets the presentation scheme.
        /// </summary>
        /// <value>
        /// The presentation scheme.
        /// </value>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public PresentationScheme PresentationScheme
        {
            get { return _presentationScheme; }
            set
            {
                // Null is rejected here because GetInfoText passes the scheme straight to
                // GetMedia.
                Contract.Requires<ArgumentNullException>(value != null, "value");
                _presentationScheme = value;
            }
        }

        /// <summary>
        /// Creates a node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="type">The type. Does not necessarily have to be one of the <see cref="KeyTypeNames"/>.</param>
        /// <param name="nodeCreated">The node that has been created, as a return value.</param>
        /// <returns>
        /// <b>True</b> if the node has been created, <b>false</b> if it was not.
        /// </returns>
        public bool CreateNode(object parentNode, Type type, out object nodeCreated)
        {
            // Check parameters
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");
            Contract.Requires<ArgumentNullException>(type != null, "type");

            // Prepare
            nodeCreated = null;
            // Creating nodes is never supported by this presentation, so nodeCreated is always
            // null and the result is always false.
            return false;
        }

        /// <summary>
        /// Edits the specified node.
        /// </summary>
        /// <param name="oldNode">The node to be edited.</param>
        /// <param name="newNode">The new node (possibly modified), as a return value.</param>
        /// <returns>
        /// <b>True</b> if the node has been edited, <b>false</b> if it was not.
        /// </returns>
        public bool EditNode(object oldNode, out object newNode)
        {
            // Check parameters
            Contract.Requires<ArgumentNullException>(oldNode != null, "oldNode");

            // Prepare
            newNode = null;
            // Editing nodes is never supported, so newNode is always null and the result is always
            // false.
            return false;
        }

        /// <summary>
        /// Returns a sequence of the instances of <see cref="BrowseStateIcon"/> for the respective icons,
        /// designated by their GUIDs.
        /// </summary>
        /// <param name="iconGuid">The GUID identifying the icon.</param>
        /// <returns>
        /// A sequence of instances of <see cref="BrowseStateIcon"/> or derived class. Can be <b>null</b> if there is not
        /// one.
        /// </returns>
        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            // ReSharper disable once AssignNullToNotNullAttribute
            if (iconGuid == ComputerIconGuid)
                return new BrowseStateIcon[] {(BrowseStateIcon)Resource1.Computer};
            // Only ComputerIconGuid is known; any other GUID throws instead of returning null.
            // Callers should only ask for GUIDs obtained from GetTypeIconGuids.
            throw new ArgumentException(Resource1.GetBrowseStateIcon_UnknownIconGuid, "iconGuid");
        }

        /// <summary>
        /// Returns <see cref="BrowseColumnParameters"/> for the column designated by the specified GUID.
        /// </summary>
        /// <param name="columnGuid">The GUID of the column.</param>
        /// <returns>
        /// <see cref="BrowseColumnParameters"/>, or <b>null</b> if none is provided.
        /// </returns>
        public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
        {
            // No column parameters are supplied for any column GUID.
            return null;
        }

        /// <summary>
        /// Returns a sequence of GUIDs of columns for the specified parent node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <returns>
        /// A sequence of strings with GUIDs of columns.
        /// </returns>
        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            // Check parameters
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            // Computer nodes show no extra columns, so an empty sequence is returned rather than
            // null.
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Gets the content for the specified node and column type.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="columnGuid">The content type.</param>
        /// <returns></returns>
        public string GetContent(object node, Guid columnGuid)
        {
            // Check parameters
            Contract.Requires<ArgumentNullException>(node != null, "node");

            // No column content is supplied, so every node and column yields null.
            return null;
        }

        /// <summary>
        /// Returns the context menu items for the specified node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>
        /// A sequence of <see cref="ToolStripItem"/>, or <c>null</c>.
        /// </returns>
        public IEnumerable<ToolStripItem> GetContextMenuItems(object node)
        {
            // Check parameters
            Contract.Requires<ArgumentNullException>(node != null, "node");

            // The list is returned even when nothing is added, so callers get an empty sequence
            // rather than null.
            List<ToolStripItem> list = new List<ToolStripItem>();

            var computerBrowseNode = node as ComputerBrowseNode;
            // The "any computer" node and nodes without a machine name get no ping item, because
            // there is no single host to ping.
            if (computerBrowseNode != null && !computerBrowseNode.IsAny &&
                !string.IsNullOrEmpty(computerBrowseNode.MachineName))
            {
                // The lambda captures this node, so each menu item pings the machine it was
                // created for.
                ToolStripMenuItem item = new ToolStripMenuItem(Resource1.ComputerNodePresentation_PingComputerTestMenuItemText, null,
                    (sender, args) => OnPingComputerTestClick(computerBrowseNode));
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Returns the name hint used when creating a new node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="type">The type. Does not necessarily have to be one of the <see cref="KeyTypeNames"/>.</param>
        /// <returns>
        /// The name hint text.
        /// </returns>
        public string GetCreateNodeNameHint(object parentNode, Type type)
        {
            // Check parameters
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");
            Contract.Requires<ArgumentNullException>(type != null, "type");

            // Work
            // ReSharper disable once ExcessiveIndentation
            if (type == typeof (ComputerBrowseNode))
                return "Enter name of the machine (computer). An IP address can be used as well.";
            // Types other than ComputerBrowseNode get no hint. The check is an exact type match,
            // so subclasses get null as well.
            return null;
        }

        /// <summary>
        /// Returns the default branch filter item for the specified parent node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <returns>Default branch filter item.</returns>
        public object GetDefaultBranchFilter(object parentNode)
        {
            // Check parameters
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            // Prepare
            object branchFilter = null;

            // Return
            return branchFilter;
        }

        /// <summary>
        /// Returns the default leaf filter item for the specified parent node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <returns>Default leaf filter item.</returns>
        public object GetDefaultLeafFilter(object parentNode)
        {
            // Check parameters
            Contract.Requires<ArgumentNullException>(parentNode != null, "parentNode");

            // Prepare
            object leafFilter = null;

            // Return
            return leafFilter;
        }

        /// <summary>
        /// Returns the display name of the specified node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="view">The view.</param>
        /// <returns>
        /// The display name.
        /// </returns>
        public string GetDisplayName(object node, BrowseNodesFormViews view)
        {
            // Check parameters
            Contract.Requires<ArgumentNullException>(node != null, "node");

            // Nodes that are not ComputerBrowseNode get null, which leaves naming to other
            // presentations.
            var computerBrowseNode = node as ComputerBrowseNode;
            if (computerBrowseNode != null)
            {
                // IsAny is checked before IsLocal, so a node flagged as both shows the "any
                // computer" text.
                if (computerBrowseNode.IsAny)
                    return Resource1.ComputerNodePresentation_GetDisplayName_AnyComputer;
                if (computerBrowseNode.IsLocal)
                    return Resource1.ComputerNodePresentation_GetDisplayName_Local;
                // Ordinary computers are shown by the node's own ToString.
                return computerBrowseNode.ToString();
            }
            return null;
        }

        /// <summary>
        /// Returns the type name of the specified type.
        /// </summary>
        /// <param name="type">The type. Does not necessarily have to be one of the <see cref="KeyTypeNames"/>.</param>
        /// <returns>
        /// The type name.
        /// </returns>
        public virtual string GetTypeName(Type type)
        {
            // Check parameters
            Contract.Requires<ArgumentNullException>(type != null, "type");

            // Subclasses count as well, but the attribute lookup passes false, so a subclass
            // without its own DisplayNameAttribute returns null.
            if (type.IsSameOrSubclassOf(typeof (ComputerBrowseNode)))
            {
                var displayNameAttribute = type.SelectSingleCustomAttribute<DisplayNameAttribute>(false);
                if (displayNameAttribute != null)
                    return displayNameAttribute.DisplayName;
            }

            return null;
        }

        /// <summary>
        /// Returns the "info" text for the specified node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>
        /// A <see cref="string"/> containing the text in the RTF format, or <b>null</b>.
        /// </returns>
        public virtual string GetInfoText(object node)
        {
            // Check parameters
            Contract.Requires<ArgumentNullException>(node != null, "node");

            // Work
            ComputerBrowseNode computerBrowseNode = node as ComputerBrowseNode;
            // ReSharper disable once ExcessiveIndentation
            if (computerBrowseNode != null)
            {
                // The info text comes from the content facet registered under this fixed GUID; a
                // node without that facet yields null.
                IContent content = ContentFacetProvider.GetObjectFacet(computerBrowseNode,
                    Guid.Parse("{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}"));
                // ReSharper disable once ExcessiveIndentation
                if (content != null)
                {
                    // The rich-text media is cast directly, so a non-string result throws
                    // InvalidCastException instead of being ignored; a null result passes through
                    // as null.
                    string returnValue = (string) content.GetMedia("text/richtext", this.PresentationScheme);
                    return returnValue;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the node icon GUIDs for the specified node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>
        /// The icon GUIDs.
        /// </returns>
        public IEnumerable<Guid?> GetNodeIconGuids(object node)
        {
            // Check parameters
            Contract.Requires<ArgumentNullException>(node != null, "node");

            // No per-node icons are returned; the type-level icon from GetTypeIconGuids applies.
            return Enumerable.Empty<Guid?>();
        }

        /// <summary>
        /// Returns a sequence of GUIDs of columns for the specified type.
        /// </summary>
        /// <param name="type">The type. Does not necessarily have to be one of the <see cref="KeyTypeNames"/>.</param>
        /// <returns>
        /// A sequence of strings with GUIDs of columns.
        /// </returns>
        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            // Check parameters
            Contract.Requires<ArgumentNullException>(type != null, "type");

            // No columns are declared for any type.
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Returns a sequence of icon GUIDs for the specified type.
        /// </summary>
        /// <param name="type">The type. Does not necessarily have to be one of the <see cref="KeyTypeNames"/>.</param>
        /// <returns>
        /// The icon GUIDs.
        /// </returns>
        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            // Check parameters
            Contract.Requires<ArgumentNullException>(type != null, "type");

            // Work
            if (type.IsSameOrSubclassOf(typeof (ComputerBrowseNode)))
                return new[] {ComputerIconGuid};
            // Other types get an empty sequence, which also keeps GetBrowseStateIcons from being
            // asked about GUIDs it would reject.
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Changes the presentation style of the specified node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="nodeStates">The node states.</param>
        /// <param name="nodeStyle">The node style.</param>
        /// <returns>
        /// <b>True</b> if the node has been styled (modified), <b>false</b> if it was not.
        /// In the latter case, <paramref name="nodeStyle"/> does not contain meaningful data.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            // Check parameters
            Contract.Requires<ArgumentNullException>(node != null, "node");
            // nodeStyle is written to in place, so it must exist even when the node ends up
            // unstyled.
            Contract.Requires<ArgumentNullException>(nodeStyle != null, "nodeStyle");

            // Work
            var computerBrowseNode = node as ComputerBrowseNode;
            if (computerBrowseNode != null)
            {
                // Only special nodes are recolored. When false is returned, nodeStyle is left
                // untouched.
                if (IsSpecialNode(computerBrowseNode))
                {
                    nodeStyle.ForeColor = Color.Maroon;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Signals to add-in code that the node has been created using the standard workflow provided by the code
        /// implementing <see cref="INodePresentation"/>. The method allows for the add-in code to perform any necessary
        /// processing.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <remarks>
        /// The code providing the presentation implementation (i.e., implementing the <see cref="INodePresentation"/>
        /// interface) must not call this method.
        /// </remarks>
        public void NodeCreated(object node)
        {
            // Check parameters
            Contract.Requires<ArgumentNullException>(node != null, "node");
        }

        /// <summary>
        /// Signals to add-in code that the node has been edited using the standard workflow provided by the code
        /// implementing <see cref="INodePresentation"/>. The method allows for the add-in code to perform any necessary
        /// processing.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <remarks>
        /// The code providing the presentation implementation (i.e., implementing the <see cref="INodePresentation"/>
        /// interface) must not call this method.
        /// </remarks>
        public void NodeEdited(object node)
        {
            // Check parameters
            Contract.Requires<ArgumentNullException>(node != null, "node");
        }

        /// <summary>
        /// Determines whether the specified computer node is a special one.
        /// </summary>
        /// <param name="computerBrowseNode">The computer browse node.</param>
        /// <returns>
        /// <c>true</c> if [is special node] [the specified computer browse node]; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected virtual bool IsSpecialNode([NotNull] ComputerBrowseNode computerBrowseNode)
        {
            // Check parameters
            Contract.Requires<ArgumentNullException>(computerBrowseNode != null, "computerBrowseNode");

            // This is virtual so that subclasses can widen or narrow which nodes are drawn in
            // maroon by ModifyNodeStyle.
            return computerBrowseNode.IsAny || computerBrowseNode.IsLocal;
        }
    }
}
