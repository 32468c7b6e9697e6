using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Licensing;


namespace BriviNex.EasyOpc.Internal
{
    /// <summary>
    /// Implements OPCWizard licensing.
    /// </summary>
    // Internal class.
    // Used for the class library internal implementation; not to be used by end-user code.
    internal sealed class OpcWizardLicensing : EasyOpcLicensingBase
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public OpcWizardLicensing(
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


        #region EasyOpcLicensingBase methods

        /// <summary>
        /// String array that defines the license format. The strings must be identical to those used
        /// in the set implementation.
        /// </summary>
        protected override string[] LicenseDefinitionStrings
        {
            // OPCWizard uses the shared OPC Studio format, so the base trial fields are all it
            // needs.
            get { return Easy.OPCWIZARD_LICENSE_DEFINITION_STRINGS; }
        }

        /// <summary>
        /// Returns common trial license serial number for the specific component.
        /// </summary>
        protected override uint TrialLicenseSerialNumber
        {
            // This serial number identifies OPCWizard trial licenses.
            get { return Easy.OPCWIZARD_TRIAL_LICENSE_SERIAL_NUMBER; }
        }

        /// <summary>
        /// Makes a trial license, using given store-based sets, for the specific component.
        /// </summary>
        protected override ILicense MakeTrialLicense(LicenseStore builtInStore, long degradeDate)
        {
            // Adds no fields. The base trial license already matches OPCWizard's definition
            // strings.
            return base.MakeTrialLicense(builtInStore, degradeDate);
        }

        #endregion
    }
}
