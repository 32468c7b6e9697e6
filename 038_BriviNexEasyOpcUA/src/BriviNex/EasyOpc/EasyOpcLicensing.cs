/*
 * Specialises the common licensing base with fixed product values and two overrides. The
 * constructor passes a secret base, component name, version 550, a release date and a 210-day
 * trial span along with the caller's license IDs and option name. MakeTrialLicense fills a fresh
 * license from the built-in store as a hidden evaluation license with a wildcard subject.
 * ValidateOptionName lets four option names through without the base check when the licensing
 * context holds an editor type or one of two named types.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Drawing.Design;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Licensing;
// ReSharper disable RedundantNameQualifier

namespace BriviNex.EasyOpc
{
    /// <summary>
    /// EasyOPC licensing.
    /// </summary>
    internal class EasyOpcLicensing : CommonLicensing
    {
        /// <summary>
        /// The literals hold the same values as the matching Easy constants, so changing one side
        /// means changing the other.
        /// </summary>
        public EasyOpcLicensing([NotNull] IEnumerable<string> licenseIds, [NotNull] string optionName)
            : base("SECRET_BASE_PLACEHOLDER", "QuickOPC", licenseIds, 550L, new DateTime(2017, 8, 2), 
            TimeSpan.FromDays(210), optionName)
        {
            #region Contract
            // ReSharper disable UseNameofExpressionForPartOfTheString
            ContractUtils.RequiresNotNull(licenseIds, "licenseIds");
            ContractUtils.RequiresNotNull(optionName, "optionName");
            #endregion
        }

        /// <summary>
        /// builtInStore is used without a null check, and degradeDate is stored unchanged as the
        /// DegradeDate field.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected override ILicense MakeTrialLicense(LicenseStore builtInStore, long degradeDate)
        {
            // Standard trial license
            ILicense license = builtInStore.CreateLicense();
            license.SetDefinitionStrings(Easy.EASYOPC_LICENSE_DEFINITION_STRINGS);
            license.SetStringField("ID", "Multipurpose");
            license.SetDWordField("SerialNumber", Easy.EASYOPC_DEFAULT_SERIAL_NUMBER);
            // Unlimited, in order to be able to use it as a default license
            license.SetStringField("SubjectName", "*");
            license.SetStringField("IssuerName", Easy.EASYOPC_COMPANY_NAME);
            // EasyDAClient executes in-process, use a timeout to prevent non-subscribed trial use
            license.SetDWordField("RunTimeLimit", Easy.EASYOPC_DEMO_RUN_TIME_LIMIT);
            // Convert.ToUInt32(true) yields 1, so this field, like Hidden below, stores 1.
            license.SetDWordField("RunOnServer", Convert.ToUInt32(true)); // RunOnServer
            // The trial covers one all-purpose station and no extra runtime stations.
            license.SetDWordField("AllPurposeStations", 1);
            license.SetDWordField("ExtraRuntimeStations", 0);
            license.SetStringField("Type", "Trial License");
            license.SetMultiStringField("CallerRestrictions", new string[0]);
            // Should be invisible to end-users
            license.SetDWordField("Hidden", Convert.ToUInt32(true));
            // A single entry built as "+" followed by the option name, giving "+StreamInsight".
            license.SetMultiStringField("OptionRestrictions", new[] { "+" + EasyOpcCapabilities.StreamInsightLicenseOption });
            license.SetDWordField("VersionNumberCovered", Easy.EASYOPC_VERSION_NUMBER);
            license.SetFileTimeField("DegradeDate", degradeDate);
            // This is an evaluation license
            license.SetDWordField("IsEvaluation", 1);
            return license;
        }

        /// <summary>
        /// Validates an option name, if not validated yet.
        /// </summary>
        /// <param name="license">License.</param>
        /// <param name="licensingContext">Licensing context.</param>
        /// <returns>true if already validated.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        protected override bool ValidateOptionName(ILicense license, LicensingContext licensingContext)
        {
            // Only these four option names take the short-cut; a context type matches if
            // IsSameOrSubclassOf reports it against CommonUITypeEditor, or if its simple Name,
            // without namespace, is ConnectivityRtdServerBase or ConnectivityExplorer.
            if (OptionName == EasyOpcCapabilities.BrowsingDialogsLicenseOption || 
                OptionName == EasyOpcCapabilities.EasyAEClientLicenseOption ||
                OptionName == EasyOpcCapabilities.EasyDAClientLicenseOption ||
                OptionName == EasyOpcCapabilities.EasyUAClientLicenseOption)
            {
                // Special cases for components that use the UITypeEditor infrastructure for configuration capability
                if (licensingContext.ContextTypes.Any(
                        type => type.IsSameOrSubclassOf(typeof(CommonUITypeEditor))) ||
                    licensingContext.ContextTypes.Any(type => type.Name == "ConnectivityRtdServerBase") ||
                    licensingContext.ContextTypes.Any(type => type.Name == "ConnectivityExplorer"))
                {
                    // Returns without calling the base method, so none of its checks run for these
                    // contexts.
                    return true;
                }
            }

            // Reached for every other option name, and for the four names when no context type
            // matches.
            return base.ValidateOptionName(license, licensingContext);
        }
    }
}
