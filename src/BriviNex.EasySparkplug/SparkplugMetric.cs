using System;
using System.ComponentModel;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasySparkplug.Engine.Implementation;
using BriviNex.EasySparkplug.Implementation;
using BriviNex.EasySparkplug.OperationModel;

namespace BriviNex.EasySparkplug
{
    /// <summary>
    /// A metric of a Sparkplug edge node or device.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The metric holds its read data, which goes into the births, and is published as data: by the periodic poll of
    /// its producer, or, in the report-by-exception mode, whenever it is updated with <see cref="UpdateReadData(object)"/>.
    /// A read can also be served by the <c>Read</c> event of the producer.</para>
    /// <para>
    /// A write (a command from a host application) goes to the <c>Write</c> event of the producer, or to the action
    /// given by <see cref="WriteValueAction{T}"/>; with <see cref="WriteLoopback"/>, the data written become the read
    /// data.</para>
    /// </remarks>
    [Description("A metric of a Sparkplug edge node or device.")]
    [DisplayName("Sparkplug Metric")]
    [ExceptionContractAnnotation(true)]
    public class SparkplugMetric : ICloneable
    {
        #region Construction

        /// <summary>
        /// Initializes a new metric with the given name.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugMetric([NotNull] string name)
        {
            Name = Always.PassThroughNonNull(name, nameof(name));
        }

        /// <summary>
        /// Initializes a new metric with the settings and the read data of another one. The new metric belongs to no
        /// producer.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugMetric([NotNull] SparkplugMetric metric)
            : this(Always.PassThroughNonNull(metric, nameof(metric)).Name)
        {
            DataType = metric.DataType;
            IsPollable = metric.IsPollable;
            IsReadable = metric.IsReadable;
            IsWritable = metric.IsWritable;
            Metadata = metric.Metadata;
            WriteLoopback = metric.WriteLoopback;
            _readData = metric._readData;
            _writeAction = metric._writeAction;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The Sparkplug data type of the metric; <see cref="SparkplugDataType.Unknown"/> lets the type follow the value.
        /// </summary>
        [DefaultValue(SparkplugDataType.Unknown)]
        [Description("The Sparkplug data type of the metric.")]
        [DisplayName("Data Type")]
        public SparkplugDataType DataType { get; set; }

        /// <summary>
        /// Determines whether the metric is read and published by the periodic poll of its producer.
        /// </summary>
        [DefaultValue(true)]
        [Description("Determines whether the metric is read and published by the periodic poll of its producer.")]
        [DisplayName("Is Pollable")]
        public bool IsPollable { get; set; } = true;

        /// <summary>
        /// Determines whether the metric can be read.
        /// </summary>
        [DefaultValue(true)]
        [Description("Determines whether the metric can be read.")]
        [DisplayName("Is Readable")]
        public bool IsReadable { get; set; } = true;

        /// <summary>
        /// Determines whether the metric can be written.
        /// </summary>
        [DefaultValue(true)]
        [Description("Determines whether the metric can be written.")]
        [DisplayName("Is Writable")]
        public bool IsWritable { get; set; } = true;

        /// <summary>
        /// The metadata of the metric, sent with the births; null for none.
        /// </summary>
        [CanBeNull]
        [Description("The metadata of the metric, sent with the births.")]
        [DisplayName("Metadata")]
        public SparkplugMetadata Metadata { get; set; }

        /// <summary>
        /// The name of the metric.
        /// </summary>
        [NotNull]
        [Description("The name of the metric.")]
        [DisplayName("Name")]
        public string Name { get; }

        /// <summary>
        /// The data that the metric currently reads.
        /// </summary>
        [NotNull]
        [Description("The data that the metric currently reads.")]
        [DisplayName("Read Data")]
        public SparkplugData ReadData
        {
            get
            {
                lock (_serialize)
                    return _readData;
            }
        }

        /// <summary>
        /// Determines whether the data successfully written to the metric become its read data.
        /// </summary>
        [DefaultValue(true)]
        [Description("Determines whether the data successfully written to the metric become its read data.")]
        [DisplayName("Write Loopback")]
        public bool WriteLoopback { get; set; } = true;

        #endregion

        #region Internal Properties

        /// <summary>
        /// The producer (edge node or device) that the metric belongs to, while it is started.
        /// </summary>
        [CanBeNull]
        internal BasicSparkplugProducer BasicProducer { get; set; }

        /// <summary>
        /// The device that the metric belongs to, while it is started; null for a metric of an edge node.
        /// </summary>
        [CanBeNull]
        internal SparkplugDevice Device { get; set; }

        /// <summary>
        /// The edge node that the metric belongs to (directly or through its device), while it is started.
        /// </summary>
        [CanBeNull]
        internal EasySparkplugEdgeNodeCore EdgeNode { get; set; }

        #endregion

        #region Public Methods

        /// <inheritdoc/>
        [ThrowsNothing]
        public object Clone() => new SparkplugMetric(this);

        /// <inheritdoc/>
        [MustUseReturnValue]
        public override string ToString() => Name + " = " + ReadData;

        /// <summary>
        /// Reads the metric: through the <c>Read</c> event of its producer if a handler handles it, or from its read data.
        /// </summary>
        /// <returns>Null on success, or the error.</returns>
        [CanBeNull]
        [ThrowsNothing]
        public Exception TryRead([CanBeNull] out SparkplugData data)
        {
            data = null;
            if (!IsReadable)
                return SparkplugEngine.CreateMetricNotReadableException(Name);

            var basicProducer = BasicProducer;
            var edgeNode = EdgeNode;
            if (basicProducer != null && edgeNode != null)
            {
                var eventArgs = new SparkplugMetricReadEventArgs(edgeNode, Device, this);
                basicProducer.RaiseRead(eventArgs);
                if (eventArgs.Handled)
                {
                    data = eventArgs.Result;
                    return null;
                }
            }

            data = ReadData;
            return null;
        }

        /// <summary>
        /// Writes the metric: through the <c>Write</c> event of its producer if a handler handles it, otherwise
        /// through the write action, if any. With <see cref="WriteLoopback"/>, the data written become the read data.
        /// </summary>
        /// <returns>Null on success, or the error.</returns>
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        public Exception TryWrite([NotNull] SparkplugData data)
        {
            Always.RequiresNotNull(data, nameof(data));

            if (!IsWritable)
                return SparkplugEngine.CreateMetricNotWritableException(Name);

            var handled = false;
            var basicProducer = BasicProducer;
            var edgeNode = EdgeNode;
            if (basicProducer != null && edgeNode != null)
            {
                var eventArgs = new SparkplugMetricWriteEventArgs(edgeNode, Device, this, data);
                basicProducer.RaiseWrite(eventArgs);
                if (eventArgs.Handled)
                {
                    if (!eventArgs.Result)
                        return SparkplugEngine.CreateMetricWriteFailureException(Name);
                    handled = true;
                }
            }

            if (!handled)
            {
                var writeAction = _writeAction;
                if (writeAction != null)
                {
                    try
                    {
                        writeAction(data);
                    }
                    catch (Exception exception) when (exception is InvalidCastException || exception is FormatException ||
                                                      exception is OverflowException || exception is ArgumentException)
                    {
                        return SparkplugEngine.CreateMetricWriteFailureException(Name);
                    }
                }
            }

            if (WriteLoopback)
                UpdateReadData(data);
            return null;
        }

        /// <summary>
        /// Updates the read data of the metric with the given value, timestamped now.
        /// </summary>
        [ThrowsNothing]
        public void UpdateReadData([CanBeNull] object value)
        {
            UpdateReadData(new SparkplugData(value, DateTime.UtcNow));
        }

        /// <summary>
        /// Updates the read data of the metric. While started in the report-by-exception mode, the producer publishes
        /// the new data.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public void UpdateReadData([NotNull] SparkplugData data)
        {
            Always.RequiresNotNull(data, nameof(data));

            bool report;
            lock (_serialize)
            {
                _readData = data;
                report = _isStarted;
            }

            var basicProducer = BasicProducer;
            if (report && basicProducer != null && basicProducer.ReportByException)
                basicProducer.ReportMetricData(Name, new SparkplugMetricData(data, DataType, false));
        }

        /// <summary>
        /// Sets the action performed when a value is written to the metric. The value is converted to
        /// <typeparamref name="T"/> first.
        /// </summary>
        /// <returns>This metric, so that calls can be chained.</returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public SparkplugMetric WriteValueAction<T>([NotNull] Action<T> action)
        {
            Always.RequiresNotNull(action, nameof(action));

            _writeAction = data => action((T)ConvertValue(data.Value, typeof(T)));
            return this;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Reads the metric and hands the data to its producer for publishing.
        /// </summary>
        internal void PerformPoll()
        {
            var basicProducer = BasicProducer;
            if (basicProducer == null)
                return;

            var exception = TryRead(out var data);
            if (exception != null)
                return;
            basicProducer.ReportMetricData(Name, new SparkplugMetricData(data, DataType, false));
        }

        /// <summary>
        /// Called when the producer starts; from now on, updates of the read data may be published.
        /// </summary>
        internal void Start()
        {
            lock (_serialize)
                _isStarted = true;
        }

        /// <summary>
        /// Called when the producer stops.
        /// </summary>
        internal void Stop()
        {
            lock (_serialize)
                _isStarted = false;
        }

        #endregion

        #region Private Methods

        [CanBeNull]
        private static object ConvertValue([CanBeNull] object value, [NotNull] Type type)
        {
            if (value == null)
            {
                if (type.IsValueType && Nullable.GetUnderlyingType(type) == null)
                    throw new InvalidCastException("A null value cannot be converted to " + type + ".");
                return null;
            }
            if (type.IsInstanceOfType(value))
                return value;
            var targetType = Nullable.GetUnderlyingType(type) ?? type;
            return Convert.ChangeType(value, targetType, global::System.Globalization.CultureInfo.InvariantCulture);
        }

        #endregion

        #region Private Fields

        [NotNull]
        private readonly object _serialize = new object();

        private bool _isStarted;

        [NotNull]
        private SparkplugData _readData = new SparkplugData();

        [CanBeNull]
        private Action<SparkplugData> _writeAction;

        #endregion
    }
}
