using System.ComponentModel;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Options of the <see cref="BrowseNodesForm{TNode}"/> <see cref="BrowseNodesForm{TNode}.Options"/>.
    /// </summary>
    public class BrowseNodesFormOptions
    {
        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Constructor
        /// </summary>
        ///--------------------------------------------------------------------------------
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public BrowseNodesFormOptions()
        {
            // Sets every property to the value in its DefaultValue attribute, so those attributes
            // are the single source of the initial state. A property added without DefaultValue
            // keeps the type's zero value. Changing an attribute also changes what a new instance
            // starts with, and what a designer treats as unchanged and leaves unserialised.
            this.ResetPropsUsingDefaultAttributes(false);
        }

        ///<summary>
        /// Whether the form should show images in the tree.
        ///</summary>
        [Category("Nodes Tree")]
        [DefaultValue(true)]
        public bool ShowImagesInNodesTree { get; set; }

        ///<summary>
        /// Whether the form should show images in the list box.
        ///</summary>
        [Category("Nodes List")]
        [DefaultValue(true)]
        public bool ShowImagesInNodesList { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the form should show images in the Selected Nodes List Box.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Selected Nodes List")]
        [DefaultValue(true)]
        public bool ShowImagesInSelectedNodesList { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the list of selected nodes box (and SubTree button) will be on the Right side of the box.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Selected Nodes List")]
        [DefaultValue(true)]
        public bool SelectedListBoxOnRight { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Height of the information panel form. The default value is -1, meaning that the form defines it automatically.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Form Information Panel")]
        [DefaultValue(-1)]
        public int FormInformationBoxHeight { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Height of the form and the tool box.
        /// The default value is -1, meaning the form defines it automatically.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Form")]
        [DefaultValue(-1)]
        public int FormHeight { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Width of the form and the tool box.
        /// The default value is -1, meaning the form defines it automatically.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Form")]
        [DefaultValue(-1)]
        public int FormWidth { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Form minimum height. The default value is -1, meaning the form defines it automatically.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Form")]
        [DefaultValue(-1)]
        public int FormMinimumHeight { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Form minimum width. The default value is -1, meaning the form defines it automatically.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Form")]
        [DefaultValue(-1)]
        public int FormMinimumWidth { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Height of the tool bar when the orientation is vertical.
        /// The default value is -1, meaning the tool box defines it automatically.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Form")]
        [DefaultValue(-1)]
        public int ToolBarVerticalHeight { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Width of the tool bar when the orientation is horizontal.
        /// The default value is -1, meaning the tool box defines it automatically.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Form")]
        [DefaultValue(-1)]
        public int ToolBarHorizontalWidth { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the form is shows option of navigation through the tree -
        /// the path and back and refresh buttons.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Form")]
        [DefaultValue(true)]
        public bool ShowToolBar { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the form is shows option of navigation back through the path - up arrow button.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Form")]
        [DefaultValue(true)]
        public bool ShowUpButton { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the form is shows option of refreshing.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Form")]
        [DefaultValue(true)]
        public bool ShowRefreshButton { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the form is shows buttons to move to and from the Selected Nodes List box.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Selected Nodes List")]
        [DefaultValue(false)]
        public bool ShowSelectedNodesList { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the form is shows option of deleting of working node - delete the brach
        /// or delete the leaf. Default is false.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Form")]
        [DefaultValue(false)]
        public bool ShowDeleteButton { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the form is enabled Ok button when no non-selected.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Form")]
        [DefaultValue(true)]
        public bool EnabledOkButtonWhenNoSelected { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the form is shows status bar panels.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Form")]
        [DefaultValue(true)]
        public bool ShowStatusBar { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the form will be shows information about status of operation - operation successfull, operation failed.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Form")]
        [DefaultValue(false)]
        public bool ShowStatusInformation { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Delay for displaying status text in miliseconds.
        /// The default value is 500.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Form")]
        [DefaultValue(500)]
        public int DelayForDisplayingStatusText { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the form is shows link click.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Form")]
        [DefaultValue(true)]
        public bool LinkClickEnabled { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether URLs are detected in the rich text box.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Form")]
        [DefaultValue(true)]
        public bool DetectUrlsInRichTextBox { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the form is shows working nodes in other colors for nodes tree as well as
        /// for the list box - on left legth of the diffrent color of working branch.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Form")]
        [DefaultValue(false)]
        public bool ShowAddNewBranches { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the form is shows working nodes in other colors for nodes tree as well as
        /// for the list box - on left legth of the diffrent color of working leaf.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Form")]
        [DefaultValue(false)]
        public bool ShowAddNewLeaves { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Shows all parts of the form (tree, list, selected nodes, node information, filters and new nodes).
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Form")]
        [DefaultValue(false)]
        public bool ShowAllParts
        {
            // Reports true only when all eleven flags are set. One cleared flag makes the getter
            // return false even if the other ten are set.
            get
            {
                // This list must stay in step with the setter below. A flag added to one list but
                // not the other makes the getter and the setter disagree about what "all parts"
                // means.
                return this.ShowTreeWithBranches
                       && this.ShowTreeWithLeaves
                       && this.ShowListWithBranches
                       && this.ShowListWithLeaves
                       && this.ShowSelectedNodesList
                       && this.ShowNodeInformationBox
                       && this.ShowNodeInformationLabel
                       && this.ShowBranchesFilter
                       && this.ShowLeavesFilter
                       && this.ShowAddNewBranches
                       && this.ShowAddNewLeaves;
            }
            // Writes the same value to all eleven flags. Setting false hides every part, which is
            // more than undoing an earlier true when some parts were on before.
            set
            {
                // ShowSelectedNodesList, ShowAddNewBranches and ShowAddNewLeaves are also set
                // independently elsewhere, so assigning this property overwrites those individual
                // choices.
                this.ShowTreeWithBranches = value;
                this.ShowTreeWithLeaves = value;
                this.ShowListWithBranches = value;
                this.ShowListWithLeaves = value;
                this.ShowSelectedNodesList = value;
                this.ShowNodeInformationLabel = value;
                this.ShowNodeInformationBox = value;
                this.ShowBranchesFilter = value;
                this.ShowLeavesFilter = value;
                this.ShowAddNewBranches = value;
                this.ShowAddNewLeaves = value;
            }
        }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Shows all parts of the form and allows all views in the lists.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Form")]
        [DefaultValue(false)]
        public bool ShowAll
        {
            // True only when every part is shown and both lists allow all five views, so clearing
            // any one of those flags makes this return false.
            get
            {
                // The getter is built from the three composite getters, so it follows their member
                // lists automatically. Nothing else needs to change here when a flag is added to
                // one of them.
                return this.ShowAllParts
                       && this.ListAllowAllViews
                       && this.SelectedListAllowAllViews;
            }
            // Passes the value down through the three composite setters. In total it writes
            // twenty-one individual flags: eleven parts and five views in each of the two lists.
            set
            {
                // The order of the three assignments does not matter, because the three composites
                // touch disjoint sets of properties.
                this.ShowAllParts = value;
                this.ListAllowAllViews = value;
                this.SelectedListAllowAllViews = value;
            }
        }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the form is expand the first level.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Nodes Tree")]
        [DefaultValue(true)]
        public bool ExpandFirstLevelAfterShowForm { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the form is expand and select the node in the tree from the list
        /// on minimum level if the node on current path is on deeper level.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Nodes Tree")]
        [DefaultValue(true)]
        // "SuppressMessage" justification: FxCop would like the name differently, but in this case we
        //   are sticking to Microsoft standard, used in examples etc.
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "BackColor")]
        public bool ExpandNodeOnMinimumLevelInCurrentPath { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the form expands the last level:
        /// - when the node from the list on current path (all levels after first one) is expanded
        ///   and select from the tree.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Nodes Tree")]
        [DefaultValue(false)]
        // "SuppressMessage" justification: FxCop would like the name differently, but in this case we
        //   are sticking to Microsoft standard, used in examples etc.
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "BackColor")]
        public bool ExpandLastLevelInCurrentPathAfterShowForm { get; set; }


        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the form is shows tree with branches.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Nodes Tree")]
        [DefaultValue(false)]
        public bool ShowTreeWithBranches { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the form is shows tree with leaves.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Nodes Tree")]
        [DefaultValue(false)]
        public bool ShowTreeWithLeaves { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Minimum height of tree box.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Nodes Tree")]
        [DefaultValue(150)]
        public int TreeBoxMinimumHeight { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Minimum width of the tree box.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Nodes Tree")]
        [DefaultValue(150)]
        public int TreeBoxMinimumWidth { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Font style of the working node - where the working node is extended by is used.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Nodes Tree")]
        [DefaultValue(FontStyle.Regular)]
        public FontStyle TreeWorkingNodeAddFontStyle { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Back color of the working node - the verified branch or leaf.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Nodes Tree")]
        [DefaultValue(typeof(Color), "")]
        public Color TreeWorkingNodeBackColor { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Fore color of the working node - the verified branch or leaf.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Nodes Tree")]
        [DefaultValue(typeof(Color), "Gray")]
        public Color TreeWorkingNodeForeColor { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        ///  The minimum browse value. The default is -2147483648 (meaning minimum possible).
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Nodes Tree")]
        [DefaultValue(int.MinValue)]
        public int TreeBoxWidth { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Maximum number of Error messages that can be displayed
        /// in a ToolTip that comes up with an error.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Nodes Tree")]
        [DefaultValue(1)]
        public int MaxErrorMessageCountInToolTipInNodesTree { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the form is shows list with branches.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Nodes List")]
        [DefaultValue(false)]
        public bool ShowListWithBranches { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the form is shows list with leaves.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Nodes List")]
        [DefaultValue(false)]
        public bool ShowListWithLeaves { get; set; }

        ///---------------------------------------------------------------------------
        /// <summary>
        /// Whether the form is allow View in list pop-up menu - display detail of the list.
        /// </summary>
        ///---------------------------------------------------------------------------
        [Category("Nodes List")]
        [DefaultValue(false)]
        public bool ListAllowViewDetails { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the form is allow view in list pop-up menu - display of LARGE ICON of the list.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Nodes List")]
        [DefaultValue(false)]
        public bool ListAllowViewLargeIcon { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the form is allow view in list pop-up menu - display list of the list.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Nodes List")]
        [DefaultValue(false)]
        public bool ListAllowViewList { get; set; }

        ///-------------------------------------------------------------------------------
        /// <summary>
        /// Whether the form is allow view in list pop-up menu - display small icon of the list.
        /// </summary>
        ///-------------------------------------------------------------------------------
        [Category("Nodes List")]
        [DefaultValue(false)]
        public bool ListAllowViewSmallIcon { get; set; }
        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the form is allow view in list pop-up menu - display tile of the list.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Nodes List")]
        [DefaultValue(false)]
        public bool ListAllowViewTile { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Allows alls of the view options (details, list, large icon, small icon and tile).
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Nodes List")]
        [DefaultValue(false)]
        public bool ListAllowAllViews
        {
            // True only when all five list views are allowed. This flag covers only the nodes
            // list; the selected list has its own set below.
            get
            {
                // The five views named here must match the five in the setter. Both lists
                // correspond to the values of the Windows Forms View enumeration.
                return this.ListAllowViewDetails
                       && this.ListAllowViewLargeIcon
                       && this.ListAllowViewList
                       && this.ListAllowViewSmallIcon
                       && this.ListAllowViewTile;
            }
            // Writes all five view flags at once, overwriting any earlier per-view choice. With
            // false, the list has no view allowed through the pop-up menu.
            set
            {
                // ListDefaultView is not changed here, so after setting false the default view may
                // be one the menu no longer offers.
                this.ListAllowViewDetails = value;
                this.ListAllowViewLargeIcon = value;
                this.ListAllowViewList = value;
                this.ListAllowViewSmallIcon = value;
                this.ListAllowViewTile = value;
            }
        }

        ///-------------------------------------------------------------------------------
        /// <summary>
        /// The default list view (at the beginning the form is shown with thgis view).
        /// </summary>
        ///-------------------------------------------------------------------------------
        [Category("Nodes List")]
        [DefaultValue(View.Details)]
        public View ListDefaultView { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// List minimum height.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Nodes List")]
        [DefaultValue(150)]
        public int ListBoxMinimumHeight { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// List minimum width.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Nodes List")]
        [DefaultValue(150)]
        public int ListBoxMinimumWidth { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Font style of the working node - where the working node is extended by is used.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Nodes List")]
        [DefaultValue(FontStyle.Italic)]
        public FontStyle ListWorkingNodeAddFontStyle { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Back color of the working node - the verified branch or leaf.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Nodes List")]
        [DefaultValue(typeof(Color), "")]
        public Color ListWorkingNodeBackColor { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Fore color of the working node - the verified branch or leaf.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Nodes List")]
        [DefaultValue(typeof(Color), "Gray")]
        public Color ListWorkingNodeForeColor { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        ///  The minimum browse value. The default is -2147483648 (meaning minimum possible).
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Nodes List")]
        [DefaultValue(int.MinValue)]
        public int ListBoxWidth { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Maximum number of Error messages that can be displayed
        /// in a ToolTip that comes up with an error.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Nodes List")]
        [DefaultValue(1)]
        public int MaxErrorMessageCountInToolTipInNodesList { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Defines list header style - ie.. click, non-click and none.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Nodes List")]
        [DefaultValue(ColumnHeaderStyle.Nonclickable)]
        public ColumnHeaderStyle ListHeaderStyle { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the user can allo view in selected list by pop-up menu - the default is false.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Selected Nodes List")]
        [DefaultValue(false)]
        public bool SelectedListAllowViewDetails { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the user can allo view in selected list by pop-up menu - the default is false.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Selected Nodes List")]
        [DefaultValue(false)]
        public bool SelectedListAllowViewLargeIcon { get; set; }

        ///-------------------------------------------------------------------------------
        /// <summary>
        /// Whether the user can allo view in selected list by pop-up menu - the default is false.
        /// </summary>
        ///-------------------------------------------------------------------------------
        [Category("Selected Nodes List")]
        [DefaultValue(false)]
        public bool SelectedListAllowViewList { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the user can allo view in selected list by pop-up menu - the default is false.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Selected Nodes List")]
        [DefaultValue(false)]
        public bool SelectedListAllowViewSmallIcon { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the user can allo view in selected list by pop-up menu - the default is false.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Selected Nodes List")]
        [DefaultValue(false)]
        public bool SelectedListAllowViewTile { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the user can allow all view in selected list by pop-up menu - the default is false.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Selected Nodes List")]
        [DefaultValue(false)]
        public bool SelectedListAllowAllViews
        {
            // The selected-list counterpart of ListAllowAllViews. It is true only when all five of
            // its own view flags are set and is independent of the nodes list's flags.
            get
            {
                // Keep this list in step with the setter below and with the five
                // SelectedListAllowView properties.
                return this.SelectedListAllowViewDetails
                       && this.SelectedListAllowViewLargeIcon
                       && this.SelectedListAllowViewList
                       && this.SelectedListAllowViewSmallIcon
                       && this.SelectedListAllowViewTile;
            }
            // Overwrites all five selected-list view flags. SelectedListDefaultView is left as it
            // is.
            set
            {
                // ShowAll reaches these assignments as well, so setting ShowAll also resets any
                // per-view choices made for the selected list.
                this.SelectedListAllowViewDetails = value;
                this.SelectedListAllowViewLargeIcon = value;
                this.SelectedListAllowViewList = value;
                this.SelectedListAllowViewSmallIcon = value;
                this.SelectedListAllowViewTile = value;
            }
        }

        ///-------------------------------------------------------------------------------
        /// <summary>
        /// The default selected list view (at the beginning the form is shown with thgis view).
        /// </summary>
        ///-------------------------------------------------------------------------------
        [Category("Selected Nodes List")]
        [DefaultValue(View.Details)]
        public View SelectedListDefaultView { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Selected list minimum height.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Selected Nodes List")]
        [DefaultValue(150)]
        public int SelectedListBoxMinimumHeight { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Selected list minimum width.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Selected Nodes List")]
        [DefaultValue(150)]
        public int SelectedListBoxMinimumWidth { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the form is allow to add the selected node from nodes tree to selected list
        /// by double click or drag or add or enter key.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Selected Nodes List")]
        [DefaultValue(true)]
        public bool AllowAddSelectedNodeFromNodesTree { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the form is allow to add the selected nodes from box with list to
        /// selected list by double click or drag or add or enter key or delete from selected list.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Selected Nodes List")]
        [DefaultValue(true)]
        public bool AllowAddSelectedNodesFromNodesList { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the form is allow to add the selected node from nodes tree to selected list
        /// by the SubTree first button at the beginning of the list box (add all leaves).
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Selected Nodes List")]
        [DefaultValue(true)]
        public bool AllowAddSubtreeFromNodesTree { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the form is allow to add the selected subtree (all leaves under the working node)
        /// from nodes list to selected list by double click or drag or add or enter key - 
        /// the default is true.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Selected Nodes List")]
        [DefaultValue(true)]
        public bool AllowAddSubtreeFromNodesList { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Kinds of nodes that can be selected.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Selected Nodes List")]
        [DefaultValue(BrowseNodeKinds.All)]
        public BrowseNodeKinds AllowedSelectableKinds { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the selected node in the tree is shown under the special button at
        /// the begginig of the area with selected node, or not. A user can add nodes to
        /// the list of selected nodes, or not.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Selected Nodes List")]
        [DefaultValue(true)]
        public bool ShowAddSubtreeButton { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the node path is shown in the tool tip, or not.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Selected Nodes List")]
        [DefaultValue(false)]
        public bool ShowNodePathInToolTip { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the selected branches are sorted first.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Selected Nodes List")]
        [DefaultValue(false)]
        public bool SortSelectedBranchesFirst { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Indexes of the icon in the list that represent a node with subtree; two icons
        /// are possible, one with brach and other width subtree behind that branch.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Selected Nodes List")]
        [DefaultValue(1)]
        public int AddSubtreeIconIndex0Or1 { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// The minimum browse value. The default is -2147483648 (meaning minimum possible).
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Selected Nodes List")]
        [DefaultValue(int.MinValue)]
        public int SelectedBoxWidth { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Maximum number of Error messages that can be displayed
        /// in a ToolTip that comes up with an error.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Selected Nodes List")]
        [DefaultValue(1)]
        public int MaxErrorMessageCountInToolTipInSelectedNodesList { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Defines list header style - ie.. click, non-click and none.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Selected Nodes List")]
        [DefaultValue(ColumnHeaderStyle.Nonclickable)]
        public ColumnHeaderStyle SelectedHeaderStyle { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the filter for showed and selected branches should be used.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Filters")]
        [DefaultValue(false)]
        public bool ShowBranchesFilter { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the filter for showed and selected branches shuld be alwaXXX enabled.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Filters")]
        [DefaultValue(false)]
        public bool ShowBranchesFilterToolBar { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the filter for showed and selected branches should be alwaXXX enabled.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Filters")]
        [DefaultValue(true)]
        public bool BranchesFilterButtonsAlwaysEnabled { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Height of the filter for showed and selected branches propertySort panel (any integer).
        /// The default value is -1, meaning the browser box defines it automatically as 50.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Filters")]
        [DefaultValue(-1)]
        public int BranchesFilterGridHeight { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Height of the filter for showed and selected branches description panel.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Filters")]
        [DefaultValue(0)]
        public int BranchesFilterDescriptionHeight { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Show the filter for showed and selected branches description panel.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Filters")]
        [DefaultValue(false)]
        public bool ShowBranchesFilterDescription { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// The branches filter property sort.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Filters")]
        [DefaultValue(PropertySort.Alphabetical)]
        public PropertySort BranchesFilterPropertySort { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Specifies where the filter for showed and selected branches might be located.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Filters")]
        [DefaultValue(BrowseNodesFilterLocation.Bottom)]
        public BrowseNodesFilterLocation BranchesFilterLocation { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the filter for showed and selected leaves should be used.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Filters")]
        [DefaultValue(false)]
        public bool ShowLeavesFilter { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the filter for showed and selected leaves shuld be alwaXXX enabled.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Filters")]
        [DefaultValue(false)]
        public bool ShowLeavesFilterToolBar { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the filter for showed and selected leaves should be alwaXXX enabled.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Filters")]
        [DefaultValue(true)]
        public bool LeavesFilterButtonsAlwaysEnabled { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Height of the filter for showed and selected leaves panel (any integer).
        /// The default value is -1, meaning the browser box defines it automatically as 50.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Filters")]
        [DefaultValue(-1)]
        public int LeavesFilterGridHeight { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Height of the filter for showed and selected leaves description panel.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Filters")]
        [DefaultValue(0)]
        public int LeavesFilterDescriptionHeight { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Show the filter for showed and selected leaves description panel.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Filters")]
        [DefaultValue(false)]
        public bool ShowLeavesFilterDescription { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// The leaves filter property sort.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Filters")]
        [DefaultValue(PropertySort.Alphabetical)]
        public PropertySort LeavesFilterPropertySort { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Specifies where the filter for showed and selected leaves might be located.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Filters")]
        [DefaultValue(BrowseNodesFilterLocation.Bottom)]
        public BrowseNodesFilterLocation LeavesFilterLocation { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Toolbox location.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Form")]
        [DefaultValue(BrowseNodesToolBarLocation.TopOnForm)]
        public BrowseNodesToolBarLocation ToolBarLocation { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Delay for diplaying working text so it will not display when the form 
        /// performs a very short operation.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Form")]
        [DefaultValue(500)]
        public int DelayForDisplayingWorkingText { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Delay for displaying working text after subtree refresh (used when it is possible that
        /// the subtree will be not changed so we display the working text unnecessarily).
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Form")]
        [DefaultValue(100)]
        public int DelayForDisplayingWorkingTextAfterSetCurrentPath { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the information box is shown or not.
        /// If yes then the information box (where messages from the form - drag text, etc.)
        /// displayed.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Form Information Panel")]
        [DefaultValue(false)]
        public bool ShowFormInformationLabel { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the information panel is shown or not.
        /// If yes then here the messages from the form - drag text, etc.) are displayed.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Form Information Panel")]
        [DefaultValue(false)]
        public bool ShowFormInformationBox { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the error label on the list is shown, or not.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Error Panel")]
        [DefaultValue(false)]
        public bool ShowErrorsLabel { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the error panel (where errors - colored tooltips can be shown) on the list is shown, or not.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Error Panel")]
        [DefaultValue(true)]
        public bool ShowErrorsBox { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the errors box is cleared after click in the tree or list (except error).
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Error Panel")]
        [DefaultValue(false)]
        public bool ClearErrorsBoxAfterClickInNodesListOrTree { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Height of the error (not error) parts of the errors panel; default -1.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Error Panel")]
        [DefaultValue(-1)]
        public int ErrorsBoxHeight { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Background color of the error (not error) parts of the error panel; default for error
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Error Panel")]
        [DefaultValue(typeof(Color), "Yellow")]
        public Color ErrorBackColor { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Background color of the warning parts of the error panel; default for warning
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Error Panel")]
        [DefaultValue(typeof(Color), "Control")]
        public Color WarningBackColor { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Background color of the no error parts of the error panel.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Error Panel")]
        [DefaultValue(typeof(Color), "")]
        public Color NoErrorBackColor { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the error buttons are on left side of the errors line or on the right.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Error Panel")]
        [DefaultValue(typeof(BrowseNodesErrorButtonsLocation), "Left")]
        public BrowseNodesErrorButtonsLocation ErrorButtonsLocation { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Height of the node information panel. The default value is -1.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Node Information Panel")]
        [DefaultValue(-1)]
        public int NodeInformationBoxHeight { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the node information label on the box is shown, or not.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Node Information Panel")]
        [DefaultValue(false)]
        public bool ShowNodeInformationLabel { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the preview node is shown, or not.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Node Information Panel")]
        [DefaultValue(false)]
        public bool ShowNodeInformationBox { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Delay for clearing the node information.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Node Information Panel")]
        [DefaultValue(200)]
        public int DelayForClearNodeInformation { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the node information is updated from the selected list.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Node Information Panel")]
        [DefaultValue(false)]
        public bool UpdateNodeInformationFromSelectedList { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the node information is updated from the nodes list.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Node Information Panel")]
        [DefaultValue(true)]
        public bool UpdateNodeInformationFromNodesList { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the node information is updated from the nodes tree.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Node Information Panel")]
        [DefaultValue(false)]
        public bool UpdateNodeInformationFromNodesTree { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the node identification label on the list is shown, or not.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Node Identification Panel")]
        [DefaultValue(false)]
        public bool ShowNodeIdentificationLabel { get; set; }

        ///--------------------------------------------------------------------------------
        /// <summary>
        /// Whether the node identification box is shown, or not.
        /// </summary>
        ///--------------------------------------------------------------------------------
        [Category("Node Identification Panel")]
        [DefaultValue(false)]
        public bool ShowNodeIdentificationBox { get; set; }

    }
}
