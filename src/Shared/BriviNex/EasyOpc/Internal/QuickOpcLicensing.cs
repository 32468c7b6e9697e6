using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Licensing;


namespace BriviNex.EasyOpc.Internal
{
    /// <summary>
    /// Implements QuickOPC licensing.
    /// </summary>
    // Internal class.
    // Used for the class library internal implementation; not to be used by end-user code.
    internal sealed class QuickOpcLicensing : EasyOpcLicensingBase
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public QuickOpcLicensing(
            [NotNull] string componentName,
            [NotNull] [ItemNotNull] IReadOnlyList<string> licenseIds,
            [NotNull] string optionExpression,
            [NotNull] IServiceProvider serviceProvider)
            : base(
                    componentName.PassThroughNonNull(nameof(componentName)),
                    @"QuickOPC",
                    licenseIds.PassThroughAllNonNull(nameof(licenseIds)),
                    optionExpression.PassThroughNonNull(nameof(optionExpression)),
                    serviceProvider.PassThroughNonNull(nameof(serviceProvider)))
        {
        }

        #endregion


        #region EasyOpcLicensingBase methods

        /// <summary>
        /// String array that defines the license format. The strings must be identical to those used
        /// in the set implementation.
        /// </summary>
        protected override string[] LicenseDefinitionStrings
        {
            // QuickOPC uses the shared OPC Studio format, which ExcelConnector extends.
            get { return Easy.QUICKOPC_LICENSE_DEFINITION_STRINGS; }
        }

        /// <summary>
        /// Returns common trial license serial number for the specific component.
        /// </summary>
        protected override uint TrialLicenseSerialNumber
        {
            // This serial number identifies QuickOPC trial licenses.
            get { return Easy.QUICKOPC_TRIAL_LICENSE_SERIAL_NUMBER; }
        }

        /// <summary>
        /// Makes a trial license, using given store-based sets, for the specific component.
        /// </summary>
        protected override ILicense MakeTrialLicense(LicenseStore builtInStore, long degradeDate)
        {
            // Adds no fields. The base trial license already matches QuickOPC's definition
            // strings.
            return base.MakeTrialLicense(builtInStore, degradeDate);
        }

        #endregion
    }
}
