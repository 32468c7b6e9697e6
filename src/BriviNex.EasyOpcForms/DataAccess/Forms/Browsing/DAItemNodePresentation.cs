/*
 * Decides how OPC DA item-tree nodes (IDANodeBrowseNode) look and behave: display name, root,
 * branch and leaf icons, italics for root and hint nodes, rich info text, and default branch and
 * leaf browse filters. Most decisions go through DetermineNodeAttributes. It reads the root and
 * hint flags from the node's NodeElement when there is one; otherwise it reads the root flag from
 * its NodeDescriptor and treats the node as not a hint. The icon GUIDs returned by
 * GetNodeIconGuids are the ones GetBrowseStateIcons and GetIconGuidLegend resolve. The
 * PresentationScheme is used only to format info text. Creating, editing, columns, context menus
 * and drag data are declined.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;

namespace BriviNex.EasyOpc.DataAccess.Forms.Browsing
{
    internal class DAItemNodePresentation : INodePresentation
    {
        /// <summary>
        /// Icon identities handed out by GetNodeIconGuids. GetBrowseStateIcons throws for any GUID
        /// other than these three, and GetIconGuidLegend names only these.
        /// </summary>
        private static readonly Guid BranchIconGuid = new Guid("{5378F1DD-26D4-42F5-B29F-783F04D2A7AE}");
        private static readonly Guid LeafIconGuid = new Guid("{1017E947-F322-4F65-B74C-3EA56DF49B68}");
        private static readonly Guid RootIconGuid = new Guid("{5A3DAA87-B0E2-4D32-A487-698B24790261}");

        /// <summary>
        /// Starts with a default scheme, so the non-null invariant holds from construction.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemNodePresentation()
        {
            this.PresentationScheme = new PresentationScheme();
        }

        /// <summary>
        /// Requires a non-null node. For anything that is not an IDANodeBrowseNode, it sets both
        /// flags to false and returns false. A node with an element takes both flags from the
        /// element; a node without one takes IsRoot from its descriptor and gets isHint false.
        /// Example: an element-less node whose descriptor is root yields isRoot true, isHint false
        /// and a result of true.
        /// </summary>
        private static bool DetermineNodeAttributes([NotNull] object node, out bool isRoot, out bool isHint)
        {
            ContractUtils.RequiresNotNull(node, "node");

            bool result;

            var nodeBrowseNode = node as IDANodeBrowseNode;
            if (nodeBrowseNode != null)
            {
                var nodeElement = nodeBrowseNode.NodeElement;
                if (nodeElement != null)
                {
                    isRoot = nodeElement.IsRoot;
                    isHint = nodeElement.IsHint;
                    result = true;
                }
                else
                {
                    var nodeDescriptor = nodeBrowseNode.NodeDescriptor;
                    isRoot = nodeDescriptor.IsRoot;
                    isHint = false;
                    result = true;

                }
            }
            else
            {
                isRoot = false;
                isHint = false;
                result = false;
            }

            return result;
        }

        /// <summary>
        /// True only when the parent is a root or hint node. A plain branch, or any parent that is
        /// not a DA node, returns false, so no default filter is offered there. A null parent
        /// violates the not-null requirement.
        /// </summary>
        private static bool ProvideFilter([NotNull] object parentNode)
        {
            ContractUtils.RequiresNotNull(parentNode, "parentNode");

            bool isRoot;
            bool isHint;
            if (!DetermineNodeAttributes(parentNode, out isRoot, out isHint))
            {
                return false;
            }

            if (isRoot)
                return true;
            
            if (isHint)
                return true;

            return false;
        }

        /// <summary>
        /// Passed to IDANodeBrowseNodeContent.GetRichText when building info text.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public PresentationScheme PresentationScheme { get; set; }

        public bool CreateNode(object parentNode, Type type, object creationInfo, IBrowsePresentationHost browsePresentationHost, out object nodeCreated, out bool shouldAutoExpand)
        {
            shouldAutoExpand = false;
            nodeCreated = null;
            return false;
        }

        public bool EditNode(IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost, out object newNode)
        {
            var oldNode = oldNodePath.LastOrDefault();
            newNode = null;
            return false;
        }

        /// <summary>
        /// Each known GUID maps to a one-element array built directly from a resource image. An
        /// unknown GUID throws ArgumentException.
        /// </summary>
        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
        {

            if (iconGuid == BranchIconGuid)
            {
                return new BrowseStateIcon[]
                {
                    Properties.Resources.Places_folder_green
                };
            }
            if (iconGuid == LeafIconGuid)
            {
                return new BrowseStateIcon[]
                {
                    Properties.Resources.tag_green
                };
            }
            if (iconGuid == RootIconGuid)
            {
                return new BrowseStateIcon[]
                {
                    Properties.Resources.Places_folder_green_square_little_filled_black
                };
            }
            throw new ArgumentException(Properties.Resources.GetBrowseStateIcon_UnknownIconGuid, "iconGuid");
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

        public IEnumerable<System.Windows.Forms.ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath, bool isManual, BrowseNodesFormViews view, IBrowsePresentationHost browsePresentationHost)
        {
            var node = nodePath.LastOrDefault();
            return Enumerable.Empty<ToolStripItem>();
        }

        public string GetCreateNodeNameHint(object parentNode, Type type)
        {
            return null;
        }

        /// <summary>
        /// A fresh branch filter is created on each call, but only under root or hint parents;
        /// otherwise null means no default branch filter.
        /// </summary>
        public object GetDefaultBranchFilter(object parentNode)
        {
            if (ProvideFilter(parentNode))
            {
                return new DABranchBrowseFilter();
            }

            return null;
        }
        /// <summary>
        /// Same rule as GetDefaultBranchFilter, producing a new leaf filter instance each time.
        /// </summary>
        public object GetDefaultLeafFilter(object parentNode)
        {
            if (ProvideFilter(parentNode))
            {
                return new DALeafBrowseFilter();
            }

            return null;
        }

        /// <summary>
        /// Outside the NodeGeneric view, an element-backed node shows the root text if it is root,
        /// else the element's Name. In the NodeGeneric view, or when the node has no element, the
        /// descriptor is used instead. A path whose last item is not a DA node yields null.
        /// </summary>
        public string GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
        {
            var node = nodePath.LastOrDefault();
            var nodeBrowseNode = node as IDANodeBrowseNode;
            if (nodeBrowseNode != null)
            {
                if (view != BrowseNodesFormViews.NodeGeneric)
                {
                    var nodeElement = nodeBrowseNode.NodeElement;
                    if (nodeElement != null)
                    {
                        if (nodeElement.IsRoot)
                        {
                            return Resource1.OpcDAItemDialog_RootElementText;
                        }
                        return nodeElement.Name;
                    }
                }

                {
                    // Descriptor fields are tried in priority order: root text, then ItemId, then
                    // NodePath, then BrowsePath. For example, a descriptor with no ItemId but a
                    // NodePath shows that NodePath; if all are missing, the result is null.
                    var nodeDescriptor = nodeBrowseNode.NodeDescriptor;
                    if (nodeDescriptor.IsRoot)
                    {
                        return Resource1.OpcDAItemDialog_RootElementText;
                    }
                    else if (nodeDescriptor.ItemId != null)
                    {
                        return nodeDescriptor.ItemId;
                    }
                    else if (nodeDescriptor.NodePath != null)
                    {
                        return nodeDescriptor.NodePath;
                    }
                    else if (nodeDescriptor.BrowsePath != null)
                    {
                        return nodeDescriptor.BrowsePath.ToString();
                    }
                    return null;
                }
            }
            return null;
        }

        public string GetTypeName(Type type)
        {
            // Exact type match only; subclasses and other types get null.
            if (type == typeof(DANodeBrowseNode))
            {
                return Resource1.DAItemNodePresentation_GetTypeName_DANodeBrowseNode;
            }
            return null;
        }

        /// <summary>
        /// DA nodes get rich text formatted with the current PresentationScheme; anything else gets
        /// null.
        /// </summary>
        public string GetInfoText(object node)
        {
            var nodeBrowseNode = node as IDANodeBrowseNode;
            if (nodeBrowseNode != null)
            {
                return IDANodeBrowseNodeContent.GetRichText(nodeBrowseNode, this.PresentationScheme);
            }

            return null;
        }

        /// <summary>
        /// Root is checked first, so a root element that is also a branch gets only the root icon.
        /// Branch is checked before leaf. An element-less non-root node, or an element that is
        /// neither branch nor leaf, gets no icon.
        /// </summary>
        public IEnumerable<Guid?> GetNodeIconGuids(object node, bool isManual)
        {
            bool isRoot;
            bool isHint;
            if (!DetermineNodeAttributes(node, out isRoot, out isHint))
            {
                return Enumerable.Empty<Guid?>();
            }

            if (isRoot)
            {
                return new Guid?[]
                {
                    RootIconGuid,
                };
            }

            var nodeBrowseNode = node as IDANodeBrowseNode;
            if (nodeBrowseNode != null)
            {
                var nodeElement = nodeBrowseNode.NodeElement;
                if (nodeElement != null)
                {
                    if (nodeElement.IsBranch)
                    {
                        return new Guid?[]
                        {
                            BranchIconGuid,
                        };
                    }
                    else if (nodeElement.IsLeaf)
                    {
                        return new Guid?[]
                        {
                            LeafIconGuid,
                        };
                    }
                }
                return Enumerable.Empty<Guid?>();
            }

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

        /// <summary>
        /// Root and hint nodes get an italic copy of the current font and return true. Font(Font,
        /// FontStyle) sets the style to exactly Italic, so any bold or underline on the incoming
        /// font is dropped. Other nodes leave the style untouched and return false.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            bool isRoot;
            bool isHint;
            if (!DetermineNodeAttributes(node, out isRoot, out isHint))
            {
                return false;
            }

            if (isRoot)
            // ReSharper disable once RedundantIfElseBlock
            {
                nodeStyle.Font = new Font(nodeStyle.Font, FontStyle.Italic);
                return true;
            }
            else if (isHint)
            {
                nodeStyle.Font = new Font(nodeStyle.Font, FontStyle.Italic);
                return true;
            }

            return false;
        }


        /// <summary>
        /// No data object is produced for these nodes.
        /// </summary>
        public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths, BrowseNodesFormViews view, out System.Windows.Forms.IDataObject dataObject)
        {
            dataObject = null;
            return false;
        }

        /// <summary>
        /// Gives the legend of the icons this presentation hands out; other GUIDs have none.
        /// </summary>
        public bool GetIconGuidLegend(Guid iconGuid, out string category, out string displayName, out string description)
        {
            // The checks run in sequence and the three GUIDs differ, so at most one name is
            // chosen. The category text is the same one used for access-path icons. On no match,
            // all out values are nulled and false is returned.
            string displayNameArg = null;
            if (iconGuid == BranchIconGuid)
                displayNameArg = "Branch";
            if (iconGuid == LeafIconGuid)
                displayNameArg = "Leaf";
            if (iconGuid == RootIconGuid)
                displayNameArg = "Root";
            if (displayNameArg != null)
            {
                category = "OPC Data Access";
                displayName = displayNameArg;
                description = "";
                return true;
            }
            category = null;
            displayName = null;
            description = null;
            return false;
        }

        /// <summary>
        /// These nodes are not edited as text.
        /// </summary>
        public bool GetTextForEditing(IEnumerable<object> parentNodePath, object node, Type type, BrowseNodesFormViews view, ref string text, ref int selectionStart, ref int selectionLength, ref Font font)
        {
            return false;
        }

        /// <summary>
        /// These nodes are not expanded automatically.
        /// </summary>
        public bool ShouldAutoExpand(IEnumerable<object> nodePath)
        {
            return false;
        }

        public void NodeCreated(object node)
        {
        }

        public void NodeEdited(object node, IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost)
        {
        }

        /// <summary>
        /// Code-contract invariant: the scheme must never be null.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.PresentationScheme != null);
        }
    }
}
