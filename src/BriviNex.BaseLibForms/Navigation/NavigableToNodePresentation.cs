using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Navigation.Internal;

namespace BriviNex.BaseLib.Forms.Navigation
{
	/// <summary>
	/// A node presentation for the nodes of a navigable browse (<see cref="NavigableBrowseNode"/>), that takes their names,
	/// tooltips, icons and styles from an <see cref="INavigablePresentation"/>. Nodes are not created, edited or dragged.
	/// </summary>
	[ComVisible(false)]
	internal class NavigableToNodePresentation : INodePresentation
	{
		public NavigableToNodePresentation([NotNull] INavigablePresentation navigablePresentation)
		{
			_navigablePresentation = Always.PassThroughNonNull(navigablePresentation, nameof(navigablePresentation));
		}

		public bool CreateNode(object parentNode, Type type, object creationInfo, IBrowsePresentationHost browsePresentationHost,
			out object nodeCreated, out bool shouldAutoExpand)
			=> Default.CreateNode(parentNode, type, creationInfo, browsePresentationHost, out nodeCreated, out shouldAutoExpand);

		public bool EditNode(IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost, out object newNode)
			=> Default.EditNode(oldNodePath, browsePresentationHost, out newNode);

		public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
		{
			Icon icon = _navigablePresentation.GetIcon(iconGuid);
			return icon == null ? Enumerable.Empty<BrowseStateIcon>() : new[] { new BrowseStateIcon(icon) };
		}

		public BrowseColumnParameters GetColumnParameters(Guid columnGuid) => Default.GetColumnParameters(columnGuid);

		public IEnumerable<Guid> GetColumnsForParent(object parentNode) => Default.GetColumnsForParent(parentNode);

		public string GetContent(object node, Guid columnGuid)
		{
			Always.RequiresNotNull(node, nameof(node));

			return columnGuid == ColumnGuids.Tooltip && node is NavigableBrowseNode browseNode
				? _navigablePresentation.GetNodeTooltipText(browseNode.NavigableNode)
				: null;
		}

		public IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath, bool isManual, BrowseNodesFormViews view,
			IBrowsePresentationHost browsePresentationHost)
			=> Default.GetContextMenuItems(nodePath, isManual, view, browsePresentationHost);

		public string GetCreateNodeNameHint(object parentNode, Type type) => Default.GetCreateNodeNameHint(parentNode, type);

		public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths, BrowseNodesFormViews view, out IDataObject dataObject)
			=> Default.GetDataObject(nodePaths, view, out dataObject);

		public object GetDefaultBranchFilter(object parentNode) => Default.GetDefaultBranchFilter(parentNode);

		public object GetDefaultLeafFilter(object parentNode) => Default.GetDefaultLeafFilter(parentNode);

		public string GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
		{
			Always.RequiresNotNull(nodePath, nameof(nodePath));

			return nodePath.LastOrDefault() is NavigableBrowseNode browseNode
				? _navigablePresentation.GetNodeDisplayName(browseNode.NavigableNode)
				: null;
		}

		public bool GetIconGuidLegend(Guid iconGuid, out string category, out string displayName, out string description)
		{
			category = null;
			displayName = _navigablePresentation.GetIconDisplayName(iconGuid);
			description = _navigablePresentation.GetIconDescription(iconGuid);
			return displayName != null || description != null;
		}

		public bool GetTextForEditing(IEnumerable<object> parentNodePath, object node, Type type, BrowseNodesFormViews view,
			ref string text, ref int selectionStart, ref int selectionLength, ref Font font)
			=> Default.GetTextForEditing(parentNodePath, node, type, view, ref text, ref selectionStart, ref selectionLength, ref font);

		public string GetTypeName(Type type) => Default.GetTypeName(type);

		public string GetInfoText(object node) => Default.GetInfoText(node);

		public IEnumerable<Guid?> GetNodeIconGuids(object node, bool isManual)
		{
			Always.RequiresNotNull(node, nameof(node));

			return node is NavigableBrowseNode browseNode
				? new[] { _navigablePresentation.GetNodeIconGuid(browseNode.NavigableNode) }
				: Enumerable.Empty<Guid?>();
		}

		public IEnumerable<Guid> GetTypeColumns(Type type) => Default.GetTypeColumns(type);

		public IEnumerable<Guid> GetTypeIconGuids(Type type) => Default.GetTypeIconGuids(type);

		public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
		{
			Always.RequiresNotNull(node, nameof(node));
			Always.RequiresNotNull(nodeStyle, nameof(nodeStyle));

			return node is NavigableBrowseNode browseNode && _navigablePresentation.ModifyNodeStyle(browseNode.NavigableNode, nodeStyle);
		}

		public void NodeCreated(object node) => Default.NodeCreated(node);

		public void NodeEdited(object node, IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost)
			=> Default.NodeEdited(node, oldNodePath, browsePresentationHost);

		public bool ShouldAutoExpand(IEnumerable<object> nodePath) => Default.ShouldAutoExpand(nodePath);

		[NotNull]
		private static INodePresentation Default => DefaultNodePresentation.Instance;

		[NotNull]
		private readonly INavigablePresentation _navigablePresentation;
	}
}
