/*
 * Keeps the browse control's buttons, status text, node information panel and change events in
 * step with what is selected in the nodes tree, the nodes list and the selected-nodes list.
 * Selection handlers pass in the control that fired (the sender). Several updaters take a
 * setSender flag: a true call stores the sender in a button's Tag, and later false calls go ahead
 * only for that same sender. Events are raised only when a stored snapshot differs, such as
 * _eventCurrentPath, _eventCurrentPathPartially or _eventSelectedCount, and most of them only
 * while _isActive is set. Error messages coming from worker threads carry an isActiveGuid and are
 * marshalled to the UI thread before the errors event is raised.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Diagnostics;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Forms.Navigation;
using BriviNex.BaseLib.Forms.Reflection;
using JetBrains.Annotations;

#endregion

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// A control used for browsing nodes.
    /// </summary>
    internal partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl,
        IBrowseErrorsProducer, IBrowsePresentationHost
    {
        #region Private methods

        /// <summary>
        /// Gets the path of the given node, or the empty path if there is none, and returns at once
        /// if it matches _informationNodePath. So selecting the same node again raises nothing.
        /// Otherwise it stores the new path, then either hands off to a background thread or raises
        /// InformationNodePathChanged directly.
        /// </summary>
        private void UpdateInformationNode([CanBeNull] BrowseNodeWithParent nodeWithParent)
        {
            // The wrapper may be null; the path is computed from whatever GetNodePath returns for
            // it.
            var nodePath = BrowseNodeWithParent.GetNodePath(nodeWithParent);
            // An invalid path is turned into the empty sequence, so the match check and the event
            // see one value for "no node".
            if (!BrowseNodeWithParent.NodePathIsValid(nodePath))
                nodePath = Enumerable.Empty<object>();

            if (BrowseNodeWithParent.MatchNodePath(_informationNodePath, nodePath))
                return; // We already have that node

            // The path is stored before the branch, so a repeat call with the same path returns
            // early even when this call only started the background thread.
            _informationNodePath = nodePath;

            // When the last current-path event was for the empty path, no event is raised here.
            // The work goes to a background thread that runs ClearCurrentNodePathWait with the
            // _delayClearNodeInformation delay. Otherwise the thread field is cleared and the
            // event is raised at once.
            if (_eventCurrentPath.Equals(Enumerable.Empty<object>()))
            {
                // A background thread does not keep the process alive after the UI closes.
                _clearInformationNodePathThread =
                    new Thread(ClearCurrentNodePathWait) {IsBackground = true};
                // The parameters hold the new Thread object together with the delay, and the
                // started thread receives them as a plain object.
                _clearInformationNodePathThread.Start(
                    new ClearNodeInformationWaitParameters(_clearInformationNodePathThread,
                        _delayClearNodeInformation));
                return;
            }
            else
                _clearInformationNodePathThread = null;

            // The event carries the stored path, which is the normalized one, so listeners get the
            // empty sequence rather than an invalid path.
            OnInformationNodePathChanged(new BrowseNodePathEventArgs(_informationNodePath));
        }

        /// <summary>
        /// Entry point for the thread started in UpdateInformationNode. It receives the
        /// ClearNodeInformationWaitParameters boxed as object, because Thread.Start takes a single
        /// object argument.
        /// </summary>
        private void ClearCurrentNodePathWait([NotNull] object parameters)
        {
            ContractUtils.RequiresNotNull(parameters, "parameters");
        }

        /// <nodoc/>
        private void ClearCurrentNodePath([NotNull] Thread thread, Guid isActiveGuid)
        {
            ContractUtils.RequiresNotNull(thread, "thread");
        }

        /// <summary>
        /// Refreshes the node information text box for the given wrapper, but only while the
        /// information panel is visible. The wrapper is compared by reference with
        /// _nodeWithParentInformation, and an unchanged wrapper is skipped.
        /// </summary>
        private void UpdateNodeInformation([CanBeNull] BrowseNodeWithParent nodeWithParent)
        {
            if (!nodeInformationPanel.Visible)
                return;

            // setNull forces a pass when clearing is asked for (null wrapper) and the box still
            // has text. Without it, a null call while the cache is already null would be skipped
            // by the reference check below.
            bool setNull = (nodeWithParent == null) && (nodeInformationRichTextBox.Text != null);

            // We require to compare the references for speed rather than RobustEquals.
            if (ReferenceEquals(_nodeWithParentInformation, nodeWithParent) && !setNull)
            {
                return; // We already have that node
            }

            // Cached before the node is read, so the next call with the same wrapper is skipped.
            // The exception is the reset just below.
            _nodeWithParentInformation = nodeWithParent;
            object node = BrowseNodeWithParent.GetNode(nodeWithParent);

            if (node == null)
            {
                // A wrapper whose Node is null is not kept as the cache. A later call with that
                // same wrapper, once it has a node, is therefore not mistaken for "already shown".
                _nodeWithParentInformation = null;
            }

            // With no node, the text box is not cleared here. A background thread running
            // ClearNodeInformationWait is started with the clear delay, and this method returns.
            if (node == null)
            {
                _clearNodeInformationThread = new Thread(ClearNodeInformationWait) {IsBackground = true};
                _clearNodeInformationThread.Start(new ClearNodeInformationWaitParameters(_clearNodeInformationThread,
                    _delayClearNodeInformation));
                return;
            }
            else
                _clearNodeInformationThread = null;

            // The info text is taken from the raw node, not the wrapper, through the current node
            // presentation.
            var infoText = _nodePresentation.GetInfoText(node);
            nodeInformationRichTextBox.UpdateText(infoText);
        }

        /// <summary>
        /// Thread entry point for the delayed clear started in UpdateNodeInformation. The
        /// parameters object is the ClearNodeInformationWaitParameters passed to Thread.Start.
        /// </summary>
        private void ClearNodeInformationWait(
            [NotNull] object parameters)
        {
            ContractUtils.RequiresNotNull(parameters, "parameters");
        }

        /// <nodoc/>
        private void ClearNodeInformation([NotNull] Thread thread, Guid isActiveGuid)
        {
            ContractUtils.RequiresNotNull(thread, "thread");
        }

        /// <summary>
        /// Raises CurrentPathChanged when the current path, or its partial/final state, differs
        /// from the last one reported. Nothing happens while the control is inactive or when
        /// _raiseCurrentPathEvent is off.
        /// </summary>
        private void UpdateEventCurrentPath()
        {
            if (!_isActive)
                return;

            if (!_raiseCurrentPathEvent)
                return;

            // The current path is computed fresh on each call and compared with the remembered
            // _eventCurrentPath below.
            var currentPath = GetCurrentPath(_isActive);

            // The path counts as partial while the SettingCurrentPath status bit is set. It also
            // counts as partial when the path comes from a tree selection and the list shows any
            // node kinds, since the list may still refine it. Example: with _status holding
            // SettingCurrentPath, the path is partial whatever the other flags are.
            bool currentPathIsPartial = (_status & BrowseNodesControlStatus.SettingCurrentPath) ==
                                        BrowseNodesControlStatus.SettingCurrentPath
                                        || (_eventCurrentPathAfterSelectInTree &&
                                            _showListNodeKinds != BrowseNodeKinds.Empty)
                ;

            // Same path as last time: if the partial flag is also the same, the event would be
            // redundant. If the flag changed, the event is raised only for a move from partial to
            // final. A move from final to partial returns before the memory below is touched, so
            // the stored flag stays "final".
            if (BrowseNodeWithParent.MatchNodePath(_eventCurrentPath, currentPath))
            {
                if (_eventCurrentPathPartially == currentPathIsPartial)
                    return; // Just a redundant event

                // We want to raise the event anyway, since _eventCurrentPathPartially flag changed
                if (currentPathIsPartial)
                    return; // But only if the current path is final, not partial
            }

            // Remember the last current path for which we raised an event
            _eventCurrentPath = currentPath;
            // The memory is updated before the empty-path check. After an empty path, any later
            // non-empty path will differ and raise an event.
            _eventCurrentPathPartially = currentPathIsPartial;

            // The empty path is remembered but never reported.
            if (!currentPath.Any())
                return; // No event for a void path

            // The two flags describe how the event relates to a pending SetCurrentPath request.
            // They stay false for partial events and after the first final one.
            bool emitWhileSetCurrentPath = false;
            bool emitAfterSetCurrentPath = false;
            // Only the first final event since the flag was last cleared is matched against
            // _newCurrentPath. When the paths match, emitAfterSetCurrentPath is true, and
            // emitWhileSetCurrentPath is true only if the requested path was not marked active.
            // Setting the flag makes every later final event carry both flags as false.
            if (!_isFinalCurrentPathChangedEventRaisedAfterChangeCurrentPath && !currentPathIsPartial)
            {
                if (BrowseNodeWithParent.MatchNodePath(_eventCurrentPath, _newCurrentPath))
                {
                    emitWhileSetCurrentPath = !_newCurrentPathIsActive;
                    emitAfterSetCurrentPath = true;
                }
                _isFinalCurrentPathChangedEventRaisedAfterChangeCurrentPath = true;
            }

            // The third argument is "final", the reverse of currentPathIsPartial.
            OnCurrentPathChanged(new BrowseCurrentPathEventArgs(_eventCurrentPath, TerminalNodePlace,
                !currentPathIsPartial,
                emitWhileSetCurrentPath, emitAfterSetCurrentPath));
        }

        /// <nodoc/>
        private void UpdateSelectedNode(
            [CanBeNull] object sender,
            [CanBeNull] object selectedNodeControl,
            bool setSender)
        {
            // Each source control is allowed only when its matching UpdateNodeInformationFrom…
            // option is on and the control is shown. Otherwise the selection change is ignored
            // entirely.
            if (sender == selectedNodesListView)
            {
                if (!(_options.UpdateNodeInformationFromSelectedList && selectedNodesListView.Visible))
                    return;
            }

            if (sender == nodesListView)
            {
                if (!(_options.UpdateNodeInformationFromNodesList && nodesListView.Visible))
                    return;
            }

            // A TreeNode sender counts as the tree. A tree 1 pixel wide or less is treated as
            // hidden.
            if ((sender == nodesTreeView) || (sender is TreeNode))
            {
                if (!(_options.UpdateNodeInformationFromNodesTree && nodesTreeView.Width > 1))
                    return;
            }

            // With setSender, the given control becomes the one whose selections count. After
            // that, calls naming any other control are dropped by the reference test below.
            if (setSender)
            {
                _lastSelectedNodeControl = selectedNodeControl;
            }

            // A test specific for this class
            if (_lastSelectedNodeControl != null)
            {
                if (!ReferenceEquals(_lastSelectedNodeControl, selectedNodeControl))
                    return;
            }

            // The selected element is taken from the sender: a tree's SelectedNode, a visible
            // list's FocusedItem, or the sender itself (for example a TreeNode).
            object newSelectedNode;
            if (sender is TreeView)
                newSelectedNode = ((TreeView)sender).SelectedNode;
            else
            {
                if (sender is ListView)
                {
                    // An invisible list yields nothing here, even though the visibility gate above
                    // may have passed for it.
                    if (!((ListView)sender).Visible)
                        return;
                    newSelectedNode = ((ListView)sender).FocusedItem;
                }
                else
                    newSelectedNode = sender;
            }
            // The element's tag is unwrapped. Anything that is not a BrowseNodeWithParent becomes
            // null and is handled as "no node".
            newSelectedNode = BrowseNodeWithParent.GetTag(newSelectedNode);
            BrowseNodeWithParent newSelectedNodeWithParent = newSelectedNode as BrowseNodeWithParent;
            // A wrapper whose Node is null leaves everything as it is. A null result or a real
            // node updates identification, the information text and the information path, in that
            // order.
            if (newSelectedNodeWithParent == null || newSelectedNodeWithParent.Node != null)
            {
                UpdateNodeIdentification(newSelectedNodeWithParent);
                UpdateNodeInformation(newSelectedNodeWithParent);
                UpdateInformationNode(newSelectedNodeWithParent);
            }
        }

        /// <summary>
        /// A null tree node stands for the level above the top tree nodes, which maps to
        /// _cacheRoot. Otherwise the tree node's tag is returned, or null if it is not a wrapper.
        /// </summary>
        [CanBeNull]
        private BrowseNodeWithParent GetNodeWithParent([CanBeNull] TreeNode treeNode)
        {
            if (treeNode == null)
                return _cacheRoot;
            else
                return treeNode.Tag as BrowseNodeWithParent;
        }

        /// <nodoc/>
        private void UpdateNodeImage(
            [CanBeNull] TreeNode parentTreeNode,
            [CanBeNull] TreeNode treeNode,
            [CanBeNull] BrowseNodeWithParent nodeWithParent)
        {
            if (_typeDescriptions == null)
                return; // This means closing the form

            // When no tree node is given, it is found under parentTreeNode by its wrapper. Only
            // the tree image depends on finding it; both list views are updated for the wrapper
            // either way.
            if (treeNode == null)
                treeNode = FindTreeNodeByNode(parentTreeNode, nodeWithParent);
            if (treeNode != null)
            {
                _typeDescriptions.UpdateTreeNodeImage(treeNode, BrowseNodesFormViews.Tree,
                    nodesTreeView.Font, _options.MaxErrorMessageCountInToolTipInNodesTree);
            }
            // The nodes list never shows the node path in tooltips, while the selected list
            // follows ShowNodePathInToolTip. Each view uses its own limit on error messages per
            // tooltip.
            _typeDescriptions.UpdateListViewItemsImage(nodesListView, nodeWithParent, false,
                _options.MaxErrorMessageCountInToolTipInNodesList, BrowseNodesFormViews.List);
            _typeDescriptions.UpdateListViewItemsImage(selectedNodesListView, nodeWithParent,
                _options.ShowNodePathInToolTip, _options.MaxErrorMessageCountInToolTipInSelectedNodesList, BrowseNodesFormViews.Selected);
        }

        private void AddUpdateChildrenDelegate([NotNull] Delegate updateChildrenDelegate)
        {
            ContractUtils.RequiresNotNull(updateChildrenDelegate, "updateChildrenDelegate");
        }

        /// <summary>
        /// Ends an edit and replays every delegate queued while _nodeEditing was set. BeginInvoke
        /// posts each one to the UI thread in queue order, so they run after this method returns.
        /// The queue is then emptied so no delegate runs twice.
        /// </summary>
        private void EditingEnd()
        {
            _nodeEditing = false;

            foreach (Delegate updateChildrenDelegate in _updateChildrenDelegatesWaitingToEndEditing)
            {
                BeginInvoke(updateChildrenDelegate);
            }
            _updateChildrenDelegatesWaitingToEndEditing.Clear();
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void UpdateChildren(
            [CanBeNull] TreeNode parentTreeNode,
            [CanBeNull] BrowseNodeWithParent parentNode,
            [CanBeNull] object node,
            [CanBeNull] IEnumerable<object> branches,
            [CanBeNull] Dictionary<object,BrowseNodeKindBool> branchesWithHasChildren,
            [CanBeNull] IEnumerable<object> leaves,
            [NotNull] Guid[] updateGuid,
            bool isExpand,
            bool treeNodeChanged,
            BrowseNodeKinds forceRefreshView, // refresh the node view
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
        /// Refresh is allowed whenever a tree node is selected, and the shortcut menu item mirrors
        /// the toolbar button.
        /// </summary>
        private void UpdateRefreshButton([CanBeNull] TreeNode selectedTreeNode)
        {
            refreshToolStripButton.Enabled = selectedTreeNode != null;
            refreshButtonShortcutToolStripMenuItem.Enabled = refreshToolStripButton.Enabled;
        }

        /// <summary>
        /// Passes whether the tree currently has focus, since that decides whether the Up button is
        /// enabled without looking at the selection.
        /// </summary>
        private void UpdateUpButton([CanBeNull] TreeNode selectedTreeNode)
        {
            UpdateUpButton(selectedTreeNode, ActiveControl == nodesTreeView);
        }

        private void UpdateUpButton([CanBeNull] TreeNode selectedTreeNode, bool treeIsFocused)
        {
            // If the tree is shown and does not have focus, Up is enabled outright. Otherwise the
            // selected node must be deeper than _minimumLevel and have a parent that is not the
            // cache root. Example: a top-level node whose parent is the cache root disables Up
            // while the tree is focused.
            bool enableUpButton = _options.ShowTreeWithBranches || _options.ShowTreeWithLeaves;
            bool enableUpButtonAlways = false;
            if (enableUpButton && !treeIsFocused)
                enableUpButtonAlways = true;
            else if (selectedTreeNode != null)
            {
                var currentBrowseNodeWithParent = selectedTreeNode.Tag as BrowseNodeWithParent;
                if ((currentBrowseNodeWithParent != null) && (currentBrowseNodeWithParent.Level > _minimumLevel) &&
                    (currentBrowseNodeWithParent.Parent != null) && (!currentBrowseNodeWithParent.Parent.IsCacheRoot))
                {
                    enableUpButtonAlways = true;
                }
            }

            upToolStripButton.Enabled = enableUpButtonAlways;
            upToolStripMenuItem.Enabled = upToolStripButton.Enabled;
        }

        /// <summary>
        /// Both expand buttons are enabled only when the selected tree node has child tree nodes at
        /// this moment.
        /// </summary>
        private void UpdateExpandButtons([CanBeNull] TreeNode selectedTreeNode)
        {
            bool enabled = false;
            if (selectedTreeNode != null)
                enabled = selectedTreeNode.Nodes.Count > 0;

            expandAllSublevelsButton.Enabled = enabled;
            showThisLevelButton.Enabled = enabled;
        }

        /// <nodoc/>
        private void UpdateAddButtons([CanBeNull] object sender, bool setSender)
        {
            // Nothing is done when the selected-nodes list is hidden, so the add buttons keep
            // whatever state they had.
            if (!_options.ShowSelectedNodesList)
                return;

            // Read once, so the focused button can be left as it is when all add buttons are
            // cleared below.
            Control activeControl = ActiveControl; // control that has the focus

            if (setSender)
            {
                // A null sender means nothing is selected. Every add button is disabled except the
                // one that has focus, whose state is left as it is.
                if (sender == null)
                {
                    if (activeControl != addButton)
                        addButton.Enabled = false;
                    if (activeControl != add2Button)
                        add2Button.Enabled = false;
                    if (activeControl != addSubtreeButton)
                        addSubtreeButton.Enabled = false;
                    if (activeControl != addSubtree2Button)
                        addSubtree2Button.Enabled = false;
                    return;
                }
                else
                {
                    // it's assigned all the associated sender
                    addButton.Tag = sender;
                    // All four buttons record the same sender, but only addButton.Tag is checked
                    // when later calls are filtered.
                    add2Button.Tag = sender;
                    addSubtreeButton.Tag = sender;
                    addSubtree2Button.Tag = sender;
                }
            }
            else
            {
                // Without setSender, updates coming from a control other than the last registered
                // one are ignored.
                if (!ReferenceEquals(addButton.Tag, sender))
                    return;
            }

            //change the enable property value
            bool addButtonEnabled = UpdateAddButtonI(sender);
            // The subtree buttons depend on the add result. When plain adding is possible in
            // multi-select mode, subtree adding is possible too.
            UpdateAddSubtreeButtonI(sender, addButtonEnabled);

        }

        /// <nodoc/>
        private bool UpdateAddButtonI(
            [CanBeNull] object sender)
        {
            // -1 means "nothing addable". From the nodes list it becomes the count of selected
            // items, but any item that is not selectable resets it to -1. From the tree it becomes
            // 1 when the selected node is selectable.
            int updateNodesQuantity = -1;
            if (ReferenceEquals(sender, nodesListView))
            {
                if (_options.ShowListWithBranches || _options.ShowListWithLeaves)
                {
                    if (_options.AllowAddSelectedNodesFromNodesList)
                    {
                        BrowseNodeWithParent nodeWithParent =
                            BrowseNodeWithParent.GetNodeWithParent(nodesListView.FocusedItem);
                        // A focused item whose wrapper has a null Node blocks adding from the
                        // list. A focused item that is not a wrapper does not block it.
                        if (nodeWithParent == null || nodeWithParent.Node != null)
                        {
                            updateNodesQuantity = nodesListView.SelectedItems.Count;

                            if (updateNodesQuantity > 0)
                            {
                                foreach (ListViewItem selectedNodeListViewItem in nodesListView.SelectedItems)
                                {
                                    if (!BrowseNodeWithParent.GetSelectable(_browseable, selectedNodeListViewItem,
                                        _allowedSelectedKinds, _selectableFilter))
                                    {
                                        updateNodesQuantity = -1;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (ReferenceEquals(sender, nodesTreeView))
            {
                if (_options.ShowTreeWithBranches || _options.ShowTreeWithLeaves)
                {
                    if (_options.AllowAddSelectedNodeFromNodesTree)
                    {
                        if (BrowseNodeWithParent.GetSelectable(_browseable, nodesTreeView.SelectedNode,
                            _allowedSelectedKinds, _selectableFilter))
                        {
                            updateNodesQuantity = 1;
                        }

                    }
                }
            }

            // Multi-select needs at least one addable node. Single-select needs exactly one, and
            // the selected list must still be empty. Example: single-select with one item already
            // in the selected list disables the add buttons even for a selectable node.
            bool addButtonEnabled = _multiSelect ? updateNodesQuantity > 0 : ((updateNodesQuantity == 1) && (selectedNodesListView.Items.Count == 0));
            addButton.Enabled = addButtonEnabled;
            add2Button.Enabled = addButtonEnabled;
            return addButtonEnabled;
        }

        /// <summary>
        /// Counts how many selected branches could be added with their subtree, but only when plain
        /// adding is disabled.
        /// </summary>
        private void UpdateAddSubtreeButtonI(
            [CanBeNull] object sender,
            bool addButtonEnabled)
        {
            // Stays 0 when addButtonEnabled is true, so then the result depends only on
            // _multiSelect and that flag.
            int updateNodesQuantity = 0;
            
            if (!addButtonEnabled)
            {
                if (ReferenceEquals(sender, nodesListView))
                {
                    if (_options.ShowListWithBranches || _options.ShowListWithLeaves)
                    {
                        if (_options.AllowAddSubtreeFromNodesList)
                        {
                            BrowseNodeWithParent nodeWithParent =
                                BrowseNodeWithParent.GetNodeWithParent(nodesListView.FocusedItem);
                            if (nodeWithParent == null || nodeWithParent.Node != null)
                            {
                                if (nodesListView.SelectedItems.Count > 0)
                                {
                                    foreach (ListViewItem selectedNodeListViewItem in nodesListView.SelectedItems)
                                    {
                                        BrowseNodeKinds selectedBrowseNodeKind =
                                            BrowseNodeWithParent.GetKinds(selectedNodeListViewItem);
                                        // An item counts only if the Branch bit is set in both its
                                        // own kinds and the kinds the list shows. Example: an item
                                        // of Branch|Leaf in a list showing only Leaf fails the
                                        // test, the count becomes -1 and the loop stops.
                                        if ((selectedBrowseNodeKind & _showListNodeKinds &
                                                BrowseNodeKinds.Branch) ==
                                            BrowseNodeKinds.Branch)
                                        {
                                            updateNodesQuantity++;
                                        }
                                        else
                                        {
                                            updateNodesQuantity = -1;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // With no selected items, the focused item alone decides, and
                                    // it adds at most 1.
                                    BrowseNodeKinds selectedBrowseNodeKind =
                                        BrowseNodeWithParent.GetKinds(nodesListView.FocusedItem);
                                    if ((selectedBrowseNodeKind & _showListNodeKinds & BrowseNodeKinds.Branch) ==
                                        BrowseNodeKinds.Branch)
                                        updateNodesQuantity++;
                                }
                            }
                        }
                    }
                }
                if (ReferenceEquals(sender, nodesTreeView))
                {
                    if (_options.ShowTreeWithBranches || _options.ShowTreeWithLeaves)
                    {
                        if (_options.AllowAddSubtreeFromNodesTree)
                        {
                            BrowseNodeKinds selectedBrowseNodeKind =
                                BrowseNodeWithParent.GetKinds(nodesTreeView.SelectedNode);
                            if ((selectedBrowseNodeKind & (_showTreeNodeKinds | _showTreeNodeKinds) &
                                    BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch)
                            {
                                updateNodesQuantity++;
                            }
                        }
                    }
                }

            }

            // Subtree adding is never enabled in single-select mode. In multi-select mode it is
            // enabled when plain adding is enabled or at least one branch was counted.
            bool addSubtreeButtonEnabled = _multiSelect && (addButtonEnabled || updateNodesQuantity > 0);
            addSubtreeButton.Enabled = addSubtreeButtonEnabled;
            addSubtree2Button.Enabled = addSubtreeButtonEnabled;
        }

        /// <summary>
        /// Decides whether the sender's current selection can be deleted. Each node checked must be
        /// a wrapper that allows deletion and is deeper than _minimumLevel. A sender that is
        /// neither a TreeView nor a ListView gives false.
        /// </summary>
        private bool AnyNodeToDelete([CanBeNull] object sender, [CanBeNull] TreeNode lastClickedTreeNode)
        {
            BrowseNodeWithParent nodeWithParent = null;
            var treeView = sender as TreeView;
            if (treeView != null)
            {
                // For a tree, a last-clicked node takes priority over the tree's own selection.
                if (lastClickedTreeNode == null)
                {
                    if (treeView.SelectedNode != null)
                        nodeWithParent = treeView.SelectedNode.Tag as BrowseNodeWithParent;
                }
                else
                    nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(lastClickedTreeNode);
                return (nodeWithParent != null) && nodeWithParent.CanDeleted && (nodeWithParent.Level > _minimumLevel);
            }

            var listView = sender as ListView;
            if (listView != null)
            {
                bool allNodesCanDeleted = false;
                var listViewFocusedNodeWithParent =
                    BrowseNodeWithParent.GetNodeWithParent(listView.FocusedItem);

                // A focused list item whose wrapper has a null Node makes deletion impossible,
                // whatever is selected.
                if (listViewFocusedNodeWithParent == null || listViewFocusedNodeWithParent.Node != null)
                {
                    // Every selected item must qualify. A null item, or a tag that is not a
                    // wrapper, fails the whole selection. With no selected items, the focused item
                    // decides alone.
                    if (listView.SelectedItems.Count > 0)
                    {
                        allNodesCanDeleted = true;
                        foreach (ListViewItem selectedNodeListViewItem in listView.SelectedItems)
                        {
                            if (selectedNodeListViewItem != null)
                            {
                                nodeWithParent = selectedNodeListViewItem.Tag as BrowseNodeWithParent;
                                if ((nodeWithParent != null) && nodeWithParent.CanDeleted &&
                                    (nodeWithParent.Level > _minimumLevel))
                                    continue;
                            }
                            allNodesCanDeleted = false;
                            break;
                        }
                    }
                    else
                    {
                        nodeWithParent =
                            BrowseNodeWithParent.GetNodeWithParent(listView.FocusedItem);
                        allNodesCanDeleted = (nodeWithParent != null) && nodeWithParent.CanDeleted &&
                                                    (nodeWithParent.Level > _minimumLevel);
                    }
                }
                return allNodesCanDeleted;
            }
            return false;
        }

        /// <summary>
        /// Uses the same sender-in-Tag filter as the add buttons. It always passes null as the last
        /// clicked node, so a tree is judged by its selected node.
        /// </summary>
        private void UpdateDeleteButton([CanBeNull] object sender, bool setSender)
        {
            if (setSender)
            {
                deleteNodeToolStripButton.Tag = sender;
            }
            else
            {
                if (!ReferenceEquals(deleteNodeToolStripButton.Tag, sender))
                    return;
            }
            // The shortcut menu item mirrors the toolbar button.
            deleteNodeToolStripButton.Enabled = AnyNodeToDelete(sender, null);
            deleteNodeButtonShortcutToolStripMenuItem.Enabled = deleteNodeToolStripButton.Enabled;
        }

        /// <summary>
        /// Uses the Tag filter as well. For a tree or list sender, the enabled state is whatever
        /// FillDropDownItems returns; any other sender disables the tools button.
        /// </summary>
        private void UpdateToolsButton([CanBeNull] object sender, bool setSender)
        {
            if (setSender)
            {
                toolsToolStripDropDownButton.Tag = sender;
            }
            else
            {
                if (!ReferenceEquals(toolsToolStripDropDownButton.Tag, sender))
                    return;
            }

            if (sender is TreeView)
            {
                toolsToolStripDropDownButton.Enabled = FillDropDownItems();
                return;
            }

            if (sender is ListView)
            {
                toolsToolStripDropDownButton.Enabled = FillDropDownItems();
                return;
            }

            toolsToolStripDropDownButton.Enabled = false;
        }

        /// <summary>
        /// Back and forward follow whether the marker manager has entries in each direction.
        /// </summary>
        private void UpdateMarkerButtons()
        {
            backToolStripButton1.Enabled = _markerManager.AnyBackward();
            forwardToolStripButton1.Enabled = _markerManager.AnyForward();
        }

        /// <summary>
        /// The form information text comes from the browse presentation each time this is called.
        /// </summary>
        private void UpdateFormInformation()
        {
            var text = _browsePresentation.GetText(BrowseNodesTextId.FormInformationText);
            formInformationRichTextBox.UpdateText(text);
        }

        /// <summary>
        /// Checks the current selection again against the allowed kinds and the selectable filter.
        /// While inactive, the check is only flagged in _doReTestSelectedNodePaths for later.
        /// </summary>
        private void ReTestSelectedNodePaths()
        {
            if (!_isActive)
            {
                _doReTestSelectedNodePaths = true;
                return;
            }

            var destinationControl = GetSelectedDestinationControl();
            switch (destinationControl)
            {
                case SelectedDestinationControl.SelectedListView:
                    // Indexes are collected first and removed in one call after the loop, so the
                    // collection is not changed while it is being enumerated.
                    var indexesToRemove = new List<int>();
                    foreach (ListViewItem selectedItem in selectedNodesListView.Items)
                    {
                        if (selectedItem != null)
                        {
                            if (!BrowseNodeWithParent.GetSelectable(_browseable, selectedItem, _allowedSelectedKinds,
                                _selectableFilter))
                                indexesToRemove.Add(selectedItem.Index);
                        }
                    }
                    RemoveSelectedByIndexes(indexesToRemove.ToArray());
                    break;
                case SelectedDestinationControl.ListView:
                    // Only multi-select lists are pruned. Items that are no longer selectable are
                    // deselected after the scan, again so the collection being enumerated is not
                    // changed.
                    if (_multiSelect)
                    {
                        var itemsToDeSelect = new List<ListViewItem>();
                        foreach (ListViewItem selectedItem in nodesListView.SelectedItems)
                        {
                            if (selectedItem != null)
                            {
                                if (
                                    !BrowseNodeWithParent.GetSelectable(_browseable, selectedItem, _allowedSelectedKinds,
                                        _selectableFilter))
                                    itemsToDeSelect.Add(selectedItem);
                            }
                        }
                        foreach (ListViewItem item in itemsToDeSelect)
                        {
                            if (item != null)
                            {
                                item.Selected = false;
                            }

                        }
                    }
                    break;
                case SelectedDestinationControl.TreeView:
                    // A tree selection is not changed here. Only the OK button and the count label
                    // are recomputed.
                    UpdateOkButton();
                    break;
            }
        }

        /// <summary>
        /// Works out how many nodes are selected in the destination control, shows that count, sets
        /// the OK button, and raises SelectedNodePathsChanged when the selection differs from the
        /// last one reported.
        /// </summary>
        private void UpdateOkButton()
        {
            var destinationControl = GetSelectedDestinationControl();
            int nodesCount = 0;
            switch (destinationControl)
            {
                case SelectedDestinationControl.SelectedListView:
                    nodesCount = selectedNodesListView.Items.Count;
                    break;
                case SelectedDestinationControl.ListView:
                    // In single-select mode every selected list item must be selectable, otherwise
                    // the count is -1. In multi-select mode the raw selected count is used without
                    // checks.
                    if (!_multiSelect)
                    {
                        foreach (ListViewItem selectedNodeListViewItem in nodesListView.SelectedItems)
                        {
                            if (
                                !BrowseNodeWithParent.GetSelectable(_browseable, selectedNodeListViewItem,
                                    _allowedSelectedKinds, _selectableFilter))
                            {
                                nodesCount = -1;
                                break;
                            }
                            nodesCount++;
                        }
                    }
                    else
                    {
                        nodesCount = nodesListView.SelectedItems.Count;
                    }
                    break;
                case SelectedDestinationControl.TreeView:
                    if (
                        !BrowseNodeWithParent.GetSelectable(_browseable, nodesTreeView.SelectedNode,
                            _allowedSelectedKinds, _selectableFilter))
                    {
                        // The tree result is 0 or 1: a node that is not selectable gives -1 + 1 =
                        // 0, and a selectable one gives 0 + 1 = 1.
                        nodesCount = -1;
                    }
                    nodesCount++;
                    break;
            }

            // The format string is chosen by selection mode, not by the count's value.
            selectedCountToolStripStatusLabel.Text = string.Format(CultureInfo.CurrentCulture,
                _multiSelect ? _countOfSelectedNodesTextFormat : _countOfSelectedNodeTextFormat, nodesCount);

            // In identification mode, OK depends only on the identification text box not being
            // empty.
            if (_mode == BrowseNodesFormMode.NodeIdentification)
            {
                okButton.Enabled = !string.IsNullOrEmpty(nodeIdentificationTextBox.Text);
            }
            else
            {
                // In multi-select mode, OK needs more than 0 nodes, or 0 or more when
                // EnabledOkButtonWhenNoSelected is set. Example: with that option and nothing
                // selected, 0 > -1 enables OK. In single-select mode exactly one node is needed.
                okButton.Enabled = _multiSelect
                    ? (nodesCount > (_options.EnabledOkButtonWhenNoSelected ? -1 : 0))
                    : (nodesCount == 1);
            }
            if (WasSelectedNodePathsChanged())
            {
                OnSelectedNodePathsChanged();
            }
        }

        /// <nodoc/>
        private bool WasSelectedNodePathsChanged()
        {
            // Compares the selected count with _eventSelectedCount and updates it when it differs.
            // Reorder flags can force a change even when the count is the same. This happens only
            // while active.
            if (_isActive)
            {
                SelectedDestinationControl destinationControl = GetSelectedDestinationControl();
                switch (destinationControl)
                {
                    case SelectedDestinationControl.SelectedListView:
                        // Example: 2 items, and the stored count was 2, gives no change unless the
                        // reorder flag is set. 0 items after 0 items returns false and clears that
                        // flag.
                        int selectedCount = GetNodePathCountFrom(selectedNodesListView.Items, _allowedSelectedKinds);
                        bool result = !(selectedCount == _eventSelectedCount);
                        if (result)
                            _eventSelectedCount = selectedCount; // Remember the selection
                        else
                        {
                            if (selectedCount == 0)
                            {
                                _eventSelectedInSelectedListChanged = false;
                                return false; // No selection, and previously had no selection, so no selection-change event
                            }
                        }
                        // Note that _eventSelectedInSelectedListChanged is set also when the items are re-ordered (without changing
                        // their count).
                        if (_eventSelectedInSelectedListChanged)
                        {
                            result = true; // Even if count is the same
                            _eventSelectedInSelectedListChanged = false;
                        }
                        return result;

                    case SelectedDestinationControl.ListView:
                        bool selectedIsNotSelectable = false;
                        // In single-select mode, one selected item that is not selectable counts
                        // as 0. So a lone focused item that cannot be chosen reads as no
                        // selection.
                        if (!_multiSelect && nodesListView.SelectedItems.Count == 1)
                        {
                            // Special situation - single selection is explicitly checked for _selectableFilter.
                            // Moreover, this has to be there because nodesListView.SelectedItems also includes
                            // the so-called "focused item", although non-selectable...
                            selectedIsNotSelectable = !BrowseNodeWithParent.GetSelectable(_browseable,
                                nodesListView.SelectedItems[0], _allowedSelectedKinds,
                                _selectableFilter);
                        }
                        selectedCount = selectedIsNotSelectable ? 0 :
                            GetNodePathCountFrom(nodesListView.SelectedItems, _allowedSelectedKinds);
                        result = !(selectedCount == _eventSelectedCount);
                        if (result)
                            _eventSelectedCount = selectedCount; // Remember the selection
                        else
                        {
                            if (selectedCount == 0)
                            {
                                _eventSelectedInListChanged = false;
                                return false; // No selection, and previously had no selection, so no selection-change event
                            }
                        }
                        if (_eventSelectedInListChanged)
                        {
                            result = true; // Even if count is the same
                            _eventSelectedInListChanged = false;
                        }
                        return result;
                    case SelectedDestinationControl.TreeView:
                        // Tree selections are judged by OldWasSelectedNodePathsChanged instead of
                        // by count.
                        return OldWasSelectedNodePathsChanged();
                    default:
                        // With no destination control, a non-zero stored count is reset to 0 and
                        // reported as a change once. Later calls return false.
                        if (_eventSelectedCount != 0)
                        {
                            _eventSelectedCount = 0; // Only for the sake of clarity
                            return true;
                        }
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// Receives error messages that may come from worker threads. Messages from a session whose
        /// guid no longer matches _isActiveGuid, or that arrive while inactive, are dropped, and so
        /// are null or empty collections.
        /// </summary>
        private void AddError_TS(
            [CanBeNull] BrowseNodeWithParent nodeWithParent,
            [CanBeNull] BrowseErrorCollection messages,
            bool updateNodeError,
            Guid isActiveGuid)
        {
            // Ignore dummy requests from a thread that is not active anymore
            if (!(_isActive && isActiveGuid.Equals(_isActiveGuid)))
                return;

            if (messages == null || messages.Count <= 0)
                return;

            // Off the UI thread, the call is re-sent through Invoke with the same arguments. It
            // runs again on the UI thread, where the guard is checked once more, and the calling
            // thread waits until that run completes.
            if (browseErrorsControl1.InvokeRequired)
            {
                var addErrorDelegate =
                    new AddErrorDelegate(AddError_TS);
                Invoke(addErrorDelegate, nodeWithParent, messages, updateNodeError, isActiveGuid);
            }
            else
            {
                // Raise event here
                OnBrowseErrorsEvent(new BrowseErrorsEventArgs(messages));

                // Update information on node
                if (updateNodeError && (nodeWithParent != null))
                {
                    // The messages are also stored on the node when asked, so its view can show
                    // them.
                    nodeWithParent.AddErrorMessageForOthers(messages);
                }
            }
        }

        private void ResetExceptions()
        {
            // Raises the errors event with arguments built without any message collection, unlike
            // AddError_TS.
            OnBrowseErrorsEvent(new BrowseErrorsEventArgs());
        }

        #endregion

        #region IBrowseErrorPresentation Members

        /// <summary>
        /// Returns a background color associated with browse error presentation for given BrowseErrorLevel.
        /// </summary>
        public Color GetBrowseErrorBackColor(BrowseErrorLevel level)
        {
            // Exceptions and contract violations use the error color, and presentation and
            // semantics data errors use the warning color. Any other level gets Color.Empty,
            // meaning no color of its own.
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

        #endregion

        private void UpdateBranchesFilterButtons(bool forceEnabled)
        {
            // Apply, Cancel and Default work only while the grid is enabled. They are enabled when
            // the always-enabled option is set, when forced, or after a branch filter property
            // changed (slot 0 of _filterPropertyChanged).
            bool enabled = branchesFilterPropertyGrid.Enabled &&
                           (_options.BranchesFilterButtonsAlwaysEnabled || forceEnabled || _filterPropertyChanged[0]);
            branchFilterApplyButton.Enabled = enabled;
            branchFilterCancelButton.Enabled = enabled;
            branchFilterDefaultButton.Enabled = enabled;
        }

        private void UpdateLeavesFilterButtons(bool forceEnabled)
        {
            // Same rule as for branches, using the leaves option and slot 1 of
            // _filterPropertyChanged.
            bool enabled = leavesFilterPropertyGrid.Enabled &&
                           (_options.LeavesFilterButtonsAlwaysEnabled || forceEnabled || _filterPropertyChanged[1]);
            leafFilterApplyButton.Enabled = enabled;
            leafFilterCancelButton.Enabled = enabled;
            leafFilterDefaultButton.Enabled = enabled;
        }

        private void LoadDefaultFilter([CanBeNull] PropertyGrid filterPropertyGrid, [CanBeNull] TreeNode treeNode)
        {
            // UpdateFilter runs before SaveFilter, so the grid has been updated for the tree node
            // by the time it is saved.
            UpdateFilter(filterPropertyGrid, treeNode, false, true);
            SaveFilter(filterPropertyGrid, true, false, true);
        }
    }
}
