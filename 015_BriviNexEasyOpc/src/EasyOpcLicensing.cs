/*
 * Sets up common licensing for QuickOPC with the given license IDs and option expression. It
 * supplies a built-in trial license and widens option validation for two host types.
 * MakeTrialLicense fills a new license from the built-in store one field at a time.
 * ValidateOptionName grants four client and browsing options when the licensing context includes a
 * type named ConnectivityRtdServerBase or ConnectivityExplorer, and sends every other case to the
 * base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Licensing;

namespace BriviNex.EasyOpc
{
    internal sealed class EasyOpcLicensing : CommonLicensing
    {
        /// <summary>
        /// Both arguments are null-checked before they reach the base constructor. The number 564
        /// passed here appears again as the trial license's VersionNumberCovered.
        /// </summary>
        public EasyOpcLicensing(
            [NotNull] [ItemNotNull] IEnumerable<string> licenseIds,
            [NotNull] string optionExpression)
            : base("LICENSE_STORE_KEY_PLACEHOLDER", "QuickOPC", Check.PassThroughNonNull(licenseIds, "licenseIds"), 564, new DateTime(2022, 6, 30),
                  TimeSpan.FromDays(397), Check.PassThroughNonNull(optionExpression, "optionExpression"))
        {
        }

        protected override ILicense MakeTrialLicense(LicenseStore builtInStore, long degradeDate)
        {
            ILicense license = builtInStore.CreateLicense();

            license.SetDefinitionStrings(Easy.EASYOPC_LICENSE_DEFINITION_STRINGS);
            license.SetStringField("ID", "Multipurpose");
            license.SetDWordField("SerialNumber", unchecked((uint) 1111111120));
            license.SetStringField("SubjectName", "*");
            license.SetStringField("IssuerName", "BriviNex");
            license.SetDWordField("RunTimeLimit", unchecked((uint) 1800000));
            license.SetDWordField("RunOnServer", Convert.ToUInt32(true));
            license.SetDWordField("AllPurposeStations", unchecked((uint) 1));
            license.SetDWordField("ExtraRuntimeStations", unchecked((uint) 0));
            license.SetStringField("Type", "Trial License");
            license.SetMultiStringField("CallerRestrictions", Array.Empty<string>());
            license.SetDWordField("Hidden", Convert.ToUInt32(true));
            // The trial license restricts options with the single entry "+StreamInsight". The
            // degrade date comes from the caller as a file time and is not computed here.
            license.SetMultiStringField("OptionRestrictions", new[] { "+StreamInsight" });
            license.SetDWordField("VersionNumberCovered", 564u);
            license.SetFileTimeField("DegradeDate", degradeDate);
            license.SetDWordField("IsEvaluation", unchecked((uint)1));
            return license;
        }

        protected override bool ValidateOptionName(ILicense license, LicensingContext licensingContext, string optionName)
        {
            // Types are matched by simple Name, so a type with either name in any namespace
            // qualifies. For example, "EasyDAClient" with ConnectivityExplorer among the context
            // types returns true without checking the license, while "Reactive" in the same
            // context still goes to the base check.
            if ((optionName == EasyOpcCapabilities.BrowsingDialogsLicenseOption
                    || optionName == EasyOpcCapabilities.EasyAEClientLicenseOption
                    || optionName == EasyOpcCapabilities.EasyDAClientLicenseOption
                    || optionName == EasyOpcCapabilities.EasyUAClientLicenseOption)
                    && (licensingContext.ContextTypes.Any(type => type.Name == "ConnectivityRtdServerBase")
                    || licensingContext.ContextTypes.Any(type => type.Name == "ConnectivityExplorer")))
            {
                return true;
            }

            return base.ValidateOptionName(license, licensingContext, optionName);
        }
    }
}
