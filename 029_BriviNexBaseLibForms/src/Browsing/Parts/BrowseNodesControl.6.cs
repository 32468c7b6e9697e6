/*
 * Builds the Tools drop-down menu for the browse-nodes user control, and holds its contract
 * invariant and a set of event handlers. The invariant method asserts that a long list of
 * designer-created controls, private state fields and event keys are non-null. Most handlers here
 * only check that their sender and event arguments are non-null. FillDropDownItems works out a
 * node path from the TreeView or ListView stored in the Tools button's Tag, asks the node
 * presentation for menu items for that path, and remembers the path in _toolsNodePath. When the
 * same path comes back and items already exist, it reuses them instead of rebuilding the menu.
 */
namespace BriviNex.BaseLib.Forms.Browsing.Parts {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;
	using System.Windows.Forms;
	
	using JetBrains.Annotations;
	
	using BriviNex.BaseLib;
	using BriviNex.BaseLib.Data;
	using BriviNex.BaseLib.Diagnostics.Contracts;
	using BriviNex.BaseLib.Forms;
	using BriviNex.BaseLib.Forms.Browsing;
	using BriviNex.BaseLib.Windows;

	internal partial class BrowseNodesControl: System.Windows.Forms.UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer, IBrowsePresentationHost {
		/// <summary>
		/// Code Contracts invariant method: when runtime contract checking is enabled, these
		/// conditions are checked on exit from public members. Any field added to this list must be
		/// assigned before the first public call ends, or the check fails. That includes designer
		/// controls set up in component initialisation and state fields set up in the constructor.
		/// </summary>
		[System.Diagnostics.Contracts.ContractInvariantMethod]
		[UsedImplicitly]
		[SuppressMessage("Microsoft.Performance","CA1811:AvoidUncalledPrivateCode")]
		private void ObjectInvariant() {
			System.Diagnostics.Contracts.Contract.Invariant(this.listLabel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.treePanel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.listPanel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.nodesListView != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.bottomPanel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.selectedNodesPanel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.selectedNodesListView != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.selectedNodesLabel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.cancelButton != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.okButton != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.selectedButtonsPanel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.panel1 != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.addButton != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.removeButton != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.buttonsPanel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.branchesFilterLabel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.branchesFilterPropertyGrid != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.toolStrip1 != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.refreshToolStripButton != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.addNewNodeTypeStripComboBox != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.addNewNodeToolStripButton != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.deleteNodeToolStripButton != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.leavesFilterLabel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.leavesFilterPropertyGrid != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.listViewsContextMenuStrip != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.detailsToolStripMenuItem != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.largeIconToolStripMenuItem != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.listToolStripMenuItem != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.smallIconToolStripMenuItem != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.tileToolStripMenuItem != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.listTopPanel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.selectedTopPanel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.nodesTreeView != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.treeLabel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.upToolStripButton != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.nodeIdentificationPanel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.nodeIdentificationTextBox != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.nodeIdentificationLabel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.statusStrip1 != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.selectedCountToolStripStatusLabel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.nodeInformationPanel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.nodeInformationRichTextBox != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.nodeInformationLabel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.formInformationPanel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.formInformationRichTextBox != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.formInformationLabel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.branchesFilterPanel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.leavesFilterPanel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.leafFilterTopPanel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.branchFilterTopPanel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.branchFilterCancelButton != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.leafFilterCancelButton != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.backToolStripButton1 != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.forwardToolStripButton1 != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.showOrHideTreeToolStripButton1 != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.toolStripSeparator1 != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.middlePanel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.topPanel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.nodePanel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.leafFilterApplyButton != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.image10List != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.toolTip1 != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.branchFilterApplyButton != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.addSubtreeButton != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.freeToolStripStatusLabel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.statusToolStripStatusLabel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.buttonsBottomPanel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.nodeInformationRtfPanel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.formInformationRtfPanel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.image16List != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.image18x10List != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.listViewsCheckBox != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.selectedListViewsCheckBox != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.selectedBottomPanel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.selectedButtonsTopPanel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.selectedBottons2Panel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.remove2Button != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.addSubtree2Button != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.add2Button != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.branchFilterDefaultButton != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.leafFilterDefaultButton != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.treeImageList != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.listSmallImageList != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.listLargeImageList != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.selectedSmallImageList != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.selectedLargeImageList != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.browseErrorsControl1 != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.exceptionPanel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.nodeContextMenuStrip != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.refreshToolStripMenuItem != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.refreshButtonShortcutToolStripMenuItem != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.upToolStripMenuItem != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.showOrHideTreeToolStripMenuItem != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.addNewNodeTypeToolStripComboBox != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.addNewNodeToolStripMenuItem != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.addNewNodeButtonShortcutToolStripMenuItem != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.deleteNodeToolStripMenuItem != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.deleteNodeButtonShortcutToolStripMenuItem != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.richTextBoxContextMenuStrip1 != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.toolStripSeparator2 != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.refresh2ToolStripMenuItem != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.nodeSplitter != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.bottomSplitter != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.topSplitter != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.selectedBottomSplitter != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.listSplitter != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.selectedRightPanel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.treePanelSplitter != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.brancheFilterSplitter != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.leafFilterSplitter != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.nodeToolStripSeparator != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.toolsToolStripDropDownButton != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.expandAllSublevelsButton != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.showThisLevelButton != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.treeTopPanel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.viewNodeErrorsToolStripMenuItem != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.viewNodeErrorsToolStripButton != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.noToolsToolStripMenuItem != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.selectionToolStripSeparator != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.selectAllToolStripMenuItem != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.selectNoneToolStripMenuItem != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.invertSelectionToolStripMenuItem != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.hintToolTip != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.stopAddSubtreeToolStripMenuItem != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.stopOperationToolStripDropDownButton != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.stopSetSelectedToolStripMenuItem != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.stopOperationContextMenuStrip != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.statusLightNoBusyToolStripStatusLabel != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.statusLightBusyToolStripStatusLabel != null);
			// The text-format fields below hold the strings used for list placeholders and
			// selected-count labels. They must never be null, because formatting them would throw.
			System.Diagnostics.Contracts.Contract.Invariant(this._listItemNoItemTextFormat != null);
			System.Diagnostics.Contracts.Contract.Invariant(this._listItemNoItemAfterFilterTextFormat != null);
			System.Diagnostics.Contracts.Contract.Invariant(this._countOfSelectedNodesTextFormat != null);
			System.Diagnostics.Contracts.Contract.Invariant(this._countOfSelectedNodeTextFormat != null);
			// Cached tree root, path and filter state that the browsing logic reads without null
			// checks. _toolsNodePath in particular is compared against on every FillDropDownItems
			// call, so it must always hold an array, even an empty one.
			System.Diagnostics.Contracts.Contract.Invariant(this._cacheRoot != null);
			System.Diagnostics.Contracts.Contract.Invariant(this._eventCurrentPath != null);
			System.Diagnostics.Contracts.Contract.Invariant(this._toolsNodePath != null);
			System.Diagnostics.Contracts.Contract.Invariant(this._browseable != null);
			System.Diagnostics.Contracts.Contract.Invariant(this._browsePresentation != null);
			System.Diagnostics.Contracts.Contract.Invariant(this._filterPropertyChanged != null);
			System.Diagnostics.Contracts.Contract.Invariant(this._filterTreeNode != null);
			System.Diagnostics.Contracts.Contract.Invariant(this._options != null);
			System.Diagnostics.Contracts.Contract.Invariant(this._newCurrentPath != null);
			System.Diagnostics.Contracts.Contract.Invariant(this._newManuallyAddedNodePaths != null);
			System.Diagnostics.Contracts.Contract.Invariant(this._newSelectedNodePaths != null);
			System.Diagnostics.Contracts.Contract.Invariant(this._newBranchFilters != null);
			System.Diagnostics.Contracts.Contract.Invariant(this._newLeafFilters != null);
			System.Diagnostics.Contracts.Contract.Invariant(this._predefinedFilters != null);
			System.Diagnostics.Contracts.Contract.Invariant(this._previousSelectedNodePaths != null);
			System.Diagnostics.Contracts.Contract.Invariant(this._listItemWorkingTextFormat != null);
			System.Diagnostics.Contracts.Contract.Invariant(this._treeNodeWorkingTextFormat != null);
			System.Diagnostics.Contracts.Contract.Invariant(this._statusLink != null);
			System.Diagnostics.Contracts.Contract.Invariant(this._nodePresentation != null);
			System.Diagnostics.Contracts.Contract.Invariant(this._selectableFilter != null);
			// Collections of line identifiers tracked per running operation (set-selected,
			// add-subtree, add-manually-added-node). Keeping them non-null lets callers add and
			// remove entries without first testing for null.
			System.Diagnostics.Contracts.Contract.Invariant(this._setSelectedLineGuids != null);
			System.Diagnostics.Contracts.Contract.Invariant(this._addSubtreeLineGuids != null);
			System.Diagnostics.Contracts.Contract.Invariant(this._addManuallyAddedNodeLineGuids != null);
			System.Diagnostics.Contracts.Contract.Invariant(this._informationNodePath != null);
			// Pending update delegates are queued here while an edit is in progress. The queue has
			// to exist even when empty, so code that enqueues or drains it needs no null test.
			System.Diagnostics.Contracts.Contract.Invariant(this._updateChildrenDelegatesWaitingToEndEditing != null);
			System.Diagnostics.Contracts.Contract.Invariant(this._markerManager != null);
			// Keys that identify this control's events in its event handler list. A null key could
			// not be used to add or look up a handler, so each one is asserted here.
			System.Diagnostics.Contracts.Contract.Invariant(this.BrowseErrorsEventKey != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.SelectedNodePathsChangedKey != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.IsActiveChangedKey != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.InformationNodePathChangedKey != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.DoubleClickOnSelectableNodeInTreeKey != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.DoubleClickOnSelectableNodeInListKey != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.MinimumSizeChangedKey != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.CurrentPathChangedKey != null);
			System.Diagnostics.Contracts.Contract.Invariant(this.OkingKey != null);
		}
		
		/// <summary>
		/// Load handler: it only checks its arguments, so loading the control runs no setup of its
		/// own in this part of the class.
		/// </summary>
		private void BrowseNodesControl_Load([NotNull] object sender, [NotNull] EventArgs e) {
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(e, "e");
		}

		/// <summary>
		/// The size-change handlers for the middle, tree, list and selected panels and for the
		/// control itself only check their arguments here; resizing triggers no layout work from
		/// them.
		/// </summary>
		private void middlePanel_SizeChanged([NotNull] object sender, [NotNull] EventArgs e) {
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(e, "e");
		}

		private void treePanel_SizeChanged([NotNull] object sender, [NotNull] EventArgs e) {
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(e, "e");
		}

		private void listPanel_SizeChanged([NotNull] object sender, [NotNull] EventArgs e) {
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(e, "e");
		}

		private void selectedRightPanel_SizeChanged([NotNull] object sender, [NotNull] EventArgs e) {
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(e, "e");
		}

		private void BrowseNodesControl_SizeChanged([NotNull] object sender, [NotNull] EventArgs e) {
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(e, "e");
		}

		/// <summary>
		/// Double-click handler for the node tree. It only checks its arguments.
		/// </summary>
		private void nodesTreeView_DoubleClick([NotNull] object sender, [NotNull] EventArgs e) {
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(e, "e");
		}

		/// <summary>
		/// Mouse-down handler for the node tree. It takes MouseEventArgs, so the argument check
		/// covers button and position data as well.
		/// </summary>
		private void nodesTreeView_MouseDown([NotNull] object sender, [NotNull] MouseEventArgs e) {
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(e, "e");
		}

		[NotNull]
		private IEnumerable<object> GetCurrentPath(bool isActiveForCurrentPath) {
			ContractUtils.EnsuresNotNullResult<IEnumerable<object>>();
			return default(IEnumerable<object>);
		}

		[CanBeNull]
		private BrowseNodeWithParent GetContextNodeWithParent([NotNull] ContextMenuStrip contextMenuStrip) {
			ContractUtils.RequiresNotNull(contextMenuStrip, "contextMenuStrip");
			return default(BrowseNodeWithParent);
		}

		/// <summary>
		/// Opening handler for the node context menu. CancelEventArgs would let it cancel the
		/// opening, but here it only checks its arguments.
		/// </summary>
		private void nodeContextMenuStrip_Opening([NotNull] object sender, [NotNull] CancelEventArgs e) {
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(e, "e");
		}

		/// <summary>
		/// Drop-down opening handler for the Tools button. It only checks its arguments.
		/// </summary>
		private void toolsToolStripDropDownButton_DropDownOpening([NotNull] object sender, [NotNull] EventArgs e) {
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(e, "e");
		}

		/// <summary>
		/// Returns true when the Tools drop-down holds real tool items, and false when it holds
		/// only the "no tools" placeholder. It rebuilds the items only when the node path differs
		/// from the last one handled, or when the drop-down is empty.
		/// </summary>
		bool FillDropDownItems() {
			// Starts as an empty path, so if the Tag holds neither a TreeView nor a ListView, the
			// root path is used.
			object[] nodePath = new object[0];
			
			// The Tools button's Tag records which view the menu was opened from. The TreeView
			// case is tested first, so a TreeView in the Tag wins.
			TreeView contextSenderTreeView = toolsToolStripDropDownButton.Tag as TreeView;
			if (contextSenderTreeView != null) {
				// Default - get the node from TreeView selection
				nodePath = BrowseNodeWithParent.GetNodePath(contextSenderTreeView.SelectedNode).ToArray();
			} else {
				// Only reached when the Tag is not a TreeView. If the ListView has no focused
				// item, the path comes from whatever GetNodePath returns for that item.
				ListView contextSenderListView = toolsToolStripDropDownButton.Tag as ListView;
				if (contextSenderListView != null) {
					// Default - get the node from the focused ListView item
					nodePath = BrowseNodeWithParent.GetNodePath(contextSenderListView.FocusedItem).ToArray();
				}
			}

			// Validity is computed once and reused below. An invalid path is both replaced with an
			// empty array and kept from being passed to the node presentation.
			bool nodePathIsValid = BrowseNodeWithParent.NodePathIsValid(nodePath);
			
			// (null nodePath matches old (root) _nodePath, need to handle it here...)
			if (!nodePathIsValid) {
				// Normalising to an empty array means an invalid path and the root path compare
				// equal in MatchNodePath. For example, two invalid paths in a row reuse the cached
				// placeholder instead of clearing and re-adding it.
				nodePath = new object[0];
			}

			// If the node path matches with the previously handled one...
			if (BrowseNodeWithParent.MatchNodePath(nodePath, _toolsNodePath)) {
				// ...and if it is (was) valid, or it was "no tools" anyway...
				int itemCount = toolsToolStripDropDownButton.DropDownItems.Count;
				// A matching path is reused only if items already exist. On the first call
				// the stored path may also be empty while the drop-down has no items yet, so this
				// falls through and builds the items.
				if (itemCount > 0) {
					// ...then don't regenerate the drop-down items.
					if (itemCount > 1) {
						// Two or more items can only come from a presentation result, because the
						// placeholder is always added alone, so real tools are present.
						return true;
					} else if (itemCount > 0) {
						// With exactly one item, that item is either the shared "no tools"
						// placeholder or a single real tool. Comparing by reference tells them
						// apart: the placeholder gives false, any other item gives true.
						return (toolsToolStripDropDownButton.DropDownItems[0] != noToolsToolStripMenuItem);
					} else {
						return false;
					}
				}
			}

			// Assume no tools until the presentation supplies at least one item. This flag drives
			// both the placeholder insertion and the return value.
			bool noTools = true;

			// Clearing first drops items built for a previous path. It also detaches the shared
			// placeholder item, so it can be added again below without appearing twice.
			toolsToolStripDropDownButton.DropDownItems.Clear();

			if (nodePathIsValid) {
				// Items are requested only for a valid path, passing this control as the host.
				// Materialising to an array lets the result be tested and added in one pass
				// without enumerating the source twice.
				ToolStripItem[] toolStripItems = 
					_nodePresentation.GetContextMenuItems(nodePath, this).ToArray();
				// An empty result is treated the same as an invalid path: the drop-down falls back
				// to the placeholder.
				if (toolStripItems.Any()) {
					toolsToolStripDropDownButton.DropDownItems.AddRange(toolStripItems);
					noTools = false;
				}
			}

			// The drop-down is never left empty after a rebuild. It gets the single placeholder,
			// which the one-item check above recognises on later calls with the same path.
			if (noTools) {
				toolsToolStripDropDownButton.DropDownItems.Add(noToolsToolStripMenuItem);
			}

			// The path is stored only after the items are rebuilt. It is the normalised path, so
			// invalid selections are stored as the empty array and match the next invalid or root
			// request.
			_toolsNodePath = nodePath;

			// Worked case: a valid path whose presentation returns three items gives noTools false
			// and returns true. Calling again with the same path finds three items and returns
			// true without asking the presentation again.
			return !noTools;
		}

		/// <summary>
		/// Visibility-change handler. It only checks its arguments, so showing or hiding the
		/// control triggers no work from this part of the class.
		/// </summary>
		private void BrowseNodesControl_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e) {
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(e, "e");
		}
	}
}
