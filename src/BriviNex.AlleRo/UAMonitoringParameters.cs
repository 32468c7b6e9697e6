namespace BriviNex.EasyOpc.UA
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Xml;
    using System.Xml.Serialization;
    using JetBrains.Annotations;
    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Extensions.Internal;
    using BriviNex.BaseLib.Runtime.Serialization;
    using BriviNex.BaseLib.Runtime.Serialization.Extensions;
    using BriviNex.BaseLib.Text;
    using BriviNex.BaseLib.Utilities.Internal;
    using BriviNex.BaseLib.Xml.Extensions;
    using BriviNex.BaseLib.ComponentModel;
    using BriviNex.BaseLib.ComponentModel.DataAnnotations;
    using BriviNex.BaseLib.ComponentModel.Internal;
    using BriviNex.BaseLib.Testing;
    using BriviNex.EasyOpc.UA.AddressSpace;
    using BriviNex.EasyOpc.UA.AddressSpace.Implementation;

    #endregion

    /// <summary>
    /// Contains monitoring parameters (such as the sampling interval, and optional data change or event filter).<p></p>
    /// </summary>
    [Serializable]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [DisplayName("OPC-UA Monitoring Parameters")]
    [Description("Contains monitoring parameters (such as the sampling interval, and optional data change or event filter).")]
    [Guid("1517B3D6-C70D-462A-9C36-5A3C32C32A85")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UAMonitoringParameters))]
    [ComVisible(true)]
    [KnownType(typeof(UADataChangeFilter))]
    [KnownType(typeof(UAEventFilter))]
    [XmlInclude(typeof(UADataChangeFilter))]
    [XmlInclude(typeof(UAEventFilter))]
    [Instances(typeof(UAMonitoringParameters)),
     Instances("BriviNex.EasyOpcFactory.UA.UAMonitoringParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UAMonitoringParameters : Parameters, ComTypes._UAMonitoringParameters, INotifyPropertyChanged, IStringListSerializable
    {
        #region Default Instance

        /// <summary>
        /// A default instance of this class. (Read-only.)
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAMonitoringParameters Default { [ThrowsNothing]get { return new UAMonitoringParameters(); } }

        /// <summary>
        /// A "fast" instance of this class. (Read-only.)
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAMonitoringParameters Fast { [ThrowsNothing]get { return new UAMonitoringParameters(200); } }

        /// <summary>
        /// A "very fast" instance of this class. (Read-only.)
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAMonitoringParameters VeryFast { [ThrowsNothing]get { return new UAMonitoringParameters(50); } }

        /// <summary>
        /// A "slow" instance of this class. (Read-only.)
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAMonitoringParameters Slow { [ThrowsNothing]get { return new UAMonitoringParameters(5000); } }

        /// <summary>
        /// A "very slow" instance of this class. (Read-only.)
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAMonitoringParameters VerySlow { [ThrowsNothing]get { return new UAMonitoringParameters(20000); } }

        #endregion

        #region Private Fields

        private bool _discardOldest;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _constructed;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAQualifiedName _encodingName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private object _filter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _queueSize;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _samplingInterval;

        #endregion

        #region Private Methods

        [ThrowsNothing]
        [NotNull]
        private UAMonitoringParameters DeepClone()
        {
            // Filters and encoding name are copied by the copy constructor, so changes to the
            // clone's filters do not reach this instance.
            return new UAMonitoringParameters(this);
        }

        [ThrowsNothing]
        private void DataChangeFilterChanged([CanBeNull] UADataChangeFilter oldValue)
        {
            OnPropertyChanged("DataChangeFilter");
        }

        [ThrowsNothing]
        private void DataChangeFilterOnPropertyChanged([NotNull] object sender,
            [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            OnPropertyChanged("DataChangeFilter");
        }

        [ThrowsNothing]
        private void EventFilterChanged([CanBeNull] UAEventFilter oldValue)
        {
            OnPropertyChanged("EventFilter");
        }

        [ThrowsNothing]
        private void EventFilterOnPropertyChanged([NotNull] object sender,
            [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            OnPropertyChanged("EventFilter");
        }

        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Called on deserialization.
        /// </summary>
        [ThrowsNothing]
        [OnDeserialized]
        private void OnDeserializedMethod(StreamingContext context)
        {
            // Binary deserialization bypasses the normal constructor path. Filter change
            // forwarding is therefore attached here, and only then is the instance marked
            // constructed.
            CompleteConstruction();
        }

        /// <summary>
        /// Attaches filter change forwarding to the current filter and then marks the instance
        /// constructed, so from then on the filter property setters manage the subscriptions.
        /// </summary>
        [ThrowsNothing]
        private void CompleteConstruction()
        {
            if (DataChangeFilter != null)
                DataChangeFilter.PropertyChanged += DataChangeFilterOnPropertyChanged;
            if (EventFilter != null)
                EventFilter.PropertyChanged += EventFilterOnPropertyChanged;

            _constructed = true;
        }

        [ThrowsNothing]
        private void OnPropertyChanged([CallerMemberName] [CanBeNull] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        [ThrowsNothing]
        private void ResetEncodingName()
        {
            // Together with ShouldSerializeEncodingName, this follows the ComponentModel naming
            // convention designers use for non-constant defaults. A new default name is created on
            // each access.
            EncodingName = DefaultEncodingName;
        }

        [ThrowsNothing]
        private bool ShouldSerializeEncodingName()
        {
            return EncodingName != DefaultEncodingName;
        }
        
        [ThrowsNothing]
        [CanBeNull]
        private static UADataChangeFilter CloneDataChangeFilter([CanBeNull] UADataChangeFilter dataChangeFilter)
        {
            return dataChangeFilter != null ? new UADataChangeFilter(dataChangeFilter) : null;
        }

        [ThrowsNothing]
        [CanBeNull]
        private static UAEventFilter CloneEventFilter([CanBeNull] UAEventFilter eventFilter)
        {
            return eventFilter != null ? new UAEventFilter(eventFilter) : null;
        }

        #endregion

        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        [ThrowsNothing]
        public UAMonitoringParameters()
            : this(DefaultSamplingInterval)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="samplingInterval">
        /// The fastest rate at which the monitored items should be accessed and evaluated (in milliseconds).
        /// </param>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UAMonitoringParameters([ValueLimits(-1, Int32.MaxValue)] int samplingInterval)
            : this(samplingInterval, (UADataChangeFilter)null)
        {
            // Each public constructor repeats the range checks because the private constructor it
            // chains to stores values unchecked.
            UAUtilities.ValidateSamplingInterval(samplingInterval, "samplingInterval");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="samplingInterval">
        /// The fastest rate at which the monitored items should be accessed and evaluated (in milliseconds).
        /// </param>
        /// <param name="dataChangeFilter">
        /// The requested dataChangeFilter.
        /// </param>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UAMonitoringParameters([ValueLimits(-1, Int32.MaxValue)] int samplingInterval, [CanBeNull] UADataChangeFilter dataChangeFilter)
            : this(samplingInterval, dataChangeFilter, 0)
        {
            // The data change filter is taken as given, not copied. Later changes to it are
            // visible through this instance.
            UAUtilities.ValidateSamplingInterval(samplingInterval, "samplingInterval");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="samplingInterval">
        /// The fastest rate at which the monitored items should be accessed and evaluated (in milliseconds).
        /// </param>
        /// <param name="dataChangeFilter">
        /// The requested dataChangeFilter.
        /// </param>
        /// <param name="queueSize">
        /// The requested queue size.
        /// </param>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UAMonitoringParameters([ValueLimits(-1, Int32.MaxValue)] int samplingInterval, [CanBeNull] UADataChangeFilter dataChangeFilter,
            int queueSize)
            : this(samplingInterval, dataChangeFilter, queueSize, DefaultEncodingName)
        {
            UAUtilities.ValidateSamplingInterval(samplingInterval, "samplingInterval");
            UAUtilities.ValidateQueueSize(queueSize, "queueSize");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="samplingInterval">
        /// The fastest rate at which the monitored items should be accessed and evaluated (in milliseconds).
        /// </param>
        /// <param name="dataChangeFilter">
        /// The requested dataChangeFilter.
        /// </param>
        /// <param name="queueSize">
        /// The requested queue size.
        /// </param>
        /// <param name="encodingName">
        /// The name of the encoding that the server should use when returning the value of a variable.
        /// </param>
        [Throws(typeof(ArgumentNullException)),
         Throws(typeof(ArgumentOutOfRangeException))]
        public UAMonitoringParameters([ValueLimits(-1, Int32.MaxValue)] int samplingInterval, [CanBeNull] UADataChangeFilter dataChangeFilter,
            int queueSize, [NotNull] UAQualifiedName encodingName)
            : this(samplingInterval, dataChangeFilter, null, queueSize, Always.PassThroughNonNull(encodingName, "encodingName"))
        {
            UAUtilities.ValidateSamplingInterval(samplingInterval, "samplingInterval");
            UAUtilities.ValidateQueueSize(queueSize, "queueSize");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="samplingInterval">
        /// The fastest rate at which the monitored items should be accessed and evaluated (in milliseconds).
        /// </param>
        /// <param name="encodingName">
        /// The name of the encoding that the server should use when returning the value of a variable.
        /// </param>
        [Throws(typeof(ArgumentNullException)),
         Throws(typeof(ArgumentOutOfRangeException))]
        public UAMonitoringParameters([ValueLimits(-1, Int32.MaxValue)] int samplingInterval, [NotNull] UAQualifiedName encodingName)
            : this(samplingInterval, null, null, 0, Always.PassThroughNonNull(encodingName, "encodingName"))
        {
            UAUtilities.ValidateSamplingInterval(samplingInterval, "samplingInterval");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="samplingInterval">
        /// The fastest rate at which the monitored items should be accessed and evaluated (in milliseconds).
        /// </param>
        /// <param name="eventFilter">
        /// The requested event filter.
        /// </param>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UAMonitoringParameters([ValueLimits(-1, Int32.MaxValue)] int samplingInterval, [CanBeNull] UAEventFilter eventFilter)
            : this(samplingInterval, eventFilter, DefaultQueueSizeForEvents)
        {
            // An event filter without an explicit size uses DefaultQueueSizeForEvents (1000)
            // rather than the data change default of 0.
            UAUtilities.ValidateSamplingInterval(samplingInterval, "samplingInterval");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="samplingInterval">
        /// The fastest rate at which the monitored items should be accessed and evaluated (in milliseconds).
        /// </param>
        /// <param name="eventFilter">
        /// The requested event filter.
        /// </param>
        /// <param name="queueSize">
        /// The requested queue size.
        /// </param>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UAMonitoringParameters([ValueLimits(-1, Int32.MaxValue)] int samplingInterval, [CanBeNull] UAEventFilter eventFilter, 
            int queueSize)
            : this(samplingInterval, null, eventFilter, queueSize, DefaultEncodingName)
        {
            UAUtilities.ValidateSamplingInterval(samplingInterval, "samplingInterval");
            UAUtilities.ValidateQueueSize(queueSize, "queueSize");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="monitoringParameters">
        /// Monitoring parameters to take the values from.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public UAMonitoringParameters([NotNull] UAMonitoringParameters monitoringParameters)
            : this(Always.PassThroughNonNull(monitoringParameters, "monitoringParameters").SamplingInterval, 
            CloneDataChangeFilter(monitoringParameters.DataChangeFilter), CloneEventFilter(monitoringParameters.EventFilter),
                monitoringParameters.QueueSize, monitoringParameters.DiscardOldest,
                new UAQualifiedName(monitoringParameters.EncodingName))
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info">
        /// The <see cref="SerializationInfo"/> that holds the serialized object data.
        /// </param>
        /// <param name="context">
        /// The <see cref="StreamingContext"/> that contains contextual information about the source or 
        /// destination.
        /// </param>
        /// <exception cref="SerializationException">
        /// A problem occurred during the process.
        /// </exception>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(SerializationException))]
        private UAMonitoringParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, "info"), context)
        {
            // QueueSize and SamplingInterval go through their setters, so stored out-of-range
            // values fail deserialization with ArgumentOutOfRangeException. No handlers are
            // attached yet, so no change events fire.
            DiscardOldest = info.GetBoolean("DiscardOldest");
            _encodingName = info.GetObjectNotNull<UAQualifiedName>("EncodingName");
            // Assigned to the field directly. Filter PropertyChanged hookup is done by
            // OnDeserializedMethod once the graph is complete.
            _filter = info.GetObject("Filter");
            QueueSize = info.GetInt32("QueueSize");
            SamplingInterval = info.GetInt32("SamplingInterval");
        }

        [Throws(typeof(ArgumentOutOfRangeException))]
        private UAMonitoringParameters([ValueLimits(-1, Int32.MaxValue)] int samplingInterval, [CanBeNull] UADataChangeFilter dataChangeFilter,
            [CanBeNull] UAEventFilter eventFilter, [ValueLimits(0, Int32.MaxValue)] int queueSize, bool discardOldest)
            : this(samplingInterval, dataChangeFilter, eventFilter, queueSize, discardOldest, DefaultEncodingName)
        {
        }

        /// <summary>
        /// Constructors that do not take a discard flag use true, matching DefaultDiscardOldest.
        /// </summary>
        [Throws(typeof(ArgumentOutOfRangeException))]
        private UAMonitoringParameters([ValueLimits(-1, Int32.MaxValue)] int samplingInterval, [CanBeNull] UADataChangeFilter dataChangeFilter,
            [CanBeNull] UAEventFilter eventFilter, [ValueLimits(0, Int32.MaxValue)] int queueSize,
            [NotNull] UAQualifiedName encodingName)
            : this(samplingInterval, dataChangeFilter, eventFilter, queueSize, true, encodingName)
        {
        }

        [Throws(typeof(ArgumentOutOfRangeException))]
        private UAMonitoringParameters([ValueLimits(-1, Int32.MaxValue)] int samplingInterval, [CanBeNull] UADataChangeFilter dataChangeFilter,
            [CanBeNull] UAEventFilter eventFilter, [ValueLimits(0, Int32.MaxValue)] int queueSize,
            bool discardOldest, [NotNull] UAQualifiedName encodingName)
        {
            // Sampling interval and queue size are stored directly, without range checks. The
            // public constructors that chain here validate their arguments after this body has
            // run.
            _samplingInterval = samplingInterval;
            // DataChangeFilter is assigned before EventFilter. A null event filter is then a no-op
            // and keeps the data change filter. A non-null one replaces it, because both share
            // _filter.
            DataChangeFilter = dataChangeFilter;
            EventFilter = eventFilter;
            _queueSize = queueSize;
            DiscardOldest = discardOldest;
            _encodingName = encodingName;

            // Called last, so the property setters above skip PropertyChanged subscription management
            // while the fields are still being filled.
            CompleteConstruction();
        }

        #endregion

        #region Public Constants

        /// <summary>
        /// The default value for the <see cref="DataChangeFilter"/> property.
        /// </summary>
        /// <seealso cref="DataChangeFilter"/>
        public const UADataChangeFilter DefaultDataChangeFilter = null;

        /// <summary>
        /// The default value for the <see cref="DiscardOldest"/> property.
        /// </summary>
        /// <seealso cref="DiscardOldest"/>
        public const bool DefaultDiscardOldest = true;

        /// <summary>
        /// The default value for the <see cref="EventFilter"/> property.
        /// </summary>
        /// <seealso cref="EventFilter"/>
        public const UAEventFilter DefaultEventFilter = null;

        /// <summary>
        /// The default value for the <see cref="QueueSize"/> property.
        /// </summary>
        /// <seealso cref="QueueSize"/>
        /// <seealso cref="DefaultQueueSizeForDataChanges"/>
        /// <seealso cref="DefaultQueueSizeForEvents"/>
        public const int DefaultQueueSize = 0;

        /// <summary>
        /// The default value for the <see cref="QueueSize"/> property for data changes.
        /// </summary>
        /// <seealso cref="QueueSize"/>
        /// <seealso cref="DefaultQueueSize"/>
        /// <seealso cref="DefaultQueueSizeForEvents"/>
        public const int DefaultQueueSizeForDataChanges = 0;

        /// <summary>
        /// The default value for the <see cref="QueueSize"/> property for events.
        /// </summary>
        /// <seealso cref="QueueSize"/>
        /// <seealso cref="DefaultQueueSize"/>
        /// <seealso cref="DefaultQueueSizeForDataChanges"/>
        public const int DefaultQueueSizeForEvents = 1000;

        /// <summary>
        /// The default value for the <see cref="SamplingInterval"/> property.
        /// </summary>
        /// <seealso cref="SamplingInterval"/>
        public const int DefaultSamplingInterval = 1000;

        #endregion

        #region Public Static Attributes

        /// <summary>
        /// Name of the encoding that the server should use when returning the <see cref="UAAttributeId.Value"/> attribute of a variable. (Read-only.)
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UAQualifiedName DefaultEncodingName { [ThrowsNothing]get { return new UAQualifiedName(); } }

        #endregion

        #region Public Static Operators

        /// <summary>
        /// Specifies the equality operator.
        /// </summary>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] UAMonitoringParameters monitoringParameters1, [CanBeNull] UAMonitoringParameters monitoringParameters2)
        {
            // The reference check covers the case where both sides are null, so that case returns
            // true before the null test below.
            if (ReferenceEquals(monitoringParameters1, monitoringParameters2))
                 return true;

            // Exactly one side is null here, so the instances cannot be equal.
            if (ReferenceEquals(monitoringParameters1, null) || ReferenceEquals(monitoringParameters2, null))
                 return false;

            return monitoringParameters1.Equals(monitoringParameters2);
        }

        /// <summary>
        /// Specifies the non-equality operator.
        /// </summary>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UAMonitoringParameters monitoringParameters1, [CanBeNull] UAMonitoringParameters monitoringParameters2)
        {
            // Defined through ==, so both operators always give opposite results.
            return !(monitoringParameters1 == monitoringParameters2);
        }

        /// <summary>
        /// Converts an int (sampling interval) to its <see cref="UAMonitoringParameters"/> equivalent.
        /// </summary>
        [Throws(typeof(ArgumentOutOfRangeException))]
        [NotNull]
        public static implicit operator UAMonitoringParameters([ValueLimits(-1, Int32.MaxValue)] int samplingInterval)
        {
            // The range is checked before construction, so an invalid int fails at the conversion
            // site with ArgumentOutOfRangeException.
            UAUtilities.ValidateSamplingInterval(samplingInterval, "samplingInterval");
            return FromInt32(samplingInterval);
        }

        /// <summary>
        /// Converts an int (sampling interval) value to an equivalent object.
        /// </summary>
        [Throws(typeof(ArgumentOutOfRangeException))]
        [NotNull]
        public static UAMonitoringParameters FromInt32([ValueLimits(-1, Int32.MaxValue)] int samplingInterval)
        {
            UAUtilities.ValidateSamplingInterval(samplingInterval, "samplingInterval");
            return new UAMonitoringParameters(samplingInterval);
        }

        #endregion

        #region Filter Properties

        /// <summary>
        /// Optional data change filter. Defines the conditions under which a data change notification should
        /// be reported. <seealso cref="DefaultDataChangeFilter"/>
        /// </summary>
        /// <remarks>
        /// When an instance of the UADataChangeFilter object is set,
        /// its PropertyChanged event will be hooked up.
        /// whenever a property is changed on it, the PropertyChanged event will be raised for the UAMonitoringParameters object
        /// with property <c>DataChangeFilter</c> for the <c>propertyName</c> argument.
        /// </remarks>
        [DefaultValue(DefaultDataChangeFilter)]
        [RefreshProperties(RefreshProperties.All), NullableData]
        [DisplayName("Data Change Filter")]
        [Description("Optional data change filter. Defines the conditions under which a data change notification should be reported.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [PropertyBehavior(true)]
        [ValidValue((string)null)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UADataChangeFilterInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UADataChangeFilter))]
        [XmlIgnore]
        [ThrowsNothing]
        public UADataChangeFilter DataChangeFilter
        {
            // DataChangeFilter and EventFilter are two typed views of the single _filter field. At
            // most one of them is non-null at any time, and setting one non-null value clears the
            // other.
            [Pure]
            get { return _filter as UADataChangeFilter; }
            set
            {
                UADataChangeFilter oldValue = DataChangeFilter;
                // Assigning null while _filter holds the other filter kind returns here, because
                // the old value seen through this view is already null. Null therefore clears only
                // a filter of this property's own kind.
                if (value == oldValue)
                    return;

                // PropertyChanged subscriptions are only managed after construction has finished.
                // During the constructor and binary deserialization, this flag is still false, and
                // OnDeserializedMethod does the hookup for the deserialized case.
                if (_constructed && DataChangeFilter != null)
                    DataChangeFilter.PropertyChanged -= DataChangeFilterOnPropertyChanged;
                // The old filter is unsubscribed before the field is overwritten, because
                // afterwards the getter can no longer reach it.
                _filter = value;
                if (_constructed && DataChangeFilter != null)
                    DataChangeFilter.PropertyChanged += DataChangeFilterOnPropertyChanged;

                // Raised only when the reference actually changed, because equal values return
                // early above.
                DataChangeFilterChanged(oldValue);
            }
        }

        /// <summary>
        /// Optional event filter. Defines the conditions under which an event notification should
        /// be reported. <seealso cref="DefaultEventFilter"/>
        /// </summary>
        /// <remarks>
        /// When an instance of the UAEventFilter object is set,
        /// its PropertyChanged event will be hooked up.
        /// whenever a property is changed on it, the PropertyChanged event will be raised for the UAMonitoringParameters object
        /// with property <c>EventFilter</c> for the <c>propertyName</c> argument.
        /// </remarks>
        [DefaultValue(DefaultEventFilter)]
        [RefreshProperties(RefreshProperties.All), NullableData]
        [DisplayName("Event Filter")]
        [Description("Optional event filter. Defines the conditions under which an event notification should be reported.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [PropertyBehavior(true)]
        [ValidValue((string)null)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAEventFilterInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UAEventFilter))]
        [XmlIgnore]
        [ThrowsNothing]
        public UAEventFilter EventFilter
        {
            // Typed view of _filter. It yields null whenever the field holds a data change filter
            // or nothing.
            [Pure]
            get { return _filter as UAEventFilter; }
            set
            {
                UAEventFilter oldValue = EventFilter;
                // Assigning null while a data change filter is stored is a no-op here, for the
                // same reason as in DataChangeFilter.
                if (value == oldValue)
                    return;

                // Unsubscribe from the old event filter before replacing it, so a detached filter
                // no longer raises EventFilter changes on this object.
                if (_constructed && EventFilter != null)
                    EventFilter.PropertyChanged -= EventFilterOnPropertyChanged;
                _filter = value;
                if (_constructed && EventFilter != null)
                    EventFilter.PropertyChanged += EventFilterOnPropertyChanged;

                EventFilterChanged(oldValue);
            }
        }

        /// <summary>
        /// A filter used by the Server to determine if the MonitoredItem should generate a Notification.
        /// </summary>
        [DefaultValue((string)null)]
        [DisplayName("Filter")]
        [Description("A filter used by the Server to determine if the MonitoredItem should generate a Notification.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        public object Filter
        {
            // Raw access to the shared filter slot. It accepts any object and does not touch
            // PropertyChanged subscriptions or raise change notifications.
            [Pure]
            get { return _filter; }
            set { _filter = value; }
        }

        #endregion

        #region Monitoring Attributes

        /// <summary>
        /// Specifies whether to discard the oldest notification when a new notification is to be queued into a
        /// full queue. <seealso cref="DefaultDiscardOldest"/>
        /// </summary>
        [DefaultValue(DefaultDiscardOldest), RefreshProperties(RefreshProperties.All)]
        [DisplayName("Discard Oldest")]
        [Description("Specifies whether to discard the oldest notification when a new notification is to be queued into a full queue.")]
        [PropertyBehavior(true)]
        [ValidValue(false)]
        [ValidValue(true)]
        [ThrowsNothing]
        public bool DiscardOldest
        {
            [Pure]
            get { return _discardOldest; }
            set { _discardOldest = value; }
        }

        /// <summary>
        /// Name of the encoding that the server should use when returning the <see cref="UAAttributeId.Value"/> attribute of a variable.
        /// <seealso cref="DefaultEncodingName"/>
        /// </summary>
        [DisplayName("Encoding Name")]
        [Description("Name of the encoding that the server should use when returning the Value attribute of a variable.")]
        [TypeConverter(typeof(UAEncodingNameConverter))]
        [RefreshProperties(RefreshProperties.All)]
        [PropertyBehavior(true)]
        [ValidValues(typeof(UAQualifiedName))]
        [ValidValues(typeof(BriviNex.EasyOpc.UA.AddressSpace.Standard.UABrowseNames))]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        public UAQualifiedName EncodingName
        {
            [ThrowsNothing]
            get { return _encodingName; }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // A null encoding name is rejected. Use DefaultEncodingName for "no specific
                // encoding".
                Always.RequiresNotNull(value, "value");
                UAQualifiedName oldValue = _encodingName;
                // The new value is stored even when equal to the old one. Only the notification
                // depends on inequality.
                _encodingName = value;
                if (value != oldValue)
                    OnPropertyChanged("EncodingName");
            }
        }

        /// <summary>
        /// The requested size of the MonitoredItem queue. 
        /// <seealso cref="DefaultQueueSize"/>
        /// <seealso cref="DefaultQueueSizeForDataChanges"/>
        /// <seealso cref="DefaultQueueSizeForEvents"/>
        /// </summary>
        [DefaultValue(DefaultQueueSize), RefreshProperties(RefreshProperties.All)]
        [DisplayName("Queue Size")]
        [Description("The requested size of the MonitoredItem queue.")]
        [PropertyBehavior(true)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(Int32.MaxValue)]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [ValueLimits(0, Int32.MaxValue)]
        public int QueueSize
        {
            [ThrowsNothing]
            [Pure]
            get { return _queueSize; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Queue size must pass UAUtilities.IsValidQueueSize. The declared limits are 0 to
                // Int32.MaxValue, so -1 is rejected.
                Always.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidQueueSize(value), "value");
                int oldValue = QueueSize;
                _queueSize = value;
                // Change notification is raised only for a real change. Assigning the current
                // value stays silent.
                if (QueueSize != oldValue)
                    OnPropertyChanged("QueueSize");
            }
        }

        /// <summary>
        /// The fastest rate at which the monitored items should be accessed and evaluated (in milliseconds). 
        /// <seealso cref="DefaultSamplingInterval"/>
        /// </summary>
        [DefaultValue(DefaultSamplingInterval), RefreshProperties(RefreshProperties.All)]
        [DisplayName("Sampling Interval")]
        [Description("The fastest rate at which the monitored items should be accessed and evaluated (in milliseconds).")]
        [Editor("BriviNex.EasyOpc.Forms.Design.OpcMillisecondsInt32Editor, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [UnitOfMeasure("ms")]
        [PropertyBehavior(true)]
        [ValidValue(-1)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(Int32.MaxValue)]
        [InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1000, typeof(ArgumentOutOfRangeException))]
        [ValueLimits(-1, Int32.MaxValue)]
        public int SamplingInterval
        {
            [ThrowsNothing]
            [Pure]
            get { return _samplingInterval; }
            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Declared limits are -1 to Int32.MaxValue. -1 is an accepted value, while -1000
                // and Int32.MinValue throw.
                UAUtilities.ValidateSamplingInterval(value, "value");
                int oldValue = SamplingInterval;
                _samplingInterval = value;
                if (SamplingInterval != oldValue)
                    OnPropertyChanged("SamplingInterval");
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Compares two object instances for equality.
        /// </summary>
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            UAMonitoringParameters uaMonitoringParameters = obj as UAMonitoringParameters;
            if (ReferenceEquals(uaMonitoringParameters, null))
                return false;
            return Equals(uaMonitoringParameters);
        }

        /// <summary>
        /// Compares two object instances for equality.
        /// </summary>
        /// <param name="other">
        /// A <see cref="UAMonitoringParameters"/> instance to compare this instance with.
        /// </param>
        [ThrowsNothing]
        public bool Equals([CanBeNull] UAMonitoringParameters other)
        {
            if (ReferenceEquals(other, null))
                return false;

            // Filters and encoding name are compared with their own types' == operators. All six
            // settings must match.
            return
                DataChangeFilter == other.DataChangeFilter &&
                DiscardOldest == other.DiscardOldest &&
                EncodingName == other.EncodingName &&
                EventFilter == other.EventFilter &&
                QueueSize == other.QueueSize &&
                SamplingInterval == other.SamplingInterval
                ;
        }

        /// <summary>
        /// Get a hash code for the object instance.
        /// </summary>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // DiscardOldest and EncodingName are left out of the hash. Instances that are equal
            // still get equal hashes, because Equals compares a superset of these fields.
            return
                (DataChangeFilter == null ? 0 : DataChangeFilter.GetHashCode()) ^
                (EventFilter == null ? 0 : EventFilter.GetHashCode()) ^
                QueueSize.GetHashCode() ^
                SamplingInterval.GetHashCode() ^
                0;
        }

        /// <summary>
        /// Sets a filter used by the Server to determine if the MonitoredItem should generate a Notification.
        /// </summary>
        /// <param name="filter">
        /// A filter used by the Server to determine if the MonitoredItem should generate a Notification.
        /// </param>
        [ThrowsNothing]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Description("Sets a filter used by the Server to determine if the MonitoredItem should generate a Notification.")]
        public void SetFilter(object filter)
        {
            Filter = filter;
        }

        /// <summary>
        /// Returns a string representing the monitoring parameters.
        /// </summary>
        [ThrowsNothing]
        [NotNull]
        public override string ToString()
        {
            // For example, the default gives "1000 ms". Queue size 10 with everything else default
            // gives "1000 ms, QueueSize=10". Only settings that differ from their defaults are
            // appended.
            string s = string.Format("{0} ms", SamplingInterval);

            if (QueueSize != DefaultQueueSize)
                s += string.Format(", QueueSize={0}", QueueSize);

            if (DiscardOldest != DefaultDiscardOldest)
                s += string.Format(", DiscardOldest={0}", DiscardOldest);

            if (DataChangeFilter != DefaultDataChangeFilter)
                s += ", DataChangeFilter";

            if (EventFilter != DefaultEventFilter)
                s += ", EventFilter";

            // Encoding is shown only when the name is not a null qualified name, which is what
            // DefaultEncodingName produces.
            if (!EncodingName.IsNull)
                s += ", Encoding=" + EncodingName;

            return s;
        }

        /// <summary>
        /// Returns a copy of this object.
        /// </summary>
        [ThrowsNothing]
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Event indicating that a property value has been changed.
        /// </summary>
        [field: NonSerialized]
        [Browsable(false)]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Serialization Support

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, "info");

            base.GetObjectData(info, context);

            info.AddValue("DiscardOldest", DiscardOldest);
            info.AddValue("EncodingName", EncodingName);
            // Stored as the untyped Filter so either filter kind round-trips through one entry.
            // The deserializing constructor reads it back into _filter.
            info.AddValue("Filter", Filter);
            info.AddValue("QueueSize", QueueSize);
            info.AddValue("SamplingInterval", SamplingInterval);
        }

        #endregion

        #region String List Serialization Support

        /// <summary>
        /// Deserializes instance state members from a list of strings.
        /// </summary>
        /// <remarks>
        /// The <see paramref="stringList"/> can be empty or shorter than usual.
        /// </remarks>
        [ComVisible(false)]
        [Throws(typeof(ArgumentException)), Throws(typeof(ArgumentNullException)),
         Throws(typeof(FormatException)), Throws(typeof(OverflowException)), Throws(typeof(SerializationException))]
        public void ReadStringList([NotNull] [ItemNotNull] IList<string> stringList)
        {
            Always.RequiresAllNotNull(stringList, "stringList");

            // An empty or short list is allowed. Missing items leave the current values untouched.
            if (stringList.Count == 0)
                return;

            string samplingIntervalString = stringList.DeserializeNotNull("SamplingInterval");
            if (String.IsNullOrEmpty(samplingIntervalString))
                return;

            int samplingInterval;
            // Parse errors are rewrapped as SerializationException, so callers see one failure
            // type for bad list content. The inner exception is kept.
            try
            {
                samplingInterval = Int32.Parse(samplingIntervalString, CultureInfo.InvariantCulture);
            }
            catch (FormatException exception)
            {
                throw new SerializationException(string.Format("SamplingInterval (\"{0}\") is not of the correct format.", samplingIntervalString), exception)
                    .SetErrorId("BriviNex.{D7FA5252}");
            }
            catch (OverflowException exception)
            {
                throw new SerializationException(string.Format("SamplingInterval (\"{0}\") is outside the range.", samplingIntervalString), exception)
                    .SetErrorId("BriviNex.{FB88A732}");
            }
            // This check runs here so an out-of-range stored value is reported as a serialization
            // error rather than the setter's ArgumentOutOfRangeException.
            if (!UAUtilities.IsValidSamplingInterval(samplingInterval))
            {
                throw new SerializationException(
                    string.Format("SamplingInterval ({0}) is not valid.", samplingInterval))
                    .SetErrorId("BriviNex.{DE4FFAA4}");
            }
            SamplingInterval = samplingInterval;
        }

        /// <summary>
        /// Serializes instance state members to a list of strings.
        /// </summary>
        [ComVisible(false)]
        [Throws(typeof(ArgumentNullException)), Throws(typeof(SerializationException))]
        public void WriteStringList([NotNull] [ItemNotNull] IList<string> stringList, bool isLast)
        {
            Always.RequiresAllNotNull(stringList, "stringList");

            // A default filter, queue size, discard flag and encoding are all left out of the
            // string list. Any non-default one has no place in it, so serializing refuses.
            if (Filter != null || QueueSize != DefaultQueueSize || DiscardOldest != DefaultDiscardOldest ||
                !EncodingName.IsNull)
            {
                throw new NotSupportedSerializationException()
                    .SetErrorId("BriviNex.{10A17DB6}");
            }

            // The string list can hold only the sampling interval. The guard above throws for any
            // other non-default state, so a list never loses settings silently.
            if (!isLast || SamplingInterval != DefaultSamplingInterval)
            {
                // A default interval is written as "" only when more items follow, to keep later
                // positions aligned. ReadStringList treats "" as "keep the current value". For
                // example: interval 1000 as last item writes nothing, 1000 not last writes "", and
                // 200 writes "200".
                stringList.Add(SamplingInterval != DefaultSamplingInterval
                    ? SamplingInterval.ToString(CultureInfo.InvariantCulture)
                    : "");
            }
        }

        #endregion

        #region ComTypes._MonitoringParameters Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string ComTypes._UAMonitoringParameters.DisplayString
        {
            get { return ToString(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string ComTypes._UAMonitoringParameters.StandardName
        {
            [ThrowsNothing]
            get { return ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName; }
            [Throws(typeof(ArgumentException))]
            set { ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value; }
        }

        #endregion

        #region ComTypes._Parameters Members

        /// <summary>
        /// Explicit COM implementation, because COM clients cannot reach Object.GetType directly.
        /// </summary>
        Type ComTypes._UAMonitoringParameters.GetType()
        {
            return base.GetType();
        }

        #endregion

        #region XML Serialization

        /// <summary>
        /// Reads this object from an XML document using the specified XML reader.
        /// </summary>
        /// <param name="reader">
        /// XML reader to use.
        /// </param>
        /// <exception cref="XmlException">
        /// An XML parsing error occurred. For example, an incorrect element or attribute value was encountered.
        /// </exception>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(ArgumentException)),
         Throws(typeof(InvalidOperationException)), Throws(typeof(XmlException))]
        protected override void ReadXmlElement([NotNull] XmlReader reader)
        {
            base.ReadXmlElement(reader);

            EncodingName = reader.DeserializeWithDefault("EncodingName", XmlNs, DefaultEncodingName);
            SamplingInterval = reader.ReadElementContentAsIntWithDefault("SamplingInterval", XmlNs,
                                                                         DefaultSamplingInterval);
            QueueSize = reader.ReadElementContentAsIntWithDefault("QueueSize", XmlNs, DefaultQueueSize);
            // DataChangeFilter and EventFilter share one field. When the event filter read next
            // comes back null, assigning it is a no-op, so a data change filter read here
            // survives.
            DataChangeFilter = reader.DeserializeIfPresent<UADataChangeFilter>("DataChangeFilter", XmlNs);
            // If both elements are present, this assignment replaces the data change filter read
            // just before, because both properties store into _filter.
            EventFilter = reader.DeserializeIfPresent<UAEventFilter>("EventFilter", XmlNs);
            DiscardOldest = reader.ReadElementContentAsBooleanWithDefault("DiscardOldest", XmlNs, DefaultDiscardOldest);
        }

        /// <summary>
        /// Serializes this object into an XML document using the specified XML writer.
        /// </summary>
        /// <exception cref="ArgumentNullException"><c>writer</c> is a null reference.</exception>
        /// <exception cref="InvalidOperationException"><paramref name="writer"/> is closed.</exception>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement([NotNull] XmlWriter writer)
        {
            base.WriteXmlElement(writer);

            // Elements equal to their defaults are not written. The reader's matching
            // "WithDefault" calls restore those defaults, so both default arguments must stay the
            // same on each side.
            writer.SerializeWithDefault("EncodingName", XmlNs, EncodingName, DefaultEncodingName);
            writer.WriteElementStringAsIntWithDefault("SamplingInterval", XmlNs, SamplingInterval,
                DefaultSamplingInterval);
            writer.WriteElementStringAsIntWithDefault("QueueSize", XmlNs, QueueSize, DefaultQueueSize);
            writer.SerializeIfNotNull("DataChangeFilter", XmlNs, DataChangeFilter);
            writer.SerializeIfNotNull("EventFilter", XmlNs, EventFilter);
            writer.WriteElementStringAsBooleanWithDefault("DiscardOldest", XmlNs, DiscardOldest, DefaultDiscardOldest);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs { [ThrowsNothing]get { return this.DataContractStaticNamespace(); } }

        #endregion
    }
}
