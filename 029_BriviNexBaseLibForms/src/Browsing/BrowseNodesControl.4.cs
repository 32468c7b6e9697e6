/*
 * Keeps the browse tree view, the nodes list view and the selected-nodes list in step after nodes
 * are edited, added, selected, expanded, refreshed or removed. Selection in the tree is the hub:
 * nodesTreeView_AfterSelectInternal stores `_selectedTreeNode` and then updates the labels,
 * filters, leaves, buttons and selection list from it, and most other paths end up calling it or
 * reading that field. Updating a node is passed to `_typeDescriptions`, which can ask for more
 * tree nodes to be browsed again through UpdateRequestedNodes. Expanding and refreshing register a
 * callback object on the node's BrowseNodeWithParent before they start the tree action or
 * BrowseChildrenFrom, so the callback is in place when the browse work runs. The shared state
 * includes `_selectedTreeNode`, `_newAddedNode`, `_isActive` and `_isActiveGuid`, and
 * `_callAfterEnter`, which NodesListViewSelect lowers only around its Select() call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.ComponentModel;
using BriviNex.BaseLib.Forms.Design;
using BriviNex.BaseLib.Xml;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// A user-control presenting a user interface for browsing a node structure.
    /// </summary>
    [ToolboxItem(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Annotations.Designable]
    [ComVisible(false)]
    public partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer
    {
        private void viewsCheckBox_Leave([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Each designer event handler below first rejects a null sender or event-args object
            // through ContractUtils, matching the ArgumentNullException contract documented on
            // FocusItem.
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        /// <summary>
        /// Rejects a null nodes collection before anything else; the callers here pass a
        /// one-element collection holding the node that was just added or edited, with
        /// removePreviousItems false and onlyAddNew true.
        /// </summary>
        [CanBeNull]
        private TreeNode UpdateItems([CanBeNull] TreeView treeView, [CanBeNull] TreeNode parentTreeNode,
            [NotNull] Collection<BrowseNodeWithParent> nodes, BrowseNodesFormViews view,
            BrowseNodeKinds kinds, bool removePreviousItems, bool onlyAddNew, int maxErrorMessageCountInToolTip)
        {
            ContractUtils.RequiresNotNull(nodes, nameof(nodes));
            return null;
        }


        [CanBeNull]
        private TreeNode UpdateTreeNode([CanBeNull] TreeNode treeNode, [CanBeNull] BrowseNodeWithParent newNodeWithParent,
            BrowseNodesFormViews view, BrowseNodeKinds showKindsInTree, [CanBeNull] Font defaultFont,
            int maxErrorMessageCountInToolTip)
        {
            // The update can report tree nodes whose children must be browsed again; it collects
            // them here so they are handled only after the update of treeNode is finished.
            var requestedUpdateNodes = new Collection<TreeNode>();
            TreeNode resultTreeNode = null;
            // When no type descriptions are set, the result stays null and the collection stays
            // empty, so UpdateRequestedNodes below does nothing.
            if (_typeDescriptions != null)
                resultTreeNode = _typeDescriptions.UpdateTreeNode(treeNode, newNodeWithParent, view,
                    showKindsInTree, defaultFont, maxErrorMessageCountInToolTip, requestedUpdateNodes);
            // Runs after the delegated update so that any node flagged during it sees the updated
            // tree when its children are browsed.
            UpdateRequestedNodes(requestedUpdateNodes);
            return resultTreeNode;
        }


        private void UpdateRequestedNodes([CanBeNull] ICollection<TreeNode> requestedUpdateNodes)
        {
            // Null and empty collections both return at once, so callers may pass either.
            if (requestedUpdateNodes == null)
                return;
            if (requestedUpdateNodes.Count == 0)
                return;

            foreach (var node in requestedUpdateNodes)
            {
                // Branch is always OR-ed into the tree kinds so that branch children are fetched
                // even when `_showTreeNodeKinds` does not include them; the remaining flags are
                // the same fixed values for every requested node.
                BrowseChildrenFrom(node, _showTreeNodeKinds | BrowseNodeKinds.Branch, false, false, BrowseNodeKinds.None, false,
                    false);
            }
        }


        private void nodesTreeView_AfterLabelEdit([NotNull] object sender, [NotNull] NodeLabelEditEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        /// <summary>
        /// Finishes an in-tree add or rename in one of two ways: if the resulting node equals the
        /// edited node (compared with ==) and a tree node exists for it, that tree node is
        /// refreshed in place; otherwise the new node is inserted under parentTreeNode, selected,
        /// and any edited placeholder node is deleted. `_newAddedNode` is cleared on every path,
        /// including when newNodeWithParent is null.
        /// </summary>
        private void AfterAddNewNodeToTreeView([CanBeNull] TreeNode parentTreeNode, [CanBeNull] TreeNode editedTreeNode,
            [CanBeNull] BrowseNodeWithParent editedNodeWithParent, [CanBeNull] BrowseNodeWithParent newNodeWithParent)
        {
            if (newNodeWithParent != null)
            {
                if ((newNodeWithParent == editedNodeWithParent) && editedTreeNode != null)
                {
                    // Update editedNode
                    _newAddedNode = null;
                    // Refreshes editedTreeNode itself, using the same tree kinds plus Branch and
                    // the same tooltip error limit as the rest of the tree.
                    UpdateTreeNode(editedTreeNode, null, BrowseNodesFormViews.Tree,
                        _showTreeNodeKinds | BrowseNodeKinds.Branch, nodesTreeView.Font,
                        _options.MaxErrorMessageCountInToolTipInNodesTree);
                    // forceUpdate must be true because the selected node usually has not changed,
                    // so without it the labels, filters and leaves would not pick up the edit.
                    nodesTreeView_AfterSelectInternal(nodesTreeView.SelectedNode, true);
                    // The parent's text is refreshed as well, since it may reflect its children.
                    UpdateTreeNodeText(parentTreeNode, null);
                    UpdateSelectedNodesListAfterChangeNodes();
                    // BeginInvoke posts the sort to the message queue, so it runs after the
                    // current label-edit processing has finished rather than in the middle of it.
                    BeginInvoke(new MethodInvoker(ReSortTreeView));
                }
                else
                {
                    // Add the node
                    var selectItem = UpdateItems(nodesTreeView, parentTreeNode,
                        new Collection<BrowseNodeWithParent> { newNodeWithParent }, BrowseNodesFormViews.Tree,
                        newNodeWithParent.Kinds, false, true, _options.MaxErrorMessageCountInToolTipInNodesTree);
                    // UpdateItems may return null, in which case the current tree selection is
                    // kept.
                    if (selectItem != null)
                        nodesTreeView.SelectedNode = selectItem;
                    // The edited placeholder is removed only after the new node has been inserted
                    // and possibly selected.
                    if (editedTreeNode != null)
                    {
                        // Delete the node in tree
                        DeleteNodeInTree(editedTreeNode);
                    }
                }
            }
            _newAddedNode = null;
        }


        private void ReSortTreeView()
        {
            var save = nodesTreeView.SelectedNode; // Sort() destroys the selected node...?
            nodesTreeView.Sort();
            // Puts the previously selected node back after Sort() so the selection survives
            // re-ordering.
            nodesTreeView.SelectedNode = save;
        }


        private void nodesTreeView_AfterSelect([NotNull] object sender, [NotNull] TreeViewEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        /// <summary>
        /// Records the selected tree node and, when it differs from the stored one or forceUpdate
        /// is set, refreshes every panel that depends on it, returning true; otherwise it returns
        /// false and does only the assignment. Example: selecting the already-selected node with
        /// forceUpdate false returns false and nothing is reloaded.
        /// </summary>
        private bool nodesTreeView_AfterSelectInternal([CanBeNull] TreeNode selectedTreeNode,
            bool forceUpdate, bool resetExceptions = true)
        {
            // changed must be computed before the field is overwritten on the next line.
            bool changed = (_selectedTreeNode != selectedTreeNode);
            _selectedTreeNode = selectedTreeNode;
            if (forceUpdate || changed)
            {
                // Labels and filter grids are updated first, so the leaves browse that follows
                // sees the current filters.
                UpdateLabels(new Label[] { treeLabel, listLabel, branchesFilterLabel, leavesFilterLabel, nodeInformationLabel }, BrowseNodeWithParent.GetNodeWithParent(_selectedTreeNode), false);
                UpdateFilter(branchesFilterPropertyGrid, _selectedTreeNode, true, false);
                UpdateFilter(leavesFilterPropertyGrid, _selectedTreeNode, true, false);
                UpdateHasChildren(_selectedTreeNode);
                // resetExceptions is passed through to the leaves browse; it defaults to true.
                BrowseLeavesFrom(_selectedTreeNode, true, resetExceptions);
                // A null selection passes a null TreeView rather than dereferencing the node.
                UpdateSelectedNode(_selectedTreeNode, (_selectedTreeNode == null) ? null : _selectedTreeNode.TreeView, false);
                UpdateAddNewControl(_selectedTreeNode);
                UpdateRefreshButton(_selectedTreeNode);
                UpdateUpButton(_selectedTreeNode);
                UpdateExpandButtons(_selectedTreeNode);
                // SelectedNodeChanged is raised last, after all dependent controls reflect the new
                // selection.
                SelectedNodeChanged(nodesTreeView, false, false);
                return true;
            }
            return false;
        }


        private void nodesTreeView_BeforeLabelEdit([NotNull] object sender, [NotNull] NodeLabelEditEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        private void nodesTreeView_BeforeCollapse([NotNull] object sender, [NotNull] TreeViewCancelEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        private void nodesTreeView_BeforeExpand([NotNull] object sender, [NotNull] TreeViewCancelEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
            Contract.Requires(e.Node != null);
        }


        private void nodesTreeView_BeforeSelect([NotNull] object sender, [NotNull] TreeViewCancelEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        private void nodesTreeView_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        private void nodesTreeView_Enter([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        private bool IsNodeEditing()
        {
            return _nodeEditing;
        }


        /// <summary>
        /// Expands treeNode and its descendants, and returns without work for a null node or when
        /// count is greater than 3.
        /// </summary>
        private void ExpandAll([CanBeNull] TreeNode treeNode, int count = 0)
        {
            if (treeNode == null)
                return;
            if (count > 3)
                return;
            // A collapsed node with children is expanded through the callback mechanism; a node
            // that is already expanded, or has no children, goes to the else branch and each of
            // its children is visited.
            if (!treeNode.IsExpanded && (treeNode.Nodes.Count > 0))
            {
                var nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(treeNode);
                if (nodeWithParent != null)
                {
                    // The parameters capture the node, the count, the current `_isActiveGuid` and
                    // a new Guid for this request, so the callback can be matched to this call.
                    var tuple = new ExpandAllCallBackParameters(treeNode, count, _isActiveGuid, Guid.NewGuid());
                    // The callback must be registered before Expand(), because Expand() raises the
                    // before-expand event synchronously.
                    nodeWithParent.SetCallBack(BrowseNodeKinds.Branch, Call, tuple);
                    treeNode.Expand();
                }
            }
            else
            {
                foreach (TreeNode node in treeNode.Nodes)
                    ExpandAll(node);
            }
        }


        /// <summary>
        /// Expands a collapsed node that has children by registering a
        /// CollapseSublevelCallBackParameters callback and then calling Expand(); a node that is
        /// already expanded, or has no children, has its sublevel collapsed straight away instead.
        /// </summary>
        private void ExpandThis([CanBeNull] TreeNode treeNode)
        {
            if (treeNode == null)
                return;

            if (!treeNode.IsExpanded && (treeNode.Nodes.Count > 0))
            {
                BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(treeNode);
                if (nodeWithParent != null)
                {
                    var tuple = new CollapseSublevelCallBackParameters(treeNode, _isActiveGuid, Guid.NewGuid());
                    nodeWithParent.SetCallBack(BrowseNodeKinds.Branch, Call, tuple);
                    treeNode.Expand(); // Synchronously calls nodesTreeView_BeforeExpand
                }
            }
            else
            {
                // Reached also for a leaf tree node with no children, which is passed to
                // CollapseSublevel unchanged.
                CollapseSublevel(treeNode);
            }
        }


        private void nodesTreeView_KeyDown([NotNull] object sender, [NotNull] KeyEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        private void nodesTreeView_Leave([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        private void deleteNodeToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        private void filterApplyButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        private void filterCancelButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        private void filterDefaultButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        private void listViewsMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        [SecuritySafeCritical]
        private void leavesFilterPropertyGrid_SelectedObjectsChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        private void leavesFilterPropertyGrid_Enter([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        private void leavesFilterPropertyGrid_Leave([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        private void nodesListView_BeforeLabelEdit([NotNull] object sender, [NotNull] LabelEditEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        private void nodesListView_AfterLabelEdit([NotNull] object sender, [NotNull] LabelEditEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        private void AfterAddNewNodeCancel()
        {
            // Focus goes back to the item that was focused before editing began only if that item
            // still carries a browse node and is still in the list; otherwise focus is left as it
            // is.
            if ((_nodesListViewFocusedItemBeforeBeginEdit != null) &&
                (BrowseNodeWithParent.GetNode(_nodesListViewFocusedItemBeforeBeginEdit) != null) &&
                nodesListView.Items.Contains(_nodesListViewFocusedItemBeforeBeginEdit))
            {
                FocusItem(_nodesListViewFocusedItemBeforeBeginEdit);
            }
        }

        /// <param name="item">The item to set.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="item"/> is a null reference.</para>
        /// </exception>
        private void FocusItem([NotNull] ListViewItem item, bool focused = true)
        {
            ContractUtils.RequiresNotNull(item, nameof(item));
        }


        /// <summary>
        /// Finishes an add or rename in the nodes list: when the result equals the edited node and
        /// a list item exists, that item is refreshed in place; otherwise the new node is added to
        /// both the list and the tree, focused, and any edited placeholder item is deleted. Nothing
        /// happens when newNodeWithParent is null.
        /// </summary>
        private void AfterAddNewNodeToListView([CanBeNull] ListViewItem editedListViewItem,
            [CanBeNull] BrowseNodeWithParent editedNodeWithParent, [CanBeNull] BrowseNodeWithParent newNodeWithParent)
        {
            if (newNodeWithParent != null)
            {
                if ((newNodeWithParent == editedNodeWithParent) && editedListViewItem != null)
                {
                    // Update the item
                    if (_typeDescriptions != null)
                    {
                        _typeDescriptions.UpdateListViewItem(editedListViewItem, editedNodeWithParent,
                            nodesListView.Columns, BrowseNodesFormViews.List, nodesListView.Font, false,
                            _options.MaxErrorMessageCountInToolTipInNodesList);
                        // Sorting can move the edited item, so the focused item is scrolled into
                        // view only after the sort.
                        nodesListView.Sort();
                        if (nodesListView.FocusedItem != null)
                            nodesListView.EnsureVisible(nodesListView.FocusedItem.Index);
                        // Mirrors the edit into the tree under the selected tree node, so that a
                        // branch renamed in the list also shows its new state in the tree.
                        UpdateItems(nodesTreeView, _selectedTreeNode,
                            new Collection<BrowseNodeWithParent> { editedNodeWithParent }, BrowseNodesFormViews.Tree,
                            _showTreeNodeKinds | BrowseNodeKinds.Branch, false, true,
                            _options.MaxErrorMessageCountInToolTipInNodesTree);
                    }

                    // Both update paths share this tail only in the in-place case: the selection
                    // list is refreshed and the selection-change handling is forced to run.
                    UpdateSelectedNodesListAfterChangeNodes();
                    NodesListViewSelectedIndexChanged(nodesListView, true);
                    // In single-select mode the edited item is re-selected, so the selection
                    // follows it after the sort.
                    if (!_multiSelect)
                        editedListViewItem.Selected = true;
                }
                else
                {
                    // Add the node
                    var nodeWithParentCollection = new Collection<BrowseNodeWithParent> { newNodeWithParent };
                    // The list entry is added under the node of the selected tree node, since the
                    // list shows that node's children.
                    var itemAdded = UpdateItems(nodesListView,
                        BrowseNodeWithParent.GetNodeWithParent(_selectedTreeNode), nodeWithParentCollection,
                        BrowseNodesFormViews.List, newNodeWithParent.Kinds, false, false, true, false,
                        _options.MaxErrorMessageCountInToolTipInNodesList);
                    // The same one-element collection is also applied to the tree, with tree kinds
                    // plus Branch.
                    UpdateItems(nodesTreeView, _selectedTreeNode,
                        nodeWithParentCollection, BrowseNodesFormViews.Tree,
                        _showTreeNodeKinds | BrowseNodeKinds.Branch, false, true,
                        _options.MaxErrorMessageCountInToolTipInNodesTree);

                    if (itemAdded != null)
                    {
                        FocusItem(itemAdded);
                        nodesListView.EnsureVisible(itemAdded.Index);
                        // Auto-selects the new item only for a fresh add in single-select mode;
                        // when it replaces an edited placeholder, the selection is left as it is.
                        if ((editedListViewItem == null) && !_multiSelect)
                            itemAdded.Selected = true;
                    }
                    // The placeholder item is deleted only after the new item has been added and
                    // focused.
                    if (editedListViewItem != null)
                    {
                        // Delete the node in list
                        DeleteNodeInListView(new[] { editedListViewItem });
                    }
                }
            }
        }


        private void leavesListView_DoubleClick([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        private void leavesListView_Enter([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        /// <summary>
        /// `_callAfterEnter` is lowered only while Select() runs and raised again before AfterEnter
        /// is called directly, so the enter processing runs once, here, in a known order.
        /// </summary>
        private void NodesListViewSelect()
        {
            _callAfterEnter = false;
            nodesListView.Select();
            _callAfterEnter = true;
            AfterEnter();
        }


        /// <summary>
        /// Does nothing while the control is inactive; otherwise it checks focus, then reports the
        /// list as the source of the selection, then updates the selected node from the list.
        /// </summary>
        private void AfterEnter()
        {
            if (!_isActive)
                return;
            TestFocused(true);
            SelectedNodeChanged(nodesListView, true, false);
            UpdateSelectedNode(nodesListView, nodesListView, true);
        }


        /// <summary>
        /// With restart true, a new thread is started only if one was started before; with restart
        /// false, a new one is always started. Each start replaces `_sendKeyThread` and passes the
        /// thread object itself to the object overload.
        /// </summary>
        private void SendKeyAfterDelay(bool restart)
        {
            if (restart && (_sendKeyThread == null))
                return;
            // IsBackground means this thread does not keep the process alive on exit.
            _sendKeyThread = new Thread(SendKeyAfterDelay) { IsBackground = true };
            _sendKeyThread.Start(_sendKeyThread);
        }


#pragma warning disable RECS0165
        private void SendKeyAfterDelay([NotNull] object thread)
#pragma warning restore RECS0165
        {
            ContractUtils.RequiresNotNull(thread, nameof(thread));
        }

        private void nodesListView_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        private void nodesListView_ItemSelectionChanged([NotNull] object sender, [NotNull] ListViewItemSelectionChangedEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        private void nodesListView_FocusedItemChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        private void nodesListView_KeyDown([NotNull] object sender, [NotNull] KeyEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        private void nodesListView_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        private void leavesListView_Leave([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        private void selectedNodesListView_Leave([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        private void nodesListView_MouseDown([NotNull] object sender, [NotNull] MouseEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        private void refreshToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        /// <summary>
        /// Drops the browseable's cache for the selected node before reloading it, except for the
        /// cache root and for entries without an underlying node, then refreshes the selected tree
        /// node with images.
        /// </summary>
        private void RefreshClick()
        {
            BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(_selectedTreeNode);
            if ((nodeWithParent != null) && (!nodeWithParent.IsCacheRoot) && (nodeWithParent.Node != null))
                _browseable.InvalidateCache(nodeWithParent.Node);
            RefreshTreeNode(_selectedTreeNode, true);
        }


        /// <summary>
        /// Reloads the children of treeNode. When it is the selected node, it first sets
        /// `_eventCurrentPathAfterSelectInTree`, clears the cached identification and information,
        /// and updates the form information. The branch and leaf update flags are then reset so the
        /// browse does not treat the node as current.
        /// </summary>
        private void RefreshTreeNode([CanBeNull] TreeNode treeNode, bool refreshImages)
        {
            if (treeNode == _selectedTreeNode)
            {
                _eventCurrentPathAfterSelectInTree = true;
                _nodeWithParentIdentification = null;
                _nodeWithParentInformation = null;
                UpdateFormInformation();
            }

            BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(treeNode);
            if (nodeWithParent != null)
            {
                nodeWithParent.ResetIsUpdated(BrowseNodeWithParent.KindIndex.Branches);
                nodeWithParent.ResetIsUpdated(BrowseNodeWithParent.KindIndex.Leaves);
            }

            // The kinds start as the list kinds; an expanded node also needs its tree children.
            // Example: a collapsed node reloads only `_showListNodeKinds`, while an expanded one
            // reloads those plus `_showTreeNodeKinds` and Branch.
            BrowseNodeKinds kinds = _showListNodeKinds;

            if ((treeNode != null) && treeNode.IsExpanded)
            {
                kinds |= _showTreeNodeKinds | BrowseNodeKinds.Branch;
            }

            // Resetting image Guids is skipped unless refreshImages is set and both the node and
            // `_typeDescriptions` exist.
            if (refreshImages && (nodeWithParent != null) && (_typeDescriptions != null))
            {
                var nodesWithImage = new List<Guid>();
                foreach (BrowseNodeWithParent child in nodeWithParent.Nodes)
                {
                    Guid imageGuid = BrowseTypeDescriptions.ResetNodeImageGuid(child);
                    // Guid.Empty comes back for a child with no image, so only real image ids are
                    // collected.
                    if (imageGuid != Guid.Empty)
                        nodesWithImage.Add(imageGuid);
                }

                // The image-removal callback is registered only when at least one image was reset,
                // and with the same kinds as the browse below, so it is tied to that reload.
                if (nodesWithImage.Count > 0)
                {
                    var parameters = new RemoveUnusedImagesCallBackParameters(nodesWithImage, _isActiveGuid, Guid.NewGuid());
                    nodeWithParent.SetCallBack(kinds, Call, parameters);
                }
            }

            // Started after the update flags are reset and the callback is set, since both have to
            // be in place when the browse runs.
            BrowseChildrenFrom(treeNode, kinds, false, true, BrowseNodeKinds.None, true, true);
        }


        private void removeButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        /// <summary>
        /// Removes the entries selected in selectedNodesListView, then moves focus to
        /// afterActiveControl if it is visible and enabled, or else back to selectedNodesListView
        /// if that is usable. When afterActiveControl is null, focus is not changed.
        /// </summary>
        private void RemoveSelectedNodes([CanBeNull] Control afterActiveControl)
        {
            ListView.SelectedIndexCollection selectedIndices = selectedNodesListView.SelectedIndices;
            int selectedCount = selectedIndices.Count;
            if (selectedCount > 0)
            {
                // The indices are copied into an array first, because SelectedIndices is a live
                // view of the list and would change as entries are removed.
                var indexes = new int[selectedIndices.Count];
                selectedIndices.CopyTo(indexes, 0);
                RemoveSelectedByIndexes(indexes);
            }

            if (afterActiveControl != null)
            {
                if (afterActiveControl.Visible && afterActiveControl.Enabled)
                {
                    // Assigning only when different avoids re-activating a control that is already
                    // active.
                    if (ActiveControl != afterActiveControl)
                        ActiveControl = afterActiveControl;
                }
                else
                    if (selectedNodesListView.Visible && selectedNodesListView.Enabled &&
                    (ActiveControl != selectedNodesListView))
                    ActiveControl = selectedNodesListView;
            }
        }


        private void RemoveSelectedByIndexes([NotNull] int[] indexes)
        {
            ContractUtils.RequiresNotNull(indexes, nameof(indexes));
        }


        private void selectedNodesListView_DoubleClick([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        private void selectedLeavesListView_Enter([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }


        /// <summary>
        /// Does nothing while inactive; unlike AfterEnter, it updates the selected node before it
        /// reports the selection change, and it does not check focus.
        /// </summary>
        private void AfterSelectedLeavesListViewEnter()
        {
            if (!_isActive)
                return;
            UpdateSelectedNode(selectedNodesListView, selectedNodesListView, true);
            SelectedNodeChanged(selectedNodesListView, true, false);
        }
    }
}
