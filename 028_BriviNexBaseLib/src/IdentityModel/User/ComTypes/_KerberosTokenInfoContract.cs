/*
 * States the Code Contracts conditions every _KerberosTokenInfo implementer must meet. Clone and
 * the NetworkSecurity getter carry non-null result postconditions, and the NetworkSecurity setter
 * requires a non-null value. The abstract members only satisfy the interface and state nothing.
 */
namespace BriviNex.BaseLib.IdentityModel.User.ComTypes
{
    using System;
    using System.Diagnostics.Contracts;

    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Security;

    [ContractClassFor(typeof(_KerberosTokenInfo))]
    abstract class _KerberosTokenInfoContract : _KerberosTokenInfo
    {
        public abstract string DisplayString { get; }

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();

            return default(object);
        }

        public abstract string StandardName { get; set; }

        public abstract string TokenProfile { get; }

        public abstract bool IsConfigured { get; }

        public abstract bool IsNull { get; }

        public NetworkSecurity NetworkSecurity
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<NetworkSecurity>();

                return default(NetworkSecurity);
            }
            // Precondition on implementers' setters: a null NetworkSecurity may not be assigned.
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        /// <summary>
        /// Resolves to Object.GetType, not to this explicit member, so there is no recursion.
        /// </summary>
        Type _KerberosTokenInfo.GetType()
        {
            return this.GetType();
        }
    }
}
