using JetBrains.Annotations;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal
{
    /// <summary>
    /// Defines a value.
    /// </summary>
    public interface IValueSource
    {
        /// <summary>
        /// Gets the value.
        /// </summary>
        [CanBeNull]
        object Value { get; }
    }
}
