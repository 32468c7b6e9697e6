namespace BriviNex.EasyOpc.UA
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing.Design;
    using System.Globalization;
    using System.Diagnostics.Contracts;
    using System.Security;
    using System.Security.Permissions;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Xml;
    using JetBrains.Annotations;
    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Collections.Generic.Extensions;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Runtime.Serialization;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Text;
    using BriviNex.BaseLib.Xml;
    using BriviNex.EasyOpc.UA.ComTypes;

    /// <summary>
    /// Contains monitoring parameters (such as the sampling interval, and optional data change or event filter).
    /// </summary>
    public sealed partial class UAMonitoringParameters : Parameters, BriviNex.EasyOpc.UA.ComTypes._UAMonitoringParameters, IStringListSerializable
    {

        // Explicit implementation of properties for COM

	string BriviNex.EasyOpc.UA.ComTypes._UAMonitoringParameters.DisplayString
	{ get { return this.ToString(); } }

	string BriviNex.EasyOpc.UA.ComTypes._UAMonitoringParameters.StandardName
	{
	    get
	    {
	        ContractUtils.EnsuresNotNullResult<string>();
	        return ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName;
	    }
	    set { ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value; }
	}

        //
        // Constructors
        // (Some partial constructors, too.
        //

        /// <summary>
	/// Initializes a new instance.
        /// </summary>
        public UAMonitoringParameters()
            : this(DefaultSamplingInterval)
        {
        }

	/// <summary>
	/// Initializes a new instance.
	/// </summary>
	/// <param name="samplingInterval">
	/// The sampling interval (in milliseconds).
	/// </param>
	/// <exception cref="ArgumentOutOfRangeException">
	/// <i>samplingInterval</i> is out of range.
	/// </exception>
	public UAMonitoringParameters(int samplingInterval)
	    : this(samplingInterval, (UADataChangeFilter)null)
	{
	    Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval), "UAUtilities.IsValidSamplingInterval(samplingInterval)");
	}

	/// <summary>
	/// Initializes a new instance.
	/// </summary>
	/// <param name="samplingInterval">
	/// The sampling interval (in milliseconds).
	/// </param>
	/// <param name="dataChangeFilter">
	/// Optional data change filter.
	/// Defines the conditions under which a data change notification should be reported.
	/// </param>
	/// <exception cref="ArgumentOutOfRangeException">
	/// <i>samplingInterval</i> is out of range.
	/// </exception>
	public UAMonitoringParameters(int samplingInterval, [CanBeNull] UADataChangeFilter dataChangeFilter)
	    : this(samplingInterval, dataChangeFilter, DefaultQueueSizeForDataChanges)
	{
	    Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval), "UAUtilities.IsValidSamplingInterval(samplingInterval)");
	}

	/// <summary>
	/// Initializes a new instance.
	/// </summary>
	/// <param name="samplingInterval">
	/// The sampling interval (in milliseconds).
	/// </param>
	/// <param name="dataChangeFilter">
	/// Optional data change filter.
	/// Defines the conditions under which a data change notification should be reported.
	/// </param>
	/// <param name="queueSize">
	/// The requested size of the queue (for queuing the notifications).
	/// </param>
	/// <exception cref="ArgumentOutOfRangeException">
	/// <i>samplingInterval</i> or <i>queueSize</i> is out of range.
	/// </exception>
	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	public UAMonitoringParameters(int samplingInterval, [CanBeNull] UADataChangeFilter dataChangeFilter, int queueSize)
	    : this(samplingInterval, dataChangeFilter, null, queueSize)
	{
	    Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval), "UAUtilities.IsValidSamplingInterval(samplingInterval)");
	    UAUtilities.ValidateQueueSize(queueSize, "queueSize");
	}

	/// <summary>
	/// Initializes a new instance.
	/// </summary>
	/// <param name="samplingInterval">
	/// The sampling interval (in milliseconds).
	/// </param>
	/// <param name="eventFilter">
	/// Optional event filter.
	/// Defines the conditions under which an event notification should be reported.
	/// </param>
	/// <exception cref="ArgumentOutOfRangeException">
	/// <i>samplingInterval</i> is out of range.
	/// </exception>
	public UAMonitoringParameters(int samplingInterval, [CanBeNull] UAEventFilter eventFilter)
	    : this(samplingInterval, eventFilter, DefaultQueueSizeForEvents)
	{
	    Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval), "UAUtilities.IsValidSamplingInterval(samplingInterval)");
	}

	/// <summary>
	/// Initializes a new instance.
	/// </summary>
	/// <param name="samplingInterval">
	/// The sampling interval (in milliseconds).
	/// </param>
	/// <param name="eventFilter">
	/// Optional event filter.
	/// Defines the conditions under which an event notification should be reported.
	/// </param>
	/// <param name="queueSize">
	/// The requested size of the queue (for queuing the notifications).
	/// </param>
	/// <exception cref="ArgumentOutOfRangeException">
	/// <i>samplingInterval</i> or <i>queueSize</i> is out of range.
	/// </exception>
	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	public UAMonitoringParameters(int samplingInterval, [CanBeNull] UAEventFilter eventFilter, int queueSize)
	    : this(samplingInterval, null, eventFilter, queueSize)
	{
	    Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval), "UAUtilities.IsValidSamplingInterval(samplingInterval)");
	    UAUtilities.ValidateQueueSize(queueSize, "queueSize");
	}

	/// <summary>
	/// Initializes a new instance by copying another one.
	/// </summary>
	/// <param name="monitoringParameters">
	/// The original <see cref="UAMonitoringParameters"/> object.
	/// </param>
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	public UAMonitoringParameters([NotNull] UAMonitoringParameters monitoringParameters)
	    : this(monitoringParameters.SamplingInterval,
	        CloneDataChangeFilter(monitoringParameters.DataChangeFilter), CloneEventFilter(monitoringParameters.EventFilter),
	        monitoringParameters.QueueSize)
	{
	    ContractUtils.RequiresNotNull(monitoringParameters, "monitoringParameters");
	}


        //
        // Constructors for serialization.
        //

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private UAMonitoringParameters([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            _filter = info.GetValue("Filter", typeof(object));
            _queueSize = info.GetInt32("QueueSize");
            _samplingInterval = info.GetInt32("SamplingInterval");
        }


	//
	// Some partial constructors follow.
	//

	[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
	private UAMonitoringParameters(
	    int samplingInterval, [CanBeNull] UADataChangeFilter dataChangeFilter, [CanBeNull] UAEventFilter eventFilter,
	    int queueSize)
	{
	    Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval), "UAUtilities.IsValidSamplingInterval(samplingInterval)");
	    UAUtilities.ValidateQueueSize(queueSize, "queueSize");
	    _samplingInterval = samplingInterval;
	    // Only one filter can be kept. When both are given, the data change filter wins; the
	    // public constructors always pass null for one of them.
	    _filter = (object)dataChangeFilter ?? eventFilter;
	    _queueSize = queueSize;
	}

        //
        // Public constants
        //


        /// <summary>
        /// The default value for the <see cref="DataChangeFilter"/> property.
        /// </summary>
        /// <value>Value: null.</value>
        public const UADataChangeFilter DefaultDataChangeFilter = null;


        /// <summary>
        /// The default value for the <see cref="EventFilter"/> property.
        /// </summary>
        /// <value>Value: null.</value>
        public const UAEventFilter DefaultEventFilter = null;


        /// <summary>
        /// The default value for the <see cref="QueueSize"/> property.
        /// </summary>
        /// <value>Value: 0.</value>
        public const int DefaultQueueSize = 0;


        /// <summary>
        /// The default value for the <see cref="QueueSize"/> property when used for data changes.
        /// </summary>
        /// <value>Value: <see cref="DefaultQueueSize"/>.</value>
        public const int DefaultQueueSizeForDataChanges = DefaultQueueSize;


        /// <summary>
        /// The default value for the <see cref="QueueSize"/> property when used for events.
        /// </summary>
        /// <value>Value: 1000.</value>
        public const int DefaultQueueSizeForEvents = 1000;


        /// <summary>
        /// The default value for the <see cref="SamplingInterval"/> property.
        /// </summary>
        /// <value>Value: 1000.</value>
        public const int DefaultSamplingInterval = 1000;


        /// <summary>
        /// The default parameters (with the default <see cref="SamplingInterval"/>).
        /// </summary>
        /// <value>
        /// A new instance of <see cref="UAMonitoringParameters"/>.
        /// </value>
        [NotNull]
        public static UAMonitoringParameters Default
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAMonitoringParameters>();
                // Returns a fresh instance on each call, so callers can modify the result without
                // affecting each other.
                return new UAMonitoringParameters();
            }
        }

        /// <summary>
        /// Tests two <see cref="UAMonitoringParameters"/> for equality.
        /// </summary>
        /// <param name="monitoringParameters1">
        /// A <see cref="UAMonitoringParameters"/> instance to test.
        /// </param>
        /// <param name="monitoringParameters2">
        /// A <see cref="UAMonitoringParameters" /> instance to test.
        /// </param>
        /// <returns><b>true</b> if this instance and <i>monitoringParameters1</i> are equal; otherwise, <b>false</b>.</returns>
        /// <remarks>
        /// Null references (<b>Nothing</b> in Visual Basic) are considered to be equal.
        /// </remarks>
        public static bool operator ==([CanBeNull] UAMonitoringParameters monitoringParameters1,
            [CanBeNull] UAMonitoringParameters monitoringParameters2)
        {
            // Two nulls compare equal here; exactly one null compares unequal.
            if (ReferenceEquals(monitoringParameters1, monitoringParameters2)) return true;
            if (ReferenceEquals(monitoringParameters1, null)) return false;
            if (ReferenceEquals(monitoringParameters2, null)) return false;
            return monitoringParameters1.Equals(monitoringParameters2);
        }

        /// <summary>
        /// Tests two <see cref="UAMonitoringParameters"/> for inequality.
        /// </summary>
        /// <param name="monitoringParameters1">
        /// A <see cref="UAMonitoringParameters"/> instance to test.
        /// </param>
        /// <param name="monitoringParameters2">
        /// A <see cref="UAMonitoringParameters" /> instance to test.
        /// </param>
        /// <returns>
        /// <b>false</b> if this instance and <i>monitoringParameters1</i> are equal; otherwise, <b>true</b>.
        /// </returns>
        /// <remarks>
        /// Null references (<b>Nothing</b> in Visual Basic) are considered to be equal.
        /// </remarks>
        public static bool operator !=([CanBeNull] UAMonitoringParameters monitoringParameters1,
            [CanBeNull] UAMonitoringParameters monitoringParameters2)
        {
            return !(monitoringParameters1 == monitoringParameters2);
        }

        /// <summary>
        /// Initializes a new instance from a sampling interval number.
        /// </summary>
        /// <param name="samplingInterval">
        /// The sampling interval (in milliseconds).
        /// </param>
        /// <returns>A new instance.</returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <i>samplingInterval</i> is out of range.
        /// </exception>
        /// <remarks>
        /// <para>
        /// This operator is called by the compiler when assignment of a numeric expression is made to a variable
        /// of this type.
        /// </para>
        /// </remarks>
        [NotNull]
        public static implicit operator UAMonitoringParameters(int samplingInterval)
        {
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval), "UAUtilities.IsValidSamplingInterval(samplingInterval)");
            ContractUtils.EnsuresNotNullResult<UAMonitoringParameters>();
            return new UAMonitoringParameters(samplingInterval);
        }


        //
        // Public and protected methods
        //

        /// <summary>
        /// Converts an integer sampling interval to this type.
        /// </summary>
        /// <param name="samplingInterval">
        /// The sampling interval (in milliseconds).
        /// </param>
        /// <returns>A new <see cref="UAMonitoringParameters"/> instance.</returns>
        /// <remarks>
        /// Consider using the <see cref="op_Implicit(int)">implicit operator</see> instead.
        /// </remarks>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        public static UAMonitoringParameters FromInt32(int samplingInterval)
        {
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval), "UAUtilities.IsValidSamplingInterval(samplingInterval)");
            ContractUtils.EnsuresNotNullResult<UAMonitoringParameters>();
            return new UAMonitoringParameters(samplingInterval);
        }

        [CanBeNull]
        private static UADataChangeFilter CloneDataChangeFilter([CanBeNull] UADataChangeFilter dataChangeFilter)
        {
            return dataChangeFilter != null
                ? new UADataChangeFilter(dataChangeFilter)
                : null;
        }


        [CanBeNull]
        private static UAEventFilter CloneEventFilter([CanBeNull] UAEventFilter eventFilter)
        {
            return eventFilter != null
                ? new UAEventFilter(eventFilter)
                : null;
        }

        #region Common properties

        [DefaultValue(0)]
        [Description("The requested size of the MonitoredItem queue.")]
        [System.ComponentModel.DisplayName("Queue Size")]
        [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1000, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_MonitoredItem")]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(2147483647)]
        public int QueueSize
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _queueSize; }
            // No range check here; the valid queue size rule is enforced by the constructors and
            // the contract invariant.
            set
            {
                int previousValue = QueueSize;
                _queueSize = value;
                if (QueueSize != previousValue) OnPropertyChanged("QueueSize");
            }
        }

        [DefaultValue(1000)]
        [Description("The fastest rate at which the monitored items should be accessed and evaluated (in milliseconds).")]
        [System.ComponentModel.DisplayName("Sampling Interval")]
        [Editor("BriviNex.BaseLib.Design.NonZeroMillisecondsInt32Editor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(-1)]
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(2000)]
        [ValidValue(2147483647)]
        [InvalidValue(-2147483648, typeof(ArgumentOutOfRangeException))]
        [InvalidValue(-1000, typeof(ArgumentOutOfRangeException))]
        [PropertyBehavior(true)]
        public int SamplingInterval
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _samplingInterval; }
            // No range check here, unlike the constructors and ReadStringList, which require a
            // valid sampling interval.
            set
            {
                int previousValue = SamplingInterval;
                _samplingInterval = value;
                if (SamplingInterval != previousValue) OnPropertyChanged("SamplingInterval");
            }
        }

        #endregion


        // General implementation methods.

        /// <summary>
        /// Tests if an object is equal to this instance.
        /// </summary>
        /// <param name="obj">
        /// An object to test.
        /// </param>
        /// <returns>
        /// <b>true</b> if <i>obj</i> and this instance are the same type and represent the same value; otherwise, <b>false</b>.
        /// </returns>
        /// <remarks>
        /// Null references (<b>Nothing</b> in Visual Basic) are considered to be equal.
        /// </remarks>
        public override bool Equals(object obj)
        {
            UAMonitoringParameters monitoringParameters = obj as UAMonitoringParameters;
            if (monitoringParameters == null)
                return false;
            return Equals(monitoringParameters);
        }

        /// <summary>
        /// Tests if this instance is equal to the <see cref="UAMonitoringParameters" /> instance specified.
        /// </summary>
        /// <param name="other">
        /// The <see cref="UAMonitoringParameters" /> instance to test.
        /// </param>
        /// <returns>
        /// <b>true</b> if <i>other</i> represents the same value as this instance; otherwise, <b>false</b>.
        /// </returns>
        /// <remarks>
        /// Null references (<b>Nothing</b> in Visual Basic) are considered to be equal.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] UAMonitoringParameters other)
        {
            if (other == null)
                return false;

            // Filters are compared with == on their own types, so the result depends on how those
            // types define equality.
            bool result =
                   DataChangeFilter == other.DataChangeFilter
                && EventFilter == other.EventFilter
                && Equals(QueueSize, other.QueueSize)
                && Equals(SamplingInterval, other.SamplingInterval)
                ;

            return result;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            // XOR with 0 leaves the value unchanged. Example: queue 0 and interval 1000 with no
            // filters hash to 0 ^ 0 ^ 0 ^ 1000 = 1000.
            const int toXorWith = 0;
            return
                (DataChangeFilter != null ? DataChangeFilter.GetHashCode() : 0)
                ^ (EventFilter != null ? EventFilter.GetHashCode() : 0)
                ^ QueueSize.GetHashCode()
                ^ SamplingInterval.GetHashCode()
                ^ toXorWith;
        }

        /// <summary>
        /// Returns a string representation this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="String" /> containing short human readable string representation of this instance.
        /// </returns>
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object[])")]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object,System.Object)")]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object)")]
        [NotNull]
        public override string ToString()
        {
            // Example: interval 500, queue 10 and a data change filter give "500 ms, QueueSize=10,
            // DataChangeFilter".
            string result = String.Format("{0} ms", SamplingInterval);

            if (QueueSize != 0)
                result += String.Format(", QueueSize={0}", QueueSize);

            // At most one filter name is appended, because only one filter can be stored.
            if (DataChangeFilter != null)
                return String.Format("{0}, DataChangeFilter", result);
            if (EventFilter != null)
                return String.Format("{0}, EventFilter", result);

            return result;
        }


        // ICloneable interface.

        /// <summary>
        /// Creates and returns a copy of this object.
        /// </summary>
        /// <returns>
        /// A new instance of the same type, and with the same property values as this instance.
        /// </returns>
        /// <remarks>The copy is a deep copy.</remarks>
        public override object Clone()
        {
            // Filters are cloned through their copy constructors, so the copy shares no filter
            // instance with this one.
            return DeepClone();
        }


        /// <exclude />
        [Browsable(false)]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.NoContract.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
            // Custom serialization.
            info.AddValue("Filter", Filter);
            info.AddValue("QueueSize", QueueSize);
            info.AddValue("SamplingInterval", SamplingInterval);
        }

        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object)")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "SamplingInterval")]
        public void ReadStringList(IList<string> stringList)
        {
            // An empty list or an empty first item leaves the current sampling interval unchanged;
            // this matches WriteStringList, which writes an empty item for the default.
            if (stringList.Count == 0) return;

            string item = stringList.DeserializeNotNull("SamplingInterval");

            if (String.IsNullOrEmpty(item)) return;

            int samplingIntervalInt32;
            try
            {
                // Invariant culture keeps the text the same regardless of the thread culture.
                samplingIntervalInt32 = int.Parse(item, CultureInfo.InvariantCulture);
            }
            catch (FormatException exception)
            {
                throw new SerializationException(
                    String.Format("SamplingInterval (\"{0}\") is not of the correct format.", item), exception);
            }
            catch (OverflowException exception)
            {
                throw new SerializationException(
                    String.Format("SamplingInterval (\"{0}\") is outside the range.", item), exception);
            }

            if (!UAUtilities.IsValidSamplingInterval(samplingIntervalInt32))
            {
                throw new SerializationException(
                    String.Format("SamplingInterval ({0}) is not valid.", samplingIntervalInt32));
            }
            SamplingInterval = samplingIntervalInt32;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void WriteStringList(IList<string> stringList, bool isLast)
        {
            // The text list holds only the sampling interval, so any filter or non-zero queue size
            // cannot be represented and is rejected instead of being dropped.
            if (Filter != null || QueueSize != 0) throw new NotSupportedSerializationException();
            // When this is the last item and the interval is the default, nothing is written.
            // Otherwise the default is written as an empty string, so later positions still line
            // up. Example: 1000 gives "", and 250 gives "250".
            if (!isLast || SamplingInterval != DefaultSamplingInterval)
                stringList.Add(SamplingInterval != DefaultSamplingInterval
                    ? SamplingInterval.ToString(CultureInfo.InvariantCulture) : String.Empty);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            base.ReadXmlElement(reader);
            // Elements are read in the same order WriteXmlElement writes them; missing numeric
            // elements fall back to their defaults.
            SamplingInterval = reader.ReadElementContentAsIntWithDefault("SamplingInterval", XmlNs, DefaultSamplingInterval);
            QueueSize = reader.ReadElementContentAsIntWithDefault("QueueSize", XmlNs, DefaultQueueSize);
            // Both filter setters run, so if both elements were present, the event filter would
            // replace the data change filter.
            DataChangeFilter = reader.DeserializeIfPresent<UADataChangeFilter>("DataChangeFilter", XmlNs);
            EventFilter = reader.DeserializeIfPresent<UAEventFilter>("EventFilter", XmlNs);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            writer.WriteElementStringAsIntWithDefault("SamplingInterval", XmlNs, SamplingInterval, DefaultSamplingInterval);
            writer.WriteElementStringAsIntWithDefault("QueueSize", XmlNs, QueueSize, DefaultQueueSize);
            writer.SerializeIfNotNull("DataChangeFilter", XmlNs, DataChangeFilter);
            writer.SerializeIfNotNull("EventFilter", XmlNs, EventFilter);
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                string xmlTypeName = (string)GetType().XmlTypeName();
                // The type name goes last and the date in the middle, giving
                // prefix/SDKParameter/date/type.
                return String.Format("{0}/SDKParameter/{1}/{2}",
                    InternalConstants.XmlNamespacePrefix, DateTime.Parse(XmlNamespaceVersion).ToString("yyyy-MM-dd"), xmlTypeName);
            }
        }

        [NotNull]
        private UAMonitoringParameters DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UAMonitoringParameters>();
            // Passes both cloned filters through the private constructor, which keeps whichever
            // one is non-null.
            return new UAMonitoringParameters(SamplingInterval,
               CloneDataChangeFilter(DataChangeFilter), CloneEventFilter(EventFilter),
               QueueSize);
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void DataChangeFilterChanged([CanBeNull] UADataChangeFilter oldValue)
        {
            OnPropertyChanged("DataChangeFilter");
        }

        /// <summary>
        /// The handler only checks its arguments and does not forward the change, so edits inside a
        /// filter raise no PropertyChanged on this object.
        /// </summary>
        private void DataChangeFilterOnPropertyChanged([NotNull] object sender,
            [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void EventFilterChanged([CanBeNull] UAEventFilter oldValue)
        {
            OnPropertyChanged("EventFilter");
        }

        private void EventFilterOnPropertyChanged([NotNull] object sender,
            [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
        }


        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Checked only by the Code Contracts rewriter; the property setters themselves do not
            // validate.
            Contract.Invariant(UAUtilities.IsValidQueueSize(_queueSize), "UAUtilities.IsValidQueueSize(_queueSize)");
        }


        /// <summary>
        /// This flag is set to true only in OnDeserializedMethod, so instances made by the
        /// constructors keep it false and the filter setters never attach handlers for them.
        /// </summary>
        private bool _constructed;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private object _filter;

        private int _queueSize;

        private int _samplingInterval;


        // ISerializable interface, for deserialization.

        [OnDeserialized]
        private void OnDeserializedMethod(StreamingContext context)
        {
            // Handlers are attached here because the event delegate is marked NonSerialized and
            // the filter subscriptions are not restored by deserialization.
            if (DataChangeFilter != null)
                DataChangeFilter.PropertyChanged += DataChangeFilterOnPropertyChanged;
            if (EventFilter != null)
                EventFilter.PropertyChanged += EventFilterOnPropertyChanged;
            _constructed = true;
        }

        private void OnPropertyChanged([NotNull] string propertyName)
        {
            ContractUtils.RequiresNotNull(propertyName, "propertyName");
            // Copying the delegate to a local keeps the null check and the call on the same
            // delegate even if it is unsubscribed in between.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }


        // Explicit implementation of methods for COM

	Type _UAMonitoringParameters.GetType()
	{ return base.GetType(); }
    } //class UAMonitoringParameters
} //namespace
