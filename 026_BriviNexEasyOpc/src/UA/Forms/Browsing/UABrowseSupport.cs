namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
    using System;
    using System.Collections.Generic;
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
    using BriviNex.EasyOpc.UA.AddressSpace;
    using BriviNex.EasyOpc.UA.Browsing;
    using BriviNex.EasyOpc.UA.Forms.Browsing.Internal;
    using BriviNex.EasyOpc.UA.Internal;

    /// <summary>
    /// Provides implementation of a browse tree option support for OPC UA.
    /// </summary>
    [GeneratedTestCategory("OpcUA")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Not critical to have lower coupling.")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal partial class UABrowseSupport : IBrowseSupport, IDisposable
    {
        private bool _disposed;

        // Fields connected to the Client-side UA API alternatives
        [NotNull]
        private readonly EasyUAClient _easyUAClient = new EasyUAClient();
        [NotNull]
        private readonly INetworkManagementClient _networkManagementClient = NetworkManagementClient.SharedInstance;
        [NotNull]
        private readonly SimulatedEasyUAClient _simulatedEasyUAClient = SimulatedEasyUAClient.Sample;
        [NotNull]
        private readonly SimulatedNetworkManagementClient _simulatedNetworkManagementClient = SimulatedNetworkManagementClient.Sample;

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UABrowseSupport([NotNull] UABrowseMode mode, [NotNull] UABrowseInputs inputs,
            [NotNull] UABrowseInputsOutputs inputsOutputs)
        {
            // Only validates the arguments. Mode, Inputs and InputsOutputs are not assigned here,
            // and the object invariant requires all three to be non-null.
            ContractUtils.RequiresNotNull(mode, nameof(mode));
            ContractUtils.RequiresNotNull(inputs, nameof(inputs));
            ContractUtils.RequiresNotNull(inputsOutputs, nameof(inputsOutputs));
        }

        /// <summary>
        /// The finalizer still runs Dispose(false) if Dispose() was never called. Dispose()
        /// suppresses finalization so this cleanup does not happen twice.
        /// </summary>
        ~UABrowseSupport()
        {
            Dispose(false);
        }

        #region Default Predicates

        public static bool DefaultBranchPredicate([NotNull] IUANodeElement nodeElement)
        {
            ContractUtils.RequiresNotNull(nodeElement, nameof(nodeElement));

            return false;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static bool DefaultLeafPredicate([NotNull] IUANodeElement nodeElement)
        {
            ContractUtils.RequiresNotNull(nodeElement, nameof(nodeElement));

            return false;
        }

        #endregion

        #region GetDisplayName, GetTitle Static Methods

        [NotNull]
        [LocalizationRequired(true)]
        public static string GetTitle(UAElementType elementType, bool multiSelect)
        {
            ContractUtils.EnsuresNotNullResult<string>();

            return null;
        }

        [NotNull]
        [LocalizationRequired(true)]
        private static string GetDisplayName(UAElementType elementType)
        {
            ContractUtils.EnsuresNotNullResult<string>();

            return null;
        }

        #endregion

        #region IBrowseSupport Implementation

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public bool Filtering => false;

        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public UABrowseInputs Inputs { get; private set; }

        [NotNull]
        public UABrowseInputsOutputs InputsOutputs { get; private set; }

        [NotNull]
        public UABrowseMode Mode { get; private set; }

        public bool Simulated { get; set; }

        public bool IsBrowseable(UAElementType elementType)
        {
            // Walks from the selectable element type up through its parents until the parent type
            // is zero, so an element type is browseable only when it is the selected type or one
            // of its ancestors. This loop ends only if the parent chain reaches zero.
            for (var e = Mode.SelectElementType;
                e != 0;
                e = GetParentElementType(e))
            {
                if (elementType == e)
                    return true;
            }

            return false;
        }

        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void RetrieveNodes([NotNull] IEnumerable<IEnumerable<object>> selectedNodePaths,
            [NotNull] ICollection<UABrowseNodeDescriptor> browseNodeDescriptors,
            [NotNull] ICollection<UABrowseNodeElement> browseNodeElements)
        {
            ContractUtils.RequiresNotNull(selectedNodePaths, nameof(selectedNodePaths));
            ContractUtils.RequiresNotNull(browseNodeDescriptors, nameof(browseNodeDescriptors));
            ContractUtils.RequiresNotNull(browseNodeElements, nameof(browseNodeElements));
        }

        public IEnumerable<object> CurrentPath => MakeNodePath(InputsOutputs.CurrentNodeDescriptor);

        /// <summary>
        /// The first level the user may act on, counted from the tree root. For example, with an
        /// anchor depth of 3, a select depth of 4 and a root depth of 2, this gives 3 - 2 + 1 = 2.
        /// </summary>
        public int MinimumLevel => SafeAnchorDepth - RootDepth + 1;

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public bool MultiSelect => Mode.MultiSelect;

        /// <summary>
        /// Single-select mode reports no preselected paths, even when SelectionDescriptors holds
        /// entries.
        /// </summary>
        public IEnumerable<IEnumerable<object>> SelectedNodePaths => MultiSelect
            ? MakeNodePaths(InputsOutputs.SelectionDescriptors)
            : Enumerable.Empty<IEnumerable<object>>();

        /// <summary>
        /// The terminal node place is fixed, whatever the mode.
        /// </summary>
        public BrowseTerminalNodePlace TerminalNodePlace => BrowseTerminalNodePlace.DoNotIncludeRoot;

        public IBrowseable CreateBrowseable()
        {
            return CreateBrowseable(RootDepth);
        }

        public IBrowsePresentation CreateBrowsePresentation()
        {
            return new UABrowsePresentation(GetTitle(Mode.SelectElementType, Mode.MultiSelect));
        }

        /// <summary>
        /// Tree and list widths are negative and paired. The two -50 values are the same magnitude,
        /// which keeps the tree and the list symmetric. Add, delete and filter controls appear only
        /// as Mode and Filtering allow.
        /// </summary>
        public BrowseNodesControlOptions CreateControlOptions()
        {
            var result = new BrowseNodesControlOptions
            {
                ShowListWithLeaves = true,
                ShowListWithBranches = true,
                ShowTreeWithBranches = Mode.ShowListBranches,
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
                ToolBarLocation = BrowseNodesToolBarLocation.OnRight,
                BranchesFilterLocation = BrowseNodesFilterLocation.OnLeft,
                LeavesFilterLocation = BrowseNodesFilterLocation.OnLeft,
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
                NodeInformationBoxHeight = 107,
            };

            return result;
        }

        public INodePresentation CreateNodePresentation()
        {
            return CreateNodePresentation(RootDepth);
        }

        public void Dispose()
        {
            Dispose(true);
            // Called after Dispose(true) so the finalizer is skipped only once cleanup has
            // actually run.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region IFilteringSorting Members

        /// <summary>
        /// Selection filtering is delegated entirely to AllowSelect.
        /// </summary>
        public bool SelectableFilter(object node)
        {
            return AllowSelect(node);
        }

        #endregion

        #region Protected Properties

        protected int AnchorDepth => GetDepth(Mode.AnchorElementType);

        /// <summary>
        /// The root sits at depth 1 only when the anchor itself is at depth 1. For any other anchor
        /// the root is at depth 2, so the depth-1 level is never shown as the root.
        /// </summary>
        protected int RootDepth => AnchorDepth == 1 ? 1 : 2;

        /// <summary>
        /// Clamps the anchor so that it is never deeper than the selectable level. Without this, an
        /// anchor below the select type would push MinimumLevel past the level where selection
        /// happens.
        /// </summary>
        protected int SafeAnchorDepth => Math.Min(AnchorDepth, SelectDepth);

        protected int SelectDepth => GetDepth(Mode.SelectElementType);

        public bool ShowAnyHost => Mode.ManualNodes;

        #endregion

        #region Protected Methods

        /// <summary>
        /// The _disposed guard makes repeated calls harmless, so the client is disposed at most
        /// once. The client is disposed on the finalizer path as well, since the disposing flag is
        /// not checked.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                _easyUAClient.Dispose();
                _disposed = true;
            }
        }

        #endregion

        #region Private Methods

        private bool AllowSelect([NotNull] object node)
        {
            ContractUtils.RequiresNotNull(node, nameof(node));

            return false;
        }

        /// <summary>
        /// Creates a Browseable.
        /// </summary>
        [NotNull]
        private IBrowseable CreateBrowseable(int rootDepth)
        {
            ContractUtils.EnsuresNotNullResult<IBrowseable>();

            return null;
        }

        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private INodePresentation CreateNodePresentation(int rootDepth)
        {
            ContractUtils.EnsuresNotNullResult<INodePresentation>();

            return null;
        }

        [NotNull]
        private IEnumerable<object> MakeNodePath([NotNull] UABrowseNodeDescriptor browseNodeDescriptor)
        {
            ContractUtils.RequiresNotNull(browseNodeDescriptor, nameof(browseNodeDescriptor));
            ContractUtils.EnsuresNotNullResult<IEnumerable<object>>();

            return null;
        }

        [NotNull]
        private IEnumerable<object> MakeNodePath([NotNull] UABrowseNodeDescriptor browseNodeDescriptor, int rootDepth)
        {
            ContractUtils.RequiresNotNull(browseNodeDescriptor, nameof(browseNodeDescriptor));
            Contract.Requires(rootDepth >= 1);
            ContractUtils.EnsuresNotNullResult<IEnumerable<object>>();

            return null;
        }

        [NotNull]
        private IEnumerable<IEnumerable<object>> MakeNodePaths([NotNull] IEnumerable<UABrowseNodeDescriptor> browseNodeDescriptors)
        {
            ContractUtils.RequiresNotNull(browseNodeDescriptors, nameof(browseNodeDescriptors));
            ContractUtils.EnsuresNotNullResult<IEnumerable<IEnumerable<object>>>();

            return null;
        }

        [CanBeNull]
        private IEnumerable<object> MakeNodePathSegment([NotNull] UABrowseNodeDescriptor browseNodeDescriptor,
            UAElementType elementType)
        {
            ContractUtils.RequiresNotNull(browseNodeDescriptor, nameof(browseNodeDescriptor));

            return null;
        }

        private bool NeedBrowseElementType(int rootDepth, UAElementType elementType)
        {
            // A type is browsed only when it lies strictly below the root. The root level itself
            // is presented but not expanded as a child, unlike NeedPresentElementType, which also
            // includes the root depth.
            return GetDepth(elementType) > rootDepth && IsBrowseable(elementType);
        }

        private bool NeedPresentElementType(int rootDepth, UAElementType elementType)
        {
            // Includes the root depth itself, where NeedBrowseElementType excludes it, so
            // root-level entries can be presented without being browsed.
            return GetDepth(elementType) >= rootDepth && IsBrowseable(elementType);
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // These invariants name every field and property that members dereference without a
            // null check.
            Contract.Invariant(_easyUAClient != null);
            Contract.Invariant(_networkManagementClient != null);
            Contract.Invariant(_simulatedEasyUAClient != null);
            Contract.Invariant(_simulatedNetworkManagementClient != null);
            Contract.Invariant(Inputs != null);
            Contract.Invariant(InputsOutputs != null);
            Contract.Invariant(Mode != null);
        }

        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        private bool OmitNodePathSegment([NotNull] UABrowseNodeDescriptor browseNodeDescriptor,
            UAElementType elementType)
        {
            ContractUtils.RequiresNotNull(browseNodeDescriptor, nameof(browseNodeDescriptor));

            return false;
        }

        #endregion

        #region Private LINQ Query Methods

        private IEnumerable<object> MakeNodePathFromDescriptor(UABrowseNodeDescriptor descriptor)
        {
            return MakeNodePath(descriptor);
        }

        #endregion
    }
}
