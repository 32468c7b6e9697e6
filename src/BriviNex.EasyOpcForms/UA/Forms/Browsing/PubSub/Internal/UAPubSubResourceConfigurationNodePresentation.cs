/*
 * Presents OPC UA PubSub configuration resource nodes, each identified by the URL string of its
 * resource descriptor. CreateNode can make such a node from a file chosen in an open dialog,
 * turning the full path into a file URL. IsFile, which tests that URL string, picks both the icon
 * and the display name, so file resources show a file icon and a local path. The context menu is
 * built from designer verbs, with a designer composition that offers the resource descriptor
 * designers. Info text comes from a content facet rendered as RTF, and the remaining operations
 * are declined.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using JetBrains.Annotations;

using Microsoft.Extensions.DependencyInjection;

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
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.Properties;
using BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;

namespace BriviNex.EasyOpc.UA.Forms.Browsing.PubSub.Internal
{
    /// <summary>
    /// Performs UI-related activities for OPC UA PubSub resource configuration element nodes.
    /// </summary>
    /// <remarks>
    /// This class provides the necessary user-interface functionality for models defined by an instance of
    /// <see cref="UAPubSubResourceConfigurationBrowseNode"/>. It is typically used with the
    /// <see cref="BrowseControl" /> and <see cref="BrowseTreePanel" /> components.
    /// </remarks>
    [GeneratedTestCategory("OpcUA")]
    internal class UAPubSubResourceConfigurationNodePresentation : INodePresentation
    {
        /// <summary>
        /// Icon for resources whose URL is not a file. It is also the only icon reported for the
        /// node type in GetTypeIconGuids.
        /// </summary>
        private static readonly Guid PubSubResourceConfigurationIconGuid =
                new Guid("{50E4794E-BD17-439A-A15F-5FA7E0EF9CB8}");

        /// <summary>
        /// Icon chosen by GetNodeIconGuids when IsFile finds a file URL. GetBrowseStateIcons and
        /// GetIconGuidLegend resolve it alongside the generic icon.
        /// </summary>
        private static readonly Guid FileConfigurationIconGuid =
                new Guid("{02AD0573-BEC5-436E-BD8D-C1BB5666E5ED}");

        /// <summary>
        /// Holds the value of the <see cref="ContentFacetProvider"/> property.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IFacetProvider<IContent> _contentFacetProvider = new AttributeBasedFacetProvider<IContent>();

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
            // Null is refused by Check.PassThroughNonNull, matching the ArgumentNullException in
            // the attribute. The initial scheme keeps the getter non-null.
            set => _presentationScheme = Check.PassThroughNonNull(value, nameof(value));
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Handles only a request for this node type whose creation info is the "file" URI scheme
        /// string. Every other request returns false with no node.
        /// </summary>
        public bool CreateNode(object? parentNode, Type type, object? creationInfo,
                IBrowsePresentationHost browsePresentationHost,
                out object? nodeCreated, out bool shouldAutoExpand)
        {
            nodeCreated = null;
            shouldAutoExpand = false;
            // A non-string creationInfo becomes null through "as", so it never matches the file
            // scheme.
            if (type == typeof(UAPubSubResourceConfigurationBrowseNode) && (creationInfo as string) == Uri.UriSchemeFile)
            {
                var dialog = new OpenFileDialog
                             {
                                     DefaultExt = ".uabinary",
                                     Filter = "UABinary files (*.uabinary)|*.uabinary|All files (*.*)|*.*"
                             };
                // The file name is cleared so the dialog opens with no preset name.
                dialog.FileName = "";
                // The owner window comes from the host's service provider and may be null. It is
                // also reused as the owner of the error box below.
                IWin32Window? owner = browsePresentationHost.ServiceProvider.GetService<IWin32Window>();
                // A cancelled dialog still returns true, but with nodeCreated null and no
                // auto-expansion: the request counts as handled without making a node.
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                    return true;
                string? fullPath;
                // TryGetFullPath reports failure through a returned exception instead of throwing.
                // Such an exception is shown to the user, and again true is returned without a
                // node.
                Exception? excp = PathUtilities.TryGetFullPath(dialog.FileName ?? "", out fullPath);
                if (excp != null)
                {
                    ExceptionBox.ShowOne(owner, excp);
                    return true;
                }

                // The full path becomes a file URL string, which is the only data the new node is
                // built from.
                string urlStringString = UriUtilities.MakeFileUriString(fullPath);
                nodeCreated = new UAPubSubResourceConfigurationBrowseNode(urlStringString);
                // A node created here is expanded right away, unlike the paths ShouldAutoExpand is
                // asked about.
                shouldAutoExpand = true;
                return true;
            }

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
            // Each of the two known icon GUIDs maps to its own resource image. Any other GUID
            // throws an ArgumentException with an error id.
            if (iconGuid == PubSubResourceConfigurationIconGuid)
                return new BrowseStateIcon[] { Resources.UAPubSubResourceConfiguration };
            else if (iconGuid == FileConfigurationIconGuid)
                return new BrowseStateIcon[] { Resources.UAPubSubResourceConfiguration_File };
            else
                throw new ArgumentException("Icon GUID unknown to this OPC-UA PubSub resource configuration node presentation.", nameof(iconGuid)).SetErrorId("BriviNex.{FC75A149}");
        }

        public BrowseColumnParameters? GetColumnParameters(Guid columnGuid)
        {
            return null;
        }

        public IEnumerable<Guid> GetColumnsForParent(object? parentNode)
        {
            return Array.Empty<Guid>();
        }

        public string? GetContent(object? node, Guid columnGuid)
        {
            return null;
        }

        public IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object?> nodePath, bool isManual,
                BrowseNodesFormViews view, IBrowsePresentationHost browsePresentationHost)
        {
            IList<object?> nodePathList = nodePath as IList<object?> ?? nodePath.ToList();

            if (view.HasFlag(BrowseNodesFormViews.NodeGeneric))
                return Array.Empty<ToolStripItem>();

            // As in the connection presentation, only the last node of the path counts, and an
            // empty path gives no menu.
            if (nodePathList.LastOrDefault() is UAPubSubResourceConfigurationBrowseNode connectionBrowseNode)
            {
                // Wraps the host's service provider for this node and descriptor, replacing
                // IDesignerComposition. Its first function answers null for everything. The second
                // returns the four resource descriptor designer types when asked for IDesigner,
                // and null for any other type.
                var serviceProvider = new OverridingServiceProvider(
                        browsePresentationHost.GetServiceProviderForNode(nodePathList,
                                connectionBrowseNode.ResourceDescriptor),
                        typeof(IDesignerComposition), new FunctionDefinedDesignerComposition(
                                (_, _) => null,
                                (_, type) => type == typeof(System.ComponentModel.Design.IDesigner) ?
                                        new[]
                                        {
                                                typeof(FileResourceDescriptorDesigner),
                                                typeof(IPResourceDescriptorDesigner),
                                                typeof(StreamResourceDescriptorDesigner),
                                                typeof(TcpResourceDescriptorDesigner),
                                        } : null));
                // The verbs are read-only when the host does not report the path as manual.
                return DesignUtilities.GetToolStripMenuItemListForDesignerVerbs(
                        serviceProvider, connectionBrowseNode.ResourceDescriptor,
                        readOnly: !browsePresentationHost.IsNodeManual(nodePathList));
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
            switch (_ = nodePath as IList<object?> ?? nodePath.ToList())
            {
                // File resources show the local path of the parsed Url. If Url is null or yields
                // no local path, the raw URL string is shown instead. Non-file resources always
                // show the URL string verbatim.
                case [..,
                        UAPubSubResourceConfigurationBrowseNode pubSubResourceConfigurationBrowseNode]:
                    return IsFile(pubSubResourceConfigurationBrowseNode)
                            ? pubSubResourceConfigurationBrowseNode.ResourceDescriptor.Url?.SafeGetLocalPath() ??
                            pubSubResourceConfigurationBrowseNode.ResourceDescriptor.UrlString
                            : pubSubResourceConfigurationBrowseNode.ResourceDescriptor.UrlString;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Two legends share the "OPC UA PubSub" category and differ in display name. An unknown
        /// GUID returns false with all outputs null.
        /// </summary>
        public bool GetIconGuidLegend(Guid iconGuid, out string category, out string? displayName, out string? description)
        {
            if (iconGuid == PubSubResourceConfigurationIconGuid)
            {
                category = "OPC UA PubSub";
                displayName = "PubSub Configuration Resource";
                description = null;
                return true;
            }
            else if (iconGuid == FileConfigurationIconGuid)
            {
                category = "OPC UA PubSub";
                displayName = "PubSub Configuration File";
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
            if (node is UAPubSubResourceConfigurationBrowseNode pubSubResourceConfigurationBrowseNode)
            {
                // Uses the same facet GUID as the connection presentation. The RTF media is
                // rendered with this presentation's current scheme.
                var content = ContentFacetProvider.GetObjectFacet(pubSubResourceConfigurationBrowseNode,
                        new Guid("{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}"), null);
                if (content != null)
                    return (string)content.GetMedia("application/rtf", PresentationScheme)!;
            }

            return null;
        }

        public IEnumerable<Guid?> GetNodeIconGuids(object? node, bool isManual)
        {
            switch (node)
            {
                case UAPubSubResourceConfigurationBrowseNode pubSubResourceConfigurationBrowseNode:
                    // Exactly one icon per node: the file icon when IsFile holds, otherwise the
                    // generic resource icon.
                    return new Guid?[]
                           {
                                   IsFile(pubSubResourceConfigurationBrowseNode)
                                           ? FileConfigurationIconGuid
                                           : PubSubResourceConfigurationIconGuid,
                           };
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
            // The type, or any subclass of it, reports only the generic icon, even though file
            // nodes actually show the file icon.
            return type.IsSameOrSubclassOf(typeof(UAPubSubResourceConfigurationBrowseNode)) ?
                    new[] { PubSubResourceConfigurationIconGuid } : Array.Empty<Guid>();
        }

        public string? GetTypeName(Type type)
        {
            // Only the exact node type is named; a subclass gets null here even though
            // GetTypeIconGuids accepts it.
            return type == typeof(UAPubSubResourceConfigurationBrowseNode) ?
                    "OPC UA Configuration Resource" : null;
        }

        public bool ModifyNodeStyle(object? node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            // Node styles are never changed for resource configuration nodes.
            return false;
        }

        public void NodeCreated(object? node)
        {
        }

        public void NodeEdited(object? node, IEnumerable<object?> oldNodePath,
                IBrowsePresentationHost browsePresentationHost)
        {
            _ = oldNodePath is IList<object?> oldNodePathList ? oldNodePathList : oldNodePath.ToList();
        }

        public bool ShouldAutoExpand(IEnumerable<object?> nodePath)
        {
            _ = nodePath is IList<object?> nodePathList ? nodePathList : nodePath.ToList();
            return false;
        }

        /// <summary>
        /// Decides whether a resource is a file from the URL string text, not the parsed Url.
        /// GetDisplayName and GetNodeIconGuids both call it, so a node's icon and name always agree
        /// on file versus non-file.
        /// </summary>
        private static bool IsFile([NotNull] UAPubSubResourceConfigurationBrowseNode
                pubSubResourceConfigurationBrowseNode)
        {
            return UriUtilities.IsFile(pubSubResourceConfigurationBrowseNode.ResourceDescriptor.UrlString);
        }
    }
}
