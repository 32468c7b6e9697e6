using System;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.EasySparkplug.OperationModel;

namespace BriviNex.EasySparkplug
{
    /// <summary>
    /// Defines properties and methods provided by the Sparkplug producer (edge node or device).
    /// </summary>
    [Description("Contains properties and methods provided by the Sparkplug producer (edge node or device).")]
    [ExceptionContractAnnotation(true)]
    [PublicAPI]
    public interface ISparkplugProducer : IDisposable, ISparkplugProducerEvents, ISparkplugSystemConnectionMonitoring
    {
        #region Properties

        /// <summary>
        /// The collection of Sparkplug metrics that this producer publishes.
        /// </summary>
        [Description("The collection of Sparkplug metrics that this producer publishes.")]
        [DisplayName("Metrics")]
        [NotNull]
        [ItemNotNull]
        [ThrowsNothing]
        SparkplugMetricCollection Metrics { get; }

        /// <summary>
        /// Determines whether your code will report any changed data to the producer, or whether the producer will poll for data changes.
        /// </summary>
        [Description("Determines whether your code will report any changed data to the producer, or whether the producer will poll for data changes.")]
        [DisplayName("Report By Exception")]
        [ThrowsNothing]
        bool ReportByException { get; set; }

        /// <summary>
        /// Determines when and how the Sparkplug producer (edge node or device) connects and disconnects its data source.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The connection and disconnection can be specified to be performed automatically or manually, see <see cref="SparkplugDataSourceConnectionMode"/>.
        /// </para>
        /// </remarks>
        [Description("Determines when and how the Sparkplug producer (edge node or device) connects and disconnects its data source.")]
        [DisplayName("Data Source Connection Mode")]
        SparkplugDataSourceConnectionMode DataSourceConnectionMode { [ThrowsNothing] get; [Throws(typeof(InvalidEnumArgumentException))] set; }

        /// <summary>
        /// Determines an attempt will be made to convert the data in the incoming command to the type of the metric.
        /// </summary>
        [Description("Determines whether an attempt will be made to convert the data in the incoming command to the type of the metric.")]
        [DisplayName("Convert Command Data")]
        [ThrowsNothing]
        bool ConvertCommandData { get; set; }

        /// <summary>
        /// Determines whether the Sparkplug producer (edge node or device) publishes only the last data known.
        /// </summary>
        /// <remarks>
        /// <para>
        /// If the property value is <c>true</c>, the largest set of data known all the time is published. This means that all the metrics since the start of the edge node
        /// are periodically republished, and therefore new subscribers can pick up the last data known by subscribing, without waiting for a change
        /// in a metric value.
        /// </para>
        /// <para>
        /// If the property value is <c>false</c>, only the metrics that have changed are published.
        /// </para>
        /// </remarks>
        [Description("Determines whether the Sparkplug producer (edge node or device) publishes only the last data known.")]
        [DisplayName("Publish Last Data Only")]
        [ThrowsNothing]
        bool PublishLastDataOnly { get; set; }

        /// <summary>
        /// Determines how the Sparkplug metrics are identified in the Birth and Data messages.
        /// </summary>
        [Description("Defines how the Sparkplug metrics are identified in the Birth and Data messages.")]
        [DisplayName("Metric Identification Mode")]
        SparkplugMetricIdentificationMode MetricIdentificationMode { [ThrowsNothing] get; [Throws(typeof(InvalidEnumArgumentException))] set; }

        /// <summary>
        /// Determines whether the publishing is currently locked, i.e. metric data changes are not immediately published.
        /// </summary>
        [Description("Determines whether the publishing is currently locked, i.e. metric data changes are not immediately published.")]
        [DisplayName("Is Publishing Locked")]
        [ThrowsNothing]
        bool IsPublishingLocked { get; }

        /// <summary>
        /// The interval in milliseconds at which the Sparkplug producer (edge node or device) publishes its data.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Publishing interval is specified in milliseconds. Specifying the value of 0 requests the producer to publish its data using the most prompt setting possible.
        /// </para>
        /// <para>
        /// Specifying the value of -1 requests the producer to publish its data according to its default setting, if supported.
        /// </para>
        /// </remarks>
        [Description("The interval in milliseconds at which the Sparkplug producer (edge node or device) publishes its data.")]
        [DisplayName("Publishing Interval")]
        [UnitOfMeasure("ms")]
        [ValueLimits(-1, Int32.MaxValue)]
        int PublishingInterval { [ThrowsNothing] get; [Throws(typeof(ArgumentOutOfRangeException))] set; }

        /// <summary>
        ///  Determines whether the Primary Host Application is online.
        /// </summary>
        [Description("Determines whether the Primary Host Application is online.")]
        [DisplayName("Application Online")]
        [ThrowsNothing]
        bool ApplicationOnline { get; }

        /// <summary>
        /// Determines if the Sparkplug producer (edge node or device) is online.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The value of this property depends on the value of the <see cref="ApplicationOnline"/> property.
        /// </para>
        /// </remarks>
        [Description("Determines whether this Sparkplug producer (edge node or device) is online.")]
        [DisplayName("Producer Online")]
        [ThrowsNothing]
        bool ProducerOnline { get; }

        /// <summary>
        /// Contains the condition of the data source connection associated with the Sparkplug producer.
        /// </summary>
        [Description("Contains the condition of the data source connection associated with the Sparkplug producer.")]
        [DisplayName("Data Source Condition")]
        [NotNull]
        [ThrowsNothing]
        ConnectedCondition DataSourceCondition { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// In manual data source connection mode, instructs the producer to connect to the data source.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This method can be called only when the Data Source Connection Mode is configured to be manual.
        /// </para>
        /// </remarks>
        [Description("In manual data source connection mode, instructs the producer to connect to the data source.")]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(ObjectDisposedException))]
        void PerformConnectDataSource();

        /// <summary>
        /// In manual data source connection mode, instructs the producer to disconnect from the data source.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This method can be called only when the Data Source Connection Mode is configured to be manual.
        /// </para>
        /// </remarks>
        [Description("In manual data source connection mode, instructs the producer to disconnect from the data source.")]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(ObjectDisposedException))]
        void PerformDisconnectDataSource();

        /// <summary>
        /// Performs the periodic polling of data from the data source, and publishes the data payload.
        /// </summary>
        [Description("Performs the periodic polling of data from the data source, and publishes the data payload.")]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(ObjectDisposedException))]
        void PerformPoll();

        /// <summary>
        /// Publishes the specified data payload to the Sparkplug system (MQTT broker).
        /// </summary>
        /// <param name="payload">The data payload to publish.</param>
        [Description("Publishes the specified data payload to the Sparkplug system (MQTT broker).")]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(ObjectDisposedException))]
        void PublishDataPayload([NotNull] SparkplugPayload payload);

        /// <summary>
        /// Locks the publishing of metric data changes, so that they are not immediately published.
        /// </summary>
        [Description("Locks the publishing of metric data changes, so that they are not immediately published.")]
        [Throws(typeof(ObjectDisposedException))]
        void LockPublishing();

        /// <summary>
        /// Publishes any assembled metric data changes, and unlocks the publishing.
        /// </summary>
        [Description("Publishes any assembled metric data changes, and unlocks the publishing.")]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(ObjectDisposedException))]
        void UnlockPublishing();

        /// <summary>
        /// Indicates that the data source connection for the edge node or device has failed.
        /// </summary>
        /// <param name="exception">The exception causing the connection failure.</param>
        /// <param name="reconnectIntervalMilliseconds">The reconnect interval in milliseconds, or -1 if no reconnection will be attempted.</param>
        [Description("Indicates that the data source connection for the edge node or device has failed.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        void DataSourceConnectionFailure([NotNull] Exception exception,
            [UnitOfMeasure("ms"), ValueLimits(-1, Int32.MaxValue)] int reconnectIntervalMilliseconds);

        /// <summary>
        /// Indicates that the data source connection for the edge node or device has been successfully established.
        /// </summary>
        [Description("Indicates that the data source connection for the edge node or device has been successfully established.")]
        [Throws(typeof(ObjectDisposedException))]
        void DataSourceConnectionSuccess();

        /// <summary>
        /// Indicates that the data source connection for the edge node or device has been successfully disconnected.
        /// </summary>
        [Description("Indicates that the data source connection for the edge node or device has been successfully disconnected.")]
        [Throws(typeof(ObjectDisposedException))]
        void DataSourceDisconnectionSuccess();

        #endregion Methods
    }
}
