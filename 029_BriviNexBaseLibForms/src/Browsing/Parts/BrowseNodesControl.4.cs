/*
 * Part of the browse control that handles user actions. It opens the view-choice menu for the list
 * views and brings the tree and the list up to date after a node is added or edited in place. It
 * also pushes a new tree selection out to the labels, filters, leaves and buttons, expands
 * branches through load callbacks, and refreshes a node after dropping its cached data. Much of
 * this runs through shared fields: _selectedTreeNode, _newAddedNode, _typeDescriptions, _options
 * and the focus flags.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Utilities;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
	/// <summary>
	///   Browse nodes control.
	/// </summary>
	internal partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer, IBrowsePresentationHost
	{
		#region Views

		/// <summary>
		/// Opens or closes the view-choice menu from a check box whose Tag holds the target
		/// ListView, so one box works as an open/close toggle. Senders that are not CheckBox are
		/// ignored.
		/// </summary>
		private void ShowViewsMenu([CanBeNull] object sender)
		{
			if (sender is CheckBox checkBox)
			{
				// Closing the menu sets CheckState to Indeterminate, and then a subsequent click on it sets CheckState Checked.
				if (checkBox.CheckState != CheckState.Unchecked)
				{
					// Unchecking here means the next click lands in the else branch and opens the
					// menu again, whether the box was left Checked or Indeterminate.
					checkBox.CheckState = CheckState.Unchecked;
				}
				else
				{
					// If the Tag holds no ListView, nothing is shown and the box stays Unchecked.
					var listView = checkBox.Tag as ListView;
					if (listView != null)
					{
						// The menu's Tag records which check box opened it, and through that box's
						// Tag, which list view the chosen view applies to.
						listViewsContextMenuStrip.Tag = checkBox;

						// The main nodes list uses the List* view options. Every other list view
						// that reaches here uses the SelectedList* options.
						if (listView == nodesListView)
						{
							detailsToolStripMenuItem.Visible = this._options.ListAllowViewDetails;
							tileToolStripMenuItem.Visible = this._options.ListAllowViewTile;
							smallIconToolStripMenuItem.Visible = this._options.ListAllowViewSmallIcon;
							largeIconToolStripMenuItem.Visible = this._options.ListAllowViewLargeIcon;
							listToolStripMenuItem.Visible = this._options.ListAllowViewList;
						}
						else
						{
							this.detailsToolStripMenuItem.Visible = this._options.SelectedListAllowViewDetails;
							this.tileToolStripMenuItem.Visible = this._options.SelectedListAllowViewTile;
							this.smallIconToolStripMenuItem.Visible = this._options.SelectedListAllowViewSmallIcon;
							this.largeIconToolStripMenuItem.Visible = this._options.SelectedListAllowViewLargeIcon;
							this.listToolStripMenuItem.Visible = this._options.SelectedListAllowViewList;
						}

						// Only the item matching the list's current View is checked. For example,
						// a list in View.Tile checks only tileToolStripMenuItem, even if that item
						// has just been hidden.
						detailsToolStripMenuItem.Checked = listView.View == View.Details;
						largeIconToolStripMenuItem.Checked = listView.View == View.LargeIcon;
						listToolStripMenuItem.Checked = listView.View == View.List;
						smallIconToolStripMenuItem.Checked = listView.View == View.SmallIcon;
						tileToolStripMenuItem.Checked = listView.View == View.Tile;

						// The box stays Checked while the menu is open. As noted above, closing
						// the menu moves it to Indeterminate.
						checkBox.CheckState = CheckState.Checked;

						// The offset (0, Height) drops the menu from the box's bottom-left corner.
						// Focusing it lets the keyboard work in it straight away.
						listViewsContextMenuStrip.Show(checkBox, 0, checkBox.Height);
						listViewsContextMenuStrip.Focus();
					}
				}
			}
		}

		private void listViewsContextMenuStrip_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		private void viewsCheckBox_Leave([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		#endregion

		#region Update Tree Nodes

		/// <summary>
		/// Puts the given nodes under parentTreeNode in treeView. Callers treat a null result as
		/// "no tree node to select".
		/// </summary>
		[CanBeNull]
		private TreeNode UpdateItems([CanBeNull] TreeView treeView, [CanBeNull] TreeNode parentTreeNode,
		   [NotNull] Collection<BrowseNodeWithParent> nodes, BrowseNodesFormViews view, BrowseNodeKinds kinds,
		   bool removePreviousItems, bool onlyAddNew, int maxErrorMessageCountInToolTip)
		{
			ContractUtils.RequiresNotNull(nodes, nameof(nodes));

			return null;
		}

		/// <summary>
		/// Hands the update to _typeDescriptions, which may add tree nodes to requestedNodes. Those
		/// nodes then have their children browsed again. When _typeDescriptions is null, the result
		/// is null and requestedNodes stays empty, so nothing is browsed.
		/// </summary>
		[CanBeNull]
		private TreeNode UpdateTreeNode([CanBeNull] TreeNode treeNode, [CanBeNull] BrowseNodeWithParent newNodeWithParent, BrowseNodesFormViews view,
			BrowseNodeKinds showKindsInTree, [CanBeNull] Font defaultFont, int maxErrorMessageCountInToolTip)
		{
			var requestedNodes = new Collection<TreeNode>();
			TreeNode resultTreeNode = null;

			if (this._typeDescriptions != null)
			{
				resultTreeNode = this._typeDescriptions.UpdateTreeNode(treeNode, newNodeWithParent, view, showKindsInTree, defaultFont,
					maxErrorMessageCountInToolTip, requestedNodes);
			}

			// Runs after the node itself has been updated, so any reload starts from its new
			// state.
			this.UpdateRequestedNodes(requestedNodes);

			return resultTreeNode;
		}

		/// <summary>
		/// Browses the children of each requested tree node again. A null or empty collection does
		/// nothing.
		/// </summary>
		private void UpdateRequestedNodes([CanBeNull] ICollection<TreeNode> requestedUpdateNodes)
		{
			if (requestedUpdateNodes == null)
				return;

			if (requestedUpdateNodes.Count == 0)
				return;

			foreach (TreeNode treeNode in requestedUpdateNodes)
			{
				// OR-ing in Branch makes branches load even when _showTreeNodeKinds leaves them
				// out. For example, a value of None still browses Branch.
				this.BrowseChildrenFrom(treeNode, _showTreeNodeKinds | BrowseNodeKinds.Branch, false, false, BrowseNodeKinds.None,
					false, false);
			}
		}

		private void nodesTreeView_AfterLabelEdit([NotNull] object sender, [NotNull] NodeLabelEditEventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		/// <summary>
		/// Finishes an add or rename in the tree. If the new node is the very object that was being
		/// edited, its tree node is refreshed in place. Otherwise the new node is inserted and the
		/// edited tree node is deleted. On every path _newAddedNode ends up null.
		/// </summary>
		private void AfterAddNewNodeToTreeView([CanBeNull] TreeNode parentTreeNode, [CanBeNull] TreeNode editedTreeNode,
			[CanBeNull] BrowseNodeWithParent editedNodeWithParent, [CanBeNull] BrowseNodeWithParent newNodeWithParent)
		{
			if (newNodeWithParent != null)
			{
				// This is a reference comparison. The edited node object became the result, so its
				// tree node is updated with a null replacement node.
				if ((newNodeWithParent == editedNodeWithParent) && (editedTreeNode != null))
				{
					_newAddedNode = null;
					UpdateTreeNode(editedTreeNode, null, BrowseNodesFormViews.Tree, _showTreeNodeKinds | BrowseNodeKinds.Branch,
						nodesTreeView.Font, this._options.MaxErrorMessageCountInToolTipInNodesTree);

					// forceUpdate is true so that labels, filters and leaves refresh even though
					// the selected tree node has not changed.
					nodesTreeView_AfterSelectInternal(nodesTreeView.SelectedNode, true);

					this.UpdateTreeNodeText(parentTreeNode, null);
					this.UpdateSelectedNodesListAfterChangeNodes(parentTreeNode);
					// BeginInvoke posts the sort to the message loop, so it runs after this method
					// and its caller return rather than in the middle of them.
					this.BeginInvoke(new MethodInvoker(ReSortTreeView));
					return;
				}

				// removePreviousItems is false and onlyAddNew is true, so the node is added beside
				// the existing children under parentTreeNode.
				TreeNode treeNode = this.UpdateItems(nodesTreeView, parentTreeNode, new Collection<BrowseNodeWithParent> { newNodeWithParent },
					BrowseNodesFormViews.Tree, newNodeWithParent.Kinds, false, true, _options.MaxErrorMessageCountInToolTipInNodesTree);

				if (treeNode != null)
				{
					nodesTreeView.SelectedNode = treeNode;
				}
				// The edited tree node is deleted only after the new one has been inserted and
				// selected.
				if (editedTreeNode != null)
				{
					this.DeleteNodeInTree(editedTreeNode);
				}
			}

			_newAddedNode = null;
		}

		/// <summary>
		/// The selected node is saved before Sort and set again afterwards, so reordering keeps the
		/// same node selected.
		/// </summary>
		private void ReSortTreeView()
		{
			TreeNode selectedNode = this.nodesTreeView.SelectedNode;
			this.nodesTreeView.Sort();
			this.nodesTreeView.SelectedNode = selectedNode;
		}

		private void nodesTreeView_AfterSelect([NotNull] object sender, [NotNull] TreeViewEventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		/// <summary>
		/// Returns true when it refreshed the panes that depend on the selection. It always stores
		/// selectedTreeNode first. For example, the same node with forceUpdate false returns false
		/// and refreshes nothing.
		/// </summary>
		private bool nodesTreeView_AfterSelectInternal([CanBeNull] TreeNode selectedTreeNode, bool forceUpdate,
			bool resetExceptions = true)
		{
			bool treeNodeChanged = (this._selectedTreeNode != selectedTreeNode);
			// The field is assigned before the updates below, because they all read the new
			// selection from it.
			this._selectedTreeNode = selectedTreeNode;

			if (forceUpdate || treeNodeChanged)
			{
				this.UpdateLabels(new[] { this.treeLabel, this.listLabel, this.branchesFilterLabel, this.leavesFilterLabel, this.nodeInformationLabel },
					BrowseNodeWithParent.GetNodeWithParent(this._selectedTreeNode), false);

				this.UpdateFilter(this.branchesFilterPropertyGrid, this._selectedTreeNode, true, false);
				this.UpdateFilter(this.leavesFilterPropertyGrid, this._selectedTreeNode, true, false);

				this.UpdateHasChildren(this._selectedTreeNode);
				this.BrowseLeavesFrom(this._selectedTreeNode, true, resetExceptions);
				// The node's own TreeView is passed, or null when nothing is selected.
				this.UpdateSelectedNode(this._selectedTreeNode,
					(this._selectedTreeNode == null) ? null : this._selectedTreeNode.TreeView, false);

				this.UpdateAddNewControl(this._selectedTreeNode,
					this.addNewNodeTypeStripComboBox, this.addNewNodeToolStripButton, this.addNewNodeButtonShortcutToolStripMenuItem);

				this.UpdateRefreshButton(this._selectedTreeNode);
				this.UpdateUpButton(this._selectedTreeNode);
				this.UpdateExpandButtons(this._selectedTreeNode);

				// The selection change is raised last, once the labels, filters, leaves and
				// buttons already show the new node.
				this.SelectedNodeChanged(nodesTreeView, false, false);

				return true;
			}

			return false;
		}

		private void nodesTreeView_BeforeLabelEdit([NotNull] object sender, [NotNull] NodeLabelEditEventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		private void nodesTreeView_BeforeCollapse([NotNull] object sender, [NotNull] TreeViewCancelEventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		private void nodesTreeView_BeforeExpand([NotNull] object sender, [NotNull] TreeViewCancelEventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
			System.Diagnostics.Contracts.Contract.Requires(e.Node != null);
		}

		private void nodesTreeView_BeforeSelect([NotNull] object sender, [NotNull] TreeViewCancelEventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}


		private void nodesTreeView_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		private void nodesTreeView_Enter([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		private bool IsNodeEditing() => this._nodeEditing;

		/// <summary>
		/// Expands treeNode, or its subtree, up to a bounded depth. A collapsed node with children
		/// gets a branch callback carrying count and is then expanded. A node that is already
		/// expanded, or has no children, has ExpandAll applied to each of its children instead.
		/// </summary>
		private void ExpandAll([CanBeNull] TreeNode treeNode, int count = 0)
		{
			if (treeNode == null)
				return;

			// Depths 0 to 3 go ahead. For example, a call with count 4 returns at once.
			if (count > 3)
				return;

			if (!treeNode.IsExpanded && treeNode.Nodes.Count > 0)
			{
				BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(treeNode);
				if (nodeWithParent != null)
				{
					// The callback is registered before Expand() is called. Along with the node
					// and count it carries the current _isActiveGuid and a fresh Guid.
					nodeWithParent.SetCallBack(BrowseNodeKinds.Branch, this.Call, new ExpandAllCallBackParameters(treeNode, count,
						this._isActiveGuid, Guid.NewGuid()));
					treeNode.Expand();
				}
			}
			else
			{
				foreach (TreeNode child in treeNode.Nodes)
				{
					// Each child starts again at count 0, so the limit applies within a single
					// callback chain and not across the whole recursion.
					ExpandAll(child, 0);
				}
			}
		}

		/// <summary>
		/// A collapsed node with children gets a callback with CollapseSublevelCallBackParameters
		/// and is then expanded. An expanded or childless node has CollapseSublevel called on it
		/// right away.
		/// </summary>
		private void ExpandThis([CanBeNull] TreeNode treeNode)
		{
			if (treeNode == null)
				return;

			if (!treeNode.IsExpanded && treeNode.Nodes.Count > 0)
			{
				BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(treeNode);
				if (nodeWithParent != null)
				{
					nodeWithParent.SetCallBack(BrowseNodeKinds.Branch, Call, new CollapseSublevelCallBackParameters(treeNode,
						_isActiveGuid, Guid.NewGuid()));
					treeNode.Expand();
				}
			}
			else
			{
				CollapseSublevel(treeNode);
			}
		}

		private void nodesTreeView_KeyDown([NotNull] object sender, [NotNull] KeyEventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		private void nodesTreeView_Leave([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		#endregion Tree Nodes

		#region Update List View

		private void deleteNodeToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		private void filterApplyButton_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		private void filterCancelButton_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		private void filterDefaultButton_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		private void listViewsMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		[SecuritySafeCritical]
		private void leavesFilterPropertyGrid_SelectedObjectsChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		private void leavesFilterPropertyGrid_Enter([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		private void leavesFilterPropertyGrid_Leave([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		private void nodesListView_BeforeLabelEdit([NotNull] object sender, [NotNull] LabelEditEventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		private void nodesListView_AfterLabelEdit([NotNull] object sender, [NotNull] LabelEditEventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		/// <summary>
		/// Puts focus back on the item that was focused before editing began. This happens only if
		/// that item still exists, still carries a node and is still in nodesListView.
		/// </summary>
		private void AfterAddNewNodeCancel()
		{
			if ((this._nodesListViewFocusedItemBeforeBeginEdit != null) && (BrowseNodeWithParent.GetNode(this._nodesListViewFocusedItemBeforeBeginEdit) != null) &&
				(this.nodesListView.Items.Contains(this._nodesListViewFocusedItemBeforeBeginEdit)))
			{
				this.FocusItem(this._nodesListViewFocusedItemBeforeBeginEdit, true);
			}
		}

		private void FocusItem([NotNull] ListViewItem item, bool focused = true)
		{
			ContractUtils.RequiresNotNull(item, nameof(item));
		}

		/// <summary>
		/// Finishes an add or rename in the list, mirroring the tree version. If the new node is
		/// the edited object, the item is updated in place and copied to the tree. Otherwise the
		/// node is inserted into both views, the new item is focused, and the edited item is
		/// deleted.
		/// </summary>
		private void AfterAddNewNodeToListView([CanBeNull] ListViewItem editedListViewItem, [CanBeNull] BrowseNodeWithParent editedNodeWithParent,
			[CanBeNull] BrowseNodeWithParent newNodeWithParent)
		{
			if (newNodeWithParent != null)
			{
				if ((newNodeWithParent == editedNodeWithParent) && (editedListViewItem != null))
				{
					// Without _typeDescriptions the item and the tree are left untouched, but the
					// selected-nodes list and the selection change below still run.
					if (this._typeDescriptions != null)
					{
						this._typeDescriptions.UpdateListViewItem(editedListViewItem, editedNodeWithParent, this.nodesListView.Columns,
							BrowseNodesFormViews.List, this.nodesListView.Font, false, this._options.MaxErrorMessageCountInToolTipInNodesList);
						// Sorting comes after the update because the changed text can move the
						// item. EnsureVisible then uses the focused item's index after the sort.
						nodesListView.Sort();
						if (nodesListView.FocusedItem != null)
						{
							this.nodesListView.EnsureVisible(nodesListView.FocusedItem.Index);
						}

						// The same node is passed to the tree under the selected tree node, with
						// Branch added to the shown kinds, so both views agree.
						UpdateItems(nodesTreeView, this._selectedTreeNode,
							new Collection<BrowseNodeWithParent> { editedNodeWithParent }, BrowseNodesFormViews.Tree,
							this._showTreeNodeKinds | BrowseNodeKinds.Branch, false, true,
							this._options.MaxErrorMessageCountInToolTipInNodesTree);
					}

					this.UpdateSelectedNodesListAfterChangeNodes(this._selectedTreeNode);
					NodesListViewSelectedIndexChanged(nodesListView, true);
					// In multi-select mode the existing selection is left as it is.
					if (!_multiSelect)
						editedListViewItem.Selected = true;

					return;
				}

				Collection<BrowseNodeWithParent> nodes = new Collection<BrowseNodeWithParent> { newNodeWithParent };
				// The item is added under the node of the selected tree node, which is the node
				// the list is showing.
				var newAddedItem = this.UpdateItems(nodesListView, BrowseNodeWithParent.GetNodeWithParent(this._selectedTreeNode),
					nodes, BrowseNodesFormViews.List, newNodeWithParent.Kinds, false, false, true, false,
					this._options.MaxErrorMessageCountInToolTipInNodesList);

				this.UpdateItems(nodesTreeView, this._selectedTreeNode, nodes, BrowseNodesFormViews.Tree,
					this._showTreeNodeKinds | BrowseNodeKinds.Branch, false, true, this._options.MaxErrorMessageCountInToolTipInNodesTree);

				if (newAddedItem != null)
				{
					this.FocusItem(newAddedItem, true);
					this.nodesListView.EnsureVisible(newAddedItem.Index);

					// The new item is selected only for a plain add in single-select mode. When it
					// replaces an edited item, it is only focused.
					if ((editedListViewItem == null) && (!_multiSelect))
					{
						newAddedItem.Selected = true;
					}
				}
				if (editedListViewItem != null)
				{
					// The edited item is removed only after the new item has been focused and
					// scrolled into view.
					this.DeleteNodeInListView(new[] { editedListViewItem });
				}
			}
		}

		private void leavesListView_DoubleClick([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		private void leavesListView_Enter([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		/// <summary>
		/// _callAfterEnter is false only while Select() runs, and AfterEnter is then called once
		/// from here.
		/// </summary>
		private void NodesListViewSelect()
		{
			this._callAfterEnter = false;
			nodesListView.Select();
			this._callAfterEnter = true;
			AfterEnter();
		}

		/// <summary>
		/// Does nothing while _isActive is false. Otherwise it checks focus and then reports
		/// nodesListView as both the source of the selection change and the view holding the
		/// selected node.
		/// </summary>
		private void AfterEnter()
		{
			if (!_isActive)
				return;

			this.TestFocused(true);
			this.SelectedNodeChanged(nodesListView, true, false);
			this.UpdateSelectedNode(nodesListView, nodesListView, true);
		}

		/// <summary>
		/// With restart true and no thread yet, it returns without starting one. Otherwise a new
		/// background thread, which does not keep the process alive, replaces _sendKeyThread.
		/// </summary>
		private void SendKeyAfterDelay(bool restart)
		{
			if (restart && _sendKeyThread == null)
			{
				return;
			}

			// Of the two overloads, only the object one fits ParameterizedThreadStart, so the
			// thread runs SendKeyAfterDelay(object).
			_sendKeyThread =
				new System.Threading.Thread(SendKeyAfterDelay)
				{
					IsBackground = true
				};
			// The thread passes itself as the start argument, which reaches the object overload as
			// its parameter.
			_sendKeyThread.Start(_sendKeyThread);
		}

		private void SendKeyAfterDelay([NotNull] object thread)
		{
			ContractUtils.RequiresNotNull(thread, nameof(thread));
		}

		private void nodesListView_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		private void nodesListView_ItemSelectionChanged([NotNull] object sender, [NotNull] ListViewItemSelectionChangedEventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		private void nodesListView_FocusedItemChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		private void nodesListView_KeyDown([NotNull] object sender, [NotNull] KeyEventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		private void nodesListView_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		private void leavesListView_Leave([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		private void selectedNodesListView_Leave([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		private void nodesListView_MouseDown([NotNull] object sender, [NotNull] MouseEventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		private void refreshToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			ContractUtils.RequiresNotNull(sender, nameof(sender));
			ContractUtils.RequiresNotNull(e, nameof(e));
		}

		/// <summary>
		/// Uses the context tree node if one is given, and the selected tree node otherwise. The
		/// node's cached data is invalidated unless it is a cache root or has no node. The tree
		/// node is refreshed in every case.
		/// </summary>
		private void RefreshClick([CanBeNull] TreeNode contextTreeNode)
		{
			var nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(contextTreeNode ?? this._selectedTreeNode);
			if(nodeWithParent != null && !nodeWithParent.IsCacheRoot && nodeWithParent.Node != null)
				this._browseable.InvalidateCache(nodeWithParent.Node);

			this.RefreshTreeNode(contextTreeNode ?? this._selectedTreeNode, true);
		}

		#endregion
	}
}
