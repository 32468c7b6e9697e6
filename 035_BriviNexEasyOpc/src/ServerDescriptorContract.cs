/*
 * Declares Code Contracts specifications for three interfaces. The ContractClassFor attribute ties
 * each abstract class to its interface, so the contract statements in its members are meant to
 * apply to every implementation of that interface. Members that carry a contract get a body
 * holding only contract helper calls and then a placeholder return. Members with no contract stay
 * abstract, so the class still implements the whole interface. Defining CONTRACTS_FULL keeps the
 * conditional System.Diagnostics.Contracts calls in this file compiled.
 */
#define CONTRACTS_FULL

using System.Diagnostics.Contracts;

namespace BriviNex.EasyOpc
{
    /// <summary>
    /// This class is a contract for the <see cref="_ServerElement"/> interface.
    /// </summary>
    [ContractClassFor(typeof(_ServerElement))]
    internal abstract class ServerElementContract : _ServerElement
    {
        public abstract System.Guid Clsid { get; set; }

        public string ClsidString
        {
            // The default(string) return only satisfies the compiler, and the contract lies in the
            // helper call before it. The empty setter puts no precondition on assignment.
            get { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>(); return default(string); }
            set { }
        }

        public abstract string DisplayString { get; }

        public string Description
        {
            get { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>(); return default(string);}
            set { }
        }

        public string Location
        {
            get { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>(); return default(string); }
            set { }
        }

        public string ProgId
        {
            get { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>(); return default(string);}
            set { }
        }

        public ServerCategories ServerCategories
        {
            // The same non-null result helper used by the string getters is applied here to the
            // ServerCategories type.
            get { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<ServerCategories>(); return default(ServerCategories); }
            // This is the only setter in the three classes with a precondition: value must not be
            // null, and the helper is given the parameter name "value".
            set { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(value, "value"); }
        }

        /// <summary>
        /// ServerClass has only a getter in this interface, so the contract says nothing about
        /// assigning it.
        /// </summary>
        public string ServerClass
        {
            get { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>(); return default(string);}
        }

        public abstract OpcTechnologies Technology { get; set; }

        public string UrlString
        {
            get { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>(); return default(string);}
            set { }
        }

        public string Vendor
        {
            get { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>(); return default(string);}
            set { }
        }

        public string VersionIndependentProgId
        {
            get { BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>(); return default(string);}
            set { }
        }

        /// <summary>
        /// Inside this explicit member, simple-name GetType() binds to Object.GetType and not to
        /// the interface member, so the call does not recurse and returns the runtime type.
        /// </summary>
        System.Type _ServerElement.GetType()
        {
            return GetType();
        }
    }

    /// <summary>
    /// This class is a contract for the <see cref="_ServerDescriptor"/> interface.
    /// </summary>
    [ContractClassFor(typeof(_ServerDescriptor))]
    internal abstract class ServerDescriptorContract : _ServerDescriptor
    {
        /// <summary>
        /// Every member of ServerDescriptorContract is abstract, so it adds no conditions and only
        /// completes the ContractClassFor link for _ServerDescriptor.
        /// </summary>
        public abstract string Authority { get; set; }

        public abstract string PathAndQuery { get; set; }

        public abstract string SchemeAndAuthority { get; set; }

        public abstract string UserInfo { get; set; }

        public abstract string DisplayString { get; }

        public abstract string UrlString { get; set; }

        public abstract System.Guid Clsid { get; set; }

        public abstract string ClsidString { get; set; }

        public abstract string Fragment { get; set; }

        public abstract string Host { get; set; }

        public abstract bool IsNull { get; }

        public abstract string Location { get; set; }

        public abstract string MachineName { get; set; }

        public abstract BriviNex.BaseLib.Security.NetworkSecurity NetworkSecurity { get; set; }

        public abstract string ObjectId { get; set; }

        public abstract string Password { get; set; }

        public abstract string Path { get; set; }

        public abstract int Port { get; set; }

        public abstract string Prefix { get; }

        public abstract string ProgId { get; set; }

        public abstract string Query { get; set; }

        public abstract string Scheme { get; set; }

        public abstract string ServerClass { get; set; }

        public abstract string UserName { get; set; }

        /// <summary>
        /// This uses the same explicit GetType pattern as the element contract, returning the
        /// runtime type without recursion.
        /// </summary>
        System.Type _ServerDescriptor.GetType()
        {
            return GetType();
        }
    }

    /// <summary>
    /// This class is a contract for the <see cref="_ServerCategories"/> interface.
    /// </summary>
    [ContractClassFor(typeof(_ServerCategories))]
    internal abstract class _ServerCategoriesContract : _ServerCategories
    {
        /// <summary>
        /// As in the descriptor contract, every member here is abstract and states no condition.
        /// </summary>
        public abstract ServerFamilies Families { get; }

        public abstract bool OpcAlarmsAndEvents10 { get; set; }

        public abstract bool OpcDataAccess10 { get; set; }

        public abstract bool OpcDataAccess20 { get; set; }

        public abstract bool OpcDataAccess30 { get; set; }

        public abstract bool OpcXmlDataAccess10 { get; set; }

        public abstract string DisplayString { get; }

        /// <summary>
        /// This explicit member also forwards to Object.GetType.
        /// </summary>
        System.Type _ServerCategories.GetType()
        {
            return GetType();
        }
    }
}
