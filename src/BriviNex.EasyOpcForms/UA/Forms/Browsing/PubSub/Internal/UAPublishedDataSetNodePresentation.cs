#pragma warning disable SA1636 // File header copyright text should match
#pragma warning disable SA1649 // File name should match first type name
#pragma warning disable SA1405 // Debug.Assert should provide message text
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.Properties;
using BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;

namespace BriviNex.EasyOpc.UA.Forms.Browsing.PubSub.Internal
{
    /// <summary>
    /// Presentation for published dataset nodes. It supplies a single icon with its legend entry,
    /// the dataset name and an RTF tooltip. It adds no columns, no menu items, no creation and no
    /// editing.
    /// </summary>
    [GeneratedTestCategory("OpcUA")]
    internal class UAPublishedDataSetNodePresentation : INodePresentation
    {
        #region Dependency Properties

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public IFacetProvider<IContent> ContentFacetProvider
        {
            // ReSharper disable once UnusedMember.Global

            get => _contentFacetProvider;
            set => _contentFacetProvider = value;
        }

        #endregion

        /// <summary>
        /// Null is rejected here, which keeps the presentation scheme invariant.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme { get => _presentationScheme; set => _presentationScheme = Check.PassThroughNonNull(value, nameof(value)); }

        // Gets the node icon by its GUID.
        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            if (iconGuid == DataSetIconGuid)
            {
                // This is the only icon GUID this presentation knows. It is the same GUID that
                // GetNodeIconGuids returns.
                return [Resources.noun_dataset_2985133_1ABEBE];
            }

            // Any other GUID throws rather than returning an empty list. An icon added to
            // GetNodeIconGuids must also be handled here.
            throw new ArgumentException("Icon GUID unknown to this OPC-UA published dataset node presentation.", nameof(iconGuid)).
                SetErrorId("BriviNex.{35573BD4}");
        }

        // Allows to create a new node with this presentation.
        // parentNode: The node under which we are supposed to create a new node; can be null.
        // type: The type of the node.
        // creationInfo: Additional information clarifing the context for creation, can be null.
        // nodeCreated: When this method returns, contains the node created, if it has been created.
        // shouldAutoExpand: When this method returns, determines if the created node should be automatically expanded the BrowseNodesControl.
        public bool CreateNode(object parentNode, Type type, object creationInfo,
            IBrowsePresentationHost browsePresentationHost, out object nodeCreated, out bool shouldAutoExpand)
        {
            nodeCreated = default;
            shouldAutoExpand = default;

            // Creation is not supported. This always returns false, with no node and no
            // auto-expand.
            return false;
        }

        // Allows to edit an existing node with this presentation.
        // oldNodePath: The old path of the node being edited but perhaps only partial - the last part is definitely identifying the node being edited.
        // newNode: When this method returns, contains the resulting node or null if no change has been made.
        public bool EditNode(IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost, out object newNode)
        {
            if (!(oldNodePath is IList<object>))
            {
                oldNodePath.ToList();
            }

            newNode = default;

            // Editing is not supported. This always returns false, and newNode stays null.
            return false;
        }

        // When the node in a browse control is modified, this is called by the browse control to retrieve a value displayed where
        // requested by the user.
        public string GetContent(object node, Guid columnGuid)
        {
            // Published datasets show no column values. GetColumnsForParent and GetTypeColumns
            // also return no columns, so no column ever asks for one.
            return null;
        }

        // Returns the context menu items for a node as an enumerable including static items.
        // nodes: Represents the colleciton of nodes user has selected.
        // isManual: Indicates whether the list was generated manually via user interaction.
        // view: Indicates the current selected presentation view of BrowseNodesControlControl.
        public IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath, bool isManual,
            BrowseNodesFormViews view, IBrowsePresentationHost browsePresentationHost)
        {
            // Published dataset nodes contribute no context menu items.
            return [];
        }

        // Gets the column parameters based on guid.
        public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
        {
            return null;
        }

        // Gets the columns for a (yet or not) specified parent node.
        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            return [];
        }

        // Returns a hint on name for new node when it is about to be created by user.
        public string GetCreateNodeNameHint(object parentNode, Type type)
        {
            return null;
        }

        public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths, BrowseNodesFormViews view, out IDataObject dataObject)
        {
            dataObject = null;
            return false;
        }

        // Returns the default branch filter (and might create one if it does not exist) for the specified parent node.
        public object GetDefaultBranchFilter(object parentNode)
        {
            return null;
        }

        // Returns the default leaf filter (and might create one if it does not exist) for the specified parent node.
        public object GetDefaultLeafFilter(object parentNode)
        {
            return null;
        }

        // Get the displayed text of the node in a BrowseNodesControl.
        public string GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
        {
            // Go backwards in path
            if (nodePath.LastOrDefault() is UAPublishedDataSetBrowseNode publishedDataSetBrowseNode)
            {
                // The name comes from the wrapped published dataset. An empty path gives null from
                // LastOrDefault, and a last element of another type also ends in null below.
                return publishedDataSetBrowseNode.Wrapped.Name;
            }
            return null;
        }

        // Gets the legend information for the icon with the specified GUID.
        public bool GetIconGuidLegend(Guid iconGuid, out string category, out string displayName, out string description)
        {
            // The legend entry has an empty description, not null. Any unknown GUID returns false
            // with all three outputs set to null.
            if (iconGuid == DataSetIconGuid)
            {
                category = "OPC UA PubSub";
                displayName = "Published DataSet";
                description = "";
                return true;
            }

            category = null;
            displayName = null;
            description = null;
            return false;
        }

        // When label edit is about to be started in a BrowseNodesControl, this method is called to supply the text to be edited.
        // The node might be still being added - i.e., it might not yet be in the collection of child nodes returned by
        // GetChildNodes() for the parent node.
        // parentNodePath: The path of the parent (collection) node being edited, non-null.
        // node: The node being edited - it may or may not be a member of parentNodePath.
        // type: The type asociated with the node being edited.
        // view: The identification of currently selected view of BrowseNodesControl.
        // text: When this method returns, contains the text to be edited. It is up to the caller to provide the capability
        //   of canceling just starting text edit by supplying empty or null string.
        // selectionStart: When this method returns, contains the zero-based index of the first character that is selected.
        // selectionLength: When this method returns, contains the length of the selection.
        // Upon call, font contains the currently used font, and as output parameter, it may be used to use a different font.
        public bool GetTextForEditing(IEnumerable<object> parentNodePath, object node, Type type,
            BrowseNodesFormViews view, ref string text, ref int selectionStart, ref int selectionLength, ref Font font)
        {
            if (!(parentNodePath is IList<object>))
            {
                // ReSharper disable once UnusedVariable
                parentNodePath.ToList();
            }

            return false;
        }

        // Gets the information text to be shown for the specified node (typically in a tooltip).
        // Allows to return null if there is no info text available.
        public string GetInfoText(object node)
        {
            if (node is UAPublishedDataSetBrowseNode)
            {
                var content = ContentFacetProvider.GetObjectFacet<IContent>(node, "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}", null);
                if (content != null)
                {
                    // The tooltip is the RTF media of the node's content facet, rendered under the
                    // current PresentationScheme. The cast requires that media to be a string. A
                    // node without a content facet has no tooltip.
                    return (string)content.GetMedia("application/rtf", PresentationScheme);
                }
            }
            return null;
        }

        // Gets icon GUIDs that are to be used for specified node.
        public IEnumerable<Guid?> GetNodeIconGuids(object node, bool isManual)
        {
            if (node is UAPublishedDataSetBrowseNode)
            {
                // Every published dataset node gets this one icon, whatever its state or isManual.
                // Other nodes get none.
                return [DataSetIconGuid];
            }

            return [];
        }

        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            return [];
        }

        // Gets the icons that are to be used for specified type.
        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            return [];
        }

        // Returns the name for node creation for specified type - this string is sufficient for user to understand what is being created,
        // such as "key" or "variable".
        public string GetTypeName(Type type)
        {
            return null;
        }

        // Called whenever the node changes.
        // Returns true if node style and some other tweaks such as node name were modified.
        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            return false;
        }

        // Is being called on overriders after new node has just been created and added to the browse control.
        public void NodeCreated(object node)
        {
        }

        // UAPublishedDataSet has been edited.
        public void NodeEdited(object node, IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost)
        {
            if (!(oldNodePath is IList<object>))
            {
                oldNodePath.ToList();
            }
        }

        // Determines whether the node with specified path should be auto-expanded in the BrowseNodesControl.
        public bool ShouldAutoExpand(IEnumerable<object> nodePath)
        {
            if (!(nodePath is IList<object>))
            {
                nodePath.ToList();
            }

            return false;
        }

        #region ObjectInvariant

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Both backing fields start non-null and must stay that way, because GetInfoText uses
            // them without checking.
            Check.Invariant(_contentFacetProvider != null);
            // ReSharper disable once ConditionIsAlwaysTrueOrFalse
            Check.Invariant(_presentationScheme != null);
        }

        #endregion

        [NotNull]
        private PresentationScheme _presentationScheme = new();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IFacetProvider<IContent> _contentFacetProvider = new AttributeBasedFacetProvider<IContent>();

        #region Private Constants

        /// <summary>
        /// This GUID ties GetNodeIconGuids, GetBrowseStateIcons and GetIconGuidLegend together, so
        /// all three must use it.
        /// </summary>
        private static readonly Guid DataSetIconGuid = new("{F535C858-8653-498C-9BEC-53CA63F3E000}");

        #endregion Private Constants
    }
}
#pragma warning restore SA1405 // Debug.Assert should provide message text
#pragma warning restore SA1649 // File name should match first type name
#pragma warning restore SA1636 // File header copyright text should match
