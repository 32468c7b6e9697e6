/*
 * Declares the Code Contracts rules for ILicensingContextHolder. The Context getter promises a
 * non-null context and the setter rejects null, the same rule LicensingContextHolderCompositor
 * enforces on its own field.
 */
using System.Diagnostics.CodeAnalysis;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Licensing
{
    [System.Diagnostics.Contracts.ContractClassFor(typeof(ILicensingContextHolder))]
    internal abstract class LicensingContextHolderContract : ILicensingContextHolder
    {
        public LicensingContext Context
        {
            [SuppressMessage("Microsoft.Design", "CA1065")]
            get
            {
                ContractUtils.EnsuresNotNullResult<LicensingContext>();

                // Gives the getter a valid body; only the contract above takes effect.
                throw new System.InvalidOperationException();
            }

            [SuppressMessage("Microsoft.Design", "CA1061")]
            set
            {
                if (value == null) throw new System.ArgumentNullException(nameof(value));
            }
        }
    }
}
