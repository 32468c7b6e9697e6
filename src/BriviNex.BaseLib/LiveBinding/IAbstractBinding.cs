using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.LiveBinding
{
    /// <summary>
    /// The interface implemented by all bindings, regardless of their type.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(true)]
    public interface IAbstractBinding
    {
        /// <summary>
        /// The value target of the binding.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [ThrowsNothing]
        ValueTarget ValueTarget { get; }

        /// <summary>
        /// Gets the descriptive string for the binding mapping.
        /// </summary>
        [NotNull]
        string GetMappingDescription([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider);

        /// <summary>
        /// Gets the descriptive string for the binding source.
        /// </summary>
        [NotNull]
        string GetSourceDescription([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider);

        /// <summary>
        /// Gets the descriptive string for the binding target.
        /// </summary>
        [NotNull]
        string GetTargetDescription([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider);
    }
}
