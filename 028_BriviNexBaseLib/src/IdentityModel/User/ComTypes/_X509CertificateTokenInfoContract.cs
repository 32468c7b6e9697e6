/*
 * Contract class for _X509CertificateTokenInfo. Clone, FileName and Password must return non-null
 * from every implementer, while their setters impose nothing. X509CertificateTokenInfo, which
 * implements this interface, maps incoming null strings to empty ones in its explicit members
 * before storing them.
 */
namespace BriviNex.BaseLib.IdentityModel.User.ComTypes
{
    using System;
    using System.Diagnostics.Contracts;

    using BriviNex.BaseLib.Diagnostics.Contracts;

    [ContractClassFor(typeof(_X509CertificateTokenInfo))]
    abstract class _X509CertificateTokenInfoContract : _X509CertificateTokenInfo
    {
        public abstract string DisplayString { get; }

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();

            return default(object);
        }

        public abstract string StandardName { get; set; }

        public abstract string TokenProfile { get; }

        /// <summary>
        /// Getter postcondition only; the empty setter places no requirement on the assigned value.
        /// </summary>
        public string FileName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return default(string);
            }
            set { }
        }

        public abstract bool IsConfigured { get; }

        public abstract bool IsNull { get; }

        public string Password
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return default(string);
            }
            set { }
        }

        /// <summary>
        /// Resolves to Object.GetType, not to this explicit member.
        /// </summary>
        Type _X509CertificateTokenInfo.GetType()
        {
            return this.GetType();
        }
    }
}
