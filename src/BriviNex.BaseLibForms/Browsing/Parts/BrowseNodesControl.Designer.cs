namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Linq;
	using System.Threading;
	using System.Windows.Forms;
	using System.Windows.Forms.VisualStyles;
	using BriviNex.BaseLib.Browsing;
	using BriviNex.BaseLib.Extensions.Internal;
	using BriviNex.BaseLib.Forms.Common;
	using BriviNex.BaseLib.Forms.Extensions;

	using JetBrains.Annotations;

	partial class BrowseNodesControl
	{
		private void showThisLevelToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			ShowThisLevel(nodesTreeView.SelectedNode);
		}

		private void expandAllToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			var treeNode = expandAllToolStripMenuItem.Tag as TreeNode;
			ExpandAll(treeNode, 0, null);
		}

		private void showThisLevelToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			var treeNode = showThisLevelToolStripMenuItem.Tag as TreeNode;
			ShowThisLevel(treeNode);
		}

		private void viewNodeErrorsToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			var nodeWithParent = viewNodeErrorsToolStripMenuItem.Tag as BrowseNodeWithParent;
			if (nodeWithParent != null)
			{
				if (nodeWithParent.IsError)
					ExceptionBox.ShowMultiple(this, nodeWithParent.GetErrorMessages(), Text, _options.DetectUrlsInRichTextBox, 0);
			}
		}

		private void selectAllToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			var listView = (nodeContextMenuStrip.SourceControl ?? this.ActiveControl) as ListView;
			if (listView == null) return;
			if (!listView.MultiSelect) return;

			foreach (var listViewItem in listView.Items.ToArray())
			{
				if (!listViewItem.Selected)
					listViewItem.Selected = true;
			}
		}

		private void selectNoneToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			var listView = (nodeContextMenuStrip.SourceControl ?? this.ActiveControl) as ListView;
			if (listView == null) return;

			listView.SelectedItems.Clear();
		}

		private void invertSelectionToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			var listView = (nodeContextMenuStrip.SourceControl ?? this.ActiveControl) as ListView;
			if (listView == null) return;
			if (!listView.MultiSelect) return;

			foreach (var listViewItem in listView.Items.ToArray())
			{
				listViewItem.Selected = !listViewItem.Selected;
			}
		}

		private void nodeContextMenuStrip_Closed([NotNull] object sender, [NotNull] ToolStripDropDownClosedEventArgs e)
		{
			UpdateNodeContextMenuStrip(nodeContextMenuStrip.SourceControl, false, true, false);
		}

		private void ShowHint([NotNull] IWin32Window control, Rectangle itemBounds, Point offset, bool rightPosition, [NotNull] BrowseNodeWithParent nodeWithParent)
		{
			Type nodeType = nodeWithParent.GetNodeType();
			if (nodeType == null) return;

			if (nodeWithParent.Parent == null) return;

			object parentNode = BrowseNodeWithParent.GetNode(nodeWithParent.Parent);
			if (parentNode == null) return;

			string nodeNameHint = _nodePresentation.GetCreateNodeNameHint(parentNode, nodeType);
			if (nodeNameHint == null) return;

			if (rightPosition)
				hintToolTip.Show(nodeNameHint, control, itemBounds.Right + offset.X + 3, itemBounds.Top + offset.Y);
			else
				hintToolTip.Show(nodeNameHint, control, itemBounds.Left + offset.X, itemBounds.Bottom + offset.Y + 3);
		}

		private void HideHint([NotNull] Control control)
		{
			hintToolTip.Hide(control);
		}

		private void hintToolTip_Draw([NotNull] object sender, [NotNull] DrawToolTipEventArgs e)
		{
#pragma warning disable 612, 618
			if (e.Graphics != null && _options.HintVisualStyle != null)
			{
				if (VisualStyleRenderer.IsSupported && VisualStyleRenderer.IsElementDefined(_options.HintVisualStyle))
				{
					var visualStyleRenderer = new VisualStyleRenderer(_options.HintVisualStyle);
					visualStyleRenderer.DrawBackground(e.Graphics, e.Bounds);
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
#pragma warning restore 612, 618

			e.DrawBorder();

			if (_options.HintUseItalic && e != null && e.Graphics != null && e.Font != null)
			{
				using (var stringFormat = new StringFormat() { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Center, HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None })
				{
					using (var font = new Font(e.Font, FontStyle.Italic))
					{
						using (var brush = new SolidBrush(hintToolTip.ForeColor))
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

		private void stopAddSubtreeToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			ResetLineGuids(_addSubtreeLineGuids, BrowseNodesControlStatus.AddingSubtree);
		}

		private void stopSetSelectedToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			ResetLineGuids(_setSelectedLineGuids, BrowseNodesControlStatus.AddingSelectedNodes);
		}

		private void stopOperationToolStripDropDownButton_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			var toolStripMenuItem = stopOperationToolStripDropDownButton.Tag as ToolStripMenuItem;
			toolStripMenuItem?.PerformClick();
		}

		private void AddNewNodeTypeStripComboBox_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
		}

		private void AddNewNodeTypeStripComboBoxSelectedIndexChanged()
		{
			if (_addNewNodeTypeIndexChanging) return;
			if (addNewNodeTypeStripComboBox.SelectedItem != null)
			{
				var i = FindIndexByDescriptionText(addNewNodeTypeToolStripComboBox, addNewNodeTypeStripComboBox.SelectedItem.ToString());
				if (i >= 0)
				{
					_addNewNodeTypeIndexChanging = true;
					addNewNodeTypeToolStripComboBox.SelectedIndex = i;
					_addNewNodeTypeIndexChanging = false;
				}
			}
		}

		private void AddNewNodeTypeToolStripComboBox_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			if (_addNewNodeTypeIndexChanging) return;
			if (addNewNodeTypeToolStripComboBox.SelectedItem != null)
			{
				var i = FindIndexByDescriptionText(addNewNodeTypeStripComboBox, addNewNodeTypeToolStripComboBox.SelectedItem.ToString());
				if (i >= 0)
				{
					_addNewNodeTypeIndexChanging = true;
					addNewNodeTypeStripComboBox.SelectedIndex = i;
					_addNewNodeTypeIndexChanging = false;
				}
			}
		}

		private void selectedNodesListView_MouseDown([NotNull] object sender, [NotNull] MouseEventArgs e)
		{
			_lastMouseClickSelectedListNode = selectedNodesListView.GetItemAt(e.X, e.Y);
		}

		private void selectedNodesListView_ItemDrag([NotNull] object sender, [NotNull] ItemDragEventArgs e)
		{
			if ((e.Button & MouseButtons.Left) == 0) return;

			if ((selectedNodesListView.SelectedItems.Count > 0) && (e.Item != null))
			{
				var items = new List<ListViewItem>();
				bool migrateAll = false;

				foreach (ListViewItem item in selectedNodesListView.SelectedItems)
				{
					if (e.Item == item)
					{
						migrateAll = true;
					}
					items.Add(item);
				}

				if (migrateAll)
				{
					DoDragDrop(items, BrowseNodesFormView.Tree);
				}
				else if (e.Item != null)
				{
					DoDragDrop(new object[] { e.Item }, BrowseNodesFormView.Tree);
				}
				else
				{
					DoDragDrop(null, BrowseNodesFormView.Tree);
				}
			}
			else
			{
				DoDragDrop(e.Item != null ? new object[] { e.Item } : null, BrowseNodesFormView.Tree);
			}
		}

		[CanBeNull]
		private ListViewItem GetValidFocusedListViewItem()
		{
			ListViewItem listViewItem = nodesListView.FocusedItem;
			if (listViewItem == null) return null;

			if (BrowseNodeWithParent.GetNode(listViewItem) != null)
				return listViewItem;
			
			if (_nodesListViewFocusedItemBeforeBeginEdit == null) return null;
			if (BrowseNodeWithParent.GetNode(_nodesListViewFocusedItemBeforeBeginEdit) != null)
				return _nodesListViewFocusedItemBeforeBeginEdit;

			return null;
		}

		[CanBeNull]
		private TreeNode GetValidSelectedTreeNode()
		{
			TreeNode treeNode = _selectedTreeNode;
			if (treeNode == null) return null;

			BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(treeNode);
			if ((nodeWithParent != null) && nodeWithParent.IsCommand) return null;

			if (BrowseNodeWithParent.GetNode(treeNode) != null)
				return treeNode;

			treeNode = treeNode.Parent;
			if (treeNode == null) return null;

			nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(treeNode);
			if ((nodeWithParent != null) && nodeWithParent.IsCommand) return null;

			if (BrowseNodeWithParent.GetNode(treeNode) != null)
				return treeNode;

			return null;
		}

	#region AddNewNode

		private void AddNewNode([CanBeNull] TreeNode parentTreeNode, [CanBeNull] BrowseTypeDescriptionWithKind descriptionKind, [CanBeNull] object creationInfo)
		{
			if (parentTreeNode == null) return;
			if (descriptionKind == null) return;

			var parentNodeWithParent = parentTreeNode.Tag as BrowseNodeWithParent;
			if (parentNodeWithParent == null) return;

			var thisType = descriptionKind.Description.ThisType;
			if (thisType == null) return;

			if (parentTreeNode != _selectedTreeNode)
			{
				// The node where the New menu item was pressed is not the selected tree node -> make sure it is selected.
				var parameters = new AddNewNodeCallBackParameters(parentTreeNode, descriptionKind, creationInfo, _isActiveGuid, GenerateNewLineGuid(ref _addNewTreeNodeLineGuid, BrowseNodesControlStatus.None));
				SelectNodeAndAfterLoadChildrenCallCallBack(parentTreeNode, _showTreeNodeKinds | _showListNodeKinds, parameters, true);
				return;
			}

			BrowseNodeWithParent addedNode;

			bool userDefined;
			addedNode = CreateNodeBeforeEditLabel(parentNodeWithParent, thisType, creationInfo, out userDefined);
			if (userDefined)
			{
				addedNode = parentNodeWithParent.AddNode(descriptionKind.Kinds, thisType, null, true, true, true);
				if (_typeDescriptions != null)
				{
					Collection<BrowseNodeWithParent> addedNodes = new Collection<BrowseNodeWithParent> { addedNode };

					bool nodesListViewInsteadOfTreeView = nodesListView.Visible && (addNewNodeToolStripButton.Tag == nodesListView) && (_showListNodeKinds & addedNode.Kinds) != 0;
					if (!nodesListViewInsteadOfTreeView && ((_showTreeNodeKinds & addedNode.Kinds) != 0))
					{
						TreeNode treeNode = UpdateItems(nodesTreeView, parentTreeNode, addedNodes, BrowseNodesFormView.Tree,
							descriptionKind.Kinds, _options.ShowCommandsInTree, false, true, _nodesTreeToolTipStyle);
						if (treeNode != null)
						{
							if (!parentTreeNode.IsExpanded)
							{
								parentNodeWithParent.SetCallBack(BrowseNodesCallBackFor.ForPart(_showListNodeKinds | BrowseNodeKinds.Branch), Call, new AddNewNodeContinueCallBackParameters(treeNode, _isActiveGuid, GenerateNewLineGuid(ref _addNewTreeNodeLineGuid, BrowseNodesControlStatus.None)));
								parentTreeNode.Expand();
							}
							else
							{
								AddNewNodeContinue(treeNode);
							}
							return;
						}
					}
					else if (nodesListViewInsteadOfTreeView || ((_showListNodeKinds & addedNode.Kinds) != 0))
					{
						ListViewItem listViewItem = UpdateItems(nodesListView, parentNodeWithParent, addedNodes, BrowseNodesFormView.List,
							descriptionKind.Kinds, _options.ShowListWithCommands, false, false, true, false, _nodesListToolTipStyle);
						if (listViewItem != null)
						{
							if (!nodesListView.ContainsFocus)
								NodesListViewSelect();

							if (nodesListView.FocusedItem == null)
								_nodesListViewFocusedItemBeforeBeginEdit = null;
							else if (BrowseNodeWithParent.GetNode(nodesListView.FocusedItem) != null)
								_nodesListViewFocusedItemBeforeBeginEdit = nodesListView.FocusedItem;

							FocusItem(listViewItem, true);
							NodesListViewSelectedIndexChanged(nodesListView, false, false);

							if (nodesListView.FocusedItem != null)
								nodesListView.EnsureVisible(nodesListView.FocusedItem.Index);

							ImmediatelyFinishClearInformationThreads();
							listViewItem.BeginEdit();
							return;
						}
					}
				}
			}
			else
			{
				if (addedNode == null) return;

				bool nodesListViewInsteadOfTreeView = nodesListView.Visible && (addNewNodeToolStripButton.Tag == nodesListView) && (_showListNodeKinds & addedNode.Kinds) != 0;
				if (!nodesListViewInsteadOfTreeView && ((_showTreeNodeKinds & addedNode.Kinds) != 0))
				{
					AfterAddNewNodeToTreeView(parentTreeNode, null, null, addedNode);
				}
				else if (nodesListViewInsteadOfTreeView || ((_showListNodeKinds & addedNode.Kinds) != 0))
				{
					AfterAddNewNodeToListView(null, null, addedNode);
				}
			}
		}

		private void AddNewNodeContinue([NotNull] TreeNode newNode)
		{
			if (!nodesTreeView.ContainsFocus)
				nodesTreeView.Select();

			_newAddedNode = newNode;
			nodesTreeView.SelectedNode = newNode;
			nodesTreeView.LabelEdit = true;

			ImmediatelyFinishClearInformationThreads();
			newNode.BeginEdit();
		}

	#endregion

	#region AddNode

		private void AddNodePaths([CanBeNull] IEnumerable<IEnumerable<object>> nodePathsWithNull, bool useMatchNodeForParentNodes,
			bool useMatchNodeForTerminalNode, AddNodeVariety variety, [CanBeNull, BriviNex.BaseLib.Annotations.ElementsNotNull] Dictionary<IEnumerable<object>, object> filters, Guid lineGuid, int index = -1)
		{
			if (nodePathsWithNull == null) return;
			if (index < -1) return;

			index++;
			if (index == 0)
			{
				BrowseNodesControlStatus status;
				switch (variety)
				{
					case AddNodeVariety.Selected:
						status = BrowseNodesControlStatus.AddingSelectedNodes;
						break;

					case AddNodeVariety.ManuallyAdded:
						status = BrowseNodesControlStatus.AddingManuallyAdded;
						break;

					default:
						status = BrowseNodesControlStatus.None;
						break;
				}
				SetStatus(status, true, nodePathsWithNull);
			}

			if (index < nodePathsWithNull.Count())
			{
				var nodePathWithNull = nodePathsWithNull.ElementAt(index);
				if (nodePathWithNull == null)
					throw new InvalidOperationException(this.GetMessage(BrowseNodesTextId.ErrNodePathsContainNullNodePathTextFormat)).SetErrorId("BriviNex.{F8D26244}");
								
				var parameters = new SetPathWaitForCallBackParameters(BrowseNodesCallBackFunction.AddNodePath, _isActiveGuid, lineGuid,
					nodePathWithNull.ToList(), useMatchNodeForParentNodes, useMatchNodeForTerminalNode,
					BrowseTerminalNodePlace.PreferList, 0, null,
					new AddNodePathContinueCallBackParameters(nodePathsWithNull, useMatchNodeForParentNodes, useMatchNodeForTerminalNode, variety, filters, index, _isActiveGuid, lineGuid),
					BrowseNodesCallBackFor.ToDoIdontKnow, null);

				Call(parameters, BrowseNodesCallBackFor.ToDoIdontKnow, out _);
			}
			else
			{
				switch (variety)
				{
					case AddNodeVariety.ManuallyAdded:
						SetStatus(BrowseNodesControlStatus.AddingManuallyAdded, false, nodePathsWithNull);
						break;

					case AddNodeVariety.Selected:
						Collection<BrowseNodeWithParent> selectedNodes = _cacheRoot.FindNodePathsByMatchNode(_browseable, nodePathsWithNull);

						foreach (var nodeWithParent in selectedNodes)
							nodeWithParent.IsSelected = true;

						UpdateItems(selectedNodesListView, null, selectedNodes, BrowseNodesFormView.Selected,
							_allowedSelectedKinds, false, true, true, false, _options.ShowNodePathInToolTip, _selectedNodesListToolTipStyle);
						UpdateOkButton(false);
						SetStatus(BrowseNodesControlStatus.AddingSelectedNodes, false, nodePathsWithNull);
						break;
				}
			}
		}

		private void AddSubtree([CanBeNull] TreeNode parentNode, [CanBeNull, ItemNotNull] Collection<BrowseNodeWithParent> onlyThisNodes, bool resetExceptions)
		{
			if (parentNode == null) return;

			if (onlyThisNodes != null && onlyThisNodes.Count == 0)
				return;

			BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(parentNode);
			if (nodeWithParent != null)
			{
				SetStatus(BrowseNodesControlStatus.AddingSubtree, true, parentNode);
				nodeWithParent.SetCallBack(BrowseNodesCallBackFor.AllForPart, Call, new AddSubtreeCallBackParameters(
					parentNode, parentNode, new List<TreeNode>(), onlyThisNodes, _isActiveGuid, GenerateNewLineGuid(_addSubtreeLineGuids)));

				BrowseChildrenFrom(parentNode, BrowseNodeKinds.Branch | _allowedSelectedKinds, false, false, BrowseNodeKinds.None, false, false,
					resetExceptions ? BrowseNodeInformationTypes.ErrorsPane : 0);
			}
		}

	#endregion

		private bool BrowseableChanged(bool reset)
		{
			if (!_isActive) return false;

			IBrowseable browseable = _newBrowseable ?? new EmptyBrowseable();
			if (_browseable != browseable)
			{
				_browseable = browseable;
				if (reset)
					ResetForm(BrowseNodesResetFormOptions.ClearCache, 0, GenerateNewLineGuid(ref _resetLineGuid, BrowseNodesControlStatus.None));
				return true;
			}
			return false;
		}

		private void BrowseChildrenFrom([CanBeNull] TreeNode parentTreeNode, BrowseNodeKinds kinds, bool isExpand, bool forceUpdate, BrowseNodeKinds forceRefreshView, bool selectedTreeNodeChanged = false, bool refresh2017 = false, BrowseNodeInformationTypes informationTypesToUpdate = BrowseNodeInformationTypes.None)
		{
			BrowseChildrenJob(parentTreeNode, kinds, isExpand, forceUpdate, forceRefreshView, selectedTreeNodeChanged, _isActiveGuid, refresh2017, informationTypesToUpdate);
		}

		private void BrowseChildrenJob([CanBeNull] TreeNode treeNode, BrowseNodeKinds kinds, bool isExpand, bool forceUpdate, BrowseNodeKinds forceRefreshView, bool selectedTreeNodeChanged, Guid isActiveGuid, bool refresh2017, BrowseNodeInformationTypes informationTypesToUpdate)
		{
			// Reset exceptions to usual state if requested
			if (informationTypesToUpdate.HasFlag(BrowseNodeInformationTypes.ErrorsPane))
				ResetExceptions();

			bool monitorOtherListView = false;

			BrowseNodeWithParent nodeWithParent = GetNodeWithParent(treeNode);

			if (nodeWithParent == null) return;
			
			Guid[] startUpdateGuids = nodeWithParent.StartUpdate(kinds, forceUpdate);

			if (!startUpdateGuids[0].Equals(Guid.Empty) && (treeNode != null) && (treeNode.TreeView != null) && !treeNode.IsEditing && !nodeWithParent.IsTemporary)
			{
				nodeWithParent.IsUpdating = true;

				CreateSafeBackgroundThread(ShowWorkingMessageWait, "BriviNex.BrowseNodesControl.ShowWorkingMessageWait (1)").Start(
					new ShowWorkingMessageWaitParameters(treeNode, _delayForDisplayingWorkingText, isActiveGuid));
			}

			if (selectedTreeNodeChanged && (treeNode != null) && (GetNodeWithParent(_selectedTreeNode) == nodeWithParent))
			{
				_lastListViewThread = null;

				monitorOtherListView = (kinds & _showListNodeKinds) != 0;
				if (monitorOtherListView)
				{
					_lastListViewThread = CreateSafeBackgroundThread(ShowWorkingMessageWait, "BriviNex.BrowseNodesControl.ShowWorkingMessageWait (2)");
					_lastListViewThread.Start(new ShowWorkingMessageWaitParameters(_lastListViewThread, _delayForDisplayingWorkingText, isActiveGuid));
				}
			}

			Thread backgroundThread = CreateSafeBackgroundThread(BrowseChildrenJob0,
				"BriviNex." + (treeNode == null ? "BrowseChildrenJob" : "BrowseChildrenJob(" + treeNode.Text + ")"));

			bool browse = false;
			bool browseBranches = false;
			object branchFilter = null;
			bool firstTimeBranches = false;
			bool browseLeaves = false;
			object leafFilter = null;
			bool firstTimeLeaves = false;

			bool mustBrowseBranches = !startUpdateGuids[0].Equals(Guid.Empty);
			bool mustBrowseLeaves = !startUpdateGuids[1].Equals(Guid.Empty);

			object node = nodeWithParent.Node;
			int level = nodeWithParent.Level;

			bool notBrowseAtAll = nodeWithParent.IsCacheRoot || (level < _minimumLevel);
			bool onlyShowBranches = ((nodeWithParent.Kinds & BrowseNodeKinds.Branch) == 0);

			if (!notBrowseAtAll)
			{
				browse = ((nodeWithParent.Kinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch)
					&& !CannotBeBrowsed(nodeWithParent, BrowseNodeKinds.All, mustBrowseBranches || mustBrowseLeaves)
					&& !(nodeWithParent.Level < _minimumLevel);
				
				if (browse)
				{
					browseBranches = mustBrowseBranches && !nodeWithParent.CannotBeBrowsed.IsTrue(BrowseNodeKinds.Branch);
					if (browseBranches)
					{
						branchFilter = BrowseNodeWithParent.GetFilter(_nodePresentation, BrowseNodeWithParent.KindIndex.Branches, nodeWithParent, false, _predefinedFilters);
						firstTimeBranches = !nodeWithParent.IsFilterApplied(_nodePresentation, BrowseNodeKinds.Branch);
					}

					browseLeaves = mustBrowseLeaves && !nodeWithParent.CannotBeBrowsed.IsTrue(BrowseNodeKinds.Leaf);
					if (browseLeaves)
					{
						leafFilter = BrowseNodeWithParent.GetFilter(_nodePresentation, BrowseNodeWithParent.KindIndex.Leaves, nodeWithParent, false, _predefinedFilters);
						firstTimeLeaves = !nodeWithParent.IsFilterApplied(_nodePresentation, BrowseNodeKinds.Leaf);
					}
				}
			}

			bool? tempKinds = true;
			if ((kinds & _showTreeNodeKinds) == 0) tempKinds = null;

			backgroundThread.Start(
				new BrowseChildrenJob0Parameters(treeNode, isExpand, nodeWithParent, startUpdateGuids,
					monitorOtherListView, forceRefreshView, isActiveGuid, refresh2017, tempKinds,
					informationTypesToUpdate, mustBrowseBranches, browse, browseBranches, branchFilter, firstTimeBranches,
					browseLeaves, leafFilter, firstTimeLeaves, node, level, notBrowseAtAll, onlyShowBranches));
		}

		private static float ColumnSize(bool showColumn, float columnWidth, int optionColumnWidth, out SizeType sizeType)
		{
			if (!showColumn)
			{
				sizeType = SizeType.Absolute;
				return 0;
			}

			if (optionColumnWidth == int.MinValue)
			{
				sizeType = SizeType.Percent;
				return columnWidth;
			}

			if (optionColumnWidth < 0)
			{
				sizeType = SizeType.Percent;
				return -optionColumnWidth;
			}

			sizeType = SizeType.Absolute;
			return optionColumnWidth;
		}

		private static int CalculateColumnSize(float columnWidth, int optionColumnWidth)
		{
			float size = ColumnSize(true, columnWidth, optionColumnWidth, out SizeType sizeType);
			if (sizeType == SizeType.Percent)
				return -Convert.ToInt32(size);
			return Convert.ToInt32(size);
		}
   }
}
