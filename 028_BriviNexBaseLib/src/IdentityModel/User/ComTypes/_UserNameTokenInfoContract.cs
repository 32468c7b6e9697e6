/*
 * Contract class for _UserNameTokenInfo. Every implementer must return non-null from Clone,
 * Password and UserName. The Password and UserName setters have empty bodies and so impose nothing
 * on assigned values. The abstract members state no conditions.
 */
namespace BriviNex.BaseLib.IdentityModel.User.ComTypes
{
    using System;
    using System.Diagnostics.Contracts;

    using BriviNex.BaseLib.Diagnostics.Contracts;

    [ContractClassFor(typeof(_UserNameTokenInfo))]
    abstract class _UserNameTokenInfoContract : _UserNameTokenInfo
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

        /// <summary>
        /// The postcondition covers the getter only: an implementer may receive any value in the
        /// setter but must not report null.
        /// </summary>
        public string Password
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return default(string);
            }
            set { }
        }

        public string UserName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return default(string);
            }
            set { }
        }

        /// <summary>
        /// Calls Object.GetType, so there is no recursion.
        /// </summary>
        Type _UserNameTokenInfo.GetType()
        {
            return this.GetType();
        }
    }
}
