/*
 * Runs a modal node-browsing dialog. Each run copies settings from an IBrowseSupport object into
 * one BrowseNodesForm, shows that form, and lets subclasses read results only when the user
 * confirms with OK. The support object starts as a DefaultBrowseSupport, which subclasses may swap
 * through BrowseSupport. The support object is disposed along with the dialog.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Forms.Facets;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Testing;
using BriviNex.UnitTestLib.Testers;

// ReSharper disable all
namespace BriviNex.BaseLib.Forms.Browsing.Generalized.Internal
{

#region Design time support

[Designable]

[Tester(typeof(DefaultCtorTester))]

#endregion
[ComVisible(false)]
[Description("Displays a dialog with various nodes from which the user can select.")]
[ToolboxItem(false)]
public class BrowseDialog : SizableCommonDialog
{
    #region Constructor and destructor

    // this constructors is here intentionally (not implicit) just so that it is visible
    // we support objects created both at run time or at design time.
    // therefore ctor cannot require any compile-time nor design-time resource
    // otherwise an exception will be thrown at designer.
    public BrowseDialog()
    {
        Construct();
    }

    /// <summary>
    /// The container argument is checked before Construct runs, so a null container fails before
    /// any component is created.
    /// </summary>
    public BrowseDialog([NotNull] IContainer container)
    {
        Always.RequiresNotNull(container, nameof(container));
        Construct();
        // Added after Construct, so the container receives a fully initialized dialog and disposes
        // it with its other components.
        container.Add(this);
    }

    #endregion Constructor and destructor

    #region Private fields

    /// <summary>
    /// Set in Construct and never null afterwards, because the BrowseSupport setter rejects null.
    /// Dispose relies on this and dereferences it unconditionally.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private IBrowseSupport _browseSupport;

    [CanBeNull]
    private IContainer components;

    /// <summary>
    /// One form instance is reused for every run, and SetupForm overwrites its settings each time.
    /// </summary>
    [NotNull]
    private readonly BrowseNodesForm _browseNodesForm = new BrowseNodesForm();

    #endregion Private fields

    #region Protected properties

    [NotNull]
    protected IBrowseSupport BrowseSupport
    {
        get { return _browseSupport; }
        set
        {
            Always.RequiresNotNull(value, nameof(value));
            _browseSupport = value;
        }
    }

    #endregion Protected properties

    #region Protected methods

    [NotNull]
    protected virtual IFacetProvider<InspectorFacet> CreateInspectorFacetProvider()
    {
        var result =
            new ContentToInspectorFacetProvider(new AttributedFacetProvider<IContent>(), "Info");
        return result;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
            components.Dispose();
        _browseSupport.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Called only after the form returns OK. The base version only validates its argument, so
    /// subclasses override it to read selections from the form.
    /// </summary>
    protected virtual void RetrieveResults([NotNull] BrowseNodesForm browseNodesForm)
    {
        Always.RequiresNotNull(browseNodesForm, nameof(browseNodesForm));
    }

    protected override bool RunDialog(IntPtr hwndOwner)
    {
        // Setup is repeated on every run, so changes made to BrowseSupport between runs take
        // effect.
        SetupForm(_browseNodesForm, AppearanceNeedsRefresh);
        // Any result other than OK, such as Cancel, returns false without reading results.
        if (_browseNodesForm.ShowDialog(hwndOwner) != DialogResult.OK)
            return false;
        RetrieveResults(_browseNodesForm);
        return true;
    }

    protected virtual void SetupForm([NotNull] BrowseNodesForm browseNodesForm, bool refreshAppearance)
    {
        Always.RequiresNotNull(browseNodesForm, nameof(browseNodesForm));

        // Browseable, the presentations and the options are newly created by the support object on
        // each run, while the remaining settings are copied as values.
        browseNodesForm.Browseable = BrowseSupport.CreateBrowseable();

        // MultiSelect
        browseNodesForm.MultiSelect = BrowseSupport.MultiSelect;

        // CurrentPath
        browseNodesForm.CurrentPath = BrowseSupport.CurrentPath;

        // MinimumLevel
        browseNodesForm.MinimumLevel = BrowseSupport.MinimumLevel;

        // SelectableFilter
        browseNodesForm.SelectableFilter =
            new Predicate<object>(BrowseSupport.SelectableFilter);

        // NodePresentation
        browseNodesForm.NodePresentation = BrowseSupport.CreateNodePresentation();

        // BrowseNodesForm.SelectedNodePaths
        browseNodesForm.SelectedNodePaths = BrowseSupport.SelectedNodePaths;

        // BrowseNodesForm.TerminalNodePlace
        browseNodesForm.TerminalNodePlace = BrowseSupport.TerminalNodePlace;

        // BrowsePresentation
        browseNodesForm.BrowsePresentation = BrowseSupport.CreateBrowsePresentation();

        // Options
        browseNodesForm.Options = BrowseSupport.CreateControlOptions();

        // ShowInspectorPanel
        browseNodesForm.ShowInspectorPanel = false;

        // StartPosition
        browseNodesForm.StartPosition = refreshAppearance
            ? FormStartPosition.WindowsDefaultLocation
            : FormStartPosition.Manual;
    }

    #endregion Protected methods

    #region Private methods

    private void Construct()
    {
        // Creates the components container that Dispose(true) later releases.
        InitializeComponent();
        _browseSupport = new DefaultBrowseSupport();
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
        components = new Container();
    }

    #endregion Windows Form Designer generated code

    #endregion Private methods
}

}
