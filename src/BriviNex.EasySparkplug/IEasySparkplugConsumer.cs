using System;
using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasySparkplug.OperationModel;

namespace BriviNex.EasySparkplug
{
    /// <summary>
    /// Represents a Sparkplug consumer that can subscribe to Sparkplug metrics and payloads, and can publish payloads to the Sparkplug system.
    /// </summary>
    // defines[SPARKPLUG_CONSUMER]
    [ExceptionContractAnnotation(true)]
    [PublicAPI]
    public interface IEasySparkplugConsumer : IDisposable, IEasySparkplugNotificationEvents, IServiceProvider
    {
        #region Payload publication

        /// <summary>
        /// Publishes the specified payload to the Sparkplug system.
        /// </summary>
        /// <param name="payloadPublicationArguments">Required payload publication parameters.</param>
        [Description("Publishes the specified payload to the Sparkplug system.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(SparkplugException))]
        void PublishPayload([NotNull] SparkplugPayloadPublicationArguments payloadPublicationArguments);

        #endregion Payload publication

        #region Metric subscription

        /// <summary>
        /// Subscribes to notifications for the specified metric on an edge node or device.
        /// </summary>
        /// <param name="metricSubscriptionArguments">Required parameters for the subscribed metric.</param>
        [Description("Subscribes to notifications for the specified metric on an edge node or device.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        int SubscribeMetric([NotNull] EasySparkplugMetricSubscriptionArguments metricSubscriptionArguments);

        /// <summary>
        /// Unsubscribes from metric subscription specified by an integer handle.
        /// </summary>
        /// <param name="metricSubscriptionHandle">The integer handle of the metric subscription to unsubscribe from.</param>
        [Description("Unsubscribes from metric subscription specified by an integer handle.")]
        [Throws(typeof(ObjectDisposedException))]
        void UnsubscribeMetric(int metricSubscriptionHandle);

        /// <summary>
        /// Unsubscribes from notifications for all metrics.
        /// </summary>
        [Description("Unsubscribes from notifications for all metrics.")]
        [Throws(typeof(ObjectDisposedException))]
        void UnsubscribeAllMetrics();

        #endregion Metric subscription

        #region Payload subscription

        /// <summary>
        /// Subscribes to payload notifications from an edge node or device.
        /// </summary>
        /// <param name="payloadSubscriptionArguments">Required parameters for the subscribed payload.</param>
        [Description("Subscribes to payload notifications from an edge node or device.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        int SubscribePayload([NotNull] EasySparkplugPayloadSubscriptionArguments payloadSubscriptionArguments);

        /// <summary>
        /// Unsubscribes from payload subscription by an integer handle.
        /// </summary>
        /// <param name="payloadSubscriptionHandle">The integer handle.</param>
        [Description("Unsubscribes from payload subscription specified by an integer handle.")]
        [Throws(typeof(ObjectDisposedException))]
        void UnsubscribePayload(int payloadSubscriptionHandle);

        /// <summary>
        /// Unsubscribes from notifications for all payloads.
        /// </summary>
        [Description("Unsubscribes from notifications for all payloads.")]
        [Throws(typeof(ObjectDisposedException))]
        void UnsubscribeAllPayloads();

        #endregion Payload subscription
    }
}
