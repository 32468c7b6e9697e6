/*
 * Wraps another IBrowseSupport and passes every property and most calls straight through to it;
 * only the control options it builds are changed. ControlKind is a flag set that is read on each
 * CreateControlOptions call, so changing it later affects later option sets but not ones already
 * returned. The wrapped support is held for the wrapper's whole life and is disposed together with
 * it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Browse control support.
    /// </summary>
    [ComVisible(false)]
    public sealed class BrowseControlSupport : IBrowseSupport, IDisposable
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public BrowseControlSupport([NotNull] IBrowseSupport baseBrowseSupport, BrowseControlKinds controlKind)
        {
            // Every delegating member depends on the base support, so a null base is rejected here
            // with ArgumentNullException instead of failing on a later call.
            Contract.Requires<ArgumentNullException>(baseBrowseSupport != null, "baseBrowseSupport");
            this.BaseBrowseSupport = baseBrowseSupport;
            ControlKind = controlKind;
        }

        [NotNull]
        public IBrowseSupport BaseBrowseSupport { get; private set; }

        public BrowseControlKinds ControlKind { get; set; }

        #region Implementation of IBrowseSupport

        public IEnumerable<object> CurrentPath
        {
            get { return BaseBrowseSupport.CurrentPath; }
        }

        public int MinimumLevel
        {
            get { return BaseBrowseSupport.MinimumLevel; }
        }

        public bool MultiSelect
        {
            get { return BaseBrowseSupport.MultiSelect; }
        }

        public IEnumerable<IEnumerable<object>> SelectedNodePaths
        {
            get { return BaseBrowseSupport.SelectedNodePaths; }
        }

        public BrowseTerminalNodePlace TerminalNodePlace
        {
            get { return BaseBrowseSupport.TerminalNodePlace; }
        }

        #endregion

        #region Implementation of IBrowseSupport methods

        public IBrowseable CreateBrowseable()
        {
            return BaseBrowseSupport.CreateBrowseable();
        }

        public IBrowsePresentation CreateBrowsePresentation()
        {
            return BaseBrowseSupport.CreateBrowsePresentation();
        }

        public BrowseNodesControlOptions CreateControlOptions()
        {
            // Each flag is tested on its own, so any combination of Tree, List and Controls is
            // accepted.
            var browseTree = ((ControlKind & BrowseControlKinds.Tree) != 0);
            var browseList = ((ControlKind & BrowseControlKinds.List) != 0);
            var browseControls = ((ControlKind & BrowseControlKinds.Controls) != 0);

            // If neither Tree nor List is requested, the tree is chosen, so at least one node view
            // is always enabled.
            if ((!browseTree) && (!browseList))
                browseTree = true;

            var options = BaseBrowseSupport.CreateControlOptions();
            // Leaves are forced into the tree when the tree is the only view and removed when
            // there is no tree; with both views the base setting is kept. Example: ControlKind =
            // List gives tree false and list true, so both tree options become false.
            options.ShowTreeWithLeaves = (options.ShowTreeWithLeaves || browseTree && !browseList);
            options.ShowTreeWithLeaves = (options.ShowTreeWithLeaves && browseTree);
            options.ShowTreeWithBranches = (options.ShowTreeWithBranches && browseTree);
            options.ShowListWithLeaves = (options.ShowListWithLeaves && browseList);
            // This mirrors the tree rule. Branches are forced into the list when it is the only
            // view and removed when there is no list, so in the List-only example
            // ShowListWithBranches ends up true.
            options.ShowListWithBranches = (options.ShowListWithBranches || browseList && !browseTree);
            options.ShowListWithBranches = (options.ShowListWithBranches && browseList);
            // Without the Controls flag, all of the labels, buttons, filters and boxes below are
            // switched off, whatever the base options said.
            if (!browseControls)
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

            // This is set unconditionally and overrides the base options in every case.
            options.AutoSetFocusedFirstNodeInListView = false;
            return options;
        }

        public INodePresentation CreateNodePresentation()
        {
            return BaseBrowseSupport.CreateNodePresentation();
        }

        public void Dispose()
        {
            // Disposing the wrapper also disposes the wrapped support, so whoever constructs the
            // wrapper hands ownership of that instance to it.
            BaseBrowseSupport.Dispose();
        }

        public bool SelectableFilter(object node)
        {
            // The null check runs before delegating, so a null node fails here rather than inside
            // the wrapped implementation.
            Contract.Requires<ArgumentNullException>(node != null, "node");
            bool result = BaseBrowseSupport.SelectableFilter(node);
            return result;
        }

        #endregion
    }
}
