/*
 * Contract class for _UserIdentity. The four token info properties (anonymous, Kerberos, user
 * name, X.509 certificate) each get the same pair of conditions: the getter promises a non-null
 * result and the setter requires a non-null value, so callers can read any of them without a null
 * check. Clone also promises a non-null result. DisplayString and StandardName stay abstract and
 * carry no conditions.
 */
namespace BriviNex.BaseLib.IdentityModel.User.ComTypes
{
    using System;
    using System.Diagnostics.Contracts;

    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.IdentityModel.User;

    [ContractClassFor(typeof(_UserIdentity))]
    abstract class _UserIdentityContract : _UserIdentity
    {
        public abstract string DisplayString { get; }

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();

            return default(object);
        }

        public abstract string StandardName { get; set; }

        public AnonymousTokenInfo AnonymousTokenInfo
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<AnonymousTokenInfo>();

                return default(AnonymousTokenInfo);
            }
            // Null may not be assigned here; the Kerberos, user name and X.509 setters below
            // follow the same rule.
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        public KerberosTokenInfo KerberosTokenInfo
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<KerberosTokenInfo>();

                return default(KerberosTokenInfo);
            }
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        public UserNameTokenInfo UserNameTokenInfo
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UserNameTokenInfo>();

                return default(UserNameTokenInfo);
            }
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        public X509CertificateTokenInfo X509CertificateTokenInfo
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<X509CertificateTokenInfo>();

                return default(X509CertificateTokenInfo);
            }
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        /// <summary>
        /// Binds to Object.GetType, so the explicit member does not call itself.
        /// </summary>
        Type _UserIdentity.GetType()
        {
            return this.GetType();
        }
    }
}
