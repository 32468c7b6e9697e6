using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Browsing.Generalized;
using BriviNex.BaseLib.Forms.Browsing.Parts;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{

/// <summary>
/// Encapsulates default behavior for <see cref="BrowseNodesForm"/> when browsing the file system.
/// </summary>
[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
// ncrunch: no coverage start
internal partial class FileSystemBrowseSupport : IBrowseSupport, IDisposable
{
    /// <summary>
    /// Initializes a new instance of this class.
    /// </summary>
    /// <param name="mode">
    /// Mode of browsing.
    /// </param>
    /// <param name="inputs">
    /// Inputs of the browse.
    /// </param>
    /// <param name="inputsOutputs">
    /// Inputs and outputs of the browse.
    /// </param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public FileSystemBrowseSupport([NotNull] FileSystemBrowseMode mode, [NotNull] FileSystemBrowseInputs inputs,
        [NotNull] FileSystemBrowseInputsOutputs inputsOutputs)
    {
        // All three arguments must be non-null. The setters are private and only assigned here, so
        // these values back the ObjectInvariant for the object's whole life.
        ContractUtils.RequiresNotNull(mode, nameof(mode));
        ContractUtils.RequiresNotNull(inputs, nameof(inputs));
        ContractUtils.RequiresNotNull(inputsOutputs, nameof(inputsOutputs));

        Inputs = inputs;
        InputsOutputs = inputsOutputs;
        Mode = mode;
    }

    /// <summary>
    /// Dispose(bool) only sets _disposed, so the finalizer releases nothing.
    /// </summary>
    ~FileSystemBrowseSupport()
    {
        // Finalizer calls Dispose(false)
        Dispose(false);
    }

    /// <summary>
    /// Gets the inputs to this object.
    /// </summary>
    [NotNull]
    public FileSystemBrowseInputs Inputs { get; private set; }

    /// <summary>
    /// Gets the inputs and outputs to this object.
    /// </summary>
    [NotNull]
    public FileSystemBrowseInputsOutputs InputsOutputs { get; private set; }

    /// <summary>
    /// Gets the mode of browsing.
    /// </summary>
    [NotNull]
    public FileSystemBrowseMode Mode { get; private set; }

    #region IBrowseSupport Members

    /// <summary>
    /// Gets the node path for the node that should be current at the time the <see cref="BrowseNodesForm"/>
    /// is shown.
    /// </summary>
    public IEnumerable<object> CurrentPath
    {
        // Rebuilt from InputsOutputs.CurrentInfo on every read, so it reflects that value at the
        // moment of reading.
        get { return MakeNodePath(InputsOutputs.CurrentInfo); }
    }

    /// <summary>
    /// Gets the minimum level at which the top level of the tree in the <see cref="BrowseNodesForm"/>
    /// may appear.
    /// </summary>
    // ncrunch: no coverage start
    public int MinimumLevel
    {
        // ReSharper disable once ConvertToAutoProperty
        get { return 1; }
    }
    // ncrunch: no coverage end

    /// <summary>
    /// Gets a value indicating whether the user can select more than one node in the list.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    public bool MultiSelect
    {
        // The same value also decides ShowSelectedNodesList in CreateControlOptions, so the
        // selected-nodes list only appears when several nodes may be picked.
        get { return Mode.MultiSelect; }
    }

    /// <summary>
    /// Gets a collection of node paths of selected nodes that becomes the state of the
    /// <see cref="BrowseNodesForm" /> when the form is closed.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    public IEnumerable<IEnumerable<object>> SelectedNodePaths
    {
        // Always empty whatever the mode, so nothing is preselected through this property.
        get { return Enumerable.Empty<IEnumerable<object>>(); }
    }

    /// <summary>
    /// Gets the preferred place for terminal nodes.
    /// </summary>
    public BrowseTerminalNodePlace TerminalNodePlace
    {
        // Terminal nodes are placed in the tree when possible. This pairs with
        // ShowTreeWithBranches and ShowListWithLeaves below.
        get { return BrowseTerminalNodePlace.PreferTree; }
    }

    /// <summary>
    /// Creates an instance of an object that provides presentation for the form.
    /// </summary>
    /// <returns>
    /// Instance of an object that provides presentation for the form.
    /// </returns>
    public IBrowsePresentation CreateBrowsePresentation()
    {
        return new FileSystemBrowsePresentation();
    }

    /// <summary>
    /// Creates the control options for <see cref="BrowseNodesControl"/> that is the major part
    /// of the <see cref="BrowseNodesForm"/>.
    /// </summary>
    /// <returns>
    /// The control options.
    /// </returns>
    public BrowseNodesControlOptions CreateControlOptions()
    {
        // The tree always shows branches and the list always shows leaves. Branches appear in the
        // list only when Mode.ShowListBranches is set. The add and delete buttons appear only when
        // Mode.ManualNodes is set, so a plain file browse cannot create or remove entries.
        return new BrowseNodesControlOptions
        {
            ShowTreeWithBranches = true,
            ShowListWithLeaves = true,
            ShowListWithBranches = Mode.ShowListBranches,
            ShowSelectedNodesList = MultiSelect,
            ShowBranchesFilter = false,
            ShowLeavesFilter = false,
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
            ShowNumberOfChildrenInNodesTree = false,
            ToolBarLocation = BrowseNodesToolBarLocation.TopOnForm,
            BranchesFilterLocation = BrowseNodesFilterLocation.Top,
            LeavesFilterLocation = BrowseNodesFilterLocation.Top,
            ListAllowAllViews = true,
            SelectedListAllowAllViews = true,
            SelectedHeaderStyle = ColumnHeaderStyle.None,
            ExpandFirstLevelAfterShowForm = false,
            UpdateNodeInformationFromNodesTree = true,
            UpdateNodeInformationFromNodesList = true,
            UpdateNodeInformationFromSelectedList = true,
            EagerlyDeterminePresenceOfChildBranches = true,
            EagerlyDeterminePresenceOfChildLeaves = true,
            BranchesFilterGridHeight = 66,
            LeavesFilterGridHeight = 66,
            TreeBoxWidth = -40,
            ListBoxWidth = -60,
            TreeBoxMinimumWidth = 70,
            ListBoxMinimumWidth = 50,
            SelectedListBoxMinimumHeight = 96,
            NodeInformationBoxHeight = 120
        };
    }

    /// <summary>
    /// Applies a filter to a node to determine whether it is selectable by the user.
    /// </summary>
    /// <param name="node">
    /// Node to be filtered.
    /// </param>
    /// <returns>
    /// <c>true</c> if the node is selectable; <c>false</c> otherwise.
    /// </returns>
    public bool SelectableFilter(object node)
    {
        // When directories may be selected, every node is accepted without being cast or
        // inspected.
        if (Mode.AllowSelectDirectories)
            return true;
// ReSharper disable once PossibleNullReferenceException
        var fileSystemInfo = (System.IO.FileSystemInfo)node;
        // Otherwise the node must be a FileSystemInfo: another type throws InvalidCastException
        // and null throws NullReferenceException. Only entries whose Directory attribute bit is
        // clear, that is files, are selectable.
        return (fileSystemInfo.Attributes & System.IO.FileAttributes.Directory) == 0;
    }

    #region [Support] Dispose Pattern Implementation

    /// <summary>
    /// Calls Dispose(true) and then suppresses finalization, so the finalizer does not run a second
    /// pass after an explicit dispose.
    /// </summary>
    public void Dispose()
    {
        // Single call to the virtual method in base class, the value "true" indicates disposing managed resources
        Dispose(true);
        // No finalization is necessary when we've been disposed already
        System.GC.SuppressFinalize(this);
    }

    /// <summary>
    /// This object has been disposed?
    /// </summary>
    private bool _disposed;

    /// <summary>
    /// Disposes the object, if it has not yet been disposed.
    /// </summary>
    /// <param name="disposing">true if releasing also managed resources; false otherwise. Normally, this is true.</param>
    protected virtual void Dispose(bool disposing)
    {
        // This guard makes repeated calls harmless: only the first call flips the flag.
        if (!_disposed)
        {
            _disposed = true;
        }
    }

    #endregion

    /// <inheritdoc />
    public bool ShowAnyComputer
    {
        // Tied to Mode.ManualNodes, the same switch that shows the add and delete buttons.
        get { return Mode.ManualNodes; }
    }
    #endregion

    /// <summary>
    /// These checks mirror the null checks in the constructor.
    /// </summary>
    [System.Diagnostics.Contracts.ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        System.Diagnostics.Contracts.Contract.Invariant(Inputs != null);
        System.Diagnostics.Contracts.Contract.Invariant(InputsOutputs != null);
        System.Diagnostics.Contracts.Contract.Invariant(Mode != null);
    }
}

// ncrunch: no coverage end

}
