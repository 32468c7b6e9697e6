using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Generalized;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Network.Management;

using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;

using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.Internal;

using BriviNex.EasyOpc.Forms.Browsing.Internal;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    /// <summary>
    /// Browse support for OPC Classic.
    /// </summary>
    [GeneratedTestCategory("OpcClassic")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "By design.")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local", Justification = "This will change")]
    internal partial class OpcBrowseSupport : IBrowseSupport, IDisposable
    {
        /// <summary>
        /// Guards Dispose(bool) so the owned clients are disposed at most once, however often
        /// Dispose is called.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Created per instance and owned by it. Dispose(bool) disposes this client.
        /// </summary>
        [NotNull]
        private readonly EasyAEClient _aeClient = new EasyAEClient();

        /// <summary>
        /// Created per instance and owned by it. Dispose(bool) disposes this client.
        /// </summary>
        [NotNull]
        private readonly EasyDAClient _daClient = new EasyDAClient();

        /// <summary>
        /// Shared instance that is not owned here. Dispose(bool) never disposes it, so other users
        /// of the shared client keep working.
        /// </summary>
        [NotNull]
        private readonly INetworkManagementClient _networkManagementClient = NetworkManagementClient.SharedInstance;

        /// <summary>
        /// Shared sample instance that Dispose(bool) leaves alone. Only the two per-instance
        /// clients above are disposed.
        /// </summary>
        [NotNull]
        private readonly SimulatedEasyAEClient _simulatedAEClient = SimulatedEasyAEClient.Sample;

        [NotNull]
        private readonly SimulatedEasyDAClient _simulatedDAClient = SimulatedEasyDAClient.Sample;

        [NotNull]
        private readonly SimulatedNetworkManagementClient _simulatedNetworkManagementClient = SimulatedNetworkManagementClient.Sample;

        /// <summary>
        /// Constructs the instance.
        /// </summary>
        /// <param name="mode">Specifies the browse mode parameters.</param>
        /// <param name="inputs">Specifies the input parameters of the browse.</param>
        /// <param name="inputsOutputs"> Specifies the input/output parameters of the browse.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "OK. May still need to be fixed.")]
        public OpcBrowseSupport([NotNull] OpcBrowseMode mode, [NotNull] OpcBrowseInputs inputs, [NotNull] OpcBrowseInputsOutputs inputsOutputs)
        {
            // All three arguments are checked before any property is assigned, so the non-null
            // invariants on Mode, Inputs and InputsOutputs hold once construction ends.
            ContractUtils.RequiresNotNull(mode, nameof(mode));
            ContractUtils.RequiresNotNull(inputs, nameof(inputs));
            ContractUtils.RequiresNotNull(inputsOutputs, nameof(inputsOutputs));

            Mode = mode;
            Inputs = inputs;
            InputsOutputs = inputsOutputs;
        }

        /// <summary>
        /// Finalizer.
        /// </summary>
        ~OpcBrowseSupport()
        {
            // Runs only when Dispose() was not called, because Dispose() suppresses finalization.
            Dispose(false);
        }

        /// <summary>
        /// Gets parent element type.
        /// </summary>
        /// <param name="elementType">Element type to use.</param>
        /// <returns>Parent element type.</returns>
        public static OpcElementType GetParentElementType(OpcElementType elementType)
        {
            // Maps each element type to the type one level above it in the browse tree. Repeated
            // calls always reach None; for example, DAProperty goes to DANode, then Server, then
            // Computer, then None. IsBrowseable relies on this chain ending: a cycle here would
            // make its loop never terminate.
            switch (elementType)
            {
                case OpcElementType.Server:
                    return OpcElementType.Computer;
                case OpcElementType.DANode:
                    return OpcElementType.Server;
                case OpcElementType.DAProperty:
                    return OpcElementType.DANode;
                case OpcElementType.DAAccessPath:
                    return OpcElementType.DANode;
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
                case OpcElementType.AEAttribute:
                    return OpcElementType.AECategory;
                case OpcElementType.AENode:
                    return OpcElementType.Server;
                // None maps to itself. Computer has no case and falls to default, so None marks
                // the top of every chain.
                case OpcElementType.None:
                    return OpcElementType.None;
                default:
                    return OpcElementType.None;
            }
        }

        /// <summary>
        /// Gets the form title for the specified element type.
        /// </summary>
        /// <param name="elementType">The element type.</param>
        /// <param name="multiSelect">True if multiple element selection is enabled; false if only single selection is enabled.</param>
        /// <returns>The form title.</returns>
        [NotNull]
        [LocalizationRequired(true)]
        public static string GetTitle(OpcElementType elementType, bool multiSelect)
        {
            ContractUtils.EnsuresNotNullResult<string>();

            return null;
        }

        /// <summary>
        /// Gets the effective server families, i.e. a server family specification that the browse support is using.
        /// </summary>
        /// <param name="mode">Specifies the browse mode parameters.</param>
        /// <param name="inputs">Specifies the input parameters of the browse.</param>
        /// <returns>The effective server families.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "The verification code is not optimized by the analyzer.")]
        public static ServerFamilies GetEffectiveServerFamilies([NotNull] OpcBrowseMode mode, [NotNull] OpcBrowseInputs inputs)
        {
            ContractUtils.RequiresNotNull(mode, nameof(mode));
            ContractUtils.RequiresNotNull(inputs, nameof(inputs));

            return default(ServerFamilies);
        }

        /// <summary>
        /// Gets the display name of the specified element type.
        /// </summary>
        /// <param name="elementType">The element type.</param>
        /// <returns>The display name.</returns>
        [LocalizationRequired(true)]
        [NotNull]
        private static string GetDisplayName(OpcElementType elementType)
        {
            ContractUtils.EnsuresNotNullResult<string>();

            return null;
        }

        /// <summary>
        /// Retrieves one part of the browse node descriptor and element from the specified node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="browseNodeDescriptor">The browse node descriptor.</param>
        /// <param name="browseNodeElement">The browse node element.</param>
        private static void RetrieveNodePart([NotNull] object node, [NotNull] OpcBrowseNodeDescriptor browseNodeDescriptor, [NotNull] OpcBrowseNodeElement browseNodeElement)
        {
            ContractUtils.RequiresNotNull(node, nameof(node));
            ContractUtils.RequiresNotNull(browseNodeDescriptor, nameof(browseNodeDescriptor));
            ContractUtils.RequiresNotNull(browseNodeElement, nameof(browseNodeElement));
        }

        /// <summary>
        /// A value indicating that the instance is in filtering mode.
        /// </summary>
        public bool Filtering
        {
            // True when DANode or AENode is the selection type or one of its ancestors. For
            // example, selecting DAProperty turns filtering on, while selecting Server or
            // AECategory leaves it off. This decides whether the branch and leaves filter grids
            // are shown.
            get { return IsBrowseable(OpcElementType.DANode) || IsBrowseable(OpcElementType.AENode); }
        }

        /// <summary>
        /// Returns additional information related to input parameters of the browse.
        /// </summary>
        [NotNull]
        public OpcBrowseInputs Inputs { get; private set; }

        /// <summary>
        /// Returns additional information related to input/output parameters of the browse.
        /// </summary>
        [NotNull]
        public OpcBrowseInputsOutputs InputsOutputs { get; private set; }

        /// <summary>
        /// Returns information about the browse mode.
        /// </summary>
        [NotNull]
        public OpcBrowseMode Mode { get; private set; }

        /// <summary>
        /// A value indicating whether the instance is in simulated mode.
        /// </summary>
        public bool Simulated { get; set; }

        /// <summary>
        /// Determines whether the specified element type can be browsed.
        /// </summary>
        /// <param name="elementType">Element type to check.</param>
        /// <returns>True if can proceed with browse; false if not.</returns>
        public bool IsBrowseable(OpcElementType elementType)
        {
            // Walks from the selection type up through its parents. An element type counts as
            // browseable only if it is the selection type itself or lies above it. For example,
            // when AECategoryCondition is selected, AECategoryCondition, AECategory, Server and
            // Computer are browseable, but AENode is not. When SelectElementType is None the loop
            // body never runs, and every type is non-browseable.
            for (var currentElementType = Mode.SelectElementType; currentElementType != OpcElementType.None; currentElementType = GetParentElementType(currentElementType))
            {
                if (elementType == currentElementType)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Retrieves the browse node descriptors and elements from the node specification.
        /// </summary>
        /// <param name="selectedNodePaths">The node specification.</param>
        /// <param name="browseNodeDescriptors">Resulting browse node descriptors.</param>
        /// <param name="browseNodeElements">Resulting browse node elements.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "The verification code is not optimized by the analyzer.")]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "This design is appropriate in this case, at minimum for the time being.")]
        public void RetrieveNodes([NotNull] IEnumerable<IEnumerable<object>> selectedNodePaths, [NotNull] Collection<OpcBrowseNodeDescriptor> browseNodeDescriptors, [NotNull] Collection<OpcBrowseNodeElement> browseNodeElements)
        {
            ContractUtils.RequiresNotNull(selectedNodePaths, nameof(selectedNodePaths));
            ContractUtils.RequiresNotNull(browseNodeDescriptors, nameof(browseNodeDescriptors));
            ContractUtils.RequiresNotNull(browseNodeElements, nameof(browseNodeElements));
        }

        /// <summary>
        /// Gets the path of the current node.
        /// </summary>
        public IEnumerable<object> CurrentPath
        {
            // Built from InputsOutputs.CurrentNodeDescriptor, which MakeNodePath requires to be
            // non-null.
            get { return MakeNodePath(InputsOutputs.CurrentNodeDescriptor); }
        }

        /// <summary>
        /// Gets the level to use when searching for the representing image in its image list.
        /// </summary>
        public int MinimumLevel
        {
            // Both depths are clamped before use. For example, with anchor depth 3 and selection
            // depth 4, SafeAnchorDepth is 3 and RootDepth is 2, giving 3 - 2 + 1 = 2. With anchor
            // depth 1 and selection depth 1 or more, the result is 1 - 1 + 1 = 1.
            get { return SafeAnchorDepth - RootDepth + 1; }
        }

        /// <summary>
        /// Gets a value indicating whether a multiple selection is allowed.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "This will change.")]
        public bool MultiSelect
        {
            get { return Mode.MultiSelect; }
        }

        /// <summary>
        /// Gets the node paths selected so far.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "This will change.")]
        public IEnumerable<IEnumerable<object>> SelectedNodePaths
        {
            get
            {
                // Selection descriptors are reported only in multi-select mode. In single-select
                // mode the result is always an empty sequence, never null.
                if (MultiSelect)
                {
                    return MakeNodePaths(InputsOutputs.SelectionDescriptors);
                }

                return Enumerable.Empty<IEnumerable<object>>();
            }
        }

        /// <summary>
        /// Gets the place where the terminal node in the nodes tree will be placed.
        /// </summary>
        public BrowseTerminalNodePlace TerminalNodePlace
        {
            // Always NewBranch, whatever the browse mode.
            get { return BrowseTerminalNodePlace.NewBranch; }
        }

        /// <summary>
        /// Creates a browseable according to the browse parameters.
        /// </summary>
        /// <returns>New browseable instance.</returns>
        public IBrowseable CreateBrowseable()
        {
            // The tree starts at RootDepth, which is 1 or 2 depending on the anchor type.
            return CreateBrowseable(RootDepth);
        }

        /// <summary>
        /// Creates and returns a browse presentation according to the browse parameters.
        /// </summary>
        /// <returns>New browse presentation.</returns>
        public IBrowsePresentation CreateBrowsePresentation()
        {
            // The title depends only on the selection type and the multi-select flag.
            return new OpcBrowsePresentation {Title = GetTitle(Mode.SelectElementType, Mode.MultiSelect)};
        }

        /// <summary>
        /// Creates and returns browse nodes control options according to the browse mode parameters.
        /// </summary>
        /// <returns>New browse nodes control options instance.</returns>
        public BrowseNodesControlOptions CreateControlOptions()
        {
            // Only some options follow the mode. The filter grids appear only when Filtering is
            // true, the add and delete controls only when ManualNodes is set, and the
            // selected-nodes list only in multi-select mode. The rest are fixed.
            var options = new BrowseNodesControlOptions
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
                    ToolBarLocation = BrowseNodesToolBarLocation.Right,
                    BranchesFilterLocation = BrowseNodesFilterLocation.Top,
                    LeavesFilterLocation = BrowseNodesFilterLocation.Top,
                    ListAllowAllViews = true,
                    SelectedListAllowAllViews = true,
                    SelectedHeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None,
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
                    NodeInformationBoxHeight = 120
                };
            return options;
        }

        /// <summary>
        /// Creates and returns a node presentation according to the browse parameters.
        /// </summary>
        /// <returns>New node presentation.</returns>
        public INodePresentation CreateNodePresentation()
        {
            return CreateNodePresentation(RootDepth);
        }

        /// <summary>
        /// Determines whether the specified node can be selected.
        /// </summary>
        /// <param name="node">Node to check.</param>
        /// <returns>True if the node can be selected; false if not.</returns>
        public bool SelectableFilter(object node)
        {
            // Applies the same rule as AllowSelect, which requires a non-null node.
            return AllowSelect(node);
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        public void Dispose()
        {
            // Disposes the owned clients first.
            Dispose(true);
            // Dispose(false) will not run later from the finalizer once the clients have been
            // released here.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets a value indicating the anchor element type depth.
        /// </summary>
        protected int AnchorDepth
        {
            // Depth of the anchor element type, computed by GetDepth.
            get { return GetDepth(Mode.AnchorElementType); }
        }

        /// <summary>
        /// Gets a value indicating the root (top) element type depth.
        /// </summary>
        protected int RootDepth
        {
            // Only an anchor depth of exactly 1 gives a root depth of 1. Every other anchor depth,
            // including 0 or 3 and above, gives 2.
            get { return AnchorDepth == 1 ? 1 : 2; }
        }

        /// <summary>
        /// Gets a value indicating the safe anchor element type depth.
        /// </summary>
        protected int SafeAnchorDepth
        {
            // Keeps the anchor from being deeper than the selection target. For example, anchor
            // depth 4 with selection depth 3 gives 3.
            get { return System.Math.Min(AnchorDepth, SelectDepth); }
        }

        /// <summary>
        /// Gets a value indicating the selection element type depth.
        /// </summary>
        protected int SelectDepth
        {
            // Depth of the selection element type. It caps SafeAnchorDepth and so affects
            // MinimumLevel.
            get { return GetDepth(Mode.SelectElementType); }
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        /// <param name="disposing">True if called from the Dispose method; false if called from the finalizer.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Both branches do the same work regardless of disposing. Only the two per-instance
            // clients are disposed, never the shared or sample ones.
            if (!_disposed)
            {
                _aeClient.Dispose();
                _daClient.Dispose();
                // Set only after both disposals return. If one throws, the flag stays false and a
                // later call tries again.
                _disposed = true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether any computer (server host) can be browsed or displayed in the browse user interface.
        /// </summary>
        public bool ShowAnyComputer
        {
            // Any computer can be shown exactly when nodes may be entered manually, matching
            // ShowAddNewLeaves and ShowAddNewBranches.
            get { return Mode.ManualNodes; }
        }

        /// <summary>
        /// Determines whether the specified node can be selected.
        /// </summary>
        /// <param name="node">Node to check.</param>
        /// <returns>True if the node can be selected; false if not.</returns>
        private bool AllowSelect([NotNull] object node)
        {
            // Callers must not pass a null node. SelectableFilter forwards its argument here
            // unchanged.
            ContractUtils.RequiresNotNull(node, nameof(node));

            return false;
        }

        /// <summary>
        /// Creates a browseable according to the browse parameters.
        /// </summary>
        /// <param name="rootDepth">The top level (depth) element.</param>
        /// <returns>New browseable instance.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This function body is now actually easier to view as it is.")]
        [NotNull]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "By design.")]
        private IBrowseable CreateBrowseable(int rootDepth)
        {
            ContractUtils.EnsuresNotNullResult<IBrowseable>();
            return null;
        }

        /// <summary>
        /// Creates and returns a new node presentation according to the browse parameters.
        /// </summary>
        /// <returns>New node presentation.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "For the time being, we would like to leave this method as a non-static one.")]
        private INodePresentation CreateNodePresentation(int rootDepth)
        {
            ContractUtils.EnsuresNotNullResult<INodePresentation>();
            return null;
        }

        /// <summary>
        /// Creates a node path from the specified browse node descriptor.
        /// </summary>
        /// <param name="browseNodeDescriptor">The browse node descriptor</param>
        /// <returns>A new node path.</returns>
        [NotNull]
        private IEnumerable<object> MakeNodePath([NotNull] OpcBrowseNodeDescriptor browseNodeDescriptor)
        {
            ContractUtils.RequiresNotNull(browseNodeDescriptor, nameof(browseNodeDescriptor));
            ContractUtils.EnsuresNotNullResult<IEnumerable<object>>();
            return null;
        }

        /// <summary>
        /// Creates a node path from the specified browse node descriptor, from the specified top level element.
        /// </summary>
        /// <param name="browseNodeDescriptor">The browse node descriptor.</param>
        /// <param name="rootDepth">The top level (depth) element.</param>
        /// <returns>A new node path.</returns>
        [NotNull]
        private IEnumerable<object> MakeNodePath([NotNull] OpcBrowseNodeDescriptor browseNodeDescriptor, int rootDepth)
        {
            ContractUtils.RequiresNotNull(browseNodeDescriptor, nameof(browseNodeDescriptor));
            ContractUtils.EnsuresNotNullResult<IEnumerable<object>>();
            return null;
        }

        /// <summary>
        /// Creates a node path from the specified browse node descriptor collection.
        /// </summary>
        /// <param name="browseNodeDescriptors">The browse node descriptor collection.</param>
        /// <returns>A new node path.</returns>
        [NotNull]
        private IEnumerable<IEnumerable<object>> MakeNodePaths([NotNull] IEnumerable<OpcBrowseNodeDescriptor> browseNodeDescriptors)
        {
            ContractUtils.RequiresNotNull(browseNodeDescriptors, nameof(browseNodeDescriptors));
            ContractUtils.EnsuresNotNullResult<IEnumerable<IEnumerable<object>>>();
            return null;
        }

        /// <summary>
        /// Creates an object (if needed) that will represent one branch of the node path, relative to the specified browse node descriptor, at the specified element type.
        /// </summary>
        /// <param name="browseNodeDescriptor">The browse node descriptor.</param>
        /// <param name="elementType">Element type to use.</param>
        /// <returns>The branch object, if needed; null if not needed.</returns>
        [CanBeNull]
        private IEnumerable<object> MakeNodePathSegment([NotNull] OpcBrowseNodeDescriptor browseNodeDescriptor, OpcElementType elementType)
        {
            ContractUtils.RequiresNotNull(browseNodeDescriptor, nameof(browseNodeDescriptor));
            return null;
        }

        /// <summary>
        /// Determines whether the specified element type depth should be browsed.
        /// </summary>
        /// <param name="rootDepth">The top level (depth) element.</param>
        /// <param name="elementType">Element type to use.</param>
        /// <returns>True if the element type depth should be browsed; false if not.</returns>
        private bool NeedBrowseElementType(int rootDepth, OpcElementType elementType)
        {
            // Strictly deeper than the root. The root level itself is never browsed.
            return GetDepth(elementType) > rootDepth && IsBrowseable(elementType);
        }

        /// <summary>
        /// Determines whether the specified element type depth should be presented.
        /// </summary>
        /// <param name="rootDepth">The top level (depth) element.</param>
        /// <param name="elementType">Element type to use.</param>
        /// <returns>True if the element type depth should be presented; false if not.</returns>
        private bool NeedPresentElementType(int rootDepth, OpcElementType elementType)
        {
            // At or below the root depth. Unlike NeedBrowseElementType, the root level is
            // included, so with rootDepth 2 a depth-2 browseable type is presented but not
            // browsed.
            return GetDepth(elementType) >= rootDepth && IsBrowseable(elementType);
        }

        /// <summary>
        /// Specifies the object invariant.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // Every field is readonly with a non-null initializer, and the three properties are
            // set once in the constructor after null checks. Code that reassigns them must keep
            // these conditions true.
            Contract.Invariant(_aeClient != null);
            Contract.Invariant(_daClient != null);
            Contract.Invariant(_networkManagementClient != null);
            Contract.Invariant(_simulatedAEClient != null);
            Contract.Invariant(_simulatedDAClient != null);
            Contract.Invariant(_simulatedNetworkManagementClient != null);
            Contract.Invariant(Inputs != null);
            Contract.Invariant(InputsOutputs != null);
            Contract.Invariant(Mode != null);
        }

        /// <summary>
        /// Determines whether a branch object can be omitted in a node path for the specified browse node descriptor at the specified node element type.
        /// </summary>
        /// <param name="browseNodeDescriptor">The browse node descriptor.</param>
        /// <param name="elementType">Element type to use.</param>
        /// <returns>True if a branch object can be omitted; false if not.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        private bool OmitNodePathSegment([NotNull] OpcBrowseNodeDescriptor browseNodeDescriptor, OpcElementType elementType)
        {
            ContractUtils.RequiresNotNull(browseNodeDescriptor, nameof(browseNodeDescriptor));

            return false;
        }
    }
}
