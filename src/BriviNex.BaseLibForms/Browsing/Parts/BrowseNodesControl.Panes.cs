// The fields and child controls of the browse nodes control that the other partial files use but that the designer
// part (BrowseNodesControl.Form.cs) does not declare: the right-hand actions and legend panes, the pane under the
// list, the layout/search/add-new tool strip items, the tool-tip providers and the text formats.
// InitializeNewerComponents adds them on top of the designer part and is called right after InitializeComponent.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Forms.Common;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    partial class BrowseNodesControl
    {
        #region Newer child controls

        private Panel panelsPanel;
        private Panel rightPanel;
        private Splitter actionsSplitter;
        private Panel actionsPanel;
        private Label actionsLabel;
        private ToolStripMenuPanel _menuPanel;
        private Splitter legendSplitter;
        private Panel legendPanel;
        private Label legendLabel;
        private ListView legendListView;
        private Panel listBottomPanel;
        private Splitter listBottomSplitter;

        private ShortcutKeyProvider shortcutKeyProvider1;
        private ImageList stripImageList;
        private ImageList legendLargeImageList;
        private ImageList legendSmallImageList;

        private ToolStripButton expandAllToolStripButton;
        private ToolStripButton showThisLevelToolStripButton;
        private ToolStripSplitButton2 addNewNodeToolStripSplitButton;
        private ToolStripComboBox searchToolStripComboBox;
        private ToolStripDropDownButton layoutToolStripDropDownButton;
        private ToolStripMenuItem turnTreePaneOnOffToolStripMenuItem;
        private ToolStripMenuItem turnNodeInformationPaneOnOffToolStripMenuItem;
        private ToolStripMenuItem turnErrorsPaneOnOffToolStripMenuItem;
        private ToolStripMenuItem turnActionsPaneOnOffToolStripMenuItem;
        private ToolStripMenuItem turnLegendPaneOnOffToolStripMenuItem;
        private ToolStripSeparator listViewViewsBeginToolStripSeparator;
        private ToolStripSeparator globalMenuItemsStartPositionToolStripSeparator;
        private ToolStripSeparator globalMenuItemsEndPositionToolStripSeparator;
        private ToolStripSeparator statusPositionToolStripSeparator;
        private ToolStripStatusLabel statusPositionToolStripStatusLabel;
        private ToolStripMenuItem expandAllToolStripMenuItem;
        private ToolStripMenuItem showThisLevelToolStripMenuItem;
        private ToolStripSeparator addNewNodeBeginToolStripSeparator;
        private ToolStripSeparator addNewNodeEndToolStripSeparator;

        /// <summary>The list view layouts (Details, Large Icon, ...), shown in the views menu and the layout drop-down.</summary>
        private ToolStripItem[] _listViewViewMenuItems;

        // The names that the other parts use for two controls of the designer part.
        private Splitter branchFilterSplitter => brancheFilterSplitter;
        private Panel selectedButtons2Panel => selectedBottons2Panel;

        #endregion

        #region Newer state

        [NotNull] private BrowseNodesTexts _browseNodesTexts = new BrowseNodesTexts();
        [NotNull] private readonly BrowseNodeTracker _nodePathTracker = new BrowseNodeTracker();
        [CanBeNull] private BrowseNodesSearchEngine _searchEngine;
        [CanBeNull] private SearchBoxComboBoxEnhancer _searchBoxComboBoxEnhancer;

        [NotNull] private BrowseNodesToolTipStyle _nodesTreeToolTipStyle = new BrowseNodesToolTipStyle();
        [NotNull] private BrowseNodesToolTipStyle _nodesListToolTipStyle = new BrowseNodesToolTipStyle();
        [NotNull] private BrowseNodesToolTipStyle _selectedNodesListToolTipStyle = new BrowseNodesToolTipStyle();
        private ToolTipProvider _toolTip1Provider;
        private EnhancedToolTip _enhancedToolTip;
        private EnhancedToolTip _enhancedToolTipWithEnhancedToolTip;
        [CanBeNull] private object _nodesTreeViewEnhancer;
        [CanBeNull] private object _nodesListViewEnhancer;

        /// <summary>The pane descriptors are not used (the splitter/dock method is); they exist so that the switch can be made.</summary>
        private readonly bool _usePaneDescriptors = false;
        private PaneDescriptor _actionsPane;
        private PaneDescriptor _legendPane;
        private PaneGroupDescriptor _rightPane;
        private PaneGroupDescriptor _rightPaneOwner;

        private bool _actionPaneVisible;
        private bool _legendPaneVisible;
        private bool _actionsAndLegendSplitterVisible;
        private bool _legendSplitterVisible;
        private bool _listBottomSplitterVisible;
        private bool _branchFilterSplitterVisible;
        private bool _middleSubPanelSplitterChanging;
        private bool _updateLegendByViewChangeSuspended;
        private bool _parentFormHooked;
        private readonly bool _isLoadedFromXaml = false;
        private readonly bool _useDynamicBrowseable = false;

        private int _originalActionsSplitterPosition;
        private int _originalLegendSplitterPosition;
        private int _originalListBottomSplitterPosition;
        private int _originalNodeSplitterPosition;
        private int _originalBottomSplitterPosition;
        private int _bottomPanelMinimumHeightWithErrorsPane;
        private int _bottomPanelMinimumHeightWithoutErrorsPane;

        [CanBeNull] private BrowseNodeWithParent _lastMenuPanelNodeWithParent;
        private BrowseNodesFormViews _lastMenuPanelView;
        [CanBeNull] private string _lastNumberOfBranchesText;
        [CanBeNull] private string _lastNumberOfLeavesText;
        [CanBeNull] private string _unsuccessfulUserSettingsPersistence;
        private bool? _rightClickOnSelectedItemOrClickOnIconOrTextOfLastMouseClickListNode;

        [NotNull] private readonly Dictionary<BrowseNodesTextId, string> _originalFormLabelTexts =
            new Dictionary<BrowseNodesTextId, string>();

        [NotNull] private readonly IServiceProvider _fallbackServiceProvider = new ServiceContainer();

        [LocalizationRequired, NotNull]
        private string _addNewNodeMenuItemTextFormat = BrowsingResource.AddNewNodeMenuItemTextFormat ?? "Add {0}";
        [LocalizationRequired, NotNull]
        private string _addNewNodeNoAddableTypeText = BrowsingResource.AddNewNodeNoAddableTypeText ?? "New";
        [LocalizationRequired, NotNull]
        private string _countOfBranchesInListViewTextFormat = BrowsingResource.CountOfBranchesInListViewTextFormat ?? "{0} branches";
        [LocalizationRequired, NotNull]
        private string _countOfLeavesInListViewTextFormat = BrowsingResource.CountOfLeavesInListViewTextFormat ?? "{0} leaves";
        [LocalizationRequired, NotNull]
        private string _dragAndDropTextFormatNodeSeparatorText = BrowsingResource.DragAndDropTextFormatNodeSeparatorText ?? Environment.NewLine;
        [LocalizationRequired, NotNull]
        private string _selectedCountToolStripStatusLabelEnhancedTextFormat = "{0}, {1}, {2}";

        /// <summary>The browseable used to add manually added nodes that must be equal (not only matching) to existing ones.</summary>
        [NotNull]
        private IBrowseable _equalsBrowseable => new EqualsBrowseable(_browseable);

        #endregion

        /// <summary>
        /// Creates the child controls that the other parts need in addition to those of the designer part, and puts them
        /// into the layout: the actions and legend panes dock on the right of the panels, the pane under the list docks
        /// at the bottom of the list panel.
        /// </summary>
        private void InitializeNewerComponents()
        {
            SuspendLayout();

            shortcutKeyProvider1 = new ShortcutKeyProvider(components);
            stripImageList = new ImageList(components) { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
            legendLargeImageList = new ImageList(components) { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(32, 32) };
            legendSmallImageList = new ImageList(components) { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };

            _toolTip1Provider = new ToolTipProvider(toolTip1);
            _enhancedToolTip = new EnhancedToolTip(components);
            _enhancedToolTipWithEnhancedToolTip = new EnhancedToolTip(components);

            // Tool bar
            expandAllToolStripButton = new ToolStripButton
            {
                Name = "expandAllToolStripButton", DisplayStyle = ToolStripItemDisplayStyle.Image,
                Image = expandAllSublevelsButton.Image, Text = "Expand All", ToolTipText = "Expand all sublevels",
            };
            expandAllToolStripButton.Click += expandAllToolStripButton_Click;
            showThisLevelToolStripButton = new ToolStripButton
            {
                Name = "showThisLevelToolStripButton", DisplayStyle = ToolStripItemDisplayStyle.Image,
                Image = showThisLevelButton.Image, Text = "Show This Level", ToolTipText = "Show this level only",
            };
            showThisLevelToolStripButton.Click += showThisLevelToolStripButton_Click;
            addNewNodeToolStripSplitButton = new ToolStripSplitButton2
            {
                Name = "addNewNodeToolStripSplitButton", Image = addNewNodeToolStripButton.Image,
                Text = "Add New", Visible = false,
            };
            addNewNodeToolStripSplitButton.ButtonClick += addNewNodeToolStripButton_Click;
            addNewNodeToolStripSplitButton.DropDownItemClicked += addNewNodeToolStripSplitButton_DropDownItemClicked;
            searchToolStripComboBox = new ToolStripComboBox
            {
                Name = "searchToolStripComboBox", Visible = false, AutoSize = false, Width = 150,
                Alignment = ToolStripItemAlignment.Right,
            };

            turnTreePaneOnOffToolStripMenuItem = new ToolStripMenuItem("&Tree Pane") { Name = "turnTreePaneOnOffToolStripMenuItem", Checked = true };
            turnTreePaneOnOffToolStripMenuItem.Click += (sender, e) => TurnTreePaneOnOff(!turnTreePaneOnOffToolStripMenuItem.Checked);
            turnNodeInformationPaneOnOffToolStripMenuItem = new ToolStripMenuItem("&Node Information Pane") { Name = "turnNodeInformationPaneOnOffToolStripMenuItem", Checked = true };
            turnNodeInformationPaneOnOffToolStripMenuItem.Click += turnNodeInformationPaneOnOffToolStripMenuItem_Click;
            turnErrorsPaneOnOffToolStripMenuItem = new ToolStripMenuItem("&Errors Pane") { Name = "turnErrorsPaneOnOffToolStripMenuItem", Checked = true };
            turnErrorsPaneOnOffToolStripMenuItem.Click += turnErrorsPaneOnOffToolStripMenuItem_Click;
            turnActionsPaneOnOffToolStripMenuItem = new ToolStripMenuItem("&Actions Pane") { Name = "turnActionsPaneOnOffToolStripMenuItem", Checked = true };
            turnActionsPaneOnOffToolStripMenuItem.Click += turnCommandsPaneOnOffToolStripMenuItem_Click;
            turnLegendPaneOnOffToolStripMenuItem = new ToolStripMenuItem("&Legend Pane") { Name = "turnLegendPaneOnOffToolStripMenuItem", Checked = true };
            turnLegendPaneOnOffToolStripMenuItem.Click += turnLegendPaneOnOffToolStripMenuItem_Click;
            listViewViewsBeginToolStripSeparator = new ToolStripSeparator { Name = "listViewViewsBeginToolStripSeparator" };
            layoutToolStripDropDownButton = new ToolStripDropDownButton
            {
                Name = "layoutToolStripDropDownButton", Text = "Layout", DisplayStyle = ToolStripItemDisplayStyle.Text,
            };
            layoutToolStripDropDownButton.DropDownItems.AddRange(new ToolStripItem[]
            {
                turnTreePaneOnOffToolStripMenuItem, turnNodeInformationPaneOnOffToolStripMenuItem,
                turnErrorsPaneOnOffToolStripMenuItem, turnActionsPaneOnOffToolStripMenuItem,
                turnLegendPaneOnOffToolStripMenuItem, listViewViewsBeginToolStripSeparator,
            });
            layoutToolStripDropDownButton.DropDownOpening += layoutToolStripDropDownButton_DropDownOpening;

            globalMenuItemsStartPositionToolStripSeparator = new ToolStripSeparator { Name = "globalMenuItemsStartPositionToolStripSeparator" };
            globalMenuItemsEndPositionToolStripSeparator = new ToolStripSeparator { Name = "globalMenuItemsEndPositionToolStripSeparator" };
            statusPositionToolStripSeparator = new ToolStripSeparator { Name = "statusPositionToolStripSeparator", Alignment = ToolStripItemAlignment.Right };

            // Order: navigation, tree buttons, add/delete, global commands, layout, search and status (right).
            var index = toolStrip1.Items.IndexOf(showOrHideTreeToolStripButton1) + 1;
            toolStrip1.Items.Insert(index++, expandAllToolStripButton);
            toolStrip1.Items.Insert(index, showThisLevelToolStripButton);
            index = toolStrip1.Items.IndexOf(addNewNodeToolStripButton) + 1;
            toolStrip1.Items.Insert(index, addNewNodeToolStripSplitButton);
            toolStrip1.Items.Add(globalMenuItemsStartPositionToolStripSeparator);
            toolStrip1.Items.Add(globalMenuItemsEndPositionToolStripSeparator);
            toolStrip1.Items.Add(layoutToolStripDropDownButton);
            toolStrip1.Items.Add(statusPositionToolStripSeparator);
            toolStrip1.Items.Add(searchToolStripComboBox);

            // Status strip: the status controls are (re)inserted after this label.
            statusPositionToolStripStatusLabel = new ToolStripStatusLabel { Name = "statusPositionToolStripStatusLabel", Spring = true };
            statusStrip1.Items.Insert(statusStrip1.Items.IndexOf(freeToolStripStatusLabel) + 1, statusPositionToolStripStatusLabel);

            // Context menu
            expandAllToolStripMenuItem = new ToolStripMenuItem("E&xpand All") { Name = "expandAllToolStripMenuItem", Visible = false, Image = expandAllSublevelsButton.Image };
            expandAllToolStripMenuItem.Click += expandAllToolStripMenuItem_Click;
            showThisLevelToolStripMenuItem = new ToolStripMenuItem("Show &This Level") { Name = "showThisLevelToolStripMenuItem", Visible = false, Image = showThisLevelButton.Image };
            showThisLevelToolStripMenuItem.Click += showThisLevelToolStripMenuItem_Click;
            addNewNodeBeginToolStripSeparator = new ToolStripSeparator { Name = "addNewNodeBeginToolStripSeparator", Visible = false };
            addNewNodeEndToolStripSeparator = new ToolStripSeparator { Name = "addNewNodeEndToolStripSeparator", Visible = false };
            index = nodeContextMenuStrip.Items.IndexOf(showOrHideTreeToolStripMenuItem) + 1;
            nodeContextMenuStrip.Items.Insert(index++, expandAllToolStripMenuItem);
            nodeContextMenuStrip.Items.Insert(index, showThisLevelToolStripMenuItem);
            index = nodeContextMenuStrip.Items.IndexOf(addNewNodeToolStripMenuItem) + 1;
            nodeContextMenuStrip.Items.Insert(index++, addNewNodeBeginToolStripSeparator);
            nodeContextMenuStrip.Items.Insert(index, addNewNodeEndToolStripSeparator);
            nodeContextMenuStrip.ItemClicked += nodeContextMenuStrip_ItemClicked;

            _listViewViewMenuItems = new ToolStripItem[]
            {
                detailsToolStripMenuItem, largeIconToolStripMenuItem, listToolStripMenuItem, smallIconToolStripMenuItem,
                tileToolStripMenuItem,
            };

            // The pane under the list (holds the node information pane when it is placed in the list panel).
            listBottomPanel = new Panel { Name = "listBottomPanel", Dock = DockStyle.Bottom, Height = 100, Visible = false };
            listBottomSplitter = new Splitter { Name = "listBottomSplitter", Dock = DockStyle.Bottom, Visible = false };
            listPanel.Controls.Add(listBottomSplitter);
            listPanel.Controls.Add(listBottomPanel);
            // The list view fills what the others leave, so it must be the first in the z-order.
            nodesListView.BringToFront();

            // The actions pane (a menu panel with a title) and the legend pane (a list view with a title), on the right.
            _menuPanel = new ToolStripMenuPanel { Name = "menuPanel", Dock = DockStyle.Fill };
            actionsLabel = new Label { Name = "actionsLabel", Text = "Actions", Dock = DockStyle.Top, AutoSize = true };
            actionsLabel.Click += ActionsLabel_Click;
            actionsPanel = new Panel { Name = "actionsPanel", Dock = DockStyle.Fill };
            actionsPanel.Controls.Add(_menuPanel);
            actionsPanel.Controls.Add(actionsLabel);
            _menuPanel.Visible = true;

            legendListView = new ListView
            {
                Name = "legendListView", Dock = DockStyle.Fill, View = View.SmallIcon, ShowGroups = true,
                SmallImageList = legendSmallImageList, LargeImageList = legendLargeImageList, MultiSelect = false,
            };
            legendLabel = new Label { Name = "legendLabel", Text = "Legend", Dock = DockStyle.Top, AutoSize = true };
            legendPanel = new Panel { Name = "legendPanel", Dock = DockStyle.Bottom, Height = 150 };
            legendPanel.Controls.Add(legendListView);
            legendPanel.Controls.Add(legendLabel);
            legendSplitter = new Splitter { Name = "legendSplitter", Dock = DockStyle.Bottom };

            rightPanel = new Panel { Name = "rightPanel", Dock = DockStyle.Right, Width = 200, Visible = false };
            rightPanel.Controls.Add(actionsPanel);
            rightPanel.Controls.Add(legendSplitter);
            rightPanel.Controls.Add(legendPanel);
            actionsSplitter = new Splitter { Name = "actionsSplitter", Dock = DockStyle.Right, Visible = false };

            // The panels between the tool bar/status strip and the bottom panel go into panelsPanel, which fills the
            // space left of the right pane. The z-order (Controls order) of the moved controls is kept.
            panelsPanel = new Panel { Name = "panelsPanel", Dock = DockStyle.Fill };
            var movedControls = new Control[]
            {
                middlePanel, topSplitter, topPanel, selectedBottomSplitter, selectedBottomPanel, nodeSplitter, nodePanel,
            };
            foreach (var control in movedControls)
                Controls.Remove(control);
            panelsPanel.Controls.AddRange(movedControls);
            Controls.Add(panelsPanel);
            Controls.Add(actionsSplitter);
            Controls.Add(rightPanel);
            panelsPanel.BringToFront();
            // The fill panel is first; the right pane and its splitter dock before it, the bars dock first.
            Controls.SetChildIndex(panelsPanel, 0);
            Controls.SetChildIndex(actionsSplitter, 1);
            Controls.SetChildIndex(rightPanel, 2);

            _actionsPane = new PaneDescriptor("Actions", actionsPanel, true, actionsLabel);
            _legendPane = new PaneDescriptor("Legend", legendPanel, true, legendLabel);
            _rightPane = new PaneGroupDescriptor("Right", rightPanel, false, _actionsPane)
                { Orientation = Orientation.Vertical };
            _rightPane.AddPane(_legendPane, legendSplitter);
            _rightPaneOwner = new PaneGroupDescriptor("RightOwner", panelsPanel, true, _rightPane)
                { Orientation = Orientation.Horizontal };

            // Shortcut keys of the tool bar buttons (the older designer part kept them in hidden menu items).
            shortcutKeyProvider1.SetShortcutKeys(refreshToolStripButton, Keys.F5);
            shortcutKeyProvider1.SetShortcutKeys(upToolStripButton, Keys.Back);
            shortcutKeyProvider1.SetShortcutKeys(deleteNodeToolStripButton, Keys.Delete);
            shortcutKeyProvider1.SetShortcutKeys(addNewNodeToolStripButton, Keys.Insert);

            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Sets the layout that the designer resources of the older designer part would set (the resource table holds only
        /// texts): docking and sizes of the panes, panels and buttons. The option handling (OptionsChanged) then shows,
        /// hides and re-docks the panes as the options require.
        /// </summary>
        private void ApplyDesignerLayout()
        {
            SuspendLayout();
            Size = new Size(600, 450);
            MinimumSize = new Size(200, 150);

            toolStrip1.Dock = DockStyle.Top;
            statusStrip1.Dock = DockStyle.Bottom;
            statusStrip1.SizingGrip = false;

            // The rows of the control, from the top: form information, middle (tree, list, selected), selected nodes
            // below, node information, errors and buttons.
            topPanel.Dock = DockStyle.Top;
            topPanel.Height = 60;
            topSplitter.Dock = DockStyle.Top;
            middlePanel.Dock = DockStyle.Fill;
            selectedBottomSplitter.Dock = DockStyle.Bottom;
            selectedBottomPanel.Dock = DockStyle.Bottom;
            selectedBottomPanel.Height = 120;
            nodeSplitter.Dock = DockStyle.Bottom;
            nodePanel.Dock = DockStyle.Bottom;
            nodePanel.Height = 96;
            bottomSplitter.Dock = DockStyle.Bottom;
            bottomPanel.Dock = DockStyle.Bottom;
            bottomPanel.Height = 33;

            // Form information
            formInformationPanel.Dock = DockStyle.Fill;
            formInformationLabel.Dock = DockStyle.Top;
            formInformationLabel.AutoSize = true;
            formInformationRtfPanel.Dock = DockStyle.Fill;
            formInformationRtfPanel.BorderStyle = BorderStyle.FixedSingle;
            formInformationRichTextBox.Dock = DockStyle.Fill;
            formInformationRichTextBox.BorderStyle = BorderStyle.None;
            formInformationRichTextBox.ReadOnly = true;

            // Middle: tree (left), list (fill), selected nodes (right)
            treePanel.Dock = DockStyle.Left;
            treePanel.Width = 200;
            treePanelSplitter.Dock = DockStyle.Left;
            listPanel.Dock = DockStyle.Fill;
            listSplitter.Dock = DockStyle.Right;
            selectedRightPanel.Dock = DockStyle.Right;
            selectedRightPanel.Width = 250;

            nodesTreeView.Dock = DockStyle.Fill;
            nodesTreeView.HideSelection = false;
            treeTopPanel.Dock = DockStyle.Top;
            treeTopPanel.Height = 23;
            treeLabel.Dock = DockStyle.Fill;
            treeLabel.TextAlign = ContentAlignment.MiddleLeft;
            expandAllSublevelsButton.Dock = DockStyle.Right;
            expandAllSublevelsButton.Width = 23;
            showThisLevelButton.Dock = DockStyle.Right;
            showThisLevelButton.Width = 23;
            branchesFilterPanel.Dock = DockStyle.Bottom;
            branchesFilterPanel.Height = 150;
            brancheFilterSplitter.Dock = DockStyle.Bottom;
            LayoutFilterPanel(branchesFilterPropertyGrid, branchFilterTopPanel, branchesFilterLabel,
                branchFilterApplyButton, branchFilterCancelButton, branchFilterDefaultButton);

            nodesListView.Dock = DockStyle.Fill;
            nodesListView.HideSelection = false;
            listTopPanel.Dock = DockStyle.Top;
            listTopPanel.Height = 23;
            listLabel.Dock = DockStyle.Fill;
            listLabel.TextAlign = ContentAlignment.MiddleLeft;
            listViewsCheckBox.Dock = DockStyle.Right;
            listViewsCheckBox.Appearance = Appearance.Button;
            listViewsCheckBox.AutoSize = true;
            leavesFilterPanel.Dock = DockStyle.Bottom;
            leavesFilterPanel.Height = 150;
            leafFilterSplitter.Dock = DockStyle.Bottom;
            LayoutFilterPanel(leavesFilterPropertyGrid, leafFilterTopPanel, leavesFilterLabel,
                leafFilterApplyButton, leafFilterCancelButton, leafFilterDefaultButton);

            selectedNodesPanel.Dock = DockStyle.Fill;
            selectedNodesListView.Dock = DockStyle.Fill;
            selectedNodesListView.HideSelection = false;
            selectedTopPanel.Dock = DockStyle.Top;
            selectedTopPanel.Height = 23;
            selectedNodesLabel.Dock = DockStyle.Fill;
            selectedNodesLabel.TextAlign = ContentAlignment.MiddleLeft;
            selectedListViewsCheckBox.Dock = DockStyle.Right;
            selectedListViewsCheckBox.Appearance = Appearance.Button;
            selectedListViewsCheckBox.AutoSize = true;
            selectedButtonsPanel.Dock = DockStyle.Left;
            selectedButtonsPanel.Width = 100;
            panel1.Dock = DockStyle.Fill;
            LayoutButtonColumn(panel1, addButton, addSubtreeButton, removeButton);
            selectedButtonsTopPanel.Dock = DockStyle.Top;
            selectedButtonsTopPanel.Height = 29;
            selectedBottons2Panel.Dock = DockStyle.Fill;
            LayoutButtonRow(selectedBottons2Panel, add2Button, addSubtree2Button, remove2Button);

            // Node information and identification
            nodeInformationPanel.Dock = DockStyle.Fill;
            nodeInformationLabel.Dock = DockStyle.Top;
            nodeInformationLabel.AutoSize = true;
            nodeInformationRtfPanel.Dock = DockStyle.Fill;
            nodeInformationRtfPanel.BorderStyle = BorderStyle.FixedSingle;
            nodeInformationRichTextBox.Dock = DockStyle.Fill;
            nodeInformationRichTextBox.BorderStyle = BorderStyle.None;
            nodeInformationRichTextBox.ReadOnly = true;
            nodeIdentificationPanel.Dock = DockStyle.Bottom;
            nodeIdentificationPanel.Height = 23;
            nodeIdentificationLabel.Dock = DockStyle.Left;
            nodeIdentificationLabel.AutoSize = true;
            nodeIdentificationTextBox.Dock = DockStyle.Fill;
            nodeIdentificationTextBox.ReadOnly = true;

            // Errors and buttons
            exceptionPanel.Dock = DockStyle.Fill;
            browseErrorsControl1.Dock = DockStyle.Fill;
            buttonsPanel.Dock = DockStyle.Right;
            buttonsPanel.Width = 170;
            buttonsBottomPanel.Dock = DockStyle.Bottom;
            buttonsBottomPanel.Height = 33;
            okButton.Size = cancelButton.Size = new Size(75, 23);
            okButton.Anchor = cancelButton.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            cancelButton.Location = new Point(buttonsBottomPanel.Width - 80, buttonsBottomPanel.Height - 28);
            okButton.Location = new Point(buttonsBottomPanel.Width - 160, buttonsBottomPanel.Height - 28);

            ResumeLayout(false);
        }

        private static void LayoutFilterPanel([NotNull] PropertyGrid propertyGrid, [NotNull] Panel topPanel, [NotNull] Label label,
            [NotNull] Button applyButton, [NotNull] Button cancelButton, [NotNull] Button defaultButton)
        {
            propertyGrid.Dock = DockStyle.Fill;
            propertyGrid.ToolbarVisible = false;
            topPanel.Dock = DockStyle.Top;
            topPanel.Height = 25;
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleLeft;
            foreach (var button in new[] { defaultButton, cancelButton, applyButton })
            {
                button.Dock = DockStyle.Right;
                button.Width = 60;
            }
        }

        private static void LayoutButtonColumn([NotNull] Panel panel, [NotNull] params Button[] buttons)
        {
            for (int index = 0; index < buttons.Length; index++)
            {
                buttons[index].Size = new Size(panel.Width - 10, 23);
                buttons[index].Location = new Point(5, 5 + index * 29);
                buttons[index].Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            }
        }

        private static void LayoutButtonRow([NotNull] Panel panel, [NotNull] params Button[] buttons)
        {
            for (int index = 0; index < buttons.Length; index++)
            {
                buttons[index].Size = new Size(90, 23);
                buttons[index].Location = new Point(5 + index * 96, 3);
            }
        }

        /// <summary>Shows or hides the tree pane (with its splitter).</summary>
        private void TurnTreePaneOnOff(bool on)
        {
            treePanel.Visible = on;
            treePanelSplitter.Visible = on;
            turnTreePaneOnOffToolStripMenuItem.Checked = on;
        }

        private void addNewNodeButtonShortcutToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            addNewNodeToolStripButton_Click(sender, e);
        }

        /// <summary>
        /// Returns those of <paramref name="allowedKinds"/> in which a node of <paramref name="type"/> can be added under
        /// the <paramref name="parent"/> tree node (a node type is addable if it is assignable to an addable type).
        /// </summary>
        private BrowseNodeKinds GetAddableKinds([CanBeNull] TreeNode parent, BrowseNodeKinds allowedKinds, [NotNull] Type type)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));

            GetAddableTypes(parent, allowedKinds, false, out var branchTypes, out var leafTypes);
            var result = BrowseNodeKinds.None;
            if ((allowedKinds & BrowseNodeKinds.Branch) != 0 && branchTypes.Any(t => t.IsAssignableFrom(type)))
                result |= BrowseNodeKinds.Branch;
            if ((allowedKinds & BrowseNodeKinds.Leaf) != 0 && leafTypes.Any(t => t.IsAssignableFrom(type)))
                result |= BrowseNodeKinds.Leaf;
            return result;
        }

        /// <summary>Forwards to a browseable, except that nodes match only when they are equal.</summary>
        private sealed class EqualsBrowseable : IBrowseable
        {
            [NotNull] private readonly IBrowseable _inner;

            public EqualsBrowseable([NotNull] IBrowseable inner) => _inner = inner;

            public void BrowseBranches(object parentNode, object nodeFilter, out IEnumerable<object> branches,
                out IEnumerable<Exception> exceptions) =>
                _inner.BrowseBranches(parentNode, nodeFilter, out branches, out exceptions);

            public void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves,
                out IEnumerable<Exception> exceptions) =>
                _inner.BrowseLeaves(parentNode, nodeFilter, out leaves, out exceptions);

            public void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception) =>
                _inner.CreateNode(parentNode, type, name, out node, out exception);

            public IEnumerable<Type> GetAddableBranchTypes(object parentNode, bool onlyUserAddable) =>
                _inner.GetAddableBranchTypes(parentNode, onlyUserAddable);

            public IEnumerable<Type> GetAddableLeafTypes(object parentNode, bool onlyUserAddable) =>
                _inner.GetAddableLeafTypes(parentNode, onlyUserAddable);

            public void HasChildren(object parentNode, out bool parentHasBranches, out bool parentHasLeaves,
                out IEnumerable<Exception> exceptions) =>
                _inner.HasChildren(parentNode, out parentHasBranches, out parentHasLeaves, out exceptions);

            public void InvalidateCache(object parentNode) => _inner.InvalidateCache(parentNode);

            public bool IsBranch(object parentNode, object node) => _inner.IsBranch(parentNode, node);

            public bool IsLeaf(object parentNode, object node) => _inner.IsLeaf(parentNode, node);

            public bool IsMyNode(object parentNode, object node) => _inner.IsMyNode(parentNode, node);

            public bool IsSelectable(object parentNode, object node) => _inner.IsSelectable(parentNode, node);

            public bool MatchNode(object parentNode, object nodeA, object nodeB) => Equals(nodeA, nodeB);

            public void NodeAdded(object parentNode, object node) => _inner.NodeAdded(parentNode, node);
        }
    }
}
