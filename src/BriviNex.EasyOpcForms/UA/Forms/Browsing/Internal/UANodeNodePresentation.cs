using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Extensions;
using BriviNex.EasyOpc.UA.Browsing;
using BriviNex.EasyOpc.UA.Browsing.Internal;
using BriviNex.EasyOpc.UA.Forms.Implementation;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.Properties;

namespace BriviNex.EasyOpc.UA.Forms.Browsing.Internal
{
    /// <summary>
    /// Presentation for OPC UA address-space nodes in the browsing tree. It never creates, edits or
    /// supplies data objects, context menu items or editing text. It only names, styles, labels and
    /// adds a browse-path column.
    /// </summary>
    [GeneratedTestCategory("OpcUA")]
    internal class UANodeNodePresentation : INodePresentation
    {
        #region Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UANodeBrowseFilter _nodeBrowseFilter;

        [NotNull]
        private PresentationScheme _presentationScheme;

        /// <summary>
        /// One GUID identifies the browse-path column in GetTypeColumns, GetColumnParameters and
        /// GetContent. All three must keep using this same value.
        /// </summary>
        private static readonly Guid BrowsePathColumnGuid = new Guid("{4F1A8FB7-1B1B-495F-A376-40B57AEE554A}");

        // Icon GUIDs
        private static readonly Guid FolderIconGuid = new Guid("{42ACDAE7-6D13-47A5-A6A4-10143F892449}");
        /// <summary>
        /// Every icon GUID that GetNodeIconGuids can return must also be handled by
        /// GetBrowseStateIcons and GetIconGuidLegend. GetBrowseStateIcons throws for a GUID it does
        /// not know.
        /// </summary>
        private static readonly Guid DataVariableIconGuid = new Guid("{622712CE-6B27-4604-BF6A-93E0C7535B0D}");
        private static readonly Guid PropertyIconGuid = new Guid("{47EE384B-F3C4-488D-8FE4-346188CDC3F8}");

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Determines essential OPC UA attributes of the node.
        /// </summary>
        /// <param name="node">Node for which to determine the attributes.</param>
        /// <param name="hasDisplayName">Display name attribute availability indicator.</param>
        /// <param name="hasBrowseName">Browse name attribute availability indicator.</param>
        /// <returns>Value indicating whether the attributes could be determined.</returns>
        private static bool DetermineNodeAttributes([NotNull] object node, out bool hasDisplayName, out bool hasBrowseName)
        {
            // Both flags start false so the out parameters are defined even when the node is not
            // an OPC UA node and false is returned.
            hasDisplayName = false;
            hasBrowseName = false;

            if (node is not IUANodeBrowseNode uaNodeBrowseNode)
                return false;

            // First get the information from node element, if it is accessible
            UANodeElement? uaNodeElement = uaNodeBrowseNode.NodeElement;
            if (uaNodeElement != null)
            {
                // An available node element alone counts as having a display name, even if its
                // DisplayName string is empty.
                hasDisplayName = true;
                if (!uaNodeElement.BrowseName.IsNull)
                    hasBrowseName = true;
            }

            // If not (or what is still missing), get it from position
            UANodeDescriptor nodeDescriptor = uaNodeBrowseNode.NodeDescriptor;
            // The descriptor can only supply a browse name, never a display name. It fills in the
            // browse name when the element is missing or its browse name is null.
            if (nodeDescriptor != null && nodeDescriptor.HasBrowsePath)
            {
                UABrowsePath? browsePath = nodeDescriptor.BrowsePath;
                if (browsePath != null && !browsePath.IsNull)
                    hasBrowseName = true;
            }

            // True for any IUANodeBrowseNode, even when both flags stay false. ModifyNodeStyle
            // relies on this to tell virtual nodes from foreign objects.
            return true;
        }

        /// <summary>
        /// <see cref="INodePresentation"/> property.
        /// </summary>
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme
        {
            get => _presentationScheme;
            // A null value is rejected here with ArgumentNullException, as the InvalidValue
            // attribute declares.
            set => _presentationScheme = Check.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>
        /// <see cref="INodePresentation"/> property.
        /// </summary>
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        public UANodeBrowseFilter NodeBrowseFilter
        {
            get => _nodeBrowseFilter;
            set => _nodeBrowseFilter = value;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public UANodeNodePresentation()
        {
            // Both fields get instances at construction, so the non-null invariant checked in
            // ObjectInvariant holds from the start.
            _nodeBrowseFilter = new();
            _presentationScheme = new();
        }

        #endregion

        #region INodePresentation Members

        /// <summary>
        /// Creates a new node.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        /// <param name="type">The type of the node to be created.</param>
        /// <param name="creationInfo">Creation information.</param>
        /// <param name="browsePresentationHost">Object that provides access to the browsing.</param>
        /// <param name="nodeCreated">Node that has been created, or <b>null</b> if the method did not succeed.</param>
        /// <param name="shouldAutoExpand">Indicates whether returned new node should be automatically expanded.</param>
        /// <returns><b>true</b> if the method succeeded, or <b>false</b> if the method did not succeed, and the
        /// out parameters should be ignored.</returns>
        public bool CreateNode(object parentNode, Type type, object creationInfo,
            IBrowsePresentationHost browsePresentationHost, out object nodeCreated, out bool shouldAutoExpand)
        {
            // By default, there is no way to create a UANode.
            nodeCreated = null!;
            // Always fails, so callers must ignore the null node and the false auto-expand flag.
            shouldAutoExpand = false;
            return false;
        }

        /// <summary>
        /// Edits a node.
        /// </summary>
        /// <param name="oldNodePath">Path of the node to edit.</param>
        /// <param name="browsePresentationHost">Object that provides access to the browsing.</param>
        /// <param name="newNode">Node that has been edited, or <b>null</b> if the node should be removed.</param>
        /// <returns><b>true</b> if the method succeeded, or <b>false</b> if the method did not succeed, and the
        /// out parameters should be ignored.</returns>
        public bool EditNode(IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost,
            out object newNode)
        {
            var oldNodePathList = oldNodePath as IList<object> ?? oldNodePath.ToList();

            // By default, there is no way to edit a UANode.
            newNode = null!;
            return false;
        }

        /// <summary>
        /// Retrieves the available browse state icons for the information about the specified icon GUID.
        /// </summary>
        /// <param name="iconGuid">Icon GUID for which to retrieve the browse state icons.</param>
        /// <returns>Collection of browse state icons.</returns>
        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            // Exactly one browse state icon exists per known node icon GUID. Any other GUID throws
            // ArgumentException tagged with an error id.
            if (iconGuid == FolderIconGuid)
                return new[] { (BrowseStateIcon)Resources.Places_folder_green };
            else
            if (iconGuid == DataVariableIconGuid)
                return new[] { (BrowseStateIcon)Resources.tag_green };
            else
            if (iconGuid == PropertyIconGuid)
                return new[] { (BrowseStateIcon)Resources.Properties };
            else
                throw new ArgumentException(Resource1.GetBrowseStateIcon_UnknownIconGuid, nameof(iconGuid)).
                    SetErrorId("BriviNex.{C30D8842}");
        }

        /// <summary>
        /// Retrieves parameters for a column identified by its GUID.
        /// </summary>
        /// <param name="columnGuid">GUID of the column to retrieve the parameters for.</param>
        /// <returns>Parameters of the column, or <b>null</b> if the column does not exist.</returns>
        public BrowseColumnParameters? GetColumnParameters(Guid columnGuid)
        {
            // The browse-path column is 400 wide and shown only in the logical view. Unknown
            // column GUIDs give null.
            if (columnGuid == BrowsePathColumnGuid)
                return new BrowseColumnParameters(Resource1.UANodeNodePresentation_BrowsePathColumnHeader, 400) { View = BrowseNodesFormView.Tree };
            else
                return null;
        }

        /// <summary>
        /// Retrieves GUIDs of columns that are relevant to a child node of the specified parent node.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        /// <returns>Collection of column GUIDs, or an empty collection if there are no relevant columns.</returns>
        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            // No columns
            return Array.Empty<Guid>();
        }

        /// <summary>
        /// Retrieves content a column of the specified node.
        /// </summary>
        /// <param name="node">Node for which to retrieve the information.</param>
        /// <param name="columnGuid">The column for which to retrieve the information.</param>
        /// <returns>The content, or <b>null</b> if the node has no such information.</returns>
        public string? GetContent(object node, Guid columnGuid)
        {
            // For the browse-path column, an empty string means the column applies but there is no
            // value (not a UA node, or no node element). Null means this presentation has no such
            // column.
            if (columnGuid == BrowsePathColumnGuid)
            {
                if (node is not IUANodeBrowseNode uaNodeBrowseNode)
                    return "";
                UANodeElement? uaNodeElement = uaNodeBrowseNode.NodeElement;
                return uaNodeElement == null ? "" : uaNodeElement.BrowsePath.ToString();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Retrieves a collection of context menu items representing actions that can be performed with the
        /// specified node.
        /// </summary>
        /// <param name="nodePath">Path of the node with respect to which the items are retrieved. Last element
        /// corresponds to the node itself.</param>
        /// <param name="isManual">Indicates whether the request for the menu items came from the editing user or
        /// automatically, from code. Automatic requests occur when an expansion of a node with exclusive <i>Always
        /// show context menu</i> behavior is triggered, to allow checking for its existence.</param>
        /// <param name="view">View for which the menu items are requested.</param>
        /// <param name="browsePresentationHost">Object that provides access to the browsing.</param>
        /// <returns>The collection of menu items.</returns>
        public IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath, bool isManual,
            BrowseNodesFormViews view, IBrowsePresentationHost browsePresentationHost)
        {
            return Array.Empty<ToolStripItem>();
        }

        /// <summary>
        /// Retrieves a hint for the name for a node to be created under the specified node.
        /// </summary>
        /// <param name="parentNode">Parent node under which the new node should be created.</param>
        /// <param name="type">The type of the node to be created.</param>
        /// <returns>The hint.</returns>
        public string? GetCreateNodeNameHint(object parentNode, Type type)
        {
            // No hint
            return null;
        }

        /// <summary>
        /// Retrieves data object for the specified node path.
        /// </summary>
        /// <param name="nodePaths">Collection of paths of nodes to be included in the data object.</param>
        /// <param name="view">View from which the node path originates from.</param>
        /// <param name="dataObject">Data object corresponding to the node path.</param>
        /// <returns>Value indicating whether the data object was retrieved successfully.</returns>
        public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths, BrowseNodesFormViews view,
            out IDataObject dataObject)
        {
            // No corresponding data object
            dataObject = null!;
            return false;
        }

        /// <summary>
        /// Retrieves default branch filter for a given parent node.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        /// <returns>Branch filter, or <b>null</b> if the given node is not browsable.</returns>
        /// <remarks>Branch filter influences how the child nodes are to be displayed
        /// and possibly how they should be created, but not their type.</remarks>
        public object GetDefaultBranchFilter(object parentNode)
        {
            // Branch and leaf filters both come from Clone of the same NodeBrowseFilter, and
            // parentNode is not consulted.
            return NodeBrowseFilter.Clone();
        }

        /// <summary>
        /// Retrieves default leaf node filter for a given parent node.
        /// </summary>
        /// <param name="parentNode">Parent node.</param>
        /// <returns>Branch filter, or <b>null</b> if the given node is not browsable.</returns>
        /// <remarks>Leaf node filter influences how the child nodes are to be displayed
        /// and possibly how they should be created, but not their type.</remarks>
        public object GetDefaultLeafFilter(object parentNode)
        {
            return NodeBrowseFilter.Clone();
        }

        /// <summary>
        /// Retrieves display name for the specified node.
        /// </summary>
        /// <param name="nodePath">Path of the node to be displayed.</param>
        /// <param name="view">View for which the name is retrieved.</param>
        /// <returns>The display name, or <b>null</b> if the given node has no explicit display name.</returns>
        public string? GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
        {
            IList<object> nodePathList = nodePath as IList<object> ?? nodePath.ToList();
            // Fallback order: element DisplayName, then element BrowseName.Name, then the last
            // browse-path element's target name, then the path's starting node ID, then the
            // descriptor's NodeId. Null means the default rendering is used.
            var targetNode = nodePathList.LastOrDefault();

            if (targetNode is IUANodeBrowseNode uaNodeBrowseNode)
            {
                UANodeElement? uaNodeElement = uaNodeBrowseNode.NodeElement;
                if (uaNodeElement != null)
                {
                    // Node element
                    string displayName = uaNodeElement.DisplayName;
                    if (!string.IsNullOrEmpty(displayName))
                        return displayName;
                    else
                        return uaNodeElement.BrowseName.Name;
                }

                // As a last resort, use the node descriptor
                UANodeDescriptor nodeDescriptor = uaNodeBrowseNode.NodeDescriptor;
                if (nodeDescriptor.HasBrowsePath)
                {
                    UABrowsePath browsePath = nodeDescriptor.BrowsePath;
                    // An empty browse path has no last element, so the starting node ID is the
                    // only name it can give.
                    if (browsePath.IsEmpty)
                        return browsePath.StartingNodeId.ToString();
                    else
                        return (string)browsePath.GetLastElement().TargetName;
                }
                else
                if (nodeDescriptor.HasNodeId)
                    return nodeDescriptor.NodeId.ToString();
            }

            // Unknown; will use the default rendering
            return null;
        }

        /// <summary>
        /// Retrieves legend about the specified icon GUID.
        /// </summary>
        /// <param name="iconGuid">Icon GUID for which to retrieve the legend.</param>
        /// <param name="category">Category of the icon, or <b>null</b> if the icon is of unknown category.</param>
        /// <param name="displayName">Display name of the icon.</param>
        /// <param name="description">Description of the icon.</param>
        /// <returns>Value indicating whether the method succeeded.</returns>
        public bool GetIconGuidLegend(Guid iconGuid, out string? category, out string? displayName,
            out string? description)
        {
            string? displayNameX = null;

            // Only the three node icons have legends. Any other GUID returns false with all out
            // values null and is not passed on anywhere.
            if (iconGuid == DataVariableIconGuid)
                displayNameX = "Data Variable";
            else
            if (iconGuid == PropertyIconGuid)
                displayNameX = "Property";
            else
            if (iconGuid == FolderIconGuid)
                displayNameX = "Folder";

            // Generate output
            if (displayNameX != null)
            {
                category = "OPC UA Client-Server";
                displayName = displayNameX;
                description = "";
                return true;
            }
            else
            {
                category = null;
                displayName = null;
                description = null;
                return false;
            }
        }


        /// <summary>
        /// Retrieves the original text and other information for node editing.
        /// </summary>
        /// <param name="parentNodePath">Path of the parent node.</param>
        /// <param name="node">Node for which to retrieve the text.</param>
        /// <param name="type">Type of the node (valid if the node is <b>null</b>).</param>
        /// <param name="view">View for which the information is retrieved.</param>
        /// <param name="text">Text to be edited.</param>
        /// <param name="selectionStart">Index at which the selection of text should start.</param>
        /// <param name="selectionLength">How long the selection should be.</param>
        /// <param name="font">Font to use for editing.</param>
        /// <returns>A value indicating whether the method succeeded.</returns>
        public bool GetTextForEditing(IEnumerable<object> parentNodePath, object node, Type type, BrowseNodesFormViews view,
            ref string? text, ref int selectionStart, ref int selectionLength, ref Font? font)
        {
            var parentNodePathList = parentNodePath as IList<object> ?? parentNodePath.ToList();

            // Not able to retrieve text for editing.
            return false;
        }

        /// <summary>
        /// Retrieves rich text for displaying information about the given node.
        /// </summary>
        /// <param name="node">Node for which to retrieve the information.</param>
        /// <returns>The information text.</returns>
        public string? GetInfoText(object node)
        {
            // Get information about the tag
            return node is IUANodeBrowseNode uaNodeBrowseNode 
                ? IUANodeBrowseNodeContent.GetRichText(uaNodeBrowseNode, PresentationScheme) 
                : (string?)null;
        }

        /// <summary>
        /// Retrieves GUIDs of icons to be used for the specified node item.
        /// </summary>
        /// <param name="node">Node for which to determine the icon GUIDs.</param>
        /// <param name="isManual">Indicates whether the request for the icon GUIDs came from the editing user or
        /// automatically, from code. Automatic requests occur when an expansion of a node with exclusive <i>Always
        /// show context menu</i> behavior is triggered, to allow checking for its existence.</param>
        /// <returns>The collection of icon GUIDs.</returns>
        public IEnumerable<Guid?> GetNodeIconGuids(object node, bool isManual)
        {
            // This tests the concrete UANodeBrowseNode, not IUANodeBrowseNode, so other
            // implementations of the interface get no icons.
            if (node is UANodeBrowseNode uaNodeBrowseNode)
                {
                    UANodeElement? uaNodeElement = uaNodeBrowseNode.NodeElement;

                    if (uaNodeElement != null)
                    {
                        // Variables get the property or data-variable icon. Every other node
                        // class, and any node without an element, gets the folder icon.
                        if (uaNodeElement.NodeClass == UANodeClass.Variable)
                            return new Guid?[] { uaNodeElement.IsProperty() ? PropertyIconGuid : DataVariableIconGuid };
                        else
                            return new Guid?[] { FolderIconGuid };
                    }
                    else
                        return new Guid?[] { FolderIconGuid };
                }
                else
                    return Array.Empty<Guid?>();
        }

        /// <summary>
        /// Retrieves GUIDs of columns that are considered relevant to a node of the given type.
        /// </summary>
        /// <param name="type">Type for which to retrieve columns.</param>
        /// <returns>Collection of column GUIDs.</returns>
        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            // Every type gets the browse-path column, whatever type is passed.
            return new[] { BrowsePathColumnGuid };
        }

        /// <summary>
        /// Retrieves icon GUIDs that are considered relevant to a node of the given type.
        /// </summary>
        /// <param name="type">Type for which to retrieve columns.</param>
        /// <returns>Collection of column GUIDs.</returns>
        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            return Array.Empty<Guid>();
        }

        /// <summary>
        /// Retrieves the name of a node based on its Type.
        /// </summary>
        /// <param name="type">Type argument, specifying <i>typeof (CustomNode)</i> for custom nodes.</param>
        /// <returns>The description of the node type, or <b>null</b> if no recognizable information for such
        /// <paramref name="type"/> is available.</returns>
        public string? GetTypeName(Type type)
        {
            // Only an exact type match is named. Subclasses of UANodeBrowseNode get null.
            return (type == typeof (UANodeBrowseNode) ? Resource1.UANodeNodePresentation_UANodeBrowseNode_TypeName :
                // No recognizable information.
                null);
        }

        /// <summary>
        /// Modifies the style of the specified node, reflecting current node states given by node state flags.
        /// </summary>
        /// <param name="node">Node for which to modify the style.</param>
        /// <param name="nodeStates">States of the node to be taken into account.</param>
        /// <param name="nodeStyle">Node style to be modified.</param>
        /// <returns>Value indicating whether this <see cref="INodePresentation"/> object is capable to handle
        /// the specified node (includes situations when it handles the node, but does not change the style).</returns>
        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            bool hasDisplayName;
            bool hasBrowseName;
            // False for objects that are not OPC UA nodes, so the style is left to other
            // presentations.
            if (!DetermineNodeAttributes(node, out hasDisplayName, out hasBrowseName))
                return false;

            if (hasDisplayName)
                // Node has a display name --> this is a variable in recognized address space.
                // Cannot be changed (in this presentation), so there is nothing to do.
                return false;

            // new Font(prototype, style) keeps the current family and size and only switches to
            // italic. Returning true reports that the node was handled.
            if (hasBrowseName)
            {
                // Node has a browse name.
                // This can either be a Variable in an unrecognized address space, or a folder.
                // In either case, we want to indicate that by using italics.
                nodeStyle.Font = new Font(nodeStyle.Font, FontStyle.Italic);
                return true;
            }

            // Node neither has a diplay name, nor a browse name.
            // It must be a virtual (non OPC UA) node.
            nodeStyle.Font = PresentationScheme.CodeStyle.Font;
            // Nodes with neither name are shown in the scheme's code-style font, which marks them
            // as not coming from the OPC UA address space.
            return true;
        }

        /// <summary>
        /// Notifies the node presentation object about creation of a node.
        /// </summary>
        /// <param name="node">Node that has been created.</param>
        public void NodeCreated(object node)
        {
            // Nothing to do.
        }

        /// <summary>
        /// Notifies the node presentation object about editing of a node.
        /// </summary>
        /// <param name="node">Node that has been edited.</param>
        /// <param name="oldNodePath">Old path of the node that has been edited.</param>
        /// <param name="browsePresentationHost">Object that provides access to the browsing.</param>
        public void NodeEdited(object node, IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost)
        {
            var oldNodePathList = oldNodePath as IList<object> ?? oldNodePath.ToList();

            // Nothing to do.
        }

        /// <summary>
        /// Gets a value indicating whether a node should be expanded automatically.
        /// </summary>
        /// <param name="nodePath">Path of a node to test for auto-expansion.</param>
        /// <returns><b>true</b> if the node should be expanded automatically, <b>false</b> otherwise.</returns>
        public bool ShouldAutoExpand(IEnumerable<object> nodePath)
        {
            var nodePathList = nodePath as IList<object> ?? nodePath.ToList();

            return false;
        }

        #endregion

        #region Object Invariant

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Both fields are expected to stay non-null for the object's whole lifetime.
            Debug.Assert(_nodeBrowseFilter != null);
            Debug.Assert(_presentationScheme != null);
        }

        #endregion
    }
}
