/*
 * Drives the browse control's context menus, its tools and layout drop-downs, drags started from
 * the tree, panel resizing and hooking of the parent form. When a context menu opens, the node
 * under it is found from the menu's source control and the last mouse-click fields.
 * UpdateNodeContextMenuStrip then shows, hides and tags the built-in items and strips every item
 * after nodeToolStripSeparator, and items from the presentations are appended after that
 * separator. NodesChanged rewrites every stored node path through _nodePathTracker and then resets
 * the tracker. The size handlers shrink the bottom panels so the middle panel keeps its minimum
 * height.
 */
namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    using JetBrains.Annotations;

    using Microsoft.Extensions.DependencyInjection;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Forms.Browsing.Extensions;
    using BriviNex.BaseLib.Forms.Common.Extensions;
    using BriviNex.BaseLib.Forms.Extensions;
    using BriviNex.BaseLib.Reflection;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Text.Extensions;

    #endregion

    /// <summary>
    /// A control for browsing and selecting a node.
    /// </summary>
    internal partial class BrowseNodesControl : UserControl,
        IBrowseErrorPresentation,
        IBrowseNodesControl,
        IBrowseErrorsProducer,
        IBrowsePresentationHost,
        IServiceScope,
        IDisposable,
        IBrowseNodesControlCommunication
    {
        /// <summary>
        /// The parent is the tree node stored in the item's Tag when the menu was opened over a
        /// tree node, otherwise the currently selected tree node. The type is null when the combo
        /// box selection is not a BrowseTypeDescriptionWithKind.
        /// </summary>
        private void addNewNodeToolStripMenuItem_Click(
            [NotNull] object sender, [NotNull] EventArgs e)
        {
            // contexts: tree, list
            AddNewNode(addNewNodeToolStripMenuItem.Tag as TreeNode ?? nodesTreeView.SelectedNode,
                addNewNodeTypeToolStripComboBox.SelectedItem as BrowseTypeDescriptionWithKind, null);
        }

        /// <summary>
        /// Tag holds the tree node the menu was opened on; it is null for menus opened over other
        /// controls, and RefreshClick then receives null.
        /// </summary>
        private void refreshToolStripMenuItem_Click(
            [NotNull] object sender, [NotNull] EventArgs e)
        {
            // contexts: tree, list, actions
            RefreshClick((sender as ToolStripMenuItem)?.Tag as TreeNode);
        }

        /// <summary>
        /// As with refresh, Tag is the clicked tree node or null, and the toolbar button is passed
        /// along with it.
        /// </summary>
        private void upToolStripMenuItem_Click(
            [NotNull] object sender, [NotNull] EventArgs e)
        {
            // contexts: tree, list
            UpClick(upToolStripButton, upToolStripMenuItem.Tag as TreeNode);
        }

        /// <summary>
        /// Always passes null, so the refresh never targets a context-menu node.
        /// </summary>
        private void refresh2ToolStripMenuItem_Click(
            [NotNull] object sender, [NotNull] EventArgs e)
        {
            // contexts: actions
            RefreshClick(null);
        }

        #region NodesChanged

        /// <summary>
        /// When the tracker recorded nothing, it returns at once and every stored path keeps its
        /// current instance.
        /// </summary>
        private void NodesChanged()
        {
            // Track Node Paths -- if node kind or whatever changed, then rename the node path elements
            if (!_nodePathTracker.Any())
                return;
            // The marker manager reads the same tracker state, so it must run before Reset at the
            // end.
            _markerManager.Update(_nodePathTracker);
            // Tools
            BrowseNodePath updatedToolsNodePath = _nodePathTracker.UpdateNodePath(_toolsNodePath);
            if (updatedToolsNodePath != null)
                _toolsNodePath = updatedToolsNodePath;
            // PreviousSelectedNodePaths
            List<BrowseNodePath> updatedPreviousSelectedNodePaths = null;
            // Copy-on-write: the list is built only when the first path changes, so
            // _previousSelectedNodePaths keeps its instance when nothing changed. For example,
            // with three paths where only index 1 changed, the list copies all three, index 1 is
            // replaced, and a new BrowseNodePaths wraps the list.
            int nodePathCount = _previousSelectedNodePaths.Length;
            for (int index = 0; index < nodePathCount; index++)
            {
                BrowseNodePath updatedNodePath = _nodePathTracker.UpdateNodePath(_previousSelectedNodePaths.NodePaths[index]);
                if (updatedNodePath != null)
                {
                    if (updatedPreviousSelectedNodePaths == null)
                        updatedPreviousSelectedNodePaths = _previousSelectedNodePaths.NodePaths.ToList();
                    updatedPreviousSelectedNodePaths[index] = updatedNodePath;
                }
            }
            if (updatedPreviousSelectedNodePaths != null)
                _previousSelectedNodePaths = new BrowseNodePaths(updatedPreviousSelectedNodePaths);

            BrowseNodePath updatedEventCurrentPath = _nodePathTracker.UpdateNodePath(_eventCurrentPath);
            if (updatedEventCurrentPath != null)
                _eventCurrentPath = updatedEventCurrentPath;

            // Only the information path is null-checked here; the other paths are passed to the
            // tracker as they are.
            if (_informationNodePath != null)
            {
                BrowseNodePath updatedInformationNodePath = _nodePathTracker.UpdateNodePath(_informationNodePath);
                if (updatedInformationNodePath != null)
                    _informationNodePath = updatedInformationNodePath;
            }
            // Reset runs last because every UpdateNodePath call above works from the changes the
            // tracker has recorded, so the next batch starts empty.
            _nodePathTracker.Reset();
        }
        #endregion

        #region Object Invariant

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion

        private void BrowseNodesControl_Load([NotNull] object sender, [NotNull] EventArgs e)
        {
            HookParentForm();
        }

        /// <summary>
        /// This is called from both Load and VisibleChanged because ParentForm can still be null at
        /// Load. The flag prevents subscribing the handlers twice, and it is set only once a parent
        /// form exists, so a call made before the control is parented is retried later.
        /// </summary>
        private void HookParentForm()
        {
            if (_parentFormHooked)
                return;

            Form parentForm = ParentForm;
            if (parentForm == null)
                return;

            if (HookFormClosing)
                parentForm.FormClosing += BrowseNodesForm_FormClosing;

            if (StartAfterShowAndStopAfterClosing)
            {
                parentForm.FormClosed += ParentForm_FormClosed;
                parentForm.VisibleChanged += ParentForm_VisibleChanged;
            }

            _parentFormHooked = true;
        }

        /// <summary>
        /// Resizing happens only while active and only when the width really changed; the width is
        /// stored afterwards so that height-only changes are ignored.
        /// </summary>
        private void middlePanel_SizeChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (IsActive && _oldMiddlePanelWidth != middlePanel.Width)
            {
                SetSizeMiddleSubPanels(treePanel.Width > 0, listPanel.Visible, treePanelSplitter.Visible, listSplitter.Visible);
                _oldMiddlePanelWidth = middlePanel.Width;
            }
        }

        private void treePanel_SizeChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
        }

        private void listPanel_SizeChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
        }

        private void selectedRightPanel_SizeChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
        }

        /// <summary>
        /// Sums the heights of visible children docked Top or Bottom, both among this control's own
        /// children and among panelsPanel's children; Fill, Left and Right children add nothing.
        /// For example, visible top children of 25 and 30 plus a bottom child of 100 give 155.
        /// </summary>
        private int CalculateTopAndBottomHeight()
        {
            int height = 0;
            foreach (Control control in Controls)
            {
                if (control.Visible)
                {
                    DockStyle dock = control.Dock;
                    if (dock == DockStyle.Top || dock == DockStyle.Bottom)
                        height += control.Height;
                }
            }
            foreach (Control control in panelsPanel.Controls)
            {
                if (control.Visible)
                {
                    DockStyle dock = control.Dock;
                    if (dock == DockStyle.Top || dock == DockStyle.Bottom)
                        height += control.Height;
                }
            }
            return height;
        }

        /// <summary>
        /// newBottomHeight is the spare height left after the docked strips and the middle panel's
        /// minimum; a negative value means the panels overflow by that amount.
        /// </summary>
        private void BrowseNodesControl_SizeChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (IsActive && _oldBrowseNodesControlHeight != Height)
            {
                _oldBrowseNodesControlHeight = Height;
                if (selectedBottomPanel.Visible)
                {
                    int othersHeight = CalculateTopAndBottomHeight();
                    int newBottomHeight = Height - othersHeight - middlePanel.MinimumSize.Height;
                    if (newBottomHeight < 0)
                    {
                        // The selected-nodes bottom panel absorbs the overflow, but never below
                        // its minimum. For example, with Height 400, others 250 and middle minimum
                        // 200, the overflow is -50; a panel of 120 becomes 70, or 80 if its
                        // minimum is 80.
                        int selectedBottomHeight = selectedBottomPanel.Height + newBottomHeight;
                        if (selectedBottomHeight < selectedBottomPanel.MinimumSize.Height)
                            selectedBottomHeight = selectedBottomPanel.MinimumSize.Height;
                        selectedBottomPanel.Height = selectedBottomHeight;
                        if (_selectedBottomSplitterVisible)
                            selectedBottomSplitter.SplitPosition = selectedBottomHeight;    // Reposition vertical splitter
                    }
                }

                if (nodePanel.Visible)
                {
                    // This is recomputed because the selected bottom panel's height may have just
                    // changed the docked total.
                    int othersHeight = CalculateTopAndBottomHeight();
                    int newBottomHeight = Height - othersHeight - middlePanel.MinimumSize.Height;
                    // The node panel is also adjusted when it is already below its minimum. For
                    // example, at 30 with a minimum of 60 and spare height 10, it computes 40 and
                    // is clamped to 60.
                    if (newBottomHeight < 0 || nodePanel.Height < nodePanel.MinimumSize.Height)
                    {
                        int nodeHeight = nodePanel.Height + newBottomHeight;
                        if (nodeHeight < nodePanel.MinimumSize.Height)
                            nodeHeight = nodePanel.MinimumSize.Height;
                        nodePanel.Height = nodeHeight;
                        if (_nodeSplitterVisible)
                            nodeSplitter.SplitPosition = nodeHeight;    // Reposition vertical splitter
                    }
                }
            }
            // The sizing grip is refreshed on every size change, whether or not the control is
            // active.
            RefreshStatusSizingGrip();

            // A pending persistence kept in _unsuccessfulUserSettingsPersistence is applied on the
            // first size change while active, then cleared so it is applied only once.
            if (IsActive && _unsuccessfulUserSettingsPersistence != null)
            {
                SetUserSettingsPersistence(_unsuccessfulUserSettingsPersistence);
                _unsuccessfulUserSettingsPersistence = null;
            }
        }

        /// <summary>
        /// Uses the node recorded by MouseDown rather than SelectedNode, so the double-click acts
        /// on the node under the pointer, which may be null for empty space.
        /// </summary>
        private void nodesTreeView_DoubleClick([NotNull] object sender, [NotNull] EventArgs e)
        {
            //context: tree
            TreeNode treeNode = _lastMouseClickTreeNode;
            if (treeNode != null)
            {
                BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(treeNode);
                // When the node handles the double-click itself, no selectable-node event is
                // raised.
                if (nodeWithParent != null && nodeWithParent.OnDoubleClick(this))
                    return;

                // The event is raised only for nodes allowed by _allowedSelectedKinds and
                // _selectableFilter that also have a valid path.
                if (BrowseNodeWithParent.GetSelectable(_browseable, treeNode, _allowedSelectedKinds, _selectableFilter))
                {
                    BrowseNodePath nodePath = BrowseNodeWithParent.GetNodePath(treeNode);
                    if (nodePath.IsValid())
                    {
                        OnDoubleClickOnSelectableNodeInTree(new BrowseNodePathEventArgs(nodePath.NodePath));
                    }
                }
            }
        }


        private void nodesTreeView_MouseDown([NotNull] object sender, [NotNull] MouseEventArgs e)
        {
            // GetNodeAt gives null for a point below the last node, so a click on empty space
            // clears the recorded node.
            _lastMouseClickTreeNode = nodesTreeView.GetNodeAt(e.X, e.Y);
        }

        private void nodesTreeView_ItemDrag([NotNull] object sender, [NotNull] ItemDragEventArgs e)
        {
            // Only drags with the left button start a drag-and-drop.
            if ((e.Button & MouseButtons.Left) == 0)
                return;

            DoDragDrop(e.Item != null ? new[] {e.Item} : null, BrowseNodesFormView.Tree);
        }

        /// <summary>
        /// Converts each dragged item to its node path. The whole drag is abandoned if any single
        /// item has no valid path; no partial drag is started.
        /// </summary>
        private void DoDragDrop([CanBeNull] IEnumerable<object> objects, BrowseNodesFormView view)
        {
            var blocks = new List<IEnumerable<object>>();
            if (objects == null)
                return;
            foreach (object item in objects)
            {
                BrowseNodePath blockNodePath = BrowseNodeWithParent.GetNodeWithParent(item)?.NodePath ?? BrowseNodePath.Empty;
                if (!blockNodePath.IsValid())
                    return;
                blocks.Add(blockNodePath.NodePath);
            }

            if (blocks.Count == 0)
                return;
            IDataObject messageDataObject;
            // If the presentation returns true with a null data object, the drag is cancelled. In
            // every other case the out value is used below, whether it is null or not.
            if (_nodePresentation.GetDataObject(blocks, view.ToBrowseNodesFormViews(), out messageDataObject))
                if (messageDataObject == null)
                    return;

            // If we have received object, or if text format not set, we build text ourselves ...
            bool setTextFormat;
            // Plain text is added when no data object was supplied, or when the supplied one
            // carries no Text format, so an existing Text entry is never overwritten.
            if (messageDataObject == null)
            {
                messageDataObject = new DataObject();
                setTextFormat = true;
            }
            else
                setTextFormat = !messageDataObject.GetDataPresent(DataFormats.Text);
            if (setTextFormat)
            {
                StringBuilder stringBuilder = new StringBuilder();
                bool first = true;
                // Display names are joined with _dragAndDropTextFormatNodeSeparatorText; two nodes
                // give name, separator, name, with no separator before the first.
                foreach (var block in blocks)
                {
                    if (!first)
                        stringBuilder.AppendWithCheck(_dragAndDropTextFormatNodeSeparatorText);
                    first = false;

                    stringBuilder.AppendWithCheck(BrowseNodeWithParent.GetNodeDisplayName(_browseNodesTexts, _nodePresentation, block, view, (BrowseNodeWithParent)null));
                }
                messageDataObject.SetData(DataFormats.Text, stringBuilder.ToStringWithCheck());
            }
            // Calls Control.DoDragDrop and offers only the Copy effect.
            DoDragDrop(messageDataObject, DragDropEffects.Copy);
        }

        /// <summary>
        /// A valid focused list item takes precedence over the selected tree node; when not active,
        /// the empty path is returned.
        /// </summary>
        [NotNull]
        private BrowseNodePath GetCurrentPathIfIsActive(bool isActiveForCurrentPath)
        {
            //context: list, tree
            if (isActiveForCurrentPath)
            {
                ListViewItem listViewItem = GetValidFocusedListViewItem();
                if (listViewItem != null)
                    return BrowseNodeWithParent.GetNodePath(listViewItem);
                return BrowseNodeWithParent.GetNodePath(GetValidSelectedTreeNode());      // Panel context, e.g. Selected Nodes may not have;
            }
            return BrowseNodePath.Empty;
        }

        /// <summary>
        /// When not active, this returns _newCurrentPath instead of reading the controls.
        /// </summary>
        [NotNull]
        private IEnumerable<object> GetCurrentPath(bool isActiveForCurrentPath)
        {
            if (isActiveForCurrentPath)
            {
                IEnumerable<object> result = GetCurrentPathIfIsActive(true).NodePath;
                return result;
            }
            return _newCurrentPath;
        }

        /// <summary>
        /// The selected-nodes list counts only when the focused item is the one last clicked. The
        /// nodes list counts only when the click flag is true and the last clicked item is the
        /// focused one; a null or false flag gives null at once. The tree uses the last clicked
        /// node, which may be null.
        /// </summary>
        [CanBeNull]
        private BrowseNodeWithParent GetContextNodeWithParent([NotNull] ContextMenuStrip contextMenuStrip)
        {
            if ((contextMenuStrip.SourceControl == selectedNodesListView) && (_lastMouseClickSelectedListNode == selectedNodesListView.FocusedItem))
            {
                //context: selected
                return BrowseNodeWithParent.GetNodeWithParent(selectedNodesListView.FocusedItem);
            }
            if (contextMenuStrip.SourceControl == nodesListView)
            {
                if (_rightClickOnSelectedItemOrClickOnIconOrTextOfLastMouseClickListNode.HasValue && _rightClickOnSelectedItemOrClickOnIconOrTextOfLastMouseClickListNode.Value)
                {
                    if (_lastMouseClickListNode == nodesListView.FocusedItem)
                    {
                        //context: list
                        return BrowseNodeWithParent.GetNodeWithParent(nodesListView.FocusedItem);
                    }
                }
                else
                {
                    return null;
                }
            }
            if (contextMenuStrip.SourceControl == nodesTreeView)
            {
                //context: tree
                return BrowseNodeWithParent.GetNodeWithParent(_lastMouseClickTreeNode);
            }
            return null;
        }

        private void nodeContextMenuStrip_ItemClicked([NotNull] object sender, [NotNull] ToolStripItemClickedEventArgs e)
        {

        }

        private void nodeContextMenuStrip_Opening([NotNull] object sender, [NotNull] System.ComponentModel.CancelEventArgs e)
        {
            //contexts: tree, list, selected

            // How do we determine the kind of node under the mouse?
            BrowseNodeWithParent nodeWithParent = GetContextNodeWithParent(nodeContextMenuStrip);
            // With no node, the empty path makes GetGlobalAndContextMenuItems return only the
            // global tool items.
            BrowseNodePath nodePath = nodeWithParent?.NodePath ?? BrowseNodePath.Empty;
            bool isManuallyAdded = false;
            if (nodeWithParent != null)
            {
                // The error item is shown and enabled only for error nodes, and its Tag carries
                // the node to whichever handler opens the errors.
                viewNodeErrorsToolStripMenuItem.Visible = nodeWithParent.IsError;
                viewNodeErrorsToolStripMenuItem.Enabled = nodeWithParent.IsError;
                viewNodeErrorsToolStripMenuItem.Tag = nodeWithParent;
                isManuallyAdded = nodeWithParent.IsManuallyAdded;
            }
            else
            {
                // hide the error menu item if not available on selected node
                viewNodeErrorsToolStripMenuItem.Visible = false;
            }

            // The source control is passed as sender. This call also removes the items appended by
            // the previous opening, before the new ones are added below.
            UpdateNodeContextMenuStrip(nodeContextMenuStrip.SourceControl, true, false, nodeWithParent != null);

            // NodeGeneric is added only when no node was resolved, and only for the tree, list and
            // selected views. For example, right-clicking empty tree space gives ContextMenu |
            // Tree | NodeGeneric, while a click on a tree node gives ContextMenu | Tree.
            BrowseNodesFormViews contextNodeView = nodeWithParent == null ? BrowseNodesFormViews.NodeGeneric : 0;
            BrowseNodesFormViews view = BrowseNodesFormViews.ContextMenu;
            if (nodeContextMenuStrip.SourceControl == nodesTreeView)
                view |= BrowseNodesFormViews.Tree | contextNodeView;
            else if (nodeContextMenuStrip.SourceControl == nodesListView)
                view |= BrowseNodesFormViews.List | contextNodeView;
            else if (nodeContextMenuStrip.SourceControl == selectedNodesListView)
                view |= BrowseNodesFormViews.Selected | contextNodeView;
            else if (nodeContextMenuStrip.SourceControl == rightPanel)
                view |= BrowseNodesFormViews.ActionsPane;
            else if (nodeContextMenuStrip.SourceControl == legendPanel)
                view |= BrowseNodesFormViews.LegendPane;
            else if (nodeContextMenuStrip.SourceControl == toolStrip1)
                view |= BrowseNodesFormViews.ToolStrip;
            else if (nodeContextMenuStrip.SourceControl == statusStrip1)
                view |= BrowseNodesFormViews.StatusStrip;

            // These items go after nodeToolStripSeparator, which is shown only when there is at
            // least one of them.
            ToolStripItem[] menuItems = GetGlobalAndContextMenuItems(nodePath, isManuallyAdded, view);
            if (menuItems.Length == 0)
            {
                nodeToolStripSeparator.Visible = false;
            }
            else
            {
                nodeToolStripSeparator.Visible = true;
                nodeContextMenuStrip.Items.AddRange(menuItems);
            }

            nodeContextMenuStrip.Items.HideUndesirableSeparators();
            nodeContextMenuStrip.Items.RepairWidth();
            // The list-click flag is cleared so that it applies to this opening only.
            _rightClickOnSelectedItemOrClickOnIconOrTextOfLastMouseClickListNode = null;
        }

        /// <summary>
        /// Global tool items come first, then the node's own items, but only for a valid path. A
        /// separator is inserted only when both groups are non-empty. For example, two tool items
        /// and three node items give six entries.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        private ToolStripItem[] GetGlobalAndContextMenuItems([NotNull] BrowseNodePath nodePath, bool isManual, BrowseNodesFormViews view)
        {
            var allItems = new List<ToolStripItem>();
            allItems.AddRange(_browsePresentation.GetToolMenuItems(this, view));
            if (nodePath.IsValid())
            {
                ToolStripItem[] contextMenuItems = _nodePresentation.GetContextMenuItems(nodePath.NodePath, isManual, view, this).ToArray();
                if (contextMenuItems.Length > 0)
                {
                    if (allItems.Count > 0)
                        allItems.AddSeparator();
                    allItems.AddRange(contextMenuItems);
                }
            }
            return allItems.ToArray();
        }

        /// <summary>
        /// Tree and list context are chosen by the sender's type; on close the sender is null, so
        /// both are false.
        /// </summary>
        private void UpdateNodeContextMenuStrip([CanBeNull] object sender, bool opening, bool closed, bool clickedOnNode)
        {
            // This method is used both for On Opening and on Closed menu event.
            // When opening, we receive the instance of the ContextMenuStrip object in "sender".
            // When on closed, "sender" is null.

            // This methed accesses few control properties (button states).
            // WinForms may generate warning "Control.Invoke must be used to interact with control that was created on a different thread" when
            // control properties are repeatedly being written.

            bool isInTree = sender is TreeView;
            ListView listView = sender as ListView;
            bool isInList = listView != null;
            if (isInList && opening)
            {
                // Bug 3649 :  "Select All" item is grayed out in context menu when Public Administration Items found
                bool multiSelect = listView.MultiSelect;
                bool canBeSelectedSomething = false;
                bool canSelectSomething = false;
                // The scan counts only items backed by a node and stops at the first one that is
                // not selected. For example, with items [no node, selected node, unselected node],
                // both flags become true at the third item. When every node item is selected,
                // Invert stays enabled but Select All is disabled.
                if (multiSelect)
                {
                    foreach (ListViewItem listViewItem in listView.Items)
                    {
                        if (BrowseNodeWithParent.GetNodeWithParent(listViewItem) != null)
                        {
                            canBeSelectedSomething = true;
                            if (!listViewItem.Selected)
                            {
                                canSelectSomething = true;
                                break;
                            }
                        }
                    }
                }
                selectAllToolStripMenuItem.Visible = multiSelect;
                selectAllToolStripMenuItem.Enabled = canSelectSomething;
                invertSelectionToolStripMenuItem.Visible = multiSelect;
                invertSelectionToolStripMenuItem.Enabled = canBeSelectedSomething;
                // Select None is shown for a multi-select control, for any list other than
                // nodesListView, or when the single-select display option is off. It is enabled
                // only when something is selected.
                bool selectNoneCanBeChecked = _multiSelect || (listView != nodesListView || !_options.NoSelectableItemsIsDisplayedAsSelectedInSingleSelect);
                selectNoneToolStripMenuItem.Visible = selectNoneCanBeChecked;
                selectNoneToolStripMenuItem.Enabled = listView.SelectedItems.Count > 0;
                selectionToolStripSeparator.Visible = multiSelect || selectNoneCanBeChecked;
            }
            else
            {
                // When opening over anything but a list, the selection items are hidden. On close
                // they are all restored to visible and enabled.
                selectAllToolStripMenuItem.Visible = isInList || closed;
                selectAllToolStripMenuItem.Enabled = isInList || closed;
                invertSelectionToolStripMenuItem.Visible = isInList || closed;
                invertSelectionToolStripMenuItem.Enabled = isInList || closed;
                selectNoneToolStripMenuItem.Visible = isInList || closed;
                selectNoneToolStripMenuItem.Enabled = isInList || closed;
                selectionToolStripSeparator.Visible = isInList || closed;
            }

            // The context node exists only for a tree sender; elsewhere it is null, and the
            // fallbacks below use _selectedTreeNode.
            TreeNode treeNodeForInTreeContext = isInTree ? _lastMouseClickTreeNode : null;
            // Expand All and Show This Level appear only when the option is on and the menu is
            // opening over a tree node that has children.
            expandAllToolStripMenuItem.Visible = _options.ShowTreeExpandAndShowThisLevelContextMenuItems && clickedOnNode && treeNodeForInTreeContext != null && opening && treeNodeForInTreeContext.Nodes.Count > 0;
            if (opening)
                expandAllToolStripMenuItem.Tag = treeNodeForInTreeContext;
            showThisLevelToolStripMenuItem.Visible = _options.ShowTreeExpandAndShowThisLevelContextMenuItems && clickedOnNode && treeNodeForInTreeContext != null && opening && treeNodeForInTreeContext.Nodes.Count > 0;
            if (opening)
                showThisLevelToolStripMenuItem.Tag = treeNodeForInTreeContext;

            if (opening)
            {
                if (_options.ShowUpButton)
                {
                    // The enabled state is judged on the clicked node or the selected one. Tag
                    // keeps only the clicked node, which the click handler reads.
                    upToolStripMenuItem.Enabled = CanBeUpEnabled(treeNodeForInTreeContext ?? _selectedTreeNode, isInTree);
                    upToolStripMenuItem.Tag = treeNodeForInTreeContext;
                    // Shortcuts are copied from the toolbar buttons while the menu is open and
                    // reset to Keys.None on close, so the menu items carry them only during that
                    // time.
                    upToolStripMenuItem.ShortcutKeys = shortcutKeyProvider1.GetShortcutKeys(upToolStripButton);
                }
                if (_options.ShowDeleteButton)
                {
                    // Delete is shown only when the menu was opened on a node and AnyNodeToDelete
                    // agrees. Otherwise it is hidden and its Tag is cleared.
                    if (clickedOnNode && AnyNodeToDelete(sender, treeNodeForInTreeContext))
                    {
                        deleteNodeToolStripMenuItem.Enabled = true;
                        deleteNodeToolStripMenuItem.Tag = treeNodeForInTreeContext;
                        deleteNodeToolStripMenuItem.Visible = true;
                    }
                    else
                    {
                        deleteNodeToolStripMenuItem.Enabled = false;
                        deleteNodeToolStripMenuItem.Tag = null;
                        deleteNodeToolStripMenuItem.Visible = false;
                    }
                    deleteNodeToolStripMenuItem.ShortcutKeys = shortcutKeyProvider1.GetShortcutKeys(deleteNodeToolStripButton);
                }
                if (_options.ShowRefreshButton)
                {
                    refreshToolStripMenuItem.Enabled = CanBeRefreshEnabled(treeNodeForInTreeContext ?? _selectedTreeNode);
                    refreshToolStripMenuItem.Tag = treeNodeForInTreeContext;
                    refreshToolStripMenuItem.ShortcutKeys = shortcutKeyProvider1.GetShortcutKeys(refreshToolStripButton);
                }
                if (_options.ShowAddNewBranches || _options.ShowAddNewLeaves)
                {
                    // The parent for add-new is the clicked tree node, or else the selected tree
                    // node, but the selected node is used only when no node was clicked. A
                    // right-click on a list item therefore gives null.
                    TreeNode addNewNodeTreeNode = treeNodeForInTreeContext ?? (clickedOnNode ? null : _selectedTreeNode);
                    if (_options.ShowOldAddNewControls)
                    {
                        // In the old controls, visibility follows enablement, so the item
                        // disappears when there is no parent node.
                        bool enableAddNew = (addNewNodeTreeNode != null);
                        addNewNodeToolStripMenuItem.Enabled = enableAddNew;
                        addNewNodeToolStripMenuItem.Visible = enableAddNew;
                        addNewNodeToolStripMenuItem.Tag = treeNodeForInTreeContext;
                        UpdateAddNewControl_old(addNewNodeTreeNode, addNewNodeTypeToolStripComboBox, null, addNewNodeToolStripMenuItem);
                        AddNewNodeTypeStripComboBoxSelectedIndexChanged();
                        addNewNodeToolStripMenuItem.ShortcutKeys = shortcutKeyProvider1.GetShortcutKeys(addNewNodeToolStripButton);
                    }
                    else
                    {
                        // The context tree node travels on the begin separator's Tag for the
                        // add-new items built by UpdateAddNewControl.
                        addNewNodeBeginToolStripSeparator.Tag = treeNodeForInTreeContext;
                        UpdateAddNewControl(addNewNodeTreeNode, addNewNodeToolStripSplitButton, nodeContextMenuStrip, false);
                    }
                }
            }

            else
            {
                if (_options.ShowUpButton)
                    upToolStripMenuItem.ShortcutKeys = Keys.None;
                if (_options.ShowDeleteButton)
                {
                    deleteNodeToolStripMenuItem.ShortcutKeys = Keys.None;
                    deleteNodeToolStripMenuItem.Visible = false;
                }
                if (_options.ShowRefreshButton)
                    refreshToolStripMenuItem.ShortcutKeys = Keys.None;
                if (_options.ShowAddNewBranches || _options.ShowAddNewLeaves)
                {
                    // On close, the add-new controls are rebuilt for the selected tree node, with
                    // the last argument set to true.
                    UpdateAddNewControl(_selectedTreeNode, addNewNodeToolStripSplitButton, nodeContextMenuStrip, true);
                    if (_options.ShowOldAddNewControls)
                    {
                        addNewNodeToolStripMenuItem.ShortcutKeys = Keys.None;
                        addNewNodeToolStripMenuItem.Visible = false;
                    }
                }
            }

            // For tree menus, the toolbar button states are refreshed: for the clicked node while
            // it is opening, and for the selected node otherwise.
            if (isInTree)
            {
                if (_options.ShowUpButton)
                {
                    if (opening && treeNodeForInTreeContext != null)
                        UpdateUpButton(null, true);
                    else
                        UpdateUpButton(_selectedTreeNode);
                }
                if (_options.ShowRefreshButton)
                {
                    if (opening && treeNodeForInTreeContext != null)
                        UpdateRefreshButton(null);
                    else
                        UpdateRefreshButton(_selectedTreeNode);
                }
                if (_options.ShowShowThisLevelButton || _options.ShowExpandAllButton || _options.ShowTreeExpandAndShowThisLevelButtons)
                {
                    if (opening && treeNodeForInTreeContext != null)
                        UpdateExpandButtons(null);
                    else
                        UpdateExpandButtons(_selectedTreeNode);
                }
            }

            // Every item after nodeToolStripSeparator is removed, iterating from the end so
            // indices stay valid. Because this runs at each opening before new items are added,
            // items from an earlier opening never accumulate.
            int toolStripSeparatorIndex = nodeContextMenuStrip.Items.IndexOf(nodeToolStripSeparator);
            if (toolStripSeparatorIndex >= 0)
            {
                for (int index = nodeContextMenuStrip.Items.Count - 1; index > toolStripSeparatorIndex; index--)
                {
                    nodeContextMenuStrip.Items.RemoveAt(index);
                }
            }
            nodeToolStripSeparator.Visible = false;
        }

        private void layoutToolStripDropDownButton_DropDownOpening([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Node Information
            if (_options.NodeInformationVariableHeightAllowed)
            {
                // Checked means the pane is open, that is, its splitter position is above zero.
                // The node information pane uses listBottomSplitter or nodeSplitter depending on
                // where it is placed.
                turnNodeInformationPaneOnOffToolStripMenuItem.Checked = _options.NodeInformationPaneInListPanel
                    ? listBottomSplitter.SplitPosition > 0
                    : nodeSplitter.SplitPosition > 0;
            }

            // Actions Pane
            if (_options.ActionsPaneVariableWidthAllowed)
            {
                turnActionsPaneOnOffToolStripMenuItem.Checked = _usePaneDescriptors ? _actionsPane.OnOff : actionsSplitter.SplitPosition > 0;
            }

            // Legend Pane
            if (_options.LegendPaneVariableHeightAllowed)
            {
                turnLegendPaneOnOffToolStripMenuItem.Checked = _usePaneDescriptors ? _legendPane.OnOff : legendSplitter.SplitPosition > 0;
            }

            // With pane descriptors, the actions and legend checks come from OnOff, even when the
            // variable-size options are off.
            if (_usePaneDescriptors)
            {
                turnActionsPaneOnOffToolStripMenuItem.Checked = _actionsPane.OnOff;
                turnLegendPaneOnOffToolStripMenuItem.Checked = _legendPane.OnOff;
            }

            bool anyListViewViewItems = AnyListViewViewsItem();
            // The separator is shown only when there are view items and it is not the first entry
            // in the drop-down.
            listViewViewsBeginToolStripSeparator.Visible = anyListViewViewItems && layoutToolStripDropDownButton.DropDownItems.IndexOf(listViewViewsBeginToolStripSeparator) > 0;
            // Everything after the separator is removed from the end, then _listViewViewMenuItems
            // is appended, so each opening rebuilds the view list afresh.
            int originalItemCount = layoutToolStripDropDownButton.DropDownItems.Count;
            int firstIndex = layoutToolStripDropDownButton.DropDownItems.IndexOf(listViewViewsBeginToolStripSeparator) + 1;
            for (int index = originalItemCount - 1; index >= firstIndex; index--)
            {
                layoutToolStripDropDownButton.DropDownItems.RemoveAt(index);
            }
            layoutToolStripDropDownButton.DropDownItems.AddRange(_listViewViewMenuItems);
            // The menu owning the separator gets listViewsCheckBox as its Tag.
            if (listViewViewsBeginToolStripSeparator.Owner != null)
                listViewViewsBeginToolStripSeparator.Owner.Tag = listViewsCheckBox;
            UpdateAndShowViewsMenu(listViewsCheckBox, true, anyListViewViewItems);

            layoutToolStripDropDownButton.DropDownItems.HideUndesirableSeparators();
            layoutToolStripDropDownButton.DropDownItems.RepairWidth();
        }

        private void toolsToolStripDropDownButton_DropDownOpening([NotNull] object sender, [NotNull] EventArgs e)
        {
            FillDropDownItems();
        }

        /// <summary>
        /// The tools button's Tag picks the context: the selected node of a TreeView or the focused
        /// item of a ListView. Any other Tag, or forNoNodePath set to true, leaves the empty path
        /// and only the ToolsMenu view.
        /// </summary>
        private bool FillDropDownItems(bool forNoNodePath = false)
        {
            BrowseNodePath nodePath = BrowseNodePath.Empty;
            bool isManuallyAdded = false;
            BrowseNodesFormViews view = BrowseNodesFormViews.ToolsMenu;
            if (!forNoNodePath)
            {
                switch (toolsToolStripDropDownButton.Tag)
                {
                    case TreeView treeView:
                        nodePath = BrowseNodeWithParent.GetNodePath(treeView.SelectedNode, out BrowseNodeWithParent _, out isManuallyAdded);
                        if (treeView == nodesTreeView)
                            view |= BrowseNodesFormViews.Tree;
                        break;

                    case ListView listView:
                        nodePath = BrowseNodeWithParent.GetNodePath(listView.FocusedItem, out var _, out isManuallyAdded);
                        if (listView == nodesListView)
                            view |= BrowseNodesFormViews.List;
                        else if (listView == selectedNodesListView)
                            view |= BrowseNodesFormViews.Selected;
                        break;
                }
            }

            bool displayNoItems = true;
            // The drop-down is cleared first, so each opening rebuilds it from scratch.
            toolsToolStripDropDownButton.DropDownItems.Clear();
            ToolStripItem[] globalAndContextMenuItems = GetGlobalAndContextMenuItems(nodePath, isManuallyAdded, view);
            if (globalAndContextMenuItems.Length > 0)
            {
                toolsToolStripDropDownButton.DropDownItems.AddRange(globalAndContextMenuItems);
                // When HideUndesirableSeparators returns false, the placeholder
                // noToolsToolStripMenuItem is added.
                displayNoItems = !toolsToolStripDropDownButton.DropDownItems.HideUndesirableSeparators();
            }
            if (displayNoItems)
                toolsToolStripDropDownButton.DropDownItems.Add(noToolsToolStripMenuItem);

            toolsToolStripDropDownButton.DropDownItems.RepairWidth();
            // The path is stored so that NodesChanged can keep it current, and the method returns
            // true only when real items are shown.
            _toolsNodePath = nodePath;
            return !displayNoItems;
        }

        /// <summary>
        /// Hints on the tree and list panels are hidden on any visibility change. Form hooking is
        /// retried here because the parent form may only exist by now.
        /// </summary>
        private void BrowseNodesControl_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            HideHint(treePanel);
            HideHint(listPanel);
            HookParentForm();

            // _sendKeyDone is reset on each time the control becomes visible.
            if (Visible)
                _sendKeyDone = false;
        }

        private void expandAllSublevelsButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Expands everything below the selected tree node, passing 0 and null, then returns
            // focus to the tree.
            ExpandAll(nodesTreeView.SelectedNode, 0, null);
            nodesTreeView.Select();
        }

        private void expandThisLevelButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ShowThisLevel(nodesTreeView.SelectedNode);
            nodesTreeView.Select();
        }

        private void expandAllToolStripButton_Click([NotNull] object sender,
            [NotNull] EventArgs e)
        {
            // Same expansion as the button above, but without moving focus to the tree.
            ExpandAll(nodesTreeView.SelectedNode, 0, null);
        }
    }
}
