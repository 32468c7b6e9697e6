using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Common;

// ReSharper disable InconsistentNaming

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// A class encapsulating multiple options of the Browse Nodes control.
    /// </summary>
    [ComVisible(false)]
    [DisplayName("Browse Nodes Control Options")]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class BrowseNodesControlOptions
    {
        /// <summary>
        /// Default line height.
        /// </summary>
        public static readonly int DefaultLineHeight =
            TextRenderer.MeasureText("X", Control.DefaultFont).Height;

        #region Constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public BrowseNodesControlOptions()
        {
            // Set default to properties according to their default attributes.
            this.ResetPropertiesUsingDefaultAttributes(false);
            // HintVisualStyle carries no DefaultValue attribute, because a VisualStyleElement is
            // an object and cannot be an attribute constant. It is therefore assigned here, after
            // the attribute-driven reset, so that the reset does not leave it unset or overwrite
            // it.
            HintVisualStyle = VisualStyleElement.Header.Item.Hot;

            // SearchBoxOptions also has no DefaultValue attribute. Each options object gets its
            // own new instance here, so two BrowseNodesControlOptions never share one
            // SearchBoxOptions through the constructor. The property is still marked CanBeNull, so
            // a caller may later assign null.
            SearchBoxOptions = new SearchBoxOptions();
        }

        #endregion

        // --------------------------
        // Form
        // --------------------------

        /// <summary>
        /// Gets or sets the value controlling whether OK button is enabled or disabled if no node is selected.
        /// </summary>
        [Category("Form")]
        [DefaultValue(true)]
        [DisplayName("Enabled OK Button When No Selected")]
        public bool EnabledOkButtonWhenNoSelected { get; set; }
        /// <summary>
        /// Gets or sets the value controlling whether Click must be executed on OK button, after Double-click in single select.
        /// </summary>
        [Category("Form")]
        [DefaultValue(true)]
        [DisplayName("Click On OK Button After Double-click In Single Select")]
        public bool ClickOnOkButtonAfterDoubleClickInSingleSelect { get; set; }
        /// <summary>
        /// Gets or sets the value controlling visibility of the status bar of the Browse Nodes sub-form.
        /// </summary>
        [Category("Form")]
        [DefaultValue(true)]
        [DisplayName("Show Status Bar")]
        public bool ShowStatusBar { get; set; }
        /// <summary>
        /// Gets or sets the value controlling whether link click is enabled.
        /// </summary>
        [Category("Form")]
        [DefaultValue(true)]
        [DisplayName("Link Click Enabled")]
        public bool LinkClickEnabled { get; set; }
        /// <summary>
        /// Gets or sets the value controlling whether URLs are detected in rich text box.
        /// </summary>
        [Category("Form")]
        [DefaultValue(true)]
        [DisplayName("Detect URLs In Rich Text Box")]
        public bool DetectUrlsInRichTextBox { get; set; }
        /// <summary>
        /// Gets or sets the value controlling visibility of Add New Branches control.
        /// </summary>
        [Category("Form")]
        [DefaultValue(false)]
        [DisplayName("Show Add New Branches")]
        public bool ShowAddNewBranches { get; set; }
        /// <summary>
        /// Gets or sets the value controlling visibility of Add New Leaves control.
        /// </summary>
        [Category("Form")]
        [DefaultValue(false)]
        [DisplayName("Show Add New Leaves")]
        public bool ShowAddNewLeaves { get; set; }

        /// <summary>
        /// Gets or sets the value controlling visibility of parts in the Browse Nodes control.
        /// </summary>
        [Category("Form")]
        [DefaultValue(false)]
        [DisplayName("Show All Parts")]
        public bool ShowAllParts
        {
            // This reads true only when all eleven listed visibility flags are true. If any one of
            // them is false, it reads false, even when most parts are shown. For example, with
            // everything on except ShowLeavesFilter, the result is false. Its DefaultValue of
            // false matches every listed flag's own default of false, so the attribute reset gives
            // the same state whatever order it visits these properties in.
            get => this.ShowTreeWithBranches && this.ShowTreeWithLeaves && this.ShowListWithBranches &&
                this.ShowListWithLeaves && this.ShowSelectedNodesList && this.ShowNodeInformationBox &&
                this.ShowNodeInformationLabel && this.ShowBranchesFilter && this.ShowLeavesFilter &&
                this.ShowAddNewBranches && this.ShowAddNewLeaves;
            // Setting this fans the value out to each part flag in turn, overwriting any
            // individual choices made earlier. Setting false and then turning on single parts is
            // the way to show a subset. Setting true and then reading gives true.
            set
            {
                // Each assignment below is independent. The order does not matter, because none of
                // these setters reads another property.
                this.ShowTreeWithBranches = value;
                this.ShowTreeWithLeaves = value;
                this.ShowListWithBranches = value;
                this.ShowListWithLeaves = value;
                this.ShowSelectedNodesList = value;
                this.ShowNodeInformationBox = value;
                this.ShowNodeInformationLabel = value;
                // ShowNodeIdentificationBox is written by this setter but is not among the flags
                // the getter reads. Its value therefore has no effect on what ShowAllParts
                // reports.
                this.ShowNodeIdentificationBox = value;
                this.ShowBranchesFilter = value;
                this.ShowLeavesFilter = value;
                this.ShowAddNewBranches = value;
                this.ShowAddNewLeaves = value;
            }
        }

        /// <summary>
        /// Gets or sets the value controlling visibility of "everything" in the Browse Nodes control.
        /// </summary>
        [Category("Form")]
        [DefaultValue(false)]
        [DisplayName("Show All")]
        public bool ShowAll
        {
            // This is true only when every part is shown and both list views allow all five view
            // modes. It builds on the three composite getters, so changing what they check changes
            // this as well.
            get => this.ShowAllParts && this.ListAllowAllViews && this.SelectedListAllowAllViews;
            // This cascades through ShowAllParts and the two AllowAllViews setters. One assignment
            // here rewrites more than twenty underlying flags.
            set
            {
                // This runs first only by convention. The three setters touch disjoint sets of
                // properties, so any order yields the same state.
                this.ShowAllParts = value;
                this.ListAllowAllViews = value;
                this.SelectedListAllowAllViews = value;
            }
        }

        /// <summary>
        /// Gets or sets the value controlling visibility of status information
        /// on the status bar of the Browse Nodes sub-form.
        /// </summary>
        [Category("Form")]
        [DefaultValue(false)]
        [DisplayName("Show Status Information")]
        public bool ShowStatusInformation { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether sizing grip is shown in the status part of the Browse Nodes form.
        /// </summary>
        /// <value>
        /// Null value means that sizing grip is determined by form autosizing.
        /// </value>
        [Category("Form")]
        [DefaultValue(null)]
        [DisplayName("Show Status Sizing Grip")]
        public bool? ShowStatusSizingGrip { get; set; }

        /// <summary>
        /// Gets or sets the value controlling visibility of the stop operation button in the Browse Nodes control.
        /// </summary>
        [Category("Form")]
        [DefaultValue(true)]
        [DisplayName("Show Stop Operation Button")]
        public bool ShowStopOperationButton { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the display of numbers of branches and leaves in status bar in multi-select mode.
        /// </summary>
        [Category("Form")]
        [DefaultValue(true)]
        [DisplayName("Show Number Of Branches And Leaves In Status Bar In Multi-select")]
        public bool ShowNumberOfBranchesAndLeavesInStatusBarInMultiSelect { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether light images are displayed in the right-hand side controls.
        /// </summary>
        [Category("Form")]
        [DefaultValue(true)]
        [DisplayName("Show Status Lights")]
        public bool ShowStatusLights { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether right-hand side status controls are placed in toolbar.
        /// </summary>
        [Category("Form")]
        [DefaultValue(false)]
        [Description("Indicates whether right-hand side status controls are placed in toolbar.")]
        [DisplayName("Place Right Status Controls In Tool Bar")]
        public bool PlaceRightStatusControlsInToolBar { get; set; }

        /// <summary>
        /// Gets or sets the number of milliseconds to delay for displaying status text.
        /// </summary>
        [Category("Form")]
        [DefaultValue(500)]
        [DisplayName("Delay For Displaying Status Text")]
        public int DelayForDisplayingStatusText { get; set; }

        /// <summary>
        /// Gets or sets the number of milliseconds to delay for displaying working text.
        /// </summary>
        [Category("Form")]
        [DefaultValue(500)]
        [DisplayName("Delay For Displaying Working Text")]
        public int DelayForDisplayingWorkingText { get; set; }

        /// <summary>
        /// Gets or sets the number of milliseconds to delay for displaying working text after setting current path.
        /// </summary>
        [Category("Form")]
        [DefaultValue(100)]
        [DisplayName("Delay For Displaying Working Text After Set Current Path")]
        public int DelayForDisplayingWorkingTextAfterSetCurrentPath { get; set; }

        /// <summary>
        /// Gets or sets the back color of the splitter.
        /// </summary>
        /// <remarks>
        /// Values Color.Transparent and Color.Empty result in assigning Control color.
        /// </remarks>
        [Category("Form")]
        [DefaultValue(typeof(Color), nameof(Control))]
        [DisplayName("Splitter Back Color")]
        public Color SplitterBackColor { get; set; }

        // --------------------------
        // ToolBar
        // --------------------------

        /// <summary>
        /// Gets or sets the value controlling the visibility of the tool bar.
        /// </summary>
        [Category("ToolBar")]
        [DefaultValue(true)]
        [DisplayName("Show Tool Bar")]
        public bool ShowToolBar { get; set; }

        /// <summary>
        /// Gets or sets the vertical height of the tool bar (controlling its width).
        /// </summary>
        [Category("ToolBar")]
        [DefaultValue(-1)]
        [DisplayName("Tool Bar Vertical Height")]
        public int ToolBarVerticalHeight { get; set; }

        /// <summary>
        /// Gets or sets the horizontal width of the tool bar (controlling its height).
        /// </summary>
        [Category("ToolBar")]
        [DefaultValue(-1)]
        [DisplayName("Tool Bar Horizontal Width")]
        public int ToolBarHorizontalWidth { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the Up button in the tool bar of the Browse Nodes control.
        /// </summary>
        [Category("ToolBar")]
        [DefaultValue(true)]
        [DisplayName("Show Up Button")]
        public bool ShowUpButton { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the Refresh button in the tool bar of the Browse Nodes control.
        /// </summary>
        [Category("ToolBar")]
        [DefaultValue(true)]
        [DisplayName("Show Refresh Button")]
        public bool ShowRefreshButton { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the Backward button in the tool bar of the Browse Nodes control.
        /// </summary>
        [Category("ToolBar")]
        [DefaultValue(true)]
        [DisplayName("Show Backward Button")]
        public bool ShowBackwardButton { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the Expand All button in the tool bar
        /// of the Browse Nodes control.
        /// </summary>
        [Category("ToolBar")]
        [DefaultValue(true)]
        [DisplayName("Show Expand All Button")]
        public bool ShowExpandAllButton { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the Show This Level button in the tool bar
        /// of the Browse Nodes control.
        /// </summary>
        [Category("ToolBar")]
        [DefaultValue(true)]
        [DisplayName("Show Show This Level Button")]
        public bool ShowShowThisLevelButton { get; set; }

        /// <summary>
        /// Gets or sets the value indicating whether NodeBrowseNameInPathTextFormat is used to format item displayed
        /// on Backward button or on Search Box else only display name is displayed.
        /// </summary>
        [Category("ToolBar")]
        [DefaultValue(false)]
        [Description("Indicating whether NodeBrowseNameInPathTextFormat is used to format item displayed on Backward button or on Search Box else only display name is displayed.")]
        [DisplayName("Use Node Browse Name In Path Text Format")]
        public bool UseNodeBrowseNameInPathTextFormat { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the maximum saved item count on the Backward button.
        /// </summary>
        [Category("ToolBar")]
        [DefaultValue(1000)]
        [DisplayName("Max Saved Item Count On Backward Button")]
        public int MaxSavedItemCountOnBackwardButton { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether a drop-down button is shown on the Backward button.
        /// </summary>
        [Category("ToolBar")]
        [DefaultValue(true)]
        [DisplayName("Show Drop-down Button On Backward Button")]
        public bool ShowDropDownButtonOnBackwardButton { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the maximum displayed item count on the Backward button.
        /// </summary>
        [Category("ToolBar")]
        [DefaultValue(20)]
        [DisplayName("Max Displayed Item Count On Backward Button")]
        public int MaxDisplayedItemCountOnBackwardButton { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the Forward button in the tool bar of the Browse Nodes control.
        /// </summary>
        [Category("ToolBar")]
        [DefaultValue(true)]
        [DisplayName("Show Forward Button")]
        public bool ShowForwardButton { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the Delete button in the tool bar of the Browse Nodes control.
        /// </summary>
        [Category("ToolBar")]
        [DefaultValue(false)]
        [DisplayName("Show Delete Button")]
        public bool ShowDeleteButton { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the old Add New controls in the tool bar of the Browse Nodes control.
        /// </summary>
        [Category("ToolBar")]
        [DefaultValue(false)]
        [DisplayName("Show Old Add New Controls")]
        public bool ShowOldAddNewControls { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the Tools button
        /// in the tool bar of the Browse Nodes control.
        /// </summary>
        [Category("ToolBar")]
        [DefaultValue(false)]
        [DisplayName("Show Tools Button")]
        public bool ShowToolsButton { get; set; }

        /// <summary>
        /// Gets or sets the location of the tool bar.
        /// </summary>
        [Category("ToolBar")]
        [DefaultValue(BrowseNodesToolBarLocation.TopOnForm)]
        [DisplayName("Tool Bar Location")]
        public BrowseNodesToolBarLocation ToolBarLocation { get; set; }

        /// <summary>
        /// Gets or sets the add new node button measure text for width. Null value means variable width by text.
        /// </summary>
        /// <value>
        /// The add new node button measure text for width.
        /// </value>
        [Category("ToolBar")]
        [DefaultValue("Index Range List (OPC-UA)")]
        [Description("Add new node button measure text for width. Null value means variable width by text.")]
        [DisplayName("Add New Node Button Measure Text For Width")]
        [CanBeNull]
        public string AddNewNodeButtonMeasureTextForWidth { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the search box.
        /// </summary>
        [Category("ToolBar")]
        [DefaultValue(true)]
        [DisplayName("Show Search Box")]
        public bool ShowSearchBox { get; set; }

        /// <summary>
        /// Gets search box options.
        /// </summary>
        /// <value>
        /// Search box options.
        /// </value>
        [CanBeNull]
        [Category("ToolBar")]
        [DisplayName("Search Box Options")]
        public SearchBoxOptions SearchBoxOptions { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the width of the search box.
        /// </summary>
        [Category("ToolBar")]
        [DefaultValue(150)]
        [DisplayName("Search Box Width")]
        public int SearchBoxWidth { get; set; }

        /// <summary>
        /// Gets or sets the color highlighting the newly found nodes in the tree.
        /// </summary>
        /// <value>
        /// The color of the matching node highlight.
        /// </value>
        [Category("ToolBar")]
        [DefaultValue(typeof(Color), "Orange")]
        [DisplayName("Matching Node Highlight Color")]
        public Color MatchingNodeHighlightColor { get; set; }

        // --------------------------
        // Form Information Panel
        // --------------------------

        /// <summary>
        /// Gets or sets the value controlling the height of the form information box.
        /// </summary>
        [Category("Form Information Panel")]
        [DefaultValue(-1)]
        [DisplayName("Form Information Box Height")]
        public int FormInformationBoxHeight { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the label above form information box.
        /// </summary>
        [Category("Form Information Panel")]
        [DefaultValue(false)]
        [DisplayName("Show Form Information Label")]
        public bool ShowFormInformationLabel { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the form information box.
        /// </summary>
        [Category("Form Information Panel")]
        [DefaultValue(false)]
        [DisplayName("Show Form Information Box")]
        public bool ShowFormInformationBox { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether variable height of form information box is allowed.
        /// </summary>
        [Category("Form Information Panel")]
        [DefaultValue(false)]
        [DisplayName("Form Information Variable Height Allowed")]
        public bool FormInformationVariableHeightAllowed { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the source of tool tips for form information box.
        /// </summary>
        [Category("Form Information Panel")]
        [DefaultValue(ToolTipOption.EnhancedToolTipWithEnhancedToolTip)]
        [DisplayName("Form Information Tool Tips")]
        public ToolTipOption FormInformationToolTips { get; set; }

        // --------------------------
        // Filters
        // --------------------------

        /// <summary>
        /// Value controlling whether the buttons in the branches filter are always enabled.
        /// </summary>
        [Category("Filters")]
        [DefaultValue(true)]
        [DisplayName("Branches Filter Buttons Always Enabled")]
        public bool BranchesFilterButtonsAlwaysEnabled { get; set; }

        /// <summary>
        /// Gets or sets the height for content of Branches Filter part.
        /// </summary>
        [Category("Filters")]
        [DefaultValue(-1)]
        [DisplayName("Branches Filter Grid Height")]
        public int BranchesFilterGridHeight { get; set; }

        /// <summary>
        /// Gets or sets the minimum height of content within Branches Filter part.
        /// </summary>
        [Category("Filters")]
        [DefaultValue(150)]
        [DisplayName("Branches Filter Grid Minimum Height")]
        public int BranchesFilterGridMinimumHeight { get; set; }

        /// <summary>
        /// Gets or sets the height for description of Branches Filter part.
        /// </summary>
        [Category("Filters")]
        [DefaultValue(0)]
        [DisplayName("Branches Filter Description Height")]
        public int BranchesFilterDescriptionHeight { get; set; }

        /// <summary>
        /// Gets or sets the value indicating whether variable height of Branches Filter part is allowed.
        /// </summary>
        [Category("Filters")]
        [DefaultValue(false)]
        [DisplayName("Branches Filter Variable Height Allowed")]
        public bool BranchesFilterVariableHeightAllowed { get; set; }

        /// <summary>
        /// Value controlling whether the buttons in the leaves filter are always enabled.
        /// </summary>
        [Category("Filters")]
        [DefaultValue(true)]
        [DisplayName("Leaves Filter Buttons Always Enabled")]
        public bool LeavesFilterButtonsAlwaysEnabled { get; set; }

        /// <summary>
        /// Gets or sets the height for content of Leaves Filter part.
        /// </summary>
        [Category("Filters")]
        [DefaultValue(-1)]
        [DisplayName("Leaves Filter Grid Height")]
        public int LeavesFilterGridHeight { get; set; }

        /// <summary>
        /// Gets or sets the minimum height of content within Leaves Filter part.
        /// </summary>
        [Category("Filters")]
        [DefaultValue(150)]
        [DisplayName("Leaves Filter Grid Minimum Height")]
        public int LeavesFilterGridMinimumHeight { get; set; }

        /// <summary>
        /// Gets or sets the height for description of Leaves Filter part.
        /// </summary>
        [Category("Filters")]
        [DefaultValue(0)]
        [DisplayName("Leaves Filter Description Height")]
        public int LeavesFilterDescriptionHeight { get; set; }

        /// <summary>
        /// Gets or sets the value indicating whether variable height of Leaves Filter part is allowed.
        /// </summary>
        [Category("Filters")]
        [DefaultValue(false)]
        [DisplayName("Leaves Filter Variable Height Allowed")]
        public bool LeavesFilterVariableHeightAllowed { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the description of Leaves Filter part.
        /// </summary>
        [Category("Filters")]
        [DefaultValue(false)]
        [DisplayName("Show Leaves Filter Description")]
        public bool ShowLeavesFilterDescription { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the description of Branches Filter part.
        /// </summary>
        [Category("Filters")]
        [DefaultValue(false)]
        [DisplayName("Show Branches Filter Description")]
        public bool ShowBranchesFilterDescription { get; set; }

        /// <summary>
        /// Gets or sets the sorting of properties in Branches Filter part.
        /// </summary>
        [Category("Filters")]
        [DefaultValue(PropertySort.Alphabetical)]
        [DisplayName("Branches Filter Property Sort")]
        public PropertySort BranchesFilterPropertySort { get; set; }

        /// <summary>
        /// Gets or sets the sorting of properties in Leaves Filter part.
        /// </summary>
        [Category("Filters")]
        [DefaultValue(PropertySort.Alphabetical)]
        [DisplayName("Leaves Filter Property Sort")]
        public PropertySort LeavesFilterPropertySort { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the location of Branches Filter part.
        /// </summary>
        [Category("Filters")]
        [DefaultValue(BrowseNodesFilterLocation.Bottom)]
        [DisplayName("Branches Filter Location")]
        public BrowseNodesFilterLocation BranchesFilterLocation { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the location of Leaves Filter part.
        /// </summary>
        [Category("Filters")]
        [DefaultValue(BrowseNodesFilterLocation.Bottom)]
        [DisplayName("Leaves Filter Location")]
        public BrowseNodesFilterLocation LeavesFilterLocation { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the branches filter in the Browse Nodes control.
        /// </summary>
        [Category("Filters")]
        [DefaultValue(false)]
        [DisplayName("Show Branches Filter")]
        public bool ShowBranchesFilter { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the branches filter's tool bar in the Browse Nodes control.
        /// </summary>
        [Category("Filters")]
        [DefaultValue(false)]
        [DisplayName("Show Branches Filter Tool Bar")]
        public bool ShowBranchesFilterToolBar { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the leaves filter in the Browse Nodes control.
        /// </summary>
        [Category("Filters")]
        [DefaultValue(false)]
        [DisplayName("Show Leaves Filter")]
        public bool ShowLeavesFilter { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the leaves filter's tool bar in the Browse Nodes control.
        /// </summary>
        [Category("Filters")]
        [DefaultValue(false)]
        [DisplayName("Show Leaves Filter Tool Bar")]
        public bool ShowLeavesFilterToolBar { get; set; }

        // --------------------------
        // Nodes Tree
        // --------------------------

        /// <summary>
        /// Gets or sets the color of error messages in tool tips for the nodes tree.
        /// </summary>
        [Category("Nodes Tree")]
        [DefaultValue(typeof(Color), nameof(Color.Red))]
        [DisplayName("Error Message Color In Tool Tip In Nodes Tree")]
        public Color ErrorMessageColorInToolTipInNodesTree { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether first level is expanded after show form.
        /// </summary>
        /// <value>
        /// True if first level is expanded after show form, false if not.
        /// </value>
        [Category("Nodes Tree")]
        [DefaultValue(true)]
        [DisplayName("Expand First Level After Show Form")]
        public bool ExpandFirstLevelAfterShowForm { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether node on minimum level in the current path is expanded after show form.
        /// </summary>
        /// <value>
        /// True if node on minimum level in the current path is expanded after show form, false if not.
        /// </value>
        [Category("Nodes Tree")]
        [DefaultValue(true)]
        [DisplayName("Expand Node On Minimum Level In Current Path")]
        public bool ExpandNodeOnMinimumLevelInCurrentPath { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether last level in current path is expanded after show form.
        /// </summary>
        /// <value>
        /// True if last level is expanded after show form, false if not.
        /// </value>
        [Category("Nodes Tree")]
        [DefaultValue(false)]
        [DisplayName("Expand Last Level In Current Path After Show Form")]
        public bool ExpandLastLevelInCurrentPathAfterShowForm { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether all branches are expanded after show form.
        /// </summary>
        /// <value>
        /// True if all branches are expanded after show form, false if not.
        /// </value>
        [Category("Nodes Tree")]
        [DefaultValue(false)]
        [DisplayName("Expand All Branches After Show Form")]
        public bool ExpandAllBranchesAfterShowForm { get; set; }

        /// <summary>
        /// Gets or sets the max error message count in tool tip for the nodes tree.
        /// </summary>
        [Category("Nodes Tree")]
        [DefaultValue(1)]
        [DisplayName("Max Error Message Count In Tool Tip In Nodes Tree")]
        public int MaxErrorMessageCountInToolTipInNodesTree { get; set; }

        /// <summary>
        /// Gets or sets the source of tool tips for nodes tree.
        /// </summary>
        [Category("Nodes Tree")]
        [DefaultValue(ToolTipOption.EnhancedToolTipWithEnhancedToolTip)]
        [DisplayName("Tree Node Tool Tips")]
        public ToolTipOption TreeNodeToolTips { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the display of nodes images in the nodes tree.
        /// </summary>
        [Category("Nodes Tree")]
        [DefaultValue(true)]
        [DisplayName("Show Images In Nodes Tree")]
        public bool ShowImagesInNodesTree { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether number of children of nodes in nodes tree is displayed.
        /// </summary>
        /// <value>
        /// True if number of children of nodes in nodes tree is displayed, false if not.
        /// </value>
        [Category("Nodes Tree")]
        [DefaultValue(true)]
        [DisplayName("Show Number Of Children In Nodes Tree")]
        public bool ShowNumberOfChildrenInNodesTree { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the nodes tree with branches in the Browse Nodes control.
        /// </summary>
        [Category("Nodes Tree")]
        [DefaultValue(false)]
        [DisplayName("Show Tree With Branches")]
        public bool ShowTreeWithBranches { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the nodes tree with leaves in the Browse Nodes control.
        /// </summary>
        [Category("Nodes Tree")]
        [DefaultValue(false)]
        [DisplayName("Show Tree With Leaves")]
        public bool ShowTreeWithLeaves { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the commands in the tree
        /// for the Browse Nodes control.
        /// </summary>
        [Category("Nodes Tree")]
        [DefaultValue(true)]
        [DisplayName("Show Commands In Tree")]
        public bool ShowCommandsInTree { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the strict hierarchy indication lines
        /// next to the root node.
        /// </summary>
        [Category("Nodes Tree")]
        [DefaultValue(true)]
        [DisplayName("Show Tree Root Lines")]
        public bool ShowTreeRootLines { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the expand/show this level buttons in the tree.
        /// </summary>
        [Category("Nodes Tree")]
        [DefaultValue(false)]
        [DisplayName("Show Tree Expand And Show This Level Buttons")]
        public bool ShowTreeExpandAndShowThisLevelButtons { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the expand/show this level context menu items in the tree.
        /// </summary>
        [Category("Nodes Tree")]
        [DefaultValue(true)]
        [DisplayName("Show Tree Expand And Show This Level Context Menu Items")]
        public bool ShowTreeExpandAndShowThisLevelContextMenuItems { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the label above the tree box.
        /// </summary>
        [Category("Nodes Tree")]
        [DefaultValue(true)]
        [DisplayName("Show Tree Label")]
        public bool ShowTreeLabel { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the minimum height of the tree box.
        /// </summary>
        [Category("Nodes Tree")]
        [DefaultValue(150)]
        [DisplayName("Tree Box Minimum Height")]
        public int TreeBoxMinimumHeight { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the minimum width of the tree box.
        /// </summary>
        [Category("Nodes Tree")]
        [DefaultValue(150)]
        [DisplayName("Tree Box Minimum Width")]
        public int TreeBoxMinimumWidth { get; set; }

        /// <summary>
        /// Gets or sets the value controlling font style of added working node in Nodes Tree.
        /// </summary>
        [Category("Nodes Tree")]
        [DefaultValue(FontStyle.Regular)]
        [DisplayName("Tree Working Node Add Font Style")]
        public FontStyle TreeWorkingNodeAddFontStyle { get; set; }

        /// <summary>
        /// Gets or sets the value controlling background color of added working node in Nodes Tree.
        /// </summary>
        [Category("Nodes Tree")]
        [DefaultValue(typeof(Color), "")]
        [DisplayName("Tree Working Node Back Color")]
        public Color TreeWorkingNodeBackColor { get; set; }

        /// <summary>
        /// Gets or sets the value controlling foreground color of added working node in Nodes Tree.
        /// </summary>
        [Category("Nodes Tree")]
        [DefaultValue(typeof(Color), nameof(Color.Gray))]
        [DisplayName("Tree Working Node Fore Color")]
        public Color TreeWorkingNodeForeColor { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the width of the tree box (when left to zero, it is computed automatically).
        /// </summary>
        [Category("Nodes Tree")]
        [DefaultValue(int.MinValue)]
        [DisplayName("Tree Box Width")]
        public int TreeBoxWidth { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether presence of child branches in nodes in the tree
        /// is determined eagerly.
        /// </summary>
        [Category("Nodes Tree")]
        [DefaultValue(false)]
        [DisplayName("Eagerly Determine Presence Of Child Branches")]
        public bool EagerlyDeterminePresenceOfChildBranches { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether presence of child leaves in nodes in the tree
        /// is determined eagerly.
        /// </summary>
        [Category("Nodes Tree")]
        [DefaultValue(false)]
        [DisplayName("Eagerly Determine Presence Of Child Leaves")]
        public bool EagerlyDeterminePresenceOfChildLeaves { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether only tree pane is turned on/off.
        /// </summary>
        /// <value>
        /// True if tree pane is turned on/off, false if not.
        /// Null means that turn on/off tree pane is disabled.
        /// True or false values mean initial state.
        /// </value>
        [Category("Nodes Tree")]
        [DefaultValue(null)]
        [DisplayName("Turn Tree Pane On Off")]
        public bool? TurnTreePaneOnOff { get; set; }

        // --------------------------
        // Nodes List
        // --------------------------

        /// <summary>
        /// Gets or sets the value indicating whether branch leaf node is treated as leaf node in nodes list.
        /// </summary>
        [Category("Nodes List")]
        [DefaultValue(false)]
        [DisplayName("Branch Leaf Node As Leaf In Nodes List")]
        public bool BranchLeafNodeAsLeafInNodesList { get; set; }

        /// <summary>
        /// Gets or sets the color of error messages in tool tips for the nodes list.
        /// </summary>
        [Category("Nodes List")]
        [DefaultValue(typeof(Color), nameof(Color.Red))]
        [DisplayName("Error Message Color In Tool Tip In Nodes List")]
        public Color ErrorMessageColorInToolTipInNodesList { get; set; }

        /// <summary>
        /// Gets or sets the max error message count in tool tip for nodes list.
        /// </summary>
        [Category("Nodes List")]
        [DefaultValue(1)]
        [DisplayName("Max Error Message Count In Tool Tip In Nodes List")]
        public int MaxErrorMessageCountInToolTipInNodesList { get; set; }

        /// <summary>
        /// Gets or sets the source of tool tips for nodes list.
        /// </summary>
        [Category("Nodes List")]
        [DefaultValue(ToolTipOption.EnhancedToolTipWithEnhancedToolTip)]
        [DisplayName("List Node Tool Tips")]
        public ToolTipOption ListNodeToolTips { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the display of nodes images in the nodes list.
        /// </summary>
        [Category("Nodes List")]
        [DefaultValue(true)]
        [DisplayName("Show Images In Nodes List")]
        public bool ShowImagesInNodesList { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the nodes list with branches in the Browse Nodes control.
        /// </summary>
        [Category("Nodes List")]
        [DefaultValue(false)]
        [DisplayName("Show List With Branches")]
        public bool ShowListWithBranches { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the nodes list with leaves in the Browse Nodes control.
        /// </summary>
        [Category("Nodes List")]
        [DefaultValue(false)]
        [DisplayName("Show List With Leaves")]
        public bool ShowListWithLeaves { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the commands in the list
        /// for the Browse Nodes control.
        /// </summary>
        [Category("Nodes List")]
        [DefaultValue(false)]
        [DisplayName("Show List With Commands")]
        public bool ShowListWithCommands { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the label above the list box.
        /// </summary>
        [Category("Nodes List")]
        [DefaultValue(true)]
        [DisplayName("Show List Label")]
        public bool ShowListLabel { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether Details view is implicitly enabled
        /// for the list view box.
        /// </summary>
        [Category("Nodes List")]
        [DefaultValue(false)]
        [DisplayName("List Allow View Details")]
        public bool ListAllowViewDetails { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether Large Icon view is implicitly enabled
        /// for the list view box.
        /// </summary>
        [Category("Nodes List")]
        [DefaultValue(false)]
        [DisplayName("List Allow View Large Icon")]
        public bool ListAllowViewLargeIcon { get; set; }
        /// <summary>
        /// Gets or sets the value controlling whether List view is implicitly enabled
        /// for the list view box.
        /// </summary>
        [Category("Nodes List")]
        [DefaultValue(false)]
        [DisplayName("List Allow View List")]
        public bool ListAllowViewList { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether Small Icon view is implicitly enabled
        /// for the list view box.
        /// </summary>
        [Category("Nodes List")]
        [DefaultValue(false)]
        [DisplayName("List Allow View Small Icon")]
        public bool ListAllowViewSmallIcon { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether Tile view is implicitly enabled
        /// for the list view box.
        /// </summary>
        [Category("Nodes List")]
        [DefaultValue(false)]
        [DisplayName("List Allow View Tile")]
        public bool ListAllowViewTile { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether all view are implicitly enabled
        /// for the list view box.
        /// </summary>
        [Category("Nodes List")]
        [DefaultValue(false)]
        [DisplayName("List Allow All Views")]
        public bool ListAllowAllViews
        {
            // This is true only if all five view modes are allowed for the nodes list. Allowing
            // four of them still reads false. Its default of false matches the five members'
            // defaults.
            get => this.ListAllowViewDetails && this.ListAllowViewLargeIcon && this.ListAllowViewList &&
                this.ListAllowViewSmallIcon && this.ListAllowViewTile;
            // This writes the same value to all five view flags, replacing any per-view settings
            // made before.
            set
            {
                // These five assignments are mutually independent, so their order has no effect.
                this.ListAllowViewDetails = value;
                this.ListAllowViewLargeIcon = value;
                this.ListAllowViewList = value;
                this.ListAllowViewSmallIcon = value;
                this.ListAllowViewTile = value;
            }
        }

        /// <summary>
        /// Gets or sets the value controlling the minimum height of the list box.
        /// </summary>
        [Category("Nodes List")]
        [DefaultValue(150)]
        [DisplayName("List Box Minimum Height")]
        public int ListBoxMinimumHeight { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the minimum width of the list box.
        /// </summary>
        [Category("Nodes List")]
        [DefaultValue(150)]
        [DisplayName("List Box Minimum Width")]
        public int ListBoxMinimumWidth { get; set; }

        /// <summary>
        /// Gets or sets the value controlling font style of added working node in Nodes List.
        /// </summary>
        [Category("Nodes List")]
        [DefaultValue(FontStyle.Italic)]
        [DisplayName("List Working Node Add Font Style")]
        public FontStyle ListWorkingNodeAddFontStyle { get; set; }

        /// <summary>
        /// Gets or sets the value controlling background color of added working node in Nodes List.
        /// </summary>
        [Category("Nodes List")]
        [DefaultValue(typeof(Color), "")]
        [DisplayName("List Working Node Back Color")]
        public Color ListWorkingNodeBackColor { get; set; }

        /// <summary>
        /// Gets or sets the value controlling foreground color of added working node in Nodes List.
        /// </summary>
        [Category("Nodes List")]
        [DefaultValue(typeof(Color), nameof(Color.Gray))]
        [DisplayName("List Working Node Fore Color")]
        public Color ListWorkingNodeForeColor { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the width of the nodes list (when left to zero, it is computed automatically).
        /// </summary>
        [Category("Nodes List")]
        [DefaultValue(int.MinValue)]
        [DisplayName("List Box Width")]
        public int ListBoxWidth { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the style of the look at nodes list header.
        /// </summary>
        [Category("Nodes List")]
        [DefaultValue(ColumnHeaderStyle.Clickable)]
        [DisplayName("List Header Style")]
        public ColumnHeaderStyle ListHeaderStyle { get; set; }

        /// <summary>
        /// Gets or sets a value controlling the visibility of the view button in the list of the Browse Nodes control.
        /// </summary>
        [Category("Nodes List")]
        [DefaultValue(false)]
        [DisplayName("Show List View Button")]
        public bool ShowListViewButton { get; set; }

        /// <summary>
        /// Gets or sets the value indicating whether view items is displayed in toolbar.
        /// </summary>
        [Category("Nodes List")]
        [DefaultValue(true)]
        [Description("Indicates whether view items is displayed in toolbar.")]
        [DisplayName("Show List View View Menu Items In Tool Bar")]
        public bool ShowListViewViewMenuItemsInToolBar { get; set; }

        /// <summary>
        /// Gets or sets the value indicating whether first node is focused in list view control if no node is focused.
        /// </summary>
        [Category("Nodes List")]
        [DefaultValue(true)]
        [Description("Indicates whether first node is focused in list view control if no node is focused.")]
        [DisplayName("Auto Set Focused First Node In List View")]
        public bool AutoSetFocusedFirstNodeInListView { get; set; }

        /// <summary>
        /// Gets or sets the value indicating whether no selectable node is displayed as selected in list view control for single select mode.
        /// </summary>
        [Category("Nodes List")]
        [DefaultValue(true)]
        [Description("Indicates whether no selectable node is displayed as selected in list view control for single select mode.")]
        [DisplayName("No Selectable Items Is Displayed As Selected In Single Select")]
        public bool NoSelectableItemsIsDisplayedAsSelectedInSingleSelect { get; set; }

        // --------------------------
        // Selected Nodes List
        // --------------------------

        /// <summary>
        /// Gets or sets the value indicating whether to allow adding selected node from nodes tree.
        /// </summary>
        /// <value>
        /// True if to allow adding selected node from nodes tree, false if not.
        /// </value>
        [Category("Selected Nodes List")]
        [DefaultValue(true)]
        [DisplayName("Allow Add Selected Node From Nodes Tree")]
        public bool AllowAddSelectedNodeFromNodesTree { get; set; }

        /// <summary>
        /// Gets or sets the value indicating whether to allow adding selected nodes from nodes list.
        /// </summary>
        /// <value>
        /// True if to allow adding selected nodes from nodes list, false if not.
        /// </value>
        [Category("Selected Nodes List")]
        [DefaultValue(true)]
        [DisplayName("Allow Add Selected Nodes From Nodes List")]
        public bool AllowAddSelectedNodesFromNodesList { get; set; }

        /// <summary>
        /// Gets or sets the value indicating whether to allow adding subtree from nodes tree.
        /// </summary>
        /// <value>
        /// True if to allow adding subtree from nodes tree, false if not.
        /// </value>
        [Category("Selected Nodes List")]
        [DefaultValue(true)]
        [DisplayName("Allow Add Subtree From Nodes Tree")]
        public bool AllowAddSubtreeFromNodesTree { get; set; }

        /// <summary>
        /// Gets or sets the value indicating whether to allow adding subtree from nodes list.
        /// </summary>
        /// <value>
        /// True if to allow adding subtree from nodes list, false if not.
        /// </value>
        [Category("Selected Nodes List")]
        [DefaultValue(true)]
        [DisplayName("Allow Add Subtree From Nodes List")]
        public bool AllowAddSubtreeFromNodesList { get; set; }

        /// <summary>
        /// Gets or sets the value indicating which nodes kinds can be added from nodes tree or from nodes list.
        /// </summary>
        /// <value>
        /// The allowed selectable kinds.
        /// </value>
        [Category("Selected Nodes List")]
        [DefaultValue(BrowseNodeKinds.All)]
        [DisplayName("Allowed Selectable Kinds")]
        public BrowseNodeKinds AllowedSelectableKinds { get; set; }

        /// <summary>
        /// Gets or sets the color of error messages in tool tips for the selected nodes list.
        /// </summary>
        [Category("Selected Nodes List")]
        [DefaultValue(typeof(Color), nameof(Color.Red))]
        [DisplayName("Error Message Color In Tool Tip In Selected Nodes List")]
        public Color ErrorMessageColorInToolTipInSelectedNodesList { get; set; }

        /// <summary>
        /// Gets or sets the max error message count in tool tip for selected nodes list.
        /// </summary>
        [Category("Selected Nodes List")]
        [DefaultValue(1)]
        [DisplayName("Max Error Message Count In Tool Tip In Selected Nodes List")]
        public int MaxErrorMessageCountInToolTipInSelectedNodesList { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the add subtree button in the tool
        /// bar of the Browse Nodes control.
        /// </summary>
        [Category("Selected Nodes List")]
        [DefaultValue(true)]
        [DisplayName("Show Add Subtree Button")]
        public bool ShowAddSubtreeButton { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether tool tips show full node path.
        /// </summary>
        /// <value>
        /// True if tool tips show full node path, false if not.
        /// </value>
        [Category("Selected Nodes List")]
        [DefaultValue(false)]
        [DisplayName("Show Node Path In Tool Tip")]
        public bool ShowNodePathInToolTip { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether selected branches are sorted before selected leaves.
        /// </summary>
        /// <value>
        /// True if selected branches are sorted first, false if not.
        /// </value>
        [Category("Selected Nodes List")]
        [DefaultValue(false)]
        [DisplayName("Sort Selected Branches First")]
        public bool SortSelectedBranchesFirst { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the display of nodes images in the selected nodes list.
        /// </summary>
        [Category("Selected Nodes List")]
        [DefaultValue(true)]
        [DisplayName("Show Images In Selected Nodes List")]
        public bool ShowImagesInSelectedNodesList { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the selected nodes list in the Browse Nodes control.
        /// </summary>
        [Category("Selected Nodes List")]
        [DefaultValue(false)]
        [DisplayName("Show Selected Nodes List")]
        public bool ShowSelectedNodesList { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the label above the selected nodes list box.
        /// </summary>
        [Category("Selected Nodes List")]
        [DefaultValue(true)]
        [DisplayName("Show Selected Nodes List Label")]
        public bool ShowSelectedNodesListLabel { get; set; }

        /// <summary>
        /// Gets or sets a value controlling the visibility of the view button in the selected list of the Browse Nodes control.
        /// </summary>
        [Category("Selected Nodes List")]
        [DefaultValue(true)]
        [DisplayName("Show Selected Nodes List View Button")]
        public bool ShowSelectedNodesListViewButton { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether Details view is implicitly enabled
        /// for the selected list view box.
        /// </summary>
        [Category("Selected Nodes List")]
        [DefaultValue(false)]
        [DisplayName("Selected List Allow View Details")]
        public bool SelectedListAllowViewDetails { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether Large Icon view is implicitly enabled
        /// for the selected list view box.
        /// </summary>
        [Category("Selected Nodes List")]
        [DefaultValue(false)]
        [DisplayName("Selected List Allow View Large Icon")]
        public bool SelectedListAllowViewLargeIcon { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether List view is implicitly enabled
        /// for the selected list view box.
        /// </summary>
        [Category("Selected Nodes List")]
        [DefaultValue(false)]
        [DisplayName("Selected List Allow View List")]
        public bool SelectedListAllowViewList { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether Small Icon view is implicitly enabled
        /// for the selected list view box.
        /// </summary>
        [Category("Selected Nodes List")]
        [DefaultValue(false)]
        [DisplayName("Selected List Allow View Small Icon")]
        public bool SelectedListAllowViewSmallIcon { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether Tile view is implicitly enabled
        /// for the selected list view box.
        /// </summary>
        [Category("Selected Nodes List")]
        [DefaultValue(false)]
        [DisplayName("Selected List Allow View Tile")]
        public bool SelectedListAllowViewTile { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether all view are implicitly enabled
        /// for the selected list view box.
        /// </summary>
        [Category("Selected Nodes List")]
        [DefaultValue(false)]
        [DisplayName("Selected List Allow All Views")]
        public bool SelectedListAllowAllViews
        {
            // This mirrors ListAllowAllViews for the selected nodes list. It is true only when all
            // five selected-list view flags are true, and it defaults to false in agreement with
            // them.
            get => this.SelectedListAllowViewDetails && this.SelectedListAllowViewLargeIcon &&
                this.SelectedListAllowViewList && this.SelectedListAllowViewSmallIcon && this.SelectedListAllowViewTile;
            // This overwrites all five selected-list view flags together. ShowAll calls it, so
            // setting ShowAll also resets the selected list's view choices.
            set
            {
                // These assignments do not depend on one another, so they may be reordered freely.
                this.SelectedListAllowViewDetails = value;
                this.SelectedListAllowViewLargeIcon = value;
                this.SelectedListAllowViewList = value;
                this.SelectedListAllowViewSmallIcon = value;
                this.SelectedListAllowViewTile = value;
            }
        }

        /// <summary>
        /// Gets or sets the value controlling the minimum height of the selected list box.
        /// </summary>
        [Category("Selected Nodes List")]
        [DefaultValue(150)]
        [DisplayName("Selected List Box Minimum Height")]
        public int SelectedListBoxMinimumHeight { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the minimum width of the selected list box.
        /// </summary>
        [Category("Selected Nodes List")]
        [DefaultValue(150)]
        [DisplayName("Selected List Box Minimum Width")]
        public int SelectedListBoxMinimumWidth { get; set; }

        /// <summary>
        /// Gets or sets the value controlling index for image of Add subtree button in selected list.
        /// </summary>
        [Category("Selected Nodes List")]
        [DefaultValue(1)]
        [DisplayName("Add Subtree Icon Index 0 Or 1")]
        public int AddSubtreeIconIndex0Or1 { get; set; }

        /// <summary>
        /// Gets or sets the value controlling ordering of selected list box relative to output expression.
        /// </summary>
        /// <value>
        /// True if selected list is to the right of output expression, false if not.
        /// </value>
        [Category("Selected Nodes List")]
        [DefaultValue(true)]
        [DisplayName("Selected List Box On Right")]
        public bool SelectedListBoxOnRight { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the width of the selected list box (when left to zero, it is computed automatically).
        /// </summary>
        [Category("Selected Nodes List")]
        [DefaultValue(int.MinValue)]
        [DisplayName("Selected Box Width")]
        public int SelectedBoxWidth { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the style of the look at selected nodes list header.
        /// </summary>
        [Category("Selected Nodes List")]
        [DefaultValue(ColumnHeaderStyle.Clickable)]
        [DisplayName("Selected Header Style")]
        public ColumnHeaderStyle SelectedHeaderStyle { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether variable height of the Selected list box is allowed.
        /// </summary>
        [Category("Selected Nodes List")]
        [DefaultValue(true)]
        [DisplayName("Selected List Variable Height Allowed")]
        public bool SelectedListVariableHeightAllowed { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the source of tool tips for the Selected Nodes list.
        /// </summary>
        [Category("Selected Nodes List")]
        [DefaultValue(ToolTipOption.EnhancedToolTipWithEnhancedToolTip)]
        [DisplayName("Selected List Node Tool Tips")]
        public ToolTipOption SelectedListNodeToolTips { get; set; }

        // --------------------------
        // Errors Pane
        // --------------------------

        /// <summary>
        /// Gets or sets the value controlling whether the Errors Box is cleared after any click to the
        /// Nodes List or Nodes Tree.
        /// </summary>
        /// <value>
        /// True if errors box after click in nodes list or tree is cleared, false if not.
        /// </value>
        [Category("Errors Pane")]
        [DefaultValue(false)]
        [DisplayName("Clear Errors Box After Click In Nodes List Or Tree")]
        public bool ClearErrorsBoxAfterClickInNodesListOrTree { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether the Errors Box is cleared when another node is selected.
        /// </summary>
        /// <value>
        /// True if errors box after select another node is cleared, false if not.
        /// </value>
        [Category("Errors Pane")]
        [DefaultValue(false)]
        [DisplayName("Clear Errors Box After Select Another Node")]
        public bool ClearErrorsBoxAfterSelectAnotherNode { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether the Errors Box is cleared when new browsing starts.
        /// </summary>
        /// <value>
        /// True if errors box when new browsing starts is cleared, false if not.
        /// </value>
        [Category("Errors Pane")]
        [DefaultValue(false)]
        [DisplayName("Clear Errors Box When New Browsing Starts")]
        public bool ClearErrorsBoxWhenNewBrowsingStarts { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether the Errors Box is cleared before new Current Path is set.
        /// </summary>
        /// <value>
        /// True if errors box before setting new path, false if not.
        /// </value>
        [Category("Errors Pane")]
        [DefaultValue(false)]
        [DisplayName("Clear Errors Box Before Setting New Path")]
        public bool ClearErrorsBoxBeforeSettingNewPath { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the height of the errors box (when left to zero, it is computed automatically).
        /// </summary>
        [Category("Errors Pane")]
        [DefaultValue(-1)]
        [DisplayName("Errors Box Height")]
        public int ErrorsBoxHeight { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the label above errors box.
        /// </summary>
        [Category("Errors Pane")]
        [DefaultValue(false)]
        [DisplayName("Show Errors Label")]
        public bool ShowErrorsLabel { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the errors box.
        /// </summary>
        [Category("Errors Pane")]
        [DefaultValue(true)]
        [DisplayName("Show Errors Box")]
        public bool ShowErrorsBox { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the color of error box in error state.
        /// </summary>
        [Category("Errors Pane")]
        [DefaultValue(typeof(Color), nameof(Color.Yellow))]
        [DisplayName("Error Back Color")]
        public Color ErrorBackColor { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the color of error box in warning state.
        /// </summary>
        [Category("Errors Pane")]
        [DefaultValue(typeof(Color), nameof(Control))]
        [DisplayName("Warning Back Color")]
        public Color WarningBackColor { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the color of error box in no error state.
        /// </summary>
        [Category("Errors Pane")]
        [DefaultValue(typeof(Color), "")]
        [DisplayName("No Error Back Color")]
        public Color NoErrorBackColor { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the placement of buttons with error box.
        /// </summary>
        [Category("Errors Pane")]
        [DefaultValue(typeof(BrowseNodesErrorButtonsLocation), nameof(BrowseNodesErrorButtonsLocation.Left))]
        [DisplayName("Error Buttons Location")]
        public BrowseNodesErrorButtonsLocation ErrorButtonsLocation { get; set; }

        /// <summary>
        /// Gets or sets the value indicating whether variable height of error box is allowed.
        /// </summary>
        [Category("Errors Pane")]
        [DefaultValue(false)]
        [Description("Indicates whether variable height of error box is allowed.")]
        [DisplayName("Errors Box Variable Height Allowed")]
        public bool ErrorsBoxVariableHeightAllowed { get; set; }

        /// <summary>
        /// Gets or sets the value indicating whether turn the error pane on/off is allowed.
        /// </summary>
        /// <value>
        /// Null value means that turn on/off is disabled. True or false values mean initial state.
        /// </value>
        [Category("Errors Pane")]
        [DefaultValue(true)]
        [Description("Indicates whether turn the error pane on/off is allowed. Null value means that turn on/off is disabled. True or false values mean initial state.")]
        [DisplayName("Turn Errors Pane On Off")]
        public bool? TurnErrorsPaneOnOff { get; set; }

        // --------------------------
        // Actions Pane
        // --------------------------

        /// <summary>
        /// Gets or sets the value controlling minimum width of actions box (when left to zero, it is computed automatically).
        /// </summary>
        [Category("Actions Pane")]
        [DefaultValue(-1)]
        [DisplayName("Actions Box Minimum Width")]
        public int ActionsBoxMinimumWidth { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the width of the actions box (when left to zero, it is computed automatically).
        /// </summary>
        [Category("Actions Pane")]
        [DefaultValue(-1)]
        [DisplayName("Actions Box Width")]
        public int ActionsBoxWidth { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether actions label is displayed as title.
        /// </summary>
        [Category("Actions Pane")]
        [DefaultValue(true)]
        [DisplayName("Actions Label Style As Title")]
        public bool ActionsLabelStyleAsTitle { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether variable width of the Actions pane is allowed.
        /// </summary>
        [Category("Actions Pane")]
        [DefaultValue(false)]
        [DisplayName("Actions Pane Variable Width Allowed")]
        public bool ActionsPaneVariableWidthAllowed { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the label at the top of the Actions pane.
        /// </summary>
        [Category("Actions Pane")]
        [DefaultValue(true)]
        [DisplayName("Show Actions Label")]
        public bool ShowActionsLabel { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the Actions pane.
        /// </summary>
        [Category("Actions Pane")]
        [DefaultValue(false)]
        [DisplayName("Show Actions Pane")]
        public bool ShowActionsPane { get; set; }

        /// <summary>
        /// Gets or sets the value indicating whether turn the actions pane on/off is allowed.
        /// </summary>
        /// <value>
        /// Null value means that turn on/off is disabled. True or false values mean initial state.
        /// </value>
        [Category("Actions Pane")]
        [DefaultValue(true)]
        [Description("Indicates whether turn the actions pane on/off is allowed. Null value means that turn on/off is disabled. True or false values mean initial state.")]
        [DisplayName("Turn Actions Pane On Off")]
        public bool? TurnActionsPaneOnOff { get; set; }

        // --------------------------
        // Legend Pane
        // --------------------------

        /// <summary>
        /// Gets or sets the value controlling minimum height of legend box (when left to zero, it is computed automatically).
        /// </summary>
        [Category("Legend Pane")]
        [DefaultValue(-1)]
        [DisplayName("Legend Box Minimum Height")]
        public int LegendBoxMinimumHeight { get; set; }

        /// <summary>
        /// Gets or sets the height of the legend box (when left to zero, it is computed automatically).
        /// Width of legend box is specified in Actions Box Width property.
        /// </summary>
        [Category("Legend Pane")]
        [DefaultValue(-1)]
        [DisplayName("Legend Box Height")]
        [Description("Gets or sets the height of the legend box. Width of legend box is specified in Actions Box Width property.")]
        public int LegendBoxHeight { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether legend label is displayed as title.
        /// </summary>
        [Category("Legend Pane")]
        [DefaultValue(true)]
        [DisplayName("Legend Label Style As Title")]
        public bool LegendLabelStyleAsTitle { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether variable height of the Legend pane is allowed.
        /// </summary>
        [Category("Legend Pane")]
        [DefaultValue(true)]
        [DisplayName("Legend Pane Variable Height Allowed")]
        public bool LegendPaneVariableHeightAllowed { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the source of tool tips for the Legend pane.
        /// </summary>
        [Category("Legend Pane")]
        [DefaultValue(ToolTipOption.EnhancedToolTipWithEnhancedToolTip)]
        [DisplayName("Legend Tool Tips")]
        public ToolTipOption LegendToolTips { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the label at the top of the Legend pane.
        /// </summary>
        [DefaultValue(true)]
        [DisplayName("Show Legend Label")]
        public bool ShowLegendLabel { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the Legend pane.
        /// </summary>
        [Category("Legend Pane")]
        [DefaultValue(false)]
        [DisplayName("Show Legend Pane")]
        public bool ShowLegendPane { get; set; }

        /// <summary>
        /// Gets or sets the value indicating whether turn the legend pane on/off is allowed.
        /// </summary>
        /// <value>
        /// Null value means that turn on/off is disabled. True or false values mean initial state.
        /// </value>
        [Category("Legend Pane")]
        [DefaultValue(true)]
        [Description("Indicates whether turn the legend pane on/off is allowed. Null value means that turn on/off is disabled. True or false values mean initial state.")]
        [DisplayName("Turn Legend Pane On Off")]
        public bool? TurnLegendPaneOnOff { get; set; }

        // --------------------------
        // Node Information Pane
        // --------------------------

        /// <summary>
        /// Gets or sets the value controlling height of node information box (when left to zero, it is computed automatically).
        /// </summary>
        [Category("Node Information Pane")]
        [DefaultValue(-1)]
        [DisplayName("Node Information Box Height")]
        public int NodeInformationBoxHeight { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether node information pane is in nodes list panel.
        /// </summary>
        [Category("Node Information Pane")]
        [DefaultValue(false)]
        [DisplayName("Node Information Pane In List Panel")]
        public bool NodeInformationPaneInListPanel { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the label above the Node Information box.
        /// </summary>
        [Category("Node Information Pane")]
        [DefaultValue(false)]
        [DisplayName("Show Node Information Label")]
        public bool ShowNodeInformationLabel { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the Node Information box.
        /// </summary>
        [Category("Node Information Pane")]
        [DefaultValue(false)]
        [DisplayName("Show Node Information Box")]
        public bool ShowNodeInformationBox { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether variable height of the Node Information box is allowed.
        /// </summary>
        [Category("Node Information Pane")]
        [DefaultValue(false)]
        [DisplayName("Node Information Variable Height Allowed")]
        public bool NodeInformationVariableHeightAllowed { get; set; }

        /// <summary>
        /// Gets or sets the value controlling minimum height of node information box (when left to zero, it is computed automatically).
        /// </summary>
        [Category("Node Information Pane")]
        [DefaultValue(-1)]
        [DisplayName("Node Information Minimum Height")]
        public int NodeInformationMinimumHeight { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the source of tool tips for the Node Information box.
        /// </summary>
        [Category("Node Information Pane")]
        [DefaultValue(ToolTipOption.EnhancedToolTipWithEnhancedToolTip)]
        [DisplayName("Node Information Tool Tips")]
        public ToolTipOption NodeInformationToolTips { get; set; }

        /// <summary>
        /// Gets or sets the value indicating whether turn the node information pane on/off is allowed.
        /// </summary>
        /// <value>
        /// Null value means that turn on/off is disabled. True or false values mean initial state.
        /// </value>
        [Category("Node Information Pane")]
        [DefaultValue(true)]
        [Description("Indicates whether turn the node information pane on/off is allowed. Null value means that turn on/off is disabled. True or false values mean initial state.")]
        [DisplayName("Turn Node Information Pane On Off")]
        public bool? TurnNodeInformationPaneOnOff { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether node information is updated
        /// from selected node list.
        /// </summary>
        /// <value>
        /// True if node information is updated from selected node list, false if not.
        /// </value>
        [Category("Node Information Pane")]
        [DefaultValue(false)]
        [DisplayName("Update Node Information From Selected List")]
        public bool UpdateNodeInformationFromSelectedList { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether node information is updated
        /// from nodes list.
        /// </summary>
        /// <value>
        /// True if node information is updated from nodes list, false if not.
        /// </value>
        [Category("Node Information Pane")]
        [DefaultValue(true)]
        [DisplayName("Update Node Information From Nodes List")]
        public bool UpdateNodeInformationFromNodesList { get; set; }

        /// <summary>
        /// Gets or sets the value controlling whether node information is updated
        /// from nodes tree.
        /// </summary>
        /// <value>
        /// True if node information is updated from nodes tree, false if not.
        /// </value>
        [Category("Node Information Pane")]
        [DefaultValue(false)]
        [DisplayName("Update Node Information From Nodes Tree")]
        public bool UpdateNodeInformationFromNodesTree { get; set; }

        /// <summary>
        /// Gets or sets the number of milliseconds to delay for clear node information.
        /// </summary>
        [Category("Node Information Pane")]
        [DefaultValue(200)]
        [DisplayName("Delay For Clear Node Information")]
        public int DelayForClearNodeInformation { get; set; }

        // --------------------------
        // Node Identification Pane
        // --------------------------

        /// <summary>
        /// Gets or sets the value controlling the visibility of the label above the Node Identification box.
        /// </summary>
        [Category("Node Identification Pane")]
        [DefaultValue(false)]
        [DisplayName("Show Node Identification Label")]
        public bool ShowNodeIdentificationLabel { get; set; }

        /// <summary>
        /// Gets or sets the value controlling the visibility of the Node Identification box.
        /// </summary>
        [Category("Node Identification Pane")]
        [DefaultValue(false)]
        [DisplayName("Show Node Identification Box")]
        public bool ShowNodeIdentificationBox { get; set; }

        // --------------------------
        // Hint
        // --------------------------

        /// <summary>
        /// Gets or sets the value controlling background color of hint text.
        /// </summary>
        [Category("Hint")]
        [DefaultValue(typeof(Color), nameof(SystemColors.ActiveCaption))]
        [DisplayName("Hint Back Color")]
        public Color HintBackColor { get; set; }

        /// <summary>
        /// Gets or sets the value controlling foreground color of hint text.
        /// </summary>
        [Category("Hint")]
        [DefaultValue(typeof(Color), nameof(SystemColors.ActiveCaptionText))]
        [DisplayName("Hint Fore Color")]
        public Color HintForeColor { get; set; }

        /// <summary>
        /// Gets or sets the value controlling visual style of hint text.
        /// </summary>
        [CanBeNull]
        [Category("Hint")]
        [DisplayName("Hint Visual Style")]
        public VisualStyleElement HintVisualStyle { get; set; }

        /// <summary>
        /// Gets or sets the value controlling if italic font should be used on hint text.
        /// </summary>
        [Category("Hint")]
        [DefaultValue(true)]
        [DisplayName("Hint Use Italic")]
        public bool HintUseItalic { get; set; }

        /// <summary>
        /// Gets or sets the value controlling maximum width of hint text.
        /// </summary>
        [Category("Hint")]
        [DefaultValue(300)]
        [DisplayName("Hint Maximum Width")]
        public int HintMaximumWidth { get; set; }
    }
}
