using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Provides a browse support for the browse controls.
    /// </summary>
    [ComVisible(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public sealed class BrowseControlSupport : IBrowseSupport
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseControlSupport"/> class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public BrowseControlSupport([NotNull] IBrowseSupport baseBrowseSupport, BrowseControlKinds controlKind)
        {
            #region Contract
            ContractUtils.RequiresNotNull(baseBrowseSupport, "baseBrowseSupport");
            #endregion // Contract

            BaseBrowseSupport = baseBrowseSupport;
            // ControlKind is read on every CreateControlOptions call, so changing it later affects
            // only options created afterwards.
            ControlKind = controlKind;
        }

        /// <summary>
        /// Gets the base browse support.
        /// </summary>
        [NotNull]
        public IBrowseSupport BaseBrowseSupport { get; private set; }

        /// <summary>
        /// Gets or sets the kind.
        /// </summary>
        public BrowseControlKinds ControlKind { get; set; }

        #region IBrowseSupport Members

        /// <summary>
        /// Gets the current browse path.
        /// </summary>
        public IEnumerable<object> CurrentPath
        {
            // Everything except CreateControlOptions is forwarded unchanged to BaseBrowseSupport.
            get { return BaseBrowseSupport.CurrentPath; }
        }

        /// <summary>
        /// Gets the minimum level for filtering.
        /// </summary>
        public int MinimumLevel
        {
            get { return BaseBrowseSupport.MinimumLevel; }
        }

        /// <summary>
        /// Gets a value that determines whether multiple selected items in the child control are allowed.
        /// </summary>
        public bool MultiSelect
        {
            get { return BaseBrowseSupport.MultiSelect; }
        }

        /// <summary>
        /// Gets the paths of the selected nodes.
        /// </summary>
        public IEnumerable<IEnumerable<object>> SelectedNodePaths
        {
            get { return BaseBrowseSupport.SelectedNodePaths; }
        }

        /// <summary>
        /// Gets a value that determines where terminal nodes (fake browseables) will be placed.
        /// </summary>
        public BrowseTerminalNodePlace TerminalNodePlace
        {
            get { return BaseBrowseSupport.TerminalNodePlace; }
        }

        /// <summary>
        /// Creates the browseable instance.
        /// </summary>
        public IBrowseable CreateBrowseable()
        {
            return BaseBrowseSupport.CreateBrowseable();
        }

        /// <summary>
        /// Creates a presentation of a terminal node.
        /// </summary>
        public IBrowsePresentation CreateBrowsePresentation()
        {
            return BaseBrowseSupport.CreateBrowsePresentation();
        }

        /// <summary>
        /// Creates a set of control options for a new child control.
        /// </summary>
        public BrowseNodesControlOptions CreateControlOptions()
        {
            // These flags only decide which parts survive. CreateControlOptions on the base
            // support supplies the starting values.
            var showTree = (ControlKind & BrowseControlKinds.Tree) != 0;
            var showList = (ControlKind & BrowseControlKinds.List) != 0;
            var showControls = (ControlKind & BrowseControlKinds.Controls) != 0;

            // When neither Tree nor List is requested, a tree is shown so that the control is
            // never empty.
            if (!showTree && !showList)
                showTree = true;

            var options = BaseBrowseSupport.CreateControlOptions();

            // The leaf/branch flags are adjusted per view. With Tree alone, tree leaves are forced
            // on and both list flags are cleared. With List alone, list branches are forced on and
            // both tree flags are cleared. With both, the base values are kept.
            options.ShowTreeWithLeaves |= showTree && !showList;
            options.ShowTreeWithLeaves &= showTree;
            options.ShowTreeWithBranches &= showTree;
            options.ShowListWithLeaves &= showList;
            options.ShowListWithBranches |= showList && !showTree;
            options.ShowListWithBranches &= showList;

            // Without Controls, all toolbars, labels, filters, boxes and the status bar are turned
            // off. With Controls, the base values are kept.
            if (!showControls)
            {
                options.ShowToolBar = false;
                options.ShowTreeLabel = false;
                options.ShowTreeExpandAndShowThisLevelButtons = false;
                options.ShowListLabel = false;
                options.ShowListViewButton = false;
                options.ShowBranchesFilter = false;
                options.ShowLeavesFilter = false;
                options.ShowSelectedNodesList = false;
                options.ShowNodeInformationBox = false;
                options.ShowErrorsBox = false;
                options.ShowStatusBar = false;
            }

            // This is always off, whatever kind is requested.
            options.AutoSetFocusedFirstNodeInListView = false;
            return options;
        }

        /// <summary>
        /// Creates a presentation object for the child controls.
        /// </summary>
        public INodePresentation CreateNodePresentation()
        {
            return BaseBrowseSupport.CreateNodePresentation();
        }

        /// <summary>
        /// Releases all resources used by this object.
        /// </summary>
        public void Dispose()
        {
            // The wrapped support is disposed along with this object.
            BaseBrowseSupport.Dispose();
        }

        /// <summary>
        /// The filter for browsing deselectable nodes.
        /// </summary>
        public bool SelectableFilter(object node)
        {
            return BaseBrowseSupport.SelectableFilter(node);
        }

        #endregion // IBrowseSupport Members

        #region Invariant and Contract-supporting Methods

        [ContractInvariantMethod, UsedImplicitly]
// ReSharper disable UnusedMember.Local
        void ObjecxtInvariant()
        {
            Contract.Invariant(BaseBrowseSupport != null);
        }
// ReSharper restore UnusedMember.Local

        #endregion // Invariant and Contract-supporting Methods
    }
}
