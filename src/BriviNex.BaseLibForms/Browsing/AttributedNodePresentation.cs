using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Drawing;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Provides browse presenter information based on attributes.
    /// </summary>
    [ComVisible(false)]
    public class AttributedNodePresentation : INodePresentation
    {
        /// <summary>
        /// Default value for the <see cref="PresentationAttributes"/> property.
        /// </summary>
        public const PresentationAttributes DefaultPresentationAttributes = PresentationAttributes.All;

        /// <summary>
        /// The set of types to present.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ElementsNotNull]
        private readonly HashSet<Type> _types = new HashSet<Type>();

        /// <summary>
        /// Constructs a new instance of the class.
        /// </summary>
        /// <param name="types">Collection of types to present.</param>
        public AttributedNodePresentation([NotNull] IEnumerable<Type> types)
            : this(Always.PassThroughNonNull(types, nameof(types)), PresentationAttributes.All)
        {
        }

        /// <summary>
        /// Constructs a new instance of the class.
        /// </summary>
        /// <param name="types">Collection of types to present.</param>
        /// <param name="presentationAttributes">Allows to control what attributes are used.</param>
        // ReSharper disable once NotNullMemberIsNotInitialized
        public AttributedNodePresentation([NotNull] IEnumerable<Type> types,
            PresentationAttributes presentationAttributes)
        {
            // Only the sequence is checked for null here, not its elements.
            Always.RequiresNotNull(types, nameof(types));

            // The setter is private, so this constructor is the only place the flags are set.
            PresentationAttributes = presentationAttributes;
            // Types is a HashSet, so duplicate types collapse. It is also the live set exposed by
            // the Types property, so later changes affect PresentType at once. Icon GUIDs already
            // cached per type stay as they are.
            Types.AddRange(types);
        }

        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        /// <summary>
        /// Each call makes a new GUID, so the caller must cache the result per type.
        /// GetTypeIconGuids does this through TypeIconGuidDictionary. The GUIDs come from
        /// Guid.NewGuid, so they differ from one process run to the next.
        /// </summary>
        private static Guid? CreateTypeIconGuid([NotNull] Type type)
        {
            var image = GetTypeImage(type);
            if (image == null)
                return null;

            var iconGuid = Guid.NewGuid();
            // IconImageDictionary is static and shared by all instances, so writes to it go
            // through the Serialize lock.
            lock (Serialize)
            {
                IconImageDictionary.AddNew(iconGuid, image);
            }

            return iconGuid;
        }

        [CanBeNull]
        private static Image? GetTypeImage([NotNull] Type type)
        {
            // Without a ToolboxBitmapAttribute the type gets no image, and so no icon GUID.
            ToolboxBitmapAttribute toolboxBitmapAttribute = type.SelectSingleCustomAttribute<ToolboxBitmapAttribute>();
            if (toolboxBitmapAttribute == null)
                return null;
            Image image = toolboxBitmapAttribute.GetImage(type)!;

            return image;
        }

        #region Interface INodePresentation

        /// <summary>
        /// A bitwise combination of values that control what attributes are used.
        /// </summary>
        public PresentationAttributes PresentationAttributes { get; private set; }

        /// <summary>
        /// The set of types to present.
        /// </summary>
        [NotNull]
        [ElementsNotNull]
        public HashSet<Type> Types => _types;

        /// <summary>
        /// Creates a new node when user requests a "create node" action.
        /// </summary>
        /// <param name="parentNode">An object that serves as the parent node.
        /// Cannot be <b>null</b>.</param>
        /// <param name="type">Requested type of the node within the browse tree. Cannot be <b>null</b>.</param>
        /// <param name="nodeCreated">When this method returns and the return value is <b>true</b>,
        /// contains an object that is the created node.
        /// When this method returns and the return value is <b>false</b>,
        /// this parameter is undefined. </param>
        /// <returns><b>true</b> if the node was created; <b>false</b> otherwise.
        /// If <b>false</b>, nothing is done. The presenter is not required to create the node, but usually does.</returns>
        /// <remarks>
        /// The host is expected to update the browse tree to reflect the created node.
        /// </remarks>
        public bool CreateNode(object parentNode, Type type, object? creationInfo, IBrowsePresentationHost browsePresentationHost, out object? nodeCreated, out bool shouldAutoExpand)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));
            Always.RequiresNotNull(type, nameof(type));

            // Initialize output values
            nodeCreated = null;
            shouldAutoExpand = false;

            // Returning false tells the host that nothing was created, so nodeCreated stays null.
            return false;
        }

        /// <summary>
        /// Edits a node when the user requests an "edit node" action.
        /// </summary>
        /// <param name="oldNodePath">Enumeration of objects that forms the node path to edit.
        /// Cannot be <b>null</b>. The last element in the sequence is the node to edit. If a node in the path
        /// implements the <see cref="INode"/> interface, it must return a valid URI in the return value of
        /// the <see cref="INode.GetUri">INode.GetUri</see> method.
        /// </param>
        /// <param name="browsePresentationHost">An interface through which the presentation
        /// interacts with its host.</param>
        /// <param name="newNode">When this method
        /// returns and the return value is <b>true</b>, contains an object that is the edited node.
        /// When this method returns and the return value is <b>false</b>, this parameter is
        /// undefined. It can point to the same node as the updated node, or to a new one.</param>
        /// <returns><b>true</b> if the node was edited; <b>false</b> otherwise. If <b>false</b>, nothing is done.
        /// The presenter is not required to edit the node, but usually does.</returns>
        /// <remarks>
        /// The host is expected to update the browse tree to reflect the edited node.
        /// </remarks>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
            Justification = "Cannot separate into smaller methods")]
        public bool EditNode(IEnumerable<object> oldNodePath,
            IBrowsePresentationHost browsePresentationHost, out object? newNode)
        {
            Always.RequiresNotNull(oldNodePath, nameof(oldNodePath));
            // The list is materialized so the per-element null check does not consume a one-shot
            // sequence.
            IEnumerable<object>? oldNodePath2 = oldNodePath as IList<object> ?? oldNodePath.ToList();
            Always.Requires(Check.ForAll(oldNodePath2, o => o != null));

            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

            // Initialize output values
            newNode = null;

            // Returning false tells the host that nothing was edited, so newNode stays null.
            return false;
        }

        /// <summary>
        /// Returns an enumeration icons of browse states, using which the child node can be browsed.
        /// </summary>
        /// <param name="iconGuid">Identifier of the icon. Must be a valid icon identifier,
        /// which was obtained from some browse node, by calling its
        /// <see cref="GetNodeIconGuids">GetNodeIconGuids</see> method.</param>
        /// <returns>An enumerable collection of objects that represent icons of browse states,
        /// using which the child node can be browsed.
        /// If no such icons exist, the enumeration is empty.</returns>
        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            Image image;
            // Only the dictionary lookup is done under the lock. The Bitmap copy below is made
            // outside it.
            lock (Serialize)
            {
                // An unknown GUID, including one never issued by GetTypeIconGuids, gives an empty
                // sequence rather than an exception.
                if (!IconImageDictionary.TryGetValue(iconGuid, out image!))
                    return Enumerable.Empty<BrowseStateIcon>();
            }

            Bitmap? bitmap = null;
            try
            {
                // The cached image is copied, so the shared dictionary entry is never handed out.
                // On success the copy goes into the returned BrowseStateIcon and is not disposed
                // here.
                bitmap = new Bitmap(image);
                // Obtain the transparent color
                Color transparentColor = bitmap.Height >= 1 ? bitmap.GetTransparentColor() : Color.White;
                // The transparent colour comes from the bitmap itself. A bitmap with no rows falls
                // back to White instead.
                return EnumerableUtilities.One(new BrowseStateIcon(bitmap, transparentColor));
            }
            catch (Exception)
            {
                // The copy is disposed only on failure, and the exception is then rethrown
                // unchanged.
                bitmap?.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Returns information about node properties (displayed in additional display columns).
        /// </summary>
        /// <param name="columnGuid">Identifies the displayed column.</param>
        /// <returns>An object that represents parameters of a column. If <b>null</b>, the default parameters
        /// are used.</returns>
        public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
        {
            return null;
        }

        /// <summary>
        /// Gets a list of identifiers of display columns that should be displayed for the given parent node.
        /// </summary>
        /// <param name="parentNode">Object that serves as the parent node.</param>
        /// <returns>An enumeration of column identifiers.</returns>
        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Returns column content for the specified node.
        /// </summary>
        /// <param name="node">Object that serves as a node in the browse tree.</param>
        /// <param name="columnGuid">Identifies the displayed column.</param>
        /// <returns>String that is a content of the column for the specified node.</returns>
        public string? GetContent(object node, Guid columnGuid)
        {
            Always.RequiresNotNull(node, nameof(node));

            // With the Description flag cleared, no content is returned for any column.
            if ((PresentationAttributes & PresentationAttributes.Description) == 0)
                return null;

            // Only the tooltip column is served, so the description becomes the node's tooltip
            // text.
            if (columnGuid != ColumnGuids.Tooltip)
                return null;

            // Check if the type is about to be presented
            Type type = node.GetType();
            // The node's runtime type is tested, not a declared type. Nodes of subclasses or
            // implementers of a listed type therefore qualify too.
            if (!PresentType(type))
                return null;

            var descriptionAttribute = type.SelectSingleCustomAttribute<DescriptionAttribute>();
            // A presented type without a DescriptionAttribute gives null, so the host shows
            // nothing.
            if (descriptionAttribute == null)
                return null;
            else
                return descriptionAttribute.Description;
        }

        /// <summary>
        /// Returns an enumerable collection of context menu items that shell be presented for a given node.
        /// </summary>
        /// <param name="nodePath">Enumeration of objects that forms the node path to get the menu for.
        /// The last element in the sequence is the node for which the menu is returned.</param>
        /// <param name="isManual"><b>true</b> if the "Browse as Manual..." behavior was requested.</param>
        /// <param name="view">Active <see cref="BrowseNodesFormViews">visible controls</see> of the
        /// <see cref="BrowseNodesForm"/>.</param>
        /// <param name="browsePresentationHost">An interface through which the presentation
        /// interacts with its host.</param>
        /// <returns>An enumerable collection of context menu item objects.</returns>
        public IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath, bool isManual,
            BrowseNodesFormViews view, IBrowsePresentationHost browsePresentationHost)
        {
            Always.RequiresAllNotNull(nodePath, nameof(nodePath));
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));

            return Enumerable.Empty<ToolStripItem>();
        }

        /// <summary>
        /// Returns suggested name for the node being created, when the user requests a "create node" action.
        /// </summary>
        /// <param name="parentNode">An object that serves as the parent node. Cannot be <b>null</b>.</param>
        /// <param name="type">Requested type of the node within the browse tree. Cannot be <b>null</b>.</param>
        /// <returns>A string that is the suggested node name. Can be <b>null</b>.</returns>
        public string? GetCreateNodeNameHint(object parentNode, Type type)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));
            Always.RequiresNotNull(type, nameof(type));

            return null;
        }

        /// <summary>
        /// Returns a data object for subtrees selected for clipboard Copy or Drag&amp;Drop actions.
        /// </summary>
        /// <param name="nodePaths">Enumerable collection of object node paths for
        /// subtrees selected for clipboard Copy or Drag&amp;Drop actions. The last element in the sequence
        /// is the node of the subtree.  Cannot be <b>null</b>.</param>
        /// <param name="view"><see cref="BrowseNodesFormViews">Visible controls</see> of the
        /// <see cref="BrowseNodesForm"/>.</param>
        /// <param name="dataObject">When this method returns, contains an object that is a
        /// <see cref="IDataObject">data object</see>.
        /// The method returns the object, for example, for its base class, which is then extended.
        /// Can be <b>null</b>. Can be <b>null</b> if the returned value does not matter.</param>
        /// <returns><b>true</b> if the data object was obtained and altered; <b>false</b> otherwise.</returns>
        public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths, BrowseNodesFormViews view,
            out IDataObject? dataObject)
        {
            Always.RequiresNotNull(nodePaths, nameof(nodePaths));

            dataObject = null;
            return false;
        }

        /// <summary>
        /// Returns default filter when an attempt to get branch nodes is made.
        /// </summary>
        /// <param name="parentNode">Object that serves as the parent node.</param>
        /// <returns>An object that serves as a filter. Can be <b>null</b>.</returns>
        public object? GetDefaultBranchFilter(object parentNode)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            return null;
        }

        /// <summary>
        /// Returns default filter when an attempt to get leaf nodes is made.
        /// </summary>
        /// <param name="parentNode">Object that serves as the parent node.</param>
        /// <returns>An object that serves as a filter. Can be <b>null</b>.</returns>
        public object? GetDefaultLeafFilter(object parentNode)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));

            return null;
        }

        /// <summary>
        /// Returns displayed name for the given node.
        /// </summary>
        /// <param name="nodePath">Enumeration of objects that forms the node path to get the display name for.
        /// The last element in the sequence is the node for which the display name is returned.</param>
        /// <param name="view">Active <see cref="BrowseNodesFormViews">visible controls</see> of the
        /// <see cref="BrowseNodesForm"/>.</param>
        /// <returns>String that is the displayed name. <b>null</b> means that the node does not support it,
        /// and the default should be used (i.e. the last element of the <paramref name="nodePath"/>).</returns>
        /// <remarks>
        /// The displayed name is usually seen in the first column of the browse nodes tree view.
        /// </remarks>
        // ReSharper disable once SuggestBaseTypeForParameter
        // ReSharper disable once ParameterTypeCanBeEnumerable.Global
        public string? GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
        {
            Always.RequiresNotNull(nodePath, nameof(nodePath));
            // The path is materialized once. The null check and LastOrDefault then do not
            // enumerate a one-shot sequence twice.
            IEnumerable<object>? nodePath2 = nodePath as IList<object> ?? nodePath.ToList();
            Always.Requires(Check.ForAll(nodePath2, o => o != null));

            // An empty path gives null here, so the host's default name is used.
            object? node = nodePath2.LastOrDefault();
            if (node != null)
                return GetTypeName(node.GetType());

            return null;
        }

        /// <summary>
        /// Gets category, name and description of a browse state icon (legend) with the specified identifier.
        /// The icon is used to represent browse node state.
        /// </summary>
        /// <param name="iconGuid">Identifies the icon.</param>
        /// <param name="category">When the method returns, contains the icon legend category.</param>
        /// <param name="displayName">When the method returns, contains the legend display name.</param>
        /// <param name="description">When the method returns, contains the legend description.</param>
        /// <returns>If the icon is available, <b>true</b>, otherwise <b>false</b>.</returns>
        public bool GetIconGuidLegend(Guid iconGuid, out string? category, out string? displayName,
            out string? description)
        {
            category = null;
            displayName = null;
            description = null;
            return false;
        }

        /// <summary>
        /// Returns a text to be displayed for editing, and a font to use.
        /// </summary>
        /// <param name="parentNodePath">Enumeration of objects that forms the parent node path.
        /// The last element in the sequence is the parent node.  Cannot be <b>null</b>.
        /// If the last element implements the <see cref="INode"/> interface,
        /// it must return a valid URI in the return value of the
        /// <see cref="INode.GetUri">INode.GetUri</see> method.
        /// </param>
        /// <param name="node">Object that serves as a node in the browse tree.
        /// When used on node types that do not support their instantiation, this value will be <b>null</b>.</param>
        /// <param name="type">Requested type of the node within the browse tree. Cannot be <b>null</b>.</param>
        /// <param name="view"><see cref="BrowseNodesFormViews">Visible controls</see> of the
        /// <see cref="BrowseNodesForm"/>.</param>
        /// <param name="text">Text to be edited, for example string value of the node being edited.
        /// This is an input/output parameter: an input value describes the input text that is generally obtained
        /// from the <paramref name="node"/>, and must not be <b>null</b>. If the method returns <b>true</b>,
        /// the parameter contains an output value, if the method is able to provide a different text to edit.</param>
        /// <param name="selectionStart">The starting position of text selection.</param>
        /// <param name="selectionLength">The number of characters to be selected from the text input.</param>
        /// <param name="font">If the method returns <b>true</b>, this may contain a font to be used instead of the
        /// default. Can be <b>null</b>.</param>
        /// <returns><b>true</b> to override normal text and selection; <b>false</b> to keep the
        /// default behavior.</returns>
        /// <remarks>
        /// This method will be called only if the <see cref="BrowseNodesForm"/> can determine that the node is,
        /// in fact, editable. If you return <b>false</b> from the method, please return the same text as generally obtained
        /// from the <paramref name="node"/>.
        ///</remarks>
        public bool GetTextForEditing(IEnumerable<object> parentNodePath, object? node, Type type,
            BrowseNodesFormViews view, ref string text, ref int selectionStart, ref int selectionLength,
            ref Font? font)
        {
            Always.RequiresNotNull(parentNodePath, nameof(parentNodePath));
            // A list is reused as is. Any other sequence is copied once before the element check.
            IEnumerable<object>? parentNodePath2 = parentNodePath as IList<object> ?? parentNodePath.ToList();
            Always.Requires(Check.ForAll(parentNodePath2, o => o != null));

            Always.RequiresNotNull(type!, nameof(type));

            return false;
        }

        /// <summary>
        /// Returns a type name (useful for select ordering).
        /// </summary>
        /// <param name="type">Type to get the type name for.</param>
        /// <returns>A string that is the type name. Can be <b>null</b>.</returns>
        public string? GetTypeName(Type type)
        {
            Always.RequiresNotNull(type, nameof(type));

            // The flag is tested before any reflection, so a cleared DisplayName flag costs no
            // attribute lookup.
            if ((PresentationAttributes & PresentationAttributes.DisplayName) == 0)
                return null;

            // Check if the type is about to be presented
            if (!PresentType(type))
                return null;

            var displayNameAttribute = type.SelectSingleCustomAttribute<DisplayNameAttribute>(false);
            // A type without a DisplayNameAttribute gives null, and the host then falls back to
            // its default name.
            if (displayNameAttribute == null)
                return null;
            else
                return displayNameAttribute.DisplayName;
        }

        /// <summary>
        /// Returns the text presented in the bottom information area of a <see cref="BrowseNodesForm">BrowseNodesForm</see>.
        /// </summary>
        /// <param name="node">A browse node object that serves as a node in the browse tree.</param>
        /// <returns>A string text presented in the bottom information area of a BrowseNodesForm form,
        /// or <b>null</b>.</returns>
        public string? GetInfoText(object node)
        {
            Always.RequiresNotNull(node, nameof(node));

            return null;
        }

        /// <summary>
        /// Gets an enumerable collection of icon identifiers to use for the given node.
        /// </summary>
        /// <param name="node">Object that serves as a node in the browse tree.</param>
        /// <returns>An enumerable collection of <see cref="Guid">GUIDs</see>, each of which can be passed to the
        /// <see cref="GetBrowseStateIcons">GetBrowseStateIcons</see> method to get corresponding icons.
        /// No icons is expected to be returned if the node has no styles to modify (see
        /// <see cref="GetNodeIconGuids">GetNodeIconGuids</see> method).</returns>
        /// <remarks>
        /// The enumeration must have appropriate GUIDs in matching sequence with the value returned
        /// from the <see cref="GetTypeIconGuids">GetTypeIconGuids</see> method. Failure to do that
        /// can cause an ArgumentOutOfRangeException in the call to the
        /// <see cref="ModifyNodeStyle">ModifyNodeStyle</see> method.
        /// </remarks>
        public IEnumerable<Guid?> GetNodeIconGuids(object node, bool isManual)
        {
            Always.RequiresNotNull(node, nameof(node));

            return Enumerable.Empty<Guid?>();
        }

        /// <summary>
        /// Gets an enumerable collection of identifiers of the columns that can display information
        /// for nodes of the specified type.
        /// </summary>
        /// <param name="type">Type of the node within the browse tree.</param>
        /// <returns>An enumerable collection of <see cref="Guid">GUIDs</see>, each of which corresponds
        /// to a column ID that can be displayed for the given node type.</returns>
        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            Always.RequiresNotNull(type, nameof(type));

            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// Gets an enumerable collection of identifiers of the icons that can be used for nodes of the specified type.
        /// </summary>
        /// <param name="type">Type of the node within the browse tree.</param>
        /// <returns>An enumerable collection of <see cref="Guid">GUIDs</see>, each of which can be passed to the
        /// <see cref="GetBrowseStateIcons">GetBrowseStateIcons</see> method to get corresponding icons.</returns>
        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            Always.RequiresNotNull(type, nameof(type));

            // Check whether to provide the icons
            if ((PresentationAttributes & PresentationAttributes.ToolboxBitmap) == 0)
                return Enumerable.Empty<Guid>();

            // Check if the type is about to be presented
            if (!PresentType(type))
                return Enumerable.Empty<Guid>();

            Guid? iconGuid;
            lock (Serialize)
            {
                // The lookup and the insert happen under one lock, so two threads can never create
                // two GUIDs for the same type. Types without a toolbox bitmap are cached as null,
                // so their attributes are not inspected again.
                if (!TypeIconGuidDictionary.TryGetValue(type, out iconGuid))
                {
                    // CreateTypeIconGuid takes Serialize again while this thread already holds it.
                    // Monitor locks re-enter on the same thread, so the nested lock does not
                    // block.
                    iconGuid = CreateTypeIconGuid(type);
                    TypeIconGuidDictionary.AddNew(type, iconGuid);
                }
            }
            // A cached null means the type has no toolbox bitmap, so no icon is offered.
            if (!iconGuid.HasValue)
                return Enumerable.Empty<Guid>();

            // The same GUID is returned for a type on every call and by every instance. It is the
            // key that GetBrowseStateIcons uses to find the image in IconImageDictionary.
            return EnumerableUtilities.One(iconGuid.Value);
        }

        /// <summary>
        /// Modifies the appearance of a node (and related nodes).
        /// </summary>
        /// <param name="node">Object that serves as a node in the browse tree.
        /// The last element in the sequence is the node for which the node style must be modified.</param>
        /// <param name="nodeStates">One or more bitwise flags describing different states of the node.</param>
        /// <param name="nodeStyle">An object that serves as a node style.</param>
        /// <returns><b>true</b> if the node style was changed; <b>false</b> otherwise.</returns>
        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            Always.RequiresNotNull(node, nameof(node));
            Always.RequiresNotNull(nodeStyle, nameof(nodeStyle));

            return false;
        }

        /// <summary>
        /// Called when a node has been successfully created.
        /// </summary>
        /// <param name="node">Object that serves as a node in the browse tree.
        /// The last element of the sequence is the node that has been created.</param>
        public void NodeCreated(object node)
        {
            Always.RequiresNotNull(node, nameof(node));
        }

        /// <summary>
        /// Called when a node has been successfully edited.
        /// </summary>
        /// <param name="node">Object that serves as the edited node: The last element of the
        /// sequence is the node that was supposed to have been edited.</param>
        /// <param name="oldNode">The original node.</param>
        /// <remarks>
        /// The value of <paramref name="node"/> can be the same as the value of <paramref name="oldNode"/>,
        /// or a totally different object.
        /// </remarks>
        public void NodeEdited(object node, IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost)
        {
            Always.RequiresNotNull(node, nameof(node));
            Always.RequiresNotNull(oldNodePath, nameof(oldNodePath));
        }

        /// <summary>
        /// Gets whether the node path should be automatically expanded.
        /// </summary>
        /// <param name="nodePath">Enumeration of objects that forms the node path to get the information for.
        /// The last element in the sequence is the node for which is this test.</param>
        /// <returns><b>true</b> if the node path should be automatically expanded; <b>false</b> otherwise.</returns>
        public bool ShouldAutoExpand(IEnumerable<object> nodePath)
        {
            Always.RequiresNotNull(nodePath, nameof(nodePath));
            // A list is reused as is. Any other sequence is copied once before the element check.
            IEnumerable<object> nodePath2 = nodePath as IList<object> ?? nodePath.ToList();
            Always.Requires(Check.ForAll(nodePath2, o => o != null));

            return false;
        }

        #endregion

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Determines if a type should be presented.
        /// </summary>
        /// <param name="typeToTest">Type to examine. Cannot be <b>null</b>.</param>
        /// <returns><b>true</b>if the type should be presented; <b>false</b> otherwise.</returns>
        private bool PresentType([NotNull] Type typeToTest)
        {
            // The checks run cheapest first: exact match, then subclass, then IsAssignableFrom.
            // The last check also accepts types that implement an interface listed in Types. An
            // empty Types set never presents anything.
            if (Types.Contains(typeToTest))
                return true;
            else if (Types.Any(typeToTest.IsSubclassOf))
                return true;
            else if (Types.Any(type => type.IsAssignableFrom(typeToTest)))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Contains pairs of (GUID, bitmap image) for the generated toolbox bitmap icons.
        /// </summary>
        /// <remarks>
        /// Icons are obtained from respective types through the <see cref="ToolboxBitmapAttribute"/>
        /// attribute.
        /// </remarks>
        [NotNull]
        [ElementsNotNull]
        private static readonly Dictionary<Guid, Image> IconImageDictionary = new Dictionary<Guid, Image>();
        
        /// <summary>
        /// This lock guards both static dictionaries. The shown code never removes entries, so
        /// cached images and GUIDs stay for the life of the process.
        /// </summary>
        [NotNull]
        private static readonly object Serialize = new object();

        /// <summary>
        /// Contains pairs of (type, icon GUID) for that types that have icons.
        /// </summary>
        [NotNull]
        private static readonly Dictionary<Type, Guid?> TypeIconGuidDictionary = new Dictionary<Type, Guid?>();
    }
}
