using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.LiveBinding;

/// <summary>
/// Interface implemented by binding provider implementors.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[ContractClass(typeof(IBindingProviderContract))]
public interface IBindingProvider
{
    /// <summary>
    /// Determines whether the binding provider is online, i.e. capable of communicating with the targets.
    /// </summary>
    [Description("Determines whether the binding provider is online, i.e. capable of communicating with the targets.")]
    bool Online { get; set; }

    /// <summary>
    /// Binds a binding object.
    /// </summary>
    void Bind([NotNull] IAbstractBinding binding);

    /// <summary>
    /// Creates a new binding (without binding it).
    /// </summary>
    /// <param name="bindingType">
    /// <see cref="System.Type"/> of the binding.
    /// </param>
    /// <returns>
    /// New binding of the given type.
    /// </returns>
    [NotNull]
    IAbstractBinding CreateBinding([NotNull] Type bindingType);

    /// <summary>
    /// Gets a sequence of supported <see cref="System.Type"/>s of bindings.
    /// </summary>
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    IEnumerable<Type> GetBindingTypes();

    /// <summary>
    /// Determines whether a binding is bound.
    /// </summary>
    /// <param name="binding">
    /// The binding.
    /// </param>
    /// <returns>
    /// <c>true</c> if it is bound, <c>false</c> is not.
    /// </returns>
    bool IsBound([NotNull] IAbstractBinding binding);

    /// <summary>
    /// Unbinds a binding.
    /// </summary>
    void Unbind([NotNull] IAbstractBinding binding);
}
