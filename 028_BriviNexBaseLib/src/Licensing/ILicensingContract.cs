/*
 * Code Contracts class for ILicensing: PassivateLicenses needs a non-null LicenseDictionary on
 * entry and promises a null one on exit. This means passivation releases the dictionary, and
 * passivating twice in a row fails the precondition.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

#pragma warning disable 1591
namespace BriviNex.BaseLib.Licensing
{
    [ContractClassFor(typeof(ILicensing))]
    internal abstract class ILicensingContract : ILicensing
    {
        #region ILicensing Members

        public abstract IReadOnlyDictionary<string, ILicense> LicenseDictionary { get; }

        public void PassivateLicenses()
        {
            Contract.Requires<InvalidOperationException>(LicenseDictionary != null);
            Contract.Ensures(LicenseDictionary == null);
        }

        public abstract void Start();

        public abstract void Stop();

        #endregion
    }
}
#pragma warning restore 1591
