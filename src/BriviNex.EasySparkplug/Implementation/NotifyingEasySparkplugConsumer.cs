using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComponentModel.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Transformation;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasySparkplug.OperationModel;

using System;


namespace BriviNex.EasySparkplug.Implementation
{
	#region // Base classes

	/// <summary>
	/// Class providing notification via a <see cref="NotifyingWidget"/> (typically for the MainThread notification method).
	/// </summary>
	internal class NotifyingEasySparkplugConsumer : DelegatingEasySparkplugConsumer
	{
		/// <summary>
		/// Notification-providing widget.
		/// </summary>
		[NotNull]
		private readonly NotifyingWidget _notifyingWidget;


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="innerClient">Inner client.</param>
		/// <param name="notifyingWidget">Notification-providing widget.</param>
		public NotifyingEasySparkplugConsumer([NotNull] IEasySparkplugConsumer innerClient, [NotNull] NotifyingWidget notifyingWidget)
			: base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
		{
			// All notification dispatch for this consumer goes through this widget.
			_notifyingWidget = notifyingWidget;
		}

		/// <summary>
		/// Returns the service object of the specified type.
		/// </summary>
		/// <param name="serviceType">An object that specifies the service type.</param>
		/// <param name="isRequired">True if the service is required.</param>
		protected override object GetService(Type serviceType, bool isRequired)
		{
			// The wrapper itself serves as the IComponentNotify, which the transformed interface
			// factory below is handed.
			if (serviceType == typeof(IComponentNotify))
				return this;

			// Not of services for which we provide this decorator?
			object inner = base.GetService(serviceType, isRequired);
			// A null inner service is returned as is, so the factory below always receives an
			// object to wrap.
			if (inner == null)
				return null;

			// When the factory cannot wrap the service type and returns null, the inner service is
			// returned unwrapped.
			return AttributeBasedTransformedInterfaceFactory.Instance.Create(serviceType, new[] {serviceType}, typeof(IComponentNotify),
				inner, _notifyingWidget, this) ?? inner;
		}

		/// <summary>
		/// Submits an event to an event handler.
		/// </summary>
		/// <param name="metricNotificationEventHandler">Event handler for the event.</param>
		/// <param name="metricNotificationEventArgs">Event data.</param>
		protected override void InvokeMetricNotificationEventHandler(EasySparkplugMetricNotificationEventHandler metricNotificationEventHandler,
			EasySparkplugMetricNotificationEventArgs metricNotificationEventArgs)
		{
			// A null handler is passed on to the widget rather than skipped, so the widget decides
			// what to do with it; the handler is adapted to EventHandler form.
			_notifyingWidget.Raise(metricNotificationEventHandler == null ? null : new EventHandler<EasySparkplugMetricNotificationEventArgs>(metricNotificationEventHandler.Invoke), metricNotificationEventArgs);
		}

		/// <summary>
		/// Submits an event to an event handler.
		/// </summary>
		/// <param name="payloadNotificationEventHandler">Event handler for the event.</param>
		/// <param name="payloadNotificationEventArgs">Event data.</param>
		protected override void InvokePayloadNotificationEventHandler(EasySparkplugPayloadNotificationEventHandler payloadNotificationEventHandler,
			EasySparkplugPayloadNotificationEventArgs payloadNotificationEventArgs)
		{
			// A null handler is passed to the widget in the same way, and the payload handler is
			// adapted to EventHandler form.
			_notifyingWidget.Raise(payloadNotificationEventHandler == null ? null : new EventHandler<EasySparkplugPayloadNotificationEventArgs>(payloadNotificationEventHandler.Invoke), payloadNotificationEventArgs);
		}
	}

	#endregion
}
