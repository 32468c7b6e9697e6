/*
 * Contract class for _DAPropertyId. Clone, GetName, GetPropertyType and StandardName reads must
 * return results. InternalValue, NumericalValue and IsNull are abstract and unchecked.
 */
namespace BriviNex.EasyOpc.DataAccess.ComTypes
{
    using System;
    using System.Diagnostics.Contracts;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using System.Diagnostics.CodeAnalysis;

    [ContractClassFor(typeof(_DAPropertyId))]
    internal abstract class _DAPropertyIdContract : _DAPropertyId
    {
        Type _DAPropertyId.GetType()
        {
            return GetType();
        }

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public abstract string DisplayString { get; }

        /// <summary>
        /// serverClsidString has no precondition here; only the returned name is subject to a
        /// condition.
        /// </summary>
        public string GetName(string serverClsidString)
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return default(string);
        }

        /// <summary>
        /// Same pattern as GetName: the Type result carries the condition and the argument carries
        /// none.
        /// </summary>
        public Type GetPropertyType(string serverClsidString)
        {
            ContractUtils.EnsuresNotNullResult<Type>();
            return default(Type);
        }

        public abstract DAPropertyIds InternalValue { get; set; }

        public abstract bool IsNull { get; }

        public abstract int NumericalValue { get; set; }

        public string StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set
            {
            }
        }
    }
}
