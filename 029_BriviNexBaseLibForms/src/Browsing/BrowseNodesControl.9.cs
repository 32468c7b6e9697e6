/*
 * Keeps the browse control's toolbar, menu items, filter grids and status bar in step with
 * whatever view is in use: the node tree, the node list or the list of chosen nodes. Handlers pass
 * the control that raised an event as sender. With setSender true, the Add, Delete and Tools
 * updaters store that sender in a button's Tag. Later calls with setSender false are dropped
 * unless they come from that same control. Shared fields include _options, _multiSelect,
 * _isActive, _minimumLevel, the two filter slot arrays and the _status/_statusToDisplay flags. The
 * flags feed a chain of calls: ResetStatusI, then UpdateStatusText, then the status lights, stop
 * button and cursor.
 */
#define CODE_ANALYSIS
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Win32;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Control that displays nodes in two different views - list and hierarchy tree.
    /// </summary>
    public partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer
    {
        /// <summary>
        /// Only updateGuid and both error collections are required here; every other argument is
        /// marked as allowed to be null.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void UpdateChildren([CanBeNull] TreeNode parentTreeNode, [CanBeNull] BrowseNodeWithParent parentNode,
            [CanBeNull] IEnumerable<object> branches,
            [CanBeNull] Dictionary<object, BrowseNodeKindBool> branchesWithHasChildren,
            [CanBeNull] IEnumerable<object> leaves, [NotNull] Guid[] updateGuid,
            bool isExpand, bool treeNodeChanged, BrowseNodeKinds forceRefreshView,
            [NotNull] BrowseErrorCollection errorBranchesMessage,
            [NotNull] BrowseErrorCollection errorLeavesMessage,
            BrowseNodeKinds kindsToRemove,
            Guid isActiveGuid)
        {
            ContractUtils.RequiresNotNull(updateGuid, "updateGuid");
            ContractUtils.RequiresNotNull(errorBranchesMessage, "errorBranchesMessage");
            ContractUtils.RequiresNotNull(errorLeavesMessage, "errorLeavesMessage");
        }

        /// <summary>
        /// Refresh can only act on a tree node, so both the toolbar button and its menu item are
        /// enabled exactly when one is selected.
        /// </summary>
        private void UpdateRefreshButton([CanBeNull] TreeNode selectedTreeNode)
        {
            refreshToolStripButton.Enabled = selectedTreeNode != null;
            refreshToolStripMenuItem.Enabled = refreshToolStripButton.Enabled;
        }

        /// <summary>
        /// Counts the tree as focused only when it is the control's ActiveControl, then uses the
        /// two-argument overload.
        /// </summary>
        private void UpdateUpButton([CanBeNull] TreeNode selectedTreeNode)
        {
            UpdateUpButton(selectedTreeNode, (ActiveControl == nodesTreeView));
        }

        /// <summary>
        /// When a tree view is shown but the tree does not have focus, Up is always enabled.
        /// Otherwise Up depends on the selected tree node: its level must be above _minimumLevel
        /// and its parent must exist and not be the cache root. Example: tree focused,
        /// _minimumLevel 1, selected node at level 2 whose parent is an ordinary node gives
        /// enabled; the same node at level 1 gives disabled.
        /// </summary>
        private void UpdateUpButton([CanBeNull] TreeNode selectedTreeNode, bool treeIsFocused)
        {
            // True when the options show the tree with either branches or leaves.
            bool showIt = _options.ShowTreeWithBranches || _options.ShowTreeWithLeaves;
            bool enabled = false;
            if (showIt && !treeIsFocused)
            {
                enabled = true;
            }
            else if (selectedTreeNode != null)
            {
                // We still have a TreeNode selected (stored in this.nodeTreeControl.SelectedNode),
                // so we examine it in order whether we can move up.
                BrowseNodeWithParent selectedNode = selectedTreeNode.Tag as BrowseNodeWithParent;
                // A Tag that does not hold a BrowseNodeWithParent leaves Up disabled.
                if (selectedNode != null)
                {
                    // We cannot move above the root node.
                    // Any node other than a root node, even if it has no children, has a Parent,
                    // so this checking should be enough.
                    if (selectedNode.Level > _minimumLevel && selectedNode.Parent != null &&
                        !selectedNode.Parent.IsCacheRoot)
                    {
                        enabled = true;
                    }
                }
            }
            // The menu item always copies the button's state, so the two cannot disagree.
            upToolStripButton.Enabled = enabled;
            upToolStripMenuItem.Enabled = upToolStripButton.Enabled;
        }

        private void UpdateExpandButtons([CanBeNull] TreeNode selectedTreeNode)
        {
            bool enabled = false;
            if (selectedTreeNode != null)
            {
                // Counts only child TreeNodes already present under the node, so a node whose
                // children are not loaded yet leaves both expand buttons disabled.
                enabled = selectedTreeNode.Nodes.Count > 0;
            }
            expandAllSublevelsButton.Enabled = enabled;
            showThisLevelButton.Enabled = enabled;
        }

        /// <summary>
        /// Does nothing unless the selected-nodes list is shown. With setSender true, a non-null
        /// sender is recorded in the Tag of all four add buttons. A null sender disables each add
        /// button except the one that is the ActiveControl. With setSender false, the call goes on
        /// only if the sender matches the recorded one, so events from a control that is no longer
        /// the source cannot change the buttons.
        /// </summary>
        private void UpdateAddButtons([CanBeNull] object sender, bool setSender)
        {
            if (_options.ShowSelectedNodesList)
            {
                Control activeControl = ActiveControl;
                if (setSender)
                {
                    if (sender == null)
                    {
                        if (activeControl != addButton)
                        {
                            addButton.Enabled = false;
                        }

                        if (activeControl != add2Button)
                        {
                            add2Button.Enabled = false;
                        }

                        if (activeControl != addSubtreeButton)
                        {
                            addSubtreeButton.Enabled = false;
                        }

                        if (activeControl != addSubtree2Button)
                        {
                            addSubtree2Button.Enabled = false;
                        }

                        return;
                    }
                    // All four Tags hold the same sender; only addButton.Tag is compared later.
                    addButton.Tag = sender;
                    add2Button.Tag = sender;
                    addSubtreeButton.Tag = sender;
                    addSubtree2Button.Tag = sender;
                }
                else
                {
                    // Reference comparison: an update from any other control than the recorded
                    // source is ignored.
                    if (addButton.Tag != sender)
                        return;
                }

                // The subtree buttons depend on the result of the plain add check, so this order
                // must be kept.
                bool addEnabled = UpdateAddButtonI(sender);
                UpdateAddSubtreeButtonI(sender, addEnabled);
            }
        }
        /// <summary>
        /// Finds how many chosen nodes may be added from the sender and sets both add buttons. For
        /// the list, selectableCount starts as the number of selected items and falls back to -1
        /// when any one of them fails GetSelectable. For the tree, it becomes 1 when the selected
        /// node is selectable. Any other sender leaves -1. Returns the enabled state so
        /// UpdateAddSubtreeButtonI can use it.
        /// </summary>
        private bool UpdateAddButtonI([CanBeNull] object sender)
        {
            int selectableCount = -1; // -1 means currently selected nodes are not selectable.
            if (sender == nodesListView)
            {
                // The list must be shown with branches or leaves and the options must allow adding
                // from it.
                if (_options.ShowListWithBranches || _options.ShowListWithLeaves)
                {
                    if (_options.AllowAddSelectedNodesFromNodesList)
                    {
                        BrowseNodeWithParent nodeListViewItem =
                            BrowseNodeWithParent.GetNodeWithParent(nodesListView.FocusedItem);
                        // The check continues only if the focused item is not a wrapper, or is a
                        // wrapper that holds a real Node.
                        if (nodeListViewItem == null || nodeListViewItem.Node != null)
                        {
                            // Zero selected items leaves the count at 0, which never enables Add.
                            selectableCount = nodesListView.SelectedItems.Count;
                            if (selectableCount > 0)
                            {
                                foreach (ListViewItem listItem in nodesListView.SelectedItems)
                                {
                                    if (!BrowseNodeWithParent.GetSelectable(_browseable, listItem,
                                        _allowedSelectedKinds, _selectableFilter))
                                    {
                                        selectableCount = -1;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // A sender cannot be both views, so at most one of the two blocks sets the count.
            if (sender == nodesTreeView)
            {
                if (_options.ShowTreeWithBranches || _options.ShowTreeWithLeaves)
                {
                    if (_options.AllowAddSelectedNodeFromNodesTree)
                    {
                        if (BrowseNodeWithParent.GetSelectable(_browseable, nodesTreeView.SelectedNode,
                            _allowedSelectedKinds, _selectableFilter))
                        {
                            selectableCount = 1;
                        }
                    }
                }
            }

            // With multi-select, at least one selectable node is needed. With single select,
            // exactly one is needed and the selected-nodes list must still be empty. Example:
            // single select, one selectable tree node, but one node already chosen gives disabled.
            bool addEnabled = _multiSelect ? (selectableCount > 0) : ((selectableCount == 1) && (selectedNodesListView.Items.Count == 0));
            addButton.Enabled = addEnabled;
            add2Button.Enabled = addEnabled;
            return addEnabled;
        }

        /// <summary>
        /// Works out whether the Add Subtree buttons apply. When plain Add is enabled they follow
        /// it. Otherwise branchCount counts the selected list items that are branches. It is set to
        /// -1 as soon as one item is not a branch, and it falls back to the focused item when
        /// nothing is selected. From the tree, it becomes 1 when the selected node is a branch. The
        /// buttons are enabled only in multi-select mode.
        /// </summary>
        private void UpdateAddSubtreeButtonI([CanBeNull] object sender, bool addButtonEnabled)
        {
            int branchCount = 0;
            // When Add is already enabled, no branch count is needed because the final expression
            // is true through addButtonEnabled.
            if (!addButtonEnabled)
            {
                if (sender == nodesListView)
                {
                    if (_options.ShowListWithBranches || _options.ShowListWithLeaves)
                    {
                        if (_options.AllowAddSubtreeFromNodesList)
                        {
                            BrowseNodeWithParent nodeListViewItem =
                                BrowseNodeWithParent.GetNodeWithParent(nodesListView.FocusedItem);
                            if (nodeListViewItem == null || nodeListViewItem.Node != null)
                            {
                                if (nodesListView.SelectedItems.Count > 0)
                                {
                                    foreach (ListViewItem listItem in nodesListView.SelectedItems)
                                    {
                                        BrowseNodeKinds kinds = BrowseNodeWithParent.GetKinds(listItem);
                                        // The item's kinds, masked by the kinds the list shows,
                                        // must contain Branch. A branch item is not counted while
                                        // the list is set to hide branches.
                                        if ((kinds & _showListNodeKinds & BrowseNodeKinds.Branch) ==
                                            BrowseNodeKinds.Branch)
                                        {
                                            branchCount++;
                                        }
                                        else
                                        {
                                            // One non-branch among the selected items makes the
                                            // whole selection unusable for subtree adding.
                                            // Example: three selected items, branch, branch, leaf
                                            // gives 2 and then -1, so the buttons are disabled.
                                            branchCount = -1;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // With nothing selected, only the focused item is checked; a
                                    // non-branch simply leaves the count at 0.
                                    BrowseNodeKinds kinds =
                                        BrowseNodeWithParent.GetKinds(nodesListView.FocusedItem);
                                    if ((kinds & _showListNodeKinds & BrowseNodeKinds.Branch) ==
                                        BrowseNodeKinds.Branch)
                                    {
                                        branchCount++;
                                    }
                                }
                            }
                        }
                    }
                }
                if (sender == nodesTreeView)
                {
                    if (_options.ShowTreeWithBranches || _options.ShowTreeWithLeaves)
                    {
                        if (_options.AllowAddSubtreeFromNodesTree)
                        {
                            // Checks the tree's selected node against the kinds the tree shows.
                            BrowseNodeKinds kinds = BrowseNodeWithParent.GetKinds(nodesTreeView.SelectedNode);
                            if ((kinds & (_showTreeNodeKinds | _showTreeNodeKinds) & BrowseNodeKinds.Branch) ==
                                BrowseNodeKinds.Branch)
                            {
                                branchCount++;
                            }
                        }
                    }
                }
            }
            // Both subtree buttons need multi-select, because a subtree adds many nodes.
            addSubtreeButton.Enabled = _multiSelect && (addButtonEnabled || branchCount > 0);
            addSubtree2Button.Enabled = _multiSelect && (addButtonEnabled || branchCount > 0);
        }

        /// <summary>
        /// Uses the same Tag gate as the add buttons, on deleteNodeToolStripButton.Tag. A node can
        /// be deleted only when it wraps a BrowseNodeWithParent whose CanDeleted is true and whose
        /// level is above _minimumLevel. The menu item always copies the button.
        /// </summary>
        private void UpdateDeleteButton([CanBeNull] object sender, bool setSender)
        {
            if (setSender)
            {
                deleteNodeToolStripButton.Tag = sender;
            }
            else
            {
                if (deleteNodeToolStripButton.Tag != sender)
                    return;
            }

            BrowseNodeWithParent selectedNode = null;

            // selectedNodesListView is itself a ListView, so this test must come before the
            // ListView branch. Otherwise entries in the chosen-nodes list would be judged as
            // deletable source nodes.
            if (sender == selectedNodesListView)
            {
                deleteNodeToolStripButton.Enabled = false;
                deleteNodeToolStripMenuItem.Enabled = deleteNodeToolStripButton.Enabled;
                return;
            }

            TreeView sourceTree = sender as TreeView;
            if (sourceTree != null)
            {
                if (sourceTree.SelectedNode != null)
                    selectedNode = sourceTree.SelectedNode.Tag as BrowseNodeWithParent;
                // A tree with no selected node, or whose node has no wrapper in its Tag, leaves
                // Delete disabled.
                deleteNodeToolStripButton.Enabled = (selectedNode != null) && selectedNode.CanDeleted &&
                                                    (selectedNode.Level > _minimumLevel);
                deleteNodeToolStripMenuItem.Enabled = deleteNodeToolStripButton.Enabled;
                return;
            }

            ListView sourceList = sender as ListView;
            if (sourceList != null)
            {
                bool enable = false;
                // Same focused-item check as the add buttons: either no wrapper, or a wrapper with
                // a real Node.
                BrowseNodeWithParent focusedNodeListViewItem = BrowseNodeWithParent.GetNodeWithParent(sourceList.FocusedItem);
                if (focusedNodeListViewItem == null || focusedNodeListViewItem.Node != null)
                {
                    if (sourceList.SelectedItems.Count > 0)
                    {
                        // Every selected item must be deletable. The first one that is null, not
                        // wrapped, not deletable or at or below _minimumLevel turns enable back
                        // off.
                        enable = true;
                        foreach (ListViewItem it in sourceList.SelectedItems)
                        {
                            // We do not check the form "AllowDelete..." property here,
                            // because ResetSelectedNodePaths() is supposed to reset everything and ignore
                            // the "AllowDelete..." properties.
                            if (it != null)
                            {
                                selectedNode = it.Tag as BrowseNodeWithParent;
                                if (selectedNode != null && selectedNode.CanDeleted &&
                                    selectedNode.Level > _minimumLevel)
                                {
                                    continue;
                                }
                            }
                            enable = false;
                            break;
                        }
                    }
                    else
                    {
                        // With no selection, the focused item alone decides.
                        selectedNode = BrowseNodeWithParent.GetNodeWithParent(sourceList.FocusedItem);
                        enable = (selectedNode != null) && selectedNode.CanDeleted && (selectedNode.Level > _minimumLevel);
                    }
                }
                deleteNodeToolStripButton.Enabled = enable;
                deleteNodeToolStripMenuItem.Enabled = deleteNodeToolStripButton.Enabled;
                return;
            }

            // Any sender that is neither a TreeView nor a ListView, null included, disables
            // Delete.
            deleteNodeToolStripButton.Enabled = false;
            deleteNodeToolStripMenuItem.Enabled = deleteNodeToolStripButton.Enabled;
        }

        /// <summary>
        /// Uses the same Tag gate on the Tools drop-down. For a tree or list sender, the button is
        /// enabled according to the result of FillDropDownItems; otherwise it is disabled.
        /// </summary>
        private void UpdateToolsButton([CanBeNull] object sender, bool setSender)
        {
            if (setSender)
            {
                toolsToolStripDropDownButton.Tag = sender;
            }
            else
            {
                if (toolsToolStripDropDownButton.Tag != sender)
                    return;
            }

            TreeView sourceTree = sender as TreeView;
            if (sourceTree != null)
            {
                toolsToolStripDropDownButton.Enabled = FillDropDownItems();
                return;
            }

            ListView sourceList = sender as ListView;
            if (sourceList != null)
            {
                toolsToolStripDropDownButton.Enabled = FillDropDownItems();
                return;
            }

            toolsToolStripDropDownButton.Enabled = false;
        }

        /// <summary>
        /// Back and Forward follow whether the marker manager has entries in each direction.
        /// </summary>
        private void UpdateMarkerButtons()
        {
            backToolStripButton1.Enabled = _markerManager.AnyBackward();
            forwardToolStripButton1.Enabled = _markerManager.AnyForward();
        }

        /// <summary>
        /// Takes the information text from the browse presentation and pushes it into the rich text
        /// box.
        /// </summary>
        private void UpdateFormInformation()
        {
            string resultedFormText = _browsePresentation.GetText(BrowseNodesTextId.FormInformationText);
            formInformationRichTextBox.UpdateText(resultedFormText);
        }

        /// <summary>
        /// Drops chosen nodes that are no longer selectable, for example after the allowed kinds or
        /// the selectable filter change. While the control is inactive, the work is only flagged in
        /// _doReTestSelectedNodePaths.
        /// </summary>
        private void ReTestSelectedNodePaths()
        {
            if (!_isActive)
            {
                _doReTestSelectedNodePaths = true;
            }
            else
            {
                SelectedDestinationControl selectedDestinationControl = GetSelectedDestinationControl();
                switch (selectedDestinationControl)
                {
                    case SelectedDestinationControl.SelectedListView:
                        // Indexes are collected first and removed in one call after the loop,
                        // because removing items while enumerating Items would change the
                        // collection being walked.
                        List<int> removeIndexes = new List<int>();
                        foreach (ListViewItem item in selectedNodesListView.Items)
                        {
                            if (item != null)
                            {
                                if (!BrowseNodeWithParent.GetSelectable(_browseable, item, _allowedSelectedKinds,
                                    _selectableFilter))
                                {
                                    removeIndexes.Add(item.Index);
                                }
                            }
                        }
                        // The unselectable items are removed in a single call.
                        RemoveSelectedByIndexes(removeIndexes.ToArray());
                        break;
                    case SelectedDestinationControl.ListView:
                        if (_multiSelect)
                        {
                            // Deselecting an item changes SelectedItems, so the items are gathered
                            // first and deselected in a second loop. In single-select mode the
                            // list selection is left alone.
                            List<ListViewItem> removeItems = new List<ListViewItem>();
                            foreach (ListViewItem item in nodesListView.SelectedItems)
                            {
                                if (item != null)
                                {
                                    if (!BrowseNodeWithParent.GetSelectable(_browseable, item, _allowedSelectedKinds,
                                        _selectableFilter))
                                    {
                                        removeItems.Add(item);
                                    }
                                }
                            }
                            foreach (ListViewItem item in removeItems)
                            {
                                if (item != null)
                                {
                                    item.Selected = false;
                                }
                            }
                        }
                        break;
                    // The tree holds only one selection, so only the count and the OK button need
                    // refreshing.
                    case SelectedDestinationControl.TreeView:
                        UpdateOkButton();
                        break;
                }
            }
        }

        /// <summary>
        /// Computes how many chosen nodes the active destination holds, shows it in the status
        /// label, sets OK, and raises the selected-paths-changed event when
        /// WasSelectedNodePathsChanged reports a change.
        /// </summary>
        private void UpdateOkButton()
        {
            int selectableCount = 0;
            switch (GetSelectedDestinationControl())
            {
                case SelectedDestinationControl.SelectedListView:
                    selectableCount = selectedNodesListView.Items.Count;
                    break;
                case SelectedDestinationControl.ListView:
                    if (!_multiSelect)
                    {
                        // In single-select mode each selected list item is tested. The first
                        // unselectable one sets -1, which can never satisfy the == 1 test below.
                        foreach (ListViewItem item in nodesListView.SelectedItems)
                        {
                            if (!BrowseNodeWithParent.GetSelectable(_browseable, item, _allowedSelectedKinds,
                                _selectableFilter))
                            {
                                selectableCount = -1;
                                break;
                            }
                            selectableCount++;
                        }
                    }
                    else
                    {
                        selectableCount = nodesListView.SelectedItems.Count;
                    }
                    break;
                case SelectedDestinationControl.TreeView:
                    // Starting at 0: an unselectable node goes to -1 and then to 0 after the
                    // increment, while a selectable one ends at 1. A null SelectedNode is handed
                    // to GetSelectable as well.
                    if (!BrowseNodeWithParent.GetSelectable(_browseable, nodesTreeView.SelectedNode,
                        _allowedSelectedKinds, _selectableFilter))
                    {
                        selectableCount = -1;
                    }
                    selectableCount++;
                    break;
            }
            // The singular or plural format is chosen by the selection mode, not by the count.
            selectedCountToolStripStatusLabel.Text = string.Format(CultureInfo.CurrentCulture,
                (_multiSelect ? _countOfSelectedNodesTextFormat : _countOfSelectedNodeTextFormat), selectableCount);
            // In identification mode, OK depends only on text having been typed.
            if (_mode == BrowseNodesFormMode.NodeIdentification)
            {
                okButton.Enabled = !String.IsNullOrEmpty(nodeIdentificationTextBox.Text);
            }
            else
            {
                // In multi-select mode, OK needs at least one node. With
                // EnabledOkButtonWhenNoSelected set, the threshold drops to -1, so a count of 0 is
                // accepted too. In single-select mode, exactly one node is needed.
                okButton.Enabled = _multiSelect
                    ? (selectableCount > (_options.EnabledOkButtonWhenNoSelected ? -1 : 0))
                    : (selectableCount == 1);
            }
            // Runs after the controls are updated, so handlers of the event see the new OK state
            // and label.
            if (WasSelectedNodePathsChanged())
            {
                OnSelectedNodePathsChanged();
            }
        }

        /// <summary>
        /// Reports whether the chosen paths differ from what was last announced. The new path count
        /// is compared with _eventSelectedCount and stored when it differs. A pending
        /// _eventSelected...Changed flag forces one true result and is then cleared. Example: last
        /// count 2, count now 2, flag set gives true and the flag is cleared. Returns false
        /// whenever the control is inactive.
        /// </summary>
        private bool WasSelectedNodePathsChanged()
        {
            if (_isActive)
            {
                SelectedDestinationControl selectedDestinationControl = GetSelectedDestinationControl();
                switch (selectedDestinationControl)
                {
                    case SelectedDestinationControl.SelectedListView:
                        // Counts node paths of the allowed kinds among all chosen items.
                        int countFrom1 = GetNodePathCountFrom(selectedNodesListView.Items, _allowedSelectedKinds);
                        bool result = (countFrom1 != _eventSelectedCount);
                        if (result)
                        {
                            _eventSelectedCount = countFrom1;
                        }
                        else if (countFrom1 == 0)
                        {
                            // No change and nothing chosen: a pending flag cannot mean anything,
                            // so it is dropped without raising.
                            _eventSelectedInSelectedListChanged = false;
                            return false;
                        }
                        if (_eventSelectedInSelectedListChanged)
                        {
                            result = true;
                            _eventSelectedInSelectedListChanged = false;
                        }
                        return result;
                    case SelectedDestinationControl.ListView:
                        bool notSelectable = false;
                        // When there is no multiselect, we need to handle it specially. Listview may have some
                        // item selected (in visual sense - highlight is visible), but really there is no item
                        // with focus, so GetNodePathCountFrom would yield wrong result. Therefore, we check whether
                        // the item is not selectable here. If it is not, then the selectable count is zero.
                        if (!_multiSelect && nodesListView.SelectedItems.Count == 1)
                        {
                            // Only the single highlighted item is tested here; multi-select counts
                            // go straight to GetNodePathCountFrom.
                            notSelectable = !BrowseNodeWithParent.GetSelectable(_browseable,
                                nodesListView.SelectedItems[0], _allowedSelectedKinds, _selectableFilter);
                        }
                        int countFrom2 = notSelectable ? 0 : GetNodePathCountFrom(nodesListView.SelectedItems, _allowedSelectedKinds);
                        result = (countFrom2 != _eventSelectedCount);
                        if (result)
                        {
                            _eventSelectedCount = countFrom2;
                        }
                        else if (countFrom2 == 0)
                        {
                            _eventSelectedInListChanged = false;
                            return false;
                        }
                        if (_eventSelectedInListChanged)
                        {
                            result = true;
                            _eventSelectedInListChanged = false;
                        }
                        return result;
                    case SelectedDestinationControl.TreeView:
                        return OldWasSelectedNodePathsChanged();
                    default:
                        // With no destination control, a change is reported once when the count
                        // falls back to zero.
                        if (_eventSelectedCount != 0)
                        {
                            _eventSelectedCount = 0;
                            return true;
                        }
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// Reports browse errors for one node. Requests are ignored while inactive or when
        /// isActiveGuid does not match _isActiveGuid, so results from an earlier activation are
        /// dropped. Calls from another thread are sent to the UI thread with Invoke, and run this
        /// method again there with the same checks. With updateNodeError set and a node given, the
        /// messages are also attached to that node.
        /// </summary>
        private void AddError([CanBeNull] BrowseNodeWithParent nodeWithParent,
            [CanBeNull] BrowseErrorCollection messages, bool updateNodeError, Guid isActiveGuid)
        {
            if (!_isActive || !isActiveGuid.Equals(_isActiveGuid))
            {
                return;
            }
            // A null or empty collection leaves everything unchanged.
            if (messages == null || messages.Count <= 0)
            {
                return;
            }
            if (browseErrorsControl1.InvokeRequired)
            {
                AddErrorDelegate method = AddError;
                // Invoke blocks the worker thread until the UI thread has handled the call.
                Invoke(method, nodeWithParent, messages, updateNodeError, isActiveGuid);
            }
            else
            {
                // Subscribers are notified before the node is updated.
                OnBrowseErrorsEvent(new BrowseErrorsEventArgs(messages));
                if (updateNodeError && nodeWithParent != null)
                {
                    nodeWithParent.AddErrorMessageForOthers(messages);
                }
            }
        }

        /// <summary>
        /// Raises the errors event with arguments that hold no messages.
        /// </summary>
        private void ResetExceptions()
        {
            OnBrowseErrorsEvent(new BrowseErrorsEventArgs());
        }

        /// <summary>
        /// Returns background color to be used for displaying particular browse exception level.
        /// </summary>
        /// <param name="level">Exception level.</param>
        /// <returns>
        /// System.Drawing.Color to be used for background color of particular exception level.</returns>
        public Color GetBrowseErrorBackColor(BrowseErrorLevel level)
        {
            // Both exception levels use the error colour, both data-error levels use the warning
            // colour, and any other level gets Color.Empty.
            switch (level)
            {
                case BrowseErrorLevel.BrowsingException:
                    return _options.ErrorBackColor;
                case BrowseErrorLevel.CodeContractViolation:
                    return _options.ErrorBackColor;
                case BrowseErrorLevel.PresentationDataError:
                    return _options.WarningBackColor;
                case BrowseErrorLevel.SemanticsDataError:
                    return _options.WarningBackColor;
                default:
                    return Color.Empty;
            }
        }

        private void UpdateBranchesFilterButtons(bool forceEnabled)
        {
            // The buttons stay disabled while the grid is disabled. Otherwise they are on when the
            // options keep them on, when the caller forces them, or when slot 0 of
            // _filterPropertyChanged records an unsaved edit of the branches filter.
            bool enabled = branchesFilterPropertyGrid.Enabled &&
                           (_options.BranchesFilterButtonsAlwaysEnabled || forceEnabled || _filterPropertyChanged[0]);
            branchFilterApplyButton.Enabled = enabled;
            branchFilterCancelButton.Enabled = enabled;
            branchFilterDefaultButton.Enabled = enabled;
        }

        private void UpdateLeavesFilterButtons(bool forceEnabled)
        {
            // Same rule for the leaves grid, using slot 1 of _filterPropertyChanged.
            bool enabled = leavesFilterPropertyGrid.Enabled &&
                           (_options.LeavesFilterButtonsAlwaysEnabled || forceEnabled || _filterPropertyChanged[1]);
            leafFilterApplyButton.Enabled = enabled;
            leafFilterCancelButton.Enabled = enabled;
            leafFilterDefaultButton.Enabled = enabled;
        }

        /// <summary>
        /// Fills the grid with the default filter for the node without asking to save, then applies
        /// it at once with onlyApply set. The tree node is refreshed, but the grid's object is not
        /// stored on the node.
        /// </summary>
        private void LoadDefaultFilter([CanBeNull] PropertyGrid filterPropertyGrid, [CanBeNull] TreeNode treeNode)
        {
            UpdateFilter(filterPropertyGrid, treeNode, false, true);
            SaveFilter(filterPropertyGrid, true, false, true);
        }

        /// <summary>
        /// Loads the filter of treeNode into the grid. The grid's Tag must be a KindIndex; it
        /// chooses the slot in _filterTreeNode and _filterPropertyChanged. A grid that is null or
        /// has no such Tag is ignored. Filters are cloned before being shown, so editing in the
        /// grid does not change the stored filter until SaveFilter runs.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SecuritySafeCritical]
        private void UpdateFilter([CanBeNull] PropertyGrid filterPropertyGrid, [CanBeNull] TreeNode treeNode,
            bool saveOldFilter, bool loadDefault)
        {
            if (filterPropertyGrid == null)
            {
                return;
            }
            if (!(filterPropertyGrid.Tag is BrowseNodeWithParent.KindIndex))
            {
                return;
            }
            BrowseNodeWithParent.KindIndex filterIndex = (BrowseNodeWithParent.KindIndex) filterPropertyGrid.Tag;
            // The Leaves index checks ShowLeavesFilter; any other index checks ShowBranchesFilter.
            // When that option is off, the grid keeps its current object.
            if (filterIndex == BrowseNodeWithParent.KindIndex.Leaves ? _options.ShowLeavesFilter : _options.ShowBranchesFilter)
            {
                // The user is asked to keep unsaved edits only when the old filter changed and the
                // grid still holds an object.
                if (saveOldFilter && _filterPropertyChanged[(int) filterIndex] &&
                    filterPropertyGrid.SelectedObject != null)
                {
                    // For right-to-left layouts, the message box uses RTL reading and right
                    // alignment; otherwise no options are passed.
                    if (
                        MessageBox.Show(
                            GetMessage((filterIndex == BrowseNodeWithParent.KindIndex.Branches)
                                ? BrowseNodesTextId.QuestionSaveBranchesFilter
                                : BrowseNodesTextId.QuestionSaveLeavesFilter, null),
                            Text,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1,
                            (RightToLeft == RightToLeft.Yes)
                                ? MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign
                                : ((MessageBoxOptions) 0)) == DialogResult.Yes)
                    {
                        // Stores the old filter on its own node and applies it only if that node
                        // is expanded.
                        SaveFilter(filterPropertyGrid, false, true, false);
                    }
                }
                object newObject = null;
                // loadDefault chooses the default filter instead of the node's current one, using
                // the predefined filters.
                object filter = BrowseNodeWithParent.GetFilter(_nodePresentation, filterIndex, treeNode, loadDefault,
                    _predefinedFilters);
                if (filter != null)
                {
                    // A filter that is not ICloneable makes the method throw
                    // InvalidOperationException, with the node's formatted name passed to the
                    // message.
                    ICloneable filterClone = filter as ICloneable;
                    if (filterClone == null)
                    {
                        throw new InvalidOperationException(GetMessage(BrowseNodesTextId.ErrFilterMustBeCloneable,
                            new object[] { BrowseNodeWithParent.Format(_browsePresentation, _nodePresentation, treeNode, false, BrowseNodesFormViews.None) }));
                    }
                    newObject = filterClone.Clone();
                }
                // Records which node the grid now edits and clears the changed flag. SaveFilter
                // relies on this recorded node. A null filter leaves the grid empty.
                _filterTreeNode[(int) filterIndex] = treeNode;
                _filterPropertyChanged[(int) filterIndex] = false;
                filterPropertyGrid.SelectedObject = newObject;
            }
        }

        /// <summary>
        /// Writes the grid's filter back to the node recorded by UpdateFilter, so it needs an
        /// earlier UpdateFilter for that grid. Nothing happens when the grid is empty or the
        /// recorded node has no wrapper. Example: applyIfTreeNodeIsExpanded set on a collapsed node
        /// stores the filter and calls ResetIsUpdated instead of refreshing.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SecuritySafeCritical]
        private void SaveFilter([CanBeNull] PropertyGrid filterPropertyGrid, bool applyNow,
            bool applyIfTreeNodeIsExpanded, bool onlyApply)
        {
            if (filterPropertyGrid == null)
            {
                return;
            }
            if (!(filterPropertyGrid.Tag is BrowseNodeWithParent.KindIndex))
            {
                return;
            }
            BrowseNodeWithParent.KindIndex filterIndex = (BrowseNodeWithParent.KindIndex) filterPropertyGrid.Tag;
            // The slot index comes from the grid's Tag, so the branches grid and the leaves grid
            // each save to their own node.
            TreeNode treeNode = _filterTreeNode[(int) filterIndex];
            BrowseNodeWithParent node = BrowseNodeWithParent.GetNodeWithParent(treeNode);
            if (filterPropertyGrid.SelectedObject != null)
            {
                if (node != null)
                {
                    // With onlyApply set, the node keeps its stored filter and only the refresh or
                    // reset below happens.
                    if (!onlyApply)
                    {
                        _filterPropertyChanged[(int)filterIndex] = false;
                        node.SetFilter(filterPropertyGrid.SelectedObject, filterIndex);
                    }
                    // Refreshes now when asked to, or when asked to apply only to an expanded node
                    // and the node is expanded.
                    if (applyNow || (applyIfTreeNodeIsExpanded && (treeNode != null) && treeNode.IsExpanded))
                    {
                        RefreshTreeNode(treeNode, false);
                    }
                    else
                    {
                        // Without a refresh, the node is marked as not updated for this kind, so
                        // the filter takes effect the next time its children are loaded.
                        node.ResetIsUpdated(filterIndex);
                    }
                }
            }
        }

        [NotNull]
        [LocalizationRequired(true)]
        private string GetMessage(BrowseNodesTextId index, [CanBeNull] object[] parameters)
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return "";
        }

        [NotNull]
        [LocalizationRequired(true)]
        internal static string GetMessage([CanBeNull] IBrowsePresentation browsePresentation, BrowseNodesTextId index,
            [LocalizationRequired(false)][CanBeNull] params object[] parameters)
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return "";
        }

        [NotNull]
        [LocalizationRequired(true)]
        private string ShowMessage([CanBeNull] BrowseNodeWithParent nodeWithParent, BrowseNodesTextId index,
            [LocalizationRequired(false)][CanBeNull] params object[] parameters)
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return "";
        }

        private void SetStatus(BrowseNodesControlStatus statusProperty, bool value, [CanBeNull] object link)
        {
            Contract.Requires(value || (0 < _statusLink.Count) || (-1 < _statusLink.Count));
        }

        /// <summary>
        /// Clears the given status bits. None is ignored. Each status link whose Status shares any
        /// bit with statusProperty is removed. The bits are then cleared from both _status and
        /// _statusToDisplay, and the status text is redrawn. Example: AddingSubtree removes only
        /// links that carry AddingSubtree.
        /// </summary>
        private void ResetStatusI(BrowseNodesControlStatus statusProperty)
        {
            if (statusProperty == BrowseNodesControlStatus.None)
                return;

            // Walking backward lets RemoveAt shift only entries that were already visited.
            for (int i = _statusLink.Count - 1; i >= 0; i -- )
            {
                StatusLink link = _statusLink[i];
                if (link != null)
                {
                    if ((link.Status & statusProperty) != 0)
                    {
                        _statusLink.RemoveAt(i);
                    }
                }
            }
            _status &= ~statusProperty;
            _statusToDisplay &= ~statusProperty;
            UpdateStatusText();
        }

        /// <summary>
        /// Shows the active status flags as text. Each flag name is turned into the text id
        /// "FormStatus" plus that name. When such an id exists, the name is replaced by its
        /// message, and the parts are joined with the separator message. The lights, the stop
        /// button and the cursor are then updated as well. Skipped while inactive.
        /// </summary>
        private void UpdateStatusText()
        {
            if (!_isActive)
            {
                return;
            }

            // For a combined flags value, ToString lists the set names separated by ", ".
            // Splitting on that separator gives one name per flag, for example "AddingSubtree" and
            // "AddingSelectedNodes".
            string[] flagNames = _statusToDisplay.ToString().
                Split(new[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < flagNames.Length; i++)
            {
                string newName = null;
                string textIdName = "FormStatus" + flagNames[i];
                BrowseNodesTextId textId;
                // IsDefined matches the name exactly; TryParse then converts it to the enum value.
                if (Enum.IsDefined(typeof(BrowseNodesTextId), textIdName) &&
                    Enum.TryParse(textIdName, true, out textId))
                {
                    newName = GetMessage(textId, null);
                }
                if (newName != null)
                {
                    flagNames[i] = newName;
                }
            }
            statusToolStripStatusLabel.Text = String.Join(GetMessage(BrowseNodesTextId.FormStatusSeparator, null), flagNames);

            UpdateStatusLights();
            UpdateStopOperationButton();
            // Invalidate(true) with Update() repaints the tool strip and its children at once.
            toolStrip1.Invalidate(true);
            toolStrip1.Update();

            // Shows the working cursor while any status flag remains.
            SetMouseCursor(_statusToDisplay != BrowseNodesControlStatus.None);
        }

        private void SetMouseCursor(bool working)
        {
            // Uses the AppStarting cursor while working and DefaultCursor otherwise. It is set on
            // the control and on each view and grid so the pointer looks the same over all of
            // them.
            Cursor cursor = working ? Cursors.AppStarting : DefaultCursor;
            Cursor = cursor;
            nodesTreeView.Cursor = cursor;
            nodesListView.Cursor = cursor;
            selectedNodesListView.Cursor = cursor;
            branchesFilterPropertyGrid.Cursor = cursor;
            leavesFilterPropertyGrid.Cursor = cursor;
        }

        private void UpdateStopOperationButton()
        {
            // With the option off the button is hidden, and the menu items and Tag are left as
            // they are.
            if (!_options.ShowStopOperationButton)
            {
                stopOperationToolStripDropDownButton.Visible = false;
                return;
            }

            ToolStripMenuItem firstActive = null;
            int activeCount = 0;
            // Each of the two operations shows its menu item while its flag is set. firstActive
            // records the first operation found to be running.
            bool isValue1A = _statusToDisplay.HasFlag(BrowseNodesControlStatus.AddingSubtree);
            stopAddSubtreeToolStripMenuItem.Visible = isValue1A;
            if (isValue1A)
            {
                firstActive = stopAddSubtreeToolStripMenuItem;
                activeCount++;
            }
            else
            {
                // The Tag holds the operation the button currently stands for. It is cleared when
                // that operation stops, so a running one can take its place.
                if (stopOperationToolStripDropDownButton.Tag == stopAddSubtreeToolStripMenuItem)
                {
                    stopOperationToolStripDropDownButton.Tag = null;
                }
            }

            bool isValue1B = _statusToDisplay.HasFlag(BrowseNodesControlStatus.AddingSelectedNodes);
            stopSetSelectedToolStripMenuItem.Visible = isValue1B;
            if (isValue1B)
            {
                if (firstActive == null)
                {
                    firstActive = stopSetSelectedToolStripMenuItem;
                }
                activeCount++;
            }
            else
            {
                if (stopOperationToolStripDropDownButton.Tag == stopSetSelectedToolStripMenuItem)
                {
                    stopOperationToolStripDropDownButton.Tag = null;
                }
            }
            // If it was not set earlier (and it is still null), set it to firstActive.
            if (stopOperationToolStripDropDownButton.Tag == null)
            {
                // The button keeps its current operation while it runs and switches only when the
                // Tag was cleared. Example: if the subtree add stops while adding chosen nodes
                // goes on, the Tag moves to the chosen-nodes item.
                stopOperationToolStripDropDownButton.Tag = firstActive;
            }
            // The button shows the chosen item's text and image; with no active item it keeps what
            // it had.
            ToolStripMenuItem firstActiveItem = stopOperationToolStripDropDownButton.Tag as ToolStripMenuItem;
            if (firstActiveItem != null)
            {
                stopOperationToolStripDropDownButton.Text = firstActiveItem.Text;
                stopOperationToolStripDropDownButton.Image = firstActiveItem.Image;
            }
            // The arrow and menu appear only when both operations run; with one, clicking the
            // button is enough. With none, the button is hidden.
            stopOperationToolStripDropDownButton.ShowDropDownArrow = activeCount > 1;
            stopOperationToolStripDropDownButton.Visible = activeCount > 0;
            stopOperationToolStripDropDownButton.DropDown = activeCount > 1 ? stopOperationContextMenuStrip : null;
        }

        /// <summary>
        /// Sets the two status light images: green with gray while idle, gray with red while busy.
        /// Each label's Tag caches the last busy value, so an image is only reassigned when the
        /// state changes. On the first call the Tag is not a bool, so both images are set.
        /// </summary>
        private void UpdateStatusLights()
        {
            if (_options.ShowStatusLights)
            {
                bool lit = _statusToDisplay != BrowseNodesControlStatus.None;
                bool doit = true;
                if (statusLightNoBusyToolStripStatusLabel.Tag is bool)
                {
                    doit = ((bool) statusLightNoBusyToolStripStatusLabel.Tag != lit);
                }
                if (doit)
                {
                    // Idle shows the no-busy light as green; busy turns it gray.
                    statusLightNoBusyToolStripStatusLabel.Image = lit
                        ? BrowsingResource.StatusLightGray
                        : BrowsingResource.StatusLightGreen;
                    statusLightNoBusyToolStripStatusLabel.Tag = lit;
                }
                doit = true;
                if (statusLightBusyToolStripStatusLabel.Tag is bool)
                {
                    doit = ((bool) statusLightBusyToolStripStatusLabel.Tag != lit);
                }
                if (doit)
                {
                    // The busy light turns red while busy and gray when idle.
                    statusLightBusyToolStripStatusLabel.Image = lit
                        ? BrowsingResource.StatusLightRed
                        : BrowsingResource.StatusLightGray;
                    statusLightBusyToolStripStatusLabel.Tag = lit;
                }
            }
        }
    }
}
