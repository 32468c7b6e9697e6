/*
 * Hosts one docked BrowseNodesControl and drives it from a pluggable IBrowseSupport. Assigning a
 * browse support builds a BrowseControlSupport from it and the current Kind. RefreshAll then
 * copies that object's browseable, presentations, path, selection and option values into the inner
 * control while the control is stopped. Events flow the other way: path and selection changes call
 * the virtual Retrieve methods and then raise CurrentNodeChanged or SelectionChanged,
 * double-clicks raise NodeDoubleClick, and browsing exceptions raise BrowseException. Two flags
 * keep the path and selection from being written back while their change handlers run, and
 * BeginInit/EndInit hold back view updates and option rebuilds until initialization ends.
 */
namespace BriviNex.BaseLib.Forms.Browsing;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Runtime;
using BriviNex.BaseLib.Testing;

using JetBrains.Annotations;

#pragma warning disable 1591 // Missing XML comment for publicly visible type or member - default value support needed

/// <summary>
/// A control with various nodes from which the user can select. This control can be configured to serve
/// many different purposes.
/// </summary>
[Description("A control with various nodes from which the user can select. This control can be configured to serve many different purposes.")]
[ToolboxItem(false)]
[ComVisible(false)]
[Designable]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib")]
public class BrowseControl : UserControl, ISupportInitialize
{
    /// <summary>
    /// The default kind of the control.
    /// </summary>
    public const BrowseControlKinds DefaultKind = BrowseControlKinds.TreeAndList;

    /// <summary>
    /// The default view of the control. Currently, only <see cref="View.List"/> and
    /// <see cref="View.Details"/> are supported.
    /// </summary>
    public const View DefaultView = View.Details;

    #region Dynamic properties

    /// <summary>
    /// Gets or sets the kind of the control.
    /// </summary>
    [DefaultValue(DefaultKind)]
    [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibDesign", typeof(System.Drawing.Design.UITypeEditor))]
    [Category("Browsing")]
    [Description("Determines whether the browse control contains a tree view, a list view, or both.")]
    public BrowseControlKinds Kind
    {
        get
        {
            return _kind;
        }
        set
        {
            var oldValue = _kind;
            _kind = value;
            // The old value is kept so that the change hook runs only when the kind really
            // differs; assigning the same kind again does nothing more.
            if (_kind != oldValue)
                OnKindChange(oldValue);
        }
    }

    /// <summary>
    /// Gets or sets the view of the control. Currently, only <see cref="View.List"/> and
    /// <see cref="View.Details"/> are supported.
    /// </summary>
    [DefaultValue(DefaultView)]
    [Category("Browsing")]
    [Description("Specifies how items are displayed in a list.")]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    public View View
    {
        get
        {
            return _view;
        }
        set
        {
            var oldValue = _view;
            _view = value;
            // OnViewChange runs only for a real change, so setting the current view again never
            // touches the inner control.
            if (_view != oldValue)
                OnViewChange(oldValue);
        }
    }


    #endregion

    /// <summary>
    /// Constructor.
    /// </summary>
    public BrowseControl()
    {
        // Runs the designer setup and then installs the default browse support, which already
        // performs a full refresh inside the constructor.
        Construct();
    }

    /// <summary>
    /// Retrieves the target object for the current node.
    /// </summary>
    public void RetrieveCurrentNode()
    {
        // Uses the path the inner control reports right now, so callers can resolve the current
        // target again without waiting for a path change event.
        RetrieveCurrentNode(browseNodes.CurrentPath);
    }

    /// <summary>
    /// Occurs when an exception has been raised during browsing.
    /// </summary>
    [Category("Browsing")]
    [Description("Indicates that an exception has occurred during browsing.")]
    public event EventHandler<ExceptionEventArgs> BrowseException;

    /// <summary>
    /// Occurs when the current node changes.
    /// </summary>
    [Category("Browsing")]
    [Description("Occurs when the current node changes.")]
    public event EventHandler CurrentNodeChanged;

    /// <summary>
    /// Occurs when a node is double-clicked.
    /// </summary>
    [Category("Browsing")]
    [Description("Occurs when a node is double-clicked.")]
    public event EventHandler NodeDoubleClick;

    /// <summary>
    /// Occurs when the selection set changes.
    /// </summary>
    [Category("Browsing")]
    [Description("Occurs when the selection set changes.")]
    public event EventHandler SelectionChanged;

    #region Hiding properties intended for data binding (don't work anyway); should not have been inherited

    /// <seealso cref="Control.AccessibleDescription"/>
    [Browsable(false)]
    [DefaultValue(null)]
    [CanBeNull]
    [Localizable(true)]
    public new string AccessibleDescription { get { return base.AccessibleDescription; } set { base.AccessibleDescription = value; } }

    /// <seealso cref="Control.AccessibleName"/>
    [Browsable(false)]
    [DefaultValue(null)]
    [CanBeNull]
    [Localizable(true)]
    public new string AccessibleName { get { return base.AccessibleName; } set { base.AccessibleName = value; } }

    /// <seealso cref="Control.AccessibleRole"/>
    [Browsable(false)]
    [DefaultValue(AccessibleRole.Default)]
    public new AccessibleRole AccessibleRole { get { return base.AccessibleRole; } set { base.AccessibleRole = value; } }

    /// <seealso cref="Control.AllowDrop"/>
    [Browsable(false)]
    [DefaultValue(false)]
    public new bool AllowDrop { get { return base.AllowDrop; } set { base.AllowDrop = value; } }

    /// <seealso cref="ScrollableControl.AutoValidate"/>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    public new AutoValidate AutoValidate { get { return base.AutoValidate; } set { base.AutoValidate = value; } }

    /// <seealso cref="Control.BackColor"/>
    [Browsable(false)]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    public new Color BackColor { get { return base.BackColor; } set { base.BackColor = value; } }

    /// <seealso cref="Control.BackgroundImage"/>
    [Browsable(false)]
    [DefaultValue(null)]
    [CanBeNull]
    [Localizable(true)]
    public new Image BackgroundImage { get { return base.BackgroundImage; } set { base.BackgroundImage = value; } }

    /// <seealso cref="Control.BackgroundImageLayout"/>
    [Browsable(false)]
    [DefaultValue(ImageLayout.Tile)]
    [Localizable(true)]
    public new ImageLayout BackgroundImageLayout { get { return base.BackgroundImageLayout; } set { base.BackgroundImageLayout = value; } }

    /// <seealso cref="Control.ContextMenuStrip"/>
    [Browsable(false)]
    [DefaultValue(null)]
    [CanBeNull]
    public new ContextMenuStrip ContextMenuStrip { get { return base.ContextMenuStrip; } set { base.ContextMenuStrip = value; } }

    /// <seealso cref="Control.Cursor"/>
    [Browsable(false)]
    [AmbientValue(null)]
    [CanBeNull]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    public new Cursor Cursor { get { return base.Cursor; } set { base.Cursor = value; } }

    /// <seealso cref="Control.Font"/>
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [Browsable(false)]
    [AmbientValue(null)]
    [NotNull]
    [Localizable(true)]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    public new Font Font { get { return base.Font; } set { Require.ArgumentNotNull(value, "value"); base.Font = value; } }

    /// <seealso cref="Control.ForeColor"/>
    [Browsable(false)]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    public new Color ForeColor { get { return base.ForeColor; } set { base.ForeColor = value; } }

    /// <seealso cref="Control.ImeMode"/>
    [Browsable(false)]
    [AmbientValue(ImeMode.Inherit)]
    [Localizable(true)]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    public new ImeMode ImeMode { get { return base.ImeMode; } set { base.ImeMode = value; } }

    /// <seealso cref="Control.RightToLeft"/>
    [Browsable(false)]
    [AmbientValue(RightToLeft.Inherit)]
    [Localizable(true)]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    public new RightToLeft RightToLeft { get { return base.RightToLeft; } set { base.RightToLeft = value; } }

    /// <seealso cref="Control.UseWaitCursor"/>
    [Browsable(false)]
    [DefaultValue(false)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public new bool UseWaitCursor { get { return base.UseWaitCursor; } set { base.UseWaitCursor = value; } }

    #endregion

    #region

    /// <summary>
    /// Begins the initialization.
    /// </summary>
    public void BeginInit()
    {
        // While this flag is set, View changes are not forwarded and Kind changes skip rebuilding
        // the control options; EndInit catches up on both.
        Initializing = true;
    }

    /// <summary>
    /// Ends the initialization.
    /// </summary>
    public void EndInit()
    {
        // The flag must be cleared before RefreshAll so that later property changes are forwarded
        // again. The View is pushed explicitly because OnViewChange skipped it during
        // initialization, and RefreshAll rebuilds everything else, including the options.
        Initializing = false;
        browseNodes.NodesListViewView = View;
        RefreshAll();
    }

    #endregion

    #region Protected Methods |> Non-trivial Properties

    /// <summary>
    /// The <see cref="Browsing.BrowseSupport"/> used by the browse control.
    /// </summary>
    [NotNull]
    protected IBrowseSupport BrowseSupport
    {
        get
        {
            return _browseSupport;
        }
        set
        {
            // Null is rejected, so once the constructor has run the field always holds an
            // instance.
            Require.ArgumentNotNull(value, "value");

            var oldValue = _browseSupport;
            _browseSupport = value;
            // Only a different instance triggers a rebuild; reassigning the same object leaves
            // BrowseControlSupport and the inner control untouched. Because the field starts out
            // null, the first assignment in Construct always counts as a change.
            if (!ReferenceEquals(_browseSupport, oldValue))
                OnBrowseSupportChange(oldValue);
        }
    }

    /// <summary>
    /// The <see cref="Browsing.BrowseControlSupport"/> used by the browse control. This property is automatically set
    /// when the control is constructed.
    /// </summary>
    [NotNull]
    protected BrowseControlSupport BrowseControlSupport { get; private set; }

    #endregion

    #region Protected

    /// <summary>
    /// Indicates whether any initialization is active at the moment.
    /// </summary>
    protected bool Initializing { get; private set; }

    /// <summary>
    /// Creates an instance of <see cref="BrowseControlSupport"/>.
    /// </summary>
    [NotNull]
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    protected virtual BrowseControlSupport CreateBrowseControlSupport()
    {
        // Captures the support and the kind as they are at call time. Construct reaches this
        // method, so an override runs before the body of any derived constructor and must not rely
        // on state that the derived constructor sets.
        return new BrowseControlSupport(BrowseSupport, Kind);
    }

    #endregion

    #region Private

    // Variables
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private IBrowseSupport _browseSupport;
    /// <summary>
    /// Field initializers run before the constructor, so Construct and the first refresh already
    /// see DefaultKind and DefaultView.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private BrowseControlKinds _kind = DefaultKind;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private View _view = DefaultView;

    /// <summary>
    /// Set while the inner control's CurrentPathChanged is being handled. RefreshCurrentPath checks
    /// it, so a refresh started from inside RetrieveCurrentNode does not write a path back into the
    /// control that is reporting it.
    /// </summary>
    private bool _inCurrentPathChanged;
    /// <summary>
    /// Set while the inner control's selection change is being handled. RefreshSelectedNodePaths
    /// checks it, so a refresh started from RetrieveSelection does not push a selection back into
    /// the control mid-report.
    /// </summary>
    private bool _inSelectedNodePathsChanged;

    /// <seealso cref="Component.Dispose(bool)"/>
    protected override void Dispose(bool disposing)
    {
        // The designer container is released only when the call comes from Dispose(); the browse
        // support is disposed on both paths.
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        _browseSupport.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    private void Construct()
    {
        // InitializeComponent has to run first because browseNodes is created there and every
        // later step uses it.
        InitializeComponent();
        browseNodes.NodesListViewView = View;
        // This goes through the property setter, so it creates BrowseControlSupport and calls
        // RefreshAll. Before this line BrowseControlSupport is null, and the Refresh methods would
        // return early.
        BrowseSupport = new DefaultBrowseSupport();
    }

    /// <summary>
    /// Called when a property has changed.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
    private void OnBrowseSupportChange([CanBeNull] IBrowseSupport oldValue)
    {
        // A new BrowseControlSupport is built from the new browse support and the current Kind,
        // and then every property of the inner control is refreshed from it. The old value is not
        // used.
        BrowseControlSupport = CreateBrowseControlSupport();
        RefreshAll();
    }

    /// <summary>
    /// Called when a property has changed.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
    private void OnKindChange(BrowseControlKinds oldValue)
    {
        // The kind is stored on the support even during initialization, so the support already
        // carries it when options are next built, for example by EndInit's RefreshAll.
        BrowseControlSupport.ControlKind = Kind;
        if (Initializing)
            return;
        if (BrowseControlSupport == null)
            return;
        // A kind change rebuilds only the control options, and the inner control stays stopped
        // while that happens.
        using (new ModifyBrowseNodesControl(browseNodes))
        {
            RefreshControlOptions();
        }
    }

    /// <summary>
    /// Called when a property has changed.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
    private void OnViewChange(View oldValue)
    {
        if (Initializing)
            return;
        // Outside initialization the view goes straight to the inner control, without any refresh.
        browseNodes.NodesListViewView = View;
    }

    /// <summary>
    /// Scope guard: it stops the inner control when created and restarts it on Dispose only if it
    /// was active before. Changes made inside a using block are therefore applied while the control
    /// is stopped, and its earlier running state is restored afterwards.
    /// </summary>
    private class ModifyBrowseNodesControl : IDisposable
    {
        [NotNull]
        private readonly BrowseNodesControl _browseNodesControl;

        private readonly bool _wasActive;

        public ModifyBrowseNodesControl([NotNull] BrowseNodesControl browseNodesControl)
        {
            _browseNodesControl = browseNodesControl;
            // Recorded before Stop. When scopes nest, as when RefreshAll calls each Refresh
            // method, the inner scope records the state that follows the outer Stop, and the
            // restart is left to the scope that saw the control active.
            _wasActive = browseNodesControl.IsActive;
            browseNodesControl.Stop();
        }

        public void Dispose()
        {
            // A control that was already stopped before the scope stays stopped.
            if (_wasActive)
                _browseNodesControl.Start();
        }
    }

    #endregion

    #region Control Container

    // Variables
    [CanBeNull]
    private System.ComponentModel.IContainer components;

    // Controls
    [NotNull]
    private BrowseNodesControl browseNodes;


    /// <remarks>
    /// Component Designer Generated Code
    /// </remarks>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        browseNodes = new BrowseNodesControl();
        SuspendLayout();
        // 
        // browseNodes
        // 
        browseNodes.Dock = System.Windows.Forms.DockStyle.Fill;
        browseNodes.Location = new System.Drawing.Point(0, 0);
        browseNodes.Name = "browseNodes";
        browseNodes.Size = new System.Drawing.Size(450, 300);
        browseNodes.TabIndex = 0;
        browseNodes.BrowseErrorsEvent += new System.EventHandler<BrowseErrorsEventArgs>(browseNodes_BrowseErrorsEvent);
        browseNodes.SelectedNodePathsChanged += new System.EventHandler<System.EventArgs>(browseNodes_SelectedNodePathsChanged);
        browseNodes.CurrentPathChanged += new System.EventHandler<BrowseCurrentPathEventArgs>(browseNodes_CurrentPathChanged);
        browseNodes.DoubleClickOnSelectableNodeInTree += new System.EventHandler<BrowseNodePathEventArgs>(browseNodes_DoubleClickOnSelectableNodeInTree);
        browseNodes.DoubleClickOnSelectableNodeInList += new System.EventHandler<BrowseNodePathEventArgs>(browseNodes_DoubleClickOnSelectableNodeInList);
        // 
        // BrowseControl
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(browseNodes);
        Name = "BrowseControl";
        Size = new System.Drawing.Size(450, 300);
        ResumeLayout(false);

    }

    #endregion

    #region Core Event Handlers

    private void browseNodes_BrowseErrorsEvent([NotNull] object sender, [NotNull] BrowseErrorsEventArgs e)
    {
        // A missing collection means there is nothing to report.
        var errorsCollection = e.ErrorsCollection;
        if (errorsCollection == null)
            return;
        foreach (var errorMessage in errorsCollection)
        {
            // Only errors at the BrowsingException level that carry an exception are forwarded;
            // every other level is ignored here. Each qualifying error raises BrowseException
            // once, so a collection with two such errors raises it twice.
            if (errorMessage.Level == BrowseErrorLevel.BrowsingException)
            {
                var exception = errorMessage.Exception;
                if (exception != null)
                {
                    // Copying the delegate first keeps the null check and the call on the same
                    // handler list, even if a subscriber detaches in between.
                    var invokeHandler = BrowseException;
                    if (invokeHandler != null)
                        invokeHandler(this, new ExceptionEventArgs(exception));
                }
            }
        }
    }

    private void browseNodes_CurrentPathChanged([NotNull] object sender, [NotNull] BrowseCurrentPathEventArgs e)
    {
        try
        {
            // Set before the IsFinal check so that the finally block always resets it, including
            // on the early return or when a handler throws.
            _inCurrentPathChanged = true;

            // Intermediate path reports are ignored. Nothing is retrieved and CurrentNodeChanged
            // is not raised until the path is final.
            if (!e.IsFinal)
                return;

            // The path comes from the event arguments rather than from the inner control, so the
            // target that is retrieved matches the final path that was reported.
            RetrieveCurrentNode(e.CurrentPath);

            var invokeHandler = CurrentNodeChanged;
            if (invokeHandler != null)
                invokeHandler(this, new EventArgs());
        }
        finally
        {
            _inCurrentPathChanged = false;
        }
    }

    /// <summary>
    /// List and tree double-clicks both raise the same NodeDoubleClick with empty arguments; the
    /// node path in e is not passed on.
    /// </summary>
    private void browseNodes_DoubleClickOnSelectableNodeInList([NotNull] object sender, [NotNull] BrowseNodePathEventArgs e)
    {
        var invokeHandler = NodeDoubleClick;
        if (invokeHandler != null)
            invokeHandler(this, new EventArgs());
    }

    /// <summary>
    /// Same behaviour as the list double-click, so subscribers cannot tell which part of the
    /// control was clicked.
    /// </summary>
    private void browseNodes_DoubleClickOnSelectableNodeInTree([NotNull] object sender, [NotNull] BrowseNodePathEventArgs e)
    {
        var invokeHandler = NodeDoubleClick;
        if (invokeHandler != null)
            invokeHandler(this, new EventArgs());
    }

    private void browseNodes_SelectedNodePathsChanged([NotNull] object sender, [NotNull] EventArgs e)
    {
        try
        {
            _inSelectedNodePathsChanged = true;

            // The selection is read from the inner control rather than from the event, whose
            // arguments carry no paths.
            RetrieveSelection(browseNodes.SelectedNodePaths);

            var invokeHandler = SelectionChanged;
            if (invokeHandler != null)
                invokeHandler(this, new EventArgs());
        }
        finally
        {
            // Reset in finally so that an exception from RetrieveSelection or from a subscriber
            // does not leave selection refreshes blocked.
            _inSelectedNodePathsChanged = false;
        }
    }

    #endregion

    #region Protected Methods |> Refreshing

    /// <summary>
    /// Refreshes all properties.
    /// </summary>
    protected void RefreshAll()
    {
        // One outer stop covers all ten refreshes, so the control is not restarted between them.
        // The browseable is set first and the control options last.
        using (new ModifyBrowseNodesControl(browseNodes))
        {
            RefreshBrowseable();
            RefreshMinimumLevel();
            RefreshCurrentPath();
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
    /// Refreshes the <strong>Browseable</strong> property in the control.
    /// </summary>
    protected void RefreshBrowseable()
    {
        // BrowseControlSupport is null only until the first browse support is assigned during
        // construction; each Refresh method does nothing in that case.
        if (BrowseControlSupport == null)
            return;

        using (new ModifyBrowseNodesControl(browseNodes))
        {
            browseNodes.Browseable = BrowseControlSupport.CreateBrowseable();
        }
    }

    /// <summary>
    /// Refreshes the <strong>BrowsePresentation</strong> property in the control.
    /// </summary>
    protected void RefreshBrowsePresentation()
    {
        if (BrowseControlSupport == null)
            return;

        using (new ModifyBrowseNodesControl(browseNodes))
        {
            browseNodes.BrowsePresentation = BrowseControlSupport.CreateBrowsePresentation();
        }
    }

    /// <summary>
    /// Refreshes the <strong>BrowseControlOptions</strong> property in the control.
    /// </summary>
    protected void RefreshControlOptions()
    {
        if (BrowseControlSupport == null)
            return;

        using (new ModifyBrowseNodesControl(browseNodes))
        {
            // Options come from the support's Create call each time this runs. RefreshAll rebuilds
            // them last, and a Kind change rebuilds them on their own.
            browseNodes.Options = BrowseControlSupport.CreateControlOptions();
        }
    }

    /// <summary>
    /// Refreshes the <strong>CurrentPath</strong> property in the control.
    /// </summary>
    protected void RefreshCurrentPath()
    {
        // It might be too "late" to call the setter as synchronous browsing tends to react synchronously as well
        {
            // Every element of the support's current path must be non-null; a null support
            // satisfies the condition trivially.
            Contract.Requires((BrowseControlSupport == null) || Contract.ForAll(BrowseControlSupport.CurrentPath, o => o != null));
            // While CurrentPathChanged is being handled, the path is not written back into the
            // control that just reported it; otherwise the support's path replaces the control's.
            // Unlike most Refresh methods this one does not stop the inner control itself, so
            // inside RefreshAll it runs under the outer stop, but on its own it runs with the
            // control active.
            if (!_inCurrentPathChanged)
                if (BrowseControlSupport != null)
                    browseNodes.CurrentPath = BrowseControlSupport.CurrentPath;
        }
    }

    /// <summary>
    /// Refreshes the <strong>MinimumLevel</strong> property in the control.
    /// </summary>
    protected void RefreshMinimumLevel()
    {
        // MinimumLevel, MultiSelect, SelectableFilter and TerminalNodePlace are copied from the
        // support as they are. The browseable, the presentations and the options come from Create
        // calls instead.
        if (BrowseControlSupport == null)
            return;
        using (new ModifyBrowseNodesControl(browseNodes))
        {
            browseNodes.MinimumLevel = BrowseControlSupport.MinimumLevel;
        }
    }

    /// <summary>
    /// Refreshes the <strong>MultiSelect</strong> property in the control.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Multi")]
    protected void RefreshMultiSelect()
    {
        if (BrowseControlSupport == null)
            return;
        using (new ModifyBrowseNodesControl(browseNodes))
        {
            browseNodes.MultiSelect = BrowseControlSupport.MultiSelect;
        }
    }

    /// <summary>
    /// Refreshes the <strong>NodePresentation</strong> in the control.
    /// </summary>
    protected void RefreshNodePresentation()
    {
        if (BrowseControlSupport == null)
            return;
        using (new ModifyBrowseNodesControl(browseNodes))
        {
            // The node presentation comes from a Create call on the support each time this runs;
            // this control keeps no copy of it.
            browseNodes.NodePresentation = BrowseControlSupport.CreateNodePresentation();
        }
    }

    /// <summary>
    /// Refreshes the <strong>SelectableFilter</strong> property in the control.
    /// </summary>
    protected void RefreshSelectableFilter()
    {
        if (BrowseControlSupport == null)
            return;
        using (new ModifyBrowseNodesControl(browseNodes))
        {
            browseNodes.SelectableFilter = BrowseControlSupport.SelectableFilter;
        }
    }

    /// <summary>
    /// Refreshes the <strong>SelectedNodePath</strong> property in the control.
    /// </summary>
    protected void RefreshSelectedNodePaths()
    {
        // It might be too "late" to call the setter as synchronous browsing tends to react synchronously as well
        {
            // Every selected path the support holds must be non-null; a null support satisfies the
            // condition trivially.
            Contract.Requires((BrowseControlSupport == null) || Contract.ForAll(BrowseControlSupport.SelectedNodePaths, objects => objects != null));
            // Skipped while the selection change handler runs, so a selection reported by the
            // control is not written back into it. Like RefreshCurrentPath, this method does not
            // stop the control itself.
            if (!_inSelectedNodePathsChanged)
                if (BrowseControlSupport != null)
                    browseNodes.SelectedNodePaths = BrowseControlSupport.SelectedNodePaths;
        }
    }

    /// <summary>
    /// Refreshes the <strong>TerminalNodePlace</strong> property in the control.
    /// </summary>
    protected void RefreshTerminalNodePlace()
    {
        if (BrowseControlSupport == null)
            return;
        using (new ModifyBrowseNodesControl(browseNodes))
        {
            browseNodes.TerminalNodePlace = BrowseControlSupport.TerminalNodePlace;
        }
    }

    #endregion

    #region Protected Methods |> Retrieving

    /// <summary>
    /// Retrieves the object of the current node.
    /// </summary>
    protected virtual void RetrieveCurrentNode([NotNull] IEnumerable<object> currentPath)
    {
        // The base implementation only checks its argument. Overrides resolve the path to its
        // target object. They run from the public overload and from each final path change, always
        // before CurrentNodeChanged is raised.
        Require.ArgumentNotNull(currentPath, "currentPath");
    }

    /// <summary>
    /// Retrieves the selection of nodes from the control.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
    protected virtual void RetrieveSelection([NotNull] IEnumerable<IEnumerable<object>> selectedNodePaths)
    {
        // The base implementation only checks its argument. Overrides run on every selection
        // change reported by the inner control, before SelectionChanged is raised, and can read
        // each selected node path there.
        Require.ArgumentNotNull(selectedNodePaths, "selectedNodePaths");
    }

    #endregion
}
