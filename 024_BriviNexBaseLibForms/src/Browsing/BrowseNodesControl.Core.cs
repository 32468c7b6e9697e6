/*
 * Drives the node browser's interactive pieces: the selection items of the node context menu, the
 * per-node tools drop-down, creation hints drawn as tooltips, the two mirrored "add new node type"
 * combo boxes, adding new nodes to the tree or list with a label edit, and the background threads
 * that browse a tree node's children. Multi-step work (adding node paths, subtrees, new nodes
 * under collapsed parents) is chained through callback parameter objects that carry the current
 * active GUID and a line GUID. Shared fields such as _toolsNode,
 * _nodesListViewFocusedItemBeforeBeginEdit and _lastListViewThread carry state between the menu,
 * edit and threading handlers. Column width helpers convert between a signed integer option and a
 * TableLayoutPanel size type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Forms.Services;
using BriviNex.BaseLib.Services;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    public partial class BrowseNodesControl: UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer
    {
        /// <summary>
        /// Sets the Select All, Invert Selection and Select None items and their separator for the
        /// list view the context menu is opening on. Any other call falls through to the block at
        /// the end, which turns every item on when a list view is given or the menu has closed, and
        /// hides and disables them all when called with no list view and closed false.
        /// nodeContextMenuStrip_Closed uses the restoring form.
        /// </summary>
        private void UpdateNodeContextMenuStrip([CanBeNull] ListView listView, bool opening, bool closed)
        {
            if (listView != null)
            {
                if (opening)
                {
                    bool multiSelect = listView.MultiSelect;
                    bool anyNodeWithParent = false;
                    bool anyNoMatch = false;

                    // Only multi-select lists are scanned; in single-select both flags stay false,
                    // so Select All and Invert Selection end up hidden and disabled.
                    if (multiSelect)
                    {
                        // Determine whether there is anything selectable/selected
                        foreach (ListViewItem listViewItem in listView.Items)
                        {
                            // Items that carry no node-with-parent are ignored, so they never make
                            // Select All or Invert Selection available.
                            if (BrowseNodeWithParent.GetNodeWithParent(listViewItem) != null)
                            {
                                anyNodeWithParent = true;
                                // ReSharper disable once InvertIf
                                if (!listViewItem.Selected)
                                {
                                    // At the first real item that is not selected both flags are
                                    // true, which is all the menu needs, so the scan stops.
                                    // Example: A selected, B not selected gives anyNodeWithParent
                                    // true from A and a break at B, so Select All is enabled.
                                    anyNoMatch = true;
                                    break;
                                }
                            }
                        }
                    }

                    this.selectAllToolStripMenuItem.Visible = multiSelect;
                    this.selectAllToolStripMenuItem.Enabled = anyNoMatch;
                    this.invertSelectionToolStripMenuItem.Visible = multiSelect;
                    this.invertSelectionToolStripMenuItem.Enabled = anyNodeWithParent;
                    {
                        // Select None is hidden only when the control is single-select, the menu
                        // belongs to nodesListView, and the option to show "no selectable items"
                        // as selected is set. Its enabled state depends only on whether something
                        // is currently selected.
                        bool selectNoneVisible = this._multiSelect ||
                            (listView != nodesListView) || !this._options.NoSelectableItemsIsDisplayedAsSelectedInSingleSelect;
                        this.selectNoneToolStripMenuItem.Visible = selectNoneVisible;
                        this.selectNoneToolStripMenuItem.Enabled = listView.SelectedItems.Count > 0;
                        // The separator is shown whenever at least one selection item is visible.
                        this.selectionToolStripSeparator.Visible = multiSelect || selectNoneVisible;
                        // Returning here keeps the menu state just computed from being overwritten
                        // by the reset block below.
                        return;
                    }
                }
            }

            // With closed true every item comes back visible and enabled after the menu closes;
            // with a null list view and closed false they are all hidden.
            this.selectAllToolStripMenuItem.Visible = (listView != null) || closed;
            this.selectAllToolStripMenuItem.Enabled = (listView != null) || closed;
            this.invertSelectionToolStripMenuItem.Visible = (listView != null) || closed;
            this.invertSelectionToolStripMenuItem.Enabled = (listView != null) || closed;
            this.selectNoneToolStripMenuItem.Visible = (listView != null) || closed;
            this.selectNoneToolStripMenuItem.Enabled = (listView != null) || closed;
            this.selectionToolStripSeparator.Visible = (listView != null) || closed;
        }

        /// <summary>
        /// The tools list is rebuilt, or reused, just before the drop-down appears, so it matches
        /// the current tree or list selection.
        /// </summary>
        private void toolsToolStripDropDownButton_DropDownOpening([NotNull] Object sender, [NotNull] EventArgs e)
        {
            this.FillDropDownItems();
        }

        /// <summary>
        /// Returns true when the drop-down holds real node tools rather than the "no tools"
        /// placeholder. The button's Tag picks the source: the tree's selected node or the list's
        /// focused item. If that node is the one the items were last built for (_toolsNode), the
        /// existing items are kept and only inspected. Otherwise the items are rebuilt from the
        /// node presentation.
        /// </summary>
        private bool FillDropDownItems()
        {
            Object node = null;

            var tag1 = toolsToolStripDropDownButton.Tag as TreeView;
            if (tag1 != null)
            {
                node = BrowseNodeWithParent.GetNode(tag1.SelectedNode);
            }
            else
            {
                var tag2 = toolsToolStripDropDownButton.Tag as ListView;
                if (tag2 != null)
                {
                    node = BrowseNodeWithParent.GetNode(tag2.FocusedItem);
                }
            }

            if (ReferenceEquals(node, this._toolsNode))
            {
                int n = this.toolsToolStripDropDownButton.DropDownItems.Count;
                // A cache hit with a null node and no items still falls through to the rebuild,
                // which adds the placeholder. With one item the answer depends on whether it is
                // the placeholder; more than one item can only be real tools.
                if ((node != null) || (n > 0))
                {
                    if (n > 1)
                    {
                        return true;
                    }

                    if (n <= 0)
                    {
                        return false;
                    }

                    return !ReferenceEquals(this.toolsToolStripDropDownButton.DropDownItems[0],
                        this.noToolsToolStripMenuItem);
                }
            }

            bool noNodeKind = true;

            this.toolsToolStripDropDownButton.DropDownItems.Clear();
            if (node != null)
            {
                // The items are materialized once, so Any and AddRange work on the same array.
                var toolsDirect = this._nodePresentation.GetContextMenuItems(node).ToArray();
                if (toolsDirect.Any())
                {
                    this.toolsToolStripDropDownButton.DropDownItems.AddRange(toolsDirect);
                    noNodeKind = false;
                }
            }

            if (noNodeKind)
            {
                // The placeholder is shown when there is no node or the presentation returned no
                // items, so the drop-down is never empty.
                this.toolsToolStripDropDownButton.DropDownItems.Add(this.noToolsToolStripMenuItem);
            }

            // Recording the node makes the next opening for the same node reuse these items.
            this._toolsNode = node;
            return !noNodeKind;
        }

        /// <summary>
        /// Any open hint tooltip is hidden whenever visibility changes. Becoming visible clears
        /// _sendKeyDone, so the key-sending step can run again.
        /// </summary>
        private void BrowseNodesControl_VisibleChanged([NotNull] Object sender, [NotNull] EventArgs e)
        {
            HideHint(this.treePanel);
            HideHint(this.listPanel);
            if (this.Visible)
            {
                this._sendKeyDone = false;
            }
        }

        private void expandAllSublevelsButton_Click([NotNull] Object sender, [NotNull] EventArgs e)
        {
            this.ExpandAll(this.nodesTreeView.SelectedNode, 0);
            // Focus goes back to the tree after the toolbar click, so keyboard navigation
            // continues there.
            this.nodesTreeView.Select();
        }

        private void expandThisLevelButton_Click([NotNull] Object sender, [NotNull] EventArgs e)
        {
            this.ExpandThis(this.nodesTreeView.SelectedNode);
            this.nodesTreeView.Select();
        }

        private void viewNodeErrorsToolStripMenuItem_Click([NotNull] Object sender, [NotNull] EventArgs e)
        {
            // The Tag holds the node the menu was opened for; the error box appears only when that
            // node is in error.
            BrowseNodeWithParent nodeWithParent = viewNodeErrorsToolStripMenuItem.Tag as BrowseNodeWithParent;
            if ((nodeWithParent != null) && (nodeWithParent.IsError))
            {
                ExceptionBox.Show(nodeWithParent.GetErrorMessages(), this._options.DetectUrlsInRichTextBox, -1);
            }
        }

        private void selectAllToolStripMenuItem_Click([NotNull] Object sender, [NotNull] EventArgs e)
        {
            // The menu's source control is used, falling back to the active control when the strip
            // has none; anything that is not a ListView is ignored.
            ListView listView =
                (nodeContextMenuStrip.SourceControl ?? this.ActiveControl) as ListView;

            if (listView == null)
            {
                return;
            }

            if (!listView.MultiSelect)
            {
                return;
            }

            foreach (ListViewItem listViewItem in listView.Items.ToArray())
            {
                // Only unselected items are changed; items already selected are left alone.
                if (!listViewItem.Selected)
                {
                    listViewItem.Selected = true;
                }
            }
        }

        private void selectNoneToolStripMenuItem_Click([NotNull] Object sender, [NotNull] EventArgs e)
        {
            ListView listView =
                (nodeContextMenuStrip.SourceControl ?? this.ActiveControl) as ListView;

            if (listView == null)
            {
                return;
            }

            // Unlike the other two handlers this one does not check MultiSelect, so it also clears
            // a single-select list.
            listView.SelectedItems.Clear();
        }

        private void invertSelectionToolStripMenuItem_Click([NotNull] Object sender, [NotNull] EventArgs e)
        {
            ListView listView =
                (nodeContextMenuStrip.SourceControl ?? this.ActiveControl) as ListView;

            if (listView == null)
            {
                return;
            }

            if (!listView.MultiSelect)
            {
                return;
            }

            foreach (ListViewItem listViewItem in listView.Items.ToArray())
            {
                // Each item's selection is flipped, so selected items become unselected and the
                // rest become selected.
                listViewItem.Selected = !listViewItem.Selected;
            }
        }

        private void nodeContextMenuStrip_Closed([NotNull] Object sender, [NotNull] ToolStripDropDownClosedEventArgs e)
        {
            this.UpdateNodeContextMenuStrip(null, false, true);
        }

        /// <summary>
        /// Shows the presentation's name hint for creating a node of this node's type under its
        /// parent. The hint is skipped silently when the node has no type, no parent, the parent
        /// carries no node object, or the presentation returns null. rightPosition puts the tip 3
        /// pixels right of the item; otherwise it goes 3 pixels below it. Example: Right 100,
        /// offset X 10 gives x = 113.
        /// </summary>
        private void ShowHint([NotNull] IWin32Window control, Rectangle itemBounds, Point offset, bool rightPosition,
            [NotNull] BrowseNodeWithParent nodeWithParent)
        {
            Type type = nodeWithParent.GetNodeType();
            if (type == null)
            {
                return;
            }

            BrowseNodeWithParent parentNodeWithParent = nodeWithParent.Parent;
            if (parentNodeWithParent == null)
            {
                return;
            }

            Object parentNode = BrowseNodeWithParent.GetNode(nodeWithParent.Parent);
            if (parentNode == null)
            {
                return;
            }

            // A null hint means the presentation offers nothing for this parent and type pair, so
            // no tooltip is shown.
            string hint = this._nodePresentation.GetCreateNodeNameHint(parentNode, type);
            if (hint == null)
            {
                return;
            }

            if (rightPosition)
            {
                hintToolTip.Show(hint, control,
                    itemBounds.Right + offset.X + 3, itemBounds.Top + offset.Y);
            }
            else
            {
                hintToolTip.Show(hint, control,
                    itemBounds.Left + offset.X, itemBounds.Bottom + offset.Y + 3);
            }
        }

        private void HideHint([NotNull] Control control)
        {
            hintToolTip.Hide(control);
        }

        /// <summary>
        /// Owner-draws the hint. The background comes from the configured visual style element when
        /// that element is defined, and from the default tooltip background otherwise. The text is
        /// drawn in italic only when the option is on and both graphics and font exist.
        /// </summary>
        private void hintToolTip_Draw([NotNull] Object sender, [NotNull] DrawToolTipEventArgs e)
        {
            if ((e.Graphics != null) && (this._options.HintVisualStyle != null))
            {
                if (VisualStyleRenderer.IsElementDefined(this._options.HintVisualStyle))
                {
#pragma warning disable 618
                    VisualStyleRenderer renderer = new VisualStyleRenderer(this._options.HintVisualStyle);
#pragma warning restore 618
                    renderer.DrawBackground(e.Graphics, e.Bounds);
                }
                else
                {
                    e.DrawBackground();
                }
            }
            else
            {
                e.DrawBackground();
            }

            e.DrawBorder();

            if ((this._options.HintUseItalic) && (e.Graphics != null) && (e.Font != null))
            {
                // The italic path builds its own format, font and brush inside using blocks so
                // each is disposed after drawing. HotkeyPrefix.None keeps an ampersand in the hint
                // as literal text.
                using (StringFormat stringFormat = new StringFormat())
                {
                    stringFormat.Alignment = StringAlignment.Near;
                    stringFormat.LineAlignment = StringAlignment.Center;
                    stringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
                    using (Font font = new Font(e.Font, FontStyle.Italic))
                    {
                        using (SolidBrush brush = new SolidBrush(this.hintToolTip.ForeColor))
                        {
                            e.Graphics.DrawString(e.ToolTipText, font, brush, e.Bounds, stringFormat);
                        }
                    }
                }
            }
            else
            {
                e.DrawText();
            }
        }

        private void stopAddSubtreeToolStripMenuItem_Click([NotNull] Object sender, [NotNull] EventArgs e)
        {
            // Resets the line GUIDs recorded for subtree adding, with the status that operation
            // shows.
            this.ResetLineGuids(this._addSubtreeLineGuids, BrowseNodesControlStatus.AddingSubtree);
        }

        private void stopSetSelectedToolStripMenuItem_Click([NotNull] Object sender, [NotNull] EventArgs e)
        {
            // Same as above for the set-selected operation and its AddingSelectedNodes status.
            this.ResetLineGuids(this._setSelectedLineGuids, BrowseNodesControlStatus.AddingSelectedNodes);
        }

        private void stopOperationToolStripDropDownButton_Click([NotNull] Object sender, [NotNull] EventArgs e)
        {
            // The drop-down button's Tag holds whichever stop item currently applies; clicking the
            // button runs that item's click.
            var menuItem = stopOperationToolStripDropDownButton.Tag as ToolStripMenuItem;
            if (menuItem != null)
            {
                menuItem.PerformClick();
            }
        }

        /// <summary>
        /// This combo box and addNewNodeTypeToolStripComboBox mirror each other's selected index.
        /// The flag blocks the echo: setting the other box's index raises its SelectedIndexChanged,
        /// which would otherwise set this box back. Only the upper bound is checked, so -1 (no
        /// selection) is passed across.
        /// </summary>
        private void AddNewNodeTypeStripComboBox_SelectedIndexChanged([NotNull] Object sender,
            [NotNull] EventArgs e)
        {
            if (!this._addNewNodeTypeIndexChanging)
            {
                int i = this.addNewNodeTypeStripComboBox.SelectedIndex;

                if (i < this.addNewNodeTypeToolStripComboBox.Items.Count)
                {
                    this._addNewNodeTypeIndexChanging = true;
                    this.addNewNodeTypeToolStripComboBox.SelectedIndex = i;
                    this._addNewNodeTypeIndexChanging = false;
                }
            }
        }

        /// <summary>
        /// Mirror of the handler above in the opposite direction, guarded by the same flag.
        /// </summary>
        private void AddNewNodeTypeToolStripComboBox_SelectedIndexChanged([NotNull] Object sender,
            [NotNull] EventArgs e)
        {
            if (!this._addNewNodeTypeIndexChanging)
            {
                int i = this.addNewNodeTypeToolStripComboBox.SelectedIndex;

                if (i < this.addNewNodeTypeStripComboBox.Items.Count)
                {
                    this._addNewNodeTypeIndexChanging = true;
                    this.addNewNodeTypeStripComboBox.SelectedIndex = i;
                    this._addNewNodeTypeIndexChanging = false;
                }
            }
        }

        private void selectedNodesListView_MouseDown([NotNull] Object sender, [NotNull] MouseEventArgs e)
        {
            // Remembers the item under the pointer at mouse-down; GetItemAt returns null when the
            // click lands on empty space.
            this._lastMouseClickSelectedListNode = selectedNodesListView.GetItemAt(e.X, e.Y);
        }

        /// <summary>
        /// Returns the list's focused item if it carries a node. Otherwise it returns the item that
        /// was focused before a new item's label edit began (saved in AddNewNode), if that one
        /// carries a node; otherwise null.
        /// </summary>
        [CanBeNull]
        private ListViewItem GetValidFocusedListViewItem()
        {
            var item = nodesListView.FocusedItem;
            if (item == null)
            {
                return null;
            }

            if (BrowseNodeWithParent.GetNode(item) != null)
            {
                return item;
            }

            if (this._nodesListViewFocusedItemBeforeBeginEdit == null)
            {
                return null;
            }

            if (BrowseNodeWithParent.GetNode(this._nodesListViewFocusedItemBeforeBeginEdit) != null)
            {
                return this._nodesListViewFocusedItemBeforeBeginEdit;
            }
            return null;
        }

        /// <summary>
        /// Returns the remembered selected tree node if it carries a node, else its direct parent
        /// if that carries one. It goes up only one level and otherwise returns null.
        /// </summary>
        [CanBeNull]
        private TreeNode GetValidSelectedTreeNode()
        {
            var currentItem = this._selectedTreeNode;
            if (currentItem == null)
            {
                return null;
            }

            if (BrowseNodeWithParent.GetNode(currentItem) != null)
            {
                return currentItem;
            }

            currentItem = currentItem.Parent;
            if (currentItem == null)
            {
                return null;
            }

            if (BrowseNodeWithParent.GetNode(currentItem) != null)
            {
                return currentItem;
            }
            return null;
        }

        /// <summary>
        /// Creates a node of the described type under the tree node's node-with-parent and shows it
        /// with a label edit. A null parent, description, tag or type ends the call silently.
        /// CreateNodeBeforeEditLabel decides between two paths. When isGeneratorCall is set, the
        /// node is added here and inserted into the tree or list with a label edit. Otherwise the
        /// returned node is handed to the AfterAddNewNodeTo... methods.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void AddNewNode([CanBeNull] TreeNode parentTreeNode, [CanBeNull] BrowseTypeDescriptionWithKind descriptionKind)
        {
            if (parentTreeNode == null)
            {
                return;
            }

            if (descriptionKind == null)
            {
                return;
            }

            BrowseNodeWithParent parentNodeWithParent = parentTreeNode.Tag as BrowseNodeWithParent;
            if (parentNodeWithParent == null)
            {
                return;
            }

            if (descriptionKind.Description.ThisType == null)
            {
                return;
            }

            bool isGeneratorCall;
            BrowseNodeWithParent newNodeWithParent = CreateNodeBeforeEditLabel(
                parentNodeWithParent,
                descriptionKind.Description.ThisType,
                out isGeneratorCall);

            if (isGeneratorCall)
            {
                newNodeWithParent = parentNodeWithParent.AddNode(
                    descriptionKind.Kinds,
                    descriptionKind.Description.ThisType,
                    true, true, true);

                var newNodeWithParents = new Collection<BrowseNodeWithParent> { newNodeWithParent };

                if (this._typeDescriptions != null)
                {

                    // The list is preferred when it is visible, the add button's Tag points at it,
                    // and the new node's kinds intersect the list kinds. Otherwise the tree is
                    // used if its kinds match.
                    bool isInListView = this.nodesListView.Visible &&
                        ReferenceEquals(this.addNewNodeToolStripButton.Tag, nodesListView) &&
                        ((this._showListNodeKinds & newNodeWithParent.Kinds) != 0);

                    if (!isInListView && ((this._showTreeNodeKinds & newNodeWithParent.Kinds) != 0))
                    {
                        TreeNode newNode = this.UpdateItems(this.nodesTreeView, parentTreeNode,
                            newNodeWithParents,
                            BrowseNodesFormViews.Tree,
                            descriptionKind.Kinds,
                            false,
                            true,
                            this._options.MaxErrorMessageCountInToolTipInNodesTree);

                        if (newNode == null)
                        {
                            return;
                        }

                        // For a collapsed parent, a callback is registered for the list kinds plus
                        // Branch before expanding. Its parameters carry the new tree node and a
                        // fresh line GUID, so the label edit can resume once the expansion's
                        // browsing has run. An expanded parent starts the edit immediately.
                        if (!parentTreeNode.IsExpanded)
                        {
                            parentNodeWithParent.SetCallBack(
                                this._showListNodeKinds | BrowseNodeKinds.Branch,
                                this.Call,
                                new AddNewNodeContiueCallBackParameters(
                                    newNode, this._isActiveGuid,
                                    this.GenerateNewLineGuid(ref this._addNewTreeNodeLineGuid,
                                        BrowseNodesControlStatus.None)));

                            parentTreeNode.Expand();
                        }
                        else
                        {
                            this.AddNewNodeContinue(newNode);
                        }
                    }
                    else if (isInListView || ((this._showListNodeKinds & newNodeWithParent.Kinds) != 0))
                    {
                        ListViewItem newListViewItem = this.UpdateItems((ListView)this.nodesListView, parentNodeWithParent, newNodeWithParents,
                            BrowseNodesFormViews.List, descriptionKind.Kinds, false,
                            false, true, false,
                            this._options.MaxErrorMessageCountInToolTipInNodesList);

                        if (newListViewItem != null)
                        {
                            // ReSharper disable InvertIf
                            if (!this.nodesListView.ContainsFocus)
                            {
                                // The list gets focus first, so the label edit and focus changes
                                // below apply to a focused control.
                                this.NodesListViewSelect();
                            }
                            // The focused item is saved before the new item takes focus, but only
                            // if it carries a node. GetValidFocusedListViewItem falls back to it
                            // while the new item, which may not carry a node yet, is being edited.
                            if (this.nodesListView.FocusedItem == null)
                            {
                                this._nodesListViewFocusedItemBeforeBeginEdit = null;
                            }
                            else
                            {
                                Object node = BrowseNodeWithParent.GetNode(nodesListView.FocusedItem);
                                if (node != null)
                                {
                                    this._nodesListViewFocusedItemBeforeBeginEdit = this.nodesListView.FocusedItem;
                                }
                            }
                            // ReSharper restore InvertIf
                            this.FocusItem(newListViewItem, true);
                            // Selection handling is run for the newly focused item; EnsureVisible
                            // then scrolls it into view before the label edit starts.
                            this.NodesListViewSelectedIndexChanged(this.nodesListView, false);
                            if (this.nodesListView.FocusedItem != null)
                            {
                                this.nodesListView.EnsureVisible(
                                    this.nodesListView.FocusedItem.Index);
                            }
                            newListViewItem.BeginEdit();
                        }
                    }
                }

            } // if (isGeneratorCall)
            else
            {
                // On this path creation happened in CreateNodeBeforeEditLabel, so a null result
                // leaves nothing to show.
                if (newNodeWithParent == null)
                {
                    return;
                }

                bool isInListView = this.nodesListView.Visible &&
                    ReferenceEquals(this.addNewNodeToolStripButton.Tag, nodesListView) &&
                    ((this._showListNodeKinds & newNodeWithParent.Kinds) != 0);

                if (!isInListView && ((this._showTreeNodeKinds & newNodeWithParent.Kinds) != 0))
                {
                    this.AfterAddNewNodeToTreeView(parentTreeNode, null, null, newNodeWithParent);
                }
                else
                {
                    if (isInListView || ((this._showListNodeKinds & newNodeWithParent.Kinds) != 0))
                    {
                        this.AfterAddNewNodeToListView(null, null, newNodeWithParent);
                    }
                }
            }
        }

        /// <summary>
        /// Second half of adding a tree node: focus the tree, remember the node in _newAddedNode,
        /// select it and start its label edit. LabelEdit has to be true before BeginEdit, because a
        /// TreeView does not allow a label edit while it is false.
        /// </summary>
        private void AddNewNodeContinue([NotNull] TreeNode newNode)
        {
            if (!this.nodesTreeView.ContainsFocus)
            {
                this.nodesTreeView.Select();
            }
            this._newAddedNode = newNode;
            this.nodesTreeView.SelectedNode = newNode;
            this.nodesTreeView.LabelEdit = true;
            newNode.BeginEdit();
        }

        /// <summary>
        /// Adds node paths one per call. index is the previously processed position, and -1 starts
        /// the sequence. The first step sets the start status for the variety. Each step requests
        /// one path through Call, with continuation parameters that carry the paths, variety,
        /// filters and this index. Once the index passes the end, the variety's finishing work
        /// runs. Example with 2 paths: -1 goes to 0 (status on, path 0), 0 goes to 1 (path 1), 1
        /// goes to 2, which finishes.
        /// </summary>
        private void AddNodePaths([CanBeNull] IEnumerable<IEnumerable<Object>> nodePaths, AddNodeVariety variety,
            [CanBeNull] Dictionary<IEnumerable<Object>, Object> filters, Guid lineGuid, int index = -1)
        {
            if (nodePaths == null)
            {
                return;
            }

            // Any index below -1 is rejected silently.
            if (index < -1)
            {
                return;
            }

            index = index + 1;

            if (index == 0)
            {
                switch (variety)
                {
                    case AddNodeVariety.ManuallyAdded:
                        this.SetStatus(BrowseNodesControlStatus.AddingManuallyAdded, true, nodePaths);
                        break;
                    case AddNodeVariety.Selected:
                        this.SetStatus(BrowseNodesControlStatus.AddingSelectedNodes, true, nodePaths);
                        break;
                    // Any variety other than ManuallyAdded and Selected starts the AddingFilters
                    // status.
                    default:
                        this.SetStatus(BrowseNodesControlStatus.AddingFilters, true, nodePaths);
                        break;
                }
            }


            if (index < nodePaths.Count())
            {
                IEnumerable<Object> nodePath = nodePaths.ElementAt(index);
                if (nodePath == null)
                {
                    // A null entry in the sequence throws instead of being skipped, which ends the
                    // chain.
                    throw new InvalidOperationException(this.GetMessage(
                        BrowseNodesTextId.ErrNodePathsContainNullNodePathTextFormat, null));
                }

                // The path is copied into a new list, and terminal nodes are placed preferably in
                // the list view.
                this.Call(new SetPathWaitForCallBackParameters(BrowseNodesCallBackFunction.AddNodePath, this._isActiveGuid, lineGuid,
                    new List<Object>(nodePath), BrowseTerminalNodePlace.PreferList,
                        0, null,
                        new AddNodePathContinueCallBackParameters(
                        nodePaths, variety, filters,
                        index, this._isActiveGuid, lineGuid), null), false);
            }
            else
            {
                switch (variety)
                {
                    case AddNodeVariety.ManuallyAdded:
                        this.SetStatus(BrowseNodesControlStatus.AddingManuallyAdded, false, nodePaths);
                        break;
                    case AddNodeVariety.Selected:
                        // On finishing the Selected variety, the paths are resolved in the cache
                        // and each found node is marked selected. The selected-nodes list and the
                        // OK button are refreshed before the status is cleared; null results are
                        // skipped.
                        Collection<BrowseNodeWithParent> nodeWithParents =
                            this._cacheRoot.FindNodePaths(nodePaths);

                        foreach (var nodeWithParent in nodeWithParents)
                        {
                            if (nodeWithParent != null)
                            {
                                nodeWithParent.IsSelected = true;
                            }
                        }

                        this.UpdateItems((ListView)selectedNodesListView, (BrowseNodeWithParent)null, nodeWithParents,
                            BrowseNodesFormViews.Selected, this._allowedSelectedKinds, true, true, false,
                            this._options.ShowNodePathInToolTip,
                            this._options.MaxErrorMessageCountInToolTipInSelectedNodesList);

                        this.UpdateOkButton();
                        this.SetStatus(BrowseNodesControlStatus.AddingSelectedNodes, false,
                            nodePaths);
                        break;
                    // Both filter varieties apply each filter to the node found for its key path.
                    // The branch or leaf slot is chosen by the variety; null keys and paths not
                    // found in the cache are skipped.
                    case AddNodeVariety.NodeWithBranchFilter:
                    case AddNodeVariety.NodeWithLeafFilter:
                        if (filters != null)
                        {
                            foreach (KeyValuePair<IEnumerable<Object>, Object> pair in filters)
                            {
                                if (pair.Key != null)
                                {
                                    var node = this._cacheRoot.FindNodePath(pair.Key);
                                    if (node != null)
                                    {
                                        node.SetFilter(pair.Value,
                                            variety == AddNodeVariety.NodeWithBranchFilter
                                                ? BrowseNodeWithParent.KindIndex.Branch
                                                : BrowseNodeWithParent.KindIndex.Leaf);
                                    }
                                }
                            }
                        }
                        this.SetStatus(BrowseNodesControlStatus.AddingFilters, false, nodePaths);
                        break;

                }
            }
        }


        /// <summary>
        /// Starts adding a whole subtree below a tree node. A null parent or an empty, non-null
        /// onlyThisNodes list does nothing. The callback, registered for all kinds, carries the
        /// parent, a new list of tree nodes, the node filter and a new line GUID from
        /// _addSubtreeLineGuids. Browsing then starts for branches plus the kinds allowed for
        /// selection.
        /// </summary>
        private void AddSubtree([CanBeNull] TreeNode parentNode,
            [CanBeNull] Collection<BrowseNodeWithParent> onlyThisNodes, bool resetExceptions)
        {
            if (parentNode == null)
            {
                return;
            }

            if ((onlyThisNodes != null) && !onlyThisNodes.Any())
            {
                return;
            }

            BrowseNodeWithParent parentNodeWithParent = BrowseNodeWithParent.GetNodeWithParent(parentNode);

            if (parentNodeWithParent != null)
            {
                this.SetStatus(BrowseNodesControlStatus.AddingSubtree, true, parentNode);

                parentNodeWithParent.SetCallBack(BrowseNodeKinds.All, this.Call,
                    new AddSubtreeCallBackParameters(parentNode, parentNode,
                        new List<TreeNode>(), onlyThisNodes, this._isActiveGuid,
                        this.GenerateNewLineGuid(this._addSubtreeLineGuids)));

                this.BrowseChildrenFrom(parentNode, BrowseNodeKinds.Branch | this._allowedSelectedKinds, 
                    false, false, BrowseNodeKinds.None, false, resetExceptions);
            }


        }


        /// <summary>
        /// Switches to the pending browseable while the control is active and returns whether it
        /// changed. A null pending value is replaced by an EmptyBrowseable. The new browseable is
        /// also assigned to the shared BrowseNodeWithParent.Browseable. With reset, the form is
        /// reset and its cache cleared under a new reset line GUID.
        /// </summary>
        private bool BrowsaebleChanged(bool reset)
        {
            if (!this._isActive)
            {
                return false;
            }

            IBrowseable newBrowseable = this._newBrowseable ?? new EmptyBrowseable();
            if (!ReferenceEquals(this._browseable, newBrowseable))
            {
                this._browseable = newBrowseable;
                BrowseNodeWithParent.Browseable = this._browseable;
                if (reset)
                {
                    this.ResetForm(BrowseNodesResetFormOptions.ClearCache, 0, this.GenerateNewLineGuid(ref this._resetLineGuid,
                        BrowseNodesControlStatus.None));
                }
                return true;
            }
            return false;
        }

        private void BrowseChildrenFrom([CanBeNull] TreeNode parentTreeNode, 
            BrowseNodeKinds kinds, bool isExpand, bool forceUpdate, 
            BrowseNodeKinds forceRefreshView, bool selectedTreeNodeChanged,
            bool resetExceptions)
        {
            // The active GUID is captured at call time and travels with all work this browse
            // starts.
            this.BrowseChildrenJob(parentTreeNode, kinds, isExpand, forceUpdate, forceRefreshView, 
                selectedTreeNodeChanged, resetExceptions, this._isActiveGuid);
        }


        /// <summary>
        /// Starts browsing a tree node's children without blocking the UI. StartUpdate returns
        /// enqueue ids; a non-empty first id, on a node that is neither being edited nor temporary,
        /// marks it updating and starts a thread that shows a working message after the configured
        /// delay. A selection change with list kinds starts a second such thread for the list. The
        /// worker BrowseChildrenJob0 always runs on its own background thread.
        /// </summary>
        private void BrowseChildrenJob([CanBeNull] TreeNode treeNode,
            BrowseNodeKinds kinds, bool isExpand, bool forceUpdate, BrowseNodeKinds forceRefreshView,
            bool selectedTreeNodeChanged, bool resetExceptions, Guid isActiveGuid)
        {
            if (resetExceptions)
            {
                ResetExceptions();
            }

            bool doThreadListView = false;

            BrowseNodeWithParent nodeWithParent = this.GetNodeWithParent(treeNode);
            if (nodeWithParent != null)
            {
                Guid[] enqueueIds = nodeWithParent.StartUpdate(
                    kinds, forceUpdate);

                if (!enqueueIds[0].Equals(Guid.Empty))
                {
                    if ((treeNode != null) && (!treeNode.IsEditing) && (!nodeWithParent.IsTemporary))
                    {
                        // every time the condition is true, try getting an answer to show the working
                        // waiting message if too slow.
                        nodeWithParent.IsUpdating = true;
                        var thread = new Thread(this.ShowWorkingMessageWait)
                        {
                            IsBackground = true
                        };
                        thread.Start(new ShowWorkingMessageWaitParameters(
                            treeNode, this._delayForDisplayingWorkingText, isActiveGuid));
                    }
                }

                if (selectedTreeNodeChanged && (treeNode != null))
                {
                    // we want the information on last tooltip relevant
                    this._lastListViewThread = null;
                    doThreadListView = (kinds & this._showListNodeKinds) != 0;
                    // and every time, try getting an answer to show the working 
                    // waiting message if too slow.
                    if (doThreadListView)
                    {
                        this._lastListViewThread = new Thread(this.ShowWorkingMessageWait)
                        {
                            IsBackground = true
                        };
                        this._lastListViewThread.Start(new ShowWorkingMessageWaitParameters(
                            this._lastListViewThread, this._delayForDisplayingWorkingText, isActiveGuid));
                    }
                }

                // every time start a new thread - otherwise some nodes are not expanded
                var browseChildrenJob0Thread = new Thread(this.BrowseChildrenJob0)
                {
                    IsBackground = true,
                    Name = treeNode == null ? "BrowseChildrenJob" : "BrowseChildrenJob(" + treeNode.Text + ")"
                };
                browseChildrenJob0Thread.Start(new BrowseChildrenJob0Parameters(treeNode, isExpand, nodeWithParent,
                    enqueueIds, doThreadListView, forceRefreshView, isActiveGuid));
            }
        }

        /// <summary>
        /// Decodes a column width option into a size and SizeType. A hidden column is 0 absolute,
        /// Int32.MinValue means use columnWidth as a percentage, other negatives are percentages of
        /// their magnitude, and zero or positive values are absolute pixels. Examples: -30 gives 30
        /// percent, 120 gives 120 absolute. MinValue is tested first because negating it overflows
        /// an int.
        /// </summary>
        private static float ColumnSize(bool showColumn, float columnWidth, int optionColumnWidth,
            out SizeType sizeType)
        {
            if (!showColumn)
            {
                sizeType = SizeType.Absolute;
                return 0.0f;
            }

            if (optionColumnWidth == Int32.MinValue)
            {
                sizeType = SizeType.Percent;
                return columnWidth;
            }

            if (optionColumnWidth < 0)
            {
                sizeType = SizeType.Percent;
                return -1 * optionColumnWidth;
            }

            sizeType = SizeType.Absolute;
            return optionColumnWidth;
        }

        /// <summary>
        /// Re-encodes into the option's signed form, with percentages negative and absolute sizes
        /// positive. Example: columnWidth 25.4 with option Int32.MinValue gives 25.4 percent,
        /// rounded to -25; option -30 comes back as -30.
        /// </summary>
        private static int CalculateColumnSize(float columnWidth, int optionColumnWidth)
        {
            SizeType sizeType;
            float size = ColumnSize(true, columnWidth, optionColumnWidth, out sizeType);
            if (sizeType == SizeType.Percent)
            {
                return -Convert.ToInt32(size);
            }
            return Convert.ToInt32(size);
        }
    }
}
