/*
 * A Code Contracts class that ContractClassFor ties to the _DABrowseParameters interface, so its
 * checks apply to every implementation. The member bodies only state those checks. Members
 * declared abstract carry no conditions. The access-right, element-name, vendor and clone members
 * state checks on results or arguments. Getters return default values only so that the code
 * compiles.
 */
namespace BriviNex.EasyOpc.DataAccess.ComTypes
{
    using System;
    using System.Diagnostics.Contracts;
    using BriviNex.BaseLib.ComInterop;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using System.Diagnostics.CodeAnalysis;
    using JetBrains.Annotations;

    [ContractClassFor(typeof(_DABrowseParameters))]
    internal abstract class DABrowseParametersContract : _DABrowseParameters
    {
        /// <summary>
        /// Inside the class, the explicit interface member can't be called by its simple name, so
        /// GetType() binds to Object.GetType and does not recurse.
        /// </summary>
        Type _DABrowseParameters.GetType()
        {
            return GetType();
        }

        public abstract DABrowseFilter BrowseFilter { get; set; }

        public DAAccessRight AccessRightsFilter
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAAccessRight>();
                return default(DAAccessRight);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public abstract string DisplayString { get; }

        public string ElementNameFilter
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            // The setter states no condition, so any string meets this contract.
            set
            {
            }
        }

        public VarType DataTypeFilter
        {
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                // A value for which DAUtilities.IsValidDataType returns false throws
                // ArgumentException. Null passes this clause and is left to the check above it.
                Contract.Requires<ArgumentException>((value == null) || DAUtilities.IsValidDataType(value));
            }
        }

        public abstract string StandardName { get; set; }

        public string VendorFilter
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
