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
using BriviNex.EasyOpc.Properties;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.Internal;
using Resource1 = BriviNex.EasyOpc.AlarmsAndEventsForms.Resources.Resource1;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Internal
{
	/// <summary>
	/// Node presentation for AE category nodes.
	/// </summary>
	[GeneratedTestCategory("OpcAlarmsAndEvents")]
	[GeneratedTestCategory("OpcClassic")]
	internal class AECategoryNodePresentation : INodePresentation
	{
		// constants

		private static readonly Guid CategoryIconGuid = new Guid("{093650B0-75E8-4EB9-86E1-6A493C9BFE4F}");

		// construction

		/// <summary>
		/// Creates an instance of this type.
		/// </summary>
		// (parameterless constructor)
		public AECategoryNodePresentation()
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
			if (iconGuid == CategoryIconGuid)
			{
				return new BrowseStateIcon[] { Resources.File_Types_Default_Document };
			}
			// Only the category icon GUID is known here; any other GUID throws, so only GUIDs from
			// GetTypeIconGuids should be passed in.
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

			// Only the last path element is presented; a non-category node or an empty path gives
			// null.
			var node = pathList.LastOrDefault() as AECategoryBrowseNode;
			if (node != null)
			{
				var categoryElement = node.CategoryElement;
				if (categoryElement != null)
				{
					// When the element is loaded, its description is the caption; otherwise the
					// category id is put into a localized format string.
					return categoryElement.Description;
				}
				return String.Format(
					CultureInfo.CurrentCulture,
					format: Resource1.AECategoryNodePresentation_GetDisplayName_CategoryIdFormat,
					arg0: node.CategoryId
					);
				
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
			if (type == typeof(AECategoryBrowseNode))
			{
				return Resource1.AECategoryNodePresentation_GetTypeName_AECategoryBrowseNode;
			}

			return null;
		}

		public string GetInfoText(object node)
		{
			// This checks the interface, so any category node implementation gets info text, while
			// GetDisplayName needs the concrete class.
			var categoryNode = node as IAECategoryBrowseNode;
			if (categoryNode != null)
			{
				return categoryNode.GetRichText(PresentationScheme);
			}
			return null;
		}

		public IEnumerable<Guid?> GetNodeIconGuids(object node)
		{
			return Enumerable.Empty<Guid?>();
		}

		public IEnumerable<Guid> GetTypeColumns(Type type)
		{
			return Enumerable.Empty<Guid>();
		}

		public IEnumerable<Guid> GetTypeIconGuids(Type type)
		{
			// Subclasses also get the category icon, but GetTypeName names only the exact type.
			if (type.IsSameOrSubclassOf(typeof(AECategoryBrowseNode)))
			{
				return new[] { CategoryIconGuid };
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
