using System;
using System.ComponentModel;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasySparkplug.Implementation;
using BriviNex.EasySparkplug.OperationModel;

namespace BriviNex.EasySparkplug
{
    /// <summary>
    /// A Sparkplug device: a producer of metrics that belongs to an edge node, with its own births, data and death.
    /// </summary>
    /// <remarks>
    /// The work is done by an inner device object; this object forwards to it.
    /// </remarks>
    [Description("A Sparkplug device: a producer of metrics that belongs to an edge node.")]
    [DisplayName("Sparkplug Device")]
    [ExceptionContractAnnotation(true)]
    public class SparkplugDevice : ISparkplugDevice
    {
        /// <summary>
        /// Initializes a new device with the default device ID.
        /// </summary>
        [ThrowsNothing]
        public SparkplugDevice()
        {
            BasicDevice = new BasicSparkplugDevice(this);
        }

        /// <summary>
        /// Initializes a new device with the given device ID.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public SparkplugDevice([NotNull] string deviceId)
            : this()
        {
            DeviceId = deviceId;
        }

        /// <summary>
        /// The inner device that does the work.
        /// </summary>
        [NotNull]
        internal BasicSparkplugDevice BasicDevice { get; }

        /// <summary>
        /// An arbitrary object that the application may associate with the device.
        /// </summary>
        [CanBeNull]
        [Description("An arbitrary object that the application may associate with the device.")]
        [DisplayName("State")]
        public object State { get; set; }

        /// <inheritdoc/>
        [MustUseReturnValue]
        public override string ToString() => BasicDevice.ToString();

        #region IServiceProvider, IDisposable

        /// <inheritdoc/>
        [CanBeNull]
        public object GetService([NotNull] Type serviceType)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));

            if (serviceType == typeof(ISparkplugDevice))
                return this;
            return BasicDevice.GetService(serviceType);
        }

        /// <inheritdoc/>
        public void Dispose() => BasicDevice.Dispose();

        #endregion

        #region ISparkplugDevice Members (forwarded)

        /// <inheritdoc cref="ISparkplugDevice.DeviceId"/>
        public string DeviceId
        {
            get => BasicDevice.DeviceId;
            set => BasicDevice.DeviceId = value;
        }

        /// <inheritdoc cref="ISparkplugDevice.EdgeNode"/>
        public EasySparkplugEdgeNodeCore EdgeNode => BasicDevice.EdgeNode;

        /// <inheritdoc cref="ISparkplugDevice.IsAlive"/>
        public bool IsAlive => BasicDevice.IsAlive;

        /// <inheritdoc cref="ISparkplugDevice.IsFrozen"/>
        public bool IsFrozen => BasicDevice.IsFrozen;

        /// <inheritdoc cref="ISparkplugDevice.Freeze"/>
        public void Freeze() => BasicDevice.Freeze();

        /// <inheritdoc cref="ISparkplugDevice.Thaw"/>
        public void Thaw() => BasicDevice.Thaw();

        /// <inheritdoc cref="ISparkplugDevice.IsAliveChanged"/>
        public event EventHandler IsAliveChanged
        {
            add => BasicDevice.IsAliveChanged += value;
            remove => BasicDevice.IsAliveChanged -= value;
        }

        /// <inheritdoc cref="ISparkplugDevice.IsFrozenChanged"/>
        public event EventHandler IsFrozenChanged
        {
            add => BasicDevice.IsFrozenChanged += value;
            remove => BasicDevice.IsFrozenChanged -= value;
        }

        #endregion

        #region ISparkplugProducer Members (forwarded)

        /// <summary>
        /// The metrics of the producer.
        /// </summary>
        public SparkplugMetricCollection Metrics => BasicDevice.Metrics;

        /// <summary>
        /// If set to true, the producer operates in the report-by-exception mode.
        /// </summary>
        public bool ReportByException
        {
            get => BasicDevice.ReportByException;
            set => BasicDevice.ReportByException = value;
        }

        /// <summary>
        /// Determines when the data source of the producer is connected.
        /// </summary>
        public SparkplugDataSourceConnectionMode DataSourceConnectionMode
        {
            get => BasicDevice.DataSourceConnectionMode;
            set => BasicDevice.DataSourceConnectionMode = value;
        }

        /// <summary>
        /// If set to true, data values of incompatible types are converted when processing commands.
        /// </summary>
        public bool ConvertCommandData
        {
            get => BasicDevice.ConvertCommandData;
            set => BasicDevice.ConvertCommandData = value;
        }

        /// <summary>
        /// If set to true, only the last data point is sent in the event of multiple data points.
        /// </summary>
        public bool PublishLastDataOnly
        {
            get => BasicDevice.PublishLastDataOnly;
            set => BasicDevice.PublishLastDataOnly = value;
        }

        /// <summary>
        /// Determines how metrics are identified in the data messages.
        /// </summary>
        public SparkplugMetricIdentificationMode MetricIdentificationMode
        {
            get => BasicDevice.MetricIdentificationMode;
            set => BasicDevice.MetricIdentificationMode = value;
        }

        /// <summary>
        /// Determines whether publishing is locked.
        /// </summary>
        public bool IsPublishingLocked => BasicDevice.IsPublishingLocked;

        /// <summary>
        /// Publishing interval, in milliseconds.
        /// </summary>
        public int PublishingInterval
        {
            get => BasicDevice.PublishingInterval;
            set => BasicDevice.PublishingInterval = value;
        }

        /// <summary>
        /// Determines whether the host application is online.
        /// </summary>
        public bool ApplicationOnline => BasicDevice.ApplicationOnline;

        /// <summary>
        /// Determines whether the producer is online.
        /// </summary>
        public bool ProducerOnline => BasicDevice.ProducerOnline;

        /// <summary>
        /// The connected condition of the data source.
        /// </summary>
        public ConnectedCondition DataSourceCondition => BasicDevice.DataSourceCondition;

        /// <summary>
        /// Determines whether the producer is started.
        /// </summary>
        public bool IsStarted => BasicDevice.IsStarted;

        /// <inheritdoc cref="ISparkplugProducer.PerformConnectDataSource"/>
        public void PerformConnectDataSource() => BasicDevice.PerformConnectDataSource();

        /// <inheritdoc cref="ISparkplugProducer.PerformDisconnectDataSource"/>
        public void PerformDisconnectDataSource() => BasicDevice.PerformDisconnectDataSource();

        /// <inheritdoc cref="ISparkplugProducer.PerformPoll"/>
        public void PerformPoll() => BasicDevice.PerformPoll();

        /// <inheritdoc cref="ISparkplugProducer.PublishDataPayload"/>
        public void PublishDataPayload(SparkplugPayload payload) => BasicDevice.PublishDataPayload(payload);

        /// <inheritdoc cref="ISparkplugProducer.LockPublishing"/>
        public void LockPublishing() => BasicDevice.LockPublishing();

        /// <inheritdoc cref="ISparkplugProducer.UnlockPublishing"/>
        public void UnlockPublishing() => BasicDevice.UnlockPublishing();

        /// <inheritdoc cref="ISparkplugProducer.DataSourceConnectionFailure"/>
        public void DataSourceConnectionFailure(Exception exception, int reconnectIntervalMilliseconds) => BasicDevice.DataSourceConnectionFailure(exception, reconnectIntervalMilliseconds);

        /// <inheritdoc cref="ISparkplugProducer.DataSourceConnectionSuccess"/>
        public void DataSourceConnectionSuccess() => BasicDevice.DataSourceConnectionSuccess();

        /// <inheritdoc cref="ISparkplugProducer.DataSourceDisconnectionSuccess"/>
        public void DataSourceDisconnectionSuccess() => BasicDevice.DataSourceDisconnectionSuccess();

        /// <summary>
        /// Raised by the producer; see the <c>ProducerOnlineChanged</c> event of the producer interfaces.
        /// </summary>
        public event EventHandler ProducerOnlineChanged
        {
            add => BasicDevice.ProducerOnlineChanged += value;
            remove => BasicDevice.ProducerOnlineChanged -= value;
        }

        /// <summary>
        /// Raised by the producer; see the <c>ApplicationOnlineChanged</c> event of the producer interfaces.
        /// </summary>
        public event EventHandler ApplicationOnlineChanged
        {
            add => BasicDevice.ApplicationOnlineChanged += value;
            remove => BasicDevice.ApplicationOnlineChanged -= value;
        }

        /// <summary>
        /// Raised by the producer; see the <c>ConnectDataSource</c> event of the producer interfaces.
        /// </summary>
        public event SparkplugProducerProcessedEventHandler ConnectDataSource
        {
            add => BasicDevice.ConnectDataSource += value;
            remove => BasicDevice.ConnectDataSource -= value;
        }

        /// <summary>
        /// Raised by the producer; see the <c>DisconnectDataSource</c> event of the producer interfaces.
        /// </summary>
        public event SparkplugProducerProcessedEventHandler DisconnectDataSource
        {
            add => BasicDevice.DisconnectDataSource += value;
            remove => BasicDevice.DisconnectDataSource -= value;
        }

        /// <summary>
        /// Raised by the producer; see the <c>Poll</c> event of the producer interfaces.
        /// </summary>
        public event SparkplugProducerPollEventHandler Poll
        {
            add => BasicDevice.Poll += value;
            remove => BasicDevice.Poll -= value;
        }

        /// <summary>
        /// Raised by the producer; see the <c>DataSourceConditionChanged</c> event of the producer interfaces.
        /// </summary>
        public event ConnectedConditionChangedEventHandler DataSourceConditionChanged
        {
            add => BasicDevice.DataSourceConditionChanged += value;
            remove => BasicDevice.DataSourceConditionChanged -= value;
        }

        /// <summary>
        /// Raised by the producer; see the <c>PublishingError</c> event of the producer interfaces.
        /// </summary>
        public event SparkplugProducerErrorEventHandler PublishingError
        {
            add => BasicDevice.PublishingError += value;
            remove => BasicDevice.PublishingError -= value;
        }

        /// <summary>
        /// Raised by the producer; see the <c>WriteError</c> event of the producer interfaces.
        /// </summary>
        public event SparkplugProducerErrorEventHandler WriteError
        {
            add => BasicDevice.WriteError += value;
            remove => BasicDevice.WriteError -= value;
        }

        /// <summary>
        /// Raised by the producer; see the <c>MetricNotification</c> event of the producer interfaces.
        /// </summary>
        public event EasySparkplugMetricNotificationEventHandler MetricNotification
        {
            add => BasicDevice.MetricNotification += value;
            remove => BasicDevice.MetricNotification -= value;
        }

        /// <summary>
        /// Raised by the producer; see the <c>PayloadNotification</c> event of the producer interfaces.
        /// </summary>
        public event EasySparkplugPayloadNotificationEventHandler PayloadNotification
        {
            add => BasicDevice.PayloadNotification += value;
            remove => BasicDevice.PayloadNotification -= value;
        }

        /// <summary>
        /// Raised by the producer; see the <c>Read</c> event of the producer interfaces.
        /// </summary>
        public event SparkplugMetricReadEventHandler Read
        {
            add => BasicDevice.Read += value;
            remove => BasicDevice.Read -= value;
        }

        /// <summary>
        /// Raised by the producer; see the <c>Write</c> event of the producer interfaces.
        /// </summary>
        public event SparkplugMetricWriteEventHandler Write
        {
            add => BasicDevice.Write += value;
            remove => BasicDevice.Write -= value;
        }

        /// <summary>
        /// Raised by the producer; see the <c>Starting</c> event of the producer interfaces.
        /// </summary>
        public event EventHandler Starting
        {
            add => BasicDevice.Starting += value;
            remove => BasicDevice.Starting -= value;
        }

        /// <summary>
        /// Raised by the producer; see the <c>Stopped</c> event of the producer interfaces.
        /// </summary>
        public event EventHandler Stopped
        {
            add => BasicDevice.Stopped += value;
            remove => BasicDevice.Stopped -= value;
        }

        /// <summary>
        /// Raised by the producer; see the <c>SystemConnectionStateChanged</c> event of the producer interfaces.
        /// </summary>
        public event SparkplugConnectionStateChangedEventHandler SystemConnectionStateChanged
        {
            add => BasicDevice.SystemConnectionStateChanged += value;
            remove => BasicDevice.SystemConnectionStateChanged -= value;
        }

        #endregion

    }
}
