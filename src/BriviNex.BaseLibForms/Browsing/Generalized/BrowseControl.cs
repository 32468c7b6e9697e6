/*
 * A user control that wraps a single inner BrowseNodesControl, docked to fill it, and turns its
 * own settings into what that inner control needs. The Kind and View settings and an
 * IBrowseSupport are combined into a BrowseControlSupport. The Refresh methods copy the objects it
 * creates into the inner control, mostly inside a ModifyBrowseNodesControl scope that stops the
 * inner control and restarts it afterwards. Events travel the other way: a final current path
 * becomes FinalCurrentPath and then RetrieveCurrentNode and CurrentNodeChanged, a selection change
 * becomes RetrieveSelection and SelectionChanged, and browsing exceptions become BrowseFailure.
 * BeginInit and EndInit hold back View and Kind updates until EndInit runs RefreshAll.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Browsing.Generalized.Internal;
using BriviNex.BaseLib.Forms.Browsing.Extensions;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Design.Utilities;
using BriviNex.BaseLib.Forms.Design;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Extensions;


#pragma warning disable 1591 // Missing XML comment

namespace BriviNex.BaseLib.Forms.Browsing.Generalized
{
[ComVisible(false)]
[Description("A control with various nodes from which the user can select. This control can be configured to serve many different purposes.")]
[Designable]
[DisplayName("Browse Control")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ToolboxItem(false)]
public class BrowseControl : UserControl, ISupportInitialize
{
    /// <summary>
    /// Matches the DefaultValue attribute on Kind and the starting value of _kind, so the designer
    /// does not serialize an unchanged Kind.
    /// </summary>
    public const BrowseControlKinds DefaultKind = BrowseControlKinds.TreeAndList;
    public const View DefaultView = View.Details;

    /// <summary>
    /// Raised once for each error message that has level BrowsingException and a non-null
    /// exception. For example, a batch holding two such messages and one warning raises this event
    /// twice.
    /// </summary>
    [Category("Browsing")]
    [Description("Indicates that a failure has occurred during browsing.")]
    [DisplayName("Browse Failure")]
    [field: NonSerialized]
    public event FailureEventHandler BrowseFailure;

    /// <summary>
    /// Raised only for final current paths that are not flagged as the first final path at
    /// activation or at setting, and only after RetrieveCurrentNode has run.
    /// </summary>
    [Category("Browsing")]
    [Description("Occurs when the current node changes.")]
    [DisplayName("Current Node Changed")]
    [field: NonSerialized]
    public event EventHandler CurrentNodeChanged;

    /// <summary>
    /// Raised for every double-click on a selectable node in the list part, but for the tree part
    /// only when RecognizeDoubleClickInTree is true.
    /// </summary>
    [Category("Browsing")]
    [Description("Occurs when a node is double-clicked.")]
    [DisplayName("Node Double-click")]
    [field: NonSerialized]
    public event EventHandler NodeDoubleClick;

    /// <summary>
    /// Raised after RetrieveSelection has received the inner control's new SelectedNodePaths.
    /// </summary>
    [Category("Browsing")]
    [Description("Occurs when the selection set changes.")]
    [DisplayName("Selection Changed")]
    [field: NonSerialized]
    public event EventHandler SelectionChanged;

    /// <summary>
    /// Rebuilt by OnBrowseSupportChange each time BrowseSupport changes. Construct sets it for the
    /// first time through that path.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private BrowseControlSupport _browseControlSupport = null!; // Initialized in Construct

    /// <summary>
    /// Set to a DefaultBrowseSupport in Construct, replaced through the BrowseSupport setter, and
    /// disposed together with this control.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private IBrowseSupport _browseSupport = null!; // Initialized in Construct

    /// <summary>
    /// Never negative, because the ExpandLevels setter enforces that. It is applied only when the
    /// first final path from setting CurrentPath arrives.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _expandLevels;

    /// <summary>
    /// The last current path accepted as final. It starts as an empty array, not null, so
    /// ObjectInvariant holds from construction.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private IEnumerable<object> _finalCurrentPath = Array.Empty<object>();

    /// <summary>
    /// True while a CurrentPathChanged event is being handled. OnFinalCurrentPathChanged uses it to
    /// avoid writing the same path back into the inner control that just reported it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _inCurrentPathChanged;

    /// <summary>
    /// True while a SelectedNodePathsChanged event is being handled, so that
    /// RefreshSelectedNodePaths called meanwhile does not push the selection back.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _inSelectedNodePathsChanged;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private BrowseControlKinds _kind = BrowseControlKinds.TreeAndList;

    /// <summary>
    /// The size captured right after InitializeComponent, which sets 450 by 300.
    /// ShouldSerializeSize and ResetSize compare against it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Size _initialSize;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private View _view = View.Details;

    #region Initialization and disposal

    public BrowseControl()
    {
        Construct();
    }

    #endregion

    #region IComponent & UserControl properties

    // Issues:
    //  - Obviously, this List is incomplete.
    //  - Not necessarily everything that should be overridden has its new counterpart with Browsable attribute.
    //    If the original property is already Browsable, no counterpart may exist.
    //  - Shadowing versus overriding: it does not make sense that inheritor has default enabled for an exposed member.

    [Browsable(false)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DefaultValue(null)]
    [Localizable(true)]
    [CanBeNull]
    public new string AccessibleDescription
    {
        // Shadowing members like this one change only the designer and debugger metadata, hiding
        // the property from the property grid. Get and set pass straight through to the base
        // control.
        get => base.AccessibleDescription;
        set => base.AccessibleDescription = value;
    }

    [Browsable(false)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DefaultValue(null)]
    [Localizable(true)]
    [CanBeNull]
    public new string AccessibleName
    {
        get => base.AccessibleName;
        set => base.AccessibleName = value;
    }

    [Browsable(false)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DefaultValue(AccessibleRole.Default)]
    public new AccessibleRole AccessibleRole
    {
        get => base.AccessibleRole;
        set => base.AccessibleRole = value;
    }

    [Browsable(false)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DefaultValue(false)]
    public new bool AllowDrop
    {
        get => base.AllowDrop;
        set => base.AllowDrop = value;
    }

    [Browsable(false)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public new AutoValidate AutoValidate
    {
        get => base.AutoValidate;
        set => base.AutoValidate = value;
    }

    [Browsable(false)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public new Color BackColor
    {
        get => base.BackColor;
        set => base.BackColor = value;
    }

    [Browsable(false)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DefaultValue(null)]
    [Localizable(true)]
    [CanBeNull]
    public new Image BackgroundImage
    {
        get => base.BackgroundImage;
        set => base.BackgroundImage = value;
    }

    [Browsable(false)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DefaultValue(ImageLayout.Tile)]
    [Localizable(true)]
    public new ImageLayout BackgroundImageLayout
    {
        get => base.BackgroundImageLayout;
        set => base.BackgroundImageLayout = value;
    }

    /// <summary>
    /// Exposes the inner control itself as the presentation host. It is hidden from designer
    /// serialization because it is not a setting.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    [NotNull]
    public IBrowsePresentationHost BrowsePresentationHost => browseNodesControl;

    [Browsable(false)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DefaultValue(null)]
    [CanBeNull]
    public new ContextMenuStrip ContextMenuStrip
    {
        get => base.ContextMenuStrip;
        set => base.ContextMenuStrip = value;
    }

    [Browsable(false)]
    [AmbientValue(null)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    public new Cursor Cursor
    {
        get => base.Cursor;
        set => base.Cursor = value;
    }

    [DefaultValue(0)]
    [Description("Number of levels to expand initially.")]
    [DisplayName("Expand Levels")]
    public int ExpandLevels
    {
        get => _expandLevels;
        set
        {
            // A negative value throws ArgumentOutOfRangeException. Zero means no expansion, and 2
            // expands the root two levels once the first final path from setting arrives.
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
            _expandLevels = value;
        }
    }

    [Browsable(false)]
    [AmbientValue(null)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [Localizable(true)]
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public new Font Font
    {
        get => base.Font;
        set
        {
            // Null is rejected. The InvalidValue attribute declares that null must raise
            // ArgumentNullException.
            Always.RequiresNotNull(value, nameof(value));
            base.Font = value;
        }
    }

    [Browsable(false)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public new Color ForeColor
    {
        get => base.ForeColor;
        set => base.ForeColor = value;
    }

    [Browsable(false)]
    [AmbientValue(ImeMode.Inherit)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [Localizable(true)]
    public new ImeMode ImeMode
    {
        get => base.ImeMode;
        set => base.ImeMode = value;
    }

    [Category("Browsing")]
    [DefaultValue(BrowseControlKinds.TreeAndList)]
    [Description("Determines whether the browse control contains a tree view, a list view, or both.")]
    [DisplayName("Kind")]
    [Editor(typeof(Design.FlagsEnumEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public BrowseControlKinds Kind
    {
        get => _kind;
        set
        {
            // The new value is stored before OnKindChange runs, so the handler reads the new Kind.
            // The old value is passed along only when it differs.
            var oldValue = _kind;
            _kind = value;
            if (_kind != oldValue)
                OnKindChange(oldValue);
        }
    }

    [Category("Browsing")]
    [DefaultValue(false)]
    [Description("Determines whether a double click in the tree view part will be recognized.")]
    [DisplayName("Recognize Double-click In Tree")]
    public bool RecognizeDoubleClickInTree { get; set; } = false;

    [Browsable(false)]
    [AmbientValue(RightToLeft.Inherit)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [Localizable(true)]
    public new RightToLeft RightToLeft
    {
        get => base.RightToLeft;
        set => base.RightToLeft = value;
    }

    [Browsable(false)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [DefaultValue(false)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public new bool UseWaitCursor
    {
        get => base.UseWaitCursor;
        set => base.UseWaitCursor = value;
    }

    [Category("Browsing")]
    [DefaultValue(View.Details)]
    [Description("Specifies how items are displayed in a list.")]
    [DisplayName("View")]
    public View View
    {
        get => _view;
        set
        {
            // The new value is stored first, and OnViewChange runs only on a real change.
            var oldValue = _view;
            _view = value;
            if (_view != oldValue)
                OnViewChange(oldValue);
        }
    }

    #endregion

    //
    // Public methods
    //

    public void LoadUserSettings([NotNull] XmlReader xmlReader)
    {
        Always.RequiresNotNull(xmlReader, nameof(xmlReader));

        // The element name matches the one SaveUserSettings writes, so the two round-trip. A null
        // result leaves the inner control's persisted settings as they are.
        var value = xmlReader.ReadElementContentAsStringIfPresent("BrowseNodesControl.UserSettingsPersistence", "");
        if (value != null)
        {
            browseNodesControl.UserSettingsPersistence = value;
        }
    }

    public void RetrieveCurrentNode()
    {
        // Replays the last final path into the virtual overload, letting a caller re-read the
        // current node without waiting for a path change.
        RetrieveCurrentNode(FinalCurrentPath);
    }

    public void SaveUserSettings([NotNull] XmlWriter xmlWriter)
    {
        Always.RequiresNotNull(xmlWriter, nameof(xmlWriter));

        // Writes under the same element name that LoadUserSettings reads back.
        xmlWriter.WriteElementString("BrowseNodesControl.UserSettingsPersistence", browseNodesControl.UserSettingsPersistence);
    }

    //
    // State management
    //

    protected bool Initializing { get; private set; }

    public void BeginInit()
    {
        // While this flag is set, OnViewChange and OnKindChange skip their pushes to the inner
        // control.
        Initializing = true;
    }

    public void EndInit()
    {
        // The flag is cleared before RefreshAll, so the whole configuration reaches the inner
        // control in one pass at the end of initialization.
        Initializing = false;
        RefreshAll();
    }

    #region Private variables (fields)

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private IEnumerable<object> FinalCurrentPath
    {
        get => _finalCurrentPath;
        set
        {
            // Assignments are serialized on a private lock object. The change test compares
            // references, so a new sequence holding the same nodes still counts as a change and is
            // pushed on.
            lock (_synchronizeFinalCurrentPath)
            {
                var oldValue = _finalCurrentPath;
                if (value == oldValue)
                    return;
                _finalCurrentPath = value;
                // Runs while the lock is still held, so the path push to the inner control
                // completes before another assignment can start.
                OnFinalCurrentPathChanged(oldValue);
            }
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private IContainer components;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private BrowseNodesControl browseNodesControl = null!; // Initialized in Construct

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly object _synchronizeFinalCurrentPath = new ();

    // Object invariant: _browseSupport is not null, after Construct

    #endregion

    #region Protected methods

    [NotNull]
    protected IBrowseSupport BrowseSupport
    {
        get => _browseSupport;
        set
        {
            // Null is rejected. A real change rebuilds BrowseControlSupport and refreshes the
            // final current path from it.
            Always.RequiresNotNull(value, nameof(value));
            var oldValue = _browseSupport;
            _browseSupport = value;
            // ReSharper disable once ConditionIsAlwaysTrueOrFalse
            if (_browseSupport != oldValue)
                OnBrowseSupportChange(oldValue);
        }
    }

    [NotNull]
    protected BrowseControlSupport BrowseControlSupport
    {
        [Pure]
        get => _browseControlSupport;
        // Only OnBrowseSupportChange assigns this, in response to a BrowseSupport change.
        private set => _browseControlSupport = Check.PassThroughNonNull(value, nameof(value));
    }

    [NotNull]
    protected virtual BrowseControlSupport CreateBrowseControlSupport()
    {
        // Built from the current BrowseSupport and Kind. The three menu factories are routed
        // through private adapters that turn the node path into a list and then call the virtual
        // hooks below.
        return new BrowseControlSupport(BrowseSupport, Kind)
        {
            CreateDefaultContextMenuItemFunction = new Func<IEnumerable<object>, bool, IBrowsePresentationHost, ToolStripItem>(CreateDefaultContextMenuItem),
            CreateEditContextMenuItemFunction = new Func<IEnumerable<object>, bool, IBrowsePresentationHost, ToolStripItem>(CreateEditContextMenuItem),
            CreateExternalCommandContextMenuItemsFunction = new Func<IEnumerable<object>, bool, IBrowsePresentationHost, IEnumerable<ToolStripItem>>(CreateExternalCommandContextMenuItems),
        };
    }

    [CanBeNull]
    protected virtual ToolStripItem CreateDefaultMenuItem([NotNull] IEnumerable<object> nodePath)
    {
        // Every element of the path must be non-null. Returning null means no default item; an
        // override that returns an item gets it shown in bold by CreateDefaultContextMenuItem.
        Always.RequiresAllNotNull(nodePath, nameof(nodePath));
        return null;
    }

    [NotNull]
    protected virtual IEnumerable<ToolStripItem> CreateExternalCommandContextMenuItems([NotNull] IEnumerable<object> nodePath)
    {
        // The base implementation adds no external commands to the context menu.
        Always.RequiresAllNotNull(nodePath, nameof(nodePath));
        return Array.Empty<ToolStripItem>();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
            components.Dispose();
        // The browse support is disposed on both the disposing and the finalizer path, after any
        // designer components.
        _browseSupport?.Dispose();
        base.Dispose(disposing);
    }

    protected void RefreshAll()
    {
        // One outer scope covers the whole sequence. Each Refresh method opens its own scope, but
        // by then the inner control is already stopped, so those nested scopes record inactive and
        // do not restart it. Only this outer scope restarts the control, and only if it was active
        // at the start.
        using (new ModifyBrowseNodesControl(browseNodesControl))
        {
            // Pushed here because OnViewChange skips the push during initialization.
            browseNodesControl.NodesListViewView = View;

            RefreshBrowseSupport();
            RefreshBrowseable();
            RefreshMinimumLevel();
            // Assigning FinalCurrentPath passes a changed path on to the inner control's
            // CurrentPath through OnFinalCurrentPathChanged.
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

    protected void RefreshBrowseable()
    {
        // Each Refresh method returns early when there is no support object to read from.
        if (BrowseControlSupport == null)
            return;

        using (new ModifyBrowseNodesControl(browseNodesControl))
        {
            browseNodesControl.Browseable = BrowseControlSupport.CreateBrowseable();
        }
    }

    protected void RefreshBrowsePresentation()
    {
        if (BrowseControlSupport == null)
            return;

        using (new ModifyBrowseNodesControl(browseNodesControl))
        {
            browseNodesControl.BrowsePresentation = BrowseControlSupport.CreateBrowsePresentation();
        }
    }

    protected virtual void RefreshBrowseSupport()
    {
        // Do nothing
    }

    protected void RefreshControlOptions()
    {
        if (BrowseControlSupport == null)
            return;

        using (new ModifyBrowseNodesControl(browseNodesControl))
        {
            browseNodesControl.Options = BrowseControlSupport.CreateControlOptions();
        }
    }

    protected void RefreshFinalCurrentPath()
    {
        if (BrowseControlSupport == null)
            return;

        // Goes through the property setter, so the same reference is ignored and a different one
        // is pushed to the inner control.
        FinalCurrentPath = BrowseControlSupport.CurrentPath;
    }

    protected void RefreshMinimumLevel()
    {
        if (BrowseControlSupport == null)
            return;

        using (new ModifyBrowseNodesControl(browseNodesControl))
        {
            browseNodesControl.MinimumLevel = BrowseControlSupport.MinimumLevel;
        }
    }

    protected void RefreshMultiSelect()
    {
        if (BrowseControlSupport == null)
            return;

        using (new ModifyBrowseNodesControl(browseNodesControl))
        {
            browseNodesControl.MultiSelect = BrowseControlSupport.MultiSelect;
        }
    }

    protected void RefreshNodePresentation()
    {
        if (BrowseControlSupport == null)
            return;

        using (new ModifyBrowseNodesControl(browseNodesControl))
        {
            browseNodesControl.NodePresentation = BrowseControlSupport.CreateNodePresentation();
        }
    }

    protected void RefreshSelectableFilter()
    {
        if (BrowseControlSupport == null)
            return;

        using (new ModifyBrowseNodesControl(browseNodesControl))
        {
            // Wraps the support's method as the filter that decides which nodes may be selected.
            browseNodesControl.SelectableFilter = new Predicate<object>(BrowseControlSupport.SelectableFilter);
        }
    }

    protected void RefreshSelectedNodePaths()
    {
        // if the call to this method has been caused as a response to SelectedNodePathsChanged event
        if (_inSelectedNodePathsChanged)
            return;

        if (BrowseControlSupport == null)
            return;

        // Assigned directly, without stopping the inner control through ModifyBrowseNodesControl.
        browseNodesControl.SelectedNodePaths = BrowseControlSupport.SelectedNodePaths;
    }

    protected void RefreshTerminalNodePlace()
    {
        if (BrowseControlSupport == null)
            return;

        using (new ModifyBrowseNodesControl(browseNodesControl))
        {
            browseNodesControl.TerminalNodePlace = BrowseControlSupport.TerminalNodePlace;
        }
    }

    protected virtual void RetrieveCurrentNode([NotNull] IEnumerable<object> currentPath)
    {
        // The base only validates the path. Overrides read the current node from it.
        Always.RequiresNotNull(currentPath, nameof(currentPath));
    }

    protected virtual void RetrieveSelection([NotNull] IEnumerable<IEnumerable<object>> selectedNodePaths)
    {
        // The base only validates the paths. Overrides read the selection from them.
        Always.RequiresNotNull(selectedNodePaths, nameof(selectedNodePaths));
    }

    protected void ResetSize()
    {
        // Designer reset hook for Size, which restores the size captured in Construct.
        this.Size = _initialSize;
    }

    protected bool ShouldSerializeSize()
    {
        // Designer hook: Size is serialized only when it differs from the captured initial size.
        return this.Size != _initialSize;
    }

    #endregion

    #region Private methods

    private void browseNodesControl_BrowseErrorsEvent([NotNull] object sender, [NotNull] BrowseErrorsEventArgs e)
    {
        var errorsCollection = e.ErrorsCollection;
        // With no error collection there is nothing to report.
        if (errorsCollection == null)
            return;

        // ReSharper disable once PossibleMultipleEnumeration
        foreach (var browseErrorMessage in errorsCollection)
        {
            if (browseErrorMessage.Level != BrowseErrorLevel.BrowsingException)
                continue;
            var exception = browseErrorMessage.Exception;
            if (exception == null)
                continue;
            BrowseFailure?.Invoke(this, new FailureEventArgs(exception));
        }
    }

    private void browseNodesControl_CurrentPathChanged([NotNull] object sender, [NotNull] BrowseCurrentPathEventArgs e)
    {
        try
        {
            // Set before any early return; the finally block clears it on every exit. While it is
            // set, assigning FinalCurrentPath does not write back into the inner control.
            _inCurrentPathChanged = true;

            // Paths that are not final are ignored, so no retrieval or notification happens for
            // them.
            if (!e.IsFinal)
                return;

            // The first "final" current path at activation seems to be redundant with some other calls to retrievation,
            // and is not acted upon.
            if (e.IsFirstFinalAsCurrentPathAtActivation)
                return;

            // The first "final" current path occurring by setting the CurrentPath service property seems to be redundant
            // with some other calls to retrievation, and is not acted upon, except in the case of Expand levels.
            if (e.IsFirstFinalAsCurrentPathAtSetting)
            {
                // Expands from the root, which is the empty path. For example, ExpandLevels = 2
                // opens the first two levels under the root.
                if (ExpandLevels != 0)
                    browseNodesControl.ExpandNode(Array.Empty<object>(), ExpandLevels);
                return;
            }

            // Because _inCurrentPathChanged is set, this updates only the stored path and does not
            // feed it back into the inner control.
            FinalCurrentPath = e.CurrentPath;

            // Retrievation of the control
            RetrieveCurrentNode();

            // Notify
            CurrentNodeChanged?.Invoke(this, EventArgs.Empty);
        }
        finally
        {
            _inCurrentPathChanged = false;
        }
    }


    private void browseNodesControl_DoubleClickOnSelectableNodeInList([NotNull] object sender, [NotNull] BrowseNodePathEventArgs e)
    {
        NodeDoubleClick?.Invoke(this, EventArgs.Empty);
    }

    private void browseNodesControl_DoubleClickOnSelectableNodeInTree([NotNull] object sender, [NotNull] BrowseNodePathEventArgs e)
    {
        // A tree double-click is forwarded only when it has been enabled.
        if (!RecognizeDoubleClickInTree)
            return;

        NodeDoubleClick?.Invoke(this, EventArgs.Empty);
    }

    private void browseNodesControl_MinimumSizeChanged([NotNull] object sender, [NotNull] EventArgs e)
    {
        // Mirrors the inner control's minimum size, so this control cannot shrink below what the
        // inner control needs.
        this.MinimumSize = ((BrowseNodesControl) sender).MinimumSize;
    }

    private void browseNodesControl_SelectedNodePathsChanged([NotNull] object sender, [NotNull] EventArgs e)
    {
        try
        {
            // Makes RefreshSelectedNodePaths a no-op for the duration, for example if a
            // RetrieveSelection override calls it.
            _inSelectedNodePathsChanged = true;

            // Retrievation of the control
            RetrieveSelection(browseNodesControl.SelectedNodePaths);

            // Notify
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }
        finally
        {
            _inSelectedNodePathsChanged = false;
        }
    }

    private void Construct()
    {
        // Creates the inner control and subscribes all event handlers before any other line
        // touches browseNodesControl.
        InitializeComponent();

        // Taken after InitializeComponent has set the 450 by 300 size, so the size serialization
        // hooks compare against that size.
        _initialSize = this.Size;

        // The initial View must reach the inner control here, because the View setter acts only on
        // a change.
        browseNodesControl.NodesListViewView = View;

        // Initial value is required before Invariant is checked
        BrowseSupport = new DefaultBrowseSupport();
    }

    [CanBeNull]
    private ToolStripItem CreateDefaultContextMenuItem([NotNull] IEnumerable<object> nodePath, bool isManual,
        [NotNull] IBrowsePresentationHost browsePresentationHost)
    {
        // ReSharper disable once ConstantNullCoalescingCondition
        var enumeratedNodePath = nodePath as IList<object> ?? nodePath?.ToList();
        // Adapts the path to a list, asks the virtual hook for an item, and makes a returned item
        // bold to mark it as the default.
        var result = CreateDefaultMenuItem(enumeratedNodePath);
        if (result != null)
            result.Font = new Font(result.Font, FontStyle.Bold);
        return result;
    }

    [CanBeNull]
    private ToolStripItem CreateEditContextMenuItem([NotNull] IEnumerable<object> nodePath, bool isManual,
        [NotNull] IBrowsePresentationHost browsePresentationHost)
    {
        // ReSharper disable once ConstantNullCoalescingCondition
        var enumeratedNodePath = nodePath as IList<object> ?? nodePath?.ToList();
        ToolStripItem result = null;
        // An Edit item appears only for manual requests whose last node has an editor.
        if (isManual)
            // ReSharper disable once AssignNullToNotNullAttribute
            if (UITypeEditorUtilities.CanEdit(enumeratedNodePath.Last()))
            {
                result = new ToolStripMenuItem
                {
                    Text = "&Edit...",
                    Image = Resource1.Edit,
                    ShortcutKeys = Keys.Control | Keys.Enter,
                };
                // The lambda captures the listed path and the host, so a click edits exactly the
                // node the menu was built for.
                result.Click += (_, _) => EditNode(enumeratedNodePath, browsePresentationHost);
            }
        return result;
    }

    [NotNull]
    private IEnumerable<ToolStripItem> CreateExternalCommandContextMenuItems([NotNull] IEnumerable<object> nodePath, bool isManual,
        [NotNull] IBrowsePresentationHost browsePresentationHost)
    {
        // ReSharper disable once ConstantNullCoalescingCondition
        var enumeratedNodePath = nodePath as IList<object> ?? nodePath?.ToList();
        // Adapts the path to a list and hands it to the virtual overload that subclasses override.
        return CreateExternalCommandContextMenuItems(enumeratedNodePath);
    }

    /// <summary>
    /// The loop repeats only when an edited object would clash with a sibling. The user sees an
    /// error and the editor opens again, on the same already modified object when edited in place,
    /// or on a new copy of the original when cloned. Every other path ends after one edit.
    /// </summary>
    private void EditNode([NotNull] IEnumerable<object> nodePath, [NotNull] IBrowsePresentationHost browsePresentationHost)
    {
        // ReSharper disable once ExpressionIsAlwaysNull
        // ReSharper disable once ConstantNullCoalescingCondition
        var enumeratedNodePath = nodePath as IList<object> ?? nodePath?.ToList();
        // ReSharper disable once AssignNullToNotNullAttribute
        object originalComponent = enumeratedNodePath.Last();
        while (true)
        {
            // The value to being edited
            var clone = (originalComponent as ICloneable)?.Clone();
            // A node that is not ICloneable, or whose Clone returns null, is edited in place.
            var component = clone ?? originalComponent;

            // Opens the editor for the node, with this control as the owner for the runtime
            // services.
            var editedComponent = UITypeEditorUtilities.Edit(new TypeDescriptorContext(component), new Design.RuntimeServiceProvider(this), component);

            // If not editing a clone, the change was done already through reference
            if (clone == null)
            {
                // In-place case: the host decides whether the edited node would clash with a
                // sibling.
                if (!browsePresentationHost.CanReplaceNode(enumeratedNodePath, editedComponent))
                {
                    ErrorBox.ShowText(this, "Node Conflict",
                        $"The node has been edited in such a way that it would conflict with some existing sibling node. Please repeat the editing and avoid the conflict.");
                    continue;
                }

                // Produce the new path by replacing the last node
                var newNodePath = enumeratedNodePath.TakeAllButLast().AppendOne(editedComponent);

                // The presentation host internal implementation will figure out whether something (e.g. the List part)
                // needs refreshing given both the old and the new path.
                browsePresentationHost.ReplaceManualNode(enumeratedNodePath, newNodePath, true);
                // The host receives both the old path and the new path built by replacing the last
                // node.
                return;
            }

            // Edited component was cloned - so we check for equality now.
            if (editedComponent.Equals(originalComponent))
            {
                // Do absolutely nothing.
                return;
            }

            // Get the second to last node in the path.
            var parentComponent = enumeratedNodePath.SecondLastOrDefault();

            // If the edited node no longer matches the original one, replace the last node in the path.
            if (!browseNodesControl.Browseable.MatchNode(parentComponent, editedComponent, originalComponent))
            {
                // Cloned case with a changed identity: the same sibling conflict check as in
                // place, retried on a fresh clone.
                if (!browsePresentationHost.CanReplaceNode(enumeratedNodePath, editedComponent))
                {
                    ErrorBox.ShowText(this, "Node Conflict",
                        $"The node has been edited in such a way that it would conflict with some existing sibling node. Please repeat the editing and avoid the conflict.");
                    continue;
                }
                // Replaces the last node with the edited clone, keeping the parent part of the
                // path.
                browsePresentationHost.ReplaceManualNode(enumeratedNodePath, enumeratedNodePath.TakeAllButLast().AppendOne(editedComponent), true);
                return;
            }

            // Simply browse to the same path again, so that we can see the new values.
            browsePresentationHost.RefreshNode(enumeratedNodePath);
            // The clone still matches the original in its parent, so the node is refreshed instead
            // of replaced.
            return;
        }
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // Checks the three fields that the class keeps non-null from Construct onward.
        BriviNex.BaseLib.Diagnostics.Assert.True(_browseControlSupport != null);
        BriviNex.BaseLib.Diagnostics.Assert.True(_browseSupport != null);
        BriviNex.BaseLib.Diagnostics.Assert.True(_finalCurrentPath != null);
    }

    private void OnBrowseSupportChange([CanBeNull] IBrowseSupport oldValue)
    {
        // Rebuilt from the new BrowseSupport and the current Kind. Only the final current path is
        // refreshed here; the other settings reach the inner control at the next RefreshAll.
        BrowseControlSupport = CreateBrowseControlSupport();
        RefreshFinalCurrentPath();
    }

    private void OnFinalCurrentPathChanged([NotNull] IEnumerable<object> oldValue)
    {
        // If the call to this method has been caused by the event handler, there is no need to set this
        if (!_inCurrentPathChanged)
            browseNodesControl.CurrentPath = FinalCurrentPath;
    }

    private void OnKindChange(BrowseControlKinds oldValue)
    {
        // The support's ControlKind follows Kind even during initialization, so the next
        // RefreshAll builds options for the new kind.
        BrowseControlSupport.ControlKind = Kind;
        if (Initializing)
            return;
        if (BrowseControlSupport == null)
            return;
        // The nested scope opened by RefreshControlOptions finds the inner control already
        // stopped, so only this outer scope restarts it.
        using (new ModifyBrowseNodesControl(browseNodesControl))
        {
            RefreshControlOptions();
        }
    }

    private void OnViewChange(View oldValue)
    {
        // Initialization phase?
        if (Initializing)
            return;

        // Outside initialization a changed View goes straight to the list part. During
        // initialization RefreshAll applies it instead.
        browseNodesControl.NodesListViewView = View;
    }

    #endregion

    #region Nested classes

    /// <summary>
    /// A scope object: construction records whether the inner control was active and stops it, and
    /// Dispose restarts it only in that case, so nested scopes leave the restart to the outermost
    /// one.
    /// </summary>
    private class ModifyBrowseNodesControl : IDisposable
    {
        public ModifyBrowseNodesControl([NotNull] BrowseNodesControl browseNodesControl)
        {
            _browseNodesControl = browseNodesControl;
            // Read before Stop, since afterwards the control would always report inactive.
            _wasActive = browseNodesControl.IsActive;
            browseNodesControl.Stop();
        }

        public void Dispose()
        {
            if (_wasActive)
                _browseNodesControl.Start();
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #region Private variables (fields)

        [NotNull]
        private readonly BrowseNodesControl _browseNodesControl;

        private readonly bool _wasActive;

        #endregion
    }

    #endregion

    #region Windows Form Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            this.browseNodesControl = new BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesControl();
            this.SuspendLayout();
            // 
            // browseNodesControl
            // 
            this.browseNodesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browseNodesControl.Location = new System.Drawing.Point(0, 0);
            this.browseNodesControl.Name = "browseNodesControl";
            this.browseNodesControl.Size = new System.Drawing.Size(450, 300);
            this.browseNodesControl.TabIndex = 0;
            this.browseNodesControl.BrowseErrorsEvent += new System.EventHandler<BriviNex.BaseLib.Forms.Browsing.Parts.BrowseErrorsEventArgs>(this.browseNodesControl_BrowseErrorsEvent);
            this.browseNodesControl.SelectedNodePathsChanged += new System.EventHandler<System.EventArgs>(this.browseNodesControl_SelectedNodePathsChanged);
            this.browseNodesControl.CurrentPathChanged += new System.EventHandler<BriviNex.BaseLib.Forms.Browsing.Parts.BrowseCurrentPathEventArgs>(this.browseNodesControl_CurrentPathChanged);
            this.browseNodesControl.DoubleClickOnSelectableNodeInTree += new System.EventHandler<BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodePathEventArgs>(this.browseNodesControl_DoubleClickOnSelectableNodeInTree);
            this.browseNodesControl.DoubleClickOnSelectableNodeInList += new System.EventHandler<BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodePathEventArgs>(this.browseNodesControl_DoubleClickOnSelectableNodeInList);
            this.browseNodesControl.MinimumSizeChanged += new System.EventHandler<System.EventArgs>(this.browseNodesControl_MinimumSizeChanged);
            // 
            // BrowseControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.browseNodesControl);
            this.Name = "BrowseControl";
            this.Size = new System.Drawing.Size(450, 300);
            this.ResumeLayout(false);

    }

        #endregion
    }
}
