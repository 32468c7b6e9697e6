using System.Collections;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal
{
    /// <summary>
    /// Supports implementation of a type that serializes to a reference.
    /// </summary>
    internal interface INamedReferenceProvider
    {
        /// <summary>
        /// Gets the named references.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        ICollection NamedReferences { get; }
    }
}
