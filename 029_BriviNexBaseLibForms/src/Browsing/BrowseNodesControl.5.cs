/*
 * Partial WinForms user control that browses a node hierarchy in a tree view, a node list view and
 * a selected-nodes list. It fills the tools drop-down for the current node and finds which tree
 * node or list item still carries a node. It adds new nodes to the tree or the list and walks
 * sequences of node paths one call at a time, handing continuation parameters to Call between
 * steps. Child browsing runs on background threads that are tagged with _isActiveGuid.
 * OptionsChanged turns the option flags into panel layout, column sizes, focus and delay settings.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;


namespace BriviNex.BaseLib.Forms.Browsing
{
 /// <summary>
 /// User control for browsing server nodes.
 /// </summary>
 public partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation,
  IBrowseNodesControl, IBrowseErrorsProducer
 {
  /// <summary>
  /// Gets the context node (with parent) for specified context menu strip.
  /// </summary>
  /// <param name="contextMenuStrip">Context menu strip.</param>
  [CanBeNull]
  private BrowseNodeWithParent GetContextNodeWithParent([NotNull] ContextMenuStrip contextMenuStrip)
  {
   ContractUtils.RequiresNotNull(contextMenuStrip, "contextMenuStrip");
   BrowseNodeWithParent nodeWithParent = null;
   return nodeWithParent;
  }

  private void nodeContextMenuStrip_Opening([NotNull] object sender, [NotNull] CancelEventArgs e)
  {
   ContractUtils.RequiresNotNull(sender, "sender");
   ContractUtils.RequiresNotNull(e, "e");
  }

  private void toolsToolStripDropDownButton_DropDownOpening([NotNull] object sender, [NotNull] EventArgs e)
  {
   ContractUtils.RequiresNotNull(sender, "sender");
   ContractUtils.RequiresNotNull(e, "e");
  }

  /// <summary>
  /// Rebuilds the tools drop-down for the node behind the button's Tag: the selected node when Tag
  /// is a TreeView, or the focused item when it is a ListView. Returns true only when real tool
  /// items, not the placeholder, are shown. The last node filled is kept in _toolsNode, so repeated
  /// openings on the same node reuse the existing items instead of asking _nodePresentation again.
  /// </summary>
  private bool FillDropDownItems()
  {
   object node = null;
   TreeView treeView = toolsToolStripDropDownButton.Tag as TreeView;
   if (treeView != null)
   {
    node = BrowseNodeWithParent.GetNode(treeView.SelectedNode);
   }
   else
   {
    ListView listView = toolsToolStripDropDownButton.Tag as ListView;
    if (listView != null)
    {
     node = BrowseNodeWithParent.GetNode(listView.FocusedItem);
    }
   }

   // Same node as the last fill: the existing items are answered from. For example, one item that
   // is noToolsToolStripMenuItem gives false, and two or more items give true. When the node is
   // null and the list is empty, the code falls through and rebuilds, which adds the placeholder.
   if (node == _toolsNode)
   {
    int count = toolsToolStripDropDownButton.DropDownItems.Count;
    if ((node != null) ||

     (count > 0))
    {
     if (count > 1)
      return true;

     if (count == 0)
      return false;

     return (toolsToolStripDropDownButton.DropDownItems[0] != noToolsToolStripMenuItem);
    }
   }

   bool isEmpty = true;
   // Items of the previous node are removed before the new ones are added, so the menus of two
   // nodes never mix.
   toolsToolStripDropDownButton.DropDownItems.Clear();
   if (node != null)
   {
    // Materialised once so the presentation's sequence is enumerated a single time for both the
    // Any test and AddRange.
    var toolStripItems = _nodePresentation.GetContextMenuItems(node).ToArray();
    if (toolStripItems.Any())
    {
     toolsToolStripDropDownButton.DropDownItems.AddRange(toolStripItems);
     isEmpty = false;
    }
   }
   if (isEmpty)
   {
    // A null node or a node with no menu items still shows the placeholder, so the drop-down is
    // never empty.
    toolsToolStripDropDownButton.DropDownItems.Add(noToolsToolStripMenuItem);
   }
   // Stored only after a rebuild, so the cache check above compares against the node whose items
   // are actually shown.
   _toolsNode = node;
   return !isEmpty;
  }

  private void BrowseNodesControl_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e)
  {
   ContractUtils.RequiresNotNull(sender, "sender");
   ContractUtils.RequiresNotNull(e, "e");
  }

  private void expandAllSublevelsButton_Click([NotNull] object sender, [NotNull] EventArgs e)
  {
   ContractUtils.RequiresNotNull(sender, "sender");
   ContractUtils.RequiresNotNull(e, "e");
  }

  private void expandThisLevelButton_Click([NotNull] object sender, [NotNull] EventArgs e)
  {
   ContractUtils.RequiresNotNull(sender, "sender");
   ContractUtils.RequiresNotNull(e, "e");
  }

  private void viewNodeErrorsToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
  {
   ContractUtils.RequiresNotNull(sender, "sender");
   ContractUtils.RequiresNotNull(e, "e");
  }

  private void selectAllToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
  {
   ContractUtils.RequiresNotNull(sender, "sender");
   ContractUtils.RequiresNotNull(e, "e");
  }

  private void selectNoneToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
  {
   ContractUtils.RequiresNotNull(sender, "sender");
   ContractUtils.RequiresNotNull(e, "e");
  }

  private void invertSelectionToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
  {
   ContractUtils.RequiresNotNull(sender, "sender");
   ContractUtils.RequiresNotNull(e, "e");
  }

  private void nodeContextMenuStrip_Closed([NotNull] object sender, [NotNull] ToolStripDropDownClosedEventArgs e)
  {
   ContractUtils.RequiresNotNull(sender, "sender");
   ContractUtils.RequiresNotNull(e, "e");
  }

  private void ShowHint([NotNull] IWin32Window control, Rectangle itemBounds, Point offset, bool rightPosition,
   [NotNull] BrowseNodeWithParent nodeWithParent)
  {
   ContractUtils.RequiresNotNull(control, "control");
   ContractUtils.RequiresNotNull(nodeWithParent, "nodeWithParent");
  }

  private void HideHint([NotNull] Control control)
  {
   ContractUtils.RequiresNotNull(control, "control");
  }

  private void hintToolTip_Draw([NotNull] object sender, [NotNull] DrawToolTipEventArgs e)
  {
   ContractUtils.RequiresNotNull(sender, "sender");
   ContractUtils.RequiresNotNull(e, "e");
  }

  private void stopAddSubtreeToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
  {
   ContractUtils.RequiresNotNull(sender, "sender");
   ContractUtils.RequiresNotNull(e, "e");
  }

  private void stopSetSelectedToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
  {
   ContractUtils.RequiresNotNull(sender, "sender");
   ContractUtils.RequiresNotNull(e, "e");
  }

  private void stopOperationToolStripDropDownButton_Click([NotNull] object sender, [NotNull] EventArgs e)
  {
   ContractUtils.RequiresNotNull(sender, "sender");
   ContractUtils.RequiresNotNull(e, "e");
  }

  private void AddNewNodeTypeStripComboBox_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
  {
   ContractUtils.RequiresNotNull(sender, "sender");
   ContractUtils.RequiresNotNull(e, "e");
  }

  private void AddNewNodeTypeToolStripComboBox_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
  {
   ContractUtils.RequiresNotNull(sender, "sender");
   ContractUtils.RequiresNotNull(e, "e");
  }

  private void selectedNodesListView_MouseDown([NotNull] object sender, [NotNull] MouseEventArgs e)
  {
   ContractUtils.RequiresNotNull(sender, "sender");
   ContractUtils.RequiresNotNull(e, "e");
  }

  [CanBeNull]
  private ListViewItem GetValidFocusedListViewItem()
  {
   // Prefers the focused item when GetNode yields a node for it. Otherwise it falls back to the
   // item remembered in _nodesListViewFocusedItemBeforeBeginEdit, which AddNewNode sets before
   // starting a label edit on a new item. Returns null when neither qualifies.
   ListViewItem listViewItem = nodesListView.FocusedItem;
   if (listViewItem == null)
    return null;
   if (BrowseNodeWithParent.GetNode(listViewItem) != null)
    return listViewItem;
   if (_nodesListViewFocusedItemBeforeBeginEdit == null)
    return null;
   if (BrowseNodeWithParent.GetNode(_nodesListViewFocusedItemBeforeBeginEdit) != null)
    return _nodesListViewFocusedItemBeforeBeginEdit;
   return null;
  }

  [CanBeNull]
  private TreeNode GetValidSelectedTreeNode()
  {
   // Checks the remembered selected tree node and then only its direct parent, one level up and no
   // further. Returns null if neither carries a node.
   TreeNode selectedNode = _selectedTreeNode;
   if (selectedNode == null)
    return null;
   if (BrowseNodeWithParent.GetNode(selectedNode) != null)
    return selectedNode;
   selectedNode = selectedNode.Parent;
   if (selectedNode == null)
    return null;
   if (BrowseNodeWithParent.GetNode(selectedNode) != null)
    return selectedNode;
   return null;
  }

  [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
  private void AddNewNode([CanBeNull] TreeNode parentTreeNode,
   [CanBeNull] BrowseTypeDescriptionWithKind descriptionKind)
  {
   // Any missing input makes the call a silent no-op: no parent, no description, a parent Tag that
   // is not a BrowseNodeWithParent, or a description without ThisType.
   if (parentTreeNode == null)
    return;

   if (descriptionKind == null)
    return;

   BrowseNodeWithParent parentNode = parentTreeNode.Tag as BrowseNodeWithParent;
   if (parentNode == null)
    return;
   if (descriptionKind.Description.ThisType == null)
   {
    return;
   }
   bool immediateAdd;
   // immediateAdd decides the path taken. When it is true the node is created here through AddNode
   // and the views are updated directly. Otherwise the node returned by CreateNodeBeforeEditLabel
   // is handed to the AfterAddNewNodeTo* helpers.
   BrowseNodeWithParent newNode = CreateNodeBeforeEditLabel(parentNode, descriptionKind.Description.ThisType,
    out immediateAdd);
   if (immediateAdd)
   {
    newNode = parentNode.AddNode(descriptionKind.Kinds, descriptionKind.Description.ThisType, true, true, true);
    // Views are updated only when _typeDescriptions is set. Otherwise the node exists in the
    // parent node but is not shown here.
    if (_typeDescriptions != null)
    {
     Collection<BrowseNodeWithParent> collection =
      new Collection<BrowseNodeWithParent> { newNode };
     // The list wins only when it is visible, the add button is bound to it through its Tag, and
     // the node's kinds overlap the list kinds. Otherwise the tree is used if the kinds overlap
     // the tree kinds.
     bool addNodeOnListView = (nodesListView.Visible &&
      (addNewNodeToolStripButton.Tag == nodesListView) &&
      ((_showListNodeKinds & newNode.Kinds) != 0));
     if (!addNodeOnListView && ((_showTreeNodeKinds & newNode.Kinds) != 0))
     {
      TreeNode newTreeNode = UpdateItems(nodesTreeView, parentTreeNode,
       collection, BrowseNodesFormViews.Tree,
       descriptionKind.Kinds, false, true, _options.MaxErrorMessageCountInToolTipInNodesTree);
      // A collapsed parent is expanded first so its children are read before editing starts. The
      // callback registered on the parent node carries the new tree node and a fresh line guid, so
      // AddNewNodeContinue can run after that read. An already expanded parent continues at once.
      if (newTreeNode != null)
      {
       // maybe (probably) it still needs to be expanded
       if (!parentTreeNode.IsExpanded)
       {
        // preserve the callBack set so that AddNewNodeContinue
        // gets called after this job is finished.
        parentNode.SetCallBack(_showListNodeKinds | BrowseNodeKinds.Branch,
         new BrowseNodesCallBackMethod(Call),
         new AddNewNodeContiueCallBackParameters(newTreeNode, _isActiveGuid,
          GenerateNewLineGuid(ref _addNewTreeNodeLineGuid, BrowseNodesControlStatus.None)));

        // directly expand here and set editing label mode from
        // AddNewNodeContinue when job of reading childs is done
        parentTreeNode.Expand();
       }
       else
       {
        AddNewNodeContinue(newTreeNode);
       }
      }
     }
     // add node directly on list
     else if (addNodeOnListView ||
      ((_showListNodeKinds & newNode.Kinds) != 0))
     {
      ListViewItem listViewItem = UpdateItems(nodesListView, parentNode, collection, BrowseNodesFormViews.List,
       descriptionKind.Kinds, false, false, true, false, _options.MaxErrorMessageCountInToolTipInNodesList);
      if (listViewItem != null)
      {
       // Focus is moved to the list before the item is focused and edited, so the label edit
       // starts in the active control.
       if (!nodesListView.ContainsFocus)
       {
        NodesListViewSelect();
       }
       if (nodesListView.FocusedItem == null)
       {
        _nodesListViewFocusedItemBeforeBeginEdit = null;
       }
       else
       {
        // The previously focused item is remembered only when it carries a node. An item without a
        // node leaves the earlier value in place, so GetValidFocusedListViewItem keeps a usable
        // fallback during the edit.
        object tag = BrowseNodeWithParent.GetNode(nodesListView.FocusedItem);
        if (tag != null)
        {
         _nodesListViewFocusedItemBeforeBeginEdit = nodesListView.FocusedItem;
        }
       }
       // Order matters: focus the new item, let selection handling run, scroll it into view, then
       // start the label edit on it.
       FocusItem(listViewItem, true);
       NodesListViewSelectedIndexChanged(nodesListView, false);
       if (nodesListView.FocusedItem != null)
       {
        nodesListView.EnsureVisible(nodesListView.FocusedItem.Index);
       }
       listViewItem.BeginEdit();
      }
     }
    }
   }
   else
   {
    // The deferred path needs a node from CreateNodeBeforeEditLabel. A null result ends the add
    // without touching the views.
    if (newNode == null)
     return;

    bool addNodeOnListView = (nodesListView.Visible &&
     (addNewNodeToolStripButton.Tag == nodesListView) &&
     ((_showListNodeKinds & newNode.Kinds) != 0));
    // Same tree-or-list choice as in the immediate path, applied to the node returned by
    // CreateNodeBeforeEditLabel.
    if (!addNodeOnListView && ((_showTreeNodeKinds & newNode.Kinds) != 0))
    {
     AfterAddNewNodeToTreeView(parentTreeNode, null, null, newNode);
    }
    // add node directly on list
    else if (addNodeOnListView ||
     ((_showListNodeKinds & newNode.Kinds) != 0))
    {
     AfterAddNewNodeToListView(null, null, newNode);
    }
   }
  }

  private void AddNewNodeContinue([NotNull] TreeNode newNode)
  {
   ContractUtils.RequiresNotNull(newNode, "newNode");
  }

  private void AddNodePaths([CanBeNull] IEnumerable<IEnumerable<object>> nodePaths, AddNodeVariety variety,
   [CanBeNull] Dictionary<IEnumerable<object>, object> filters, Guid lineGuid, int index = -1)
  {
   // Processes nodePaths one path per invocation. The default index of -1 marks the first call,
   // and values below -1 are rejected. Example with two paths: a call with -1 becomes index 0,
   // sets the busy status and sends path 0. A call with 0 sends path 1. A call with 1 becomes 2,
   // runs past the end and performs the final step.
   if (nodePaths == null)
    return;
   if (index < -1)
    return;

   index++;

   // The busy status is set only on the first step, index 0. Any variety other than Selected or
   // ManuallyAdded counts as adding filters.
   if (index == 0)
   {
    BrowseNodesControlStatus busyStatus;
    switch (variety)
    {
     case AddNodeVariety.Selected:
      busyStatus = BrowseNodesControlStatus.AddingSelectedNodes;
      break;
     case AddNodeVariety.ManuallyAdded:
      busyStatus = BrowseNodesControlStatus.AddingManuallyAdded;
      break;
     default:
      busyStatus = BrowseNodesControlStatus.AddingFilters;
      break;
    }
    SetStatus(busyStatus, true, nodePaths);
   }
   // Count and ElementAt enumerate nodePaths again on every step, so the sequence must give the
   // same paths each time. With no paths, index 0 goes straight to the final step, which clears
   // the busy status set just above.
   if (index < nodePaths.Count())
   {
    IEnumerable<object> path = nodePaths.ElementAt(index);
    if (path == null)
    {
     // A null path aborts the whole sequence with an exception rather than skipping it.
     throw new InvalidOperationException(this.GetMessage(BrowseNodesTextId.ErrNodePathsContainNullNodePathTextFormat));
    }
    // The path is copied into a new list before being sent. The continuation parameters carry
    // nodePaths, variety, filters and the current index together with the active and line guids.
    Call(new SetPathWaitForCallBackParameters(BrowseNodesCallBackFunction.AddNodePath, _isActiveGuid, lineGuid, new List<object>(path),
     BrowseTerminalNodePlace.PreferList, 0, null, new AddNodePathContinueCallBackParameters(nodePaths, variety, filters, index, _isActiveGuid, lineGuid), null), false);
   }
   else // gets here at the end, also when no nodes are given
   {
    // Final step: the busy status matching the variety is cleared after the variety's own work is
    // done.
    switch (variety)
    {
     case AddNodeVariety.ManuallyAdded:
      SetStatus(BrowseNodesControlStatus.AddingManuallyAdded, false, nodePaths);
      break;
     case AddNodeVariety.Selected:
      // select nodes
      Collection<BrowseNodeWithParent> selectedNodes = _cacheRoot.FindNodePaths(nodePaths);
      foreach (BrowseNodeWithParent selectedNode in selectedNodes)
      {
       if (selectedNode != null)
        selectedNode.IsSelected = true;
      }

      UpdateItems(selectedNodesListView, null, selectedNodes,
       BrowseNodesFormViews.Selected, _allowedSelectedKinds, true, true, false, _options.ShowNodePathInToolTip,
       _options.MaxErrorMessageCountInToolTipInSelectedNodesList);
      UpdateOkButton();
      SetStatus(BrowseNodesControlStatus.AddingSelectedNodes, false, nodePaths);
     break;
     case AddNodeVariety.NodeWithBranchFilter:
      case AddNodeVariety.NodeWithLeafFilter:
       if (filters != null)
       {
        foreach (KeyValuePair<IEnumerable<object>, object> filter in filters)
        {
         if (filter.Key != null)
         {
          // Each filter key is a node path. Keys that are null or not found in the cache are
          // ignored, and the others receive the filter on the branch or leaf slot according to the
          // variety.
          BrowseNodeWithParent filterNode = _cacheRoot.FindNodePath(filter.Key);
          if (filterNode != null)
           filterNode.SetFilter(filter.Value, variety == AddNodeVariety.NodeWithBranchFilter
            ? BrowseNodeWithParent.KindIndex.Branch
            : BrowseNodeWithParent.KindIndex.Leaf);
         }
        }
       }
       SetStatus(BrowseNodesControlStatus.AddingFilters, false, nodePaths);
       break;
    }
   }
  }

  private void AddSubtree([CanBeNull] TreeNode parentNode, [CanBeNull] Collection<BrowseNodeWithParent> onlyThisNodes,
   bool resetExceptions)
  {
   // A null onlyThisNodes means the whole subtree. An empty, non-null collection means nothing to
   // add, so the call returns before any status change.
   if (parentNode == null)
    return;

   if ((onlyThisNodes != null) && !onlyThisNodes.Any())
    return;

   BrowseNodeWithParent browseNodeWithParent = BrowseNodeWithParent.GetNodeWithParent(parentNode);
   if (browseNodeWithParent != null)
   {
    SetStatus(BrowseNodesControlStatus.AddingSubtree, true, parentNode);
    // The callback is registered for all kinds before browsing starts, so the children read by
    // BrowseChildrenFrom report back through Call with these parameters. The parameters begin at
    // parentNode with an empty list of collected tree nodes.
    AddSubtreeCallBackParameters parameters = new AddSubtreeCallBackParameters(parentNode,
     parentNode, new List<TreeNode>(), onlyThisNodes,
     _isActiveGuid, GenerateNewLineGuid(_addSubtreeLineGuids));
    browseNodeWithParent.SetCallBack(BrowseNodeKinds.All, new BrowseNodesCallBackMethod(Call), parameters);

    BrowseChildrenFrom(parentNode, BrowseNodeKinds.Branch | _allowedSelectedKinds, false, false, BrowseNodeKinds.None,
     false, resetExceptions);
   }
  }

  private void BrowseChildrenFrom([CanBeNull] TreeNode parentTreeNode, BrowseNodeKinds kinds,
   bool isExpand, bool forceUpdate, BrowseNodeKinds forceRefreshView, bool selectedTreeNodeChanged,
   bool resetExceptions)
  {
   // Passes the current _isActiveGuid so the background work and its working-message threads are
   // tied to this activation of the control.
   BrowseChildrenJob(parentTreeNode, kinds, isExpand, forceUpdate,
    forceRefreshView, selectedTreeNodeChanged, resetExceptions, _isActiveGuid);
  }

  private void BrowseChildrenJob([CanBeNull] TreeNode treeNode, BrowseNodeKinds kinds, bool isExpand,
   bool forceUpdate, BrowseNodeKinds forceRefreshView, bool selectedTreeNodeChanged,
   bool resetExceptions, Guid isActiveGuid)
  {
   // Exceptions are reset before the update starts, so errors from earlier reads are not mixed
   // with the new ones.
   if (resetExceptions)
   {
    ResetExceptions();
   }
   bool isShowCandidate = false;
   BrowseNodeWithParent nodeWithParent = GetNodeWithParent(treeNode);
   if (nodeWithParent != null)
   {
    // A non-empty first guid from StartUpdate is the condition for showing the delayed working
    // message. The message is skipped while the tree node is being edited or when the node is
    // temporary.
    Guid[] guids = nodeWithParent.StartUpdate(kinds, forceUpdate);
    if (!guids[0].Equals(Guid.Empty)
     && (treeNode != null)
     && (!treeNode.IsEditing)
     && (!nodeWithParent.IsTemporary))
    {
     nodeWithParent.IsUpdating = true;
     // Background threads do not keep the process alive. The thread waits for the configured delay
     // before any message is shown.
     Thread workingThread = new Thread(ShowWorkingMessageWait)
     {
      IsBackground = true
     };
     workingThread.Start(new ShowWorkingMessageWaitParameters(
      treeNode, _delayForDisplayingWorkingText, isActiveGuid));
    }
    if (selectedTreeNodeChanged && (treeNode != null))
    {
     // Cleared on every selection change. When the requested kinds overlap the list kinds, a new
     // waiting thread replaces it and is passed itself as the target in its parameters.
     _lastListViewThread = null;
     isShowCandidate = (kinds & _showListNodeKinds) != 0;
     if (isShowCandidate)
     {
      _lastListViewThread = new Thread(ShowWorkingMessageWait)
      {
       IsBackground = true
      };
      _lastListViewThread.Start(new ShowWorkingMessageWaitParameters(
       _lastListViewThread, _delayForDisplayingWorkingText, isActiveGuid));
     }
    }
    // The work runs off the UI thread. The thread name includes the tree node text to tell
    // browsing threads apart. When no node is found for treeNode, no thread is started at all.
    Thread browseChildrenJob0Thread = new Thread(BrowseChildrenJob0)
    {
     IsBackground = true,
     Name = (treeNode == null) ? "BrowseChildrenJob" : "BrowseChildrenJob(" + treeNode.Text + ")"
    };
    browseChildrenJob0Thread.Start(new BrowseChildrenJob0Parameters(
     treeNode, isExpand, nodeWithParent, guids, isShowCandidate, forceRefreshView, isActiveGuid));
   }
  }

  private static float ColumnSize(bool showColumn, float columnWidth,
   int optionColumnWidth, out SizeType sizeType)
  {
   // Maps an option width to a table column size. Hidden gives 0 absolute. Int32.MinValue means
   // "use columnWidth as a percent". A negative value is a percent, so -30 gives 30%, and zero or
   // more is absolute, so 200 gives 200. The MinValue check must come first because negating
   // Int32.MinValue overflows.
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
   return (float)optionColumnWidth;
  }

  private static int CalculateColumnSize(float columnWidth, int optionColumnWidth)
  {
   SizeType columnType;
   // Encodes the result back into one int, with a percent as a negative and an absolute size as a
   // positive. For example, columnWidth 25 with option MinValue gives -25, option -30 gives -30,
   // and option 200 gives 200. Convert.ToInt32 rounds a float half to even.
   float columnSize = ColumnSize(true, columnWidth, optionColumnWidth, out columnType);
   if (columnType == SizeType.Percent)
    return -System.Convert.ToInt32(columnSize);
   return System.Convert.ToInt32(columnSize);
  }

  [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
  private void OptionsChanged()
  {
   // Options arriving before component initialisation are only flagged in _reOptionsChanged and
   // applied later, because the controls below do not exist yet.
   if (!_componentsAreInitialized)
   {
    _reOptionsChanged = true;
    return;
   }
   OptionsChangedSetKinds();
   // Branches count as shown in the tree when either view shows branches, or when the tree shows
   // leaves and its kinds include Branch. A filter panel is shown only when its kind of node is
   // shown somewhere.
   bool isBranchInTree = (_options.ShowTreeWithBranches ||
    _options.ShowListWithBranches ||
    (_options.ShowTreeWithLeaves && (_showTreeNodeKinds & BrowseNodeKinds.Branch) != 0));
   bool isLeafInTree = (_options.ShowTreeWithLeaves || _options.ShowListWithLeaves);
   bool isBranchesFilter = (_options.ShowBranchesFilter && isBranchInTree);
   bool isLeavesFilter = (_options.ShowLeavesFilter && isLeafInTree);
   bool isTreeVisible = (_options.ShowTreeWithBranches || _options.ShowTreeWithLeaves);
   bool isListVisible = (_options.ShowListWithBranches || _options.ShowListWithLeaves);
   bool isSelectedRight = _options.ShowSelectedNodesList && _options.SelectedListBoxOnRight;
   bool isSelectedBottom = _options.ShowSelectedNodesList && (!_options.SelectedListBoxOnRight);
   bool isLeftColumnVisible = (isTreeVisible || isBranchesFilter);
   bool isRightColumnVisible = (isListVisible || isLeavesFilter);
   bool isMebersRightColumnVisible = isSelectedRight;
   // figure where to put selected nodes list box
   int topRow, middleRow, bottomRow, buttonRow;
   // Row numbers are assigned here. Each setter below receives only whether a row number equals
   // the value it is compared with, so a panel's position depends on GetTopAndBottomControl.
   GetTopAndBottomControl(isLeftColumnVisible||isRightColumnVisible||isMebersRightColumnVisible, isSelectedBottom,
    out topRow, out middleRow, out bottomRow, out buttonRow);
   OptionsChangedSetToolBar();
   OptionsChangedSetStatusBar();
   OptionsChangedSetFormInformationPanel(topRow == 2, middleRow == 2);
   bool nodeTopIdentificationPanelVisible =
    OptionsChangedSetNodeIdentificationPanel(topRow == 6, middleRow == 6, buttonRow == 6);
   OptionsChangedSetNodeInformationPanel(nodeTopIdentificationPanelVisible, topRow == 5, middleRow == 5, bottomRow == 5,
    buttonRow == 5);

   selectedRightPanel.Visible = isMebersRightColumnVisible;
   if (isMebersRightColumnVisible)
   {
    // The selected-nodes panel is re-parented only when it sits elsewhere, so repeated option
    // changes do not add it twice.
    if (!ReferenceEquals(selectedNodesPanel.Parent, selectedRightPanel))
    {
     selectedRightPanel.Controls.Add(selectedNodesPanel);
    }
    selectedNodesPanel.BringToFront();
   }

   OptionsChangedSetTreeView(isTreeVisible);
   OptionsChangedSetTableLayout(isLeftColumnVisible,
    isRightColumnVisible, isMebersRightColumnVisible, topRow == 3, middleRow == 3, bottomRow == 3, buttonRow == 3);
   OptionsChangedSetBranchesFilterPanel(isBranchesFilter, isTreeVisible);
   OptionsChangedSetListView(isListVisible);
   OptionsChangedSetLeavesFilterPanel(isLeavesFilter, isListVisible);
   OptionsChangedSetSelectedListView(isMebersRightColumnVisible, isSelectedBottom,
    topRow == 4, middleRow == 4, bottomRow == 4, buttonRow == 4);
   OptionsChangedSetListViewView(isListVisible);
   OptionsChangedSetSelectedListViewView(isMebersRightColumnVisible || isSelectedBottom);
   // The cancel button is linked to the parent form only when that is enabled and the control is
   // already hosted in a form.
   if (LinkCancelButtonToForm && (ParentForm != null))
   {
    ParentForm.CancelButton = cancelButton;
   }
   OptionsChangedSetButtonsPanel();
   OptionsChangedSetErrorBox(topRow == 7, middleRow == 7, bottomRow == 7, buttonRow == 7);
   OptionsChangedSetToolBarSize();
   OptionsChangedSetFormMinSize(isLeftColumnVisible, isRightColumnVisible, isMebersRightColumnVisible,
    isTreeVisible, isListVisible, isBranchesFilter, isLeavesFilter, isSelectedRight, isSelectedBottom,
    nodeTopIdentificationPanelVisible);

   // Focus goes to the first visible view in the order tree, list, then selected list.
   if (isTreeVisible)
    nodesTreeView.Select();
   else if (isListVisible)
   {
    nodesListView.Select();
   }
   else
    selectedNodesListView.Select();
   // The delays are copied into fields, so later options changes take effect only for work started
   // after this call.
   _delayForDisplayingWorkingText = _options.DelayForDisplayingWorkingText;
   _delayForDisplayingWorkingTextAfterSetCurrentPath =
    _options.DelayForDisplayingWorkingTextAfterSetCurrentPath;
   _delayClearNodeInformation = _options.DelayForClearNodeInformation;
   OptionsChangedSetResetFormOptions();
   OptionsChangedSetTabOrder(isTreeVisible);
   OptionsChangedSetHintOptions();
  }
 }
}
