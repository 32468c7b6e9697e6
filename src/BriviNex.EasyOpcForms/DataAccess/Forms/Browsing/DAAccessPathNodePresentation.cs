/*
 * Describes how OPC Data Access access-path nodes appear in a browse form: one extra column, one
 * icon, a display name and a type name. Per-node queries type-test the node against
 * IDAAccessPathBrowseNode or IDANodeBrowseNode, and per-type queries compare the Type with
 * DAAccessPathBrowseNode. Unrecognised input gets null, false or an empty sequence. Two private
 * GUIDs link the methods: the column GUID from GetColumnsForParent and GetTypeColumns is the one
 * GetColumnParameters and GetContent recognise, and the icon GUID from GetTypeIconGuids is the one
 * GetBrowseStateIcons and GetIconGuidLegend resolve. Creating, editing, filtering, drag data and
 * context menus are all declined.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.EasyOpc.DataAccess.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;

namespace BriviNex.EasyOpc.DataAccess.Forms.Browsing
{
    internal class DAAccessPathNodePresentation : INodePresentation
    {
        /// <summary>
        /// Access-path icon identity; GetTypeIconGuids hands it out, and GetBrowseStateIcons and
        /// GetIconGuidLegend must compare against this same value, or the icon lookup throws and
        /// the legend is missing.
        /// </summary>
        private static readonly Guid AccessPathIconGuid = new Guid("{FDD12C48-99D6-4262-8E2D-B17FFE73FF2F}");
        /// <summary>
        /// Identity of the single access-path column; GetColumnParameters and GetContent return
        /// something only when passed this value.
        /// </summary>
        private static readonly Guid AccessPathColumnGuid = new Guid("{9D002BEC-525C-42FF-8BB6-FC28D456C08B}");

        /// <summary>
        /// Builds a new one-element array holding only the access-path column GUID, so
        /// GetColumnsForParent and GetTypeColumns always list the same column.
        /// </summary>
        [NotNull]
        private static IEnumerable<Guid> GetAccessPathColumns()
        {
            ContractUtils.EnsuresNotNullResult<IEnumerable<Guid>>();

            return new Guid[] { AccessPathColumnGuid };
        }

        /// <summary>
        /// Always declines: both out values are reset, and false means no node was created.
        /// </summary>
        public bool CreateNode(object parentNode, Type type, object creationInfo, IBrowsePresentationHost browsePresentationHost, out object nodeCreated, out bool shouldAutoExpand)
        {
            shouldAutoExpand = false;
            nodeCreated = null;
            return false;
        }

        public bool EditNode(IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost, out object newNode)
        {
            var oldNode = oldNodePath.LastOrDefault();
            newNode = null;
            return false;
        }

        /// <summary>
        /// Only the access-path icon GUID resolves, to a single state icon built from the route
        /// image with Color.White and no states. Any other GUID throws ArgumentException, so
        /// callers must pass only GUIDs taken from GetTypeIconGuids.
        /// </summary>
        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            if (iconGuid == AccessPathIconGuid)
            {
                return new BrowseStateIcon[]
                {
                    new BrowseStateIcon(Properties.Resources.route, Color.White, BrowseIconStates.None),
                };
            }
            throw new ArgumentException(Properties.Resources.GetBrowseStateIcon_UnknownIconGuid, "iconGuid");
        }

        /// <summary>
        /// The access-path column gets the resource title and width 120. Unlike
        /// GetBrowseStateIcons, an unknown GUID yields null here instead of an exception.
        /// </summary>
        public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
        {
            if (columnGuid == AccessPathColumnGuid)
            {
                return new BrowseColumnParameters(Resource1.AccessPathColumnTitle, 120);
            }

            return null;
        }

        /// <summary>
        /// A parent that is an IDANodeBrowseNode gets the access-path column for its children. Any
        /// other parent, including null (the `as` cast yields null), gets an empty sequence.
        /// </summary>
        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            var node = parentNode as IDANodeBrowseNode;
            if (node != null)
            {
                return GetAccessPathColumns();
            }

            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Yields the AccessPath text only when both the node type and the column GUID match. Every
        /// other combination returns null.
        /// </summary>
        public string GetContent(object node, Guid columnGuid)
        {
            var accessPathBrowseNode = node as IDAAccessPathBrowseNode;
            if (accessPathBrowseNode != null)
            {
                if (columnGuid == AccessPathColumnGuid)
                    return accessPathBrowseNode.AccessPath;

                return null;
            }

            return null;
        }

        public IEnumerable<System.Windows.Forms.ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath, bool isManual, BrowseNodesFormViews view, IBrowsePresentationHost browsePresentationHost)
        {
            var node = nodePath.LastOrDefault();
            return Enumerable.Empty<ToolStripItem>();
        }

        public string GetCreateNodeNameHint(object parentNode, Type type)
        {
            return null;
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
        /// The name comes from the last element of the path, so an empty path yields null. An
        /// access-path node shows its AccessPath in every view, and any other node yields null.
        /// </summary>
        public string GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
        {
            var node = nodePath.LastOrDefault();
            var accessPathBrowseNode = node as IDAAccessPathBrowseNode;
            if (accessPathBrowseNode != null)
            {
                return accessPathBrowseNode.AccessPath;
            }
            return null;
        }

        /// <summary>
        /// Exact type equality, so a subclass of DAAccessPathBrowseNode gets null here, although
        /// GetTypeIconGuids still gives it the icon.
        /// </summary>
        public string GetTypeName(Type type)
        {
            if (type == typeof(DAAccessPathBrowseNode))
            {
                return Resource1.DAAccessPathNodePresentation_GetTypeName_DAAccessPathBrowseNode;
            }
            return null;
        }

        public string GetInfoText(object node)
        {
            return null;
        }

        public IEnumerable<Guid?> GetNodeIconGuids(object node, bool isManual)
        {
            return Enumerable.Empty<Guid?>();
        }

        /// <summary>
        /// Uses the same exact type test as GetTypeName; other types get an empty sequence.
        /// </summary>
        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            if (type == typeof(DAAccessPathBrowseNode))
            {
                return GetAccessPathColumns();
            }

            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Checked with IsSameOrSubclassOf rather than the exact equality used by GetTypeName and
        /// GetTypeColumns.
        /// </summary>
        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            if (type.IsSameOrSubclassOf(typeof(DAAccessPathBrowseNode)))
            {
                return new Guid[]
                {
                    AccessPathIconGuid,
                };
            }

            return Enumerable.Empty<Guid>();
        }

        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            return false;
        }


        /// <summary>
        /// No data object is produced for these nodes.
        /// </summary>
        public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths, BrowseNodesFormViews view, out System.Windows.Forms.IDataObject dataObject)
        {
            dataObject = null;
            return false;
        }

        /// <summary>
        /// Gives the legend of the icons this presentation hands out; other GUIDs have none.
        /// </summary>
        public bool GetIconGuidLegend(Guid iconGuid, out string category, out string displayName, out string description)
        {
            string displayNameArg = null;
            // For the access-path icon, returns true with the literal category and name and an
            // empty description. Any other GUID nulls all three out values and returns false.
            if (iconGuid == AccessPathIconGuid)
                displayNameArg = "Access Path";
            if (displayNameArg != null)
            {
                category = "OPC Data Access";
                displayName = displayNameArg;
                description = "";
                return true;
            }
            category = null;
            displayName = null;
            description = null;
            return false;
        }

        /// <summary>
        /// These nodes are not edited as text.
        /// </summary>
        public bool GetTextForEditing(IEnumerable<object> parentNodePath, object node, Type type, BrowseNodesFormViews view, ref string text, ref int selectionStart, ref int selectionLength, ref Font font)
        {
            return false;
        }

        /// <summary>
        /// These nodes are not expanded automatically.
        /// </summary>
        public bool ShouldAutoExpand(IEnumerable<object> nodePath)
        {
            return false;
        }

        /// <summary>
        /// Creation and edit notifications are ignored, matching CreateNode and EditNode, which
        /// never produce nodes.
        /// </summary>
        public void NodeCreated(object node)
        {
        }

        public void NodeEdited(object node, IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost)
        {
        }
    }
}
