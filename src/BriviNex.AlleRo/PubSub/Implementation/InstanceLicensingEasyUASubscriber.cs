using System;
using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Widgets.Licensing;
using BriviNex.Easy.Internal;
using BriviNex.EasyOpc.UA.PubSub.ComTypes;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;

namespace BriviNex.EasyOpc.UA.PubSub.Implementation;

/// <summary>
/// A class that is used as a base class for an AlleRo Subscriber that implements instance-specific licensing
/// in front of inner (enclosed) subscriber provided in constructor.
/// </summary>
internal class InstanceLicensingEasyUASubscriber : LicensingEasyUASubscriber, ILicenseInfoProvider
{
	// Public Properties

	/// <summary>
	/// Instance of .NET class (<c>EasyUASubscriberCore</c>) for which license is checked.
	/// </summary>
	[NotNull]
	public EasyUASubscriberCore Instance { get; }

	/// <summary>
	/// The licence info is read for the licensing context of the wrapped instance.
	/// </summary>
	[Description("Provides dictionary of license data fields and their values.")]
	[Editor("BriviNex.BaseLib.Forms.Design.ReadOnlyDictionaryPropertyGridFormEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	public StringObjectDictionary? LicenseInfo => this.CommonLicensing.GetLicenseInfo(((ILicensingContextHolder)this.Instance).Context);

	// Public Constructors

	// Only forwarding constructor.
	public InstanceLicensingEasyUASubscriber([NotNull] IEasyUASubscriber innerSubscriber,
		[NotNull] EasyUASubscriberCore instance)
		: base(innerSubscriber.PassThroughNonNull(nameof(innerSubscriber)))
	{
		this.Instance = instance;

		// The COM interface licence is checked at most once, on first need, and the result is kept
		// for the life of the wrapper. A later licence change is not seen by this check.
		this._lazyComInterfaceLicensingException = new Lazy<LicensingException?>(
			() =>
			{
				var licensingException = this.TryCheckComInterfaceLicense();
				// The exception is frozen before it is cached, because the same object is handed
				// out on every later check.
				return licensingException?.Freeze(); // frozen once
			});
	}

	// ReSharper disable UnusedMember.Local
	// ReSharper disable UnusedParameter.Local
	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	// ReSharper restore UnusedMember.Local
	// ReSharper restore UnusedParameter.Local

	// Protected Methods

	/// <summary>
	/// Returns a <see cref="LicensingException"/> if the license check fails.
	/// </summary>
	[CanBeNull]
	protected override LicensingException? TryCheckLicense()
	{
		// The common licence check comes first; the COM option is checked only if it passes.
		var context = ((ILicensingContextHolder)this.Instance).Context;
		var licensingException = this.CommonLicensing.TryCheckLicenseValidity(this.Instance, context);
		if (licensingException is not null)
			return licensingException;

		// Additional license requirements for the COM object
		var isComImplementationNeededForThisInstance = context.ContextTypes.Contains(typeof(_EasyUASubscriber));
		// The COM option is required only when the licensing context includes the COM type.
		if (isComImplementationNeededForThisInstance)
		{
			var comInterfaceLicensingException = this._lazyComInterfaceLicensingException.Value;
			if (comInterfaceLicensingException is not null)
				return comInterfaceLicensingException;
		}

		return null;
	}

	/// <summary>
	/// Returns a <see cref="LicensingException"/> if the license check fails.
	/// </summary>
	[CanBeNull]
	protected override LicensingException? TryCheckLicenseOption([NotNull] string optionName)
	{
		// This check is not cached, unlike the COM one; it runs on every call.
		return EasyOpcCapabilities.Current.TryValidateLicenseOption(typeof(EasyUASubscriberCore), this.Instance,
			optionName,
			$"License for option '{optionName}' of '{nameof(EasyUASubscriberCore)}' is not granted. Obtain and install proper license to resolve this error.",
			"{3F1ECAD5}");
	}

	// IServiceProvider implementation (override from the base class)

	protected override object? GetService(Type serviceType, bool isRequired)
	{
		// ILicenseInfoProvider is answered here; every other type falls back to the base chain.
		if (serviceType == typeof(ILicenseInfoProvider))
			return this;

		return base.GetService(serviceType, isRequired);
	}

	// Private methods

	[CanBeNull]
	private LicensingException? TryCheckComInterfaceLicense()
	{
		// The runtime type of the instance is used, so a derived type is checked under its own
		// name.
		return EasyOpcCapabilities.Current.TryValidateLicenseOption(((object)this.Instance).GetType(), this.Instance,
			"ComInterface",
			"License for COM interface is not granted. Obtain and install proper license to resolve this error.",
			"{90A135CD}");
	}

	// Private Fields

	[NotNull]
	private readonly Lazy<LicensingException?> _lazyComInterfaceLicensingException;
}
