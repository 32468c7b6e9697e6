/*
 * Holds the instance state of a Windows Forms user control that shows browseable nodes in a tree
 * view and two list views, and that also implements the browse error presentation and error
 * producer interfaces. The active browseable object and its browse and node presentations each
 * have a nullable counterpart with a _new prefix, and path and filter fields of the same group
 * start as empty sequences or fresh dictionaries. Other groups hold activity flags and GUIDs,
 * panel widths and splitter visibility, event bookkeeping, Thread references and status delays.
 * Most NotNull fields with initializers start from shared singletons, empty sequences or new
 * collections. The designer-style child controls at the end are declared without initializers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.EliminatingRichTextBoxFlicker;
using BriviNex.BaseLib.ShellApi;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.UiDescription;
using BriviNex.BaseLib.UnexpectedErrors;

using BriviNex.BaseLib.Contracts;
using BriviNex.BaseLib.Forms.ComponentModel;

// ReSharper disable RedundantBoolCompare
// ReSharper disable JoinDeclarationAndInitializer
// ReSharper disable UseObjectOrCollectionInitializer
// ReSharper disable LocalizableElement
// ReSharper disable InconsistentNaming
// ReSharper disable LoopCanBeConvertedToQuery
// ReSharper disable InvertIf
// ReSharper disable RedundantIfElseBlock
// ReSharper disable RedundantCheckBeforeAssignment
// ReSharper disable RedundantJumpStatement
// ReSharper disable UseObjectOrCollectionInitializer
// ReSharper disable PossibleMultipleEnumeration
// ReSharper disable SuggestBaseTypeForParameter

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>Control presenting list of nodes that can be selected by the user, usually in a typical Windows tool form.</summary>
    /// <remarks>
    /// <para><i>Browse nodes control</i> implements UI that can have either the <i>tree</i> form
    /// used typically in computer folder structures, or
    /// in the <i>list</i> form used typically when selecting contacts in
    /// email applications. The forms can be combined.
    /// </para>
    /// <para>The user can add new nodes if the browseable object allows it.
    /// The added nodes can be either under the current node (for the tree form) or
    /// added to the current list (for the list form).
    /// </para>
    /// <para>The tree and list forms can be optionally combined with switching by the user.</para>
    /// </remarks>
    [System.ComponentModel.ToolboxItem(false)]
    [Testing.Tester(
        "BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Testing.Tester(
        "BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Annotations.Designable]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [ComVisible(false)]
    public partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer
    {
        // ReSharper disable RedundantNameQualifier
        // ReSharper disable SuggestVarOrType_BuiltInTypes

        #region Constants

        private const BrowseNodeKinds ShowTreeNodeKindX = BrowseNodeKinds.Branch;

        #endregion

        #region Private Instance (Fixed) Fields

        /// <summary>
        /// Starts as the shared BrowseableNothing.Instance instead of null, so the NotNull
        /// annotation holds before any browseable object is assigned; DebuggerBrowsableState.Never
        /// hides this field from debugger variable windows.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private BriviNex.BaseLib.Browsing.IBrowseable _browseable = BrowseableNothing.Instance;

        /// <summary>
        /// Defaults to the shared DefaultBrowsePresentation.Instance, so a presentation object
        /// exists from construction.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IBrowsePresentation _browsePresentation = DefaultBrowsePresentation.Instance;

        /// <summary>
        /// Defaults to the shared DefaultNodePresentation.Instance, following the same pattern as
        /// the browse presentation above.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private INodePresentation _nodePresentation = DefaultNodePresentation.Instance;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _minimumLevel = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BrowseNodesFormMode _mode = BrowseNodesFormMode.Select;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _multiSelect = false;

        /// <summary>
        /// The initializer creates a new BrowseNodesControlOptions for each control instance, so at
        /// construction no two controls share an options object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private BrowseNodesControlOptions _options = new BrowseNodesControlOptions();

        /// <summary>
        /// Two BrowseNodesResetFormOptions flags, AddNewNode and Information, are joined with
        /// bitwise OR, so both are set in the starting value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BrowseNodesResetFormOptions _resetFormAfterShow = 
            BrowseNodesResetFormOptions.AddNewNode | BrowseNodesResetFormOptions.Information;

        /// <summary>
        /// The default predicate ignores its argument and returns true, so until another predicate
        /// is assigned, every object, including null, passes this filter.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Predicate<object> _selectableFilter = _ => true;

        /// <summary>
        /// Annotated as text that needs no localization; it has no initializer, so it starts null,
        /// as the CanBeNull annotation allows.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [LocalizationRequired(false)]
        [CanBeNull]
        private string _selectedNodeId;

        #endregion

        #region Private Instance Fields that cannot be changed when the form is visible and properties are reset
        /// <summary>
        /// Starts at Disabled, the same starting value as _resetTerminalNodePlace in the cache
        /// group.
        /// </summary>
        private BrowseTerminalNodePlace _terminalNodePlace = BrowseTerminalNodePlace.Disabled;
        #endregion
        #region Private Instance Fields that can have new values from properties

        /// <summary>
        /// This field and the next two have the same types as _browseable, _browsePresentation and
        /// _nodePresentation, but they are nullable and start null, whereas those three start from
        /// shared default instances.
        /// </summary>
        [CanBeNull]
        private BriviNex.BaseLib.Browsing.IBrowseable _newBrowseable;

        [CanBeNull]
        private IBrowsePresentation _newBrowsePresentation;

        [CanBeNull]
        private INodePresentation _newNodePresentation;

        /// <summary>
        /// Starts as an empty sequence rather than null, so it can be enumerated without a null
        /// check.
        /// </summary>
        [NotNull]
        private IEnumerable<object> _newCurrentPath = Enumerable.Empty<object>();

        /// <summary>
        /// A sequence of paths, where each path is itself a sequence of objects; empty at
        /// construction, like the selected node paths below.
        /// </summary>
        [NotNull]
        private IEnumerable<IEnumerable<object>> _newManuallyAddedNodePaths = Enumerable.Empty<IEnumerable<object>>();

        [NotNull]
        private IEnumerable<IEnumerable<object>> _newSelectedNodePaths = Enumerable.Empty<IEnumerable<object>>();

        /// <summary>
        /// Each control starts with its own empty dictionary for branch filters; the leaf filter
        /// dictionary below is created the same way, so the two never share an instance at
        /// construction.
        /// </summary>
        [NotNull]
        private Dictionary<object, object> _newBranchFilters = new Dictionary<object, object>();

        [NotNull]
        private Dictionary<object, object> _newLeafFilters = new Dictionary<object, object>();

        /// <summary>
        /// A readonly array of exactly two new dictionaries. Readonly fixes only the array
        /// reference, so the dictionaries inside can still be filled or cleared. Its length of two
        /// matches _filterPropertyChanged and _filterTreeNode.
        /// </summary>
        [NotNull]
        private readonly Dictionary<object, object>[] _predefinedFilters =
        {
            new Dictionary<object, object>(),
            new Dictionary<object, object>(),
        };
        #endregion

        #region Private Instance Fields that can only be changed by properties, directly or indirectly through options
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BrowseNodeKinds _allowedSelectedKinds = BrowseNodeKinds.All;

        /// <summary>
        /// Inactive at construction. The four _isActiveFor flags that follow have no initializer,
        /// so by the C# default for bool they also start false.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isActive = false;
        private bool _isActiveForCurrentPath;
        private bool _isActiveForSelectedNodePaths;
        private bool _isActiveForManuallyAddedNodePaths;
        private bool _isActiveForNodeFilters;

        /// <summary>
        /// Guid.NewGuid runs once per instance in this field initializer, so each control gets a
        /// distinct GUID from construction.
        /// </summary>
        private Guid _isActiveGuid = Guid.NewGuid();

        private bool _startAfterCreateHandle;

        /// <summary>
        /// The starting texts of this and the other text format fields are read from Resources when
        /// the control is constructed; LocalizationRequired(true) marks them as user-facing text.
        /// </summary>
        [NotNull]
        [LocalizationRequired(true)]
        private string _listItemNoItemTextFormat = Resources.MsgListItemNone;

        [NotNull]
        [LocalizationRequired(true)]
        private string _listItemNoItemAfterFilterTextFormat = Resources.MsgListItemNoneAfterFilter;

        [NotNull]
        [LocalizationRequired(true)]
        private string _countOfSelectedNodesTextFormat = Resources.MsgSelectedCountTextFormat;

        /// <summary>
        /// The plural-named and singular-named count formats both start from
        /// MsgSelectedCountTextFormat, so they hold equal text until one of them is assigned a
        /// different value.
        /// </summary>
        [NotNull]
        [LocalizationRequired(true)]
        private string _countOfSelectedNodeTextFormat = Resources.MsgSelectedCountTextFormat;
        #endregion

        #region Private Instance Fields that... uncategorized.

        [CanBeNull]
        private BrowseNodeWithParent _nodeWithParentIdentification;

        [CanBeNull]
        private BrowseNodeWithParent _nodeWithParentInformation;

        [CanBeNull]
        private TreeNode _selectedTreeNode;

        /// <summary>
        /// Readonly without an initializer, so only a constructor can assign it; if no constructor
        /// does, it stays null, which its CanBeNull annotation permits.
        /// </summary>
        [CanBeNull]
        private readonly BrowseTypeDescriptions _typeDescriptions;

        #endregion

        #region Private Instance Fields for Cache Updating

        [NotNull]
        private BrowseNodeWithParent _cacheRoot;

        private BrowseNodeKinds _showListNodeKinds = BrowseNodeKinds.Leaf;

        /// <summary>
        /// ShowTreeNodeKindX equals BrowseNodeKinds.Branch, so the tree kinds start as
        /// NotBranchNorLeaf | Branch, while the list kinds above start as Leaf alone.
        /// </summary>
        private BrowseNodeKinds _showTreeNodeKinds = BrowseNodeKinds.NotBranchNorLeaf | ShowTreeNodeKindX;

        private BrowseTerminalNodePlace _resetTerminalNodePlace = BrowseTerminalNodePlace.Disabled;
        #endregion

        #region Fields for test (flicker) of setting new paths

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showButtons;

        /// <summary>
        /// Padding is a struct, so with no initializer this field starts with all four sides at
        /// zero.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Padding _interiorPadding;

        /// <summary>
        /// Starting splitter visibility: the branch filter, leaf filter and bottom splitters start
        /// visible, while the top, selected bottom and node splitters start hidden.
        /// </summary>
        private bool _brancheFilterSplitterVisible = true;

        private bool _leafFilterSplitterVisible = true;

        private bool _topSplitterVisible = false;

        private bool _selectedBottomSplitterVisible = false;

        private bool _nodeSplitterVisible = false;

        private bool _bottomSplitterVisible = true;
        #endregion

        #region Test Guids

        /// <summary>
        /// These Guid fields have no initializer and so start as Guid.Empty, unlike _isActiveGuid,
        /// which receives a new value per instance.
        /// </summary>
        private Guid _resetLineGuid;

        private Guid _setCurrentPathLineGuid;

        private Guid _addNewTreeNodeLineGuid;

        /// <summary>
        /// Readonly fixes the list reference, but entries can still be added or removed; this list
        /// and the next two each start empty for every control.
        /// </summary>
        [NotNull]
        private readonly List<Guid> _addSubtreeLineGuids = new List<Guid>();

        [NotNull]
        private readonly List<Guid> _setSelectedLineGuids = new List<Guid>();

        [NotNull]
        private readonly List<Guid> _addManuallyAddedNodeLineGuids = new List<Guid>();
        #endregion

        #region Private Instance Fields other

        private bool _callAfterEnter;

        private bool _sendKeyDone;

        /// <summary>
        /// Like the other Thread fields in this class, this starts null and is marked CanBeNull.
        /// </summary>
        [CanBeNull]
        private Thread _sendKeyThread;

        [CanBeNull]
        private ListViewItem _lastMouseClickListNode;

        private bool _removingSelectedNodes;

        [CanBeNull]
        private ListViewItem _nodesListViewFocusedItemBeforeBeginEdit;

        [CanBeNull]
        private TreeNode _newAddedNode;
        #endregion

        #region Private Instance Fields for threads

        [CanBeNull]
        private Thread _lastListViewThread;
        #endregion

        #region Private Instance Fields used for saving and restoring view position and size.

        /// <summary>
        /// The starting widths come from static defaults on BrowseNodesControlOptions, the same
        /// type as _options; _middlePanelSizeChanging starts false.
        /// </summary>
        private int _treePanelWidth = BrowseNodesControlOptions.DefaultTreePanelWidth;

        private int _listPanelWidth = BrowseNodesControlOptions.DefaultListPanelWidth;

        private int _selectedPanelWidth = BrowseNodesControlOptions.DefaultSelectedPanelWidth;

        private int _middlePanelReservedWidth = BrowseNodesControlOptions.DefaultMiddlePanelReservedWidth;

        private bool _middlePanelSizeChanging = false;
        #endregion

        #region Private Instance Fields which contain the state before the Current path has changed

        [CanBeNull]
        private BrowseNodeWithParent _lastFocusedNode;

        [CanBeNull]
        private BrowseNodeWithParent _lastTopNode;

        /// <summary>
        /// Has no initializer, so it starts at zero, while the two node references above start
        /// null.
        /// </summary>
        private int _lastTopIndex;

        #endregion
        #region Private Instance Fields

        /// <summary>
        /// An empty sequence at construction, like the other NotNull path fields, so it can be
        /// enumerated without a null check.
        /// </summary>
        [NotNull]
        private IEnumerable<object> _informationNodePath = Enumerable.Empty<object>();

        [CanBeNull]
        private Thread _clearInformationNodePathThread;

        [CanBeNull]
        private Thread _clearNodeInformationThread;

        private int _delayClearNodeInformation = 500;
        #endregion
        #region Private Instance Fields for Raising Events

        [NotNull]
        private IEnumerable<object> _eventCurrentPath = Enumerable.Empty<object>();

        private bool _eventCurrentPathPartially;

        private bool _raiseCurrentPathEvent;

        private bool _eventCurrentPathAfterSelectInTree;

        [CanBeNull]
        private object _lastSelectedNodeControl;

        private bool _eventSelectedInListChanged;

        private bool _eventSelectedInSelectedListChanged;

        private int _eventSelectedCount;

        /// <summary>
        /// ToList over an empty sequence builds a new, empty, mutable List for each instance, so
        /// each control starts with its own list of paths.
        /// </summary>
        [NotNull]
        private List<IEnumerable<object>> _previousSelectedNodePaths = Enumerable.Empty<IEnumerable<object>>().ToList();
        #endregion
        #region Other Private Fields

        /// <summary>
        /// This flag and _componentsAreInitialized have no initializers, so both start false; the
        /// two int fields below start at zero.
        /// </summary>
        private bool _isInitialized;

        private bool _componentsAreInitialized;

        private bool _reOptionsChanged;

        private int _oldMiddlePanelWidth;

        private int _oldBrowseNodesControlHeight;
        #endregion

        #region Used for delayed tree node expanding

        [CanBeNull]
        private TreeNode _lastMouseClickTreeNode;
        #endregion

        #region Used for detecting DoubleClick of ListView items
        [CanBeNull]
        private ListViewItem _lastMouseClickSelectedListNode;
        #endregion

        private bool _addNewNodeTypeIndexChanging;

        /// <summary>
        /// The element type is the base Delegate class, so the list can hold delegates of any
        /// signature; the readonly list reference itself never changes after construction.
        /// </summary>
        [NotNull]
        private readonly List<Delegate> _updateChildrenDelegatesWaitingToEndEditing = new List<Delegate>();

        private bool _nodeEditing;

        /// <summary>
        /// Readonly and NotNull without a field initializer, so the annotation holds only if a
        /// constructor assigns it.
        /// </summary>
        [NotNull]
        private readonly BrowseNodesControlMarkerManager _markerManager;

        [CanBeNull]
        private object _toolsNode;

        private bool _browseErrorControl1Added;

        private bool _doReTestSelectedNodePaths;

        #region Used when a node loaded the field childrenNeedUpdate from cache
        /// <summary>
        /// Two flags, both false at construction; the array has the same length as _filterTreeNode.
        /// </summary>
        [NotNull]
        private readonly bool[] _filterPropertyChanged = { false, false };

        /// <summary>
        /// Two TreeNode slots that start null; the NotNull annotation covers the array reference,
        /// not its elements.
        /// </summary>
        [NotNull]
        private readonly TreeNode[] _filterTreeNode = { null, null };
        #endregion

        #region Fields used only for statusToDisplay
        /// <summary>
        /// Starts at Normal, while _statusToDisplay below has no initializer and so starts at the
        /// enum's zero value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BrowseNodesControlStatus _status = BrowseNodesControlStatus.Normal;

        private BrowseNodesControlStatus _statusToDisplay;

        /// <summary>
        /// Three StatusLink entries, each pairing a status with false and a delay. The last
        /// TimeSpan argument is milliseconds, so Busy gets zero, LongBusy gets 1000 milliseconds
        /// (one second) and Waiting gets 500 milliseconds, half of LongBusy's delay.
        /// </summary>
        [NotNull]
        private readonly List<StatusLink> _statusLink = new List<StatusLink>
        {
            new StatusLink(BrowseNodesControlStatus.Busy, false, new TimeSpan(0, 0, 0, 0, 0)),
            new StatusLink(BrowseNodesControlStatus.LongBusy, false, new TimeSpan(0, 0, 0, 0, 1000)),
            new StatusLink(BrowseNodesControlStatus.Waiting, false, new TimeSpan(0, 0, 0, 0, 500)),
        };

        private int _delayForDisplayingStatusText = 1000;

        [NotNull]
        [LocalizationRequired(true)]
        private string _listItemWorkingTextFormat = Resources.MsgListItemWorking;

        [NotNull]
        [LocalizationRequired(true)]
        private string _treeNodeWorkingTextFormat = Resources.MsgNodeWorking;

        /// <summary>
        /// The working-text delay starts at 10000, ten times the 1000 used after setting the
        /// current path.
        /// </summary>
        private int _delayForDisplayingWorkingText = 10000;

        private int _delayForDisplayingWorkingTextAfterSetCurrentPath = 1000;
        #endregion

        #region Windows Form Designer generated fixed fields.

        /// <summary>
        /// Component container that starts explicitly null, unlike the child control fields below,
        /// which have no initializer.
        /// </summary>
        [CanBeNull]
        private IContainer components = null;

        /// <summary>
        /// Child control fields without initializers are null until assigned, and their NotNull
        /// annotations describe them after assignment.
        /// </summary>
        [NotNull]
        private Label listLabel;

        [NotNull]
        private Panel treePanel;

        [NotNull]
        private Panel listPanel;

        /// <summary>
        /// ListViewNoFlicker from the EliminatingRichTextBoxFlicker namespace is the type of both
        /// node list views, while the tree uses a plain TreeView.
        /// </summary>
        [NotNull]
        private ListViewNoFlicker nodesListView;

        [NotNull]
        private Panel bottomPanel;

        [NotNull]
        private Panel selectedNodesPanel;

        [NotNull]
        private ListViewNoFlicker selectedNodesListView;

        [NotNull]
        private Label selectedNodesLabel;

        [NotNull]
        private Button cancelButton;

        [NotNull]
        private Button okButton;

        [NotNull]
        private Panel selectedButtonsPanel;

        [NotNull]
        private Panel panel1;

        [NotNull]
        private Button addButton;

        [NotNull]
        private Button removeButton;

        [NotNull]
        private Panel buttonsPanel;

        [NotNull]
        private Label branchesFilterLabel;

        [NotNull]
        private PropertyGrid branchesFilterPropertyGrid;

        [NotNull]
        private ToolStrip toolStrip1;

        [NotNull]
        private ToolStripButton refreshToolStripButton;

        [NotNull]
        private ToolStripComboBox addNewNodeTypeStripComboBox;

        [NotNull]
        private ToolStripButton addNewNodeToolStripButton;

        [NotNull]
        private ToolStripButton deleteNodeToolStripButton;

        [NotNull]
        private Label leavesFilterLabel;

        [NotNull]
        private PropertyGrid leavesFilterPropertyGrid;

        [NotNull]
        private ContextMenuStrip listViewsContextMenuStrip;

        [NotNull]
        private ToolStripMenuItem detailsToolStripMenuItem;

        [NotNull]
        private ToolStripMenuItem largeIconToolStripMenuItem;

        [NotNull]
        private ToolStripMenuItem listToolStripMenuItem;

        [NotNull]
        private ToolStripMenuItem smallIconToolStripMenuItem;

        [NotNull]
        private ToolStripMenuItem tileToolStripMenuItem;

        [NotNull]
        private Panel listTopPanel;

        [NotNull]
        private Panel selectedTopPanel;

        [NotNull]
        private TreeView nodesTreeView;

        [NotNull]
        private Label treeLabel;

        [NotNull]
        private ToolStripButton upToolStripButton;

        [NotNull]
        private Panel nodeIdentificationPanel;

        [NotNull]
        private TextBox nodeIdentificationTextBox;

        [NotNull]
        private Label nodeIdentificationLabel;

        [NotNull]
        private StatusStrip statusStrip1;

        [NotNull]
        private ToolStripStatusLabel selectedCountToolStripStatusLabel;

        [NotNull]
        private Panel nodeInformationPanel;

        [NotNull]
        private RichTextBox nodeInformationRichTextBox;

        [NotNull]
        private Label nodeInformationLabel;

        [NotNull]
        private Panel formInformationPanel;

        [NotNull]
        private RichTextBox formInformationRichTextBox;

        [NotNull]
        private Label formInformationLabel;

        [NotNull]
        private Panel branchesFilterPanel;

        [NotNull]
        private Panel leavesFilterPanel;

        [NotNull]
        private Panel leafFilterTopPanel;

        [NotNull]
        private Panel branchFilterTopPanel;

        [NotNull]
        private Button branchFilterCancelButton;

        [NotNull]
        private Button leafFilterCancelButton;

        [NotNull]
        private ToolStripButton backToolStripButton1;

        [NotNull]
        private ToolStripButton forwardToolStripButton1;

        [NotNull]
        private ToolStripButton showOrHideTreeToolStripButton1;

        [NotNull]
        private ToolStripSeparator toolStripSeparator1;

        [NotNull]
        private Panel middlePanel;

        [NotNull]
        private Panel topPanel;

        [NotNull]
        private Panel nodePanel;

        [NotNull]
        private Button leafFilterApplyButton;

        [NotNull]
        private ImageList image10List;

        [NotNull]
        private ToolTip toolTip1;

        [NotNull]
        private Button branchFilterApplyButton;

        [NotNull]
        private Button addSubtreeButton;

        [NotNull]
        private ToolStripStatusLabel freeToolStripStatusLabel;

        [NotNull]
        private ToolStripStatusLabel statusToolStripStatusLabel;

        [NotNull]
        private Panel buttonsBottomPanel;

        [NotNull]
        private Panel nodeInformationRtfPanel;

        [NotNull]
        private Panel formInformationRtfPanel;

        [NotNull]
        private ImageList image16List;

        [NotNull]
        private ImageList image18x10List;

        [NotNull]
        private CheckBox listViewsCheckBox;

        [NotNull]
        private CheckBox selectedListViewsCheckBox;

        [NotNull]
        private Panel selectedBottomPanel;

        [NotNull]
        private Panel selectedButtonsTopPanel;

        [NotNull]
        private Panel selectedBottons2Panel;

        [NotNull]
        private Button remove2Button;

        [NotNull]
        private Button addSubtree2Button;

        [NotNull]
        private Button add2Button;

        [NotNull]
        private Button branchFilterDefaultButton;

        [NotNull]
        private Button leafFilterDefaultButton;

        [NotNull]
        private ImageList listSmallImageList;

        [NotNull]
        private ImageList listLargeImageList;

        [NotNull]
        private BrowseErrorsControl browseErrorsControl1;

        [NotNull]
        private Panel exceptionPanel;

        [NotNull]
        private ContextMenuStrip nodeContextMenuStrip;

        [NotNull]
        private ToolStripMenuItem refreshToolStripMenuItem;

        [NotNull]
        private ToolStripMenuItem upToolStripMenuItem;

        [NotNull]
        private ToolStripMenuItem showOrHideTreeToolStripMenuItem;

        [NotNull]
        private ToolStripComboBox addNewNodeTypeToolStripComboBox;

        [NotNull]
        private ToolStripMenuItem addNewNodeToolStripMenuItem;

        [NotNull]
        private ToolStripMenuItem deleteNodeToolStripMenuItem;

        [NotNull]
        private RichTextBoxContextMenuStrip richTextBoxContextMenuStrip1;

        [NotNull]
        private ToolStripSeparator toolStripSeparator2;

        [NotNull]
        private ToolStripMenuItem refresh2ToolStripMenuItem;

        /// <summary>
        /// Eight Splitter fields; six of them share their names with the visibility flags above,
        /// while listSplitter and treePanelSplitter have no such flag.
        /// </summary>
        [NotNull]
        private Splitter nodeSplitter;

        [NotNull]
        private Splitter bottomSplitter;

        [NotNull]
        private Splitter topSplitter;

        [NotNull]
        private Splitter selectedBottomSplitter;

        [NotNull]
        private Splitter listSplitter;

        [NotNull]
        private Panel selectedRightPanel;

        [NotNull]
        private Splitter treePanelSplitter;

        [NotNull]
        private Splitter brancheFilterSplitter;

        [NotNull]
        private Splitter leafFilterSplitter;

        [NotNull]
        private ToolStripSeparator nodeToolStripSeparator;

        [NotNull]
        private ToolStripDropDownButton toolsToolStripDropDownButton;

        [NotNull]
        private Panel treeTopPanel;

        [NotNull]
        private Button expandAllSublevelsButton;

        [NotNull]
        private Button showThisLevelButton;

        [NotNull]
        private ToolStripMenuItem viewNodeErrorsToolStripMenuItem;

        [NotNull]
        private ToolStripButton viewNodeErrorsToolStripButton;

        [NotNull]
        private ToolStripMenuItem noToolsToolStripMenuItem;

        [NotNull]
        private ToolStripSeparator selectionToolStripSeparator;

        [NotNull]
        private ToolStripMenuItem selectAllToolStripMenuItem;

        [NotNull]
        private ToolStripMenuItem selectNoneToolStripMenuItem;

        [NotNull]
        private ToolStripMenuItem invertSelectionToolStripMenuItem;

        [NotNull]
        private ToolTip hintToolTip;

        [NotNull]
        private ToolStripMenuItem stopAddSubtreeToolStripMenuItem;

        [NotNull]
        private ToolStripMenuItem stopSetSelectedToolStripMenuItem;

        [NotNull]
        private ToolStripDropDownButton stopOperationToolStripDropDownButton;

        [NotNull]
        private ContextMenuStrip stopOperationContextMenuStrip;

        [NotNull]
        private ToolStripStatusLabel statusLightNoBusyToolStripStatusLabel;

        [NotNull]
        private ToolStripStatusLabel statusLightBusyToolStripStatusLabel;

        [NotNull]
        private ImageList treeImageList;

        /// <summary>
        /// The selected-nodes list has its own small and large image lists, separate fields from
        /// listSmallImageList and listLargeImageList.
        /// </summary>
        [NotNull]
        private ImageList selectedSmallImageList;

        [NotNull]
        private ImageList selectedLargeImageList;
        #endregion
    }
}
