using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.ComponentModel.Design.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasySparkplug.Implementation;
using BriviNex.EasySparkplug.OperationModel;

namespace BriviNex.EasySparkplug
{
    /// <summary>
    /// The core part of a Sparkplug edge node: the edge node with its metrics and devices, which connects to a Sparkplug
    /// system, publishes its births, data and death, and receives commands.
    /// </summary>
    /// <remarks>
    /// The work is done by an inner edge node object; this component forwards to it, and provides the licensing
    /// context and the shared services.
    /// </remarks>
    [DisplayName(@"Easy Sparkplug Edge Node Core")]
    [Serializable]
    [ExceptionContractAnnotation(true)]
    public class EasySparkplugEdgeNodeCore :
        NotifyingWidget, IEasySparkplugEdgeNode, ILicenseInfoProvider
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _disposed;

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        [ThrowsNothing]
        public EasySparkplugEdgeNodeCore()
        {
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the class, adding it to the given container.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public EasySparkplugEdgeNodeCore([NotNull] IContainer container)
        {
            Always.RequiresNotNull(container, nameof(container));

            Construct();
            container.Add(this);
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected EasySparkplugEdgeNodeCore([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            Construct();
        }

        /// <summary>
        /// The inner edge node that does the work.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal BasicEasySparkplugEdgeNode BasicEdgeNode { get; private set; }

        /// <summary>
        /// The services shared by all edge nodes.
        /// </summary>
        [NotNull]
        public static IServiceProvider SharedServiceProvider
        {
            [ThrowsNothing]
            get => SharedServiceContainer;
        }

        /// <summary>
        /// The container of the services shared by all edge nodes.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        public static IServiceContainer SharedServiceContainer { get; } =
            new ServiceContainer().AsAutoAccumulating();

        /// <summary>
        /// An arbitrary object that the application may associate with the edge node.
        /// </summary>
        [CanBeNull]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object State { get; set; }
        /// <inheritdoc/>
        [MustUseReturnValue]
        public override string ToString() => BasicEdgeNode.ToString();

        #region IServiceProvider

        /// <inheritdoc/>
        [Throws(typeof(ArgumentNullException))]
        public override object GetService(Type serviceType)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));

            if (serviceType == typeof(IEasySparkplugEdgeNode))
                return this;
            return BasicEdgeNode.GetService(serviceType);
        }

        #endregion

        #region ILicenseInfoProvider

        /// <summary>
        /// Provides dictionary of license data fields and their values.
        /// </summary>
        [Description(@"Provides dictionary of license data fields and their values.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName(@"License Info")]
        public StringObjectDictionary LicenseInfo =>
            (BasicEdgeNode.GetService(typeof(ILicenseInfoProvider)) as ILicenseInfoProvider)?.LicenseInfo ?? new StringObjectDictionary();

        #endregion

        #region IEasySparkplugEdgeNode Members (forwarded)

        /// <inheritdoc cref="IEasySparkplugEdgeNode.AutoConnectSystem"/>
        public bool AutoConnectSystem { get => BasicEdgeNode.AutoConnectSystem; set => BasicEdgeNode.AutoConnectSystem = value; }
        /// <inheritdoc cref="IEasySparkplugEdgeNode.BirthDeathSequenceNumber"/>
        public byte BirthDeathSequenceNumber { get => BasicEdgeNode.BirthDeathSequenceNumber; set => BasicEdgeNode.BirthDeathSequenceNumber = value; }
        /// <inheritdoc cref="IEasySparkplugEdgeNode.Devices"/>
        public SparkplugDeviceCollection Devices => BasicEdgeNode.Devices;
        /// <inheritdoc cref="IEasySparkplugEdgeNode.EdgeNodeId"/>
        public string EdgeNodeId { get => BasicEdgeNode.EdgeNodeId; set => BasicEdgeNode.EdgeNodeId = value; }
        /// <inheritdoc cref="IEasySparkplugEdgeNode.GroupId"/>
        public string GroupId { get => BasicEdgeNode.GroupId; set => BasicEdgeNode.GroupId = value; }
        /// <inheritdoc cref="IEasySparkplugEdgeNode.IsSystemConnected"/>
        public bool IsSystemConnected => BasicEdgeNode.IsSystemConnected;
        /// <inheritdoc cref="IEasySparkplugEdgeNode.PrimaryHostId"/>
        public string PrimaryHostId { get => BasicEdgeNode.PrimaryHostId; set => BasicEdgeNode.PrimaryHostId = value; }
        /// <inheritdoc cref="IEasySparkplugEdgeNode.SystemConnectionParameters"/>
        public SparkplugConnectionParameters SystemConnectionParameters { get => BasicEdgeNode.SystemConnectionParameters; set => BasicEdgeNode.SystemConnectionParameters = value; }
        /// <inheritdoc cref="IEasySparkplugEdgeNode.SystemDescriptor"/>
        public SparkplugSystemDescriptor SystemDescriptor { get => BasicEdgeNode.SystemDescriptor; set => BasicEdgeNode.SystemDescriptor = value; }
        /// <inheritdoc cref="IEasySparkplugEdgeNode.PerformConnectSystem"/>
        public void PerformConnectSystem() => BasicEdgeNode.PerformConnectSystem();
        /// <inheritdoc cref="IEasySparkplugEdgeNode.PerformDisconnectSystem"/>
        public void PerformDisconnectSystem() => BasicEdgeNode.PerformDisconnectSystem();
        /// <inheritdoc cref="IEasySparkplugEdgeNode.PerformRebirth"/>
        public void PerformRebirth() => BasicEdgeNode.PerformRebirth();
        /// <inheritdoc cref="IEasySparkplugEdgeNode.Start"/>
        public void Start() => BasicEdgeNode.Start();
        /// <inheritdoc cref="IEasySparkplugEdgeNode.Stop"/>
        public void Stop() => BasicEdgeNode.Stop();

        #endregion

        #region ISparkplugProducer Members (forwarded)

        /// <inheritdoc/>
        public SparkplugMetricCollection Metrics => BasicEdgeNode.Metrics;
        /// <inheritdoc/>
        public bool ReportByException { get => BasicEdgeNode.ReportByException; set => BasicEdgeNode.ReportByException = value; }
        /// <inheritdoc/>
        public SparkplugDataSourceConnectionMode DataSourceConnectionMode { get => BasicEdgeNode.DataSourceConnectionMode; set => BasicEdgeNode.DataSourceConnectionMode = value; }
        /// <inheritdoc/>
        public bool ConvertCommandData { get => BasicEdgeNode.ConvertCommandData; set => BasicEdgeNode.ConvertCommandData = value; }
        /// <inheritdoc/>
        public bool PublishLastDataOnly { get => BasicEdgeNode.PublishLastDataOnly; set => BasicEdgeNode.PublishLastDataOnly = value; }
        /// <inheritdoc/>
        public SparkplugMetricIdentificationMode MetricIdentificationMode { get => BasicEdgeNode.MetricIdentificationMode; set => BasicEdgeNode.MetricIdentificationMode = value; }
        /// <inheritdoc/>
        public bool IsPublishingLocked => BasicEdgeNode.IsPublishingLocked;
        /// <inheritdoc/>
        public int PublishingInterval { get => BasicEdgeNode.PublishingInterval; set => BasicEdgeNode.PublishingInterval = value; }
        /// <inheritdoc/>
        public bool ApplicationOnline => BasicEdgeNode.ApplicationOnline;
        /// <inheritdoc/>
        public bool ProducerOnline => BasicEdgeNode.ProducerOnline;
        /// <inheritdoc/>
        public ConnectedCondition DataSourceCondition => BasicEdgeNode.DataSourceCondition;
        /// <inheritdoc/>
        public bool IsStarted => BasicEdgeNode.IsStarted;
        /// <inheritdoc/>
        public void PerformConnectDataSource() => BasicEdgeNode.PerformConnectDataSource();
        /// <inheritdoc/>
        public void PerformDisconnectDataSource() => BasicEdgeNode.PerformDisconnectDataSource();
        /// <inheritdoc/>
        public void PerformPoll() => BasicEdgeNode.PerformPoll();
        /// <inheritdoc/>
        public void PublishDataPayload(SparkplugPayload payload) => BasicEdgeNode.PublishDataPayload(payload);
        /// <inheritdoc/>
        public void LockPublishing() => BasicEdgeNode.LockPublishing();
        /// <inheritdoc/>
        public void UnlockPublishing() => BasicEdgeNode.UnlockPublishing();
        /// <inheritdoc/>
        public void DataSourceConnectionFailure(Exception exception, int reconnectIntervalMilliseconds) => BasicEdgeNode.DataSourceConnectionFailure(exception, reconnectIntervalMilliseconds);
        /// <inheritdoc/>
        public void DataSourceConnectionSuccess() => BasicEdgeNode.DataSourceConnectionSuccess();
        /// <inheritdoc/>
        public void DataSourceDisconnectionSuccess() => BasicEdgeNode.DataSourceDisconnectionSuccess();
        /// <inheritdoc/>
        public event EventHandler ProducerOnlineChanged { add => BasicEdgeNode.ProducerOnlineChanged += value; remove => BasicEdgeNode.ProducerOnlineChanged -= value; }
        /// <inheritdoc/>
        public event EventHandler ApplicationOnlineChanged { add => BasicEdgeNode.ApplicationOnlineChanged += value; remove => BasicEdgeNode.ApplicationOnlineChanged -= value; }
        /// <inheritdoc/>
        public event SparkplugProducerProcessedEventHandler ConnectDataSource { add => BasicEdgeNode.ConnectDataSource += value; remove => BasicEdgeNode.ConnectDataSource -= value; }
        /// <inheritdoc/>
        public event SparkplugProducerProcessedEventHandler DisconnectDataSource { add => BasicEdgeNode.DisconnectDataSource += value; remove => BasicEdgeNode.DisconnectDataSource -= value; }
        /// <inheritdoc/>
        public event SparkplugProducerPollEventHandler Poll { add => BasicEdgeNode.Poll += value; remove => BasicEdgeNode.Poll -= value; }
        /// <inheritdoc/>
        public event ConnectedConditionChangedEventHandler DataSourceConditionChanged { add => BasicEdgeNode.DataSourceConditionChanged += value; remove => BasicEdgeNode.DataSourceConditionChanged -= value; }
        /// <inheritdoc/>
        public event SparkplugProducerErrorEventHandler PublishingError { add => BasicEdgeNode.PublishingError += value; remove => BasicEdgeNode.PublishingError -= value; }
        /// <inheritdoc/>
        public event SparkplugProducerErrorEventHandler WriteError { add => BasicEdgeNode.WriteError += value; remove => BasicEdgeNode.WriteError -= value; }
        /// <inheritdoc/>
        public event EasySparkplugMetricNotificationEventHandler MetricNotification { add => BasicEdgeNode.MetricNotification += value; remove => BasicEdgeNode.MetricNotification -= value; }
        /// <inheritdoc/>
        public event EasySparkplugPayloadNotificationEventHandler PayloadNotification { add => BasicEdgeNode.PayloadNotification += value; remove => BasicEdgeNode.PayloadNotification -= value; }
        /// <inheritdoc/>
        public event SparkplugMetricReadEventHandler Read { add => BasicEdgeNode.Read += value; remove => BasicEdgeNode.Read -= value; }
        /// <inheritdoc/>
        public event SparkplugMetricWriteEventHandler Write { add => BasicEdgeNode.Write += value; remove => BasicEdgeNode.Write -= value; }
        /// <inheritdoc/>
        public event EventHandler Starting { add => BasicEdgeNode.Starting += value; remove => BasicEdgeNode.Starting -= value; }
        /// <inheritdoc/>
        public event EventHandler Stopped { add => BasicEdgeNode.Stopped += value; remove => BasicEdgeNode.Stopped -= value; }
        /// <inheritdoc/>
        public event SparkplugConnectionStateChangedEventHandler SystemConnectionStateChanged { add => BasicEdgeNode.SystemConnectionStateChanged += value; remove => BasicEdgeNode.SystemConnectionStateChanged -= value; }

        #endregion


        /// <inheritdoc/>
        [ThrowsNothing]
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                    BasicEdgeNode.Dispose();
                _disposed = true;
            }
            base.Dispose(disposing);
        }

        [ThrowsNothing]
        private void Construct()
        {
            BasicEdgeNode = new BasicEasySparkplugEdgeNode(this, SharedServiceProvider);
        }
    }
}
