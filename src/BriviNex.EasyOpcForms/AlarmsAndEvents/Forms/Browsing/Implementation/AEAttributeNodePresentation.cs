/*
 * Presents OPC AE attribute nodes in a browse tree. Each node gets a description-based display
 * name, a single DataType column, one type-based icon and rich info text. The DataType column is
 * listed by GetAttributeColumns, announced for category parents and for the attribute type, then
 * titled in GetColumnParameters and filled in GetContent. The icon is tied to the node type
 * through GetTypeIconGuids and not assigned per node, and GetBrowseStateIcons resolves it.
 * Creation, editing, filters, styling and context menus are all declined.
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
using BriviNex.EasyOpc.Forms.Browsing;
using BriviNex.EasyOpc.Properties;
using ColumnGuids = BriviNex.EasyOpc.Forms.Browsing.ColumnGuids;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Implementation
{
    /// <summary>
    /// Presentation of OPC AE attributes for <see cref="BrowseNodesForm"/> and similar dialogs.
    /// </summary>
	[TestCategory(TestCategoryNames.OpcAlarmsAndEvents, TestCategoryNames.OpcClassic)]
	internal class AEAttributeNodePresentation : INodePresentation
    {
        #region Private Constant Fields
		
        /// <summary>
        /// This GUID links GetTypeIconGuids to GetBrowseStateIcons and has to match in both places.
        /// </summary>
        private static readonly Guid AttributeIconGuid = new Guid("{BA870EB5-1F59-431E-9F6A-5E491D47234B}");

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public AEAttributeNodePresentation()
		{
			// Starts with a default scheme so that GetInfoText always has a non-null scheme.
			_presentationScheme = new PresentationScheme();
		}

		#endregion

		#region Instance Methods

		/// <summary>
		/// Lists the single DataType column used by both GetColumnsForParent and GetTypeColumns, so
		/// the two always agree. A new list is built on each call.
		/// </summary>
		[NotNull]
		private static IEnumerable<Guid> GetAttributeColumns()
		{
			return new List<Guid>()
			{
				ColumnGuids.DataType,
			};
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
			// Null is rejected, which keeps the rule that the field is never null.
			set { _presentationScheme = Check.PassThroughNonNull(value, nameof(value)); }
		}
		[NotNull] private PresentationScheme _presentationScheme;

		#endregion

		#region Interface INodePresentation

		/// <inheritdoc/>
		public bool CreateNode(object parentNode, Type type, object creationInfo, IBrowsePresentationHost browsePresentationHost,
			out object nodeCreated, out bool shouldAutoExpand)
		{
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
			// Only the attribute icon is known here. Any other GUID throws an ArgumentException.
			if (iconGuid == AttributeIconGuid)
				return new BrowseStateIcon[] { Resources.attributes_display };

			throw new ArgumentException(EasyOpc.Properties.Resources.GetBrowseStateIcon_UnknownIconGuid, nameof(iconGuid)).SetErrorId("BriviNex.{73CB2E9F}");
		}

		/// <inheritdoc/>
		public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
		{
			// Only the DataType column is described, using its title from resources. Any other
			// column GUID gets null.
			if (columnGuid == ColumnGuids.DataType)
				return new BrowseColumnParameters(Resource1.DataTypeColumnTitle, 83);
			return null;
		}

		/// <inheritdoc/>
		public IEnumerable<Guid> GetColumnsForParent(object parentNode)
		{
			// Attribute columns are shown only when the parent is an AECategoryBrowseNode, which
			// is where attribute children are listed.
			if (parentNode is AECategoryBrowseNode)
				return GetAttributeColumns();
			return Array.Empty<Guid>();
		}

		/// <inheritdoc/>
		public string GetContent(object node, Guid columnGuid)
		{
			// Content exists only for an AEAttributeBrowseNode with a loaded element, and only for
			// the DataType column. For example, a loaded attribute in the DataType column yields
			// DataType.ToString(), and every other case yields null.
			if (node is AEAttributeBrowseNode attributeNodeBrowseNode)
			{
				var attributeElement = attributeNodeBrowseNode.AttributeElement;
				if (attributeElement != null)
				{
					if (columnGuid == ColumnGuids.DataType)
						return attributeElement.DataType.ToString();
					return null;
				}
				return null;
			}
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
			// Attribute nodes get no default branch filter, and GetDefaultLeafFilter likewise
			// returns none.
			return null;
		}

		/// <inheritdoc/>
		public object GetDefaultLeafFilter(object parentNode)
		{
			return null;
		}

		/// <inheritdoc/>
		public string GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
		{
			var nodePathArray = nodePath as IList<object> ?? nodePath.ToList();

			// Only the last node in the path is named, and a path that is empty or does not end in
			// an attribute node yields null.
			var attributeNodeBrowseNode = nodePathArray.LastOrDefault() as AEAttributeBrowseNode;
			if (attributeNodeBrowseNode != null)
			{
				var attributeElement = attributeNodeBrowseNode.AttributeElement;
				if (attributeElement != null)
				{
					// When the element is loaded, its Description is used as the visible name.
					return attributeElement.Description;
				}

				// Without an element, the numeric AttributeId is shown, formatted in the current
				// culture.
				return attributeNodeBrowseNode.AttributeId.ToString(System.Globalization.CultureInfo.CurrentCulture);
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
			// The match is exact, so subclasses of AEAttributeBrowseNode get null.
			if (type == typeof(AEAttributeBrowseNode))
			{
				return Resource1.AEAttributeNodePresentation_GetTypeName_AEAttributeBrowseNode;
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
			// Rich text comes from AEAttributeBrowseNodeContent and uses the current scheme. Other
			// nodes get null.
			if (node is AEAttributeBrowseNode attributeBrowseNode)
			{
				return AEAttributeBrowseNodeContent.GetRichText(attributeBrowseNode, PresentationScheme);
			}

			return null;
		}

		/// <inheritdoc/>
		public IEnumerable<Guid?> GetNodeIconGuids(object node, bool isManual)
		{
			// No icon is assigned per node, because attributes take their icon from
			// GetTypeIconGuids.
			return Array.Empty<Guid?>();
		}

		/// <inheritdoc/>
		public IEnumerable<Guid> GetTypeColumns(Type type)
		{
			// This is an exact type match, unlike GetTypeIconGuids, which also accepts subclasses.
			if (type == typeof(AEAttributeBrowseNode))
				return GetAttributeColumns();

			return Array.Empty<Guid>();
		}

		/// <inheritdoc/>
		public IEnumerable<Guid> GetTypeIconGuids(Type type)
		{
			// IsSameOrSubclassOf lets derived attribute node types share the same icon.
			if (type.IsSameOrSubclassOf(typeof(AEAttributeBrowseNode)))
				return new[] { AttributeIconGuid };

			return Array.Empty<Guid>();
		}

		/// <inheritdoc/>
		public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
		{
			// Attribute nodes keep the host's default style, and false reports that nothing was
			// changed.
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

			// Attribute nodes never auto-expand.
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
