namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Internal
{
    /// <summary>
    /// The presentation of the attribute nodes and attributes.
    /// </summary>
    [BriviNex.BaseLib.Annotations.GeneratedTestCategory("OpcAlarmsAndEvents")]
    [BriviNex.BaseLib.Annotations.GeneratedTestCategory("OpcClassic")]
    internal class AEAttributeNodePresentation : BriviNex.BaseLib.Forms.Browsing.INodePresentation
    {
        /// <summary>
        /// Standard constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AEAttributeNodePresentation()
        {
            PresentationScheme = new BriviNex.BaseLib.Forms.Common.PresentationScheme();
        }

        /// <summary>
        /// This is the only icon GUID handed out, through GetTypeIconGuids. GetBrowseStateIcons
        /// must map it, because it throws for any other value.
        /// </summary>
        private static readonly System.Guid AttributeIconGuid = new System.Guid("{BA870EB5-1F59-431E-9F6A-5E491D47234B}");

        /// <summary>
        /// Gets identifiers of presentation columns, which are bound to attributes directly below an attribute node.
        /// </summary>
        [JetBrains.Annotations.NotNullAttribute]
        private static System.Collections.Generic.IEnumerable<System.Guid> GetAttributeColumns()
        {
            // This declares the Code Contracts postcondition that the result is never null.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<System.Collections.Generic.IEnumerable<System.Guid>>();

            // A new single-element array is returned on every call, so each caller gets its own.
            // DataType is the only attribute column.
            return new[] {BriviNex.EasyOpc.Forms.Browsing.ColumnGuids.DataType};
        }

        /// <summary>
        /// The presentation scheme.
        /// </summary>
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [JetBrains.Annotations.NotNullAttribute]
        public BriviNex.BaseLib.Forms.Common.PresentationScheme PresentationScheme { get; set; }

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
            // Creation is not supported, and nodeCreated is always null.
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
            newNode = null;
            return false;
        }

        /// <summary>
        /// Given an icon GUID, maps it to a collection of one or more icons to be used in context or state icon lists.
        /// Can be also used for static (presentation-level) icons.
        /// </summary>
        public System.Collections.Generic.IEnumerable<BriviNex.BaseLib.Forms.Browsing.BrowseStateIcon> GetBrowseStateIcons(System.Guid iconGuid)
        {
            if (iconGuid == AttributeIconGuid)
            {
                return new BriviNex.BaseLib.Forms.Browsing.BrowseStateIcon[] {(BriviNex.BaseLib.Forms.Browsing.BrowseStateIcon)BriviNex.EasyOpc.Properties.Resources.attributes_display};
            }

            // Any GUID other than the attribute icon throws instead of yielding an empty set.
            throw new System.ArgumentException(EasyOpc.Properties.Resources.GetBrowseStateIcon_UnknownIconGuid, nameof(iconGuid));
        }

        /// <summary>
        /// Returns session-related parameters (such as title and width) of a column within the presentation of nodes or types.
        /// </summary>
        /// <param name="columnGuid">Presentation GUID of the column</param>
        /// <returns>An instance of BrowseColumnParameters, or null if the column is not supported.</returns>
        public BriviNex.BaseLib.Forms.Browsing.BrowseColumnParameters GetColumnParameters(System.Guid columnGuid)
        {
            // 83 is the preferred width of the data type column. Every other column GUID gets
            // null, meaning the column is not supported.
            if (columnGuid == BriviNex.EasyOpc.Forms.Browsing.ColumnGuids.DataType)
            {
                return new BriviNex.BaseLib.Forms.Browsing.BrowseColumnParameters(Resource1.DataTypeColumnTitle, 83);
            }
            return null;
        }

        /// <summary>
        /// Given a parent node, returns identifiers of the display columns that are presented by default within this node.
        /// </summary>
        public System.Collections.Generic.IEnumerable<System.Guid> GetColumnsForParent(object parentNode)
        {
            // Category node?
            if (parentNode is BriviNex.EasyOpc.AlarmsAndEvents.Browsing.AECategoryBrowseNode)
            {
                // Yes: return collection of GUIDs relevant within attribute nodes
                return GetAttributeColumns();
            }
            // Columns are chosen by the parent being an AECategoryBrowseNode. Any other parent,
            // including an attribute node itself, gets none. GetTypeColumns covers the attribute
            // type.
            return System.Linq.Enumerable.Empty<System.Guid>();
        }

        /// <summary>
        /// Given a node and the column identifier, returns the content as a string.
        /// </summary>
        public string GetContent(object node, System.Guid columnGuid)
        {
            // Attribute node?
            if (node is BriviNex.EasyOpc.AlarmsAndEvents.Browsing.AEAttributeBrowseNode attributeNode)
            {
                var attributeElement = attributeNode.AttributeElement;
                // Without a loaded attribute element every column is empty, DataType included.
                if (attributeElement != null)
                {
                    if (columnGuid == BriviNex.EasyOpc.Forms.Browsing.ColumnGuids.DataType)
                    {
                        // Only the DataType column has content, and any other column GUID yields
                        // null.
                        return attributeElement.DataType.ToString();
                    }
                }
                return null;
            }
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
            // No filter.
            return null;
        }

        /// <summary>
        /// Given a parent node, returns node filter for leaf elements to be used as default.
        /// </summary>
        public object GetDefaultLeafFilter(object parentNode)
        {
            // No filter.
            return null;
        }

        /// <summary>
        /// Given a node and the browse tree view type, returns a display name to be presented in the view.
        /// </summary>
        public string GetDisplayName(object node, BriviNex.BaseLib.Forms.Browsing.BrowseNodesFormViews view)
        {
            // Attribute node
            if (node is BriviNex.EasyOpc.AlarmsAndEvents.Browsing.AEAttributeBrowseNode attributeBrowseNode)
            {
                var attributeElement = attributeBrowseNode.AttributeElement;
                if (attributeElement != null)
                {
                    return attributeElement.Description;
                }
                // Before the element is loaded, the numeric attribute ID, formatted with the
                // current culture, stands in for the description.
                return attributeBrowseNode.AttributeId.ToString(System.Globalization.CultureInfo.CurrentCulture);
            }
            return null;
        }

        /// <summary>
        /// Gets a type name for a given node type.
        /// </summary>
        public string GetTypeName(System.Type type)
        {
            if (type == typeof(BriviNex.EasyOpc.AlarmsAndEvents.Browsing.AEAttributeBrowseNode))
            {
                return Resource1.AEAttributeNodePresentation_GetTypeName_AEAttributeBrowseNode;
            }
            return null;
        }

        /// <summary>
        /// Gets a formatted rich text that appears in the Detailed Information info caption.
        /// </summary>
        public string GetInfoText(object node)
        {
            if (node is BriviNex.EasyOpc.AlarmsAndEvents.Browsing.AEAttributeBrowseNode attributeBrowseNode)
            {
                // The current PresentationScheme is passed on each call, so a replaced scheme
                // applies to the info texts produced afterwards.
                return AEAttributeBrowseNodeContent.GetRichText(attributeBrowseNode, PresentationScheme);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Given a node, returns a collection of icon GUIDs to be used in standard tree/state icon sets,
        /// and potentially to find icons assigned to a node directly.
        /// </summary>
        public System.Collections.Generic.IEnumerable<System.Guid?> GetNodeIconGuids(object node)
        {
            // Attribute nodes get no per-node icons. Their icon comes from GetTypeIconGuids, by
            // type only.
            var iconGuids = System.Linq.Enumerable.Empty<System.Guid?>();
            return iconGuids;
        }

        /// <summary>
        /// Given a type, returns identifiers of the display columns that are presented by default within this type.
        /// </summary>
        public System.Collections.Generic.IEnumerable<System.Guid> GetTypeColumns(System.Type type)
        {
            // Attribute node?
            if (type == typeof(BriviNex.EasyOpc.AlarmsAndEvents.Browsing.AEAttributeBrowseNode))
            {
                // Yes: return collection of column GUIDs relevant within attribute nodes
                return GetAttributeColumns();
            }
            return System.Linq.Enumerable.Empty<System.Guid>();
        }

        /// <summary>
        /// Given a type (for example the element's native type), returns a collection of icon GUIDs that the node type is associated with.
        /// </summary>
        public System.Collections.Generic.IEnumerable<System.Guid> GetTypeIconGuids(System.Type type)
        {
            // Attribute node?
            if (BriviNex.BaseLib.Extensions.TypeExtension.IsSameOrSubclassOf(type, typeof(BriviNex.EasyOpc.AlarmsAndEvents.Browsing.AEAttributeBrowseNode)))
            {
                // This test matches subclasses too, whereas GetTypeName and GetTypeColumns compare
                // the exact type. A subclass of AEAttributeBrowseNode therefore gets the icon but
                // no type name and no columns.
                return new[] {AttributeIconGuid};
            }
            return System.Linq.Enumerable.Empty<System.Guid>();
        }

        /// <summary>
        /// Modifies style for a specific visual node instance, not the entire type.
        /// </summary>
        /// <returns>True if the node was recognized, false otherwise.
        /// If the node was not recognized, nodeStyle is not modified.</returns>
        public bool ModifyNodeStyle(object node, BriviNex.BaseLib.Forms.Browsing.BrowseIconStates nodeStates, BriviNex.BaseLib.Forms.Browsing.BrowseNodeStyle nodeStyle)
        {
            // Attribute nodes never change style, and returning false leaves nodeStyle untouched.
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
            // Code Contracts checks this when runtime checking is on. The public setter must never
            // be given null, because GetInfoText passes the scheme on.
            System.Diagnostics.Contracts.Contract.Invariant(PresentationScheme != null);
        }
    }
}
