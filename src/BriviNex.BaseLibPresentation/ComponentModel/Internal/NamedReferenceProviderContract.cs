using System.Collections;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal // in BriviNex.BaseLibPresentation.Contracts assembly
{

#region NamedReferenceProviderContract Class

    /// <summary>
    /// Abstract class that defines recommended contract for <see cref="INamedReferenceProvider"/>
    /// interface.
    /// </summary>
    [ContractClassFor(typeof(INamedReferenceProvider))]
    internal abstract class NamedReferenceProviderContract : INamedReferenceProvider
    {
        public ICollection NamedReferences
        {
            get
            {
                // Every implementation must return a collection, possibly empty, and never null.
                ContractUtils.EnsuresNotNullResult<ICollection>();
                return default(ICollection);
            }
        }
    }

#endregion

}
