using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Licensing;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.Internal
{
    /// <summary>
    /// OPC classic client easy-design support.
    /// </summary>
    // Internals
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class Easy
    {
        // === Associated with Assembly ===

        #region Constants

        // ReSharper disable InconsistentNaming

        /// <summary>
        /// Specifies the name of the company who creates the component library.
        /// </summary>
        public const string EASYOPC_COMPANY_NAME = "BriviNex";

        /// <summary>
        /// Passed as the first argument to every CommonLicensing built through
        /// EasyOpcLicensingBase, so ExcelConnector, OPCWizard and QuickOPC licensing all share this
        /// one value. Changing it affects all three components at once.
        /// </summary>
        public const string EASYOPC_SECRET_BASE = "SECRET_BASE_PLACEHOLDER";

        /// <summary>
        /// Sets a limit to the trial run time of the product, in milliseconds.
        /// </summary>
        /// <remarks>
        /// If the component library exceeds this amount of time during a single run of the client program,
        /// it will not work anymore until the client program is restarted.
        /// </remarks>
        // ReSharper disable InconsistentNaming
        [CLSCompliant(false)]
        public const uint EASYOPC_TRIAL_RUN_TIME_LIMIT = 30U * 60 * 1000;

        /// <summary>
        /// How many days after installation the component library will allow evaluation use.
        /// </summary>
        public const int EASYOPC_TRIAL_VALIDITY = 397;

        /// <summary>
        /// Specifies the version number (revision) of the component library.
        /// The version number behaves like a revision number, where any change in the produced code means
        /// the revision has been incremented.
        /// </summary>
        /// <remarks>
        /// The version number can be used together with the Version property.
        /// The Version property contains a status string like "Beta 1",
        /// and the VersionNumber contains a number suitable for runtime checking.
        /// </remarks>
        [CLSCompliant(false)]
        public const uint EASYOPC_VERSION_NUMBER = 582;

        /// <summary>
        /// Release year of the component library.
        /// </summary>
        public const int EASY_RELEASE_DATE_YEAR = 2025;

        /// <summary>
        /// Release month of the component library.
        /// </summary>
        public const int EASY_RELEASE_DATE_MONTH = 4;

        /// <summary>
        /// Release day of the component library.
        /// </summary>
        public const int EASY_RELEASE_DATE_DAY = 25;

        /// <summary>
        /// Name of the licensing component to be named by Excel Connector.
        /// </summary>
        public const string EXCELCONNECTOR_LICENSING_COMPONENT_NAME = "ExcelConnector";

        /// <summary>
        /// Serial number of the trial license under which the component library will
        /// license ExcelConnector.
        /// </summary>
        [CLSCompliant(false)]
        public const uint EXCELCONNECTOR_TRIAL_LICENSE_SERIAL_NUMBER = 1111111121;

        /// <summary>
        /// How many RTD topics can be used when running under an evaluation license. Other RTD topics will be skipped.
        /// This number may be enlarged externally, for example by a special run-time dependent facility.
        /// </summary>
        [CLSCompliant(false)]
        public const uint EXCELCONNECTOR_TRIAL_RTD_TOPIC_COUNT_LIMIT = 15;

        /// <summary>
        /// Name of the license definition field specifying the RTD topic count limit.
        /// </summary>
        public const string LDF_RTD_TOPIC_COUNT_LIMIT = "RtdTopicCountLimit";

        /// <summary>
        /// Name of the licensing component to be named by OPCWizard.
        /// </summary>
        public const string OPCWIZARD_LICENSING_COMPONENT_NAME = "OPCWizard";

        /// <summary>
        /// Serial number of the trial license under which the component library will
        /// license OPCWizard.
        /// </summary>
        [CLSCompliant(false)]
        public const uint OPCWIZARD_TRIAL_LICENSE_SERIAL_NUMBER = 1111111122;

        /// <summary>
        /// Name of the licensing component to be named by QuickOPC.
        /// </summary>
        public const string QUICKOPC_LICENSING_COMPONENT_NAME = "QuickOPC";

        /// <summary>
        /// Serial number of the trial license under which the component library will
        /// license QuickOPC.
        /// </summary>
        [CLSCompliant(false)]
        public const uint QUICKOPC_TRIAL_LICENSE_SERIAL_NUMBER = 1111111120;

        // ReSharper restore InconsistentNaming

        #endregion


        #region Constructor and Destructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="licensingComponentName">Licensing component name to use.</param>
        // ReSharper disable once UnusedParameter.Local
        public Easy([CanBeNull] string licensingComponentName)
        {
            // Stored as given, and null is allowed. The fallback to QuickOPC happens later, on
            // first read of LicensingComponentName, so WeakSetLicensingComponentName can still
            // fill in a name before then.
            _licensingComponentName = licensingComponentName;
            // CreateCommonLicensing is handed over as the factory delegate. Which licensing class
            // gets built therefore depends on the component name the provider is asked for, not on
            // this instance's own name.
            CommonLicensingProvider = new CommonLicensingProvider(CreateCommonLicensing);
        }

        // ReSharper restore UnusedParameter.Local

        /// <summary>
        /// Instance for the consuming scenario.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly Easy Consumer = new Easy(null);

        /// <summary>
        /// Instance for the providing scenario.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly Easy Provider = new Easy(OPCWIZARD_LICENSING_COMPONENT_NAME);

        #endregion


        #region Properties

        /// <summary>
        /// The common licensing provider.
        /// </summary>
        [NotNull]
        public CommonLicensingProvider CommonLicensingProvider { get; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the licensing component name to be used by the calling component. If no name has been
        /// explicitly specified, the QuickOPC licensing component name is used.
        /// </summary>
        [NotNull]
        public string LicensingComponentName
        {
            get
            {
                // Once read, a null name is replaced for good by the QuickOPC name. Any later
                // WeakSetLicensingComponentName call then has no effect, because the field is no
                // longer null. Read order matters: setting the name weakly only works before the
                // first read.
                if (_licensingComponentName is null)
                    _licensingComponentName = QUICKOPC_LICENSING_COMPONENT_NAME; // All else failed
                // Never null here. Either the constructor supplied a name,
                // WeakSetLicensingComponentName filled it in, or the QuickOPC default was applied
                // just above.
                return _licensingComponentName;
            }
        }

        /// <summary>
        /// Weakly sets licensing component name if it is not set.
        /// This is only intended as a hack for certain rare scenarios.
        /// The licensing component name as set by the constructor always takes precedence.
        /// </summary>
        /// <param name="licensingComponentName">Licensing component name.</param>
        public void WeakSetLicensingComponentName([NotNull] string licensingComponentName)
        {
            // A null argument is rejected up front, so the field can never be "weakly set" to
            // null. Such a call would otherwise look like a success while leaving the name unset.
            Always.RequiresNotNull(licensingComponentName, nameof(licensingComponentName));

            // Weak
            if (_licensingComponentName is null)
                _licensingComponentName = licensingComponentName;
        }

        #endregion


        #region Private Methods

        [NotNull]
        private CommonLicensing CreateCommonLicensing([NotNull] string componentName,
            [ItemNotNull, NotNull] IReadOnlyList<string> licenseIds, [NotNull] string optionExpression,
            [NotNull] IServiceProvider serviceProvider)
        {
            // The names are matched exactly and case-sensitively, since a switch on strings uses
            // ordinal comparison. Any name other than these three constants throws instead of
            // falling back to a default.
            switch (componentName)
            {
                // Each case passes the incoming componentName straight through. The licensing
                // object records the name it was asked for, and MakeTrialLicense later writes that
                // name into the ComponentName field.
                case EXCELCONNECTOR_LICENSING_COMPONENT_NAME:
                    return new ExcelConnectorLicensing(componentName, licenseIds, optionExpression, serviceProvider);
                case OPCWIZARD_LICENSING_COMPONENT_NAME:
                    return new OpcWizardLicensing(componentName, licenseIds, optionExpression, serviceProvider);
                case QUICKOPC_LICENSING_COMPONENT_NAME:
                    return new QuickOpcLicensing(componentName, licenseIds, optionExpression, serviceProvider);
                default:
                    // An unknown name fails with an ArgumentException tagged with a fixed error
                    // id, so the failure can be told apart from other argument errors.
                    throw new ArgumentException(@"Unknown common licensing component name.", nameof(componentName)).SetErrorId("BriviNex.{FA4F2184}");
            }
        }

        /// <summary>
        /// String array that defines the ExcelConnector license format. The strings must be identical to those used
        /// in the set implementation.
        /// </summary>
        // ReSharper disable once InconsistentNaming
        [NotNull, ItemNotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static string[] EXCELCONNECTOR_LICENSE_DEFINITION_STRINGS
        {
            get
            {
                // The result is built as QuickOPC's fields with RtdTopicCountLimit appended at the
                // end. Keeping this order leaves the shared fields at the same positions as in the
                // other formats. A new array is built on every read, so callers never share or
                // mutate one instance.
                return QUICKOPC_LICENSE_DEFINITION_STRINGS.Concat(new[]
                {
                    @"Name: RtdTopicCountLimit; Type: 4",
                }).ToArray();
            }
        }

        /// <summary>
        /// String array that defines the OPCWizard license format. The strings must be identical to those used
        /// in the set implementation.
        /// </summary>
        // ReSharper disable once InconsistentNaming
        [NotNull, ItemNotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static string[] OPCWIZARD_LICENSE_DEFINITION_STRINGS
        {
            // OPCWizard uses the common OPC Studio field set unchanged. It has no
            // component-specific fields.
            get { return OPCSTUDIO_LICENSE_DEFINITION_STRINGS; }
        }


        /// <summary>
        /// String array that defines the QuickOPC license format. The strings must be identical to those used
        /// in the in the set implementation.
        /// </summary>
        // ReSharper disable once InconsistentNaming
        [NotNull, ItemNotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static string[] QUICKOPC_LICENSE_DEFINITION_STRINGS
        {
            // QuickOPC also uses the common OPC Studio field set unchanged. ExcelConnector's
            // format builds on this one.
            get { return OPCSTUDIO_LICENSE_DEFINITION_STRINGS; }
        }

        /// <summary>
        /// String array that defines the OPC Studio license format. The strings must be identical to those used
        /// in the in the set implementation.
        /// </summary>
        [NotNull, ItemNotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static string[] OPCSTUDIO_LICENSE_DEFINITION_STRINGS
        {
            get
            {
                // Every field name that MakeTrialLicense sets must appear in this list. The "Kind"
                // suffix gives the unit a value is read in. For example, RunTimeLimit is in
                // milliseconds, so the trial value of 30 × 60 × 1000 = 1,800,000 means 30 minutes.
                // NotBefore, NotAfter, ReleaseDateCovered and DegradeDate are stored as file
                // times. A new array is returned on every read.
                return new[]
                {
                    @"Name: ID; Type: 1",
                    @"Name: SerialNumber; Type: 4",
                    @"Name: SubjectName; Type: 1",
                    @"Name: IssuerName; Type: 1",
                    @"Name: NotBefore; Type: 11; Kind: time/filetime",
                    @"Name: NotAfter; Type: 11; Kind: time/filetime",
                    @"Name: RunTimeLimit; Type: 4; Kind: timespan/ms",
                    @"Name: RunOnServer; Type: 4",
                    @"Name: AllPurposeStations; Type: 4",
                    @"Name: ExtraRuntimeStations; Type: 4",
                    @"Name: Type; Type: 1",
                    @"Name: CallerRestrictions; Type: 7",
                    @"Name: Hidden; Type: 4",
                    @"Name: OptionRestrictions; Type: 7",
                    @"Name: PlatformRestrictions; Type: 7",
                    @"Name: ReleaseDateCovered; Type: 11; Kind: time/filetime",
                    @"Name: VersionNumberCovered; Type: 4",
                    @"Name: DegradeDate; Type: 11; Kind: time/filetime",
                    @"Name: IsEvaluation; Type: 4",
                    @"Name: ComponentName; Type: 1",
                };
            }
        }

        #endregion


        #region Fields

        /// <summary>
        /// Null means "not chosen yet". Only the constructor, WeakSetLicensingComponentName, and
        /// the fallback in LicensingComponentName ever assign it.
        /// </summary>
        [CanBeNull]
        private string _licensingComponentName;

        #endregion
    }
}
