/*
 * Contract class for _DAAccessRight. Only Clone and StandardName reads carry result conditions.
 * AllowRead, AllowWrite, InternalValue and NumericalValue are abstract, so assignments to them are
 * not checked here.
 */
namespace BriviNex.EasyOpc.DataAccess.ComTypes
{
    using System;
    using System.Diagnostics.Contracts;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using System.Diagnostics.CodeAnalysis;
    using JetBrains.Annotations;

    [ContractClassFor(typeof(_DAAccessRight))]
    internal abstract class _DAAccessRightContract : _DAAccessRight
    {
        /// <summary>
        /// Unqualified GetType resolves to Object.GetType, so this explicit implementation doesn't
        /// call itself.
        /// </summary>
        Type _DAAccessRight.GetType()
        {
            return GetType();
        }

        public abstract bool AllowRead { get; set; }

        public abstract bool AllowWrite { get; set; }

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public abstract string DisplayString { get; }

        public abstract DAAccessRights InternalValue { get; set; }

        public abstract int NumericalValue { get; set; }

        public string StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            // StandardName writes are unconstrained; only reads carry a result condition.
            set
            {
            }
        }
    }
}
