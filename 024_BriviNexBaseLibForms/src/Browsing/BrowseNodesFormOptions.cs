using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Describes the parameters used by the <see cref="BrowseNodesForm"/>.
    /// </summary>
    public class BrowseNodesFormOptions
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public BrowseNodesFormOptions()
        {
            // Auto-properties start at false, 0 or Color.Empty, and the DefaultValue attributes do
            // not set anything on their own. This call is what lines the initial values up with
            // the attributes, including the ones whose default is true or 500.
            this.ResetPropsUsingDefaultAttributes(false);
        }

        #region Properties

        #region Form layout

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if the toolbar will be shown
        /// </summary>
        [DefaultValue(true)]
        [Category("Form")]
        public bool ShowToolBar { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines the height of the toolbar when it is placed vertically
        /// </summary>
        [DefaultValue((-1))]
        [Category("Form")]
        public int ToolBarVerticalHeight { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines the width of the toolbar when it is placed horizontally
        /// </summary>
        [DefaultValue((-1))]
        [Category("Form")]
        public int ToolBarHorizontalWidth { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if the status bar will be shown
        /// </summary>
        [DefaultValue(true)]
        [Category("Form")]
        public bool ShowStatusBar { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if the ok button will be enabled when no node selected.
        /// </summary>
        [DefaultValue(true)]
        [Category("Form")]
        public bool EnabledOkButtonWhenNoSelected { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if enabled open http or https links in RicTextBox
        /// </summary>
        [DefaultValue(true)]
        [Category("Form")]
        public bool LinkClickEnabled { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if display http and https links in the RichTextBox control as clickable links to the destination
        /// </summary>
        [DefaultValue(true)]
        [Category("Form")]
        public bool DetectUrlsInRichTextBox { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines whether to display all parts of the form.
        /// </summary>
        [DefaultValue((false))]
        [Category("Form")]
        public bool ShowAllParts
        {
            // Composite switch with no storage of its own. Its value is derived entirely from the
            // individual part flags.
            get
            {
                // Returns true only when every listed part flag is true. With the defaults, most
                // of these flags are false, so this reads false.
                return ShowTreeWithBranches && ShowTreeWithLeaves && ShowListWithBranches && ShowListWithLeaves &&
                       ShowSelectedNodesList && ShowNodeInformationBox && ShowNodeInformationLabel &&
                       ShowBranchesFilter && ShowLeavesFilter && ShowAddNewBranches && ShowAddNewLeaves;
            }
            // Writes the same value to every part flag, so setting false hides all of them at
            // once.
            set
            {
                // The order of these assignments does not matter. Each one is an independent
                // auto-property.
                ShowTreeWithBranches = value;
                ShowTreeWithLeaves = value;
                ShowListWithBranches = value;
                ShowListWithLeaves = value;
                ShowSelectedNodesList = value;
                ShowNodeInformationBox = value;
                ShowNodeInformationLabel = value;
                ShowNodeIdentificationBox = value;
                ShowBranchesFilter = value;
                ShowLeavesFilter = value;
                ShowAddNewBranches = value;
                ShowAddNewLeaves = value;
            }
        }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if the part for adding new branches will be shown.
        /// </summary>
        [DefaultValue((false))]
        [Category("Form")]
        public bool ShowAddNewBranches { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if the part for adding new leaves will be shown.
        /// </summary>
        [DefaultValue((false))]
        [Category("Form")]
        public bool ShowAddNewLeaves { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines whether to display all views in structure lists.
        /// </summary>
        [DefaultValue((false))]
        [Category("Form")]
        public bool ShowAll
        {
            // Broader switch: all form parts plus every view in both lists.
            get
            {
                // True only if the parts switch and both view-permission switches are all true.
                return ShowAllParts && ListAllowAllViews && SelectedListAllowAllViews;
            }
            // Setting this value fans out through three other composite setters. Together they
            // touch every part flag and all ten view-permission flags.
            set
            {
                // Assigning ShowAllParts here sets all of its individual part flags as well.
                ShowAllParts = value;
                ListAllowAllViews = value;
                SelectedListAllowAllViews = value;
            }
        }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines form height
        /// </summary>
        [DefaultValue((-1))]
        [Category("Form")]
        public int FormHeight { get; set; }


        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines form width
        /// </summary>
        [DefaultValue((-1))]
        [Category("Form")]
        public int FormWidth { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines minimum form height
        /// </summary>
        [DefaultValue((-1))]
        [Category("Form")]
        public int FormMinimumHeight { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines minimum form width
        /// </summary>
        [DefaultValue((-1))]
        [Category("Form")]
        public int FormMinimumWidth { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if the "Up" button will be shown in the toolbar.
        /// </summary>
        [DefaultValue(true)]
        [Category("Form")]
        public bool ShowUpButton { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if the "Refresh" button will be shown in the toolbar.
        /// </summary>
        [DefaultValue(true)]
        [Category("Form")]
        public bool ShowRefreshButton { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if the "Delete" button will be show in the toolbar.
        /// </summary>
        [DefaultValue(false)]
        [Category("Form")]
        public bool ShowDeleteButton { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if the status information will be shown
        /// </summary>
        [DefaultValue(false)]
        [Category("Form")]
        public bool ShowStatusInformation { get; set; }

        /// <summary>
        /// Gets/sets a value that determines the delay in milliseconds before displaying status text
        /// </summary>
        [DefaultValue(500)]
        [Category("Form")]
        public int DelayForDisplayingStatusText { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines the location of the toolbar
        /// </summary>
        [DefaultValue(BrowseNodesToolBarLocation.TopOnForm)]
        [Category("Form")]
        public BrowseNodesToolBarLocation ToolBarLocation { get; set; }

        /// <summary>
        /// Gets/sets a value that determines the delay in milliseconds before displaying working text with delay in Status Information box
        /// </summary>
        [DefaultValue(500)]
        [Category("Form")]
        public int DelayForDisplayingWorkingText { get; set; }

        /// <summary>
        /// Gets/sets a value that determines the delay in milliseconds before displaying working text with delay in Status Information box after calling <see cref="BrowseNodesForm.SetCurrentPath"/>
        /// </summary>
        [DefaultValue(100)]
        [Category("Form")]
        public int DelayForDisplayingWorkingTextAfterSetCurrentPath { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines form inform box height
        /// </summary>
        [DefaultValue((-1))]
        [Category("Form Information Panel")]
        public int FormInformationBoxHeight { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if form inform label will be show.
        /// </summary>
        [DefaultValue((false))]
        [Category("Form Information Panel")]
        public bool ShowFormInformationLabel { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if form inform box will be show.
        /// </summary>
        [DefaultValue((false))]
        [Category("Form Information Panel")]
        public bool ShowFormInformationBox { get; set; }

        #endregion

        #region Filters options

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> If <c>true</c> Filter button (Search) is always enabled. If <c>false</c> Filter button (Search) is enabled only when result of search would bring different number of nodes than is present in the Nodes List.
        /// </summary>
        [DefaultValue((true))]
        [Category("Filters")]
        public bool BranchesFilterButtonsAlwaysEnabled { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines BranchesFilter grid height
        /// </summary>
        [DefaultValue((-1))]
        [Category("Filters")]
        public int BranchesFilterGridHeight { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines BranchesFilter description height.
        /// </summary>
        [DefaultValue((0))]
        [Category("Filters")]
        public int BranchesFilterDescriptionHeight { get; set; }


        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> If <c>true</c> Filter button (Search) is always enabled. If <c>false</c> Filter button (Search) is enabled only when result of search would bring different number of nodes than is present in the Nodes List.
        /// </summary>
        [DefaultValue((true))]
        [Category("Filters")]
        public bool LeavesFilterButtonsAlwaysEnabled { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines LeavesFilter grid height
        /// </summary>
        [DefaultValue((-1))]
        [Category("Filters")]
        public int LeavesFilterGridHeight { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines LeavesFilter description height.
        /// </summary>
        [DefaultValue((0))]
        [Category("Filters")]
        public int LeavesFilterDescriptionHeight { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if has been show LeavesFilter description.
        /// </summary>
        [DefaultValue((false))]
        [Category("Filters")]
        public bool ShowLeavesFilterDescription { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if has been show BranchesFilter description.
        /// </summary>
        [DefaultValue((false))]
        [Category("Filters")]
        public bool ShowBranchesFilterDescription { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines BranchesFilter PropertySort
        /// </summary>
        [DefaultValue((PropertySort.Alphabetical))]
        [Category("Filters")]
        public PropertySort BranchesFilterPropertySort { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines LeavesFilter PropertySort
        /// </summary>
        [DefaultValue((PropertySort.Alphabetical))]
        [Category("Filters")]
        public PropertySort LeavesFilterPropertySort { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines BranchesFilter location
        /// </summary>
        [DefaultValue((BrowseNodesFilterLocation.Bottom))]
        [Category("Filters")]
        public BrowseNodesFilterLocation BranchesFilterLocation { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines LeavesFilter location
        /// </summary>
        [DefaultValue((BrowseNodesFilterLocation.Bottom))]
        [Category("Filters")]
        public BrowseNodesFilterLocation LeavesFilterLocation { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if the BranchesFilter will be show.
        /// </summary>
        [DefaultValue((false))]
        [Category("Filters")]
        public bool ShowBranchesFilter { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if the toolbar for BranchesFilter will be show.
        /// </summary>
        [DefaultValue((false))]
        [Category("Filters")]
        public bool ShowBranchesFilterToolBar { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if the LeavesFilter will be show.
        /// </summary>
        [DefaultValue((false))]
        [Category("Filters")]
        public bool ShowLeavesFilter { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if the toolbar for LeavesFilter will be show.
        /// </summary>
        [DefaultValue((false))]
        [Category("Filters")]
        public bool ShowLeavesFilterToolBar { get; set; }

        #endregion

        #region Nodes Tree options

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if to expand first level after showing form
        /// </summary>
        [DefaultValue((true))]
        [Category("Nodes Tree")]
        public bool ExpandFirstLevelAfterShowForm { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if to expand node on minimum level in current path
        /// </summary>
        [DefaultValue((true))]
        [Category("Nodes Tree")]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "InCurrentPath")]
        public bool ExpandNodeOnMinimumLevelInCurrentPath { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if to expand last level in current path
        /// </summary>
        [DefaultValue((false))]
        [Category("Nodes Tree")]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "InCurrentPath")]
        public bool ExpandLastLevelInCurrentPathAfterShowForm { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines maximum count of error messages shown in tooltip
        /// </summary>
        [DefaultValue((1))]
        [Category("Nodes Tree")]
        public int MaxErrorMessageCountInToolTipInNodesTree { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if show images.
        /// </summary>
        [DefaultValue((true))]
        [Category("Nodes Tree")]
        public bool ShowImagesInNodesTree { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if the node tree with branches will be show.
        /// </summary>
        [DefaultValue((false))]
        [Category("Nodes Tree")]
        public bool ShowTreeWithBranches { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if the node tree with leaves will be show.
        /// </summary>
        [DefaultValue((false))]
        [Category("Nodes Tree")]
        public bool ShowTreeWithLeaves { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines minimum tree box height
        /// </summary>
        [DefaultValue((150))]
        [Category("Nodes Tree")]
        public int TreeBoxMinimumHeight { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines minimum tree box width
        /// </summary>
        [DefaultValue((150))]
        [Category("Nodes Tree")]
        public int TreeBoxMinimumWidth { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines font style of tree working node
        /// </summary>
        [DefaultValue((FontStyle.Regular))]
        [Category("Nodes Tree")]
        public FontStyle TreeWorkingNodeAddFontStyle { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines back color of tree working node 
        /// </summary>
        [DefaultValue(typeof(Color), "")]
        [Category("Nodes Tree")]
        public Color TreeWorkingNodeBackColor { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines fore color of tree working node
        /// </summary>
        [DefaultValue(typeof(Color), "Gray")]
        [Category("Nodes Tree")]
        public Color TreeWorkingNodeForeColor { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines width of box with nodes tree
        /// </summary>
        [DefaultValue(Int32.MinValue)]
        [Category("Nodes Tree")]
        public int TreeBoxWidth { get; set; }

        #endregion

        #region Nodes List options

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines maximum count of error messages shown in tooltip
        /// </summary>
        [DefaultValue((1))]
        [Category("Nodes List")]
        public int MaxErrorMessageCountInToolTipInNodesList { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if show images.
        /// </summary>
        [DefaultValue((true))]
        [Category("Nodes List")]
        public bool ShowImagesInNodesList { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if the list with branches will be show.
        /// </summary>
        [DefaultValue((false))]
        [Category("Nodes List")]
        public bool ShowListWithBranches { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if the list with leaves will be show.
        /// </summary>
        [DefaultValue((false))]
        [Category("Nodes List")]
        public bool ShowListWithLeaves { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if detail view is allowed. If <c>false</c>, the detail view is not allowed, regardless of what <see cref="BrowseNodesFormOptions"/> is set to.
        /// </summary>
        [DefaultValue((false))]
        [Category("Nodes List")]
        public bool ListAllowViewDetails { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if large icon view is allowed. If <c>false</c>, the large icon view is not allowed, regardless of what <see cref="BrowseNodesFormOptions"/> is set to.
        /// </summary>
        [DefaultValue((false))]
        [Category("Nodes List")]
        public bool ListAllowViewLargeIcon { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if the list view is allowed. If <c>false</c>, the list view is not allowed, regardless of what <see cref="BrowseNodesFormOptions"/> is set to.
        /// </summary>
        [DefaultValue((false))]
        [Category("Nodes List")]
        public bool ListAllowViewList { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if the small icon view is allowed. If <c>false</c>, the small icon view is not allowed, regardless of what <see cref="BrowseNodesFormOptions"/> is set to.
        /// </summary>
        [DefaultValue((false))]
        [Category("Nodes List")]
        public bool ListAllowViewSmallIcon { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if the tile view is allowed. If <c>false</c>, the tile view is not allowed, regardless of what <see cref="BrowseNodesFormOptions"/> is set to.
        /// </summary>
        [DefaultValue((false))]
        [Category("Nodes List")]
        public bool ListAllowViewTile { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if all views are allowed.
        /// </summary>
        [DefaultValue((false))]
        [Category("Nodes List")]
        public bool ListAllowAllViews
        {
            // Composite over the five view permissions of the nodes list. It has no storage of its
            // own.
            get
            {
                // False as soon as any single view is disallowed. With every default being false,
                // this reads false.
                return ListAllowViewDetails && ListAllowViewLargeIcon && ListAllowViewList && ListAllowViewSmallIcon &&
                       ListAllowViewTile;
            }
            // Writes the same value to all five view permissions. ListDefaultView is not changed.
            set
            {
                // Individual view flags can still be changed after this setter runs, which makes
                // the getter false again.
                ListAllowViewDetails = value;
                ListAllowViewLargeIcon = value;
                ListAllowViewList = value;
                ListAllowViewSmallIcon = value;
                ListAllowViewTile = value;
            }
        }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines default view used in the nodes list
        /// </summary>
        [DefaultValue((View.Details))]
        [Category("Nodes List")]
        public View ListDefaultView { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines minimum box height with list
        /// </summary>
        [DefaultValue((150))]
        [Category("Nodes List")]
        public int ListBoxMinimumHeight { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines minimum box width with list
        /// </summary>
        [DefaultValue((150))]
        [Category("Nodes List")]
        public int ListBoxMinimumWidth { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines font style of working node
        /// </summary>
        [DefaultValue((FontStyle.Italic))]
        [Category("Nodes List")]
        public FontStyle ListWorkingNodeAddFontStyle { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines back color of working node
        /// </summary>
        [DefaultValue(typeof(Color), "")]
        [Category("Nodes List")]
        public Color ListWorkingNodeBackColor { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines fore color of working node
        /// </summary>
        [DefaultValue(typeof(Color), "Gray")]
        [Category("Nodes List")]
        public Color ListWorkingNodeForeColor { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines width of box with nodes list
        /// </summary>
        [DefaultValue(Int32.MinValue)]
        [Category("Nodes List")]
        public int ListBoxWidth { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines header style of nodes list
        /// </summary>
        [DefaultValue(ColumnHeaderStyle.Nonclickable)]
        [Category("Nodes List")]
        public ColumnHeaderStyle ListHeaderStyle { get; set; }

        #endregion

        #region Selected Nodes List options

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if user allows add selected nodes from node tree
        /// </summary>
        [DefaultValue((true))]
        [Category("Selected Nodes List")]
        public bool AllowAddSelectedNodeFromNodesTree { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if user allows add selected nodes from list nodes
        /// </summary>
        [DefaultValue((true))]
        [Category("Selected Nodes List")]
        public bool AllowAddSelectedNodesFromNodesList { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if user allows add only selected sub tree from node tree
        /// </summary>
        [DefaultValue((true))]
        [Category("Selected Nodes List")]
        public bool AllowAddSubtreeFromNodesTree { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if user allows add only selected sub tree from list nodes
        /// </summary>
        [DefaultValue((true))]
        [Category("Selected Nodes List")]
        public bool AllowAddSubtreeFromNodesList { get; set; }


        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines what kinds of nodes are allowed to be selected.
        /// </summary>
        [DefaultValue((BrowseNodeKinds.All))]
        [Category("Selected Nodes List")]
        public BrowseNodeKinds AllowedSelectableKinds { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines maximum count of error messages shown in tooltip in selected node list
        /// </summary>
        [DefaultValue((1))]
        [Category("Selected Nodes List")]
        public int MaxErrorMessageCountInToolTipInSelectedNodesList { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if the add sub tree button will be show in form.
        /// </summary>
        [DefaultValue((true))]
        [Category("Selected Nodes List")]
        public bool ShowAddSubtreeButton { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if to show node path in tooltip of selected node list
        /// </summary>
        [DefaultValue((false))]
        [Category("Selected Nodes List")]
        public bool ShowNodePathInToolTip { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if to show branches first in selected node list
        /// </summary>
        [DefaultValue((false))]
        [Category("Selected Nodes List")]
        public bool SortSelectedBranchesFirst { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if show images.
        /// </summary>
        [DefaultValue((true))]
        [Category("Selected Nodes List")]
        public bool ShowImagesInSelectedNodesList { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if the single selected node list will be show.
        /// </summary>
        [DefaultValue((false))]
        [Category("Selected Nodes List")]
        public bool ShowSelectedNodesList { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines whether detail view is allowed in the selected nodes list.
        /// </summary>
        [DefaultValue((false))]
        [Category("Selected Nodes List")]
        public bool SelectedListAllowViewDetails { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines whether large icon view is allowed in the selected nodes list.
        /// </summary>
        [DefaultValue((false))]
        [Category("Selected Nodes List")]
        public bool SelectedListAllowViewLargeIcon { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines whether list view is allowed in the selected nodes list.
        /// </summary>
        [DefaultValue((false))]
        [Category("Selected Nodes List")]
        public bool SelectedListAllowViewList { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines whether small icon view is allowed in the selected nodes list.
        /// </summary>
        [DefaultValue((false))]
        [Category("Selected Nodes List")]
        public bool SelectedListAllowViewSmallIcon { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines whether tile view is allowed in the selected nodes list.
        /// </summary>
        [DefaultValue((false))]
        [Category("Selected Nodes List")]
        public bool SelectedListAllowViewTile { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines whether all views are allowed in the selected nodes list.
        /// </summary>
        [DefaultValue((false))]
        [Category("Selected Nodes List")]
        public bool SelectedListAllowAllViews
        {
            // Same pattern as ListAllowAllViews, applied to the five view permissions of the
            // selected nodes list.
            get
            {
                // True only when all five selected-list views are allowed.
                return SelectedListAllowViewDetails && SelectedListAllowViewLargeIcon && SelectedListAllowViewList &&
                       SelectedListAllowViewSmallIcon && SelectedListAllowViewTile;
            }
            // Writes the same value to all five selected-list view permissions.
            // SelectedListDefaultView is not changed.
            set
            {
                // The flags are independent auto-properties, so the order of these assignments has
                // no effect.
                SelectedListAllowViewDetails = value;
                SelectedListAllowViewLargeIcon = value;
                SelectedListAllowViewList = value;
                SelectedListAllowViewSmallIcon = value;
                SelectedListAllowViewTile = value;
            }
        }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines default view used in the selected nodes list
        /// </summary>
        [DefaultValue((View.Details))]
        [Category("Selected Nodes List")]
        public View SelectedListDefaultView { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines minimum box height with single selected node list
        /// </summary>
        [DefaultValue((150))]
        [Category("Selected Nodes List")]
        public int SelectedListBoxMinimumHeight { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines minimum box width with single selected node list
        /// </summary>
        [DefaultValue((150))]
        [Category("Selected Nodes List")]
        public int SelectedListBoxMinimumWidth { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines icon index of "Add subtree" button
        /// </summary>
        [DefaultValue((1))]
        [Category("Selected Nodes List")]
        public int AddSubtreeIconIndex0Or1 { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines placement of box with selected nodes
        /// </summary>
        [DefaultValue((true))]
        [Category("Selected Nodes List")]
        public bool SelectedListBoxOnRight { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines width of box with selected nodes
        /// </summary>
        [DefaultValue(Int32.MinValue)]
        [Category("Selected Nodes List")]
        public int SelectedBoxWidth { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines header style of selected nodes list
        /// </summary>
        [DefaultValue(ColumnHeaderStyle.Nonclickable)]
        [Category("Selected Nodes List")]
        public ColumnHeaderStyle SelectedHeaderStyle { get; set; }

        #endregion

        #region Error Panel options

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if to clear errors box after next click in nodes tree or list
        /// </summary>
        [DefaultValue((false))]
        [Category("Error Panel")]
        public bool ClearErrorsBoxAfterClickInNodesListOrTree { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines error box height
        /// </summary>
        [DefaultValue((-1))]
        [Category("Error Panel")]
        public int ErrorsBoxHeight { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if show error label
        /// </summary>
        [DefaultValue((false))]
        [Category("Error Panel")]
        public bool ShowErrorsLabel { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if show error box
        /// </summary>
        [DefaultValue((true))]
        [Category("Error Panel")]
        public bool ShowErrorsBox { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines back color of error box if error occur
        /// </summary>
        [DefaultValue(typeof(Color), "Yellow")]
        [Category("Error Panel")]
        public Color ErrorBackColor { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines back color of error box with warning
        /// </summary>
        [DefaultValue(typeof(Color), "Control")]
        [Category("Error Panel")]
        public Color WarningBackColor { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines back color of error box if no error
        /// </summary>
        [DefaultValue(typeof(Color), "")]
        [Category("Error Panel")]
        public Color NoErrorBackColor { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines error buttons position
        /// </summary>
        [DefaultValue(typeof(BrowseNodesErrorButtonsLocation), "Left")]
        [Category("Error Panel")]
        public BrowseNodesErrorButtonsLocation ErrorButtonsLocation { get; set; }

        #endregion

        #region Node Information Panel options

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines inform box height
        /// </summary>
        [DefaultValue((-1))]
        [Category("Node Information Panel")]
        public int NodeInformationBoxHeight { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if the "Node Information" label will be shown.
        /// </summary>
        [DefaultValue((false))]
        [Category("Node Information Panel")]
        public bool ShowNodeInformationLabel { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/>  that determines  if the "Node Information" box will be shown.
        /// </summary>
        [DefaultValue((false))]
        [Category("Node Information Panel")]
        public bool ShowNodeInformationBox { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/>  that determines if to show node information from selected list
        /// </summary>
        [DefaultValue((false))]
        [Category("Node Information Panel")]
        public bool UpdateNodeInformationFromSelectedList { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/> that determines if to show node information from node list
        /// </summary>
        [DefaultValue((true))]
        [Category("Node Information Panel")]
        public bool UpdateNodeInformationFromNodesList { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/>  that determines if to show node information from node tree
        /// </summary>
        [DefaultValue((false))]
        [Category("Node Information Panel")]
        public bool UpdateNodeInformationFromNodesTree { get; set; }

        /// <summary>
        ///    Gets/sets <see cref="BrowseNodesFormOptions"/>  that determines the delay in milliseconds before removing information about the highlighted node
        /// </summary>
        [DefaultValue((200))]
        [Category("Node Information Panel")]
        public int DelayForClearNodeInformation { get; set; }

        #endregion

        #region Node Identification Panel options

        /// <summary>
        /// Gets/sets a value that determines whether to visibly show the node identification label.
        /// </summary>
        [DefaultValue((false))]
        [Category("Node Identification Panel")]
        public bool ShowNodeIdentificationLabel { get; set; }

        /// <summary>
        /// Gets/sets a value that determines whether to visibly show the node identification textbox.
        /// </summary>
        [DefaultValue((false))]
        [Category("Node Identification Panel")]
        public bool ShowNodeIdentificationBox { get; set; }

        #endregion

        #endregion
    }
}
