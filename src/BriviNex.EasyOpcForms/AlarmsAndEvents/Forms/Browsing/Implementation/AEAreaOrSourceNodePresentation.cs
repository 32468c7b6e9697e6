/*
 * Presents OPC AE area and source nodes in a browse tree, choosing each node's icon, display name,
 * font style, info text and default child filters. Nodes are recognised through IAENodeBrowseNode,
 * and a cached NodeElement is preferred, with NodeDescriptor used when no element is loaded.
 * GetNodeIconGuids hands out one of three icon GUIDs, and the host later turns it into an image
 * through GetBrowseStateIcons. DetermineNodeAttributes supplies the root check to both
 * GetNodeIconGuids and ModifyNodeStyle, and ProvideFilter serves both default-filter methods. Most
 * of the other INodePresentation members return null, false or empty, so these nodes get no
 * creation, editing, columns, context menu or data object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.Browsing;
using BriviNex.EasyOpc.Browsing;
using BriviNex.EasyOpc.Forms.Browsing;
using BriviNex.EasyOpc.Properties;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Implementation
{
	/// <summary>
	/// Presentation of OPC AE areas and sources for <see cref="BrowseNodesForm"/> and similar dialogs.
	/// </summary>
	[TestCategory(TestCategoryNames.OpcAlarmsAndEvents, TestCategoryNames.OpcClassic)]
	internal class AEAreaOrSourceNodePresentation : INodePresentation
	{
		#region Private Constant Fields
		
		/// <summary>
		/// These GUIDs are the keys that link GetNodeIconGuids to GetBrowseStateIcons, so each must
		/// stay distinct and be matched by a branch in GetBrowseStateIcons.
		/// </summary>
		private static readonly Guid AreaIconGuid = new Guid("{6302E4A5-0E5B-4D0A-8839-10E28F9B6279}");
		private static readonly Guid RootIconGuid = new Guid("{3C6E4239-2323-4675-94FD-58C6D3B93353}");
		private static readonly Guid SourceIconGuid = new Guid("{016A0936-143A-4C42-95A9-68C6A0F4540A}");

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public AEAreaOrSourceNodePresentation()
		{
			// Starts with a default scheme so that PresentationScheme is never null, which
			// GetInfoText depends on.
			_presentationScheme = new PresentationScheme();
		}

		#endregion

		#region Instance Methods

		/// <summary>
		/// Returns true for any IAENodeBrowseNode and false for everything else. isRoot comes from
		/// the NodeElement when it is present, and otherwise from the NodeDescriptor.
		/// </summary>
		private static bool DetermineNodeAttributes([NotNull] object node, out bool isRoot)
		{
			isRoot = false;

			if (node is IAENodeBrowseNode nodeBrowseNode)
			{
				var nodeElement = nodeBrowseNode.NodeElement;
				if (nodeElement != null)
				{
					isRoot = nodeElement.IsRoot;
					return true;
				}

				var nodeDescriptor = nodeBrowseNode.NodeDescriptor;
				isRoot = nodeDescriptor.IsRoot;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Decides whether children under parentNode get an AENodeBrowseFilter. An AE node
		/// qualifies when its element is not loaded yet or is an area. A server node qualifies only
		/// when its element is known and its families include OpcAlarmsAndEvents. Every other
		/// parent gets no filter.
		/// </summary>
		private static bool ProvideFilter([NotNull] object parentNode)
		{
			if (parentNode is IAENodeBrowseNode nodeBrowseNode)
			{
				var nodeElement = nodeBrowseNode.NodeElement;
				return nodeElement == null || nodeElement.IsArea;
			}
			if (parentNode is IServerBrowseNode serverBrowseNode)
			{
				var serverElement = serverBrowseNode.ServerElement;
				return serverElement != null && serverElement.ServerCategories.Families.HasFlag(ServerFamilies.OpcAlarmsAndEvents);
			}
			return false;
		}
		#endregion 

		#region Data Members

		/// <summary>
		/// Gets or sets the presentation scheme.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		public PresentationScheme PresentationScheme
		{
			get { return _presentationScheme; }
			// Check.PassThroughNonNull rejects null, so the field keeps the non-null rule set up
			// by the constructor.
			set { _presentationScheme = Check.PassThroughNonNull(value, nameof(value)); }
		}
		[NotNull] private PresentationScheme _presentationScheme;

		#endregion

		#region Interface INodePresentation

		/// <inheritdoc/>
		public bool CreateNode(object parentNode, Type type, object creationInfo, IBrowsePresentationHost browsePresentationHost,
			out object nodeCreated, out bool shouldAutoExpand)
		{
			// Nodes of this kind cannot be created from the UI, so the outputs are cleared and
			// false is returned.
			nodeCreated = null;
			shouldAutoExpand = false;
			return false;
		}

		/// <inheritdoc/>
		public bool EditNode(IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost,
			out object newNode)
		{
			var oldNodePathArray = oldNodePath as IList<object> ?? oldNodePath.ToList();
			newNode = null;
			return false;
		}

		/// <inheritdoc/>
		public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
		{
			// Each known GUID maps to exactly one icon. Any other GUID throws, so callers should
			// pass only GUIDs produced by GetNodeIconGuids.
			if (iconGuid == AreaIconGuid)
				return new BrowseStateIcon[] { Resources.Places_folder_orange };
			if (iconGuid == RootIconGuid)
				return new BrowseStateIcon[] { Resources.Places_folder_orange_square_little_filled_black };
			if (iconGuid == SourceIconGuid)
				return new BrowseStateIcon[] { Resources.Chat_orange };

			throw new ArgumentException(EasyOpc.Properties.Resources.GetBrowseStateIcon_UnknownIconGuid, nameof(iconGuid)).SetErrorId("BriviNex.{1BE05318}");
		}

		/// <inheritdoc/>
		public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
		{
			// Area and source nodes add no extra columns, which is why this method and
			// GetColumnsForParent return null or empty.
			return null;
		}

		/// <inheritdoc/>
		public IEnumerable<Guid> GetColumnsForParent(object parentNode)
		{
			return Array.Empty<Guid>();
		}

		/// <inheritdoc/>
		public string GetContent(object node, Guid columnGuid)
		{
			return null;
		}

		/// <inheritdoc/>
		public IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath, bool isManual,
			BrowseNodesFormViews view, IBrowsePresentationHost browsePresentationHost)
		{
			return Array.Empty<ToolStripItem>();
		}

		/// <inheritdoc/>
		public string GetCreateNodeNameHint(object parentNode, Type type)
		{
			return null;
		}

		/// <inheritdoc/>
		public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths, BrowseNodesFormViews view,
			out IDataObject dataObject)
		{
			dataObject = null;
			return false;
		}

		/// <inheritdoc/>
		public object GetDefaultBranchFilter(object parentNode)
		{
			// A new filter instance is built for each call, so callers never share filter state.
			return ProvideFilter(parentNode) ? new AENodeBrowseFilter() : null;
		}

		/// <inheritdoc/>
		public object GetDefaultLeafFilter(object parentNode)
		{
			return ProvideFilter(parentNode) ? new AENodeBrowseFilter() : null;
		}

		/// <inheritdoc/>
		public string GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
		{
			// The path is enumerated only once. If it is already a list, it is used as is and no
			// copy is made.
			var nodePathArray = nodePath as IList<object> ?? nodePath.ToList();

			// An empty path, or a last element that is not an AE node, falls through and returns
			// null.
			var nodeBrowseNode = nodePathArray.LastOrDefault() as IAENodeBrowseNode;
			if (nodeBrowseNode != null)
			{
				// In the NodeGeneric view the element is skipped and the descriptor is used, so a
				// known node shows its qualified name there rather than its short Name.
				if (view != BrowseNodesFormViews.NodeGeneric)
				{
					var nodeElement = nodeBrowseNode.NodeElement;
					if (nodeElement != null)
					{
						if (nodeElement.IsRoot)
							return Resource1.OpcAEAreasAndSourcesDialog_RootElementText;
						return nodeElement.Name;
					}
				}

				// The descriptor fallback tries the root text, then QualifiedName, then the
				// BrowsePath string, and gives null when none of these is available.
				var nodeDescriptor = nodeBrowseNode.NodeDescriptor;
				if (nodeDescriptor.IsRoot)
					return Resource1.OpcAEAreasAndSourcesDialog_RootElementText;
				if (nodeDescriptor.QualifiedName != null)
					return nodeDescriptor.QualifiedName;
				if (nodeDescriptor.BrowsePath != null)
					return nodeDescriptor.BrowsePath.ToString();
				return null;
			}
			return null;
		}

		/// <inheritdoc/>
		public bool GetIconGuidLegend(Guid iconGuid, out string category, out string displayName, out string description)
		{
			category = null;
			displayName = null;
			description = null;
			return false;
		}

		/// <inheritdoc/>
		public bool GetTextForEditing(IEnumerable<object> parentNodePath, object node, Type type, BrowseNodesFormViews view,
			ref string text, ref int selectionStart, ref int selectionLength, ref Font font)
		{
			var parentNodePathArray = parentNodePath as IList<object> ?? parentNodePath.ToList();

			return false;
		}

		/// <inheritdoc/>
		public string GetTypeName(Type type)
		{
			// The match is exact, so a subclass of AENodeBrowseNode gets null here.
			if (type == typeof(AENodeBrowseNode))
			{
				return Resource1.AEAreaOrSourceNodePresentation_GetTypeName_AENodeBrowseNode;
			}

			return null;
		}

		/// <summary>
		/// Gets additional information about the specified <paramref name="node"/> to be presented to the user.
		/// </summary>
		/// <param name="node">
		/// Node for which the information is requested; one of the objects contained in
		/// <see cref="INodePresentation.GetNodeIconGuids"/>.
		/// </param>
		/// <returns>
		/// The information about the specified <paramref name="node"/>.
		/// </returns>
		public string GetInfoText(object node)
		{
			// The rich text is built with the scheme that is current at call time. Nodes that are
			// not AE nodes get null.
			if (node is IAENodeBrowseNode nodeBrowseNode)
			{
				return IAENodeBrowseNodeContent.GetRichText(nodeBrowseNode, PresentationScheme);
			}

			return null;
		}

		/// <inheritdoc/>
		public IEnumerable<Guid?> GetNodeIconGuids(object node, bool isManual)
		{
			// Objects that are not AE nodes get no icon. A root node gets the root icon before any
			// area or source check is made.
			if (!DetermineNodeAttributes(node, out var isRoot))
				return Array.Empty<Guid?>();

			if (isRoot)
				return new Guid?[] { RootIconGuid };

			// Area and source icons are given only for the concrete AENodeBrowseNode whose element
			// is loaded. A node that is both area and source gets the area icon, because that
			// check comes first.
			if (node is AENodeBrowseNode nodeBrowseNode)
			{
				var nodeElement = nodeBrowseNode.NodeElement;
				if (nodeElement != null)
				{
					if (nodeElement.IsArea)
						return new Guid?[] { AreaIconGuid };

					if (nodeElement.IsSource)
						return new Guid?[] { SourceIconGuid };
				}
				return Array.Empty<Guid?>();
			}

			return Array.Empty<Guid?>();
		}

		/// <inheritdoc/>
		public IEnumerable<Guid> GetTypeColumns(Type type)
		{
			return Array.Empty<Guid>();
		}

		/// <inheritdoc/>
		public IEnumerable<Guid> GetTypeIconGuids(Type type)
		{
			return Array.Empty<Guid>();
		}

		/// <inheritdoc/>
		public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
		{
			// Only root nodes are restyled. Returning true tells the caller that nodeStyle was
			// changed.
			if (!DetermineNodeAttributes(node, out var isRoot))
				return false;

			if (isRoot)
			{
				// The new font is derived from the current font, so its family and size stay the
				// same and only the style becomes italic.
				nodeStyle.Font = new Font(nodeStyle.Font, FontStyle.Italic);
				return true;
			}

			return false;
		}

		/// <inheritdoc/>
		public void NodeCreated(object node)
		{
		}

		/// <inheritdoc/>
		public void NodeEdited(object node, IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost)
		{
			var oldNodePathArray = oldNodePath as IList<object> ?? oldNodePath.ToList();
		}

		/// <inheritdoc/>
		public bool ShouldAutoExpand(IEnumerable<object> nodePath)
		{
			var nodePathArray = nodePath as IList<object> ?? nodePath.ToList();

			// AE nodes never auto-expand, whatever path is passed in.
			return false;
		}

		#endregion

		#region Object Invariant

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Not every object has an invariant")]
		[JetBrains.Annotations.UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		#endregion
	}
}
