using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;
using Resources1 = BriviNex.BaseLib.Forms.Browsing.Resource1;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Presentation provider for the "root node".
    /// </summary>
    /// <br/><br/>
    /// <para>This implementation provides presentation for the <see cref="RootBrowseNode"/> class, which is just
    /// the backbone for all the rest. Of course, when browsing a non-OPC Data Access-specific information, only
    /// this one provider will be used (plus the common ones, such as for the Properties).</para>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class RootNodePresentation : INodePresentation
    {
        #region Construction and Destruction

        // Ctor #1 --- public ----------------------------------------------------

        /// <summary>
        /// Constructor.
        /// </summary>
        public RootNodePresentation()
            : this(Resources1.RootNodePresentation_BrowsingRoot)
        {
        }

        // Ctor #2 --- public ----------------------------------------------------

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="nodeName">Presentation name.
        /// </param>
        public RootNodePresentation([LocalizationRequired] [NotNull] string nodeName)
            : this(null, nodeName)
        {
            // The chained constructor has already run and has checked nodeName, so this repeated
            // check throws on the same input.
            ContractUtils.RequiresNotNull(nodeName, nameof(nodeName));
        }

        // Ctor #3 --- public ----------------------------------------------------

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="icon">Icon for the node.</param>
        /// <param name="nodeName">Presentation name.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public RootNodePresentation([CanBeNull] Icon icon, [LocalizationRequired] [NotNull] string nodeName)
        {
            // NodeName's setter would also throw on null; checking here names the constructor
            // argument in the exception.
            ContractUtils.RequiresNotNull(nodeName, nameof(nodeName));
            // A null icon is allowed. GetBrowseStateIcons then returns an empty sequence for the
            // root icon GUID.
            Icon = icon;
            // Tooltip is never assigned here, so it keeps its default until its setter is called.
            // The invariant below requires it to be non-null.
            NodeName = nodeName;
        }

        #endregion Construction and Destruction

        // Property Icon --- public
        /// <summary>
        /// Gets or sets the icon for the node.
        /// </summary>
        /// <value>The icon for the node.</value>
        [CanBeNull]
        public Icon Icon { get; set; }

        // Property NodeName --- public
        /// <summary>
        /// Gets or sets the name of the node.
        /// </summary>
        /// <value>The name of the node.
        /// </value>
        [LocalizationRequired]
        [NotNull]
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        public string NodeName
        {
            // Never returns null, because the setter rejects null and the invariant holds it.
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Explicitly check in built version
                return _nodeName;
            }
            set
            {
                // Throws ArgumentNullException on null, matching the InvalidValue attribute above.
                ContractUtils.RequiresNotNull(value, nameof(value));
                _nodeName = value;
            }
        }

        // Property Tooltip --- public
        /// <summary>
        /// Gets or sets the tooltip of the node.
        /// </summary>
        /// <value>The tooltip of the node.
        /// </value>
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        [LocalizationRequired]
        [NotNull]
        public string Tooltip
        {
            // The result is declared non-null by the contract and the invariant.
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Explicitly check in built version
                return _tooltip;
            }
            set
            {
                // A null tooltip is rejected. An empty string is accepted, and GetContent then
                // returns null for the tooltip column.
                ContractUtils.RequiresNotNull(value, nameof(value));
                _tooltip = value;
            }
        }

        #region INodePresentation implementation

        /// <summary>
        /// Creates the node from an user interface.
        /// </summary>
        /// <param name="parentNode">The parent node under which the new node will be created.
        /// </param>
        /// <param name="type">Type of the node.
        /// </param>
        /// <param name="nodeCreated">The node created.
        /// </param>
        /// <returns><b>True</b> if the type is supported for editing, <b>false</b> otherwise (default).
        /// </returns>
        /// <remarks>
        /// <para>See <see cref="INodePresentation.CreateNode"/> for more information.
        /// </para>
        /// </remarks>
        public bool CreateNode(object parentNode, Type type, out object nodeCreated)
        {
            // Always return null, none is supported.
            nodeCreated = null;

            // Always return false; type is never supported.
            return false;
        }

        /// <summary>
        /// Edits the node using an user interface.
        /// </summary>
        /// <param name="oldNode">The node to be edited.
        /// </param>
        /// <param name="newNode">The node being edited.
        /// </param>
        /// <returns><b>True</b> if the node is supported for editing, <b>false</b> otherwise (default).
        /// </returns>
        /// <remarks>
        /// <para>See <see cref="INodePresentation.EditNode"/> for more information.
        /// </para>
        /// </remarks>
        public bool EditNode(object oldNode, out object newNode)
        {
            // Always return null, none is supported.
            newNode = null;

            // Always return false; node is never supported.
            return false;
        }

        /// <summary>
        /// Gets the browse state icons for the specified icon GUID.
        /// </summary>
        /// <param name="iconGuid">The icon GUID.</param>
        /// <returns>Collection of browse state icons.</returns>
        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            // Only the GUID this class hands out from GetTypeIconGuids is recognized.
            if (iconGuid == IconGuid)
            {
                // If the icon is not supplied, return empty sequence.
                if (Icon == null)
                    return Enumerable.Empty<BrowseStateIcon>();

                // One icon covers all states. The cast relies on a conversion from Icon to
                // BrowseStateIcon.
                return new BrowseStateIcon[] { (BrowseStateIcon)Icon };
            }

            // Any other GUID throws rather than returning empty. A caller must only ask for GUIDs
            // this provider gave out.
            throw new ArgumentException(Resources1.GetBrowseStateIcon_UnknownIconGuid, nameof(iconGuid));
        }

        /// <summary>
        /// Gets column parameters for particular column GUID.
        /// </summary>
        /// <param name="columnGuid">Column GUID.</param>
        /// <returns>Column parameter (null in this provider, because there are no special columns here).
        /// <b>Null</b> when the column GUID is unknown.</returns>
        /// <remarks>
        /// <para>See <see cref="INodePresentation.GetColumnParameters"/> for more information.
        /// </para>
        /// </remarks>
        public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
        {
            // This provider does not have any specific columns.
            return null;
        }

        /// <summary>
        /// Gets all columns GUIDs valid for the specified <paramref name="parentNode"/>.
        /// </summary>
        /// <param name="parentNode">The is needed because the set of valid columns may be parent-node specific.</param>
        /// <remarks>
        /// <para>See <see cref="INodePresentation.GetColumnsForParent"/> for more information.
        /// </para>
        /// </remarks>
        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            // This provider does not have any specific columns.
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Returns the content of a specific column of a specific node.
        /// </summary>
        /// <param name="node">Node.
        /// </param>
        /// <param name="columnGuid">Column GUID.
        /// </param>
        /// <returns>Content of the column (the node tooltip).
        /// </returns>
        /// <remarks>
        /// <para>See <see cref="INodePresentation.GetContent"/> for more information.
        /// </para>
        /// </remarks>
        public string GetContent(object node, Guid columnGuid)
        {
            // Only the tooltip column is answered; every other column returns null, so the
            // composite asks the next provider.
            if (columnGuid != ColumnGuids.Tooltip)
                return null;

            // This should be an ordinary if statement, rather than the "as" and null test.
            // But the former construct supresses a compiler warining about "impossible type match".
            RootBrowseNode rootBrowseNode = node as RootBrowseNode;
            // An empty tooltip counts as no content, so a root with no tooltip text contributes
            // nothing.
            if ((rootBrowseNode != null) && (!String.IsNullOrEmpty(Tooltip)))
                return Tooltip;
            // Any node other than RootBrowseNode is not handled here.
            return null;
        }

        /// <summary>
        /// Returns additional items to be appended to the context menu created for a particular node.
        /// </summary>
        /// <param name="nodePath">Path to the specified node - an enumeration of nodes, including the node itself.
        /// </param>
        /// <param name="browsePresentationHost">A reference to the host object that is using this instance.
        /// </param>
        /// <returns>Additional items to be appended to the context menu created for the specified node.
        /// </returns>
        /// <remarks>
        /// <para>This provider always returns empty array, since this type has no additional menu items.
        /// </para>
        /// </remarks>
        /// <seealso cref="INodePresentation.GetContextMenuItems">INodePresentation.GetContextMenuItems</seealso>
        public IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath, IBrowsePresentationHost browsePresentationHost)
        {
            // Nothing to do here
            return Enumerable.Empty<ToolStripItem>();
        }

        /// <summary>
        /// Returns a suggested name of a new node.
        /// </summary>
        /// <param name="parentNode">Parent node of the new node.</param>
        /// <param name="type">Type of the new node.</param>
        /// <returns>Always <b>null</b> in this provider.
        /// </returns>
        /// <remarks>
        /// <para>See <see cref="INodePresentation.GetCreateNodeNameHint"/> for more information.
        /// </para>
        /// </remarks>
        public string GetCreateNodeNameHint(object parentNode, System.Type type)
        {
            // Nodes are never created through this provider, so there is no name to suggest.
            return null;
        }

        /// <summary>
        /// Returns a filter that is used for selecting branch nodes while browsing.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        /// <returns>Always <b>null</b> in this provider.
        /// </returns>
        /// <remarks>
        /// <para>See <see cref="INodePresentation.GetDefaultBranchFilter"/> for more information.
        /// </para>
        /// </remarks>
        public object GetDefaultBranchFilter(object parentNode)
        {
            // This provider offers no filter, which lets other providers supply one.
            return null;
        }

        /// <summary>
        /// Returns a filter that is used for selecting leaf nodes while browsing.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        /// <returns>Always <b>null</b> in this provider.
        /// </returns>
        /// <remarks>
        /// <para>See <see cref="INodePresentation.GetDefaultLeafFilter"/> for more information.
        /// </para>
        /// </remarks>
        public object GetDefaultLeafFilter(object parentNode)
        {
            // This provider offers no filter, which lets other providers supply one.
            return null;
        }

        /// <summary>
        /// Returns a display name of a specific node.
        /// </summary>
        /// <param name="node">Node.
        /// </param>
        /// <param name="view">View for which the display name is requested.
        /// </param>
        /// <returns>Display name, <b>null</b> if not available.
        /// </returns>
        /// <remarks>
        /// <para>See <see cref="INodePresentation.GetDisplayName"/> for more information.
        /// </para>
        /// </remarks>
        public string GetDisplayName(object node, BrowseNodesFormViews view)
        {
            // This would be an ordinary if statement, rather than the "as" and null test,
            // But the former construct supresses a compiler warining about "impossible type match".
            RootBrowseNode rootBrowseNode = node as RootBrowseNode;
            // The configured NodeName is shown for every view.
            if (rootBrowseNode != null)
                return NodeName;

            // Non-root nodes are left to other providers.
            return null;
        }

        /// <summary>
        /// Returns a type name of a specific type.
        /// </summary>
        /// <param name="type">A specific type (as returned from <see cref="object.GetType"/>).</param>
        /// <returns>Type name.</returns>
        /// <remarks>
        /// <para>See <see cref="INodePresentation.GetTypeName"/> for more information.
        /// </para>
        /// </remarks>
        public string GetTypeName(System.Type type)
        {
            // Only the root has the customized name
            if (type == typeof(RootBrowseNode))
                return NodeName;

            // Other types return null so that another provider's name is used.
            return null;
        }

        /// <summary>
        /// Returns the info text, a description of the node, its origin, or similar.
        /// </summary>
        /// <remarks>
        /// <para>See <see cref="INodePresentation.GetInfoText"/> for more information.
        /// </para>
        /// </remarks>
        public string GetInfoText(object node)
        {
            // The root has no info text of its own.
            return null;
        }

        /// <summary>
        /// Returns the GUIDs of the icon to be used to display state of the specified node.
        /// </summary>
        /// <param name="node">Node to returns icon for.</param>
        /// <returns>Icon to display for the node.</returns>
        /// <remarks>
        /// <para>This node does not specify a particular icon for any node, since this is the base node image.
        /// </para>
        /// </remarks>
        /// <seealso cref="INodePresentation.GetNodeIconGuids">INodePresentation.GetNodeIconGuids</seealso>
        public IEnumerable<Guid?> GetNodeIconGuids(object node)
        {
            // No icon
            return Enumerable.Empty<Guid?>();
        }

        /// <summary>
        /// Gets columns for a particular type.
        /// </summary>
        /// <param name="type">Type to get columns for.</param>
        /// <returns>An enumerable collection of column GUIDs.</returns>
        /// <remarks>
        /// <para>See <see cref="INodePresentation.GetTypeColumns"/> for more information.
        /// </para>
        /// </remarks>
        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            // This provider adds no columns for any type.
            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Gets the GUIDs of the icons to be used to display a node of a given type.
        /// </summary>
        /// <param name="type">Type of the node.</param>
        /// <returns>Icon GUID to display for the type.</returns>
        /// <remarks>
        /// <para>This node does specify a particular icon for the node, since this is the base node image.
        /// </para>
        /// </remarks>
        /// <seealso cref="INodePresentation.GetTypeIconGuids">INodePresentation.GetTypeIconGuids</seealso>
        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            // Only the root type gets an icon. The GUID returned here is the one
            // GetBrowseStateIcons accepts.
            if (type == typeof(RootBrowseNode))
                return new[] { IconGuid };

            // Every other type gets an empty sequence, never null, as the contract requires.
            return Enumerable.Empty<Guid>();
        }        

        /// <summary>
        /// Modifies the specified node style.
        /// </summary>
        /// <param name="node">Node.
        /// </param>
        /// <param name="nodeStates">Node state.</param>
        /// <param name="nodeStyle">Node style to be modified.
        /// </param>
        /// <remarks>
        /// <para>See <see cref="INodePresentation.ModifyNodeStyle"/> for more information.
        /// </para>
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            // nodeStyle is not checked here; the contract class requires it to be non-null.
            RootBrowseNode rootBrowseNode = node as RootBrowseNode;
            if (rootBrowseNode != null)
            {
                // Move display name to "italic"
                nodeStyle.Font = new Font(nodeStyle.Font, FontStyle.Italic);
                // Returning true marks the root as handled, so a composite stops asking further
                // providers.
                return true;
            }
            // The style is left untouched for any other node.
            return false;
        }

        /// <summary>
        /// Method to be called by the provider upon a node's creation.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <remarks>
        /// <para>See <see cref="INodePresentation.NodeCreated"/> for more information.
        /// </para>
        /// </remarks>
        public void NodeCreated(object node)
        {
        }

        /// <summary>
        /// Method to be called by the provider upon a node's change.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <remarks>
        /// <para>See <see cref="INodePresentation.NodeEdited"/> for more information.
        /// </para>
        /// </remarks>
        public void NodeEdited(object node)
        {
        }

        #endregion INodePresentation implementation

        #region Constants and Reatonly Variables

        /// <summary>
        /// The fixed identity of the root icon. It must be the same in GetTypeIconGuids and
        /// GetBrowseStateIcons.
        /// </summary>
        readonly static Guid IconGuid = new Guid("{4EBF90A4-BB4F-47EC-99E9-B915E3DCE471}");

        #endregion

        /// <summary>
        /// Under Code Contracts this is checked after each public member, so both fields must be
        /// non-null once construction ends.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        void ObjectInvariant()
        {
            // This holds because the constructor and the setter both reject null.
            Contract.Invariant(_nodeName != null);
            // Besides its initializer, only the Tooltip setter assigns this field.
            Contract.Invariant(_tooltip != null);
        }

        /// <summary>
        /// Read only through NodeName.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _nodeName;

        /// <summary>
        /// Read only through Tooltip.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _tooltip = String.Empty;
    }

}
