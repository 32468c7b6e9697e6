using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets.Licensing;

namespace BriviNex.EasyOpc.Internal
{
    /// <summary>
    /// Exposes capabilities of the OPC classic client components
    /// for use by testing, registering, diagnostics etc.
    /// </summary>
    // Internals
    [CLSCompliant(true), InheritTesters(false)]
    [ComVisible(false)]
    public sealed class EasyOpcCapabilities : LicenseCapabilities
    {
        // ReSharper disable InconsistentNaming

        /// <summary>
        /// License option name for EasyOPCComponents BrowsingControls product.
        /// </summary>
        public const string BrowsingControlsLicenseOption = "BrowsingControls";

        /// <summary>
        /// License option name for EasyOPCComponents BrowsingDialogs product.
        /// </summary>
        public const string BrowsingDialogsLicenseOption = "BrowsingDialogs";

        /// <summary>
        /// License option name for EasyOPCComponents CallMethod product.
        /// </summary>
        public const string CallMethodLicenseOption = "CallMethod";

        /// <summary>
        /// License option name for EasyOPCComponents Connectivity2 product.
        /// </summary>
        public const string Connectivity2LicenseOption = "Connectivity2";

        /// <summary>
        /// License option name for EasyOPCComponents ConnectivityExplorer product.
        /// </summary>
        public const string ConnectivityExplorerLicenseOption = "ConnectivityExplorer";

        /// <summary>
        /// License option name for COM interface package of EasyOPCComponents.
        /// </summary>
        public const string ComInterfaceLicenseOption = "ComInterface";

        /// <summary>
        /// License option name for Discover OPC*Net classes.
        /// </summary>
        public const string DiscoverLicenseOption = "Discover";

        /// <summary>
        /// License option name for EasyAE for OPC*Net classes.
        /// </summary>
        public const string EasyAEClientLicenseOption = "EasyAEClient";

        /// <summary>
        /// License option name for EasyDA for OPC*Net classes.
        // ReSharper disable once IdentifierTypo
        /// </summary>
        public const string EasyDAClientLicenseOption = "EasyDAClient";

        /// <summary>
        /// License option name for EasyUAAlarmsAndConditionsClient for OPC*Net classes.
        /// </summary>
        // ReSharper disable once IdentifierTypo
        public const string EasyUAAlarmsAndConditionsClientLicenseOption = "EasyUAAlarmsAndConditionsClient";

        /// <summary>
        /// License option name for EasyUACertificateManagementClient for OPC*Net classes.
        /// </summary>
        // ReSharper disable once IdentifierTypo
        public const string EasyUACertificateManagementClientLicenseOption = "EasyUACertificateManagementClient";

        /// <summary>
        /// License option name for EasyUAClient for OPC*Net classes.
        /// </summary>
        public const string EasyUAClientLicenseOption = "EasyUAClient";

        /// <summary>
        /// License option name for EasyUAFileTransferClient for OPC*Net classes.
        /// </summary>
        // ReSharper disable once IdentifierTypo
        public const string EasyUAFileTransferClientLicenseOption = "EasyUAFileTransferClient";

        /// <summary>
        /// License option name for EasyUAGlobalDiscoveryClient for OPC*Net classes.
        /// </summary>
        // ReSharper disable once IdentifierTypo
        public const string EasyUAGlobalDiscoveryClientLicenseOption = "EasyUAGlobalDiscoveryClient";

        /// <summary>
        /// License option name for EasyUAPubSubConfigurationClient for OPC*Net classes.
        /// </summary>
        // ReSharper disable once IdentifierTypo
        public const string EasyUAPubSubConfigurationClientLicenseOption = "EasyUAPubSubConfigurationClient";

        /// <summary>
        /// License option name for EasyUASubscriber for OPC*Net classes.
        /// </summary>
        // ReSharper disable once IdentifierTypo
        public const string EasyUASubscriberLicenseOption = "EasyUASubscriber";

        /// <summary>
        /// License option name for EasyUAServer for OPC*Net classes.
        /// </summary>
        // ReSharper disable once IdentifierTypo
        public const string EasyUAServerLicenseOption = "EasyUAServer";

        /// <summary>
        /// License option name for Enterprise edition of EasyOPCComponents.
        /// </summary>
        public const string EditionEnterpriseLicenseOption = "Edition.Enterprise";

        /// <summary>
        /// License option name for Professional edition of EasyOPCComponents.
        /// </summary>
        public const string EditionProfessionalLicenseOption = "Edition.Professional";

        /// <summary>
        /// License option name for Ultimate edition of EasyOPCComponents.
        /// </summary>
        public const string EditionUltimateLicenseOption = "Edition.Ultimate";

        /// <summary>
        /// License option name for LiveBinding product.
        /// </summary>
        public const string LiveBindingLicenseOption = "LiveBinding";

        /// <summary>
        /// License option name for LiveMapping product.
        /// </summary>
        public const string LiveMappingLicenseOption = "LiveMapping";

        /// <summary>
        /// License option name for OPC*Com classes.
        /// </summary>
        public const string OpcComLicenseOption = "OpcCom";

        /// <summary>
        /// License option name for OPC*Unknown classes.
        /// </summary>
        public const string OpcUnknownLicenseOption = "OpcUnknown";

        /// <summary>
        /// License option name for OPC*Xml classes.
        /// </summary>
        public const string OpcXmlLicenseOption = "OpcXml";

        /// <summary>
        /// License option name for Reactive OPC*Net classes.
        /// </summary>
        public const string ReactiveLicenseOption = "Reactive";

        /// <summary>
        /// License option name for EasyOPCComponents RtdServer product.
        /// </summary>
        public const string RtdServerLicenseOption = "RtdServer";

        /// <summary>
        /// License option name for EasyOPCComponents SubscribeMonitoredItem product.
        /// </summary>
        public const string SubscribeMonitoredItemLicenseOption = "SubscribeMonitoredItem";

        /// <summary>
        /// License option name for UAComplexData product.
        /// </summary>
        public const string UAComplexDataLicenseOption = "UAComplexData";

        // ReSharper restore InconsistentNaming


        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="licenseProvider"></param>
        private EasyOpcCapabilities([NotNull] LicensingLicenseProvider licenseProvider)
            : base(licenseProvider.PassThroughNonNull(nameof(licenseProvider)))
        {
        }

        #endregion


        #region Non-distributed internal methods

        /// <summary>
        ///    Validation of the interned state (class invariant).
        /// </summary>
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        #endregion


        #region Static Fields

        /// <summary>
        /// Declared before Current so that static initialization, which runs in textual order, has
        /// created the provider before Current's constructor receives it. If the two fields were
        /// swapped, Current would be constructed with a null provider, and the non-null check in
        /// the constructor would throw during type initialization. The provider resolves its
        /// licensing through Easy.Consumer, whose name stays null until someone sets it, and so
        /// defaults to QuickOPC. Because Current is static and read-only, every user of the
        /// capabilities in this process shares this one provider and its licensing state. A
        /// different component name can only take effect if WeakSetLicensingComponentName is called
        /// on Easy.Consumer before the licensing component name is first read.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly EasyOpcLicenseProvider LicenseProvider = new EasyOpcLicenseProvider();

        /// <summary>
        /// A shared instance of this class, representing the current OPC classic client components
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly EasyOpcCapabilities Current = new EasyOpcCapabilities(LicenseProvider);

        #endregion
    }
}
