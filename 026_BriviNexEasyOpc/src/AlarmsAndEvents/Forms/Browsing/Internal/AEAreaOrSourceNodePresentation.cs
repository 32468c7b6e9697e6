namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Internal
{
    /// <summary>
    /// The presentation of the area and source nodes and attributes.
    /// </summary>
    [BriviNex.BaseLib.Annotations.GeneratedTestCategory("OpcAlarmsAndEvents")]
    [BriviNex.BaseLib.Annotations.GeneratedTestCategory("OpcClassic")]
    internal class AEAreaOrSourceNodePresentation : BriviNex.BaseLib.Forms.Browsing.INodePresentation
    {
        /// <summary>
        /// Standard constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AEAreaOrSourceNodePresentation()
        {
            PresentationScheme = new BriviNex.BaseLib.Forms.Common.PresentationScheme();
        }

        /// <summary>
        /// These GUIDs are the only keys GetBrowseStateIcons accepts. Any GUID returned from
        /// GetNodeIconGuids must be mapped there, or the lookup throws. The values must stay unique
        /// and unchanged.
        /// </summary>
        private static readonly System.Guid AreaIconGuid = new System.Guid("{6302E4A5-0E5B-4D0A-8839-10E28F9B6279}");
        private static readonly System.Guid RootIconGuid = new System.Guid("{3C6E4239-2323-4675-94FD-58C6D3B93353}");
        private static readonly System.Guid SourceIconGuid = new System.Guid("{016A0936-143A-4C42-95A9-68C6A0F4540A}");

        /// <summary>
        /// The presentation scheme.
        /// </summary>
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [JetBrains.Annotations.NotNullAttribute]
        public BriviNex.BaseLib.Forms.Common.PresentationScheme PresentationScheme { get; set; }

        /// <summary>
        /// Determines what node attributes apply to the specified node, encoded as out parameters.
        /// </summary>
        /// <param name="node">A reference to the node to be examined.</param>
        /// <param name="isRoot">The node is the root node of a node tree.
        /// Normally, this parameter is used by presentations to decide whether to apply a different style
        /// to root nodes compared to normal nodes.</param>
        /// <returns>True if the node was recognized (in such case all out parameters return valid values), false otherwise.
        /// If the node was not recognized, all output parameters will be false.</returns>
        private static bool DetermineNodeAttributes([JetBrains.Annotations.NotNullAttribute] object node, out bool isRoot)
        {
            // A null node throws here, so GetNodeIconGuids and ModifyNodeStyle also throw for null
            // rather than returning an empty or false result.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(node, "node");

            // Only IAENodeBrowseNode instances are recognized. Any other object, such as a
            // populating node, yields false with isRoot set to false.
            if (node is BriviNex.EasyOpc.AlarmsAndEvents.Browsing.IAENodeBrowseNode nodeBrowseNodeNode)
            {
                var nodeElement = nodeBrowseNodeNode.NodeElement;
                // The loaded element is preferred, and until it exists the descriptor decides. The
                // descriptor is assumed non-null here, because it is dereferenced without a check.
                if (nodeElement == null)
                {
                    var nodeDescriptor = nodeBrowseNodeNode.NodeDescriptor;
                    isRoot = nodeDescriptor.IsRoot;
                }
                else
                {
                    isRoot = nodeElement.IsRoot;
                }
                return true;
            }

            isRoot = false;
            return false;
        }

        /// <summary>
        /// Determines whether to provide node/leaf filtering for the specified node.
        /// </summary>
        /// <param name="parentNode">The node being examined.</param>
        /// <returns>True if root node or node itself, false otherwise.</returns>
        private static bool ProvideFilter([JetBrains.Annotations.NotNullAttribute] object parentNode)
        {
            // A null parent throws, so both default filter methods throw for null instead of
            // returning no filter.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(parentNode, "parentNode");

            // Root node?
            if (DetermineNodeAttributes(parentNode, out var isRoot))
            {
                if (isRoot)
                    return true;
            }
            // Yes, node itself!
            var nodeBrowseNodeNode = parentNode as BriviNex.EasyOpc.AlarmsAndEvents.Browsing.IAENodeBrowseNode;
            // DetermineNodeAttributes succeeds only for IAENodeBrowseNode, so this type test
            // already covers roots. The method returns true exactly for IAENodeBrowseNode
            // instances, root or not.
            if (nodeBrowseNodeNode != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// For the specified context, creates a new node.
        /// </summary>
        /// <param name="parentNode">The parent node under or around which a new instance is created.</param>
        /// <param name="type">Type of the child node to create (within the collection specified by the parent node).</param>
        /// <param name="nodeCreated">When the method returns, contains a reference to a new node.
        /// The argument is passed uninitialized.</param>
        /// <returns>True if the node was created, false otherwise.</returns>
        public bool CreateNode(object parentNode, System.Type type, out object nodeCreated)
        {
            // Nodes are never created here, and nodeCreated is always null when false is returned.
            nodeCreated = null;
            return false;
        }

        /// <summary>
        /// For the specified node, requests a new node instance that is an edited version of the original node.
        /// </summary>
        /// <param name="oldNode">The node to be edited.</param>
        /// <param name="newNode">When this method returns, contains a reference to a new, edited node.</param>
        /// <returns>True if the node was edited, false otherwise.</returns>
        public bool EditNode(object oldNode, out object newNode)
        {
            // Editing is not supported, and newNode is always null.
            newNode = null;
            return false;
        }

        /// <summary>
        /// Given an icon GUID, maps it to a collection of one or more icons to be used in context or state icon lists.
        /// Can be also used for static (presentation-level) icons.
        /// </summary>
        public System.Collections.Generic.IEnumerable<BriviNex.BaseLib.Forms.Browsing.BrowseStateIcon> GetBrowseStateIcons(System.Guid iconGuid)
        {
            if (iconGuid == AreaIconGuid)
            {
                return new BriviNex.BaseLib.Forms.Browsing.BrowseStateIcon[] {(BriviNex.BaseLib.Forms.Browsing.BrowseStateIcon)BriviNex.EasyOpc.Properties.Resources.Places_folder_orange};
            }

            if (iconGuid == RootIconGuid)
            {
                return new BriviNex.BaseLib.Forms.Browsing.BrowseStateIcon[] {(BriviNex.BaseLib.Forms.Browsing.BrowseStateIcon)BriviNex.EasyOpc.Properties.Resources.Places_folder_orange_square_little_filled_black};
            }

            if (iconGuid == SourceIconGuid)
            {
                return new BriviNex.BaseLib.Forms.Browsing.BrowseStateIcon[] {(BriviNex.BaseLib.Forms.Browsing.BrowseStateIcon)BriviNex.EasyOpc.Properties.Resources.Chat_orange};
            }

            // Unknown GUIDs are rejected instead of being mapped to an empty set, so callers may
            // pass only the three GUIDs declared above.
            throw new System.ArgumentException(EasyOpc.Properties.Resources.GetBrowseStateIcon_UnknownIconGuid, nameof(iconGuid));
        }

        /// <summary>
        /// Returns session-related parameters (such as title and width) of a column within the presentation of nodes or types.
        /// </summary>
        /// <param name="columnGuid">Presentation GUID of the column</param>
        /// <returns>An instance of BrowseColumnParameters, or null if the column is not supported.</returns>
        public BriviNex.BaseLib.Forms.Browsing.BrowseColumnParameters GetColumnParameters(System.Guid columnGuid)
        {
            return null;
        }

        /// <summary>
        /// Given a parent node, returns identifiers of the display columns that are presented by default within this node.
        /// </summary>
        public System.Collections.Generic.IEnumerable<System.Guid> GetColumnsForParent(object parentNode)
        {
            return System.Linq.Enumerable.Empty<System.Guid>();
        }

        /// <summary>
        /// Given a node and the column identifier, returns the content as a string.
        /// </summary>
        public string GetContent(object node, System.Guid columnGuid)
        {
            return null;
        }

        /// <summary>
        /// Given path of nodes, returns context menu items.
        /// Note that the root node is part of the path.
        /// </summary>
        public System.Collections.Generic.IEnumerable<System.Windows.Forms.ToolStripItem> GetContextMenuItems(
            System.Collections.Generic.IEnumerable<object> nodePath, BriviNex.BaseLib.Forms.Browsing.IBrowsePresentationHost browsePresentationHost)
        {
            return System.Linq.Enumerable.Empty<System.Windows.Forms.ToolStripItem>();
        }

        /// <summary>
        /// Obtains an initial choice for the node name, when a node is created by a user.
        /// </summary>
        public string GetCreateNodeNameHint(object parentNode, System.Type type)
        {
            return null;
        }

        /// <summary>
        /// Given a parent node, returns node filter for child elements to be used as default.
        /// </summary>
        public object GetDefaultBranchFilter(object parentNode)
        {
            // We're providing filter when asked for root or node itself
            if (ProvideFilter(parentNode))
            {
                // We're using an AE-specific filter
                return new BriviNex.EasyOpc.AlarmsAndEvents.Browsing.AENodeBrowseFilter();
            }
            // All other nodes: no filter.
            return null;
        }

        /// <summary>
        /// Given a parent node, returns node filter for leaf elements to be used as default.
        /// </summary>
        public object GetDefaultLeafFilter(object parentNode)
        {
            // We're providing filter when asked for root or node itself
            if (ProvideFilter(parentNode))
            {
                // We're using an AE-specific filter
                return new BriviNex.EasyOpc.AlarmsAndEvents.Browsing.AENodeBrowseFilter();
            }
            // All other nodes: no filter.
            return null;
        }

        /// <summary>
        /// Given a node and the browse tree view type, returns a display name to be presented in the view.
        /// </summary>
        public string GetDisplayName(object node, BriviNex.BaseLib.Forms.Browsing.BrowseNodesFormViews view)
        {
            if (node is BriviNex.EasyOpc.AlarmsAndEvents.Browsing.IAENodeBrowseNode nodeBrowseNodeBox)
            {
                // In the type tree the loaded element is skipped, and the descriptor alone names
                // the node.
                if (view != BriviNex.BaseLib.Forms.Browsing.BrowseNodesFormViews.TypeTree)
                {
                    var nodeElement = nodeBrowseNodeBox.NodeElement;
                    if (nodeElement != null)
                    {
                        // Special formatting for root
                        if (nodeElement.IsRoot)
                        {
                            // Roots show this fixed resource text here and again in the descriptor
                            // fallback, so the root label is the same in every view and load
                            // state.
                            return Resource1.OpcAEAreasAndSourcesDialog_RootElementText;
                        }
                        return nodeElement.Name;
                    }
                }

                // Other cases: use node descriptor
                var nodeDescriptor = nodeBrowseNodeBox.NodeDescriptor;

                if (nodeDescriptor.IsRoot)
                {
                    return Resource1.OpcAEAreasAndSourcesDialog_RootElementText;
                }

                // The fallback order is the root text, then the qualified name, then the browse
                // path, and finally null when the descriptor has neither.
                if (nodeDescriptor.QualifiedName != null)
                {
                    return nodeDescriptor.QualifiedName;
                }

                if (nodeDescriptor.BrowsePath != null)
                {
                    return nodeDescriptor.BrowsePath.ToString();
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Gets a type name for a given node type.
        /// </summary>
        public string GetTypeName(System.Type type)
        {
            if (type == typeof(BriviNex.EasyOpc.AlarmsAndEvents.Browsing.AENodeBrowseNode))
            {
                return Resource1.AEAreaOrSourceNodePresentation_GetTypeName_AENodeBrowseNode;
            }
            return null;
        }

        /// <summary>
        /// Gets a formatted rich text that appears in the Detailed Information info caption.
        /// </summary>
        public string GetInfoText(object node)
        {
            if (node is BriviNex.EasyOpc.AlarmsAndEvents.Browsing.IAENodeBrowseNode nodeBrowseNode)
            {
                // The current PresentationScheme is passed on each call, so replacing the scheme
                // changes the info texts produced afterwards.
                return IAENodeBrowseNodeContent.GetRichText(nodeBrowseNode, PresentationScheme);
            }
            return null;
        }

        /// <summary>
        /// Given a node, returns a collection of icon GUIDs to be used in standard tree/state icon sets,
        /// and potentially to find icons assigned to a node directly.
        /// </summary>
        public System.Collections.Generic.IEnumerable<System.Guid?> GetNodeIconGuids(object node)
        {
            // If not recognized (for example populating node), return no icons
            if (!DetermineNodeAttributes(node, out var isRoot))
            {
                return System.Linq.Enumerable.Empty<System.Guid?>();
            }

            // Root node present in both views?
            if (isRoot)
            {
                // The root test comes before the type test, so a root gets the root icon even when
                // it is an IAENodeBrowseNode that is not an AENodeBrowseNode.
                return new System.Guid?[] {RootIconGuid};
            }

            // Known node
            if (node is BriviNex.EasyOpc.AlarmsAndEvents.Browsing.AENodeBrowseNode browseNode)
            {
                var nodeElement = browseNode.NodeElement;
                if (nodeElement is object)
                {
                    // Area is tested before source, so an element flagged as both gets the area
                    // icon. An element flagged as neither, or one not yet loaded, gets no icon.
                    if (nodeElement.IsArea)
                    {
                        return new System.Guid?[] {AreaIconGuid};
                    }
                    if (nodeElement.IsSource)
                    {
                        return new System.Guid?[] {SourceIconGuid};
                    }
                }
                return System.Linq.Enumerable.Empty<System.Guid?>();
            }
            return System.Linq.Enumerable.Empty<System.Guid?>();
        }

        /// <summary>
        /// Given a type, returns identifiers of the display columns that are presented by default within this type.
        /// </summary>
        public System.Collections.Generic.IEnumerable<System.Guid> GetTypeColumns(System.Type type)
        {
            return System.Linq.Enumerable.Empty<System.Guid>();
        }

        /// <summary>
        /// Given a type (for example the element's native type), returns a collection of icon GUIDs that the node type is associated with.
        /// </summary>
        public System.Collections.Generic.IEnumerable<System.Guid> GetTypeIconGuids(System.Type type)
        {
            return System.Linq.Enumerable.Empty<System.Guid>();
        }

        /// <summary>
        /// Modifies style for a specific visual node instance, not the entire type.
        /// </summary>
        /// <returns>True if the node was recognized, false otherwise.
        /// If the node was not recognized, nodeStyle is not modified.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool ModifyNodeStyle(object node, BriviNex.BaseLib.Forms.Browsing.BrowseIconStates nodeStates, BriviNex.BaseLib.Forms.Browsing.BrowseNodeStyle nodeStyle)
        {
            // Node recognized?
            if (DetermineNodeAttributes(node, out var isRoot))
            {
                if (isRoot)
                {
                    // The new font copies the family and size from the current one and replaces
                    // its whole style with Italic, so any bold or underline on the root is
                    // dropped.
                    nodeStyle.Font = new System.Drawing.Font(nodeStyle.Font, System.Drawing.FontStyle.Italic);
                    // Only roots are restyled. Other nodes return false with nodeStyle left as it
                    // was. nodeStyle is dereferenced only on this path, so a null style fails only
                    // for roots.
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Notifies the node presentation that a new node was created by the provider.
        /// </summary>
        public void NodeCreated(object node)
        {
        }

        /// <summary>
        /// Notifies the node presentation that the specified node was edited.
        /// </summary>
        public void NodeEdited(object node)
        {
        }

        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [JetBrains.Annotations.UsedImplicitly]
        private void ObjectInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant(PresentationScheme != null);
        }
    }
}
