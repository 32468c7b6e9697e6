/*
 * Sets the current path, deletes nodes from the tree and list views, finds nodes by path, gathers
 * node paths from view items, reacts to activation changes and applies selected nodes to whichever
 * control shows the selection. Path lookups go through the cache of BrowseNodeWithParent objects
 * rooted at _cacheRoot, and the cache entry is then mapped to a TreeNode under the given parent.
 * On deactivation, live values may be copied into the pending _new* fields and every _isActiveFor*
 * flag is cleared. The *Changed methods apply pending values only while their flag is set.
 * SetSelectedNodes validates incoming paths with SetSelectedNodesGetSelectable before sending them
 * to the destination control.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Threading;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    internal partial class BrowseNodesControl
    {
        /// <summary>
        /// Does nothing unless _isActiveForCurrentPath is set. The end-of-path callback parameters
        /// carry the current _isActiveGuid and setCurrentPathLineGuid along with the caller's
        /// parameters, so they reach the completion of this SetPath call.
        /// </summary>
        private void SetNewCurrentPath(bool waitForSelect, [CanBeNull] BrowseNodesCallBackParameters callBackParameters, [NotNull] BrowseNodeUpdatePhases[] updatePhases, Guid setCurrentPathLineGuid)
        {
            if (!_isActiveForCurrentPath)
                return;

            // A path shorter than _minimumLevel only produces a message; the method does not
            // return, so navigation still goes ahead.
            if (_newCurrentPath.Count() < _minimumLevel)
                ShowMessage(null, BrowseNodesTextId.ErrCurrentPathIsShorterThanMinimumLevelTextFormat, BrowseNodeWithParent.ConvertToDisplayString(_browseNodesTexts, _nodePresentation, _newCurrentPath, true), _minimumLevel);

            // The marker and the SettingCurrentPath status are set before SetPath starts
            // navigating to _newCurrentPath.
            _markerManager.CreateMarker();
            SetStatus(BrowseNodesControlStatus.SettingCurrentPath, true, _newCurrentPath);
            SetPath(_newCurrentPath, true, true, _terminalNodePlace, waitForSelect, new EndOfSetCurrentPathCallBackParameters(_newCurrentPath, callBackParameters, _isActiveGuid, setCurrentPathLineGuid), updatePhases, setCurrentPathLineGuid);
        }

        /// <summary>
        /// Tries the sources in a fixed order: the selected-nodes list, then an explicit context
        /// tree node, then the selected node of a tree view, then the selected items of a list
        /// view. Only the first source that applies is used.
        /// </summary>
        private void DeleteNode([CanBeNull] object control, [CanBeNull] TreeNode contextTreeNode)
        {
            if (ReferenceEquals(control, selectedNodesListView))
            {
                RemoveSelectedNodes(selectedNodesListView);
            }
            else if (contextTreeNode != null)
            {
                DeleteNodeInTree(contextTreeNode);
            }
            else if (control is TreeView treeView)
            {
                if (treeView.SelectedNode != null)
                    DeleteNodeInTree(treeView.SelectedNode);
            }
            else if (control is ListView listView)
            {
                // With no selected items the focused item is used instead; that may be null, and
                // DeleteNodeInListView skips null entries.
                var selectedListViewItems = listView.SelectedItems.Count > 0 ? listView.SelectedItems.Cast<ListViewItem>() : (new[] { listView.FocusedItem });
                DeleteNodeInListView(selectedListViewItems);
            }

            // The sender's Tag may hold another control, and focus moves to it after the delete; a
            // sender with no such Tag leaves focus unchanged.
            var searchTextBox = control as Control;
            if (searchTextBox != null)
                searchTextBox = searchTextBox.Tag as Control;

            if (searchTextBox != null)
                ActiveControl = searchTextBox;
        }

        /// <summary>
        /// The parent is read before reselection because the deleted node is not removed here; only
        /// its parent's children are browsed again afterwards.
        /// </summary>
        private void UpdateAfterDeleteNode([NotNull] TreeView tv, [NotNull] TreeNode deletedNode, BrowseNodeKinds kinds)
        {
            var parent = deletedNode.Parent;
            if (ReferenceEquals(deletedNode, tv.SelectedNode))
            {   // Need to re-select a node
                // If the deleted node was selected, selection moves to the next visible node, else
                // the previous one, else the parent. For a root node with no visible neighbours
                // this passes null.
                var newSelectedNode = tv.SelectedNode.NextVisibleNode ?? tv.SelectedNode.PrevVisibleNode ?? parent;
                SelectNode(tv, newSelectedNode);
            }
            // The children are browsed again for the deleted node's kinds only, so the now-deleted
            // entry can drop out of the view.
            BrowseChildrenFrom(parent, kinds, false, false, kinds);
        }

        /// <summary>
        /// Deletion only marks the cache entry with IsDeleted, and only when CanDeleted allows it.
        /// The view is updated only if the tree node is still attached to a TreeView.
        /// </summary>
        private void DeleteNodeInTree([CanBeNull] TreeNode treeNode)
        {
            if (treeNode == null)
                return;
            if (!(treeNode.Tag is BrowseNodeWithParent browseNodeWithParent))
                return;

            if (browseNodeWithParent.CanDeleted)
            {
                browseNodeWithParent.IsDeleted = true;
                if (treeNode.TreeView != null)
                    UpdateAfterDeleteNode(treeNode.TreeView, treeNode, browseNodeWithParent.Kinds);
            }
        }

        /// <summary>
        /// The kinds of every deleted item are ORed together, so one branch plus one leaf gives
        /// Branch|Leaf. The children of _selectedTreeNode are then browsed once for all of them;
        /// nothing is browsed if no item could be deleted.
        /// </summary>
        private void DeleteNodeInListView([NotNull] IEnumerable<ListViewItem> itemsToDelete)
        {
            BrowseNodeKinds deletedNodeKinds = BrowseNodeKinds.None;
            foreach (var listViewItem in itemsToDelete)
            {
                if (listViewItem == null)
                    continue;

                if (!(listViewItem.Tag is BrowseNodeWithParent browseNodeWithParent))
                    continue;

                if (browseNodeWithParent.CanDeleted)
                {
                    browseNodeWithParent.IsDeleted = true;
                    deletedNodeKinds |= browseNodeWithParent.Kinds;
                }
            }
            if (deletedNodeKinds != BrowseNodeKinds.None)
                BrowseChildrenFrom(_selectedTreeNode, deletedNodeKinds, false, false, deletedNodeKinds);
        }

        /// <summary>
        /// Returns null instead of an invalid path, so callers must check before using the result.
        /// </summary>
        [CanBeNull]
        private static IEnumerable<object> ConvertTreeNodeToValidNodePath([NotNull] TreeNode treeNode)
        {
            BrowseNodePath nodePath = BrowseNodeWithParent.GetNodePath(treeNode);
            return nodePath.IsValid() ? nodePath.NodePath : null;
        }

        /// <summary>
        /// Searches only the direct children of parent, or the root nodes of nodesTreeView when
        /// parent is null. It matches by reference identity of the attached cache entry, not by
        /// equality, and does not search deeper levels.
        /// </summary>
        [CanBeNull]
        private TreeNode FindTreeNodeByNode([CanBeNull] TreeNode parent, [CanBeNull] BrowseNodeWithParent findNode)
        {
            if (findNode == null)
                return null;

            TreeNode treeNode = ((parent?.Nodes) ?? (nodesTreeView.Nodes)).Cast<TreeNode>().FirstOrDefault(curTreeNode =>
            {
                return ReferenceEquals(BrowseNodeWithParent.GetNodeWithParent(curTreeNode), findNode);
            });

            return treeNode;
        }

        /// <summary>
        /// Same one-level, reference-identity search as the tree version, over every item in the
        /// list view.
        /// </summary>
        [CanBeNull]
        private static ListViewItem FindListViewItemByNode([NotNull] ListView listView, [NotNull] BrowseNodeWithParent findNode)
        {
            ListViewItem listViewItem = listView.Items.Cast<ListViewItem>().FirstOrDefault(item =>
            {
                return ReferenceEquals(findNode, BrowseNodeWithParent.GetNodeWithParent(item));
            });

            return listViewItem;
        }

        /// <summary>
        /// Walks the path one level at a time, and each found tree node becomes the parent for the
        /// next level. Every node except the last must be a Branch, while the last may be of any
        /// kind; for [A, B, C], A and B are searched as branches and C is unrestricted. The result
        /// is null if any level is missing.
        /// </summary>
        [CanBeNull]
        private TreeNode FindTreeNodeByNodePath([NotNull, ItemCanBeNull] object[] nodePath, bool testMinimumLevel)
        {
            int pathLength = nodePath.Length;

            if (testMinimumLevel && pathLength < _minimumLevel)
                return null;

            TreeNode treeNode = null;

            int nodeIndex = 0;
            foreach (object node in nodePath)
            {
                nodeIndex++;
                // nodeIndex is incremented before the comparison, so it counts from 1 and equals
                // pathLength only at the last node.
                BrowseNodeKinds? nodeKinds = nodeIndex == pathLength ? null : (BrowseNodeKinds?)BrowseNodeKinds.Branch;

                treeNode = FindTreeNodeByNode(treeNode, node, nodeKinds, true, false, true);

                if (treeNode == null)
                    break;

                // A tree node with no TreeView is the detached TreeNodeWithProperties that
                // FindTreeNodeByNode creates when the cache entry has no real tree node. It counts
                // as not found.
                if (treeNode.TreeView == null)
                {   // This happens with the smartphone emulator - the treenode cannot be selected because it is not valid
                    treeNode = null;
                    break;
                }
            }
            return treeNode;
        }

        /// <summary>
        /// Resolves a path against the cache alone, starting at _cacheRoot, with the same kinds
        /// filter at every level (unlike FindTreeNodeByNodePath). An empty path returns null
        /// because the loop never assigns a result.
        /// </summary>
        [CanBeNull]
        private BrowseNodeWithParent FindNodeWithParentByNodePath([NotNull, ItemNotNull] object[] nodePath, bool testMinimumLevel, BrowseNodeKinds? kinds, bool mustBeCanViewed, bool mustBeHasSelected, bool useMatchNode, [CanBeNull] object exceptReferenceNode = null)
        {
            if (testMinimumLevel && nodePath.Length < _minimumLevel)
                return null;

            BrowseNodeWithParent parentNodeWithParent = null;
            for (int nodeIndex = 0; nodeIndex < nodePath.Length; nodeIndex++)
            {
                // parentNodeWithParent is null only on the first pass, since a failed lookup
                // returns at once; this makes the first node a child of the cache root.
                if (parentNodeWithParent == null)
                    parentNodeWithParent = _cacheRoot;

                object node = nodePath[nodeIndex];
                parentNodeWithParent = FindNodeWithParentByNode(parentNodeWithParent, node, kinds, mustBeCanViewed, mustBeHasSelected, useMatchNode, exceptReferenceNode);
                if (parentNodeWithParent == null)
                    return null; // The node with parent was not found in cache
            }
            return parentNodeWithParent;
        }

        /// <summary>
        /// Scans the direct children of the parent in the cache. It skips entries with no node,
        /// dead or deleted entries, entries that are not viewable when mustBeCanViewed is set,
        /// entries that fail the kinds filter, and the entry whose node is exceptReferenceNode.
        /// </summary>
        [CanBeNull]
        private BrowseNodeWithParent FindNodeWithParentByNode([CanBeNull] BrowseNodeWithParent parentNodeWithParent, [CanBeNull] object node, BrowseNodeKinds? kinds, bool mustBeCanViewed, bool mustBeHasSelected, bool useMatchNode, [CanBeNull] object exceptReferenceNode = null)
        {
            if (node == null)
                return null;

            if (parentNodeWithParent == null)
                return null;
            BrowseNodeWithParent resultNodeWithParent = null, leafNodeWithParent = null;
            foreach (BrowseNodeWithParent curNodeWithParent in parentNodeWithParent.Nodes)
            {
                if (curNodeWithParent.Node == null)
                    continue;
                if (curNodeWithParent.IsDead || curNodeWithParent.IsDeleted)
                    continue;
                if (mustBeCanViewed)
                {
                    if (!curNodeWithParent.CanViewed)
                        continue;
                }
                // A kinds value of None accepts only children whose Kinds is the default (zero)
                // value. Any other value needs at least one shared flag, so a filter of Branch
                // accepts a child of Branch|Leaf.
                if (kinds != null)
                {
                    if (NoneKinds(kinds) && curNodeWithParent.Kinds != default)
                        continue;
                    if (AnyKinds(kinds) && ((curNodeWithParent.Kinds & kinds.Value) == 0))
                        continue;
                }
                if (exceptReferenceNode != null && ReferenceEquals(exceptReferenceNode, curNodeWithParent.Node))
                    continue;

                // With useMatchNode the browseable decides the match, given the parent's node;
                // otherwise plain Equals is used.
                bool isMatch = useMatchNode
                    ? _browseable.MatchNode(parentNodeWithParent.Node, node, curNodeWithParent.Node)
                    : Equals(node, curNodeWithParent.Node);
                if (isMatch)
                {
                    // A matching branch ends the search at once, while a matching leaf is only
                    // remembered, and a later leaf replaces it. With children "leaf X" then
                    // "branch X", the branch is returned; with only leaves, the last matching leaf
                    // is returned.
                    if ((curNodeWithParent.Kinds & BrowseNodeKinds.Branch) != 0)
                    {
                        resultNodeWithParent = curNodeWithParent;
                        break;
                    }
                    if ((curNodeWithParent.Kinds & BrowseNodeKinds.Leaf) != 0)
                        leafNodeWithParent = curNodeWithParent;
                }
            }
            if (resultNodeWithParent == null)
                resultNodeWithParent = leafNodeWithParent;

            return resultNodeWithParent;

            static bool NoneKinds(BrowseNodeKinds? kinds) => kinds == BrowseNodeKinds.None;
            static bool AnyKinds(BrowseNodeKinds? kinds) => kinds is not BrowseNodeKinds.None;
        }

        /// <summary>
        /// Finds the cache entry first and then its tree node under parent. When the tree has no
        /// node for that entry, a new detached TreeNodeWithProperties tagged with the entry is
        /// returned instead of null.
        /// </summary>
        [CanBeNull]
        private TreeNode FindTreeNodeByNode([CanBeNull] TreeNode parent, [CanBeNull] object node, BrowseNodeKinds? kinds, bool mustBeCanViewed, bool mustBeHasSelected, bool useMatchNode)
        {
            if (node == null)
                return null;

            BrowseNodeWithParent nodeWithParent = FindNodeWithParentByNode(GetNodeWithParent(parent), node, kinds, mustBeCanViewed, mustBeHasSelected, useMatchNode);
            if (nodeWithParent == null)
                return null;
            TreeNode treeNode = FindTreeNodeByNode(parent, nodeWithParent);
            if (treeNode == null)
            {   // Cannot be null unless the tree contains invalid or dead nodes
                treeNode = new TreeNodeWithProperties {Tag = nodeWithParent};
            }
            return treeNode;
        }

        /// <summary>
        /// Both outputs start empty and stay empty for a null, untagged or temporary tree node, or
        /// for one whose Node is null. Each kind flag in kinds asks the browseable separately, so
        /// Branch|Leaf fills both outputs.
        /// </summary>
        private void GetAddableTypes([CanBeNull] TreeNode treeNode, BrowseNodeKinds kinds, bool onlyUserAddable, [NotNull] out IEnumerable<Type> addableBranchTypes, [NotNull] out IEnumerable<Type> addableLeafTypes)
        {
            addableBranchTypes = Array.Empty<Type>();
            addableLeafTypes = Array.Empty<Type>();

            if (treeNode == null)
                return;

            if (!(treeNode.Tag is BrowseNodeWithParent browseNodeWithParent))
                return;
            if (browseNodeWithParent.IsTemporary)
                return;

            object node = browseNodeWithParent.Node;
            if (node != null)
            {
                if ((kinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch)
                    addableBranchTypes = _browseable.GetAddableBranchTypes(node, onlyUserAddable);

                if ((kinds & BrowseNodeKinds.Leaf) == BrowseNodeKinds.Leaf)
                    addableLeafTypes = _browseable.GetAddableLeafTypes(node, onlyUserAddable);
            }
        }

        /// <summary>
        /// Uses this control's allowed selected kinds and selectable filter.
        /// </summary>
        private bool GetSelectable([CanBeNull] object obj)
        {
            return BrowseNodeWithParent.GetSelectable(_browseable, obj, _allowedSelectedKinds, _selectableFilter);
        }

        /// <summary>
        /// Each element is cast to ListViewItem by the foreach, so any other element type throws
        /// InvalidCastException. An item is included when its kinds share at least one flag with
        /// kinds.
        /// </summary>
        [NotNull]
        private static BrowseNodePaths GetNodePathsFrom([NotNull] IEnumerable items, BrowseNodeKinds kinds)
        {
            List<BrowseNodePath> nodePaths = new List<BrowseNodePath>();
            foreach (ListViewItem item in items)
            {
                if((BrowseNodeWithParent.GetKinds(item) & kinds) != 0)
                    nodePaths.Add(BrowseNodeWithParent.GetNodePath(item));
            }
            return new BrowseNodePaths(nodePaths);
        }

        /// <summary>
        /// Uses the same filter as the matching GetNodePathsFrom overload, so the count equals the
        /// number of paths that overload would return.
        /// </summary>
        private static int GetNodePathCountFrom([NotNull] IEnumerable items, BrowseNodeKinds kinds)
        {
            int count = 0;
            foreach (ListViewItem item in items)
            {
                if ((BrowseNodeWithParent.GetKinds(item) & kinds) != 0)
                    count++;
            }
            return count;
        }

        /// <summary>
        /// A null collection yields an empty BrowseNodePaths rather than null.
        /// </summary>
        [NotNull]
        private static BrowseNodePaths GetNodePathsFrom([CanBeNull, ItemNotNull] ListView.SelectedListViewItemCollection items, BrowseNodeKinds kinds)
        {
            List<BrowseNodePath> nodePaths = new List<BrowseNodePath>();
            if (items != null)
            {
                foreach (ListViewItem item in items)
                {
                    if ((BrowseNodeWithParent.GetKinds(item) & kinds) != 0)
                        nodePaths.Add(BrowseNodeWithParent.GetNodePath(item));
                }
            }
            return new BrowseNodePaths(nodePaths);
        }

        private static int GetNodePathCountFrom([CanBeNull, ItemNotNull] ListView.SelectedListViewItemCollection items, BrowseNodeKinds kinds)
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

        /// <summary>
        /// Returns zero or one path, depending on whether the node's kinds share a flag with kinds.
        /// </summary>
        [NotNull]
        private static BrowseNodePaths GetNodePathsFrom([CanBeNull] TreeNode treeNode, BrowseNodeKinds kinds)
        {
            List<BrowseNodePath> nodePaths = new List<BrowseNodePath>();
            if ((BrowseNodeWithParent.GetKinds(treeNode) & kinds) != 0)
                nodePaths.Add(BrowseNodeWithParent.GetNodePath(treeNode));
            return new BrowseNodePaths(nodePaths);
        }

        /// <summary>
        /// Acts only on deactivation. A fresh _isActiveGuid makes values tagged with the old guid
        /// differ from any later ones.
        /// </summary>
        private void BeforeIsActiveChanged(bool newIsActive)
        {
            if (!newIsActive)
            {
                // Generate a new ID
                _isActiveGuid = Guid.NewGuid();
                // Are we saving current value?
                if (RememberValuesAfterInactivated == true || (RememberValuesAfterInactivated is null && ParentForm is { DialogResult: DialogResult.OK }))
                {
                    // Live values are copied into the pending fields only when
                    // RememberValuesAfterInactivated is true, or when it is null and the parent
                    // form closed with DialogResult.OK.
                    _newCurrentPath = CurrentPath;
                    _isActiveForCurrentPath = false;
                    _terminalNodePlace = TerminalNodePlace;
                    _newSelectedNodePaths = GetSelectedNodePathInternal();
                    _isActiveForSelectedNodePaths = false;
                    _newManuallyAddedNodePaths = ManuallyAddedNodePaths;
                    _isActiveForManuallyAddedNodePaths = false;
                    _newBranchFilters = BranchFilters;
                    _newLeafFilters = LeafFilters;
                    _isActiveForNodeFilters = false;
                }
                // The flags are cleared whether or not values were saved, so the *Changed methods
                // ignore pending values from here on.
                _isActiveForCurrentPath = false;
                _isActiveForSelectedNodePaths = false;
                _isActiveForManuallyAddedNodePaths = false;
                _isActiveForNodeFilters = false;
            }
        }

        /// <summary>
        /// Activation and deactivation take different paths, but OnIsActiveChanged is raised at the
        /// end in both cases.
        /// </summary>
        private void AfterIsActiveChanged()
        {
            if (_isActive)
            {
                // The activation process is complete, set a new ID.
                _isActiveGuid = Guid.NewGuid();
                // Prevent CurrentPath value changed same as it be last setted too
                _raiseCurrentPathEvent = false;
                // Could be during connecting proccess and DuplexChannelFactory has not any time to raise
                // on close event. In this case _nodeEditing will be stay true since the proccess started.
                _nodeEditing = false;
                // NodeIdentification mode forces single selection even if multi-select was on.
                if (_mode == BrowseNodesFormMode.NodeIdentification && _multiSelect)
                {
                    MultiSelect = false;
                }
                // Initialize browseable
                bool browseableChanged = BrowseableChanged(false);
                // Reinitialize dependent properties
                PresentationChanged();
                // Navigate
                if (IsHandleCreated)
                    BeginInvoke(new MethodInvoker(() =>
                    {
                        // Runs later on the UI thread through BeginInvoke. If the browseable
                        // changed, ClearCache is ORed into the reset options. If no handle exists
                        // yet, no reset is scheduled.
                        ResetForm(browseableChanged ? _resetFormAfterShow | BrowseNodesResetFormOptions.ClearCache : _resetFormAfterShow, 0, GenerateNewLineGuid(ref _resetLineGuid, BrowseNodesControlStatus.None));
                    }));

            }
            else
            {
                // The whole teardown below runs only when ResetAfterInactive is part of
                // _resetFormAfterShow.
                if ((_resetFormAfterShow & BrowseNodesResetFormOptions.ResetAfterInactive) == BrowseNodesResetFormOptions.ResetAfterInactive)
                {
                    // Clear any pending delegates
                    _updateChildrenDelegatesWaitingToEndEditing.Clear();
                    // End editing
                    _nodeEditing = false;
                    // Prevent path changed
                    _filterPropertyChanged[(int)BrowseNodeWithParent.KindIndex.Branches] = false;
                    _filterPropertyChanged[(int)BrowseNodeWithParent.KindIndex.Leaves] = false;
                    // Clear these too
                    _filterTreeNode[(int)BrowseNodeWithParent.KindIndex.Branches] = null;
                    _filterTreeNode[(int)BrowseNodeWithParent.KindIndex.Leaves] = null;
                    // Clear node position marker
                    _markerManager.Reset();
                    // Clear node tracking
                    _nodePathTracker.Reset();
                    // Clear these
                    nodesTreeView.Nodes.Clear();
                    // Cleared along with the tree, whose nodes have just been removed.
                    _selectedTreeNode = null;
                    nodesListView.Clear();
                    if (_options.ShowSearchBox)
                    {
                        searchToolStripComboBox.Text = null;
                    }
                    // Clear only nodes, leave the column definitions
                    selectedNodesListView.Clear();
                    // Kill the item cache
                    _cacheRoot.RemoveAll(_browseable);
                    // The old cache is emptied through the browseable and replaced by a fresh
                    // Branch root, so later cache lookups start from nothing.
                    _cacheRoot = new BrowseNodeWithParent { IsCacheRoot = true, Kinds = BrowseNodeKinds.Branch };
                }
            }
            // Raise event after: the client may call functions like ClearAllSelected, they require figured out properties above
            OnIsActiveChanged();
        }

        /// <summary>
        /// Applies the pending manually added paths only while the flag is set, with a new line
        /// guid and no timeout.
        /// </summary>
        private void ManuallyAddedChanged()
        {
            if (!_isActiveForManuallyAddedNodePaths)
                return;

            AddNodePaths(_newManuallyAddedNodePaths, true, true, AddNodeVariety.ManuallyAdded, null, GenerateNewLineGuid(_addManuallyAddedNodeLineGuids), System.Threading.Timeout.Infinite);
        }

        /// <summary>
        /// Applies the pending selected paths only while the flag is set.
        /// </summary>
        private void SelectedNodesChanged()
        {
            if (!_isActiveForSelectedNodePaths)
                return;

            SetSelectedNodes((_newSelectedNodePaths).ToExternal());
        }

        /// <summary>
        /// Copies the pending filter dictionaries into the predefined ones for each requested kind
        /// flag. The copy means later changes to _newBranchFilters or _newLeafFilters do not alter
        /// _predefinedFilters.
        /// </summary>
        private void NodeFiltersChanged(BrowseNodeKinds kinds)
        {
            if (!_isActiveForNodeFilters)
                return;

            if ((kinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch)
                _predefinedFilters[(int)BrowseNodeWithParent.KindIndex.Branches] = new Dictionary<object, object>(_newBranchFilters);
            if ((kinds & BrowseNodeKinds.Leaf) == BrowseNodeKinds.Leaf)
                _predefinedFilters[(int)BrowseNodeWithParent.KindIndex.Leaves] = new Dictionary<object, object>(_newLeafFilters);
        }

        /// <summary>
        /// Starts from a copy of the predefined filters for the index and adds the filters
        /// collected from the cache for that kind. An index other than Branches or Leaves returns
        /// only the copy.
        /// </summary>
        [NotNull, ElementsNotNull]
        private Dictionary<object, object> GetNodeFilters(BrowseNodeWithParent.KindIndex kinds)
        {
            var result = new Dictionary<object, object>(_predefinedFilters[(int)kinds]);
            switch (kinds)
            {
                case BrowseNodeWithParent.KindIndex.Branches:
                    BrowseNodeWithParent.GetFilters(result, _nodePresentation, _cacheRoot, BrowseNodeKinds.Branch, true);
                    break;
                case BrowseNodeWithParent.KindIndex.Leaves:
                    BrowseNodeWithParent.GetFilters(result, _nodePresentation, _cacheRoot, BrowseNodeKinds.Leaf, true);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Which control receives selected nodes.
        /// </summary>
        private enum SelectedDestinationControl
        {
            None,
            SelectedListView,
            ListView,
            TreeView
        }

        /// <summary>
        /// Checked in priority order: a control showing both the selected-nodes list and a tree
        /// gets SelectedListView.
        /// </summary>
        private SelectedDestinationControl GetSelectedDestinationControl()
        {
            if (_options.ShowSelectedNodesList)
                return SelectedDestinationControl.SelectedListView;
            else if (_options.ShowListWithBranches || _options.ShowListWithLeaves)
                return SelectedDestinationControl.ListView;
            else if (_options.ShowTreeWithBranches || _options.ShowTreeWithLeaves)
                return SelectedDestinationControl.TreeView;
            else
                return SelectedDestinationControl.None;
        }

        /// <summary>
        /// Rejects more than one path when multi-select is off. It then chooses the destination and
        /// the allowed kinds, validates the paths, and dispatches them to that destination.
        /// </summary>
        private void SetSelectedNodes([NotNull] IEnumerable<IEnumerable<object>> selectedNodesWithNull, bool canManuallyAdded = true, bool resetSelected = true)
        {
            if(!_multiSelect && selectedNodesWithNull.Count() > 1)
            {
                ShowMessage(null, BrowseNodesTextId.ErrSelectedNodesIsMuch, selectedNodesWithNull.Count());
                return;
            }

            BrowseNodeWithParent nodeWithParent = null;
            SelectedDestinationControl selectedDestinationControl = GetSelectedDestinationControl();
            BrowseNodeKinds kinds = BrowseNodeKinds.None;
            switch(selectedDestinationControl)
            {
                case SelectedDestinationControl.SelectedListView:
                    kinds = _allowedSelectedKinds;
                    break;
                case SelectedDestinationControl.ListView:
                    // For the list view, paths must lie under the node currently selected in the
                    // tree; this entry is passed on to validation.
                    nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(_selectedTreeNode);
                    // The kinds are the intersection of shown and allowed kinds: a list showing
                    // Leaf with allowed Branch|Leaf gives Leaf.
                    kinds = (_showListNodeKinds & _allowedSelectedKinds);
                    break;
                case SelectedDestinationControl.TreeView:
                    kinds = (_showTreeNodeKinds & _allowedSelectedKinds);
                    break;
                case SelectedDestinationControl.None:
                    // Do nothing
                    break;
            }
            // With no destination control, a message appears only if paths were supplied; an empty
            // input returns silently.
            if (selectedDestinationControl == SelectedDestinationControl.None)
            {
                if (selectedNodesWithNull.Any())
                    ShowMessage(null, BrowseNodesTextId.ErrNoControlForSelectedNodes, null);
                return;
            }

            BrowseNodePaths selectablePaths = SetSelectedNodesGetSelectable(selectedNodesWithNull, kinds, nodeWithParent);
            // Null means a null path was found in the input, and nothing is changed.
            if (selectablePaths is null)
                return;

            if (resetSelected)
            {
                ResetLineGuids(_addSubtreeLineGuids, BrowseNodesControlStatus.AddingSubtree);
                ResetLineGuids(_setSelectedLineGuids, BrowseNodesControlStatus.AddingSelectedNodes);
            }
            switch(selectedDestinationControl)
            {
                case SelectedDestinationControl.SelectedListView:
                    if (resetSelected)
                    {
                        // The list items and the cache's selected flags are cleared before the
                        // validated paths are added back.
                        selectedNodesListView.Items.Clear();
                        // This should not be necessary
                        _cacheRoot.ResetSelected(true);
                        _eventSelectedInSelectedListChanged = true;
                    }
                    AddNodePaths(selectablePaths.ToExternal(), true, true, AddNodeVariety.Selected, null, GenerateNewLineGuid(_setSelectedLineGuids), System.Threading.Timeout.Infinite);
                    break;
                case SelectedDestinationControl.ListView:
                    if (resetSelected)
                        _eventSelectedInListChanged = true;

                    SetSelectedNodesInListByMatchNode(selectablePaths, canManuallyAdded, resetSelected, nodeWithParent);

                    nodesListView.EnsureVisibleFirstSelected();
                    break;
                case SelectedDestinationControl.TreeView:
                    SetSelectedNodesInTree(selectablePaths, GenerateNewLineGuid(ref _setCurrentPathLineGuid, BrowseNodesControlStatus.SettingCurrentPath));
                    break;
            }
        }

        /// <summary>
        /// For each path it records the last node and the one before it, so [A, B, C] gives
        /// prevNode B, lastNode C and length 3, while [A] gives prevNode null. A null path aborts
        /// the whole call with null.
        /// </summary>
        [CanBeNull]
        private BrowseNodePaths SetSelectedNodesGetSelectable([NotNull] IEnumerable<IEnumerable<object>> selectedNodesWithNull, BrowseNodeKinds allowedSelectedKinds, [CanBeNull] BrowseNodeWithParent parentNodeWithParent)
        {
            List<BrowseNodePath> reminderNodePaths = new List<BrowseNodePath>();
            int errorCount = 0;
            foreach (IEnumerable<object> nodePathWithNull in selectedNodesWithNull)
            {
                if (nodePathWithNull == null)
                {
                    ShowMessage(null, BrowseNodesTextId.ArgumentNullExceptionTextFormat, "SelectedNodePaths.NodePath");
                    return null;
                }
                int checkedNodePathLength = 0;

                object prevNode = null, lastNode = null;
                bool isInvalidNodePath = false;
                foreach (object nodeWithNull in nodePathWithNull)
                {
                    if (nodeWithNull == null)
                    {
                        isInvalidNodePath = true;
                        break;
                    }
                    prevNode = lastNode;
                    lastNode = nodeWithNull;
                    checkedNodePathLength++;
                }
                // An empty path leaves lastNode null and is treated like a path containing a null
                // node.
                if(lastNode == null)
                    isInvalidNodePath = true;
                if (isInvalidNodePath)
                {
                    ShowMessage(null, BrowseNodesTextId.ErrSelectedNodePathContainsNullNodeTextFormat, null);
                    errorCount++;
                    // This stops the scan: later paths are not checked, and paths accepted so far
                    // are kept.
                    break;
                }

                BrowseNodePath nodePath = new BrowseNodePath(nodePathWithNull.ToList());
                // A path shorter than _minimumLevel only shows a message and is still accepted.
                if (checkedNodePathLength < _minimumLevel)
                {
                    ShowMessage(null, BrowseNodesTextId.ErrSelectedNodePathIsShorterThanMinimumLevelTextFormat, BrowseNodeWithParent.ConvertToDisplayString(_browseNodesTexts, _nodePresentation, nodePath, true), _minimumLevel);
                }
                // The path is rejected when its kinds share no flag with the allowed kinds, or
                // when selectability compares equal to false.
                if (((BrowseNodeWithParent.RetrieveKinds(_browseable, prevNode, lastNode, BrowseNodeKinds.None) & allowedSelectedKinds) == 0) ||
                    (BrowseNodeWithParent.GetIsNodeSelectable(_browseable, prevNode, lastNode, _selectableFilter) == false))
                {
                    ShowMessage(BrowseNodeWithParent.GetNodeWithParent(_selectedTreeNode), BrowseNodesTextId.ErrSetSelectedNodeNoSelectableTextFormat, BrowseNodeWithParent.ConvertToDisplayString(_browseNodesTexts, _nodePresentation, nodePath, true));
                    errorCount++;
                    continue;
                }

                // The path without its last node must match the parent's path: for [A, B, C], [A,
                // B] is checked.
                if ((parentNodeWithParent is not null) && (!parentNodeWithParent.MatchNodePath(_browseable, nodePath.Take(checkedNodePathLength - 1))))
                {
                    ShowMessage(BrowseNodeWithParent.GetNodeWithParent(_selectedTreeNode), BrowseNodesTextId.ErrSetSelectedNodeNoMatchParentTextFormat, BrowseNodeWithParent.ConvertToDisplayString(_browseNodesTexts, _nodePresentation, nodePath, true));
                    errorCount++;
                    continue;
                }

                reminderNodePaths.Add(nodePath);
                continue;
            }
            // When a parent is given, any error discards every accepted path and shows one summary
            // message; without a parent the valid paths are kept.
            if ((parentNodeWithParent is not null) && (errorCount > 0))
            {
                ShowMessage(parentNodeWithParent, BrowseNodesTextId.ErrSetSelectedNodeAnyErrorTextFormat, errorCount);
                reminderNodePaths.Clear();
            }
            return new BrowseNodePaths(reminderNodePaths);
        }
    }
}
