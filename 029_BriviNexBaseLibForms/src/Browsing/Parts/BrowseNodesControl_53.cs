/*
 * Keeps the leaf and branch filter grids in step with the tree node whose filter they show. Before
 * switching nodes it offers to save unsaved edits, and it applies saved filters by refreshing that
 * node. It also maintains the status flags: clearing flags drops matching status links and
 * rebuilds the status text, lights, stop button and cursor. The ShowWorkingMessage overloads mark
 * list items, tree nodes or the whole list as busy, and ignore calls whose guid differs from
 * `_isActiveGuid`.
 */
#define CODE_ANALYSIS
#pragma warning disable 1591

using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Extensions;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
	partial class BrowseNodesControl :
		UserControl,
		IBrowseErrorPresentation,
		IBrowseNodesControl,
		IBrowseErrorsProducer,
		IBrowsePresentationHost
	{
		/// <summary>
		/// The grid's Tag holds the KindIndex that says which filter it edits; grids without such a
		/// tag are ignored. Nothing happens unless the option for that kind shows its filter.
		/// </summary>
		[SecuritySafeCritical]
		[SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void UpdateFilter([CanBeNull] PropertyGrid filterPropertyGrid, [CanBeNull] TreeNode treeNode, bool saveOldFilter, bool loadDefault)
		{
			if (filterPropertyGrid == null)
				return;

			if (!(filterPropertyGrid.Tag is BrowseNodeWithParent.KindIndex))
				return;

			var kindIndex = (BrowseNodeWithParent.KindIndex)(filterPropertyGrid.Tag);

			// Leaves need ShowLeavesFilter; every other kind counts as branches and needs
			// ShowBranchesFilter.
			if (((kindIndex == BrowseNodeWithParent.KindIndex.Leaves) && _options.ShowLeavesFilter) ||
				((kindIndex != BrowseNodeWithParent.KindIndex.Leaves) && _options.ShowBranchesFilter))
			{
				// If the last filter was changed but not applied, apply it (save it in the tree)
				if (saveOldFilter && _filterPropertyChanged[(int)kindIndex])
				{
					// The question is only asked when the grid holds an object. A Yes saves into
					// the previously shown node, and refreshes it only if that node is expanded or
					// has no children.
					if (filterPropertyGrid.SelectedObject != null)
					{
						if (MessageBox.Show(
								GetMessage((kindIndex == BrowseNodeWithParent.KindIndex.Leaves) ?
									BrowseNodesTextId.FormMessageDoYouWantToUpdateLeavesFilter :
									BrowseNodesTextId.FormMessageDoYouWantToUpdateBranchesFilter, null),
								Text,
								MessageBoxButtons.YesNo, MessageBoxIcon.Question,
								MessageBoxDefaultButton.Button1,
								(RightToLeft == RightToLeft.Yes) ? (MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign) : 0) == DialogResult.Yes)
							SaveFilter(filterPropertyGrid, false, true, false);
					}
				}

				// Select the filter object from the node
				object filterValue = null;
				// The save above must run before `_filterTreeNode` is overwritten below, because
				// SaveFilter reads its target node from that array.
				object loadedFilter = BrowseNodeWithParent.GetFilter(_nodePresentation, kindIndex, treeNode, loadDefault, _predefinedFilters);
				if (loadedFilter != null)
				{
					var cloneableLoadedFilter = loadedFilter as ICloneable;
					// A null filter leaves the grid empty, but a filter that cannot be cloned
					// throws with the node's formatted name in the message.
					if (cloneableLoadedFilter == null)
						throw new InvalidOperationException(GetMessage(BrowseNodesTextId.ErrFilterMustBeCloneable, new object[] { BrowseNodeWithParent.Format(_browsePresentation, _nodePresentation, treeNode, false, BrowseNodesFormViews.None) }));
					// Edits made in the grid touch only this clone, so the node's filter stays
					// unchanged until SaveFilter stores the grid object.
					filterValue = cloneableLoadedFilter.Clone(); // Work with a filter clone
				}

				// Store the currently displayed filter node
				_filterTreeNode[(int)kindIndex] = treeNode;

				// Reset 'filter changed' flag
				_filterPropertyChanged[(int)kindIndex] = false;

				// Set the grid's selected object
				filterPropertyGrid.SelectedObject = filterValue;
			}
		}


		/// <summary>
		/// Works on the node recorded by UpdateFilter for this kind, not on the current selection.
		/// Unless onlyApply is set, it stores the grid object in the node and clears the changed
		/// flag. It then refreshes the tree node when applyNow is set, or when
		/// applyIfTreeNodeIsExpanded is set and the node is expanded or childless; otherwise it
		/// resets the node's updated state for that kind.
		/// </summary>
		[SecuritySafeCritical]
		[SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void SaveFilter([CanBeNull] PropertyGrid filterPropertyGrid, bool applyNow, bool applyIfTreeNodeIsExpanded, bool onlyApply)
		{
			if (filterPropertyGrid == null)
				return;

			if (!(filterPropertyGrid.Tag is BrowseNodeWithParent.KindIndex))
				return;

			var kindIndex = (BrowseNodeWithParent.KindIndex)(filterPropertyGrid.Tag);

			var treeNode = _filterTreeNode[(int)kindIndex];
			var node = BrowseNodeWithParent.GetNodeWithParent(treeNode);
			// With an empty grid or a tree node that maps to no node, nothing is saved or
			// refreshed.
			if ((filterPropertyGrid.SelectedObject != null) && (node != null))
			{
				// Update the tree, if required
				if (!onlyApply)
				{
					// Reset "changed" flag
					_filterPropertyChanged[(int)kindIndex] = false;
					node.SetFilter(filterPropertyGrid.SelectedObject, kindIndex);
				}

				// Show recursively expanded subtree, if required
				if (applyNow || (applyIfTreeNodeIsExpanded && (treeNode != null) && (treeNode.IsExpanded || (treeNode.Nodes.Count <= 0))))
					RefreshTreeNode(treeNode, false);
				else
					node.ResetIsUpdated(kindIndex);
			}
		}


		/// <summary>
		/// Passing None returns at once, before any link is removed or the status text is rebuilt.
		/// </summary>
		private void ResetStatusI(BrowseNodesControlStatus statusProperty)
		{
			if (statusProperty == BrowseNodesControlStatus.None)
				return;

			// Walks backwards so that RemoveAt never shifts entries not yet visited. A link is
			// removed when it shares any bit with statusProperty.
			for (
				var i = (_statusLink.Count - 1);
				i >= 0;
				i--)
			{
				var link = _statusLink[i];
				if ((link != null) && ((link.Status & statusProperty) != 0))
					_statusLink.RemoveAt(i);
			}

			// The bits are cleared from both the tracked and the displayed status before the
			// status bar is redrawn.
			_status &= (~statusProperty);
			_statusToDisplay &= (~statusProperty);
			UpdateStatusText();
		}


		/// <summary>
		/// Skipped while the control is inactive. It relies on the flags enum's ToString giving
		/// comma-separated names; each name is looked up as a text id "FormStatus" plus the name.
		/// </summary>
		private void UpdateStatusText()
		{
			if (!_isActive)
				return;

			var statusTexts = _statusToDisplay.ToString().Split(new[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
			for (
				var i = 0;
				i < statusTexts.Length;
				i++)
			{
				string text = null;
				var textIdName = "FormStatus" + statusTexts[i];
				BrowseNodesTextId textId;
				// IsDefined checks for the exact name, so only defined ids are parsed. A name with
				// no matching text id stays as the raw enum name.
				if (Enum.IsDefined(typeof(BrowseNodesTextId), textIdName) && Enum.TryParse(textIdName, true, out textId))
					text = GetMessage(textId, null);
				if (text != null)
					statusTexts[i] = text;
			}

			// The parts are joined with the localized separator. Invalidate followed by Update
			// makes the tool strip repaint at once rather than on the next idle paint.
			statusToolStripStatusLabel.Text = String.Join(GetMessage(BrowseNodesTextId.FormStatusSeparator, null), statusTexts);
			UpdateStatusLights();
			UpdateStopOperationButton();
			toolStrip1.Invalidate(true);
			toolStrip1.Update();
			// The AppStarting cursor is shown while any status flag is displayed.
			SetMouseCursor(_statusToDisplay != BrowseNodesControlStatus.None);
		}


		/// <summary>
		/// The same cursor is set on the control and on each view and grid, since those child
		/// controls carry their own Cursor property.
		/// </summary>
		private void SetMouseCursor(bool working)
		{
			var cursor = working ? Cursors.AppStarting : DefaultCursor;
			Cursor = cursor;
			nodesTreeView.Cursor = cursor;
			nodesListView.Cursor = cursor;
			selectedNodesListView.Cursor = cursor;
			branchesFilterPropertyGrid.Cursor = cursor;
			leavesFilterPropertyGrid.Cursor = cursor;
		}


		/// <summary>
		/// The button's Tag remembers which stop item it currently stands for. The Tag is cleared
		/// when that item's operation is no longer displayed and then falls back to the first
		/// visible item. With both flags set the count is 2, so the arrow and menu appear. With
		/// only AddingSubtree the count is 1, so there is no drop-down and the button takes that
		/// item's text and image.
		/// </summary>
		private void UpdateStopOperationButton()
		{
			if (!_options.ShowStopOperationButton)
			{
				stopOperationToolStripDropDownButton.Visible = false;
				return;
			}

			ToolStripMenuItem firstVisibleItem = null;
			var visibleCount = 0;

			var addingSubtree = (_statusToDisplay & BrowseNodesControlStatus.AddingSubtree) != 0;
			stopAddSubtreeToolStripMenuItem.Visible = addingSubtree;
			if (addingSubtree)
			{
				firstVisibleItem = stopAddSubtreeToolStripMenuItem;
				visibleCount++;
			}
			else if (stopOperationToolStripDropDownButton.Tag == stopAddSubtreeToolStripMenuItem)
				stopOperationToolStripDropDownButton.Tag = null;

			var addingSelectedNodes = (_statusToDisplay & BrowseNodesControlStatus.AddingSelectedNodes) != 0;
			stopSetSelectedToolStripMenuItem.Visible = addingSelectedNodes;
			if (addingSelectedNodes)
			{
				if (firstVisibleItem == null)
					firstVisibleItem = stopSetSelectedToolStripMenuItem;
				visibleCount++;
			}
			else if (stopOperationToolStripDropDownButton.Tag == stopSetSelectedToolStripMenuItem)
				stopOperationToolStripDropDownButton.Tag = null;

			// If no item is visible the Tag stays null, and the button is hidden below because the
			// count is 0.
			if (stopOperationToolStripDropDownButton.Tag == null)
				stopOperationToolStripDropDownButton.Tag = firstVisibleItem;

			var currentItem = stopOperationToolStripDropDownButton.Tag as ToolStripMenuItem;
			if (currentItem != null)
			{
				stopOperationToolStripDropDownButton.Text = currentItem.Text;
				stopOperationToolStripDropDownButton.Image = currentItem.Image;
			}

			stopOperationToolStripDropDownButton.ShowDropDownArrow = visibleCount > 1;
			stopOperationToolStripDropDownButton.Visible = visibleCount > 0;
			stopOperationToolStripDropDownButton.DropDown = (visibleCount > 1) ? stopOperationContextMenuStrip : null;
		}


		/// <summary>
		/// Each label's Tag caches the last busy state so that images are only reassigned on a
		/// change; a Tag that is not a bool forces the first assignment. Idle shows green and gray,
		/// busy shows gray and red.
		/// </summary>
		private void UpdateStatusLights()
		{
			if (!_options.ShowStatusLights)
				return;

			var busy = _statusToDisplay != BrowseNodesControlStatus.None;

			var changed = true;
			if (statusLightNoBusyToolStripStatusLabel.Tag is bool)
				changed = (bool)statusLightNoBusyToolStripStatusLabel.Tag != busy;
			if (changed)
			{
				statusLightNoBusyToolStripStatusLabel.Image = busy ? BrowsingResource.StatusLightGray : BrowsingResource.StatusLightGreen;
				statusLightNoBusyToolStripStatusLabel.Tag = busy;
			}

			changed = true;
			if (statusLightBusyToolStripStatusLabel.Tag is bool)
				changed = (bool)statusLightBusyToolStripStatusLabel.Tag != busy;
			if (changed)
			{
				statusLightBusyToolStripStatusLabel.Image = busy ? BrowsingResource.StatusLightRed : BrowsingResource.StatusLightGray;
				statusLightBusyToolStripStatusLabel.Tag = busy;
			}
		}


		private void ShowWorkingMessage([CanBeNull] ListViewItem item, Guid isActiveGuid)
		{
			if (!_isActive || !(isActiveGuid.Equals(_isActiveGuid)))
				return;

			if (item != null)
			{
				// The working format is filled with an empty string, so the item shows only the
				// working text.
				item.Text = String.Format(CultureInfo.CurrentCulture, _listItemWorkingTextFormat, "");
				var style = new BrowseNodeStyle(item, item.ListView == null ? (Font)null : item.ListView.Font);
				style.SetStyle(_options.ListWorkingNodeAddFontStyle, FontStyle.Regular, _options.ListWorkingNodeForeColor, _options.ListWorkingNodeBackColor);
				style.SetStyleOf(item, false);
			}
		}


		private void ShowWorkingMessage([CanBeNull] TreeNode treeNode, Guid isActiveGuid)
		{
			// A tree node is marked only while its node is updating and not already marked. The
			// style backup is taken before restyling, and TreeNodeWorking stops a second call from
			// overwriting that backup with the working style. UpdateTreeNodeText also skips such
			// nodes, so the working text stays.
			if (!_isActive || !(isActiveGuid.Equals(_isActiveGuid)))
				return;

			var node = BrowseNodeWithParent.GetNodeWithParent(treeNode);
			if ((treeNode != null) &&
				(node != null) && node.IsUpdating &&
				(!node.TreeNodeWorking))
			{
				node.TreeNodeWorking = true;
				var styleBackup = new BrowseNodeStyle(treeNode, null);
				node.TreeNodeStyleBackup = styleBackup;
				treeNode.Text = String.Format(CultureInfo.CurrentCulture, _treeNodeWorkingTextFormat, node.TreeNodeText);
				var style = new BrowseNodeStyle(treeNode, treeNode.TreeView == null ? null : treeNode.TreeView.Font);
				style.SetStyle(_options.TreeWorkingNodeAddFontStyle, FontStyle.Regular, _options.TreeWorkingNodeForeColor, _options.TreeWorkingNodeBackColor);
				style.SetStyleOf(treeNode, false);
			}
		}


		private void ShowWorkingMessage([CanBeNull] Thread thread, Guid isActiveGuid)
		{
			// Only the thread last stored in `_lastListViewThread` proceeds. Clearing the field
			// makes any later call with the same thread return here.
			if (_lastListViewThread != thread)
				return; // Two or more threads entered this method at the same time

			_lastListViewThread = null;
			if (!_isActive || !(isActiveGuid.Equals(_isActiveGuid)))
				return;

			// Backup the old state
			BrowseNodeWithParent focusedNode = _lastFocusedNode ?? BrowseNodeWithParent.GetNodeWithParent(nodesListView.FocusedItem);
			BrowseNodeWithParent topNode = _lastTopNode ?? GetTopNode(nodesListView);
			int topIndex = _lastTopIndex >= 0 ? _lastTopIndex : GetTopIndex(nodesListView);

			// Show 'working' message
			nodesListView.Items.Clear();
			// Runs the selection-changed handling for the now empty list before the placeholder
			// item is added.
			NodesListViewSelectedIndexChanged(nodesListView, true);
			var item = nodesListView.Items.Add(String.Format(CultureInfo.CurrentCulture, _listItemWorkingTextFormat, ""), "");
			var style = new BrowseNodeStyle(item, nodesListView.Font);
			style.SetStyle(_options.ListWorkingNodeAddFontStyle, FontStyle.Regular, _options.ListWorkingNodeForeColor, _options.ListWorkingNodeBackColor);
			style.SetStyleOf(item, false);

			// If this is the new backup, store it
			if (_lastFocusedNode == null)
			{
				_lastFocusedNode = focusedNode;
				_lastTopNode = topNode;
				_lastTopIndex = topIndex;
			}
		}


		private void UpdateTreeNodeText([CanBeNull] TreeNode treeNode, [CanBeNull] BrowseNodeWithParent nodeWithParent)
		{
			if (treeNode == null)
				return;

			// When no node is passed, it is looked up from the tree node. With the children option
			// on, the text is built from the children shown in the current presentation.
			if (nodeWithParent == null)
				nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(treeNode);

			if (nodeWithParent == null)
				return;

			if (nodeWithParent.TreeNodeWorking)
				return;

			treeNode.Text = (!_options.ShowNumberOfChildrenInNodesTree) ?
				(nodeWithParent.TreeNodeText ?? "") :
				GetTreeNodeTextWithNumberOfChildrenThatAreViewed(_browsePresentation, nodeWithParent);
		}


		/// <summary>
		/// The RTF is loaded into a temporary RichTextBox through the UpdateText extension, and its
		/// plain Text is read back before the box is disposed.
		/// </summary>
		[CanBeNull][LocalizationRequired(true)]
		internal static string ConvertRtfToText([CanBeNull] string text)
		{
			string result;
			using (var rtf = new RichTextBox())
			{
				rtf.UpdateText(text);
				result = rtf.Text;
			}

			return result;
		}


		protected override void Dispose(bool disposing)
		{
			// Designer components are disposed only on an explicit Dispose, not from the finalizer
			// path.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
