/*
 * Declares the Code Contracts conditions for _DABrowseParameters. The ContractClassFor attribute
 * ties this abstract class to that interface, so the contract tools apply its Requires and Ensures
 * calls to every implementation. The default return values only satisfy the compiler, and abstract
 * members carry no conditions.
 */
using System;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.DataAccess
{
    [ContractClassFor(typeof(_DABrowseParameters))]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    internal abstract class DABrowseParametersContract : _DABrowseParameters
    {
        public abstract string DisplayString { get; }
        public abstract string StandardName { get; set; }

        #region // Properties

        public DABrowseFilter BrowseFilter
        {
            get
            {
                // Both the getter and the setter demand a named DABrowseFilter member, so an
                // integer cast to the enum with no matching member is rejected on assignment and
                // must never be returned.
                Contract.Ensures(Enum.IsDefined(typeof(DABrowseFilter), Contract.Result<DABrowseFilter>()));
                return default(DABrowseFilter);
            }
            set { Contract.Requires<ArgumentOutOfRangeException>(Enum.IsDefined(typeof(DABrowseFilter), value)); }
        }

        public string ElementNameFilter
        {
            get
            {
                // Implementations must return a non-null string, but the empty setter places no
                // condition on what is assigned.
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set { }
        }

        public string VendorFilter
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set { }
        }

        public VarType DataTypeFilter
        {
            set
            {
                // Assignment needs a non-null VarType that DAUtilities.IsValidDataType accepts;
                // there is no getter to constrain.
                ContractUtils.RequiresNotNull(value, "value");
                System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(
                    (value == null) || DAUtilities.IsValidDataType(value));
            }
        }

        public DAAccessRight AccessRightsFilter
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAAccessRight>();
                return default(DAAccessRight);
            }
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        #endregion // Properties

        /// <summary>
        /// The interface declares its own GetType, which this explicit implementation forwards to
        /// the object's runtime type; the unqualified call inside binds to Object.GetType, not back
        /// to this member.
        /// </summary>
        Type _DABrowseParameters.GetType()
        {
            return GetType();
        }
    }
}
