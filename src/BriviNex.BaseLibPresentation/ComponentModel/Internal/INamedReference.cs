using JetBrains.Annotations;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal
{
    /// <summary>
    /// Supports implementation of a type that serializes to a reference.
    /// </summary>
    public interface INamedReference
    {
        /// <summary>
        /// Returns the WPF name of the referenced object.
        /// </summary>
        [NotNull]
        string GetReferenceName();

        /// <summary>
        /// Returns the object to which this reference refers, if available, or null otherwise.
        /// </summary>
        [CanBeNull]
        object GetCurrentReference();
    }
}
