/*
 * Contract class for _TokenSelectionPolicy. It adds non-null result postconditions to Clone and to
 * the StandardName getter of every implementer. The StandardName setter and DisplayString state
 * nothing.
 */
namespace BriviNex.BaseLib.IdentityModel.User.ComTypes
{
    using System;
    using System.Diagnostics.Contracts;

    using BriviNex.BaseLib.Diagnostics.Contracts;

    [ContractClassFor(typeof(_TokenSelectionPolicy))]
    abstract class _TokenSelectionPolicyContract : _TokenSelectionPolicy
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

        /// <summary>
        /// this.GetType() calls Object.GetType, not this explicit member.
        /// </summary>
        Type _TokenSelectionPolicy.GetType()
        {
            return this.GetType();
        }
    }
}
