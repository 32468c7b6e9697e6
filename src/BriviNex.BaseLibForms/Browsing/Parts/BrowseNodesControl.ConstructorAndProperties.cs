using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Form or control unifying browse and selection of nodes from a hierarchic data source.
    /// </summary>
    internal partial class BrowseNodesControl : UserControl,
        IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer, IBrowsePresentationHost
    {
        /// <summary>
        /// The empty browseable is the placeholder until a real source is applied, so the field is
        /// never null.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IBrowseable _browseable = new EmptyBrowseable();

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IBrowsePresentation _browsePresentation = DefaultBrowsePresentation.Instance;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private INodePresentation _nodePresentation = DefaultNodePresentation.Instance;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BrowseNodesFormMode _mode = BrowseNodesFormMode.Selectable;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _multiSelect = true;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BrowseNodesControlOptions _options = new BrowseNodesControlOptions
        {
            ListAllowAllViews = true,
            SelectedListAllowAllViews = true,
        };

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BrowseNodesResetFormOptions _resetFormAfterShow =
            BrowseNodesResetFormOptions.ResetDefault;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Predicate<object> _selectableFilter = o => true;

        [NotNull]
        private IEnumerable<object> _newCurrentPath = Enumerable.Empty<object>();

        [NotNull]
        private IEnumerable<IEnumerable<object>> _newManuallyAddedNodePaths = Enumerable.Empty<IEnumerable<object>>();

        [NotNull]
        private BrowseNodePaths _newSelectedNodePaths = BrowseNodePaths.Empty;

        [NotNull]
        private Dictionary<object, object> _newBranchFilters = new Dictionary<object, object>();

        [NotNull]
        private Dictionary<object, object> _newLeafFilters = new Dictionary<object, object>();

        /// <summary>
        /// Two slots indexed by KindIndex: branches, then leaves. The same applies to
        /// _filterPropertyChanged and _filterTreeNode.
        /// </summary>
        [NotNull]
        private readonly Dictionary<object, object>[] _predefinedFilters =
            { new Dictionary<object, object>(), new Dictionary<object, object>() };

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BrowseNodeKinds _allowedSelectedKinds = BrowseNodeKinds.All;

        [LocalizationRequired]
        [NotNull]
        private string _listItemNoItemTextFormat = BrowsingResource.ListItemNoItemTextFormat;

        [LocalizationRequired]
        [NotNull]
        private string _listItemNoItemAfterFilterTextFormat = BrowsingResource.ListItemNoItemAfterFilterTextFormat;

        [LocalizationRequired]
        [NotNull]
        private string _countOfSelectedNodesTextFormat = BrowsingResource.CountOfSelectedNodesTextFormat;

        [LocalizationRequired]
        [NotNull]
        private string _countOfSelectedNodeTextFormat = BrowsingResource.CountOfSelectedNodeTextFormat;

        /// <summary>
        /// This is the synthetic root of the node cache. It is marked as a branch so that top-level
        /// nodes can hang under it.
        /// </summary>
        [NotNull]
        private BrowseNodeWithParent _cacheRoot = new BrowseNodeWithParent
        {
            IsCacheRoot = true,
            Kinds = BrowseNodeKinds.Branch,
        };

        private Guid _resetLineGuid = Guid.Empty;


        private Guid _setCurrentPathLineGuid = Guid.Empty;


        /// <summary>
        /// These lists hold the guids of outstanding operations of each kind, while single
        /// operations such as reset and set-current-path keep only one guid each.
        /// </summary>
        [NotNull]
        private readonly List<Guid> _addSubtreeLineGuids = new List<Guid>();

        [NotNull]
        private readonly List<Guid> _setSelectedLineGuids = new List<Guid>();

        [NotNull]
        private readonly List<Guid> _addManuallyAddedNodeLineGuids = new List<Guid>();

        private bool _callAfterEnter = true;

        private int _lastTopIndex = -1;

        [NotNull]
        private BrowseNodePath _informationNodePath = BrowseNodePath.Empty;

        private int _delayClearNodeInformation = 200;

        [NotNull]
        private BrowseNodePath _eventCurrentPath = BrowseNodePath.Empty;

        private bool _eventCurrentPathPartially = true;

        private bool _eventCurrentPathAfterSelectInTree = true;

        [NotNull]
        private BrowseNodePaths _previousSelectedNodePaths = BrowseNodePaths.Empty;

        /// <summary>
        /// Child updates that arrive while a node label is being edited wait here, and they are run
        /// once editing ends.
        /// </summary>
        [NotNull]
        private readonly List<Delegate> _updateChildrenDelegatesWaitingToEndEditing = new List<Delegate>();

        [NotNull]
        private BrowseNodePath _toolsNodePath = BrowseNodePath.Empty;

        [NotNull]
        private readonly bool[] _filterPropertyChanged = new bool[2];

        [NotNull]
        private readonly TreeNode[] _filterTreeNode = new TreeNode[2];


        [NotNull]
        private readonly List<StatusLink> _statusLink = new List<StatusLink>();


        private int _delayForDisplayingStatusText = 500;

        [LocalizationRequired]
        [NotNull]
        private string _listItemWorkingTextFormat = BrowsingResource.ListItemWorkingTextFormat;

        [LocalizationRequired]
        [NotNull]
        private string _treeNodeWorkingTextFormat = BrowsingResource.TreeNodeWorkingTextFormat;

        private int _delayForDisplayingWorkingText = 500;

        private int _delayForDisplayingWorkingTextAfterSetCurrentPath = 100;

        #region ' CTOR '
        /// <summary>
        /// Order matters here. Default-attribute reset runs before InitializeComponent, and
        /// _componentsAreInitialized is set only after it. Until then, property setters such as
        /// InteriorPadding skip OptionsChanged, because the child controls do not exist yet.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public BrowseNodesControl()
        {
            // Properties marked ResetPropertyUsingDefaultValue(false) (Mode, MultiSelect,
            // ShowButtons) are passed over by this reset. Their field initializers and setters
            // stay in charge.
            this.ResetPropertiesUsingDefaultAttributes(false);

            HandleCreated += BrowseNodesControl_HandleCreated;
            HandleDestroyed += BrowseNodesControl_HandleDestroyed;

            _markerManager = new BrowseNodesControlMarkerManager(this);

            InitializeComponent();
            ApplyDesignerLayout();
            InitializeNewerComponents();

            branchesFilterPropertyGrid.ContextMenuStrip = PropertyGridExtension.CreateContextMenuStrip(branchesFilterPropertyGrid);
            leavesFilterPropertyGrid.ContextMenuStrip = PropertyGridExtension.CreateContextMenuStrip(leavesFilterPropertyGrid);

            // The designer-assigned menu is kept so it can be told apart from menus set later
            // through the ContextMenuStrip property.
            _initialContextMenuStrip = ContextMenuStrip;

            _initialSize = Size;

            // From this point on, setters that touch child controls may call OptionsChanged
            // directly.
            _componentsAreInitialized = true;

            // Copy images from buttons to menu items
            refreshToolStripMenuItem.Image = refreshToolStripButton.Image;
            // The shortcut keys are read from the menu items after InitializeComponent so that
            // designer changes to them are kept.
            refreshButtonShortcutToolStripMenuItem.Image = refreshToolStripButton.Image;
            _refreshShortcutKeys = refreshButtonShortcutToolStripMenuItem.ShortcutKeys;
            upToolStripMenuItem.Image = upToolStripButton.Image;
            showOrHideTreeToolStripMenuItem.Image = showOrHideTreeToolStripButton1.Image;
            addNewNodeTypeStripComboBox.Image = addNewNodeToolStripButton.Image;
            addNewNodeToolStripMenuItem.Image = addNewNodeToolStripButton.Image;
            addNewNodeButtonShortcutToolStripMenuItem.Image = addNewNodeToolStripButton.Image;
            _addNewNodeShortcutKeys = addNewNodeButtonShortcutToolStripMenuItem.ShortcutKeys;
            deleteNodeToolStripMenuItem.Image = deleteNodeToolStripButton.Image;
            deleteNodeButtonShortcutToolStripMenuItem.Image = deleteNodeToolStripButton.Image;
            _deleteNodeShortcutKeys = deleteNodeButtonShortcutToolStripMenuItem.ShortcutKeys;
            viewNodeErrorsToolStripMenuItem.Image = viewNodeErrorsToolStripButton.Image;
            refresh2ToolStripMenuItem.Image = refreshToolStripButton.Image;

            // Sorters are installed once here and then reconfigured in place. AllowedSelectedKinds
            // updates the KindsMask of this same comparer instance instead of replacing it.
            nodesTreeView.TreeViewNodeSorter = new BrowseTreeNodeComparer();
            AddSupportForIBrowseContent(nodesListView);
            nodesListView.ListViewItemSorter = new BrowseListViewItemComparer(
                nodesListView, 0, SortOrder.Ascending);
            listViewsCheckBox.Tag = nodesListView;

            AddSupportForIBrowseContent(selectedNodesListView);
            // When SortSelectedBranchesFirst is on, the mask is the allowed selected kinds.
            // Otherwise it is None. The same expression is repeated in the AllowedSelectedKinds setter,
            // so keep both in step.
            selectedNodesListView.ListViewItemSorter = new BrowseListViewItemComparer(
                selectedNodesListView, 0, SortOrder.Ascending)
            {
                KindsMask = _options.SortSelectedBranchesFirst ? _allowedSelectedKinds : BrowseNodeKinds.None,
            };
            selectedListViewsCheckBox.Tag = selectedNodesListView;

            // Each filter property grid carries its kind index in Tag. The shared handlers use it
            // to pick the branches or leaves slot in the two-element filter arrays.
            branchesFilterPropertyGrid.Tag = BrowseNodeWithParent.KindIndex.Branches;
            // The buttons point to their grid through Tag, so one handler can serve both the
            // branch and the leaf filter panels.
            branchFilterApplyButton.Tag = branchesFilterPropertyGrid;   // Needed for containing the information about PropertGird
            branchFilterCancelButton.Tag = branchesFilterPropertyGrid;
            branchFilterDefaultButton.Tag = branchesFilterPropertyGrid;

            leavesFilterPropertyGrid.Tag = BrowseNodeWithParent.KindIndex.Leaves;
            leafFilterApplyButton.Tag = leavesFilterPropertyGrid;   // Needed for containing the information about PropertGird
            leafFilterCancelButton.Tag = leavesFilterPropertyGrid;
            leafFilterDefaultButton.Tag = leavesFilterPropertyGrid;

            // The type descriptions are built from the presentations current at construction time.
            // GetSelectable and UpdateTreeNodeText are passed as callbacks into this control.
            _typeDescriptions = new BrowseTypeDescriptions(
                _browsePresentation,
                _nodePresentation,
                _browseNodesTexts,
                treeImageList,
                listLargeImageList,
                listSmallImageList,
                selectedLargeImageList,
                selectedSmallImageList,
                stripImageList,
                legendLargeImageList,
                legendSmallImageList,
                GetSelectable,
                UpdateTreeNodeText,
                SetSpecialStyle
            );

            SetStyle(ControlStyles.EnableNotifyMessage, true);

            // An options change can be requested while the control is still initializing. Such a
            // request sets _reOptionsChanged, and it is replayed here once everything exists.
            if (_reOptionsChanged)
            {
                OptionsChanged();
            }
        }
        #endregion

        #region ' IBrowseableHostExtension '
        /// <summary>
        /// Gets or sets the shared allowed kinds of selected nodes.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BrowseNodeKinds AllowedSelectedKinds
        {
            get
            {
                return _allowedSelectedKinds;
            }
            set
            {
                // The store must come before ResetSelectable. The selectable cache is rebuilt from
                // the new kinds, and then the current selection is tested again against them.
                _allowedSelectedKinds = value;
                _cacheRoot.ResetSelectable(true);
                ReTestSelectedNodePaths();
                BrowseListViewItemComparer browseListViewItemComparer
                = selectedNodesListView.ListViewItemSorter as BrowseListViewItemComparer;
                if (browseListViewItemComparer != null)
                {
                    // Only the mask on an existing BrowseListViewItemComparer is updated. A sorter
                    // of any other type is left as it is.
                    browseListViewItemComparer.KindsMask = _options.SortSelectedBranchesFirst ? _allowedSelectedKinds : BrowseNodeKinds.None;
                }
            }
        }

        /// <summary>
        /// Gets or sets the container browser asociated with this instance.
        /// </summary>
        /// <remarks>
        /// In classes that inherit from <see cref="Component"/>,
        /// use <see cref="Component.DesignMode"/> property on which this property is based,
        /// to prevent calling GUI methods in the visual designer.
        /// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public IBrowseable Browseable
        {
            get
            {
                return _browseable;
            }
            set
            {
                // The value is only staged in _newBrowseable. BrowseableChanged decides when it
                // becomes the live _browseable, so the getter may return the old source for a
                // time.
                _newBrowseable = value;
                BrowseableChanged(true);
            }
        }

        /// <summary>
        /// Gets or sets the provider of descriptive presentation information for this instance.
        /// </summary>
        /// <remarks>
        /// In classes that inherit from <see cref="Component"/>,
        /// use <see cref="Component.DesignMode"/> property on which this property is based,
        /// to prevent calling GUI methods in the visual designer.
        /// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IBrowsePresentation BrowsePresentation
        {
            get
            {
                return _browsePresentation;
            }
            set
            {
                // Both presentation setters stage a new value and share PresentationChanged, so
                // setting both does not require two separate rebuilds.
                _newBrowsePresentation = value;
                PresentationChanged();
            }
        }

        /// <summary>
        /// Gets or sets the ContextMenuStrip associated with this control.
        /// </summary>
        /// <value>
        /// A <see cref="ContextMenuStrip" /> for the control.
        /// </value>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_ContextMenuStrip")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        [Category("Behavior")]
        [Description("Gets or sets the ContextMenuStrip associated with this control.")]
        [CanBeNull]
        public new ContextMenuStrip ContextMenuStrip
        {
            get
            {
                return base.ContextMenuStrip;
            }
            set
            {
                base.ContextMenuStrip = value;
            }
        }

        /// <summary>
        /// Gets or sets the provider of presentation information for nodes, before it is integrated in the <see cref="BrowsePresentation"/>.
        /// </summary>
        /// <remarks>
        /// In classes that inherit from <see cref="Component"/>,
        /// use <see cref="Component.DesignMode"/> property on which this property is based,
        /// to prevent calling GUI methods in the visual designer.
        /// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public INodePresentation NodePresentation
        {
            get
            {
                // The presentation given, not its wrapping with the presentation of command nodes (PresentationChanged).
                return _wrappedNodePresentation ?? _nodePresentation;
            }
            set
            {
                _newNodePresentation = value;
                PresentationChanged();
            }
        }

        /// <summary>
        /// The complete current path in the logical tree.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public IEnumerable<object> CurrentPath
        {
            get
            {
                // Whether the live tree or the pending path is returned depends on
                // _isActiveForCurrentPath, not on IsActive.
                return GetCurrentPath(_isActiveForCurrentPath);
            }
            set
            {
                _newCurrentPath = value;
                // The activity state at the time of assignment is recorded with the path. A path
                // set while inactive is applied later, on activation.
                _newCurrentPathIsActive = _isActive;
                // This is cleared so that the final current-path-changed event fires again for
                // this new request.
                _isFinalCurrentPathChangedEventRaisedAfterChangeCurrentPath = false;
                // A fresh line guid is generated for each assignment. Work still running for an
                // earlier assignment then belongs to a superseded line.
                SetNewCurrentPath(true, null, BrowseNodesCallBackFor.AllForDone, GenerateNewLineGuid(ref _setCurrentPathLineGuid, BrowseNodesControlStatus.SettingCurrentPath));
            }
        }

        /// <summary>
        /// Gets whether the control is active.
        /// </summary>
        /// <value>
        /// True if the control is active; false otherwise.
        /// </value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            private set
            {
                // Assigning the same value is a no-op, so Before and After run only on a real
                // change.
                if (_isActive != value)
                {
                    if (value)
                    {
                        // Activation is refused while there is no window handle or while in the
                        // designer. Deactivation is never blocked.
                        if (!IsHandleCreated || DesignMode)
                        {
                            return;
                        }
                    }

                    // BeforeIsActiveChanged still sees the old _isActive value.
                    // AfterIsActiveChanged sees the new one.
                    BeforeIsActiveChanged(value);
                    _isActive = value;
                    AfterIsActiveChanged();
                }
            }
        }

        ///<summary>
        /// The complete list of paths of nodes that have been manually added to the browse tree.
        ///</summary>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public IEnumerable<IEnumerable<object>> ManuallyAddedNodePaths
        {
            get
            {
                // While active, the manually added paths are read from the cache tree. Otherwise
                // the staged value is returned unchanged, including one never applied.
                if (_isActiveForManuallyAddedNodePaths)
                {
                    // All kinds are included and none are excluded.
                    return BrowseNodeWithParent.GetManuallyAdded(_cacheRoot, BrowseNodeKinds.All, BrowseNodeKinds.None, true);
                }
                else
                {
                    return _newManuallyAddedNodePaths;
                }
            }
            set
            {
                _newManuallyAddedNodePaths = value;
                ManuallyAddedChanged();
            }
        }

        /// <summary>
        /// Gets or sets the minimum level.
        /// </summary>
        [Description("Minimum level.")]
        [DefaultValue(0)]
        public int MinimumLevel
        {
            get
            {
                return _minimumLevel;
            }
            set
            {
                _minimumLevel = value;
            }
        }

        /// <summary>
        /// Gets or sets the mode of the dialog.
        /// </summary>
        /// <value>
        /// One of the <see cref="BrowseNodesFormMode" /> values.
        /// </value>
        [Description("Mode.")]
        [DefaultValue(BrowseNodesFormMode.Selectable)]
        [ResetPropertyUsingDefaultValue(false)]
        public BrowseNodesFormMode Mode
        {
            get
            {
                return _mode;
            }
            set
            {
                _mode = value;

                // NodeIdentification mode forces single selection. Switching back to another mode
                // does not turn MultiSelect on again.
                if (_mode == BrowseNodesFormMode.NodeIdentification)
                {
                    MultiSelect = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether multi-select is allowed.
        /// </summary>
        /// <value>
        /// True if multi-select is allowed; false otherwise.
        /// </value>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [DefaultValue(true)]
        [ResetPropertyUsingDefaultValue(false)]
        [Description("Indicates whether multi-select is allowed.")]
        public bool MultiSelect
        {
            get
            {
                return _multiSelect;
            }
            set
            {
                bool multiSelect = value;

                // The NodeIdentification override applies only while active or in the designer.
                // When inactive, true can be stored even in that mode.
                if (_isActive || DesignMode)
                {
                    if (_mode == BrowseNodesFormMode.NodeIdentification)
                    {
                        multiSelect = false;
                    }
                }

                _multiSelect = multiSelect;
                // The selected-nodes list view keeps its own setting. Only the main list view
                // follows this flag.
                nodesListView.MultiSelect = _multiSelect;
            }
        }

        /// <summary>
        /// Gets or sets the node identification instance.
        /// </summary>
        /// <value>
        /// The node identification instance.
        /// </value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public INodeIdentification NodeIdentification
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the filter that qualifies a node as selectable.
        /// </summary>
        /// <value>
        /// The delegate that will be used to qualify a node as being selectable or not.
        /// </value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Predicate<object> SelectableFilter
        {
            get
            {
                return _selectableFilter;
            }
            set
            {
                // Null is replaced by a filter that accepts everything, so _selectableFilter is
                // never null.
                if (value != null)
                {
                    _selectableFilter = value;
                }
                else
                {
                    _selectableFilter = o => true;
                }
                // Selectability is cached per node, so the cache is reset before the selection is
                // tested again against the new filter.
                _cacheRoot.ResetSelectable(true);
                ReTestSelectedNodePaths();
            }
        }

        /// <summary>
        /// Returns current selected node Id.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizationRequired(false)]
        public string SelectedNodeId
        {
            get
            {
                return _selectedNodeId;
            }
        }

        /// <summary>
        /// Gets or sets the options bag for this instance.
        /// </summary>
        /// <remarks>
        /// In classes that inherit from <see cref="Component"/>,
        /// use <see cref="Component.DesignMode"/> property on which this property is based,
        /// to prevent calling GUI methods in the visual designer.
        /// </remarks>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Options.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public BrowseNodesControlOptions Options
        {
            get
            {
                return _options;
            }
            set
            {
                // Null is not guarded here, even though the field is NotNull. Callers must pass an
                // instance.
                _options = value;
                OptionsChanged();
            }
        }

#if false // The properties from InteriorPadding on stand in BrowseNodesControl.cs.
        /// <summary>
        /// Distance beyond the edge of the control.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Description("Represents distance from the edge of the internal controls.")]
        [DefaultValue(typeof (Padding), "0,0,0,0")]
        public Padding InteriorPadding
        {
            get
            {
                return _interiorPadding;
            }
            set
            {
                // This setter only reacts to a real change, and it does nothing while still inside
                // the constructor.
                if (_interiorPadding != value)
                {
                    _interiorPadding = value;
                    if (_componentsAreInitialized) { OptionsChanged(); }
                }
            }
        }

        /// <summary>
        /// Gets or sets which controls are reset when form is showed after inactivation.
        /// </summary>
        /// <value>
        /// One of the <see cref="BrowseNodesResetFormOptions" /> values.
        /// </value>
        [Description("Indicates which parts are reset after showing.")]
        [DefaultValue(BrowseNodesResetFormOptions.ResetDefault)]
        public BrowseNodesResetFormOptions ResetFormAfterShow
        {
            get
            {
                return _resetFormAfterShow;
            }
            set
            {
                _resetFormAfterShow = value;
            }
        }

        /// <summary>
        /// The list of paths of nodes that are selected.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public IEnumerable<IEnumerable<object>> SelectedNodePaths
        {
            get
            {
                // While active, the paths are read from whichever control would receive the
                // selection. Otherwise the staged value is returned.
                if (_isActiveForSelectedNodePaths)
                {
                    switch (GetSelectedDestinationControl())
                    {
                        case SelectedDestinationControl.SelectedListView:
                            return GetNodePathsFrom(selectedNodesListView.Items, _allowedSelectedKinds);
                        case SelectedDestinationControl.ListView:
                            // In single-select mode, one selected item that is not selectable
                            // yields an empty result instead of its path.
                            if (!_multiSelect && nodesListView.SelectedItems.Count == 1 &&
                              !BrowseNodeWithParent.GetSelectable(_browseable, nodesListView.SelectedItems[0], _allowedSelectedKinds, _selectableFilter))
                            {
                                return new List<IEnumerable<object>>();
                            }
                            return GetNodePathsFrom(nodesListView.SelectedItems, _allowedSelectedKinds);
                        case SelectedDestinationControl.TreeView:
                            return GetNodePathsFrom(GetValidSelectedTreeNode(), _allowedSelectedKinds);
                        default:
                            // With no destination, a null tree node and the None kind produce the
                            // result for "no selection".
                            return GetNodePathsFrom((TreeNode)null, BrowseNodeKinds.None);
                    }
                }
                else
                {
                    return _newSelectedNodePaths;
                }
            }
            set
            {
                _newSelectedNodePaths = value;
                SelectedNodesChanged();
            }
        }

        /// <summary>
        /// Gets the current status of the control.
        /// </summary>
        /// <value>
        /// The current status.
        /// </value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BrowseNodesControlStatus Status
        {
            get
            {
                return _status;
            }
        }

        /// <summary>
        /// Indicates where would OK button take the focus control to if the user would press it,
        /// based on the current focused control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BrowseTerminalNodePlace TerminalNodePlace
        {
            get
            {
                // While active, a focused list item means the list is preferred and no focused
                // item means the tree is preferred. The stored value is used only when inactive.
                if (_isActive)
                {
                    return GetValidFocusedListViewItem() != null ? BrowseTerminalNodePlace.PreferList : BrowseTerminalNodePlace.PreferTree;
                }
                else
                {
                    return _terminalNodePlace;
                }
            }
            set
            {
                _terminalNodePlace = value;
                // The value is also remembered as the reset target, so resetting after showing
                // restores what was last assigned.
                _resetTerminalNodePlace = value;
            }
        }

        /// <summary>
        /// Gets or sets the filter values for branch nodes.
        /// </summary>
        /// <value>
        /// The filter values.
        /// </value>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public Dictionary<object, object> BranchFilters
        {
            get
            {
                // While active, the filters are read back from the filter state for the kind. When
                // inactive, the staged dictionary itself is returned, so changing it changes the
                // pending filters.
                if (_isActiveForNodeFilters)
                {
                    return GetNodeFilters(BrowseNodeWithParent.KindIndex.Branches);
                }
                else
                {
                    return _newBranchFilters;
                }
            }
            set
            {
                _newBranchFilters = value;
                // The kind argument tells NodeFiltersChanged which of the two filter sets was
                // replaced.
                NodeFiltersChanged(BrowseNodeKinds.Branch);
            }
        }

        /// <summary>
        /// Gets or sets the filter values for leaf nodes.
        /// </summary>
        /// <value>
        /// The filter values.
        /// </value>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public Dictionary<object, object> LeafFilters
        {
            get
            {
                if (_isActiveForNodeFilters)
                {
                    return GetNodeFilters(BrowseNodeWithParent.KindIndex.Leaves);
                }
                else
                {
                    return _newLeafFilters;
                }
            }
            set
            {
                _newLeafFilters = value;
                NodeFiltersChanged(BrowseNodeKinds.Leaf);
            }
        }

        /// <summary>
        /// Sets the form icon by browse presentation.
        /// </summary>
        [DefaultValue(false)]
        [Description("Indicates whether form icon is loaded from browse presentation.")]
        public bool SetFormIconByBrowsePresentation { get; set; }

        /// <summary>
        /// Sets the form title by browse presentation.
        /// </summary>
        [DefaultValue(false)]
        [Description("Indicates whether title is loaded from browse presentation.")]
        public bool SetFormTitleByBrowsePresentation { get; set; }

        /// <summary>
        /// Links the cancel button to form cancel button.
        /// </summary>
        [DefaultValue(false)]
        [Description("Indicates whether cancel button is linked to form cancel button.")]
        public bool LinkCancelButtonToForm { get; set; }

        /// <summary>
        /// Gets or sets whether buttons are displayed.
        /// </summary>
        /// <value>
        /// True if buttons are visible; false otherwise.
        /// </value>
        [DefaultValue(false)]
        [ResetPropertyUsingDefaultValue(false)]
        [Description("Indicates whether buttons are displayed.")]
        public bool ShowButtons
        {
            get
            {
                return _showButtons;
            }
            set
            {
                if (_showButtons == value)
                {
                    return;
                }

                _showButtons = value;
                // The panel is only touched on a real change, thanks to the early return above.
                buttonsPanel.Visible = _showButtons;
            }
        }

        /// <summary>
        /// Indicates whether OK button is pressed after double click on node in single mode.
        /// </summary>
        [DefaultValue(false)]
        [Description("Indicates whether OK button is pressed after double click on node in single mode.")]
        public bool ClickOnOkButtonAfterDoubleClickInSingleSelect { get; set; }

        /// <summary>
        /// Hook the form closing event and cancel the form close if condition is false.
        /// </summary>
        [DefaultValue(false)]
        [Description("Indicates whether control hooks form closing event and cancels form close if condition is false.")]
        public bool HookFormClosing { get; set; }

        /// <summary>
        /// Remember values after inactivated.
        /// </summary>
        [DefaultValue(null)]
        [Description("Indicates whether control remembers values after inactivated. If null, it is by DialogResult.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DialogResult")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public bool? RememberValuesAfterInactivated { get; set; }

        /// <summary>
        /// Start browsing when the form is shown.
        /// </summary>
        [DefaultValue(true)]
        [Description("Indicates whether control start browsing when control is first displayed.")]
        public bool AutoStart { get; set; }

        /// <summary>
        /// Start after show and stop after closing.
        /// </summary>
        [DefaultValue(true)]
        [Description("Indicates whether control start browsing when is show and stop when form is closing.")]
        public bool StartAfterShowAndStopAfterClosing { get; set; }
#endif
        #endregion
    }
}
