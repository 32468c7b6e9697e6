using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Generalized.Internal
{
    /// <summary>
    /// Support for use in browse controls.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [Designable(false)]
    public sealed class BrowseControlSupport : DisposableObject, IBrowseSupport

    {
        /// <summary>
        /// The default returns an empty array, so GetExternalCommands can call the delegate without
        /// a null check.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Func<IEnumerable<object>, bool, IBrowsePresentationHost, IEnumerable<ToolStripItem>> _createExternalCommandContextMenuItemsFunction =
            (nodePath, isManual, browsePresentationHost) => Array.Empty<ToolStripItem>();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="innerBrowseSupport">Inner <see cref="IBrowseSupport"/>
        /// to which all other operations are deferred.</param>
        /// <param name="controlKind">Kind of control.</param>
        /// <remarks>
        /// <para>
        /// The constructor sets the <see cref="ControlKind"/>
        /// property to <paramref name="controlKind"/>.</para>
        /// </remarks>
        public BrowseControlSupport([NotNull] IBrowseSupport innerBrowseSupport, BrowseControlKinds controlKind)
        {
            // A null inner support is rejected, so every member below can forward to it without
            // checks.
            Always.RequiresNotNull(innerBrowseSupport, nameof(innerBrowseSupport));

            InnerBrowseSupport = innerBrowseSupport;
            ControlKind = controlKind;
        }

        /// <summary>
        /// Inner <see cref="IBrowseSupport"/> instance, to which operations are deferred.
        /// </summary>
        [NotNull]
        public IBrowseSupport InnerBrowseSupport { get; }

        /// <summary>
        /// The particular control kind being supported.
        /// </summary>
        public BrowseControlKinds ControlKind { get; set; }

        /// <summary>
        /// Delegate to a function to create the default item of the context menu.
        /// </summary>
        [CanBeNull]
        public Func<IEnumerable<object>, bool, IBrowsePresentationHost, ToolStripItem> CreateDefaultContextMenuItemFunction { get; set; }

        /// <summary>
        /// Delegate to a function to create the 'Edit' item of the context menu.
        /// </summary>
        [CanBeNull]
        public Func<IEnumerable<object>, bool, IBrowsePresentationHost, ToolStripItem> CreateEditContextMenuItemFunction { get; set; }

        /// <summary>
        /// Delegate to a function to create external command items to be added on top
        /// of the context menu.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public Func<IEnumerable<object>, bool, IBrowsePresentationHost, IEnumerable<ToolStripItem>> CreateExternalCommandContextMenuItemsFunction
        {
            get => _createExternalCommandContextMenuItemsFunction;
            // Null is rejected here, matching the InvalidValue attribute, so the getter never
            // returns null.
            set => _createExternalCommandContextMenuItemsFunction = Always.PassThroughNonNull(value, nameof(value));
        }

        /// <summary>
        /// Current partial path for the <see cref="Browseable"/>.
        /// </summary>
        public IEnumerable<object> CurrentPath => InnerBrowseSupport.CurrentPath;

        /// <summary>
        /// The minimum depth level that the user is allowed to select.
        /// </summary>
        public int MinimumLevel => InnerBrowseSupport.MinimumLevel;

        /// <summary>
        /// A value indicating whether the user is allowed to select more than one node.
        /// </summary>
        public bool MultiSelect => InnerBrowseSupport.MultiSelect;

        /// <summary>
        /// List of currently selected node paths.
        /// </summary>
        public IEnumerable<IEnumerable<object>> SelectedNodePaths => InnerBrowseSupport.SelectedNodePaths;

        /// <summary>
        /// Determines whether that non-terminal nodes (intermediate branches) are to be presented.
        /// </summary>
        public BrowseTerminalNodePlace TerminalNodePlace => InnerBrowseSupport.TerminalNodePlace;

        /// <summary>
        /// Creates the <see cref="IBrowseable"/>.
        /// </summary>
        public IBrowseable CreateBrowseable() => InnerBrowseSupport.CreateBrowseable();

        /// <summary>
        /// Creates a delegated <see cref="IBrowsePresentation"/> instance.
        /// </summary>
        /// <returns>The <see cref="IBrowsePresentation"/> instance.</returns>
        public IBrowsePresentation CreateBrowsePresentation() => InnerBrowseSupport.CreateBrowsePresentation();

        /// <summary>
        /// Creates a delegated <see cref="BrowseNodesControlOptions"/> instance based on current control kind.
        /// </summary>
        /// <returns>The <see cref="BrowseNodesControlOptions"/> instance.</returns>
        public BrowseNodesControlOptions CreateControlOptions()
        {
            // For example, List without Tree gives hasTree false and hasList true. Every tree
            // option ends false, ShowListWithBranches is forced true, and ShowListWithLeaves keeps
            // the inner value. Tree | List keeps the inner values for both views and turns on
            // BranchLeafNodeAsLeafInNodesList.
            var flags = ControlKind;
            var hasTree = (flags & BrowseControlKinds.Tree) != 0;
            var hasList = (flags & BrowseControlKinds.List) != 0;
            var hasControls = (flags & BrowseControlKinds.Controls) != 0;

            // If neither tree nor list specified, default to tree.
            if (!hasTree && !hasList)
            {
                // A kind with neither the Tree nor the List bit, including zero, is treated as
                // tree-only.
                hasTree = true;
            }

            // The inner options are the starting point. Everything below only overrides selected
            // flags on them.
            var controlOptions = InnerBrowseSupport.CreateControlOptions();
            controlOptions.PlaceRightStatusControlsInToolBar = true;
            controlOptions.ShowStatusBar = false;

            // Hide tree or list controls if opposite view exists
            controlOptions.ShowTreeWithLeaves |= hasTree && !hasList;
            // The |= above and the &= here work together. A tree-only view always shows leaves in
            // the tree, and without a tree every tree option ends false.
            controlOptions.ShowTreeWithLeaves &= hasTree;
            controlOptions.ShowTreeWithBranches &= hasTree;
            controlOptions.ShowTreeLabel = false;
            controlOptions.ShowListWithLeaves &= hasList;
            // The list follows the same pattern for branches. A list-only view always shows
            // branches, and without a list every list option ends false.
            controlOptions.ShowListWithBranches |= hasList && !hasTree;
            controlOptions.ShowListWithBranches &= hasList;
            controlOptions.ShowListLabel = false;

            // Hide all control widgets if hosting control doesn't support it
            if (!hasControls)
            {
                // Without the Controls bit, every auxiliary widget is hidden and only the tree
                // and/or list remain.
                controlOptions.ShowToolBar = false;
                controlOptions.ShowTreeLabel = false;
                controlOptions.ShowTreeExpandAndShowThisLevelButtons = false;
                controlOptions.ShowListLabel = false;
                controlOptions.ShowListViewButton = false;
                controlOptions.ShowBranchesFilter = false;
                controlOptions.ShowLeavesFilter = false;
                controlOptions.ShowSelectedNodesList = false;
                controlOptions.ShowNodeInformationBox = false;
                controlOptions.ShowErrorsBox = false;
                controlOptions.ShowStatusBar = false;
            }

            // Many controls/dialogs require it not focused - override setting
            controlOptions.AutoSetFocusedFirstNodeInListView = false;

            // This is set only when both views exist. Otherwise the inner value is kept.
            if (hasTree && hasList)
            {
                // Ensure leaf branching in tree will be presented in list
                controlOptions.BranchLeafNodeAsLeafInNodesList = true;
            }

            return controlOptions;
        }

        /// <summary>
        /// Creates a delegated <see cref="NodePresentation"/> wrapped in <see cref="NodePresentationWithExternalCommands"/> that provide command context menu.
        /// </summary>
        /// <returns>The <see cref="NodePresentationWithExternalCommands"/> (which derives from <see cref="NodePresentation"/>) instance.</returns>
        public INodePresentation CreateNodePresentation() =>
            new NodePresentationWithExternalCommands(InnerBrowseSupport.CreateNodePresentation(), GetExternalCommands);

        /// <summary>
        /// Returns true if the specified node is selectable (e.g. can be added to SelectedNodes).
        /// </summary>
        public bool SelectableFilter(object node)
        {
            // Null nodes are rejected here before the inner filter sees them.
            Always.RequiresNotNull(node, nameof(node));

            return InnerBrowseSupport.SelectableFilter(node);
        }

        /// <summary>
        /// Cleans up the managed objects.
        /// </summary>
        protected override void FreeManagedObjects()
        {
            // This wrapper owns the inner support, so disposing the wrapper disposes it.
            InnerBrowseSupport.Dispose();
        }

        /// <summary>
        /// Context-menu items are built in a fixed order: the edit item, then the external items,
        /// then the default item in the list view only. The NodeCommand view gets an empty list.
        /// </summary>
        [NotNull]
        private IEnumerable<ToolStripItem> GetExternalCommands([NotNull] IEnumerable<object> nodePath,
            bool isManual, BrowseNodesFormViews view, [NotNull] IBrowsePresentationHost browsePresentationHost)
        {
            // The path is materialized once, so every delegate receives the same list instead of
            // re-enumerating the caller's sequence. A null path is passed on as null.
            var nodePath1 = nodePath as IList<object> ?? nodePath?.ToList();
            var externalCommands = new List<ToolStripItem>();
            if ((view & BrowseNodesFormViews.NodeCommand) != 0)
                return externalCommands;
            // Standard command
            ToolStripItem editCommand = null;
            if (CreateEditContextMenuItemFunction != null)
            {
                // A delegate may return null, which simply omits the edit item.
                editCommand = CreateEditContextMenuItemFunction(nodePath1, isManual, browsePresentationHost);
            }

            if (editCommand != null)
            {
                externalCommands.Add(editCommand);
            }

            // External commands
            var externalCommands2 = CreateExternalCommandContextMenuItemsFunction(nodePath1, isManual, browsePresentationHost);
            // Concat followed by ToList builds a new list, so the default item appended below goes
            // after the external items. A null result from the external delegate makes Concat
            // throw ArgumentNullException.
            externalCommands = externalCommands.Concat(externalCommands2).ToList();
            if ((view & BrowseNodesFormViews.List) != 0)
            {
                // Standard commands
                ToolStripItem standardCommand = null;
                if (CreateDefaultContextMenuItemFunction != null)
                {
                    // A null return here omits the default item, just as with the edit item.
                    standardCommand = CreateDefaultContextMenuItemFunction(nodePath1, isManual, browsePresentationHost);
                }

                if (standardCommand != null)
                {
                    externalCommands.Add(standardCommand);
                }
            }

            return externalCommands;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
