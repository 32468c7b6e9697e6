using System;
using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Licensing;

namespace BriviNex.EasyOpc
{

#region License provider implementation

/// <summary>
/// Trial licensing for the products.
/// </summary>

#endregion
internal class EasyOpcLicensing: CommonLicensing
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>

    public EasyOpcLicensing([NotNull] IEnumerable<string> licenseIds, [NotNull] string optionName)
        : base(Easy.EASYOPC_SECRET_BASE, Easy.EASYOPC_LICENSING_COMPONENT_NAME,
               licenseIds, Easy.EASYOPC_VERSION_NUMBER,
               new DateTime(Easy.EASY_RELEASE_DATE_YEAR, Easy.EASY_RELEASE_DATE_MONTH, Easy.EASY_RELEASE_DATE_DAY),
               TimeSpan.FromDays(Easy.EASYOPC_TRIAL_VALIDITY),
               optionName)
    {
        // Arguments reach the base constructor before these checks run. The trial validity passed
        // there is TimeSpan.FromDays(210), counted by the base from the release date built from
        // the Easy constants.
        ContractUtils.RequiresNotNull(licenseIds, "licenseIds");
        ContractUtils.RequiresNotNull(optionName, "optionName");
    }

    #endregion

    #region CommonLicensing overrides

    /// <summary>
    /// Makes a full-build trial license.
    /// </summary>
    /// <param name="builtInStore">
    /// The built-in <see cref="LicenseStore"/>.
    /// </param>
    /// <param name="degradeDate">
    /// Date when the license finally degrades into an Evaluation or Run-Time license, specifically a <see cref="DateTime" /> object converted to 64-bit file time (UInt64).
    /// </param>

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    protected override ILicense MakeTrialLicense(LicenseStore builtInStore, long degradeDate)
    {
        // Create a new license
        var license = builtInStore.CreateLicense();
        // Set the license to be based on the definition strings
        license.SetDefinitionStrings(Easy.EASYOPC_LICENSE_DEFINITION_STRINGS);
        // Assign licensing ID (component ("Multipurpose"))
        license.SetStringField("ID", "Multipurpose");
        // Set serial number
        license.SetDWordField("SerialNumber", Easy.EASYOPC_DEFAULT_SERIAL_NUMBER);
        // Allow to run on any development machine (wildcard)
        license.SetStringField("SubjectName", "*");
        // Set issuer name
        license.SetStringField("IssuerName", Easy.EASYOPC_COMPANY_NAME);
        // Set development and app. machine run-time (demo) limit
        license.SetDWordField("RunTimeLimit", Easy.EASYOPC_DEMO_RUN_TIME_LIMIT);
        // Setup another demo limit parameters
        license.SetDWordField("RunOnServer", Convert.ToUInt32(true));
        // One all-purpose station and no extra run-time stations. The RunTimeLimit written above
        // is 30*60*1000 = 1,800,000 ms, that is, 30 minutes.
        license.SetDWordField("AllPurposeStations", 1);
        license.SetDWordField("ExtraRuntimeStations", 0);
        // License is a trial license
        license.SetStringField("Type", "Trial License");
        // Clear out caller restrictions
        license.SetMultiStringField("CallerRestrictions");
        // Mark the license as hidden
        license.SetDWordField("Hidden", Convert.ToUInt32(true));
        // Setup the license option restrictions
        license.SetMultiStringField("OptionRestrictions", "+" + EasyOpcCapabilities.StreamInsightLicenseOption);

        // Special fields
        license.SetDWordField("VersionNumberCovered", Easy.EASYOPC_VERSION_NUMBER);
        // Per the parameter description, degradeDate is a DateTime already converted to 64-bit
        // file time. It is stored unchanged.
        license.SetFileTimeField("DegradeDate", degradeDate);
        // Together with the DegradeDate field, this marks the trial as one that degrades into an
        // evaluation license.
        license.SetDWordField("IsEvaluation", 1);

        // Return the license
        return license;
    }

    /// <summary>
    /// Validates option name.
    /// </summary>
    /// <param name="license">
    /// License whose option name should be validated.
    /// </param>
    /// <param name="licensingContext">
    /// <see cref="LicensingContext" /> used while determining the license.
    /// </param>

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
    protected override bool ValidateOptionName(ILicense license, LicensingContext licensingContext)
    {
        // ReSharper disable PossibleNullReferenceException
        if (OptionName == EasyOpcCapabilities.BrowsingDialogsLicenseOption ||
            OptionName == EasyOpcCapabilities.EasyAEClientLicenseOption ||
            OptionName == EasyOpcCapabilities.EasyDAClientLicenseOption ||
            OptionName == EasyOpcCapabilities.EasyUAClientLicenseOption)
        {
            // For the four option names above, any context type counts. That means
            // CommonUITypeEditor or a subclass of it, or a type whose simple Name is
            // ConnectivityRtdServerBase or ConnectivityExplorer. Name ignores the namespace, so
            // any type with either name matches. A null ContextTypes would throw here.
            if (licensingContext.ContextTypes.Any(type => type.IsSameOrSubclassOf(typeof(BaseLib.Drawing.Design.CommonUITypeEditor))) ||
                licensingContext.ContextTypes.Any(type => type.Name == "ConnectivityRtdServerBase") ||
                licensingContext.ContextTypes.Any(type => type.Name == "ConnectivityExplorer"))
            {
                // The result is accepted without consulting the base validation. Any other option
                // name, or a context with none of these types, goes to base.ValidateOptionName.
                return true;
            }
        }
        // ReSharper restore PossibleNullReferenceException

        return base.ValidateOptionName(license, licensingContext);
    }
    #endregion
}
}
