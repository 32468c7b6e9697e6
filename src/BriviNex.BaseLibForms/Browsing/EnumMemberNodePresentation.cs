/*
 * Presents browse nodes of type EnumMemberBrowseNode<TEnum>. It names that exact type with
 * EnumTypeName, gives the type and its subclasses the single icon GUID EnumTypeIconGuid, maps that
 * GUID to EnumBrowseStateIcon, and shows a node's Name as its display name. Every other member
 * only checks its arguments and declines with null, false or an empty sequence, which in a
 * CompositeNodePresentation passes the call on to the next component. The composite records the
 * GUID from GetTypeIconGuids against this instance, so a later GetBrowseStateIcons call reaches
 * the one GUID this class accepts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using JetBrains.Annotations;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;


namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Enumerated node presentation.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class EnumMemberNodePresentation<TEnum> : INodePresentation where TEnum : struct
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public EnumMemberNodePresentation([NotNull] string enumTypeName, [NotNull] BrowseStateIcon enumBrowseStateIcon,
            Guid enumTypeIconGuid)
        {
            // Both reference arguments must be non-null; the icon GUID is stored without any
            // check.
            Always.RequiresNotNull(enumTypeName, nameof(enumTypeName));
            Always.RequiresNotNull(enumBrowseStateIcon, nameof(enumBrowseStateIcon));

            EnumTypeName = enumTypeName;
            EnumBrowseStateIcon = enumBrowseStateIcon;
            EnumTypeIconGuid = enumTypeIconGuid;
        }

        /// <summary>
        /// Enumerated class browse icon.
        /// </summary>
        [NotNull]
        public BrowseStateIcon EnumBrowseStateIcon { get; }

        /// <summary>
        /// Enumerated class icon GUID.
        /// </summary>
        public Guid EnumTypeIconGuid { get; }

        /// <summary>
        /// Enumerated class display name.
        /// </summary>
        [NotNull]
        public string EnumTypeName { get; }

        public bool CreateNode(object parentNode, Type type, object? creationInfo,
            IBrowsePresentationHost browsePresentationHost, out object? nodeCreated, out bool shouldAutoExpand)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));
            Always.RequiresNotNull(type, nameof(type));
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

            nodeCreated = null;
            shouldAutoExpand = false;
            return false;
        }

        public bool EditNode(IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost,
            out object? newNode)
        {
            Always.RequiresNotNull(oldNodePath, nameof(oldNodePath));
            // ToList copies the path only for the null-element check, and the copy is then
            // dropped.
            Always.Requires(oldNodePath.ToList().ForAll(o => o != null), nameof(oldNodePath));
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

            newNode = null;
            return false;
        }

        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            // Only EnumTypeIconGuid is accepted, and it yields a one-element array holding
            // EnumBrowseStateIcon; any other GUID raises an ArgumentException that SetErrorId tags
            // with a fixed error id.
            if (iconGuid == EnumTypeIconGuid)
                return new[] {EnumBrowseStateIcon};
            throw ExceptionExtension.SetErrorId<ArgumentException>(new ArgumentException(Resource1.GetBrowseStateIcon_UnknownIconGuid, nameof(iconGuid)), "BriviNex.{906C619D}");
        }

        public BrowseColumnParameters? GetColumnParameters(Guid columnGuid)
        {
            return null;
        }

        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            return Array.Empty<Guid>();
        }

        public string? GetContent(object node, Guid columnGuid)
        {
            Always.RequiresNotNull(node, nameof(node));

            return null;
        }

        public IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath, bool isManual,
            BrowseNodesFormViews view, IBrowsePresentationHost browsePresentationHost)
        {
            Always.RequiresAllNotNull(nodePath, nameof(nodePath));
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

            return Array.Empty<ToolStripItem>();
        }

        public string? GetCreateNodeNameHint(object parentNode, Type type)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));
            Always.RequiresNotNull(type, nameof(type));

            return null;
        }

        public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths, BrowseNodesFormViews view, out IDataObject? dataObject)
        {
            Always.RequiresNotNull(nodePaths, nameof(nodePaths));

            dataObject = null;
            return false;
        }

        public object? GetDefaultBranchFilter(object parentNode)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            return null;
        }

        public object? GetDefaultLeafFilter(object parentNode)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            return null;
        }

        public string? GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
        {
            Always.RequiresNotNull(nodePath, nameof(nodePath));
            var enumeratedNodePath = nodePath as IList<object> ?? nodePath.ToList();
            Always.Requires(enumeratedNodePath.ForAll(o => o != null), nameof(nodePath));

            // The node is the last element of the path; an empty path, or a last element of
            // another type, gives null, which leaves the display name to other presentations.
            var node = enumeratedNodePath.LastOrDefault() as EnumMemberBrowseNode<TEnum>;
            if (node != null)
                return node.Name;
            return null;
        }

        /// <summary>
        /// Gets the legend information for an icon GUID.
        /// </summary>
        public virtual bool GetIconGuidLegend(Guid iconGuid, out string? category, out string? displayName, out string? description)
        {
            // Declines by default; because the method is virtual, a subclass can supply a
            // category, name and description for EnumTypeIconGuid.
            category = null;
            displayName = null;
            description = null;
            return false;
        }

        public bool GetTextForEditing(IEnumerable<object> parentNodePath, object? node, Type type,
            BrowseNodesFormViews view,
            ref string text, ref int selectionStart, ref int selectionLength, ref Font? font)
        {
            Always.RequiresNotNull(parentNodePath, nameof(parentNodePath));
            Always.Requires(parentNodePath.ToList().ForAll(o => o != null), nameof(parentNodePath));
            Always.RequiresNotNull(type, nameof(type));

            return false;
        }

        public string? GetTypeName(Type type)
        {
            Always.RequiresNotNull(type, nameof(type));

            // Matches the exact type only, so a subclass of EnumMemberBrowseNode<TEnum> gets no
            // name here even though GetTypeIconGuids still gives it the icon.
            return type == typeof(EnumMemberBrowseNode<TEnum>) ? EnumTypeName : null;
        }

        public string? GetInfoText(object node)
        {
            Always.RequiresNotNull(node, nameof(node));

            return null;
        }

        public IEnumerable<Guid?> GetNodeIconGuids(object node, bool isManual)
        {
            Always.RequiresNotNull(node, nameof(node));

            // No per-node icons are supplied, so in a composite the search for node icons moves on
            // to the next component.
            return Array.Empty<Guid?>();
        }

        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            Always.RequiresNotNull(type, nameof(type));

            return Array.Empty<Guid>();
        }

        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            Always.RequiresNotNull(type, nameof(type));

            // IsSameOrSubclassOf admits the node type and its derived types and returns a
            // one-element array, which the composite then records against this presentation.
            return type.IsSameOrSubclassOf(typeof(EnumMemberBrowseNode<TEnum>)) ? new[] { EnumTypeIconGuid } : Array.Empty<Guid>();
        }

        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            Always.RequiresNotNull(node, nameof(node));
            Always.RequiresNotNull(nodeStyle, nameof(nodeStyle));

            // Returning false leaves nodeStyle untouched and lets the composite's Any move on to
            // the next component.
            return false;
        }

        public void NodeCreated(object node)
        {
            Always.RequiresNotNull(node, nameof(node));
        }

        public void NodeEdited(object node, IEnumerable<object> oldNodePath,
            IBrowsePresentationHost browsePresentationHost)
        {
            Always.RequiresNotNull(node, nameof(node));
            Always.RequiresNotNull(oldNodePath, nameof(oldNodePath));
            Always.Requires(oldNodePath.ToList().ForAll(o => o != null), nameof(oldNodePath));
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));
        }

        public bool ShouldAutoExpand(IEnumerable<object> nodePath)
        {
            Always.RequiresNotNull(nodePath, nameof(nodePath));
            Always.Requires(nodePath.ToList().ForAll(o => o != null), nameof(nodePath));

            return false;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
