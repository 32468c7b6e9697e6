using System;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasySparkplug.OperationModel;

namespace BriviNex.EasySparkplug
{
    /// <summary>
    /// Contains events raised by the Sparkplug producer (edge node or device).
    /// </summary>
    [Description("Contains events raised by the Sparkplug producer (edge node or device).")]
    [ExceptionContractAnnotation(true)]
    [PublicAPI]
    public interface ISparkplugProducerEvents : IEasySparkplugNotificationEvents, ISparkplugMetricEvents
    {
        #region Events

        /// <summary>
        /// Raised when the Sparkplug producer's online status changes.
        /// </summary>
        [Description("Raised when the Sparkplug producer's online status changes.")]
        [DisplayName("Producer Online Changed")]
        event EventHandler ProducerOnlineChanged;

        /// <summary>
        /// Raised when the online status of the configured primary host application has changed.
        /// </summary>
        [Description("Raised when the online status of the configured primary host application has changed.")]
        [DisplayName("Application Online Changed")]
        event EventHandler ApplicationOnlineChanged;

        /// <summary>
        /// Raised when the data source connection for the edge node or device is requested to be established.
        /// </summary>
        [Description("Raised when the data source connection for the edge node or device is requested to be established.")]
        [DisplayName("Connect Data Source")]
        event SparkplugProducerProcessedEventHandler ConnectDataSource;

        /// <summary>
        /// Raised when the data source connection for the edge node or device is requested to be disconnected.
        /// </summary>
        [Description("Raised when the data source connection for the edge node or device is requested to be disconnected.")]
        [DisplayName("Disconnect Data Source")]
        event SparkplugProducerProcessedEventHandler DisconnectDataSource;

        /// <summary>
        /// Raised to poll for data and return the Sparkplug payload.
        /// </summary>
        [Description("Raised to poll for data and return the Sparkplug payload.")]
        [DisplayName("Poll")]
        event SparkplugProducerPollEventHandler Poll;

        /// <summary>
        /// Raised when the connected condition of the data source for the edge node or device has changed.
        /// </summary>
        [Description("Raised when the connected condition of the data source for the edge node or device has changed.")]
        [DisplayName("Data Source Condition Changed")]
        event ConnectedConditionChangedEventHandler DataSourceConditionChanged;

        /// <summary>
        /// Raised when a publishing error occurs in the Sparkplug producer.
        /// </summary>
        [Description("Raised when a publishing error occurs in the Sparkplug producer.")]
        [DisplayName("Publishing Error")]
        event SparkplugProducerErrorEventHandler PublishingError;

        /// <summary>
        /// Raised when a write error occurs in the Sparkplug metric.
        /// </summary>
        [Description("Raised when a write error occurs in the Sparkplug metric.")]
        [DisplayName("Write Error")]
        event SparkplugProducerErrorEventHandler WriteError;

        #endregion Events
    }
}
