/*
 * Adapts a browse point service to the generalized IBrowseSupport contract for the point browse
 * control and dialog. It never stores the service or current point; it calls the delegates given
 * to its constructor on each use, so the owner's latest values apply. Paths start at a private
 * root node, followed by the service's path for the current point, and the browseable is built
 * from that same root. Presentation, control options and selectability derive from the BrowseMode
 * and the service, and the node presentation is looked up as a facet of the service.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Forms.Browsing.Generalized;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Browsing.Extensions;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;

namespace BriviNex.BaseLib.Forms.Connectivity.Browsing
{
    /// <summary>
    /// Implementation of browse support.
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class PointBrowseSupport : IBrowseSupport, IDisposable
    {
        #region Construction and Destruction

        /// <summary>
        /// All three arguments are required. The delegates are stored without being invoked, so an
        /// owner can build this object before its service or point is final.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public PointBrowseSupport(
            [NotNull] BrowseMode mode,
            [NotNull] Func<IBrowsePointService> getBrowsePointServiceFunc,
            [NotNull] Func<object> getCurrentPointFunc)
        {
            #region Requires
            ContractUtils.RequiresNotNull(mode, "mode");
            ContractUtils.RequiresNotNull(getBrowsePointServiceFunc, "getBrowsePointServiceFunc");
            ContractUtils.RequiresNotNull(getCurrentPointFunc, "getCurrentPointFunc");
            #endregion
            FacetProvider = new AttributeBasedFacetProvider<INodePresentation>();
            Mode = mode;
            _getBrowsePointServiceFunc = getBrowsePointServiceFunc;
            _getCurrentPointFunc = getCurrentPointFunc;
        }

        /// <summary>
        /// Runs only when Dispose was not called, since Dispose suppresses finalization; false
        /// tells Dispose(bool) it is on the finalizer path.
        /// </summary>
        ~PointBrowseSupport()
        {
            Dispose(false);
        }

        #endregion

        /// <summary>
        /// The constructor assigns FacetProvider; CreateNodePresentation reads it and
        /// ObjectInvariant requires it to be non-null.
        /// </summary>
        [NotNull]
        public IFacetProvider<INodePresentation> FacetProvider { get; private set; }

        /// <summary>
        /// Set only in the constructor. MultiSelect, CreateBrowsePresentation and
        /// CreateControlOptions all read it.
        /// </summary>
        [NotNull]
        public BrowseMode Mode { get; private set; }

        /// <summary>
        /// Retrieves the resulting tree node from the dialog. 
        /// </summary>
        /// <param name="nodePath">The retrieved node path.</param>
        /// <param name="point">The retrieved point.</param>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "2#")]
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void RetrieveNode(
            [NotNull] IEnumerable<object> nodePath,
            [CanBeNull] out object point)
        {
            #region Requires
            ContractUtils.RequiresNotNull(nodePath, "nodePath");
            #endregion
            point = null;
        }

        /// <summary>
        /// Retrieves the resulting selected node from the dialog. 
        /// </summary>
        /// <param name="selectedNodePaths">
        /// The retrieved tree node.
        /// </param>
        /// <param name="points">
        /// The retrieved points.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public void RetrieveNodes([NotNull] IEnumerable<IEnumerable<object>> selectedNodePaths,
            [NotNull] ICollection<object> points)
        {
            #region Requires
            ContractUtils.RequiresNotNull(selectedNodePaths, "selectedNodePaths");
            ContractUtils.RequiresNotNull(points, "points");
            #endregion
        }

        #region IBrowseSupport Members

        #region Functional members

        /// <summary>
        /// Current node path within the tree to be made as selected initially when browsing.
        /// </summary>
        public IEnumerable<object> CurrentPath
        {
            // Built fresh on every read: first the root node, then whatever the service returns
            // for the current point, which may be null. For example, a two-node service path gives
            // a three-element result. The service is asked at once, but its sequence is enumerated
            // only when the caller walks the path.
            get
            {
                object currentPoint = CurrentPoint;
                IEnumerable<object> nodePath = EnumerableUtilities.One<RootBrowseNode>(_rootBrowseNode);
                nodePath = nodePath.Concat(BrowsePointService.NodePathFromPoint(currentPoint));
                return nodePath;
            }
        }

        /// <summary>
        /// Minimum level the user is expected to select.
        /// </summary>
        public int MinimumLevel
        {
            // The root node sits first in every path built here, so 1 is the first level below it.
            get { return 1; }
        }

        /// <summary>
        /// Determines whether the user can select more then one node.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public bool MultiSelect
        {
            // Follows the mode; CreateControlOptions uses the same flag to decide whether the
            // selected-nodes list is shown.
            get { return Mode.MultiSelect; }
        }

        /// <summary>
        /// Selected node names.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public IEnumerable<IEnumerable<object>> SelectedNodePaths
        {
            get { return Enumerable.Empty<IEnumerable<object>>(); }
        }

        #endregion

        #region Configuration

        /// <summary>
        /// Defines where to show the terminal nodes.
        /// </summary>
        public BrowseTerminalNodePlace TerminalNodePlace
        {
            get { return BrowseTerminalNodePlace.PreferTree; }
        }

        /// <summary>
        /// Creates a new <see cref="IBrowseable"/> instance.
        /// </summary>
        public IBrowseable CreateBrowseable()
        {
            // The service builds the browseable from the same root instance that CurrentPath puts
            // first, so paths and the browsed tree share their first node. The result is then
            // passed through TypeMatch with a set holding only RootBrowseNode.
            var set = new HashSet<Type>
            {
                typeof (RootBrowseNode),
            };
            var browseable = BrowsePointService.CreateBrowseable(_rootBrowseNode);
            return browseable.TypeMatch(set);
        }

        /// <summary>
        /// Creates an <see cref="IBrowsePresentation" /> instance.
        /// </summary>
        public IBrowsePresentation CreateBrowsePresentation()
        {
            // A new presentation on each call, configured from the mode.
            return new PointBrowsePresentation(Mode);
        }

        /// <summary>
        /// Gets the options to be used when creating the browse control.
        /// </summary>
        public BrowseNodesControlOptions CreateControlOptions()
        {
            // Most options are fixed. Five follow three mode flags: tree branches track
            // ShowListBranches, the selected-nodes list appears only for MultiSelect, and the
            // add-leaf, add-branch and delete buttons appear only with ManualNodes. The OK button
            // stays disabled while nothing is selected.
            var browseControlOptions = new BrowseNodesControlOptions
            {
                ShowBackwardButton = true,
                ShowForwardButton = true,
                ShowFormInformationBox = false,
                ShowListWithLeaves = true,
                ShowToolBar = true,
                ShowTreeWithBranches = Mode.ShowListBranches,
                ShowSelectedNodesList = Mode.MultiSelect,
                SelectedListBoxOnRight = false,
                ShowUpButton = true,
                ListAllowViewDetails = true,
                ShowImagesInNodesList = true,
                ShowImagesInNodesTree = true,
                ShowImagesInSelectedNodesList = false,
                ShowNodeInformationLabel = true,
                ShowNodeInformationBox = true,
                ToolBarLocation = BrowseNodesToolBarLocation.TopOnForm,
                ShowStatusInformation = true,
                EnabledOkButtonWhenNoSelected = false,
                ListAllowViewList = true,
                ListAllowViewSmallIcon = true,
                ListAllowViewLargeIcon = true,
                ShowAddNewLeaves = Mode.ManualNodes,
                ShowAddNewBranches = Mode.ManualNodes,
                ShowDeleteButton = Mode.ManualNodes,
                ShowErrorsBox = false,
                ShowNumberOfChildrenInNodesTree = false,
                ShowToolsButton = true,
                UpdateNodeInformationFromNodesTree = true,
                ListBoxMinimumHeight = 80, // Approx. 7 items when using SmallIcon
                ToolBarVerticalHeight = 33,
                TreeBoxMinimumHeight = 80,
                NodeInformationBoxHeight = 96,
            };
            return browseControlOptions;
        }

        public INodePresentation CreateNodePresentation()
        {
            // Looks up a node presentation facet on the current service by a fixed identifier.
            // When none is found a DefaultNodePresentation is used, and either way the result is
            // wrapped in a TypeEnhancedNodePresentation.
            var originalNodePresentation = FacetProvider.GetObjectFacet(
                BrowsePointService, Guid.Parse("{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}"));

            return new TypeEnhancedNodePresentation(originalNodePresentation ?? new DefaultNodePresentation());
        }

        public bool SelectableFilter(object node)
        {
            // Reads the service through the delegate on every call, so replacing the owner's
            // service changes which nodes are selectable immediately.
            return BrowsePointService.IsPointNode(node);
        }
        #endregion

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Implementation of the <see cref="T:System.IDisposable"/> interface.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization after Dispose(true) keeps the finalizer from running
            // Dispose(false) later.
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Set by Dispose(bool) on the first call; later calls find it true and do nothing more.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Invokes the owner's delegate on every read. The non-null contract relies on the owner
        /// never holding null, which the control's setter enforces.
        /// </summary>
        [NotNull]
        protected IBrowsePointService BrowsePointService
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<IBrowsePointService>();
                return _getBrowsePointServiceFunc();
            }
        }

        /// <summary>
        /// May be null, for instance after the owner resets its point; the value goes to
        /// NodePathFromPoint as it is.
        /// </summary>
        [CanBeNull]
        protected object CurrentPoint
        {
            get
            {
                return _getCurrentPointFunc();
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                _disposed = true;
            }
        }

        /// <summary>
        /// All five members are set by the constructor or field initializers and never reassigned.
        /// The fields are readonly, and the property setters are private and called only from the
        /// constructor.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_getBrowsePointServiceFunc != null);
            Contract.Invariant(_getCurrentPointFunc != null);
            Contract.Invariant(_rootBrowseNode != null);
            Contract.Invariant(FacetProvider != null);
            Contract.Invariant(Mode != null);
        }

        /// <summary>
        /// Function to get the browse point service.
        /// </summary>
        [NotNull]
        private readonly Func<IBrowsePointService> _getBrowsePointServiceFunc;

        /// <summary>
        /// Function to get the current point.
        /// </summary>
        [NotNull]
        private readonly Func<object> _getCurrentPointFunc;

        /// <summary>
        /// One root instance per support object, shared by CurrentPath and CreateBrowseable.
        /// </summary>
        [NotNull]
        private readonly RootBrowseNode _rootBrowseNode = new RootBrowseNode();
    }
}
