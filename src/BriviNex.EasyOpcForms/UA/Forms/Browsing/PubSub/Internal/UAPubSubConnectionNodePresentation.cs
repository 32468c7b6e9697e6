/*
 * Presents OPC UA PubSub connection nodes in a browse tree. Icons, legend, display name, tooltip,
 * style, context menu and info text all come from the connection browse node and the connection
 * element it wraps. A disabled element makes the node gray, and its tooltip explains why. The
 * single icon GUID is what GetNodeIconGuids hands out, and it is the only GUID that
 * GetBrowseStateIcons and GetIconGuidLegend accept. Creating, editing, columns, data objects and
 * filters are all declined by returning false, null or an empty sequence.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Extensions;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Design;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.Properties;
using BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.Forms.Browsing.PubSub.Internal
{
    /// <summary>
    /// Performs UI-related activities for OPC UA PubSub connection element nodes.
    /// </summary>
    /// <remarks>
    /// This class provides the necessary user-interface functionality for models defined by an instance
    /// of <see cref="UAPubSubConnectionBrowseNode"/>. It is typically used with the
    /// <see cref="BrowseControl" /> and <see cref="BrowseTreePanel" /> components.
    /// </remarks>
    [GeneratedTestCategory("OpcUA")]
    internal class UAPubSubConnectionNodePresentation : INodePresentation
    {
        /// <summary>
        /// Identifies the connection icon. GetNodeIconGuids gives it to every connection node, and
        /// only this GUID is resolved by GetBrowseStateIcons and GetIconGuidLegend.
        /// </summary>
        private static readonly Guid ConnectionIconGuid =
                new Guid("{21BC5828-EBDC-4AC2-94A9-C1009CB7561B}");

        /// <summary>
        /// Holds the value of the <see cref="PresentationScheme"/> property.
        /// </summary>
        [NotNull]
        private PresentationScheme _presentationScheme = new PresentationScheme();

        /// <summary>
        /// Gets or sets the provider of content facets used for the info text of nodes.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public IFacetProvider<IContent> ContentFacetProvider
        {
            // ReSharper disable once AssignNullToNotNullAttribute
            get => _contentFacetProvider;
            // ReSharper disable once PropertyCanBeMadeInitOnly.Global
            // ReSharper disable once AssignNullToNotNullAttribute
            set => _contentFacetProvider = value;
        }

        /// <summary>
        /// The value of the <see cref="ContentFacetProvider"/> property.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IFacetProvider<IContent> _contentFacetProvider = new AttributeBasedFacetProvider<IContent>();

        /// <summary>
        /// Gets or sets a value indicating the presentation scheme of this node presentation,
        /// i.e. its look and feel including text, fonts, colors, icons and other details.
        /// </summary>
        /// <remarks>
        /// The <see cref="PresentationScheme"/> object is commonly shared by all components, that present
        /// the same object (here, for example, <see cref="BrowseControl"/> and also corresponding
        /// <see cref="BrowseForm"/>), so that their look and feel is always consistent.
        /// </remarks>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme
        {
            get => _presentationScheme;
            // The value goes through Check.PassThroughNonNull, so null is refused (the attribute
            // names ArgumentNullException). The field starts with its own scheme, so the getter
            // never yields null.
            set => _presentationScheme = Check.PassThroughNonNull(value, nameof(value));
        }

        #region ObjectInvariant

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        /// <summary>
        /// Connection nodes are never created here: the method returns false with no node and no
        /// auto-expansion.
        /// </summary>
        public bool CreateNode(object? parentNode, Type type, object? creationInfo,
                IBrowsePresentationHost browsePresentationHost, out object? nodeCreated, out bool shouldAutoExpand)
        {
            nodeCreated = null;
            shouldAutoExpand = false;
            return false;
        }

        public bool EditNode(IEnumerable<object?> oldNodePath, IBrowsePresentationHost browsePresentationHost,
            out object? newNode)
        {
            _ = oldNodePath is IList<object?> oldNodePathList ? oldNodePathList : oldNodePath.ToList();
            newNode = null;
            return false;
        }

        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {
            // Any GUID other than the connection icon throws an ArgumentException tagged with an
            // error id. Callers must therefore pass only GUIDs that this presentation itself
            // reported.
            if (iconGuid == ConnectionIconGuid)
                return new BrowseStateIcon[] { Resources.UAPubSubConnection };
            else
                throw new ArgumentException("Icon GUID unknown to this OPC-UA PubSub connection node presentation.", nameof(iconGuid)).SetErrorId("BriviNex.{9A389978}");
        }

        public BrowseColumnParameters? GetColumnParameters(Guid columnGuid)
        {
            return null;
        }

        public IEnumerable<Guid> GetColumnsForParent(object? parentNode)
        {
            return Array.Empty<Guid>();
        }

        /// <summary>
        /// Only the tooltip column of a connection node can produce text, and only when its element
        /// is disabled; every other node or column gets null.
        /// </summary>
        public string? GetContent(object? node, Guid columnGuid)
        {
            switch (node)
            {
                case UAPubSubConnectionBrowseNode connectionBrowseNode:
                    if (columnGuid == ColumnGuids.Tooltip)
                    {
                        UAPubSubConnectionElement? connectionElement = connectionBrowseNode.Wrapped;
                        // A null wrapped element gets no tooltip, just like an enabled one. This
                        // matches ModifyNodeStyle, which grays exactly the same case.
                        if (connectionElement != null && !connectionElement.Enabled)
                        {
                            RichTextBuilder result = new RichTextBuilder();
                            // The builder's starting style is captured before the color change.
                            // Setting it again after "UNAVAILABLE" leaves only that word gray, and
                            // the rest of the sentence uses the original style.
                            RichTextStyle boldStyle = result.Style;
                            result
                                    .AppendText("The node is shown as ")
                                    .SetColor(Color.Gray)
                                    .AppendText("UNAVAILABLE")
                                    .SetStyle(boldStyle)
                                    .AppendText(", because the Enabled flag on the PubSub connection " +
                                            "in the PubSub configuration is cleared.");
                            // The rich text is rendered to a string here. An enabled element, a
                            // null element or a non-tooltip column instead breaks out of the
                            // switch and returns null.
                            return result.ToString();
                        }
                    }

                    break;
            }

            return null;
        }

        public IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object?> nodePath, bool isManual,
                BrowseNodesFormViews view, IBrowsePresentationHost browsePresentationHost)
        {
            IList<object?> nodePathList = nodePath as IList<object?> ?? nodePath.ToList();

            // The generic node view gets no menu for any node, connection nodes included.
            if (view.HasFlag(BrowseNodesFormViews.NodeGeneric))
                return Array.Empty<ToolStripItem>();

            // Only the last element of the path, the node itself, decides. An empty path gives
            // null from LastOrDefault and so an empty menu.
            if (nodePathList.LastOrDefault() is UAPubSubConnectionBrowseNode connectionBrowseNode)
            {
                // The host's manual flag for the whole path is inverted and passed on as
                // isAutomatic, together with the connection's descriptor, whose designer verbs
                // fill the menu.
                bool isAutomatic = !browsePresentationHost.IsNodeManual(nodePathList);
                return browsePresentationHost.GetContextMenuItemListForDesignerVerbs(nodePathList,
                        connectionBrowseNode.PubSubConnectionDescriptor, isAutomatic);
            }
            else
            {
                return Array.Empty<ToolStripItem>();
            }
        }

        public string? GetCreateNodeNameHint(object? parentNode, Type type)
        {
            return null;
        }

        public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths, BrowseNodesFormViews view,
            out IDataObject? dataObject)
        {
            dataObject = null;
            return false;
        }

        public object? GetDefaultBranchFilter(object? parentNode)
        {
            return null;
        }

        public object? GetDefaultLeafFilter(object? parentNode)
        {
            return null;
        }

        public string? GetDisplayName(IEnumerable<object?> nodePath, BrowseNodesFormViews view)
        {
            // The path is materialized as a list so the list pattern can test its last element. An
            // empty path, or one ending in another node type, yields null.
            switch (_ = nodePath as IList<object?> ?? nodePath.ToList())
            {
                case [.., UAPubSubConnectionBrowseNode connectionBrowseNode]:
                    return connectionBrowseNode.Wrapped.Name;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Supplies the legend for the connection icon. Any other GUID returns false, with all
        /// three outputs set to null.
        /// </summary>
        public bool GetIconGuidLegend(Guid iconGuid, out string category, out string? displayName, out string? description)
        {
            if (iconGuid == ConnectionIconGuid)
            {
                category = "OPC UA PubSub";
                displayName = "PubSub Connection";
                description = null;
                return true;
            }
            else
            {
                category = null!;
                displayName = null;
                description = null;
                return false;
            }
        }

        public bool GetTextForEditing(IEnumerable<object?> parentNodePath, object? node, Type type,
            BrowseNodesFormViews view, ref string? text, ref int selectionStart, ref int selectionLength,
            ref Font? font)
        {
            _ = parentNodePath is IList<object?> parentNodePathList ? parentNodePathList : parentNodePath.ToList();
            // Nowhere to edit.
            return false;
        }

        public string? GetInfoText(object? node)
        {
            if (node is UAPubSubConnectionBrowseNode connectionBrowseNode)
            {
                // The content facet is looked up by a fixed GUID, the same one the resource
                // configuration presentation uses. If the provider has no such facet, the node
                // gets no info text.
                var content = ContentFacetProvider.GetObjectFacet(connectionBrowseNode, new System.Guid("{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}"), null);
                if (content != null)
                    return (string)content.GetMedia("application/rtf", PresentationScheme)!;
            }

            return null;
        }

        public IEnumerable<Guid?> GetNodeIconGuids(object? node, bool isManual)
        {
            switch (node)
            {
                // Each connection node shows exactly one icon; all other nodes get none.
                case UAPubSubConnectionBrowseNode:
                    return new Guid?[] { ConnectionIconGuid };
                default:
                    return Array.Empty<Guid?>();
            }
        }

        public IEnumerable<Guid> GetTypeColumns(Type type)
        {
            return Array.Empty<Guid>();
        }

        public IEnumerable<Guid> GetTypeIconGuids(Type type)
        {
            return Array.Empty<Guid>();
        }

        public string? GetTypeName(Type type)
        {
            return null;
        }

        /// <summary>
        /// Returns true only when it changed the style: gray text for a connection whose wrapped
        /// element exists and is disabled.
        /// </summary>
        public bool ModifyNodeStyle(object? node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            switch(node)
            {
                case UAPubSubConnectionBrowseNode connectionBrowseNode:
                    UAPubSubConnectionElement? connectionElement = connectionBrowseNode.Wrapped;
                    if (connectionElement != null && !connectionElement.Enabled)
                    {
                        nodeStyle.Color = Color.Gray;
                        return true;
                    }

                    return false;
                default:
                    return false;
            }
        }

        public void NodeCreated(object? node)
        {
        }

        public void NodeEdited(object? node, IEnumerable<object?> oldNodePath,
                IBrowsePresentationHost browsePresentationHost)
        {
            _ = oldNodePath is IList<object?> oldNodePathList ? oldNodePathList : oldNodePath.ToList();
        }

        /// <summary>
        /// Connection nodes are never expanded automatically.
        /// </summary>
        public bool ShouldAutoExpand(IEnumerable<object?> nodePath)
        {
            _ = nodePath is IList<object?> nodePathList ? nodePathList : nodePath.ToList();
            return false;
        }
    }
}
