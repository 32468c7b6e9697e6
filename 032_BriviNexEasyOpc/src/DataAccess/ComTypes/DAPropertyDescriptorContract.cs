/*
 * Contract class for _DAPropertyDescriptor. Clone and the PropertyId and QualifiedNameString
 * getters must return results, and PropertyId assignments must supply a value. DisplayString and
 * IsNull are abstract and carry no conditions.
 */
namespace BriviNex.EasyOpc.DataAccess.ComTypes
{
    using System;
    using System.Diagnostics.Contracts;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using System.Diagnostics.CodeAnalysis;

    [ContractClassFor(typeof(_DAPropertyDescriptor))]
    internal abstract class DAPropertyDescriptorContract : _DAPropertyDescriptor
    {
        Type _DAPropertyDescriptor.GetType()
        {
            return GetType();
        }

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public abstract string DisplayString { get; }

        public abstract bool IsNull { get; }

        /// <summary>
        /// PropertyId is checked in both directions: reads must produce a value and writes must
        /// supply one.
        /// </summary>
        public DAPropertyId PropertyId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAPropertyId>();
                return default(DAPropertyId);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public string QualifiedNameString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            // QualifiedNameString writes carry no condition, unlike the PropertyId setter.
            set
            {
            }
        }
    }
}
