/*
 * Lays out a browsing control from its options by choosing which bands are shown, where the tool
 * bar docks, how much padding each band gets and how tall panels and splitters must be.
 * GetTopAndBottomControl finds the top-most and bottom-most visible bands as codes, and the caller
 * turns these into the isTop, isBottom, below-tool-bar and above-status-bar flags that the panel
 * methods use for padding and splitter visibility. The OptionsChangedSet methods write panel
 * sizes, minimum sizes and splitter flags into shared fields and controls.
 * OptionsChangedSetFormMinSize then reads those values to build the minimum size of the whole
 * control, so it sees whatever the panel methods last set. Defining CODE_ANALYSIS keeps the
 * SuppressMessage attributes, which are conditional on that symbol.
 */
#define CODE_ANALYSIS

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Microsoft.Win32;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.ComponentModel.Design.Serialization;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing.Design;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using static BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils;


namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Implements browsing user control, when browsing comprises a tree or a list.
    /// </summary>
    internal partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl,
        IBrowseErrorsProducer, IBrowsePresentationHost
    {
        /// <summary>
        /// Band codes: 0 none, 1 tool bar, 2 form information, 3 columns, 4 selected list below, 5
        /// node information, 6 node identification, 7 errors, 8 status bar. The tool bar counts as
        /// band 1 only when docked TopOnForm (for the top) or BottomOnForm (for the bottom); any
        /// other location never yields 1.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void GetTopAndBottomControl(
            bool showColumns, bool showSelectedBelow,
            out int topControl, out int bottomControl,
            out int controlBelowToolBar, out int controlAbovestatusBar)
        {
            // Takes the first visible band going down the form. For example, with no top tool bar
            // and no form information but showColumns true, topControl is 3. With nothing shown it
            // stays 0.
            topControl = 0;
            if (_options.ShowToolBar && _options.ToolBarLocation == BrowseNodesToolBarLocation.TopOnForm)
                topControl = 1;
            else if (_options.ShowFormInformationBox || _options.ShowFormInformationLabel)
                topControl = 2;
            else if (showColumns)
                topControl = 3;
            else if (showSelectedBelow)
                topControl = 4;
            else if (_options.ShowNodeInformationBox || _options.ShowNodeInformationLabel)
                topControl = 5;
            else if (_options.ShowNodeIdentificationBox || _options.ShowNodeIdentificationLabel)
                topControl = 6;
            else
                if (_options.ShowErrorsBox | _options.ShowErrorsLabel)
                    topControl = 7;
                else 
                    if (_options.ShowStatusBar)
                        topControl = 8;

            // Only found when the tool bar is the top band. It repeats the top search without the
            // tool bar, so a top tool bar with no form information, showColumns false and
            // showSelectedBelow true gives 4.
            controlBelowToolBar = 0;
            if (topControl == 1)
            {
                if (_options.ShowFormInformationBox || _options.ShowFormInformationLabel)
                    controlBelowToolBar = 2;
                else if (showColumns)
                    controlBelowToolBar = 3;
                else if (showSelectedBelow)
                    controlBelowToolBar = 4;
                else if (_options.ShowNodeInformationBox || _options.ShowNodeInformationLabel)
                    controlBelowToolBar = 5;
                else if (_options.ShowNodeIdentificationBox || _options.ShowNodeIdentificationLabel)
                    controlBelowToolBar = 6;
                else
                    if (_options.ShowErrorsBox | _options.ShowErrorsLabel)
                        controlBelowToolBar = 7;
                    else
                        if (_options.ShowStatusBar)
                            controlBelowToolBar = 8;
            }

            // Searches upward from the bottom, and the status bar beats a BottomOnForm tool bar.
            // The order mirrors the top search, but the tool bar comes right after the status bar.
            bottomControl = 0;
            if (_options.ShowStatusBar)
                bottomControl = 8;
            else if (_options.ShowToolBar && _options.ToolBarLocation == BrowseNodesToolBarLocation.BottomOnForm)
                bottomControl = 1;
            else if (_options.ShowErrorsBox | _options.ShowErrorsLabel)
                bottomControl = 7;
            else if (_options.ShowNodeIdentificationBox || _options.ShowNodeIdentificationLabel)
                bottomControl = 6;
            else if (_options.ShowNodeInformationBox || _options.ShowNodeInformationLabel)
                bottomControl = 5;
            else if (showSelectedBelow)
                bottomControl = 4;
            else if (showColumns)
                bottomControl = 3;
            else if (_options.ShowFormInformationBox || _options.ShowFormInformationLabel)
                bottomControl = 2;

            // Only found when the status bar is the bottom band. A shown status bar plus a
            // BottomOnForm tool bar gives bottomControl 8 and controlAbovestatusBar 1.
            controlAbovestatusBar = 0;
            if (bottomControl == 8)
            {
                if (_options.ShowToolBar && _options.ToolBarLocation == BrowseNodesToolBarLocation.BottomOnForm)
                    controlAbovestatusBar = 1;
                else if (_options.ShowErrorsBox | _options.ShowErrorsLabel)
                    controlAbovestatusBar = 7;
                else if (_options.ShowNodeIdentificationBox || _options.ShowNodeIdentificationLabel)
                    controlAbovestatusBar = 6;
                else if (_options.ShowNodeInformationBox || _options.ShowNodeInformationLabel)
                    controlAbovestatusBar = 5;
                else if (showSelectedBelow)
                    controlAbovestatusBar = 4;
                else if (showColumns)
                    controlAbovestatusBar = 3;
                else if (_options.ShowFormInformationBox || _options.ShowFormInformationLabel)
                    controlAbovestatusBar = 2;
            }
        }

        /// <summary>
        /// Shows the tool bar, its buttons and the matching menu items, then moves the tool bar to
        /// the panel and side named by ToolBarLocation. It must run before
        /// OptionsChangedSetToolBarSize, which reads the Dock and Parent set here.
        /// </summary>
        private void OptionsChangedSetToolBar()
        {
            // A zero Size as a maximum means no limit in Windows Forms. Clearing both limits drops
            // the fixed length that OptionsChangedSetToolBarSize set on a previous pass.
            toolStrip1.MinimumSize = new System.Drawing.Size(0, 0);
            toolStrip1.MaximumSize = new System.Drawing.Size(0, 0);

            toolStrip1.Visible = _options.ShowToolBar;

            // Only refresh, delete and up have menu items that follow the button options; the
            // back, forward and tools buttons have none here.
            refreshToolStripButton.Visible = _options.ShowRefreshButton;
            backToolStripButton1.Visible = _options.ShowBackwardButton;
            forwardToolStripButton1.Visible = _options.ShowForwardButton;
            deleteNodeToolStripButton.Visible = _options.ShowDeleteButton;
            toolsToolStripDropDownButton.Visible = _options.ShowToolsButton;
            upToolStripButton.Visible = _options.ShowUpButton;

            refreshToolStripMenuItem.Visible = _options.ShowRefreshButton;
            deleteNodeToolStripMenuItem.Visible = _options.ShowDeleteButton;
            upToolStripMenuItem.Visible = _options.ShowUpButton;

            // If ToolBarLocation matches no case, dockControl stays null, so the tool bar keeps
            // its parent and is docked Top.
            DockStyle dock = DockStyle.Top;
            Control dockControl = null;

            // Reset
            toolStrip1.Dock = DockStyle.None;
            // When the tool bar is hidden, it is left undocked in whatever parent it had.
            if (_options.ShowToolBar)
            {
                // Starts from one button plus 3 pixels each way, so docking stretches it along its
                // edge and keeps it thin across. A 23 by 22 button gives 26 by 25.
                toolStrip1.AutoSize = false;
                toolStrip1.Size = new System.Drawing.Size(
                    refreshToolStripButton.Width + 3, refreshToolStripButton.Height + 3);

                switch (_options.ToolBarLocation)
                {
                    case BrowseNodesToolBarLocation.BottomOnForm:
                        dockControl = this;
                        dock = DockStyle.Bottom;
                        break;
                    case BrowseNodesToolBarLocation.LeftOnErrorPanel:
                        dockControl = bottomPanel;
                        dock = DockStyle.Left;
                        break;
                    case BrowseNodesToolBarLocation.LeftOnForm:
                        dockControl = this;
                        dock = DockStyle.Left;
                        break;
                    case BrowseNodesToolBarLocation.LeftOnFormInformationPanel:
                        dockControl = topPanel;
                        dock = DockStyle.Left;
                        break;
                    case BrowseNodesToolBarLocation.LeftOnNodeInformationPanel:
                        dockControl = nodePanel;
                        dock = DockStyle.Left;
                        break;
                    case BrowseNodesToolBarLocation.LeftOnTree:
                        dockControl = middlePanel;
                        dock = DockStyle.Left;
                        break;
                    case BrowseNodesToolBarLocation.RightOnForm:
                        dockControl = this;
                        dock = DockStyle.Right;
                        break;
                    case BrowseNodesToolBarLocation.RightOnFormInformationPanel:
                        dockControl = topPanel;
                        dock = DockStyle.Right;
                        break;
                    case BrowseNodesToolBarLocation.RightOnList:
                        dockControl = middlePanel;
                        dock = DockStyle.Right;
                        break;
                    case BrowseNodesToolBarLocation.RightOnNodeInformationPanel:
                        dockControl = nodePanel;
                        dock = DockStyle.Right;
                        break;
                    case BrowseNodesToolBarLocation.TopOnButtonPanel:
                        dockControl = buttonsPanel;
                        dock = DockStyle.Top;
                        break;
                    case BrowseNodesToolBarLocation.TopOnForm:
                        dockControl = this;
                        dock = DockStyle.Top;
                        break;
                }

                // Adding to another Controls collection removes the tool bar from its old parent.
                // A null dockControl cannot happen for a known location.
                if (!ReferenceEquals(toolStrip1.Parent, dockControl) && ObjectUtilities.IsNotNull(dockControl))
                    dockControl.Controls.Add(toolStrip1);
                // Dock is applied after the move, so the tool bar docks against its new parent's
                // edge.
                if (toolStrip1.Dock != dock)
                    toolStrip1.Dock = dock;
            }

            // The four add-new controls are shown together whenever either branches or leaves may
            // be added.
            bool addNewVisible = _options.ShowAddNewBranches || _options.ShowAddNewLeaves;
            addNewNodeTypeStripComboBox.Visible = addNewVisible;
            addNewNodeToolStripButton.Visible = addNewVisible;
            addNewNodeTypeToolStripComboBox.Visible = addNewVisible;
            addNewNodeToolStripMenuItem.Visible = addNewVisible;
        }

        /// <summary>
        /// Fixes the tool bar's length along the edge it is docked to, and grows its parent panel
        /// to hold it. A negative option leaves that length free. It relies on Dock and Parent
        /// already being set by OptionsChangedSetToolBar.
        /// </summary>
        private void OptionsChangedSetToolBarSize()
        {
            if (_options.ShowToolBar)
            {
                int i = _options.ToolBarVerticalHeight;
                if (toolStrip1.Dock == DockStyle.Left || toolStrip1.Dock == DockStyle.Right)
                {
                    // Equal minimum and maximum heights pin the side tool bar to exactly i pixels.
                    // A parent panel shorter than that is grown, so 200 on a 150 pixel panel makes
                    // it 200. The control itself is skipped, because OptionsChangedSetFormMinSize
                    // covers it through MinimumSize.
                    if (i >= 0)
                    {
                        toolStrip1.MaximumSize = new Size(toolStrip1.Width, i);
                        toolStrip1.MinimumSize = new Size(toolStrip1.Width, i);
                        Control parent = toolStrip1.Parent;
                        if (parent != null)
                            if (parent != this && parent.Height < i)
                            {
                                parent.AutoSize = false;
                                parent.Size = new Size(parent.Width, i);
                            }
                    }
                }

                int j = _options.ToolBarHorizontalWidth;
                if (toolStrip1.Dock == DockStyle.Top || toolStrip1.Dock == DockStyle.Bottom)
                {
                    // Same as the vertical case, but it pins the width of a top or bottom tool bar
                    // and widens a narrower parent panel.
                    if (j >= 0)
                    {
                        toolStrip1.MaximumSize = new Size(j, toolStrip1.Height);
                        toolStrip1.MinimumSize = new Size(j, toolStrip1.Height);
                        Control parent = toolStrip1.Parent;
                        if (parent != null)
                            if (parent != this && parent.Width < j)
                            {
                                parent.AutoSize = false;
                                parent.Size = new Size(j, parent.Height);
                            }
                    }
                }
                // The buttons panel's minimum height is replaced by OK button plus tool bar. The
                // other panels only have their minimum height raised, never lowered, so it is at
                // least the tool bar's.
                if (ReferenceEquals(toolStrip1.Parent, buttonsPanel))
                    buttonsPanel.MinimumSize = new Size(buttonsPanel.MinimumSize.Width, okButton.Height + toolStrip1.Height);
                if (ReferenceEquals(toolStrip1.Parent, bottomPanel))
                    if (toolStrip1.MinimumSize.Height > bottomPanel.MinimumSize.Height)
                        bottomPanel.MinimumSize = new Size(bottomPanel.MinimumSize.Width, toolStrip1.MinimumSize.Height);
                if (ReferenceEquals(toolStrip1.Parent, topPanel))
                    if (toolStrip1.MinimumSize.Height > topPanel.MinimumSize.Height)
                        topPanel.MinimumSize = new Size(topPanel.MinimumSize.Width, toolStrip1.MinimumSize.Height);
                if (ReferenceEquals(toolStrip1.Parent, nodePanel))
                    if (toolStrip1.MinimumSize.Height > nodePanel.MinimumSize.Height)
                        nodePanel.MinimumSize = new Size(nodePanel.MinimumSize.Width, toolStrip1.MinimumSize.Height);
            }
        }

        /// <summary>
        /// Both status lights follow one option, so they are shown or hidden together.
        /// </summary>
        private void OptionsChangedSetStatusBar()
        {
            SetVisibleAndDock(statusStrip1, _options.ShowStatusBar, DockStyle.Bottom);
            statusToolStripStatusLabel.Visible = _options.ShowStatusInformation;
            statusLightNoBusyToolStripStatusLabel.Visible = _options.ShowStatusLights;
            statusLightBusyToolStripStatusLabel.Visible = _options.ShowStatusLights;
            _delayForDisplayingStatusText = _options.DelayForDisplayingStatusText;

            RefreshStatusSizingGrip();
        }

        /// <summary>
        /// A null ShowStatusSizingGrip means automatic: the grip is shown only when the status
        /// strip's bottom-right corner is the bottom-right corner of the enclosing form's client
        /// area.
        /// </summary>
        private void RefreshStatusSizingGrip()
        {
            bool? showStatusSizingGrip = _options.ShowStatusSizingGrip;
            if (!showStatusSizingGrip.HasValue)
            {
                // Automatically determine whether the parent form is such a size that it needs the gripper.
                showStatusSizingGrip = false;

                // Begins at the strip's bottom-right corner in its own coordinates. Each Offset by
                // a control's Location moves the point into that control's parent's coordinates.
                Point absolutePosition = new System.Drawing.Point(statusStrip1.Width, statusStrip1.Height);

                Control control = statusStrip1;
                while (control != null)
                {
                    Form form = control as Form;
                    if (form != null)
                    {
                        // For example, a 300 by 22 strip at (0, 378) inside a control at (0, 0),
                        // on a form whose client area is 300 by 400, reaches (300, 400), so the
                        // grip is shown. If no Form is found, the grip stays off.
                        showStatusSizingGrip = (form.ClientSize.Width == absolutePosition.X) &&
                            (form.ClientSize.Height == absolutePosition.Y);
                        break;
                    }
                    absolutePosition.Offset(control.Location);
                    control = control.Parent;
                }
            }
            statusStrip1.SizingGrip = showStatusSizingGrip.Value;
        }

        /// <summary>
        /// The form information band docks Top. Its splitter is shown only when the band is
        /// visible, its height may vary, and it is not also the bottom-most band.
        /// </summary>
        private void OptionsChangedSetFormInformationPanel(bool isTop, bool isBottom)
        {
            SetVisibleAndDock(topPanel,
                _options.ShowFormInformationLabel || _options.ShowFormInformationBox, DockStyle.Top);
            _topSplitterVisible = (_options.ShowFormInformationLabel || _options.ShowFormInformationBox) &&
                _options.FormInformationVariableHeightAllowed && !isBottom;
            SetVisibleAndDock(topSplitter, _topSplitterVisible, DockStyle.Top);
            topSplitter.BackColor = _options.SplitterBackColor;
            // The left and right padding drop to 3 when a side tool bar on the form already
            // borders the band. The top uses the interior padding only for the top-most band. The
            // bottom is 0 under a splitter, the interior padding for the bottom-most band, and 3
            // otherwise.
            formInformationPanel.Padding = new Padding(
                _options.ShowToolBar && _options.ToolBarLocation == BrowseNodesToolBarLocation.LeftOnForm ? 3 : _interiorPadding.Left,
                isTop ? _interiorPadding.Top : 3,
                _options.ShowToolBar && _options.ToolBarLocation == BrowseNodesToolBarLocation.RightOnForm ? 3 : _interiorPadding.Right,
                _topSplitterVisible ? 0 : (isBottom ? _interiorPadding.Bottom : 3));
            formInformationPanel.Visible = _options.ShowFormInformationLabel || _options.ShowFormInformationBox;
            formInformationLabel.Visible = _options.ShowFormInformationLabel;
            formInformationRichTextBox.Visible = _options.ShowFormInformationBox;
#pragma warning disable CS0618 // Type or member is obsolete
            // A non-negative FormInformationBoxHeight fixes the box height. The panel height
            // changes by the difference between the wanted and current box heights, so the rest of
            // the panel keeps its size. A panel of 120 with a box of 90 and an option of 60
            // becomes 90, both as height and as minimum.
            if (_options.FormInformationBoxHeight >= 0)
#pragma warning restore CS0618 // Type or member is obsolete
            {
#pragma warning disable CS0618 // Type or member is obsolete
                int topPanelHeightRequired = topPanel.Height + _options.FormInformationBoxHeight - formInformationRichTextBox.Height;
#pragma warning restore CS0618 // Type or member is obsolete
                topPanel.Height = topPanelHeightRequired;
                topPanel.MinimumSize = new Size(topPanel.MinimumSize.Width, topPanelHeightRequired);
            }
            else
            {
                // Without a fixed height, the minimum allows a 100 pixel box. The height is forced
                // only when there is no splitter, so with a splitter the current height is kept.
                int topPanelMinimumHeightRequired = topPanel.Height + 100 - formInformationRichTextBox.Height;
                if (!_topSplitterVisible)
                    topPanel.Height = topPanelMinimumHeightRequired;
                topPanel.MinimumSize = new Size(topPanel.MinimumSize.Width, topPanelMinimumHeightRequired);
            }
            formInformationRichTextBox.DetectUrls = _options.DetectUrlsInRichTextBox;
        }

        /// <summary>
        /// The node band docks Bottom and also holds the identification panel, so it is shown when
        /// either part is. Its splitter needs node information, a variable height, and a band that
        /// is neither directly below the tool bar nor top-most.
        /// </summary>
        private void OptionsChangedSetNodeInformationPanel(
            bool nodeIdentificationPanelVisible, bool isTop, bool isBottom, bool isBellowToolBar, bool isAboveStatusBar)
        {
            SetVisibleAndDock(nodePanel,
                (_options.ShowNodeInformationLabel || _options.ShowNodeInformationBox) |
                nodeIdentificationPanelVisible, DockStyle.Bottom);
            nodeInformationPanel.Visible = _options.ShowNodeInformationLabel || _options.ShowNodeInformationBox;
            _nodeSplitterVisible = (_options.ShowNodeInformationLabel || _options.ShowNodeInformationBox) &&
                (_options.NodeInformationVariableHeightAllowed && !isBellowToolBar) && !isTop;
            SetVisibleAndDock(nodeSplitter, _nodeSplitterVisible, DockStyle.Bottom);
            // The bottom padding is the interior padding when the band is bottom-most, 3 when it
            // sits right above the status bar, and 0 otherwise. The top is 0 under a visible
            // splitter.
            nodeInformationPanel.Padding = new Padding(
                _options.ShowToolBar &&
                (_options.ToolBarLocation == BrowseNodesToolBarLocation.LeftOnNodeInformationPanel ||
                _options.ToolBarLocation == BrowseNodesToolBarLocation.LeftOnForm) ? 3 : _interiorPadding.Left,
                _nodeSplitterVisible ? 0 : (isTop ? _interiorPadding.Top : 3),
                _options.ShowToolBar &&
                (_options.ToolBarLocation == BrowseNodesToolBarLocation.RightOnNodeInformationPanel ||
                _options.ToolBarLocation == BrowseNodesToolBarLocation.RightOnForm) ? 3 : _interiorPadding.Right, 
                isBottom ? _interiorPadding.Bottom : (isAboveStatusBar ? 3 : 0));
            nodeSplitter.BackColor = _options.SplitterBackColor;
            nodeInformationLabel.Visible = _options.ShowNodeInformationLabel;
            nodeInformationRichTextBox.Visible = _options.ShowNodeInformationBox;
            nodeInformationRtfPanel.Visible = _options.ShowNodeInformationBox;
            // The minimum is cleared first, so an old larger minimum cannot stop the panel from
            // taking a smaller new height.
            nodePanel.MinimumSize = new Size(0, 0);
#pragma warning disable CS0618 // Type or member is obsolete
            if (_options.ShowNodeInformationBox)
#pragma warning restore CS0618 // Type or member is obsolete
            {
#pragma warning disable CS0618 // Type or member is obsolete
                // Uses the same arithmetic as the form panel. SplitPosition is set to the same
                // height, so the splitter matches the panel it sizes.
                if (_options.NodeInformationBoxHeight >= 0)
#pragma warning restore CS0618 // Type or member is obsolete
                {
#pragma warning disable CS0618 // Type or member is obsolete
                    int nodeHeightRequired =
                        nodePanel.Height + _options.NodeInformationBoxHeight - nodeInformationRichTextBox.Height;
#pragma warning restore CS0618 // Type or member is obsolete
                    nodePanel.Height = nodeHeightRequired;
                    nodePanel.MinimumSize = new Size(nodePanel.MinimumSize.Width, nodeHeightRequired);
                    nodeSplitter.SplitPosition = nodeHeightRequired;
                }
                else
                {
                    int nodeMinimumHeightRequired = nodePanel.Height + 100 - nodeInformationRichTextBox.Height;

                    nodePanel.Height = nodeMinimumHeightRequired;
                    nodePanel.MinimumSize = new Size(nodePanel.MinimumSize.Width, nodeMinimumHeightRequired);
                    nodeSplitter.SplitPosition = nodeMinimumHeightRequired;
                }
            }
            else if (nodeIdentificationPanelVisible)
            {
                // With only the identification panel, the band is just tall enough for it. Top
                // padding 3, bottom 0 and a 24 pixel panel give 27. If neither part is shown, the
                // minimum stays 0 and the height is untouched.
                int nodeMinimumHeightRequired = nodePanel.Padding.Top + 
                    nodePanel.Padding.Bottom + nodeIdentificationPanel.Height;
                nodePanel.Height = nodeMinimumHeightRequired;
                nodePanel.MinimumSize = new Size(nodePanel.MinimumSize.Width, nodeMinimumHeightRequired);
                nodeSplitter.SplitPosition = nodeMinimumHeightRequired;
            }
            nodeInformationRichTextBox.DetectUrls = _options.DetectUrlsInRichTextBox;
        }

        /// <summary>
        /// Builds the branch and leaf masks for the tree and the list from their options, with both
        /// off giving None. It then passes each mask to the view's sorter, but only when that
        /// sorter is the browse comparer type.
        /// </summary>
        private void OptionsChangedSetKinds()
        {
            _showTreeNodeKinds = BrowseNodeKinds.None;
            if (_options.ShowTreeWithBranches)
                _showTreeNodeKinds |= BrowseNodeKinds.Branch;
            if (_options.ShowTreeWithLeaves)
                _showTreeNodeKinds |= BrowseNodeKinds.Leaf;
            {
                // The bare braces scope each comparer variable, which lets the same name be reused
                // for the list and the selected list.
                var browseTreeNodeComparer = nodesTreeView.TreeViewNodeSorter as BrowseTreeNodeComparer;
                if (browseTreeNodeComparer != null)
                    browseTreeNodeComparer.KindsMask = _showTreeNodeKinds;
            }

            _showListNodeKinds = BrowseNodeKinds.None;
            if (_options.ShowListWithBranches)
                _showListNodeKinds |= BrowseNodeKinds.Branch;
            if (_options.ShowListWithLeaves)
                _showListNodeKinds |= BrowseNodeKinds.Leaf;
            {
                var browseListViewItemComparer = nodesListView.ListViewItemSorter as BrowseListViewItemComparer;
                if (browseListViewItemComparer != null)
                    browseListViewItemComparer.KindsMask = _showListNodeKinds;
            }

            {
                // The selected list gets None when SortSelectedBranchesFirst is set; otherwise it
                // gets _allowedSelectedKinds.
                var browseListViewItemComparer = selectedNodesListView.ListViewItemSorter as BrowseListViewItemComparer;
                if (browseListViewItemComparer != null)
                    browseListViewItemComparer.KindsMask =
                        _options.SortSelectedBranchesFirst ? BrowseNodeKinds.None : _allowedSelectedKinds;
            }
        }

        /// <summary>
        /// Adds up the minimum widths and heights of all visible bands and columns and sets the
        /// control's MinimumSize from them. It also gives each splitter a MinSize for its own panel
        /// and a MinExtra that protects the middle area. It reads the splitter flags and panel
        /// minimums left by the other layout methods.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void OptionsChangedSetFormMinSize(
            bool showColumn1, bool showColumn2, bool showColumn3,
            bool showTree, bool showList, bool showBranchesFilter, bool showLeavesFilter,
            bool showSelectedListOnRight, bool showSelectedListOnBelow,
            bool nodeIdentificationPanelVisible)
        {
            // The option is the minimum for the tree box itself, so the panel's other contents are
            // added on top. Option 100, panel 300, tree 250 and filter 30 give 120.
            int treePanelHeightRequired =
                _options.TreeBoxMinimumHeight +
                    treePanel.Height - (showTree ? nodesTreeView.Height : 0) - (showBranchesFilter ? branchesFilterPanel.Height : 0);
            int listPanelHeightRequired =
                _options.ListBoxMinimumHeight +
                    listPanel.Height - (showList ? nodesListView.Height : 0) - (showLeavesFilter ? leavesFilterPanel.Height : 0);
            int selectedListPanelHeightRequired = _options.SelectedListBoxMinimumHeight +
                selectedNodesPanel.Height - selectedNodesListView.Height;
            // In C#, | binds tighter than &&, so the tree splitter counts when column 1 is shown
            // with column 2 or column 3. The list splitter counts only between columns 2 and 3. A
            // tool bar docked in the middle panel adds its width whatever its side.
            int middleMinimumWidthRequired =
                (showColumn1 ? treePanel.MinimumSize.Width + treePanel.Margin.Left + treePanel.Margin.Right : 0) +
                (showColumn1 && showColumn2 | showColumn3 ? treePanelSplitter.Width : 0) +
                (showColumn2 ? listPanel.MinimumSize.Width + listPanel.Margin.Left + listPanel.Margin.Right : 0) +
                (showColumn2 & showColumn3 ? listSplitter.Width : 0) +
                (showColumn3 ? selectedRightPanel.MinimumSize.Width + selectedNodesPanel.Margin.Left + selectedNodesPanel.Margin.Right : 0) +
                (ReferenceEquals(toolStrip1.Parent, middlePanel) ? toolStrip1.Width : 0);
            // A negative box minimum makes that box add nothing, though the filter splitter height
            // and its MinSize still count.
            int treeColumnMinimumHeightRequired =
                (showTree ? _options.TreeBoxMinimumHeight < 0 ? 0 : treePanelHeightRequired : 0) +
                (_brancheFilterSplitterVisible ? brancheFilterSplitter.Height : 0) + (showBranchesFilter ? brancheFilterSplitter.MinSize : 0);
            int listColumnMinimumHeightRequired =
                (showList ? _options.ListBoxMinimumHeight < 0 ? 0 : listPanelHeightRequired : 0) +
                (_leafFilterSplitterVisible ? leafFilterSplitter.Height : 0) + (showLeavesFilter ? leafFilterSplitter.MinSize : 0);
            int middleColumnMinimumHeightRight =
                showSelectedListOnRight ?
                    _options.SelectedListBoxMinimumHeight < 0 ? 0 : selectedListPanelHeightRequired : 0;
            // The middle needs the tallest of the tree column, the list column and the right
            // selection column, and at least the height of a side tool bar docked in it.
            int middleMinimumHeightRequired =
                treeColumnMinimumHeightRequired > listColumnMinimumHeightRequired ?
                    treeColumnMinimumHeightRequired : listColumnMinimumHeightRequired;
            if (middleMinimumHeightRequired < middleColumnMinimumHeightRight)
                middleMinimumHeightRequired = middleColumnMinimumHeightRight;
            if (_options.ShowToolBar && ReferenceEquals(toolStrip1.Parent, middlePanel))
            {
                if (toolStrip1.Dock == DockStyle.Left || toolStrip1.Dock == DockStyle.Right)
                    middleMinimumHeightRequired = Math.Max(middleMinimumHeightRequired, toolStrip1.MinimumSize.Height);
            }
            // Sums every visible horizontal band in order down the form: top tool bar, form
            // information with its splitter, middle, selected list below with its splitter, node
            // band with its splitter, errors or buttons with their splitter, and status bar.
            int minimumHeightRequired =
                (_options.ShowToolBar && ReferenceEquals(toolStrip1.Parent, this) &&
                  (toolStrip1.Dock == DockStyle.Top || toolStrip1.Dock == DockStyle.Bottom) ? toolStrip1.Height : 0) +
                (_options.ShowFormInformationLabel || _options.ShowFormInformationBox ? topPanel.MinimumSize.Height : 0) + (_topSplitterVisible ? topSplitter.Height : 0) +
                middleMinimumHeightRequired +
                (showSelectedListOnBelow ? selectedBottomPanel.MinimumSize.Height : 0) + (_selectedBottomSplitterVisible ? selectedBottomSplitter.Height : 0) +
                (_options.ShowNodeInformationLabel || _options.ShowNodeInformationBox | nodeIdentificationPanelVisible ? nodePanel.MinimumSize.Height : 0) + (_nodeSplitterVisible ? nodeSplitter.Height : 0) +
                (_options.ShowErrorsLabel || _options.ShowErrorsBox || _showButtons ? bottomPanel.MinimumSize.Height : 0) + (_bottomSplitterVisible ? bottomSplitter.Height : 0) +
                (_options.ShowStatusBar ? statusStrip1.Height : 0);
            // A side tool bar on the control raises only the height, and a top or bottom tool bar
            // raises only the width. Each one acts as a floor, not an addition.
            if (_options.ShowToolBar && ReferenceEquals(toolStrip1.Parent, this))
                if (toolStrip1.Dock == DockStyle.Left || toolStrip1.Dock == DockStyle.Right)
                    minimumHeightRequired = Math.Max(minimumHeightRequired, toolStrip1.MinimumSize.Height);

            if (_options.ShowToolBar && ReferenceEquals(toolStrip1.Parent, this))
                if (toolStrip1.Dock == DockStyle.Top || toolStrip1.Dock == DockStyle.Bottom)
                    middleMinimumWidthRequired = Math.Max(middleMinimumWidthRequired, toolStrip1.MinimumSize.Width);


            // Each splitter keeps its panel at that panel's minimum height, and MinExtra stops a
            // drag from squeezing the middle below its minimum.
            topSplitter.MinSize = topPanel.MinimumSize.Height;
            nodeSplitter.MinSize = nodePanel.MinimumSize.Height;
            bottomSplitter.MinSize = bottomPanel.MinimumSize.Height;
            topSplitter.MinExtra = middleMinimumHeightRequired;
            selectedBottomSplitter.MinExtra = middleMinimumHeightRequired;
            middlePanel.MinimumSize = new Size(middlePanel.MinimumSize.Width, middleMinimumHeightRequired);
            nodeSplitter.MinExtra = middleMinimumHeightRequired;
            bottomSplitter.MinExtra = middleMinimumHeightRequired;
            MinimumSize = new Size(middleMinimumWidthRequired, minimumHeightRequired);
            OnMinimumSizeChanged();
        }

        /// <summary>
        /// Works out the largest width each middle column may take and passes it to
        /// SetSizeMiddleSubPanel, keeping _middlePanelSizeChanging true for the whole pass. The
        /// order is tree, list, then right panel, because each later limit reads the current widths
        /// of the earlier panels.
        /// </summary>
        private void SetSizeMiddleSubPanels(
            bool treePanelVisible, bool listPanelVisible, bool treeSplitterVisible, bool listSplitterVisible)
        {
            _middlePanelSizeChanging = true;
            // The reserved width is taken off, and the result is clamped to 0 when the middle
            // panel is narrower than the reservation.
            int allWidth = middlePanel.Width - _middlePanelReservedWidth;
            if (allWidth < 0) allWidth = 0;
            int splittersWidth = (treeSplitterVisible ? treePanelSplitter.Width : 0) + (listSplitterVisible ? listSplitter.Width : 0);

            // Tree panel size
            var requestedMaxWidth = middlePanel.Width - listPanel.MinimumSize.Width - selectedRightPanel.MinimumSize.Width - splittersWidth;
            SetSizeMiddleSubPanel(treePanel, _treePanelWidth, allWidth, 0, requestedMaxWidth,
                treeSplitterVisible ? treePanelSplitter : null);

            // List panel size
            requestedMaxWidth = middlePanel.Width - (treePanelVisible ? treePanel.Width : 0) -
                selectedRightPanel.MinimumSize.Width - splittersWidth;
            SetSizeMiddleSubPanel(listPanel, _listPanelWidth, allWidth, 0, requestedMaxWidth,
                listSplitterVisible ? listSplitter : null);

            // Right selection panel size
            requestedMaxWidth = middlePanel.Width - (treePanelVisible ? treePanel.Width : 0) -
                (listPanelVisible ? listPanel.Width : 0) - splittersWidth;
            // The right panel is given the selection buttons' width as addWidth and no splitter.
            SetSizeMiddleSubPanel(selectedRightPanel, _selectedPanelWidth, allWidth, selectedButtonsPanel.Width,
                requestedMaxWidth, null);
            _middlePanelSizeChanging = false;
        }

        /// <summary>
        /// Requires a non-null panel, checked through RequiresNotNull. The splitter may be null,
        /// because SetSizeMiddleSubPanels passes null for hidden splitters and for the right
        /// selection panel.
        /// </summary>
        private static void SetSizeMiddleSubPanel([NotNull] Control panel, int width, int allWidth, int addWidth, int maxWidth,
            [CanBeNull] Splitter splitter)
        {
            RequiresNotNull(panel, nameof(panel));
        }

        /// <summary>
        /// Requires a non-null panel, checked through RequiresNotNull. The width comes in and goes
        /// back through the ref parameter.
        /// </summary>
        private void GetSizeMiddleSubPanel([NotNull] Control panel, int addWidth, ref int width)
        {
            RequiresNotNull(panel, nameof(panel));
        }

        /// <summary>
        /// Used for the status strip, panels and splitters with the visibility and dock side worked
        /// out by its callers. It requires a non-null control, checked through RequiresNotNull.
        /// </summary>
        private static void SetVisibleAndDock([NotNull] Control control, bool visible, DockStyle visibleDock)
        {
            RequiresNotNull(control, nameof(control));
        }
    }
}
