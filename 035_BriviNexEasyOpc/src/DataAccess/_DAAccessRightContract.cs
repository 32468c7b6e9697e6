/*
 * Constrains _DAAccessRight implementations. Only the StandardName getter has a condition, while
 * the flags and the numeric and internal values are abstract and unconstrained.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.DataAccess
{
    [ContractClassFor(typeof(_DAAccessRight))]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    internal abstract class _DAAccessRightContract : _DAAccessRight
    {
        public abstract string DisplayString { get; }

        #region // Properties

        public string StandardName
        {
            get
            {
                // Implementations must return a non-null name, and the empty setter accepts any
                // assignment.
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set { }
        }

        public abstract bool AllowRead { get; set; }

        public abstract bool AllowWrite { get; set; }

        public abstract DAAccessRights InternalValue { get; set; }

        public abstract int NumericalValue { get; set; }

        #endregion // Properties

        Type _DAAccessRight.GetType()
        {
            // This forwards to the runtime type through Object.GetType.
            return GetType();
        }
    }
}
