using System;
using BriviNex.EasySparkplug.OperationModel;
using BriviNex.EasySparkplug.System;
using JetBrains.Annotations;

namespace BriviNex.EasySparkplug.Implementation
{
    /// <summary>
    /// Common base for Sparkplug components that raise metric and payload notifications.
    /// </summary>
    internal abstract class BasicSparkplugComponent : IEasySparkplugNotificationEvents
    {
        #region IEasySparkplugNotificationEvents Members

        [field: NonSerialized]
        public event EasySparkplugMetricNotificationEventHandler MetricNotification;

        [field: NonSerialized]
        public event EasySparkplugPayloadNotificationEventHandler PayloadNotification;

        #endregion // IEasySparkplugNotificationEvents Members

        #region Protected Fields

        [NotNull]
        // ReSharper disable once InconsistentNaming
        protected static readonly EasySparkplugInfrastructure Infrastructure = EasySparkplugInfrastructure.Instance;

        #endregion

        #region Protected Methods

        /// <summary>
        /// Raises the <see cref="MetricNotification"/> event handler chain, calling
        /// the specified event handler.
        /// </summary>
        /// <param name="handler"></param>
        /// <param name="eventArgs">
        /// Event parameters.
        /// </param>
        protected void RaiseMetricNotification(
            [CanBeNull] EasySparkplugMetricNotificationEventHandler handler,
            [NotNull] EasySparkplugMetricNotificationEventArgs eventArgs)
        {
            // A null handler, meaning no subscribers or no callback, is skipped.
            if (handler != null)
                handler(this, eventArgs);
        }

        /// <summary>
        /// Raises the <see cref="PayloadNotification"/> event handler chain, calling
        /// the specified event handler.
        /// </summary>
        /// <param name="handler"></param>
        /// <param name="eventArgs">
        /// Event parameters.
        /// </param>
        protected void RaisePayloadNotification(
            [CanBeNull] EasySparkplugPayloadNotificationEventHandler handler,
            [NotNull] EasySparkplugPayloadNotificationEventArgs eventArgs)
        {
            if (handler != null)
                handler(this, eventArgs);
        }

        /// <summary>
        /// Raises the <see cref="MetricNotification"/> event handler chain, calling
        /// all applicable event handlers in the order defined.
        /// </summary>
        /// <param name="eventArgs">
        /// Event parameters.
        /// </param>
        protected internal virtual void RaiseMetricNotification(
            [NotNull] EasySparkplugMetricNotificationEventArgs eventArgs)
        {
            // The per-subscription callback is called before the event subscribers.
            EasySparkplugMetricSubscriptionArguments arguments = eventArgs.Arguments;
            RaiseMetricNotification(arguments.Callback, eventArgs);
            RaiseMetricNotification(MetricNotification, eventArgs);
        }

        /// <summary>
        /// Raises the <see cref="PayloadNotification"/> event handler chain, calling
        /// all applicable event handlers in the order defined.
        /// </summary>
        /// <param name="eventArgs">
        /// Event parameters.
        /// </param>
        protected internal virtual void RaisePayloadNotification(
            [NotNull] EasySparkplugPayloadNotificationEventArgs eventArgs)
        {
            // As with metrics, the subscription callback is called first and the
            // PayloadNotification event second.
            EasySparkplugPayloadSubscriptionArguments operationArguments = eventArgs.Arguments;
            RaisePayloadNotification(operationArguments.Callback, eventArgs);
            RaisePayloadNotification(PayloadNotification, eventArgs);
        }

        #endregion
    }
}
