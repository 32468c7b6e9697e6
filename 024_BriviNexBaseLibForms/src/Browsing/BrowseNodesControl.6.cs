/*
 * Applies the current `_options` to the browse control's child controls. It lays out the tree,
 * list and selected-list columns, the branch and leaf filter panels, the list views and their
 * allowed views, the node identification panel and the OK/Cancel panel. It also renumbers tab
 * order through every nested container. The methods share `_options`, `_interiorPadding` and
 * `_mode`, and they write layout fields such as `_middlePanelReservedWidth`, the three column
 * widths and the splitter-visibility flags. Inside each method the order matters: paddings and
 * minimum sizes are set before the values derived from them are read.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Collections;
using System.Linq;
using System.Drawing;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Browse nodes control.
    /// </summary>
    // ReSharper disable UseNameofExpressionForPartOfTheString
    [ToolboxItem(false)]
    #pragma warning disable 612
    [System.Runtime.InteropServices.ComVisible(false)]
    #pragma warning restore 612
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    // ReSharper restore UseNameofExpressionForPartOfTheString
    [Designable]
    public partial class BrowseNodesControl : System.Windows.Forms.UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer
    {
        /// <summary>
        /// Lays out the three middle columns (tree, list, selected list) and their two splitters. A
        /// splitter appears only between two visible columns, the rightmost visible column fills,
        /// and earlier columns dock left. Example: with only columns 1 and 3 shown, `columns` is 2
        /// and only the tree-to-list splitter shows. The tree docks left, the list gets `None`, the
        /// selected panel fills, and `averageWidth` is 50.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void OptionsChangedSetTableLayout(
            bool showColumn1,
            bool showColumn2,
            bool showColumn3,
            bool isTop,
            bool isBottom,
            bool isBelowToolBar,
            bool isAboveStatusBar)
        {
            // Count of columns
            int columns = (showColumn1 ? 1 : 0) + (showColumn2 ? 1 : 0) + (showColumn3 ? 1 : 0);

            // Tree to List Splitter
            bool showTreeToListSplitter = showColumn1 && (showColumn2 || showColumn3);
            // The tree's splitter is needed whenever the tree has any visible column to its right,
            // even if the list column itself is hidden.
            SetVisibleAndDock(this.treePanelSplitter, showTreeToListSplitter, DockStyle.Left);
            // Font & colors
            this.treePanelSplitter.BackColor = _options.SplitterBackColor;

            // List To Selected List Splitter
            bool showListToSelectedSplitter = (showColumn2 && showColumn3);
            SetVisibleAndDock(this.listSplitter, showListToSelectedSplitter, DockStyle.Left);
            // Font & colors
            this.listSplitter.BackColor = _options.SplitterBackColor;

            // Only the last visible column gets `Fill`, so it takes whatever width the left-docked
            // columns leave. Hidden columns are undocked.
            this.treePanel.Dock = showColumn1 ? (!showColumn2 && !showColumn3 ? DockStyle.Fill : DockStyle.Left) : DockStyle.None;
            this.listPanel.Dock = showColumn2 ? (!showColumn3 ? DockStyle.Fill : DockStyle.Left) : DockStyle.None;
            this.selectedRightPanel.Dock = showColumn3 ? DockStyle.Fill : DockStyle.None;

            if (showColumn1 && _options.TreeBoxMinimumWidth >= 0)
            {
                // The option is a minimum for the inner tree view, so the panel's own overhead
                // (panel width minus tree view width) is added. Example: option 100, panel 210,
                // tree 200 gives a panel minimum of 110. The existing minimum height is kept, and
                // a negative option clears the minimum.
                this.treePanel.MinimumSize = new Size(
                    _options.TreeBoxMinimumWidth + this.treePanel.Width - this.nodesTreeView.Width,
                    this.treePanel.MinimumSize.Height);
            }
            else
            {
                this.treePanel.MinimumSize = new Size(0, 0);
            }

            if (showColumn2 && _options.ListBoxMinimumWidth >= 0)
            {
                // Same rule as the tree: the list option is a minimum for the list view, and the
                // panel's overhead over the list view is added.
                this.listPanel.MinimumSize = new Size(
                    _options.ListBoxMinimumWidth + this.listPanel.Width - this.nodesListView.Width,
                    this.listPanel.MinimumSize.Height);
            }
            else
            {
                this.listPanel.MinimumSize = new Size(0, 0);
            }

            if (showColumn3 && _options.SelectedListBoxMinimumWidth >= 0)
            {
                // The width follows the same rule, using `selectedNodesPanel`'s overhead over its
                // list view.
                this.selectedRightPanel.MinimumSize = new Size(
                    _options.SelectedListBoxMinimumWidth + this.selectedNodesPanel.Width - this.selectedNodesListView.Width,
                    this.selectedNodesPanel.MinimumSize.Height + this.selectedButtonsPanel.Width);
            }
            else
            {
                this.selectedRightPanel.MinimumSize = new Size(0, 0);
            }

            // Vertical padding is the interior padding at the control's outer edge, a 3-pixel gap
            // against the toolbar or status bar, and 0 otherwise.
            int verticalPadding1 = isTop ? _interiorPadding.Top : isBelowToolBar ? 3 : 0;
            int verticalPadding2 = isBottom ? _interiorPadding.Bottom : isAboveStatusBar ? 3 : 0;

            // Padding adjusted, if ToolStrip is inside
            bool paddingLeftOnTree = _options.ShowToolBar && _options.ToolBarLocation == BrowseNodesToolBarLocation.LeftOnTree;
            bool paddingRightOnList = _options.ShowToolBar && _options.ToolBarLocation == BrowseNodesToolBarLocation.RightOnList;
            int middlePanelBufferLeft = paddingLeftOnTree ? 3 : _interiorPadding.Left;
            int middlePanelBufferRight = paddingRightOnList ? 3 : _interiorPadding.Right;

            if (showColumn1)
            {
                // The tree's right padding is dropped when a splitter follows, since the splitter
                // already separates the columns.
                this.treePanel.Padding = new Padding(
                    middlePanelBufferLeft,
                    verticalPadding1,
                    showTreeToListSplitter ? 0 : middlePanelBufferRight,
                    verticalPadding2);
            }
            if (showColumn2)
            {
                // The list's left and right padding are dropped on each side where a splitter
                // borders it.
                this.listPanel.Padding = new Padding(
                    showTreeToListSplitter ? 0 : middlePanelBufferLeft,
                    verticalPadding1,
                    showListToSelectedSplitter ? 0 : middlePanelBufferRight,
                    verticalPadding2);
            }
            if (showColumn3)
            {
                // The selected panel keeps the outer left buffer when any splitter is visible, and
                // otherwise uses a 3-pixel gap.
                this.selectedRightPanel.Padding = new Padding(showTreeToListSplitter | showListToSelectedSplitter ?
                    middlePanelBufferLeft : 3,
                    verticalPadding1,
                    middlePanelBufferRight,
                    verticalPadding2);
            }

            // Gives each visible column an equal percentage share, using integer division: 3
            // columns give 33 and 2 give 50. Zero columns gives 0 rather than dividing by zero.
            int averageWidth = columns == 0 ? 0 : 100 / columns;

            // Sums the horizontal space not available to column content: paddings, splitter widths
            // and the selected buttons panel. It reads the `Padding` values assigned just above,
            // so it must stay after them.
            _middlePanelReservedWidth =
                (showColumn1 ? (this.treePanel.Padding.Left + this.treePanel.Padding.Right) : 0) +
                    (showTreeToListSplitter ? this.treePanelSplitter.Width : 0) +
                    (showColumn2 ? (this.listPanel.Padding.Left + this.listPanel.Padding.Right) : 0) +
                    (showListToSelectedSplitter ? this.listSplitter.Width : 0) +
                    (showColumn3 ? this.selectedButtonsPanel.Width + (this.selectedRightPanel.Padding.Left +
                    this.selectedRightPanel.Padding.Right) : 0);

            // A hidden tree is shrunk to zero size rather than hidden; the tree panel itself stays
            // visible in every case.
            if (!showColumn1)
            {
                this.treePanel.Width = 0;
                this.treePanel.Height = 0;
            }
            this.treePanel.Visible = true;
            // A filling column needs no stored width because docking gives it the remainder. The
            // others get a width from `CalculateColumnSize`, based on the average share and the
            // configured width.
            if (showColumn1 && this.treePanel.Dock != DockStyle.Fill)
            {
                _treePanelWidth = CalculateColumnSize(averageWidth, _options.TreeBoxWidth);
            }
            else
            {
                _treePanelWidth = 0;
            }

            this.listPanel.Visible = showColumn2;
            if (showColumn2 && this.listPanel.Dock != DockStyle.Fill)
            {
                _listPanelWidth = CalculateColumnSize(averageWidth, _options.ListBoxWidth);
            }
            else
            {
                _listPanelWidth = 0;
            }

            this.selectedRightPanel.Visible = showColumn3;
            if (showColumn3 && this.selectedRightPanel.Dock != DockStyle.Fill)
            {
                _selectedPanelWidth = CalculateColumnSize(averageWidth, _options.SelectedBoxWidth);
            }
            else
            {
                _selectedPanelWidth = 0;
            }

            // Called only after paddings, docking and all three width fields are set, because it
            // receives the visibility flags and runs after those fields exist.
            SetSizeMiddleSubPanels(showColumn1, showColumn2, showTreeToListSplitter, showListToSelectedSplitter);

            // The splitter cannot drag the tree below its minimum width. `MinExtra` protects the
            // column that fills on the other side: the selected panel when both splitters show,
            // otherwise the list panel.
            if (showTreeToListSplitter)
            {
                this.treePanelSplitter.MinSize = this.treePanel.MinimumSize.Width;
                this.treePanelSplitter.MinExtra = showListToSelectedSplitter ? this.selectedRightPanel.MinimumSize.Width :
                    this.listPanel.MinimumSize.Width;
            }

            if (showListToSelectedSplitter)
            {
                // Keeps the list at its minimum width on the left and the selected panel at its
                // minimum on the right.
                this.listSplitter.MinSize = this.listPanel.MinimumSize.Width;
                this.listSplitter.MinExtra = this.selectedRightPanel.MinimumSize.Width;
            }
        }

        /// <summary>
        /// Shows the tree's header row only when the tree is shown and it has a label or the
        /// expand/show-level buttons to hold.
        /// </summary>
        private void OptionsChangedSetTreeView(bool showTree)
        {
            // TreeLabel and Expand-and-show-sublevel button
            SetVisibleAndDock(this.treeTopPanel,
                showTree && (_options.ShowTreeLabel || _options.ShowTreeExpandAndShowThisLevelButtons), DockStyle.Top);
            this.treeLabel.Visible = showTree && _options.ShowTreeLabel;
            this.expandAllSublevelsButton.Visible = _options.ShowTreeExpandAndShowThisLevelButtons;
            this.showThisLevelButton.Visible = _options.ShowTreeExpandAndShowThisLevelButtons;

            // TreeBox
            if (!showTree)
            {
                // A hidden tree view is undocked and collapsed to zero size instead of having its
                // visibility changed.
                this.nodesTreeView.Dock = DockStyle.None;
                this.nodesTreeView.Width = 0;
                this.nodesTreeView.Height = 0;
            }
            else
            {
                this.nodesTreeView.Dock = DockStyle.Fill;
            }
            // Clearing the `ImageList` removes node images from the tree entirely.
            this.nodesTreeView.ImageList = _options.ShowImagesInNodesTree ? this.treeImageList : null;

            // Fix the indent so that even in the biggest .NET framework panel the expand/collapse button can be seen
            if (this.nodesTreeView.Indent > 19)
            {
                // Indents above 19 keep 19 plus a third of the excess, rounded up. Example: an
                // indent of 28 gives (28 - 19 + 2) / 3 = 3, so the new indent is 22.
                int newIndent = (this.nodesTreeView.Indent - 19 + 2) / 3;
                this.nodesTreeView.Indent = 19 + newIndent;
            }
        }

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [System.Security.SecuritySafeCritical]
        private void OptionsChangedSetBranchesFilterPanel(bool showBranchesFilter, bool showTree)
        {
            // The resize splitter exists only when variable height is allowed and both the tree
            // and the filter are shown. The result is kept in a field for use elsewhere.
            _brancheFilterSplitterVisible = _options.BranchesFilterVariableHeightAllowed && showTree && showBranchesFilter;
            this.branchesFilterPanel.Visible = showBranchesFilter;
            this.branchesFilterLabel.Visible = showBranchesFilter;
            this.brancheFilterSplitter.Visible = _brancheFilterSplitterVisible;
            // `MinExtra` keeps the tree, on the other side of the splitter, at least
            // `TreeBoxMinimumHeight` tall.
            this.brancheFilterSplitter.MinExtra = _options.TreeBoxMinimumHeight;

            this.brancheFilterSplitter.BackColor = _options.SplitterBackColor;

            if (_options.BranchesFilterGridHeight >= 0)
            {
                // Resizes the panel by the difference so the property grid ends up at the
                // configured height. Example: a grid of 120 with an option of 150 grows the panel
                // by 30. A negative option leaves the height as it is.
                this.branchesFilterPanel.Height += _options.BranchesFilterGridHeight
                    - this.branchesFilterPropertyGrid.Height;
            }
            this.branchesFilterPropertyGrid.ToolbarVisible = _options.ShowBranchesFilterToolBar;
            this.branchesFilterPropertyGrid.Visible = showBranchesFilter;
            this.branchesFilterPropertyGrid.HelpVisible = _options.ShowBranchesFilterDescription;
            this.branchesFilterPropertyGrid.PropertySort = _options.BranchesFilterPropertySort;
            if (_options.ShowBranchesFilterDescription)
            {
                SetPropertyGridDescriptionHeight(this.branchesFilterPropertyGrid, _options.BranchesFilterDescriptionHeight);
            }

            // A hidden filter is also docked at the bottom. The 3-pixel padding always faces the
            // tree: on top when the filter is at the bottom, and underneath when it is at the top.
            if (!showBranchesFilter || (_options.BranchesFilterLocation == BrowseNodesFilterLocation.Bottom))
            {
                this.branchesFilterPanel.Dock = DockStyle.Bottom;
                this.branchesFilterPanel.Padding = new Padding(0, 3, 0, 0);
                this.brancheFilterSplitter.Dock = DockStyle.Bottom;
            }
            else
            {
                this.branchesFilterPanel.Dock = DockStyle.Top;
                this.branchesFilterPanel.Padding = new Padding(0, 0, 0, 3);
                this.brancheFilterSplitter.Dock = DockStyle.Top;
            }
            // The minimum is the panel's overhead over the grid plus the grid minimum, so dragging
            // cannot shrink the grid below its option. It reads the panel height after the resize
            // above.
            this.brancheFilterSplitter.MinSize = this.branchesFilterPanel.Height - this.branchesFilterPropertyGrid.Height
                + _options.BranchesFilterGridMinimumHeight;
        }

        /// <summary>
        /// Shows the list's header row only when the list is shown and there is a label or the view
        /// button to hold.
        /// </summary>
        private void OptionsChangedSetListView(bool showList)
        {
            // ListLabel and ListView button
            SetVisibleAndDock(this.listTopPanel, showList && (_options.ShowListLabel || _options.ShowListViewButton),
                DockStyle.Top);
            this.listLabel.Visible = showList && _options.ShowListLabel;

            // ListBox
            this.nodesListView.HeaderStyle = _options.ListHeaderStyle;
            // Both image lists are cleared together, so the option switches images off in every
            // list view mode.
            this.nodesListView.SmallImageList = _options.ShowImagesInNodesList ? this.listSmallImageList : null;
            this.nodesListView.LargeImageList = _options.ShowImagesInNodesList ? this.listLargeImageList : null;

            this.nodesListView.Visible = showList;
        }

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [System.Security.SecuritySafeCritical]
        private void OptionsChangedSetLeavesFilterPanel(bool showLeavesFilter, bool showList)
        {
            // Mirrors the branch filter: the leaf filter splitter needs variable height allowed,
            // the list shown and the filter shown.
            _leafFilterSplitterVisible = _options.LeavesFilterVariableHeightAllowed && showList && showLeavesFilter;
            this.leavesFilterPanel.Visible = showLeavesFilter;
            this.leavesFilterLabel.Visible = showLeavesFilter;
            this.leafFilterSplitter.Visible = _leafFilterSplitterVisible;
            // Keeps the list view, across the splitter, at least `ListBoxMinimumHeight` tall.
            this.leafFilterSplitter.MinExtra = _options.ListBoxMinimumHeight;

            this.leafFilterSplitter.BackColor = _options.SplitterBackColor;

            if (_options.LeavesFilterGridHeight >= 0)
            {
                // Grows or shrinks the panel so the leaf filter grid reaches the configured
                // height. A negative option keeps the current height.
                this.leavesFilterPanel.Height += _options.LeavesFilterGridHeight
                    - this.leavesFilterPropertyGrid.Height;
            }
            this.leavesFilterPropertyGrid.ToolbarVisible = _options.ShowLeavesFilterToolBar;
            this.leavesFilterPropertyGrid.Visible = showLeavesFilter;
            this.leavesFilterPropertyGrid.HelpVisible = _options.ShowLeavesFilterDescription;
            this.leavesFilterPropertyGrid.PropertySort = _options.LeavesFilterPropertySort;
            if (_options.ShowLeavesFilterDescription)
            {
                SetPropertyGridDescriptionHeight(this.leavesFilterPropertyGrid, _options.LeavesFilterDescriptionHeight);
            }

            // Same docking and padding rules as the branch filter, with the 3-pixel gap facing the
            // list.
            if (!showLeavesFilter || (_options.LeavesFilterLocation == BrowseNodesFilterLocation.Bottom))
            {
                this.leavesFilterPanel.Dock = DockStyle.Bottom;
                this.leavesFilterPanel.Padding = new Padding(0, 3, 0, 0);
                this.leafFilterSplitter.Dock = DockStyle.Bottom;
            }
            else
            {
                this.leavesFilterPanel.Dock = DockStyle.Top;
                this.leavesFilterPanel.Padding = new Padding(0, 0, 0, 3);
                this.leafFilterSplitter.Dock = DockStyle.Top;
            }
            // Derived from the panel height after the resize above: panel overhead plus the grid
            // minimum height.
            this.leafFilterSplitter.MinSize = this.leavesFilterPanel.Height - this.leavesFilterPropertyGrid.Height
                + _options.LeavesFilterGridMinimumHeight;
        }

        /// <summary>
        /// Returns the largest `TabIndex` among the given controls so callers can number new
        /// controls after it. Null or empty input gives 0. Example: children at 0, 4 and 2 return
        /// 4, and the caller's first `++` assigns 5.
        /// </summary>
        private static int GetMaxTabIndex([JetBrains.Annotations.CanBeNull] IEnumerable<Control> controls)
        {
            if (controls == null)
                return 0;

            // Because the controls being renumbered are themselves children, their old values
            // count toward the maximum. Each run therefore yields larger numbers while keeping the
            // same relative order.
            int maxTabIndex = 0;
            foreach (var control in controls)
            {
                if (control.TabIndex > maxTabIndex)
                    maxTabIndex = control.TabIndex;
            }
            return maxTabIndex;
        }

        /// <summary>
        /// Renumbers tab order one container at a time, from the outer control down through each
        /// nested panel. The toolbar gets its slot wherever its location matches.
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
            // Numbering in each container starts after that container's current highest index, so
            // the assigned order wins over any earlier values.
            var controls = this.Controls.Cast<Control>();

            int tabIndex = GetMaxTabIndex(controls);

            // The helper returns 1 when it placed the toolbar, so adding it moves the counter past
            // the toolbar's slot. Example: max 7 with the toolbar on the left puts the toolbar at
            // 8, and `topPanel` gets 9.
            tabIndex += OptionsChangedSetTabOrderToolBar(tabIndex, BrowseNodesToolBarLocation.LeftOnForm);
            tabIndex += OptionsChangedSetTabOrderToolBar(tabIndex, BrowseNodesToolBarLocation.TopOnForm);

            // The top panel's slot sits between the top and right toolbar positions, so a
            // right-side toolbar is reached after it.
            this.topPanel.TabIndex = ++tabIndex;

            tabIndex += OptionsChangedSetTabOrderToolBar(tabIndex, BrowseNodesToolBarLocation.RightOnForm);

            this.middlePanel.TabIndex = ++tabIndex;
            this.selectedBottomPanel.TabIndex = ++tabIndex;
            this.nodePanel.TabIndex = ++tabIndex;
            this.bottomPanel.TabIndex = ++tabIndex;

            // A bottom-placed toolbar comes after the bottom panel and before the status strip.
            tabIndex += OptionsChangedSetTabOrderToolBar(tabIndex, BrowseNodesToolBarLocation.BottomOnForm);

            this.statusStrip1.TabIndex = ++tabIndex;
        }

        private void OptionsChangedSetTabOrder_TopPanel()
        {
            var controls = this.topPanel.Controls.Cast<Control>();

            int tabIndex = GetMaxTabIndex(controls);

            // A toolbar on the left of the form information panel precedes that panel in tab
            // order.
            tabIndex += OptionsChangedSetTabOrderToolBar(tabIndex, BrowseNodesToolBarLocation.LeftOnFormInformationPanel);

            this.formInformationPanel.TabIndex = ++tabIndex;

            // The return value is not needed because the counter is reset for the information
            // panel's own children right after.
            OptionsChangedSetTabOrderToolBar(tabIndex, BrowseNodesToolBarLocation.RightOnFormInformationPanel);

            controls = this.formInformationPanel.Controls.Cast<Control>();

            // Restarts numbering inside `formInformationPanel`, putting the label before the RTF
            // panel.
            tabIndex = GetMaxTabIndex(controls);

            this.formInformationLabel.TabIndex = ++tabIndex;
            this.formInformationRtfPanel.TabIndex = ++tabIndex;
        }

        private void OptionsChangedSetTabOrder_MiddlePanel(bool showTree)
        {
            var controls = this.middlePanel.Controls.Cast<Control>();

            int tabIndex = GetMaxTabIndex(controls);

            // Toolbars placed beside the tree or list are numbered inside the middle panel.
            tabIndex += OptionsChangedSetTabOrderToolBar(tabIndex, BrowseNodesToolBarLocation.LeftOnTree);

            this.middlePanel.TabIndex = ++tabIndex;

            tabIndex += OptionsChangedSetTabOrderToolBar(tabIndex, BrowseNodesToolBarLocation.RightOnList);

            // Tree, list, then the selected buttons, matching left-to-right column order.
            this.treePanel.TabIndex = ++tabIndex;

            this.listPanel.TabIndex = ++tabIndex;

            this.selectedButtonsPanel.TabIndex = ++tabIndex;

            // The selected list is numbered here only when it sits on the right. When it is below,
            // `OptionsChangedSetTabOrder_SelectedBottomPanel` numbers it instead.
            if (_options.SelectedListBoxOnRight)
                this.selectedNodesPanel.TabIndex = ++tabIndex;

            // Tree Panel
            controls = this.treePanel.Controls.Cast<Control>();

            tabIndex = GetMaxTabIndex(controls);

            // The branch filter's position in tab order follows its docking, before or after the
            // tree view and its header.
            if (_options.BranchesFilterLocation == BrowseNodesFilterLocation.Top)
                this.branchesFilterPanel.TabIndex = ++tabIndex;

            this.nodesTreeView.TabIndex = ++tabIndex;

            this.treeTopPanel.TabIndex = ++tabIndex;

            if (_options.BranchesFilterLocation == BrowseNodesFilterLocation.Bottom)
                this.branchesFilterPanel.TabIndex = ++tabIndex;

            // With the tree hidden it is zero-sized, so it is dropped from keyboard tabbing.
            this.nodesTreeView.TabStop = showTree;

            // BranchesFilterPanel
            controls = this.branchesFilterPanel.Controls.Cast<Control>();

            // Inside the filter panel the grid comes before its header row.
            tabIndex = GetMaxTabIndex(controls);

            this.branchesFilterPropertyGrid.TabIndex = ++tabIndex;
            this.branchFilterTopPanel.TabIndex = ++tabIndex;

            // BranchesFilterPanel top panel
            controls = this.branchFilterTopPanel.Controls.Cast<Control>();

            tabIndex = GetMaxTabIndex(controls);

            // Header row order: label, then Apply, Cancel and Default.
            this.branchesFilterLabel.TabIndex = ++tabIndex;
            this.branchFilterApplyButton.TabIndex = ++tabIndex;
            this.branchFilterCancelButton.TabIndex = ++tabIndex;
            this.branchFilterDefaultButton.TabIndex = ++tabIndex;

            // List Panel
            controls = this.listPanel.Controls.Cast<Control>();

            tabIndex = GetMaxTabIndex(controls);

            // The leaf filter follows the same before-or-after rule around the list view as the
            // branch filter does around the tree.
            if (_options.LeavesFilterLocation == BrowseNodesFilterLocation.Top)
                this.leavesFilterPanel.TabIndex = ++tabIndex;

            this.nodesListView.TabIndex = ++tabIndex;

            this.listTopPanel.TabIndex = ++tabIndex;

            if (_options.LeavesFilterLocation == BrowseNodesFilterLocation.Bottom)
                this.leavesFilterPanel.TabIndex = ++tabIndex;

            // LeavesFilterPanel
            controls = this.leavesFilterPanel.Controls.Cast<Control>();

            tabIndex = GetMaxTabIndex(controls);

            this.leavesFilterPropertyGrid.TabIndex = ++tabIndex;
            this.leafFilterTopPanel.TabIndex = ++tabIndex;

            // LeavesFilterPanel top panel
            controls = this.leafFilterTopPanel.Controls.Cast<Control>();

            tabIndex = GetMaxTabIndex(controls);

            this.leavesFilterLabel.TabIndex = ++tabIndex;
            this.leafFilterApplyButton.TabIndex = ++tabIndex;
            this.leafFilterCancelButton.TabIndex = ++tabIndex;
            this.leafFilterDefaultButton.TabIndex = ++tabIndex;

            // The "select branch" button panel
            controls = this.panel1.Controls.Cast<Control>();

            tabIndex = GetMaxTabIndex(controls);

            // Add, add subtree, then remove, matching the button order in the column.
            this.addButton.TabIndex = ++tabIndex;
            this.addSubtreeButton.TabIndex = ++tabIndex;
            this.removeButton.TabIndex = ++tabIndex;

            // Selected list        
            var control = selectedNodesPanel.Controls;

            controls = control.Cast<Control>();

            // The selected list view comes before its header row.
            tabIndex = GetMaxTabIndex(controls);

            this.selectedNodesListView.TabIndex = ++tabIndex;
            this.selectedTopPanel.TabIndex = ++tabIndex;
        }

        private void OptionsChangedSetTabOrder_SelectedBottomPanel()
        {
            // When the selected list is below the columns, its header button panel and list panel
            // are numbered in the bottom panel. The second button set is renumbered regardless of
            // where the list sits.
            if (!_options.SelectedListBoxOnRight)
            {
                var controls = this.selectedBottomPanel.Controls;

                int tabIndex = GetMaxTabIndex(controls.Cast<Control>());

                this.selectedButtonsTopPanel.TabIndex = ++tabIndex;
                this.selectedNodesPanel.TabIndex = ++tabIndex;
            }

            var controls2 = this.selectedBottons2Panel.Controls;

            int tabIndex2 = GetMaxTabIndex(controls2.Cast<Control>());

            this.add2Button.TabIndex = ++tabIndex2;
            this.addSubtree2Button.TabIndex = ++tabIndex2;
            this.remove2Button.TabIndex = ++tabIndex2;
        }

        private void OptionsChangedSetTabOrder_NodePanel()
        {
            // Node info/identification panel
            var controls = this.nodePanel.Controls;

            int tabIndex = GetMaxTabIndex(controls.Cast<Control>());

            // A toolbar left of the node information panel precedes it, and one on the right
            // follows it.
            tabIndex += OptionsChangedSetTabOrderToolBar(tabIndex, BrowseNodesToolBarLocation.LeftOnNodeInformationPanel);

            this.nodeInformationPanel.TabIndex = ++tabIndex;
            this.nodeIdentificationPanel.TabIndex = ++tabIndex;

            OptionsChangedSetTabOrderToolBar(tabIndex, BrowseNodesToolBarLocation.RightOnNodeInformationPanel);

            // Node info panel
            controls = this.nodeInformationPanel.Controls;

            tabIndex = GetMaxTabIndex(controls.Cast<Control>());

            this.nodeInformationLabel.TabIndex = ++tabIndex;
            this.nodeInformationRtfPanel.TabIndex = ++tabIndex;

            // NodeID panel
            controls = this.nodeInformationPanel.Controls;

            tabIndex = GetMaxTabIndex(controls.Cast<Control>());

            this.nodeIdentificationLabel.TabIndex = ++tabIndex;
            this.nodeIdentificationTextBox.TabIndex = ++tabIndex;
        }

        private void OptionsChangedSetTabOrder_BottomPanel()
        {
            // Bottom panel
            var controls = this.bottomPanel.Controls;

            // Bottom panel: optional left toolbar, then the exception panel, then the buttons
            // panel.
            int tabIndex = GetMaxTabIndex(controls.Cast<Control>());

            tabIndex += OptionsChangedSetTabOrderToolBar(tabIndex, BrowseNodesToolBarLocation.LeftOnErrorPanel);

            this.exceptionPanel.TabIndex = ++tabIndex;
            this.buttonsPanel.TabIndex = ++tabIndex;

            controls = this.buttonsPanel.Controls;

            tabIndex = GetMaxTabIndex(controls.Cast<Control>());

            // A toolbar at the top of the button panel comes before the OK/Cancel row.
            tabIndex += OptionsChangedSetTabOrderToolBar(tabIndex, BrowseNodesToolBarLocation.TopOnButtonPanel);

            this.buttonsBottomPanel.TabIndex = ++tabIndex;

            controls = this.buttonsBottomPanel.Controls;

            tabIndex = GetMaxTabIndex(controls.Cast<Control>());

            // OK comes before Cancel.
            this.okButton.TabIndex = ++tabIndex;
            this.cancelButton.TabIndex = ++tabIndex;
        }

        /// <summary>
        /// Gives `toolStrip1` the next index only when the configured location equals `location`.
        /// It returns the number of indexes used (1 or 0) for the caller to add. `ShowToolBar` is
        /// not checked here.
        /// </summary>
        private int OptionsChangedSetTabOrderToolBar(int tabIndex, BrowseNodesToolBarLocation location)
        {
            if (_options.ToolBarLocation == location)
            {
                this.toolStrip1.TabIndex = ++tabIndex;
                return 1;
            }
            return 0;
        }

        private void OptionsChangedSetSelectedListView(bool showSelectedListOnRight, bool showSelectedListOnBelow,
            bool isTop, bool isBottom, bool isBellowToolBar, bool isAboveStatusBar)
        {
            // Image lists are controlled by the same `ShowImagesInNodesList` option as the main
            // list.
            this.selectedNodesListView.HeaderStyle = _options.SelectedHeaderStyle;
            this.selectedNodesListView.SmallImageList = _options.ShowImagesInNodesList ? this.selectedSmallImageList : null;
            this.selectedNodesListView.LargeImageList = _options.ShowImagesInNodesList ? this.selectedLargeImageList : null;

            this.selectedNodesLabel.Visible = _options.ShowSelectedNodesListLabel;
            // The selected list's header row shows when it has a label or a view button to hold.
            this.selectedTopPanel.Visible = _options.ShowSelectedNodesListLabel || _options.ShowSelectedNodesListViewButton;

            this.selectedNodesPanel.Visible = showSelectedListOnRight || showSelectedListOnBelow;
            this.addSubtreeButton.Visible = _options.ShowAddSubtreeButton;
            this.addSubtree2Button.Visible = _options.ShowAddSubtreeButton;

            this.AllowedSelectedKinds = _options.AllowedSelectableKinds;

            // `AddSubtreeIconIndex0Or1` chooses between icon sets: 0 picks the arrow icons, and
            // any other value picks the plain subtree icons. The second button uses the "below"
            // variant of the chosen set.
            this.addSubtreeButton.ImageKey = (_options.AddSubtreeIconIndex0Or1 == 0) ? AddSubtreeIcons.AddSubtreeArrow.ToString() :
                AddSubtreeIcons.AddSubtree.ToString();
            this.addSubtree2Button.ImageKey = (_options.AddSubtreeIconIndex0Or1 == 0) ? AddSubtreeIcons.AddSubtreeArrowBelow.ToString() :
                AddSubtreeIcons.AddSubtreeBelow.ToString();

            // The bottom resize splitter shows only when variable height is allowed, the list is
            // below, and the control is neither at the top nor directly under the toolbar.
            _selectedBottomSplitterVisible = _options.SelectedListVariableHeightAllowed && showSelectedListOnBelow != false
                && !isTop && !isBellowToolBar;
            SetVisibleAndDock(this.selectedBottomSplitter, _selectedBottomSplitterVisible, DockStyle.Bottom);
            this.selectedBottomSplitter.BackColor = _options.SplitterBackColor;

            SetVisibleAndDock(this.selectedBottomPanel, showSelectedListOnBelow, DockStyle.Bottom);

            if (showSelectedListOnBelow)
            {
                // Moves the selected nodes panel into the bottom panel when it is not already
                // there. Adding it only when needed avoids re-adding a control that already has
                // that parent.
                if (this.selectedNodesPanel.Parent != this.selectedBottomPanel)
                    this.selectedBottomPanel.Controls.Add(this.selectedNodesPanel);

                // In WinForms the front-most control is docked last, so it takes the space left by
                // its docked siblings in the bottom panel.
                this.selectedNodesPanel.BringToFront();
                // Left and right use a 3-pixel gap when the toolbar is on that side of the form.
                // The top is 0 when the splitter separates, the interior padding at the outer
                // edge, or otherwise 3. The bottom follows the same rule as the column paddings.
                this.selectedNodesPanel.Padding = new Padding(_options.ShowToolBar && (_options.ToolBarLocation ==
                    BrowseNodesToolBarLocation.LeftOnForm) ? 3 : _interiorPadding.Left, _selectedBottomSplitterVisible ? 0 :
                    (isTop ? _interiorPadding.Top : 3), _options.ShowToolBar && (_options.ToolBarLocation ==
                    BrowseNodesToolBarLocation.RightOnForm) ? 3 : _interiorPadding.Right, isBottom ? _interiorPadding.Bottom :
                    (isAboveStatusBar ? 3 : 0));

                // Sizes the panel so the list view gets exactly `SelectedListBoxMinimumHeight`.
                // Example: panel 200, list 150, option 100 gives 150. This height also becomes the
                // panel minimum and the splitter minimum and position, so the panel starts at its
                // smallest allowed height.
                int selectedBottomPanelHeight = this.selectedBottomPanel.Height + _options.SelectedListBoxMinimumHeight
                    - this.selectedNodesListView.Height;
                this.selectedBottomPanel.Height = selectedBottomPanelHeight;
                this.selectedBottomPanel.MinimumSize = new System.Drawing.Size(this.selectedBottomPanel.MinimumSize.Width,
                    selectedBottomPanelHeight);
                this.selectedBottomSplitter.MinSize = selectedBottomPanelHeight;
                this.selectedBottomSplitter.SplitPosition = selectedBottomPanelHeight;
            }

            // The "stop add subtree" menu image matches where the selected list sits.
            this.stopAddSubtreeToolStripMenuItem.Image = this.image16List.Images[showSelectedListOnRight ? "StopAddSubtree"
                : "StopAddSubtreeBellow"];

            this.stopSetSelectedToolStripMenuItem.Image = this.image16List.Images["StopOperation"];
        }

        /// <summary>
        /// Checks the allowed views in the order Tile, SmallIcon, List, LargeIcon, Details.
        /// `firstEnabledView` ends up as the last allowed one in that order, and each allowed view
        /// is compared with the current view. If the current view is not allowed, it is replaced.
        /// Example: Tile and List allowed with the view on Details gives a count of 2 and a switch
        /// to List. A hidden list gives a count of 0, leaves the view unchanged and hides the
        /// switch button.
        /// </summary>
        private void OptionsChangedSetListViewView(bool showList)
        {
            int enabledViewCount = 0;
            View firstEnabledView = View.Details;
            bool currentViewMatch = false;

            if (showList)
            {
                if (_options.ListAllowViewTile)
                {
                    enabledViewCount++;
                    firstEnabledView = View.Tile;
                }
                if (enabledViewCount > 0 && firstEnabledView == this.nodesListView.View)
                    currentViewMatch = true;

                if (_options.ListAllowViewSmallIcon)
                {
                    enabledViewCount++;
                    firstEnabledView = View.SmallIcon;
                }
                if (enabledViewCount > 0 && firstEnabledView == this.nodesListView.View)
                    currentViewMatch = true;

                if (_options.ListAllowViewList)
                {
                    enabledViewCount++;
                    firstEnabledView = View.List;
                }
                if (enabledViewCount > 0 && firstEnabledView == this.nodesListView.View)
                    currentViewMatch = true;

                if (_options.ListAllowViewLargeIcon)
                {
                    enabledViewCount++;
                    firstEnabledView = View.LargeIcon;
                }
                if (enabledViewCount > 0 && firstEnabledView == this.nodesListView.View)
                    currentViewMatch = true;

                if (_options.ListAllowViewDetails)
                {
                    enabledViewCount++;
                    firstEnabledView = View.Details;
                }
                if (enabledViewCount > 0 && firstEnabledView == this.nodesListView.View)
                    currentViewMatch = true;
            }
            if ((enabledViewCount > 0) && !currentViewMatch)
            {
                this.nodesListView.View = firstEnabledView;
            }

            // The view switch button appears only when there are at least two views to choose
            // between.
            this.listViewsCheckBox.Visible = (enabledViewCount > 1) && _options.ShowListViewButton;
        }

        /// <summary>
        /// Same selection rule as the main list, applied to the selected list view with its own
        /// options.
        /// </summary>
        private void OptionsChangedSetSelectedListViewView(bool showSelectedList)
        {
            int enabledViewCount = 0;
            View firstEnabledView = View.Details;
            bool currentViewMatch = false;

            if (showSelectedList)
            {
                if (_options.SelectedListAllowViewTile)
                {
                    enabledViewCount++;
                    firstEnabledView = View.Tile;
                }
                if (enabledViewCount > 0 && firstEnabledView == this.selectedNodesListView.View)
                    currentViewMatch = true;

                if (_options.SelectedListAllowViewSmallIcon)
                {
                    enabledViewCount++;
                    firstEnabledView = View.SmallIcon;
                }
                if (enabledViewCount > 0 && firstEnabledView == this.selectedNodesListView.View)
                    currentViewMatch = true;

                if (_options.SelectedListAllowViewList)
                {
                    enabledViewCount++;
                    firstEnabledView = View.List;
                }
                if (enabledViewCount > 0 && firstEnabledView == this.selectedNodesListView.View)
                    currentViewMatch = true;

                if (_options.SelectedListAllowViewLargeIcon)
                {
                    enabledViewCount++;
                    firstEnabledView = View.LargeIcon;
                }
                if (enabledViewCount > 0 && firstEnabledView == this.selectedNodesListView.View)
                    currentViewMatch = true;

                if (_options.SelectedListAllowViewDetails)
                {
                    enabledViewCount++;
                    firstEnabledView = View.Details;
                }
                if (enabledViewCount > 0 && firstEnabledView == this.selectedNodesListView.View)
                    currentViewMatch = true;
            }
            if ((enabledViewCount > 0) && !currentViewMatch)
            {
                this.selectedNodesListView.View = firstEnabledView;
            }

            // Shown only when more than one view is allowed and the option asks for the button.
            this.selectedListViewsCheckBox.Visible = (enabledViewCount > 1) && _options.ShowSelectedNodesListViewButton;
        }

        /// <summary>
        /// The panel is shown only in node identification mode and when it has a label or box to
        /// show. Its visibility is returned to the caller.
        /// </summary>
        private bool OptionsChangedSetNodeIdentificationPanel(bool isTop, bool isBottom, bool isAboveStatusBar)
        {
            bool visible = _mode == BrowseNodesFormMode.NodeIdentification &&
                (_options.ShowNodeIdentificationLabel || _options.ShowNodeIdentificationBox);
            this.nodeIdentificationPanel.Visible = visible;
            // Horizontal padding shrinks to 3 pixels on the side where the toolbar sits, whether
            // beside this panel or on the form. The top is interior padding at the outer edge,
            // otherwise 3.
            this.nodeIdentificationPanel.Padding = new Padding(_options.ShowToolBar && (_options.ToolBarLocation ==
                BrowseNodesToolBarLocation.LeftOnNodeInformationPanel ||
                _options.ToolBarLocation == BrowseNodesToolBarLocation.LeftOnForm) ? 3 : _interiorPadding.Left,
                isTop ? _interiorPadding.Top : 3, _options.ShowToolBar && (_options.ToolBarLocation ==
                BrowseNodesToolBarLocation.RightOnNodeInformationPanel ||
                _options.ToolBarLocation == BrowseNodesToolBarLocation.RightOnForm) ? 3 : _interiorPadding.Right,
                isBottom ? _interiorPadding.Bottom : (isAboveStatusBar ? 3 : 0));
            this.nodeIdentificationLabel.Visible = _options.ShowNodeIdentificationLabel;
            this.nodeIdentificationTextBox.Visible = _options.ShowNodeIdentificationBox;
            return visible;
        }

        /// <summary>
        /// Sizes the button panel to hold both buttons and right-aligns them within
        /// `buttonsBottomPanel`. Example: OK and Cancel at 75 each with padding 10 give a width of
        /// 166. In a 166-wide bottom panel, Cancel sits at x = 81 and OK at 81 - 75 - 3 = 3.
        /// </summary>
        private void OptionsChangedSetButtonsPanel()
        {
            int padding = _options.ShowToolBar && (_options.ToolBarLocation == BrowseNodesToolBarLocation.RightOnForm) ?
                3 : _interiorPadding.Right;
            // Total width: 3-pixel gap, OK, 3-pixel gap, Cancel, then the right padding (3 beside
            // a right-side toolbar, otherwise the interior padding).
            buttonsPanel.Width = 3 + this.okButton.Width + 3 + this.cancelButton.Width + padding;
            cancelButton.Location = new System.Drawing.Point(buttonsBottomPanel.Width - cancelButton.Width - padding,
                cancelButton.Location.Y);
            okButton.Location = new System.Drawing.Point(cancelButton.Location.X - okButton.Width - 3, okButton.Location.Y);
        }
    }
}
