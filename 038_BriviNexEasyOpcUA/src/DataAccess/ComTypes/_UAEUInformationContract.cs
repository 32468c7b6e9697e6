/*
 * Declares, through ContractClassFor, the Code Contracts conditions that apply to every
 * _UAEUInformation implementation. The Description, DisplayName and NamespaceUriString getters and
 * Clone must return non-null values. The setters here state no conditions, and neither do the
 * abstract members DisplayString and UnitId.
 */
namespace BriviNex.EasyOpc.UA.DataAccess.ComTypes
{
    using Opc.Ua;
    using System.Diagnostics.Contracts;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;

    /// <summary>
    /// Code contracts for the <see cref="_UAEUInformation"/> interface.
    /// </summary>
    [ContractClassFor(typeof(_UAEUInformation))]
    internal abstract class _UAEUInformationContract : _UAEUInformation
    {
        public abstract string DisplayString { get; }

        public string Description
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default;
            }
            // An empty setter body adds no precondition, so as far as this contract is concerned
            // null may be assigned.
            set { }
        }

        public string DisplayName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default;
            }
            set { }
        }

        public string NamespaceUriString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default;
            }
            set { }
        }

        public abstract int UnitId { get; set; }

        /// <summary>
        /// Clones this object.
        /// </summary>
        /// <returns>
        /// A clone of this object.
        /// </returns>
        public object Clone()
        {
            // The postcondition forbids a null clone, so callers may use the result without a null
            // check.
            ContractUtils.EnsuresNotNullResult<object>();
            return default;
        }

    }
}
