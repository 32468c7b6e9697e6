using JetBrains.Annotations;

using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasySparkplug.OperationModel;

using System;


namespace BriviNex.EasySparkplug.Implementation
{
	/// <summary>
	/// Base implementation of <see cref="IEasySparkplugConsumer"/> wrapper. The default implementation forwards all calls
	/// to the inner component.
	/// </summary>
	internal class ForwardingEasySparkplugConsumer : IEasySparkplugConsumer
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="innerConsumer">Inner Consumer.</param>
		public ForwardingEasySparkplugConsumer([NotNull] IEasySparkplugConsumer innerConsumer)
		{
			// Handlers are attached in the constructor and are never detached, so the inner
			// consumer holds a reference to this wrapper for its whole lifetime.
			InnerConsumer = innerConsumer;
			// Inner notifications go through the virtual handlers below, which lets derived
			// wrappers check, rewrite or redirect them.
			InnerConsumer.MetricNotification += InnerConsumerOnMetricNotification;
			InnerConsumer.PayloadNotification += InnerConsumerOnPayloadNotification;
		}

		/// <summary>
		/// Inner consumer.
		/// </summary>
		[NotNull]
		protected IEasySparkplugConsumer InnerConsumer { get; }


		#region // IDisposable

		/// <summary>
		/// Disposes the inner consumer.
		/// </summary>
		public void Dispose()
		{
			// Disposing this wrapper disposes the inner consumer as well, so the wrapper owns it.
			InnerConsumer.Dispose();
		}
		#endregion


		#region // IEasySparkplugConsumer

		#region // IEasySparkplugNotificationEvents

		/// <summary>
		/// The event for metric data being changed or SparkplugNet-related error conditions.
		/// </summary>
		/// <remarks>
		/// <para>Clients should not register and unregister event handlers as part of this event processing, since the registered handlers are typically used as a
		/// snapshot before sending the notification to each handler.</para>
		/// </remarks>
		[field: NonSerialized]
		public event EasySparkplugMetricNotificationEventHandler MetricNotification;

		/// <summary>
		/// The event for SparkplugNet messages or SparkplugNet-related error conditions.
		/// </summary>
		/// <remarks>
		/// <para>Clients should not register and unregister event handlers as part of this event processing, since the registered handlers are typically used as a
		/// snapshot before sending the notification to each handler.</para>
		/// </remarks>
		[field: NonSerialized]
		public event EasySparkplugPayloadNotificationEventHandler PayloadNotification;

		#endregion

		#region // GetService

		/// <summary>
		/// Returns the service object of the specified type.
		/// </summary>
		/// <param name="serviceType">An object that specifies the service type.</param>
		[CanBeNull]
		public virtual object GetService([NotNull] Type serviceType)
		{
			// The public overload is the non-required lookup; derived classes override the
			// two-argument form, so both public paths share that logic.
			return GetService(serviceType, false);
		}

		#endregion

		#region // PublishPayload

		/// <summary>
		/// Publishes the specified SparkplugNet payload.
		/// </summary>
		/// <param name="payloadPublicationArguments">Arguments describing the payload publication to be executed.</param>
		public virtual void PublishPayload(SparkplugPayloadPublicationArguments payloadPublicationArguments)
		{
			// This is a plain pass-through; licensing wrappers override it to check the license
			// first.
			InnerConsumer.PublishPayload(payloadPublicationArguments);
		}
		#endregion

		#region // Subscriptions

		/// <summary>
		/// Registers a callback method to receive an event for metric data being changed or SparkplugNet-related error conditions.
		/// </summary>
		/// <param name="metricSubscriptionArguments">Arguments defining the metric to be subscribed to.</param>
		/// <returns>
		/// Handle of the subscription.
		/// </returns>
		[BriviNex.BaseLib.Annotations.Throws(typeof(ObjectDisposedException))]
		public virtual int SubscribeMetric(EasySparkplugMetricSubscriptionArguments metricSubscriptionArguments)
		{
			// The arguments are forwarded unchanged; the delegating subclass replaces them.
			return InnerConsumer.SubscribeMetric(metricSubscriptionArguments);
		}

		/// <summary>
		/// Registers a callback method to receive an event for SparkplugNet messages or SparkplugNet-related error conditions.
		/// </summary>
		/// <param name="payloadSubscriptionArguments">Arguments defining the SparkplugNet payload to be subscribed to.</param>
		/// <returns>
		/// Handle of the subscription.
		/// </returns>
		[BriviNex.BaseLib.Annotations.Throws(typeof(ObjectDisposedException))]
		public virtual int SubscribePayload(EasySparkplugPayloadSubscriptionArguments payloadSubscriptionArguments)
		{
			// The arguments are forwarded unchanged here as well.
			return InnerConsumer.SubscribePayload(payloadSubscriptionArguments);
		}

		/// <summary>
		/// Removes registration of all callback methods to receive an event for metric data being changed
		/// or SparkplugNet-related error conditions.
		/// </summary>
		public virtual void UnsubscribeAllMetrics()
		{
			// This is a direct pass-through to the inner consumer.
			InnerConsumer.UnsubscribeAllMetrics();
		}

		/// <summary>
		/// Removes registration of all callback methods to receive an event for SparkplugNet messages
		/// or SparkplugNet-related error conditions.
		/// </summary>
		public virtual void UnsubscribeAllPayloads()
		{
			// This is a direct pass-through to the inner consumer.
			InnerConsumer.UnsubscribeAllPayloads();
		}

		/// <summary>
		/// Removes registration of a callback method to receive an event for metric data being changed
		/// or SparkplugNet-related error conditions.
		/// </summary>
		/// <param name="metricSubscriptionHandle">Handle of the subscription.</param>
		public virtual void UnsubscribeMetric(int metricSubscriptionHandle)
		{
			// Handles come from the inner consumer, so they are passed back to it unchanged.
			InnerConsumer.UnsubscribeMetric(metricSubscriptionHandle);
		}

		/// <summary>
		/// Removes registration of a callback method to receive an event for SparkplugNet messages
		/// or SparkplugNet-related error conditions.
		/// </summary>
		/// <param name="payloadSubscriptionHandle">Handle of the subscription.</param>
		public virtual void UnsubscribePayload(int payloadSubscriptionHandle)
		{
			// Handles come from the inner consumer, so they are passed back to it unchanged.
			InnerConsumer.UnsubscribePayload(payloadSubscriptionHandle);
		}

		#endregion

		#endregion





		#region // Non-public methods

		/// <summary>
		/// Returns the service of the specified type.
		/// </summary>
		/// <param name="serviceType">An object that specifies the service type.</param>
		/// <param name="isRequired">True if the service is required.</param>
		[CanBeNull]
		protected virtual object GetService([NotNull] Type serviceType, bool isRequired)
		{
			// The wrapper answers for IDisposable itself, so disposal goes through this outer
			// layer.
			if (serviceType == typeof(IDisposable))
				return this;
			// Returning this for the consumer interface keeps callers on the outermost wrapper
			// instead of bypassing it to reach the inner consumer.
			if (serviceType == typeof(IEasySparkplugConsumer))
				return this;

			// Other types are resolved by the inner consumer; the required form relies on
			// GetRequiredService, which throws when the service is missing.
			if (!isRequired)
				return InnerConsumer.GetService(serviceType);
			else
				return ServiceProviderServiceExtensions.GetRequiredService(InnerConsumer, serviceType);
		}

		/// <summary>
		/// Called when notification arrives from the inner consumer.
		/// </summary>
		/// <param name="sender">The sender of the event (usually, but not necessarily, the inner consumer).</param>
		/// <param name="metricNotificationEventArgs">Event data for the notification.</param>
		protected virtual void InnerConsumerOnMetricNotification([NotNull] object sender,
			[NotNull] EasySparkplugMetricNotificationEventArgs metricNotificationEventArgs)
		{
			// The public event is re-raised with this wrapper as the sender, not the inner
			// consumer.
			InvokeMetricNotificationEventHandler(MetricNotification, metricNotificationEventArgs);
		}

		/// <summary>
		/// Called when notification arrives from the inner consumer.
		/// </summary>
		/// <param name="sender">The sender of the event (usually, but not necessarily, the inner consumer).</param>
		/// <param name="payloadNotificationEventArgs">Event data for the notification.</param>
		protected virtual void InnerConsumerOnPayloadNotification([NotNull] object sender,
			[NotNull] EasySparkplugPayloadNotificationEventArgs payloadNotificationEventArgs)
		{
			// The public event is re-raised with this wrapper as the sender.
			InvokePayloadNotificationEventHandler(PayloadNotification, payloadNotificationEventArgs);
		}

		/// <summary>
		/// Submits a metric notification event to an event handler.
		/// </summary>
		/// <param name="metricNotificationEventHandler">The event handler to which the notification is submitted.</param>
		/// <param name="metricNotificationEventArgs">Notification event data.</param>
		protected virtual void InvokeMetricNotificationEventHandler([CanBeNull] EasySparkplugMetricNotificationEventHandler metricNotificationEventHandler,
			[NotNull] EasySparkplugMetricNotificationEventArgs metricNotificationEventArgs)
		{
			// The null check covers the case where there are no subscribers; overrides may
			// dispatch in a different way, for example through a widget.
			if (metricNotificationEventHandler != null)
				metricNotificationEventHandler(this, metricNotificationEventArgs);

		}

		/// <summary>
		/// Submits a payload notification event to an event handler.
		/// </summary>
		/// <param name="payloadNotificationEventHandler">The event handler to which the notification is submitted.</param>
		/// <param name="payloadNotificationEventArgs">Notification event data.</param>
		protected virtual void InvokePayloadNotificationEventHandler([CanBeNull] EasySparkplugPayloadNotificationEventHandler payloadNotificationEventHandler,
			[NotNull] EasySparkplugPayloadNotificationEventArgs payloadNotificationEventArgs)
		{
			// A null handler means there are no subscribers, so nothing is invoked.
			if (payloadNotificationEventHandler != null)
				payloadNotificationEventHandler(this, payloadNotificationEventArgs);
		}


		#endregion

	}
}
