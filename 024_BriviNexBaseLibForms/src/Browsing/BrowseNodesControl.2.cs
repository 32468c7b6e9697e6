/*
 * Provides the constructor and public properties of a partial Windows Forms user control that
 * browses an address space through a tree view, a list view and a selected-nodes list view. Most
 * setters do not touch the views directly. They store the value in a matching "_new*" field and
 * call a change handler such as BrowsaebleChanged, PresentationChanged, SelectedNodesChanged,
 * ManuallyAddedChanged or NodeFiltersChanged. While the matching _isActiveFor* flag is set, the
 * getters compute live values from the views or the node cache under _cacheRoot; otherwise they
 * return the staged field. Properties that affect selectability invalidate the cached selectable
 * state and re-test the selected paths.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// A user interface element that facilitates launching a browse into an address space.
    /// </summary>
    [ToolboxItem(false)]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Designable]
    public partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public BrowseNodesControl()
        {
            // Gives the browseable and both presentations usable values from the start, so the
            // getters have something to return before a caller assigns anything. The Browseable
            // setter rejects null.
            _browseable = new EmptyBrowseable();
            _browsePresentation = DefaultBrowsePresentation.Instance;
            _nodePresentation = DefaultNodePresentation.Instance;

            // Defaults: a selectable mode with multi-select on. The Mode and MultiSelect setters
            // later keep these two consistent, and the node-identification mode forces
            // multi-select off.
            _mode = BrowseNodesFormMode.Selectable;
            _multiSelect = true;
            // Both list views start with all views allowed. SortSelectedBranchesFirst keeps its
            // default, and that value decides the KindsMask of the selected-list comparer set
            // further down.
            _options = new BrowseNodesControlOptions { ListAllowAllViews = true, SelectedListAllowAllViews = true };
            _resetFormAfterShow = BrowseNodesResetFormOptions.ResetDefault;
            // The default selectable filter accepts every node. The SelectableFilter setter
            // restores this same accept-all predicate when it is given null.
            _selectableFilter = n => true;

            // "new" variables
            _newCurrentPath = Enumerable.Empty<object>();
            // The staged "new" values start as empty sequences and dictionaries rather than null.
            // While the control is inactive, the CurrentPath, ManuallyAddedNodePaths,
            // SelectedNodePaths and filter getters return these, so callers get empty results.
            _newManuallyAddedNodePaths = Enumerable.Empty<IEnumerable<object>>();
            _newSelectedNodePaths = Enumerable.Empty<IEnumerable<object>>();
            _newBranchFilters = new Dictionary<object, object>();
            _newLeafFilters = new Dictionary<object, object>();

            // "predefined" variables
            _predefinedFilters = new Dictionary<object, object>[2];
            // The two-slot array is indexed by the integer value of KindIndex: one dictionary for
            // branches and one for leaves. _filterPropertyChanged and _filterTreeNode below are
            // also two-slot arrays.
            _predefinedFilters[(int)BrowseNodeWithParent.KindIndex.Branches] = new Dictionary<object, object>();
            _predefinedFilters[(int)BrowseNodeWithParent.KindIndex.Leaves] = new Dictionary<object, object>();

            // All node kinds are allowed in the selected list by default. With
            // SortSelectedBranchesFirst off, this value also becomes the KindsMask of the selected
            // list's comparer.
            _allowedSelectedKinds = BrowseNodeKinds.All;

            _listItemNoItemTextFormat = BrowsingResource.ListItemNoItemTextFormat;
            _listItemNoItemAfterFilterTextFormat = BrowsingResource.ListItemNoItemAfterFilterTextFormat;
            _countOfSelectedNodesTextFormat = BrowsingResource.CountOfSelectedNodesTextFormat;
            _countOfSelectedNodeTextFormat = BrowsingResource.CountOfSelectedNodeTextFormat;

            // _cacheRoot is the root of the node cache, flagged IsCacheRoot and marked as a
            // branch. AllowedSelectedKinds and SelectableFilter reset selectable state beneath it,
            // and ManuallyAddedNodePaths reads from it while active.
            _cacheRoot = new BrowseNodeWithParent { IsCacheRoot = true, Kinds = BrowseNodeKinds.Branch };
            // Guid.Empty and empty lists mean no tracked operation yet. _setCurrentPathLineGuid is
            // passed by reference to GenerateNewLineGuid each time CurrentPath is assigned.
            _resetLineGuid = Guid.Empty;
            _setCurrentPathLineGuid = Guid.Empty;
            _addSubtreeLineGuids = new List<Guid>();
            _setSelectedLineGuids = new List<Guid>();
            _addManuallyAddedNodeLineGuids = new List<Guid>();
            _callAfterEnter = true;
            // Starts at -1, which is outside the range of valid item indexes, so no top index
            // counts as recorded yet.
            _lastTopIndex = -1;
            _informationNodePath = Enumerable.Empty<object>();
            _delayClearNodeInformation = 200;
            _eventCurrentPath = Enumerable.Empty<object>();
            _eventCurrentPathPartially = true;
            _eventCurrentPathAfterSelectInTree = true;
            _previousSelectedNodePaths = new List<IEnumerable<object>>();
            _updateChildrenDelegatesWaitingToEndEditing = new List<Delegate>();

            // "filter" variables
            _filterPropertyChanged = new bool[2];
            _filterTreeNode = new TreeNode[2];

            // Status stuff
            _statusLink = new List<StatusLink>();
            // The working-text delay used after setting the current path (100) is shorter than the
            // general working-text delay and the status-text delay (both 500).
            _delayForDisplayingStatusText = 500;

            _listItemWorkingTextFormat = BrowsingResource.ListItemWorkingTextFormat;
            _treeNodeWorkingTextFormat = BrowsingResource.TreeNodeWorkingTextFormat;
            _delayForDisplayingWorkingText = 500;
            _delayForDisplayingWorkingTextAfterSetCurrentPath = 100;

            // This has to be done BEFORE InitializeComponent
            // (because problems arise if properties are reset during backgroundWorker* construction).
            this.ResetPropertiesUsingDefaultAttributes(false);

            // Handle events are hooked before InitializeComponent. The IsActive setter refuses
            // activation until IsHandleCreated is true, so these handlers are where
            // handle-dependent work can happen.
            HandleCreated += BrowseNodesControl_HandleCreated;
            HandleDestroyed += BrowseNodesControl_HandleDestroyed;

            // Create marker manager
            _markerManager = new BrowseNodesControlMarkerManager(this);

            InitializeComponent();
            // Set only after InitializeComponent has built the child controls. The InteriorPadding
            // setter checks it, so padding assigned earlier, for example during the
            // attribute-based property reset, is stored without calling OptionsChanged.
            _componentsAreInitialized = true;

            // Each context-menu item reuses the image of its toolbar button, so a command shows
            // the same icon in both places. refresh2ToolStripMenuItem also takes the refresh
            // button image.
            refreshToolStripMenuItem.Image = refreshToolStripButton.Image;
            upToolStripMenuItem.Image = upToolStripButton.Image;
            showOrHideTreeToolStripMenuItem.Image = showOrHideTreeToolStripButton1.Image;
            addNewNodeTypeStripComboBox.Image = addNewNodeToolStripButton.Image;
            addNewNodeToolStripMenuItem.Image = addNewNodeToolStripButton.Image;
            deleteNodeToolStripMenuItem.Image = deleteNodeToolStripButton.Image;
            viewNodeErrorsToolStripMenuItem.Image = viewNodeErrorsToolStripButton.Image;
            refresh2ToolStripMenuItem.Image = refreshToolStripButton.Image;

            // Tree nodes are ordered by BrowseTreeNodeComparer whenever the tree view sorts.
            nodesTreeView.TreeViewNodeSorter = new BrowseTreeNodeComparer();

            AddSupportForIBrowseContent(nodesListView);
            // The list view starts sorted by column 0 in ascending order. Its check box keeps a
            // reference to the list view in Tag.
            nodesListView.ListViewItemSorter = new BrowseListViewItemComparer(nodesListView, 0, SortOrder.Ascending);
            listViewsCheckBox.Tag = nodesListView;

            AddSupportForIBrowseContent(selectedNodesListView);
            // KindsMask is None when SortSelectedBranchesFirst is set, otherwise it is
            // _allowedSelectedKinds; here that is All, because options default the flag off. The
            // AllowedSelectedKinds setter recomputes this same expression.
            selectedNodesListView.ListViewItemSorter = new BrowseListViewItemComparer(selectedNodesListView, 0, SortOrder.Ascending)
                {KindsMask = _options.SortSelectedBranchesFirst ? BrowseNodeKinds.None : _allowedSelectedKinds};
            selectedListViewsCheckBox.Tag = selectedNodesListView;

            // Each filter property grid carries its KindIndex in Tag, and each Apply, Cancel and
            // Default button carries its grid. From a button, a handler can reach the grid and
            // then the filter kind.
            branchesFilterPropertyGrid.Tag = BrowseNodeWithParent.KindIndex.Branches;
            branchFilterApplyButton.Tag = branchesFilterPropertyGrid;
            branchFilterCancelButton.Tag = branchesFilterPropertyGrid;
            branchFilterDefaultButton.Tag = branchesFilterPropertyGrid;

            leavesFilterPropertyGrid.Tag = BrowseNodeWithParent.KindIndex.Leaves;
            leafFilterApplyButton.Tag = leavesFilterPropertyGrid;
            leafFilterCancelButton.Tag = leavesFilterPropertyGrid;
            leafFilterDefaultButton.Tag = leavesFilterPropertyGrid;

            // Built after InitializeComponent because it needs the image lists created there. It
            // receives both presentations, five image lists and two callbacks: GetSelectable and
            // UpdateTreeNodeText.
            _typeDescriptions = new BrowseTypeDescriptions(_browsePresentation, _nodePresentation, treeImageList,
                listLargeImageList, listSmallImageList, selectedLargeImageList, selectedSmallImageList,
                GetSelectable, UpdateTreeNodeText);

            // With EnableNotifyMessage set, Windows Forms calls OnNotifyMessage for each window
            // message the control receives.
            this.SetStyle(ControlStyles.EnableNotifyMessage, true);

            // If _reOptionsChanged was set while the constructor ran, OptionsChanged runs once
            // here, now that every child control exists.
            if (_reOptionsChanged)
                OptionsChanged();
        }


        /// <summary>
        /// Specifies which kinds of nodes are allowed in the selected list.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BrowseNodeKinds AllowedSelectedKinds
        {
            get { return _allowedSelectedKinds; }
            set
            {
                // Order matters. The new kinds are stored first, then every cached selectable
                // state is cleared, then the selected paths are re-tested against the new kinds,
                // and finally the selected-list comparer mask is updated.
                _allowedSelectedKinds = value;
                // Invalidate all selectable states in the cache
                _cacheRoot.ResetSelectable(true);

                ReTestSelectedNodePaths();
                // The sorter is cast with "as" and checked for null, so the mask is updated only
                // when the sorter is still a BrowseListViewItemComparer.
                var listViewItemSorter = selectedNodesListView.ListViewItemSorter as BrowseListViewItemComparer;
                if (listViewItemSorter != null)
                    listViewItemSorter.KindsMask = _options.SortSelectedBranchesFirst ? BrowseNodeKinds.None : _allowedSelectedKinds;
            }
        }


        /// <summary>
        /// Browseable object to browse the address space of.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public IBrowseable Browseable
        {
            get { return _browseable; }
            set
            {
                // The contract and the explicit throw both reject null. This matches the
                // InvalidValue attribute, which declares that ArgumentNullException is expected
                // for null.
                Contract.Requires<ArgumentNullException>(value != null);
                if (value == null)
                    throw new ArgumentNullException("value");

                // The value is staged in _newBrowseable rather than _browseable, the field the
                // getter reads. BrowsaebleChanged(true) is then called to act on it.
                _newBrowseable = value;
                BrowsaebleChanged(true);
            }
        }


        /// <summary>
        /// Browse presentation of this control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IBrowsePresentation BrowsePresentation
        {
            get { return _browsePresentation; }
            set
            {
                // Both presentation setters stage their value and share PresentationChanged.
                // Neither checks for null, and the getter reads _browsePresentation rather than
                // the staged field.
                _newBrowsePresentation = value;
                PresentationChanged();
            }
        }


        /// <summary>
        /// Node presentation of this control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public INodePresentation NodePresentation
        {
            get { return _nodePresentation; }
            set
            {
                _newNodePresentation = value;
                PresentationChanged();
            }
        }


        /// <summary>
        /// Current path (location) in the browse hierarchy.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">The value is null.</exception>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public IEnumerable<object> CurrentPath
        {
            get
            {
                // While active for the current path, the path is computed from the views: a valid
                // focused list item wins, and otherwise the valid selected tree node is used. When
                // inactive, the staged path is returned.
                if (_isActiveForCurrentPath)
                {
                    // Give precedence to the focused list view item
                    var focusedListViewItem = GetValidFocusedListViewItem();
                    if (focusedListViewItem != null)
                        return BrowseNodeWithParent.GetNodePath(focusedListViewItem);
                    return BrowseNodeWithParent.GetNodePath(GetValidSelectedTreeNode());
                }
                else
                    return _newCurrentPath;
            }

            set
            {
                Contract.Requires<ArgumentNullException>(value != null);
                Contract.Requires(value == null || Contract.ForAll(value, v => v != null));
                // A null or empty path does not throw here. It triggers ShowMessage with the
                // ErrCurrentPathIsNullTextFormat text id, and the value is still stored and passed
                // to SetNewCurrentPath with a new line GUID for the SettingCurrentPath status.
                if (value == null || value.Any() == false)
                {
                    ShowMessage(null, BrowseNodesTextId.ErrCurrentPathIsNullTextFormat, null);
                }
                _newCurrentPath = value;
                // This will make sure that the "current path" will be displayed irrespective of the other settings
                SetNewCurrentPath(true, null, GenerateNewLineGuid(ref _setCurrentPathLineGuid, BrowseNodesControlStatus.SettingCurrentPath));
            }
        }


        /// <summary>
        /// Indicates whether the control is active, that is whether it has a child browse form
        /// spawned, whether its form is visible or not.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsActive
        {
            get { return _isActive; }
            private set
            {
                // Nothing happens unless the value changes. Activation is silently ignored when no
                // handle exists or in design mode, while deactivation always proceeds.
                // BeforeIsActiveChanged runs while _isActive still holds the old value, and
                // AfterIsActiveChanged runs after the new value is stored.
                if (_isActive != value)
                {
                    // Proceed only if the handle is created and we are not in design mode
                    // (Otherwise, subtle things break).
                    if (value && !IsHandleCreated)
                        // Exit with no message -- ignore
                        return;
                    if (value && DesignMode)
                        return;
                    BeforeIsActiveChanged(value);
                    _isActive = value;
                    AfterIsActiveChanged();
                }
            }
        }


        /// <summary>
        /// List of each manually added node path (in the form of a list of objects).
        /// Note that in this context, the "manually added" term really means "manually entered" in the
        /// BrowseNodesFormMode.NodeIdentification mode.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public IEnumerable<IEnumerable<object>> ManuallyAddedNodePaths
        {
            get
            {
                // While active, manually added paths are collected from the node cache under
                // _cacheRoot instead of the staged field.
                if (_isActiveForManuallyAddedNodePaths)
                    return BrowseNodeWithParent.GetManuallyAdded(_cacheRoot, BrowseNodeKinds.All, BrowseNodeKinds.None, true);
                else
                    return _newManuallyAddedNodePaths;
            }

            set
            {
                Contract.Requires<ArgumentNullException>(value != null);
                Contract.Requires(value == null || Contract.ForAll(value, v => v != null));
                // Null is rejected both by contract and by an explicit throw. The value is staged
                // and ManuallyAddedChanged applies it.
                if (value == null)
                    throw new ArgumentNullException("value");
                _newManuallyAddedNodePaths = value;
                ManuallyAddedChanged();
            }
        }


        /// <summary>
        /// Minimum level.
        /// </summary>
        [Description("Minimum level.")]
        [DefaultValue(0)]
        public int MinimumLevel
        {
            // Stored as given, with no range check.
            get { return _minimumLevel; }
            set { _minimumLevel = value; }
        }


        /// <summary>
        /// Mode of the control.
        /// </summary>
        [DefaultValue(BrowseNodesFormMode.Selectable)]
        [Description("Mode.")]
        [ResetPropertyUsingDefaultValue(false)]
        public BrowseNodesFormMode Mode
        {
            get { return _mode; }
            set
            {
                // Switching to NodeIdentification goes through the MultiSelect setter, so the list
                // view is updated too. Switching back to another mode does not turn multi-select
                // on again.
                _mode = value;
                if (_mode == BrowseNodesFormMode.NodeIdentification)
                    MultiSelect = false;
            }
        }


        /// <summary>
        /// Indicates whether multi-select is allowed by the control.
        /// </summary>
        [DefaultValue(true)]
        [Description("Indicates whether multi-select is allowed.")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [ResetPropertyUsingDefaultValue(false)]
        public bool MultiSelect
        {
            get { return _multiSelect; }
            set
            {
                var newMultiSelect = value;
                // NodeIdentification mode overrides the requested value. For example, with that
                // mode set, assigning true stores false and sets nodesListView.MultiSelect to
                // false.
                if (_mode == BrowseNodesFormMode.NodeIdentification)
                    newMultiSelect = false;
                _multiSelect = newMultiSelect;
                nodesListView.MultiSelect = _multiSelect;
            }
        }


        /// <summary>
        /// An interface that provides information about how the browse should find the object
        /// from its identifier.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public INodeIdentification NodeIdentification { get; set; }


        /// <summary>
        /// Predicate that determines whether a node is selectable.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Predicate<object> SelectableFilter
        {
            get { return _selectableFilter; }
            set
            {
                // Null restores the accept-all predicate. In both cases the cached selectable
                // states are cleared and the selected paths are re-tested, the same way the
                // AllowedSelectedKinds setter does.
                if (value != null)
                    _selectableFilter = value;
                else
                    _selectableFilter = n => true;

                _cacheRoot.ResetSelectable(true);
                ReTestSelectedNodePaths();
            }
        }


        /// <summary>
        /// Node identifier of the selected node.
        /// </summary>
        [JetBrains.Annotations.LocalizationRequired(false)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedNodeId
        {
            // Read-only here. _selectedNodeId is assigned elsewhere in the class.
            get { return _selectedNodeId; }
        }


        /// <summary>
        /// Options of the browse control.
        /// </summary>
        [Description("Options.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public BrowseNodesControlOptions Options
        {
            get { return _options; }
            set
            {
                // Only a code contract guards against null; there is no explicit throw.
                // OptionsChanged then applies the new options.
                Contract.Requires<ArgumentNullException>(value != null);
                _options = value;
                OptionsChanged();
            }
        }


        /// <summary>
        /// Provides the padding between the external edges of the control and the internal controls.
        /// </summary>
        [Description("Represents distance from the edge of the internal controls.")]
        [DefaultValue(typeof(Padding), "0,0,0,0")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public Padding InteriorPadding
        {
            get { return _interiorPadding; }
            set 
            {
                // Assigning an equal padding does nothing. Before the child controls are
                // initialized, a new value is only stored.
                if (_interiorPadding != value)
                {
                    _interiorPadding = value;
                    if (_componentsAreInitialized)
                        OptionsChanged();
                }
            }
        }


        /// <summary>
        /// Indicates which parts are reset when the browse form is shown.
        /// </summary>
        [DefaultValue(BrowseNodesResetFormOptions.ResetDefault)]
        [Description("Indicates which parts are reset after showing.")]
        public BrowseNodesResetFormOptions ResetFormAfterShow
        {
            get { return _resetFormAfterShow; }
            set { _resetFormAfterShow = value; }
        }


        /// <summary>
        /// List of each selected node path (in the form of a list of objects).
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public IEnumerable<IEnumerable<object>> SelectedNodePaths
        {
            get
            {
                // While active, the selected paths come from whichever control
                // GetSelectedDestinationControl names. Each path is filtered by
                // _allowedSelectedKinds, except in the default case, which passes a null tree node
                // and None.
                if (_isActiveForSelectedNodePaths)
                {
                    switch (GetSelectedDestinationControl())
                    {
                        case SelectedDestinationControl.SelectedListView:
                            return GetNodePathsFrom(selectedNodesListView.Items, _allowedSelectedKinds);
                        case SelectedDestinationControl.ListView:
                            // An exception to the rule follows: If multi-select is NOT allowed, significant item
                            // is displayed in the list, BUT the item is not selectable, then NO list item should be chosen.
                            if (!_multiSelect && (nodesListView.SelectedItems.Count == 1) &&
                                !BrowseNodeWithParent.GetSelectable(_browseable, nodesListView.SelectedItems[0], _allowedSelectedKinds, _selectableFilter))
                            {
                                return new List<IEnumerable<object>>();
                            }
                            return GetNodePathsFrom(nodesListView.SelectedItems, _allowedSelectedKinds);
                        case SelectedDestinationControl.TreeView:
                            return GetNodePathsFrom(GetValidSelectedTreeNode(), _allowedSelectedKinds);
                        default:
                            return GetNodePathsFrom((TreeNode)null, BrowseNodeKinds.None);
                    }
                }
                else
                    return _newSelectedNodePaths;
            }

            set
            {
                Contract.Requires<ArgumentNullException>(value != null);
                Contract.Requires(value == null || Contract.ForAll(value, v => v != null));
                // Null is rejected, and the staged value is applied by SelectedNodesChanged.
                if (value == null)
                    throw new ArgumentNullException("value");
                _newSelectedNodePaths = value;
                SelectedNodesChanged();
            }
        }


        /// <summary>
        /// Current status of the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public BrowseNodesControlStatus Status
        {
            get { return _status; }
        }


        /// <summary>
        /// Indicates from which place (tree or list) the terminal node is newly entered.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public BrowseTerminalNodePlace TerminalNodePlace
        {
            get
            {
                // While active, the value is derived: a valid focused list item gives PreferList,
                // otherwise PreferTree. When inactive, the last assigned value is returned.
                if (_isActive)
                {
                    return (GetValidFocusedListViewItem() != null) ? BrowseTerminalNodePlace.PreferList : BrowseTerminalNodePlace.PreferTree;
                }
                return _terminalNodePlace;
            }
            set
            {
                // The assigned value is also copied into _resetTerminalNodePlace as well as
                // _terminalNodePlace.
                _terminalNodePlace = value;
                _resetTerminalNodePlace = value;
            }
        }


        /// <summary>
        /// Filters applied to branches while browsing.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public Dictionary<object, object> BranchFilters
        {
            get
            {
                // While active for filters, the branch filters are produced by GetNodeFilters for
                // the Branches slot. Otherwise the staged dictionary is returned.
                if (_isActiveForNodeFilters)
                    return GetNodeFilters(BrowseNodeWithParent.KindIndex.Branches);
                else
                    return _newBranchFilters;
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null);
                Contract.Requires(value == null || Contract.ForAll(value.Values, v => v != null));
                if (value == null)
                    throw new ArgumentNullException("value");
                // The staged dictionary is applied by NodeFiltersChanged, and the Branch kind
                // tells it which filter set changed.
                _newBranchFilters = value;
                NodeFiltersChanged(BrowseNodeKinds.Branch);
            }
        }


        /// <summary>
        /// Filters applied to leaves while browsing.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Dictionary<object, object> LeafFilters
        {
            get
            {
                // Mirrors BranchFilters, using the Leaves slot.
                if (_isActiveForNodeFilters)
                    return GetNodeFilters(BrowseNodeWithParent.KindIndex.Leaves);
                else
                    return _newLeafFilters;
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null);
                Contract.Requires(value == null || Contract.ForAll(value.Values, v => v != null));
                if (value == null)
                    throw new ArgumentNullException("value");
                // Mirrors the BranchFilters setter, passing the Leaf kind to NodeFiltersChanged.
                _newLeafFilters = value;
                NodeFiltersChanged(BrowseNodeKinds.Leaf);
            }
        }


        /// <summary>
        /// Indicates whether form icon is loaded from browse presentation.
        /// </summary>
        [DefaultValue(false)]
        [Description("Indicates whether form icon is loaded from browse presentation.")]
        public bool SetFormIconByBrowsePresentation { get; set; }


        /// <summary>
        /// Indicates whether title is loaded from browse presentation.
        /// </summary>
        [Description("Indicates whether title is loaded from browse presentation.")]
        [DefaultValue(false)]
        public bool SetFormTitleByBrowsePresentation { get; set; }


        /// <summary>
        /// Indicates whether cancel button is linked to form cancel button.
        /// </summary>
        [Description("Indicates whether cancel button is linked to form cancel button.")]
        [DefaultValue(false)]
        public bool LinkCancelButtonToForm { get; set; }


        /// <summary>
        /// Indicates whether buttons are displayed.
        /// </summary>
        [Description("Indicates whether buttons are displayed.")]
        [DefaultValue(false)]
        [ResetPropertyUsingDefaultValue(false)]
        public bool ShowButtons
        {
            get { return _showButtons; }
            set
            {
                // Returns early when the value is unchanged. Otherwise buttonsPanel visibility
                // follows the new value.
                if (_showButtons == value)
                    return;
                _showButtons = value;
                buttonsPanel.Visible = _showButtons;
            }
        }


        /// <summary>
        /// Indicates whether OK button is pressed after double click on node in single mode.
        /// </summary>
        [Description("Indicates whether OK button is pressed after double click on node in single mode.")]
        [DefaultValue(false)]
        public bool ClickOnOkButtonAfterDoubleClickInSingleSelect { get; set; }


        /// <summary>
        /// Indicates whether control hooks form closing event and cancels form close if condition is false.
        /// </summary>
        [Description("Indicates whether control hooks form closing event and cancels form close if condition is false.")]
        [DefaultValue(false)]
        public bool HookFormClosing { get; set; }


        /// <summary>
        /// Indicates whether control remembers values after inactivated. If null, it is by DialogResult.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DialogResult")]
        [DefaultValue(null)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Description("Indicates whether control remembers values after inactivated. If null, it is by DialogResult.")]
        public bool? RememberValuesAfterInactivated { get; set; }


        /// <summary>
        /// Indicates whether control start browsing when control is first displayed.
        /// </summary>
        [DefaultValue(true)]
        [Description("Indicates whether control start browsing when control is first displayed.")]
        public bool AutoStart { get; set; }

        /// <summary>
        /// Indicates whether control start browsing when is show and stop when form is closing.
        /// </summary>
        [DefaultValue(true)]
        [Description("Indicates whether control start browsing when is show and stop when form is closing.")]
        public bool StartAfterShowAndStopAfterClosing { get; set; }
    }
}
