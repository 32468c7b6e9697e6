/*
 * Builds the control's browsing UI: a node tree, node and selected-node lists with filter grids,
 * toolbars, menus and a status strip, with localized resources applied and events wired to the
 * control's handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Testing;

// ReSharper disable StringLiteralTypo
// ReSharper disable ConvertPropertyToExpressionBody
// ReSharper disable PossibleNullReferenceException
// ReSharper disable InconsistentlySynchronizedField
namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
	partial class BrowseNodesControl
	{
		#region Windows Form Designer generated code

		/// <summary>
		/// Duplicate controls share one handler, so both filter button rows use
		/// filterApplyButton_Click, and add2Button uses addButton_Click. Layout stays suspended
		/// until every child is attached.
		/// </summary>
		[System.Security.SecuritySafeCritical]  // auto-generated
		[SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrowseNodesControl));
			this.listLabel = new System.Windows.Forms.Label();
			this.treePanel = new System.Windows.Forms.Panel();
			this.nodesTreeView = new System.Windows.Forms.TreeView();
			this.nodeContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.refreshButtonShortcutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.upToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showOrHideTreeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.addNewNodeTypeToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
			this.addNewNodeButtonShortcutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.addNewNodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteNodeButtonShortcutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteNodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewNodeErrorsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.selectionToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.selectNoneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.invertSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.nodeToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.brancheFilterSplitter = new System.Windows.Forms.Splitter();
			this.treeTopPanel = new System.Windows.Forms.Panel();
			this.expandAllSublevelsButton = new System.Windows.Forms.Button();
			this.image10List = new System.Windows.Forms.ImageList(this.components);
			this.showThisLevelButton = new System.Windows.Forms.Button();
			this.treeLabel = new System.Windows.Forms.Label();
			this.branchesFilterPanel = new System.Windows.Forms.Panel();
			this.branchesFilterPropertyGrid = new System.Windows.Forms.PropertyGrid();
			this.branchFilterTopPanel = new System.Windows.Forms.Panel();
			this.branchFilterDefaultButton = new System.Windows.Forms.Button();
			this.branchFilterApplyButton = new System.Windows.Forms.Button();
			this.branchFilterCancelButton = new System.Windows.Forms.Button();
			this.branchesFilterLabel = new System.Windows.Forms.Label();
			this.listPanel = new System.Windows.Forms.Panel();
			this.nodesListView = new BriviNex.BaseLib.Forms.Common.ListView2();
			this.leafFilterSplitter = new System.Windows.Forms.Splitter();
			this.listTopPanel = new System.Windows.Forms.Panel();
			this.listViewsCheckBox = new System.Windows.Forms.CheckBox();
			this.image18x10List = new System.Windows.Forms.ImageList(this.components);
			this.leavesFilterPanel = new System.Windows.Forms.Panel();
			this.leavesFilterPropertyGrid = new System.Windows.Forms.PropertyGrid();
			this.leafFilterTopPanel = new System.Windows.Forms.Panel();
			this.leafFilterDefaultButton = new System.Windows.Forms.Button();
			this.leafFilterApplyButton = new System.Windows.Forms.Button();
			this.leafFilterCancelButton = new System.Windows.Forms.Button();
			this.leavesFilterLabel = new System.Windows.Forms.Label();
			this.bottomPanel = new System.Windows.Forms.Panel();
			this.exceptionPanel = new System.Windows.Forms.Panel();
			this.browseErrorsControl1 = new BrowseErrorsControl();
			this.buttonsPanel = new System.Windows.Forms.Panel();
			this.buttonsBottomPanel = new System.Windows.Forms.Panel();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.nodeIdentificationPanel = new System.Windows.Forms.Panel();
			this.nodeIdentificationTextBox = new System.Windows.Forms.TextBox();
			this.nodeIdentificationLabel = new System.Windows.Forms.Label();
			this.selectedNodesPanel = new System.Windows.Forms.Panel();
			this.selectedNodesListView = new BriviNex.BaseLib.Forms.Common.ListView2();
			this.selectedTopPanel = new System.Windows.Forms.Panel();
			this.selectedListViewsCheckBox = new System.Windows.Forms.CheckBox();
			this.selectedNodesLabel = new System.Windows.Forms.Label();
			this.selectedButtonsPanel = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.addSubtreeButton = new System.Windows.Forms.Button();
			this.image16List = new System.Windows.Forms.ImageList(this.components);
			this.addButton = new System.Windows.Forms.Button();
			this.removeButton = new System.Windows.Forms.Button();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.refreshToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.backToolStripButton1 = new BriviNex.BaseLib.Forms.Common.ToolStripSplitButton2();
			this.forwardToolStripButton1 = new System.Windows.Forms.ToolStripButton();
			this.upToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.showOrHideTreeToolStripButton1 = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.addNewNodeTypeStripComboBox = new System.Windows.Forms.ToolStripComboBox();
			this.addNewNodeToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.deleteNodeToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.viewNodeErrorsToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolsToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.noToolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.listViewsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.detailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.largeIconToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.listToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.smallIconToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.selectedCountToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.freeToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.statusToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.stopOperationToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.stopOperationContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.stopAddSubtreeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.stopSetSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.statusLightNoBusyToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.statusLightBusyToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.nodeInformationPanel = new System.Windows.Forms.Panel();
			this.nodeInformationRtfPanel = new System.Windows.Forms.Panel();
			this.nodeInformationRichTextBox = new System.Windows.Forms.RichTextBox();
			this.richTextBoxContextMenuStrip1 = new BriviNex.BaseLib.Forms.Common.RichTextBoxContextMenuStrip(this.components);
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.refresh2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.nodeInformationLabel = new System.Windows.Forms.Label();
			this.formInformationPanel = new System.Windows.Forms.Panel();
			this.formInformationRtfPanel = new System.Windows.Forms.Panel();
			this.formInformationRichTextBox = new System.Windows.Forms.RichTextBox();
			this.formInformationLabel = new System.Windows.Forms.Label();
			this.middlePanel = new System.Windows.Forms.Panel();
			this.selectedRightPanel = new System.Windows.Forms.Panel();
			this.listSplitter = new System.Windows.Forms.Splitter();
			this.treePanelSplitter = new System.Windows.Forms.Splitter();
			this.topPanel = new System.Windows.Forms.Panel();
			this.nodePanel = new System.Windows.Forms.Panel();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.add2Button = new System.Windows.Forms.Button();
			this.addSubtree2Button = new System.Windows.Forms.Button();
			this.remove2Button = new System.Windows.Forms.Button();
			this.selectedBottomPanel = new System.Windows.Forms.Panel();
			this.selectedButtonsTopPanel = new System.Windows.Forms.Panel();
			this.selectedBottons2Panel = new System.Windows.Forms.Panel();
			this.listSmallImageList = new System.Windows.Forms.ImageList(this.components);
			this.listLargeImageList = new System.Windows.Forms.ImageList(this.components);
			this.topSplitter = new System.Windows.Forms.Splitter();
			this.bottomSplitter = new System.Windows.Forms.Splitter();
			this.nodeSplitter = new System.Windows.Forms.Splitter();
			this.selectedBottomSplitter = new System.Windows.Forms.Splitter();
			this.hintToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.treeImageList = new System.Windows.Forms.ImageList(this.components);
			this.selectedSmallImageList = new System.Windows.Forms.ImageList(this.components);
			this.selectedLargeImageList = new System.Windows.Forms.ImageList(this.components);
			this.treePanel.SuspendLayout();
			this.nodeContextMenuStrip.SuspendLayout();
			this.treeTopPanel.SuspendLayout();
			this.branchesFilterPanel.SuspendLayout();
			this.branchFilterTopPanel.SuspendLayout();
			this.listPanel.SuspendLayout();
			this.listTopPanel.SuspendLayout();
			this.leavesFilterPanel.SuspendLayout();
			this.leafFilterTopPanel.SuspendLayout();
			this.bottomPanel.SuspendLayout();
			this.exceptionPanel.SuspendLayout();
			this.buttonsPanel.SuspendLayout();
			this.buttonsBottomPanel.SuspendLayout();
			this.nodeIdentificationPanel.SuspendLayout();
			this.selectedNodesPanel.SuspendLayout();
			this.selectedTopPanel.SuspendLayout();
			this.selectedButtonsPanel.SuspendLayout();
			this.panel1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.listViewsContextMenuStrip.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.stopOperationContextMenuStrip.SuspendLayout();
			this.nodeInformationPanel.SuspendLayout();
			this.nodeInformationRtfPanel.SuspendLayout();
			this.richTextBoxContextMenuStrip1.SuspendLayout();
			this.formInformationPanel.SuspendLayout();
			this.formInformationRtfPanel.SuspendLayout();
			this.middlePanel.SuspendLayout();
			this.selectedRightPanel.SuspendLayout();
			this.topPanel.SuspendLayout();
			this.nodePanel.SuspendLayout();
			this.selectedBottomPanel.SuspendLayout();
			this.selectedButtonsTopPanel.SuspendLayout();
			this.selectedBottons2Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// listLabel
			// 
			resources.ApplyResources(this.listLabel, "listLabel");
			this.listLabel.Name = "listLabel";
			// 
			// treePanel
			// 
			this.treePanel.Controls.Add(this.nodesTreeView);
			this.treePanel.Controls.Add(this.brancheFilterSplitter);
			this.treePanel.Controls.Add(this.treeTopPanel);
			this.treePanel.Controls.Add(this.branchesFilterPanel);
			resources.ApplyResources(this.treePanel, "treePanel");
			this.treePanel.Name = "treePanel";
			this.treePanel.SizeChanged += new System.EventHandler(this.treePanel_SizeChanged);
			// 
			// nodesTreeView
			// 
			this.nodesTreeView.ContextMenuStrip = this.nodeContextMenuStrip;
			resources.ApplyResources(this.nodesTreeView, "nodesTreeView");
			this.nodesTreeView.HideSelection = false;
			this.nodesTreeView.LabelEdit = true;
			this.nodesTreeView.Name = "nodesTreeView";
			this.nodesTreeView.ShowNodeToolTips = true;
			this.nodesTreeView.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.nodesTreeView_BeforeLabelEdit);
			this.nodesTreeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.nodesTreeView_AfterLabelEdit);
			this.nodesTreeView.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.nodesTreeView_BeforeCollapse);
			this.nodesTreeView.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.nodesTreeView_AfterCollapse);
			this.nodesTreeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.nodesTreeView_BeforeExpand);
			this.nodesTreeView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.nodesTreeView_AfterExpand);
			this.nodesTreeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.nodesTreeView_BeforeSelect);
			this.nodesTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.nodesTreeView_AfterSelect);
			this.nodesTreeView.Click += new System.EventHandler(this.nodesTreeView_Click);
			this.nodesTreeView.DoubleClick += new System.EventHandler(this.nodesTreeView_DoubleClick);
			this.nodesTreeView.Enter += new System.EventHandler(this.nodesTreeView_Enter);
			this.nodesTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nodesTreeView_KeyDown);
			this.nodesTreeView.Leave += new System.EventHandler(this.nodesTreeView_Leave);
			this.nodesTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.nodesTreeView_MouseDown);
			// 
			// nodeContextMenuStrip
			// 
			this.nodeContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshButtonShortcutToolStripMenuItem,
            this.refreshToolStripMenuItem,
            this.upToolStripMenuItem,
            this.showOrHideTreeToolStripMenuItem,
            this.addNewNodeTypeToolStripComboBox,
            this.addNewNodeButtonShortcutToolStripMenuItem,
            this.addNewNodeToolStripMenuItem,
            this.deleteNodeButtonShortcutToolStripMenuItem,
            this.deleteNodeToolStripMenuItem,
            this.viewNodeErrorsToolStripMenuItem,
            this.selectionToolStripSeparator,
            this.selectAllToolStripMenuItem,
            this.selectNoneToolStripMenuItem,
            this.invertSelectionToolStripMenuItem,
            this.nodeToolStripSeparator});
			this.nodeContextMenuStrip.Name = "nodeContextMenuStrip";
			resources.ApplyResources(this.nodeContextMenuStrip, "nodeContextMenuStrip");
			this.nodeContextMenuStrip.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.nodeContextMenuStrip_Closed);
			this.nodeContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.nodeContextMenuStrip_Opening);
			// 
			// refreshButtonShortcutToolStripMenuItem
			// 
			resources.ApplyResources(this.refreshButtonShortcutToolStripMenuItem, "refreshButtonShortcutToolStripMenuItem");
			this.refreshButtonShortcutToolStripMenuItem.Name = "refreshButtonShortcutToolStripMenuItem";
			this.refreshButtonShortcutToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
			// 
			// refreshToolStripMenuItem
			// 
			resources.ApplyResources(this.refreshToolStripMenuItem, "refreshToolStripMenuItem");
			this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
			this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
			// 
			// upToolStripMenuItem
			// 
			resources.ApplyResources(this.upToolStripMenuItem, "upToolStripMenuItem");
			this.upToolStripMenuItem.Name = "upToolStripMenuItem";
			this.upToolStripMenuItem.Click += new System.EventHandler(this.upToolStripMenuItem_Click);
			// 
			// showOrHideTreeToolStripMenuItem
			// 
			resources.ApplyResources(this.showOrHideTreeToolStripMenuItem, "showOrHideTreeToolStripMenuItem");
			this.showOrHideTreeToolStripMenuItem.Name = "showOrHideTreeToolStripMenuItem";
			// 
			// addNewNodeTypeToolStripComboBox
			// 
			this.addNewNodeTypeToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.addNewNodeTypeToolStripComboBox, "addNewNodeTypeToolStripComboBox");
			this.addNewNodeTypeToolStripComboBox.Name = "addNewNodeTypeToolStripComboBox";
			this.addNewNodeTypeToolStripComboBox.Sorted = true;
			this.addNewNodeTypeToolStripComboBox.SelectedIndexChanged += new System.EventHandler(this.AddNewNodeTypeToolStripComboBox_SelectedIndexChanged);
			// 
			// addNewNodeButtonShortcutToolStripMenuItem
			// 
			resources.ApplyResources(this.addNewNodeButtonShortcutToolStripMenuItem, "addNewNodeButtonShortcutToolStripMenuItem");
			this.addNewNodeButtonShortcutToolStripMenuItem.Name = "addNewNodeButtonShortcutToolStripMenuItem";
			this.addNewNodeButtonShortcutToolStripMenuItem.Click += new System.EventHandler(this.addNewNodeButtonShortcutToolStripMenuItem_Click);
			// 
			// addNewNodeToolStripMenuItem
			// 
			resources.ApplyResources(this.addNewNodeToolStripMenuItem, "addNewNodeToolStripMenuItem");
			this.addNewNodeToolStripMenuItem.Name = "addNewNodeToolStripMenuItem";
			this.addNewNodeToolStripMenuItem.Click += new System.EventHandler(this.addNewNodeToolStripMenuItem_Click);
			// 
			// deleteNodeButtonShortcutToolStripMenuItem
			// 
			resources.ApplyResources(this.deleteNodeButtonShortcutToolStripMenuItem, "deleteNodeButtonShortcutToolStripMenuItem");
			this.deleteNodeButtonShortcutToolStripMenuItem.Name = "deleteNodeButtonShortcutToolStripMenuItem";
			this.deleteNodeButtonShortcutToolStripMenuItem.Click += new System.EventHandler(this.deleteNodeToolStripMenuItem_Click);
			// 
			// deleteNodeToolStripMenuItem
			// 
			resources.ApplyResources(this.deleteNodeToolStripMenuItem, "deleteNodeToolStripMenuItem");
			this.deleteNodeToolStripMenuItem.Name = "deleteNodeToolStripMenuItem";
			this.deleteNodeToolStripMenuItem.Click += new System.EventHandler(this.deleteNodeToolStripMenuItem_Click);
			// 
			// viewNodeErrorsToolStripMenuItem
			// 
			resources.ApplyResources(this.viewNodeErrorsToolStripMenuItem, "viewNodeErrorsToolStripMenuItem");
			this.viewNodeErrorsToolStripMenuItem.Name = "viewNodeErrorsToolStripMenuItem";
			this.viewNodeErrorsToolStripMenuItem.Click += new System.EventHandler(this.viewNodeErrorsToolStripMenuItem_Click);
			// 
			// selectionToolStripSeparator
			// 
			this.selectionToolStripSeparator.Name = "selectionToolStripSeparator";
			resources.ApplyResources(this.selectionToolStripSeparator, "selectionToolStripSeparator");
			// 
			// selectAllToolStripMenuItem
			// 
			resources.ApplyResources(this.selectAllToolStripMenuItem, "selectAllToolStripMenuItem");
			this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
			this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
			// 
			// selectNoneToolStripMenuItem
			// 
			resources.ApplyResources(this.selectNoneToolStripMenuItem, "selectNoneToolStripMenuItem");
			this.selectNoneToolStripMenuItem.Name = "selectNoneToolStripMenuItem";
			this.selectNoneToolStripMenuItem.Click += new System.EventHandler(this.selectNoneToolStripMenuItem_Click);
			// 
			// invertSelectionToolStripMenuItem
			// 
			resources.ApplyResources(this.invertSelectionToolStripMenuItem, "invertSelectionToolStripMenuItem");
			this.invertSelectionToolStripMenuItem.Name = "invertSelectionToolStripMenuItem";
			this.invertSelectionToolStripMenuItem.Click += new System.EventHandler(this.invertSelectionToolStripMenuItem_Click);
			// 
			// nodeToolStripSeparator
			// 
			this.nodeToolStripSeparator.Name = "nodeToolStripSeparator";
			resources.ApplyResources(this.nodeToolStripSeparator, "nodeToolStripSeparator");
			// 
			// brancheFilterSplitter
			// 
			resources.ApplyResources(this.brancheFilterSplitter, "brancheFilterSplitter");
			this.brancheFilterSplitter.Name = "brancheFilterSplitter";
			this.brancheFilterSplitter.TabStop = false;
			// 
			// treeTopPanel
			// 
			resources.ApplyResources(this.treeTopPanel, "treeTopPanel");
			this.treeTopPanel.Controls.Add(this.expandAllSublevelsButton);
			this.treeTopPanel.Controls.Add(this.showThisLevelButton);
			this.treeTopPanel.Controls.Add(this.treeLabel);
			this.treeTopPanel.Name = "treeTopPanel";
			// 
			// expandAllSublevelsButton
			// 
			resources.ApplyResources(this.expandAllSublevelsButton, "expandAllSublevelsButton");
			this.expandAllSublevelsButton.ImageList = this.image10List;
			this.expandAllSublevelsButton.Name = "expandAllSublevelsButton";
			this.toolTip1.SetToolTip(this.expandAllSublevelsButton, resources.GetString("expandAllSublevelsButton.ToolTip"));
			this.expandAllSublevelsButton.UseVisualStyleBackColor = true;
			this.expandAllSublevelsButton.Click += new System.EventHandler(this.expandAllSublevelsButton_Click);
			// 
			// image10List
			// 
			this.image10List.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("image10List.ImageStream")));
			this.image10List.TransparentColor = System.Drawing.Color.Magenta;
			this.image10List.Images.SetKeyName(0, "Delete10");
			this.image10List.Images.SetKeyName(1, "Apply10");
			this.image10List.Images.SetKeyName(2, "Views10");
			this.image10List.Images.SetKeyName(3, "ArrowDown10");
			this.image10List.Images.SetKeyName(4, "ArrowUp10");
			this.image10List.Images.SetKeyName(5, "Revert10");
			this.image10List.Images.SetKeyName(6, "Dot3_10.bmp");
			this.image10List.Images.SetKeyName(7, "ExpandAll10");
			this.image10List.Images.SetKeyName(8, "ExpandThis10");
			// 
			// showThisLevelButton
			// 
			resources.ApplyResources(this.showThisLevelButton, "showThisLevelButton");
			this.showThisLevelButton.ImageList = this.image10List;
			this.showThisLevelButton.Name = "showThisLevelButton";
			this.toolTip1.SetToolTip(this.showThisLevelButton, resources.GetString("showThisLevelButton.ToolTip"));
			this.showThisLevelButton.UseVisualStyleBackColor = true;
			this.showThisLevelButton.Click += new System.EventHandler(this.expandThisLevelButton_Click);
			// 
			// treeLabel
			// 
			resources.ApplyResources(this.treeLabel, "treeLabel");
			this.treeLabel.Name = "treeLabel";
			// 
			// branchesFilterPanel
			// 
			this.branchesFilterPanel.Controls.Add(this.branchesFilterPropertyGrid);
			this.branchesFilterPanel.Controls.Add(this.branchFilterTopPanel);
			resources.ApplyResources(this.branchesFilterPanel, "branchesFilterPanel");
			this.branchesFilterPanel.Name = "branchesFilterPanel";
			// 
			// branchesFilterPropertyGrid
			// 
			this.branchesFilterPropertyGrid.CategoryForeColor = System.Drawing.SystemColors.InactiveCaptionText;
			resources.ApplyResources(this.branchesFilterPropertyGrid, "branchesFilterPropertyGrid");
			this.branchesFilterPropertyGrid.Name = "branchesFilterPropertyGrid";
			this.branchesFilterPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
			this.branchesFilterPropertyGrid.ToolbarVisible = false;
			this.branchesFilterPropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.branchesFilterPropertyGrid_PropertyValueChanged);
			this.branchesFilterPropertyGrid.SelectedObjectsChanged += new System.EventHandler(this.branchesFilterPropertyGrid_SelectedObjectsChanged);
			this.branchesFilterPropertyGrid.Enter += new System.EventHandler(this.branchesFilterPropertyGrid_Enter);
			this.branchesFilterPropertyGrid.Leave += new System.EventHandler(this.branchesFilterPropertyGrid_Leave);
			// 
			// branchFilterTopPanel
			// 
			resources.ApplyResources(this.branchFilterTopPanel, "branchFilterTopPanel");
			this.branchFilterTopPanel.Controls.Add(this.branchFilterDefaultButton);
			this.branchFilterTopPanel.Controls.Add(this.branchFilterApplyButton);
			this.branchFilterTopPanel.Controls.Add(this.branchFilterCancelButton);
			this.branchFilterTopPanel.Controls.Add(this.branchesFilterLabel);
			this.branchFilterTopPanel.Name = "branchFilterTopPanel";
			// 
			// branchFilterDefaultButton
			// 
			resources.ApplyResources(this.branchFilterDefaultButton, "branchFilterDefaultButton");
			this.branchFilterDefaultButton.ImageList = this.image10List;
			this.branchFilterDefaultButton.Name = "branchFilterDefaultButton";
			this.toolTip1.SetToolTip(this.branchFilterDefaultButton, resources.GetString("branchFilterDefaultButton.ToolTip"));
			this.branchFilterDefaultButton.UseVisualStyleBackColor = true;
			this.branchFilterDefaultButton.Click += new System.EventHandler(this.filterDefaultButton_Click);
			// 
			// branchFilterApplyButton
			// 
			resources.ApplyResources(this.branchFilterApplyButton, "branchFilterApplyButton");
			this.branchFilterApplyButton.ImageList = this.image10List;
			this.branchFilterApplyButton.Name = "branchFilterApplyButton";
			this.toolTip1.SetToolTip(this.branchFilterApplyButton, resources.GetString("branchFilterApplyButton.ToolTip"));
			this.branchFilterApplyButton.UseVisualStyleBackColor = true;
			this.branchFilterApplyButton.Click += new System.EventHandler(this.filterApplyButton_Click);
			// 
			// branchFilterCancelButton
			// 
			resources.ApplyResources(this.branchFilterCancelButton, "branchFilterCancelButton");
			this.branchFilterCancelButton.ImageList = this.image10List;
			this.branchFilterCancelButton.Name = "branchFilterCancelButton";
			this.toolTip1.SetToolTip(this.branchFilterCancelButton, resources.GetString("branchFilterCancelButton.ToolTip"));
			this.branchFilterCancelButton.UseVisualStyleBackColor = true;
			this.branchFilterCancelButton.Click += new System.EventHandler(this.filterCancelButton_Click);
			// 
			// branchesFilterLabel
			// 
			resources.ApplyResources(this.branchesFilterLabel, "branchesFilterLabel");
			this.branchesFilterLabel.Name = "branchesFilterLabel";
			// 
			// listPanel
			// 
			this.listPanel.Controls.Add(this.nodesListView);
			this.listPanel.Controls.Add(this.leafFilterSplitter);
			this.listPanel.Controls.Add(this.listTopPanel);
			this.listPanel.Controls.Add(this.leavesFilterPanel);
			resources.ApplyResources(this.listPanel, "listPanel");
			this.listPanel.Name = "listPanel";
			this.listPanel.SizeChanged += new System.EventHandler(this.listPanel_SizeChanged);
			// 
			// nodesListView
			// 
			this.nodesListView.ContextMenuStrip = this.nodeContextMenuStrip;
			this.nodesListView.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.nodesListView, "nodesListView");
			this.nodesListView.FullRowSelect = true;
			this.nodesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.nodesListView.HideSelection = false;
			this.nodesListView.LabelEdit = true;
			this.nodesListView.LastColumnAutoResized = true;
			this.nodesListView.Name = "nodesListView";
			this.nodesListView.ShowItemToolTips = true;
			this.nodesListView.UseCompatibleStateImageBehavior = false;
			this.nodesListView.View = System.Windows.Forms.View.Details;
			this.nodesListView.FocusedItemChanged += new System.EventHandler<System.EventArgs>(this.nodesListView_FocusedItemChanged);
			this.nodesListView.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.nodesListView_AfterLabelEdit);
			this.nodesListView.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.nodesListView_BeforeLabelEdit);
			this.nodesListView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.nodesListView_ItemSelectionChanged);
			this.nodesListView.SelectedIndexChanged += new System.EventHandler(this.nodesListView_SelectedIndexChanged);
			this.nodesListView.Click += new System.EventHandler(this.nodesListView_Click);
			this.nodesListView.DoubleClick += new System.EventHandler(this.nodesListView_DoubleClick);
			this.nodesListView.Enter += new System.EventHandler(this.nodesListView_Enter);
			this.nodesListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nodesListView_KeyDown);
			this.nodesListView.Leave += new System.EventHandler(this.nodesListView_Leave);
			this.nodesListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.nodesListView_MouseDown);
			// 
			// leafFilterSplitter
			// 
			resources.ApplyResources(this.leafFilterSplitter, "leafFilterSplitter");
			this.leafFilterSplitter.Name = "leafFilterSplitter";
			this.leafFilterSplitter.TabStop = false;
			// 
			// listTopPanel
			// 
			resources.ApplyResources(this.listTopPanel, "listTopPanel");
			this.listTopPanel.Controls.Add(this.listViewsCheckBox);
			this.listTopPanel.Controls.Add(this.listLabel);
			this.listTopPanel.Name = "listTopPanel";
			// 
			// listViewsCheckBox
			// 
			resources.ApplyResources(this.listViewsCheckBox, "listViewsCheckBox");
			this.listViewsCheckBox.AutoCheck = false;
			this.listViewsCheckBox.ImageList = this.image18x10List;
			this.listViewsCheckBox.Name = "listViewsCheckBox";
			this.listViewsCheckBox.ThreeState = true;
			this.toolTip1.SetToolTip(this.listViewsCheckBox, resources.GetString("listViewsCheckBox.ToolTip"));
			this.listViewsCheckBox.UseVisualStyleBackColor = true;
			this.listViewsCheckBox.Click += new System.EventHandler(this.viewsButton_Click);
			this.listViewsCheckBox.Leave += new System.EventHandler(this.viewsCheckBox_Leave);
			// 
			// image18x10List
			// 
			this.image18x10List.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("image18x10List.ImageStream")));
			this.image18x10List.TransparentColor = System.Drawing.Color.Magenta;
			this.image18x10List.Images.SetKeyName(0, "Views18x10");
			// 
			// leavesFilterPanel
			// 
			this.leavesFilterPanel.Controls.Add(this.leavesFilterPropertyGrid);
			this.leavesFilterPanel.Controls.Add(this.leafFilterTopPanel);
			resources.ApplyResources(this.leavesFilterPanel, "leavesFilterPanel");
			this.leavesFilterPanel.Name = "leavesFilterPanel";
			// 
			// leavesFilterPropertyGrid
			// 
			this.leavesFilterPropertyGrid.CategoryForeColor = System.Drawing.SystemColors.InactiveCaptionText;
			resources.ApplyResources(this.leavesFilterPropertyGrid, "leavesFilterPropertyGrid");
			this.leavesFilterPropertyGrid.Name = "leavesFilterPropertyGrid";
			this.leavesFilterPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Alphabetical;
			this.leavesFilterPropertyGrid.ToolbarVisible = false;
			this.leavesFilterPropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.leavesFilterPropertyGrid_PropertyValueChanged);
			this.leavesFilterPropertyGrid.SelectedObjectsChanged += new System.EventHandler(this.leavesFilterPropertyGrid_SelectedObjectsChanged);
			this.leavesFilterPropertyGrid.Enter += new System.EventHandler(this.leavesFilterPropertyGrid_Enter);
			this.leavesFilterPropertyGrid.Leave += new System.EventHandler(this.leavesFilterPropertyGrid_Leave);
			// 
			// leafFilterTopPanel
			// 
			resources.ApplyResources(this.leafFilterTopPanel, "leafFilterTopPanel");
			this.leafFilterTopPanel.Controls.Add(this.leafFilterDefaultButton);
			this.leafFilterTopPanel.Controls.Add(this.leafFilterApplyButton);
			this.leafFilterTopPanel.Controls.Add(this.leafFilterCancelButton);
			this.leafFilterTopPanel.Controls.Add(this.leavesFilterLabel);
			this.leafFilterTopPanel.Name = "leafFilterTopPanel";
			// 
			// leafFilterDefaultButton
			// 
			resources.ApplyResources(this.leafFilterDefaultButton, "leafFilterDefaultButton");
			this.leafFilterDefaultButton.ImageList = this.image10List;
			this.leafFilterDefaultButton.Name = "leafFilterDefaultButton";
			this.toolTip1.SetToolTip(this.leafFilterDefaultButton, resources.GetString("leafFilterDefaultButton.ToolTip"));
			this.leafFilterDefaultButton.UseVisualStyleBackColor = true;
			this.leafFilterDefaultButton.Click += new System.EventHandler(this.filterDefaultButton_Click);
			// 
			// leafFilterApplyButton
			// 
			resources.ApplyResources(this.leafFilterApplyButton, "leafFilterApplyButton");
			this.leafFilterApplyButton.ImageList = this.image10List;
			this.leafFilterApplyButton.Name = "leafFilterApplyButton";
			this.toolTip1.SetToolTip(this.leafFilterApplyButton, resources.GetString("leafFilterApplyButton.ToolTip"));
			this.leafFilterApplyButton.UseVisualStyleBackColor = true;
			this.leafFilterApplyButton.Click += new System.EventHandler(this.filterApplyButton_Click);
			// 
			// leafFilterCancelButton
			// 
			resources.ApplyResources(this.leafFilterCancelButton, "leafFilterCancelButton");
			this.leafFilterCancelButton.ImageList = this.image10List;
			this.leafFilterCancelButton.Name = "leafFilterCancelButton";
			this.toolTip1.SetToolTip(this.leafFilterCancelButton, resources.GetString("leafFilterCancelButton.ToolTip"));
			this.leafFilterCancelButton.UseVisualStyleBackColor = true;
			this.leafFilterCancelButton.Click += new System.EventHandler(this.filterCancelButton_Click);
			// 
			// leavesFilterLabel
			// 
			resources.ApplyResources(this.leavesFilterLabel, "leavesFilterLabel");
			this.leavesFilterLabel.Name = "leavesFilterLabel";
			// 
			// bottomPanel
			// 
			this.bottomPanel.Controls.Add(this.exceptionPanel);
			this.bottomPanel.Controls.Add(this.buttonsPanel);
			resources.ApplyResources(this.bottomPanel, "bottomPanel");
			this.bottomPanel.Name = "bottomPanel";
			// 
			// exceptionPanel
			// 
			this.exceptionPanel.Controls.Add(this.browseErrorsControl1);
			resources.ApplyResources(this.exceptionPanel, "exceptionPanel");
			this.exceptionPanel.Name = "exceptionPanel";
			// 
			// browseErrorsControl1
			// 
			resources.ApplyResources(this.browseErrorsControl1, "browseErrorsControl1");
			this.browseErrorsControl1.Name = "browseErrorsControl1";
			// 
			// buttonsPanel
			// 
			this.buttonsPanel.Controls.Add(this.buttonsBottomPanel);
			resources.ApplyResources(this.buttonsPanel, "buttonsPanel");
			this.buttonsPanel.Name = "buttonsPanel";
			// 
			// buttonsBottomPanel
			// 
			this.buttonsBottomPanel.Controls.Add(this.cancelButton);
			this.buttonsBottomPanel.Controls.Add(this.okButton);
			resources.ApplyResources(this.buttonsBottomPanel, "buttonsBottomPanel");
			this.buttonsBottomPanel.Name = "buttonsBottomPanel";
			// 
			// cancelButton
			// 
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// okButton
			// 
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Name = "okButton";
			this.okButton.UseVisualStyleBackColor = true;
			// 
			// nodeIdentificationPanel
			// 
			resources.ApplyResources(this.nodeIdentificationPanel, "nodeIdentificationPanel");
			this.nodeIdentificationPanel.Controls.Add(this.nodeIdentificationTextBox);
			this.nodeIdentificationPanel.Controls.Add(this.nodeIdentificationLabel);
			this.nodeIdentificationPanel.Name = "nodeIdentificationPanel";
			// 
			// nodeIdentificationTextBox
			// 
			resources.ApplyResources(this.nodeIdentificationTextBox, "nodeIdentificationTextBox");
			this.nodeIdentificationTextBox.Name = "nodeIdentificationTextBox";
			this.nodeIdentificationTextBox.TextChanged += new System.EventHandler(this.nodeIdentificationTextBox_TextChanged);
			// 
			// nodeIdentificationLabel
			// 
			resources.ApplyResources(this.nodeIdentificationLabel, "nodeIdentificationLabel");
			this.nodeIdentificationLabel.Name = "nodeIdentificationLabel";
			// 
			// selectedNodesPanel
			// 
			this.selectedNodesPanel.Controls.Add(this.selectedNodesListView);
			this.selectedNodesPanel.Controls.Add(this.selectedTopPanel);
			resources.ApplyResources(this.selectedNodesPanel, "selectedNodesPanel");
			this.selectedNodesPanel.Name = "selectedNodesPanel";
			// 
			// selectedNodesListView
			// 
			this.selectedNodesListView.ContextMenuStrip = this.nodeContextMenuStrip;
			resources.ApplyResources(this.selectedNodesListView, "selectedNodesListView");
			this.selectedNodesListView.FullRowSelect = true;
			this.selectedNodesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.selectedNodesListView.HideSelection = false;
			this.selectedNodesListView.LastColumnAutoResized = true;
			this.selectedNodesListView.Name = "selectedNodesListView";
			this.selectedNodesListView.ShowItemToolTips = true;
			this.selectedNodesListView.UseCompatibleStateImageBehavior = false;
			this.selectedNodesListView.View = System.Windows.Forms.View.Details;
			this.selectedNodesListView.SelectedIndexChanged += new System.EventHandler(this.selectedNodesListView_SelectedIndexChanged);
			this.selectedNodesListView.DoubleClick += new System.EventHandler(this.selectedNodesListView_DoubleClick);
			this.selectedNodesListView.Enter += new System.EventHandler(this.selectedLeavesListView_Enter);
			this.selectedNodesListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.selectedNodesListView_KeyDown);
			this.selectedNodesListView.Leave += new System.EventHandler(this.selectedNodesListView_Leave);
			this.selectedNodesListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.selectedNodesListView_MouseDown);
			// 
			// selectedTopPanel
			// 
			resources.ApplyResources(this.selectedTopPanel, "selectedTopPanel");
			this.selectedTopPanel.Controls.Add(this.selectedListViewsCheckBox);
			this.selectedTopPanel.Controls.Add(this.selectedNodesLabel);
			this.selectedTopPanel.Name = "selectedTopPanel";
			// 
			// selectedListViewsCheckBox
			// 
			resources.ApplyResources(this.selectedListViewsCheckBox, "selectedListViewsCheckBox");
			this.selectedListViewsCheckBox.AutoCheck = false;
			this.selectedListViewsCheckBox.ImageList = this.image18x10List;
			this.selectedListViewsCheckBox.Name = "selectedListViewsCheckBox";
			this.selectedListViewsCheckBox.ThreeState = true;
			this.toolTip1.SetToolTip(this.selectedListViewsCheckBox, resources.GetString("selectedListViewsCheckBox.ToolTip"));
			this.selectedListViewsCheckBox.UseVisualStyleBackColor = true;
			this.selectedListViewsCheckBox.Click += new System.EventHandler(this.viewsButton_Click);
			this.selectedListViewsCheckBox.Leave += new System.EventHandler(this.viewsCheckBox_Leave);
			// 
			// selectedNodesLabel
			// 
			resources.ApplyResources(this.selectedNodesLabel, "selectedNodesLabel");
			this.selectedNodesLabel.Name = "selectedNodesLabel";
			// 
			// selectedButtonsPanel
			// 
			this.selectedButtonsPanel.Controls.Add(this.panel1);
			resources.ApplyResources(this.selectedButtonsPanel, "selectedButtonsPanel");
			this.selectedButtonsPanel.Name = "selectedButtonsPanel";
			// 
			// panel1
			// 
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Controls.Add(this.addSubtreeButton);
			this.panel1.Controls.Add(this.addButton);
			this.panel1.Controls.Add(this.removeButton);
			this.panel1.Name = "panel1";
			// 
			// addSubtreeButton
			// 
			resources.ApplyResources(this.addSubtreeButton, "addSubtreeButton");
			this.addSubtreeButton.ImageList = this.image16List;
			this.addSubtreeButton.Name = "addSubtreeButton";
			this.toolTip1.SetToolTip(this.addSubtreeButton, resources.GetString("addSubtreeButton.ToolTip"));
			this.addSubtreeButton.UseVisualStyleBackColor = true;
			this.addSubtreeButton.Click += new System.EventHandler(this.addSubtreeButton_Click);
			// 
			// image16List
			// 
			this.image16List.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("image16List.ImageStream")));
			this.image16List.TransparentColor = System.Drawing.Color.Magenta;
			this.image16List.Images.SetKeyName(0, "AddSubtree");
			this.image16List.Images.SetKeyName(1, "AddSubtreeArrow");
			this.image16List.Images.SetKeyName(2, "AddToSelectedArrow");
			this.image16List.Images.SetKeyName(3, "RemoveFromSelectedArrow");
			this.image16List.Images.SetKeyName(4, "AddSubtreeBellow");
			this.image16List.Images.SetKeyName(5, "AddSubtreeArrowBelow");
			this.image16List.Images.SetKeyName(6, "AddToSelectedArrowBellow");
			this.image16List.Images.SetKeyName(7, "RemoveFromSelectedArrowBellow");
			this.image16List.Images.SetKeyName(8, "StopOperation");
			this.image16List.Images.SetKeyName(9, "StopAddSubtree");
			this.image16List.Images.SetKeyName(10, "StopAddSubtreeBellow");
			// 
			// addButton
			// 
			resources.ApplyResources(this.addButton, "addButton");
			this.addButton.ImageList = this.image16List;
			this.addButton.Name = "addButton";
			this.toolTip1.SetToolTip(this.addButton, resources.GetString("addButton.ToolTip"));
			this.addButton.UseVisualStyleBackColor = true;
			this.addButton.Click += new System.EventHandler(this.addButton_Click);
			// 
			// removeButton
			// 
			resources.ApplyResources(this.removeButton, "removeButton");
			this.removeButton.ImageList = this.image16List;
			this.removeButton.Name = "removeButton";
			this.toolTip1.SetToolTip(this.removeButton, resources.GetString("removeButton.ToolTip"));
			this.removeButton.UseVisualStyleBackColor = true;
			this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
			// 
			// toolStrip1
			// 
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripButton,
            this.backToolStripButton1,
            this.forwardToolStripButton1,
            this.upToolStripButton,
            this.showOrHideTreeToolStripButton1,
            this.toolStripSeparator1,
            this.addNewNodeTypeStripComboBox,
            this.addNewNodeToolStripButton,
            this.deleteNodeToolStripButton,
            this.viewNodeErrorsToolStripButton,
            this.toolsToolStripDropDownButton});
			this.toolStrip1.Name = "toolStrip1";
			// 
			// refreshToolStripButton
			// 
			this.refreshToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.refreshToolStripButton, "refreshToolStripButton");
			this.refreshToolStripButton.Name = "refreshToolStripButton";
			this.refreshToolStripButton.Click += new System.EventHandler(this.refreshToolStripButton_Click);
			// 
			// backToolStripButton1
			// 
			this.backToolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.backToolStripButton1, "backToolStripButton1");
			this.backToolStripButton1.Name = "backToolStripButton1";
			this.backToolStripButton1.ButtonClick += new System.EventHandler(this.backToolStripButton1_Click);
			this.backToolStripButton1.DropDownOpening += new System.EventHandler(this.backToolStripButton1_DropDownOpening);
			this.backToolStripButton1.DropDownClosed += new System.EventHandler(this.backToolStripButton1_DropDownClosed);
			this.backToolStripButton1.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.backToolStripButton1_DropDownItemClicked);
			// 
			// forwardToolStripButton1
			// 
			this.forwardToolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.forwardToolStripButton1, "forwardToolStripButton1");
			this.forwardToolStripButton1.Name = "forwardToolStripButton1";
			this.forwardToolStripButton1.Click += new System.EventHandler(this.forwardToolStripButton1_Click);
			// 
			// upToolStripButton
			// 
			this.upToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.upToolStripButton, "upToolStripButton");
			this.upToolStripButton.Name = "upToolStripButton";
			this.upToolStripButton.Click += new System.EventHandler(this.upToolStripButton_Click);
			// 
			// showOrHideTreeToolStripButton1
			// 
			this.showOrHideTreeToolStripButton1.Checked = true;
			this.showOrHideTreeToolStripButton1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.showOrHideTreeToolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.showOrHideTreeToolStripButton1, "showOrHideTreeToolStripButton1");
			this.showOrHideTreeToolStripButton1.Name = "showOrHideTreeToolStripButton1";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// addNewNodeTypeStripComboBox
			// 
			this.addNewNodeTypeStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.addNewNodeTypeStripComboBox, "addNewNodeTypeStripComboBox");
			this.addNewNodeTypeStripComboBox.Name = "addNewNodeTypeStripComboBox";
			this.addNewNodeTypeStripComboBox.Sorted = true;
			this.addNewNodeTypeStripComboBox.SelectedIndexChanged += new System.EventHandler(this.AddNewNodeTypeStripComboBox_SelectedIndexChanged);
			// 
			// addNewNodeToolStripButton
			// 
			this.addNewNodeToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.addNewNodeToolStripButton, "addNewNodeToolStripButton");
			this.addNewNodeToolStripButton.Name = "addNewNodeToolStripButton";
			this.addNewNodeToolStripButton.Click += new System.EventHandler(this.addNewNodeToolStripButton_Click);
			// 
			// deleteNodeToolStripButton
			// 
			this.deleteNodeToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.deleteNodeToolStripButton, "deleteNodeToolStripButton");
			this.deleteNodeToolStripButton.Name = "deleteNodeToolStripButton";
			this.deleteNodeToolStripButton.Click += new System.EventHandler(this.deleteNodeToolStripButton_Click);
			// 
			// viewNodeErrorsToolStripButton
			// 
			this.viewNodeErrorsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.viewNodeErrorsToolStripButton, "viewNodeErrorsToolStripButton");
			this.viewNodeErrorsToolStripButton.Name = "viewNodeErrorsToolStripButton";
			// 
			// toolsToolStripDropDownButton
			// 
			this.toolsToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolsToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.noToolsToolStripMenuItem});
			resources.ApplyResources(this.toolsToolStripDropDownButton, "toolsToolStripDropDownButton");
			this.toolsToolStripDropDownButton.Name = "toolsToolStripDropDownButton";
			this.toolsToolStripDropDownButton.DropDownOpening += new System.EventHandler(this.toolsToolStripDropDownButton_DropDownOpening);
			// 
			// noToolsToolStripMenuItem
			// 
			resources.ApplyResources(this.noToolsToolStripMenuItem, "noToolsToolStripMenuItem");
			this.noToolsToolStripMenuItem.Name = "noToolsToolStripMenuItem";
			// 
			// listViewsContextMenuStrip
			// 
			this.listViewsContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.detailsToolStripMenuItem,
            this.largeIconToolStripMenuItem,
            this.listToolStripMenuItem,
            this.smallIconToolStripMenuItem,
            this.tileToolStripMenuItem});
			this.listViewsContextMenuStrip.Name = "listViewsCntextMenuStrip";
			resources.ApplyResources(this.listViewsContextMenuStrip, "listViewsContextMenuStrip");
			this.listViewsContextMenuStrip.VisibleChanged += new System.EventHandler(this.listViewsContextMenuStrip_VisibleChanged);
			// 
			// detailsToolStripMenuItem
			// 
			this.detailsToolStripMenuItem.CheckOnClick = true;
			resources.ApplyResources(this.detailsToolStripMenuItem, "detailsToolStripMenuItem");
			this.detailsToolStripMenuItem.Name = "detailsToolStripMenuItem";
			this.detailsToolStripMenuItem.Tag = "Details";
			this.detailsToolStripMenuItem.Click += new System.EventHandler(this.listViewsMenuItem_Click);
			// 
			// largeIconToolStripMenuItem
			// 
			this.largeIconToolStripMenuItem.CheckOnClick = true;
			resources.ApplyResources(this.largeIconToolStripMenuItem, "largeIconToolStripMenuItem");
			this.largeIconToolStripMenuItem.Name = "largeIconToolStripMenuItem";
			this.largeIconToolStripMenuItem.Tag = "LargeIcon";
			this.largeIconToolStripMenuItem.Click += new System.EventHandler(this.listViewsMenuItem_Click);
			// 
			// listToolStripMenuItem
			// 
			this.listToolStripMenuItem.CheckOnClick = true;
			resources.ApplyResources(this.listToolStripMenuItem, "listToolStripMenuItem");
			this.listToolStripMenuItem.Name = "listToolStripMenuItem";
			this.listToolStripMenuItem.Tag = "List";
			this.listToolStripMenuItem.Click += new System.EventHandler(this.listViewsMenuItem_Click);
			// 
			// smallIconToolStripMenuItem
			// 
			this.smallIconToolStripMenuItem.CheckOnClick = true;
			resources.ApplyResources(this.smallIconToolStripMenuItem, "smallIconToolStripMenuItem");
			this.smallIconToolStripMenuItem.Name = "smallIconToolStripMenuItem";
			this.smallIconToolStripMenuItem.Tag = "SmallIcon";
			this.smallIconToolStripMenuItem.Click += new System.EventHandler(this.listViewsMenuItem_Click);
			// 
			// tileToolStripMenuItem
			// 
			this.tileToolStripMenuItem.CheckOnClick = true;
			resources.ApplyResources(this.tileToolStripMenuItem, "tileToolStripMenuItem");
			this.tileToolStripMenuItem.Name = "tileToolStripMenuItem";
			this.tileToolStripMenuItem.Tag = "Tile";
			this.tileToolStripMenuItem.Click += new System.EventHandler(this.listViewsMenuItem_Click);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectedCountToolStripStatusLabel,
            this.freeToolStripStatusLabel,
            this.statusToolStripStatusLabel,
            this.stopOperationToolStripDropDownButton,
            this.statusLightNoBusyToolStripStatusLabel,
            this.statusLightBusyToolStripStatusLabel});
			resources.ApplyResources(this.statusStrip1, "statusStrip1");
			this.statusStrip1.Name = "statusStrip1";
			// 
			// selectedCountToolStripStatusLabel
			// 
			this.selectedCountToolStripStatusLabel.Name = "selectedCountToolStripStatusLabel";
			resources.ApplyResources(this.selectedCountToolStripStatusLabel, "selectedCountToolStripStatusLabel");
			// 
			// freeToolStripStatusLabel
			// 
			this.freeToolStripStatusLabel.Name = "freeToolStripStatusLabel";
			resources.ApplyResources(this.freeToolStripStatusLabel, "freeToolStripStatusLabel");
			this.freeToolStripStatusLabel.Spring = true;
			// 
			// statusToolStripStatusLabel
			// 
			this.statusToolStripStatusLabel.Name = "statusToolStripStatusLabel";
			resources.ApplyResources(this.statusToolStripStatusLabel, "statusToolStripStatusLabel");
			// 
			// stopOperationToolStripDropDownButton
			// 
			this.stopOperationToolStripDropDownButton.DropDown = this.stopOperationContextMenuStrip;
			resources.ApplyResources(this.stopOperationToolStripDropDownButton, "stopOperationToolStripDropDownButton");
			this.stopOperationToolStripDropDownButton.Name = "stopOperationToolStripDropDownButton";
			this.stopOperationToolStripDropDownButton.ShowDropDownArrow = false;
			this.stopOperationToolStripDropDownButton.Click += new System.EventHandler(this.stopOperationToolStripDropDownButton_Click);
			// 
			// stopOperationContextMenuStrip
			// 
			this.stopOperationContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stopAddSubtreeToolStripMenuItem,
            this.stopSetSelectedToolStripMenuItem});
			this.stopOperationContextMenuStrip.Name = "StopOperationContextMenuStrip";
			this.stopOperationContextMenuStrip.OwnerItem = this.stopOperationToolStripDropDownButton;
			resources.ApplyResources(this.stopOperationContextMenuStrip, "stopOperationContextMenuStrip");
			// 
			// stopAddSubtreeToolStripMenuItem
			// 
			this.stopAddSubtreeToolStripMenuItem.Name = "stopAddSubtreeToolStripMenuItem";
			resources.ApplyResources(this.stopAddSubtreeToolStripMenuItem, "stopAddSubtreeToolStripMenuItem");
			this.stopAddSubtreeToolStripMenuItem.Click += new System.EventHandler(this.stopAddSubtreeToolStripMenuItem_Click);
			// 
			// stopSetSelectedToolStripMenuItem
			// 
			this.stopSetSelectedToolStripMenuItem.Name = "stopSetSelectedToolStripMenuItem";
			resources.ApplyResources(this.stopSetSelectedToolStripMenuItem, "stopSetSelectedToolStripMenuItem");
			this.stopSetSelectedToolStripMenuItem.Click += new System.EventHandler(this.stopSetSelectedToolStripMenuItem_Click);
			// 
			// statusLightNoBusyToolStripStatusLabel
			// 
			this.statusLightNoBusyToolStripStatusLabel.Image = global::BriviNex.BaseLib.Forms.Browsing.Parts.BrowsingResource.StatusLightGreen;
			resources.ApplyResources(this.statusLightNoBusyToolStripStatusLabel, "statusLightNoBusyToolStripStatusLabel");
			this.statusLightNoBusyToolStripStatusLabel.Name = "statusLightNoBusyToolStripStatusLabel";
			// 
			// statusLightBusyToolStripStatusLabel
			// 
			this.statusLightBusyToolStripStatusLabel.Image = global::BriviNex.BaseLib.Forms.Browsing.Parts.BrowsingResource.StatusLightGray;
			resources.ApplyResources(this.statusLightBusyToolStripStatusLabel, "statusLightBusyToolStripStatusLabel");
			this.statusLightBusyToolStripStatusLabel.Name = "statusLightBusyToolStripStatusLabel";
			// 
			// nodeInformationPanel
			// 
			this.nodeInformationPanel.Controls.Add(this.nodeInformationRtfPanel);
			this.nodeInformationPanel.Controls.Add(this.nodeInformationLabel);
			resources.ApplyResources(this.nodeInformationPanel, "nodeInformationPanel");
			this.nodeInformationPanel.Name = "nodeInformationPanel";
			// 
			// nodeInformationRtfPanel
			// 
			this.nodeInformationRtfPanel.BackColor = System.Drawing.SystemColors.ControlDark;
			this.nodeInformationRtfPanel.Controls.Add(this.nodeInformationRichTextBox);
			resources.ApplyResources(this.nodeInformationRtfPanel, "nodeInformationRtfPanel");
			this.nodeInformationRtfPanel.Name = "nodeInformationRtfPanel";
			// 
			// nodeInformationRichTextBox
			// 
			this.nodeInformationRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.nodeInformationRichTextBox.ContextMenuStrip = this.richTextBoxContextMenuStrip1;
			resources.ApplyResources(this.nodeInformationRichTextBox, "nodeInformationRichTextBox");
			this.nodeInformationRichTextBox.Name = "nodeInformationRichTextBox";
			this.nodeInformationRichTextBox.ReadOnly = true;
			this.nodeInformationRichTextBox.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.richTextBox_LinkClicked);
			// 
			// richTextBoxContextMenuStrip1
			// 
			this.richTextBoxContextMenuStrip1.HostingContainerControl = this;
			this.richTextBoxContextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator2,
            this.refresh2ToolStripMenuItem});
			this.richTextBoxContextMenuStrip1.Name = "richTextBoxContextMenuStrip1";
			resources.ApplyResources(this.richTextBoxContextMenuStrip1, "richTextBoxContextMenuStrip1");
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// refresh2ToolStripMenuItem
			// 
			resources.ApplyResources(this.refresh2ToolStripMenuItem, "refresh2ToolStripMenuItem");
			this.refresh2ToolStripMenuItem.Name = "refresh2ToolStripMenuItem";
			this.refresh2ToolStripMenuItem.Click += new System.EventHandler(this.refresh2ToolStripMenuItem_Click);
			// 
			// nodeInformationLabel
			// 
			resources.ApplyResources(this.nodeInformationLabel, "nodeInformationLabel");
			this.nodeInformationLabel.Name = "nodeInformationLabel";
			// 
			// formInformationPanel
			// 
			this.formInformationPanel.Controls.Add(this.formInformationRtfPanel);
			this.formInformationPanel.Controls.Add(this.formInformationLabel);
			resources.ApplyResources(this.formInformationPanel, "formInformationPanel");
			this.formInformationPanel.Name = "formInformationPanel";
			// 
			// formInformationRtfPanel
			// 
			this.formInformationRtfPanel.BackColor = System.Drawing.SystemColors.ControlDark;
			this.formInformationRtfPanel.Controls.Add(this.formInformationRichTextBox);
			resources.ApplyResources(this.formInformationRtfPanel, "formInformationRtfPanel");
			this.formInformationRtfPanel.Name = "formInformationRtfPanel";
			// 
			// formInformationRichTextBox
			// 
			this.formInformationRichTextBox.BackColor = System.Drawing.SystemColors.InactiveCaption;
			this.formInformationRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.formInformationRichTextBox.ContextMenuStrip = this.richTextBoxContextMenuStrip1;
			resources.ApplyResources(this.formInformationRichTextBox, "formInformationRichTextBox");
			this.formInformationRichTextBox.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.formInformationRichTextBox.Name = "formInformationRichTextBox";
			this.formInformationRichTextBox.ReadOnly = true;
			this.formInformationRichTextBox.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.richTextBox_LinkClicked);
			// 
			// formInformationLabel
			// 
			resources.ApplyResources(this.formInformationLabel, "formInformationLabel");
			this.formInformationLabel.Name = "formInformationLabel";
			// 
			// middlePanel
			// 
			this.middlePanel.Controls.Add(this.selectedRightPanel);
			this.middlePanel.Controls.Add(this.listSplitter);
			this.middlePanel.Controls.Add(this.listPanel);
			this.middlePanel.Controls.Add(this.treePanelSplitter);
			this.middlePanel.Controls.Add(this.treePanel);
			resources.ApplyResources(this.middlePanel, "middlePanel");
			this.middlePanel.Name = "middlePanel";
			this.middlePanel.SizeChanged += new System.EventHandler(this.middlePanel_SizeChanged);
			// 
			// selectedRightPanel
			// 
			this.selectedRightPanel.Controls.Add(this.selectedNodesPanel);
			this.selectedRightPanel.Controls.Add(this.selectedButtonsPanel);
			resources.ApplyResources(this.selectedRightPanel, "selectedRightPanel");
			this.selectedRightPanel.Name = "selectedRightPanel";
			this.selectedRightPanel.SizeChanged += new System.EventHandler(this.selectedRightPanel_SizeChanged);
			// 
			// listSplitter
			// 
			resources.ApplyResources(this.listSplitter, "listSplitter");
			this.listSplitter.Name = "listSplitter";
			this.listSplitter.TabStop = false;
			// 
			// treePanelSplitter
			// 
			resources.ApplyResources(this.treePanelSplitter, "treePanelSplitter");
			this.treePanelSplitter.Name = "treePanelSplitter";
			this.treePanelSplitter.TabStop = false;
			// 
			// topPanel
			// 
			this.topPanel.Controls.Add(this.formInformationPanel);
			resources.ApplyResources(this.topPanel, "topPanel");
			this.topPanel.Name = "topPanel";
			// 
			// nodePanel
			// 
			this.nodePanel.Controls.Add(this.nodeInformationPanel);
			this.nodePanel.Controls.Add(this.nodeIdentificationPanel);
			resources.ApplyResources(this.nodePanel, "nodePanel");
			this.nodePanel.Name = "nodePanel";
			// 
			// add2Button
			// 
			resources.ApplyResources(this.add2Button, "add2Button");
			this.add2Button.ImageList = this.image16List;
			this.add2Button.Name = "add2Button";
			this.toolTip1.SetToolTip(this.add2Button, resources.GetString("add2Button.ToolTip"));
			this.add2Button.UseVisualStyleBackColor = true;
			this.add2Button.Click += new System.EventHandler(this.addButton_Click);
			// 
			// addSubtree2Button
			// 
			resources.ApplyResources(this.addSubtree2Button, "addSubtree2Button");
			this.addSubtree2Button.ImageList = this.image16List;
			this.addSubtree2Button.Name = "addSubtree2Button";
			this.toolTip1.SetToolTip(this.addSubtree2Button, resources.GetString("addSubtree2Button.ToolTip"));
			this.addSubtree2Button.UseVisualStyleBackColor = true;
			this.addSubtree2Button.Click += new System.EventHandler(this.addSubtreeButton_Click);
			// 
			// remove2Button
			// 
			resources.ApplyResources(this.remove2Button, "remove2Button");
			this.remove2Button.ImageList = this.image16List;
			this.remove2Button.Name = "remove2Button";
			this.toolTip1.SetToolTip(this.remove2Button, resources.GetString("remove2Button.ToolTip"));
			this.remove2Button.UseVisualStyleBackColor = true;
			this.remove2Button.Click += new System.EventHandler(this.removeButton_Click);
			// 
			// selectedBottomPanel
			// 
			this.selectedBottomPanel.Controls.Add(this.selectedButtonsTopPanel);
			resources.ApplyResources(this.selectedBottomPanel, "selectedBottomPanel");
			this.selectedBottomPanel.Name = "selectedBottomPanel";
			// 
			// selectedButtonsTopPanel
			// 
			this.selectedButtonsTopPanel.Controls.Add(this.selectedBottons2Panel);
			resources.ApplyResources(this.selectedButtonsTopPanel, "selectedButtonsTopPanel");
			this.selectedButtonsTopPanel.Name = "selectedButtonsTopPanel";
			// 
			// selectedBottons2Panel
			// 
			resources.ApplyResources(this.selectedBottons2Panel, "selectedBottons2Panel");
			this.selectedBottons2Panel.Controls.Add(this.remove2Button);
			this.selectedBottons2Panel.Controls.Add(this.addSubtree2Button);
			this.selectedBottons2Panel.Controls.Add(this.add2Button);
			this.selectedBottons2Panel.Name = "selectedBottons2Panel";
			// 
			// listSmallImageList
			// 
			this.listSmallImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			resources.ApplyResources(this.listSmallImageList, "listSmallImageList");
			this.listSmallImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// listLargeImageList
			// 
			this.listLargeImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			resources.ApplyResources(this.listLargeImageList, "listLargeImageList");
			this.listLargeImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// topSplitter
			// 
			resources.ApplyResources(this.topSplitter, "topSplitter");
			this.topSplitter.Name = "topSplitter";
			this.topSplitter.TabStop = false;
			// 
			// bottomSplitter
			// 
			resources.ApplyResources(this.bottomSplitter, "bottomSplitter");
			this.bottomSplitter.Name = "bottomSplitter";
			this.bottomSplitter.TabStop = false;
			// 
			// nodeSplitter
			// 
			resources.ApplyResources(this.nodeSplitter, "nodeSplitter");
			this.nodeSplitter.Name = "nodeSplitter";
			this.nodeSplitter.TabStop = false;
			// 
			// selectedBottomSplitter
			// 
			resources.ApplyResources(this.selectedBottomSplitter, "selectedBottomSplitter");
			this.selectedBottomSplitter.Name = "selectedBottomSplitter";
			this.selectedBottomSplitter.TabStop = false;
			// 
			// hintToolTip
			// 
			this.hintToolTip.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.hintToolTip.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.hintToolTip.OwnerDraw = true;
			this.hintToolTip.ShowAlways = true;
			this.hintToolTip.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.hintToolTip_Draw);
			// 
			// treeImageList
			// 
			this.treeImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			resources.ApplyResources(this.treeImageList, "treeImageList");
			this.treeImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// selectedSmallImageList
			// 
			this.selectedSmallImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			resources.ApplyResources(this.selectedSmallImageList, "selectedSmallImageList");
			this.selectedSmallImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// selectedLargeImageList
			// 
			this.selectedLargeImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			resources.ApplyResources(this.selectedLargeImageList, "selectedLargeImageList");
			this.selectedLargeImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ContextMenuStrip = this.nodeContextMenuStrip;
			this.Controls.Add(this.middlePanel);
			this.Controls.Add(this.topSplitter);
			this.Controls.Add(this.topPanel);
			this.Controls.Add(this.selectedBottomSplitter);
			this.Controls.Add(this.selectedBottomPanel);
			this.Controls.Add(this.nodeSplitter);
			this.Controls.Add(this.nodePanel);
			this.Controls.Add(this.bottomSplitter);
			this.Controls.Add(this.bottomPanel);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.statusStrip1);
			this.Name = "BrowseNodesControl";
			this.Load += new System.EventHandler(this.BrowseNodesControl_Load);
			this.SizeChanged += new System.EventHandler(this.BrowseNodesControl_SizeChanged);
			this.VisibleChanged += new System.EventHandler(this.BrowseNodesControl_VisibleChanged);
			this.treePanel.ResumeLayout(false);
			this.treePanel.PerformLayout();
			this.nodeContextMenuStrip.ResumeLayout(false);
			this.treeTopPanel.ResumeLayout(false);
			this.treeTopPanel.PerformLayout();
			this.branchesFilterPanel.ResumeLayout(false);
			this.branchesFilterPanel.PerformLayout();
			this.branchFilterTopPanel.ResumeLayout(false);
			this.branchFilterTopPanel.PerformLayout();
			this.listPanel.ResumeLayout(false);
			this.listPanel.PerformLayout();
			this.listTopPanel.ResumeLayout(false);
			this.listTopPanel.PerformLayout();
			this.leavesFilterPanel.ResumeLayout(false);
			this.leavesFilterPanel.PerformLayout();
			this.leafFilterTopPanel.ResumeLayout(false);
			this.leafFilterTopPanel.PerformLayout();
			this.bottomPanel.ResumeLayout(false);
			this.exceptionPanel.ResumeLayout(false);
			this.buttonsPanel.ResumeLayout(false);
			this.buttonsBottomPanel.ResumeLayout(false);
			this.nodeIdentificationPanel.ResumeLayout(false);
			this.nodeIdentificationPanel.PerformLayout();
			this.selectedNodesPanel.ResumeLayout(false);
			this.selectedNodesPanel.PerformLayout();
			this.selectedTopPanel.ResumeLayout(false);
			this.selectedTopPanel.PerformLayout();
			this.selectedButtonsPanel.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.listViewsContextMenuStrip.ResumeLayout(false);
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.stopOperationContextMenuStrip.ResumeLayout(false);
			this.nodeInformationPanel.ResumeLayout(false);
			this.nodeInformationPanel.PerformLayout();
			this.nodeInformationRtfPanel.ResumeLayout(false);
			this.richTextBoxContextMenuStrip1.ResumeLayout(false);
			this.formInformationPanel.ResumeLayout(false);
			this.formInformationPanel.PerformLayout();
			this.formInformationRtfPanel.ResumeLayout(false);
			this.middlePanel.ResumeLayout(false);
			this.selectedRightPanel.ResumeLayout(false);
			this.topPanel.ResumeLayout(false);
			this.nodePanel.ResumeLayout(false);
			this.nodePanel.PerformLayout();
			this.selectedBottomPanel.ResumeLayout(false);
			this.selectedButtonsTopPanel.ResumeLayout(false);
			this.selectedBottons2Panel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
#pragma warning restore IDE1006 // Naming Styles
// ReSharper restore PossibleNullReferenceException
// ReSharper restore ConvertPropertyToExpressionBody
// ReSharper restore StringLiteralTypo
