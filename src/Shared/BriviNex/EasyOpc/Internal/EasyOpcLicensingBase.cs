using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Licensing;

namespace BriviNex.EasyOpc.Internal
{
    /// <summary>
    /// Implements base class for the OPC classic client components licensing.
    /// </summary>
    // Internal class.
    // Used for the class library internal implementation; not to be used by end-user code.
    internal abstract class EasyOpcLicensingBase : CommonLicensing
    {
        #region EasyOpcLicensing protected methods

        /// <summary>
        /// String array that defines the license format. The strings must be identical to those used
        /// in the set implementation.
        /// </summary>
        [ItemNotNull, NotNull]
        protected abstract string[] LicenseDefinitionStrings { get; }

        /// <summary>
        /// Returns common trial license serial number for the specific component.
        /// </summary>
        protected abstract uint TrialLicenseSerialNumber { get; }

        #endregion


        #region Private methods

        /// <summary>
        /// Constructor.
        /// </summary>
        protected EasyOpcLicensingBase(
            [NotNull] string componentName,
            [NotNull] string assumedComponentName,
            [NotNull] [ItemNotNull] IReadOnlyList<string> licenseIds,
            [NotNull] string optionExpression,
            [NotNull] IServiceProvider serviceProvider)
            : base(
                  Easy.EASYOPC_SECRET_BASE,
                  componentName.PassThroughNonNull(nameof(componentName)),
                  assumedComponentName.PassThroughNonNull(nameof(assumedComponentName)),
                  licenseIds.PassThroughAllNonNull(nameof(licenseIds)),
                  Easy.EASYOPC_VERSION_NUMBER,
                  new DateTime(Easy.EASY_RELEASE_DATE_YEAR, Easy.EASY_RELEASE_DATE_MONTH, Easy.EASY_RELEASE_DATE_DAY),
                  TimeSpan.FromDays(Easy.EASYOPC_TRIAL_VALIDITY),
                  optionExpression.PassThroughNonNull(nameof(optionExpression)),
                  serviceProvider.PassThroughNonNull(nameof(serviceProvider)))
        {
        }

        /// <summary>
        /// Makes a trial license, using given store-based sets, for the specific component.
        /// </summary>
        protected override ILicense MakeTrialLicense(LicenseStore builtInStore, long degradeDate)
        {
            // Make a new license.
            ILicense license = builtInStore.CreateLicense();

            // The definition strings must be set before any field. Each field name used below has
            // to match an entry in them, including the extra RtdTopicCountLimit that
            // ExcelConnector adds after this method returns.
            license.SetDefinitionStrings(this.LicenseDefinitionStrings);
            // "Multipurpose" is the same license id that EasyOpcLicenseProvider requests.
            license.SetStringField("ID", @"Multipurpose");
            license.SetDWordField("SerialNumber", this.TrialLicenseSerialNumber);
            license.SetStringField("SubjectName", @"*");
            license.SetStringField("IssuerName", Easy.EASYOPC_COMPANY_NAME);
            // 30U × 60 × 1000 = 1,800,000 ms, which is 30 minutes per run of the client program.
            // The value fits easily in a DWORD.
            license.SetDWordField("RunTimeLimit", Easy.EASYOPC_TRIAL_RUN_TIME_LIMIT);

            // Convert.ToUInt32(true) is 1. Boolean fields are stored as DWORD values 0 or 1.
            license.SetDWordField("RunOnServer", Convert.ToUInt32(true));
            license.SetDWordField("AllPurposeStations", 1);
            license.SetDWordField("ExtraRuntimeStations", 0);
            // Stores the type name of the trial license.
            license.SetStringField("Type", @"" + "Trial License");
            // The restriction lists are set to empty arrays rather than left unset, so the field
            // exists with no entries.
            license.SetMultiStringField("CallerRestrictions", Array.Empty<string>());
            license.SetDWordField("Hidden", Convert.ToUInt32(true));
            license.SetMultiStringField("OptionRestrictions", Array.Empty<string>());
            // The trial covers only the version number of this build, 582.
            license.SetDWordField("VersionNumberCovered", Easy.EASYOPC_VERSION_NUMBER);
            license.SetFileTimeField("DegradeDate", degradeDate);
            license.SetDWordField("IsEvaluation", 1);
            // Records the name this licensing object was created with. It can differ from the
            // assumed component name, which is empty for ExcelConnector and OPCWizard and
            // "QuickOPC" for QuickOPC.
            license.SetStringField("ComponentName", this.ComponentName);

            return license;
        }

        /// <summary>
        /// The waiver applies only to the four options listed in the condition. For those options,
        /// when the licensing context includes a type derived from CommonUITypeEditor, or a type
        /// named ConnectivityRtdServerBase or ConnectivityExplorer, the option is accepted without
        /// looking at the license. Types are matched by simple name only, not by namespace. Every
        /// other option always goes through the base validation.
        /// </summary>
        protected override bool ValidateOptionName(ILicense license, LicensingContext licensingContext, string optionName)
        {
            // Check for widget-related options
            if (optionName is EasyOpcCapabilities.BrowsingDialogsLicenseOption or EasyOpcCapabilities.EasyAEClientLicenseOption or EasyOpcCapabilities.EasyDAClientLicenseOption or EasyOpcCapabilities.EasyUAClientLicenseOption)
            {
                // In CommonUITypeEditor-based editor?
                if (licensingContext.ContextTypes.Any(type => type.GetAncestorTypes().Any(ancestor => ancestor.Name == "CommonUITypeEditor")))
                {
                    // Never check for widget-related license
                    return true;
                }

                // Installed in a COM RTD server?
                if (licensingContext.ContextTypes.Any(type => type.Name == "ConnectivityRtdServerBase"))
                {
                    // Never check for widget-related license
                    return true;
                }
                // Installed in a ConnectivityExplorer?
                if (licensingContext.ContextTypes.Any(type => type.Name == "ConnectivityExplorer"))
                {
                    // Never check for widget-related license
                    return true;
                }
            }

            // Proceed with regular validation
            return base.ValidateOptionName(license, licensingContext, optionName);
        }

        #endregion
    }
}
