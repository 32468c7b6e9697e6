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
        public string DeviceId { get => BasicDevice.DeviceId; set => BasicDevice.DeviceId = value; }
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
        public event EventHandler IsAliveChanged { add => BasicDevice.IsAliveChanged += value; remove => BasicDevice.IsAliveChanged -= value; }
        /// <inheritdoc cref="ISparkplugDevice.IsFrozenChanged"/>
        public event EventHandler IsFrozenChanged { add => BasicDevice.IsFrozenChanged += value; remove => BasicDevice.IsFrozenChanged -= value; }

        #endregion

        #region ISparkplugProducer Members (forwarded)

        /// <inheritdoc/>
        public SparkplugMetricCollection Metrics => BasicDevice.Metrics;
        /// <inheritdoc/>
        public bool ReportByException { get => BasicDevice.ReportByException; set => BasicDevice.ReportByException = value; }
        /// <inheritdoc/>
        public SparkplugDataSourceConnectionMode DataSourceConnectionMode { get => BasicDevice.DataSourceConnectionMode; set => BasicDevice.DataSourceConnectionMode = value; }
        /// <inheritdoc/>
        public bool ConvertCommandData { get => BasicDevice.ConvertCommandData; set => BasicDevice.ConvertCommandData = value; }
        /// <inheritdoc/>
        public bool PublishLastDataOnly { get => BasicDevice.PublishLastDataOnly; set => BasicDevice.PublishLastDataOnly = value; }
        /// <inheritdoc/>
        public SparkplugMetricIdentificationMode MetricIdentificationMode { get => BasicDevice.MetricIdentificationMode; set => BasicDevice.MetricIdentificationMode = value; }
        /// <inheritdoc/>
        public bool IsPublishingLocked => BasicDevice.IsPublishingLocked;
        /// <inheritdoc/>
        public int PublishingInterval { get => BasicDevice.PublishingInterval; set => BasicDevice.PublishingInterval = value; }
        /// <inheritdoc/>
        public bool ApplicationOnline => BasicDevice.ApplicationOnline;
        /// <inheritdoc/>
        public bool ProducerOnline => BasicDevice.ProducerOnline;
        /// <inheritdoc/>
        public ConnectedCondition DataSourceCondition => BasicDevice.DataSourceCondition;
        /// <inheritdoc/>
        public bool IsStarted => BasicDevice.IsStarted;
        /// <inheritdoc/>
        public void PerformConnectDataSource() => BasicDevice.PerformConnectDataSource();
        /// <inheritdoc/>
        public void PerformDisconnectDataSource() => BasicDevice.PerformDisconnectDataSource();
        /// <inheritdoc/>
        public void PerformPoll() => BasicDevice.PerformPoll();
        /// <inheritdoc/>
        public void PublishDataPayload(SparkplugPayload payload) => BasicDevice.PublishDataPayload(payload);
        /// <inheritdoc/>
        public void LockPublishing() => BasicDevice.LockPublishing();
        /// <inheritdoc/>
        public void UnlockPublishing() => BasicDevice.UnlockPublishing();
        /// <inheritdoc/>
        public void DataSourceConnectionFailure(Exception exception, int reconnectIntervalMilliseconds) => BasicDevice.DataSourceConnectionFailure(exception, reconnectIntervalMilliseconds);
        /// <inheritdoc/>
        public void DataSourceConnectionSuccess() => BasicDevice.DataSourceConnectionSuccess();
        /// <inheritdoc/>
        public void DataSourceDisconnectionSuccess() => BasicDevice.DataSourceDisconnectionSuccess();
        /// <inheritdoc/>
        public event EventHandler ProducerOnlineChanged { add => BasicDevice.ProducerOnlineChanged += value; remove => BasicDevice.ProducerOnlineChanged -= value; }
        /// <inheritdoc/>
        public event EventHandler ApplicationOnlineChanged { add => BasicDevice.ApplicationOnlineChanged += value; remove => BasicDevice.ApplicationOnlineChanged -= value; }
        /// <inheritdoc/>
        public event SparkplugProducerProcessedEventHandler ConnectDataSource { add => BasicDevice.ConnectDataSource += value; remove => BasicDevice.ConnectDataSource -= value; }
        /// <inheritdoc/>
        public event SparkplugProducerProcessedEventHandler DisconnectDataSource { add => BasicDevice.DisconnectDataSource += value; remove => BasicDevice.DisconnectDataSource -= value; }
        /// <inheritdoc/>
        public event SparkplugProducerPollEventHandler Poll { add => BasicDevice.Poll += value; remove => BasicDevice.Poll -= value; }
        /// <inheritdoc/>
        public event ConnectedConditionChangedEventHandler DataSourceConditionChanged { add => BasicDevice.DataSourceConditionChanged += value; remove => BasicDevice.DataSourceConditionChanged -= value; }
        /// <inheritdoc/>
        public event SparkplugProducerErrorEventHandler PublishingError { add => BasicDevice.PublishingError += value; remove => BasicDevice.PublishingError -= value; }
        /// <inheritdoc/>
        public event SparkplugProducerErrorEventHandler WriteError { add => BasicDevice.WriteError += value; remove => BasicDevice.WriteError -= value; }
        /// <inheritdoc/>
        public event EasySparkplugMetricNotificationEventHandler MetricNotification { add => BasicDevice.MetricNotification += value; remove => BasicDevice.MetricNotification -= value; }
        /// <inheritdoc/>
        public event EasySparkplugPayloadNotificationEventHandler PayloadNotification { add => BasicDevice.PayloadNotification += value; remove => BasicDevice.PayloadNotification -= value; }
        /// <inheritdoc/>
        public event SparkplugMetricReadEventHandler Read { add => BasicDevice.Read += value; remove => BasicDevice.Read -= value; }
        /// <inheritdoc/>
        public event SparkplugMetricWriteEventHandler Write { add => BasicDevice.Write += value; remove => BasicDevice.Write -= value; }
        /// <inheritdoc/>
        public event EventHandler Starting { add => BasicDevice.Starting += value; remove => BasicDevice.Starting -= value; }
        /// <inheritdoc/>
        public event EventHandler Stopped { add => BasicDevice.Stopped += value; remove => BasicDevice.Stopped -= value; }
        /// <inheritdoc/>
        public event SparkplugConnectionStateChangedEventHandler SystemConnectionStateChanged { add => BasicDevice.SystemConnectionStateChanged += value; remove => BasicDevice.SystemConnectionStateChanged -= value; }

        #endregion

    }
}
