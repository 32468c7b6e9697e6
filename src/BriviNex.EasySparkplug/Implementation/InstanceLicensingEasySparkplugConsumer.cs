using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Licensing;

using System;
using System.ComponentModel;


namespace BriviNex.EasySparkplug.Implementation
{
	#region // Wrappers

	/// <summary>
	/// Wrapper of <see cref="IEasySparkplugConsumer"/> for the purpose of providing a single licensing instance of the underlying <see cref="EasySparkplugConsumerCore"/> via <see cref="ILicenseInfoProvider"/>.
	/// </summary>
	internal class InstanceLicensingEasySparkplugConsumer : LicensingEasySparkplugConsumer, ILicenseInfoProvider
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="innerConsumer">Client which should be wrapped.</param>
		/// <param name="instance">The <see cref="EasySparkplugConsumerCore"/> instance to be ultimately license-checked.</param>
		public InstanceLicensingEasySparkplugConsumer([NotNull] IEasySparkplugConsumer innerConsumer, [NotNull] EasySparkplugConsumerCore instance)
			: base(Check.PassThroughNonNull(innerConsumer, nameof(innerConsumer)))
		{
			// Instance is only read lazily by the license check and the license info, so assigning
			// it after the base constructor has run is enough.
			Instance = instance;
		}

		/// <summary>
		/// The <see cref="EasySparkplugConsumerCore"/> instance to which license-checking is provided.
		/// </summary>
		[NotNull]
		public EasySparkplugConsumerCore Instance { get; }




		#region // ILicenseInfoProvider

		/// <summary>
		/// Provides dictionary of license data fields and their values.
		/// </summary>
		[Description("Provides dictionary of license data fields and their values.")]
		public StringObjectDictionary LicenseInfo => CommonLicensing.GetLicenseInfo(Instance.Context);

		#endregion

		#region // IEasySparkplugConsumer

		/// <summary>
		/// Returns the service object of the specified type.
		/// </summary>
		/// <param name="serviceType">An object that specifies the service type.</param>
		/// <param name="isRequired">True if the service is required.</param>
		protected override object GetService(Type serviceType, bool isRequired)
		{
			// License info is provided by this instance-specific wrapper, ahead of any inner
			// provider.
			if (serviceType == typeof(ILicenseInfoProvider))
				return this;
			// Required lookups for other types still go through the base class and may throw
			// there.
			return base.GetService(serviceType, isRequired);
		}
		#endregion


		#region // Non-public methods

		/// <summary>
		/// Performs license check of the consumer wrapper instance.
		/// </summary>
		protected override LicensingException TryCheckLicense()
		{
			// The check is made against the wrapped core instance and its current licensing
			// context.
			LicensingContext licensingContext = Instance.Context;
			return CommonLicensing.TryCheckLicenseValidity(Instance, licensingContext);
		}
		#endregion

	}

	#endregion
}
