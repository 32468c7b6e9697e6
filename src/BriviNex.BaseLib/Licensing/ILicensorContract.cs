/*
 * Sets the call rules for a licensor. SecretBase must be non-null whether read or set, and
 * VerifyLicense needs a license. Request needs a non-negative RequestCount, and Release needs at
 * least one outstanding request. Members that must return a value throw after their checks, so
 * they state rules and do no work.
 */
using System;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Licensing
{
    /// <summary>
    /// Contract class for ILicensor; these bodies only express preconditions.
    /// </summary>
    [System.Diagnostics.Contracts.ContractClassFor(typeof(ILicensor))]
    internal abstract class ILicensorContract : ILicensor
    {
        #region Implementation of ILicensor

        public abstract int RequestCount { get; }

        public abstract bool MakeLicense(byte[] parameters, ILicense license);

        public string SecretBase
        {
            get
            {
                // Promises that the getter never yields null. The throw that follows means this
                // body supplies no value of its own.
                ContractUtils.EnsuresNotNullResult<string>();

                throw new InvalidOperationException();
            }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
            }
        }
        
        public void Release()
        {
            // Release needs at least one outstanding request, so each Release must pair with a
            // successful Request.
            System.Diagnostics.Contracts.Contract.Requires<InvalidOperationException>(RequestCount >= 1);
        }

        public bool Request()
        {
            // A count of zero is allowed, so Request can be the first call when nothing is
            // outstanding.
            System.Diagnostics.Contracts.Contract.Requires<InvalidOperationException>(RequestCount >= 0);
            throw new InvalidOperationException();
        }

        public bool VerifyLicense(ILicense license, out byte[] parameters)
        {
            // The null check comes first. The throw then leaves parameters unassigned, which is
            // allowed because the method exits by exception.
            if (license == null) throw new ArgumentNullException(nameof(license));

            throw new InvalidOperationException();
        }
        #endregion
    }
}
