namespace BriviNex.EasyOpc.UA.Forms.Browsing.PubSub
{
	using System;
	using System.Collections.Generic;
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
	using BriviNex.BaseLib.Testing;

	using BriviNex.EasyOpc.Properties;
	using BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;

	////#region UADataSetFolderNodePresentation class
	/// <summary>
	/// Represents an OPC-UA dataset folder node presentation.
	/// </summary>
	[GeneratedTestCategory("OpcUA")]
	internal class UADataSetFolderNodePresentation : INodePresentation
	{
		/// <summary>
		/// Gets or sets the facet provider used for retrieving the content.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		public IFacetProvider<BaseLib.Media.IContent> ContentFacetProvider
		{
			get { return _contentFacetProvider; }
			// The object invariant requires a non-null provider, and GetInfoText calls it without
			// a check.
			set { _contentFacetProvider = value; }
		}

		/// <summary>
		/// Gets or sets the presentation scheme, used to find the font and color for the rich text content.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		public PresentationScheme PresentationScheme
		{
			get { return _presentationScheme; }
			// Null is rejected here, so GetInfoText always hands GetMedia a real scheme.
			set { _presentationScheme = Check.PassThroughNonNull(value, nameof(value)); }
		}

		/// <summary>
		/// Determines whether a "create node" is supported for a given tree node and for a given type.
		/// If supported, creates the node.
		/// </summary>
		/// <param name="parentNode">The node the new node would be created under.</param>
		/// <param name="type">The type of the data the new node would be designated for. Can be null - typically in InPlaceNavigation scenarios.</param>
		/// <param name="creationInfo">The data used for the creation of the node: a 
		/// <see cref="T:EasyOpc.FormsBrowsing.NodeCreationInfo"/> object.</param>
		/// <param name="browsePresentationHost">The object that can be used by the node presentation  to influence how nodes are displayed.</param>
		/// <param name="nodeCreated">The new node that was created; valid only if the method indicates that the node was created.</param>
		/// <param name="shouldAutoExpand">On output, indicates whether the given node should be automatically expanded after creation.</param>
		/// <returns>true if the operation succeeded; otherwise, false, indicating that the method did nothing.</returns>
		/// <exception cref="System.ArgumentException">The method is called for a node that is not mine.</exception>
		public bool CreateNode(object parentNode, Type type, object creationInfo,
			IBrowsePresentationHost browsePresentationHost, out object nodeCreated, out bool shouldAutoExpand)
		{
			// This presentation never creates nodes. The out parameters get default values because
			// C# requires them on every path.
			nodeCreated = null;
			shouldAutoExpand = false;

			return false;
		}

		/// <summary>
		/// The specified node needs editing.
		/// </summary>
		/// <param name="oldNodePath">The path of the old "node under edit"; note will be packaged into a <see cref="NodeEditingEventArgs">NodeEditingEventArgs</see>,
		/// the an <see cref="IEnumerable&lt;T&gt;"><code>IEnumerable&lt;TreeNode&gt;</code></see> path of based on the parent control. This is not the full path.
		/// </param>
		/// <param name="browsePresentationHost">The object that can be used by the node presentation  to influence how nodes are displayed.</param>
		/// <param name="newNode">The "new edited node" that the enumerator returns; valid only if the method indicates that the node was edited.</param>
		/// <returns>true if the operation succeeded - the node was edited, and the enumerator returns a "new edited node"; otherwise, false, indicating that the node did not need editing.</returns>
		public bool EditNode(IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost,
			out object newNode)
		{
			// ToList enumerates the path, so a null path throws ArgumentNullException even though
			// editing is always refused.
			oldNodePath.ToList();
			newNode = null;
			return false;
		}

		/// <summary>
		///  Returns descriptions of all the state icons of the standard node icon set that you want to present for a node or nodes with the specified standard icon GUID.
		/// </summary>
		/// <param name="iconGuid">The GUID of the node icon state icon set, one of the Predefined.Guid.NodeIconGuid.xxx values.</param>
		/// <returns>The descriptions for all the state flads required by the node presentation</returns>
		/// <exception cref="System.ArgumentException">iconState does not contain only a single state.</exception>
		/// <exception cref="System.ArgumentException">An unknwon icon GUID.</exception>
		public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
		{
			// Only the dataset folder icon GUID is known here. Any other GUID throws with an error
			// Id, as documented.
			if (iconGuid == DataSetFolderIconGuid)
			{
				// The folder icon set holds a single state icon.
				return new BrowseStateIcon[] { Resources.DataSetFolder };
			}
			throw new ArgumentException("Icon GUID unknown to this OPC-UA dataset folder node presentation.", "iconGuid").SetErrorId("BriviNex.{BA571A35}");
		}

		/// <summary>
		/// Retrieves the column parameters for a given column GUID.
		/// </summary>
		/// <param name="columnGuid">The column GUID in question.</param>
		/// <returns>The column parameters for the column GUID <paramref name="columnGuid"/>; 
		/// null if no such column is supported by this node presentation.</returns>
		[CanBeNull]
		public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
		{
			// No columns are offered, so no GUID has parameters.
			return null;
		}

		/// <summary>
		/// Returns the list of GUIDs of available columns for the specified parent node.
		/// </summary>
		/// <param name="parentNode">The parent node that is under construction (underwent transition NeedChildren -> Ready).</param>
		/// <returns>
		/// A list of column GUIDs. The list may be empty, but may not be null.
		/// The column GUIDs in the list must have been returned previously by
		/// one of the node presentation methods.
		/// </returns>
		public IEnumerable<Guid> GetColumnsForParent(object parentNode)
		{
			// Not supported
			return Array.Empty<Guid>();
		}

		/// <summary>
		/// Retrieves the content of a given node for a specified column of the left grid view - the master grid
		/// </summary>
		/// <param name="node">The node the content is retrieved for.</param>
		/// <param name="columnGuid">The column GUID of the column.</param>
		/// <returns>The requested content; null if the node does not have a value for the specified content.</returns>
		[CanBeNull]
		public string GetContent(object node, Guid columnGuid)
		{
			// Not supported
			return null;
		}

		/// <summary>
		/// Retrieves the context menu appropriate for the specified node path.
		/// </summary>
		/// <param name="nodePath">The path to the node for which to obtain the context menu.</param>
		/// <param name="isManual">indicates whether the context menu is invoked manually, by user action</param>
		/// <param name="view">Which view was used to activate the context menu</param>
		/// <param name="browsePresentationHost">The object that can be used by the node presentation  to influence how nodes are displayed.</param>
		/// <returns>
		/// If the specified node supports a context menu, the menu (a menu item array); otherwise, null. 
		/// If it is desired to combine the specific context menu with the standard ones, the context menus items
		/// should be distinguished with specific tags (not shared with the standard ones).
		/// </returns>
		[NotNull]
		public IEnumerable<ToolStripItem> GetContextMenuItems(
			IEnumerable<object> nodePath, bool isManual,
			BrowseNodesFormViews view, IBrowsePresentationHost browsePresentationHost)
		{
			// An empty array rather than null keeps the NotNull contract of this method.
			return Array.Empty<ToolStripItem>();
		}

		/// <summary>
		/// Retrieves the hint/suggested name for the to-be-created child node of a node about to be created 
		/// as a result of a CreateNode operation; used both for in-place navigation
		/// node creation ("edit spot" as well as grid navigation "empty line")
		/// </summary>
		/// <param name="parentNode">The node the new node would be created under.</param>
		/// <param name="type">The type of the data the new node would be designated for. Can be null - typically in InPlaceNavigation scenarios.</param>
		/// <returns>The hinted name.</returns>
		[CanBeNull]
		public string GetCreateNodeNameHint(object parentNode, Type type)
		{
			// Not supported
			return null;
		}

		/// <summary>
		/// Gets the data object for the specified node.
		/// </summary>
		/// <param name="nodePaths">A list of node paths that need the data object. The node path is given as an enumerator of <see cref="TreeNode"/>.</param>
		/// <param name="view">Which view was used to activate the context menu</param>
		/// <param name="dataObject">The data object.</param>
		/// <returns>True if the operation succeeded; false otherwise.</returns>
		/// <exception cref="System.ArgumentException">One of the node paths is not supported.</exception>
		public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths, BrowseNodesFormViews view,
			out IDataObject dataObject)
		{
			// Data objects are never produced, so drag and copy are refused for these nodes.
			dataObject = null;

			return false;
		}

		/// <summary>
		/// Returns the filter operator for a child node (branch) of a node having been in the NeedChildren state; 
		/// Might return null, if the parentNode does not support branch filtering
		/// </summary>
		/// <param name="parentNode">The node having been in the NeedChildren state.</param>
		/// <returns>The filter string for nodes within the parentNode, or null, if the parentNode does not
		/// support branch filterintg.</returns>
		[CanBeNull]
		public object GetDefaultBranchFilter(object parentNode)
		{
			// Branch filtering is not supported for any parent node.
			return null;
		}

		/// <summary>
		/// Returns the filter string for a child node (leaf) of a node having been in the NeedChildren state.
		/// Might return null, if the parentNode does not support leaf filtering
		/// </summary>
		/// <param name="parentNode">The node having been in the NeedChildren state.</param>
		/// <returns>The filter string for nodes within the parentNode, or null, if the parentNode does not
		/// support leaf filterintg.</returns>
		[CanBeNull]
		public object GetDefaultLeafFilter(object parentNode)
		{
			// Leaf filtering is not supported for any parent node.
			return null;
		}

		/// <summary>
		/// Returns the display name to display for the specified node path and column.
		/// </summary>
		/// <param name="nodePath">The path to a node for which to obtain the display name.</param>
		/// <param name="view">Which view was used to activate the context menu</param>
		/// <returns>
		/// The display name; if the node path does not correspond to any nodes handled by this node presentation,
		/// or if the display name is undefined for this node path and column, returns null.
		/// </returns>
		public string GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
		{
			// Only the last node of the path is examined. An empty path, or one ending in another
			// node type, yields null from LastOrDefault or the as cast.
			var lastNodeAsListFolderBrowseNode = nodePath.ToList().LastOrDefault() as UADataSetFolderBrowseNode;
			if (lastNodeAsListFolderBrowseNode != null)
			{
				// A non-root folder displays its wrapped string as its name. The root has a fixed
				// caption instead.
				if(!lastNodeAsListFolderBrowseNode.IsRoot)
					return lastNodeAsListFolderBrowseNode.Wrapped;
				return "Published DataSets";
			}

			return null;
		}

		/// <summary>
		/// Gets the icon legend for the specified icon GUID.
		/// </summary>
		/// <param name="iconGuid">The icon GUID.</param>
		/// <param name="category">The icon category.</param>
		/// <param name="displayName">The display name.</param>
		/// <param name="description">The icon description.</param>
		/// <returns>True if the icon GUID was handled; false otherwise.</returns>
		public bool GetIconGuidLegend(Guid iconGuid, out string category, out string displayName,
			out string description)
		{
			// A legend exists only for the folder icon GUID. Its description is an empty string,
			// not null.
			if (iconGuid == DataSetFolderIconGuid)
			{
				category = "OPC UA PubSub";
				displayName = "DataSet Folder";
				description = "";
				return true;
			}

			// Out parameters must be set on every path. For unknown GUIDs they are null and the
			// method returns false.
			category = null;
			displayName = null;
			description = null;
			return false;
		}

		/// <summary>
		/// Edits in-place the label (that is, node name; column 0) of the specified node; 
		/// the node has already been identified as one managed by this node presentation
		/// </summary>
		/// <param name="parentNodePath">The path of the parent to the node under edit;
		/// the node itself is not included.</param>
		/// <param name="node">The node under edit.</param>
		/// <param name="type">The type of the data the node is designated for (provided for completeness; can be null).</param>
		/// <param name="view">Which view was used to activate the context menu.</param>
		/// <param name="text">On input, the complete initial edit control content; on output, the modified edit control content.</param>
		/// <param name="selectionStart">On input/output, position of the starting character position of the text selection</param>
		/// <param name="selectionLength">On input/output, length of the text selection</param>
		/// <param name="font">On input/output, the font to use for the content of the edit control; the font will be disposed of after use, 
		/// so must be an application-owned font; do not retrieve from the content provider.</param>
		/// <returns>True if the edit succeeded; otherwise, if the text editing should be cancelled, returns false.</returns>
		public bool GetTextForEditing(IEnumerable<object> parentNodePath, object node, Type type,
			BrowseNodesFormViews view,
			ref string text, ref int selectionStart, ref int selectionLength, ref Font font)
		{
			// ToList throws for a null parent path. Returning false cancels every in-place label
			// edit, so folder names cannot be edited.
			parentNodePath.ToList();
			return false;
		}

		/// <summary>
		/// Gets the information text for the specified node.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <returns>The information text; or null if the node does not have an information text.</returns>
		public string GetInfoText(object node)
		{
			var nodeAsListFolderBrowseNode = node as UADataSetFolderBrowseNode;
			if (nodeAsListFolderBrowseNode != null)
			{
				// The content facet is looked up by this fixed GUID string with no context. A null
				// result leaves the info text null.
				var content = ContentFacetProvider.GetObjectFacet<BaseLib.Media.IContent>(nodeAsListFolderBrowseNode,
					"{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}", null);
				if (content != null)
					return (string) content.GetMedia("application/rtf", PresentationScheme);
			}
			return null;
		}

		/// <summary>
		/// Retrieves the GUIDs of the icon state sets that the specified node should be rendered with.
		/// </summary>
		/// <param name="node">The node for which the icons are used.</param>
		/// <param name="isManual">Used on grid rows; indicates if the node is in manual mode, and thus can never expand.</param>
		/// <returns>
		/// If an image is to be displayed at the node, returns the icon state set GUID of the images;
		/// otherwise, returns a empty enumerator
		/// </returns>
		public IEnumerable<Guid?> GetNodeIconGuids(object node, bool isManual)
		{
			// Each dataset folder node gets exactly one icon set. Other nodes get an empty
			// sequence, never null.
			if (node is UADataSetFolderBrowseNode)
				return new Guid?[] {DataSetFolderIconGuid};
			// Any node that is not a dataset folder gets no icon from this presentation.
			return Array.Empty<Guid?>();
		}

		/// <summary>
		/// Returns an enumerator with all the column GUIDs, in the suggested presentation order.
		/// </summary>
		/// <param name="type">The type for which we need the column GUIDs.</param>
		/// <returns>
		/// An enumerator with all the column GUIDs, in the suggested presentation order. 
		/// The enumerator may be empty, but may not be null; typically a constant empty enumerator.
		/// </returns>
		public IEnumerable<Guid> GetTypeColumns(Type type)
		{
			// Not supported currently
			return Array.Empty<Guid>();
		}

		/// <summary>
		/// Retrieves the GUIDs of the icon state sets that all the nodes of the specified type should be displayed at the node (we stop
		/// at the first icon that should be placed, so the nodePresentation should sort them so that the most important
		/// is first)
		/// </summary>
		/// <param name="type">The node type for which to prefetch the icons.</param>
		/// <returns>The icon state set GUID of the images within the icons in preferred order, or an empty enumerator.</returns>
		/// <exception cref="System.ArgumentException">An unknwon icon GUID.</exception>
		public IEnumerable<Guid> GetTypeIconGuids(Type type)
		{
			// Not supported
			return Array.Empty<Guid>();
		}

		/// <summary>
		/// Gets the name of the specified type.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>The type name; or null if the type is not handled by this node presentation.</returns>
		[CanBeNull]
		public string GetTypeName(Type type)
		{
			// Not supported
			return null;
		}

		/// <summary>
		/// Changes node style depending on the node state; not quite sure if this is still desired
		/// </summary>
		/// <param name="node">The node whose style is to be modified.</param>
		/// <param name="nodeStates">The (direct) state of the KFS and the aggregated state of the sub-nodes</param>
		/// <param name="nodeStyle">The style to be modified (mostly font).</param>
		/// <returns>True if the operation succeeded and the node style was modified; false otherwise.</returns>
		public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
		{
			var nodeAsListFolderBrowseNode = node as UADataSetFolderBrowseNode;
			if (nodeAsListFolderBrowseNode != null)
			{
				// Only the root folder is restyled. Other folder nodes keep their style, and the
				// method reports false for them.
				if (nodeAsListFolderBrowseNode.IsRoot)
				{
					// The new font keeps the family and size of the current font, but its style
					// becomes italic only. Any bold or underline on the old font is dropped.
					nodeStyle.Font = new Font(nodeStyle.Font, FontStyle.Italic);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Performs additional actions immediately after a node has been successfully created (in-memory; normally,
		/// but not always, it should also be persisted by creating the node in the underlying database).
		/// </summary>
		/// <param name="node">The node that was just created.</param>
		public void NodeCreated(object node)
		{
		}

		/// <summary>
		/// Performs the ending actions and cleanup after node editing/renaming has finished ("Edit..." menu command).
		/// </summary>
		/// <param name="node">The node that was just edited and should have a content changed event raised.</param>
		/// <param name="oldNodePath">The path of the old "node under edit"; note will also have been
		/// packaged into a <see cref="NodeEditingEventArgs">NodeEditingEventArgs</see>.</param>
		/// <param name="browsePresentationHost">The object that can be used by the node presentation  to influence how nodes are displayed.</param>
		public void NodeEdited(object node, IEnumerable<object> oldNodePath,
			IBrowsePresentationHost browsePresentationHost)
		{
			// ToList enumerates the path, so a null path throws ArgumentNullException.
			oldNodePath.ToList(); // Not used
		}

		/// <summary>
		/// Returns if the specified newly created node should be automatically expanded. 
		/// Called for pseudonodes only.
		/// </summary>
		/// <param name="nodePath">The path of the node to check for auto expanded.</param>
		/// <returns>true if the node should be automatically expanded; otherwise, false.</returns>
		public bool ShouldAutoExpand(IEnumerable<object> nodePath)
		{
			// A null path throws here, and no node is ever auto-expanded.
			nodePath.ToList(); // Not used
			return false;
		}

		/// <summary>
		/// Checks the object invariant of this class.
		/// </summary>
		/// <invariant>
		/// The content facet provider cannot be null.
		/// </invariant>
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// _contentFacetProvider
			Check.Invariant(_contentFacetProvider != null, "The content facet provider cannot be null.");
		}

		/// <summary>
		/// The field is hidden from debugger variable windows. By default it holds an
		/// attribute-based provider, so the invariant holds from construction on.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[NotNull]
		private IFacetProvider<BaseLib.Media.IContent> _contentFacetProvider = new AttributeBasedFacetProvider<BaseLib.Media.IContent>();

		/// <summary>
		/// Each instance starts with its own default scheme, so PresentationScheme is never null.
		/// </summary>
		[NotNull]
		private PresentationScheme _presentationScheme = new PresentationScheme();

		/// <summary>
		/// This GUID is the single value shared by GetBrowseStateIcons, GetIconGuidLegend and
		/// GetNodeIconGuids. Changing it changes all three together.
		/// </summary>
		private static readonly Guid DataSetFolderIconGuid = new Guid("{5A10B775-3270-42C3-AF3A-FF1CFDDC228F}");
	}
	////#endregion
}
