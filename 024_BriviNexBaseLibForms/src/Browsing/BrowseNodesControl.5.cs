/*
 * Turns the browse options into the visible WinForms layout of this control. OptionsChanged is the
 * entry point: it works out which columns, filters and lists are shown, asks
 * GetTopAndBottomControl which panel sits at each outer edge and next to the tool bar and status
 * bar, then runs the per-area setters in a fixed order. The setters record splitter visibility in
 * fields such as _topSplitterVisible and _nodeSplitterVisible, and OptionsChangedSetFormMinSize
 * reads those fields afterwards, so it must run after them. Middle column widths are stored as
 * pixels when positive and as percentages when negative; SetSizeMiddleSubPanel and
 * GetSizeMiddleSubPanel convert between the two forms. The CODE_ANALYSIS symbol keeps the
 * SuppressMessage attributes in the build, because that attribute is conditional on it.
 */
#define CODE_ANALYSIS

#pragma warning disable 0436 // Type conflicts with imported type
#pragma warning disable 0465 // Introducing a 'Finalize' method can interfere with destructor invocation

using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

using JetBrains.Annotations;
using SD = System.Drawing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// A user interface component to browse tree hierarchies, with advanced options.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    public partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl,
        IBrowseErrorsProducer
    {
        /// <summary>
        /// Applies the whole option set in one pass. Most setters receive flags derived from
        /// GetTopAndBottomControl, which say whether their panel is the top-most, bottom-most,
        /// directly below the tool bar or directly above the status bar. The setters use those
        /// flags to pick outer padding and to decide whether a splitter is allowed.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void OptionsChanged()
        {
            // Before the designer components exist, no controls are touched. _reOptionsChanged is
            // set so the pending change is recorded, and the method returns at once.
            if (!_componentsAreInitialized)
            {
                _reOptionsChanged = true;
                return;
            }

            // This must run first, because the next statement reads _showTreeNodeKinds, which this
            // call rebuilds from the current options.
            OptionsChangedSetKinds();

            // The tree box must be present whenever branches are shown anywhere, because the list
            // shows the children of the branch chosen in the tree. For example,
            // ShowListWithBranches alone still makes this true.
            bool showTreeBoxToAllowShowingBranches = _options.ShowTreeWithBranches ||
                                                     _options.ShowListWithBranches ||
                                                     (_options.ShowTreeWithLeaves &&
                                                      (_showTreeNodeKinds & BrowseNodeKinds.Branch) != 0);
            bool showListBoxToAllowShowingLeaves = _options.ShowTreeWithLeaves || _options.ShowListWithLeaves;
            // A filter panel appears only when its option is on and the box it filters is also
            // present. An enabled filter with no box to filter stays hidden.
            bool showBranchesFilter = _options.ShowBranchesFilter && showTreeBoxToAllowShowingBranches;

            bool showLeavesFilter = _options.ShowLeavesFilter && showListBoxToAllowShowingLeaves;

            bool showTree = _options.ShowTreeWithBranches || _options.ShowTreeWithLeaves;
            bool showList = _options.ShowListWithBranches || _options.ShowListWithLeaves;
            // These two flags are mutually exclusive. SelectedListBoxOnRight picks either the
            // right column or the band below the middle area, and both are false when the selected
            // list is off.
            bool showSelectedListOnRight = _options.ShowSelectedNodesList && _options.SelectedListBoxOnRight;
            bool showSelectedListOnBelow = _options.ShowSelectedNodesList && !_options.SelectedListBoxOnRight;

            // The middle area has up to three columns: tree plus branch filter, list plus leaf
            // filter, and the selected list on the right. A column counts as shown if any one of
            // its parts is shown.
            bool showColumns1 = showTree || showBranchesFilter;
            bool showColumns2 = showList || showLeavesFilter;
            bool showColumns3 = showSelectedListOnRight;
            // Any visible column counts as the middle block when choosing edge panels. The four
            // results are compared below against each panel's enum member, and each comparison
            // becomes a plain bool for that panel's setter.
            GetTopAndBottomControl(showColumns1 || showColumns2 || showColumns3, showSelectedListOnBelow, out TopControl topControl, out BottomControl bottomControl, out TopControl controlBelowToolBar, out BottomControl controlAboveStatusBar);

            OptionsChangedSetToolBar();
            OptionsChangedSetStatusBar();
            OptionsChangedSetFormInformationPanel(topControl == TopControl.FormInformationPanel, bottomControl == BottomControl.FormInformationPanel);
            // The node identification setter reports whether its panel ended up visible. The node
            // information setter needs that result, because both panels share nodePanel, and the
            // minimum-size pass needs it too.
            bool nodeIdentificationPanelVisible = OptionsChangedSetNodeIdentificationPanel(topControl == TopControl.NodeIdentificationPanel, bottomControl == BottomControl.NodeIdentificationPanel, controlAboveStatusBar == BottomControl.NodeIdentificationPanel);
            OptionsChangedSetNodeInformationPanel(nodeIdentificationPanelVisible, topControl == TopControl.NodeInformationPanel, bottomControl == BottomControl.NodeInformationPanel, controlBelowToolBar == TopControl.NodeInformationPanel, controlAboveStatusBar == BottomControl.NodeInformationPanel);
            selectedRightPanel.Visible = showSelectedListOnRight;
            // The selected-nodes panel is reparented only when it lives elsewhere, since
            // Controls.Add would otherwise re-add it. BringToFront then changes its z-order within
            // selectedRightPanel, which affects how docked siblings share the space.
            if (showSelectedListOnRight)
            {
                if (selectedNodesPanel.Parent != selectedRightPanel)
                    selectedRightPanel.Controls.Add(selectedNodesPanel);
                selectedNodesPanel.BringToFront();
            }
            // The column setters below run after the table layout is given the three column flags,
            // so each box and filter is configured inside an already sized layout.
            OptionsChangedSetTreeView(showTree);
            OptionsChangedSetTableLayout(showColumns1, showColumns2, showColumns3, topControl == TopControl.Column1Filters, bottomControl == BottomControl.Column1Filters, controlBelowToolBar == TopControl.Column1Filters, controlAboveStatusBar == BottomControl.Column1Filters);
            OptionsChangedSetBranchesFilterPanel(showBranchesFilter, showTree);
            OptionsChangedSetListView(showList);
            OptionsChangedSetLeavesFilterPanel(showLeavesFilter, showList);
            OptionsChangedSetSelectedListView(showSelectedListOnRight, showSelectedListOnBelow, topControl == TopControl.SelectedNodesList, bottomControl == BottomControl.SelectedNodesList, controlBelowToolBar == TopControl.SelectedNodesList, controlAboveStatusBar == BottomControl.SelectedNodesList);
            OptionsChangedSetListViewView(showList);
            OptionsChangedSetSelectedListViewView(showSelectedListOnRight || showSelectedListOnBelow);
            // This runs only when LinkCancelButtonToForm is set and the control is hosted on a
            // form. The form's Escape key then triggers cancelButton.
            if (LinkCancelButtonToForm && (this.ParentForm != null))
                this.ParentForm.CancelButton = cancelButton;
            OptionsChangedSetButtonsPanel();
            OptionsChangedSetErrorBox(topControl == TopControl.ErrorPanel, bottomControl == BottomControl.ErrorPanel, controlBelowToolBar == TopControl.ErrorPanel, controlAboveStatusBar == BottomControl.ErrorPanel);
            // Tool bar sizing runs after the panels it may be docked on have been configured. It
            // raises the minimum heights of buttonsPanel, bottomPanel, topPanel or nodePanel, and
            // those panel settings must already be in place.
            OptionsChangedSetToolBarSize();
            // The minimum size is computed last among the layout steps. It reads splitter
            // visibility fields and panel minimum sizes written by the setters above.
            OptionsChangedSetFormMinSize(showColumns1, showColumns2, showColumns3,
                                         showTree, showList,
                                         showBranchesFilter, showLeavesFilter,
                                         showSelectedListOnRight, showSelectedListOnBelow,
                                         nodeIdentificationPanelVisible);
            // Focus goes to the first shown box in the order tree, list, then selected list. The
            // selected list is the fallback even when neither of the other two is shown.
            if (showTree)
                nodesTreeView.Select();
            else
            if (showList)
                nodesListView.Select();
            else
                selectedNodesListView.Select();

            // The working-text and node-information delays are copied into fields, so later timers
            // read the fields rather than _options.
            _delayForDisplayingWorkingText = _options.DelayForDisplayingWorkingText;
            _delayForDisplayingWorkingTextAfterSetCurrentPath = _options.DelayForDisplayingWorkingTextAfterSetCurrentPath;

            _delayClearNodeInformation = _options.DelayForClearNodeInformation;

            OptionsChangedSetResetFormOptions();

            // Tab order depends on whether the tree is present, so it is set after visibility is
            // final.
            OptionsChangedSetTabOrder(showTree);

            OptionsChangedSetHintOptions();
        }

        /// <summary>
        /// Chooses the panel that occupies each edge by walking a fixed priority list. The top
        /// search runs tool bar (top position only), form information, columns, selected list
        /// below, node information, node identification, errors, status bar. The bottom search runs
        /// in roughly the reverse order, starting from the status bar. If no candidate is shown,
        /// the output keeps the enum default. For example, with a top tool bar, visible columns, an
        /// error box and a status bar: top is ToolBar, below the tool bar is Column1Filters, bottom
        /// is StatusBar, and above the status bar is ErrorPanel.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void GetTopAndBottomControl(bool showColumns, bool showSelectedBelow, out TopControl topControl, out BottomControl bottomControl, out TopControl controlBelowToolBar, out BottomControl controlAbovestatusBar)
        {
            // topControl
            topControl = default(TopControl);
            // The tool bar wins the top edge only when docked at TopOnForm. Any other location
            // leaves it out of this search entirely.
            if (_options.ShowToolBar && (_options.ToolBarLocation == BrowseNodesToolBarLocation.TopOnForm))
                topControl = TopControl.ToolBar;
            else
            if (_options.ShowFormInformationBox || _options.ShowFormInformationLabel)
                topControl = TopControl.FormInformationPanel;
            else
            if (showColumns)
                topControl = TopControl.Column1Filters;
            else
            if (showSelectedBelow)
                topControl = TopControl.SelectedNodesList;
            else
            if (_options.ShowNodeInformationBox || _options.ShowNodeInformationLabel)
                topControl = TopControl.NodeInformationPanel;
            else
            if (_options.ShowNodeIdentificationBox || _options.ShowNodeIdentificationLabel)
                topControl = TopControl.NodeIdentificationPanel;
            else
            if (_options.ShowErrorsBox || _options.ShowErrorsLabel)
                topControl = TopControl.ErrorPanel;
            else
            if (_options.ShowStatusBar)
                topControl = TopControl.StatusBar;

            // ControlBelowToolBar:
            controlBelowToolBar = default(TopControl);
            // The control directly below the tool bar is only searched when the tool bar owns the
            // top edge. It uses the same order as the top search, minus the tool bar.
            if (topControl == TopControl.ToolBar)
            {
                if (_options.ShowFormInformationBox || _options.ShowFormInformationLabel)
                    controlBelowToolBar = TopControl.FormInformationPanel;
                else
                if (showColumns)
                    controlBelowToolBar = TopControl.Column1Filters;
                else
                if (showSelectedBelow)
                    controlBelowToolBar = TopControl.SelectedNodesList;
                else
                if (_options.ShowNodeInformationBox || _options.ShowNodeInformationLabel)
                    controlBelowToolBar = TopControl.NodeInformationPanel;
                else
                if (_options.ShowNodeIdentificationBox || _options.ShowNodeIdentificationLabel)
                    controlBelowToolBar = TopControl.NodeIdentificationPanel;
                else
                if (_options.ShowErrorsBox || _options.ShowErrorsLabel)
                    controlBelowToolBar = TopControl.ErrorPanel;
                else
                if (_options.ShowStatusBar)
                    controlBelowToolBar = TopControl.StatusBar;
            }

            // bottomControl
            bottomControl = default(BottomControl);
            // The status bar always claims the bottom edge when shown. A bottom tool bar comes
            // next, and the remaining panels follow from the lowest docked one upwards.
            if (_options.ShowStatusBar)
                bottomControl = BottomControl.StatusBar;
            else
            if (_options.ShowToolBar && (_options.ToolBarLocation == BrowseNodesToolBarLocation.BottomOnForm))
                bottomControl = BottomControl.ToolBar;
            else
            if (_options.ShowErrorsBox || _options.ShowErrorsLabel)
                bottomControl = BottomControl.ErrorPanel;
            else
            if (_options.ShowNodeIdentificationBox || _options.ShowNodeIdentificationLabel)
                bottomControl = BottomControl.NodeIdentificationPanel;
            else
            if (_options.ShowNodeInformationBox || _options.ShowNodeInformationLabel)
                bottomControl = BottomControl.NodeInformationPanel;
            else
            if (showSelectedBelow)
                bottomControl = BottomControl.SelectedNodesList;
            else
            if (showColumns)
                bottomControl = BottomControl.Column1Filters;
            else
            if (_options.ShowFormInformationBox || _options.ShowFormInformationLabel)
                bottomControl = BottomControl.FormInformationPanel;

            // controlAbovestatusBar
            controlAbovestatusBar = default(BottomControl);
            // The neighbour above the status bar is only searched when the status bar owns the
            // bottom edge. It uses the bottom order minus the status bar.
            if (bottomControl == BottomControl.StatusBar)
            {
                if (_options.ShowToolBar && (_options.ToolBarLocation == BrowseNodesToolBarLocation.BottomOnForm))
                    controlAbovestatusBar = BottomControl.ToolBar;
                else
                if (_options.ShowErrorsBox || _options.ShowErrorsLabel)
                    controlAbovestatusBar = BottomControl.ErrorPanel;
                else
                if (_options.ShowNodeIdentificationBox || _options.ShowNodeIdentificationLabel)
                    controlAbovestatusBar = BottomControl.NodeIdentificationPanel;
                else
                if (_options.ShowNodeInformationBox || _options.ShowNodeInformationLabel)
                    controlAbovestatusBar = BottomControl.NodeInformationPanel;
                else
                if (showSelectedBelow)
                    controlAbovestatusBar = BottomControl.SelectedNodesList;
                else
                if (showColumns)
                    controlAbovestatusBar = BottomControl.Column1Filters;
                else
                if (_options.ShowFormInformationBox || _options.ShowFormInformationLabel)
                    controlAbovestatusBar = BottomControl.FormInformationPanel;
            }
        }

        /// <summary>
        /// Sets tool bar and menu item visibility, then moves the tool bar to the parent and dock
        /// edge named by ToolBarLocation.
        /// </summary>
        private void OptionsChangedSetToolBar()
        {
            // Clears any minimum size left by an earlier OptionsChangedSetToolBarSize, so a fresh
            // fixed size can be applied below.
            toolStrip1.MinimumSize = new SD.Size(0, 0);
            toolStrip1.Visible = _options.ShowToolBar;

            refreshToolStripButton.Visible = _options.ShowRefreshButton;
            backToolStripButton1.Visible = _options.ShowBackwardButton;
            forwardToolStripButton1.Visible = _options.ShowForwardButton;
            deleteNodeToolStripButton.Visible = _options.ShowDeleteButton;
            toolsToolStripDropDownButton.Visible = _options.ShowToolsButton;
            upToolStripButton.Visible = _options.ShowUpButton;

            // The matching menu items follow the same options as their tool bar buttons, so a
            // hidden command is not reachable from the menu either.
            refreshToolStripMenuItem.Visible = _options.ShowRefreshButton;
            deleteNodeToolStripMenuItem.Visible = _options.ShowDeleteButton;
            upToolStripMenuItem.Visible = _options.ShowUpButton;

            DockStyle toolBarDock = DockStyle.Top;
            Control toolBarParent = null;

            // The tool strip is undocked before any reparenting and re-docking. When the tool bar
            // is hidden, it stays undocked.
            toolStrip1.Dock = DockStyle.None;
            if (_options.ShowToolBar)
            {
                // AutoSize is switched off and the strip starts one button wide and tall plus 3
                // pixels. Docking then stretches it along its edge, and
                // OptionsChangedSetToolBarSize may fix the other dimension.
                toolStrip1.AutoSize = false;
                toolStrip1.Size = new Size(refreshToolStripButton.Width + 3, refreshToolStripButton.Height + 3);
                // Each location maps to a host panel and an edge. Any location value not listed
                // leaves toolBarParent null and the dock at Top, so the strip keeps its current
                // parent.
                switch (_options.ToolBarLocation)
                {
                    case BrowseNodesToolBarLocation.BottomOnForm:
                        toolBarParent = this;
                        toolBarDock = DockStyle.Bottom;
                        break;
                    case BrowseNodesToolBarLocation.LeftOnErrorPanel:
                        toolBarParent = bottomPanel;
                        toolBarDock = DockStyle.Left;
                        break;
                    case BrowseNodesToolBarLocation.LeftOnForm:
                        toolBarParent = this;
                        toolBarDock = DockStyle.Left;
                        break;
                    case BrowseNodesToolBarLocation.LeftOnFormInformationPanel:
                        toolBarParent = topPanel;
                        toolBarDock = DockStyle.Left;
                        break;
                    case BrowseNodesToolBarLocation.LeftOnNodeInformationPanel:
                        toolBarParent = nodePanel;
                        toolBarDock = DockStyle.Left;
                        break;
                    case BrowseNodesToolBarLocation.LeftOnTree:
                        toolBarParent = middlePanel;
                        toolBarDock = DockStyle.Left;
                        break;
                    case BrowseNodesToolBarLocation.RightOnForm:
                        toolBarParent = this;
                        toolBarDock = DockStyle.Right;
                        break;
                    case BrowseNodesToolBarLocation.RightOnFormInformationPanel:
                        toolBarParent = topPanel;
                        toolBarDock = DockStyle.Right;
                        break;
                    case BrowseNodesToolBarLocation.RightOnList:
                        toolBarParent = middlePanel;
                        toolBarDock = DockStyle.Right;
                        break;
                    case BrowseNodesToolBarLocation.RightOnNodeInformationPanel:
                        toolBarParent = nodePanel;
                        toolBarDock = DockStyle.Right;
                        break;
                    case BrowseNodesToolBarLocation.TopOnButtonPanel:
                        toolBarParent = buttonsPanel;
                        toolBarDock = DockStyle.Top;
                        break;
                    case BrowseNodesToolBarLocation.TopOnForm:
                        toolBarParent = this;
                        toolBarDock = DockStyle.Top;
                        break;
                }
                if (toolBarParent != null)
                {
                    // Controls.Add is called only when the parent actually changes. Adding a
                    // control to a new Controls collection removes it from its old parent.
                    if (toolStrip1.Parent != toolBarParent)
                        toolBarParent.Controls.Add(toolStrip1);
                }
                if (toolStrip1.Dock != toolBarDock)
                    toolStrip1.Dock = toolBarDock;
            }

            // One flag drives all four add-new controls. They appear when either branches or
            // leaves may be added.
            bool showAddNewSomething = _options.ShowAddNewBranches || _options.ShowAddNewLeaves;
            addNewNodeTypeStripComboBox.Visible = showAddNewSomething;
            addNewNodeToolStripButton.Visible = showAddNewSomething;
            addNewNodeTypeToolStripComboBox.Visible = showAddNewSomething;
            addNewNodeToolStripMenuItem.Visible = showAddNewSomething;
        }

        /// <summary>
        /// Fixes the tool bar length along its docked edge and grows the host panel so the strip
        /// fits. A negative ToolBarVerticalHeight or ToolBarHorizontalWidth means no fixed length.
        /// </summary>
        private void OptionsChangedSetToolBarSize()
        {
            if (_options.ShowToolBar)
            {
                int toolBarVerticalHeight = _options.ToolBarVerticalHeight;

                // For a side-docked strip, both MinimumSize and MaximumSize pin the height to the
                // option value. A host panel shorter than that, other than this control itself, is
                // resized to the same height. For example, with an option of 200 and a 150-pixel
                // nodePanel, nodePanel becomes 200 high.
                if ((toolStrip1.Dock == DockStyle.Left) || (toolStrip1.Dock == DockStyle.Right))
                {
                    if (toolBarVerticalHeight >= 0)
                    {
                        toolStrip1.MaximumSize = new Size(toolStrip1.Width, toolBarVerticalHeight);
                        toolStrip1.MinimumSize = new Size(toolStrip1.Width, toolBarVerticalHeight);
                        Control parent = toolStrip1.Parent;
                        if ((parent != null) && (parent != this) && (parent.Height < toolBarVerticalHeight))
                        {
                            parent.AutoSize = false;
                            parent.Size = new Size(parent.Width, toolBarVerticalHeight);
                        }
                    }
                }

                int toolBarHorizontalWidth = _options.ToolBarHorizontalWidth;
                // For a top- or bottom-docked strip, the width is pinned the same way, and a
                // narrower host panel is widened to match.
                if ((toolStrip1.Dock == DockStyle.Top) || (toolStrip1.Dock == DockStyle.Bottom))
                {
                    if (toolBarHorizontalWidth >= 0)
                    {
                        toolStrip1.MaximumSize = new Size(toolBarHorizontalWidth, toolStrip1.Height);
                        toolStrip1.MinimumSize = new Size(toolBarHorizontalWidth, toolStrip1.Height);
                        Control parent = toolStrip1.Parent;
                        if ((parent != null) && (parent != this) && (parent.Width < toolBarHorizontalWidth))
                        {
                            parent.AutoSize = false;
                            parent.Size = new Size(toolBarHorizontalWidth, parent.Height);
                        }
                    }
                }

                // When the strip sits on buttonsPanel, that panel must fit the OK button row plus
                // the strip stacked above it.
                if (toolStrip1.Parent == buttonsPanel)
                    buttonsPanel.MinimumSize = new Size(buttonsPanel.MinimumSize.Width,
                        okButton.Height + toolStrip1.Height);

                // The top, bottom and node panels only ever grow their minimum height here, up to
                // the strip's minimum height. An existing larger minimum is kept.
                if (toolStrip1.Parent == bottomPanel)
                {
                    Size toolBarMinimumSize = toolStrip1.MinimumSize;
                    if (toolBarMinimumSize.Height > bottomPanel.MinimumSize.Height)
                        bottomPanel.MinimumSize = new Size(bottomPanel.MinimumSize.Width, toolStrip1.MinimumSize.Height);
                }

                if (toolStrip1.Parent == topPanel)
                {
                    Size toolBarMinimumSize = toolStrip1.MinimumSize;
                    if (toolBarMinimumSize.Height > topPanel.MinimumSize.Height)
                        topPanel.MinimumSize = new Size(topPanel.MinimumSize.Width, toolStrip1.MinimumSize.Height);
                }

                if (toolStrip1.Parent == nodePanel)
                {
                    Size toolBarMinimumSize = toolStrip1.MinimumSize;
                    if (toolBarMinimumSize.Height > nodePanel.MinimumSize.Height)
                        nodePanel.MinimumSize = new Size(nodePanel.MinimumSize.Width, toolStrip1.MinimumSize.Height);
                }
            }
        }

        /// <summary>
        /// Shows or hides the status strip, docking it at the bottom when shown, together with its
        /// text label and the two busy/idle lights. It also copies the status text delay.
        /// </summary>
        private void OptionsChangedSetStatusBar()
        {
            SetVisibleAndDock(statusStrip1, _options.ShowStatusBar, DockStyle.Bottom);
            statusToolStripStatusLabel.Visible = _options.ShowStatusInformation;
            statusLightNoBusyToolStripStatusLabel.Visible = _options.ShowStatusLights;
            statusLightBusyToolStripStatusLabel.Visible = _options.ShowStatusLights;

            // Other settings
            _delayForDisplayingStatusText = _options.DelayForDisplayingStatusText;
        }

        /// <summary>
        /// Configures the top information panel. isTop and isBottom are true when this panel is the
        /// outermost control at that edge, and those edges then get the full interior padding
        /// instead of 3 pixels.
        /// </summary>
        private void OptionsChangedSetFormInformationPanel(bool isTop, bool isBottom)
        {
            SetVisibleAndDock(topPanel, (_options.ShowFormInformationLabel) || _options.ShowFormInformationBox, DockStyle.Top);
            // The resize splitter appears only for a shown, variable-height panel that is not also
            // the bottom-most control. Its value is kept in a field for the minimum-size pass.
            _topSplitterVisible = ((_options.ShowFormInformationLabel) || _options.ShowFormInformationBox) && _options.FormInformationVariableHeightAllowed && !isBottom;
            SetVisibleAndDock(topSplitter, _topSplitterVisible, DockStyle.Top);
            topSplitter.BackColor = _options.SplitterBackColor;

            // A side that touches a tool bar docked on the form or on this panel gets 3 pixels of
            // padding; other sides use _interiorPadding. The bottom padding is 0 when the splitter
            // directly follows.
            formInformationPanel.Padding = new Padding(
                (_options.ShowToolBar && ((_options.ToolBarLocation == BrowseNodesToolBarLocation.LeftOnFormInformationPanel) || (_options.ToolBarLocation == BrowseNodesToolBarLocation.LeftOnForm))) ? 3 : _interiorPadding.Left,
                isTop ? _interiorPadding.Top : 3,
                (_options.ShowToolBar && ((_options.ToolBarLocation == BrowseNodesToolBarLocation.RightOnFormInformationPanel) || (_options.ToolBarLocation == BrowseNodesToolBarLocation.RightOnForm))) ? 3 : _interiorPadding.Right,
                _topSplitterVisible ? 0 : (isBottom ? _interiorPadding.Bottom : 3));
            formInformationPanel.Visible = _options.ShowFormInformationLabel || _options.ShowFormInformationBox;
            formInformationLabel.Visible = _options.ShowFormInformationLabel;
            formInformationRichTextBox.Visible = _options.ShowFormInformationBox;

            // The panel height is computed so the rich text box ends up at the requested height:
            // panel height plus target minus the current box height. For example, a 130-pixel
            // panel with a 100-pixel box and a target of 60 becomes 90.
            if (_options.FormInformationBoxHeight >= 0)
            {
                int height = (topPanel.Height + _options.FormInformationBoxHeight) - formInformationRichTextBox.Height;
                topPanel.Height = height;
                topPanel.MinimumSize = new Size(topPanel.MinimumSize.Width, height);
            }
            else
            {
                // A negative option falls back to a 100-pixel box. The actual height is only
                // forced when there is no splitter, so a user-adjustable panel keeps its current
                // height but still gets the minimum.
                int height = (topPanel.Height + 100) - formInformationRichTextBox.Height;
                if (!_topSplitterVisible)
                    topPanel.Height = height;
                topPanel.MinimumSize = new Size(topPanel.MinimumSize.Width, height);
            }

            formInformationRichTextBox.DetectUrls = _options.DetectUrlsInRichTextBox;
        }

        /// <summary>
        /// Configures nodePanel, which hosts both the node information panel and the node
        /// identification panel. nodePanel is shown when either one is visible.
        /// </summary>
        private void OptionsChangedSetNodeInformationPanel(bool nodeIdentificationPanelVisible, bool isTop, bool isBottom, bool isBellowToolBar, bool isAboveStatusBar)
        {
            SetVisibleAndDock(nodePanel, (_options.ShowNodeInformationLabel || _options.ShowNodeInformationBox) || nodeIdentificationPanelVisible, DockStyle.Bottom);

            nodeInformationPanel.Visible = _options.ShowNodeInformationLabel || _options.ShowNodeInformationBox;

            // The splitter is kept off when the panel sits at the very top or directly under the
            // tool bar. Otherwise it appears for a shown, variable-height information panel.
            _nodeSplitterVisible = (_options.ShowNodeInformationLabel || _options.ShowNodeInformationBox) && _options.NodeInformationVariableHeightAllowed &&
                                   !isBellowToolBar && !isTop;

            SetVisibleAndDock(nodeSplitter, _nodeSplitterVisible, DockStyle.Bottom);

            // Side padding follows the same tool bar rule as the form information panel. The top
            // padding is 0 above a splitter; at the bottom, the full interior padding is used at
            // the edge, 3 pixels above the status bar, and 0 elsewhere.
            nodeInformationPanel.Padding = new Padding(
                (_options.ShowToolBar &&
                 ((_options.ToolBarLocation == BrowseNodesToolBarLocation.LeftOnNodeInformationPanel) ||
                  (_options.ToolBarLocation == BrowseNodesToolBarLocation.LeftOnForm))) ? 3 : _interiorPadding.Left,
                _nodeSplitterVisible ? 0 : (isTop ? _interiorPadding.Top : 3),
                (_options.ShowToolBar &&
                 ((_options.ToolBarLocation == BrowseNodesToolBarLocation.RightOnNodeInformationPanel) ||
                  (_options.ToolBarLocation == BrowseNodesToolBarLocation.RightOnForm))) ? 3 : _interiorPadding.Right,
                isBottom ? _interiorPadding.Bottom : (isAboveStatusBar ? 3 : 0));
            nodeSplitter.BackColor = _options.SplitterBackColor;

            nodeInformationLabel.Visible = _options.ShowNodeInformationLabel;
            nodeInformationRichTextBox.Visible = _options.ShowNodeInformationBox;
            nodeInformationRtfPanel.Visible = _options.ShowNodeInformationBox;

            // The minimum is reset before being rebuilt. Otherwise an earlier larger minimum would
            // block the smaller height computed below.
            nodePanel.MinimumSize = new Size(0, 0);
            if (_options.ShowNodeInformationBox)
            {
                if (_options.NodeInformationBoxHeight >= 0)
                {
                    // The same box-height formula as the top panel is used. SplitPosition is set
                    // to the resulting height so the splitter starts at the panel's new edge.
                    int height = (nodePanel.Height +
                                  (_options.ShowNodeInformationBox ? _options.NodeInformationBoxHeight : 0)) -
                                 nodeInformationRichTextBox.Height;
                    nodePanel.Height = height;
                    nodePanel.MinimumSize = new Size(nodePanel.MinimumSize.Width, height);
                    nodeSplitter.SplitPosition = height;
                }
                else
                {
                    int height = (nodePanel.Height + (_options.ShowNodeInformationBox ? 100 : 0)) -
                                 nodeInformationRichTextBox.Height;
                    nodePanel.Height = height;
                    nodePanel.MinimumSize = new Size(nodePanel.MinimumSize.Width, height);
                    nodeSplitter.SplitPosition = height;
                }
            }
            else
            if (nodeIdentificationPanelVisible)
            {
                // With only identification shown, the panel is sized to the identification panel
                // plus nodePanel's own top and bottom padding.
                int height = nodePanel.Padding.Top + nodePanel.Padding.Bottom + nodeIdentificationPanel.Height;
                nodePanel.Height = height;
                nodePanel.MinimumSize = new Size(nodePanel.MinimumSize.Width, height);
                nodeSplitter.SplitPosition = height;
            }

            nodeInformationRichTextBox.DetectUrls = _options.DetectUrlsInRichTextBox;
        }

        /// <summary>
        /// Rebuilds the Branch/Leaf flag masks for the tree and the list from the options. Each
        /// mask is pushed into its sorter only when the sorter is one of the custom comparer types.
        /// </summary>
        private void OptionsChangedSetKinds()
        {
            _showTreeNodeKinds = BrowseNodeKinds.None;
            if (_options.ShowTreeWithBranches)
                _showTreeNodeKinds |= BrowseNodeKinds.Branch;
            if (_options.ShowTreeWithLeaves)
                _showTreeNodeKinds |= BrowseNodeKinds.Leaf;

            var treeSorter = nodesTreeView.TreeViewNodeSorter as BrowseTreeNodeComparer;
            if (treeSorter != null)
                treeSorter.KindsMask = _showTreeNodeKinds;

            _showListNodeKinds = BrowseNodeKinds.None;
            if (_options.ShowListWithBranches)
                _showListNodeKinds |= BrowseNodeKinds.Branch;
            if (_options.ShowListWithLeaves)
                _showListNodeKinds |= BrowseNodeKinds.Leaf;

            var listSorter = nodesListView.ListViewItemSorter as BrowseListViewItemComparer;
            if (listSorter != null)
                listSorter.KindsMask = _showListNodeKinds;

            listSorter = selectedNodesListView.ListViewItemSorter as BrowseListViewItemComparer;
            if (listSorter != null)
                listSorter.KindsMask = _options.SortSelectedBranchesFirst ? BrowseNodeKinds.None : _allowedSelectedKinds;
        }

        /// <summary>
        /// Computes the smallest size at which every shown part keeps its configured minimum. It
        /// also sets splitter limits so dragging cannot push any part below that size.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void OptionsChangedSetFormMinSize(bool showColumn1, bool showColumn2, bool showColumn3, bool showTree, bool showList, bool showBranchesFilter, bool showLeavesFilter, bool showSelectedListOnRight, bool showSelectedListOnBelow, bool nodeIdentificationPanelVisible)
        {
            // The tree column's minimum height is the requested tree box minimum plus the panel's
            // own chrome. The chrome is treePanel's height minus the currently shown tree view and
            // filter heights. For example, 100 + 300 - 250 - 30 = 120.
            int treeHeight = _options.TreeBoxMinimumHeight + treePanel.Height
                    - (showTree ? nodesTreeView.Height : 0)
                    - (showBranchesFilter ? branchesFilterPanel.Height : 0);

            int leavesHeight = _options.ListBoxMinimumHeight + listPanel.Height
                    - (showList ? nodesListView.Height : 0)
                    - (showLeavesFilter ? leavesFilterPanel.Height : 0);

            int selectedListHeight = _options.SelectedListBoxMinimumHeight + selectedNodesPanel.Height -
                                     selectedNodesListView.Height;

            // The width adds each shown column's minimum width and horizontal margins. A splitter
            // is counted only between two shown columns, and the tool bar's width is added when it
            // is docked inside the middle panel.
            int width = (showColumn1 ? treePanel.MinimumSize.Width + treePanel.Margin.Left + treePanel.Margin.Right : 0)
                    + ((showColumn1 && (showColumn2 || showColumn3)) ? treePanelSplitter.Width : 0)
                    + (showColumn2 ? listPanel.MinimumSize.Width + listPanel.Margin.Left + listPanel.Margin.Right : 0)
                    + ((showColumn2 && showColumn3 != false) ? listSplitter.Width : 0)
                    + (showColumn3 ? (selectedRightPanel.MinimumSize.Width + selectedNodesPanel.Margin.Left + selectedNodesPanel.Margin.Right) : 0)
                    + (toolStrip1.Parent == middlePanel ? toolStrip1.Width : 0);

            // A negative box minimum contributes 0. A shown filter adds its splitter's MinSize as
            // its reserved height.
            int middlePanelSectionHeight =
                (showTree ? (_options.TreeBoxMinimumHeight < 0 ? 0 : treeHeight) : 0) +
                (_brancheFilterSplitterVisible ? brancheFilterSplitter.Height : 0) +
                (showBranchesFilter ? brancheFilterSplitter.MinSize : 0);

            int middlePanelLeavesSectionHeight =
                (showList ? (_options.ListBoxMinimumHeight < 0 ? 0 : leavesHeight) : 0) +
                (_leafFilterSplitterVisible ? leafFilterSplitter.Height : 0) +
                (showLeavesFilter ? leafFilterSplitter.MinSize : 0);

            int middleSelectedListOnRightHeight = showSelectedListOnRight ? (_options.SelectedListBoxMinimumHeight < 0 ? 0 : selectedListHeight) : 0;

            // The columns sit side by side, so the middle area needs the tallest of the three
            // column minimums.
            int minimumMiddleHeight = middlePanelSectionHeight > middlePanelLeavesSectionHeight ? middlePanelSectionHeight : middlePanelLeavesSectionHeight;
            if (minimumMiddleHeight < middleSelectedListOnRightHeight)
                minimumMiddleHeight = middleSelectedListOnRightHeight;

            if (_options.ShowToolBar && (toolStrip1.Parent == middlePanel))
            {
                if ((toolStrip1.Dock == DockStyle.Left) || (toolStrip1.Dock == DockStyle.Right))
                    minimumMiddleHeight = Math.Max(minimumMiddleHeight, toolStrip1.MinimumSize.Height);
            }

            // The parts stacked vertically are summed: tool bar, top panel and splitter, middle
            // area, selected list below and its splitter, node panel and splitter, bottom panel
            // and splitter, and status bar.
            int height = (_options.ShowToolBar && (toolStrip1.Parent == this) && ((toolStrip1.Dock == DockStyle.Top) || (toolStrip1.Dock == DockStyle.Bottom)) ? toolStrip1.Height : 0) +
                    ((_options.ShowFormInformationLabel || _options.ShowFormInformationBox) ? topPanel.MinimumSize.Height : 0) +
                    (_topSplitterVisible ? topSplitter.Height : 0) +
                    minimumMiddleHeight +
                    (showSelectedListOnBelow ? selectedBottomPanel.MinimumSize.Height : 0) +
                    (_selectedBottomSplitterVisible ? selectedBottomSplitter.Height : 0) +
                    ((_options.ShowNodeInformationLabel || _options.ShowNodeInformationBox || nodeIdentificationPanelVisible) ? nodePanel.MinimumSize.Height : 0) +
                    (_nodeSplitterVisible ? nodeSplitter.Height : 0) +
                    ((_options.ShowErrorsLabel || _options.ShowErrorsBox || _showButtons) ? bottomPanel.MinimumSize.Height : 0) +
                    (_bottomSplitterVisible ? bottomSplitter.Height : 0) +
                    (_options.ShowStatusBar ? statusStrip1.Height : 0);

            // A side-docked tool bar on the form spans the full height, so the total height must
            // be at least the strip's minimum height. A top- or bottom-docked one likewise sets
            // the lowest allowed width.
            if (_options.ShowToolBar && (toolStrip1.Parent == this))
            {
                if ((toolStrip1.Dock == DockStyle.Left) || (toolStrip1.Dock == DockStyle.Right))
                    height = Math.Max(height, toolStrip1.MinimumSize.Height);
            }

            if (_options.ShowToolBar && (toolStrip1.Parent == this))
            {
                if ((toolStrip1.Dock == DockStyle.Top) || (toolStrip1.Dock == DockStyle.Bottom))
                    width = Math.Max(width, toolStrip1.MinimumSize.Width);
            }

            // Each Splitter's MinSize keeps its docked panel at its minimum height. MinExtra keeps
            // the middle area at least minimumMiddleHeight while the user drags.
            topSplitter.MinSize = topPanel.MinimumSize.Height;
            nodeSplitter.MinSize = nodePanel.MinimumSize.Height;
            bottomSplitter.MinSize = bottomPanel.MinimumSize.Height;
            topSplitter.MinExtra = minimumMiddleHeight;
            selectedBottomSplitter.MinExtra = minimumMiddleHeight;
            middlePanel.MinimumSize = new Size(middlePanel.MinimumSize.Width, minimumMiddleHeight);
            nodeSplitter.MinExtra = minimumMiddleHeight;
            bottomSplitter.MinExtra = minimumMiddleHeight;

            // OnMinimumSizeChanged is raised after MinimumSize is assigned, so listeners see the
            // new value.
            MinimumSize = new Size(width, height);
            OnMinimumSizeChanged();
        }

        /// <summary>
        /// Applies the stored column widths to the tree, list and right-hand selected panels.
        /// _middlePanelSizeChanging is held true throughout, so GetSizeMiddleSubPanel ignores the
        /// resize events this causes and does not overwrite the stored widths.
        /// </summary>
        private void SetSizeMiddleSubPanels(bool treePanelVisible, bool listPanelVisible, bool treeSplitterVisible, bool listSplitterVisible)
        {
            _middlePanelSizeChanging = true;

            int allWidth = middlePanel.Width - _middlePanelReservedWidth;
            if (allWidth < 0)
                allWidth = 0;

            int splittersWidth = (treeSplitterVisible ? treePanelSplitter.Width : 0) + (listSplitterVisible ? listSplitter.Width : 0);
            // Each panel's maximum is the middle width minus what the others need. The tree's
            // maximum subtracts the list's and selected panel's minimum widths; the later panels
            // subtract the widths actually given to the earlier ones, so the call order matters.
            int maxWidth = middlePanel.Width - listPanel.MinimumSize.Width - selectedRightPanel.MinimumSize.Width - splittersWidth;
            SetSizeMiddleSubPanel(treePanel, _treePanelWidth, allWidth, 0, maxWidth, treeSplitterVisible ? treePanelSplitter : null);
            maxWidth = middlePanel.Width - (treePanelVisible ? treePanel.Width : 0) - selectedRightPanel.MinimumSize.Width - splittersWidth;
            SetSizeMiddleSubPanel(listPanel, _listPanelWidth, allWidth, 0, maxWidth, listSplitterVisible ? listSplitter : null);
            maxWidth = middlePanel.Width - (treePanelVisible ? treePanel.Width : 0) - (listPanelVisible ? listPanel.Width : 0) - splittersWidth;
            // The selected panel's width also reserves room for selectedButtonsPanel. It has no
            // splitter, so its Width is set directly.
            SetSizeMiddleSubPanel(selectedRightPanel, _selectedPanelWidth, allWidth, selectedButtonsPanel.Width, maxWidth, null);

            _middlePanelSizeChanging = false;
        }

        /// <summary>
        /// Resolves a stored width: 0 leaves the panel alone, positive values are pixels, and
        /// negative values are percentages of allWidth. Padding and addWidth are added, and the
        /// result is capped at maxWidth, which is floored at 0. For example, -30 with allWidth 600
        /// gives 180, plus 3 + 3 padding gives 186.
        /// </summary>
        private static void SetSizeMiddleSubPanel([NotNull] Control panel, int width, int allWidth, int addWidth, int maxWidth, [CanBeNull] Splitter splitter)
        {
            if (width == 0)
                return;
            if (width < 0)
            {
                if (allWidth == 0)
                    return;
                width = -width * allWidth / 100;
            }
            width = Math.Min(width + panel.Padding.Left + panel.Padding.Right + addWidth, maxWidth < 0 ? 0 : maxWidth);
            // With a splitter, its SplitPosition is moved so the splitter resizes the panel.
            // Without one, the panel's Width is set directly.
            if (splitter != null)
                splitter.SplitPosition = width;
            else
                panel.Width = width;
        }

        /// <summary>
        /// Inverse of SetSizeMiddleSubPanel, run after the user resizes a column. The stored width
        /// keeps its form: a positive value is replaced by the new content width in pixels, and a
        /// negative one by the rounded negative percentage. Zero, a non-positive content width or
        /// an empty middle area leave it unchanged.
        /// </summary>
        private void GetSizeMiddleSubPanel([NotNull] Control panel, int addWidth, ref int width)
        {
            if (_middlePanelSizeChanging)
                return;
            if (width == 0)
                return;
            int panelWidth = panel.Width - panel.Padding.Left - panel.Padding.Right - addWidth;
            if (panelWidth <= 0)
                return;
            if (width > 0)
            {
                width = panelWidth;
                return;
            }
            int allWidth = middlePanel.Width - _middlePanelReservedWidth;
            if (allWidth <= 0)
                return;
            // Adding half of allWidth before dividing rounds to the nearest percent. For example,
            // 180 of 600 gives -(18000 + 300) / 600 = -30.
            width = -(panelWidth * 100 + (allWidth / 2)) / allWidth;
        }

        /// <summary>
        /// Docks a shown control at the requested edge. A hidden control is moved to a
        /// perpendicular edge: Left or Right become Bottom, and Top or Bottom become Right. Any
        /// other requested dock leaves the hidden control's dock unchanged.
        /// </summary>
        private static void SetVisibleAndDock([NotNull] Control control, bool visible, DockStyle visibleDock)
        {
            // The dock is assigned before Visible is set to true, so the control appears directly
            // at its intended edge.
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
    }
}
