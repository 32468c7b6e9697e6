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
	/// Node presentation for <see cref="BriviNex.EasyOpc.UA.Browsing.Internal.PubSub.UADataSetWriterBrowseNode"/>.
	/// </summary>
	[GeneratedTestCategory("OpcUA")]
	internal class UADataSetWriterNodePresentation : INodePresentation
	{
		#region Constants

		/// <summary>
		/// Shared key that links GetNodeIconGuids to GetBrowseStateIcons and GetIconGuidLegend. All
		/// three match on this exact value.
		/// </summary>
		private static readonly Guid DataSetWriterIconGuid = new Guid("{E6F43FA1-0C2D-4E96-86C8-75D15AC6D72A}");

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
			// Null is rejected so that GetInfoText always has a scheme to pass to GetMedia.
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
			// The out values are still assigned because C# requires it.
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
			// GetNodeIconGuids hands out only this GUID. A new icon GUID must be handled here, in
			// GetIconGuidLegend and in GetNodeIconGuids together, or the host receives the
			// exception below.
			if (iconGuid == DataSetWriterIconGuid)
			{
				// One icon covers every browse state. The explicit conversion turns the resource
				// into a BrowseStateIcon.
				return new[] { (BrowseStateIcon)Resources.UADataSetWriter };
			}
			// Any other GUID breaks the calling contract in the remarks above. Its fixed error
			// identifier differs from the one in the metadata presentation.
			throw new ArgumentException("Icon GUID unknown to this OPC-UA dataset writer node presentation.", nameof(iconGuid)).
				SetErrorId("BriviNex.{ECE96B4F}");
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
			// No column GUID is ever returned, so there are no parameters to supply.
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
			// The tooltip is served through column content under the tooltip column GUID. Any
			// other column GUID gets null, since this presentation lists no columns.
			if (columnGuid == ColumnGuids.Tooltip)
			{
				var nodeWrapper = node as UADataSetWriterBrowseNode;
				if (nodeWrapper != null)
				{
					var element = nodeWrapper.Wrapped;
					// Wrapped can be null. Only a node whose element exists and has Enabled false
					// gets the explanation. ModifyNodeStyle greys the node on exactly this
					// condition, so keep both checks in step or the tooltip and the grey text will
					// disagree.
					if ((element != null) && (element.Enabled == false))
					{
						RichTextBuilder builder = new RichTextBuilder();
						// The style is captured before grey is applied. SetStyle(start) restores
						// it, so only the word UNAVAILABLE is grey, matching the grey node text
						// that ModifyNodeStyle sets for the same condition.
						RichTextStyle start = builder.Style;
						// The resulting text reads "The node is shown as UNAVAILABLE, because the
						// Enabled flag on the dataset writer in the PubSub configuration is
						// cleared." Only UNAVAILABLE is grey; the rest keeps the starting style.
						builder.AppendText("The node is shown as ").
							SetColor(System.Drawing.Color.Gray).
							AppendText("UNAVAILABLE").
							SetStyle(start).
							AppendText(
								", because the Enabled flag on the dataset writer in the PubSub configuration is cleared.");
						// The builder's text is returned as the tooltip content.
						return builder.ToString();
					}
				}
			}
			// Enabled writers, nodes without an element, foreign nodes and other columns get no
			// content.
			return null;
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
			// ReSharper disable once MergeCastWithTypeCheck // C#6: use null-conditional operator
			var node = nodePathList.LastOrDefault() as UADataSetWriterBrowseNode;
			if (node != null)
			{
				// The tree label is the wrapped configuration element's Name, not a fixed text, so
				// it follows the writer's name in the configuration.
				return node.Wrapped?.Name;
			}

			// Null lets the host fall back to the node's own display name. This happens for an
			// empty path or a last element of another type.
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
			if (iconGuid == DataSetWriterIconGuid)
			{
				category = "OPC UA PubSub";
				displayName = "DataSet Writer";
				// The description is null here, whereas the metadata presentation returns an empty
				// string. The legend still counts as found.
				description = null;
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

			// Returning false means the host never shows an edit textbox, so the writer's name
			// cannot be changed in the tree.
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
			var writerNode = node as UADataSetWriterBrowseNode;
			if (writerNode != null)
			{
				// Same facet identifier string as in the metadata presentation. A writer node with
				// no such facet gives null.
				IContent content = this.ContentFacetProvider.GetObjectFacet<IContent>(writerNode, "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}", null);
				// The null-conditional turns a missing facet into a null result. A media object
				// that is not a string would make the cast throw InvalidCastException.
				return (string) content?.GetMedia("application/rtf", this.PresentationScheme);
			}

			// Null nodes and nodes of other types get no info text.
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
			var writerNode = node as UADataSetWriterBrowseNode;
			if (writerNode != null)
			{
				// Exactly one icon GUID per writer node, whether enabled or not. Disabled state is
				// shown by colour, not by icon.
				return new Guid?[] { DataSetWriterIconGuid };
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
			// Null means the type is not presented, so GetTypeColumns and GetTypeIconGuids are not
			// called for it.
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

			// Writer nodes keep whatever expansion state they already have.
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
			var writerNode = node as UADataSetWriterBrowseNode;
			if (writerNode != null)
			{
				var element = writerNode.Wrapped;
				// This is the same condition GetContent uses for the tooltip. An enabled writer,
				// or one without an element, keeps the host's style.
				if ((element != null) && (element.Enabled == false))
				{
					// Only the colour changes; the font stays as the host supplied it.
					nodeStyle.Color = System.Drawing.Color.Gray;
					// True tells the host to apply the grey colour.
					return true;
				}
			}
			// False leaves the host's styling for enabled writers and for foreign or null nodes.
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
