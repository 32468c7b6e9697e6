namespace BriviNex.BaseLib.Forms.Testing
{

using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Security;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Common;

partial class ObjectTestbedForm
{
    [CanBeNull]
    private IContainer components;

    [NotNull]
    private SplitContainer mainSplitContainer;
    [NotNull]
    private SplitContainer leftSplitContainer;
    [NotNull]
    private Panel typesPanel;
    [NotNull]
    private TreeView typesTreeView;
    [NotNull]
    private Panel typeButtonsPanel;
    [NotNull]
    private Button useTypeButton;
    [NotNull]
    private Button instantiateButton;
    [NotNull]
    private Panel instancesPanel;
    [NotNull]
    private Label instancesLabel;
    [NotNull]
    private Panel instanceButtonsPanel;
    [NotNull]
    private Button deleteInstanceButton;
    [NotNull]
    private Button renameInstanceButton;
    [NotNull]
    private Button cloneInstanceButton;
    [NotNull]
    private Button loadInstanceButton;
    [NotNull]
    private Button instanceToThisButton;
    [NotNull]
    private SplitContainer rightSplitContainer;
    [NotNull]
    private Panel methodPanel;
    [NotNull]
    private PropertyGrid argumentsPropertyGrid;
    [NotNull]
    private Label argumentsLabel;
    [NotNull]
    private ComboBox methodComboBox;
    [NotNull]
    private Label methodLabel;
    [NotNull]
    private Panel methodButtonsPanel;
    [NotNull]
    private Button saveInstanceButton;
    [NotNull]
    private Button entryToThisButton;
    [NotNull]
    private Button editEntryButton;
    [NotNull]
    private Button nullEntryButton;
    [NotNull]
    private Button defaultEntryButton;
    [NotNull]
    private Button invokeButton;
    [NotNull]
    private ImageList smallImageList;
    [NotNull]
    private ToolTip toolTip1;
    [NotNull]
    private Button newInstanceButton;
    [NotNull]
    private ContextMenuStrip contextMenuStrip1;
    [NotNull]
    private ImageList image18x10List;
    [NotNull]
    private ListView instancesListView;
    [NotNull]
    private ColumnHeader columnHeader1;
    [NotNull]
    private TabControl typesTabControl;
    [NotNull]
    private TabPage allTypesTabPage;
    [NotNull]
    private TabPage favoriteTypesTabPage;
    [NotNull]
    private TreeView favoriteTypesTreeView;
    [NotNull]
    private ComboBox typeNameDisplayComboBox;
    [NotNull]
    private Label TypeNameDisplayLabel;
    [NotNull]
    private EventsPropertyGridPanel eventsPropertyGridPanel;

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    [SecuritySafeCritical]
    [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = "Designer.")]
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjectTestbedForm));
        this.mainSplitContainer = new System.Windows.Forms.SplitContainer();
        this.leftSplitContainer = new System.Windows.Forms.SplitContainer();
        this.typesPanel = new System.Windows.Forms.Panel();
        this.typesTabControl = new System.Windows.Forms.TabControl();
        this.allTypesTabPage = new System.Windows.Forms.TabPage();
        this.typesTreeView = new System.Windows.Forms.TreeView();
        this.favoriteTypesTabPage = new System.Windows.Forms.TabPage();
        this.favoriteTypesTreeView = new System.Windows.Forms.TreeView();
        this.typeNameDisplayComboBox = new System.Windows.Forms.ComboBox();
        this.TypeNameDisplayLabel = new System.Windows.Forms.Label();
        this.typeButtonsPanel = new System.Windows.Forms.Panel();
        this.useTypeButton = new System.Windows.Forms.Button();
        this.instantiateButton = new System.Windows.Forms.Button();
        this.instancesPanel = new System.Windows.Forms.Panel();
        this.instancesListView = new System.Windows.Forms.ListView();
        this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
        this.instancesLabel = new System.Windows.Forms.Label();
        this.instanceButtonsPanel = new System.Windows.Forms.Panel();
        this.deleteInstanceButton = new System.Windows.Forms.Button();
        this.renameInstanceButton = new System.Windows.Forms.Button();
        this.cloneInstanceButton = new System.Windows.Forms.Button();
        this.loadInstanceButton = new System.Windows.Forms.Button();
        this.instanceToThisButton = new System.Windows.Forms.Button();
        this.rightSplitContainer = new System.Windows.Forms.SplitContainer();
        this.methodPanel = new System.Windows.Forms.Panel();
        this.argumentsPropertyGrid = new System.Windows.Forms.PropertyGrid();
        this.argumentsLabel = new System.Windows.Forms.Label();
        this.methodComboBox = new System.Windows.Forms.ComboBox();
        this.methodLabel = new System.Windows.Forms.Label();
        this.methodButtonsPanel = new System.Windows.Forms.Panel();
        this.newInstanceButton = new System.Windows.Forms.Button();
        this.saveInstanceButton = new System.Windows.Forms.Button();
        this.entryToThisButton = new System.Windows.Forms.Button();
        this.editEntryButton = new System.Windows.Forms.Button();
        this.nullEntryButton = new System.Windows.Forms.Button();
        this.defaultEntryButton = new System.Windows.Forms.Button();
        this.invokeButton = new System.Windows.Forms.Button();
        this.eventsPropertyGridPanel = new BriviNex.BaseLib.Forms.Common.EventsPropertyGridPanel();
        this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.image18x10List = new System.Windows.Forms.ImageList(this.components);
        this.smallImageList = new System.Windows.Forms.ImageList(this.components);
        this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
        ((System.ComponentModel.ISupportInitialize)(this.mainSplitContainer)).BeginInit();
        this.mainSplitContainer.Panel1.SuspendLayout();
        this.mainSplitContainer.Panel2.SuspendLayout();
        this.mainSplitContainer.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.leftSplitContainer)).BeginInit();
        this.leftSplitContainer.Panel1.SuspendLayout();
        this.leftSplitContainer.Panel2.SuspendLayout();
        this.leftSplitContainer.SuspendLayout();
        this.typesPanel.SuspendLayout();
        this.typesTabControl.SuspendLayout();
        this.allTypesTabPage.SuspendLayout();
        this.favoriteTypesTabPage.SuspendLayout();
        this.typeButtonsPanel.SuspendLayout();
        this.instancesPanel.SuspendLayout();
        this.instanceButtonsPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.rightSplitContainer)).BeginInit();
        this.rightSplitContainer.Panel1.SuspendLayout();
        this.rightSplitContainer.Panel2.SuspendLayout();
        this.rightSplitContainer.SuspendLayout();
        this.methodPanel.SuspendLayout();
        this.methodButtonsPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // mainSplitContainer
        // 
        resources.ApplyResources(this.mainSplitContainer, "mainSplitContainer");
        this.mainSplitContainer.Name = "mainSplitContainer";
        this.mainSplitContainer.Panel1.Controls.Add(this.leftSplitContainer);
        this.mainSplitContainer.Panel2.Controls.Add(this.rightSplitContainer);
        // 
        // leftSplitContainer
        // 
        resources.ApplyResources(this.leftSplitContainer, "leftSplitContainer");
        this.leftSplitContainer.Name = "leftSplitContainer";
        this.leftSplitContainer.Panel1.Controls.Add(this.typesPanel);
        this.leftSplitContainer.Panel1.Controls.Add(this.typeButtonsPanel);
        this.leftSplitContainer.Panel2.Controls.Add(this.instancesPanel);
        this.leftSplitContainer.Panel2.Controls.Add(this.instanceButtonsPanel);
        // 
        // typesPanel
        // 
        this.typesPanel.Controls.Add(this.typesTabControl);
        this.typesPanel.Controls.Add(this.typeNameDisplayComboBox);
        this.typesPanel.Controls.Add(this.TypeNameDisplayLabel);
        resources.ApplyResources(this.typesPanel, "typesPanel");
        this.typesPanel.Name = "typesPanel";
        // 
        // typesTabControl
        // 
        this.typesTabControl.Controls.Add(this.allTypesTabPage);
        this.typesTabControl.Controls.Add(this.favoriteTypesTabPage);
        resources.ApplyResources(this.typesTabControl, "typesTabControl");
        this.typesTabControl.Multiline = true;
        this.typesTabControl.Name = "typesTabControl";
        this.typesTabControl.SelectedIndex = 0;
        this.typesTabControl.SelectedIndexChanged += new System.EventHandler(this.typesTabControl_SelectedIndexChanged);
        // 
        // allTypesTabPage
        // 
        this.allTypesTabPage.Controls.Add(this.typesTreeView);
        resources.ApplyResources(this.allTypesTabPage, "allTypesTabPage");
        this.allTypesTabPage.Name = "allTypesTabPage";
        this.allTypesTabPage.UseVisualStyleBackColor = true;
        // 
        // typesTreeView
        // 
        resources.ApplyResources(this.typesTreeView, "typesTreeView");
        this.typesTreeView.Name = "typesTreeView";
        this.typesTreeView.ShowNodeToolTips = true;
        this.typesTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.typesTreeView_AfterSelect);
        this.typesTreeView.DoubleClick += new System.EventHandler(this.typesTreeView_DoubleClick);
        // 
        // favoriteTypesTabPage
        // 
        this.favoriteTypesTabPage.Controls.Add(this.favoriteTypesTreeView);
        resources.ApplyResources(this.favoriteTypesTabPage, "favoriteTypesTabPage");
        this.favoriteTypesTabPage.Name = "favoriteTypesTabPage";
        this.favoriteTypesTabPage.UseVisualStyleBackColor = true;
        // 
        // favoriteTypesTreeView
        // 
        resources.ApplyResources(this.favoriteTypesTreeView, "favoriteTypesTreeView");
        this.favoriteTypesTreeView.Name = "favoriteTypesTreeView";
        this.favoriteTypesTreeView.ShowLines = false;
        this.favoriteTypesTreeView.ShowNodeToolTips = true;
        this.favoriteTypesTreeView.ShowPlusMinus = false;
        this.favoriteTypesTreeView.ShowRootLines = false;
        this.favoriteTypesTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.favoriteTypesTreeView_AfterSelect);
        this.favoriteTypesTreeView.DoubleClick += new System.EventHandler(this.favoriteTypesTreeView_DoubleClick);
        // 
        // typeNameDisplayComboBox
        // 
        resources.ApplyResources(this.typeNameDisplayComboBox, "typeNameDisplayComboBox");
        this.typeNameDisplayComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.typeNameDisplayComboBox.FormattingEnabled = true;
        this.typeNameDisplayComboBox.Name = "typeNameDisplayComboBox";
        this.typeNameDisplayComboBox.Sorted = true;
        this.typeNameDisplayComboBox.SelectedIndexChanged += new System.EventHandler(this.typeNameDisplayComboBox_SelectedIndexChanged);
        // 
        // TypeNameDisplayLabel
        // 
        resources.ApplyResources(this.TypeNameDisplayLabel, "TypeNameDisplayLabel");
        this.TypeNameDisplayLabel.Name = "TypeNameDisplayLabel";
        // 
        // typeButtonsPanel
        // 
        this.typeButtonsPanel.Controls.Add(this.useTypeButton);
        this.typeButtonsPanel.Controls.Add(this.instantiateButton);
        resources.ApplyResources(this.typeButtonsPanel, "typeButtonsPanel");
        this.typeButtonsPanel.Name = "typeButtonsPanel";
        // 
        // useTypeButton
        // 
        resources.ApplyResources(this.useTypeButton, "useTypeButton");
        this.useTypeButton.Name = "useTypeButton";
        this.useTypeButton.UseVisualStyleBackColor = true;
        this.useTypeButton.Click += new System.EventHandler(this.UseTypeButton_Click);
        // 
        // instantiateButton
        // 
        resources.ApplyResources(this.instantiateButton, "instantiateButton");
        this.instantiateButton.Name = "instantiateButton";
        this.instantiateButton.UseVisualStyleBackColor = true;
        this.instantiateButton.Click += new System.EventHandler(this.instantiateButton_Click);
        // 
        // instancesPanel
        // 
        this.instancesPanel.Controls.Add(this.instancesListView);
        this.instancesPanel.Controls.Add(this.instancesLabel);
        resources.ApplyResources(this.instancesPanel, "instancesPanel");
        this.instancesPanel.Name = "instancesPanel";
        // 
        // instancesListView
        // 
        this.instancesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.columnHeader1});
        resources.ApplyResources(this.instancesListView, "instancesListView");
        this.instancesListView.FullRowSelect = true;
        this.instancesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
        this.instancesListView.HideSelection = false;
        this.instancesListView.MultiSelect = false;
        this.instancesListView.Name = "instancesListView";
        this.instancesListView.ShowGroups = false;
        this.instancesListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
        this.instancesListView.UseCompatibleStateImageBehavior = false;
        this.instancesListView.View = System.Windows.Forms.View.Details;
        this.instancesListView.SelectedIndexChanged += new System.EventHandler(this.instancesListView_SelectedIndexChanged);
        this.instancesListView.DoubleClick += new System.EventHandler(this.instancesListView_DoubleClick);
        // 
        // instancesLabel
        // 
        resources.ApplyResources(this.instancesLabel, "instancesLabel");
        this.instancesLabel.Name = "instancesLabel";
        // 
        // instanceButtonsPanel
        // 
        this.instanceButtonsPanel.Controls.Add(this.deleteInstanceButton);
        this.instanceButtonsPanel.Controls.Add(this.renameInstanceButton);
        this.instanceButtonsPanel.Controls.Add(this.cloneInstanceButton);
        this.instanceButtonsPanel.Controls.Add(this.loadInstanceButton);
        this.instanceButtonsPanel.Controls.Add(this.instanceToThisButton);
        resources.ApplyResources(this.instanceButtonsPanel, "instanceButtonsPanel");
        this.instanceButtonsPanel.Name = "instanceButtonsPanel";
        // 
        // deleteInstanceButton
        // 
        resources.ApplyResources(this.deleteInstanceButton, "deleteInstanceButton");
        this.deleteInstanceButton.Name = "deleteInstanceButton";
        this.deleteInstanceButton.UseVisualStyleBackColor = true;
        this.deleteInstanceButton.Click += new System.EventHandler(this.deleteInstanceButton_Click);
        // 
        // renameInstanceButton
        // 
        resources.ApplyResources(this.renameInstanceButton, "renameInstanceButton");
        this.renameInstanceButton.Name = "renameInstanceButton";
        this.renameInstanceButton.UseVisualStyleBackColor = true;
        this.renameInstanceButton.Click += new System.EventHandler(this.renameInstanceButton_Click);
        // 
        // cloneInstanceButton
        // 
        resources.ApplyResources(this.cloneInstanceButton, "cloneInstanceButton");
        this.cloneInstanceButton.Name = "cloneInstanceButton";
        this.cloneInstanceButton.UseVisualStyleBackColor = true;
        this.cloneInstanceButton.Click += new System.EventHandler(this.cloneInstanceButton_Click);
        // 
        // loadInstanceButton
        // 
        resources.ApplyResources(this.loadInstanceButton, "loadInstanceButton");
        this.loadInstanceButton.Name = "loadInstanceButton";
        this.loadInstanceButton.UseVisualStyleBackColor = true;
        this.loadInstanceButton.Click += new System.EventHandler(this.loadInstanceButton_Click);
        // 
        // instanceToThisButton
        // 
        resources.ApplyResources(this.instanceToThisButton, "instanceToThisButton");
        this.instanceToThisButton.Name = "instanceToThisButton";
        this.instanceToThisButton.UseVisualStyleBackColor = true;
        this.instanceToThisButton.Click += new System.EventHandler(this.instanceToThisButton_Click);
        // 
        // rightSplitContainer
        // 
        resources.ApplyResources(this.rightSplitContainer, "rightSplitContainer");
        this.rightSplitContainer.Name = "rightSplitContainer";
        this.rightSplitContainer.Panel1.Controls.Add(this.methodPanel);
        this.rightSplitContainer.Panel1.Controls.Add(this.methodButtonsPanel);
        this.rightSplitContainer.Panel2.Controls.Add(this.eventsPropertyGridPanel);
        // 
        // methodPanel
        // 
        this.methodPanel.Controls.Add(this.argumentsPropertyGrid);
        this.methodPanel.Controls.Add(this.argumentsLabel);
        this.methodPanel.Controls.Add(this.methodComboBox);
        this.methodPanel.Controls.Add(this.methodLabel);
        resources.ApplyResources(this.methodPanel, "methodPanel");
        this.methodPanel.Name = "methodPanel";
        // 
        // argumentsPropertyGrid
        // 
        this.argumentsPropertyGrid.CategoryForeColor = System.Drawing.SystemColors.InactiveCaptionText;
        resources.ApplyResources(this.argumentsPropertyGrid, "argumentsPropertyGrid");
        this.argumentsPropertyGrid.Name = "argumentsPropertyGrid";
        this.argumentsPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
        this.argumentsPropertyGrid.ToolbarVisible = false;
        this.argumentsPropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.argumentsPropertyGrid_PropertyValueChanged);
        this.argumentsPropertyGrid.SelectedGridItemChanged += new System.Windows.Forms.SelectedGridItemChangedEventHandler(this.argumentsPropertyGrid_SelectedGridItemChanged);
        // 
        // argumentsLabel
        // 
        resources.ApplyResources(this.argumentsLabel, "argumentsLabel");
        this.argumentsLabel.Name = "argumentsLabel";
        // 
        // methodComboBox
        // 
        resources.ApplyResources(this.methodComboBox, "methodComboBox");
        this.methodComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
        this.methodComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.methodComboBox.FormattingEnabled = true;
        this.methodComboBox.Name = "methodComboBox";
        this.methodComboBox.Sorted = true;
        this.methodComboBox.SelectedIndexChanged += new System.EventHandler(this.methodComboBox_SelectedIndexChanged);
        // 
        // methodLabel
        // 
        resources.ApplyResources(this.methodLabel, "methodLabel");
        this.methodLabel.Name = "methodLabel";
        // 
        // methodButtonsPanel
        // 
        this.methodButtonsPanel.Controls.Add(this.newInstanceButton);
        this.methodButtonsPanel.Controls.Add(this.saveInstanceButton);
        this.methodButtonsPanel.Controls.Add(this.entryToThisButton);
        this.methodButtonsPanel.Controls.Add(this.editEntryButton);
        this.methodButtonsPanel.Controls.Add(this.nullEntryButton);
        this.methodButtonsPanel.Controls.Add(this.defaultEntryButton);
        this.methodButtonsPanel.Controls.Add(this.invokeButton);
        resources.ApplyResources(this.methodButtonsPanel, "methodButtonsPanel");
        this.methodButtonsPanel.Name = "methodButtonsPanel";
        // 
        // newInstanceButton
        // 
        resources.ApplyResources(this.newInstanceButton, "newInstanceButton");
        this.newInstanceButton.Name = "newInstanceButton";
        this.newInstanceButton.UseVisualStyleBackColor = true;
        this.newInstanceButton.Click += new System.EventHandler(this.newInstanceButton_Click);
        // 
        // saveInstanceButton
        // 
        resources.ApplyResources(this.saveInstanceButton, "saveInstanceButton");
        this.saveInstanceButton.Name = "saveInstanceButton";
        this.saveInstanceButton.UseVisualStyleBackColor = true;
        this.saveInstanceButton.Click += new System.EventHandler(this.saveInstanceButton_Click);
        // 
        // entryToThisButton
        // 
        resources.ApplyResources(this.entryToThisButton, "entryToThisButton");
        this.entryToThisButton.Name = "entryToThisButton";
        this.entryToThisButton.UseVisualStyleBackColor = true;
        this.entryToThisButton.Click += new System.EventHandler(this.entryToThisButton_Click);
        // 
        // editEntryButton
        // 
        resources.ApplyResources(this.editEntryButton, "editEntryButton");
        this.editEntryButton.Name = "editEntryButton";
        this.editEntryButton.UseVisualStyleBackColor = true;
        this.editEntryButton.Click += new System.EventHandler(this.editEntryButton_Click);
        // 
        // nullEntryButton
        // 
        resources.ApplyResources(this.nullEntryButton, "nullEntryButton");
        this.nullEntryButton.Name = "nullEntryButton";
        this.nullEntryButton.UseVisualStyleBackColor = true;
        this.nullEntryButton.Click += new System.EventHandler(this.nullEntryButton_Click);
        // 
        // defaultEntryButton
        // 
        resources.ApplyResources(this.defaultEntryButton, "defaultEntryButton");
        this.defaultEntryButton.Name = "defaultEntryButton";
        this.defaultEntryButton.UseVisualStyleBackColor = true;
        this.defaultEntryButton.Click += new System.EventHandler(this.defaultEntryButton_Click);
        // 
        // invokeButton
        // 
        resources.ApplyResources(this.invokeButton, "invokeButton");
        this.invokeButton.Name = "invokeButton";
        this.invokeButton.UseVisualStyleBackColor = true;
        this.invokeButton.Click += new System.EventHandler(this.invokeButton_Click);
        // 
        // eventsPropertyGridPanel
        // 
        resources.ApplyResources(this.eventsPropertyGridPanel, "eventsPropertyGridPanel");
        this.eventsPropertyGridPanel.Name = "eventsPropertyGridPanel";
        // 
        // contextMenuStrip1
        // 
        this.contextMenuStrip1.Name = "contextMenuStrip1";
        this.contextMenuStrip1.ShowImageMargin = false;
        resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
        // 
        // image18x10List
        // 
        this.image18x10List.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("image18x10List.ImageStream")));
        this.image18x10List.TransparentColor = System.Drawing.Color.Magenta;
        this.image18x10List.Images.SetKeyName(0, "ManageEvents18x10");
        // 
        // smallImageList
        // 
        this.smallImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
        resources.ApplyResources(this.smallImageList, "smallImageList");
        this.smallImageList.TransparentColor = System.Drawing.Color.Magenta;
        // 
        // ObjectTestbedForm
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.mainSplitContainer);
        this.Name = "ObjectTestbedForm";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ObjectTestbedForm_FormClosing);
        this.Load += new System.EventHandler(this.ObjectTestbedForm_Load);
        this.VisibleChanged += new System.EventHandler(this.ObjectTestbedForm_VisibleChanged);
        this.mainSplitContainer.Panel1.ResumeLayout(false);
        this.mainSplitContainer.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.mainSplitContainer)).EndInit();
        this.mainSplitContainer.ResumeLayout(false);
        this.leftSplitContainer.Panel1.ResumeLayout(false);
        this.leftSplitContainer.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.leftSplitContainer)).EndInit();
        this.leftSplitContainer.ResumeLayout(false);
        this.typesPanel.ResumeLayout(false);
        this.typesPanel.PerformLayout();
        this.typesTabControl.ResumeLayout(false);
        this.allTypesTabPage.ResumeLayout(false);
        this.favoriteTypesTabPage.ResumeLayout(false);
        this.typeButtonsPanel.ResumeLayout(false);
        this.instancesPanel.ResumeLayout(false);
        this.instancesPanel.PerformLayout();
        this.instanceButtonsPanel.ResumeLayout(false);
        this.rightSplitContainer.Panel1.ResumeLayout(false);
        this.rightSplitContainer.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.rightSplitContainer)).EndInit();
        this.rightSplitContainer.ResumeLayout(false);
        this.methodPanel.ResumeLayout(false);
        this.methodPanel.PerformLayout();
        this.methodButtonsPanel.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    #endregion
}

}
