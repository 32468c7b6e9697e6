using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Forms.Facets;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Forms.CommandRouting;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Control to edit an object.
    /// </summary>
    /// <remarks>
    /// The object editor control is useful when you do not have the design surface
    /// and cannot bind the value to the Properties user control.
    /// </remarks>
    [DesignableAttribute(true)]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [ToolboxItem(false)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class ObjectEditorControl: UserControl, ISupportInitialize
    {
        #region Constructors

        /// <summary>Constructor.</summary>
        public ObjectEditorControl()
        {
            // Control members are created here.
            InitializeComponent();

            // Create the context menu strip.
            propertiesPropertyGrid.ContextMenuStrip = PropertyGridExtension.CreateContextMenuStrip(propertiesPropertyGrid);

            // The designer-created margin and size are captured as baselines so
            // ShouldSerializeMargin/ShouldSerializeSize persist only values changed after
            // construction.
            _initialMargin = Margin;
            _initialSize = Size;
        }

        #endregion

        #region Auxiliary functions #1

        [ContractInvariantMethod]
        // ReSharper disable once InconsistentNaming
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            // The facet provider is a static readonly field initialized at type load, so this
            // invariant holds for every instance.
            Contract.Invariant(!ReferenceEquals(EditorPageFacetProvider, null));
        }
        #endregion

        #region Public properties

        /// <summary>The value to be edited.</summary>
        [DefaultValue(null)]
        [Description("The value to be edited.")]
        [CanBeNull]
        public object Value
        {
            get { return _value; }
            // Equality is by reference, so assigning an equal but distinct object still counts as
            // a change and rebuilds the editor page.
            set
            {
                // Get the previous value
                var oldValue = _value;

                // If the value was not changed, nothing further to do
                if (value == oldValue)
                    return;

                // Set the value locally and remember there are unsaved changes in a local value
                _value = value;
                // The dirty flag lets EndInit send a single notification for any number of
                // assignments made between BeginInit and EndInit.
                _valueDirty = true;

                // Lazy evaluation - during initialization the change notification logic is skipped.
                if (!_initializing)
                    OnValueChanged(oldValue);
            }
        }

        /// <summary>Updates the associated value from the editor.</summary>
        public void RefreshValue()
        {
            // This carries a contract that a tab is selected; calling it while RefreshTabPages has
            // cleared all tabs, or with both tabs disallowed, violates that contract.
            LeaveSelectedTab();
        }

        #endregion

        #region ISupportInitialize implementation

        /// <summary>Begins the initialization of this control.</summary>
        /// <remarks>
        /// This method is used to begin a complex change.
        /// It must be followed by call to the <see cref="EndInit"/> method.
        /// </remarks>
        public void BeginInit()
        {
            // Clearing the dirty flag here means only assignments made inside the
            // BeginInit/EndInit pair trigger the notification in EndInit.
            _initializing = true;
            _valueDirty = false;
        }

        /// <summary>Ends the initialization of this control.</summary>
        /// <remarks>
        /// This method complements the call to the <see cref="BeginInit"/> method.
        /// </remarks>
        public void EndInit()
        {
            _initializing = false;

            // Tabs are rebuilt before the value notification so ValueUpdated sees the final
            // selected tab when deciding which current value to push.
            if (!DesignMode)
                RefreshTabPages();

            // Send the change notification once, if needed
            if (_valueDirty)
            {
                // The flag is cleared before ValueUpdated runs so a reentrant call does not repeat
                // the notification.
                _valueDirty = false;
                ValueUpdated();
            }
        }

        #endregion

        #region Protected properties

        /// <summary>Gets or sets the property indicating whether the <b>Edit</b> tab page should be enabled.</summary>
        protected bool AllowEditTab
        {
            get { return _allowEditTab; }

            set
            {
                if (value != _allowEditTab)
                {
                    _allowEditTab = value;
                    // Disabling the edit tab only recomputes ShowEditTab from the existing editor
                    // page; the page itself is dropped the next time the value is refreshed.
                    RefreshShowEditTab();
                }
            }
        }

        /// <summary>Gets or sets the property indicating whether the <b>Properties</b> tab page should be enabled.</summary>
        protected bool AllowPropertiesTab
        {
            get { return _allowPropertiesTab; }

            set
            {
                if (value != _allowPropertiesTab)
                {
                    _allowPropertiesTab = value;
                    // Changing this rebuilds the tab strip, which also reselects a tab.
                    RefreshTabPages();
                }
            }
        }

        /// <summary>Sets the value for the <b>Edit</b> tab.</summary>
        [CanBeNull]
        protected object EditCurrentValue
        {
            set
            {
                // If the value was not changed, nothing further to do
                if (value == _editCurrentValue)
                    return;

                // Set to the local variable
                _editCurrentValue = value;

                // Perform notification processing
                OnEditCurrentValueChanged();
            }
        }

        /// <summary>Value for the <b>Properties</b> tab.</summary>
        [CanBeNull]
        protected object PropertiesCurrentValue
        {
            get { return _propertiesCurrentValue; }

            set
            {
                // If the value was not changed, nothing further to do
                if (value == _propertiesCurrentValue)
                    return;

                // Set to the local variable
                _propertiesCurrentValue = value;

                // Perform notification processing
                OnPropertiesCurrentValueChanged();
            }
        }
        #endregion

        #region Protected methods

        /// <summary>Obtains the editor page, according to the current value.</summary>
        [CanBeNull]
        protected virtual IEditorPage ObtainEditorPage([CanBeNull] object value)
        {
            if (value == null)
                return null;

            // The GUID identifies the editor page facet requested from the attribute-based
            // provider; a null result means the type has no custom page and only the Properties
            // tab is offered.
            var editorPage = EditorPageFacetProvider.GetObjectFacet(value, new Guid("{458F68F6-9C49-4B4E-A7C6-0295B9D72C7E}"));
            return editorPage;
        }

        /// <summary>
        /// Raises the <see cref="Control.HandleDestroyed"/> event.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnHandleDestroyed([NotNull] EventArgs e)
        {
            // The handle is destroyed before the base handler runs so the editor can still read
            // the selected tab when pushing edits back.
            NoContract.RequiresNotNull(e, nameof(e));

            RefreshValue();
            base.OnHandleDestroyed(e);
        }

        /// <summary>Resets the value of the <see cref="Control.Margin"/> property back to its original value.</summary>
        protected void ResetMargin()
        {
            Margin = _initialMargin;
        }

        /// <summary>Returns a value indicating whether the value of the <see cref="Control.Margin"/> property should be persisted.</summary>
        /// <returns>
        /// <b>true</b> if the property value should be persisted; otherwise, <b>false</b>.
        /// </returns>
        protected bool ShouldSerializeMargin()
        {
            return (Margin != _initialMargin);
        }

        /// <summary>Resets the value of the <see cref="Control.Size"/> property back to its original value.</summary>
        protected void ResetSize()
        {
            Size = _initialSize;
        }

        /// <summary>Returns a value indicating whether the value of the <see cref="Control.Size"/> property should be persisted.</summary>
        /// <returns>
        /// <b>true</b> if the property value should be persisted; otherwise, <b>false</b>.
        /// </returns>
        protected bool ShouldSerializeSize()
        {
            return (Size != _initialSize);
        }

        #endregion

        #region Private properties

        /// <summary>Gets or sets the property indicating whether the edit tab page should be shown.</summary>
        private bool ShowEditTab
        {
            get { return _showEditTab; }

            set
            {
                if (value != _showEditTab)
                {
                    _showEditTab = value;
                    RefreshTabPages();
                }
            }
        }
        #endregion

        #region Private properties

        /// <summary>Editor page associated with the current value.</summary>
        [CanBeNull]
        protected IEditorPage EditorPage
        {
            get { return _editorPage; }

            set
            {
                if ((value != _editorPage))
                {
                    _editorPage = value;

                    // The page change runs only when the reference differs, so reassigning the
                    // same page does not recreate its control.
                    EditorPageChanged();
                }
            }
        }
        #endregion

        #region Private methods

        private void EditorPageChanged()
        {
            RefreshShowEditTab();

            // The old page control is dropped and the tab cleared before the new one is created,
            // so the edit tab never holds two page controls.
            _editorPageControl?.Dispose();
            _editorPageControl = null;

            editTabPage.Controls.Clear();
            if (EditorPage != null)
            {
                // Create the control
                _editorPageControl = EditorPage.CreateControl();

                // Get data from the editor page
                EditorPage.GetData(_editorPageControl);

                // Add the editor page control to the tab page. Match tab page horizontal, but take the top
                // of the tab page.
                _editorPageControl.Location = new System.Drawing.Point(editTabPage.Padding.Left, editTabPage.Top);
                // The page control is placed at the tab page's top edge but inset by its left
                // padding.
                editTabPage.Controls.Add(_editorPageControl);
            }

            // Tab pages are rebuilt last so the edit tab appears only once its control is in
            // place.
            RefreshTabPages();
        }

        private void LeaveSelectedTab()
        {
            Contract.Requires(tabControl1.SelectedTab != null);
        }

        private void LeaveTab([NotNull] TabPage tabPage)
        {
            ContractUtils.RequiresNotNull(tabPage, nameof(tabPage));

        }

        private void ObjectEditorControl_Leave([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(editTabPage != null);
            Contract.Invariant(propertiesTabPage != null);
            Contract.Invariant(propertiesPropertyGrid != null);
            Contract.Invariant(tabControl1 != null);
            Contract.Invariant(uiCommandTarget1 != null);
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private void OnEditCurrentValueChanged()
        {
        }

        [SecuritySafeCritical]
        private void OnPropertiesCurrentValueChanged()
        {
            propertiesPropertyGrid.SelectedObject = _propertiesCurrentValue;
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        // ReSharper disable once UnusedParameter.Local
        private void OnValueChanged([CanBeNull] object oldValue)
        {
            // Do the processing
            ValueUpdated();
        }

        private void RefreshEditorPage()
        {
            // With the edit tab disallowed, no facet lookup is done and the editor page is
            // cleared.
            EditorPage = AllowEditTab ? ObtainEditorPage(_value) : null;
        }

        private void RefreshShowEditTab()
        {
            ShowEditTab = (EditorPage != null);
        }

        private void RefreshTabPages()
        {
            // This flag marks the window in which clearing and inserting tabs raises
            // Selected/Deselected events.
            _inRefreshTabPages = true;
            try
            {
                tabControl1.TabPages.Clear();
                if (AllowPropertiesTab)
                {
                    // Pages are inserted at index 0 in this order so the edit tab ends up first
                    // and, being selected last, becomes the active tab when both are shown.
                    tabControl1.TabPages.Insert(0, propertiesTabPage);
                    tabControl1.SelectTab(propertiesTabPage);
                }
                if (ShowEditTab)
                {
                    tabControl1.TabPages.Insert(0, editTabPage);
                    tabControl1.SelectTab(editTabPage);
                }
            }
            finally
            {
                _inRefreshTabPages = false;
            }
        }

        private void tabControl1_Deselected([NotNull] object sender, [NotNull] TabControlEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }

        private void tabControl1_Selected([NotNull] object sender, [NotNull] TabControlEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));
        }
        #endregion

        #region Helper methods

        private void ValueUpdated()
        {
            // Update from the new value
            RefreshEditorPage();
            // The guard flags stop a tab that is being deselected from receiving the new value
            // mid-leave; only the currently selected tab is updated.
            if ((tabControl1.SelectedTab == propertiesTabPage) && !_inPropertiesTabPageDeselected)
                PropertiesCurrentValue = Value;
            if ((tabControl1.SelectedTab == editTabPage) && !_inEditTabPageDeselected)
                EditCurrentValue = Value;
        }
        #endregion

        #region Implementation
        #region Private constants

        [NotNull]
        private static readonly IFacetProvider<IEditorPage> EditorPageFacetProvider = new AttributedFacetProvider<IEditorPage>();
        #endregion

        #region Private fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [CanBeNull] private object _editCurrentValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [CanBeNull] private IEditorPage _editorPage;
        [CanBeNull] private Control _editorPageControl;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [CanBeNull] private object _propertiesCurrentValue;
        private bool _inEditTabPageDeselected;
        private bool _initializing;
        private readonly Padding _initialMargin;
        private readonly Size _initialSize;
        private bool _inPropertiesTabPageDeselected;
        private bool _inRefreshTabPages;
        // (Backing store for ShowEditTab)
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _showEditTab;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [CanBeNull] private object _value;
        private bool _valueDirty;
        #endregion

        #region Private fields - Components
        [CanBeNull]
        private IContainer components;

        [NotNull] private TabControl tabControl1;

        [NotNull] private TabPage propertiesTabPage;

        [NotNull] private TabPage editTabPage;

        [NotNull] private PropertyGrid propertiesPropertyGrid;

        // ReSharper disable once InconsistentNaming
        [NotNull] private UICommandTarget uiCommandTarget1;
        #endregion

        #region Private fields - Backing stores
        // (Backing store for AllowEditTab)
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _allowEditTab = true;

        // (Backing store for AllowPropertiesTab)
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _allowPropertiesTab = true;
        #endregion

        #region Invocation code

        [SecuritySafeCritical]
        void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(ObjectEditorControl));
            tabControl1 = new TabControl();
            editTabPage = new TabPage();
            propertiesTabPage = new TabPage();
            propertiesPropertyGrid = new PropertyGrid();
            uiCommandTarget1 = new UICommandTarget(components);
            tabControl1.SuspendLayout();
            propertiesTabPage.SuspendLayout();
            SuspendLayout();
            // 
            // tabControl1
            // 
            resources.ApplyResources(tabControl1, "tabControl1");
            tabControl1.Controls.Add(editTabPage);
            tabControl1.Controls.Add(propertiesTabPage);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Selected += tabControl1_Selected;
            tabControl1.Deselected += tabControl1_Deselected;
            // 
            // editTabPage
            // 
            resources.ApplyResources(editTabPage, "editTabPage");
            editTabPage.Name = "editTabPage";
            editTabPage.UseVisualStyleBackColor = true;
            // 
            // propertiesTabPage
            // 
            propertiesTabPage.Controls.Add(propertiesPropertyGrid);
            resources.ApplyResources(propertiesTabPage, "propertiesTabPage");
            propertiesTabPage.Name = "propertiesTabPage";
            propertiesTabPage.UseVisualStyleBackColor = true;
            // 
            // propertiesPropertyGrid
            // 
            propertiesPropertyGrid.CategoryForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            resources.ApplyResources(propertiesPropertyGrid, "propertiesPropertyGrid");
            propertiesPropertyGrid.Name = "propertiesPropertyGrid";
            // 
            // uiCommandTarget1
            // 
            uiCommandTarget1.ContainerControl = this;
            uiCommandTarget1.ObservableControl = this;
            // 
            // ObjectEditorControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tabControl1);
            Name = "ObjectEditorControl";
            Leave += ObjectEditorControl_Leave;
            tabControl1.ResumeLayout(false);
            propertiesTabPage.ResumeLayout(false);
            ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion
        #endregion
    }

    [DesignableAttribute]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    internal class TabPageNoFlicker: TabPage
    {
        #region Constructors

        public TabPageNoFlicker()
        {
            // Painting happens entirely in WM_PAINT into a back buffer to reduce flicker on
            // redraw.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // Added since TreeView messes up WM_NOTIFY calls to this object -- it wasn't doing that for some reason.
            SetStyle(ControlStyles.EnableNotifyMessage, true);
        }
        #endregion

        #region Protected methods

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SecuritySafeCritical]
        protected override void OnNotifyMessage(Message m)
        {
            // Filter out the WM_ERASEBKGND message.
            // If this is not done and both DoubleBuffered and ControlStyles.AllPaintingInWmPaint are set,
            // both the background and then the double-buffered paint are drawn.
            // This defeats the purpose.

            if (m.Msg != 0x14) // WM_ERASEBKGND
                base.OnNotifyMessage(m);
        }
        #endregion
    }
}
