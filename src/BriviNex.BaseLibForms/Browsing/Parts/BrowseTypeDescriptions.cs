/*
 * Fills a tree view and several list views with browse nodes, and builds the composite icons and
 * list columns those controls display. Per-type descriptions are cached in a list. Columns are
 * generated from those descriptions and from the parent node, and item updates reconcile the
 * controls' existing nodes or items with a fresh node collection by matching each Tag by
 * reference. Icons are composed per node from stacked GUID layers into the image lists of each
 * view, then located through a fallback search of state keys, with the result cached and overlay
 * marks merged on top. SetPresentation, which the constructor also calls, runs ReInitialize, which
 * empties the image lists, key cache, column parameters and type descriptions, so keys and
 * descriptions obtained earlier no longer apply.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Common.Extensions;
using BriviNex.BaseLib.Forms.Extensions;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    ///  A helper class that helps filling tree view and list view with nodes.
    /// </summary>
    internal class BrowseTypeDescriptions
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public BrowseTypeDescriptions(
            [NotNull] IBrowsePresentation browsePresentation,
            [NotNull] INodePresentation nodePresentation,
            [NotNull] BrowseNodesTexts browseNodesTexts,
            [NotNull] ImageList treeImageList,
            [NotNull] ImageList listLargeImageList,
            [NotNull] ImageList listSmallImageList,
            [NotNull] ImageList selectedLargeImageList,
            [NotNull] ImageList selectedSmallImageList,
            [NotNull] ImageList stripImageList,
            [NotNull] ImageList legendLargeImageList,
            [NotNull] ImageList legendSmallImageList,
            [NotNull] Predicate<object> getSelectable,
            [NotNull] Action<TreeNode, BrowseNodeWithParent> updateTreeNodeText,
            [NotNull] Action<object, Control> setSpecialStyle)
        {
            // The image lists and callbacks are stored before SetPresentation runs, because
            // ReInitialize clears, resizes and refills every one of these image lists.
            this._treeImageList = treeImageList;
            this._listLargeImageList = listLargeImageList;
            this._listSmallImageList = listSmallImageList;
            this._selectedLargeImageList = selectedLargeImageList;
            this._selectedSmallImageList = selectedSmallImageList;
            this._stripImageList = stripImageList;
            this._legendLargeImageList = legendLargeImageList;
            this._legendSmallImageList = legendSmallImageList;
            this._getSelectable = getSelectable;
            this._updateTreeNodeText = updateTreeNodeText;
            this._setSpecialStyle = setSpecialStyle;

            this._browseNodesTexts = browseNodesTexts;

            bool treeViewImageSizeChanged;
            // The out flag reports whether the tree image size had to change; the constructor has
            // no caller to pass it to, so it is dropped here.
            this.SetPresentation(browsePresentation, nodePresentation, out treeViewImageSizeChanged);
        }

        /// <summary>
        /// Indication whether gathering icon informations is needed.
        /// </summary>
        public bool GatherIconGuidInformations
        {
            get { return this._gatherIconGuidInformations; }
            set
            {
                // The setter acts only on a real change: it forgets which GUIDs were processed and
                // the collected legend entries, and raises the changed flag. Gathering happens
                // only inside AddImagesToImageList when that method actually builds images, so
                // GUIDs whose images already sit in a list are not gathered again until
                // ReInitialize empties the lists.
                if (this._gatherIconGuidInformations != value)
                {
                    this._gatherIconGuidInformations = value;
                    this._gatheredIconGuids.Clear();
                    this._iconGuidInformations.Clear();
                    this.IconGuidInformationsChanged = true;
                }
            }
        }

        /// <summary>
        /// Indication whether list of gathered icon informations changed since last read.
        /// </summary>
        public bool IconGuidInformationsChanged { get; set; }

        /// <summary>
        /// Gathered icon informations
        /// </summary>
        [NotNull, ItemNotNull]
        public IconGuidInformation[] IconGuidInformations
        {
            // Returns a fresh array on each read, in the dictionary's enumeration order; reading
            // it does not reset IconGuidInformationsChanged.
            get { return this._iconGuidInformations.Values.ToArray(); }
        }

        /// <summary>
        /// On a miss, a description is built from the current presentations and registered through
        /// AddDescription. A null type is a valid key and has its own description, and registering
        /// it also puts the default icons into every image list.
        /// </summary>
        [NotNull]
        public BrowseTypeDescription FindTypeDescriptionWithAutoUpdate([CanBeNull] Type type)
        {
            BrowseTypeDescription typeDescription = this.FindTypeDescriptionWithoutAutoUpdate(type);
            if (typeDescription == null)
            {
                typeDescription = new BrowseTypeDescription(this._browsePresentation, this._nodePresentation, type);
                this.AddDescription(typeDescription);
            }
            return typeDescription;
        }

        [CanBeNull]
        public BrowseTypeDescription FindTypeDescriptionWithoutAutoUpdate([CanBeNull] Type type)
        {
            // A linear search comparing Type references; it returns null on a miss and creates
            // nothing, unlike FindTypeDescriptionWithAutoUpdate.
            return this._typeDescriptions.FirstOrDefault(d => d.ThisType == type);
        }

        /// <summary>
        /// Order of work: save the comparer's sort settings, optionally read column widths back and
        /// drop every column, rebuild a base set when no columns are left, add columns for each
        /// incoming node's type, then restore the sort settings. Columns for a type are added at
        /// most once per list, because GenerateColumnsForType records processed types in
        /// listView.Tag.
        /// </summary>
        public void GenerateColumns(
            [CanBeNull] ListView listView,
            [CanBeNull] BrowseNodeWithParent parentNode,
            [CanBeNull, ItemNotNull] Collection<BrowseNodeWithParent> nodes,
            BrowseNodesFormView view,
            bool removeAllColumns,
            out int sortedColumnIndex)
        {
            // Stays -1 when the list has no ColumnListViewItemComparer, and also when listView is
            // null.
            sortedColumnIndex = -1;

            // Do as not to fail
            if (listView == null)
                return;

            // Only a sorter of this exact type takes part; any other sorter is left alone and the
            // returned index stays -1.
            var comparer = listView.ListViewItemSorter as ColumnListViewItemComparer;
            comparer?.SaveSettings();

            // Before clearing, each column except the last stores its current header width back
            // into its BrowseColumnParameters, so a rebuild can reuse user-resized widths; with a
            // single column nothing is read back.
            if (removeAllColumns)
            {
                // Remove columns - do not leave the last one
                for (int index = 0; index < listView.Columns.Count - 1; index++)
                {
                    ColumnHeader columnHeader = listView.Columns[index];
                    // ReSharper disable once MergeConditionalExpression
                    if (columnHeader != null)
                    {
                        var columnParameters = columnHeader.Tag as BrowseColumnParameters;
                        // ReSharper disable once UseNullPropagation
                        if (columnParameters != null)
                        {
                            // Update the column parameters from the real size of the column
                            columnParameters.GetFromColumnHeader(columnHeader);
                        }
                    }
                }

                listView.Columns.Clear();
                // listView.Tag holds the types whose columns were already generated; resetting it
                // lets every type add its columns again to the emptied header collection.
                listView.Tag = null;
            }

            // With columns still present and removeAllColumns false, this base rebuild is skipped
            // and only types not yet in the Tag list add columns below.
            if (listView.Columns.Count == 0)
            {
                // Only the List and Selected views get a display-name column, each keyed by its
                // own per-instance GUID; Tree and other views get none here.
                switch (view)
                {
                    case BrowseNodesFormView.List:
                        this.GenerateColumnsAddColumn(listView, this._nodesListViewDisplayNameGuid, view);
                        break;
                    case BrowseNodesFormView.Selected:
                        this.GenerateColumnsAddColumn(listView, this._selectedNodesListViewDisplayNameGuid, view);
                        break;
                }

                // View at least something
                this.GenerateColumnsForType(listView, null, view, true);

                // Generate columns for the type of parent node
                if (parentNode != null)
                {
                    // The parent node contributes the column GUIDs the node presentation reports
                    // for it, through GenerateColumnsForParentNode.
                    this.GenerateColumnsForParentNode(listView, parentNode, view);
                }

                // Generate columns for types of all already viewed node types
                foreach (ListViewItem listViewItem in listView.Items)
                {
                    if (listViewItem != null)
                    {
                        // Items already in the list keep their columns: each item's node type adds
                        // its Columns list, since toViewChildrenNodes is false.
                        this.GenerateColumnsForType(listView, BrowseNodeWithParent.GetNodeType(listViewItem), view, false);
                    }
                }
            }

            // Generate columns for types of all nodes
            // Types already in the Tag list are skipped by GenerateColumnsForType, so a repeated
            // node type costs only one lookup.
            foreach (var node in nodes ?? Enumerable.Empty<BrowseNodeWithParent>())
            {
                // A null nodes collection is treated as empty, so only the base rebuild above
                // takes effect.
                this.GenerateColumnsForType(listView, BrowseNodeWithParent.GetNodeType(node), view, false);
            }

            // The comparer learns whether all columns were rebuilt, and the index it then reports
            // is handed back to the caller.
            comparer?.RestoreSettings(removeAllColumns);
            if (comparer != null)
                sortedColumnIndex = comparer.SortedColumn;
        }

        public void SetPresentation(
            [NotNull] IBrowsePresentation browsePresentation,
            [NotNull] INodePresentation nodePresentation,
            out bool treeViewImageSizeChanged)
        {
            // Both presentations are replaced before ReInitialize, which reads them to rebuild
            // layouts, icons, column parameters and the null-type description.
            this._browsePresentation = browsePresentation;
            this._nodePresentation = nodePresentation;
            this.ReInitialize(out treeViewImageSizeChanged);
        }

        /// <summary>
        /// Returns a key image for node which is created in image lists.
        /// </summary>
        [CanBeNull]
        [LocalizationRequired(false)] // Key is not a subject to localization
        public string FindKeyImage(
            [NotNull, LocalizationRequired(false)] string baseImageKey,
            BrowseIconStates iconStates,
            BrowseNodesFormView view)
        {
            // The cache key joins the base key with the text of the state flags and the view. A
            // result is cached even when it is null, so a failed search is not retried until
            // ReInitialize clears the cache. The search tries, in order, the node's base key, the
            // empty-GUID base key holding the default icons, and finally the NoneIconName image;
            // afterwards added, error and missing-node marks are merged on top when the found
            // image does not show them already.
            string id = baseImageKey + iconStates + view;
            if (this._imageKeyCache.TryGetValue(id, out var result))
            {
                return result;
            }

            // ManuallyAdded is not required for a match; it only decides whether the added mark is
            // overlaid at the end.
            bool isManuallyAdded = (iconStates & BrowseIconStates.ManuallyAdded) == BrowseIconStates.ManuallyAdded;
            bool isError = (iconStates & BrowseIconStates.WithError) == BrowseIconStates.WithError;
            bool isErrorNoNode = false;
            // ErrorNoNode is read only when WithError is not set, so a state carrying both flags
            // is handled as WithError alone.
            if (!isError)
            {
                isErrorNoNode = (iconStates & BrowseIconStates.ErrorNoNode) == BrowseIconStates.ErrorNoNode;
            }
            bool isSelectable = (iconStates & BrowseIconStates.Selectable) == BrowseIconStates.Selectable;
            string foundKeyImage = null;

            // Try full state match
            if (baseImageKey != Guid.Empty.ToString())
            {
                // Department for isError and isErrorNoNode
                if (isError)
                {
                    if (isSelectable)
                    {
                        // A Selectable match is tried first and only for selectable nodes; both
                        // attempts pass false, so the bare base key cannot match an error state.
                        foundKeyImage = this.FindKeyImage(baseImageKey, iconStates, view, false);
                    }

                    if (foundKeyImage == null)
                    {
                        foundKeyImage = this.FindKeyImage(baseImageKey, iconStates & ~BrowseIconStates.Selectable, view, false);
                    }
                }

                // Since isErrorNoNode is false whenever isError is true, at most one of these two
                // error blocks runs.
                if (isErrorNoNode)
                {
                    if (isSelectable)
                    {
                        foundKeyImage = this.FindKeyImage(baseImageKey, iconStates, view, false);
                    }

                    if (foundKeyImage == null)
                    {
                        foundKeyImage = this.FindKeyImage(baseImageKey, iconStates & ~BrowseIconStates.Selectable, view, false);
                    }
                }

                // An image drawn for the error state itself needs no overlay, so both flags are
                // cleared. Otherwise the state is searched without error flags, and the error mark
                // is merged on later.
                if (foundKeyImage != null)
                {
                    isError = false;
                    isErrorNoNode = false;
                }
                else
                {
                    if (isSelectable)
                    {
                        foundKeyImage = this.FindKeyImage(baseImageKey,
                            iconStates & ~(BrowseIconStates.WithError | BrowseIconStates.ErrorNoNode), view, false);
                    }

                    if (foundKeyImage == null)
                    {
                        // This last attempt passes true, so the bare base key, the image stored
                        // for the None state, is accepted when no state-specific key exists.
                        foundKeyImage = this.FindKeyImage(baseImageKey,
                            iconStates & ~(BrowseIconStates.WithError | BrowseIconStates.ErrorNoNode) & ~BrowseIconStates.Selectable, view, true);
                    }
                }
            }

            // If not found, we try empty Guid once again
            if (foundKeyImage == null)
            {
                // Department for isError and isErrorNoNode
                if (isError)
                {
                    if (isSelectable)
                    {
                        // The same sequence repeated on the empty-GUID base key, whose images come
                        // from AddDefaultImagesToImageList or from a node whose only layer is the
                        // empty GUID.
                        foundKeyImage = this.FindKeyImage(Guid.Empty.ToString(), iconStates, view, false);
                    }

                    if (foundKeyImage == null)
                    {
                        foundKeyImage = this.FindKeyImage(Guid.Empty.ToString(), iconStates & ~(BrowseIconStates.Selectable), view, false);
                    }
                }

                if (isErrorNoNode)
                {
                    if (isSelectable)
                    {
                        foundKeyImage = this.FindKeyImage(Guid.Empty.ToString(), iconStates, view, false);
                    }

                    if (foundKeyImage == null)
                    {
                        foundKeyImage = this.FindKeyImage(Guid.Empty.ToString(), iconStates & ~(BrowseIconStates.Selectable), view, false);
                    }
                }

                // As above, an error-specific default image makes the later error overlay
                // unnecessary.
                if (foundKeyImage != null)
                {
                    isError = false;
                    isErrorNoNode = false;
                }
                else
                {
                    if (isSelectable)
                    {
                        foundKeyImage = this.FindKeyImage(Guid.Empty.ToString(),
                            iconStates & ~(BrowseIconStates.WithError | BrowseIconStates.ErrorNoNode), view, false);
                    }

                    if (foundKeyImage == null)
                    {
                        foundKeyImage = this.FindKeyImage(Guid.Empty.ToString(),
                            iconStates & ~(BrowseIconStates.WithError | BrowseIconStates.ErrorNoNode) & ~BrowseIconStates.Selectable, view, true);
                    }
                }
            }

            // If not found, we try no-image icon
            if (foundKeyImage == null)
            {
                // InitializeIcon stores this image under its bare name, so only the final
                // bare-name attempt can match it; without a presentation or resource icon the
                // result stays null.
                foundKeyImage = this.FindKeyImage(NoneIconName,
                    iconStates & ~(BrowseIconStates.WithError | BrowseIconStates.ErrorNoNode) & ~BrowseIconStates.Selectable, view, true);
            }

            if (foundKeyImage != null)
            {
                // The substring test reads the state text embedded after the "#" in the found key:
                // when ManuallyAdded is already part of it, that image shows the state and no
                // overlay is made. The merged image is cached in the lists under the overlay name
                // prefixed to the found key, so later calls only look it up.
                if (isManuallyAdded && !foundKeyImage.Contains(BrowseIconStates.ManuallyAdded.ToString()))
                {
                    // The two-out overload returns the large list first and the small list second,
                    // so here imageList receives the large list and largeImageList the small one,
                    // and the existence test uses the small list, or the large list when the view
                    // has only that.
                    this.GetImageLists(view, out ImageList imageList, out ImageList largeImageList);
                    ImageList targetImageList = largeImageList ?? imageList;
                    if (targetImageList != null)
                    {
                        if (targetImageList.Images.ContainsKey(AddedNodeIconName + foundKeyImage))
                        {
                            foundKeyImage = AddedNodeIconName + foundKeyImage;
                        }
                        else
                        {
                            // Each list receives an image merged from its own entries, falling
                            // back to the other list's merged image when its own merge gives null.
                            // When both merges give null the key is left unchanged.
                            var largeAddedImage =
                                largeImageList == null
                                    ? null
                                    : BrowseIcon.CreateMergedImage(largeImageList.Images[foundKeyImage],
                                        largeImageList.Images[AddedNodeIconName], largeImageList.TransparentColor);
                            var smallAddedImage =
                                imageList == null
                                    ? null
                                    : BrowseIcon.CreateMergedImage(imageList.Images[foundKeyImage], imageList.Images[AddedNodeIconName],
                                        imageList.TransparentColor);
                            if (largeAddedImage != null || smallAddedImage != null)
                            {
                                largeImageList?.Images.Add(AddedNodeIconName + foundKeyImage, largeAddedImage ?? smallAddedImage);
                                imageList?.Images.Add(AddedNodeIconName + foundKeyImage, smallAddedImage ?? largeAddedImage);

                                foundKeyImage = AddedNodeIconName + foundKeyImage;
                            }
                        }
                    }
                }

                // Overlays stack: a manually added error node found under key K becomes the added
                // overlay of K, and then the error overlay of that, with both prefixes in front of
                // K.
                if (isError && !foundKeyImage.Contains(BrowseIconStates.WithError.ToString()))
                {
                    this.GetImageLists(view, out ImageList imageList, out ImageList largeImageList);
                    ImageList targetImageList = largeImageList ?? imageList;
                    if (targetImageList != null)
                    {
                        if (targetImageList.Images.ContainsKey(ErrorNodeIconName + foundKeyImage))
                        {
                            foundKeyImage = ErrorNodeIconName + foundKeyImage;
                        }
                        else
                        {
                            var largeErrorImage =
                                largeImageList == null
                                    ? null
                                    : BrowseIcon.CreateMergedImage(largeImageList.Images[foundKeyImage],
                                        largeImageList.Images[ErrorNodeIconName], largeImageList.TransparentColor);
                            var smallErrorImage =
                                imageList == null
                                    ? null
                                    : BrowseIcon.CreateMergedImage(imageList.Images[foundKeyImage], imageList.Images[ErrorNodeIconName],
                                        imageList.TransparentColor);
                            if (largeErrorImage != null || smallErrorImage != null)
                            {
                                largeImageList?.Images.Add(ErrorNodeIconName + foundKeyImage, largeErrorImage ?? smallErrorImage);
                                imageList?.Images.Add(ErrorNodeIconName + foundKeyImage, smallErrorImage ?? largeErrorImage);

                                foundKeyImage = ErrorNodeIconName + foundKeyImage;
                            }
                        }
                    }
                }

                // Same overlay step for the missing-node mark; it never runs together with the
                // error overlay because the two flags exclude each other.
                if (isErrorNoNode && !foundKeyImage.Contains(BrowseIconStates.ErrorNoNode.ToString()))
                {
                    this.GetImageLists(view, out ImageList imageList, out ImageList largeImageList);
                    ImageList targetImageList = largeImageList ?? imageList;
                    if (targetImageList != null)
                    {
                        if (targetImageList.Images.ContainsKey(ErrorNoNodeIconName + foundKeyImage))
                        {
                            foundKeyImage = ErrorNoNodeIconName + foundKeyImage;
                        }
                        else
                        {
                            var largeErrorImage =
                                largeImageList == null
                                    ? null
                                    : BrowseIcon.CreateMergedImage(largeImageList.Images[foundKeyImage],
                                        largeImageList.Images[ErrorNoNodeIconName], largeImageList.TransparentColor);
                            var smallErrorImage =
                                imageList == null
                                    ? null
                                    : BrowseIcon.CreateMergedImage(imageList.Images[foundKeyImage], imageList.Images[ErrorNoNodeIconName],
                                        imageList.TransparentColor);
                            if (largeErrorImage != null || smallErrorImage != null)
                            {
                                largeImageList?.Images.Add(ErrorNoNodeIconName + foundKeyImage, largeErrorImage ?? smallErrorImage);
                                imageList?.Images.Add(ErrorNoNodeIconName + foundKeyImage, smallErrorImage ?? largeErrorImage);

                                foundKeyImage = ErrorNoNodeIconName + foundKeyImage;
                            }
                        }
                    }
                }
            }

            // Save to cache
            this._imageKeyCache.Add(id, foundKeyImage);

            return foundKeyImage;
        }

        /// <summary>
        /// The wrapper suspends list redraws for the whole update, and EndUpdate runs even if the
        /// update throws. With no list view, it reports nothing added or removed and returns null.
        /// </summary>
        [CanBeNull]
        public ListViewItem UpdateItems([CanBeNull] ListView listView, [CanBeNull] BrowseNodeWithParent parentNode,
            [CanBeNull, ItemNotNull] Collection<BrowseNodeWithParent> nodes, BrowseNodesFormView view, BrowseNodeKinds kinds,
            bool includeCommands, bool removePreviousItems, bool removeAllColumns, bool onlyAddNew, bool showNodePathInToolTip,
            [NotNull] BrowseNodesToolTipStyle toolTipStyle,
            [CanBeNull, ItemNotNull] Collection<ListViewItem> removedItems, [CanBeNull, ItemNotNull] Collection<ListViewItem> addedItems,
            out bool anyAddedOrRemoved)
        {
            if (listView == null)
            {
                anyAddedOrRemoved = false;
                return null;
            }

            listView.BeginUpdate();
            try
            {
                return this.InternalUpdateItems(listView, parentNode, nodes, view, kinds, includeCommands, removePreviousItems,
                    removeAllColumns,
                    onlyAddNew, showNodePathInToolTip, toolTipStyle, removedItems, addedItems,
                    out anyAddedOrRemoved);
            }
            finally
            {
                listView.EndUpdate();
            }
        }

        public void UpdateNodeStyle([CanBeNull] object obj, BrowseNodesFormView view, [CanBeNull] Control owner)
        {
            // The state computed here carries no Expanded, Collapsed or NonExpandable flag, unlike
            // the one built in UpdateTreeNodeImage.
            BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(obj);
            BrowseIconStates nodeStates = this.GetNodeState(nodeWithParent, view);
            this.UpdateNodeStyle(obj, nodeStates, owner);
        }

        /// <summary>
        /// Objects without a node, such as commands, keep their style. The style object is taken
        /// from the owner control when that is a TreeView or ListView, otherwise from the item
        /// itself without a font. The presentation then modifies it, it is applied, and the
        /// special-style callback runs last so it sees the applied style.
        /// </summary>
        public void UpdateNodeStyle([CanBeNull] object obj, BrowseIconStates nodeStates, [CanBeNull] Control owner)
        {
            // Skip commands
            if (BrowseNodeWithParent.GetNode(obj) == null)
            {
                return;
            }

            if (obj == null) return;

            // Retrieve node style object
            BrowseNodeStyle browseNodeStyle = null;
            // The list view style takes the item's UseItemStyleForSubItems setting, or false when
            // obj is not a ListViewItem.
            if (owner is TreeView treeView)
            {
                // Retrieve node style object
                browseNodeStyle = new BrowseNodeStyle(treeView);
            }
            else if (owner is ListView listView)
            {
                // Retrieve node style object
                browseNodeStyle = new BrowseNodeStyle(
                    listView, (obj as ListViewItem)?.UseItemStyleForSubItems ?? false
                );
            }
            

            // Find out what is the node this object, modify the node style, apply it, apply special style hack
            if (obj is ListViewItem listViewItem)
            {
                if (browseNodeStyle == null)
                {
                    browseNodeStyle = new BrowseNodeStyle(listViewItem, (Font)null);
                }

                this._nodePresentation.ModifyNodeStyle(
                    BrowseNodeWithParent.GetNode(obj), nodeStates, browseNodeStyle
                );
                browseNodeStyle.SetStyleOf(listViewItem, false, true);

                // The callback receives the owner as passed, which may be null or a control of
                // another kind.
                this._setSpecialStyle(listViewItem, owner);

                return;
            }
            else if (obj is TreeNode treeNode)
            {
                if (browseNodeStyle == null)
                    browseNodeStyle = new BrowseNodeStyle(treeNode, (Font)null, Color.Empty);

                this._nodePresentation.ModifyNodeStyle(
                    BrowseNodeWithParent.GetNode(obj), nodeStates, browseNodeStyle
                );
                browseNodeStyle.SetStyleOf(treeNode, false, true);

                this._setSpecialStyle(treeNode, owner);
                return;
            }
        }


        /// <summary>
        /// Either adds new items, or replaces existing ones.
        /// </summary>
        [CanBeNull]
        public TreeNode UpdateItems(
            [CanBeNull] TreeView treeView, [CanBeNull] TreeNode parentTreeNode,
            [NotNull, ItemNotNull] Collection<BrowseNodeWithParent> nodes, BrowseNodesFormView view,
            BrowseNodeKinds kinds, bool includeCommands,
            bool removePreviousItems,
            bool onlyAddNew,
            [NotNull] BrowseNodesToolTipStyle toolTipStyle,
                [CanBeNull, ItemNotNull] Collection<TreeNode> requestUpdateNodes, [CanBeNull, ItemNotNull] Collection<TreeNode> removedNodes, [CanBeNull, ItemNotNull] Collection<TreeNode> addedNodes,
            [NotNull] Action<BrowseNodeWithParent> updateCommands,
            out bool callAfterSelect)
        {
            // Reconciles the children of parentTreeNode, or the tree's root nodes when it is null,
            // with the viewable entries of nodes. Entries are matched to tree nodes by Tag
            // reference, new tree nodes are appended, and unmatched ones are removed unless
            // onlyAddNew is set. The return value is the first newly added tree node, or null;
            // callAfterSelect becomes true when anything was removed or a child update asked for
            // reselection.
            callAfterSelect = false;
            TreeNode foundExpandingTreeNode = null;

            if (treeView == null)
            {
                return null;
            }

            // One flag decides both BeginUpdate and EndUpdate, so the pair stays matched even if
            // the parent's expansion changes during the update; for a collapsed parent neither is
            // called.
            bool parentTreeNodeWasCollapsed = parentTreeNode != null && !parentTreeNode.IsExpanded;
            if (!parentTreeNodeWasCollapsed)
            {
                treeView.BeginUpdate();
            }

            try
            {
                TreeNodeCollection treeNodeCollection = parentTreeNode == null ? treeView.Nodes : parentTreeNode.Nodes;

                // Clearing first records every removed node and its descendants; the matching loop
                // then finds nothing, so every entry gets a new tree node.
                if (removePreviousItems)
                {
                    removedNodes?.AddRange(treeNodeCollection.GetAllAndChildNodes());
                    treeNodeCollection.Clear();
                    callAfterSelect = true;
                }

                // A snapshot of the current children: each matched node is taken out, so what
                // remains afterwards is the set to remove.
                List<TreeNode> currentTreeNodes = treeNodeCollection.Cast<TreeNode>().ToList();

                foreach (BrowseNodeWithParent nodeWithParent in nodes)
                {
                    if (!nodeWithParent.CanViewedByKinds(kinds, includeCommands, view))
                    {
                        continue;
                    }

                    // Matching uses reference equality on Tag. Because a matched node leaves the
                    // snapshot, a duplicate entry in nodes gets a second, new tree node.
                    TreeNode existingTreeNode = currentTreeNodes.Find(o => o != null && o.Tag == nodeWithParent);
                    var newOrExistingTreeNode = this.UpdateTreeNode(existingTreeNode, nodeWithParent, view, kinds, includeCommands, treeView,
                        toolTipStyle, requestUpdateNodes, removedNodes, updateCommands, out bool reSelect);
                    if (reSelect)
                        callAfterSelect = true;

                    if (newOrExistingTreeNode != null)
                    {
                        if (existingTreeNode == null)
                        {
                            newOrExistingTreeNode.ContextMenuStrip = treeView.ContextMenuStrip;

                            treeNodeCollection.Add(newOrExistingTreeNode);
                            // A node counts as added only once it is attached to a tree view,
                            // which is not the case under a parent that is itself detached.
                            if (addedNodes != null && newOrExistingTreeNode.TreeView != null)
                            {
                                addedNodes.Add(newOrExistingTreeNode);
                            }

                            if (foundExpandingTreeNode == null)
                            {
                                foundExpandingTreeNode = newOrExistingTreeNode;
                            }
                        }
                        currentTreeNodes.Remove(newOrExistingTreeNode);
                    }
                }

                // Now remove existing nodes that are present in the tree but not present in the received nodes
                if (!onlyAddNew)
                {
                    // Leftover children had no matching entry; they and their descendants are
                    // reported and removed.
                    foreach (TreeNode currentTreeNode in currentTreeNodes)
                    {
                        if (currentTreeNode != null)
                        {
                            removedNodes?.AddRange(currentTreeNode.GetNodeAndChildNodes());
                            treeNodeCollection.Remove(currentTreeNode);
                            callAfterSelect = true;
                        }
                    }
                }

                // Update node text
                this._updateTreeNodeText(parentTreeNode, null);
            }
            finally
            {
                // Matches the conditional BeginUpdate above.
                if (!parentTreeNodeWasCollapsed)
                {
                    treeView.EndUpdate();
                }
            }

            return foundExpandingTreeNode;
        }

        /// <summary>
        /// Either adds new items, or replaces existing ones.
        /// </summary>
        [CanBeNull]
        public TreeNode UpdateTreeNode(
            [CanBeNull] TreeNode treeNode, [CanBeNull] BrowseNodeWithParent newNodeWithParent,
            BrowseNodesFormView view, BrowseNodeKinds showKindsInTree, bool includeCommands,
            [CanBeNull] TreeView treeView,
            [NotNull] BrowseNodesToolTipStyle toolTipStyle,
                [CanBeNull, ItemNotNull] Collection<TreeNode> requestUpdateNodes, [CanBeNull, ItemNotNull] Collection<TreeNode> removedNodes,
            [NotNull] Action<BrowseNodeWithParent> updateCommands,
            out bool callAfterSelect)
        {
            // With no new node given, the tree node's own Tag is refreshed. A node without a type
            // gets no text or Tag change, and when no tree node was passed none is created, so the
            // method returns null and UpdateItems adds nothing.
            callAfterSelect = false;
            BrowseNodeWithParent nodeWithParent = newNodeWithParent;
            if (nodeWithParent == null && treeNode != null)
            {
                nodeWithParent = treeNode.Tag as BrowseNodeWithParent;
            }

            // Update or create
            if (nodeWithParent != null)
            {
                bool updateText = false;

                // Looking the type up also registers a description for it, which column generation
                // and UpdateListViewItem later read.
                Type nodeType = nodeWithParent.GetNodeType();
                if (nodeType != null)
                {
                    //------- Update TypeDesc
                    this.FindTypeDescriptionWithAutoUpdate(nodeType);

                    // --------- Update text
                    nodeWithParent.TreeNodeText = nodeWithParent.Format(this._browseNodesTexts, this._nodePresentation, false, view);

                    if (treeNode == null)
                    {
                        // New tree nodes carry the node in Tag; that reference is what UpdateItems
                        // matches against later.
                        treeNode = new TreeNodeWithProperties(nodeWithParent.TreeNodeText) {Tag = nodeWithParent};
                    }
                    else if ((treeNode.Tag == null) || (treeNode.Tag != nodeWithParent))
                    {
                        // Text is reassigned here only when the Tag changes; for the same node the
                        // text refresh comes from the _updateTreeNodeText callback below.
                        treeNode.Tag = nodeWithParent;
                        treeNode.Text = nodeWithParent.TreeNodeText;
                    }

                    updateText = true;
                }

                if (treeNode != null)
                {
                    // -------- Expand - remove nodes
                    if (!nodeWithParent.AnyCanViewedByKinds(showKindsInTree, includeCommands, view)
                        && treeNode.Nodes.Count != 0)
                    {
                        // Children are cleared when none can be shown any more, except for a lone
                        // untagged child: that is the placeholder added below, which is created
                        // from text only and so has no Tag.
                        TreeNode firstExistingNode = treeNode.Nodes[0];
                        if (treeNode.Nodes.Count > 1 || firstExistingNode.Tag != null)
                        {
                            if (removedNodes != null && treeNode.TreeView != null)
                            {
                                removedNodes.AddRange(treeNode.Nodes.GetAllAndChildNodes());
                            }
                            treeNode.Nodes.Clear();
                            callAfterSelect = true;
                        }
                    }

                    // Non-temporary branch nodes without children are checked for a placeholder.
                    // nekaManipuluj is true when the node can still be browsed for these kinds and
                    // has not been updated. If it is false and commands are shown, commands are
                    // refreshed through the callback and any viewable child, commands included,
                    // makes it true again.
                    if (!nodeWithParent.IsTemporary && (treeNode.Nodes.Count == 0)
                        && ((nodeWithParent.Kinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch))
                    {
                        // Can the node still be browsed, and is it not updated yet?
                        bool nekaManipuluj = !nodeWithParent.CannotBeBrowsed.IsTrue(showKindsInTree) && !nodeWithParent.IsUpdated(showKindsInTree);

                        // The node is updated, however, its commands may not be updated
                        if ((nekaManipuluj == false) && includeCommands)
                        {
                            updateCommands(nodeWithParent);
                            nekaManipuluj = nodeWithParent.AnyCanViewedByKinds(showKindsInTree, true, view);
                        }

                        // Add a placeholder child so that the node can be expanded
                        if (nekaManipuluj)
                        {
                            // The placeholder child uses the not-yet-browsed text, so the tree
                            // shows an expand button; an expanded node is collapsed so it shows
                            // only that button.
                            treeNode.Nodes.Add(this._treeNodeNotBrowseYetTextFormat);
                            if (treeNode.IsExpanded)
                            {
                                treeNode.Collapse();
                            }
                        }
                    }

                    if (updateText)
                    {
                        // Update node text
                        this._updateTreeNodeText(treeNode, nodeWithParent);
                    }

                    // -------- Ensure to browse node
                    if (requestUpdateNodes != null && treeNode.IsExpanded && !nodeWithParent.IsUpdated(showKindsInTree))
                    {
                        // Expanded nodes whose content is not yet updated are queued, so the
                        // caller can browse them.
                        requestUpdateNodes.Add(treeNode);
                    }
                }
            }

            // Update image and tooltip
            this.UpdateTreeNodeImage(treeNode, view, treeView, toolTipStyle);

            return treeNode;
        }

        /// <summary>
        /// Gets base image key for a browse node.
        /// </summary>
        [NotNull]
        public string GetNodeImageBaseKey([CanBeNull] BrowseNodeWithParent nodeWithParent, BrowseNodesFormView view)
        {
            // No node - use icon collection
            if (nodeWithParent == null)
            {
                // Icon GUIDs are computed once and cached on the node in ImageGuids. Node GUIDs
                // take priority; null entries are filled from the type's GUIDs at the same index,
                // and positions beyond both become empty. Example: node [A, null, null] with type
                // [T0, T1] gives length 3 and [A, T1, empty]. The key is these GUIDs joined with
                // "&", and images for the view are created if missing.
                return Guid.Empty.ToString();
            }

            if (nodeWithParent.ImageGuids == null)
            {
                Guid[] guidArray = null;
                if (nodeWithParent.Node != null)
                {
                    var nodeIconGuidArray = this._nodePresentation.GetNodeIconGuids(nodeWithParent.Node, nodeWithParent.IsManuallyAdded)
                        .ToArray();
                    if (nodeIconGuidArray.Any())
                    {
                        // The type's GUIDs are fetched only when some node entry is null.
                        bool anyEmptyGuid = nodeIconGuidArray.Any(nodeImageGuid => nodeImageGuid == null);
                        Guid[] typeIconGuidArray = Array.Empty<Guid>();
                        if (anyEmptyGuid)
                        {
                            Type nodeType = nodeWithParent.GetNodeType();
                            if (nodeType != null)
                            {
                                typeIconGuidArray = this._nodePresentation.GetTypeIconGuids(nodeType).ToArray();
                            }
                        }

                        int arrayLength = Math.Max(nodeIconGuidArray.Length, typeIconGuidArray.Length);
                        guidArray = new Guid[arrayLength];
                        for (int index = 0; index < arrayLength; index++)
                        {
                            if (index < nodeIconGuidArray.Length && nodeIconGuidArray[index] != null)
                            {
                                guidArray[index] = nodeIconGuidArray[index] ?? Guid.Empty;
                            }
                            else if (index < typeIconGuidArray.Length)
                            {
                                guidArray[index] = typeIconGuidArray[index];
                            }
                            else
                            {
                                guidArray[index] = Guid.Empty;
                            }
                        }
                    }
                }

                // Without node GUIDs or without a node, the type's GUIDs are used, or a single
                // empty GUID when there is no type. An empty result makes GetBaseImageKey return
                // the empty-GUID key and AddImagesToImageList return at once.
                if (guidArray == null)
                {
                    Type nodeType = nodeWithParent.GetNodeType();
                    guidArray = nodeType == null
                        ? new[] {Guid.Empty}
                        : this._nodePresentation.GetTypeIconGuids(nodeType).ToArray();
                }

                nodeWithParent.ImageGuids = guidArray;
            }

            var baseImageKey = GetBaseImageKey(nodeWithParent.ImageGuids);
            // Image creation follows key computation; AddImagesToImageList returns without work
            // when any image under this base key exists already.
            this.AddImagesToImageList(nodeWithParent.ImageGuids, view);

            return baseImageKey;
        }

        /// <summary>
        /// Gets base image key for a browse node.
        /// </summary>
        [NotNull]
        private string GetTypeImageBaseKey([CanBeNull] Type type, BrowseNodesFormView view)
        {
            // The same key building as for nodes, from the type's GUIDs only and without caching
            // on any object.
            Guid[] guidArray = type != null
                ? this._nodePresentation.GetTypeIconGuids(type).ToArray()
                : new[] {Guid.Empty};

            var baseImageKey = GetBaseImageKey(guidArray);
            this.AddImagesToImageList(guidArray, view);

            return baseImageKey;
        }

        public static Guid ResetNodeImageGuid([CanBeNull] BrowseNodeWithParent nodeWithParent)
        {
            // No node - do not do anything
            if (nodeWithParent is null)
            {
                // Clearing ImageGuids makes the next GetNodeImageBaseKey recompute them; the
                // images already in the lists are kept. The return value is Guid.Empty in both
                // cases.
                return Guid.Empty;
            }

            nodeWithParent.ImageGuids = null;
            return Guid.Empty;
        }

        public void RemoveUnusedImages([NotNull] List<Guid> imageGuidToRemove)
        {
        }

        [LocalizationRequired(false)] // Key is not a subject to localization
        [CanBeNull]
        public string GetManuallyAddedTypeImageKey([CanBeNull] Type type, BrowseNodesFormView view)
        {
            // The state holds only ManuallyAdded, without the view flag that GetNodeState adds.
            return this.FindKeyImage(this.GetTypeImageBaseKey(type, view), BrowseIconStates.ManuallyAdded, view);
        }

        /// <summary>
        /// Gets image key for a node.
        /// </summary>
        [LocalizationRequired(false)] // Key is not a subject to localization
        [CanBeNull]
        public string GetNodeImageKey([NotNull] BrowseNodeWithParent nodeWithParent, BrowseNodesFormView view)
        {
            // No tree expansion flag is added, so keys that need Expanded, Collapsed or
            // NonExpandable match only through the fallbacks that drop those flags.
            BrowseIconStates nodeState = this.GetNodeState(nodeWithParent, view);
            return this.FindKeyImage(this.GetNodeImageBaseKey(nodeWithParent, view), nodeState, view);
        }

        public void UpdateTreeNodeImage(
            [CanBeNull] TreeNode treeNode,
            BrowseNodesFormView view, [CanBeNull] TreeView treeView,
            [NotNull] BrowseNodesToolTipStyle toolTipStyle)
        {
            if (treeNode == null) return;

            BrowseNodeWithParent nodeWithParent = treeNode.Tag as BrowseNodeWithParent;
            BrowseIconStates nodeState = this.GetNodeState(nodeWithParent, view);
            // The placeholder child counts as a child here, so a not yet browsed branch gets the
            // Collapsed image.
            if (treeNode.IsExpanded)
            {
                nodeState |= BrowseIconStates.Expanded;
            }
            else if (treeNode.Nodes.Count > 0)
            {
                nodeState |= BrowseIconStates.Collapsed;
            }
            else
            {
                nodeState |= BrowseIconStates.NonExpandable;
            }

            var imageKey = this.FindKeyImage(this.GetNodeImageBaseKey(nodeWithParent, view), nodeState, view);
            // The same key for both properties keeps the icon unchanged when the node is selected.
            treeNode.ImageKey = imageKey;
            treeNode.SelectedImageKey = imageKey;

            treeNode.ToolTipText = this.GetNodeToolTip(nodeWithParent, false, toolTipStyle, view);
            this.UpdateNodeStyle(treeNode, nodeState, treeView);
        }

        [CanBeNull]
        public ListViewItem UpdateListViewItem(
            [CanBeNull] ListViewItem listViewItem, [CanBeNull] BrowseNodeWithParent nodeWithParent,
            [NotNull, ItemNotNull] ListView.ColumnHeaderCollection columns, BrowseNodesFormView view,
            [CanBeNull] ListView listView,
            bool showNodePathInToolTip, [NotNull] BrowseNodesToolTipStyle toolTipStyle)
        {
            // Walks the columns, counting only those whose Name parses as a GUID; other columns
            // are skipped and do not advance columnIndex. Column 0 becomes the item text and later
            // columns become sub-items, replaced in place or appended. A column neither a
            // display-name column nor listed in the type's Columns gets null text, so positions
            // stay aligned. Image, tooltip and style are set afterwards.
            string imageKey = null;
            if (nodeWithParent != null)
            {
                Type nodeType = nodeWithParent.GetNodeType();
                // -------- Update or create
                if (nodeType != null)
                {
                    BrowseTypeDescription typeDescription = this.FindTypeDescriptionWithoutAutoUpdate(nodeType);
                    int columnIndex = 0;
                    foreach (ColumnHeader columnHeader in columns)
                    {
                        var columnGuid = Guid.Empty;
                        try
                        {
                            // The Guid constructor throws on text of the wrong form; both
                            // exceptions leave the empty GUID, which makes the column skipped
                            // below.
                            if (columnHeader.Name != null)
                            {
                                columnGuid = new Guid(columnHeader.Name);
                            }
                        }
                        catch (FormatException)
                        {
                            columnGuid = Guid.Empty;
                        }
                        catch (OverflowException)
                        {
                            columnGuid = Guid.Empty;
                        }

                        if (columnGuid != Guid.Empty)
                        {
                            bool isDisplayName = this.IsDisplayNameGuid(columnGuid);

                            // Determine whether to include this column or not
                            bool includeColumn = isDisplayName;
                            // Only the type's Columns list is consulted here, not ChildColumns,
                            // and a type without a description includes only display-name columns.
                            if (!includeColumn && typeDescription != null &&
                                typeDescription.Columns.Any(guid => guid == columnGuid))
                            {
                                includeColumn = true;
                            }

                            string subItemText = null;
                            bool isNonStandardColumn = false;
                            bool showParentNodePath = false;
                            if (includeColumn)
                            {
                                var columnParameters = columnHeader.Tag as BrowseColumnParameters;
                                if (columnParameters != null)
                                    showParentNodePath = columnParameters.ShowParentNodePath;

                                if (isDisplayName)
                                {
                                    subItemText = nodeWithParent.Format(this._browseNodesTexts, this._nodePresentation, showParentNodePath,
                                        view);
                                }
                                else
                                {
                                    isNonStandardColumn = true;
                                }
                            }

                            // Column 0 needs its text at once for the item, so non-standard
                            // content is fetched through GetContent; later non-standard columns
                            // get a BrowseListViewSubItem built from this object, the node, the
                            // column GUID and the path flag.
                            if (columnIndex == 0)
                            {
                                if (isNonStandardColumn)
                                {
                                    subItemText = this.GetContent(nodeWithParent, columnGuid, showParentNodePath);
                                }

                                // The item is created only at column 0, so when no column has a
                                // GUID name and no item was passed, the method returns null.
                                if (listViewItem == null)
                                {
                                    listViewItem = new ListViewItemWithProperties(subItemText) {Tag = nodeWithParent};
                                }
                                else
                                {
                                    listViewItem.Text = subItemText;
                                    listViewItem.Tag = nodeWithParent;
                                }
                            }
                            else if (listViewItem != null)
                            {
                                if (isNonStandardColumn)
                                {
                                    if (columnIndex < listViewItem.SubItems.Count)
                                    {
                                        listViewItem.SubItems[columnIndex] = new BrowseListViewSubItem(this, nodeWithParent, columnGuid,
                                            showParentNodePath);
                                    }
                                    else
                                    {
                                        listViewItem.SubItems.Add(new BrowseListViewSubItem(this, nodeWithParent, columnGuid,
                                            showParentNodePath));
                                    }
                                }
                                else
                                {
                                    if (columnIndex < listViewItem.SubItems.Count)
                                    {
                                        listViewItem.SubItems[columnIndex] = new ListViewItem.ListViewSubItem {Text = subItemText};
                                    }
                                    else
                                    {
                                        listViewItem.SubItems.Add(subItemText);
                                    }
                                }
                            }

                            columnIndex++;
                        }
                    }

                    // State and image key are computed only for nodes with a type; otherwise
                    // imageKey stays null and an existing item loses its image below.
                    var state = this.GetNodeState(nodeWithParent, view);
                    imageKey = this.FindKeyImage(this.GetNodeImageBaseKey(nodeWithParent, view), state, view);

                    this.UpdateNodeStyle(listViewItem, state, listView);
                }
            }

            if (listViewItem != null)
            {
                listViewItem.ImageKey = imageKey;
                listViewItem.ToolTipText = this.GetNodeToolTip(nodeWithParent, showNodePathInToolTip, toolTipStyle, view);
            }

            return listViewItem;
        }

        [CanBeNull]
        [LocalizationRequired(true)]
        public string GetContent([NotNull] BrowseNodeWithParent nodeWithParent, Guid columnGuid, bool showParentNodePath)
        {
            // Prefixes the parent's formatted path, produced with view None, when the flag is set
            // and a parent exists. Content is an empty string without a node and whatever the
            // presentation returns otherwise. Without a prefix the content is returned as is,
            // which may be null; with a null content the prefix alone is returned; otherwise
            // prefix "A/" and content "x" give "A/x".
            string text = null;
         
            // Append parent path if sub item depends on not actual parent
            if (showParentNodePath && nodeWithParent.Parent != null)
            {
                text = nodeWithParent.Parent.Format(_browseNodesTexts, this._nodePresentation, true, BrowseNodesFormView.None);
            }

            string content = "";

            // Append node text if node exists
            if (nodeWithParent.Node != null)
            {
                content = this._nodePresentation.GetContent(nodeWithParent.Node, columnGuid);
            }

            // Concatenate
            if (text == null)
            {
                text = content;
            }
            else if (content != null)
            {
                text = text + content;
            }
            
            return text;
        }

        public void UpdateListViewItemsImage([CanBeNull] ListView listView, [CanBeNull] BrowseNodeWithParent nodeWithParent,
            bool showNodePathInToolTip, [NotNull] BrowseNodesToolTipStyle toolTipStyle, BrowseNodesFormView view)
        {
            // Only image, tooltip and style are refreshed, on every item whose Tag is this node by
            // reference; text and sub-items stay as they are.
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
                if (listViewItem != null && listViewItem.Tag == nodeWithParent)
                {
                    BrowseIconStates nodeState = this.GetNodeState(nodeWithParent, view);
                    listViewItem.ImageKey = this.FindKeyImage(this.GetNodeImageBaseKey(nodeWithParent, view), nodeState, view);
                    listViewItem.ToolTipText = this.GetNodeToolTip(nodeWithParent, showNodePathInToolTip, toolTipStyle, view);
                    this.UpdateNodeStyle(listViewItem, nodeState, listView);
                }
            }
        }

        [CanBeNull]
        private static string GetValueInColumn([CanBeNull] ListViewItem listViewItem, int columnIndex)
        {
            // The value serves only to detect changes in the sorted column; -1, when there is no
            // sorter, and indexes past the sub-items give null, so no change is detected.
            if (listViewItem == null)
            {
                return null;
            }

            if (columnIndex == 0)
            {
                return listViewItem.Text;
            }

            if (columnIndex > 0 && columnIndex < listViewItem.SubItems.Count &&
                listViewItem.SubItems[columnIndex] != null)
            {
                return listViewItem.SubItems[columnIndex].ToString();
            }

            return null;
        }

        [CanBeNull]
        private ListViewItem InternalUpdateItems([NotNull] ListView listView, [CanBeNull] BrowseNodeWithParent parentNode,
            [CanBeNull, ItemNotNull] Collection<BrowseNodeWithParent> nodes, BrowseNodesFormView view,
            BrowseNodeKinds kinds, bool includeCommands, bool removePreviousItems,
                bool removeAllColumns,
            bool onlyAddNew,
            bool showNodePathInToolTip,
            [NotNull] BrowseNodesToolTipStyle toolTipStyle,
            [CanBeNull, ItemNotNull] Collection<ListViewItem> removedItems,
            [CanBeNull, ItemNotNull] Collection<ListViewItem> addedItems,
            out bool anyAddedOrRemoved)
        {
            // Order: clear or prune items, generate columns, update or create items, add all new
            // items at once, remove leftovers, resize the last column, sort when needed and scroll
            // to the focused item. Columns come before items because UpdateListViewItem fills
            // sub-items from the current column headers.
            ListViewItem firstNewItem = null;

            // For a cache-root parent the nodes are ignored, so no columns come from them and no
            // items are added, updated or removed in the loop below.
            if (parentNode != null && parentNode.IsCacheRoot)
                nodes = null;
            int itemCount = listView.Items.Count;

            // Remove non-relevant
            if (removePreviousItems)
            {
                if (removedItems != null)
                    removedItems.AddRange(listView.Items.Cast<ListViewItem>());
                listView.Items.Clear();
            }
            else
            {
                // Without a full clear, items whose Tag is not a browse node are removed; these
                // are not reported in removedItems.
                ClearItemsWithBadTag(listView);
            }
            // True here only when the pruning step above changed the item count.
            anyAddedOrRemoved = !(itemCount == listView.Items.Count);

            int sortedColumnIndex;
            this.GenerateColumns(listView, parentNode, nodes, view, removeAllColumns, out sortedColumnIndex);

            // Becomes true when an update changes an existing item's text in the sorted column;
            // once true, old values are no longer read.
            bool needSort = false;

            // Add or update relevant
            if (nodes != null)
            {
                List<ListViewItem> currentListViewItems = listView.Items.Cast<ListViewItem>().ToList();
                var newListViewItems = new List<ListViewItem>();
                foreach (BrowseNodeWithParent nodeWithParent in nodes)
                {
                    // The Selected view filters by kind overlap and CanViewedInSelected and
                    // ignores includeCommands; other views use CanViewedByKinds.
                    if (view == BrowseNodesFormView.Selected)
                    {
                        if ((nodeWithParent.Kinds & kinds) == BrowseNodeKinds.None) continue;
                        if (!nodeWithParent.CanViewedInSelected) continue;
                    }
                    else
                    {
                        if (!nodeWithParent.CanViewedByKinds(kinds, includeCommands, view))
                        {
                            continue;
                        }
                    }

                    // Reference match on Tag; a matched item leaves the leftover list, so a
                    // duplicate entry gets a new item.
                    ListViewItem existingListViewItem = currentListViewItems.Find(o => o != null && o.Tag == nodeWithParent);

                    string oldSortKeyString = null;
                    if (!needSort)
                    {
                        oldSortKeyString = GetValueInColumn(existingListViewItem, sortedColumnIndex);
                    }

                    var newOrExistingListViewItem = this.UpdateListViewItem(existingListViewItem, nodeWithParent, listView.Columns, view,
                        listView,
                        showNodePathInToolTip, toolTipStyle);
                    if (newOrExistingListViewItem != null)
                    {
                        if (existingListViewItem == null)
                        {
                            newListViewItems.Add(newOrExistingListViewItem);
                            if (firstNewItem == null)
                            {
                                firstNewItem = newOrExistingListViewItem;
                            }

                            needSort = false;
                            anyAddedOrRemoved = true;
                        }
                        else
                        {
                            // What stays in currentListViewItems after the loop is removed below
                            // unless onlyAddNew is set.
                            currentListViewItems.Remove(existingListViewItem);
                            if (!needSort)
                            {
                                needSort |= !string.Equals(oldSortKeyString, GetValueInColumn(existingListViewItem, sortedColumnIndex));
                            }
                        }
                    }
                    else
                    {
                        // UpdateListViewItem returns null only when no item existed and none was
                        // made, so both values compare as null here.
                        if (!needSort)
                        {
                            needSort |= !string.Equals(oldSortKeyString, GetValueInColumn(existingListViewItem, sortedColumnIndex));
                        }
                    }
                }

                if (newListViewItems.Any())
                {
                    // A single AddRange for all new items instead of one insert per item.
                    listView.Items.AddRange(newListViewItems.ToArray());
                    if (addedItems != null)
                        addedItems.AddRange(newListViewItems);
                }

                // Now remove existing nodes that are present in the list but not present in the received nodes
                if (!onlyAddNew)
                {
                    foreach (ListViewItem currentListViewItem in currentListViewItems)
                    {
                        if (currentListViewItem != null)
                        {
                            if (removedItems != null)
                                removedItems.Add(currentListViewItem);
                            listView.Items.Remove(currentListViewItem);
                            anyAddedOrRemoved = true;
                        }
                    }
                }
            }

            // Adjust column width
            listView.AutoResizeLastColumn();

            // Sort if final item is not in proper place
            if (needSort)
            {
                // Re-sorting is limited to updates where an existing item's sort value changed.
                listView.Sort();
            }

            // Make sure the focused item is visible
            if (listView.FocusedItem != null)
                listView.EnsureVisible(listView.FocusedItem.Index);

            return firstNewItem;
        }

        private void GetImageLists(BrowseNodesFormView view, [CanBeNull] out ImageList largeImageList,
            [CanBeNull] out ImageList smallImageList)
        {
            // Note the order: the large list is returned first, the small list second.
            this.GetImageLists(view, out largeImageList, out smallImageList, out _, out _);
        }

        private void GetImageLists(BrowseNodesFormView view,
            [CanBeNull] out ImageList largeImageList, [CanBeNull] out ImageList smallImageList,
            [CanBeNull] out Rectangle[] largeIconLayout, [CanBeNull] out Rectangle[] smallIconLayout)
        {
            // Tree and ToolsMenu have only a small list, List and Selected have both sizes, and
            // any other view gets none, so key lookups return null and no images are built for it.
            // The legend lists are never returned here.
            switch (view)
            {
                case BrowseNodesFormView.Tree:
                    largeImageList = null;
                    smallImageList = this._treeImageList;
                    largeIconLayout = null;
                    smallIconLayout = this._treeIconLayout;
                    break;

                case BrowseNodesFormView.List:
                    largeImageList = this._listLargeImageList;
                    smallImageList = this._listSmallImageList;
                    largeIconLayout = this._listLargeIconLayout;
                    smallIconLayout = this._listSmallIconLayout;
                    break;

                case BrowseNodesFormView.Selected:
                    largeImageList = this._selectedLargeImageList;
                    smallImageList = this._selectedSmallImageList;
                    largeIconLayout = this._selectedLargeIconLayout;
                    smallIconLayout = this._selectedSmallIconLayout;
                    break;

                case BrowseNodesFormView.ToolsMenu:
                    largeImageList = null;
                    smallImageList = this._stripImageList;
                    largeIconLayout = null;
                    smallIconLayout = this._stripIconLayout;
                    break;

                default:
                    largeImageList = null;
                    smallImageList = null;
                    largeIconLayout = null;
                    smallIconLayout = null;
                    break;
            }
        }

        private void InitializeIcon(BrowseNodesFormIcon iconId,
            [NotNull, LocalizationRequired(false)] string imageName, Color resourceTransparentColor)
        {
            // A presentation icon takes priority; otherwise built-in resources exist only for
            // NoneImage, AddedNode, ErrorNode and ErrorNoNode, and the other ids add nothing. A
            // found icon is added under its bare name to all eight image lists, each drawn with
            // its own layout.
            BrowseIcon icon = this._browsePresentation.GetIcon(iconId);

            // If the icon is not supplied, set it to its local version
            if (icon == null)
            {
                // Prepare image
                Bitmap image16 = null;
                Bitmap image32 = null;
                switch (iconId)
                {
                    case BrowseNodesFormIcon.Title:
                        break;
                    case BrowseNodesFormIcon.NoneImage:
                        image16 = BrowsingResource.NoneImage16Image;
                        image32 = BrowsingResource.NoneImage32Image;
                        break;
                    case BrowseNodesFormIcon.AddedNode:
                        image16 = BrowsingResource.AddedNode16Image;
                        image32 = BrowsingResource.AddedNode32Image;
                        break;
                    case BrowseNodesFormIcon.ErrorNode:
                        image16 = BrowsingResource.ErrorNode16Image;
                        image32 = BrowsingResource.ErrorNode32Image;
                        break;
                    case BrowseNodesFormIcon.ErrorNoNode:
                        image16 = BrowsingResource.ErrorNoNode16Image;
                        image32 = BrowsingResource.ErrorNoNode32Image;
                        break;
                    case BrowseNodesFormIcon.BrowsedNode:
                        break;
                    case BrowseNodesFormIcon.SelectableNode:
                        break;
                    case BrowseNodesFormIcon.NoSelectableNode:
                        break;
                    default:
                        break;
                }

                // Both resource sizes go into one icon when present, otherwise the single-size
                // constructor is used.
                if (image16 != null && image32 != null)
                {
                    icon = new BrowseIcon(image16, image32, resourceTransparentColor);
                }
                else if (image16 != null)
                {
                    icon = new BrowseIcon(image16, resourceTransparentColor);
                }
                else if (image32 != null)
                {
                    icon = new BrowseIcon(image32, resourceTransparentColor);
                }
            }

            if (icon == null) return;

            BrowseIcon[] icons = {icon};
            AddImage(this._treeImageList, imageName, this._treeIconLayout, icons);
            AddImage(this._listSmallImageList, imageName, this._listSmallIconLayout, icons);
            AddImage(this._listLargeImageList, imageName, this._listLargeIconLayout, icons);
            AddImage(this._selectedSmallImageList, imageName, this._selectedSmallIconLayout, icons);
            AddImage(this._selectedLargeImageList, imageName, this._selectedLargeIconLayout, icons);
            AddImage(this._stripImageList, imageName, this._stripIconLayout, icons);
            AddImage(this._legendLargeImageList, imageName, this._legendLargeIconLayout, icons);
            AddImage(this._legendSmallImageList, imageName, this._legendSmallIconLayout, icons);
        }

        private void ReInitialize(out bool treeViewImageSizeChanged)
        {
            // Order matters: layouts are read first, the tree size change is measured before
            // ClearImageList resizes the list, the key cache is cleared because the images it
            // named are gone, and the null-type description is created last, so its default images
            // land in the freshly cleared lists.
            this._typeDescriptions.Clear();

            // ------- Get configuration items
            this._treeIconLayout = this._browsePresentation.GetIconLayout(BrowseNodesFormView.Tree, BrowseImageSize.Small).ToArray();
            // An empty layout from the presentation falls back to one rectangle at the origin, 16
            // by 16 for small icons and 32 by 32 for large ones.
            if (!this._treeIconLayout.Any())
            {
                this._treeIconLayout = new[] {new Rectangle(0, 0, 16, 16)};
            }

            this._listLargeIconLayout = this._browsePresentation.GetIconLayout(BrowseNodesFormView.List, BrowseImageSize.Large).ToArray();
            if (!this._listLargeIconLayout.Any())
            {
                this._listLargeIconLayout = new[] {new Rectangle(0, 0, 32, 32)};
            }

            this._listSmallIconLayout = this._browsePresentation.GetIconLayout(BrowseNodesFormView.List, BrowseImageSize.Small)
                .ToArray();
            if (!this._listSmallIconLayout.Any())
            {
                this._listSmallIconLayout = new[] {new Rectangle(0, 0, 16, 16)};
            }

            this._selectedLargeIconLayout = this._browsePresentation.GetIconLayout(BrowseNodesFormView.Selected, BrowseImageSize.Large)
                .ToArray();
            if (!this._selectedLargeIconLayout.Any())
            {
                this._selectedLargeIconLayout = new[] {new Rectangle(0, 0, 32, 32)};
            }

            this._selectedSmallIconLayout = this._browsePresentation.GetIconLayout(BrowseNodesFormView.Selected, BrowseImageSize.Small)
                .ToArray();
            if (!this._selectedSmallIconLayout.Any())
            {
                this._selectedSmallIconLayout = new[] {new Rectangle(0, 0, 16, 16)};
            }

            this._stripIconLayout = this._browsePresentation.GetIconLayout(BrowseNodesFormView.ToolsMenu, BrowseImageSize.Small).ToArray();
            if (!this._stripIconLayout.Any())
            {
                this._stripIconLayout = new[] {new Rectangle(0, 0, 16, 16)};
            }

            this._legendLargeIconLayout = this._browsePresentation.GetIconLayout(BrowseNodesFormView.LegendPane, BrowseImageSize.Large).ToArray();
            if (!this._legendLargeIconLayout.Any())
            {
                this._legendLargeIconLayout = new[] {new Rectangle(0, 0, 32, 32)};
            }

            this._legendSmallIconLayout = this._browsePresentation.GetIconLayout(BrowseNodesFormView.LegendPane, BrowseImageSize.Small).ToArray();
            if (!this._legendSmallIconLayout.Any())
            {
                this._legendSmallIconLayout = new[] {new Rectangle(0, 0, 16, 16)};
            }

            // --------- Generate tree node icons - they are generated from the real ones, for separation purposes

            // Get new image size
            Size treeNodeImageSize = GetRectanglesArea(this._treeIconLayout);
            // The new size is the bounding box of the layout from the origin: rectangles
            // (0,0,16,16) and (8,8,16,16) give 24 by 24. The comparison must precede
            // ClearImageList, which sets the new size.
            treeViewImageSizeChanged = !this._treeImageList.ImageSize.Equals(treeNodeImageSize);

            // Prepare images
            ClearImageList(this._treeImageList, this._treeIconLayout);
            ClearImageList(this._listLargeImageList, this._listLargeIconLayout);
            ClearImageList(this._listSmallImageList, this._listSmallIconLayout);
            ClearImageList(this._selectedLargeImageList, this._selectedLargeIconLayout);
            ClearImageList(this._selectedSmallImageList, this._selectedSmallIconLayout);
            ClearImageList(this._stripImageList, this._stripIconLayout);
            ClearImageList(this._legendLargeImageList, this._legendLargeIconLayout);
            ClearImageList(this._legendSmallImageList, this._legendSmallIconLayout);

            this._imageKeyCache.Clear();

            this._gatheredIconGuids.Clear();
            this._iconGuidInformations.Clear();
            this.IconGuidInformationsChanged = true;

            // The add-new-node image exists only in the strip list and is drawn from a built-in
            // resource with magenta as the transparent color.
            AddImage(this._stripImageList, AddNewNodeIconName, this._stripIconLayout, new[] {new BrowseIcon(BrowsingResource.Add16, Color.Magenta)});

            // Every enum value is visited; Title and any value not listed get no image. NoneImage
            // uses white as the resource transparent color, the rest magenta.
            foreach (var iconId in (BrowseNodesFormIcon[]) Enum.GetValues(typeof(BrowseNodesFormIcon)))
            {
                switch (iconId)
                {
                    case BrowseNodesFormIcon.NoneImage:
                        this.InitializeIcon(BrowseNodesFormIcon.NoneImage, NoneIconName, Color.White);
                        break;

                    case BrowseNodesFormIcon.AddedNode:
                        this.InitializeIcon(BrowseNodesFormIcon.AddedNode, AddedNodeIconName, Color.Magenta);
                        break;

                    case BrowseNodesFormIcon.BrowsedNode:
                        this.InitializeIcon(BrowseNodesFormIcon.BrowsedNode, BrowsedNodeIconName, Color.Magenta);
                        break;

                    case BrowseNodesFormIcon.ErrorNode:
                        this.InitializeIcon(BrowseNodesFormIcon.ErrorNode, ErrorNodeIconName, Color.Magenta);
                        break;

                    case BrowseNodesFormIcon.ErrorNoNode:
                        this.InitializeIcon(BrowseNodesFormIcon.ErrorNoNode, ErrorNoNodeIconName, Color.Magenta);
                        break;

                    case BrowseNodesFormIcon.NoSelectableNode:
                        this.InitializeIcon(BrowseNodesFormIcon.NoSelectableNode, NoSelectableNodeIconName, Color.Magenta);
                        break;

                    case BrowseNodesFormIcon.SelectableNode:
                        this.InitializeIcon(BrowseNodesFormIcon.SelectableNode, SelectableNodeIconName, Color.Magenta);
                        break;

                    case BrowseNodesFormIcon.Title:
                        break;
                }
            }

            // Text for the placeholder child that UpdateTreeNode adds to branches not yet browsed.
            this._treeNodeNotBrowseYetTextFormat = BrowseNodesControl.GetMessage(this._browsePresentation, BrowseNodesTextId.TreeNodeNotBrowseYetTextFormat, null);

            // Retrieve parameters of name columns
            this._columnsParameters.Clear();
            // The default presentation supplies the parameters when this one returns none. They
            // are stored under a GUID generated for this instance, which names the display-name
            // column and is recognized by IsDisplayNameGuid; View is set on the returned object.
            var displayNameColumnParameters = this._browsePresentation.GetDisplayNameColumnParameters(BrowseNodesFormViews.List) ??
                                              DefaultBrowsePresentation.Instance.GetDisplayNameColumnParameters(BrowseNodesFormViews.List);
            if (displayNameColumnParameters != null)
            {
                displayNameColumnParameters.View = BrowseNodesFormView.List;
                this._columnsParameters.Add(this._nodesListViewDisplayNameGuid, displayNameColumnParameters);
            }

            displayNameColumnParameters = this._browsePresentation.GetDisplayNameColumnParameters(BrowseNodesFormViews.Selected) ??
                                          DefaultBrowsePresentation.Instance.GetDisplayNameColumnParameters(BrowseNodesFormViews.Selected);
            if (displayNameColumnParameters != null)
            {
                displayNameColumnParameters.View = BrowseNodesFormView.Selected;
                this._columnsParameters.Add(this._selectedNodesListViewDisplayNameGuid, displayNameColumnParameters);
            }

            // Re-creates the null-type description, which via AddDescription puts the default
            // icons into the emptied image lists.
            this.FindTypeDescriptionWithAutoUpdate(null);
        }

        private static void ClearImageList([NotNull] ImageList imageList, [NotNull] IEnumerable<Rectangle> iconLayout)
        {
            // The images are removed before ImageSize is set to the layout's bounding size.
            imageList.Images.Clear();
            imageList.ImageSize = GetRectanglesArea(iconLayout);
        }

        private static Size GetRectanglesArea([NotNull] IEnumerable<Rectangle> rectangles)
        {
            // Starts at zero, so layouts only grow the size to their furthest right and bottom
            // edges; an empty layout gives 0 by 0, which ReInitialize never passes.
            int width = 0;
            int height = 0;
            foreach (var rectangle in rectangles)
            {
                width = Math.Max(width, rectangle.Right);
                height = Math.Max(height, rectangle.Bottom);
            }
            return new Size(width, height);
        }

        private void AddDescription([NotNull] BrowseTypeDescription desc)
        {
            // Only the null-type description triggers the default images; descriptions of real
            // types add nothing to the image lists.
            this._typeDescriptions.Add(desc);

            // Should the images be added, if none added
            if ((object) desc.ThisType == null)
            {
                this.AddDefaultImagesToImageList();
            }
        }

        /// <summary>
        /// Copies default images to image lists, if no default images were already added.
        /// </summary>
        private void AddDefaultImagesToImageList()
        {
            // Each default state icon is keyed by the empty-GUID base plus its states, the bare
            // base for None, and rendered at each list's own size and transparent color. Keys
            // already present are skipped, so repeated calls do not add duplicates.
            var stateIcons = this._browsePresentation.GetDefaultIcons();
            var baseImageKey = Guid.Empty.ToString();
            foreach (BrowseStateIcon stateIcon in stateIcons)
            {
                var key = GetImageKey(baseImageKey, stateIcon.States);
                foreach (ImageList imageList in new[]
                {
                    this._treeImageList,
                    this._listLargeImageList,
                    this._listSmallImageList,
                    this._selectedLargeImageList,
                    this._selectedSmallImageList,
                    this._stripImageList,
                    this._legendLargeImageList,
                    this._legendSmallImageList
                })
                {
                    if (!imageList.Images.ContainsKey(key))
                    {
                        imageList.Images.Add(key, stateIcon.GetImage(imageList.TransparentColor, imageList.ImageSize));
                    }
                }
            }
        }

        private void AddImagesToImageList([NotNull] Guid[] iconGuids, BrowseNodesFormView view)
        {
            // Builds one image per reachable combination of simple states for the layered GUIDs.
            // keyIndexRelation maps a state to the icon chosen from each layer, starting from None
            // with all zeros. Each layer's icons combine with every existing key; when no icon of
            // the layer is for the bare None state, each existing key also keeps the layer's first
            // icon. Example: layer 0 with icons for None and Expanded, layer 1 with one Tree icon,
            // gives keys None, Expanded, Tree and Tree with Expanded.
            if (!iconGuids.Any())
            {
                return;
            }

            var baseImageKey = GetBaseImageKey(iconGuids);
            this.GetImageLists(view, out ImageList largeImageList, out ImageList smallImageList,
                out Rectangle[] largeIconLayout, out Rectangle[] smallIconLayout);
            if (largeImageList == null && smallImageList == null)
            {
                return;
            }

            // Only one list is checked, the small list or the large one when there is no small
            // list; any key with this base counts as done.
            if (ExistAnyImage(smallImageList ?? largeImageList, baseImageKey))
            {
                return;
            }

            var iconGuidCount = iconGuids.Length;
            var arrays = new BrowseStateIcon[iconGuidCount][];
            var keyIndexRelation = new Dictionary<BrowseIconStates, int[]>()
            {
                { BrowseIconStates.None, new int[iconGuidCount] }
            };
            for (var iconGuidIndex = 0; iconGuidIndex < iconGuidCount; iconGuidIndex++)
            {
                // An empty GUID in the first layer draws the default icons; an empty GUID
                // elsewhere leaves that layer out of every image.
                if (iconGuids[iconGuidIndex] == Guid.Empty)
                {
                    if (iconGuidIndex == 0)
                    {
                        arrays[0] = this._browsePresentation.GetDefaultIcons().ToArray();
                    }
                }
                else
                {
                    arrays[iconGuidIndex] = this._nodePresentation.GetBrowseStateIcons(iconGuids[iconGuidIndex]).ToArray();
                    this.GatherIconGuidInformationsFor(iconGuids[iconGuidIndex], arrays[iconGuidIndex], iconGuidIndex);
                }

                if (arrays[iconGuidIndex] != null)
                {
                    var newKeyIndexRelation = new Dictionary<BrowseIconStates, int[]>();
                    bool errorsState = false;
                    for (var imageIndex = 0; imageIndex < arrays[iconGuidIndex].Length; imageIndex++)
                    {
                        if (arrays[iconGuidIndex][imageIndex] != null)
                        {
                            BrowseIconStates iconGuidIndexStates = arrays[iconGuidIndex][imageIndex].States;
                            // A bare None-state icon carries every existing key forward through
                            // the combination loop, so the later carry step is not needed for this
                            // layer.
                            if (iconGuidIndexStates == BrowseIconStates.None)
                            {
                                errorsState = true;
                            }

                            foreach (BrowseIconStates iconGuidIndexComplex in ToSimple(iconGuidIndexStates))
                            {
                                foreach (KeyValuePair<BrowseIconStates, int[]> keyValuePair in keyIndexRelation)
                                {
                                    BrowseIconStates newKey = (keyValuePair.Key | iconGuidIndexComplex);
                                    // Combinations with two values in one state group are dropped,
                                    // and the first vector written for a key wins.
                                    if (IsSimple(newKey))
                                    {
                                        // Deep copy
                                        var newValue = new int[iconGuidCount];
                                        for (var copy = 0; copy < iconGuidCount; copy++)
                                        {
                                            newValue[copy] = keyValuePair.Value[copy];
                                        }

                                        newValue[iconGuidIndex] = imageIndex;
                                        if (!newKeyIndexRelation.ContainsKey(newKey))
                                        {
                                            newKeyIndexRelation.Add(newKey, newValue);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (!errorsState)
                    {
                        // Add empty state
                        int imageIndex = arrays[iconGuidIndex].Any() ? 0 : -1;
                        foreach (var keyValuePair in keyIndexRelation)
                        {
                            // Deep copy
                            var newValue = new int[iconGuidCount];
                            for (var copy = 0; copy < iconGuidCount; copy++)
                            {
                                newValue[copy] = keyValuePair.Value[copy];
                            }

                            newValue[iconGuidIndex] = imageIndex;
                            if (!newKeyIndexRelation.ContainsKey(keyValuePair.Key))
                            {
                                newKeyIndexRelation.Add(keyValuePair.Key, newValue);
                            }
                        }
                    }

                    keyIndexRelation = newKeyIndexRelation;
                }
                else
                {
                    foreach (var keyValuePair in keyIndexRelation)
                    {
                        // The -1 is written into the existing vectors in place; no new keys are
                        // made.
                        keyValuePair.Value[iconGuidIndex] = -1;
                    }
                }
            }

            foreach (KeyValuePair<BrowseIconStates, int[]> keyValuePair in keyIndexRelation)
            {
                var iconState = keyValuePair.Key;
                var icons = new BrowseStateIcon[iconGuidCount];
                for (var iconGuidIndex = 0; iconGuidIndex < iconGuidCount; iconGuidIndex++)
                {
                    int imageIndex = keyValuePair.Value[iconGuidIndex];
                    // A layer index of -1 becomes a null icon at that layer position in the array
                    // passed to AddImage.
                    icons[iconGuidIndex] = imageIndex >= 0 ? arrays[iconGuidIndex][imageIndex] : null;
                }

                // GetImageKey leaves the None state as the bare base key, which FindKeyImage
                // matches only when bare names are allowed.
                var key = GetImageKey(baseImageKey, iconState);
                if (smallImageList != null && smallIconLayout != null)
                {
                    AddImage(smallImageList, key, smallIconLayout, icons);
                }

                if (largeImageList != null && largeIconLayout != null)
                {
                    AddImage(largeImageList, key, largeIconLayout, icons);
                }
            }
        }

        private void GatherIconGuidInformationsFor(Guid iconGuid, [NotNull, ItemNotNull] BrowseStateIcon[] stateIcons, int layoutIndex)
        {
            // Runs only while gathering is enabled, and once per GUID.
            if (!this._gatherIconGuidInformations)
                return;

            if (this._gatheredIconGuids.Contains(iconGuid))
                return;

            // Find a suitable icon (use order from BrowseNodesFormView)
            BrowseStateIcon iconForNone = null;
            BrowseStateIcon iconForTree = null;
            BrowseStateIcon iconForList = null;
            BrowseStateIcon iconForSelected = null;
            foreach (BrowseStateIcon stateIcon in stateIcons)
            {
                // Icons whose states, ignoring view bits, are None qualify. An exact None icon
                // wins at once; otherwise the last view-only icon for Tree, then List, then
                // Selected is used, in that preference.
                if ((stateIcon.States & ~BrowseIconStates.ViewStateMask) == BrowseIconStates.None) // Empty states
                {
                    if (stateIcon.States == BrowseIconStates.None)
                    {
                        iconForNone = stateIcon;
                        break;
                    }

                    if ((stateIcon.States & BrowseIconStates.Tree) != 0)
                    {
                        iconForTree = stateIcon;
                    }
                    else if ((stateIcon.States & BrowseIconStates.List) != 0)
                    {
                        iconForList = stateIcon;
                    }
                    else if ((stateIcon.States & BrowseIconStates.Selected) != 0)
                    {
                        iconForSelected = stateIcon;
                    }
                }
            }

            var iconToUse = iconForNone ?? iconForTree ?? iconForList ?? iconForSelected;
            if (iconToUse == null)
                return;

            // Guid considered
            this._gatheredIconGuids.Add(iconGuid);

            // Informations
            if (this._nodePresentation.GetIconGuidLegend(iconGuid, out var upperText, out string centralText, out string lowerText))
            {
                if (centralText != null)
                {
                    // Add item
                    this._iconGuidInformations.Add(iconGuid, new IconGuidInformation(iconGuid, upperText, centralText, lowerText));

                    // Icon
                    var imageKey = iconGuid.ToString();
                    if (!this._legendLargeImageList.Images.ContainsKey(imageKey))
                    {
                        // The icon is drawn at its own layer position, limited to the legend
                        // layout's last slot: with four layout rectangles and layoutIndex 2 the
                        // array has length 3 and the icon at index 2, and with one rectangle it
                        // sits at index 0.
                        var imageLayoutLength = this._legendLargeIconLayout.Length - 1;
                        if (imageLayoutLength > layoutIndex) imageLayoutLength = layoutIndex;
                        if (imageLayoutLength < 0) imageLayoutLength = 0;
                        var iconArrayToAdd = new BrowseStateIcon[imageLayoutLength + 1];
                        iconArrayToAdd[imageLayoutLength] = iconToUse;
                        AddImage(this._legendLargeImageList, imageKey, this._legendLargeIconLayout, iconArrayToAdd);
                    }

                    if (!this._legendSmallImageList.Images.ContainsKey(imageKey))
                    {
                        var imageLayoutLength = this._legendSmallIconLayout.Length - 1;
                        if (imageLayoutLength > layoutIndex) imageLayoutLength = layoutIndex;
                        if (imageLayoutLength < 0) imageLayoutLength = 0;
                        var iconArrayToAdd = new BrowseStateIcon[imageLayoutLength + 1];
                        iconArrayToAdd[imageLayoutLength] = iconToUse;
                        AddImage(this._legendSmallImageList, imageKey, this._legendSmallIconLayout, iconArrayToAdd);
                    }

                    // Flag
                    this.IconGuidInformationsChanged = true;
                }
            }
        }

        /// <summary>
        /// Returns an Image key for given combination of parameters.
        /// </summary>
        [NotNull]
        [LocalizationRequired(false)] // Key is not a subject to localization
        private static string GetImageKey([NotNull, LocalizationRequired(false)] string baseImageKey, BrowseIconStates states)
        {
            // The format must match the private FindKeyImage, which builds imageName plus "#" plus
            // the state text; None maps to the bare base key.
            if (states == BrowseIconStates.None)
            {
                return baseImageKey;
            }
            return baseImageKey + "#" + states;
        }

        /// <summary>
        /// Returns base image key for given browse node guid.
        /// </summary>
        [NotNull]
        [LocalizationRequired(false)] // Key is not a subject to localization
        private static string GetBaseImageKey([NotNull] Guid[] iconGuids)
        {
            // GUIDs are joined with "&"; an empty array gives the same key as a single empty GUID.
            if (!iconGuids.Any())
            {
                return Guid.Empty.ToString();
            }

            var net = "";
            var isFirst = true;
            foreach (var iconGuid in iconGuids)
            {
                net += (isFirst ? "" : "&") + iconGuid;
                isFirst = false;
            }

            return net;
        }

        /// <summary>
        /// A new bitmap at the list's size and transparent color receives the icons merged
        /// according to the layout, and is added under the key.
        /// </summary>
        private static void AddImage([NotNull] ImageList imageList, [NotNull] string imageKey, [NotNull] IEnumerable<Rectangle> iconLayout,
            [NotNull] IEnumerable<BrowseIcon> icons)
        {
            // Bitmap to draw onto
            Bitmap bitmap = BrowseIcon.CreateImage(imageList.ImageSize, imageList.TransparentColor);

            // Draw
            BrowseIcon.MergeImages(bitmap, icons, imageList.TransparentColor, iconLayout);

            // Add to the list
            imageList.Images.Add(imageKey, bitmap);
        }

        [CanBeNull]
        private static BrowseTypeDescription FindTypeDescription([NotNull, ItemNotNull] IEnumerable<BrowseTypeDescription> list,
            [CanBeNull] Type type)
        {
            // Null entries are skipped, and a null type matches the null-type description.
            return list.FirstOrDefault(d => (d != null) && (d.ThisType == type));
        }

        [CanBeNull]
        private BrowseColumnParameters FindColumnParameters(Guid columnGuid)
        {
            // Found parameters are cached; a null answer is not cached, so the presentation is
            // asked again on the next call.
            if (!this._columnsParameters.TryGetValue(columnGuid, out var result))
            {
                result = this._nodePresentation.GetColumnParameters(columnGuid);
                if (result != null)
                {
                    this._columnsParameters.Add(columnGuid, result);
                }
            }
            return result;
        }

        private void GenerateColumnsForParentNode([NotNull] ListView listView, [NotNull] object parentNode,
            BrowseNodesFormView view)
        {
            foreach (var columnGuid in this._nodePresentation.GetColumnsForParent(parentNode))
            {
                this.GenerateColumnsAddColumn(listView, columnGuid, view);
            }
        }

        private void GenerateColumnsForType([NotNull] ListView listView, [CanBeNull] Type type, BrowseNodesFormView view,
            bool toViewChildrenNodes)
        {
            // Get list of previously viewed type descrs
            var typeDescriptions = listView.Tag as List<BrowseTypeDescription>;
            // listView.Tag records the types already processed for this list; any other Tag value
            // is replaced by a new list.
            if (typeDescriptions == null)
            {
                typeDescriptions = new List<BrowseTypeDescription>();
                listView.Tag = typeDescriptions;
            }

            // Return if already processed
            BrowseTypeDescription existingTypeDescription = FindTypeDescription(typeDescriptions, type);
            if (existingTypeDescription != null)
            {
                return;
            }

            // Get new type descriptionn
            BrowseTypeDescription newTypeDescription = this.FindTypeDescriptionWithAutoUpdate(type);
            typeDescriptions.Add(newTypeDescription);

            this.GenerateColumnsAddType(listView, newTypeDescription, view, toViewChildrenNodes);
        }

        private void GenerateColumnsAddType([NotNull] ListView listView, [NotNull] BrowseTypeDescription description,
            BrowseNodesFormView view, bool toViewChildrenNodes)
        {
            // Child columns are used only for the null-type base set generated in GenerateColumns;
            // other types contribute their Columns.
            var listToGenerate = toViewChildrenNodes ? description.ChildColumns : description.Columns;
            foreach (var columnGuid in listToGenerate)
            {
                this.GenerateColumnsAddColumn(listView, columnGuid, view);
            }
        }


        private void GenerateColumnsAddColumn([NotNull] ListView listView, Guid columnGuid,
            BrowseNodesFormView view)
        {
            // Columns are added only when parameters exist and apply to the view, and never twice
            // for the same GUID name. Adding one resets the previous column to its default width.
            BrowseColumnParameters parameters = this.FindColumnParameters(columnGuid);

            if (parameters != null && parameters.IsForView(view))
            {
                // Do not add if there is already such a node
                var columnHeader = listView.Columns[columnGuid.ToString()];
                if (columnHeader == null)
                {
                    columnHeader = listView.Columns.Add("");
                    parameters.SetColumnHeader(columnHeader, columnGuid);
                    columnHeader.Tag = parameters;
                    // New one - generate default width for the previous one
                    if (listView.Columns.Count > 1)
                    {
                        var previousColumn = listView.Columns[listView.Columns.Count - 2];
                        var previousColumnParameters = previousColumn?.Tag as BrowseColumnParameters;
                        // ReSharper disable once UseNullPropagation
                        if (previousColumnParameters != null)
                        {
                            previousColumnParameters.SetDefault();
                            previousColumn.Width = previousColumnParameters.Width;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A key counts when it equals the base or starts with the base followed by "#", ignoring
        /// case; the separator keeps base "A" from matching a longer base such as "A&amp;B".
        /// </summary>
        private static bool ExistAnyImage([NotNull] ImageList imageList, [NotNull, LocalizationRequired(false)] string baseImageName)
        {
            // Create fragment which has to be always in the key at the beginning
            return imageList.Images.Keys.Cast<string>()
                .Any(
                    key =>
                        (key != null) &&
                        (key.Equals(baseImageName, StringComparison.OrdinalIgnoreCase) || key.StartsWith(baseImageName + "#", StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Returns a key image for node which is created in image lists.
        /// </summary>
        [CanBeNull]
        [LocalizationRequired(false)] // Key is not a subject to localization
        private string FindKeyImage(
            [NotNull, LocalizationRequired(false)] string imageName,
            BrowseIconStates iconStates,
            BrowseNodesFormView view,
            bool allowOnlyImageName)
        {
            // Lookups use the small list, or the large list when the view has no small list,
            // because the first out value is the large list. For Tree|Expanded|BrowseableAdded the
            // order is: full state, without view, without tree state, without added, without view
            // and added, without tree state and added. An error state then tries the error flag
            // alone and otherwise returns null without trying the bare name.
            this.GetImageLists(view, out ImageList imageList, out ImageList largeImageList);
            if (largeImageList == null)
            {
                largeImageList = imageList;
            }

            if (largeImageList == null)
            {
                return null;
            }

            // Test state as specified (including TreeState)
            var result = imageName + "#" + iconStates;
            if (largeImageList.Images.ContainsKey(result))
            {
                return result;
            }

            // Test also without ViewState
            result = imageName + "#" + (iconStates & ~BrowseIconStates.ViewStateMask);
            if (largeImageList.Images.ContainsKey(result))
            {
                return result;
            }

            // Test also without TreeState
            result = imageName + "#" + (iconStates & ~BrowseIconStates.TreeStateMask);
            if (largeImageList.Images.ContainsKey(result))
            {
                return result;
            }

            // Test also without Added
            result = imageName + "#" + (iconStates & ~BrowseIconStates.AddedStateMask);
            if (largeImageList.Images.ContainsKey(result))
            {
                return result;
            }

            // Test also without ViewState and Added
            result = imageName + "#" +
                     (iconStates & ~BrowseIconStates.ViewStateMask & ~BrowseIconStates.AddedStateMask);
            if (largeImageList.Images.ContainsKey(result))
            {
                return result;
            }

            // Test also without TreeState and Added
            result = imageName + "#" +
                     (iconStates & ~BrowseIconStates.TreeStateMask & ~BrowseIconStates.AddedStateMask);
            if (largeImageList.Images.ContainsKey(result))
            {
                return result;
            }

            // Test just error indication - both WithError or ErrorNoNode
            if ((iconStates & BrowseIconStates.WithError) == BrowseIconStates.WithError)
            {
                result = imageName + "#" + BrowseIconStates.WithError;
                if (largeImageList.Images.ContainsKey(result))
                {
                    return result;
                }

                return null;
            }

            if ((iconStates & BrowseIconStates.ErrorNoNode) == BrowseIconStates.ErrorNoNode)
            {
                result = imageName + "#" + BrowseIconStates.ErrorNoNode;
                if (largeImageList.Images.ContainsKey(result))
                {
                    return result;
                }

                return null;
            }

            // We got back empty key? Test it
            if (allowOnlyImageName)
            {
                result = imageName;
                if (largeImageList.Images.ContainsKey(result))
                {
                    return result;
                }
            }

            return null;
        }

        private static bool IsSimple(BrowseIconStates iconStates)
        {
            // TreeState
            var tree = iconStates & BrowseIconStates.TreeStateMask;
            // Each state group must hold nothing or exactly one of its named values: Expanded with
            // Collapsed is not simple, nor is Tree with List.
            if ((tree != BrowseIconStates.None)
                && (tree != BrowseIconStates.Collapsed)
                && (tree != BrowseIconStates.Expanded)
                && (tree != BrowseIconStates.NonExpandable))
            {
                return false;
            }

            // Collectively with view
            var view = iconStates & BrowseIconStates.ViewStateMask;
            if ((view == BrowseIconStates.None)
                || (view == BrowseIconStates.Tree)
                || (view == BrowseIconStates.List)
                || (view == BrowseIconStates.Selected))
            {
                var added = iconStates & BrowseIconStates.AddedStateMask;
                if ((added == BrowseIconStates.None)
                    || (added == BrowseIconStates.BrowseableAdded)
                    || (added == BrowseIconStates.ManuallyAdded))
                {
                    return true;
                }
            }

            return false;
        }

        [NotNull]
        private static IEnumerable<BrowseIconStates> ToSimple(BrowseIconStates iconStates)
        {
            return ToSimple(new[] {iconStates});
        }

        [NotNull]
        private static IEnumerable<BrowseIconStates> ToSimple([NotNull] IEnumerable<BrowseIconStates> iconStatesArray)
        {
            // Splits, group by group for tree, view and added states, a state holding several
            // values of one group into one state per value; bits outside these groups are kept.
            // Tree|List|Expanded becomes Tree|Expanded and List|Expanded.
            return
                ToSimple(
                    ToSimple(ToSimple(iconStatesArray, BrowseIconStates.TreeStateMask,
                        new[] {BrowseIconStates.Collapsed, BrowseIconStates.Expanded, BrowseIconStates.NonExpandable}).ToArray(),
                        BrowseIconStates.ViewStateMask,
                        new[] {BrowseIconStates.Tree, BrowseIconStates.List, BrowseIconStates.Selected}).ToArray(),
                    BrowseIconStates.AddedStateMask,
                    new[] {BrowseIconStates.BrowseableAdded, BrowseIconStates.ManuallyAdded});
        }

        [NotNull]
        private static IEnumerable<BrowseIconStates> ToSimple([NotNull] IEnumerable<BrowseIconStates> toSimple,
            BrowseIconStates mask, [NotNull] IEnumerable<BrowseIconStates> testedStates)
        {
            var links = new List<BrowseIconStates>();
            foreach (BrowseIconStates states in toSimple)
            {
                BrowseIconStates maskedStates = states & mask;
                // A group holding bits other than the tested values yields no entry, so such a
                // state is dropped.
                if (maskedStates == BrowseIconStates.None || testedStates.Contains(maskedStates))
                {
                    links.Add(states);
                }
                else
                {
                    links.AddRange(testedStates.Where(tested => (states & tested) == tested).Select(
                        tested => (tested | (states & ~mask))));
                }
            }

            return links;
        }

        [NotNull]
        private static IEnumerable<BrowseIconStates> CombineAndSimple([NotNull] IEnumerable<BrowseIconStates> iconStatesA,
            [NotNull] IEnumerable<BrowseIconStates> iconStatesB)
        {
            // Every pair is combined by OR, duplicates are skipped, and the result is split into
            // simple states.
            var ret = new List<BrowseIconStates>();
            foreach (BrowseIconStates iconStateA in iconStatesA)
            {
                foreach (BrowseIconStates iconStateB in iconStatesB)
                {
                    BrowseIconStates iconStatesC = (iconStateA | iconStateB);
                    if (ret.Contains(iconStatesC) == false)
                    {
                        ret.Add(iconStatesC);
                    }
                }
            }

            return ToSimple(ret);
        }

        private static void ClearItemsWithBadTag([NotNull] ListView listView)
        {
            // Iterates from the end so RemoveAt does not shift items not yet visited.
            for (var i = listView.Items.Count - 1; i >= 0; i--)
            {
                ListViewItem listViewItem = listView.Items[i];
                if (listViewItem == null || !(listViewItem.Tag is BrowseNodeWithParent))
                {
                    listView.Items.RemoveAt(i);
                }
            }
        }

        private BrowseIconStates GetNodeState([CanBeNull] BrowseNodeWithParent nodeWithParent, BrowseNodesFormView view)
        {
            // A null node gets only the view flag. Otherwise the state adds ManuallyAdded or
            // BrowseableAdded, WithError for an erroneous node that is still valid or ErrorNoNode
            // when it is not, and Selectable when the callback says so.
            var browseStateIconState = BrowseStateIcon.Convert(view);

            if (nodeWithParent != null)
            {
                browseStateIconState |= (nodeWithParent.IsManuallyAdded ? BrowseIconStates.ManuallyAdded : BrowseIconStates.BrowseableAdded)
                                        | (!nodeWithParent.IsError ? BrowseIconStates.None : (BrowseNodeWithParent.NodeIsValid(nodeWithParent.Node) ? BrowseIconStates.WithError : BrowseIconStates.ErrorNoNode))
                                        | (this._getSelectable(nodeWithParent) ? BrowseIconStates.Selectable : BrowseIconStates.None)
                    ;
            }

            return browseStateIconState;
        }

        [CanBeNull]
        [LocalizationRequired(true)]
        private string GetNodeToolTip([CanBeNull] BrowseNodeWithParent nodeWithParent, bool showNodePathInToolTip,
            [NotNull] BrowseNodesToolTipStyle toolTipStyle, BrowseNodesFormView view)
        {
            // Tooltip text comes from the node's Tooltip column, falls back to the formatted path
            // when requested, and is followed by error messages limited to the style's count,
            // after two blank lines and in the error color. RTF or plain text is returned
            // depending on the style; null when both parts are missing.
            if (nodeWithParent == null)
            {
                return null;
            }

            string tooltipText = null;

            // Node can return tip
            object node = nodeWithParent.Node;
            if (node != null)
            {
                tooltipText = this._nodePresentation.GetContent(node, ColumnGuids.Tooltip);
            }

            // Missing indication
            if (tooltipText == null & showNodePathInToolTip)
            {
                tooltipText = nodeWithParent.Format(this._browseNodesTexts, this._nodePresentation, true, view);
            }

            string errorMessages = nodeWithParent.GetErrorMessages(toolTipStyle.MaxErrorMessageCount);

            if (tooltipText == null && errorMessages == null)
            {
                return null;
            }

            using (var rtfBuilder = new RichTextBuilder())
            {
                if (tooltipText != null)
                {
                    rtfBuilder.AppendRtfOrText(tooltipText);
                }

                if ((tooltipText != null) && (errorMessages != null))
                {
                    rtfBuilder.AppendTextLine("").AppendTextLine("");
                }

                if (errorMessages != null)
                {
                    rtfBuilder.SetColor(toolTipStyle.ErrorColor).AppendRtfOrText(errorMessages);
                }

                return toolTipStyle.UseRtf ? rtfBuilder.Rtf : rtfBuilder.Text;
            }
        }

        private bool IsDisplayNameGuid(Guid columnGuid)
        {
            // Recognizes the two per-instance display-name column GUIDs created at construction.
            if (columnGuid == this._nodesListViewDisplayNameGuid)
            {
                return true;
            }

            if (columnGuid == this._selectedNodesListViewDisplayNameGuid)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Debug.Assert calls are compiled only in debug builds, so these checks cost nothing
        /// otherwise.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Cache class invariants
            Debug.Assert(this._typeDescriptions != null);
            Debug.Assert(this._browsePresentation != null);
            Debug.Assert(this._nodePresentation != null);
            Debug.Assert(this._browseNodesTexts != null);
            Debug.Assert(this._treeImageList != null);
            Debug.Assert(this._listLargeImageList != null);
            Debug.Assert(this._listSmallImageList != null);
            Debug.Assert(this._selectedLargeImageList != null);
            Debug.Assert(this._selectedSmallImageList != null);
            Debug.Assert(this._treeIconLayout != null);
            Debug.Assert(this._listLargeIconLayout != null);
            Debug.Assert(this._listSmallIconLayout != null);
            Debug.Assert(this._selectedLargeIconLayout != null);
            Debug.Assert(this._selectedSmallIconLayout != null);
            Debug.Assert(this._columnsParameters != null);
            Debug.Assert(this._treeNodeNotBrowseYetTextFormat != null);
            Debug.Assert(this._imageKeyCache != null);
            Debug.Assert(this._iconGuidInformations != null);
            Debug.Assert(this._gatheredIconGuids != null);
        }

        /// <summary>
        /// Filled lazily by FindTypeDescriptionWithAutoUpdate and emptied only by ReInitialize.
        /// </summary>
        [NotNull, ItemNotNull] private readonly List<BrowseTypeDescription> _typeDescriptions = new List<BrowseTypeDescription>();

        /// <summary>
        /// Decides whether GetNodeState adds the Selectable flag for a node.
        /// </summary>
        [NotNull] private readonly Predicate<object> _getSelectable;

        /// <summary>
        /// Called with a tree node and its browse node after text changes, and with the parent tree
        /// node and null after UpdateItems reconciles children.
        /// </summary>
        [NotNull] private readonly Action<TreeNode, BrowseNodeWithParent> _updateTreeNodeText;
        /// <summary>
        /// Runs after every style application in UpdateNodeStyle, with the item and its owner
        /// control.
        /// </summary>
        [NotNull] private readonly Action<object, Control> _setSpecialStyle;

        /// <summary>
        /// Not readonly because SetPresentation replaces the presentations and rebuilds everything
        /// derived from them.
        /// </summary>
        [NotNull] private IBrowsePresentation _browsePresentation;
        [NotNull] private INodePresentation _nodePresentation;
        [NotNull] private readonly BrowseNodesTexts _browseNodesTexts;

        /// <summary>
        /// The image lists are passed in by the caller; this object clears, resizes and fills their
        /// contents but never replaces the lists.
        /// </summary>
        [NotNull] private readonly ImageList _treeImageList;
        [NotNull] private readonly ImageList _listLargeImageList;
        [NotNull] private readonly ImageList _listSmallImageList;
        [NotNull] private readonly ImageList _selectedLargeImageList;
        [NotNull] private readonly ImageList _selectedSmallImageList;
        [NotNull] private readonly ImageList _stripImageList;
        [NotNull] private readonly ImageList _legendLargeImageList;
        [NotNull] private readonly ImageList _legendSmallImageList;

        #region Layout definitions
        /// <summary>
        /// Layout definition for the tree view icons.
        /// </summary>
        [NotNull]
        private Rectangle[] _treeIconLayout;

        /// <summary>
        /// Layout definition for the list view large icons.
        /// </summary>
        [NotNull]
        private Rectangle[] _listLargeIconLayout;

        /// <summary>
        /// Layout definition for the list view small icons.
        /// </summary>
        [NotNull]
        private Rectangle[] _listSmallIconLayout;

        /// <summary>
        /// Layout definition for the selected list view large icons.
        /// </summary>
        [NotNull]
        private Rectangle[] _selectedLargeIconLayout;

        /// <summary>
        /// Layout definition for the selected list view small icons.
        /// </summary>
        [NotNull]
        private Rectangle[] _selectedSmallIconLayout;

        /// <summary>
        /// Layout definition for the tools menu strip iconss.
        /// </summary>
        [NotNull]
        private Rectangle[] _stripIconLayout;

        /// <summary>
        /// Layout definition for the legend pane large icons
        /// </summary>
        [NotNull]
        private Rectangle[] _legendLargeIconLayout;

        /// <summary>
        /// Layout definition for the legend pane small icons
        /// </summary>
        [NotNull]
        private Rectangle[] _legendSmallIconLayout;
        #endregion

        /// <summary>
        /// Image name for "None" image.
        /// </summary>
        [LocalizationRequired(false)] // Key is not a subject to localization
        private const string NoneIconName = "-";

        /// <summary>
        /// Image name for "Error" image.
        /// </summary>
        [LocalizationRequired(false)] // Key is not a subject to localization
        private const string ErrorNodeIconName = "!";

        /// <summary>
        /// Image name for "ErrorNoNode" image.
        /// </summary>
        // ReSharper disable once InconsistentNaming
        [LocalizationRequired(false)] // Key is not a subject to localization
        private const string ErrorNoNodeIconName = "¡";

        /// <summary>
        /// Image name for "Added" image.
        /// </summary>
        [LocalizationRequired(false)] // Key is not a subject to localization
        private const string AddedNodeIconName = "+";

        /// <summary>
        /// Image name for "Browsed" image.
        /// </summary>
        [LocalizationRequired(false)] // Key is not a subject to localization
        private const string BrowsedNodeIconName = "@";

        /// <summary>
        /// Image name for "Selectable" image.
        /// </summary>
        [LocalizationRequired(false)] // Key is not a subject to localization
        private const string SelectableNodeIconName = "^";

        /// <summary>
        /// Image name for "NoSelectable" image.
        /// </summary>
        [LocalizationRequired(false)] // Key is not a subject to localization
        private const string NoSelectableNodeIconName = "%";

        /// <summary>
        /// Guid separator for generated icons.
        /// </summary>
        [LocalizationRequired(false)] // Key is not a subject to localization
        private const string IconGuidSeparator = "&";

        /// <summary>
        /// Key of the add-new-node image, which ReInitialize places only in the strip image list.
        /// </summary>
        [LocalizationRequired(false)] // Key is not a subject to localization
        public const string AddNewNodeIconName = "AddNewNode";

        /// <summary>
        /// New GUIDs for each instance, so display-name columns cannot collide with column GUIDs
        /// from the presentation.
        /// </summary>
        private readonly Guid _nodesListViewDisplayNameGuid = Guid.NewGuid();
        private readonly Guid _selectedNodesListViewDisplayNameGuid = Guid.NewGuid();

        /// <summary>
        /// Placeholder text, set in ReInitialize and used as the text of the expandable dummy
        /// child.
        /// </summary>
        [NotNull]
        [LocalizationRequired(true)]
        private string _treeNodeNotBrowseYetTextFormat = "";

        /// <summary>
        /// Maps base key, state and view to the found image key; values may be null to remember
        /// failed searches.
        /// </summary>
        [NotNull]
        [ElementsCanBeNull]
        private readonly Dictionary<string, string> _imageKeyCache = new Dictionary<string, string>();

        /// <summary>
        /// Holds the two display-name entries from ReInitialize plus parameters fetched from the
        /// node presentation on demand.
        /// </summary>
        [NotNull]
        [ElementsNotNull]
        private readonly Dictionary<Guid, BrowseColumnParameters> _columnsParameters =
            new Dictionary<Guid, BrowseColumnParameters>();

        /// <summary>
        /// GUIDs already considered for the legend, including those that produced no entry.
        /// </summary>
        [NotNull]
        private readonly HashSet<Guid> _gatheredIconGuids = new HashSet<Guid>();

        /// <summary>
        /// Backing field of GatherIconGuidInformations; while false, no legend data is collected.
        /// </summary>
        bool _gatherIconGuidInformations;

        /// <summary>
        /// Icon guid informations
        /// </summary>
        [NotNull]
        [ElementsNotNull]
        private readonly Dictionary<Guid, IconGuidInformation> _iconGuidInformations =
            new Dictionary<Guid, IconGuidInformation>();
    }
}
