using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Browsing.Generalized;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Connectivity.Browsing;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Connectivity
{
    /// <summary>
    /// A control for editing an <see cref="IPoint"/> object.
    /// </summary>

    [
    ComVisible(false), Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"),
    Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"),
    Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"),
    Annotations.Designable(true), SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable"),
    ToolboxItem(false),
    ]

    public partial class PointEditorControl : UserControl, IDialogHosted, ISupportInitialize
    {
        /// <summary>
        /// The default connectivity.
        /// </summary>

        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant"),
        NotNull] private static readonly IConnectivity DefaultConnectivity = new EmptyConnectivity();


        //==========================================================================================
        // Components

        /// <summary>
        /// The components.
        /// </summary>

        [CanBeNull] private IContainer components;


        //==========================================================================================
        // Contract invariant methods

        /// <summary>
        /// Invariant.
        /// </summary>

        [ContractInvariantMethod, UsedImplicitly]
        private static void ClassInvariant()
        {

        }


        //==========================================================================================
        // Private fields: Data members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _acceptEnabled = true;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _cancelEnabled = true;

        /// <summary>
        /// Every control starts with the same shared static EmptyConnectivity instance, so
        /// ShouldSerializeConnectivity sees an untouched control as default.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private IConnectivity _connectivity = DefaultConnectivity;


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showBrowseTab = true;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showEditTab = true;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showFavoritesTab = true;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showHistoryTab = true;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showPropertiesTab = true;

        //==========================================================================================
        // Private fields: Runtime state

        private bool _connectivityDirty;

        /// <summary>
        /// The working point shared between the tabs. It is copied into Point through
        /// CurrentPointUpdated whenever it changes outside initialization.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), CanBeNull]
        private object _currentPoint;

        /// <summary>
        /// Set while LeaveBrowseTab pushes the browse control's value into CurrentPoint, so that
        /// CurrentPointUpdated does not copy that same value back into the control it came from.
        /// </summary>
        private bool _inLeaveBrowseTab;
        private bool _initializing;

        /// <summary>
        /// Readonly and set once in the constructor, so the serialization baseline never moves
        /// after construction.
        /// </summary>
        private readonly Padding _initialMargin;
        private readonly Size _initialMinimumSize;
        private readonly Size _initialSize;

        /// <summary>
        /// Set while LeavePropertiesTab pushes the grid's object into CurrentPoint, so that
        /// CurrentPointUpdated does not assign it back to PropertiesCurrentPoint.
        /// </summary>
        private bool _inLeavePropertiesTab;
        /// <summary>
        /// Set while OnCurrentPointChanged runs, so that OnPointChanged does not write Point back
        /// into CurrentPoint during the CurrentPoint -&gt; Point -&gt; CurrentPoint round trip that
        /// CurrentPointUpdated starts.
        /// </summary>
        private bool _inOnCurrentPointChanged;

        [DebuggerBrowsable(DebuggerBrowsableState.Never), CanBeNull]
        private object _point;

        private bool _pointDirty;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _pointIsAttached;

        private bool _pointIsAttachedDirty;

        [DebuggerBrowsable(DebuggerBrowsableState.Never), CanBeNull]
        private Type _pointType;

        /// <summary>
        /// Only read through PropertiesCreatePointService. No code here assigns it, so it stays
        /// null unless set elsewhere in the class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), CanBeNull]
        private ICreatePointService _propertiesCreatePointService;

        [DebuggerBrowsable(DebuggerBrowsableState.Never), CanBeNull]
        private object _propertiesCurrentPoint;


        //==========================================================================================
        // Construction and destruction

        /// <summary>
        /// Constructor.
        /// </summary>

        public PointEditorControl()
        {
            // Must come first, because the margin and size captured below are the values left by
            // the designer resources. Those values become the baseline for the ShouldSerialize and
            // Reset methods.
            InitializeComponent();

            // Attached after InitializeComponent because the grid only exists once that call has
            // created it.
            this.propertiesPropertyGrid.ContextMenuStrip = PropertyGridExtension.CreateContextMenuStrip(
                this.propertiesPropertyGrid);

            // Save remembered initial values
            _initialMargin = this.Margin;
            // Reset and ShouldSerialize compare against these saved values rather than fixed
            // defaults. A resource-supplied size therefore counts as the default and is not
            // serialized.
            _initialMinimumSize = this.MinimumSize;
            _initialSize = this.Size;
        }


        //==========================================================================================
        // Public properties

        /// <summary>
        /// Gets or sets the connectivity to be used with this form.
        /// </summary>
        /// <value>
        /// The connectivity to be used with this form.
        /// The default value is a default-constructed <see cref="EmptyConnectivity"/> object.
        /// </value>
        /// <remarks>
        /// <para>The connectivity object acts as a "run-time context" of the dialog - e.g. the COM apartment,
        /// the .NET application domain, the .NET security principal permissions (permissions
        /// requested in the <c>FileIOPermission</c> are honored at run-time), the callbacks.</para>
        /// <para>The connectivity object also determines the kinds of connectivity objects (source configurations) suitable
        /// for given operation (see capabilities).</para>
        /// </remarks>

        [Description("The connectivity to be used with this form."),
         Testing.InvalidValue(null, typeof(ArgumentNullException)),
         NotNull, SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public IConnectivity Connectivity
        {
            get
            {
                Contract.Ensures(Contract.Result<IConnectivity>() != null);

                return _connectivity;
            }
            set
            {
                // Null is rejected, so _connectivity is never null. The invariant and the getter's
                // Ensures rely on this.
                ContractUtils.RequiresNotNull(value, "value");

                _connectivity = value;

                // Every assignment marks the connectivity dirty, even when it is the same
                // instance. While initializing, the update waits for EndInit.
                InvalidateConnectivity();
            }
        }

        /// <summary>
        /// Determines whether the Cancel action is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if the Cancel action is enabled; otherwise, <c>false</c>.
        /// </value>

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CancelEnabled
        {
            get { return _cancelEnabled; }
            set
            {
                // Check for no-change
                if (value == _cancelEnabled)
                    return;

                // The event is raised only on a real change, so listeners never see repeated
                // notifications for the same state.
                _cancelEnabled = value;
                OnCancelEnabledChanged();
            }
        }

        /// <summary>
        /// Determines whether the Accept action is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if the Accept action is enabled; otherwise, <c>false</c>.
        /// </value>

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AcceptEnabled
        {
            get { return _acceptEnabled; }
            set
            {
                // Check for no-change
                if (value == _acceptEnabled)
                    return;

                // The event is raised only on a real change, so listeners never see repeated
                // notifications for the same state.
                _acceptEnabled = value;
                OnOkEnabledChanged();
            }
        }

        /// <summary>
        /// Gets or sets the point to be edited.
        /// </summary>
        /// <value>
        /// The point to be edited.
        /// The default value is <c>null</c>.
        /// </value>

        [Description("The point to be edited."),
         CanBeNull, DefaultValue(null)]
        public object Point
        {
            get { return _point; }
            set
            {
                // Check for no change
                var oldValue = _point;
                // Both operands are typed object, so == compares references. An equal but distinct
                // instance counts as a change.
                if (value == oldValue)
                    return;

                _point = value;
                _pointDirty = true;

                // During BeginInit/EndInit the new value is stored, but its side effects wait for
                // EndInit.
                if (!_initializing)
                    OnPointChanged(oldValue);
            }
        }

        /// <summary>
        /// Determines whether the point is attached to its source.
        /// </summary>

        [Description("Determines whether the point is attached to its source."),
         DefaultValue(false)]
        public bool PointIsAttached
        {
            get { return _pointIsAttached; }
            set
            {
                // Check for no change
                var oldValue = _pointIsAttached;
                if (value == oldValue)
                    return;

                _pointIsAttached = value;
                // Marked dirty on every real change, not only during initialization. BeginInit
                // clears the flag, so only changes inside the init block get replayed.
                _pointIsAttachedDirty = true;

                if (!_initializing)
                    OnPointIsAttachedChanged(oldValue);
            }
        }

        /// <summary>
        /// Gets the type of the point.
        /// </summary>
        /// <value>
        /// The type of the point.
        /// The default value is <c>null</c>.
        /// </value>

        [Description("The type of the point."),
        SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable"),
        CanBeNull, DefaultValue(null)]
        public Type PointType
        {
            get { return _pointType; }
            private set
            {
                // Check for no change
                var oldValue = _pointType;
                // Type instances are compared by reference. This is enough because the runtime
                // keeps one Type object per loaded type.
                if (ReferenceEquals(value, oldValue))
                    return;

                _pointType = value;
                // Marks the point as needing OnPointChanged at EndInit when the type changed while
                // initializing.
                _pointDirty = true;

                if (!_initializing)
                    OnPointTypeChanged(oldValue);
            }
        }

        /// <summary>
        /// Marks the connectivity as changed, and applies it unless the control is being initialized.
        /// </summary>

        public void InvalidateConnectivity()
        {
            // Setting the flag first lets EndInit apply the change if this call arrives during
            // initialization.
            _connectivityDirty = true;

            if (!_initializing)
                ConnectivityUpdated();
        }

        /// <summary>
        /// Raised when the <see cref="PointType"/> property has changed its value.
        /// </summary>

        [Description(@"Raised when the PointType property has changed its value."), 
        SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_PointType")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PointTypeChanged;


        /// <summary>
        /// Raised when the Cancel action has been enabled or disabled.
        /// </summary>

        [Description("Raised when the Cancel action has been enabled or disabled.")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler CancelEnabledChanged;

        /// <summary>
        /// Raised when the Accept action has been enabled or disabled.
        /// </summary>

        [Description("Raised when the Accept action has been enabled or disabled.")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler AcceptEnabledChanged;

        /// <summary>
        /// Raised when an action equivalent to pressing the Accept button should be invoked.
        /// </summary>

        [Description("Indicates that an action equivalent to pressing the Accept button in the dialog " +
            "should be invoked.")]
        [field: NonSerialized]
        public event EventHandler PressAccept;


        //==========================================================================================
        // ISupportInitialize implementation

        /// <summary>
        /// Begins the initialization.
        /// </summary>

        public void BeginInit()
        {
            _initializing = true;

            // Dirty flags are cleared at the start so that EndInit replays only the changes made
            // between BeginInit and EndInit.
            _connectivityDirty = false;
            _pointDirty = false;
            _pointIsAttachedDirty = false;
        }

        /// <summary>
        /// Ends the initialization.
        /// </summary>

        public void EndInit()
        {
            // Cleared before the deferred handlers run, so that property sets made inside them
            // take effect at once and are not deferred again.
            _initializing = false;

            if (_connectivityDirty)
            {
                // The flag is cleared before the handler runs, so a handler that invalidates again
                // sets it afresh rather than having its change lost.
                _connectivityDirty = false;
                ConnectivityUpdated();
            }

            // Runs only when _pointDirty was set during initialization, which the PointType setter
            // does. Null is passed as the old value because the earlier value is not kept.
            if (_pointDirty)
            {
                _pointDirty = false;
                OnPointChanged(null);
            }

            if (_pointIsAttachedDirty)
            {
                _pointIsAttachedDirty = false;
                // False is passed as the old value because the earlier value is not kept. The
                // handler does not read it.
                OnPointIsAttachedChanged(false);
            }
        }

        /// <summary>
        /// Gets the current point.
        /// </summary>

        [CanBeNull]
        protected object CurrentPoint
        {
            get { return _currentPoint; }
            set
            {
                // Check for no change
                var oldValue = _currentPoint;
                // Reference comparison, so assigning the same instance never triggers
                // CurrentPointUpdated. This also ends the Point/CurrentPoint round trip.
                if (ReferenceEquals(value, oldValue))
                    return;

                _currentPoint = value;

                if (!_initializing)
                    OnCurrentPointChanged(oldValue);
            }
        }


        /// <summary>
        /// Attachable service that points can provide to be able to provide editable object instances.
        /// </summary>

        [CanBeNull]
        protected ICreatePointService PropertiesCreatePointService
        {
            [global::System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure]
            get { return _propertiesCreatePointService; }
        }

        /// <summary>
        /// Properties of the point being edited in the Properties tab.
        /// </summary>

        [CanBeNull]
        protected object PropertiesCurrentPoint
        {
            get { return _propertiesCurrentPoint; }
            [SecuritySafeCritical]
            set
            {
                // Reassigning the same instance would reset the property grid's selection and
                // expanded state, so it is skipped.
                if (ReferenceEquals(value, _propertiesCurrentPoint))
                    return;

                // Save new value.
                _propertiesCurrentPoint = value;

                // Display it in the property grid control.
                this.propertiesPropertyGrid.SelectedObject = this.PropertiesCurrentPoint;

                // Update the "Point Type" combo box.
                if (this.PropertiesCurrentPoint == null)
                {
                    // -1 clears the combo box selection when there is no object.
                    this.propertiesPointTypeComboBox.SelectedIndex = -1;
                }
                else
                {
                    Type pointType = this.PropertiesCurrentPoint.GetType();
                    // The runtime type is added if it is missing so that SelectedItem can match
                    // it. Types are only ever added, so the list grows over the control's
                    // lifetime.
                    if (!this.propertiesPointTypeComboBox.Items.Contains(pointType))
                        this.propertiesPointTypeComboBox.Items.Add(pointType);
                    this.propertiesPointTypeComboBox.SelectedItem = pointType;
                }

                // Update the "AcceptEnabled" flag
                this.RefreshOkEnabled();
            }
        }


        /// <summary>
        /// Determines whether to display the Browse tab.
        /// </summary>

        protected bool ShowBrowseTab
        {
            get { return _showBrowseTab; }
            set
            {
                // RefreshTabPages rebuilds every page and moves the selection, so it runs only on
                // a real change.
                if (value != _showBrowseTab)
                {
                    _showBrowseTab = value;
                    RefreshTabPages();
                }
            }
        }
        /// <summary>
        /// Determines whether to display the Edit tab.
        /// </summary>

        protected bool ShowEditTab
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

        /// <summary>
        /// Determines whether to display the Favorites tab.
        /// </summary>

        protected bool ShowFavoritesTab
        {
            get { return _showFavoritesTab; }
            set
            {
                if (value != _showFavoritesTab)
                {
                    _showFavoritesTab = value;
                    RefreshTabPages();
                }
            }
        }

        /// <summary>
        /// Determines whether to display the History tab.
        /// </summary>

        protected bool ShowHistoryTab
        {
            get { return _showHistoryTab; }
            set
            {
                if (value != _showHistoryTab)
                {
                    _showHistoryTab = value;
                    RefreshTabPages();
                }
            }
        }

        /// <summary>
        /// Determines whether to display the Properties tab.
        /// </summary>

        protected bool ShowPropertiesTab
        {
            get { return _showPropertiesTab; }
            set
            {
                if (value != _showPropertiesTab)
                {
                    _showPropertiesTab = value;
                    RefreshTabPages();
                }
            }
        }


        //==========================================================================================
        // Overrides

        /// <summary>
        /// Called when the window handle of the control is destroyed.
        /// </summary>
        /// <param name="e">The event data.</param>
        /// <exception cref="ArgumentNullException"><paramref name="e"/> is a <c>null</c> reference.</exception>

        protected override void OnHandleDestroyed([NotNull] EventArgs e)
        {
            // The base OnHandleDestroyed is called after the selected tab has been left.
            NoContract.RequiresNotNull(e, "e");

            // Do a "fake" Leave for the selected tab.
            this.LeaveSelectedTab();

            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Resets to the default value.
        /// </summary>

        protected void ResetMargin()
        {
            this.Margin = _initialMargin;
        }

        /// <summary>
        /// Determines whether to serialize the property.
        /// </summary>

        protected bool ShouldSerializeMargin()
        {
            return (this.Margin != _initialMargin);
        }

        /// <summary>
        /// Resets to the default value.
        /// </summary>

        protected void ResetMinimumSize()
        {
            this.MinimumSize = _initialMinimumSize;
        }

        /// <summary>
        /// Determines whether to serialize the property.
        /// </summary>

        protected bool ShouldSerializeMinimumSize()
        {
            return (this.MinimumSize != _initialMinimumSize);
        }

        /// <summary>
        /// Resets to the default value.
        /// </summary>

        protected void ResetSize()
        {
            this.Size = _initialSize;
        }

        /// <summary>
        /// Determines whether to serialize the property.
        /// </summary>

        protected bool ShouldSerializeSize()
        {
            return (this.Size != _initialSize);
        }


        //==========================================================================================
        // Implementation

        /// <summary>
        /// "(Process the event)".
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event data.</param>
        /// <exception cref="ArgumentNullException"><paramref name="sender"/> is a <c>null</c> reference. <paramref name="e"/> is a <c>null</c> reference.</exception>

        private void browsePointBrowseControl_CurrentPointChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Process the event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event data.</param>
        /// <exception cref="ArgumentNullException"><paramref name="sender"/> is a <c>null</c> reference. <paramref name="e"/> is a <c>null</c> reference.</exception>

        private void browsePointBrowseControl_NodeDoubleClick([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Called when the current point, stored in the individual tab pages, is changed.
        /// </summary>

        private void CurrentPointUpdated()
        {
            // Copy it to the Point property.
            this.Point = this.CurrentPoint;

            // Update the Browse tab
            if (Equals(this.tabControl1.SelectedTab, this.browseTabPage) && !_inLeaveBrowseTab)
            {
                // Runs only while Browse is the selected tab, so hidden tabs are not refreshed. A
                // tab picks up the current value when it becomes active.
                this.browsePointBrowseControl.CurrentPoint = this.CurrentPoint;
            }

            // Update the Properties tab
            if (Equals(this.tabControl1.SelectedTab, this.propertiesTabPage) && !_inLeavePropertiesTab)
            {
                // Goes through the PropertiesCurrentPoint setter, which also refreshes the grid,
                // the type combo box and AcceptEnabled.
                this.PropertiesCurrentPoint = this.CurrentPoint;
            }
        }

        /// <summary>
        /// Leave Browse tab.
        /// </summary>

        private void LeaveBrowseTab()
        {
            // Copy value from controls in tab page to CurrentPoint.
            var value = this.browsePointBrowseControl.CurrentPoint;
            // A null browse selection is skipped, so leaving the Browse tab with nothing selected
            // keeps the previous CurrentPoint.
            if (value != null)
            {
                try
                {
                    // Must be set before CurrentPoint is assigned, because the CurrentPoint setter
                    // reaches CurrentPointUpdated in the same call.
                    _inLeaveBrowseTab = true;
                    this.CurrentPoint = value;
                }
                finally
                {
                    _inLeaveBrowseTab = false;
                }
            }
        }

        /// <summary>
        /// Leave Properties tab.
        /// </summary>

        private void LeavePropertiesTab()
        {
            // Copy value from controls in tab page to CurrentPoint.
            try
            {
                // Must be set before the assignment, because the CurrentPoint setter reaches
                // CurrentPointUpdated in the same call.
                _inLeavePropertiesTab = true;
                // Unlike the Browse tab, a null here is copied, so leaving the Properties tab with
                // an empty grid clears CurrentPoint.
                this.CurrentPoint = this.PropertiesCurrentPoint;
            }
            finally
            {
                _inLeavePropertiesTab = false;
            }
        }

        /// <summary>
        /// Leave the currently selected tab.
        /// </summary>

        private void LeaveSelectedTab()
        {
            // The caller must ensure a tab is selected. RefreshTabPages leaves none when every
            // Show flag is false.
            Contract.Requires(tabControl1.SelectedTab != null);
        }

        /// <summary>
        /// Leave a specific tab.
        /// </summary>
        /// <param name="tabPage">The tab page.</param>
        /// <exception cref="ArgumentNullException"><paramref name="tabPage"/> is a <c>null</c> reference.</exception>

        private void LeaveTab([NotNull] TabPage tabPage)
        {
            // Null is rejected up front with an ArgumentNullException.
            ContractUtils.RequiresNotNull(tabPage, "tabPage");
        }

        /// <summary>
        /// Invariant.
        /// </summary>

        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // Connectivity is never null, enforced by the setter. The designer fields are assigned
            // in InitializeComponent, called from the constructor, so they hold for the object's
            // whole life.
            Contract.Invariant(_connectivity != null);

            Contract.Invariant(browseTabPage != null);
            Contract.Invariant(editTabPage != null);
            Contract.Invariant(favoritesTabPage != null);
            Contract.Invariant(historyTabPage != null);

            Contract.Invariant(browsePointBrowseControl != null);
            Contract.Invariant(propertiesTabPage != null);
            Contract.Invariant(propertiesPointTypeComboBox != null);
            Contract.Invariant(propertiesPointTypeLabel != null);
            Contract.Invariant(propertiesPropertyGrid != null);
            Contract.Invariant(tabControl1 != null);
            Contract.Invariant(uiCommandTarget1 != null);

        }

        /// <summary>
        /// Raises the <see cref="CancelEnabledChanged"/> event.
        /// </summary>

        private void OnCancelEnabledChanged()
        {
            // The delegate is copied to a local first, so an unsubscribe between the null check
            // and the call cannot leave a null to invoke.
            var eventHandler = CancelEnabledChanged;
            if (eventHandler != null)
                eventHandler(this, new PropertyChangedEventArgs("CancelEnabled"));
        }

        /// <summary>
        /// Raises the <see cref="AcceptEnabledChanged"/> event.
        /// </summary>

        private void OnOkEnabledChanged()
        {
            var eventHandler = AcceptEnabledChanged;
            if (eventHandler != null)
                eventHandler(this, new PropertyChangedEventArgs("OkEnabled"));
        }

        /// <summary>
        /// Called when the <see cref="Point"/> property has changed its value.
        /// </summary>
        /// <param name="oldValue">The old value of the <see cref="Point"/> property.</param>

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnPointChanged([CanBeNull] object oldValue)
        {
            // Update the type
            this.PointType = (this.Point == null ? null : this.Point.GetType());
            // Update the Edit page (this is not strictly necessary)
            if (!_inOnCurrentPointChanged)
                this.CurrentPoint = this.Point;
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnPointIsAttachedChanged(bool oldValue)
        {
            this.PointIsAttachedUpdated();
        }

        /// <summary>
        /// Called when the <see cref="CurrentPoint"/> property has changed its value.
        /// </summary>
        /// <param name="oldValue">The old value of the <see cref="CurrentPoint"/> property.</param>

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnCurrentPointChanged([CanBeNull] object oldValue)
        {
            // The try/finally clears the guard even if a handler further down throws. A flag left
            // set would stop Point from ever updating CurrentPoint again.
            try
            {
                _inOnCurrentPointChanged = true;
                this.CurrentPointUpdated();
            }
            finally
            {
                _inOnCurrentPointChanged = false;
            }
        }

        /// <summary>
        /// Raises the <see cref="PointTypeChanged"/> event.
        /// </summary>
        /// <param name="oldValue">The old value of the <see cref="PointType"/> property.</param>

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnPointTypeChanged([CanBeNull] Type oldValue)
        {
            // The delegate is copied to a local first, so an unsubscribe between the null check
            // and the call cannot leave a null to invoke.
            var eventHandler = PointTypeChanged;
            if (eventHandler != null)
                eventHandler(this, new PropertyChangedEventArgs("PointType"));
        }

        /// <summary>
        /// Raises the <see cref="PressAccept"/> event.
        /// </summary>

        private void OnPressOk()
        {
            // The delegate is copied to a local first, so an unsubscribe between the null check
            // and the call cannot leave a null to invoke.
            var eventHandler = PressAccept;
            if (eventHandler != null)
                eventHandler(this, new EventArgs());
        }

        /// <summary>
        /// Process the "Leave" event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event data.</param>
        /// <exception cref="ArgumentNullException"><paramref name="sender"/> is a <c>null</c> reference. <paramref name="e"/> is a <c>null</c> reference.</exception>

        private void PointEditorControl_Leave([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Called when the PointIsAttached property, stored in the individual tab pages, is changed.
        /// </summary>

        private void PointIsAttachedUpdated()
        {
            this.RefreshCancelEnabled();
        }

        /// <summary>
        /// Provide string representation of the type in the Point Type combo box.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The data of the event.</param>
        /// <exception cref="ArgumentNullException"><paramref name="sender"/> is a <c>null</c> reference. <paramref name="e"/> is a <c>null</c> reference.</exception>

        private void propertiesPointTypeComboBox_Format([NotNull] object sender, [NotNull] ListControlConvertEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Process the event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event data.</param>
        /// <exception cref="ArgumentNullException"><paramref name="sender"/> is a <c>null</c> reference. <paramref name="e"/> is a <c>null</c> reference.</exception>

        private void propertiesPointTypeComboBox_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Refreshes the value of the CancelEnabled flag.
        /// </summary>

        private void RefreshCancelEnabled()
        {
            // Both conditions must hold. If either is false, Cancel is always re-enabled.
            if (this.PointIsAttached && this.Point != null)
            {
                // With an attached, non-null point, Cancel is turned off only while the Edit or
                // Properties tab is active.
                bool tabIsDisabled = Equals(tabControl1.SelectedTab, editTabPage)
                    || Equals(tabControl1.SelectedTab, propertiesTabPage);

                if (tabIsDisabled)
                {
                    this.CancelEnabled = false;
                    return;
                }

                this.CancelEnabled = true;
            }
            else
            {
                this.CancelEnabled = true;
            }
        }

        /// <summary>
        /// Refreshes the value of the AcceptEnabled flag.
        /// </summary>

        private void RefreshOkEnabled()
        {
            // Accept follows whether the active tab holds a point. Browse checks the browse
            // control's selection and Properties checks the grid object. Other tabs leave the flag
            // as it was.
            if (Equals(tabControl1.SelectedTab, browseTabPage))
            {
                this.AcceptEnabled = this.browsePointBrowseControl.CurrentPoint != null;
                return;
            }

            if (Equals(tabControl1.SelectedTab, propertiesTabPage))
            {
                this.AcceptEnabled = this.PropertiesCurrentPoint != null;
                return;
            }
        }

        /// <summary>
        /// Refreshes the pages in the tab control.
        /// </summary>

        private void RefreshTabPages()
        {
            // Remove all pages
            this.tabControl1.TabPages.Clear();

            // Insert pages in the reverse order
            if (this.ShowHistoryTab)
            {
                // Pages are inserted at index 0 from last to first, giving the order Browse, Edit,
                // Properties, Favorites, History. Each SelectTab overrides the previous one, so
                // the earliest visible page ends up selected. For example, with Browse hidden,
                // Edit is selected. With every page hidden, no tab is selected.
                this.tabControl1.TabPages.Insert(0, this.historyTabPage);
                tabControl1.SelectTab(this.historyTabPage);
            }
            if (this.ShowFavoritesTab)
            {
                this.tabControl1.TabPages.Insert(0, this.favoritesTabPage);
                tabControl1.SelectTab(this.favoritesTabPage);
            }
            if (this.ShowPropertiesTab)
            {
                this.tabControl1.TabPages.Insert(0, this.propertiesTabPage);
                tabControl1.SelectTab(this.propertiesTabPage);
            }
            if (this.ShowEditTab)
            {
                this.tabControl1.TabPages.Insert(0, this.editTabPage);
                tabControl1.SelectTab(this.editTabPage);
            }
            if (this.ShowBrowseTab)
            {
                this.tabControl1.TabPages.Insert(0, this.browseTabPage);
                tabControl1.SelectTab(this.browseTabPage);
            }
        }

        /// <summary>
        /// Process the Deselected event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event data.</param>
        /// <exception cref="ArgumentNullException"><paramref name="sender"/> is a <c>null</c> reference. <paramref name="e"/> is a <c>null</c> reference.</exception>

        private void tabControl1_Deselected([NotNull] object sender, [NotNull] TabControlEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Process the selected event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event data.</param>
        /// <exception cref="ArgumentNullException"><paramref name="sender"/> is a <c>null</c> reference. <paramref name="e"/> is a <c>null</c> reference.</exception>

        private void tabControl1_Selected([NotNull] object sender, [NotNull] TabControlEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Resets the connectivity to its default value.
        /// </summary>

        private void ResetConnectivity()
        {
            // Goes through the Connectivity setter, so resetting also runs InvalidateConnectivity.
            this.Connectivity = DefaultConnectivity;
        }

        /// <summary>
        /// Determines whether to serialize the connectivity.
        /// </summary>

        private bool ShouldSerializeConnectivity()
        {
            // Uses the connectivity object's own Equals. A custom equality on an IConnectivity
            // type changes whether the property is written out.
            return !this.Connectivity.Equals(DefaultConnectivity);
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"><c>true</c> if disposing; <c>false</c> otherwise.</param>

        protected override void Dispose(bool disposing)
        {
            // Owned components are disposed only on an explicit Dispose. During finalization they
            // may already have been collected.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Always runs, so the base class releases the window handle whether or not components
            // existed.
            base.Dispose(disposing);
        }

        //
        // Designer-generated code follows
        // ------------------------------------------------------------------------------------

        [NotNull] private TabControl tabControl1;
        [NotNull] private TabPage browseTabPage;
        [NotNull] private TabPage propertiesTabPage;
        [NotNull] private TabPage editTabPage;

        [NotNull] private BriviNex.BaseLib.Forms.Connectivity.Browsing.PointBrowseControl browsePointBrowseControl;
        [NotNull] private ComboBox propertiesPointTypeComboBox;
        [NotNull] private PropertyGrid propertiesPropertyGrid;
        [NotNull] Label propertiesPointTypeLabel;
        [NotNull] private TabPage historyTabPage;
        [NotNull] private TabPage favoritesTabPage;

        [NotNull] private BriviNex.BaseLib.Forms.CommandRouting.UICommandTarget uiCommandTarget1;

        /// <summary>
        /// Layout is suspended and the browse control is bracketed by BeginInit/EndInit, so its
        /// properties are applied as a batch before layout resumes.
        /// </summary>
        [SecuritySafeCritical]
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(PointEditorControl));
            this.tabControl1 = new global::System.Windows.Forms.TabControl();
            this.browseTabPage = new global::System.Windows.Forms.TabPage();
            this.browsePointBrowseControl = new global::BriviNex.BaseLib.Forms.Connectivity.Browsing.PointBrowseControl();
            this.editTabPage = new global::System.Windows.Forms.TabPage();
            this.propertiesTabPage = new global::System.Windows.Forms.TabPage();
            this.propertiesPointTypeLabel = new global::System.Windows.Forms.Label();
            this.propertiesPropertyGrid = new global::System.Windows.Forms.PropertyGrid();
            this.propertiesPointTypeComboBox = new global::System.Windows.Forms.ComboBox();
            this.favoritesTabPage = new global::System.Windows.Forms.TabPage();
            this.historyTabPage = new global::System.Windows.Forms.TabPage();
            this.uiCommandTarget1 = new global::BriviNex.BaseLib.Forms.CommandRouting.UICommandTarget(this.components);
            this.tabControl1.SuspendLayout();
            this.browseTabPage.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.browsePointBrowseControl)).BeginInit();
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
            this.tabControl1.Selected += new global::System.Windows.Forms.TabControlEventHandler(this.tabControl1_Selected);
            this.tabControl1.Deselected += new global::System.Windows.Forms.TabControlEventHandler(this.tabControl1_Deselected);
            // 
            // browseTabPage
            // 
            this.browseTabPage.BackColor = global::System.Drawing.Color.Transparent;
            this.browseTabPage.Controls.Add(this.browsePointBrowseControl);
            resources.ApplyResources(this.browseTabPage, "browseTabPage");
            this.browseTabPage.Name = "browseTabPage";
            // 
            // browsePointBrowseControl
            // 
            resources.ApplyResources(this.browsePointBrowseControl, "browsePointBrowseControl");
            this.browsePointBrowseControl.Kind = ((BriviNex.BaseLib.Forms.Browsing.Generalized.BrowseControlKinds)(((BriviNex.BaseLib.Forms.Browsing.Generalized.BrowseControlKinds.Tree | BriviNex.BaseLib.Forms.Browsing.Generalized.BrowseControlKinds.List)
                        | BriviNex.BaseLib.Forms.Browsing.Generalized.BrowseControlKinds.Controls)));
            this.browsePointBrowseControl.Name = "browsePointBrowseControl";
            this.browsePointBrowseControl.CurrentPointChanged += new global::System.EventHandler(this.browsePointBrowseControl_CurrentPointChanged);
            this.browsePointBrowseControl.NodeDoubleClick += new global::System.EventHandler(this.browsePointBrowseControl_NodeDoubleClick);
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
            this.propertiesPropertyGrid.CategoryForeColor = global::System.Drawing.SystemColors.InactiveCaptionText;
            this.propertiesPropertyGrid.Name = "propertiesPropertyGrid";
            // 
            // propertiesPointTypeComboBox
            // 
            this.propertiesPointTypeComboBox.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.propertiesPointTypeComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.propertiesPointTypeComboBox, "propertiesPointTypeComboBox");
            this.propertiesPointTypeComboBox.Name = "propertiesPointTypeComboBox";
            this.propertiesPointTypeComboBox.SelectedIndexChanged += new global::System.EventHandler(this.propertiesPointTypeComboBox_SelectedIndexChanged);
            this.propertiesPointTypeComboBox.Format += new global::System.Windows.Forms.ListControlConvertEventHandler(this.propertiesPointTypeComboBox_Format);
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
            // uiCommandTarget1
            // 
            this.uiCommandTarget1.ContainerControl = this;
            this.uiCommandTarget1.ObservableControl = this;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Name = "PointEditorControl";
            this.Leave += new global::System.EventHandler(this.PointEditorControl_Leave);
            this.tabControl1.ResumeLayout(false);
            this.browseTabPage.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)(this.browsePointBrowseControl)).EndInit();
            this.propertiesTabPage.ResumeLayout(false);
            this.propertiesTabPage.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
