using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Browsing;
using BriviNex.EasyOpc.Browsing;
using BriviNex.EasyOpc.Forms.Browsing;
using BriviNex.EasyOpc.Internal;
using BriviNex.EasyOpc.Properties;
using Resource1 = BriviNex.EasyOpc.AlarmsAndEventsForms.Resources.Resource1;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Internal
{
	/// <summary>
	/// Node presentation for AE area or source nodes.
	/// </summary>
	[GeneratedTestCategory("OpcAlarmsAndEvents")]
	[GeneratedTestCategory("OpcClassic")]
	internal class AEAreaOrSourceNodePresentation : INodePresentation
	{
		// constants

		private static readonly Guid AreaIconGuid = new Guid("{6302E4A5-0E5B-4D0A-8839-10E28F9B6279}");
		/// <summary>
		/// Each icon GUID here must have a matching branch in GetBrowseStateIcons, because any GUID
		/// without one makes that method throw.
		/// </summary>
		private static readonly Guid RootIconGuid = new Guid("{3C6E4239-2323-4675-94FD-58C6D3B93353}");
		private static readonly Guid SourceIconGuid = new Guid("{016A0936-143A-4C42-95A9-68C6A0F4540A}");

		// construction

		/// <summary>
		/// Creates an instance of this type.
		/// </summary>
		// (parameterless constructor)
		public AEAreaOrSourceNodePresentation()
		{
			// A scheme is set at construction so that GetInfoText always has a non-null scheme to
			// pass to GetRichText.
			PresentationScheme = new PresentationScheme();
		}

		// static methods

		/// <summary>
		/// Determines <paramref name="isRoot"/> for the specified <paramref name="node"/>.
		/// </summary>
		/// <param name="node">
		/// The node which attributes should be returned.
		/// </param>
		/// <param name="isRoot">
		/// true, if the node is a "root" node.
		/// </param>
		private static bool DetermineNodeAttributes([NotNull] object node, out bool isRoot)
		{
			{
				// Any other node type, including null, falls through and reports false, so the
				// callers add no icon and no italic style.
				if (node is IAENodeBrowseNode aeNodeBrowseNode)
				{
					// Complete attributes are available - return what we need
					AENodeElement nodeElement = aeNodeBrowseNode.NodeElement;
					// The full element takes precedence over the descriptor; the descriptor is
					// read only when no element has been loaded yet.
					if (nodeElement != null)
					{
						isRoot = nodeElement.IsRoot;
						return true;
					}
					// Only incomplete attributes are available - return what we need
					AENodeDescriptor nodeDescriptor = aeNodeBrowseNode.NodeDescriptor;
					isRoot = nodeDescriptor.IsRoot;
					return true;
				}
			}

			isRoot = false;
			return false;
		}

		/// <summary>
		/// Provides the appropriate filter information according to the <paramref name="parentNode"/>.
		/// </summary>
		/// <param name="parentNode">The node, under which to look.</param>
		private static bool ProvideFilter([NotNull] object parentNode)
		{
			// Only the node's own type decides this; a browse node with no element yet still gets
			// a filter, because its kind is not known.
			if (parentNode is IAENodeBrowseNode aeNodeBrowseNode)
			{
				// Complete attributes are available - return what we need
				var nodeElement = aeNodeBrowseNode.NodeElement;
				return (nodeElement == null) || nodeElement.IsArea;
			}

			if (parentNode is IServerBrowseNode browseServerNode)
			{
				// Minimal (incomplete) attributes are available - return what we need
				ServerElement serverElement = browseServerNode.ServerElement;
				// A server node gets filters only when its categories include the AE browse
				// family; a null server element gives no filter.
				return (serverElement != null) && ((serverElement.ServerCategories.Families & AEServerCategoryFamilies.Browse) != 0);
			}

			// Not one of known node types - no filter
			return false;
		}

		// properties

		/// <summary>
		/// The presentation scheme.
		/// </summary>
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		public PresentationScheme PresentationScheme { get; set; }

		// INodePresentation Members

		public bool CreateNode(object parentNode, Type type, out object nodeCreated)
		{
			// NOTE: You provide the actual implementation here.

			// Inform the caller that we did not create a node.
			// Handling of root creation (where the parentNode is set to null) should have been already done in calling methods.
			nodeCreated = null;
			return false;
		}

		public bool EditNode(IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost, out object newNode)
		{
			// The path is materialized but not used here, because editing is not supported.
			IList<object> pathList = oldNodePath as IList<object> ?? oldNodePath.ToList();

			// NOTE: You provide the actual implementation here.

			// Inform the caller that we did not change anything
			newNode = null;
			return false;
		}

		public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
		{
			if (iconGuid == AreaIconGuid)
			{
				return new BrowseStateIcon[] { Resources.Places_folder_orange };
			}
			
			if (iconGuid == RootIconGuid)
			{
				return new BrowseStateIcon[] { Resources.Places_folder_orange_square_little_filled_black };
			}

			if (iconGuid == SourceIconGuid)
			{
				return new BrowseStateIcon[] { Resources.Chat_orange };
			}

			// Unknown GUIDs throw rather than return an empty set, so every GUID from
			// GetNodeIconGuids must be handled above.
			throw new ArgumentException(BriviNex.EasyOpc.Properties.Resources.GetBrowseStateIcon_UnknownIconGuid, nameof(iconGuid));
		}

		public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
		{
			// NOTE: You provide the actual implementation here (if providing any columns).
			return null;
		}

		public IEnumerable<Guid> GetColumnsForParent(object parentNode)
		{
			// NOTE: You provide the actual implementation here (if providing any columns).
			return Enumerable.Empty<Guid>();
		}

		public string GetContent(object node, Guid columnGuid)
		{
			// NOTE: You provide the actual implementation here (if providing any columns).
			return null;
		}

		public IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath, bool isManual, BrowseNodesFormViews view, IBrowsePresentationHost browsePresentationHost)
		{
			// NOTE: You provide the actual implementation here.
			return Enumerable.Empty<ToolStripItem>();
		}

		public string GetCreateNodeNameHint(object parentNode, Type type)
		{
			// NOTE: You provide the actual implementation here.
			return null;
		}

		public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths, BrowseNodesFormViews view, out IDataObject dataObject)
		{
			dataObject = null;
			return false;
		}

		public object GetDefaultBranchFilter(object parentNode)
		{
			// Branch and leaf filters use the same test, so areas and servers that can browse get
			// a filter for both kinds of child.
			if (ProvideFilter(parentNode))
			{
				return new AENodeBrowseFilter();
			}
			// Not one of known node types - no filter
			return null;
		}

		public object GetDefaultLeafFilter(object parentNode)
		{
			if (ProvideFilter(parentNode))
			{
				return new AENodeBrowseFilter();
			}
			
			// Not one of known node types - no filter
			return null;
		}

		public string GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
		{
			IList<object> pathList = nodePath as IList<object> ?? nodePath.ToList();

			// Only the last path element is presented; a non-AE node or an empty path gives null.
			IAENodeBrowseNode node = pathList.LastOrDefault() as IAENodeBrowseNode;
			if (node != null)
			{
				// In the tree view the element's name is skipped and the descriptor text is used,
				// even when the element is available.
				if (view != BrowseNodesFormViews.TreeView)
				{
					// Complete attributes are available - return what we need
					AENodeElement nodeElement = node.NodeElement;
					if (nodeElement != null)
					{
						if (nodeElement.IsRoot)
						{
							return Resource1.OpcAEAreasAndSourcesDialog_RootElementText;
						}
						else
						{
							return nodeElement.Name;
						}
					}
				}
				// Only incomplete attributes are available - return what we need
				AENodeDescriptor nodeDescriptor = node.NodeDescriptor;
				// The root check on the descriptor also applies in the tree view, so the root
				// keeps its fixed caption in every view.
				if (nodeDescriptor.IsRoot)
				{
					return Resource1.OpcAEAreasAndSourcesDialog_RootElementText;
				}

				// Fallback order: qualified name first, then the browse path text, and null if
				// neither is set.
				if (nodeDescriptor.QualifiedName != null)
				{
					return nodeDescriptor.QualifiedName;
				}
				if (nodeDescriptor.BrowsePath != null)
				{
					return nodeDescriptor.BrowsePath.ToString();
				}
			}
			return null;
		}

		public bool GetTextForEditing(IEnumerable<object> parentNodePath, object node, Type type, BrowseNodesFormViews view, ref string text, ref int selectionStart, ref int selectionLength, ref Font font)
		{
			IList<object> pathList = parentNodePath as IList<object> ?? parentNodePath.ToList();

			// NOTE: You provide the actual implementation here (if your presentation supports editing).
			return false;
		}

		public string GetTypeName(Type type)
		{
			if (type == typeof(AENodeBrowseNode))
			{
				return Resource1.AEAreaOrSourceNodePresentation_GetTypeName_AENodeBrowseNode;
			}

			return null;
		}

		public string GetInfoText(object node)
		{
			if (node is IAENodeBrowseNode browseNode)
			{
				return browseNode.GetRichText(PresentationScheme);
			}

			return null;
		}

		public IEnumerable<Guid?> GetNodeIconGuids(object node)
		{
			// Try to extract boolean attributes from the node
			if (!DetermineNodeAttributes(node, out var isRoot))
			{
				return Enumerable.Empty<Guid?>();
			}

			if (isRoot)
			{
				return new Guid?[] { RootIconGuid };
			}

			// This checks the concrete class, while DetermineNodeAttributes checks the interface;
			// other implementers of the interface get no icon.
			if (node is AENodeBrowseNode aeNodeBrowseNode)
			{
				AENodeElement nodeElement = aeNodeBrowseNode.NodeElement;
				if (nodeElement != null)
				{
					// The area test comes first, so an element flagged as both an area and a
					// source shows the area icon.
					if (nodeElement.IsArea)
					{
						return new Guid?[] { AreaIconGuid };
					}

					if (nodeElement.IsSource)
					{
						return new Guid?[] { SourceIconGuid };
					}
				}

				return Enumerable.Empty<Guid?>();
			}

			return Enumerable.Empty<Guid?>();
		}

		public IEnumerable<Guid> GetTypeColumns(Type type)
		{
			return Enumerable.Empty<Guid>();
		}

		public IEnumerable<Guid> GetTypeIconGuids(Type type)
		{
			return Enumerable.Empty<Guid>();
		}

		public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
		{
			// Try to extract boolean attributes from the node
			if (!DetermineNodeAttributes(node, out var isRoot))
			{
				return false;
			}

			if (isRoot)
			{
				// A new Font is built from the current one with the Italic style; returning true
				// tells the caller that the style was changed.
				nodeStyle.Font = new Font(nodeStyle.Font, FontStyle.Italic);
				return true;
			}

			return false;
		}

		public void NodeCreated(object node)
		{
			// Do nothing.
		}

		public void NodeEdited(object node, object oldNode)
		{
			// Do nothing.
		}

		public bool ShouldAutoExpand(IEnumerable<object> nodePath)
		{
			IList<object> pathList = nodePath as IList<object> ?? nodePath.ToList();

			// We do not want to auto-expand anything
			return false;
		}

		[UsedImplicitly]
		[SuppressMessage("ReSharper", "UnusedMember.Local")]
		private void ObjectInvariant()
		{
			System.Diagnostics.Contracts.Contract.Invariant(NcMethodContracts.ObjectInvariant(this));
		}
	}
}
