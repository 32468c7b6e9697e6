/*
 * Keeps the per-view presentation state of a node browser: type descriptions, column parameters
 * keyed by column Guid, one image list and icon layout per view and image size, and a style cached
 * for each tree node or list item. GenerateColumns rebuilds ListView columns, saving the sort
 * state beforehand and restoring it afterwards. UpdateItems wraps list updates in
 * BeginUpdate/EndUpdate. UpdateTreeNodeImage and UpdateListViewItemsImage share one path:
 * GetNodeState builds icon flags, then an image key is looked up, GetNodeToolTip sets the tooltip
 * and UpdateNodeStyle applies the style. ReInitialize reloads layouts, built-in icons, messages
 * and display-name columns from the current browse presentation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Holds the image lists, column parameters and node styles used by the tree and list views of
    /// a browse form.
    /// </summary>
    internal class BrowseTypeDescriptions
    {
        /// <summary>
        /// Type descriptions searched linearly by exact type; ReInitialize empties the list.
        /// </summary>
        [NotNull]
        private readonly List<BrowseTypeDescription> _typeDescriptions = new List<BrowseTypeDescription>();

        /// <summary>
        /// Column parameters keyed by column Guid. ReInitialize seeds it with the two display-name
        /// columns, and FindColumnParameters adds any non-null parameters it gets from the node
        /// presentation, so repeated lookups skip the presentation.
        /// </summary>
        [NotNull]
        private readonly Dictionary<Guid, BrowseColumnParameters> _columnsParameters =
            new Dictionary<Guid, BrowseColumnParameters>();

        /// <summary>
        /// Created fresh for each instance, so these display-name column ids differ between
        /// instances and from any Guid the presentations supply; IsDisplayNameGuid recognizes them.
        /// </summary>
        private readonly Guid _nodesListViewDisplayNameGuid = Guid.NewGuid();
        private readonly Guid _selectedNodesListViewDisplayNameGuid = Guid.NewGuid();

        /// <summary>
        /// Called by GetNodeState with the BrowseNodeWithParent; a true result adds the Selectable
        /// flag to the node's icon state.
        /// </summary>
        [NotNull]
        private readonly Predicate<object> _getSelectable;

        [NotNull]
        private readonly Action<TreeNode, BrowseNodeWithParent> _updateTreeNodeText;

        /// <summary>
        /// Not readonly, unlike most other fields. The browse presentation supplies icon layouts,
        /// messages and display-name column parameters. The node presentation (next field) supplies
        /// per-node content, column parameters and style changes.
        /// </summary>
        [NotNull]
        private IBrowsePresentation _browsePresentation;

        [NotNull]
        private INodePresentation _nodePresentation;

        /// <summary>
        /// There are five image lists: the tree view uses only a small list, while the List and
        /// Selected views each have a large and a small list; GetImageLists maps a view to its
        /// pair.
        /// </summary>
        [NotNull] private readonly ImageList _treeImageList;
        [NotNull] private readonly ImageList _listLargeImageList;
        [NotNull] private readonly ImageList _listSmallImageList;
        [NotNull] private readonly ImageList _selectedLargeImageList;
        [NotNull] private readonly ImageList _selectedSmallImageList;

        /// <summary>
        /// Icon layouts are rectangles taken from the browse presentation. After ReInitialize each
        /// one holds at least one rectangle, because an empty result is replaced by a single 16x16
        /// (small) or 32x32 (large) rectangle at the origin.
        /// </summary>
        [NotNull]
        private Rectangle[] _treeIconLayout;

        [NotNull]
        private Rectangle[] _listLargeIconLayout;

        [NotNull]
        private Rectangle[] _listSmallIconLayout;

        [NotNull]
        private Rectangle[] _selectedLargeIconLayout;

        [NotNull]
        private Rectangle[] _selectedSmallIconLayout;

        /// <summary>
        /// Starts empty so the non-null invariant holds; ReInitialize replaces it with the
        /// presentation's message for nodes that have not been browsed yet.
        /// </summary>
        [NotNull]
        [LocalizationRequired(true)]
        private string _treeNodeNotBrowseYetTextFormat = "";

        [NotNull]
        private readonly Dictionary<string, string> _imageKeyCache = new Dictionary<string, string>();

        /// <summary>
        /// Maps the TreeNode or ListViewItem itself to the style built for it on its first
        /// UpdateNodeStyle call, so later calls reuse that same style object; nothing in this class
        /// removes entries.
        /// </summary>
        [NotNull]
        private readonly Dictionary<object, BrowseNodeStyle> _defaultNodeStyles =
            new Dictionary<object, BrowseNodeStyle>();

        /// <summary>
        /// Rejects a null for any argument through ContractUtils.RequiresNotNull before anything
        /// else runs.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public BrowseTypeDescriptions([NotNull] IBrowsePresentation browsePresentation,
            [NotNull] INodePresentation nodePresentation,
            [NotNull] ImageList treeImageList,
            [NotNull] ImageList listLargeImageList, [NotNull] ImageList listSmallImageList,
            [NotNull] ImageList selectedLargeImageList, [NotNull] ImageList selectedSmallImageList,
            [NotNull] Predicate<object> getSelectable,
            [NotNull] Action<TreeNode, BrowseNodeWithParent> updateTreeNodeText)
        {
            // Parameters
            ContractUtils.RequiresNotNull(browsePresentation, "browsePresentation");
            ContractUtils.RequiresNotNull(nodePresentation, "nodePresentation");
            ContractUtils.RequiresNotNull(treeImageList, "treeImageList");
            ContractUtils.RequiresNotNull(listLargeImageList, "listLargeImageList");
            ContractUtils.RequiresNotNull(listSmallImageList, "listSmallImageList");
            ContractUtils.RequiresNotNull(selectedLargeImageList, "selectedLargeImageList");
            ContractUtils.RequiresNotNull(selectedSmallImageList, "selectedSmallImageList");
            ContractUtils.RequiresNotNull(getSelectable, "getSelectable");
            ContractUtils.RequiresNotNull(updateTreeNodeText, "updateTreeNodeText");
        }

        [NotNull]
        public BrowseTypeDescription FindTypeDescriptionWithAutoUpdate([CanBeNull] Type type)
        {
            ContractUtils.EnsuresNotNullResult<BrowseTypeDescription>();
            BrowseTypeDescription description = null;
            return description;
        }

        /// <summary>
        /// Matches the type exactly, with no derived-type check, and skips null entries. A null
        /// type matches a description whose ThisType is null. On a miss it returns null and adds
        /// nothing to the list.
        /// </summary>
        [CanBeNull]
        public BrowseTypeDescription FindTypeDescriptionWithoutAutoUpdate([CanBeNull] Type type)
        {
            // We will not check whether it is a derived type.
            return _typeDescriptions.FirstOrDefault(d => (d != null) && (d.ThisType == type));
        }

        /// <summary>
        /// sortedColumnIndex is -1 when listView is null or when it has no
        /// ColumnListViewItemComparer; otherwise it is the comparer's sorted column after all
        /// columns are rebuilt.
        /// </summary>
        public void GenerateColumns([CanBeNull] ListView listView, [CanBeNull] BrowseNodeWithParent parentNode,
            [CanBeNull] Collection<BrowseNodeWithParent> nodes,
            BrowseNodesFormViews view, bool removeAllColumns, out int sortedColumnIndex)
        {
            sortedColumnIndex = -1;
            if (listView == null)
            {
                return;
            }

            // The comparer's settings are saved before any column is removed or added, so
            // RestoreSettings can later re-establish the sort against the new column set.
            ColumnListViewItemComparer comparer = listView.ListViewItemSorter as ColumnListViewItemComparer;
            if (comparer != null)
            {
                comparer.SaveSettings();
            }

            // Before columns are dropped, the current header widths are written back into the
            // BrowseColumnParameters stored in each header's Tag, so rebuilt columns keep the
            // user's sizing. The loop stops at Count - 1: with 4 columns it reads indices 0, 1 and
            // 2 only.
            if (removeAllColumns)
            {
                // Obtain visible column widths from the list.
                for (int columnIndex = 0; columnIndex < listView.Columns.Count - 1; columnIndex++)
                {
                    ColumnHeader columnHeader = listView.Columns[columnIndex];
                    if (columnHeader != null)
                    {
                        BrowseColumnParameters parameters = columnHeader.Tag as BrowseColumnParameters;
                        if (parameters != null)
                        {
                            parameters.GetFromColumnHeader(columnHeader);
                        }
                    }
                }

                // The list's Tag is cleared together with the columns.
                listView.Columns.Clear();
                listView.Tag = null;
            }

            // The base column set is built only when the list has no columns, either on first use
            // or after removeAllColumns. It adds the display-name column for each view bit set,
            // with List before Selected. Next come the columns for a null type
            // (toViewChildrenNodes true), then the parent node's columns, then the types of items
            // already present.
            if (listView.Columns.Count == 0)
            {
                // view is tested as a flag set; a value with both the List and Selected bits adds
                // both display-name columns.
                if ((view & BrowseNodesFormViews.List) != 0)
                {
                    GenerateColumnsAddColumn(listView, _nodesListViewDisplayNameGuid, view);
                }

                if ((view & BrowseNodesFormViews.Selected) != 0)
                {
                    GenerateColumnsAddColumn(listView, _selectedNodesListViewDisplayNameGuid, view);
                }

                GenerateColumnsForType(listView, null, view, true);

                if (parentNode != null)
                {
                    GenerateColumnsForParentNode(listView, parentNode, view);
                }

                // Items already in the list contribute their node types, so their columns survive
                // a full rebuild.
                foreach (ListViewItem listViewItem in listView.Items)
                {
                    if (listViewItem != null)
                    {
                        Type type = BrowseNodeWithParent.GetNodeType(listViewItem);
                        GenerateColumnsForType(listView, type, view, false);
                    }
                }
            }

            // Unlike the block above, this runs even when columns already exist, so new node types
            // can add their columns to the current set.
            if (nodes != null)
            {
                // Prepare columns depending on types of nodes
                foreach (BrowseNodeWithParent nodeWithParent in nodes)
                {
                    Type type = BrowseNodeWithParent.GetNodeType(nodeWithParent);
                    GenerateColumnsForType(listView, type, view, false);
                }
            }

            // The sort is restored only after every column is in place, so the reported index
            // refers to the final layout; removeAllColumns tells the comparer whether the old
            // columns were all discarded.
            if (comparer != null)
            {
                comparer.RestoreSettings(removeAllColumns);
                sortedColumnIndex = comparer.SortedColumn;
            }
        }

        public void SetPresentation([NotNull] IBrowsePresentation browsePresentation,
            [NotNull] INodePresentation nodePresentation)
        {
            ContractUtils.RequiresNotNull(browsePresentation, "browsePresentation");
            ContractUtils.RequiresNotNull(nodePresentation, "nodePresentation");
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [LocalizationRequired(false)]
        [CanBeNull]
        public string FindKeyImage([NotNull, LocalizationRequired(false)] string baseImageKey,
            BrowseIconStates iconStates, BrowseNodesFormViews view)
        {
            ContractUtils.RequiresNotNull(baseImageKey, "baseImageKey");

            string imageKey = null;
            return imageKey;
        }

        /// <summary>
        /// With a null listView this returns null and sets anyAddedOrRemoved to false. Otherwise
        /// BeginUpdate suppresses repainting during the update, and the finally block runs
        /// EndUpdate even if InternalUpdateItems throws.
        /// </summary>
        [CanBeNull]
        public ListViewItem UpdateItems([CanBeNull] ListView listView,
            [CanBeNull] BrowseNodeWithParent parentNode, [CanBeNull] Collection<BrowseNodeWithParent> nodes,
            BrowseNodesFormViews view, BrowseNodeKinds kinds, bool removePreviousItems, bool removeAllColumns,
            bool onlyAddNew, bool showNodePathInToolTip, int maxErrorMessageCountInTooltip, out bool anyAddedOrRemoved)
        {
            if (listView == null)
            {
                anyAddedOrRemoved = false;
                return null;
            }

            listView.BeginUpdate();
            try
            {
                return InternalUpdateItems(listView, parentNode, nodes, view, kinds,
                                    removePreviousItems, removeAllColumns, onlyAddNew, showNodePathInToolTip,
                                    maxErrorMessageCountInTooltip, out anyAddedOrRemoved);
            }
            finally
            {
                listView.EndUpdate();
            }
        }

        /// <summary>
        /// obj is expected to be a ListViewItem or a TreeNode whose node
        /// BrowseNodeWithParent.GetNode can resolve; when no node is found, or obj has another
        /// type, nothing changes. The cached style is passed to the node presentation's
        /// ModifyNodeStyle with the given states, and the result is then applied to the item.
        /// </summary>
        public void UpdateNodeStyle([CanBeNull] object obj, BrowseIconStates nodeStates,
            [CanBeNull] Font defaultFont)
        {
            object node = BrowseNodeWithParent.GetNode(obj);
            if (node == null)
            {
                return;
            }

            if (obj == null)
            {
                return;
            }

            // Reuse the style built for this exact item on an earlier call, if any.
            BrowseNodeStyle nodeStyle = null;
            if (_defaultNodeStyles.ContainsKey(obj))
            {
                nodeStyle = _defaultNodeStyles[obj];
            }

            ListViewItem listViewItem = obj as ListViewItem;
            if (listViewItem != null)
            {
                if (nodeStyle == null)
                {
                    // Create one
                    nodeStyle = new BrowseNodeStyle(listViewItem, defaultFont);
                    // Cached under the item itself, so the next update of this item hands the same
                    // style object to ModifyNodeStyle.
                    _defaultNodeStyles.Add(obj, nodeStyle);
                }

                _nodePresentation.ModifyNodeStyle(node, nodeStates, nodeStyle);
                nodeStyle.SetStyleOf(listViewItem, false);
                return;
            }

            
            TreeNode treeNode = obj as TreeNode;
            if (treeNode != null)
            {
                if (nodeStyle == null)
                {
                    // Same caching as for list items, built from the tree node and the default
                    // font.
                    nodeStyle = new BrowseNodeStyle(treeNode, defaultFont);
                    _defaultNodeStyles.Add(obj, nodeStyle);
                }

                _nodePresentation.ModifyNodeStyle(node, nodeStates, nodeStyle);
                nodeStyle.SetStyleOf(treeNode, false);
            }
        }

        [CanBeNull]
        public TreeNode UpdateItems([CanBeNull] TreeView treeView, [CanBeNull] TreeNode parentTreeNode,
            [NotNull] Collection<BrowseNodeWithParent> nodes,
            BrowseNodesFormViews view, BrowseNodeKinds kinds, bool removePreviousItems, bool onlyAddNew,
            int maxErrorMessageCountInTooltip,
            [CanBeNull] Collection<TreeNode> requestUpdateNodes)
        {
            ContractUtils.RequiresNotNull(nodes, "nodes");

            TreeNode treeNode = null;
            return treeNode;
        }

        [NotNull]
        public string GetNodeImageBaseKey([CanBeNull] BrowseNodeWithParent nodeWithParent, BrowseNodesFormViews view)
        {
            ContractUtils.EnsuresNotNullResult<string>();

            string nodeImageBaseKey = null;
            return nodeImageBaseKey;
        }

        /// <summary>
        /// Clears the node's ImageGuids and returns Guid.Empty, both for a null node and after
        /// clearing.
        /// </summary>
        public static Guid ResetNodeImageGuid([CanBeNull] BrowseNodeWithParent nodeWithParent)
        {
            if (nodeWithParent == null)
            {
                return Guid.Empty;
            }

            nodeWithParent.ImageGuids = null;
            return Guid.Empty;
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void RemoveUnusedImages([NotNull] List<Guid> imageGuidToRemove)
        {
            ContractUtils.RequiresNotNull(imageGuidToRemove, "imageGuidToRemove");
        }

        /// <summary>
        /// The icon state combines GetNodeState's flags with exactly one tree-state flag. An
        /// expanded node gets Expanded. A collapsed node with, say, 2 children gets Collapsed, and
        /// one with 0 children gets NonExpandable. If Tag is not a BrowseNodeWithParent, only the
        /// view-derived flags plus the tree-state flag remain.
        /// </summary>
        public void UpdateTreeNodeImage([CanBeNull] TreeNode treeNode, BrowseNodesFormViews view,
            [CanBeNull] Font defaultFont, int maxErrorMessageCountInToolTip)
        {
            if (treeNode == null)
            {
                return;
            }

            BrowseNodeWithParent nodeWithParent = treeNode.Tag as BrowseNodeWithParent;
            
            BrowseIconStates iconStates = GetNodeState(nodeWithParent, view);

            if (treeNode.IsExpanded)
            {
                iconStates |= BrowseIconStates.Expanded;
            }
            else
            {
                if (treeNode.Nodes.Count > 0)
                {
                    iconStates |= BrowseIconStates.Collapsed;
                }
                else
                {
                    iconStates |= BrowseIconStates.NonExpandable;
                }
            }

            // The same key goes to ImageKey and SelectedImageKey, so the icon does not change when
            // the node is selected.
            string key = FindKeyImage(GetNodeImageBaseKey(nodeWithParent, view), iconStates, view);
            treeNode.ImageKey = key;
            treeNode.SelectedImageKey = key;

            // Tree tooltips never include the node path (false), whatever the list setting is.
            treeNode.ToolTipText = GetNodeToolTip(nodeWithParent, false, maxErrorMessageCountInToolTip, view);

            // The style receives the full state, including the tree-state flag added above.
            UpdateNodeStyle(treeNode, iconStates, defaultFont);
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [CanBeNull]
        public ListViewItem UpdateListViewItem([CanBeNull] ListViewItem listViewItem,
            [CanBeNull] BrowseNodeWithParent nodeWithParent,
            [NotNull] ListView.ColumnHeaderCollection columns, BrowseNodesFormViews view,
            [CanBeNull] Font defaultFont, bool showNodePathInToolTip,
            int maxErrorMessageCountInToolTip)
        {
            ContractUtils.RequiresNotNull(columns, "columns");

            ListViewItem updatedListViewItem = null;
            return updatedListViewItem;
        }

        [CanBeNull]
        [LocalizationRequired(true)]
        public string GetContent([NotNull] BrowseNodeWithParent nodeWithParent, Guid columnGuid, bool showParentNodePath)
        {
            ContractUtils.RequiresNotNull(nodeWithParent, "nodeWithParent");
            string content = null;
            return content;
        }

        /// <summary>
        /// Every item whose Tag is this same BrowseNodeWithParent instance (a reference comparison)
        /// gets its image key, tooltip and style refreshed; other items are left alone. Unlike tree
        /// nodes, list items get no tree-state flag, and their style uses the ListView's font.
        /// </summary>
        public void UpdateListViewItemsImage([CanBeNull] ListView listView,
            [CanBeNull] BrowseNodeWithParent nodeWithParent, bool showNodePathInToolTip,
            int maxErrorMessageCountInTooltip, BrowseNodesFormViews view)
        {
            if (listView == null)
            {
                return;
            }

            if (nodeWithParent == null)
            {
                return;
            }

            foreach (ListViewItem listViewItem in listView.Items)
            {
                if ((listViewItem != null) && (listViewItem.Tag == nodeWithParent))
                {
                    BrowseIconStates iconStates = GetNodeState(nodeWithParent, view);

                    listViewItem.ImageKey = FindKeyImage(GetNodeImageBaseKey(nodeWithParent, view), iconStates, view);

                    listViewItem.ToolTipText = GetNodeToolTip(nodeWithParent, showNodePathInToolTip,
                        maxErrorMessageCountInTooltip, view);
                    UpdateNodeStyle(listViewItem, iconStates, listView.Font);
                }
            }
        }

        /// <summary>
        /// Column 0 maps to the item's Text, because it is the item's own label. Indices from 1 to
        /// SubItems.Count - 1 return that sub-item's ToString(). Anything else gives null: with 3
        /// sub-items, index 3 or -1 returns null.
        /// </summary>
        [CanBeNull]
        private static string GetValueInColumn([CanBeNull] ListViewItem listViewItem, int columnIndex)
        {
            if (listViewItem == null)
            {
                return null;
            }

            if (columnIndex == 0)
            {
                return listViewItem.Text;
            }

            if ((columnIndex > 0) && (columnIndex < listViewItem.SubItems.Count)
                && (listViewItem.SubItems[columnIndex] != null))
            {
                return listViewItem.SubItems[columnIndex].ToString();
            }

            return null;
        }


        [CanBeNull]
        private ListViewItem InternalUpdateItems([NotNull] ListView listView,
            [CanBeNull] BrowseNodeWithParent parentNode, [CanBeNull] Collection<BrowseNodeWithParent> nodes,
            BrowseNodesFormViews view, BrowseNodeKinds kinds, bool removePreviousItems, bool removeAllColumns,
            bool onlyAddNew, bool showNodePathInToolTip, int maxErrorMessageCountInTooltip,
            out bool anyAddedOrRemoved)
        {
            ContractUtils.RequiresNotNull(listView, "listView");

            anyAddedOrRemoved = false;
            ListViewItem foundListViewItem = null;
            return foundListViewItem;
        }

        /// <summary>
        /// Convenience overload that discards the icon layouts.
        /// </summary>
        private void GetImageLists(BrowseNodesFormViews view, [CanBeNull] out ImageList largeImageList,
            [CanBeNull] out ImageList smallImageList)
        {
            Rectangle[] largeIconLayout, smallIconLayout;
            GetImageLists(view, out largeImageList, out smallImageList, out largeIconLayout, out smallIconLayout);
        }

        /// <summary>
        /// view must equal exactly one of Tree, List or Selected. A combined flag value or any
        /// other value falls to default, and all four outputs are null. Tree has no large list or
        /// layout, so those two outputs are null for it.
        /// </summary>
        private void GetImageLists(BrowseNodesFormViews view, [CanBeNull] out ImageList largeImageList,
            [CanBeNull] out ImageList smallImageList, [CanBeNull] out Rectangle[] largeIconLayout,
            [CanBeNull] out Rectangle[] smallIconLayout)
        {
            switch (view)
            {
                case BrowseNodesFormViews.Tree:
                    largeImageList = null;
                    smallImageList = _treeImageList;
                    largeIconLayout = null;
                    smallIconLayout = _treeIconLayout;
                    return;

                case BrowseNodesFormViews.List:
                    largeImageList = _listLargeImageList;
                    smallImageList = _listSmallImageList;
                    largeIconLayout = _listLargeIconLayout;
                    smallIconLayout = _listSmallIconLayout;
                    return;

                case BrowseNodesFormViews.Selected:
                    largeImageList = _selectedLargeImageList;
                    smallImageList = _selectedSmallImageList;
                    largeIconLayout = _selectedLargeIconLayout;
                    smallIconLayout = _selectedSmallIconLayout;
                    return;

                default:
                    largeImageList = null;
                    smallImageList = null;
                    largeIconLayout = null;
                    smallIconLayout = null;
                    return;
            }
        }

        [SuppressMessage("BriviNex.Contracts", "CX5114:AssertOrAssumeWithNonPureFunctions", MessageId = "BriviNex.BaseLib.Forms.Browsing.Parts.BrowsingResource.get_ResourceManager")]
        private void InitializeIcon(BrowseNodesFormIcon iconId, 
            [NotNull, LocalizationRequired(false)] string imageName, Color resourceTransparentColor)
        {
            ContractUtils.RequiresNotNull(imageName, "imageName");
        }

        /// <summary>
        /// Order matters here. Layouts are computed first because each ClearImageList call receives
        /// the matching layout. The built-in icons are registered only after the lists are cleared.
        /// Column parameters are reseeded last, once the old cache has been dropped.
        /// </summary>
        private void ReInitialize()
        {
            _typeDescriptions.Clear();

            // GetIconLayout must not return null, since ToArray throws on a null source. An empty
            // sequence is replaced by one default rectangle.
            _treeIconLayout = _browsePresentation.GetIconLayout(
                BrowseNodesFormViews.Tree, BrowseImageSize.Small).ToArray();
            if (!_treeIconLayout.Any())
            {
                _treeIconLayout = new[] {new Rectangle(0, 0, 16, 16)};
            }

            _listLargeIconLayout = _browsePresentation.GetIconLayout(
                BrowseNodesFormViews.List, BrowseImageSize.Large).ToArray();
            if (!_listLargeIconLayout.Any())
            {
                _listLargeIconLayout = new[] { new Rectangle(0, 0, 32, 32) };
            }

            _listSmallIconLayout = _browsePresentation.GetIconLayout(
                BrowseNodesFormViews.List, BrowseImageSize.Small).ToArray();
            if (!_listSmallIconLayout.Any())
            {
                _listSmallIconLayout = new[] { new Rectangle(0, 0, 16, 16) };
            }

            _selectedLargeIconLayout = _browsePresentation.GetIconLayout(
                BrowseNodesFormViews.Selected, BrowseImageSize.Large).ToArray();
            if (!_selectedLargeIconLayout.Any())
            {
                _selectedLargeIconLayout = new[] { new Rectangle(0, 0, 32, 32) };
            }

            _selectedSmallIconLayout = _browsePresentation.GetIconLayout(
                BrowseNodesFormViews.Selected, BrowseImageSize.Small).ToArray();
            if (!_selectedSmallIconLayout.Any())
            {
                _selectedSmallIconLayout = new[] { new Rectangle(0, 0, 16, 16) };
            }

            ClearImageList(_treeImageList, _treeIconLayout);
            ClearImageList(_listLargeImageList, _listLargeIconLayout);
            ClearImageList(_listSmallImageList, _listSmallIconLayout);
            ClearImageList(_selectedLargeImageList, _selectedLargeIconLayout);
            ClearImageList(_selectedSmallImageList, _selectedSmallIconLayout);

            // Built-in icons use single-character image names. The none image passes white as its
            // resource transparent color, and the others pass magenta.
            InitializeIcon(BrowseNodesFormIcon.NoneImage, NoneIconName, Color.White);
            InitializeIcon(BrowseNodesFormIcon.ErrorNode, ErrorNodeIconName, Color.Magenta);
            InitializeIcon(BrowseNodesFormIcon.AddedNode, AddedNodeIconName, Color.Magenta);
            InitializeIcon(BrowseNodesFormIcon.BrowsedNode, BrowsedNodeIconName, Color.Magenta);
            InitializeIcon(BrowseNodesFormIcon.SelectableNode, SelectableNodeIconName, Color.Magenta);
            InitializeIcon(BrowseNodesFormIcon.NoSelectableNode, NoSelectableNodeIconName, Color.Magenta);

            // Get presentation parameters
            _treeNodeNotBrowseYetTextFormat = BrowseNodesControl.GetMessage(_browsePresentation,
                                                                            BrowseNodesTextId.TreeNodeNotBrowseYetTextFormat);


            // Clearing also drops the parameters FindColumnParameters cached from the node
            // presentation, so they are fetched again on the next lookup.
            _columnsParameters.Clear();

            // If the current presentation returns null, the default presentation's parameters are
            // used instead. The returned object's View is overwritten in place before it is
            // stored. Add cannot hit a duplicate key here, because the dictionary was just cleared
            // and the two display-name Guids are distinct.
            BrowseColumnParameters parameters =
                _browsePresentation.GetDisplayNameColumnParameters(BrowseNodesFormViews.List) ??
                DefaultBrowsePresentation.Instance.GetDisplayNameColumnParameters(BrowseNodesFormViews.List);
            if (parameters != null)
            {
                parameters.View = BrowseNodesFormViews.List;
                _columnsParameters.Add(_nodesListViewDisplayNameGuid, parameters);
            }

            parameters = _browsePresentation.GetDisplayNameColumnParameters(BrowseNodesFormViews.Selected) ??
                         DefaultBrowsePresentation.Instance.GetDisplayNameColumnParameters(
                             BrowseNodesFormViews.Selected);
            if (parameters != null)
            {
                parameters.View = BrowseNodesFormViews.Selected;
                _columnsParameters.Add(_selectedNodesListViewDisplayNameGuid, parameters);
            }

            FindTypeDescriptionWithAutoUpdate(null);
        }

        private static void ClearImageList([NotNull] ImageList imageList, [NotNull] IEnumerable<Rectangle> iconLayout)
        {
            ContractUtils.RequiresNotNull(imageList, "imageList");
            ContractUtils.RequiresNotNull(iconLayout, "iconLayout");
        }

        private static Size GetRectaglesArea([NotNull] IEnumerable<Rectangle> rectangles)
        {
            ContractUtils.RequiresNotNull(rectangles, "rectangles");
            Size size = Size.Empty;
            return size;
        }

        private void AddDescription([NotNull] BrowseTypeDescription desc)
        {
            ContractUtils.RequiresNotNull(desc, "desc");
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void AddImagesToImageList([NotNull] Guid[] iconGuids, BrowseNodesFormViews view)
        {
            // Parameters
            ContractUtils.RequiresNotNull(iconGuids, "iconGuids");
        }

        [NotNull]
        [LocalizationRequired(false)]
        private static string GetImageKey([NotNull, LocalizationRequired(false)] string baseImageKey,
            BrowseIconStates states)
        {
            ContractUtils.RequiresNotNull(baseImageKey, "baseImageKey");
            ContractUtils.EnsuresNotNullResult<string>();

            string imageKey = null;
            return imageKey;
        }

        [NotNull]
        [LocalizationRequired(false)]
        private static string GetBaseImageKey([NotNull] Guid[] iconGuids)
        {
            // Parameters
            ContractUtils.RequiresNotNull(iconGuids, "iconGuids");
            ContractUtils.EnsuresNotNullResult<string>();

            string imageKey = null;
            return imageKey;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private static void AddImage([NotNull] ImageList imageList, [NotNull] string imageKey,
            [NotNull] IEnumerable<Rectangle> iconLayout, [NotNull] IEnumerable<BrowseIcon> icons)
        {
            ContractUtils.RequiresNotNull(imageList, "imageList");
            ContractUtils.RequiresNotNull(imageKey, "imageKey");
            ContractUtils.RequiresNotNull(iconLayout, "iconLayout");
            ContractUtils.RequiresNotNull(icons, "icons");
        }

        /// <summary>
        /// Static form of FindTypeDescriptionWithoutAutoUpdate that works over any sequence. It
        /// uses the same exact-type match, with no derived-type check.
        /// </summary>
        [CanBeNull]
        private static BrowseTypeDescription FindTypeDescription([NotNull] IEnumerable<BrowseTypeDescription> list,
            [CanBeNull] Type type)
        {
            ContractUtils.RequiresNotNull(list, "list");

            // We will not check whether it is a derived type.
            return list.FirstOrDefault(d => (d != null) && (d.ThisType == type));
        }

        /// <summary>
        /// The cache is checked first. On a miss the node presentation is asked, and only a
        /// non-null answer is stored, so a Guid it doesn't know is asked for again on every call.
        /// </summary>
        [CanBeNull]
        private BrowseColumnParameters FindColumnParameters(Guid columnGuid)
        {
            BrowseColumnParameters columnParameters;
            if (_columnsParameters.TryGetValue(columnGuid, out columnParameters))
            {
                return columnParameters;
            }

            columnParameters = _nodePresentation.GetColumnParameters(columnGuid);
            if (columnParameters != null)
            {
                _columnsParameters.Add(columnGuid, columnParameters);
            }

            return columnParameters;
        }

        private void GenerateColumnsForParentNode([NotNull] ListView listView, [NotNull] object parentNode,
            BrowseNodesFormViews view)
        {
            ContractUtils.RequiresNotNull(listView, "listView");
            ContractUtils.RequiresNotNull(parentNode, "parentNode");
        }

        private void GenerateColumnsForType([NotNull] ListView listView, [CanBeNull] Type type,
            BrowseNodesFormViews view, bool toViewChildrenNodes)
        {
            // Parameters
            ContractUtils.RequiresNotNull(listView, "listView");
        }

        private void GenerateColumnsAddType([NotNull] ListView listView, [NotNull] BrowseTypeDescription description,
            BrowseNodesFormViews view, bool toViewChildrenNodes)
        {
            // Parameters
            ContractUtils.RequiresNotNull(listView, "listView");
            ContractUtils.RequiresNotNull(description, "description");
        }

        private void GenerateColumnsAddColumn([NotNull] ListView listView, Guid columnGuid,
            BrowseNodesFormViews view)
        {
            // Parameters
            ContractUtils.RequiresNotNull(listView, "listView");
        }

        /// <summary>
        /// Compares image-list keys without case. A key counts if it equals the base name or starts
        /// with the base name followed by '#': for base "abc", the keys "ABC" and "abc#1" match but
        /// "abcd" does not. Null keys are skipped.
        /// </summary>
        private static bool ExistAnyImage([NotNull] ImageList imageList,
            [NotNull, LocalizationRequired(false)] string baseImageName)
        {
            // Parameters
            ContractUtils.RequiresNotNull(imageList, "imageList");
            ContractUtils.RequiresNotNull(baseImageName, "baseImageName");

            return imageList.Images.Keys.Cast<string>().Any(key => (key != null) &&
                                                    (key.Equals(baseImageName, StringComparison.OrdinalIgnoreCase) ||
                                                     key.StartsWith(baseImageName + '#',
                                                         StringComparison.OrdinalIgnoreCase)));
        }

        [CanBeNull]
        [LocalizationRequired(false)]
        private string FindKeyImage([NotNull] string imageName,
            BrowseIconStates iconStates,
            BrowseNodesFormViews view, bool allowOnlyImageName)
        {
            // Parameters
            ContractUtils.RequiresNotNull(imageName, "imageName");

            string key = null;
            return key;
        }

        /// <summary>
        /// Each of the three masked groups (tree, view, added) must be None or exactly one of the
        /// values listed for that group, otherwise the states are not simple. Bits outside these
        /// three masks, such as Error or Selectable, are not examined.
        /// </summary>
        private static bool IsSimple(BrowseIconStates iconStates)
        {
            // Tree state
            BrowseIconStates tested = (iconStates & BrowseIconStates.TreeStateMask);
            if ((tested != BrowseIconStates.None) && 
                (tested != BrowseIconStates.Collapsed) && 
                (tested != BrowseIconStates.Expanded) && 
                (tested != BrowseIconStates.NonExpandable))
            {
                return false;
            }

            // View state
            tested = (iconStates & BrowseIconStates.ViewStateMask);
            if ((tested != BrowseIconStates.None) && 
                (tested != BrowseIconStates.Tree) && 
                (tested != BrowseIconStates.List) && 
                (tested != BrowseIconStates.Selected))
            {
                return false;
            }

            // Added state
            tested = (iconStates & BrowseIconStates.AddedStateMask);
            if ((tested != BrowseIconStates.None) && 
                (tested != BrowseIconStates.BrowseableAdded) && 
                (tested != BrowseIconStates.ManuallyAdded))
            {
                return false;
            }

            return true;
        }

        [NotNull]
        private static IEnumerable<BrowseIconStates> ToSimple(BrowseIconStates iconStates)
        {
            ContractUtils.EnsuresNotNullResult<IEnumerable<BrowseIconStates>>();

            IEnumerable<BrowseIconStates> array = null;
            return array;
        }

        [NotNull]
        private static IEnumerable<BrowseIconStates> ToSimple([NotNull] IEnumerable<BrowseIconStates> iconStatesArray)
        {
            ContractUtils.RequiresNotNull(iconStatesArray, "iconStatesArray");
            ContractUtils.EnsuresNotNullResult<IEnumerable<BrowseIconStates>>();

            IEnumerable<BrowseIconStates> toSimple = null;
            return toSimple;
        }

        [NotNull]
        private static IEnumerable<BrowseIconStates> ToSimple([NotNull] IEnumerable<BrowseIconStates> toSimple,
            BrowseIconStates mask, [NotNull] IEnumerable<BrowseIconStates> testedStates)
        {
            ContractUtils.RequiresNotNull(toSimple, "toSimple");
            ContractUtils.RequiresNotNull(testedStates, "testedStates");
            ContractUtils.EnsuresNotNullResult<IEnumerable<BrowseIconStates>>();

            IEnumerable<BrowseIconStates> result = null;
            return result;
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [NotNull]
        private static IEnumerable<BrowseIconStates> CombineAndSimple(
            [NotNull] IEnumerable<BrowseIconStates> iconStatesA,
            [NotNull] IEnumerable<BrowseIconStates> iconStatesB)
        {
            ContractUtils.RequiresNotNull(iconStatesA, "iconStatesA");
            ContractUtils.RequiresNotNull(iconStatesB, "iconStatesB");
            ContractUtils.EnsuresNotNullResult<IEnumerable<BrowseIconStates>>();

            IEnumerable<BrowseIconStates> result = null;
            return result;
        }

        private static void ClearItemsWithBadTag([NotNull] ListView listView)
        {
            ContractUtils.RequiresNotNull(listView, "listView");
        }

        /// <summary>
        /// Starts from the flags BrowseStateIcon.Convert derives from the view. A non-null node
        /// then adds exactly one of ManuallyAdded or BrowseableAdded, plus Error and Selectable
        /// when they apply. A null node yields only the view-derived flags. The selectability
        /// predicate runs on every call.
        /// </summary>
        private BrowseIconStates GetNodeState([CanBeNull] BrowseNodeWithParent nodeWithParent,
            BrowseNodesFormViews view)
        {
            BrowseIconStates states = BrowseStateIcon.Convert(view);
            if (nodeWithParent != null)
            {
                states |= (nodeWithParent.IsManuallyAdded ? BrowseIconStates.ManuallyAdded : BrowseIconStates.BrowseableAdded);
                if (nodeWithParent.IsError)
                {
                    states |= BrowseIconStates.Error;
                }

                if (_getSelectable(nodeWithParent))
                {
                    states |= BrowseIconStates.Selectable;
                }
            }

            return states;
        }

        /// <summary>
        /// The text comes from the node presentation's Tooltip column. Only when that is null and
        /// showNodePathInToolTip is set does it fall back to the node's formatted path. Error
        /// messages follow after a blank line: content "Name" with errors "E1" gives "Name", two
        /// Environment.NewLine, then "E1". With no content, only the error messages are returned,
        /// and that can be null.
        /// </summary>
        [LocalizationRequired(true)]
        [CanBeNull]
        private string GetNodeToolTip([CanBeNull] BrowseNodeWithParent nodeWithParent, bool showNodePathInToolTip,
            int maxErrorMessageCountInToolTip, BrowseNodesFormViews view)
        {
            if (nodeWithParent == null)
            {
                return null;
            }

            string content = null;
            object node = nodeWithParent.Node;
            if (node != null)
            {
                content = _nodePresentation.GetContent(node, ColumnGuids.Tooltip);
            }

            if ((content == null) && showNodePathInToolTip)
            {
                content = nodeWithParent.Format(_browsePresentation, _nodePresentation, true, view);
            }

            string errorMessages = nodeWithParent.GetErrorMessages(maxErrorMessageCountInToolTip);
            if (content != null)
            {
                return errorMessages != null
                    ? content + Environment.NewLine + Environment.NewLine + errorMessages
                    : content;
            }

            return errorMessages;
        }

        /// <summary>
        /// True only for the two per-instance display-name column ids, the List one or the Selected
        /// one.
        /// </summary>
        private bool IsDisplayNameGuid(Guid columnGuid)
        {
            if (columnGuid == _nodesListViewDisplayNameGuid)
            {
                return true;
            }

            if (columnGuid == _selectedNodesListViewDisplayNameGuid)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Code Contracts object invariant: every reference field listed here must stay non-null
        /// whenever invariant checking applies, including the icon layouts and the not-browsed text
        /// format.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_browsePresentation != null);
            Contract.Invariant(_nodePresentation != null);
            Contract.Invariant(_typeDescriptions != null);
            Contract.Invariant(_columnsParameters != null);

            Contract.Invariant(_getSelectable != null);
            Contract.Invariant(_updateTreeNodeText != null);

            Contract.Invariant(_treeIconLayout != null);
            Contract.Invariant(_treeImageList != null);
            Contract.Invariant(_listLargeIconLayout != null);
            Contract.Invariant(_listLargeImageList != null);
            Contract.Invariant(_listSmallIconLayout != null);
            Contract.Invariant(_listSmallImageList != null);
            Contract.Invariant(_selectedLargeIconLayout != null);
            Contract.Invariant(_selectedLargeImageList != null);
            Contract.Invariant(_selectedSmallIconLayout != null);
            Contract.Invariant(_selectedSmallImageList != null);
            Contract.Invariant(_treeNodeNotBrowseYetTextFormat != null);

            Contract.Invariant(_defaultNodeStyles != null);
            Contract.Invariant(_imageKeyCache != null);
        }

        #region Private Constants

        /// <summary>
        /// Single-character image names under which ReInitialize registers the built-in icons.
        /// </summary>
        [LocalizationRequired(false)]
        private const string NoneIconName = "-";

        [LocalizationRequired(false)]
        private const string ErrorNodeIconName = "!";

        [LocalizationRequired(false)]
        private const string AddedNodeIconName = "+";

        [LocalizationRequired(false)]
        private const string BrowsedNodeIconName = "@";

        [LocalizationRequired(false)]
        private const string SelectableNodeIconName = "^";

        [LocalizationRequired(false)]
        private const string NoSelectableNodeIconName = "%";

        [LocalizationRequired(false)]
        private const string IconGuidSeparator = "&";

        #endregion
    }
}
