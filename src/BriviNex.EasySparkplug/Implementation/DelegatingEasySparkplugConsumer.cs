using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasySparkplug.OperationModel;

using System;


namespace BriviNex.EasySparkplug.Implementation
{
	#region // Base classes

	/// <summary>
	/// Class providing more specific forwarding behavior modelled after delegating (or proxy) components,
	/// namely <see cref="System.ComponentModel.TypeConverter"/> and <see cref="System.Web.UI.Control"/>. A delegating
	/// component works on <see cref="ComponentDelegationRecord{TArguments,TInnerComponent}"/>, which is essentially <see cref="TArguments"/> + <see cref="TInnerComponent"/>
	/// (object that makes the delegate/proxy work).
	/// This is necessary for providing identification of these component which would otherwise be lost because inner component knows nothing
	/// about the wrapping/delegating component.
	/// </summary>
	internal class DelegatingEasySparkplugConsumer : ForwardingEasySparkplugConsumer
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="innerConsumer">Inner consumer.</param>
		public DelegatingEasySparkplugConsumer([NotNull] IEasySparkplugConsumer innerConsumer)
			: base(Check.PassThroughNonNull(innerConsumer, nameof(innerConsumer)))
		{
		}


		/// <summary>
		/// Registers a callback method to receive an event for metric data being changed or SparkplugNet-related error conditions.
		/// </summary>
		/// <param name="metricSubscriptionArguments">Arguments defining the metric to be subscribed to.</param>
		/// <returns>
		/// Handle of the subscription.
		/// </returns>
		[BriviNex.BaseLib.Annotations.Throws(typeof(ObjectDisposedException))]
		public override int SubscribeMetric(EasySparkplugMetricSubscriptionArguments metricSubscriptionArguments)
		{
			// The inner consumer receives a rewritten copy of the arguments, while the handle it
			// returns goes back to the caller unchanged.
			return InnerConsumer.SubscribeMetric(DelegateMetricSubscriptionArguments(metricSubscriptionArguments).Value);
		}

		/// <summary>
		/// Registers a callback method to receive an event for SparkplugNet messages or SparkplugNet-related error conditions.
		/// </summary>
		/// <param name="payloadSubscriptionArguments">Arguments defining the SparkplugNet payload to be subscribed to.</param>
		/// <returns>
		/// Handle of the subscription.
		/// </returns>
		[BriviNex.BaseLib.Annotations.Throws(typeof(ObjectDisposedException))]
		public override int SubscribePayload(EasySparkplugPayloadSubscriptionArguments payloadSubscriptionArguments)
		{
			// The payload subscription is rewritten in the same way; the caller's own arguments
			// object is never modified.
			return InnerConsumer.SubscribePayload(DelegatePayloadSubscriptionArguments(payloadSubscriptionArguments).Value);
		}

		/// <summary>
		/// Called when notification arrives from the inner consumer.
		/// </summary>
		/// <param name="sender">The sender of the event (usually, but not necessarily, the inner consumer).</param>
		/// <param name="metricNotificationEventArgs">Event data for the notification.</param>
		protected override void InnerConsumerOnMetricNotification([NotNull] object sender, [NotNull] EasySparkplugMetricNotificationEventArgs metricNotificationEventArgs)
		{
			// The original arguments are restored first, so base interceptors and the callback see
			// what the caller subscribed with.
			metricNotificationEventArgs = UndelegateMetricNotificationEventArgs(metricNotificationEventArgs);
			// Base processing still raises MetricNotification for event subscribers, in addition
			// to the per-subscription callback invoked below.
			base.InnerConsumerOnMetricNotification(sender, metricNotificationEventArgs); // Preserve interceptor behavior

			// The callback comes from the restored arguments; the copy passed to the inner
			// consumer had its callback cleared.
			EasySparkplugMetricNotificationEventHandler handler = metricNotificationEventArgs.Arguments.Callback;
			if (handler != null)
				InvokeMetricNotificationEventHandler(handler, metricNotificationEventArgs);
		}

		/// <summary>
		/// Called when notification arrives from the inner consumer.
		/// </summary>
		/// <param name="sender">The sender of the event (usually, but not necessarily, the inner consumer).</param>
		/// <param name="payloadNotificationEventArgs">Event data for the notification.</param>
		protected override void InnerConsumerOnPayloadNotification([NotNull] object sender, [NotNull] EasySparkplugPayloadNotificationEventArgs payloadNotificationEventArgs)
		{
			// The original arguments are restored before base handling, mirroring the metric path.
			payloadNotificationEventArgs = UndelegatePayloadNotificationEventArgs(payloadNotificationEventArgs);
			// Base processing still raises PayloadNotification for event subscribers, in addition
			// to the per-subscription callback.
			base.InnerConsumerOnPayloadNotification(sender, payloadNotificationEventArgs); // Preserve interceptor behavior

			// This callback is the caller's original one, kept in the delegation record, because
			// the inner copy's callback was nulled.
			EasySparkplugPayloadNotificationEventHandler handler = payloadNotificationEventArgs.Arguments.Callback;
			if (handler != null)
				InvokePayloadNotificationEventHandler(handler, payloadNotificationEventArgs);
		}

		#region // Non-public methods

		/// <summary>
		/// A shallow copy is used here; the caller's State and Callback are preserved in a separate
		/// copy held inside the delegation record.
		/// </summary>
		[NotNull]
		private ValueResult<EasySparkplugMetricSubscriptionArguments> DelegateMetricSubscriptionArguments([NotNull] EasySparkplugMetricSubscriptionArguments itemSubscriptionArguments)
		{
			// This is a shallow copy, so reference-typed members are still shared with the
			// caller's object.
			var delegatedSubscriptionArguments = (EasySparkplugMetricSubscriptionArguments)itemSubscriptionArguments.MemberwiseClone();
			delegatedSubscriptionArguments.State =
				new ComponentDelegationRecord<EasySparkplugMetricSubscriptionArguments, DelegatingEasySparkplugConsumer>(
					new EasySparkplugMetricSubscriptionArguments(itemSubscriptionArguments), this);
			// Callback is not necessary anymore as this component will work on its own
			delegatedSubscriptionArguments.Callback = null;
			// This always succeeds; the ValueResult wrapper only lets the caller read .Value.
			return ValueResult.Success(delegatedSubscriptionArguments);
		}

		/// <summary>
		/// This is the payload counterpart of the metric delegation: the original arguments and
		/// this wrapper are stored in State, and the callback is cleared.
		/// </summary>
		[NotNull]
		private ValueResult<EasySparkplugPayloadSubscriptionArguments> DelegatePayloadSubscriptionArguments([NotNull] EasySparkplugPayloadSubscriptionArguments itemSubscriptionArguments)
		{
			// This is a shallow copy, so the caller's object keeps its own State and Callback.
			var delegatedSubscriptionArguments = (EasySparkplugPayloadSubscriptionArguments)itemSubscriptionArguments.MemberwiseClone();
			delegatedSubscriptionArguments.State =
				new ComponentDelegationRecord<EasySparkplugPayloadSubscriptionArguments, DelegatingEasySparkplugConsumer>(
					new EasySparkplugPayloadSubscriptionArguments(itemSubscriptionArguments), this);
			// Callback is not necessary anymore as this component will work on its own
			delegatedSubscriptionArguments.Callback = null;
			// This always succeeds, and callers read .Value directly.
			return ValueResult.Success(delegatedSubscriptionArguments);
		}

		/// <summary>
		/// Notifications whose State was not set by this very instance pass through unchanged, so a
		/// foreign or nested wrapper's records are left alone.
		/// </summary>
		[NotNull]
		private EasySparkplugMetricNotificationEventArgs UndelegateMetricNotificationEventArgs([NotNull] EasySparkplugMetricNotificationEventArgs metricNotificationEventArgs)
		{
			// Unwrap the State & Arguments
			var delegationRecord =
				metricNotificationEventArgs.Arguments.State as ComponentDelegationRecord<EasySparkplugMetricSubscriptionArguments, DelegatingEasySparkplugConsumer>;
			// Check whether they come from us (i.e. whether the are delegation-encoded)
			if (delegationRecord == null || !ReferenceEquals(delegationRecord.DelegatingComponent, this))
				return metricNotificationEventArgs;

			// The event args are cloned so that the instance raised by the inner consumer is not
			// modified for other listeners.
			metricNotificationEventArgs = (EasySparkplugMetricNotificationEventArgs)metricNotificationEventArgs.MemberwiseClone();
			// The caller's original arguments, including its State and Callback, take the place of
			// the delegated copy.
			metricNotificationEventArgs.Arguments = delegationRecord.Arguments;
			return metricNotificationEventArgs;

		}

		/// <summary>
		/// This is the payload counterpart: State is unwrapped only when it is a record created by
		/// this same instance.
		/// </summary>
		[NotNull]
		private EasySparkplugPayloadNotificationEventArgs UndelegatePayloadNotificationEventArgs([NotNull] EasySparkplugPayloadNotificationEventArgs payloadNotificationEventArgs)
		{
			// Unwrap the State & Arguments
			var delegationRecord =
				payloadNotificationEventArgs.Arguments.State as ComponentDelegationRecord<EasySparkplugPayloadSubscriptionArguments, DelegatingEasySparkplugConsumer>;
			// Check whether they come from us (i.e. whether the are delegation-encoded)
			if (delegationRecord == null || !ReferenceEquals(delegationRecord.DelegatingComponent, this))
				return payloadNotificationEventArgs;

			// The clone keeps the inner consumer's args object unchanged.
			payloadNotificationEventArgs = (EasySparkplugPayloadNotificationEventArgs)payloadNotificationEventArgs.MemberwiseClone();
			// The caller's original arguments are restored here.
			payloadNotificationEventArgs.Arguments = delegationRecord.Arguments;
			return payloadNotificationEventArgs;
		}

		#endregion

	}

	#endregion
}
