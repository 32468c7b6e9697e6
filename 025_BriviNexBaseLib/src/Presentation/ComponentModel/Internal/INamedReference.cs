using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;


namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal
{
    /// <summary>
    /// Represents a named reference to an arbitrary object.
    /// </summary>
    /// <seealso cref="INamedReferenceProvider"/>
    [ContractClass(typeof(NamedReferenceContract))]
    public interface INamedReference
    {
        /// <summary>
        /// Gets a name of the reference.
        /// </summary>
        /// <returns>
        /// The name.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        string GetReferenceName();

        /// <summary>
        /// Gets the current value of the reference, or <b>null</b> when the reference does not have a current value.
        /// </summary>
        /// <returns>
        /// The reference value.
        /// </returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        object GetCurrentReference();
    }
}
