/*
 * Handles what happens when the browsing control is activated or deactivated. It applies
 * selections and filters set from outside, restores keyboard focus in the nodes list, and
 * dispatches deferred callbacks. Deactivation replaces _isActiveGuid, and Call drops any callback
 * parameters that carry an older guid, so work scheduled before a deactivation cannot act on the
 * control afterwards. Selected paths go from SetSelectedNodes through
 * SetSelectedNodesGetSelectable, which validates them, into whichever view
 * GetSelectedDestinationControl picks: the selected-nodes list, the nodes list or the tree.
 * SetPath registers a callback on the cache root and then starts browsing from the root, so the
 * path is applied only once branches are loaded and Call routes it on to SetPathWaitForCallBack.
 */
namespace BriviNex.BaseLib.Forms.Browsing
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Collections.Specialized;
    using BriviNex.BaseLib.Forms.Extensions;
    using BriviNex.BaseLib.Testing;

    #endregion

    // ReSharper disable SuggestBaseTypeForParameter
    // ReSharper disable UnusedParameter.Local
    // ReSharper disable UnusedParameter.Global

    /// <summary>
    /// A control for browsing the nodes.
    /// </summary>
    public partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer
    {
        // --------------------------------------------------------
        // Private methods
        // --------------------------------------------------------

        private void BeforeIsActiveChanged(bool newIsActive)
        {
            // Values are captured only on the way out; activation is handled after the change, in
            // AfterIsActiveChanged.
            if (newIsActive)
                return;

            // Before being deactivated, memorize current value of properties
            // (so they can be changed from outside while not active)
            _isActiveGuid = Guid.NewGuid();
            // The new guid makes every callback parameter created while active stale, because Call
            // compares it. Values are kept when RememberValuesAfterInactivated is true, or when it
            // is null and the parent form is closing with OK. With false, or with null and any
            // other result or no parent form, the captured fields keep their earlier values.
            if ((RememberValuesAfterInactivated == true) || ((RememberValuesAfterInactivated == null) && (ParentForm != null) && (ParentForm.DialogResult == DialogResult.OK)))
            {
                // Each captured value is paired with a cleared _isActiveFor flag, so the matching
                // Changed handler does nothing while that flag stays false.
                _newCurrentPath = this.CurrentPath;
                _isActiveForCurrentPath = false;
                _terminalNodePlace = this.TerminalNodePlace;

                _newSelectedNodePaths = this.SelectedNodePaths;
                _isActiveForSelectedNodePaths = false;
                _newManuallyAddedNodePaths = this.ManuallyAddedNodePaths;
                _isActiveForManuallyAddedNodePaths = false;

                _newBranchFilters = this.BranchFilters;
                _newLeafFilters = this.LeafFilters;
                _isActiveForNodeFilters = false;
            }

            // The flags are cleared on every deactivation, whether or not values were captured.
            // ManuallyAddedChanged, SelectedNodesChanged and NodeFiltersChanged therefore all
            // return early until the flags are set again.
            _isActiveForCurrentPath = false;
            _isActiveForSelectedNodePaths = false;
            _isActiveForManuallyAddedNodePaths = false;
            _isActiveForNodeFilters = false;
        }

        /// <summary>
        /// Runs after _isActive has been updated. Activation posts a form reset; deactivation can
        /// tear down all views and the cache. Both paths end by raising the IsActiveChanged
        /// notification.
        /// </summary>
        private void AfterIsActiveChanged()
        {
            if (_isActive)
            {
                // A fresh guid on activation as well, so callbacks from the inactive period are
                // ignored by Call.
                _isActiveGuid = Guid.NewGuid();
                _raiseCurrentPathEvent = false;
                _nodeEditing = false;
                // The result decides whether the cache is dropped: if the browseable source
                // changed, ClearCache is or'ed into _resetFormAfterShow for this reset only.
                var browseableChanged = BrowsaebleChanged(false);
                PresentationChanged();
                // ResetForm is posted with BeginInvoke, so it runs from the message loop after the
                // activation change has finished rather than inside it. browseableChanged is
                // captured now, but the reset line guid is generated only when the posted call
                // runs.
                BeginInvoke(new MethodInvoker(() => ResetForm(browseableChanged ? (_resetFormAfterShow | BrowseNodesResetFormOptions.ClearCache) : _resetFormAfterShow, resetLineGuid: GenerateNewLineGuid(ref _resetLineGuid))));
            }
            else
            {
                // After being deactivated, issue a hard reset, so that we don't need to work with null objects, etc.
                if ((_resetFormAfterShow & BrowseNodesResetFormOptions.ResetAfterInactive) == BrowseNodesResetFormOptions.ResetAfterInactive)
                {
                    // Hard reset: pending update delegates are discarded, as are the filter state
                    // for both kinds (index 0 for branches, 1 for leaves), the markers and all
                    // three views. A new empty branch root then replaces the cache.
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
                    _cacheRoot = new BrowseNodeWithParent
                    {
                        IsCacheRoot = true,
                        Kinds = BrowseNodeKinds.Branch,
                    };
                }
            }

            // Raised on both paths, after the reset has been posted or carried out.
            OnIsActiveChanged();
        }

        /// <summary>
        /// Applies externally set manually added paths only while
        /// _isActiveForManuallyAddedNodePaths is true. Each call takes its own line guid from
        /// _addManuallyAddedNodeLineGuids.
        /// </summary>
        private void ManuallyAddedChanged()
        {
            if (!_isActiveForManuallyAddedNodePaths)
                return;

            AddNodePaths(_newManuallyAddedNodePaths, AddNodeVariety.ManuallyAdded, null, GenerateNewLineGuid(_addManuallyAddedNodeLineGuids), -1);
        }

        /// <summary>
        /// Applies _newSelectedNodePaths with canManuallyAdded and resetSelected both left true, so
        /// the previous selection is replaced rather than extended.
        /// </summary>
        private void SelectedNodesChanged()
        {
            if (!_isActiveForSelectedNodePaths)
                return;

            SetSelectedNodes(_newSelectedNodePaths);
        }

        /// <summary>
        /// Copies the pending filters into the predefined slot for each kind flag set in kinds; a
        /// value with both Branch and Leaf updates both slots. Because they are copied, later
        /// changes to _newBranchFilters or _newLeafFilters do not reach the predefined filters.
        /// </summary>
        private void NodeFiltersChanged(BrowseNodeKinds kinds)
        {
            if (!_isActiveForNodeFilters)
                return;

            if ((kinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch)
                _predefinedFilters[0] = new Dictionary<object, object>(_newBranchFilters);
            if ((kinds & BrowseNodeKinds.Leaf) == BrowseNodeKinds.Leaf)
                _predefinedFilters[1] = new Dictionary<object, object>(_newLeafFilters);
        }

        /// <summary>
        /// Builds a fresh dictionary from the predefined filters of the kind, then passes it to
        /// GetFilters with the cache root and the matching kind, so _predefinedFilters itself is
        /// never modified. Indexing by (int)kinds lines up with NodeFiltersChanged only while
        /// Branches is 0 and Leaves is 1.
        /// </summary>
        [NotNull]
        private Dictionary<object, object> GetNodeFilters(BrowseNodeWithParent.KindIndex kinds)
        {
            var result = new Dictionary<object, object>(_predefinedFilters[(int)kinds]);
            if (kinds == BrowseNodeWithParent.KindIndex.Branches)
                BrowseNodeWithParent.GetFilters(result, _nodePresentation, _cacheRoot, BrowseNodeKinds.Branch, true);
            if (kinds == BrowseNodeWithParent.KindIndex.Leaves)
                BrowseNodeWithParent.GetFilters(result, _nodePresentation, _cacheRoot, BrowseNodeKinds.Leaf, true);
            return result;
        }

        /// <summary>
        /// Picks the view that receives selections, by priority. The selected-nodes list comes
        /// first if shown, then the nodes list if it shows any kind, then the tree if it shows any
        /// kind, otherwise None. For example, with the list and tree both shown but no selected
        /// list, the result is ListView.
        /// </summary>
        private SelectedDestinationControl GetSelectedDestinationControl()
        {
            if (_options.ShowSelectedNodesList)
                return SelectedDestinationControl.SelectedListView;
            else
            {
                if (_options.ShowListWithBranches || _options.ShowListWithLeaves)
                    return SelectedDestinationControl.ListView;
                else
                {
                    if (_options.ShowTreeWithBranches || _options.ShowTreeWithLeaves)
                        return SelectedDestinationControl.TreeView;
                    else
                        return SelectedDestinationControl.None;
                }
            }
        }

        /// <summary>
        /// Validates a set of node paths and applies them as the selection. On a single-select
        /// control, more than one path is rejected with a message and nothing changes. The allowed
        /// kinds are the control-wide allowed kinds narrowed by what the destination view shows.
        /// Only the list view needs a parent node, taken from the tree node whose children the list
        /// displays.
        /// </summary>
        private void SetSelectedNodes([NotNull] IEnumerable<IEnumerable<object>> selectedNodes, bool canManuallyAdded = true, bool resetSelected = true)
        {
            if ((!_multiSelect) && (selectedNodes.Count() > 1))
            {
                ShowMessage(null, BrowseNodesTextId.ErrValueCantBeArrayOnNonMultiSelectTextFormat, selectedNodes.Count());
                return;
            }
            
            BrowseNodeWithParent parentNodeWithParent = null;
            SelectedDestinationControl lastSelectedControl = GetSelectedDestinationControl();
            BrowseNodeKinds allowedSelectedKinds = BrowseNodeKinds.None;
            switch (lastSelectedControl)
            {
                case SelectedDestinationControl.SelectedListView:
                    allowedSelectedKinds = _allowedSelectedKinds;
                    break;
                case SelectedDestinationControl.ListView:
                    parentNodeWithParent = BrowseNodeWithParent.GetNodeWithParent(_selectedTreeNode);
                    allowedSelectedKinds = _showListNodeKinds & _allowedSelectedKinds;
                    break;
                case SelectedDestinationControl.TreeView:
                    allowedSelectedKinds = _showTreeNodeKinds & _allowedSelectedKinds;
                    break;
            }

            // With no view able to show a selection, an empty input is accepted silently and a
            // non-empty one is reported.
            if (lastSelectedControl == SelectedDestinationControl.None)
            {
                if (selectedNodes.Any())
                    ShowMessage(null, BrowseNodesTextId.ErrNoControlForSelectedNodes, null);
                return;
            }

            // A null result means a null path was met, and the whole call is abandoned before any
            // view or cache state is touched.
            var nodePaths = SetSelectedNodesGetSelectable(selectedNodes, allowedSelectedKinds, parentNodeWithParent);
            if (nodePaths == null)
                return;

            // Clear Add-lines, as from this time only set-lines can be generated.
            // Setting node paths is usually the aim of operations with multiple lines.
            if (resetSelected)
            {
                // Pending line guids are reset only when resetting; an additive call leaves
                // running add and set lines alone.
                ResetLineGuids(_addSubtreeLineGuids, BrowseNodesControlStatus.AddingSubtree);
                ResetLineGuids(_setSelectedLineGuids, BrowseNodesControlStatus.AddingSelectedNodes);
            }

            switch (lastSelectedControl)
            {
                case SelectedDestinationControl.SelectedListView:
                    if (resetSelected)
                    {
                        // Clears both the visible list and the selected marks in the cache, so the
                        // paths added below form the whole selection.
                        selectedNodesListView.Items.Clear();
                        _cacheRoot.ResetSelected();
                        _eventSelectedInSelectedListChanged = true;
                    }

                    AddNodePaths(nodePaths, AddNodeVariety.Selected, null, GenerateNewLineGuid(_setSelectedLineGuids), -1);
                    break;

                case SelectedDestinationControl.ListView:
                    if (resetSelected)
                        _eventSelectedInListChanged = true;
                    // The same parent used during validation is passed on, so each path is indexed
                    // at that parent's level.
                    SetSelectedNodesInList(nodePaths, canManuallyAdded, resetSelected, parentNodeWithParent);
                    nodesListView.EnsureVisibleFirstSelected();
                    break;

                case SelectedDestinationControl.TreeView:
                    // The tree takes a single path, and the new guid replaces any earlier
                    // set-current-path line.
                    SetSelectedNodesInTree(nodePaths, GenerateNewLineGuid(ref _setCurrentPathLineGuid, BrowseNodesControlStatus.SettingCurrentPath));
                    break;
            }
        }

        /// <summary>
        /// Filters selectedNodes down to the paths that may be selected, reporting each rejected
        /// one. It returns null only for a null path. A path that is empty or contains a null node
        /// stops the scan, and what was accepted so far is returned. When a list-view parent is
        /// given, any rejection empties the result, so selection in the list is all or nothing.
        /// </summary>
        [CanBeNull]
        private IEnumerable<IEnumerable<object>> SetSelectedNodesGetSelectable([NotNull] IEnumerable<IEnumerable<object>> selectedNodes, BrowseNodeKinds allowedSelectedKinds, [CanBeNull] BrowseNodeWithParent parentNodeWithParent)
        {
            var result = new List<IEnumerable<object>>();
            int notFoundCount = 0;

            // There can be multiple paths.
            foreach (var nodePath in selectedNodes)
            {
                if (nodePath == null)
                {
                    ShowMessage(null, BrowseNodesTextId.ErrParameterCantBeNullTextFormat, "SelectedNodePaths.NodePath");
                    return null;
                }

                int nodePathCount = 0;
                object parentNode = null;
                object node = null;

                bool nodeIsNull = false;
                // Walks the path while keeping the last two nodes; for A, B, C this ends with
                // parentNode B, node C and nodePathCount 3. A null element stops the walk and
                // marks the path invalid.
                foreach (var i in nodePath)
                {
                    if (i == null)
                    {
                        nodeIsNull = true;
                        break;
                    }
                    parentNode = node;
                    node = i;
                    ++nodePathCount;
                }

                // An empty path leaves node null and is treated like a path with a null node.
                if (node == null)
                    nodeIsNull = true;

                if (nodeIsNull)
                {
                    ShowMessage(null, BrowseNodesTextId.ErrSelectedNodePathContainsNullNodeTextFormat, null);
                    ++notFoundCount;
                    // break leaves the outer loop, so later paths are neither checked nor
                    // reported.
                    break;
                }

                // nodePathCount starts from 1, _minimumLevel from 0.
                if (nodePathCount < _minimumLevel)
                {
                    ShowMessage(null, BrowseNodesTextId.ErrAncestorNodeNotBrowsedTextFormat, BrowseNodeWithParent.ConvertToDisplayString(_browsePresentation, _nodePresentation, nodePath), _minimumLevel);
                    // Still will be selected (if found)
                }

                // A path is rejected when its node's kinds share no flag with the allowed kinds,
                // or when the selectable filter refuses the node.
                if ((BrowseNodeWithParent.RetrieveKinds(_browseable, parentNode, node) & allowedSelectedKinds) == 0 || !BrowseNodeWithParent.GetIsNodeSelectable(_browseable, parentNode, node, _selectableFilter))
                {
                    var parent = BrowseNodeWithParent.GetNodeWithParent(_selectedTreeNode);
                    ShowMessage(parent, BrowseNodesTextId.ErrSelectedNodeNotSelectableTextFormat, BrowseNodeWithParent.ConvertToDisplayString(_browsePresentation, _nodePresentation, nodePath));
                    ++notFoundCount;
                }
                else if (!((parentNodeWithParent != null) && !parentNodeWithParent.MatchNodePath(nodePath.Take(nodePathCount - 1))))
                {
                    // A path is accepted when there is no list parent, or when the parent matches
                    // the path without its last node; for A, B, C the parent is matched against A,
                    // B.
                    result.Add(nodePath);
                }
                else
                {
                    var parent = BrowseNodeWithParent.GetNodeWithParent(_selectedTreeNode);
                    ShowMessage(parent, BrowseNodesTextId.ErrNotFoundInParentNodeTextFormat, BrowseNodeWithParent.ConvertToDisplayString(_browsePresentation, _nodePresentation, nodePath));
                    ++notFoundCount;
                }
            }

            // A single report goes to the parent covering all rejections, for example 2 for two
            // rejected paths, and then nothing is selected.
            if ((parentNodeWithParent != null) && (notFoundCount > 0))
            {
                var parent = parentNodeWithParent;
                ShowMessage(parent, BrowseNodesTextId.ErrBranchNodeHasNotBeenSelectedTextFormat, notFoundCount);
                result.Clear();
            }

            return result;
        }

        /// <summary>
        /// Applies at most one path to the tree. More than one path is rejected, while no path or a
        /// null path clears the selection through SelectNode(null). A path shorter than
        /// _minimumLevel is reported and ignored.
        /// </summary>
        private void SetSelectedNodesInTree([NotNull] IEnumerable<IEnumerable<object>> selectableNodes, Guid setCurrentPathLineGuid)
        {
            if (selectableNodes.Count() > 1)
            {
                ShowMessage(null, BrowseNodesTextId.ErrValueCantBeArrayOnNonMultiSelectTextFormat, selectableNodes.Count());
                return;
            }
            
            if (!selectableNodes.Any())
            {
                SelectNode(null);
                return;
            }

            var path = selectableNodes.ElementAt(0);

            if (path == null)
            {
                SelectNode(null);
                return;
            }

            if (path.Count() < _minimumLevel)
            {
                ShowMessage(null, BrowseNodesTextId.ErrAncestorNodeNotBrowsedTextFormat, BrowseNodeWithParent.ConvertToDisplayString(_browsePresentation, _nodePresentation, path), _minimumLevel);
                return;
            }

            // Without a selected tree node, the path is browsed from the root with SetPath,
            // preferring to show the terminal node in the list and not waiting for selection. With
            // a selected node, a path it does not match is reported; a matching path changes
            // nothing here.
            var parentPath = BrowseNodeWithParent.GetNodeWithParent(nodesTreeView.SelectedNode);
            if (parentPath == null)
            {
                SetPath(selectableNodes.ElementAt(0), BrowseTerminalNodePlace.PreferList, false, null, setCurrentPathLineGuid);
                return;
            }

            if (!parentPath.MatchNodePath(path))
            {
                ShowMessage(null, BrowseNodesTextId.ErrNotChildOfNodeTextFormat, BrowseNodeWithParent.ConvertToDisplayString(_browsePresentation, _nodePresentation, path), parentPath.Format(_browsePresentation, _nodePresentation, true, BrowseNodesFormViews.None));
            }
        }

        /// <summary>
        /// Selects the list items whose node matches the path element at the list parent's level.
        /// found stays true until at least one item has been selected. Every matching item is
        /// selected, since several lines can show the same node.
        /// </summary>
        private void SetSelectedNodesInList([NotNull] IEnumerable<IEnumerable<object>> selectableNodes, bool canManuallyAdded, bool resetSelected, [CanBeNull] BrowseNodeWithParent parentNodeWithParent)
        {
            if (!selectableNodes.Any())
                return;

            if (resetSelected)
                nodesListView.SelectedItems.Clear();

            // Can be 0
            int parentOffset = ((parentNodeWithParent == null) ? 0 : parentNodeWithParent.Level);
            object parentNode = ((parentNodeWithParent == null) ? null : parentNodeWithParent.Node);

            // The foreach is to support multiple paths.
            foreach (var path in selectableNodes)
            {
                if (path == null)
                {
                    // Here a null path or a null node throws instead of producing a message.
                    throw new InvalidOperationException(GetMessage(BrowseNodesTextId.ErrSelectedNodePathsContainNullNodePathTextFormat, null));
                }

                bool found = true;
                // ElementAt(parentOffset) takes the node shown at the list's level: with a parent
                // at Level 2, path A, B, C gives C. Without a parent the offset is 0 and the first
                // element is used. A path with no element at that index makes ElementAt throw.
                var pathe = path.ElementAt(parentOffset);

                if (pathe == null)
                {
                    throw new InvalidOperationException(GetMessage(BrowseNodesTextId.ErrSelectedNodePathContainsNullNodeTextFormat, null));
                }

                // The foreach is to support multiple lines with the same node.
                foreach (ListViewItem nodesListViewItem in nodesListView.Items)
                {
                    BrowseNodeWithParent node = BrowseNodeWithParent.GetNodeWithParent(nodesListViewItem);
                    if ((node != null) && ((node.Kinds & _allowedSelectedKinds) != 0) && (node.MatchNode(pathe)))
                    {
                        nodesListViewItem.Selected = true;
                        found = false;
                    }
                }

                // Maybe the node is not loaded but we know the value of the node.
                if (found)
                {
                    // A node not in the list is added as a new child of the selected tree node.
                    // This happens only when manual adding is allowed and every kind the node has
                    // is addable there. The new item is then found by reference among the list
                    // items and selected.
                    if (canManuallyAdded && (_selectedTreeNode != null))
                    {
                        var kinds = BrowseNodeWithParent.RetrieveKinds(_browseable, parentNode, pathe);
                        if (kinds != BrowseNodeKinds.None && GetAddableKinds(_selectedTreeNode, kinds, pathe.GetType()) == kinds)
                        {
                            var addedNode = AddNewNode(_selectedTreeNode, pathe, kinds);
                            if (addedNode != null)
                            {
                                foreach (ListViewItem nodesListViewItem in nodesListView.Items)
                                {
                                    BrowseNodeWithParent node = BrowseNodeWithParent.GetNodeWithParent(nodesListViewItem);
                                    if (node == addedNode)
                                    {
                                        nodesListViewItem.Selected = true;
                                        found = false;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // Still not found: the failure is reported with both the full path and the node's
                // display name.
                if (found)
                {
                    var parent = BrowseNodeWithParent.GetNodeWithParent(_selectedTreeNode);
                    ShowMessage(parent, BrowseNodesTextId.ErrNotFoundInTreeNodeTextFormat, BrowseNodeWithParent.ConvertToDisplayString(_browsePresentation, _nodePresentation, path), BrowseNodeWithParent.GetNodeDisplayName(_browsePresentation, _nodePresentation, pathe));
                }
            }
        }

        /// <summary>
        /// Repairs list focus after the list has changed. A focused item without a node is first
        /// handed to FocusItem with false. With nothing focused, the remembered focused and top
        /// nodes are looked up by reference among the items, and the loop stops once both are
        /// resolved. The list then scrolls to the remembered top index when it is in range,
        /// otherwise to the focused item.
        /// </summary>
        private void TestFocused(bool setFocusedByFirst)
        {
            // Preselect a validate line.
            if (nodesListView.FocusedItem != null && BrowseNodeWithParent.GetNodeWithParent(nodesListView.FocusedItem) == null)
            {
                FocusItem(nodesListView.FocusedItem, false);
            }

            // Check if the focused node is set correctly.
            if (nodesListView.FocusedItem == null)
            {
                bool notHaveLastFocusedNode = _lastFocusedNode == null;
                bool notHaveLastTopNode = _lastTopNode == null;

                if (!notHaveLastFocusedNode || !notHaveLastTopNode)
                {
                    foreach (ListViewItem item in nodesListView.Items)
                    {
                        // Set the focused node.
                        if (!notHaveLastFocusedNode)
                        {
                            var node = BrowseNodeWithParent.GetNodeWithParent(item);
                            if (node == _lastFocusedNode)
                            {
                                FocusItem(item, true);
                                notHaveLastFocusedNode = true;
                            }
                        }

                        // Set the topmost node.
                        if (!notHaveLastTopNode)
                        {
                            var node = BrowseNodeWithParent.GetNodeWithParent(item);
                            if (node == _lastTopNode)
                            {
                                _lastTopIndex = item.Index;
                                notHaveLastTopNode = true;
                            }
                        }

                        if (notHaveLastFocusedNode)
                        {
                            if (notHaveLastTopNode)
                            {
                                break;
                            }
                        }
                    }

                    // Scroll to set the topmost control
                    if ((_lastTopIndex >= 0) && (_lastTopIndex < nodesListView.Items.Count))
                    {
                        SetTopIndex(nodesListView, _lastTopIndex);
                    }
                    else if (nodesListView.FocusedItem != null)
                    {
                        nodesListView.EnsureVisible(nodesListView.FocusedItem.Index);
                    }
                }

                // Fallback focus goes to the first item that carries a node, only when requested
                // and enabled in the options.
                if (setFocusedByFirst)
                {
                    if (nodesListView.FocusedItem == null && _options.AutoSetFocusedFirstNodeInListView)
                    {
                        // Set a default focused node.
                        foreach (ListViewItem item in nodesListView.Items)
                        {
                            var node = BrowseNodeWithParent.GetNodeWithParent(item);
                            if (node != null)
                            {
                                FocusItem(item, true);
                                nodesListView.EnsureVisible(item.Index);
                                break;
                            }
                        }
                    }
                }
            }

            // The remembered nodes are used once: they are cleared on every call, whether or not
            // they were found.
            _lastFocusedNode = null;
            _lastTopNode = null;
            _lastTopIndex = -1;
        }

        /// <summary>
        /// Ignored while the list is hidden. Focus is settled first, so the button updates in
        /// SelectedNodeChanged see the final focused item.
        /// </summary>
        private void NodesListViewSelectedIndexChanged([CanBeNull] object sender, bool setFocusedByFirst)
        {
            if (!nodesListView.Visible)
                return;

            TestFocused(setFocusedByFirst);
            SelectedNodeChanged(sender, false);
            UpdateSelectedNode(sender, sender, false);
        }

        /// <summary>
        /// Refreshes buttons and the current-path event after a selection change. The OK and marker
        /// buttons are always refreshed, and the remove buttons are enabled only while the selected
        /// list has a selection.
        /// </summary>
        private void SelectedNodeChanged([CanBeNull] object sender, bool setSender, bool fromSelectedLeavesListViewSelectedIndexChanged = false)
        {
            // fromSelectedLeavesListViewSelectedIndexChanged is used to prevent unnecessary interface updates (breaking the tab, etc.).
            if (!fromSelectedLeavesListViewSelectedIndexChanged)
            {
                UpdateOkButton();
            }

            if (_options.ShowSelectedNodesList)
            {
                bool isIt = (selectedNodesListView.SelectedItems.Count > 0);
                removeButton.Enabled = isIt;
                remove2Button.Enabled = isIt;
            }

            UpdateMarkerButtons();

            {
                // A sender that is a hidden or zero-width control ends the update here, skipping
                // the add, new, delete and tools buttons and the event. A null sender, or one that
                // is not a control, continues.
                var control = sender as Control;
                if (control != null)
                {
                    if ((!control.Visible) || (control.Width == 0))
                        return;
                }
            }

            if (!fromSelectedLeavesListViewSelectedIndexChanged)
            {
                UpdateAddButtons(sender, setSender);
                UpdateAddNewButton(sender, setSender);
                UpdateDeleteButton(sender, setSender);
            }

            UpdateToolsButton(sender, setSender);

            // A selection change in the selected-nodes list does not touch the current-path event
            // unless setSender is true.
            if (!setSender && sender == selectedNodesListView)
                return;

            // I cannot use events in editing - it can have an impact on the internal values if selected.
            UpdateEventCurrentPath();
        }

        /// <summary>
        /// Sets path of the nodes that will be browsed.
        /// </summary>
        /// <param name="currentPath">Path for the nodes to browse.</param>
        /// <param name="terminalNodePlace">Place where the specified node is displayed.</param>
        /// <param name="waitForSelect">When the thread isn't ready yet should it wait?</param>
        /// <param name="callBackPrms">Called after the path has been set.</param>
        /// <param name="setCurrentPathLineGuid">An explicit-reset identification</param>
        /// <param name="showWorkingMessageInListView">Whether to show a message (if gathering information will take a while).</param>
        /// <param name="useTerminalNodePlace">Whether to use the specified value of terminalNodePlace, or to ignore it.</param>
        private void SetPath([CanBeNull] IEnumerable<object> currentPath, BrowseTerminalNodePlace terminalNodePlace, bool waitForSelect, [CanBeNull] BrowseNodesCallBackParameters callBackPrms, Guid setCurrentPathLineGuid, bool showWorkingMessageInListView = false, bool useTerminalNodePlace = false)
        {
            // Picks one of four functions from the two flags; for example, waitForSelect false
            // with useTerminalNodePlace true gives SetPathWaitForPathUsePlace.
            var function = useTerminalNodePlace
                ? (waitForSelect ? BrowseNodesCallBackFunction.SetPathWaitForLeavesViewUsePlace : BrowseNodesCallBackFunction.SetPathWaitForPathUsePlace)
                : (waitForSelect ? BrowseNodesCallBackFunction.SetPathWaitForLeavesView : BrowseNodesCallBackFunction.SetPathWaitForPath);

            // The callback is registered before browsing starts, so it fires once the root's
            // branches are loaded. The path is copied into a new list, and the current activation
            // guid is stored so that Call drops the callback after a deactivation. A null path is
            // registered with -1 where a real path gets 0.
            if (currentPath != null)
                _cacheRoot.SetCallBack(BrowseNodeKinds.Branch, Call, new SetPathWaitForCallBackParameters(function, _isActiveGuid, setCurrentPathLineGuid, new List<object>(currentPath), terminalNodePlace, 0, null, callBackPrms));
            else
                _cacheRoot.SetCallBack(BrowseNodeKinds.Branch, Call, new SetPathWaitForCallBackParameters(function, _isActiveGuid, setCurrentPathLineGuid, null, terminalNodePlace, -1, null, callBackPrms));

            // Starts loading branch children from the root; the callback registered above
            // continues with the path.
            BrowseChildrenFrom(null, BrowseNodeKinds.Branch, false, false, BrowseNodeKinds.None, false, false);

            if (showWorkingMessageInListView)
            {
                // A placeholder tree node stands in as the selected node. A background thread,
                // which does not keep the process alive, receives its own Thread object, the delay
                // and the activation guid, and shows the working text after the delay.
                if (waitForSelect && _showListNodeKinds != BrowseNodeKinds.None)
                {
                    // Text displayed until a branch is loaded.
                    _selectedTreeNode = new TreeNode();

                    // Remember thread for leaves, show empty view if time elapses
                    _lastListViewThread = new Thread(ShowWorkingMessageWait) { IsBackground = true };
                    _lastListViewThread.Start(new ShowWorkingMessageWaitParameters(_lastListViewThread, _delayForDisplayingWorkingTextAfterSetCurrentPath, _isActiveGuid));
                }
            }
        }

        /// <summary>
        /// Adds a new node.
        /// </summary>
        /// <remarks>
        /// Used for manually adding nodes.
        /// </remarks>
        /// <returns>The added node or null if a node couldn't be added.</returns>
        [CanBeNull]
        private BrowseNodeWithParent AddNewNode([NotNull] TreeNode parent, [NotNull] object node, BrowseNodeKinds kinds)
        {
            // Remember the added node
            BrowseNodeWithParent parentWithNode = parent.Tag as BrowseNodeWithParent;
            // The node is added under the parent's cached node as a one-element path. A null
            // result means it could not be added, and null is returned unchanged.
            var nodeWithParent = BrowseNodeWithParent.AddNodePath(parentWithNode, new object[1] { node }, kinds, true, false);

            // Views are refreshed only when type descriptions exist; otherwise the node is cached
            // but not shown. The list is updated only if it currently shows this parent, while the
            // tree is always updated.
            if ((nodeWithParent != null) && (_typeDescriptions != null))
            {
                // Update the control so that the node can be selected
                var updatedNodeWithParent = new Collection<BrowseNodeWithParent>();
                updatedNodeWithParent.Add(nodeWithParent);

                if (_selectedTreeNode == parent)
                    UpdateItems(nodesListView, parent.Tag as BrowseNodeWithParent, updatedNodeWithParent, BrowseNodesFormViews.List, _showListNodeKinds, false, false, true, false, _options.MaxErrorMessageCountInToolTipInNodesList);
                UpdateItems(nodesTreeView, parent, updatedNodeWithParent, BrowseNodesFormViews.Tree, _showTreeNodeKinds | BrowseNodeKinds.Branch, false, true, _options.MaxErrorMessageCountInToolTipInNodesTree);
            }

            return nodeWithParent;
        }

        /// <summary>
        /// Dispatches a deferred callback by its Function. Null parameters, and parameters whose
        /// activation guid differs from the current one, are dropped. A parameter object of the
        /// wrong type for its function is ignored silently as well.
        /// </summary>
        internal void Call([CanBeNull] BrowseNodesCallBackParameters prms, bool isReCall = false)
        {
            if (prms == null)
                return;

            if (!_isActiveGuid.Equals(prms.IsActiveGuid))
                return;

            switch (prms.Function)
            {
                case BrowseNodesCallBackFunction.EndOfSetCurrentPath:
                    {
                        var endOfSetCurrentPathPrms = prms as EndOfSetCurrentPathCallBackParameters;
                        if (endOfSetCurrentPathPrms == null)
                            return;
                        // Ends the setting-current-path status, raises the current-path event,
                        // then runs the nested callback; a null nested callback is simply dropped.
                        SetStatus(BrowseNodesControlStatus.SettingCurrentPath, false, endOfSetCurrentPathPrms.CurrentPath);
                        UpdateEventCurrentPath();
                        Call(endOfSetCurrentPathPrms.CallBackPrms);
                    }
                    break;

                case BrowseNodesCallBackFunction.ReCall:
                    {
                        var reCallPrms = prms as ReCallCallBackParameters;
                        if (reCallPrms == null)
                            return;
                        // isReCall true has an effect only for the functions handled by
                        // SetPathWaitForCallBack; the other cases do not receive it.
                        Call(reCallPrms.CallBackPrms, true);
                    }
                    break;

                case BrowseNodesCallBackFunction.FocusNode:
                    FocusNodeCallBack(prms);
                    break;

                case BrowseNodesCallBackFunction.SetPathWaitForPath:
                case BrowseNodesCallBackFunction.SetPathWaitForLeavesView:
                case BrowseNodesCallBackFunction.SetPathWaitForPathUsePlace:
                case BrowseNodesCallBackFunction.SetPathWaitForLeavesViewUsePlace:
                // AddNodePath shares the set-path continuation.
                case BrowseNodesCallBackFunction.AddNodePath:
                    SetPathWaitForCallBack(prms, isReCall);
                    break;

                case BrowseNodesCallBackFunction.ResetForm:
                    {
                        var resetFormPrms = prms as ResetFormCallBackParameters;
                        if (resetFormPrms == null)
                            return;
                        ResetForm(resetFormPrms.ResetFormOptions, resetFormPrms.CallBackPoint, resetFormPrms.LineGuid);
                    }
                    break;

                case BrowseNodesCallBackFunction.AddNewNodeContinue:
                    {
                        var addNewNodePrms = prms as AddNewNodeContiueCallBackParameters;
                        if (addNewNodePrms == null)
                            return;
                        AddNewNodeContinue(addNewNodePrms.NewNode);
                    }
                    break;

                case BrowseNodesCallBackFunction.AddNodePathContinue:
                    {
                        var addNodePathPrms = prms as AddNodePathContinueCallBackParameters;
                        if (addNodePathPrms == null)
                            return;
                        AddNodePaths(addNodePathPrms.NodePaths, addNodePathPrms.Variety, addNodePathPrms.Filters, addNodePathPrms.LineGuid, addNodePathPrms.Index);
                    }
                    break;

                case BrowseNodesCallBackFunction.AddSubtree:
                    AddSubtreeCallBack(prms);
                    break;

                case BrowseNodesCallBackFunction.RemoveUnusedImages:
                    {
                        var removeUnusedImagesPrms = prms as RemoveUnusedImagesCallBackParameters;
                        // Skipped when no type descriptions are present, as there are no images to
                        // remove.
                        if ((removeUnusedImagesPrms == null) || (_typeDescriptions == null))
                            return;
                        _typeDescriptions.RemoveUnusedImages(removeUnusedImagesPrms.ImageGuidToRemove);
                    }
                    break;

                case BrowseNodesCallBackFunction.ExpandAll:
                    {
                        var expandAllPrms = prms as ExpandAllCallBackParameters;
                        if (expandAllPrms == null)
                            return;
                        ExpandAll(expandAllPrms.TreeNode, expandAllPrms.Count);
                    }
                    break;

                case BrowseNodesCallBackFunction.CollapseSublevel:
                    {
                        var collapseSublevelPrms = prms as CollapseSublevelCallBackParameters;
                        if (collapseSublevelPrms != null)
                            CollapseSublevel(collapseSublevelPrms.TreeNode);
                    }
                    break;
            }
        }
    }
}
