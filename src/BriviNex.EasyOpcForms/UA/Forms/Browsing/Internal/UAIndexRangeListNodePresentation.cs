/*
 * Presents UAIndexRangeList nodes in a browse tree by implementing INodePresentation directly.
 * Most members return empty, null or false, so these nodes get no columns, context menu, data
 * object, editing text, style change or auto-expansion, and this presentation creates and edits no
 * nodes. The parts it does supply are tied together by one icon GUID. GetTypeIconGuids assigns it
 * to index range list types, GetBrowseStateIcons maps it to a square-brackets image and
 * GetIconGuidLegend describes it. The display name comes from the list's ToString, and
 * GetCreateNodeNameHint explains the text format for entering a new list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Forms.Browsing.Internal
{
    internal class UAIndexRangeListNodePresentation: INodePresentation
    {
        /// <summary>
        /// Starts with a default PresentationScheme so the property holds a value from construction
        /// on; the InvalidValue attribute on the property marks null as an invalid value.
        /// </summary>
        public UAIndexRangeListNodePresentation()
        {
            PresentationScheme = new PresentationScheme();
        }

        /// <summary>
        /// Reports that no node was created: null node, no auto-expansion and a false result.
        /// </summary>
        public bool CreateNode(object parentNode, Type type, object creationInfo, IBrowsePresentationHost browsePresentationHost, out object nodeCreated,
            out bool shouldAutoExpand)
        {
            nodeCreated = null;
            shouldAutoExpand = false;
            return false;
        }

        /// <summary>
        /// Declines editing by returning false with a null new node.
        /// </summary>
        public bool EditNode(IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost, out object newNode)
        {
            var oldNodePathList = oldNodePath as IList<object> ?? oldNodePath.ToList();
            newNode = null;
            return false;
        }

        /// <summary>
        /// Only the index range list icon GUID is known; any other GUID throws ArgumentException
        /// tagged with an error id instead of returning an empty sequence.
        /// </summary>
        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            if (iconGuid == UAIndexRangeListIconGuid)
                return new BrowseStateIcon[] {Resource1.square_brackets};

            throw new ArgumentException(Resource1.UAIndexRangeListNodePresentation_GetBrowseStateIcons_IconGuidUnknown, "iconGuid")
                .SetErrorId("BriviNex.{BE1FC285}");
        }

        /// <summary>
        /// No column parameters for any GUID, matching GetColumnsForParent and GetTypeColumns,
        /// which list no columns.
        /// </summary>
        public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
        {
            return null;
        }

        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            return Array.Empty<Guid>();
        }

        public string GetContent(object node, Guid columnGuid)
        {
            return null;
        }

        /// <summary>
        /// No context-menu items for any node or view.
        /// </summary>
        public IEnumerable<System.Windows.Forms.ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath, bool isManual,
            BrowseNodesFormViews view, IBrowsePresentationHost browsePresentationHost)
        {
            var nodePathList = nodePath as IList<object> ?? nodePath.ToList();
            return Array.Empty<System.Windows.Forms.ToolStripItem>();  // Empty
        }

        /// <summary>
        /// Matches only the exact UAIndexRangeList type. In the example "5:10,2", "5:10" is a range
        /// with begin 5 and end 10 and "2" is a single index.
        /// </summary>
        public string GetCreateNodeNameHint(object parentNode, Type type)
        {
            if (type == typeof (UAIndexRangeList))
                return
                    "Enter zero, one or more index ranges, separated by comma(s). Each range can be a single index, or begin and end indices separated by a colon. Example: \"5:10,2\"";
            return null;
        }

        /// <summary>
        /// Offers no data object for drag or clipboard use, signalled by the false result.
        /// </summary>
        public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths, BrowseNodesFormViews view,
            out System.Windows.Forms.IDataObject dataObject)
        {
            dataObject = null;
            return false;
        }

        public object GetDefaultBranchFilter(object parentNode)
        {
            return null;
        }

        public object GetDefaultLeafFilter(object parentNode)
        {
            return null;
        }

        /// <summary>
        /// Uses the last path element; an empty path or a node of another type gives a null name.
        /// </summary>
        public string GetDisplayName(System.Collections.Generic.IEnumerable<object> nodePath, BrowseNodesFormViews view)
        {
            var node = (nodePath as IList<object> ?? nodePath.ToList()).LastOrDefault();
            var indexRangeList = node as UAIndexRangeList;
            if (indexRangeList != null)
                return indexRangeList.ToString();
            return null;
        }

        /// <summary>
        /// First picks a display name by GUID, then fills all three outputs and returns true only
        /// when a name was found; otherwise every output is set to null and false is returned,
        /// since out parameters must be assigned on every path.
        /// </summary>
        public bool GetIconGuidLegend(Guid iconGuid, out string category, out string displayName, out string description)
        {
            string displayNameLocal = null;
            if (iconGuid == UAIndexRangeListIconGuid)
                displayNameLocal = "Index Range";
            if (displayNameLocal != null)
            {
                category = "OPC UA Client-Server";
                displayName = displayNameLocal;
                description =
                    Resource1.
                        UAIndexRangeListNodePresentation_GetIconGuidLegend_DescriptionListSpecifyingZeroOneOrMoreIndexRanges;
                return true;
            }
            category = null;
            displayName = null;
            description = null;
            return false;
        }

        /// <summary>
        /// Provides no editing text, leaving the ref arguments unchanged and returning false.
        /// </summary>
        public bool GetTextForEditing(IEnumerable<object> parentNodePath, object node, Type type,
            BrowseNodesFormViews view, ref string text, ref int selectionStart, ref int selectionLength,
            ref System.Drawing.Font font)
        {
            var parentNodePathList = parentNodePath as IList<object> ?? parentNodePath.ToList();
            return false;
        }

        /// <summary>
        /// Exact type match only, unlike GetTypeIconGuids, which also accepts subclasses.
        /// </summary>
        public string GetTypeName(Type type)
        {
            if (type == typeof (UAIndexRangeList))
                return Resource1.UAIndexRangeListNodePresentation_GetTypeName_UAIndexRangeList;
            return null;
        }

        public string GetInfoText(object node)
        {
            return null;
        }

        /// <summary>
        /// No per-node icons; the icon is reached through GetTypeIconGuids instead.
        /// </summary>
        public IEnumerable<Guid?> GetNodeIconGuids(object node, bool isManual)
        {
            return Array.Empty<Guid?>();
        }

        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            return Array.Empty<Guid>();
        }

        /// <summary>
        /// Subclasses of UAIndexRangeList get the same icon GUID; other types get none.
        /// </summary>
        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            if (type.IsSameOrSubclassOf(typeof (UAIndexRangeList)))
                return new[] {UAIndexRangeListIconGuid};
            return Array.Empty<Guid>();
        }

        /// <summary>
        /// Leaves the node style untouched and reports no change.
        /// </summary>
        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            return false;
        }

        public void NodeCreated(object node)
        {
        }

        public void NodeEdited(object node, IEnumerable<object> oldNodePath,
            IBrowsePresentationHost browsePresentationHost)
        {
            var oldNodePathList = oldNodePath as IList<object> ?? oldNodePath.ToList();
        }

        /// <summary>
        /// Nodes are never expanded automatically.
        /// </summary>
        public bool ShouldAutoExpand(IEnumerable<object> nodePath)
        {
            var nodePathList = nodePath as IList<object> ?? nodePath.ToList();
            return false;
        }

        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme { get; set; }

        /// <summary>
        /// Single identifier shared by GetTypeIconGuids, GetBrowseStateIcons and GetIconGuidLegend,
        /// so all three stay linked through this one value.
        /// </summary>
        private static readonly Guid UAIndexRangeListIconGuid = new Guid("{115712EA-A06C-4AAD-A944-3FDA9A193A71}");

        [JetBrains.Annotations.UsedImplicitlyAttribute]
        private void ObjectInvariant()
        {
        }
    }
}
