/*
 * Contract class for _ServerDescriptor. ContractClassFor links it to the interface, so the
 * contract tools apply the conditions in its bodies to every implementation. Almost every member
 * is abstract, which leaves the URL parts, credentials, network security setting and COM identity
 * properties with no conditions. Clone is the only member that states one, a non-null result.
 */
using System;
using System.Net.Security;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts.BooleanMethods;
using BriviNex.BaseLib.Diagnostics.Contracts.GeneralMethods;
using BriviNex.BaseLib.Security;

namespace BriviNex.EasyOpc.ComTypes
{
    #region Class ServerDescriptorContract

    [System.Diagnostics.Contracts.ContractClassFor(typeof(_ServerDescriptor))]
    internal abstract class ServerDescriptorContract : _ServerDescriptor
    {
        #region Properties

        /// <summary>
        /// Declaring these members abstract lets the class compile as an abstract implementation of
        /// the interface without bodies. None of them therefore adds a condition.
        /// </summary>
        public abstract string DisplayString { get; }
        public abstract string Authority { get; set; }
        public abstract string PathAndQuery { get; set; }
        public abstract string SchemeAndAuthority { get; set; }
        public abstract string UserInfo { get; set; }
        public abstract string UrlString { get; set; }
        public abstract string Fragment { get; set; }
        public abstract string Host { get; set; }
        public abstract bool IsNull { get; }
        public abstract string Password { get; set; }
        public abstract string Path { get; set; }
        public abstract int Port { get; set; }
        public abstract string Prefix { get; }
        public abstract string Query { get; set; }
        public abstract string Scheme { get; set; }
        public abstract string UserName { get; set; }
        public abstract NetworkSecurity NetworkSecurity { get; set; }
        /// <summary>
        /// Clsid as a Guid and ClsidString as text are separate settable members. This contract
        /// states no rule keeping the two consistent.
        /// </summary>
        public abstract Guid Clsid { get; set; }
        public abstract string ClsidString { get; set; }
        public abstract string Location { get; set; }
        public abstract string MachineName { get; set; }
        public abstract string ObjectId { get; set; }
        public abstract string ProgId { get; set; }
        public abstract string ServerClass { get; set; }

        /// <summary>
        /// Forwards to System.Object.GetType. The simple-name call cannot reach this explicit
        /// implementation, so it does not call itself.
        /// </summary>
        Type _ServerDescriptor.GetType()
        {
            return GetType();
        }

        #endregion // Properties

        #region Methods

        #region Reviewed
        /// <summary>
        /// The only condition in this class: implementations must return a non-null clone.
        /// </summary>
        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        #endregion // Reviewed

        #endregion // Methods
    }

    #endregion // Class ServerDescriptorContract

}
