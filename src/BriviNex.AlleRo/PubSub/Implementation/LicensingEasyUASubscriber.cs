using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Licensing;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;

namespace BriviNex.EasyOpc.UA.PubSub.Implementation;

/// <summary>
/// Every data set message that flows back through this layer is checked against the licence.
/// </summary>
[Designable(false)]
internal abstract class LicensingEasyUASubscriber : DelegatingEasyUASubscriber
{
	#region Implementation of DelegatingEasyUASubscriber

	/// <summary>
	/// Returns a <see cref="LicensingException"/> if the license check fails.
	/// </summary>
	/// <remarks><para>Needs to be overridden.</para></remarks>
	[CanBeNull]
	protected abstract LicensingException? TryCheckLicense();

	/// <summary>
	/// Returns a <see cref="LicensingException"/> if the license check fails.
	/// </summary>
	/// <remarks><para>Needs to be overridden.</para></remarks>
	[CanBeNull]
	protected abstract LicensingException? TryCheckLicenseOption([NotNull] string optionName);

	/// <summary>
	/// Gets an <see cref="ICommonLicensing" /> that manages licenses for the entire BriviNexKit, not specific instances.
	/// </summary>
	[NotNull]
	protected ICommonLicensing CommonLicensing { get; } = Easy.Internal.EasyOpc.Consumer.CommonLicensingProvider.GetCommonLicensing(Easy.Internal.EasyOpc.Consumer.ResolvedLicensingComponentName,
		new[] { "Multipurpose" }, "EasyUASubscriber&&Reactive", EasyUASubscriberCore.SharedServiceProvider);

	/// <summary>
	/// Constructor.
	/// </summary>
	protected LicensingEasyUASubscriber([NotNull] IEasyUASubscriber innerSubscriber)
		: base(innerSubscriber.PassThroughNonNull(nameof(innerSubscriber)))
	{
		// Start the internal mechanism that manages licenses.
		this.CommonLicensing.Start();
		// No overrides desired
		this.CommonLicensing.ActivateLicenses();
	}

	/// <summary>
	/// Replaces event arguments with event arguments that will invalidate the original request and carry a general error message.
	/// </summary>
	[NotNull]
	private static EasyUADataSetMessageEventArgs InvalidateEventArgs(
		[NotNull] EasyUADataSetMessageEventArgs eventArgs, [NotNull] Exception exception)
	{
		// A new args object is built from the original, so the caller's object is never changed.
		// The data and the resolved descriptor are cleared so no payload passes with the error.
		eventArgs = new EasyUADataSetMessageEventArgs(eventArgs)
		{
			Exception = exception, DataSetData = null, ResolvedDataSetSubscriptionDescriptor = null,
		};
		return eventArgs;
	}

	/// <summary>
	/// Descriptor transformation is declared unable to fail, so the licence check is made only on
	/// messages flowing back.
	/// </summary>
	protected override bool DataSetSubscriptionDescriptorTransformationCanFail => false;

	// Instance-specific licensing works on transforming back!
	protected override bool DoesTransformBackDataSetMessageEventArgsExceptArguments => true;

	// Instance-specific licensing works on transforming back!
	protected override EasyUADataSetMessageEventArgs TransformBackDataSetMessageEventArgsExceptArguments(
		EasyUADataSetMessageEventArgs dataSetMessageEventArgs)
	{
		// The licence is checked once per incoming message, so a licence that becomes invalid
		// takes effect on the next message.
		var licensingException = this.TryCheckLicense();
		if (licensingException is not null)
			dataSetMessageEventArgs = InvalidateEventArgs(dataSetMessageEventArgs, licensingException);

		return dataSetMessageEventArgs;
	}
	#endregion

	// ReSharper disable UnusedMember.Local
	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}
	// ReSharper restore UnusedMember.Local
}
