/*
 * Keeps the browse control's toolbar buttons, actions pane, status-bar count text and filter grids
 * in step with whichever view (node tree, node list or selected-nodes list) raised the current
 * event. Several updaters take a sender and a setSender flag. With setSender true they record the
 * sender in the control's Tag, and later calls with setSender false refresh only if that same
 * sender is still recorded. UpdateOkButton works out a per-view selection count, writes the status
 * text and sets the OK button, then asks WasSelectedNodePathsChanged whether to raise
 * SelectedNodePathsChanged. The filter methods load a cloned filter into a property grid keyed by
 * the KindIndex in the grid's Tag, and SaveFilter writes it back to the node and refreshes.
 */
#pragma warning disable 0436    // Type conflicts with imported type

using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Common.ComponentModel;
using BriviNex.BaseLib.Forms.Common.Extensions;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    internal partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl,
        IBrowseErrorsProducer, IBrowsePresentationHost, IServiceScope, IDisposable,
        IBrowseNodesControlCommunication
    {
        /// <summary>
        /// Enables both add-subtree buttons in multi-select mode only. They are enabled when
        /// addButtonEnabled is already true, or when the sender's current selection holds at least
        /// one qualifying branch. When addButtonEnabled is true the counting below is skipped
        /// entirely.
        /// </summary>
        private void UpdateAddSubtreeButtonI([CanBeNull] object sender, bool addButtonEnabled)
        {
            // Compute whether addSubtreeButton should be enabled when its false.
            int selectedCountForNotEnabled = 0;
            if (!addButtonEnabled)
            {
                // The list path applies only when the list shows branches or leaves and adding a
                // subtree from the list is allowed.
                if ((sender == this.nodesListView) && (_options.ShowListWithBranches || _options.ShowListWithLeaves))
                {
                    if (_options.AllowAddSubtreeFromNodesList)
                    {
                        var nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(this.nodesListView.FocusedItem);

                        // A focused item with no wrapper still passes. A wrapper whose Node is
                        // null blocks the count, leaving it at 0.
                        if ((nodeWithParent == null) || (nodeWithParent.Node != null))
                        {
                            if ((this.nodesListView.SelectedItems.Count > 0))
                            {
                                // Every selected item must be a branch within the list's shown
                                // kinds. For example, with three selected items where the third is
                                // a leaf, the count goes 1, 2, then -1 and the loop stops, so the
                                // buttons stay disabled.
                                foreach (object item in this.nodesListView.SelectedItems)
                                {
                                    if (((BrowseNodeWithParent.GetKinds((ListViewItem) item) & _showListNodeKinds &
                                          BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch))
                                    {
                                        selectedCountForNotEnabled++;
                                    }
                                    else
                                    {
                                        selectedCountForNotEnabled = -1;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // With nothing selected, the focused item alone decides: a branch
                                // gives a count of 1.
                                if ((BrowseNodeWithParent.GetKinds(this.nodesListView.FocusedItem) & _showListNodeKinds &
                                     BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch)
                                    selectedCountForNotEnabled++;
                            }
                        }
                    }
                }

                // The tree path counts 1 when the tree's selected node is a branch and adding from
                // the tree is allowed.
                if ((sender == this.nodesTreeView) &&
                    ((_options.ShowTreeWithBranches || _options.ShowTreeWithLeaves) &&
                     _options.AllowAddSubtreeFromNodesTree) &&
                    ((BrowseNodeWithParent.GetKinds(this.nodesTreeView.SelectedNode) &
                      (_showTreeNodeKinds | _showTreeNodeKinds) & BrowseNodeKinds.Branch) ==
                     BrowseNodeKinds.Branch))
                {
                    selectedCountForNotEnabled++;
                }
            }

            // Set the state.
            this.addSubtreeButton.Enabled = (this._multiSelect && (addButtonEnabled || (selectedCountForNotEnabled > 0)));
            this.addSubtree2Button.Enabled = (this._multiSelect && (addButtonEnabled || (selectedCountForNotEnabled > 0)));
        }

        /// <summary>
        /// Reports whether the sender's current selection can be deleted. Each candidate node must
        /// allow deletion and sit deeper than _minimumLevel. Senders other than a TreeView or a
        /// ListView yield false.
        /// </summary>
        private bool AnyNodeToDelete([CanBeNull] object sender,
            [CanBeNull] TreeNode lastClickedTreeNode)
        {
            BrowseNodeWithParent nodeWithParent = null;
            if (sender == this.selectedNodesListView)
                return false; // The selected list cannot contain the nodes to delete

            // Any TreeView is accepted, not only nodesTreeView. A node the user just clicked takes
            // precedence over the tree's SelectedNode.
            if (sender is TreeView treeView)
            {
                if (lastClickedTreeNode == null)
                {
                    if (treeView.SelectedNode != null)
                        nodeWithParent = treeView.SelectedNode.Tag as BrowseNodeWithParent;
                }
                else
                    nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(lastClickedTreeNode);

                return (nodeWithParent != null) && (nodeWithParent.CanDeleted) &&
                       (nodeWithParent.Level > _minimumLevel);
            }

            // With a selection, all selected items must qualify. A null item or a single failing
            // item makes the answer false.
            if (sender is ListView listView)
                if (listView.SelectedItems.Count > 0)
                {
                    bool selectedItemsFound = true;
                    foreach (ListViewItem listViewItem in listView.SelectedItems)
                    {
                        if (listViewItem != null)
                        {
                            nodeWithParent = listViewItem.Tag as BrowseNodeWithParent;
                            if ((nodeWithParent != null) && (nodeWithParent.CanDeleted) &&
                                (nodeWithParent.Level > _minimumLevel))
                                continue;
                        }

                        selectedItemsFound = false;
                        break;
                    }

                    return selectedItemsFound;
                }
                else
                {
                    // With no selection, the focused item decides, and a missing or unwrapped
                    // focused item gives false.
                    nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(listView.FocusedItem);
                    return (nodeWithParent != null) && (nodeWithParent.CanDeleted) &&
                           (nodeWithParent.Level > _minimumLevel);
                }

            return false;
        }

        /// <summary>
        /// With setSender true the sender is recorded as the button's owner. Otherwise the refresh
        /// happens only when the sender matches the recorded owner, so events from other views
        /// leave the button alone.
        /// </summary>
        private void UpdateDeleteButton([CanBeNull] object sender, bool setSender)
        {
            if (setSender)
                this.deleteNodeToolStripButton.Tag = sender;
            else
            {
                if (!ReferenceEquals(this.deleteNodeToolStripButton.Tag, sender))
                    return;
            }

            this.deleteNodeToolStripButton.Enabled = AnyNodeToDelete(sender, null);
        }

        /// <summary>
        /// Only records which view the search box applies to. Null senders and the selected-nodes
        /// list are never recorded, so the previous target stays in place.
        /// </summary>
        private void UpdateSearchBox([CanBeNull] object sender, bool setSender)
        {
            if (setSender)
                if ((sender != null) && (sender != this.selectedNodesListView))
                    this.searchToolStripComboBox.Tag = sender;
        }

        private void UpdateToolsButton([CanBeNull] object sender, bool setSender)
        {
            if (setSender)
                this.toolsToolStripDropDownButton.Tag = sender;
            else
            {
                if (!ReferenceEquals(this.toolsToolStripDropDownButton.Tag, sender))
                    return;
            }

            // The enabled state comes from FillDropDownItems(false).
            this.toolsToolStripDropDownButton.Enabled = FillDropDownItems(false);
        }

        /// <summary>
        /// Rebuilds the actions pane for the sender's current node, but only when something
        /// relevant changed.
        /// </summary>
        private void UpdateMenuPanel([CanBeNull] object sender, bool setSender, bool isReset = false)
        {
            // Outside a reset, a null sender is never recorded. It is also ignored while the
            // actions pane itself is the active control.
            if ((!isReset && (sender == null)) && setSender)
                return;
            if ((!isReset && (sender == null)) && ReferenceEquals(this.ActiveControl, this._menuPanel))
                return;
            if (!_options.ShowActionsPane)
                return;
            if (setSender)
                this._menuPanel.Tag = sender;
            else
            {
                if (!ReferenceEquals(this._menuPanel.Tag, sender))
                    return;
            }

            // The view flags start as ActionsPane and gain Tree, List or Selected according to
            // which of this control's views the sender is. Any other tree or list adds no flag.
            BrowseNodesFormViews menuPanelView = BrowseNodesFormViews.ActionsPane;
            object item = null;

            if (sender is TreeView treeView)
            {
                item = treeView.SelectedNode;

                if (ReferenceEquals(treeView, this.nodesTreeView))
                    menuPanelView |= BrowseNodesFormViews.Tree;
            }
            else if (sender is ListView listView)
            {
                item = listView.FocusedItem;

                if (ReferenceEquals(listView, nodesListView))
                    menuPanelView |= BrowseNodesFormViews.List;
                else if (ReferenceEquals(listView, this.selectedNodesListView))
                    menuPanelView |= BrowseNodesFormViews.Selected;
            }

            BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(item);
            // Rebuild when resetting, when no node is cached, when the view flags differ, or when
            // the node wrapper differs by reference. Because a null cache always rebuilds,
            // clearing the cache in the rebuild forces the next call to rebuild again.
            if (isReset || (_lastMenuPanelNodeWithParent == null) || (_lastMenuPanelView != menuPanelView) || (!ReferenceEquals(_lastMenuPanelNodeWithParent,nodeWithParent)))
            {
                _lastMenuPanelView = menuPanelView;
                _lastMenuPanelNodeWithParent = nodeWithParent;
                UpdateMenuPanel();
            }
        }

        /// <summary>
        /// Rebuilds the pane from the cached node and view. The previously selected item is saved
        /// first so SelectAnyItem can restore a selection afterwards.
        /// </summary>
        private void UpdateMenuPanel()
        {
            _menuPanel.SaveSelectedItem();

            _menuPanel.Clear();
            _menuPanel.Enabled = true;

            // With no cached node the menu is built for an empty path that is not manually added.
            BrowseNodePath nodePath = _lastMenuPanelNodeWithParent?.NodePath ?? BrowseNodePath.Empty;
            bool isManuallyAdded = _lastMenuPanelNodeWithParent?.IsManuallyAdded ?? false;

            ToolStripItem[] items = GetGlobalAndContextMenuItems(nodePath, isManuallyAdded, _lastMenuPanelView);

            // A wrapper without a Node is not kept, so the next UpdateMenuPanel call with a sender
            // rebuilds.
            if (_lastMenuPanelNodeWithParent?.Node == null)
                _lastMenuPanelNodeWithParent = null;

            if (items.Length > 0)
            {
                _menuPanel.Items.AddRange(items);
                // Separators are tidied and the width recalculated only after items were added. An
                // empty menu skips both.
                _menuPanel.Items.HideUndesirableSeparators();
                _menuPanel.RepairWidth();
            }

            _menuPanel.SelectAnyItem();
        }

        private void UpdateMarkerButtons()
        {
            // The back button's ButtonEnabled follows backward history, while its Enabled follows
            // whether any marker exists at all.
            backToolStripButton1.ButtonEnabled = _markerManager.AnyBackward();
            backToolStripButton1.Enabled = false;
            backToolStripButton1.Enabled = _markerManager.AnyMarker();
            forwardToolStripButton1.Enabled = _markerManager.AnyForward();
        }

        private void UpdateFormInformation()
        {
            string text = _browsePresentation.GetText(BrowseNodesTextId.FormInformationText);
            formInformationRichTextBox.UpdateText(text);
        }

        /// <summary>
        /// Drops selections that are no longer selectable, for example after the allowed kinds or
        /// the selectable filter changed. While inactive, the work is deferred by setting
        /// _doReTestSelectedNodePaths.
        /// </summary>
        private void ReTestSelectedNodePaths()
        {
            if (!_isActive)
            {
                _doReTestSelectedNodePaths = true;
                return;
            }

            switch (GetSelectedDestinationControl())
            {
                case SelectedDestinationControl.SelectedListView:
                    // Indexes are gathered first, and all failing items are then removed in one
                    // call.
                    var selectedIndexes = new System.Collections.Generic.List<int>();
                    foreach (ListViewItem item in this.selectedNodesListView.Items)
                    {
                        if ((item != null) && (!BrowseNodeWithParent.GetSelectable(this._browseable, item,
                                this._allowedSelectedKinds, this._selectableFilter)))
                            selectedIndexes.Add(item.Index);
                    }

                    RemoveSelectedByIndexes(selectedIndexes.ToArray());
                    break;
                case SelectedDestinationControl.ListView:
                    if (_multiSelect)
                    {
                        // Failing items are collected first and deselected afterwards, so the
                        // selection does not change while SelectedItems is being enumerated. In
                        // single-select mode nothing is deselected here.
                        var selectedItems = new System.Collections.Generic.List<ListViewItem>();
                        foreach (ListViewItem item in this.nodesListView.SelectedItems)
                        {
                            if (item != null)
                                if (!BrowseNodeWithParent.GetSelectable(this._browseable, item,
                                        this._allowedSelectedKinds, this._selectableFilter))
                                    selectedItems.Add(item);
                        }

                        foreach (ListViewItem item in selectedItems)
                            if (item != null)
                                item.Selected = false;
                    }

                    break;
                case SelectedDestinationControl.TreeView:
                    // The tree keeps its selection; only the OK button and the status text are
                    // recomputed.
                    UpdateOkButton(false);
                    break;
            }
        }

        /// <summary>
        /// Computes a selection count for the current destination view. The count is -1 when the
        /// selection contains something not selectable. It drives the status text, the OK button
        /// and the change event, in that order.
        /// </summary>
        private void UpdateOkButton(bool nodesListViewItemsUpdated = false)
        {
            // The number of selected items.
            int selectedCount = 0;

            switch (GetSelectedDestinationControl())
            {
                case SelectedDestinationControl.SelectedListView:
                    selectedCount = selectedNodesListView.Items.Count;
                    break;

                case SelectedDestinationControl.ListView:
                    if (!_multiSelect)
                    {
                        // In single-select mode any non-selectable item sets -1 and stops the
                        // loop. A valid single item gives 1, which is the only value that enables
                        // OK.
                        foreach (ListViewItem listViewItem in nodesListView.SelectedItems)
                        {
                            if (!BrowseNodeWithParent.GetSelectable(_browseable, listViewItem,
                                _allowedSelectedKinds, _selectableFilter))
                            {
                                selectedCount = -1;
                                break;
                            }

                            selectedCount++;
                        }
                    }
                    else
                        selectedCount = nodesListView.SelectedItems.Count;

                    break;

                case SelectedDestinationControl.TreeView:
                    // The count starts at 0, so a non-selectable tree node ends at -1 + 1 = 0 and
                    // a selectable one ends at 1.
                    if (!BrowseNodeWithParent.GetSelectable(_browseable, nodesTreeView.SelectedNode,
                        _allowedSelectedKinds, _selectableFilter))
                        selectedCount = -1;
                    selectedCount++;
                    break;

                case SelectedDestinationControl.None:
                    break;
            }

            UpdateSelectedCountToolStripStatusLabelText(selectedCount, nodesListViewItemsUpdated);

            if (_mode == BrowseNodesFormMode.NodeIdentification)
            {
                okButton.Enabled = (!string.IsNullOrEmpty(nodeIdentificationTextBox.Text));
            }
            else
            {
                // In multi-select mode the threshold is 0, or -1 when
                // EnabledOkButtonWhenNoSelected is set, so that an empty selection (count 0) still
                // enables OK. Single-select needs exactly 1.
                okButton.Enabled = _multiSelect
                    ? (selectedCount > (_options.EnabledOkButtonWhenNoSelected ? -1 : 0))
                    : (selectedCount == 1);
            }

            // Check whether the selection has changed, and fire the SelectedNodePathsChanged event if so.
            if (WasSelectedNodePathsChanged())
                OnSelectedNodePathsChanged();
        }

        /// <summary>
        /// Writes the status-bar count. Multi-select mode may also show branch and leaf totals for
        /// the whole list. Single-select uses its own format, and the count can be -1 or 0 as
        /// passed in.
        /// </summary>
        private void UpdateSelectedCountToolStripStatusLabelText(int selectedCount, bool nodesListViewItemsUpdated)
        {
            // Update selectedCountToolStripStatusLabel.Text
            if (_multiSelect)
            {
                if (_options.ShowNumberOfBranchesAndLeavesInStatusBarInMultiSelect &&
                    (_showListNodeKinds != BrowseNodeKinds.None))
                {
                    string selectedCountText;
                    // Branch and leaf totals are recounted only when the list items were updated
                    // or no cached text exists yet. Otherwise the cached strings are reused.
                    if (nodesListViewItemsUpdated || _lastNumberOfBranchesText == null || _lastNumberOfLeavesText == null)
                    {
                        int branchesCount = 0;
                        int leavesCount = 0;
                        foreach (object item in nodesListView.Items)
                        {
                            BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(item);
                            if (nodeWithParent != null)
                            {
                                // A node marked as both branch and leaf is counted in both totals.
                                if ((nodeWithParent.Kinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch)
                                    branchesCount++;
                                if ((nodeWithParent.Kinds & BrowseNodeKinds.Leaf) == BrowseNodeKinds.Leaf)
                                    leavesCount++;
                            }
                        }

                        _lastNumberOfBranchesText =
                            string.Format(CultureInfo.CurrentCulture, _countOfBranchesInListViewTextFormat, branchesCount);
                        _lastNumberOfLeavesText =
                            string.Format(CultureInfo.CurrentCulture, _countOfLeavesInListViewTextFormat, leavesCount);
                    }

                    // The enhanced format receives three arguments: branch text, leaf text and
                    // selected-count text.
                    selectedCountText = string.Format(CultureInfo.CurrentCulture, _countOfSelectedNodesTextFormat,
                        selectedCount);
                    selectedCountToolStripStatusLabel.Text = string.Format(CultureInfo.CurrentCulture,
                        _selectedCountToolStripStatusLabelEnhancedTextFormat,
                        _lastNumberOfBranchesText, _lastNumberOfLeavesText, selectedCountText);
                }
                else
                    selectedCountToolStripStatusLabel.Text = string.Format(CultureInfo.CurrentCulture,
                        _countOfSelectedNodesTextFormat, selectedCount);
            }
            else
                selectedCountToolStripStatusLabel.Text = string.Format(CultureInfo.CurrentCulture,
                    _countOfSelectedNodeTextFormat, selectedCount);
        }

        /// <summary>
        /// Decides whether SelectedNodePathsChanged should fire. It compares the current node-path
        /// count with _eventSelectedCount and updates that cache. Per-view flags force a report
        /// when the count is unchanged. While inactive it always answers false.
        /// </summary>
        private bool WasSelectedNodePathsChanged()
        {
            if ((_isActive))
            {
                switch (GetSelectedDestinationControl())
                {
                    case SelectedDestinationControl.SelectedListView:
                        int selectedNodePathCount =
                            GetNodePathCountFrom(selectedNodesListView.Items, _allowedSelectedKinds);
                        // If the count is unchanged and 0, the pending flag is cleared and no
                        // event fires. If the count is unchanged but nonzero, the flag decides.
                        // For example, 2 then 2 with the flag set gives true and clears the flag.
                        bool needUpdate = (selectedNodePathCount != _eventSelectedCount);
                        if (needUpdate)
                        {
                            _eventSelectedCount = selectedNodePathCount;
                        }
                        else if (selectedNodePathCount == 0)
                        {
                            _eventSelectedInSelectedListChanged = false;
                            return false;
                        }

                        if (_eventSelectedInSelectedListChanged)
                        {
                            needUpdate = true;
                            _eventSelectedInSelectedListChanged = false;
                        }

                        return needUpdate;

                    case SelectedDestinationControl.ListView:
                        bool notSelectable = false;

                        // In single-select mode, one non-selectable selected item counts as 0
                        // paths.
                        if (!_multiSelect && (nodesListView.SelectedItems.Count == 1))
                            notSelectable = (!BrowseNodeWithParent.GetSelectable(this._browseable,
                                nodesListView.SelectedItems[0], _allowedSelectedKinds, _selectableFilter));

                        int nodePathCount = notSelectable
                            ? 0
                            : GetNodePathCountFrom(nodesListView.SelectedItems, _allowedSelectedKinds);

                        needUpdate = (nodePathCount != _eventSelectedCount);

                        if (needUpdate)
                        {
                            _eventSelectedCount = nodePathCount;
                        }
                        else if (nodePathCount == 0)
                        {
                            _eventSelectedInListChanged = false;
                            return false;
                        }

                        if (_eventSelectedInListChanged)
                        {
                            needUpdate = true;
                            _eventSelectedInListChanged = false;
                        }

                        return needUpdate;

                    case SelectedDestinationControl.TreeView:
                        // The tree compares full path sets rather than counts.
                        return OldWasSelectedNodePathsChanged();

                    case SelectedDestinationControl.None:
                    default:
                        // With no destination view, a nonzero cached count is reset to 0 and
                        // reported once. Repeated calls then return false.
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
        /// Compares the current selected paths with the previous snapshot, then stores the current
        /// ones, so each change is reported only once.
        /// </summary>
        private bool OldWasSelectedNodePathsChanged()
        {
            BrowseNodePaths selectedNodePaths = GetSelectedNodePathInternal();
            bool result = !_previousSelectedNodePaths.EqualsWithEqualsNodePath(selectedNodePaths);
            _previousSelectedNodePaths = selectedNodePaths;
            return result;
        }

        /// <summary>
        /// Re-renders entries in the selected-nodes list after nodes changed. With a parent tree
        /// node, only entries whose ancestor chain contains that parent's wrapper, compared by
        /// reference, are refreshed. The parent itself is excluded because the walk starts at each
        /// entry's Parent. With no parent wrapper, every wrapped entry is refreshed.
        /// </summary>
        private void UpdateSelectedNodesListAfterChangeNodes([CanBeNull] TreeNode parentTreeNode)
        {
            BrowseNodeWithParent parentNodeWithParent = GetNodeWithParent(parentTreeNode);
            var items = new System.Collections.ObjectModel.Collection<BrowseNodeWithParent>();
            foreach (object item in selectedNodesListView.Items)
            {
                BrowseNodeWithParent nodeWithParent = ((ListViewItem)item).Tag as BrowseNodeWithParent;
                if (nodeWithParent != null)
                {
                    if (parentNodeWithParent != null)
                    {
                        bool isChild = false;
                        for (BrowseNodeWithParent parent = nodeWithParent.Parent; parent != null; parent = parent.Parent)
                        {
                            if (ReferenceEquals(parentNodeWithParent, parent))
                            {
                                isChild = true;
                                break;
                            }
                        }
                        if (!isChild)
                            continue;
                    }
                    items.Add(nodeWithParent);
                }
            }

            // UpdateItems is skipped when no entry matched.
            if (items.Count > 0)
            {
                UpdateItems(selectedNodesListView, null, items, BrowseNodesFormView.Selected,
                    _allowedSelectedKinds, false, false, false, true, _options.ShowNodePathInToolTip,
                    _selectedNodesListToolTipStyle);
            }
        }

        /// <summary>
        /// Reports browse errors and may be called from any thread. Reports arriving while
        /// inactive, or carrying an _isActiveGuid from a different activation, are dropped. Null or
        /// empty message collections do nothing.
        /// </summary>
        private void AddError_TS([CanBeNull] BrowseNodeWithParent nodeWithParent,
            [CanBeNull] [ItemNotNull] BrowseErrorCollection messages, bool updateNodeError, Guid isActiveGuid)
        {
            if ((!_isActive) || (!isActiveGuid.Equals(_isActiveGuid)))
                return;
            if ((messages == null) || (messages.Count <= 0))
                return;

            if (this.browseErrorsControl1.InvokeRequired)
            {
                // Invoke runs this same method synchronously on the UI thread, where the activity
                // and guid checks are repeated before the event is raised.
                this.Invoke(new AddErrorDelegate(AddError_TS), nodeWithParent, messages, updateNodeError, isActiveGuid);
            }
            else
            {
                OnBrowseErrorsEvent(new BrowseErrorsEventArgs(messages));
                if (updateNodeError)
                {
                    // Only when updateNodeError is set are the messages also attached to the node.
                    if (nodeWithParent != null)
                        nodeWithParent.AddErrorMessageForOthers(messages);
                }
            }
        }

        private void ResetExceptions()
        {
            // An event with no messages is raised to clear the error display.
            OnBrowseErrorsEvent(new BrowseErrorsEventArgs());
        }

        /// <summary>
        /// Browsing exceptions and contract violations use the error colour, presentation and
        /// semantics data errors use the warning colour, and every other level gets Color.Empty.
        /// </summary>
        public Color GetBrowseErrorBackColor(BrowseErrorLevel level)
            => level switch
            {
                BrowseErrorLevel.BrowsingException => _options.ErrorBackColor,
                BrowseErrorLevel.CodeContractViolation => _options.ErrorBackColor,
                BrowseErrorLevel.PresentationDataError => _options.WarningBackColor,
                BrowseErrorLevel.SemanticsDataError => _options.WarningBackColor,
                _ => Color.Empty
            };

        private void UpdateBranchesFilterButtons(bool forceEnabled)
        {
            // The apply, cancel and default buttons require the grid to be enabled, plus one of:
            // the always-enabled option, forceEnabled, or an unsaved change to the branch filter.
            bool enabled = (this.branchesFilterPropertyGrid.Enabled) && ((_options.BranchesFilterButtonsAlwaysEnabled | forceEnabled) || this._filterPropertyChanged[(int)BrowseNodeWithParent.KindIndex.Branches]);

            this.branchFilterApplyButton.Enabled = enabled;
            this.branchFilterCancelButton.Enabled = enabled;
            this.branchFilterDefaultButton.Enabled = enabled;
        }

        private void UpdateLeavesFilterButtons(bool forceEnabled)
        {
            bool enabled = (this.leavesFilterPropertyGrid.Enabled) && ((_options.LeavesFilterButtonsAlwaysEnabled | forceEnabled) || this._filterPropertyChanged[(int)BrowseNodeWithParent.KindIndex.Leaves]);

            this.leafFilterApplyButton.Enabled = enabled;
            this.leafFilterCancelButton.Enabled = enabled;
            this.leafFilterDefaultButton.Enabled = enabled;
        }

        /// <summary>
        /// Loads the default filter into the grid without asking to save the old one. It then
        /// triggers an immediate refresh. Because onlyApply is true, the grid's object is not
        /// stored on the node.
        /// </summary>
        private void LoadDefaultFilter([CanBeNull] PropertyGrid filterPropertyGrid, [CanBeNull] TreeNode treeNode)
        {
            UpdateFilter(filterPropertyGrid, treeNode, false, true);
            SaveFilter(filterPropertyGrid, true, false, true);
        }

        private void UpdateFilter([CanBeNull] PropertyGrid filterPropertyGrid,
            [CanBeNull] TreeNode treeNode, bool saveOldFilter, bool loadDefault = false)
        {
            // The grid's Tag must hold a KindIndex; the index selects the per-kind slots in
            // _filterTreeNode and _filterPropertyChanged. A grid whose filter kind is hidden by
            // the options is left unchanged.
            if ((filterPropertyGrid == null) || (!(filterPropertyGrid.Tag is BrowseNodeWithParent.KindIndex)))
                return;

            var index = (BrowseNodeWithParent.KindIndex) filterPropertyGrid.Tag;
            if ((index == BrowseNodeWithParent.KindIndex.Leaves) 
                    ? !_options.ShowLeavesFilter 
                    : !_options.ShowBranchesFilter)
                return;

            // Unsaved edits prompt a yes/no question. Yes stores them and applies them only if the
            // old node is expanded or has no child tree nodes. No discards them.
            if ((saveOldFilter) && (_filterPropertyChanged[(int) index]) &&
                (filterPropertyGrid.SelectedObject != null))
            {
                // A null parameter array returns the message unformatted. Right-to-left layouts
                // get right-aligned, RTL-reading message boxes.
                if (MessageBox.Show(
                    GetMessage(index == BrowseNodeWithParent.KindIndex.Branches ? BrowseNodesTextId.BranchesFilter : BrowseNodesTextId.LeavesFilter, null), Text,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1,
                    RightToLeft == RightToLeft.Yes ? MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading : 0) == DialogResult.Yes)
                    SaveFilter(filterPropertyGrid, false, true, false);
            }

            object filter = null;
            object objFilter = BrowseNodeWithParent.GetFilter(_nodePresentation, index, treeNode, loadDefault,
                _predefinedFilters);
            if (objFilter != null)
            {
                // Any filter that does not implement ICloneable aborts with an
                // InvalidOperationException tagged with an error id. The grid then edits the
                // object returned by Clone.
                if (!(objFilter is ICloneable cloneable))
                    throw new InvalidOperationException(GetMessage(BrowseNodesTextId.ErrFilterMustBeCloneable,
                            BrowseNodeWithParent.Format(_browseNodesTexts, _nodePresentation, treeNode, false,
                                BrowseNodesFormView.None)))
                        .SetErrorId("BriviNex.{C62094F0}");

                filter = cloneable.Clone();
            }

            // The tree node is remembered for SaveFilter, and the change flag is cleared. A null
            // filter leaves the grid empty.
            _filterTreeNode[(int) index] = treeNode;
            _filterPropertyChanged[(int) index] = false;
            filterPropertyGrid.SelectedObject = filter;
        }

        /// <summary>
        /// Writes the grid's filter back to the tree node recorded by UpdateFilter. This happens
        /// only when both the grid object and that node's wrapper exist.
        /// </summary>
        private void SaveFilter([CanBeNull] PropertyGrid filterPropertyGrid, bool applyNow,
            bool applyIfTreeNodeIsExpanded = false, bool onlyApply = false)
        {
            if ((filterPropertyGrid == null) || (!(filterPropertyGrid.Tag is BrowseNodeWithParent.KindIndex)))
                return;

            var index = (BrowseNodeWithParent.KindIndex) filterPropertyGrid.Tag;
            TreeNode treeNode = _filterTreeNode[(int) index];
            BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(treeNode);

            if (filterPropertyGrid.SelectedObject != null)
                if (nodeWithParent != null)
                {
                    // With onlyApply set, the stored filter and the change flag are left as they
                    // are and only the refresh decision below runs.
                    if (!onlyApply)
                    {
                        _filterPropertyChanged[(int) index] = false;
                        nodeWithParent.SetFilter(filterPropertyGrid.SelectedObject, index);
                    }

                    // Refresh when applyNow is set, or when applyIfTreeNodeIsExpanded is set and
                    // the node is expanded or has no child tree nodes. Otherwise ResetIsUpdated is
                    // called for this kind.
                    if (applyNow || ((applyIfTreeNodeIsExpanded) && (treeNode != null) && ((treeNode.IsExpanded) || (treeNode.Nodes.Count <= 0))))
                    {
                        RefreshTreeOrListOInvisibleNode(treeNode, treeNode?.Parent,
                            BrowseNodeInformationTypes.ColumnTexts |
                            BrowseNodeInformationTypes.NodeInformation | BrowseNodeInformationTypes.NodeIdentification |
                            BrowseNodeInformationTypes.FormInformation | BrowseNodeInformationTypes.NodeErrors |
                            BrowseNodeInformationTypes.Kinds | BrowseNodeInformationTypes.HasChildren |
                            BrowseNodeInformationTypes.Children | BrowseNodeInformationTypes.IsSelectable |
                            BrowseNodeInformationTypes.NodeCommands | BrowseNodeInformationTypes.ActionsPane |
                            BrowseNodeInformationTypes.ToolsMenu | BrowseNodeInformationTypes.ErrorsPane |
                            BrowseNodeInformationTypes.DoNotPreserveExpanding, true, false, false);
                    }
                    else
                        nodeWithParent.ResetIsUpdated(index);
                }
        }

        [JetBrains.Annotations.LocalizationRequired(true)]
        [NotNull]
        private string GetMessage(BrowseNodesTextId index, [CanBeNull] [ItemCanBeNull] params object[] parameters)
        {
            // Resolves the text through this control's presentation object.
            return GetMessage(_browsePresentation, index, parameters);
        }

        [JetBrains.Annotations.LocalizationRequired(true)]
        [NotNull]
        internal static string GetMessage([CanBeNull] IBrowsePresentation browsePresentation, BrowseNodesTextId index,
            [LocalizationRequired(false)] [CanBeNull] [ItemCanBeNull] params object[] parameters)
        {
            // The lookup order is the presentation's text, then the resource string, then the enum
            // name.
            string fallback = index.ToString();

            string result = null;

            if (browsePresentation != null)
                result = browsePresentation.GetText(index);

            if (result == null)
                result = GetStringFromResource(index) ?? fallback;

            // Only a null array skips formatting. A call that passes no extra arguments supplies
            // an empty array, so the text is still passed to string.Format, which throws
            // FormatException if the text contains placeholders.
            if (parameters == null)
                return result;

            return string.Format(CultureInfo.CurrentCulture, result, parameters);
        }
    }
}
