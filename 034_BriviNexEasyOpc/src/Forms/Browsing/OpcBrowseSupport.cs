/*
 * Adapts an OPC browse request, made of a mode, inputs and inputs/outputs fixed by the
 * constructor, to the generic browse-dialog support interface. Browseability comes from the
 * element-type hierarchy in GetParentElementType: IsBrowseable climbs from the mode's select type
 * toward the root, and Filtering, the Need checks and the dialog options build on that climb.
 * AnchorDepth and SelectDepth feed SafeAnchorDepth, RootDepth and MinimumLevel. RootDepth is the
 * cut-off handed to the private factories behind CreateBrowseable and CreateNodePresentation. Each
 * instance creates its own DA and AE clients and releases them once through the Dispose and
 * finalizer pair.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Network;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Browsing;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Browsing;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public partial class OpcBrowseSupport : IBrowseSupport, IDisposable
    {
        /// <summary>
        /// These invariants hold because every client field is readonly and initialized inline, and
        /// the constructor rejects null arguments before storing them in the three properties with
        /// private setters.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_aeClient != null);
            Contract.Invariant(_daClient != null);
            Contract.Invariant(_networkManagementClient != null);
            Contract.Invariant(_simulatedAEClient != null);
            Contract.Invariant(_simulatedDAClient != null);
            Contract.Invariant(_simulatedNetworkManagementClient != null);
            Contract.Invariant(this.Inputs != null);
            Contract.Invariant(this.InputsOutputs != null);
            Contract.Invariant(this.Mode != null);
        }


        #region Public static methods

        #region GetParentElementType

        /// <summary>
        /// Gets type of the parent element type for given element type.
        /// </summary>
        /// <param name="elementType">
        /// Type of the element.
        /// </param>
        /// <returns>
        /// The type of the parent.
        /// </returns>
        public static OpcElementType GetParentElementType(OpcElementType elementType)
        {
            // Maps each element type to the one directly above it, so repeated calls climb to the
            // root: DAProperty, then DANode, then Server, then Computer. Computer has no case, so
            // it falls to the default and yields None, which ends the climb in IsBrowseable. AE
            // nodes and AE categories form separate branches under Server, and attributes hang off
            // categories.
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
                // Any type without a case, including Computer and None itself, has no parent, and
                // callers treat None as the end of the chain.
                default:
                    return OpcElementType.None;
            }
        }

        #endregion

        #region GetTitle

        /// <summary>
        /// Gets the localized title for the specified element type.
        /// </summary>
        /// <param name="elementType">
        /// Type of the element.
        /// </param>
        /// <returns>
        /// The title.
        /// </returns>
        [LocalizationRequired]
        [NotNull]
        public static String GetTitle(OpcElementType elementType)
        {
            ContractUtils.EnsuresNotNullResult<String>();

            return null;
        }

        #endregion

        #region GetEffectiveServerFamilies

        /// <summary>
        /// Gets effective server families according to the inputs and parameters, for use in
        /// browse dialogs based on <strong>EasyOPC</strong>.
        /// </summary>
        /// <param name="mode">The browse mode information.</param>
        /// <param name="inputs">The browse inputs.</param>
        /// <returns>Requested effective server families.</returns>
        /// <remarks>
        /// <para>
        /// This method is primarily for use by this support class. Do not use
        /// this method unless you know exactly what you are doing.
        /// </para>
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static ServerFamilies GetEffectiveServerFamilies([NotNull] OpcBrowseMode mode, [NotNull] OpcBrowseInputs inputs)
        {
            ContractUtils.RequiresNotNull(mode, "mode");
            ContractUtils.RequiresNotNull(inputs, "inputs");

            return default(ServerFamilies);
        }

        #endregion

        #region GetDisplayName

        [LocalizationRequired]
        [NotNull]
        private static String GetDisplayName(OpcElementType elementType)
        {
            ContractUtils.EnsuresNotNullResult<String>();

            return null;
        }

        #endregion

        #endregion

        #region Public instance methods

        #region Constructor

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public OpcBrowseSupport(
           [NotNull] OpcBrowseMode mode,
           [NotNull] OpcBrowseInputs inputs,
           [NotNull] OpcBrowseInputsOutputs inputsOutputs)
        {
            // The arguments are checked before assignment so the not-null invariants on Mode,
            // Inputs and InputsOutputs hold from construction on, and the private setters are used
            // only here.
            ContractUtils.RequiresNotNull(mode, "mode");
            ContractUtils.RequiresNotNull(inputs, "inputs");
            ContractUtils.RequiresNotNull(inputsOutputs, "inputsOutputs");

            this.Mode = mode;
            this.Inputs = inputs;
            this.InputsOutputs = inputsOutputs;
        }

        #endregion

        #region Protected properties

        /// <summary>
        /// The depth GetDepth reports for the mode's anchor type, recomputed on every read so it
        /// follows the current Mode values.
        /// </summary>
        protected int AnchorDepth
        {
            get
            {
                int anchorDepth = GetDepth(this.Mode.AnchorElementType);
                return anchorDepth;
            }
        }

        protected int RootDepth
        {
            get
            {
                // An anchor at depth 1 keeps the root at 1, and any other anchor depth, lower or
                // higher, puts the root at 2.
                int rootDepth = (this.AnchorDepth == 1) ? 1 : 2;
                return rootDepth;
            }
        }

        /// <summary>
        /// Clamps the anchor so it is never deeper than the select type: with AnchorDepth 3 and
        /// SelectDepth 2 this yields 2.
        /// </summary>
        protected int SafeAnchorDepth
        {
            get
            {
                return Math.Min(this.AnchorDepth, this.SelectDepth);
            }
        }

        protected int SelectDepth
        {
            get
            {
                int selectDepth = GetDepth(this.Mode.SelectElementType);
                return selectDepth;
            }
        }

        #endregion

        #region Public properties

        [NotNull]
        public OpcBrowseInputs Inputs { get; private set; }

        [NotNull]
        public OpcBrowseInputsOutputs InputsOutputs { get; private set; }

        [NotNull]
        public OpcBrowseMode Mode { get; private set; }

        #endregion

        /// <summary>
        /// True when the select type or one of its ancestors is DANode or AENode. With select type
        /// DAProperty the chain reaches DANode and both filter panes are enabled in
        /// CreateControlOptions. With select type Server the chain is only Server and Computer, so
        /// they are not.
        /// </summary>
        public bool Filtering
        {
            get
            {
                return IsBrowseable(OpcElementType.DANode) || IsBrowseable(OpcElementType.AENode);
            }
        }

        /// <summary>
        /// Walks from Mode.SelectElementType through successive parents until None, so a type
        /// counts as browseable when it is the select type or one of its ancestors. For example,
        /// selecting DAProperty visits DAProperty, DANode, Server and Computer, so
        /// IsBrowseable(DANode) is true and IsBrowseable(AENode) is false. A select type of None
        /// runs the loop zero times, and every type then gives false.
        /// </summary>
        public bool IsBrowseable(OpcElementType elementType)
        {
            for (OpcElementType modeElementType = this.Mode.SelectElementType;
                modeElementType != OpcElementType.None;
                modeElementType = GetParentElementType(modeElementType))
            {
                if (elementType == modeElementType)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Follows Mode.ManualNodes, the same flag that turns on the add and delete controls in
        /// CreateControlOptions.
        /// </summary>
        public bool ShowAnyComputer
        {
            get
            {
                return this.Mode.ManualNodes;
            }
        }

        #region RetrieveNodes

        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void RetrieveNodes(
           [NotNull] IEnumerable<IEnumerable<object>> selectedNodePaths,
           [NotNull] Collection<OpcBrowseNodeDescriptor> browseNodeDescriptors,
           [NotNull] Collection<OpcBrowseNodeElement> browseNodeElements)
        {
            ContractUtils.RequiresNotNull(selectedNodePaths, "selectedNodePaths");
            ContractUtils.RequiresNotNull(browseNodeDescriptors, "browseNodeDescriptors");
            ContractUtils.RequiresNotNull(browseNodeElements, "browseNodeElements");
        }

        private static void RetrieveNodePart(
            [NotNull] Object node,
           [NotNull] OpcBrowseNodeDescriptor browseNodeDescriptor,
           [NotNull] OpcBrowseNodeElement browseNodeElement)
        {
            ContractUtils.RequiresNotNull(node, "node");
            ContractUtils.RequiresNotNull(browseNodeDescriptor, "browseNodeDescriptor");
            ContractUtils.RequiresNotNull(browseNodeElement, "browseNodeElement");
        }

        #endregion

        #region CurrentPath

        /// <summary>
        /// Rebuilt on every read from InputsOutputs.CurrentNodeDescriptor through the one-argument
        /// MakeNodePath, so it reflects the descriptor at the moment of reading.
        /// </summary>
        public IEnumerable<Object> CurrentPath
        {
            get
            {
                return this.MakeNodePath(this.InputsOutputs.CurrentNodeDescriptor);
            }
        }

        #endregion

        #region MinimumLevel

        public int MinimumLevel
        {
            get
            {
                // Counts levels from the root: with SafeAnchorDepth 3 and RootDepth 2 the result
                // is 3 - 2 + 1 = 2, and whenever SafeAnchorDepth equals RootDepth it is 1.
                int minimumLevel = this.SafeAnchorDepth - RootDepth + 1;
                return minimumLevel;
            }
        }

        #endregion

        #region MultiSelect

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public bool MultiSelect
        {
            get
            {
#pragma warning disable 0618 // as long as this option exists (even though it is obsolete)
                return this.Mode.MultiSelect;
#pragma warning restore 0618
            }
        }

        #endregion

        #region SelectedNodePaths

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public IEnumerable<IEnumerable<object>> SelectedNodePaths
        {
            get
            {
#pragma warning disable 0618 // as long as this option exists (even though it is obsolete)
                // With MultiSelect off, the selection descriptors are not read at all and an empty
                // sequence comes back, so single-select mode never reports preselected paths.
                return this.MultiSelect ?
                   this.MakeNodePaths(this.InputsOutputs.SelectionDescriptors) : Enumerable.Empty<IEnumerable<object>>();
#pragma warning restore 0618
            }
        }
        #endregion

        public BrowseTerminalNodePlace TerminalNodePlace
        {
            get
            {
                return BrowseTerminalNodePlace.RightParasiteLongest;
            }
        }

        /// <summary>
        /// Both public factories pass RootDepth to their private overloads, so the browseable model
        /// and the node presentation start from the same cut-off depth.
        /// </summary>
        public IBrowseable CreateBrowseable()
        {
            return this.CreateBrowseable(this.RootDepth);
        }

        public IBrowsePresentation CreateBrowsePresentation()
        {
            // The dialog title depends only on the select element type, not on the anchor or on
            // the inputs.
            return new OpcBrowsePresentation
            {
                Title = GetTitle(this.Mode.SelectElementType)
            };
        }

        public BrowseNodesControlOptions CreateControlOptions()
        {
            // Most values here are fixed layout settings. Only these vary with the request: the
            // branch list follows Mode.ShowListBranches, the selected-nodes list follows
            // MultiSelect, both filter panes follow Filtering, and the add-leaf, add-branch and
            // delete controls follow Mode.ManualNodes.
            var options = new BrowseNodesControlOptions
            {
                ShowTreeWithBranches = true,
                ShowListWithLeaves = true,
                SelectedListBoxOnRight = false,
                ShowNodeInformationBox = true,

                ShowListWithBranches = this.Mode.ShowListBranches,

                ShowSelectedNodesList = this.MultiSelect,

                ShowBranchesFilter = this.Filtering,
                ShowLeavesFilter = this.Filtering,
                ShowImagesInNodesList = true,
                ShowImagesInNodesTree = true,
                ShowImagesInSelectedNodesList = true,

                ShowAddNewLeaves = this.Mode.ManualNodes,
                ShowAddNewBranches = this.Mode.ManualNodes,
                ShowDeleteButton = this.Mode.ManualNodes,

                ShowStatusInformation = true,

                ShowNodePathInToolTip = true,

                ToolBarLocation = BrowseNodesToolBarLocation.Top,

                BranchesFilterLocation = BrowseNodesFilterLocation.Left,
                LeavesFilterLocation = BrowseNodesFilterLocation.Left,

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

                NodeInformationBoxHeight = 120,
            };

            return options;
        }

        public INodePresentation CreateNodePresentation()
        {
            return this.CreateNodePresentation(this.RootDepth);
        }

        /// <summary>
        /// The dialog's per-node selectability test goes through AllowSelect, which requires a
        /// non-null node.
        /// </summary>
        public bool SelectableFilter(Object node)
        {
            return this.AllowSelect(node);
        }

        #endregion

        #region Protected instance methods

        /// <summary>
        /// The _disposed flag turns repeated calls into no-ops, whether they come from Dispose or
        /// the finalizer. Only the two clients this instance created are disposed here, not the
        /// shared network client or the sample simulated clients.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                _aeClient.Dispose();
                _daClient.Dispose();

                _disposed = true;
            }
        }

        #endregion

        #region Private instance methods

        private bool AllowSelect([NotNull] Object node)
        {
            ContractUtils.RequiresNotNull(node, "node");

            return false;
        }

        [NotNull]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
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
        private IEnumerable<Object> MakeNodePath([NotNull] OpcBrowseNodeDescriptor browseNodeDescriptor)
        {
            ContractUtils.RequiresNotNull(browseNodeDescriptor, "browseNodeDescriptor");
            ContractUtils.EnsuresNotNullResult<IEnumerable<Object>>();

            return null;
        }

        [NotNull]
        private IEnumerable<Object> MakeNodePath([NotNull] OpcBrowseNodeDescriptor browseNodeDescriptor, int rootDepth)
        {
            ContractUtils.RequiresNotNull(browseNodeDescriptor, "browseNodeDescriptor");
            ContractUtils.EnsuresNotNullResult<IEnumerable<Object>>();

            return null;
        }

        [NotNull]
        private IEnumerable<IEnumerable<Object>> MakeNodePaths(
           [NotNull] IEnumerable<OpcBrowseNodeDescriptor> browseNodeDescriptors)
        {
            ContractUtils.RequiresNotNull(browseNodeDescriptors, "browseNodeDescriptors");
            ContractUtils.EnsuresNotNullResult<IEnumerable<IEnumerable<Object>>>();

            return null;
        }

        [CanBeNull]
        private IEnumerable<Object> MakeNodePathSegment([NotNull] OpcBrowseNodeDescriptor browseNodeDescriptor, OpcElementType elementType)
        {
            ContractUtils.RequiresNotNull(browseNodeDescriptor, "browseNodeDescriptor");

            return null;
        }

        /// <summary>
        /// Determines whether the specified type is to be browsed at all.
        /// </summary>
        /// <param name="rootDepth">The depth of the shortest path cut-off (the start).</param>
        /// <param name="elementType">The type to check.</param>
        /// <returns>true if type is to be browsed; false otherwise.</returns>
        private bool NeedBrowseElementType(int rootDepth, OpcElementType elementType)
        {
            // Uses a strict comparison, unlike NeedPresentElementType: an element exactly at
            // rootDepth is presented but not browsed. With rootDepth 2, a type at depth 2 is
            // excluded here and a type at depth 3 passes if it is browseable.
            return GetDepth(elementType) > rootDepth && this.IsBrowseable(elementType);
        }

        /// <summary>
        /// Determines whether the specified type is to be presented in the tree view.
        /// </summary>
        /// <param name="rootDepth">The depth of the shortest path cut-off (the start).</param>
        /// <param name="elementType">The type to check.</param>
        /// <returns>true if type is to be presented; false otherwise.</returns>
        private bool NeedPresentElementType(int rootDepth, OpcElementType elementType)
        {
            // Uses a greater-or-equal comparison so the root level itself appears in the tree,
            // while still requiring the type to be on the select type's ancestor chain.
            return GetDepth(elementType) >= rootDepth && this.IsBrowseable(elementType);
        }

        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        private bool OmitNodePathSegment([NotNull] OpcBrowseNodeDescriptor browseNodeDescriptor, OpcElementType elementType)
        {
            ContractUtils.RequiresNotNull(browseNodeDescriptor, "browseNodeDescriptor");

            return false;
        }

        #endregion

        /// <summary>
        /// Akin to destructor. 
        /// </summary>
        ~OpcBrowseSupport()
        {
            // Runs only if Dispose was not called explicitly, since Dispose suppresses
            // finalization. The _disposed check in Dispose(bool) keeps it from repeating work in
            // any case.
            this.Dispose(false);
        }

        #region IDisposable

        /// <summary>
        /// Disposes the object.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // Done after disposal so the finalizer does not run Dispose(false) later for an
            // already released object.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Private fields

        private bool _disposed;

        /// <summary>
        /// Created per instance and owned by it, and released in Dispose(bool).
        /// </summary>
        [NotNull]
        private readonly EasyAEClient _aeClient = new EasyAEClient();

        [NotNull]
        private readonly EasyDAClient _daClient = new EasyDAClient();

        /// <summary>
        /// A shared instance that this object uses but does not own, so Dispose leaves it
        /// untouched.
        /// </summary>
        [NotNull]
        private readonly INetworkManagementClient _networkManagementClient = NetworkManagementClient.SharedInstance;

        /// <summary>
        /// The simulated clients are static sample instances held alongside the real ones, and,
        /// like the shared network client, they are never disposed here.
        /// </summary>
        [NotNull]
        private readonly SimulatedEasyAEClient _simulatedAEClient = SimulatedEasyAEClient.Sample;

        [NotNull]
        private readonly SimulatedEasyDAClient _simulatedDAClient = SimulatedEasyDAClient.Sample;

        [NotNull]
        private readonly SimulatedNetworkManagementClient _simulatedNetworkManagementClient = SimulatedNetworkManagementClient.Sample;

        #endregion

        #region Public properties

        public bool Simulated { get; set; }

        #endregion
    }
}
