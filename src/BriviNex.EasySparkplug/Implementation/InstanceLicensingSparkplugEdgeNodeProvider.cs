using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasySparkplug.OperationModel;
using BriviNex.Easy.Internal;

using SparkplugNet.Core.Enumerations;
using SparkplugNet.Core.Node;
using SparkplugNet.VersionB.Data;

using System;
using System.ComponentModel;

namespace BriviNex.EasySparkplug.Implementation
{
	#region // Wrappers

	/// <summary>
	/// Wrapper of <see cref="ISparkplugEdgeNodeProvider"/> for the purpose of providing a single licensing instance of the underlying <see cref="EasySparkplugEdgeNodeCore"/> via <see cref="ILicenseInfoProvider"/>.
	/// </summary>
	internal class InstanceLicensingSparkplugEdgeNodeProvider : ForwardingSparkplugEdgeNodeProvider, ILicenseInfoProvider
	{
		/// <summary>
		/// The common licensing instance per each <see cref="EasySparkplugEdgeNodeCore"/>.
		/// </summary>
		[NotNull]
		protected ICommonLicensing CommonLicensing { get; } = Easy.Internal.EasySparkplug.Provider.CommonLicensingProvider.GetCommonLicensing(
			Easy.Internal.EasySparkplug.Provider.ResolvedLicensingComponentName,
			new[] {"Multipurpose"},
			"EasySparkplugEdgeNode", EasySparkplugEdgeNodeCore.SharedServiceProvider);

		/// <summary>
		/// Constructor.
		/// </summary> 
		/// <param name="edgeNodeProvider">Underlying edge node client provider.</param>
		/// <param name="instance">The <see cref="EasySparkplugEdgeNodeCore"/> instance to be ultimately license-checked.</param>
		public InstanceLicensingSparkplugEdgeNodeProvider([NotNull] ISparkplugEdgeNodeProvider edgeNodeProvider,
			[NotNull] EasySparkplugEdgeNodeCore instance) : base(Check.PassThroughNonNull(edgeNodeProvider, nameof(edgeNodeProvider)))
		{
			// Licensing is started and activated before any check runs, because the constructor's
			// own check below depends on it.
			CommonLicensing.Start();
			CommonLicensing.ActivateLicenses();

			// Instance must be assigned before TryCheckLicense runs, since the check reads
			// Instance.Context.
			Instance = instance;

			// Run the license check right away, so that license problems are signalled at the proper time.
			ObjectUtilities.Ignore(TryCheckLicense());
		}

		/// <summary>
		/// The <see cref="EasySparkplugEdgeNodeCore"/> instance to which license-checking is provided.
		/// </summary>
		[NotNull]
		public EasySparkplugEdgeNodeCore Instance { get; }


		#region // ILicenseInfoProvider

		/// <summary>
		/// Provides dictionary of license data fields and their values.
		/// </summary>
		[Description("Provides dictionary of license data fields and their values.")]
		public StringObjectDictionary LicenseInfo => CommonLicensing.GetLicenseInfo(Instance.Context);

		#endregion


		#region // IServiceProvider

		/// <summary>
		/// Returns the service object of the specified type.
		/// </summary>
		/// <param name="serviceType">An object that specifies the service type.</param>
		[CanBeNull]
		public override object GetService(Type serviceType)
		{
			// This wrapper answers for ILicenseInfoProvider itself, so the license info reflects
			// this instance rather than whatever the inner provider would return.
			if (serviceType == typeof(ILicenseInfoProvider))
				return this;

			// Every other service type is left to the forwarding base class.
			return base.GetService(serviceType);
		}

		#endregion


		#region // ISparkplugEdgeNodeProvider

		/// <summary>
		/// Publishes node or device metric data.
		/// </summary>
		/// <param name="deviceId">The unique identifier for the device.</param>
		/// <param name="payload">Payload data.</param>
		/// <param name="lastDataOnly">If true, only the most recently messages of a particular publishing node are stored per metric, device or node.</param>
		/// <param name="metricIdentificationMode">Metric identification mode.</param>
		public override Exception PublishData(string deviceId, SparkplugPayload payload, bool lastDataOnly,
			SparkplugMetricIdentificationMode metricIdentificationMode)
		{
			// A failed license check is returned as the result, so nothing reaches the inner
			// provider and the caller gets the licensing exception instead of a publish.
			Exception exception = TryCheckLicense();
			if (exception != null)
				return exception;
			return base.PublishData(deviceId, payload, lastDataOnly, metricIdentificationMode);
		}

		/// <summary>
		/// Publishes device metadata.
		/// </summary>
		/// <param name="deviceId">The unique identifier for the device.</param>
		/// <param name="payload">Payload data.</param>
		public override Exception PublishDeviceBirth(string deviceId, SparkplugPayload payload)
		{
			// As with data publishing, a failed check returns the exception and the birth is never
			// forwarded.
			Exception exception = TryCheckLicense();
			if (exception != null)
				return exception;
			return base.PublishDeviceBirth(deviceId, payload);
		}

		/// <summary>
		/// Publishes device death.
		/// </summary>
		/// <param name="deviceId">The unique identifier for the device.</param>
		public override Exception PublishDeviceDeath(string deviceId)
		{
			// The death message is also gated by the license, so an unlicensed instance publishes
			// nothing at all.
			Exception exception = TryCheckLicense();
			if (exception != null)
				return exception;
			return base.PublishDeviceDeath(deviceId);
		}

		/// <summary>
		/// Publish node metadata.
		/// </summary>
		/// <param name="payload">Payload data.</param>
		public override Exception PublishNodeBirth(SparkplugPayload payload)
		{
			// Node birth is gated like the other publishes, with the licensing exception returned
			// in place of the inner result.
			Exception exception = TryCheckLicense();
			if (exception != null)
				return exception;
			return base.PublishNodeBirth(payload);
		}

		/// <summary>
		/// Occurs when a metric commanded has been received.
		/// </summary>
		/// <param name="componentType">Type of component for which notification is processed (edge node or its device).</param>
		/// <param name="deviceId">The unique identifier for the device.</param>
		/// <param name="metricName">Name of the metric that comes with the notified command.</param>
		/// <param name="metricData">Metric data that come with the notified command.</param>
		protected override void OnCommandMetric(SparkplugComponentTypes componentType, string deviceId,
			string metricName, SparkplugMetricData metricData)
		{
			// There is no result to carry an error back, so when the license fails the command is
			// simply dropped and never reaches base handling.
			if (TryCheckLicense() != null)
				return;
			base.OnCommandMetric(componentType, deviceId, metricName, metricData);
		}

		/// <summary>
		/// Occurs when a payload commanded has been received.
		/// </summary>
		/// <param name="componentType">Type of component for which notification is processed (edge node or its device).</param>
		/// <param name="deviceId">The unique identifier for the device.</param>
		/// <param name="payload">The SparkplugNet-provided payload that comes with the notified command.</param>
		protected override void OnCommandPayload(SparkplugComponentTypes componentType, string deviceId, SparkplugPayload payload)
		{
			// When the license fails the payload command is dropped without notice, the same way
			// as metric commands.
			if (TryCheckLicense() != null)
				return;
			base.OnCommandPayload(componentType, deviceId, payload);
		}

		#endregion



		#region // Non-public methods

		/// <summary>
		/// Performs license check of the edge node wrapper instance.
		/// </summary>
		[CanBeNull]
		protected LicensingException TryCheckLicense()
		{
			// The check is always made against the wrapped core instance and its current context,
			// not against this wrapper.
			LicensingContext licensingContext = Instance.Context;
			return CommonLicensing.TryCheckLicenseValidity(Instance, licensingContext);
		}

		#endregion

	}

	#endregion
}
