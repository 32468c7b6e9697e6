using JetBrains.Annotations;

using BriviNex.BaseLib;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.OperationModel;
using BriviNex.Easy.Internal;
using BriviNex.EasySparkplug.OperationModel;

using System;

namespace BriviNex.EasySparkplug.Implementation
{
	#region // Base classes

	/// <summary>
	/// Type of "licensing" components, which add license checking to an underlying component.
	/// </summary>
	internal abstract class LicensingEasySparkplugConsumer : ForwardingEasySparkplugConsumer
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="innerConsumer">Inner consumer.</param>
		protected LicensingEasySparkplugConsumer([NotNull] IEasySparkplugConsumer innerConsumer)
			: base(Check.PassThroughNonNull(innerConsumer, nameof(innerConsumer)))
		{
			// The property initializer runs before the constructor body, so CommonLicensing is
			// already set when Start is called.
			CommonLicensing.Start();
			CommonLicensing.ActivateLicenses();
		}

		/// <summary>
		/// Common licensing instance per each consumer.
		/// </summary>
		[NotNull]
		protected ICommonLicensing CommonLicensing { get; } = Easy.Internal.EasySparkplug.Consumer.CommonLicensingProvider.GetCommonLicensing(
				Easy.Internal.EasySparkplug.Consumer.ResolvedLicensingComponentName,
				new[] {"Multipurpose"},
				"EasySparkplugConsumer", EasySparkplugConsumerCore.SharedServiceProvider);

		/// <summary>
		/// Performs license check of the consumer wrapper instance.
		/// </summary>
		[CanBeNull]
		protected abstract LicensingException TryCheckLicense();

		/// <summary>
		/// Returns specified event args instance that has valid null arguments of its value properties
		/// but retains the valid subscription handle.
		/// </summary>
		/// <param name="eventArgs">Original event args.</param>
		/// <param name="exception">Exception to use as its Exception property.</param>
		[NotNull]
		private static EasySparkplugMetricNotificationEventArgs InvalidateEventArgs(
			[NotNull] EasySparkplugMetricNotificationEventArgs eventArgs, [NotNull] Exception exception)
		{
			// A copy keeps the subscription handle and arguments while dropping the data; the
			// original args from the inner consumer are left untouched.
			eventArgs = new EasySparkplugMetricNotificationEventArgs(eventArgs)
			{
				Exception = exception,
				Metadata = null,
				MetricData = null,
				MetricName = string.Empty
			};
			return eventArgs;
		}

		/// <summary>
		/// Returns specified event args instance that has valid null arguments of its value properties
		/// but retains the valid subscription handle.
		/// </summary>
		/// <param name="eventArgs">Original event args.</param>
		/// <param name="exception">Exception to use as its Exception property.</param>
		[NotNull]
		private static EasySparkplugPayloadNotificationEventArgs InvalidateEventArgs(
			[NotNull] EasySparkplugPayloadNotificationEventArgs eventArgs, [NotNull] Exception exception)
		{
			// The copy keeps the subscription identity, and only the payload is removed and
			// replaced by the exception.
			eventArgs = new EasySparkplugPayloadNotificationEventArgs(eventArgs)
			{
				Exception = exception,
				Payload = null
			};
			return eventArgs;
		}

		/// <summary>
		/// On inner consumer metric notification.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="metricNotificationEventArgs">The metric notification event arguments.</param>
		/// <remarks>
		/// Check the license, and mask the notifications with its error if needed.
		/// </remarks>
		protected override void InnerConsumerOnMetricNotification(object sender, EasySparkplugMetricNotificationEventArgs metricNotificationEventArgs)
		{
			// When the license fails, the notification is still delivered but with its data
			// masked, so subscribers see the licensing error on their own handle.
			Exception e = TryCheckLicense();
			if (e != null)
			{
				metricNotificationEventArgs = InvalidateEventArgs(metricNotificationEventArgs, e);
			}

			// The base class raises the event, so every subscriber gets either the real data or
			// the masked copy, never nothing.
			base.InnerConsumerOnMetricNotification(sender, metricNotificationEventArgs);
		}

		/// <summary>
		/// On inner consumer payload notification.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="payloadNotificationEventArgs">The payload notification event arguments.</param>
		protected override void InnerConsumerOnPayloadNotification(object sender, EasySparkplugPayloadNotificationEventArgs payloadNotificationEventArgs)
		{
			// Payload notifications are masked the same way when the license fails.
			Exception e = TryCheckLicense();
			if (e != null)
			{
				payloadNotificationEventArgs = InvalidateEventArgs(payloadNotificationEventArgs, e);
			}

			base.InnerConsumerOnPayloadNotification(sender, payloadNotificationEventArgs);
		}

		/// <summary>
		/// Publishes the specified SparkplugPayload.
		/// </summary>
		/// <param name="payloadPublicationArguments">Arguments describing the SparkplugPayload publication to be executed.</param>
		public override void PublishPayload(SparkplugPayloadPublicationArguments payloadPublicationArguments)
		{
			// Unlike notifications, a failed license check on publish throws, and nothing reaches
			// the inner consumer.
			Exception e = TryCheckLicense();
			if (e != null)
			{
				// The licensing error is wrapped in a SparkplugException, so callers deal with a
				// single exception type.
				throw SparkplugException.Create(e);
			}

			base.PublishPayload(payloadPublicationArguments);
		}
	}

	#endregion
}
