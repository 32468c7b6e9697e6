/*
 * Handles the tree and list events of the node browser: label editing that creates or replaces
 * nodes, gating of selection, expansion and collapse, the view-mode drop-down for the two list
 * views, and the buttons of the filter grids. A label edit begins in a BeforeLabelEdit handler.
 * That handler either lets the node presentation edit the object itself, or starts in-place
 * editing. nodesTreeView_AfterLabelEdit then defers CreateNodeAfterEditLabel through BeginInvoke
 * and passes its result to AfterAddNewNodeToTreeView. The handlers share _newAddedNode,
 * _nodeEditing and _selectedTreeNode. List and tree refreshes go through _typeDescriptions when it
 * is set, and tree refreshes then re-browse whatever tree nodes it reports back.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Reflection;
using System.Security;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Forms.PropertyGridBrowsing;
using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.BaseLib.Forms.Browsing
{
	public partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer
	{
		#region Private Methods

		private void leavesFilterPropertyGrid_PropertyValueChanged([NotNull] object s, [NotNull] PropertyValueChangedEventArgs e)
		{
			// Flags slot 1 of _filterPropertyChanged and refreshes the leaves filter buttons so
			// that the apply button becomes available after any property edit.
			_filterPropertyChanged[1] = true;
			UpdateLeavesFilterButtons(applyFilterButton: true);
		}

		private void nodeIdentificationTextBox_TextChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			// The OK button's enabled state depends on the identification text, so it is
			// re-evaluated on every keystroke.
			UpdateOkButton();
		}

		private void nodesTreeView_AfterCollapse([NotNull] object sender, [NotNull] TreeViewEventArgs e)
		{
			// The node image is recomputed for the collapsed state; nothing happens before
			// _typeDescriptions exists.
			if (_typeDescriptions != null)
				_typeDescriptions.UpdateTreeNodeImage(e.Node, BrowseNodesFormViews.Tree, nodesTreeView.Font, _options.MaxErrorMessageCountInToolTipInNodesTree);
		}

		private void nodesTreeView_AfterExpand([NotNull] object sender, [NotNull] TreeViewEventArgs e)
		{
			// Same refresh as after collapse, here for the expanded state.
			if (_typeDescriptions != null)
				_typeDescriptions.UpdateTreeNodeImage(e.Node, BrowseNodesFormViews.Tree, nodesTreeView.Font, _options.MaxErrorMessageCountInToolTipInNodesTree);
		}

		/// <summary>
		/// Lets the node presentation create an object of the given type under the parent's
		/// underlying object before any label is typed. notUsed is true when the parent has no
		/// object or CreateNode returns false. A null object with notUsed false also returns null.
		/// On success the presentation is told through NodeCreated, and a new child wrapper holding
		/// the object is added to the parent and returned.
		/// </summary>
		[CanBeNull]
		private BrowseNodeWithParent CreateNodeBeforeEditLabel([NotNull] BrowseNodeWithParent parent, [NotNull] Type type, out bool notUsed)
		{
			// Preset so that the early return for a parent without an object reports the request
			// as not used.
			notUsed = true;

			if (parent.Node == null)
				return null;

			object newNode;
			notUsed = !_nodePresentation.CreateNode(parent.Node, type, out newNode);

			if (notUsed)
				return null;
			if (newNode == null)
				return null;

			_nodePresentation.NodeCreated(newNode);
			BrowseNodeWithParent newNodeWithParent = parent.AddNode(BrowseNodeKinds.None, type, true, true, true);
			newNodeWithParent.SetNode(_browseable, newNode);
			return newNodeWithParent;
		}

		/// <summary>
		/// Creates the object for a node whose label edit was committed, using the wrapper's node
		/// type and its parent's object. It returns null without touching anything if any of these
		/// is missing. _browseable.CreateNode runs between StartUpdate and EndUpdate, which every
		/// later path reaches. A wrapper that had no object yet is filled in place and returned. A
		/// wrapper that already had one gets a new sibling wrapper instead. A failure attaches an
		/// error to the wrapper and returns null.
		/// </summary>
		[CanBeNull]
		// ReSharper disable once SuggestBaseTypeForParameter
		private BrowseNodeWithParent CreateNodeAfterEditLabel([CanBeNull] TreeNode parentTreeNode, [CanBeNull] TreeNode treeNode, [CanBeNull] BrowseNodeWithParent nodeWithParent, [NotNull] string name)
		{
			Type nodeType = (nodeWithParent == null ? null : nodeWithParent.GetNodeType());
			if (nodeType == null)
				return null;

			BrowseNodeWithParent parentWithParent = nodeWithParent.Parent;
			if (parentWithParent == null)
				return null;

			object parent = BrowseNodeWithParent.GetNode(parentWithParent);
			if (parent == null)
				return null;

			// Some callbacks may follow, which means that even though this is synchronous, it may be nested.
			Guid[] resultToken = nodeWithParent.StartUpdate(BrowseNodeKinds.None, false);

			// Create the object that will represent this node
			object newNode;
			// Filled by CreateNode; a non-null value marks the creation as failed even when an
			// object came back.
			Exception exception;
			// Call the user-implemented CreateNode method 
			_browseable.CreateNode(parent, nodeType, name, out newNode, out exception);

			// Stays null on failure, which tells AfterAddNewNodeToTreeView to change nothing in
			// the tree.
			BrowseNodeWithParent newNodeWithParent = null;
			if ((newNode != null) && (exception == null))
			{
				// A wrapper without an object is the placeholder inserted for a new node, so it is
				// completed rather than duplicated.
				if (nodeWithParent.Node == null)
				{
					// The node with parent will be modified in the tree; no need to create another such node
					_nodePresentation.NodeCreated(newNode);
					nodeWithParent.SetNode(_browseable, newNode);
					newNodeWithParent = nodeWithParent;
				}
				else
				{
					// The replacement wrapper is typed by the runtime type of the returned object,
					// which can differ from nodeType.
					_nodePresentation.NodeEdited(newNode);
					newNodeWithParent = parentWithParent.AddNode(BrowseNodeKinds.None, newNode.GetType(), true, true, true);
					newNodeWithParent.SetNode(_browseable, newNode);
				}
			}
			else
			{
				// This is a newly added node and browsing it ended with an exception or null node.
				if (exception == null)
					exception = new InvalidOperationException(GetMessage(BrowseNodesTextId.ErrCreateNodeReturnsNullNode, null));
				// A null object without an exception is turned into an InvalidOperationException
				// first, so the error always carries both an exception and its text.
				string exceptionText = _browsePresentation.GetExceptionText(exception);

				BrowseErrorCollection newErrors = new BrowseErrorCollection
				{
					new BrowseErrorMessage
					{
						// Level BrowsingException together with Parent set to the edited wrapper
						// ties the error to that node.
						Exception = exception,
						Kind = BrowseErrorKind.Other,
						Level = BrowseErrorLevel.BrowsingException,
						Message = exceptionText,
						Parent = nodeWithParent,
						Sender = this,
					},
				};
				// Tagged with _isActiveGuid like the other errors this control records.
				AddError(nodeWithParent, newErrors, sender: true, isActiveGuid: _isActiveGuid);
			}

			// One collection receives both kinds of errors from EndUpdate. The node image is
			// refreshed only when EndUpdate returns true.
			BrowseErrorCollection errorMessagesWhileBuilding = new BrowseErrorCollection();
			if (nodeWithParent.EndUpdate(resultToken, errorMessagesWhileBuilding, errorMessagesWhileBuilding))
				UpdateNodeImage(parentTreeNode, treeNode, nodeWithParent);

			return newNodeWithParent;
		}

		private void viewsButton_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			// The checkbox itself is passed, because ShowViewsMenu reads the target list from its
			// Tag.
			ShowViewsMenu(sender);
		}

		/// <summary>
		/// Uses a checkbox as a drop-down toggle. A button that is already Checked or Indeterminate
		/// is reset to Unchecked and no menu opens. Otherwise the button's Tag names the target
		/// ListView. The menu's Tag stores the button, so VisibleChanged and the menu item clicks
		/// can find it again. Item visibility comes from the option set of the main list or of the
		/// selected list, and the check marks follow the list's current View.
		/// </summary>
		private void ShowViewsMenu([CanBeNull] object sender)
		{
			CheckBox menuButton = sender as CheckBox;
			if (menuButton != null)
			{
				// Indeterminate is set when the menu closed while the button kept focus. The next
				// click then only clears it instead of reopening the menu at once.
				if (menuButton.CheckState != CheckState.Unchecked)
				{
					menuButton.CheckState = CheckState.Unchecked;
					return;
				}

				ListView targetList = menuButton.Tag as ListView;
				if (targetList != null)
				{
					// Read back in listViewsContextMenuStrip_VisibleChanged and
					// listViewsMenuItem_Click through the menu's Tag.
					listViewsContextMenuStrip.Tag = menuButton;
					if (targetList == nodesListView)
					{
						detailsToolStripMenuItem.Visible = _options.ListAllowViewDetails;
						tileToolStripMenuItem.Visible = _options.ListAllowViewTile;
						smallIconToolStripMenuItem.Visible = _options.ListAllowViewSmallIcon;
						largeIconToolStripMenuItem.Visible = _options.ListAllowViewLargeIcon;
						listToolStripMenuItem.Visible = _options.ListAllowViewList;
					}
					else
					{

						detailsToolStripMenuItem.Visible = _options.SelectedListAllowViewDetails;
						tileToolStripMenuItem.Visible = _options.SelectedListAllowViewTile;
						smallIconToolStripMenuItem.Visible = _options.SelectedListAllowViewSmallIcon;
						largeIconToolStripMenuItem.Visible = _options.SelectedListAllowViewLargeIcon;
						listToolStripMenuItem.Visible = _options.SelectedListAllowViewList;
					}
					detailsToolStripMenuItem.Checked = (targetList.View == View.Details);
					largeIconToolStripMenuItem.Checked = (targetList.View == View.LargeIcon);
					listToolStripMenuItem.Checked = (targetList.View == View.List);
					smallIconToolStripMenuItem.Checked = (targetList.View == View.SmallIcon);
					tileToolStripMenuItem.Checked = (targetList.View == View.Tile);

					menuButton.CheckState = CheckState.Checked;
					// Offset (0, Height) places the menu directly below the button.
					listViewsContextMenuStrip.Show(menuButton, 0, menuButton.Height);
					listViewsContextMenuStrip.Focus();
				}
			}
		}

		/// <summary>
		/// When the menu hides, a focused button is left Indeterminate so its next click does not
		/// reopen the menu; otherwise it returns to Unchecked.
		/// </summary>
		private void listViewsContextMenuStrip_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			Control control = sender as Control;
			if (control != null)
			{
				if (!control.Visible)
				{
					CheckBox menuButton = control.Tag as CheckBox;
					if (menuButton != null)
						menuButton.CheckState = (menuButton.Focused ? CheckState.Indeterminate : CheckState.Unchecked);
				}
			}
		}

		/// <summary>
		/// Clears a leftover Indeterminate state once focus moves away, so a later click opens the
		/// menu normally.
		/// </summary>
		private void viewsCheckBox_Leave([NotNull] object sender, [NotNull] EventArgs e)
		{
			CheckBox menuButton = sender as CheckBox;
			if (menuButton != null)
			{
				if (menuButton.CheckState == CheckState.Indeterminate)
					menuButton.CheckState = CheckState.Unchecked;
			}
		}

		/// <summary>
		/// Refreshes one list view through _typeDescriptions and returns the item it reports, or
		/// null when _typeDescriptions is not set. For nodesListView it then adds the empty-list
		/// message and runs the selection handling. For selectedNodesListView it may arm a flag for
		/// the next idle pass.
		/// </summary>
		[CanBeNull]
		private ListViewItem UpdateItems([CanBeNull] ListView listView, [CanBeNull] BrowseNodeWithParent parentNode, [CanBeNull] Collection<BrowseNodeWithParent> nodes, BrowseNodesFormViews view, BrowseNodeKinds kinds, bool removePreviousItems, bool removeAllColumns, bool onlyAddNew, bool showNodePathInToolTip, int maxErrorMessageCountInToolTip)
		{
			// Stays false when _typeDescriptions is null, so the selected-list flag below is not
			// armed.
			bool descriptionsForOnlyNewItemsChanged = false;

			// Memorize the selected things
			if (listView == nodesListView && _lastFocusedNode == null)
			{
				// The snapshot is taken only while _lastFocusedNode is null, so repeated updates
				// keep the first snapshot until it is cleared.
				_lastFocusedNode = BrowseNodeWithParent.GetNodeWithParent(nodesListView.FocusedItem);
				_lastTopNode = GetTopNode(nodesListView);
				_lastTopIndex = GetTopIndex(nodesListView);
			}

			ListViewItem newItem = null;

			if (_typeDescriptions != null)
				newItem = _typeDescriptions.UpdateItems(listView, parentNode, nodes, view, kinds, removePreviousItems, removeAllColumns, onlyAddNew, showNodePathInToolTip, maxErrorMessageCountInToolTip, out descriptionsForOnlyNewItemsChanged);

			if (listView == nodesListView)
			{
				// Clears the flag that nodesTreeView_AfterSelect sets, since this path update
				// starts from the list.
				_eventCurrentPathAfterSelectInTree = false;
				AddNoItemMessageToView(nodesListView, parentNode);
				NodesListViewSelectedIndexChanged(nodesListView, eventSelectedIndexChanged: true);
			}

			if (listView == selectedNodesListView)
			{
				// Update of descriptions for new items (i.e. like ListItemImageOneTick)
				// does not fire ListView.SelectedIndexChanged event.
				// This is what will cause that event to be raised in the next idle.
				if (descriptionsForOnlyNewItemsChanged)
					_eventSelectedInSelectedListChanged = true;
			}

			// Null when _typeDescriptions is not set or it returns no item.
			return newItem;
		}

		/// <summary>
		/// Refreshes tree nodes through _typeDescriptions. Tree nodes it adds to
		/// requestedUpdateNodes are then re-browsed by UpdateRequestedNodes.
		/// </summary>
		[CanBeNull]
		private TreeNode UpdateItems([CanBeNull] TreeView treeView, [CanBeNull] TreeNode parentTreeNode, [NotNull] Collection<BrowseNodeWithParent> nodes, BrowseNodesFormViews view, BrowseNodeKinds kinds, bool removePreviousItems, bool onlyAddNew, int maxErrorMessageCountInToolTip)
		{
			Collection<TreeNode> requestedUpdateNodes = new Collection<TreeNode>();

			TreeNode newTreeNode = null;

			if (_typeDescriptions != null)
				newTreeNode = _typeDescriptions.UpdateItems(treeView, parentTreeNode, nodes, view, kinds, removePreviousItems, onlyAddNew, maxErrorMessageCountInToolTip, requestedUpdateNodes);

			// Runs even when _typeDescriptions is null; the collection is then empty and nothing
			// is browsed.
			UpdateRequestedNodes(requestedUpdateNodes);

			return newTreeNode;
		}

		/// <summary>
		/// Single-node version of the tree refresh, following the same collect-then-rebrowse
		/// pattern.
		/// </summary>
		[CanBeNull]
		private TreeNode UpdateTreeNode([CanBeNull] TreeNode treeNode, [CanBeNull] BrowseNodeWithParent newNodeWithParent, BrowseNodesFormViews view, BrowseNodeKinds showKindsInTree, [CanBeNull] Font defaultFont, int maxErrorMessageCountInToolTip)
		{
			Collection<TreeNode> requestedUpdateNodes = new Collection<TreeNode>();

			TreeNode newTreeNode = null;

			if (_typeDescriptions != null)
				newTreeNode = _typeDescriptions.UpdateTreeNode(treeNode, newNodeWithParent, view, showKindsInTree, defaultFont, maxErrorMessageCountInToolTip, requestedUpdateNodes);

			UpdateRequestedNodes(requestedUpdateNodes);
			return newTreeNode;
		}

		/// <summary>
		/// For each collected tree node, browses its children with the tree's kinds plus Branch and
		/// without resetting exceptions. A null or empty collection does nothing.
		/// </summary>
		private void UpdateRequestedNodes([CanBeNull] ICollection<TreeNode> requestedUpdateNodes)
		{
			// nothing requested
			if (requestedUpdateNodes == null)
				return;
			if (requestedUpdateNodes.Count == 0)
				return;

			foreach (TreeNode node in requestedUpdateNodes)
			{
				bool resetExceptions = false;
				BrowseChildrenFrom(node, _showTreeNodeKinds | BrowseNodeKinds.Branch, false, false, BrowseNodeKinds.None, resetExceptions, false);
			}
		}

		/// <summary>
		/// Handles the end of an in-place tree edit. A null Label means the edit produced no text.
		/// For a placeholder, or a node without a wrapper, that removes the tree node and selects
		/// its parent. For an existing node it only ends editing. A real label schedules creation
		/// with BeginInvoke, which runs after this handler has cancelled the native edit and
		/// cleared _newAddedNode.
		/// </summary>
		private void nodesTreeView_AfterLabelEdit([NotNull] object sender, [NotNull] NodeLabelEditEventArgs e)
		{
			HideHint(treePanel);
			UpdateAddNewControl(_selectedTreeNode);

			if (e.Node != null)
			{
				BrowseNodeWithParent nodeWithParent = e.Node.Tag as BrowseNodeWithParent;
				// Reached when the tree node has no wrapper, or when a new placeholder was left
				// without a name.
				if ((nodeWithParent == null) || ((nodeWithParent.Node == null) && (e.Label == null)))
				{
					_newAddedNode = null;
					SelectNode(nodesTreeView, e.Node.Parent);
					DeleteNodeInTree(e.Node);
					SelectedNodeChanged(nodesTreeView, checkSameTreeView: false, resetExceptions: false);
					// Cancelled so that the control does not commit a label on a node that has
					// just been deleted.
					e.CancelEdit = true;
					EditingEnd();
					return;
				}

				if (e.Label == null)
				{
					_newAddedNode = null;
					SelectedNodeChanged(nodesTreeView, checkSameTreeView: false, resetExceptions: false);
					EditingEnd();
					return;
				}

				// Here in AfterLabelEdit, it is scheduled to be called asynchronously.

				// ReSharper disable once ImplicitlyCapturedClosure
				BeginInvoke((MethodInvoker) (() =>
				{
					// A null parentTreeNode is passed; UpdateNodeImage receives that null with the
					// edited node.
					BrowseNodeWithParent newNodeWithParent = CreateNodeAfterEditLabel(parentTreeNode: null, treeNode: e.Node, nodeWithParent: nodeWithParent, name: e.Label);
					AfterAddNewNodeToTreeView(e.Node.Parent, e.Node, nodeWithParent, newNodeWithParent);
				}));
			}

			// The typed text is never committed by the TreeView. The node's text comes from the
			// refresh that AfterAddNewNodeToTreeView performs.
			e.CancelEdit = true;

			_newAddedNode = null;
			EditingEnd();
		}

		/// <summary>
		/// Applies the creation result to the tree; a null result changes nothing. When the
		/// placeholder was filled in place, the existing tree node is refreshed, selection handling
		/// is forced, the parent's text and the selected list are updated, and a re-sort is queued.
		/// A separate replacement wrapper instead gets a new tree node, which is selected, and the
		/// edited tree node is deleted.
		/// </summary>
		private void AfterAddNewNodeToTreeView([CanBeNull] TreeNode parentTreeNode, [CanBeNull] TreeNode editedTreeNode, [CanBeNull] BrowseNodeWithParent editedNodeWithParent, [CanBeNull] BrowseNodeWithParent newNodeWithParent)
		{
			if (newNodeWithParent != null)
			{
				if ((newNodeWithParent == editedNodeWithParent) && (editedTreeNode != null))
				{
					_newAddedNode = null;

					// Note that editedTreeNode.Tag is still referencing the old node with parent.
					UpdateTreeNode(editedTreeNode, null, BrowseNodesFormViews.Tree, _showTreeNodeKinds | BrowseNodeKinds.Branch, nodesTreeView.Font, _options.MaxErrorMessageCountInToolTipInNodesTree);
					nodesTreeView_AfterSelectInternal(nodesTreeView.SelectedNode, forceUpdate: true);
					UpdateTreeNodeText(parentTreeNode, null);
					UpdateSelectedNodesListAfterChangeNodes();
					// Deferred so that the sort runs after the current refresh work has finished.
					BeginInvoke((MethodInvoker)ReSortTreeView);
				}
				else
				{
					// onlyAddNew is true, so only the new wrapper's node is inserted under the
					// parent.
					TreeNode newTreeNode = UpdateItems(nodesTreeView, parentTreeNode, new Collection<BrowseNodeWithParent>
					{
						newNodeWithParent,
					}, BrowseNodesFormViews.Tree, newNodeWithParent.Kinds, false, true, _options.MaxErrorMessageCountInToolTipInNodesTree);

					// Select the just-inserted tree node
					if (newTreeNode != null)
						nodesTreeView.SelectedNode = newTreeNode;

					// Removed only after the new node is selected, so the selection does not fall
					// onto the old node while it is deleted.
					if (editedTreeNode != null)
						DeleteNodeInTree(editedTreeNode);
				}
			}

			// Cleared on every path, including a null result.
			_newAddedNode = null;
		}

		private void ReSortTreeView()
		{
			// TreeView.Sort reorders the nodes; the selected node is captured before and restored
			// after.
			TreeNode selectedTreeNode = nodesTreeView.SelectedNode;
			nodesTreeView.Sort();
			nodesTreeView.SelectedNode = selectedTreeNode;
		}


		/// <summary>
		/// Selecting the placeholder while it is added is ignored. User actions reset exceptions;
		/// programmatic selections (Action Unknown) do not.
		/// </summary>
		private void nodesTreeView_AfterSelect([NotNull] object sender, [NotNull] TreeViewEventArgs e)
		{
			if (e.Node == _newAddedNode)
				return;

			_eventCurrentPathAfterSelectInTree = true;
			nodesTreeView_AfterSelectInternal(e.Node, forceUpdate: false, resetExceptions: (e.Action != TreeViewAction.Unknown));
		}

		/// <summary>
		/// Records the selected tree node and returns true if it refreshed the dependent UI. The
		/// refresh runs when the node changed or forceUpdate is set. It updates the labels, both
		/// filter grids, the children state, the leaf list, the selection, then the action buttons,
		/// and finally raises SelectedNodeChanged.
		/// </summary>
		private bool nodesTreeView_AfterSelectInternal([CanBeNull] TreeNode selectedTreeNode, bool forceUpdate, bool resetExceptions = true)
		{
			var selectedTreeNodeChanged = (! ReferenceEquals(_selectedTreeNode, selectedTreeNode));

			_selectedTreeNode = selectedTreeNode;

			if (forceUpdate || selectedTreeNodeChanged)
			{
				// Update labels
				var nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(_selectedTreeNode);
				UpdateLabels(new[] { treeLabel, listLabel, branchesFilterLabel, leavesFilterLabel, nodeInformationLabel }, nodeWithParent, false);

				UpdateFilter(branchesFilterPropertyGrid, _selectedTreeNode, true, false);
				UpdateFilter(leavesFilterPropertyGrid, _selectedTreeNode, true, false);

				UpdateHasChildren(_selectedTreeNode);
				BrowseLeavesFrom(_selectedTreeNode, true, resetExceptions);

				UpdateSelectedNode(_selectedTreeNode, _selectedTreeNode == null ? null : _selectedTreeNode.TreeView, checkSameTreeView: false);
				UpdateAddNewControl(_selectedTreeNode);
				UpdateRefreshButton(_selectedTreeNode);
				UpdateUpButton(_selectedTreeNode);
				UpdateExpandButtons(_selectedTreeNode);

				SelectedNodeChanged(nodesTreeView, checkSameTreeView: false, resetExceptions: false);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Only nodes with a parent and CanEdited can be edited. If the presentation edits an
		/// existing object itself, the native edit is cancelled. A null result means no change;
		/// otherwise a replacement wrapper is swapped into the tree. In the other case in-place
		/// editing starts with TreeNodeText, or an empty string when that is null. Every refused
		/// edit also clears _newAddedNode.
		/// </summary>
		private void nodesTreeView_BeforeLabelEdit([NotNull] object sender, [NotNull] NodeLabelEditEventArgs e)
		{
			// ReSharper disable once PossibleNullReferenceException
			if (e.Node != null)
			{
				BrowseNodeWithParent nodeWithParent = e.Node.Tag as BrowseNodeWithParent;
				if ((nodeWithParent != null) && (nodeWithParent.Parent != null) && nodeWithParent.CanEdited)
				{
					// The underlying node exists
					object newNode;
					if ((nodeWithParent.Node != null) && (_nodePresentation.EditNode(nodeWithParent.Node, out newNode)))
					{
						e.CancelEdit = true;

						if (newNode == null)
							return;

						// Replace the node with a new one
						_nodePresentation.NodeEdited(newNode);
						BrowseNodeWithParent newNodeWithParent = nodeWithParent.Parent.AddNode(BrowseNodeKinds.None, newNode.GetType(), true, true, true);
						newNodeWithParent.SetNode(_browseable, newNode);
						AfterAddNewNodeToTreeView(e.Node.Parent, e.Node, nodeWithParent, newNodeWithParent);
					}
					else
					{
						_nodeEditing = true;
						NativeMethods.SetEditedText(e, nodeWithParent.TreeNodeText ?? "");
						SetButtonsInEditMode();
						ShowHint(treePanel, e.Node.Bounds, nodesTreeView.Location, false, nodeWithParent);
					}
					return;
				}
			}

			// Reached for a null node, a missing wrapper, a root wrapper or a node that cannot be
			// edited.
			e.CancelEdit = true;
			_newAddedNode = null;
		}

		private void nodesTreeView_BeforeCollapse([NotNull] object sender, [NotNull] TreeViewCancelEventArgs e)
		{
			// A wrapper whose Level is below _minimumLevel is kept expanded; a missing wrapper
			// also blocks the collapse.
			BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(e.Node);
			if (nodeWithParent == null)
			{
				// This should not happen.
				// ReSharper disable once PossibleNullReferenceException
				e.Cancel = true;
				return;
			}
			if (nodeWithParent.Level < _minimumLevel)
				e.Cancel = true;
		}

		private void nodesTreeView_BeforeExpand([NotNull] object sender, [NotNull] TreeViewCancelEventArgs e)
		{
			// Unless the wrapper opts out, the dummy child is removed and the children are browsed
			// with Branch added. The expansion is cancelled when ClearDummyNode returns true or
			// the wrapper is not up to date. Mouse and keyboard expansions browse in restricted
			// mode.
			BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(e.Node);
			bool doNotBrowseBeforeExpand = (nodeWithParent != null) && nodeWithParent.TreeNodeDoNotBrowseBeforeExpand;
			if (!doNotBrowseBeforeExpand)
			{
				// A missing wrapper counts as up to date here.
				bool notUpdated = (nodeWithParent != null) && (! nodeWithParent.IsUpdated(_showTreeNodeKinds | BrowseNodeKinds.Branch));
				e.Cancel = (ClearDummyNode(e.Node, true) || notUpdated);

				bool resetExceptions = false;
				BrowseChildrenFrom(e.Node, (_showTreeNodeKinds | BrowseNodeKinds.Branch), true, notUpdated, BrowseNodeKinds.None, resetExceptions, restrictedMode: (e.Action == TreeViewAction.ByKeyboard) || (e.Action == TreeViewAction.ByMouse));
			}
			else
			{
				ClearDummyNode(e.Node, false);
			}
		}

		private void nodesTreeView_BeforeSelect([NotNull] object sender, [NotNull] TreeViewCancelEventArgs e)
		{
			// Turning nodes presentation off and on sometimes creates a situation when this method gets called with null as the parameter.
			// ReSharper disable once PossibleNullReferenceException
			if (e.Node == null)
				return;

			// Selection is refused for a node without a wrapper, for a node below _minimumLevel,
			// and for a node that is updating when a user acts on it; programmatic selection of an
			// updating node is allowed.
			BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(e.Node);

			if (nodeWithParent == null)
			{
				// Note that this should not happen.
				// ReSharper disable once PossibleNullReferenceException
				e.Cancel = true;
			}
			else if (nodeWithParent.IsUpdating && (e.Action != TreeViewAction.Unknown))
			{
				e.Cancel = true;
			}
			else if (nodeWithParent.Level < _minimumLevel)
			{
				e.Cancel = true;
			}

			// A marker is created only for a selection that will go ahead.
			if (! e.Cancel)
				_markerManager.CreateMarker();
		}

		private void nodesTreeView_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			// Clearing the errors on click is controlled by an option.
			if (_options.ClearErrorsBoxAfterClickInNodesListOrTree)
				ResetExceptions();
		}

		private void nodesTreeView_Enter([NotNull] object sender, [NotNull] EventArgs e)
		{
			// The tree itself is passed as both arguments when it gains focus.
			UpdateSelectedNode(sender, sender, checkSameTreeView: true);
			SelectedNodeChanged(nodesTreeView, checkSameTreeView: true, resetExceptions: false);
			UpdateUpButton(nodesTreeView.SelectedNode, true);
		}

		private bool IsNodeEditing()
		{
			return _nodeEditing;
		}

		/// <summary>
		/// On a collapsed node with children, registers a Branch callback carrying count,
		/// _isActiveGuid and a fresh Guid, then expands the node and stops. On an expanded node it
		/// recurses into the children with count 0. The count above 3 stops the walk, so that limit
		/// applies only to counts given by callers.
		/// </summary>
		private void ExpandAll([CanBeNull] TreeNode treeNode, int count = 0)
		{
			if (treeNode == null)
				return;

			if (count > 3)
				return;

			if (!(treeNode.IsExpanded) && (treeNode.Nodes.Count > 0))
			{
				BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(treeNode);
				if (nodeWithParent != null)
				{
					ExpandAllCallBackParameters parameters = new ExpandAllCallBackParameters(treeNode, count, _isActiveGuid, Guid.NewGuid());
					nodeWithParent.SetCallBack(BrowseNodeKinds.Branch, Call, parameters);
					treeNode.Expand();
				}
				return;
			}

			foreach (TreeNode child in treeNode.Nodes)
				ExpandAll(child, count: 0);
		}

		/// <summary>
		/// On a collapsed node with children, registers a collapse-sublevel callback and expands
		/// the node. Otherwise it collapses the node's direct children right away.
		/// </summary>
		private void ExpandThis([CanBeNull] TreeNode treeNode)
		{
			if (treeNode == null)
				return;

			if (!(treeNode.IsExpanded) && (treeNode.Nodes.Count > 0))
			{
				BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(treeNode);
				if (nodeWithParent != null)
				{
					CollapseSublevelCallBackParameters parameters = new CollapseSublevelCallBackParameters(treeNode, _isActiveGuid, Guid.NewGuid());
					nodeWithParent.SetCallBack(BrowseNodeKinds.Branch, Call, parameters);
					treeNode.Expand();
				}
				return;
			}

			CollapseSublevel(treeNode);
		}

		private static void CollapseSublevel([CanBeNull] TreeNode treeNode)
		{
			// Only direct children are collapsed; deeper levels keep their own state.
			if ((treeNode != null) && (treeNode.Nodes.Count > 0))
			{
				foreach (TreeNode child in treeNode.Nodes)
					child.Collapse();
			}
		}

		private void nodesTreeView_KeyDown([NotNull] object sender, [NotNull] KeyEventArgs e)
		{
			if (_options.ClearErrorsBoxAfterClickInNodesListOrTree)
				ResetExceptions();

			// F2 without modifiers starts editing the selected node; the numeric-pad multiply key
			// runs ExpandAll from the selection.
			if ((e.KeyCode == Keys.F2) && (e.Modifiers == Keys.None))
			{
				e.Handled = true;
				// ReSharper disable once PossibleNullReferenceException
				if (nodesTreeView.SelectedNode != null)
					nodesTreeView.SelectedNode.BeginEdit();
			}
			else if ((e.KeyCode == Keys.Multiply) && (e.Modifiers == Keys.None))
			{
				e.Handled = true;
				ExpandAll(nodesTreeView.SelectedNode, 0);
			}
		}

		private void nodesTreeView_Leave([NotNull] object sender, [NotNull] EventArgs e)
		{
			// A null source reports that the tree no longer holds the selection.
			SelectedNodeChanged(null, checkSameTreeView: true, resetExceptions: false);
			UpdateUpButton(nodesTreeView.SelectedNode, false);
		}

		private void deleteNodeToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			// The button's Tag holds the target of the delete.
			DeleteNode(deleteNodeToolStripButton.Tag);
		}

		private void filterApplyButton_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			// Each filter button's Tag holds the PropertyGrid it acts on: apply saves it, cancel
			// reloads it from the selected tree node, and default loads the default filter.
			Control control = sender as Control;
			if (control != null)
				SaveFilter(control.Tag as PropertyGrid, true, false, false);
		}

		private void filterCancelButton_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			Control control = sender as Control;
			if (control != null)
				UpdateFilter(control.Tag as PropertyGrid, _selectedTreeNode, false, false);
		}

		private void filterDefaultButton_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			Control control = sender as Control;
			if (control != null)
				LoadDefaultFilter(control.Tag as PropertyGrid, _selectedTreeNode);
		}

		private void listViewsMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			// Acts only on an item that is Checked and whose Tag is a string. The menu owner's Tag
			// is the button stored by ShowViewsMenu, and that button's Tag is the list. A Tag that
			// does not parse as a View name leaves the list unchanged.
			ToolStripMenuItem toolStripItem = sender as ToolStripMenuItem;
			if (toolStripItem != null)
			{
				if (toolStripItem.Checked && (toolStripItem.Tag is string) && (toolStripItem.Owner != null))
				{
					Control menuButton = toolStripItem.Owner.Tag as Control;
					if (menuButton != null)
					{
						ListView targetListView = menuButton.Tag as ListView;
						View newView;
						if (targetListView != null && Enum.TryParse((string)toolStripItem.Tag, out newView))
							targetListView.SetView(newView);
					}
				}
			}
		}

		/// <summary>
		/// The grid is disabled while it has no object. When enabled, its view area takes the
		/// list's background colour; otherwise it takes the grid's own.
		/// </summary>
		[SecuritySafeCritical]
		private void leavesFilterPropertyGrid_SelectedObjectsChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			leavesFilterPropertyGrid.Enabled = !(leavesFilterPropertyGrid.SelectedObject == null);
			leavesFilterPropertyGrid.ViewBackColor = leavesFilterPropertyGrid.Enabled ? nodesListView.BackColor : leavesFilterPropertyGrid.BackColor;
			UpdateLeavesFilterButtons(false);
		}

		private void leavesFilterPropertyGrid_Enter([NotNull] object sender, [NotNull] EventArgs e)
		{
			// Focus entering or leaving the grid decides whether the apply button may be enabled.
			UpdateLeavesFilterButtons(true);
		}

		private void leavesFilterPropertyGrid_Leave([NotNull] object sender, [NotNull] EventArgs e)
		{
			UpdateLeavesFilterButtons(false);
		}

		/// <summary>
		/// List counterpart of nodesTreeView_BeforeLabelEdit; a negative item index or a node that
		/// cannot be edited cancels the edit. When the presentation edits the object itself, the
		/// replacement goes through AfterAddNewNodeToListView. In-place editing disables the delete
		/// menu item and places the hint at the label bounds, flagged for the LargeIcon view.
		/// </summary>
		private void nodesListView_BeforeLabelEdit([NotNull] object sender, [NotNull] LabelEditEventArgs e)
		{
			// ReSharper disable once PossibleNullReferenceException
			if (e.Item >= 0)
			{
				ListViewItem item = nodesListView.Items[e.Item];
				BrowseNodeWithParent nodeWithParent = item.Tag as BrowseNodeWithParent;
				if ((nodeWithParent != null) && (nodeWithParent.Parent != null) && nodeWithParent.CanEdited)
				{
					// The underlying node exists
					object newNode;
					if ((nodeWithParent.Node != null) && (_nodePresentation.EditNode(nodeWithParent.Node, out newNode)))
					{
						e.CancelEdit = true;

						if (newNode == null)
							return;

						// Replace the node with a new one
						_nodePresentation.NodeEdited(newNode);
						BrowseNodeWithParent newNodeWithParent = nodeWithParent.Parent.AddNode(BrowseNodeKinds.None, newNode.GetType(), true, true, true);
						newNodeWithParent.SetNode(_browseable, newNode);
						AfterAddNewNodeToListView(item, nodeWithParent, newNodeWithParent);
					}
					else
					{
						_nodeEditing = true;
						deleteNodeToolStripMenuItem.Enabled = false;
						SetButtonsInEditMode();
						ShowHint(listPanel, item.GetBounds(ItemBoundsPortion.Label), nodesListView.Location, nodesListView.View == View.LargeIcon, nodeWithParent);
					}
					return;
				}
			}

			e.CancelEdit = true;
		}
		#endregion
	}
}
