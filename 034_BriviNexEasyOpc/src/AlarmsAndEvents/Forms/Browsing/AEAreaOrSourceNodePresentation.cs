/*
 * Supplies how alarm-and-event area and source nodes look in a browse tree: their display names,
 * info text, icons and the italic style of the root node. Each node arrives as a plain object and
 * is recognised by casting it to IAENodeBrowseNode. Any other object gets null, an empty sequence
 * or false. GetNodeIconGuids and GetBrowseStateIcons work as a pair through three fixed icon
 * Guids: the first picks a Guid for a node, and the second turns that Guid back into an image
 * resource. Node creation, editing, columns, context menus and default filters are all declined.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Drawing.Extensions;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Browsing;
using BriviNex.EasyOpc.Properties;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing
{
    /// <summary>
    /// Node presentation for OPC Alarm &amp; Event areas and sources.
    /// </summary>
    internal class AEAreaOrSourceNodePresentation : INodePresentation
    {
        #region Constructors and destructors

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AEAreaOrSourceNodePresentation()
        {
            // The scheme is created here so that GetInfoText always has one to pass on; the object
            // invariant requires it to stay non-null afterwards.
            PresentationScheme = new PresentationScheme();
        }

        #endregion

        #region Static methods

        /// <summary>
        /// These three Guids are the only values GetNodeIconGuids hands out and the only ones
        /// GetBrowseStateIcons accepts, so both methods must be changed together or icon lookup
        /// throws.
        /// </summary>
        private static readonly Guid AreaIconGuid = new Guid("{6302E4A5-0E5B-4D0A-8839-10E28F9B6279}");
        private static readonly Guid RootIconGuid = new Guid("{3C6E4239-2323-4675-94FD-58C6D3B93353}");
        private static readonly Guid SourceIconGuid = new Guid("{016A0936-143A-4C42-95A9-68C6A0F4540A}");


        /// <summary>
        /// Returns true only when the node is an IAENodeBrowseNode; isRoot is true only when the
        /// node is one and its descriptor is marked as root. A null node fails the RequiresNotNull
        /// check.
        /// </summary>
        private static bool DetermineNodeAttributes([NotNull] object node, out bool isRoot)
        {
            ContractUtils.RequiresNotNull(node, nameof(node));

            var aeNode = node as IAENodeBrowseNode;
            isRoot = aeNode != null && aeNode.NodeDescriptor.IsRoot;
            return aeNode != null;
        }

        /// <summary>
        /// Both default filter methods depend on this check; it returns false for every non-null
        /// parent, so both of them return null.
        /// </summary>
        private static bool ProvideFilter([NotNull] object parentNode)
        {
            ContractUtils.RequiresNotNull(parentNode, nameof(parentNode));

            return false;
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Presentation scheme to be used by this presentation.
        /// </summary>
        /// <value>Presentation scheme.</value>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme { get; set; }

        #endregion

        #region methods

        #region Pilot

        /// <summary>
        /// Node creation is not offered: the out value is null and the result is false.
        /// </summary>
        public bool CreateNode(object parentNode, Type type, out object nodeCreated)
        {
            nodeCreated = null;
            return false;
        }

        public bool EditNode(object oldNode, out object newNode)
        {
            newNode = null;
            return false;
        }

        /// <summary>
        /// Each known Guid maps to a one-element array holding its image. Any other Guid throws
        /// ArgumentException, so callers must pass only Guids obtained from GetNodeIconGuids.
        /// </summary>
        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            if (iconGuid == AreaIconGuid)
            {
                return new BrowseStateIcon[] { (BrowseStateIcon)Resources.Places_folder_orange };
            }
            if (iconGuid == RootIconGuid)
            {
                return new BrowseStateIcon[] { (BrowseStateIcon)Resources.Places_folder_orange_square_little_filled_black };
            }
            if (iconGuid == SourceIconGuid)
            {
                return new BrowseStateIcon[] { (BrowseStateIcon)Resources.Chat_orange };
            }

            throw new ArgumentException(Resources.GetBrowseStateIcon_UnknownIconGuid, nameof(iconGuid));
        }

        public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
        {
            return null;
        }

        public IEnumerable<Guid> GetColumnsForParent(object parentNode)
        {
            return Enumerable.Empty<Guid>();
        }

        public string GetContent(object node, Guid columnGuid)
        {
            return null;
        }

        public IEnumerable<ToolStripItem> GetContextMenuItems(object node)
        {
            return Enumerable.Empty<ToolStripItem>();
        }

        public string GetCreateNodeNameHint(object parentNode, Type type)
        {
            return null;
        }

        public object GetDefaultBranchFilter(object parentNode)
        {
            if (!ProvideFilter(parentNode))
                return null;

            return new AENodeBrowseFilter();
        }

        public object GetDefaultLeafFilter(object parentNode)
        {
            if (!ProvideFilter(parentNode))
                return null;

            return new AENodeBrowseFilter();
        }

        /// <summary>
        /// The node element is tried first, unless the view is QuickPrint. After that comes the
        /// descriptor, in order: root text, then qualified name, then browse path. For example, a
        /// loaded non-root element named "Tank" shows "Tank" in plain view, but in QuickPrint it
        /// shows the descriptor's qualified name instead.
        /// </summary>
        public string GetDisplayName(object node, BrowseNodesFormViews view)
        {
            // NOTE: Other types of nodes are not supported at this time

            // When the node is a node element...
            var nodeElementNode = node as IAENodeBrowseNode;
            if (nodeElementNode != null)
            {
                // In plain view, try to obtain node element first
                if (view != BrowseNodesFormViews.QuickPrint)
                {
                    // NodeElement is null when only the descriptor is known; in that case the code
                    // falls through to the descriptor fallback below.
                    var nodeElement = nodeElementNode.NodeElement;
                    if (nodeElement != null)
                    {
                        // Special ending for root element
                        if (nodeElement.IsRoot)
                        {
                            return Resource1.OpcAEAreasAndSourcesDialog_RootElementText;
                        }
                        // Just a name which the node element contains
                        return nodeElement.Name;
                    }
                }

                // In QuickPrint view or for nodes which are not element, use node descriptor as a middle fallback
                var nodeDescriptor = nodeElementNode.NodeDescriptor;
                if (nodeDescriptor.IsRoot)
                {
                    return Resource1.OpcAEAreasAndSourcesDialog_RootElementText;
                }
                if (nodeDescriptor.QualifiedName != null)
                {
                    return nodeDescriptor.QualifiedName;
                }
                if (nodeDescriptor.BrowsePath != null)
                {
                    return nodeDescriptor.BrowsePath.ToString();
                }

                // Not applicable to the node element
                return null;
            }

            // Not applicable
            return null;
        }

        /// <summary>
        /// Only the concrete AENodeBrowseNode type gets a name; any other type gets null.
        /// </summary>
        public string GetTypeName(Type type)
        {
            if (type == typeof(AENodeBrowseNode))
                return Resource1.AEAreaOrSourceNodePresentation_GetTypeName_AENodeBrowseNode;

            return null;
        }

        public string GetInfoText(object node)
        {
            // NOTE: Other types of nodes are not supported at this time

            // When the node is a node element...
            var nodeElementNode = node as IAENodeBrowseNode;
            // Ignore the case when not applicable
            if (nodeElementNode != null)
            {
                // The rich text is built from the current PresentationScheme, so assigning a
                // different scheme changes the info text of every node shown afterwards.
                return IAENodeBrowseNodeContent.GetRichText(nodeElementNode, PresentationScheme);
            }

            // Not applicable
            return null;
        }

        /// <summary>
        /// The root check runs first and goes through the interface, so a root node gets the root
        /// icon even if its element is not loaded. Any other node yields at most one Guid, and an
        /// empty sequence means no icon.
        /// </summary>
        public IEnumerable<Guid?> GetNodeIconGuids(object node)
        {
            if (!DetermineNodeAttributes(node, out var isRoot))
            {
                return Enumerable.Empty<Guid?>();
            }

            if (isRoot)
            {
                return new Guid?[] {RootIconGuid};
            }

            // This is a cast to the concrete class, not the interface. Another IAENodeBrowseNode
            // implementation therefore gets no icon unless it is the root.
            var nodeElementNode = node as AENodeBrowseNode;
            // Ignore the case when not applicable
            if (nodeElementNode != null)
            {
                var nodeElement = nodeElementNode.NodeElement;
                if (nodeElement != null)
                {
                    // The area check runs before the source check, so an element flagged as both
                    // shows the area icon. An element flagged as neither gets no icon.
                    if (nodeElement.IsArea)
                    {
                        return new Guid?[] { AreaIconGuid };
                    }
                    if (nodeElement.IsSource)
                    {
                        return new Guid?[] { SourceIconGuid };
                    }
                }

                return Enumerable.Empty<Guid?>();
            }

            // Not applicable
            return Enumerable.Empty<Guid?>();
        }

        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            return Enumerable.Empty<Guid>();
        }

        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            return Enumerable.Empty<Guid>();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates,
            BrowseNodeStyle nodeStyle)
        {
            // Non-A&E nodes leave the style untouched and report false, meaning no change was
            // made.
            if (!DetermineNodeAttributes(node, out var isRoot))
            {
                return false;
            }

            if (isRoot)
            {
                // The Font(Font, FontStyle) constructor uses the given style in place of the
                // prototype's, so any bold or underline on the root font is dropped and only
                // italic is kept. Returning true tells the caller the style was changed.
                nodeStyle.Font = new System.Drawing.Font(nodeStyle.Font, System.Drawing.FontStyle.Italic);
                return true;
            }

            return false;
        }

        public void NodeCreated(object node)
        {
        }

        public void NodeEdited(object node)
        {
        }

        #endregion
        #endregion

        #region Object invariant

        [ContractInvariantMethod, UsedImplicitlyAttribute]
        private void ObjectInvariant()
        {
            // Every member that reads PresentationScheme relies on this non-null rule, including
            // the info text path.
            Contract.Invariant(PresentationScheme != null);
        }
        #endregion
    }
}
