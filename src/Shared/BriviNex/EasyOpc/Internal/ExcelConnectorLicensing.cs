using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Licensing;


namespace BriviNex.EasyOpc.Internal
{
    /// <summary>
    /// Implements ExcelConnector licensing.
    /// </summary>
    // Internal class.
    // Used for the class library internal implementation; not to be used by end-user code.
    internal sealed class ExcelConnectorLicensing : EasyOpcLicensingBase
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public ExcelConnectorLicensing(
            [NotNull] string componentName,
            [NotNull] [ItemNotNull] IReadOnlyList<string> licenseIds,
            [NotNull] string optionExpression,
            [NotNull] IServiceProvider serviceProvider)
            : base(
                    componentName.PassThroughNonNull(nameof(componentName)),
                    string.Empty,
                    licenseIds.PassThroughAllNonNull(nameof(licenseIds)),
                    optionExpression.PassThroughNonNull(nameof(optionExpression)),
                    serviceProvider.PassThroughNonNull(nameof(serviceProvider)))
        {
        }

        #endregion


        #region EasyOpcLicensing methods

        /// <summary>
        /// String array that defines the license format. The strings must be identical to those used
        /// in the set implementation.
        /// </summary>
        protected override string[] LicenseDefinitionStrings
        {
            // Uses the extended format. Without RtdTopicCountLimit in the definition, the field
            // set in MakeTrialLicense below would have no matching entry.
            get { return Easy.EXCELCONNECTOR_LICENSE_DEFINITION_STRINGS; }
        }

        /// <summary>
        /// Returns common trial license serial number for the specific component.
        /// </summary>
        protected override uint TrialLicenseSerialNumber
        {
            // ExcelConnector trial licenses carry their own serial number, separate from the
            // OPCWizard and QuickOPC trials.
            get { return Easy.EXCELCONNECTOR_TRIAL_LICENSE_SERIAL_NUMBER; }
        }

        /// <summary>
        /// Makes a trial license, using given store-based sets, for the specific component.
        /// </summary>
        protected override ILicense MakeTrialLicense(LicenseStore builtInStore, long degradeDate)
        {
            // Make a new license and add the RTD topic count limit.
            ILicense license = base.MakeTrialLicense(builtInStore, degradeDate);
            // This must run after the base method, because only then have the ExcelConnector
            // definition strings that declare this field been set. The limit is 15 RTD topics, and
            // topics beyond that are skipped.
            license.SetDWordField(Easy.LDF_RTD_TOPIC_COUNT_LIMIT, Easy.EXCELCONNECTOR_TRIAL_RTD_TOPIC_COUNT_LIMIT);
            // The returned license holds all the base trial fields plus the RTD topic limit.
            return license;
        }

        #endregion
    }
}
