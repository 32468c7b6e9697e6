/*
 * Wraps another IBrowseSupport and forwards every member to it except CreateControlOptions, which
 * trims the wrapped support's control options to the panes and chrome chosen by the ControlKind
 * flags. The wrapped support is fixed at construction. ControlKind can be changed at any time and
 * is read on each CreateControlOptions call, so a change only affects option sets created
 * afterwards.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Browsing.Parts;

namespace BriviNex.BaseLib.Forms.Browsing.Generalized
{
/// <summary>
/// Adapts the base browse support so that only the parts selected by the control kind are shown,
/// to make it more suitable for embedding into lightweight GUI controls.
/// </summary>
[ComVisible(false)]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
public sealed class BrowseControlSupport : IBrowseSupport
{
    /// <summary>
    /// Set once by the constructor through the private setter; ObjecxtInvariant requires it to stay
    /// non-null.
    /// </summary>
    [NotNull]
    public IBrowseSupport BaseBrowseSupport { get; private set; }

    /// <summary>
    /// Flag combination of Tree, List and Controls; when neither Tree nor List is set,
    /// CreateControlOptions treats it as Tree alone.
    /// </summary>
    public BrowseControlKinds ControlKind { get; set; }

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

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public BrowseControlSupport([NotNull] IBrowseSupport baseBrowseSupport, BrowseControlKinds controlKind)
    {
        // Checked before it is stored, so BaseBrowseSupport is never assigned null and the
        // invariant holds from construction on.
        baseBrowseSupport.RequiresNotNull(nameof(baseBrowseSupport));
        BaseBrowseSupport = baseBrowseSupport;
        ControlKind = controlKind;
    }

    public IBrowseable CreateBrowseable()
    {
        return this.BaseBrowseSupport.CreateBrowseable();
    }

    public IBrowsePresentation CreateBrowsePresentation()
    {
        return this.BaseBrowseSupport.CreateBrowsePresentation();
    }

    public BrowseNodesControlOptions CreateControlOptions()
    {
        // Each pane option is ANDed with its wanted pane, so an unwanted pane is always off. Tree
        // alone forces ShowTreeWithLeaves on, and List alone forces ShowListWithBranches on, so a
        // single pane still shows both kinds of node. With both panes wanted, all four flags keep
        // the base values. Example: Tree only gives tree leaves true, tree branches as in the
        // base, and both list flags false.
        bool wantsTree = this.ControlKind.HasFlag(BrowseControlKinds.Tree);
        bool wantsList = this.ControlKind.HasFlag(BrowseControlKinds.List);
        bool wantsControls = this.ControlKind.HasFlag(BrowseControlKinds.Controls);
        if (!wantsTree && !wantsList)
        wantsTree = true;

        var controlOptions = this.BaseBrowseSupport.CreateControlOptions();
        controlOptions.ShowTreeWithLeaves = controlOptions.ShowTreeWithLeaves || (wantsTree && !wantsList);
        controlOptions.ShowTreeWithLeaves = controlOptions.ShowTreeWithLeaves && wantsTree;
        controlOptions.ShowTreeWithBranches = controlOptions.ShowTreeWithBranches && wantsTree;
        controlOptions.ShowListWithLeaves = controlOptions.ShowListWithLeaves && wantsList;
        controlOptions.ShowListWithBranches = controlOptions.ShowListWithBranches || (wantsList && !wantsTree);
        controlOptions.ShowListWithBranches = controlOptions.ShowListWithBranches && wantsList;
        // Without the Controls flag, every surrounding element such as the toolbar, labels,
        // filters, info and error boxes and the status bar is hidden, leaving only the node panes.
        if (!wantsControls)
        {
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
        // Cleared for every control kind, regardless of the base options.
        controlOptions.AutoSetFocusedFirstNodeInListView = false;
        return controlOptions;
    }

    public INodePresentation CreateNodePresentation()
    {
        return this.BaseBrowseSupport.CreateNodePresentation();
    }

    public void Dispose()
    {
        // Disposing the wrapper disposes the wrapped support as well, so the wrapped support must
        // not be used after this wrapper is disposed.
        this.BaseBrowseSupport.Dispose();
    }

    public bool SelectableFilter(object node)
    {
        return this.BaseBrowseSupport.SelectableFilter(node);
    }

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjecxtInvariant()
    {
        // The constructor's check and the private setter are what keep this true.
        Contract.Invariant(!(this.BaseBrowseSupport == null));
    }
}

}
