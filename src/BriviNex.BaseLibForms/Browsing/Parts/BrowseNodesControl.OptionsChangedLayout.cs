/*
 * Lays out the middle area of the browse control as up to three columns (tree, list and selected
 * nodes), separated by two splitters, and configures the tree view, the list view, their filter
 * panels and the tab order from the current `_options`. `OptionsChangedSetTableLayout` decides
 * docking, padding and minimum sizes, and stores one signed width per column in `_treePanelWidth`,
 * `_listPanelWidth` and `_selectedPanelWidth`. In those fields a positive value is pixels, a
 * negative value is a percentage, and zero means the column is left alone.
 * `SetSizeMiddleSubPanels` turns these stored values into real widths. When the user drags a
 * splitter, `GetSizeMiddleSubPanel` writes the new widths back in the same signed form. The flags
 * `_middlePanelSizeChanging` and `_middleSubPanelSplitterChanging` keep the read-back from running
 * while widths are being set by code.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Extensions.Internal;
using Padding = System.Windows.Forms.Padding;
using TreeNode = System.Windows.Forms.TreeNode;


namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
	#region Browse Nodes Control
	/// <summary>
	///   A control for browsing and selecting a node.
	/// </summary>
	internal partial class BrowseNodesControl : System.Windows.Forms.UserControl, IBrowseErrorPresentation,
		IBrowseNodesControl, IBrowseErrorsProducer, IBrowsePresentationHost, Microsoft.Extensions.DependencyInjection.IServiceScope, IDisposable, IBrowseNodesControlCommunication
	{
		/// <summary>
		/// Sizes the tree, list and selected columns from left to right, and the order matters.
		/// Each column's maximum width subtracts the widths already given to the columns placed
		/// before it, plus the minimum widths of the columns after it. `allWidth` is the middle
		/// panel width less `_middlePanelReservedWidth`, so percentages apply to content only; it
		/// is clamped at zero so a narrow panel cannot yield negative percentages.
		/// </summary>
		private void SetSizeMiddleSubPanels(bool treePanelVisible, bool listPanelVisible, bool treeSplitterVisible, bool listSplitterVisible)
		{
			// While this flag is set, `GetSizeMiddleSubPanel` returns at once, so resize events
			// raised here do not overwrite the stored widths.
			_middlePanelSizeChanging = true;
			// Determine allWidth and addWidth parameters
			int allWidth = middlePanel.Width - _middlePanelReservedWidth;
			if (allWidth < 0)
				allWidth = 0;
			// Calculate splitter width
			int splitterWidth = (treeSplitterVisible ? treePanelSplitter.Width : 0) + (listSplitterVisible ? listSplitter.Width : 0);
			// Calculate "tree" max width
			int maxWidth = middlePanel.Width - listPanel.MinimumSize.Width - selectedRightPanel.MinimumSize.Width - splitterWidth;
			// Adjust size of "tree" panel
			SetSizeMiddleSubPanel(treePanel, _treePanelWidth, allWidth, 0, maxWidth, treeSplitterVisible ? treePanelSplitter : null);
			// Calculate "list" max width
			maxWidth = middlePanel.Width - (treePanelVisible ? treePanel.Width : 0) - selectedRightPanel.MinimumSize.Width - splitterWidth;
			// Adjust size of "list" panel
			SetSizeMiddleSubPanel(listPanel, _listPanelWidth, allWidth, 0, maxWidth, listSplitterVisible ? listSplitter : null);
			// Calculate "selected" max width
			maxWidth = middlePanel.Width - (treePanelVisible ? treePanel.Width : 0)  - (listPanelVisible ? listPanel.Width : 0) - splitterWidth;
			// Adjust size of "selected" panel
			SetSizeMiddleSubPanel(selectedRightPanel, _selectedPanelWidth, allWidth, selectedButtonsPanel.Width, maxWidth, null);
			// Cleared only after all three columns are sized; an exception part way through would
			// leave it set.
			_middlePanelSizeChanging = false;
		}

		/// <summary>
		/// Applies one stored signed width to a column. When a splitter is passed, it moves the
		/// splitter instead of setting `panel.Width`, which lets the splitter resize the docked
		/// panel. `addWidth` is extra fixed content such as the selected panel's button strip.
		/// </summary>
		private void SetSizeMiddleSubPanel([NotNull] Control panel,
			int width, int allWidth, int addWidth, int maxWidth, [CanBeNull] Splitter splitter)
		{
			// Zero marks a Fill-docked or hidden column, which keeps whatever size docking gives
			// it.
			if (width == 0)
				return;
			// A negative width is a percentage of `allWidth`. For example, -30 with `allWidth` 600
			// gives 180 pixels. If padding totals 3 the result is 183, and a `maxWidth` of 150
			// then caps it to 150.
			if (width < 0)
			{
				// With no usable width a percentage cannot be resolved, so the panel is left
				// unchanged.
				if (allWidth == 0)
					return;
				width = -width * allWidth / 100;
			}
			// A negative `maxWidth` is treated as 0, so the result is never negative.
			int controlWidth = Math.Min(width + panel.Padding.Left + panel.Padding.Right + addWidth, maxWidth < 0 ? 0 : maxWidth);

			if (splitter != null)
			{
				// Guards the `SplitterMoved` handlers, because moving the splitter here can raise
				// that event and would otherwise write the new size back into the stored width.
				_middleSubPanelSplitterChanging = true;
				// When `_isLoadedFromXaml` is set, the position goes through the reflection-based
				// `SetSplitterPosition` instead of the public `SplitPosition` property.
				if (_isLoadedFromXaml)
					SetSplitterPosition(splitter, controlWidth);
				else
					splitter.SplitPosition = controlWidth;
				_middleSubPanelSplitterChanging = false;
			}
			else
			{
				// No splitter
				panel.Width = controlWidth;
			}
		}

		/// <summary>
		/// Sets a splitter's position by working directly on non-public members of
		/// `System.Windows.Forms.Splitter`, looked up by name. It clamps the value to the
		/// splitter's private `maxSize` and `minSize`, stores it in `splitSize`, redraws the bar,
		/// resizes the target control and raises `SplitterMoved`. Each lookup is null-tolerant: a
		/// missing method is skipped through `?.`, and a missing `splitSize` field makes the whole
		/// call do nothing.
		/// </summary>
		private static void SetSplitterPosition([NotNull] Splitter splitter, int value)
		{
			// The invoked `CalcSplitBounds` result is used only for its `target` field, the
			// control the splitter resizes.
			object calcSplitBoundsResult = typeof(Splitter).GetMethod("CalcSplitBounds",
				System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?
				.Invoke(splitter, Array.Empty<object>());
			Control target = (calcSplitBoundsResult?.GetFieldValueOrNull67("target")) as Control;
			// Each bound is applied only when its lookup yields an int, so a missing field leaves
			// the value unclamped on that side.
			if (typeof(Splitter).GetFieldValueOrNull67(splitter, "maxSize") is int maxSize)
			{
				if (value > maxSize)
					value = maxSize;
			}
			if (typeof(Splitter).GetFieldValueOrNull67(splitter, "minSize") is int minSize)
			{
				if (value < minSize)
					value = minSize;
			}
			// Get private field splitSize
			FieldInfo fieldInfo = typeof(Splitter).GetField67("splitSize");
			// Without `splitSize` nothing can be stored, so the method stops before changing
			// anything.
			if (fieldInfo is null)
				return;
			// Compare splitSize
			if (fieldInfo.GetValue(splitter) is int splitSize)
			{
				// No work is done, and no event is raised, when the stored size already equals the
				// clamped value.
				if (splitSize == value)
					return;
			}
			// The new size is stored before `DrawSplitBar` is invoked with the argument 3.
			fieldInfo.SetValue(splitter, value);
			typeof(Splitter).GetMethod("DrawSplitBar",
				System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.Invoke(splitter, new object[] { 3 });
			if (target == null)
			{
				// With no target, `splitSize` is reset to -1 and no bounds or event change
				// follows.
				fieldInfo.SetValue(splitter, -1);
				return;
			}
			// The target's bounds are adjusted on the edge the splitter is docked to. For Right
			// dock with X 400, Width 200 and a value of 150, X becomes 450 and Width becomes 150,
			// so the right edge stays put. Other dock styles leave the bounds unchanged.
			Rectangle rectangle = target.Bounds;
			switch (splitter.Dock)
			{
				case DockStyle.Top:
					rectangle.Height = value;
					break;
				case DockStyle.Bottom:
					rectangle.Y += rectangle.Height - value;
					rectangle.Height = value;
					break;
				case DockStyle.Left:
					rectangle.Width = value;
					break;
				case DockStyle.Right:
					rectangle.X += rectangle.Width - value;
					rectangle.Width = value;
					break;
			}
			target.Bounds = rectangle;
			// The event arguments give the splitter's top-left corner, and a split point offset
			// from it by half the new target width and height.
			typeof(Splitter).GetMethod("OnSplitterMoved", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?
				.Invoke(splitter, new object[] { new SplitterEventArgs(splitter.Left, splitter.Top, splitter.Left + rectangle.Width / 2, splitter.Top + rectangle.Height / 2) });
		}

		/// <summary>
		/// Reverses `SetSizeMiddleSubPanel`, updating `width` in the sign convention it already
		/// has. A zero width stays zero, a positive width gets the current content width in pixels,
		/// and a negative width gets a rounded percentage. Nothing changes while sizes are being
		/// set by code, or when the content width or `allWidth` is not positive.
		/// </summary>
		private void GetSizeMiddleSubPanel([NotNull] Control panel, int addWidth, ref int width)
		{
			if (_middlePanelSizeChanging)
				return;
			if (width == 0)
				return;
			// Content width excludes the panel's own padding and any fixed `addWidth`, matching
			// what `SetSizeMiddleSubPanel` added.
			int controlWidth = panel.Width - panel.Padding.Left - panel.Padding.Right - addWidth;
			if (controlWidth <= 0)
				return;
			if (width > 0)
			{
				// Absolute value
				width = controlWidth;
			}
			else
			{
				// Relative value
				int allWidth = middlePanel.Width - _middlePanelReservedWidth;
				if (allWidth <= 0)
					return;
				// Rounds to the nearest percent by adding half the divisor. For example, 185 of
				// 600 gives -(18500 + 300) / 600 = -31, while 180 gives -30.
				width = -(controlWidth * 100 + allWidth / 2) / allWidth;
			}
		}

		/// <summary>
		/// Reads back all column widths after either splitter moves, since dragging one splitter
		/// can change more than one column. Each column is queried only under the same option
		/// conditions that make it shown. The handler skips events raised while
		/// `SetSizeMiddleSubPanel` positions a splitter.
		/// </summary>
		private void treePanelSplitter_SplitterMoved([NotNull] object sender, [NotNull] SplitterEventArgs e)
		{
			if (_middleSubPanelSplitterChanging)
				return;
			// Branches can also appear in a tree that shows leaves, when `_showTreeNodeKinds`
			// includes `Branch`.
			bool showAnyBranches = _options.ShowTreeWithBranches || _options.ShowListWithBranches || (_options.ShowTreeWithLeaves && ((_showTreeNodeKinds & BrowseNodeKinds.Branch) != 0));
			bool showAnyLeaves = _options.ShowTreeWithLeaves || _options.ShowListWithLeaves;
			bool treeNodeFilterPanelVisible = _options.ShowBranchesFilter && showAnyBranches;
			bool listNodeFilterPanelVisible = _options.ShowLeavesFilter && showAnyLeaves;
			bool showTreeAtAll = _options.ShowTreeWithBranches || _options.ShowTreeWithLeaves;
			bool showListAtAll = _options.ShowListWithBranches || _options.ShowListWithLeaves;
			bool showSelectedNodesToRight = _options.ShowSelectedNodesList && _options.SelectedListBoxOnRight;
			// Query widths in order to store them in proper properties
			if (showTreeAtAll || treeNodeFilterPanelVisible)
				GetSizeMiddleSubPanel(treePanel, 0, ref _treePanelWidth);
			if (showListAtAll || listNodeFilterPanelVisible)
				GetSizeMiddleSubPanel(listPanel, 0, ref _listPanelWidth);
			if (showSelectedNodesToRight)
				GetSizeMiddleSubPanel(selectedRightPanel, selectedButtonsPanel.Width, ref _selectedPanelWidth);
		}

		/// <summary>
		/// The list splitter shares the tree splitter's read-back logic.
		/// </summary>
		private void listSplitter_SplitterMoved([NotNull] object sender, [NotNull] SplitterEventArgs e)
		{
			treePanelSplitter_SplitterMoved(sender, e);
		}

		/// <summary>
		/// Shows a control with the given dock, or hides it. For the show case, `Dock` is set
		/// before `Visible` so the control appears already docked. A hidden control docked Left or
		/// Right moves to Bottom, and one docked Top or Bottom moves to Right. Fill or None stay
		/// unchanged.
		/// </summary>
		private static void SetVisibleAndDock([NotNull] Control control, bool visible, DockStyle visibleDock)
		{
			if (visible)
				control.Dock = visibleDock;
			control.Visible = visible;
			if (!visible)
			{
				switch (visibleDock)
				{
					case DockStyle.Left:
					case DockStyle.Right:
						control.Dock = DockStyle.Bottom;
						break;
					case DockStyle.Top:
					case DockStyle.Bottom:
						control.Dock = DockStyle.Right;
						break;
				}
			}
		}

#pragma warning disable IDE1006
#pragma warning disable UnusedParameter.Local
		/// <summary>
		/// Configures the three middle columns for the visible set: splitters, docking, minimum
		/// widths, padding, reserved width and initial stored widths. It then calls
		/// `SetSizeMiddleSubPanels` and finally sets the splitters' own limits. That last step must
		/// come after sizing, because it reads the minimum sizes set earlier. `isTop` and the other
		/// position flags only affect padding.
		/// </summary>
		private void OptionsChangedSetTableLayout(bool showColumn1, bool showColumn2, bool showColumn3, bool isTop, bool isBottom, bool isBelowToolBar, bool isAboveStatusBar)
		{
			// Counted so each non-Fill column gets an equal weight passed to
			// `CalculateColumnSize`. For example, three visible columns give a weight of 100 / 3 =
			// 33; zero columns give a weight of 0, avoiding division by zero.
			int visibleColumnCount = (showColumn1 ? 1 : 0) + (showColumn2 ? 1 : 0) + (showColumn3 ? 1 : 0);
			//
			// Left splitter - visibility
			bool splitter1Visible = showColumn1 && showColumn2 | showColumn3;
			SetVisibleAndDock(treePanelSplitter, splitter1Visible, DockStyle.Left);
			// Right splitter - visibility and dock
			treePanelSplitter.BackColor = _options.SplitterBackColor;
			bool splitter2Visible = showColumn2 && showColumn3;
			SetVisibleAndDock(listSplitter, splitter2Visible, DockStyle.Left);
			listSplitter.BackColor = _options.SplitterBackColor;
			//
			// Columns - dock
			treePanel.Dock = showColumn1 ? showColumn2 || showColumn3 ? DockStyle.Left : DockStyle.Fill : DockStyle.None;
			listPanel.Dock = showColumn2 ? showColumn3 ? DockStyle.Left : DockStyle.Fill : DockStyle.None;
			selectedRightPanel.Dock = showColumn3 ? DockStyle.Fill : DockStyle.None;
			// Columns - min size
			if (showColumn1 && _options.TreeBoxMinimumWidth >= 0)
			{
				Size treeMinimumSize = treePanel.MinimumSize;
				// The minimum adds the panel's chrome around the tree view to the option value.
				// For example, option 100, panel 206 and tree view 200 give 106. A negative option
				// removes the minimum.
				treeMinimumSize.Width = _options.TreeBoxMinimumWidth + treePanel.Width - nodesTreeView.Width;
				treePanel.MinimumSize = treeMinimumSize;
			}
			else
				treePanel.MinimumSize = new Size(0, 0);
			if (showColumn2 && _options.ListBoxMinimumWidth >= 0)
			{
				Size listMinimumSize = listPanel.MinimumSize;
				listMinimumSize.Width = _options.ListBoxMinimumWidth + listPanel.Width - nodesListView.Width;
				listPanel.MinimumSize = listMinimumSize;
			}
			else
				listPanel.MinimumSize = new Size(0, 0);
			if (showColumn3 && _options.SelectedListBoxMinimumWidth >= 0)
				selectedRightPanel.MinimumSize = new Size(_options.SelectedListBoxMinimumWidth + selectedNodesPanel.Width - selectedNodesListView.Width + selectedButtonsPanel.Width, selectedNodesPanel.MinimumSize.Height);
			else
				selectedRightPanel.MinimumSize = new Size(0, 0);
			//
			// Column - padding
			int controlPaddingTop = isTop ? _interiorPadding.Top : isBelowToolBar ? 3 : 0;
			// Outer edges take the interior padding, or 3 when next to a tool bar. Edges facing a
			// visible splitter get 0, since the splitter already separates the columns.
			int controlPaddingBottom = isBottom ? _interiorPadding.Bottom : isAboveStatusBar ? 3 : 0;
			int controlPaddingLeft = _options is { ShowToolBar: true, ToolBarLocation: BrowseNodesToolBarLocation.LeftOnTree }
				? 3
				: _interiorPadding.Left;
			// A right-hand tool bar on the list takes priority over the actions pane when choosing
			// the right padding.
			int controlPaddingRight = _options is { ShowToolBar: true, ToolBarLocation: BrowseNodesToolBarLocation.RightOnList }
				? 3
				: _options.ShowActionsPane
				? 0
				: _interiorPadding.Right;

            if (showColumn1)
				treePanel.Padding = new Padding(controlPaddingLeft, controlPaddingTop, splitter1Visible ? 0 : controlPaddingRight, controlPaddingBottom);
			if (showColumn2)
				listPanel.Padding = new Padding(splitter1Visible ? 0 : controlPaddingLeft, controlPaddingTop, splitter2Visible ? 0 : controlPaddingRight, controlPaddingBottom);
			if (showColumn3)
				selectedRightPanel.Padding = new Padding(splitter1Visible || splitter2Visible ? controlPaddingLeft : 3, controlPaddingTop, controlPaddingRight, controlPaddingBottom);
			// The reserved width sums every fixed pixel in the middle row: paddings, splitter
			// widths and the selected panel's buttons. Percentages then apply only to the
			// remainder.
			int controlWeight = visibleColumnCount == 0 ? 0 : 100 / visibleColumnCount;
			_middlePanelReservedWidth =
				(showColumn1 ? treePanel.Padding.Left + treePanel.Padding.Right : 0) +
				(splitter1Visible ? treePanelSplitter.Width : 0) +
				(showColumn2 ? listPanel.Padding.Left + listPanel.Padding.Right : 0) +
				(splitter2Visible ? listSplitter.Width : 0) +
				(showColumn3 ? selectedButtonsPanel.Width + selectedRightPanel.Padding.Left + selectedRightPanel.Padding.Right : 0);
			//
			// "tree" column - visibility and size
			if (!showColumn1)
			{
				// A hidden tree column is shrunk to 0 × 0 with `Dock` `None` rather than hidden,
				// because its `Visible` is set to true just below.
				treePanel.Width = 0;
				treePanel.Height = 0;
			}
			treePanel.Visible = true;
			// A Fill-docked column gets a stored width of 0, so `SetSizeMiddleSubPanel` leaves it
			// to docking.
			if (showColumn1 && treePanel.Dock != DockStyle.Fill)
				_treePanelWidth = CalculateColumnSize(controlWeight, _options.TreeBoxWidth);
			// Will be used as an parameter of SetSizeMiddleSubPanel method.
			else
				_treePanelWidth = 0;
			//
			// "list" column - visibility and size
			listPanel.Visible = showColumn2;
			if (showColumn2 && listPanel.Dock != DockStyle.Fill)
				_listPanelWidth = CalculateColumnSize(controlWeight, _options.ListBoxWidth);
			// Will be used as an parameter of SetSizeMiddleSubPanel method.
			else
				_listPanelWidth = 0;
			//
			// "selected" column - visibility and size
			selectedRightPanel.Visible = showColumn3;
			if (showColumn3 && selectedRightPanel.Dock != DockStyle.Fill)
				_selectedPanelWidth = CalculateColumnSize(controlWeight, _options.SelectedBoxWidth);
			// Will be used as an parameter of SetSizeMiddleSubPanel method.
			else
				_selectedPanelWidth = 0;
			// Applies the stored widths now that docking, minimum sizes and the reserved width are
			// in place.
			SetSizeMiddleSubPanels(showColumn1, showColumn2, splitter1Visible, splitter2Visible);
			//
			// Splitters - min sizes
			if (splitter1Visible)
			{
				treePanelSplitter.MinSize = treePanel.MinimumSize.Width;
				// The space the first splitter must leave on its right is the list's minimum when
				// only one splitter shows, otherwise the selected column's minimum.
				treePanelSplitter.MinExtra = !splitter2Visible ? listPanel.MinimumSize.Width : selectedRightPanel.MinimumSize.Width;
			}
			if (splitter2Visible)
			{
				listSplitter.MinSize = listPanel.MinimumSize.Width;
				listSplitter.MinExtra = selectedRightPanel.MinimumSize.Width;
			}
		}
#pragma warning restore UnusedParameter.Local
#pragma warning restore IDE1006

		/// <summary>
		/// Shows or collapses the tree view and its header row, picks its image list and indent,
		/// and enables exactly one tooltip mechanism according to `TreeNodeToolTips`. It records in
		/// `_nodesTreeToolTipStyle` whether RTF tooltips are in use.
		/// </summary>
		private void OptionsChangedSetTreeView(bool showTree)
		{
			// treeTopPanel
			SetVisibleAndDock(treeTopPanel, showTree && (_options.ShowTreeLabel || _options.ShowTreeExpandAndShowThisLevelButtons), DockStyle.Top);
			// treeLabel
			treeLabel.Visible = showTree && _options.ShowTreeLabel;
			// expandAllSublevelsButton, showThisLevelButton
			expandAllSublevelsButton.Visible = _options.ShowTreeExpandAndShowThisLevelButtons;
			showThisLevelButton.Visible = _options.ShowTreeExpandAndShowThisLevelButtons;
			// nodesTreeView
			if (!showTree)
			{
				// The hidden tree view loses `Fill` and is sized 0 × 0.
				nodesTreeView.Dock = DockStyle.None;
				nodesTreeView.Width = 0;
				nodesTreeView.Height = 0;
			}
			else
				nodesTreeView.Dock = DockStyle.Fill;
			ImageList imageList = _options.ShowImagesInNodesTree ? treeImageList : null;
			// The indent is recomputed only when the image list actually changes.
			if (imageList != nodesTreeView.ImageList)
			{
				nodesTreeView.ImageList = imageList;
				RepairTreeIndent();
			}
			nodesTreeView.ShowRootLines = _options.ShowTreeRootLines;
			bool useRtf = false;
			// Exactly one of the three tooltip sources ends up enabled. Only the two enhanced ones
			// use RTF, and unknown values fall back to none.
			switch (_options.TreeNodeToolTips)
			{
				case ToolTipOption.ToolTip:
					_enhancedToolTip.SetShowNodeToolTips(nodesTreeView, false);
					_enhancedToolTipWithEnhancedToolTip.SetShowNodeToolTips(nodesTreeView, false);
					nodesTreeView.ShowNodeToolTips = true;
					break;
				case ToolTipOption.EnhancedToolTip:
					nodesTreeView.ShowNodeToolTips = false;
					_enhancedToolTip.SetShowNodeToolTips(nodesTreeView, true);
					_enhancedToolTipWithEnhancedToolTip.SetShowNodeToolTips(nodesTreeView, false);
					useRtf = true;
					break;
				case ToolTipOption.EnhancedToolTipWithEnhancedToolTip:
					nodesTreeView.ShowNodeToolTips = false;
					_enhancedToolTip.SetShowNodeToolTips(nodesTreeView, false);
					_enhancedToolTipWithEnhancedToolTip.SetShowNodeToolTips(nodesTreeView, true);
					useRtf = true;
					break;
				case ToolTipOption.None:
				default:
					nodesTreeView.ShowNodeToolTips = false;
					_enhancedToolTip.SetShowNodeToolTips(nodesTreeView, false);
					_enhancedToolTipWithEnhancedToolTip.SetShowNodeToolTips(nodesTreeView, false);
					break;
			}
			_nodesTreeToolTipStyle = new BrowseNodesToolTipStyle(_options.ErrorMessageColorInToolTipInNodesTree,
				_options.MaxErrorMessageCountInToolTipInNodesTree, useRtf);
		}

		/// <summary>
		/// Sets the tree indent from the image width. A 16-pixel image gives 16 + 3 - 0 = 19, a
		/// 32-pixel image gives 32 + 3 - 8 = 27, and the default of 16 applies when no image list
		/// is set.
		/// </summary>
		private void RepairTreeIndent()
		{
			int imageSize = 16; // default
			const int standardImageSize = 16;
			const int fineTuning = 3;
			if (nodesTreeView.ImageList != null)
				imageSize = nodesTreeView.ImageList.ImageSize.Width;
			int indent = imageSize + fineTuning - (imageSize - standardImageSize) / 2;
			nodesTreeView.Indent = indent;
		}

		/// <summary>
		/// Configures the branches filter panel above or below the tree, along with its property
		/// grid and resizing splitter. The splitter shows only when variable height is allowed and
		/// both the tree and the filter are shown.
		/// </summary>
		private void OptionsChangedSetBranchesFilterPanel(bool showBranchesFilter, bool showTree)
		{
			// _branchFilterSplitterVisible
			_branchFilterSplitterVisible = _options.BranchesFilterVariableHeightAllowed && showTree && showBranchesFilter;
			// branchesFilterPanel, branchesFilterLabel, branchFilterSplitter
			branchesFilterPanel.Visible = showBranchesFilter;
			branchesFilterLabel.Visible = showBranchesFilter;
			branchFilterSplitter.Visible = _branchFilterSplitterVisible;
			// The tree keeps at least `TreeBoxMinimumHeight` when the splitter is dragged.
			branchFilterSplitter.MinExtra = _options.TreeBoxMinimumHeight;
			branchFilterSplitter.BackColor = _options.SplitterBackColor;
			// branchesFilterPanel "Height" and "MinimumSize"
			if (_options.BranchesFilterGridHeight >= 0) // explicit Height for the Property Grid.
				branchesFilterPanel.Height += _options.BranchesFilterGridHeight - branchesFilterPropertyGrid.Height;
			// branchesFilterPropertyGrid
			branchesFilterPropertyGrid.ToolbarVisible = _options.ShowBranchesFilterToolBar;
			branchesFilterPropertyGrid.Visible = showBranchesFilter;
			branchesFilterPropertyGrid.HelpVisible = _options.ShowBranchesFilterDescription;
			branchesFilterPropertyGrid.PropertySort = _options.BranchesFilterPropertySort;
			if (_options.ShowBranchesFilterDescription)
				SetPropertyGridDescriptionHeight(branchesFilterPropertyGrid, _options.BranchesFilterDescriptionHeight);
			// A hidden filter is docked Bottom. The 3-pixel padding goes on the side facing the
			// tree.
			if (!showBranchesFilter || _options.BranchesFilterLocation == BrowseNodesFilterLocation.Bottom)
			{
				branchesFilterPanel.Dock = DockStyle.Bottom;
				branchesFilterPanel.Padding = new Padding(0, 3, 0, 0);
				branchFilterSplitter.Dock = DockStyle.Bottom;
			}
			else
			{
				branchesFilterPanel.Dock = DockStyle.Top;
				branchesFilterPanel.Padding = new Padding(0, 0, 0, 3);
				branchFilterSplitter.Dock = DockStyle.Top;
			}
			// The splitter's minimum is the panel's chrome plus the minimum grid height. For
			// example, panel 200, grid 170 and minimum 50 give 80.
			branchFilterSplitter.MinSize = branchesFilterPanel.Height - branchesFilterPropertyGrid.Height + _options.BranchesFilterGridMinimumHeight;
		}

		/// <summary>
		/// Configures the list view's header, images, visibility and tooltips. The tooltip style is
		/// rebuilt from the `useRtf` flag that `SetToolTips` returns.
		/// </summary>
		private void OptionsChangedSetListView(bool showList)
		{
			// listTopPanel
			SetVisibleAndDock(listTopPanel, showList && (_options.ShowListLabel || _options.ShowListViewButton), DockStyle.Top);
			// listLabel
			listLabel.Visible = showList && _options.ShowListLabel;
			// nodesListView
			nodesListView.HeaderStyle = _options.ListHeaderStyle;
			nodesListView.SmallImageList = _options.ShowImagesInNodesList ? listSmallImageList : null;
			nodesListView.LargeImageList = _options.ShowImagesInNodesList ? listLargeImageList : null;
			nodesListView.Visible = showList;
			SetToolTips(nodesListView, _options.ListNodeToolTips, out bool useRtf);
			_nodesListToolTipStyle = new BrowseNodesToolTipStyle(_options.ErrorMessageColorInToolTipInNodesList, _options.MaxErrorMessageCountInToolTipInNodesList, useRtf);
		}

		/// <summary>
		/// The list counterpart of the tree tooltip switch. It enables exactly one item tooltip
		/// source and reports whether it renders RTF. Unknown options disable all three.
		/// </summary>
		private void SetToolTips([NotNull] ListView listView, ToolTipOption toolTipOption, out bool useRtf)
		{
			switch (toolTipOption)
			{
				case ToolTipOption.ToolTip:
					_enhancedToolTip.SetShowItemToolTips(listView, false);
					_enhancedToolTipWithEnhancedToolTip.SetShowItemToolTips(listView, false);
					listView.ShowItemToolTips = true;
					useRtf = false;
					break;
				case ToolTipOption.EnhancedToolTip:
					listView.ShowItemToolTips = false;
					_enhancedToolTip.SetShowItemToolTips(listView, true);
					_enhancedToolTipWithEnhancedToolTip.SetShowItemToolTips(listView, false);
					useRtf = true;
					break;
				case ToolTipOption.EnhancedToolTipWithEnhancedToolTip:
					listView.ShowItemToolTips = false;
					_enhancedToolTip.SetShowItemToolTips(listView, false);
					_enhancedToolTipWithEnhancedToolTip.SetShowItemToolTips(listView, true);
					useRtf = true;
					break;
				case ToolTipOption.None:
				default:
					listView.ShowItemToolTips = false;
					_enhancedToolTip.SetShowItemToolTips(listView, false);
					_enhancedToolTipWithEnhancedToolTip.SetShowItemToolTips(listView, false);
					useRtf = false;
					break;
			}
		}

		/// <summary>
		/// Mirrors `OptionsChangedSetBranchesFilterPanel` for the leaves filter around the list.
		/// Here the splitter keeps `ListBoxMinimumHeight` for the list.
		/// </summary>
		private void OptionsChangedSetLeavesFilterPanel(bool showLeavesFilter, bool showList)
		{
			// _leafFilterSplitterVisible
			_leafFilterSplitterVisible = _options.LeavesFilterVariableHeightAllowed && showList && showLeavesFilter;
			// leavesFilterPanel, leavesFilterLabel, leafFilterSplitter
			leavesFilterPanel.Visible = showLeavesFilter;
			leavesFilterLabel.Visible = showLeavesFilter;
			leafFilterSplitter.Visible = _leafFilterSplitterVisible;
			leafFilterSplitter.MinExtra = _options.ListBoxMinimumHeight;
			leafFilterSplitter.BackColor = _options.SplitterBackColor;

			if (_options.LeavesFilterGridHeight >= 0) // explicit Height for the Property Grid.
				leavesFilterPanel.Height += _options.LeavesFilterGridHeight - leavesFilterPropertyGrid.Height;
			// leavesFilterPropertyGrid
			leavesFilterPropertyGrid.ToolbarVisible = _options.ShowLeavesFilterToolBar;
			leavesFilterPropertyGrid.Visible = showLeavesFilter;
            leavesFilterPropertyGrid.HelpVisible = _options.ShowLeavesFilterDescription;
            leavesFilterPropertyGrid.PropertySort = _options.LeavesFilterPropertySort;
            if (_options.ShowLeavesFilterDescription)
				SetPropertyGridDescriptionHeight(leavesFilterPropertyGrid, _options.LeavesFilterDescriptionHeight);
			if (!showLeavesFilter || _options.LeavesFilterLocation == BrowseNodesFilterLocation.Bottom)
			{
				leavesFilterPanel.Dock = DockStyle.Bottom;
				leavesFilterPanel.Padding = new Padding(0, 3, 0, 0);
				leafFilterSplitter.Dock = DockStyle.Bottom;
			}
			else
			{
				leavesFilterPanel.Dock = DockStyle.Top;
				leavesFilterPanel.Padding = new Padding(0, 0, 0, 3);
				leafFilterSplitter.Dock = DockStyle.Top;
			}
			leafFilterSplitter.MinSize = leavesFilterPanel.Height - leavesFilterPropertyGrid.Height + _options.LeavesFilterGridMinimumHeight;
		}

		/// <summary>
		/// Returns the highest `TabIndex` among the controls. It returns 0 for null or empty input,
		/// so new indices start at 1.
		/// </summary>
		private static int GetMaxTabIndex([CanBeNull] System.Collections.Generic.IEnumerable<Control> controls)
		{
			if (controls is null)
				return 0;
			int result = 0;
			foreach (Control control in controls)
			{
				if (control.TabIndex > result)
					result = control.TabIndex;
			}
			return result;
		}

		/// <summary>
		/// Assigns tab order container by container, form level first. Each step numbers children
		/// within its own container, starting above any index already used there.
		/// </summary>
		private void OptionsChangedSetTabOrder(bool showTree)
		{
			OptionsChangedSetTabOrder_Base();
			OptionsChangedSetTabOrder_TopPanel();
			OptionsChangedSetTabOrder_MiddlePanel(showTree);
			OptionsChangedSetTabOrder_SelectedBottomPanel();
			OptionsChangedSetTabOrder_NodePanel();
			OptionsChangedSetTabOrder_BottomPanel();
		}

		/// <summary>
		/// Tool bars placed at form level are slotted between the fixed panels. The value returned
		/// by `OptionsChangedSetTabOrderToolBar` is added to the running index before the next
		/// panel takes the following number.
		/// </summary>
		private void OptionsChangedSetTabOrder_Base()
		{
			// Get "maximum" from existing (predefined) tab indices.
			int tabIndex = GetMaxTabIndex(Controls.Cast<Control>());
			tabIndex += OptionsChangedSetTabOrderToolBar(tabIndex, BrowseNodesToolBarLocation.LeftOnForm);
			tabIndex += OptionsChangedSetTabOrderToolBar(tabIndex, BrowseNodesToolBarLocation.TopOnForm);
			topPanel.TabIndex = ++tabIndex;
			tabIndex += OptionsChangedSetTabOrderToolBar(tabIndex, BrowseNodesToolBarLocation.RightOnForm);
			middlePanel.TabIndex = ++tabIndex;
			selectedBottomPanel.TabIndex = ++tabIndex;
			nodePanel.TabIndex = ++tabIndex;
			bottomPanel.TabIndex = ++tabIndex;
			tabIndex += OptionsChangedSetTabOrderToolBar(tabIndex, BrowseNodesToolBarLocation.BottomOnForm);
			statusStrip1.TabIndex = ++tabIndex;
		}

		/// <summary>
		/// Numbers the top panel's children, with tool bars beside the form information panel. The
		/// count then restarts inside `formInformationPanel`, because tab indices are ordered per
		/// container.
		/// </summary>
		private void OptionsChangedSetTabOrder_TopPanel()
		{
			int tabIndex = GetMaxTabIndex(topPanel.Controls.Cast<Control>());
			tabIndex += OptionsChangedSetTabOrderToolBar(tabIndex, BrowseNodesToolBarLocation.LeftOnFormInformationPanel);
			formInformationPanel.TabIndex = ++tabIndex;
			tabIndex += OptionsChangedSetTabOrderToolBar(tabIndex, BrowseNodesToolBarLocation.RightOnFormInformationPanel);
			tabIndex = GetMaxTabIndex(formInformationPanel.Controls.Cast<Control>());
			formInformationLabel.TabIndex = ++tabIndex;
			formInformationRtfPanel.TabIndex = ++tabIndex;
		}
	}
	#endregion
}
