/*
 * Holds the shared state of a Windows Forms user control that implements several browse
 * interfaces, so every other part of this partial class reads and writes these same fields. The
 * state covers the selected node identifier, activity flags for the whole control and for each
 * path or filter aspect, splitter visibility, remembered panel widths, references to background
 * threads, and the child controls and menus that make up the interface. Readonly fields can be
 * assigned only during construction, so their values stay fixed once the constructor has run.
 */
using JetBrains.Annotations;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    internal partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer, IBrowsePresentationHost
    {
        /// <summary>
        /// The DebuggerBrowsable attribute with state Never hides this field from debugger variable
        /// windows, as it does for each field below that carries it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _minimumLevel;

        /// <summary>
        /// The field may hold null, and LocalizationRequired(false) tells analysis tools that this
        /// string is an identifier rather than user-facing text, so it is not flagged for
        /// localization.
        /// </summary>
        [CanBeNull, LocalizationRequired(false)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _selectedNodeId;

        /// <summary>
        /// This is a value of an enum type, so it always holds some member value and never null,
        /// unlike the reference fields around it.
        /// </summary>
        private BrowseTerminalNodePlace _terminalNodePlace;

        /// <summary>
        /// The three _new reference fields below are each marked CanBeNull, so null means no value
        /// is stored, and every reader has to check for null before dereferencing.
        /// </summary>
        [CanBeNull]
        private IBrowseable _newBrowseable;

        [CanBeNull]
        private IBrowsePresentation _newBrowsePresentation;

        [CanBeNull]
        private INodePresentation _newNodePresentation;

        /// <summary>
        /// The plain booleans start false, as C# default-initializes fields, until some member sets
        /// them.
        /// </summary>
        private bool _newCurrentPathIsActive;
        private bool _isFinalCurrentPathChangedEventRaisedAfterChangeCurrentPath;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isActive;

        /// <summary>
        /// The four _isActiveFor flags are separate booleans, so each can differ from _isActive and
        /// from the others; changing one does not update the rest.
        /// </summary>
        private bool _isActiveForCurrentPath;

        private bool _isActiveForSelectedNodePaths;

        private bool _isActiveForManuallyAddedNodePaths;

        private bool _isActiveForNodeFilters;

        /// <summary>
        /// Guid is a value type, so this field always holds a value and cannot be null, unlike the
        /// nullable references in this class.
        /// </summary>
        private Guid _isActiveGuid;

        private bool _startAfterCreateHandle;

        /// <summary>
        /// Both BrowseNodeWithParent fields are nullable and independent, so the node used for
        /// identification and the node used for information may be different objects, or one may be
        /// null while the other is set.
        /// </summary>
        [CanBeNull]
        private BrowseNodeWithParent _nodeWithParentIdentification;

        [CanBeNull]
        private BrowseNodeWithParent _nodeWithParentInformation;

        [CanBeNull]
        private TreeNode _selectedTreeNode;

        /// <summary>
        /// Readonly and CanBeNull together mean the field is assigned only in an initializer or
        /// constructor and may still be null afterwards, so every use must handle null.
        /// </summary>
        [CanBeNull]
        private readonly BrowseTypeDescriptions _typeDescriptions;

        /// <summary>
        /// The list and tree node-kind settings are separate fields, so what the list shows and
        /// what the tree shows can be set independently.
        /// </summary>
        private BrowseNodeKinds _showListNodeKinds;
        private BrowseNodeKinds _showTreeNodeKinds;
        /// <summary>
        /// As a const, this value is fixed at compile time to BrowseNodeKinds.Branch and is
        /// substituted at each use, so it is the same for every instance and cannot be changed at
        /// run time.
        /// </summary>
        private const BrowseNodeKinds ShowTreeNodeKindX = BrowseNodeKinds.Branch;
        /// <summary>
        /// This is kept apart from _terminalNodePlace, so the two enum values can differ.
        /// </summary>
        private BrowseTerminalNodePlace _resetTerminalNodePlace;


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showButtons;


        /// <summary>
        /// Padding is a value type, so reading this field yields a copy, and changing that copy
        /// leaves the stored padding unchanged.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Padding _interiorPadding;

        /// <summary>
        /// Each of the six visibility booleans shares its name stem with a Splitter field declared
        /// further down, such as brancheFilterSplitter and nodeSplitter; they are plain flags and
        /// do not change a splitter by themselves.
        /// </summary>
        private bool _brancheFilterSplitterVisible;
        private bool _leafFilterSplitterVisible;
        private bool _topSplitterVisible;
        private bool _selectedBottomSplitterVisible;
        private bool _nodeSplitterVisible;
        private bool _bottomSplitterVisible;
        private Guid _addNewTreeNodeLineGuid;
        /// <summary>
        /// _sendKeyDone is stored next to the nullable _sendKeyThread, so the flag and the thread
        /// reference are separate values and can be read on their own.
        /// </summary>
        private bool _sendKeyDone;
        [CanBeNull]
        private Thread _sendKeyThread;

        /// <summary>
        /// The three _lastMouseClick fields, one here and two further down, keep separate
        /// references for the list, the tree and the selected list, so a click recorded in one view
        /// does not replace the item recorded for another.
        /// </summary>
        [CanBeNull]
        private ListViewItem _lastMouseClickListNode;

        private bool _removingSelectedNodes;

        [CanBeNull]
        private ListViewItem _nodesListViewFocusedItemBeforeBeginEdit;

        [CanBeNull]
        private TreeNode _newAddedNode;

        /// <summary>
        /// Like _sendKeyThread, _clearInformationNodePathThread and _clearNodeInformationThread,
        /// this Thread field is nullable, so null stands for no thread stored.
        /// </summary>
        [CanBeNull]
        private Thread _lastListViewThread;

        /// <summary>
        /// These widths are plain ints kept per panel, so each panel's width is remembered
        /// independently of the others.
        /// </summary>
        private int _treePanelWidth;
        private int _listPanelWidth;
        private int _selectedPanelWidth;
        private int _middlePanelReservedWidth;

        private bool _middlePanelSizeChanging;

        [CanBeNull]
        private BrowseNodeWithParent _lastFocusedNode;

        [CanBeNull]
        private BrowseNodeWithParent _lastTopNode;

        [CanBeNull]
        private Thread _clearInformationNodePathThread;

        [CanBeNull]
        private Thread _clearNodeInformationThread;

        /// <summary>
        /// _lastSelectedNodeControl is typed as object, so it can hold a reference to any control
        /// kind, and a reader must cast it before using members of a specific type.
        /// </summary>
        private bool _raiseCurrentPathEvent;
        [CanBeNull]
        private object _lastSelectedNodeControl;
        private bool _eventSelectedInListChanged;
        private bool _eventSelectedInSelectedListChanged;
        /// <summary>
        /// This counter is an int, so it can hold values beyond the on and off states of the two
        /// neighboring event flags.
        /// </summary>
        private int _eventSelectedCount;
        private bool _isInitialized;
        /// <summary>
        /// Being readonly, this flag can be set only while the instance is being constructed, so it
        /// records a fact fixed from then on.
        /// </summary>
        private readonly bool _componentsAreInitialized;
        private bool _reOptionsChanged;
        private int _oldMiddlePanelWidth;
        private int _oldBrowseNodesControlHeight;
        [CanBeNull]
        private TreeNode _lastMouseClickTreeNode;
        [CanBeNull]
        private ListViewItem _lastMouseClickSelectedListNode;

        private bool _addNewNodeTypeIndexChanging;

        private bool _nodeEditing;

        /// <summary>
        /// NotNull on a readonly field means the constructor must assign a non-null manager, and it
        /// can never be replaced or cleared later.
        /// </summary>
        [NotNull]
        private readonly BrowseNodesControlMarkerManager _markerManager;

        /// <summary>
        /// This context menu is captured during construction and stays fixed by readonly, so it can
        /// be compared with or restored over a later value of the control's context menu.
        /// </summary>
        [CanBeNull]
        private readonly ContextMenuStrip _initialContextMenuStrip;

        /// <summary>
        /// Size and Keys are value types, so these readonly copies keep their construction-time
        /// values even if the control's size or a menu's shortcut changes later.
        /// </summary>
        private readonly Size _initialSize;
        /// <summary>
        /// A Keys value is a flags enumeration that can combine a key code with modifiers such as
        /// Control or Shift in a single value.
        /// </summary>
        private readonly Keys _refreshShortcutKeys;
        private readonly Keys _deleteNodeShortcutKeys;
        private readonly Keys _addNewNodeShortcutKeys;

        /// <summary>
        /// This flag pairs with browseErrorsControl1 declared below and is kept separately from
        /// that control field.
        /// </summary>
        private bool _browseErrorControl1Added;
        private bool _doReTestSelectedNodePaths;

        /// <summary>
        /// The two status fields are separate, so the status shown in the interface can differ from
        /// the stored status until something copies one into the other.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BrowseNodesControlStatus _status;
        private BrowseNodesControlStatus _statusToDisplay;

        /// <summary>
        /// components is the only container field marked CanBeNull, so it may stay null while the
        /// control fields below must not.
        /// </summary>
        [CanBeNull]
        private IContainer components;
        /// <summary>
        /// Every control field from here on is marked NotNull but is not readonly, so the
        /// annotation expects each to be assigned before other members use it and never set back to
        /// null.
        /// </summary>
        [NotNull]
        private Label listLabel;
        [NotNull]
        private Panel treePanel;
        [NotNull]
        private Panel listPanel;
        [NotNull]
        private ListView2 nodesListView;
        [NotNull]
        private Panel bottomPanel;
        [NotNull]
        private Panel selectedNodesPanel;
        [NotNull]
        private ListView2 selectedNodesListView;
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
        private ToolStripSplitButton2 backToolStripButton1;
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
        /// <summary>
        /// Its field name matches the _browseErrorControl1Added flag declared above.
        /// </summary>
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
        /// These seven Splitter fields and the splitter visibility booleans above are separate
        /// members, so keeping them consistent depends on the code that sets them.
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
        [NotNull]
        private ImageList selectedSmallImageList;
        [NotNull]
        private ImageList selectedLargeImageList;
        /// <summary>
        /// The three ShortcutToolStripMenuItem fields share their names with the readonly
        /// _refreshShortcutKeys, _deleteNodeShortcutKeys and _addNewNodeShortcutKeys values
        /// declared above.
        /// </summary>
        [NotNull]
        private ToolStripMenuItem refreshButtonShortcutToolStripMenuItem;
        [NotNull]
        private ToolStripMenuItem deleteNodeButtonShortcutToolStripMenuItem;
        [NotNull]
        private ToolStripMenuItem addNewNodeButtonShortcutToolStripMenuItem;
    }
}
