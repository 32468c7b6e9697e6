/*
 * Keeps per-type browse descriptions and the image lists of a tree view and two list views (List
 * and Selected) in step with a collection of BrowseNodeWithParent nodes. SetPresentation, which
 * the constructor also calls, rebuilds all shared state through ReInitialize: type descriptions,
 * icon layouts, image list sizes, the fixed overlay icons and the display-name column parameters.
 * The tree and list update methods match existing UI items to nodes by Tag reference, create or
 * refresh them, and drop unmatched ones unless onlyAddNew is set. Each refresh turns a node into
 * an icon-state flag set and looks up a composite image key of the form base key, "#", states,
 * rendering missing images into the view's image lists on demand. Image lists, the column
 * parameter cache and the per-item style cache persist across all calls.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Extensions;

#pragma warning disable 1591
#pragma warning disable 1573
// ReSharper disable NotResolvedInText

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Holds no UI controls itself; it only receives the image lists and callbacks and writes into
    /// the TreeView, ListView, TreeNode and ListViewItem objects that callers pass in.
    /// </summary>
    internal class BrowseTypeDescriptions
    {
        /// <summary>
        /// Searched linearly by ThisType. ReInitialize clears it and then registers a description
        /// for the null type, so that lookups for nodes without a type always find an entry.
        /// </summary>
        [NotNull]
        private readonly List<BrowseTypeDescription> _typeDescriptions = new List<BrowseTypeDescription>();
        /// <summary>
        /// Cache of column parameters keyed by column Guid. ReInitialize clears it and seeds the
        /// two display-name Guids; other entries are added lazily by FindColumnParameters when the
        /// presentation returns parameters for a column.
        /// </summary>
        [NotNull]
        private readonly Dictionary<Guid, BrowseColumnParameters> _columnsParameters = new Dictionary<Guid, BrowseColumnParameters>();
        /// <summary>
        /// Decides whether GetNodeState adds the Selectable flag for a node, which in turn selects
        /// selectable or non-selectable icon variants.
        /// </summary>
        [NotNull]
        private readonly Predicate<object> _getSelectable;
        /// <summary>
        /// Invoked with the tree node and its node after each UpdateTreeNode, and with the parent
        /// tree node and null once after a batch in the tree UpdateItems; the parent is null when
        /// the batch filled the root collection.
        /// </summary>
        [NotNull]
        private readonly Action<TreeNode, BrowseNodeWithParent> _updateTreeNodeText;
        /// <summary>
        /// The two presentation objects are replaced only by SetPresentation, which immediately
        /// rebuilds everything derived from them.
        /// </summary>
        [NotNull]
        private IBrowsePresentation _browsePresentation;
        [NotNull]
        private INodePresentation _nodePresentation;
        /// <summary>
        /// The Tree view uses only this small list; the List and Selected views each use a large
        /// and a small list, as mapped by GetImageLists.
        /// </summary>
        [NotNull]
        private readonly ImageList _treeImageList;
        [NotNull]
        private readonly ImageList _listLargeImageList;
        [NotNull]
        private readonly ImageList _listSmallImageList;
        [NotNull]
        private readonly ImageList _selectedLargeImageList;
        [NotNull]
        private readonly ImageList _selectedSmallImageList;
        /// <summary>
        /// Newly generated for each instance and used as the column Guid of the display-name column
        /// in the List and Selected views; IsDisplayNameGuid recognises a column by comparing
        /// against these two values.
        /// </summary>
        private readonly Guid _nodesListViewDisplayNameGuid = Guid.NewGuid();
        private readonly Guid _selectedNodesListViewDisplayNameGuid = Guid.NewGuid();

        /// <summary>
        /// Each layout lists the rectangles where stacked icon layers are drawn; ClearImageList
        /// sets the list's ImageSize to the layout's bounding extent, and AddImage merges layers at
        /// these positions.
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
        /// Text of the placeholder child that UpdateTreeNode adds under an unbrowsed branch node,
        /// so the tree shows an expand glyph before real children exist. Loaded from the
        /// presentation in ReInitialize.
        /// </summary>
        [NotNull]
        [LocalizationRequired(true)]
        private string _treeNodeNotBrowseYetTextFormat = "";

        /// <summary>
        /// Keyed by the TreeNode or ListViewItem object itself, not by the node. The style captured
        /// on first sight of an object is reused for all later updates of that object.
        /// </summary>
        [NotNull]
        private readonly Dictionary<object, BrowseNodeStyle> _defaultNodeStyles = new Dictionary<object, BrowseNodeStyle>();

        /// <summary>
        /// The image lists and callbacks are stored before SetPresentation runs, because
        /// ReInitialize clears, resizes and fills these lists and would otherwise work on unset
        /// fields.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public BrowseTypeDescriptions([NotNull] IBrowsePresentation browsePresentation, [NotNull] INodePresentation nodePresentation,
            [NotNull] ImageList treeImageList, [NotNull] ImageList listLargeImageList, [NotNull] ImageList listSmallImageList,
            [NotNull] ImageList selectedLargeImageList, [NotNull] ImageList selectedSmallImageList,
            [NotNull] Predicate<object> getSelectable, [NotNull] Action<TreeNode, BrowseNodeWithParent> updateTreeNodeText)
        {
            _treeImageList = treeImageList;
            _listLargeImageList = listLargeImageList;
            _listSmallImageList = listSmallImageList;
            _selectedLargeImageList = selectedLargeImageList;
            _selectedSmallImageList = selectedSmallImageList;
            _getSelectable = getSelectable;
            _updateTreeNodeText = updateTreeNodeText;

            SetPresentation(browsePresentation, nodePresentation);
        }

        /// <summary>
        /// Returns the registered description for the type, creating and registering one on first
        /// request. The description for the null type is created this way during ReInitialize, and
        /// registering it also loads the default images through AddDescription.
        /// </summary>
        [NotNull]
        public BrowseTypeDescription FindTypeDescriptionWithAutoUpdate([CanBeNull] Type type)
        {
            BrowseTypeDescription result = FindTypeDescriptionWithoutAutoUpdate(type);
            if (result == null)
            {
                result = new BrowseTypeDescription(_browsePresentation, _nodePresentation, type);
                AddDescription(result);
            }

            return result;
        }

        /// <summary>
        /// Matches on Type equality, so a null argument finds the description whose ThisType is
        /// null; returns null when no description has been registered yet for the type.
        /// </summary>
        [CanBeNull]
        public BrowseTypeDescription FindTypeDescriptionWithoutAutoUpdate([CanBeNull] Type type)
        {
            return _typeDescriptions.FirstOrDefault(
                delegate (BrowseTypeDescription d)
                {
                    return d != null && d.ThisType == type;
                });
        }

        /// <summary>
        /// Rebuilds the ListView's columns when they are empty or removeAllColumns is set, then
        /// adds the columns of every node type that is not yet represented. ListView.Tag holds the
        /// list of type descriptions that have already contributed columns, and setting it to null
        /// forces all types to contribute again. sortedColumnIndex stays -1 when the ListView is
        /// null, when nodes is null, or when no ColumnListViewItemComparer is attached.
        /// </summary>
        public void GenerateColumns([CanBeNull] ListView listView, [CanBeNull] BrowseNodeWithParent parentNode,
            [CanBeNull] Collection<BrowseNodeWithParent> nodes, BrowseNodesFormViews view, bool removeAllColumns, out int sortedColumnIndex
            )
        {
            sortedColumnIndex = -1;
            if (listView == null)
                return;

            // The sort settings are saved before any column is removed or added, so that
            // RestoreSettings can reapply the sort once the column set has changed.
            var comparer = listView.ListViewItemSorter as ColumnListViewItemComparer;
            if (comparer != null)
                comparer.SaveSettings();

            if (removeAllColumns)
            {
                // Before the headers are discarded, each header's current state is copied back
                // into the BrowseColumnParameters held in its Tag; the same parameters object is
                // reused when the column is recreated through SetColumnHeader.
                for (int i = 0; i < listView.Columns.Count - 1; ++i)
                {
                    var columnHeader = listView.Columns[i];
                    if (columnHeader != null)
                    {
                        var parameters = columnHeader.Tag as BrowseColumnParameters;
                        if (parameters != null)
                            parameters.GetFromColumnHeader(columnHeader);
                    }
                }
                listView.Columns.Clear();
                listView.Tag = null; // Such indicated that types needs to be generated
            }

            // Existing columns are kept when not empty; in that case only types not yet listed in
            // ListView.Tag add columns further down.
            if (listView.Columns.Count == 0)
            {
                // view is tested as flags, so both display-name columns are added when both bits
                // are set. The display-name column is added first, which makes it column 0, the
                // one UpdateListViewItem writes to the item Text.
                if ((view & BrowseNodesFormViews.List) != 0)
                    GenerateColumnsAddColumn(listView, _nodesListViewDisplayNameGuid, view);
                if ((view & BrowseNodesFormViews.Selected) != 0)
                    GenerateColumnsAddColumn(listView, _selectedNodesListViewDisplayNameGuid, view);
                // The null-type description contributes its ChildColumns here, because
                // toViewChildrenNodes is true for this call only.
                GenerateColumnsForType(listView, null, view, true);
                if (parentNode != null)
                    GenerateColumnsForParentNode(listView, parentNode, view);

                // Items already in the list re-register their types, since clearing ListView.Tag
                // forgot which types had contributed columns.
                foreach (ListViewItem item in listView.Items)
                {
                    if (item != null)
                        GenerateColumnsForType(listView, BrowseNodeWithParent.GetNodeType(item), view, false);
                }
            }
            // With no nodes the method returns before RestoreSettings, so the sort is not restored
            // and sortedColumnIndex is left at -1.
            if (nodes == null)
                return;
            // GenerateColumnsForType ignores types already in ListView.Tag, so each type adds its
            // columns at most once per rebuild, however many nodes share it.
            foreach (BrowseNodeWithParent nodeWithParent in nodes)
                GenerateColumnsForType(listView, BrowseNodeWithParent.GetNodeType(nodeWithParent), view, false);

            // removeAllColumns is passed on so the comparer can tell a full rebuild from an
            // incremental change.
            if (comparer != null)
            {
                comparer.RestoreSettings(removeAllColumns);
                sortedColumnIndex = comparer.SortedColumn;
            }
        }

        /// <summary>
        /// Replaces both presentations and rebuilds all derived state. Image lists are cleared in
        /// the process, but GetNodeImageBaseKey re-adds images for a base key whenever none exist,
        /// so items regain their images on their next refresh.
        /// </summary>
        public void SetPresentation([NotNull] IBrowsePresentation browsePresentation, [NotNull] INodePresentation nodePresentation)
        {
            _browsePresentation = browsePresentation;
            _nodePresentation = nodePresentation;

            ReInitialize();
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [LocalizationRequired(false)]
        [CanBeNull]
        public string FindKeyImage(
            [LocalizationRequired(false)][NotNull] string baseImageKey, BrowseIconStates iconStates, BrowseNodesFormViews view)
        {
            // The three flags steer the search order and the overlays; the remaining bits of
            // iconStates are passed unchanged to the private lookup.
            bool manuallyAdded = ((iconStates & BrowseIconStates.ManuallyAdded) == BrowseIconStates.ManuallyAdded);
            bool withError = ((iconStates & BrowseIconStates.WithError) == BrowseIconStates.WithError);
            bool selectable = ((iconStates & BrowseIconStates.Selectable) == BrowseIconStates.Selectable);

            string result = null;

            // The default base key is skipped here because the block below searches it anyway.
            if (baseImageKey != Guid.Empty.ToString())
            {
                // Error images are preferred, and a selectable error image wins over a plain one;
                // the second try removes Selectable so a non-selectable error image can still
                // match.
                if (withError)
                {
                    if (selectable)
                        result = FindKeyImage(baseImageKey, iconStates, view, false);
                    if (result == null)
                        result = FindKeyImage(baseImageKey, iconStates & ~BrowseIconStates.Selectable, view, false);
                }
                // An image found with the WithError state already shows the error, so withError is
                // cleared to prevent the error overlay from being drawn a second time.
                if (result != null)
                    withError = false;
                else
                {
                    if (selectable)
                        result = FindKeyImage(baseImageKey, iconStates & ~BrowseIconStates.WithError,
                            view, false);
                    // Only the last try allows the bare base key, which is the key under which the
                    // images for state None were added by GetImageKey.
                    if (result == null)
                        result = FindKeyImage(baseImageKey, iconStates & ~BrowseIconStates.WithError
                             & ~BrowseIconStates.Selectable, view, true);
                }
            }

            // Falls back to the default images that AddDefaultImagesToImageList and
            // AddImagesToImageList store under the empty Guid's text, using the same ordering as
            // for the node's own key.
            if (result == null)
            {
                if (withError)
                {
                    if (selectable)
                        result = FindKeyImage(Guid.Empty.ToString(), iconStates, view, false);
                    if (result == null)
                        result = FindKeyImage(Guid.Empty.ToString(), iconStates
                            & ~BrowseIconStates.Selectable, view, false);
                }
                if (result != null)
                    withError = false;
                else
                {
                    if (selectable)
                        result = FindKeyImage(Guid.Empty.ToString(), iconStates & ~BrowseIconStates.WithError,
                            view, false);
                    if (result == null)
                        result = FindKeyImage(Guid.Empty.ToString(), iconStates & ~BrowseIconStates.WithError
                             & ~BrowseIconStates.Selectable, view, true);
                }
            }

            // The none icon was added by InitializeIcon under the bare name "-", without any "#"
            // suffix, so only the allowOnlyImageName path of the private lookup can find it.
            if (result == null)
                result = FindKeyImage(NoneIconName, iconStates & ~BrowseIconStates.WithError
                    & ~BrowseIconStates.Selectable, view, true);

            if (result == null)
                return null;

            // The check is textual: if the found key does not contain the name of the
            // ManuallyAdded flag, its image does not show that state, and the "+" added-node icon
            // is merged on top of it.
            if (manuallyAdded && !result.Contains(BrowseIconStates.ManuallyAdded.ToString()))
            {
                ImageList largeImageList;
                ImageList smallImageList;
                GetImageLists(view, out largeImageList, out smallImageList);
                // An existing composite is looked up in the small list, or in the large list if
                // there is none; both lists receive the composite under the same key, so checking
                // one list is enough.
                var imageList = smallImageList ?? largeImageList;
                if (imageList != null)
                {
                    if (imageList.Images.ContainsKey(AddedNodeIconName + result))
                        result = AddedNodeIconName + result;
                    else
                    {
                        // Each list merges its own copy of the base image and the overlay at its
                        // own size and transparent colour. If only one merge produces an image,
                        // that image is added to both lists so the keys stay aligned.
                        Image imageMergedSmall = smallImageList == null ? null : BrowseIcon.CreateMergedImage(smallImageList.Images[result], smallImageList.Images[AddedNodeIconName], smallImageList.TransparentColor);
                        Image imageMergedLarge = largeImageList == null ? null : BrowseIcon.CreateMergedImage(largeImageList.Images[result], largeImageList.Images[AddedNodeIconName], largeImageList.TransparentColor);
                        if (imageMergedSmall != null || imageMergedLarge != null)
                        {
                            if (smallImageList != null)
                                smallImageList.Images.Add(AddedNodeIconName + result,
                                    imageMergedSmall ?? imageMergedLarge);
                            if (largeImageList != null)
                                largeImageList.Images.Add(AddedNodeIconName + result,
                                    imageMergedLarge ?? imageMergedSmall);
                            // Prefixing the key lets later calls find the cached composite through
                            // ContainsKey instead of merging again.
                            result = AddedNodeIconName + result;
                        }
                    }
                }
            }

            // Runs after the added overlay, so prefixes stack: a manually added node with error
            // and base result "K" ends with "+K", then "!+K". withError is still true here only if
            // no WithError image was found.
            if (withError && !result.Contains(BrowseIconStates.WithError.ToString()))
            {

                ImageList largeImageList;
                ImageList smallImageList;
                GetImageLists(view, out largeImageList, out smallImageList);
                var imageList = smallImageList ?? largeImageList;
                if (imageList != null)
                {
                    if (imageList.Images.ContainsKey(ErrorNodeIconName + result))
                        result = ErrorNodeIconName + result;
                    else
                    {
                        Image imageMergedSmall = smallImageList == null ? null : BrowseIcon.CreateMergedImage(smallImageList.Images[result], smallImageList.Images[ErrorNodeIconName], smallImageList.TransparentColor);
                        Image imageMergedLarge = largeImageList == null ? null : BrowseIcon.CreateMergedImage(largeImageList.Images[result], largeImageList.Images[ErrorNodeIconName], largeImageList.TransparentColor);
                        if (imageMergedSmall != null || imageMergedLarge != null)
                        {
                            if (smallImageList != null)
                                smallImageList.Images.Add(ErrorNodeIconName + result,
                                    imageMergedSmall ?? imageMergedLarge);
                            if (largeImageList != null)
                                largeImageList.Images.Add(ErrorNodeIconName + result,
                                    imageMergedLarge ?? imageMergedSmall);
                            result = ErrorNodeIconName + result;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Wraps InternalUpdateItems in BeginUpdate and EndUpdate inside try/finally, so drawing
        /// resumes even if the update throws. Returns the first newly added item, or null;
        /// anyAddedOrRemoved is false when the ListView is null.
        /// </summary>
        [CanBeNull]
        public ListViewItem UpdateItems([CanBeNull] ListView listView, [CanBeNull] BrowseNodeWithParent parentNode,
            [CanBeNull] Collection<BrowseNodeWithParent> nodes, BrowseNodesFormViews view, BrowseNodeKinds kinds,
            bool removePreviousItems, bool removeAllColumns,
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
                    removePreviousItems, removeAllColumns,
                    onlyAddNew, showNodePathInToolTip, maxErrorMessageCountInTooltip, out anyAddedOrRemoved);
            }
            finally
            {
                listView.EndUpdate();
            }
        }

        /// <summary>
        /// Applies the presentation's style to a TreeNode or ListViewItem. The first call for an
        /// object captures its current look and defaultFont in a BrowseNodeStyle stored in
        /// _defaultNodeStyles; every later call passes that same style object to ModifyNodeStyle
        /// before applying it. Objects of any other type are left unchanged.
        /// </summary>
        public void UpdateNodeStyle([CanBeNull] object obj, BrowseIconStates nodeStates, [CanBeNull] Font defaultFont)
        {
            object node = BrowseNodeWithParent.GetNode(obj);
            if (node == null)
                return;
            if (obj == null)
                return;

            BrowseNodeStyle nodeStyle = null;
            if (_defaultNodeStyles.ContainsKey(obj))
                nodeStyle = _defaultNodeStyles[obj];

            var listViewItem = obj as ListViewItem;
            if (listViewItem != null)
            {
                if (nodeStyle == null)
                {
                    nodeStyle = new BrowseNodeStyle(listViewItem, defaultFont);
                    _defaultNodeStyles.Add(obj, nodeStyle);
                }
                _nodePresentation.ModifyNodeStyle(node, nodeStates, nodeStyle);
                nodeStyle.SetStyleOf(listViewItem, false);
                return;
            }

            var treeNode = obj as TreeNode;
            if (treeNode != null)
            {
                if (nodeStyle == null)
                {
                    nodeStyle = new BrowseNodeStyle(treeNode, defaultFont);
                    _defaultNodeStyles.Add(obj, nodeStyle);
                }
                _nodePresentation.ModifyNodeStyle(node, nodeStates, nodeStyle);
                nodeStyle.SetStyleOf(treeNode, false);
            }
        }

        /// <summary>
        /// Synchronises one level of a tree with nodes, creating TreeNodes for new nodes and
        /// refreshing matched ones through UpdateTreeNode. Only nodes whose Kinds share a bit with
        /// kinds and that are CanViewed take part. Returns the first TreeNode added, or null when
        /// none was added.
        /// </summary>
        [CanBeNull]
        public TreeNode UpdateItems([CanBeNull] TreeView treeView, [CanBeNull] TreeNode parentTreeNode, [NotNull] Collection<BrowseNodeWithParent> nodes,
            BrowseNodesFormViews view, BrowseNodeKinds kinds, bool removePreviousItems, bool onlyAddNew, int maxErrorMessageCountInTooltip,
            [CanBeNull] Collection<TreeNode> requestUpdateNodes)
        {
            TreeNode firstAddedTreeNode = null;
            if (treeView == null)
                return null;

            treeView.BeginUpdate();

            // A null parentTreeNode means the nodes belong at the tree root.
            TreeNodeCollection parentCollection = (parentTreeNode == null) ? treeView.Nodes : parentTreeNode.Nodes;

            if (removePreviousItems)
                parentCollection.Clear();

            // Snapshot of the current children; every matched child is removed from it, so what is
            // left afterwards are the children without a matching node.
            List<TreeNode> treeNodes = parentCollection.Cast<TreeNode>().ToList();

            foreach (BrowseNodeWithParent nodeWithParent in nodes)
            {
                if (nodeWithParent != null && ((nodeWithParent.Kinds & kinds) != 0) && nodeWithParent.CanViewed)
                {
                    // Matching uses reference equality of Tag, so a node that is equal but a
                    // different instance is treated as new.
                    TreeNode matchingNode = treeNodes.Find(o => (o != null) ? o.Tag == nodeWithParent : false);

                    TreeNode updatedTreeNode = UpdateTreeNode(matchingNode, nodeWithParent, view, kinds,
                        treeView.Font, maxErrorMessageCountInTooltip, requestUpdateNodes);

                    if (updatedTreeNode != null)
                    {
                        if (matchingNode == null)
                        {
                            // New tree nodes take the tree's context menu; existing nodes keep
                            // whatever menu they already have.
                            updatedTreeNode.ContextMenuStrip = treeView.ContextMenuStrip;
                            parentCollection.Add(updatedTreeNode);
                            if (firstAddedTreeNode == null)
                                firstAddedTreeNode = updatedTreeNode;
                        }

                        // For a matched child, UpdateTreeNode returns the same TreeNode, so this
                        // removes it from the leftovers; for a newly created node the removal
                        // finds nothing.
                        treeNodes.Remove(updatedTreeNode);
                    }
                }
            }

            if (!onlyAddNew)
            {
                foreach (TreeNode treeNode in treeNodes)
                {
                    if (treeNode != null)
                        parentCollection.Remove(treeNode);
                }
            }

            // One text refresh for the parent after the whole batch, with null as the node.
            _updateTreeNodeText(parentTreeNode, null);

            treeView.EndUpdate();
            return firstAddedTreeNode;
        }

        /// <summary>
        /// Refreshes one tree node from newNodeWithParent, or from the node already in the tree
        /// node's Tag when none is given. It registers the node's type, formats the text, creates
        /// the TreeNode if needed, manages the not-yet-browsed placeholder child, queues expanded
        /// nodes that still need data, and finally sets the image, tooltip and style. Returns null
        /// if no TreeNode exists or could be created.
        /// </summary>
        [CanBeNull]
        public TreeNode UpdateTreeNode([CanBeNull] TreeNode treeNode, [CanBeNull] BrowseNodeWithParent newNodeWithParent,
            BrowseNodesFormViews view, BrowseNodeKinds showKindsInTree, [CanBeNull] Font defaultFont,
            int maxErrorMessageCountInTooltip, [CanBeNull] Collection<TreeNode> requestUpdateNodes)
        {
            BrowseNodeWithParent nodeWithParent = newNodeWithParent ?? (treeNode == null ? null : treeNode.Tag as BrowseNodeWithParent);

            if (nodeWithParent != null)
            {
                Type type = nodeWithParent.GetNodeType();
                if (type != null)
                {
                    // instantiate it to create generated images
                    FindTypeDescriptionWithAutoUpdate(type);

                    // The formatted text is stored on the node as TreeNodeText, so the text
                    // callback and later code can read it without formatting again.
                    nodeWithParent.TreeNodeText = nodeWithParent.Format(_browsePresentation, _nodePresentation,
                        false, view);

                    if (treeNode == null)
                        treeNode = new TreeNode(nodeWithParent.TreeNodeText) { Tag = nodeWithParent };
                    else
                    if (treeNode.Tag == null || treeNode.Tag != nodeWithParent)
                    {
                        treeNode.Tag = nodeWithParent;
                        treeNode.Text = nodeWithParent.TreeNodeText;
                    }

                    _updateTreeNodeText(treeNode, nodeWithParent);
                }

                if (treeNode != null)
                {
                    // When the node has no children but the tree node does, the children are
                    // cleared unless they are just the placeholder: a single child with a null Tag
                    // is kept, while two children, or one with a Tag, are removed.
                    if (nodeWithParent.Nodes.Count == 0 && treeNode.Nodes.Count != 0)
                    {
                        var childNode = treeNode.Nodes[0];
                        if (treeNode.Nodes.Count > 1 || childNode.Tag != null)
                            treeNode.Nodes.Clear();
                    }
                    // An unbrowsed branch that is not temporary and not marked as unbrowsable gets
                    // the placeholder child. If it was expanded, it is collapsed so the
                    // placeholder is not shown expanded.
                    if (!nodeWithParent.IsTemporary
                    && treeNode.Nodes.Count == 0
                    && (nodeWithParent.Kinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch
                    && nodeWithParent.CannotBeBrowsed != true && !nodeWithParent.IsUpdated(showKindsInTree))
                    {
                        treeNode.Nodes.Add(_treeNodeNotBrowseYetTextFormat);
                        if (treeNode.IsExpanded)
                            treeNode.Collapse();
                    }

                    // Request update, if needed
                    if (requestUpdateNodes != null && treeNode.IsExpanded && !nodeWithParent.IsUpdated(showKindsInTree))
                        requestUpdateNodes.Add(treeNode);
                }
            }

            // Runs even when no node was found; UpdateTreeNodeImage returns at once if treeNode is
            // null.
            UpdateTreeNodeImage(treeNode, view, defaultFont, maxErrorMessageCountInTooltip);

            return treeNode;
        }

        /// <summary>
        /// Computes and caches on the node the Guids of its icon layers, joins them into the base
        /// image key and makes sure the images for that key exist in the view's lists. Node Guids
        /// win position by position, and null entries are filled from the type's Guids: node [A,
        /// null, C] with type [X, Y] gives [A, Y, C], and node [null] with no type Guids gives
        /// [empty Guid].
        /// </summary>
        [NotNull]
        public string GetNodeImageBaseKey([CanBeNull] BrowseNodeWithParent nodeWithParent, BrowseNodesFormViews view)
        {
            if (nodeWithParent == null)
                return Guid.Empty.ToString();

            if (nodeWithParent.ImageGuids == null)
            {
                Guid[] iconGuids = null;

                if (nodeWithParent.Node != null)
                {
                    Guid?[] nodeIconGuids = _nodePresentation.GetNodeIconGuids(nodeWithParent.Node).ToArray();
                    // An empty node sequence leaves iconGuids null, so the type's Guids are used
                    // further down instead.
                    if (nodeIconGuids.Any())
                    {
                        bool containsNoGuid = nodeIconGuids.Any(nodeImageGuid => nodeImageGuid == null);
                        Guid[] typeImageGuids = new Guid[0];
                        if (containsNoGuid)
                        {
                            Type nodeType = nodeWithParent.GetNodeType();
                            if (nodeType != null)
                                typeImageGuids = _nodePresentation.GetTypeIconGuids(nodeType).ToArray();
                        }

                        int count = Math.Max(nodeIconGuids.Length, typeImageGuids.Length);
                        iconGuids = new Guid[count];
                        for (int i = 0; i < count; i++)
                        {
                            if (i < nodeIconGuids.Length && nodeIconGuids[i] != null)
                                iconGuids[i] = nodeIconGuids[i].Value;
                            else if (i < typeImageGuids.Length)
                                iconGuids[i] = typeImageGuids[i];
                            else
                                iconGuids[i] = Guid.Empty;
                        }
                    }
                }

                if (iconGuids == null)
                {
                    Type type = nodeWithParent.GetNodeType();
                    // Without a type the node gets a single empty Guid, which selects the default
                    // icon set in AddImagesToImageList.
                    iconGuids = type == null ? new[] { Guid.Empty } : _nodePresentation.GetTypeIconGuids(type).ToArray();
                }

                nodeWithParent.ImageGuids = iconGuids;
            }

            // Called on every refresh; AddImagesToImageList returns early once any image exists
            // for the base key, so repeat calls cost a key scan, and images are recreated after
            // ReInitialize cleared the lists.
            string result = GetBaseImageKey(nodeWithParent.ImageGuids);
            AddImagesToImageList(nodeWithParent.ImageGuids, view);
            return result;
        }

        /// <summary>
        /// Clears the cached ImageGuids so the next GetNodeImageBaseKey recomputes them from the
        /// presentation. Returns Guid.Empty in every case.
        /// </summary>
        public static Guid ResetNodeImageGuid([CanBeNull] BrowseNodeWithParent nodeWithParent)
        {
            if (nodeWithParent == null)
                return Guid.Empty;
            nodeWithParent.ImageGuids = null;
            return Guid.Empty;
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void RemoveUnusedImages([NotNull] List<Guid> imageGuidToRemove)
        {
            // Currently not implemented.
        }

        /// <summary>
        /// Sets the image, selected image, tooltip and style of a tree node from its node and its
        /// expansion state. The tree state is Expanded when expanded, Collapsed when it has any
        /// child (including the placeholder), otherwise NonExpandable. ImageKey and
        /// SelectedImageKey get the same key, so selecting a node does not change its icon.
        /// </summary>
        public void UpdateTreeNodeImage([CanBeNull] TreeNode treeNode, BrowseNodesFormViews view, [CanBeNull] Font defaultFont,
            int maxErrorMessageCountInToolTip)
        {
            if (treeNode == null)
                return;

            var nodeWithParent = treeNode.Tag as BrowseNodeWithParent;

            BrowseIconStates nodeStates = GetNodeState(nodeWithParent, view);

            if (treeNode.IsExpanded)
                nodeStates |= BrowseIconStates.Expanded;
            else if (treeNode.Nodes.Count > 0)
                nodeStates |= BrowseIconStates.Collapsed;
            else
                nodeStates |= BrowseIconStates.NonExpandable;

            string imageKey = FindKeyImage(
                GetNodeImageBaseKey(nodeWithParent, view),
                nodeStates, view);

            treeNode.ImageKey = imageKey;
            treeNode.SelectedImageKey = imageKey;
            treeNode.ToolTipText =
                GetNodeToolTip(nodeWithParent, false, maxErrorMessageCountInToolTip, view);

            UpdateNodeStyle(treeNode, nodeStates, defaultFont);
        }

        [CanBeNull]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        public ListViewItem UpdateListViewItem([CanBeNull] ListViewItem listViewItem,
            [CanBeNull] BrowseNodeWithParent nodeWithParent,
            [NotNull] ListView.ColumnHeaderCollection columns,
            BrowseNodesFormViews view, [CanBeNull] Font defaultFont,
            bool showNodePathInToolTip, int maxErrorMessageCountInToolTip)
        {
            string imageKey = null;
            if (nodeWithParent != null)
            {
                Type type = nodeWithParent.GetNodeType();
                if (type != null)
                {
                    // This lookup does not register the type; when no description exists, only the
                    // display-name column counts as known.
                    BrowseTypeDescription description = FindTypeDescriptionWithoutAutoUpdate(type);
                    int index = 0;
                    foreach (ColumnHeader columnHeader in columns)
                    {
                        if (columnHeader != null)
                        {
                            Guid columnGuid = Guid.Empty;
                            // Column Names that are not Guids, such as "", produce FormatException
                            // and are treated as no Guid. The column then gets no text, like any
                            // column the type does not declare, and still counts towards the index.
                            try
                            {
                                if (columnHeader.Name != null)
                                    columnGuid = new Guid(columnHeader.Name);
                            }
                            catch (FormatException)
                            {
                                columnGuid = Guid.Empty;
                            }
                            catch (OverflowException)
                            {
                                columnGuid = Guid.Empty;
                            }

                            bool isDisplayNameColumn = IsDisplayNameGuid(columnGuid);

                            // Display-name columns are always known; other columns are known only
                            // if the type's own Columns list contains the Guid, not its
                            // ChildColumns.
                            bool isKnownColumn = isDisplayNameColumn;
                            if (!isKnownColumn && description != null)
                            {
                                if (description.Columns.Any(guid => guid == columnGuid))
                                    isKnownColumn = true;
                            }

                            string content = null;
                            bool contentFromPresentation = false;
                            // The header's parameters decide whether the parent path is put in
                            // front of the content of this column.
                            bool showParentNodePath = false;
                            if (isKnownColumn)
                            {
                                var parameters = columnHeader.Tag as BrowseColumnParameters;
                                if (parameters != null)
                                    showParentNodePath = parameters.ShowParentNodePath;
                                if (isDisplayNameColumn)
                                {
                                    if (nodeWithParent.Node != null)
                                        content = nodeWithParent.Format(_browsePresentation, _nodePresentation,
                                            showParentNodePath, view);
                                }
                                else
                                    contentFromPresentation = true;
                            }

                            // The first column is written as the item Text, so presentation
                            // content for it is fetched immediately through GetContent. A new item
                            // is only created here, so if the first header is null, later columns
                            // find no item and are skipped.
                            if (index == 0)
                            {
                                if (contentFromPresentation)
                                    content = GetContent(nodeWithParent, columnGuid, showParentNodePath);
                                if (listViewItem == null)
                                    listViewItem = new ListViewItem(content)
                                    {
                                        Tag = nodeWithParent
                                    };
                                else
                                {
                                    listViewItem.Text = content;
                                    listViewItem.Tag = nodeWithParent;
                                }
                            }
                            else
                            if (listViewItem != null)
                            {
                                // Presentation-backed cells use a BrowseListViewSubItem that holds
                                // this instance, the node, the column Guid and the path flag; a
                                // cell at an existing index is replaced, otherwise the cell is
                                // appended.
                                if (contentFromPresentation)
                                {
                                    if (index < listViewItem.SubItems.Count)
                                        listViewItem.SubItems[index] = new BrowseListViewSubItem(this,
                                            nodeWithParent, columnGuid, showParentNodePath);
                                    else
                                        listViewItem.SubItems.Add(new BrowseListViewSubItem(this,
                                            nodeWithParent, columnGuid, showParentNodePath));
                                }
                                else
                                {
                                    // Display-name and unknown columns get a plain sub-item
                                    // holding the formatted text, or no text.
                                    if (index < listViewItem.SubItems.Count)
                                        listViewItem.SubItems[index] = new ListViewItem.ListViewSubItem {Text = content};
                                    else
                                        listViewItem.SubItems.Add(content);
                                }
                            }
                        }
                        index++;
                    }

                    // The state, image and style are computed only after all cells, for nodes that
                    // have a type.
                    BrowseIconStates nodeStates = GetNodeState(nodeWithParent, view);
                    imageKey = FindKeyImage(GetNodeImageBaseKey(nodeWithParent, view), nodeStates, view);
                    UpdateNodeStyle(listViewItem, nodeStates, defaultFont);
                }
            }

            if (listViewItem != null)
            {
                // Set even when imageKey is null, which removes any previous image from an item
                // whose node has no type.
                listViewItem.ImageKey = imageKey;
                listViewItem.ToolTipText =
                    GetNodeToolTip(nodeWithParent, showNodePathInToolTip, maxErrorMessageCountInToolTip, view);
            }

            return listViewItem;
        }

        /// <summary>
        /// Asks the presentation for the node's text in the given column, optionally with the
        /// formatted path of the parent in front. The content is "" when the node has no Node; when
        /// the presentation returns null and there is a parent path, the parent path alone is
        /// returned.
        /// </summary>
        [CanBeNull]
        [LocalizationRequired] // Presentation output only.
        public string GetContent(
            [NotNull] BrowseNodeWithParent nodeWithParent, Guid columnGuid, bool showParentNodePath)
        {
            string content;
            string parentContent = null;

            if (showParentNodePath && nodeWithParent.Parent != null)
            {
                // The parent is formatted with its own path included and with view None.
                parentContent = nodeWithParent.Parent.Format(
                    _browsePresentation, _nodePresentation, true, BrowseNodesFormViews.None);
            }

            content = "";
            if (nodeWithParent.Node != null)
            {
                content = _nodePresentation.GetContent(nodeWithParent.Node, columnGuid);
            }

            if (parentContent != null)
                content = (content == null) ? parentContent : parentContent + content;
            return content;
        }

        /// <summary>
        /// Refreshes only the image, tooltip and style of every item whose Tag is this exact node
        /// instance, leaving its cell texts unchanged.
        /// </summary>
        public void UpdateListViewItemsImage([CanBeNull] ListView listView, [CanBeNull] BrowseNodeWithParent nodeWithParent, bool showNodePathInToolTip,
            int maxErrorMessageCountInTooltip, BrowseNodesFormViews view)
        {
            if (listView == null)
                return;
            if (nodeWithParent == null)
                return;
            foreach (ListViewItem listViewItem in listView.Items)
            {
                if (listViewItem != null && listViewItem.Tag == nodeWithParent)
                {
                    BrowseIconStates nodeStates = GetNodeState(nodeWithParent, view);
                    listViewItem.ImageKey = FindKeyImage(GetNodeImageBaseKey(nodeWithParent, view), nodeStates, view);
                    listViewItem.ToolTipText = GetNodeToolTip(
                        nodeWithParent, showNodePathInToolTip, maxErrorMessageCountInTooltip, view);
                    UpdateNodeStyle(listViewItem, nodeStates, listView.Font);
                }
            }
        }

        /// <summary>
        /// Returns the text used to detect a change of the sorted column: column 0 reads Text,
        /// other columns read the sub-item's ToString. An index of -1, meaning no sort column,
        /// gives null both before and after, so no re-sort is triggered.
        /// </summary>
        [CanBeNull]
        private static string GetValueInColumn([CanBeNull] ListViewItem listViewItem, int columnIndex)
        {
            if (listViewItem == null)
                return null;
            if (columnIndex == 0)
                return listViewItem.Text;
            if (columnIndex > 0 && columnIndex < listViewItem.SubItems.Count && listViewItem.SubItems[columnIndex] != null)
                return listViewItem.SubItems[columnIndex].ToString();
            return null;
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [CanBeNull]
        private ListViewItem InternalUpdateItems([NotNull] ListView listView,
            [CanBeNull] BrowseNodeWithParent parentNode, [CanBeNull] Collection<BrowseNodeWithParent> nodes,
            BrowseNodesFormViews view, BrowseNodeKinds kinds, bool removePreviousItems, bool removeAllColumns,
            bool onlyAddNew, bool showNodePathInToolTip, int maxErrorMessageCountInTooltip, out bool anyAddedOrRemoved)
        {
            ListViewItem firstAddedListViewItem = null;

            // A cache-root parent shows no child items: with nodes set to null, only columns and
            // stale-item cleanup are applied.
            if (parentNode != null && parentNode.IsCacheRoot)
                nodes = null;

            int itemCountBefore = listView.Items.Count;

            if (removePreviousItems)
                listView.Items.Clear();
            else
                ClearItemsWithBadTag(listView);

            // Counts removals made by the clear or by the cleanup as changes, before any item is
            // added.
            anyAddedOrRemoved = (itemCountBefore == listView.Items.Count) ? false : true;

            int sortedColumnIndex;
            // Columns must be complete before any item is filled, because UpdateListViewItem walks
            // listView.Columns to decide the cells.
            GenerateColumns(listView, parentNode, nodes, view, removeAllColumns, out sortedColumnIndex);

            bool needToSort = false;
            if (nodes != null)
            {
                // Snapshot of the current items; matched items are taken out of it, and what
                // remains are items with no node in nodes.
                List<ListViewItem> listViewItems = listView.Items.Cast<ListViewItem>().ToList();
                foreach (BrowseNodeWithParent nodeWithParent in nodes)
                {
                    if (nodeWithParent != null && (nodeWithParent.Kinds & kinds) != 0)
                    {
                        // The Selected view is tested by equality, not as a flag, and uses
                        // CanViewedInSelected; every other view uses CanViewed.
                        if (view == BrowseNodesFormViews.Selected)
                        {
                            if (!nodeWithParent.CanViewedInSelected)
                                continue;
                        }
                        else
                        {
                            if (!nodeWithParent.CanViewed)
                                continue;
                        }

                        ListViewItem matchingListViewItem = listViewItems.Find(o => (o != null) ? o.Tag == nodeWithParent : false);
                        string contentBeforeUpdate = null;
                        // The old value is read only while no re-sort is pending, since after that
                        // further comparisons cannot change the outcome.
                        if (!needToSort)
                            contentBeforeUpdate = GetValueInColumn(matchingListViewItem, sortedColumnIndex);

                        ListViewItem updatedListViewItem = UpdateListViewItem(matchingListViewItem, nodeWithParent,
                            listView.Columns, view, listView.Font, showNodePathInToolTip, maxErrorMessageCountInTooltip);

                        if (updatedListViewItem != null)
                        {
                            if (matchingListViewItem == null)
                            {
                                listView.Items.Add(updatedListViewItem);
                                if (firstAddedListViewItem == null)
                                    firstAddedListViewItem = updatedListViewItem;
                                // Adding an item resets needToSort to false, so only changes that
                                // come after the most recent addition can still request a sort.
                                needToSort = false;
                                anyAddedOrRemoved = true;
                            }
                            else
                            {
                                // Removing the match from the snapshot keeps it from being removed
                                // as a leftover below.
                                listViewItems.Remove(matchingListViewItem);
                                if (!needToSort)
                                    needToSort |= !String.Equals(contentBeforeUpdate,
                                        GetValueInColumn(matchingListViewItem, sortedColumnIndex));
                            }
                        }
                        else
                        {
                            // Compares old and new text the same way when UpdateListViewItem
                            // returned no item.
                            if (!needToSort)
                                needToSort |= !String.Equals(contentBeforeUpdate,
                                    GetValueInColumn(matchingListViewItem, sortedColumnIndex));
                        }
                    }
                }

                if (!onlyAddNew)
                {
                    foreach (ListViewItem listViewItem in listViewItems)
                    {
                        if (listViewItem != null)
                        {
                            listView.Items.Remove(listViewItem);
                            anyAddedOrRemoved = true;
                        }
                    }
                }
            }
            // Extension method that resizes the last column after items changed.
            listView.AutoResizeLastColumn();

            if (needToSort)
            {
                listView.Sort();
            }
            // Keeps the focused item in view after sorting and removals have moved items around.
            if (listView.FocusedItem != null)
                listView.EnsureVisible(listView.FocusedItem.Index);
            return firstAddedListViewItem;
        }

        /// <summary>
        /// Convenience overload for callers that do not need the icon layouts.
        /// </summary>
        private void GetImageLists(BrowseNodesFormViews view,
            [CanBeNull] out ImageList largeImageList, [CanBeNull] out ImageList smallImageList)
        {
            Rectangle[] largeIconLayout;
            Rectangle[] smallIconLayout;
            GetImageLists(view, out largeImageList, out smallImageList, out largeIconLayout, out smallIconLayout);
        }

        /// <summary>
        /// Maps a view to its image lists and layouts. The Tree view has only a small list; any
        /// value other than exactly Tree, List or Selected, including combined flags, yields nulls,
        /// which makes the image lookups return null or do nothing.
        /// </summary>
        private void GetImageLists(BrowseNodesFormViews view,
            [CanBeNull] out ImageList largeImageList, [CanBeNull] out ImageList smallImageList,
            [CanBeNull] out Rectangle[] largeIconLayout, [CanBeNull] out Rectangle[] smallIconLayout)
        {
            switch (view)
            {
                case BrowseNodesFormViews.Tree:
                    largeImageList = null;
                    smallImageList = _treeImageList;
                    largeIconLayout = null;
                    smallIconLayout = _treeIconLayout;
                    break;
                case BrowseNodesFormViews.List:
                    largeImageList = _listLargeImageList;
                    smallImageList = _listSmallImageList;
                    largeIconLayout = _listLargeIconLayout;
                    smallIconLayout = _listSmallIconLayout;
                    break;
                case BrowseNodesFormViews.Selected:
                    largeImageList = _selectedLargeImageList;
                    smallImageList = _selectedSmallImageList;
                    largeIconLayout = _selectedLargeIconLayout;
                    smallIconLayout = _selectedSmallIconLayout;
                    break;
                default:
                    largeImageList = null;
                    smallImageList = null;
                    largeIconLayout = null;
                    smallIconLayout = null;
                    break;
            }
        }

        /// <summary>
        /// Loads one fixed icon, preferring the presentation's own, otherwise the resource bitmaps
        /// named after the icon id with "16Image" and "32Image" appended; one size alone is enough.
        /// The icon is rendered into all five image lists under imageName, each with that list's
        /// layout. Nothing is added when no source supplies a bitmap.
        /// </summary>
        private void InitializeIcon(
            BrowseNodesFormIcon iconId, [LocalizationRequired(false)][NotNull] string imageName, Color resourceTransparentColor)
        {
            BrowseIcon icon = _browsePresentation.GetIcon(iconId);
            if (icon == null)
            {
                var bitmap16 = (Bitmap)BrowsingResource.ResourceManager.GetObject(iconId + "16Image");
                var bitmap32 = (Bitmap)BrowsingResource.ResourceManager.GetObject(iconId + "32Image");
                if (bitmap16 != null && bitmap32 != null)
                    icon = new BrowseIcon(bitmap16, bitmap32, resourceTransparentColor);
                else
                if (bitmap16 != null)
                    icon = new BrowseIcon(bitmap16, resourceTransparentColor);
                else
                if (bitmap32 != null)
                    icon = new BrowseIcon(bitmap32, resourceTransparentColor);
            }
            if (icon == null)
                return;

            BrowseIcon[] icons = { icon };
            AddImage(_treeImageList, imageName, _treeIconLayout, icons);
            AddImage(_listSmallImageList, imageName, _listSmallIconLayout, icons);
            AddImage(_listLargeImageList, imageName, _listLargeIconLayout, icons);
            AddImage(_selectedSmallImageList, imageName, _selectedSmallIconLayout, icons);
            AddImage(_selectedLargeImageList, imageName, _selectedLargeIconLayout, icons);
        }

        /// <summary>
        /// Rebuilds everything derived from the presentations. The order matters: the layouts are
        /// needed to size the image lists, the lists must be cleared and sized before any icon is
        /// rendered into them, and the null-type description comes last because registering it
        /// renders the default images at the list sizes.
        /// </summary>
        private void ReInitialize()
        {
            _typeDescriptions.Clear();

            // An empty layout falls back to one full-size rectangle: 16 by 16 for small lists and
            // 32 by 32 for large ones.
            _treeIconLayout = _browsePresentation.GetIconLayout(BrowseNodesFormViews.Tree, BrowseImageSize.Small).ToArray();
            if (!_treeIconLayout.Any())
                _treeIconLayout = new[] { new Rectangle(0, 0, 16, 16) };
            _listLargeIconLayout = _browsePresentation.GetIconLayout(BrowseNodesFormViews.List, BrowseImageSize.Large).ToArray();
            if (!_listLargeIconLayout.Any())
                _listLargeIconLayout = new[] { new Rectangle(0, 0, 32, 32) };
            _listSmallIconLayout = _browsePresentation.GetIconLayout(BrowseNodesFormViews.List, BrowseImageSize.Small).ToArray();
            if (!_listSmallIconLayout.Any())
                _listSmallIconLayout = new[] { new Rectangle(0, 0, 16, 16) };
            _selectedLargeIconLayout = _browsePresentation.GetIconLayout(BrowseNodesFormViews.Selected, BrowseImageSize.Large).ToArray();
            if (!_selectedLargeIconLayout.Any())
                _selectedLargeIconLayout = new[] { new Rectangle(0, 0, 32, 32) };
            _selectedSmallIconLayout = _browsePresentation.GetIconLayout(BrowseNodesFormViews.Selected, BrowseImageSize.Small).ToArray();
            if (!_selectedSmallIconLayout.Any())
                _selectedSmallIconLayout = new[] { new Rectangle(0, 0, 16, 16) };

            ClearImageList(_treeImageList, _treeIconLayout);
            ClearImageList(_listLargeImageList, _listLargeIconLayout);
            ClearImageList(_listSmallImageList, _listSmallIconLayout);
            ClearImageList(_selectedLargeImageList, _selectedLargeIconLayout);
            ClearImageList(_selectedSmallImageList, _selectedSmallIconLayout);

            InitializeIcon(BrowseNodesFormIcon.NoneImage, NoneIconName, Color.White);
            InitializeIcon(BrowseNodesFormIcon.ErrorNode, ErrorNodeIconName, Color.Magenta);
            InitializeIcon(BrowseNodesFormIcon.AddedNode, AddedNodeIconName, Color.Magenta);
            InitializeIcon(BrowseNodesFormIcon.BrowsedNode, BrowsedNodeIconName, Color.Magenta);
            InitializeIcon(BrowseNodesFormIcon.SelectableNode, SelectableNodeIconName, Color.Magenta);
            InitializeIcon(BrowseNodesFormIcon.NoSelectableNode, NoSelectableNodeIconName, Color.Magenta);

            _treeNodeNotBrowseYetTextFormat = BrowseNodesControl.GetMessage(
                _browsePresentation, BrowseNodesTextId.TreeNodeNotBrowseYetTextFormat);

            // The dictionary was just cleared, so adding the two display-name Guids cannot clash
            // with earlier entries.
            _columnsParameters.Clear();
            // The presentation's parameters, or the default presentation's when it returns null;
            // View is then set so IsForView ties the column to the List view.
            BrowseColumnParameters parameters = _browsePresentation.GetDisplayNameColumnParameters(BrowseNodesFormViews.List) ??
                DefaultBrowsePresentation.Instance.GetDisplayNameColumnParameters(BrowseNodesFormViews.List);
            if (parameters != null)
            {
                parameters.View = BrowseNodesFormViews.List;
                _columnsParameters.Add(_nodesListViewDisplayNameGuid, parameters);
            }
            parameters = _browsePresentation.GetDisplayNameColumnParameters(BrowseNodesFormViews.Selected) ??
                DefaultBrowsePresentation.Instance.GetDisplayNameColumnParameters(BrowseNodesFormViews.Selected);
            if (parameters != null)
            {
                parameters.View = BrowseNodesFormViews.Selected;
                _columnsParameters.Add(_selectedNodesListViewDisplayNameGuid, parameters);
            }

            // set definition for objects without specified type
            FindTypeDescriptionWithAutoUpdate(null);
        }


        /// <summary>
        /// Removes all images and sets ImageSize to the layout's extent, which AddImage later uses
        /// as the size of every bitmap it renders.
        /// </summary>
        private static void ClearImageList([NotNull] ImageList imageList, [NotNull] IEnumerable<Rectangle> iconLayout)
        {
            imageList.Images.Clear();
            imageList.ImageSize = GetRectaglesArea(iconLayout);
        }

        /// <summary>
        /// Measures from the origin: the result is the largest Right and Bottom. Rectangles
        /// (0,0,16,16) and (8,8,16,16) give 24 by 24; an empty sequence gives 0 by 0.
        /// </summary>
        private static Size GetRectaglesArea([NotNull] IEnumerable<Rectangle> rectangles)
        {
            int minWidth = 0;
            int minHeight = 0;
            foreach (Rectangle rectangle in rectangles)
            {
                minWidth = Math.Max(minWidth, rectangle.Right);
                minHeight = Math.Max(minHeight, rectangle.Bottom);
            }
            return new Size(minWidth, minHeight);
        }

        /// <summary>
        /// Only the description for the null type triggers loading of the default images.
        /// </summary>
        private void AddDescription([NotNull] BrowseTypeDescription desc)
        {
            _typeDescriptions.Add(desc);
            if (desc.ThisType == null)
                AddDefaultImagesToImageList();
        }

        /// <summary>
        /// Adds each default state icon under the empty Guid's text plus its states, to every image
        /// list, rendered at that list's size and transparent colour. A key that is already present
        /// keeps its image, so the first icon listed for a state wins.
        /// </summary>
        private void AddDefaultImagesToImageList()
        {
            IEnumerable<BrowseStateIcon> defaultIcons = _browsePresentation.GetDefaultIcons();
            string baseImageKey = Guid.Empty.ToString();
            foreach (BrowseStateIcon browseStateIcon in defaultIcons)
            {
                if (browseStateIcon != null)
                {
                    string imageKey = GetImageKey(baseImageKey, browseStateIcon.States);
                    foreach (var imageList in new[] { _treeImageList,
                    _listLargeImageList, _listSmallImageList,
                    _selectedLargeImageList, _selectedSmallImageList })
                    {
                        if (imageList != null)
                            if (!imageList.Images.ContainsKey(imageKey))
                                imageList.Images.Add(imageKey, browseStateIcon.GetImage(imageList.TransparentColor, imageList.ImageSize));
                    }
                }
            }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void AddImagesToImageList([NotNull] Guid[] iconGuids, BrowseNodesFormViews view)
        {
            if (!iconGuids.Any())
                return;

            string baseImageKey = GetBaseImageKey(iconGuids);

            ImageList imageList;
            ImageList smallImageList;
            Rectangle[] rectangles;
            Rectangle[] smallRectangles;
            GetImageLists(view, out imageList, out smallImageList, out rectangles, out smallRectangles);
            if (imageList == null && smallImageList == null)
                return;
            // One case-insensitive scan covers the bare key and every "#" variant, so the images
            // of a base key are rendered only once until the lists are cleared.
            if (ExistAnyImage(smallImageList ?? imageList, baseImageKey))
                return;

            int iconCount = iconGuids.Length;

            BrowseStateIcon[][] icons = new BrowseStateIcon[iconCount][];
            Dictionary<BrowseIconStates, int[]> stateIcons =
                new Dictionary<BrowseIconStates, int[]>
                    {
                        {BrowseIconStates.None, new int[iconCount]}
                    };

            for (int i = 0; i < iconCount; i++)
            {
                if (iconGuids[i] == Guid.Empty)
                {
                    // Only an empty first layer falls back to the default icons; an empty later
                    // layer stays null and draws nothing.
                    if (i == 0)
                        icons[0] = _browsePresentation.GetDefaultIcons().ToArray();
                    // Default for other than the first icon = no icon for given state
                }
                else
                {
                    icons[i] = _nodePresentation.GetBrowseStateIcons(iconGuids[i]).ToArray();
                }

                if (icons[i] != null)
                {
                    var newStateIcons = new Dictionary<BrowseIconStates, int[]>();
                    bool containsStateNone = false;
                    // Each icon's states are split into simple sets and combined with every
                    // existing entry; a combination is kept only if it stays simple. Example:
                    // layer 0 has icons [None, Expanded], giving {None:[0], Expanded:[1]}; a
                    // layer-1 icon for List then adds List and Expanded|List. For each state set,
                    // the first icon producing it wins.
                    for (int j = 0; j < icons[i].Length; j++)
                    {
                        if (icons[i][j] != null)
                        {
                            BrowseIconStates states = icons[i][j].States;
                            if (states == BrowseIconStates.None)
                                containsStateNone = true;
                            IEnumerable<BrowseIconStates> addStates = ToSimple(states);
                            foreach (BrowseIconStates addState in addStates)
                                foreach (KeyValuePair<BrowseIconStates, int[]> pair in stateIcons)
                                {
                                    var testedstates = pair.Key | addState;
                                    if (IsSimple(testedstates))
                                    {
                                        int[] stateIcon2 = new int[iconCount];
                                        for (int k = 0; k < iconCount; k++)
                                            stateIcon2[k] = pair.Value[k];
                                        stateIcon2[i] = j;
                                        if (!newStateIcons.ContainsKey(testedstates))
                                            newStateIcons.Add(testedstates, stateIcon2);
                                    }
                                }
                        }
                    }

                    // A layer without a None-state icon would otherwise drop every entry that no
                    // icon matched, so all previous entries are carried over using the layer's
                    // first icon, or -1 when the layer is empty.
                    if (!containsStateNone)
                    {
                        int j = icons[i].Any() ? 0 : -1;
                        foreach (KeyValuePair<BrowseIconStates, int[]> pair in stateIcons)
                        {
                            int[] stateIcon2 = new int[iconCount];
                            for (int k = 0; k < iconCount; k++)
                                stateIcon2[k] = pair.Value[k];
                            stateIcon2[i] = j;
                            if (!newStateIcons.ContainsKey(pair.Key))
                                newStateIcons.Add(pair.Key, stateIcon2);
                        }
                    }

                    stateIcons = newStateIcons;
                }
                else
                {
                    // A null layer marks every existing entry with -1 for this layer, in place,
                    // without creating new state sets.
                    foreach (var pair in stateIcons)
                        pair.Value[i] = -1; // default for other than the first icon
                }
            }

            foreach (KeyValuePair<BrowseIconStates, int[]> pair in stateIcons)
            {
                var states = pair.Key;

                var icon = new BrowseStateIcon[iconCount];
                for (int i = 0; i < iconCount; i++)
                {
                    // A negative index passes a null layer for this position to AddImage.
                    var k = pair.Value[i];
                    icon[i] = k < 0 ? null : icons[i][k];
                }
                string imageKey = GetImageKey(baseImageKey, states);

                // Each list gets its own rendering at its own layout under the same key, so keys
                // found in one list also exist in the other.
                if (imageList != null && rectangles != null)
                    AddImage(imageList, imageKey, rectangles, icon);
                if (smallImageList != null && smallRectangles != null)
                    AddImage(smallImageList, imageKey, smallRectangles, icon);
            }
        }

        [NotNull]
        [LocalizationRequired(false)]
        private static string GetImageKey(
            [NotNull][LocalizationRequired(false)] string baseImageKey, BrowseIconStates states)
        {
            return (states == BrowseIconStates.None)
                ? baseImageKey
                : baseImageKey + "#" + states;
        }

        [NotNull]
        [LocalizationRequired(false)]
        private static string GetBaseImageKey([NotNull] Guid[] iconGuids)
        {
            if (!iconGuids.Any())
                return Guid.Empty.ToString();

            string result = "";
            bool first = true;
            foreach (Guid guid in iconGuids)
            {
                result += (first ? "" : IconGuidSeparator) + guid;
                first = false;
            }
            return result;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private static void AddImage([NotNull] ImageList imageList, [NotNull] string imageKey,
            [NotNull] IEnumerable<Rectangle> iconLayout, [NotNull] IEnumerable<BrowseIcon> icons)
        {
            var bitmap = BrowseIcon.CreateImage(imageList.ImageSize, imageList.TransparentColor);
            BrowseIcon.MergeImages(bitmap, icons, imageList.TransparentColor, iconLayout);
            imageList.Images.Add(imageKey, bitmap);
        }

        [CanBeNull]
        private static BrowseTypeDescription FindTypeDescription([NotNull] IEnumerable<BrowseTypeDescription> list,
            [CanBeNull] Type type)
        {
            return list.FirstOrDefault(
                d => d != null && d.ThisType == type
                );
        }

        [CanBeNull]
        private BrowseColumnParameters FindColumnParameters(Guid columnGuid)
        {
            BrowseColumnParameters result;
            if (!_columnsParameters.TryGetValue(columnGuid, out result))
            {
                result = _nodePresentation.GetColumnParameters(columnGuid);
                if (result != null)
                    _columnsParameters.Add(columnGuid, result);
            }
            return result;
        }

        /// <summary>
        /// Adds the columns the presentation defines for this parent node; GenerateColumnsAddColumn
        /// skips columns that are already present.
        /// </summary>
        private void GenerateColumnsForParentNode([NotNull] ListView listView, [NotNull] object parentNode,
            BrowseNodesFormViews view)
        {
            IEnumerable<Guid> columnGuids = _nodePresentation.GetColumnsForParent(parentNode);
            foreach (Guid columnGuid in columnGuids)
            {
                GenerateColumnsAddColumn(listView, columnGuid, view);
            }
        }

        /// <summary>
        /// The first type that reaches a ListView after its Tag was reset creates the list in Tag.
        /// A type is recorded only once, so the flag it is first added with decides whether its
        /// Columns or its ChildColumns are added during this rebuild.
        /// </summary>
        private void GenerateColumnsForType([NotNull] ListView listView, [CanBeNull] Type type, BrowseNodesFormViews view,
            bool toViewChildrenNodes)
        {
            var usedTypes = listView.Tag as List<BrowseTypeDescription>;
            if (usedTypes == null)
            {
                usedTypes = new List<BrowseTypeDescription>();
                listView.Tag = usedTypes;
            }

            BrowseTypeDescription description = FindTypeDescription(usedTypes, type);
            if (description != null)
                return;

            description = FindTypeDescriptionWithAutoUpdate(type);
            usedTypes.Add(description);

            GenerateColumnsAddType(listView, description, view, toViewChildrenNodes);
        }

        private void GenerateColumnsAddType([NotNull] ListView listView, [NotNull] BrowseTypeDescription description,
            BrowseNodesFormViews view, bool toViewChildrenNodes)
        {
            IEnumerable<Guid> columns = toViewChildrenNodes ? description.ChildColumns : description.Columns;
            foreach (Guid columnGuid in columns)
            {
                GenerateColumnsAddColumn(listView, columnGuid, view);
            }
        }

        /// <summary>
        /// Adds a header only when parameters exist and apply to this view. The lookup by the
        /// Guid's text finds an existing header only if its Name holds that text;
        /// UpdateListViewItem also reads the Guid back from Name. The parameters stay in Tag so
        /// GenerateColumns can copy header state back into them.
        /// </summary>
        private void GenerateColumnsAddColumn([NotNull] ListView listView, Guid columnGuid, BrowseNodesFormViews view)
        {
            BrowseColumnParameters parameters = FindColumnParameters(columnGuid);
            if (parameters == null || !parameters.IsForView(view))
                return;

            ColumnHeader columnHeader = listView.Columns[columnGuid.ToString()];
            if (columnHeader == null)
            {
                columnHeader = listView.Columns.Add("");
                parameters.SetColumnHeader(columnHeader, columnGuid);
                columnHeader.Tag = parameters;
            }
        }

        /// <summary>
        /// Case-insensitive, and true for the bare base key or any key starting with the base key
        /// followed by "#".
        /// </summary>
        private static bool ExistAnyImage([NotNull] ImageList imageList, [NotNull][LocalizationRequired(false)] string baseImageName)
        {
            return imageList.Images.Keys.Cast<string>().Any(key =>
                    key != null && (key.Equals(baseImageName, StringComparison.OrdinalIgnoreCase)
                        || key.StartsWith(baseImageName + "#", StringComparison.OrdinalIgnoreCase))
                    );
        }

        [CanBeNull]
        [LocalizationRequired(false)]
        private string FindKeyImage([NotNull] string imageName, BrowseIconStates iconStates, BrowseNodesFormViews view,
            bool allowOnlyImageName)
        {
            ImageList largeImageList;
            ImageList smallImageList;
            GetImageLists(view, out largeImageList, out smallImageList);
            if (smallImageList == null)
                smallImageList = largeImageList;
            if (smallImageList == null)
                return null;

            string key = imageName + "#" + iconStates;
            if (smallImageList.Images.ContainsKey(key))
                return key;
            key = imageName + "#" + (iconStates & ~BrowseIconStates.ViewStateMask);
            if (smallImageList.Images.ContainsKey(key))
                return key;
            key = imageName + "#" + (iconStates & ~BrowseIconStates.TreeStateMask);
            if (smallImageList.Images.ContainsKey(key))
                return key;
            key = imageName + "#" + (iconStates & ~BrowseIconStates.AddedStateMask);
            if (smallImageList.Images.ContainsKey(key))
                return key;
            key = imageName + "#" + (iconStates & ~(BrowseIconStates.ViewStateMask | BrowseIconStates.AddedStateMask));
            if (smallImageList.Images.ContainsKey(key))
                return key;
            key = imageName + "#" + (iconStates & ~(BrowseIconStates.TreeStateMask | BrowseIconStates.AddedStateMask));
            if (smallImageList.Images.ContainsKey(key))
                return key;

            // For an error state, the only further try is WithError alone; the bare image name is
            // never accepted, so callers fall back to a non-error search and then overlay the
            // error icon.
            if ((iconStates & BrowseIconStates.WithError) == BrowseIconStates.WithError)
            {
                // last chance for node with error
                key = imageName + "#" + BrowseIconStates.WithError;
                if (smallImageList.Images.ContainsKey(key))
                    return key;

                // nothing left
                return null;
            }

            // The bare name holds the None-state image, or a fixed icon such as "-", and is
            // accepted only when the caller allows it.
            if (allowOnlyImageName)
            {
                key = imageName;
                if (smallImageList.Images.ContainsKey(key))
                    return key;
            }

            return null;
        }

        /// <summary>
        /// A state set is simple when it has at most one value from each group: tree (Collapsed,
        /// Expanded, NonExpandable), view (Tree, List, Selected) and added (BrowseableAdded,
        /// ManuallyAdded). Bits outside these masks, such as Selectable or WithError, are not
        /// restricted. Example: Expanded|Collapsed is not simple; Expanded|List|Selectable is.
        /// </summary>
        private static bool IsSimple(BrowseIconStates iconStates)
        {
            BrowseIconStates states = iconStates & BrowseIconStates.TreeStateMask;
            if (states != BrowseIconStates.None && states != BrowseIconStates.Collapsed &&
                    states != BrowseIconStates.Expanded && states != BrowseIconStates.NonExpandable)
            {
                return false;
            }

            states = iconStates & BrowseIconStates.ViewStateMask;
            switch (states)
            {
                case BrowseIconStates.None:
                case BrowseIconStates.Tree:
                case BrowseIconStates.List:
                case BrowseIconStates.Selected:
                    states = iconStates & BrowseIconStates.AddedStateMask;
                    switch (states)
                    {
                        case BrowseIconStates.None:
                        case BrowseIconStates.BrowseableAdded:
                        case BrowseIconStates.ManuallyAdded:
                            return true;
                    }
                    break;
            }
            return false;
        }

        [NotNull]
        private static IEnumerable<BrowseIconStates> ToSimple(BrowseIconStates iconStates)
        {
            return ToSimple(new[] { iconStates });
        }

        [NotNull]
        private static IEnumerable<BrowseIconStates> ToSimple([NotNull] IEnumerable<BrowseIconStates> iconStatesArray)
        {

            IEnumerable<BrowseIconStates> result = ToSimple(iconStatesArray, BrowseIconStates.TreeStateMask,
                new[] { BrowseIconStates.Collapsed, BrowseIconStates.Expanded, BrowseIconStates.NonExpandable });
            BrowseIconStates[] resultArray1 = result.ToArray();
            result = ToSimple(resultArray1, BrowseIconStates.ViewStateMask,
                new[] { BrowseIconStates.Tree, BrowseIconStates.List, BrowseIconStates.Selected });
            BrowseIconStates[] resultArray2 = result.ToArray();
            result = ToSimple(resultArray2, BrowseIconStates.AddedStateMask,
                new[] { BrowseIconStates.BrowseableAdded, BrowseIconStates.ManuallyAdded });

            return result;
        }

        [NotNull]
        private static IEnumerable<BrowseIconStates> ToSimple([NotNull] IEnumerable<BrowseIconStates> toSimple,
            BrowseIconStates mask, [NotNull] IEnumerable<BrowseIconStates> testedStates)
        {
            var result = new List<BrowseIconStates>();
            foreach (BrowseIconStates states in toSimple)
            {
                var maskedStates = states & mask;

                if (maskedStates == BrowseIconStates.None || testedStates.Contains(maskedStates))
                    result.Add(states);
                else
                {
                    result.AddRange(testedStates.Where(tested => (states & tested) == tested)
                                      .Select(tested => (tested | (states & ~mask))));
                }
            }
            return result;
        }

        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private static IEnumerable<BrowseIconStates> CombineAndSimple(
            [NotNull] IEnumerable<BrowseIconStates> iconStatesA, [NotNull] IEnumerable<BrowseIconStates> iconStatesB)
        {
            var result = new List<BrowseIconStates>();
            foreach (var iconStateA in iconStatesA)
                foreach (var iconStateB in iconStatesB)
                {
                    BrowseIconStates states = iconStateA | iconStateB;
                    if (!result.Contains(states))
                        result.Add(states);
                }
            return ToSimple(result);
        }

        // There should not be any items without the expected tag, but there are. It just causes the problems. Removing.
        private static void ClearItemsWithBadTag([NotNull] ListView listView)
        {
            // Iterates backwards so RemoveAt does not shift the items still to be checked.
            for (int i = listView.Items.Count - 1; i >= 0; --i)
            {
                var listViewItem = listView.Items[i];
                if ((listViewItem == null) || (listViewItem.Tag == null) || !(listViewItem.Tag is BrowseNodeWithParent))
                    listView.Items.RemoveAt(i);
            }
        }

        /// <summary>
        /// Builds the flags describing a node: the view's bits from Convert, exactly one of
        /// ManuallyAdded or BrowseableAdded, plus WithError and Selectable when they apply. A null
        /// node yields only the view bits. Tree state bits are added by UpdateTreeNodeImage.
        /// </summary>
        private BrowseIconStates GetNodeState([CanBeNull] BrowseNodeWithParent nodeWithParent,
            BrowseNodesFormViews view)
        {
            BrowseIconStates result = BrowseStateIcon.Convert(view);
            if (nodeWithParent != null)
            {
                result |=
                    (nodeWithParent.IsManuallyAdded ? BrowseIconStates.ManuallyAdded : BrowseIconStates.BrowseableAdded) |
                    (nodeWithParent.IsError ? BrowseIconStates.WithError : 0) |
                    (_getSelectable(nodeWithParent) ? BrowseIconStates.Selectable : 0);
            }
            return result;
        }

        [CanBeNull]
        [LocalizationRequired]
        private string GetNodeToolTip([CanBeNull] BrowseNodeWithParent nodeWithParent, bool showNodePathInToolTip, int maxErrorMessageCountInToolTip,
            BrowseNodesFormViews view)
        {
            if (nodeWithParent == null)
                return null;

            var node = nodeWithParent.Node;

            if (node != null)
            {
                string result;
                result = _nodePresentation.GetContent(node, ColumnGuids.Tooltip);
                if (result != null)
                    return result;
            }

            string nodePath = null;
            if (showNodePathInToolTip)
                nodePath = nodeWithParent.Format(_browsePresentation, _nodePresentation, true, view);
            string errorMessages = nodeWithParent.GetErrorMessages(maxErrorMessageCountInToolTip);

            if (nodePath != null)
            {
                if (errorMessages != null)
                    return nodePath + Environment.NewLine + Environment.NewLine + errorMessages;
                return nodePath;
            }
            return errorMessages;
        }

        /// <summary>
        /// True only for the two per-instance display-name Guids; every other column Guid comes
        /// from the presentation.
        /// </summary>
        private bool IsDisplayNameGuid(Guid columnGuid)
        {
            if (columnGuid == _nodesListViewDisplayNameGuid)
                return true;
            if (columnGuid == _selectedNodesListViewDisplayNameGuid)
                return true;
            return false;
        }

        /// <summary>
        /// Fixed image keys. "-", "!", "+", "@", "^" and "%" name the icons loaded by
        /// InitializeIcon; "!" and "+" also prefix overlay composites in FindKeyImage, and "&amp;"
        /// joins layer Guids in base keys, while "#" separates a base key from its states.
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
    }
}
