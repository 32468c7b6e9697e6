/*
 * Contract class for _DAReadParameters. CopyTo needs a target, Clone must return a result, and
 * value-age assignments are checked by a DAUtilities validator. DataSource and StandardName are
 * abstract and unchecked.
 */
namespace BriviNex.EasyOpc.DataAccess.ComTypes
{
    using System;
    using System.Diagnostics.Contracts;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using JetBrains.Annotations;

    [ContractClassFor(typeof(_DAReadParameters))]
    internal abstract class DAReadParametersContract : _DAReadParameters
    {
        Type _DAReadParameters.GetType()
        {
            return GetType();
        }

        public void CopyTo(object target)
        {
            ContractUtils.RequiresNotNull(target, "target");
        }

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public abstract string DisplayString { get; }

        public abstract DADataSource DataSource { get; set; }

        public int ValueAge
        {
            set
            {
                // Value-age assignments go through DAUtilities.ValidateValueAge, passing the
                // parameter name "value".
                DAUtilities.ValidateValueAge(value, "value");
            }
        }

        public abstract string StandardName { get; set; }
    }
}
