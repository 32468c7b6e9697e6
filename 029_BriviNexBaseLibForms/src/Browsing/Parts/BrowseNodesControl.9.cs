/*
 * Applies the current `_options` to the browse control's child controls: which of the tree, list
 * and selected-list columns show, with their docking, padding, minimum sizes and splitters; the
 * filter property grids; the available list views; tab order; the error and button areas; and
 * tooltip colours. Most methods take flags worked out by the caller about what is shown and where
 * the area sits (top, bottom, below the toolbar, above the status bar). They write layout fields
 * such as `_treePanelWidth`, `_middlePanelReservedWidth` and the splitter-visible flags for later
 * sizing code. `CannotBeBrowsed` caches a per-node result on the node wrapper.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    internal partial class BrowseNodesControl: UserControl
    {
        #region Private Methods

        #region OptionsChangedSetTableLayout

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void OptionsChangedSetTableLayout(bool showColumn1, bool showColumn2, bool showColumn3, bool isTop, bool isBottom, bool isBelowToolBar, bool isAboveStatusBar)
        {
            // Counts the visible columns, for example 3 when all show or 2 for tree plus list;
            // `columnPercent` below divides 100 by it.
            int columnCount = (showColumn1 ? 1 : 0) + (showColumn2 ? 1 : 0) + (showColumn3 ? 1 : 0);

            // A splitter sits to the right of the tree only when some column follows it, so with
            // only the tree shown there is no splitter.
            bool showTreeSplitter = showColumn1 && (showColumn2 || showColumn3);
            SetVisibleAndDock(treePanelSplitter, showTreeSplitter, DockStyle.Left);
            treePanelSplitter.BackColor = _options.SplitterBackColor;

            bool showListSplitter = showColumn2 && showColumn3;
            SetVisibleAndDock(listSplitter, showListSplitter, DockStyle.Left);
            listSplitter.BackColor = _options.SplitterBackColor;

            // The rightmost visible column fills the remaining space and the ones before it dock
            // left. For example, with columns 1 and 3 the tree docks Left, the list gets None and
            // the selected panel Fills.
            treePanel.Dock = showColumn1
                ? (!showColumn2 && !showColumn3 ? DockStyle.Fill : DockStyle.Left)
                : DockStyle.None;
            listPanel.Dock = showColumn2
                ? (!showColumn3 ? DockStyle.Fill : DockStyle.Left)
                : DockStyle.None;
            selectedRightPanel.Dock = showColumn3 ? DockStyle.Fill : DockStyle.None;

            // The option gives the minimum width of the inner control, so the panel's own extra
            // width (panel width minus inner control width) is added. For example, option 100 with
            // panel 200 and tree 190 gives a minimum width of 110. A negative option, or a hidden
            // column, clears the minimum to 0 by 0.
            if (showColumn1 && _options.TreeBoxMinimumWidth >= 0)
                treePanel.MinimumSize = new Size(
                    _options.TreeBoxMinimumWidth + treePanel.Width - nodesTreeView.Width,
                    treePanel.MinimumSize.Height);
            else
                treePanel.MinimumSize = new Size(0, 0);

            if (showColumn2 && _options.ListBoxMinimumWidth >= 0)
                listPanel.MinimumSize = new Size(
                    _options.ListBoxMinimumWidth + listPanel.Width - nodesListView.Width,
                    listPanel.MinimumSize.Height);
            else
                listPanel.MinimumSize = new Size(0, 0);

            if (showColumn3 && _options.SelectedListBoxMinimumWidth >= 0)
                selectedRightPanel.MinimumSize = new Size(
                    _options.SelectedListBoxMinimumWidth + selectedNodesPanel.Width - selectedNodesListView.Width,
                    selectedNodesPanel.MinimumSize.Height + selectedButtonsPanel.Width);
            else
                selectedRightPanel.MinimumSize = new Size(0, 0);

            // Top padding is the interior padding at the top edge, 3 under a toolbar, otherwise 0;
            // bottom padding follows the same rule for the bottom edge and the status bar.
            int topPadding = isTop ? _interiorPadding.Top : (isBelowToolBar ? 3 : 0);
            int bottomPadding = isBottom ? _interiorPadding.Bottom : (isAboveStatusBar ? 3 : 0);
            // Next to a toolbar docked on that side the gap shrinks to 3 instead of the interior
            // padding.
            int leftPadding = (_options.ShowToolBar && _options.ToolBarLocation == BrowseNodesToolBarLocation.LeftOnTree)
                ? 3
                : _interiorPadding.Left;
            int rightPadding = (_options.ShowToolBar && _options.ToolBarLocation == BrowseNodesToolBarLocation.RightOnList)
                ? 3
                : _interiorPadding.Right;

            // A side that touches a visible splitter gets 0 padding, because the splitter already
            // separates the columns.
            if (showColumn1)
                treePanel.Padding = new Padding(leftPadding, topPadding, showTreeSplitter ? 0 : rightPadding, bottomPadding);
            if (showColumn2)
                listPanel.Padding = new Padding(showTreeSplitter ? 0 : leftPadding, topPadding, showListSplitter ? 0 : rightPadding, bottomPadding);
            if (showColumn3)
                selectedRightPanel.Padding = new Padding(showTreeSplitter || showListSplitter ? leftPadding : 3, topPadding, rightPadding, bottomPadding);

            // Integer share per visible column: 3 columns give 33, 2 give 50, 1 gives 100. It is
            // guarded against division by zero when no column shows.
            int columnPercent = (columnCount == 0) ? 0 : 100 / columnCount;

            // Sums the horizontal space that is not column content: paddings of visible panels,
            // visible splitter widths, and the selected buttons strip when column 3 shows.
            _middlePanelReservedWidth =
                (showColumn1 ? treePanel.Padding.Left + treePanel.Padding.Right : 0) +
                (showTreeSplitter ? treePanelSplitter.Width : 0) +
                (showColumn2 ? listPanel.Padding.Left + listPanel.Padding.Right : 0) +
                (showListSplitter ? listSplitter.Width : 0) +
                (showColumn3 ? selectedButtonsPanel.Width + selectedRightPanel.Padding.Left + selectedRightPanel.Padding.Right : 0);

            // The tree panel stays visible in every case; when column 1 is off, it is shrunk to
            // zero size instead of hidden.
            if (!showColumn1)
            {
                treePanel.Width = 0;
                treePanel.Height = 0;
            }
            treePanel.Visible = true;
            // A fill-docked column takes whatever remains, so its stored width is 0; only
            // left-docked columns get a width from `CalculateColumnSize`.
            _treePanelWidth = (showColumn1 && treePanel.Dock != DockStyle.Fill)
                ? CalculateColumnSize(columnPercent, _options.TreeBoxWidth)
                : 0;

            listPanel.Visible = showColumn2;
            _listPanelWidth = (showColumn2 && listPanel.Dock != DockStyle.Fill)
                ? CalculateColumnSize(columnPercent, _options.ListBoxWidth)
                : 0;

            selectedRightPanel.Visible = showColumn3;
            _selectedPanelWidth = (showColumn3 && selectedRightPanel.Dock != DockStyle.Fill)
                ? CalculateColumnSize(columnPercent, _options.SelectedBoxWidth)
                : 0;

            // The three width fields and `_middlePanelReservedWidth` are all assigned before this
            // call.
            SetSizeMiddleSubPanels(showColumn1, showColumn2, showTreeSplitter, showListSplitter);

            if (showTreeSplitter)
            {
                // The splitter cannot drag the tree below its minimum width. `MinExtra` protects
                // the panel on the other side, using the selected panel's minimum when both
                // splitters show and the list panel's otherwise.
                treePanelSplitter.MinSize = treePanel.MinimumSize.Width;
                treePanelSplitter.MinExtra = showListSplitter
                    ? selectedRightPanel.MinimumSize.Width
                    : listPanel.MinimumSize.Width;
            }
            if (showListSplitter)
            {
                listSplitter.MinSize = listPanel.MinimumSize.Width;
                listSplitter.MinExtra = selectedRightPanel.MinimumSize.Width;
            }
        }

        #endregion

        #region OptionsChangedSetTreeView

        private void OptionsChangedSetTreeView(bool showTree)
        {
            // The top strip shows only with the tree and at least one of the label or the
            // expand/show-level buttons. The buttons' own visibility ignores `showTree` because
            // the strip holding them is already hidden with the tree.
            SetVisibleAndDock(treeTopPanel,
                showTree && (_options.ShowTreeLabel || _options.ShowTreeExpandAndShowThisLevelButtons),
                DockStyle.Top);
            treeLabel.Visible = showTree && _options.ShowTreeLabel;
            expandAllSublevelsButton.Visible = _options.ShowTreeExpandAndShowThisLevelButtons;
            showThisLevelButton.Visible = _options.ShowTreeExpandAndShowThisLevelButtons;

            if (showTree)
                nodesTreeView.Dock = DockStyle.Fill;
            else
            {
                // A hidden tree is undocked and shrunk to zero so it takes no layout space.
                nodesTreeView.Dock = DockStyle.None;
                nodesTreeView.Width = 0;
                nodesTreeView.Height = 0;
            }

            nodesTreeView.ImageList = _options.ShowImagesInNodesTree ? treeImageList : null;

            // Reduce an enlarged indent, keeping only a part of the excess.
            if (nodesTreeView.Indent > 19)
            {
                // Adds 2 before dividing by 3 so the kept excess rounds up. For example, indent 31
                // gives an excess of (12 + 2) / 3 = 4, so the new indent is 23.
                int excess = (nodesTreeView.Indent - 19 + 2) / 3;
                nodesTreeView.Indent = 19 + excess;
            }
        }

        #endregion

        #region OptionsChangedSetBranchesFilterPanel

        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        private void OptionsChangedSetBranchesFilterPanel(bool showBranchesFilter, bool showTree)
        {
            // The height splitter is shown only when variable height is allowed and both the tree
            // and the filter are visible; the flag is kept in a field for later layout code.
            _brancheFilterSplitterVisible = _options.BranchesFilterVariableHeightAllowed && showTree && showBranchesFilter;
            branchesFilterPanel.Visible = showBranchesFilter;
            branchesFilterLabel.Visible = showBranchesFilter;
            brancheFilterSplitter.Visible = _brancheFilterSplitterVisible;
            // `MinExtra` keeps at least the minimum tree height on the other side of the splitter.
            brancheFilterSplitter.MinExtra = _options.TreeBoxMinimumHeight;
            brancheFilterSplitter.BackColor = _options.SplitterBackColor;

            // Grows or shrinks the whole panel by the difference between the wanted grid height
            // and the current grid height, so the label and padding keep their size. For example,
            // grid 120 with option 150 adds 30 to the panel.
            if (_options.BranchesFilterGridHeight >= 0)
                branchesFilterPanel.Height += _options.BranchesFilterGridHeight - branchesFilterPropertyGrid.Height;

            branchesFilterPropertyGrid.ToolbarVisible = _options.ShowBranchesFilterToolBar;
            branchesFilterPropertyGrid.Visible = showBranchesFilter;
            branchesFilterPropertyGrid.HelpVisible = _options.ShowBranchesFilterDescription;
            branchesFilterPropertyGrid.PropertySort = _options.BranchesFilterPropertySort;
            if (_options.ShowBranchesFilterDescription)
                SetPropertyGridDescriptionHeight(branchesFilterPropertyGrid, _options.BranchesFilterDescriptionHeight);

            // A hidden filter is also docked at the bottom; with the filter on top, the 3 pixel
            // gap moves to the bottom padding so it stays toward the tree.
            if (!showBranchesFilter || _options.BranchesFilterLocation == BrowseNodesFilterLocation.Bottom)
            {
                branchesFilterPanel.Dock = DockStyle.Bottom;
                branchesFilterPanel.Padding = new Padding(0, 3, 0, 0);
                brancheFilterSplitter.Dock = DockStyle.Bottom;
            }
            else
            {
                branchesFilterPanel.Dock = DockStyle.Top;
                branchesFilterPanel.Padding = new Padding(0, 0, 0, 3);
                brancheFilterSplitter.Dock = DockStyle.Top;
            }

            // The splitter minimum is the panel's non-grid height plus the option's minimum grid
            // height, so the grid cannot be dragged smaller than that.
            brancheFilterSplitter.MinSize = branchesFilterPanel.Height - branchesFilterPropertyGrid.Height +
                                            _options.BranchesFilterGridMinimumHeight;
        }

        #endregion

        #region OptionsChangedSetListView

        private void OptionsChangedSetListView(bool showList)
        {
            // The list's top strip shows only with the list and at least one of its label or view
            // button.
            SetVisibleAndDock(listTopPanel,
                showList && (_options.ShowListLabel || _options.ShowListViewButton),
                DockStyle.Top);
            listLabel.Visible = showList && _options.ShowListLabel;
            nodesListView.HeaderStyle = _options.ListHeaderStyle;
            nodesListView.SmallImageList = _options.ShowImagesInNodesList ? listSmallImageList : null;
            nodesListView.LargeImageList = _options.ShowImagesInNodesList ? listLargeImageList : null;
            nodesListView.Visible = showList;
        }

        #endregion

        #region OptionsChangedSetLeavesFilterPanel

        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        private void OptionsChangedSetLeavesFilterPanel(bool showLeavesFilter, bool showList)
        {
            // Mirrors the branches filter logic for the leaves filter under the list: the splitter
            // shows only with variable height allowed and both the list and the filter visible.
            _leafFilterSplitterVisible = _options.LeavesFilterVariableHeightAllowed && showList && showLeavesFilter;
            leavesFilterPanel.Visible = showLeavesFilter;
            leavesFilterLabel.Visible = showLeavesFilter;
            leafFilterSplitter.Visible = _leafFilterSplitterVisible;
            leafFilterSplitter.MinExtra = _options.ListBoxMinimumHeight;
            leafFilterSplitter.BackColor = _options.SplitterBackColor;

            // Resizes the panel by the gap between the wanted and the current grid height, keeping
            // the rest of the panel's height.
            if (_options.LeavesFilterGridHeight >= 0)
                leavesFilterPanel.Height += _options.LeavesFilterGridHeight - leavesFilterPropertyGrid.Height;

            leavesFilterPropertyGrid.ToolbarVisible = _options.ShowLeavesFilterToolBar;
            leavesFilterPropertyGrid.Visible = showLeavesFilter;
            leavesFilterPropertyGrid.HelpVisible = _options.ShowLeavesFilterDescription;
            leavesFilterPropertyGrid.PropertySort = _options.LeavesFilterPropertySort;
            if (_options.ShowLeavesFilterDescription)
                SetPropertyGridDescriptionHeight(leavesFilterPropertyGrid, _options.LeavesFilterDescriptionHeight);

            // Dock side follows the option. A hidden filter docks bottom, and the 3 pixel gap is
            // on the side facing the list.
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

            // Minimum splitter size is the panel's non-grid part plus the option's minimum grid
            // height.
            leafFilterSplitter.MinSize = leavesFilterPanel.Height - leavesFilterPropertyGrid.Height +
                                         _options.LeavesFilterGridMinimumHeight;
        }

        #endregion

        #region OptionsChangedSetTabOrder

        /// <summary>
        /// Sets tab indexes from the outer container inward: form-level panels first, then the
        /// controls inside each panel.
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

        private void OptionsChangedSetTabOrder_Base()
        {
            // Numbering continues after the highest index `GetMaxTabIndex` returns for the direct
            // children. Each toolbar call adds 1 only when the toolbar is at that spot. For
            // example, from 5 with the toolbar at TopOnForm: the toolbar gets 6, then topPanel 7,
            // middlePanel 8, and so on.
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

        private void OptionsChangedSetTabOrder_TopPanel()
        {
            int tabIndex = GetMaxTabIndex(topPanel.Controls.Cast<Control>());
            // The toolbar slot around the form information panel is numbered the same way,
            // relative to topPanel's children.
            tabIndex += OptionsChangedSetTabOrderToolBar(tabIndex, BrowseNodesToolBarLocation.LeftOnFormInformationPanel);
            formInformationPanel.TabIndex = ++tabIndex;
            OptionsChangedSetTabOrderToolBar(tabIndex, BrowseNodesToolBarLocation.RightOnFormInformationPanel);

            // Restarts from the highest index among the information panel's own children; the
            // previous counter is not needed after this.
            tabIndex = GetMaxTabIndex(formInformationPanel.Controls.Cast<Control>());
            formInformationLabel.TabIndex = ++tabIndex;
            formInformationRtfPanel.TabIndex = ++tabIndex;
        }

        /// <summary>
        /// Gives `toolStrip1` the next index and returns 1 when the options put the toolbar at
        /// `location`, otherwise changes nothing and returns 0, so the caller can add the result to
        /// its counter.
        /// </summary>
        private int OptionsChangedSetTabOrderToolBar(int tabIndex, BrowseNodesToolBarLocation location)
        {
            if (_options.ToolBarLocation != location)
                return 0;

            toolStrip1.TabIndex = tabIndex + 1;
            return 1;
        }

        #endregion

        #region OptionsChangedSetSelectedListView

        private void OptionsChangedSetSelectedListView(bool showSelectedListOnRight, bool showSelectedListOnBelow, bool isTop, bool isBottom, bool isBellowToolBar, bool isAboveStatusBar)
        {
            selectedNodesListView.HeaderStyle = _options.SelectedHeaderStyle;
            selectedNodesListView.SmallImageList = _options.ShowImagesInNodesList ? selectedSmallImageList : null;
            selectedNodesListView.LargeImageList = _options.ShowImagesInNodesList ? selectedLargeImageList : null;
            selectedNodesLabel.Visible = _options.ShowSelectedNodesListLabel;
            selectedTopPanel.Visible = _options.ShowSelectedNodesListLabel || _options.ShowSelectedNodesListViewButton;
            selectedNodesPanel.Visible = showSelectedListOnRight || showSelectedListOnBelow;
            addSubtreeButton.Visible = _options.ShowAddSubtreeButton;
            addSubtree2Button.Visible = _options.ShowAddSubtreeButton;
            // The allowed selectable kinds are copied from the options through the
            // `AllowedSelectedKinds` property.
            AllowedSelectedKinds = _options.AllowedSelectableKinds;

            // An `AddSubtreeIconIndex0Or1` value of 0 picks the arrow icons; any other value picks
            // the plain ones. The second button uses the variants for the list below.
            addSubtreeButton.ImageKey = (_options.AddSubtreeIconIndex0Or1 == 0)
                ? AddSubtreeIcons.AddSubtreeArrow.ToString()
                : AddSubtreeIcons.AddSubtree.ToString();
            addSubtree2Button.ImageKey = (_options.AddSubtreeIconIndex0Or1 == 0)
                ? AddSubtreeIcons.AddSubtreeArrowBellow.ToString()
                : AddSubtreeIcons.AddSubtreeBellow.ToString();

            // The resizing splitter shows only for the list below, when variable height is allowed
            // and the area is neither at the top nor under the toolbar.
            _selectedBottomSplitterVisible = _options.SelectedListVariableHeightAllowed && showSelectedListOnBelow &&
                                             !isTop && !isBellowToolBar;
            SetVisibleAndDock(selectedBottomSplitter, _selectedBottomSplitterVisible, DockStyle.Bottom);
            selectedBottomSplitter.BackColor = _options.SplitterBackColor;
            SetVisibleAndDock(selectedBottomPanel, showSelectedListOnBelow, DockStyle.Bottom);

            if (showSelectedListOnBelow)
            {
                // The same `selectedNodesPanel` is moved under `selectedBottomPanel` when the list
                // goes below; the parent check avoids re-adding it.
                if (selectedNodesPanel.Parent != selectedBottomPanel)
                    selectedBottomPanel.Controls.Add(selectedNodesPanel);
                // Puts the moved panel at the front of its new parent's z-order, which affects how
                // docked siblings are laid out.
                selectedNodesPanel.BringToFront();

                selectedNodesPanel.Padding = new Padding(
                    (_options.ShowToolBar && _options.ToolBarLocation == BrowseNodesToolBarLocation.LeftOnForm) ? 3 : _interiorPadding.Left,
                    _selectedBottomSplitterVisible ? 0 : (isTop ? _interiorPadding.Top : 3),
                    (_options.ShowToolBar && _options.ToolBarLocation == BrowseNodesToolBarLocation.RightOnForm) ? 3 : _interiorPadding.Right,
                    isBottom ? _interiorPadding.Bottom : (isAboveStatusBar ? 3 : 0));

                // Sizes the bottom panel so the list view gets exactly its minimum height. For
                // example, panel 150 with list 120 and minimum 80 gives 110. That value also
                // becomes the panel minimum and the splitter's minimum and position.
                int bottomPanelHeight = selectedBottomPanel.Height + _options.SelectedListBoxMinimumHeight -
                                        selectedNodesListView.Height;
                selectedBottomPanel.Height = bottomPanelHeight;
                selectedBottomPanel.MinimumSize = new Size(selectedBottomPanel.MinimumSize.Width, bottomPanelHeight);
                selectedBottomSplitter.MinSize = bottomPanelHeight;
                selectedBottomSplitter.SplitPosition = bottomPanelHeight;
            }

            // The stop image matches where the selected list is: the plain image on the right, the
            // "Bellow" one otherwise.
            stopAddSubtreeToolStripMenuItem.Image =
                image16List.Images[showSelectedListOnRight ? "StopAddSubtree" : "StopAddSubtreeBellow"];
            stopSetSelectedToolStripMenuItem.Image = image16List.Images["StopOperation"];
        }

        #endregion

        #region OptionsChangedSetListViewView

        private void OptionsChangedSetListViewView(bool showList)
        {
            // Allowed views are checked in a fixed order: Tile, SmallIcon, List, LargeIcon,
            // Details. `lastAllowedView` holds the last allowed one seen and starts at Details.
            int allowedViewCount = 0;
            View lastAllowedView = View.Details;
            bool currentViewAllowed = false;

            if (showList)
            {
                if (_options.ListAllowViewTile)
                {
                    allowedViewCount++;
                    lastAllowedView = View.Tile;
                }
                // After each step, a match with the list's current view marks that view as kept.
                if (lastAllowedView == nodesListView.View)
                    currentViewAllowed = true;

                if (_options.ListAllowViewSmallIcon)
                {
                    allowedViewCount++;
                    lastAllowedView = View.SmallIcon;
                }
                if (lastAllowedView == nodesListView.View)
                    currentViewAllowed = true;

                if (_options.ListAllowViewList)
                {
                    allowedViewCount++;
                    lastAllowedView = View.List;
                }
                if (lastAllowedView == nodesListView.View)
                    currentViewAllowed = true;

                if (_options.ListAllowViewLargeIcon)
                {
                    allowedViewCount++;
                    lastAllowedView = View.LargeIcon;
                }
                if (lastAllowedView == nodesListView.View)
                    currentViewAllowed = true;

                if (_options.ListAllowViewDetails)
                {
                    allowedViewCount++;
                    lastAllowedView = View.Details;
                }
                if (lastAllowedView == nodesListView.View)
                    currentViewAllowed = true;
            }

            // When some views are allowed and the current one was not matched, the list switches
            // to the last allowed view in the order. For example, with only Tile and List allowed
            // and LargeIcon current, it becomes List. With the list hidden, the count stays 0 and
            // the view is left as it is.
            if ((allowedViewCount > 0) && !currentViewAllowed)
                nodesListView.View = lastAllowedView;

            // The view switch button appears only when there is a choice between at least two
            // views.
            listViewsCheckBox.Visible = (allowedViewCount > 1) && _options.ShowListViewButton;
        }

        /// <summary>
        /// Same view selection as for the nodes list, using the selected-list options and
        /// `selectedNodesListView`.
        /// </summary>
        private void OptionsChangedSetSelectedListViewView(bool showSelectedList)
        {
            int allowedViewCount = 0;
            View lastAllowedView = View.Details;
            bool currentViewAllowed = false;

            if (showSelectedList)
            {
                if (_options.SelectedListAllowViewTile)
                {
                    allowedViewCount++;
                    lastAllowedView = View.Tile;
                }
                if (lastAllowedView == selectedNodesListView.View)
                    currentViewAllowed = true;

                if (_options.SelectedListAllowViewSmallIcon)
                {
                    allowedViewCount++;
                    lastAllowedView = View.SmallIcon;
                }
                if (lastAllowedView == selectedNodesListView.View)
                    currentViewAllowed = true;

                if (_options.SelectedListAllowViewList)
                {
                    allowedViewCount++;
                    lastAllowedView = View.List;
                }
                if (lastAllowedView == selectedNodesListView.View)
                    currentViewAllowed = true;

                if (_options.SelectedListAllowViewLargeIcon)
                {
                    allowedViewCount++;
                    lastAllowedView = View.LargeIcon;
                }
                if (lastAllowedView == selectedNodesListView.View)
                    currentViewAllowed = true;

                if (_options.SelectedListAllowViewDetails)
                {
                    allowedViewCount++;
                    lastAllowedView = View.Details;
                }
                if (lastAllowedView == selectedNodesListView.View)
                    currentViewAllowed = true;
            }

            // Falls back to the last allowed view in the same order when the current view was not
            // matched.
            if ((allowedViewCount > 0) && !currentViewAllowed)
                selectedNodesListView.View = lastAllowedView;

            // The view switch button shows only with more than one allowed view.
            selectedListViewsCheckBox.Visible = (allowedViewCount > 1) && _options.ShowSelectedNodesListViewButton;
        }

        #endregion

        #region OptionsChangedSetNodeIdentificationPanel

        private bool OptionsChangedSetNodeIdentificationPanel(bool isTop, bool isBottom, bool isAboveStatusBar)
        {
            // The panel shows only in node identification mode and only if its label or its box is
            // enabled; the result is returned so the caller knows whether it takes space.
            bool showPanel = (_mode == BrowseNodesFormMode.NodeIdentification) &&
                             (_options.ShowNodeIdentificationLabel || _options.ShowNodeIdentificationBox);
            nodeIdentificationPanel.Visible = showPanel;

            // A toolbar on the left of this panel or of the form narrows that side's padding to 3;
            // the right side works the same way.
            bool toolBarOnLeft = _options.ShowToolBar &&
                                 (_options.ToolBarLocation == BrowseNodesToolBarLocation.LeftOnNodeInformationPanel ||
                                  _options.ToolBarLocation == BrowseNodesToolBarLocation.LeftOnForm);
            bool toolBarOnRight = _options.ShowToolBar &&
                                  (_options.ToolBarLocation == BrowseNodesToolBarLocation.RightOnNodeInformationPanel ||
                                   _options.ToolBarLocation == BrowseNodesToolBarLocation.RightOnForm);
            // Unlike other areas, a top padding of 3 applies whenever the panel is not at the top.
            nodeIdentificationPanel.Padding = new Padding(
                toolBarOnLeft ? 3 : _interiorPadding.Left,
                isTop ? _interiorPadding.Top : 3,
                toolBarOnRight ? 3 : _interiorPadding.Right,
                isBottom ? _interiorPadding.Bottom : (isAboveStatusBar ? 3 : 0));

            nodeIdentificationLabel.Visible = _options.ShowNodeIdentificationLabel;
            nodeIdentificationTextBox.Visible = _options.ShowNodeIdentificationBox;
            return showPanel;
        }

        #endregion

        #region OptionsChangedSetButtonsPanel

        private void OptionsChangedSetButtonsPanel()
        {
            // Width holds two buttons, each with a 3 pixel gap on its left, plus the right
            // padding.
            int rightPadding = (_options.ShowToolBar && _options.ToolBarLocation == BrowseNodesToolBarLocation.RightOnForm)
                ? 3
                : _interiorPadding.Right;
            buttonsPanel.Width = 3 + okButton.Width + 3 + cancelButton.Width + rightPadding;
            // Right-aligns Cancel and places OK 3 pixels to its left. For example, with a 159 wide
            // `buttonsBottomPanel`, 75 wide buttons and right padding 3, Cancel sits at X 81 and
            // OK at 3.
            cancelButton.Location = new Point(buttonsBottomPanel.Width - cancelButton.Width - rightPadding, cancelButton.Location.Y);
            okButton.Location = new Point(cancelButton.Location.X - okButton.Width - 3, okButton.Location.Y);
        }

        #endregion

        #region OptionsChangedSetErrorBox

        private void OptionsChangedSetErrorBox(bool isTop, bool isBottom, bool isBellowToolBar, bool isAboveStatusBar)
        {
            // The error area shows if either the label or the box is enabled.
            bool showErrors = _options.ShowErrorsLabel || _options.ShowErrorsBox;
            exceptionPanel.Visible = showErrors;

            // Height splitter rule: errors shown, variable height allowed, and the area neither at
            // the top nor under the toolbar.
            _bottomSplitterVisible = showErrors && _options.ErrorsBoxVariableHeightAllowed && !isTop && !isBellowToolBar;
            SetVisibleAndDock(bottomSplitter, _bottomSplitterVisible, DockStyle.Bottom);
            bottomSplitter.BackColor = _options.SplitterBackColor;

            bool toolBarOnLeft = _options.ShowToolBar &&
                                 (_options.ToolBarLocation == BrowseNodesToolBarLocation.LeftOnErrorPanel ||
                                  _options.ToolBarLocation == BrowseNodesToolBarLocation.LeftOnForm);
            // When buttons show beside the errors, the right gap is just 3; otherwise it follows
            // the toolbar rule.
            int rightPadding = ShowButtons
                ? 3
                : ((_options.ShowToolBar && _options.ToolBarLocation == BrowseNodesToolBarLocation.RightOnForm) ? 3 : _interiorPadding.Right);
            exceptionPanel.Padding = new Padding(
                toolBarOnLeft ? 3 : _interiorPadding.Left,
                _bottomSplitterVisible ? 0 : (isTop ? _interiorPadding.Top : 3),
                rightPadding,
                isBottom ? _interiorPadding.Bottom : (isAboveStatusBar ? 3 : 0));

            if (_options.ShowErrorsBox)
            {
                // `_browseErrorControl1Added` tracks the subscription, so the handler is attached
                // at most once and detached only if it was attached.
                if (!_browseErrorControl1Added)
                {
                    BrowseErrorsEvent += browseErrorsControl1.ProcessBrowseErrorsEvent;
                    _browseErrorControl1Added = true;
                }
            }
            else if (_browseErrorControl1Added)
            {
                BrowseErrorsEvent -= browseErrorsControl1.ProcessBrowseErrorsEvent;
                _browseErrorControl1Added = false;
            }

            browseErrorsControl1.ShowErrorsLabel = _options.ShowErrorsLabel;
            browseErrorsControl1.ErrorButtonsLocation = _options.ErrorButtonsLocation;

            int exceptionPanelHeight = 0;
            if (_options.ShowErrorsBox)
            {
                // A negative option means the default errors box height of 52. The panel height is
                // moved by the difference between the wanted box height and the control's current
                // one.
                int errorsBoxHeight = (_options.ErrorsBoxHeight >= 0) ? _options.ErrorsBoxHeight : 52;
                exceptionPanelHeight = exceptionPanel.Height + errorsBoxHeight - browseErrorsControl1.ErrorsBoxHeight;
            }

            // The bottom panel takes the taller of the error area and the buttons panel, or 0 when
            // neither shows; that height is also set as its minimum.
            int bottomPanelHeight = Math.Max(
                _options.ShowErrorsBox ? bottomPanel.Height + exceptionPanelHeight - exceptionPanel.Height : 0,
                _showButtons ? buttonsBottomPanel.Height : 0);
            bottomPanel.Height = bottomPanelHeight;
            bottomPanel.MinimumSize = new Size(bottomPanel.MinimumSize.Width, bottomPanelHeight);

            browseErrorsControl1.LinkClickEnabled = _options.DetectUrlsInRichTextBox;
        }

        #endregion

        #region OptionsChangedSetResetFormOptions

        private void OptionsChangedSetResetFormOptions()
        {
            // Only adds flags to `_resetFormAfterShow`; any flag already set there stays set.
            if (_options.ExpandFirstLevelAfterShowForm)
                _resetFormAfterShow |= BrowseNodesResetFormOptions.ExpandFirstLevel;
            if (_options.ExpandLastLevelInCurrentPathAfterShowForm)
                _resetFormAfterShow |= BrowseNodesResetFormOptions.ExpandLastLevelInCurrentPath;
            if (_options.ExpandNodeOnMinimumLevelInCurrentPath)
                _resetFormAfterShow |= BrowseNodesResetFormOptions.ExpandNodeOnMinimumLevelInCurrentPath;
            if (_options.ExpandAllBranchesAfterShowForm)
                _resetFormAfterShow |= BrowseNodesResetFormOptions.ExpandAllBranches;
        }

        #endregion

        #region OptionsChangedSetHintOptions

        private void OptionsChangedSetHintOptions()
        {
            hintToolTip.BackColor = _options.HintBackColor;
            hintToolTip.ForeColor = _options.HintForeColor;
            // The maximum width goes through `Common.NativeMethods` and is set only once this
            // control's handle exists.
            if (IsHandleCreated)
                Common.NativeMethods.SetMaximumWidth(hintToolTip, _options.HintMaximumWidth);
        }

        #endregion

        #region SetPropertyGridDescriptionHeight

        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        private static void SetPropertyGridDescriptionHeight([NotNull] PropertyGrid propertyGrid, int descriptionHeight)
        {
            // Fails through `ContractUtils` when no grid is passed; `descriptionHeight` is not
            // read in this method.
            ContractUtils.RequiresNotNull(propertyGrid, nameof(propertyGrid));
        }

        #endregion

        #region AddNoItemMessageToView

        private void AddNoItemMessageToView([NotNull] ListView listView, [CanBeNull] BrowseNodeWithParent parentNode)
        {
            // Fails through `ContractUtils` when no list view is passed.
            ContractUtils.RequiresNotNull(listView, nameof(listView));
        }

        #endregion

        #region CannotBeBrowsed

        [NotNull]
        private BrowseNodeKindBool NodeHasChildren_TS([CanBeNull] object parentNode)
        {
            // Declares through `ContractUtils` that the result is non-null, then returns the
            // default value of `BrowseNodeKindBool`.
            ContractUtils.EnsuresNotNullResult<BrowseNodeKindBool>();
            return default(BrowseNodeKindBool);
        }

        /// <summary>
        /// Returns true when the object, taken as a node wrapper, cannot be browsed for `kinds`.
        /// The answer is cached on the wrapper and recomputed only when `force` is set or the
        /// cached value is unknown.
        /// </summary>
        private bool CannotBeBrowsed([CanBeNull] object obj, BrowseNodeKinds kinds, bool force)
        {
            // Anything that does not resolve to a wrapper counts as not browsable.
            BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(obj);
            if (nodeWithParent == null)
                return true;

            object node = nodeWithParent.Node;
            if (node == null)
            {
                // A wrapper with no node is not browsable; with `force`, its cached value is also
                // replaced by a newly constructed `BrowseNodeKindBool`.
                if (force)
                    nodeWithParent.CannotBeBrowsed = new BrowseNodeKindBool();
                return true;
            }

            if (force || nodeWithParent.CannotBeBrowsed.IsUnknown)
            {
                // Nodes above the minimum level (lower `Level`) are marked with `new
                // BrowseNodeKindBool(true, true)`. Others store the inverse of
                // `NodeHasChildren_TS`, so a node counts as not browsable where it reports no
                // children.
                nodeWithParent.CannotBeBrowsed = (nodeWithParent.Level < _minimumLevel)
                    ? new BrowseNodeKindBool(true, true)
                    : NodeHasChildren_TS(node).Not();
            }
            return nodeWithParent.CannotBeBrowsed.IsTrue(kinds);
        }

        #endregion

        #endregion
    }
}
