/*
 * Code Contracts contract class for _AnonymousTokenInfo. Through ContractClassFor, the
 * ContractUtils calls in its concrete bodies become postconditions on every implementer: here on
 * Clone, the StandardName getter and TokenProfile. Abstract members and the empty StandardName
 * setter add no conditions.
 */
namespace BriviNex.BaseLib.IdentityModel.User.ComTypes
{
    using System;
    using System.Diagnostics.Contracts;

    using BriviNex.BaseLib.Diagnostics.Contracts;

    [ContractClassFor(typeof(_AnonymousTokenInfo))]
    abstract class _AnonymousTokenInfoContract : _AnonymousTokenInfo
    {
        public abstract string DisplayString { get; }

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();

            return default(object);
        }

        public string StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return default(string);
            }
            set { }
        }

        public string TokenProfile
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return default(string);
            }
        }

        public abstract bool IsConfigured { get; set; }

        public abstract bool IsNull { get; }

        /// <summary>
        /// Here this.GetType() binds to Object.GetType rather than to this explicit member, so the
        /// call does not recurse.
        /// </summary>
        Type _AnonymousTokenInfo.GetType()
        {
            return this.GetType();
        }
    }
}
