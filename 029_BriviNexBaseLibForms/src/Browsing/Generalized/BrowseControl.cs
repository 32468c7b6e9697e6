/*
 * Hosts one BrowseNodesControl that fills the user control and configures it from a
 * BrowseControlSupport object, which OnBrowseSupportChange gets from the overridable
 * CreateBrowseControlSupport factory. Each change to the inner control runs inside a
 * ModifyBrowseNodesControl using-scope. RefreshAll pushes View and every support-derived setting
 * (browseable source, minimum level, current path, presentations, multi-select, filter, selection,
 * terminal node place, options) in a fixed order. The Kind and View setters react only to real
 * changes, and they skip their refresh between BeginInit and EndInit because EndInit runs
 * RefreshAll afterwards. Many Control properties are redeclared with new only to change their
 * designer attributes while forwarding to the base class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.Forms.Browsing.Generalized
{

/// <summary>
/// A control with various nodes from which the user can select.
/// This control can be configured to serve many different purposes.
/// </summary>
// ReSharper disable ClassCannotBeInstantiated
[Designable]
[System.Runtime.InteropServices.ComVisible(false)]
[ToolboxItem(false)]
[Description("A control with various nodes from which the user can select. This control can be configured to serve many different purposes.")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
// ReSharper restore ClassCannotBeInstantiated
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public partial class BrowseControl : UserControl, ISupportInitialize
{
    /// <summary>
    /// Used both as the DefaultValue of Kind and, by value, as the initializer of _kind, so the
    /// designer serializes Kind only when it differs from TreeAndList; the two must stay equal.
    /// </summary>
    public const BrowseControlKinds DefaultKind = BrowseControlKinds.TreeAndList;
    /// <summary>
    /// Mirrors the initializer of _view and the DefaultValue of View; if they drift apart, the
    /// designer writes or omits View wrongly.
    /// </summary>
    public const View DefaultView = View.Details;

    /// <summary>
    /// Backing field of BrowseControlSupport; in this class it is assigned only from
    /// CreateBrowseControlSupport in OnBrowseSupportChange.
    /// </summary>
    private BrowseControlSupport _browseControlSupport;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    private IBrowseSupport _browseSupport;

    /// <summary>
    /// Starts as an empty sequence rather than null, which the ObjectInvariant check on
    /// _finalCurrentPath requires from construction on.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    private IEnumerable<object> _finalCurrentPath = Enumerable.Empty<object>();
    /// <summary>
    /// Readonly, so the ObjectInvariant requirement that it is non-null holds for the object's
    /// whole life.
    /// </summary>
    [NotNull]
    private readonly object _synchronizeFinalCurrentPath = new object();
    private bool _inCurrentPathChanged;

    /// <summary>
    /// Baseline size compared by ShouldSerializeSize and restored by ResetSize.
    /// </summary>
    private Size _initialSize;

    private bool _inSelectedNodePathsChanged;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private BrowseControlKinds _kind = BrowseControlKinds.TreeAndList;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private View _view = View.Details;

    #region Construction and destruction

    /// <summary>
    /// Creates the control.
    /// </summary>
    public BrowseControl()
    {
        Construct();
    }

    #endregion

    #region Property AccessibleDescription

    /// <summary cref="Control.AccessibleDescription" />
    [Browsable(false)]
    [Localizable(true)]
    [DefaultValue(null)]
    [CanBeNull]
    public new string AccessibleDescription
    {
        // Forwards to Control unchanged; the new declaration exists only to attach
        // Browsable(false), Localizable and DefaultValue for the designer, and the same pattern
        // repeats for the other redeclared Control properties.
        get { return base.AccessibleDescription; }
        set { base.AccessibleDescription = value; }
    }

    #endregion

    #region Property AccessibleName

    /// <summary cref="Control.AccessibleName" />
    [Browsable(false)]
    [Localizable(true)]
    [DefaultValue(null)]
    [CanBeNull]
    public new string AccessibleName
    {
        get { return base.AccessibleName; }
        set { base.AccessibleName = value; }
    }

    #endregion

    #region Property AccessibleRole

    /// <summary cref="Control.AccessibleRole" />
    [Browsable(false)]
    [DefaultValue(AccessibleRole.Default)]
    public new AccessibleRole AccessibleRole
    {
        get { return base.AccessibleRole; }
        set { base.AccessibleRole = value; }
    }

    #endregion

    #region Property AllowDrop

    /// <summary cref="Control.AllowDrop" />
    [Browsable(false)]
    [DefaultValue(false)]
    public new bool AllowDrop
    {
        get { return base.AllowDrop; }
        set { base.AllowDrop = value; }
    }

    #endregion

    #region Property AutoValidate

    /// <summary cref="Control.AutoValidate" />
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    public new AutoValidate AutoValidate
    {
        get { return base.AutoValidate; }
        set { base.AutoValidate = value; }
    }

    #endregion

    #region Property BackColor

    /// <summary cref="Control.BackColor" />
    [Browsable(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    public new Color BackColor
    {
        get { return base.BackColor; }
        set { base.BackColor = value; }
    }

    #endregion

    #region Property BackgroundImage

    /// <summary cref="Control.BackgroundImage" />
    [Browsable(false)]
    [Localizable(true)]
    [DefaultValue(null)]
    [CanBeNull]
    public new Image BackgroundImage
    {
        get { return base.BackgroundImage; }
        set { base.BackgroundImage = value; }
    }

    #endregion

    #region Property BackgroundImageLayout

    /// <summary cref="Control.BackgroundImageLayout" />
    [Browsable(false)]
    [Localizable(true)]
    [DefaultValue(ImageLayout.Tile)]
    public new ImageLayout BackgroundImageLayout
    {
        get { return base.BackgroundImageLayout; }
        set { base.BackgroundImageLayout = value; }
    }

    #endregion

    #region Property BrowseControlSupport

    /// <summary>
    /// Gets the browse control support.
    /// </summary>
    /// <value>
    /// An object implementing the support.
    /// </value>
    [NotNull]
    protected BrowseControlSupport BrowseControlSupport
    {
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        get => _browseControlSupport;
        private set => _browseControlSupport = value;
    }

    #endregion

    #region Property BrowseSupport

    /// <summary>
    /// Gets or sets the object that provides the support of browsing, such as: browseable nodes, event looging, event log display.
    /// </summary>
    [NotNull]
    protected IBrowseSupport BrowseSupport
    {
        get
        {
            // Declares the non-null postcondition of the getter, in line with the NotNull
            // annotation on the property.
            ContractUtils.EnsuresNotNullResult<IBrowseSupport>();

            return default!;
        }
        set
        {
            // Rejects a null support object through RequiresNotNull, so callers must always supply
            // an implementation.
            ContractUtils.RequiresNotNull(value, nameof(value));
        }
    }

    #endregion

    #region Property ContextMenuStrip

    /// <summary cref="Control.ContextMenuStrip" />
    [Browsable(false)]
    [DefaultValue(null)]
    [CanBeNull]
    public new ContextMenuStrip? ContextMenuStrip
    {
        get { return base.ContextMenuStrip; }
        set { base.ContextMenuStrip = value; }
    }

    #endregion

    #region Property Cursor

    /// <summary cref="Control.Cursor" />
    [Browsable(false)]
    [AmbientValue(null)]
    [CanBeNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    public new Cursor? Cursor
    {
        get { return base.Cursor; }
        set { base.Cursor = value; }
    }

    #endregion

    #region Property Font

    /// <summary cref="Control.Font" />
    [Browsable(false)]
    [AmbientValue(null)]
    [Localizable(true)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    public new Font Font
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<Font>();

            return default!;
        }
        // Null is rejected through RequiresNotNull; the InvalidValue attribute records null as
        // invalid with ArgumentNullException, which the InvalidValueDataMemberTester listed on the
        // class works from.
        set { ContractUtils.RequiresNotNull(value, nameof(value)); }
    }

    #endregion

    #region Property ForeColor

    /// <summary cref="Control.ForeColor" />
    [Browsable(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    public new Color ForeColor
    {
        get { return base.ForeColor; }
        set { base.ForeColor = value; }
    }

    #endregion

    #region Property ImeMode

    /// <summary cref="Control.ImeMode" />
    [Browsable(false)]
    [AmbientValue(ImeMode.Inherit)]
    [Localizable(true)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    public new ImeMode ImeMode
    {
        get { return base.ImeMode; }
        set { base.ImeMode = value; }
    }
    #endregion

    #region Property Kind

    /// <summary>
    /// Gets or sets the kind of control.
    /// </summary>
    [Category("Browsing")]
    [Description("Determines whether the browse control contains a tree view, a list view, or both.")]
    [DefaultValue(DefaultKind)]
    [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        typeof(UITypeEditor))]
    public BrowseControlKinds Kind
    {
        get
        {
            return _kind;
        }
        set
        {
            // The old value is captured before assignment so OnKindChange can receive it, and the
            // comparison makes assigning the current value a no-op.
            var oldValue = _kind;
            _kind = value;
            if (_kind != oldValue)
                OnKindChange(oldValue);
        }
    }

    #endregion

    #region Property RecognizeDoubleClickInTree

    /// <summary>
    /// Determines whether a double click in the tree view part will be recognized.
    /// </summary>
    [Category("Browsing")]
    [Description("Determines whether a double click in the tree view part will be recognized.")]
    [DefaultValue(false)]
    public bool RecognizeDoubleClickInTree
    {
        // A plain auto-property: no refresh runs when it changes, which is why RefreshAll and
        // OnKindChange note that it needs none.
        get;
        set;
    }

    #endregion

    #region Property RightToLeft

    /// <summary cref="Control.RightToLeft" />
    [Browsable(false)]
    [AmbientValue(RightToLeft.Inherit)]
    [Localizable(true)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    public new RightToLeft RightToLeft
    {
        get { return base.RightToLeft; }
        set { base.RightToLeft = value; }
    }

    #endregion

    #region Property UseWaitCursor

    /// <summary cref="Control.UseWaitCursor" />
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [DefaultValue(false)]
    public new bool UseWaitCursor
    {
        get { return base.UseWaitCursor; }
        set { base.UseWaitCursor = value; }
    }

    #endregion

    #region Property View

    /// <summary>
    /// Gets or sets the view of the list view.
    /// </summary>
    [Category("Browsing")]
    [Description("Specifies how items are displayed in a list.")]
    [DefaultValue(DefaultView)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    public View View
    {
        get
        {
            return _view;
        }
        set
        {
            // Same pattern as Kind: OnViewChange runs only when the value really differs, e.g.
            // setting Details while already Details does nothing.
            var oldValue = _view;
            _view = value;
            if (_view != oldValue)
                OnViewChange(oldValue);
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Retrieves the current node and puts its string representation into the text box.
    /// </summary>
    public void RetrieveCurrentNode()
    {
        // Routes the public call to the virtual overload with FinalCurrentPath, so a subclass
        // changes the behaviour by overriding RetrieveCurrentNode(IEnumerable<object?>).
        RetrieveCurrentNode(FinalCurrentPath);
    }

    #endregion

    #region Event BrowseFailure

    /// <summary>
    /// Indicates that a failure has occurred during browsing.
    /// </summary>
    [Category("Browsing")]
    [Description("Indicates that a failure has occurred during browsing.")]
    [field: NonSerialized]
    public event FailureEventHandler? BrowseFailure;
    #endregion

    #region Event CurrentNodeChanged

    /// <summary>
    /// Occurs when the current node changes.
    /// </summary>
    [Category("Browsing")]
    [Description("Occurs when the current node changes.")]
    [field: NonSerialized]
    public event EventHandler? CurrentNodeChanged;
    #endregion

    #region Event NodeDoubleClick

    /// <summary>
    /// Occurs when a node is double-clicked.
    /// </summary>
    [Category("Browsing")]
    [Description("Occurs when a node is double-clicked.")]
    [field: NonSerialized]
    public event EventHandler? NodeDoubleClick;
    #endregion

    #region Event SelectionChanged

    /// <summary>
    /// Occurs when the selection set changes.
    /// </summary>
    [Category("Browsing")]
    [Description("Occurs when the selection set changes.")]
    [field: NonSerialized]
    public event EventHandler? SelectionChanged;
    #endregion

    #region Implementation of ISupportInitialize

    /// <summary cref="ISupportInitialize.BeginInit">
    /// <para>Implementation of <b>ISupportInitialize</b> interface.</para>
    /// </summary>
    public void BeginInit()
    {
        // From here until EndInit, OnKindChange and OnViewChange return before touching
        // browseNodes.
        Initializing = true;
    }

    /// <summary cref="ISupportInitialize.EndInit">
    /// <para>Implementation of <b>ISupportInitialize</b> interface.</para>
    /// </summary>
    public void EndInit()
    {
        // The flag is cleared before RefreshAll so that property changes after initialization
        // refresh immediately again; RefreshAll then applies everything deferred while
        // Initializing was true.
        Initializing = false;
        RefreshAll();
    }

    #endregion

    #region Private and protected properties and methods

    /// <summary>
    /// Gets a value indicating whether the control being initialized.
    /// </summary>
    /// <value>
    /// <b>True</b> if the control is being initialized.
    /// </value>
    /// <remarks>
    /// <para>This property supports the .NET Framework infrastructure and is not intended to be used directly from your code.</para>
    /// </remarks>
    protected bool Initializing
    {
        // Changed only by BeginInit and EndInit through the private setter, so no other property
        // change can end the initialization phase early.
        get;
        // Must be independent from other properties
        private set;
    }

    /// <summary>
    /// Creates an instance of a control browse support object.
    /// </summary>
    /// <returns>
    /// Created instance.
    /// </returns>
    [NotNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    protected virtual BrowseControlSupport CreateBrowseControlSupport()
    {
        // Declares a non-null postcondition for the factory; OnBrowseSupportChange stores its
        // result in BrowseControlSupport, which the invariant requires to be non-null.
        ContractUtils.EnsuresNotNullResult<IBrowseSupport>();

        return default!;
    }

    /// <summary>
    /// Releases unmanaged and - optionally - managed resources.
    /// </summary>
    /// <param name="disposing">
    /// <b>True</b> to release both managed and unmanaged resources; <b>false</b> to release only unmanaged resources.
    /// </param>
    protected override void Dispose(bool disposing)
    {
        // components is disposed only on the managed path (disposing true), while _browseSupport
        // is disposed on both paths before base.Dispose runs.
        if (disposing)
        {
            if (components != null)
                components.Dispose();
        }

        _browseSupport.Dispose();

        base.Dispose(disposing);
    }

    /// <summary>
    /// Refreshes all child controls of the browse control.
    /// </summary>
    protected void RefreshAll()
    {
        // The outer scope wraps the whole sequence; each Refresh* call below opens its own nested
        // ModifyBrowseNodesControl scope on the same control.
        using (new ModifyBrowseNodesControl(browseNodes))
        {
            // No need to refresh: Kind
            // No need to refresh: RecognizeDoubleClickInTree
            browseNodes.NodesListViewView = View;
            // No need to refresh: components

            RefreshBrowseable();
            // Order matters for maintainers: the browseable source and minimum level are assigned
            // before the current path, presentations, multi-select, filter, selection and terminal
            // place, and the control options are assigned last.
            RefreshMinimumLevel();
            RefreshFinalCurrentPath();
            RefreshNodePresentation();
            RefreshMultiSelect();
            RefreshSelectableFilter();
            RefreshSelectedNodePaths();
            RefreshTerminalNodePlace();
            RefreshBrowsePresentation();
            RefreshControlOptions();
        }
    }

    /// <summary>
    /// Refreshes the browseable property.
    /// </summary>
    protected void RefreshBrowseable()
    {
        // Each Refresh* method first returns when no support object exists, so it can be called
        // before OnBrowseSupportChange has run without touching browseNodes.
        if (ObjectUtilities.IsNull(BrowseControlSupport))
            return;

        // The own scope lets this method be called on its own as well as from RefreshAll; the
        // browseable object is created anew on each refresh instead of being reused.
        using (new ModifyBrowseNodesControl(browseNodes))
            browseNodes.Browseable = BrowseControlSupport.CreateBrowseable();
    }

    /// <summary>
    /// Refreshes the browse presentation property.
    /// </summary>
    protected void RefreshBrowsePresentation()
    {
        if (ObjectUtilities.IsNull(BrowseControlSupport))
            return;

        // The presentation may be null, since IBrowseSupport marks CreateBrowsePresentation as
        // CanBeNull, and that value is assigned as it is.
        using (new ModifyBrowseNodesControl(browseNodes))
            browseNodes.BrowsePresentation = BrowseControlSupport.CreateBrowsePresentation();
    }

    /// <summary>
    /// Refreshes control options.
    /// </summary>
    protected void RefreshControlOptions()
    {
        if (ObjectUtilities.IsNull(BrowseControlSupport))
            return;

        // Also called by OnKindChange, because the options depend on the ControlKind that
        // OnKindChange copies into the support object first.
        using (new ModifyBrowseNodesControl(browseNodes))
            browseNodes.Options = BrowseControlSupport.CreateControlOptions();
    }

    /// <summary>
    /// Refreshes the MinimumLevel property.
    /// </summary>
    protected void RefreshMinimumLevel()
    {
        if (ObjectUtilities.IsNull(BrowseControlSupport))
            return;

        // Copies the value rather than creating an object, unlike the Create* based refreshes.
        using (new ModifyBrowseNodesControl(browseNodes))
            browseNodes.MinimumLevel = BrowseControlSupport.MinimumLevel;
    }

    /// <summary>
    /// Refreshes the MultiSelect property.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Multi")]
    protected void RefreshMultiSelect()
    {
        if (ObjectUtilities.IsNull(BrowseControlSupport))
            return;

        // Taken from the support object's MultiSelect, which IBrowseSupport exposes read-only.
        using (new ModifyBrowseNodesControl(browseNodes))
            browseNodes.MultiSelect = BrowseControlSupport.MultiSelect;
    }

    /// <summary>
    /// Refreshes the node presentation property.
    /// </summary>
    protected void RefreshNodePresentation()
    {
        if (ObjectUtilities.IsNull(BrowseControlSupport))
            return;

        // As with the browse presentation, a null from CreateNodePresentation is passed through.
        using (new ModifyBrowseNodesControl(browseNodes))
            browseNodes.NodePresentation = BrowseControlSupport.CreateNodePresentation();
    }

    /// <summary>
    /// Refreshes the selectable filter property.
    /// </summary>
    protected void RefreshSelectableFilter()
    {
        if (ObjectUtilities.IsNull(BrowseControlSupport))
            return;

        // Assigns the SelectableFilter member of the support object; per IBrowseSupport a null
        // node yields false.
        using (new ModifyBrowseNodesControl(browseNodes))
            browseNodes.SelectableFilter = BrowseControlSupport.SelectableFilter;
    }

    /// <summary>
    /// Refreshes the terminal node property.
    /// </summary>
    protected void RefreshTerminalNodePlace()
    {
        if (ObjectUtilities.IsNull(BrowseControlSupport))
            return;

        // Copies the support object's TerminalNodePlace into the inner control.
        using (new ModifyBrowseNodesControl(browseNodes))
            browseNodes.TerminalNodePlace = BrowseControlSupport.TerminalNodePlace;
    }

    /// <summary>
    /// Retrieves the current node.
    /// </summary>
    /// <param name="currentPath">
    /// Path to current node.
    /// </param>
    /// <remarks>
    /// <p>You may need to override this method to provide the desired behavior.</p>
    /// </remarks>
    protected virtual void RetrieveCurrentNode([NotNull] IEnumerable<object?> currentPath)
    {
        // Only the base check that the path is non-null runs here; subclasses supply the behaviour
        // by overriding.
        ContractUtils.RequiresNotNull(currentPath, nameof(currentPath));
    }

    /// <summary>
    /// Retrieves the selected nodes.
    /// </summary>
    /// <param name="selectedNodePaths">
    /// Paths to selected nodes.
    /// </param>
    /// <remarks>
    /// <p>You may need to override this method to provide the desired behavior.</p>
    /// </remarks>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
    protected virtual void RetrieveSelection([NotNull] IEnumerable<IEnumerable<object?>> selectedNodePaths)
    {
        // Override point for reacting to the selected node paths; the base version only checks
        // that the argument is non-null.
        ContractUtils.RequiresNotNull(selectedNodePaths, nameof(selectedNodePaths));
    }

    /// <summary>
    /// Resets the size to initial size.
    /// </summary>
    protected void ResetSize()
    {
        // Follows the WinForms Reset<Property> convention, so the designer's Reset command for
        // Size goes back to _initialSize.
        Size = _initialSize;
    }

    /// <summary>
    /// Determines whether the size property should be serialized.
    /// </summary>
    protected bool ShouldSerializeSize()
    {
        // Follows the ShouldSerialize<Property> convention: Size is written to designer code only
        // when it differs from _initialSize.
        return Size != _initialSize;
    }

    /// <summary>
    /// Private path that the public RetrieveCurrentNode passes on; the getter declares a non-null
    /// result and the setter rejects null.
    /// </summary>
    [NotNull]
    private IEnumerable<object> FinalCurrentPath
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<IEnumerable<object>>();

            return default!;
        }
        set { ContractUtils.RequiresNotNull(value, nameof(value)); }
    }
    #endregion

    #region Private event handlers

    /// <summary>
    /// Wired to browseNodes.BrowseErrorsEvent in InitializeComponent; it checks its arguments.
    /// </summary>
    private void browseNodes_BrowseErrorsEvent([NotNull] object sender, [NotNull] BrowseErrorsEventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, nameof(sender));
        ContractUtils.RequiresNotNull(e, nameof(e));
    }

    /// <summary>
    /// Wired to browseNodes.CurrentPathChanged in InitializeComponent.
    /// </summary>
    private void browseNodes_CurrentPathChanged([NotNull] object sender, [NotNull] BrowseCurrentPathEventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, nameof(sender));
        ContractUtils.RequiresNotNull(e, nameof(e));
    }

    /// <summary>
    /// Receives double clicks on selectable nodes in the list part, wired in InitializeComponent.
    /// </summary>
    private void browseNodes_DoubleClickOnSelectableNodeInList([NotNull] object sender, [NotNull] BrowseNodePathEventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, nameof(sender));
        ContractUtils.RequiresNotNull(e, nameof(e));
    }

    /// <summary>
    /// Receives double clicks on selectable nodes in the tree part, wired in InitializeComponent.
    /// </summary>
    private void browseNodes_DoubleClickOnSelectableNodeInTree([NotNull] object sender, [NotNull] BrowseNodePathEventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, nameof(sender));
        ContractUtils.RequiresNotNull(e, nameof(e));
    }

    /// <summary>
    /// Wired to browseNodes.SelectedNodePathsChanged in InitializeComponent.
    /// </summary>
    private void browseNodes_SelectedNodePathsChanged([NotNull] object sender, [NotNull] EventArgs e)
    {
        ContractUtils.RequiresNotNull(sender, nameof(sender));
        ContractUtils.RequiresNotNull(e, nameof(e));
    }
    #endregion

    #region Private On[Property] methods



    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
    private void OnBrowseSupportChange([CanBeNull] IBrowseSupport oldValue)
    {
        // The support object is rebuilt through the virtual factory before RefreshAll, so every
        // refresh reads settings from the new support and any override of
        // CreateBrowseControlSupport takes effect.
        BrowseControlSupport = CreateBrowseControlSupport();
        RefreshAll();
    }



    /// <summary>
    /// Only checks that the previous path is non-null.
    /// </summary>
    private void OnFinalCurrentPathChanged([NotNull] IEnumerable<object?> oldValue)
    {
        ContractUtils.RequiresNotNull(oldValue, nameof(oldValue));
    }



    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
    private void OnKindChange(BrowseControlKinds oldValue)
    {
        // ControlKind is updated even while Initializing, so the support object already holds the
        // right kind when EndInit's RefreshAll builds the options.
        BrowseControlSupport.ControlKind = Kind;
        // During initialization the options refresh is skipped, since EndInit calls RefreshAll,
        // which includes RefreshControlOptions.
        if (Initializing)
            return;

        if (ObjectUtilities.IsNull(BrowseControlSupport))
            return;

        // Only the options depend on Kind here, so only they are refreshed, not the whole control.
        using (new ModifyBrowseNodesControl(browseNodes))
        {
            // No need to refresh: Kind
            // No need to refresh: RecognizeDoubleClickInTree

            RefreshControlOptions();
        }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
    private void OnViewChange(View oldValue)
    {
        // Skipped while initializing because RefreshAll, called from EndInit, assigns
        // NodesListViewView from View.
        if (Initializing)
            return;

        // Pushes the value directly without a ModifyBrowseNodesControl scope, unlike the Refresh*
        // methods.
        browseNodes.NodesListViewView = View;
    }


    #endregion

    #region Private fields, methods and classes

    /// <summary>
    /// Code Contracts invariant method: when runtime invariant checking is enabled, these
    /// conditions are checked on exit from public members.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_browseSupport != null);
        Contract.Invariant(_finalCurrentPath != null);
        Contract.Invariant(_synchronizeFinalCurrentPath != null);
        Contract.Invariant(browseNodes != null);
        Contract.Invariant(BrowseControlSupport != null);
    }

    /// <summary>
    /// Required designer variable.
    /// </summary>
    [CanBeNull]
    private IContainer? components;

    [NotNull]
    private BrowseNodesControl browseNodes;

    /// <summary>
    /// Designer-style setup: browseNodes fills the control, the five inner events are routed to the
    /// handlers above, and font-based autoscaling with 6x13 base dimensions scales the 450x300
    /// layout with the font.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        this.browseNodes = new BrowseNodesControl();
        this.SuspendLayout();
        // 
        // browseNodes
        // 
        this.browseNodes.Dock = DockStyle.Fill;
        this.browseNodes.Location = new Point(0, 0);
        this.browseNodes.Name = "browseNodes";
        this.browseNodes.Size = new Size(450, 300);
        this.browseNodes.TabIndex = 0;
        this.browseNodes.BrowseErrorsEvent += new EventHandler<BrowseErrorsEventArgs>(this.browseNodes_BrowseErrorsEvent);
        this.browseNodes.SelectedNodePathsChanged += new EventHandler<EventArgs>(this.browseNodes_SelectedNodePathsChanged);
        this.browseNodes.CurrentPathChanged += new EventHandler<BrowseCurrentPathEventArgs>(this.browseNodes_CurrentPathChanged);
        this.browseNodes.DoubleClickOnSelectableNodeInTree += new EventHandler<BrowseNodePathEventArgs>(this.browseNodes_DoubleClickOnSelectableNodeInTree);
        this.browseNodes.DoubleClickOnSelectableNodeInList += new EventHandler<BrowseNodePathEventArgs>(this.browseNodes_DoubleClickOnSelectableNodeInList);
        // 
        // BrowseControl
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.browseNodes);
        this.Name = "BrowseControl";
        this.Size = new Size(450, 300);
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Scope object used with using around changes to browseNodes; when disposed it calls Start on
    /// the wrapped control only if _wasActive is set.
    /// </summary>
    private class ModifyBrowseNodesControl : IDisposable
    {
        [NotNull]
        private readonly BrowseNodesControl _browseNodesControl;

        /// <summary>
        /// Read-only flag deciding whether Dispose calls Start on the wrapped control.
        /// </summary>
        private readonly bool _wasActive;

        public ModifyBrowseNodesControl([NotNull] BrowseNodesControl browseNodesControl)
        {
            ContractUtils.RequiresNotNull(browseNodesControl, nameof(browseNodesControl));
        }

        /// <summary>
        /// Start is called only when _wasActive is true; otherwise disposing leaves the inner
        /// control unchanged.
        /// </summary>
        public void Dispose()
        {
            if (_wasActive)
                _browseNodesControl.Start();
        }

        /// <summary>
        /// Invariant for the scope object: the wrapped control reference must be non-null.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_browseNodesControl != null);
        }
    }
    #endregion

}

}
