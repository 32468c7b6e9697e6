/*
 * Rebuilds the browse control's layout from the current `_options` whenever they change.
 * `OptionsChanged` defers all work, by setting `_reOptionsChanged`, until the window handle exists
 * and the components are initialized. Once both hold, it derives pane visibility flags from the
 * options. `GetTopAndBottomControl` then ranks the docked areas by codes 1 to 8. The flags and
 * codes are handed to the `OptionsChangedSet*` helpers in a fixed order: status items move between
 * `toolStrip1` and `statusStrip1`, the tool bar is reparented and docked, and its size is settled
 * only after the panels are configured. It ends by fixing focus, copying delay settings into
 * fields, and refreshing the status sizing grip and the pane on/off states.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Forms.Browsing.Parts;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    partial class BrowseNodesControl : IBrowseNodesControl, IBrowseErrorsProducer, IBrowsePresentationHost,
        IServiceScope
    {
        private void OptionsChanged()
        {
            // Before the handle exists, the method only records a pending recalculation in
            // `_reOptionsChanged` and changes no control; the same happens while components are
            // still uninitialized.
            if (!IsHandleCreated)
            {
                _reOptionsChanged = true;
                return;
            }
            if (!_componentsAreInitialized)
            {
                _reOptionsChanged = true;
                return;
            }
            // The pending flag is cleared before the work starts, so a request made during this
            // pass sets it again rather than being lost.
            _reOptionsChanged = false;

            // Set BrowseNodeKinds from Options before calculating any stuff
            OptionsChangedSetKinds();

            // Calculate stuff

            bool showBranches = _options.ShowTreeWithBranches || _options.ShowListWithBranches ||
                (_options.ShowTreeWithLeaves) && (_showTreeNodeKinds & BrowseNodeKinds.Branch) != 0;
            // The expression above groups as A || B || (C && D), because && binds tighter than ||.
            // A tree showing only leaves therefore counts as showing branches only when
            // `_showTreeNodeKinds` includes `Branch`.
            bool showLeaves = _options.ShowTreeWithLeaves || _options.ShowListWithLeaves;
            // A filter panel appears only when its option is on and the matching node side is
            // shown at all.
            bool showBranchesFilter = _options.ShowBranchesFilter && showBranches;
            bool showLeavesFilter = _options.ShowLeavesFilter && showLeaves;
            bool showTree = _options.ShowTreeWithBranches || _options.ShowTreeWithLeaves;
            bool showListView = _options.ShowListWithBranches || _options.ShowListWithLeaves;
            // `SelectedListBoxOnRight` splits the selected-nodes list between these two flags, so
            // at most one of them is true.
            bool showSelectedRight = _options.ShowSelectedNodesList
                && _options.SelectedListBoxOnRight;
            bool showSelectedBelow = _options.ShowSelectedNodesList
                && !_options.SelectedListBoxOnRight;
            bool showNodeInformation = _options.ShowNodeInformationLabel || _options.ShowNodeInformationBox;
            // The three column flags decide which table-layout columns are used. The middle column
            // also hosts the node information pane when `NodeInformationPaneInListPanel` is set;
            // otherwise that pane lives in its own `nodePanel`.
            bool showLeftColumn = showTree || showBranchesFilter;
            bool showMiddleColumn = (showListView || showLeavesFilter) ||
                (showNodeInformation && _options.NodeInformationPaneInListPanel);
            bool showRightColumn = showSelectedRight;
            // `showColumns` stands for the whole `middlePanel` (code 3) when the top and bottom
            // docked areas are ranked.
            bool showColumns = showLeftColumn || showMiddleColumn || showRightColumn;
            bool showErrors = _options.ShowErrorsLabel || _options.ShowErrorsBox;
            bool showActions = _options.ShowActionsPane;
            bool showLegend = _options.ShowLegendPane;

            // Initialize info for positioning
            int topControl;
            int bottomControl;
            int controlBelowToolBar;
            int controlAboveStatusBar;
            // The out values are area codes: 1 toolStrip1, 2 topPanel, 3 middlePanel, 4
            // selectedPanel, 5 nodePanel, 6 buttonsOuterPanel, 7 errors/bottom panel, 8
            // statusStrip1, and 0 for none. Each helper below compares its own code against them
            // to learn whether its area is outermost or sits next to a bar.
            GetTopAndBottomControl(showColumns, showSelectedBelow,
                out topControl, out bottomControl, out controlBelowToolBar, out controlAboveStatusBar);

            // Set stuff
           
            OptionsChangedSetCommonStripControls();
            OptionsChangedSetToolBar(showTree, showNodeInformation, showErrors, showActions, showLegend);
            OptionsChangedSetStatusBar();
            // The last argument tells the actions and legend helper whether any other content area
            // is shown beside those panes.
            OptionsChangedSetActionsAndLegendPanes(showActions, showLegend,
                _options.ShowFormInformationBox || _options.ShowFormInformationLabel ||
                showColumns || showNodeInformation || showErrors);
            OptionsChangedSetFormInformationPanel(topControl == 2, bottomControl == 2);
            // The returned visibility of the node identification panel feeds both the node
            // information panel and the form minimum-size calculation.
            bool nodeIdentificationPanelVisible = OptionsChangedSetNodeIdentificationPanel(topControl == 6,
                bottomControl == 6, controlAboveStatusBar == 6);
            OptionsChangedSetNodeInformationPanel(nodeIdentificationPanelVisible,
                topControl == 5, bottomControl == 5, controlBelowToolBar == 5, controlAboveStatusBar == 5);

            // selected right panel visibility
            selectedRightPanel.Visible = showSelectedRight;
            if (showSelectedRight)
            {
                if (selectedNodesPanel.Parent != selectedRightPanel)
                    selectedRightPanel.Controls.Add(selectedNodesPanel);
                // `BringToFront` puts the panel first in z-order within `selectedRightPanel`.
                selectedNodesPanel.BringToFront();
            }

            OptionsChangedSetTreeView(showTree);
            OptionsChangedSetTableLayout(showLeftColumn, showMiddleColumn, showRightColumn,
                topControl == 3, bottomControl == 3, controlBelowToolBar == 3, controlAboveStatusBar == 3);
            OptionsChangedSetBranchesFilterPanel(showBranchesFilter, showTree);
            OptionsChangedSetListView(showListView);
            OptionsChangedSetLeavesFilterPanel(showLeavesFilter, showListView);
            OptionsChangedSetSelectedListView(showSelectedRight, showSelectedBelow,
                topControl == 4, bottomControl == 4, controlBelowToolBar == 4, controlAboveStatusBar == 4);

            // List view "view" settings are applied after the list views themselves were
            // configured above.
            OptionsChangedSetListViewView(showListView);
            OptionsChangedSetSelectedListViewView(showSelectedRight || showSelectedBelow);

            // When linking is enabled and the control is hosted in a form, pressing Escape on that
            // form triggers `cancelButton`.
            if (LinkCancelButtonToForm)
            {
                if (ParentForm != null) ParentForm.CancelButton = cancelButton;
            }

            OptionsChangedSetButtonsPanel();
            OptionsChangedSetErrorBox(showErrors, topControl == 7, bottomControl == 7, controlBelowToolBar == 7, controlAboveStatusBar == 7);
            // This runs after `OptionsChangedSetToolBar` has set `toolStrip1`'s parent and dock,
            // and after the panels are configured. It reads that parent and dock to fix the bar's
            // length and raise the parent panel's minimum sizes.
            OptionsChangedSetToolBarSize();
            OptionsChangedSetFormMinSize(showLeftColumn, showMiddleColumn, showRightColumn,
                showTree, showListView, showBranchesFilter, showLeavesFilter, showSelectedRight,
                showSelectedBelow, nodeIdentificationPanelVisible, showActions);

            // focus

            if (showTree)
                nodesTreeView.Select();
            else if (showListView)
                nodesListView.Select();
            else
                selectedNodesListView.Select();

            // internals

            _delayForDisplayingWorkingText = _options.DelayForDisplayingWorkingText;
            // The working-text and clear-information delays are copied into fields here, so later
            // operations read the option values in force at this pass.
            _delayForDisplayingWorkingTextAfterSetCurrentPath = _options.DelayForDisplayingWorkingTextAfterSetCurrentPath;
            _delayClearNodeInformation = _options.DelayForClearNodeInformation;

            OptionsChangedSetResetFormOptions();
            OptionsChangedSetTabOrder(showTree);
            OptionsChangedSetHintOptions();

            // The grip is refreshed again, although `OptionsChangedSetStatusBar` already did so.
            // Its automatic choice depends on where `statusStrip1` ends up relative to the form,
            // and the steps in between can change that.
            RefreshStatusSizingGrip();
            // Applies any preset on/off states for the panes once their menu items have their
            // final visibility.
            RefreshTurnPanesOnOff();
        }

        /// <summary>
        /// A null `Turn...OnOff` option means no preset: nothing is changed for that pane. The tree
        /// preset only sets the menu item's check mark. The other presets call the matching
        /// `Turn...PaneOnOff` method, and only when the menu item is `Available`, which
        /// `OptionsChangedSetToolBar` ties to the option being non-null and the pane being shown.
        /// </summary>
        private void RefreshTurnPanesOnOff()
        {
            if (_options.TurnTreePaneOnOff != null)
                turnTreePaneOnOffToolStripMenuItem.Checked = _options.TurnTreePaneOnOff.Value;
            if (turnNodeInformationPaneOnOffToolStripMenuItem.Available)
                if (_options.TurnNodeInformationPaneOnOff != null)
                    TurnNodeInformationPaneOnOff(_options.TurnNodeInformationPaneOnOff.Value);
            if (turnErrorsPaneOnOffToolStripMenuItem.Available)
                if (_options.TurnErrorsPaneOnOff != null)
                    TurnErrorsPaneOnOff(_options.TurnErrorsPaneOnOff.Value);
            if (turnActionsPaneOnOffToolStripMenuItem.Available)
                if (_options.TurnActionsPaneOnOff != null)
                    TurnActionsPaneOnOff(_options.TurnActionsPaneOnOff.Value);
            if (turnLegendPaneOnOffToolStripMenuItem.Available)
                if (_options.TurnLegendPaneOnOff != null)
                    TurnLegendPaneOnOff(_options.TurnLegendPaneOnOff.Value);
        }

        /// <summary>
        /// Four priority chains each pick the first matching area. `topControl` scans top to
        /// bottom. `controlBelowToolBar` repeats that scan past the tool bar, only when the tool
        /// bar is the top area. `bottomControl` scans bottom to top, starting from the status bar.
        /// `controlAboveStatusBar` repeats that only when the status bar is the bottom area.
        /// Example: tool bar on top, no form information, columns shown, node information inside
        /// the list panel, no identification, no errors, status bar on. That gives top 1, below
        /// tool bar 3, bottom 8, above status bar 3.
        /// </summary>
        private void GetTopAndBottomControl(bool showColumns, bool showSelectedBelow, out int topControl,
            out int bottomControl, out int controlBelowToolBar, out int controlAboveStatusBar)
        {
            topControl = 0;
            // Only `TopOnForm` makes the tool bar the top area; any other location lets the next
            // area take code 1's place.
            if (_options?.ShowToolBar == true && _options.ToolBarLocation == BrowseNodesToolBarLocation.TopOnForm)
                topControl = 1; // toolStrip1
            else if (_options.ShowFormInformationBox || _options.ShowFormInformationLabel)
                topControl = 2; // topPanel
            else if (showColumns)
                topControl = 3; // middlePanel
            else if (showSelectedBelow)
                topControl = 4; // selectedPanel
            else if ((_options.ShowNodeInformationBox || _options.ShowNodeInformationLabel) &&
                    !_options.NodeInformationPaneInListPanel)
                    topControl = 5; // nodePanel
            else if (_options.ShowNodeIdentificationBox || _options.ShowNodeIdentificationLabel)
                topControl = 6; // buttonsOuterPanel
            else if (_options.ShowErrorsBox | _options.ShowErrorsLabel)
                topControl = 7; // bottomPanel
            else if (_options.ShowStatusBar)
                topControl = 8; // statusStrip1

            // It stays 0 unless the tool bar is the top area.
            controlBelowToolBar = 0;
            if (topControl == 1)
                if (_options.ShowFormInformationBox || _options.ShowFormInformationLabel)
                    controlBelowToolBar = 2; // topPanel
                else if (showColumns)
                    controlBelowToolBar = 3; // middlePanel
                else if (showSelectedBelow)
                    controlBelowToolBar = 4; // selectedPanel
                else if ((_options.ShowNodeInformationBox || _options.ShowNodeInformationLabel) &&
                        !_options.NodeInformationPaneInListPanel)
                        controlBelowToolBar = 5; // nodePanel
                else if (_options.ShowNodeIdentificationBox || _options.ShowNodeIdentificationLabel)
                    controlBelowToolBar = 6; // buttonsOuterPanel
                else if (_options.ShowErrorsBox | _options.ShowErrorsLabel)
                    controlBelowToolBar = 7; // errorListGroupBox
                else if (_options.ShowStatusBar)
                    controlBelowToolBar = 8; // statusStrip1

            // The status bar outranks a bottom-docked tool bar, so `bottomControl` is 1 only when
            // the status bar is hidden.
            bottomControl = 0;
            if (_options.ShowStatusBar)
                bottomControl = 8; // statusStrip1
            else if (_options?.ShowToolBar == true && _options.ToolBarLocation == BrowseNodesToolBarLocation.BottomOnForm)
                bottomControl = 1; // toolStrip1
            else if (_options.ShowErrorsBox | _options.ShowErrorsLabel)
                bottomControl = 7; // errorListGroupBox
            else if (_options.ShowNodeIdentificationBox || _options.ShowNodeIdentificationLabel)
                bottomControl = 6; // buttonsOuterPanel
            else if ((_options.ShowNodeInformationBox || _options.ShowNodeInformationLabel) &&
                    !_options.NodeInformationPaneInListPanel)
                        bottomControl = 5; // nodePanel
            else if (showSelectedBelow)
                bottomControl = 4; // selectedPanel
            else if (showColumns)
                bottomControl = 3; // middlePanel
            else if (_options.ShowFormInformationBox || _options.ShowFormInformationLabel)
                bottomControl = 2; // topPanel

            // It stays 0 unless the status bar is the bottom area.
            controlAboveStatusBar = 0;
            if (bottomControl == 8) // statusStrip1
                if (_options?.ShowToolBar == true && _options.ToolBarLocation == BrowseNodesToolBarLocation.BottomOnForm)
                    controlAboveStatusBar = 1; // toolStrip1
                else if (_options.ShowErrorsBox | _options.ShowErrorsLabel)
                    controlAboveStatusBar = 7; // errorListGroupBox
                else if (_options.ShowNodeIdentificationBox || _options.ShowNodeIdentificationLabel)
                    controlAboveStatusBar = 6; // buttonsOuterPanel
                else if ((_options.ShowNodeInformationBox || _options.ShowNodeInformationLabel) &&
                        !_options.NodeInformationPaneInListPanel)
                        controlAboveStatusBar = 5; // nodePanel
                else if (showSelectedBelow)
                    controlAboveStatusBar = 4; // selectedPanel
                else if (showColumns)
                    controlAboveStatusBar = 3; // middlePanel
                else if (_options.ShowFormInformationBox || _options.ShowFormInformationLabel)
                    controlAboveStatusBar = 2; // topPanel
        }

        /// <summary>
        /// Returns true only when a list is shown, view items are requested in the tool bar, and at
        /// least one list view style is allowed. Any false step returns false. The layout drop-down
        /// uses this as one reason to appear.
        /// </summary>
        private bool AnyListViewViewsItem()
        {
            if (_options.ShowListWithBranches || _options.ShowListWithLeaves)
            {
                if (_options.ShowListViewViewMenuItemsInToolBar)
                {
                    return _options.ListAllowViewDetails
                        || _options.ListAllowViewLargeIcon
                        || _options.ListAllowViewList
                        || _options.ListAllowViewSmallIcon
                        || _options.ListAllowViewTile;
                }
            }
            return false;
        }

        /// <summary>
        /// Moves the four status items into one strip: busy light, idle light, stop button and
        /// status text, always in that order. With `PlaceRightStatusControlsInToolBar` they go into
        /// `toolStrip1` right after `statusPositionToolStripSeparator`, aligned right. Otherwise
        /// they go into `statusStrip1` after `statusPositionToolStripStatusLabel`, aligned left.
        /// </summary>
        private void OptionsChangedSetCommonStripControls()
        {
            if (_options.PlaceRightStatusControlsInToolBar)
            {
                // The busy light acts as the marker for all four items: if it is already in the
                // target strip, nothing is moved. A tool strip item has one owner at a time, so
                // inserting it here takes it out of the other strip.
                if (!toolStrip1.Items.Contains(statusLightBusyToolStripStatusLabel))
                {
                    // Find the position where status toolStripSeparator occurs in toolStrip1
                    int i = toolStrip1.Items.IndexOf(statusPositionToolStripSeparator);
                    // If the anchor item is not in the strip, `IndexOf` returns -1 and the items
                    // stay where they are.
                    if (i >= 0)
                    {
                        // Each increment places the next item directly after the one just
                        // inserted, keeping the fixed order.
                        i++;
                        // Insert the controls after that
                        toolStrip1.Items.Insert(i, statusLightBusyToolStripStatusLabel);
                        statusLightBusyToolStripStatusLabel.Alignment = ToolStripItemAlignment.Right;
                        i++;
                        toolStrip1.Items.Insert(i, statusLightNoBusyToolStripStatusLabel);
                        statusLightNoBusyToolStripStatusLabel.Alignment = ToolStripItemAlignment.Right;
                        i++;
                        toolStrip1.Items.Insert(i, stopOperationToolStripDropDownButton);
                        stopOperationToolStripDropDownButton.Alignment = ToolStripItemAlignment.Right;
                        i++;
                        toolStrip1.Items.Insert(i, statusToolStripStatusLabel);
                        statusToolStripStatusLabel.Alignment = ToolStripItemAlignment.Right;
                    }
                }
            }
            else
            {
                if (!statusStrip1.Items.Contains(statusLightBusyToolStripStatusLabel))
                {
                    // Find the position where the status position label occurs in statusStrip1
                    int i = statusStrip1.Items.IndexOf(statusPositionToolStripStatusLabel);
                    if (i >= 0)
                    {
                        i++;
                        // Insert the controls after that
                        statusStrip1.Items.Insert(i, statusLightBusyToolStripStatusLabel);
                        statusLightBusyToolStripStatusLabel.Alignment = ToolStripItemAlignment.Left;
                        i++;
                        statusStrip1.Items.Insert(i, statusLightNoBusyToolStripStatusLabel);
                        statusLightNoBusyToolStripStatusLabel.Alignment = ToolStripItemAlignment.Left;
                        i++;
                        statusStrip1.Items.Insert(i, stopOperationToolStripDropDownButton);
                        stopOperationToolStripDropDownButton.Alignment = ToolStripItemAlignment.Left;
                        i++;
                        statusStrip1.Items.Insert(i, statusToolStripStatusLabel);
                        statusToolStripStatusLabel.Alignment = ToolStripItemAlignment.Left;
                    }
                }
            }

            // Visibility is set after the move, so it applies wherever the items now live.
            statusLightNoBusyToolStripStatusLabel.Visible = _options.ShowStatusLights;
            statusLightBusyToolStripStatusLabel.Visible = _options.ShowStatusLights;

            statusToolStripStatusLabel.Visible = _options.ShowStatusInformation;

            _delayForDisplayingStatusText = _options.DelayForDisplayingStatusText;
        }

        /// <summary>
        /// Sets tool bar item visibility, creates the search box helpers on first use, and
        /// reparents and docks `toolStrip1` by `ToolBarLocation`. Lengths are left to
        /// `OptionsChangedSetToolBarSize`.
        /// </summary>
        private void OptionsChangedSetToolBar(bool showTreePane, bool showNodeInformationPane,
            bool showErrorsPane, bool showActionsPane, bool showLegendPane)
        {
            // Delimit to toolbar and children buttons
            toolStrip1.MinimumSize = new Size();
            toolStrip1.MaximumSize = new Size();
            // The bar is undocked before it may be moved to another parent below.
            if (toolStrip1.Dock != DockStyle.None)
            {
                if (!toolStrip1.Visible)
                    toolStrip1.Visible = true;
                toolStrip1.Dock = DockStyle.None;
            }
            toolStrip1.Visible = _options.ShowToolBar;

            refreshToolStripButton.Visible = _options.ShowRefreshButton;
            backToolStripButton1.Visible = _options.ShowBackwardButton;
            // With the back button hidden, the marker capacity is 0. Otherwise it is the
            // configured maximum count of saved items.
            _markerManager.MaximumMarkerCount = _options.ShowBackwardButton ? _options.MaxSavedItemCountOnBackwardButton : 0;
            backToolStripButton1.DropDownButtonVisible = _options.ShowDropDownButtonOnBackwardButton;
            forwardToolStripButton1.Visible = _options.ShowForwardButton;
            // The split button and the older combo-box-plus-button controls are mutually
            // exclusive: `ShowOldAddNewControls` chooses which set appears when adding branches or
            // leaves is allowed.
            addNewNodeToolStripSplitButton.Visible = (_options.ShowAddNewBranches || _options.ShowAddNewLeaves) && !_options.ShowOldAddNewControls;
            addNewNodeTypeStripComboBox.Visible = (_options.ShowAddNewBranches || _options.ShowAddNewLeaves) && _options.ShowOldAddNewControls;
            addNewNodeToolStripButton.Visible = (_options.ShowAddNewBranches || _options.ShowAddNewLeaves) && _options.ShowOldAddNewControls;
            addNewNodeTypeToolStripComboBox.Visible = (_options.ShowAddNewBranches || _options.ShowAddNewLeaves) && _options.ShowOldAddNewControls;
            deleteNodeToolStripButton.Visible = _options.ShowDeleteButton;
            toolsToolStripDropDownButton.Visible = _options.ShowToolsButton;
            upToolStripButton.Visible = _options.ShowUpButton;
            expandAllToolStripButton.Visible = _options.ShowExpandAllButton && showTreePane;
            showThisLevelToolStripButton.Visible = _options.ShowShowThisLevelButton && showTreePane;

            // tri-state menu items
            bool showTreeItem = (_options.TurnTreePaneOnOff != null) && showTreePane;
            bool showNodeInformationItem = (_options.TurnNodeInformationPaneOnOff != null) && showNodeInformationPane;
            bool showErrorsItem = (_options.TurnErrorsPaneOnOff != null) && showErrorsPane;
            bool showActionsItem = (_options.TurnActionsPaneOnOff != null) && showActionsPane;
            bool showLegendItem = (_options.TurnLegendPaneOnOff != null) && showLegendPane;
            // The layout drop-down appears when at least one on/off item or list-view style item
            // would appear.
            layoutToolStripDropDownButton.Visible = (showTreePane && (_options.TurnTreePaneOnOff != null)) ||
                showNodeInformationItem || showErrorsItem || showActionsItem || showLegendItem ||
                AnyListViewViewsItem();
            turnNodeInformationPaneOnOffToolStripMenuItem.Visible = showNodeInformationItem;
            turnTreePaneOnOffToolStripMenuItem.Visible = showTreeItem;
            turnErrorsPaneOnOffToolStripMenuItem.Visible = showErrorsItem;
            turnActionsPaneOnOffToolStripMenuItem.Visible = showActionsItem;
            turnLegendPaneOnOffToolStripMenuItem.Visible = showLegendItem;

            // Associate toolbar items to menu items
            refreshToolStripMenuItem.Visible = _options.ShowRefreshButton;
            addNewNodeToolStripMenuItem.Visible = (_options.ShowAddNewBranches || _options.ShowAddNewLeaves) && _options.ShowOldAddNewControls;
            deleteNodeToolStripMenuItem.Visible = _options.ShowDeleteButton;
            upToolStripMenuItem.Visible = _options.ShowUpButton;


            // the search box

            if (_options.ShowSearchBox)
            {
                // Both helpers are created once, on the first pass where the search box is enabled
                // and its hosted `ComboBox` exists. Later passes only update their settings.
                if (_searchBoxComboBoxEnhancer == null && searchToolStripComboBox.ComboBox != null)
                {
                    // Here `i` is how much taller the search combo is than the add-new split
                    // button. When they differ, the combo switches to fixed owner draw and its
                    // item height is reduced by `i`. Example: combo 25, button 23, item height 15
                    // gives `i` = 2 and a new item height of 13.
                    int i = searchToolStripComboBox.Height - addNewNodeToolStripSplitButton.Height;
                    if (i != 0)
                    {
                        searchToolStripComboBox.ComboBox.DrawMode = DrawMode.OwnerDrawFixed;
                        searchToolStripComboBox.ComboBox.ItemHeight = searchToolStripComboBox.ComboBox.ItemHeight - i;
                    }
                    _searchBoxComboBoxEnhancer = new Common.SearchBoxComboBoxEnhancer(searchToolStripComboBox.ComboBox, toolTip1, shortcutKeyProvider1, true);
                    _searchEngine = new BrowseNodesSearchEngine(_searchBoxComboBoxEnhancer, this);
                    // The matching-nodes label is set only together with creating the search
                    // engine.
                    SetFormLabel(BrowseNodesTextId.MatchingNodesLabelText);
                }
                if (_searchEngine != null)
                {
                    _searchEngine.HighlightColor = _options.MatchingNodeHighlightColor;
                    _searchEngine.UseNodeBrowseNameInPathTextFormat = _options.UseNodeBrowseNameInPathTextFormat;
                }
                if (_searchBoxComboBoxEnhancer != null)
                {
                    if (searchToolStripComboBox.ComboBox != null)
                        searchToolStripComboBox.ComboBox.Width = _options.SearchBoxWidth;
                    // A null `SearchBoxOptions` is replaced with a default `SearchBoxOptions`
                    // instance.
                    _searchBoxComboBoxEnhancer.Options = _options.SearchBoxOptions ?? new Common.SearchBoxOptions();
                    searchToolStripComboBox.Visible = true;
                }
            }
            else
            {
                // From Options

                searchToolStripComboBox.Visible = false;
            }

            // Position the tool strip

            // Position
            DockStyle ds = DockStyle.Top;
            Control toolStripNewParent = null;
            // With `AutoSize` off, the bar starts just 3 pixels larger than the refresh button in
            // each direction. Docking then stretches it along its edge, and the size pass may fix
            // its length.
            if (_options.ShowToolBar)
            {
                toolStrip1.AutoSize = false;
                toolStrip1.Size = new Size(refreshToolStripButton.Width + 3, refreshToolStripButton.Height + 3);

                // Each location picks a host (the control itself or one of its panels) and an
                // edge. A value not listed leaves the host null, so the bar keeps its current
                // parent, and the dock stays Top.
                switch (_options.ToolBarLocation)
                {
                    case BrowseNodesToolBarLocation.BottomOnForm: toolStripNewParent = this; ds = DockStyle.Bottom; break;
                    case BrowseNodesToolBarLocation.LeftOnErrorPanel: toolStripNewParent = bottomPanel; ds = DockStyle.Left; break;
                    case BrowseNodesToolBarLocation.LeftOnForm: toolStripNewParent = this; ds = DockStyle.Left; break;
                    case BrowseNodesToolBarLocation.LeftOnFormInformationPanel: toolStripNewParent = topPanel; ds = DockStyle.Left; break;
                    case BrowseNodesToolBarLocation.LeftOnNodeInformationPanel: toolStripNewParent = nodePanel; ds = DockStyle.Left; break;
                    case BrowseNodesToolBarLocation.LeftOnTree: toolStripNewParent = middlePanel; ds = DockStyle.Left; break;
                    case BrowseNodesToolBarLocation.RightOnForm: toolStripNewParent = this; ds = DockStyle.Right; break;
                    case BrowseNodesToolBarLocation.RightOnFormInformationPanel: toolStripNewParent = topPanel; ds = DockStyle.Right; break;
                    case BrowseNodesToolBarLocation.RightOnList: toolStripNewParent = middlePanel; ds = DockStyle.Right; break;
                    case BrowseNodesToolBarLocation.RightOnNodeInformationPanel: toolStripNewParent = nodePanel; ds = DockStyle.Right; break;
                    case BrowseNodesToolBarLocation.TopOnButtonPanel: toolStripNewParent = buttonsPanel; ds = DockStyle.Top; break;
                    case BrowseNodesToolBarLocation.TopOnForm: toolStripNewParent = this; ds = DockStyle.Top; break;
                }
                if (toolStrip1.Parent != toolStripNewParent)
                {
                    toolStripNewParent?.Controls.Add(toolStrip1);
                }
                if (toolStrip1.Dock != ds)
                {
                    toolStrip1.Dock = ds;
                }
            }

            // Width of the add new node button
            if (_options.AddNewNodeButtonMeasureTextForWidth == null)
                addNewNodeToolStripSplitButton.AutoSize = true;
            else
                addNewNodeToolStripSplitButton.SetWidthByText(string.Format(CultureInfo.CurrentCulture,
                    BrowsingResource.AddNewNodeMenuItemTextFormat, _options.AddNewNodeButtonMeasureTextForWidth));
        }

        /// <summary>
        /// Fixes the tool bar's length and makes its host panel large enough. A negative
        /// `ToolBarVerticalHeight` or `ToolBarHorizontalWidth` means no fixed length. A fixed
        /// length also enlarges a smaller parent panel, but never the control itself.
        /// </summary>
        private void OptionsChangedSetToolBarSize()
        {
            // Position the tool strip

            // Vertical levels can move to the desired level
            if (_options.ShowToolBar)
            {
                int i = _options.ToolBarVerticalHeight;
                if ((toolStrip1.Dock == DockStyle.Left) || (toolStrip1.Dock == DockStyle.Right))
                    if (i >= 0)
                    {
                        // Example: docked Left with `ToolBarVerticalHeight` 200 inside a 150-high
                        // `nodePanel`. The bar is pinned to 200 high, and `nodePanel` loses
                        // `AutoSize` and becomes 200 high.
                        toolStrip1.MaximumSize = new Size(toolStrip1.Width, i);
                        toolStrip1.MinimumSize = new Size(toolStrip1.Width, i);
                        Control p = toolStrip1.Parent;
                        if ((p != null) && (p != this) && (p.Height < i))
                        {
                            p.AutoSize = false;
                            p.Size = new Size(p.Width, i);
                        }
                    }

                // Horizontal levels can move to the desired level
                int j = _options.ToolBarHorizontalWidth;
                if ((toolStrip1.Dock == DockStyle.Top) || (toolStrip1.Dock == DockStyle.Bottom))
                    if (j >= 0)
                    {
                        toolStrip1.MaximumSize = new Size(j, toolStrip1.Height);
                        toolStrip1.MinimumSize = new Size(j, toolStrip1.Height);
                        Control p = toolStrip1.Parent;
                        if ((p != null) && (p != this) && (p.Width < j))
                        {
                            p.AutoSize = false;
                            p.Size = new Size(j, p.Height);
                        }
                    }

                // Inside the buttons panel, the bar stacks above the OK button, so the minimum
                // height is their sum.
                if (toolStrip1.Parent == buttonsPanel)
                {
                    Size buttonsPanelMinimumSize = buttonsPanel.MinimumSize;
                    buttonsPanelMinimumSize.Height = okButton.Height + toolStrip1.Height;
                    buttonsPanel.MinimumSize = buttonsPanelMinimumSize;
                }
                // Minimum heights are only ever raised to the bar's minimum height, never lowered.
                // On `bottomPanel` this includes both stored minimums, with and without the errors
                // pane.
                if (toolStrip1.Parent == bottomPanel)
                {
                    if (toolStrip1.MinimumSize.Height > bottomPanel.MinimumSize.Height)
                    {
                        bottomPanel.MinimumSize = new Size(bottomPanel.MinimumSize.Width, toolStrip1.MinimumSize.Height);
                    }
                    if (toolStrip1.MinimumSize.Height > _bottomPanelMinimumHeightWithErrorsPane)
                    {
                        _bottomPanelMinimumHeightWithErrorsPane = toolStrip1.MinimumSize.Height;
                    }
                    if (toolStrip1.MinimumSize.Height > _bottomPanelMinimumHeightWithoutErrorsPane)
                    {
                        _bottomPanelMinimumHeightWithoutErrorsPane = toolStrip1.MinimumSize.Height;
                    }
                }
                if (toolStrip1.Parent == topPanel)
                {
                    if (toolStrip1.MinimumSize.Height > topPanel.MinimumSize.Height)
                    {
                        topPanel.MinimumSize = new Size(topPanel.MinimumSize.Width, toolStrip1.MinimumSize.Height);
                    }
                }
                if (toolStrip1.Parent == nodePanel)
                {
                    if (toolStrip1.MinimumSize.Height > nodePanel.MinimumSize.Height)
                    {
                        nodePanel.MinimumSize = new Size(nodePanel.MinimumSize.Width, toolStrip1.MinimumSize.Height);
                    }
                    // A `Size` kept in `nodePanel.Tag` is raised the same way; a Tag holding
                    // anything else is ignored.
                    if (nodePanel.Tag is Size nodePanelTagSize)
                    {
                        if (toolStrip1.MinimumSize.Height > nodePanelTagSize.Height)
                        {
                            nodePanel.Tag = new Size(nodePanelTagSize.Width, toolStrip1.MinimumSize.Height);
                        }
                    }
                }

                // WinForms docks controls at the back of the z-order first, so the bar claims its
                // edge before sibling panels fill the rest.
                toolStrip1.SendToBack();
            }
        }

        private void OptionsChangedSetStatusBar()
        {
            // From Options

            SetVisibleAndDock(statusStrip1, _options.ShowStatusBar, DockStyle.Bottom);
            // The grip depends on the status bar's visibility and placement, so it is recomputed
            // right after they change.
            RefreshStatusSizingGrip();
        }

        /// <summary>
        /// An explicit `ShowStatusSizingGrip` value wins. When it is null, the grip shows only if
        /// `statusStrip1`'s bottom-right corner coincides with the bottom-right of the parent
        /// form's client area. The check starts from the strip's size and adds each control's
        /// `Location` while walking up to the form. Example: a 400×22 strip at (0,278) directly in
        /// a form with a 400×300 client area gives (400,300), so the grip shows. With no `Form`
        /// ancestor it stays hidden.
        /// </summary>
        private void RefreshStatusSizingGrip()
        {
            // Try to find if the SizingGrip is really necessary; if not, make it invisible

            // First, check by the settings
            bool? showStatusSizingGrip = _options.ShowStatusSizingGrip;
            if (showStatusSizingGrip == null)
            {
                // Next, check if the form is big enough not to need the grip

                showStatusSizingGrip = false;
                Point p = new Point(statusStrip1.Width, statusStrip1.Height);
                for (Control control = statusStrip1; control != null; control = control.Parent)
                {
                    if (control is Form parentForm)
                    {
                        showStatusSizingGrip = parentForm.ClientSize.Width == p.X && parentForm.ClientSize.Height == p.Y;
                        break;
                    }
                    p.Offset(control.Location);
                }
            }
            statusStrip1.SizingGrip = showStatusSizingGrip.Value;
        }

        /// <summary>
        /// Shows the form information panel and its splitter, pads the panel according to its
        /// neighbours, and sets its height.
        /// </summary>
        private void OptionsChangedSetFormInformationPanel(bool isTop, bool isBottom)
        {
            SetVisibleAndDock(topPanel, _options.ShowFormInformationLabel || _options.ShowFormInformationBox, DockStyle.Top);

            // The splitter appears only when variable height is allowed and the panel is not the
            // bottom area.
            _topSplitterVisible = (_options.ShowFormInformationLabel || _options.ShowFormInformationBox)
                && _options.FormInformationVariableHeightAllowed
                && !isBottom;
            SetVisibleAndDock(topSplitter, _topSplitterVisible, DockStyle.Top);
            topSplitter.BackColor = _options.SplitterBackColor;

            // Padding is Left, Top, Right, Bottom. An edge next to a tool bar docked on that side
            // of the form gets 3. An outer edge gets `_interiorPadding`. The right edge gets 0
            // when the actions pane is shown. The bottom gets 0 when the splitter follows, the
            // interior value when the panel is the bottom area, and 3 otherwise.
            formInformationPanel.Padding = new Padding(
                ((_options?.ShowToolBar == true) && (_options.ToolBarLocation == BrowseNodesToolBarLocation.LeftOnForm)) ? 3 : _interiorPadding.Left,
                isTop ? _interiorPadding.Top : 3,
                !_options.ShowActionsPane
                    ? ((_options?.ShowToolBar == true) && (_options.ToolBarLocation == BrowseNodesToolBarLocation.RightOnForm) ? 3 : _interiorPadding.Right)
                    : 0,
                _topSplitterVisible ? 0 : isBottom ? _interiorPadding.Bottom : 3
                );
            formInformationPanel.Visible = _options.ShowFormInformationLabel || _options.ShowFormInformationBox;
            formInformationLabel.Visible = _options.ShowFormInformationLabel;
            formInformationRichTextBox.Visible = _options.ShowFormInformationBox;

            // `topPanel` changes by whatever the rich text box must gain to reach the wanted
            // height. Example: panel 120, box 90, wanted 150 gives a height of 180, which also
            // becomes the minimum height.
            if (_options.FormInformationBoxHeight >= 0)
            {
                int h = topPanel.Height + (_options.FormInformationBoxHeight - formInformationRichTextBox.Height);
                topPanel.Height = h;
                Size topPanelMinimumSize = topPanel.MinimumSize;
                topPanelMinimumSize.Height = h;
                topPanel.MinimumSize = topPanelMinimumSize;
            }
            else
            {
                // With no configured height, 100 is the target box height. When the splitter is
                // visible, only the minimum height is set and the current height is kept.
                int h = topPanel.Height + (100 - formInformationRichTextBox.Height);
                if (!_topSplitterVisible)
                    topPanel.Height = h;
                Size topPanelMinimumSize = topPanel.MinimumSize;
                topPanelMinimumSize.Height = h;
                topPanel.MinimumSize = topPanelMinimumSize;
            }

            // URL detection and the rich text box's button and text popup providers come from the
            // options; tool tips are converted to a popup provider first.
            formInformationRichTextBox.DetectUrls = _options.DetectUrlsInRichTextBox;
            Forms.Common.RichTextBoxCommandProvider.SetButtonPopupProvider(formInformationRichTextBox, _toolTip1Provider);
            Forms.Common.RichTextBoxCommandProvider.SetTextPopupProvider(formInformationRichTextBox,
                ConvertToolTipOptionToPopupProvider(_options.FormInformationToolTips));
        }
    }
}
