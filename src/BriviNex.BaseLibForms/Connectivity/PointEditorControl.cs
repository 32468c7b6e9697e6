#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Media;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using JetBrains.Annotations;

using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Tasks;

#endregion

namespace BriviNex.BaseLib.Forms.Connectivity
{
    /// <summary>
    /// Point editor control.
    /// </summary>
    [ComVisible(false)]
    [DesignableAttribute(true)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib")]
    [ToolboxItem(false)]
    [DisplayName("Point Editor Control")]
    public class PointEditorControl : UserControl, IDialogHosted, ISupportInitialize
    {
        #region Construction and destruction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public PointEditorControl()
        {
            InitializeComponent();

            // Empirical: A standard item height (13) is not enough to display content at the highest DPI (512%).
            if (inspectPointTypeComboBox.ItemHeight < 16)
                inspectPointTypeComboBox.ItemHeight = 16;

            // The browse control's menu requests are answered by this control's
            // CreateBrowseCommandMenuItems and CreateAcceptMenuItem events, so the host supplies
            // the commands.
            browsePointBrowseControl.CreateExternalCommandMenuItems += (_, args) => args.Result =
                FunctionEventArgs.Invoke<IEnumerable<object>, IEnumerable<ToolStripItem>>(this, CreateBrowseCommandMenuItems,
                    args.Argument1);

            browsePointBrowseControl.CreatePointDefaultMenuItem += (_, args) => args.Result =
                FunctionEventArgs.Invoke<IEnumerable<object>, ToolStripItem>(this, CreateAcceptMenuItem,
                    args.Argument1);

            // Captured after InitializeComponent, so the baselines are the designer values (margin
            // 0, minimum 512×320, size 1012×689). The ShouldSerialize and Reset methods compare
            // against these; capturing earlier would make the designer values count as changes.
            _initialMargin = Margin;
            _initialMinimumSize = MinimumSize;
            _initialSize = Size;
        }

        [UsedImplicitlyAttribute]
        private static void ClassInvariant()
        {
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the value of the <see cref="IConnectivity"/> property.
        /// </summary>
        [Description("The connectivity to be used with this form.")]
        [DisplayName("Connectivity")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public IConnectivity Connectivity
        {
            get { return _connectivity; }
            set
            {
                Always.RequiresNotNull(value, "value");

                // This is a reference comparison, so assigning the same instance again does not
                // rebuild the tabs. Call InvalidateConnectivity to force a rebuild.
                if (ReferenceEquals(value, _connectivity))
                    return;

                _connectivity = value;

                InvalidateConnectivity();
            }
        }

        /// <summary>
        /// Gets or sets the value of the current <see cref="Point"/> property.
        /// </summary>
        [DefaultValue(null)]
        [Description("The point to be edited.")]
        [DisplayName("Point")]
        [CanBeNull]
        public object Point
        {
            get { return _point; }
            set
            {
                object oldValue = _point;

                // object == compares references, so a distinct but equal point still counts as a
                // change.
                if (value == oldValue)
                    return;

                _point = value;
                _pointDirty = true;

                // If initializing (between BeginInit and EndInit) we must be defensive in all event
                // triggers as some properties might not have been set yet.
                if (!_initializing)
                    OnPointChanged(oldValue);
            }
        }

        /// <summary>
        /// Gets or sets the value of the current <see cref="PointIsAttached"/> property.
        /// </summary>
        [DefaultValue(false)]
        [Description("Determines whether the point is attached to its source.")]
        [DisplayName("Point Is Attached")]
        public bool PointIsAttached
        {
            get { return _pointIsAttached; }
            set
            {
                bool oldValue = _pointIsAttached;
                if (value == oldValue)
                    return;

                _pointIsAttached = value;
                _pointIsAttachedDirty = true;

                // If initializing (between BeginInit and EndInit) we must be defensive in all event
                // triggers as some properties might not have been set yet.
                if (!_initializing)
                    OnPointIsAttachedChanged(oldValue);
            }
        }

        /// <summary>
        /// Gets the value of the current <see cref="PointType"/> property.
        /// </summary>
        [DefaultValue(null)]
        [Description("The type of the point.")]
        [DisplayName("Point Type")]
        [CanBeNull]
        public Type PointType
        {
            get { return _pointType; }
            private set
            {
                Type oldValue = _pointType;
                if (ReferenceEquals(value, oldValue))
                    return;

                _pointType = value;
                _pointDirty = true;

                // If initializing (between BeginInit and EndInit) we must be defensive in all event
                // triggers as some properties might not have been set yet.
                if (!_initializing)
                    OnPointTypeChanged(oldValue);
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Invalidates the connectivity (after <see cref="BeginInit"/> / <see cref="EndInit"/> pair have finished).
        /// </summary>
        public void InvalidateConnectivity()
        {
            // Outside initialization the tabs and services are rebuilt at once; during
            // initialization the rebuild waits for EndInit.
            _connectivityDirty = true;

            if (!_initializing)
                ConnectivityUpdated();
        }

        /// <summary>
        /// Loads settings previously saved by the <see cref="SaveUserSettings"/> method.
        /// </summary>
        /// <param name="xmlReader">The XML reader to be used.</param>
        // ReSharper disable UnusedMember.Global
        // ReSharper disable UnusedParameter.Global
        public void LoadUserSettings([NotNull] System.Xml.XmlReader xmlReader)
        {
            Always.RequiresNotNull(xmlReader, "xmlReader");

            // The element is optional. If the reader is not positioned on it, nothing is loaded
            // and the browse control keeps its settings. The name must match the one written by
            // SaveUserSettings.
            if (xmlReader.IsStartElement("Browse.PointBrowseControl"))
            {
                xmlReader.ReadStartElement();
                browsePointBrowseControl.LoadUserSettings(xmlReader);
                xmlReader.ReadEndElement();
            }
        }

        /// <summary>
        /// Save settings so they can be used the next time the control is started.
        /// </summary>
        /// <param name="xmlWriter">The XML writer to be used.</param>
        public void SaveUserSettings([NotNull] System.Xml.XmlWriter xmlWriter)
        {
            Always.RequiresNotNull(xmlWriter, "xmlWriter");

            xmlWriter.WriteStartElement("Browse.PointBrowseControl");
            {
                browsePointBrowseControl.SaveUserSettings(xmlWriter);
            }
            xmlWriter.WriteEndElement();
        }

        // ReSharper restore UnusedMember.Global
        // ReSharper restore UnusedParameter.Global

        /// <summary>
        /// Updates the <see cref="Point"/> property in accordance with the data the user has entered into this control.
        /// </summary>
        /// <remarks>
        /// Typically this method is called by the form that hosts this control whenever it needs the value. Calling
        /// it is not required if you simply use the <see cref="Point"/> read-only property.
        /// </remarks>
        public void UpdatePoint()
        {
            // Only the Inspect tab holds a value that must be pulled from its editor. Assigning
            // InspectCurrentPoint flows on to CurrentPoint and Point.
            if ((tabControl1.SelectedTab == inspectTabPage) && ShowInspectTab)
                InspectCurrentPoint = inspectAutomaticValueControl.GetControlValue();

            // Note: there is nothing to be done if the selected tab is browse; CurrentPoint already contains it.
        }

        #endregion

        #region Public events

        /// <summary>
        /// Is raised when <see cref="CreateAcceptMenuItem"/> function is needed.
        /// </summary>
        [Description("Creates menu item for the Accept action.")]
        [DisplayName("Create Accept Menu Item")]
        [field: NonSerialized]
        public event EventHandler<FunctionEventArgs<IEnumerable<object>, ToolStripItem>> CreateAcceptMenuItem;

        /// <summary>
        /// Is raised when an external command set is needed for the context menu.
        /// </summary>
        [Description("Creates the browse command menu items.")]
        [DisplayName("Create Browse Command Menu Items")]
        [field: NonSerialized]
        public event EventHandler<FunctionEventArgs<IEnumerable<object>, IEnumerable<ToolStripItem>>>
            CreateBrowseCommandMenuItems;

        /// <summary>
        /// Is raised when the <see cref="PointType"/> property has changed its value.
        /// </summary>
        [Description("Raised when the PointType property has changed its value.")]
        [DisplayName("Point Type Changed")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PointTypeChanged;

        /// <summary>
        /// Indicates whether the Cancel action is enabled.
        /// </summary>
        /// <seealso cref="IDialogHosted"/>
        // ReSharper disable once MemberCanBePrivate.Global        
        [Browsable(false)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public bool CancelEnabled
        {
            get { return _cancelEnabled; }

            protected set
            {
                // CancelEnabledChanged is raised only on an actual change.
                if (value == _cancelEnabled)
                    return;

                _cancelEnabled = value;
                OnCancelEnabledChanged();
            }
        }

        /// <summary>
        /// Indicates whether the Accept action is enabled.
        /// </summary>
        /// <seealso cref="IDialogHosted"/>
        [Browsable(false)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public bool AcceptEnabled
        {
            get { return _acceptEnabled; }

            protected set
            {
                // AcceptEnabledChanged is raised only on an actual change.
                if (value == _acceptEnabled)
                    return;

                _acceptEnabled = value;
                OnOkEnabledChanged();
            }
        }

        /// <summary>
        /// Is raised when the Cancel action has been enabled or disabled.
        /// </summary>
        /// <seealso cref="IDialogHosted"/>
        [Description("Raised when the Cancel action has been enabled or disabled.")]
        [DisplayName("Cancel Enabled Changed")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler CancelEnabledChanged;

        /// <summary>
        /// Is raised when the Accept action has been enabled or disabled.
        /// </summary>
        /// <seealso cref="IDialogHosted"/>
        [Description("Raised when the Accept action has been enabled or disabled.")]
        [DisplayName("Accept Enabled Changed")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler AcceptEnabledChanged;

        /// <summary>
        /// Is raised to indicate that an action equivalent to clicking the Accept button in the form should be invoked.
        /// </summary>
        /// <seealso cref="IDialogHosted"/>
        [Description("Indicates that an action equivalent to pressing the Accept button in the dialog should be invoked.")]
        [DisplayName("Press Accept")]
        [field: NonSerialized]
        public event EventHandler PressAccept;

        #endregion

        #region Implementation of ISupportInitialize

        /// <summary>
        /// Signals the object that initialization is starting.
        /// </summary>
        /// <remarks>
        /// Do not call this method directly. The property grid at design time calls it on the <b>EditorControl</b> level of a form.
        /// </remarks>
        public void BeginInit()
        {
            _initializing = true;

            // Clearing here means EndInit replays only the changes made inside this
            // BeginInit/EndInit pair.
            _connectivityDirty = false;
            _pointDirty = false;
            _pointIsAttachedDirty = false;
        }

        /// <summary>
        /// Signals the object that initialization is complete.
        /// </summary>
        /// <remarks>
        /// Do not call this method directly. The property grid at design time calls it on the <b>EditorControl</b> level of a form.
        /// </remarks>
        public void EndInit()
        {
            _initializing = false;

            // Process the "dirty" properties
            // Note: Do not simply set things here again (like for instance "CurrentPoint = CurrentPoint"),
            // as this could destroy logic.
            if (_connectivityDirty)
            {
                _connectivityDirty = false;
                ConnectivityUpdated();
            }

            if (_pointDirty)
            {
                _pointDirty = false;
                // The old values were not kept during initialization, so the handlers are replayed
                // with null and false. Both handlers ignore the old value.
                OnPointChanged(null);
            }

            if (_pointIsAttachedDirty)
            {
                _pointIsAttachedDirty = false;
                OnPointIsAttachedChanged(false);
            }
        }

        #endregion

        #region Auxiliary methods

        /// <summary>
        /// The current point to be edited.
        /// </summary>
        [CanBeNull]
        protected object CurrentPoint
        {
            get { return _currentPoint; }
            set
            {
                object oldValue = _currentPoint;

                if (value == oldValue)
                    return;

                _currentPoint = value;

                if (!_initializing)
                    OnCurrentPointChanged(oldValue);
            }
        }

        /// <summary>
        /// Create-point service for the inspect tab.
        /// </summary>
        [CanBeNull]
        protected ICreatePointService InspectCreatePointService
        {
            [Pure]
            get { return _inspectCreatePointService; }
            set
            {
                if (ReferenceEquals(value, _inspectCreatePointService))
                    return;
                _inspectCreatePointService = value;

                // Check for null, as this value can occur very early in the startup cycle.
                if (InspectCreatePointService == null)
                    inspectPointTypeComboBox.Enabled = false;
                else
                    inspectPointTypeComboBox.Enabled = true;

                // Remember the current selection
                object previousSelectedItem = inspectPointTypeComboBox.SelectedItem;

                inspectPointTypeComboBox.Items.Clear();

                if (InspectCreatePointService != null)
                {
                    foreach (Type type in InspectCreatePointService.Types)
                        inspectPointTypeComboBox.Items.Add(type);

                    // Return the combo box back to its previous state
                    inspectPointTypeComboBox.SelectedItem = previousSelectedItem;
                }
            }
        }

        /// <summary>
        /// The current point (or <b>null</b>) to be inspected.
        /// </summary>
        [CanBeNull]
        protected object InspectCurrentPoint
        {
            get { return _inspectCurrentPoint; }
            set
            {
                if (value == _inspectCurrentPoint)
                    return;
                // The field is assigned before the combo box selection changes. The
                // SelectedIndexChanged handler then sees the new point's type as the current type
                // and does not replace the point with a freshly created one.
                _inspectCurrentPoint = value;

                inspectAutomaticValueControl.EditType = _inspectCurrentPoint?.GetType();
                inspectAutomaticValueControl.SetControlValue(_inspectCurrentPoint);

                if (_inspectCurrentPoint == null)
                {
                    inspectPointTypeComboBox.SelectedIndex = -1;
                }
                else
                {
                    Type type = _inspectCurrentPoint.GetType();

                    // Protection against an inspected point being of a type that is not in the list.
                    if (!inspectPointTypeComboBox.Items.Contains(type))
                        inspectPointTypeComboBox.Items.Add(type);

                    inspectPointTypeComboBox.SelectedItem = type;
                }

                CurrentPoint = _inspectCurrentPoint;
                RefreshOkEnabled();
            }
        }

        /// <summary>
        /// Determines whether the Browse tab is shown.
        /// </summary>
        protected bool ShowBrowseTab
        {
            get { return _showBrowseTab; }
            set
            {
                if (value == _showBrowseTab)
                    return;
                _showBrowseTab = value;

                RefreshTabPages();
            }
        }

        /// <summary>
        /// Determines whether the favorites tab is shown.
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
        /// Determines whether the history tab is shown.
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
        /// Determines whether the Inspect tab is shown.
        /// </summary>
        protected bool ShowInspectTab
        {
            get { return _showInspectTab; }
            set
            {
                if (value == _showInspectTab)
                    return;
                _showInspectTab = value;

                RefreshTabPages();
            }
        }

        /// <summary>
        /// Raises the <see cref="Control.HandleDestroyed"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnHandleDestroyed([NotNull] EventArgs e)
        {
            Always.RequiresNotNull(e, "e");

            // The handle can be destroyed without the tab being deselected, so the selected tab's
            // value is committed here first.
            LeaveSelectedTab();
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Resets the <see cref="Control.Margin" /> property to its initial value.
        /// </summary>
        protected void ResetMargin()
        {
            Margin = _initialMargin;
        }

        /// <summary>
        /// Determines whether the <see cref="Control.Margin" /> property should be persisted.
        /// </summary>
        /// <returns>
        /// <b>true</b> if the <see cref="Control.Margin" /> property should be serialized; otherwise, <b>false</b>.
        /// </returns>
        protected bool ShouldSerializeMargin()
        {
            return Margin != _initialMargin;
        }

        /// <summary>
        /// Resets the <see cref="Control.MinimumSize" /> property to its initial value.
        /// </summary>
        protected void ResetMinimumSize()
        {
            MinimumSize = _initialMinimumSize;
        }

        /// <summary>
        /// Determines whether the <see cref="Control.MinimumSize" /> property should be persisted.
        /// </summary>
        /// <returns>
        /// <b>true</b> if the <see cref="Control.MinimumSize" /> property should be serialized; otherwise, <b>false</b>.
        /// </returns>
        protected bool ShouldSerializeMinimumSize()
        {
            return MinimumSize != _initialMinimumSize;
        }

        /// <summary>
        /// Resets the <see cref="Control.Size" /> property to its initial value.
        /// </summary>
        protected void ResetSize()
        {
            Size = _initialSize;
        }

        /// <summary>
        /// Determines whether the <see cref="Control.Size" /> property should be persisted.
        /// </summary>
        /// <returns>
        /// <b>true</b> if the <see cref="Control.Size" /> property should be serialized; otherwise, <b>false</b>.
        /// </returns>
        protected bool ShouldSerializeSize()
        {
            return Size != _initialSize;
        }

        #endregion

        #region Event handlers (including overrides)

        private void browsePointBrowseControl_CurrentPointChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // The Point setter forwards the value to CurrentPoint through OnPointChanged.
            Point = browsePointBrowseControl.CurrentPoint;
            RefreshOkEnabled();
        }

        private void browsePointBrowseControl_NodeDoubleClick([NotNull] object sender, [NotNull] EventArgs e)
        {
            // The double-clicked selection is committed into CurrentPoint and Point before
            // PressAccept, so the host reads the new point when it accepts.
            LeaveBrowseTab();

            // Exhibit the same behavior as if the Accept button was clicked; notify our parent, be it a form or a dialog
            OnPressOk();
        }

        private void ConnectivityUpdated()
        {
            // Check what services are available
            IBrowsePointService browsePointService = Connectivity.GetService<IBrowsePointService>();
            // A missing browse service hides the Browse tab. History and Favorites are always
            // hidden here.
            ShowBrowseTab = browsePointService != null;
            ShowHistoryTab = false;
            ShowInspectTab = true;
            ShowFavoritesTab = false;

            if (ShowInspectTab)
            {
                InspectCreatePointService = Connectivity.GetService<ICreatePointService>();
                InspectCurrentPoint = CurrentPoint;
            }
            else
            {
                InspectCreatePointService = null;
                InspectCurrentPoint = null;
            }

            if (ShowBrowseTab)
            {
                // The service and point are set inside BeginInit/EndInit so the browse control
                // applies them together.
                browsePointBrowseControl.BeginInit();
                browsePointBrowseControl.BrowsePointService = browsePointService;
                browsePointBrowseControl.CurrentPoint = CurrentPoint;
                browsePointBrowseControl.EndInit();
            }
            else
            {
                // Without a browse service, the hidden browse control falls back to the default
                // service and drops its point.
                browsePointBrowseControl.BrowsePointService =
                    Browsing.PointBrowseControl.DefaultBrowsePointService;
                browsePointBrowseControl.CurrentPoint = null;
            }
        }

        private void CurrentPointUpdated()
        {
            Point = CurrentPoint;

            // The point is not pushed back into the tab whose leave handler caused this change;
            // the _inLeave flags mark that case.
            if ((tabControl1.SelectedTab == browseTabPage) && !_inLeaveBrowseTab)
                browsePointBrowseControl.CurrentPoint = CurrentPoint;

            if ((tabControl1.SelectedTab == inspectTabPage) && !_inLeaveInspectTab)
                InspectCurrentPoint = CurrentPoint;
        }

        private void LeaveBrowseTab()
        {
            object point = browsePointBrowseControl.CurrentPoint;
            // A null browse selection is not committed, so leaving the Browse tab with nothing
            // selected keeps the previous CurrentPoint.
            if (point != null)
            {
                try
                {
                    _inLeaveBrowseTab = true;
                    CurrentPoint = point;
                }
                finally
                {
                    _inLeaveBrowseTab = false;
                }
            }
        }

        private void LeaveInspectTab()
        {
            try
            {
                // Unlike the Browse tab, a null inspected point is committed here and clears
                // CurrentPoint.
                _inLeaveInspectTab = true;
                CurrentPoint = InspectCurrentPoint;
            }
            finally
            {
                _inLeaveInspectTab = false;
            }
        }

        private void LeaveSelectedTab()
        {
            LeaveTab(tabControl1.SelectedTab);
        }

        private void LeaveTab([NotNull] TabPage tabPage)
        {
            if ((tabPage == browseTabPage) && ShowBrowseTab)
                LeaveBrowseTab();

            if ((tabPage == inspectTabPage) && ShowInspectTab)
                LeaveInspectTab();
        }

        [UsedImplicitlyAttribute]
        private void ObjectInvariant()
        {
        }

        private void OnCancelEnabledChanged()
        {
            CancelEnabledChanged?.Invoke(this, new PropertyChangedEventArgs("CancelEnabled"));
        }

        private void OnOkEnabledChanged()
        {
            AcceptEnabledChanged?.Invoke(this, new PropertyChangedEventArgs("OkEnabled"));
        }

        private void OnPointChanged([CanBeNull] object oldValue)
        {
            PointType = Point?.GetType();

            // Guards against the loop CurrentPoint → CurrentPointUpdated → Point → OnPointChanged
            // → CurrentPoint. While OnCurrentPointChanged runs, Point only follows CurrentPoint
            // and never writes back to it.
            if (!_inOnCurrentPointChanged)
                CurrentPoint = Point;
        }

        private void OnPointIsAttachedChanged(bool oldValue)
        {
            PointIsAttachedUpdated();
        }

        private void OnCurrentPointChanged([CanBeNull] object oldValue)
        {
            try
            {
                // The flag must be set before CurrentPointUpdated assigns Point. It is cleared in
                // finally, so an exception cannot leave Point unable to update CurrentPoint
                // afterwards.
                _inOnCurrentPointChanged = true;
                CurrentPointUpdated();
            }
            finally
            {
                _inOnCurrentPointChanged = false;
            }
        }

        private void OnPointTypeChanged([CanBeNull] Type oldValue)
        {
            PointTypeChanged?.Invoke(this, new PropertyChangedEventArgs("PointType"));
        }

        private void OnPressOk()
        {
            PressAccept?.Invoke(this, EventArgs.Empty);
        }

        private void PointEditorControl_Leave([NotNull] object sender, [NotNull] EventArgs e)
        {
            LeaveSelectedTab();
        }

        private void PointIsAttachedUpdated()
        {
            RefreshCancelEnabled();
        }

        private void inspectPointTypeComboBox_DrawItem([NotNull] object sender, [NotNull] DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();

            int index = e.Index;
            // DrawItem is also called with index -1, for example for the edit area with no
            // selection. In that case only the background and focus are drawn.
            if ((0 <= index) && (index < inspectPointTypeComboBox.Items.Count))
            {
                Graphics graphics = e.Graphics;
                var type = (Type)inspectPointTypeComboBox.Items[index];

                // ReSharper disable once JoinDeclarationAndInitializer
                int indent;

                // Get the image
                Image image = type.SelectSingleCustomAttribute<ToolboxBitmapAttribute>()?.
                    GetImage(type, false);

                if (image != null)
                {
                    // The text starts right of the icon, or at the left edge when there is no
                    // icon.
                    indent = image.Width;
                    // The icon is centered vertically: bounds 20 pixels high with a 16-pixel image
                    // draws at Top + 2. It is never drawn above y = 0.
                    graphics.DrawImage(image, e.Bounds.Left,
                        Math.Max(e.Bounds.Top + ((e.Bounds.Height - image.Height) / 2), 0));
                }
                else
                    indent = 0;
                // Note: Padding compensates for the fact that the text itself has more pixels on the bottom than on the top.
                graphics.DrawString(type.GetDisplayName(), e.Font, new SolidBrush(e.ForeColor),
                    e.Bounds.Left + indent, e.Bounds.Top + 2);
            }
        }

        private void inspectPointTypeComboBox_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            Type oldType = InspectCurrentPoint?.GetType();
            var newType = (Type)inspectPointTypeComboBox.SelectedItem;
            // Selections made by the InspectCurrentPoint setter already match the point's type and
            // stop here. Only a change to a different type creates a point.
            if (newType != oldType)
            {
                object newPoint = null;
                if (newType != null)
                    newPoint = InspectCreatePointService.CreateObject(newType);

                InspectCurrentPoint = newPoint;
                PointIsAttached = false;
                RefreshOkEnabled();
            }
        }

        private void RefreshCancelEnabled()
        {
            // With an attached point, Cancel is turned off only on the Inspect tab, and turned on
            // again on other tabs. Otherwise Cancel is always enabled.
            if (PointIsAttached && (Point != null))
                CancelEnabled = tabControl1.SelectedTab != inspectTabPage;
            else
                CancelEnabled = true;
        }

        private void RefreshOkEnabled()
        {
            // On tabs other than Browse and Inspect, Accept keeps its previous state.
            if (tabControl1.SelectedTab == browseTabPage)
                AcceptEnabled = browsePointBrowseControl.CurrentPoint != null;
            else if (tabControl1.SelectedTab == inspectTabPage)
                AcceptEnabled = InspectCurrentPoint != null;
        }

        private void RefreshTabPages()
        {
            // Pages are re-added in a fixed order: Browse, Inspect, History, Favorites. The first
            // visible page becomes selected.
            tabControl1.TabPages.Clear();

            TabPage tabSelected = null;

            if (ShowBrowseTab)
            {
                tabControl1.TabPages.Add(browseTabPage);
                tabSelected = browseTabPage;
            }

            if (ShowInspectTab)
            {
                tabControl1.TabPages.Add(inspectTabPage);
                if (tabSelected == null)
                    tabSelected = inspectTabPage;
            }

            if (ShowHistoryTab)
            {
                tabControl1.TabPages.Add(historyTabPage);
                if (tabSelected == null)
                    tabSelected = historyTabPage;
            }

            if (ShowFavoritesTab)
            {
                tabControl1.TabPages.Add(favoritesTabPage);
                if (tabSelected == null)
                    tabSelected = favoritesTabPage;
            }

            if (tabSelected != null)
                tabControl1.SelectTab(tabSelected);
        }

        private void tabControl1_Deselected([NotNull] object sender, [NotNull] TabControlEventArgs e)
        {
            if (e.TabPage != null)
                LeaveTab(e.TabPage);
        }

        private void tabControl1_Selected([NotNull] object sender, [NotNull] TabControlEventArgs e)
        {
            if ((e.TabPage == browseTabPage) && ShowBrowseTab)
            {
                // If the new point is equal to what is currently selected, just update the selection (that is,
                // without losing focus and it position). Otherwise, change the current point.
                object point = browsePointBrowseControl.CurrentPoint;
                if (CurrentPoint == point)
                    browsePointBrowseControl.CurrentPointUpdated();
                else
                    browsePointBrowseControl.CurrentPoint = CurrentPoint;
            }

            if ((e.TabPage == inspectTabPage) && ShowInspectTab)
                InspectCurrentPoint = CurrentPoint;

            // Accept and Cancel depend on the selected tab, so both are recomputed after every
            // switch.
            RefreshCancelEnabled();
            RefreshOkEnabled();
        }

        private void ResetConnectivity()
        {
            Connectivity = DefaultConnectivity;
        }

        private bool ShouldSerializeConnectivity()
        {
            // Compared with the shared default instance; any other connectivity is persisted by
            // the designer.
            return !(Connectivity.Equals(DefaultConnectivity));
        }

        #endregion

        #region Private fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _acceptEnabled = true;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _cancelEnabled = true;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IConnectivity _connectivity = DefaultConnectivity;

        /// <summary>
        /// Being static, this is initialized before the _connectivity instance initializer reads
        /// it, even though it is declared later.
        /// </summary>
        [NotNull]
        private static readonly IConnectivity DefaultConnectivity = new EmptyConnectivity();

        private bool _connectivityDirty;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object _currentPoint;

        private bool _inLeaveBrowseTab;

        private bool _initializing;
        private readonly Padding _initialMargin;
        private readonly Size _initialMinimumSize;
        private readonly Size _initialSize;

        private bool _inLeaveInspectTab;

        private bool _inOnCurrentPointChanged;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object _point;

        private bool _pointDirty;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _pointIsAttached;

        private bool _pointIsAttachedDirty;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Type _pointType;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICreatePointService _inspectCreatePointService;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object _inspectCurrentPoint;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showBrowseTab = true;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showFavoritesTab = true;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showHistoryTab = true;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showInspectTab = true;

        #endregion

        #region Components for the designer

        /// <summary>
        /// Required designer variable.
        /// </summary>
        [CanBeNull]
        private System.ComponentModel.IContainer components = null;

        [NotNull]
        private System.Windows.Forms.TabControl tabControl1;

        [NotNull]
        private System.Windows.Forms.TabPage browseTabPage;

        [NotNull]
        private System.Windows.Forms.TabPage inspectTabPage;

        [NotNull]
        private BriviNex.BaseLib.Forms.Connectivity.Browsing.PointBrowseControl browsePointBrowseControl;

        [NotNull]
        private System.Windows.Forms.ComboBox inspectPointTypeComboBox;

        [NotNull]
        private AutomaticValueControl inspectAutomaticValueControl;

        [NotNull]
        private System.Windows.Forms.Label inspectPointTypeLabel;

        [NotNull]
        private System.Windows.Forms.TabPage historyTabPage;

        [NotNull]
        private System.Windows.Forms.TabPage favoritesTabPage;

        [NotNull]
        private BriviNex.BaseLib.Forms.CommandRouting.UICommandTarget uiCommandTarget1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            tabControl1 = new System.Windows.Forms.TabControl();
            browseTabPage = new System.Windows.Forms.TabPage();
            browsePointBrowseControl = new BriviNex.BaseLib.Forms.Connectivity.Browsing.PointBrowseControl();
            inspectTabPage = new System.Windows.Forms.TabPage();
            inspectPointTypeLabel = new System.Windows.Forms.Label();
            inspectAutomaticValueControl = new AutomaticValueControl();
            inspectPointTypeComboBox = new System.Windows.Forms.ComboBox();
            favoritesTabPage = new System.Windows.Forms.TabPage();
            historyTabPage = new System.Windows.Forms.TabPage();
            uiCommandTarget1 = new BriviNex.BaseLib.Forms.CommandRouting.UICommandTarget(components);
            tabControl1.SuspendLayout();
            browseTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(browsePointBrowseControl))
                .BeginInit();
            inspectTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(inspectAutomaticValueControl))
                .BeginInit();
            SuspendLayout();
            // 
            // tabControl1
            // 
            tabControl1.Anchor = System.Windows.Forms.AnchorStyles.Top |
                                 System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left |
                                 System.Windows.Forms.AnchorStyles.Right;
            tabControl1.Controls.Add(browseTabPage);
            tabControl1.Controls.Add(inspectTabPage);
            tabControl1.Controls.Add(favoritesTabPage);
            tabControl1.Controls.Add(historyTabPage);
            tabControl1.Location = new System.Drawing.Point(0, 0);
            tabControl1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new System.Drawing.Size(1016, 689);
            tabControl1.TabIndex = 0;
            tabControl1.Selected += this.tabControl1_Selected;
            tabControl1.Deselected += this.tabControl1_Deselected;
            // 
            // browseTabPage
            // 
            browseTabPage.BackColor = System.Drawing.Color.Transparent;
            browseTabPage.Controls.Add(browsePointBrowseControl);
            browseTabPage.Location = new System.Drawing.Point(4, 22);
            browseTabPage.Name = "browseTabPage";
            browseTabPage.Padding = new System.Windows.Forms.Padding(3);
            browseTabPage.Size = new System.Drawing.Size(1008, 663);
            browseTabPage.TabIndex = 0;
            browseTabPage.Text = "Browse";
            // 
            // browsePointBrowseControl
            // 
            browsePointBrowseControl.Dock = System.Windows.Forms.DockStyle.Fill;
            browsePointBrowseControl.Location = new System.Drawing.Point(3, 3);
            browsePointBrowseControl.MinimumSize = new System.Drawing.Size(523, 161);
            browsePointBrowseControl.Name = "browsePointBrowseControl";
            browsePointBrowseControl.Size = new System.Drawing.Size(1002, 657);
            browsePointBrowseControl.TabIndex = 0;
            browsePointBrowseControl.CurrentPointChanged +=
                new System.EventHandler(this.browsePointBrowseControl_CurrentPointChanged);
            browsePointBrowseControl.NodeDoubleClick +=
                new System.EventHandler(this.browsePointBrowseControl_NodeDoubleClick);
            // 
            // inspectTabPage
            // 
            inspectTabPage.Controls.Add(inspectPointTypeLabel);
            inspectTabPage.Controls.Add(inspectAutomaticValueControl);
            inspectTabPage.Controls.Add(inspectPointTypeComboBox);
            inspectTabPage.Location = new System.Drawing.Point(4, 22);
            inspectTabPage.Name = "inspectTabPage";
            inspectTabPage.Padding = new System.Windows.Forms.Padding(3);
            inspectTabPage.Size = new System.Drawing.Size(1008, 663);
            inspectTabPage.TabIndex = 1;
            inspectTabPage.Text = "Inspect";
            inspectTabPage.UseVisualStyleBackColor = true;
            // 
            // inspectPointTypeLabel
            // 
            inspectPointTypeLabel.AutoSize = true;
            inspectPointTypeLabel.Location = new System.Drawing.Point(8, 9);
            inspectPointTypeLabel.Name = "inspectPointTypeLabel";
            inspectPointTypeLabel.Size = new System.Drawing.Size(57, 13);
            inspectPointTypeLabel.TabIndex = 2;
            inspectPointTypeLabel.Text = "Point &type:";
            // 
            // inspectAutomaticValueControl
            // 
            inspectAutomaticValueControl.Anchor = System.Windows.Forms.AnchorStyles.Top |
                                                  System.Windows.Forms.AnchorStyles.Bottom |
                                                  System.Windows.Forms.AnchorStyles.Left |
                                                  System.Windows.Forms.AnchorStyles.Right;
            inspectAutomaticValueControl.Location = new System.Drawing.Point(3, 33);
            inspectAutomaticValueControl.Margin = new System.Windows.Forms.Padding(2);
            inspectAutomaticValueControl.Name = "inspectAutomaticValueControl";
            inspectAutomaticValueControl.RequestedPageId = -1;
            inspectAutomaticValueControl.Size = new System.Drawing.Size(998, 627);
            inspectAutomaticValueControl.TabIndex = 1;
            // 
            // inspectPointTypeComboBox
            // 
            inspectPointTypeComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            inspectPointTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            inspectPointTypeComboBox.Location = new System.Drawing.Point(100, 6);
            inspectPointTypeComboBox.Name = "inspectPointTypeComboBox";
            inspectPointTypeComboBox.Size = new System.Drawing.Size(240, 21);
            inspectPointTypeComboBox.TabIndex = 0;
            inspectPointTypeComboBox.DrawItem += this.inspectPointTypeComboBox_DrawItem;
            inspectPointTypeComboBox.SelectedIndexChanged += this.inspectPointTypeComboBox_SelectedIndexChanged;
            // 
            // favoritesTabPage
            // 
            favoritesTabPage.Location = new System.Drawing.Point(4, 22);
            favoritesTabPage.Name = "favoritesTabPage";
            favoritesTabPage.Padding = new System.Windows.Forms.Padding(3);
            favoritesTabPage.Size = new System.Drawing.Size(1008, 663);
            favoritesTabPage.TabIndex = 4;
            favoritesTabPage.Text = "Favorites";
            favoritesTabPage.UseVisualStyleBackColor = true;
            // 
            // historyTabPage
            // 
            historyTabPage.Location = new System.Drawing.Point(4, 22);
            historyTabPage.Name = "historyTabPage";
            historyTabPage.Padding = new System.Windows.Forms.Padding(3);
            historyTabPage.Size = new System.Drawing.Size(1008, 663);
            historyTabPage.TabIndex = 3;
            historyTabPage.Text = "History";
            historyTabPage.UseVisualStyleBackColor = true;
            // 
            // uiCommandTarget1
            // 
            uiCommandTarget1.ContainerControl = this;
            uiCommandTarget1.ObservableControl = this;
            // 
            // PointEditorControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(tabControl1);
            Margin = new System.Windows.Forms.Padding(0);
            MinimumSize = new System.Drawing.Size(512, 320);
            Name = "PointEditorControl";
            Size = new System.Drawing.Size(1012, 689);
            Leave += this.PointEditorControl_Leave;
            tabControl1.ResumeLayout(false);
            browseTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(browsePointBrowseControl))
                .EndInit();
            inspectTabPage.ResumeLayout(false);
            inspectTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(inspectAutomaticValueControl))
                .EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
