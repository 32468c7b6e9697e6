/*
 * Lists a node's children on a worker thread and hands the result back to the UI thread, and also
 * handles presentation texts, node deletion, tree node lookup, activation changes and button
 * updates after a selection change. BrowseChildrenJob0 calls the browseable's BrowseBranches and
 * BrowseLeaves and checks _isActive and the job's IsActiveGuid after each slow call. It then posts
 * the results through BeginInvoke to the list and path update methods. _isActiveGuid is replaced
 * each time the control is activated or deactivated, which makes pending jobs stale. The
 * _isActiveFor* flags, cleared on deactivation, make the change handlers for path, selection,
 * manually added nodes and filters do nothing. AfterIsActiveChanged reads _isActive, so it must
 * run once that field holds the new state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    internal partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer, IBrowsePresentationHost
    {
        #region Browse

        #region BrowseChildrenJob0

        // This method is executed in a separate thread.
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void BrowseChildrenJob0([CanBeNull] object parameters)
        {
            // The job receives an untyped argument. Anything that is not a
            // BrowseChildrenJob0Parameters, or that has a null UpdateGuid, ends the job at once
            // and posts nothing to the UI thread.
            var prms = parameters as BrowseChildrenJob0Parameters;
            if (prms == null)
                return;
            if (prms.UpdateGuid == null)
                return;

            // With no node wrapper the job does nothing at all. Nothing is posted, so
            // EndOfBrowsingUpdateGuid is not cleared by this job either.
            var nodeWithParent = prms.NodeWithParent;
            if (nodeWithParent != null)
            {
                // The error collections are created even when no browsing happens. In browse mode
                // they later replace the node's stored errors, so an empty collection clears
                // earlier ones.
                BrowseErrorCollection errorBranchesMessage = new BrowseErrorCollection();
                BrowseErrorCollection errorLeavesMessage = new BrowseErrorCollection();
                IEnumerable<object> branches = null;
                // Maps each branch object, compared by reference, to its has-children result.
                // Computing it here keeps NodeHasChildren_TS calls on the worker thread. It stays
                // null when no such result is computed.
                Dictionary<object, BrowseNodeKindBool> branchesWithHasChildren = null;

                IEnumerable<object> leaves = null;
                // Collects the kinds whose filter was applied in this run and is passed on to
                // BrowseChildrenJob0UpdateList.
                BrowseNodeKinds kindsToRemove = BrowseNodeKinds.None;
                // In path mode nothing is browsed: the single child at VarNodeLevel is taken from
                // the pending _newCurrentPath.
                if (prms.VarFromNewCurrentPath)
                {
                    // VarNodeLevel is a zero-based index into the path. For example, a path of 3
                    // nodes with VarNodeLevel 3 gives 3 <= 3 and throws on this worker thread.
                    if (_newCurrentPath.Count() <= prms.VarNodeLevel)
                        throw new InvalidOperationException(GetMessage(BrowseNodesTextId.ErrCurrentPathIsShorterThanMinimumLevelTextFormat, BrowseNodeWithParent.ConvertToDisplayString(_browsePresentation, _nodePresentation, _newCurrentPath), _minimumLevel));

                    if (prms.VarBrowseBranches)
                    {
                        var branch = _newCurrentPath.ElementAt(prms.VarNodeLevel);
                        if (branch == null)
                            throw new InvalidOperationException(GetMessage(BrowseNodesTextId.ErrCurrentPathContainsNullNodeTextFormat, null));

                        branches = new List<object> { branch };

                        // Has-children is computed only at the level just above the minimum, for
                        // example level 1 when _minimumLevel is 2. It is also computed only when
                        // the browseable reports the path element as a branch of VarNode.
                        if (prms.VarNodeLevel == _minimumLevel - 1 && _browseable.IsBranch(prms.VarNode, branch))
                        {
                            branchesWithHasChildren = new Dictionary<object, BrowseNodeKindBool>(ReferenceEqualityComparer<object>.Instance) { { branch, NodeHasChildren_TS(branch) } };
                        }
                    }
                }
                else
                {
                    var node = prms.VarNode;
                    // A null node or a job that asks for no kinds leaves branches and leaves null.
                    // The UI step still runs with those nulls.
                    if (node != null && prms.VarBrowseAny)
                    {
                        // IsActiveGuid was captured when the job was created. Because
                        // _isActiveGuid is regenerated on every activation change, a mismatch
                        // means this job belongs to an earlier activation and must not call the
                        // browseable.
                        if (prms.VarCallBrowseBranches && _isActive && prms.IsActiveGuid.Equals(_isActiveGuid))
                        {
                            IEnumerable<Exception> branchesExceptions;
                            // Results and per-node exceptions both come back through out
                            // parameters. This call can take long, so it runs here rather than on
                            // the UI thread.
                            _browseable.BrowseBranches(node, prms.VarBranchesFilter, out branches, out branchesExceptions);
                            if (_isActive && prms.IsActiveGuid.Equals(_isActiveGuid)) // This check is needed because after BrowseBranches() was called, the control might have been deactivated.
                            {
                                // ToArray also runs the browseable's enumeration once, here on the
                                // worker thread, instead of later on the UI thread.
                                branches = branches.ToArray(); // To be able to address it by index.
                                int count = branches.Count();
                                branchesWithHasChildren = new Dictionary<object, BrowseNodeKindBool>(ReferenceEqualityComparer<object>.Instance);
                                // The activity check is repeated for each element, so a
                                // deactivation mid-loop stops further NodeHasChildren_TS calls.
                                // Null branches are skipped. Since the comparer is by reference,
                                // the same object appearing twice would make Add throw.
                                for (int i = 0; i < count; i++)
                                {
                                    if (_isActive && prms.IsActiveGuid.Equals(_isActiveGuid))
                                    {
                                        var branch = branches.ElementAt(i);
                                        if (branch != null)
                                        {
                                            branchesWithHasChildren.Add(branch, NodeHasChildren_TS(branch));
                                        }
                                    }
                                }

                                if (_isActive && prms.IsActiveGuid.Equals(_isActiveGuid)) // This check is needed because after NodeHasChildren_TS() was called (repeatedly), the control might have been deactivated.
                                {
                                    // Turns the branch exceptions into entries of
                                    // errorBranchesMessage, tagged as branch errors.
                                    BrowseChildrenJob0ErrorMessages_TS(nodeWithParent, branchesExceptions, BrowseErrorKind.Branch, errorBranchesMessage, prms.IsActiveGuid);
                                }
                                // Set only inside the activity check, so a branch filter counts as
                                // applied only for a run that finished while still active.
                                if (prms.VarBranchesFilterApplied)
                                    kindsToRemove |= BrowseNodeKinds.Branch;
                            }
                        }
                        // Leaves are browsed independently of branches, so one job can fill both
                        // lists.
                        if (prms.VarCallBrowseLeaves && _isActive && prms.IsActiveGuid.Equals(_isActiveGuid))
                        {
                            IEnumerable<Exception> leavesExceptions;
                            _browseable.BrowseLeaves(node, prms.VarLeavesFilter, out leaves, out leavesExceptions);
                            if (_isActive && prms.IsActiveGuid.Equals(_isActiveGuid)) // This check is needed because after BrowseLeaves() was called, the control might have been deactivated.
                            {
                                // Leaf exceptions go into their own collection, which later lands
                                // in ErrorMessage2.
                                BrowseChildrenJob0ErrorMessages_TS(nodeWithParent, leavesExceptions, BrowseErrorKind.Leaf, errorLeavesMessage, prms.IsActiveGuid);
                            }
                            // Unlike the branch flag, this flag does not depend on the activity
                            // check made after the browse call.
                            if (prms.VarLeavesFilterApplied)
                                kindsToRemove |= BrowseNodeKinds.Leaf;
                        }
                    }
                }
                // Nothing is posted when the control became inactive while browsing. All results
                // gathered above are then dropped.
                if (_isActive && prms.IsActiveGuid.Equals(_isActiveGuid)) // This check is needed because after browsing, the control might have been deactivated.
                {
                    // BeginInvoke queues the lambda on the control's UI thread. The results travel
                    // there through the locals captured by the lambda.
                    BeginInvoke(new MethodInvoker(() =>
                    {
                        if (prms.VarFromNewCurrentPath)
                        {
                            // Path mode passes only the one-element branch list. The error
                            // collections and has-children map are not used in this branch.
                            BrowseChildrenJob0NewCurrentPath(prms, nodeWithParent, branches, false, false, prms.IsActiveGuid, prms.VarIndexes);
                        }
                        else
                        {
                            // Branch errors go to slot 1 and leaf errors to slot 2, replacing
                            // whatever the node held from an earlier run.
                            nodeWithParent.ErrorMessage1 = errorBranchesMessage;
                            nodeWithParent.ErrorMessage2 = errorLeavesMessage;

                            BrowseChildrenJob0UpdateList(branches, branchesWithHasChildren, leaves, prms.VarCallBrowseBranches, prms.VarCallBrowseLeaves, nodeWithParent, kindsToRemove, prms.IsActiveGuid);
                        }

                        // Only the job whose UpdateGuid was marked as the end of browsing clears
                        // the marker. When the shown _currentPath equals the pending one, it
                        // restores the status and raises the current path update.
                        if (EndOfBrowsingUpdateGuid != null && EndOfBrowsingUpdateGuid == prms.UpdateGuid)
                        {
                            EndOfBrowsingUpdateGuid = null;
                            if (_currentPath.SequenceEqualQuickCount(_newCurrentPath))
                            {
                                ReturnStatus();
                                UpdateEventCurrentPath();
                            }
                        }
                        else
                        {
                            // Any other job that actually browsed clears its parent's
                            // LastUpdateGuid and restores the status.
                            var node = prms.VarNode;
                            if (node != null && prms.VarBrowseAny)
                            {
                                nodeWithParent.ParentNode.LastUpdateGuid = null;
                                ReturnStatus();
                            }
                        }
                    }));
                }
            }
        }

        #endregion

        #region PresentationChanged

        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        private void PresentationChanged()
        {
            // A null pending presentation maps to the default instance, so both presentation
            // fields are never left null after this.
            if (!ReferenceEquals(_browsePresentation, _newBrowsePresentation))
                _browsePresentation = _newBrowsePresentation ?? DefaultBrowsePresentation.Instance;
            if (!ReferenceEquals(_nodePresentation, _newNodePresentation))
                _nodePresentation = _newNodePresentation ?? DefaultNodePresentation.Instance;

            // The form icon changes only when the option is on, the presentation supplies an icon
            // and the control sits on a form.
            if (SetFormIconByBrowsePresentation)
            {
                var icon = _browsePresentation.GetIcon(BrowseNodesFormIcon.Title);
                if (icon != null)
                {
                    if (ParentForm != null)
                        ParentForm.Icon = icon.ToIcon();
                }
            }

            // SetFormLabels reads _browsePresentation, so it must follow the assignments above.
            SetFormLabels();

            // Re-set options from what the presentation says.
            Options = Options;

            // Labels and options are refreshed even while inactive; the type descriptions only
            // while active.
            if (!_isActive)
                return;

            if (_typeDescriptions != null)
                _typeDescriptions.SetPresentation(_browsePresentation, _nodePresentation);
        }
 
        private void SetFormLabels()
        {
            // Walks every text id the enum defines. A null text from the presentation leaves the
            // matching label or field as it was.
            foreach (BrowseNodesTextId textId in Enum.GetValues(typeof(BrowseNodesTextId)))
            {
                // The information text is refreshed through UpdateFormInformation whether or not
                // the presentation returns a text for it.
                if (textId == BrowseNodesTextId.FormInformationText)
                {
                    // Specially updated
                    UpdateFormInformation();
                }
                else
                {
                    string text = _browsePresentation.GetText(textId);
                    if (text != null)
                    {
                        switch (textId)
                        {
                            case BrowseNodesTextId.FormInformationText:
                                // specially updated, see above
                                break;
                            case BrowseNodesTextId.Title:
                                if (SetFormTitleByBrowsePresentation)
                                {
                                    if (ParentForm != null)
                                    {
                                        ParentForm.Text = text;
                                    }
                                }
                                break;
                            case BrowseNodesTextId.FormInformationLabel:
                                formInformationLabel.Text = text;
                                break;
                            // Format strings go into the label's Tag, whereas plain labels get
                            // Text directly. UpdateLabel is called after each store.
                            case BrowseNodesTextId.BranchFilterLabelFormat:
                                branchesFilterLabel.Tag = text;
                                UpdateLabel(branchesFilterLabel, null, true);
                                break;
                            case BrowseNodesTextId.LeafFilterLabelFormat:
                                leavesFilterLabel.Tag = text;
                                UpdateLabel(leavesFilterLabel, null, true);
                                break;
                            case BrowseNodesTextId.NodesListViewLabelFormat:
                                listLabel.Tag = text;
                                UpdateLabel(listLabel, null, true);
                                break;
                            case BrowseNodesTextId.NodesTreeLabelFormat:
                                treeLabel.Tag = text;
                                UpdateLabel(treeLabel, null, true);
                                break;
                            case BrowseNodesTextId.NodeIdentificationLabelFormat:
                                nodeIdentificationLabel.Tag = text;
                                UpdateLabel(nodeIdentificationLabel, null, true);
                                break;
                            case BrowseNodesTextId.CurrentNodeInformationLabelFormat:
                                nodeInformationLabel.Tag = text;
                                UpdateLabel(nodeInformationLabel, null, true);
                                break;
                            case BrowseNodesTextId.SelectedNodesListViewLabel:
                                selectedNodesLabel.Text = text;
                                break;
                            case BrowseNodesTextId.ExceptionsLabel:
                                browseErrorsControl1.LabelText = text;
                                break;
                            // These formats are kept in fields that other parts of the class read
                            // when building list and tree items.
                            case BrowseNodesTextId.ListItemNoItemTextFormat:
                                _listItemNoItemTextFormat = text;
                                break;
                            case BrowseNodesTextId.ListItemNoItemAfterFilterTextFormat:
                                _listItemNoItemAfterFilterTextFormat = text;
                                break;
                            case BrowseNodesTextId.ListItemWorkingTextFormat:
                                _listItemWorkingTextFormat = text;
                                break;
                            case BrowseNodesTextId.TreeNodeWorkingTextFormat:
                                _treeNodeWorkingTextFormat = text;
                                break;
                            case BrowseNodesTextId.NoErrorText:
                                browseErrorsControl1.NoErrorText = text;
                                break;
                            case BrowseNodesTextId.CountOfSelectedNodesTextFormat:
                                _countOfSelectedNodesTextFormat = text;
                                break;
                            case BrowseNodesTextId.CountOfSelectedNodeTextFormat:
                                _countOfSelectedNodeTextFormat = text;
                                break;
                        }
                    }
                }
            }
        }

        #endregion

        #region NewCurrentPathChanged

        private void BrowseLeavesFrom([CanBeNull] TreeNode parentTreeNode, bool parentTreeNodeChanged, bool resetExceptions = true)
        {
            // Browses with the kinds shown in the list and tags the job with the current
            // _isActiveGuid, so the job goes stale if the control is deactivated.
            BrowseChildrenJob(parentTreeNode, _showListNodeKinds, false, false, BrowseNodeKinds.None, parentTreeNodeChanged, resetExceptions, _isActiveGuid);
        }

        #endregion NewCurrentPathChanged

        #region SetNewCurrentPath

        private void SetNewCurrentPath(bool waitForSelect, [CanBeNull] BrowseNodesCallBackParameters callBackPrms, Guid setCurrentPathLineGuid)
        {
            // Ignored while the flag is off. Deactivation clears it, so pending path changes wait
            // until it is set again.
            if (!_isActiveForCurrentPath)
                return;

            // A path shorter than _minimumLevel only produces a message; setting the path still
            // goes ahead.
            if (_newCurrentPath.Count() < _minimumLevel)
                ShowMessage(null, BrowseNodesTextId.ErrCurrentPathIsShorterThanMinimumLevelTextFormat, BrowseNodeWithParent.ConvertToDisplayString(_browsePresentation, _nodePresentation, _newCurrentPath), _minimumLevel);

            // The marker is created before the status and path change begin.
            _markerManager.CreateMarker();

            SetStatus(BrowseNodesControlStatus.SettingCurrentPath, true, _newCurrentPath);
            // The callback parameters capture the pending path and the current _isActiveGuid, so
            // the end of setting the path can tell whether it is still current.
            SetPath(_newCurrentPath, _terminalNodePlace, waitForSelect, new EndOfSetCurrentPathCallBackParameters(_newCurrentPath, callBackPrms, _isActiveGuid, setCurrentPathLineGuid), setCurrentPathLineGuid, true, true);
        }

        #endregion SetNewCurrentPath

        #region DeleteNode

        private void DeleteNode([CanBeNull] object control, [CanBeNull] TreeNode contextTreeNode)
        {
            Control controlAsControl;

            // A node from the context takes priority. Otherwise the target comes from the sender's
            // type, and any other sender type deletes nothing.
            if (contextTreeNode != null)
            {
                DeleteNodeInTree(contextTreeNode);
            }
            else
            {
                var treeView = control as TreeView;
                if (treeView != null)
                {
                    if (treeView.SelectedNode != null)
                        DeleteNodeInTree(treeView.SelectedNode);
                }
                else
                {
                    var listView = control as ListView;
                    if (listView != null)
                    {
                        // With no selection the focused item is used. If there is no focused item
                        // either, a one-element array holding null is passed on.
                        var items = listView.SelectedItems.Count > 0
                            ? listView.SelectedItems.Cast<ListViewItem>()
                            : new[] { listView.FocusedItem };
                        DeleteNodeInListView(items);
                    }
                }
            }
            // Afterwards focus moves to the control stored in the sender's Tag, if that Tag is a
            // Control.
            controlAsControl = control as Control;
            if (controlAsControl != null)
            {
                controlAsControl = controlAsControl.Tag as Control;
            }
            if (controlAsControl != null)
            {
                ActiveControl = controlAsControl;
            }
        }

        private void DeleteNodeInTree([CanBeNull] TreeNode treeNode)
        {
            if (treeNode == null)
                return;

            var nodeWithParent = treeNode.Tag as BrowseNodeWithParent;
            // Only wrappers that allow deletion are touched. The node is flagged as deleted, not
            // removed from the tree directly.
            if (nodeWithParent != null && nodeWithParent.CanDeleted)
            {
                nodeWithParent.IsDeleted = true;

                var treeView = treeNode.TreeView;
                if (treeView != null)
                {
                    var parentTreeNode = treeNode.Parent;
                    // Selection moves first to the next visible node, else the previous one, else
                    // the parent. For example, deleting the last visible node selects the one
                    // above it.
                    if (treeNode == treeView.SelectedNode)
                    {
                        var selectedTreeNode = treeView.SelectedNode.NextVisibleNode ?? treeView.SelectedNode.PrevVisibleNode ?? parentTreeNode;
                        SelectNode(treeView, selectedTreeNode);
                    }
                    // Re-browsing the parent with the deleted node's kinds rebuilds its children
                    // so the flagged node disappears. A node outside a tree view is only flagged.
                    BrowseChildrenFrom(parentTreeNode, nodeWithParent.Kinds, false, false, nodeWithParent.Kinds, false, false);
                }
            }
        }

        #endregion DeleteNode

        #region FindTreeNodeByNode

        [CanBeNull]
        private TreeNode FindTreeNodeByNode([CanBeNull] TreeNode parent, [CanBeNull] BrowseNodeWithParent findNode)
        {
            if (findNode == null)
                return null;

            // A null parent searches the top-level nodes. Returns the first direct child whose
            // wrapper is == findNode, or null.
            var treeNodeCollection = parent == null ? nodesTreeView.Nodes : parent.Nodes;
            return treeNodeCollection.Cast<TreeNode>().FirstOrDefault(treeNode => BrowseNodeWithParent.GetNodeWithParent(treeNode) == findNode);
        }

        [CanBeNull]
        private TreeNode FindTreeNodeByNode([CanBeNull] TreeNode parent, [CanBeNull] object node, BrowseNodeKinds kinds, bool canHasSelected)
        {
            if (node == null)
                return null;

            var nodeWithParent = GetNodeWithParent(parent);
            if (nodeWithParent == null)
                return null;

            BrowseNodeWithParent branch = null;
            BrowseNodeWithParent leaf = null;
            // Searches the parent's cached child wrappers, not the tree. A child counts if it is
            // viewable, or holds a selection when canHasSelected is set, if it shares a kind with
            // kinds and if MatchNode accepts it.
            foreach (BrowseNodeWithParent nWP in nodeWithParent.Nodes)
            {
                if (nWP != null)
                {
                    if (nWP.Node != null)
                    {
                        if (nWP.CanViewed || (canHasSelected && nWP.HasSelected))
                        {
                            if ((nWP.Kinds & kinds) != 0)
                            {
                                bool match = _browseable.MatchNode(nodeWithParent.Node, node, nWP.Node);
                                if (match)
                                {
                                    // To make sure it prefers branches.
                                    if ((nWP.Kinds & BrowseNodeKinds.Branch) != 0)
                                    {
                                        branch = nWP;
                                        break;
                                    }
                                    // Leaf matches are only kept as a fallback, and the last one
                                    // wins. For example, with children [leafA, branchA] both
                                    // matching, branchA is returned.
                                    if ((nWP.Kinds & BrowseNodeKinds.Leaf) != 0)
                                        leaf = nWP;
                                }
                            }
                        }
                    }
                }
            }
            // A leaf is used only when no branch matched.
            if (branch == null)
                branch = leaf;
            if (branch == null)
                return null;
            TreeNode treeNode = FindTreeNodeByNode(parent, branch);
            // When the wrapper has no tree node, a detached TreeNode tagged with it is returned,
            // so callers may get a node that is not in nodesTreeView.
            if (treeNode == null)
            {
                treeNode = new TreeNode();
                treeNode.Tag = branch;
            }
            return treeNode;
        }

        #endregion FindTreeNodeByNode

        #region GetSelectable

        private bool GetSelectable([CanBeNull] object obj)
        {
            // Selectability depends on the allowed kinds and the selectable filter as well as the
            // object itself.
            return BrowseNodeWithParent.GetSelectable(_browseable, obj, _allowedSelectedKinds, _selectableFilter);
        }

        #endregion

        #region GetNodePathsFrom

        /// <summary>
        /// A null collection gives 0. An item counts when its kinds overlap the requested ones, so
        /// Branch|Leaf counts items of either kind.
        /// </summary>
        private static int GetNodePathCountFrom([CanBeNull] ListView.SelectedListViewItemCollection items, BrowseNodeKinds kinds)
        {
            int count = 0;
            if (items != null)
            {
                foreach (ListViewItem item in items)
                {
                    if ((BrowseNodeWithParent.GetKinds(item) & kinds) != 0)
                        count++;
                }
            }
            return count;
        }

        #endregion

        #region BrowseableChanged

        private void BeforeIsActiveChanged(bool newIsActive)
        {
            if (!newIsActive)
            {
                // A new guid at deactivation makes every running browse job stale.
                _isActiveGuid = Guid.NewGuid();
                // An explicit RememberValuesAfterInactivated wins. Otherwise values are remembered
                // only when the parent form closes with OK, and never without a form.
                var stayOnPreviousTab = RememberValuesAfterInactivated.HasValue
                    ? RememberValuesAfterInactivated.Value
                    : ParentForm != null
                        ? ParentForm.DialogResult == DialogResult.OK
                        : false;
                var willRemember = stayOnPreviousTab;
                if (willRemember)
                {
                    // The current values are copied into the pending fields, so they are applied
                    // again when the control becomes active.
                    _newCurrentPath = CurrentPath;
                    _isActiveForCurrentPath = false;
                    _terminalNodePlace = TerminalNodePlace;
                    _newSelectedNodePaths = SelectedNodePaths;
                    _isActiveForSelectedNodePaths = false;
                    _newManuallyAddedNodePaths = ManuallyAddedNodePaths;
                    _isActiveForManuallyAddedNodePaths = false;
                    _newBranchFilters = BranchFilters;
                    _newLeafFilters = LeafFilters;
                    _isActiveForNodeFilters = false;
                }
                // Cleared in every case, so the change handlers ignore property changes until
                // something enables them again.
                _isActiveForCurrentPath = false;
                _isActiveForSelectedNodePaths = false;
                _isActiveForManuallyAddedNodePaths = false;
                _isActiveForNodeFilters = false;
            }
        }

        // Is called when the control becomes (in)active.
        private void AfterIsActiveChanged()
        {
            if (_isActive) // Active
            {
                // Activation also gets a fresh guid, so jobs from an earlier active period cannot
                // post into the new one.
                _isActiveGuid = Guid.NewGuid();
                // These must be here and not in [BrowseableChanged] because control can be activated and deactivated when "browseable" remains the same.
                _raiseCurrentPathEvent = false;
                _nodeEditing = false;
                // Node identification mode forces single selection.
                if (_mode == BrowseNodesFormMode.NodeIdentification && _multiSelect)
                {
                    MultiSelect = false;
                }
                // BrowseableChanged runs before PresentationChanged, and the form reset is posted
                // to run later on the UI thread. ClearCache is added only when the browseable
                // changed.
                bool browseableChanged = BrowseableChanged(false);
                PresentationChanged();
                BeginInvoke(new MethodInvoker(() => ResetForm(browseableChanged ? _resetFormAfterShow | BrowseNodesResetFormOptions.ClearCache
                                                                                                        : _resetFormAfterShow, 0, GenerateNewLineGuid(ref _resetLineGuid, BrowseNodesControlStatus.None))));
            }
            else // Inactive
            {
                // Only with ResetAfterInactive does deactivation clear pending delegates, filter
                // state, markers and all three views.
                if ((_resetFormAfterShow & BrowseNodesResetFormOptions.ResetAfterInactive) == BrowseNodesResetFormOptions.ResetAfterInactive)
                {
                    _updateChildrenDelegatesWaitingToEndEditing.Clear();
                    _nodeEditing = false;
                    _filterPropertyChanged[0] = false;
                    _filterPropertyChanged[1] = false;
                    _filterTreeNode[0] = null;
                    _filterTreeNode[1] = null;

                    _markerManager.Reset();

                    nodesTreeView.Nodes.Clear();
                    _selectedTreeNode = null;
                    nodesListView.Clear();

                    selectedNodesListView.Clear();

                    // A fresh cache root of branch kind replaces the old one, dropping every
                    // cached browse result.
                    _cacheRoot = new BrowseNodeWithParent { IsCacheRoot = true, Kinds = BrowseNodeKinds.Branch };
                }
            }
            // Raised in both cases, after the work above.
            OnIsActiveChanged();
        }

        #endregion

        #region ManuallyAddedChanged

        private void ManuallyAddedChanged()
        {
            if (!_isActiveForManuallyAddedNodePaths)
                return;
            // Applies the pending manually added paths under a new line guid; the -1 is passed as
            // given.
            AddNodePaths(_newManuallyAddedNodePaths, AddNodeVariety.ManuallyAdded, null, GenerateNewLineGuid(_addManuallyAddedNodeLineGuids), -1);
        }

        #endregion

        #region SelectedNodesChanged

        private void SelectedNodesChanged()
        {
            if (!_isActiveForSelectedNodePaths)
            {
                return;
            }
            // Applies the pending selected paths only while the flag allows it.
            SetSelectedNodes(_newSelectedNodePaths, true, true);
        }

        #endregion

        #region NodeFiltersChanged

        private void NodeFiltersChanged(BrowseNodeKinds kinds)
        {
            if (!_isActiveForNodeFilters)
                return;
            // Index 0 holds branch filters and index 1 leaf filters. Passing Branch|Leaf updates
            // both, and each is copied so later changes to the pending dictionaries do not alter
            // them.
            if ((kinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch)
            {
                _predefinedFilters[0] = new Dictionary<object, object>(_newBranchFilters);
            }
            if ((kinds & BrowseNodeKinds.Leaf) == BrowseNodeKinds.Leaf)
            {
                _predefinedFilters[1] = new Dictionary<object, object>(_newLeafFilters);
            }
        }

        #endregion

        #region GetSelectedDestinationControl

        private SelectedDestinationControl GetSelectedDestinationControl()
        {
            // Checked in priority order. For example, with the selected list hidden, the list
            // showing leaves and the tree showing branches, the result is ListView.
            if (_options.ShowSelectedNodesList)
                return SelectedDestinationControl.SelectedListView;
            else if (_options.ShowListWithBranches || _options.ShowListWithLeaves)
                return SelectedDestinationControl.ListView;
            else if (_options.ShowTreeWithBranches || _options.ShowTreeWithLeaves)
                return SelectedDestinationControl.TreeView;
            else
                return SelectedDestinationControl.None;
        }

        #endregion

        #region SelectedNodeChanged

        private void NodesListViewSelectedIndexChanged([CanBeNull] object sender, bool setFocusedByFirst)
        {
            // Selection changes in a hidden list are ignored entirely.
            if (!nodesListView.Visible)
            {
                return;
            }

            // Focus is checked first, then the buttons are updated, then the selected node.
            TestFocused(setFocusedByFirst);

            SelectedNodeChanged(sender, false, false);

            UpdateSelectedNode(sender, sender, false);
        }

        #region SelectedNodeChanged

        private void SelectedNodeChanged([CanBeNull] object sender, bool setSender, bool fromSelectedLeavesListViewSelectedIndexChanged = false)
        {
            // The OK, remove and marker buttons are updated even when the sender is hidden.
            if (!fromSelectedLeavesListViewSelectedIndexChanged)
                UpdateOkButton();

            if (_options.ShowSelectedNodesList)
            {
                bool enabled = selectedNodesListView.SelectedItems.Count > 0;
                removeButton.Enabled = enabled;
                remove2Button.Enabled = enabled;
            }

            UpdateMarkerButtons();

            var senderAsControl = sender as Control;
            if (senderAsControl != null)
            {
                // A hidden or zero-width sender stops here, before the add, add-new, delete and
                // tools buttons are updated.
                if (!senderAsControl.Visible || (senderAsControl.Width == 0))
                    return;
            }

            // Changes from the selected nodes list leave the add, add-new and delete buttons
            // unchanged.
            if (!fromSelectedLeavesListViewSelectedIndexChanged)
                UpdateAddButtons(sender, setSender);

            if (!fromSelectedLeavesListViewSelectedIndexChanged)
                UpdateAddNewButton(sender, setSender);

            if (!fromSelectedLeavesListViewSelectedIndexChanged)
                UpdateDeleteButton(sender, setSender);

            UpdateToolsButton(sender, setSender);

            // The current path event is skipped only for the selected nodes list when setSender is
            // false.
            if (setSender || !ReferenceEquals(sender, selectedNodesListView))
                UpdateEventCurrentPath();
        }

        #endregion SelectedNodeChanged

        #endregion

        #endregion
    }
}
