/*
 * Walks a node path level by level through a browse control that shows branches in a tree view and
 * leaves or other kinds in a list view, then selects or focuses the path's last node. SetPath
 * registers a callback on the cache root and starts loading root branches; Call then routes each
 * callback by its function value, and SetPathWaitForCallBack handles one path element per call,
 * either loading missing children and re-entering through a ReCall, expanding a tree node and
 * waiting, or continuing straight to the next index. A missing node may be added on the fly as a
 * manually added node, and collected error texts ride along in the parameters until they are
 * attached to the final node. Callbacks carry _isActiveGuid so that those queued under an older
 * guid are dropped. The list-side helpers select matching list items, restore remembered focus and
 * scroll position once and then clear them, and refresh the buttons that depend on the selection.
 */
namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Forms;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.ComponentModel;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Forms.Common;
    using BriviNex.BaseLib.Testing;

    #endregion

    // ReSharper disable RedundantNameQualifier
    internal partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, BriviNex.BaseLib.Forms.Browsing.Parts.IBrowseNodesControl,
        BaseLib.Forms.Browsing.Parts.IBrowseErrorsProducer, BaseLib.Forms.Browsing.IBrowsePresentationHost, Microsoft.Extensions.DependencyInjection.IServiceScope,
        IBrowseNodesControlCommunication
    // ReSharper restore RedundantNameQualifier
    {
        /// <summary>
        /// Accepts at most one path: more than one shows a message with the count, and an empty set
        /// clears the tree selection. A path shorter than _minimumLevel is rejected with a message.
        /// Otherwise the path is only applied when the tree has no selected node carrying a
        /// BrowseNodeWithParent; if a node is selected, nothing changes when it matches the path,
        /// and a message showing both values appears when it does not.
        /// </summary>
        private void SetSelectedNodesInTree([NotNull] BrowseNodePaths selectableNodes, Guid setCurrentPathLineGuid)
        {
            if (selectableNodes.Length > 1)
            {
                ShowMessage(null, BrowseNodesTextId.ErrSelectedNodesIsMuch, new object[] { selectableNodes.Length });
                return;
            }
            if (!selectableNodes.Any())
            {
                SelectNode((TreeNode)null);
                return;
            }
            BrowseNodePath selectableNode = selectableNodes.NodePaths[0];
            if (selectableNode.Length < _minimumLevel)
            {
                ShowMessage(null, BrowseNodesTextId.ErrSelectedNodePathIsShorterThanMinimumLevelTextFormat,
                    new object[] { BrowseNodeWithParent.ConvertToDisplayString(_browseNodesTexts, _nodePresentation, selectableNode, true, null), _minimumLevel });
            }
            else
            {
                // Yields null when the tree has no selected node or the selected node carries no
                // BrowseNodeWithParent, which is what lets the path be set from scratch below.
                BrowseNodeWithParent parentNodeWithParent = BrowseNodeWithParent.GetNodeWithParent(nodesTreeView.SelectedNode);
                if (parentNodeWithParent is null)
                {
                    // Matching is used for both parent and terminal elements, the terminal node
                    // prefers the list, and nothing waits for leaves, so the walk ends once the
                    // path is found in the tree.
                    SetPath(selectableNodes.NodePaths[0], true, true, BrowseTerminalNodePlace.PreferList, false, null,
                        BrowseNodesCallBackFor.AllForNone, setCurrentPathLineGuid, false, false);
                }
                else if (!parentNodeWithParent.MatchNodePath(_browseable, selectableNode))
                {
                    ShowMessage(null, BrowseNodesTextId.ErrSelectedNodeMustBeSameAsCurrentPath, new object[]
                    {
                        BrowseNodeWithParent.ConvertToDisplayString(_browseNodesTexts, _nodePresentation, selectableNode, true, null),
                        parentNodeWithParent.Format(_browseNodesTexts, _nodePresentation, true, BrowseNodesFormView.None)
                    });
                }
            }

        }

        /// <summary>
        /// For each path, takes the element at the parent's level and selects every list item whose
        /// kinds intersect _allowedSelectedKinds and which matches that element; more than one item
        /// can be selected per path. When nothing matches and manual adding is allowed under
        /// _selectedTreeNode, the element is added as a manually added node and its item selected;
        /// otherwise a message names the full path and its prefix. Each path must therefore have
        /// more than parentLevel elements.
        /// </summary>
        private void SetSelectedNodesInListByMatchNode([NotNull] BrowseNodePaths selectableNodes, bool canManuallyAdded, bool resetSelected,
            [CanBeNull] BrowseNodeWithParent parentNodeWithParent)
        {
            if (!selectableNodes.Any())
            {
                return;
            }

            // Without a reset, the new selection is added to whatever items are already selected.
            if (resetSelected)
            {
                nodesListView.SelectedItems.Clear();
            }

            // With no parent the first element of each path is used; with a parent at Level 2, a
            // path [r, a, x] supplies x, the element at index 2.
            int parentLevel = (parentNodeWithParent != null ? parentNodeWithParent.Level : 0);

            for (int selectableNodeIndex = selectableNodes.Length, selectableNodeCounter = 0; selectableNodeCounter < selectableNodeIndex; selectableNodeCounter++)
            {
                BrowseNodePath nodePath = selectableNodes.NodePaths[selectableNodeCounter];

                bool notFinded = true;

                object node = nodePath.NodePath[parentLevel];
                // The loop does not stop at the first hit, so every matching item ends up
                // selected.
                foreach (ListViewItem listViewItem in nodesListView.Items)
                {
                    var nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(listViewItem);
                    // ReSharper disable once RedundantCheckBeforeAssignment
                    if (nodeWithParent != null && (nodeWithParent.Kinds & _allowedSelectedKinds) != BrowseNodeKinds.None
                        && nodeWithParent.MatchNode(_browseable, node))
                    {
                        listViewItem.Selected = true;
                        notFinded = false;
                    }
                }

                if (notFinded)
                {
                    // A non-None result means a node of this runtime type may be added under the
                    // selected tree node.
                    if (canManuallyAdded && _selectedTreeNode != null&& GetAddableKinds(_selectedTreeNode, BrowseNodeKinds.All, node.GetType()) != BrowseNodeKinds.None)
                    {
                        // The parent is _selectedTreeNode, so AddNewManuallyAddedNode also inserts
                        // the new node into the list, which allows the search below to find its
                        // item.
                        BrowseNodeWithParent manuallyAddedNode = AddNewManuallyAddedNode(_selectedTreeNode, node, true);
                        if (manuallyAddedNode != null)
                        {
                            foreach (ListViewItem listViewItem in nodesListView.Items)
                            {
                                // Items are compared by the identity of their attached node, so
                                // only the item for the instance just returned counts.
                                if (ReferenceEquals(BrowseNodeWithParent.GetNodeWithParent(listViewItem), manuallyAddedNode))
                                {
                                    listViewItem.Selected = true;
                                    notFinded = false;
                                    break;
                                }
                            }
                        }
                    }

                    {
                        // Reached both when manual adding was not allowed and when the added node
                        // could not be found in the list.
                        if (notFinded)
                        {
                            // The second argument names the path prefix up to and including the
                            // element that was looked for, i.e. parentLevel + 1 elements.
                            ShowMessage(BrowseNodeWithParent.GetNodeWithParent(_selectedTreeNode), BrowseNodesTextId.ErrSetSelectedNodeTextFormat, new object[]
                            {
                                BrowseNodeWithParent.ConvertToDisplayString(_browseNodesTexts, _nodePresentation, nodePath, true, null),
                                BrowseNodeWithParent.GetNodeDisplayName(_browseNodesTexts, _nodePresentation, nodePath.Take(parentLevel + 1),
                                    BrowseNodesFormView.None, null)
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs in three steps: drop focus from a focused item that cannot be focused or selected,
        /// or that is the last mouse-clicked item when the click flag is false; if nothing is
        /// focused, restore focus and top index from the remembered nodes, and optionally focus the
        /// first item that has a node; then clear the remembered values so they take effect only
        /// once.
        /// </summary>
        private void TestFocused(bool setFocusedByFirst)
        {

            if (nodesListView.FocusedItem != null)
            {
                BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(nodesListView.FocusedItem);
                if ((nodeWithParent is null || !nodeWithParent.CanFocusOrSelect)
                    || (nodesListView.FocusedItem.Equals(_lastMouseClickListNode) && _rightClickOnSelectedItemOrClickOnIconOrTextOfLastMouseClickListNode.HasValue && !_rightClickOnSelectedItemOrClickOnIconOrTextOfLastMouseClickListNode.Value))
                {
                    // Called with false on the current focused item; the block below then runs
                    // only if the list is left with no focused item.
                    FocusItem(nodesListView.FocusedItem, false);
                }
            }

            if (nodesListView.FocusedItem is null)
            {
                // A remembered value that is null counts as already found, so the search looks
                // only for the values actually set.
                bool lastNodeFinded = _lastFocusedNode is null;
                bool lastTopNodeFinded = _lastTopNode is null;
                if (!lastNodeFinded || !lastTopNodeFinded)
                {
                    // Items are matched to the remembered nodes by reference, because the list
                    // items are rebuilt while the node objects stay the same.
                    foreach (ListViewItem listViewItem in nodesListView.Items)
                    {
                        // ReSharper disable once InvertIf
                        if (!lastNodeFinded && ReferenceEquals(BrowseNodeWithParent.GetNodeWithParent(listViewItem), _lastFocusedNode))
                        {
                            FocusItem(listViewItem, true);
                            lastNodeFinded = true;
                        }

                        if (!lastTopNodeFinded && ReferenceEquals(BrowseNodeWithParent.GetNodeWithParent(listViewItem), _lastTopNode))
                        {
                            // Converts the remembered top node into an index in the current list;
                            // if the node is not found, any earlier _lastTopIndex value stays in
                            // force.
                            _lastTopIndex = listViewItem.Index;
                            lastTopNodeFinded = true;
                        }

                        // Both values are "true", we can exit out loop
                        if (lastNodeFinded & lastTopNodeFinded)
                        {
                            break;
                        }

                    }

                    // The range check covers an index of -1 and an index from an older, longer
                    // list; without a usable index the focused item is scrolled into view.
                    if ((_lastTopIndex >= 0) && (_lastTopIndex < nodesListView.Items.Count))
                    {
                        SetTopIndex(nodesListView, _lastTopIndex);
                    }
                    else if (nodesListView.FocusedItem != null)
                    {
                        nodesListView.EnsureVisible(nodesListView.FocusedItem.Index);
                    }
                }

                // Possibly set first node to be focused (if not done, ENTER key has no effect - which can be extremely confusing for some operators)
                if (setFocusedByFirst && (nodesListView.FocusedItem == null) && (_options.AutoSetFocusedFirstNodeInListView))
                {
                    // Items without an attached node are skipped, so the first item that has a
                    // node receives focus.
                    foreach (ListViewItem listViewItem in nodesListView.Items)
                    {
                        // ReSharper disable once InvertIf
                        if (BrowseNodeWithParent.GetNodeWithParent(listViewItem) != null)
                        {
                            FocusItem(listViewItem, true);
                            nodesListView.EnsureVisible(listViewItem.Index);
                            break;
                        }
                    }
                }
            }

            // Cleared on every call, so a remembered focus or top position applies to one list
            // refresh only.
            _lastFocusedNode = null;
            _lastTopNode = null;
            _lastTopIndex = -1;
        }

        /// <summary>
        /// Does nothing while the list is hidden. The order matters: focus is fixed first so that
        /// the buttons and the ENTER handling updated next see the final focused item, then
        /// dependent controls are refreshed, then the selected node is updated.
        /// </summary>
        private void NodesListViewSelectedIndexChanged([CanBeNull] object sender, bool setFocusedByFirst = false, bool nodesListViewItemsUpdated = false)
        {
            // ignore when nodesListView.Visible is not Visible
            // will be set to false if the form is hidden or minimalised.
            if (!nodesListView.Visible)
            {
                return;
            }

            // First, set focus. Do this before "PerformButtonClick", so that it affects "ENTER key"
            TestFocused(setFocusedByFirst);

            // Update other controls dependent on selected node
            SelectedNodeChanged(sender, false, false, nodesListViewItemsUpdated);

            // The same sender is passed for both of the first two arguments.
            UpdateSelectedNode(sender, sender, false, null);
        }

        /// <summary>
        /// Refreshes every control that depends on the current selection. Calls coming from the
        /// selected-leaves list skip the add buttons, and skip the OK button unless list items were
        /// updated while the multi-select status bar count option is on. Refreshing stops early for
        /// a hidden or zero-width sender control, and the current-path event is raised except when
        /// the selected-nodes list is the sender without setSender.
        /// </summary>
        private void SelectedNodeChanged([CanBeNull] object sender, bool setSender, bool fromSelectedLeavesListViewSelectedIndexChanged = false, bool nodesListViewItemsUpdated = false)
        {
            // Update other controls dependent on selected node
            if ((!fromSelectedLeavesListViewSelectedIndexChanged) || (nodesListViewItemsUpdated && _options.ShowNumberOfBranchesAndLeavesInStatusBarInMultiSelect))
            {
                // For example, a call from the selected-leaves list with nodesListViewItemsUpdated
                // false skips this update, while any call not from that list always reaches it.
                UpdateOkButton(nodesListViewItemsUpdated);
            }

            UpdateMarkerButtons();

            // avoid a bug when _selectedListNode won't be updated.
            // In some cases Visible, but Width=0 - needs Visible and Width!=0.
            if (sender is Control senderControl)
            {
                if (!senderControl.Visible || senderControl.Width == 0)
                {
                    return;
                }
            }

            UpdateSearchBox(sender, setSender);

            // RemoveButton enabled only if there is something selected in SelectedNodes
            if (_options.ShowSelectedNodesList && (sender != null))
            {
                // Both remove buttons are enabled only when the selected-nodes list itself raised
                // the change and has at least one selected item; a change from any other non-null
                // sender disables them.
                bool removeButtonEnabled = (sender == selectedNodesListView) && (selectedNodesListView.SelectedItems.Count > 0);
                removeButton.Enabled = removeButtonEnabled;
                remove2Button.Enabled = removeButtonEnabled;
            }

            if (!fromSelectedLeavesListViewSelectedIndexChanged)
            {
                UpdateAddButtons(sender, setSender);
                UpdateAddNewButton(sender, setSender);
            }

            UpdateDeleteButton(sender, setSender);
            UpdateToolsButton(sender, setSender);

            UpdateMenuPanel(sender, setSender, false);

            UpdateRefreshButton(_selectedTreeNode);
            UpdateExpandButtons(_selectedTreeNode);
            
            // Changes coming only from the selected-nodes list do not change the current path, so
            // the event is not raised for them.
            if ((setSender) || (sender != selectedNodesListView))
            {
                if ((setSender) && (sender == nodesListView))
                {
                    // A selection set explicitly in the list clears this flag before the
                    // current-path event is raised.
                    _eventCurrentPathAfterSelectInTree = false;
                }

                UpdateEventCurrentPath();
            }
        }


        /// <param name="currentPath">Array of objects representing the current node. The first object is the root node.</param>
        /// <param name="useMatchNodeForParentNodes">Determines whether parent node should be match node (if node is match node). If the value is false, the node must be equal.</param>
        /// <param name="useMatchNodeForTerminalNode">Determines whether terminal node should be match node (if node is match node). If the value is false, the node must be equal.</param>
        /// <param name="terminalNodePlace">Place of terminal node.</param>
        /// <param name="waitForSelect">True if search again tree nodes if it necessary.</param>
        /// <param name="callBackParameters">The callback parameters (callback method in code where the call was initiated).</param>
        /// <param name="callBackUpdatePhases">The moment of callback update state (parts - leaves, etc).</param>
        /// <param name="setCurrentPathLineGuid">Identify for current record in receiver.</param>
        /// <param name="showWorkingMessageInListView">True if show working message in listView.</param>
        /// <param name="useTerminalNodePlace">True if use terminal node place to search (use display option from page, for dialug always false).</param>
        private void SetPath([CanBeNull] BrowseNodePath currentPath, bool useMatchNodeForParentNodes, bool useMatchNodeForTerminalNode,
            BrowseTerminalNodePlace terminalNodePlace, bool waitForSelect, [CanBeNull] BrowseNodesCallBackParameters callBackParameters,
            [NotNull] BrowseNodeUpdatePhases[] callBackUpdatePhases, Guid setCurrentPathLineGuid, bool showWorkingMessageInListView = false,
            bool useTerminalNodePlace = false)
        {
            // Unwraps the path object; a null path becomes a null sequence, which the other
            // overload treats as a request for the root.
            SetPath(currentPath?.NodePath, useMatchNodeForParentNodes, useMatchNodeForTerminalNode, terminalNodePlace, waitForSelect,
                callBackParameters, callBackUpdatePhases, setCurrentPathLineGuid, showWorkingMessageInListView, useTerminalNodePlace);
        }

        /// <param name="currentPathWithNull">Array of objects representing the current node. The first object is the root node.</param>
        /// <param name="useMatchNodeForParentNodes">Determines whether parent node should be match node (if node is match node). If the value is false, the node must be equal.</param>
        /// <param name="useMatchNodeForTerminalNode">Determines whether terminal node should be match node (if node is match node). If the value is false, the node must be equal.</param>
        /// <param name="terminalNodePlace">Place of terminal node.</param>
        /// <param name="waitForSelect">True if search again tree nodes if it necessary.</param>
        /// <param name="callBackParameters">The callback parameters (callback method in code where the call was initiated).</param>
        /// <param name="callBackUpdatePhases">The moment of callback update state (parts - leaves, etc).</param>
        /// <param name="setCurrentPathLineGuid">Identify for current record in receiver.</param>
        /// <param name="showWorkingMessageInListView">True if show working message in listView.</param>
        /// <param name="useTerminalNodePlace">True if use terminal node place to search (use display option from page, for dialug always false).</param>
        private void SetPath([CanBeNull] IEnumerable<object> currentPathWithNull, bool useMatchNodeForParentNodes,
            bool useMatchNodeForTerminalNode, BrowseTerminalNodePlace terminalNodePlace, bool waitForSelect,
            [CanBeNull] BrowseNodesCallBackParameters callBackParameters, [NotNull] BrowseNodeUpdatePhases[] callBackUpdatePhases,
            Guid setCurrentPathLineGuid, bool showWorkingMessageInListView = false, bool useTerminalNodePlace = false)
        {
            // Waiting for select chooses the LeavesView functions, and useTerminalNodePlace
            // chooses the UsePlace variants, for example waitForSelect true with
            // useTerminalNodePlace false gives SetPathWaitForLeavesView.
            BrowseNodesCallBackFunction type = useTerminalNodePlace
                ? waitForSelect
                    ? BrowseNodesCallBackFunction.SetPathWaitForLeavesViewUsePlace
                    : BrowseNodesCallBackFunction.SetPathWaitForPathUsePlace
                : waitForSelect
                    ? BrowseNodesCallBackFunction.SetPathWaitForLeavesView
                    : BrowseNodesCallBackFunction.SetPathWaitForPath;

            if (currentPathWithNull != null)
            {
                // The walk starts at index 0 with no parent tree node, once the root reports its
                // branches partly or fully loaded. ToList takes a copy of the path, so later
                // changes to the caller's sequence do not affect the walk.
                _cacheRoot.SetCallBack(BrowseNodesCallBackFor.BranchesForPartOrDone, Call,
                    new SetPathWaitForCallBackParameters(
                        type,
                        _isActiveGuid,
                        setCurrentPathLineGuid,
                        currentPathWithNull.ToList(),
                        useMatchNodeForParentNodes, useMatchNodeForTerminalNode, terminalNodePlace,
                        0, null, callBackParameters, callBackUpdatePhases, null));

            }
            else
            {
                // An index of -1 with no path leaves the looked-up node null and skips the
                // not-found check, so the walk goes straight to handling the end of the path.
                _cacheRoot.SetCallBack(BrowseNodesCallBackFor.BranchesForPartOrDone, Call,
                    new SetPathWaitForCallBackParameters(
                        type, _isActiveGuid, setCurrentPathLineGuid,
                        null,
                        useMatchNodeForParentNodes, useMatchNodeForTerminalNode, terminalNodePlace,
                        -1, null, callBackParameters, callBackUpdatePhases,null));
            }

            // Starts loading root branches; the callback registered above fires when that load
            // reports progress or completion.
            BrowseChildrenFrom(null, BrowseNodeKinds.Branch, false, false, BrowseNodeKinds.None, false, false, BrowseNodeInformationTypes.None);
            // The working text is shown only when waiting for leaves and the list shows at least
            // one kind. _selectedTreeNode is replaced by a new empty node first, and the
            // background thread receives the delay and the current _isActiveGuid.
            if (showWorkingMessageInListView && waitForSelect && _showListNodeKinds != BrowseNodeKinds.None)
            {
                _selectedTreeNode = new TreeNodeWithProperties();
                _lastListViewThread = CreateSafeBackgroundThread(ShowWorkingMessageWait, "BriviNex.BrowseNodesControl.ShowWorkingMessageWait (3)");
                _lastListViewThread.Start(new ShowWorkingMessageWaitParameters(_lastListViewThread, _delayForDisplayingWorkingTextAfterSetCurrentPath, _isActiveGuid));
            }

        }

        /// <summary>
        /// Adds node under the parent's BrowseNodeWithParent, matching either with _browseable or
        /// with _equalsBrowseable, and fetches the kinds of a newly created node. When
        /// _typeDescriptions is set, the node is inserted into the tree and, only if the parent is
        /// the selected tree node, also into the list. Returns the added or existing node, or null.
        /// </summary>
        [CanBeNull]
        private BrowseNodeWithParent AddNewManuallyAddedNode([NotNull] TreeNode parent, [NotNull] object node, bool useMatchNode)
        {
            BrowseNodeWithParent newNode = BrowseNodeWithParent.AddNodeByMatchNode(useMatchNode ? _browseable : _equalsBrowseable, parent.Tag as BrowseNodeWithParent, node, null, true, out bool nodeIsNew);
            if ((newNode != null) && nodeIsNew)
            {
                newNode.RetrieveKinds(_browseable, true);
            }

            if ((newNode != null) && (_typeDescriptions != null))
            {
                Collection<BrowseNodeWithParent> nodesWithParentCollection = new Collection<BrowseNodeWithParent> { newNode };
                if (_selectedTreeNode == parent)
                {
                    UpdateItems(nodesListView, parent.Tag as BrowseNodeWithParent, nodesWithParentCollection, BrowseNodesFormView.List,
                        _showListNodeKinds, _options.ShowListWithCommands, false, false, true, false, _nodesListToolTipStyle);
                }

                UpdateItems(nodesTreeView, parent, nodesWithParentCollection, BrowseNodesFormView.Tree,
                    _showTreeNodeKinds | BrowseNodeKinds.Branch, _options.ShowCommandsInTree, false, true, _nodesTreeToolTipStyle);
            }

            return newNode;
        }

        /// <summary>
        /// Dispatches a callback by its function value and reports through requeue whether it
        /// should be queued again. A null parameter set, or one created under a different
        /// _isActiveGuid, is ignored with requeue false, as is any function not handled here.
        /// ExpandAll and CollapseSublevel always ask to be requeued; the ReCall, FocusNode and
        /// path-walking cases take requeue from the method they call.
        /// </summary>
        internal void Call([CanBeNull] BrowseNodesCallBackParameters parameters, [NotNull] BrowseNodeUpdatePhases[] phases, out bool requeue, bool isReCall = false)
        {
            requeue = false;
            if (parameters is null)
            {
                requeue = false;
                return;
            }

            // Callbacks registered before the guid changed belong to an earlier state of the
            // control and are dropped here.
            if (!_isActiveGuid.Equals(parameters.IsActiveGuid))
            {
                requeue = false;
                return;
            }

            switch (parameters.Function)
            {
                case BrowseNodesCallBackFunction.EndOfSetCurrentPath:
                    if (parameters is EndOfSetCurrentPathCallBackParameters ePar)
                    {
                        // The setting-current-path status is switched off with the final path
                        // before the path event is raised.
                        SetStatus(BrowseNodesControlStatus.SettingCurrentPath, false, ePar.CurrentPath);

                        UpdateEventCurrentPath();

                        // The chained callback runs right away, and its own requeue answer is
                        // discarded.
                        Call(ePar.CallBackParameters, phases, out _);
                    }
                    requeue = false;
                    break;
                case BrowseNodesCallBackFunction.ReCall:
                    if (parameters is ReCallCallBackParameters reCallPar)
                    {
                        // isReCall true tells the path walker that the children it waited for have
                        // been loaded, so it does not ask for them again and loop.
                        Call(reCallPar.CallBackParameters, phases, out requeue, true);
                    }
                    break;
                case BrowseNodesCallBackFunction.FocusNode:
                    FocusNodeCallBack(parameters, phases, out requeue);
                    break;
                case BrowseNodesCallBackFunction.SetPathWaitForPath:
                case BrowseNodesCallBackFunction.SetPathWaitForLeavesView:
                case BrowseNodesCallBackFunction.SetPathWaitForPathUsePlace:
                case BrowseNodesCallBackFunction.SetPathWaitForLeavesViewUsePlace:
                case BrowseNodesCallBackFunction.AddNodePath:
                    // Adding a node path uses the same level-by-level walk as setting the current
                    // path.
                    SetPathWaitForCallBack(parameters, phases, out requeue, isReCall);
                    break;
                case BrowseNodesCallBackFunction.ResetForm:
                    if (parameters is ResetFormCallBackParameters resPar)
                    {
                        ResetForm(resPar.ResetFormOptions, resPar.CallBackPoint, resPar.LineGuid);
                    }

                    requeue = false;
                    break;
                case BrowseNodesCallBackFunction.AddNewNode:
                    if (parameters is AddNewNodeCallBackParameters aPar)
                    {
                        AddNewNode(aPar.ParentTreeNode, aPar.DescriptionKind, aPar.CreationInfo);
                    }

                    requeue = false;
                    break;
                case BrowseNodesCallBackFunction.AddNewNodeContinue:
                    if (parameters is AddNewNodeContinueCallBackParameters aPar2)
                    {
                        AddNewNodeContinue(aPar2.NewNode);
                    }

                    requeue = false;
                    break;
                case BrowseNodesCallBackFunction.AddNodePathContinue:
                    if (parameters is AddNodePathContinueCallBackParameters aPar3)
                    {
                        AddNodePaths(aPar3.NodePathsWithNull, aPar3.UseMatchNodeForParentNodes, aPar3.UseMatchNodeForTerminalNode, aPar3.Variety, aPar3.Filters, aPar3.LineGuid, aPar3.Index);
                    }

                    requeue = false;
                    break;
                case BrowseNodesCallBackFunction.AddSubtree:
                    AddSubtreeCallBack(parameters);
                    requeue = false;
                    break;
                case BrowseNodesCallBackFunction.RemoveUnusedImages:
                    if (parameters is RemoveUnusedImagesCallBackParameters unPar && (_typeDescriptions != null))
                    {
                        _typeDescriptions.RemoveUnusedImages(unPar.ImageGuidToRemove);
                    }
                    requeue = false;
                    break;
                case BrowseNodesCallBackFunction.ExpandAll:
                    if (parameters is ExpandAllCallBackParameters eaPar)
                    {
                        ExpandAll(eaPar.TreeNode, eaPar.Count, eaPar.NodesToExpand);
                    }

                    requeue = true;
                    break;
                case BrowseNodesCallBackFunction.CollapseSublevel:
                    if (parameters is CollapseSublevelCallBackParameters eColP)
                    {
                        CollapseSublevel(eColP.TreeNode);
                    }

                    requeue = true;
                    break;
                case BrowseNodesCallBackFunction.DoAction:
                    if (parameters is DoActionCallBackParameters cPar)
                    {
                        cPar.Action(cPar.ActionParameters);
                    }
                    requeue = false;
                    break;
            }
        }

        /// <summary>
        /// Handles one element of the path per call. It loads the parent's children when needed,
        /// finds or adds the element's tree node, and then either continues with the next index or,
        /// at the last element, selects, focuses or waits for leaves according to the function.
        /// Errors are either deferred by requeueing while loading is still partial or reported at
        /// the end.
        /// </summary>
        private void SetPathWaitForCallBack([CanBeNull] BrowseNodesCallBackParameters parameters, [NotNull] BrowseNodeUpdatePhases[] phases,
            out bool requeue, bool isReCall)
        {
            // Reads the first two phase entries, so phases must have at least two elements;
            // requeueTrue is true when either reports a partial load, meaning more children may
            // still arrive.
            bool requeueTrue = ((phases[0] & BrowseNodeUpdatePhases.Part) == BrowseNodeUpdatePhases.Part) || ((phases[1] & BrowseNodeUpdatePhases.Part) == BrowseNodeUpdatePhases.Part);

            requeue = false;

            if (parameters is SetPathWaitForCallBackParameters pPar)
            {
                int errorNo = 0;

                TreeNode parent = pPar.Parent;
                // If currentPathWithNull is null, set path to root
                List<object> currentPathWithNull = pPar.CurrentPathWithNull;
                int index = pPar.Index;
                BrowseNodesCallBackParameters nextCallBackParameters = pPar.CallBackParameters;
                BrowseNodeUpdatePhases[] callBackUpdatePhases = pPar.CallBackUpdatePhases;
                List<string> errorMessages = pPar.ErrorMessages;

                object node = null;
                // An index of -1 or one past the end leaves node null.
                if (currentPathWithNull != null && index < currentPathWithNull.Count)
                {
                    node = currentPathWithNull[index];
                }

                BrowseNodeKinds nodeKinds = BrowseNodeKinds.Branch;
                bool nodeIsTerminal = false;
                AddNodeVariety variety = AddNodeVariety.ManuallyAdded;
                // With a path of 3 elements, index 2 and _minimumLevel 2, index + 1 is 3, which is
                // both at least the minimum and equal to the count, so the node is terminal; with
                // _minimumLevel 4 it is not.
                bool isTerminalNode = (index + 1 >= _minimumLevel) && (currentPathWithNull != null) && (index + 1 == currentPathWithNull.Count);
                AddNodePathContinueCallBackParameters addNodePathContinueCallBackParameters;
                if (pPar.Function == BrowseNodesCallBackFunction.AddNodePath)
                {
                    addNodePathContinueCallBackParameters = pPar.CallBackParameters as AddNodePathContinueCallBackParameters;
                    if (addNodePathContinueCallBackParameters != null)
                    {
                        if ((currentPathWithNull != null) && (index + 1 == currentPathWithNull.Count))
                        {
                            // Only the last element of a manually added node path counts here; for
                            // such an element the children check below is skipped.
                            nodeIsTerminal = addNodePathContinueCallBackParameters.Variety == AddNodeVariety.ManuallyAdded;
                        }
                        variety = addNodePathContinueCallBackParameters.Variety;
                    }
                }

                BrowseNodeKinds kindsFromChildren = BrowseNodeKinds.None;

                if (node != null)
                {
                    // For the terminal node, all kinds of node are needed.
                    if (isTerminalNode)
                    {
                        // A terminal node may be of any kind, so children of all kinds must be
                        // loaded before it is searched.
                        nodeKinds = BrowseNodeKinds.All;
                    }

                    if ((!isReCall) && (!nodeIsTerminal))
                    {
                        // If the children of the parent are not loaded yet, load them and call again.
                        BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(parent);
                        // When the parent's children of the needed kinds are not loaded yet, the
                        // same parameters are wrapped in a ReCall, the load is started, and this
                        // call ends; the ReCall later re-enters with isReCall true.
                        if ((nodeWithParent != null) && !nodeWithParent.IsUpdated(nodeKinds))
                        {
                            nodeWithParent.SetCallBack(BrowseNodesCallBackFor.ForPartOrDone(nodeKinds), Call, new ReCallCallBackParameters(pPar, _isActiveGuid, pPar.LineGuid));

                            BrowseChildrenFrom(parent, nodeKinds, false, false, BrowseNodeKinds.None, false, false, BrowseNodeInformationTypes.None);

                            requeue = false;
                            return;
                        }
                    }
                }

                // The last element uses the terminal matching setting and every earlier element
                // the parent setting; with no path, exact equality is used.
                bool useMatchNode = (currentPathWithNull is null)
                    ? false
                    : (index + 1 == currentPathWithNull.Count) ? pPar.UseMatchNodeForTerminalNode : pPar.UseMatchNodeForParentNodes;

                TreeNode nodeOrNull = FindTreeNodeByNode(parent, node, nodeKinds, true, variety == AddNodeVariety.Selected,
                    useMatchNode);
                // Error 2 means the path is too short for a manually added node, and error 1 means
                // the element could not be found, added or used.
                if ((index >= 0) && (nodeOrNull is null))
                {
                    if ((parent != null) && (node != null))
                    {
                        // If nodeOrNull does't load, try if simple level (branch, leaf) equals required but not match, the required is added manually.
                        if ((index + 1 < _minimumLevel) && (variety == AddNodeVariety.ManuallyAdded))
                        {
                            // For example, with _minimumLevel 3 the element at index 0 gives 1 < 3
                            // and fails with error 2.
                            errorNo = 2;
                        }
                        else
                        {
                            BrowseNodeKinds kinds = BrowseNodeKinds.None;

                            // Has own loader and nodes list -> show manually added element
                            if (index + 1 >= _minimumLevel)
                            {
                                // Below the minimum level kinds stays None, so nothing is added
                                // there.
                                kinds = GetAddableKinds(parent, nodeKinds, node.GetType());
                            }

                            if (kinds != BrowseNodeKinds.None)
                            {
                                BrowseNodeWithParent manuallyAddedNode = AddNewManuallyAddedNode(parent, node, useMatchNode);
                                if (manuallyAddedNode != null)
                                {
                                    kinds = manuallyAddedNode.Kinds;
                                }

                                // The search is repeated with the kinds of the added node so that
                                // its newly inserted tree node can be found.
                                nodeOrNull = FindTreeNodeByNode(parent, node, kinds, true,
                                    variety == AddNodeVariety.Selected, useMatchNode);

                                if ((nodeOrNull is null) && (manuallyAddedNode != null))
                                {
                                    // When the added node has no tree node, a detached tree node
                                    // carrying it in Tag is used, so the walk can still continue
                                    // or finish with that node.
                                    nodeOrNull = new TreeNodeWithProperties(string.Empty) { Tag = manuallyAddedNode };
                                }
                            }
                            /* Edit enriched bits kind and insert manually, if node is from variety == Selected (is selectable in multi select). */
                            else if (variety == AddNodeVariety.Selected)
                            {
                                // For a node from a multi-select selection, its kinds are
                                // retrieved from the parent node before the node is added with
                                // those kinds.
                                if (kindsFromChildren == BrowseNodeKinds.None)
                                {
                                    kindsFromChildren = BrowseNodeWithParent.RetrieveKinds(_browseable, BrowseNodeWithParent.GetNode(parent), node, BrowseNodeKinds.None);
                                }

                                nodeKinds = kindsFromChildren;

                                BrowseNodeWithParent manuallyAddedNode = BrowseNodeWithParent.AddNodeByMatchNode(_browseable, parent.Tag as BrowseNodeWithParent, node, nodeKinds, false, out bool nodeIsNew);

                                // ShowMessage returns the message text, which is kept so it can be
                                // attached to the node at the end of the path.
                                string message = ShowMessage(null, BrowseNodesTextId.ErrSelectedNodeContainsUnknownNode, new object[]
                                {
                                    BrowseNodeWithParent.ConvertToDisplayString(_browseNodesTexts, _nodePresentation, currentPathWithNull, true),
                                    BrowseNodeWithParent.GetNodeDisplayName(_browseNodesTexts, _nodePresentation,
                                        currentPathWithNull.Take(index + 1), BrowseNodesFormView.None, null)
                                });

                                nodeOrNull = new TreeNodeWithProperties(string.Empty) { Tag = manuallyAddedNode };

                                if (errorMessages is null)
                                {
                                    errorMessages = new List<string>();
                                }

                                // The list travels in the parameters to each later level and is
                                // attached to the final node.
                                errorMessages.Add(message);
                            }
                        }
                    }

                    // Any element still without a tree node that has no other error becomes error
                    // 1.
                    if ((nodeOrNull is null) && (errorNo == 0))
                    {
                        errorNo = 1;
                    }
                }

                // If no error, set path (to list or tree) or continue with children
                if (errorNo == 0)
                {
                    // Not at the last element: the found node must be a branch, and the walk
                    // continues with the next index using it as the parent.
                    if ((currentPathWithNull != null) && (index + 1 < currentPathWithNull.Count))
                    {
                        BrowseNodeWithParent nodeOrNullTag = nodeOrNull?.Tag as BrowseNodeWithParent;
                        if ((nodeOrNullTag is null) || ((nodeOrNullTag.Kinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.None))
                        {
                            errorNo = 1;
                        }
                        else
                        {
                            var setPathWaitForCallBackParameters = new SetPathWaitForCallBackParameters(
                                pPar.Function, _isActiveGuid, pPar.LineGuid,
                                currentPathWithNull, pPar.UseMatchNodeForParentNodes,
                                pPar.UseMatchNodeForTerminalNode, pPar.TerminalNodePlace,
                                index + 1, nodeOrNull, nextCallBackParameters, callBackUpdatePhases, errorMessages);

                            // If path can be expanded, continue with expanded path.
                            if (nodeOrNull.IsExpanded || (nodeOrNull.Nodes.Count == 0) ||
                                (pPar.Function==BrowseNodesCallBackFunction.AddNodePath))
                            {
                                Call(setPathWaitForCallBackParameters, phases, out requeue, false);
                            }
                            else if (index + 2 < currentPathWithNull.Count)
                            {
                                nodeOrNullTag.SetCallBack(BrowseNodesCallBackFor.BranchesForPartOrDone, Call, setPathWaitForCallBackParameters);
                                nodeOrNull.Expand();
                            }
                            else
                            {
                                Call(setPathWaitForCallBackParameters, phases, out requeue, false);
                            }
                        }
                    }
                    else
                    {
                        // The last element has been reached: its kinds decide below where it is
                        // shown.
                        nodeKinds = BrowseNodeWithParent.GetKinds(nodeOrNull);
                        if (index + 1 < _minimumLevel)
                        {
                            BrowseNodesTextId messageId = BrowseNodesTextId.ErrCurrentPathIsShorterThanMinimumLevelTextFormat;
                            if(pPar.Function== BrowseNodesCallBackFunction.AddNodePath)
                            {
                                // When adding a node path, the message depends on whether the path
                                // was added manually or comes from a selection.
                                switch (variety)
                                {
                                    case AddNodeVariety.ManuallyAdded:
                                        messageId = BrowseNodesTextId.ErrNodePathIsShorterThanMinimumLevelTextFormat;
                                        break;
                                    case AddNodeVariety.Selected:
                                        messageId = BrowseNodesTextId.ErrSelectedNodePathIsShorterThanMinimumLevelTextFormat;
                                        break;
                                }
                            }

                            ShowMessage(null, messageId, new object[]
                            {
                                (currentPathWithNull == null) ? "NULL" : BrowseNodeWithParent.ConvertToDisplayString(_browseNodesTexts, _nodePresentation, currentPathWithNull, true),
                                _minimumLevel
                            });
                        }

                        // Messages collected for unknown elements along the path are attached to
                        // the final node.
                        SetPathWaitForCallBackAddErrorMessagesToNode(errorMessages, nodeOrNull);

                        switch (pPar.Function)
                        {
                            case BrowseNodesCallBackFunction.SetPathWaitForPath:
                            case BrowseNodesCallBackFunction.SetPathWaitForPathUsePlace:
                                // Focus node. If necessary, select terminal node in the list after its parent node is selected in the tree.
                                if ((pPar.Function == BrowseNodesCallBackFunction.SetPathWaitForPathUsePlace) && ((nodeOrNull != null && nodeOrNull.TreeView==null) || ((index > 0) && (pPar.TerminalNodePlace == BrowseTerminalNodePlace.PreferList) && ((nodeKinds & _showListNodeKinds) != 0))))
                                {
                                    // Set or not reset place for terminal node.
                                    if (pPar != null && pPar.Function == BrowseNodesCallBackFunction.SetPathWaitForPathUsePlace && pPar.TerminalNodePlace == BrowseTerminalNodePlace.PreferTree)
                                    { _resetTerminalNodePlace = BrowseTerminalNodePlace.PreferList; }

                                    // The parent is selected in the tree and, once its children of
                                    // these kinds are loaded, the FocusNode callback focuses the
                                    // terminal node and then runs the chained callback.
                                    FocusNodeCallFunctionParameters pFunctionCallBack = new FocusNodeCallFunctionParameters(parent, nodeOrNull?.Tag as BrowseNodeWithParent, nextCallBackParameters, _isActiveGuid, pPar.LineGuid);
                                    SelectNodeAndAfterLoadChildrenCallCallBack(parent, nodeKinds, pFunctionCallBack, false, false);

                                    break;
                                }

                                // Set or not reset place for terminal node.
                                if (pPar != null && pPar.Function == BrowseNodesCallBackFunction.SetPathWaitForPathUsePlace && pPar.TerminalNodePlace == BrowseTerminalNodePlace.PreferList)
                                { _resetTerminalNodePlace = BrowseTerminalNodePlace.PreferTree; }

                                // The node is selected directly and the chained callback runs
                                // straight after.
                                SelectNode(nodeOrNull);
                                Call(nextCallBackParameters, callBackUpdatePhases, out requeue, false);

                                break;
                            case BrowseNodesCallBackFunction.SetPathWaitForLeavesView:
                            case BrowseNodesCallBackFunction.SetPathWaitForLeavesViewUsePlace:
                                // Waits for the leaves of the selected node to load; this step can
                                // set an error code.
                                SetPathWaitForCallBackWaitForLeavesView(nodeOrNull, nodeKinds, pPar, phases, out errorNo);  // wait for load leaves of selected node
                                break;
                            case BrowseNodesCallBackFunction.AddNodePath:
                                Call(nextCallBackParameters, callBackUpdatePhases, out requeue, false);
                                break;
                        }
                    }
                }

                // If an error occurred, finish waiting
                if (errorNo != 0)
                {
                    // While a part of the data is still loading, the callback is requeued instead
                    // of reporting, so the element may be found on a later pass.
                    if (requeueTrue)
                    {
                        requeue = true;
                        return;
                    }

                    // The path prefix up to and including the failing element is passed, or null
                    // when there was no element.
                    SetPathWaitForCallBackEAfterError(errorNo, variety, pPar, phases,
                        node is null ? null : currentPathWithNull?.Take(index + 1));

                    requeue = false;
                }
            }
        }

        /// <summary>
        /// Wraps each collected text as a semantic data error on the node in Tag and attaches the
        /// collection to that node. The list is cleared whenever a tree node is given, so the same
        /// messages are not attached twice; with no tree node the list is left as it is.
        /// </summary>
        private void SetPathWaitForCallBackAddErrorMessagesToNode([CanBeNull] [ItemNotNull] List<string> errorMessages, [CanBeNull] TreeNode newParent)
        {
            if (errorMessages != null && (newParent != null))
            {
                var collection = new BrowseErrorCollection();

                if (newParent.Tag is BrowseNodeWithParent node)
                {
                    foreach (string message in errorMessages)
                    {
                        collection.Add(new BrowseErrorMessage
                        {
                            Parent = node,
                            Kind = BrowseErrorKind.Other,
                            Level = BrowseErrorLevel.SemanticsDataError,
                            Message = message,
                            Sender = this
                        });
                    }

                    node.AddErrorMessageForOthers(collection);
                }

                errorMessages.Clear();
            }
        }

    }
}
