/*
 * Applies option changes to the right-hand column (actions over legend) and to the
 * node-information area, then computes the control's minimum size from the panels as laid out.
 * Each pane is shown, docked and padded, then sized from the configured default and minimum
 * heights or widths, and the resulting splitter positions are stored in the _original... fields.
 * The kind masks for the tree and list sorters are also rebuilt from the branch/leaf options.
 * OptionsChangedSetFormMinSize reads the nodePanel MinimumSize and Tag and the splitter-visibility
 * flags that OptionsChangedSetNodeInformationPanel writes. For that reason the node panel must be
 * set up before the minimum size is computed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Forms.Common;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
	partial class BrowseNodesControl
	{
		#region Private Methods

		/// <summary>
		/// Only the left padding depends on the third flag. When the flag is set, the left padding
		/// is 0 if the width may vary and 3 if not. When it is not set, the left padding is 3 if
		/// the form-level toolbar is on the left and the interior padding otherwise. Top and right
		/// follow the same toolbar rule for their own side. Bottom is 3 when the toolbar is at the
		/// bottom or the status bar is shown.
		/// </summary>
		private void OptionsChangedSetActionsAndLegendPanes(bool showActionsPane, bool showLegendPane,
			bool showFormInformationOrTreeOrListOrSelectedOrNode)
		{
			_actionPaneVisible = showActionsPane;
			_legendPaneVisible = showLegendPane;

			// Actions

			bool rightPanelVisible = (_actionPaneVisible || _legendPaneVisible);
			SetVisibleAndDock(rightPanel, rightPanelVisible, DockStyle.Right);

			// The splitter is shown only when the column is visible and its width may vary.
			// MinSize and MinExtra are cleared to 0 here and raised further down only when the
			// options give a minimum.
			_actionsAndLegendSplitterVisible = ((showActionsPane || showLegendPane) && (_options.ActionsPaneVariableWidthAllowed));
			SetVisibleAndDock(actionsSplitter, _actionsAndLegendSplitterVisible, DockStyle.Right);
			actionsSplitter.BackColor = _options.SplitterBackColor;
			actionsSplitter.MinSize = 0;
			actionsSplitter.MinExtra = 0;

			// This is reset so a minimum from earlier options does not survive; it is reapplied
			// below only when configured.
			rightPanel.MinimumSize = new Size(0, 0);

			rightPanel.Padding = new Padding(showFormInformationOrTreeOrListOrSelectedOrNode
				? _options.ActionsPaneVariableWidthAllowed ? 0 : 3
				: _options?.ShowToolBar == true && _options.ToolBarLocation == BrowseNodesToolBarLocation.LeftOnForm
					? 3 : _interiorPadding.Left, _options?.ShowToolBar == true && _options.ToolBarLocation == BrowseNodesToolBarLocation.TopOnForm
					? 3 : _interiorPadding.Top, _options?.ShowToolBar == true && _options.ToolBarLocation == BrowseNodesToolBarLocation.RightOnForm
					? 3 : _interiorPadding.Right, _options?.ShowToolBar == true && _options.ToolBarLocation == BrowseNodesToolBarLocation.BottomOnForm
					|| _options.ShowStatusBar ? 3 : _interiorPadding.Bottom);

			// labels

			actionsLabel.Visible = _options.ShowActionsLabel;
			// The title style pads the label, makes it bold and uses the professional renderer's
			// menu-border colour, falling back to ButtonShadow. Because AutoSize is turned off,
			// the height is fixed to the measured text plus padding, e.g. text 15 gives 15 + 5 + 3
			// = 23.
			if (_options.ActionsLabelStyleAsTitle)
			{
				actionsLabel.Padding = new Padding(5, 5, 5, 3);
				// The font is replaced only when it is not already bold, so an existing bold font
				// is kept.
				if (!actionsLabel.Font.Bold)
					actionsLabel.Font = new Font(_menuPanel.Font, FontStyle.Bold);
				actionsLabel.BackColor = _menuPanel.Renderer is ToolStripProfessionalRenderer renderer
					? renderer.ColorTable.MenuBorder : SystemColors.ButtonShadow;

				int height = TextRenderer.MeasureText(actionsLabel.Text, actionsLabel.Font).Height;
				actionsLabel.AutoSize = false;
				actionsLabel.Height = height + actionsLabel.Padding.Top + actionsLabel.Padding.Bottom;
			}
			else
			{
				// The plain style undoes the title style: no padding, control colour and autosize,
				// and a bold font is swapped back to the selected-nodes label font.
				actionsLabel.Padding = new Padding(0);
				if (actionsLabel.Font.Bold)
					actionsLabel.Font = selectedNodesLabel.Font;
				actionsLabel.BackColor = SystemColors.Control;
				actionsLabel.AutoSize = true;
			}

			// A docked control's z-order affects where WinForms places it, so the visible panel is
			// raised.
			actionsPanel.Visible = showActionsPane;
			if (showActionsPane)
				actionsPanel.BringToFront();

			// Legend

			SetVisibleAndDock(legendPanel, showLegendPane, DockStyle.Bottom);

			// This splitter separates actions from the legend, so it needs both panes shown as
			// well as the variable-height option.
			_legendSplitterVisible = ((showActionsPane && showLegendPane) && (_options.LegendPaneVariableHeightAllowed));
			SetVisibleAndDock(legendSplitter, _legendSplitterVisible, DockStyle.Bottom);
			legendSplitter.BackColor = _options.SplitterBackColor;
			legendSplitter.MinSize = 0;
			legendSplitter.MinExtra = 0;

			legendPanel.MinimumSize = new Size(0, 0);

			legendLabel.Visible = _options.ShowLegendLabel;
			if (_options.LegendLabelStyleAsTitle)
			{
				legendLabel.Padding = new Padding(5, 5, 5, 3);
				if (!legendLabel.Font.Bold)
					legendLabel.Font = new Font(_menuPanel.Font, FontStyle.Bold);
				legendLabel.BackColor = _menuPanel.Renderer is ToolStripProfessionalRenderer renderer
					? renderer.ColorTable.MenuBorder : SystemColors.ButtonShadow;

				int height = TextRenderer.MeasureText(legendLabel.Text, legendLabel.Font).Height;
				legendLabel.AutoSize = false;
				legendLabel.Height = height + legendLabel.Padding.Top + legendLabel.Padding.Bottom;
			}
			else
			{
				legendLabel.Padding = new Padding(0);
				if (legendLabel.Font.Bold)
					legendLabel.Font = selectedNodesLabel.Font;
				legendLabel.BackColor = SystemColors.Control;
				legendLabel.AutoSize = true;
			}

			legendListView.Visible = showLegendPane;
			// Tool tips are applied even when the legend is hidden; the out value is discarded.
			SetToolTips(legendListView, _options.LegendToolTips, out _);
			if (showLegendPane)
				legendListView.BringToFront();

			if (showLegendPane)
			{
				// The default height is the box height plus the panel's vertical padding plus the
				// label height when the label is shown. For example, 80 + 2 + 2 + 23 = 107, which
				// becomes both the panel height and the split position.
				if (_options.LegendBoxHeight > 0)
				{
					// LegendBoxDefaultHeight has been specified
					var height = _options.LegendBoxHeight + legendPanel.Padding.Top + legendPanel.Padding.Bottom
						+ (_options.ShowLegendLabel ? legendLabel.Height : 0);
					legendPanel.Height = height;
					legendSplitter.SplitPosition = height;
				}

				// A configured minimum becomes the panel and splitter minimum. Without one and
				// with no splitter, the current height is locked in so the legend cannot shrink.
				// With a splitter and no minimum, the minimum stays 0.
				if (_options.LegendBoxMinimumHeight > 0)
				{
					// LegendBoxMinimumHeight has been specified
					var height = _options.LegendBoxMinimumHeight + legendPanel.Padding.Top + legendPanel.Padding.Bottom
						+(_options.ShowLegendLabel ? legendLabel.Height : 0);
					legendPanel.MinimumSize = new Size(0, height);
					legendSplitter.MinSize = height;
				}
				else if (!_legendSplitterVisible)
				{
					// No LegendBoxMinimumHeight has been specified, and the splitter is not visible
					var height = legendPanel.Height;
					legendPanel.MinimumSize = new Size(0, height);
					legendSplitter.MinSize = height;
				}
			}
			// This is captured after sizing, so it holds the configured default or, when there is
			// none, the position the splitter already had.
			_originalLegendSplitterPosition = legendSplitter.SplitPosition;
			// Actions and Legend

			if (showActionsPane || showLegendPane)
			{
				// The width is the box width plus the column's horizontal padding set above, e.g.
				// 200 + 3 + 3 = 206.
				if (_options.ActionsBoxWidth > 0)
				{
					// ActionsBoxDefaultWidth has been specified
					var width = _options.ActionsBoxWidth + rightPanel.Padding.Left + rightPanel.Padding.Right;
					rightPanel.Width = width;
					actionsSplitter.SplitPosition = width;
				}

				// The column also gets a minimum height: the legend's minimum plus the legend
				// splitter height when that splitter is shown. This keeps the column from becoming
				// shorter than the legend needs.
				if (_options.ActionsBoxMinimumWidth > 0)
				{
					// ActionsBoxMinimumWidth has been specified
					var width = _options.ActionsBoxMinimumWidth + rightPanel.Padding.Left + rightPanel.Padding.Right;
					rightPanel.MinimumSize = new Size(
						width,
						!showLegendPane ? 0 : legendPanel.MinimumSize.Height + (_legendSplitterVisible ? legendSplitter.Height : 0));
					actionsSplitter.MinSize = width;
				}
				else if (!_actionsAndLegendSplitterVisible)
				{
					// No ActionsBoxMinimumWidth has been specified, and the splitter is not visible
					var width = rightPanel.Width;
					rightPanel.MinimumSize = new Size(
						width,
						!showLegendPane ? 0 : legendPanel.MinimumSize.Height + (_legendSplitterVisible ? legendSplitter.Height : 0));
					actionsSplitter.MinSize = width;
				}
			}
			_originalActionsSplitterPosition = actionsSplitter.SplitPosition;

			// Sync

			if (_usePaneDescriptors)
			{
				// The descriptors mirror the splitter state: Variable follows each splitter's
				// visibility. The predefined legend height leaves out the label height, unlike
				// legendPanel.Height above. A position is saved even when no default is
				// configured.
				_rightPane.Variable = _legendSplitterVisible;
				if (_options.LegendBoxHeight > 0)
				{
					// LegendBoxDefaultHeight has been specified
					var height = _options.LegendBoxHeight + legendPanel.Padding.Top + legendPanel.Padding.Bottom;
					_rightPane.SetPredefinedSplitPosition(_legendPane, height);
				}
				_rightPane.SaveSplitterPosition(_legendPane);

				_rightPaneOwner.Variable = _actionsAndLegendSplitterVisible;
				if (_options.ActionsBoxWidth > 0)
				{
					// ActionsBoxDefaultWidth has been specified
					var width = _options.ActionsBoxWidth + rightPanel.Padding.Left + rightPanel.Padding.Right;
					_rightPaneOwner.SetPredefinedSplitPosition(_rightPane, width);
				}
				_rightPaneOwner.SaveSplitterPosition(_rightPane);
			}

			// Icon information is gathered only while the legend is shown.
			if (_typeDescriptions != null)
				_typeDescriptions.GatherIconGuidInformations = showLegendPane;
		}

		/// <summary>
		/// Node information goes either into its own bottom nodePanel or into listBottomPanel under
		/// the list. nodePanel is also shown when only the identification panel is needed.
		/// </summary>
		private void OptionsChangedSetNodeInformationPanel(bool nodeIdentificationPanelVisible,
			bool isTop, bool isBottom, bool isBellowToolBar, bool isAboveStatusBar)
		{
			// NodeInformationBox or NodeInformationLabel or identificationOfSelectedNode

			bool nodeInformationPanelVisible =
				(_options.ShowNodeInformationLabel || _options.ShowNodeInformationBox) && !_options.NodeInformationPaneInListPanel;
			bool nodeInformationInListPanel =
				(_options.ShowNodeInformationLabel || _options.ShowNodeInformationBox) && _options.NodeInformationPaneInListPanel;

			SetVisibleAndDock(nodePanel, nodeInformationPanelVisible || nodeIdentificationPanelVisible, DockStyle.Bottom);
			nodeInformationPanel.Visible = nodeInformationPanelVisible;

			// Controls.Add moves a control away from its previous parent. The check skips the move
			// when the control is already in listBottomPanel; nothing here moves it back.
			if (nodeInformationInListPanel)
			{
				if (nodeInformationRtfPanel.Parent != listBottomPanel)
					listBottomPanel.Controls.Add(nodeInformationRtfPanel);
				if (nodeInformationLabel.Parent != listBottomPanel)
					listBottomPanel.Controls.Add(nodeInformationLabel);
			}

			// The node splitter needs its own node-information panel and the variable-height
			// option. It is also left out when the panel is at the top or below the toolbar.
			_nodeSplitterVisible = (nodeInformationPanelVisible
				&& _options.NodeInformationVariableHeightAllowed && !isBellowToolBar && !isTop
				);
			SetVisibleAndDock(nodeSplitter, _nodeSplitterVisible, DockStyle.Bottom);
			// Left padding is 3 beside a left toolbar, either on this panel or on the form. Top
			// padding is 0 when the splitter is shown, otherwise the interior top if the panel is
			// at the top and 3 if not. Right padding is 3 for a toolbar on this panel's right.
			// Otherwise it is 0 when ShowActionsPane is set, and 3 for a right form toolbar or the
			// interior padding when it is not. Bottom padding is the interior value at the bottom,
			// 3 above the status bar, else 0.
			nodeInformationPanel.Padding = new Padding(
				_options.ShowToolBar && (_options.ToolBarLocation == BrowseNodesToolBarLocation.LeftOnNodeInformationPanel
				|| _options.ToolBarLocation == BrowseNodesToolBarLocation.LeftOnForm) ? 3 : _interiorPadding.Left,
				!_nodeSplitterVisible ? isTop ? _interiorPadding.Top : 3 : 0,
				_options.ShowToolBar && (_options.ToolBarLocation == BrowseNodesToolBarLocation.RightOnNodeInformationPanel)
				? 3 : !_options.ShowActionsPane
					? _options.ShowToolBar && _options.ToolBarLocation == BrowseNodesToolBarLocation.RightOnForm ? 3 : _interiorPadding.Right
					: 0, isBottom ? _interiorPadding.Bottom : (isAboveStatusBar ? 3 : 0));
			nodeSplitter.BackColor = _options.SplitterBackColor;
			nodeSplitter.MinSize = 0;

			_listBottomSplitterVisible = (nodeInformationInListPanel
				&& _options.NodeInformationVariableHeightAllowed);
			SetVisibleAndDock(listBottomSplitter, _listBottomSplitterVisible, DockStyle.Bottom);
			listBottomSplitter.BackColor = _options.SplitterBackColor;
			listBottomSplitter.MinSize = 0;

			nodeInformationLabel.Visible = _options.ShowNodeInformationLabel;
			nodeInformationRichTextBox.Visible = _options.ShowNodeInformationBox;
			nodeInformationRtfPanel.Visible = _options.ShowNodeInformationBox;

			// Tag is cleared here; it is used below to hand a smaller, pending minimum Size to
			// OptionsChangedSetFormMinSize.
			nodePanel.MinimumSize = new Size(0, 0);
			nodePanel.Tag = null;

			if (_options.ShowNodeInformationBox && !_options.NodeInformationPaneInListPanel)
			{
				// The panel height is shifted by the difference between the wanted box height and
				// the current rich text box height, so the rest of the panel's content keeps its
				// space. For example, panel 150, box 120 and wanted 80 give 110.
				if (_options.NodeInformationBoxHeight >= 0)
				{
					var defaultPanelHeight =
						nodePanel.Height + _options.NodeInformationBoxHeight - nodeInformationRichTextBox.Height;
					nodePanel.Height = defaultPanelHeight;
					// If the default exceeds the minimum (the option plus the identification panel
					// height), MinimumSize is set to the default and the smaller size is parked in
					// Tag. For example, default 110 with minimum 40 + 25 = 65 gives MinimumSize
					// 110 and Tag 65. Without a splitter, the default is also the minimum, so the
					// panel is fixed.
					if (_nodeSplitterVisible && _options.NodeInformationMinimumHeight >= 0)
					{
						var minimumPanelHeight =
							_options.NodeInformationMinimumHeight
							+ (nodeIdentificationPanelVisible ? nodeIdentificationPanel.Height : 0);
						if (defaultPanelHeight > minimumPanelHeight)
						{
							nodePanel.Tag = nodePanel.MinimumSize with { Height = minimumPanelHeight };
							nodePanel.MinimumSize = nodePanel.MinimumSize with { Height = defaultPanelHeight };
						}
						else
							nodePanel.MinimumSize = nodePanel.MinimumSize with { Height = minimumPanelHeight };
					}
					else
						nodePanel.MinimumSize = nodePanel.MinimumSize with { Height = defaultPanelHeight };
					nodeSplitter.SplitPosition = defaultPanelHeight;
				}
				else
				{
					// A negative box-height option falls back to a 100-pixel box, handled the same
					// way as above.
					var defaultPanelHeight = nodePanel.Height + 100 - nodeInformationRichTextBox.Height;
					nodePanel.Height = defaultPanelHeight;
					if (_nodeSplitterVisible && _options.NodeInformationMinimumHeight >= 0)
					{
						var minimumPanelHeight =
							_options.NodeInformationMinimumHeight
							+ (nodeIdentificationPanelVisible ? nodeIdentificationPanel.Height : 0);
						if (defaultPanelHeight > minimumPanelHeight)
						{
							nodePanel.Tag = nodePanel.MinimumSize with { Height = minimumPanelHeight };
							nodePanel.MinimumSize = nodePanel.MinimumSize with { Height = defaultPanelHeight };
						}
						else
							nodePanel.MinimumSize = nodePanel.MinimumSize with { Height = minimumPanelHeight };
					}
					else
						nodePanel.MinimumSize = nodePanel.MinimumSize with { Height = defaultPanelHeight };
					nodeSplitter.SplitPosition = defaultPanelHeight;
				}
			}
			else if (nodeIdentificationPanelVisible)
			{
				// With only the identification panel, the pane is its height plus padding, fixed
				// as the minimum.
				var nodePaneHeight = nodePanel.Padding.Top + nodePanel.Padding.Bottom + nodeIdentificationPanel.Height;
				nodePanel.Height = nodePaneHeight;
				nodePanel.MinimumSize = nodePanel.MinimumSize with { Height = nodePaneHeight };
				nodeSplitter.SplitPosition = nodePaneHeight;
			}

			listBottomPanel.MinimumSize = new Size(0, 0);
			listBottomPanel.Tag = null;

			// The same scheme applies inside the list panel, but the minimum here does not add the
			// identification panel height.
			if (_options.ShowNodeInformationBox && _options.NodeInformationPaneInListPanel)
			{
				if (_options.NodeInformationBoxHeight >= 0)
				{
					var defaultPanelHeight = listBottomPanel.Height + _options.NodeInformationBoxHeight - nodeInformationRichTextBox.Height;
					listBottomPanel.Height = defaultPanelHeight;
					if (_listBottomSplitterVisible && _options.NodeInformationMinimumHeight >= 0)
					{
						var minimumPanelHeight = _options.NodeInformationMinimumHeight;
						if (defaultPanelHeight > minimumPanelHeight)
						{
							listBottomPanel.Tag = listBottomPanel.MinimumSize with { Height = minimumPanelHeight };
							listBottomPanel.MinimumSize = listBottomPanel.MinimumSize with { Height = defaultPanelHeight };
						}
						else
							listBottomPanel.MinimumSize = listBottomPanel.MinimumSize with { Height = minimumPanelHeight };
					}
					else
						listBottomPanel.MinimumSize = listBottomPanel.MinimumSize with { Height = defaultPanelHeight };
					listBottomSplitter.SplitPosition = defaultPanelHeight;
				}
				else
				{
					var defaultPanelHeight = listBottomPanel.Height + 100 - nodeInformationRichTextBox.Height;
					listBottomPanel.Height = defaultPanelHeight;
					if (_listBottomSplitterVisible && _options.NodeInformationMinimumHeight >= 0)
					{
						var minimumPanelHeight = _options.NodeInformationMinimumHeight;
						if (defaultPanelHeight > minimumPanelHeight)
						{
							listBottomPanel.Tag = listBottomPanel.MinimumSize with { Height = minimumPanelHeight };
							listBottomPanel.MinimumSize = listBottomPanel.MinimumSize with { Height = defaultPanelHeight };
						}
						else
							listBottomPanel.MinimumSize = listBottomPanel.MinimumSize with { Height = minimumPanelHeight };
					}
					else
						listBottomPanel.MinimumSize = listBottomPanel.MinimumSize with { Height = defaultPanelHeight };
					listBottomSplitter.SplitPosition = defaultPanelHeight;
				}
			}

			nodeInformationRichTextBox.DetectUrls = _options.DetectUrlsInRichTextBox;
			// Both positions are captured after sizing, even for splitters that stay hidden.
			_originalNodeSplitterPosition = nodeSplitter.SplitPosition;
			_originalListBottomSplitterPosition = listBottomSplitter.SplitPosition;

			// tool-tip providers

			RichTextBoxCommandProvider.SetButtonPopupProvider(nodeInformationRichTextBox, _toolTip1Provider);
			RichTextBoxCommandProvider.SetTextPopupProvider(nodeInformationRichTextBox, ConvertToolTipOptionToPopupProvider(_options.NodeInformationToolTips));
		}

		/// <summary>
		/// None and any value not listed map to null.
		/// </summary>
		[CanBeNull]
		private IPopupProvider<string> ConvertToolTipOptionToPopupProvider(ToolTipOption option)
		{
			return option switch
			{
				ToolTipOption.None => null,
				ToolTipOption.ToolTip => _toolTip1Provider,
				ToolTipOption.EnhancedToolTip => _enhancedToolTip,
				ToolTipOption.EnhancedToolTipWithEnhancedToolTip => _enhancedToolTipWithEnhancedToolTip,
				_ => null
			};
		}

		/// <summary>
		/// With both options off, a mask is None. Each mask reaches its sorter only when that
		/// sorter is a BrowseTreeNodeComparer or BrowseListViewItemComparer.
		/// </summary>
		private void OptionsChangedSetKinds()
		{
			_showTreeNodeKinds = BrowseNodeKinds.None;
			if (_options.ShowTreeWithBranches)
				_showTreeNodeKinds |= BrowseNodeKinds.Branch;
			if (_options.ShowTreeWithLeaves)
				_showTreeNodeKinds |= BrowseNodeKinds.Leaf;
			if (nodesTreeView.TreeViewNodeSorter is BrowseTreeNodeComparer treeSorter)
				treeSorter.KindsMask = _showTreeNodeKinds;

			_showListNodeKinds = BrowseNodeKinds.None;
			if (_options.ShowListWithBranches)
				_showListNodeKinds |= BrowseNodeKinds.Branch;
			if (_options.ShowListWithLeaves)
				_showListNodeKinds |= BrowseNodeKinds.Leaf;
			if (nodesListView.ListViewItemSorter is BrowseListViewItemComparer listSorter)
				listSorter.KindsMask = _showListNodeKinds;

			// SortSelectedBranchesFirst uses the allowed selected kinds; otherwise the None mask.
			if (selectedNodesListView.ListViewItemSorter is BrowseListViewItemComparer selectedSorter)
				selectedSorter.KindsMask = _options.SortSelectedBranchesFirst ? _allowedSelectedKinds : BrowseNodeKinds.None;
		}

		/// <summary>
		/// The minimum width adds, for each visible column, its minimum width plus margins. It adds
		/// a splitter between each pair of adjacent visible columns and the toolbar when it sits in
		/// middlePanel. It also adds the right column's minimum plus its splitter when the width
		/// may vary.
		/// </summary>
		private void OptionsChangedSetFormMinSize(bool showColumn1, bool showColumn2, bool showColumn3,
			bool showTree, bool showList, bool showBranchesFilter, bool showLeavesFilter,
			bool showSelectedListOnRight, bool showSelectedListOnBelow,
			bool nodeIdentificationPanelVisible, bool showActionsPane)
		{
			// Each available height is the configured box minimum plus the panel's other content
			// (panel height minus its list view and filter). For example, tree panel 300, view
			// 260, filter 30 and minimum 100 give 110.
			int availableTreeHeight = _options.TreeBoxMinimumHeight +
				treePanel.Height - (showTree ? nodesTreeView.Height : 0) - (showBranchesFilter ? branchesFilterPanel.Height : 0);
			int availableListHeight = _options.ListBoxMinimumHeight +
				listPanel.Height - (showList ? nodesListView.Height : 0) - (showLeavesFilter ? leavesFilterPanel.Height : 0);
			int availableSelectedListHeight = _options.SelectedListBoxMinimumHeight +
				selectedNodesPanel.Height - selectedNodesListView.Height;

			int minWidth = (showColumn1 ? treePanel.MinimumSize.Width + treePanel.Margin.Left + treePanel.Margin.Right : 0)
				+ (showColumn1 && (showColumn2 || showColumn3) ? treePanelSplitter.Width : 0)
				+ (showColumn2 ? listPanel.MinimumSize.Width + listPanel.Margin.Left + listPanel.Margin.Right : 0)
				+ (showColumn2 && showColumn3 ? listSplitter.Width : 0)
				+ (showColumn3 ? selectedRightPanel.MinimumSize.Width + selectedNodesPanel.Margin.Left + selectedNodesPanel.Margin.Right : 0)
				+ (toolStrip1.Parent == middlePanel ? toolStrip1.Width : 0)
				+ (showActionsPane ? rightPanel.MinimumSize.Width + (_options.ActionsPaneVariableWidthAllowed ? actionsSplitter.Width : 0) : 0);

			// A negative box minimum counts as 0. The filter adds its splitter height when shown
			// and the filter splitter's MinSize when the filter is shown.
			int heightFilteredTreePlus = (showTree
					? _options.TreeBoxMinimumHeight < 0 ? 0 : availableTreeHeight
					: 0)
				+ (_branchFilterSplitterVisible ? branchFilterSplitter.Height : 0)
				+ (showBranchesFilter ? branchFilterSplitter.MinSize : 0);
			int heightFilteredListPlus = (showList
					? _options.ListBoxMinimumHeight < 0 ? 0 : availableListHeight
					: 0)
				+ (_leafFilterSplitterVisible ? leafFilterSplitter.Height : 0)
				+ (showLeavesFilter ? leafFilterSplitter.MinSize : 0);
			int selectedListPlus = showSelectedListOnRight
				? _options.SelectedListBoxMinimumHeight < 0 ? 0 : availableSelectedListHeight : 0;

			// The middle area needs the largest of the tree, list and right-hand selected-list
			// heights. It also needs at least the toolbar's minimum height when the toolbar is
			// docked at a side of middlePanel.
			int middleMinHeight = heightFilteredTreePlus > heightFilteredListPlus
				? heightFilteredTreePlus : heightFilteredListPlus;
			if (middleMinHeight < selectedListPlus)
				middleMinHeight = selectedListPlus;
			if (_options.ShowToolBar && toolStrip1.Parent == middlePanel
				&& (toolStrip1.Dock == DockStyle.Left || toolStrip1.Dock == DockStyle.Right))
				middleMinHeight = Math.Max(middleMinHeight, toolStrip1.MinimumSize.Height);

			int toolbarPlus = (_options.ShowToolBar && toolStrip1.Parent == this
				&& (toolStrip1.Dock == DockStyle.Top || toolStrip1.Dock == DockStyle.Bottom) ? toolStrip1.Height : 0);

			// Every fixed row stacked above and below the middle area is added in, each only when
			// it is visible.
			int minMiddleHeight =
				toolbarPlus
				+ ((_options.ShowFormInformationLabel || _options.ShowFormInformationBox) ? topPanel.MinimumSize.Height : 0)
				+ (_topSplitterVisible ? topSplitter.Height : 0)
				+ middleMinHeight
				+ (showSelectedListOnBelow ? selectedBottomPanel.MinimumSize.Height : 0)
				+ (_selectedBottomSplitterVisible ? selectedBottomSplitter.Height : 0)
				+ (_nodeSplitterVisible ? nodeSplitter.Height : 0)
				+ ((_options.ShowErrorsLabel || _options.ShowErrorsBox || _showButtons) ? bottomPanel.MinimumSize.Height : 0)
				+ (_bottomSplitterVisible ? bottomSplitter.Height : 0)
				+ (_options.ShowStatusBar ? statusStrip1.Height : 0);

			// The full minimum adds nodePanel's current minimum, which may be the larger default
			// height. When Tag holds the smaller minimum, minHeightWithDefaultBox is built from
			// that instead.
			var minHeight = minMiddleHeight
				+ (((_options.ShowNodeInformationLabel || _options.ShowNodeInformationBox) | nodeIdentificationPanelVisible)
					? nodePanel.MinimumSize.Height : 0);

			var tagSize = nodePanel.Tag as Size?;
			int minHeightWithDefaultBox = tagSize.HasValue
				? minMiddleHeight + (((_options.ShowNodeInformationLabel || _options.ShowNodeInformationBox) | nodeIdentificationPanelVisible)
					? tagSize.Value.Height : 0)
				: minHeight;

			if (_options.ShowToolBar && toolStrip1.Parent == this)
			{
				if (toolStrip1.Dock == DockStyle.Left || toolStrip1.Dock == DockStyle.Right)
				{
					minHeightWithDefaultBox = Math.Max(minHeightWithDefaultBox, toolStrip1.MinimumSize.Height);
					minHeight = Math.Max(minHeight, toolStrip1.MinimumSize.Height);
				}
			}
			if (_options.ShowToolBar && toolStrip1.Parent == this)
			{
				if (toolStrip1.Dock == DockStyle.Top || toolStrip1.Dock == DockStyle.Bottom)
					minWidth = Math.Max(minWidth, toolStrip1.MinimumSize.Width);
			}

			// Each splitter's MinSize keeps its panel's minimum. MinExtra reserves the middle
			// height so dragging cannot squeeze the middle area.
			topSplitter.MinSize = topPanel.MinimumSize.Height;
			nodeSplitter.MinSize = nodePanel.MinimumSize.Height;
			bottomSplitter.MinSize = bottomPanel.MinimumSize.Height;

			topSplitter.MinExtra = middleMinHeight;

			selectedBottomSplitter.MinExtra = middleMinHeight;

			middlePanel.MinimumSize = middlePanel.MinimumSize with { Height = middleMinHeight };

			nodeSplitter.MinExtra = middleMinHeight;

			bottomSplitter.MinExtra = middleMinHeight;

			// Setting the larger minimum first makes the control at least tall enough for the node
			// box at its default height. The smaller minimum from Tag is then restored and Tag
			// cleared.
			MinimumSize = new Size(minWidth, minHeight);
			OnMinimumSizeChanged();

			if (tagSize.HasValue)
			{
				nodePanel.MinimumSize = tagSize.Value;
				nodePanel.Tag = null;
				nodeSplitter.MinSize = nodePanel.MinimumSize.Height;
			}

			// Lowering MinimumSize afterwards lets the user shrink the control down to the true
			// minimum.
			if (minHeightWithDefaultBox < minHeight)
			{
				MinimumSize = new Size(minWidth, minHeightWithDefaultBox);
				OnMinimumSizeChanged();
			}
		}

		#endregion Private Methods
	}
}
