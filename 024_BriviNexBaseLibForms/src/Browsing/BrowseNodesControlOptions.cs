namespace BriviNex.BaseLib.Forms.Browsing
{
    #region Using directives
#if (!(NET35 || NET40))
    using System.CodeDom.Compiler;
#endif
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Windows.Forms.VisualStyles;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Testing;
    #endregion


    /// <summary>
    /// Contains control options for the BrowseNodes Control.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class BrowseNodesControlOptions
    {
        /// <summary>
        /// Instantiates and initializes a new instance of the <see cref="BrowseNodesControlOptions"/> class.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public BrowseNodesControlOptions()
        {
            this.ResetPropertiesUsingDefaultAttributes(false);
            this.HintVisualStyle = VisualStyleElement.Header.Item.Hot;
        }


        // Form

        /// <summary>
        /// Indicates whether the OK button can be enabled only if one or more nodes are selected.
        /// </summary>
        /// <value>
        /// The default value is true.
        /// </value>
        [DefaultValue(true)]
        [Category("Form")]
        public bool EnabledOkButtonWhenNoSelected { get; set; }

        /// <summary>
        /// Indicates that the OK button is automatically clicked after a double click on a selectable item
        /// in single select mode.
        /// </summary>
        /// <value>
        /// The default value is true.
        /// </value>
        [DefaultValue(true)]
        [Category("Form")]
        public bool ClickOnOkButtonAfterDoubleClickInSingleSelect { get; set; }

        /// <summary>
        /// Indicates whether to show the status bar.
        /// </summary>
        [DefaultValue(true)]
        [Category("Form")]
        public bool ShowStatusBar { get; set; }

        /// <summary>
        /// Indicates whether to show the toolbar.
        /// </summary>
        [DefaultValue(true)]
        [Category("Form")]
        public bool ShowToolBar { get; set; }

        /// <summary>
        /// Gets or sets the height of a vertical toolbar.
        /// </summary>
        /// <value>
        /// The height in pixels. If -1, the height is automatically determined.
        /// </value>
        [DefaultValue(-1)]
        [Category("Form")]
        public int ToolBarVerticalHeight { get; set; }

        /// <summary>
        /// Gets or sets the width of a horizontal toolbar.
        /// </summary>
        /// <value>
        /// The width in pixels. If -1, the width is automatically determined.
        /// </value>
        [DefaultValue(-1)]
        [Category("Form")]
        public int ToolBarHorizontalWidth { get; set; }

        /// <summary>
        /// Indicates whether links are automatically clicked (that is, the information is being opened).
        /// </summary>
        /// <value>
        /// The default value is true.
        /// </value>
        [DefaultValue(true)]
        [Category("Form")]
        public bool LinkClickEnabled { get; set; }

        /// <summary>
        /// Indicates whether URLs in the node information box are detected and turned into links.
        /// </summary>
        /// <value>
        /// The default value is true.
        /// </value>
        [DefaultValue(true)]
        [Category("Form")]
        public bool DetectUrlsInRichTextBox { get; set; }

        /// <summary>
        /// Indicates whether to show the option to add new nodes from the nodes tree
        /// (only in a selected list that allows addition of branches).
        /// </summary>
        /// <value>
        /// The default value is false.
        /// </value>
        [DefaultValue(false)]
        [Category("Form")]
        public bool ShowAddNewBranches { get; set; }

        /// <summary>
        /// Indicates whether to show the option to add new nodes from the nodes list
        /// (only in a selected list that allows addition of leaves).
        /// </summary>
        /// <value>
        /// The default value is false.
        /// </value>
        [DefaultValue(false)]
        [Category("Form")]
        public bool ShowAddNewLeaves { get; set; }


        // Form - ShowAll

        /// <summary>
        /// Indicates whether to show all parts of the standard form of the control.
        /// </summary>
        /// <remarks>
        /// Getting <see cref="ShowAllParts"/> actually gets <see cref="ShowTreeWithBranches"/>,
        /// <see cref="ShowTreeWithLeaves"/>, <see cref="ShowListWithBranches"/>, <see cref="ShowListWithLeaves"/>,
        /// <see cref="ShowSelectedNodesList"/>, <see cref="ShowNodeInformationBox"/>, <see cref="ShowNodeInformationLabel"/>,
        /// <see cref="ShowBranchesFilter"/>, <see cref="ShowLeavesFilter"/>,
        /// <see cref="ShowAddNewBranches"/>, and <see cref="ShowAddNewLeaves"/>.
        /// Setting <see cref="ShowAllParts"/> actually sets those properties, except that
        /// <see cref="ShowNodeIdentificationBox"/> is set instead of <see cref="ShowNodeInformationBox"/>.
        /// </remarks>
        [DefaultValue(false)]
        [Category("Form")]
        public bool ShowAllParts
        {
            get { return this.ShowTreeWithBranches && this.ShowTreeWithLeaves &&
                        this.ShowListWithBranches && this.ShowListWithLeaves &&
                        this.ShowSelectedNodesList &&
                        this.ShowNodeInformationBox && this.ShowNodeInformationLabel &&
                        this.ShowBranchesFilter && this.ShowLeavesFilter &&
                        this.ShowAddNewBranches && this.ShowAddNewLeaves; }
            set
            {
                this.ShowTreeWithBranches = value;
                this.ShowTreeWithLeaves = value;
                this.ShowListWithBranches = value;
                this.ShowListWithLeaves = value;
                this.ShowSelectedNodesList = value;
                this.ShowNodeInformationLabel = value;
                this.ShowNodeIdentificationBox = value;
                this.ShowBranchesFilter = value;
                this.ShowLeavesFilter = value;
                this.ShowAddNewBranches = value;
                this.ShowAddNewLeaves = value;
            }
        }

        /// <summary>
        /// Indicates whether to show all parts and buttons of the standard form of the control.
        /// </summary>
        /// <remarks>
        /// Getting <see cref="ShowAll"/> actually gets <see cref="ShowAllParts"/>, <see cref="ListAllowAllViews"/>,
        /// and <see cref="SelectedListAllowAllViews"/>.
        /// Setting <see cref="ShowAll"/> actually sets all those properties.
        /// </remarks>
        [DefaultValue(false)]
        [Category("Form")]
        public bool ShowAll
        {
            get { return this.ShowAllParts && this.ListAllowAllViews && this.SelectedListAllowAllViews; }
            set
            {
                this.ShowAllParts = value;
                this.ListAllowAllViews = value;
                this.SelectedListAllowAllViews = value;
            }
        }


        // Form - Buttons

        /// <summary>
        /// Indicates whether to show the Up button.
        /// </summary>
        [DefaultValue(true)]
        [Category("Form")]
        public bool ShowUpButton { get; set; }

        /// <summary>
        /// Indicates whether to show the Refresh button.
        /// </summary>
        [DefaultValue(true)]
        [Category("Form")]
        public bool ShowRefreshButton { get; set; }

        /// <summary>
        /// Indicates whether to show the Backward button.
        /// </summary>
        [DefaultValue(true)]
        [Category("Form")]
        public bool ShowBackwardButton { get; set; }

        /// <summary>
        /// Indicates whether to show the Forward button.
        /// </summary>
        [DefaultValue(true)]
        [Category("Form")]
        public bool ShowForwardButton { get; set; }

        /// <summary>
        /// Indicates whether to show the Delete button.
        /// </summary>
        /// <remarks>
        /// Currently the button is only used in the SelectedNodesList.
        /// </remarks>
        [DefaultValue(false)]
        [Category("Form")]
        public bool ShowDeleteButton { get; set; }

        /// <summary>
        /// Indicates whether to show the Tools button.
        /// </summary>
        [DefaultValue(false)]
        [Category("Form")]
        public bool ShowToolsButton { get; set; }

        /// <summary>
        /// Indicates whether to show the button to show status information.
        /// </summary>
        /// <remarks>
        /// Currently the button is only used in the standard status strip.
        /// </remarks>
        [DefaultValue(false)]
        [Category("Form")]
        public bool ShowStatusInformation { get; set; }

        /// <summary>
        /// Indicates whether to show the button to stop an operation.
        /// </summary>
        /// <remarks>
        /// Currently the button is only used in the standard status strip.
        /// </remarks>
        [DefaultValue(true)]
        [Category("Form")]
        public bool ShowStopOperationButton { get; set; }


        // Form - Status Bar

        /// <summary>
        /// Indicates that the status lights are displayed in the status bar.
        /// </summary>
        /// <value>
        /// The default value is true.
        /// </value>
        [DefaultValue(true)]
        [Category("Form")]
        public bool ShowStatusLights { get; set; }

        /// <summary>
        /// Defines the delay of displaying the working text in the status bar, in milliseconds.
        /// </summary>
        /// <value>
        /// The default value is 500.
        /// </value>
        [DefaultValue(500)]
        [Category("Form")]
        public int DelayForDisplayingStatusText { get; set; }


        // Form - Toolbar

        /// <summary>
        /// Indicates where to position the toolbar (if showed at all).
        /// </summary>
        [DefaultValue(BrowseNodesToolBarLocation.TopOnForm)]
        [Category("Form")]
        public BrowseNodesToolBarLocation ToolBarLocation { get; set; }


        // Form - Working Text Box

        /// <summary>
        /// Specifies the delay for displaying the working text box, in milliseconds.
        /// </summary>
        /// <value>
        /// The delay in milliseconds. If 0 or negative, instantaneous display.
        /// </value>
        /// <remarks>
        /// The default value is 500.
        /// </remarks>
        [DefaultValue(500)]
        [Category("Form")]
        public int DelayForDisplayingWorkingText { get; set; }

        /// <summary>
        /// Specifies the delay for displaying the working text box after an operation of setting a new current path.
        /// </summary>
        /// <value>
        /// The delay in milliseconds. If 0 or negative, instantaneous display.
        /// </value>
        /// <remarks>
        /// The default value is 100.
        /// </remarks>
        [DefaultValue(100)]
        [Category("Form")]
        public int DelayForDisplayingWorkingTextAfterSetCurrentPath { get; set; }


        // Form - Splitter

        /// <summary>
        /// Sets the color of the splitter.
        /// </summary>
        [DefaultValue(typeof(Color), "Control")]
        [Category("Form")]
        public Color SplitterBackColor { get; set; }


        // Form Information Panel

        /// <summary>
        /// Gets or sets the height of the form information box, in pixels.
        /// </summary>
        /// <value>
        /// The height in pixels. If -1, the height is determined automatically.
        /// </value>
        [DefaultValue(-1)]
        [Category("Form Information Panel")]
        public int FormInformationBoxHeight { get; set; }

        /// <summary>
        /// Determines whether the form information label is visible or not.
        /// </summary>
        [DefaultValue(false)]
        [Category("Form Information Panel")]
        public bool ShowFormInformationLabel { get; set; }

        /// <summary>
        /// Determines whether the form information box is visible or not.
        /// </summary>
        [DefaultValue(false)]
        [Category("Form Information Panel")]
        public bool ShowFormInformationBox { get; set; }

        /// <summary>
        /// Indicates whether the height of the form information panel can vary or not.
        /// </summary>
        [DefaultValue(false)]
        [Category("Form Information Panel")]
        public bool FormInformationVariableHeightAllowed { get; set; }


        // Filters

        /// <summary>
        /// Indicates whether the filter buttons are always enabled.
        /// </summary>
        /// <value>
        /// The default value is true.
        /// </value>
        [DefaultValue(true)]
        [Category("Filters")]
        public bool BranchesFilterButtonsAlwaysEnabled { get; set; }

        /// <summary>
        /// Gets or sets the height of the grid, in pixels.
        /// </summary>
        /// <value>
        /// The height in pixels. If -1, the height is determined automatically.
        /// </value>
        [DefaultValue(-1)]
        [Category("Filters")]
        public int BranchesFilterGridHeight { get; set; }

        /// <summary>
        /// Gets or sets the minimum height of the grid, in pixels.
        /// </summary>
        /// <value>
        /// The height in pixels.
        /// </value>
        [DefaultValue(150)]
        [Category("Filters")]
        public int BranchesFilterGridMinimumHeight { get; set; }

        /// <summary>
        /// Gets or sets the height of the description panel, in pixels.
        /// </summary>
        /// <value>
        /// The height in pixels. If -1, the height is determined automatically. If 0, the panel is not visible.
        /// </value>
        [DefaultValue(0)]
        [Category("Filters")]
        public int BranchesFilterDescriptionHeight { get; set; }

        /// <summary>
        /// Specifies whether the height of the filter grid can vary or not.
        /// </summary>
        [DefaultValue(false)]
        [Category("Filters")]
        public bool BranchesFilterVariableHeightAllowed { get; set; }

        /// <summary>
        /// Indicates whether the filter buttons are always enabled.
        /// </summary>
        /// <value>
        /// The default value is true.
        /// </value>
        [DefaultValue(true)]
        [Category("Filters")]
        public bool LeavesFilterButtonsAlwaysEnabled { get; set; }

        /// <summary>
        /// Gets or sets the height of the grid, in pixels.
        /// </summary>
        /// <value>
        /// The height in pixels. If -1, the height is determined automatically.
        /// </value>
        [DefaultValue(-1)]
        [Category("Filters")]
        public int LeavesFilterGridHeight { get; set; }

        /// <summary>
        /// Gets or sets the minimum height of the grid, in pixels.
        /// </summary>
        /// <value>
        /// The height in pixels.
        /// </value>
        [DefaultValue(150)]
        [Category("Filters")]
        public int LeavesFilterGridMinimumHeight { get; set; }

        /// <summary>
        /// Gets or sets the height of the description panel, in pixels.
        /// </summary>
        /// <value>
        /// The height in pixels. If -1, the height is determined automatically. If 0, the panel is not visible.
        /// </value>
        [DefaultValue(0)]
        [Category("Filters")]
        public int LeavesFilterDescriptionHeight { get; set; }

        /// <summary>
        /// Specifies whether the height of the filter grid can vary or not.
        /// </summary>
        [DefaultValue(false)]
        [Category("Filters")]
        public bool LeavesFilterVariableHeightAllowed { get; set; }

        /// <summary>
        /// Indicates whether to show the filter description in the leaves filter.
        /// </summary>
        /// <value>
        /// The default value is false.
        /// </value>
        /// <remarks>
        /// If both the main description (<see cref="LeavesFilterDescriptionHeight"/>)
        /// and the label (<see cref="BrowseNodeInformationOptionsEx.CommonOptions.ShowLabel"/>) are showed,
        /// the position in the grid is used simultaneously.
        /// </remarks>
        [DefaultValue(false)]
        [Category("Filters")]
        public bool ShowLeavesFilterDescription { get; set; }

        /// <summary>
        /// Indicates whether to show the filter description in the branches filter.
        /// </summary>
        /// <value>
        /// The default value is false.
        /// </value>
        /// <remarks>
        /// If both the main description (<see cref="BranchesFilterDescriptionHeight"/>)
        /// and the label (<see cref="BrowseNodeInformationOptionsEx.CommonOptions.ShowLabel"/>) are showed,
        /// the position in the grid is used simultaneously.
        /// </remarks>
        [DefaultValue(false)]
        [Category("Filters")]
        public bool ShowBranchesFilterDescription { get; set; }

        /// <summary>
        /// Indicates the sort type of the properties in the properties grid control for the branches filter.
        /// </summary>
        [DefaultValue(PropertySort.Alphabetical)]
        [Category("Filters")]
        public PropertySort BranchesFilterPropertySort { get; set; }

        /// <summary>
        /// Indicates the sort type of the properties in the properties grid control for the leaves filter.
        /// </summary>
        [DefaultValue(PropertySort.Alphabetical)]
        [Category("Filters")]
        public PropertySort LeavesFilterPropertySort { get; set; }

        /// <summary>
        /// Specifies a position of the branch filter on a form.
        /// </summary>
        [DefaultValue(BrowseNodesFilterLocation.Bottom)]
        [Category("Filters")]
        public BrowseNodesFilterLocation BranchesFilterLocation { get; set; }

        /// <summary>
        /// Specifies a position of the leaf filter on a form.
        /// </summary>
        [DefaultValue(BrowseNodesFilterLocation.Bottom)]
        [Category("Filters")]
        public BrowseNodesFilterLocation LeavesFilterLocation { get; set; }

        /// <summary>
        /// Show the branches filter panel.
        /// </summary>
        [DefaultValue(false)]
        [Category("Filters")]
        public bool ShowBranchesFilter { get; set; }

        /// <summary>
        /// Show the branches filter toolbar.
        /// </summary>
        [DefaultValue(false)]
        [Category("Filters")]
        public bool ShowBranchesFilterToolBar { get; set; }

        /// <summary>
        /// Show the leaves filter panel.
        /// </summary>
        [DefaultValue(false)]
        [Category("Filters")]
        public bool ShowLeavesFilter { get; set; }

        /// <summary>
        /// Show the leaves filter toolbar.
        /// </summary>
        [DefaultValue(false)]
        [Category("Filters")]
        public bool ShowLeavesFilterToolBar { get; set; }


        // Nodes Tree

        /// <summary>
        /// Indicates that all top-level nodes will be expanded in the nodes tree control after showing the form.
        /// </summary>
        /// <value>
        /// The default value is true.
        /// </value>
        [DefaultValue(true)]
        [Category("Nodes Tree")]
        public bool ExpandFirstLevelAfterShowForm { get; set; }

        /// <summary>
        /// Indicates that the tree node on <see cref="BrowseNodeInformationOptions.MinimumLevel"/>
        /// in the current path will be expanded
        /// in the nodes tree control after <see cref="BriviNex.BaseLib.Forms.Browsing.BrowseNodesControl.BrowseNodesBegin"/> function call.
        /// </summary>
        /// <value>
        /// The default value is true.
        /// </value>
        [DefaultValue(true)]
        [Category("Nodes Tree")]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        public bool ExpandNodeOnMinimumLevelInCurrentPath { get; set; }

        /// <summary>
        /// Indicates that the last level in the current path will be expanded
        /// in the nodes tree control after showing the form.
        /// </summary>
        /// <value>
        /// The default value is false.
        /// </value>
        [DefaultValue(false)]
        [Category("Nodes Tree")]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        public bool ExpandLastLevelInCurrentPathAfterShowForm { get; set; }

        /// <summary>
        /// Gets or sets the maximum number of error messages that can be shown in the tool-tip for the nodes tree.
        /// </summary>
        [DefaultValue(1)]
        [Category("Nodes Tree")]
        public int MaxErrorMessageCountInToolTipInNodesTree { get; set; }

        /// <summary>
        /// Indicates whether node images are displayed in the nodes tree.
        /// </summary>
        /// <value>
        /// The default value is true.
        /// </value>
        [DefaultValue(true)]
        [Category("Nodes Tree")]
        public bool ShowImagesInNodesTree { get; set; }

        /// <summary>
        /// Indicates whether numbers of children in parentheses are displayed in the nodes tree.
        /// </summary>
        /// <value>
        /// The default value is true.
        /// </value>
        [DefaultValue(true)]
        [Category("Nodes Tree")]
        public bool ShowNumberOfChildrenInNodesTree { get; set; }

        /// <summary>
        /// Gets or sets an indicator of whether the nodes tree control with branches is added to form controls.
        /// </summary>
        /// <value>
        /// The default value is false.
        /// </value>
        [Category("Nodes Tree")]
        [DefaultValue(false)]
        public bool ShowTreeWithBranches { get; set; }

        /// <summary>
        /// Gets or sets an indicator of whether the nodes tree control with leaves is added to form controls.
        /// </summary>
        /// <value>
        /// The default value is false.
        /// </value>
        [DefaultValue(false)]
        [Category("Nodes Tree")]
        public bool ShowTreeWithLeaves { get; set; }

        /// <summary>
        /// Gets or sets an indicator of whether the Expand Level and Show Level buttons
        /// are added to form controls.
        /// </summary>
        /// <value>
        /// The default value is true.
        /// </value>
        [DefaultValue(true)]
        [Category("Nodes Tree")]
        public bool ShowTreeExpandAndShowThisLevelButtons { get; set; }

        /// <summary>
        /// Gets or sets an indicator of whether the identification label with text "Nodes Tree" is added to form controls.
        /// </summary>
        /// <value>
        /// The default value is true.
        /// </value>
        [Category("Nodes Tree")]
        [DefaultValue(true)]
        public bool ShowTreeLabel { get; set; }

        /// <summary>
        /// Gets or sets the minimum height of the nodes tree control, in pixels.
        /// </summary>
        /// <value>
        /// The height in pixels.
        /// </value>
        [Category("Nodes Tree")]
        [DefaultValue(150)]
        public int TreeBoxMinimumHeight { get; set; }

        /// <summary>
        /// Gets or sets the minimum width of the nodes tree control, in pixels.
        /// </summary>
        /// <value>
        /// The width in pixels.
        /// </value>
        [DefaultValue(150)]
        [Category("Nodes Tree")]
        public int TreeBoxMinimumWidth { get; set; }

        /// <summary>
        /// Gets or sets a specifier of how the font of the tree node that is being updated in the background
        /// should be modified in addition to what has been specified by appearance modification handlers.
        /// </summary>
        /// <value>
        /// One of the <see cref="FontStyle"/> values.
        /// The default value is <see cref="FontStyle.Regular"/>, meaning that no modification will occur.
        /// </value>
        [Category("Nodes Tree")]
        [DefaultValue(FontStyle.Regular)]
        public FontStyle TreeWorkingNodeAddFontStyle { get; set; }

        /// <summary>
        /// Gets or sets the background color of the tree node that is being updated in the background.
        /// </summary>
        /// <value>
        /// The color name. If the value is empty, background color of the tree node will not be modified.
        /// </value>
        [Category("Nodes Tree")]
        [DefaultValue(typeof(Color), "")]
        public Color TreeWorkingNodeBackColor { get; set; }

        /// <summary>
        /// Gets or sets the fore color of the tree node that is being updated in the background.
        /// </summary>
        /// <value>
        /// The color value. If the color value is empty, fore color of the tree node will not be modified.
        /// </value>
        [DefaultValue(typeof(Color), "Gray")]
        [Category("Nodes Tree")]
        public Color TreeWorkingNodeForeColor { get; set; }

        /// <summary>
        /// Gets or sets the width of the tree node box, in pixels.
        /// </summary>
        /// <value>
        /// The width in pixels. If -1, the width is determined automatically.
        /// </value>
        [Category("Nodes Tree")]
        [DefaultValue(Int32.MinValue)]
        public int TreeBoxWidth { get; set; }


        // Node List

        /// <summary>
        /// Gets or sets the maximum number of error messages to be shown in the tool-tip of the error panel
        /// for the nodes list.
        /// </summary>
        [DefaultValue(1)]
        [Category("Nodes List")]
        public int MaxErrorMessageCountInToolTipInNodesList { get; set; }

        /// <summary>
        /// Indicates whether node images are displayed in the nodes list.
        /// </summary>
        /// <value>
        /// The default value is true.
        /// </value>
        [DefaultValue(true)]
        [Category("Nodes List")]
        public bool ShowImagesInNodesList { get; set; }

        /// <summary>
        /// Gets or sets an indicator of whether the node list control with branches is added to form controls.
        /// </summary>
        /// <value>
        /// The default value is false.
        /// </value>
        [Category("Nodes List")]
        [DefaultValue(false)]
        public bool ShowListWithBranches { get; set; }

        /// <summary>
        /// Gets or sets an indicator of whether the node list control with leaves is added to form controls.
        /// </summary>
        /// <value>
        /// The default value is false.
        /// </value>
        [DefaultValue(false)]
        [Category("Nodes List")]
        public bool ShowListWithLeaves { get; set; }

        /// <summary>
        /// Gets or sets an indicator of whether the identification label with text "Nodes List" is added to form controls.
        /// </summary>
        /// <value>
        /// The default value is true.
        /// </value>
        [Category("Nodes List")]
        [DefaultValue(true)]
        public bool ShowListLabel { get; set; }

        /// <summary>
        /// Gets or sets an indicator whether a button to switch the list to the <see cref="View.Details"/> view
        /// will be displayed.
        /// </summary>
        /// <value>
        /// The default value is false.
        /// </value>
        [DefaultValue(false)]
        [Category("Nodes List")]
        public bool ListAllowViewDetails { get; set; }

        /// <summary>
        /// Gets or sets an indicator whether a button to switch the list to the <see cref="View.LargeIcon"/> view
        /// will be displayed.
        /// </summary>
        /// <value>
        /// The default value is false.
        /// </value>
        [DefaultValue(false)]
        [Category("Nodes List")]
        public bool ListAllowViewLargeIcon { get; set; }

        /// <summary>
        /// Gets or sets an indicator whether a button to switch the list to the <see cref="View.List"/> view
        /// will be displayed.
        /// </summary>
        /// <value>
        /// The default value is false.
        /// </value>
        [Category("Nodes List")]
        [DefaultValue(false)]
        public bool ListAllowViewList { get; set; }

        /// <summary>
        /// Gets or sets an indicator whether a button to switch the list to the <see cref="View.SmallIcon"/> view
        /// will be displayed.
        /// </summary>
        /// <value>
        /// The default value is false.
        /// </value>
        [DefaultValue(false)]
        [Category("Nodes List")]
        public bool ListAllowViewSmallIcon { get; set; }

        /// <summary>
        /// Gets or sets an indicator whether a button to switch the list to the <see cref="View.Tile"/> view
        /// will be displayed.
        /// </summary>
        /// <value>
        /// The default value is false.
        /// </value>
        [DefaultValue(false)]
        [Category("Nodes List")]
        public bool ListAllowViewTile { get; set; }

        /// <summary>
        /// Gets or sets an indicator whether the buttons to switch the list to other views
        /// will be displayed.
        /// </summary>
        /// <value>
        /// The default value is false.
        /// </value>
        [DefaultValue(false)]
        [Category("Nodes List")]
        public bool ListAllowAllViews
        {
            get { return this.ListAllowViewDetails && this.ListAllowViewLargeIcon && this.ListAllowViewList &&
                    this.ListAllowViewSmallIcon && this.ListAllowViewTile; }
            set
            {
                this.ListAllowViewDetails = value;
                this.ListAllowViewLargeIcon = value;
                this.ListAllowViewList = value;
                this.ListAllowViewSmallIcon = value;
                this.ListAllowViewTile = value;
            }
        }

        /// <summary>
        /// Gets or sets the minimum height of the nodes list control, in pixels.
        /// </summary>
        /// <value>
        /// The height in pixels.
        /// </value>
        [DefaultValue(150)]
        [Category("Nodes List")]
        public int ListBoxMinimumHeight { get; set; }

        /// <summary>
        /// Gets or sets the minimum width of the nodes list control, in pixels.
        /// </summary>
        /// <value>
        /// The width in pixels.
        /// </value>
        [DefaultValue(150)]
        [Category("Nodes List")]
        public int ListBoxMinimumWidth { get; set; }

        /// <summary>
        /// Gets or sets a specifier of how the font of the list node that is being updated in the background
        /// should be modified in addition to what has been specified by appearance modification handlers.
        /// </summary>
        /// <value>
        /// One of the <see cref="FontStyle"/> values.
        /// The default value is <see cref="FontStyle.Italic"/>.
        /// </value>
        [DefaultValue(FontStyle.Italic)]
        [Category("Nodes List")]
        public FontStyle ListWorkingNodeAddFontStyle { get; set; }

        /// <summary>
        /// Gets or sets the background color of the list node that is being updated in the background.
        /// </summary>
        /// <value>
        /// The color name. If the value is empty, background color of the list node will not be modified.
        /// </value>
        [DefaultValue(typeof(Color), "")]
        [Category("Nodes List")]
        public Color ListWorkingNodeBackColor { get; set; }

        /// <summary>
        /// Gets or sets the fore color of the list node that is being updated in the background.
        /// </summary>
        /// <value>
        /// The color value. If the color value is empty, fore color of the list node will not be modified.
        /// </value>
        [DefaultValue(typeof(Color), "Gray")]
        [Category("Nodes List")]
        public Color ListWorkingNodeForeColor { get; set; }

        /// <summary>
        /// Gets or sets the width of the node list control box, in pixels.
        /// </summary>
        /// <value>
        /// The width in pixels. If -1, the width is determined automatically.
        /// </value>
        [DefaultValue(Int32.MinValue)]
        [Category("Nodes List")]
        public int ListBoxWidth { get; set; }

        /// <summary>
        /// Indicates how the column header behaves when clicked.
        /// </summary>
        /// <value>
        /// One of the <see cref="ColumnHeaderStyle"/> values.
        /// The default value is <see cref="ColumnHeaderStyle.Clickable"/>.
        /// </value>
        [DefaultValue(ColumnHeaderStyle.Clickable)]
        [Category("Nodes List")]
        public ColumnHeaderStyle ListHeaderStyle { get; set; }

        /// <summary>
        /// Gets or sets an indicator that a button to switch the list among different views
        /// will be shown.
        /// </summary>
        /// <value>
        /// The default value is true.
        /// </value>
        [DefaultValue(true)]
        [Category("Nodes List")]
        public bool ShowListViewButton { get; set; }

        /// <summary>
        /// When no item is currently focused, indicates whether the first item in list view control is focused.
        /// </summary>
        /// <value>
        /// The default value is true.
        /// </value>
        [DefaultValue(true)]
        [Category("Nodes List")]
        [Description("Indicates whether first node is focused in list view control if no node is focused.")]
        public bool AutoSetFocusedFirstNodeInListView { get; set; }

        /// <summary>
        /// In single select mode, determines whether non-selectable tree nodes are forced to be displayed as selected.
        /// </summary>
        /// <value>
        /// The default value is true.
        /// </value>
        [DefaultValue(true)]
        [Category("Nodes List")]
        [Description("Indicates whether no selectable node is displayed as selected in list view control for single select mode.")]
        public bool NoSelectableItemsIsDisplayedAsSelectedInSingleSelect { get; set; }


        // Selected Nodes

        /// <summary>
        /// Gets or sets an indicator whether adding of selected nodes to the selected nodes list
        /// is allowed from the nodes tree.
        /// </summary>
        /// <value>
        /// A true value indicates that adding selected nodes to the selected list is allowed,
        /// a false value indicates that it is not allowed.
        /// </value>
        [DefaultValue(true)]
        [Category("Selected Nodes List")]
        public bool AllowAddSelectedNodeFromNodesTree { get; set; }

        /// <summary>
        /// Gets or sets an indicator whether adding of selected nodes to the selected nodes list
        /// is allowed from the nodes list.
        /// </summary>
        /// <value>
        /// A true value indicates that adding selected nodes to the selected list is allowed,
        /// a false value indicates that it is not allowed.
        /// </value>
        [DefaultValue(true)]
        [Category("Selected Nodes List")]
        public bool AllowAddSelectedNodesFromNodesList { get; set; }

        /// <summary>
        /// Gets or sets an indicator whether addition of the subtree of the nodes tree subtree to the selected nodes list is allowed or not.
        /// </summary>
        /// <value>
        /// A true value indicates that addition of subtree to the selected node list is allowed,
        /// and the branch filter panel is visible.
        /// A false value indicates that it is not allowed.
        /// </value>
        [DefaultValue(true)]
        [Category("Selected Nodes List")]
        public bool AllowAddSubtreeFromNodesTree { get; set; }

        /// <summary>
        /// Gets or sets an indicator whether addition of the subtree of the nodes list control is allowed or not.
        /// </summary>
        /// <value>
        /// A true value indicates that addition of subtree to the selected list is allowed,
        /// and the leaf filter panel is visible.
        /// A false value indicates that it is not allowed.
        /// </value>
        [DefaultValue(true)]
        [Category("Selected Nodes List")]
        public bool AllowAddSubtreeFromNodesList { get; set; }

        /// <summary>
        /// Gets or sets the kind of selectable nodes allowed to be in the selected nodes list.
        /// </summary>
        [DefaultValue(BrowseNodeKinds.All)]
        [Category("Selected Nodes List")]
        public BrowseNodeKinds AllowedSelectableKinds { get; set; }

        /// <summary>
        /// Gets or sets the maximum number of error messages that can be shown in the tool-tip for the selected node list.
        /// </summary>
        [DefaultValue(1)]
        [Category("Selected Nodes List")]
        public int MaxErrorMessageCountInToolTipInSelectedNodesList { get; set; }

        /// <summary>
        /// Gets or sets an indicator whether the button for addition of a whole subtree is added to forms controls or not.
        /// </summary>
        /// <value>
        /// The default value is true.
        /// </value>
        [DefaultValue(true)]
        [Category("Selected Nodes List")]
        public bool ShowAddSubtreeButton { get; set; }

        /// <summary>
        /// Determines whether to show the path of the selected nodes in a tool-tip.
        /// </summary>
        [DefaultValue(false)]
        [Category("Selected Nodes List")]
        public bool ShowNodePathInToolTip { get; set; }

        /// <summary>
        /// Gets or sets an indicator whether the selected branches should be displayed first.
        /// </summary>
        /// <value>
        /// The default value is false.
        /// </value>
        [DefaultValue(false)]
        [Category("Selected Nodes List")]
        public bool SortSelectedBranchesFirst { get; set; }

        /// <summary>
        /// Gets or sets an indicator of whether node images are displayed in the selected nodes list.
        /// </summary>
        /// <value>
        /// The default value is true.
        /// </value>
        [DefaultValue(true)]
        [Category("Selected Nodes List")]
        public bool ShowImagesInSelectedNodesList { get; set; }

        /// <summary>
        /// Gets or sets an indicator of whether the selected node list control is displayed or not.
        /// </summary>
        /// <value>
        /// The default value is false.
        /// </value>
        [DefaultValue(false)]
        [Category("Selected Nodes List")]
        public bool ShowSelectedNodesList { get; set; }

        /// <summary>
        /// Gets or sets an indicator whether a label is displayed above the selected list panel
        /// to indicate the purpose of the panel.
        /// </summary>
        /// <value>
        /// The default value is true.
        /// </value>
        [DefaultValue(true)]
        [Category("Selected Nodes List")]
        public bool ShowSelectedNodesListLabel { get; set; }

        /// <summary>
        /// Gets or sets an indicator whether the button to switch the selected list to other views is displayed or not.
        /// </summary>
        /// <value>
        /// The default value is true.
        /// </value>
        [DefaultValue(true)]
        [Category("Selected Nodes List")]
        public bool ShowSelectedNodesListViewButton { get; set; }

        /// <summary>
        /// Gets or sets an indicator whether a button to switch the selected list to the <see cref="View.Details"/>
        /// view will be displayed.
        /// </summary>
        /// <value>
        /// The default value is false.
        /// </value>
        [Category("Selected Nodes List")]
        [DefaultValue(false)]
        public bool SelectedListAllowViewDetails { get; set; }

        /// <summary>
        /// Gets or sets an indicator whether a button to switch the selected list to the
        /// <see cref="View.LargeIcon"/> view will be displayed.
        /// </summary>
        /// <value>
        /// The default value is false.
        /// </value>
        [Category("Selected Nodes List")]
        [DefaultValue(false)]
        public bool SelectedListAllowViewLargeIcon { get; set; }

        /// <summary>
        /// Gets or sets an indicator whether a button to switch the selected list to the <see cref="View.List"/>
        /// view will be displayed.
        /// </summary>
        /// <value>
        /// The default value is false.
        /// </value>
        [Category("Selected Nodes List")]
        [DefaultValue(false)]
        public bool SelectedListAllowViewList { get; set; }

        /// <summary>
        /// Gets or sets an indicator whether a button to switch the selected list to the <see cref="View.SmallIcon"/>
        /// view will be displayed.
        /// </summary>
        /// <value>
        /// The default value is false.
        /// </value>
        [Category("Selected Nodes List")]
        [DefaultValue(false)]
        public bool SelectedListAllowViewSmallIcon { get; set; }

        /// <summary>
        /// Gets or sets an indicator whether a button to switch the selected list to the <see cref="View.Tile"/>
        /// view will be displayed.
        /// </summary>
        /// <value>
        /// The default value is false.
        /// </value>
        [Category("Selected Nodes List")]
        [DefaultValue(false)]
        public bool SelectedListAllowViewTile { get; set; }

        /// <summary>
        /// Gets or sets an indicator whether buttons to switch the selected list to other views will be displayed.
        /// </summary>
        /// <value>
        /// The default value is false.
        /// </value>
        [Category("Selected Nodes List")]
        [DefaultValue(false)]
        public bool SelectedListAllowAllViews
        {
            get { return this.SelectedListAllowViewDetails && this.SelectedListAllowViewLargeIcon && this.SelectedListAllowViewList &&
                    this.SelectedListAllowViewSmallIcon && this.SelectedListAllowViewTile; }
            set
            {
                this.SelectedListAllowViewDetails = value;
                this.SelectedListAllowViewLargeIcon = value;
                this.SelectedListAllowViewList = value;
                this.SelectedListAllowViewSmallIcon = value;
                this.SelectedListAllowViewTile = value;
            }
        }

        /// <summary>
        /// Gets or sets the minimum height of the selected nodes list control, in pixels.
        /// </summary>
        /// <value>
        /// The height in pixels.
        /// </value>
        [Category("Selected Nodes List")]
        [DefaultValue(150)]
        public int SelectedListBoxMinimumHeight { get; set; }

        /// <summary>
        /// Gets or sets the minimum width of the selected nodes list control, in pixels.
        /// </summary>
        /// <value>
        /// The width in pixels.
        /// </value>
        [Category("Selected Nodes List")]
        [DefaultValue(150)]
        public int SelectedListBoxMinimumWidth { get; set; }

        /// <summary>
        /// Gets or sets the image index for the subtree addition button.
        /// </summary>
        /// <remarks>
        /// The valid values are "0" and "1" indicating the first or the second icon button in a standard library.
        /// </remarks>
        [DefaultValue(1)]
        [Category("Selected Nodes List")]
        public int AddSubtreeIconIndex0Or1 { get; set; }

        /// <summary>
        /// Gets or sets an indicator whether the selected node list control should be added
        /// on the right of the nodes list controls instead under nodes list controls.
        /// </summary>
        /// <value>
        /// The default value is true.
        /// </value>
        [DefaultValue(true)]
        [Category("Selected Nodes List")]
        public bool SelectedListBoxOnRight { get; set; }

        /// <summary>
        /// Gets or sets the width of the list box of the active nodes, in pixels.
        /// </summary>
        /// <value>
        /// The width in pixels. If -1, the width is determined automatically.
        /// </value>
        [DefaultValue(Int32.MinValue)]
        [Category("Selected Nodes List")]
        public int SelectedBoxWidth { get; set; }

        /// <summary>
        /// Indicates how the header of the selected list behaves when clicked.
        /// </summary>
        /// <value>
        /// One of the <see cref="ColumnHeaderStyle"/> values.
        /// The default value is <see cref="ColumnHeaderStyle.Clickable"/>.
        /// </value>
        [DefaultValue(ColumnHeaderStyle.Clickable)]
        [Category("Selected Nodes List")]
        public ColumnHeaderStyle SelectedHeaderStyle { get; set; }

        /// <summary>
        /// Gets or sets an indicator of whether the height of the selected list is allowed to vary,
        /// using the on-screen space when necessary.
        /// </summary>
        /// <value>
        /// The default value is true.
        /// </value>
        [DefaultValue(true)]
        [Category("Selected Nodes List")]
        public bool SelectedListVariableHeightAllowed { get; set; }


        // Error panel

        /// <summary>
        /// Gets or sets an indicator whether all error messages are cleared when a click occurs in nodes list control
        /// or nodes tree control.
        /// </summary>
        /// <value>
        /// The default value is false.
        /// </value>
        [DefaultValue(false)]
        [Category("Error Panel")]
        public bool ClearErrorsBoxAfterClickInNodesListOrTree { get; set; }

        /// <summary>
        /// Gets or sets the height of the error message list box, in pixels.
        /// </summary>
        /// <value>
        /// The height in pixels. If -1, the height is determined automatically.
        /// </value>
        [DefaultValue(-1)]
        [Category("Error Panel")]
        public int ErrorsBoxHeight { get; set; }

        /// <summary>
        /// Determines whether the errors label is visible or not.
        /// </summary>
        [DefaultValue(false)]
        [Category("Error Panel")]
        public bool ShowErrorsLabel { get; set; }

        /// <summary>
        /// Determines whether the error panel is visible or not.
        /// </summary>
        /// <value>
        /// The default value is true.
        /// </value>
        [DefaultValue(true)]
        [Category("Error Panel")]
        public bool ShowErrorsBox { get; set; }

        /// <summary>
        /// Gets or sets the background color of the error message panel when error messages are displayed there.
        /// </summary>
        /// <value>
        /// The default value is the "Yellow".
        /// </value>
        [Category("Error Panel")]
        [DefaultValue(typeof(Color), "Yellow")]
        public Color ErrorBackColor { get; set; }

        /// <summary>
        /// Gets or sets the background color of the error message panel when warning messages are displayed there.
        /// </summary>
        /// <value>
        /// The default value is the "Control" .
        /// </value>
        [Category("Error Panel")]
        [DefaultValue(typeof(Color), "Control")]
        public Color WarningBackColor { get; set; }

        /// <summary>
        /// Gets or sets the background color of the error message panel when no error messages are displayed
        /// in the panel.
        /// </summary>
        /// <value>
        /// The color name. If that value is empty, no modification of the background color occurs.
        /// </value>
        [DefaultValue(typeof(Color), "")]
        [Category("Error Panel")]
        public Color NoErrorBackColor { get; set; }

        /// <summary>
        /// Gets or sets the location of error buttons on the error panel.
        /// </summary>
        [DefaultValue(typeof(BrowseNodesErrorButtonsLocation), "Left")]
        [Category("Error Panel")]
        public BrowseNodesErrorButtonsLocation ErrorButtonsLocation { get; set; }

        /// <summary>
        /// Indicates whether the height of the error panel variable or not.
        /// </summary>
        /// <value>
        /// The default value is false.
        /// </value>
        [DefaultValue(false)]
        [Category("Error Panel")]
        public bool ErrorsBoxVariableHeightAllowed { get; set; }


        // Node Information Panel

        /// <summary>
        /// Gets or sets the height of the node information box, in pixels.
        /// </summary>
        /// <value>
        /// The height in pixels. If -1, the height is determined automatically.
        /// </value>
        [DefaultValue(-1)]
        [Category("Node Information Panel")]
        public int NodeInformationBoxHeight { get; set; }

        /// <summary>
        /// Determines whether the node information label is visible or not.
        /// </summary>
        [Category("Node Information Panel")]
        [DefaultValue(false)]
        public bool ShowNodeInformationLabel { get; set; }

        /// <summary>
        /// Determines whether the node information box is visible or not.
        /// </summary>
        /// <value>
        /// The default value is false.
        /// </value>
        [Category("Node Information Panel")]
        [DefaultValue(false)]
        public bool ShowNodeInformationBox { get; set; }

        /// <summary>
        /// Indicates whether the height of the node details panel is variable or not.
        /// </summary>
        /// <value>
        /// The default value is false.
        /// </value>
        [DefaultValue(false)]
        [Category("Node Information Panel")]
        public bool NodeInformationVariableHeightAllowed { get; set; }

        /// <summary>
        /// Gets or sets whether the node information panel
        /// is updated from the selected list.
        /// </summary>
        /// <value>
        /// The default value is false.
        /// </value>
        [DefaultValue(false)]
        [Category("Node Information Panel")]
        public bool UpdateNodeInformationFromSelectedList { get; set; }

        /// <summary>
        /// Gets or sets whether the node information panel
        /// is updated from the nodes list.
        /// </summary>
        /// <value>
        /// The default value is true.
        /// </value>
        [DefaultValue(true)]
        [Category("Node Information Panel")]
        public bool UpdateNodeInformationFromNodesList { get; set; }

        /// <summary>
        /// Gets or sets whether the node information panel
        /// is updated from the nodes tree.
        /// </summary>
        /// <value>
        /// The default value is false.
        /// </value>
        [Category("Node Information Panel")]
        [DefaultValue(false)]
        public bool UpdateNodeInformationFromNodesTree { get; set; }

        /// <summary>
        /// Gets or sets the delay for clearing node information panel.
        /// </summary>
        /// <value>
        /// The delay in milliseconds.
        /// The default value is 200.
        /// </value>
        [Category("Node Information Panel")]
        [DefaultValue(200)]
        public int DelayForClearNodeInformation { get; set; }


        // Node Identification Panel

        /// <summary>
        /// Determines whether the node identification label is visible or not.
        /// </summary>
        [DefaultValue(false)]
        [Category("Node Identification Panel")]
        public bool ShowNodeIdentificationLabel { get; set; }

        /// <summary>
        /// Determines whether the node identification panel is visible or not.
        /// </summary>
        [DefaultValue(false)]
        [Category("Node Identification Panel")]
        public bool ShowNodeIdentificationBox { get; set; }


        // Hint

        /// <summary>
        /// Gets or sets the hint (tool-tip) background color.
        /// </summary>
        [Category("Hint")]
        [DefaultValue(typeof(Color), "ActiveCaption")]
        public Color HintBackColor { get; set; }

        /// <summary>
        /// Gets or sets the hint (tool-tip) foreground (text) color.
        /// </summary>
        [DefaultValue(typeof(Color), "ActiveCaptionText")]
        [Category("Hint")]
        public Color HintForeColor { get; set; }

        /// <summary>
        /// Gets or sets the visual style element of the node hint when visual styles are used.
        /// </summary>
        /// <remarks>
        /// If null is specified, or visual styles are not used, <see cref="HintBackColor"/> and
        /// <see cref="HintForeColor"/> will be used instead.
        /// </remarks>
        [Category("Hint")]
        [CanBeNull]
        public VisualStyleElement HintVisualStyle { get; set; }

        /// <summary>
        /// Gets or sets a value indicating that italic fonts will be sometimes used for the text hint
        /// on the node position, for example when the node cannot be entered as a current node.
        /// </summary>
        [DefaultValue(true)]
        [Category("Hint")]
        public bool HintUseItalic { get; set; }

        /// <summary>
        /// Specifies the maximum width of the text panel in the displayed hint.
        /// </summary>
        [DefaultValue(300)]
        [Category("Hint")]
        public int HintMaximumWidth { get; set; }
    }
}
