/*
 * Constrains _DAReadParameters implementations. The data source must be a named DADataSource
 * member in both directions, value age goes through a DAUtilities validator, and CopyTo requires a
 * target.
 */
using System;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.DataAccess
{
    [ContractClassFor(typeof(_DAReadParameters))]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    internal abstract class DAReadParametersContract : _DAReadParameters
    {
        public abstract string DisplayString { get; }
        public abstract string StandardName { get; set; }

        #region // Properties

        public DADataSource DataSource
        {
            get
            {
                // An unnamed enum value fails the setter with ArgumentOutOfRangeException and must
                // never be returned by the getter.
                Contract.Ensures(Enum.IsDefined(typeof(DADataSource), Contract.Result<DADataSource>()));
                return default(DADataSource);
            }
            set { Contract.Requires<ArgumentOutOfRangeException>(Enum.IsDefined(typeof(DADataSource), value)); }
        }

        public int ValueAge
        {
            // The accepted range of value ages is defined by DAUtilities.ValidateValueAge; the
            // getter carries no condition.
            set { DAUtilities.ValidateValueAge(value, "value"); }
        }

        #endregion // Properties

        public void CopyTo(object target)
        {
            // Only a non-null target is required.
            ContractUtils.RequiresNotNull(target, "target");
        }

        Type _DAReadParameters.GetType()
        {
            return GetType();
        }
    }
}
