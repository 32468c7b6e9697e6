/*
 * Declares the contracts for a Windows Forms node browser, along with the enums that configure it.
 * A host implementing IBrowsePresentationHost owns the current path and the node tree. An
 * INodePresentation supplies per-node text, icons, columns, context menus and create or edit
 * dialogs, and receives the host so it can call back into it. IBrowseSupport is a factory for the
 * browseable, the presentations and the control options a browse form needs. Nodes are identified
 * throughout by paths, which are sequences of plain objects. Most enums are [Flags] sets with
 * named composite values that refresh, reset and layout calls combine bitwise.
 */
namespace BriviNex.BaseLib.Forms.Browsing
{
/// <summary>
/// Extends IServiceScope, which already derives from IDisposable, so an implementation also exposes
/// a ServiceProvider and must release its resources on Dispose. ComVisible(false) keeps this and
/// the other public types here out of COM type libraries.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public interface IBrowsePresentationHost
: System.IDisposable, Microsoft.Extensions.DependencyInjection.IServiceScope
{
	BrowseNodesFormViews CurrentViews {get;}
	BrowseNodesFormViews SupportedViews {get;}
	/// <summary>
	/// The NotNull and ItemNotNull annotations say neither the sequence nor any node in it may be
	/// null on get or set. These JetBrains attributes only guide static analysis; the runtime does
	/// not check them.
	/// </summary>
	[JetBrains.Annotations.NotNullAttribute]
	[JetBrains.Annotations.ItemNotNullAttribute]
	System.Collections.Generic.IEnumerable<object> CurrentPath {get;set;}
	/// <summary>
	/// A node added this way can later be tested with IsNodeManual and removed with
	/// DeleteManualNode, each taking the same kind of path. selectNode says whether the added node
	/// should also be selected.
	/// </summary>
	void AddManualNode([JetBrains.Annotations.NotNullAttribute] System.Collections.Generic.IEnumerable<object> manuallyAddedNodePath, bool selectNode);
	/// <summary>
	/// Lets a caller ask whether newNode may be put in place of the node addressed by oldNodePath.
	/// It pairs naturally with INodePresentation.EditNode, which yields a newNode for an
	/// oldNodePath.
	/// </summary>
	bool CanReplaceNode([JetBrains.Annotations.NotNullAttribute] System.Collections.Generic.IEnumerable<object> oldNodePath, [JetBrains.Annotations.NotNullAttribute] object newNode);
	void DeleteManualNode([JetBrains.Annotations.NotNullAttribute] System.Collections.Generic.IEnumerable<object> manuallyAddedNodePath);
	[JetBrains.Annotations.NotNullAttribute]
	BriviNex.BaseLib.Graphs.Internal.IForestTraversable<System.Collections.Generic.IEnumerable<object>> GetTreeTraversable();
	bool IsNodeManual([JetBrains.Annotations.NotNullAttribute] System.Collections.Generic.IEnumerable<object> nodePath);
	/// <summary>
	/// informationTypesToRefresh is a BrowseNodeInformationTypes flag set, so composites such as
	/// CurrentLevel or LevelsBelow can be passed as one value. onlyIfNeeded lets the host skip the
	/// refresh when it judges nothing changed.
	/// </summary>
	void RefreshNode([JetBrains.Annotations.NotNullAttribute] System.Collections.Generic.IEnumerable<object> nodePath, bool onlyIfNeeded, BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodeInformationTypes informationTypesToRefresh);
	/// <summary>
	/// The registration is keyed by both path and delegate. Delegates compare equal when their
	/// target and method match, so UnregisterNodeDeletionCallback needs the same instance, or an
	/// equal one, not a freshly built lambda capturing different state.
	/// </summary>
	void RegisterNodeDeletionCallback([JetBrains.Annotations.NotNullAttribute] System.Collections.Generic.IEnumerable<object> nodePath, [JetBrains.Annotations.NotNullAttribute] System.Action callback);
	void UnregisterNodeDeletionCallback([JetBrains.Annotations.NotNullAttribute] System.Collections.Generic.IEnumerable<object> nodePath, [JetBrains.Annotations.NotNullAttribute] System.Action callback);
	/// <summary>
	/// kinds is a BrowseNodeKinds flag set such as Branch, Leaf or All (Branch|Leaf). creationInfo
	/// is optional extra data passed through toward node creation and may be null.
	/// </summary>
	void UserAddNode([JetBrains.Annotations.NotNullAttribute] System.Collections.Generic.IEnumerable<object> parentNodePath, [JetBrains.Annotations.NotNullAttribute] System.Type nodeType, [JetBrains.Annotations.CanBeNullAttribute] object creationInfo, BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodeKinds kinds);
}
}
namespace BriviNex.BaseLib.Forms.Browsing
{
/// <summary>
/// Implementations describe how nodes look and behave in the browser. Several methods receive the
/// IBrowsePresentationHost so they can read or change the tree while they run.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public interface INodePresentation
{
	/// <summary>
	/// Follows the try pattern: the bool reports success, and nodeCreated is annotated as possibly
	/// null, so callers must check it even after a true result. shouldAutoExpand tells the caller
	/// whether to expand the new node right away.
	/// </summary>
	bool CreateNode([JetBrains.Annotations.NotNullAttribute] object parentNode, [JetBrains.Annotations.NotNullAttribute] System.Type type, [JetBrains.Annotations.CanBeNullAttribute] object creationInfo, [JetBrains.Annotations.NotNullAttribute] IBrowsePresentationHost browsePresentationHost, [JetBrains.Annotations.CanBeNullAttribute] out object nodeCreated, out bool shouldAutoExpand);
	/// <summary>
	/// On success newNode holds the replacement. It may be null, so a caller should test it before
	/// passing it to CanReplaceNode, which requires a non-null node.
	/// </summary>
	bool EditNode([JetBrains.Annotations.NotNullAttribute] System.Collections.Generic.IEnumerable<object> oldNodePath, [JetBrains.Annotations.NotNullAttribute] IBrowsePresentationHost browsePresentationHost, [JetBrains.Annotations.CanBeNullAttribute] out object newNode);
	/// <summary>
	/// The icon guid selects which state icons are wanted. The result and each item are annotated
	/// non-null, so an unknown guid should produce an empty sequence.
	/// </summary>
	[JetBrains.Annotations.NotNullAttribute]
	[JetBrains.Annotations.ItemNotNullAttribute]
	System.Collections.Generic.IEnumerable<BrowseStateIcon> GetBrowseStateIcons(System.Guid iconGuid);
	/// <summary>
	/// Null is a permitted answer, so callers must cope with a column guid that has no parameters.
	/// </summary>
	[JetBrains.Annotations.CanBeNullAttribute]
	BrowseColumnParameters GetColumnParameters(System.Guid columnGuid);
	/// <summary>
	/// The returned guids are the keys later passed as columnGuid to GetContent and
	/// GetColumnParameters.
	/// </summary>
	[JetBrains.Annotations.NotNullAttribute]
	System.Collections.Generic.IEnumerable<System.Guid> GetColumnsForParent([JetBrains.Annotations.NotNullAttribute] object parentNode);
	[JetBrains.Annotations.LocalizationRequiredAttribute(true)]
	[JetBrains.Annotations.CanBeNullAttribute]
	string GetContent([JetBrains.Annotations.NotNullAttribute] object node, System.Guid columnGuid);
	/// <summary>
	/// isManual carries what IsNodeManual reports for the path. This lets the items depend on
	/// whether the node was added by hand.
	/// </summary>
	[JetBrains.Annotations.NotNullAttribute]
	System.Collections.Generic.IEnumerable<System.Windows.Forms.ToolStripItem> GetContextMenuItems([JetBrains.Annotations.NotNullAttribute] System.Collections.Generic.IEnumerable<object> nodePath, bool isManual, BrowseNodesFormViews view, [JetBrains.Annotations.NotNullAttribute] IBrowsePresentationHost browsePresentationHost);
	[JetBrains.Annotations.CanBeNullAttribute]
	string GetCreateNodeNameHint([JetBrains.Annotations.NotNullAttribute] object parentNode, [JetBrains.Annotations.NotNullAttribute] System.Type type);
	/// <summary>
	/// Try pattern for drag-and-drop or clipboard data built from several node paths at once.
	/// dataObject may be null when the result is false.
	/// </summary>
	bool GetDataObject([JetBrains.Annotations.NotNullAttribute] System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<object>> nodePaths, BrowseNodesFormViews view, [JetBrains.Annotations.CanBeNullAttribute] out System.Windows.Forms.IDataObject dataObject);
	[JetBrains.Annotations.CanBeNullAttribute]
	object GetDefaultBranchFilter([JetBrains.Annotations.NotNullAttribute] object parentNode);
	[JetBrains.Annotations.CanBeNullAttribute]
	object GetDefaultLeafFilter([JetBrains.Annotations.NotNullAttribute] object parentNode);
	[JetBrains.Annotations.LocalizationRequiredAttribute(true)]
	[JetBrains.Annotations.CanBeNullAttribute]
	string GetDisplayName([JetBrains.Annotations.NotNullAttribute] System.Collections.Generic.IEnumerable<object> nodePath, BrowseNodesFormViews view);
	/// <summary>
	/// Returns a legend entry for an icon guid. Each of the three localized strings may still be
	/// null even when the result is true.
	/// </summary>
	bool GetIconGuidLegend(System.Guid iconGuid, [JetBrains.Annotations.CanBeNullAttribute] [JetBrains.Annotations.LocalizationRequiredAttribute(true)] out string category, [JetBrains.Annotations.CanBeNullAttribute] [JetBrains.Annotations.LocalizationRequiredAttribute(true)] out string displayName, [JetBrains.Annotations.CanBeNullAttribute] [JetBrains.Annotations.LocalizationRequiredAttribute(true)] out string description);
	/// <summary>
	/// The ref parameters arrive with the caller's initial text, selection and font, and the
	/// implementation may overwrite any of them. node may be null, while parentNodePath and type
	/// stay required. selectionStart and selectionLength are character offsets into text.
	/// </summary>
	[JetBrains.Annotations.LocalizationRequiredAttribute(true)]
	bool GetTextForEditing([JetBrains.Annotations.NotNullAttribute] System.Collections.Generic.IEnumerable<object> parentNodePath, [JetBrains.Annotations.CanBeNullAttribute] object node, [JetBrains.Annotations.NotNullAttribute] System.Type type, BrowseNodesFormViews view, [JetBrains.Annotations.CanBeNullAttribute] [JetBrains.Annotations.LocalizationRequiredAttribute(true)] ref string text, ref int selectionStart, ref int selectionLength, [JetBrains.Annotations.CanBeNullAttribute] ref System.Drawing.Font font);
	[JetBrains.Annotations.LocalizationRequiredAttribute(true)]
	[JetBrains.Annotations.CanBeNullAttribute]
	string GetTypeName([JetBrains.Annotations.NotNullAttribute] System.Type type);
	[JetBrains.Annotations.LocalizationRequiredAttribute(true)]
	[JetBrains.Annotations.CanBeNullAttribute]
	string GetInfoText([JetBrains.Annotations.NotNullAttribute] object node);
	/// <summary>
	/// Unlike the other sequences here, items may be null (Nullable&lt;Guid&gt;) even though the
	/// sequence itself is never null. Consumers must skip or handle null entries.
	/// </summary>
	[JetBrains.Annotations.NotNullAttribute]
	System.Collections.Generic.IEnumerable<System.Nullable<System.Guid>> GetNodeIconGuids([JetBrains.Annotations.NotNullAttribute] object node, bool isManual);
	[JetBrains.Annotations.NotNullAttribute]
	System.Collections.Generic.IEnumerable<System.Guid> GetTypeColumns([JetBrains.Annotations.NotNullAttribute] System.Type type);
	[JetBrains.Annotations.NotNullAttribute]
	System.Collections.Generic.IEnumerable<System.Guid> GetTypeIconGuids([JetBrains.Annotations.NotNullAttribute] System.Type type);
	/// <summary>
	/// nodeStyle is a non-null object the implementation may change in place. The bool reports
	/// whether it did.
	/// </summary>
	bool ModifyNodeStyle([JetBrains.Annotations.NotNullAttribute] object node, BrowseIconStates nodeStates, [JetBrains.Annotations.NotNullAttribute] BrowseNodeStyle nodeStyle);
	/// <summary>
	/// Notifications called after a node has been created or edited, so the presentation can update
	/// its own state. NodeEdited also gets the path the node had before the edit.
	/// </summary>
	void NodeCreated([JetBrains.Annotations.NotNullAttribute] object node);
	void NodeEdited([JetBrains.Annotations.NotNullAttribute] object node, [JetBrains.Annotations.NotNullAttribute] System.Collections.Generic.IEnumerable<object> oldNodePath, [JetBrains.Annotations.NotNullAttribute] IBrowsePresentationHost browsePresentationHost);
	bool ShouldAutoExpand([JetBrains.Annotations.NotNullAttribute] System.Collections.Generic.IEnumerable<object> nodePath);
}
}
namespace BriviNex.BaseLib.Forms.Browsing
{
/// <summary>
/// DisplayName, Description and ToolboxBitmap are single bits. All = 7 = 1|2|4 selects every one.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
[System.Flags]
public enum PresentationAttributes
{
	None = 0,
	DisplayName = 1,
	Description = 2,
	ToolboxBitmap = 4,
	All = 7
}
}
namespace BriviNex.BaseLib.Forms.Browsing.Generalized
{
/// <summary>
/// Tree and List are separate bits, so TreeAndList = 3 = Tree|List.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
[BriviNex.BaseLib.Annotations.DesignableAttribute]
[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Browse Control Kinds")]
[System.Flags]
public enum BrowseControlKinds
{
	Tree = 1,
	List = 2,
	TreeAndList = 3,
	/// <summary>
	/// Browsable(false) hides this value in property grids while still letting code set it. It is
	/// bit 4, outside TreeAndList.
	/// </summary>
	[System.ComponentModel.BrowsableAttribute(false)]
	Controls = 4
}
}
namespace BriviNex.BaseLib.Forms.Browsing.Generalized.Internal
{
/// <summary>
/// Provides everything a generic browse form needs. The properties describe the starting path, the
/// selection and its rules, and the Create methods build fresh browseable, presentation and option
/// objects. SelectableFilter decides per node whether the user may select it.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public interface IBrowseSupport
: System.IDisposable
{
	[JetBrains.Annotations.NotNullAttribute]
	System.Collections.Generic.IEnumerable<object> CurrentPath {get;}
	/// <summary>
	/// The minimum depth a path must reach. Several BrowseNodesTextId error texts report paths
	/// shorter than this level.
	/// </summary>
	int MinimumLevel {get;}
	bool MultiSelect {get;}
	[JetBrains.Annotations.NotNullAttribute]
	System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<object>> SelectedNodePaths {get;}
	/// <summary>
	/// Reports whether terminal nodes go to the list or the tree, either as a preference or
	/// strictly. The choices are those of BrowseTerminalNodePlace.
	/// </summary>
	BriviNex.BaseLib.Forms.Browsing.Parts.BrowseTerminalNodePlace TerminalNodePlace {get;}
	[JetBrains.Annotations.NotNullAttribute]
	BriviNex.BaseLib.Browsing.IBrowseable CreateBrowseable();
	[JetBrains.Annotations.NotNullAttribute]
	BriviNex.BaseLib.Forms.Browsing.IBrowsePresentation CreateBrowsePresentation();
	[JetBrains.Annotations.NotNullAttribute]
	BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesControlOptions CreateControlOptions();
	[JetBrains.Annotations.NotNullAttribute]
	BriviNex.BaseLib.Forms.Browsing.INodePresentation CreateNodePresentation();
	bool SelectableFilter([JetBrains.Annotations.NotNullAttribute] object node);
}
}
namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
/// <summary>
/// Classifies where an error arose: while browsing a branch, while browsing a leaf, or elsewhere.
/// </summary>
internal enum BrowseErrorKind
{
	Branch = 0,
	Leaf = 1,
	Other = 2
}
/// <summary>
/// A plain enum, not flags, so each error carries exactly one level. IBrowseErrorPresentation maps
/// it to a background colour.
/// </summary>
internal enum BrowseErrorLevel
{
	CodeContractViolation = 0,
	BrowsingException = 1,
	SemanticsDataError = 2,
	PresentationDataError = 3,
	Error = 4,
	Fatal = 5,
	Info = 6,
	Information = 7,
	Temporary = 8,
	Warning = 9,
}
[System.Runtime.InteropServices.ComVisible(false)]
[System.ComponentModel.EditorAttribute(typeof(BriviNex.BaseLib.Forms.Design.FlagsEnumEditor), typeof(System.Drawing.Design.UITypeEditor))]
[BriviNex.BaseLib.Annotations.DesignableAttribute]
[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Browse Image Size")]
public enum BrowseImageSize
{
	None = 0,
	Small = 1,
	Large = 2
}
/// <summary>
/// The single bits run from 1 to 65536, which is why All = 131071 = 0x1FFFF covers every one. The
/// remaining named values are masks built from those bits.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
[System.ComponentModel.EditorAttribute(typeof(BriviNex.BaseLib.Forms.Design.FlagsEnumEditor), typeof(System.Drawing.Design.UITypeEditor))]
[BriviNex.BaseLib.Annotations.DesignableAttribute]
[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Browse Node Information Types")]
[System.Flags]
public enum BrowseNodeInformationTypes
{
	None = 0,
	DisplayName = 1,
	ColumnTexts = 2,
	Icon = 4,
	NodeInformation = 8,
	NodeIdentification = 16,
	FormInformation = 32,
	NodeErrors = 64,
	Kinds = 128,
	HasChildren = 256,
	Children = 512,
	ChildrenIcons = 1024,
	IsSelectable = 2048,
	NodeCommands = 4096,
	ActionsPane = 8192,
	ToolsMenu = 16384,
	ErrorsPane = 32768,
	DoNotPreserveExpanding = 65536,
	All = 131071,
	/// <summary>
	/// Transient = 28672 = NodeCommands|ActionsPane|ToolsMenu (4096+8192+16384).
	/// </summary>
	Transient = 28672,
	/// <summary>
	/// Global = 28704 = Transient|FormInformation, since 28672 + 32 = 28704.
	/// </summary>
	Global = 28704,
	/// <summary>
	/// CurrentLevel = 30943 combines DisplayName, ColumnTexts, Icon, NodeInformation,
	/// NodeIdentification, NodeErrors, Kinds, IsSelectable and Transient. It leaves out
	/// FormInformation, every children bit, ErrorsPane and DoNotPreserveExpanding.
	/// </summary>
	CurrentLevel = 30943,
	/// <summary>
	/// LevelsBelow = 128768 =
	/// HasChildren|Children|ChildrenIcons|Transient|ErrorsPane|DoNotPreserveExpanding
	/// (256+512+1024+28672+32768+65536).
	/// </summary>
	LevelsBelow = 128768,
	/// <summary>
	/// Default = 131039 = All minus FormInformation (131071 − 32).
	/// </summary>
	Default = 131039,
	/// <summary>
	/// ClearingLeaf (0x20000) and Error (0x40000) lie above All, so masking a value with All strips
	/// them.
	/// </summary>
	ClearingLeaf = 0x20000,
	Error = 0x40000,
}
[System.Runtime.InteropServices.ComVisible(false)]
[System.ComponentModel.EditorAttribute(typeof(BriviNex.BaseLib.Forms.Design.FlagsEnumEditor), typeof(System.Drawing.Design.UITypeEditor))]
[BriviNex.BaseLib.Annotations.DesignableAttribute]
[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Browse Node Kinds")]
[System.Flags]
public enum BrowseNodeKinds
{
	/// <summary>
	/// Branch and Leaf are separate bits, and All = 3 = Branch|Leaf. Container is bit 4, outside
	/// All, so testing a value against All ignores it.
	/// </summary>
	None = 0,
	Branch = 1,
	Leaf = 2,
	All = 3,
	Container = 0x4,
}
[System.Runtime.InteropServices.ComVisible(false)]
[System.ComponentModel.EditorAttribute(typeof(BriviNex.BaseLib.Forms.Design.FlagsEnumEditor), typeof(System.Drawing.Design.UITypeEditor))]
[BriviNex.BaseLib.Annotations.DesignableAttribute]
[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Browse Node Update Phases")]
[System.Flags]
public enum BrowseNodeUpdatePhases
{
	None = 0,
	Part = 1,
	Done = 2,
	/// <summary>
	/// PartAndDone = 3 = Part|Done. Complete, CompleteWithoutParts and TemporaryDone are further
	/// independent bits.
	/// </summary>
	PartAndDone = 3,
	Complete = 0x4,
	CompleteWithoutParts = 0x8,
	TemporaryDone = 0x10,
}
/// <summary>
/// Names the deferred operations a browse control can queue. A value selects which step runs next
/// when queued work is processed.
/// </summary>
internal enum BrowseNodesCallBackFunction
{
	SetPathWaitForPath = 0,
	SetPathWaitForLeavesView = 1,
	SetPathWaitForPathUsePlace = 2,
	SetPathWaitForLeavesViewUsePlace = 3,
	ResetForm = 4,
	AddNewNodeContinue = 5,
	AddNodePath = 6,
	AddNodePathContinue = 7,
	AddSubtree = 8,
	FocusNode = 9,
	EndOfSetCurrentPath = 10,
	RemoveUnusedImages = 11,
	ExpandAll = 12,
	CollapseSublevel = 13,
	AddNewNode = 14,
	DoAction = 15,
	ReCall = 16,
	SetPathOnlyLastVariety = 17,
}
/// <summary>
/// parameters may be null, phases must not be. Setting requeue to true asks the caller to queue the
/// call again. isReCall defaults to false, so existing calls need not pass it.
/// </summary>
internal delegate void BrowseNodesCallBackMethod([JetBrains.Annotations.CanBeNullAttribute] BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesCallBackParameters parameters, [JetBrains.Annotations.NotNullAttribute] BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodeUpdatePhases[] phases, out bool requeue, bool isReCall = false);
[BriviNex.BaseLib.Annotations.DesignableAttribute]
[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Browse Nodes Control Design Style")]
internal enum BrowseNodesControlDesignStyle
{
	None = 0,
	OnlyOne = 1,
	Single = 2,
	Master = 3,
	Slave = 4,
	Customized = 5
}
/// <summary>
/// Each bit marks one operation in progress, so several can be active together. For example,
/// SettingCurrentPath|AddingSelectedNodes = 12.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
[System.ComponentModel.EditorAttribute(typeof(BriviNex.BaseLib.Forms.Design.FlagsEnumEditor), typeof(System.Drawing.Design.UITypeEditor))]
[BriviNex.BaseLib.Annotations.DesignableAttribute]
[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Browse Nodes Control Status")]
[System.Flags]
public enum BrowseNodesControlStatus
{
	None = 0,
	AddingManuallyAdded = 1,
	AddingSubtree = 2,
	SettingCurrentPath = 4,
	AddingSelectedNodes = 8
}
[System.Runtime.InteropServices.ComVisible(false)]
[BriviNex.BaseLib.Annotations.DesignableAttribute]
[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Browse Nodes Error Buttons Location")]
public enum BrowseNodesErrorButtonsLocation
{
	Left = 0,
	Right = 1
}
[System.Runtime.InteropServices.ComVisible(false)]
public enum BrowseNodesFilterLocation
{
	Bottom = 0,
	Top = 1
}
[System.Runtime.InteropServices.ComVisible(false)]
public enum BrowseNodesFormIcon
{
	Title = 0,
	NoneImage = 1,
	ErrorNode = 2,
	ErrorNoNode = 3,
	AddedNode = 4,
	BrowsedNode = 5,
	SelectableNode = 6,
	NoSelectableNode = 7,
	FormIcon = 8,
}
[System.Runtime.InteropServices.ComVisible(false)]
[BriviNex.BaseLib.Annotations.DesignableAttribute]
[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Browse Nodes Form Mode")]
public enum BrowseNodesFormMode
{
	None = 0,
	Selectable = 1,
	NodeIdentification = 2
}
/// <summary>
/// Each bit enables one reset step, and callers OR them to build a reset.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
[System.ComponentModel.EditorAttribute(typeof(BriviNex.BaseLib.Forms.Design.FlagsEnumEditor), typeof(System.Drawing.Design.UITypeEditor))]
[BriviNex.BaseLib.Annotations.DesignableAttribute]
[BriviNex.BaseLib.ComponentModel.Internal.DisplayName2Attribute("Browse Nodes Reset Form Options")]
[System.Flags]
public enum BrowseNodesResetFormOptions
{
	None = 0,
	ClearCache = 1,
	CollapseBranches = 2,
	ExpandFirstLevel = 4,
	ExpandAllBranches = 8,
	UnselectAllNodes = 16,
	SetCurrentPath = 32,
	AddManuallyAdded = 64,
	SetSelectedNodes = 128,
	ClearErrorMessages = 256,
	ExpandLastLevelInCurrentPath = 512,
	ExpandNodeOnMinimumLevelInCurrentPath = 1024,
	SelectControlByFocusedNode = 2048,
	SetPredefinedFilters = 4096,
	ResetAfterInactive = 8192,
	/// <summary>
	/// ResetDefault = 14817 =
	/// ClearCache|SetCurrentPath|AddManuallyAdded|SetSelectedNodes|ClearErrorMessages|SelectControlByFocusedNode|SetPredefinedFilters|ResetAfterInactive
	/// (1+32+64+128+256+2048+4096+8192). It leaves out every collapse, expand and unselect option.
	/// </summary>
	ResetDefault = 14817
}
/// <summary>
/// Identifies each UI text and error message by a fixed number, so a member's value stays the same
/// however the members are reordered. Error texts start at 1000 and sit in separate numeric blocks.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public enum BrowseNodesTextId
{
	Title = 0,
	NodesTreeLabelFormat = 1,
	NodesListViewLabelFormat = 2,
	SelectedNodesListViewLabel = 3,
	BranchFilterLabelFormat = 4,
	LeafFilterLabelFormat = 5,
	NodeIdentificationLabelFormat = 6,
	FormInformationLabel = 7,
	CurrentNodeInformationLabelFormat = 8,
	ExceptionsLabel = 9,
	ActionsLabel = 10,
	CountOfSelectedNodesTextFormat = 11,
	CountOfSelectedNodeTextFormat = 12,
	CountOfBranchesInListViewTextFormat = 13,
	CountOfLeavesInListViewTextFormat = 14,
	SelectedCountToolStripStatusLabelEnhancedTextFormat = 15,
	TurnErrorsPaneOnOffToolStripMenuItemText = 16,
	TurnErrorsPaneOnOffToolStripMenuItemToolTipText = 17,
	TurnNodeInformationPaneOnOffToolStripMenuItemText = 18,
	TurnNodeInformationPaneOnOffToolStripMenuItemToolTipText = 19,
	TurnTreePaneOnOffToolStripMenuItemText = 20,
	TurnTreePaneOnOffToolStripMenuItemToolTipText = 21,
	TurnActionsPaneOnOffToolStripMenuItemText = 22,
	TurnActionsPaneOnOffToolStripMenuItemToolTipText = 23,
	TurnLegendPaneOnOffToolStripMenuItemText = 24,
	TurnLegendPaneOnOffToolStripMenuItemToolTipText = 25,
	FormInformationText = 26,
	ListItemNoItemTextFormat = 27,
	ListItemNoItemAfterFilterTextFormat = 28,
	ListItemWorkingTextFormat = 29,
	TreeNodeWorkingTextFormat = 30,
	TreeNodeNotBrowseYetTextFormat = 31,
	TreeNodeNumberOfChildrenIsUnknownTextFormat = 32,
	TreeNodeNumberOfLeavesTextFormat = 33,
	TreeNodeNumberOfBranchesTextFormat = 34,
	TreeNodeNumberOfBranchesAndLeavesTextFormat = 35,
	CommandNodeDisplayNameTextFormat = 36,
	NextTextsMustBeInResource = 37,
	MessageSaveOrDiscardBranchesFilterText = 38,
	MessageSaveOrDiscardLeavesFilterText = 39,
	UnknownNodeDisplayNameTextFormat = 40,
	NullNodeDisplayNameInPathText = 41,
	NodeBrowseNameInPathTextFormat = 42,
	UnknownTypeNameTextFormat = 43,
	FormStatusSeparator = 44,
	FormStatusNone = 45,
	FormStatusAddingManuallyAdded = 46,
	FormStatusAddingSubtree = 47,
	FormStatusSettingCurrentPath = 48,
	FormStatusAddingSelectedNodes = 49,
	FormStatusAddingFilters = 50,
	NullNodeDisplayName = 51,
	NullNodeWithParentText = 52,
	AddNewNodeMenuItemTextFormat = 53,
	AddNewNodeNoAddableTypeText = 54,
	DragAndDropTextFormatNodeSeparatorText = 55,
	NodeBrowseNameSeparatorInPathText = 56,
	MatchingNodesLabelText = 57,
	NoErrorText = 999,
	ErrSemanticsDataErrorLevelConstant = 1000,
	ErrSetPathTextFormat = 1001,
	ErrSetSelectedNodeTextFormat = 1002,
	ErrAddNodePathTextFormat = 1003,
	ErrAddNodePathBelowMinimumLevelTextFormat = 1004,
	ErrSetPathBelowMinimumLevelTextFormat = 1005,
	ErrSelectedNodeContainsUnknownNode = 1006,
	ErrAddSelectedNodePathBelowMinimumLevelTextFormat = 1007,
	ErrAddSelectedNodePathTextFormat = 1008,
	ErrSetSelectedNodeNoSelectableTextFormat = 1009,
	ErrSetSelectedNodeNoMatchParentTextFormat = 1010,
	ErrSelectedNodeMustBeSameAsCurrentPath = 1011,
	ErrCannotFocusLastNodeTextFormat = 1012,
	ErrCannotFocusLastNodeNoMatchPathTextFormat = 1013,
	ErrSetSelectedNodeAnyErrorTextFormat = 1016,
	ErrAddNodePathForFilterTextFormat = 1017,
	ErrAddNodePathForFilterBelowMinimumLevelTextFormat = 1018,
	ErrPresentationDataErrorLevelConstant = 1050,
	ErrBrowsingExceptionLevelConstant = 1080,
	ErrCodeContractViolationLevelConstant = 1085,
	ErrCurrentPathIsShorterThanMinimumLevelTextFormat = 1086,
	ErrNodePathIsShorterThanMinimumLevelTextFormat = 1087,
	ErrSelectedNodePathIsShorterThanMinimumLevelTextFormat = 1088,
	ErrSelectedNodePathContainsNullNodeTextFormat = 1089,
	ErrSelectedNodePathsContainNullNodePathTextFormat = 1090,
	ErrNodePathsContainNullNodePathTextFormat = 1091,
	ErrCurrentPathContainsNullNodeTextFormat = 1092,
	ErrCreateNodeReturnsNullNode = 1093,
	ErrCreateNodeReturnsMatchEqualsNodeTextFormat = 1094,
	ErrCreateNodeReturnsMatchAndReferenceEqualsNodeTextFormat = 1095,
	ArgumentNullExceptionTextFormat = 1100,
	ErrCurrentPathIsNullTextFormat = 1101,
	InvalidOperationExceptionTextFormat = 1200,
	ErrFilterMustBeCloneable = 1202,
	ErrSameAddableBranchTypeAndLeafAddableType = 1203,
	ErrSelectedNodesIsMuch = 1206,
	ErrNoControlForSelectedNodes = 1208,
	ErrInvalidBrowseIconImageConversion = 1209,
	MessageBoxTextFormat = 1300,
	BranchesFilter = 1301,
	ErrAddNodeManuallySelectedTextFormat = 1302,
	ErrAddNodeNonLastTextFormat = 1303,
	ErrAddNodeTextFormat = 1304,
	ErrSetPathAddNodeManuallySelectedTextFormat = 1305,
	ErrSetPathAddNodeNonLastTextFormat = 1306,
	ErrSetPathAddNodeWillNotBeTextFormat = 1307,
	FirstCodeContractViolationId = 1308,
	FirstCriticalErrorId = 1309,
	FirstErrorId = 1310,
	FirstExceptionId = 1311,
	FirstPresentationDataErrorId = 1312,
	FirstSemanticsDataErrorId = 1313,
	LeavesFilter = 1314,
}
[System.Runtime.InteropServices.ComVisible(false)]
public enum BrowseNodesToolBarLocation
{
	TopOnForm = 0,
	LeftOnForm = 1,
	RightOnForm = 2,
	BottomOnForm = 3,
	LeftOnFormInformationPanel = 4,
	RightOnFormInformationPanel = 5,
	LeftOnTree = 6,
	RightOnList = 7,
	LeftOnNodeInformationPanel = 8,
	RightOnNodeInformationPanel = 9,
	LeftOnErrorPanel = 10,
	TopOnButtonPanel = 11
}
/// <summary>
/// The Prefer values and the strict List or Tree values are distinct choices, not flags. This is
/// the type IBrowseSupport.TerminalNodePlace returns.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public enum BrowseTerminalNodePlace
{
	PreferList = 0,
	PreferTree = 1,
	List = 2,
	Tree = 3,
}
/// <summary>
/// ValidateContent reports through its bool whether the content is valid. InvalidateContent marks
/// it as needing rebuilding.
/// </summary>
internal interface IBrowseContent
{
	bool ValidateContent();
	void InvalidateContent();
}
internal interface IBrowseErrorPresentation
{
	System.Drawing.Color GetBrowseErrorBackColor(BriviNex.BaseLib.Forms.Browsing.Parts.BrowseErrorLevel level);
}
/// <summary>
/// The source and the messages may be null, but each message inside a non-null sequence must not
/// be. ProcessBrowseErrorsEvent matches EventHandler&lt;BrowseErrorsEventArgs&gt;, so it can be
/// subscribed directly to IBrowseErrorsProducer.BrowseErrorsEvent.
/// </summary>
internal interface IBrowseErrorsConsumer
{
	void AddBrowseErrors([JetBrains.Annotations.CanBeNullAttribute] [JetBrains.Annotations.ItemNotNullAttribute] System.Collections.Generic.IEnumerable<BriviNex.BaseLib.Forms.Browsing.Parts.BrowseErrorMessage> messages);
	void ClearBrowseErrors([JetBrains.Annotations.CanBeNullAttribute] object sender);
	void ProcessBrowseErrorsEvent([JetBrains.Annotations.CanBeNullAttribute] object sender, [JetBrains.Annotations.NotNullAttribute] BriviNex.BaseLib.Forms.Browsing.Parts.BrowseErrorsEventArgs e);
}
internal interface IBrowseErrorsProducer
{
	event System.EventHandler<BriviNex.BaseLib.Forms.Browsing.Parts.BrowseErrorsEventArgs> BrowseErrorsEvent;
}
/// <summary>
/// Implements the non-generic IComparable, so CompareTo receives an object and must handle other
/// types itself. That ordering is what sorting nodes relies on.
/// </summary>
internal interface IBrowseNode
: System.IComparable
{
	/// <summary>
	/// The display text may be null. It is built from the shared texts and the node presentation
	/// passed in, so the result can differ between presentations.
	/// </summary>
	[JetBrains.Annotations.CanBeNullAttribute]
	[JetBrains.Annotations.LocalizationRequiredAttribute(true)]
	string GetText([JetBrains.Annotations.NotNullAttribute] BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesTexts browseNodesTexts, [JetBrains.Annotations.NotNullAttribute] BriviNex.BaseLib.Forms.Browsing.INodePresentation nodePresentation);
	[JetBrains.Annotations.CanBeNullAttribute]
	BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodeWithParent GetNodeWithParent();
	bool Visible {get;}
}
}
