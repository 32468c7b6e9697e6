using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.OperationModel;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.UA.Forms.LiveControls
{
    /// <summary>
    /// Implements a user control that is capable of displaying (subscribed) monitored items in a list view.
    /// </summary>
    [ComVisible(false)]
    [BriviNex.BaseLib.Annotations.Designable]
    [BriviNex.BaseLib.Annotations.GeneratedTestCategory("OpcUA")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxItem(false)]
    public sealed partial class UALiveDataView : UserControl, ISupportInitialize
    {
        #region Constants
        public const UALiveDataColumns DefaultDataColumns = UALiveDataColumns.Basic;

        public const bool DefaultOnlineDesign = false;

        public const bool DefaultOnlineRuntime = true;
        #endregion

        #region Instance constructor
        /// <summary>
        /// Instance constructor.
        /// </summary>
        public UALiveDataView()
        {
            _dataColumns = DefaultDataColumns;

            InitializeComponent();

            MonitoredItemArgumentsCollection = new UAMonitoredItemArgumentsCollection();
            UpdateColumns();
            Contract.Assert(_monitoredItemArgumentsCollection != null);
        }
        #endregion

        #region Support
        [NotNull]
        private static string GetDefaultDescription([NotNull] UAMonitoredItemArguments monitoredItemArguments)
        {
            Contract.Requires<ArgumentNullException>(monitoredItemArguments != null, "monitoredItemArguments");
            Contract.Ensures(Contract.Result<string>() != null);

            if (monitoredItemArguments.NodeDescriptor.HasBrowsePath)
            {
                // Use the last element of the browse path. If not available, use the empty string.
                var lastUABrowsePathElement = monitoredItemArguments.NodeDescriptor.BrowsePath.Elements.LastOrDefault();
                return lastUABrowsePathElement == null ? "" : lastUABrowsePathElement.TargetName.Name;
            }
            else if (monitoredItemArguments.NodeDescriptor.HasNodeId)
            {
                // Use the identifier of the node ID.
                return UANodeId.GetIdentifierString(monitoredItemArguments.NodeDescriptor.NodeId.Identifier);
            }
            else
            {
                // NodeDescriptor properties not filled in.
                return "";
            }
        }

        [NotNull]
        private static string GetDefaultTooltip([NotNull] UAMonitoredItemArguments monitoredItemArguments)
        {
            Contract.Requires<ArgumentNullException>(monitoredItemArguments != null, "monitoredItemArguments");
            Contract.Ensures(Contract.Result<string>() != null);

            var builder = new StringBuilder();
            builder.AppendLine(string.Format(CultureInfo.CurrentCulture, "Endpoint: {0}", monitoredItemArguments.EndpointDescriptor));
            if (monitoredItemArguments.NodeDescriptor.HasBrowsePath)
            {
                builder.AppendLine(string.Format(CultureInfo.CurrentCulture, "Browse path: {0}", monitoredItemArguments.NodeDescriptor.BrowsePath));
            }

            if (monitoredItemArguments.NodeDescriptor.HasNodeId)
            {
                builder.AppendLine(string.Format(CultureInfo.CurrentCulture, "Node ID: {0}", monitoredItemArguments.NodeDescriptor.NodeId));
            }

            builder.AppendLine(string.Format(CultureInfo.CurrentCulture, "Attribute: {0}", monitoredItemArguments.AttributeId));
            return builder.ToString();
        }
        #endregion

        #region ISupportInitialize Members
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
            Online = DesignMode ? OnlineDesign : OnlineRuntime;
        }
        #endregion

        #region Public properties
        /// <summary>
        /// The data columns displayed by this view.
        /// </summary>
        [DefaultValue(DefaultDataColumns)]
        [Description("The data columns displayed by this view.")]
        public UALiveDataColumns DataColumns
        {
            get { return _dataColumns; }
            set
            {
                if (value == _dataColumns)
                    return;

                var oldValue = _dataColumns;
                _dataColumns = value;
                OnDataColumnsChange(oldValue);
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UALiveDataColumns _dataColumns;


        /// <summary>
        /// The arguments defining the monitored items displayed.
        /// </summary>
        [Description("The arguments defining the monitored items displayed.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
        public UAMonitoredItemArgumentsCollection MonitoredItemArgumentsCollection
        {
            get
            {
                Contract.Ensures(Contract.Result<UAMonitoredItemArgumentsCollection>() != null);

                return _monitoredItemArgumentsCollection;
            }
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            private set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");

                if (value == _monitoredItemArgumentsCollection)
                    return;

                if (_monitoredItemArgumentsCollection != null)
                {
                    _monitoredItemArgumentsCollection.CollectionChanged -= MonitoredItemArgumentsCollectionOnCollectionChanged;
                }

                _monitoredItemArgumentsCollection = value;

                _monitoredItemArgumentsCollection.CollectionChanged += MonitoredItemArgumentsCollectionOnCollectionChanged;
            }
        }

        /// <summary>
        /// Determines whether the view is online (subscribed to the server).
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
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _online;
        #endregion

        #region Additional Public properties
        /// <summary>
        /// Indicates whether the design is made in online mode.
        /// </summary>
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
                _onlineDesign = value;

                if (DesignMode)
                    Online = _onlineDesign;
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _onlineDesign;

        /// <summary>
        /// Determines whether the control is online when in runtime mode.
        /// </summary>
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
                _onlineRuntime = value;

                if (!DesignMode)
                    Online = _onlineRuntime;
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _onlineRuntime = DefaultOnlineRuntime;
        #endregion

        #region Public events
        /// <summary>
        /// Formats the string to be displayed as a description for the specified monitored item arguments.
        /// </summary>
        [Description("Formats the string to be displayed as a description for the specified monitored item arguments.")]
        [field: NonSerialized]
        public event EventHandler<ConvertEventArgs> FormatDescription;

        /// <summary>
        /// Formats the string to be displayed in a tooltip for the specified monitored item arguments.
        /// </summary>
        [Description("Formats the string to be displayed in a tooltip for the specified monitored item arguments.")]
        [field: NonSerialized]
        public event EventHandler<ConvertEventArgs> FormatTooltip;

        /// <summary>
        /// Raised when the Online property changes a value.
        /// </summary>
        [Description("Raised when the Online property changes a value.")]
        [field: NonSerialized]
        public event EventHandler OnlineChanged;
        #endregion

        // Implementation
        #region Private properties
        [NotNull]
        private readonly Dictionary<UAMonitoredItemArguments, int> _handleDictionary
            = new Dictionary<UAMonitoredItemArguments, int>(ReferenceEqualityComparer<UAMonitoredItemArguments>.Default);

        private bool _isTooltipShown;

        private Point _lastMouseLocation;

        [NotNull]
        private readonly object _serialize = new object();

        [NotNull]
        private BriviNex.EasyOpc.UA.OperationModel.EasyUADataChangeNotificationEventArgs[] _eventArgsArray
            = new BriviNex.EasyOpc.UA.OperationModel.EasyUADataChangeNotificationEventArgs[0];

        [NotNull]
        private readonly Dictionary<UAMonitoredItemArguments, int> _itemIndexDictionary
            = new Dictionary<UAMonitoredItemArguments, int>(ReferenceEqualityComparer<UAMonitoredItemArguments>.Default);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAMonitoredItemArgumentsCollection _monitoredItemArgumentsCollection;

        [CanBeNull]
        private string _tooltipText;

        private Point _tooltipLocation;
        #endregion

        #region Private methods
        private void AddItems([NotNull] UAMonitoredItemArguments[] newItemArray)
        {
            Contract.Requires<ArgumentNullException>(newItemArray != null, "newItemArray");
            Contract.Requires(Contract.ForAll(newItemArray, arguments => arguments != null));

            int itemsCount = newItemArray.Length;
            if (itemsCount == 0)
                return;

            lock (_serialize)
            {
                int firstIndex = _eventArgsArray.Length;
                int newSize = firstIndex + itemsCount;

                // Resize all arrays
                System.Array.Resize(ref _eventArgsArray, newSize);
                Contract.Assert(_eventArgsArray != null);
                // Add data and indexes to various collections
                for (int offset = 0; offset < itemsCount; offset++)
                {
                    var monitoredItemArguments = newItemArray[offset];
                    Contract.Assume(monitoredItemArguments != null);
                    int effectiveIndex = firstIndex + offset;
                    _eventArgsArray[effectiveIndex] = new BriviNex.EasyOpc.UA.OperationModel.EasyUADataChangeNotificationEventArgs { Arguments = new EasyUAMonitoredItemArguments(monitoredItemArguments) };
                    _itemIndexDictionary.AddNew(monitoredItemArguments, effectiveIndex);
                }

                // Update virtual list
                listViewNoFlicker.VirtualListSize = newSize;
            }

            // Subscribe, if we are online
            if (Online)
            {
                SubscribeItems(newItemArray);
            }
        }

        private void FillListViewItem([NotNull] ListViewItem listViewItem, [NotNull] UAAttributeDataResult attributeDataResult)
        {
            Contract.Requires<ArgumentNullException>(listViewItem != null, "listViewItem");
            Contract.Requires<ArgumentNullException>(attributeDataResult != null, "attributeDataResult");

            var currentData = attributeDataResult.AttributeData;

            int index = 1;
            if ((DataColumns & UALiveDataColumns.Value) != 0)
            {
                var listViewSubItem = listViewItem.SubItems[index];
                Contract.Assume(listViewSubItem != null);
                listViewSubItem.ModifyText((currentData == null) ? "" : currentData.DisplayValue());
                index++;
            }

            if ((DataColumns & UALiveDataColumns.ServerTimestamp) != 0)
            {
                var listViewSubItem = listViewItem.SubItems[index];
                Contract.Assume(listViewSubItem != null);
                listViewSubItem.ModifyText((currentData == null) ? "" : currentData.ServerTimestamp.ToString(CultureInfo.CurrentCulture));
                index++;
            }

            if ((DataColumns & UALiveDataColumns.SourceTimestamp) != 0)
            {
                var listViewSubItem = listViewItem.SubItems[index];
                Contract.Assume(listViewSubItem != null);
                listViewSubItem.ModifyText((currentData == null) ? "" : currentData.SourceTimestamp.ToString(CultureInfo.CurrentCulture));
                index++;
            }

            if ((DataColumns & UALiveDataColumns.StatusCode) != 0)
            {
                var listViewSubItem = listViewItem.SubItems[index];
                Contract.Assume(listViewSubItem != null);
                listViewSubItem.ModifyText((currentData == null) ? "" : currentData.StatusCode.ToString());
                index++;
            }

            if ((DataColumns & UALiveDataColumns.ErrorCode) != 0)
            {
                var listViewSubItem = listViewItem.SubItems[index];
                Contract.Assume(listViewSubItem != null, "listViewSubItem != null");
                listViewSubItem.ModifyText(string.Format(CultureInfo.CurrentCulture, Resource1.UALiveDataView_SubItemFormat_ErrorCode, (attributeDataResult.Exception?.HResult ?? 0)));
                var builder = new StringBuilder();
                builder.AppendLine(string.Format(CultureInfo.CurrentCulture, "Numeric: 0x{0:X8} ({0})", (attributeDataResult.Exception?.HResult ?? 0)));
                listViewSubItem.Tag = builder.ToString();
                index++;
            }

            if ((DataColumns & UALiveDataColumns.Exception) != 0)
            {
                var listViewSubItem = listViewItem.SubItems[index];
                Contract.Assume(listViewSubItem != null, "listViewSubItem != null");
                var exception = attributeDataResult.Exception;
                listViewSubItem.ModifyText((exception == null) ? "" : exception.GetBaseMessage());

                var builder = new StringBuilder();
                if (exception != null)
                {
                    builder.AppendLine(string.Format(CultureInfo.CurrentCulture, "Type: {0}", exception.GetType()));
                    builder.AppendLine(string.Format(CultureInfo.CurrentCulture, "Source: {0}", exception.Source));
                    builder.AppendLine(string.Format(CultureInfo.CurrentCulture, "Depth: {0}", exception.GetDepth()));
                    builder.AppendLine(string.Format(CultureInfo.CurrentCulture, "Message: {0}", exception.Message));
                    if (exception.InnerException != null)
                    {
                        builder.AppendLine(string.Format(CultureInfo.CurrentCulture, "Base message: {0}", exception.GetBaseMessage()));
                    }
                }

                listViewSubItem.Tag = builder.ToString();
                index++;
            }

            if ((DataColumns & UALiveDataColumns.DiagnosticsSummary) != 0)
            {
                var listViewSubItem = listViewItem.SubItems[index];
                Contract.Assume(listViewSubItem != null);
                listViewSubItem.ModifyText(attributeDataResult.DiagnosticsSummary);
                index++;
            }
        }

        [NotNull]
        private string GetDescription([NotNull] UAMonitoredItemArguments monitoredItemArguments)
        {
            Contract.Requires<ArgumentNullException>(monitoredItemArguments != null, "monitoredItemArguments");
            Contract.Ensures(Contract.Result<string>() != null);

            var conversionEventArgs = new ConvertEventArgs(monitoredItemArguments, typeof(string));
            RaiseFormatDescription(conversionEventArgs);
            string result = conversionEventArgs.Value as string ?? GetDefaultDescription(monitoredItemArguments);

            return result;
        }

        [NotNull]
        private string GetTooltip([NotNull] UAMonitoredItemArguments monitoredItemArguments)
        {
            Contract.Requires<ArgumentNullException>(monitoredItemArguments != null, "monitoredItemArguments");
            Contract.Ensures(Contract.Result<string>() != null);

            var conversionEventArgs = new ConvertEventArgs(monitoredItemArguments, typeof(string));
            RaiseFormatTooltip(conversionEventArgs);
            string result = conversionEventArgs.Value as string ?? GetDefaultTooltip(monitoredItemArguments);

            return result;
        }

        private void HideTooltip()
        {
            toolTip1.Hide(listViewNoFlicker);
            tooltipHidingTimer.Stop();
            _isTooltipShown = false;
        }

        [SuppressMessage("Microsoft.Mobility", "CA1601:DoNotUseTimersThatPreventPowerStateChanges")]
        private void listViewNoFlicker_MouseMove([NotNull] object sender, [NotNull] MouseEventArgs e)
        {
            Contract.Requires<ArgumentNullException>(sender != null, "sender");
            Contract.Requires<ArgumentNullException>(e != null, "e");
            Contract.Requires(e.Location.X >= 0);
            Contract.Requires(e.Location.Y >= 0);

            if (e.Location == _lastMouseLocation)
                return;

            _lastMouseLocation = e.Location;

            if (_isTooltipShown)
            {
                HideTooltip();
            }
            else
            {
                tooltipShowTimer.Stop();
            }

            var listViewSubItem = listViewNoFlicker.HitTest(e.Location).SubItem;
            if (listViewSubItem == null)
                return;

            _tooltipText = (string)listViewSubItem.Tag;
            if (string.IsNullOrEmpty(_tooltipText))
                return;
            _tooltipLocation = e.Location + new Size(1, 20);
            tooltipShowTimer.Interval = 100; // Milliseconds
            tooltipShowTimer.Start();
        }

        private void listViewNoFlicker_RetrieveVirtualItem([NotNull] object sender, [NotNull] RetrieveVirtualItemEventArgs e)
        {
            Contract.Requires<ArgumentNullException>(sender != null, "sender");
            Contract.Requires<ArgumentNullException>(e != null, "e");

            lock (_serialize)
            {
                int itemIndex = e.ItemIndex;
                var eventArgs = _eventArgsArray[itemIndex];
                Contract.Assume(eventArgs != null, "eventArgs != null");
                var newItem = MakeListViewItem(eventArgs.Arguments);
                var attributeDataResult = (UAAttributeDataResult)eventArgs;
                Contract.Assert(attributeDataResult != null, "attributeDataResult != null");
                FillListViewItem(newItem, attributeDataResult);
                e.Item = newItem;
            }
        }

        [NotNull]
        private ListViewItem MakeListViewItem([NotNull] UAMonitoredItemArguments monitoredItemArguments)
        {
            Contract.Requires<ArgumentNullException>(monitoredItemArguments != null, "monitoredItemArguments");
            Contract.Ensures(Contract.Result<ListViewItem>() != null);

            var newItem = new ListViewItem { Tag = monitoredItemArguments, Text = GetDescription(monitoredItemArguments), ToolTipText = GetTooltip(monitoredItemArguments) };
            if ((DataColumns & UALiveDataColumns.Value) != 0)
            {
                newItem.SubItems.Add(new ListViewItem.ListViewSubItem());
            }

            if ((DataColumns & UALiveDataColumns.ServerTimestamp) != 0)
            {
                newItem.SubItems.Add(new ListViewItem.ListViewSubItem());
            }

            if ((DataColumns & UALiveDataColumns.SourceTimestamp) != 0)
            {
                newItem.SubItems.Add(new ListViewItem.ListViewSubItem());
            }

            if ((DataColumns & UALiveDataColumns.StatusCode) != 0)
            {
                newItem.SubItems.Add(new ListViewItem.ListViewSubItem());
            }

            if ((DataColumns & UALiveDataColumns.ErrorCode) != 0)
            {
                newItem.SubItems.Add(new ListViewItem.ListViewSubItem());
            }

            if ((DataColumns & UALiveDataColumns.Exception) != 0)
            {
                newItem.SubItems.Add(new ListViewItem.ListViewSubItem());
            }

            if ((DataColumns & UALiveDataColumns.DiagnosticsSummary) != 0)
            {
                newItem.SubItems.Add(new ListViewItem.ListViewSubItem());
            }

            return newItem;
        }

        private void MonitoredItemArgumentsCollectionOnCollectionChanged([NotNull] object sender, [NotNull] NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            Contract.Requires<ArgumentNullException>(sender != null, "sender");
            Contract.Requires<ArgumentNullException>(notifyCollectionChangedEventArgs != null, "notifyCollectionChangedEventArgs");
            Contract.Requires((notifyCollectionChangedEventArgs.Action != NotifyCollectionChangedAction.Add) || (notifyCollectionChangedEventArgs.NewItems != null));
            Contract.Requires((notifyCollectionChangedEventArgs.Action != NotifyCollectionChangedAction.Remove) || (notifyCollectionChangedEventArgs.OldItems != null));
            Contract.Requires((notifyCollectionChangedEventArgs.Action != NotifyCollectionChangedAction.Replace) || (notifyCollectionChangedEventArgs.OldItems != null));
            Contract.Requires((notifyCollectionChangedEventArgs.Action != NotifyCollectionChangedAction.Replace) || (notifyCollectionChangedEventArgs.NewItems != null));

            switch (notifyCollectionChangedEventArgs.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    Contract.Assert(notifyCollectionChangedEventArgs.NewItems != null);
                    AddItems(notifyCollectionChangedEventArgs.NewItems.Cast<UAMonitoredItemArguments>().ToArray());
                    break;
                case NotifyCollectionChangedAction.Remove:
                    Contract.Assert(notifyCollectionChangedEventArgs.OldItems != null);
                    RemoveItems(notifyCollectionChangedEventArgs.OldItems.Cast<UAMonitoredItemArguments>().ToArray());
                    break;
                case NotifyCollectionChangedAction.Replace:
                    Contract.Assert(notifyCollectionChangedEventArgs.OldItems != null);
                    Contract.Assert(notifyCollectionChangedEventArgs.NewItems != null);
                    RemoveItems(notifyCollectionChangedEventArgs.OldItems.Cast<UAMonitoredItemArguments>().ToArray());
                    AddItems(notifyCollectionChangedEventArgs.NewItems.Cast<UAMonitoredItemArguments>().ToArray());
                    break;
                case NotifyCollectionChangedAction.Reset:
                    ResetItems();
                    break;
                case NotifyCollectionChangedAction.Move:
                    // Not used by our collection
                    break;
                default:
                    Contract.Assert(false);
                    break;
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnDataColumnsChange(UALiveDataColumns oldValue)
        {
            UpdateColumns();
        }

        private void OnOnlineChanged()
        {
            if (Online)
            {
                SubscribeAllItems();
            }
            else
            {
                UnsubscribeAllItems();
            }

            RaiseOnlineChanged(new EventArgs());
        }

        private void RaiseFormatDescription([NotNull] ConvertEventArgs e)
        {
            Contract.Requires<ArgumentNullException>(e != null, "e");

            FormatDescription?.Invoke(this, e);
        }

        private void RaiseFormatTooltip([NotNull] ConvertEventArgs e)
        {
            Contract.Requires<ArgumentNullException>(e != null, "e");

            FormatTooltip?.Invoke(this, e);
        }

        private void RaiseOnlineChanged([NotNull] EventArgs e)
        {
            Contract.Requires<ArgumentNullException>(e != null, "e");

            OnlineChanged?.Invoke(this, e);
        }

        private void RemoveItems([NotNull] UAMonitoredItemArguments[] oldItemArray)
        {
            Contract.Requires<ArgumentNullException>(oldItemArray != null, "oldItemArray");
            Contract.Requires(Contract.ForAll(oldItemArray, arguments => arguments != null));

            int removingCount = oldItemArray.Length;
            if (removingCount == 0)
                return;

            // Unsubscribe first
            if (Online)
            {
                UnsubscribeItems(oldItemArray);
            }

            lock (_serialize)
            {
                // Calculate all indexes
                var orderedIndexes = new int[removingCount];
                for (int i = 0; i < removingCount; i++)
                {
                    var item = oldItemArray[i];
                    Contract.Assume(item != null, "monitoredItemArguments != null");
                    int index = _itemIndexDictionary[item];
                    orderedIndexes[i] = index;
                }
                // Sort the indexes so that we can calculate compact up-shift offsets
                System.Array.Sort(orderedIndexes);

                int itemCount = _eventArgsArray.Length;
                int newSize = itemCount - removingCount;
                // Preallocate arrays with exact capacity
                var newEventArgsArray = new BriviNex.EasyOpc.UA.OperationModel.EasyUADataChangeNotificationEventArgs[newSize];
                var upShiftArray = new int[itemCount];

                // Walk through the current arrays
                int itemToRemoveSequentialIndex = 0;
                for (int sourceIndex = 0; sourceIndex < itemCount; sourceIndex++)
                {
                    if (itemToRemoveSequentialIndex < removingCount && sourceIndex == orderedIndexes[itemToRemoveSequentialIndex])
                    {
                        // A next item to remove found
                        itemToRemoveSequentialIndex++;
                    }
                    else
                    {
                        // A next item to keep found
                        int destinationIndex = sourceIndex - itemToRemoveSequentialIndex; // Shift "left" by number of removed items
                        newEventArgsArray[destinationIndex] = _eventArgsArray[sourceIndex];
                        upShiftArray[sourceIndex] = destinationIndex;
                    }
                }

                // Use the new arrays
                _eventArgsArray = newEventArgsArray;

                // Remove the items from Dictionary
                for (int i = 0; i < removingCount; i++)
                {
                    var monitoredItemArguments = oldItemArray[i];
                    Contract.Assert(monitoredItemArguments != null, "monitoredItemArguments != null");
                    _itemIndexDictionary.RemoveExisting(monitoredItemArguments);
                }

                // Shift indexes in _itemIndexDictionary now.
                foreach (var keyValue in _itemIndexDictionary.ToArray())
                {
                    var item = keyValue.Key;
                    Contract.Assert(item != null, "monitoredItemArguments != null");
                    int oldIndex = keyValue.Value;
                    int newIndex = upShiftArray[oldIndex];
                    _itemIndexDictionary[item] = newIndex;
                }

                if (newSize == 0)
                {
                    listViewNoFlicker.VirtualListSize = 0;
                    // Immediately invalidate, since we may not get redraw notification, if the list becomes empty
                    listViewNoFlicker.Invalidate();
                }
                else
                {
                    // Update virtual list
                    listViewNoFlicker.VirtualListSize = newSize;
                    int firstIndex = orderedIndexes[0];
                    int lastIndex = newSize - 1;
                    if (firstIndex <= lastIndex)
                    {
                        // Do not erase subitem rectangles so that we do not confuse the drag-related code
                        listViewNoFlicker.RedrawItems(firstIndex, lastIndex, invalidateOnly: false);
                    }
                }
            }
        }

        private void ResetItems()
        {
            if (Online)
            {
                UnsubscribeAllItems();
            }

            lock (_serialize)
            {
                _itemIndexDictionary.Clear();
                _eventArgsArray = new BriviNex.EasyOpc.UA.OperationModel.EasyUADataChangeNotificationEventArgs[0];
                listViewNoFlicker.VirtualListSize = 0;
            }
        }

        private void SetEventArgs([NotNull] UAMonitoredItemArguments monitoredItemArguments, [NotNull] BriviNex.EasyOpc.UA.OperationModel.EasyUADataChangeNotificationEventArgs eventArgs)
        {
            Contract.Requires<ArgumentNullException>(monitoredItemArguments != null, "monitoredItemArguments");
            Contract.Requires<ArgumentNullException>(eventArgs != null, "eventArgs");

            lock (_serialize)
            {
                int index = _itemIndexDictionary[monitoredItemArguments];
                _eventArgsArray[index] = eventArgs;
                // Do not erase subitem rectangles so that we do not confuse the drag-related code
                listViewNoFlicker.RedrawItems(index, index, invalidateOnly: false);
            }
        }

        private void ShowTooltip([NotNull] string tooltipText, Point location)
        {
            Contract.Requires<ArgumentNullException>(tooltipText != null, "tooltipText");
            Contract.Requires<ArgumentException>(!tooltipText.IsEmpty(), "Tooltip text must not be empty.");

            toolTip1.Show(tooltipText, listViewNoFlicker, location, 5000);
            _isTooltipShown = true;
            tooltipHidingTimer.Interval = 5000; // Milliseconds
            tooltipHidingTimer.Start();
        }

        private void SubscribeAllItems()
        {
            var archiveItemArguments = _itemIndexDictionary.Keys.ToArray();
            SubscribeItems(archiveItemArguments);
        }

        /// <summary>
        /// Leaves out the items that are subscribed already, so that each item is subscribed (and gets its handle) once.
        /// </summary>
        private void Sanitize([NotNull] ref UAMonitoredItemArguments[] monitoredItemArgumentsArray)
        {
            monitoredItemArgumentsArray = monitoredItemArgumentsArray
                .Where(monitoredItemArguments => !_handleDictionary.ContainsKey(monitoredItemArguments))
                .ToArray();
        }

        private void SubscribeItems([NotNull] UAMonitoredItemArguments[] monitoredItemArgumentsArray)
        {
            Contract.Requires<ArgumentNullException>(monitoredItemArgumentsArray != null, "monitoredItemArgumentsArray");
            Contract.Requires(Contract.ForAll(monitoredItemArgumentsArray, arguments => arguments != null));

            Sanitize(ref monitoredItemArgumentsArray);

            // Prepare handle arrays
            int count = monitoredItemArgumentsArray.Length;
            Contract.Assert(monitoredItemArgumentsArray.Length == count);
            var easyItemArray = new BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArguments[count];
            for (int i = 0; i < count; i++)
            {
                var monitoredItemArguments = monitoredItemArgumentsArray[i];
                Contract.Assert(monitoredItemArguments != null, "monitoredItemArguments != null");

                easyItemArray[i] = new BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArguments(delegate(object _, BriviNex.EasyOpc.UA.OperationModel.EasyUADataChangeNotificationEventArgs eventArgs)
                {
                    SetEventArgs(monitoredItemArguments, eventArgs);
                }, monitoredItemArguments);
            }

            Contract.Assert(Contract.ForAll(monitoredItemArgumentsArray, arguments => arguments != null));

            // Pass
            var handleArray = Client.SubscribeMultipleMonitoredItems(easyItemArray);

            Contract.Assert(Contract.ForAll(monitoredItemArgumentsArray, arguments => arguments != null));

            // Add the handles to the dictionary
            for (int i = 0; i < count; i++)
            {
                var monitoredItemArguments = monitoredItemArgumentsArray[i];
                Contract.Assume(monitoredItemArguments != null, "monitoredItemArguments != null");
                _handleDictionary.AddNew(monitoredItemArguments, handleArray[i]);
            }
        }

        private void tooltipHidingTimer_Tick([NotNull] object sender, [NotNull] EventArgs e)
        {
            Contract.Requires<ArgumentNullException>(sender != null, "sender");
            Contract.Requires<ArgumentNullException>(e != null, "e");

            tooltipHidingTimer.Stop();
            _isTooltipShown = false;
        }

        private void tooltipShowTimer_Tick([NotNull] object sender, [NotNull] EventArgs e)
        {
            Contract.Requires<ArgumentNullException>(sender != null, "sender");
            Contract.Requires<ArgumentNullException>(e != null, "e");

            Contract.Requires(!string.IsNullOrEmpty(_tooltipText));
            tooltipShowTimer.Stop();

            ShowTooltip(_tooltipText, _tooltipLocation);
        }

        private void UnsubscribeAllItems()
        {
            Client.UnsubscribeAllMonitoredItems();
            _handleDictionary.Clear();
        }

        private void UnsubscribeItems([NotNull] UAMonitoredItemArguments[] monitoredItemArgumentsArray)
        {
            Contract.Requires<ArgumentNullException>(monitoredItemArgumentsArray != null, "monitoredItemArgumentsArray");
            Contract.Requires(Contract.ForAll(monitoredItemArgumentsArray, arguments => arguments != null));

            int count = monitoredItemArgumentsArray.Length;
            var handleList = new List<int>();
            for (int i = 0; i < count; i++)
            {
                var monitoredItemArguments = monitoredItemArgumentsArray[i];
                Contract.Assume(monitoredItemArguments != null, "monitoredItemArguments != null");
                if (_handleDictionary.TryGetValue(monitoredItemArguments, out var handle))
                {
                    handleList.Add(handle);
                    _handleDictionary.RemoveExisting(monitoredItemArguments);
                }
            }

            // Pass
            Client.UnsubscribeMultipleMonitoredItems(handleList.ToArray());
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private void UpdateColumns()
        {
            listViewNoFlicker.Columns.Clear();
            var descriptionColumnHeader = new ColumnHeader
            {
                Text = Resource1.UALiveDataView_ColumnHeaderText_Description,
                Width = 150,
            };

            listViewNoFlicker.Columns.Add(descriptionColumnHeader);

            if ((DataColumns & UALiveDataColumns.Value) != 0)
            {
                var columnHeader = new ColumnHeader
                {
                    Text = Resource1.UALiveDataView_ColumnHeaderText_Value,
                    Width = 144,
                };

                listViewNoFlicker.Columns.Add(columnHeader);
            }

            if ((DataColumns & UALiveDataColumns.ServerTimestamp) != 0)
            {
                var columnHeader = new ColumnHeader
                {
                    Text = Resource1.UALiveDataView_ColumnHeaderText_ServerTimestamp,
                    Width = 132,
                };

                listViewNoFlicker.Columns.Add(columnHeader);
            }

            if ((DataColumns & UALiveDataColumns.SourceTimestamp) != 0)
            {
                var columnHeader = new ColumnHeader
                {
                    Text = Resource1.UALiveDataView_ColumnHeaderText_SourceTimestamp,
                    Width = 132,
                };

                listViewNoFlicker.Columns.Add(columnHeader);
            }

            if ((DataColumns & UALiveDataColumns.StatusCode) != 0)
            {
                var columnHeader = new ColumnHeader
                {
                    Text = Resource1.UALiveDataView_ColumnHeaderText_StatusCode,
                    Width = 100,
                };

                listViewNoFlicker.Columns.Add(columnHeader);
            }

            if ((DataColumns & UALiveDataColumns.ErrorCode) != 0)
            {
                var columnHeader = new ColumnHeader
                {
                    Text = Resource1.UALiveDataView_ColumnHeaderText_ErrorCode,
                    Width = 80,
                };

                listViewNoFlicker.Columns.Add(columnHeader);
            }

            if ((DataColumns & UALiveDataColumns.Exception) != 0)
            {
                var columnHeader = new ColumnHeader
                {
                    Text = Resource1.UALiveDataView_ColumnHeaderText_Exception,
                    Width = 200,
                };

                listViewNoFlicker.Columns.Add(columnHeader);
            }

            if ((DataColumns & UALiveDataColumns.DiagnosticsSummary) != 0)
            {
                var columnHeader = new ColumnHeader
                {
                    Text = Resource1.UALiveDataView_ColumnHeaderText_DiagnosticsSummary,
                    Width = 200,
                };

                listViewNoFlicker.Columns.Add(columnHeader);
            }
        }
        #endregion

        // Serialization support
        /// <summary>
        /// Resets the <see cref="MonitoredItemArgumentsCollection"/> property.
        /// </summary>
        private void ResetMonitoredItemArgumentsCollection()
        {
            MonitoredItemArgumentsCollection.Clear();
        }

        /// <summary>
        /// Determines whether the <see cref="MonitoredItemArgumentsCollection"/> property should be serialized.
        /// </summary>
        private bool ShouldSerializeMonitoredItemArgumentsCollection()
        {
            return MonitoredItemArgumentsCollection.Count != 0;
        }
        /// <summary>
        /// The OPC UA client the view subscribes with: its own <see cref="BriviNex.EasyOpc.UA.EasyUAClient"/> component,
        /// unless another client has been given (as tests give an engine-level one). Give it before any item is
        /// subscribed.
        /// </summary>
        [NotNull]
        internal BriviNex.EasyOpc.UA.IEasyUAClient Client
        {
            get => _client ?? easyUAClient;
            set => _client = value;
        }

        [CanBeNull]
        private BriviNex.EasyOpc.UA.IEasyUAClient _client;

        #region Contract invariant method
#if CONTRACTS_FULL
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        protected void ObjectInvariant()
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
#endif
        #endregion
    }
}
