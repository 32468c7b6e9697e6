/*
 * Derives from CommonLicensing and passes fixed product values, plus the null-checked constructor
 * arguments, to the base class. It builds the built-in trial license from the store that the base
 * class supplies. It also widens option validation: four client option names pass when the
 * licensing context holds one of two named types, and every other case is left to the base check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Diagnostics;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.Internal;

/// <summary>
/// Provides licensing for the BriviNex.EasyOpc assembly.
/// </summary>
internal sealed class EasyOpcLicensing : CommonLicensing
{
    #region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="componentName"/> is a <b>null</b> reference
    /// (<b>Nothing</b> in Visual Basic).
    /// </exception>
    public EasyOpcLicensing([NotNull] string componentName, [NotNull] IEnumerable<string> licenseIds,
        [NotNull] string optionExpression, [NotNull] IServiceProvider serviceProvider)
        : base("SampleSpace52Plus",
            Check.PassThroughNonNull(componentName, nameof(componentName)),
            Check.PassThroughNonNull(licenseIds, nameof(licenseIds)),
            573L,
            new DateTime(2024, 3, 31), TimeSpan.FromDays(397),
            Check.PassThroughNonNull(optionExpression, nameof(optionExpression)),
            Check.PassThroughNonNull(serviceProvider, nameof(serviceProvider)))
    {
    }
    #endregion

    #region Overridden functionality

    /// <summary>
    /// Makes the Trial (evaluation) license.
    /// </summary>
    protected override ILicense MakeTrialLicense(LicenseStore builtInStore, long degradeDate)
    {
        // The license comes from the built-in store that the base class passes in. Every field set
        // below is a constant, except DegradeDate, which is taken from the caller.
        ILicense license = builtInStore.CreateLicense();
        license.SetDefinitionStrings(Easy.EASYOPC_LICENSE_DEFINITION_STRINGS);
        license.SetStringField("ID", "Multipurpose");
        license.SetDWordField("SerialNumber", 1111111120u);
        license.SetStringField("SubjectName", "*");
        license.SetStringField("IssuerName", "BriviNex");
        license.SetDWordField("RunTimeLimit", 1800000u);
        // Boolean flags are stored as DWord fields, so Convert.ToUInt32(true) writes 1.
        license.SetDWordField("RunOnServer", Convert.ToUInt32(true));
        license.SetDWordField("AllPurposeStations", 1u);
        license.SetDWordField("ExtraRuntimeStations", 0u);
        license.SetStringField("Type", "Trial License");
        // Restriction lists are set to empty arrays rather than left unset.
        license.SetMultiStringField("CallerRestrictions", System.Array.Empty<string>());
        license.SetDWordField("Hidden", Convert.ToUInt32(true));
        license.SetMultiStringField("OptionRestrictions", System.Array.Empty<string>());
        // This equals the 573L version value passed to the base constructor.
        license.SetDWordField("VersionNumberCovered", 573u);
        license.SetFileTimeField("DegradeDate", degradeDate);
        license.SetDWordField("IsEvaluation", 1u);
        return license;
    }

    /// <summary>
    /// For example, "EasyDAClient" with a context type named ConnectivityExplorer returns true at
    /// once. The same name with no such type, or any other name, goes to the base check.
    /// </summary>
    protected override bool ValidateOptionName(ILicense license, LicensingContext licensingContext, string optionName)
    {
        if (optionName == "BrowsingDialogs"
            || optionName == "EasyAEClient"
            || optionName == "EasyDAClient"
            || optionName == "EasyUAClient")
        {
            // Types are matched by simple Name only, so a type with that name in any namespace
            // qualifies.
            if (licensingContext.ContextTypes.Any(type => type.Name == "ConnectivityRtdServerBase")
                || licensingContext.ContextTypes.Any(type => type.Name == "ConnectivityExplorer"))
            {
                return true;
            }
        }

        return base.ValidateOptionName(license, licensingContext, optionName);
    }
    #endregion
}
