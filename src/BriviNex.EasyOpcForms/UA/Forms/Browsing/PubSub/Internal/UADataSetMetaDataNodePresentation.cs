using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Media;
using BriviNex.EasyOpc.Properties;
using BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Forms.Browsing.PubSub.Internal
{
	/// <summary>
	/// Node presentation for <see cref="BriviNex.EasyOpc.UA.Browsing.Internal.PubSub.UADataSetMetaDataBrowseNode"/>.
	/// </summary>
	[GeneratedTestCategory("OpcUA")]
	internal class UADataSetMetaDataNodePresentation : INodePresentation
	{
		#region Constants

		/// <summary>
		/// Shared key that links GetNodeIconGuids to GetBrowseStateIcons and GetIconGuidLegend.
		/// Those methods match on this exact value, so changing it here changes all three
		/// consistently.
		/// </summary>
		private static readonly Guid MetaDataIconGuid = new Guid("{0BD81A90-96BD-4539-8FFF-AD2DF1B58800}");

		#endregion

		#region Public Properties

		/// <summary>
		/// Content facet provider.
		/// </summary>
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		public IFacetProvider<IContent> ContentFacetProvider
		{
			// GetInfoText dereferences this provider without a check, so it must stay non-null.
			// The field starts out as an attribute-based provider.
			get => this._contentFacetProvider;
			set => this._contentFacetProvider = value;
		}

		/// <summary>
		/// Presentation scheme to use for providing the rich text.
		/// </summary>
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		public PresentationScheme PresentationScheme
		{
			get => this._presentationScheme;
			// Null is rejected so that GetInfoText always has a scheme to pass to GetMedia. The
			// field starts out as a new default scheme.
			set => this._presentationScheme = Check.PassThroughNonNull(value, nameof(value));
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Shows UI for creation of a new node (branch) of specified type under specified parent node.
		/// </summary>
		/// <param name="parentNode">The parent node under which the new node shall appear.</param>
		/// <param name="type">The type of new node to be created.</param>
		/// <param name="creationInfo">Auxiliary information for node creation, passed from call to CreateNode. If null, the normal default
		/// creation info will be supplied by the underlying mechanism (that will typically not interfere neither with GUI, nor
		/// with the callback methods in the presentation).</param>
		/// <param name="browsePresentationHost">Reference to browse presentation host.</param>
		/// <param name="nodeCreated">The new node, if one was created. If no node was created, will be set to null.</param>
		/// <param name="shouldAutoExpand">True if the newly created node suggests that its parent should be auto-expanded.</param>
		/// <returns>
		/// True if creation succeeded, false otherwise.
		/// </returns>
		/// <remarks>
		/// <para>This method is only called if <see cref="INodePresentation.GetTypeColumns"/> for the node background type returns a non-empty result.</para>
		/// </remarks>
		public bool CreateNode(object parentNode, Type type, object creationInfo,
			IBrowsePresentationHost browsePresentationHost, out object nodeCreated, out bool shouldAutoExpand)
		{
			// GetTypeColumns returns nothing, so by the remark above the host does not call this.
			// The out values are assigned anyway because C# requires it.
			nodeCreated = null;
			shouldAutoExpand = false;
			return false;
		}

		/// <summary>
		/// Edits the node at specified node path.
		/// </summary>
		/// <param name="oldNodePath"></param>
		/// <param name="browsePresentationHost">Reference to browse presentation host.</param>
		/// <param name="newNode">The new name; null to use the original one.</param>
		/// <returns>
		/// True if action succeeded, false otherwise
		/// </returns>
		/// <remarks>
		/// <para>This method is only called if <see cref="INodePresentation.GetTextForEditing"/> returns non-null.</para>
		/// </remarks>
		public bool EditNode(IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost, out object newNode)
		{
			// An existing list is reused; otherwise the path is copied once. A null path makes
			// ToList throw ArgumentNullException.
			var nodePath = oldNodePath as IList<object> ?? oldNodePath.ToList();
			newNode = null;
			return false;
		}

		/// <summary>
		/// Gets browse state icons for specified GUID.
		/// </summary>
		/// <param name="iconGuid">The icon GUID.</param>
		/// <returns>
		/// Browse state icons.
		/// </returns>
		/// <remarks>
		/// <para>This method is only called for icon GUIDs (<see cref="INodePresentation.GetNodeIconGuids"/>, <see cref="INodePresentation.GetTypeIconGuids"/>)
		/// that this presentation returns.</para>
		/// </remarks>
		/// <exception cref="ArgumentException">Unknown icon GUID.</exception>
		public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
		{
			// GetNodeIconGuids hands out only this GUID, so it is the only one the host should ask
			// for here. A new icon GUID must be handled here, in GetIconGuidLegend and in
			// GetNodeIconGuids together, or the host receives this exception.
			if (iconGuid == MetaDataIconGuid)
			{
				// One icon covers every browse state. The explicit conversion turns the resource
				// into a BrowseStateIcon.
				return new[] { (BrowseStateIcon)Resources.noun_metadata_38248_1ABEBE };
			}

			// Any other GUID breaks the calling contract in the remarks above, so it is reported
			// as an argument error. The fixed error identifier differs from the one in the writer
			// presentation.
			throw new ArgumentException("Icon GUID unknown to this OPC-UA dataset metadata node presentation.", nameof(iconGuid)).
				SetErrorId("BriviNex.{36F79B9C}");
		}

		/// <summary>
		/// Gets column parameters for specified GUID.
		/// </summary>
		/// <param name="columnGuid">The column GUID.</param>
		/// <returns>
		/// Column parameters.
		/// </returns>
		/// <remarks>
		/// <para>This method is only called for column GUIDs that this presentation returns from <see cref="INodePresentation.GetColumnsForParent"/>
		/// and <see cref="INodePresentation.GetTypeColumns"/>.</para>
		/// </remarks>
		public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
		{
			// GetColumnsForParent and GetTypeColumns never return a column GUID, so there are no
			// parameters to supply.
			return null;
		}

		/// <summary>
		/// Gets GUIDs of columns that specified node is able to display.
		/// </summary>
		/// <returns>
		/// Column GUID.
		/// </returns>
		/// <remarks>
		/// <para>This method is only called for nodes of which the background type is this presentation's node type.</para>
		/// </remarks>
		public IEnumerable<Guid> GetColumnsForParent(object parentNode)
		{
			// An empty array rather than null, so callers can enumerate without a check.
			return Array.Empty<Guid>();
		}

		/// <summary>
		/// Gets a textual content of a column for specified node.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="columnGuid">GUID of the column for which to get the content.</param>
		/// <returns>
		/// Textual content, empty string, or null.
		/// </returns>
		/// <remarks>
		/// <para>This method is only called for nodes of which the background type is this presentation's node type.</para>
		/// </remarks>
		public string GetContent(object node, Guid columnGuid)
		{
#pragma warning disable IDE0022 // Use block body for methods; allow expression-bodied methods // Effectively block body, more natural with the documentation
			// Metadata nodes supply neither column text nor a tooltip.
			return null;
#pragma warning restore IDE0022
		}

		/// <summary>
		/// Gets context menu items to be displayed when user requests a context menu over the nodes.
		/// </summary>
		/// <param name="nodePath">The node path, as a listing of nodes up to the root node; or a single null in <paramref name="nodePath"/>
		/// if the context menu items pertain for the root node and no actual node.</param>
		/// <param name="isManual">True if the context menu items are being obtained for handling a manual request (such as pressing
		/// the context menu key over the nodes); false if for a mouse right-click request.</param>
		/// <param name="view">Browse view where the context menu items appear.</param>
		/// <param name="browsePresentationHost">Reference to browse presentation host.</param>
		/// <returns>
		/// Collection of context menu items to be present to user, if any.
		/// </returns>
		public IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath,
			bool isManual, BrowseNodesFormViews view, IBrowsePresentationHost browsePresentationHost)
		{
			// Metadata nodes contribute no context menu items.
			return Array.Empty<ToolStripItem>();
		}

		/// <summary>
		/// Gets a hint for a node name to use when providing UI for creation of a new node (branch) of specified type under specified parent node.
		/// </summary>
		/// <param name="parentNode"></param>
		/// <param name="type">The type of new node to be created.</param>
		/// <returns>
		/// Name hint; or null if no hint could be provided.
		/// </returns>
		public string GetCreateNodeNameHint(object parentNode, Type type)
		{
			return null;
		}

		/// <summary>
		/// Attempts to obtain data object for specified node selection.
		/// </summary>
		/// <param name="nodePaths">Paths to the nodes, each as a listing of nodes up to the root node.</param>
		/// <param name="view">Browse view where the data object was requested.</param>
		/// <param name="dataObject">The data object (if any). Null if no data object could be obtained.</param>
		/// <returns>
		/// True if method succeeded (even if it did not create a data object), false if the method failed and
		/// generic algorithm should be attempted to create the data object.
		/// </returns>
		/// <remarks>
		/// <para>This method is only called for nodes of which the background type is this presentation's node type.</para>
		/// </remarks>
		public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths, BrowseNodesFormViews view,
			out IDataObject dataObject)
		{
			// False with a null object lets the generic algorithm build the data object instead.
			dataObject = null;
			return false;
		}

		/// <summary>
		/// Gets a default branch filter object for children under existing parent node, in the original context;
		/// or null.
		/// </summary>
		/// <param name="parentNode">The parent node.</param>
		/// <returns>
		/// Default filter object.
		/// </returns>
		/// <remarks>
		/// <para>Should return how a branch filter looks that would match any single node.</para>
		/// </remarks>
		public object GetDefaultBranchFilter(object parentNode)
		{
			// No default branch filter is offered for children of a metadata node.
			return null;
		}

		/// <summary>
		/// Gets a default leaf filter object for children under existing parent node, in the original context;
		/// or null.
		/// </summary>
		/// <param name="parentNode">The parent node.</param>
		/// <returns>
		/// Default filter object.
		/// </returns>
		/// <remarks>
		/// <para>Should return how a leaf filter looks that would match any single node.</para>
		/// </remarks>
		public object GetDefaultLeafFilter(object parentNode)
		{
			return null;
		}

		/// <summary>
		/// Gets display name for specified node.
		/// </summary>
		/// <param name="nodePath">The node path, as a listing of nodes up to the root node.</param>
		/// <param name="view">Browse view where the display name appears.</param>
		/// <returns>
		/// Display name to show to user, null or string.Empty if node's own display name shall be used for the node.
		/// </returns>
		/// <remarks>
		/// <para>This method is only called for nodes of which the background type is this presentation's node type.</para>
		/// </remarks>
		public string GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
		{
			var nodePathList = nodePath as IList<object> ?? nodePath.ToList();
			// The node being named is the last element of the path. An empty path, or a last
			// element of another type, gives null here.
			var node = nodePathList.LastOrDefault() as UADataSetMetaDataBrowseNode;
			if (node != null)
			{
#pragma warning disable IDE0022 // Use block body for methods; allow expression-bodied methods // Effectively block body, more natural with the documentation
				// Every metadata node shows the same fixed label, which matches the legend's
				// display name.
				return "DataSet MetaData";
#pragma warning restore IDE0022
			}

			// Null lets the host fall back to the node's own display name.
			return null;
		}

		/// <summary>
		/// Gets an icon GUID legend for specified GUID.
		/// </summary>
		/// <param name="iconGuid">GUID of icon for which to get legend.</param>
		/// <param name="category">Legend item category name.</param>
		/// <param name="displayName">Legend item display name.</param>
		/// <param name="description">Legend item description.</param>
		/// <returns>
		/// True if legend for the GUID was found, false otherwise.
		/// </returns>
		/// <remarks>
		/// <para>This method is only called for icon GUIDs (<see cref="INodePresentation.GetNodeIconGuids"/>,
		/// <see cref="INodePresentation.GetTypeIconGuids"/>) that this presentation returns.</para>
		/// </remarks>
		public bool GetIconGuidLegend(Guid iconGuid, out string category, out string displayName, out string description)
		{
			if (iconGuid == MetaDataIconGuid)
			{
				category = "OPC UA PubSub";
				displayName = "DataSet MetaData";
				// An empty description is returned, and the legend still counts as found.
				description = "";
				return true;
			}
			// C# requires every out parameter to be assigned on every path. These nulls go with
			// the false result.
			category = null;
			displayName = null;
			description = null;
			return false;
		}

		/// <summary>
		/// Get text and selection information to be used for editing the node.
		/// </summary>
		/// <param name="parentNodePath">The parent node path, as a listing of nodes up to the root node.</param>
		/// <param name="node">The node containing the information to be edited.</param>
		/// <param name="type">Parameter of type <see cref="Type"/>.</param>
		/// <param name="view">Browse view where the edit has been initiated.</param>
		/// <param name="text">Text with which to initialize textbox for editing.</param>
		/// <param name="selectionStart">On input, position of start of text selection to be set to the textbox.
		/// On output, position of modified start of text selection.</param>
		/// <param name="selectionLength">On input, length of the text selection to be set to the textbox.
		/// On output, position of modified start of text selection.</param>
		/// <param name="font">The font to use for displaying the text while editing it.</param>
		/// <returns>
		/// True if edit started, false otherwise; if false,
		/// browse control will never show a textbox for actually editing the text.
		/// </returns>
		public bool GetTextForEditing(IEnumerable<object> parentNodePath, object node, Type type,
			BrowseNodesFormViews view, ref string text, ref int selectionStart, ref int selectionLength, ref System.Drawing.Font font)
		{
			// ReSharper disable once UnusedVariable
			var parentNodePathList = parentNodePath as IList<object> ?? parentNodePath.ToList();

			// Returning false means the host never shows an edit textbox for metadata nodes, and
			// the ref arguments keep their input values.
			return false;
		}

		/// <summary>
		/// Gets information text of specified node to be displayed in info area.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <returns>
		/// Information text to be displayed in information area; empty string or null if no information text is to be displayed.
		/// </returns>
		/// <remarks>
		/// <para>This method is only called for nodes of which the background type is this presentation's node type.</para>
		/// </remarks>
		public string GetInfoText(object node)
		{
			// The node object may be null for some calls
			// ReSharper disable once MergeCastWithTypeCheck // C#6: use null-conditional operator
			var metaDataNode = node as UADataSetMetaDataBrowseNode;
			if (metaDataNode != null)
			{
				// The facet is looked up by this identifier string, and the writer presentation
				// passes the same string. A node with no such facet gives null.
				IContent content = this.ContentFacetProvider.GetObjectFacet<IContent>(metaDataNode, "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}", null);
				// RTF media is requested with the configured scheme. When no content facet exists,
				// the null-conditional yields null and the cast passes it through. A media object
				// that is not a string would make the cast throw InvalidCastException.
				return (string) content?.GetMedia("application/rtf", this.PresentationScheme);
			}

			// Null nodes (see the note above) and nodes of other types get no info text.
			return null;
		}

		/// <summary>
		/// Gets GUIDs for node icons of specified node in specified manualness mode.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="isManual">Manualness mode.</param>
		/// <returns>
		/// GUIDs for icons.
		/// </returns>
		/// <remarks>
		/// <para>This method is only called for nodes of which the background type is this presentation's node type.</para>
		/// </remarks>
		public IEnumerable<Guid?> GetNodeIconGuids(object node, bool isManual)
		{
			// The node object may be null for some calls
			// ReSharper disable once MergeCastWithTypeCheck // C#6: use null-conditional operator
			var metaDataNode = node as UADataSetMetaDataBrowseNode;
			if (metaDataNode != null)
			{
				// Exactly one icon GUID per metadata node, the same whatever isManual is.
				return new Guid?[] { MetaDataIconGuid };
			}

			// Null and foreign nodes get an empty sequence rather than null.
			return Array.Empty<Guid?>();
		}

		/// <summary>
		/// Gets GUIDs for columns of specified type if this presentation is chosen
		/// as the type presentation in user selecting context.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>
		/// Column GUIDs.
		/// </returns>
		/// <remarks>
		/// <para>This method is only called for types that this presentation returns from <see cref="INodePresentation.GetTypeName"/>.</para>
		/// </remarks>
		public IEnumerable<Guid> GetTypeColumns(Type type)
		{
			return Array.Empty<Guid>();
		}

		/// <summary>
		/// Gets GUIDs for type icons of specified type if this presentation is chosen
		/// as the type presentation in user selecting context.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>
		/// icon GUIDs.
		/// </returns>
		/// <remarks>
		/// <para>This method is only called for types that this presentation returns from <see cref="INodePresentation.GetTypeName"/>.</para>
		/// </remarks>
		public IEnumerable<Guid> GetTypeIconGuids(Type type)
		{
			return Array.Empty<Guid>();
		}

		/// <summary>
		/// Gets a presentation name for specified type, at a level where the access path establishes the
		/// type as being a type to be presented.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>
		/// Presentation name of the type; or null if the type is not to be presented.
		/// </returns>
		public string GetTypeName(Type type)
		{
			// Null means the type is not presented. By their remarks, GetTypeColumns and
			// GetTypeIconGuids are then not called.
			return null;
		}

		/// <summary>
		/// Notification that specified node has been created.
		/// </summary>
		/// <param name="node">The node</param>
		/// <remarks>
		/// <para>This method is only called for nodes of which the background type is this presentation's node type.</para>
		/// </remarks>
		public void NodeCreated(object node)
		{
		}

		/// <summary>
		/// Notification that specified node has been edited.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="oldNodePath"></param>
		/// <param name="browsePresentationHost">Reference to browse presentation host.</param>
		/// <remarks>
		/// <para>This method is only called for nodes of which the background type is this presentation's node type.</para>
		/// </remarks>
		public void NodeEdited(object node, IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost)
		{
			// ReSharper disable once UnusedVariable
			var oldNodePathList = oldNodePath as IList<object> ?? oldNodePath.ToList();
		}

		/// <summary>
		/// Determines whether auto-expand should be attempted for node at specified node path.
		/// </summary>
		/// <param name="nodePath">The node path, as a listing of nodes up to the root node.</param>
		/// <returns>
		/// True if the specified node should be auto-expanded;
		/// false if the specified node should remain in its current state.
		/// </returns>
		/// <remarks>
		/// <para>This method is only called for nodes of which the background type is this presentation's node type.</para>
		/// </remarks>
		public bool ShouldAutoExpand(IEnumerable<object> nodePath)
		{
			// ReSharper disable once UnusedVariable
			var nodePathList = nodePath as IList<object> ?? nodePath.ToList();

			// Metadata nodes keep whatever expansion state they already have.
			return false;
		}

		/// <summary>
		/// Modifies the style of specified node.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="nodeStates">Node states.</param>
		/// <param name="nodeStyle">The node style.</param>
		/// <returns>
		/// Modified node style; true if node style was modified, false if node style modification is to be ignored.
		/// </returns>
		/// <remarks>
		/// <para>This method is only called for nodes of which the background type is this presentation's node type.</para>
		/// </remarks>
		public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
		{
			// The node object may be null for some calls
			// ReSharper disable once MergeCastWithTypeCheck // C#6: use null-conditional operator
			var metaDataNode = node as UADataSetMetaDataBrowseNode;
			// Only metadata nodes are restyled. Null or foreign nodes fall through and keep the
			// host's style.
			if (metaDataNode != null)
			{
				// The Font constructor that takes a prototype applies exactly the given style. The
				// result is an italic-only copy, so any bold, underline or other flags on the
				// inherited font are not carried over.
				nodeStyle.Font = new System.Drawing.Font(nodeStyle.Font, System.Drawing.FontStyle.Italic);
				// True tells the host to apply the modified style. Every metadata node is drawn in
				// italics whatever nodeStates holds.
				return true;
			}
			// False means the host ignores any style change for this node.
			return false;
		}

		#endregion

		#region Invariant-Checking CustomMethods

		/// <summary>
		/// Object invariant.
		/// </summary>
		[UsedImplicitly]
		[SuppressMessage("Style", "IDE0051:Remove unused private members", Justification = "ObjectInvariant for code contracts")]
		private void ObjectInvariant()
		{
		}

		#endregion

		#region Private Fields

		/// <summary>
		/// Presentation scheme to use for providing the rich text.
		/// </summary>
		[NotNull]
		private PresentationScheme _presentationScheme = new PresentationScheme();

		/// <summary>
		/// Content facet provider.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private IFacetProvider<IContent> _contentFacetProvider = new AttributeBasedFacetProvider<IContent>();

		#endregion
	}
}
