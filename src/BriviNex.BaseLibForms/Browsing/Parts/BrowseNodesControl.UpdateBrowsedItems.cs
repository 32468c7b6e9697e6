/*
 * Keeps the control's displays in step with the browsed data and the current selection: labels
 * whose Tag holds a format string, the node identification box, the node information pane, the
 * information-node and current-path events, the tree and list items, and the enabled state of
 * toolbar and add buttons. UpdateSelectedNode is the entry point for selection changes; it filters
 * by sender and options, then calls the identification, information and information-node updates.
 * Clearing information is deferred: a background thread sleeps for a delay, then posts back with
 * BeginInvoke, and a newer request replaces the stored thread so the older one does nothing.
 * UpdateChildren applies fetched children to a parent node and is queued while inline editing
 * runs, to be replayed by EditingEnd; both deferred paths check _isActive and _isActiveGuid before
 * acting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Threading;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Annotations;
using System.Windows.Forms;
using BriviNex.BaseLib.Browsing;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// A control for browsing and selecting a node.
    /// </summary>
    // ReSharper disable RedundantOverridenMember
    internal partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl,
        IBrowseErrorsProducer, IBrowsePresentationHost, IServiceScope, IDisposable, IBrowseNodesControlCommunication
    {
        // === Update functions

        #region Private Methods to Update the Browsed Items

        private void UpdateLabel([CanBeNull] Label label, [CanBeNull] BrowseNodeWithParent nodeWithParent, bool forceUpdate)
        {
            // A null label becomes a null sequence, which UpdateLabels treats as nothing to do.
            UpdateLabels(label == null ? null : new[] { label }, nodeWithParent, forceUpdate);
        }

        /// <summary>
        /// Each label's Tag is a composite format string in which {0} receives the node path
        /// display string and {1} the node display name. Both values are computed lazily, at most
        /// once per call, and shared by all labels. Without forceUpdate, a tag with no '{' is
        /// skipped, since formatting it would not change the text. When there is no node, "-" is
        /// used for both. Example: Tag "Path: {0}" with no node gives "Path: -".
        /// </summary>
        private void UpdateLabels([CanBeNull] IEnumerable<Label> labels, [CanBeNull] BrowseNodeWithParent nodeWithParent,
            bool forceUpdate)
        {
            if (labels is null)
            {
                return;
            }
            string currentNodeDisplayName = null;
            string currentNodePathStringDisplayName = null;
            foreach (Label label in labels)
            {
                if (label is null)
                {
                    continue;
                }
                // Labels whose Tag is not a string are never touched.
                if (!(label.Tag is string tagString))
                {
                    continue;
                }
                // A tag with no placeholder is constant text and is rewritten only when forced.
                if (!forceUpdate && !tagString.Contains('{'))
                {
                    continue;
                }
                if (nodeWithParent is object && nodeWithParent.Node is object)
                {
                    // Matching "{0" also catches format items such as "{0:...}"; the path string
                    // is built only when some tag asks for it.
                    if (currentNodePathStringDisplayName is null && tagString.Contains("{0"))
                    {
                        currentNodePathStringDisplayName = BrowseNodeWithParent.ConvertToDisplayString(_browseNodesTexts, _nodePresentation, nodeWithParent.NodePath, true, null);
                    }
                    if (currentNodeDisplayName is null && tagString.Contains("{1"))
                    {
                        currentNodeDisplayName = BrowseNodeWithParent.GetNodeDisplayName(_browseNodesTexts,
                            _nodePresentation, nodeWithParent.NodePath, BrowseNodesFormView.None, null);
                    }
                }
                // Only two arguments are supplied, so a tag may refer to index 0 and index 1 only.
                label.Text = string.Format(CultureInfo.CurrentCulture, tagString,
                    currentNodePathStringDisplayName ?? "-",
                    currentNodeDisplayName ?? "-");
            }
        }

        /// <summary>
        /// The first child whose Tag is null is treated as the placeholder child. With
        /// onlyWhetherContain the method only reports whether one exists; otherwise it also removes
        /// it. Only that first null-tagged child is removed, and the return value says whether one
        /// was found in either mode.
        /// </summary>
        private static bool ClearDummyNode([NotNull] TreeNode treeNode, bool onlyWhetherContain = false)
        {
            TreeNode dummyNode = null;
            TreeNodeCollection children = treeNode.Nodes;
            foreach (TreeNode child in children)
            {
                if (child.Tag is null)
                {
                    dummyNode = child;
                    // The search stops at the first match, so at most one placeholder is handled
                    // per call.
                    break;
                }
            }
            if (!onlyWhetherContain && dummyNode is object)
            {
                treeNode.Nodes.Remove(dummyNode);
            }
            return dummyNode is object;
        }

        /// <summary>
        /// Proceeds only for a tree node for which CannotBeBrowsed reports true for the tree kinds
        /// plus Branch. If the node then has no child viewable in the tree for those kinds, its
        /// placeholder child is removed; a WinForms tree node without children shows no expand
        /// glyph.
        /// </summary>
        private void UpdateHasChildren([CanBeNull] TreeNode treeNode)
        {
            if (treeNode is null || !CannotBeBrowsed(treeNode, _showTreeNodeKinds | BrowseNodeKinds.Branch, false))
            {
                return;
            }
            BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(treeNode);
            if (nodeWithParent is null)
            {
                return;
            }

            // UpdateCommands returns at once when this node's commands were already built.
            UpdateCommands(nodeWithParent);

            if (nodeWithParent.AnyCanViewedByKinds(_showTreeNodeKinds | BrowseNodeKinds.Branch, true, BrowseNodesFormView.Tree))
            {
                return;
            }
            ClearDummyNode(treeNode);
        }

        #endregion

        /// <summary>
        /// Shows the selected node's id in the identification box, and only in NodeIdentification
        /// mode. A repeated call with the same wrapper is skipped by reference. A null wrapper is
        /// recorded and the method returns, leaving the text box and label as they were.
        /// </summary>
        private void UpdateNodeIdentification([CanBeNull] BrowseNodeWithParent nodeWithParent)
        {
            if (_mode != BrowseNodesFormMode.NodeIdentification)
            {
                return;
            }

            if (object.ReferenceEquals(_nodeWithParentIdentification, nodeWithParent))
            {
                return;
            }
            _nodeWithParentIdentification = nodeWithParent;

            if (nodeWithParent is null)
            {
                return;
            }

            // Commands and wrappers that yield no node object cannot be identified. Resetting the
            // field to null lets a later call with the same wrapper pass the reference check
            // above.
            object node = _nodeWithParentIdentification is null || _nodeWithParentIdentification.IsCommand ? null :
                BrowseNodeWithParent.GetNode(_nodeWithParentIdentification);
            if (node is null)
            {
                _nodeWithParentIdentification = null;
            }

            // A missing identification service is reported through ShowMessage, but execution
            // continues and the box is emptied.
            if (NodeIdentification is null)
            {
                ShowMessage(null, BrowseNodesTextId.ArgumentNullExceptionTextFormat, nameof(NodeIdentification));
            }
            // The text is null, which empties the box, when there is no node, no
            // NodeIdentification, or _selectableFilter rejects the node.
            string text = node is null || NodeIdentification is null || !_selectableFilter(node) ? null : NodeIdentification.GetNodeId(node);
            nodeIdentificationTextBox.Text = text;

            // forceUpdate is false, so the label is reformatted only if its tag holds
            // placeholders.
            UpdateLabel(nodeIdentificationLabel, nodeWithParent, false);
        }

        /// <summary>
        /// Works out the path that the information refers to. Commands, null wrappers and paths
        /// that fail IsValid(-1) all map to BrowseNodePath.Empty. An unchanged path does nothing. A
        /// valid path raises InformationNodePathChanged at once, while an empty path is only
        /// announced after _delayClearNodeInformation by a background thread. If a valid path
        /// arrives within that delay, the pending clear is dropped.
        /// </summary>
        private void UpdateInformationNode([CanBeNull] BrowseNodeWithParent nodeWithParent)
        {
            BrowseNodePath nodePath = BrowseNodeWithParent.GetNodePath(nodeWithParent);
            if (nodeWithParent is null || nodeWithParent.IsCommand || !nodePath.IsValid(-1))
            {
                nodePath = BrowseNodePath.Empty;
            }

            // _informationNodePath starts out null, so the first call always goes on past this
            // check.
            if (_informationNodePath is object && BrowseNodeWithParent.EqualsNodePath(_informationNodePath, nodePath))
            {
                return;
            }
            _informationNodePath = nodePath;

            if (!_informationNodePath.IsValid(-1))
            {
                // Storing the new thread makes any earlier waiting thread see that it has been
                // superseded.
                _clearInformationNodePathThread =
                    CreateSafeBackgroundThread(ClearCurrentNodePathWait, "BriviNex.BrowseNodesControl.ClearCurrentNodePathWait (1)");
                _clearInformationNodePathThread.Start(new ClearNodeInformationWaitParameters(_clearInformationNodePathThread, _delayClearNodeInformation));
                return;
            }

            // Nulling the field cancels a pending delayed clear, because that thread's reference
            // no longer matches.
            _clearInformationNodePathThread = null;
            OnInformationNodePathChanged(new BrowseNodePathEventArgs(_informationNodePath.NodePath));
        }

        /// <summary>
        /// Runs on the background thread. The first reference check drops requests that were
        /// already superseded before the wait. After the sleep, work is posted to the UI thread
        /// only while the control is active. _isActiveGuid is read at posting time, so
        /// ClearCurrentNodePath can detect a deactivation or reactivation that happens between
        /// posting and running.
        /// </summary>
        private void ClearCurrentNodePathWait([NotNull] object parameters)
        {
            if (!(parameters is ClearNodeInformationWaitParameters prms))
            {
                return;
            }

            if (!object.ReferenceEquals(_clearInformationNodePathThread, prms.Thread))
            {
                return;
            }

            System.Threading.Thread.Sleep(prms.Delay);

            if (_isActive)
            {
                // ReSharper disable once UnusedVariable
                IAsyncResult asyncResult = BeginInvoke(new MethodInvoker(
                    () => ClearCurrentNodePath(prms.Thread, _isActiveGuid)));
            }
        }

        /// <summary>
        /// Runs on the UI thread through BeginInvoke. It repeats the activity, guid and
        /// latest-thread checks, because state may have changed while the call was queued. Only
        /// then does it clear the field and raise the event with the current path, or an empty
        /// sequence if the path is null.
        /// </summary>
        void ClearCurrentNodePath([NotNull] Thread thread, Guid isActiveGuid)
        {
            if (!_isActive || !isActiveGuid.Equals(_isActiveGuid))
            {
                return;
            }

            if (!object.ReferenceEquals(_clearInformationNodePathThread, thread))
            {
                return;
            }

            _clearInformationNodePathThread = null;

            OnInformationNodePathChanged(new BrowseNodePathEventArgs(_informationNodePath?.NodePath
                ?? Enumerable.Empty<object>()));
        }

        /// <summary>
        /// Completes both pending delayed clears synchronously: it raises the information path
        /// event and empties the information box now. Because the fields are nulled, the sleeping
        /// threads will later find themselves superseded and do nothing.
        /// </summary>
        private void ImmediatelyFinishClearInformationThreads()
        {
            if (_clearInformationNodePathThread is object)
            {
                _clearInformationNodePathThread = null;
                OnInformationNodePathChanged(new BrowseNodePathEventArgs(_informationNodePath?.NodePath
                    ?? Enumerable.Empty<object>()));
            }
            if (_clearNodeInformationThread is object)
            {
                _clearNodeInformationThread = null;
                nodeInformationRichTextBox.UpdateText(null);
            }
        }
        /// <summary>
        /// Shows the info text for the selected node, but only while the pane that hosts it is
        /// visible; where that pane lives depends on NodeInformationPaneInListPanel.
        /// </summary>
        private void UpdateNodeInformation([CanBeNull] BrowseNodeWithParent nodeWithParent)
        {
            if (_options.NodeInformationPaneInListPanel)
            {
                if (!listBottomPanel.Visible)
                {
                    return;
                }
            }
            else
            {
                if (!nodeInformationPanel.Visible)
                {
                    return;
                }
            }

            // clear lets a null request through the reference check below whenever the box's Text
            // is non-null, so a repeated null still schedules an emptying.
            bool clear = nodeWithParent is null && nodeInformationRichTextBox.Text is object;
            if (object.ReferenceEquals(_nodeWithParentInformation, nodeWithParent) && !clear)
            {
                return;
            }
            _nodeWithParentInformation = nodeWithParent;

            // As with identification, commands and wrappers without a node object count as no
            // node. Resetting the field keeps a later call with the same wrapper from being
            // skipped.
            var node = nodeWithParent is null || nodeWithParent.IsCommand ? null :
                BrowseNodeWithParent.GetNode(nodeWithParent);
            if (node is null)
            {
                _nodeWithParentInformation = null;
            }

            // Emptying the box is deferred by the same delay-thread pattern used for the
            // information node path.
            if (node is null)
            {
                _clearNodeInformationThread =
                    CreateSafeBackgroundThread(ClearNodeInformationWait, "BriviNex.BrowseNodesControl.ClearNodeInformationWait");
                _clearNodeInformationThread.Start(
                    new ClearNodeInformationWaitParameters(_clearNodeInformationThread, _delayClearNodeInformation));
                return;
            }

            // A real node cancels any pending clear before its info text is shown.
            _clearNodeInformationThread = null;

            string text = _nodePresentation.GetInfoText(node);
            nodeInformationRichTextBox.UpdateText(text);
        }

        /// <summary>
        /// Background half of the delayed clear of the information box; it checks, sleeps and posts
        /// just as ClearCurrentNodePathWait does.
        /// </summary>
        private void ClearNodeInformationWait([NotNull] object parameters)
        {
            if (!(parameters is ClearNodeInformationWaitParameters prms))
            {
                return;
            }

            if (!object.ReferenceEquals(_clearNodeInformationThread, prms.Thread))
            {
                return;
            }

            System.Threading.Thread.Sleep(prms.Delay);

            if (_isActive)
            {
                // ReSharper disable once UnusedVariable
                IAsyncResult asyncResult = BeginInvoke(new MethodInvoker(
                    () => ClearNodeInformation(prms.Thread, _isActiveGuid)));
            }
        }

        /// <summary>
        /// UI-thread half: it acts only if the control is still active with the same guid and this
        /// thread is still the latest clear request.
        /// </summary>
        void ClearNodeInformation([NotNull] Thread thread, Guid isActiveGuid)
        {
            if (!_isActive || !isActiveGuid.Equals(_isActiveGuid))
            {
                return;
            }

            if (!object.ReferenceEquals(_clearNodeInformationThread, thread))
            {
                return;
            }

            _clearNodeInformationThread = null;

            nodeInformationRichTextBox.UpdateText(null);
        }

        /// <summary>
        /// Always raises ViewChanged(FocusedNodeChanged) while active, then raises
        /// CurrentPathChanged only when enabled. The path is "partial" while the SettingCurrentPath
        /// status bit is set, or when _eventCurrentPathAfterSelectInTree is on and the list shows
        /// any kinds. For the same path: the same partial state is skipped, and final followed by
        /// partial is skipped, so a final event is never followed by a partial one. Partial
        /// followed by final raises the final event.
        /// </summary>
        private void UpdateEventCurrentPath()
        {
            if (!_isActive)
            {
                return;
            }

            OnViewChanged(BrowseNodeViewEventArgs.BrowseNodeEvent.FocusedNodeChanged);

            if (!_raiseCurrentPathEvent)
            {
                return;
            }
            BrowseNodePath newEventCurrentPath = GetCurrentPathIfIsActive(_isActive);

            bool eventCurrentPathPartially = ((_status & BrowseNodesControlStatus.SettingCurrentPath) == BrowseNodesControlStatus.SettingCurrentPath)
                || (_eventCurrentPathAfterSelectInTree && _showListNodeKinds != BrowseNodeKinds.None);

            if (BrowseNodeWithParent.EqualsNodePath(_eventCurrentPath, newEventCurrentPath))
            {
                if (_eventCurrentPathPartially == eventCurrentPathPartially)
                {
                    return;
                }
                if (eventCurrentPathPartially)
                {
                    return;
                }
            }

            _eventCurrentPath = newEventCurrentPath;
            // stateChanged reflects the previous event: it is true when the last recorded path was
            // final. The path and the flag are stored even when the new path is invalid, and no
            // event is raised in that case.
            bool stateChanged = !_eventCurrentPathPartially;
            _eventCurrentPathPartially = eventCurrentPathPartially;

            if (!newEventCurrentPath.IsValid(-1))
            {
                return;
            }

            // A marker is created only when leaving a final state. Example: final, then partial
            // creates one; partial, then partial again creates none.
            if (stateChanged)
            {
                _markerManager.CreateMarker();
            }

            bool isReactingToSetCurrentPath = false;
            bool ok = false;
            // Only the first final event after a current-path change carries the comparison
            // against the requested _newCurrentPath. ok says whether it was reached, and
            // isReactingToSetCurrentPath is the inverse of _newCurrentPathIsActive. The flag then
            // blocks the comparison on later events.
            if (!_isFinalCurrentPathChangedEventRaisedAfterChangeCurrentPath && !eventCurrentPathPartially)
            {
                if (BrowseNodeWithParent.EqualsNodePath(_eventCurrentPath, _newCurrentPath))
                {
                    isReactingToSetCurrentPath = !_newCurrentPathIsActive;
                    ok = true;
                }
                _isFinalCurrentPathChangedEventRaisedAfterChangeCurrentPath = true;
            }

            // The third argument marks the event as final, which is the inverse of partial.
            OnCurrentPathChanged(new BrowseCurrentPathEventArgs(_eventCurrentPath.NodePath, TerminalNodePlace,
                !eventCurrentPathPartially, isReactingToSetCurrentPath, ok));
        }

        /// <summary>
        /// Each source control can be excluded by its option or when hidden; the tree counts as
        /// hidden at a width of 1 or less. With setSender the given control becomes the owner of
        /// the selection, and after that, calls naming a different control are ignored. The
        /// selected object is a TreeView's SelectedNode, a visible ListView's FocusedItem, or
        /// otherwise the sender itself, such as a TreeNode. Its tag is then resolved to a wrapper.
        /// </summary>
        private void UpdateSelectedNode([CanBeNull] object sender, [CanBeNull] object selectedNodeControl,
            bool setSender, [CanBeNull] BrowseNodeWithParent onlyUpdateThisNode = null)
        {
            if (ReferenceEquals(sender, selectedNodesListView))
            {
                if (!_options.UpdateNodeInformationFromSelectedList || !selectedNodesListView.Visible)
                {
                    return;
                }
            }
            if (ReferenceEquals(sender, nodesListView))
            {
                if (!_options.UpdateNodeInformationFromNodesList || !nodesListView.Visible)
                {
                    return;
                }
            }
            if (ReferenceEquals(sender, nodesTreeView) || sender is TreeNode)
            {
                if (!_options.UpdateNodeInformationFromNodesTree || nodesTreeView.Width <= 1)
                {
                    return;
                }
            }

            if (setSender)
            {
                _lastSelectedNodeControl = selectedNodeControl;
            }

            if (_lastSelectedNodeControl is object)
            {
                if (!object.ReferenceEquals(_lastSelectedNodeControl, selectedNodeControl))
                {
                    return;
                }
            }

            object selectedObject;
            if (sender is TreeView treeView)
            {
                selectedObject = treeView.SelectedNode;
            }
            else if (sender is ListView listView)
            {
                if (!listView.Visible)
                {
                    return;
                }
                selectedObject = listView.FocusedItem;
            }
            else
            {
                selectedObject = sender;
            }
            selectedObject = BrowseNodeWithParent.GetTag(selectedObject);
            BrowseNodeWithParent nodeWithParent = selectedObject as BrowseNodeWithParent;

            // onlyUpdateThisNode limits the refresh to calls whose resolved wrapper is that exact
            // instance.
            if (onlyUpdateThisNode is object && !ReferenceEquals(onlyUpdateThisNode, nodeWithParent))
            {
                return;
            }

            // All three displays are refreshed from the same wrapper; each has its own early-exit
            // checks.
            UpdateNodeIdentification(nodeWithParent);
            UpdateNodeInformation(nodeWithParent);
            UpdateInformationNode(nodeWithParent);
        }

        [CanBeNull]
        private BrowseNodeWithParent GetNodeWithParent([CanBeNull] TreeNode treeNode)
        {
            // A null tree node stands for the top level and maps to the cache root, not to null.
            return (treeNode is null) ? _cacheRoot : (treeNode.Tag as BrowseNodeWithParent);
        }

        /// <summary>
        /// Does nothing without type descriptions. It locates the tree node under parentTreeNode
        /// when none is given, refreshes its image, and then refreshes the items for this wrapper
        /// in both list views. Only the selected-nodes list may include the node path in its
        /// tooltips.
        /// </summary>
        private void UpdateNodeImage([CanBeNull] TreeNode parentTreeNode, [CanBeNull] TreeNode treeNode,
            [CanBeNull] BrowseNodeWithParent nodeWithParent)
        {
            if (_typeDescriptions is null)
            {
                return;
            }

            if (treeNode is null)
            {
                treeNode = FindTreeNodeByNode(parentTreeNode, nodeWithParent);
            }

            if (treeNode is object)
            {
                _typeDescriptions.UpdateTreeNodeImage(treeNode, BrowseNodesFormView.Tree, nodesTreeView, _nodesTreeToolTipStyle);
            }

            _typeDescriptions.UpdateListViewItemsImage(nodesListView, nodeWithParent, false,
                _nodesListToolTipStyle, BrowseNodesFormView.List);

            _typeDescriptions.UpdateListViewItemsImage(selectedNodesListView, nodeWithParent,
                _options.ShowNodePathInToolTip, _selectedNodesListToolTipStyle, BrowseNodesFormView.Selected);
        }

        /// <summary>
        /// Delegates queued here are held until EditingEnd runs.
        /// </summary>
        private void AddUpdateChildrenDelegate([NotNull] Delegate updateChildrenDelegate)
        {
            _updateChildrenDelegatesWaitingToEndEditing.Add(updateChildrenDelegate);
        }

        /// <summary>
        /// Clears the editing flag first, then posts each queued update with BeginInvoke, so they
        /// run after this method returns. Each one re-enters UpdateChildren, which checks
        /// IsNodeEditing again, so if editing has restarted by then it queues itself once more. The
        /// list is emptied after posting.
        /// </summary>
        private void EditingEnd()
        {
            _nodeEditing = false;
            foreach (Delegate updateChildrenDelegate in _updateChildrenDelegatesWaitingToEndEditing)
            {
                // ReSharper disable once UnusedVariable
                IAsyncResult asyncResult = BeginInvoke(updateChildrenDelegate);
            }
            _updateChildrenDelegatesWaitingToEndEditing.Clear();
        }

        /// <summary>
        /// Applies the results of a background browse to parentNode and refreshes the views.
        /// updateGuid[0] and updatePhases[0] belong to branches, and updateGuid[1] to leaves. The
        /// guids and phases arrays are passed on to the node's UpdateNodes and EndUpdate calls.
        /// </summary>
        private void UpdateChildren([CanBeNull] TreeNode parentTreeNode, [CanBeNull] BrowseNodeWithParent parentNode, [CanBeNull] object node,
            [CanBeNull, ItemNotNull] Dictionary<object, BrowseNodeToUpdate> branchesToUpdate, [CanBeNull, ItemNotNull] Dictionary<object, BrowseNodeToUpdate> leavesToUpdate,
            [NotNull] Guid[] updateGuid, [NotNull] BrowseNodeUpdatePhases[] updatePhases,
            bool isExpand, bool treeNodeChanged, BrowseNodeKinds forceRefreshView, [NotNull, ItemNotNull] BrowseErrorCollection errorBranchesMessage, [NotNull, ItemNotNull] BrowseErrorCollection errorLeavesMessage, BrowseNodeKinds kindsToRemove, Guid isActiveGuid, bool refresh2017, bool? updateTreeNodeInTreeView, BrowseNodeInformationTypes informationTypesToUpdate)
        {
            // Drops updates scheduled before the control was deactivated or reactivated, since
            // isActiveGuid was captured when the update was scheduled.
            if (!_isActive || !isActiveGuid.Equals(_isActiveGuid))
            {
                return;
            }

            // ----- Handling of "inline editing"

            if (IsNodeEditing())
            {
                // The closure captures every argument unchanged, so the replayed call repeats this
                // one exactly.
                AddUpdateChildrenDelegate(new MethodInvoker(
                    () => UpdateChildren(parentTreeNode, parentNode, node, branchesToUpdate, leavesToUpdate,
                    updateGuid, updatePhases, isExpand, treeNodeChanged, forceRefreshView, errorBranchesMessage,
                    errorLeavesMessage, kindsToRemove, isActiveGuid, refresh2017, updateTreeNodeInTreeView, informationTypesToUpdate)));
                return;
            }

            if (parentNode is object)
            {
                bool dataAreAlive = parentNode is object && !parentNode.IsDead && !parentNode.IsDeleted;

                // A root update has a parent tree node that is not attached to any TreeView. Tree
                // rebuilding, image updates, expansion and auto-expand are all skipped for it.
                bool isRootUpdate = parentTreeNode is object && parentTreeNode.TreeView is null;

                bool informationChanged = false;

                // Each kind is applied only when TestUpdate accepts its guid and the parent is
                // neither dead nor deleted. The non-short-circuit & still calls TestUpdate when
                // the data are dead.
                bool updateBranches = parentNode.TestUpdate(BrowseNodeWithParent.KindIndex.Branches, updateGuid[0]) & dataAreAlive;
                bool updateLeaves = parentNode.TestUpdate(BrowseNodeWithParent.KindIndex.Leaves, updateGuid[1]) & dataAreAlive;

                if (updateLeaves)
                {
                    parentNode.UpdateNodes(_browseable, leavesToUpdate, BrowseNodeKinds.Leaf, false, null,
                        _nodePathTracker, refresh2017, updatePhases);
                    informationChanged = true;
                }
                else
                {
                    // Kinds that were not updated in this call are taken out of kindsToRemove, so
                    // RemoveKinds sees only the kinds just updated.
                    kindsToRemove &= ~BrowseNodeKinds.Leaf;
                }

                if (updateBranches)
                {
                    parentNode.UpdateNodes(_browseable, branchesToUpdate, BrowseNodeKinds.Branch, true, null,
                        _nodePathTracker, refresh2017, updatePhases);
                    informationChanged = true;
                }
                else
                {
                    kindsToRemove &= ~BrowseNodeKinds.Branch;
                }

                parentNode.RemoveKinds(kindsToRemove, refresh2017, _browseable);

                NodesChanged();

                bool treeNodesWereChanged = false;
                // Set only when the caller passed true and the parent explicitly records
                // IsTreeNodeUpdated as false; a null value does not count.
                bool updateTreeNode = updateTreeNodeInTreeView is object && updateTreeNodeInTreeView.Value && parentNode.IsTreeNodeUpdated is object && !parentNode.IsTreeNodeUpdated.Value;

                if (_typeDescriptions is object)
                {
                    UpdateCommands(parentNode);

                    // Items combine the nodes and the commands; Union drops duplicates by default
                    // equality.
                    Collection<BrowseNodeWithParent> items = new Collection<BrowseNodeWithParent>(
                        parentNode.Nodes.Union(parentNode.Commands).ToList());

                    // && binds tighter than ||. The tree is rebuilt when branches were updated,
                    // when leaves were updated and the tree shows leaves, when a forced refresh
                    // covers the tree kinds, or when a tree update is pending.
                    if ((updateBranches || updateLeaves && (_showTreeNodeKinds & BrowseNodeKinds.Leaf) != 0 ||
                        (forceRefreshView & (_showTreeNodeKinds | BrowseNodeKinds.Branch)) != 0) ||
                        updateTreeNode)
                    {
                        // When the caller passes false, or for a root update, the tree is left
                        // alone. IsTreeNodeUpdated is set to false instead, so a later call with
                        // true performs the rebuild.
                        if ((updateTreeNodeInTreeView is object && !updateTreeNodeInTreeView.Value) ||
                            isRootUpdate)
                        {
                            parentNode.IsTreeNodeUpdated = false;
                            updateTreeNode = false;
                        }
                        else
                        {
                            UpdateItems(nodesTreeView, parentTreeNode, items, BrowseNodesFormView.Tree,
                                _showTreeNodeKinds | BrowseNodeKinds.Branch, _options.ShowCommandsInTree, false,
                                false, _nodesTreeToolTipStyle);
                            treeNodesWereChanged = true;
                            parentNode.IsTreeNodeUpdated = true;
                        }
                    }

                    // Because its last clause is `_showListNodeKinds != None`, this condition
                    // holds whenever the list shows any kind.
                    if (updateBranches && (_showListNodeKinds & BrowseNodeKinds.Branch) != 0 ||
                        (updateLeaves && (_showListNodeKinds & BrowseNodeKinds.Leaf) != 0) ||
                        (treeNodeChanged && updateGuid[0].Equals(Guid.Empty) && updateGuid[1].Equals(Guid.Empty) || _showListNodeKinds != BrowseNodeKinds.None))
                    {
                        // Probably could avoid this test - when the node is not currently selected in the tree,
                        // we do not have to update the list view at the time
                        if (ReferenceEquals(GetNodeWithParent(_selectedTreeNode), parentNode))
                        {
                            // The list is forced to refresh when the tree node changed or
                            // _lastListViewThread was set; the field is consumed here.
                            bool forceUpdateList = treeNodeChanged || _lastListViewThread is object;
                            _lastListViewThread = null;

                            UpdateItems((ListView)nodesListView, parentNode, items, BrowseNodesFormView.List,
                                _showListNodeKinds, _options.ShowListWithCommands, forceUpdateList, forceUpdateList,
                                false, false, _nodesListToolTipStyle);
                        }
                    }
                }
                // The first EndUpdate records the errors and reports whether the parent ended up
                // empty; an empty parent also gets its images refreshed.
                bool isEmpty = parentNode.EndUpdate(updateGuid, updatePhases, errorBranchesMessage, errorLeavesMessage);

                // Update the images of (probably) all nodes
                if (informationTypesToUpdate.HasFlag(BrowseNodeInformationTypes.Icon) || isEmpty)
                {
                    // Images are refreshed between BeginUpdate and EndUpdate view events.
                    if (!isRootUpdate)
                    {
                        OnViewChanged(BrowseNodeViewEventArgs.BrowseNodeEvent.BeginUpdate);
                        UpdateNodeImage(null, parentTreeNode, parentNode);
                        OnViewChanged(BrowseNodeViewEventArgs.BrowseNodeEvent.EndUpdate);
                    }
                }

                if (!isRootUpdate)
                {
                    // Update the tree node
                    if (updateBranches || updateTreeNode)
                    {
                        if (parentTreeNode is object)
                        {
                            // updatePhases[0] holds the branch phase; the Done bit means branch
                            // fetching has finished.
                            bool branchesDone = ((updatePhases[0] & BrowseNodeUpdatePhases.Done) == BrowseNodeUpdatePhases.Done);

                            if (branchesDone)
                            {
                                parentNode.IsUpdating = false;
                                ResetWorkingTextInTree(parentTreeNode, parentNode);
                            }

                            // The placeholder goes when branches are done, or while the branch
                            // update is still current and real children exist with no placeholder.
                            // In that second case the removal does nothing and the branch only
                            // triggers the expand.
                            if (branchesDone ||
                                parentNode.TestUpdate(BrowseNodeWithParent.KindIndex.Branches, updateGuid[0]) &&
                                !ClearDummyNode(parentTreeNode, true) && parentTreeNode.Nodes.Count > 0)
                            {
                                ClearDummyNode(parentTreeNode);

                                if (isExpand && !parentTreeNode.IsExpanded)
                                {
                                    // The flag is raised only while Expand() runs and is then
                                    // restored to its prior value, so it affects only the
                                    // expansion triggered here.
                                    bool backup = parentNode.TreeNodeDoNotBrowseBeforeExpand;
                                    parentNode.TreeNodeDoNotBrowseBeforeExpand = true;
                                    parentTreeNode.Expand();
                                    parentNode.TreeNodeDoNotBrowseBeforeExpand = backup;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (parentTreeNode is object)
                        {
                            // The text is refreshed only when the node is not marked as working
                            // and the tree items were not just rebuilt.
                            if (!parentNode.TreeNodeWorking && !treeNodesWereChanged)
                            {
                                UpdateTreeNodeText(parentTreeNode, parentNode);
                            }
                        }
                    }
                }

                // The selected-nodes list is refreshed only when leaves or branches were actually
                // reloaded.
                if (informationChanged)
                {
                    UpdateSelectedNodesListAfterChangeNodes(parentTreeNode);
                }

                parentNode.EndUpdate(updatePhases);

                // Auto-expands the children of an expanded parent. A child whose
                // AutoExpandProcessed is null has never been seen and is expanded if its path
                // passes IsValid(_minimumLevel). For false it is expanded only when
                // ShouldAutoExpand agrees, and true skips it. The flag is set to true before
                // deciding, so the loop considers a child at most once while it stays true.
                if (!isRootUpdate && parentTreeNode is object && parentTreeNode.IsExpanded)
                {
                    foreach (TreeNode item in parentTreeNode.Nodes)
                    {
                        BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(item);

                        if (nodeWithParent.AutoExpandProcessed is object)
                        {
                            if (nodeWithParent.AutoExpandProcessed.Value)
                            {
                                continue;
                            }
                        }

                        bool firstTime = !nodeWithParent.AutoExpandProcessed.HasValue;
                        nodeWithParent.AutoExpandProcessed = true;

                        if (!item.IsExpanded)
                        {
                            BrowseNodePath nodePath = nodeWithParent.NodePath;
                            if (nodePath.IsValid(_minimumLevel))
                            {
                                if (firstTime || _nodePresentation.ShouldAutoExpand(nodePath.NodePath))
                                {
                                    item.Expand();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the command list once per node, until IsCommandsUpdated is reset. It clears the
        /// list and refills it from the global and context menu items for the tree and list
        /// node-command views, skipping separators. An item returned for both views is added once
        /// per view.
        /// </summary>
        private void UpdateCommands([NotNull] BrowseNodeWithParent parentNode)
        {
            if (parentNode.IsCommandsUpdated)
            {
                return;
            }

            BrowseNodePath nodePath = parentNode.NodePath;
            parentNode.Commands.Clear();

            foreach (BrowseNodesFormViews view in new[]
            {
                BrowseNodesFormViews.Tree | BrowseNodesFormViews.NodeCommand,
                BrowseNodesFormViews.List | BrowseNodesFormViews.NodeCommand
            })
            {
                foreach (ToolStripItem item in
                    GetGlobalAndContextMenuItems(nodePath, parentNode.IsManuallyAdded, view))
                {
                    if (item is ToolStripSeparator)
                    {
                        continue;
                    }
                    parentNode.AddCommand(item, view);
                }
            }

            parentNode.IsCommandsUpdated = true;
        }

        /// <summary>
        /// Refresh is allowed only for a tree node whose wrapper exists, is neither dead nor
        /// deleted, and whose level is at least _minimumLevel.
        /// </summary>
        private bool CanBeRefreshEnabled([CanBeNull] TreeNode treeNode)
        {
            bool canBeRefreshEnabled = true;

            if (treeNode is null)
            {
                canBeRefreshEnabled = false;
            }
            else
            {
                BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(treeNode);
                if (nodeWithParent is null || nodeWithParent.IsDead || nodeWithParent.IsDeleted || nodeWithParent.Level < _minimumLevel)
                {
                    canBeRefreshEnabled = false;
                }
            }

            return canBeRefreshEnabled;
        }

        private void UpdateRefreshButton([CanBeNull] TreeNode selectedTreeNode)
        {
            refreshToolStripButton.Enabled = CanBeRefreshEnabled(selectedTreeNode);
        }

        private void UpdateUpButton([CanBeNull] TreeNode selectedTreeNode)
        {
            // The tree counts as focused only when it is the control's ActiveControl.
            UpdateUpButton(selectedTreeNode, object.ReferenceEquals(ActiveControl, nodesTreeView));
        }

        private void UpdateUpButton([CanBeNull] TreeNode selectedTreeNode, bool treeIsFocused)
        {
            upToolStripButton.Enabled = CanBeUpEnabled(selectedTreeNode, treeIsFocused);
        }

        /// <summary>
        /// When a tree is shown and not focused, Up is always enabled. Otherwise it needs a
        /// selected node above _minimumLevel whose parent is not the cache root. Example: with
        /// _minimumLevel 0, a level-1 node whose parent is the cache root leaves Up disabled.
        /// </summary>
        private bool CanBeUpEnabled([CanBeNull] TreeNode selectedTreeNode, bool treeIsFocused)
        {
            bool showsTree = _options.ShowTreeWithBranches || _options.ShowTreeWithLeaves;
            bool canBeUpEnabled = false;
            if (showsTree && !treeIsFocused)
            {
                canBeUpEnabled = true;
            }
            else if (!(selectedTreeNode is null))
            {
                BrowseNodeWithParent nodeWithParent = (selectedTreeNode.Tag as BrowseNodeWithParent);
                if (nodeWithParent is object && nodeWithParent.Level > _minimumLevel)
                {
                    BrowseNodeWithParent parentWithParent = nodeWithParent.Parent;
                    if (parentWithParent is object && !parentWithParent.IsCacheRoot)
                    {
                        canBeUpEnabled = true;
                    }
                }
            }
            return canBeUpEnabled;
        }

        /// <summary>
        /// The buttons are enabled when the selected node has any child tree nodes, and a
        /// placeholder child counts.
        /// </summary>
        private void UpdateExpandButtons([CanBeNull] TreeNode selectedTreeNode)
        {
            bool canBeEnabled = false;
            if (selectedTreeNode is object)
            {
                canBeEnabled = (selectedTreeNode.Nodes.Count > 0);
            }

            expandAllSublevelsButton.Enabled = canBeEnabled;
            showThisLevelButton.Enabled = canBeEnabled;
            expandAllToolStripButton.Enabled = canBeEnabled;
            showThisLevelToolStripButton.Enabled = canBeEnabled;
        }

        /// <summary>
        /// Only matters when the selected-nodes list is shown. With setSender and a null sender,
        /// the four add buttons are disabled except the one that is the ActiveControl. With
        /// setSender and a sender, the sender is stored in each button's Tag. Without setSender, a
        /// call is ignored unless its sender matches addButton.Tag, so only the last recorded
        /// source control updates the buttons.
        /// </summary>
        private void UpdateAddButtons([CanBeNull] object sender, bool setSender)
        {
            if (!_options.ShowSelectedNodesList)
            {
                return;
            }

            Control containerControl = ActiveControl;

            if (setSender)
            {
                if (sender is null)
                {
                    if (!object.ReferenceEquals(containerControl, addButton))
                    {
                        addButton.Enabled = false;
                    }
                    if (!object.ReferenceEquals(containerControl, add2Button))
                    {
                        add2Button.Enabled = false;
                    }
                    if (!object.ReferenceEquals(containerControl, addSubtreeButton))
                    {
                        addSubtreeButton.Enabled = false;
                    }
                    if (!object.ReferenceEquals(containerControl, addSubtree2Button))
                    {
                        addSubtree2Button.Enabled = false;
                    }
                    return;
                }

                addButton.Tag = sender;
                add2Button.Tag = sender;
                addSubtreeButton.Tag = sender;
                addSubtree2Button.Tag = sender;
            }
            else
            {
                if (!ReferenceEquals(addButton.Tag, sender))
                {
                    return;
                }
            }

            bool isEnabled = UpdateAddButtonI(sender);

            UpdateAddSubtreeButtonI(sender, isEnabled);
        }

        /// <summary>
        /// count is -1 when nothing can be added. From the list, it becomes the number of selected
        /// items, but only if the focused item is null or has a node, and any unselectable item
        /// resets it to -1. From the tree, a selectable selected node gives 1.
        /// </summary>
        private bool UpdateAddButtonI([CanBeNull] object sender)
        {
            int count = -1;
            if (ReferenceEquals(sender, nodesListView))
            {
#pragma warning disable 168
                if (_options.ShowListWithBranches || _options.ShowListWithLeaves)
#pragma warning restore 168
                {
                    if (_options.AllowAddSelectedNodesFromNodesList)
                    {
                        BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(nodesListView.FocusedItem);
                        if (nodeWithParent is null || nodeWithParent.Node is object)
                        {
                            count = nodesListView.SelectedItems.Count;
                            if (count > 0)
                            {
                                foreach (ListViewItem item in nodesListView.SelectedItems)
                                {
                                    if (!BrowseNodeWithParent.GetSelectable(_browseable, item, _allowedSelectedKinds, _selectableFilter))
                                    {
                                        count = -1;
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
                    if (_options.AllowAddSelectedNodeFromNodesTree &&
                        BrowseNodeWithParent.GetSelectable(_browseable, nodesTreeView.SelectedNode, _allowedSelectedKinds, _selectableFilter))
                    {
                        count = 1;
                    }
                }
            }
            // Multi-select needs at least one addable item. Single-select needs exactly one, and
            // the selected list must be empty. Example: one addable item while the selected list
            // already holds one gives disabled.
            bool isEnabled = (_multiSelect) ? (count > 0) :
                ((count == 1) && (selectedNodesListView.Items.Count == 0));

            addButton.Enabled = isEnabled;
            add2Button.Enabled = isEnabled;
            return isEnabled;
        }
    }
}
