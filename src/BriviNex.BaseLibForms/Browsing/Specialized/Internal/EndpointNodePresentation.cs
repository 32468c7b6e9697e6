using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;
using JetBrains.Annotations;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.ComponentModel.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Browsing.Extensions;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Design.Extensions;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{
    // ReSharper disable NotResolvedInText

    /// <summary>
    /// Implements <see cref="INodePresentation"/> specifically for endpoint Browse-trees.
    /// </summary>
    /// <preliminary/>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class EndpointNodePresentation<TEndpointBrowseNode, THostBrowseNode> : INodePresentation
        where TEndpointBrowseNode : IEndpointBrowseNode
        where THostBrowseNode : HostBrowseNode
    {
        #region Private Fields

        // ReSharper disable MemberCanBePrivate.Global

        /// <summary>
        /// The icon guid for endpoints whose connection has been locked.
        /// </summary>
        /// <remarks>
        /// Guid of ConnectionLock16.BMP
        /// </remarks>
        private static readonly Guid ConnectionLockedIconGuid = new Guid("{F88ACC3A-8C1D-49E5-9382-3C145CBDE4EF}");

        /// <summary>
        /// The icon guid for dirty nodes (nodes that have been modified from their initial state).
        /// </summary>
        private static readonly Guid DirtyIconGuid = new Guid("{8F8EE1BB-1C63-4872-A0B7-1B5B1E9EE742}");

        /// <summary>
        /// The icon unique identifier for endpoints.
        /// </summary>
        /// <remarks>
        /// Guid of Wheel.bmp
        /// </remarks>
        private static readonly Guid EndpointIconGuid =
            new Guid("{A6B0E8EE-1A34-42FD-A869-6F1695A0B94E}");

        /// <summary>
        /// The backing field is written only through the PresentationScheme setter, which keeps it
        /// non-null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private PresentationScheme _presentationScheme;

        #endregion // Private Fields

        #region Constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <remarks>
        /// Required to be able to create instances from XML.
        /// </remarks>
        public EndpointNodePresentation()
        {
            // The scheme is assigned through the property, so the field is non-null from
            // construction onwards.
            PresentationScheme = new PresentationScheme();
        }

        #endregion // Constructor

        #region Public Properties

        /// <summary>
        /// Gets or sets the presentation scheme.
        /// </summary>
        /// <value>
        /// A <see cref="PresentationScheme"/> object that represents the overall color look. Cannot be <c>null</c>.
        /// </value>
        /// <remarks>
        /// The default value is PresentationScheme: all the colors are calculated automatically.
        /// User can override each individually, e.g. to have a consistent color scheme between a tree view
        /// and the node detail view in the invariable part. By setting all the colors of the Presentation to be the same
        /// as the color values of the other, both views can look totally identical.
        /// </remarks>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme
        {
            get { return _presentationScheme; }
            set
            {
                // Null is rejected here, so the getter never returns null. GetInfoText relies on
                // this when it passes the scheme on.
                Always.RequiresNotNull(value, nameof(value));
                _presentationScheme = value;
            }
        }

        /// <summary>
        /// Gets the special-node foreground color.
        /// </summary>
        /// <value>
        /// A <see cref="Color"/> object of the color to be used for text of special nodes.
        /// </value>
        /// <remarks>
        /// This property is not used by the library at this time, but it is provided for use by user code,
        /// when <see cref="ModifyNodeStyle"/> method is overriden. The way how the text is rendered for a special node
        /// is application dependent and may not be appropriate for a general class.
        /// </remarks>
        public Color SpecialNodeColor
        {
            // This colour is fixed and is not derived from PresentationScheme. ModifyNodeStyle
            // uses it for special nodes, and overrides may use it elsewhere.
            get { return Color.Maroon; }
        }

        #endregion // Public Properties

        #region INodePresentation Members

        /// <summary>
        /// Performs the creation of a node.
        /// </summary>
        /// <param name="parentNode">
        /// The context of the parent node under which to create the node.
        /// Cannot be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
        /// </param>
        /// <param name="type">
        /// Type of the node creation context to be created, achieving even more fine-grained creation of Browse-trees.
        /// Cannot be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
        /// </param>
        /// <param name="creationInfo">
        /// Information needed for the creation process.
        /// Can be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
        /// </param>
        /// <param name="browsePresentationHost">
        /// The host for the presentation of the data contained in Browse-trees, supplied by the actual user control.
        /// Cannot be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
        /// </param>
        /// <param name="nodeCreated">Returns the newly created node.</param>
        /// <param name="shouldAutoExpand">
        /// Returns whether the <paramref name="nodeCreated"/> created should automatically be expanded.
        /// Not meaningful for leaf nodes.
        /// </param>
        /// <returns>
        /// <c>true</c> if the node has been created; <c>false</c> otherwise (with <paramref name="nodeCreated"/> being a <c>null</c> reference).
        /// </returns>
        public virtual bool CreateNode(object parentNode, Type type, object creationInfo,
            IBrowsePresentationHost browsePresentationHost, out object nodeCreated,
            out bool shouldAutoExpand)
        {
            // The arguments are validated even though creation is always declined.
            Always.RequiresNotNull(parentNode, nameof(parentNode));
            Always.RequiresNotNull(type, nameof(type));
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));
            // Both out values are assigned before returning false, as the language requires.
            // Callers get a null node and no auto-expand.
            nodeCreated = null;
            shouldAutoExpand = false;
            return false;
        }

        /// <summary>
        /// Performs the editing of a node.
        /// </summary>
        /// <param name="oldNodePath">The old context of a node to be edited. Cannot be a <c>null</c> (<c>Nothing</c> in Visual Basic)
        /// reference and cannot contain <c>null</c> (<c>Nothing</c> in Visual Basic) references.</param>
        /// <param name="browsePresentationHost">The host for the presentation of the data contained in Browse-trees, supplied by the actual user control.
        /// Cannot be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</param>
        /// <param name="newNode">Returns the "new" version of the node after the editing.
        /// It should be the same object instance if it was modified in-place.</param>
        /// <returns><c>true</c> if the node has been edited; <c>false</c> otherwise (with <paramref name="newNode"/> being a <c>null</c> reference).</returns>
        public bool EditNode(IEnumerable<object> oldNodePath,
            IBrowsePresentationHost browsePresentationHost, out object newNode)
        {
            Always.RequiresNotNull(oldNodePath, nameof(oldNodePath));
            // The sequence is materialised once so the null check and LastOrDefault do not
            // enumerate it twice.
            IList<object> oldNodePathList = (oldNodePath as IList<object>) ?? oldNodePath.ToList();
            // Every element of the path must be non-null. Only the last one is used below.
            Always.Requires(Check.ForAll(oldNodePathList, o => o != null), nameof(oldNodePath));
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));
            newNode = null;
            // The last path element is the node being edited. An empty path yields null, which
            // fails the type test below and returns false.
            object oldNodeAsObject = oldNodePathList.LastOrDefault();
            TEndpointBrowseNode endpointBrowseNode;
            // The pattern test is false for null as well as for other node types.
            if (oldNodeAsObject is TEndpointBrowseNode node)
                endpointBrowseNode = node;
            else
            // Editor cannot handle anything else then endpoint nodes. It shouldn't be called here anyway.
                return false;
            // Whether editing is reported as possible depends only on IsNewNode. New nodes are
            // refused. newNode stays null whatever is returned.
            return !IsNewNode(endpointBrowseNode);
        }

        /// <summary>
        /// Returns the names of the standard icons associated with the specified node context, child node context type
        /// and optional icon resource, based on its state of expanded and selected.
        /// </summary>
        /// <param name="iconGuid">The GUID of the icon.</param>
        /// <returns>
        /// A sequence of icon names for icons of the specified node in the requested state.
        /// The returned value should be cached, as this method may be called repeatedly
        /// in scenarios where <see cref="BrowseNodeCollection"/> is accessed repeatedly.
        /// </returns>
        /// <exception cref="ArgumentException"/>
        public virtual IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            // Specific icons
            if (iconGuid == DirtyIconGuid)
            {
                Bitmap dirtyIcon = Resource1.Dirty;
                // Each bitmap supplies its own transparent colour to the BrowseStateIcon.
                return new[] { new BrowseStateIcon(dirtyIcon, dirtyIcon.GetTransparentColor()) };
            }
            if (iconGuid == ConnectionLockedIconGuid)
            {
                Bitmap connectionLockedIcon = Resource1.ConnectionLock;
                return new[] { new BrowseStateIcon(connectionLockedIcon, connectionLockedIcon.GetTransparentColor()) };
            }
            if (iconGuid == EndpointIconGuid)
                return new[] { (BrowseStateIcon)Resource1.Wheel_turquoise };
            // Only the three icon GUIDs declared above are known. Any other GUID throws, so a new
            // icon must be handled here and in GetIconGuidLegend as well.
            throw new ArgumentException(Resource1.EndpointNodePresentation_UnknownIconGuid, nameof(iconGuid))
                .SetErrorId("BriviNex.{54AB17F8}");
        }

        /// <summary>
        /// Returns parameters of a particular column.
        /// </summary>
        /// <param name="columnGuid">The GUID of the column.</param>
        /// <returns>The column parameters.</returns>
        /// <remarks>
        /// If the returned object is not a <c>null</c> (<c>Nothing</c> in Visual Basic) reference, the column
        /// is added to the <see cref="BrowseNodesForm"/> regardless the return value of
        /// <see cref="GetColumnsForParent"/> method - for the node-specific column, the return value of
        /// <see cref="GetTypeColumns"/> method is irrelevant as well.
        /// </remarks>
        public virtual BrowseColumnParameters GetColumnParameters(Guid columnGuid)
        {
            // Null means no parameters for any column, so no column is added because of this
            // method.
            return null;
        }

        /// <summary>
        /// Returns the list of columns associated with the specified node.
        /// </summary>
        /// <param name="parentNode">The context of a node to obtain columns for. Cannot be
        /// a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</param>
        /// <returns>
        /// An collection of GUIDs, identifying individual columns. The returned collection should be cached,
        /// as this method may be called repeatedly in scenarios where <see cref="BrowseNodeCollection"/> is accessed repeatedly.
        /// </returns>
        /// <remarks>
        /// This method needs to work also for child nodes that were added,
        /// even if <see cref="BrowseNodeCollection.Populate"/> has not been called yet
        /// (but note that descendant-saving scenarios are generally <b>not</b> supported).
        /// </remarks>
        public virtual IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));
            // No columns are reported for any parent node.
            return Array.Empty<Guid>();
        }

        /// <summary>
        /// Returns the content of a cell in a particular column, associated with a particular node.
        /// </summary>
        /// <param name="node">The context of a node to obtain the content for. Cannot be
        /// a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</param>
        /// <param name="columnGuid">The GUID of the column.</param>
        /// <returns>
        /// The content to be presented by the cell.
        /// </returns>
        public virtual string GetContent(object node, Guid columnGuid)
        {
            Always.RequiresNotNull(node, nameof(node));
            // No cell content is supplied for any column.
            return null;
        }

        /// <summary>
        /// Performs a request for the set of context menu structures for specified node, given its state
        /// of expanded and selected.
        /// </summary>
        /// <param name="nodePath">The path of the node. Cannot be a <c>null</c> (<c>Nothing</c> in Visual Basic)
        /// reference and cannot contain <c>null</c> (<c>Nothing</c> in Visual Basic) references.</param>
        /// <param name="isManual">Indicates whether the node is currently being manually handled.</param>
        /// <param name="view">Specifies the particular view for which the menu item is requested for.</param>
        /// <param name="browsePresentationHost">The host for the presentation of the data contained in Browse-trees, supplied by the actual user control.
        /// Cannot be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</param>
        /// <returns>
        /// A sequence of .NET menu or menu items as returned by the native .NET context menu, or <c>null</c> /
        /// <c>Nothing</c> in Visual Basic if no menu structure is returned. Items will be grouped into several context menu
        /// groups or sections by <see cref="BrowseNodesForm"/>.
        /// </returns>
        public virtual IEnumerable<ToolStripItem> GetContextMenuItems(
            IEnumerable<object> nodePath, bool isManual, BrowseNodesFormViews view,
            IBrowsePresentationHost browsePresentationHost)
        {
            Always.RequiresNotNull(nodePath, nameof(nodePath));
            // The path is materialised once into a list because the sink lambda captures it. That
            // list is later passed to RefreshNode, possibly long after this call has returned.
            IReadOnlyList<object> nodePathList = nodePath.AsIReadOnlyList();
            Always.Requires(Check.ForAll(nodePathList, o => o != null), nameof(nodePath));
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));
            // The list is created before the view check, so even the early return hands back an
            // empty list, not null.
            List<ToolStripItem> toolStripItems = new List<ToolStripItem>();
            // For a command node, return empty list (no special items)
            if ((view & BrowseNodesFormViews.NodeCommand) != 0)
                return toolStripItems;
            // Passed nonnull check above
            // ReSharper disable once AssignNullToNotNullAttribute
            object oldNodeAsObject = nodePathList.LastOrDefault();
            if (oldNodeAsObject is TEndpointBrowseNode node)
            {
                // Passed nonnull check above
                // ReSharper disable once ArrangeThisQualifier
                // ReSharper disable once AssignNullToNotNullAttribute
                IServiceProvider parentServiceProvider = browsePresentationHost.ServiceProvider;
                // Going to do some designer initialization manually; prepare an appropriate service container.
                OverridingServiceProvider serviceContainer = new OverridingServiceProvider(parentServiceProvider);
                // This local is captured by both lambdas below. Later callbacks compare against
                // the descriptor read here when the menu was built, not against whatever
                // node.EndpointDescriptor holds at callback time.
                EndpointDescriptor endpointDescriptor = node.EndpointDescriptor;
                // The overriding sink always forwards the change to the parent's sink first, when
                // the parent has one. Only after that does it refresh this node, and only when the
                // changed value is this node's descriptor. Changes to any other value are passed
                // on but trigger no refresh here.
                serviceContainer.AddServiceOverride(typeof(IValueChangedNotificationSink),
                    new ActionValueChangedNotificationSink(value =>
                {
                    // The null-conditional call lets this work when the parent provider has no
                    // IValueChangedNotificationSink.
                    parentServiceProvider.GetService<IValueChangedNotificationSink>()?.OnValueChanged(value);
                    if (value == endpointDescriptor)
                        EndpointDescriptorChanged(nodePathList, browsePresentationHost);
                }));
                // The overriding browse context answers true when the parent context says it is
                // browsing the value. Otherwise it answers true only for this node's descriptor.
                // "== true" treats a missing parent context (null) as not browsing.
                serviceContainer.AddServiceOverride(typeof(IBrowseValueContext),
                    new FunctionDefinedBrowseValueContext(value =>
                {
                    if (parentServiceProvider.GetService<IBrowseValueContext>()?.AmBrowsing(value) == true)
                        return true;
                    return value == endpointDescriptor;
                }));
                // Passed nonnull check above
                // ReSharper disable once AssignNullToNotNullAttribute
                IDesigner designer = TypeDescriptorUtilities.CreateAndInitializeDesignerForValue(
                    endpointDescriptor, typeof(IDesigner), serviceContainer);
                // With no designer for the descriptor, the menu gets no verb items, and the
                // (empty) list is still returned rather than null.
                if (designer != null)
                {
                    // Verbs are inserted at an increasing index starting at zero. This keeps them
                    // in the designer's order and ahead of anything else in the list. For verbs A
                    // and B the list becomes [A, B].
                    int verbStartIndex = 0;
                    DesignerVerbCollection designerVerbs = designer.Verbs;
                    // A designer without a verb collection contributes nothing.
                    if (designerVerbs != null)
                    {
                        foreach (var toolStripItem in designerVerbs.ToToolStripItems())
                        {
                            toolStripItems.Insert(verbStartIndex++, toolStripItem);
                        }
                    }
                }
            }
            // The result is never null. Non-endpoint nodes and command views get an empty list.
            return toolStripItems;
        }

        /// <summary>
        /// Returns a hint string to be displayed by the user interface to the user when the particular node is being created.
        /// </summary>
        /// <param name="parentNode">The context of the parent node under which the node will be created.
        /// Cannot be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</param>
        /// <param name="type">The desired type of the node creation context.</param>
        /// <returns>
        /// A <see cref="String"/> object that contain the hint.
        /// </returns>
        /// <remarks>
        /// The default implementation returns a hard-coded value appropriate for endpoint context types.
        /// You can override the method to customize this behavior.
        /// </remarks>
        public virtual string GetCreateNodeNameHint(object parentNode, Type type)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));
            Always.RequiresNotNull(type, nameof(type));
            // The hint is given only for EndpointBrowseNode and its subclasses. Other types get
            // null.
            if (type.IsSameOrSubclassOf(typeof(EndpointBrowseNode)))
                return "Enter the endpoint URL, i.e. the network address that the Client wishes to use to access the Server.";
            return null;
        }

        /// <summary>
        /// Performs the creation of a <see cref="DataObject"/> for the nodes.
        /// </summary>
        /// <param name="nodePaths">Collection of the paths to the node contexts for which the request is issued (multi-select).</param>
        /// <param name="view">The particular view for which the data are requested for.</param>
        /// <param name="dataObject">The return data object.</param>
        /// <returns>
        /// <c>true</c> if the method handled the event; <c>false</c> otherwise.
        /// </returns>
        public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths, BrowseNodesFormViews view,
                                           out IDataObject dataObject)
        {
            Always.RequiresNotNull(nodePaths, nameof(nodePaths));
            // No data object is ever produced. False tells the caller the request was not handled.
            dataObject = null;
            return false;
        }

        /// <summary>
        /// Returns an appropriate default filter for a branch item (node with children) of a particular context.
        /// </summary>
        /// <param name="parentNode">The context of a node to obtain the filter for. Cannot be
        /// a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</param>
        /// <returns>This method returns an appropriate default filter value. If there is none,
        /// it returns a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</returns>
        public virtual object GetDefaultBranchFilter(object parentNode)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));
            return null;
        }

        /// <summary>
        /// Returns an appropriate default filter for a leaf item (node without children) of a particular context.
        /// </summary>
        /// <param name="parentNode">The context of the leaf node to obtain the filter for. Cannot be
        /// a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</param>
        /// <returns>This method returns an appropriate default filter value. If there is none, it returns a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</returns>
        public virtual object GetDefaultLeafFilter(object parentNode)
        {
            Always.RequiresNotNull(parentNode, nameof(parentNode));
            return null;
        }

        /// <summary>
        /// Returns the name to be displayed in the tree.
        /// </summary>
        /// <param name="nodePath">The path of the node. Cannot be a <c>null</c> (<c>Nothing</c> in Visual Basic)
        /// reference and cannot contain <c>null</c> (<c>Nothing</c> in Visual Basic) references.</param>
        /// <param name="view">Specifies the particular view for which the display name is requested for.</param>
        /// <returns>A <see cref="String"/> object that represents the display name. It can also be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</returns>
        public virtual string GetDisplayName(
            IEnumerable<object> nodePath, BrowseNodesFormViews view)
        {
            Always.RequiresNotNull(nodePath, nameof(nodePath));
            // The path is materialised once so the null check and LastOrDefault do not enumerate
            // it twice.
            IEnumerable<object> nodePathList = (nodePath as IList<object>) ?? nodePath.ToList();
            Always.Requires(Check.ForAll(nodePathList, o => o != null), nameof(nodePath));
            object oldNodeAsObject = nodePathList.LastOrDefault();
            if (oldNodeAsObject is TEndpointBrowseNode node)
            {
                // The blanking below is applied to the object that Clone returns. The node's own
                // descriptor is only read through that call, so the display text can drop parts of
                // the address without assigning to node.EndpointDescriptor.
                EndpointDescriptor endpointDescriptor = (EndpointDescriptor)node.EndpointDescriptor.Clone();
                // Clearing UserInfo keeps credentials embedded in the endpoint address out of the
                // tree label.
                endpointDescriptor.UserInfo = null;
                // The host is collapsed to "..." only when some ancestor in the path is a
                // THostBrowseNode. The last element is the endpoint node itself, so it is excluded
                // from this test. For a path [root, hostNode, endpointNode], a non-empty Host is
                // shown as "..."; for [root, endpointNode], the full Host stays. An empty or null
                // Host is left unchanged, so no "..." appears where there was no host.
                if (nodePathList.TakeAllButLast().Any(o => o is THostBrowseNode) &&
                        !string.IsNullOrEmpty(endpointDescriptor.Host))
                    endpointDescriptor.Host = "...";
                // The label is the ToString of the adjusted copy, so it never contains UserInfo.
                // Under a host node, it also never contains the host name.
                return endpointDescriptor.ToString();
            }

            // Nodes that are not TEndpointBrowseNode get no display name from this class.
            return null;
        }

        /// <summary>
        /// Returns the legend information for the specified icon.
        /// </summary>
        /// <param name="iconGuid">
        /// The GUID of the icon.
        /// </param>
        /// <param name="category">
        /// Returns legend category.
        /// </param>
        /// <param name="displayName">
        /// Returns legend display name.
        /// </param>
        /// <param name="description">
        /// Returns legend description.
        /// </param>
        /// <returns>
        /// <c>true</c> if the legend information exists; <c>false</c> otherwise.
        /// </returns>
        public virtual bool GetIconGuidLegend(Guid iconGuid, out string category, out string displayName,
                                              out string description)
        {
            // Only GUIDs grouped under "Networking" set this name. The dirty and locked GUIDs
            // return earlier under "Node States".
            string displayNameInCategory = null;

            if (iconGuid == DirtyIconGuid)
            {
                category = "Node States";
                displayName = "Modified";
                description = "The node has been modified from its initial state.";
                return true;
            }

            if (iconGuid == ConnectionLockedIconGuid)
            {
                category = "Node States";
                displayName = "Connection Locked";
                description = "The connection to the endpoint is locked.";
                return true;
            }

            if (iconGuid == EndpointIconGuid)
                displayNameInCategory = "Endpoint";
            // The "Networking" entries share one category and an empty description; only the
            // display name differs.
            if (displayNameInCategory != null)
            {
                category = "Networking";
                displayName = displayNameInCategory;
                description = "";
                return true;
            }

            // Unknown
            category = null;
            displayName = null;
            description = null;
            return false;
        }

        /// <summary>
        /// Returns data needed to edit specific node.
        /// </summary>
        /// <param name="parentNodePath">The context of a node to begin editing the label for. Cannot be
        /// a <c>null</c> (<c>Nothing</c> in Visual Basic) reference and cannot contain <c>null</c> (<c>Nothing</c> in Visual Basic) references.</param>
        /// <param name="node">The context of a node to begin editing the label for. Can be
        /// a <c>null</c> (<c>Nothing</c> in Visual Basic) reference for a new node.</param>
        /// <param name="type">Type of the node to begin editing the label for. Cannot be
        /// a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</param>
        /// <param name="view">Specifies the particular view for which the edit information is requested for.</param>
        /// <param name="text">The text in the edit-control. (Note: ByRef)</param>
        /// <param name="selectionStart">The starting character position of the selection. (Note: ByRef)</param>
        /// <param name="selectionLength">The length of the selection. (Note: ByRef)</param>
        /// <param name="font">The optional <see cref="Font"/> object to be edited. (Note: ByRef)</param>
        /// <returns>
        /// <c>true</c> if the in-place editing is supported at all and is possible in principle; <c>false</c> otherwise.
        /// </returns>
        /// <remarks>
        /// This method is invoked when user requests the edit of the label of the specified node. It will
        /// have to be customized typically in user code, as the edit text (among other things) needs to be
        /// returned. After that, the <see cref="NodeEdited"/> method is called back, where the user code
        /// can apply the changes.
        /// You can return a null reference (<c>Nothing</c> in Visual Basic)  in <paramref name="font"/> in which case the font will not be overriden.
        /// </remarks>
        public virtual bool GetTextForEditing(
            IEnumerable<object> parentNodePath, object node, Type type,
            BrowseNodesFormViews view, ref string text, ref int selectionStart, ref int selectionLength,
            ref Font font)
        {
            Always.RequiresNotNull(parentNodePath, nameof(parentNodePath));
            // The path is still validated, but false means in-place label editing is never
            // offered. The ref values are left untouched.
            Always.Requires(Check.ForAll((parentNodePath as IList<object>) ?? parentNodePath.ToList(), o => o != null), nameof(parentNodePath));
            Always.RequiresNotNull(type, nameof(type));
            return false;
        }

        /// <summary>
        /// Returns a user-displayable type name.
        /// </summary>
        /// <param name="type">Non-abstract type of the node whose name will be retrieved. Cannot be
        /// a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</param>
        /// <returns>
        /// A <see cref="String"/> object that represents type name in singular form.
        /// </returns>
        /// <remarks>
        /// This method is not used by <see cref="BrowseNodesForm.AddRoot"/> method.
        /// </remarks>
        public virtual string GetTypeName(Type type)
        {
            Always.RequiresNotNull(type, nameof(type));
            if (type.IsSameOrSubclassOf(typeof(EndpointBrowseNode)))
                return Resource1.EndpointNodePresentation_GetTypeName_Endpoint;
            return null;
        }

        /// <summary>
        /// Returns a string corresponding to the specified node, to be displayed in Node Info display panel.
        /// </summary>
        /// <param name="node">The context of a node to obtain the string for. Cannot be
        /// a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</param>
        /// <returns>
        /// A <see cref="String"/> object. Should not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference, but is allowed
        /// (in that case the Node Info display panel is cleared).
        /// </returns>
        public virtual string GetInfoText(object node)
        {
            Always.RequiresNotNull(node, nameof(node));
            // Endpoint
            if (node is TEndpointBrowseNode endpointBrowseNode)
                return new EndpointBrowseNodeContent(endpointBrowseNode, null).GetRichText(
                    // ReSharper disable once AssignNullToNotNullAttribute
                    PresentationScheme);
            // For non-endpoint nodes, null clears the Node Info panel.
            return null;
        }

        /// <summary>
        /// Returns a sequence of the icon unique identifier(s) depending on the particular node instance.
        /// </summary>
        /// <param name="node">The context of the node to get icon for. Cannot be
        ///   a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</param>
        /// <param name="isManual">Indicates whether the node is currently being manually handled.</param>
        /// <returns>
        /// In case of a hierarchy: A sequence of icon GUIDs that should be used.
        /// <c>null</c> values within the sequence are allowed and filtered out by the caller.</returns>
        public virtual IEnumerable<Guid?> GetNodeIconGuids(object node, bool isManual)
        {
            Always.RequiresNotNull(node, nameof(node));

            // Endpoint
            if (node is TEndpointBrowseNode endpointBrowseNode)
            {
                // The main icon comes first, followed by the dirty and locked overlays. Each slot
                // may be null and is dropped by the caller. With the default GetMainNodeIconGuid
                // returning null, an endpoint shows at most the overlays.
                Guid? mainIconGuid = GetMainNodeIconGuid(endpointBrowseNode, isManual);
                // The dirty overlay is suppressed while the node is being handled manually
                // (isManual), even if IsDirtyNode returns true.
                bool dirty = IsDirtyNode(endpointBrowseNode);
                bool locked = IsLockedNode(endpointBrowseNode);
                // ReSharper disable RedundantExplicitArrayCreation
                return new Guid?[]
                {
                    mainIconGuid,
                    dirty && !isManual ? DirtyIconGuid : (Guid?)null,
                    locked ? ConnectionLockedIconGuid : (Guid?)null
                };
                // ReSharper restore RedundantExplicitArrayCreation
            }
            // Nodes that are not TEndpointBrowseNode get no icons at all.
            return Array.Empty<Guid?>();
        }

        /// <summary>
        /// Returns a default set of columns of the specified context type and its direct children.
        /// </summary>
        /// <param name="type">The context type of a node to obtain columns for. Cannot be
        /// a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</param>
        /// <returns>
        /// An collection of GUIDs, identifying individual columns. Should not be a <c>null</c> (<c>Nothing</c> in Visual Basic)
        /// reference, but can be an empty collection. The returned collection should be cached, as this method
        /// may be called repeatedly in scenarios where <see cref="BrowseNodeCollection"/> is accessed repeatedly.
        /// </returns>
        /// <remarks>
        /// The return value needs to reflect all the possible columns for instantiable (non-abstract) subclasses of
        /// <paramref name="type"/>.
        /// </remarks>
        public virtual IEnumerable<Guid> GetTypeColumns(Type type)
        {
            Always.RequiresNotNull(type, nameof(type));
            // No columns are reported for any type.
            return Array.Empty<Guid>();
        }

        /// <summary>
        /// Returns the icon unique identifier(s) for this type of context.
        /// </summary>
        /// <param name="type">The context type for which the icon GUIDs will be retrieved. Cannot be
        /// a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</param>
        /// <returns>
        /// A collection of GUIDs for instances of a type, identifying individual icons.
        /// </returns>
        /// <remarks>
        /// The return value needs to reflect all the possible icons for instantiable (non-abstract) subclasses of
        /// <paramref name="type"/>.
        /// </remarks>
        public virtual IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            Always.RequiresNotNull(type, nameof(type));
            // For endpoint types only the endpoint icon GUID is announced. The dirty and locked
            // overlays are per-instance and come from GetNodeIconGuids.
            if (type.IsSameOrSubclassOf(typeof(EndpointBrowseNode)))
                return new[] { EndpointIconGuid };
            return Array.Empty<Guid>();
        }

        /// <summary>
        /// Performs modification of the node style.
        /// </summary>
        /// <param name="node">The context of a node for which a request is issued. Cannot be
        /// a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</param>
        /// <param name="nodeStates">The state of the node for which a request is issued.</param>
        /// <param name="nodeStyle">The style to be applied to the node. Cannot be
        /// a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</param>
        /// <returns>
        /// <c>true</c> if the method handled the event; <c>false</c> otherwise.
        /// </returns>
        public virtual bool ModifyNodeStyle(
            object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            Always.RequiresNotNull(node, nameof(node));
            Always.RequiresNotNull(nodeStyle, nameof(nodeStyle));
            // Endpoint
            if (node is TEndpointBrowseNode endpointBrowseNode)
            {
                // The special state is checked before the new state. A node that is both gets only
                // the special colour and keeps its font.
                if (IsSpecialNode(endpointBrowseNode))
                {
                    nodeStyle.Color = SpecialNodeColor;
                    return true;
                }

                if (IsNewNode(endpointBrowseNode))
                {
                    nodeStyle.Color = Color.Blue;
                    // The new-node font switches to the generic monospace family but keeps the
                    // size of the style's current font.
                    nodeStyle.Font = new Font(FontFamily.GenericMonospace, nodeStyle.Font.Size);
                    return true;
                }

                // This is an endpoint node in neither state, so the style is left as it is.
                return false;
            }

            // Styles of non-endpoint nodes are never changed here.
            return false;
        }

        /// <summary>
        /// Called when a newly created node is accepted by the user in the <see cref="BrowseNodesForm"/>.
        /// </summary>
        /// <param name="node">The context of the new node. Cannot be
        ///     a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</param>
        /// <remarks>
        /// This method provides a possibility for the user code to apply a new node to the data model,
        /// when <see cref="BrowseNodesForm"/> supports new nodes on one or more paths and the user
        /// explicitly asks for a new node on any of the supported paths. Any <see cref="BrowseNodesFormViews"/>
        /// can be associated with this method (so that different rows - i.e. plain/detail - can be added
        /// to a model at one time).
        /// After the new node is handled, Browse form re-populates all the
        /// related nodes. If the model is not capable of the change, the report of the change can be consumed
        /// by throwing an exception (such as <see cref="ReadOnlyCollectionException"/> or <see cref="NotSupportedException"/>).
        /// This method (if defined) is called first, before <see cref="CreateNode"/>.
        /// </remarks>
        public virtual void NodeCreated(object node)
        {
            // Only the argument is validated. Nothing is applied to the model.
            Always.RequiresNotNull(node, nameof(node));
        }

        /// <summary>
        /// Called when a newly edited node is accepted by the user in the <see cref="BrowseNodesForm"/>.
        /// </summary>
        /// <param name="node">The context of the edited node. Cannot be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</param>
        /// <param name="oldNodePath">The old context of the node. Cannot be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference
        /// and cannot contain <c>null</c> (<c>Nothing</c> in Visual Basic) references.</param>
        /// <param name="browsePresentationHost">The host for the presentation of the data contained in Browse-trees, supplied by the actual user control.
        /// Cannot be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</param>
        /// <remarks>
        /// This method provides a possibility for the user code to apply an edited node to the data model,
        /// when <see cref="BrowseNodesForm"/> supports editing of one or more node contexts (under named paths) and the user
        /// explicitly asks to edit such a node. Any <see cref="BrowseNodesFormViews"/>
        /// can be associated with this method (so that different rows - i.e. plain/detail - can be added
        /// to a model at one time).
        /// After the edited node is handled, Browse form re-populates all the
        /// related nodes. If the model is not capable of the change, the report of the change can be consumed
        /// by throwing an exception (such as <see cref="ReadOnlyCollectionException"/> or <see cref="NotSupportedException"/>).
        /// This method (if defined) is called first, before <see cref="CreateNode"/>.
        /// </remarks>
        public virtual void NodeEdited(object node, IEnumerable<object> oldNodePath,
            IBrowsePresentationHost browsePresentationHost)
        {
            Always.RequiresNotNull(node, nameof(node));
            Always.RequiresNotNull(oldNodePath, nameof(oldNodePath));
            Always.Requires(Check.ForAll((oldNodePath as IList<object>) ?? oldNodePath.ToList(), o => o != null), nameof(oldNodePath));
            // Only the arguments are validated. Nothing is applied to the model.
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));
        }

        /// <summary>
        /// Returns whether a node specified by a particular node path should be auto-expanded.
        /// </summary>
        /// <param name="nodePath">The path of the node. Cannot be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference
        /// and cannot contain <c>null</c> (<c>Nothing</c> in Visual Basic) references.</param>
        /// <returns>
        /// <c>true</c> if the node should be auto-expanded; <c>false</c> otherwise.
        /// </returns>
        /// <remarks>
        /// This method is called when node expands-on-demand to fetch its children. If it returns <c>true</c>, the form behaves as if
        /// the user clicked on the expand glyph after the children have been downloaded.
        /// </remarks>
        public virtual bool ShouldAutoExpand(IEnumerable<object> nodePath)
        {
            Always.RequiresNotNull(nodePath, nameof(nodePath));
            Always.Requires(Check.ForAll((nodePath as IList<object>) ?? nodePath.ToList(), o => o != null), nameof(nodePath));
            // Nodes are never auto-expanded after their children are fetched.
            return false;
        }

        #endregion // INodePresentation Members

        #region Protected Methods

        /// <summary>
        /// Called when the endpoint descriptor changes, refreshes the relevant node.
        /// </summary>
        /// <param name="nodePathList">
        /// The path to the node for which a request is issued. Cannot be
        /// a <c>null</c> (<c>Nothing</c> in Visual Basic) reference and cannot contain <c>null</c> (<c>Nothing</c> in Visual Basic) references.
        /// </param>
        /// <param name="browsePresentationHost">
        /// The host for the presentation of the data contained in Browse-trees, supplied by the actual user control.
        /// Cannot be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
        /// </param>
        protected virtual void EndpointDescriptorChanged([NotNull] [ItemNotNull] IReadOnlyList<object> nodePathList,
            [NotNull] IBrowsePresentationHost browsePresentationHost)
        {
            Always.RequiresAllNotNull(nodePathList, nameof(nodePathList));
            Always.RequiresNotNull(browsePresentationHost, nameof(browsePresentationHost));
            // The whole path is handed to the host so it can locate and redraw this node. The path
            // must hold no nulls, as checked above.
            browsePresentationHost.RefreshNode(nodePathList);
        }

        /// <summary>
        /// Returns the main icon GUID for the endpoint node.
        /// </summary>
        /// <param name="endpointBrowseNode">The endpoint context. Cannot be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</param>
        /// <param name="isManual">Indicates whether the node is currently being manually handled.</param>
        /// <returns>
        /// A value of the main icon GUID.
        /// </returns>
        /// <remarks>
        /// The default implementation returns <c>null</c>.
        /// Subclasses may override to get a more specialized behavior.
        /// </remarks>
        protected virtual Guid? GetMainNodeIconGuid([NotNull] TEndpointBrowseNode endpointBrowseNode,
            bool isManual)
        {
            // Returning null means no main icon; the caller filters the slot out.
            Always.RequiresNotNull(endpointBrowseNode, nameof(endpointBrowseNode));
            // ReSharper disable once ExpressionIsAlwaysNull
            return default;
        }

        /// <summary>
        /// Returns whether the endpoint node should be displayed in its "dirty" state.
        /// </summary>
        /// <param name="endpointBrowseNode">The endpoint context. Cannot be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</param>
        /// <returns>
        /// <c>true</c> if the node is "dirty"; <c>false</c> otherwise.
        /// </returns>
        /// <remarks>
        /// The default implementation returns <c>false</c>.
        /// Subclasses may override to get a more specialized behavior.
        /// </remarks>
        protected virtual bool IsDirtyNode([NotNull] TEndpointBrowseNode endpointBrowseNode)
        {
            Always.RequiresNotNull(endpointBrowseNode, nameof(endpointBrowseNode));
            // With this default, the dirty overlay never appears unless a subclass overrides.
            return false;
        }

        /// <summary>
        /// Returns whether the endpoint node should be displayed in its "locked" state.
        /// </summary>
        /// <param name="endpointBrowseNode">The endpoint context. Cannot be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</param>
        /// <returns>
        /// <c>true</c> if the node is "locked"; <c>false</c> otherwise.
        /// </returns>
        /// <remarks>
        /// The default implementation returns <c>false</c>.
        /// Subclasses may override to get a more specialized behavior.
        /// </remarks>
        protected virtual bool IsLockedNode([NotNull] TEndpointBrowseNode endpointBrowseNode)
        {
            Always.RequiresNotNull(endpointBrowseNode, nameof(endpointBrowseNode));
            // With this default, the locked overlay never appears unless a subclass overrides.
            return false;
        }

        /// <summary>
        /// Returns whether the endpoint node should be displayed in its "new" state.
        /// </summary>
        /// <param name="endpointBrowseNode">The endpoint context. Cannot be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</param>
        /// <returns>
        /// <c>true</c> if the node is a "new" node; <c>false</c> otherwise.
        /// </returns>
        /// <remarks>
        /// The default implementation returns <c>false</c>.
        /// Subclasses may override to get a more specialized behavior.
        /// </remarks>
        protected virtual bool IsNewNode([NotNull] TEndpointBrowseNode endpointBrowseNode)
        {
            Always.RequiresNotNull(endpointBrowseNode, nameof(endpointBrowseNode));
            // With this default, EditNode reports every endpoint node as editable and no node gets
            // the new-node style.
            return false;
        }

        /// <summary>
        /// Returns whether the endpoint node should be displayed in its "special" state.
        /// </summary>
        /// <param name="endpointBrowseNode">The endpoint context. Cannot be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</param>
        /// <returns>
        /// <c>true</c> if the node is a "special" node; <c>false</c> otherwise.
        /// </returns>
        /// <remarks>
        /// The default implementation returns <c>false</c>.
        /// Subclasses may override to get a more specialized behavior.
        /// </remarks>
        protected virtual bool IsSpecialNode([NotNull] TEndpointBrowseNode endpointBrowseNode)
        {
            Always.RequiresNotNull(endpointBrowseNode, nameof(endpointBrowseNode));
            // With this default, SpecialNodeColor is never applied unless a subclass overrides.
            return false;
        }

        // ReSharper restore MemberCanBePrivate.Global

        #endregion // Protected Methods

        #region ObjectInvariant

        /// <summary>
        /// Defines object invariant.
        /// </summary>
        [UsedImplicitly]
        // ReSharper disable once UnusedMember.Local
        private void ObjectInvariant()
        {
        }

        #endregion // ObjectInvariant
    }
}
