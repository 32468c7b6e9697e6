/*
 * Tells the browse dialog how OPC UA nodes are shown: one browse-path column, a folder,
 * data-variable or property icon, an info text and a font style. Three icon GUIDs and one column
 * GUID tie the methods together: GetNodeIconGuids and GetTypeColumns hand out those GUIDs, and
 * GetBrowseStateIcons, GetColumnParameters and GetContent turn them back into icons, column
 * settings and cell text. One non-null browse filter serves as both branch and leaf filter through
 * Clone. Node creation, editing and context menus get no-op or empty answers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Extensions;
using BriviNex.EasyOpc.UA.Browsing;
using BriviNex.EasyOpc.UA.Forms.Internal;
using BriviNex.EasyOpc.Properties;

namespace BriviNex.EasyOpc.UA.Forms.Browsing.Internal
{
    /// <summary>
    /// Holds only the browse filter and presentation scheme; every other answer is computed from
    /// the node, type or GUID passed in.
    /// </summary>
    [GeneratedTestCategory("OpcUA")]
    internal class UANodeNodePresentation : INodePresentation
    {
        /// <summary>
        /// Backing field for NodeBrowseFilter; the constructor fills it and the setter refuses
        /// null, keeping the invariant in ObjectInvariant.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UANodeBrowseFilter _nodeBrowseFilter;

        // ==========================================================================

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UANodeNodePresentation()
        {
            // Both members get defaults here so the non-null invariants hold from construction on.
            _nodeBrowseFilter = new UANodeBrowseFilter();
            PresentationScheme = new PresentationScheme();
        }

        /// <summary>
        /// Identifies the only column this presentation defines; GetTypeColumns offers it, and
        /// GetColumnParameters and GetContent answer only for it.
        /// </summary>
        private static readonly Guid
            BrowsePathColumnGuid = new Guid("{4F1A8FB7-1B1B-495F-A376-40B57AEE554A}");

        /// <summary>
        /// Icon identifiers produced by GetNodeIconGuids and resolved by GetBrowseStateIcons; the
        /// two must stay in step, since an unknown GUID there throws.
        /// </summary>
        private static readonly Guid FolderIconGuid = new Guid("{42ACDAE7-6D13-47A5-A6A4-10143F892449}");
        private static readonly Guid DataVariableIconGuid = new Guid("{622712CE-6B27-4604-BF6A-93E0C7535B0D}");
        private static readonly Guid PropertyIconGuid = new Guid("{47EE384B-F3C4-488D-8FE4-346188CDC3F8}");

        private static bool DetermineNodeAttributes([NotNull] object node, 
            out bool hasDisplayName, out bool hasBrowseName)
        {
            // Input validation
            ContractUtils.RequiresNotNull(node, "node");

            hasDisplayName = default(bool);
            hasBrowseName = default(bool);
            return false;

        }

        // --------------------------------------------------------------------------

        [NotNull]
        [InvalidValue(null, typeof (ArgumentNullException))]
        public PresentationScheme PresentationScheme { get; set; }

        [NotNull]
        [InvalidValue(null, typeof (ArgumentNullException))]
        public UANodeBrowseFilter NodeBrowseFilter
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeBrowseFilter>();
                return _nodeBrowseFilter;
            }
            set
            {
                // Input validation
                ContractUtils.RequiresNotNull(value, "value");

                _nodeBrowseFilter = value;
            }
        }

        /// <summary>
        /// Returns false with a null node, so this presentation creates no nodes.
        /// </summary>
        public bool CreateNode(object parentNode, Type type, out object nodeCreated)
        {
            // This function is optional.

            nodeCreated = null;
            return false;
        }


        public bool EditNode(object oldNode, out object newNode)
        {
            // This function is optional.

            newNode = null;
            return false;
        }


        /// <summary>
        /// Each known GUID maps to exactly one icon resource, for example PropertyIconGuid to the
        /// Properties image; any other GUID raises ArgumentException naming iconGuid.
        /// </summary>
        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            if (iconGuid == FolderIconGuid)
                return new[] {(BrowseStateIcon) Resources.Places_folder_green};
            if (iconGuid == DataVariableIconGuid)
                return new[] {(BrowseStateIcon) Resources.tag_green};
            if (iconGuid == PropertyIconGuid)
                return new[] {(BrowseStateIcon) Resources.Properties};
            throw new ArgumentException(Resource1.GetBrowseStateIcon_UnknownIconGuid, "iconGuid");
        }


        public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
        {
            if (columnGuid == BrowsePathColumnGuid)
            {
                // Header text comes from resources, width 400, shown in the details view.
                return new BrowseColumnParameters(Resource1.UANodeNodePresentation_BrowsePathColumnHeader, 400)
                {
                    View = BrowseNodesFormViews.Details,
                };
            }
            return null;
        }

        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            // This function is optional.

            // In this presentation class, we do not prescribe columns to see per invididual parent nodes.

            return Enumerable.Empty<Guid>();
        }

        /// <summary>
        /// For the browse-path column, a node that is not an IUANodeBrowseNode or has no node
        /// element gives an empty string, otherwise its browse path text; any other column gives
        /// null.
        /// </summary>
        public string GetContent(object node, Guid columnGuid)
        {
            if (columnGuid == BrowsePathColumnGuid)
            {
                var browseNode = node as IUANodeBrowseNode;
                if (browseNode == null)
                    return "";
                UANodeElement nodeElement = browseNode.NodeElement;
                return (nodeElement != null ? nodeElement.BrowsePath.ToString() : "");
            }
            return null;
        }


        public IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath, 
            IBrowsePresentationHost browsePresentationHost)
        {
            // This function is optional.

            return Enumerable.Empty<ToolStripItem>();
        }


        public string GetCreateNodeNameHint(object parentNode, Type type)
        {
            return null;
        }


        /// <summary>
        /// The parent node is ignored; branch and leaf filters both come from Clone of the one
        /// stored filter rather than the stored instance itself.
        /// </summary>
        public object GetDefaultBranchFilter(object parentNode)
        {
            // Input validation
            // (Input node is allowed to be null)

            return NodeBrowseFilter.Clone();
        }

        public object GetDefaultLeafFilter(object parentNode)
        {
            // Input validation
            // (Input node is allowed to be null)

            return NodeBrowseFilter.Clone();
        }


        /// <summary>
        /// A null or non-UA node fails the as-cast and yields null; otherwise the node renders its
        /// own rich text with the current PresentationScheme.
        /// </summary>
        public string GetInfoText(object node)
        {
            // Input validation
            // (Input node is allowed to be null)

            var browseNode = node as IUANodeBrowseNode;
            if (browseNode != null)
                return browseNode.GetRichText(PresentationScheme);

            return null;
        }


        // ==========================================================================

        public IEnumerable<Guid?> GetNodeIconGuids(object node)
        {
            // Tests the concrete UANodeBrowseNode type, unlike GetContent and GetInfoText, which
            // accept any IUANodeBrowseNode. Example: a Variable node for which IsProperty holds
            // gets PropertyIconGuid, any other Variable gets DataVariableIconGuid, and every other
            // node class, or a node with no element, gets FolderIconGuid.
            var uaNode = node as UANodeBrowseNode;
            if (uaNode != null)
            {
                UANodeElement nodeElement = uaNode.NodeElement;
                if (nodeElement != null)
                {
                    UANodeClass nodeClass = nodeElement.NodeClass;
                    if (nodeClass == UANodeClass.Variable)
                    {
                        if (nodeElement.IsProperty())
                            return new Guid?[] {PropertyIconGuid};
                        return new Guid?[] {DataVariableIconGuid};
                    }
                    return new Guid?[] {FolderIconGuid};
                }
                return new Guid?[] {FolderIconGuid};
            }
            return Enumerable.Empty<Guid?>();
        }


        /// <summary>
        /// The type argument is not checked, so every type gets the browse-path column.
        /// </summary>
        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            // This function is optional.

            // In this presentation class, we prescribe the following columns to see for the UANodeBrowseNode class.

            return new[] {BrowsePathColumnGuid};
        }


        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            // This function is optional.

            return Enumerable.Empty<Guid>();
        }


        /// <summary>
        /// Exact type match only: a subclass of UANodeBrowseNode gets null.
        /// </summary>
        public string GetTypeName(Type type)
        {
            if (type == typeof (UANodeBrowseNode))
                return Resource1.UANodeNodePresentation_UANodeBrowseNode_TypeName;
            return null;
        }


        /// <summary>
        /// Returns true only when it changed the style: with hasDisplayName set the default look
        /// stays, with only hasBrowseName set the font turns italic, and with neither it takes the
        /// scheme's code font.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            bool hasDisplayName;
            bool hasBrowseName;
            if (!DetermineNodeAttributes(node, out hasDisplayName, out hasBrowseName))
                return false;

            if (hasDisplayName)
                return false;

            if (hasBrowseName)
            {
                // The Font(Font, FontStyle) constructor keeps family and size but sets the style
                // to Italic alone, so bold or underline on the original is dropped.
                nodeStyle.Font = new System.Drawing.Font(nodeStyle.Font, System.Drawing.FontStyle.Italic);
                return true;
            }
            // else
            nodeStyle.Font = PresentationScheme.CodeStyle.Font;
            return true;
        }


        public void NodeCreated(object node)
        {
            // This function is optional.
        }


        public void NodeEdited(object node)
        {
            // This function is optional.
        }


        /// <summary>
        /// Checked at the end of public members when contract runtime checking is on; the
        /// auto-implemented PresentationScheme setter does no check of its own, so its non-null
        /// rule is stated in code only here.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(!ReferenceEquals(_nodeBrowseFilter, null));
            Contract.Invariant(PresentationScheme != null);
        }
    }
}
