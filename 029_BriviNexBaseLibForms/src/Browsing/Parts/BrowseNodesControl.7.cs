/*
 * Part of a node-browsing user control: argument-checked event handlers, helpers that resolve the
 * focused list item or selected tree node to one that carries a node, adding a new node and
 * starting its label edit, adding node paths one per callback, adding a subtree, launching
 * background child-browsing jobs, column sizing and applying options to the layout. The bitmasks
 * _showTreeNodeKinds and _showListNodeKinds decide whether a node goes to the tree or the list.
 * _isActiveGuid is handed to every callback parameter and thread so later work is tied to the
 * state current when it began. Long operations set a status at their start and clear it when
 * finished.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Displaying;
#pragma warning disable 1591

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
	//=====================================================================================================================
	/// <summary>
	///   Component for browsing tree of nodes.
	/// </summary>	
	internal partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl,
		IBrowseErrorsProducer, IBrowsePresentationHost
	{
		private void expandAllSublevelsButton_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			// ContractUtils rejects a null sender or null event args, so every handler in this
			// group must be invoked with both arguments set.
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		private void expandThisLevelButton_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		private void viewNodeErrorsToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		private void selectAllToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		private void selectNoneToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		private void invertSelectionToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		private void nodeContextMenuStrip_Closed([NotNull] object sender, [NotNull] ToolStripDropDownClosedEventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		//-----------------------------------------------------------------------------------------------------------------
		private void ShowHint([NotNull] IWin32Window control, Rectangle itemBounds, Point offset, bool rightPosition,
			[NotNull] BrowseNodeWithParent nodeWithParent)
		{
			// Only the reference arguments are checked; itemBounds, offset and rightPosition are
			// value types and cannot be null.
			ContractUtils.RequiresNotNull(control, nameof(control));
			ContractUtils.RequiresNotNull(nodeWithParent, nameof(nodeWithParent));
		}

		//-----------------------------------------------------------------------------------------------------------------
		private void HideHint([NotNull] Control control)
		{
			ContractUtils.RequiresNotNull(control, nameof(control));
		}

		//-----------------------------------------------------------------------------------------------------------------
		private void hintToolTip_Draw([NotNull] object sender, [NotNull] DrawToolTipEventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		//-----------------------------------------------------------------------------------------------------------------
		private void stopAddSubtreeToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		//-----------------------------------------------------------------------------------------------------------------
		private void stopSetSelectedToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		//-----------------------------------------------------------------------------------------------------------------
		private void stopOperationToolStripDropDownButton_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		//-----------------------------------------------------------------------------------------------------------------
		private void AddNewNodeTypeStripComboBox_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		//-----------------------------------------------------------------------------------------------------------------
		private void AddNewNodeTypeStripComboBoxSelectedIndexChanged()
		{
			// The flag is true only while this method itself writes the other combo box's
			// SelectedIndex, so a change notification raised by that write returns here instead of
			// syncing back again.
			if (_addNewNodeTypeIndexChanging) return;
			if (addNewNodeTypeStripComboBox.SelectedItem != null)
			{
				// The item is matched by its displayed text rather than by copying the index, so
				// the two boxes stay in step even if their item positions differ; a result below
				// zero means no match and leaves the target box unchanged.
				int newIndex = FindIndexByDescriptionText(addNewNodeTypeToolStripComboBox,
					addNewNodeTypeStripComboBox.SelectedItem.ToString());
				if (newIndex >= 0)
				{
					_addNewNodeTypeIndexChanging = true;
					addNewNodeTypeToolStripComboBox.SelectedIndex = newIndex;
					_addNewNodeTypeIndexChanging = false;
				}
			}
		}

		//-----------------------------------------------------------------------------------------------------------------
		private void AddNewNodeTypeToolStripComboBox_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		//-----------------------------------------------------------------------------------------------------------------
		// ReSharper disable once UnusedMember.Local
		private void selectedNodesListView_MouseDown([NotNull] object sender, [NotNull] MouseEventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		//=================================================================================================================
		//-----------------------------------------------------------------------------------------------------------------
		[CanBeNull]
		private ListViewItem GetValidFocusedListViewItem()
		{
			// The focused item is accepted only if GetNode finds a node for it; otherwise the item
			// saved in _nodesListViewFocusedItemBeforeBeginEdit (which AddNewNode records just
			// before starting a label edit) is tried, under the same rule.
			ListViewItem item = nodesListView.FocusedItem;
			if (item == null)
				return null;
			if (BrowseNodeWithParent.GetNode(item) != null)
				return item;
			if (_nodesListViewFocusedItemBeforeBeginEdit == null)
				return null;
			if (BrowseNodeWithParent.GetNode(_nodesListViewFocusedItemBeforeBeginEdit) != null)
				return _nodesListViewFocusedItemBeforeBeginEdit;
			return null;
		}

		//-----------------------------------------------------------------------------------------------------------------
		[CanBeNull]
		private TreeNode GetValidSelectedTreeNode()
		{
			// Walks up exactly one level: the selected tree node is returned if it carries a node,
			// else its direct parent under the same test; a grandparent is never tried, so two
			// node-less levels give null.
			TreeNode treeNode = _selectedTreeNode;
			if (treeNode == null)
				return null;
			if (BrowseNodeWithParent.GetNode(treeNode) != null)
				return treeNode;
			treeNode = treeNode.Parent;
			if (treeNode == null)
				return null;
			if (BrowseNodeWithParent.GetNode(treeNode) != null)
				return treeNode;
			return null;
		}

		//-----------------------------------------------------------------------------------------------------------------
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		private void AddNewNode([CanBeNull] TreeNode parentTreeNode, [CanBeNull] BrowseTypeDescriptionWithKind descriptionKind)
		{
			// Any missing input (no parent tree node, no description, a parent whose Tag is not a
			// BrowseNodeWithParent, or a description without ThisType) ends the call without
			// changing anything.
			if (parentTreeNode == null)
				return;
			if (descriptionKind == null)
				return;
			BrowseNodeWithParent parentNodeWithParent = parentTreeNode.Tag as BrowseNodeWithParent;
			if (parentNodeWithParent == null)
				return;

			if (descriptionKind.Description.ThisType == null)
				return;
			bool nodeMustBeAdded;
			// CreateNodeBeforeEditLabel either asks for a new node to be added (nodeMustBeAdded
			// true, and the returned value is then replaced by AddNode's result) or hands back an
			// existing node that only has to be shown.
			BrowseNodeWithParent nodeWithParent = CreateNodeBeforeEditLabel(parentNodeWithParent, descriptionKind.Description.
				ThisType, out nodeMustBeAdded);
			if (nodeMustBeAdded)
			{
				nodeWithParent = parentNodeWithParent.AddNode(descriptionKind.Kinds, descriptionKind.Description.ThisType,
					true, true, true);
				if (_typeDescriptions != null)
				{
					Collection<BrowseNodeWithParent> onlyThisNodes = new Collection<BrowseNodeWithParent> {nodeWithParent};
					// The list view is chosen only when it is visible, the add button's Tag points
					// at nodesListView, and the node's kinds overlap the list mask; for example
					// Kinds Leaf with _showListNodeKinds Leaf gives a non-zero AND.
					bool showListView = nodesListView.Visible && addNewNodeToolStripButton.Tag == nodesListView &&
						(_showListNodeKinds & nodeWithParent.Kinds) != 0;
					// Without a list choice the tree is used whenever the tree mask covers the
					// node's kinds; the list remains the fallback if only the list mask matches.
					if (!showListView && (_showTreeNodeKinds & nodeWithParent.Kinds) != 0)
					{
						TreeNode insertedTreeNode = UpdateItems(nodesTreeView, parentTreeNode, onlyThisNodes,
							BrowseNodesFormViews.Tree, descriptionKind.Kinds, false, true,
							_options.MaxErrorMessageCountInToolTipInNodesTree);
						if (insertedTreeNode != null)
						{
							// For a collapsed parent, the continuation is registered as a callback
							// before Expand, so it is already in place when the expansion browses
							// the parent's children; the new line guid goes into the callback
							// parameters. An expanded parent continues at once.
							if (!parentTreeNode.IsExpanded)
							{
								parentNodeWithParent.SetCallBack(_showListNodeKinds | BrowseNodeKinds.Branch,
									Call, new AddNewNodeContiueCallBackParameters(insertedTreeNode, _isActiveGuid,
									GenerateNewLineGuid(ref _addNewTreeNodeLineGuid, BrowseNodesControlStatus.None)));
								parentTreeNode.Expand();
							}
							else
								AddNewNodeContinue(insertedTreeNode);
						}
					}
					else if (showListView || (_showListNodeKinds & nodeWithParent.Kinds) != 0)
					{
						ListViewItem insertedListViewItem = UpdateItems(nodesListView, parentNodeWithParent, onlyThisNodes,
							BrowseNodesFormViews.List, descriptionKind.Kinds, false, false, true, false,
							_options.MaxErrorMessageCountInToolTipInNodesList);
						if (insertedListViewItem != null)
						{
							// The list must hold focus before its items are focused and edited, so
							// it is selected first when needed.
							if (!nodesListView.ContainsFocus)
								NodesListViewSelect();
							// The previously focused item is remembered only if it carries a node,
							// so GetValidFocusedListViewItem can fall back to it while the new
							// item is being edited; a focused item without a node leaves the saved
							// value as it was.
							if (nodesListView.FocusedItem == null)
								_nodesListViewFocusedItemBeforeBeginEdit = null;
							else
							{
								object node = BrowseNodeWithParent.GetNode(nodesListView.FocusedItem);
								if (node != null)
									_nodesListViewFocusedItemBeforeBeginEdit = nodesListView.FocusedItem;
							}
							// Focus moves to the new item, selection-dependent state is refreshed,
							// the focused item is scrolled into view, and only then does label
							// editing start; the return skips the rest of the method.
							FocusItem(insertedListViewItem, true);
							NodesListViewSelectedIndexChanged(nodesListView, false);
							if (nodesListView.FocusedItem != null)
								nodesListView.EnsureVisible(nodesListView.FocusedItem.Index);
							insertedListViewItem.BeginEdit();
							return;
						}
					}
				}
			}
			else
			{
				// No node to add and none returned means there is nothing to show.
				if (nodeWithParent == null)
					return;
				bool showListView = nodesListView.Visible && addNewNodeToolStripButton.Tag == nodesListView &&
					(_showListNodeKinds & nodeWithParent.Kinds) != 0;
				// The same tree-or-list decision as above is applied to the existing node.
				if (!showListView && (_showTreeNodeKinds & nodeWithParent.Kinds) != 0)
				{
					// Include the existing node in the tree
					AfterAddNewNodeToTreeView(parentTreeNode, null, null, nodeWithParent);
					return;
				}
				if (showListView || (_showListNodeKinds & nodeWithParent.Kinds) != 0)
				{
					// Include the existing node in the list
					AfterAddNewNodeToListView(null, null, nodeWithParent);
				}
			}
		}

		//-----------------------------------------------------------------------------------------------------------------
		private void AddNewNodeContinue([NotNull] TreeNode newNode)
		{
			ContractUtils.RequiresNotNull(newNode, nameof(newNode));
		}

		//-----------------------------------------------------------------------------------------------------------------
		private void AddNodePaths([CanBeNull] IEnumerable<IEnumerable<object>> nodePaths,
			AddNodeVariety variety, [CanBeNull] Dictionary<IEnumerable<object>, object> filters, Guid lineGuid, int index = -1)
		{
			// index defaults to -1 and is incremented before use, so a first call handles element
			// 0 and a call with index k handles path k+1; values below -1 are rejected.
			if (nodePaths == null)
				return;
			if (index < -1)
				return;
			index++;
			// The starting status is set only on the first step; Selected maps to
			// AddingSelectedNodes, ManuallyAdded to AddingManuallyAdded, and every other variety
			// (both filter kinds) to AddingFilters, matching the statuses cleared at the end.
			if (index == 0)
			{
				BrowseNodesControlStatus browseNodesControlStatus;
				switch (variety)
				{
					case AddNodeVariety.Selected:
						browseNodesControlStatus = BrowseNodesControlStatus.AddingSelectedNodes;
						break;
					case AddNodeVariety.ManuallyAdded:
						browseNodesControlStatus = BrowseNodesControlStatus.AddingManuallyAdded;
						break;
					default:
						browseNodesControlStatus = BrowseNodesControlStatus.AddingFilters;
						break;
				}
				SetStatus(browseNodesControlStatus, true, nodePaths);
			}
			// Count and ElementAt enumerate nodePaths again on every step. Example with three
			// paths: calls with -1, 0 and 1 each send one path, and a call with index 2 reaches 3,
			// equal to the count, so the completion branch runs.
			if (index < nodePaths.Count())
			{
				IEnumerable<object> nodePath = nodePaths.ElementAt(index);
				// A null path inside nodePaths is a contract error and throws with a localized
				// message.
				if (nodePath == null)
					throw new InvalidOperationException(this.GetMessage(
						BrowseNodesTextId.ErrNodePathsContainNullNodePathTextFormat));
				// The path is copied into a new list and sent with continuation parameters that
				// carry nodePaths, variety, filters, the current index and both guids; returning
				// here keeps the completion branch from running until the last path is done.
				Call(new SetPathWaitForCallBackParameters(BrowseNodesCallBackFunction.AddNodePath,
					_isActiveGuid, lineGuid, new List<object>(nodePath), BrowseTerminalNodePlace.PreferList, 0, null, new
					AddNodePathContinueCallBackParameters(nodePaths, variety, filters, index, _isActiveGuid, lineGuid), null), false);
				return;
			}
			switch (variety)
			{
				case AddNodeVariety.ManuallyAdded:
					SetStatus(BrowseNodesControlStatus.AddingManuallyAdded, false, nodePaths);
					break;
				case AddNodeVariety.Selected:
					// Paths that cannot be resolved may yield null entries, which are skipped; the
					// found nodes are marked selected before the selected list and OK button are
					// refreshed.
					Collection<BrowseNodeWithParent> nodesWithParent = _cacheRoot.FindNodePaths(nodePaths);
					foreach (BrowseNodeWithParent nodeWithParent in nodesWithParent)
					{
						if (nodeWithParent != null)
							nodeWithParent.IsSelected = true;
					}
					UpdateItems(selectedNodesListView, null, nodesWithParent, BrowseNodesFormViews.Selected,
						_allowedSelectedKinds, true, true, false, _options.ShowNodePathInToolTip,
						_options.MaxErrorMessageCountInToolTipInSelectedNodesList);
					UpdateOkButton();
					SetStatus(BrowseNodesControlStatus.AddingSelectedNodes, false, nodePaths);
					break;
				case AddNodeVariety.NodeWithBranchFilter:
				case AddNodeVariety.NodeWithLeafFilter:
					// Each filter key is a node path looked up in the cache; the variety decides
					// whether the value is stored as a branch filter or a leaf filter. Keys that
					// are null or not found are ignored.
					if (filters != null)
					{
						foreach (KeyValuePair<IEnumerable<object>, object> filter in filters)
						{
							if (filter.Key != null)
							{
								BrowseNodeWithParent nodeWithParent = _cacheRoot.FindNodePath(filter.Key);
								if (nodeWithParent != null)
									nodeWithParent.SetFilter(filter.Value, variety == AddNodeVariety.NodeWithBranchFilter ?
										BrowseNodeWithParent.KindIndex.Branches : BrowseNodeWithParent.KindIndex.Leaves);
							}
						}
					}
					SetStatus(BrowseNodesControlStatus.AddingFilters, false, nodePaths);
					break;
			}
		}

		//-----------------------------------------------------------------------------------------------------------------
		private void AddSubtree([CanBeNull] TreeNode parentNode, [CanBeNull] Collection<BrowseNodeWithParent> onlyThisNodes,
			bool resetExceptions)
		{
			if (parentNode == null)
				return;
			// A null onlyThisNodes is passed on as it is, while an empty collection stops the call
			// before any status is set.
			if (onlyThisNodes != null && !onlyThisNodes.Any())
				return;
			BrowseNodeWithParent parentNodeWithParent = BrowseNodeWithParent.GetNodeWithParent(parentNode);
			if (parentNodeWithParent != null)
			{
				// The status is set and the callback registered before browsing starts, so results
				// arriving from the browse find the callback already in place; it listens for all
				// kinds, with a fresh TreeNode list and a line guid taken from
				// _addSubtreeLineGuids.
				SetStatus(BrowseNodesControlStatus.AddingSubtree, true, parentNode);
				parentNodeWithParent.SetCallBack(BrowseNodeKinds.All, Call,
					new AddSubtreeCallBackParameters(parentNode, parentNode, new List<TreeNode>(), onlyThisNodes,
					_isActiveGuid, GenerateNewLineGuid(_addSubtreeLineGuids)));
				BrowseChildrenFrom(parentNode, BrowseNodeKinds.Branch | _allowedSelectedKinds, false,
					false, BrowseNodeKinds.None, false, resetExceptions);
			}
		}

		//-----------------------------------------------------------------------------------------------------------------
		private void BrowseChildrenFrom([CanBeNull] TreeNode parentTreeNode, BrowseNodeKinds kinds, bool isExpand,
			bool forceUpdate, BrowseNodeKinds forceRefreshView, bool selectedTreeNodeChanged, bool resetExceptions)
		{
			// The current _isActiveGuid is captured here and passed down, so the job and its
			// threads carry the value current at start.
			BrowseChildrenJob(parentTreeNode, kinds, isExpand, forceUpdate, forceRefreshView, selectedTreeNodeChanged,
				resetExceptions, _isActiveGuid);
		}

		//-----------------------------------------------------------------------------------------------------------------
		private void BrowseChildrenJob([CanBeNull] TreeNode treeNode, BrowseNodeKinds kinds, bool isExpand,
			bool forceUpdate, BrowseNodeKinds forceRefreshView, bool selectedTreeNodeChanged, bool resetExceptions,
			Guid isActiveGuid)
		{
			// Stored exceptions are cleared before the new browse when the caller asks for it.
			if (resetExceptions)
				ResetExceptions();
			bool showListViewThreadAndMessageSet = false;
			BrowseNodeWithParent nodeWithParent = GetNodeWithParent(treeNode);
			if (nodeWithParent != null)
			{
				// StartUpdate returns two ids: element 0 for branches and element 1 for leaves;
				// Guid.Empty means no update was started for that kind.
				Guid[] operationId = nodeWithParent.StartUpdate(kinds, forceUpdate);
				if (!operationId[0].Equals(Guid.Empty))
				{
					// Show "Working..." in tree directly under the child that is going to be replaced with current working
					if (treeNode != null && !treeNode.IsEditing && !nodeWithParent.IsTemporary)
					{
						nodeWithParent.IsUpdating = true;
						Thread showWorkingMessageThread = new Thread(ShowWorkingMessageWait) {IsBackground = true};
						showWorkingMessageThread.Start(new ShowWorkingMessageWaitParameters(treeNode,
							_delayForDisplayingWorkingText, isActiveGuid));
					}
				}
				// Only the browse of the node currently selected in the tree drives the list's
				// "Working..." message. _lastListViewThread is cleared first and the new thread
				// receives itself as parameter, so a thread from an earlier selection is no longer
				// the stored one.
				if (selectedTreeNodeChanged && treeNode != null && GetNodeWithParent(_selectedTreeNode) == nodeWithParent)
				{
					// Show "Working..." only if actual selected node
					_lastListViewThread = null;
					showListViewThreadAndMessageSet = (kinds & _showListNodeKinds) != 0; // Is current node displayed in ListView?
					if (showListViewThreadAndMessageSet)
					{
						// wait, to see if query completes quickly
						_lastListViewThread = new Thread(ShowWorkingMessageWait) {IsBackground = true};
						_lastListViewThread.Start(new ShowWorkingMessageWaitParameters(_lastListViewThread,
							_delayForDisplayingWorkingText, isActiveGuid));
					}
				}
				// The worker thread is created here but started only at the end, after every value
				// it needs has been read on the calling thread; its name includes the tree node's
				// text when there is one.
				Thread browseChildrenJob0Parameters = new Thread(BrowseChildrenJob0) {IsBackground = true,
					Name = treeNode == null ? "BrowseChildrenJob" : "BrowseChildrenJob(" + treeNode.Text + ")"};

				bool canBrowseChildren = false;
				bool queryBranches = false;
				object branchFilter = null;
				bool branchFilterAppliedFailed = false;
				bool queryLeaves = false;
				object leafFilter = null;
				bool leafFilterAppliedFailed = false;
				bool branchesUpdateStarted = !operationId[0].Equals(Guid.Empty);
				bool leavesUpdateStarted = !operationId[1].Equals(Guid.Empty);
				object nodeObject = nodeWithParent.Node;
				int level = nodeWithParent.Level;
				// A node below _minimumLevel is handled like the cache root: for example, with
				// _minimumLevel 2 a node at level 1 is not browsed, and every query flag below
				// stays false.
				bool isCacheRoot = nodeWithParent.IsCacheRoot || level < _minimumLevel;
				if (!isCacheRoot)
				{
					// Children are browsed only for branch nodes that are not blocked by
					// CannotBeBrowsed and whose level reaches _minimumLevel.
					canBrowseChildren = (nodeWithParent.Kinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch &&
						!CannotBeBrowsed(nodeWithParent, BrowseNodeKinds.All, branchesUpdateStarted | leavesUpdateStarted) &&
						nodeWithParent.Level >= _minimumLevel;
					if (canBrowseChildren)
					{
						// Each kind is queried only if its update was started and it is not marked
						// unbrowsable; its filter, and whether applying it failed, are read now so
						// the worker gets fixed values.
						queryBranches = branchesUpdateStarted &&
							!nodeWithParent.CannotBeBrowsed.IsTrue(BrowseNodeKinds.Branch);
						if (queryBranches)
						{
							branchFilter = BrowseNodeWithParent.GetFilter(_nodePresentation, BrowseNodeWithParent.KindIndex.Branches,
								nodeWithParent, false, _predefinedFilters);
							branchFilterAppliedFailed = !nodeWithParent.IsFilterApplied(_nodePresentation, BrowseNodeKinds.Branch);
						}
						queryLeaves = leavesUpdateStarted &&
							!nodeWithParent.CannotBeBrowsed.IsTrue(BrowseNodeKinds.Leaf);
						if (queryLeaves)
						{
							leafFilter = BrowseNodeWithParent.GetFilter(_nodePresentation, BrowseNodeWithParent.KindIndex.Leaves,
								nodeWithParent, false, _predefinedFilters);
							leafFilterAppliedFailed = !nodeWithParent.IsFilterApplied(_nodePresentation, BrowseNodeKinds.Leaf);
						}
					}
				}
				// All inputs are bundled into one parameters object, so the background job works
				// from this snapshot rather than rereading control state.
				browseChildrenJob0Parameters.Start(new BrowseChildrenJob0Parameters(treeNode, isExpand, nodeWithParent,
					operationId, showListViewThreadAndMessageSet, forceRefreshView, isActiveGuid, branchesUpdateStarted,
					canBrowseChildren, queryBranches, branchFilter, branchFilterAppliedFailed, queryLeaves, leafFilter,
					leafFilterAppliedFailed, nodeObject, level, isCacheRoot));
			}
		}

		//-----------------------------------------------------------------------------------------------------------------
		private static float ColumnSize(bool showColumn, float columnWidth, int optionColumnWidth,
			out SizeType sizeType)
		{
			// Option convention: a hidden column is Absolute 0; int.MinValue uses columnWidth as a
			// percentage; a negative value is a percentage of its magnitude (-30 gives 30
			// percent); zero or more is an absolute width (120 gives 120).
			if (!showColumn)
			{
				sizeType = SizeType.Absolute;
				return 0;
			}
			// int.MinValue has to be tested before the negation below, because -1 * int.MinValue
			// overflows int.
			if (optionColumnWidth == int.MinValue)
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

		//-----------------------------------------------------------------------------------------------------------------
		private static int CalculateColumnSize(float columnWidth, int optionColumnWidth)
		{
			// Percent sizes come back negative and absolute sizes positive, matching the option
			// convention: columnWidth 25.4 with option int.MinValue gives -25, option -30 gives
			// -30, and option 150 gives 150. The hidden-column branch is never reached here
			// because showColumn is true.
			SizeType sizeType;
			float size = ColumnSize(true, columnWidth, optionColumnWidth, out sizeType);
			if (sizeType == SizeType.Percent)
				return -Convert.ToInt32(size);
			return Convert.ToInt32(size);
		}

		//-----------------------------------------------------------------------------------------------------------------
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		private void OptionsChanged()
		{
			// Basic options
			if (!_componentsAreInitialized)
			{
				// Options that arrive before the components are initialized are only marked as
				// pending in _reOptionsChanged.
				_reOptionsChanged = true;
				return;
			}
			// The kind masks are set first because treeVisible below reads _showTreeNodeKinds.
			OptionsChangedSetKinds();
			// && binds tighter than ||, so tree-with-leaves makes the tree visible only when the
			// tree mask also includes branches.
			bool treeVisible = _options.ShowTreeWithBranches || _options.ShowListWithBranches ||
				_options.ShowTreeWithLeaves && (_showTreeNodeKinds & BrowseNodeKinds.Branch) != 0;
			bool listVisible = _options.ShowTreeWithLeaves || _options.ShowListWithLeaves;
			bool branchesFilterVisible = _options.ShowBranchesFilter & treeVisible;
			bool leavesFilterVisible = _options.ShowLeavesFilter & listVisible;
			bool browseVisible = _options.ShowTreeWithBranches || _options.ShowTreeWithLeaves;
			bool listViewVisible = _options.ShowListWithBranches || _options.ShowListWithLeaves;
			// selectedVisible requires SelectedListBoxOnRight to be set and selectedRight requires
			// it to be clear, so at most one of the two is true.
			bool selectedVisible = _options.ShowSelectedNodesList && _options.SelectedListBoxOnRight;
			bool selectedRight = _options.ShowSelectedNodesList && !_options.SelectedListBoxOnRight;
			// Position of panels
			bool filterVisible = browseVisible | branchesFilterVisible;
			bool listFilterVisible = listViewVisible | leavesFilterVisible;
			bool errorVisible = selectedVisible;
			int formInformationTop;
			int nodeInformationTop;
			int bottomControl;
			int topControl;
			// Each panel setter below receives whether its own code equals the returned top,
			// bottom, node-information-top and form-information-top values.
			GetTopAndBottomControl(filterVisible | listFilterVisible | errorVisible, selectedRight, out topControl,
				out bottomControl, out nodeInformationTop, out formInformationTop);
			// ToolBar
			OptionsChangedSetToolBar();
			// StatusBar
			OptionsChangedSetStatusBar();
			// formInformationPanel
			OptionsChangedSetFormInformationPanel(topControl == 2, bottomControl == 2);
			// nodeIdentificationPanel
			bool nodeInformationPanelVisible = OptionsChangedSetNodeIdentificationPanel(topControl == 6,
				bottomControl == 6, formInformationTop == 6);
			// nodeInformationPanel
			OptionsChangedSetNodeInformationPanel(nodeInformationPanelVisible,
				topControl == 5, bottomControl == 5,
				nodeInformationTop == 5,
				formInformationTop == 5);
			selectedRightPanel.Visible = selectedVisible;
			if (selectedVisible)
			{
				// The selected-nodes panel is moved into the right-hand panel only if it is not
				// already there, then brought to the front of that panel's z-order.
				if (selectedNodesPanel.Parent != selectedRightPanel)
					selectedRightPanel.Controls.Add(selectedNodesPanel);
				selectedNodesPanel.BringToFront();
			}
			OptionsChangedSetTreeView(browseVisible);
			OptionsChangedSetTableLayout(filterVisible, listFilterVisible, errorVisible,
				topControl == 3, bottomControl == 3,
				nodeInformationTop == 3, formInformationTop == 3);
			OptionsChangedSetBranchesFilterPanel(branchesFilterVisible, browseVisible);
			OptionsChangedSetListView(listViewVisible);
			OptionsChangedSetLeavesFilterPanel(leavesFilterVisible, listViewVisible);
			OptionsChangedSetSelectedListView(selectedVisible, selectedRight, topControl == 4, bottomControl == 4,
				nodeInformationTop == 4, formInformationTop == 4);
			OptionsChangedSetListViewView(listViewVisible);
			OptionsChangedSetSelectedListViewView(selectedVisible | selectedRight);
			if (LinkCancelButtonToForm)
			{
				// The cancel button is linked only when the control is hosted in a form.
				if (ParentForm != null)
					ParentForm.CancelButton = cancelButton;
			}
			OptionsChangedSetButtonsPanel();
			OptionsChangedSetErrorBox(topControl == 7, bottomControl == 7,
				nodeInformationTop == 7, formInformationTop == 7);
			OptionsChangedSetToolBarSize();
			// Form MinSize
			OptionsChangedSetFormMinSize(filterVisible, listFilterVisible, errorVisible, browseVisible, listViewVisible,
				branchesFilterVisible, leavesFilterVisible, selectedVisible, selectedRight, nodeInformationPanelVisible);
			// Focus goes to the first visible view in the order tree, list, selected list.
			if (browseVisible)
				nodesTreeView.Select();
			else if (listViewVisible)
				nodesListView.Select();
			else
				selectedNodesListView.Select();
			// Set delay variables
			_delayForDisplayingWorkingText = _options.DelayForDisplayingWorkingText;
			_delayForDisplayingWorkingTextAfterSetCurrentPath = _options.DelayForDisplayingWorkingTextAfterSetCurrentPath;
			_delayClearNodeInformation = _options.DelayForClearNodeInformation;
			OptionsChangedSetResetFormOptions();
			OptionsChangedSetTabOrder(browseVisible);
			OptionsChangedSetHintOptions();
			RefreshStatusSizingGrip();
		}
	}
}
