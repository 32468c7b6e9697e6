/*
 * Provides two shared capability objects, one backed by the plain license provider and one by the
 * provider that also requests the Excel product option. It also defines the option names that
 * EasyOpcLicensing.ValidateOptionName switches on. The constructor is private, so these two static
 * instances are the only ones.
 */
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Widgets.Licensing;

namespace BriviNex.EasyOpc.Internal
{
	/// <summary>
	/// Specializes <see cref="LicenseCapabilities"/> for BriviNex EasyOPC.
	/// </summary>
	/// <exclude/>
	[BriviNex.BaseLib.Testing.InheritTesters(false)]
	[SuppressMessage("ReSharper", "InconsistentNaming", Justification = "Backwards compatibility")]
	internal sealed class EasyOpcCapabilities : LicenseCapabilities
	{
		/// <summary>
		/// These strings are matched verbatim against option names, so changing a value changes
		/// which option a check looks for.
		/// </summary>
		public const string BrowsingControlsLicenseOption = "BrowsingControls";
		public const string BrowsingDialogsLicenseOption = "BrowsingDialogs";
		public const string CallMethodLicenseOption = "CallMethod";
		public const string Connectivity2LicenseOption = "Connectivity2";
		public const string ConnectivityExplorerLicenseOption = "ConnectivityExplorer";
		public const string ComInterfaceLicenseOption = "ComInterface";
		public const string DiscoverLicenseOption = "Discover";
		public const string LiveBindingLicenseOption = "LiveBinding";
		public const string LiveMappingLicenseOption = "LiveMapping";
		public const string EasyDAClientLicenseOption = "EasyDAClient";
		public const string EasyAEClientLicenseOption = "EasyAEClient";
		public const string EasyUAAlarmsAndConditionsClientLicenseOption = "EasyUAAlarmsAndConditionsClient";
		public const string EasyUACertificateManagementClientLicenseOption = "EasyUACertificateManagementClient";
		public const string EasyUAClientLicenseOption = "EasyUAClient";
		public const string EasyUAGlobalDiscoveryClientLicenseOption = "EasyUAGlobalDiscoveryClient";
		public const string EasyUAFileTransferClientLicenseOption = "EasyUAFileTransferClient";
		public const string EasyUAPubSubConfigurationClientLicenseOption = "EasyUAPubSubConfigurationClient";
		public const string EasyUASubscriberLicenseOption = "EasyUASubscriber";
		public const string OpcComLicenseOption = "OpcCom";
		public const string OpcUnknownLicenseOption = "OpcUnknown";
		public const string OpcXmlLicenseOption = "OpcXml";
		public const string ReactiveLicenseOption = "Reactive";
		public const string RtdServerLicenseOption = "RtdServer";
		public const string SubscribeMonitoredItemLicenseOption = "SubscribeMonitoredItem";
		public const string UAComplexDataLicenseOption = "UAComplexData";
		public const string EditionProfessionalLicenseOption = "Edition.Professional";
		public const string EditionEnterpriseLicenseOption = "Edition.Enterprise";
		public const string EditionUltimateLicenseOption = "Edition.Ultimate";

		/// <summary>
		/// The provider fields must stay above Current and CurrentWithExcelOption, because static
		/// initializers run in textual order and moving them below would pass null to the
		/// constructor.
		/// </summary>
		[NotNull]
		private static readonly EasyOpcLicenseProvider LicenseProvider = new EasyOpcLicenseProvider();

		[NotNull]
		private static readonly EasyOpcLicenseProviderWithExcelOption LicenseProviderWithExcelOption = new EasyOpcLicenseProviderWithExcelOption();

		/// <summary>
		/// Backed by the license ID list {"Multipurpose"}, while CurrentWithExcelOption adds
		/// Easy.PRODUCT_OPTION_EXCEL as a second ID, so the two map to separate entries in the Easy
		/// cache.
		/// </summary>
		[NotNull]
		public static readonly EasyOpcCapabilities Current = new EasyOpcCapabilities(LicenseProvider);

		[NotNull]
		public static readonly EasyOpcCapabilities CurrentWithExcelOption = new EasyOpcCapabilities(LicenseProviderWithExcelOption);

		private EasyOpcCapabilities([NotNull] LicensingLicenseProvider licenseProvider)
			: base(Check.PassThroughNonNull(licenseProvider, nameof(licenseProvider)))
		{
		}

		[UsedImplicitly]
		private static void ClassInvariant()
		{
		}
	}
}
