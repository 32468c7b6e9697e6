using System.Collections;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal
{
    /// <summary>
    /// Provides a way to get a collection of <see cref="INamedReference"/> objects.
    /// </summary>
    /// <seealso cref="INamedReference"/>
    [ContractClass(typeof(NamedReferenceProviderContract))]
    internal interface INamedReferenceProvider
    {
        /// <summary>
        /// Gets the named references.
        /// </summary>
        /// <value>
        /// A list of the named references.
        /// </value>
        [NotNull]
        ICollection NamedReferences { get; }
    }
}
