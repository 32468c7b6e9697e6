/*
 * Declares ILicensed, whose single member exposes license information as a string-keyed
 * dictionary, and ties it to a Code Contracts class that states LicenseInfo never returns null.
 */
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib
{
    #region Contract Binder Class

    [ContractClassFor(typeof(ILicensed))]
    internal abstract class ILicensedContract : ILicensed
    {
        #region ILicensed Members

        public StringObjectDictionary LicenseInfo
        {
            // Contract class bodies only state conditions for every implementer; the default
            // returned here only satisfies the compiler and is not what a real implementation
            // returns.
            get { ContractUtils.EnsuresNotNullResult<StringObjectDictionary>(); return default(StringObjectDictionary); }
        }
        #endregion

        #region Construction
        protected ILicensedContract()
        {
        }
        #endregion Construction
    }

    #endregion

    #region Interface Definition

    /// <summary>
    ///     For internal use only!
    /// </summary>
    /// <seealso cref="Component" />
    /// <seealso cref="Component.LicenseInfo" />
    [ContractClass(typeof(ILicensedContract))]
    public interface ILicensed
    {
        StringObjectDictionary LicenseInfo { get; }
    }

    #endregion
}
