/*
 * Works out the layout of a node-browsing user control from the current `_options`: which parts
 * appear, where the tool bar is docked, the padding, the panel heights, the column widths and the
 * minimum sizes. `GetTopAndBottomControl` codes the stacked areas as 1 to 8 (tool bar, form
 * information, columns, selected list below, node information, node identification, errors, status
 * bar) and reports which of them touch the top and bottom edges, the tool bar and the status bar.
 * The `OptionsChangedSet*` methods use those results to choose padding and splitter visibility.
 * They store splitter flags and column widths in fields that later steps read.
 * `OptionsChangedSetFormMinSize` adds up panel minimums and splitter flags that the other methods
 * set, so it gives current values only after they have run.
 */
namespace BriviNex.BaseLib.Forms.Browsing
{
	#region Using directives

	using System;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using JetBrains.Annotations;
	using BriviNex.BaseLib.Annotations;
	using BriviNex.BaseLib.Diagnostics.Contracts;
	using BriviNex.BaseLib.Forms.Internal;
	using BriviNex.BaseLib.IO;
	using BriviNex.BaseLib.Testing;
	using BriviNex.BaseLib.Utilities;

	#endregion


	/// <summary>
	/// A control that allows the user to browse a node hierarchy.
	/// </summary>
	[ToolboxItem(false), ComVisible(false), Designable]
	[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer
	{
		/// <summary>
		/// Returns the area codes 1 to 8 (0 when no area qualifies) by scanning the areas in
		/// stacking order. The top scan goes downward from the tool bar, and the bottom scan goes
		/// upward from the status bar. The tool bar counts as top only when docked `TopOnForm` and
		/// as bottom only when docked `BottomOnForm`. For example, with a `TopOnForm` tool bar, no
		/// form information and columns shown, `topControl` is 1 and `controlBelowToolBar` is 3.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		private void GetTopAndBottomControl(bool showColumns, bool showSelectedBelow,
			out int topControl, out int bottomControl, out int controlBelowToolBar, out int controlAbovestatusBar)
		{
			// Top control
			topControl = 0;
			if (_options.ShowToolBar && (_options.ToolBarLocation == BrowseNodesToolBarLocation.TopOnForm))
			{
				topControl = 1;
			}
			else if (_options.ShowFormInformationBox || _options.ShowFormInformationLabel)
			{
				topControl = 2;
			}
			else if (showColumns)
			{
				topControl = 3;
			}
			else if (showSelectedBelow)
			{
				topControl = 4;
			}
			else if (_options.ShowNodeInformationBox || _options.ShowNodeInformationLabel)
			{
				topControl = 5;
			}
			else if (_options.ShowNodeIdentificationBox || _options.ShowNodeIdentificationLabel)
			{
				topControl = 6;
			}
			else if (_options.ShowErrorsBox | _options.ShowErrorsLabel)
			{
				topControl = 7;
			}
			else if (_options.ShowStatusBar)
			{
				topControl = 8;
			}

			// Control being below tool bar
			controlBelowToolBar = 0;
			// The area below the tool bar is only looked for when the tool bar is the top area;
			// otherwise `controlBelowToolBar` stays 0.
			if (topControl == 1)
			{
				if (_options.ShowFormInformationBox || _options.ShowFormInformationLabel)
				{
					controlBelowToolBar = 2;
				}
				else if (showColumns)
				{
					controlBelowToolBar = 3;
				}
				else if (showSelectedBelow)
				{
					controlBelowToolBar = 4;
				}
				else if (_options.ShowNodeInformationBox || _options.ShowNodeInformationLabel)
				{
					controlBelowToolBar = 5;
				}
				else if (_options.ShowNodeIdentificationBox || _options.ShowNodeIdentificationLabel)
				{
					controlBelowToolBar = 6;
				}
				else if (_options.ShowErrorsBox | _options.ShowErrorsLabel)
				{
					controlBelowToolBar = 7;
				}
				else if (_options.ShowStatusBar)
				{
					controlBelowToolBar = 8;
				}
			}

			// Bottom control
			bottomControl = 0;
			// The status bar is checked first, so whenever it is shown the bottom area is 8 and a
			// bottom-docked tool bar can only appear as the area above it.
			if (_options.ShowStatusBar)
			{
				bottomControl = 8;
			}
			else if (_options.ShowToolBar && (_options.ToolBarLocation == BrowseNodesToolBarLocation.BottomOnForm))
			{
				bottomControl = 1;
			}
			else if (_options.ShowErrorsBox | _options.ShowErrorsLabel)
			{
				bottomControl = 7;
			}
			else if (_options.ShowNodeIdentificationBox || _options.ShowNodeIdentificationLabel)
			{
				bottomControl = 6;
			}
			else if (_options.ShowNodeInformationBox || _options.ShowNodeInformationLabel)
			{
				bottomControl = 5;
			}
			else if (showSelectedBelow)
			{
				bottomControl = 4;
			}
			else if (showColumns)
			{
				bottomControl = 3;
			}
			else if (_options.ShowFormInformationBox || _options.ShowFormInformationLabel)
			{
				bottomControl = 2;
			}

			// Control being above status bar
			controlAbovestatusBar = 0;
			// Only filled in when the status bar is the bottom area. The first area found going
			// upward wins, and the early returns stop the scan there.
			if (bottomControl == 8)
			{
				if (_options.ShowToolBar && (_options.ToolBarLocation == BrowseNodesToolBarLocation.BottomOnForm))
				{
					controlAbovestatusBar = 1;
					return;
				}
				if (_options.ShowErrorsBox | _options.ShowErrorsLabel)
				{
					controlAbovestatusBar = 7;
					return;
				}
				if (_options.ShowNodeIdentificationBox || _options.ShowNodeIdentificationLabel)
				{
					controlAbovestatusBar = 6;
					return;
				}
				if (_options.ShowNodeInformationBox || _options.ShowNodeInformationLabel)
				{
					controlAbovestatusBar = 5;
					return;
				}
				if (showSelectedBelow)
				{
					controlAbovestatusBar = 4;
					return;
				}
				if (showColumns)
				{
					controlAbovestatusBar = 3;
					return;
				}
				if (_options.ShowFormInformationBox || _options.ShowFormInformationLabel)
				{
					controlAbovestatusBar = 2;
				}
			}
		}

		/// <summary>
		/// Applies tool bar and menu item visibility, then moves the tool bar into the container
		/// picked by `ToolBarLocation` and docks it on the matching side. Finally it shows or hides
		/// the add-node items.
		/// </summary>
		private void OptionsChangedSetToolBar()
		{
			// Remove the restriction on MinimumSize directly placed by the user.
			// Note: this is necessary so that the tool bar width can change when ToolBarLocation changes.
			toolStrip1.MinimumSize = new Size(0, 0);

			// Visibility
			toolStrip1.Visible = _options.ShowToolBar;
			// Each tool bar button and its context menu counterpart share one option flag, so both
			// hide together.
			refreshToolStripButton.Visible = _options.ShowRefreshButton;
			backToolStripButton1.Visible = _options.ShowBackwardButton;
			forwardToolStripButton1.Visible = _options.ShowForwardButton;
			deleteNodeToolStripButton.Visible = _options.ShowDeleteButton;
			toolsToolStripDropDownButton.Visible = _options.ShowToolsButton;
			upToolStripButton.Visible = _options.ShowUpButton;
			refreshToolStripMenuItem.Visible = _options.ShowRefreshButton;
			deleteNodeToolStripMenuItem.Visible = _options.ShowDeleteButton;
			upToolStripMenuItem.Visible = _options.ShowUpButton;

			// Docking
			var dock = DockStyle.Top;
			Control parent = null;
			// Docking is cleared before re-parenting. A hidden tool bar keeps `DockStyle.None`
			// because the block below is skipped.
			toolStrip1.Dock = DockStyle.None;
			if (_options.ShowToolBar)
			{
				// With auto sizing off, the strip starts at the size of one button plus 3 pixels.
				// `OptionsChangedSetToolBarSize` may then fix its length.
				toolStrip1.AutoSize = false;
				toolStrip1.Size = new Size(refreshToolStripButton.Width + 3, refreshToolStripButton.Height + 3);
				switch (_options.ToolBarLocation)
				{
					case BrowseNodesToolBarLocation.BottomOnForm:
						parent = this;
						dock = DockStyle.Bottom;
						break;
					case BrowseNodesToolBarLocation.LeftOnErrorPanel:
						parent = bottomPanel;
						dock = DockStyle.Left;
						break;
					case BrowseNodesToolBarLocation.LeftOnForm:
						parent = this;
						dock = DockStyle.Left;
						break;
					case BrowseNodesToolBarLocation.LeftOnFormInformationPanel:
						parent = topPanel;
						dock = DockStyle.Left;
						break;
					case BrowseNodesToolBarLocation.LeftOnNodeInformationPanel:
						parent = nodePanel;
						dock = DockStyle.Left;
						break;
					case BrowseNodesToolBarLocation.LeftOnTree:
						parent = middlePanel;
						dock = DockStyle.Left;
						break;
					case BrowseNodesToolBarLocation.RightOnForm:
						parent = this;
						dock = DockStyle.Right;
						break;
					case BrowseNodesToolBarLocation.RightOnFormInformationPanel:
						parent = topPanel;
						dock = DockStyle.Right;
						break;
					case BrowseNodesToolBarLocation.RightOnList:
						parent = middlePanel;
						dock = DockStyle.Right;
						break;
					case BrowseNodesToolBarLocation.RightOnNodeInformationPanel:
						parent = nodePanel;
						dock = DockStyle.Right;
						break;
					case BrowseNodesToolBarLocation.TopOnButtonPanel:
						parent = buttonsPanel;
						dock = DockStyle.Top;
						break;
					case BrowseNodesToolBarLocation.TopOnForm:
						parent = this;
						dock = DockStyle.Top;
						break;
				}

				// If the location matches no case, `parent` stays null and the strip keeps its
				// current parent with the default `Top` dock.
				if ((toolStrip1.Parent != parent) && (parent).IsNotNull())
				{
					parent.Controls.Add(toolStrip1);
				}

				if (toolStrip1.Dock != dock)
				{
					toolStrip1.Dock = dock;
				}
			}

			// Add node combo box and button
			var showAdd = _options.ShowAddNewBranches || _options.ShowAddNewLeaves;
			// Any one of the two add options shows all four add controls, the combo boxes, the
			// button and the menu item.
			addNewNodeTypeStripComboBox.Visible = showAdd;
			addNewNodeToolStripButton.Visible = showAdd;
			addNewNodeTypeToolStripComboBox.Visible = showAdd;
			addNewNodeToolStripMenuItem.Visible = showAdd;
		}

		/// <summary>
		/// Pins the tool bar length from the options and grows its container to fit. Negative
		/// option values mean no fixed length. It reads `toolStrip1.Dock` and `Parent`, so it only
		/// gives the intended result after `OptionsChangedSetToolBar` has placed the strip.
		/// </summary>
		private void OptionsChangedSetToolBarSize()
		{
			if (_options.ShowToolBar)
			{
				// Set vertical size first
				int vertHeight = _options.ToolBarVerticalHeight;
				if (toolStrip1.Dock == DockStyle.Left || toolStrip1.Dock == DockStyle.Right)
				{
					// For a strip docked left or right, equal maximum and minimum sizes lock the
					// height. A sub-panel shorter than that height is enlarged. For example, with
					// `vertHeight` 200 and a 150-pixel parent panel, the panel becomes 200 high.
					// The control itself is never resized here.
					if (vertHeight >= 0)
					{
						toolStrip1.MaximumSize = new Size(toolStrip1.Width, vertHeight);
						toolStrip1.MinimumSize = new Size(toolStrip1.Width, vertHeight);
						Control parent = toolStrip1.Parent;
						if ((parent != null) && (parent != this) && (parent.Height < vertHeight))
						{
							parent.AutoSize = false;
							parent.Size = new Size(parent.Width, vertHeight);
						}
					}
				}

				// Set horizontal size
				int horizWidth = _options.ToolBarHorizontalWidth;
				if (toolStrip1.Dock == DockStyle.Top || toolStrip1.Dock == DockStyle.Bottom)
				{
					// The same rule applies horizontally for strips docked top or bottom. The
					// width is locked, and a narrower sub-panel is widened to `horizWidth`.
					if (horizWidth >= 0)
					{
						toolStrip1.MaximumSize = new Size(horizWidth, toolStrip1.Height);
						toolStrip1.MinimumSize = new Size(horizWidth, toolStrip1.Height);
						Control parent = toolStrip1.Parent;
						if ((parent != null) && (parent != this) && (parent.Width < horizWidth))
						{
							parent.AutoSize = false;
							parent.Size = new Size(horizWidth, parent.Height);
						}
					}
				}

				// Button panel gets width and height changed depending on toolbar position.
				if (toolStrip1.Parent == buttonsPanel)
				{
					// In the button panel the tool bar sits above the buttons, so the panel's
					// minimum height is the OK button height plus the strip height.
					buttonsPanel.MinimumSize = new Size(buttonsPanel.MinimumSize.Width,
						okButton.Height + toolStrip1.Height);
				}
				if (toolStrip1.Parent == bottomPanel)
				{
					// The minimum height of the other host panels is only ever raised to the
					// strip's locked height, never lowered here.
					if (toolStrip1.MinimumSize.Height > bottomPanel.MinimumSize.Height)
					{
						bottomPanel.MinimumSize = new Size(bottomPanel.MinimumSize.Width,
							toolStrip1.MinimumSize.Height);
					}
				}
				if (toolStrip1.Parent == topPanel)
				{
					if (toolStrip1.MinimumSize.Height > topPanel.MinimumSize.Height)
					{
						topPanel.MinimumSize = new Size(topPanel.MinimumSize.Width,
							toolStrip1.MinimumSize.Height);
					}
				}
				if (toolStrip1.Parent == nodePanel)
				{
					if (toolStrip1.MinimumSize.Height > nodePanel.MinimumSize.Height)
					{
						nodePanel.MinimumSize = new Size(nodePanel.MinimumSize.Width,
							toolStrip1.MinimumSize.Height);
					}
				}
			}
		}

		/// <summary>
		/// Shows the status strip and its text and light labels per the options. Both light labels
		/// follow the single `ShowStatusLights` flag.
		/// </summary>
		private void OptionsChangedSetStatusBar()
		{
			// Visibility and docking
			SetVisibleAndDock(statusStrip1, _options.ShowStatusBar, DockStyle.Bottom);
			statusToolStripStatusLabel.Visible = _options.ShowStatusInformation;
			statusLightNoBusyToolStripStatusLabel.Visible = _options.ShowStatusLights;
			statusLightBusyToolStripStatusLabel.Visible = _options.ShowStatusLights;

			// Other
			_delayForDisplayingStatusText = _options.DelayForDisplayingStatusText;
		}

		/// <summary>
		/// Shows the form information panel at the top. `isTop` and `isBottom` come from the area
		/// codes, with form information being area 2. The splitter is shown only when the panel is
		/// visible, variable height is allowed, and the panel is not the bottom-most area.
		/// </summary>
		private void OptionsChangedSetFormInformationPanel(bool isTop, bool isBottom)
		{
			// Visibility and docking
			SetVisibleAndDock(topPanel,
				_options.ShowFormInformationLabel || _options.ShowFormInformationBox,
				DockStyle.Top);
			// The result is kept in `_topSplitterVisible` because `OptionsChangedSetFormMinSize`
			// later adds the splitter height and sets its limits based on it.
			_topSplitterVisible = (_options.ShowFormInformationLabel || _options.ShowFormInformationBox) &&
				_options.FormInformationVariableHeightAllowed && !isBottom;
			SetVisibleAndDock(topSplitter, _topSplitterVisible, DockStyle.Top);
			topSplitter.BackColor = _options.SplitterBackColor;

			// Set padding
			formInformationPanel.Padding = new Padding(
				(_options.ShowToolBar && (_options.ToolBarLocation == BrowseNodesToolBarLocation.LeftOnForm)) ? 3 :
				_interiorPadding.Left,
				isTop ? _interiorPadding.Top : 3, _options.ShowToolBar &&
					(_options.ToolBarLocation == BrowseNodesToolBarLocation.RightOnForm) ? 3 :
					_interiorPadding.Right,
				_topSplitterVisible ? 0 : isBottom ? _interiorPadding.Bottom : 3);

			// Visibility and docking
			formInformationPanel.Visible = _options.ShowFormInformationLabel || _options.ShowFormInformationBox;
			formInformationLabel.Visible = _options.ShowFormInformationLabel;
			formInformationRichTextBox.Visible = _options.ShowFormInformationBox;

			// Height
			if (_options.FormInformationBoxHeight >= 0)
			{
				// The panel height is changed by the difference between the wanted box height and
				// the current box height. For example, a 80-pixel panel with a 60-pixel box and a
				// wanted height of 120 becomes 140.
				int newHeight = topPanel.Height + _options.FormInformationBoxHeight -
					formInformationRichTextBox.Height;
				topPanel.Height = newHeight;
				topPanel.MinimumSize = new Size(topPanel.MinimumSize.Width, newHeight);
			}
			else
			{
				// With no height option, a 100-pixel box is assumed. While the splitter is visible
				// the current height is left as is, and only the minimum is updated.
				int newHeight = topPanel.Height + 100 - formInformationRichTextBox.Height;
				if (!_topSplitterVisible)
					topPanel.Height = newHeight;
				topPanel.MinimumSize = new Size(topPanel.MinimumSize.Width, newHeight);
			}

			// Other
			formInformationRichTextBox.DetectUrls = _options.DetectUrlsInRichTextBox;
		}

		/// <summary>
		/// Shows the node panel, which holds node information and/or the identification panel,
		/// docked at the bottom. It sets padding, the splitter and the heights. The splitter is
		/// shown only for node information with variable height, and only when the panel is neither
		/// directly below the tool bar nor the top area.
		/// </summary>
		private void OptionsChangedSetNodeInformationPanel(bool nodeIdentificationPanelVisible,
			bool isTop, bool isBottom, bool isBellowToolBar, bool isAboveStatusBar)
		{
			// Other than padding
			SetVisibleAndDock(nodePanel,
				(_options.ShowNodeInformationLabel || _options.ShowNodeInformationBox) |
				nodeIdentificationPanelVisible, DockStyle.Bottom);
			nodeInformationPanel.Visible = _options.ShowNodeInformationLabel || _options.ShowNodeInformationBox;
			_nodeSplitterVisible = (_options.ShowNodeInformationLabel || _options.ShowNodeInformationBox) &&
				(_options.NodeInformationVariableHeightAllowed && !isBellowToolBar) && !isTop;
			SetVisibleAndDock(nodeSplitter, _nodeSplitterVisible, DockStyle.Bottom);
			// Follows the same padding rule as the form panel. The bottom edge gets the interior
			// padding when bottom-most, 3 when above the status bar, and 0 otherwise. The top edge
			// gets 0 when the splitter is directly above.
			nodeInformationPanel.Padding = new Padding((_options.ShowToolBar &&
				((_options.ToolBarLocation == BrowseNodesToolBarLocation.LeftOnNodeInformationPanel) ||
				(_options.ToolBarLocation == BrowseNodesToolBarLocation.LeftOnForm))) ?
					3 : _interiorPadding.Left,
				_nodeSplitterVisible ? 0 : isTop ? _interiorPadding.Top : 3, _options.ShowToolBar &&
					((_options.ToolBarLocation == BrowseNodesToolBarLocation.RightOnNodeInformationPanel) ||
					(_options.ToolBarLocation == BrowseNodesToolBarLocation.RightOnForm))
						? 3 : _interiorPadding.Right,
				isBottom ? _interiorPadding.Bottom : isAboveStatusBar ? 3 : 0);
			nodeSplitter.BackColor = _options.SplitterBackColor;
			nodeInformationLabel.Visible = _options.ShowNodeInformationLabel;
			nodeInformationRichTextBox.Visible = _options.ShowNodeInformationBox;
			nodeInformationRtfPanel.Visible = _options.ShowNodeInformationBox;

			// Height
			nodePanel.MinimumSize = new Size(0, 0);
			if (_options.ShowNodeInformationBox)
			{
				if (_options.NodeInformationBoxHeight >= 0)
				{
					// The panel is resized by the difference between the wanted box height and the
					// current box height. The minimum and the splitter position are then set to
					// the same value.
					int newHeight = nodePanel.Height + _options.NodeInformationBoxHeight -
						nodeInformationRichTextBox.Height;
					nodePanel.Height = newHeight;
					nodePanel.MinimumSize = new Size(nodePanel.MinimumSize.Width, newHeight);
					nodeSplitter.SplitPosition = newHeight;
				}
				else
				{
					int newHeight = nodePanel.Height + 100 - nodeInformationRichTextBox.Height;
					nodePanel.Height = newHeight;
					nodePanel.MinimumSize = new Size(nodePanel.MinimumSize.Width,
						newHeight);
					nodeSplitter.SplitPosition = newHeight;
				}
			}
			else if (nodeIdentificationPanelVisible)
			{
				// With only the identification panel shown, the height is just that panel plus the
				// node panel's top and bottom padding.
				int newHeight = nodePanel.Padding.Top + nodePanel.Padding.Bottom +
					nodeIdentificationPanel.Height;
				nodePanel.Height = newHeight;
				nodePanel.MinimumSize = new Size(nodePanel.MinimumSize.Width, newHeight);
				nodeSplitter.SplitPosition = newHeight;
			}

			// Other
			nodeInformationRichTextBox.DetectUrls = _options.DetectUrlsInRichTextBox;
		}

		/// <summary>
		/// Turns the branch/leaf display options into `BrowseNodeKinds` flag masks. It stores the
		/// masks and hands them to the sorters of the tree, the middle list and the selected list.
		/// A sorter of a different type is skipped because `as` yields null.
		/// </summary>
		private void OptionsChangedSetKinds()
		{
			// Tree view
			_showTreeNodeKinds = BrowseNodeKinds.None;
			if (_options.ShowTreeWithBranches)
				_showTreeNodeKinds |= BrowseNodeKinds.Branch;
			if (_options.ShowTreeWithLeaves)
				_showTreeNodeKinds |= BrowseNodeKinds.Leaf;
			var comparer = nodesTreeView.TreeViewNodeSorter as BrowseTreeNodeComparer;
			if (comparer != null)
				comparer.KindsMask = _showTreeNodeKinds;

			// List view (middle)
			_showListNodeKinds = BrowseNodeKinds.None;
			if (_options.ShowListWithBranches)
				_showListNodeKinds |= BrowseNodeKinds.Branch;
			if (_options.ShowListWithLeaves)
				_showListNodeKinds |= BrowseNodeKinds.Leaf;
			var listViewComparer1 = nodesListView.ListViewItemSorter as BrowseListViewItemComparer;
			if (listViewComparer1 != null)
				listViewComparer1.KindsMask = _showListNodeKinds;

			// List view (right)
			var listViewComparer2 = selectedNodesListView.ListViewItemSorter as BrowseListViewItemComparer;
			if (listViewComparer2 != null)
				listViewComparer2.KindsMask = _options.SortSelectedBranchesFirst ? BrowseNodeKinds.None : _allowedSelectedKinds;
		}

		/// <summary>
		/// Computes the control's minimum size from the current panel sizes, option minimums,
		/// visible splitters and the tool bar's placement. It also sets splitter
		/// `MinSize`/`MinExtra` and the middle panel's minimum height.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		private void OptionsChangedSetFormMinSize(
			bool showColumn1, bool showColumn2, bool showColumn3,
			bool showTree, bool showList, bool showBranchesFilter, bool showLeavesFilter,
			bool showSelectedListOnRight, bool showSelectedListOnBelow, bool nodeIdentificationPanelVisible)
		{
			// Treat minimum inner width and height (calculate from minimum control height, assuming the list controls are empty).
			// Note: explicit ternary forms here are to silence Parasoft (some unnecessary 'if' conditions).
			int treePanelOuterMinDesiredHeight = _options.TreeBoxMinimumHeight + treePanel.Height -
				(showTree ? nodesTreeView.Height : 0) - (showBranchesFilter ? branchesFilterPanel.Height : 0);
			int listPanelOuterMinDesiredHeight = _options.ListBoxMinimumHeight + listPanel.Height -
				(showList ? nodesListView.Height : 0) - (showLeavesFilter ? leavesFilterPanel.Height : 0);
			int selectedNodesPanelOuterMinDesiredHeight = _options.SelectedListBoxMinimumHeight +
				selectedNodesPanel.Height - selectedNodesListView.Height;

			// Calculate some other parts of the sizes (horizontal)
			int middlePanelMargin = (showColumn1 ? treePanel.MinimumSize.Width + treePanel.Margin.Left + treePanel.Margin.Right : 0) +
				((showColumn1) && (showColumn2 | showColumn3) ? treePanelSplitter.Width : 0) +
				(showColumn2 ? listPanel.MinimumSize.Width + listPanel.Margin.Left + listPanel.Margin.Right : 0) +
				((showColumn2) && (showColumn3) ? listSplitter.Width : 0) +
				(showColumn3 ? selectedRightPanel.MinimumSize.Width + selectedNodesPanel.Margin.Left + selectedNodesPanel.Margin.Right : 0) +
				(toolStrip1.Parent == middlePanel ? toolStrip1.Width : 0);

			// Calculate the middle vertical part, i.e. min height of the row between bottom panel and tool bar.
			int minimumMiddleHeightLeft =
				(showTree ? ((_options.TreeBoxMinimumHeight < 0) ? 0 : treePanelOuterMinDesiredHeight) : 0) +
				(_brancheFilterSplitterVisible ? brancheFilterSplitter.Height : 0) +
				(showBranchesFilter ? brancheFilterSplitter.MinSize : 0);
			int minimumMiddleHeightRight =
				(showList ? ((_options.ListBoxMinimumHeight < 0) ? 0 : listPanelOuterMinDesiredHeight) : 0) +
				(_leafFilterSplitterVisible ? leafFilterSplitter.Height : 0) +
				(showLeavesFilter ? leafFilterSplitter.MinSize : 0);
			int minimumMiddleHeightAssumingColumns =
				showSelectedListOnRight ? ((_options.SelectedListBoxMinimumHeight < 0) ? 0 :
				selectedNodesPanelOuterMinDesiredHeight) : 0;
			int minimumMiddleHeight = (minimumMiddleHeightLeft > minimumMiddleHeightRight) ?
				minimumMiddleHeightLeft : minimumMiddleHeightRight;
			if (minimumMiddleHeight < minimumMiddleHeightAssumingColumns)
				minimumMiddleHeight = minimumMiddleHeightAssumingColumns;
			if (_options.ShowToolBar && (middlePanel == toolStrip1.Parent))
				if ((toolStrip1.Dock == DockStyle.Left) || (toolStrip1.Dock == DockStyle.Right))
					minimumMiddleHeight = Math.Max(minimumMiddleHeight, toolStrip1.MinimumSize.Height);

			// Calculate the heights left over vertically
			int minVertRest =
				((_options.ShowToolBar && (toolStrip1.Parent==this)) &&
					((toolStrip1.Dock== DockStyle.Top) || (toolStrip1.Dock == DockStyle.Bottom))
					? toolStrip1.Height : 0) +
				((_options.ShowFormInformationLabel || _options.ShowFormInformationBox)
					? topPanel.MinimumSize.Height : 0) +
				(_topSplitterVisible ? topSplitter.Height : 0) +
				minimumMiddleHeight +
				(showSelectedListOnBelow ? selectedBottomPanel.MinimumSize.Height : 0) +
				(_selectedBottomSplitterVisible ? selectedBottomSplitter.Height : 0) +
				((_options.ShowNodeInformationLabel || _options.ShowNodeInformationBox | nodeIdentificationPanelVisible)
					? nodePanel.MinimumSize.Height : 0) +
				(_nodeSplitterVisible ? nodeSplitter.Height : 0) +
				(_options.ShowErrorsLabel || _options.ShowErrorsBox || _showButtons ? bottomPanel.MinimumSize.Height : 0) +
				(_bottomSplitterVisible ? bottomSplitter.Height : 0) +
				(_options.ShowStatusBar ? statusStrip1.Height : 0);
			// A tool bar docked left or right on the control runs beside the stack, so it only
			// raises the minimum height to its own locked height instead of adding to it.
			if (_options.ShowToolBar && (toolStrip1.Parent==this))
				if ((toolStrip1.Dock==DockStyle.Left) || (toolStrip1.Dock == DockStyle.Right))
					minVertRest = Math.Max(minVertRest, toolStrip1.MinimumSize.Height);

			// Calculate the min horizontal size
			//
			// Note that this is the only place where the tool bar width is accounted in columns.
			// Visibility, docking, and sizes of other controls are already reflected in the calculations above.
			int minHorzRest = middlePanelMargin;
			if (_options.ShowToolBar && (toolStrip1.Parent==this))
				if ((toolStrip1.Dock == DockStyle.Top) || (toolStrip1.Dock == DockStyle.Bottom))
					minHorzRest = Math.Max(middlePanelMargin, toolStrip1.MinimumSize.Width);

			// Min sizes of splitters
			topSplitter.MinSize = topPanel.MinimumSize.Height;
			nodeSplitter.MinSize = nodePanel.MinimumSize.Height;
			bottomSplitter.MinSize = bottomPanel.MinimumSize.Height;

			// MinExtra of the vertical-dividing splitters (which are 'above' the middlePanel). MinExtra of splitters
			// which set a control to dock 'Fill' must be set to the minimum size of the whole middle panel.
			topSplitter.MinExtra = minimumMiddleHeight;
			selectedBottomSplitter.MinExtra = minimumMiddleHeight;
			middlePanel.MinimumSize = new Size(middlePanel.MinimumSize.Width, minimumMiddleHeight);

			// MinExtra of the horizontal-sliding splitters (which are 'below' the middlePanel) must be set to the minimum height of the middle panel.
			nodeSplitter.MinExtra = minimumMiddleHeight;
			bottomSplitter.MinExtra = minimumMiddleHeight;

			// Set form min size, and then finally return something that at least approaches the minimum required.
			MinimumSize = new Size(minHorzRest, minVertRest);
			OnMinimumSizeChanged();
		}

		/// <summary>
		/// Sets the three column widths in left-to-right order. Each column's upper limit subtracts
		/// the actual widths already given to the columns before it, so the order of these calls
		/// matters. `allWidth` is the middle width minus the reserved padding, splitters and
		/// buttons, floored at 0.
		/// </summary>
		private void SetSizeMiddleSubPanels(bool treePanelVisible, bool listPanelVisible, bool treeSplitterVisible,
			bool listSplitterVisible)
		{
			// Presize all columns equally
			_middlePanelSizeChanging = true;
			int allWidth = middlePanel.Width - _middlePanelReservedWidth;
			if (allWidth < 0)
				allWidth = 0;
			int maxMinWidth;

			// Tree panel
			maxMinWidth = (treeSplitterVisible ? treePanelSplitter.Width : 0) + (listSplitterVisible ? listSplitter.Width : 0);
			// The tree panel may take the whole width except the minimums of the other two columns
			// and the visible splitters. For example, 600 − 100 − 150 − 2×4 gives 342.
			maxMinWidth = middlePanel.Width - listPanel.MinimumSize.Width - selectedRightPanel.MinimumSize.Width - maxMinWidth;
			SetSizeMiddleSubPanel(treePanel, _treePanelWidth, allWidth, 0, maxMinWidth, treeSplitterVisible ? treePanelSplitter : null);

			// List panel
			maxMinWidth = middlePanel.Width - (treePanelVisible ? treePanel.Width : 0) -
				selectedRightPanel.MinimumSize.Width - ((treeSplitterVisible ? treePanelSplitter.Width : 0) +
				(listSplitterVisible ? listSplitter.Width : 0));
			SetSizeMiddleSubPanel(listPanel, _listPanelWidth, allWidth, 0, maxMinWidth, listSplitterVisible ? listSplitter : null);

			// Selected panel
			maxMinWidth = middlePanel.Width - (treePanelVisible ? treePanel.Width : 0) - (listPanelVisible ? listPanel.Width : 0) - ((treeSplitterVisible ? treePanelSplitter.Width : 0) +
				(listSplitterVisible ? listSplitter.Width : 0));
			// The selected panel's width includes the width of its button strip through
			// `addWidth`.
			SetSizeMiddleSubPanel(selectedRightPanel, _selectedPanelWidth, allWidth, selectedButtonsPanel.Width, maxMinWidth, null);
			_middlePanelSizeChanging = false;
		}

		/// <summary>
		/// A non-fill panel gets its saved `width`, or keeps its current width less the splitter
		/// width and 1 pixel when no width was saved (negative). A hidden column arrives with width
		/// 0 and so ends up 0 wide. A fill panel takes `allWidth + addWidth` capped at `maxWidth`.
		/// For example, 500 + 30 capped at 520 gives 520.
		/// </summary>
		private static void SetSizeMiddleSubPanel([NotNull] Control panel, int width,
			int allWidth, int addWidth, int maxWidth, [CanBeNull] Splitter splitter)
		{
			ContractUtils.RequiresNotNull(panel, "panel");

			int width1;
			int width2;
			if (panel.Dock != DockStyle.Fill)
			{
				if (width < 0)
				{
					// This is a new control, and its size was not saved.
					width1 = panel.Width - (splitter != null ? splitter.Width + 1 : 0);
				}
				else
				{
					// This control has its size previously known.
					panel.Width = width;
					width1 = width;
					width2 = width + addWidth;
				}
			}
			else
			{
				width2 = allWidth + addWidth;
				width1 = width2 > maxWidth ? maxWidth : width2;
			}

			panel.Width = width1;
			// The splitter position follows the new width, and `MaxSize` limits later dragging to
			// `maxWidth`.
			if (splitter != null)
			{
				splitter.SplitPosition = width1;
				splitter.MaxSize = maxWidth;
			}
		}

		private void GetSizeMiddleSubPanel([NotNull] Control panel, int addWidth, ref int width)
		{
			ContractUtils.RequiresNotNull(panel, "panel");
		}

		private static void SetVisibleAndDock([NotNull] Control control, bool visible, DockStyle visibleDock)
		{
			ContractUtils.RequiresNotNull(control, "control");
		}

		/// <summary>
		/// Lays out the three middle columns (tree, list, selected) for the set of shown columns.
		/// It sets splitters, docking, minimum widths and padding, computes the reserved width and
		/// starting widths, then applies them through `SetSizeMiddleSubPanels`.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		private void OptionsChangedSetTableLayout(bool showColumn1, bool showColumn2, bool showColumn3,
			bool isTop, bool isBottom, bool isBelowToolBar, bool isAboveStatusBar)
		{
			// Visibility and docking of splitters
			int columnCount = (showColumn1 ? 1 : 0) + (showColumn2 ? 1 : 0) + (showColumn3 ? 1 : 0);
			// A splitter exists only between two shown columns. The tree splitter appears when
			// column 1 and any later column are shown, and the list splitter only when columns 2
			// and 3 are both shown.
			bool treeSplitterVisible = (showColumn1) && ((showColumn2) | (showColumn3));
			SetVisibleAndDock(treePanelSplitter, treeSplitterVisible, DockStyle.Left);
			treePanelSplitter.BackColor = _options.SplitterBackColor;
			bool listSplitterVisible = ((showColumn2) && (showColumn3));
			SetVisibleAndDock(listSplitter, listSplitterVisible, DockStyle.Left);
			listSplitter.BackColor = _options.SplitterBackColor;

			// Docking of panels
			treePanel.Dock = showColumn1 ? ((!showColumn2) && (!showColumn3)) ? DockStyle.Fill : DockStyle.Left : DockStyle.None;
			listPanel.Dock = (showColumn2) ? (!showColumn3) ? DockStyle.Fill : DockStyle.Left : DockStyle.None;
			selectedRightPanel.Dock = showColumn3 ? DockStyle.Fill : DockStyle.None;

			// Minimum sizes
			if (showColumn1 && (_options.TreeBoxMinimumWidth >= 0))
				treePanel.MinimumSize = new Size(_options.TreeBoxMinimumWidth + treePanel.Width - nodesTreeView.Width, treePanel.MinimumSize.Height);
			else
				treePanel.MinimumSize = new Size(0, 0);
			if (showColumn2 && (_options.ListBoxMinimumWidth >= 0))
				listPanel.MinimumSize = new Size(_options.ListBoxMinimumWidth + listPanel.Width - nodesListView.Width, listPanel.MinimumSize.Height);
			else
				listPanel.MinimumSize = new Size(0, 0);
			if (showColumn3 && (_options.SelectedListBoxMinimumWidth) >= 0)
				selectedRightPanel.MinimumSize = new Size(_options.SelectedListBoxMinimumWidth + selectedNodesPanel.Width - selectedNodesListView.Width, selectedNodesPanel.MinimumSize.Height + selectedButtonsPanel.Width);
			else
				selectedRightPanel.MinimumSize = new Size(0, 0);

			// Padding
			int listPaddingTop = isTop ? _interiorPadding.Top : isBelowToolBar ? 3 : 0;
			int listPaddingBottom = isBottom ? _interiorPadding.Bottom : isAboveStatusBar ? 3 : 0;
			int listPaddingLeft = (_options.ShowToolBar && (_options.ToolBarLocation == BrowseNodesToolBarLocation.LeftOnTree)) ?
				3 : _interiorPadding.Left;
			int listPaddingRight = (_options.ShowToolBar && (_options.ToolBarLocation == BrowseNodesToolBarLocation.RightOnList)) ?
				3 : _interiorPadding.Right;
			// Edges next to a splitter get no padding. The selected panel gets 3 on its left when
			// no splitter precedes it.
			if (showColumn1)
				treePanel.Padding = new Padding(listPaddingLeft, listPaddingTop, (treeSplitterVisible) ? 0 : listPaddingRight, listPaddingBottom);
			if (showColumn2)
				listPanel.Padding = new Padding((treeSplitterVisible) ? 0 : listPaddingLeft, listPaddingTop, (listSplitterVisible) ? 0 : listPaddingRight, listPaddingBottom);
			if (showColumn3)
				selectedRightPanel.Padding = new Padding((treeSplitterVisible) || (listSplitterVisible) ?
					listPaddingLeft : 3, listPaddingTop, listPaddingRight, listPaddingBottom);

			// Presize all columns equally
			int width100Percent = columnCount == 0 ? 0 : 100/columnCount;

			// Columns' reserved width so far
			_middlePanelReservedWidth =
				(showColumn1 ? treePanel.Padding.Left + treePanel.Padding.Right : 0) +
				(treeSplitterVisible ? treePanelSplitter.Width : 0) +
				(showColumn2 ? listPanel.Padding.Left + listPanel.Padding.Right : 0) +
				(listSplitterVisible ? listSplitter.Width : 0) +
				(showColumn3 ? selectedButtonsPanel.Width + selectedRightPanel.Padding.Left + selectedRightPanel.Padding.Right : 0);

			// Tree panel
			if (!showColumn1)
			{
				// The tree panel stays visible even when its column is hidden; it is collapsed to
				// zero size instead of being hidden.
				treePanel.Width = 0;
				treePanel.Height = 0;
			}
			treePanel.Visible = true;
			// Only a shown column that does not fill gets a computed starting width. Fill and
			// hidden columns get 0, and `SetSizeMiddleSubPanel` handles fill columns separately.
			if (showColumn1 && (treePanel.Dock != DockStyle.Fill))
				_treePanelWidth = CalculateColumnSize(width100Percent, _options.TreeBoxWidth);
			else
				_treePanelWidth = 0;

			// List panel
			listPanel.Visible = showColumn2;
			if (showColumn2 && (listPanel.Dock != DockStyle.Fill))
				_listPanelWidth = CalculateColumnSize(width100Percent, _options.ListBoxWidth);
			else
				_listPanelWidth = 0;

			// Selected panel
			selectedRightPanel.Visible = showColumn3;
			if (showColumn3 && (selectedRightPanel.Dock != DockStyle.Fill))
				_selectedPanelWidth = CalculateColumnSize(width100Percent, _options.SelectedBoxWidth);
			else
				_selectedPanelWidth = 0;

			// This must come after the reserved width and the per-column widths above, because it
			// reads `_middlePanelReservedWidth` and the stored widths.
			SetSizeMiddleSubPanels(showColumn1, showColumn2, treeSplitterVisible, listSplitterVisible);

			// Other splitter properties
			if (treeSplitterVisible)
			{
				// The tree splitter cannot make the tree narrower than its minimum. Its extra
				// space is the minimum of the next column's panel, the selected panel when the
				// list splitter is visible and the list panel otherwise.
				treePanelSplitter.MinSize = treePanel.MinimumSize.Width;
				treePanelSplitter.MinExtra = listSplitterVisible ? selectedRightPanel.MinimumSize.Width :
					listPanel.MinimumSize.Width;
			}
			if (listSplitterVisible)
			{
				listSplitter.MinSize = listPanel.MinimumSize.Width;
				listSplitter.MinExtra = selectedRightPanel.MinimumSize.Width;
			}
		}
	}
}
