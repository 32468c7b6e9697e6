using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Code Contracts injects these rules into every IStandardNamed implementation: the getter
    /// never returns null and the setter rejects null.
    /// </summary>
    [ContractClassFor(typeof (IStandardNamed))]
    internal abstract class IStandardNamedContract : IStandardNamed
    {
        /// <summary>
        /// Gets the standard name associated with this object. The default value is the verbatim name of the class.
        /// </summary>
        public string StandardName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return null;
            }

            // Implementations may therefore assume that an assigned StandardName is never null.
            set { ContractUtils.RequiresNotNull(value, nameof(value)); }
        }
    }
}
