/*
 * Implements the navigation, focus and highlight side of IBrowseNodesControlCommunication over two
 * views: a tree of nodes and a list showing the children of the currently selected tree node.
 * Every position is a BrowseNodeVisualLink: with ChildNodeInList null it points at a tree node,
 * otherwise at a list entry owned by its tree node, and such a list position only resolves while
 * that tree node is selected. The optional isValid predicate filters candidates and receives a
 * TreeNode, a ListViewItem or a BrowseNodeWithParent depending on the method.
 * searchToolStripComboBox.Tag is read as the last focused view by the focus methods. The remaining
 * handlers copy picked nodes into the selected list, track filter edits, validate the OK close of
 * the parent form and start or stop the control with its handle and parent form.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;

namespace BriviNex.BaseLib.Forms.Browsing.Parts;

/// <summary>
/// A control for browsing and selecting a node.
/// </summary>
internal partial class BrowseNodesControl
{
    /// <summary>
    /// Returns the first child of a tree-node position. When List is requested and the link's tree
    /// node is selected, the list items are tried first (isValid gets the ListViewItem). Otherwise,
    /// or when no item qualifies, the child tree nodes are tried (isValid gets the TreeNode). If
    /// both views are requested the list wins, and the result is null when neither pass finds a
    /// match.
    /// </summary>
    [CanBeNull]
    private IBrowseNode GetFirstChildNode([NotNull] IBrowseNode browseNode, BrowseNodesFormViews view, [CanBeNull] Func<object, bool> isValid)
    {
        var visualLink = browseNode as BrowseNodeVisualLink;
        if (visualLink == null)
            return null;
        // A position already inside the list has no children of its own here.
        if (visualLink.ChildNodeInList != null)
            return null;

        // The list only holds children of the selected tree node, so it can stand in for this
        // node's children only when this node is the selected one.
        if (((view & BrowseNodesFormViews.List) == BrowseNodesFormViews.List) &&
            (_options.ShowListWithBranches || _options.ShowListWithLeaves) &&
            (nodesTreeView.SelectedNode == visualLink.TreeNode))
        {
            foreach (ListViewItem listViewItem in nodesListView.Items)
            {
                if ((isValid == null) || isValid(listViewItem))
                {
                    var nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(listViewItem);
                    // Items with no BrowseNodeWithParent are skipped even when isValid accepted
                    // them.
                    if (nodeWithParent != null)
                        return new BrowseNodeVisualLink(nodeWithParent, visualLink.TreeNode, true);
                }
            }
        }

        if (((view & BrowseNodesFormViews.Tree) == BrowseNodesFormViews.Tree) &&
            (_options.ShowTreeWithBranches || _options.ShowTreeWithLeaves))
        {
            foreach (TreeNode treeNode in visualLink.TreeNode.Nodes)
            {
                if ((isValid == null) || isValid(treeNode))
                    return new BrowseNodeVisualLink(treeNode, treeNode.TreeView != null);
            }
        }
        return null;
    }

    /// <summary>
    /// Tree takes precedence here, unlike the child lookups. If Tree is requested and the tree is
    /// shown, only the first root is considered, and the list is never consulted. For example, with
    /// view Tree|List and the first root rejected by isValid, the result is null. The list branch
    /// uses the selected tree node as the owner of the returned position.
    /// </summary>
    IBrowseNode IBrowseNodesControlCommunication.GetFirstNode(BrowseNodesFormViews view, Func<object, bool> isValid)
    {
        if (((view & BrowseNodesFormViews.Tree) == BrowseNodesFormViews.Tree) &&
            (_options.ShowTreeWithBranches || _options.ShowTreeWithLeaves))
        {
            var treeNodes = nodesTreeView.Nodes;
            if (treeNodes.Count > 0)
            {
                var treeNode = treeNodes[0];
                if ((treeNode != null) && ((isValid == null) || isValid(treeNode)))
                    return new BrowseNodeVisualLink(treeNode, true);
            }
            return null;
        }

        if (((view & BrowseNodesFormViews.List) == BrowseNodesFormViews.List) &&
            (_options.ShowListWithBranches || _options.ShowListWithLeaves) &&
            (nodesTreeView.SelectedNode != null))
        {
            foreach (ListViewItem listViewItem in nodesListView.Items)
            {
                if ((isValid == null) || isValid(listViewItem))
                {
                    var nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(listViewItem);
                    if (nodeWithParent != null)
                        return new BrowseNodeVisualLink(nodeWithParent, nodesTreeView.SelectedNode, true);
                }
            }
        }
        return null;
    }

    IBrowseNode IBrowseNodesControlCommunication.GetLastChildNode(IBrowseNode browseNode, BrowseNodesFormViews view, Func<object, bool> isValid)
    {
        return GetLastChildNode(browseNode, view, isValid);
    }

    /// <summary>
    /// Mirror of GetFirstChildNode that scans from the end. The last qualifying list item is still
    /// preferred over the last child tree node when both views are requested.
    /// </summary>
    [CanBeNull]
    private IBrowseNode GetLastChildNode([NotNull] IBrowseNode browseNode, BrowseNodesFormViews view, [CanBeNull] Func<object, bool> isValid)
    {
        var visualLink = browseNode as BrowseNodeVisualLink;
        if (visualLink == null)
            return null;
        if (visualLink.ChildNodeInList != null)
            return null;

        if (((view & BrowseNodesFormViews.List) == BrowseNodesFormViews.List) &&
            (_options.ShowListWithBranches || _options.ShowListWithLeaves) &&
            (nodesTreeView.SelectedNode == visualLink.TreeNode))
        {
            // Counts down from Count - 1, so an empty list skips the loop and falls through to the
            // tree pass.
            for (var index = nodesListView.Items.Count - 1; index >= 0; index--)
            {
                var listViewItem = nodesListView.Items[index];
                if ((isValid == null) || isValid(listViewItem))
                {
                    var nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(listViewItem);
                    if (nodeWithParent != null)
                        return new BrowseNodeVisualLink(nodeWithParent, visualLink.TreeNode, true);
                }
            }
        }

        if (((view & BrowseNodesFormViews.Tree) == BrowseNodesFormViews.Tree) &&
            (_options.ShowTreeWithBranches || _options.ShowTreeWithLeaves))
        {
            // A null entry or one rejected by isValid moves the scan to the previous sibling, so
            // the result is the last accepted child, not simply the last one.
            var treeNodes = visualLink.TreeNode.Nodes;
            for (var index = treeNodes.Count - 1; index >= 0; index--)
            {
                var treeNode = treeNodes[index];
                if ((treeNode != null) && ((isValid == null) || isValid(treeNode)))
                    return new BrowseNodeVisualLink(treeNode, treeNode.TreeView != null);
            }
        }
        return null;
    }

    /// <summary>
    /// Yields the list position of a list-entry link, or -1 when the list is hidden, the link
    /// points at a tree node, the link's tree node is not selected, or no item matches.
    /// </summary>
    int IBrowseNodesControlCommunication.GetListViewIndex(IBrowseNode browseNode)
    {
        if (!(_options.ShowListWithBranches || _options.ShowListWithLeaves))
            return -1;

        var visualLink = browseNode as BrowseNodeVisualLink;
        if (visualLink?.ChildNodeInList == null)
            return -1;
        if (nodesTreeView.SelectedNode != visualLink.TreeNode)
            return -1;

        var listViewItem = FindListViewItemByNode(nodesListView, visualLink.ChildNodeInList);
        if (listViewItem == null)
            return -1;
        return listViewItem.Index;
    }

    /// <summary>
    /// For a tree position, steps to the next following sibling that isValid accepts. For a list
    /// position, steps to the next accepted list item, and isValid gets the BrowseNodeWithParent,
    /// not the ListViewItem. A list position whose tree node is not selected yields null.
    /// </summary>
    IBrowseNode IBrowseNodesControlCommunication.GetNextNode(IBrowseNode browseNode, Func<object, bool> isValid)
    {
        var visualLink = browseNode as BrowseNodeVisualLink;
        if (visualLink == null)
            return null;

        if (visualLink.ChildNodeInList == null)
        {
            for (var treeNode = visualLink.TreeNode.NextNode; treeNode != null; treeNode = treeNode.NextNode)
            {
                if ((isValid == null) || isValid(treeNode))
                    return new BrowseNodeVisualLink(treeNode, treeNode.TreeView != null);
            }
        }
        else if (nodesTreeView.SelectedNode == visualLink.TreeNode)
        {
            var listViewItem = GetListViewItemFor(visualLink.ChildNodeInList);
            var listView = listViewItem?.ListView;
            if (listView != null)
            {
                // Starts after the current item; when it is the last item the loop does not run.
                for (var index = listViewItem.Index + 1; index < listView.Items.Count; index++)
                {
                    var nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(listView.Items[index]);
                    if ((nodeWithParent != null) && ((isValid == null) || isValid(nodeWithParent)))
                        return new BrowseNodeVisualLink(nodeWithParent, visualLink.TreeNode, true);
                }
            }
            // Once the list items run out, navigation continues into the child tree nodes of the
            // owning tree node. The Tree-only view keeps GetFirstChildNode from returning to the
            // list.
            return GetFirstChildNode(new BrowseNodeVisualLink(visualLink.TreeNode, true), BrowseNodesFormViews.Tree, isValid);
        }
        return null;
    }

    /// <summary>
    /// A tree position moves to its parent tree node, which is null for roots. A list position
    /// moves to its owning tree node whether or not that node is selected. A rejected candidate
    /// gives null, and there is no search further up.
    /// </summary>
    IBrowseNode IBrowseNodesControlCommunication.GetParentNode(IBrowseNode browseNode, Func<object, bool> isValid)
    {
        var visualLink = browseNode as BrowseNodeVisualLink;
        if (visualLink == null)
            return null;

        if (visualLink.ChildNodeInList == null)
        {
            var parentTreeNode = visualLink.TreeNode.Parent;
            if ((parentTreeNode != null) && ((isValid == null) || isValid(parentTreeNode)))
                return new BrowseNodeVisualLink(parentTreeNode, parentTreeNode.TreeView != null);
        }
        else if ((isValid == null) || isValid(visualLink.TreeNode))
        {
            return new BrowseNodeVisualLink(visualLink.TreeNode, visualLink.TreeNode.TreeView != null);
        }
        return null;
    }

    /// <summary>
    /// For a tree position, walks back through earlier siblings that isValid accepts. For a list
    /// position, walks back through earlier list items in the same list.
    /// </summary>
    IBrowseNode IBrowseNodesControlCommunication.GetPreviousNode(IBrowseNode browseNode, Func<object, bool> isValid)
    {
        var visualLink = browseNode as BrowseNodeVisualLink;
        if (visualLink == null)
            return null;

        if (visualLink.ChildNodeInList == null)
        {
            for (var treeNode = visualLink.TreeNode.PrevNode; treeNode != null; treeNode = treeNode.PrevNode)
            {
                if ((isValid == null) || isValid(treeNode))
                    return new BrowseNodeVisualLink(treeNode, treeNode.TreeView != null);
            }

            // Reached only when no earlier sibling was accepted. If the immediately previous
            // sibling is the selected tree node, the step lands on the last qualifying item of its
            // list.
            var previousTreeNode = visualLink.TreeNode.PrevNode;
            if ((previousTreeNode != null) && (nodesTreeView.SelectedNode == previousTreeNode))
            {
                for (var index = nodesListView.Items.Count - 1; index >= 0; index--)
                {
                    var nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(nodesListView.Items[index]);
                    if ((nodeWithParent != null) && ((isValid == null) || isValid(nodeWithParent)))
                        return new BrowseNodeVisualLink(nodeWithParent, previousTreeNode, true);
                }
            }
        }
        else if (nodesTreeView.SelectedNode == visualLink.TreeNode)
        {
            var listViewItem = GetListViewItemFor(visualLink.ChildNodeInList);
            var listView = listViewItem?.ListView;
            if (listView != null)
            {
                // From the first item the loop does not run, and the method returns null without
                // stepping back to the tree.
                for (var index = listViewItem.Index - 1; index >= 0; index--)
                {
                    var nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(listView.Items[index]);
                    if ((nodeWithParent != null) && ((isValid == null) || isValid(nodeWithParent)))
                        return new BrowseNodeVisualLink(nodeWithParent, visualLink.TreeNode, true);
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Moves focus back to the view recorded in the tag; a tag that is not a Control is ignored,
    /// and focus is not reassigned when it is already there.
    /// </summary>
    void IBrowseNodesControlCommunication.FocusLastSelectedNodeControl()
    {
        var lastControl = searchToolStripComboBox.Tag;
        if (!ReferenceEquals(ActiveControl, lastControl))
        {
            var control = lastControl as Control;
            if (control != null)
                ActiveControl = control;
        }
    }

    /// <summary>
    /// A tree position focuses the tree and delegates selection with the tree and list node kinds
    /// combined, returning that call's result. A list position succeeds only when its tree node is
    /// selected and the item exists. In that case it focuses the list, marks the item focused and
    /// scrolls to it, while the list's selection is left as it is. Any other case returns false.
    /// </summary>
    bool IBrowseNodesControlCommunication.SelectNodeAndFocusNode(IBrowseNode browseNode)
    {
        var visualLink = browseNode as BrowseNodeVisualLink;
        if (visualLink == null)
            return false;

        if (visualLink.ChildNodeInList == null)
        {
            if (ActiveControl != nodesTreeView)
                ActiveControl = nodesTreeView;
            return SelectNodeAndAfterLoadChildrenCallCallBack(visualLink.TreeNode, _showTreeNodeKinds | _showListNodeKinds, null, true, false);
        }

        if (nodesTreeView.SelectedNode == visualLink.TreeNode)
        {
            var listViewItem = GetListViewItemFor(visualLink.ChildNodeInList);
            if (listViewItem != null)
            {
                if (ActiveControl != nodesListView)
                    ActiveControl = nodesListView;
                listViewItem.Focused = true;
                nodesListView.EnsureVisible(listViewItem.Index);
                return true;
            }
        }
        return false;
    }

    void IBrowseNodesControlCommunication.SetHighlightedNode(IBrowseNode browseNode, bool highLight)
    {
        var visualLink = browseNode as BrowseNodeVisualLink;
        if (visualLink == null)
            return;

        // Tree positions get a special style when highlighted. When unhighlighted, they get back
        // the style saved in TreeNodeStyleBackup.
        if (visualLink.ChildNodeInList == null)
        {
            if (highLight)
            {
                SetSpecialStyle(visualLink.TreeNode, false, false, true, null);
                return;
            }
            var nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(visualLink.TreeNode);
            // Nothing is restored when no backup exists. Clearing the backup afterwards makes a
            // repeated unhighlight a no-op.
            if (nodeWithParent?.TreeNodeStyleBackup != null)
            {
                nodeWithParent.TreeNodeStyleBackup.SetStyleOf(visualLink.TreeNode, true, true);
                nodeWithParent.TreeNodeStyleBackup = null;
                SetSpecialStyle(visualLink.TreeNode, null);
            }
        }
        else if (nodesTreeView.SelectedNode == visualLink.TreeNode)
        {
            // For a list position the item style is recomputed by _typeDescriptions, when set, for
            // either value of highLight, and only while the owning tree node is selected.
            var listViewItem = GetListViewItemFor(visualLink.ChildNodeInList);
            if (listViewItem != null)
                _typeDescriptions?.UpdateNodeStyle(listViewItem, BrowseNodesFormView.List, nodesListView);
        }
    }

    /// <summary>
    /// Derives the focused position from the view stored in the tag. For a TreeView it is that
    /// view's selected node. For a ListView it is the focused item, placed under nodesTreeView's
    /// selected node. Any other tag, or a missing selection, gives null.
    /// </summary>
    IBrowseNode IBrowseNodesControlCommunication.GetFocusedNode()
    {
        var lastControl = searchToolStripComboBox.Tag;

        var treeView = lastControl as TreeView;
        if (treeView != null)
        {
            var treeNode = treeView.SelectedNode;
            if (treeNode != null)
                return new BrowseNodeVisualLink(treeNode, true);
            return null;
        }

        var listView = lastControl as ListView;
        if (listView != null)
        {
            var selectedTreeNode = nodesTreeView.SelectedNode;
            if (selectedTreeNode != null)
            {
                var nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(listView.FocusedItem);
                if (nodeWithParent != null)
                    return new BrowseNodeVisualLink(nodeWithParent, selectedTreeNode, true);
            }
        }
        return null;
    }

    /// <summary>
    /// A linear scan comparing each item's BrowseNodeWithParent with ==, which returns the first
    /// match or null; its cost grows with the list length.
    /// </summary>
    [CanBeNull]
    private ListViewItem GetListViewItemFor([NotNull] BrowseNodeWithParent nodeWithParent)
    {
        return nodesListView.Items.Cast<ListViewItem>()
            .FirstOrDefault(item => BrowseNodeWithParent.GetNodeWithParent(item) == nodeWithParent);
    }

    /// <summary>
    /// Together with ShouldSerializeContextMenuStrip, this follows the WinForms
    /// Reset/ShouldSerialize pattern: the designer writes the property only when it differs from
    /// the initial strip, and Reset restores that strip.
    /// </summary>
    protected void ResetContextMenuStrip()
    {
        ContextMenuStrip = _initialContextMenuStrip;
    }

    protected bool ShouldSerializeContextMenuStrip()
    {
        return !ReferenceEquals(ContextMenuStrip, _initialContextMenuStrip);
    }

    /// <summary>
    /// Same pattern for Size, compared by value against the size captured at start.
    /// </summary>
    protected void ResetSize()
    {
        Size = _initialSize;
    }

    protected bool ShouldSerializeSize()
    {
        return Size != _initialSize;
    }

    /// <summary>
    /// Starts the control when the parent form becomes visible, if
    /// StartAfterShowAndStopAfterClosing is set; hiding the form does not stop it.
    /// </summary>
    private void ParentForm_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e)
    {
        if (StartAfterShowAndStopAfterClosing)
        {
            var form = ParentForm;
            if ((form != null) && (form.Visible))
                Start();
        }
    }

    private void ParentForm_FormClosed([NotNull] object sender, [NotNull] FormClosedEventArgs e)
    {
        // The matching stop runs only on close, under the same flag.
        if (StartAfterShowAndStopAfterClosing)
            Stop();
    }

    /// <summary>
    /// An options change that came in before the handle existed is applied now that it does. Then
    /// the control is activated if AutoStart or a deferred start request is set.
    /// </summary>
    private void BrowseNodesControl_HandleCreated([NotNull] object sender, [NotNull] EventArgs e)
    {
        if (_reOptionsChanged)
            OptionsChanged();

        if ((AutoStart) || (_startAfterCreateHandle))
            IsActive = true;
    }

    private void BrowseNodesControl_HandleDestroyed([NotNull] object sender, [NotNull] EventArgs e)
    {
        IsActive = false;
    }

    /// <summary>
    /// The button's Tag names the view it adds from. After adding, focus returns to that view, and
    /// the OK and add buttons are refreshed for it.
    /// </summary>
    private void addButton_Click([NotNull] object sender, [NotNull] EventArgs e)
    {
        var button = sender as Button;
        if (button == null)
            return;

        AddButtonClickI(button);

        var item = button.Tag as Control;
        if (item != null)
            ActiveControl = item;
        UpdateOkButton(false);
        UpdateAddButtons(item, false);
    }

    /// <summary>
    /// Collects candidates from the view named by the button's Tag: every selected list item, or
    /// the single selected tree node. A candidate is kept only if its Kinds shares a bit with
    /// _allowedSelectedKinds and GetSelectable accepts it. For example, if Kinds has no bit in
    /// common with the allowed kinds, the AND is 0 and the candidate is dropped. Kept nodes are
    /// marked IsSelected and passed to UpdateItems for the selected-nodes list. A Tag matching
    /// neither view leaves the collection empty.
    /// </summary>
    private void AddButtonClickI([NotNull] Control button)
    {
        var nodes = new Collection<BrowseNodeWithParent>();
        if (button.Tag == nodesListView)
        {
            foreach (ListViewItem item in nodesListView.SelectedItems)
            {
                if (item != null)
                {
                    var nodeWithParent = item.Tag as BrowseNodeWithParent;
                    if ((nodeWithParent != null) && ((nodeWithParent.Kinds & _allowedSelectedKinds) != 0) &&
                        (BrowseNodeWithParent.GetSelectable(_browseable, nodeWithParent, _allowedSelectedKinds, _selectableFilter)))
                    {
                        nodes.Add(nodeWithParent);
                    }
                }
            }
        }
        else if (button.Tag == nodesTreeView)
        {
            var browseNode = nodesTreeView.SelectedNode;
            if (browseNode != null)
            {
                var nodeWithParent = browseNode.Tag as BrowseNodeWithParent;

                if ((nodeWithParent != null) && ((nodeWithParent.Kinds & _allowedSelectedKinds) != 0) &&
                    (BrowseNodeWithParent.GetSelectable(_browseable, nodeWithParent, _allowedSelectedKinds, _selectableFilter)))
                {
                    nodes.Add(nodeWithParent);
                }
            }
        }
        foreach (var browseNodeWithParent in nodes)
        {
            browseNodeWithParent.IsSelected = true;
        }
        UpdateItems(selectedNodesListView, null, nodes, BrowseNodesFormView.Selected, _allowedSelectedKinds, false, false, false, true,
            _options.ShowNodePathInToolTip, _selectedNodesListToolTipStyle);
    }

    /// <summary>
    /// Adds the same nodes as the plain add button, then their subtrees. From the list, the
    /// subtrees come from the selected items, or from the focused item when nothing is selected,
    /// under _selectedTreeNode. From the tree, the subtree comes from the selected tree node. These
    /// nodes are not filtered by kind before being passed to AddSubtree.
    /// </summary>
    private void addSubtreeButton_Click([NotNull] object sender, [NotNull] EventArgs e)
    {
        var button = sender as Button;
        if (button == null)
            return;

        AddButtonClickI(button);

        if (button.Tag == nodesListView)
        {
            var nodes = new Collection<BrowseNodeWithParent>();
            if (nodesListView.SelectedItems.Count > 0)
            {
                foreach (var selectedItem in nodesListView.SelectedItems)
                {
                    // SelectedItems enumerates as object here, so each entry is cast to
                    // ListViewItem.
                    var nodeWithParent = BrowseNodeWithParent.GetNodeWithParent((ListViewItem)selectedItem);
                    if (nodeWithParent != null)
                    {
                        nodes.Add(nodeWithParent);
                    }
                }
            }
            else
            {
                var nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(nodesListView.FocusedItem);
                if (nodeWithParent != null)
                {
                    nodes.Add(nodeWithParent);
                }
            }
            AddSubtree(_selectedTreeNode, nodes, false);
        }
        else if (button.Tag == nodesTreeView)
        {
            AddSubtree(nodesTreeView.SelectedNode, null, false);
        }
        var item = button.Tag as Control;
        if (item != null)
            ActiveControl = item;
    }

    private void addNewNodeToolStripSplitButton_DropDownItemClicked([NotNull] object sender, [NotNull] ToolStripItemClickedEventArgs e)
    {
        var splitButton = sender as ToolStripSplitButton;
        if (splitButton == null)
            return;
        // The clicked drop-down entry becomes the split button's default action.
        SetDefaultItemOnAddNewButton(splitButton, e.ClickedItem);
    }

    /// <summary>
    /// With no default item, the button shows the formatted no-addable-type text and a fixed image
    /// key. Otherwise it copies the item's text and image key. Image scaling is turned off in both
    /// cases.
    /// </summary>
    private void SetDefaultItemOnAddNewButton([NotNull] ToolStripSplitButton splitButton, [CanBeNull] ToolStripItem defaultItem)
    {
        splitButton.DefaultItem = defaultItem;
        splitButton.ImageScaling = ToolStripItemImageScaling.None;
        if (defaultItem == null)
        {
            // A malformed format string in _addNewNodeMenuItemTextFormat makes string.Format throw
            // FormatException.
            splitButton.Text = string.Format(CultureInfo.CurrentCulture, _addNewNodeMenuItemTextFormat, _addNewNodeNoAddableTypeText);
            splitButton.ImageKey = @"AddNewNode";
        }
        else
        {
            splitButton.Text = defaultItem.Text;
            splitButton.ImageKey = defaultItem.ImageKey;
        }
    }

    private void addNewNodeToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
    {
        // The new node goes under the selected tree node. A combo selection that is not a
        // BrowseTypeDescriptionWithKind is passed on as null.
        AddNewNode(nodesTreeView.SelectedNode, addNewNodeTypeStripComboBox.SelectedItem as BrowseTypeDescriptionWithKind, null);
    }

    #region Branches property grid

    private void branchesFilterPropertyGrid_Enter([NotNull] object sender, [NotNull] EventArgs e)
    {
        // Entering the grid refreshes the filter buttons with true, and leaving it refreshes them
        // with false.
        UpdateBranchesFilterButtons(true);
    }

    private void branchesFilterPropertyGrid_Leave([NotNull] object sender, [NotNull] EventArgs e)
    {
        UpdateBranchesFilterButtons(false);
    }

    private void branchesFilterPropertyGrid_PropertyValueChanged([NotNull] object s, [NotNull] PropertyValueChangedEventArgs e)
    {
        // Slot 0 of _filterPropertyChanged records branch-filter edits; slot 1 records leaf-filter
        // edits.
        _filterPropertyChanged[0] = true;
        UpdateBranchesFilterButtons(false);
    }

    private void branchesFilterPropertyGrid_SelectedObjectsChanged([NotNull] object sender, [NotNull] EventArgs e)
    {
        // The grid is disabled when it has no object. When enabled, its value area uses the list's
        // background color; otherwise it uses the grid's own back color.
        branchesFilterPropertyGrid.Enabled = (branchesFilterPropertyGrid.SelectedObject != null);
        branchesFilterPropertyGrid.ViewBackColor = (branchesFilterPropertyGrid.Enabled) ?
            nodesListView.BackColor :
            branchesFilterPropertyGrid.BackColor;
        UpdateBranchesFilterButtons(false);
    }

    #endregion

    #region Form stuff

    /// <summary>
    /// Runs only if no earlier handler cancelled the close, and validates only an OK result. In
    /// Selectable mode it raises Oking with the selected paths, and a subscriber can keep the form
    /// open by setting Cancel. In NodeIdentification mode it validates the typed id, shows a
    /// message and cancels on failure, and stores the id as _selectedNodeId on success.
    /// </summary>
    private void BrowseNodesForm_FormClosing([NotNull] object sender, [NotNull] FormClosingEventArgs e)
    {
        if (e.Cancel)
            return;

        var form = sender as Form;
        if (form == null)
            return;

        // Kind of a validation. ClientUtils.IsEnumValid would be more correct way but unusable due to [Flags].
        if (form.DialogResult == DialogResult.OK)
        {
            switch (_mode)
            {
                case BrowseNodesFormMode.Selectable:
                    // The handler is looked up in the component's Events list, so nothing is
                    // raised when no subscriber exists.
                    var okingHandler = (EventHandler<BrowseValidationEventArgs>) Events[OkingKey];
                    if (okingHandler != null)
                    {
                        var eventArgs = new BrowseValidationEventArgs(SelectedNodePaths) { Cancel = false };
                        okingHandler(this, eventArgs);
                        if (eventArgs.Cancel)
                            e.Cancel = true;
                    }
                    break;
                case BrowseNodesFormMode.NodeIdentification:
                    if (NodeIdentification == null)
                    {
                        // Without a NodeIdentification to validate against, the close is refused
                        // after a message.
                        ShowMessage(null, BrowseNodesTextId.ArgumentNullExceptionTextFormat, "NodeIdentification");
                        e.Cancel = true;
                        break;
                    }
                    if (nodeIdentificationTextBox.Text == null)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        string errorMessage;
                        if (!NodeIdentification.ValidateNodeId(nodeIdentificationTextBox.Text, out errorMessage))
                        {
                            ShowMessage(BrowseNodeWithParent.GetNodeWithParent(_selectedTreeNode),
                                BrowseNodesTextId.MessageBoxTextFormat, errorMessage);
                            e.Cancel = true;
                        }
                        else
                        {
                            _selectedNodeId = nodeIdentificationTextBox.Text;
                        }
                    }
                    break;
            }
        }
    }

    private void leavesFilterPropertyGrid_PropertyValueChanged([NotNull] object s, [NotNull] PropertyValueChangedEventArgs e)
    {
        _filterPropertyChanged[1] = true;
        UpdateLeavesFilterButtons(true);
    }

    #endregion

    private void nodeIdentificationTextBox_TextChanged([NotNull] object sender, [NotNull] EventArgs e)
    {
        UpdateOkButton(false);
    }

    private void nodesTreeView_AfterCollapse([NotNull] object sender, [NotNull] TreeViewEventArgs e)
    {
        // Refreshes the node's image after its expand state changes; nothing happens when
        // _typeDescriptions is null.
        _typeDescriptions?.UpdateTreeNodeImage(e.Node, BrowseNodesFormView.Tree, nodesTreeView, _nodesTreeToolTipStyle);
    }

    private void nodesTreeView_AfterExpand([NotNull] object sender, [NotNull] TreeViewEventArgs e)
    {
        _typeDescriptions?.UpdateTreeNodeImage(e.Node, BrowseNodesFormView.Tree, nodesTreeView, _nodesTreeToolTipStyle);
    }

    /// <summary>
    /// Asks _nodePresentation to create a child of parent.Node and adds a matching
    /// BrowseNodeWithParent. The result is null when the parent has no node, the presentation
    /// declines, the new id is null, or a node with the resulting path already exists; in that last
    /// case an error message is shown. notUsed is true only when the parent has no node or the
    /// presentation declined. On success NodesChanged is raised.
    /// </summary>
    [CanBeNull]
    private BrowseNodeWithParent CreateNodeBeforeEditLabel([NotNull] BrowseNodeWithParent parent, [NotNull] Type type,
        [CanBeNull] object creationInfo, out bool notUsed)
    {
        // Preset so the early return for a parent without a node reports the request as unused.
        notUsed = true;
        if ((parent.Node == null))
            return null;
        object newNodeId;
        bool processChildren;
        notUsed = !_nodePresentation.CreateNode(parent.Node, type, creationInfo, this, out newNodeId, out processChildren);
        if (notUsed)
            return null;
        if (newNodeId == null)
            return null;

        // The new path is the parent's path plus the new id. For example, parent path [A, B] and
        // id C give [A, B, C], which is then looked up for a duplicate.
        var nodePath = parent.NodePath.NodePath.ToArray().AppendOne(newNodeId);

        if (FindNodeWithParentByNodePath(nodePath.ToArray(), false, null, false, false, true, null) != null)
        {
            var message = GetMessage(BrowseNodesTextId.ErrCreateNodeReturnsMatchEqualsNodeTextFormat, newNodeId.ToString());
            ShowMessage(BrowseNodeWithParent.GetNodeWithParent(_selectedTreeNode), BrowseNodesTextId.MessageBoxTextFormat, message);
            return null;
        }

        var newNodeWithParent = parent.AddNode(BrowseNodeKinds.None, type, null, true, true, true);
        // When the presentation asks for its children to be processed, AutoExpandProcessed is
        // reset to null on the new node.
        if (processChildren)
            newNodeWithParent.AutoExpandProcessed = null;
        newNodeWithParent.SetNode(_browseable, newNodeId, true, _nodePathTracker);
        NodesChanged();

        return newNodeWithParent;
    }
}
