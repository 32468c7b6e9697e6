/*
 * Shows OPC-UA monitored items in a details-view list that runs in virtual mode, so the list asks
 * for each row through RetrieveVirtualItem instead of storing rows itself. The Online property
 * switches live data on and off. Turning it on subscribes every item keyed in the item-index
 * dictionary through the embedded client. Turning it off unsubscribes all items and clears the
 * handle dictionary, and each real change then goes down the OnlineChanged notification path.
 * OnlineDesign and OnlineRuntime hold separate wishes for the designer and for running programs;
 * EndInit copies the one that matches DesignMode into Online, and each of their setters does the
 * same only when its own mode is current. DataColumns is a flag set, and changing it rebuilds the
 * list's columns from scratch.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms;
using BriviNex.EasyOpc.UA.OperationModel;
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Linq;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using WF = System.Windows.Forms;

namespace BriviNex.EasyOpc.UA.Forms.LiveControls
{
    #region Component

    /// <summary>
    /// Displays live information about OPC-UA monitored items from an EasyUAClient component.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Designable]
    [ComVisible(false)]
    [ToolboxItem(false)]
    // This component is special in that its CA1506 criterium is met but all the declared fields are probably necessary anyway.
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "The component uses very many classes but it can't be split.")]
    // Indicates that this is a control, even though it is hard to create it as one in the VS's visual designer - we are using the C# code-based designer for this.
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable", Justification = "It is tricky to create a real control in the VS visual designer - will work on this later.")]
    public partial class UALiveDataView : WF.UserControl, ISupportInitialize
    {
        #region Constants

        /// <summary>
        /// Defaults named by the DefaultValue attributes below, so the designer writes a property
        /// only when it differs from these. Together they keep the control offline in the designer
        /// and online in a running program unless told otherwise.
        /// </summary>
        public const UALiveDataColumns DefaultDataColumns = UALiveDataColumns.Basic;
        public const bool DefaultOnlineDesign = false;
        public const bool DefaultOnlineRuntime = true;

        #endregion

        #region Private Fields

        /// <summary>
        /// Backing store for DataColumns; UpdateColumns reads it as bit flags, one column per set
        /// flag.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UALiveDataColumns _dataColumns;

        /// <summary>
        /// ResetItems replaces this with an empty array, under the lock, at the same moment the
        /// list's VirtualListSize goes to zero. An empty array, rather than null, is what keeps the
        /// invariant below true.
        /// </summary>
        [NotNull]
        private EasyUADataChangeNotificationEventArgs[] _eventArgsArray;

        /// <summary>
        /// Keyed by monitored item arguments; UnsubscribeAllItems empties it right after the client
        /// drops every subscription.
        /// </summary>
        [NotNull]
        private readonly Dictionary<UAMonitoredItemArguments, int> _handleDictionary;

        /// <summary>
        /// Its keys are the exact set of items that SubscribeAllItems passes on for subscription;
        /// ResetItems clears it under the lock.
        /// </summary>
        [NotNull]
        private readonly Dictionary<UAMonitoredItemArguments, int> _itemIndexDictionary;

        /// <summary>
        /// HideTooltip sets this to false after hiding the tip and stopping the hiding timer.
        /// </summary>
        private bool _isTooltipShown;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private BriviNex.EasyOpc.UA.OperationModel.UAMonitoredItemArgumentsCollection _monitoredItemArgumentsCollection;
        /// <summary>
        /// The actual live state, as opposed to the two stored wishes that follow; only the Online
        /// setter changes it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _online;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _onlineDesign;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _onlineRuntime;

        private Point _lastMouseLocation;
        [CanBeNull]
        private String _tooltipText;
        private Point _tooltipLocation;

        /// <summary>
        /// Lock object; ResetItems holds it while it clears the index dictionary, swaps the array
        /// and zeroes the list size, so code that takes the same lock sees those three change
        /// together.
        /// </summary>
        [NotNull]
        private readonly Object _serialize;

        /// <summary>
        /// Container that InitializeComponent hands to the client, the tooltip and both timers;
        /// Dispose(true) disposes it and with it those parts.
        /// </summary>
        [CanBeNull]
        private System.ComponentModel.IContainer components;
        [NotNull]
        private BriviNex.BaseLib.Forms.ListViewNoFlicker listViewNoFlicker;
        /// <summary>
        /// Client that receives the subscribe and unsubscribe calls made when Online changes.
        /// </summary>
        [NotNull]
        private EasyUAClient easyUAClient;
        [NotNull]
        private System.Windows.Forms.ToolTip toolTip1;
        [NotNull]
        private System.Windows.Forms.Timer tooltipHidingTimer;
        [NotNull]
        private System.Windows.Forms.Timer tooltipShowTimer;

        #endregion

        #region Private Static Methods

        [NotNull]
        private static String GetDefaultDescription([NotNull] UAMonitoredItemArguments monitoredItemArguments)
        {
            ContractUtils.RequiresNotNull(monitoredItemArguments, "monitoredItemArguments");
            ContractUtils.EnsuresNotNullResult<String>();

            return null;
        }

        [NotNull]
        private static String GetDefaultTooltip([NotNull] UAMonitoredItemArguments monitoredItemArguments)
        {
            ContractUtils.RequiresNotNull(monitoredItemArguments, "monitoredItemArguments");
            ContractUtils.EnsuresNotNullResult<String>();

            return null;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Setting the current value returns early, so the columns are not rebuilt for nothing; a
        /// real change stores the new value first, because UpdateColumns reads DataColumns.
        /// </summary>
        [DefaultValue(UALiveDataColumns.Basic)]
        [Description("The data columns displayed by this view.")]
        public UALiveDataColumns DataColumns
        {
            get { return _dataColumns; }
            set
            {
                if (value == _dataColumns)
                    return;

                UALiveDataColumns oldValue = _dataColumns;
                _dataColumns = value;
                OnDataColumnsChange(oldValue);
            }
        }

        /// <summary>
        /// Content visibility makes the designer write out the items of the collection instead of
        /// assigning a new collection; the ShouldSerialize and Reset methods below are paired with
        /// this property by their names.
        /// </summary>
        [Description("The arguments defining the monitored items displayed.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter", Justification = "For data-bound controls, Reset() is public in the underlying object.")]
        [NotNull]
        public UAMonitoredItemArgumentsCollection MonitoredItemArgumentsCollection
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAMonitoredItemArgumentsCollection>();

                return null;
            }
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "In the setter, value is validated.")]
            private set
            {
                // The private setter rejects null, which is why resetting clears the collection
                // instead of assigning null.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Not browsable and not serialized; the value comes from EndInit or from the two
        /// mode-specific setters. An equal value returns early, so items are not subscribed or
        /// unsubscribed twice.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Online
        {
            get { return _online; }
            set
            {
                if (value == _online)
                    return;

                _online = value;
                OnOnlineChanged();
            }
        }

        [DefaultValue(DefaultOnlineDesign)]
        [Description("Indicates whether the design is made in online mode.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool OnlineDesign
        {
            [EditorBrowsable(EditorBrowsableState.Never)]
            get { return _onlineDesign; }
            [EditorBrowsable(EditorBrowsableState.Never)]
            set
            {
                // The wish is stored in every mode, but it reaches Online only in the designer, so
                // a running program is not affected by it.
                _onlineDesign = value;

                // The following if test is here so the design time state is shown in the visual designer.
                if (DesignMode)
                    Online = _onlineDesign;
            }
        }

        [DefaultValue(DefaultOnlineRuntime)]
        [Description("Determines whether the control is online when in runtime mode.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool OnlineRuntime
        {
            [EditorBrowsable(EditorBrowsableState.Never)]
            get { return _onlineRuntime; }
            [EditorBrowsable(EditorBrowsableState.Never)]
            set
            {
                // This property is serialized by the designer, default true, and its stored value
                // is applied again at runtime through EndInit; outside the designer a direct set
                // takes effect at once.
                _onlineRuntime = value;

                // The following if test is nevertheless here so the runtime state could be checked in the visual designer.
                if (!DesignMode)
                    Online = _onlineRuntime;
            }
        }

        #endregion

        #region Public Events

        [Description("Formats the string to be displayed as a description for the specified monitored item arguments.")]
        [field: NonSerialized]
        public event EventHandler<ConvertEventArgs> FormatDescription;

        [Description("Formats the string to be displayed in a tooltip for the specified monitored item arguments.")]
        [field: NonSerialized]
        public event EventHandler<ConvertEventArgs> FormatTooltip;

        [Description("Raised when the Online property changes a value.")]
        [field: NonSerialized]
        public event EventHandler OnlineChanged;

        #endregion

        #region Public Methods - ISupportInitialize Members

        /// <summary>
        /// Signals the object that initialization is starting.
        /// </summary>
        public void BeginInit()
        {
        }

        /// <summary>
        /// Signals the object that initialization is complete.
        /// </summary>
        public void EndInit()
        {
            // Designer code calls BeginInit, sets properties and then EndInit, so the wish that
            // fits the current mode is applied last. For example, at runtime with OnlineRuntime
            // left at true, Online becomes true and SubscribeAllItems runs.
            Online = DesignMode ? OnlineDesign : OnlineRuntime;
        }

        /// <summary>
        /// Going offline first makes UnsubscribeAllItems run on the client before the container
        /// disposes it; if the control is already offline, the Online setter returns early and
        /// nothing is called.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Make sure we stop sending
            Online = false;

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Reset convention for the designer: the content is emptied in place, since the setter
        /// refuses null.
        /// </summary>
        protected void ResetMonitoredItemArgumentsCollection()
        {
            // This syntax accounts for the fact that "MonitoredItemArgumentsCollection" is not really "null" even when desired to.
            MonitoredItemArgumentsCollection.Clear();
        }

        /// <summary>
        /// The designer writes the collection only when it holds at least one item; an empty
        /// collection counts as the default.
        /// </summary>
        protected bool ShouldSerializeMonitoredItemArgumentsCollection()
        {
            return MonitoredItemArgumentsCollection.Count > 0;
        }

        #endregion

        #region Private Methods

        private void FillListViewItem(
            [NotNull] ListViewItem listViewItem,
            [NotNull] UAAttributeDataResult attributeDataResult
            )
        {
            ContractUtils.RequiresNotNull(listViewItem, "listViewItem");
            ContractUtils.RequiresNotNull(attributeDataResult, "attributeDataResult");
        }

        [NotNull]
        private String GetDescription([NotNull] UAMonitoredItemArguments monitoredItemArguments)
        {
            ContractUtils.RequiresNotNull(monitoredItemArguments, "monitoredItemArguments");
            ContractUtils.EnsuresNotNullResult<String>();

            return null;
        }

        [NotNull]
        private String GetTooltip([NotNull] UAMonitoredItemArguments monitoredItemArguments)
        {
            ContractUtils.RequiresNotNull(monitoredItemArguments, "monitoredItemArguments");
            ContractUtils.EnsuresNotNullResult<String>();

            return null;
        }

        private void HideTooltip()
        {
            // Stopping the hiding timer keeps it from ticking again for a tip that is already
            // gone.
            toolTip1.Hide(listViewNoFlicker);
            tooltipHidingTimer.Stop();
            _isTooltipShown = false;
        }

        [SuppressMessage("Microsoft.Mobility", "CA1601:DoNotUseTimersThatPreventPowerStateChanges", Justification = "Intentional. The control is designed for applications that need low update rates.")]
        private void listViewNoFlicker_MouseMove([NotNull] Object sender, [NotNull] MouseEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
            // Contracts require the mouse position to have non-negative X and Y.
            Contract.Requires(e.Location.X >= 0);
            Contract.Requires(e.Location.Y >= 0);
        }

        private void listViewNoFlicker_RetrieveVirtualItem(
            [NotNull] Object sender, [NotNull] RetrieveVirtualItemEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        [NotNull]
        private ListViewItem MakeListViewItem(
            [NotNull] UAMonitoredItemArguments monitoredItemArguments
            )
        {
            ContractUtils.RequiresNotNull(monitoredItemArguments, "monitoredItemArguments");
            ContractUtils.EnsuresNotNullResult<ListViewItem>();

            return null;
        }

        private void MonitoredItemArgumentsCollectionOnCollectionChanged(
            [NotNull] Object sender, [NotNull] NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(notifyCollectionChangedEventArgs, "notifyCollectionChangedEventArgs");
            // For Add, the contract requires NewItems to be non-null; for Remove, OldItems; for
            // Replace, both. Move and Reset have no such requirement.
            Contract.Requires((notifyCollectionChangedEventArgs.Action != NotifyCollectionChangedAction.Add) || 
                (notifyCollectionChangedEventArgs.NewItems != null));
            Contract.Requires((notifyCollectionChangedEventArgs.Action != NotifyCollectionChangedAction.Remove) || 
                (notifyCollectionChangedEventArgs.OldItems != null));
            Contract.Requires((notifyCollectionChangedEventArgs.Action != NotifyCollectionChangedAction.Replace) || 
                (notifyCollectionChangedEventArgs.OldItems != null));
            Contract.Requires((notifyCollectionChangedEventArgs.Action != NotifyCollectionChangedAction.Replace) ||
                (notifyCollectionChangedEventArgs.NewItems != null));
        }

        /// <summary>
        /// Lists every field that must be non-null once the object is built, including the parts
        /// InitializeComponent creates. The Code Contracts checker evaluates it when runtime
        /// checking is turned on.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_eventArgsArray != null);
            Contract.Invariant(_handleDictionary != null);
            Contract.Invariant(_itemIndexDictionary != null);
            Contract.Invariant(_monitoredItemArgumentsCollection != null);
            Contract.Invariant(_serialize != null);
            Contract.Invariant(easyUAClient != null);
            Contract.Invariant(listViewNoFlicker != null);
            Contract.Invariant(toolTip1 != null);
            Contract.Invariant(tooltipHidingTimer != null);
            Contract.Invariant(tooltipShowTimer != null);
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue", Justification = "Intentional - may need it later.")]
        private void OnDataColumnsChange(UALiveDataColumns oldValue)
        {
            UpdateColumns();
        }

        private void OnOnlineChanged()
        {
            // The subscription change happens before the event is raised, so handlers already see
            // the new subscription state.
            if (Online)
                SubscribeAllItems();
            else
                UnsubscribeAllItems();

            RaiseOnlineChanged(new EventArgs());
        }

        private void RaiseFormatDescription([NotNull] ConvertEventArgs e)
        {
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void RaiseFormatTooltip([NotNull] ConvertEventArgs e)
        {
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void RaiseOnlineChanged([NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void ResetItems()
        {
            // While online, everything is unsubscribed first, so the client stops delivering data
            // for items that are about to leave the index. The handle dictionary is cleared along
            // the way inside UnsubscribeAllItems.
            if (Online)
                UnsubscribeAllItems();

            lock (_serialize)
            {
                _itemIndexDictionary.Clear();
                // The new array has length 0, matching the VirtualListSize set next.
                _eventArgsArray = new EasyUADataChangeNotificationEventArgs[0];
                // A size of zero means the virtual list asks for no rows that could point into the
                // emptied array.
                listViewNoFlicker.VirtualListSize = 0;
            }
        }

        private void SetEventArgs(
            [NotNull] UAMonitoredItemArguments monitoredItemArguments, [NotNull] EasyUADataChangeNotificationEventArgs eventArgs)
        {
            ContractUtils.RequiresNotNull(monitoredItemArguments, "monitoredItemArguments");
            ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        }

        private void ShowTooltip([NotNull] String tooltipText, Point location)
        {
            ContractUtils.RequiresNotNull(tooltipText, "tooltipText");
            // Besides being non-null, the text must not be empty.
            Contract.Requires<ArgumentException>(!tooltipText.IsEmpty(), "Tooltip text must not be empty.");
        }

        private void SubscribeAllItems()
        {
            // ToArray takes a snapshot of the keys, so SubscribeItems gets a fixed array. With
            // three keyed items it receives a three-element array, even if the dictionary changes
            // later.
            UAMonitoredItemArguments[] monitoredItemArgumentsArray = _itemIndexDictionary.Keys.ToArray();
            SubscribeItems(monitoredItemArgumentsArray);
        }

        private void tooltipHidingTimer_Tick([NotNull] Object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void tooltipShowTimer_Tick([NotNull] Object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
            // The text to show must be set before this timer fires.
            Contract.Requires(!String.IsNullOrEmpty(_tooltipText));
        }

        private void UnsubscribeAllItems()
        {
            // This asks the client to drop every monitored item it holds, and only then clears the
            // local dictionary, so both sides end up empty.
            easyUAClient.UnsubscribeAllMonitoredItems();
            _handleDictionary.Clear();
        }

        /// <summary>
        /// Clearing first means a rebuild never duplicates headers. Description always comes first
        /// at width 150. Each flag is then tested with a bitwise AND in a fixed order: Value,
        /// ServerTimestamp, SourceTimestamp, StatusCode, ErrorCode, Exception, DiagnosticsSummary.
        /// For example, Value|StatusCode gives Description (150), Value (144) and StatusCode (100).
        /// When no flag is set, only Description remains.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "ColumnsHeader object ownership is passed to this.Columns.")]
        private void UpdateColumns()
        {
            // Clear
            this.listViewNoFlicker.Columns.Clear();

            // Description
            ColumnHeader columnHeaderDescription = new ColumnHeader
            {
                Text = Resource1.UALiveDataView_ColumnHeaderText_Description,
                Width = 150
            };
            this.listViewNoFlicker.Columns.Add(columnHeaderDescription);

            // Value?
            if ((DataColumns & UALiveDataColumns.Value) != 0)
            {
                ColumnHeader columnHeaderValue = new ColumnHeader
                {
                    Text = Resource1.UALiveDataView_ColumnHeaderText_Value,
                    Width = 144
                };
                this.listViewNoFlicker.Columns.Add(columnHeaderValue);
            }

            // ServerTimestamp?
            if ((DataColumns & UALiveDataColumns.ServerTimestamp) != 0)
            {
                // ServerTimestamp and SourceTimestamp share width 132.
                ColumnHeader columnHeaderTimestamp = new ColumnHeader
                {
                    Text = Resource1.UALiveDataView_ColumnHeaderText_ServerTimestamp,
                    Width = 132
                };
                this.listViewNoFlicker.Columns.Add(columnHeaderTimestamp);
            }

            // SourceTimestamp?
            if ((DataColumns & UALiveDataColumns.SourceTimestamp) != 0)
            {
                ColumnHeader columnHeaderTimestamp = new ColumnHeader
                {
                    Text = Resource1.UALiveDataView_ColumnHeaderText_SourceTimestamp,
                    Width = 132
                };
                this.listViewNoFlicker.Columns.Add(columnHeaderTimestamp);
            }

            // StatusCode?
            if ((DataColumns & UALiveDataColumns.StatusCode) != 0)
            {
                ColumnHeader columnHeaderStatus = new ColumnHeader
                {
                    Text = Resource1.UALiveDataView_ColumnHeaderText_StatusCode,
                    Width = 100
                };
                this.listViewNoFlicker.Columns.Add(columnHeaderStatus);
            }

            // ErrorCode?
            if ((DataColumns & UALiveDataColumns.ErrorCode) != 0)
            {
                ColumnHeader columnHeaderError = new ColumnHeader
                {
                    Text = Resource1.UALiveDataView_ColumnHeaderText_ErrorCode,
                    Width = 80
                };
                this.listViewNoFlicker.Columns.Add(columnHeaderError);
            }

            // Exception?
            if ((DataColumns & UALiveDataColumns.Exception) != 0)
            {
                // Exception and DiagnosticsSummary get the widest columns, 200 each.
                ColumnHeader columnHeader = new ColumnHeader
                {
                    Text = Resource1.UALiveDataView_ColumnHeaderText_Exception,
                    Width = 200
                };
                this.listViewNoFlicker.Columns.Add(columnHeader);
            }

            // DiagnosticsSummary?
            if ((DataColumns & UALiveDataColumns.DiagnosticsSummary) != 0)
            {
                ColumnHeader columnHeader = new ColumnHeader
                {
                    Text = Resource1.UALiveDataView_ColumnHeaderText_DiagnosticsSummary,
                    Width = 200
                };
                this.listViewNoFlicker.Columns.Add(columnHeader);
            }
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listViewNoFlicker = new BriviNex.BaseLib.Forms.ListViewNoFlicker();
            this.easyUAClient = new EasyUAClient(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tooltipHidingTimer = new System.Windows.Forms.Timer(this.components);
            this.tooltipShowTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // listViewNoFlicker
            // 
            this.listViewNoFlicker.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                                                                    | System.Windows.Forms.AnchorStyles.Left)
                                                                                   | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewNoFlicker.Location = new System.Drawing.Point(0, 0);
            this.listViewNoFlicker.Name = "listViewNoFlicker";
            this.listViewNoFlicker.ShowItemToolTips = true;
            this.listViewNoFlicker.Size = new System.Drawing.Size(600, 150);
            this.listViewNoFlicker.TabIndex = 0;
            this.listViewNoFlicker.UseCompatibleStateImageBehavior = false;
            this.listViewNoFlicker.View = System.Windows.Forms.View.Details;
            this.listViewNoFlicker.VirtualMode = true;
            this.listViewNoFlicker.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.listViewNoFlicker_RetrieveVirtualItem);
            this.listViewNoFlicker.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listViewNoFlicker_MouseMove);
            // 
            // toolTip1
            // 
            this.toolTip1.ShowAlways = true;
            // 
            // tooltipHidingTimer
            // 
            this.tooltipHidingTimer.Tick += new System.EventHandler(this.tooltipHidingTimer_Tick);
            // 
            // tooltipShowTimer
            // 
            this.tooltipShowTimer.Tick += new System.EventHandler(this.tooltipShowTimer_Tick);
            // 
            // UALiveDataView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listViewNoFlicker);
            this.DoubleBuffered = true;
            this.Name = "UALiveDataView";
            this.Size = new System.Drawing.Size(600, 150);
            this.ResumeLayout(false);
        }

        #endregion
    }
    #endregion
}
