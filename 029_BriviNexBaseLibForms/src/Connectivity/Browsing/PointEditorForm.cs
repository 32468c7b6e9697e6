/*
 * A dialog form that lets the user choose or edit a point object on up to five tab pages (Browse,
 * Edit, Properties, Favorites, History) and close it with OK or Cancel. Setting Point or
 * PointIsAttached, or calling InvalidateConnectivity, sets a dirty flag and reacts at once unless
 * the change falls between BeginInit and EndInit; EndInit then replays the deferred reactions.
 * PointUpdated hands the point only to the page that is currently selected, either the browse
 * control or the Properties page. PropertiesCurrentPoint keeps the property grid, the type combo
 * box and the OK button in step. Each change to a tab-visibility flag rebuilds the whole tab set.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Connectivity.Point;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Connectivity.Browsing
{
    /// <summary>
    /// Provides a form for editing point objects.
    /// </summary>
    [ComVisible(false)]
    [Designable(true)]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public partial class PointEditorForm : Form, ISupportInitialize
    {
        // ReSharper disable MemberHidesStaticFromOuterClass
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        [NotNull]
        static readonly IConnectivity DefaultConnectivity = new EmptyConnectivity();
        // ReSharper restore MemberHidesStaticFromOuterClass

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private IConnectivity _connectivity = DefaultConnectivity; // must be never null

        /// <summary>
        /// All five tab-visibility flags start true; each Show*Tab setter stores a changed value
        /// and rebuilds the pages through RefreshTabPages.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _showBrowseTab = true;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _showEditTab = true;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _showFavoritesTab = true;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _showHistoryTab = true;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _showPropertiesTab = true;

        [CanBeNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICreatePointService _propertiesCreatePointService;
        /// <summary>
        /// Backing field of PropertiesCurrentPoint, mirrored into the property grid's
        /// SelectedObject by its setter.
        /// </summary>
        [CanBeNull, DebuggerBrowsable(DebuggerBrowsableState.Never)] private object _propertiesCurrentPoint;

        /// <summary>
        /// This flag and the two other dirty flags are set by their setters or by
        /// InvalidateConnectivity, cleared by BeginInit, and consumed by EndInit.
        /// </summary>
        private bool _connectivityDirty;
        /// <summary>
        /// While this flag is true, PointUpdated does not push the point into the browse control.
        /// </summary>
        private bool _inBrowseTabPageDeselected;
        private bool _initializing;
        /// <summary>
        /// While this flag is true, PointUpdated does not push the point into the Properties page.
        /// </summary>
        private bool _inPropertiesTabPageDeselected;
        [CanBeNull, DebuggerBrowsable(DebuggerBrowsableState.Never)] private object _point;
        private bool _pointDirty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _pointIsAttached;
        private bool _pointIsAttachedDirty;

        /// <summary>
        /// Container for designer components; it can be null, so Dispose checks it before
        /// disposing.
        /// </summary>
        [CanBeNull] private IContainer components;
        [NotNull] private TabControl tabControl1;
        [NotNull] private TabPage browseTabPage;
        [NotNull] private TabPage propertiesTabPage;
        [NotNull] private TabPage editTabPage;
        [NotNull] private Button okButton;
        [NotNull] private Button cancelButton;
        [NotNull] private PointBrowseControl browsePointBrowseControl;
        [NotNull] private ComboBox propertiesPointTypeComboBox;
        [NotNull] private PropertyGrid propertiesPropertyGrid;
        [NotNull] private Label propertiesPointTypeLabel;
        [NotNull] private TabPage historyTabPage;
        [NotNull] private TabPage favoritesTabPage;

        /// <summary>
        /// Initializes a new instance of the <see cref="PointEditorForm"/> class.
        /// </summary>
        public PointEditorForm()
        {
            // Assigns every NotNull control field and wires the event handlers; ObjectInvariant
            // depends on these assignments.
            InitializeComponent();
        }

        [ContractInvariantMethod, UsedImplicitly]
        // ReSharper disable UnusedMember.Local
        private static void ClassInvariant()
        {
        }
        // ReSharper restore UnusedMember.Local

        /// <summary>
        /// Gets or sets the connectivity to be used with this form.
        /// </summary>
        [NotNull]
        [Description("The connectivity to be used with this form.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public IConnectivity Connectivity
        {
            // Never returns null, because the field starts at DefaultConnectivity and the setter
            // rejects null.
            get { ContractUtils.EnsuresNotNullResult<IConnectivity>(); return _connectivity; }
            set
            {
                // The InvalidValue attribute on this property declares ArgumentNullException for a
                // null value.
                ContractUtils.RequiresNotNull(value, "value");
                // Assignment alone sets no dirty flag and calls no update; InvalidateConnectivity
                // is what triggers ConnectivityUpdated.
                _connectivity = value;
            }
        }

        /// <summary>
        /// Gets or sets the point to be edited.
        /// </summary>
        [CanBeNull]
        [Description("The point to be edited.")]
        [DefaultValue(null)]
        public object Point
        {
            get { return _point; }
            set
            {
                // The == here compares object references, so setting the same instance again does
                // nothing, while a distinct but equal instance counts as a change.
                if (value == _point)
                    return;
                _point = value;
                // The flag is set even outside initialization; BeginInit clears it, so a stale
                // flag is never replayed by a later EndInit.
                _pointDirty = true;
                // Between BeginInit and EndInit the reaction is deferred, and EndInit calls
                // PointUpdated once, however many times the value changed.
                if (!_initializing)
                    PointUpdated();
            }
        }

        /// <summary>
        /// Gets or sets a value that determines whether the point is attached
        /// to its source.
        /// </summary>
        [Description("Determines whether the point is attached to its source.")]
        [DefaultValue(false)]
        public bool PointIsAttached
        {
            get { return _pointIsAttached; }
            set
            {
                if (value == _pointIsAttached)
                    return;
                _pointIsAttached = value;
                // Deferred exactly like Point: outside initialization PointIsAttachedUpdated runs
                // at once, otherwise EndInit runs it.
                _pointIsAttachedDirty = true;
                if (!_initializing)
                    PointIsAttachedUpdated();
            }
        }

        /// <summary>
        /// Notifies the form that the connectivity has been changed.
        /// </summary>
        public void InvalidateConnectivity()
        {
            // There is no equality check, so each call requests an update.
            _connectivityDirty = true;
            if (!_initializing)
                ConnectivityUpdated();
        }

        /// <summary>
        /// Signalizes that the initialization is starting.
        /// </summary>
        public void BeginInit()
        {
            // Clearing the flags here means only changes made after BeginInit are replayed by
            // EndInit.
            _initializing = true;
            _connectivityDirty = false;
            _pointDirty = false;
            _pointIsAttachedDirty = false;
        }

        /// <summary>
        /// Signalizes that the initialization is complete.
        /// </summary>
        public void EndInit()
        {
            // Initialization ends before the replays, so any setter they invoke reacts immediately
            // instead of deferring again.
            _initializing = false;
            // Replay order is fixed: connectivity, then point, then attached flag; each flag is
            // cleared just before its update runs.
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

        /// <summary>
        /// The service used when a new point needs to be created during the operation.
        /// </summary>
        [CanBeNull]
        protected ICreatePointService PropertiesCreatePointService
        {
            get { return _propertiesCreatePointService; }
        }

        /// <summary>
        /// The point edited on the Properties page.
        /// </summary>
        [CanBeNull]
        protected object PropertiesCurrentPoint
        {
            get { return _propertiesCurrentPoint; }
            [SecuritySafeCritical]
            set
            {
                // Reference comparison; an unchanged instance skips the grid, combo box and OK
                // button refresh.
                if (value == _propertiesCurrentPoint)
                    return;
                _propertiesCurrentPoint = value;

                // A null value clears the grid.
                propertiesPropertyGrid.SelectedObject = PropertiesCurrentPoint;

                // Index -1 clears the combo box selection for a null point.
                if (PropertiesCurrentPoint == null)
                    propertiesPointTypeComboBox.SelectedIndex = -1;
                else
                {
                    Type type = PropertiesCurrentPoint.GetType();
                    // Types are added on demand and Contains prevents duplicates; two successive
                    // points of the same type add one entry, and a point of a second type adds
                    // another.
                    if (!propertiesPointTypeComboBox.Items.Contains(type))
                        propertiesPointTypeComboBox.Items.Add(type);
                    // Changing the selection raises SelectedIndexChanged, whose handler only
                    // checks its arguments.
                    propertiesPointTypeComboBox.SelectedItem = type;
                }

                // The OK state depends on PropertiesCurrentPoint whenever the Properties tab is
                // selected.
                RefreshOkButtonEnabled();
            }
        }

        /// <summary>
        /// Gets or sets a value that determines whether the Browse tab page is shown.
        /// </summary>
        protected bool ShowBrowseTab
        {
            get { return _showBrowseTab; }
            set
            {
                // An unchanged value skips the rebuild; a changed one rebuilds every page and
                // reselects the first visible one, and the other four setters behave the same way.
                if (value == _showBrowseTab)
                    return;

                _showBrowseTab = value;
                RefreshTabPages();
            }
        }

        /// <summary>
        /// Gets or sets a value that determines whether the Edit tab page is shown.
        /// </summary>
        protected bool ShowEditTab
        {
            get { return _showEditTab; }
            set
            {
                if (value == _showEditTab)
                    return;

                _showEditTab = value;
                RefreshTabPages();
            }
        }

        /// <summary>
        /// Gets or sets a value that determines whether the Favorites tab page is shown.
        /// </summary>
        protected bool ShowFavoritesTab
        {
            get { return _showFavoritesTab; }
            set
            {
                if (value == _showFavoritesTab)
                    return;

                _showFavoritesTab = value;
                RefreshTabPages();
            }
        }

        /// <summary>
        /// Gets or sets a value that determines whether the History tab page is shown.
        /// </summary>
        protected bool ShowHistoryTab
        {
            get { return _showHistoryTab; }
            set
            {
                if (value == _showHistoryTab)
                    return;

                _showHistoryTab = value;
                RefreshTabPages();
            }
        }

        /// <summary>
        /// Gets or sets a value that determines whether the Properties tab page is shown.
        /// </summary>
        protected bool ShowPropertiesTab
        {
            get { return _showPropertiesTab; }
            set
            {
                if (value == _showPropertiesTab)
                    return;

                _showPropertiesTab = value;
                RefreshTabPages();
            }
        }

        /// <summary>
        /// Only checks its arguments; a double-click changes no state.
        /// </summary>
        private void browsePointBrowseControl_NodeDoubleClick([NotNull] object sender, [NotNull] EventArgs e)
        {
            #region Contract
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
            #endregion // Contract
        }

        /// <summary>
        /// Only checks its argument.
        /// </summary>
        void LeaveTab([NotNull] TabPage tabPage)
        {
            #region Contract
            ContractUtils.RequiresNotNull(tabPage, "tabPage");
            #endregion // Contract
        }

        #region Invariant and Contract-supporting Methods

        [ContractInvariantMethod, UsedImplicitly]
// ReSharper disable UnusedMember.Local
        void ObjectInvariant()
        {
            // This invariant holds because the field starts at DefaultConnectivity and the
            // Connectivity setter rejects null.
            Contract.Invariant(_connectivity != null);

            // Each control field checked here is assigned in InitializeComponent, which the
            // constructor calls.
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
// ReSharper restore UnusedMember.Local

        #endregion // Invariant and Contract-supporting Methods

        private void pointBrowseControl1_CurrentPointChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            #region Contract
            // Only checks its arguments; a change of the browse control's point is not copied back
            // to Point here.
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
            #endregion // Contract
        }

        private void PointEditorForm_FormClosing([NotNull] object sender, [NotNull] FormClosingEventArgs e)
        {
            #region Contract
            // Only checks its arguments; closing is never cancelled here.
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
            #endregion // Contract
        }

        private void PointIsAttachedUpdated()
        {
            // The Cancel button caption depends on PointIsAttached, so it is refreshed whenever
            // that flag changes.
            RefreshCancelButtonText();
        }

        private void PointUpdated()
        {
            // Only the selected page receives the point; it is skipped while that page's
            // deselection flag is set.
            if (tabControl1.SelectedTab == browseTabPage && !_inBrowseTabPageDeselected)
                browsePointBrowseControl.CurrentPoint = Point;
            if (tabControl1.SelectedTab == propertiesTabPage && !_inPropertiesTabPageDeselected)
                PropertiesCurrentPoint = Point;
        }

        private void propertiesPointTypeComboBox_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            #region Contract
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
            #endregion // Contract
        }

        private void RefreshCancelButtonText()
        {
            // Example: if the point is attached and non-null and Edit or Properties is selected,
            // the caption becomes the Close text; on the Browse tab it is left as it was. In every
            // other case it becomes the Cancel text.
            if (PointIsAttached && Point != null)
            {
                var isCancellable = tabControl1.SelectedTab == editTabPage
                        || tabControl1.SelectedTab == propertiesTabPage;
                if (isCancellable)
                    cancelButton.Text = Resource1.PointEditorForm_RefreshCancelText_Close;
            }
            else
                cancelButton.Text = Resource1.PointEditorForm_RefreshCancelText_Cancel;
        }

        private void RefreshOkButtonEnabled()
        {
            // Browse enables OK only when the browse control has a current point, and Properties
            // only when PropertiesCurrentPoint is non-null; other tabs leave Enabled unchanged.
            if (tabControl1.SelectedTab == browseTabPage)
                okButton.Enabled = (browsePointBrowseControl.CurrentPoint != null);
            else if (tabControl1.SelectedTab == propertiesTabPage)
                okButton.Enabled = (PropertiesCurrentPoint != null);
        }

        private void RefreshTabPages()
        {
            // Pages are inserted at index 0 in reverse order, so the final order is Browse, Edit,
            // Properties, Favorites, History. Each SelectTab overrides the one before it, so the
            // first visible page ends up selected; for example, with Browse hidden, Edit is
            // selected.
            tabControl1.TabPages.Clear();

            if (ShowHistoryTab)
            {
                tabControl1.TabPages.Insert(0, historyTabPage);
                tabControl1.SelectTab(historyTabPage);
            }

            if (ShowFavoritesTab)
            {
                tabControl1.TabPages.Insert(0, favoritesTabPage);
                tabControl1.SelectTab(favoritesTabPage);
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
        /// Allows the property editor to restore the default value of the Connectivity property.
        /// </summary>
        protected void ResetConnectivity()
        {
            // Restores the shared EmptyConnectivity instance, which is the value
            // ShouldSerializeConnectivity treats as the default.
            Connectivity = DefaultConnectivity;
        }

        /// <summary>
        /// Allows the property editor to determine whether the value of the Connectivity property
        /// needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeConnectivity()
        {
            // Serialization is needed only when the current connectivity is not equal to the
            // shared default instance.
            var result = !Connectivity.Equals(DefaultConnectivity);
            return result;
        }

        private void tabControl1_Deselected([NotNull] object sender, [NotNull] TabControlEventArgs e)
        {
            #region Contract
            // Only checks its arguments; a tab deselection changes no state here.
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
            #endregion // Contract
        }

        private void tabControl1_Selected([NotNull] object sender, [NotNull] TabControlEventArgs e)
        {
            #region Contract
            // Only checks its arguments; a tab selection does not refresh the buttons here.
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
            #endregion // Contract
        }

        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit dispose and only when a container
            // exists; the base class is called in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while controls are created, filled from resources and wired to
        /// events, and the browse control is configured between its BeginInit and EndInit calls. OK
        /// and Cancel are set as AcceptButton and CancelButton with matching DialogResult values,
        /// so Enter and Escape close the dialog with those results.
        /// </summary>
        [SecuritySafeCritical]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(
                    typeof(PointEditorForm));
            tabControl1 = new System.Windows.Forms.TabControl();
            browseTabPage = new System.Windows.Forms.TabPage();
            browsePointBrowseControl = new PointBrowseControl();
            editTabPage = new System.Windows.Forms.TabPage();
            propertiesTabPage = new System.Windows.Forms.TabPage();
            propertiesPointTypeLabel = new System.Windows.Forms.Label();
            propertiesPropertyGrid = new System.Windows.Forms.PropertyGrid();
            propertiesPointTypeComboBox = new System.Windows.Forms.ComboBox();
            favoritesTabPage = new System.Windows.Forms.TabPage();
            historyTabPage = new System.Windows.Forms.TabPage();
            okButton = new System.Windows.Forms.Button();
            cancelButton = new System.Windows.Forms.Button();
            tabControl1.SuspendLayout();
            browseTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(browsePointBrowseControl)).BeginInit();
            propertiesTabPage.SuspendLayout();
            SuspendLayout();

            resources.ApplyResources(tabControl1, "tabControl1");
            tabControl1.Controls.Add(browseTabPage);
            tabControl1.Controls.Add(editTabPage);
            tabControl1.Controls.Add(propertiesTabPage);
            tabControl1.Controls.Add(favoritesTabPage);
            tabControl1.Controls.Add(historyTabPage);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(tabControl1_Selected);
            tabControl1.Deselected += new System.Windows.Forms.TabControlEventHandler(tabControl1_Deselected);

            browseTabPage.Controls.Add(browsePointBrowseControl);
            resources.ApplyResources(browseTabPage, "browseTabPage");
            browseTabPage.Name = "browseTabPage";
            browseTabPage.UseVisualStyleBackColor = true;

            // 
            // browsePointBrowseControl
            // 
            resources.ApplyResources(browsePointBrowseControl, "browsePointBrowseControl");
            browsePointBrowseControl.Kind = BaseLib.Forms.Browsing.BrowseControlKinds.Tree |
                BriviNex.BaseLib.Forms.Browsing.BrowseControlKinds.List |
                BriviNex.BaseLib.Forms.Browsing.BrowseControlKinds.Controls;
            browsePointBrowseControl.Name = "browsePointBrowseControl";
            browsePointBrowseControl.CurrentPointChanged +=
                new EventHandler(pointBrowseControl1_CurrentPointChanged);
            browsePointBrowseControl.NodeDoubleClick +=
                new EventHandler(browsePointBrowseControl_NodeDoubleClick);

            // 
            // editTabPage
            // 
            resources.ApplyResources(editTabPage, "editTabPage");
            editTabPage.Name = "editTabPage";
            editTabPage.UseVisualStyleBackColor = true;

            // 
            // propertiesTabPage
            // 
            propertiesTabPage.Controls.Add(propertiesPointTypeLabel);
            propertiesTabPage.Controls.Add(propertiesPropertyGrid);
            propertiesTabPage.Controls.Add(propertiesPointTypeComboBox);
            resources.ApplyResources(propertiesTabPage, "propertiesTabPage");
            propertiesTabPage.Name = "propertiesTabPage";
            propertiesTabPage.UseVisualStyleBackColor = true;

            // 
            // propertiesPointTypeLabel
            // 
            resources.ApplyResources(propertiesPointTypeLabel, "propertiesPointTypeLabel");
            propertiesPointTypeLabel.Name = "propertiesPointTypeLabel";

            // 
            // propertiesPropertyGrid
            // 
            resources.ApplyResources(propertiesPropertyGrid, "propertiesPropertyGrid");
            propertiesPropertyGrid.CategoryForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            propertiesPropertyGrid.Name = "propertiesPropertyGrid";

            // 
            // propertiesPointTypeComboBox
            // 
            propertiesPointTypeComboBox.DisplayMember = "Name";
            propertiesPointTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            propertiesPointTypeComboBox.FormattingEnabled = true;
            resources.ApplyResources(propertiesPointTypeComboBox, "propertiesPointTypeComboBox");
            propertiesPointTypeComboBox.Name = "propertiesPointTypeComboBox";
            propertiesPointTypeComboBox.SelectedIndexChanged +=
                new EventHandler(propertiesPointTypeComboBox_SelectedIndexChanged);

            // 
            // favoritesTabPage
            // 
            resources.ApplyResources(favoritesTabPage, "favoritesTabPage");
            favoritesTabPage.Name = "favoritesTabPage";
            favoritesTabPage.UseVisualStyleBackColor = true;

            // 
            // historyTabPage
            // 
            resources.ApplyResources(historyTabPage, "historyTabPage");
            historyTabPage.Name = "historyTabPage";
            historyTabPage.UseVisualStyleBackColor = true;

            // 
            // okButton
            // 
            resources.ApplyResources(okButton, "okButton");
            okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            okButton.Name = "okButton";
            okButton.UseVisualStyleBackColor = true;

            // 
            // cancelButton
            // 
            resources.ApplyResources(cancelButton, "cancelButton");
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelButton.Name = "cancelButton";
            cancelButton.UseVisualStyleBackColor = true;

            // 
            // PointEditorForm
            // 
            AcceptButton = okButton;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = cancelButton;
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            Controls.Add(tabControl1);
            Name = "PointEditorForm";
            this.ShowIcon = false;
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(PointEditorForm_FormClosing);
            tabControl1.ResumeLayout(false);
            browseTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(browsePointBrowseControl)).EndInit();
            propertiesTabPage.ResumeLayout(false);
            propertiesTabPage.PerformLayout();
            ResumeLayout(false);
        }
    }
}
