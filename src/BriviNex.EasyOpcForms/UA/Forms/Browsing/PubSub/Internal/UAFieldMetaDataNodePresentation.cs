#pragma warning disable IDE1006 // Naming Styles
#pragma warning disable SA1636 // File header copyright text should match
#pragma warning disable SA1649 // File name should match first type name
#pragma warning disable IDE0054 // Use compound assignment
#pragma warning disable SA1403 // File may only contain a single namespace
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
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.Forms.Browsing.PubSub.Internal
{
    [GeneratedTestCategory("OpcUA")]
    internal class UAFieldMetaDataNodePresentation : INodePresentation
    {
        /// <summary>
        /// GetColumnsForParent and GetTypeColumns both return this list, so a column added here
        /// appears in both places. A new array is built on each call.
        /// </summary>
        [NotNull]
        private static Guid[] GetColumnGuidList()
        {
            return [FieldIndexColumnGuid];
        }

        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public IFacetProvider<IContent> ContentFacetProvider { get => _contentFacetProvider; set => _contentFacetProvider = value; }

        /// <summary>
        /// Null is rejected here, which keeps the presentation scheme invariant.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme { get => _presentationScheme; set => _presentationScheme = Check.PassThroughNonNull(value, nameof(value)); }

        // Gets the node icon by its GUID.
        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            // Each icon GUID maps to a single state icon. These GUIDs must stay the same as those
            // returned by GetNodeIconGuids and described by GetIconGuidLegend.
            if (iconGuid == FieldMetaDataIconGuid)
            {
                return [Resources.UAFieldMetaData];
            }

            if (iconGuid == FieldMetaDataPromotedIconGuid)
            {
                return [Resources.UAFieldMetaData_Promoted];
            }

            // Any other GUID throws rather than returning an empty list. Every GUID that
            // GetNodeIconGuids can hand out must therefore be handled above.
            throw new ArgumentException("Icon GUID unknown to this OPC-UA field metadata node presentation.", nameof(iconGuid)).
                SetErrorId("BriviNex.{C9389427}");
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
        public bool EditNode(IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost,
            out object newNode)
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
            if (node is UAFieldMetaDataBrowseNode uaFieldMetaDataNode)
            {
                // Only the index column has content. Any other column GUID, and any node that is
                // not a field metadata node, yields null.
                if (columnGuid == FieldIndexColumnGuid)
                {
                    return uaFieldMetaDataNode.FieldIndex.ToString();
                }
            }

            return null;
        }

        // Returns the context menu items for a node as an enumerable including static items.
        // nodes: Represents the colleciton of nodes user has selected.
        // isManual: Indicates whether the list was generated manually via user interaction.
        // view: Indicates the current selected presentation view of BrowseNodesControlControl.
        public IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath, bool isManual,
            BrowseNodesFormViews view, IBrowsePresentationHost browsePresentationHost)
        {
            // Field metadata nodes contribute no context menu items.
            return [];
        }

        // Gets the column parameters based on guid.
        public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
        {
            // Do not need BrowseColumnFlags.InhibitClearSorting because the selection cannot be empty if there is sorting applied
            // At the same time, selected nodes are cleared if it's not BrowseColumnFlags.InhibitClearSorting
            if (columnGuid == FieldIndexColumnGuid)
            {
                // This gives the column a header of "Index" and a second argument of 25. Unknown
                // column GUIDs get null below.
                return new BrowseColumnParameters("Index", 25);
            }

            return null;
        }

        // Gets the columns for a (yet or not) specified parent node.
        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            // The index column is offered only when the parent is a dataset metadata node or a
            // dataset writer node. Any other parent, including null, gets no columns.
            if (parentNode is UADataSetMetaDataBrowseNode || parentNode is UADataSetWriterBrowseNode)
            {
                return GetColumnGuidList();
            }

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
            if (nodePath.LastOrDefault() is UAFieldMetaDataBrowseNode fieldMetaDataNode)
            {
                // The name comes from the wrapped field metadata. An empty path gives null from
                // LastOrDefault, and a last element of another type also ends in null below.
                return fieldMetaDataNode.Wrapped.Name;
            }
            return null;
        }

        // Gets the legend information for the icon with the specified GUID.
        public bool GetIconGuidLegend(Guid iconGuid, out string category, out string displayName, out string description)
        {
            // Known icons report an empty description, not null. Any unknown GUID returns false
            // with all three outputs set to null.
            if (iconGuid == FieldMetaDataIconGuid)
            {
                category = "OPC UA PubSub";
                displayName = "Field MetaData";
                description = "";
                return true;
            }

            if (iconGuid == FieldMetaDataPromotedIconGuid)
            {
                category = "OPC UA PubSub";
                displayName = "Field MetaData (Promoted)";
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
                parentNodePath.ToList();
            }

            return false;
        }

        // Gets the information text to be shown for the specified node (typically in a tooltip).
        // Allows to return null if there is no info text available.
        public string GetInfoText(object node)
        {
            if (node is UAFieldMetaDataBrowseNode)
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
            if (node is UAFieldMetaDataBrowseNode uaFieldMetaDataBrowseNode)
            {
                // A field whose DataSetFieldFlags include PromotedField gets the promoted icon and
                // every other field gets the plain one. So each field node always has exactly one
                // icon.
                return
                [
                    uaFieldMetaDataBrowseNode.Wrapped.DataSetFieldFlags.HasFlag(UADataSetFieldFlags.PromotedField) ?
                    FieldMetaDataPromotedIconGuid : FieldMetaDataIconGuid
                ];
            }

            return [];
        }

        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            // This matches GetColumnsForParent: only field metadata nodes carry the index column,
            // and every other type gets none.
            if (type == typeof(UAFieldMetaDataBrowseNode))
            {
                return GetColumnGuidList();
            }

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
        public bool ModifyNodeStyle(object node,
            BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            return false;
        }

        // Is being called on overriders after new node has just been created and added to the browse control.
        public void NodeCreated(object node)
        {
        }

        // Called when the node has been edited.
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
            Check.Invariant(_presentationScheme != null);
        }

        #endregion

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IFacetProvider<IContent> _contentFacetProvider = new AttributeBasedFacetProvider<IContent>();

        [NotNull]
        private PresentationScheme _presentationScheme = new PresentationScheme();

        #region Private Constants

        /// <summary>
        /// These three GUIDs tie columns and icons together across the methods of this class. Each
        /// one must be distinct from the others.
        /// </summary>
        private static readonly Guid FieldIndexColumnGuid = new("{855857D5-9791-4003-A58E-FBB5378C74EF}");
        private static readonly Guid FieldMetaDataIconGuid = new("{22A81366-0699-473A-BC27-FD12D2608EBF}");
        private static readonly Guid FieldMetaDataPromotedIconGuid = new("{2FA61A8E-BF32-4A09-B5BC-AB9E52579902}");

        #endregion Private Constants
    }
}
#pragma warning restore IDE0054 // Use compound assignment
#pragma warning restore IDE1006 // Naming Styles
#pragma warning restore SA1403 // File may only contain a single namespace
#pragma warning restore SA1636 // File header copyright text should match
#pragma warning restore SA1649 // File name should match first type name
