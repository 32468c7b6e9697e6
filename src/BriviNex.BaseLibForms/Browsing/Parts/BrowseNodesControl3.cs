/*
 * Event handlers and helpers for the browsing control's tree, node list, selected-nodes list, side
 * panes and navigation buttons. The largest part refreshes one node: it clears only the cached
 * state picked by BrowseNodeInformationTypes flags, asks BrowseChildrenFrom to reload, and moves
 * the node between tree and list when its kinds change. The other handlers drag list items, remove
 * entries from the selected-nodes list, show or hide the information, errors and actions panes,
 * move up one level, open links, walk the back/forward history held by _markerManager, and delete
 * nodes. They share control state such as _selectedTreeNode, _isActive, _options and the splitter
 * positions saved when a pane is collapsed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Internal;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    internal partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl,
        IBrowseErrorsProducer, IBrowsePresentationHost, IServiceScope, IBrowseNodesControlCommunication
    {
        /// <summary>
        /// Starts a drag only for the left button. If the dragged item is one of the selected
        /// items, all selected items are dragged together as a List&lt;ListViewItem&gt;. Otherwise
        /// only the dragged item is sent, wrapped in an object array. Example: with A and B
        /// selected, dragging B sends [A, B]; dragging an unselected C sends [C].
        /// </summary>
        private void nodesListView_ItemDrag([NotNull] object sender, [NotNull] ItemDragEventArgs e)
        {
            // A bitwise test, so a drag that includes the left button together with another button
            // still proceeds.
            if ((e.Button & MouseButtons.Left) == 0)
                return;
            if (nodesListView.SelectedItems.Count > 0)
            {
                var selectedItems = new List<ListViewItem>();
                bool itemDraggedFound = false;
                foreach (ListViewItem selectedItem in nodesListView.SelectedItems)
                {
                    if (e.Item == selectedItem)
                        itemDraggedFound = true;
                    selectedItems.Add(selectedItem);
                }
                // Dragging an unselected item falls through to the single-item drag below, so the
                // current selection is not carried along.
                if (itemDraggedFound)
                {
                    DoDragDrop(selectedItems, BrowseNodesFormView.Tree);
                    return;
                }
            }
            // Sends null when the event carries no item.
            DoDragDrop(e.Item != null ? new object[] { e.Item } : null, BrowseNodesFormView.Tree);
        }

        /// <summary>
        /// Passing null makes RefreshClick use the selected tree node.
        /// </summary>
        private void refreshToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            RefreshClick(null);
        }

        /// <summary>
        /// Refreshes every kind of information for the given node (for example from a context
        /// menu), or for the selected node when none is given. The parent is taken from the tree
        /// node. If both are null, the refresh still runs, with a null node.
        /// </summary>
        private void RefreshClick([CanBeNull] TreeNode contextTreeNode)
        {
            var treeNode = contextTreeNode ?? _selectedTreeNode;

            RefreshTreeOrListOInvisibleNode(treeNode, treeNode?.Parent, BrowseNodeInformationTypes.All, true, true, true);
        }

        /// <summary>
        /// Refreshes one node. Each BrowseNodeInformationTypes flag resets the matching cached
        /// piece of node state, then BrowseChildrenFrom reloads what is shown. Kinds are recomputed
        /// before the steps that depend on them, so a node whose kinds changed can be dropped from
        /// the tree, added to the list or removed from the list. With onlyIfNeeded set, children
        /// are reloaded only for the parts of the view where the node is currently visible.
        /// </summary>
        private void RefreshTreeOrListOInvisibleNode([CanBeNull] TreeNode treeNode,
            [CanBeNull] TreeNode parentTreeNode, BrowseNodeInformationTypes informationTypesToRefresh,
            bool onlyIfNeeded, bool refresh2017, bool invalidateCache)
        {
            // May be null, for example when treeNode is null. The null checks below then skip all
            // per-node resets.
            var nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(treeNode);

            if (invalidateCache)
            {
                // The cache root and nodes without a payload are never invalidated. Invalidating
                // first makes the retrievals that follow fetch fresh data.
                if ((nodeWithParent != null) && !nodeWithParent.IsCacheRoot && (nodeWithParent.Node != null))
                    _browseable.InvalidateCache(nodeWithParent.Node);
            }

            if (informationTypesToRefresh.HasFlag(BrowseNodeInformationTypes.FormInformation))
            {
                // Form information describes the selected node, so it is rebuilt only when the
                // refreshed node is the selected one.
                if (treeNode == _selectedTreeNode)
                {
                    _eventCurrentPathAfterSelectInTree = true;
                    UpdateFormInformation();
                }
            }

            // hiddenTreeNode remembers a tree node that no longer belongs in the tree, so it can
            // be removed at the very end, after all re-browsing.
            TreeNode hiddenTreeNode = null;
            // oldKinds stays None unless Kinds are recomputed. When they are, oldKinds lets the
            // tree-to-list and list-to-tree checks below compare before and after. Example:
            // oldKinds None and new kinds within _showListNodeKinds count as the node becoming a
            // list node.
            var oldKinds = BrowseNodeKinds.None;
            if (informationTypesToRefresh.HasFlag(BrowseNodeInformationTypes.ErrorsPane))
                ResetExceptions();
            if (nodeWithParent != null)
            {
                if (informationTypesToRefresh.HasFlag(BrowseNodeInformationTypes.Kinds))
                {
                    // Nodes at or above _minimumLevel keep their kinds unchanged.
                    if (nodeWithParent.Level > _minimumLevel)
                    {
                        oldKinds = nodeWithParent.Kinds;
                        nodeWithParent.Kinds = BrowseNodeWithParent.RetrieveKinds(_browseable,
                            nodeWithParent.Parent?.Node, nodeWithParent.Node, BrowseNodeKinds.None);
                    }
                }
                if (treeNode?.TreeView != null)
                {
                    // The node's kinds no longer share a bit with the tree's kinds plus Branch, so
                    // it should leave the tree. A detached TreeNodeWithProperties with the same
                    // tag stands in for it, so the steps below never touch the visible node, and
                    // its null TreeView triggers the parent re-browse further down.
                    if (((_showTreeNodeKinds | BrowseNodeKinds.Branch) & nodeWithParent.Kinds) == 0)
                    {
                        hiddenTreeNode = treeNode;
                        treeNode = new TreeNodeWithProperties { Tag = nodeWithParent };
                    }
                }
                if (informationTypesToRefresh.HasFlag(BrowseNodeInformationTypes.IsSelectable))
                    nodeWithParent.ResetSelectable(false);
                if (informationTypesToRefresh.HasFlag(BrowseNodeInformationTypes.HasChildren))
                {
                    // A branch is marked as not yet browsed for all kinds. Any other node gets an
                    // empty BrowseNodeKindBool.
                    if ((nodeWithParent.Kinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch)
                        CannotBeBrowsed(treeNode, BrowseNodeKinds.All, true);
                    else  // not Branch
                        nodeWithParent.CannotBeBrowsed = new BrowseNodeKindBool();
                }

                // Clears the cached information and identification only when they belong to this
                // node, so other nodes' caches survive.
                if (informationTypesToRefresh.HasFlag(BrowseNodeInformationTypes.NodeInformation) &&
                    (nodeWithParent == _nodeWithParentInformation))
                    _nodeWithParentInformation = null;
                if (informationTypesToRefresh.HasFlag(BrowseNodeInformationTypes.NodeIdentification) &&
                    (nodeWithParent == _nodeWithParentIdentification))
                    _nodeWithParentIdentification = null;
                // The menu panel is rebuilt only if it currently shows this node.
                if (informationTypesToRefresh.HasFlag(BrowseNodeInformationTypes.ActionsPane) &&
                    (nodeWithParent == _lastMenuPanelNodeWithParent))
                    UpdateMenuPanel();
                // The information path is dropped whenever it matches this node, whatever flags
                // were passed.
                if (_informationNodePath != null && BrowseNodeWithParent.EqualsNodePath(_informationNodePath, nodeWithParent.NodePath))
                {
                    _informationNodePath = null;
                }

                if (informationTypesToRefresh.HasFlag(BrowseNodeInformationTypes.NodeCommands))
                    nodeWithParent.IsCommandsUpdated = false;

                // Passes the last selected control as both source and target, with this node, so
                // the selection display takes the refreshed state.
                UpdateSelectedNode(_lastSelectedNodeControl, _lastSelectedNodeControl, false, nodeWithParent);

                // Marking both branches and leaves as not updated forces BrowseChildrenFrom to
                // fetch children again instead of reusing cached ones.
                if (informationTypesToRefresh.HasFlag(BrowseNodeInformationTypes.Children))
                {
                    nodeWithParent.ResetIsUpdated(BrowseNodeWithParent.KindIndex.Branches);
                    nodeWithParent.ResetIsUpdated(BrowseNodeWithParent.KindIndex.Leaves);
                }

                if (informationTypesToRefresh.HasFlag(BrowseNodeInformationTypes.NodeErrors))
                    nodeWithParent.ResetErrorMessage();
            }

            // Decides which kinds to reload. Without onlyIfNeeded, both list and tree kinds are
            // reloaded. Otherwise list kinds are reloaded only if this node is selected, and tree
            // kinds only if it is expanded or has no child tree nodes yet. Example: a collapsed,
            // unselected node with three tree children gets None.
            BrowseNodeKinds showKinds = BrowseNodeKinds.None;
            if (!onlyIfNeeded || (GetNodeWithParent(_selectedTreeNode) == nodeWithParent))
                showKinds |= _showListNodeKinds;
            if (!onlyIfNeeded || ((treeNode != null) && (treeNode.IsExpanded || (treeNode.Nodes.Count <= 0))))
                showKinds |= _showTreeNodeKinds | BrowseNodeKinds.Branch;

            // Image Guids reset here are handed to a callback that drops images no longer in use
            // once the showKinds part is browsed. Guid.Empty means no image was attached, so it is
            // skipped.
            if (nodeWithParent != null && (_typeDescriptions != null))
            {
                List<Guid> invalidImageGuids = new List<Guid>();
                if (informationTypesToRefresh.HasFlag(BrowseNodeInformationTypes.Icon))
                {
                    Guid guid = BrowseTypeDescriptions.ResetNodeImageGuid(nodeWithParent);
                    if (guid != Guid.Empty)
                        invalidImageGuids.Add(guid);
                }
                if (informationTypesToRefresh.HasFlag(BrowseNodeInformationTypes.ChildrenIcons))
                {
                    foreach (BrowseNodeWithParent child in nodeWithParent.Nodes)
                    {
                        Guid guid = BrowseTypeDescriptions.ResetNodeImageGuid(child);
                        if (guid != Guid.Empty)
                            invalidImageGuids.Add(guid);
                    }
                }
                if (invalidImageGuids.Count > 0)
                    nodeWithParent.SetCallBack(BrowseNodesCallBackFor.ForPart(showKinds), Call,
                        new RemoveUnusedImagesCallBackParameters(invalidImageGuids, _isActiveGuid, Guid.NewGuid()));
            }

            // Lets auto-expansion consider each child again after the reload.
            if (nodeWithParent != null)
            {
                foreach (BrowseNodeWithParent child in nodeWithParent.Nodes)
                    child.AutoExpandProcessed = false;
            }

            // Text refresh for a node shown in a tree. The tree is touched only when the formatted
            // text actually changed. A node that shows a working message has it removed before the
            // image update and shown again afterwards, so the message is not lost.
            if (
                informationTypesToRefresh.HasFlag(BrowseNodeInformationTypes.DisplayName) ||
                informationTypesToRefresh.HasFlag(BrowseNodeInformationTypes.ColumnTexts))
            {
                if (nodeWithParent != null)
                {
                    if (treeNode?.TreeView != null)
                    {
                        var newText = nodeWithParent.Format(_browseNodesTexts, _nodePresentation, false,
                            BrowseNodesFormView.Tree);
                        if (!string.Equals(newText, nodeWithParent.TreeNodeText))
                        {
                            nodeWithParent.TreeNodeText = newText;
                            bool oldTreeNodeWorking = nodeWithParent.TreeNodeWorking;
                            if (oldTreeNodeWorking)
                                ResetWorkingTextInTree(treeNode, nodeWithParent);

                            _typeDescriptions.UpdateTreeNodeImage(treeNode, BrowseNodesFormView.Tree, nodesTreeView, _nodesTreeToolTipStyle);

                            if (oldTreeNodeWorking)
                                ShowWorkingMessage(treeNode, _isActiveGuid);
                        }
                    }
                    // Only when the parent is selected and the node has just become a list node.
                    // Its list item is updated and the list re-sorted between BeginUpdate and
                    // EndUpdate view events. The focused item is kept in view after sorting.
                    if ((parentTreeNode != null) && (parentTreeNode == _selectedTreeNode))
                    {
                        if ((oldKinds & _showListNodeKinds) == 0 && (nodeWithParent.Kinds & _showListNodeKinds) != 0)
                        {
                            var item = FindListViewItemByNode(nodesListView, nodeWithParent);
                            if (item != null)
                            {
                                OnViewChanged(BrowseNodeViewEventArgs.BrowseNodeEvent.BeginUpdate);
                                _typeDescriptions.UpdateListViewItem(item, nodeWithParent, nodesListView.Columns, BrowseNodesFormView.List, nodesListView, false, _nodesListToolTipStyle);
                                nodesListView.Sort();
                                OnViewChanged(BrowseNodeViewEventArgs.BrowseNodeEvent.OrderChanged);
                                if (nodesListView.FocusedItem != null)
                                    nodesListView.EnsureVisible(nodesListView.FocusedItem.Index);
                                OnViewChanged(BrowseNodeViewEventArgs.BrowseNodeEvent.EndUpdate);
                            }

                        }
                    }
                }
            }

            // The tools button's Tag tells which view it serves: the tree's selected node or the
            // list's focused item. Items are refilled only when that is the node being refreshed.
            if (informationTypesToRefresh.HasFlag(BrowseNodeInformationTypes.ToolsMenu) &&
                _options.ShowToolsButton && nodeWithParent != null)
            {
                BrowseNodeWithParent showingNodeWithParent = null;
                switch (toolsToolStripDropDownButton.Tag)
                {
                    case TreeView treeView:
                        showingNodeWithParent = BrowseNodeWithParent.GetNodeWithParent(treeView.SelectedNode);
                        break;

                    case ListView listView:
                        showingNodeWithParent = BrowseNodeWithParent.GetNodeWithParent(listView.FocusedItem);
                        break;
                }
                if (nodeWithParent == showingNodeWithParent)
                {
                    toolsToolStripDropDownButton.Enabled = FillDropDownItems(false);
                }
            }

            // Records, by reference identity, the nodes currently expanded under treeNode. The
            // callback runs after the branches reload and re-expands the nodes it was given, so a
            // refresh does not collapse the subtree.
            if (treeNode != null && !informationTypesToRefresh.HasFlag(BrowseNodeInformationTypes.DoNotPreserveExpanding))
            {
                var expandedNodes = new HashSet<object>(ReferenceEqualityComparer<object>.Default);
                AddExpandedNodes(treeNode, expandedNodes);
                nodeWithParent.SetCallBack(BrowseNodesCallBackFor.BranchesForPart, Call,
                    new ExpandAllCallBackParameters(treeNode, 0, expandedNodes, _isActiveGuid, Guid.NewGuid()));
            }

            // The main reload of the node's children for the kinds chosen above.
            BrowseChildrenFrom(treeNode, showKinds, false, true, BrowseNodeKinds.None, true, refresh2017,
                informationTypesToRefresh);

            if (nodeWithParent != null && _showListNodeKinds != BrowseNodeKinds.None)
            {
                if (parentTreeNode != null && (parentTreeNode == _selectedTreeNode))
                {
                    // If turning a Tree node to List node ...
                    if ((oldKinds & _showListNodeKinds) == 0 && (nodeWithParent.Kinds & _showListNodeKinds) != 0)
                    {
                        // The node has just become a list node while its parent is the selected
                        // node, so the list is reloaded with the node's kinds to add it.
                        BrowseChildrenFrom(_selectedTreeNode, nodeWithParent.Kinds, false, false, nodeWithParent.Kinds, false, false,
                            BrowseNodeInformationTypes.None);
                    }
                }
                // If turning a List node to Tree node ...
                if ((oldKinds & _showListNodeKinds) != 0 && (nodeWithParent.Kinds & _showListNodeKinds) == 0)
                {
                    // The node has just stopped being a list node. The list is reloaded with the
                    // old kinds only if the node still has an item there.
                    foreach (ListViewItem item in nodesListView.Items)
                    {
                        if (nodeWithParent == BrowseNodeWithParent.GetNodeWithParent(item))
                        {
                            BrowseChildrenFrom(_selectedTreeNode, oldKinds, false, false, oldKinds, false, false,
                                BrowseNodeInformationTypes.None);
                            break;
                        }
                    }
                }
            }

            if ((parentTreeNode != null) && (treeNode != null))
            {
                if (treeNode.TreeView == null)
                {
                    if (nodeWithParent != null)
                    {
                        if ((nodeWithParent.Kinds & (_showListNodeKinds | BrowseNodeKinds.Branch)) != 0)
                        {
                            BrowseChildrenFrom(parentTreeNode, nodeWithParent.Kinds, false, false, nodeWithParent.Kinds, false, false,
                                BrowseNodeInformationTypes.None);
                        }
                    }
                }
            }

            // Removal comes last so the re-browsing above still had the original node available.
            if (hiddenTreeNode != null)
                UpdateAfterDeleteNode(nodesTreeView, hiddenTreeNode,
                    _showTreeNodeKinds | BrowseNodeKinds.Branch);
        }

        /// <summary>
        /// Recursion stops at a collapsed node, so expanded nodes below a collapsed one are not
        /// recorded. Example: A expanded, its child B collapsed, B's child C expanded: A is
        /// recorded, B and C are not.
        /// </summary>
        private static void AddExpandedNodes([NotNull] TreeNode treeNode,
            [NotNull, ItemNotNull] HashSet<object> expandedNodes)
        {
            if (!treeNode.IsExpanded)
                return;
            object node = BrowseNodeWithParent.GetNode(treeNode);
            if (node != null)
                expandedNodes.Add(node);
            foreach (TreeNode child in treeNode.Nodes)
                AddExpandedNodes(child, expandedNodes);
        }

        private void removeButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // The clicked button is passed as the control to give focus back to afterwards.
            RemoveSelectedNodes(sender as Control);
        }

        /// <summary>
        /// Removes the highlighted rows of the selected-nodes list, then restores focus. The
        /// requested control keeps focus if it is visible and enabled. Otherwise focus moves to the
        /// selected-nodes list when that list is usable. Nothing changes focus when
        /// afterActiveControl is null.
        /// </summary>
        private void RemoveSelectedNodes([CanBeNull] Control afterActiveControl)
        {
            var selectedIndexCollection = selectedNodesListView.SelectedIndices;
            if (selectedIndexCollection.Count > 0)
            {
                // The indices are copied because the live collection changes while rows are
                // removed.
                var array = new int[selectedIndexCollection.Count];
                selectedIndexCollection.CopyTo(array, 0);
                RemoveSelectedByIndexes(array);
            }

            if (afterActiveControl != null)
            {
                if ((afterActiveControl != null) && afterActiveControl.Visible && afterActiveControl.Enabled)
                {
                    if (ActiveControl != afterActiveControl)
                        ActiveControl = afterActiveControl;
                }
                else
                {
                    var listView = this.selectedNodesListView;
                    if ((listView != null) && listView.Visible && listView.Enabled && (ActiveControl != selectedNodesListView))
                        ActiveControl = selectedNodesListView;
                }
            }
        }

        /// <summary>
        /// Sorts the indices and removes from the highest down, so each removal leaves the lower
        /// indices valid. Example: [4, 1, 2] is sorted to [1, 2, 4] and rows 4, 2 and 1 are removed
        /// in that order. Each removed node's IsSelected is cleared.
        /// </summary>
        private void RemoveSelectedByIndexes([NotNull] int[] indexes)
        {
            // While this flag is set, the SelectedIndexChanged handler ignores the events caused
            // by the removals.
            _removingSelectedNodes = true;
            selectedNodesListView.BeginUpdate();
            try
            {
                Array.Sort(indexes);
                for (var i = indexes.Length - 1; i >= 0; i--)
                {
                    var index = indexes[i];
                    var nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(selectedNodesListView.Items[index]);
                    if (nodeWithParent != null)
                        nodeWithParent.IsSelected = false;
                    selectedNodesListView.Items.RemoveAt(index);
                    _eventSelectedInSelectedListChanged = true;
                }
            }
            finally
            {
                selectedNodesListView.EndUpdate();
                _removingSelectedNodes = false;
                // Raised once after all removals and after the flag is cleared, with false to show
                // it did not come from the list event itself.
                SelectedNodesListViewSelectedIndexChanged(selectedNodesListView, false);
            }
        }

        private void selectedNodesListView_DoubleClick([NotNull] object sender, [NotNull] EventArgs e)
        {
            // A double-click removes only when a remove button is enabled, so it follows the same
            // rules as the buttons.
            if (removeButton.Enabled || remove2Button.Enabled)
                RemoveSelectedNodes(sender as Control);
        }

        private void selectedLeavesListView_Enter([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (!_isActive)
                return;
            // Deferred with BeginInvoke so the work runs after the focus change has finished.
            BeginInvoke(new MethodInvoker(AfterSelectedLeavesListViewEnter));
        }

        private void AfterSelectedLeavesListViewEnter()
        {
            // Checked again because the control may become inactive before the deferred call runs.
            if (!_isActive)
                return;
            UpdateSelectedNode(selectedNodesListView, selectedNodesListView, true, null);
            SelectedNodeChanged(selectedNodesListView, true, false, false);
        }

        private void selectedNodesListView_KeyDown([NotNull] object sender, [NotNull] KeyEventArgs e)
        {
            // Ctrl+A selects every row. The modifiers must be exactly Control, and only in
            // multi-select mode.
            if ((e != null) && (e.KeyCode == Keys.A) && (e.Modifiers == Keys.Control) && selectedNodesListView.MultiSelect)
            {
                e.Handled = true;
                foreach (ListViewItem item in selectedNodesListView.Items)
                    item.Selected = true;
            }
        }

        private void selectedNodesListView_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Skips the events raised during bulk removal and while the list is hidden.
            if (_removingSelectedNodes)
                return;
            if (!selectedNodesListView.Visible)
                return;
            SelectedNodesListViewSelectedIndexChanged(sender, true);
        }

        /// <summary>
        /// Selection change handling runs before the selected-node display is updated. The flag
        /// tells a real list event apart from the call made after removals.
        /// </summary>
        private void SelectedNodesListViewSelectedIndexChanged([NotNull] object sender,
            bool fromSelectedNodesListViewSelectedIndexChanged)
        {
            SelectedNodeChanged(sender, false, fromSelectedNodesListViewSelectedIndexChanged, false);
            UpdateSelectedNode(sender, sender, false, null);
        }

        private void turnNodeInformationPaneOnOffToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            TurnNodeInformationPaneOnOff(!turnNodeInformationPaneOnOffToolStripMenuItem.Checked);
        }

        /// <summary>
        /// Shows or hides the node information pane, which sits either under the tree
        /// (nodeSplitter) or under the list (listBottomSplitter). With variable height, hiding
        /// saves the split position and sets it to 0. Showing restores the saved position, or
        /// NodeInformationBoxHeight when 0 was saved. Example: saved 0 and box height 120 gives
        /// 120. With fixed height the panel is only hidden or shown. Nothing happens when the menu
        /// item is not available.
        /// </summary>
        private void TurnNodeInformationPaneOnOff(bool on)
        {
            if (!turnNodeInformationPaneOnOffToolStripMenuItem.Available)
                return;
            if (!_options.NodeInformationPaneInListPanel)
            {
                if (!on)
                {
                    if (_options.NodeInformationVariableHeightAllowed)
                    {
                        _originalNodeSplitterPosition = nodeSplitter.SplitPosition;
                        nodeSplitter.SplitPosition = 0;
                    }
                    else
                        SetVisibleAndDock(nodePanel, false, DockStyle.Bottom);
                    turnNodeInformationPaneOnOffToolStripMenuItem.Checked = false;
                }
                else
                {
                    if (_options.NodeInformationVariableHeightAllowed)
                    {
                        nodeSplitter.SplitPosition = _originalNodeSplitterPosition == 0
                            ? _options.NodeInformationBoxHeight
                            : _originalNodeSplitterPosition;
                    }
                    else
                        SetVisibleAndDock(nodePanel, true, DockStyle.Bottom);
                    turnNodeInformationPaneOnOffToolStripMenuItem.Checked = true;
                }
            }
            else
            if (!on)
            {
                if (_options.NodeInformationVariableHeightAllowed)
                {
                    _originalListBottomSplitterPosition = listBottomSplitter.SplitPosition;
                    listBottomSplitter.SplitPosition = 0;
                }
                else
                    SetVisibleAndDock(listBottomPanel, false, DockStyle.Bottom);
                turnNodeInformationPaneOnOffToolStripMenuItem.Checked = false;
            }
            else
            {
                if (_options.NodeInformationVariableHeightAllowed)
                {
                    listBottomSplitter.SplitPosition = _originalListBottomSplitterPosition == 0
                        ? _options.NodeInformationBoxHeight
                        : _originalListBottomSplitterPosition;
                }
                else
                    SetVisibleAndDock(listBottomPanel, true, DockStyle.Bottom);
                turnNodeInformationPaneOnOffToolStripMenuItem.Checked = true;
            }
        }

        private void turnErrorsPaneOnOffToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            TurnErrorsPaneOnOff(!turnErrorsPaneOnOffToolStripMenuItem.Checked);
        }

        /// <summary>
        /// Shows or hides the errors pane. With the bottom splitter visible, hiding saves the split
        /// position, collapses and disables the splitter, and lowers both minimums. Showing
        /// restores the saved position as is. Without the splitter, the bottom panel's height is
        /// set directly.
        /// </summary>
        private void TurnErrorsPaneOnOff(bool on)
        {
            if (!turnErrorsPaneOnOffToolStripMenuItem.Available)
                return;
            if (!on)
            {
                if (_bottomSplitterVisible)
                {
                    exceptionPanel.Visible = false;
                    bottomPanel.MinimumSize = new Size(bottomPanel.MinimumSize.Width, _bottomPanelMinimumHeightWithoutErrorsPane);
                    bottomSplitter.MinSize = _bottomPanelMinimumHeightWithoutErrorsPane;
                    _originalBottomSplitterPosition = bottomSplitter.SplitPosition;
                    bottomSplitter.SplitPosition = 0;
                    bottomSplitter.Enabled = false;
                }
                else
                {
                    // The minimum height is lowered before the panel is shrunk, so the new height
                    // is not limited by the old minimum.
                    bottomPanel.MinimumSize = new Size(bottomPanel.MinimumSize.Width, _bottomPanelMinimumHeightWithoutErrorsPane);
                    exceptionPanel.Visible = false;
                    bottomPanel.Height = _bottomPanelMinimumHeightWithoutErrorsPane;
                }
                turnErrorsPaneOnOffToolStripMenuItem.Checked = false;
            }
            else
            {
                if (_bottomSplitterVisible)
                {
                    bottomSplitter.Enabled = true;
                    bottomSplitter.SplitPosition = _originalBottomSplitterPosition;
                    bottomSplitter.MinSize = _bottomPanelMinimumHeightWithErrorsPane;
                    bottomPanel.MinimumSize = new Size(bottomPanel.MinimumSize.Width, _bottomPanelMinimumHeightWithErrorsPane);
                    exceptionPanel.Visible = true;
                }
                else
                {
                    bottomPanel.Height = _bottomPanelMinimumHeightWithErrorsPane;
                    exceptionPanel.Visible = true;
                    bottomPanel.MinimumSize = new Size(bottomPanel.MinimumSize.Width, _bottomPanelMinimumHeightWithErrorsPane);
                }
                turnErrorsPaneOnOffToolStripMenuItem.Checked = true;
            }
        }

        private void turnCommandsPaneOnOffToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // This handler toggles the actions pane, using the actions pane menu item's check
            // state.
            TurnActionsPaneOnOff(!turnActionsPaneOnOffToolStripMenuItem.Checked);
        }

        private void TurnActionsPaneOnOff(bool on)
        {
            if (!turnActionsPaneOnOffToolStripMenuItem.Available)
                return;

            // With pane descriptors, showing and hiding is left to _actionsPane, and only the
            // check mark is kept in sync here.
            if (_usePaneDescriptors)
            {
                _actionsPane.TurnOnOff(on);
                turnActionsPaneOnOffToolStripMenuItem.Checked = on;
                return;
            }
            if (!on)
            {
                if (_options.ActionsPaneVariableWidthAllowed)
                {
                    _originalActionsSplitterPosition = actionsSplitter.SplitPosition;
                    actionsSplitter.SplitPosition = 0;
                }
                else
                    SetVisibleAndDock(rightPanel, false, DockStyle.Right);
                turnActionsPaneOnOffToolStripMenuItem.Checked = false;
            }
            else
            {
                if (_options.ActionsPaneVariableWidthAllowed)
                {
                    // A saved width of 0 means nothing was saved, so the default is the box width
                    // plus the right panel's horizontal padding. Example: 200 + 4 + 4 = 208.
                    actionsSplitter.SplitPosition = _originalActionsSplitterPosition == 0
                        ? _options.ActionsBoxWidth + rightPanel.Padding.Left + rightPanel.Padding.Right
                        : _originalActionsSplitterPosition;
                }
                else
                    SetVisibleAndDock(rightPanel, true, DockStyle.Right);
                turnActionsPaneOnOffToolStripMenuItem.Checked = true;
            }
        }

        private void upToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            UpClick(sender, null);
        }

        /// <summary>
        /// The first press while a tree is shown but not focused only focuses the tree. Otherwise
        /// it moves up from the clicked or selected node. Nothing moves when the node has no parent
        /// or its parent is the cache root. With only a list, or when the node is shown in the
        /// list, the path is set to the node's own path with list preference. Otherwise the path is
        /// set to the parent's path with tree preference. Each path change gets a new Guid stored
        /// in _setCurrentPathLineGuid.
        /// </summary>
        private void UpClick([NotNull] object sender, [CanBeNull] TreeNode clickedNode)
        {
            var hasTree = _options.ShowTreeWithBranches || _options.ShowTreeWithLeaves;
            if (hasTree && (ActiveControl != nodesTreeView))
            {
                ActiveControl = nodesTreeView;
                return;
            }
            var treeNode = clickedNode ?? _selectedTreeNode;
            if (treeNode != null)
            {
                var nodeWithParent = treeNode.Tag as BrowseNodeWithParent;
                if (nodeWithParent != null)
                {
                    var parentNodeWithParent = nodeWithParent.Parent;
                    if (parentNodeWithParent != null && !parentNodeWithParent.IsCacheRoot)
                    {
                        if (_options.ClearErrorsBoxBeforeSettingNewPath)
                            ResetExceptions();
                        var hasList = _options.ShowListWithBranches || _options.ShowListWithLeaves;
                        if (!hasTree && hasList)
                        {
                            SetPath(
                                nodeWithParent.NodePath, false, false, BrowseTerminalNodePlace.PreferList, false, null,
                                BrowseNodesCallBackFor.AllForNone, GenerateNewLineGuid(ref _setCurrentPathLineGuid, BrowseNodesControlStatus.SettingCurrentPath), false, true);
                        }
                        else if (hasList && ((nodeWithParent.Kinds & _showListNodeKinds) != 0))
                        {
                            SetPath(
                                nodeWithParent.NodePath, false, false, BrowseTerminalNodePlace.PreferList, false, null,
                                BrowseNodesCallBackFor.AllForNone, GenerateNewLineGuid(ref _setCurrentPathLineGuid, BrowseNodesControlStatus.SettingCurrentPath), false, true);

                        }
                        else
                        {
                            SetPath(
                                nodeWithParent.Parent.NodePath, false, false, BrowseTerminalNodePlace.PreferTree, false, null,
                                BrowseNodesCallBackFor.AllForNone, GenerateNewLineGuid(ref _setCurrentPathLineGuid, BrowseNodesControlStatus.SettingCurrentPath), false, false);
                        }
                    }
                }
            }

            // Focus ends on the tree whenever one is shown.
            if (hasTree)
                ActiveControl = nodesTreeView;
        }

        private void richTextBox_LinkClicked([NotNull] object sender, [NotNull] LinkClickedEventArgs e)
        {
            // Also returns when the click ends a mouse text selection, which delivers a null
            // LinkText.
            if (e.LinkText == null)
            {
                return;
            }
            // When the mouse is selecting and a link it clicked on, this event is fired and e.LinkText is null.
            // (This is clarified in Microsoft forums as of .net framework 4.5.1.)

            if (_options.LinkClickEnabled)
            {
                // Links open only when the options allow it.
                InternetUtilities.UserStartProcessOrOpenBrowser(this, e.LinkText, true);
            }
        }

        private void ActionsLabel_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Clicking the label moves focus into the menu panel and selects one of its items.
            _menuPanel.Select();
            _menuPanel.SelectAnyItem();
        }

        private void backToolStripButton1_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            _markerManager.GoToBackward();
        }

        private void backToolStripButton1_DropDownOpening([NotNull] object sender, [NotNull] EventArgs e)
        {
            // The history drop-down is rebuilt each time it opens. Every entry shows the node's
            // display name, a path tooltip and a check mark on the current position, and its Tag
            // holds the history index used when it is clicked. A node is looked up only to get its
            // name and image, so entries whose node is not found get no image.
            backToolStripButton1.DropDownItems.Clear();
            _markerManager.DoNodePathAction(int.MaxValue, _options.MaxDisplayedItemCountOnBackwardButton, (index, nodePath, isCurrent) =>
            {
                if (nodePath != null)
                {
                    var nodePathArray = nodePath.ToArray();
                    var nodeWithParent = FindNodeWithParentByNodePath(nodePathArray, false, BrowseNodeKinds.All, false, false, true, null);
                    var menuItem = new ToolStripMenuItem(BrowseNodeWithParent.GetNodeDisplayName(_browseNodesTexts, _nodePresentation, nodePathArray, BrowseNodesFormView.None, nodeWithParent))
                    {
                        ToolTipText = BrowseNodeWithParent.ConvertToDisplayString(_browseNodesTexts, _nodePresentation, nodePathArray, _options.UseNodeBrowseNameInPathTextFormat, nodeWithParent),
                        Checked = isCurrent,
                        Tag = index
                    };
                    if (nodeWithParent != null && _typeDescriptions != null)
                    {
                        menuItem.ImageKey = _typeDescriptions.GetNodeImageKey(nodeWithParent, BrowseNodesFormView.ToolsMenu);
                        menuItem.ImageScaling = ToolStripItemImageScaling.None;
                    }
                    backToolStripButton1.DropDownItems.Add(menuItem);
                }
            });
        }

        private void backToolStripButton1_DropDownClosed([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Clearing on close keeps stale entries from showing up the next time.
            backToolStripButton1.DropDownItems.Clear();
        }

        private void backToolStripButton1_DropDownItemClicked([NotNull] object sender, [NotNull] ToolStripItemClickedEventArgs e)
        {
            // Items without an int Tag are ignored.
            if (e.ClickedItem?.Tag is int index)
            {
                _markerManager.GoTo(index);
            }
        }

        private void forwardToolStripButton1_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            _markerManager.GoToForward();
        }

        private void deleteNodeToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // The delete button's Tag is passed along with the menu item's TreeNode Tag. The
            // second is null when the sender is not a menu item or its Tag is not a TreeNode.
            DeleteNode(deleteNodeToolStripButton.Tag, (sender as ToolStripMenuItem)?.Tag as TreeNode);
        }
    }
}
