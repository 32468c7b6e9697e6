using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using System.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal
{
    /// <summary>
    /// Provides a way to obtain a value from an indirect reference.
    /// </summary>
    public interface IValueSource
    {
        /// <summary>
        /// Underlying object accessible via an indirect reference, or <b>null</b> if it is not available.
        /// </summary>
        [CanBeNull]
        object Value { get; }
    }
}
