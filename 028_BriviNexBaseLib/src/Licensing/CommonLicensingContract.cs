/*
 * Supplies the Code Contracts conditions for CommonLicensing's abstract member; the
 * ContractClassFor attribute links the two classes, and the contract tools apply the checks
 * written in these overrides to the implementations in subclasses. The two constructors only pass
 * their arguments through unchanged, so this abstract class can derive from CommonLicensing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

#pragma warning disable 1591
namespace BriviNex.BaseLib.Licensing
{
    [ContractClassFor(typeof(CommonLicensing))]
    internal abstract class CommonLicensingContract : CommonLicensing
    {
        protected CommonLicensingContract([NotNull] string secretBase, [NotNull] string componentName,
            [NotNull] IEnumerable<string> licenseIds, long versionNumber, DateTime releaseDate,
            TimeSpan trialValidity, [NotNull] string optionName)
            : base(secretBase, componentName, licenseIds, versionNumber, releaseDate, trialValidity, optionName)
        {
        }

        protected CommonLicensingContract([NotNull] string secretBase, [NotNull] string componentName,
            [NotNull] string licenseId, long versionNumber, DateTime releaseDate, TimeSpan trialValidity,
            [NotNull] string optionName)
            : base(secretBase, componentName, licenseId, versionNumber, releaseDate, trialValidity, optionName)
        {
        }

        /// <summary>
        /// Each MakeTrialLicense implementation gets from here a non-null builtInStore precondition
        /// and a non-null result postcondition; the returned null only lets the body compile,
        /// because the contract tools use the conditions and not the body.
        /// </summary>
        protected override ILicense MakeTrialLicense(LicenseStore builtInStore, long degradeDate)
        {
            ContractUtils.RequiresNotNull(builtInStore, "builtInStore");
            ContractUtils.EnsuresNotNullResult<ILicense>();
            // ReSharper restore ExceptionNotDocumented

            return null;
        }
    }
}
#pragma warning restore 1591
