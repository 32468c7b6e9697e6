namespace BriviNex.BaseLib.Forms.Browsing
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Collections;
    using BriviNex.BaseLib.Forms.Extensions;
    using BriviNex.BaseLib.Properties;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.TypeDescription;

    #endregion

    /// <summary>
    /// Nodes browsing form user control.
    /// </summary>
    public partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl,
        IBrowseErrorsProducer
    {
        #region Private and Internal Methods

        /// <summary>
        /// Each label's Tag holds its format template, and Text is rebuilt from it with {0} as the
        /// node path display string and {1} as the node display name, each "-" when unavailable.
        /// Both values are computed lazily and at most once, then shared by all labels. Without
        /// forceUpdate, only templates containing '{' are reformatted. Example: Tag "Path: {0}"
        /// with a null nodeWithParent becomes "Path: -".
        /// </summary>
        private void UpdateLabels([CanBeNull] IEnumerable<Label> labels, [CanBeNull] BrowseNodeWithParent nodeWithParent, bool forceUpdate)
        {
            if (labels != null)
            {
                String nodeDisplayName = null;
                String nodePath = null;

                foreach (Label label in labels)
                {
                    // Labels without a string Tag have no template and keep whatever text they
                    // already show.
                    if ((label != null) && (label.Tag != null) && (label.Tag is String))
                    {
                        String oldText = (String)label.Tag;

                        if ((forceUpdate) || (oldText.Contains('{')))
                        {
                            if ((nodeWithParent != null) && (nodeWithParent.Node != null))
                            {
                                // "{0" also matches format specifiers such as "{0:...}", so the
                                // path is built whenever any label template uses it.
                                if ((nodePath == null) && (oldText.Contains("{0")))
                                {
                                    nodePath = BrowseNodeWithParent.ConvertToDisplayString(_browsePresentation,
                                        _nodePresentation, nodeWithParent.NodePath);
                                }

                                if ((nodeDisplayName == null) && (oldText.Contains("{1")))
                                {
                                    nodeDisplayName = BrowseNodeWithParent.GetNodeDisplayName(
                                        _browsePresentation, _nodePresentation, nodeWithParent.Node, BrowseNodesFormViews.None);
                                }
                            }

                            // Templates may refer only to {0} and {1}; a higher index makes
                            // String.Format throw FormatException.
                            label.Text = String.Format(CultureInfo.CurrentCulture, oldText, nodePath ?? "-",
                                nodeDisplayName ?? "-");
                        }
                    }
                }
            }
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "bool",
            Justification = "Valid use.")]
        private static bool ClearDummyNode([NotNull] TreeNode treeNode, bool onlyWhetherContain = false)
        {
            TreeNode dummyNode = null;
            foreach (TreeNode childNode in treeNode.Nodes)
            {
                if ((childNode != null) && (childNode.Tag == null))
                {
                    dummyNode = childNode;
                    break;
                }
            }

            if ((!onlyWhetherContain) && (dummyNode != null))
            {
                treeNode.Nodes.Remove(dummyNode);
            }

            return (dummyNode != null);
        }

        private void UpdateHasChildren([CanBeNull] TreeNode treeNode)
        {
            // If the node cannot be browsed, its placeholder child is dropped, so a node without
            // real children stops offering TreeView's expand glyph.
            if (treeNode != null)
            {
                bool hasChildren = (CannotBeBrowsed(treeNode) == false);
                if (!hasChildren)
                    ClearDummyNode(treeNode);
            }
        }

        private void UpdateNodeIdentification([CanBeNull] BrowseNodeWithParent nodeWithParent)
        {
            // Identification is only tracked in NodeIdentification mode, and a call with the same
            // wrapper reference as last time is ignored.
            if (_mode != BrowseNodesFormMode.NodeIdentification)
                return;

            if (_nodeWithParentIdentification == nodeWithParent)
                return;

            _nodeWithParentIdentification = nodeWithParent;

            if (nodeWithParent == null)
                return;

            // If the wrapper resolves to no node, the stored reference is reset to null, so a
            // later call with the same wrapper is not skipped as unchanged.
            object node = BrowseNodeWithParent.GetNode(_nodeWithParentIdentification);
            if (node == null)
                _nodeWithParentIdentification = null;

            // The missing designer property is reported through ShowMessage, and the method then
            // carries on.
            if (NodeIdentification == null)
            {
                ShowMessage(null, BrowseNodesTextId.DesignerPropertyHasToBeInitialized, "NodeIdentification");
            }
            // The text box is cleared unless the node exists and passes the selectable filter, so
            // non-selectable nodes never show an identifier.
            String nodeId = null;
            if ((node != null) && (_selectableFilter(node)))
                nodeId = NodeIdentification.GetNodeId(node);
            nodeIdentificationTextBox.Text = nodeId;
            UpdateLabel(nodeIdentificationLabel, nodeWithParent);
        }

        private void UpdateInformationNode([CanBeNull] BrowseNodeWithParent nodeWithParent)
        {
            // A path that contains any null element is treated as empty, so the information path
            // is never set to a partly resolved path.
            IEnumerable<object> nodePath = BrowseNodeWithParent.GetNodePath(nodeWithParent);
            if (nodePath.Any(n => n == null))
                nodePath = Enumerable.Empty<object>();

            // Nothing happens when the path matches the one already stored; otherwise the new path
            // is stored and an event is raised now or later.
            if (BrowseNodeWithParent.MatchNodePath(_informationNodePath, nodePath))
                return;

            _informationNodePath = nodePath;

            // Equals on these sequences compares references, so this branch runs when
            // _eventCurrentPath holds the Enumerable.Empty<object>() instance itself. In that case
            // the event is delayed through a worker thread; otherwise the pending worker is
            // cancelled by clearing the token and the event is raised at once, carrying
            // _eventCurrentPath rather than the new path.
            if (_eventCurrentPath.Equals(Enumerable.Empty<object>()))
            {
                // The thread is stored in the field before it starts, so its own identity check at
                // the top of the worker finds it is still the latest request.
                _clearInformationNodePathThread = new Thread(ClearCurrentNodePathWait) { IsBackground = true };
                _clearInformationNodePathThread.Start(new ClearNodeInformationWaitParameters(_clearInformationNodePathThread, _delayClearNodeInformation));
            }
            else
            {
                _clearInformationNodePathThread = null;

                OnInformationNodePathChanged(new BrowseNodePathEventArgs(_eventCurrentPath));
            }
        }

        private void ClearCurrentNodePathWait([NotNull] object parameters)
        {
            // Runs on the background thread. A worker that has already been replaced by a newer
            // request exits before sleeping.
            ClearNodeInformationWaitParameters prms = parameters as ClearNodeInformationWaitParameters;
            if (prms == null)
                return;

            if (_clearInformationNodePathThread != prms.Thread)
                return;

            // After the delay, the work moves to the UI thread with BeginInvoke. Whether the
            // request is still the latest is checked again there, because the token may change
            // during the sleep.
            Thread.Sleep(prms.Delay);

            if (_isActive)
                BeginInvoke(new MethodInvoker(
                    () => ClearCurrentNodePath(prms.Thread, _isActiveGuid)));
        }

        private void ClearCurrentNodePath([NotNull] Thread thread, Guid isActiveGuid)
        {
            // Runs on the UI thread. It does nothing if the control was deactivated, if the
            // activation guid no longer matches, or if the token has since been cleared or
            // replaced by a newer thread.
            if (!_isActive || !isActiveGuid.Equals(_isActiveGuid))
                return;

            if (_clearInformationNodePathThread != thread)
                return;

            // The event carries whatever path is stored when the delay ends, which can be newer
            // than the path that started the thread.
            OnInformationNodePathChanged(new BrowseNodePathEventArgs(
                _informationNodePath));
        }

        private void UpdateNodeInformation([CanBeNull] BrowseNodeWithParent nodeWithParent)
        {
            // A hidden information panel is not refreshed at all, so when it becomes visible again
            // it may show stale text until the next selection.
            if (!nodeInformationPanel.Visible)
                return;

            // A null request is not skipped while the text box reports non-null Text, so repeated
            // clear requests still start a delayed clear.
            bool textIsNotSet = (nodeWithParent == null) && (nodeInformationRichTextBox.Text != null);
            if ((_nodeWithParentInformation == nodeWithParent) && (!textIsNotSet))
                return;

            _nodeWithParentInformation = nodeWithParent;

            object node = BrowseNodeWithParent.GetNode(nodeWithParent);
            if (node == null)
                _nodeWithParentInformation = null;

            // Clearing is deferred, but showing text happens at once and cancels any pending clear
            // by nulling the token. A new node chosen within the delay therefore replaces the text
            // without the panel ever going blank.
            if (node == null)
            {
                _clearNodeInformationThread = new Thread(ClearNodeInformationWait) { IsBackground = true };
                _clearNodeInformationThread.Start(new ClearNodeInformationWaitParameters(_clearNodeInformationThread, _delayClearNodeInformation));
            }
            else
            {
                _clearNodeInformationThread = null;

                String text = _nodePresentation.GetInfoText(node);
                nodeInformationRichTextBox.UpdateText(text);
            }
        }

        private void ClearNodeInformationWait([NotNull] object parameters)
        {
            // Same handshake as ClearCurrentNodePathWait: leave if superseded, sleep, then hand
            // the clear to the UI thread.
            ClearNodeInformationWaitParameters prms = parameters as ClearNodeInformationWaitParameters;
            if (prms == null)
                return;

            if (_clearNodeInformationThread != prms.Thread)
                return;

            Thread.Sleep(prms.Delay);

            if (_isActive)
                BeginInvoke(new MethodInvoker(
                    () => ClearNodeInformation(prms.Thread, _isActiveGuid)));
        }

        private void ClearNodeInformation([NotNull] Thread thread, Guid isActiveGuid)
        {
            // The text is cleared only if this thread is still the token and the control is still
            // active under the same guid.
            if (!_isActive || !isActiveGuid.Equals(_isActiveGuid))
                return;

            if (_clearNodeInformationThread != thread)
                return;

            nodeInformationRichTextBox.UpdateText(null);
        }

        private void UpdateEventCurrentPath()
        {
            // No event is raised while the control is inactive or while current-path events are
            // switched off.
            if (!_isActive)
                return;

            if (!_raiseCurrentPathEvent)
                return;

            IEnumerable<object> currentPath = CurrentPath;
            // A change counts as partial while the SettingCurrentPath status flag is set, or when
            // the path follows tree selection and the list shows any node kind.
            bool eventCurrentPathPartiallyAfter = ((_status & BrowseNodesControlStatus.SettingCurrentPath) ==
                    BrowseNodesControlStatus.SettingCurrentPath) ||
                            (_eventCurrentPathAfterSelectInTree && !(_showListNodeKinds == BrowseNodeKinds.None));

            // For an unchanged path the event is raised again only when it goes from partial to
            // complete. Example: the path A/B was reported as partial, and the same path now
            // arrives as complete, so it is raised with completeness true; the same path arriving
            // as partial after being complete is suppressed.
            if (BrowseNodeWithParent.MatchNodePath(_eventCurrentPath, currentPath))
            {
                if (_eventCurrentPathPartially == eventCurrentPathPartiallyAfter)
                    return;

                if (eventCurrentPathPartiallyAfter)
                    return;
            }

            _eventCurrentPath = currentPath;
            _eventCurrentPathPartially = eventCurrentPathPartiallyAfter;

            // An empty path still updates the stored state but raises no event.
            if (!currentPath.Any())
                return;

            OnCurrentPathChanged(new BrowseCurrentPathEventArgs(
                _eventCurrentPath, TerminalNodePlace, !eventCurrentPathPartiallyAfter));
        }

        private void UpdateSelectedNode([CanBeNull] object sender, [CanBeNull] object selectedNodeControl, bool
            setSender)
        {
            // Each source is gated by its own option and visibility. The tree counts as hidden
            // when it is at most one pixel wide, and senders of any other type pass this gate.
            if (sender == selectedNodesListView)
            {
                if (!_options.UpdateNodeInformationFromSelectedList || !selectedNodesListView.Visible)
                    return;
            }
            else if (sender == nodesListView)
            {
                if (!_options.UpdateNodeInformationFromNodesList || !nodesListView.Visible)
                    return;
            }
            else if ((sender == nodesTreeView) || (sender is TreeNode))
            {
                if (!_options.UpdateNodeInformationFromNodesTree || nodesTreeView.Width <= 1)
                    return;
            }

            // With setSender the control becomes the one whose selection drives the displays;
            // otherwise the call proceeds only if no control has been recorded yet or it is that
            // same control.
            if (setSender)
            {
                _lastSelectedNodeControl = selectedNodeControl;
            }
            else
            {
                if ((_lastSelectedNodeControl != null) && (_lastSelectedNodeControl != selectedNodeControl))
                    return;
            }

            // Provide support both for TreeView's SelectedNode, and that one ListView's FocusedItem, 
            // and ad-hoc any other object
            TreeView treeView = sender as TreeView;
            if (treeView != null)
            {
                // A TreeNode passed directly as sender skips this step and is resolved from its
                // Tag below.
                sender = treeView.SelectedNode;
            }
            else
            {
                ListView listView = sender as ListView;
                if (listView != null)
                {
                    if (!listView.Visible)
                        return;

                    // For lists the focused item is used, not the set of selected items.
                    sender = listView.FocusedItem;
                }
            }

            sender = BrowseNodeWithParent.GetTag(sender);

            BrowseNodeWithParent nodeWithParent = sender as BrowseNodeWithParent;
            // A wrapper whose Node is null is ignored and the displays stay as they were, while a
            // missing wrapper is passed on so the displays reflect that no node is chosen.
            if ((nodeWithParent == null) || (nodeWithParent.Node != null))
            {
                UpdateNodeIdentification(nodeWithParent);
                UpdateNodeInformation(nodeWithParent);
                UpdateInformationNode(nodeWithParent);
            }
        }

        [CanBeNull]
        private BrowseNodeWithParent GetNodeWithParent([CanBeNull] TreeNode treeNode)
        {
            // The top level of the tree has no parent TreeNode, so a null tree node maps to the
            // cache root; a Tag of any other type yields null.
            if (treeNode == null)
                return _cacheRoot;

            return treeNode.Tag as BrowseNodeWithParent;
        }

        private void UpdateNodeImage([CanBeNull] TreeNode parentTreeNode, [CanBeNull] TreeNode treeNode, [CanBeNull] BrowseNodeWithParent nodeWithParent)
        {
            // Images need type descriptions, so the method does nothing without them.
            if (_typeDescriptions == null)
                return;

            // When no tree node is given, it is searched for under parentTreeNode; the list views
            // are refreshed even if the search finds nothing.
            if (treeNode == null)
            {
                // Find the tree node self
                treeNode = FindTreeNodeByNode(parentTreeNode, nodeWithParent);
            }

            if (treeNode != null)
            {
                _typeDescriptions.UpdateTreeNodeImage(treeNode, BrowseNodesFormViews.Tree, nodesTreeView.Font,
                    _options.MaxErrorMessageCountInToolTipInNodesTree);
            }

            // The selected-nodes list is the only one whose tooltips may include the node path,
            // depending on ShowNodePathInToolTip.
            _typeDescriptions.UpdateListViewItemsImage(nodesListView, nodeWithParent, false,
                _options.MaxErrorMessageCountInToolTipInNodesList, BrowseNodesFormViews.List);
            _typeDescriptions.UpdateListViewItemsImage(selectedNodesListView, nodeWithParent,
                _options.ShowNodePathInToolTip, _options.MaxErrorMessageCountInToolTipInSelectedNodesList,
                BrowseNodesFormViews.Selected);
        }

        private void AddUpdateChildrenDelegate([NotNull] Delegate updateChildrenDelegate)
        {
            // Queued delegates are run only by EditingEnd; nothing else empties this list.
            _updateChildrenDelegatesWaitingToEndEditing.Add(updateChildrenDelegate);
        }

        private void EditingEnd()
        {
            // The editing flag is cleared before replay, and each queued update is posted with
            // BeginInvoke, so it runs after this method returns and in queue order.
            _nodeEditing = false;
            foreach (Delegate updateChildrenDelegateWaitingToEndEditing in
                _updateChildrenDelegatesWaitingToEndEditing)
            {
                BeginInvoke(updateChildrenDelegateWaitingToEndEditing);
            }
            // Clearing after the loop is possible because BeginInvoke only posts the delegates and
            // does not run them here.
            _updateChildrenDelegatesWaitingToEndEditing.Clear();
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void UpdateChildren(
            [CanBeNull] TreeNode parentTreeNode,
            [CanBeNull] BrowseNodeWithParent parentNode,
            [CanBeNull] IEnumerable<object> branches,
            [CanBeNull] bool[] branchHasChildren,
            [CanBeNull] IEnumerable<object> leaves,
            [NotNull] Guid[] updateGuid,
            bool isExpand,
            bool treeNodeChanged,
            BrowseNodeKinds forceRefreshView,
            [NotNull] BrowseErrorCollection errorBranchesMessage,
            [NotNull] BrowseErrorCollection errorLeavesMessage,
            BrowseNodeKinds kindsToRemove,
            Guid isActiveGuid)
        {
            // NOTE: The code is really very complicated, with a lot of variations according to various setting values.

            if (!_isActive || !isActiveGuid.Equals(_isActiveGuid))
                return;

            // While a node label is being edited, the complete call with all its arguments is
            // captured in a closure and queued, to be posted again by EditingEnd.
            if (IsNodeEditing())
            {
                // Following procedures call Invoke(Form.Close and form Hide). In situation than is displayed MessageBox for Exception
                // flush following types of controls produces InvalidOperationException: ActiveX control '8856f961-340a-11d0-a96b-00c04fd705a2' cannot be instantiated because the current thread is not in a single-threaded apartment. 
                // BeginInvoke ~ Please see help for EndNodeEdit
                MethodInvoker updateChildrenDelegate = () =>
                {
                    UpdateChildren(parentTreeNode, parentNode, branches, branchHasChildren, leaves, updateGuid,
                                   isExpand, treeNodeChanged, forceRefreshView, errorBranchesMessage, errorLeavesMessage, kindsToRemove, isActiveGuid);
                };
                AddUpdateChildrenDelegate(updateChildrenDelegate);

                return;
            }

            if (parentNode != null)
            {
                // updateGuid must hold at least two entries: [0] stamps the branch result and [1]
                // the leaf result. TestUpdate decides whether each result is still current for
                // this parent.
                bool branchesNeedUpdate = parentNode.TestUpdate(BrowseNodeWithParent.KindIndex.Branches, updateGuid[0]);
                bool leavesNeedUpdate = parentNode.TestUpdate(BrowseNodeWithParent.KindIndex.Leaves, updateGuid[1]);

                // Update parentNode and parent TreeNode
                if (leavesNeedUpdate)
                {
                    parentNode.UpdateNodes(leaves, null, BrowseNodeKinds.Leaf, null);
                }
                else
                {
                    // Kinds whose result is not current are taken out of kindsToRemove so their
                    // cached children survive. Example: Branch|Leaf with stale leaves leaves only
                    // Branch to remove.
                    kindsToRemove &= ~BrowseNodeKinds.Leaf;
                }
                if (branchesNeedUpdate)
                {
                    parentNode.UpdateNodes(branches, branchHasChildren, BrowseNodeKinds.Branch, null);
                }
                else
                {
                    kindsToRemove &= ~BrowseNodeKinds.Branch;
                }

                parentNode.RemoveKinds(kindsToRemove);

                bool treeNodeWasFilledOrUpdated = false;

                // Update parent TreeNode
                if (_typeDescriptions != null)
                {
                    // The tree is refreshed when branches changed, when leaves changed and the
                    // tree shows leaves, or when forceRefreshView includes a kind the tree shows
                    // (branches always count). Example: a tree showing branches only, with leaves
                    // changed and forceRefreshView = Leaf, is not refreshed.
                    if (branchesNeedUpdate ||
                        (leavesNeedUpdate && ((_showTreeNodeKinds & BrowseNodeKinds.Leaf) != 0)) ||
                        ((forceRefreshView & (_showTreeNodeKinds | BrowseNodeKinds.Branch)) != 0))
                    {
                        // Refresh TreeNodes based to new actual childs
                        UpdateItems(nodesTreeView, parentTreeNode, parentNode.Nodes, BrowseNodesFormViews.Tree,
                            _showTreeNodeKinds | BrowseNodeKinds.Branch, false, false,
                            _options.MaxErrorMessageCountInToolTipInNodesTree);
                        treeNodeWasFilledOrUpdated = true;
                    }

                    // The last clause makes any non-empty set of list kinds sufficient on its own.
                    if (// after update ListView have to show Branch
                        (branchesNeedUpdate && ((_showListNodeKinds & BrowseNodeKinds.Branch) != 0)) ||
                        // after update ListView have to show Leaf
                        (leavesNeedUpdate && ((_showListNodeKinds & BrowseNodeKinds.Leaf) != 0)) ||
                        (treeNodeChanged &&
                        // selected parent node in tree has not any branches and leaves in cache
                         updateGuid[0].Equals(Guid.Empty) && updateGuid[1].Equals(Guid.Empty)) ||
                        // some kind of nodes have to be shown in List
                        (_showListNodeKinds != 0)
                        )
                    {
                        // Refresh Items based to new actual childs and force refreshing view
                        {
                            // The list shows the children of the selected tree node only. Results
                            // for any other parent update the cache but not the list, and a null
                            // selection compares against the cache root.
                            if ((parentNode == GetNodeWithParent(_selectedTreeNode)))
                            {
                                // "forceRefreshList" is force reload...
                                bool forceRefreshList = treeNodeChanged || _lastListViewThread != null;
                                _lastListViewThread = null;

                                UpdateItems(nodesListView, parentNode, parentNode.Nodes, BrowseNodesFormViews.List,
                                    _showListNodeKinds, forceRefreshList, forceRefreshList, false,
                                    false, _options.MaxErrorMessageCountInToolTipInNodesList);
                            }
                        }
                    }
                }

                // EndUpdate records the browse errors and reports whether the node's image has to
                // change; the parent tree node itself is passed as the node to repaint.
                bool needRefreshImage = parentNode.EndUpdate(updateGuid,
                    errorBranchesMessage, errorLeavesMessage);
                if (needRefreshImage)
                {
                    UpdateNodeImage(null, parentTreeNode, parentNode);
                }

                if (branchesNeedUpdate)
                {
                    if (parentTreeNode != null)
                    {
                        // Once the branch result is in, the working state and its tree text are
                        // reset and the placeholder child is removed, because real children now
                        // exist.
                        parentNode.IsUpdating = false;
                        ResetWorkingTextInTree(parentTreeNode, parentNode);
                        ClearDummyNode(parentTreeNode);

                        if (isExpand && !parentTreeNode.IsExpanded)
                        {
                            bool doNotBrowseBefore = parentNode.TreeNodeDoNotBrowseBeforeExpand;
                            // The flag is raised only while Expand runs and then restored to its
                            // prior value, so an expansion caused by loading results keeps this
                            // setting for later expansions.
                            parentNode.TreeNodeDoNotBrowseBeforeExpand = true;

                            parentTreeNode.Expand();

                            parentNode.TreeNodeDoNotBrowseBeforeExpand = doNotBrowseBefore;
                        }
                    }
                }
                else
                {
                    // When branches did not change and the tree was not refilled, only the
                    // parent's text is refreshed, and not while it still shows its working state.
                    if ((parentTreeNode != null) && (!parentNode.TreeNodeWorking) && (!treeNodeWasFilledOrUpdated))
                        UpdateTreeNodeText(parentTreeNode, parentNode);
                }

                // Need update SelectedNodesListView
                UpdateSelectedNodesListAfterChangeNodes();

                parentNode.EndUpdate();
            }
        }

        private void UpdateRefreshButton([CanBeNull] TreeNode selectedTreeNode)
        {
            // Refresh works on the selected tree node, so both the button and the menu item are
            // disabled without one.
            refreshToolStripButton.Enabled = (selectedTreeNode != null);
            refreshToolStripMenuItem.Enabled = refreshToolStripButton.Enabled;
        }

        private void UpdateUpButton([CanBeNull] TreeNode selectedTreeNode)
        {
            UpdateUpButton(selectedTreeNode, ActiveControl == nodesTreeView);
        }

        private void UpdateUpButton([CanBeNull] TreeNode selectedTreeNode, bool treeIsFocused)
        {
            // When the tree or the list shows any kind and the tree is not focused, Up is enabled
            // without checking the selection. Otherwise it needs a selected node below
            // _minimumLevel whose parent exists and is not the cache root. Example: a node at
            // level 2 with _minimumLevel 1 and a real parent enables it.
            bool ok = _options.ShowTreeWithBranches || _options.ShowTreeWithLeaves;
            bool upEnabled = false;

            if (ok && !treeIsFocused)
            {
                upEnabled = true;
            }
            else if (selectedTreeNode != null)
            {
                BrowseNodeWithParent nodeWithParent = selectedTreeNode.Tag as BrowseNodeWithParent;
                if ((nodeWithParent != null) && (nodeWithParent.Level > _minimumLevel) && (nodeWithParent.Parent != null) && !nodeWithParent.Parent.IsCacheRoot)
                    upEnabled = true;
            }

            upToolStripButton.Enabled = upEnabled;
            upToolStripMenuItem.Enabled = upToolStripButton.Enabled;
        }

        private void UpdateExpandButtons([CanBeNull] TreeNode selectedTreeNode)
        {
            bool selectedTreeNodeChildrenCountGreaterThanZero = false;
            // Nodes.Count includes the placeholder child, so an unexpanded node that may have
            // children already enables both buttons.
            if (selectedTreeNode != null)
                selectedTreeNodeChildrenCountGreaterThanZero = (selectedTreeNode.Nodes.Count > 0);

            expandAllSublevelsButton.Enabled = selectedTreeNodeChildrenCountGreaterThanZero;
            showThisLevelButton.Enabled = selectedTreeNodeChildrenCountGreaterThanZero;
        }

        // setSender == true ~ sender from ListView0Visible or from TreeNodeVisible
        // setSender == false ~ calling on addButton.ConfigurationDone, then 
        //      return value of addButton.button is switched on if in addButton.Tag is objects.source
        private void UpdateAddButtons([CanBeNull] object sender, bool setSender)
        {
            // Add buttons only matter when the selected-nodes list is shown. A null sender with
            // setSender disables each button except the active control, and a non-null sender is
            // stored in all four Tags for later matching.
            if (_options.ShowSelectedNodesList)
            {
                Control activeControl = ActiveControl;

                if (setSender)
                {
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
                        {
                            addButton.Tag = sender;
                            add2Button.Tag = sender;
                            addSubtreeButton.Tag = sender;
                            addSubtree2Button.Tag = sender;
                        }
                    }
                }
                else
                {
                    // Calls without setSender are ignored unless they come from the control that
                    // last set the buttons.
                    if (addButton.Tag != sender)
                        return;
                }

                bool addButtonEnabled = UpdateAddButtonI(sender);
                UpdateAddSubtreeButtonI(sender, addButtonEnabled);
            }
        }

        private bool UpdateAddButtonI([CanBeNull] object sender)
        {
            // enabledButtons is -1 when adding is not allowed, otherwise the number of candidate
            // nodes.
            int enabledButtons = -1;

            if (sender == nodesListView)
            {
                if (_options.ShowListWithBranches || _options.ShowListWithLeaves)
                {
                    if (_options.AllowAddSelectedNodesFromNodesList)
                    {
                        {
                            BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(nodesListView.FocusedItem);
                            // A focused list item whose wrapper has a null Node keeps adding
                            // disabled. Otherwise every selected item must be selectable, or the
                            // count falls back to -1.
                            if ((nodeWithParent == null) || (nodeWithParent.Node != null)
                                )
                            {
                                enabledButtons = nodesListView.SelectedItems.Count;
                                if (enabledButtons > 0)
                                {
                                    foreach (ListViewItem item in nodesListView.SelectedItems)
                                    {
                                        if (!BrowseNodeWithParent.GetSelectable(_browseable, item,
                                                _allowedSelectedKinds, _selectableFilter))
                                        {
                                            enabledButtons = -1;
                                            break;
                                        }
                                    }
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
                    if (_options.AllowAddSelectedNodeFromNodesTree)
                    {
                        // From the tree, only the single selected node can be added, so the count
                        // is 1 or stays -1.
                        if (BrowseNodeWithParent.GetSelectable(_browseable, nodesTreeView.SelectedNode,
                                 _allowedSelectedKinds, _selectableFilter))
                            enabledButtons = 1;
                    }
                }
            }

            {
                // Multiselect needs at least one candidate. Single select needs exactly one, and
                // only while the selected-nodes list is still empty. Example: single select with
                // one item chosen and one entry already in the selected list leaves Add disabled.
                bool addButtonEnabled = _multiSelect ? enabledButtons > 0 : enabledButtons == 1 && selectedNodesListView.Items.Count == 0;

                addButton.Enabled = addButtonEnabled;
                add2Button.Enabled = addButtonEnabled;

                return addButtonEnabled;
            }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void UpdateAddSubtreeButtonI([CanBeNull] object sender, bool addButtonEnabled)
        {
            // Counts the branch candidates for adding a subtree, but only when plain Add is
            // disabled; -1 marks a selection that contains a non-branch.
            int addButtonOrAddSubTree2Enabled = 0;

            if (!addButtonEnabled)
            {
                if (sender == nodesListView)
                {
                    if (_options.ShowListWithBranches || _options.ShowListWithLeaves)
                    {
                        if (_options.AllowAddSubtreeFromNodesList)
                        {
                            BrowseNodeWithParent focusedNodeWithParent = BrowseNodeWithParent.GetNodeWithParent(nodesListView.FocusedItem);
                            if ((focusedNodeWithParent == null) || (focusedNodeWithParent.Node != null))
                            {
                                // Every selected item must be a branch the list shows; with no
                                // selection, the focused item is tested instead. Example: two
                                // selected branches give 2, while a branch with a leaf gives -1.
                                if (nodesListView.SelectedItems.Count > 0)
                                {
                                    foreach (ListViewItem item in nodesListView.SelectedItems)
                                    {
                                        BrowseNodeKinds kinds = BrowseNodeWithParent.GetKinds(item);
                                        if ((kinds & _showListNodeKinds & BrowseNodeKinds.Branch) ==
                                            BrowseNodeKinds.Branch)
                                        {
                                            addButtonOrAddSubTree2Enabled++;
                                        }
                                        else
                                        {
                                            addButtonOrAddSubTree2Enabled = -1;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    BrowseNodeKinds kinds = BrowseNodeWithParent.GetKinds(nodesListView.FocusedItem);
                                    if ((kinds & _showListNodeKinds & BrowseNodeKinds.Branch) ==
                                        BrowseNodeKinds.Branch)
                                    {
                                        addButtonOrAddSubTree2Enabled++;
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
                            // The selected tree node counts when its kinds include Branch and the
                            // tree shows branches.
                            BrowseNodeKinds kinds = BrowseNodeWithParent.GetKinds(nodesTreeView.SelectedNode);
                            if ((kinds & _showTreeNodeKinds & _showTreeNodeKinds & BrowseNodeKinds.Branch) ==
                                BrowseNodeKinds.Branch)
                            {
                                addButtonOrAddSubTree2Enabled++;
                            }
                        }
                    }
                }
            }

            // Subtree adding requires multiselect, and then either an enabled Add button or at
            // least one branch candidate.
            addSubtreeButton.Enabled = _multiSelect && (addButtonEnabled || addButtonOrAddSubTree2Enabled > 0);
            addSubtree2Button.Enabled = _multiSelect && (addButtonEnabled || addButtonOrAddSubTree2Enabled > 0);
        }

        private void UpdateDeleteButton([CanBeNull] object sender, bool setSender)
        {
            // Same Tag handshake as the add buttons: setSender records the source, and other calls
            // are ignored unless they come from it.
            if (setSender)
                deleteNodeToolStripButton.Tag = sender;
            else
            {
                if (deleteNodeToolStripButton.Tag != sender)
                    return;
            }

            BrowseNodeWithParent nodeWithParent = null;

            // Nodes in the selected-nodes list are never deleted from here.
            if (sender == selectedNodesListView)
            {
                deleteNodeToolStripButton.Enabled = false;
                deleteNodeToolStripMenuItem.Enabled = deleteNodeToolStripButton.Enabled;
                return;
            }

            TreeView treeView = sender as TreeView;
            if (treeView != null)
            {
                if (treeView.SelectedNode != null)
                    nodeWithParent = treeView.SelectedNode.Tag as BrowseNodeWithParent;

                // A tree node can be deleted when its wrapper allows deletion and lies deeper than
                // _minimumLevel.
                deleteNodeToolStripButton.Enabled = ((nodeWithParent != null) && nodeWithParent.CanDeleted && (nodeWithParent.Level > _minimumLevel));
                deleteNodeToolStripMenuItem.Enabled = deleteNodeToolStripButton.Enabled;

                return;
            }

            ListView listView = sender as ListView;
            if (listView != null)
            {
                bool ok = false;
                BrowseNodeWithParent nodeWithParentOfFocused = BrowseNodeWithParent.GetNodeWithParent(listView.FocusedItem);
                // In a list, every selected item must be deletable; with no selection, the focused
                // item decides. A focused wrapper with a null Node keeps Delete disabled.
                if ((nodeWithParentOfFocused == null) || (nodeWithParentOfFocused.Node != null))
                {
                    if (listView.SelectedItems.Count > 0)
                    {
                        ok = true;
                        foreach (ListViewItem listViewItem in listView.SelectedItems)
                        {
                            if (listViewItem != null)
                            {
                                nodeWithParent = listViewItem.Tag as BrowseNodeWithParent;
                                if ((nodeWithParent != null) && nodeWithParent.CanDeleted && (nodeWithParent.Level > _minimumLevel))
                                {
                                    continue;
                                }
                            }
                            ok = false;
                            break;
                        }
                    }
                    else
                    {
                        nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(listView.FocusedItem);
                        ok = (nodeWithParent != null) && (nodeWithParent.CanDeleted) && (nodeWithParent.Level > _minimumLevel);
                    }
                }

                deleteNodeToolStripButton.Enabled = ok;
                deleteNodeToolStripMenuItem.Enabled = deleteNodeToolStripButton.Enabled;

                return;
            }

            // Any other sender, null included, disables Delete; the menu item always mirrors the
            // button.
            deleteNodeToolStripButton.Enabled = false;
            deleteNodeToolStripMenuItem.Enabled = deleteNodeToolStripButton.Enabled;
        }

        private void UpdateToolsButton([CanBeNull] object sender, bool setSender)
        {
            // Same Tag handshake as the other buttons.
            if (setSender)
                toolsToolStripDropDownButton.Tag = sender;
            else
            {
                if (toolsToolStripDropDownButton.Tag != sender)
                    return;
            }

            // For a tree or list source, FillDropDownItems rebuilds the drop-down, and its result
            // decides whether the tools button is enabled.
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

        private void UpdateMarkerButtons()
        {
            // Back and forward follow the marker manager's history in each direction.
            backToolStripButton1.Enabled = _markerManager.AnyBackward();
            forwardToolStripButton1.Enabled = _markerManager.AnyForward();
        }

        private void UpdateFormInformation()
        {
            // The form information text is read from the browse presentation each time the method
            // is called.
            String formInfoAct = _browsePresentation.GetText(BrowseNodesTextId.FormInformationText);

            formInformationRichTextBox.UpdateText(formInfoAct);
        }

        private void ReTestSelectedNodePaths()
        {
            // While inactive, the retest is only recorded in _doReTestSelectedNodePaths and
            // nothing is checked.
            if (!_isActive)
            {
                _doReTestSelectedNodePaths = true;
                return;
            }

            switch (GetSelectedDestinationControl())
            {
                case SelectedDestinationControl.SelectedListView:
                    {
                        // Indexes of entries that are no longer selectable are collected first and
                        // removed in one call, so the Items collection is not changed while it is
                        // being enumerated.
                        List<int> selectedRemoveByIndexesBuilder = new List<int>();
                        foreach (ListViewItem item in selectedNodesListView.Items)
                        {
                            if (item != null)
                            {
                                if (!BrowseNodeWithParent.GetSelectable(_browseable, item, _allowedSelectedKinds, _selectableFilter))
                                {
                                    selectedRemoveByIndexesBuilder.Add(item.Index);
                                }
                            }
                        }
                        RemoveSelectedByIndexes(selectedRemoveByIndexesBuilder.ToArray());
                    }
                    break;

                case SelectedDestinationControl.ListView:
                    {
                        // Only in multiselect mode are no-longer-selectable items deselected. They
                        // are gathered first because changing Selected alters SelectedItems during
                        // enumeration.
                        if (_multiSelect)
                        {
                            List<ListViewItem> itemBuilder = new List<ListViewItem>();
                            foreach (ListViewItem item in nodesListView.SelectedItems)
                            {
                                if (item != null)
                                {
                                    if (!BrowseNodeWithParent.GetSelectable(_browseable, item, _allowedSelectedKinds, _selectableFilter))
                                    {
                                        itemBuilder.Add(item);
                                    }
                                }
                            }

                            foreach (ListViewItem item in itemBuilder)
                            {
                                if (item != null)
                                {
                                    item.Selected = false;
                                }
                            }
                        }
                    }
                    break;

                case SelectedDestinationControl.TreeView:
                    // With the tree as destination, only the OK button is re-evaluated.
                    UpdateOkButton();
                    break;
            }
        }

        #endregion
    }
}
