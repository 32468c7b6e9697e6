/*
 * Contract class for _ServerElement. ContractClassFor makes the contract tools apply the
 * conditions in these bodies to every implementation. The getters of ClsidString, Description,
 * Location, ProgId, ServerClass, UrlString, Vendor and VersionIndependentProgId each state a
 * non-null result through ContractUtils. Their setters, Clsid and Technology carry nothing.
 * ServerCategories is the one property with conditions on both accessors.
 */
using System;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts.GeneralMethods;
using BriviNex.BaseLib.Navigation;

namespace BriviNex.EasyOpc.ComTypes
{
    #region Class ServerElementContract

    [System.Diagnostics.Contracts.ContractClassFor(typeof(_ServerElement))]
    internal abstract class ServerElementContract : _ServerElement
    {
        #region Properties

        public abstract string DisplayString { get; }

        /// <summary>
        /// Clsid is a Guid, a value type, so a null rule would not apply to it. Its accessors throw
        /// and state no condition.
        /// </summary>
        public Guid Clsid
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public string ClsidString
        {
            get
            {
                // The getter's result must not be null. The setter below throws and so puts no
                // rule on values written.
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set { throw new NotImplementedException(); }
        }

        public string Description
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set { throw new NotImplementedException(); }
        }

        public string Location
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set { throw new NotImplementedException(); }
        }

        public string ProgId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// ServerCategories has conditions on both accessors. An implementation may neither return
        /// null from the getter nor be handed null through the setter.
        /// </summary>
        public ServerCategories ServerCategories
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<ServerCategories>();
                return default(ServerCategories);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// ServerClass has only a getter here, so its non-null result is the whole contract for
        /// this member.
        /// </summary>
        public string ServerClass
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        /// <summary>
        /// Technology is an enum value with no condition, so any value, including combined flags,
        /// passes this contract.
        /// </summary>
        public OpcTechnologies Technology
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public string UrlString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set { throw new NotImplementedException(); }
        }

        public string Vendor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set { throw new NotImplementedException(); }
        }

        public string VersionIndependentProgId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Forwards to System.Object.GetType. The simple-name call cannot reach this explicit
        /// implementation, so there is no recursion.
        /// </summary>
        Type _ServerElement.GetType()
        {
            return GetType();
        }

        #endregion // Properties

        #region Methods

        #region Reviewed

        /// <summary>
        /// Implementations must return a non-null clone.
        /// </summary>
        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        #endregion // Reviewed

        #endregion // Methods
    }

    #endregion // Class ServerElementContract

}
