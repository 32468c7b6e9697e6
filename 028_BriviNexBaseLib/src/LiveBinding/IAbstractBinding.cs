using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Composition.Implementation;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.LiveBinding;

/// <summary>
/// Interface implemented by bindings.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[ContractClass(typeof(IAbstractBindingContract))]
public interface IAbstractBinding
{
    /// <summary>
    /// Gets the description of the binding.
    /// </summary>
    /// <returns>
    /// A description of the binding.
    /// </returns>
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    string GetMappingDescription([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider);

    /// <summary>
    /// Gets the description of the binding's source(s).
    /// </summary>
    /// <returns>
    /// A description of the binding's source.
    /// </returns>
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    string GetSourceDescription([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider);

    /// <summary>
    /// Gets the target(s) of the binding.
    /// </summary>
    [InvalidValue(null, typeof(System.ArgumentNullException))]
    [NotNull]
    ValueTarget ValueTarget { get; }

    /// <summary>
    /// Gets the description of the binding's target(s).
    /// </summary>
    /// <returns>
    /// A description of the value target(s).
    /// </returns>
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    string GetTargetDescription([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider);
}
