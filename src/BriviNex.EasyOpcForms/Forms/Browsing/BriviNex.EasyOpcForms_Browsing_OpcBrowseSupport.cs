using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Browsing.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Generalized.Internal;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Browsing.Specialized.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Network.Management;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Browsing;
using BriviNex.EasyOpc.AlarmsAndEvents.Forms;
using BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Implementation;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;
using BriviNex.EasyOpc.Browsing;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Browsing;
using BriviNex.EasyOpc.DataAccess.Forms;
using BriviNex.EasyOpc.DataAccess.Forms.Browsing;
using BriviNex.EasyOpc.DataAccess.Internal;
using BriviNex.EasyOpc.Forms.Browsing.Internal;
using BriviNex.EasyOpc.Properties;

namespace BriviNex.EasyOpc.Forms.Browsing
{
/// <summary>
/// Browse support for the OPC selection dialog. It turns the browse mode and inputs into
/// browseables, presentations and control options, and converts between browse node paths and
/// OpcBrowseNodeDescriptor values. Element depths decide which levels are browsed, presented and
/// omitted.
/// </summary>
[GeneratedTestCategory("OpcClassic")]
internal class OpcBrowseSupport : IBrowseSupport, IDisposable
{
    #region Construction and destruction

    /// <summary>
    /// Constructs the object.
    /// </summary>
    /// <param name="licensingContext"> The licensing context. It is passed on to components instantiated by this method.</param>
    /// <param name="aeClientSelector"> A selector of the low-level EasyAEClient object.</param>
    /// <param name="daClientSelector"> A selector of the low-level EasyDAClient object.</param>
    /// <param name="mode">Browse mode .</param>
    /// <param name="inputs">Browse inputs.</param>
    /// <param name="inputsOutputs">Browse inputs/outputs.</param>
    public OpcBrowseSupport([NotNull] LicensingContext licensingContext,
        [NotNull] EasyAEClientSelector aeClientSelector, [NotNull] EasyDAClientSelector daClientSelector,
        [NotNull] OpcBrowseMode mode,
        [NotNull] OpcBrowseInputs inputs, [NotNull] OpcBrowseInputsOutputs inputsOutputs)
    {
        _aeClientSelector = aeClientSelector;
        _daClientSelector = daClientSelector;
        Mode = mode;
        Inputs = inputs;
        InputsOutputs = inputsOutputs;

        // The factories read AEClientSelector and DAClientSelector when the client is first used,
        // not at construction. A selector set before first use therefore takes effect, and one set
        // afterwards does not. licensingContext is captured for that later call.
        _lazyAEClient = new Lazy<IEasyAEClient>(
            () => EasyAEClientCoreProvider.Instance.ProvideObject(
                (AEClientSelector, licensingContext, AEForms.AliasProvider)));

        // ReSharper disable once ImplicitlyCapturedClosure
        _lazyDAClient = new Lazy<IEasyDAClient>(
            () => EasyDAClientCoreProvider.Instance.ProvideObject(
                (DAClientSelector, licensingContext, DAForms.AliasProvider)));
    }

    /// <summary>
    /// Constructor with the functions that give the clients to browse with (the clients are then not obtained from
    /// client selectors).
    /// </summary>
    internal OpcBrowseSupport([NotNull] Func<IEasyAEClient> getAEClientFunction, [NotNull] Func<IEasyDAClient> getDAClientFunction,
        [NotNull] OpcBrowseMode mode,
        [NotNull] OpcBrowseInputs inputs, [NotNull] OpcBrowseInputsOutputs inputsOutputs)
    {
        _aeClientSelector = EasyAEClientSelector.Default;
        _daClientSelector = EasyDAClientSelector.Default;
        Mode = mode;
        Inputs = inputs;
        InputsOutputs = inputsOutputs;
        _lazyAEClient = new Lazy<IEasyAEClient>(getAEClientFunction);
        _lazyDAClient = new Lazy<IEasyDAClient>(getDAClientFunction);
    }

    /// <summary>
    /// The destructor of the object.
    /// </summary>
    ~OpcBrowseSupport()
    {
        Dispose(false);
    }

    #endregion

    #region Public static methods

    /// <summary>
    /// Returns the depth associated with an element type.
    /// </summary>
    /// <param name="elementType">The element type.</param>
    /// <returns>The depth.</returns>
    public static int GetDepth(OpcElementType elementType)
    {
        // Depth orders the levels for the root, anchor and select comparisons. None is 1, Computer
        // 2, Server 3, and DA node, AE category and AE node are 4. AE attributes and conditions
        // are 5, and subconditions 6. Each type is one deeper than the parent given by
        // GetParentElementType, except DA properties and access paths.
        switch (elementType)
        {
            case OpcElementType.None:
                return 1;
            case OpcElementType.Computer:
                return 2;
            case OpcElementType.Server:
                return 3;

            case OpcElementType.DANode:
                return 4;
            case OpcElementType.DAProperty:
            case OpcElementType.DAAccessPath:
                // int.MaxValue keeps DA properties and access paths deeper than any root or anchor
                // depth, so they always pass the "deeper than" tests. The arithmetic in this class
                // only subtracts from this value; adding to it would overflow.
                return int.MaxValue;

            case OpcElementType.AECategory:
            case OpcElementType.AENode:
                return 4;
            case OpcElementType.AEAttribute:
            case OpcElementType.AECategoryCondition:
            case OpcElementType.AESourceCondition:
                return 5;
            case OpcElementType.AECategorySubcondition:
            case OpcElementType.AESourceSubcondition:
                return 6;
                
            default:
                // Unknown values throw here, whereas GetParentElementType maps them to None.
                throw new ArgumentException("Invalid OPC element type when determining the depth.")
                    .SetErrorId("BriviNex.{88D9556D}");
        }
    }

    /// <summary>
    /// Returns the element type that is parent to the specified element type in the hierarchy.
    /// </summary>
    /// <param name="elementType">The element type.</param>
    /// <returns>Parent element type.</returns>
    /// <remarks>
    /// When there is no parent in the hierarchy, <see cref="OpcElementType.None"/> is returned.
    /// </remarks>
    public static OpcElementType GetParentElementType(OpcElementType elementType)
    {
        switch (elementType)
        {
            // DA
            case OpcElementType.DANode:
                return OpcElementType.Server;
            case OpcElementType.DAProperty:
            case OpcElementType.DAAccessPath:
                return OpcElementType.DANode;

            // AE
            case OpcElementType.AECategory:
                return OpcElementType.Server;
            case OpcElementType.AECategoryCondition:
                return OpcElementType.AECategory;
            case OpcElementType.AECategorySubcondition:
                return OpcElementType.AECategoryCondition;
            case OpcElementType.AESourceCondition:
                return OpcElementType.AENode;
            case OpcElementType.AESourceSubcondition:
                return OpcElementType.AESourceCondition;
            // An attribute sits directly under its category, next to the category's conditions.
            case OpcElementType.AEAttribute:
                return OpcElementType.AECategory;

            case OpcElementType.AENode:
                return OpcElementType.Server;

            case OpcElementType.Computer:
                return OpcElementType.None;
            case OpcElementType.Server:
                return OpcElementType.Computer;

            default:
                // None is also returned for None itself, which ends every upward walk, as in
                // IsBrowseable and MakeNodePath.
                return OpcElementType.None;
        }
    }

    /// <summary>
    /// Gets a suitable title for a browse dialog.
    /// </summary>
    /// <param name="elementType">The base element type.</param>
    /// <param name="multiSelect">True to get a multiselect title, false otherwise.</param>
    /// <returns>The suitable dialog title.</returns>
    [LocalizationRequired]
    [NotNull]
    public static string GetTitle(OpcElementType elementType, bool multiSelect)
    {
        return string.Format(CultureInfo.CurrentCulture, multiSelect ? Resource1.OpcBrowseDialog_TitleFormat_MultiSelect : Resource1.OpcBrowseDialog_TitleFormat,
            GetDisplayName(elementType));
    }

    /// <summary>
    /// Gets the effective server families.
    /// </summary>
    /// <param name="mode">Browse mode .</param>
    /// <param name="inputs">Browse inputs.</param>
    /// <returns>Resulting server families.</returns>
    public static ServerFamilies GetEffectiveServerFamilies([NotNull] OpcBrowseMode mode, [NotNull] OpcBrowseInputs inputs)
    {
        var elementType = mode.SelectElementType;
        var result = inputs.EnabledServerFamilies;

        // Computer, Server and None leave the enabled families unchanged. The & only narrows, so
        // for a DA type with no Da bit enabled, the result has no family bit set.
        switch (elementType)
        {
            case OpcElementType.DANode:
            case OpcElementType.DAAccessPath:
            case OpcElementType.DAProperty:
                // Omit AE servers
                result &= ServerFamilies.DA;
                break;

            case OpcElementType.AEAttribute:
            case OpcElementType.AECategory:
            case OpcElementType.AECategoryCondition:
            case OpcElementType.AECategorySubcondition:
            case OpcElementType.AENode:
            case OpcElementType.AESourceCondition:
            case OpcElementType.AESourceSubcondition:
                // Omit DA servers
                result &= ServerFamilies.Ae;
                break;
        }

        return result;
    }

    #endregion

    #region Private static methods

    /// <summary>
    /// Gets the displayable name associated with an element type.
    /// </summary>
    /// <param name="elementType">OPC element type. </param>
    /// <returns>Element name.</returns>
    [LocalizationRequired]
    [NotNull]
    private static string GetDisplayName(OpcElementType elementType)
    {
        // ReSharper disable once PossibleNullReferenceException
        var attribute = typeof(OpcElementType).GetField(elementType.ToString()).SelectSingleCustomAttribute<DisplayNameAttribute>(false);
        // elementType is expected to be a named member, since GetField above returns null for any
        // other value. When there is no DisplayName, the fallback resource format is filled with
        // the enum value.
        if (attribute == null || attribute.DisplayName == null)
            return string.Format(CultureInfo.CurrentCulture, Resource1.OpcBrowseDialog_ElementTypeFallbackDisplayNameFormat, elementType);
        return attribute.DisplayName;
    }

    /// <summary>
    /// Retrieves one part of the node on regular base.
    /// </summary>
    /// <param name="node">
    /// Object that represents the node.
    /// </param>
    /// <param name="browseNodeDescriptor">
    /// Browse node descriptor that is updated from the node.
    /// </param>
    /// <param name="browseNodeElement">
    /// Browse node elements that are updated from the node.
    /// </param>
    private static void RetrieveNodePart([NotNull] object node,
        [NotNull] OpcBrowseNodeDescriptor browseNodeDescriptor,
        [NotNull] OpcBrowseNodeElement browseNodeElement)
    {
        // Called once for each node of a path, top-down; each node fills only its own part. Nodes
        // of other types, such as the root and network domain nodes, are ignored.
        switch (node)
        {
            case ComputerBrowseNode computerBrowseNode:

                browseNodeElement.ComputerElement = computerBrowseNode.ComputerElement;

                // Sets only the location on the current server descriptor; a later server node in
                // the path replaces the whole descriptor.
                browseNodeDescriptor.ServerDescriptor.Location = computerBrowseNode.MachineName;
                break;

            case ServerBrowseNode serverBrowseNode:

                browseNodeElement.ServerElement = serverBrowseNode.ServerElement;

                browseNodeDescriptor.ServerDescriptor = serverBrowseNode.ServerDescriptor;
                break;

            case IDANodeBrowseNode daItemBrowseNode:

                browseNodeElement.DANodeElement = daItemBrowseNode.NodeElement;

                browseNodeDescriptor.DANodeDescriptor = daItemBrowseNode.NodeDescriptor;
                break;

            case IDAPropertyBrowseNode daPropertyBrowseNode:

                browseNodeElement.DAPropertyElement = daPropertyBrowseNode.PropertyElement;

                browseNodeDescriptor.DAPropertyDescriptor = daPropertyBrowseNode.PropertyDescriptor;
                break;

            case IDAAccessPathBrowseNode daAccessPathBrowseNode:

                browseNodeDescriptor.DAAccessPath = daAccessPathBrowseNode.AccessPath;
                break;

            case AECategoryBrowseNode aeCategoryBrowseNode:

                browseNodeElement.AECategoryElement = aeCategoryBrowseNode.CategoryElement;

                browseNodeDescriptor.AECategoryId = aeCategoryBrowseNode.CategoryId;
                break;

            case AEAttributeBrowseNode aeAttributeBrowseNode:

                browseNodeElement.AEAttributeElement = aeAttributeBrowseNode.AttributeElement;

                browseNodeDescriptor.AEAttributeId = aeAttributeBrowseNode.AttributeId;
                break;

            case AEConditionBrowseNode aeConditionBrowseNode:

                browseNodeElement.AEConditionElement = aeConditionBrowseNode.ConditionElement;

                browseNodeDescriptor.AEConditionName = aeConditionBrowseNode.Name;
                break;

            case AESubconditionBrowseNode aeSubconditionBrowseNode:

                browseNodeElement.AESubconditionElement = aeSubconditionBrowseNode.SubconditionElement;

                browseNodeDescriptor.AESubconditionName = aeSubconditionBrowseNode.Name;
                break;

            case AENodeBrowseNode aeSourceBrowseNode:

                browseNodeElement.AENodeElement = aeSourceBrowseNode.NodeElement;

                browseNodeDescriptor.AENodeDescriptor = aeSourceBrowseNode.NodeDescriptor;
                break;
        }
    }

    #endregion

    #region Public properties and methods

    /// <summary>
    /// A selector of the low-level EasyAEClient object.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public EasyAEClientSelector AEClientSelector
    {
        get { return _aeClientSelector; }
        set { _aeClientSelector = Check.PassThroughNonNull(value, nameof(value)); }
    }

    /// <summary>
    /// A selector of the low-level EasyDAClient object.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public EasyDAClientSelector DAClientSelector
    {
        get { return _daClientSelector; }
        set { _daClientSelector = Check.PassThroughNonNull(value, nameof(value)); }
    }

    /// <summary>
    /// Indicates whether filtering is available.
    /// </summary>
    /// <remarks>
    /// Can't filter if there are no items or events in the tree.
    /// </remarks>
    public bool Filtering
    {
        // True when the selected type is DANode or AENode, or lies below one of them, such as
        // DAProperty or AESourceCondition. False for AE categories, their attributes and their
        // conditions.
        get { return IsBrowseable(OpcElementType.DANode) || IsBrowseable(OpcElementType.AENode); }
    }

    /// <summary>
    /// Browse inputs.
    /// </summary>
    [NotNull]
    public OpcBrowseInputs Inputs { get; }

    /// <summary>
    /// Browse inputs/outputs.
    /// </summary>
    [NotNull]
    public OpcBrowseInputsOutputs InputsOutputs { get; }

    /// <summary>
    /// Browse mode.
    /// </summary>
    [NotNull]
    public OpcBrowseMode Mode { get; }

    /// <summary>
    /// If set to true, browsing is simulated rather than using the real interfaces.
    /// </summary>
    public bool Simulated { get; set; }

    /// <summary>
    /// Indicates whether a specific element type is browseable, given the current settings of this object.
    /// </summary>
    /// <param name="elementType">The element type in question.</param>
    /// <returns>True if browseable, false otherwise.</returns>
    public bool IsBrowseable(OpcElementType elementType)
    {
        // Walks from SelectElementType up through its parents, so a type is browseable only if it
        // is the selected type or one of its ancestors. None is never reported as browseable.
        // Example: with select type AECategorySubcondition, the chain is subcondition, category
        // condition, category, server, computer, so AENode is not browseable.
        for (var t = Mode.SelectElementType; t != OpcElementType.None; t = GetParentElementType(t))
            if (elementType == t)
                return true;
        return false;
    }

    /// <summary>
    /// Retrieves the node path and associated objects from a specified node location.
    /// </summary>
    /// <param name="nodePath">
    /// Path of nodes that form the node location.
    /// </param>
    /// <param name="browseNodeDescriptor">
    /// Browse node descriptor of the node.
    /// </param>
    /// <param name="browseNodeElement">
    /// Browse node elements of the node.
    /// </param>
    public void RetrieveNode([NotNull] IEnumerable<object> nodePath,
        [NotNull] out OpcBrowseNodeDescriptor browseNodeDescriptor,
        [NotNull] out OpcBrowseNodeElement browseNodeElement)
    {
        // New objects are created for every call, so parts missing from the path keep their
        // default values.
        browseNodeDescriptor = new OpcBrowseNodeDescriptor();
        browseNodeElement = new OpcBrowseNodeElement();

        foreach (var node in nodePath)
            RetrieveNodePart(node, browseNodeDescriptor, browseNodeElement);
    }

    /// <summary>
    /// Retrieves the node paths and associated objects for a collection of selected node locations.
    /// </summary>
    /// <param name="selectedNodePaths">
    /// The collection of selected node paths.
    /// </param>
    /// <param name="browseNodeDescriptors">
    /// An output parameter into which the browse node descriptors corresponding to of the selected nodes are returned.
    /// </param>
    /// <param name="browseNodeElements">
    /// An output parameter into which the browse node elements corresponding to of the selected nodes are returned.
    /// </param>
    public void RetrieveNodes([NotNull] IEnumerable<IEnumerable<object>> selectedNodePaths,
        [NotNull] [ItemNotNull] Collection<OpcBrowseNodeDescriptor> browseNodeDescriptors,
        [NotNull] [ItemNotNull] Collection<OpcBrowseNodeElement> browseNodeElements)
    {
        // Iterate descriptors
        browseNodeDescriptors.Clear();
        // Both collections are cleared first; the descriptor and the element at the same index
        // come from the same path.
        browseNodeElements.Clear();
        foreach (var selectedNodePath in selectedNodePaths)
        {
            RetrieveNode(selectedNodePath, out var browseNodeDescriptor, out var browseNodeElement);
            browseNodeDescriptors.Add(browseNodeDescriptor);
            browseNodeElements.Add(browseNodeElement);
        }
    }

    #endregion

    #region Implementation of IBrowseSupport

    /// <summary>
    /// The path of the current selection in the tree.
    /// </summary>
    /// <remarks>
    /// The path consists of nodes, obtained from browsing. Note that this is not the path that is stored in the
    /// browse node descriptor; rather, the path typically consists objects derived from BrowseNode class.
    /// </remarks>
    public IEnumerable<object> CurrentPath
    {
        get { return InternalGetCurrentPath(); }
    }

    /// <summary>
    /// Minimum level for a root node of a tree.
    /// </summary>
    public int MinimumLevel
    {
        get { return InternalGetMinimumLevel(); }
    }

    /// <summary>
    /// True if multiple selection is allowed, false otherwise.
    /// </summary>
    public bool MultiSelect
    {
        get { return Mode.MultiSelect; }
    }

    /// <summary>
    /// The paths of the selected node locations.
    /// </summary>
    /// <remarks>
    /// Each path consists of nodes, obtained from browsing. Note that this is not the path that is stored in the
    /// browse node descriptor; rather, the path typically consists objects derived from BrowseNode class.
    /// </remarks>
    public IEnumerable<IEnumerable<object>> SelectedNodePaths
    {
        // Empty for single selection. Select builds the paths lazily, so each enumeration rebuilds
        // them from the current SelectionDescriptors and Mode.
        get { return MultiSelect ? MakeNodePaths(InputsOutputs.SelectionDescriptors) : Array.Empty<IEnumerable<object>>(); }
    }

    /// <summary>
    /// Indicates whether terminal node comes before or after non-terminal nodes.
    /// </summary>
    public BrowseTerminalNodePlace TerminalNodePlace
    {
        get { return BrowseTerminalNodePlace.PreferList; }
    }

    /// <summary>
    /// Creates a new browseable that corresponds to the current settings in this object.
    /// </summary>
    /// <returns>Browseable object.</returns>
    public IBrowseable CreateBrowseable()
    {
        return CreateBrowseable(rootDepth: RootDepth);
    }

    /// <summary>
    /// Creates a new browse presentation that corresponds to the current settings in this object.
    /// </summary>
    /// <returns>Browse presentation object.</returns>
    public IBrowsePresentation CreateBrowsePresentation()
    {
        return new OpcBrowsePresentation
        {
            Title = GetTitle(Mode.SelectElementType, Mode.MultiSelect)
        };
    }

    /// <summary>
    /// Creates new control options that correspond to the current settings in this object.
    /// </summary>
    /// <returns>Control options.</returns>
    /// <remarks>
    /// The control options returned here typically take in consideration only the Mode property.
    /// Not all settings corresponding to this object's properties can be properly expressed in
    /// browse control options (e.g. no option for filtering).
    /// </remarks>
    public BrowseNodesControlOptions CreateControlOptions()
    {
        var result = new BrowseNodesControlOptions
        {
            ShowTreeWithBranches = true,
            ShowListWithLeaves = true,

            ShowListWithBranches = Mode.ShowListBranches,
            ShowSelectedNodesList = MultiSelect,

            ShowBranchesFilter = Filtering,
            ShowLeavesFilter = Filtering,

            ShowImagesInNodesList = true,
            ShowImagesInNodesTree = true,
            ShowImagesInSelectedNodesList = true,
            SelectedListBoxOnRight = false,

            ShowNodeInformationBox = true,
            ShowAddNewLeaves = Mode.ManualNodes,
            ShowAddNewBranches = Mode.ManualNodes,
            ShowDeleteButton = Mode.ManualNodes,
            ShowStatusInformation = true,
            ShowNodePathInToolTip = true,
            ShowListLabel = false,
            ShowTreeLabel = false,
            ToolBarLocation = BrowseNodesToolBarLocation.LeftOnTree,
            BranchesFilterLocation = BrowseNodesFilterLocation.Bottom,
            LeavesFilterLocation = BrowseNodesFilterLocation.Bottom,
            ListAllowAllViews = true,
            SelectedListAllowAllViews = true,
            SelectedHeaderStyle = ColumnHeaderStyle.None,
            ExpandFirstLevelAfterShowForm = false,
            UpdateNodeInformationFromNodesTree = true,
            UpdateNodeInformationFromNodesList = true,
            UpdateNodeInformationFromSelectedList = true,

            BranchesFilterGridHeight = 66,
            LeavesFilterGridHeight = 66,
            TreeBoxWidth = -50,
            ListBoxWidth = -50,
            TreeBoxMinimumWidth = 70,
            ListBoxMinimumWidth = 50,
            SelectedListBoxMinimumHeight = 96,
            NodeInformationBoxHeight = 120,
            BranchLeafNodeAsLeafInNodesList = true
        };

        return result;
    }

    /// <summary>
    /// Creates a new node presentation that corresponds to the current settings in this object.
    /// </summary>
    /// <returns>Node presentation.</returns>
    public INodePresentation CreateNodePresentation()
    {
        return CreateNodePresentation(rootDepth: RootDepth);
    }

    /// <summary>
    /// Filter that decides whether a node is selectable or not.
    /// </summary>
    /// <param name="node">The node in question.</param>
    /// <returns>True if selectable, false otherwise.</returns>
    public bool SelectableFilter(object node)
    {
        return AllowSelect(node);
    }

    /// <summary>
    /// Disposes this object and if disposition is executed from Dispose() method, releases all unmanaged resources.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion

    #region Protected properties

    /// <summary>
    /// Depth for the anchor element.
    /// </summary>
    protected int AnchorDepth
    {
        get { return GetDepth(Mode.AnchorElementType); }
    }

    /// <summary>
    /// Depth for the root node of the tree.
    /// </summary>
    protected int RootDepth
    {
        // The tree is rooted at the network root (depth 1) only for a None anchor. Any other
        // anchor roots it at the computer level (depth 2), which is built from the descriptor's
        // server descriptor.
        get { return AnchorDepth == 1 ? 1 : 2; }
    }

    /// <summary>
    /// A safer value for <see cref="AnchorDepth"/> that prevents unconsistent inputs.
    /// </summary>
    /// <remarks>
    /// In some cases, the AnchorElementType is further down the hierarchy than the SelectElementType.
    /// This value will be forced to be at most <see cref="SelectDepth"/> in such cases.
    /// </remarks>
    protected int SafeAnchorDepth
    {
        // Example: an AENode anchor (depth 4) with select type Server (depth 3) gives 3.
        get { return Math.Min(AnchorDepth, SelectDepth); }
    }

    /// <summary>
    /// Depth for the tree leaves.
    /// </summary>
    protected int SelectDepth
    {
        get { return GetDepth(Mode.SelectElementType); }
    }

    #endregion

    #region Protected methods

    /// <summary>
    /// Disposes this object and if bDisposing is true, releases all unmanaged resources.
    /// </summary>
    /// <param name="disposing">
    /// True if disposition is executed from Dispose() method, false otherwise.
    /// </param>
    protected virtual void Dispose(bool disposing)
    {
        // Ensure that the code only runs once.
        if (Interlocked.Exchange(ref _disposed, 1) != 0)
            return;
    }

    #endregion

    #region Private properties

    /// <summary>
    /// Low-level OPC AE client object.
    /// </summary>
    [NotNull]
    private IEasyAEClient AEClient
    {
        get { return _lazyAEClient.Value; }
    }

    /// <summary>
    /// Low-level OPC DA client object.
    /// </summary>
    [NotNull]
    private IEasyDAClient DAClient
    {
        get { return _lazyDAClient.Value; }
    }

    /// <summary>
    /// Determines whether a node representing any computer shall be shown in addition to the regular list of computers.
    /// </summary>
    private bool ShowAnyComputer
    {
        get { return Mode.ManualNodes; }
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Determines whether a specified node is selectable.
    /// </summary>
    /// <param name="node">
    /// Object that represents the node.
    /// </param>
    /// <returns>
    /// True if selectable, false otherwise.
    /// </returns>
    private bool AllowSelect([NotNull] object node)
    {
        switch (node)
        {
            case ComputerBrowseNode _: return Mode.IsSelectable(OpcElementType.Computer);
            case ServerBrowseNode _: return Mode.IsSelectable(OpcElementType.Server);

            case IDANodeBrowseNode _: return Mode.IsSelectable(OpcElementType.DANode);
            case IDAPropertyBrowseNode _: return Mode.IsSelectable(OpcElementType.DAProperty);
            case IDAAccessPathBrowseNode _: return Mode.IsSelectable(OpcElementType.DAAccessPath);

            case AECategoryBrowseNode _: return Mode.IsSelectable(OpcElementType.AECategory);
            case AEAttributeBrowseNode _: return Mode.IsSelectable(OpcElementType.AEAttribute);
            // Condition nodes serve both the category and the source branches, so either
            // selectable type allows them; the next line applies the same rule to subconditions.
            case AEConditionBrowseNode _: return Mode.IsSelectable(OpcElementType.AECategoryCondition) || Mode.IsSelectable(OpcElementType.AESourceCondition);
            case AESubconditionBrowseNode _: return Mode.IsSelectable(OpcElementType.AECategorySubcondition) || Mode.IsSelectable(OpcElementType.AESourceSubcondition);
            case AENodeBrowseNode _: return Mode.IsSelectable(OpcElementType.AENode);

            // Root nodes, network domain nodes and any other node types are never selectable.
            default: return false;
        }
    }

    /// <summary>
    /// Creates a new browseable that corresponds to the current settings in this object.
    /// </summary>
    /// <param name="rootDepth">The root depth.</param>
    /// <returns>Browseable object.</returns>
    [NotNull]
    private IBrowseable CreateBrowseable(int rootDepth)
    {
        var compositeBrowseable = new CompositeBrowseable();
        // The blocks below run from the deepest level up. Each block that runs replaces
        // browseTypes rather than adding to it, so TypeMatch gets the set from the shallowest
        // browsed level, and reordering the blocks changes that set. Example: with root depth 2
        // and select type DANode, the DANode block sets {Server, DANode}, and the Server block
        // then replaces it with {Computer}.
        var browseTypes = new HashSet<Type>();

        // Simulated is read only here, so a browseable that already exists keeps the clients
        // chosen at this point. In non-simulated mode, reading AEClient and DAClient creates both
        // lazy clients now, even when only one family is browsed.
        var networkManagementClient = !Simulated ? _networkManagementClient : _simulatedNetworkManagementClient;
        var aeClient = !Simulated ? AEClient : (IEasyAEClient)_simulatedAEClient;
        var daClient = !Simulated ? DAClient : (IEasyDAClient)_simulatedDAClient;

        var needSubconditions = NeedBrowseElementType(rootDepth, OpcElementType.AECategorySubcondition) ||
                                NeedBrowseElementType(rootDepth, OpcElementType.AESourceSubcondition);
        // Subconditions hang under condition nodes of both the category and the source branches,
        // so one browseable serves both.
        if (needSubconditions)
        {
            IBrowseable aeSubconditionBrowseable = new AESubconditionBrowseable();
            compositeBrowseable.AddAssociation(typeof(AEConditionBrowseNode), aeSubconditionBrowseable);
            browseTypes = new HashSet<Type> { typeof(AEConditionBrowseNode) };
        }

        // These depend on server and hence need to be added before "Server"

        if (NeedBrowseElementType(rootDepth, OpcElementType.DAProperty))
        {
            IBrowseable daPropertyBrowseable = new DAPropertyBrowseable(() => daClient);
            compositeBrowseable.AddAssociation(typeof(DANodeBrowseNode), daPropertyBrowseable);
            browseTypes = new HashSet<Type> { typeof(DANodeBrowseNode) };
        }

        if (NeedBrowseElementType(rootDepth, OpcElementType.DAAccessPath))
        {
            IBrowseable daAccessPathBrowseable = new DAAccessPathBrowseable(daClient);
            compositeBrowseable.AddAssociation(typeof(DANodeBrowseNode), daAccessPathBrowseable);
            browseTypes = new HashSet<Type> { typeof(DANodeBrowseNode) };
        }

        if (NeedBrowseElementType(rootDepth, OpcElementType.AEAttribute))
        {
            IBrowseable aeAttributeBrowseable = new AEAttributeBrowseable(aeClient);
            compositeBrowseable.AddAssociation(typeof(AECategoryBrowseNode), aeAttributeBrowseable);
            browseTypes = new HashSet<Type> { typeof(AECategoryBrowseNode) };
        }

        if (NeedBrowseElementType(rootDepth, OpcElementType.AECategoryCondition))
        {
            IBrowseable aeCategoryConditionBrowseable = new AECategoryConditionBrowseable(aeClient);
            // Condition nodes are passed through LeavesToBranches only when the matching
            // subcondition level is browsed.
            if (NeedBrowseElementType(rootDepth, OpcElementType.AECategorySubcondition))
                aeCategoryConditionBrowseable = aeCategoryConditionBrowseable.LeavesToBranches(new List<Type> { typeof(AEConditionBrowseNode) }, false, false);
            compositeBrowseable.AddAssociation(typeof(AECategoryBrowseNode), aeCategoryConditionBrowseable);
            browseTypes = new HashSet<Type> { typeof(AECategoryBrowseNode) };
        }

        if (NeedBrowseElementType(rootDepth, OpcElementType.AESourceCondition))
        {
            IBrowseable aeConditionBrowseable = new AESourceConditionBrowseable(aeClient);
            // Same rule for source conditions.
            if (NeedBrowseElementType(rootDepth, OpcElementType.AESourceSubcondition))
                aeConditionBrowseable = aeConditionBrowseable.LeavesToBranches(new List<Type> { typeof(AEConditionBrowseNode) }, false, false);
            compositeBrowseable.AddAssociation(typeof(AENodeBrowseNode), aeConditionBrowseable);
            browseTypes = new HashSet<Type> { typeof(AENodeBrowseNode) };
        }

        // DA nodes are browsed both under server nodes and under DA nodes, so one browseable
        // serves the top level and every nested level.
        if (NeedBrowseElementType(rootDepth, OpcElementType.DANode))
        {
            IBrowseable daItemBrowseable = new DANodeBrowseable(() => daClient);

            var needProperties = NeedBrowseElementType(rootDepth, OpcElementType.DAProperty) ||
                                 NeedBrowseElementType(rootDepth, OpcElementType.DAAccessPath);
            // Wrapped only when properties or access paths are browsed below DA nodes.
            if (needProperties)
                daItemBrowseable = daItemBrowseable.LeavesToBranches(new List<Type> { typeof(DANodeBrowseNode) }, false, true);

            compositeBrowseable.AddAssociation(typeof(ServerBrowseNode), daItemBrowseable);
            compositeBrowseable.AddAssociation(typeof(DANodeBrowseNode), daItemBrowseable);
            browseTypes = new HashSet<Type> { typeof(ServerBrowseNode), typeof(DANodeBrowseNode) };
        }

        if (NeedBrowseElementType(rootDepth, OpcElementType.AENode))
        {
            IBrowseable aeSourceBrowseable = new AENodeBrowseable(aeClient);

            if (NeedBrowseElementType(rootDepth, OpcElementType.AESourceCondition))
                aeSourceBrowseable = aeSourceBrowseable.LeavesToBranches(new List<Type> { typeof(AENodeBrowseNode) }, false, true);

            compositeBrowseable.AddAssociation(typeof(ServerBrowseNode), aeSourceBrowseable);
            compositeBrowseable.AddAssociation(typeof(AENodeBrowseNode), aeSourceBrowseable);
            browseTypes = new HashSet<Type> { typeof(ServerBrowseNode), typeof(AENodeBrowseNode) };
        }

        if (NeedBrowseElementType(rootDepth, OpcElementType.AECategory))
        {
            IBrowseable aeCategoryBrowseable = new AECategoryBrowseable(aeClient);

            var needConditionsOrAttributes = NeedBrowseElementType(rootDepth, OpcElementType.AECategoryCondition) ||
                                             NeedBrowseElementType(rootDepth, OpcElementType.AEAttribute);
            if (needConditionsOrAttributes)
                aeCategoryBrowseable = aeCategoryBrowseable.LeavesToBranches(new List<Type> { typeof(AECategoryBrowseNode) }, false, true);

            compositeBrowseable.AddAssociation(typeof(ServerBrowseNode), aeCategoryBrowseable);
            browseTypes = new HashSet<Type> { typeof(ServerBrowseNode) };
        }

        if (NeedBrowseElementType(rootDepth, OpcElementType.Server))
        {
            // The server list is limited to the families that the select type allows.
            IBrowseable serverBrowseable = new ServerBrowseable(GetEffectiveServerFamilies(Mode, Inputs), () => daClient, () => aeClient);
            
            var needEnterables = NeedBrowseElementType(rootDepth, OpcElementType.DANode) ||
                                 NeedBrowseElementType(rootDepth, OpcElementType.AECategory) ||
                                 NeedBrowseElementType(rootDepth, OpcElementType.AENode);
            if (needEnterables)
                serverBrowseable = serverBrowseable.LeavesToBranches(new List<Type> { typeof(ServerBrowseNode) }, false, true);

            compositeBrowseable.AddAssociation(typeof(ComputerBrowseNode), serverBrowseable);
            browseTypes = new HashSet<Type> { typeof(ComputerBrowseNode) };
        }

        if (NeedBrowseElementType(rootDepth, OpcElementType.Computer))
        {
            IBrowseable computerBrowseable = new OpcComputerBrowseable(networkManagementClient);
            // The extra "any computer" node is offered only when manual nodes are allowed.
            if (ShowAnyComputer)
                computerBrowseable = new AddAnyComputerBrowseable(computerBrowseable);

            if (NeedBrowseElementType(rootDepth, OpcElementType.Server))
                computerBrowseable = computerBrowseable.LeavesToBranches(new List<Type> { typeof(ComputerBrowseNode) }, false, true);

            // Computers are listed both under the root and under network domain nodes.
            compositeBrowseable.AddAssociation(typeof(RootBrowseNode), computerBrowseable);
            compositeBrowseable.AddAssociation(typeof(NetworkDomainBrowseNode), computerBrowseable);
            browseTypes = new HashSet<Type> { typeof(RootBrowseNode) };
        }

        return compositeBrowseable.TypeMatch(browseTypes);
    }

    /// <summary>
    /// Creates a new node presentation that corresponds to the current settings in this object.
    /// </summary>
    /// <param name="rootDepth">The root depth.</param>
    /// <returns>
    /// Node presentation.
    /// </returns>
    [NotNull]
    private INodePresentation CreateNodePresentation(int rootDepth)
    {
        var compositeNodePresentation = new CompositeNodePresentation();

        // The root presentation is added for every root depth; the others depend on
        // NeedPresentElementType.
        compositeNodePresentation.Add(new RootNodePresentation(Resources.network_transmit_receive, Resource1.ComputersNodeName));

        if (NeedPresentElementType(rootDepth, OpcElementType.Computer))
        {
            // Domain nodes appear wherever computers are listed, so both presentations are added
            // together.
            compositeNodePresentation.Add(new ComputerNodePresentation());
            compositeNodePresentation.Add(new NetworkDomainNodePresentation());
        }

        if (NeedPresentElementType(rootDepth, OpcElementType.Server))
            compositeNodePresentation.Add(new ServerNodePresentation());

        if (NeedPresentElementType(rootDepth, OpcElementType.DANode))
            compositeNodePresentation.Add(new DAItemNodePresentation());

        if (NeedPresentElementType(rootDepth, OpcElementType.DAProperty))
            compositeNodePresentation.Add(new DAPropertyNodePresentation());

        if (NeedPresentElementType(rootDepth, OpcElementType.DAAccessPath))
            compositeNodePresentation.Add(new DAAccessPathNodePresentation());

        if (NeedPresentElementType(rootDepth, OpcElementType.AENode))
            compositeNodePresentation.Add(new AEAreaOrSourceNodePresentation());

        if (NeedPresentElementType(rootDepth, OpcElementType.AEAttribute))
            compositeNodePresentation.Add(new AEAttributeNodePresentation());

        if (NeedPresentElementType(rootDepth, OpcElementType.AECategory))
            compositeNodePresentation.Add(new AECategoryNodePresentation());

        if (NeedPresentElementType(rootDepth, OpcElementType.AECategoryCondition) ||
            NeedPresentElementType(rootDepth, OpcElementType.AESourceCondition))
            compositeNodePresentation.Add(new AEConditionNodePresentation());

        if (NeedPresentElementType(rootDepth, OpcElementType.AECategorySubcondition) ||
            NeedPresentElementType(rootDepth, OpcElementType.AESourceSubcondition))
            compositeNodePresentation.Add(new AESubconditionNodePresentation());

        return new TypeEnhancedNodePresentation(compositeNodePresentation);
    }

    /// <summary>
    /// Gets the path of the current selection in the tree.
    /// </summary>
    /// <returns>Path.</returns>
    /// <remarks>
    /// The path consists of nodes, obtained from browsing. Note that this is not the path that is stored in the
    /// browse node descriptor; rather, the path typically consists objects derived from BrowseNode class.
    /// </remarks>
    [NotNull]
    private IEnumerable<object> InternalGetCurrentPath()
    {
        return MakeNodePath(InputsOutputs.CurrentNodeDescriptor);
    }

    /// <summary>
    /// Obtains a minimum level for a root node of a tree.
    /// </summary>
    /// <returns>Minimum level.</returns>
    private int InternalGetMinimumLevel()
    {
        // Worked values: a None anchor gives 1 - 1 + 1 = 1. A Server anchor with select type
        // DANode gives 3 - 2 + 1 = 2. An anchor and select type of DAProperty give int.MaxValue -
        // 2 + 1, which stays in range.
        return SafeAnchorDepth - RootDepth + 1;
    }

    /// <summary>
    /// Obtains node path from node descriptor.
    /// </summary>
    /// <param name="browseNodeDescriptor"> Browse node descriptor.</param>
    /// <returns>Final node path.</returns>
    // ReSharper disable once CodeAnnotationAnalyzer
    [NotNull]
    private IEnumerable<object> MakeNodePath([NotNull] OpcBrowseNodeDescriptor browseNodeDescriptor)
    {
        return MakeNodePath(browseNodeDescriptor, rootDepth: RootDepth);
    }

    /// <summary>
    /// Obtains node path from node descriptor.
    /// </summary>
    /// <param name="browseNodeDescriptor"> Browse node descriptor.</param>
    /// <param name="rootDepth"> Depth for the root node of the path.</param>
    /// <returns>Final node path.</returns>
    // ReSharper disable once CodeAnnotationAnalyzer
    [NotNull]
    private IEnumerable<object> MakeNodePath([NotNull] OpcBrowseNodeDescriptor browseNodeDescriptor, int rootDepth)
    {
        var resultList = new List<object>();

        // Start at the bottom and move up
        var elementType = Mode.SelectElementType;
        // Walks from the selected element type up towards the root and collects segments
        // bottom-up, then reverses the whole list at the end. Each segment is reversed as it is
        // appended, so a segment with several nodes keeps its own top-down order: a segment [A, B]
        // is stored as B, A and comes out as A, B.
        while (GetDepth(elementType) > rootDepth)
        {
            var sublist = MakeNodePathSegment(browseNodeDescriptor, elementType);
            if (sublist == null)
            {
                // An omitted level throws away every deeper segment already collected, so the path
                // ends at the nearest level above it that has data. Example: the select type is
                // DAProperty, the anchor is above the DA node level, and the descriptor has a
                // property but no DA browse path. The property node is dropped when the DA node
                // level is omitted, and the path ends at the server.
                resultList.Clear();
            }
            else
            {
                resultList.AddRange(sublist.Reverse());
            }

            elementType = GetParentElementType(elementType);
        }

        // Special root node
        var lastSublist = MakeNodePathSegment(browseNodeDescriptor, elementType);
        // Here elementType is always Computer or None, because RootDepth is 1 or 2 and every
        // parent chain ends Server, Computer, None. Neither of these is ever omitted, so
        // lastSublist is not null.
        resultList.AddRange(lastSublist.Reverse());

        return resultList.Reverse<object>();
    }

    /// <summary>
    /// Obtains several node paths from a collection of node descriptors.
    /// </summary>
    /// <param name="browseNodeDescriptors"> Collection of Browse node descriptors.</param>
    /// <returns>Final node path.</returns>
    // ReSharper disable once CodeAnnotationAnalyzer
    [NotNull]
    private IEnumerable<IEnumerable<object>> MakeNodePaths([NotNull] IEnumerable<OpcBrowseNodeDescriptor> browseNodeDescriptors)
    {
        // ReSharper disable once ImplicitlyCapturedClosure
        return browseNodeDescriptors.Select(descriptor => MakeNodePath(descriptor));
    }

    /// <summary>
    /// Obtains node path segment from node descriptor.
    /// </summary>
    /// <param name="browseNodeDescriptor"> Browse node descriptor.</param>
    /// <param name="elementType"> Node element type.</param>
    /// <returns> Final node path segment.</returns>
    // ReSharper disable once CodeAnnotationAnalyzer
    [CanBeNull]
    private IEnumerable<object> MakeNodePathSegment([NotNull] OpcBrowseNodeDescriptor browseNodeDescriptor, OpcElementType elementType)
    {
        // Omit
        if (OmitNodePathSegment(browseNodeDescriptor, elementType))
            return null;

        // Generate
        switch (elementType)
        {
            case OpcElementType.None:
                // The same root node instance is returned for every path, so all paths built by
                // this object start with the same object.
                return new[] { _rootBrowseNode };
            case OpcElementType.Computer:
                return new[] { new OpcComputerBrowseNode(browseNodeDescriptor.ServerDescriptor) };
            case OpcElementType.Server:
                return new[] { new ServerBrowseNode(browseNodeDescriptor.ServerDescriptor) };

            case OpcElementType.DANode:
            {
                var browsePath = browseNodeDescriptor.DANodeDescriptor.BrowsePath;
                // A null BrowsePath reaches this branch only when the anchor is at DA node depth
                // or deeper; otherwise OmitNodePathSegment has already returned true. A non-null
                // path yields one node for each element that MakePathElements returns for its
                // browse names, so this segment can hold several nodes.
                return browsePath is null
                    ? new[] {new DANodeBrowseNode(browseNodeDescriptor.ServerDescriptor, browseNodeDescriptor.DANodeDescriptor)}
                    // ReSharper disable once ImplicitlyCapturedClosure
                    : DANodeElement.MakePathElements(browsePath.BrowseNames).Select(
                        element => new DANodeBrowseNode(browseNodeDescriptor.ServerDescriptor, (DANodeDescriptor)element, element));
            }
            case OpcElementType.DAProperty:
                return new[] { new DAPropertyBrowseNode(browseNodeDescriptor.ServerDescriptor, browseNodeDescriptor.DANodeDescriptor, browseNodeDescriptor.DAPropertyDescriptor) };
            case OpcElementType.DAAccessPath:
                return new[] { new DAAccessPathBrowseNode(browseNodeDescriptor.ServerDescriptor, browseNodeDescriptor.DANodeDescriptor, browseNodeDescriptor.DAAccessPath) };

            case OpcElementType.AECategory:
                return new[] { new AECategoryBrowseNode(browseNodeDescriptor.ServerDescriptor, browseNodeDescriptor.AECategoryId) };
            case OpcElementType.AECategoryCondition:
                return new[] { new AEConditionBrowseNode(browseNodeDescriptor.ServerDescriptor, browseNodeDescriptor.AECategoryId, browseNodeDescriptor.AEConditionName) };
            case OpcElementType.AECategorySubcondition:
                return new[] { new AESubconditionBrowseNode(browseNodeDescriptor.ServerDescriptor, browseNodeDescriptor.AECategoryId, browseNodeDescriptor.AEConditionName, browseNodeDescriptor.AESubconditionName) };
            case OpcElementType.AESourceCondition:
                return new[] { new AEConditionBrowseNode(browseNodeDescriptor.ServerDescriptor, browseNodeDescriptor.AENodeDescriptor, browseNodeDescriptor.AEConditionName) };
            case OpcElementType.AESourceSubcondition:
                return new[] { new AESubconditionBrowseNode(browseNodeDescriptor.ServerDescriptor, browseNodeDescriptor.AENodeDescriptor, browseNodeDescriptor.AEConditionName, browseNodeDescriptor.AESubconditionName) };
            case OpcElementType.AEAttribute:
                return new[] { new AEAttributeBrowseNode(browseNodeDescriptor.ServerDescriptor, browseNodeDescriptor.AECategoryId, browseNodeDescriptor.AEAttributeId) };
            case OpcElementType.AENode:
            {
                var browsePath = browseNodeDescriptor.AENodeDescriptor.BrowsePath;
                // Same rule as for DA nodes above: a null BrowsePath gets here only when the
                // anchor is at AE node depth or deeper.
                return browsePath is null
                    ? new[] {new AENodeBrowseNode(browseNodeDescriptor.ServerDescriptor, browseNodeDescriptor.AENodeDescriptor)}
                    // ReSharper disable once ImplicitlyCapturedClosure
                    : AENodeElement.MakePathElements(browsePath.BrowseNames).Select(
                        element => new AENodeBrowseNode(browseNodeDescriptor.ServerDescriptor, (AENodeDescriptor)element));
            }
            default:
                return null;
        }
    }

    /// <summary>
    /// Indicates whether a certain element type needs to be browsed.
    /// </summary>
    /// <param name="rootDepth">The root depth.</param>
    /// <param name="elementType">The element type.</param>
    private bool NeedBrowseElementType(int rootDepth, OpcElementType elementType)
    {
        // The type must be strictly deeper than the root, because the root level is built from the
        // descriptor in MakeNodePath rather than browsed. With root depth 2, servers are browsed
        // but computers are not.
        return GetDepth(elementType) > rootDepth &&
               IsBrowseable(elementType);
    }

    /// <summary>
    /// Indicates whether a certain element type needs to be presented.
    /// </summary>
    /// <param name="rootDepth">The root depth.</param>
    /// <param name="elementType">The element type.</param>
    private bool NeedPresentElementType(int rootDepth, OpcElementType elementType)
    {
        // Unlike browsing, this includes the root level itself, because root nodes still need a
        // presentation.
        return GetDepth(elementType) >= rootDepth && 
               IsBrowseable(elementType);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // Code Contracts object invariant. The field is readonly and set at its declaration, so
        // this holds for every instance.
        Contract.Invariant(_rootBrowseNode != null);
    }

    /// <summary>
    /// Determines whether a node path segment that corresponds to a certain element type can be omitted.
    /// </summary>
    /// <param name="browseNodeDescriptor">The browse node descriptor.</param>
    /// <param name="elementType">The element type.</param>
    /// <returns>True if can be omitted, false otherwise.</returns>
    /// <remarks>
    /// This is needed in cases when the element type is lower in the hierarchy than the AnchorElementType.
    /// </remarks>
    private bool OmitNodePathSegment([NotNull] OpcBrowseNodeDescriptor browseNodeDescriptor, OpcElementType elementType)
    {
        // Levels at or above the anchor depth are never omitted; they always yield a segment, even
        // when the descriptor leaves them empty. With a DAProperty anchor (depth int.MaxValue),
        // nothing is ever omitted.
        if (!(GetDepth(elementType) > GetDepth(Mode.AnchorElementType)))
            return false;

        switch (elementType)
        {
            case OpcElementType.Computer:
                return false;

            // A server counts as unset when its descriptor is null, uses the "void" scheme, or has
            // an empty server class.
            case OpcElementType.Server:
                var serverDescriptor = browseNodeDescriptor.ServerDescriptor;
                return serverDescriptor.IsNull || UriUtilities.SchemesEqual(serverDescriptor.Scheme, "void") || serverDescriptor.ServerClass.IsEmpty();

            case OpcElementType.DANode:
                return browseNodeDescriptor.DANodeDescriptor.BrowsePath == null;

            case OpcElementType.DAProperty:
                // The Null property id means no property is set.
                return browseNodeDescriptor.DAPropertyDescriptor.PropertyId == DAPropertyIds.Null;

            case OpcElementType.DAAccessPath:
                // An empty access path means none is set.
                return browseNodeDescriptor.DAAccessPath == "";

            case OpcElementType.AECategory:
                // A category id of zero means no category; the attribute id below follows the same
                // rule.
                return browseNodeDescriptor.AECategoryId == 0;

            case OpcElementType.AECategoryCondition:
            case OpcElementType.AESourceCondition:
                // An empty condition name means no condition, and the same holds for subcondition
                // names below.
                return browseNodeDescriptor.AEConditionName == "";

            case OpcElementType.AECategorySubcondition:
            case OpcElementType.AESourceSubcondition:
                return browseNodeDescriptor.AESubconditionName == "";
            
            case OpcElementType.AEAttribute:
                return browseNodeDescriptor.AEAttributeId == 0;

            case OpcElementType.AENode:
                return browseNodeDescriptor.AENodeDescriptor.BrowsePath == null;

            default:
                return false;
        }
    }

    #endregion

    #region Private fields

    // Context

    [NotNull]
    private EasyAEClientSelector _aeClientSelector;
    [NotNull]
    private EasyDAClientSelector _daClientSelector;

    /// <summary>
    /// Set to 1 by the first Dispose call. Interlocked.Exchange makes the check and the set a
    /// single atomic step, including against the finalizer thread.
    /// </summary>
    private int _disposed;
    [NotNull] private readonly Lazy<IEasyAEClient> _lazyAEClient;
    [NotNull] private readonly Lazy<IEasyDAClient> _lazyDAClient;

    [NotNull]
    private readonly INetworkManagementClient _networkManagementClient = NetworkManagementClient.SharedInstance;

    [NotNull]
    private readonly RootBrowseNode _rootBrowseNode = new RootBrowseNode();

    [NotNull]
    private readonly SimulatedEasyAEClient _simulatedAEClient = SimulatedEasyAEClient.Sample;

    [NotNull]
    private readonly SimulatedEasyDAClient _simulatedDAClient = SimulatedEasyDAClient.Sample;

    [NotNull]
    private readonly SimulatedNetworkManagementClient _simulatedNetworkManagementClient =
        SimulatedNetworkManagementClient.Sample;

    #endregion
}
}
