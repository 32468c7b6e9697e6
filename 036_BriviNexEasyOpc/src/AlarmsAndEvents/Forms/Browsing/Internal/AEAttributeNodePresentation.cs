using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Browsing;
using BriviNex.EasyOpc.Forms.Browsing;
using BriviNex.EasyOpc.Internal;
using BriviNex.EasyOpc.Properties;
using BriviNex.BaseLib.Extensions.Internal;
using Resource1 = BriviNex.EasyOpc.AlarmsAndEventsForms.Resources.Resource1;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Internal
{
	/// <summary>
	/// Node presentation for AE attribute nodes.
	/// </summary>
	[GeneratedTestCategory("OpcAlarmsAndEvents")]
	[GeneratedTestCategory("OpcClassic")]
	internal class AEAttributeNodePresentation : INodePresentation
	{
		// constants

		private static readonly Guid AttributeIconGuid = new Guid("{BA870EB5-1F59-431E-9F6A-5E491D47234B}");

		// static methods

		/// <summary>
		/// Returns columns for attributes.
		/// </summary>
		[NotNull]
		private static IEnumerable<Guid> GetAttributeColumns()
		{
			// A new list is returned on each call, so callers can change it without affecting
			// other callers.
			return new List<Guid>
				{
					ColumnGuids.DataType,
				};
		}

		// construction

		/// <summary>
		/// Creates an instance of this type.
		/// </summary>
		// (parameterless constructor)
		public AEAttributeNodePresentation()
		{
			PresentationScheme = new PresentationScheme();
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
			IList<object> pathList = oldNodePath as IList<object> ?? oldNodePath.ToList();

			// NOTE: You provide the actual implementation here.

			// Inform the caller that we did not change anything
			newNode = null;
			return false;
		}

		public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
		{
			if (iconGuid == AttributeIconGuid)
			{
				return new BrowseStateIcon[] { Resources.attributes_display };
			}

			throw new ArgumentException(BriviNex.EasyOpc.Properties.Resources.GetBrowseStateIcon_UnknownIconGuid, nameof(iconGuid));
		}

		public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
		{
			if (columnGuid == ColumnGuids.DataType)
			{
				// The width of 83 pixels is fixed and does not scale with DPI or the length of the
				// title.
				return new BrowseColumnParameters(
					Resource1.DataTypeColumnTitle,
					widthInPixels: 83
					);
			}
			return null;
		}

		public IEnumerable<Guid> GetColumnsForParent(object parentNode)
		{
			// The data-type column appears only under category nodes, which are where attribute
			// nodes are listed.
			if (parentNode is AECategoryBrowseNode)
			{
				return GetAttributeColumns();
			}
			return Enumerable.Empty<Guid>();
		}

		public string GetContent(object node, Guid columnGuid)
		{
			var valueNode = node as AEAttributeBrowseNode;
			// Nodes that are not attributes, or attributes with no element loaded, give null for
			// every column.
			AEAttributeElement attributeElement = valueNode == null ? null : valueNode.AttributeElement;
			if (attributeElement != null)
			{
				if (columnGuid == ColumnGuids.DataType)
				{
					// The text comes from the data type's ToString and is not localized or
					// formatted.
					return attributeElement.DataType.ToString();
				}
				return null;
			}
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
			// NOTE: You provide the actual implementation here (if your presentation supports filtering).
			return null;
		}

		public object GetDefaultLeafFilter(object parentNode)
		{
			// NOTE: You provide the actual implementation here (if your presentation supports filtering).
			return null;
		}

		public string GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
		{
			IList<object> pathList = nodePath as IList<object> ?? nodePath.ToList();

			var node = pathList.LastOrDefault() as AEAttributeBrowseNode;
			if (node != null)
			{
				var attributeElement = node.AttributeElement;
				if (attributeElement != null)
				{
					// When the element is loaded, its description is the caption; otherwise the
					// numeric attribute id is shown in the current culture.
					return attributeElement.Description;
				}
				else
				{
					return node.AttributeId.ToString(CultureInfo.CurrentCulture);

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
			if (type == typeof(AEAttributeBrowseNode))
			{
				return Resource1.AEAttributeNodePresentation_GetTypeName_AEAttributeBrowseNode;
			}

			return null;
		}

		public string GetInfoText(object node)
		{
			var attributeNode = node as AEAttributeBrowseNode;
			if (attributeNode != null)
			{
				return attributeNode.GetRichText(PresentationScheme);
			}
			return null;
		}

		public IEnumerable<Guid?> GetNodeIconGuids(object node)
		{
			// Attribute icons come only by type through GetTypeIconGuids; no icon is set for each
			// node.
			return Enumerable.Empty<Guid?>();
		}

		public IEnumerable<Guid> GetTypeColumns(Type type)
		{
			if (type == typeof(AEAttributeBrowseNode))
			{
				return GetAttributeColumns();
			}
			return Enumerable.Empty<Guid>();
		}

		public IEnumerable<Guid> GetTypeIconGuids(Type type)
		{
			// Subclasses of the attribute node also get the attribute icon, unlike GetTypeName,
			// which matches the exact type only.
			if (type.IsSameOrSubclassOf(typeof(BriviNex.EasyOpc.AlarmsAndEvents.Browsing.AEAttributeBrowseNode)))
			{
				return new[] { AttributeIconGuid };
			}

			return Enumerable.Empty<Guid>();
		}

		public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
		{
			// NOTE: You provide the actual implementation here (if you provide additional styling).
			return false;
		}

		public void NodeCreated(object node)
		{
			// NOTE: You provide the actual implementation here.
		}

		public void NodeEdited(object node, object oldNode)
		{
			// NOTE: You provide the actual implementation here.
		}

		public bool ShouldAutoExpand(IEnumerable<object> nodePath)
		{
			IList<object> pathList = nodePath as IList<object> ?? nodePath.ToList();

			// NOTE: You provide the actual implementation here.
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
