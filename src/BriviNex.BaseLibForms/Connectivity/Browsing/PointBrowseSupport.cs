/*
 * Adapts a point service to the IBrowseSupport contract. It builds the browseable source, the
 * presentations and the browse dialog options, and converts between node paths and points. A node
 * path always starts with the service object itself, followed by the path that the service gives
 * for a point. RetrieveNode strips that first element, and CurrentPath adds it back. The service
 * and the current point are not cached: each access calls the supplied delegates again. Disposal
 * only flips a flag.
 */
using System;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Browsing.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Generalized;
using BriviNex.BaseLib.Forms.Browsing.Generalized.Internal;
using BriviNex.BaseLib.Forms.Browsing.Parts;

namespace BriviNex.BaseLib.Forms.Connectivity.Browsing
{
    #region PointBrowseSupport Class

    /// <summary>
    /// Provides an implementation of a browse support (<see cref="IBrowseSupport"/>) for points.
    /// </summary>
    /// <seealso cref="IBrowseSupport"/>
    internal class PointBrowseSupport : IBrowseSupport, IDisposable
    {
        #region Constructor and Destructor

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="getBrowsePointServiceFunction"></param>
        public PointBrowseSupport([NotNull] BrowseMode mode,
            [NotNull] Func<IBrowsePointService> getBrowsePointServiceFunction, [NotNull] Func<object> getCurrentPointFunction)
        {
            // A fresh attribute-based facet provider per instance; CreateNodePresentation asks it
            // for the root node's presentation.
            FacetProvider = new AttributeBasedFacetProvider<INodePresentation>();
            this.Mode = mode;
            // The delegates are only stored here, not invoked, so the service or current point
            // they return may change between later calls.
            this._getBrowsePointServiceFunction = getBrowsePointServiceFunction;
            this._getCurrentPointFunction = getCurrentPointFunction;
        }


        /// <summary>
        /// Finalizes an instance of the <see cref="PointBrowseSupport"/> class.
        /// </summary>
        ~PointBrowseSupport()
        {
            // The finalizer passes false, but Dispose(bool) does the same thing either way, since
            // it only sets the flag.
            this.Dispose(disposing: false);
        }

        #endregion

        #region Data

        /// <summary>
        /// Set by Dispose(bool) and checked there, so a second Dispose call does nothing.
        /// </summary>
        private bool _disposed;

        [NotNull]
        private readonly Func<IBrowsePointService> _getBrowsePointServiceFunction;

        [NotNull]
        private readonly Func<object> _getCurrentPointFunction;

        #endregion

        #region Public Members


        /// <summary>
        /// Returns an instance of a facet provider that is appropriate for constructing browsing nodes
        /// created or inspected by this component.
        /// </summary>
        [NotNull]
        public IFacetProvider<INodePresentation> FacetProvider { get; }

        /// <summary>
        /// Returns the browse mode.
        /// </summary>
        [NotNull]
        public BrowseMode Mode { get; }

        /// <summary>
        /// The first element of a path is the service root, the same object CurrentPath puts first,
        /// so it is skipped. For example, [service, a, b] becomes PointFromNodePath([a, b]). An
        /// empty path, or one holding only the root, yields a null point.
        /// </summary>
        public void RetrieveNode([NotNull] System.Collections.Generic.IEnumerable<object> nodePath, [CanBeNull] out object point)
        {
            var pathWithoutFirstNode = nodePath.Skip(1);
            // Skip is deferred, so Any enumerates nodePath from its start before the service sees
            // the same sequence.
            point = pathWithoutFirstNode.Any() ? BrowsePointService.PointFromNodePath(pathWithoutFirstNode) : null;
        }

        /// <summary>
        /// Retrieves the items from the specified node paths.
        /// </summary>
        /// <param name="selectedNodePaths"></param>
        /// <param name="points"></param>
        /// <seealso cref="IBrowseSupport.RetrieveNodes"/>
        public void RetrieveNodes([ItemNotNull] [NotNull] System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<object>> selectedNodePaths,
            [ItemNotNull] [NotNull] System.Collections.Generic.ICollection<object> points)
        {
            // Clearing first makes the collection hold only this call's results: one entry per
            // path, in input order, with null for a root-only path.
            points.Clear();
            foreach (var path in selectedNodePaths)
            {
                this.RetrieveNode(path, out var point);
                points.Add(point);
            }
        }

        #endregion

        #region IBrowseSupport Members

        /// <summary>
        /// Gets the property containing the path to the currently remembered node.
        /// </summary>
        public System.Collections.Generic.IEnumerable<object> CurrentPath
        {
            get
            {
                var nodeObject = this.CurrentPoint;
                // The service is prepended so that RetrieveNode's Skip(1) reverses this.
                // BrowsePointService is read twice here, so the service delegate runs twice per
                // call. A null CurrentPoint is passed to NodePathFromPoint as is.
                return EnumerableUtilities.One(BrowsePointService).Concat<object>(BrowsePointService.NodePathFromPoint(nodeObject));
            }
        }

        public int MinimumLevel => 1;
        public bool MultiSelect => this.Mode.MultiSelect;
        /// <summary>
        /// Always empty, so the dialog starts with nothing preselected.
        /// </summary>
        public System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<object>> SelectedNodePaths => Array.Empty<System.Collections.Generic.IEnumerable<object>>();
        public BrowseTerminalNodePlace TerminalNodePlace => BrowseTerminalNodePlace.PreferList;

        /// <summary>
        /// Creates a source of data from which the component constructs nodes.
        /// </summary>
        /// <returns>Reference to the created source of data.</returns>
        public IBrowseable CreateBrowseable()
        {
            // The service is wrapped as a browseable and passed through TypeMatch with a set
            // holding only IBrowsePointService.
            var pointServiceAsBrowsable = BrowsePointService.CreatePointBrowseable(BrowsePointService);
            var allowedServices = new System.Collections.Generic.HashSet<Type> { typeof(IBrowsePointService) };
            return pointServiceAsBrowsable.TypeMatch(allowedServices);
        }

        public IBrowsePresentation CreateBrowsePresentation()
        {
            return new PointBrowsePresentation(this.Mode);
        }

        public BrowseNodesControlOptions CreateControlOptions()
        {
            // Only four options depend on Mode. MultiSelect shows the selected-nodes list,
            // ShowListBranches controls the tree, and ManualNodes shows the add and delete
            // buttons. All other values are fixed.
            return new BrowseNodesControlOptions
            {
                ShowBackwardButton = true,
                ShowForwardButton = true,
                ShowFormInformationBox = false,
                ShowListWithLeaves = true,
                ShowToolBar = true,
                ShowTreeWithBranches = this.Mode.ShowListBranches,
                ShowSelectedNodesList = this.Mode.MultiSelect,
                SelectedListBoxOnRight = false,
                ShowUpButton = true,
                ListAllowViewDetails = true,
                ShowImagesInNodesList = true,
                ShowImagesInNodesTree = true,
                ShowImagesInSelectedNodesList = false,
                ShowNodeInformationLabel = false,
                ShowNodeInformationBox = true,
                ToolBarLocation = BrowseNodesToolBarLocation.TopOnForm,
                ShowStatusInformation = true,
                NodeInformationVariableHeightAllowed = true,
                NodeInformationMinimumHeight = 0,
                ShowListLabel = false,
                ShowTreeLabel = false,
                ShowTreeRootLines = false,
                ActionsBoxWidth = 205,
                ShowActionsPane = true,
                ShowLegendPane = true,
                LegendBoxHeight = 120,
                EnabledOkButtonWhenNoSelected = false,
                ListAllowViewList = true,
                ListAllowViewSmallIcon = true,
                ListAllowViewLargeIcon = true,
                ShowAddNewLeaves = this.Mode.ManualNodes,
                ShowAddNewBranches = this.Mode.ManualNodes,
                ShowDeleteButton = this.Mode.ManualNodes,
                ShowErrorsBox = true,
                ShowNumberOfChildrenInNodesTree = false,
                ShowToolsButton = true,
                TurnErrorsPaneOnOff = false,
                UpdateNodeInformationFromNodesTree = true,
                ListBoxMinimumHeight = 80,
                ToolBarVerticalHeight = 33,
                TreeBoxMinimumHeight = 80,
                NodeInformationBoxHeight = 96
            };
        }

        public INodePresentation CreateNodePresentation()
        {
            // The set uses reference equality, so a service that overrides Equals still matches
            // only itself when passed as the bound node for the facet lookup.
            var boundNodes =
                new System.Collections.Generic.HashSet<IBrowsePointService>(BriviNex.BaseLib.Collections.Generic.Internal.ReferenceEqualityComparer<IBrowsePointService>.Default)
                { BrowsePointService };
            var nodePresentation = this.FacetProvider.GetObjectFacet<INodePresentation>(this.BrowsePointService, "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}", boundNodes);
            // When the facet provider finds no presentation for the service, the default
            // presentation is used instead.
            var coreNodePresentation = nodePresentation ?? new DefaultNodePresentation();

            // TypeEnhancedNodePresentation wraps the core presentation, and the style modifier
            // wraps both. The lambda returns true only when it has altered the style.
            return new StyleModifyingNodePresentation(
                new TypeEnhancedNodePresentation(coreNodePresentation),
                (node, iconStates, nodeStyle) =>
                {
                    // This compares against a fresh result of the service delegate. If the
                    // delegate now returns a different instance from the one shown in the tree, no
                    // node gets italics.
                    if (!ReferenceEquals(node, this.BrowsePointService))
                    {
                        return false;
                    }

                    // Change the font of the main node to italics
                    // ReSharper disable once PossibleNullReferenceException
                    nodeStyle.Font = new System.Drawing.Font(nodeStyle.Font, System.Drawing.FontStyle.Italic);
                    return true;
                });
        }

        public bool SelectableFilter(object node)
        {
            // Only nodes that the current service recognizes as points may be selected; the
            // decision is delegated entirely to IsPointNode.
            return this.BrowsePointService.IsPointNode(node);
        }

        #endregion

        #region Private and Protected Properties

        /// <summary>
        /// Gets the browse point service.
        /// </summary>
        [NotNull]
        protected IBrowsePointService BrowsePointService
        {
            get
            {
                // The delegate is invoked on every access. A null result raises a ResultException
                // with an error id here, instead of a null dereference deeper in the browse code.
                var service = this._getBrowsePointServiceFunction();
                if (service is null)
                    throw new ResultException("The browse point service function has returned a null reference.").SetErrorId("BriviNex.{53D515B1}");
                return service;
            }
        }

        /// <summary>
        /// No null check: whatever the delegate returns, including null, goes straight to
        /// NodePathFromPoint in CurrentPath.
        /// </summary>
        [CanBeNull]
        protected object CurrentPoint => this._getCurrentPointFunction();

        #endregion

        #region Private and Protected Methods

        /// <summary>
        /// Disposes the object, if it has not been already disposed.
        /// </summary>
        /// <param name="disposing">True if releasing also managed resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The guard makes repeated calls harmless. Nothing is released here, because the class
            // holds only delegates and a facet provider.
            if (!this._disposed)
            {
                this._disposed = true;
            }
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Executes tasks defined for freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(disposing: true);
            // Suppressing finalization after an explicit Dispose stops the finalizer from running
            // Dispose(false) later.
            GC.SuppressFinalize(obj: this);
        }

        #endregion
    }

    #endregion
}
