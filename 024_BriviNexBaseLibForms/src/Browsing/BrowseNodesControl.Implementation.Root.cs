/*
 * Handles user interaction in the browse control's node list, selected-nodes list, tree and
 * toolbars: label edits, double clicks, keys, focus changes, refresh, removal, moving up, context
 * menus and panel resizing. Most handlers pass into shared methods such as SelectedNodeChanged,
 * UpdateSelectedNode, NodesListViewSelectedIndexChanged and SetPath. They coordinate through
 * instance flags such as _eventSelectedInListChanged, _removingSelectedNodes, _callAfterEnter and
 * _sendKeyDone. Work that must follow a focus change is deferred with BeginInvoke, and a
 * background thread waits one double-click interval before sending a keystroke to the list. List
 * items and tree nodes carry their BrowseNodeWithParent in Tag, which the handlers read to decide
 * what to do.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using System.Linq.Expressions;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

#endregion

namespace BriviNex.BaseLib.Forms.Browsing
{
    public partial class BrowseNodesControl
    {
        #region Private Methods

        /// <summary>
        /// Ends a label edit in the node list. An item with no wrapper, or a new item cancelled
        /// before it got a node, is removed. A cancel on an existing item only re-reports the
        /// selection. A committed label goes to CreateNodeAfterEditLabel. In every path
        /// e.CancelEdit is set, so the ListView never writes the typed text into the item itself;
        /// the item text comes from the update methods instead.
        /// </summary>
        private void nodesListView_AfterLabelEdit([NotNull] object sender, [NotNull] LabelEditEventArgs e)
        {
            // This method is called in three cases:
            // * cancel edit (ESC key pressed), label is null, e.Item >= 0
            // * finish edit (ENTER key pressed), label is not null, e.Item >= 0
            // * compare (select after cancel edit), label is null, e.Item <= 0

            // Make sure the hint is hidden even if this method is called without leavesListView_Leave (see e.g. issue #4720).
            HideHint(listPanel); // 2015-02-28

            // A negative index skips all item handling and reaches only the common ending, which
            // cancels the edit and ends editing.
            if (e.Item >= 0)
            {
                ListViewItem listViewItem = nodesListView.Items[e.Item];
                // Sets the same list-selection-changed flag that
                // nodesListView_ItemSelectionChanged sets, but only when the edited item is
                // selected.
                if (listViewItem.Selected)
                    _eventSelectedInListChanged = true;

                // The add-new control is refreshed for the current tree node before the outcome of
                // the edit is handled.
                UpdateAddNewControl(_selectedTreeNode);

                var addedNodeWithParent = listViewItem.Tag as BrowseNodeWithParent;
                // A Tag that is not a BrowseNodeWithParent, or a wrapper whose Node is still null
                // when the edit is cancelled, stands for an item that was never created. It is
                // removed from the list, and focus goes back to the item that was focused before
                // the edit began.
                if ((addedNodeWithParent == null) || (addedNodeWithParent.Node == null && e.Label == null))
                {
                    AfterAddNewNodeCancel();
                    DeleteNodeInListView(listViewItem);
                    e.CancelEdit = true;
                    EditingEnd();
                    return;
                }
                else if (e.Label == null)
                {
                    // A cancelled edit of an existing node creates nothing; the list is reported
                    // again as the source of the current node.
                    SelectedNodeChanged(nodesListView, false, false);
                    e.CancelEdit = true;
                    EditingEnd();
                    return;
                }
                else // (e.Label != null)
                {
                    // The edited wrapper is passed in, and AfterAddNewNodeToListView compares the
                    // returned wrapper with it. The same wrapper means the existing item is
                    // refreshed in place; a different one means a new item is inserted.
                    BrowseNodeWithParent newNodeWithParent = CreateNodeAfterEditLabel(_selectedTreeNode, null, addedNodeWithParent, e.Label);
                    AfterAddNewNodeToListView(listViewItem, addedNodeWithParent, newNodeWithParent);
                }
            }

            // Cancelling here too keeps the ListView from putting e.Label into the item, because
            // the update methods have already rebuilt the item text from the node.
            e.CancelEdit = true;
            EditingEnd();
        }

        /// <summary>
        /// Restores focus to the item that was focused before editing began. This happens only if
        /// that item still wraps a node and is still in the list.
        /// </summary>
        private void AfterAddNewNodeCancel()
        {
            if (_nodesListViewFocusedItemBeforeBeginEdit != null &&
                BrowseNodeWithParent.GetNode(_nodesListViewFocusedItemBeforeBeginEdit) != null &&
                nodesListView.Items.Contains(_nodesListViewFocusedItemBeforeBeginEdit))
                    FocusItem(_nodesListViewFocusedItemBeforeBeginEdit);
        }

        /// <summary>
        /// Sets focus on an item. In single select, with the option that shows non-selectable items
        /// as selected, it also copies the focus state into Selected, so focus and selection match.
        /// Passing false clears both.
        /// </summary>
        private void FocusItem([NotNull] ListViewItem item, bool focused = true)
        {
            item.Focused = focused;

            if (!_multiSelect && _options.NoSelectableItemsIsDisplayedAsSelectedInSingleSelect)
                item.Selected = focused;
        }

        /// <summary>
        /// Shows the result of a label edit. When the returned wrapper is the edited one, the item
        /// is refreshed in place, the list is re-sorted and the tree is updated. Otherwise
        /// UpdateItems inserts the new node into the list and the tree, the new item is focused,
        /// and the edited item is removed. A null newNodeWithParent changes nothing.
        /// </summary>
        private void AfterAddNewNodeToListView([CanBeNull] ListViewItem editedListViewItem,
            [CanBeNull] BrowseNodeWithParent editedNodeWithParent, [CanBeNull] BrowseNodeWithParent newNodeWithParent)
        {
            if (newNodeWithParent != null)
            {
                if (newNodeWithParent == editedNodeWithParent && editedListViewItem != null)
                {
                    // Without type descriptions, the item text and the tree are not refreshed;
                    // only the selected-nodes bookkeeping below runs.
                    if (_typeDescriptions != null)
                    {
                        _typeDescriptions.UpdateListViewItem(editedListViewItem, editedNodeWithParent, nodesListView.Columns,
                            BrowseNodesFormViews.List, nodesListView.Font, false, _options.MaxErrorMessageCountInToolTipInNodesList);
                        // Sorting can move the renamed item, so the focused item is scrolled back
                        // into view afterwards.
                        nodesListView.Sort();
                        if (nodesListView.FocusedItem != null)
                            nodesListView.EnsureVisible(nodesListView.FocusedItem.Index);

                        // The tree is updated too, so a renamed branch shows its new label under
                        // the selected tree node. Branch is added to the tree kinds here.
                        UpdateItems(nodesTreeView, _selectedTreeNode, new Collection<BrowseNodeWithParent> { editedNodeWithParent },
                            BrowseNodesFormViews.Tree,
                            _showTreeNodeKinds | BrowseNodeKinds.Branch, false, true, _options.MaxErrorMessageCountInToolTipInNodesTree);
                    }

                    UpdateSelectedNodesListAfterChangeNodes();
                    NodesListViewSelectedIndexChanged(nodesListView, true);

                    // In single select the renamed item is selected again, so it stays the current
                    // choice.
                    if (!_multiSelect)
                        editedListViewItem.Selected = true;
                }
                else
                {
                    var newNodes = new Collection<BrowseNodeWithParent> { newNodeWithParent };
                    // When the returned item is not null, it is focused and scrolled into view
                    // below.
                    ListViewItem focusedListViewItem = UpdateItems(nodesListView,
                        BrowseNodeWithParent.GetNodeWithParent(_selectedTreeNode), newNodes,
                        BrowseNodesFormViews.List, newNodeWithParent.Kinds, false, false, true, false,
                        _options.MaxErrorMessageCountInToolTipInNodesList);

                    UpdateItems(nodesTreeView, _selectedTreeNode, newNodes,
                        BrowseNodesFormViews.Tree,
                        _showTreeNodeKinds | BrowseNodeKinds.Branch, false, true, _options.MaxErrorMessageCountInToolTipInNodesTree);

                    if (focusedListViewItem != null)
                    {
                        FocusItem(focusedListViewItem);
                        nodesListView.EnsureVisible(focusedListViewItem.Index);
                        // An item created with no edited item behind it is also selected in single
                        // select, so it becomes the current choice.
                        if (editedListViewItem == null && !_multiSelect)
                            focusedListViewItem.Selected = true;
                    }

                    // The edited item is removed last, after the new item has been inserted and
                    // focused.
                    if (editedListViewItem != null)
                        DeleteNodeInListView(editedListViewItem);
                }
            }
        }

        /// <summary>
        /// Handles a double click on the focused list item; Enter reaches it through
        /// nodesListView_KeyDown. A branch that the list shows as a branch is entered with SetPath.
        /// Otherwise, for a selected item, Add is clicked when the selected-nodes list is shown. In
        /// single select without that list, OK is clicked when the property and the option both
        /// allow it. Last, if the item was selected before handling and is selectable, a
        /// double-click event with its path is raised.
        /// </summary>
        private void leavesListView_DoubleClick([NotNull] object sender, [NotNull] EventArgs e)
        {
            ListViewItem focusedListViewItem = nodesListView.FocusedItem;
            if (focusedListViewItem != null)
            {
                // 2015-08-25
                ListViewItem selectedFocusedItem = focusedListViewItem.Selected ? focusedListViewItem : null;

                // Navigate with a double click.
                var nodeWithParent = focusedListViewItem.Tag as BrowseNodeWithParent;
                // The mask equals Branch only when the node is a branch and _showListNodeKinds
                // includes Branch. A branch that is shown only in the tree falls through to the
                // selection path.
                if (nodeWithParent != null && ((nodeWithParent.Kinds & BrowseNodeKinds.Branch & _showListNodeKinds) == BrowseNodeKinds.Branch))
                {
                    ResetExceptions();
                    // A new line guid is generated into _setCurrentPathLineGuid for this
                    // current-path operation.
                    SetPath(nodeWithParent.NodePath, BrowseTerminalNodePlace.PreferTree, false, null,
                        GenerateNewLineGuid(ref _setCurrentPathLineGuid, BrowseNodesControlStatus.SettingCurrentPath), false, false);
                }
                else if (focusedListViewItem.Selected)
                {
                    // This if has no braces and covers the whole if/else below it. In single
                    // select, a non-selectable item therefore neither triggers Add nor clicks OK.
                    if (_multiSelect || BrowseNodeWithParent.GetSelectable(_browseable, focusedListViewItem, _allowedSelectedKinds, _selectableFilter))
                    if (_options.ShowSelectedNodesList)
                    {
                        // Whichever Add button is usable, addButton is the one clicked, so the add
                        // logic runs from a single place.
                        if (addButton.Visible && addButton.Enabled)
                        {
                            addButton.PerformClick();
                        }
                        else if (add2Button.Visible && add2Button.Enabled)
                        {
                            // Note that we still call the Add button to hopefully harness its logic in the future.
                            addButton.PerformClick();
                        }
                    }
                    else if (!_multiSelect && okButton.Enabled && _options.ClickOnOkButtonAfterDoubleClickInSingleSelect && ClickOnOkButtonAfterDoubleClickInSingleSelect)
                    {
                        okButton.PerformClick();
                    }
                }

                // 2015-08-25 Inform selection on double click even if it was not on focus before.
                if (selectedFocusedItem != null)
                {
                    // Uses the selection state captured before any navigation, so the event can
                    // still fire after a branch has been entered.
                    if (BrowseNodeWithParent.GetSelectable(_browseable, selectedFocusedItem, _allowedSelectedKinds, _selectableFilter))
                    {
                        IEnumerable<object> nodePath = BrowseNodeWithParent.GetNodePath(selectedFocusedItem);
                        // The event is skipped when GetNodePath returns the Enumerable.Empty
                        // instance.
                        if (!Equals(Enumerable.Empty<object>(), nodePath))
                            OnDoubleClickOnSelectableNodeInList(new BrowseNodePathEventArgs(nodePath));
                    }
                }
            }
        }

        /// <summary>
        /// When the list gains focus in an active control, it schedules the delayed keystroke
        /// unless a Control key has already been seen. It also defers AfterEnter with BeginInvoke
        /// so it runs after the focus change is complete. NodesListViewSelect turns off
        /// _callAfterEnter so that it can call AfterEnter directly instead.
        /// </summary>
        private void leavesListView_Enter([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (!IsActive)
                return;

            if (!_sendKeyDone)
                SendKeyAfterDelay(false);

            if (_callAfterEnter)
                this.BeginInvoke(new MethodInvoker(AfterEnter));
        }

        /// <summary>
        /// Focuses the list with the deferred AfterEnter turned off, then calls AfterEnter at once.
        /// The update therefore runs synchronously and only once.
        /// </summary>
        private void NodesListViewSelect()
        {
            _callAfterEnter = false;
            nodesListView.Select();
            _callAfterEnter = true;
            AfterEnter();
        }

        /// <summary>
        /// Once focus has settled, checks the focused state and reports the node list as the source
        /// of the current node.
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
        /// Starts a background thread that sends a keystroke after a delay. With restart set to
        /// true, it only replaces a thread that is still pending. A mouse down therefore postpones
        /// a send that focus entry started, but never starts one by itself. Each new thread
        /// replaces the one before it in _sendKeyThread.
        /// </summary>
        private void SendKeyAfterDelay(bool restart)
        {
            if (restart && _sendKeyThread == null)
                return;

            _sendKeyThread = new Thread(SendKeyAfterDelay);
            _sendKeyThread.IsBackground = true;
            _sendKeyThread.Start(_sendKeyThread);
        }

        /// <summary>
        /// The thread object is passed in as its own argument. After sleeping, the thread acts only
        /// if it is still the latest one started, so threads replaced by a restart end without
        /// sending. The wait is the system double-click time plus 10 ms; a 500 ms setting gives 510
        /// ms.
        /// </summary>
        private void SendKeyAfterDelay([NotNull] object thread)
        {
            Thread.Sleep(SystemInformation.DoubleClickTime + 10);
            if (_sendKeyThread == thread)
            {
                // The keystroke is sent only while the control is active and the node list still
                // has focus. _sendKeyThread is cleared whether or not anything was sent.
                if (IsActive && this.ActiveControl == nodesListView)
// ReSharper disable MissingContractInSignature
// ReSharper disable MissingContractInArguments
                    SendKeys.SendWait("^");
// ReSharper restore MissingContractInArguments
// ReSharper restore MissingContractInSignature
                _sendKeyThread = null;
            }
        }

        /// <summary>
        /// The errors box is cleared on click only when the option asks for it.
        /// </summary>
        private void nodesListView_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (_options.ClearErrorsBoxAfterClickInNodesListOrTree)
                ResetExceptions();
        }

        /// <summary>
        /// Keeps non-selectable items out of the selection, and keeps focus off items that have no
        /// node wrapper. The change is then reported through NodesListViewSelectedIndexChanged,
        /// with the list-selection flag set.
        /// </summary>
        private void nodesListView_ItemSelectionChanged([NotNull] object sender, [NotNull] ListViewItemSelectionChangedEventArgs e)
        {
            if (e.Item == null)
                return;

            // In single select with the display option, non-selectable items may stay selected, so
            // that focus and selection match as FocusItem arranges.
            if (_multiSelect || !_options.NoSelectableItemsIsDisplayedAsSelectedInSingleSelect)
                if (!BrowseNodeWithParent.GetSelectable(_browseable, e.Item, _allowedSelectedKinds, _selectableFilter))
                    e.Item.Selected = false;

            ListViewItem focusedListViewItem = nodesListView.FocusedItem;
            if (focusedListViewItem != null)
            {
                // An item with no BrowseNodeWithParent behind it may not keep focus. Under the
                // single-select display option it also loses its selection.
                if (BrowseNodeWithParent.GetNodeWithParent(focusedListViewItem) == null)
                {
                    focusedListViewItem.Focused = false;
                    if (!_multiSelect && _options.NoSelectableItemsIsDisplayedAsSelectedInSingleSelect)
                        focusedListViewItem.Selected = false;
                }
            }

            _eventSelectedInListChanged = true;

            NodesListViewSelectedIndexChanged(sender, false);
        }

        private void nodesListView_FocusedItemChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (nodesListView.FocusedItem != null)
                NodesListViewSelectedIndexChanged(sender, false);
        }

        private void nodesListView_KeyDown([NotNull] object sender, [NotNull] KeyEventArgs e)
        {
            bool clearErrorsBoxAfterKeyDown = _options.ClearErrorsBoxAfterClickInNodesListOrTree;
            // While _sendKeyDone is still false, the first key with Control sets it and skips
            // clearing the errors box. Later keys clear the box when the option is on, and the
            // delayed keystroke is no longer scheduled on Enter.
            if (e.Control)
            {
                if (!_sendKeyDone)
                    clearErrorsBoxAfterKeyDown = false;
                _sendKeyDone = true;
            }

            if (clearErrorsBoxAfterKeyDown)
                ResetExceptions();

            // Enter without modifiers acts like a double click. F2 starts a label edit on the
            // focused item. Ctrl+A selects every item, but only when multi select is on. Each of
            // these marks the key as handled.
            if (e.KeyCode == Keys.Return && e.Modifiers == 0)
            {
                e.Handled = true;
                leavesListView_DoubleClick(sender, new EventArgs());
            }
            else if (e.KeyCode == Keys.F2 && e.Modifiers == 0)
            {
                e.Handled = true;
                if (nodesListView.FocusedItem != null)
                    nodesListView.FocusedItem.BeginEdit();
            }
            else if ((e.KeyCode == Keys.A && e.Modifiers == Keys.Control) && nodesListView.MultiSelect)
            {
                e.Handled = true;
                foreach (ListViewItem item in nodesListView.Items)
                    item.Selected = true;
            }
        }

        private void nodesListView_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            NodesListViewSelectedIndexChanged(sender, false);
        }

        /// <summary>
        /// On leaving the list, the hint is hidden, any edit is ended, and the current node is
        /// reported with no source control.
        /// </summary>
        private void leavesListView_Leave([NotNull] object sender, [NotNull] EventArgs e)
        {
            HideHint(listPanel);
            EditingEnd();
            SelectedNodeChanged(null, true, false);
        }

        private void selectedNodesListView_Leave([NotNull] object sender, [NotNull] EventArgs e)
        {
            SelectedNodeChanged(null, true, false);
        }

        /// <summary>
        /// Postpones any pending delayed keystroke and remembers the item under the mouse.
        /// GetContextNodeWithParent compares that item with the focused item to decide whether a
        /// context menu refers to it.
        /// </summary>
        private void nodesListView_MouseDown([NotNull] object sender, [NotNull] MouseEventArgs e)
        {
            SendKeyAfterDelay(true);
            _lastMouseClickListNode = nodesListView.GetItemAt(e.X, e.Y);
        }

        private void refreshToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            RefreshClick();
        }

        /// <summary>
        /// Invalidates the browseable cache for the selected tree node's node, unless it is the
        /// cache root or has no node. It then browses its children again, with images reset.
        /// </summary>
        private void RefreshClick()
        {
            BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(_selectedTreeNode);
            if (nodeWithParent != null && !nodeWithParent.IsCacheRoot && nodeWithParent.Node != null)
                _browseable.InvalidateCache(nodeWithParent.Node);

            RefreshTreeNode(_selectedTreeNode, true);
        }

        /// <summary>
        /// Reads the children of a tree node again. For the selected tree node, it first clears the
        /// stored identification and information, so the information panel stops showing data from
        /// before the refresh. Both update flags are reset, so branches and leaves are fetched
        /// again.
        /// </summary>
        private void RefreshTreeNode([CanBeNull] TreeNode treeNode, bool refreshImages)
        {
            // The extra code below is done to more reflect the actual current state after a refresh,
            // including updating e.g. the Selected node information common for both lists and tree.
            // (Case relevant to e.g. the DA Browser which can still have valid DynamicProperties with an invalid Node.
            // Without the code below, e.g. the Selected Node Information would continue to display the DynamicProperties).
            if (ReferenceEquals(treeNode, _selectedTreeNode))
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

            // The list kinds are always browsed; an expanded node adds the tree kinds and Branch.
            // A collapsed node therefore reloads only what the list shows.
            BrowseNodeKinds kinds = _showListNodeKinds;
            if (treeNode != null && treeNode.IsExpanded)
            {
                kinds |= _showTreeNodeKinds | BrowseNodeKinds.Branch;
            }

            if (refreshImages && nodeWithParent != null && _typeDescriptions != null)
            {
                // Each child's image guid is reset. The non-empty guids returned are collected and
                // passed to a callback registered on the node for these kinds, together with the
                // Call delegate.
                var list = new List<Guid>();
                foreach (BrowseNodeWithParent nodeWithParent2 in nodeWithParent.Nodes)
                {
                    // restore the type images - set them to some default value, the original value returned by InitializeNodeGuid
                    var guid = BrowseTypeDescriptions.ResetNodeImageGuid(nodeWithParent2);
                    if (guid != Guid.Empty)
                        list.Add(guid);
                }

                // remove unused image guids for user defined images
                if (list.Count > 0)
                    nodeWithParent.SetCallBack(kinds, Call, new RemoveUnusedImagesCallBackParameters(list, _isActiveGuid, Guid.NewGuid()));
            }

            BrowseChildrenFrom(treeNode, kinds, false, true, BrowseNodeKinds.None, true, true);
        }

        private void removeButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            RemoveSelectedNodes(sender as Control);
        }

        /// <summary>
        /// Removes the selected entries from the selected-nodes list. Focus then goes back to the
        /// control that triggered the removal if it is visible and enabled; otherwise it falls back
        /// to the selected-nodes list.
        /// </summary>
        private void RemoveSelectedNodes([CanBeNull] Control afterActiveControl)
        {
            ListView.SelectedIndexCollection selectedIndexes = selectedNodesListView.SelectedIndices;
            int selectedIndexCount = selectedIndexes.Count;
            if (selectedIndexCount > 0)
            {
                // The indexes are copied first, because removing items changes SelectedIndices.
                var nodeIndexes = new int[selectedIndexes.Count];
                selectedIndexes.CopyTo(nodeIndexes, 0);
                RemoveSelectedByIndexes(nodeIndexes);
            }

            // 2015-08-28
            if (afterActiveControl != null)
            {
                if (afterActiveControl.Visible && afterActiveControl.Enabled)
                {
                    if (this.ActiveControl != afterActiveControl)
                        this.ActiveControl = afterActiveControl;
                }
                else
                {
                    if (selectedNodesListView.Visible && selectedNodesListView.Enabled && this.ActiveControl != selectedNodesListView)
                        this.ActiveControl = selectedNodesListView;
                }
            }
        }

        /// <summary>
        /// Sorts the indexes and removes them from highest to lowest, so a removal never shifts an
        /// index still to be removed; [1, 4, 2] removes 4, then 2, then 1. Each removed node is
        /// marked as not selected. _removingSelectedNodes mutes
        /// selectedNodesListView_SelectedIndexChanged during the loop. The finally block reports
        /// the change once, even if a removal throws.
        /// </summary>
        private void RemoveSelectedByIndexes([NotNull] int[] indexes)
        {
            _removingSelectedNodes = true;
            selectedNodesListView.BeginUpdate();
            try
            {
                Array.Sort(indexes);
                for (int i = indexes.Length - 1; i >= 0; i--)
                {
                    int index = indexes[i];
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
                SelectedNodesListViewSelectedIndexChanged(selectedNodesListView, false); // 2015-08-28
            }
        }

        private void selectedNodesListView_DoubleClick([NotNull] object sender, [NotNull] EventArgs e)
        {
            // A double click removes the selected entries only when a Remove button is enabled.
            if (removeButton.Enabled || remove2Button.Enabled)
                RemoveSelectedNodes(sender as Control);
        }

        private void selectedLeavesListView_Enter([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (!_isActive)
                return;

            // Deferred with BeginInvoke so the selection update runs after the focus change is
            // complete.
            this.BeginInvoke(new MethodInvoker(AfterSelectedLeavesListViewEnter));
        }

        private void AfterSelectedLeavesListViewEnter()
        {
            if (!_isActive)
                return;

            UpdateSelectedNode(selectedNodesListView, selectedNodesListView, true);
            SelectedNodeChanged(selectedNodesListView, true, false);
        }

        private void selectedNodesListView_KeyDown([NotNull] object sender, [NotNull] KeyEventArgs e)
        {
            if (e.KeyCode == Keys.A && e.Modifiers == Keys.Control && selectedNodesListView.MultiSelect)
            {
                e.Handled = true;
                foreach (ListViewItem item in selectedNodesListView.Items)
                    item.Selected = true;
            }
        }

        private void selectedNodesListView_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Ignores changes raised while RemoveSelectedByIndexes removes items, because it
            // reports them itself afterwards.
            if (_removingSelectedNodes)
                return;

            // Changes are also ignored while the list is hidden.
            if (!selectedNodesListView.Visible)
                return;

            SelectedNodesListViewSelectedIndexChanged(sender, true);
        }

        private void SelectedNodesListViewSelectedIndexChanged([NotNull] object sender, bool fromSelectedNodesListViewSelectedIndexChanged)
        {
            SelectedNodeChanged(sender, false, fromSelectedNodesListViewSelectedIndexChanged);
            UpdateSelectedNode(sender, sender, false);
        }

        private void upToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            UpClick(sender);
        }

        /// <summary>
        /// When a tree is shown but does not have focus, the first Up only moves focus to the tree.
        /// Otherwise Up moves from the selected tree node, unless its parent is the cache root.
        /// With a list and no tree, or when the node's kinds are shown in the list, the node's own
        /// path is set, preferring the list. In every other case the parent's path is set,
        /// preferring the tree.
        /// </summary>
        private void UpClick([NotNull] object sender)
        {
            bool showTree = (_options.ShowTreeWithBranches || _options.ShowTreeWithLeaves);

            if (showTree && this.ActiveControl != nodesTreeView)
            {
                this.ActiveControl = nodesTreeView;
                return;
            }

            if (_selectedTreeNode != null)
            {
                var nodeWithParent = _selectedTreeNode.Tag as BrowseNodeWithParent;
                if (nodeWithParent != null && nodeWithParent.Parent != null && !nodeWithParent.Parent.IsCacheRoot)
                {
                    ResetExceptions();
                    bool showList = (_options.ShowListWithBranches | _options.ShowListWithLeaves);
                    if (!showTree && showList)
                    {
                        SetPath(nodeWithParent.NodePath, BrowseTerminalNodePlace.PreferList, false, null,
                            GenerateNewLineGuid(ref _setCurrentPathLineGuid, BrowseNodesControlStatus.SettingCurrentPath), false, true);
                    }
                    else if (showList && (nodeWithParent.Kinds & _showListNodeKinds) != 0)
                    {
                        SetPath(nodeWithParent.NodePath, BrowseTerminalNodePlace.PreferList, false, null,
                            GenerateNewLineGuid(ref _setCurrentPathLineGuid, BrowseNodesControlStatus.SettingCurrentPath), false, true);
                    }
                    else
                    {
                        SetPath(nodeWithParent.Parent.NodePath, BrowseTerminalNodePlace.PreferTree, false, null,
                            GenerateNewLineGuid(ref _setCurrentPathLineGuid, BrowseNodesControlStatus.SettingCurrentPath), false, false);
                    }
                }
            }
            // Whenever a tree is shown, focus ends on the tree after the path is set.
            if (showTree)
                this.ActiveControl = nodesTreeView;
        }

        /// <summary>
        /// Opens a clicked link with Process.Start, which hands the text to the shell. This happens
        /// only when LinkClickEnabled is set; null link text is ignored.
        /// </summary>
        [SecurityCritical]
        private void richTextBox_LinkClicked([NotNull] object sender, [NotNull] LinkClickedEventArgs e)
        {
            if(e.LinkText == null)
              return;

            if (_options.LinkClickEnabled)
              System.Diagnostics.Process.Start(e.LinkText);
        }

        private void backToolStripButton1_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            _markerManager.GoToBackward();
        }

        private void forwardToolStripButton1_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            _markerManager.GoToForward();
        }

        private void deleteNodeToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // The node to delete is read from the Tag of the toolbar delete button, not from this
            // menu item.
            DeleteNode(deleteNodeToolStripButton.Tag);
        }

        private void addNewNodeToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            AddNewNode(nodesTreeView.SelectedNode, addNewNodeTypeStripComboBox.SelectedItem as BrowseTypeDescriptionWithKind);
        }

        private void refreshToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            RefreshClick();
        }

        private void upToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // The menu item runs the same Up logic as the toolbar button, passing that button as
            // the sender.
            UpClick(upToolStripButton);
        }

        private void refresh2ToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            RefreshClick();
        }

        /// <summary>
        /// Subscribes to the parent form's closing, closed and visibility events once.
        /// _isInitialized stops repeated Load events from subscribing again. No handler is added
        /// when the control has no parent form at load.
        /// </summary>
        private void BrowseNodesControl_Load([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (!_isInitialized)
            {
                if (HookFormClosing && this.ParentForm != null)
                       this.ParentForm.FormClosing += BrowseNodesForm_FormClosing;

                if (StartAfterShowAndStopAfterClosing && this.ParentForm != null)
                {
                    this.ParentForm.FormClosed += ParentForm_FormClosed;
                    this.ParentForm.VisibleChanged += ParentForm_VisibleChanged;
                }
                _isInitialized = true;
            }
        }

        private void middlePanel_SizeChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (IsActive)
            {
                // The sub-panel sizes are recomputed only when the width has actually changed. The
                // current visibility of the tree, list and splitters is passed in.
                if (_oldMiddlePanelWidth != middlePanel.Width)
                {
                    SetSizeMiddleSubPanels(treePanel.Width > 0, listPanel.Visible, treePanelSplitter.Visible, listSplitter.Visible);
                    _oldMiddlePanelWidth = middlePanel.Width;
                }
            }
        }

        private void treePanel_SizeChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            var panel = sender as Control;
            if (panel == null)
                return;

            // Stores the tree panel's width into _treePanelWidth through GetSizeMiddleSubPanel.
            GetSizeMiddleSubPanel(panel, 0, ref _treePanelWidth);
        }

        private void listPanel_SizeChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            var panel = sender as Control;
            if (panel == null)
                return;

            // Stores the list panel's width into _listPanelWidth through GetSizeMiddleSubPanel.
            GetSizeMiddleSubPanel(panel, 0, ref _listPanelWidth);
        }

        private void selectedRightPanel_SizeChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            var panel = sender as Control;
            if (panel == null)
                return;

            // The width of the buttons panel is passed as an extra amount when storing
            // _selectedPanelWidth.
            GetSizeMiddleSubPanel(panel, selectedButtonsPanel.Width, ref _selectedPanelWidth);
        }

        /// <summary>
        /// When the height changes and the bottom selected panel is visible, that panel is shrunk
        /// so the middle panel keeps its minimum height.
        /// </summary>
        private void BrowseNodesControl_SizeChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (IsActive)
            {
                if (_oldBrowseNodesControlHeight != this.Height)
                {
                    _oldBrowseNodesControlHeight = this.Height;
                    if (selectedBottomPanel.Visible)
                    {
                        int otherHeights = 0;
                        foreach (Control control in this.Controls)
                        {
                            // Only visible controls docked Top or Bottom are counted; controls
                            // with any other dock style are ignored.
                            if (control.Visible)
                            {
                                switch (control.Dock)
                                {
                                    case DockStyle.Top:
                                    case DockStyle.Bottom:
                                        otherHeights += control.Height;
                                        break;
                                }
                            }
                        }

                        // The height left for the middle panel after subtracting docked top and
                        // bottom controls and its minimum height; a negative value is the
                        // shortfall to take from the bottom panel. For example, a height of 400,
                        // 300 for the others and a minimum of 150 gives -50, so the bottom panel
                        // gets 50 pixels less, but never less than its own minimum height.
                        int newHeight = this.Height - otherHeights - middlePanel.MinimumSize.Height;

                        if (newHeight < 0)
                        {
                            int height = selectedBottomPanel.Height + newHeight;
                            if (height < selectedBottomPanel.MinimumSize.Height)
                               height = selectedBottomPanel.MinimumSize.Height;
                            selectedBottomPanel.Height = height;

                            // When the splitter is shown, its position is kept in step with the
                            // new panel height.
                            if (_selectedBottomSplitterVisible)
                                selectedBottomSplitter.SplitPosition = height;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raises the tree double-click event with the selected tree node's path, but only when
        /// that node is selectable.
        /// </summary>
        private void nodesTreeView_DoubleClick([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (nodesTreeView.SelectedNode != null)
            {
                if (BrowseNodeWithParent.GetSelectable(_browseable, nodesTreeView.SelectedNode, _allowedSelectedKinds, _selectableFilter))
                {
                    IEnumerable<object> nodePath = BrowseNodeWithParent.GetNodePath(nodesTreeView.SelectedNode);
                    if (!Equals(Enumerable.Empty<object>(), nodePath))
                        OnDoubleClickOnSelectableNodeInTree(new BrowseNodePathEventArgs(nodePath));
                }
            }
        }

        private void nodesTreeView_MouseDown([NotNull] object sender, [NotNull] MouseEventArgs e)
        {
            // Remembers the tree node under the mouse, so a context menu opened from the tree
            // refers to the node that was clicked rather than the selected one.
            _lastMouseClickTreeNode = nodesTreeView.GetNodeAt(e.X, e.Y);
        }

        /// <summary>
        /// Finds the node a context menu refers to. For either list, that is the focused item, and
        /// only when it is also the last item clicked there. For the tree, it is the last node
        /// clicked. Any other source control gives null.
        /// </summary>
        [CanBeNull]
        private BrowseNodeWithParent GetContextNodeWithParent([NotNull] ContextMenuStrip contextMenuStrip)
        {
            if (contextMenuStrip.SourceControl == selectedNodesListView && _lastMouseClickSelectedListNode == selectedNodesListView.FocusedItem)
                return BrowseNodeWithParent.GetNodeWithParent(selectedNodesListView.FocusedItem);
            else if (contextMenuStrip.SourceControl == nodesListView && _lastMouseClickListNode == nodesListView.FocusedItem)
                return BrowseNodeWithParent.GetNodeWithParent(nodesListView.FocusedItem);
            else if (contextMenuStrip.SourceControl == nodesTreeView)
                return BrowseNodeWithParent.GetNodeWithParent(_lastMouseClickTreeNode);
            else
                return null;
        }

        /// <summary>
        /// Builds the node context menu. The error item is shown when a node is known and is
        /// enabled only when the node has errors. Node items left after the separator from an
        /// earlier opening are removed. The node presentation's items for this node are then
        /// appended. The separator is shown only when such items exist.
        /// </summary>
        private void nodeContextMenuStrip_Opening([NotNull] object sender, [NotNull] CancelEventArgs e)
        {
            BrowseNodeWithParent nodeWithParent = GetContextNodeWithParent(nodeContextMenuStrip);
            object node = nodeWithParent == null ? null : nodeWithParent.Node;

            if (nodeWithParent != null)
            {
                viewNodeErrorsToolStripMenuItem.Visible = true;
                viewNodeErrorsToolStripMenuItem.Enabled = nodeWithParent.IsError;
                viewNodeErrorsToolStripMenuItem.Tag = nodeWithParent;
            }
            else
            {
                viewNodeErrorsToolStripMenuItem.Visible = false;
            }

            UpdateNodeContextMenuStrip(nodeContextMenuStrip.SourceControl as ListView, true, false);

            // To prevent double Separators.
            int nodeToolStripSeparatorIndex = nodeContextMenuStrip.Items.IndexOf(nodeToolStripSeparator);
            if (nodeToolStripSeparatorIndex >= 0)
            {
                // Removing from the end backwards keeps the indexes of the remaining items valid.
                for (int i = nodeContextMenuStrip.Items.Count - 1; i > nodeToolStripSeparatorIndex; i--)
                    nodeContextMenuStrip.Items.RemoveAt(i);
            }

            if (node == null)
            {
                nodeToolStripSeparator.Visible = false;
                return;
            }

            ToolStripItem[] menuItems = _nodePresentation.GetContextMenuItems(node).ToArray();
            if (!menuItems.Any())
            {
                nodeToolStripSeparator.Visible = false;
                return;
            }

            nodeToolStripSeparator.Visible = true;
            nodeContextMenuStrip.Items.AddRange(menuItems);
        }

        #endregion
    }
}
