/*
 * Modal dialog that lets the user pick or build a point object. The point can be browsed from a
 * service obtained through the Connectivity object, or a type can be chosen and a new instance
 * edited in a PropertyGrid. Setting Connectivity runs ConnectivityUpdated, which looks up an
 * IBrowsePointService and an ICreatePointService, decides which tab pages appear and feeds the
 * current Point into the browse control and the properties page. Point is the shared value:
 * entering a tab copies it into that tab's control, and leaving a tab or closing the form copies
 * the tab's value back. Between BeginInit and EndInit the property setters only record dirty
 * flags, and EndInit replays the updates in a fixed order.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Forms.Browsing.Generalized;

namespace BriviNex.BaseLib.Forms.Connectivity.Browsing
{
    /// <summary>
    /// A component for designing a point.
    /// </summary>
    /// <remarks>
    /// Call the PointEditorForm.<see cref="Form.ShowDialog()"/> method to display the
    /// form (or call PointEditorForm.<see cref="Form.ShowDialog(IWin32Window)"/>, overriding
    /// its default owner).
    /// </remarks>
    [ComVisible(false)]
    [Designable(true)]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class PointEditorForm : Form, ISupportInitialize
    {
        //-----------------------------------------------------------------------------
        // Connectivity
        //-----------------------------------------------------------------------------

        #region Connectivity

        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        [NotNull]
        private static readonly IConnectivity DefaultConnectivity = new EmptyConnectivity();

        /// <summary>
        /// Backing field for Connectivity; it starts as the shared DefaultConnectivity instance, so
        /// the getter can promise a non-null result without any setup.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IConnectivity _connectivity = DefaultConnectivity;

        /// <summary>
        /// Gets or sets the connectivity wrapper to be used with this form.
        /// </summary>
        /// <value>
        /// An object that implements the <see cref="IConnectivity"/> interface that
        /// will be used in client-server communication by the point editor.
        /// </value>
        [Description("The connectivity to be used with this form.")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public IConnectivity Connectivity
        {
            get
            {
                // Code Contracts postcondition: callers may rely on a non-null result, which holds
                // because the field is seeded with DefaultConnectivity and the setter rejects
                // null.
                Contract.Ensures(Contract.Result<IConnectivity>() != null);

                return _connectivity;
            }
            set
            {
                // Null is rejected with ArgumentNullException; to return to the default, assign
                // DefaultConnectivity or call ResetConnectivity.
                Contract.Requires<ArgumentNullException>(value != null, "value");

                // Reassigning the same instance does nothing and does not re-read services; call
                // InvalidateConnectivity when the instance's configuration changed in place.
                if (value == _connectivity)
                    return;
                _connectivity = value;
                // Marks connectivity dirty and, unless inside BeginInit/EndInit, immediately
                // rebuilds the tab pages and services.
                InvalidateConnectivity();
            }
        }

        /// <summary>
        /// Found by name by the designer and by the PropertyGrid Reset command; it goes through the
        /// setter, so it triggers InvalidateConnectivity only when the value actually changes.
        /// </summary>
        private void ResetConnectivity()
        {
            this.Connectivity = DefaultConnectivity;
        }

        /// <summary>
        /// Designer serialization hook: Connectivity is written out only when it differs from the
        /// shared default by Equals, which an IConnectivity implementation may override.
        /// </summary>
        private bool ShouldSerializeConnectivity()
        {
            return !this.Connectivity.Equals(DefaultConnectivity);
        }

        /// <summary>
        /// Set by InvalidateConnectivity and read by EndInit; BeginInit clears it so that only
        /// changes made during initialization are replayed.
        /// </summary>
        private bool _connectivityDirty;

        /// <summary>
        /// Forces the point editor to re-read the connectivity configuration.
        /// </summary>
        /// <remarks>
        /// Normally, this method needs not be called. It is exposed only because in some rare
        /// cases, connectivity configuration (particularly the list of available services in
        /// a connectivity object) may be changed programmatically after it has been set.
        /// </remarks>
        public void InvalidateConnectivity()
        {
            // The flag is set even outside initialization; that does no harm because BeginInit
            // resets it before EndInit next reads it.
            _connectivityDirty = true;
            if (!_initializing)
                ConnectivityUpdated();
        }

        #endregion

        //-----------------------------------------------------------------------------
        // Point
        //-----------------------------------------------------------------------------

        #region Point

        [Description("The point to be edited.")]
        [DefaultValue(null)]
        [CanBeNull]
        public object Point
        {
            get
            {
                return _point;
            }
            set
            {
                // The comparison is by reference (object ==), so assigning an equal but distinct
                // object still counts as a change and is pushed to the active tab.
                if (value == _point)
                    return;
                _point = value;
                _pointDirty = true;
                if (!_initializing)
                    PointUpdated();
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private object _point;

        /// <summary>
        /// Set whenever Point changes; only EndInit reads it, calling PointUpdated once for changes
        /// made while initializing.
        /// </summary>
        private bool _pointDirty;

        #endregion

        //-----------------------------------------------------------------------------
        // PointIsAttached
        //-----------------------------------------------------------------------------

        #region PointIsAttached

        [Description("Determines whether the point is attached to its source.")]
        [DefaultValue(false)]
        public bool PointIsAttached
        {
            get
            {
                return _pointIsAttached;
            }
            set
            {
                // As with Point, a change made during initialization is deferred to EndInit;
                // otherwise the Cancel button caption is refreshed at once.
                if (value == _pointIsAttached)
                    return;
                _pointIsAttached = value;
                _pointIsAttachedDirty = true;
                if (!_initializing)
                    PointIsAttachedUpdated();
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _pointIsAttached;

        private bool _pointIsAttachedDirty;

        #endregion

        //-----------------------------------------------------------------------------
        // Initialization
        //-----------------------------------------------------------------------------

        #region Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="PointEditorForm"/> class.
        /// </summary>
        public PointEditorForm()
        {
            // Only the designer layout is built here, so all five designer pages are present; tab
            // visibility is first applied when ConnectivityUpdated runs, via the Connectivity
            // setter, InvalidateConnectivity or EndInit.
            InitializeComponent();
        }

        /// <summary>
        /// Guards set by LeaveTab while it writes Point back, so that PointUpdated does not push
        /// that same value into the control of the page being left.
        /// </summary>
        private bool _inBrowseTabPageDeselected;
        private bool _inPropertiesTabPageDeselected;

        /// <summary>
        /// True between BeginInit and EndInit; while it is set, the Connectivity, Point and
        /// PointIsAttached setters only record dirty flags instead of updating the UI.
        /// </summary>
        private bool _initializing;

        /// <summary>
        /// Signals the object that initialization is starting.
        /// </summary>
        public void BeginInit()
        {
            _initializing = true;
            // Dirty flags are cleared so that EndInit replays only what was assigned during this
            // initialization block.
            _connectivityDirty = false;
            _pointDirty = false;
            _pointIsAttachedDirty = false;
        }

        /// <summary>
        /// Signals the object that initialization is complete.
        /// </summary>
        public void EndInit()
        {
            // The flag is cleared before replaying, so the update methods and the setters they
            // call act immediately instead of deferring again.
            _initializing = false;
            // Order matters: connectivity comes first so the services, tab pages and combo box
            // exist before the point is pushed into them, then the attached state, which affects
            // the Cancel caption.
            if (_connectivityDirty)
            {
                _connectivityDirty = false;
                ConnectivityUpdated();
            }
            if (_pointDirty)
            {
                _pointDirty = false;
                PointUpdated();
            }
            if (_pointIsAttachedDirty)
            {
                _pointIsAttachedDirty = false;
                PointIsAttachedUpdated();
            }
        }

        #endregion

        //-----------------------------------------------------------------------------
        // Pages
        //-----------------------------------------------------------------------------

        #region Pages

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private ICreatePointService _propertiesCreatePointService;

        /// <summary>
        /// Supplies the point types listed in the combo box and creates new instances when the user
        /// picks a type; null disables the combo box.
        /// </summary>
        [CanBeNull]
        protected ICreatePointService PropertiesCreatePointService
        {
            get
            {
                return _propertiesCreatePointService;
            }
            set
            {
                if (value == _propertiesCreatePointService)
                    return;
                _propertiesCreatePointService = value;
                propertiesPointTypeComboBox.Enabled = (PropertiesCreatePointService != null);
                // The list is rebuilt from scratch on every change, so types from a previous
                // service do not remain; with a null service the list stays empty.
                propertiesPointTypeComboBox.Items.Clear();
                if ((PropertiesCreatePointService != null))
                {
                    foreach (Type type in PropertiesCreatePointService.Types)
                    {
                        // Each type listed by the service must be non-null, since the combo box
                        // shows its Name through DisplayMember.
                        Contract.Assert(type != null);
                        propertiesPointTypeComboBox.Items.Add(type);
                    }
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private object _propertiesCurrentPoint;

        /// <summary>
        /// The object shown in the PropertyGrid on the properties page; it is copied to Point only
        /// when that page is left or the form closes.
        /// </summary>
        [CanBeNull]
        protected object PropertiesCurrentPoint
        {
            get
            {
                return _propertiesCurrentPoint;
            }
            [SecuritySafeCritical]
            set
            {
                if (value == _propertiesCurrentPoint)
                    return;
                // The field is assigned before the combo box is touched, so if selecting the type
                // raises SelectedIndexChanged, the handler sees the same type as the current point
                // and changes nothing.
                _propertiesCurrentPoint = value;
                propertiesPropertyGrid.SelectedObject = PropertiesCurrentPoint;
                if (PropertiesCurrentPoint == null)
                {
                    // "Nothing" is selected
                    propertiesPointTypeComboBox.SelectedIndex = -1;
                }
                else
                {
                    // A point is selected; find the type in combo box
                    Type type = PropertiesCurrentPoint.GetType();
                    // A point whose type the create service does not list, or any point when there
                    // is no service, still gets its type added so the combo box can show it; such
                    // types stay until the service changes.
                    if (!propertiesPointTypeComboBox.Items.Contains(type))
                        propertiesPointTypeComboBox.Items.Add(type);
                    propertiesPointTypeComboBox.SelectedItem = type;
                }
                // The OK button follows whether a point is now present, when the properties page
                // is the selected one.
                RefreshOkButtonEnabled();
            }
        }

        /// <summary>
        /// Visibility flags for the five tab pages; each setter rebuilds the whole tab strip
        /// through RefreshTabPages when its value changes, and ConnectivityUpdated is where they
        /// are assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showBrowseTab;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showEditTab;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showFavoritesTab;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showHistoryTab;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showPropertiesTab;

        protected bool ShowBrowseTab
        {
            get
            {
                return _showBrowseTab;
            }
            set
            {
                if (value == _showBrowseTab)
                    return;
                _showBrowseTab = value;
                RefreshTabPages();
            }
        }

        protected bool ShowEditTab
        {
            get
            {
                return _showEditTab;
            }
            set
            {
                if (value == _showEditTab)
                    return;
                _showEditTab = value;
                RefreshTabPages();
            }
        }

        protected bool ShowFavoritesTab
        {
            get
            {
                return _showFavoritesTab;
            }
            set
            {
                if (value == _showFavoritesTab)
                    return;
                _showFavoritesTab = value;
                RefreshTabPages();
            }
        }

        protected bool ShowHistoryTab
        {
            get
            {
                return _showHistoryTab;
            }
            set
            {
                if (value == _showHistoryTab)
                    return;
                _showHistoryTab = value;
                RefreshTabPages();
            }
        }

        protected bool ShowPropertiesTab
        {
            get
            {
                return _showPropertiesTab;
            }
            set
            {
                if (value == _showPropertiesTab)
                    return;
                _showPropertiesTab = value;
                RefreshTabPages();
            }
        }

        #endregion

        //-----------------------------------------------------------------------------
        // Event handlers
        //-----------------------------------------------------------------------------

        #region Event handlers

        private void browsePointBrowseControl_NodeDoubleClick([NotNull] object sender, [NotNull] EventArgs e)
        {
            // These Code Contracts preconditions recur in each handler below and throw
            // ArgumentNullException for a null argument when contract checking is enabled.
            Contract.Requires<ArgumentNullException>(sender != null, "sender");
            Contract.Requires<ArgumentNullException>(e != null, "e");
            // Double-clicking a node accepts the dialog: okButton carries DialogResult.OK, so the
            // click closes the form, and FormClosing then copies the browsed point into Point.
            okButton.PerformClick();
        }

        private void pointBrowseControl1_CurrentPointChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            Contract.Requires<ArgumentNullException>(sender != null, "sender");
            Contract.Requires<ArgumentNullException>(e != null, "e");
            // Selecting or clearing a node in the browse control re-evaluates whether OK can be
            // pressed.
            RefreshOkButtonEnabled();
        }

        private void PointIsAttachedUpdated()
        {
            RefreshCancelButtonText();
        }

        private void PointUpdated()
        {
            // Only the selected page receives the new value; the other page picks it up in
            // tabControl1_Selected when it is entered. The guard flags skip the push while
            // LeaveTab is copying from that same page.
            if (tabControl1.SelectedTab == browseTabPage && !_inBrowseTabPageDeselected)
                browsePointBrowseControl.CurrentPoint = Point;
            if (tabControl1.SelectedTab == propertiesTabPage && !_inPropertiesTabPageDeselected)
                PropertiesCurrentPoint = Point;
        }

        private void propertiesPointTypeComboBox_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            Contract.Requires<ArgumentNullException>(sender != null, "sender");
            Contract.Requires<ArgumentNullException>(e != null, "e");
            // Types are compared, not points, so reselecting the type of the current point keeps
            // its edited values.
            Type previousType = (PropertiesCurrentPoint == null) ? null : PropertiesCurrentPoint.GetType();
            Type newType = (Type)propertiesPointTypeComboBox.SelectedItem;
            if (newType != previousType)
            {
                object point = null;
                // newType is null when the selection is cleared (index -1); then the current point
                // is dropped.
                if (newType != null)
                {
                    // The combo box is disabled when there is no create service, so a type picked
                    // by the user implies that one exists.
                    Contract.Assume(PropertiesCreatePointService != null);
                    // A fresh instance replaces the edited point; any values set on the old one
                    // are discarded.
                    point = PropertiesCreatePointService.CreateObject(newType);
                }
                PropertiesCurrentPoint = point;
                // A newly created point is not attached to a source, so the Cancel button goes
                // back to its Cancel caption.
                PointIsAttached = false;
                // Refreshed here as well because the PropertiesCurrentPoint setter returns early
                // when the created object is the same as the current one.
                RefreshOkButtonEnabled();
            }
        }

        private void RefreshCancelButtonText()
        {
            // Close is shown only for an attached, non-null point on the edit or properties page,
            // and on any other page in that state the caption is left as it was. Every other case
            // shows Cancel.
            if (PointIsAttached && Point != null)
            {
                if (tabControl1.SelectedTab == editTabPage || tabControl1.SelectedTab == propertiesTabPage)
                    cancelButton.Text = Resource1.PointEditorForm_RefreshCancelText_Close;
            }
            else
            {
                cancelButton.Text = Resource1.PointEditorForm_RefreshCancelText_Cancel;
            }            
        }

        private void RefreshOkButtonEnabled()
        {
            // On the browse page OK needs a point from the browse control, and on the properties
            // page a created point; on other pages the enabled state is left unchanged.
            if (tabControl1.SelectedTab == browseTabPage)
                okButton.Enabled = (browsePointBrowseControl.CurrentPoint != null);
            else if (tabControl1.SelectedTab == propertiesTabPage)
                okButton.Enabled = (PropertiesCurrentPoint != null);
        }

        private void RefreshTabPages()
        {
            // Pages are removed and re-added rather than hidden, and the page objects survive in
            // their fields. Each page is inserted at index 0, so the final order is the reverse of
            // the insert order and the last SelectTab call wins. Example: with ShowPropertiesTab
            // and ShowBrowseTab true, properties is inserted first and browse goes ahead of it,
            // giving [browse, properties] with browse selected.
            tabControl1.TabPages.Clear();
            if (ShowHistoryTab)
            {
                tabControl1.TabPages.Insert(0, favoritesTabPage);
                tabControl1.SelectTab(favoritesTabPage);
            }
            if (ShowFavoritesTab)
            {
                tabControl1.TabPages.Insert(0, historyTabPage);
                tabControl1.SelectTab(historyTabPage);
            }
            if (ShowPropertiesTab)
            {
                tabControl1.TabPages.Insert(0, propertiesTabPage);
                tabControl1.SelectTab(propertiesTabPage);
            }
            if (ShowEditTab)
            {
                tabControl1.TabPages.Insert(0, editTabPage);
                tabControl1.SelectTab(editTabPage);
            }
            if (ShowBrowseTab)
            {
                tabControl1.TabPages.Insert(0, browseTabPage);
                tabControl1.SelectTab(browseTabPage);
            }
        }

        /// <summary>
        /// Closing from any page first commits that page's value into Point, the same as switching
        /// away from it.
        /// </summary>
        private void PointEditorForm_FormClosing([NotNull] object sender, [NotNull] FormClosingEventArgs e)
        {
            Contract.Requires<ArgumentNullException>(sender != null, "sender");
            Contract.Requires<ArgumentNullException>(e != null, "e");
            // Assumes a page is selected when the form closes; ConnectivityUpdated always shows
            // the properties page, and before it runs the designer pages are all present.
            Contract.Assume(tabControl1.SelectedTab != null);
            LeaveTab(tabControl1.SelectedTab);
        }

        private void LeaveTab([NotNull] TabPage tabPage)
        {
            Contract.Requires<ArgumentNullException>(tabPage != null, "tabPage");
            // Copy point from browse tab to Point property. We cannot wait until form closes, because
            // the connection will be deactivated and we can get disposed references in our custom controls.
            // Furthermore, the current node may have been updated meantime.
            if (tabPage == browseTabPage && ShowBrowseTab)
            {
                // A null browsed point is not copied, so leaving the browse page with no node
                // selected keeps the previous Point.
                object browsedPoint = browsePointBrowseControl.CurrentPoint;
                if (browsedPoint != null)
                {
                    try
                    {
                        // The guard stops PointUpdated from writing this point back into the
                        // browse control; the finally block clears it even if the Point setter
                        // throws.
                        _inBrowseTabPageDeselected = true;
                        Point = browsedPoint;
                    }
                    finally
                    {
                        _inBrowseTabPageDeselected = false;
                    }
                }
            }
            // Copy point from properties tab to Point property, to avoid later glitch when Point.Value is consulted.
            if (tabPage == propertiesTabPage && ShowPropertiesTab)
            {
                try
                {
                    _inPropertiesTabPageDeselected = true;
                    // Unlike the browse page, a null point is copied too, so leaving the
                    // properties page with no type selected clears Point.
                    Point = PropertiesCurrentPoint;
                }
                finally
                {
                    _inPropertiesTabPageDeselected = false;
                }
            }
        }

        private void tabControl1_Deselected([NotNull] object sender, [NotNull] TabControlEventArgs e)
        {
            Contract.Requires<ArgumentNullException>(sender != null, "sender");
            Contract.Requires<ArgumentNullException>(e != null, "e");
            // Only a non-null page from the event arguments is committed.
            if (e.TabPage != null)
                LeaveTab(e.TabPage);
        }

        private void tabControl1_Selected([NotNull] object sender, [NotNull] TabControlEventArgs e)
        {
            Contract.Requires<ArgumentNullException>(sender != null, "sender");
            Contract.Requires<ArgumentNullException>(e != null, "e");
            // Copy point from Point property to Browse Control and retrieve current node,
            // They may have been updated between leaving the tab and now.
            if (e.TabPage == browseTabPage && ShowBrowseTab)
            {
                // If Point is already the control's point, the control is only told to refresh it;
                // otherwise the new point is assigned. Either way the current node is looked up
                // again afterwards.
                object pointToBrowse = browsePointBrowseControl.CurrentPoint;
                if (Point == pointToBrowse)
                    browsePointBrowseControl.CurrentPointUpdated();
                else
                    browsePointBrowseControl.CurrentPoint = Point;
                browsePointBrowseControl.RetrieveCurrentNode();     // Forced
            }
            // Copy point from Point property to Properties Control and select its type in the ComboBox.
            if (e.TabPage == propertiesTabPage && ShowPropertiesTab)
                PropertiesCurrentPoint = Point;
            // The caption and the OK state depend on the newly selected page, so both are
            // recomputed on every page switch.
            RefreshCancelButtonText();
            RefreshOkButtonEnabled();
        }

        #endregion

        //-----------------------------------------------------------------------------
        // Connectivity updating
        //-----------------------------------------------------------------------------

        #region Connectivity updating

        private void ConnectivityUpdated()
        {
            // A null browse service hides the browse page; here the properties page is always
            // shown and the edit, history and favorites pages are always hidden.
            IBrowsePointService browsePointService = this.Connectivity.GetService<IBrowsePointService>();
            ShowBrowseTab = (browsePointService != null);
            ShowEditTab = false;
            ShowPropertiesTab = true;
            ShowHistoryTab = false;
            ShowFavoritesTab = false;
            // Configure Properties tab
            if (ShowPropertiesTab)
            {
                // Set before PropertiesCurrentPoint so the combo box already lists the service's
                // types when the point's type is selected; a null service leaves the combo box
                // empty and disabled.
                PropertiesCreatePointService = this.Connectivity.GetService<ICreatePointService>();
                PropertiesCurrentPoint = Point;
            }
            else
            {
                PropertiesCreatePointService = null;
                PropertiesCurrentPoint = null;
            }
            // Configure Browse tab
            if (ShowBrowseTab)
            {
                Contract.Assume(browsePointService != null);
                // The service and the point are assigned inside the browse control's
                // BeginInit/EndInit block, with the service first.
                browsePointBrowseControl.BeginInit();
                browsePointBrowseControl.BrowsePointService= browsePointService;
                browsePointBrowseControl.CurrentPoint = Point;
                browsePointBrowseControl.EndInit();
            }
            else
            {
                // Without a browse service the control is reset to its default service and left
                // with no point.
                browsePointBrowseControl.BrowsePointService = PointBrowseControl.DefaultBrowsePointService;
                browsePointBrowseControl.CurrentPoint = null;
            }
        }

        #endregion

        //-----------------------------------------------------------------------------
        // Invariants
        //-----------------------------------------------------------------------------

        #region Invariants

        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            // Code Contracts invariant, checked when runtime contract checking is enabled: the
            // connectivity is never null and every designer-created control exists after
            // construction.
            Contract.Invariant(_connectivity != null);
            Contract.Invariant(browseTabPage != null);
            Contract.Invariant(cancelButton != null);
            Contract.Invariant(editTabPage != null);
            Contract.Invariant(favoritesTabPage != null);
            Contract.Invariant(historyTabPage != null);
            Contract.Invariant(okButton != null);
            Contract.Invariant(browsePointBrowseControl != null);
            Contract.Invariant(propertiesTabPage != null);
            Contract.Invariant(propertiesPointTypeComboBox != null);
            Contract.Invariant(propertiesPointTypeLabel != null);
            Contract.Invariant(propertiesPropertyGrid != null);
            Contract.Invariant(tabControl1 != null);
        }

        #endregion

        //-----------------------------------------------------------------------------
        // Windows Form Designer generated code
        //-----------------------------------------------------------------------------

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        [CanBeNull]
        private IContainer components;

        /// <summary>
        /// Designer-created controls; the tab page fields keep their pages while RefreshTabPages
        /// removes them from tabControl1, so the pages can be inserted again later.
        /// </summary>
        [NotNull]
        private TabControl tabControl1;
        [NotNull]
        private TabPage browseTabPage;
        [NotNull]
        private TabPage propertiesTabPage;
        [NotNull]
        private TabPage editTabPage;
        [NotNull]
        private Button okButton;
        [NotNull]
        private Button cancelButton;
        [NotNull]
        private PointBrowseControl browsePointBrowseControl;
        [NotNull]
        private ComboBox propertiesPointTypeComboBox;
        [NotNull]
        private PropertyGrid propertiesPropertyGrid;
        [NotNull]
        private Label propertiesPointTypeLabel;
        [NotNull]
        private TabPage historyTabPage;
        [NotNull]
        private TabPage favoritesTabPage;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [SecuritySafeCritical]
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PointEditorForm));
            this.tabControl1 = new TabControl();
            this.browseTabPage = new TabPage();
            this.browsePointBrowseControl = new PointBrowseControl();
            this.editTabPage = new TabPage();
            this.propertiesTabPage = new TabPage();
            this.propertiesPointTypeLabel = new Label();
            this.propertiesPropertyGrid = new PropertyGrid();
            this.propertiesPointTypeComboBox = new ComboBox();
            this.favoritesTabPage = new TabPage();
            this.historyTabPage = new TabPage();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.tabControl1.SuspendLayout();
            this.browseTabPage.SuspendLayout();
            ((ISupportInitialize)(this.browsePointBrowseControl)).BeginInit();
            this.propertiesTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.browseTabPage);
            this.tabControl1.Controls.Add(this.editTabPage);
            this.tabControl1.Controls.Add(this.propertiesTabPage);
            this.tabControl1.Controls.Add(this.favoritesTabPage);
            this.tabControl1.Controls.Add(this.historyTabPage);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Selected += new TabControlEventHandler(this.tabControl1_Selected);
            this.tabControl1.Deselected += new TabControlEventHandler(this.tabControl1_Deselected);
            // 
            // browseTabPage
            // 
            this.browseTabPage.Controls.Add(this.browsePointBrowseControl);
            resources.ApplyResources(this.browseTabPage, "browseTabPage");
            this.browseTabPage.Name = "browseTabPage";
            this.browseTabPage.UseVisualStyleBackColor = true;
            // 
            // browsePointBrowseControl
            // 
            resources.ApplyResources(this.browsePointBrowseControl, "browsePointBrowseControl");
            this.browsePointBrowseControl.Kind = BrowseControlKinds.Tree | BrowseControlKinds.List | BrowseControlKinds.Controls;
            this.browsePointBrowseControl.Name = "browsePointBrowseControl";
            this.browsePointBrowseControl.CurrentPointChanged += new EventHandler(this.pointBrowseControl1_CurrentPointChanged);
            this.browsePointBrowseControl.NodeDoubleClick += new EventHandler(this.browsePointBrowseControl_NodeDoubleClick);
            // 
            // editTabPage
            // 
            resources.ApplyResources(this.editTabPage, "editTabPage");
            this.editTabPage.Name = "editTabPage";
            this.editTabPage.UseVisualStyleBackColor = true;
            // 
            // propertiesTabPage
            // 
            this.propertiesTabPage.Controls.Add(this.propertiesPointTypeLabel);
            this.propertiesTabPage.Controls.Add(this.propertiesPropertyGrid);
            this.propertiesTabPage.Controls.Add(this.propertiesPointTypeComboBox);
            resources.ApplyResources(this.propertiesTabPage, "propertiesTabPage");
            this.propertiesTabPage.Name = "propertiesTabPage";
            this.propertiesTabPage.UseVisualStyleBackColor = true;
            // 
            // propertiesPointTypeLabel
            // 
            resources.ApplyResources(this.propertiesPointTypeLabel, "propertiesPointTypeLabel");
            this.propertiesPointTypeLabel.Name = "propertiesPointTypeLabel";
            // 
            // propertiesPropertyGrid
            // 
            resources.ApplyResources(this.propertiesPropertyGrid, "propertiesPropertyGrid");
            this.propertiesPropertyGrid.CategoryForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.propertiesPropertyGrid.Name = "propertiesPropertyGrid";
            // 
            // propertiesPointTypeComboBox
            // 
            this.propertiesPointTypeComboBox.DisplayMember = "Name";
            this.propertiesPointTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.propertiesPointTypeComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.propertiesPointTypeComboBox, "propertiesPointTypeComboBox");
            this.propertiesPointTypeComboBox.Name = "propertiesPointTypeComboBox";
            this.propertiesPointTypeComboBox.SelectedIndexChanged += new EventHandler(this.propertiesPointTypeComboBox_SelectedIndexChanged);
            // 
            // favoritesTabPage
            // 
            resources.ApplyResources(this.favoritesTabPage, "favoritesTabPage");
            this.favoritesTabPage.Name = "favoritesTabPage";
            this.favoritesTabPage.UseVisualStyleBackColor = true;
            // 
            // historyTabPage
            // 
            resources.ApplyResources(this.historyTabPage, "historyTabPage");
            this.historyTabPage.Name = "historyTabPage";
            this.historyTabPage.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // PointEditorForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.tabControl1);
            this.Name = "PointEditorForm";
            this.ShowIcon = false;
            this.SizeGripStyle = SizeGripStyle.Show;
            this.FormClosing += new FormClosingEventHandler(this.PointEditorForm_FormClosing);
            this.tabControl1.ResumeLayout(false);
            this.browseTabPage.ResumeLayout(false);
            ((ISupportInitialize)(this.browsePointBrowseControl)).EndInit();
            this.propertiesTabPage.ResumeLayout(false);
            this.propertiesTabPage.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
