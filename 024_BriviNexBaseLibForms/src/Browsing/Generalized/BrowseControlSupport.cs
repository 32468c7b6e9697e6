using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Generalized
{
/// <summary>
/// Forms the browse support used by the browse control.
/// Allows to affect the #BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesControlOptions, by setting
/// the #ControlKind property of this class.
/// </summary>
[ComVisible(false)]
public sealed class BrowseControlSupport : IBrowseSupport, IDisposable
{
    #region Construction

    /// <summary>
    /// A constructor.
    /// </summary>
    public BrowseControlSupport([NotNull] IBrowseSupport baseBrowseSupport, BrowseControlKinds controlKind)
    {
        Diagnostics.Always.RequiresNotNull(baseBrowseSupport, nameof(baseBrowseSupport));

        BaseBrowseSupport = baseBrowseSupport;
        ControlKind = controlKind;
    } // BrowseControlSupport

    #endregion

    /// <summary>
    /// Base browse support.
    /// </summary>
    [NotNull]
    public IBrowseSupport BaseBrowseSupport { get; private set; }

    /// <summary>
    /// Indicates the kind of browse control to be created (e.g. compact control / maximal control).
    /// </summary>
    public BrowseControlKinds ControlKind { get; set; }

    /// <summary>
    /// A function that returs an external command context menu that will be added to the context menu of the leaves view.
    /// </summary>
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    [NotNull]
    public Func<IEnumerable<object>, bool, IBrowsePresentationHost, IEnumerable<ToolStripItem>> CreateExternalCommandContextMenuItemsFunction { get; set; }
        = (nodePath, isManual, browsePresentationHost) => Enumerable.Empty<ToolStripItem>();

    /// <summary>
    /// A function that returs a default (producing) command context menu; this will be actually the single entry in the
    /// context menu of the leaves view.
    /// </summary>
    [CanBeNull]
    public Func<IEnumerable<object>, bool, IBrowsePresentationHost, ToolStripItem> CreateDefaultContextMenuItemFunction { get; set; }

    /// <summary>
    /// A function that returs an Edit context menu item; this will be actually the item in the context menu at the top of the leaves view,
    /// just above the #ExternalCommandContextMenuItems.
    /// </summary>
    [CanBeNull]
    public Func<IEnumerable<object>, bool, IBrowsePresentationHost, ToolStripItem> CreateEditContextMenuItemFunction { get; set; }

    #region IBrowseSupport Members

    /// <summary>
    /// Returns the described tree top-down path.
    /// </summary>
    public IEnumerable<object> CurrentPath => BaseBrowseSupport.CurrentPath;

    /// <summary>
    /// Indicates the minimum number of nodes that must be selected for a #SelectableFilter operation to return
    /// true (usually set to 1).
    /// </summary>
    public int MinimumLevel => BaseBrowseSupport.MinimumLevel;

    /// <summary>
    /// Indicates if the browse user can select multiple nodes in the dialog.
    /// The value will be passed into the multiple-select property of the browse dialog.
    /// </summary>
    public bool MultiSelect => BaseBrowseSupport.MultiSelect;

    /// <summary>
    /// Top-down node paths of the nodes already selected, if any.
    /// </summary>
    public IEnumerable<IEnumerable<object>> SelectedNodePaths => BaseBrowseSupport.SelectedNodePaths;

    /// <summary>
    /// Tells where terminal nodes should initially be shown - in list, or in tree.
    /// </summary>
    public BrowseTerminalNodePlace TerminalNodePlace => BaseBrowseSupport.TerminalNodePlace;

    /// <summary>
    /// Creates an IBrowseable object.
    /// </summary>
    public IBrowseable CreateBrowseable()
    {
        return BaseBrowseSupport.CreateBrowseable();
    } // CreateBrowseable

    /// <summary>
    /// Creates an IBrowsePresentation object.
    /// </summary>
    public IBrowsePresentation CreateBrowsePresentation()
    {
        return BaseBrowseSupport.CreateBrowsePresentation();
    } //CreateBrowsePresentation

    /// <summary>
    /// Creates a BrowseNodesControlOptions object.
    /// </summary>
    public BrowseNodesControlOptions CreateControlOptions()
    {
        // Determine various parts of the browse control and force the base support to create corresponding options.

        bool createTree = ((ControlKind & BrowseControlKinds.Tree) != 0);
        bool createList = ((ControlKind & BrowseControlKinds.List) != 0);
        bool createControls = ((ControlKind & BrowseControlKinds.Controls) != 0);

        // Turn on the tree always if list is off
        if ((!createTree) && (!createList))
            createTree = true;

        // The base options are adjusted in place below; the "or" steps can only switch a part on
        // and the "and" steps can only switch it off, so their order matters.
        var controlOptions = BaseBrowseSupport.CreateControlOptions();
        //
        // Forced logic, "required" options
        //
        controlOptions.PlaceRightStatusControlsInToolBar = true;
        controlOptions.ShowStatusBar = false;  //-- status bar is unsuited for a browse control
        //
        // Requested logic, "minimal" options
        //
        // Note the BaseControlSupport creates the tree with leaves pre-set with either false or true, and
        // in the case of true it always forces both.
        controlOptions.ShowTreeWithLeaves |= createTree && (!createList);
        // always turn off if tree control not wanted
        controlOptions.ShowTreeWithLeaves &= createTree;
        controlOptions.ShowTreeWithBranches &= createTree;
        controlOptions.ShowTreeLabel = false;
        //
        controlOptions.ShowListWithLeaves &= createList;
        // Note that BaseControlSupport creates the list with branches always true.
        controlOptions.ShowListWithBranches |= createList && (!createTree);
        // Applied after the "or" so a list that was not requested is always hidden.
        controlOptions.ShowListWithBranches &= createList;
        controlOptions.ShowListLabel = false;

        if (!createControls)
        {
            // Without controls every toolbar, label, filter and info part is hidden, which leaves
            // only the tree and list views.
            controlOptions.ShowToolBar = false;
            controlOptions.ShowTreeLabel = false;
            controlOptions.ShowTreeExpandAndShowThisLevelButtons = false;
            controlOptions.ShowListLabel = false;
            controlOptions.ShowListViewButton = false;  // as we force it
            controlOptions.ShowBranchesFilter = false;
            controlOptions.ShowLeavesFilter = false;
            controlOptions.ShowSelectedNodesList = false;
            controlOptions.ShowNodeInformationBox = false;  // as we set in the default presentation
            controlOptions.ShowErrorsBox = false;  // browse control users usually have a better way to show errors
            controlOptions.ShowStatusBar = false;
        } // if

        controlOptions.AutoSetFocusedFirstNodeInListView = false;  // not suited for a browse control

        return controlOptions;
    } // CreateControlOptions

    /// <summary>
    /// Creates an INodePresentation object.
    /// </summary>
    public INodePresentation CreateNodePresentation()
    {
        // Wraps the base node presentation so context menus get the commands assembled by
        // GetExternalCommands.
        return new NodePresentationWithExternalCommands(BaseBrowseSupport.CreateNodePresentation(), GetExternalCommands);
    } //CreateNodePresentation

    /// <summary>
    /// Releases all resources used by this object.
    /// </summary>
    public void Dispose()
    {
        // The wrapped support is disposed with this object, so the caller must not reuse or
        // separately dispose it.
        BaseBrowseSupport.Dispose();
    } // Dispose

    #endregion IBrowseSupport Members

    #region Other Methods

    /// <summary>
    /// Filters the nodes accepted by the control, by delegating to the base browse support.
    /// </summary>
    /// <param name="node">A node to be checked.</param>
    /// <returns>True if the node is eligible for selecting/expanding or false otherwise.</returns>
    public bool SelectableFilter(object node)
    {
        Diagnostics.Always.RequiresNotNull(node, nameof(node));

        return BaseBrowseSupport.SelectableFilter(node);
    } // SelectableFilter

    /// <summary>
    /// Returns external commands for the list view's context menu.
    /// </summary>
    /// <param name="nodePath">Top-down path of the node.</param>
    /// <param name="isManual">True if we are in manual mode.</param>
    /// <param name="view">The view the commands are requested for.</param>
    /// <param name="browsePresentationHost">The browse presentation host.</param>
    /// <returns>The context menu items.</returns>
    [NotNull]
    private IEnumerable<ToolStripItem> GetExternalCommands(
        [NotNull] IEnumerable<object> nodePath, bool isManual, BrowseNodesFormViews view,
        [NotNull] IBrowsePresentationHost browsePresentationHost)
    {
        // Evaluate
        IList<object> nodePathList = (nodePath as IList<object>) ?? nodePath?.ToList();

        // Create commands
        var commandList = new List<ToolStripItem>();

        // Skip the rest if in the Node view
        if ((view & BrowseNodesFormViews.NodeCommand) != 0)
            return commandList;

        // Create Edit context menu item
        ToolStripItem editContextMenuItem = null;
        // The Edit item is always added first, then the external commands, and the default item
        // last, only in the list view.
        if (CreateEditContextMenuItemFunction != null)
            editContextMenuItem = CreateEditContextMenuItemFunction(nodePathList, isManual, browsePresentationHost);

        // Add editContextMenuItem
        if (editContextMenuItem != null)
            commandList.Add(editContextMenuItem);

        // Create external command context menu item
        IEnumerable<ToolStripItem> externalCommandContextMenuItems =
            CreateExternalCommandContextMenuItemsFunction(nodePathList, isManual, browsePresentationHost);

        // Add externalCommandContextMenuItems
        commandList = commandList.Concat(externalCommandContextMenuItems).ToList();

        // Skip the rest if not in the list view
        if ((view & BrowseNodesFormViews.List) == 0)
            return commandList;

        // Create default context menu item
        ToolStripItem defaultContextMenuItem = null;
        if (CreateDefaultContextMenuItemFunction != null)
            defaultContextMenuItem = CreateDefaultContextMenuItemFunction(nodePathList, isManual, browsePresentationHost);

        // Add defaultContextMenuItem
        if (defaultContextMenuItem != null)
            commandList.Add(defaultContextMenuItem);

        // Return the command list
        return commandList;
    } // GetExternalCommands

    #endregion Other Methods

    #region Invariant Assertion

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    } // ObjectInvariant

    #endregion Invariant Assertion

} // BrowseControlSupport

} // BriviNex.BaseLib.Forms.Browsing.Generalized
