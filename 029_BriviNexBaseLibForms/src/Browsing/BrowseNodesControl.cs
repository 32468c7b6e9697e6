/*
 * Holds the private state of a partial Windows Forms user control that implements the browse error
 * presentation, browse nodes control and browse errors producer interfaces; this part declares
 * fields only and contains no behavior. The scalar fields are levels, flags, cached panel widths,
 * status values and Guids. The references annotated CanBeNull start out null and cover pending
 * browseable and presentation objects, remembered tree and list items, and worker threads. A few
 * readonly members are fixed at construction, and the rest are child controls, image lists,
 * splitters and menu items annotated NotNull. Because every field is private, only code inside
 * this class's parts can reach it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, " +
        "PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture" +
        "=neutral, PublicKeyToken=6faddca41dacb409")]
    [DesignableAttribute]
    [ToolboxItem(false)]
    [ComVisible(false)]
    public partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer
    {
        #region // Private variables - private Fields
        /// <summary>
        /// A plain int that starts at 0. DebuggerBrowsable(Never) hides it from debugger variable
        /// windows, and it does the same for every other field that carries the attribute.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _minimumLevel;
        /// <summary>
        /// May be null according to its annotation, and LocalizationRequired(false) marks its
        /// string as exempt from localization checks.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)][CanBeNull][LocalizationRequired(false)] private string _selectedNodeId;
        private BrowseTerminalNodePlace _terminalNodePlace;
        /// <summary>
        /// These three references start null and are annotated CanBeNull, so any reader has to
        /// handle the case where they are unset.
        /// </summary>
        [CanBeNull] private IBrowseable _newBrowseable;
        [CanBeNull] private IBrowsePresentation _newBrowsePresentation;
        [CanBeNull] private INodePresentation _newNodePresentation;
        /// <summary>
        /// Five independent bools that all default to false, followed by a Guid. Setting one flag
        /// does not change the others.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _isActive;
        private bool _isActiveForCurrentPath;
        private bool _isActiveForSelectedNodePaths;
        private bool _isActiveForManuallyAddedNodePaths;
        private bool _isActiveForNodeFilters;
        private Guid _isActiveGuid;
        private bool _startAfterCreateHandle;
        /// <summary>
        /// These are two separate BrowseNodeWithParent references that may each be null. Assigning
        /// one leaves the other unchanged.
        /// </summary>
        [CanBeNull] private BrowseNodeWithParent _nodeWithParentIdentification;
        [CanBeNull] private BrowseNodeWithParent _nodeWithParentInformation;
        [CanBeNull] private TreeNode _selectedTreeNode;
        /// <summary>
        /// Being readonly, this field can only be assigned in a constructor or initializer, yet it
        /// is still annotated as possibly null.
        /// </summary>
        [CanBeNull] private readonly BrowseTypeDescriptions _typeDescriptions;
        /// <summary>
        /// Two mutable BrowseNodeKinds values. The constant beneath them is fixed at compile time
        /// to Branch and cannot change at run time.
        /// </summary>
        private BrowseNodeKinds _showListNodeKinds;
        private BrowseNodeKinds _showTreeNodeKinds;
        private const BrowseNodeKinds ShowTreeNodeKindX = BrowseNodeKinds.Branch;
        private BrowseTerminalNodePlace _resetTerminalNodePlace;
        /// <summary>
        /// Both fields are hidden from the debugger. Padding is a value type, so until assigned all
        /// four sides are 0.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _showButtons;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Padding _interiorPadding;
        /// <summary>
        /// Six bool flags whose names match splitter fields declared further down. Each one
        /// defaults to false.
        /// </summary>
        private bool _brancheFilterSplitterVisible;
        private bool _leafFilterSplitterVisible;
        private bool _topSplitterVisible;
        private bool _selectedBottomSplitterVisible;
        private bool _nodeSplitterVisible;
        private bool _bottomSplitterVisible;
        private Guid _addNewTreeNodeLineGuid;
        private bool _sendKeyDone;
        /// <summary>
        /// This and the other Thread fields below may be null. Windows Forms controls belong to the
        /// thread that created their handles, so any work on these threads that touches the
        /// controls has to marshal back to that thread.
        /// </summary>
        [CanBeNull] private Thread _sendKeyThread;
        /// <summary>
        /// Remembered list and tree items are separate nullable references that start null. Any of
        /// them can refer to an item that has since been removed from its control.
        /// </summary>
        [CanBeNull] private ListViewItem _lastMouseClickListNode;
        private bool _removingSelectedNodes;
        [CanBeNull] private ListViewItem _nodesListViewFocusedItemBeforeBeginEdit;
        [CanBeNull] private TreeNode _newAddedNode;
        [CanBeNull] private Thread _lastListViewThread;
        /// <summary>
        /// Cached widths start at 0 until assigned. The bool after them is a separate in-progress
        /// flag.
        /// </summary>
        private int _treePanelWidth;
        private int _listPanelWidth;
        private int _selectedPanelWidth;
        private int _middlePanelReservedWidth;
        private bool _middlePanelSizeChanging;
        [CanBeNull] private BrowseNodeWithParent _lastFocusedNode;
        [CanBeNull] private BrowseNodeWithParent _lastTopNode;
        [CanBeNull] private Thread _clearInformationNodePathThread;
        [CanBeNull] private Thread _clearNodeInformationThread;
        /// <summary>
        /// Holds two selection-related bool flags and an int counter, which starts at 0.
        /// </summary>
        private bool _raiseCurrentPathEvent;
        [CanBeNull] private object _lastSelectedNodeControl;
        private bool _eventSelectedInListChanged;
        private bool _eventSelectedInSelectedListChanged;
        private int _eventSelectedCount;
        private bool _isInitialized;
        /// <summary>
        /// Readonly, so its value is fixed once construction finishes, unlike the mutable
        /// _isInitialized above it.
        /// </summary>
        private readonly bool _componentsAreInitialized;
        private bool _reOptionsChanged;
        /// <summary>
        /// Two int snapshots of earlier sizes, both 0 until first assigned.
        /// </summary>
        private int _oldMiddlePanelWidth;
        private int _oldBrowseNodesControlHeight;
        [CanBeNull] private TreeNode _lastMouseClickTreeNode;
        [CanBeNull] private ListViewItem _lastMouseClickSelectedListNode;
        private bool _addNewNodeTypeIndexChanging;
        private bool _nodeEditing;
        /// <summary>
        /// The annotation declares it never null, and because it is readonly it cannot be
        /// reassigned after construction.
        /// </summary>
        [NotNull] private readonly BrowseNodesControlMarkerManager _markerManager;
        /// <summary>
        /// Typed as object, so it can hold any value and readers must cast or type-test it. The
        /// same applies to _lastSelectedNodeControl.
        /// </summary>
        [CanBeNull] private object _toolsNode;
        private bool _browseErrorControl1Added;
        private bool _doReTestSelectedNodePaths;
        /// <summary>
        /// Hidden from the debugger, while _statusToDisplay below shares its
        /// BrowseNodesControlStatus type and stays visible.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private BrowseNodesControlStatus _status;
        private BrowseNodesControlStatus _statusToDisplay;
        /// <summary>
        /// May be null according to its annotation. From here down, the fields are child controls
        /// and components, each annotated NotNull.
        /// </summary>
        [CanBeNull] private IContainer components;
        [NotNull] private Label listLabel;
        [NotNull] private Panel treePanel;
        [NotNull] private Panel listPanel;
        /// <summary>
        /// Both list views, this one and selectedNodesListView, use ListViewNoFlicker rather than
        /// the stock ListView type.
        /// </summary>
        [NotNull] private ListViewNoFlicker nodesListView;
        [NotNull] private Panel bottomPanel;
        [NotNull] private Panel selectedNodesPanel;
        [NotNull] private ListViewNoFlicker selectedNodesListView;
        [NotNull] private Label selectedNodesLabel;
        [NotNull] private Button cancelButton;
        [NotNull] private Button okButton;
        [NotNull] private Panel selectedButtonsPanel;
        [NotNull] private Panel panel1;
        [NotNull] private Button addButton;
        [NotNull] private Button removeButton;
        [NotNull] private Panel buttonsPanel;
        [NotNull] private Label branchesFilterLabel;
        /// <summary>
        /// Branch and leaf filters each pair a PropertyGrid with a label, a panel, a top panel and
        /// apply, cancel and default buttons declared further down.
        /// </summary>
        [NotNull] private PropertyGrid branchesFilterPropertyGrid;
        [NotNull] private ToolStrip toolStrip1;
        [NotNull] private ToolStripButton refreshToolStripButton;
        /// <summary>
        /// Two separate ToolStripComboBox fields exist, this one and
        /// addNewNodeTypeToolStripComboBox. They are distinct instances, so changing one does not
        /// change the other.
        /// </summary>
        [NotNull] private ToolStripComboBox addNewNodeTypeStripComboBox;
        [NotNull] private ToolStripButton addNewNodeToolStripButton;
        [NotNull] private ToolStripButton deleteNodeToolStripButton;
        [NotNull] private Label leavesFilterLabel;
        [NotNull] private PropertyGrid leavesFilterPropertyGrid;
        [NotNull] private ContextMenuStrip listViewsContextMenuStrip;
        [NotNull] private ToolStripMenuItem detailsToolStripMenuItem;
        [NotNull] private ToolStripMenuItem largeIconToolStripMenuItem;
        [NotNull] private ToolStripMenuItem listToolStripMenuItem;
        [NotNull] private ToolStripMenuItem smallIconToolStripMenuItem;
        [NotNull] private ToolStripMenuItem tileToolStripMenuItem;
        [NotNull] private Panel listTopPanel;
        [NotNull] private Panel selectedTopPanel;
        [NotNull] private TreeView nodesTreeView;
        [NotNull] private Label treeLabel;
        [NotNull] private ToolStripButton upToolStripButton;
        [NotNull] private Panel nodeIdentificationPanel;
        [NotNull] private TextBox nodeIdentificationTextBox;
        [NotNull] private Label nodeIdentificationLabel;
        [NotNull] private StatusStrip statusStrip1;
        [NotNull] private ToolStripStatusLabel selectedCountToolStripStatusLabel;
        [NotNull] private Panel nodeInformationPanel;
        [NotNull] private RichTextBox nodeInformationRichTextBox;
        [NotNull] private Label nodeInformationLabel;
        [NotNull] private Panel formInformationPanel;
        [NotNull] private RichTextBox formInformationRichTextBox;
        [NotNull] private Label formInformationLabel;
        [NotNull] private Panel branchesFilterPanel;
        [NotNull] private Panel leavesFilterPanel;
        [NotNull] private Panel leafFilterTopPanel;
        [NotNull] private Panel branchFilterTopPanel;
        [NotNull] private Button branchFilterCancelButton;
        [NotNull] private Button leafFilterCancelButton;
        [NotNull] private ToolStripButton backToolStripButton1;
        [NotNull] private ToolStripButton forwardToolStripButton1;
        [NotNull] private ToolStripButton showOrHideTreeToolStripButton1;
        [NotNull] private ToolStripSeparator toolStripSeparator1;
        [NotNull] private Panel middlePanel;
        [NotNull] private Panel topPanel;
        [NotNull] private Panel nodePanel;
        [NotNull] private Button leafFilterApplyButton;
        /// <summary>
        /// One of several ImageList fields. The others are image16List, image18x10List,
        /// listSmallImageList, listLargeImageList, treeImageList, selectedSmallImageList and
        /// selectedLargeImageList.
        /// </summary>
        [NotNull] private ImageList image10List;
        [NotNull] private ToolTip toolTip1;
        [NotNull] private Button branchFilterApplyButton;
        [NotNull] private Button addSubtreeButton;
        [NotNull] private ToolStripStatusLabel freeToolStripStatusLabel;
        [NotNull] private ToolStripStatusLabel statusToolStripStatusLabel;
        [NotNull] private Panel buttonsBottomPanel;
        [NotNull] private Panel nodeInformationRtfPanel;
        [NotNull] private Panel formInformationRtfPanel;
        [NotNull] private ImageList image16List;
        [NotNull] private ImageList image18x10List;
        [NotNull] private CheckBox listViewsCheckBox;
        [NotNull] private CheckBox selectedListViewsCheckBox;
        [NotNull] private Panel selectedBottomPanel;
        [NotNull] private Panel selectedButtonsTopPanel;
        [NotNull] private Panel selectedBottons2Panel;
        [NotNull] private Button remove2Button;
        [NotNull] private Button addSubtree2Button;
        [NotNull] private Button add2Button;
        [NotNull] private Button branchFilterDefaultButton;
        [NotNull] private Button leafFilterDefaultButton;
        [NotNull] private ImageList listSmallImageList;
        [NotNull] private ImageList listLargeImageList;
        /// <summary>
        /// Declared NotNull, while a separate bool, _browseErrorControl1Added, is kept alongside it
        /// as its own flag.
        /// </summary>
        [NotNull] private BrowseErrorsControl browseErrorsControl1;
        [NotNull] private Panel exceptionPanel;
        [NotNull] private ContextMenuStrip nodeContextMenuStrip;
        [NotNull] private ToolStripMenuItem refreshToolStripMenuItem;
        [NotNull] private ToolStripMenuItem upToolStripMenuItem;
        [NotNull] private ToolStripMenuItem showOrHideTreeToolStripMenuItem;
        [NotNull] private ToolStripComboBox addNewNodeTypeToolStripComboBox;
        [NotNull] private ToolStripMenuItem addNewNodeToolStripMenuItem;
        [NotNull] private ToolStripMenuItem deleteNodeToolStripMenuItem;
        /// <summary>
        /// A RichTextBoxContextMenuStrip, a type distinct from the plain ContextMenuStrip fields
        /// above.
        /// </summary>
        [NotNull] private RichTextBoxContextMenuStrip richTextBoxContextMenuStrip1;
        [NotNull] private ToolStripSeparator toolStripSeparator2;
        [NotNull] private ToolStripMenuItem refresh2ToolStripMenuItem;
        /// <summary>
        /// The first of the Splitter fields. The bool visibility flags declared earlier are
        /// separate values and do not read these controls.
        /// </summary>
        [NotNull] private Splitter nodeSplitter;
        [NotNull] private Splitter bottomSplitter;
        [NotNull] private Splitter topSplitter;
        [NotNull] private Splitter selectedBottomSplitter;
        [NotNull] private Splitter listSplitter;
        [NotNull] private Panel selectedRightPanel;
        [NotNull] private Splitter treePanelSplitter;
        [NotNull] private Splitter brancheFilterSplitter;
        [NotNull] private Splitter leafFilterSplitter;
        [NotNull] private ToolStripSeparator nodeToolStripSeparator;
        /// <summary>
        /// A drop-down button that sits beside the nodeToolStripSeparator above it. The _toolsNode
        /// field earlier is typed object and is not tied to this button by its type.
        /// </summary>
        [NotNull] private ToolStripDropDownButton toolsToolStripDropDownButton;
        [NotNull] private Panel treeTopPanel;
        [NotNull] private Button expandAllSublevelsButton;
        [NotNull] private Button showThisLevelButton;
        [NotNull] private ToolStripMenuItem viewNodeErrorsToolStripMenuItem;
        [NotNull] private ToolStripButton viewNodeErrorsToolStripButton;
        [NotNull] private ToolStripMenuItem noToolsToolStripMenuItem;
        [NotNull] private ToolStripSeparator selectionToolStripSeparator;
        [NotNull] private ToolStripMenuItem selectAllToolStripMenuItem;
        [NotNull] private ToolStripMenuItem selectNoneToolStripMenuItem;
        [NotNull] private ToolStripMenuItem invertSelectionToolStripMenuItem;
        [NotNull] private ToolTip hintToolTip;
        /// <summary>
        /// Two menu items that share the stop-operation naming with the drop-down button and
        /// context menu strip declared next.
        /// </summary>
        [NotNull] private ToolStripMenuItem stopAddSubtreeToolStripMenuItem;
        [NotNull] private ToolStripMenuItem stopSetSelectedToolStripMenuItem;
        [NotNull] private ToolStripDropDownButton stopOperationToolStripDropDownButton;
        [NotNull] private ContextMenuStrip stopOperationContextMenuStrip;
        /// <summary>
        /// Two separate status labels, one named for the busy state and one for the not-busy state.
        /// </summary>
        [NotNull] private ToolStripStatusLabel statusLightNoBusyToolStripStatusLabel;
        [NotNull] private ToolStripStatusLabel statusLightBusyToolStripStatusLabel;
        /// <summary>
        /// The last three image lists are separate from the list view ones above, so each must be
        /// assigned in its own right.
        /// </summary>
        [NotNull] private ImageList treeImageList;
        [NotNull] private ImageList selectedSmallImageList;
        [NotNull] private ImageList selectedLargeImageList;
        #endregion
    }
}
