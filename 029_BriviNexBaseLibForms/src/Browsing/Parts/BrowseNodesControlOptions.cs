using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using JetBrains.Annotations;


namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Defines properties used by the <see cref="BrowseNodesControl"/> component.
    /// </summary>
    /// <remarks>
    /// <para>
    /// In <see cref="BrowseNodesControl"/>, the option set is represented by its public property called
    /// <c>Options</c>.
    /// </para>
    /// </remarks>
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class BrowseNodesControlOptions
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseNodesControlOptions"/> class.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public BrowseNodesControlOptions()
        {
            // Every composite flag (ShowAll, ShowAllParts, ListAllowAllViews,
            // SelectedListAllowAllViews) declares DefaultValue(false). Every flag those composites
            // write also declares false. If a reset driven by the default attributes assigns a
            // composite before or after its constituents, the outcome is the same, and the
            // declared defaults stay consistent. Changing the default of any one constituent to
            // true breaks that: the result would then depend on the order of assignment.
            this.ResetPropertiesUsingDefaultAttributes(false);
            // This runs after the reset so that nothing overwrites it. HintVisualStyle has no
            // DefaultValue attribute because a VisualStyleElement is not a compile-time constant,
            // and attribute arguments must be constants. Its default can only be set here in code.
            this.HintVisualStyle = VisualStyleElement.Header.Item.Hot;
        }

        #endregion

        #region '"Form" Category'

        /// <summary>
        /// Indicates whether the <c>OK</c> button shall be enabled when no node is selected.
        /// </summary>
        /// <remarks>
        /// <para>
        /// When the value of this property is <b>true</b>, the <c>OK</c> button is always enabled.
        /// Thus you can allow the selection of zero nodes by setting <b>AllowedSelectableKinds = None</b>.
        /// </para>
        /// <para>
        /// When the value of this property is <b>false</b>, the <c>OK</c> button enabled status depends
        /// on the number of selected nodes and the <b>AllowedSelectableKinds</b> option.
        /// </para>
        /// <para>
        /// By default, the value is <b>true</b>.
        /// </para>
        /// </remarks>
        [Category("Form"), DefaultValue(true)]
        public bool EnabledOkButtonWhenNoSelected { get; set; }

        /// <summary>
        /// Indicates whether click on <b>OK</b> button shall be simulated after double-click with <b>AllowedSelectableKinds = All</b>.
        /// </summary>
        [Category("Form"), DefaultValue(true)]
        public bool ClickOnOkButtonAfterDoubleClickInSingleSelect { get; set; }

        /// <summary>
        /// Indicates whether the status bar shall be visible.
        /// </summary>
        [Category("Form"), DefaultValue(true)]
        public bool ShowStatusBar { get; set; }

        /// <summary>
        /// Indicates whether the tool bar shall be visible.
        /// </summary>
        [Category("Form"), DefaultValue(true)]
        public bool ShowToolBar { get; set; }

        /// <summary>
        /// Height of the tool bar if its location is set to left or right.
        /// </summary>
        [Category("Form"), DefaultValue(-1)]
        public int ToolBarVerticalHeight { get; set; }

        /// <summary>
        /// Width of the tool bar if its location is set to top or bottom.
        /// </summary>
        [Category("Form"), DefaultValue(-1)]
        public int ToolBarHorizontalWidth { get; set; }

        /// <summary>
        /// Indicates whether a hyperlink encountered gets activated when clicked.
        /// </summary>
        [Category("Form"), DefaultValue(true)]
        public bool LinkClickEnabled { get; set; }

        /// <summary>
        /// Indicates whether detect URLs in a RichTextBox.
        /// </summary>
        [Category("Form"), DefaultValue(true)]
        public bool DetectUrlsInRichTextBox { get; set; }

        /// <summary>
        /// Indicates whether the Add New branches functionality is available in the control.
        /// </summary>
        /// <remarks>
        /// By default, the value is <b>false</b>.
        /// </remarks>
        [Category("Form"), DefaultValue(false)]
        public bool ShowAddNewBranches { get; set; }

        /// <summary>
        /// Indicates whether the Add New leaves functionality is available in the control.
        /// </summary>
        /// <remarks>
        /// By default, the value is <b>false</b>.
        /// </remarks>
        [Category("Form"), DefaultValue(false)]
        public bool ShowAddNewLeaves { get; set; }

        /// <summary>
        /// Indicates whether all named parts shall be available in the control.
        /// </summary>
        /// <remarks>
        /// By default, the value is <b>false</b>.
        /// </remarks>
        [Category("Form"), DefaultValue(false)]
        public bool ShowAllParts
        {
            // The getter is a derived value and has no backing field of its own. It is true only
            // when every flag listed below is true.
            get
            {
                // This reads eleven flags. ShowNodeIdentificationBox is not among them, so its
                // value never changes the result. With the declared defaults every listed flag is
                // false, so this returns false. Setting one flag, for example ShowTreeWithBranches
                // alone, to true still returns false.
                return
                    this.ShowTreeWithBranches &&
                    this.ShowTreeWithLeaves &&
                    this.ShowListWithBranches &&
                    this.ShowListWithLeaves &&
                    this.ShowSelectedNodesList &&
                    this.ShowNodeInformationBox &&
                    this.ShowNodeInformationLabel &&
                    this.ShowBranchesFilter &&
                    this.ShowLeavesFilter &&
                    this.ShowAddNewBranches &&
                    this.ShowAddNewLeaves;
            }
            // Assigning the composite overwrites each individual flag. Any earlier per-part
            // setting is lost, whichever value is assigned.
            set
            {
                // The setter writes twelve flags, one more than the getter reads.
                this.ShowTreeWithBranches = value;
                this.ShowTreeWithLeaves = value;
                this.ShowListWithBranches = value;
                this.ShowListWithLeaves = value;
                this.ShowSelectedNodesList = value;
                this.ShowNodeInformationBox = value;
                this.ShowNodeInformationLabel = value;
                // ShowNodeIdentificationBox is written here even though the getter does not read
                // it. After ShowAllParts = true, it is therefore true. Clearing it afterwards
                // leaves ShowAllParts reading true.
                this.ShowNodeIdentificationBox = value;
                this.ShowBranchesFilter = value;
                this.ShowLeavesFilter = value;
                this.ShowAddNewBranches = value;
                this.ShowAddNewLeaves = value;
            }
        }

        /// <summary>
        /// Indicates whether all optional parts of the control shall be displayed.
        /// </summary>
        /// <remarks>
        /// By default, the value is <b>false</b>.
        /// </remarks>
        [Category("Form"), DefaultValue(false)]
        public bool ShowAll
        {
            // This is true only when all parts are shown and both lists allow every view.
            get
            {
                // The && operator short-circuits, so once ShowAllParts is false the two list
                // checks are not evaluated. These are plain property reads without side effects,
                // so the order does not change the result.
                return this.ShowAllParts && this.ListAllowAllViews && this.SelectedListAllowAllViews;
            }
            // This fans out to three composite setters, each of which overwrites its own group.
            // ShowAll = true therefore sets twelve part flags and ten view flags.
            set
            {
                // This goes through the ShowAllParts setter, so ShowNodeIdentificationBox is also
                // set here.
                this.ShowAllParts = value;
                // This changes only the nodes list views. The selected nodes list is handled
                // separately on the next line.
                this.ListAllowAllViews = value;
                this.SelectedListAllowAllViews = value;
            }
        }

        /// <summary>
        /// Indicates whether the <c>Up</c> button shall be enabled.
        /// </summary>
        [Category("Form"), DefaultValue(true)]
        public bool ShowUpButton { get; set; }

        /// <summary>
        /// Indicates whether the <c>Refresh</c> button shall be enabled.
        /// </summary>
        [Category("Form"), DefaultValue(true)]
        public bool ShowRefreshButton { get; set; }

        /// <summary>
        /// Indicates whether the <c>Backward</c> button shall be enabled.
        /// </summary>
        [Category("Form"), DefaultValue(true)]
        public bool ShowBackwardButton { get; set; }

        /// <summary>
        /// Indicates whether the <c>Forward</c> button shall be enabled.
        /// </summary>
        [Category("Form"), DefaultValue(true)]
        public bool ShowForwardButton { get; set; }

        /// <summary>
        /// Indicates whether the <c>Delete</c> button shall be enabled.
        /// </summary>
        [Category("Form"), DefaultValue(false)]
        public bool ShowDeleteButton { get; set; }

        /// <summary>
        /// Indicates whether the <c>Tools</c> button shall be enabled.
        /// </summary>
        [Category("Form"), DefaultValue(false)]
        public bool ShowToolsButton { get; set; }

        /// <summary>
        /// Indicates whether additional status information shall be available in a subpanel of the status bar.
        /// </summary>
        [Category("Form"), DefaultValue(false)]
        public bool ShowStatusInformation { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the status bar sizing grip is visible.
        /// </summary>
        /// <remarks>
        /// If the value is <c>Nullable.Null</c>, uses the default mechanism of the <c>StatusStrip</c> class.
        /// </remarks>
        [Category("Form"), DefaultValue(null)]
        public bool? ShowStatusSizingGrip { get; set; }

        /// <summary>
        /// Indicates whether the Stop operation button shall be enabled.
        /// </summary>
        [Category("Form"), DefaultValue(true)]
        public bool ShowStopOperationButton { get; set; }

        /// <summary>
        /// Indicates whether the status lights shall be visible on the status bar.
        /// </summary>
        [Category("Form"), DefaultValue(true)]
        public bool ShowStatusLights { get; set; }

        /// <summary>
        /// Determines the time the user will have to spend in a control before the <see cref="BrowseNodesControl"/>
        /// will display the status text, in milliseconds.
        /// </summary>
        /// <remarks>
        /// By default, the value is <c>500</c>.
        /// </remarks>
        [Category("Form"), DefaultValue(500)]
        public int DelayForDisplayingStatusText { get; set; }

        /// <summary>
        /// Location of the tool bar.
        /// </summary>
        /// <remarks>
        /// By default, the value is <c>BrowseNodesToolBarLocation.TopOnForm</c>.
        /// </remarks>
        [Category("Form"), DefaultValue(BrowseNodesToolBarLocation.TopOnForm)]
        public BrowseNodesToolBarLocation ToolBarLocation { get; set; }

        /// <summary>
        /// Determines the time <see cref="BrowseNodesControl"/> waits before displaying the <b>Working</b> text in the status bar.
        /// </summary>
        /// <remarks>
        /// By default, the value is <c>500</c>.
        /// </remarks>
        [Category("Form"), DefaultValue(500)]
        public int DelayForDisplayingWorkingText { get; set; }

        /// <summary>
        /// Determines the time <see cref="BrowseNodesControl"/> waits before displaying the <b>Working</b> text in the status bar
        /// after <see cref="BrowseNodesControl.SetCurrentPath"/> is invoked.
        /// </summary>
        /// <remarks>
        /// <para>
        /// By default, the value is <c>100</c>.
        /// </para>
        /// <para>
        /// If set to <b>-1</b>, will not show the Working text after the current path is set, to avoid ping-pong.
        /// </para>
        /// </remarks>
        [Category("Form"), DefaultValue(100)]
        public int DelayForDisplayingWorkingTextAfterSetCurrentPath { get; set; }

        /// <summary>
        /// Color of the splitter between shown parts of the control.
        /// </summary>
        [Category("Form"), DefaultValue(typeof(Color), "Control")]
        public Color SplitterBackColor { get; set; }

        #endregion

        #region '"FormInformationPanel" Category'

        /// <summary>
        /// Height of the form information panel, in pixels.
        /// </summary>
        /// <remarks>
        /// By default, the value is<b>-1</b> which means "Auto".
        /// </remarks>
        [Category("Form Information Panel"), DefaultValue(-1)]
        public int FormInformationBoxHeight { get; set; }

        /// <summary>
        /// Indicates whether a text will be displayed in the label above the form information panel.
        /// </summary>
        /// <remarks>
        /// By default, the value is <b>false</b>.
        /// </remarks>
        [Category("Form Information Panel"), DefaultValue(false)]
        public bool ShowFormInformationLabel { get; set; }

        /// <summary>
        /// Indicates whether the form information panel is visible.
        /// </summary>
        /// <remarks>
        /// By default, the value is <b>false</b>.
        /// </remarks>
        [Category("Form Information Panel"), DefaultValue(false)]
        public bool ShowFormInformationBox { get; set; }

        /// <summary>
        /// Indicates whether the size of the form information panel can be adjusted by the user.
        /// </summary>
        [Category("Form Information Panel"), DefaultValue(false)]
        public bool FormInformationVariableHeightAllowed { get; set; }

        #endregion

        #region "Filter" Category

        /// <summary>
        /// Indicates whether the buttons of the branches filter are always enabled.
        /// </summary>
        [Category("Filters"), DefaultValue(true)]
        public bool BranchesFilterButtonsAlwaysEnabled { get; set; }

        /// <summary>
        /// Height of the branches filter grid, in pixels.
        /// </summary>
        /// <remarks>
        /// By default, the value is<b>-1</b> which means "Auto".
        /// </remarks>
        [Category("Filters"), DefaultValue(-1)]
        public int BranchesFilterGridHeight { get; set; }

        /// <summary>
        /// Minimum height of the branches filter grid, in pixels.
        /// </summary>
        [Category("Filters"), DefaultValue(150)]
        public int BranchesFilterGridMinimumHeight { get; set; }

        /// <summary>
        /// Height of the description part of the branches filter grid, in pixels.
        /// </summary>
        /// <remarks>
        /// By default, the value is <c>0</c> which means "Auto".
        /// </remarks>
        [Category("Filters"), DefaultValue(0)]
        public int BranchesFilterDescriptionHeight { get; set; }

        /// <summary>
        /// Indicates whether the size of the branches filter can be adjusted by the user.
        /// </summary>
        [Category("Filters"), DefaultValue(false)]
        public bool BranchesFilterVariableHeightAllowed { get; set; }

        /// <summary>
        /// Indicates whether the buttons of the leaves filter are always enabled.
        /// </summary>
        [Category("Filters"), DefaultValue(true)]
        public bool LeavesFilterButtonsAlwaysEnabled { get; set; }

        /// <summary>
        /// Height of the leaves filter grid, in pixels.
        /// </summary>
        /// <remarks>
        /// By default, the value is<b>-1</b> which means "Auto".
        /// </remarks>
        [Category("Filters"), DefaultValue(-1)]
        public int LeavesFilterGridHeight { get; set; }

        /// <summary>
        /// Minimum height of the leaves filter grid, in pixels.
        /// </summary>
        [Category("Filters"), DefaultValue(150)]
        public int LeavesFilterGridMinimumHeight { get; set; }

        /// <summary>
        /// Height of the description part of the leaves filter grid, in pixels.
        /// </summary>
        /// <remarks>
        /// By default, the value is <c>0</c> which means "Auto".
        /// </remarks>
        [Category("Filters"), DefaultValue(0)]
        public int LeavesFilterDescriptionHeight { get; set; }

        /// <summary>
        /// Indicates whether the size of the leaves filter can be adjusted by the user.
        /// </summary>
        [Category("Filters"), DefaultValue(false)]
        public bool LeavesFilterVariableHeightAllowed { get; set; }

        /// <summary>
        /// Indicates whether the description of the leaves filter is visible initially.
        /// </summary>
        [Category("Filters"), DefaultValue(false)]
        public bool ShowLeavesFilterDescription { get; set; }

        /// <summary>
        /// Indicates whether the description of the branches filter is visible initially.
        /// </summary>
        [Category("Filters"), DefaultValue(false)]
        public bool ShowBranchesFilterDescription { get; set; }

        /// <summary>
        /// Determines how the information in the branches filter grid is sorted.
        /// </summary>
        [Category("Filters"), DefaultValue(PropertySort.Alphabetical)]
        public PropertySort BranchesFilterPropertySort { get; set; }

        /// <summary>
        /// Determines how the information in the leaves filter grid is sorted.
        /// </summary>
        [Category("Filters"), DefaultValue(PropertySort.Alphabetical)]
        public PropertySort LeavesFilterPropertySort { get; set; }

        /// <summary>
        /// Determines the location of the branches filter.
        /// </summary>
        [Category("Filters"), DefaultValue(BrowseNodesFilterLocation.Bottom)]
        public BrowseNodesFilterLocation BranchesFilterLocation { get; set; }

        /// <summary>
        /// Determines the location of the leaves filter.
        /// </summary>
        [Category("Filters"), DefaultValue(BrowseNodesFilterLocation.Bottom)]
        public BrowseNodesFilterLocation LeavesFilterLocation { get; set; }

        /// <summary>
        /// Indicates whether the branches filter part is visible initially.
        /// </summary>
        [Category("Filters"), DefaultValue(false)]
        public bool ShowBranchesFilter { get; set; }

        /// <summary>
        /// Indicates whether the tool bar of the branches filter is visible initially.
        /// </summary>
        [Category("Filters"), DefaultValue(false)]
        public bool ShowBranchesFilterToolBar { get; set; }

        /// <summary>
        /// Indicates whether the leaves filter part is visible initially.
        /// </summary>
        [Category("Filters"), DefaultValue(false)]
        public bool ShowLeavesFilter { get; set; }

        /// <summary>
        /// Indicates whether the tool bar of the leaves filter is visible initially.
        /// </summary>
        [Category("Filters"), DefaultValue(false)]
        public bool ShowLeavesFilterToolBar { get; set; }

        #endregion

        #region '"NodesTree" Category'

        /// <summary>
        /// Indicates whether the first level of hierarchy is expanded when form is shown.
        /// </summary>
        [Category("Nodes Tree"), DefaultValue(true)]
        public bool ExpandFirstLevelAfterShowForm { get; set; }

        /// <summary>
        /// Indicates whether the highest node in the current path is expanded when the current path is set.
        /// </summary>
        [Category("Nodes Tree"), DefaultValue(true)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        public bool ExpandNodeOnMinimumLevelInCurrentPath { get; set; }

        /// <summary>
        /// Indicates whether the last level in the current path is expanded when form is shown.
        /// </summary>
        [Category("Nodes Tree"), DefaultValue(false)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        public bool ExpandLastLevelInCurrentPathAfterShowForm { get; set; }

        /// <summary>
        /// Indicates whether all branches shall be expanded when form is shown.
        /// </summary>
        [Category("Nodes Tree"), DefaultValue(false)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        public bool ExpandAllBranchesAfterShowForm { get; set; }

        /// <summary>
        /// Determines the maximum count of error messages displayed in the control's ToolTip.
        /// </summary>
        /// <remarks>
        /// By default, the value is <c>1</c>.
        /// </remarks>
        [Category("Nodes Tree"), DefaultValue(1)]
        public int MaxErrorMessageCountInToolTipInNodesTree { get; set; }

        /// <summary>
        /// Indicates whether to display node images in the nodes tree.
        /// </summary>
        /// <remarks>
        /// By default, the value is <b>true</b>.
        /// </remarks>
        [Category("Nodes Tree"), DefaultValue(true)]
        public bool ShowImagesInNodesTree { get; set; }

        /// <summary>
        /// Indicates whether to display the number of children nodes in parentheses next to node names in the nodes tree.
        /// </summary>
        [Category("Nodes Tree"), DefaultValue(true)]
        public bool ShowNumberOfChildrenInNodesTree { get; set; }

        /// <summary>
        /// Indicates whether the nodes tree control with branches is visible initially.
        /// </summary>
        [Category("Nodes Tree"), DefaultValue(false)]
        public bool ShowTreeWithBranches { get; set; }

        /// <summary>
        /// Indicates whether the nodes tree control with leaves is visible initially.
        /// </summary>
        [Category("Nodes Tree"), DefaultValue(false)]
        public bool ShowTreeWithLeaves { get; set; }

        /// <summary>
        /// Indicates whether the Expand and ShowThisLevel buttons are visible initially.
        /// </summary>
        [Category("Nodes Tree"), DefaultValue(true)]
        public bool ShowTreeExpandAndShowThisLevelButtons { get; set; }

        /// <summary>
        /// Indicates whether the label of the nodes tree control is visible initially.
        /// </summary>
        [Category("Nodes Tree"), DefaultValue(true)]
        public bool ShowTreeLabel { get; set; }

        /// <summary>
        /// Minimum height of the nodes tree control, in pixels.
        /// </summary>
        [Category("Nodes Tree"), DefaultValue(150)]
        public int TreeBoxMinimumHeight { get; set; }

        /// <summary>
        /// Minimum width of the nodes tree control, in pixels.
        /// </summary>
        [Category("Nodes Tree"), DefaultValue(150)]
        public int TreeBoxMinimumWidth { get; set; }

        /// <summary>
        /// Determines the font style ("normal" or "italic") for "Load ..." node.
        /// </summary>
        [Category("Nodes Tree"), DefaultValue(FontStyle.Regular)]
        public FontStyle TreeWorkingNodeAddFontStyle { get; set; }

        /// <summary>
        /// Determines the background color for "Load ..." node.
        /// </summary>
        /// <remarks>
        /// If the value is <b>Empty</b>, the system color <b>Window</b> is used.
        /// </remarks>
        [Category("Nodes Tree"), DefaultValue(typeof(Color), "")]
        public Color TreeWorkingNodeBackColor { get; set; }

        /// <summary>
        /// Determines the text color for "Load ..." node.
        /// </summary>
        [Category("Nodes Tree"), DefaultValue(typeof(Color), "Gray")]
        public Color TreeWorkingNodeForeColor { get; set; }

        /// <summary>
        /// Determines the width of nodes tree box, in pixels.
        /// </summary>
        /// <remarks>
        /// By default, the value is <c>int.MinValue</c> which is ignored (it is left at designer-defined value).
        /// </remarks>
        [Category("Nodes Tree"), DefaultValue(int.MinValue)]
        public int TreeBoxWidth { get; set; }

        /// <summary>
        /// Indicates whether to eagerly determine presence of children branches of nodes.
        /// </summary>
        [Category("Nodes Tree"), DefaultValue(false)]
        public bool EagerlyDeterminePresenceOfChildBranches { get; set; }
        
        /// <summary>
        /// Indicates whether to eagerly determine presence of children leaves of nodes.
        /// </summary>
        [Category("Nodes Tree"), DefaultValue(false)]
        public bool EagerlyDeterminePresenceOfChildLeaves { get; set; }

        #endregion

        #region '"NodesList" Category'

        /// <summary>
        /// Determines the maximum count of error messages displayed in the control's ToolTip.
        /// </summary>
        /// <remarks>
        /// By default, the value is <c>1</c>.
        /// </remarks>
        [Category("Nodes List"), DefaultValue(1)]
        public int MaxErrorMessageCountInToolTipInNodesList { get; set; }

        /// <summary>
        /// Indicates whether to display node images in the nodes list.
        /// </summary>
        [Category("Nodes List"), DefaultValue(true)]
        public bool ShowImagesInNodesList { get; set; }

        /// <summary>
        /// Indicates whether the nodes list control with branches is visible initially.
        /// </summary>
        [Category("Nodes List"), DefaultValue(false)]
        public bool ShowListWithBranches { get; set; }

        /// <summary>
        /// Indicates whether the nodes list control with leaves is visible initially.
        /// </summary>
        [Category("Nodes List"), DefaultValue(false)]
        public bool ShowListWithLeaves { get; set; }

        /// <summary>
        /// Indicates whether the label of the nodes list control is visible initially.
        /// </summary>
        [Category("Nodes List"), DefaultValue(true)]
        public bool ShowListLabel { get; set; }

        /// <summary>
        /// Indicates whether the "Details" option in the context menu of the nodes list control is available.
        /// </summary>
        [Category("Nodes List"), DefaultValue(false)]
        public bool ListAllowViewDetails { get; set; }

        /// <summary>
        /// Indicates whether the "LargeIcon" option in the context menu of the nodes list control is available.
        /// </summary>
        [Category("Nodes List"), DefaultValue(false)]
        public bool ListAllowViewLargeIcon { get; set; }

        /// <summary>
        /// Indicates whether the "List" option in the context menu of the nodes list control is available.
        /// </summary>
        [Category("Nodes List"), DefaultValue(false)]
        public bool ListAllowViewList { get; set; }

        /// <summary>
        /// Indicates whether the "SmallIcon" option in the context menu of the nodes list control is available.
        /// </summary>
        [Category("Nodes List"), DefaultValue(false)]
        public bool ListAllowViewSmallIcon { get; set; }

        /// <summary>
        /// Indicates whether the "Tile" option in the context menu of the nodes list control is available.
        /// </summary>
        [Category("Nodes List"), DefaultValue(false)]
        public bool ListAllowViewTile { get; set; }

        /// <summary>
        /// Indicates whether all views for the nodes list are available.
        /// </summary>
        [Category("Nodes List"), DefaultValue(false)]
        public bool ListAllowAllViews
        {
            // This is a derived value with no field of its own. It reads true only when all five
            // view options of the nodes list are allowed.
            get
            {
                // A single disallowed view, for example ListAllowViewTile = false with the other
                // four true, makes this false.
                return this.ListAllowViewDetails && this.ListAllowViewLargeIcon && this.ListAllowViewList && this.ListAllowViewSmallIcon && this.ListAllowViewTile;
            }
            // Assigning the composite replaces all five view flags at once. A mix of allowed and
            // disallowed views cannot be set through it.
            set
            {
                // The five flags written here are exactly the five the getter reads. Setting true
                // and then reading always returns true.
                this.ListAllowViewDetails = value;
                this.ListAllowViewLargeIcon = value;
                this.ListAllowViewList = value;
                this.ListAllowViewSmallIcon = value;
                this.ListAllowViewTile = value;
            }
        }

        /// <summary>
        /// Minimum height of the nodes list control, in pixels.
        /// </summary>
        [Category("Nodes List"), DefaultValue(150)]
        public int ListBoxMinimumHeight { get; set; }

        /// <summary>
        /// Minimum width of the nodes list control, in pixels.
        /// </summary>
        [Category("Nodes List"), DefaultValue(150)]
        public int ListBoxMinimumWidth { get; set; }

        /// <summary>
        /// Determines the font style ("normal" or "italic") for "Load..." entry.
        /// </summary>
        [Category("Nodes List"), DefaultValue(FontStyle.Italic)]
        public FontStyle ListWorkingNodeAddFontStyle { get; set; }

        /// <summary>
        /// Determines the background color for "Load ..." entry.
        /// </summary>
        /// <remarks>
        /// If the value is <b>Empty</b>, the system color <b>Window</b> is used.
        /// </remarks>
        [Category("Nodes List"), DefaultValue(typeof(Color), "")]
        public Color ListWorkingNodeBackColor { get; set; }

        /// <summary>
        /// Determines the text color for "Load ..." entry.
        /// </summary>
        [Category("Nodes List"), DefaultValue(typeof(Color), "Gray")]
        public Color ListWorkingNodeForeColor { get; set; }

        /// <summary>
        /// Determines the width of nodes list box, in pixels.
        /// </summary>
        /// <remarks>
        /// By default, the value is <c>int.MinValue</c> which is ignored (it is left at designer-defined value).
        /// </remarks>
        [Category("Nodes List"), DefaultValue(int.MinValue)]
        public int ListBoxWidth { get; set; }

        /// <summary>
        /// Determines the style of the column header in the nodes list.
        /// </summary>
        [Category("Nodes List"), DefaultValue(ColumnHeaderStyle.Clickable)]
        public ColumnHeaderStyle ListHeaderStyle { get; set; }

        /// <summary>
        /// Indicates whether the "View" button in the nodes list is available.
        /// </summary>
        [Category("Nodes List"), DefaultValue(true)]
        public bool ShowListViewButton { get; set; }

        /// <summary>
        /// Indicates whether the first node in the nodes list is focused when none is not focused.
        /// </summary>
        [Category("Nodes List"), DefaultValue(true)]
        [Description("Indicates whether first node is focused in list view control if no node is focused.")]
        public bool AutoSetFocusedFirstNodeInListView { get; set; }

        /// <summary>
        /// Indicates whether no selectable node is displayed as selected in list view control for single select mode.
        /// </summary>
        [Category("Nodes List"), DefaultValue(true)]
        [Description("Indicates whether no selectable node is displayed as selected in list view control for single select mode.")]
        public bool NoSelectableItemsIsDisplayedAsSelectedInSingleSelect { get; set; }

        #endregion

        #region '"Selected Nodes List" Category'

        /// <summary>
        /// Indicates whether adding of nodes from the nodes tree is available.
        /// </summary>
        [Category("Selected Nodes List"), DefaultValue(true)]
        public bool AllowAddSelectedNodeFromNodesTree { get; set; }

        /// <summary>
        /// Indicates whether adding of nodes from the nodes list is available.
        /// </summary>
        [Category("Selected Nodes List"), DefaultValue(true)]
        public bool AllowAddSelectedNodesFromNodesList { get; set; }

        /// <summary>
        /// Indicates whether adding the subtree from the nodes tree is available.
        /// </summary>
        [Category("Selected Nodes List"), DefaultValue(true)]
        public bool AllowAddSubtreeFromNodesTree { get; set; }

        /// <summary>
        /// Indicates whether adding the subtree from the nodes list is available.
        /// </summary>
        [Category("Selected Nodes List"), DefaultValue(true)]
        public bool AllowAddSubtreeFromNodesList { get; set; }

        /// <summary>
        /// Determines which kinds of nodes can be selected.
        /// </summary>
        [Category("Selected Nodes List"), DefaultValue(BrowseNodeKinds.All)]
        public BrowseNodeKinds AllowedSelectableKinds { get; set; }

        /// <summary>
        /// Determines the maximum count of error messages displayed in the control's ToolTip.
        /// </summary>
        /// <remarks>
        /// By default, the value is <c>1</c>.
        /// </remarks>
        [Category("Selected Nodes List"), DefaultValue(1)]
        public int MaxErrorMessageCountInToolTipInSelectedNodesList { get; set; }

        /// <summary>
        /// Indicates whether the 'AddSubtree' button shall be enabled.
        /// </summary>
        [Category("Selected Nodes List"), DefaultValue(true)]
        public bool ShowAddSubtreeButton { get; set; }

        /// <summary>
        /// Indicates whether the node path is displayed in the tool tip in the 'SelectedList'.
        /// </summary>
        [Category("Selected Nodes List"), DefaultValue(false)]
        public bool ShowNodePathInToolTip { get; set; }

        /// <summary>
        /// Indicates whether to display branches in the nodes list before leaves.
        /// </summary>
        [Category("Selected Nodes List"), DefaultValue(false)]
        public bool SortSelectedBranchesFirst { get; set; }

        /// <summary>
        /// Indicates whether to display images in the selected nodes list.
        /// </summary>
        [Category("Selected Nodes List"), DefaultValue(true)]
        public bool ShowImagesInSelectedNodesList { get; set; }

        /// <summary>
        /// Indicates whether the selected node's list control is visible initially.
        /// </summary>
        [Category("Selected Nodes List"), DefaultValue(false)]
        public bool ShowSelectedNodesList { get; set; }

        /// <summary>
        /// Indicates whether the label of the selected nodes list control is visible initially.
        /// </summary>
        [Category("Selected Nodes List"), DefaultValue(true)]
        public bool ShowSelectedNodesListLabel { get; set; }

        /// <summary>
        /// Indicates whether the "View" button of selected nodes list is available.
        /// </summary>
        [Category("Selected Nodes List"), DefaultValue(true)]
        public bool ShowSelectedNodesListViewButton { get; set; }

        /// <summary>
        /// Indicates whether the "Details" option in the context menu of the selected nodes list control is available.
        /// </summary>
        [Category("Selected Nodes List"), DefaultValue(false)]
        public bool SelectedListAllowViewDetails { get; set; }

        /// <summary>
        /// Indicates whether the "LargeIcon" option in the context menu of the selected nodes list control is available.
        /// </summary>
        [Category("Selected Nodes List"), DefaultValue(false)]
        public bool SelectedListAllowViewLargeIcon { get; set; }

        /// <summary>
        /// Indicates whether the "List" option in the context menu of the selected nodes list control is available.
        /// </summary>
        [Category("Selected Nodes List"), DefaultValue(false)]
        public bool SelectedListAllowViewList { get; set; }

        /// <summary>
        /// Indicates whether the "SmallIcon" option in the context menu of the selected nodes list control is available.
        /// </summary>
        [Category("Selected Nodes List"), DefaultValue(false)]
        public bool SelectedListAllowViewSmallIcon { get; set; }

        /// <summary>
        /// Indicates whether the "Tile" option in the context menu of the selected nodes list control is available.
        /// </summary>
        [Category("Selected Nodes List"), DefaultValue(false)]
        public bool SelectedListAllowViewTile { get; set; }

        /// <summary>
        /// Indicates whether all views for the selected nodes list are available.
        /// </summary>
        [Category("Selected Nodes List"), DefaultValue(false)]
        public bool SelectedListAllowAllViews
        {
            // This mirrors ListAllowAllViews for the selected nodes list. It is true only when all
            // five of its view options are allowed.
            get
            {
                // One false flag among the five makes the result false.
                return this.SelectedListAllowViewDetails && this.SelectedListAllowViewLargeIcon && this.SelectedListAllowViewList && this.SelectedListAllowViewSmallIcon && this.SelectedListAllowViewTile;
            }
            // This overwrites all five selected-list view flags with the same value. The nodes
            // list flags are not touched.
            set
            {
                // The flags written here match the getter one for one, so the value assigned is
                // the value read back.
                this.SelectedListAllowViewDetails = value;
                this.SelectedListAllowViewLargeIcon = value;
                this.SelectedListAllowViewList = value;
                this.SelectedListAllowViewSmallIcon = value;
                this.SelectedListAllowViewTile = value;
            }
        }

        /// <summary>
        /// Minimum height of the selected nodes list control, in pixels.
        /// </summary>
        [Category("Selected Nodes List"), DefaultValue(150)]
        public int SelectedListBoxMinimumHeight { get; set; }

        /// <summary>
        /// Minimum width of the selected nodes list control, in pixels.
        /// </summary>
        [Category("Selected Nodes List"), DefaultValue(150)]
        public int SelectedListBoxMinimumWidth { get; set; }

        /// <summary>
        /// Indicates the index of the icon that will be displayed to the left of the items in the "AddSubtree context menu.
        /// </summary>
        [Category("Selected Nodes List"), DefaultValue(1)]
        public int AddSubtreeIconIndex0Or1 { get; set; }

        /// <summary>
        /// Indicates whether the selected nodes list box is located on the right.
        /// </summary>
        [Category("Selected Nodes List"), DefaultValue(true)]
        public bool SelectedListBoxOnRight { get; set; }

        /// <summary>
        /// Determines the width of selected nodes list box, in pixels.
        /// </summary>
        /// <remarks>
        /// By default, the value is <c>int.MinValue</c> which is ignored (it is left at designer-defined value).
        /// </remarks>
        [Category("Selected Nodes List"), DefaultValue(int.MinValue)]
        public int SelectedBoxWidth { get; set; }

        /// <summary>
        /// Determines the style of the column header in the selected nodes list.
        /// </summary>
        [Category("Selected Nodes List"), DefaultValue(ColumnHeaderStyle.Clickable)]
        public ColumnHeaderStyle SelectedHeaderStyle { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the size of the selected nodes list box can be adjusted by the user.
        /// </summary>
        [Category("Selected Nodes List"), DefaultValue(true)]
        public bool SelectedListVariableHeightAllowed { get; set; }

        #endregion

        #region '"ErrorPanel" Category'

        /// <summary>
        /// Indicates whether errors shall be cleared whenever a user clicks in the node list or the nodes tree.
        /// </summary>
        [Category("Error Panel"), DefaultValue(false)]
        public bool ClearErrorsBoxAfterClickInNodesListOrTree { get; set; }

        /// <summary>
        /// Height of the error box, in pixels.
        /// </summary>
        [Category("Error Panel"), DefaultValue(-1)]
        public int ErrorsBoxHeight { get; set; }

        /// <summary>
        /// Indicates whether the label of the errors box is visible initially.
        /// </summary>
        [Category("Error Panel"), DefaultValue(false)]
        public bool ShowErrorsLabel { get; set; }

        /// <summary>
        /// Indicates whether the errors box is visible initially.
        /// </summary>
        [Category("Error Panel"), DefaultValue(true)]
        public bool ShowErrorsBox { get; set; }

        /// <summary>
        /// Determines the background color of the error box when displaying an error.
        /// </summary>
        [Category("Error Panel"), DefaultValue(typeof(Color), "Yellow")]
        public Color ErrorBackColor { get; set; }

        /// <summary>
        /// Determines the background color of the error box when displaying a warning.
        /// </summary>
        [Category("Error Panel"), DefaultValue(typeof(Color), "Control")]
        public Color WarningBackColor { get; set; }

        /// <summary>
        /// Determines the background color of the error box when displaying information.
        /// </summary>
        /// <remarks>
        /// When set to <i>Empty</i>, the error box uses the container's back color.
        /// </remarks>
        [Category("Error Panel"), DefaultValue(typeof(Color), "")]
        public Color NoErrorBackColor { get; set; }

        /// <summary>
        /// Determines whether the error box buttons are on the left or on the right.
        /// </summary>
        [Category("Error Panel"), DefaultValue(typeof(BrowseNodesErrorButtonsLocation), "Left")]
        public BrowseNodesErrorButtonsLocation ErrorButtonsLocation { get; set; }

        /// <summary>
        /// Indicates whether the size of the errors box can be adjusted by the user.
        /// </summary>
        [Category("Error Panel"), DefaultValue(false)]
        public bool ErrorsBoxVariableHeightAllowed { get; set; }

        #endregion

        #region '"NodeInformationPanel" Category'

        /// <summary>
        /// Height of the node information box, in pixels.
        /// </summary>
        /// <remarks>
        /// By default, the value is<b>-1</b> which means "Auto".
        /// </remarks>
        [Category("Node Information Panel"), DefaultValue(-1)]
        public int NodeInformationBoxHeight { get; set; }

        /// <summary>
        /// Indicates whether a Text field is visible on the label of the node information box.
        /// </summary>
        /// <remarks>
        /// By default, the value is <b>false</b>.
        /// </remarks>
        [Category("Node Information Panel"), DefaultValue(false)]
        public bool ShowNodeInformationLabel { get; set; }

        /// <summary>
        /// Indicates whether the node information panel is visible.
        /// </summary>
        /// <remarks>
        /// By default, the value is <b>false</b>.
        /// </remarks>
        [Category("Node Information Panel"), DefaultValue(false)]
        public bool ShowNodeInformationBox { get; set; }

        /// <summary>
        /// Indicates whether the size of the node information panel can be adjusted by the user.
        /// </summary>
        [Category("Node Information Panel"), DefaultValue(false)]
        public bool NodeInformationVariableHeightAllowed { get; set; }

        /// <summary>
        /// Indicates whether the node information is displayed when the node is selected in the control's selected nodes list.
        /// </summary>
        /// <remarks>
        /// By default, the value is <b>false</b>.
        /// </remarks>
        [Category("Node Information Panel"), DefaultValue(false)]
        public bool UpdateNodeInformationFromSelectedList { get; set; }

        /// <summary>
        /// Indicates whether the node information is displayed when the node is selected in the control's nodes list box.
        /// </summary>
        /// <remarks>
        /// By default, the value is <b>true</b>.
        /// </remarks>
        [Category("Node Information Panel"), DefaultValue(true)]
        public bool UpdateNodeInformationFromNodesList { get; set; }

        /// <summary>
        /// Indicates whether the node information is displayed when the node is selected in the control's nodes trees.
        /// </summary>
        /// <remarks>
        /// By default, the value is <b>false</b>.
        /// </remarks>
        [Category("Node Information Panel"), DefaultValue(false)]
        public bool UpdateNodeInformationFromNodesTree { get; set; }

        /// <summary>
        /// Determines the time to wait before clearing the node information after a mouse leaves node
        /// that displays node information. In milliseconds.
        /// </summary>
        /// <remarks>
        /// By default, the value is <b>200</b>. This is a workaround for <a href="http://support.microsoft.com/?id=313055">KB article Q313055</a>.
        /// </remarks>
        [Category("Node Information Panel"), DefaultValue(200)]
        public int DelayForClearNodeInformation { get; set; }

        #endregion

        #region '"NodeIdentificationPanel" Category'

        /// <summary>
        /// Indicates whether a title is visible on the label of the node identification box.
        /// </summary>
        [Category("Node Identification Panel"), DefaultValue(false)]
        public bool ShowNodeIdentificationLabel { get; set; }

        /// <summary>
        /// Indicates whether the node identification panel is visible.
        /// </summary>
        [Category("Node Identification Panel"), DefaultValue(false)]
        public bool ShowNodeIdentificationBox { get; set; }

        #endregion

        #region '"Hint" Category'

        /// <summary>
        /// Color of the background of the hint that appears on the lower part of the control.
        /// </summary>
        /// <remarks>
        /// A typical color is <b>String</b> = <i>ActiveCaption</i>.
        /// </remarks>
        [Category("Hint"), DefaultValue(typeof(Color), "ActiveCaption")]
        public Color HintBackColor { get; set; }

        /// <summary>
        /// Color of the text of the hint that appears on the lower part of the control.
        /// </summary>
        /// <remarks>
        /// A typical color is <b>String</b> = <i>ActiveCaptionText</i>.
        /// </remarks>
        [Category("Hint"), DefaultValue(typeof(Color), "ActiveCaptionText")]
        public Color HintForeColor { get; set; }

        /// <summary>
        /// Determines the visual style of the icon that appears on the left of the hint, or <c>None</c> if no icon should be displayed.
        /// </summary>
        [CanBeNull]
        [Category("Hint")]
        public VisualStyleElement HintVisualStyle { get; set; }

        /// <summary>
        /// Indicates whether the italic font is used in the hints.
        /// </summary>
        [Category("Hint"), DefaultValue(true)]
        public bool HintUseItalic { get; set; }

        /// <summary>
        /// Maximum width of the each line in the hint.
        /// </summary>
        [Category("Hint"), DefaultValue(300)]
        public int HintMaximumWidth { get; set; }

        #endregion
    }
}
