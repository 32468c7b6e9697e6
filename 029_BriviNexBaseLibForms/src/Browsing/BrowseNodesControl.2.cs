/*
 * Holds the control's field defaults, its constructor and its public properties. Most setters
 * write a pending `_new...` field and then call a change handler such as BrowseableChanged,
 * PresentationChanged, SelectedNodesChanged, ManuallyAddedChanged or NodeFiltersChanged. The
 * matching getters read live state from the tree view, the list views or the node cache while an
 * `_isActiveFor...` flag is set, and return the pending value otherwise. The constructor wires
 * child controls only after InitializeComponent, and changes to selectability reset the node cache
 * before the selected paths are tested again.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Forms.Diagnostics;
using BriviNex.BaseLib.Resources;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
/// <summary>
/// Represents a user control that displays a tree view and/or a list view with a hierarchical structure of nodes.
/// </summary>
public partial class BrowseNodesControl: UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer
{

    #region Private Fields

    /// <summary>
    /// Starts as an EmptyBrowseable, so the Browseable getter has a non-null value before any real
    /// source reaches this field.
    /// </summary>
    [NotNull] [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private IBrowseable _browseable = new EmptyBrowseable();
    /// <summary>
    /// The default presentation singletons are also handed to BrowseTypeDescriptions in the
    /// constructor.
    /// </summary>
    [NotNull] [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private IBrowsePresentation _browsePresentation = DefaultBrowsePresentation.Instance;
    [NotNull] [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private INodePresentation _nodePresentation = DefaultNodePresentation.Instance;
    /// <summary>
    /// Selectable by default. Switching to NodeIdentification forces single selection through both
    /// the Mode and MultiSelect setters.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private BrowseNodesFormMode _mode = BrowseNodesFormMode.Selectable;
    /// <summary>
    /// A field initializer, not the setter, so assigning it here does not touch
    /// nodesListView.MultiSelect.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _multiSelect = true;
    /// <summary>
    /// Both lists allow all views by default. SortSelectedBranchesFirst from these options decides
    /// the selected list comparer's KindsMask in the constructor and in AllowedSelectedKinds.
    /// </summary>
    [NotNull] [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private BrowseNodesControlOptions _options = new BrowseNodesControlOptions { ListAllowAllViews = true, SelectedListAllowAllViews = true };
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private BrowseNodesResetFormOptions _resetFormAfterShow = BrowseNodesResetFormOptions.ResetDefault;
    /// <summary>
    /// Accepts every node by default. The SelectableFilter setter swaps null for the same
    /// accept-all lambda, so this field is never left null by that setter.
    /// </summary>
    [NotNull] [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Predicate<object> _selectableFilter = o => true;
    /// <summary>
    /// Pending values written by the public setters. The getters return them while the matching
    /// `_isActiveFor...` flag is false.
    /// </summary>
    [NotNull] private IEnumerable<object> _newCurrentPath = Enumerable.Empty<object>();
    [NotNull] private IEnumerable<IEnumerable<object>> _newManuallyAddedNodePaths = Enumerable.Empty<IEnumerable<object>>();
    [NotNull] private IEnumerable<IEnumerable<object>> _newSelectedNodePaths = Enumerable.Empty<IEnumerable<object>>();
    [NotNull] private Dictionary<object, object> _newBranchFilters = new Dictionary<object, object>();
    [NotNull] private Dictionary<object, object> _newLeafFilters = new Dictionary<object, object>();
    /// <summary>
    /// Holds two dictionaries, the same slot count as the two-element _filterPropertyChanged and
    /// _filterTreeNode arrays and the two KindIndex values tagged on the filter grids.
    /// </summary>
    [NotNull] private readonly Dictionary<object, object>[] _predefinedFilters = { new Dictionary<object, object>(), new Dictionary<object, object>() };
    /// <summary>
    /// All kinds by default. When SortSelectedBranchesFirst is off, this value also becomes the
    /// selected list comparer's KindsMask.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private BrowseNodeKinds _allowedSelectedKinds = BrowseNodeKinds.All;
    /// <summary>
    /// Text formats are loaded from BrowsingResource and marked for localization, so each can be
    /// replaced with translated text.
    /// </summary>
    [NotNull] [LocalizationRequired]
    private string _listItemNoItemTextFormat = BrowsingResource.ListItemNoItemTextFormat;
    [NotNull] [LocalizationRequired]
    private string _listItemNoItemAfterFilterTextFormat = BrowsingResource.ListItemNoItemAfterFilterTextFormat;
    [NotNull] [LocalizationRequired]
    private string _countOfSelectedNodesTextFormat = BrowsingResource.CountOfSelectedNodesTextFormat;
    [NotNull] [LocalizationRequired]
    private string _countOfSelectedNodeTextFormat = BrowsingResource.CountOfSelectedNodeTextFormat;

    /// <summary>
    /// Root of the node cache, marked as cache root and branch. ResetSelectable(true) is called on
    /// it whenever AllowedSelectedKinds or SelectableFilter changes, and the ManuallyAddedNodePaths
    /// getter reads its manually added descendants.
    /// </summary>
    [NotNull]
    private BrowseNodeWithParent _cacheRoot = new BrowseNodeWithParent { IsCacheRoot = true, Kinds = BrowseNodeKinds.Branch };

    /// <summary>
    /// Starts as Guid.Empty. The CurrentPath setter passes this field by ref to
    /// GenerateNewLineGuid, so the helper can replace the stored guid.
    /// </summary>
    private Guid _resetLineGuid = Guid.Empty;
    private Guid _setCurrentPathLineGuid = Guid.Empty;
    /// <summary>
    /// These are lists rather than single guids, so each kind of operation can hold more than one
    /// guid at a time.
    /// </summary>
    [NotNull] private readonly List<Guid> _addSubtreeLineGuids = new List<Guid>();
    [NotNull] private readonly List<Guid> _setSelectedLineGuids = new List<Guid>();
    [NotNull] private readonly List<Guid> _addManuallyAddedNodeLineGuids = new List<Guid>();

    private bool _callAfterEnter = true;
    /// <summary>
    /// Starts at -1, a value no list index can take.
    /// </summary>
    private int _lastTopIndex = -1;

    [NotNull] private IEnumerable<object> _informationNodePath = Enumerable.Empty<object>();
    private int _delayClearNodeInformation = 200;
    [NotNull] private IEnumerable<object> _eventCurrentPath = Enumerable.Empty<object>();
    private bool _eventCurrentPathPartially = true;
    private bool _eventCurrentPathAfterSelectInTree = true;

    /// <summary>
    /// Starts empty and is never null. It is declared non-readonly, so the list itself can be
    /// replaced.
    /// </summary>
    [NotNull] private List<IEnumerable<object>> _previousSelectedNodePaths = new List<IEnumerable<object>>();

    [NotNull]
    private readonly List<Delegate> _updateChildrenDelegatesWaitingToEndEditing = new List<Delegate>();
    /// <summary>
    /// Two flags, one per filter slot, matching the two-dictionary layout of _predefinedFilters.
    /// </summary>
    [NotNull]
    private readonly bool[] _filterPropertyChanged = new bool[2];
    [NotNull]
    private readonly TreeNode[] _filterTreeNode = new TreeNode[2];

    /// <summary>
    /// Read-only reference: entries are added or removed, but the list object itself stays the same
    /// for the control's lifetime.
    /// </summary>
    [NotNull]
    private readonly List<StatusLink> _statusLink = new List<StatusLink>();
    private int _delayForDisplayingStatusText = 500;

    [NotNull] [LocalizationRequired]
    private string _listItemWorkingTextFormat = BrowsingResource.ListItemWorkingTextFormat;
    [NotNull] [LocalizationRequired]
    private string _treeNodeWorkingTextFormat = BrowsingResource.TreeNodeWorkingTextFormat;
    /// <summary>
    /// The working-text delay used after setting the current path is set lower than the general
    /// working-text delay.
    /// </summary>
    private int _delayForDisplayingWorkingText = 500;
    private int _delayForDisplayingWorkingTextAfterSetCurrentPath = 100;

    #endregion

    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public BrowseNodesControl()
    {
        // Runs before InitializeComponent, so at this point child controls such as nodesListView
        // do not exist yet.
        this.ResetPropertiesUsingDefaultAttributes(false);
        // HandleCreated matters because the IsActive setter refuses to switch on until a window
        // handle exists.
        HandleCreated += BrowseNodesControl_HandleCreated;
        HandleDestroyed += BrowseNodesControl_HandleDestroyed;
        // The marker manager is built before InitializeComponent and is given this control.
        _markerManager = new BrowseNodesControlMarkerManager(this);

        InitializeComponent();
        // The InteriorPadding setter checks this flag, so OptionsChanged is not run from that
        // setter until the child controls exist.
        _componentsAreInitialized = true;

        // Share tool strip images with the menu items
        refreshToolStripMenuItem.Image = refreshToolStripButton.Image;
        // Each menu item reuses its toolbar button's image, so both show the same icon.
        // refresh2ToolStripMenuItem shares the refresh image as well.
        upToolStripMenuItem.Image = upToolStripButton.Image;
        showOrHideTreeToolStripMenuItem.Image = showOrHideTreeToolStripButton1.Image;
        addNewNodeTypeStripComboBox.Image = addNewNodeToolStripButton.Image;
        addNewNodeToolStripMenuItem.Image = addNewNodeToolStripButton.Image;
        deleteNodeToolStripMenuItem.Image = deleteNodeToolStripButton.Image;
        viewNodeErrorsToolStripMenuItem.Image = viewNodeErrorsToolStripButton.Image;
        refresh2ToolStripMenuItem.Image = refreshToolStripButton.Image;

        nodesTreeView.TreeViewNodeSorter = new BrowseTreeNodeComparer();

        // The main list sorts by column 0 in ascending order. The checkbox's Tag points to this
        // list, so code that reads the Tag can reach the list.
        AddSupportForIBrowseContent(nodesListView);
        nodesListView.ListViewItemSorter = new BrowseListViewItemComparer(nodesListView, 0, SortOrder.Ascending);
        listViewsCheckBox.Tag = nodesListView;

        AddSupportForIBrowseContent(selectedNodesListView);
        // The KindsMask rule matches the AllowedSelectedKinds setter. With
        // SortSelectedBranchesFirst on the mask is None, otherwise it is the allowed kinds. Keep
        // the two expressions in step.
        selectedNodesListView.ListViewItemSorter = new BrowseListViewItemComparer(selectedNodesListView, 0, SortOrder.Ascending)
        {
            KindsMask = _options.SortSelectedBranchesFirst ? BrowseNodeKinds.None : _allowedSelectedKinds
        };
        selectedListViewsCheckBox.Tag = selectedNodesListView;

        // Each filter grid is tagged with its KindIndex, and each Apply, Cancel or Default button
        // is tagged with its grid. A handler can therefore go from button to grid to kind without
        // knowing which button raised the event.
        branchesFilterPropertyGrid.Tag = BrowseNodeWithParent.KindIndex.Branches;
        branchFilterApplyButton.Tag = branchesFilterPropertyGrid;
        branchFilterCancelButton.Tag = branchesFilterPropertyGrid;
        branchFilterDefaultButton.Tag = branchesFilterPropertyGrid;
        leavesFilterPropertyGrid.Tag = BrowseNodeWithParent.KindIndex.Leaves;
        leafFilterApplyButton.Tag = leavesFilterPropertyGrid;
        leafFilterCancelButton.Tag = leavesFilterPropertyGrid;
        leafFilterDefaultButton.Tag = leavesFilterPropertyGrid;

        // Built with the presentation objects present at construction time, the tree image list,
        // four list image lists, and callbacks GetSelectable and UpdateTreeNodeText.
        _typeDescriptions = new BrowseTypeDescriptions(_browsePresentation, _nodePresentation,
            treeImageList, listLargeImageList, listSmallImageList, selectedLargeImageList, selectedSmallImageList,
            GetSelectable, UpdateTreeNodeText);

        // With EnableNotifyMessage set, WinForms calls OnNotifyMessage for each window message the
        // control receives.
        SetStyle(ControlStyles.EnableNotifyMessage, true);

        // When _reOptionsChanged is set here, OptionsChanged runs once at the end of construction,
        // after every child control, sorter and tag is in place.
        if (_reOptionsChanged)
        {
            OptionsChanged();
        }
    } // BrowseNodesControl

    #region Public Properties

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public BrowseNodeKinds AllowedSelectedKinds
    {
        get { return _allowedSelectedKinds; }
        // Order matters: the new kinds are stored first, then the cache's selectable state is
        // reset, and only then are the selected paths tested again. Testing before the reset could
        // reuse stale selectability.
        set
        {
            _allowedSelectedKinds = value;
            _cacheRoot.ResetSelectable(true);
            ReTestSelectedNodePaths();

            // Update selected nodes list view comparer
            var comparer = selectedNodesListView.ListViewItemSorter as BrowseListViewItemComparer;
            // The sorter is cast with `as`, so if ListViewItemSorter holds another comparer type
            // the KindsMask update is skipped.
            if (comparer != null)
            {
                comparer.KindsMask = _options.SortSelectedBranchesFirst ? BrowseNodeKinds.None : _allowedSelectedKinds;
            }
        } // set
    } // AllowedSelectedKinds

    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public IBrowseable Browseable
    {
        get { return _browseable; }
        set
        {
            // The getter returns _browseable, which this setter does not write itself. The getter
            // returns whatever BrowseableChanged(true) leaves in that field.
            _newBrowseable = value;
            BrowseableChanged(true);
        }
    } // Browseable

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IBrowsePresentation BrowsePresentation
    {
        get { return _browsePresentation; }
        set
        {
            // Both presentation setters store a pending value and share PresentationChanged, so
            // changing either one takes the same update path.
            _newBrowsePresentation = value;
            PresentationChanged();
        }
    } // BrowsePresentation

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public INodePresentation NodePresentation
    {
        get { return _nodePresentation; }
        set
        {
            _newNodePresentation = value;
            PresentationChanged();
        }
    } // NodePresentation

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public IEnumerable<object> CurrentPath
    {
        get
        {
            // While active, a valid focused list item takes priority over the tree selection. For
            // example, a focused file in the list wins over its folder selected in the tree.
            if (_isActiveForCurrentPath)
            {
                var focusedItem = GetValidFocusedListViewItem();
                if (focusedItem != null)
                {
                    return BrowseNodeWithParent.GetNodePath(focusedItem);
                }
                return BrowseNodeWithParent.GetNodePath(GetValidSelectedTreeNode());
            }
            return _newCurrentPath;
        }
        set
        {
            _newCurrentPath = value;
            // The new path is stored first so SetNewCurrentPath can read it. The line guid is
            // regenerated for the SettingCurrentPath status on every assignment.
            SetNewCurrentPath(true, null, GenerateNewLineGuid(ref _setCurrentPathLineGuid,
                BrowseNodesControlStatus.SettingCurrentPath));
        }
    } // CurrentPath

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsActive
    {
        get { return _isActive; }
        // ReSharper disable BaseLib.InternalCallsFromBaseLibShouldBeMarked
        private set
        // ReSharper restore BaseLib.InternalCallsFromBaseLibShouldBeMarked
        {
            // Setting the same value does nothing. Switching to true is refused without a handle
            // or in design mode, while switching to false always proceeds. BeforeIsActiveChanged
            // sees the old flag and AfterIsActiveChanged sees the new one.
            if (_isActive != value)
            {
                // ReSharper disable once BaseLib.WrongConditionInConditionalAttribute
                if (value) // From false to true
                {
                    // Prevention against becoming active in Designer or when the handle is not yet created.
                    if (!IsHandleCreated || DesignMode)
                    {
                        return;
                    }
                }
                BeforeIsActiveChanged(value);
                _isActive = value;
                AfterIsActiveChanged();
            }
        } // set
    } // IsActive

    [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public IEnumerable<IEnumerable<object>> ManuallyAddedNodePaths
    {
        get
        {
            if (_isActiveForManuallyAddedNodePaths)
            {
                // While active, the paths are computed from the node cache, not from the pending
                // value assigned to the setter.
                return BrowseNodeWithParent.GetManuallyAdded(_cacheRoot, BrowseNodeKinds.All, BrowseNodeKinds.None, true);
            }
            return _newManuallyAddedNodePaths;
        }
        set
        {
            _newManuallyAddedNodePaths = value;
            ManuallyAddedChanged();
        }
    } // ManuallyAddedNodePaths

    [DefaultValue(0)]
    [Description("Minimum level.")]
    public int MinimumLevel
    {
        get { return _minimumLevel; }
        set { _minimumLevel = value; }
    } // MinimumLevel

    [DefaultValue(BrowseNodesFormMode.Selectable)]
    [Description("Mode.")]
    [ResetPropertyUsingDefaultValue(false)]
    public BrowseNodesFormMode Mode
    {
        get { return _mode; }
        set
        {
            // Only NodeIdentification adjusts MultiSelect. Moving back to another mode leaves
            // MultiSelect false until it is set again.
            _mode = value;

            // Adjust some dependent settings
            if (_mode == BrowseNodesFormMode.NodeIdentification)
            {
                MultiSelect = false;
            }
        }
    } // Mode

    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [DefaultValue(true)]
    [ResetPropertyUsingDefaultValue(false)]
    [Description("Indicates whether multi-select is allowed.")]
    public bool MultiSelect
    {
        get { return _multiSelect; }
        set
        {
            // In NodeIdentification mode any requested value becomes false, so setting true stores
            // false. Only nodesListView is updated; selectedNodesListView is left as it is.
            var mySetting = value;

                // Adjust some dependent settings
            if (_mode == BrowseNodesFormMode.NodeIdentification)
            {
                mySetting = false;
            }
            _multiSelect = mySetting;
            nodesListView.MultiSelect = _multiSelect;
        }
    } // MultiSelect

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public INodeIdentification NodeIdentification { get; set; }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Predicate<object> SelectableFilter
    {
        get { return _selectableFilter; }
        set
        {
            // Replacing the filter invalidates cached selectability, so the cache is reset before
            // the selected paths are tested again.
            _selectableFilter = value ?? (o => true);
            _cacheRoot.ResetSelectable(true);
            ReTestSelectedNodePaths();
        }
    } // SelectableFilter

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [LocalizationRequired(false)]
    public string SelectedNodeId => _selectedNodeId;

    [Description("Options.")]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public BrowseNodesControlOptions Options
    {
        get { return _options; }
        set
        {
            _options = value;
            OptionsChanged();
        }
    } // Options

    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    [Description("Represents distance from the edge of the internal controls.")]
    [DefaultValue(typeof(Padding), "0,0,0,0")]
    public Padding InteriorPadding
    {
        get { return _interiorPadding; }
        set
        {
            if (_interiorPadding != value)
            {
                _interiorPadding = value;
                if (_componentsAreInitialized)
                {
                    OptionsChanged();
                }
            }
        }
    } // InteriorPadding

    [Description("Indicates which parts are reset after showing.")]
    [DefaultValue(BrowseNodesResetFormOptions.ResetDefault)]
    public BrowseNodesResetFormOptions ResetFormAfterShow
    {
        get { return _resetFormAfterShow; }
        set { _resetFormAfterShow = value; }
    } // ResetFormAfterShow

    [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public IEnumerable<IEnumerable<object>> SelectedNodePaths
    {
        get
        {
            if (_isActiveForSelectedNodePaths)
            {
                // The source of the selection depends on the destination control: the selected
                // list's items, the main list's selected items, or the tree's selected node. Any
                // other case passes a null node with kind None.
                switch (GetSelectedDestinationControl())
                {
                case SelectedDestinationControl.SelectedListView:
                    return GetNodePathsFrom(selectedNodesListView.Items, _allowedSelectedKinds);
                case SelectedDestinationControl.ListView:
                    // In single-select mode, one selected list item that fails the selectable test
                    // yields an empty list instead of its path.
                    if (!_multiSelect && nodesListView.SelectedItems.Count == 1 &&
                        !BrowseNodeWithParent.GetSelectable(_browseable, nodesListView.SelectedItems[0],
                            _allowedSelectedKinds, _selectableFilter))
                    {
                        return new List<IEnumerable<object>>();
                    }
                    return GetNodePathsFrom(nodesListView.SelectedItems, _allowedSelectedKinds);
                case SelectedDestinationControl.TreeView:
                    return GetNodePathsFrom(GetValidSelectedTreeNode(), _allowedSelectedKinds);
                default:
                    return GetNodePathsFrom((TreeNode) null, BrowseNodeKinds.None);
                } // switch
            }
            return _newSelectedNodePaths;
        }
        set
        {
            _newSelectedNodePaths = value;
            SelectedNodesChanged();
        }
    } // SelectedNodePaths

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public BrowseNodesControlStatus Status => _status;

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public BrowseTerminalNodePlace TerminalNodePlace
    {
        get
        {
            // While active, the place is derived from focus: PreferList if a valid list item is
            // focused, otherwise PreferTree. The stored value is only returned when inactive.
            if (_isActive)
            {
                return GetValidFocusedListViewItem() != null
                    ? BrowseTerminalNodePlace.PreferList
                    : BrowseTerminalNodePlace.PreferTree;
            }
            return _terminalNodePlace;
        }
        set
        {
            // The value is also copied to _resetTerminalNodePlace, which keeps a second copy apart
            // from _terminalNodePlace.
            _terminalNodePlace = value;
            _resetTerminalNodePlace = value;
        }
    } // TerminalNodePlace

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public Dictionary<object, object> BranchFilters
    {
        // While node filters are active the getter builds them from the Branches slot. Otherwise
        // it returns the pending dictionary, which the caller can change in place.
        get { return _isActiveForNodeFilters ? GetNodeFilters(BrowseNodeWithParent.KindIndex.Branches) : _newBranchFilters; }
        set
        {
            _newBranchFilters = value;
            NodeFiltersChanged(BrowseNodeKinds.Branch);
        }
    } // BranchFilters

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public Dictionary<object, object> LeafFilters
    {
        // Same pattern as BranchFilters, using the Leaves slot and BrowseNodeKinds.Leaf for the
        // change notification.
        get { return _isActiveForNodeFilters ? GetNodeFilters(BrowseNodeWithParent.KindIndex.Leaves) : _newLeafFilters; }
        set
        {
            _newLeafFilters = value;
            NodeFiltersChanged(BrowseNodeKinds.Leaf);
        }
    } // LeafFilters

    [Description("Indicates whether form icon is loaded from browse presentation.")]
    [DefaultValue(false)]
    public bool SetFormIconByBrowsePresentation { get; set; }

    [Description("Indicates whether title is loaded from browse presentation.")]
    [DefaultValue(false)]
    public bool SetFormTitleByBrowsePresentation { get; set; }

    [Description("Indicates whether cancel button is linked to form cancel button.")]
    [DefaultValue(false)]
    public bool LinkCancelButtonToForm { get; set; }

    [Description("Indicates whether buttons are displayed.")]
    [DefaultValue(false)]
    [ResetPropertyUsingDefaultValue(false)]
    public bool ShowButtons
    {
        get { return _showButtons; }
        set
        {
            // An unchanged value returns early. Otherwise the flag decides buttonsPanel visibility
            // directly.
            if (_showButtons == value)
                return;

            _showButtons = value;
            buttonsPanel.Visible = _showButtons;
        }
    } // ShowButtons

    [Description("Indicates whether OK button is pressed after double click on node in single mode.")]
    [DefaultValue(false)]
    public bool ClickOnOkButtonAfterDoubleClickInSingleSelect { get; set; }

    [Description("Indicates whether control hooks form closing event and cancels form close if condition is false.")]
    [DefaultValue(false)]
    public bool HookFormClosing { get; set; }

    [Description("Indicates whether control remembers values after inactivated. If null, it is by DialogResult.")]
    [DefaultValue(null)]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
        MessageId = "CheckSpelling_DialogResult")]
    public bool? RememberValuesAfterInactivated { get; set; }

    [Description("Indicates whether control start browsing when control is first displayed.")]
    [DefaultValue(true)]
    public bool AutoStart { get; set; }

    [Description("Indicates whether control start browsing when is show and stop when form is closing.")]
    [DefaultValue(true)]
    public bool StartAfterShowAndStopAfterClosing { get; set; }

    #endregion
}

}
