/*
 * Defines the license capabilities object for the EasyOpc component and the option names that a
 * license can grant. A single shared instance, Current, is built over an EasyOpcLicenseProvider,
 * which requests licensing for the "Multipurpose" license ID. CurrentWithExcelOption refers to
 * that same instance. EasyOpcLicensing gives special treatment to four of the option names.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets.Licensing;

namespace BriviNex.EasyOpc
{
    [InheritTesters(false)]
    internal sealed class EasyOpcCapabilities : LicenseCapabilities
    {
        /// <summary>
        /// Static fields initialize in textual order, so this field must stay above Current. If it
        /// were moved below, Current would pass a null provider to the constructor's null check.
        /// </summary>
        [NotNull]
        private static readonly EasyOpcLicenseProvider LicenseProvider = new EasyOpcLicenseProvider();

        [NotNull]
        public static readonly EasyOpcCapabilities Current = new EasyOpcCapabilities(LicenseProvider);

        /// <summary>
        /// This is the same object as Current, not a separate instance built over
        /// EasyOpcLicenseProviderWithExcelOption, so it also requests only the "Multipurpose"
        /// license ID.
        /// </summary>
        [NotNull]
        public static readonly EasyOpcCapabilities CurrentWithExcelOption = Current;


        public const string EditionEnterpriseLicenseOption = "Edition.Enterprise";
        public const string EditionProfessionalLicenseOption = "Edition.Professional";
        public const string EditionUltimateLicenseOption = "Edition.Ultimate";

        /// <summary>
        /// EasyOpcLicensing.ValidateOptionName compares its optionName argument against four of
        /// these names: BrowsingDialogs, EasyAEClient, EasyDAClient and EasyUAClient.
        /// </summary>
        public const string BrowsingControlsLicenseOption = "BrowsingControls";
        public const string BrowsingDialogsLicenseOption = "BrowsingDialogs";
        public const string CallMethodLicenseOption = "CallMethod";
        public const string Connectivity2LicenseOption = "Connectivity2";
        public const string ConnectivityExplorerLicenseOption = "ConnectivityExplorer";
        public const string ComInterfaceLicenseOption = "ComInterface";
        public const string DiscoverLicenseOption = "Discover";
        public const string EasyAEClientLicenseOption = "EasyAEClient";
        public const string EasyDAClientLicenseOption = "EasyDAClient";
        public const string EasyUAAlarmsAndConditionsClientLicenseOption = "EasyUAAlarmsAndConditionsClient";
        public const string EasyUACertificateManagementClientLicenseOption = "EasyUACertificateManagementClient";
        public const string EasyUAClientLicenseOption = "EasyUAClient";
        public const string EasyUAFileTransferClientLicenseOption = "EasyUAFileTransferClient";
        public const string EasyUAGlobalDiscoveryClientLicenseOption = "EasyUAGlobalDiscoveryClient";
        public const string EasyUAPubSubConfigurationClientLicenseOption = "EasyUAPubSubConfigurationClient";
        public const string EasyUASubscriberLicenseOption = "EasyUASubscriber";
        public const string LiveBindingLicenseOption = "LiveBinding";
        public const string LiveMappingLicenseOption = "LiveMapping";
        public const string OpcComLicenseOption = "OpcCom";
        public const string OpcUnknownLicenseOption = "OpcUnknown";
        public const string OpcXmlLicenseOption = "OpcXml";
        public const string ReactiveLicenseOption = "Reactive";
        public const string RtdServerLicenseOption = "RtdServer";
        public const string StreamInsightLicenseOption = "StreamInsight";
        public const string SubscribeMonitoredItemLicenseOption = "SubscribeMonitoredItem";
        public const string UAComplexDataLicenseOption = "UAComplexData";



        /// <summary>
        /// The constructor is private, so Current is the only instance. The provider is
        /// null-checked before the base class receives it.
        /// </summary>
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
