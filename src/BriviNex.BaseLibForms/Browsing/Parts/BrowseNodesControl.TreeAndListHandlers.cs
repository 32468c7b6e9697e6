/*
 * Event handlers for the node-browsing control's tree view, list view, filter property grid and
 * toolbar buttons. Tree handlers look up the BrowseNodeWithParent behind each TreeNode and use it
 * to veto collapse, expansion or selection; expansion also starts BrowseChildrenFrom. ExpandAll
 * and ShowThisLevel register a BranchesForPart callback on a node before expanding it, so more
 * work can run once its branches arrive. List handlers run inline label editing through
 * _nodePresentation, turn double-click or Return into navigation or confirmation, filter
 * selection, and start a background thread that sends a Ctrl key after the double-click interval.
 * Handlers share state in fields: _nodeEditing, _lastMouseClickListNode,
 * _rightClickOnSelectedItemOrClickOnIconOrTextOfLastMouseClickListNode, _sendKeyThread,
 * _sendKeyDone, _callAfterEnter and _eventSelectedInListChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Forms.Testing;
using BriviNex.BaseLib.Runtime;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    #region BrowseNodesControl

    /// <summary>
    ///   A control for browsing and selecting a node.
    /// </summary>
    internal partial class BrowseNodesControl : UserControl, IBrowseNodesControl
    {
        /// <summary>
        /// Blocks collapsing of a tree node that has no BrowseNodeWithParent or whose Level is
        /// below _minimumLevel. For example, with _minimumLevel 2 a node at level 1 always stays
        /// expanded.
        /// </summary>
        void nodesTreeView_BeforeCollapse([NotNull] object sender, [NotNull] TreeViewCancelEventArgs e)
        {
            BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(e.Node);
            if (nodeWithParent == null)
            {
                e.Cancel = true;
                return;
            }
            if (nodeWithParent.Level < _minimumLevel)
            {
                e.Cancel = true;
                return;
            }
        }

        void nodesTreeView_BeforeExpand([NotNull] object sender, [NotNull] TreeViewCancelEventArgs e)
        {
            BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(e.Node);
            // A node flagged TreeNodeDoNotBrowseBeforeExpand has only its ClearDummyNode pass
            // (second argument false) and expands without a browse.
            if (nodeWithParent?.TreeNodeDoNotBrowseBeforeExpand ?? false)
            {
                ClearDummyNode(e.Node, false);
            }
            else
            {
                // doNotBrowse is true only when a wrapper exists and is not yet updated for the
                // shown tree kinds plus Branch; a missing wrapper gives false.
                bool doNotBrowse = (nodeWithParent != null) && !nodeWithParent.IsUpdated(_showTreeNodeKinds | BrowseNodeKinds.Branch);
                // Non-short-circuit | makes ClearDummyNode run every time. The expansion is
                // cancelled if it returns true, if the node is not updated, or if
                // IsTreeNodeUpdated is false; a null wrapper makes the last test false.
                e.Cancel = ClearDummyNode(e.Node, true) | doNotBrowse | nodeWithParent?.IsTreeNodeUpdated == false;
                // Browsing starts even when the expansion was just cancelled. For a user Expand or
                // Collapse action only Error information is requested; other actions request
                // Default.
                BrowseChildrenFrom(e.Node, _showTreeNodeKinds | BrowseNodeKinds.Branch, isExpand: true, forceUpdate: false, forceRefreshView: BrowseNodeKinds.None, selectedTreeNodeChanged: false, refresh2017: false,
                    informationTypesToUpdate: e.Action == TreeViewAction.Expand || e.Action == TreeViewAction.Collapse ? BrowseNodeInformationTypes.Error : BrowseNodeInformationTypes.Default
                    );
            }
        }

        /// <summary>
        /// Selection is cancelled when the node has no wrapper, when CanFocusOrSelect is false, or
        /// when it is below _minimumLevel. While the node is updating, only user-driven selections
        /// are cancelled; TreeViewAction.Unknown, used for programmatic selection, passes.
        /// _markerManager records a marker only for a selection that is allowed.
        /// </summary>
        void nodesTreeView_BeforeSelect([NotNull] object sender, [NotNull] TreeViewCancelEventArgs e)
        {
            if (e.Node != null)
            {
                BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(e.Node);
                if (nodeWithParent == null)
                {
                    e.Cancel = true;
                }
                else
                {
                    if (!nodeWithParent.CanFocusOrSelect)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        if (nodeWithParent.IsUpdating)
                        {
                            if (e.Action != TreeViewAction.Unknown)
                            {
                                e.Cancel = true;
                            }
                        }
                    }
                    if (nodeWithParent.Level < _minimumLevel)
                    {
                        e.Cancel = true;
                    }
                }
                if (!e.Cancel)
                {
                    _markerManager.CreateMarker();
                }
            }
        }

        void nodesTreeView_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // With this option set, any click in the tree clears the error box.
            if (_options.ClearErrorsBoxAfterClickInNodesListOrTree)
            {
                ResetExceptions();
            }
        }

        void nodesTreeView_Enter([NotNull] object sender, [NotNull] EventArgs e)
        {
            // On entering the tree, the selected node is refreshed with the tree as its source,
            // and the Up button is updated with focus set to true.
            UpdateSelectedNode(sender, sender, true);
            SelectedNodeChanged(nodesTreeView, true);
            UpdateUpButton(nodesTreeView.SelectedNode, true);
        }

        /// <summary>
        /// Reads the flag that nodesListView_BeforeLabelEdit sets when it starts inline editing in
        /// the list.
        /// </summary>
        bool IsNodeEditing()
        {
            return _nodeEditing;
        }

        #region ExpandAll

        /// <summary>
        /// Recursively expands a subtree. count is the current depth and it stops past 3 when
        /// nodesToExpand is null, or past 10 when a set limits which nodes expand. Example:
        /// ExpandAll(node) handles depths 0 to 3 and returns at 4.
        /// </summary>
        void ExpandAll([CanBeNull] TreeNode treeNode, int count = 0, [CanBeNull] [ItemNotNull] HashSet<Object> nodesToExpand = null)
        {
            if (treeNode?.TreeView == null) return;

            if (count > ((nodesToExpand == null) ? 3 : 10))
                return;

            BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(treeNode);
            // Nodes without a wrapper, dead nodes and deleted nodes end the recursion.
            if ((nodeWithParent == null) || nodeWithParent.IsDead || nodeWithParent.IsDeleted) return;

            // When a set is given, only nodes whose underlying node is in it are expanded; other
            // nodes and their subtrees are skipped.
            if ((nodesToExpand == null) || (nodesToExpand.Contains(BrowseNodeWithParent.GetNode(treeNode))))
            {
                // Not sure whether it is OK to call expand all from BranchesForPart call back so that
                //   current nodes are always expanded. So lets do this in case when node is not expanded.
                if ((treeNode != null) && (!treeNode.IsExpanded) && (treeNode.Nodes != null) && (treeNode.Nodes.Count > 0)) // For Service mode we must also ask Nodes.Count
                {
                    // For a collapsed node with children, the next depth, the set, the control's
                    // _isActiveGuid and a new Guid are packed for the BranchesForPart callback
                    // handled by Call. The recursion goes on from there instead of here.
                    var expandAllCallBackParameters =
                        new ExpandAllCallBackParameters(treeNode, count + 1, nodesToExpand,
                            _isActiveGuid, Guid.NewGuid());
                    nodeWithParent.SetCallBack(BrowseNodesCallBackFor.BranchesForPart, Call,
                        expandAllCallBackParameters);
                    // Expand is called only when the node is not updating; otherwise the
                    // registered callback is left waiting.
                    if (!nodeWithParent.IsUpdating)
                        treeNode.Expand();
                }
                else
                {
                    foreach (TreeNode tn in treeNode.Nodes)
                    {
                        // Children of an expanded or childless node are queued on the UI message
                        // loop with BeginInvoke, one level deeper. Deep trees are therefore
                        // processed over several message-loop turns rather than in one nested
                        // call.
                        this.BeginInvoke(new MethodInvoker(() => ExpandAll(tn, count + 1, nodesToExpand)));
                    }
                }
            }
        }

        #endregion

        #region ShowThisLevel

        /// <summary>
        /// Shows only one level below treeNode. A collapsed node with children gets a
        /// CollapseSublevel callback for BranchesForPart and is expanded. An already expanded node
        /// has its children collapsed at once.
        /// </summary>
        void ShowThisLevel([CanBeNull] TreeNode treeNode)
        {
            if ((treeNode != null) && (treeNode.TreeView != null))
            {
                if ((treeNode != null) && (!treeNode.IsExpanded) && (treeNode.Nodes != null) && (treeNode.Nodes.Count > 0)) // For Service mode we must also ask Nodes.Count
                {
                    BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(treeNode);
                    // Dead, deleted or unwrapped nodes are left untouched.
                    if ((nodeWithParent == null) || nodeWithParent.IsDead || nodeWithParent.IsDeleted) return;

                    var collapseSublevelCallBackParameters =
                        new CollapseSublevelCallBackParameters(treeNode,
                            _isActiveGuid, Guid.NewGuid());
                    nodeWithParent.SetCallBack(BrowseNodesCallBackFor.BranchesForPart, Call,
                        collapseSublevelCallBackParameters);
                    treeNode.Expand();
                }
                else
                {
                    CollapseSublevel(treeNode);
                }
            }
        }

        #endregion

        /// <summary>
        /// Collapses every direct child of treeNode and leaves treeNode itself expanded. It uses no
        /// control state, so it can be static.
        /// </summary>
        static void CollapseSublevel([CanBeNull] TreeNode treeNode)
        {
            if ((treeNode != null) && (treeNode.TreeView != null))
            {
                if ((treeNode != null) && (treeNode.Nodes != null) && (treeNode.Nodes.Count > 0)) // For Service mode we must also ask Nodes.Count
                {
                    // Not sure whether it is OK to call show this level from BranchesForPart so lets do this in case when node is not expanded
                    foreach (TreeNode tn in treeNode.Nodes)
                    {
                        tn.Collapse();
                    }
                }
            }
        }

        #region NodesTree handlers

        //Key delete is definitively NOT handled

        void nodesTreeView_KeyDown([NotNull] object sender, [NotNull] KeyEventArgs e)
        {
            // to clear error box
            if (_options.ClearErrorsBoxAfterClickInNodesListOrTree)
            {
                ResetExceptions();
            }

            // Numpad * (Multiply) with no modifiers runs ExpandAll on the selected node at the
            // default depth limit. Return forwards to the node's OnDoubleClick and marks the key
            // handled only when that returns true. F2 starts label editing.
            switch (e.KeyCode)
            {
                case Keys.Multiply:
                    if (e.Modifiers == Keys.None)
                    {
                        e.Handled = true;
                        ExpandAll(nodesTreeView.SelectedNode);
                    }
                    break;
                case Keys.Return:
                    if (e.Modifiers == Keys.None)
                    {
                        BrowseNodeWithParent nodeWithParent =
                            BrowseNodeWithParent.GetNodeWithParent(nodesTreeView.SelectedNode);
                        e.Handled = (nodeWithParent?.OnDoubleClick(this)) ?? false;
                    }
                    break;
                case Keys.F2:
                    if (e.Modifiers == Keys.None)
                    {
                        e.Handled = true;
                        if (nodesTreeView.SelectedNode != null)
                        {
                            // Pending clear-information threads are finished before the tree label
                            // editor opens.
                            ImmediatelyFinishClearInformationThreads();
                            nodesTreeView.SelectedNode.BeginEdit();
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        void nodesTreeView_Leave([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Leaving the tree clears the selected-node source and updates the Up button with
            // focus set to false.
            SelectedNodeChanged(null, true);
            UpdateUpButton(nodesTreeView.SelectedNode, false);
        }

        #endregion

        void deleteNodeToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // The node to delete is whatever the button's Tag currently holds.
            DeleteNode(deleteNodeToolStripButton.Tag, null);
        }

        void filterApplyButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Each filter button's Tag holds the PropertyGrid it acts on. A Tag that is not a
            // PropertyGrid passes null on.
            Control control = sender as Control;
            if (control != null)
            {
                SaveFilter(control.Tag as PropertyGrid, true);
            }
        }

        void filterCancelButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            Control control = sender as Control;
            if (control != null)
            {
                // Cancel discards edits by reloading the filter of the currently selected tree
                // node.
                UpdateFilter(control.Tag as PropertyGrid, _selectedTreeNode, false);
            }
        }

        void filterDefaultButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            Control control = sender as Control;
            if (control != null)
            {
                LoadDefaultFilter(control.Tag as PropertyGrid, _selectedTreeNode);
            }
        }

        void listViewsMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            var menuItem = sender as ToolStripMenuItem;
            // Only a menu item that is now checked acts. Its Tag holds a View name, its owner
            // strip's Tag holds a control, and that control's Tag holds the target ListView.
            if ((menuItem != null) && menuItem.Checked)
            {
                string listViewText = menuItem.Tag as string;
                if (listViewText != null)
                {
                    System.Windows.Forms.ListView listView = null;

                    if (menuItem.Owner != null)
                    {
                        var control = menuItem.Owner.Tag as Control;
                        if (control != null)
                            listView = control.Tag as System.Windows.Forms.ListView;
                        if (listView != null)
                        {
                            View view;
                            // Enum.TryParse infers View from the out variable, so "Details"
                            // becomes View.Details. Text that is not an exact, case-sensitive name
                            // leaves the view unchanged.
                            if (Enum.TryParse(listViewText, out view))
                                listView.SetView(view);
                        }
                    }
                }
            }
        }

        void leavesFilterPropertyGrid_SelectedObjectsChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // The grid is enabled only while it shows an object. An enabled grid takes the list's
            // back color so it matches the list; a disabled one falls back to its own BackColor.
            leavesFilterPropertyGrid.Enabled = (leavesFilterPropertyGrid.SelectedObject != null);
            leavesFilterPropertyGrid.ViewBackColor = (leavesFilterPropertyGrid.Enabled)
                ? nodesListView.BackColor
                : leavesFilterPropertyGrid.BackColor;
            UpdateLeavesFilterButtons(false);
        }

        void leavesFilterPropertyGrid_Enter([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Leaves-filter buttons are refreshed with the focus state: true on Enter, false on
            // Leave.
            UpdateLeavesFilterButtons(true);
        }

        void leavesFilterPropertyGrid_Leave([NotNull] object sender, [NotNull] EventArgs e)
        {
            UpdateLeavesFilterButtons(false);
        }

        void nodesListView_BeforeLabelEdit([NotNull] object sender, [NotNull] LabelEditEventArgs e)
        {
            // Editing is allowed only for an item whose Tag wraps a node with a Parent and
            // CanEdited set. Every other case reaches the CancelEdit at the end.
            if (e.Item >= 0)
            {
                ListViewItem item = nodesListView.Items[e.Item];
                BrowseNodeWithParent nodeWithParent = item.Tag as BrowseNodeWithParent;
                if ((nodeWithParent != null) && (nodeWithParent.Parent != null) && nodeWithParent.CanEdited)
                {
                    BrowseNodePath nodePath = nodeWithParent.NodePath;

                    // The presentation gets first chance to edit the node its own way. If EditNode
                    // handles it, the inline edit is cancelled. A null newNodeTag means nothing
                    // changed; otherwise a node is created from the tag and merged into the list.
                    if (nodePath.IsValid(-1) && _nodePresentation.EditNode(nodePath.NodePath, this, out Object newNodeTag))
                    {
                        e.CancelEdit = true;
                        if (newNodeTag == null) return;
                        BrowseNodeWithParent newNodeWithParent =
                            CreateNodeAfterEditLabel(_selectedTreeNode, null, nodeWithParent, null, newNodeTag);
                        AfterAddNewNodeToListView(item, nodeWithParent, newNodeWithParent);
                        NodesChanged();
                        return;
                    }

                    // From here on an inline edit proceeds, and IsNodeEditing reports true.
                    _nodeEditing = true;
                    String text;
                    int selectionStart = -1;
                    int selectionLength = -1;
                    BrowseNodePath parentNodePath = nodeWithParent.Parent.NodePath;
                    text = null;
                    // The starting font is the item's style font. It is passed by ref so the
                    // presentation can replace it together with the text and selection range.
                    Font font = new BrowseNodeStyle(item, item.ListView?.Font).Font;
                    Type type = nodeWithParent.GetNodeType();
                    // The presentation may supply the editing text and a selection. If it cannot,
                    // EditedText is null and -1 for both selection values means no preset
                    // selection.
                    if ((type != null)
                        && (parentNodePath.IsValid(-1))
                        && _nodePresentation.GetTextForEditing(parentNodePath.NodePath, nodeWithParent.Node, type, BrowseNodesFormViews.List, ref text, ref selectionStart, ref selectionLength, ref font))
                    {
                        nodeWithParent.EditedText = text;
                    }
                    else
                    {
                        nodeWithParent.EditedText = null;
                        selectionStart = -1;
                        selectionLength = -1;
                    }
                    // The chosen text, selection and font are pushed into the native label editor
                    // of the list view.
                    NativeMethods.SetEditedText(nodesListView, nodeWithParent.EditedText, selectionStart, selectionLength, font);

                    SetButtonsInEditMode();
                    // A hint is shown next to the item's label bounds; the LargeIcon flag tells
                    // ShowHint how the label is laid out.
                    ShowHint(listPanel, item.GetBounds(ItemBoundsPortion.Label), nodesListView.Location,
                        nodesListView.View == View.LargeIcon, nodeWithParent);
                    return;
                }
            }
            e.CancelEdit = true;
        }

        void nodesListView_AfterLabelEdit([NotNull] object sender, [NotNull] LabelEditEventArgs e)
        {
            // The hint opened in BeforeLabelEdit is always hidden first.
            HideHint(listPanel);
            if (e.Item >= 0)
            {
                ListViewItem item = nodesListView.Items[e.Item];
                if (item.Selected)
                {
                    // Editing a selected item counts as a selection change for later list updates.
                    _eventSelectedInListChanged = true;
                }
                // Both add-new controls are refreshed, since editing may have changed which node
                // types can be added.
                UpdateAddNewControl_old(_selectedTreeNode, addNewNodeTypeStripComboBox, addNewNodeToolStripButton, addNewNodeToolStripMenuItem);
                UpdateAddNewControl(_selectedTreeNode, addNewNodeToolStripSplitButton, nodeContextMenuStrip, true);
                BrowseNodeWithParent editedNodeWithParent = item.Tag as BrowseNodeWithParent;

                // Cancelling editing of the name of a newly created item/node in Grid view
                //   means that we do not want to keep the node.
                if ((editedNodeWithParent == null) || ((editedNodeWithParent.Node == null) &&
                                                       (e.Label == null) && editedNodeWithParent.IsNullTemporaryName))
                {
                    // A brand-new node (Node null) whose temporary name was kept by cancelling
                    // (Label null) is dropped. Its list item is removed and focus goes back to the
                    // item focused before the edit. An item without a wrapper is handled the same
                    // way.
                    AfterAddNewNodeCancel();
                    DeleteNodeInListView(new[] { item });
                    e.CancelEdit = true;
                    EditingEnd();
                    return;
                }

                // No node is created when the edit was cancelled or the label is unchanged. An
                // existing node compares against EditedText, or against the item text when
                // EditedText is null. Example: item "Pump1", EditedText null, label "Pump1" counts
                // as unchanged.
                if ((e.Label == null) || ((editedNodeWithParent.Node != null) &&
                                          ((editedNodeWithParent.EditedText == null) ? string.Equals(e.Label, item.Text) : string.Equals(e.Label, editedNodeWithParent.EditedText))))
                {
                    SelectedNodeChanged(nodesListView, false);
                    e.CancelEdit = true;
                    EditingEnd();
                    return;
                }

                // A changed label goes to CreateNodeAfterEditLabel, and the result is merged into
                // list and tree.
                BrowseNodeWithParent newNodeWithParent =
                    CreateNodeAfterEditLabel(_selectedTreeNode, null, editedNodeWithParent, e.Label, null);
                AfterAddNewNodeToListView(item, editedNodeWithParent, newNodeWithParent);
            }
            // CancelEdit is true on every path, so the ListView never writes the typed label
            // itself. The text shown comes from the item refresh instead.
            e.CancelEdit = true;
            EditingEnd();
        }

        void AfterAddNewNodeCancel()
        {
            // Focus returns only to an item that still has a node and is still in the list.
            if ((_nodesListViewFocusedItemBeforeBeginEdit != null) &&
                (BrowseNodeWithParent.GetNode(_nodesListViewFocusedItemBeforeBeginEdit) != null) &&
                nodesListView.Items.Contains(_nodesListViewFocusedItemBeforeBeginEdit))
            {
                FocusItem(_nodesListViewFocusedItemBeforeBeginEdit);
            }
        }

        /// <summary>
        /// In single-select with NoSelectableItemsIsDisplayedAsSelectedInSingleSelect set,
        /// selection follows focus, keeping the two in step.
        /// </summary>
        void FocusItem([NotNull] ListViewItem item, bool focused = true)
        {
            item.Focused = focused;
            if ((!_multiSelect) && _options.NoSelectableItemsIsDisplayedAsSelectedInSingleSelect)
            {
                item.Selected = focused;
            }
        }

        /// <summary>
        /// Merges an edit result into the views. A null new node does nothing. A node that is the
        /// edited one means an in-place rename, and its item is refreshed. Any other node is added
        /// to list and tree as a new item, and the edited item is then removed.
        /// </summary>
        void AfterAddNewNodeToListView([CanBeNull] ListViewItem editedListViewItem,
            [CanBeNull] BrowseNodeWithParent editedNodeWithParent,
            [CanBeNull] BrowseNodeWithParent newNodeWithParent)
        {
            if (newNodeWithParent != null)
            {
                if ((newNodeWithParent == editedNodeWithParent) && (editedListViewItem != null))
                {
                    if (_typeDescriptions != null)
                    {
                        // The refresh, sort and tree update are wrapped in BeginUpdate and
                        // EndUpdate view events, with OrderChanged raised after the sort.
                        OnViewChanged(BrowseNodeViewEventArgs.BrowseNodeEvent.BeginUpdate);
                        _typeDescriptions.UpdateListViewItem(editedListViewItem, editedNodeWithParent,
                            nodesListView.Columns,
                            BrowseNodesFormView.List, nodesListView, false, _nodesListToolTipStyle);
                        nodesListView.Sort();
                        OnViewChanged(BrowseNodeViewEventArgs.BrowseNodeEvent.OrderChanged);
                        if (nodesListView.FocusedItem != null)
                        {
                            nodesListView.EnsureVisible(nodesListView.FocusedItem.Index);
                        }

                        UpdateItems(nodesTreeView, _selectedTreeNode,
                            new Collection<BrowseNodeWithParent> { editedNodeWithParent },
                            BrowseNodesFormView.Tree, _showTreeNodeKinds | BrowseNodeKinds.Branch,
                            _options.ShowCommandsInTree, false, true, _nodesTreeToolTipStyle);

                        OnViewChanged(BrowseNodeViewEventArgs.BrowseNodeEvent.EndUpdate);
                    }
                    UpdateSelectedNodesListAfterChangeNodes(_selectedTreeNode);
                    NodesListViewSelectedIndexChanged(nodesListView, true);
                    if (!_multiSelect)
                    {
                        // In single-select the renamed item is selected again after the refresh.
                        editedListViewItem.Selected = true;
                    }
                    return;
                }
                
                var nodesWithUpdatedSubnodes = new Collection<BrowseNodeWithParent> { newNodeWithParent };
                // The new node is inserted under the currently selected tree node's wrapper in the
                // list, and in the tree, using each view's own kind filter.
                ListViewItem newListViewItem = UpdateItems(nodesListView, BrowseNodeWithParent.GetNodeWithParent(_selectedTreeNode),
                    nodesWithUpdatedSubnodes,
                    BrowseNodesFormView.List, newNodeWithParent.Kinds, _options.ShowListWithCommands, false, false, true, false, _nodesListToolTipStyle);
                UpdateItems(nodesTreeView, _selectedTreeNode, nodesWithUpdatedSubnodes,
                    BrowseNodesFormView.Tree, _showTreeNodeKinds | BrowseNodeKinds.Branch,
                    _options.ShowCommandsInTree, false, true, _nodesTreeToolTipStyle);

                if (newListViewItem != null)
                {
                    FocusItem(newListViewItem);

                    nodesListView.EnsureVisible(newListViewItem.Index);
                    // The new item is selected only when it does not replace an edited item, and
                    // only in single-select.
                    if ((editedListViewItem == null) && (!_multiSelect))
                    {
                        newListViewItem.Selected = true;
                    }
                }
                if (editedListViewItem != null)
                {
                    // The replaced item is removed only after its successor is in place, so focus
                    // can move to the new item first.
                    DeleteNodeInListView(new[] { editedListViewItem });
                }

            }
        }

        #region NodesList handlers

        void nodesListView_DoubleClick([NotNull] object sender, [NotNull] EventArgs e)
        {
            // We try first with the node on which the mouse was clicked, regardless of whether
            // it is selected or not - a kind of work-around to cover myriad variations of
            // ListView behavior across Windows as well as to play safe. We first seek the _lastMouseClickListNode.
            ListViewItem lastMouseClickListNode = _lastMouseClickListNode;
            // We hope _lastMouseClickListNode always works, but later kept also the FocusedItem code,
            // because it can work in some very strange combinations.
            if (lastMouseClickListNode != null)
            {
                // If the node under the last mouse press handles the double-click, nothing else
                // runs.
                BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(lastMouseClickListNode);
                if ((nodeWithParent != null) && nodeWithParent.OnDoubleClick(this))
                {
                    return;
                }
            }

            // ReSharper disable once InconsistentNaming
            ListViewItem FocusedItem = nodesListView.FocusedItem;
                // FocusedItem - Gets the ListViewItem that is currently focused, or null if no item is focused.
            if (FocusedItem != null)
            {

                // We need to save the Selected state before selecting (=fetching and caching lower-level nodes) some node.
                // At this time we will assume there is at most one Selected node, which we know how to get just by LINQ.
                ListViewItem firstSelectedListViewItem = FocusedItem.Selected
                    ? FocusedItem
                    : null; // In Details view when {HeaderStyle=None,FullRowSelect=false}, the intuitive behavior fails.

                // Tracks whether the branch step navigated, so a navigation is not also taken as a
                // confirmation.
                bool navigated = false;

                // 1) Ambiguous double-click on a node => navigate down there
                BrowseNodeWithParent nodeWithParent2 = FocusedItem.Tag as BrowseNodeWithParent;
                // A branch node shown in the list is navigated into with SetPath. The exception is
                // when BranchLeafNodeAsLeafInNodesList is set and the node is also a shown leaf.
                // Example: Kinds Branch|Leaf with that option set gives no navigation.
                if ((nodeWithParent2 != null) && ((nodeWithParent2.Kinds & BrowseNodeKinds.Branch & _showListNodeKinds) != 0))
                {
                    if (!_options.BranchLeafNodeAsLeafInNodesList ||
                        ((nodeWithParent2.Kinds & BrowseNodeKinds.Leaf & _showListNodeKinds) == 0))
                    {
                        if (_options.ClearErrorsBoxBeforeSettingNewPath)
                        {
                            ResetExceptions();
                        }
                        SetPath(nodeWithParent2.NodePath, false, false, BrowseTerminalNodePlace.PreferTree, false, null,
                            BrowseNodesCallBackFor.AllForNone,
                            GenerateNewLineGuid(ref _setCurrentPathLineGuid, BrowseNodesControlStatus.SettingCurrentPath),
                            false, false);
                        navigated = true;
                    }
                }

                // 2) Enabled double-click on an already selected node => (press OK if the option is set)
                if (!navigated && FocusedItem.Selected)
                {
                    // A selected, selectable item confirms. With the selected-nodes list shown, it
                    // presses the first visible enabled add button. Otherwise, in single-select,
                    // it presses OK when both the option and the
                    // ClickOnOkButtonAfterDoubleClickInSingleSelect property allow it.
                    if (_multiSelect || BrowseNodeWithParent.GetSelectable(_browseable, FocusedItem, _allowedSelectedKinds, _selectableFilter))
                    {
                        if (_options.ShowSelectedNodesList)
                        {
                            if ((addButton != null) && addButton.Visible && addButton.Enabled)
                                addButton.PerformClick();
                            else if ((add2Button != null) && add2Button.Visible && add2Button.Enabled)
                                add2Button.PerformClick();
                        }
                        else if (!_multiSelect && okButton.Enabled && _options.ClickOnOkButtonAfterDoubleClickInSingleSelect && ClickOnOkButtonAfterDoubleClickInSingleSelect)
                        {
                            okButton.PerformClick();
                        }
                    }
                }

                // The selectable-node event uses the selection captured before any navigation, and
                // it is raised even when navigation took place.
                if (firstSelectedListViewItem != null)
                {
                    if (BrowseNodeWithParent.GetSelectable(_browseable,
                        firstSelectedListViewItem, _allowedSelectedKinds, _selectableFilter))
                    {
                        // We need to examine kind of node, since for some views (e.g., OPC Classic UA)
                        // the view will return also a branch node as obsolete leaf node, with Leaf flag set.
                        BrowseNodePath item = BrowseNodeWithParent.GetNodePath(firstSelectedListViewItem);
                        if (item.IsValid(-1))
                        {
                            OnDoubleClickOnSelectableNodeInList(new BrowseNodePathEventArgs(item.NodePath));
                        }
                    }
                }
            }
        }

        void nodesListView_Enter([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Enter is ignored while the control is inactive. Until a Ctrl key-down has been seen
            // (_sendKeyDone), each Enter starts the delayed key thread.
            if (!IsActive) return;
            if (!_sendKeyDone)
            {
                SendKeyAfterDelay(false);
            }
            if (_callAfterEnter)
            {
                // Purposefully, something is weird with Enter/SelectedIndexChanged cycle
                // (probably due to my maintaining the Selected status regardless of the real Windows control)
                // In order to be able to cancel SelectedNodesCollectionChanged event etc.
                // I need to have these lines called asynchronously
                this.BeginInvoke(new MethodInvoker(AfterEnter));
            }
        }

        /// <summary>
        /// Selects the list without the Enter handler queueing AfterEnter, then runs AfterEnter
        /// directly, so it runs only once.
        /// </summary>
        void NodesListViewSelect()
        {
            // We temporarily clear it here, because the Select will have its final Enter event that we want to ignore.
            _callAfterEnter = false;
            nodesListView.Select();
            _callAfterEnter = true;
            AfterEnter();
        }

        void AfterEnter()
        {
            // AfterEnter can run later through BeginInvoke, so activity is checked again.
            if (!_isActive) return;
            TestFocused(true);
            SelectedNodeChanged(nodesListView, true);
            UpdateSelectedNode(nodesListView, nodesListView, true);
        }


        /// <summary>
        /// With restart true, only an already pending thread is replaced; if none is pending,
        /// nothing starts. Each call stores a new thread in _sendKeyThread, which makes any older
        /// thread stale.
        /// </summary>
        void SendKeyAfterDelay(bool restart)
        {
            if (restart && (_sendKeyThread == null))
                return;
            _sendKeyThread = CreateSafeBackgroundThread(SendKeyAfterDelay, "BriviNex.BrowseNodesControl.SendKeyAfterDelay");
            // The thread receives itself as its argument so it can later tell whether it is still
            // the current one.
            _sendKeyThread.Start(_sendKeyThread);
        }

        void SendKeyAfterDelay([NotNull] object thread)
        {
            // Waiting a little longer than the system double-click time lets a double-click finish
            // before the key is sent.
            Thread.Sleep(SystemInformation.DoubleClickTime + 10);
            // Only the latest thread sends. Superseded threads exit without touching
            // _sendKeyThread.
            if (_sendKeyThread == thread)
            {
                if (IsActive && (ActiveControl == nodesListView))
                {
                    try
                    {
                        // "^" is the SendKeys code for Ctrl. nodesListView_KeyDown reacts to it by
                        // setting _sendKeyDone, and that first Ctrl press does not clear the error
                        // box.
                        SendKeys.SendWait("^");
                    }
                    catch (Exception)
                    {
                        // don't care
                    }
                }
                _sendKeyThread = null;
            }
        }

        void nodesListView_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // to clear error box
            if (_options.ClearErrorsBoxAfterClickInNodesListOrTree)
            {
                ResetExceptions();
            }
        }

        void nodesListView_ItemSelectionChanged([NotNull] object sender, [NotNull] ListViewItemSelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Unselectable items are deselected in multi-select, or when
        /// NoSelectableItemsIsDisplayedAsSelectedInSingleSelect is off. The last clicked item is
        /// also deselected when the mouse-down check recorded false.
        /// </summary>
        void nodesListView_ItemSelectionChanged2([NotNull] object sender, [NotNull] ListViewItemSelectionChangedEventArgs e)
        {
            // Control avoids selection of nodes that are not selectable by filter, or where
            // "NoSelectableItemsIsDisplayedAsSelectedInSingleSelect", unless already selected.
            // The selection can come naturally from the control, or by user clicking on the item.
            if (e.Item == null)
            {
                return;
            }
            if (((_multiSelect || !_options.NoSelectableItemsIsDisplayedAsSelectedInSingleSelect) && !BrowseNodeWithParent.GetSelectable(_browseable, e.Item, _allowedSelectedKinds, _selectableFilter))
                || ((e.Item == _lastMouseClickListNode) && _rightClickOnSelectedItemOrClickOnIconOrTextOfLastMouseClickListNode.HasValue && !_rightClickOnSelectedItemOrClickOnIconOrTextOfLastMouseClickListNode.Value))
            {
                e.Item.Selected = false;
            }
            ListViewItem focusedItem = nodesListView.FocusedItem;
            // A focused item that has no node behind it loses focus, and in that single-select
            // display mode also loses its selection.
            if ((focusedItem != null) && (BrowseNodeWithParent.GetNodeWithParent(focusedItem) == null))
            {
                focusedItem.Focused = false;
                if ((!_multiSelect) && _options.NoSelectableItemsIsDisplayedAsSelectedInSingleSelect)
                {
                    focusedItem.Selected = false;
                }
            }
            // The change is flagged before the shared selection handler runs.
            _eventSelectedInListChanged = true;
            NodesListViewSelectedIndexChanged(sender);
        }

        void nodesListView_FocusedItemChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Focus changes to no item are ignored.
            if (nodesListView.FocusedItem != null)
            {
                NodesListViewSelectedIndexChanged(sender);
            }
        }

        void nodesListView_KeyDown([NotNull] object sender, [NotNull] KeyEventArgs e)
        {
            // to clear error box
            bool clearErrorsBox = _options.ClearErrorsBoxAfterClickInNodesListOrTree;
            // Any Ctrl key-down marks the delayed key as done. The first one, which is usually the
            // sent key, also skips clearing the error box.
            if (e.Control)
            {
                if (!_sendKeyDone)
                {
                    clearErrorsBox = false;
                }
                _sendKeyDone = true;
            }
            if (clearErrorsBox)
            {
                ResetExceptions();
            }

            switch (e.KeyCode)
            {
                case Keys.Return:
                    if (e.Modifiers == Keys.None)
                    {
                        e.Handled = true;
                        // Return reuses the double-click path, so it navigates or confirms the
                        // focused item.
                        nodesListView_DoubleClick(sender, EventArgs.Empty);
                    }
                    break;
                case Keys.F2:
                    if (e.Modifiers == Keys.None)
                    {
                        e.Handled = true;
                        if (nodesListView.FocusedItem != null)
                        {
                            // Here editing begins before the clear-information threads are
                            // finished, the reverse of the tree's F2 order.
                            nodesListView.FocusedItem.BeginEdit();
                            ImmediatelyFinishClearInformationThreads();
                        }
                    }
                    break;
                case Keys.A:
                    // Ctrl+A selects every item, but only when the ListView allows multiple
                    // selection.
                    if ((e.Modifiers == Keys.Control) && nodesListView.MultiSelect)
                    {
                        e.Handled = true;
                        foreach (ListViewItem item in nodesListView.Items)
                        {
                            item.Selected = true;
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        void nodesListView_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
        }

        void nodesListView_SelectedIndexChanged2([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Forwards to the shared handler that also serves selection and focus changes.
            NodesListViewSelectedIndexChanged(sender);
        }

        void nodesListView_Leave([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Leaving the list closes the hint, ends any edit state and clears the selected-node
            // source.
            HideHint(listPanel);
            EditingEnd();
            SelectedNodeChanged(null, true);
        }

        #endregion

        #region  SelectedListView handlers

        void selectedNodesListView_Leave([NotNull] object sender, [NotNull] EventArgs e)
        {
            SelectedNodeChanged(null, true);
        }

        #endregion

        void nodesListView_MouseDown([NotNull] object sender, [NotNull] MouseEventArgs e)
        {
            // A click restarts a pending delayed key thread, so the delay counts from the latest
            // click.
            SendKeyAfterDelay(true);
            _lastMouseClickListNode = nodesListView.GetItemAt(e.X, e.Y);

            // Reset to null for non-right buttons. A right click on an item sets true, except in
            // Details view on an unselected item, where it is true only over its text or icon. A
            // right click on empty space sets false. nodesListView_ItemSelectionChanged2 deselects
            // the clicked item when this is false.
            _rightClickOnSelectedItemOrClickOnIconOrTextOfLastMouseClickListNode = null;
            if (e.Button == MouseButtons.Right)
            {
                if (_lastMouseClickListNode != null)
                {
                    if ((nodesListView.View != View.Details) || (_lastMouseClickListNode.Selected))
                        _rightClickOnSelectedItemOrClickOnIconOrTextOfLastMouseClickListNode = true;
                    else
                        _rightClickOnSelectedItemOrClickOnIconOrTextOfLastMouseClickListNode =
                            _lastMouseClickListNode.IsTextOrIconAt(e.X, e.Y);
                }
                else
                {
                    _rightClickOnSelectedItemOrClickOnIconOrTextOfLastMouseClickListNode = false;
                }
            }
        }
    }

    #endregion
}
