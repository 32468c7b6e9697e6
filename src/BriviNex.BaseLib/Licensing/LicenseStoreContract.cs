/*
 * Code Contracts contract class for LicenseStore, whose preconditions apply to every LicenseStore
 * override. GetLicense requires a non-empty license ID, and PutLicense requires a non-null
 * license.
 */
#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

#endregion


namespace BriviNex.BaseLib.Licensing
{
    /// <summary>
    /// Contract class for <see cref="LicenseStore"/> class.
    /// </summary>
    /// <seealso cref="LicenseStore"/>
    [ContractClassFor(typeof(LicenseStore))]
    internal abstract class LicenseStoreContract : LicenseStore
    {
        public override bool GetLicense([NotNull] string licenseId, [CanBeNull] out ILicense license)
        {
            Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(licenseId),
                "License ID must be neither null nor empty.");

            // The out parameter must be assigned before returning, so it is set to null alongside
            // a false result.
            license = null;
            return false;
        }

        public override bool PutLicense([NotNull] ILicense license)
        {
            ContractUtils.RequiresNotNull(license, nameof(license));

            return false;
        }
    }
}
